/*
 * Holds the program's palette: one static class of named MyColor values, each exposed as a
 * read-only static property. Most properties build their MyColor on first read from a name string
 * and four numbers, keep it in a static backing field, and return that stored value on later
 * reads. A few build a new value on every read instead, either through MyColor.ToColor or a direct
 * constructor call. Some entries take another entry's value, or a base entry plus an offset entry,
 * so reading them first forces those other entries to be built and cached too. Three
 * FromRgb/FromRgba helpers turn plain integers into colors whose names come from the hex digits of
 * their inputs.
 */
namespace FenvaTra
{
    /// <summary>
    /// BASIC STEPS TO CREATE A COLOR:
    /// 1) Add a lazily created MyColor property with its backing field, where you format as
    ///             (string name, byte R, byte G, byte B, byte A)
    ///    alternatively name, MyColor you want to copy, and optionally an offset MyColor, IE new MyColor("FormListRowSelect", FormBaseColor, kRowSelect_Offset);
    /// 2) That's it. You can use the MyColor anywhere in the code.
    ///    Call like this:  any_object.BackColor  =  MyColors.Highlight_Border;
    /// </summary>
    public static class MyColors
    {

        //Functions:
        public static MyColor Clear {
            // Reads the field directly rather than through a local copy, as the later getters do.
            // The first read builds the color and stores it, as does any read after the field has
            // been set back to null. Every other read returns whatever the field holds.
            get {
                // All four arguments are zero. That includes the last slot, which the other
                // entries use for alpha and mostly set to 255. The name "Clear" carries no padding
                // spaces.
                if (__Clear == null) { __Clear = new MyColor ("Clear", 0, 0, 0, 0); }
                return __Clear;
            }
        }
        /// <summary>
        /// This is the only backing field in the class declared public, so code outside the class
        /// can read or replace the cached Clear value directly. Whatever is stored here is what
        /// Clear returns, and storing null makes the next read of Clear build a fresh one.
        /// </summary>
        public static MyColor __Clear;

        /// <summary>
        /// Expression-bodied, so this class keeps no backing field for it and each read calls
        /// MyColor.ToColor again. Whether repeated reads get the same object is decided inside
        /// ToColor. Red is 20 and the last argument, the alpha position in FromRgb's call below, is
        /// 0.
        /// </summary>
        public static MyColor test => MyColor.ToColor ("Test", 20, 0, 0, 0);
        /// <summary>
        /// Built the same way as test, through ToColor on every read. Equal channels of 115 give a
        /// gray, with 255 in the last slot like most entries.
        /// </summary>
        public static MyColor PressedKey => MyColor.ToColor ("PressedKey", 115, 115, 115, 255);

        /// <summary>
        /// The name passed to ToColor is "TriggerRefresh", shorter than the property name. Any
        /// comparison against the stored name has to use that text, not "ColorToTriggerRefresh".
        /// </summary>
        public static MyColor ColorToTriggerRefresh => MyColor.ToColor ("TriggerRefresh", 255, 250, 205, 255);

        //Proper Functions      

        public static MyColor FromRgba   (int                  rgba) {   byte a = (byte)rgba, b = (byte)(rgba >> 8), c = (byte)(rgba >> 16), d = (byte)(rgba >> 24);   return MyColor.ToColor ("FromRgb_" + rgba.ToString ("X8"), a, b, c, d);   }
        /// <summary>
        /// Each int is formatted with X2, which sets a minimum of two hex digits rather than a
        /// maximum. FromRgb(255, 128, 0) is named "FromRgb_FF_80_00" with 255 last, while a value
        /// such as 300 widens to "12C". No range check happens here; the ints go to ToColor as
        /// given. The packed FromRgba overload just above splits one int instead: for 0x11223344 it
        /// passes 0x44, 0x33, 0x22, 0x11 in that order, so the lowest byte lands where this
        /// overload puts red. Its name is the eight-digit "FromRgb_11223344".
        /// </summary>
        public static MyColor FromRgb    (int    r, int g, int b) {                                                                                                                       return MyColor.ToColor ("FromRgb_" + r.ToString ("X2") + "_" + g.ToString ("X2") + "_" + b.ToString ("X2"), r, g, b, 255);  }
        /// <summary>
        /// Adds alpha as a fourth X2 segment, so FromRgba(10, 20, 30, 128) is named
        /// "FromRgb_0A_14_1E_80". Hex digits never contain underscores, so the number of
        /// underscores after the prefix keeps these names apart from the three-value and packed-int
        /// forms.
        /// </summary>
        public static MyColor FromRgba   (int    r, int g, int b, int a) {                                                                                                                     return MyColor.ToColor ("FromRgb_" + r.ToString ("X2") + "_" + g.ToString ("X2") + "_" + b.ToString ("X2") + "_" + a.ToString ("X2"), r, g, b, a);  }


        //Colors
        public static MyColor DrawingSelected_Back { get { var x = __DrawingSelected_Back;    if (x == null) { x = new MyColor ("DrawingSelected_Back", 184, 207, 231, 255); }    __DrawingSelected_Back = x;    return x; }}     //App's Colors----------------------------------------------------------
        /// <summary>
        /// Every cached getter from here on has one shape: copy the field to a local, build the
        /// color only if it is null, write the local back, and return it. The write-back runs on
        /// every read, but after the first read it just stores the same value again. The name is
        /// padded with spaces to twenty characters, so it is "Stk_Pressed_Back" plus four spaces.
        /// </summary>
        public static MyColor Stk_Pressed_Back     { get { var x = __Stk_Pressed_Back    ;   if (x == null) { x = new MyColor ("Stk_Pressed_Back    ", 184, 207, 231, 255); }    __Stk_Pressed_Back     = x;    return x; }}
        /// <summary>
        /// Has no numbers of its own. On first read it takes whatever DarkRed returns, which also
        /// builds and caches DarkRed if that has not been read yet, then keeps the result in its
        /// own field. Changing the numbers on the DarkRed line therefore changes this color as
        /// well.
        /// </summary>
        public static MyColor SelRowBorder_Color  { get { var x = __SelRowBorder_Color   ;     if (x == null) { x =           DarkRed                                           ; }    __SelRowBorder_Color   = x;    return x; }}       //HIGHLIGHT
        /// <summary>
        /// Also taken from DarkRed, so it and SelRowBorder_Color both end up with 139, 0, 0. Giving
        /// either one its own shade means replacing the DarkRed reference with a constructor call.
        /// </summary>
        public static MyColor MultiRowsBorderColor{ get { var x = __MultiRowsBorderColor  ;    if (x == null) { x =           DarkRed                                           ; }    __MultiRowsBorderColor = x;    return x; }}
        /// <summary>
        /// Same 184, 207, 231 as DrawingSelected_Back and Stk_Pressed_Back, but each of the three
        /// is its own constructor call with its own field, so editing one line leaves the other two
        /// unchanged. The name keeps three trailing spaces.
        /// </summary>
        public static MyColor Cell_Pressed_Back    { get { var x =    __Cell_Pressed_Back   ;     if (x == null) { x = new MyColor ("Cell_Pressed_Back   ", 184, 207, 231, 255); }    __Cell_Pressed_Back    = x;    return x; }}
        public static MyColor WaitingBack         { get { var x =    __WaitingBack         ;       if (x == null) { x = new MyColor ("WaitingBack         ", 100, 100, 100, 255); }    __WaitingBack          = x;    return x; }}
        /// <summary>
        /// Uses 123, 166, 210, the same numbers as MonitoringBack and Highlight_Border further
        /// down. These are three separate constructor calls, so changing one line does not move the
        /// others.
        /// </summary>
        public static MyColor ConnectedBack       { get { var x =    __ConnectedBack       ;      if (x == null) { x = new MyColor ("ConnectedBack       ", 123, 166, 210, 255); }    __ConnectedBack        = x;    return x; }}
        public static MyColor ConnectedBack_2     { get { var x =    __ConnectedBack_2     ;     if (x == null) { x = new MyColor ("ConnectedBack_2     ", 193, 236, 250, 255); }    __ConnectedBack_2      = x;    return x; }}
        /// <summary>
        /// Same numbers as White, KeyBack_2 and MenuBack_2. It still has its own name and field, so
        /// it is built independently of them.
        /// </summary>
        public static MyColor MainBack            { get { var x =    __MainBack            ;        if (x == null) { x = new MyColor ("MainBack            ", 255, 255, 255, 255); }    __MainBack             = x;    return x; }}
        /// <summary>
        /// Takes GhostWhite's value rather than its own numbers, so it is 248, 248, 255. Its first
        /// read also fills GhostWhite's backing field as a side effect.
        /// </summary>
        public static MyColor SettingsButtonBack  { get { var x =    __SettingsButtonBack  ;      if (x == null) {x = GhostWhite                                                ; }    __SettingsButtonBack   = x;    return x; }}

        /// <summary>
        /// Its color channels are -30, outside the 0 to 255 range of a displayed channel. That fits
        /// its use as the offset argument to FormListRowSelect's constructor. The constructor
        /// overload taking these numbers must therefore accept negative values, and the last slot
        /// still gets 255.
        /// </summary>
        public static MyColor kRowSelect_Offset    { get { var x = __kRowSelect_Offset;        if (x == null) { x = new MyColor ("kRowSelect_Offset", -30, -30, -30, 255); }    __kRowSelect_Offset = x;    return x; }}
        /// <summary>
        /// The stored name is "EditorBackOffset", without the k prefix or the underscore. At -80
        /// per channel it is the largest of the three offsets.
        /// </summary>
        public static MyColor kEditorBack_Offset   { get { var x = __kEditorBack_Offset;     if (x == null) { x = new MyColor ("EditorBackOffset" , -80,-80, -80, 255); }    __kEditorBack_Offset = x;    return x; }}
        /// <summary>
        /// Its name "EditorGrabBar" differs from the EditorGrabBar entry's name only by that
        /// entry's trailing spaces, so two different colors carry nearly the same name. This offset
        /// is -20 per channel.
        /// </summary>
        public static MyColor kEditorGrabBar_Offset{ get { var x = __kEditorGrabBar_Offset;  if (x == null) { x = new MyColor ("EditorGrabBar"  , -20, -20, -20, 255); }    __kEditorGrabBar_Offset = x;    return x; }}       

        /// <summary>
        /// ListViewBackColor, MsgBoxBackground and FormListRowSelect all pass this property to
        /// their constructors, so changing 175, 175, 175 here shifts all three. GrabBar and
        /// LightGrey_2 have the same numbers but are built separately and do not follow it.
        /// </summary>
        public static MyColor FormBaseColor            { get { var x = __FormBaseColor;          if (x == null) { x = new MyColor ("FormBaseColor", 175, 175, 175, 255); }    __FormBaseColor = x;    return x; }}
        /// <summary>
        /// Uses the constructor that takes a name and a source MyColor, here FormBaseColor. Reading
        /// this property first builds FormBaseColor if its field is still null.
        /// </summary>
        public static MyColor ListViewBackColor        { get { var x = __ListViewBackColor;      if (x == null) { x = new MyColor ("ListViewBackColor", FormBaseColor);}    __ListViewBackColor = x;    return x; }}
        /// <summary>
        /// Same source as ListViewBackColor but a separate constructor call and field. The two
        /// therefore start from the same values yet are distinct objects.
        /// </summary>
        public static MyColor MsgBoxBackground          { get { var x = __MsgBoxBackground;        if (x == null) { x = new MyColor ("MsgBoxBackground", FormBaseColor);  }    __MsgBoxBackground = x;    return x; }}
        /// <summary>
        /// C# evaluates arguments left to right, so FormBaseColor is resolved before
        /// kRowSelect_Offset, and both get cached by their own getters during this first read. How
        /// the offset's -30 channels combine with the base's 175 is decided inside MyColor, not
        /// here.
        /// </summary>
        public static MyColor FormListRowSelect        { get { var x = __FormListRowSelect;      if (x == null) { x = new MyColor ("FormListRowSelect", FormBaseColor, kRowSelect_Offset); }    __FormListRowSelect = x;    return x; }}


        /// <summary>
        /// Has no backing field: every read runs the constructor again and returns a new MyColor
        /// with 120 per channel. MsgBoxBorder has the same numbers but is cached.
        /// </summary>
        public static MyColor BaseBackgroundImageKludge { get {     return new MyColor ("BaseBackgroundImageKludge", 120, 120, 120, 255);                                }}

        /// <summary>
        /// At 150 per channel it matches FormTitleBack, NavBarButton and ButtonRadialOutside, each
        /// built by its own constructor call.
        /// </summary>
        public static MyColor EditorGrabBar        { get { var x = __EditorGrabBar;          if (x == null) { x = new MyColor ("EditorGrabBar       ", 150, 150, 150, 255); }   __EditorGrabBar = x;    return x; }}
        /// <summary>
        /// The stored name is shortened to "ShEditorGrabBar" and padded to twenty characters. The
        /// color is a green, 0, 130, 30, not a gray like EditorGrabBar.
        /// </summary>
        public static MyColor SharedEditorGrabBar  { get { var x = __SharedEditorGrabBar;    if (x == null) { x = new MyColor ("ShEditorGrabBar     ", 0, 130, 30, 255)   ; }   __SharedEditorGrabBar = x;    return x; }}

        public static MyColor MonitoringBack       { get { var x = __MonitoringBack;        if (x == null) { x = new MyColor ("MonitoringBack      ", 123, 166, 210, 255); }   __MonitoringBack = x;    return x; }}
        /// <summary>
        /// Repeats the 51, 153, 255 of LightBlue_KeyPressed and LightBlue_ReadOnly in the standard
        /// block, as a separate object under a different name.
        /// </summary>
        public static MyColor MonitoringBack_2     { get { var x = __MonitoringBack_2;      if (x == null) { x = new MyColor ("MonitoringBack_2    ", 51, 153, 255, 255);  }   __MonitoringBack_2 = x;    return x; }}
        /// <summary>
        /// The stored name is "TTDiag", padded, without the Back suffix the property name has.
        /// </summary>
        public static MyColor TTDiagBack           { get { var x = __TTDiagBack;            if (x == null) { x = new MyColor ("TTDiag              ", 200, 200, 200, 255); }   __TTDiagBack = x;    return x; }} //Monitor For Toggle Thing

        /// <summary>
        /// At 179 it sits one step above NavBarBack and DialogBack_title at 178. The stored name is
        /// "OpMenu", padded.
        /// </summary>
        public static MyColor OpMenuBack           { get { var x = __OpMenuBack;            if (x == null) { x = new MyColor ("OpMenu              ", 179, 179, 179, 255); }   __OpMenuBack = x;    return x; }}    //Options menu background


        /// <summary>
        /// Same 175 per channel as FormBaseColor, but not derived from it, so editing FormBaseColor
        /// does not move GrabBar.
        /// </summary>
        public static MyColor GrabBar              { get { var x = __GrabBar;                if (x == null) { x = new MyColor ("GrabBar             ", 175, 175, 175, 255); }   __GrabBar = x;    return x; }}
        public static MyColor DialogBack           { get { var x = __DialogBack;              if (x == null) { x = new MyColor ("DialogBack          ", 200, 200, 200, 255); }   __DialogBack = x;    return x; }}
        public static MyColor DialogBack_2         { get { var x = __DialogBack_2;            if (x == null) { x = new MyColor ("DialogBack_2        ", 250, 250, 250, 255); }   __DialogBack_2 = x;    return x; }}

        //Row colors----------------------------------------
        public static MyColor ListRow              { get { var x = __ListRow;                  if (x == null) { x = new MyColor ("ListRow             ", 50, 50, 50, 255)    ; }   __ListRow = x;    return x; }}    //Light on Dark
        /// <summary>
        /// ListRow is dark at 50 per channel and this entry is near white at 250, the same numbers
        /// as ListRow_Dark_2. The trailing comments pair each row color with its contrast.
        /// </summary>
        public static MyColor ListRow_2            { get { var x = __ListRow_2;                if (x == null) { x = new MyColor ("ListRow_2           ", 250, 250, 250, 255) ; }   __ListRow_2 = x;    return x; }}    //Dark on Light
        /// <summary>
        /// At 200 per channel this is much lighter than ListRow at 50. Its partner ListRow_Dark_2
        /// goes up to 250.
        /// </summary>
        public static MyColor ListRow_Dark         { get { var x = __ListRow_Dark;            if (x == null) { x = new MyColor ("ListRow_Dark        ", 200, 200, 200, 255) ; }   __ListRow_Dark = x;    return x; }}   //Dark on Light
        public static MyColor ListRow_Dark_2       { get { var x = __ListRow_Dark_2;            if (x == null) { x = new MyColor ("ListRow_Dark_2      ", 250, 250, 250, 255) ; }   __ListRow_Dark_2 = x;    return x; }}   //Light on Dark


        public static MyColor DialogBack_title     { get { var x = __DialogBack_title;        if (x == null) { x = new MyColor ("DialogBack_title    ", 178, 178, 178, 255);}   __DialogBack_title = x;    return x; }}
        public static MyColor EntryField           { get { var x = __EntryField;              if (x == null) { x = new MyColor ("EntryField          ", 230, 230, 230, 255);}   __EntryField = x;     return x; }}

        /// <summary>
        /// The trailing note calls this the grab bar color. By value it is 150, matching
        /// EditorGrabBar, while GrabBar itself is 175.
        /// </summary>
        public static MyColor FormTitleBack        { get { var x = __FormTitleBack;           if (x == null) { x = new MyColor ("FormTitleBack       ", 150, 150, 150, 255); }  __FormTitleBack = x;    return x; }} //Grab bar color
        public static MyColor FormHeaderBack       { get { var x = __FormHeaderBack;          if (x == null) { x = new MyColor ("FormHeaderBack      ", 170, 170, 170, 255); }  __FormHeaderBack = x;    return x; }}
        public static MyColor FormTextBack         { get { var x = __FormTextBack;            if (x == null) { x = new MyColor ("FormTextBack        ", 200, 200, 200, 255); }  __FormTextBack = x;    return x; }}
        /// <summary>
        /// WinFolder and MacFolder are fixed colors like the rest. Nothing in this class chooses
        /// between them.
        /// </summary>
        public static MyColor WinFolder            { get { var x = __WinFolder;               if (x == null) { x = new MyColor ("WinFolder           ", 255, 215, 100, 255); }  __WinFolder = x;    return x; }}
        public static MyColor MacFolder            { get { var x = __MacFolder;               if (x == null) { x = new MyColor ("MacFolder           ", 89, 157, 213, 255); }  __MacFolder = x;    return x; }}


        /// <summary>
        /// A green, 92, 185, 116, paired with VM_Color_Down's red, 192, 65, 72. The two entries are
        /// independent.
        /// </summary>
        public static MyColor VM_Color_Up          { get { var x = __VM_Color_Up;             if (x == null) { x = new MyColor ("VM_Color_Up         ", 92, 185, 116, 255); }  __VM_Color_Up = x;    return x; }}
        public static MyColor VM_Color_Down        { get { var x = __VM_Color_Down;           if (x == null) { x = new MyColor ("VM_Color_Down       ", 192, 65, 72, 255); }  __VM_Color_Down = x;    return x; }}

        /// <summary>
        /// KeyNavBack, KeyBack and KeyBack_2 run from darker to lighter: 165, 190, then 255 per
        /// channel.
        /// </summary>
        public static MyColor KeyNavBack           { get { var x = __KeyNavBack;              if (x == null) { x = new MyColor ("KeyNavBack          ", 165, 165, 165, 255); }  __KeyNavBack = x;    return x; }}
        public static MyColor KeyBack              { get { var x = __KeyBack;                 if (x == null) { x = new MyColor ("KeyBack             ", 190, 190, 190, 255); }  __KeyBack = x;    return x; }}
        public static MyColor KeyBack_2            { get { var x = __KeyBack_2;               if (x == null) { x = new MyColor ("KeyBack_2           ", 255, 255, 255, 255); }  __KeyBack_2 = x;    return x; }}



        /// <summary>
        /// At 178 it falls between its two button shades, NavBarButton at 150 and NavBarButton_2 at
        /// 200.
        /// </summary>
        public static MyColor NavBarBack           { get { var x = __NavBarBack;              if (x == null) { x = new MyColor ("NavBarBack          ", 178, 178, 178, 255); }  __NavBarBack = x;    return x; }}
        public static MyColor NavBarButton         { get { var x = __NavBarButton;            if (x == null) { x = new MyColor ("NavBarButton        ", 150, 150, 150, 255); }  __NavBarButton = x;    return x; }}
        public static MyColor NavBarButton_2       { get { var x = __NavBarButton_2;          if (x == null) { x = new MyColor ("NavBarButton_2      ", 200, 200, 200, 255); }  __NavBarButton_2 = x;    return x; }}
        public static MyColor MenuBack             { get { var x = __MenuBack;                if (x == null) { x = new MyColor ("MenuBack            ", 200, 200, 200, 255); }  __MenuBack = x;    return x; }}
        public static MyColor MenuBack_2           { get { var x = __MenuBack_2;              if (x == null) { x = new MyColor ("MenuBack_2          ", 255, 255, 255, 255); }  __MenuBack_2 = x;    return x; }}

        /// <summary>
        /// Same 120 per channel as BaseBackgroundImageKludge. This one is cached after its first
        /// read, while that one is built anew each time.
        /// </summary>
        public static MyColor MsgBoxBorder         { get { var x = __MsgBoxBorder;            if (x == null) { x = new MyColor ("MsgBoxBorder        ", 120, 120, 120, 255); }  __MsgBoxBorder = x;    return x; }}

        //Editor back colors
        public static MyColor EqLabelBackground    { get { var x = __EqLabelBackground;       if (x == null) { x = new MyColor ("EqLabelBackground   ", 180, 180, 180, 255); }  __EqLabelBackground = x;    return x; }}
        /// <summary>
        /// Both editor back colors are grays: EqLabelBackground is 180 and this one is 220, the
        /// same numbers as Gainsboro.
        /// </summary>
        public static MyColor RowButtonBackground  { get { var x = __RowButtonBackground;     if (x == null) { x = new MyColor ("RowButtonBackground ", 220, 220, 220, 255); }  __RowButtonBackground = x;    return x; }}


        //---radial
        public static MyColor ButtonRadialCenter   { get { var x = __ButtonRadialCenter;          if (x == null) { x =  new MyColor ("ButtonRadialCenter  ", 250, 250, 250, 255); }  __ButtonRadialCenter = x;    return x; }}
        /// <summary>
        /// Pairs with ButtonRadialCenter: 250 for that entry and 150 here.
        /// </summary>
        public static MyColor ButtonRadialOutside  { get { var x = __ButtonRadialOutside;     if (x == null) { x =  new MyColor ("ButtonRadialOutside ", 150, 150, 150, 255); }  __ButtonRadialOutside = x;    return x; }}



            //C# Standard Colors:
            public static MyColor AliceBlue               { get { var x = __AliceBlue;               if (x == null) { x = new MyColor ("AliceBlue           ", 240, 248, 255, 255)  ; }    __AliceBlue = x;    return x; }}
            /// <summary>
            /// Names in this block are padded with spaces to twenty characters, so "AntiqueWhite"
            /// carries eight. LightGoldenRodYellow and LightBlue_KeyPressed are exactly twenty
            /// characters long and need none.
            /// </summary>
            public static MyColor AntiqueWhite            { get { var x = __AntiqueWhite;            if (x == null) { x = new MyColor ("AntiqueWhite        ", 250, 235, 215, 255)  ; }    __AntiqueWhite = x;    return x; }}
            /// <summary>
            /// Aqua and Cyan below both use 0, 255, 255. They are separate objects with separate
            /// names, so editing one leaves the other unchanged.
            /// </summary>
            public static MyColor Aqua                    { get { var x = __Aqua;                    if (x == null) { x = new MyColor ("Aqua                ", 0, 255, 255, 255)    ; }    __Aqua = x;    return x; }}
            public static MyColor Aquamarine              { get { var x = __Aquamarine;              if (x == null) { x = new MyColor ("Aquamarine          ", 127, 255, 212, 255)  ; }    __Aquamarine = x;    return x; }}
            public static MyColor Azure                   { get { var x = __Azure;                   if (x == null) { x = new MyColor ("Azure               ", 240, 255, 255, 255)  ; }    __Azure = x;    return x; }}
            public static MyColor Beige                   { get { var x = __Beige;                   if (x == null) { x = new MyColor ("Beige               ", 245, 245, 220, 255)  ; }    __Beige = x;    return x; }}
            public static MyColor Bisque                  { get { var x = __Bisque;                  if (x == null) { x = new MyColor ("Bisque              ", 255, 228, 196, 255)  ; }    __Bisque = x;    return x; }}
            public static MyColor Black                   { get { var x = __Black;                   if (x == null) { x = new MyColor ("Black               ", 0, 0, 0, 255)        ; }    __Black = x;    return x; }}
            public static MyColor BlanchedAlmond          { get { var x = __BlanchedAlmond;          if (x == null) { x = new MyColor ("BlanchedAlmond      ", 255, 255, 205, 255)  ; }    __BlanchedAlmond = x;    return x; }}
            public static MyColor Blue                    { get { var x = __Blue;                    if (x == null) { x = new MyColor ("Blue                ", 0, 0, 255, 255)      ; }    __Blue = x;    return x; }}
            public static MyColor BlueViolet              { get { var x = __BlueViolet;              if (x == null) { x = new MyColor ("BlueViolet          ", 138, 43, 226, 255)   ; }    __BlueViolet = x;    return x; }}
            public static MyColor Brown                   { get { var x = __Brown;                   if (x == null) { x = new MyColor ("Brown               ", 165, 42, 42, 255)    ; }    __Brown = x;    return x; }}
            public static MyColor Burlywood               { get { var x = __Burlywood;               if (x == null) { x = new MyColor ("Burlywood           ", 222, 184, 135, 255)  ; }    __Burlywood = x;    return x; }}
            public static MyColor CadetBlue               { get { var x = __CadetBlue;               if (x == null) { x = new MyColor ("CadetBlue           ", 95, 158, 160, 255)   ; }    __CadetBlue = x;    return x; }}
            public static MyColor Chartreuse              { get { var x = __Chartreuse;              if (x == null) { x = new MyColor ("Chartreuse          ", 127, 255, 0, 255)    ; }    __Chartreuse = x;    return x; }}
            public static MyColor Chocolate               { get { var x = __Chocolate;               if (x == null) { x = new MyColor ("Chocolate           ", 210, 105, 30, 255)   ; }    __Chocolate = x;    return x; }}
            public static MyColor Coral                   { get { var x = __Coral;                   if (x == null) { x = new MyColor ("Coral               ", 255, 127, 80, 255)   ; }    __Coral = x;    return x; }}
            public static MyColor CornflowerBlue          { get { var x = __CornflowerBlue;          if (x == null) { x = new MyColor ("CornflowerBlue      ", 100, 149, 237, 255)  ; }    __CornflowerBlue = x;    return x; }}
            public static MyColor Cornsilk                { get { var x = __Cornsilk;                if (x == null) { x = new MyColor ("Cornsilk            ", 255, 248, 220, 255)  ; }    __Cornsilk = x;    return x; }}
            public static MyColor Crimson                 { get { var x = __Crimson;                 if (x == null) { x = new MyColor ("Crimson             ", 220, 20, 60, 255)    ; }    __Crimson = x;    return x; }}
            public static MyColor Cyan                    { get { var x = __Cyan;                    if (x == null) { x = new MyColor ("Cyan                ", 0, 255, 255, 255)    ; }    __Cyan = x;    return x; }}
            public static MyColor DarkBlue                { get { var x = __DarkBlue;                if (x == null) { x = new MyColor ("DarkBlue            ", 0, 0, 139, 255)      ; }    __DarkBlue = x;    return x; }}
            public static MyColor DarkCyan                { get { var x = __DarkCyan;                if (x == null) { x = new MyColor ("DarkCyan            ", 0, 139, 139, 255)    ; }    __DarkCyan = x;    return x; }}
            public static MyColor DarkGoldenRod           { get { var x = __DarkGoldenRod;           if (x == null) { x = new MyColor ("DarkGoldenRod       ", 184, 134, 11, 255)   ; }    __DarkGoldenRod = x;    return x; }}
            public static MyColor DarkGray                { get { var x = __DarkGray;                if (x == null) { x = new MyColor ("DarkGray            ", 169, 169, 169, 255)  ; }    __DarkGray = x;    return x; }}
            /// <summary>
            /// DarkGray1 at 90 and DarkGray2 at 140 are both darker than DarkGray's 169. The
            /// //custom marks entries added beside the standard names.
            /// </summary>
            public static MyColor DarkGray1               { get { var x = __DarkGray1;               if (x == null) { x = new MyColor ("DarkGray1           ", 90, 90, 90, 255)     ; }    __DarkGray1 = x;    return x; }} //custom
            public static MyColor DarkGray2               { get { var x = __DarkGray2;               if (x == null) { x = new MyColor ("DarkGray2           ", 140, 140, 140, 255)  ; }    __DarkGray2 = x;    return x; }} //custom

            public static MyColor NoteShapeColor          { get { var x = __NoteShapeColor          ;  if (x == null) { x = new MyColor ("NoteShapeColor      ", 160, 0, 15, 255)     ; }    __NoteShapeColor = x;    return x; }} //custom

            public static MyColor DarkGreen               { get { var x = __DarkGreen;               if (x == null) { x = new MyColor ("DarkGreen           ", 0, 100, 0, 255)      ; }    __DarkGreen = x;    return x; }}
            /// <summary>
            /// DarkGreen_logo at 0, 60, 0 is darker than DarkGreen's 0, 100, 0, while
            /// DarkGreen_logo_1 is a much lighter 67, 163, 69.
            /// </summary>
            public static MyColor DarkGreen_logo { get { var x = __DarkGreen_logo; if (x == null) { x = new MyColor ("DarkGreen_logo      ", 0, 60, 0, 255); } __DarkGreen_logo = x; return x; } } //custom
            public static MyColor DarkGreen_logo_1 { get { var x = __DarkGreen_logo_1; if (x == null) { x = new MyColor ("DarkGreen_logo_1    ", 67, 163, 69, 255); } __DarkGreen_logo_1 = x; return x; } } //custom
            public static MyColor DarkKhaki               { get { var x = __DarkKhaki;               if (x == null) { x = new MyColor ("DarkKhaki           ", 189, 183, 107, 255)  ; }    __DarkKhaki = x;    return x; }}
            public static MyColor DarkMagenta             { get { var x = __DarkMagenta;             if (x == null) { x = new MyColor ("DarkMagenta         ", 139, 0, 139, 255)    ; }    __DarkMagenta = x;    return x; }}
            public static MyColor DarkOliveGreen          { get { var x = __DarkOliveGreen;          if (x == null) { x = new MyColor ("DarkOliveGreen      ", 85, 107, 47, 255)    ; }    __DarkOliveGreen = x;    return x; }}
            public static MyColor DarkOrange              { get { var x = __DarkOrange;              if (x == null) { x = new MyColor ("DarkOrange          ", 255, 140, 0, 255)    ; }    __DarkOrange = x;    return x; }}
            public static MyColor DarkOrange_1            { get { var x = __DarkOrange_1;            if (x == null) { x = new MyColor ("DarkOrange_1        ", 205, 100, 0, 255)    ; }    __DarkOrange_1 = x;    return x; }} //custom
            public static MyColor DarkOrchid              { get { var x = __DarkOrchid;              if (x == null) { x = new MyColor ("DarkOrchid          ", 153, 50, 204, 255)   ; }    __DarkOrchid = x;    return x; }}
            /// <summary>
            /// SelRowBorder_Color and MultiRowsBorderColor read this property. Its 139, 0, 0 is
            /// also their value, and this field can first be filled by one of their reads.
            /// </summary>
            public static MyColor DarkRed                 { get { var x = __DarkRed;                 if (x == null) { x = new MyColor ("DarkRed             ", 139, 0, 0, 255)      ; }    __DarkRed = x;    return x; }}
            public static MyColor DarkSalmon              { get { var x = __DarkSalmon;              if (x == null) { x = new MyColor ("DarkSalmon          ", 233, 150, 122, 255)  ; }    __DarkSalmon = x;    return x; }}
            public static MyColor DarkSeaGreen            { get { var x = __DarkSeaGreen;            if (x == null) { x = new MyColor ("DarkSeaGreen        ", 143, 188, 143, 255)  ; }    __DarkSeaGreen = x;    return x; }}
            public static MyColor DarkSlateBlue           { get { var x = __DarkSlateBlue;           if (x == null) { x = new MyColor ("DarkSlateBlue       ", 72, 61, 139, 255)    ; }    __DarkSlateBlue = x;    return x; }}
            public static MyColor DarkSlateGray           { get { var x = __DarkSlateGray;           if (x == null) { x = new MyColor ("DarkSlateGray       ", 47, 79, 79, 255)     ; }    __DarkSlateGray = x;    return x; }}
            /// <summary>
            /// Each channel is 10 below DarkSlateGray's: 47 - 10 = 37 and 79 - 10 = 69 for both
            /// green and blue.
            /// </summary>
            public static MyColor DarkSlateGray1          { get { var x = __DarkSlateGray1;          if (x == null) { x = new MyColor ("DarkSlateGray1      ", 37, 69, 69, 255)     ; }    __DarkSlateGray1 = x;    return x; }}
            public static MyColor DarkTurquoise           { get { var x = __DarkTurquoise;           if (x == null) { x = new MyColor ("DarkTurquoise       ", 0, 206, 209, 255)    ; }    __DarkTurquoise = x;    return x; }}
            public static MyColor DarkViolet              { get { var x = __DarkViolet;              if (x == null) { x = new MyColor ("DarkViolet          ", 148, 0, 211, 255)    ; }    __DarkViolet = x;    return x; }}
            public static MyColor DeepPink                { get { var x = __DeepPink;                if (x == null) { x = new MyColor ("DeepPink            ", 255, 20, 147, 255)   ; }    __DeepPink = x;    return x; }}
            public static MyColor DeepSkyBlue             { get { var x = __DeepSkyBlue;             if (x == null) { x = new MyColor ("DeepSkyBlue         ", 0, 191, 255, 255)    ; }    __DeepSkyBlue = x;    return x; }}
            public static MyColor DimGray                 { get { var x = __DimGray;                 if (x == null) { x = new MyColor ("DimGray             ", 105, 105, 105, 255)  ; }    __DimGray = x;    return x; }}
            public static MyColor DodgerBlue              { get { var x = __DodgerBlue;              if (x == null) { x = new MyColor ("DodgerBlue          ", 30, 144, 255, 255)   ; }    __DodgerBlue = x;    return x; }}
            public static MyColor FireBrick               { get { var x = __FireBrick;               if (x == null) { x = new MyColor ("FireBrick           ", 178, 34, 34, 255)    ; }    __FireBrick = x;    return x; }}
            public static MyColor FloralWhite             { get { var x = __FloralWhite;             if (x == null) { x = new MyColor ("FloralWhite         ", 255, 250, 240, 255)  ; }    __FloralWhite = x;    return x; }}
            public static MyColor ForestGreen             { get { var x = __ForestGreen;             if (x == null) { x = new MyColor ("ForestGreen         ", 34, 139, 34, 255)    ; }    __ForestGreen = x;    return x; }}
            /// <summary>
            /// Fuchsia and Magenta share 255, 0, 255 but are separate entries.
            /// </summary>
            public static MyColor Fuchsia                 { get { var x = __Fuchsia;                 if (x == null) { x = new MyColor ("Fuchsia             ", 255, 0, 255, 255)    ; }    __Fuchsia = x;    return x; }}
            public static MyColor Gainsboro               { get { var x = __Gainsboro;               if (x == null) { x = new MyColor ("Gainsboro           ", 220, 220, 220, 255)  ; }    __Gainsboro = x;    return x; }}
            /// <summary>
            /// SettingsButtonBack takes its value from this property, so editing these numbers
            /// changes that button background too.
            /// </summary>
            public static MyColor GhostWhite              { get { var x = __GhostWhite;              if (x == null) { x = new MyColor ("GhostWhite          ", 248, 248, 255, 255)  ; }    __GhostWhite = x;    return x; }}
            /// <summary>
            /// Despite sharing GhostWhite's stem, it is an even gray of 225 per channel, without
            /// GhostWhite's 255 blue.
            /// </summary>
            public static MyColor GhostWhite1             { get { var x = __GhostWhite1;             if (x == null) { x = new MyColor ("GhostWhite1         ", 225, 225, 225, 255)  ; }    __GhostWhite1 = x;    return x; }}
            public static MyColor Gold                    { get { var x = __Gold;                    if (x == null) { x = new MyColor ("Gold                ", 255, 215, 0, 255)    ; }    __Gold = x;    return x; }}
            public static MyColor GoldenRod               { get { var x = __GoldenRod;               if (x == null) { x = new MyColor ("GoldenRod           ", 218, 165, 32, 255)   ; }    __GoldenRod = x;    return x; }}
            public static MyColor Gray                    { get { var x = __Gray;                    if (x == null) { x = new MyColor ("Gray                ", 127, 127, 127, 255)  ; }    __Gray = x;    return x; }}
            /// <summary>
            /// Same 127 per channel as Gray on the line above. It is built separately, so the two
            /// can be changed independently.
            /// </summary>
            public static MyColor NodeSelected            { get { var x = __NodeSelected;            if (x == null) { x = new MyColor ("NodeSelected        ", 127, 127, 127, 255)  ; }    __NodeSelected = x;    return x; }}
            public static MyColor GrayGreen               { get { var x = __GrayGreen;               if (x == null) { x = new MyColor ("GrayGreen           ", 150, 175, 150, 255)  ; }    __GrayGreen = x;    return x; }} //custom
            /// <summary>
            /// GrayedOutButton at 180, GrayedOutButton1 at 140 and MenuButtonDisabled at 110 step
            /// down in that order. 180 also matches LightGrey_1 and EqLabelBackground, and 140
            /// matches DarkGray2.
            /// </summary>
            public static MyColor GrayedOutButton         { get { var x = __GrayedOutButton;         if (x == null) { x = new MyColor ("GrayedOutButton     ", 180, 180, 180, 255)  ; }    __GrayedOutButton = x;    return x; }}
            public static MyColor GrayedOutButton1        { get { var x = __GrayedOutButton1;        if (x == null) { x = new MyColor ("GrayedOutButton1    ", 140, 140, 140, 255)  ; }    __GrayedOutButton1 = x;    return x; }}
            public static MyColor MenuButtonDisabled      { get { var x = __MenuButtonDisabled;      if (x == null) { x = new MyColor ("MenuButtonDisabled  ", 110, 110, 110, 255)  ; }    __MenuButtonDisabled = x;    return x; }}
            public static MyColor FontColorUnits          { get { var x = __FontColorUnits;          if (x == null) { x = new MyColor ("FontColorUnits      ", 0, 99, 191, 255)     ; }    __FontColorUnits = x;    return x; }} //custom

            /// <summary>
            /// Green here is 0, 200, 0, while Lime carries the full 0, 255, 0 and InsertedNode a
            /// darker 0, 150, 0.
            /// </summary>
            public static MyColor Green                   { get { var x = __Green;                   if (x == null) { x = new MyColor ("Green               ", 0, 200, 0, 255)      ; }    __Green = x;    return x; }}
            public static MyColor GreenYellow             { get { var x = __GreenYellow;             if (x == null) { x = new MyColor ("GreenYellow         ", 173, 255, 47, 255)   ; }    __GreenYellow = x;    return x; }}
            public static MyColor HoneyDew                { get { var x = __HoneyDew;                if (x == null) { x = new MyColor ("HoneyDew            ", 240, 255, 240, 255)  ; }    __HoneyDew = x;    return x; }}
            public static MyColor HotPink                 { get { var x = __HotPink;                 if (x == null) { x = new MyColor ("HotPink             ", 255, 105, 180, 255)  ; }    __HotPink = x;    return x; }}
            public static MyColor IndianRed               { get { var x = __IndianRed;               if (x == null) { x = new MyColor ("IndianRed           ", 205, 92, 92, 255)    ; }    __IndianRed = x;    return x; }}
            public static MyColor Indigo                  { get { var x = __Indigo;                  if (x == null) { x = new MyColor ("Indigo              ", 75, 0, 130, 255)     ; }    __Indigo = x;    return x; }}
            public static MyColor InsertedNode            { get { var x = __InsertedNode;            if (x == null) { x = new MyColor ("InsertedNode        ", 0, 150, 0, 255)     ; }    __InsertedNode = x;    return x; }} //custom
            public static MyColor Ivory                   { get { var x = __Ivory;                   if (x == null) { x = new MyColor ("Ivory               ", 255, 255, 240, 255)  ; }    __Ivory = x;    return x; }}
            public static MyColor Khaki                   { get { var x = __Khaki;                   if (x == null) { x = new MyColor ("Khaki               ", 240, 230, 140, 255)  ; }    __Khaki = x;    return x; }}
            public static MyColor Lavender                { get { var x = __Lavender;                if (x == null) { x = new MyColor ("Lavender            ", 230, 230, 250, 255)  ; }    __Lavender = x;    return x; }}
            public static MyColor LavenderBlush           { get { var x = __LavenderBlush;           if (x == null) { x = new MyColor ("LavenderBlush       ", 255, 240, 245, 255)  ; }    __LavenderBlush = x;    return x; }}
            public static MyColor Lawngreen               { get { var x = __Lawngreen;               if (x == null) { x = new MyColor ("Lawngreen           ", 124, 252, 0, 255)    ; }    __Lawngreen = x;    return x; }}
            public static MyColor LightBlue               { get { var x = __LightBlue;               if (x == null) { x = new MyColor ("LightBlue           ", 173, 216, 230, 255)  ; }    __LightBlue = x;    return x; }}
            /// <summary>
            /// Same 123, 166, 210 as ConnectedBack and MonitoringBack, each its own object.
            /// </summary>
            public static MyColor Highlight_Border        { get { var x = __Highlight_Border;        if (x == null) { x = new MyColor ("Highlight_Border    ", 123, 166, 210, 255)  ; }    __Highlight_Border = x;    return x; }} //custom
            /// <summary>
            /// The name "LightBlue_KeyPressed" is exactly twenty characters, so it needs no
            /// padding. It shares 51, 153, 255 with LightBlue_ReadOnly and MonitoringBack_2.
            /// </summary>
            public static MyColor LightBlue_KeyPressed { get { var x = __LightBlue_KeyPressed; if (x == null) { x = new MyColor ("LightBlue_KeyPressed", 51, 153, 255, 255); } __LightBlue_KeyPressed = x; return x; } } //custom
            public static MyColor LightBlue_Chosen        { get { var x = __LightBlue_Chosen;        if (x == null) { x = new MyColor ("LightBlue_Chosen    ", 91, 193, 255, 255)   ; }    __LightBlue_Chosen = x;    return x; }} //custom
            /// <summary>
            /// Its name "LightBlue_ReadOnly" is eighteen characters with no padding spaces, unlike
            /// the padded names around it. A comparison against the stored name must use it without
            /// trailing spaces.
            /// </summary>
            public static MyColor LightBlue_ReadOnly      { get { var x = __LightBlue_ReadOnly;      if (x == null) { x = new MyColor ("LightBlue_ReadOnly", 51, 153, 255, 255)     ; }    __LightBlue_ReadOnly = x;    return x; }} //custom
            public static MyColor LightBlue_Copied      { get { var x = __LightBlue_Copied;      if (x == null) { x = new MyColor ("LightBlue_Copied    ", 71, 200, 255, 255)     ; }    __LightBlue_Copied = x;    return x; }} //custom

            public static MyColor LightCoral              { get { var x = __LightCoral;              if (x == null) { x = new MyColor ("LightCoral          ", 240, 128, 128, 255)  ; }    __LightCoral = x;    return x; }}
            public static MyColor LightCyan               { get { var x = __LightCyan;               if (x == null) { x = new MyColor ("LightCyan           ", 224, 255, 255, 255)  ; }    __LightCyan = x;    return x; }}
            public static MyColor LightGoldenRodYellow    { get { var x = __LightGoldenRodYellow;    if (x == null) { x = new MyColor ("LightGoldenRodYellow", 250, 250, 210, 255) ; }    __LightGoldenRodYellow = x;    return x; }}
            public static MyColor LightGreen              { get { var x = __LightGreen;              if (x == null) { x = new MyColor ("LightGreen          ", 144, 238, 144, 255)  ; }    __LightGreen = x;    return x; }}
            /// <summary>
            /// LightGreen_1 is 162, 169, 20, a low-blue shade quite unlike LightGreen's 144, 238,
            /// 144.
            /// </summary>
            public static MyColor LightGreen_1            { get { var x = __LightGreen_1;            if (x == null) { x = new MyColor ("LightGreen_1        ", 162, 169,   20, 255)  ; }    __LightGreen_1 = x;    return x; }} //custom
            public static MyColor LightGrey               { get { var x = __LightGrey;               if (x == null) { x = new MyColor ("LightGrey           ", 235, 235, 235, 255)  ; }    __LightGrey = x;    return x; }} //custom
            public static MyColor LightGrey_1             { get { var x = __LightGrey_1;             if (x == null) { x = new MyColor ("LightGrey_1         ", 180, 180, 180, 255)  ; }    __LightGrey_1 = x;    return x; }} //custom
            public static MyColor LightGrey_2             { get { var x = __LightGrey_2;             if (x == null) { x = new MyColor ("LightGrey_2         ", 175, 175, 175, 255)  ; }    __LightGrey_2 = x;    return x; }} //custom
            public static MyColor LightGrey_3             { get { var x = __LightGrey_3;             if (x == null) { x = new MyColor ("LightGrey_3         ", 190, 190, 190, 255)  ; }    __LightGrey_3 = x;    return x; }} //custom
            /// <summary>
            /// LightGrey_3 and LightGrey_4 both use 190 per channel. They are separate objects, so
            /// either can be changed without touching the other.
            /// </summary>
            public static MyColor LightGrey_4             { get { var x = __LightGrey_4;             if (x == null) { x = new MyColor ("LightGrey_4         ", 190, 190, 190, 255)  ; }    __LightGrey_4 = x;    return x; }} //custom
            public static MyColor LightPink               { get { var x = __LightPink;               if (x == null) { x = new MyColor ("LightPink           ", 255, 182, 193, 255)  ; }    __LightPink = x;    return x; }}
            public static MyColor LightSalmon             { get { var x = __LightSalmon;             if (x == null) { x = new MyColor ("LightSalmon         ", 255, 160, 122, 255)  ; }    __LightSalmon = x;    return x; }}
            public static MyColor LightSeaGreen           { get { var x = __LightSeaGreen;           if (x == null) { x = new MyColor ("LightSeaGreen       ", 32, 178, 170, 255)   ; }    __LightSeaGreen = x;    return x; }}
            public static MyColor LightSkyBlue            { get { var x = __LightSkyBlue;            if (x == null) { x = new MyColor ("LightSkyBlue        ", 135, 206, 250, 255)  ; }    __LightSkyBlue = x;    return x; }}
            /// <summary>
            /// Its last argument is 75 where nearly every other entry passes 255. With that
            /// position being alpha as in FromRgb's call, this color is partly transparent.
            /// </summary>
            public static MyColor LightSlateGray          { get { var x = __LightSlateGray;          if (x == null) { x = new MyColor ("LightSlateGray      ", 119, 136, 153, 75)   ; }    __LightSlateGray = x;    return x; }}
            public static MyColor LightSteelBlue          { get { var x = __LightSteelBlue;          if (x == null) { x = new MyColor ("LightSteelBlue      ", 176, 196, 222, 255)  ; }    __LightSteelBlue = x;    return x; }}
            public static MyColor LightYellow             { get { var x = __LightYellow;             if (x == null) { x = new MyColor ("LightYellow         ", 255, 255, 224, 255)  ; }    __LightYellow = x;    return x; }}
            public static MyColor Lime                    { get { var x = __Lime;                    if (x == null) { x = new MyColor ("Lime                ", 0, 255, 0, 255)      ; }    __Lime = x;    return x; }}
            public static MyColor LimeGreen               { get { var x = __LimeGreen;               if (x == null) { x = new MyColor ("LimeGreen           ", 50, 205, 50, 255)    ; }    __LimeGreen = x;    return x; }}
            public static MyColor Linen                   { get { var x = __Linen;                   if (x == null) { x = new MyColor ("Linen               ", 250, 240, 230, 255)  ; }    __Linen = x;    return x; }}
            public static MyColor Magenta                 { get { var x = __Magenta;                 if (x == null) { x = new MyColor ("Magenta             ", 255, 0, 255, 255)    ; }    __Magenta = x;    return x; }}
            public static MyColor Maroon                  { get { var x = __Maroon;                  if (x == null) { x = new MyColor ("Maroon              ", 128, 0, 0, 255)      ; }    __Maroon = x;    return x; }}
            public static MyColor MediumAquamarine        { get { var x = __MediumAquamarine;        if (x == null) { x = new MyColor ("MediumAquamarine    ", 102, 205, 170, 255)  ; }    __MediumAquamarine = x;    return x; }}
            public static MyColor MediumBlue              { get { var x = __MediumBlue;              if (x == null) { x = new MyColor ("MediumBlue          ", 0, 0, 205, 255)      ; }    __MediumBlue = x;    return x; }}
            public static MyColor MediumOrchid            { get { var x = __MediumOrchid;            if (x == null) { x = new MyColor ("MediumOrchid        ", 186, 85, 211, 255)   ; }    __MediumOrchid = x;    return x; }}
            public static MyColor MediumPurple            { get { var x = __MediumPurple;            if (x == null) { x = new MyColor ("MediumPurple        ", 147, 112, 219, 255)  ; }    __MediumPurple = x;    return x; }}
            public static MyColor MediumSeaGreen          { get { var x = __MediumSeaGreen;          if (x == null) { x = new MyColor ("MediumSeaGreen      ", 60, 179, 113, 255)   ; }    __MediumSeaGreen = x;    return x; }}
            public static MyColor MediumSlateBlue         { get { var x = __MediumSlateBlue;         if (x == null) { x = new MyColor ("MediumSlateBlue     ", 123, 104, 238, 255)  ; }    __MediumSlateBlue = x;    return x; }}
            public static MyColor MediumSpringGreen       { get { var x = __MediumSpringGreen;       if (x == null) { x = new MyColor ("MediumSpringGreen   ", 0, 250, 154, 255)    ; }    __MediumSpringGreen = x;    return x; }}
            public static MyColor MediumTurquoise         { get { var x = __MediumTurquoise;         if (x == null) { x = new MyColor ("MediumTurquoise     ", 72, 209, 204, 255)   ; }    __MediumTurquoise = x;    return x; }}
            public static MyColor MediumVioletRed         { get { var x = __MediumVioletRed;         if (x == null) { x = new MyColor ("MediumVioletRed     ", 199, 21, 133, 255)   ; }    __MediumVioletRed = x;    return x; }}
            public static MyColor MidnightBlue            { get { var x = __MidnightBlue;            if (x == null) { x = new MyColor ("MidnightBlue        ", 25, 25, 112, 255)    ; }    __MidnightBlue = x;    return x; }}
            public static MyColor MintCream               { get { var x = __MintCream;               if (x == null) { x = new MyColor ("MintCream           ", 245, 255, 250, 255)  ; }    __MintCream = x;    return x; }}
            public static MyColor MistyRose               { get { var x = __MistyRose;               if (x == null) { x = new MyColor ("MistyRose           ", 255, 228, 225, 255)  ; }    __MistyRose = x;    return x; }}
            public static MyColor Moccasin                { get { var x = __Moccasin;                if (x == null) { x = new MyColor ("Moccasin            ", 255, 228, 181, 255)  ; }    __Moccasin = x;    return x; }}
            public static MyColor NavajoWhite             { get { var x = __NavajoWhite;             if (x == null) { x = new MyColor ("NavajoWhite         ", 255, 222, 173, 255)  ; }    __NavajoWhite = x;    return x; }}
            public static MyColor Navy                    { get { var x = __Navy;                    if (x == null) { x = new MyColor ("Navy                ", 0, 0, 128, 255)      ; }    __Navy = x;    return x; }}
            /// <summary>
            /// Navyblue is 159, 175, 223, far lighter than Navy's 0, 0, 128.
            /// </summary>
            public static MyColor Navyblue                { get { var x = __Navyblue;                if (x == null) { x = new MyColor ("Navyblue            ", 159, 175, 223, 255)  ; }    __Navyblue = x;    return x; }}
            public static MyColor OldLace                 { get { var x = __OldLace;                 if (x == null) { x = new MyColor ("OldLace             ", 253, 245, 230, 255)  ; }    __OldLace = x;    return x; }}
            public static MyColor Olive                   { get { var x = __Olive;                   if (x == null) { x = new MyColor ("Olive               ", 128, 128, 0, 255)    ; }    __Olive = x;    return x; }}
            public static MyColor OliveDrab               { get { var x = __OliveDrab;               if (x == null) { x = new MyColor ("OliveDrab           ", 107, 142, 35, 255)   ; }    __OliveDrab = x;    return x; }}
            public static MyColor Orange                  { get { var x = __Orange;                  if (x == null) { x = new MyColor ("Orange              ", 255, 165, 0, 255)    ; }    __Orange = x;    return x; }}
            public static MyColor OrangeRed               { get { var x = __OrangeRed;               if (x == null) { x = new MyColor ("OrangeRed           ", 255, 69, 0, 255)     ; }    __OrangeRed = x;    return x; }}
            public static MyColor Orchid                  { get { var x = __Orchid;                  if (x == null) { x = new MyColor ("Orchid              ", 218, 112, 214, 255)  ; }    __Orchid = x;    return x; }}
            public static MyColor PaleGoldenRod           { get { var x = __PaleGoldenRod;           if (x == null) { x = new MyColor ("PaleGoldenRod       ", 238, 232, 170, 255)  ; }    __PaleGoldenRod = x;    return x; }}
            public static MyColor PaleGreen               { get { var x = __PaleGreen;               if (x == null) { x = new MyColor ("PaleGreen           ", 152, 251, 152, 255)  ; }    __PaleGreen = x;    return x; }}
            public static MyColor PaleTurquoise           { get { var x = __PaleTurquoise;           if (x == null) { x = new MyColor ("PaleTurquoise       ", 175, 238, 238, 255)  ; }    __PaleTurquoise = x;    return x; }}
            public static MyColor PaleVioletRed           { get { var x = __PaleVioletRed;           if (x == null) { x = new MyColor ("PaleVioletRed       ", 219, 112, 147, 255)  ; }    __PaleVioletRed = x;    return x; }}
            public static MyColor PapayaWhip              { get { var x = __PapayaWhip;              if (x == null) { x = new MyColor ("PapayaWhip          ", 255, 239, 213, 255)  ; }    __PapayaWhip = x;    return x; }}
            public static MyColor PeachPuff               { get { var x = __PeachPuff;               if (x == null) { x = new MyColor ("PeachPuff           ", 255, 218, 185, 255)  ; }    __PeachPuff = x;    return x; }}
            public static MyColor Peru                    { get { var x = __Peru;                    if (x == null) { x = new MyColor ("Peru                ", 205, 133, 63, 255)   ; }    __Peru = x;    return x; }}
            public static MyColor Pink                    { get { var x = __Pink;                    if (x == null) { x = new MyColor ("Pink                ", 255, 192, 203, 255)  ; }    __Pink = x;    return x; }}
            public static MyColor Plum                    { get { var x = __Plum;                    if (x == null) { x = new MyColor ("Plum                ", 221, 160, 221, 255)  ; }    __Plum = x;    return x; }}
            public static MyColor PowderBlue              { get { var x = __PowderBlue;              if (x == null) { x = new MyColor ("PowderBlue          ", 176, 224, 230, 255)  ; }    __PowderBlue = x;    return x; }}
            public static MyColor Purple                  { get { var x = __Purple;                  if (x == null) { x = new MyColor ("Purple              ", 128, 0, 128, 255)    ; }    __Purple = x;    return x; }}
            public static MyColor Red                     { get { var x = __Red;                     if (x == null) { x = new MyColor ("Red                 ", 255, 0, 0, 255)      ; }    __Red = x;    return x; }}
            public static MyColor RosyBrown               { get { var x = __RosyBrown;               if (x == null) { x = new MyColor ("RosyBrown           ", 188, 143, 143, 255)  ; }    __RosyBrown = x;    return x; }}
            public static MyColor RoyalBlue               { get { var x = __RoyalBlue;               if (x == null) { x = new MyColor ("RoyalBlue           ", 65, 105, 225, 255)   ; }    __RoyalBlue = x;    return x; }}
            public static MyColor SaddleBrown             { get { var x = __SaddleBrown;             if (x == null) { x = new MyColor ("SaddleBrown         ", 139, 69, 19, 255)    ; }    __SaddleBrown = x;    return x; }}
            public static MyColor Salmon                  { get { var x = __Salmon;                  if (x == null) { x = new MyColor ("Salmon              ", 250, 128, 114, 255)  ; }    __Salmon = x;    return x; }}
            public static MyColor SandyBrown              { get { var x = __SandyBrown;              if (x == null) { x = new MyColor ("SandyBrown          ", 244, 164, 96, 255)   ; }    __SandyBrown = x;    return x; }}
            public static MyColor SeaGreen                { get { var x = __SeaGreen;                if (x == null) { x = new MyColor ("SeaGreen            ", 46, 139, 87, 255)    ; }    __SeaGreen = x;    return x; }}
            public static MyColor SeaShell                { get { var x = __SeaShell;                if (x == null) { x = new MyColor ("SeaShell            ", 255, 245, 238, 255)  ; }    __SeaShell = x;    return x; }}
            public static MyColor Sienna                  { get { var x = __Sienna;                  if (x == null) { x = new MyColor ("Sienna              ", 160, 82, 45, 255)    ; }    __Sienna = x;    return x; }}
            public static MyColor Silver                  { get { var x = __Silver;                  if (x == null) { x = new MyColor ("Silver              ", 192, 192, 192, 255)  ; }    __Silver = x;    return x; }}
            public static MyColor SkyBlue                 { get { var x = __SkyBlue;                 if (x == null) { x = new MyColor ("SkyBlue             ", 135, 206, 235, 255)  ; }    __SkyBlue = x;    return x; }}
            public static MyColor SlateBlue               { get { var x = __SlateBlue;               if (x == null) { x = new MyColor ("SlateBlue           ", 106, 90, 205, 255)   ; }    __SlateBlue = x;    return x; }}
            public static MyColor SlateGray               { get { var x = __SlateGray;               if (x == null) { x = new MyColor ("SlateGray           ", 112, 128, 144, 255)  ; }    __SlateGray = x;    return x; }}
            public static MyColor Snow                    { get { var x = __Snow;                    if (x == null) { x = new MyColor ("Snow                ", 255, 250, 250, 255)  ; }    __Snow = x;    return x; }}
            public static MyColor SpringGreen             { get { var x = __SpringGreen;             if (x == null) { x = new MyColor ("SpringGreen         ", 0, 255, 127, 255)    ; }    __SpringGreen = x;    return x; }}
            public static MyColor SteelBlue               { get { var x = __SteelBlue;               if (x == null) { x = new MyColor ("SteelBlue           ", 70, 130, 180, 255)   ; }    __SteelBlue = x;    return x; }}
            public static MyColor Tan                     { get { var x = __Tan;                     if (x == null) { x = new MyColor ("Tan                 ", 210, 180, 140, 255)  ; }    __Tan = x;    return x; }}
            public static MyColor Teal                    { get { var x = __Teal;                    if (x == null) { x = new MyColor ("Teal                ", 0, 128, 128, 255)    ; }    __Teal = x;    return x; }}
            public static MyColor Thistle                 { get { var x = __Thistle;                 if (x == null) { x = new MyColor ("Thistle             ", 216, 191, 216, 255)  ; }    __Thistle = x;    return x; }}
            public static MyColor Tomato                  { get { var x = __Tomato;                  if (x == null) { x = new MyColor ("Tomato              ", 255, 99, 71, 255)    ; }    __Tomato = x;    return x; }}
            public static MyColor Turquoise               { get { var x = __Turquoise;               if (x == null) { x = new MyColor ("Turquoise           ", 64, 224, 208, 255)   ; }    __Turquoise = x;    return x; }}
            public static MyColor Violet                  { get { var x = __Violet;                  if (x == null) { x = new MyColor ("Violet              ", 238, 130, 238, 255)  ; }    __Violet = x;    return x; }}
            public static MyColor Wheat                   { get { var x = __Wheat;                   if (x == null) { x = new MyColor ("Wheat               ", 245, 222, 179, 255)  ; }    __Wheat = x;    return x; }}
            /// <summary>
            /// White shares 255 on every channel with MainBack, KeyBack_2 and MenuBack_2, each
            /// cached in its own field.
            /// </summary>
            public static MyColor White                   { get { var x = __White;                   if (x == null) { x = new MyColor ("White               ", 255, 255, 255, 255)  ; }    __White = x;    return x; }}
            public static MyColor WhiteSmoke              { get { var x = __WhiteSmoke;              if (x == null) { x = new MyColor ("WhiteSmoke          ", 245, 245, 245, 255)  ; }    __WhiteSmoke = x;    return x; }}
            public static MyColor Yellow                  { get { var x = __Yellow;                  if (x == null) { x = new MyColor ("Yellow              ", 255, 255, 0, 255)    ; }    __Yellow = x;    return x; }}
            /// <summary>
            /// DarkYellow at 200, 200, 0 is a custom entry placed between Yellow and YellowGreen.
            /// </summary>
            public static MyColor DarkYellow              { get { var x = __DarkYellow;              if (x == null) { x = new MyColor ("DarkYellow          ", 200, 200, 0, 255)    ; }    __DarkYellow = x;    return x; }}
            public static MyColor YellowGreen             { get { var x = __YellowGreen;             if (x == null) { x = new MyColor ("YellowGreen         ", 139, 205, 50, 255)   ; }    __YellowGreen = x;    return x; }}


        //Backing fields
        private static MyColor __DrawingSelected_Back;
        /// <summary>
        /// None of these fields has an initializer, so each starts null and stays null until its
        /// getter runs; their place after the properties does not affect that. All are private and
        /// written only inside their own getters.
        /// </summary>
        private static MyColor __Stk_Pressed_Back;
        private static MyColor __SelRowBorder_Color;
        private static MyColor __MultiRowsBorderColor;
        private static MyColor __Cell_Pressed_Back;
        private static MyColor __WaitingBack;
        private static MyColor __ConnectedBack;
        private static MyColor __ConnectedBack_2;
        private static MyColor __MainBack;
        /// <summary>
        /// Holds the result GhostWhite returned on the first read of SettingsButtonBack, not a
        /// value built from its own numbers.
        /// </summary>
        private static MyColor __SettingsButtonBack;
        /// <summary>
        /// Filled by a direct read of kRowSelect_Offset, or as a side effect of FormListRowSelect's
        /// first read.
        /// </summary>
        private static MyColor __kRowSelect_Offset;
        private static MyColor __kEditorBack_Offset;
        private static MyColor __kEditorGrabBar_Offset;
        /// <summary>
        /// Can be filled by the first read of FormBaseColor, ListViewBackColor, MsgBoxBackground or
        /// FormListRowSelect, whichever comes first.
        /// </summary>
        private static MyColor __FormBaseColor;
        private static MyColor __ListViewBackColor;
        private static MyColor __MsgBoxBackground;
        private static MyColor __FormListRowSelect;
        private static MyColor __EditorGrabBar;
        private static MyColor __SharedEditorGrabBar;
        private static MyColor __MonitoringBack;
        private static MyColor __MonitoringBack_2;
        private static MyColor __TTDiagBack;
        private static MyColor __OpMenuBack;
        private static MyColor __GrabBar;
        private static MyColor __DialogBack;
        private static MyColor __DialogBack_2;
        private static MyColor __ListRow;
        private static MyColor __ListRow_2;
        private static MyColor __ListRow_Dark;
        private static MyColor __ListRow_Dark_2;
        private static MyColor __DialogBack_title;
        private static MyColor __EntryField;
        private static MyColor __FormTitleBack;
        private static MyColor __FormHeaderBack;
        private static MyColor __FormTextBack;
        private static MyColor __WinFolder;
        private static MyColor __MacFolder;
        private static MyColor __VM_Color_Up;
        private static MyColor __VM_Color_Down;
        private static MyColor __KeyNavBack;
        private static MyColor __KeyBack;
        private static MyColor __KeyBack_2;
        private static MyColor __NavBarBack;
        private static MyColor __NavBarButton;
        private static MyColor __NavBarButton_2;
        private static MyColor __MenuBack;
        private static MyColor __MenuBack_2;
        private static MyColor __MsgBoxBorder;
        private static MyColor __EqLabelBackground;
        private static MyColor __RowButtonBackground;
        private static MyColor __ButtonRadialCenter;
        private static MyColor __ButtonRadialOutside;
        private static MyColor __AliceBlue;
        private static MyColor __AntiqueWhite;
        private static MyColor __Aqua;
        private static MyColor __Aquamarine;
        private static MyColor __Azure;
        private static MyColor __Beige;
        private static MyColor __Bisque;
        private static MyColor __Black;
        private static MyColor __BlanchedAlmond;
        private static MyColor __Blue;
        private static MyColor __BlueViolet;
        private static MyColor __Brown;
        private static MyColor __Burlywood;
        private static MyColor __CadetBlue;
        private static MyColor __Chartreuse;
        private static MyColor __Chocolate;
        private static MyColor __Coral;
        private static MyColor __CornflowerBlue;
        private static MyColor __Cornsilk;
        private static MyColor __Crimson;
        private static MyColor __Cyan;
        private static MyColor __DarkBlue;
        private static MyColor __DarkCyan;
        private static MyColor __DarkGoldenRod;
        private static MyColor __DarkGray;
        private static MyColor __DarkGray1;
        private static MyColor __DarkGray2;
        private static MyColor __NoteShapeColor;
        private static MyColor __DarkGreen;
        private static MyColor __DarkGreen_logo;
        private static MyColor __DarkGreen_logo_1;
        private static MyColor __DarkKhaki;
        private static MyColor __DarkMagenta;
        private static MyColor __DarkOliveGreen;
        private static MyColor __DarkOrange;
        private static MyColor __DarkOrange_1;
        private static MyColor __DarkOrchid;
        /// <summary>
        /// Filled by DarkRed's getter, which also runs when SelRowBorder_Color or
        /// MultiRowsBorderColor is read for the first time.
        /// </summary>
        private static MyColor __DarkRed;
        private static MyColor __DarkSalmon;
        private static MyColor __DarkSeaGreen;
        private static MyColor __DarkSlateBlue;
        private static MyColor __DarkSlateGray;
        private static MyColor __DarkSlateGray1;
        private static MyColor __DarkTurquoise;
        private static MyColor __DarkViolet;
        private static MyColor __DeepPink;
        private static MyColor __DeepSkyBlue;
        private static MyColor __DimGray;
        private static MyColor __DodgerBlue;
        private static MyColor __FireBrick;
        private static MyColor __FloralWhite;
        private static MyColor __ForestGreen;
        private static MyColor __Fuchsia;
        private static MyColor __Gainsboro;
        /// <summary>
        /// Its getter runs when SettingsButtonBack is first read, so this field may be filled
        /// before GhostWhite is ever read directly.
        /// </summary>
        private static MyColor __GhostWhite;
        private static MyColor __GhostWhite1;
        private static MyColor __Gold;
        private static MyColor __GoldenRod;
        private static MyColor __Gray;
        private static MyColor __NodeSelected;
        private static MyColor __GrayGreen;
        private static MyColor __GrayedOutButton;
        private static MyColor __GrayedOutButton1;
        private static MyColor __MenuButtonDisabled;
        private static MyColor __FontColorUnits;
        private static MyColor __Green;
        private static MyColor __GreenYellow;
        private static MyColor __HoneyDew;
        private static MyColor __HotPink;
        private static MyColor __IndianRed;
        private static MyColor __Indigo;
        private static MyColor __InsertedNode;
        private static MyColor __Ivory;
        private static MyColor __Khaki;
        private static MyColor __Lavender;
        private static MyColor __LavenderBlush;
        private static MyColor __Lawngreen;
        private static MyColor __LightBlue;
        private static MyColor __Highlight_Border;
        private static MyColor __LightBlue_KeyPressed;
        private static MyColor __LightBlue_Chosen;
        private static MyColor __LightBlue_ReadOnly;
        private static MyColor __LightBlue_Copied;
        private static MyColor __LightCoral;
        private static MyColor __LightCyan;
        private static MyColor __LightGoldenRodYellow;
        private static MyColor __LightGreen;
        private static MyColor __LightGreen_1;
        private static MyColor __LightGrey;
        private static MyColor __LightGrey_1;
        private static MyColor __LightGrey_2;
        private static MyColor __LightGrey_3;
        private static MyColor __LightGrey_4;
        private static MyColor __LightPink;
        private static MyColor __LightSalmon;
        private static MyColor __LightSeaGreen;
        private static MyColor __LightSkyBlue;
        /// <summary>
        /// Caches the entry whose last argument is 75 rather than 255.
        /// </summary>
        private static MyColor __LightSlateGray;
        private static MyColor __LightSteelBlue;
        private static MyColor __LightYellow;
        private static MyColor __Lime;
        private static MyColor __LimeGreen;
        private static MyColor __Linen;
        private static MyColor __Magenta;
        private static MyColor __Maroon;
        private static MyColor __MediumAquamarine;
        private static MyColor __MediumBlue;
        private static MyColor __MediumOrchid;
        private static MyColor __MediumPurple;
        private static MyColor __MediumSeaGreen;
        private static MyColor __MediumSlateBlue;
        private static MyColor __MediumSpringGreen;
        private static MyColor __MediumTurquoise;
        private static MyColor __MediumVioletRed;
        private static MyColor __MidnightBlue;
        private static MyColor __MintCream;
        private static MyColor __MistyRose;
        private static MyColor __Moccasin;
        private static MyColor __NavajoWhite;
        private static MyColor __Navy;
        private static MyColor __Navyblue;
        private static MyColor __OldLace;
        private static MyColor __Olive;
        private static MyColor __OliveDrab;
        private static MyColor __Orange;
        private static MyColor __OrangeRed;
        private static MyColor __Orchid;
        private static MyColor __PaleGoldenRod;
        private static MyColor __PaleGreen;
        private static MyColor __PaleTurquoise;
        private static MyColor __PaleVioletRed;
        private static MyColor __PapayaWhip;
        private static MyColor __PeachPuff;
        private static MyColor __Peru;
        private static MyColor __Pink;
        private static MyColor __Plum;
        private static MyColor __PowderBlue;
        private static MyColor __Purple;
        private static MyColor __Red;
        private static MyColor __RosyBrown;
        private static MyColor __RoyalBlue;
        private static MyColor __SaddleBrown;
        private static MyColor __Salmon;
        private static MyColor __SandyBrown;
        private static MyColor __SeaGreen;
        private static MyColor __SeaShell;
        private static MyColor __Sienna;
        private static MyColor __Silver;
        private static MyColor __SkyBlue;
        private static MyColor __SlateBlue;
        private static MyColor __SlateGray;
        private static MyColor __Snow;
        private static MyColor __SpringGreen;
        private static MyColor __SteelBlue;
        private static MyColor __Tan;
        private static MyColor __Teal;
        private static MyColor __Thistle;
        private static MyColor __Tomato;
        private static MyColor __Turquoise;
        private static MyColor __Violet;
        private static MyColor __Wheat;
        private static MyColor __White;
        private static MyColor __WhiteSmoke;
        private static MyColor __Yellow;
        private static MyColor __DarkYellow;
        /// <summary>
        /// A new cached color needs a property plus one field here. The getter reads and writes the
        /// field it names, so a copied line with only one of its two field names changed ends up
        /// caching into another color's field.
        /// </summary>
        private static MyColor __YellowGreen;

    }//Class
}//Namespace
