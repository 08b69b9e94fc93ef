/*
 * Builds a tooltip holding two square keys side by side. It also supplies static click handlers
 * for the left paren, bracket and brace keys. BuildRowStkFlds creates both keys with a shared
 * border style, sizes them, and places them at explicit x offsets inside one fixed-size horizontal
 * row. The selection, touch-up and enter overrides are empty, so the tip reacts to none of them.
 * Each click handler reads the clicked key's first child through MyKey_Clicked_base, queues the
 * result as an APP to-do for its bracket type, and keeps the keyboard on.
 */
using DebugStuff;

namespace FenvaTra
{
  public class MyTip_KeyPred : MyToolTip
  {
    public MyKey     _myKP_Key_0;
    public MyKey     _myKP_Key_1;
   
    /// <summary>
    /// Border color and width applied by setupButton whenever hasBorder is true.
    /// </summary>
    MyColor kVM_BorderColor = MyColors.Black;
    int kVM_BorderWidth = 2;

    MyStack buttonRow;

    public MyTip_KeyPred (string indent)
      : base (indent, "KeyPred", null)
    {
      // Both flags are set at construction, before BuildRowStkFlds runs.
      skipCalc_XY = true;
      skipMultiLine = true;
    }
    public override void newButtonSelected (string indent, MyRowStk rowStk, MyOp.eTouchType touchType)
    {
    }
    public override void handleTouchUp (string indent, MyRowStk rowStk)
    {
    }
    public override void handleEnter (string indent, MyRowStk rowStk)
    {
    }
    public override bool BuildRowStkFlds (string indent)
    {
      // Both keys share one touch handler whose two callbacks are APP.DoNothing.
      MyTouches multitouches = new MyTouches (APP.DoNothing, APP.DoNothing);

      int nWidth = SysConst.kDefLayout_Key_Width;
      int nHeight = nWidth;

      // A shared placeholder rectangle; setupButton replaces the sizes that take effect.
      MyRectangle aRect = new MyRectangle (11, 11);

      _myKP_Key_0 = new MyKey (indent, new MyXml (ML.mo (Entity.Sin)), aRect, multitouches, MyKey.eKeySz.e1);
      _myKP_Key_1 = new MyKey (indent, new MyXml (ML.mo (Entity.Sinh)), aRect, multitouches, MyKey.eKeySz.e1);

      _myKP_Key_0.SetChildren_FontSize (indent, SysConst.kTrigonometry_FontSize);
      _myKP_Key_1.SetChildren_FontSize (indent, SysConst.kTrigonometry_FontSize);

      bool setBorder = true;

      int nW, nH;
      nW = nWidth; nH = nHeight;

      setupButton (indent, _myKP_Key_0, new MySize (nW, nH), SysConst.kDef_Dialog_BackColor, setBorder);
      setupButton (indent, _myKP_Key_1, new MySize (nW, nH), SysConst.kDef_Dialog_BackColor, setBorder);

      // With a key width of 40, for example, nW is 80: the row's rectangle is 320 wide (nW * 4),
      // its fixed size is taken from that rectangle, and the tip itself is fixed at 80 by 40.
      nW = nWidth + nWidth; nH = nWidth;   // buttonrow is double the key-width
      buttonRow = new MyStack (indent, "inner_horz", new MyRectangle (0, 0, nW * 4, nH), true, eStkDir.Horz_LeftRight, eHorzAlign.Left, eVertAlign.Center);
      buttonRow.Set_fixed_Size (indent);

      this.Set_fixed_Size (indent, new MySize (nW, nH));

      buttonRow.myAddChild (indent, _myKP_Key_0);
      buttonRow.myAddChild (indent, _myKP_Key_1);
      myAddChild (indent, buttonRow);

      _myKP_Key_0.myLoc_X = 0;
      _myKP_Key_0.myLoc_Y = 0;

      // Key 1 starts exactly one key width to the right, so the two keys abut: 0 to 40 and 40 to
      // 80 in the example above.
      _myKP_Key_1.myLoc_X = nWidth;
      _myKP_Key_1.myLoc_Y = 0;

      _myBorderLineWidth = 0;  // 0 allows tool-tip to set its cl_stk border
      _myBackgroundColor = null; // so mouse tip contents can provide its own control layout, with its own borders ,colors

      DumpAll (indent);
      return true;
    }
    /// <summary>
    /// Sizes the button's min size and fixed size to sz. With hasBorder false, the border color is
    /// cleared and the width is set to 0.
    /// </summary>
    void setupButton (string indent, MyStack but, MySize sz, MyColor color, bool hasBorder = false)
    {
      but._myBackgroundColor = color;

      if (hasBorder)
      { but._myBorderColor = kVM_BorderColor;
        but._myBorderLineWidth = kVM_BorderWidth;
      }
      else
      { but._myBorderColor = null;
        but._myBorderLineWidth = 0;
      }

      but.Set_fixed_MinSize (indent, sz);
      but.Set_fixed_Size (indent, sz);
    }
    public static eKeyBehavior MyLPar_Clicked (object o)
    {
      // o must be a MyBase, since the cast throws otherwise; the key's name forms the log prefix.
      MyKey myKey = ((MyBase)o).Get_myKey (false);
      string sIndent = Dynamics.NamedPtr (myKey) + " clicked: ";

      MyBase aMyTeX =  MyKey_Clicked_base (sIndent, myKey);
      APP.addMyToDo (sIndent, APP.eToDo.eButton_LeftParen, aMyTeX);
      return eKeyBehavior.LeaveKeyboard_On;

    }
    public static eKeyBehavior MyLBrack_Clicked (object o)
    {
      MyKey myKey = ((MyBase)o).Get_myKey (false);
      string sIndent = Dynamics.NamedPtr (myKey) + " clicked: ";

      MyBase aMyTeX =  MyKey_Clicked_base (sIndent, myKey);
      APP.addMyToDo (sIndent, APP.eToDo.eButton_LeftBrack, aMyTeX);
      return eKeyBehavior.LeaveKeyboard_On;

    }
    public static eKeyBehavior MyLBrace_Clicked (object o)
    {
      MyKey myKey = ((MyBase)o).Get_myKey (false);
      string sIndent = Dynamics.NamedPtr (myKey) + " clicked: ";

      MyBase aMyTeX =  MyKey_Clicked_base (sIndent, myKey);
      APP.addMyToDo (sIndent, APP.eToDo.eButton_LeftBrace, aMyTeX);
      return eKeyBehavior.LeaveKeyboard_On;

    }
    /// <summary>
    /// Passes the XML that ML.getXml returns for the key's first child into ML.MakeFromXml and
    /// returns that result. The ref flag is filled in but not used here.
    /// </summary>
    public static MyBase MyKey_Clicked_base (string indent, MyKey MyKey_Clicked___key)
    {
      string myXml = ML.getXml (indent, MyKey_Clicked___key.ChildFirst (), true, false);  // noParentElements const
      bool textHas_ColorFmt = false;
      MyBase aMyBase = ML.MakeFromXml (indent, myXml, false, null, ref textHas_ColorFmt);
      return aMyBase;
    }
  }
}
