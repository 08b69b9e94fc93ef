using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using static TMA_Cloud.CloudML;
using System.Drawing.Drawing2D;

#if IOS_FORMS_GRAPHICS
#elif ANDROID_FORMS_GRAPHICS
#else
using System.Drawing.Text;
#endif

using static DebugStuff.Global;
using PdfSharp.Pdf.Filters;
using System.IO;
using System.Threading;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;
using System.Reflection.Emit;

namespace FenvaTra
{
    public static partial class APP
    {
        private static int BackgroundInit_State = 0;
        public static MyBase SelectionRect_SavedStartRow = null;

        static public bool HandleToDoTasks(string indent)
        {
            bool result = false;
            if (ToDoSync_FIFO.Count == 0)
            {                
                return result;
            }

            bool doPrint = true;
            doPrint = false;

            MyToDo myToDo = ToDoSync_FIFO.Dequeue();
            indent = myToDo._myIndent;
            indent = myToDo.namedPtr + "[" + ToDoSync_FIFO.Count.ToString() + "]" + ": ";

            if (doPrint
                && myToDo._myToDo != APP.eToDo.eBM_mouse)
            {
                if (myToDo._myToDo != APP.eToDo.eDoNothing)
                {
                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}Process "
                        + "HandleToDoTasks "
                        +"=======  {1} ===============================================================================",
                        indent, myToDo.ToString()), false, "HandleToDoTasks", "C:\\Users\\devuser\\TMA\\__nTrunk__\\Shared\\zCore\\CoreLayout\\APP_Select.cs", 2363, false);
                }
            }

            //some tasks only get done if we're connected, signed in, have files, etc.
            if (myToDo._myToDo != APP.eToDo.eDoNothing) result = true;
            try
            {
                switch (myToDo._myToDo)
                {
                    case eToDo.ePickAppendFile:
                    case eToDo.eSetButton_Connected:
                    case eToDo.eOpenFile:
                    case eToDo.eSwipeHistory:
                    case eToDo.eSwipeNotice:
                    case eToDo.eUpdateFilesAfterPing:
                    case eToDo.eOnFormOpen:     
                    case eToDo.eFS_NewFile:
                    case eToDo.eFS_SaveAs:
                    case eToDo.eFS_MatrixRxC:
                    case eToDo.eFS_Rename:
                    case eToDo.eFS_CopyFileOrDir:
                    case eToDo.eFS_OpenFile:
                    case eToDo.eFS_Delete:
                    case eToDo.eFS_PasteFile:
                    case eToDo.eFS_Restore:
                    case eToDo.eFS_EmptyTrash:
                    case eToDo.eFS_Trash:
                    case eToDo.eFS_Export:
                    case eToDo.eFS_Import:
                    case eToDo.eDBA_UndeleteFiles:
                    case eToDo.eDBA_GetUsers:
                    case eToDo.eDBA_GetUserFiles:
                    case eToDo.eDBA_GetUsersOrgs:
                        {
                            if (!MyCntx.isSignedIn())
                            {
                                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}Not signed in: ", indent), false, "HandleToDoTasks", "C:\\Users\\devuser\\TMA\\__nTrunk__\\Shared\\zCore\\CoreLayout\\APP_Select.cs", 2414, false);
                                return result;
                            }
                            break;
                        }
                }

                switch (myToDo._myToDo)
                {
                    case eToDo.eRedrawRow:
                        MyBitmapCache.ClearGraphicsBM(indent, myToDo._myRow); //eq row, cmt row or picture row only
                        DebugStuff.MyDebug.DoAssert((myToDo._myRow != null), "Must have valid eqRow, eqRowCmt or eqRowDrw here, got: " + myToDo._myRow?.namedPtr, "HandleToDoTasks", "C:\\Users\\devuser\\TMA\\__nTrunk__\\Shared\\zCore\\CoreLayout\\APP_Select.cs", 2424);
                        RefreshMe(indent, myToDo._myRow);
                        return result;

                    case eToDo.eCurrentKeyHighlightOff:
                        Key_HighLight_TurnOff(indent);
                        return result;

                    case eToDo.eRefreshMB:
                        RefreshMe(indent, myToDo._myBase);
                        return result;

                    //this moved here because return to program after file opens and close menu is under the mouse. Adding this causes no errors.
                    //right or center button up
                    case eToDo.eMouseBackBut:
                        MyForms.doBackButton(indent, myToDo._myForm);
                        return result;
                }

                switch (myToDo._myToDo)
                {
                    case eToDo.eDoNothing:
                    case eToDo.ePickAppendFile:
                        break;

                    case eToDo.eSendBugReport:              //was eDoBugButton:
                        MyForms.Form_BugReport.doSendReport("", "");
                        break;

                    case eToDo.eDoNothing_1sec:
                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}sleep for 1 sec", indent), false, "HandleToDoTasks", "C:\\Users\\devuser\\TMA\\__nTrunk__\\Shared\\zCore\\CoreLayout\\APP_Select.cs", 2469, false);
                        System.Threading.Thread.Sleep(1000);
                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}After sleep", indent), false, "HandleToDoTasks", "C:\\Users\\devuser\\TMA\\__nTrunk__\\Shared\\zCore\\CoreLayout\\APP_Select.cs", 2471, false);
                        break;

                    case eToDo.eTouchTT_Row:
                        MyOp.onClk_eq_row(indent, DD__TT_OpMenu.getRowStk_for(indent, MyOp.eOp.Equation_row), DD__TT_OpMenu);
                        break;

                    case eToDo.eDoSplashScreen:
                        DoSplashScreenOnce = false;
                        result = true;
                        break;

                    case eToDo.eMakePDF:
                        MyPage._getPdfFromCloud(indent, myToDo._myString, (MyPage)myToDo._myBase, myToDo._myString_1);
                        break;

                    case eToDo.eFileDrop:
                        MyFileSystem.myFS_DoFileDrop(indent, myToDo._myStrList);
                        break;

                    case eToDo.eButton_Up:
                    case eToDo.eButton_Down:
                    case eToDo.eButton_Left:
                    case eToDo.eButton_Right:
                    case eToDo.eButton_Space:
                        {
                            if (!isCheckTopForMenu(indent, out MyForms.MyFormType mf))
                            {
                                mf.ProcessKey(indent, myToDo);
                            }
                            else
                            {
                                //Menu key pressed - to avoid conflict both control & menu get the keys.                                
                                if (!menuControl(indent, myToDo._myToDo))
                                {
                                    if (mf != null) mf.ProcessKey(indent, myToDo);
                                }
                            }
                            break;
                        }

                    case eToDo.eButton_Tab_Shifted:
                    case eToDo.eButton_PgUp:
                    case eToDo.eButton_PgDn:
                    case eToDo.eButton_Tab:
                    case eToDo.eButton_Ctrl_Plus:
                    case eToDo.eButton_Ctrl_Minus:
                    case eToDo.eButton_Slash:
                    case eToDo.eButton_Ctrl_Shift_S:
                    case eToDo.eButton_Ctrl_A:
                    case eToDo.eButton_Ctrl_C:
                    case eToDo.eButton_Ctrl_S:
                    case eToDo.eButton_Ctrl_V:
                    case eToDo.eButton_Ctrl_X:
                    case eToDo.eButton_Ctrl_Y:
                    case eToDo.eButton_Ctrl_Z:
                    case eToDo.eButton_Ctrl_P:
                        {
                            if (!isCheckTopForMenu(indent, out MyForms.MyFormType mf))
                            {
                                mf.ProcessKey(indent, myToDo);
                            }
                            break;
                        }

                    case eToDo.eButton_Escape:
                        if (!isCheckTopForMenu(indent, out MyForms.MyFormType mfe))
                        {
                            if (mfe != null)
                            {
                                mfe.Nav_reset(indent); ;
                                mfe.ProcessKey(indent, myToDo);
                                if (!closeDialogsOnEscape("esc: "))
                                {
                                    MyPage mpa = getTopmostMyPage();
                                    if (mpa != null)
                                    {
                                        mpa.clearSelections(indent);
                                    }
                                }
                                mfe.refreshMe(indent);
                            }
                        }
                        AllMenus_Off(indent);
                        break;

                    case eToDo.eButton_Enter:
                        {
                            
                            if (isCheckTopForMenu(indent, out MyForms.MyFormType mf))
                            {
                                if (menuControl(indent, myToDo._myToDo)) break;
                                if (mf != null) mf.ProcessKey(indent, myToDo);
                                break;
                            }

                            if (mf != null                                                  //need to always go to some form - but we may have only entered the keys for the first form
                                && mf._myMsgPnl != null                                     //we have a panel
                                && mf._myMsgPnl.isVisible()                                 //we have a panel and enter is hit we simulate OK buttont
                                )
                            {
                                if (mf._myMsgOKBut_func != null)
                                {
                                    mf._myMsgOKBut_func(indent);
                                }

                                mf.TurnMsg_Off(indent);
                            }
                            else
                            {
                                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}  enter key", indent, mf?.NamedPtr), false, "HandleToDoTasks", "C:\\Users\\devuser\\TMA\\__nTrunk__\\Shared\\zCore\\CoreLayout\\APP_Select.cs", 2618, false);
                                if (mf != null)
                                {
                                    mf.ProcessKey(indent, myToDo);
                                }
                            }

                            break;
                        }
                    case eToDo.eButton_Delete:
                        if (!isCheckTopForMenu(indent, out MyForms.MyFormType mfi))
                        {
                            if (mfi != null) mfi.ProcessKey(indent, myToDo);
                        }
                        break;

                    case eToDo.eButton_Connect_Start:
                        MyForms.Form_Signin.Connect(indent);
                        break;

                    case eToDo.eButton_Connect_verify:
                        MyForms.Form_Signin.Connect_sync_1(indent);
                        break;

                    case eToDo.eButton_Connect:
                        MyForms.Form_Signin.Connect_sync(indent);
                        break;

                    case eToDo.eGoTo_TMA_Web:
                        GoToWebLink(indent, "http://www.product-home.example");
                        break;

                    case eToDo.eCloseForm:
                        MyForms.CloseForm(indent, myToDo._myFormType);
                        break;

                    case eToDo.eCanEditBut:
                        {
                            string gName = myToDo._myString;
                            MyGroup grp = (MyGroup)myToDo._myObject;
                            bool b1 = myToDo._myB;
                            MyRowStk rowTTL = null;
                            if (myToDo._myBase is MyRowStk) rowTTL = myToDo._myBase as MyRowStk;
                            DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}eToDo.eCanEditBut:  {1}   canEdit: {2}", indent, gName, b1), false, "HandleToDoTasks", "C:\\Users\\devuser\\TMA\\__nTrunk__\\Shared\\zCore\\CoreLayout\\APP_Select.cs", 3177, false);
                            MyGroupContact grp_GC = new MyGroupContact(grp.id, gName, 0, "", b1, null, "");
                            if (TMA_Cloud.xCloud.SetCanEditGroup(indent, grp, grp_GC, out string errStr))
                            {
                                if (rowTTL != null)
                                {
                                    MyDiagButton mdb = rowTTL.GetChild_myDiagButton(eDiagCheckBoxType.Editor);
                                    if (mdb != null)
                                    {
                                        MyDiagButton mdbNew = MyForms.Form_Register.MakeCanEditButton(indent, b1, SysConst.kContacts_ListRow_H);
                                        int idx = mdb.RemoveMe(indent);
                                        rowTTL.myAddChild(indent, mdbNew, true, idx);
                                        MyView_Stk.calcSizeLoc_withTempVS(indent, rowTTL);
                                        RefreshMe(indent, rowTTL);
                                        if (rowTTL._myParent != null) rowTTL._myParent.DumpAll(indent + "After-CanEditButton: ");
                                    }
                                }
                            }
                            break;
                        }

                    case eToDo.eHelpFlagBut:
                        {
                            MyRowStk rowTTL = null;
                            MyGrabBar gb = null;
                            TMA_Cloud.MyFileInfo fi = null;
                            if (myToDo._myBase is MyRowStk)
                            {
                                rowTTL = myToDo._myBase as MyRowStk;
                                fi = rowTTL.fileInfo;
                            }
                            else if (myToDo._myBase is MyGrabBar)
                            {
                                gb = myToDo._myBase as MyGrabBar;
                                fi = gb.fileInfo;
                            }

                            DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}eToDo.eHelpFlagBut:  {1}", indent, fi?.ToString()), false, "HandleToDoTasks", "C:\\Users\\devuser\\TMA\\__nTrunk__\\Shared\\zCore\\CoreLayout\\APP_Select.cs", 3218, false);
                            if (fi != null)
                            {
                                fi.isHelpFlag = !fi.isHelpFlag;
                                bool b1 = fi.isHelpFlag;

                                if (TMA_Cloud.xCloud.SetHelpFlag(indent, fi))
                                {
                                    if (rowTTL != null)
                                    {
                                        MyDiagButton mdb = rowTTL.GetChild_myDiagButton(eDiagCheckBoxType.Help);
                                        if (mdb != null)
                                        {
                                            if (fi.isHelpFlag)
                                            {
                                                MyForms.setButton_icon(indent, mdb, Entity.Palm_Flagged);
                                            }
                                            else
                                            {
                                                MyForms.setButton_icon(indent, mdb, Entity.Palm);
                                            }
                                            RefreshMe(indent, rowTTL);
                                            if (rowTTL._myParent != null) rowTTL._myParent.DumpAll(indent + "After-helpFlagButton-2: ");
                                        }
                                    }
                                    if (gb != null)
                                    {
                                        if (doPrint) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} fi: {1}", indent, fi?.ToString()), false);

                                        MyDiagButton mdb = gb._myHelpFlagButton;
                                        if (mdb != null)
                                        {
                                            if (doPrint) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} change the button to {1}", indent, fi.isHelpFlag), false);
                                            if (fi.isHelpFlag)
                                            {
                                                MyForms.setButton_icon(indent, mdb, Entity.Palm_Flagged);
                                            }
                                            else
                                            {
                                                MyForms.setButton_icon(indent, mdb, Entity.Palm);
                                            }
                                            RefreshMe(indent, gb._myParent);
                                            if (gb._myParent != null) gb._myParent.DumpAll(indent + "After-helpFlagButton-3: ");
                                        }
                                    }
                                }
                            }
                            break;
                        }

                    case eToDo.eShareFileBut:
                        {
                            MyRowStk rowTTL = null;
                            MyGrabBar gb = null;
                            TMA_Cloud.MyFileInfo fi = null;
                            if (myToDo._myBase is MyRowStk)
                            {
                                rowTTL = myToDo._myBase as MyRowStk;
                                fi = rowTTL.fileInfo;
                            }
                            else if (myToDo._myBase is MyGrabBar)
                            {
                                gb = myToDo._myBase as MyGrabBar;
                                fi = gb.fileInfo;
                            }

                            DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}eToDo.eShareFileBut:  {1}", indent, fi?.ToString()), false, "HandleToDoTasks", "C:\\Users\\devuser\\TMA\\__nTrunk__\\Shared\\zCore\\CoreLayout\\APP_Select.cs", 3370, false);
                            bool changed = false;
                            if (fi == null) break;

                            if (fi.Owner != MyCntx.Current_Login.UserName)
                            {
                                //not the owner - can only stop sharing
                                changed = true;
                                fi.isShared = false;
                                TMA_Cloud.xCloud.SetShareFile(indent, fi, null);
                            }
                            else
                            {
                                fi.isShared = !fi.isShared;
                                string localFile = null;
                                if (fi.isShared && fi.isMyDocsFile)
                                {
                                    localFile = MyFileSystem.GetLocalFile(indent, fi);
                                }
                                if (TMA_Cloud.xCloud.SetShareFile(indent, fi, localFile))
                                {
                                    changed = true;
                                }
                                nextPingToSendTime = DateTime.MinValue;
                            }

                            fi.isHelpFlag = false;
                            if (TMA_Cloud.xCloud.SetHelpFlag(indent, fi))
                            {
                                TMA_Cloud.xCloud.PermReqOff_ofShareFile(indent, fi, out string errStr);
                            }

                            if (changed)
                            {
                                if (rowTTL != null)
                                {
                                    if (!fi.isShared && fi.isInShareFileDir)
                                    {
                                        fi.parent.Remove(fi);   // else the folder lists it again when reopened
                                        MyBase parent = rowTTL._myParent;
                                        rowTTL.RemoveMe(indent);
                                        MyFilePicker.getMyPicker()?.LoadPickerList_Root(indent);   // the folder's row counts its files anew
                                        parent.CalcSizeLayout(indent, eDebug.Turn_Off, false, false, false, false, false);
                                        RefreshMe(indent, parent);
                                        parent.DumpAll(indent + "After removing non-shared row: ");
                                        break;
                                    }
                                    MyDiagButton mdb = rowTTL.GetChild_myDiagButton(eDiagCheckBoxType.Share);
                                    if (mdb != null)
                                    {
                                        int idx = mdb.RemoveMe(indent);
                                        MyDiagButton mdbNew = MyFilePicker.MakeShareFileButton(indent, fi, SysConst.kPicker_ListRow_H, MyFilePicker.mySetShareFileBut);
                                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}eToDo.eShareFileBut: idx {1}  ", indent, idx), false, "HandleToDoTasks", "C:\\Users\\devuser\\TMA\\__nTrunk__\\Shared\\zCore\\CoreLayout\\APP_Select.cs", 3439, false);
                                        rowTTL.myAddChild(indent, mdbNew, true, idx);
                                        MyView_Stk.calcSizeLoc_withTempVS(indent, rowTTL);
                                        RefreshMe(indent, rowTTL);
                                        rowTTL._myParent?.DumpAll(indent + "After-ShareFileButton-2: ");
                                    }
                                }
                                if (gb != null)
                                {
                                    MyFilePicker.HandleOpenShareFiles(indent, gb, fi);
                                    MyFilePicker.Do_GrabbarColorAndIcon(indent, fi, gb.Get_myPageDiag(false), false);
                                    MyForms.Form_Picker.PendingCloudFileSave.setAutoSave_Pending(indent, gb.fileInfo);
                                    MyForms.Form_Picker.PendingCloudFileSave.doTheAutoSave("Timer: ");
                                    TMA_Cloud.xCloud.UpdateNextPendingSaveTime();
                                }
                            }
                            if (gb != null)
                            {
                                MyForms.Form_Editor._this_.refreshHeader(indent);
                            }
                            break;
                        }

                    case eToDo.eDoHyperLink:
                        {
                            //only a local file could have a hyperlink
                            string str = "";
                            TMA_Cloud.MyFileInfo fi = null;
                            if (isValid(myToDo._myString))
                            {
                                fi = MyFileSystem.getFileInfoForPath(indent, myToDo._myString);
                                if (fi != null)
                                {
                                    str = TMA_Cloud.xCloud.GetCloudFile(indent, fi);
                                }
                            }
                            if (isValid(str))
                            {
                                MyForms.Form_Editor._this_.TurnHelp_On( indent, str);
                            }
                            break;
                        }

                    case eToDo.eReload_FileInfo:
                        string eyeCatch = indent + "eReload_FileInfo: ";
                        MyFilePicker.UpdateFile_Guid(eyeCatch, myToDo._myFileInfo, myToDo._myString, false);
                        break;

                    case eToDo.eBM_mouseBack:
                        if (myToDo._myMouseAction != null)
                        {
                            myToDo._myMouseAction(indent, myToDo._myPoint, myToDo._myT, myToDo._myB, myToDo._myB1);
                        }
                        break;

                    //Note - we are listening for mouse move events to our rows. This is also where we listen for mouse events for row-to-row and group-to-row drag events
                    //mouse is over a row or we're drag/drop (still have the mouse button down - which cause functions to stop getting mouse motion messages??? )
                    case eToDo.eBM_mouse:
                        {
                            indent = indent + myToDo.namedPtr + ": ";
                            if (myToDo._myMouseAction != null)
                            {
                                if (myToDo._myMouseAction.Method.Name == "BM_doMouseHover_sync")
                                {
                                    //only the last of several queued hover events needs to be handled
                                    if (ToDoSync_FIFO.Count > 0)
                                    {
                                        for (MyToDo nextToDo = ToDoSync_FIFO.Next(); nextToDo != null; nextToDo = ToDoSync_FIFO.Next())
                                        {
                                            if (nextToDo._myToDo != eToDo.eBM_mouse
                                                || nextToDo._myMouseAction == null
                                                || nextToDo._myMouseAction.Method.Name != "BM_doMouseHover_sync")
                                            {
                                                break;
                                            }
                                            myToDo = ToDoSync_FIFO.Dequeue();
                                        }
                                    }
                                }
                                else if (myToDo._myMouseAction.Method.Name != "BM_doMouseLeave_sync")
                                {
                                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}action:   {1}", indent, myToDo._myMouseAction.Method.Name), false, "HandleToDoTasks", "C:\\Users\\devuser\\TMA\\__nTrunk__\\Shared\\zCore\\CoreLayout\\APP_Select.cs", 2676, false);
                                }
                                myToDo._myMouseAction?.Invoke(indent, myToDo._myPoint, myToDo._myT, myToDo._myB, myToDo._myB1);
                            }
                            else if (myToDo._myMouseAction_obj != null)
                            {
                                myToDo._myMouseAction_obj(indent, myToDo._myObject, myToDo._myPoint);
                            }
                            else if (myToDo._myMouseAction_int != null)
                            {
                                myToDo._myMouseAction_int(indent, myToDo._myInt);
                            }
                            else
                            {
                                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}no action defined:   {1} ", indent, myToDo.ToString()), false, "HandleToDoTasks", "C:\\Users\\devuser\\TMA\\__nTrunk__\\Shared\\zCore\\CoreLayout\\APP_Select.cs", 2710, false);
                            }
                            break;
                        }

                    case eToDo.eScrollWheel:
                        MyForms.MyFormType.doScrollWheel(indent, myToDo._myForm, myToDo._myInt);
                        break;

                    case eToDo.eScrollWheelSelectRect_down:
                        if (SelectionRect_SavedStartRow == null) SelectionRect_SavedStartRow = myToDo._myBase;
                        MyForms.Form_Editor.doScrollWheelSelectRect(indent, myToDo._myInt, false);
                        break;

                    case eToDo.eScrollWheelSelectRect_up:
                        if (SelectionRect_SavedStartRow == null) SelectionRect_SavedStartRow = myToDo._myBase;
                        MyForms.Form_Editor.doScrollWheelSelectRect(indent, myToDo._myInt, true);
                        break;

                    case eToDo.eSyncMethod:              //SetMyMethodAndThread
                        {
                            if (myToDo._mySuccessMethod != null)
                            {
                                myToDo._mySuccessMethod(myToDo._myIndent);
                            }
                            break;
                        }

                    case eToDo.eReload_FileInfo_all:
                        {
                            DebugStuff.MyDebug.DPrint_Output(DebugStuff.Global.sprintf("{0} eReload_FileInfo_all: ", indent), false);
                            bool dragToCloud = false;
                            MyFilePicker fp = MyFilePicker.getMyPicker();
                            if (fp != null)
                            {
                                MyForms.Form_Picker._this_.TurnMsg_On(indent, "Please Wait", "Re-loading file lists", false);
                                fp.UpdateCloudFileList(indent, dragToCloud);
                                fp.LoadPickerList_Root(indent);
                                fp.DumpFileInfo_recur(indent, MyFileSystem.myRootFileInfo);
                                if (MyFilePicker.lastOpened_Dir != null)
                                {
                                    TMA_Cloud.MyFileInfo fi = MyFilePicker.FindFileInfo_forFileID(indent, MyFileSystem.myRootFileInfo, MyFilePicker.lastOpened_Dir.FileID);
                                    if (fi != null)
                                    {
                                        fp.OpenFile_sync(indent, fi);
                                    }
                                }
                                MyFilePicker.lastOpened_Dir = null;
                                MyForms.Form_Picker._this_.TurnMsg_Off(indent);
                                MyForms.Form_Picker._this_.refreshMe(indent);
                                DebugStuff.MyDebug.DPrint_Output(DebugStuff.Global.sprintf("{0} After re-sync: ", indent), false);
                            }
                        }
                        break;

                    //removed from list, opened file(s)
                    case eToDo.eOpenHistory:
                        TMA_Cloud.MyFileInfo fileInfoToOpen = MyForms.Form_Home.getFileFromHistoryList(indent, myToDo._myInt);
                        if (fileInfoToOpen != null)
                        {
                            if (MyForms.Form_Home.OpenFile(indent, fileInfoToOpen))
                            {
                                MyForms.Form_Home._this_.TurnMsgs_Off(indent);
                            }
                            else
                            {
                                //couldn't open it - error sends us back to the picker - so just remove it.
                                MyForms.Form_Home.removeEntryFromHistoryList(indent, myToDo._myInt);
                            }
                        }
                        break;

                    case eToDo.eSwipeHistory:
                        MyForms.Form_Home.removeEntryFromHistoryList(indent, myToDo._myInt);
                        break;

                    case eToDo.eOpenFile:
                        MyFilePicker fPickerToOpen = getFilePicker(indent);
                        DebugStuff.MyDebug.DoAssert(fPickerToOpen != null, "must have picker here", "HandleToDoTasks", "C:\\Users\\devuser\\TMA\\__nTrunk__\\Shared\\zCore\\CoreLayout\\APP_Select.cs", 2799);
                        fPickerToOpen.handleOpenFile(indent);                    
                        break;

                    case eToDo.eOnFormOpen:
                        {
                            MyForms.MyFormType mft = myToDo._myFormType;
                            if (mft == null) break;
                            mft.OnFormOpen(indent);
                            break;
                        }

                    case eToDo.eFS_CopyFileOrDir:
                        MyFilePicker fsOpenCopy = getFilePicker(indent);
                        if (fsOpenCopy == null) break;
                        fsOpenCopy.CopyToClipBrd(indent);
                        break;

                    case eToDo.eFS_OpenFile:
                        MyFilePicker fsOpen = getFilePicker(indent);
                        if (fsOpen == null) break;
                        fsOpen.OpenFiles(indent, null);
                        break;

                    case eToDo.eFS_OpenThisFile:
                        MyFilePicker fsOpenThis = getFilePicker(indent);
                        if (fsOpenThis == null) break;
                        fsOpenThis.OpenFiles(indent, myToDo._myFileInfo);
                        break;

                    case eToDo.eFS_PasteFile:
                        MyFilePicker fsPaste = getFilePicker(indent);
                        if (fsPaste == null) break;
                        fsPaste.PasteFromClipBrd(indent);
                        break;

                    case eToDo.eFS_Delete:
                        MyFilePicker fsDelete = getFilePicker(indent);
                        if (fsDelete == null) break;
                        fsDelete.DeleteFile(indent);
                        break;

                    case eToDo.eFS_Restore:
                        MyFilePicker fsRestore = getFilePicker(indent);
                        if (fsRestore == null) break;
                        fsRestore.Restore(indent);
                        break;

                    case eToDo.eFS_EmptyTrash:
                        MyFilePicker fsEmptyTrash = getFilePicker(indent);
                        if (fsEmptyTrash == null) break;
                        fsEmptyTrash.EmptyRecycle(indent);
                        break;

                    case eToDo.eFS_Trash:
                        MyFilePicker fsTrash = getFilePicker(indent);
                        if (fsTrash == null) break;
                        fsTrash.Recycle(indent);
                        break;

                    case eToDo.eGetVerifyCode:
                        MyForms.Form_Enter fEnt = MyForms.Form_Enter._this_;
                        MyForms.buildAndOpen(indent, fEnt);
                        fEnt.setupVerify(indent, myToDo._myString, myToDo._myString_1, myToDo._mySuccessMethod_1, myToDo._myFailMethod_1, myToDo._myFormType);
                        break;

                    case eToDo.eDeleteAccount:
                        MyForms.Form_Enter fDelAct = MyForms.Form_Enter._this_;
                        MyForms.buildAndOpen(indent, fDelAct);
                        fDelAct.setupDelAcct(indent, myToDo._myString, myToDo._mySuccessMethod_1, myToDo._myFormType);
                        break;

                    case eToDo.eFS_SaveAs:
                        MyForms.Form_Picker._myFilePicker.write_xml_after_DevicePicked = ((MyPageDiag)myToDo._myBase).getPageDiagXml(indent, null, null);
                        MyFilePicker fsPkrForSaveAs = getFilePicker(indent);
                        MyForms.Form_Enter fE = MyForms.Form_Enter._this_;
                        MyForms.buildAndOpen(indent, fE);
                        fE.setupSaveAsFileName(indent, (MyPageDiag)myToDo._myBase);
                        break;

                    case eToDo.eFS_NewFile:
                        MyForms.Form_Picker._myFilePicker.write_xml_after_DevicePicked = TMA_Cloud.CloudML.kEmptyFile;
                        MyForms.Form_Enter fEnt_9 = MyForms.Form_Enter._this_;
                        MyForms.buildAndOpen(indent, fEnt_9);
                        fEnt_9.setupFileName(indent);
                        break;

                    case eToDo.eFS_MatrixRxC:
                        MyForms.Form_Enter fE_1 = MyForms.Form_Enter._this_;
                        MyForms.buildAndOpen(indent, fE_1);
                        fE_1.setupRowCol(indent);
                        break;

                    case eToDo.eFS_Rename:
                        MyForms.Form_Picker.fsRenameBut_sync(indent);
                        break;

                    case eToDo.eFormEventMethod:
                        {
                            MyEvent.callEventMethod_synced(indent, myToDo);
                            break;
                        }

                    case eToDo.eUI_Init_start:
                        BackgroundInit_State = 0;
                        APP.addMyToDo(indent, eToDo.eUI_Init);
                        break;

                    //note: a lot of our initialization has to happen before the UI becomes available.
                    case eToDo.eUI_Init:
                        {
                            try
                            {
                                string title = "Initializing..";
                                bool more = true;
                                switch (BackgroundInit_State++)
                                {
                                    case 0:
                                        title = "Build Menus..";
                                        break;

                                    case 2:
                                        title = "Keyboard Conversion..";        //this takes about 2 sec on the iPad - change title so user knows its working
                                        Build_MainMenu(indent);
                                        break;

                                    case 3:
                                        title = "Close Waiting..";
                                        MyForms.TurnMsgs_Off_allForms(indent);    //turns them off but leave the alpha until next redraw which happens when something forces it to redraw
                                        break;

                                    case 4:
                                        title = "Complete.";
                                        MyForms.CloseForm(indent, MyForms.Form_Waiting._this_);     //closes because it probably left marker bars on other forms
                                        break;

                                    case 6:
                                        more = false;
                                        MyForms.Form_Signin.TurnOff_ProgressPanel(indent);
                                        break;

                                    default:
                                        title = "";
                                        break;
                                }
                                if (more)
                                {
                                    MyForms.Form_Signin.addProgressMsg(indent, "Initializing", title, "");
                                    APP.addMyToDo(indent, eToDo.eUI_Init);                              //go some more
                                }
                                else
                                {
                                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} BackgroundInit_State done", indent), false);
                                }
                            }
                            catch (Exception e)
                            {
                                DebugStuff.Global.DumpException(e);
                            }
                            break;
                        }

                    case eToDo.eSetButton_Connected:
                        {
                            MyForms.MyFormType mt = MyForms.getTopInstance(indent);
                            if (mt != null)
                            {
                                mt.doConnected(indent, myToDo._myB);
                            }

                            if (mt != null)
                            {
                                MyForms.MyControl_Panel myTop = mt.headerPnl();
                                if (myTop != null)
                                {
                                    //Note: here we just need to re-draw myCouldButton because the fill pattern is different
                                    myTop.refreshMe_BM(indent, "", "HandleToDoTasks");
                                }
                            }
                            break;
                        }

                    case eToDo.eReload_FileInfo_local:
                        {
                            bool dragToCloud = true; //don't download
                            getFilePicker(indent).UpdateCloudFileList(indent, dragToCloud);
                            getFilePicker(indent).LoadPickerList_Root(indent);
                            MyForms.TurnMsgs_Off_allForms(indent);
                            break;
                        }

                    case eToDo.eDisconnect:
                        TMA_Cloud.xCloud.DiscFromCloud_User(indent);
                        break;

                    case eToDo.ePickFolder:
                        FileIO.PickTMAFolder(indent, myToDo._myString, myToDo._myString_1);
                        break;

                    case eToDo.eOpenPickerFile:
                        DebugStuff.MyDebug.DPrint_eyeCatcher(DebugStuff.Global.sprintf("{0} call too  FileIO.PickTMAFile: ", indent), "HandleToDoTasks", "C:\\Users\\devuser\\TMA\\__nTrunk__\\Shared\\zCore\\CoreLayout\\APP_Select.cs", 2950);
                        FileIO.PickTMAFile(indent);                                 //this the macOnly that always has to be called on the main thread
                        DebugStuff.MyDebug.DPrint_eyeCatcher(DebugStuff.Global.sprintf("{0} after call FileIO.PickTMAFile: ", indent), "HandleToDoTasks", "C:\\Users\\devuser\\TMA\\__nTrunk__\\Shared\\zCore\\CoreLayout\\APP_Select.cs", 2954);
                        if (!isDrd && !isIOS)
                        {
                            //macOS  -  network modes
                            MyForms.Form_Picker._this_.TurnMsg_On(indent, "Please wait.", "Opening File.", MyFileSystem.getFileNamePartOfPath(MyForms.Form_Picker._myFilePicker.DevicePicked_full_pathname));
                            TMA_Cloud.MyFileInfo fi = TMA_Cloud.MyFileInfo.make_myDocs_FileInfo(indent, null, MyForms.Form_Picker._myFilePicker.DevicePicked_full_pathname);
                            fi.EditedBy = MyCntx.Current_Login.UserName;             //V353
                            MyForms.Form_Picker._myFilePicker.OpenFile_sync(indent, fi);
                            // The pick is used up: the picker's own list is chosen from again.
                            MyForms.Form_Picker._myFilePicker.DevicePicked_file_path = "";
                        }
                        break;

                    case eToDo.eOpenThisLocalFile:
                        {
                            if (myToDo._myFileInfo == null) break;
                            if (isFileOpen(indent, myToDo._myFileInfo))
                            {
                                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}File is already open: {1}  ", indent, myToDo._myFileInfo.namedPtr), false, "HandleToDoTasks", "C:\\Users\\devuser\\TMA\\__nTrunk__\\Shared\\zCore\\CoreLayout\\APP_Select.cs", 3056, false);
                                bringFileToFront(indent, myToDo._myFileInfo);
                                MyForms.OpenForm(indent, MyForms.getForm(MyForms.eForms.eForm_Editor));
                            }
                            else
                            {
                                MyFilePicker.Do_FileOpen(indent, myToDo._myFileInfo, out string reason, false, false, out MyPageDiag retPageDiag);          //open in editor
                            }
                            break;
                        }

                    case eToDo.ePickImage:
                        FileIO.PickImageForIcon(indent);
                        break;

                    case eToDo.eSaveSettings:
                        MyForms.Form_Settings.SaveSettings_Sync(indent);
                        break;

                    case eToDo.eResetSettings:
                        MyForms.Form_Settings.ResetSettings_Sync(indent);
                        break;

                    case eToDo.eSaveAs:
                        MyPageDiag pgDiagForSaveAs = (MyPageDiag)myToDo._myBase;
                        break;

                    #region obsolete

                    // this came from android only and we're removing android.
                    case eToDo.ePickerDone_Drd:
                        string path = myToDo._myString;
                        string ext = myToDo._myString_1;

                        DebugStuff.MyDebug.DPrint_Output(DebugStuff.Global.sprintf("{0}eToDo.ePickerDone_Drd:       Path:  {1}   ", indent, path), false);
                        TMA_Cloud.MyFileInfo fi_Drd = TMA_Cloud.MyFileInfo.make_myDocs_FileInfo(indent, null, MyForms.Form_Picker._myFilePicker.DevicePicked_full_pathname);
                        fi_Drd.EditedBy = MyCntx.Current_Login.UserName;
                        MyForms.Form_Picker._myFilePicker.OpenFile_sync(indent, fi_Drd);
                        break;

                    case eToDo.ePickerDone:
                        // Come here from pickers after doing any saveAs type operation and we pick/create a file to save it to.
                        string full_pathname = myToDo._myString;
                        string write_xml_after_DevicePicked = myToDo._myString_1;      //the XML to save into the picked file
                        TMA_Cloud.MyFileInfo fi_Done = TMA_Cloud.MyFileInfo.make_myDocs_FileInfo(indent, null, MyForms.Form_Picker._myFilePicker.DevicePicked_full_pathname);
                        fi_Done.FileName = Path.GetFileName(full_pathname);
                        fi_Done.EditedBy = MyCntx.Current_Login.UserName;
                        MyFilePicker.doSave(indent, fi_Done, write_xml_after_DevicePicked);
                        MyCntx.addEntryToHistory(indent, full_pathname);
                        APP.addMyToDo(indent, eToDo.eOpenThisLocalFile, fi_Done);
                        // The pick is used up: the picker's own list is chosen from again.
                        MyForms.Form_Picker._myFilePicker.DevicePicked_file_path = "";
                        break;

                    #endregion

                    case eToDo.eSigninDiag_atOpen:
                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}Open login automatically  ============================================ {1}", indent, MyCntx.theContext.Last_UserName), false, "HandleToDoTasks", "C:\\Users\\devuser\\TMA\\__nTrunk__\\Shared\\zCore\\CoreLayout\\APP_Select.cs", 3595, false);
                        if (isMonitor)
                        {
                            MyForms.buildAndOpen(indent, MyForms.Form_Monitor._this_);
                        }
                        else
                        {
                            MyForms.buildAndOpen(indent, MyForms.Form_Signin._this_);
                        }
                        break;

                    case eToDo.eOpenMonitor:
                        MyForms.Form_Signin.TurnOff_ProgressPanel(indent);
                        Monitor_On(indent);
                        break;

                    case eToDo.eOpenHomePage:
                        {
                            MyForms.Form_Signin.TurnOff_ProgressPanel(indent);
                            if (!TMA_Cloud.xCloud.isConnected_User(null) && !MyForms.Form_Signin.workingOffline)
                            {
                                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}  not logged in: '{1}'", indent, MyCntx.Current_Login.UserName), false, "HandleToDoTasks", "C:\\Users\\devuser\\TMA\\__nTrunk__\\Shared\\zCore\\CoreLayout\\APP_Select.cs", 3645, false);
                                //this couls happen at startup if we don't have internet access. 
                                SendMsgBox_WaitForOK(indent, "Not logged in", "You must be logged in", "to access this page", null);
                            }
                            else
                            {
                                //make sure we have got the file list. 
                                MyLinkedList<string> lstMyDocs = MyForms.Form_Home.getHistoryList(indent);
                                if (isValid(lstMyDocs))
                                {
                                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}call UpdateCloudFileList from eOpenHomePage", indent), false, "HandleToDoTasks", "C:\\Users\\devuser\\TMA\\__nTrunk__\\Shared\\zCore\\CoreLayout\\APP_Select.cs", 3653, false);
                                    HomePage_On(indent);
                                }
                                else
                                {
                                    //if we're not connected we probably don't have file infos to open this here - send us back to the picker.
                                    MyForms.doOpenFilePicker(MyForms.getTop(indent));
                                }
                            }
                            break;
                        }

                    case eToDo.eDumpAll:
                        MyForms.DumpForm(indent, MyForms.getTopInstance(""));
                        break;

                    case eToDo.eOpenBugReport:
                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} {1} ", indent, myToDo._myToDo), false, "HandleToDoTasks", "C:\\Users\\devuser\\TMA\\__nTrunk__\\Shared\\zCore\\CoreLayout\\APP_Select.cs", 3484, false);
                        open_the_BR_page();
                        break;

                    case eToDo.eSendErrMsg:
                        doSendMsgBox_synced(indent, myToDo._myStrList, myToDo._myOKMethod, myToDo._myCancelMethod, myToDo._myWhereFrom);
                        break;

                    case eToDo.eStartMsgDiag:
                        MyOp.DD__setOpMenuReason(indent, MyOp.eOMReason.startup, null);
                        DD__OpMenu_Open(indent, null, true, false);
                        DD__setState(indent, eDD__State.Idle, null);
                        DD__setStateDraggable(indent, eDD__StateDraggable.Idle);
                        MyForms.Form_Editor.Button_OpMenu(indent, null, false, true);
                        break;

                    //this happens when we switch forms eg: open picker from editor/home/about/help/chat/etc.
                    case eToDo.eOpenForm:
                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} {1}   {2}", indent, myToDo._myToDo, myToDo._myForm), false, "HandleToDoTasks", "C:\\Users\\devuser\\TMA\\__nTrunk__\\Shared\\zCore\\CoreLayout\\APP_Select.cs", 3492, false);
                        Keyboard_Off(indent);
                        MyForms.eForms current = MyForms.getTop(indent);
                        MyForms.eForms newForm = myToDo._myForm;
                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} current: {1}  ", indent, current.ToString()), false, "HandleToDoTasks", "C:\\Users\\devuser\\TMA\\__nTrunk__\\Shared\\zCore\\CoreLayout\\APP_Select.cs", 3513, false);
                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}     new: {1}  ", indent, newForm.ToString()), false, "HandleToDoTasks", "C:\\Users\\devuser\\TMA\\__nTrunk__\\Shared\\zCore\\CoreLayout\\APP_Select.cs", 3514, false);
                        switch (newForm)
                        {
                            case MyForms.eForms.eForm_Picker:
                                MyForms.OpenForm(indent, MyForms.Form_Picker._this_);
                                break;

                            case MyForms.eForms.eForm_Register:
                                MyForms.OpenForm(indent, MyForms.Form_Register._this_);
                                break;

                            case MyForms.eForms.eForm_Editor:
                                MyForms.OpenForm(indent, MyForms.Form_Editor._this_);
                                break;

                            case MyForms.eForms.eForm_BugReport:
                                MyForms.OpenForm(indent, MyForms.Form_BugReport._this_);
                                break;

                            case MyForms.eForms.eForm_Profile:
                                MyForms.OpenForm(indent, MyForms.Form_Profile._this_);
                                break;

                            case MyForms.eForms.eForm_Signin:
                                MyForms.OpenForm(indent, MyForms.Form_Signin._this_);
                                break;

                            default:
                                MyForms.OpenFormForType(indent, newForm, myToDo._myInt, myToDo._myB, false);
                                break;
                        }
                        break;


                    case eToDo.eBuildForms:
                        try
                        {
                            setStartupPauseCursorBlink(indent, true);

                            //note these form instances are created only once and reside in the code so we can redraw without being run in the main thread.
                            MyForms.Form_Signin.makeInstance(indent);
                            MyForms.Form_Home.makeInstance(indent);
                            MyForms.Form_Editor.makeInstance(indent);
                            MyForms.Form_About.makeInstance(indent);
                            MyForms.Form_Chat.makeInstance(indent);
                            MyForms.Form_Monitor.makeInstance(indent);
                            MyForms.Form_Register.makeInstance(indent);
                            MyForms.Form_Profile.makeInstance(indent);
                            MyForms.Form_Enter.makeInstance(indent);
                            MyForms.Form_Picker.makeInstance(indent);
                            MyForms.Form_Settings.makeInstance(indent);
                            MyForms.Form_BugReport.makeInstance(indent);

                            setStartupPauseCursorBlink(indent, false);


                            MyForms.Form_Signin._this_.doConnectedBase(indent, false);      //done this way to avoid error message
                            APP.addMyToDo(indent, eToDo.eSigninDiag_atOpen);                //we want signin menu first, this msg is put in the fifo.
                        }
                        catch (System.Exception e)
                        {
                            DebugStuff.Global.DumpException(e, indent);
                        }
                        break;

                    default:
                        {
                            //anything not handled here goes to the topmost form
                            MyForms.MyFormType mft = MyForms.getTopInstance(indent);
                            if (mft != null)
                            {
                                mft.ProcessKey(indent, myToDo);
                            }
                            else
                            {
                                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}Unhandled toDo in HandleToDoTasks: FIXME    {1}", indent, myToDo.ToString()), false, "HandleToDoTasks", "C:\\Users\\devuser\\TMA\\__nTrunk__\\Shared\\zCore\\CoreLayout\\APP_Select.cs", 2460, false);
                            }
                            break;
                        }
                }
            }
            catch (Exception e)
            {
                DebugStuff.Global.DumpException_no_Assert(e, "");
            }
            if (doPrint && myToDo._myToDo != APP.eToDo.eDoNothing)
            {
                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} Done =================  {1} ", indent, myToDo?.ToString()), false, "HandleToDoTasks", "C:\\Users\\devuser\\TMA\\__nTrunk__\\Shared\\zCore\\CoreLayout\\APP_Select.cs", 3677, false);
            }
            return result;

        }
    }

}
