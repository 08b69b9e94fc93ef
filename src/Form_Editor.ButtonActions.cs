/*
 * Implements the editor's button actions as static handlers. They delete selections, switch
 * between degree and radian mode, queue escape and delete as to-do items, save, open the colour
 * and shape pickers on the top form, and run undo or redo on the current page. Most editing paths
 * end with APP.DoAutoSave_Local. The colour and shape handlers share one preamble: turn messages
 * off on all forms, find the top form, and stop with a message box if the button is disabled.
 * Click_Handler turns a form-prefixed method-name string into the matching BT_Clk__ or PN_Clk__
 * call, and the floating-comment toggle either shows or hides an existing comment or builds a new
 * one on the topmost page.
 */
using DebugStuff;

using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Windows;
using static FenvaTra.MyForms;
using static DebugStuff.Global;
using System.IO.Ports;
using static System.Net.Mime.MediaTypeNames;
using System.Security.Policy;
using Microsoft.Win32;
using System.Windows.Forms;

namespace FenvaTra {
  public partial class MyForms {
    //
    public partial class Form_Editor : MyFormType {
      //
      public static void Button_DelDelSel(string indent) {
        // Dumps the user space for debugging and calls DeleteKey with 1. It then lays out the
        // selected row's view stack before refreshing that row, so the refresh runs after sizes
        // are recalculated, and autosaves last.
        DebugStuff.MyDebug.DPrint("{0}", false, indent);             // DEBUG_DEBUG
        APP.UserSpace_VS?.DumpAll(indent + "Delete deleted: ", 0, true);
        DeleteKey(indent, 1);
        // The null-conditional means that with no selected row only the layout step is skipped;
        // the refresh and autosave still run.
        APP.Selected_EqRow?.Get_myView_Stk(false).CalcSizeLayout(indent, eDebug.Turn_Off, false, false, false);
        APP.RefreshMe(indent, APP.Selected_EqRow);
        APP.DoAutoSave_Local(indent);
      }

      /// <summary>
      /// mb must not be null, because DumpAll is called on it without a check before doDeletions
      /// does the work and the result is autosaved.
      /// </summary>
      public static void doDelSel(string indent, MyBase mb) {
        DebugStuff.MyDebug.DPrint("{0}", false, indent);             // DEBUG_DEBUG
        mb.DumpAll(indent + "Before mark deleted: ", 0, true);
        doDeletions(indent, mb);
        APP.DoAutoSave_Local(indent);
      }
      //
      public static void Button_Escape(string indent) {
        // Escape is not acted on here; it is added as an eButton_Escape to-do together with the
        // currently selected cell.
        DebugStuff.MyDebug.DPrint_whereFrom("{0}", false, indent);
        APP.addMyToDo(indent, APP.eToDo.eButton_Escape, 
        APP.Selected_Cell);
      }
      public static void Button_Degree(string indent) {
        DebugStuff.MyDebug.DPrint_whereFrom("{0}", false, indent);
        //
        assumeDegrees = !assumeDegrees;
        if (assumeDegrees) {
          _myDegBut.set_Text_Icon(indent, null, Entity.Deg_But, null, null, null, null, null);
        } else {
          _myDegBut.set_Text_Icon(indent, null, Entity.Rad_But, null, null, null, null, null);
        }
      }
      public static void Button_Del(string indent) {          // sets up to do an internal todo
        DebugStuff.MyDebug.DPrint("{0}", false, indent);             // DEBUG_DEBUG
        // On Mac and iOS the Delete button queues a backspace to-do; on every other platform it
        // queues a forward delete.
        if (APP.isMAC || APP.isIOS) {                      // "backspace on MAC" gets handled here
          APP.addMyToDo(indent, APP.eToDo.eButton_BackSpace);
        } else {
          APP.addMyToDo(indent, APP.eToDo.eButton_Delete);
        }
      }
      //
      public static void Button_Save(string indent) {
        // Saving reuses the same local autosave that the edit handlers call after each change.
        DebugStuff.MyDebug.DPrint_eyeCatcher("{0}here  save the page", indent);
        //
        APP.DoAutoSave_Local(indent);
      }
      //
      public static void Button_Pdf(string indent) {          // a menu button
        // If getTopInstance returns null, the null-conditional skips the PDF action and only the
        // message switch-off takes effect.
        MyForms.TurnMsgs_Off_allForms(indent);
        MyFormType TopForm = MyForms.getTopInstance(indent);
        TopForm?.doMenuPDFBut(indent);
      }
      //
      public static void Button_RowColors(string indent) {          // a menu button
        MyForms.TurnMsgs_Off_allForms(indent);
        MyFormType TopForm = MyForms.getTopInstance(indent);
        //
        if (MyForms.checkButtonDisabled(indent, _myRowColorsBut)) {
          APP.SendMsgBox_OK(indent, "File modification disabled.", "Do not have edit access");
          return;
        }
        //
        APP.ColorFontLocked = false;
        APP.ColorCellLocked = false;
        TopForm?.doRowColorsBut(indent);                      // get the color from the user
      }
      //
      public static void Button_CellColors(string indent) {          // a menu button
        MyForms.TurnMsgs_Off_allForms(indent);
        MyFormType TopForm = MyForms.getTopInstance(indent);
        //
        if (MyForms.checkButtonDisabled(indent, _myCellColorsBut)) {
          APP.SendMsgBox_OK(indent, "File modification disabled.", "Do not have edit access");
          return;
        }
        //
        APP.ColorFontLocked = false;
        APP.ColorCellLocked = false;
        TopForm?.doCellColorsBut(indent);                      // get the color from the user
      }
      //
      public static void Button_FontColors(string indent) {          // a menu button
        MyForms.TurnMsgs_Off_allForms(indent);
        MyFormType TopForm = MyForms.getTopInstance(indent);
        //
        if (MyForms.checkButtonDisabled(indent, _myFontColorsBut)) {
          APP.SendMsgBox_OK(indent, "File modification disabled.", "Do not have edit access");
          return;
        }
        //
        APP.ColorFontLocked = false;
        APP.ColorCellLocked = false;
        TopForm?.doFontColorsBut(indent);                      // get the color from the user
      }
      //
      public static void Button_NoteShapes(string indent) {          // a menu button
        MyForms.TurnMsgs_Off_allForms(indent);
        MyFormType TopForm = MyForms.getTopInstance(indent);
        //
        if (MyForms.checkButtonDisabled(indent, _myShapesBut)) {
          APP.SendMsgBox_OK(indent, "File modification disabled.", "Do not have edit access");
          return;
        }
        //
        TopForm?.doNoteShapesBut(indent);
        //
      }
      //
      public static void Button_Undo(string indent) {
        DebugStuff.MyDebug.DPrint("{0}here ", false, indent);             // DEBUG_DEBUG
        //
        if (!CheckHavePermission(indent)) { return; }
        //
        APP.Clr_AllClipBoards_xml(indent, true);
        // The page is taken from the topmost page dialog's current page, falling back to
        // APP.getTopmostMyPage. If there is no page dialog at all, nothing is undone even when a
        // topmost page exists.
        MyPageDiag myPageDiag = MyForms.Form_Picker.getTopmostPageDiag(indent);
        if (myPageDiag != null) {
          MyPage myPage = myPageDiag.getCurrentPage(indent);
          DebugStuff.MyDebug.DPrint("{0}CurrentPage: {1}", false, indent, myPage?.namedPtr);      // DEBUG_DEBUG
          if (myPage == null) {
            myPage = APP.getTopmostMyPage();
          }
          //
          if (myPage != null) {
            // With Debug_Undo on, this prints the panel's current index and each page with its
            // position; for example, three pages print Panel[0], Panel[1] and Panel[2].
            if (APP.Debug_Undo) {
              DebugStuff.MyDebug.DPrint_whereFrom("{0} {1}  ", false, indent, myPage.namedPtr);
              MyPageDiag panel = myPage.Get_myPageDiag(false);
              DebugStuff.MyDebug.DPrint(Global.sprintf("{0}Panel current Page {1}", indent, panel.curPageIdx));
              int pageIdx = 0;
              foreach (MyPage page in panel._myPageList) {
                DebugStuff.MyDebug.DPrint(Global.sprintf("{0}Panel[{1}]:   {2}  ", indent, pageIdx, page.namedPtr));
                pageIdx++;
              }
              myPage.DumpAll(indent + "Doing Undo: ", 0, true);
            }
            DebugStuff.MyDebug.DPrint("{0}here have page: {1}", false, indent, myPage.namedPtr);            // DEBUG_DEBUG
            // Autosave follows only a completed undo attempt on a found page, so the saved state
            // reflects the undone page.
            myPage?.UndoXml_doUndo_fmBut(indent);
            //
            APP.DoAutoSave_Local(indent);
          }
        }
      }
      //
      //
      public static void Button_Redo(string indent) {
        DebugStuff.MyDebug.DPrint("{0}here ", false, indent);             // DEBUG_DEBUG
        //
        if (!CheckHavePermission(indent)) { return; }
        APP.Clr_AllClipBoards_xml(indent, true);

        MyPageDiag myPageDiag = MyForms.Form_Picker.getTopmostPageDiag(indent);
        if (myPageDiag != null) {
          MyPage myPage = myPageDiag.getCurrentPage(indent);
          if (myPage == null) {
            myPage = APP.getTopmostMyPage();
          }
          if (myPage != null) {
            myPage?.UndoXml_List_Redo(indent);
            //
            APP.DoAutoSave_Local(indent);
          }
        }
      }
      //
      public void BT_Clk__floatCmtOnOffBut(string indent) {
        // The flag is flipped before the page lookup, so it changes even when no page is open and
        // nothing is shown or hidden.
        floatCmtVisible = !floatCmtVisible;
        //
        MyPage myPage = APP.getTopmostMyPage();
        if(myPage != null) {
          //
          MyFloatCmt floatCmt = myPage.GetChild_myFloatCmt();
          if(floatCmt != null) {
            if (floatCmtVisible) {
              // Showing restores the rectangle saved by PushRect. Hiding saves the rectangle and
              // then parks the comment at X = -1000, and PopRect can restore the saved position
              // later.
              floatCmt.PopRect(indent);
            } else {
              floatCmt.PushRect(indent);
              floatCmt.myLoc_X = -1000;
            }
          } else {
            MyAttrs myAttrs = new MyAttrs(null);
            myAttrs.my_widthp = -1;
            myAttrs.justify = eHorzAlign.Left;

            // With no existing floating comment, a new one is built from XML holding a single
            // blank item, placed at (20, 40) with the default floating-comment width and height,
            // and left aligned.
            floatCmt = (MyFloatCmt)ML.MakeFromXml(indent, 
              ML.my_flt_cmt(ML.mi(" ", ""), ""));
            floatCmt.myRect = new MyRectangle(20, 40, SysConst.kDef_FloatCmt_W, SysConst.kDef_FloatCmt_H);
            floatCmt.myHorzAlign = eHorzAlign.Left;

            floatCmt._myXmlElement = "my_flt_cmt";
            // Uses the cell margin and inner margin defaults.
            floatCmt.myMargins = new MySize(SysConst.kDef_Mrg_Cell_X, SysConst.kDef_Mrg_Cell_Y);
            floatCmt.myInnerMargins = new MySize(SysConst.kDef_MrgInner_Cell_X, SysConst.kDef_MrgInner_Cell_Y);

            floatCmt.setIsLeaveEmptyBox();
            // The maximum size is fixed to the default floating-comment width with a height of 0,
            // and skipCalc_XY is set on the new comment.
            floatCmt.Set_fixed_MaxSize(indent, new MySize(SysConst.kDef_FloatCmt_W,0));
            floatCmt.skipCalc_XY = true;
            floatCmt.setBorderType(eBorderType.All, eBorderType.none, eBorderType.none, eBorderType.none);

            // The comment is added to the page before the view stack is laid out, so the layout
            // pass includes it.
            myPage.myAddChild(indent, floatCmt);
            myPage?.Get_myView_Stk(false)?.CalcSizeLayout(indent, eDebug.Turn_Off, false, false, false);            // needed to locate somewhere
          }

        }

        // Runs on every path, including when no page is open, so the user space is always redrawn
        // after the toggle.
        APP.RefreshMe(indent, APP.UserSpace_VS);
      }

    //
    // ------------------------------------ Button & PN Clicks ------------------------------------
    //
      public override bool Click_Handler(string indent, string method_str) {
        // Returns true when method_str matches a case and false for any unknown name. Keys are the
        // form name plus the handler name, with some exceptions: forwardBut goes to
        // doForwardButton, zoomReset goes to BT_Clk__zoomResetBut, and replRedLineBut goes to
        // BT_Clk__ReplRedLineBut.
        bool rtn = true;

        DebugStuff.MyDebug.DPrint("{0} method_str:  {1}  ", false, indent, method_str);             // DEBUG_DEBUG
        switch (method_str) {
          case "Form_Editor_BT_Clk__backBut"       : BT_Clk__backBut(indent); break;
          case "Form_Editor_BT_Clk__forwardBut"    : doForwardButton(indent); break;
          case "Form_Editor_BT_Clk__contactsBut"   : BT_Clk__contactsBut(indent); break;
          case "Form_Editor_BT_Clk__pdfBut"        : BT_Clk__pdfBut(indent); break;
          case "Form_Editor_BT_Clk__cameraBut"     : BT_Clk__cameraBut(indent); break;
          case "Form_Editor_BT_Clk__connectedBut"  : BT_Clk__connectedBut(indent); break;
          case "Form_Editor_BT_Clk__deleteBut"     : BT_Clk__deleteBut(indent); break;
          case "Form_Editor_BT_Clk__opMenuBut"     : BT_Clk__opMenuBut(indent); break;
          case "Form_Editor_BT_Clk__hideLinesBut"  : BT_Clk__hideLinesBut(indent); break;
          case "Form_Editor_BT_Clk__matrixBut"     : BT_Clk__matrixBut(indent); break;
          case "Form_Editor_BT_Clk__duplicateBut"  : BT_Clk__duplicateBut(indent); break;
          case "Form_Editor_BT_Clk__replRedLineBut": BT_Clk__ReplRedLineBut(indent); break;
          case "Form_Editor_BT_Clk__escapeBut"     : BT_Clk__escapeBut(indent); break;
          case "Form_Editor_BT_Clk__delBut"        : BT_Clk__delBut(indent); break;
          case "Form_Editor_BT_Clk__degBut"        : BT_Clk__degBut(indent); break;
          case "Form_Editor_BT_Clk__hamburgerBut"  : BT_Clk__hamburgerBut(indent); break;
          case "Form_Editor_BT_Clk__homeBut"       : BT_Clk__homeBut(indent); break;
          case "Form_Editor_BT_Clk__keyboardBut"   : BT_Clk__keyboardBut(indent); break;
          case "Form_Editor_BT_Clk__shiftBut"      : BT_Clk__shiftBut(indent); break;
          case "Form_Editor_BT_Clk__openPickerBut" : BT_Clk__openPickerBut(indent); break;
          case "Form_Editor_BT_Clk__redoBut"       : BT_Clk__redoBut(indent); break;
          case "Form_Editor_BT_Clk__saveBut"       : BT_Clk__saveBut(indent); break;
          case "Form_Editor_BT_Clk__scrollVertBut" : BT_Clk__scrollVertBut(indent); break;
          case "Form_Editor_BT_Clk__scrollHorzBut" : BT_Clk__scrollHorzBut(indent); break;
          case "Form_Editor_BT_Clk__undoBut"       : BT_Clk__undoBut(indent); break;
          case "Form_Editor_BT_Clk__zoomInBut"     : BT_Clk__zoomInBut(indent); break;
          case "Form_Editor_BT_Clk__zoomOutBut"    : BT_Clk__zoomOutBut(indent); break;
          case "Form_Editor_BT_Clk__zoomReset"     : BT_Clk__zoomResetBut(indent); break;
          case "Form_Editor_BT_Clk__secRowIncBut"  : BT_Clk__secRowIncBut(indent); break;
          case "Form_Editor_BT_Clk__secRowDecBut"  : BT_Clk__secRowDecBut(indent); break;
          case "Form_Editor_BT_Clk__mouseBut"      : BT_Clk__mouseBut(indent); break;
          case "Form_Editor_BT_Clk__helpBut"       : BT_Clk__helpBut(indent); break;
          case "Form_Editor_PN_Clk__contentPnl"    : PN_Clk__contentPnl(indent); break;
          case "Form_Editor_PN_Clk__headerPnl"     : PN_Clk__headerPnl(indent); break;
          case "Form_Editor_PN_Clk__iconPanel"     : PN_Clk__iconPanel(indent); break;
          case "Form_Editor_PN_Clk__keyboardPnl"   : PN_Clk__keyboardPnl(indent); break;
          case "Form_Editor_PN_Clk__mainPnl"       : PN_Clk__mainPnl(indent); break;
          default                                  : rtn = false; break;
        }
        return rtn;
      }



      /// <summary>
      /// Returns false after showing a "No page open" message box when no topmost page exists, and
      /// true otherwise, so features that need a page can check first.
      /// </summary>
      public static bool pageCk(string indent) {
        MyPage myPage = APP.getTopmostMyPage();
        if (myPage == null) {
          APP.SendMsgBox_OK(indent, "No page open", "Must have an active page", "for this feature");
          return false;
        }
        return true;
      }



    }
  }
}
