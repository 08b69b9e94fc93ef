/*
 * Assembles a horizontal footer strip, docked at the bottom and width-matched to its siblings. It
 * holds a left resize button, a stretching text field and a right-docked resize button. The four
 * color setters repaint both buttons, the footer and the footer's parent together, taking palettes
 * from the grab bar's constants for editing, read-only and shared states. Double-clicks go to the
 * grab bar given at construction, and isLeftResize tells callers which button was hit.
 */
using System;
using static FenvaTra.APP;
using static System.Math;

namespace FenvaTra
{
  public class MyResizeBar : MyStack
  {
    public MyResizeButton _myResizeLeft;
    public MyResizeButton _myResizeRight;
    public MyTextField _myFooter;
  #region ===== Initialization 
    MyGrabBar myGrabBar;
    void setColor(string indent, MyColor color) {
      _myResizeLeft._myBackgroundColor = color;
      _myFooter._myBackgroundColor = color;
      _myResizeRight._myBackgroundColor = color;
      // The footer's parent is painted too, so the strip behind the three children matches them.
      _myFooter._myParent._myBackgroundColor = color;
    }
    void setColor_2(string indent, MyColor color_2) {
      _myResizeLeft._myBackgroundColor_2 = color_2;
      _myFooter._myBackgroundColor_2 = color_2;
      _myResizeRight._myBackgroundColor_2 = color_2;
      _myFooter._myParent._myBackgroundColor_2 = color_2;
    }
    public void setupEditingColors(string indent) {
      setColor(indent, MyGrabBar.kEditingColor);
      setColor_2(indent, MyGrabBar.kEditingColor_2);
    }
    public void setupReadOnlyColors(string indent) {
      setColor(indent, MyGrabBar.kReadOnlyColor);
      setColor_2(indent, MyGrabBar.kReadOnlyColor_2);
    }
    public void setupSharedMonitorColors(string indent) {
      setColor(indent, MyGrabBar.kSharedMonitorColor);
      setColor_2(indent, MyGrabBar.kSharedMonitorColor_2);
    }

    public void setupSharedEditingColors(string indent) {
      DebugStuff.MyDebug.DPrint_whereFrom(DebugStuff.Global.sprintf("{0} EditedBy:", indent));
      setColor(indent, MyGrabBar.kSharedEditingColor);
      setColor_2(indent, MyGrabBar.kSharedEditingColor_2);
    }

    /// <summary>The resize bar.</summary>
    /// <param name="_gb">The grab bar</param>
    public MyResizeBar(string indent, MyGrabBar _gb)
        : base(indent, "resize_bar", null, true, eStkDir.Horz_LeftRight, eHorzAlign.Left, eVertAlign.Center)
    {
      myGrabBar = _gb;
      _myBackgroundColor = SysConst.kDef_Dialog_BackColor;
      myMargins = new MySize(0, 3);
      setDocked_Bottom();
      setMatchedSib_Width();
      setBorderType(eBorderType.All, eBorderType.drawLast, eBorderType.none, eBorderType.none);

      int fsz = SysConst.kDef_Footer_FontSize;
      _myResizeLeft = new MyResizeButton(indent
        , new MyXml(ML.mo(Entity.ResizeLeft, ""))
        , "Resize-Left"
        , SysConst.kDef_PageNavButtons_Rect
        , new MyTouches( DoNothing, DoNothing, null));

      _myFooter = new MyTextField(indent, "Resize Footer"
        , " "
        , null
        , true, new MyTouches(DoNothing, DoNothing, null)
        , justify: eHorzAlign.Center, vert: eVertAlign.Center);

      // Stretching the footer's width lets it fill the space between the two resize buttons.
      _myFooter.setIsStretched_w();

      _myResizeRight = new MyResizeButton(indent
        , new MyXml(ML.mo(Entity.ResizeRight, ""))
        , "Resize-Right", SysConst.kDef_PageNavButtons_Rect
        , new MyTouches(DoNothing, DoNothing, null));
      _myResizeRight.setDocked_Right();
      _myResizeRight.SetHelpTip("Resize Panel");

      // The footer takes the grab bar background. Clear border color and zero line width leave the
      // buttons borderless.
      _myFooter._myBackgroundColor = SysConst.kDef_GrabBar_BackColor;
      _myResizeLeft._myBorderColor = MyColors.Clear;
      _myResizeRight._myBorderColor = MyColors.Clear;

      _myResizeLeft._myBorderLineWidth = 0;
      _myResizeRight._myBorderLineWidth = 0;

      _myResizeLeft.myToolTips = MyForms.createToolTips("Resize the page.");
      _myResizeRight.myToolTips = MyForms.createToolTips("Resize the page.");

      // Both buttons get the footer width and height through the grab bar's shared button setup.
      MyGrabBar.setupGrabBarButtons(indent, _myResizeLeft, new MySize(SysConst.kDef_Footer_Width, SysConst.kDef_Footer_Height));
      MyGrabBar.setupGrabBarButtons(indent, _myResizeRight, new MySize(SysConst.kDef_Footer_Width, SysConst.kDef_Footer_Height));

      // Children are added in left-to-right order, matching the Horz_LeftRight stack direction.
      myAddChild(indent, _myResizeLeft);
      myAddChild(indent, _myFooter);
      myAddChild(indent, _myResizeRight);
    }

  #endregion
    public void DblClk_handler(string indent) {
      // Without a grab bar the double-click is ignored.
      if (myGrabBar != null)
        myGrabBar.DblClk_handler(indent);
    }
    /// <summary>
    /// Reference comparison: any other button, including the right one, yields false.
    /// </summary>
    public bool isLeftResize(MyBase button) => button == _myResizeLeft;
  }
}
