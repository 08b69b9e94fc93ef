/*
 * Static UI helpers shared by the forms: a lazily loaded image, tooltip text, a mouse-down
 * counter, message-box helpers, user initial icons with colours, a verification-code request, and
 * small stack factories. Every message-box overload ends in doOpenMsgBox on either a given form or
 * the one getTopInstance returns, and Action callbacks are wrapped so that they also clear that
 * form's isWaitingMessage. Icons are chosen by the first letter of a name. Each name's colours are
 * cached in assignedIconList on first use, and each letter keeps its own colour counter. These
 * caches and the mouse-down count are static, so they are shared by every form.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using DebugStuff;


namespace FenvaTra {
  public partial class MyForms {
    static object __ProtractorImage;
    /// <summary>
    /// Loaded on first read and then reused. Only a null field triggers the load, so if
    /// getImageFrom yields null the load is tried again on the next read.
    /// </summary>
    public static object ProtractorImage { 
      get {
        if (__ProtractorImage == null) {
          __ProtractorImage = getImageFrom("", "protractor.png");
        }
        return __ProtractorImage;
      } 
    }

    public static MyControl_ListView theLastListViewTouched; 

    #region ToolTips

    public const string kTT_Colors = "Open row color menu.";

    public const string kTT_Hilight = "Hi-light selected symbols.";


    public const string kTT_IPadPen = "Set for Pen-Only touches.";

    public const string kTT_Edit1 = "Turn on Free Edit Mode.";

    public const string kTT_Pan = "";

    public const string kTT_Palm = "Drag page window";

    public const string kTT_Tile = "Tile the open files.";

    public const string kTT_qwerty = "";

    public const string kTT_QWERTY = "";


    public const string kTT_Conv = "";

    public const string kTT_Units = "";

    public const string kTT_Trig = "";

    public const string kTT_Calc = "";

    public const string kTT_Chem = "";

    public const string kTT_Arrows = "";

    public const string kTT_Greek = "";

    public const string kTT_Matrix = "";

    public const string kTT_Pred = "";

    public const string kTT_Symbols = "";

    public const string kTT_ShareFiles = "The 'LiveShare' folder contains a flat list of links to other users files. The other Users set the Share checkbox on the file they wish to share. The Users put the accounts of the people to share with in the Group Contacts page in the 'LiveShare' group.";


    public const string kTT_IconButton =
        "This is the icon of the current Editor of the file.";

    public const string kTT_UserName =
      "The Verified checkbox for User Name must be set. This will senda 6 digit code to the user-name (email or txt-number).";

    public const string kTT_UserName1 =
      "User Names must be either an email or txt number.  This ensures that TMA gets a unique indentifier and also can be verified as a real human behind it by sending a code to validate it.";

    public const string kTT_UserName3 = " The users need not be valid here. If a user isn't created yet, TMA will create the user  with password of 'pass' and mark it not-validated. The first login attempt will  with a message that validation is required. ";     

    public const string kTT_Password = "Passwords have few restrictions. Simple numbers/letters/symbols";

    public const string kTT_Nickname = "Nickname to make identification easier/simpler as part of Groups and folder names.";

    /// <summary>
    /// Always returns exactly eight rows, and rows not supplied are empty strings. Callers such as
    /// kTT_EditReq can therefore index the first four rows without checking the length.
    /// </summary>
    public static string[] createToolTips(
      string row1, string row2 = "", string row3="", string row4="",
      string row5="", string row6="", string row7="", string row8=""){
      return new string[] { row1, row2, row3, row4, row5, row6, row7, row8, };
    }

    #endregion ToolTtips

    static MyLinkedList<MyFormType> ___listOfForms;

    static get_set<long> this___lastHoverTimeHandled = new get_set<long>();

    /// <summary>
    /// This tells the MouseUp not to close after toolTips timeout.
    /// Used to pass info
    /// </summary>
    public static bool leave_myToolTipIsOn;

    static get_set<bool> this___myToolTipIsOn = new get_set<bool>();

    /// <summary>
    /// This an Elements name is used to indicate
    /// its actual class that the Element is packaged in.
    /// and is used for XML files, and for human readability.
    /// NOTE: This is NOT a C# Class, it is used simpally
    /// as a string value that can be inspected, e.g. via GetAttribute().
    /// </summary>
    public const string Ele__class = "class";

    /// <summary>
    /// These MUST Stay in sync with actual Classes.
    /// We rely on the case-insensitive compare order in Form1:exec_InnerHtmlEaxp,
    /// we can loos in 2 ways:
    /// (1) New class type added, but not here. It's just skipped.
    /// (2) New classes added AND appear BEFORE any existing type that is a prefix of it.
    /// This error is not flagged anywhere, and can cause unknown confusion.
    /// </summary>
    public const string Type__ListView = "ListView";

    public const string Type__RichTextBox = "RichTextBox";

    public const string Type__Button = "Button";

    public const string Type__TextBox = "TextBox";

    public const string Type__Editor = "Editor";

    public const string Type__Label = "Label";

    public const string Type__Panel = "Panel";

    public const string Type__BitMap = "BitMap";

    public const string Type__TabControl = "TabControl";

    public const string Type__TabPage = "TabPage";


    /// <summary>
    /// Backed by a counter rather than a flag, so nested presses are tracked. For example, setting
    /// true twice and then false once leaves the count at 1, and the getter still reports down.
    /// </summary>
    public static bool isMouseDown { get {
        return ___MouseDownCnt > 0;
      }
      set {
        if (value) {
          ___MouseDownCnt++;
          if (APP.Debug_EqEditTouches) { 
              MyDebug.DPrint_whereFrom(
                Global.sprintf("----------------- inc MouseDownCnt: {0}", ___MouseDownCnt));
          }
        } else {
          // After the decrement the count is clamped at zero. An extra release at 0 goes to -1 and
          // back to 0, so the next single press reads as down again.
          ___MouseDownCnt--;
          ___MouseDownCnt = Math.Max(___MouseDownCnt, 0);
          if (APP.Debug_EqEditTouches) {
            MyDebug.DPrint_whereFrom(
              Global.sprintf("----------------- dec MouseDownCnt: {0}", ___MouseDownCnt));
          }
        }
      }
    }

    /// <summary>
    /// Passes both callbacks through unchanged, nulls included. The OpenMsgBox_OKBut_CancelBut
    /// overloads substitute the default handlers instead.
    /// </summary>
    public static void OpenMsgBox_OKCancelBut(string indent,
      string[] txts,
      Func<string, bool> onOk = null,
      Func<string, bool> onCancel = null) {
      MyFormType topInstance = getTopInstance(indent);
      topInstance.doOpenMsgBox(indent, txts, onOk, onCancel);
    }
 
    /// <summary>
    /// This void form is the one picked when defaultOnOK is assigned to an Action, as in the
    /// seconds_delay overload. It takes its indent from MyDebug rather than from a caller. The
    /// null-conditional calls let it run when there is no top form.
    /// </summary>
    public static void defaultOnOK() {
      string indent = MyDebug.GetIndent();
      MyFormType topInstance = getTopInstance("");
      MyDebug.DPrint(Global.sprintf("{0} ", topInstance?.NamedPtr));
      topInstance?.TurnMsg_Off(indent);
    }

    public static void defaultOnCancel() {
      string indent = MyDebug.GetIndent();
      MyFormType topInstance = getTopInstance("");
      MyDebug.DPrint(Global.sprintf("{0} ", topInstance?.NamedPtr));
      topInstance?.TurnMsg_Off(indent);
    }

    /// <summary>
    /// This form is the one picked when defaultOnOK is assigned to a Func&lt;string, bool&gt;. It
    /// returns true after turning off the message on the current top form, or does nothing visible
    /// if there is none.
    /// </summary>
    public static bool defaultOnOK(string indent) {
      MyFormType topInstance = getTopInstance("");
      MyDebug.DPrint(Global.sprintf("{0} ", topInstance?.NamedPtr));
      topInstance?.TurnMsg_Off(indent);
      return true;
    }

    public static bool defaultOnCancel(string indent) {
      MyFormType topInstance = getTopInstance("");
      MyDebug.DPrint(Global.sprintf("{0} ", topInstance?.NamedPtr));
      topInstance?.TurnMsg_Off(indent);
      return true;
    }

    public static void OpenMsgBox_OKBut(string indent,
      string[] txts,
      MyFormType onForm = null) {
      // The (Action)null cast binds this call to the Action overload that has seconds_delay, so
      // the array and single-string entry points share that path and its waiting-flag reset.
      OpenMsgBox_OKBut(indent, txts,
        (Action)null, onForm);
    }

    public static void OpenMsgBox_OKBut(string indent,
      string txts,
      MyFormType onForm = null) {
      OpenMsgBox_OKBut(indent, new string[] { txts },
        (Action)null, onForm);
    }

    public static void OpenMsgBox_OKBut(string indent,
      string txts,
      Action onOk,
      MyFormType onForm = null) {
        OpenMsgBox_OKBut(indent, new string[] { txts }, onOk, onForm);
      }

    public static void OpenMsgBox_OKBut(string indent,
      string[] txts, MyFormType onForm, int seconds_delay) {
      OpenMsgBox_OKBut(indent, txts, (Action)null, onForm, seconds_delay);
    }

    /// <summary>
    /// When no form is given, the message goes on whichever form getTopInstance returns at call
    /// time. A null onOk falls back to the void defaultOnOK.
    /// </summary>
    public static void OpenMsgBox_OKBut(string indent,
      string[] txts,
      Action onOk, MyFormType onForm, int seconds_delay = 0) {
      if (onOk == null) {
        onOk = defaultOnOK;
      }
      if (onForm == null) {
        onForm = getTopInstance(indent);
      }
      MyDebug.DPrint_eyeCatcher(Global.sprintf("{0}Open Msg on: {1}", indent, onForm.NamedPtr));
      // The OK handler given to the form runs the caller's action and then clears isWaitingMessage
      // on the same form it captured. It reports true. No cancel handler is supplied, so only OK
      // is offered.
      onForm.doOpenMsgBox(indent, txts, (string s) => {
        onOk?.Invoke();
        onForm.isWaitingMessage = false;
        return true;
      }, null);
      // Blocks the calling thread for whole seconds after the box is opened. A delay of 3 sleeps
      // three times, and zero or a negative value skips the loop, because the test reads the value
      // before decrementing it.
      while (seconds_delay-- > 0) {
        Thread.Sleep(1000);
      }
    }

    /// <summary>
    /// The caller's Func goes straight to the form. Unlike the Action overloads, nothing here
    /// clears isWaitingMessage, so that is left to the callback.
    /// </summary>
    public static void OpenMsgBox_OKBut(string indent,
      string[] txts,
      Func<string, bool> onOk,
      MyFormType onForm = null) {
      if (onOk == null) {
        onOk = defaultOnOK;
      }
      if (onForm == null) {
        onForm = getTopInstance(indent);
      }
      onForm.doOpenMsgBox(indent, txts, onOk, (Func<string, bool>)null);
    }

    public static void OpenMsgBox_OKBut_CancelBut(string indent,
      string str,
      Action onOk = null,
      Action onCancel = null) {
      OpenMsgBox_OKBut_CancelBut(indent, new string[] { str }, onOk, onCancel);
    }

    public static void OpenMsgBox_OKBut_CancelBut(string indent,
          string[] txts,
          Action onOk = null,
          Action onCancel = null) {
      // The form is captured here, and the lambdas below clear the waiting flag on it. The general
      // overload looks up the top form again on its own when it opens the box.
      MyFormType form = getTopInstance(indent);
      // Pass the packaged versions of these callbacks to the general version.
      OpenMsgBox_OKBut_CancelBut(indent, txts,
      (string s) => {
        // A null onOk here only clears the flag. These wrapper lambdas are never null, so the
        // general overload never swaps in defaultOnOK or defaultOnCancel, and TurnMsg_Off is not
        // called from this path.
        onOk?.Invoke();
        form.isWaitingMessage = false;
        return true;
      },
        (string s) => {
          onCancel?.Invoke();
          form.isWaitingMessage = false;
          return true;
        });
    }

    public static void OpenMsgBox_OKBut_CancelBut(string indent,
      string str,
      Func<string, bool> onOk = null,
      Func<string, bool> onCancel = null) {
      OpenMsgBox_OKBut_CancelBut(indent, new string[] { str }, onOk, onCancel);
    }

    public static void OpenMsgBox_OKBut_CancelBut(string indent,
      string[] txts,
      Func<string, bool> onOk = null,
      Func<string, bool> onCancel = null) {
      // Null callbacks become the bool-returning defaults. Each one turns off the message on the
      // top form when pressed.
      if (onOk == null) {
        onOk = defaultOnOK;
      }
      if (onCancel == null) {
        onCancel = defaultOnCancel;
      }
      MyFormType thisForm = getTopInstance(indent);
      thisForm.doOpenMsgBox(indent, txts, onOk, onCancel);
    }

    /// <summary>
    ///  Name-Color pairs to assign to logged in User's list of users.
    /// </summary>

    public static MyControl_ListView Get_myListView(MyView_Stk vs) {
      // vs must not be null. The result is null whenever the stack carries no bitmap control.
      if (vs.myControl_BitMap != null) {
        return vs.myControl_BitMap.myListView;
      }
      return null;
    }

    /// <summary>
    /// Builds a header-sized icon stack for a user or group. The glyph comes from the name's first
    /// letter, and the font colour comes from the name's cached or newly assigned pair.
    /// </summary>
    public static MyStack setupIconForName(
      string indent, string name, string nickname, bool group=false) {
      MyColor fontColor;
      MyColor backColor;
      ML.EntityPair icon = getIcon(name, nickname, out backColor, out fontColor, group);
      MyStack stk = makeStackforIcon(indent, icon);
      // Only the font colour is applied to the children here; the background colour returned by
      // getIcon is not applied in this method.
      stk.SetChildren_FontColor(indent, fontColor);
      stk.SetChildSingleNodeSize(indent,
        new MySize(SysConst.kHeaderButton_W, SysConst.kHeaderButton_H));
      return stk;
    }

    public static ML.EntityPair getIcon(string name, string nickname,
                                out MyColor backColor, out MyColor fontColor, bool group) {
      ML.EntityPair icon = getUserInitials(name, nickname, out backColor, out fontColor, group);
      MyDebug.DPrint(Global.sprintf("for user: {0}     ent: {1}",name, icon.GetHashCode()));
      return icon;
    } 

    /// <summary>
    /// The name is not trimmed before its first character is read, so a leading space sends it to
    /// the fallback. That fallback is also used for names that fail isValid and for names starting
    /// with a non-letter. It returns Entity.Z and draws on the Z colour counter.
    /// </summary>
    public static ML.EntityPair getUserInitials(
      string name, string nickname, out MyColor backColor, out MyColor fontColor, bool group) {
      if (APP.isValid(name)) {
        // A name that is a phone number has a digit as its first character, so the nickname's
        // first letter is used for the icon instead when there is one; the colour lookup is then
        // keyed by the nickname, not the number.
        if (APP.isNumber(name) && APP.isValid(nickname)){
          name = nickname;
        }
        // The icon and the colour counter are picked by the upper-cased first letter. "bob" takes
        // B_icon and nextColor_B, and its colours are cached under "bob".
        switch (Char.ToUpper(name[0])) {
          case 'A':
          getColors(name, ref nextColor_A, out backColor, out fontColor);
          return Entity.A_icon;
          case 'B':
          getColors(name, ref nextColor_B, out backColor, out fontColor);
          return Entity.B_icon;
          case 'C':
          getColors(name, ref nextColor_C, out backColor, out fontColor);
          return Entity.C_icon;
          case 'D':
          getColors(name, ref nextColor_D, out backColor, out fontColor);
          return Entity.D_icon;
          case 'E':
          getColors(name, ref nextColor_E, out backColor, out fontColor);
          return Entity.E_icon;
          case 'F':
           getColors(name, ref nextColor_F, out backColor, out fontColor);
           return Entity.F_icon;
          case 'G':
           getColors(name, ref nextColor_G, out backColor, out fontColor);
           return Entity.G_icon;
          case 'H':
           getColors(name, ref nextColor_H, out backColor, out fontColor);
           return Entity.H_icon;
          case 'I':
           getColors(name, ref nextColor_I, out backColor, out fontColor);
           return Entity.I_icon;
          case 'J':
           getColors(name, ref nextColor_J, out backColor, out fontColor);
           return Entity.J_icon;
          case 'K':
           getColors(name, ref nextColor_K, out backColor, out fontColor);
           return Entity.K_icon;
          case 'L':
           getColors(name, ref nextColor_L, out backColor, out fontColor);
           return Entity.L_icon;
          case 'M':
           getColors(name, ref nextColor_M, out backColor, out fontColor);
           return Entity.M_icon;
          case 'N':
           getColors(name, ref nextColor_N, out backColor, out fontColor);
           return Entity.N_icon;
          case 'O':
           getColors(name, ref nextColor_O, out backColor, out fontColor);
           return Entity.O_icon;
          case 'P':
           getColors(name, ref nextColor_P, out backColor, out fontColor);
           return Entity.P_icon;
          case 'Q':
           getColors(name, ref nextColor_Q, out backColor, out fontColor);
           return Entity.Q_icon;
          case 'R':
           getColors(name, ref nextColor_R, out backColor, out fontColor);
           return Entity.R_icon;
          case 'S':
           getColors(name, ref nextColor_S, out backColor, out fontColor);
           return Entity.S_icon;
          case 'T':
           getColors(name, ref nextColor_T, out backColor, out fontColor);
           return Entity.T_icon;
          case 'U':
           getColors(name, ref nextColor_U, out backColor, out fontColor);
           return Entity.U_icon;
          case 'V':
           getColors(name, ref nextColor_V, out backColor, out fontColor);
           return Entity.V_icon;
          case 'W':
           getColors(name, ref nextColor_W, out backColor, out fontColor);
           return Entity.W_icon;
          case 'X':
           getColors(name, ref nextColor_X, out backColor, out fontColor);
           return Entity.X_icon;
          case 'Y':
           getColors(name, ref nextColor_Y, out backColor, out fontColor);
           return Entity.Y_icon;
          case 'Z':
           getColors(name, ref nextColor_Z, out backColor, out fontColor);
           return Entity.Z_icon;
        }
      }
      // Names that reach this fallback still get a colour pair, which is cached under the name
      // exactly as given.
      getColors(name, ref nextColor_Z, out backColor, out fontColor);
      return Entity.Z;
    }

    /// <summary>
    /// A linear scan that returns the first entry whose name matches exactly. String == is ordinal
    /// and case-sensitive, so "Bob" and "bob" are cached separately. It returns null when there is
    /// no match.
    /// </summary>
    static nameColorPairs findAssigned(string name) {
      foreach (nameColorPairs item in assignedIconList) { 
        if (item._name == name) { return item; }
      }
      return null;
    }

    /// <summary>
    /// Returns the cached pair for a name seen before without touching the counter. Otherwise it
    /// assigns a pair, appends it to assignedIconList, and advances that letter's counter. Counters
    /// are kept per letter, so "Alice" and "Bob" both get Green as the first name of their letter.
    /// </summary>
    static void getColors(string name, ref int nextColor,
      out MyColor backColor, out MyColor fontColor) {
      nameColorPairs np;
      np = findAssigned(name);
      if (np != null) {
        backColor = np._back;
        fontColor = np._font;
        return;
      }
      // The name "empty" is given the same light row colour for both background and font. The
      // letter counter is not advanced for it.
      if (name == "empty") {
        backColor = SysConst.kDef_ListRow_BackColor_light;
        fontColor = SysConst.kDef_ListRow_BackColor_light;
      } else { 
        // The pair is chosen from the counter's current value, and the counter is then advanced.
        // Starting at 0, the names of one letter get Green, Blue, Red, Orange and Purple in turn.
        switch (nextColor++) { 
          case 0:
          backColor = MyColors.Green;
          fontColor = MyColors.Black;
          break;
          case 1:
          backColor = MyColors.Blue;
          fontColor = MyColors.White;
          break;
          case 2:
          backColor = MyColors.Red;
          fontColor = MyColors.White;
          break;
          case 3:
          backColor = MyColors.Orange;
          fontColor = MyColors.Black;
          break;
          case 4:
          backColor = MyColors.Purple;
          fontColor = MyColors.White;
          break;
          case 5:
          backColor = MyColors.Lawngreen;
          fontColor = MyColors.White;
          break;
          default:
          backColor = MyColors.Green;
          fontColor = MyColors.Black;
          break; 
      }
    }
      assignedIconList.Add(new nameColorPairs(name, backColor, fontColor));
      // The wrap keeps the counter between 0 and 4. After Purple, the counter at 5 becomes 0, so
      // the sixth new name for that letter gets Green again.
      nextColor = nextColor % 5;
    }

  #region ToolTips

  /// <summary>
  /// Like the other tooltip properties, each read builds a new eight-row array through
  /// createToolTips.
  /// </summary>
  public static string[] kTT_FilePicker {get {
      return createToolTips("TMA's File Explorer.");
    }
  }

    public static string[] kTT_Home { get {
        return createToolTips("Open Home page", "with recent files list.", "Must be logged in.");
      }
    }

    public static string[] kTT_Editor {
      get { 
      return createToolTips("Open Editor Page.");}
    } 

    public static string[] kTT_Contacts {
      get { 
        return createToolTips("Open Contacts Page.");}
    }

    /// <summary>
    /// Joins the first four rows of kTT_EditReqBut with single spaces into one line. The empty rows
    /// five to eight are not included.
    /// </summary>
    public static string kTT_EditReq { get {
        return kTT_EditReqBut[0] +" "+ kTT_EditReqBut[1] +" "+ kTT_EditReqBut[2] +" "+ kTT_EditReqBut[3];
      }
    }
    public static string[] kTT_EditReqBut{ get {
      return createToolTips(
      "Files in the "+SysConst.kSeparatorStr+"LiveShare"+SysConst.kSeparatorStr+" folder allow",
      "each user to request to become Editor ",
      "by clicking this icon in the files's", 
      "grab-bar in the Editor, or File Manager. ");
      }
    }

    public static string[] kTT_GrpSections {
      get {
        return createToolTips(
          "Group selected rows into Sections. ",
          "Creates a new Letter label",
          "and re-numbers the labels.");
      }
  }

  public static string[] kTT_Download { get {
      return createToolTips(
        "Downloads the latest ", 
        "copies of all open",
        "shared files.");
      }
  }
 
  public static string[] kTT_Mouse {
      get { return
          createToolTips(
            "Virtual Mouse: Typically used for",
            "precise cursor placement on finger", 
            "touch devices. It also helps to ",
            "avoid cursor movement during click.");
      }
    }

  public static string[] kTT_Scroll_Horz {
      get {
        return createToolTips("Scroll Page contents", "Horizontal via touch drag.");
      }
    }
  public static string[] kTT_Scroll_Vert {
    get {
      return createToolTips("Scroll Page contents", "Vertical via touch drag.");
    }
  }

  public static string[] kTT_PDF {
      get {
        return createToolTips("Print to PDF.", "Internet is required.");
      }
  }
  public static string[] kTT_Cascade {
      get {
        return createToolTips("Display headers only", "of the open files.");
      }
  }

  /// <summary>
  /// The modifier name used in the shortcut hints. It is "Cmd" on macOS and iOS and "Ctrl"
  /// everywhere else, so on a Mac the Zoom Out hint reads "(Cmd--)".
  /// </summary>
  public static string kCmdCtrl {
      get {
        if (!APP.isMAC && !APP.isIOS) { 
          return "Ctrl";
        } else {
          return "Cmd";   // *MAC*
        }
      }
    }
    public static string[] kTT_Hamburger {
      get {
        return createToolTips("Main pull down menu.", "(Ctrl-M)");
      }
    }
    public static string[] kTT_Save {
      get {
        return createToolTips(
          "Save:    (" + kCmdCtrl + "-S)",
          "If working offline, file will ",
          "be saved locally and be updated ",
          "to the cloud on the next login.");
      }
    }
    public static string[] kTT_Redo {
      get {
        return createToolTips("Redo previous Undo."
          + "(" + kCmdCtrl + "-Y)");
      }
    }
    public static string[] kTT_ZoomIn {
      get {
        return createToolTips("Zoom In.    " + "(" + kCmdCtrl + "-+)");
      }
    }
    public static string[] kTT_ZoomOut {
      get {
        return createToolTips("Zoom Out.   " + "(" + kCmdCtrl + "--)");
      }
    }

    public static string[] kTT_ZoomReset {get {
        return createToolTips("Zoom Reset. ");
      }
    }

    public static string[] kTT_RowDec { get {
        return createToolTips("Show one less row in selected section.");
      }
    }

    public static string[] kTT_RowInc { get {
        return createToolTips("Show one more row in selected section.");
      }
    }

    public static string[] kTT_Shift { get {
        return createToolTips("Sets the Shift Lock", "for touch devices.");
      }
    }

    public static string[] kTT_Delete { get {
        return createToolTips("[Del] key:    (Delete)");
      }
    }

    public static string[] kTT_Degree { get {
        return createToolTips("[Deg/Rad]: Use Degrees or Radians for trig functions");
      }
    }

    public static string[] kTT_Escape { get {
        return createToolTips("[Esc] key:    (Escape)");
      }
    }

    public static string[] kTT_ReplRedLine { get {
        return createToolTips("Calculate and redline: " + "(" + kCmdCtrl + "-R)",
          "Red-lines selected symbols", 
          "and inserts calculated results.");
      }
    }

    public static string[] kTT_Duplicate {get {
        return createToolTips("Duplicate Equation: " + "(" + kCmdCtrl + "-D)",
          "Removes Red-lined symbols",
          "and inserts a new Equation",
          "on the next line.");
      }
    }


    public static string[] kTT_Undo {get {
        return createToolTips(
          "Undo Last Edit.   " + "(" + kCmdCtrl + "-Z)");
      }
    }

    public static string[] kTT_MultiSel{ get {
        return createToolTips("Allow multiple selection", "areas for red-lining.");
      }
    }

    public static string[] kTT_ColorAns { get {
        return createToolTips("Set row color green.");
      }
    }
    public static string[] kTT_ColorGivens{ get {
        return createToolTips("Set row color gray.");
      }
    }

    public static string[] kTT_Keyboard { get {
        return createToolTips("Toggle Keyboard. ");
      }
    }

    public static string[] kTT_Fs_Rename { get {
        return createToolTips("Rename File or Folder.");
      }
    }
    public static string[] kTT_Fs_Open { get {
        return createToolTips("Open selected File(s).");
      }
    }

    public static string[] kTT_Fs_Export { get {
        return createToolTips("Export File(s) to Downloads folder.");
      }
    }

    public static string[] kTT_Fs_Import { get {
        return createToolTips("Import File(s) from Downloads folder.");
      }
    }

    public static string[] kTT_Fs_NewDir { get {
        return createToolTips("New Folder.");
      }
    }
    public static string[] kTT_Fs_Copy { get {
        return createToolTips("Copy File or Folder: "+ "(" + kCmdCtrl + "-C)");
      }
    }

    public static string[] kTT_Fs_Delete { get {
        return createToolTips("Delete File or Folder: (Del) ");
      }
    }
    public static string[] kTT_Fs_NewFile { get {
        return createToolTips("New File: " + "(" + kCmdCtrl + "-N)");
      }
    }

    public static string[] kTT_Fs_Paste { get {
        return createToolTips("Paste File/Folder: " + "(" + kCmdCtrl + "-V)");
      }
    }

    public static string[] kTT_Fs_Restore { get {
        return createToolTips("Restore selected directories and files.");
      }
    }

    public static string[] kTT_Fs_Empty { get {
        return createToolTips("Empty trash permanently.");
      }
    }
    public static string[] kTT_Fs_Trash { get {
        return createToolTips("Open the Trash folder.");
      }
    }
    public static string[] kTT_Fs_pickerDone { get {
        return createToolTips("Click here when directory is selected.");
      }
    }
    public static string[] kTT_Fs_Cancel { get {
        return createToolTips("Cancel the current create/save process.");
      }
    }

    /// <summary>
    /// Asks the cloud service to send a verification code to exactly one user name. Every failure
    /// path shows an OK box and stops. On success, waiting for the code is queued as a to-do
    /// instead of blocking here, and the to-do carries both callbacks and _this_.
    /// </summary>
    public static void HandleVerifyCode(string indent, 
      string user, 
      Func<string, MyFormType, bool> onGotVerifyCode,
      Func<string, MyFormType, bool> onCancelVerifyCode, 
      MyFormType _this_) {
      if (APP.isValid(user)) {
        MyLinkedList<string> users;
        Global.ParseWords_toXml(indent, user, out users);
        // The check for multiple users runs on the parsed list before any trimming. If parsing
        // yields two entries, the box reports "2 users on the list". This box opens on the top
        // form rather than on _this_.
        if (APP.isValid(users) && users.Count > 1) {
          string[] aa = {"Code not sent:", "Cannot verify multiple users", users.Count.ToString()+" users on the list"};
          OpenMsgBox_OKBut(indent, aa);
          return;
        }
        // White space is trimmed before the format check, so padding around a single name does not
        // make it fail isValid_User.
        user = Global.myTrimWhiteSpace(user);
        if (Global.isValid_User(user)) {
          string code, msg;
          // msg is read only when no valid code comes back. It becomes the middle line of the
          // "Code not sent" box.
          code = TMA_Cloud.xCloud.Send_VerifyCode(
            indent, user, out msg
            );
          MyDebug.DPrint_Output(Global.sprintf("{0} code sent: {1}", indent, code));
          // The returned code is handed to the to-do together with the user, so the later step can
          // compare what the user enters against it.
          if (APP.isValid(code)) { 
            // Go wait till we can get the code, else we block all user activity.. 
            APP.addMyToDo_v(indent, 
              APP.eToDo.eGetVerifyCode, code, user, 
              onGotVerifyCode,
              onCancelVerifyCode,
              _this_);
          } else {
            // Got Error, so put up the message, and stop validation.
            MyForms.OpenMsgBox_OKBut(indent, 
              new string[] { "Code not sent:", msg, user },
              _this_);
          }
        } else {
          MyForms.OpenMsgBox_OKBut(indent, 
            new string[] { "Invalid User Name:", user }, 
            _this_);
        }
      } else {
          MyForms.OpenMsgBox_OKBut(indent, 
            new string[] { "nothing to verify" }, 
            _this_);
      }
    }
    #endregion 

    public static string kMenuButPrefix { get {
        return "menu_but__";
      }
    }

    public static string kRightJustifyPad { get {
        return "  ";
      }
    }

    public static string kIndentPad_small { get {
        return "  ";
      }
    }

    public static string kIndentPad { get {
        return "    ";
      }
    }

    /// <summary>
    /// Returns Clear on both macOS and iOS. The button variant below does this only on macOS, so on
    /// iOS buttons keep the colour that was passed in.
    /// </summary>
    public static MyColor transparentOr(MyColor color) {
      if (APP.isMAC || APP.isIOS) {
        return MyColors.Clear;
      }
      return color;
    }

    public static MyColor but_transparentOr(MyColor color) {
      if (APP.isMAC) {
        return MyColors.Clear;
      }
      return color;
    }

    public static MyView_Stk makeViewStack(string indent) {
      // An unnamed horizontal stack, left-aligned and centred vertically.
      MyView_Stk vs = new MyView_Stk(indent, "", null, true,
        eStkDir.Horz_LeftRight, eHorzAlign.Left, eVertAlign.Center);
      return vs;
    }

    public static void setupListRowStkData(string indent, MyRowStk vs, int rowNum) {
      vs.myRow = rowNum;
    }

    public static MyView_Stk makeVS_Icon_NameStr(string indent, ML.EntityPair icon, string text) {
      // The stack is built centre-aligned, filled with the icon and then the text in that order,
      // and only then switched to left alignment. Its final alignment is therefore Left.
      MyView_Stk vs = new MyView_Stk(indent, "text", null, true,
        eStkDir.Horz_LeftRight, eHorzAlign.Center, eVertAlign.Center);
      MyStack iconStk = makeStackforIcon(indent, icon);
      MyStack textStk = makeStackfromString(indent, text, eHorzAlign.Left);
      vs.myAddChild(indent, iconStk, false, -1, false);
      vs.myAddChild(indent, textStk, false, -1, false);
      vs.myHorzAlign = eHorzAlign.Left;
      return vs;
    }

    public static MyView_Stk makeViewStackForRow(string indent, string name_prefix, int rowNum, int width) {
      // Names follow prefix + "rvs_" + row. For example, a prefix of "fm_" and row 3 give
      // "fm_rvs_3", and the width is then fixed.
      MyView_Stk vs = new MyView_Stk(indent, name_prefix + "rvs_" + rowNum.ToString(), null, true,
        eStkDir.Horz_LeftRight, eHorzAlign.Left, eVertAlign.Center);
      vs.Set_fixed_Width(indent, width);
      return vs;
    }

    public static MyRowStk makeStackForRow(string indent, string name_prefix, int rowNum, int width,
      MyControl_ListView lv) {
      // Named prefix + "rs_" + row, so it differs from the view-stack name for the same row. The
      // row stack keeps both the row number and the list view it belongs to.
      MyRowStk rs = new MyRowStk(indent, name_prefix + "rs_" + rowNum.ToString(), rowNum, lv, (MyRectangle)null);
      rs.Set_fixed_Width(indent, width);
      return rs;
    }

    public static MyStack makeStackforIcon(string indent, string icon_str) {
      ML.EntityPair icon = getEntityForIcon(indent, icon_str);
      // Returns null when the string maps to no entity, so callers must check before adding the
      // result as a child.
      if (icon != null) {
        return makeStackforIcon(indent, icon);
      }
      return null;
    }
  }
}
