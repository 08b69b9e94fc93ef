#if DEBUG
    #define _SUB_MENU_STACK_TRACK_ //our crude stack tracking class
    #define _ADD_INDENT               //add indent to debug msg
    #define _GET_STKTRK_INFO_        //include stkTrk details in the indent to help find problem in indent
#endif
#undef _DELAY_BRING2FRONT_STUFF_
#define _DELAY_BRING2FRONT_STUFF_

using FenvaTra;

using System;
using System.CodeDom;
using System.Drawing.Printing;
using System.IO;
using System.Linq;

using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using System.Windows;
using System.Windows.Forms.VisualStyles;

using PdfSharp.Drawing;

using TMA_Cloud;

using static DebugStuff.Global;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using DebugStuff;
using static FenvaTra.MyMainWindow;
using static System.Random;
using Microsoft.VisualBasic.Logging;
using static FenvaTra.MyForms.MyFormType;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.TrackBar;
using static DebugStuff.MyDebug;


namespace FenvaTra
{
    using static APP.Modes;
    using static APP.eToDo;

    public static partial class APP
    {
        public static eKeyBehavior m_ZoomReset(Object o)
        {
            DPrint($"{MyDebug.GetIndent("m_ZoomReset")} clicked ");
            addMyToDo(MyDebug.GetIndent("m_ZoomReset"), eZoomDef);
            return eKeyBehavior.Menus_Off;
        }

        public static eKeyBehavior m_Cascade(Object o)
        {
            DPrint($"{MyDebug.GetIndent("m_Cascade")} clicked ");
            addMyToDo(MyDebug.GetIndent("m_Cascade"), eCascade);
            return eKeyBehavior.Menus_Off;
        }

        public static eKeyBehavior m_OpenSections(Object o)
        {
            DPrint($"{MyDebug.GetIndent("m_OpenSections")} clicked ");
            addMyToDo(MyDebug.GetIndent("m_OpenSections"), eOpenSections);
            return eKeyBehavior.Menus_Off;
        }

        public static eKeyBehavior m_CloseSections(Object o)
        {
            DPrint($"{MyDebug.GetIndent("m_CloseSections")} clicked ");
            addMyToDo(MyDebug.GetIndent("m_CloseSections"), eCloseSections);
            return eKeyBehavior.Menus_Off;
        }

       public static eKeyBehavior m_ToggleRowNotes(Object o)
        {
            DPrint($"{MyDebug.GetIndent("m_ToggleRowNotes")} clicked ");
            addMyToDo(MyDebug.GetIndent("m_ToggleRowNotes"), eToggleRowNotes);
            return eKeyBehavior.Menus_Off;
        }

        public static eKeyBehavior m_ClearRows(Object o)
        {
            return eKeyBehavior.Menus_Off;
        }

        public static eKeyBehavior m_ClearSection(Object o)
        {
            return eKeyBehavior.Menus_Off;
        }

        public static eKeyBehavior m_Quit(Object o)
        {
            string IT = "Quit: "; 
            try
            {
                myConsoleWrite($"{IT} clicked");
                FlushDebugTrace(IT);
                if (_myMainWindow != null)
                {
                    _myMainWindow.Close();
                    _myMainWindow = null;
                }
                Environment.Exit(0);
            }
            catch (Exception e)
            {
                DumpException(e);
            }
            return eKeyBehavior.EverythingOff;
        }

        public static eKeyBehavior m_Signout(Object o)
        {
            return m_Signin(o);
        }

        public static eKeyBehavior m_Signin(Object o)
        {
            string IT = "Signin: ";
            try
            {
                DPrint($"{IT} clicked");
                    MyForms.Form_Signin.setupSignIn(IT);
                    Menu_Disconnect(null);
                    MyForms.Form_Signin._myPassTB.myText = MyCntx.theContext.Last_Password;
                    addMyToDo(IT, eOpenForm, MyForms.eForms.eForm_Signin);
            }
            catch (Exception e)
            {
                DumpException(e);
            }

            return eKeyBehavior.Menus_Off | eKeyBehavior.TurnKeyboard_Off;
        }

        public static eKeyBehavior m_Dev_Font(Object o)
        {
            string IT = "Font Check: ";
            DPrint($"{IT}");
            return eKeyBehavior.LeaveMenus_On;
        }

        public static eKeyBehavior m_Dev_Test(Object o)
        {
            string IT = "Test: ";
            DPrint($"{IT}");
            return eKeyBehavior.DoNothing;
        }

        public static eKeyBehavior m_Picker(Object o)
        {
            string indent = MyDebug.GetIndent(nameof(m_Picker));
            DPrint($"{indent} clicked");
            addMyToDo(indent, eOpenForm, MyForms.eForms.eForm_Picker);
            return eKeyBehavior.LeaveMenus_On;
        }

        public static eKeyBehavior m_wholeFile(Object o)
        {
            string indent = MyDebug.GetIndent(nameof(m_wholeFile));
            AllMenus_Off(indent);
            MyPage._printWholeFile(indent);
            return eKeyBehavior.LeaveMenus_On;
        }


        private static eKeyBehavior m_pageOnly(Object o)
        {
            string indent = MyDebug.GetIndent(nameof(m_pageOnly));
            AllMenus_Off(indent);
            MyPage._printPageOnly(indent);
            return eKeyBehavior.LeaveMenus_On;
        }

        public static eKeyBehavior m_Save(Object o)
        {
            string indent = MyDebug.GetIndent(nameof(m_Save));
            var MFI = getTopmostPageDiag()?.myFileInfo;
            if (MFI == null || MFI.isReadOnly("") || isPhone_ReadOnly)
            {
                var IH_ = "Save not allowed";
                var PH_ = "on read-only file";
                if (MFI == null)
                    PH_ = "No file open";
                SendMsgBox_OK(indent, IH_, PH_, myDoNothing_OK);
            }
            else
            if (getTopmostPageDiag() is MyPageDiag MPD)
            {
                    addMyToDo(indent, eSaveFile, MPD);
            }
            return eKeyBehavior.Menus_Off;
        }

        private static eKeyBehavior m_Append_pageOnly(Object o)
        {
            string indent = MyDebug.GetIndent(nameof(m_Append_pageOnly));
            MyForms.Form_Editor.pageToAppend = getTopmostMyPage();
            if (MyForms.Form_Editor.pageToAppend == null)
            {
                string msg = "No page selected";
                SendMsgBox_OK(indent, msg, myDoNothing_OK);
            }
            else
            {
                MyForms.Form_Editor.whatToAppend = MyForms.Form_Editor.kPageOnly;
                addMyToDo(indent, ePickAppendFile, getTopmostPageDiag());
            }
            return eKeyBehavior.Menus_Off;
        }

        private static eKeyBehavior m_Keyboard_Off(Object o)
        {
            Keyboard_Off("");
            return eKeyBehavior.Menus_Off;
        }

        private static eKeyBehavior m_Append_allPages(Object o)
        {
            string indent = MyDebug.GetIndent(nameof(m_Append_allPages));
            MyForms.Form_Editor.pageToAppend = getTopmostMyPage();
            if (MyForms.Form_Editor.pageToAppend == null)
            {
                string msg = "No page selected";
                SendMsgBox_OK(indent, msg, myDoNothing_OK);
            }
            else
            {
                MyForms.Form_Editor.whatToAppend = MyForms.Form_Editor.kAllPages;
                addMyToDo(indent, ePickAppendFile, getTopmostPageDiag());
            }
            return eKeyBehavior.Menus_Off;
        }

        private static eKeyBehavior m_MakeEditable(Object o)
        {
            string indent = MyDebug.GetIndent(nameof(m_MakeEditable));
            addMyToDo(indent, eMakeEditable, getTopmostPageDiag());
            return eKeyBehavior.Menus_Off;
        }

        private static eKeyBehavior m_MakeReadOnly(Object o)
        {
            string indent = MyDebug.GetIndent(nameof(m_MakeReadOnly));
            addMyToDo(indent, eMakeReadOnly, getTopmostPageDiag());
            return eKeyBehavior.Menus_Off;
        }

        private static eKeyBehavior m_PDF(Object o)
        {
            var indent = MyDebug.GetIndent(nameof(m_PDF));
            MyForms.Form_Editor.Button_Pdf(indent);
            return eKeyBehavior.Menus_Off;
        }

        private static eKeyBehavior m_SaveAs(Object o)
        {
            string indent = MyDebug.GetIndent(nameof(m_SaveAs));
            DPrint($"{indent}: ");

            MyPageDiag mPD = getTopmostPageDiag();
            if (mPD is MyPageDiag mP_)
            {
                addMyToDo(indent, eFS_SaveAs, mP_);
            }
            return eKeyBehavior.Menus_Off;
        }

        public static eKeyBehavior Menu_Disconnect(Object o)
        {
            var indent = MyDebug.GetIndent(nameof(Menu_Disconnect));
            if (Connected_User) //was connected
                xCloud.DiscFromCloud_User(indent);
            return eKeyBehavior.Menus_Off;
        }

        private static eKeyBehavior m_Accts(Object o)
        {
            string indent = MyDebug.GetIndent(nameof(m_Accts));
            if (xCloud.isConnected_User())
            {
                addMyToDo(indent, eOpenForm, MyForms.eForms.eForm_Register__Accts);
            }
            else
            {
                DPrint($"{indent}  not logged in: '{MyCntx.Current_Login.UserName}'");
                SendMsgBox_WaitForOK(indent, "Not logged in", "You must be logged in", "to access this page");
            }
            return eKeyBehavior.Menus_Off;
        }

        private static eKeyBehavior m_Register(Object o)
        {
            string indent = MyDebug.GetIndent(nameof(m_Register));
            if (xCloud.isConnected_User())
            {
                addMyToDo(indent, eOpenForm, MyForms.eForms.eForm_Register);
            }
            else
            {
                DPrint($"{indent}  not logged in: '{MyCntx.Current_Login.UserName}'");
                SendMsgBox_WaitForOK(indent, "Not logged in", "You must be logged in", "to access this page");
            }
            return eKeyBehavior.Menus_Off;
        }

        private static eKeyBehavior m_Test(Object o)
        {
            string indent = MyDebug.GetIndent(nameof(m_Test));
            return eKeyBehavior.Menus_Off;
        }

        public static eKeyBehavior m_Profile(Object o)
        {
            string indent = MyDebug.GetIndent(nameof(m_Profile));
            if (xCloud.isConnected_User())
            {
                MyForms.getTopInstance().TurnMsg_On(indent, "Please Wait", "Opening the Profile Page.");
                addMyToDo(indent, eOpenForm, MyForms.eForms.eForm_Profile);
            }
            else
            {
                DPrint($"{indent}  not logged in: '{MyCntx.Current_Login.UserName}'");
                SendMsgBox_WaitForOK(indent, "Not logged in", "You must be logged in", "to access this page");
            }
            return eKeyBehavior.Menus_Off;
        }

        public static eKeyBehavior m_CloseMenus(Object o)
        {
            string indent = MyDebug.GetIndent(nameof(m_CloseMenus));
            addMyToDo(indent, eButton_Escape);
            return eKeyBehavior.Menus_Off;
        }

        private static eKeyBehavior Menu_RemoteControl(Object o)
        {
            string indent = MyDebug.GetIndent(nameof(Menu_RemoteControl));
            MyMenuItem mMI = ((MyBase)o).Get_myMenuItem(false);
            if (mMI.Checked)
            {
                mMI.Checked = false;
            }
            return eKeyBehavior.Menus_Off;
        }

        public static eKeyBehavior m_CreateBugReport(Object o)
        {
            string indent = MyDebug.GetIndent(nameof(m_CreateBugReport));
            MyForms.getTopInstance().TurnMsg_On(indent, "Please wait,", "checking for valid account.");
            addMyToDo(indent, eOpenBugReport);
            return eKeyBehavior.DoNothing;
        }

        public static void open_the_BR_page()
        {
            string indent = MyDebug.GetIndent(nameof(open_the_BR_page));
            MyForms.getTopInstance().TurnMsg_On(indent, "Please Wait", "Opening the Bug Report Page.");
                addMyToDo(indent, eOpenForm, MyForms.eForms.eForm_BugReport);
        }

        public static eKeyBehavior m_ClearDebug(Object o)
        {
            string indent = MyDebug.GetIndent(nameof(m_ClearDebug));
            string full_path_name = MyDebug_FullPathName;
            MyDebugFile?.Flush();
            MyDebugFile?.Close();
            MyDebugFile = null;
            MyDebugFile = FileIO.GetDebugTraceFile(indent, out string full_path_name_, out string dir, out DateTime dt);
            MyDebug_FullPathName = full_path_name_;
            if (isValid(full_path_name_))
            {
                string sOut = DPrint_Output($"{indent}  full_path_name: {full_path_name_}");
                DPrint_eyeCatcher(sOut);
                DPrint_Output($"{indent} after getting stream:");
            }
            return eKeyBehavior.DoNothing;
        }

        public static eKeyBehavior m_MakeCall(Object o)
        {
            string indent = MyDebug.GetIndent(nameof(m_MakeCall));
            return eKeyBehavior.DoNothing;
        }

        public static eKeyBehavior m_ClearUserData(Object o)
        {
            string indent = MyDebug.GetIndent(nameof(m_ClearUserData));
            MyFileSystem.ResetUserSetup(indent);
            return eKeyBehavior.DoNothing;
        }

        public static eKeyBehavior m_ClearAppData(Object o)
        {
            string indent = MyDebug.GetIndent(nameof(m_ClearAppData));
            MyFileSystem.ResetFactorySetup(indent);
            return eKeyBehavior.DoNothing;
        }

        public static eKeyBehavior m_DeleteAccount(Object o)
        {
            string indent = MyDebug.GetIndent(nameof(m_DeleteAccount));

            SendMsgBox_OK_Cancel(indent, "Delete account is available online ", "Open  www.calc-notes.example ?", onOK_DeleteAcctMessage, myDoNothing_OK);
            return eKeyBehavior.DoNothing;
        }
        public static bool onOK_DeleteAcctMessage(string indent)
        {
            indent = MyDebug.GetIndent(nameof(onOK_DeleteAcctMessage));
            GoToWebLink(indent, "http://www.calc-notes.example");
            return false;
        }
        public static bool onOK_DeleteAcct(string indent, MyForms.MyFormType _this_caller_)
        {
            indent = MyDebug.GetIndent(nameof(onOK_DeleteAcct));
            var theF = MyForms.getTopInstance();
            DPrint($"{theF?.NamedPtr} ");
            theF?.TurnMsg_Off(indent);

            string deleteName = MyForms.Form_Enter.cleanupName(MyForms.Form_Enter._myDelAcct_TB.myText);
            MyForms.Form_Enter.whichEnterForm = MyForms.Form_Enter.enterForm.none;
            MyForms.CloseForm_DoPop(MyForms.eForms.eForm_Enter);
            return true;
        }

        private static bool check_clear_recent(string indent, string path, int num)
        {
            bool _valid_ = MyFileSystem.MyFileExists(indent, path);
            if (!_valid_)
            {
                MyCntx.removeFromHistoryList(indent, num - 1);
                return false;
            }
            return true;
        }
        private static eKeyBehavior check_open_recent(string indent, string path, int num)
        {
            if (check_clear_recent(indent, path, num))
            {
                MyFileInfo FI = MyFileInfo.make_myDocs_FileInfo(indent, null, path, false);
                if (isFileOpen(indent, FI))
                {
                    DPrint($"{indent}File is already open: {FI.namedPtr}  ");
                    bringFileToFront(indent, FI);
                    MyForms.OpenForm(indent, MyForms.getForm(MyForms.eForms.eForm_Editor));
                }
                else
                    MyFilePicker.Do_FileOpen(indent, FI, out _, false, false, out _);
            }
            else
            {
                string pathStr = MyFileSystem.getLast_3_PartsOfPath(path);
                SendMsgBox_OK(indent, $"{pathStr}", "does not exist and will be removed from history.");
            }
            return eKeyBehavior.Menus_Off;
        }

        private static eKeyBehavior m_RecentOpen_1(Object o)
        {
            string indent = MyDebug.GetIndent(nameof(m_RecentOpen_1));
            return check_open_recent(indent, recents_path_1, 1);
        }
        private static eKeyBehavior m_RecentOpen_2(Object o)
        {
            string indent = MyDebug.GetIndent(nameof(m_RecentOpen_2));
            return check_open_recent(indent, recents_path_2, 2);
        }
        private static eKeyBehavior m_RecentOpen_3(Object o)
        {
            string indent = MyDebug.GetIndent(nameof(m_RecentOpen_3));
            return check_open_recent(indent, recents_path_3, 3);
        }
        private static eKeyBehavior m_RecentOpen_4(Object o)
        {
            string indent = MyDebug.GetIndent(nameof(m_RecentOpen_4));
            return check_open_recent(indent, recents_path_4, 4);
        }
        private static eKeyBehavior m_RecentOpen_5(Object o)
        {
            string indent = MyDebug.GetIndent(nameof(m_RecentOpen_5));
            return check_open_recent(indent, recents_path_5, 5);
        }
        private static eKeyBehavior m_RecentOpen_6(Object o)
        {
            string indent = MyDebug.GetIndent(nameof(m_RecentOpen_6));
            return check_open_recent(indent, recents_path_6, 6);
        }

        private static eKeyBehavior m_About(Object o)
        {
            string indent = MyDebug.GetIndent(nameof(m_About));
            addMyToDo(indent, eOpenForm, MyForms.eForms.eForm_About);
            return eKeyBehavior.Menus_Off;
        }

        public static eKeyBehavior m_Subscription(Object o)
        {
            string indent = MyDebug.GetIndent(nameof(m_Subscription));
            addMyToDo(indent, eGoTo_TMA_Web);
            return eKeyBehavior.Menus_Off;
        }

        public static void removeWarning(Object NA)
        {
        }

        public static long getFreeRunClkCurrent()
        {
            return MyClk.CurrentRunTime();
        }

        public static bool isValid__(string str)
        {
            return str != null && !str.Equals("");
        }

        public static void setMBs_Deleted(string indent, MyLinkedList<MyLinkedList<MyBase>> lists)
        {
            if (isValid(lists))
            {
                var each = new MyForEach<MyLinkedList<MyBase>>(lists.ToArray(), false, -1);
                while (each.inRange)
                {
                    indent = $"{indent}[{each.currentIdx}]: ";
                    setMBs_Deleted(indent, each.current);
                    each.next();
                }
            }
        }

        public static void setMBs_Deleted(string indent, MyLinkedList<MyBase> list)
        {
            if (isValid(list, 1))
            {
                var each = new MyForEach<MyBase>(list.ToArray(), false, -1);
                while (each.inRange)
                {
                    each.current.setIsDeleted();
                    each.next();
                }
            }
        }
    }
}
