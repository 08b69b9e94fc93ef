/*
 * Lays out a form panel's header bar, content area and message box, and adds static helpers for
 * list keyboard navigation, scroll-wheel forwarding and finding an open menu dialog.
 * SetupMsgAndHdrPnls works top-down: it sets the colours, sizes the main panel, then places the
 * header and its buttons, then the content border and content panel, and last the message box.
 * Each later rectangle is computed from one placed earlier, so the order of steps matters. The
 * reCalc_ContentPnl methods re-place the content panels under the header's bottom edge, and
 * CloseMsgBox hides the message box again. Waiting-type forms are skipped by the layout and
 * message-box methods.
 */
using DebugStuff;
using System;
using System.Linq;
using System.Windows.Forms;
using static DebugStuff.MyDebug;
using static DebugStuff.Global;


namespace FenvaTra
{
   public partial class MyForms
{

public abstract partial class MyFormType : Panel
{

   /// <summary>
   /// Places every header and message-box control. When multiRow is true, the visible header icons
   /// wrap after six per row; otherwise they all stay on one row.
   /// </summary>
   public void SetupMsgAndHdrPnls(string indent, bool multiRow = false)
   {
      // Waiting-type forms get no layout at all. The other layout methods below return early in
      // the same way.
      if (theType == eForms.eForm_Waiting) return;
      
      // The forced-orientation flags are only used for sizing the main panel further down.
      HasForcedLayout(out bool forceToPortrait, out bool forceToLandscape);

      BackColor = MyColors.Black.ToPlatformColor();
      if (Parent != null)
      {
         Parent.BackColor = MyColors.Black.ToPlatformColor();
      }
      long started = MyClk.CurrentRunTime();
      _myHelpPnl.setVisible(indent, false);

      _myHeaderPnl.myBackColor               = SysConst.kHeaderPnl_BackColor;
      _myMsgPnl.myBackColor                  = MyColors.Red;
      _myMsgBorderPnl.myBackColor            = SysConst.kContentPnl_BorderColor;
      _myMsgInnerPnl.myBackColor             = SysConst.kContentPnl_BackColor;

      _myMsgLbl_1.myBackColor                = transparentOr(SysConst.kDef_MsgBox_BackColor);
      _myMsgLbl_2.myBackColor                = transparentOr(SysConst.kDef_MsgBox_BackColor);
      _myMsgLbl_3.myBackColor                = transparentOr(SysConst.kDef_MsgBox_BackColor);
      _myMsgLbl_4.myBackColor                = transparentOr(SysConst.kDef_MsgBox_BackColor);
      _myMsgLbl_5.myBackColor                = transparentOr(SysConst.kDef_MsgBox_BackColor);
      setupFormButtonColors(_myMsgOKBut);
      setupFormButtonColors(_myMsgCancelBut);
      setupFormButtonColors(_myMsgCustomBut_0);
      setupFormButtonColors(_myMsgCustomBut_1);
      setupFormButtonColors(_myMsgCustomBut_2);
      setupFormButtonColors(_myMsgCustomBut_3);
      setupFormButtonColors(_myMsgCustomBut_4);
      setupFormButtonColors(_myMsgCustomBut_5);

      // The main panel's rectangle is set first because the widths of the header, the content
      // panels and the message box are all taken from it.
      _myMainPnl.myRect                      = getRect_MainPnl(indent, this, forceToPortrait, forceToLandscape);

      int w, x, y;

      _myMainPnl.myBackColor                 = SysConst.kMainPnl_BackColor;

      x = 0;
      y = 0;
      w = _myMainPnl.myW;
      bool small = APP.isSmallDevice();
      int h = SysConst.kHeaderPanel_H;
      // The notch strip is shown only on small devices that report a notch. y is not advanced
      // here, so the header rectangle below still starts at 0.
      if( APP.hasNotch && _myNotchPnl != null && small )
      {
         _myNotchPnl.myRect = new MyRectangle(x, y, w, APP.notchSize);
         _myNotchPnl.setVisible(indent, true);
      }

      // On larger devices with navigation buttons, editor forms shorten the header by
      // navButtonSize so the header does not run under those buttons.
      if( this is Form_Editor   &&   APP.hasNavigationButtons   &&   !APP.isSmallDevice() )
         w -= APP.navButtonSize;

      MyRectangle myRect = new MyRectangle(x, y, w, h);
      _myHeaderPnl.myRect = myRect;
      _myHeaderPnl.myRect.owner = _myHeaderPnl;


      // On iOS phones the back button starts one header-button width in from the left; on every
      // other device it starts at the plain margin.
      if(APP.isPhone && APP.isIOS)
      {
         x = SysConst.kHeaderButton_W;
      }
      else
      {
         x = SysConst.kMargin_X;
      }
      w = SysConst.kHeaderButton_W;
      h = SysConst.kHeaderButton_H;
      // Centres the button vertically in the header, e.g. a 60-high header and a 40-high button
      // give y = 10.
      y = (_myHeaderPnl.myH - h) / 2;

      _myBackBut.myRect_noCalc               = new MyRectangle(x, y, w, h);
      _myBackBut.myVS.SetChildSingleNodeSize(indent, new MySize(w, h));

      // The following columns start right of the back button. y is reset to 0, so the icon button
      // and the header icons are aligned to the header's top rather than centred.
      x = _myBackBut.myRight + SysConst.kMargin_X;
      y = 0;
      if( _myIconBut != null )
      {
         _myIconBut.myRect = new MyRectangle(x, y, w, h);
      }
      if( _myIconBut != null )
      {
         x = _myIconBut.myRight + SysConst.kMargin_X;

         _myIconBut.myToolTip = "";

         var icon_bm = new MySystemImage(indent, "iconBut_img",
            getImageFrom(indent, "img___iconWait1.bmp"),
            new MyRectangle(SysConst.kHeaderButton_W, SysConst.kHeaderButton_H));
         // The round wait image is shrunk by kIcon_Margin_WH in each dimension inside a stack of
         // full button size, which leaves a border around it.
         icon_bm.SetChildSingleNodeSize(indent, new MySize(SysConst.kHeaderButton_W- SysConst.kIcon_Margin_WH, SysConst.kHeaderButton_H- SysConst.kIcon_Margin_WH));
         icon_bm.isRound = true;
         var stack = makeViewStack(indent);
         stack.Set_fixed_Size(indent, new MySize(SysConst.kHeaderButton_W, SysConst.kHeaderButton_H));
         stack.myLoc_Y = 0;
         stack.skipCalc_XY = true;
         // On Mac and iOS the image is placed by hand at Y = -5, and skipCalc_XY stops its
         // position from being recalculated.
         if (APP.isMAC || APP.isIOS)
         {
            icon_bm.skipCalc_XY = true;
            icon_bm.myLoc_Y = -5;
         }
         stack.myVertAlign = eVertAlign.Center;
         stack.myAddChild(indent, icon_bm, false);

         _myIconBut.setMyVS(indent, stack, this);
         _myIconBut.refreshMe_BM(indent);
      }
      else
      {
         x = _myBackBut.myRight + SysConst.kMargin_X;
      }
      // Only visible header icons take up space. Each icon's width is the button width times
      // DrdKludge_Width_Multiplier, and only icons with a multiplier of 1 get their child node
      // resized to one button.
      int col = 0;
      foreach( var but in myHeaderIconList )
      {
         if( but.isVisible() )
         {
            but.myRect_noCalc = new MyRectangle(x, y, (w * but.DrdKludge_Width_Multiplier), h);

            var xxx = but.myVS;
            if (but.DrdKludge_Width_Multiplier == 1)
            {
               xxx.SetChildSingleNodeSize(indent, new MySize(w, h));
            }
            x = but.myRight;
            if (multiRow)
            {
               // col is post-incremented, so the check is true for the sixth visible icon (col
               // 0..5). The next icon then starts a new row at three button widths plus a margin,
               // one header height lower, and col restarts at 0.
               if( col++ >= 5 )
               {
                  x = (SysConst.kHeaderButton_W * 3) + SysConst.kMargin_X;
                  y += h;
                  col = 0;
               }
            }
         }
      }

      // The right-hand cluster uses square buttons of header-button height. x reserves three slots
      // counted from the header's right edge, e.g. width 800, w 40, kMargin_X 10 and
      // kButtonMargin_X 5 give 800 - (50 + 45 + 45) = 660.
      w = SysConst.kHeaderButton_H;
      h = SysConst.kHeaderButton_H;
      x = (_myHeaderPnl.myW - (w + SysConst.kMargin_X + (w + SysConst.kButtonMargin_X) + (w + SysConst.kButtonMargin_X)));
      y = (_myHeaderPnl.myH - h) / 2;

      if( this is Form_Editor && APP.hasNavigationButtons && !APP.isSmallDevice() )
         x -= APP.navButtonSize;
      // Phones move the cluster one more slot to the left.
      if( APP.isPhone )
      {
         x -= w + SysConst.kButtonMargin_X;
      }
      // Each optional button that exists takes the current slot and moves x one slot right, so the
      // forward button always lands after whichever of them are present.
      if( _myHelpBut != null )
      {
         _myHelpBut.myRect = new MyRectangle(x, y, w, h);
         x += w + SysConst.kButtonMargin_X;
      }

      if( _myToolTipBut != null )
      {
         _myToolTipBut.myRect = new MyRectangle(x, y, w, h);
         x += w + SysConst.kButtonMargin_X;
      }

      if( _myConnectedBut != null )
      {
         _myConnectedBut.myRect = new MyRectangle(x, y, w, h);
         x += w + SysConst.kButtonMargin_X;
      }
      _myForwardBut.myRect = new MyRectangle(x, y, w, h);

      if( true )
      {
         int panelW, panelH;

         // The content area is the main panel's height minus the header. The border panel's top is
         // placed at the header's bottom plus kMargin_Y, and the content panel sits inside it,
         // offset by the border width.
         panelW = _myMainPnl.myRect.W;
         panelH = _myMainPnl.myRect.H - _myHeaderPnl.myH;

         _myContentPnlBrdr.myRect = centerControl_W(indent, new MySize(panelW, panelH), _myMainPnl.mySize, _myHeaderPnl.myBot + SysConst.kMargin_Y);

         _myContentPnl.myRect = centerControl_W(indent, new MySize(panelW, panelH), _myContentPnlBrdr.mySize, SysConst.kForms_Border_W);

         #region MESSAGE BOX

         // The message panel covers everything below the header. It is centred first, and then its
         // Y is pinned to the header's bottom edge.
         MyRectangle r = centerControl(indent, new MySize(_myMainPnl.myW, _myMainPnl.myH - _myHeaderPnl.myH), _myMainPnl.myRect.ToSize());
         r.Y = _myHeaderPnl.myBot;
         _myMsgPnl.myRect = r;

         // The box width is capped by kMsgPnl_W and by the panel width less two margins; the inner
         // width also drops both borders, e.g. panel 500, cap 600, margin 20 gives 460, and a
         // border of 2 gives 456. The height is capped by kMsgPnl_H.
         int _W = Math.Min(SysConst.kMsgPnl_W, _myMsgPnl.myW - SysConst.kPanelMargin_X * 2);
         int _innerW = _W - SysConst.kForms_Border_W * 2;
         int _y = Math.Min(_myMsgPnl.myH, SysConst.kMsgPnl_H);
         _myMsgBorderPnl.myRect = centerControl_W(indent, new MySize(_W, _y), _myMsgPnl.myRect.ToSize());
         _myMsgInnerPnl.myRect = centerControl_W(indent, new MySize(_innerW, _y), _myMsgBorderPnl.myRect.ToSize(), SysConst.kForms_Border_W);


         // The icon is a square two header buttons wide, 10 below the inner panel's top. Label 1
         // is only 2 high, and labels 2 to 5 each start at the previous label's bottom.
         _myMsgIcon.myRect = centerControl_W(indent, new MySize(SysConst.kHeaderButton_W * 2, SysConst.kHeaderButton_W * 2), _myMsgInnerPnl.myRect.ToSize(), 10);
         _myMsgLbl_1.myRect = centerControl_W(indent, new MySize(_W, 2), _myMsgInnerPnl.myRect.ToSize(), _myMsgIcon.myBot + SysConst.kPanelMargin_Y);
         _myMsgLbl_2.myRect = centerControl_W(indent, new MySize(_W, SysConst.kFormLabel_H), _myMsgInnerPnl.myRect.ToSize(), _myMsgLbl_1.myBot);
         _myMsgLbl_3.myRect = centerControl_W(indent, new MySize(_W, SysConst.kFormLabel_H), _myMsgInnerPnl.myRect.ToSize(), _myMsgLbl_2.myBot);
         _myMsgLbl_4.myRect = centerControl_W(indent, new MySize(_W, SysConst.kFormLabel_H), _myMsgInnerPnl.myRect.ToSize(), _myMsgLbl_3.myBot);
         _myMsgLbl_5.myRect = centerControl_W(indent, new MySize(_W, SysConst.kFormLabel_H), _myMsgInnerPnl.myRect.ToSize(), _myMsgLbl_4.myBot);
         // Custom buttons 0 to 4 start at label 1's top at x = 0 with width 300, and each one
         // moves down by kPanelMargin_Y rather than by the label height. Custom button 5 gets its
         // colours above but no rectangle here.
         x = 0;
         y = _myMsgLbl_1.myY;
         w = 300;
         _myMsgCustomBut_0.myRect = new MyRectangle(x, y, w, SysConst.kFormLabel_H);
         y += SysConst.kPanelMargin_Y;
         _myMsgCustomBut_1.myRect = new MyRectangle(x, y, w, SysConst.kFormLabel_H);
         y += SysConst.kPanelMargin_Y;
         _myMsgCustomBut_2.myRect = new MyRectangle(x, y, w, SysConst.kFormLabel_H);
         y += SysConst.kPanelMargin_Y;
         _myMsgCustomBut_3.myRect = new MyRectangle(x, y, w, SysConst.kFormLabel_H);
         y += SysConst.kPanelMargin_Y;
         _myMsgCustomBut_4.myRect = new MyRectangle(x, y, w, SysConst.kFormLabel_H);
         y += SysConst.kPanelMargin_Y;

                  _myMsgCustomBut_0.setmyAlign(indent, eHorzAlign.Left);
                  _myMsgCustomBut_1.setmyAlign(indent, eHorzAlign.Left);
                  _myMsgCustomBut_2.setmyAlign(indent, eHorzAlign.Left);
                  _myMsgCustomBut_3.setmyAlign(indent, eHorzAlign.Left);
                  _myMsgCustomBut_4.setmyAlign(indent, eHorzAlign.Left);

                  // Only custom buttons 0 to 2 get placeholder text, a green background and the
                  // message font size.
                  _myMsgCustomBut_0.myText = "custom button 0";
                  _myMsgCustomBut_1.myText = "custom button 1";
                  _myMsgCustomBut_2.myText = "custom button 2";
                  _myMsgCustomBut_0.myBackColor = MyColors.Green;
                  _myMsgCustomBut_1.myBackColor = MyColors.Green;
                  _myMsgCustomBut_2.myBackColor = MyColors.Green;

                  _myMsgCustomBut_0.fontSize = SysConst.kMsgLabel_FontSize;
                  _myMsgCustomBut_1.fontSize = SysConst.kMsgLabel_FontSize;
                  _myMsgCustomBut_2.fontSize = SysConst.kMsgLabel_FontSize;
                  _myMsgLbl_1.fontSize = SysConst.kMsgLabel_FontSize;
                  _myMsgLbl_2.fontSize = SysConst.kMsgLabel_FontSize;
                  _myMsgLbl_3.fontSize = SysConst.kMsgLabel_FontSize;
                  _myMsgLbl_4.fontSize = SysConst.kMsgLabel_FontSize;
                  _myMsgLbl_5.fontSize = SysConst.kMsgLabel_FontSize;


         w = SysConst.kMsgMargin_X;
         int txbxW = Math.Min(SysConst.kFormTextBox_W, _myMsgInnerPnl.myW / 2 - w * 2);
         y = _myMsgLbl_5.myBot + SysConst.kMargin_Y;
         // The OK and Cancel buttons are half the normal form-button width. OK is centred in the
         // inner panel, e.g. inner 456 and w 100 give x = 178, and Cancel sits one width plus
         // kMsgMargin_X to its right, below label 5.
         w = SysConst.kFormButton_W / 2;
         h = SysConst.kFormButton_H;
         x = (_myMsgInnerPnl.myW - w) / 2;
         _myMsgOKBut.myRect = new MyRectangle(x, y, w, h);
         x += w + SysConst.kMsgMargin_X;
         // Cancel gets an icon-and-name view built from Entity.Cancel, so it shows both the icon
         // and the text.
         _myMsgCancelBut.setMyVS(indent, makeVS_Icon_NameStr(indent, Entity.Cancel, "Cancel"),
            this);
         _myMsgCancelBut.myRect = new MyRectangle(x, y, w, h);
         // The main panel and the header are shown only after every rectangle is set, and the
         // header bitmap is redrawn to pick up the new button positions.
         _myMainPnl.setVisible(indent, true);
         _myHeaderPnl.setVisible(indent, true);
         _myHeaderPnl.refreshMe_BM(indent);

                  #endregion MESSAGE BOX
               }

   }

/// <summary>
/// Fills the content area from the header's bottom (0 when there is no header) down to the main
/// panel's bottom, across the full width. The inner panel is centred in the border panel without a
/// top offset.
/// </summary>
public void reCalc_ContentPnl_Default(string indent)
      {
   if (theType == eForms.eForm_Waiting) return;
            int _Y = 0;
   if (_myHeaderPnl != null)
                  _Y = _myHeaderPnl.myBot;
            int _B = SysConst.kForms_Border_W; // border

   int _W = _myMainPnl.mySize.W, _H = _myMainPnl.mySize.H - _Y;
   _myContentPnlBrdr.myRect = centerControl_W(indent, new MySize(_W, _H), _myMainPnl.mySize, _Y);

   _myContentPnl.myRect = centerControl_W(indent, new MySize(_W, _H), _myContentPnlBrdr.mySize);
         }
   /// <summary>
   /// Shows a message on a touch button. A null button does nothing. A null msg clears the colour
   /// and text and hides the button. Otherwise the width is set when it is non-zero, and the text
   /// is centred and drawn in black on the view stack and on all its children.
   /// </summary>
   public void setTouchBehaviorMsg(string indent, MyControl_Button but, string msg = null, int width = 0)
      {
   if (but == null) return;
   if (msg == null)
      {
         but.myBackColor = null;
         but.myText = "";
         but.setVisible(indent, false);
         return;
      }

   if (width != 0)
   {
      but.set_W(width);
   }
   but.setmyAlign(indent, eHorzAlign.Center);
   but.myBackColor = null;

   but.set_Text_Icon(indent, msg);
   but.myVS.fontColor = MyColors.Black;
   but.myVS.SetChildren_FontColor(indent, MyColors.Black);

   but.setVisible(indent, true);
}
      /// <summary>
      /// A zero _W or _H keeps the border panel's current size, and a _B of -1 means the default
      /// border width. Both panels are re-placed under the header, and needCalc is cleared to mark
      /// the layout as current.
      /// </summary>
      public void reCalc_ContentPnl(string indent, int _W = 0, int _H = 0, int _B = -1, bool isPhone = false)
      {
            if (this.theType == eForms.eForm_Waiting) return;
            int _Y = 0;
            if (_W == 0) _W = _myContentPnlBrdr.myW;
            if (_H == 0) _H = _myContentPnlBrdr.myH;
            if (_B == -1) _B = SysConst.kForms_Border_W; // border
            if (_myHeaderPnl != null)  _Y = _myHeaderPnl.myBot;
            _myContentPnlBrdr.myRect = centerControl_W(indent, new MySize(_W, _H), _myMainPnl.mySize, _Y);

            _myContentPnl.myRect = centerControl_W(indent, new MySize(_W, _H), _myContentPnlBrdr.mySize);

            needCalc = false;
   }

   public void CloseMsgBox(string indent)
   {
      // The caller is logged before the waiting-form check, so the log line appears even when
      // nothing is closed.
      DPrint_whereFrom(sprintf("{0} {1}", indent, NamedPtr));
      if (theType == eForms.eForm_Waiting) return;

      // When LEAVE_MSG_ON is set, the box stays up and only a log line is written. Otherwise the
      // panel is hidden, all five labels are emptied and the content panels are shown again.
      if (!LEAVE_MSG_ON)
      {
         // The text of labels 1 and 2 is read and passed to setVisible here, before the labels are
         // cleared below.
         _myMsgPnl.setVisible(indent, false, _myMsgLbl_1.myText + " " + _myMsgLbl_2.myText);
         _myMsgLbl_5.myText = "";
         _myMsgLbl_4.myText = "";
         _myMsgLbl_3.myText = "";
         _myMsgLbl_2.myText = "";
         _myMsgLbl_1.myText = "";
         _myContentPnlBrdr.setVisible(indent, true);
         _myContentPnl.setVisible(indent, true);
      }
      else
      {
         DPrint_whereFrom(sprintf("{0} {1}  LEAVE_MSG_ON  LEAVE_MSG_ON  LEAVE_MSG_ON  LEAVE_MSG_ON  LEAVE_MSG_ON", 
            indent, NamedPtr));
      }
   }
   /// <summary>
   /// Accepts a form or a panel; any other type, or null, gives null. Returns the first visible
   /// MyMenuDialog among that control's direct children, in Controls order, or null when there is
   /// none. isVerbose is a local false, so the log lines stay off.
   /// </summary>
   public static MyMenuDialog getTopMenuDiag(string indent, object control)
   {
      bool isVerbose = false;
      MyMenuDialog dialog   = null;
      if (isVerbose)
         DPrint(sprintf("{0} Here ", indent));
      if (control == null) return dialog;
      Control c = null;
      if (control is MyFormType mFT)
      {
         c = mFT;
      }
      else if (control is MyControl_Panel mCP)
      {
         c = mCP;
      }
      if (c != null)
      {
         foreach (var l in c.Controls)
         {
            if (isVerbose)
               DPrint(sprintf("{0} Check: {1}", indent, Dynamics.NamedPtr(l)));

            if (l is MyMenuDialog x && x.isVisible())
            {
               dialog = x;
               break;
            }
         }
      }
      if (isVerbose)
         DPrint(sprintf("{0} returns {1}", indent, Dynamics.NamedPtr(dialog)));
      return dialog;
   }
   /// <summary>
   /// Moves the list selection in response to a key and scrolls so the new row is visible. The form
   /// is looked up only to check that it exists; all work is done on lv. Exceptions are caught and
   /// dumped, so a failed move never reaches the caller.
   /// </summary>
   public static void doListNavigation(string indent, eForms which, MyControl_ListView lv, APP.eToDo key, int inc_dec = 0)
   {
      bool isVerbose = true;
      try
      {
         var ff = getForm(which);
         if (ff == null || lv == null)
         {
            DPrint(sprintf("{0} {1}   form not found or list null", indent, which));
            return;
         }

         // A negative List_SelectedRow, meaning nothing is selected, is treated as row 0.
         int selectedRow = 0;
         if (lv.List_SelectedRow >= 0)
         {
            selectedRow = lv.List_SelectedRow;
         }


         MyControl_BitMap bm = lv.getMyBM_Child();
         MyView_Stk vs = bm?.getMyVS();

         // Up and PgUp step by -1 and -10, Down and PgDn by +1 and +10, but only when the row is
         // not already at that end. Any other key keeps the caller's inc_dec, so a caller can pass
         // an explicit step.
         switch (key)
         {
            case APP.eToDo.eButton_Up:
               if (selectedRow > 0)
                  inc_dec = -1; break;
            case APP.eToDo.eButton_PgUp:
               if (selectedRow > 0)
                  inc_dec = -10; break;
            case APP.eToDo.eButton_Down:
               if (selectedRow < vs.Count - 1)
                  inc_dec = 1; break;
            case APP.eToDo.eButton_PgDn:
               if (selectedRow < vs.Count - 1)
                  inc_dec = 10; break;
         }

         if (inc_dec != 0)
         {
            // The step is clamped to the list, e.g. row 3 with PgUp gives -7 and then 0, and row
            // 95 of 100 with PgDn gives 105 and then 99.
            var newNdx = selectedRow + (inc_dec);
            if (inc_dec > 0) newNdx = Math.Min(newNdx, vs.Count - 1);
            else newNdx = Math.Max(newNdx, 0);
            var selectedSingleRow = getRowStkAt(newNdx, lv);

            if (selectedSingleRow != null)
            {
               lv.clearSelection(indent);
               lv.setList_SelectedRow( indent, newNdx );
            }

            // Row positions are computed as index times the new row's height, which treats all
            // rows as equally high.
            int targetRow_topY = newNdx * selectedSingleRow.myH;
            int targetRow_botY = targetRow_topY + selectedSingleRow.myH;

            if (isVerbose) DPrint_Output(sprintf("{0}bm.myH: {1}  ", indent, bm.myH));
            if (isVerbose) DPrint_Output(sprintf("{0}vs.myH: {1}  ", indent, vs.myH));
            if (isVerbose) DPrint_Output(sprintf("{0}vs scrollby {1}  ", indent, vs.myScrollBy));

            var deltaY = vs.myH - bm.myH;
            if (isVerbose) DPrint_Output(sprintf("{0}deltaY: {1}  ", indent, deltaY));

            // myScrollBy is zero or negative when scrolled down, so the visible band runs from
            // -myScrollBy to that value plus the bitmap height.
            var visibleRange_HeightTop = -vs.myScrollBy;
            var visibleRange_HeightBottom = bm.myH + visibleRange_HeightTop;

            if (isVerbose) DPrint_Output(sprintf("{0}visible_top   : {1}  ", indent, visibleRange_HeightTop));
            if (isVerbose) DPrint_Output(sprintf("{0}visible_bottom: {1}  ", indent, visibleRange_HeightBottom));

            if (isVerbose) DPrint_Output(sprintf("{0}newSelectedRow {1}   newIdx: {2}    row_top: {3}", indent, selectedSingleRow.namedPtr, newNdx, targetRow_topY));
            if (isVerbose) DPrint_Output(sprintf("{0}newSelectedRow {1}   newIdx: {2}    row_bot: {3}", indent, selectedSingleRow.namedPtr, newNdx, targetRow_botY));




            if (targetRow_topY >= visibleRange_HeightTop && targetRow_botY <= visibleRange_HeightBottom)
            {
               if (isVerbose) DPrint_Output(sprintf("{0}already visible, no scrolling needed", indent));
            }
            else if (targetRow_topY < visibleRange_HeightTop)   // above visible range, scroll up by below amt
            {
               // For a row above the band, the stack is scrolled so the row's top sits at the
               // band's top, but only while the list is scrolled away from the top.
               if (vs.myScrollBy < 0)
               {
                  if (isVerbose) DPrint_Output(sprintf("{0}vs scrollby {1}  ", indent, vs.myScrollBy));
                  vs.setScrollBy(indent, -targetRow_topY);
               }
            }
            else
            {
               if (isVerbose) DPrint_Output(sprintf("{0}vs scrollby {1}  ", indent, vs.myScrollBy));
               // For a row below the band, this reduces to bm.myH - targetRow_botY, e.g. height
               // 200 and row 12 of height 20 (bottom 260) give -60, so rows 60..260 become
               // visible.
               var needScrollBy = vs.myScrollBy;
               needScrollBy = needScrollBy + (bm.myH - vs.myScrollBy - targetRow_botY);
               vs.setScrollBy(indent, needScrollBy);
            }


            lv.refreshMe_BM(indent);

            lv?.refresh_list(indent);
         }
      }
      catch (Exception e)
      {
         Global.DumpException(e);
      }
   }
   /// <summary>
   /// Returns null when the list, its bitmap child or its view stack is null. The explicit cast
   /// throws if the child at idx is not a MyRowStk.
   /// </summary>
   public static MyRowStk getRowStkAt(int idx, MyControl_ListView lv)
   {
      var vs = lv?.getMyBM_Child()?.getMyVS();
      return (MyRowStk)vs?.ChildAt(idx);
   }
   /// <summary>
   /// Resolves the form from the enum and forwards the wheel delta to that form's own
   /// doScrollWheel; an unknown form is only logged.
   /// </summary>
   public static void doScrollWheel(string indent, eForms which, int delta)
   {
      var ff = getForm(which);
      if (ff == null)
      {
         DPrint(sprintf("{0} {1}   form not found", indent, which));
         return;
      }
      ff.doScrollWheel(indent, delta);
   }
   /// <summary>
   /// Built from the Name getter, so it includes the form number, e.g. "Form_Editor" with form 2
   /// becomes "fEditor__2". Replace changes every "Form_" in the name.
   /// </summary>
   public void       setNamedPtr() { ___NamedPtr = Name.Replace("Form_", "f"); }
                                   #pragma warning disable CS0108 
   /// <summary>
   /// Hides the inherited Control.Name (hence the suppressed warning). The getter adds "__" and the
   /// form number to the stored name, so reading it back never returns exactly the value that was
   /// set.
   /// </summary>
   public string   Name
                   {
                     get
                     {
                        return ___Name + "__" + myFormNum.ToString();
                     }
                     set
                     {
                        ___Name = value;
                     }
         }

   /// <summary>
   /// Uses the stored pointer name when APP.isValid accepts it. Otherwise it builds one from Name,
   /// the form number again and the hash code, e.g. "Form_Editor__2__2___12345".
   /// </summary>
   public string   NamedPtr
                   {
                     get
                     {
                        if (APP.isValid(___NamedPtr)) return ___NamedPtr;
                        else return Name + "__" + myFormNum.ToString() + "___" + this.GetHashCode();
                     }
                   }
   public void setupLayout()
   {
         }








   /// <summary>
   /// Every assignment is logged together with the form name and the new value.
   /// </summary>
   public object myPanelDialog
   {
      get
      {
         return __myPanelDialog;
      }
      set
      {
         DPrint_whereFrom(sprintf("this: {0}   setting: {1}", Name, value));
         __myPanelDialog = value;
      }
   }
         #pragma warning restore CS0108
   /// <summary>
   /// Created on first access with false as its value, so isOpen can be read before setisOpen is
   /// ever called.
   /// </summary>
   private get_set<bool> ___isOpen
                   { 
                     get
                     {
                        if (this___isOpen == null)
                           this___isOpen       = new get_set<bool>(false); 
                        return this___isOpen;
                     }
                   }
   public bool isOpen { get { return ___isOpen.get; } }
   /// <summary>
   /// Stores the flag through set_w_this and then sets both Visible and Enabled to match it; it
   /// returns set_w_this's result.
   /// </summary>
   public bool setisOpen(string indent, bool t)
   {
      var rvalue = ___isOpen.set_w_this(indent, t, this);
      if (t)
      {
         this.Visible = true;
         this.Enabled = true;
      }
      else
      {
         this.Visible = false;
         this.Enabled = false;
      }
      return rvalue;
   }

      #pragma warning disable CS0108
   /// <summary>
   /// Declared without override, so it is only reached through a MyFormType-typed reference, not
   /// through object or Control.
   /// </summary>
   public string ToString() { return sprintf("{0} theType: {1}       name: {2}", Name, theType, Name); }
   #pragma warning restore CS0108

         /// <summary>
         /// Builds a round header-sized icon stack. A picture takes priority over icon_ent. With
         /// neither, or when makeStackforIcon returns null, the result is null. For an entity icon,
         /// the first child is made round with backColor, and every child gets fontColor and the
         /// header-button size.
         /// </summary>
         public static MyStack getUserIcon_Stk(string indent,
            string named_str, ML.EntityPair icon_ent, 
            object picture,
            MyColor backColor, MyColor fontColor)
         {
            MyStack myStack = null;
            if (picture != null)
            {
               myStack = new MySystemImage(indent,
                  named_str,
                  picture,
                  new MyRectangle(SysConst.kHeaderButton_W, SysConst.kHeaderButton_H));
               myStack.isRound = true;
            }
            else if (icon_ent != null)
            {
               var key_text = icon_ent as ML.EntityPair;
               myStack = makeStackforIcon(indent,
                  key_text);

               if (myStack == null)
                  return null;
               myStack.isRound = true;

               myStack.ChildFirst().isRound  = true;
               myStack.ChildFirst()._myBackgroundColor = backColor;

               myStack.SetChildren_FontColor(indent, fontColor);
               myStack.SetChildSingleNodeSize(indent, new MySize(SysConst.kHeaderButton_W, SysConst.kHeaderButton_H));
            }
            return myStack;
         }
      }
   }
}
