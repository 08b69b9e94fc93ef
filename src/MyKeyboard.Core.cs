/*
 * Builds and sizes an on-screen keyboard as a vertical stack of row stacks, each of which holds
 * keys. A keyboard is constructed, given its first row by Init_Keyboard, then filled through
 * AddRow, AddToRow and InsertToRow, which address rows by the index AddRow returns.
 * KB_SetFixedSizesAll later derives one key size from a reference row and applies it to every row
 * and key. Static members hold the shared keyboard list, the touch handlers that keys bind to, and
 * helpers that turn the keyboard on or off based on platform flags and the top form. Small data
 * types for recent keys, unit-conversion entries and periodic-table elements sit alongside a
 * hard-coded element table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Windows;
using DebugStuff;
using static FenvaTra.APP;
using static FenvaTra.MyXml;
using static FenvaTra.SysConst;

using static DebugStuff.MyDebug;
using System.Windows.Input;
using static DebugStuff.Global;
using System.Security.Principal;

namespace FenvaTra
{
  #region Keyboards class

  public partial class MyKeyboard : MyView_Stk
  {
    #region Static Properties

    public static int Last_CurKybrd_Index = 0;
    /// <summary>
    /// Starts at -1, the value ToggleKeyboard compares CurKybrd_Index against to decide between
    /// turning the keyboard off and turning it on.
    /// </summary>
    private static int __CurKybrd_Index = -1;


    public static List<MyKeyboard> List_Kybrds = new List<MyKeyboard>();

    public static int ___MaxKB_Width = 0;


    public static bool DevBy_Displayed = true;
    public static int numberKeysAccross = 13;

    public static int times_here = 0;

    /// <summary>
    /// Shared touch handlers, each wrapping one MyKey handler, so every key that uses the same
    /// behaviour can reference one instance instead of allocating its own.
    /// </summary>
    public static MyTouches act = new MyTouches( MyKey.MyKey_Clicked_Recents );
    public static MyTouches act_no_recents = new MyTouches( MyKey.MyKey_Clicked );
    public static MyTouches act_Up = new MyTouches( MyKey.MyKey_Up );
    public static MyTouches act_apos = new MyTouches( MyKey.MyKey_Apos );
    public static MyTouches act_QWERTY = new MyTouches( MyKey.MyKey_QWERTY );
    public static MyTouches act_QWERTY_tb = new MyTouches( MyKey.MyKey_QWERTY_TB );

    private static bool doLoadOnce = true;

    public static bool new_layout = true;
    /// <summary>
    /// Wraps APP.DoNothing for both handlers, giving a key that reacts to no touch.
    /// </summary>
    private static MyTouches act_blank = new MyTouches( APP.DoNothing, APP.DoNothing );

    public static MyTouches act_slash = new MyTouches( MyKey.My_Slash_Clicked );

    public static MyKey trigKey_1 = null;
    public static MyKey trigKey_2 = null;

    static string center = MyAttrs.attr___my_justify( eHorzAlign.Center );

    public static MyLinkedList<perElement> PeriodicTableList = new MyLinkedList<perElement>( "" );
    public static MyLinkedList<perElement> PeriodicTableList2 = new MyLinkedList<perElement>( "" );

    #endregion


    #region Hard-code periodic table

    /// <summary>
    /// Holds what is needed to rebuild a recently used key: its XML, its font size and its key
    /// size.
    /// </summary>
    public class RecentKey
    {
      public string _xml;
      public int _fontSize;
      public MySize _keySz;
      public RecentKey( string xml, int font_size, MySize keySz )
      {
        _xml = xml;
        _fontSize = font_size;
        // A font size of 0 means "unset" and is replaced by the default key font size, so a
        // RecentKey never carries 0.
        if ( _fontSize == 0 )
          _fontSize = SysConst.kDef_Key_FontSize;

        _keySz = keySz;
      }
    }

    /// <summary>
    /// One unit-conversion line: each side has an int or a float value, a unit string and a power.
    /// An int value of 0 means the float on that side is used instead.
    /// </summary>
    public struct ConvInfo
    {
      public int left_int;
      public float left_float;
      public string left_str;
      public float left_power;

      public int right_int;
      public float right_float;
      public string right_str;
      public float right_power;

      public ConvInfo( int left_i, float left_f, string left_s, float left_p,
        int right_i, float right_f, string right_s, float right_p )
      {
        left_int = left_i;
        left_float = left_f;
        left_str = left_s;
        left_power = left_p;

        right_int = right_i;
        right_float = right_f;
        right_str = right_s;
        right_power = right_p;
      }

      /// <summary>
      /// Picks an int or float overload of OnesEquation for each side. A nonzero int always wins
      /// over that side's float; for example, left_int 1 with right_int 0 and right_float 2.54
      /// takes the int/float branch.
      /// </summary>
      public MyXml getXmlFrom()
      {
        if ( left_int != 0 && right_int != 0 )
        {
          return new MyXml( OnesEquation( left_int, UnitsXml( left_str, left_power, "" ),
            right_int, UnitsXml( right_str, right_power, "" ) ) );
        }
        else if ( left_int == 0 && right_int != 0 )
        {
          return new MyXml( OnesEquation( left_float, UnitsXml( left_str, left_power, "" ),
           right_int, UnitsXml( right_str, right_power, "" ) ) );
        }
        else if ( left_int != 0 && right_int == 0 )
        {
          return new MyXml( OnesEquation( left_int, UnitsXml( left_str, left_power, "" ),
            right_float, UnitsXml( right_str, right_power, "" ) ) );
        }
        else if ( !APP.isZero( left_float ) && !APP.isZero( right_float ) )
        {
          return new MyXml( OnesEquation( left_float, UnitsXml( left_str, left_power, "" ),
            right_float, UnitsXml( right_str, right_power, "" ) ) );
        }

        // Callers get null when both ints are 0 and either float is zero, so they must check for
        // it.
        return ( null );
      }

      public new string ToString()
      {
        string text = Global.sprintf( "left   {0}   {1}   {2}   {3} ", left_int, left_float, left_str, left_power );
        text += Global.sprintf( "right  {0}   {1}   {2}   {3} ", right_int, right_float, right_str, right_power );
        return text;
      }

    }

    /// <summary>
    /// A list of ConvInfo with an Add overload, so entries can be written as eight plain arguments.
    /// </summary>
    public class Items : List<ConvInfo>
    {
      public void Add( int left_i, float left_f, string left_s, float left_p,
         int right_i, float right_f, string right_s, float right_p )
      {
        Add( new ConvInfo( left_i, left_f, left_s, left_p, right_i, right_f, right_s, right_p ) );
      }

    }

    public class perElement
    {
      public int number;
      public string name;
      public float atomicMass;
      public float atomicWt;
      public MyColor color;
      /// <summary>
      /// Construction has a side effect: the new element appends itself to the list passed in, so
      /// list order equals construction order.
      /// </summary>
      public perElement( int _num, string _name, float _atomicMass, 
        float _atomicWt, MyColor _color, MyLinkedList<perElement> list )
      {
        number = _num;
        name = _name;
        atomicMass = _atomicMass;

        atomicWt = _atomicWt;
        color = _color;
        list.Add( this ); //this goes into the list
      }
    }

    public enum eDocked
    {
      none, kDockedRight, kDockedLeft,
    }

    #endregion

    #region Static functions


    /// <summary>
    /// Makes one Chem_AddElement2 call per element, grouped under the row headings in the order
    /// written. That order is not atomic-number order, since the lanthanide and actinide groups
    /// come last.
    /// </summary>
    public static void Chem_AddElements2()
    {
      // First Row
      Chem_AddElement2( 55, "Cs", 133, 132.90546f, 1.0000f, 132.905f, kColor_3 ); // [Xe]6s1
      Chem_AddElement2( 56, "Ba", 130, 129.90633f, 0.0010f, 137.327f, kColor_4 ); // [Xe]6s2

      // Second Row
      Chem_AddElement2( 72, "Hf", 174, 173.94003f, 0.0016f, 178.49f, kColor_22 ); // [Xe]4f14, 5d2, 6s2
      Chem_AddElement2( 73, "Ta", 180, 179.94746f, 0.0001f, 180.947f, kColor_22 ); // [Xe]4f14, 5d3, 6s2
      Chem_AddElement2( 74, "W ", 180, 179.94672f, 0.0012f, 183.84f, kColor_22 ); // [Xe]4f14, 5d4, 6s2
      Chem_AddElement2( 75, "Re", 185, 184.95296f, 0.3740f, 186.207f, kColor_22 ); // [Xe]4f14, 5d5, 6s2
      Chem_AddElement2( 76, "Os", 184, 183.95248f, 0.0002f, 190.23f, kColor_22 ); // [Xe]4f14, 5d6, 6s2
      Chem_AddElement2( 77, "Ir", 191, 190.96059f, 0.3730f, 192.217f, kColor_22 ); // [Xe]4f14, 5d7, 6s2
      Chem_AddElement2( 78, "Pt", 190, 189.95992f, 0.0001f, 195.084f, kColor_22 ); // [Xe]4f14, 5d9, 6s1
      Chem_AddElement2( 79, "Au", 197, 196.96655f, 1.0000f, 196.966f, kColor_22 ); // [Xe]4f14, 5d10, 6s1
      Chem_AddElement2( 80, "Hg", 196, 195.96584f, 0.0015f, 200.592f, kColor_22 ); // [Xe]4f14, 5d10, 6s2

      // Third and Fourth Row

      Chem_AddElement2( 81, "Tl", 203, 202.97234f, 0.2952f, 204.382f, kColor_13 ); // [Xe]4f14, 5d10, 6s2, 6p1
      Chem_AddElement2( 82, "Pb", 204, 203.97304f, 0.0140f, 207.2f, kColor_13 ); // [Xe]4f14, 5d10, 6s2, 6p2
      Chem_AddElement2( 83, "Bi", 209, 208.98040f, 1.0000f, 208.98f, kColor_13 ); // [Xe]4f14, 5d10, 6s2, 6p3
      Chem_AddElement2( 84, "Po", 209, 208.98244f, 0.0000f, 209f, kColor_13 ); // [Xe]4f14, 5d10, 6s2, 6p4
      Chem_AddElement2( 85, "At", 210, 209.98714f, 0.0000f, 210f, kColor_9 ); // [Xe]4f14, 5d10, 6s2, 6p5
      Chem_AddElement2( 86, "Rn", 211, 210.99060f, 0.0000f, 222f, kColor_2 ); // [Xe]4f14, 5d10, 6s2, 6p6
      Chem_AddElement2( 87, "Fr", 223, 223.01973f, 0.0000f, 223f, kColor_3 ); // [Rn]7s1
      Chem_AddElement2( 88, "Ra", 223, 223.01850f, 0.0000f, 226f, kColor_4 ); // [Rn]7s2
      Chem_AddElement2( 104, "Rf", 267, 267.12180f, 0.0000f, 267.1218f, kColor_22 ); // [Rn]5f14, 6d2, 7s2
      Chem_AddElement2( 105, "Db", 268, 268.12567f, 0.0000f, 268.12567f, kColor_22 ); // [Rn]5f14, 6d3, 7s2
      Chem_AddElement2( 106, "Sg", 271, 271.13394f, 0.0000f, 271.13394f, kColor_22 ); // [Rn]5f14, 6d4, 7s2
      Chem_AddElement2( 107, "Bh", 272, 272.13828f, 0.0000f, 272.13828f, kColor_22 ); // [Rn]5f14, 6d5, 7s2
      Chem_AddElement2( 108, "Hs", 270, 270.13428f, 0.0000f, 270.13428f, kColor_22 ); // [Rn]5f14, 6d6, 7s2
      Chem_AddElement2( 109, "Mt", 276, 276.15158f, 0.0000f, 276.15158f, kColor_22 ); // [Rn]5f14, 6d7, 7s2
      Chem_AddElement2( 110, "Ds", 281, 281.16452f, 0.0000f, 281.16452f, kColor_22 ); // [Rn]5f14, 6d9, 7s1
      Chem_AddElement2( 111, "Rg", 280, 280.16513f, 0.0000f, 280.16513f, kColor_22 ); // [Rn]5f14, 6d10, 7s1
      Chem_AddElement2( 112, "Cn", 285, 285.17712f, 0.0000f, 285.17712f, kColor_22 ); // [Rn]5f14, 6d10, 7s2
      Chem_AddElement2( 113, "Nh", 284, 284.17874f, 0.0000f, 284.17874f, kColor_13 ); // [Rn]5f14, 6d10, 7s2, 7p1
      Chem_AddElement2( 114, "Fl", 289, 289.19043f, 0.0000f, 289.19043f, kColor_13 ); // [Rn]5f14, 6d10, 7s2, 7p2
      Chem_AddElement2( 115, "Mc", 288, 288.19275f, 0.0000f, 288.19275f, kColor_13 ); // [Rn]5f14, 6d10, 7s2, 7p3
      Chem_AddElement2( 116, "Lv", 293, 293.20450f, 0.0000f, 293.2045f, kColor_13 ); // [Rn]5f14, 6d10, 7s2, 7p4
      Chem_AddElement2( 117, "Ts", 292, 292.20746f, 0.0000f, 292.20746f, kColor_9 ); // [Rn]5f14, 6d10, 7s2, 7p5
      Chem_AddElement2( 118, "Og", 294, 294.21393f, 0.0000f, 294.21393f, kColor_2 ); // [Rn]5f14, 6d10, 7s2, 7p6
      //------------------

      // Lanth
      Chem_AddElement2( 57, "La", 138, 137.90710f, 0.0008f, 138.905f, kColor_57 ); // [Xe] 5d1 6s2
      Chem_AddElement2( 58, "Ce", 136, 135.90712f, 0.0018f, 140.116f, kColor_57 ); // [Xe] 4f1 5d1 6s2
      Chem_AddElement2( 59, "Pr", 141, 140.90765f, 1.0000f, 140.907f, kColor_57 ); // [Xe] 4f3 6s2
      Chem_AddElement2( 60, "Nd", 142, 141.90771f, 0.2715f, 144.242f, kColor_57 ); // [Xe] 4f4 6s2
      Chem_AddElement2( 61, "Pm", 145, 144.91275f, 0.0000f, 145f, kColor_57 ); // [Xe] 4f5 6s2
      Chem_AddElement2( 62, "Sm", 144, 143.91200f, 0.0307f, 150.36f, kColor_57 ); // [Xe] 4f6 6s2
      Chem_AddElement2( 63, "Eu", 151, 150.91985f, 0.4781f, 151.964f, kColor_57 ); // [Xe] 4f7 6s2
      Chem_AddElement2( 64, "Gd", 152, 151.91978f, 0.0020f, 157.25f, kColor_57 ); // [Xe] 4f7 5d1 6s2
      Chem_AddElement2( 65, "Tb", 159, 158.92535f, 1.0000f, 158.925f, kColor_57 ); // [Xe] 4f9 6s2
      Chem_AddElement2( 66, "Dy", 156, 155.92429f, 0.0005f, 162.5f, kColor_57 ); // [Xe] 4f10 6s2
      Chem_AddElement2( 67, "Ho", 165, 164.93031f, 1.0000f, 164.93f, kColor_57 ); // [Xe] 4f11 6s2
      Chem_AddElement2( 68, "Er", 162, 161.92879f, 0.0013f, 167.259f, kColor_57 ); // [Xe] 4f12 6s2
      Chem_AddElement2( 69, "Tm", 169, 168.93420f, 1.0000f, 168.934f, kColor_57 ); // [Xe] 4f13 6s2
      Chem_AddElement2( 70, "Yb", 168, 167.93388f, 0.0012f, 173.054f, kColor_57 ); // [Xe] 4f14 6s2
      Chem_AddElement2( 71, "Lu", 175, 174.94077f, 0.9740f, 174.966f, kColor_57 ); // [Xe] 4f14, 5d1, 6s2

      // Actinides
      Chem_AddElement2( 89, "Ac", 227, 227.02776f, 0.0000f, 227f, kColor_57 ); // [Rn] 6d1 7s2
      Chem_AddElement2( 90, "Th", 230, 230.03313f, 0.0000f, 232.037f, kColor_57 ); // [Rn] 6d2 7s2
      Chem_AddElement2( 91, "Pa", 231, 231.03587f, 1.0000f, 231.035f, kColor_57 ); // [Rn] 5f2 6d1 7s2
      Chem_AddElement2( 92, "U ", 233, 233.03963f, 0.0000f, 238.028f, kColor_57 ); // [Rn] 5f3 6d1 7s2
      Chem_AddElement2( 93, "Np", 236, 236.04657f, 0.0000f, 237f, kColor_57 ); // [Rn] 5f4 6d1 7s2
      Chem_AddElement2( 94, "Pu", 238, 238.04956f, 0.0000f, 244f, kColor_57 ); // [Rn] 5f6 7s2
      Chem_AddElement2( 95, "Am", 241, 241.05682f, 0.0000f, 241.05682f, kColor_57 ); // [Rn] 5f7 7s2
      Chem_AddElement2( 96, "Cm", 243, 243.06139f, 0.0000f, 243.06139f, kColor_57 ); // [Rn] 5f7 6d1 7s2
      Chem_AddElement2( 97, "Bk", 247, 247.07030f, 0.0000f, 247.0703f, kColor_57 ); // [Rn] 5f9 7s2
      Chem_AddElement2( 98, "Cf", 249, 249.07484f, 0.0000f, 249.07484f, kColor_57 ); // [Rn] 5f10 7s2
      Chem_AddElement2( 99, "Es", 252, 252.08298f, 0.0000f, 252.08298f, kColor_57 ); // [Rn] 5f11 7s2
      Chem_AddElement2( 100, "Fm", 257, 257.09510f, 0.0000f, 257.0951f, kColor_57 ); // [Rn] 5f12 7s2
      Chem_AddElement2( 101, "Md", 258, 258.09842f, 0.0000f, 258.09842f, kColor_57 ); // [Rn] 5f13 7s2
      Chem_AddElement2( 102, "No", 259, 259.10104f, 0.0000f, 259.10104f, kColor_57 ); // [Rn] 5f14 7s2
      Chem_AddElement2( 103, "Lr", 262, 262.10962f, 0.0000f, 262.10962f, kColor_57 ); // [Rn] 5f14 6d1 7s2

    }

    #endregion

    #region Object properties
    public int numRows { get { return Count; } }

    #endregion

    #region Misc functions

    /// <summary>
    /// Derives a single key size from one reference row (use_row, default 0) and applies it to
    /// every row of the keyboard. Rows whose summed multiples differ from the reference row get the
    /// same key size anyway.
    /// </summary>
    public void KB_SetFixedSizesAll( string indent, int panel_w, int use_row = 0 )
    {
      bool dbg = APP.Debug_Keyboards;
      // Any earlier fixed size is cleared before the new fixed width is set to the panel width.
      Clr_fixed_Size( indent );
      Set_fixed_Width( indent, panel_w );

      if ( dbg )
        MyDebug.DPrint( Global.sprintf( "{0}Get the number of keys wide for a row: ", indent ) );

      MyBase row = ChildAt( use_row );
      float sum_key_widths = 0;
      bool found_shift = false;
      // Passed by ref through every key in the row, so each key's multiple can depend on what
      // earlier keys in the same row used.
      int key_multiples_used_for_rL = 0;
      MyForEach<MyBase> fe_key_widths = new MyForEach<MyBase>( row.ChildListToArray() );
      //For each key in the row
      while ( fe_key_widths.inRange )
      {
        MyKey key = ( MyKey )fe_key_widths.current; //Cast the child key as a MyKey
        key.getSizeFromMultiple( indent, out float key_width_multiple, ref key_multiples_used_for_rL ); //Get the key's multiple
        sum_key_widths += key_width_multiple; //Add the multiple to the sum_key_widths
        fe_key_widths.next();
      }

      // The panel width is divided by the row's summed multiples. For example, a width of 650 over
      // a sum of 13 gives 50, and the key margin is then taken off.
      int use_key_size = ( int )( panel_w / sum_key_widths ); //Use the row's sum key multiple width to get the key size
      use_key_size -= kDefLayout_Key_Margin_X; //Take the margin out of the key size to keep things inline

      if ( dbg )
        MyDebug.DPrint( 
          Global.sprintf( "{0} use_key_size: {1} from num_keys: {2} / {3}", 
            indent, use_key_size, panel_w, sum_key_widths ) 
        );

      //
      // Clamp size
      //

      use_key_size = System.Math.Min( use_key_size, kDefLayout_Key_Width );

      if ( dbg )
        MyDebug.DPrint( Global.sprintf( "{0} use_key_size: {1}    SysConst.kDefLayout_Key_Width: {2}", indent, use_key_size,
          SysConst.kDefLayout_Key_Width ) );

      //
      // Set fixed size for each key
      //

      int use_row_w = ( int )( sum_key_widths * use_key_size +
        ( sum_key_widths + 2 ) * kDefLayout_Key_Margin_X );  //Since sum_key_widths is a multiple (a decimal) an extra the keys going off the side. So we add 2 extra margins to not cause overflow

      MyForEach<MyBase> fe = new MyForEach<MyBase>( ChildListToArray() );
      while ( fe.inRange ) //For each row in the keyboard
      {
        MyKeyboardRow keboardRow = ( MyKeyboardRow )fe.current; //Cast the current child as a MyKeyboardRow

        if ( dbg )
          MyDebug.DPrint( 
            Global.sprintf( "{0} set row width:  {1}      size: {2}   margins: {3}", 
              indent, 
              keboardRow.namedPtr, use_row_w, keboardRow.myMargins.ToString() ) 
          );

        // Keys are made as tall as the derived key size. The row height adds the row's vertical
        // margin on both sides.
        int our_key_height = use_key_size; //Store the key_size as the key height
        keboardRow.Set_fixed_Size( indent, new MySize( use_row_w, our_key_height + 2 * keboardRow.myMargins.H ) );
        // The indent is deepened for the keys of this row only and restored after the row, so
        // debug output nests per row.
        string saveIndent = indent;
        indent += "   ";
        MyForEach<MyBase> fe2 = new MyForEach<MyBase>( keboardRow.ChildListToArray() );

        while ( fe2.inRange ) //For each key within the row
        {
          MyKey key = ( MyKey )fe2.current; //Cast it as a MyKey
          // The key's fixed, temporary and minimum sizes are all cleared before its new size is
          // set.
          key.Clr_fixed_Size( indent ); //Clear out all fixed sizes of the key

          key.Set_fixed_Size_Temp( indent, null ); //Set fixed size temp to null
          key.ClearFixedMinSize( indent ); //Clear fixed_MinSize
          // Converts the key's own multiple into pixels using the shared key size, so a
          // double-width key gets a proportionally wider size.
          int fixed_use_size = key.getSizeFromMultiple( indent, use_key_size );
          if ( dbg )
            MyDebug.DPrint( 
              Global.sprintf( "{0} set key width:  {1}      size: {2}:{3} ", 
                indent, key.namedPtr, fixed_use_size, our_key_height ), false, "KB_SetFixedSizesAll"
            );
          
          key.Set_mySize( indent, new MySize( fixed_use_size, our_key_height ) );

          // The key is left with its computed size and no fixed size.
          key.Set_fixed_Size( indent, ( MySize )null );
          fe2.next();
        }
        indent = saveIndent;
        fe.next();
      }
    }

    /// <summary>
    /// In the editor, the call is handed to the form's keyboard-button handler. Otherwise it turns
    /// a shown keyboard off, or turns on the QWERTY_TB keyboard.
    /// </summary>
    public static void ToggleKeyboard( string indent, bool editor = false )
    {
      if ( editor )
      {
        MyForms.MyFormType.doMenuKeyboardBut( indent );
        return;
      }

      if ( CurKybrd_Index != -1 )
        APP.Keyboard_Off( indent );
      else
      {
        // The keyboard is not opened while the picker or home form is on top.
        if ( MyForms.getTop( indent ) == MyForms.eForms.eForm_Picker ||
          MyForms.getTop( indent ) == MyForms.eForms.eForm_Home )
        {
          return;
        }

        APP.Keyboard_On( MyKey.KybrdIdx_qwerty_TB, false );
      }
    }

    public static void Keyboard_AutoOn( string indent )
    {
      // && binds tighter than ||, so this is isIOS || (isDrd && !isCrm), the same condition
      // AutoOpenKeyboard tests.
      if ( isIOS || isDrd && !isCrm )
      {
        MyDebug.DPrint( Global.sprintf( "{0}Turn on Keyboard automatically: ", indent ) );
        KeyboardOn( indent );
      }
    }

    /// <summary>
    /// Same guard as ToggleKeyboard, but it only ever turns the keyboard on and never toggles it
    /// off.
    /// </summary>
    public static void KeyboardOn( string indent )
    {
      if ( MyForms.getTop( indent ) == MyForms.eForms.eForm_Picker ||
        MyForms.getTop( indent ) == MyForms.eForms.eForm_Home )
      {
        return;
      }

      APP.Keyboard_On( MyKey.KybrdIdx_qwerty_TB, false );
    }

    public static bool AutoOpenKeyboard()
    {
      if ( ( isDrd && !isCrm ) || isIOS )
        return true;

      return false;
    }

    #endregion


    #region Api Functions

    /// <summary>
    /// Call after construction. It replaces the constructor's background colour with blue and adds
    /// the first row, returning its index (0 on a new keyboard).
    /// </summary>
    public int Init_Keyboard( string indent, int rowH = -1 )
    {
      _myBackgroundColor = MyColors.Blue;
      return AddRow( indent, rowH );
    }

    public MyKey lastKey
    {
      get
      {
        return ___lastKey;
      }
      set
      {
        // The setter logs only when keyboard debugging is on; value?.ToString() keeps a null
        // assignment from throwing.
        if ( APP.Debug_Keyboards )
        {
          MyDebug.DPrint( Global.sprintf( "setting: {0}", value?.ToString() ) );
        }
        ___lastKey = value;
      }
    }

    /// <summary>
    /// -1 means every row. The keyboard and each of the first rows rows are switched to left
    /// alignment alongside setting alignColumns.
    /// </summary>
    public void setAlignColumns( int rows = -1 )
    {
      if ( rows == -1 )
        rows = Count;

      this.alignColumns = rows;

      this.myHorzAlign = eHorzAlign.Left;
      for ( int i = 0; i < rows; i++ )
      {
        var stk = ChildAt( i );
        stk.myHorzAlign = eHorzAlign.Left;
      }
    }

    /// <summary>
    /// Centres each row on its own. A row narrower than the keyboard gets X = half the spare width
    /// (600 wide, 500-wide row gives 50); wider or equal rows keep their X.
    /// </summary>
    public void centerKeyboardRows( string indent )
    {
      if ( HasChildren() )
      {
        MyBase[] children = ChildList().ToArray();

        foreach ( var child in children )
        {
          if ( myW > child.myW )
          {
            int x = ( myW - child.myW ) / 2;
            child.myLoc_X = x;
          }
        }
      }
    }

    #endregion


    #region Constructor

    /// <summary>
    /// The initial height fits three rows, each one key width plus a vertical margin, plus one more
    /// margin at the bottom. Rows stack top-down and are centred horizontally.
    /// </summary>
    public MyKeyboard( string indent, string text, bool addToList = true ) : base( "Kybrd__", text, new MyRectangle( kDefLayout_KeyboardSize.W,
       ( kDefLayout_Key_Width + kDefLayout_Key_Margin_Y ) * 3 +
       kDefLayout_Key_Margin_Y ), true, eStkDir.Vert_TopDown, eHorzAlign.Center, eVertAlign.Top )
    {
      // Any exception is dumped rather than rethrown, so the constructor still returns a keyboard,
      // possibly only partly configured.
      try
      {
        myType.SetBit( bClassType.myKeyboard );
        myMargins = new MySize( 0, 1 );
        myInnerMargins = new MySize( 1, 1 );
        setDocked_Bottom();

        MySize min_size = new MySize( SysConst.kDefLayout_KeyboardMinSize );
        // The minimum size is applied both as a checked size and as a fixed minimum.
        setMySize_MinChk( indent, min_size );

        Set_fixed_MinSize( indent, min_size );
        Set_fixed_Width( indent, MaxKB_Width );

        _myBackgroundColor = SysConst.kDef_KeyBoard_BackColor;
        _myBorderColor = SysConst.kDef_KeyBoard_BackColor;
        _myBorderLineWidth = SysConst.kDef_Dialog_LineWidth;
      }
      catch ( Exception e )
      {
        Global.DumpException( e );
      }
    }

    #endregion

    #region Keyboard Creation functions

    /// <summary>
    /// Returns the new row's index, which AddToRow, InsertToRow and setKeyBackColor take as their
    /// row argument.
    /// </summary>
    public int AddRow( string indent, int rowH = -1 )
    {
      int row;
      MyRectangle rowSize;
      // The default height (-1) is one key width plus the vertical key margin; the width always
      // comes from MySettings.KeyboardSize.
      if ( rowH == -1 )
        rowSize = new MyRectangle( MySettings.KeyboardSize.W,
             kDefLayout_Key_Width + kDefLayout_Key_Margin_Y );
      else
        rowSize = new MyRectangle( MySettings.KeyboardSize.W, rowH );

      // The index is the child count before the add, so rows are numbered 0, 1, 2 in creation
      // order and that number also names the row.
      row = this.Count; //add row to the end, whatever level they are down. Not at end of entire level

      MyKeyboardRow b = new MyKeyboardRow( indent, row, rowSize );
      b.myType.SetBit( bClassType.myKbRow );
      b.myMargins = new MySize( kDefLayout_Key_Margin_X, kDefLayout_Key_Margin_Y );
      b.Set_fixed_MinSize( indent, rowSize.ToSize() );
      b._myBackgroundColor = kDef_KeyBoardRow_BackColor;
      myAddChild( indent, b ); //Sets the keyboard as the parent and the row as the child of the keyboard
      return row;
    }

    /// <summary>
    /// Appends the key to the end of the row at position row. If no row has that index, the key is
    /// silently not added, but it is still logged when debugging.
    /// </summary>
    public void AddToRow( string indent, int row, MyBase key )
    {
      try
      {
        int i = 0;
        MyForEach<MyBase> fe = new MyForEach<MyBase>( ChildListToArray() ); //Iterate through all rows inside this keyboard
        while ( fe.inRange )
        {
          MyBase base_child = fe.current;
          // The counter is incremented for every child, so exactly one child can match a given
          // row.
          if ( i++ == row ) //if at the desired row
          {
            base_child.myAddChild( indent, key ); //Then add the key to the row
          }

          fe.next();
        }
        if ( APP.Debug_Keyboards )
        {
          MyDebug.DPrint_whereFrom( 
            Global.sprintf("{0} AddToRow() {1}", indent, key.namedPtr ) 
          );
        }
        if ( APP.Debug_Keyboards )
        {
          key.DumpAll( indent + " " + row.ToString() + "  " + key.namedPtr );
        }

      }

      catch ( Exception e )
      {
        Global.DumpException( e );
      }
    }

    /// <summary>
    /// Inserts a key into a row at the given column (first column is col 0).
    /// </summary>
    public void InsertToRow( string indent, int row, MyBase key, int col = 0 )
    {
      try
      {
        // An out-of-range row is ignored without an error. Col is passed to myAddChild as the
        // insert position.
        if ( row >= Count )
        {
          return;
        }

        var stk = ChildAt( row );
        stk.myAddChild( indent, key, true, col );
      }
      catch ( Exception e )
      {
        Global.DumpException_no_Assert( e );
      }
    }
    #endregion

    #region Debug functions

    /// <summary>
    /// Searches keys two levels down (rows, then keys) using isEqualTo and prints every match.
    /// After a match, later rows are skipped, but the rest of the matching row is still scanned.
    /// </summary>
    public bool Contains( string indent, MyKey key )
    {
      bool retVal = false;
      MyForEach<MyBase> fe = new MyForEach<MyBase>( ChildListToArray() );
      while ( fe.inRange )
      {
        MyBase child = fe.current;
        if ( retVal == false )
        {
          MyForEach<MyBase> fe2 = new MyForEach<MyBase>( child.ChildListToArray() );
          while ( fe2.inRange )
          {
            MyBase base_key = fe2.current;

            if ( base_key.isEqualTo( indent, key ) )
            {
              MyDebug.DPrint( Global.sprintf( "{0}Found: {1}", indent, Dynamics.NamedPtr( base_key ) ) );
              retVal = true;
            }
            fe2.next();
          }
        }
        fe.next();
      }

      return retVal;
    }

    #endregion

    #region Extra functions

    /// <summary>
    /// Does nothing when row or col is beyond the current counts. Setting the colour also clears
    /// the key's second background colour.
    /// </summary>
    public void setKeyBackColor( string indent, int row, int col, MyColor color )
    {
      if ( row < Count )
      {
        var r = ( MyStack )ChildAt( row );
        if ( ( col ) < r.Count )
        {
          r.ChildAt( col )._myBackgroundColor = color;
          r.ChildAt( col )._myBackgroundColor_2 = null;
        }
      }
    }

    public void dumpRows( string indent )
    {
    }

    /// <summary>
    /// Unlike centerKeyboardRows, every row gets the same X from the widest row, so rows stay
    /// aligned with each other. For example, width 700 with a widest row of 640 gives 30 for all
    /// rows.
    /// </summary>
    public void centerRows( string indent )
    {
      try
      {
        int maxRowWidth = 0;

        for ( int i = 0; i < Count; i++ )
        {
          if ( maxRowWidth < ChildAt( i ).myWidth )
          {
            maxRowWidth = ChildAt( i ).myWidth;
          }

          // These debug prints run on every call, not only when keyboard debugging is on.
          MyDebug.DPrint( Global.sprintf( "{0}this.ChildAt(i): {1}   width: {2}    keyRowLength: {3}", indent, ChildAt( i ).namedPtr, ChildAt( i ).myWidth, maxRowWidth ) );
        }
        int offset_x = ( myWidth - maxRowWidth ) / 2;
        MyDebug.DPrint( Global.sprintf( "{0}{1}   this.myWidth: {2}   offset_x: {3}   keyRowLength: {4}", indent, namedPtr, myWidth, offset_x, maxRowWidth ) );
        // When a row is wider than the keyboard the offset would be negative; it is clamped to 0
        // so rows start at the left edge.
        offset_x = System.Math.Max( 0, offset_x ); //clamp not less than 0
        for ( int i = 0; i < Count; i++ )
        {
          ChildAt( i ).myLoc_X = offset_x;
        }
      }
      catch ( Exception e )
      {
        Global.DumpException_no_Assert( e, indent );
      }
    }

    #endregion

    #region Overrides

    /// <summary>
    /// The type check comes first, so keyboards only compare equal to objects of exactly the same
    /// runtime type before the recursive child comparison runs.
    /// </summary>
    public override bool isEqualTo( string indent, MyBase n )
    {
      if ( this.GetType() != n.GetType() )
      {
        return false;
      }

      return isEqualTo_recurse( indent + "    ", n );
    }
    #endregion

    /// <summary>
    /// A row is a plain stack named "_KBRow_" plus its index; AddRow sets its type bit, margins,
    /// minimum size and colour after constructing it.
    /// </summary>
    public class MyKeyboardRow : MyStack
    {
      public MyKeyboardRow( string indent, int row, MyRectangle _size ) :
        base( indent, "_KBRow_" + row.ToString(), _size, true )
      {
      }
    }



  }
  #endregion
}
