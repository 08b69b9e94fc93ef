/*
 * Drives sign-in and first cloud sync as a step machine, and defines the sign-in form's event
 * handlers and part of a profile form. Connect_sync runs one step per call. While the loop goes
 * on, each step queues a delay and an eButton_Connect to-do, with ConnectingState carrying
 * progress between calls. StartBackgroundLogin stores the typed credentials in MyCntx.theContext
 * and either goes offline or queues eButton_Connect_Start. Click_Handler maps
 * "Form_Signin_<kind>__<control>" strings to handlers. Form_Profile keeps one lazily built
 * instance whose controls come from an XML layout and are fetched by name.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows;
using System.IO;
using System.Runtime.CompilerServices;
using DebugStuff;
using TMA_Cloud;
using static DebugStuff.Global;

namespace FenvaTra
{
    public partial class MyForms
    {
        public partial class Form_Signin : MyFormType
        {
            /// <summary>
            /// Runs exactly one step of the login-and-sync sequence selected by ConnectingState and
            /// advances it. A failed login jumps to eEndState. Case 7 holds the state in place
            /// until APP.Sync_Cloud_Complete is set. Cases 8 and eEndState stop the loop; every
            /// other handled step ends by posting a progress message and re-queuing itself.
            /// </summary>
            public static void Connect_sync(String indent)
            {
                // Taken at the start of this call, so the time printed in case 8 covers only that
                // final step.
                long clkStart = APP.getFreeRunClkCurrent();

                // Stays true unless a step ends the sequence; it decides below whether another
                // step is queued.
                bool go_loop = true;
                // prog is the main progress line and progMe1 a secondary line. Both are passed to
                // addProgressMsg, and an empty string is passed when a step sets neither.
                String prog = "";
                String progMe1 = "";
                // Terminal state value. No case 9 exists, so after case 8 the next queued call
                // would find none, but case 8 clears go_loop so none is queued.
                const int eEndState = 10;

                MyDebug.DPrint(sprintf("{0} ConnectingState: {1}",indent,ConnectingState));

                // Post-increment: the switch sees the old value while ConnectingState already
                // holds the next one. For example, entering with 4 runs case 4 and leaves 5 for
                // the next call.
                switch (ConnectingState++)
                {
                    case 0:
                        prog = "Doing login...";
                        MyDebug.DPrint(sprintf("{0} nextProg1: {1}", indent, prog));
                        break;

                    case 1:
                    case 2:
                        // A second increment on top of the switch's. Entering at 1 leaves the
                        // state at 3 (runs case 3 next). Entering at 2 leaves it at 4, which skips
                        // the connected-button step.
                        ConnectingState++;              // go afte login

                        // CompleteLogin shows any error message itself and returns false. Here
                        // only the sequence is shut down and both cloud clients are closed.
                        if (!CompleteLogin(indent, Login_ReturnStatus))
                        { // not valid login;
                            go_loop = false;
                            // Overwrites the incremented value, so the next call, if one were
                            // queued, would take the eEndState branch.
                            ConnectingState = eEndState;
                            loggedIn = false;
                            // Null-conditional calls, so a client that was never created is
                            // skipped rather than throwing.
                            xCloud.myClient_User?.CloseClient(indent);
                            xCloud.myClient_Admin?.CloseClient(indent);
                            prog = "Login failed...";
                            MyDebug.DPrint(sprintf("{0} nextProg1: {1}", indent, prog));
                        }
                        else
                        {
                            loggedIn = true;
                            // Local setup must run in this order. First the internal app
                            // directory, then the per-user context file (created with the current
                            // time if absent), then the local directory and initial cloud files,
                            // and only then the context restore that reads them.
                            MyFileSystem.Verify_InternalApp_Dir(indent, initializeDirAndFiles_user);
                            String xml_file = Path.Combine(MyFileSystem.getAppData_UsersDir(initializeDirAndFiles_user), xCloud.kCloudFile_Name__Cntx);
                            if (!MyFileSystem.MyFileExists(indent, xml_file))
                            {
                                MyCntx.SaveOrCreate_Context(indent, DateTime.Now, initializeDirAndFiles_user);
                            }
                            MyFileSystem.VerifyCreate_Local_Dir(indent);
                            xCloud.CreateInitialDirAndFiles(indent);
                            // If the local context cannot be restored for this user, a fresh one
                            // is written with a default date and an empty user, so later steps
                            // always have a context.
                            if (!MyCntx.RestoreContext_Local(indent, initializeDirAndFiles_user))
                            { // nlt03
                                MyCntx.SaveOrCreate_Context(indent, default(DateTime), "");
                            }
                            prog = "Setting connected...";
                            MyDebug.DPrint(sprintf("{0} nextProg1: {1}", indent, prog));
                        }
                        break;
                    case 3:
                        // Only reached when the login step was entered at state 1.
                        APP.SetButton_Connected(indent);
                        prog = "Restore user context..";
                        MyDebug.DPrint(sprintf("{0} nextProg1: {1}", indent, prog));
                        break;
                    case 4:
                        // Cleared before the cloud sync is queued in case 5, so case 7 waits for
                        // the sync to finish rather than seeing a stale true.
                        APP.Sync_Cloud_Complete = false;
                        // Falls back to a default context, the same as after the local restore,
                        // when the last-login context cannot be restored.
                        if (!MyCntx.RestoreCntx_LastLogin(indent, ""))
                        { // nlt04
                            MyCntx.SaveOrCreate_Context(indent, default(DateTime), "");
                        }

                        prog = "Syncing with cloud....";
                        MyDebug.DPrint(sprintf("{0} nextProg1: {1}", indent, prog));
                        break;
                    case 5:
                        // Only queues the sync; completion is detected later through
                        // APP.Sync_Cloud_Complete in case 7.
                        APP.addMyToDo(indent, APP.eBG__ToDo.eSync_Cloud);
                        MyDebug.DPrint(sprintf("{0} eSync_Cloud", indent));
                        break;
                    case 6:
                        // Reset here so the item count shown in case 7 starts from zero for this
                        // sync.
                        APP.Sync_Cloud_Cntr = 0;
                        APP.getFilePicker(indent).LoadPickerList_Root(indent);
                        MyDebug.DPrint(sprintf("{0} load picker", indent));
                        break;
                    case 7:
                        if (!APP.Sync_Cloud_Complete)
                        {
                            prog = "Syncing with Cloud...";
                            // Integer division of the counter by two. For example, a counter of 7
                            // displays "Checking 3 items", and 0 or 1 displays "Checking 0 items".
                            progMe1 = "Checking " + (APP.Sync_Cloud_Cntr / 2).ToString() + " items";
                            // Undoes the switch's increment, so the next queued call runs case 7
                            // again. This is the polling loop that waits for the sync.
                            ConnectingState--;
                        }
                        else
                        {
                            prog = "Finish syncing...";
                        }
                        MyDebug.DPrint(sprintf("{0} nextProg1: {1}", indent, prog));
                        break;
                    case 8:
                        MyCntx.SyncContext(indent);
                        prog = "Open Home Page...";
                        // Last step: no further step is queued, and the progress panel is closed
                        // below on every path.
                        go_loop = false;

                        // Opens nothing when the login failed or when haveNewRevMsg is set; in
                        // both cases only the progress panel is turned off.
                        if ((loggedIn)
                         && !haveNewRevMsg)
                        {
                            MyDebug.DPrint(sprintf("{0}{1} Done, open home page: {2}", indent, xCloud.myClient_User.NamedPtr, MyClk.SinceLast(ref clkStart)));   // cct07 error after login takes to log
                            // A file list waiting to be opened takes priority over the normal
                            // picker page. It is dropped once and then cleared so a later sign-in
                            // does not reopen it.
                            if (PendingOpen_FileList != null)
                            {
                                MyFileSystem.myFS_DoFileDrop(indent, PendingOpen_FileList);
                                setPendingOpen(indent, null);   // opened once, not at each later sign-in
                            }
                            else
                            {
                                // Restores the context for the user now logged in (not
                                // initializeDirAndFiles_user as in the login step), with the same
                                // default-context fallback.
                                if (!MyCntx.RestoreContext_Local(indent, MyCntx.Current_Login.UserName))
                                { // nlt10
                                    MyCntx.SaveOrCreate_Context(indent, default(DateTime), "");
                                }

                                Form_Home._this_.UpdateHistoryList(indent);        // to account for login lag time

                                // The picker form is opened through the to-do queue, not directly.
                                APP.addMyToDo(indent, APP.eToDo.eOpenForm, MyForms.eForms.eForm_Picker);
                            }
                        }
                        TurnOff_ProgressPanel(indent);
                        break;
                    // Reached only through the login-failure path; it closes the progress panel
                    // without queuing another step.
                    case eEndState:
                        go_loop = false;
                        TurnOff_ProgressPanel(indent);
                        break;
                }
                // When go_loop holds, the delay is queued before the next eButton_Connect, so the
                // UI gets a pass between steps and the progress text can be drawn.
                if (go_loop)
                {
                    addProgressMsg(indent, kMsg_LoginAndSync, prog, progMe1);

                    // nlt06 add a processing delay
                    APP.addDoNothingDelay(indent);
                    APP.addMyToDo(indent, APP.eToDo.eButton_Connect);
                }
            }
            /// <summary>
            /// Turns the login result into a bool and, on failure, reports it to the user. The
            /// connected button is set to disconnected and the error is mapped to readable text. A
            /// message box then names the last user, except for "UserNotValidated" errors, which
            /// return false without any box.
            /// </summary>
            private static bool CompleteLogin(String indent, bool returnStatus)
            {
                if (!returnStatus)
                { // not valid login;
                    MyDebug.DPrint(sprintf("{0}{1} Login failed", indent, xCloud.myClient_User.NamedPtr));

                    APP.SetButton_Disconnected(indent);
                    MyDebug.DPrint(sprintf("{0}{1}", indent, Login_ErrMsg));

                    // The raw error and a fallback text are handed to CloudCnct.getUserMsg, and
                    // the text it returns is then matched against known codes below.
                    String errMsg = TMA_Cloud.CloudCnct.getUserMsg(Login_ErrMsg, "Please check internet connection.5");               // cct21
                    MyDebug.DPrint(sprintf("{0}{1}", indent, errMsg));
                    // Checks for null before Contains, so a missing Login_ErrMsg just falls
                    // through to the message box.
                    if (Login_ErrMsg != null && Login_ErrMsg.Contains("UserNotValidated"))
                    {
                        return false;
                    }
                    if (errMsg == "InvalidPass") errMsg = "Invalid Password";
                    if (errMsg == "InvalidPass") errMsg = "Invalid Password";
                    // Account error codes are matched by their enum names from ErrReason.enumErr,
                    // so the strings returned by getUserMsg must equal those names exactly for the
                    // friendlier text to replace them.
                    if (errMsg == TMA_Cloud.ErrReason.enumErr.Account__TrialExpired.ToString()) errMsg = "Trial period expired";
                    if (errMsg == TMA_Cloud.ErrReason.enumErr.Account__TrialExpiresSoon.ToString()) errMsg = "Trial period expires soon";
                    if (errMsg == TMA_Cloud.ErrReason.enumErr.Account__AccountCancelled.ToString()) errMsg = "Account has been cancelled";
                    if (errMsg == TMA_Cloud.ErrReason.enumErr.Account__AccountCancelsSoon.ToString()) errMsg = "Account will cancels soon";
                    // Shown with MyCntx.theContext.Last_UserName, which StartBackgroundLogin sets
                    // before the login is queued.
                    APP.SendMsgBox_OK(indent, "Unable to connect user:", MyCntx.theContext.Last_UserName, errMsg);
                    return false;
                }
                else
                {
                    MyDebug.DPrint(sprintf("{0}{1} Logged In", indent, xCloud.myClient_User.NamedPtr));

                    return true;
                }
            }
            /// <summary>
            /// Callback for the error box's OK: hides the progress panel and returns true.
            /// </summary>
            public static bool errorMsg_OK(String indent)
            {
                TurnOff_ProgressPanel(indent);
                return true;
            }
            /// <summary>
            /// Records the entered user, password, class name and file in the shared context and
            /// saves it before any connection starts. A later step of the login sequence therefore
            /// has these values to work with. After saving, it either enters offline mode or queues
            /// eButton_Connect_Start.
            /// </summary>
            public static void StartBackgroundLogin(String indent, String user, String pass, String class_name, String fileXml)
            {
                MyCntx.theContext.Last_UserName = user;
                MyCntx.theContext.Password = pass;
                MyCntx.theContext.ClassName = class_name;
                MyCntx.theContext.Last_ClassName = class_name;         // use this as the last class name for startup
                MyCntx.theContext.Last_FileXml = fileXml; // load the particular file

                // The password is kept as Last_Password only when the remember checkbox is
                // checked; otherwise an empty string is saved in its place.
                if (_myRememberCB.checkState)
                {
                    MyCntx.theContext.Last_Password = pass;
                }
                else
                {
                    MyCntx.theContext.Last_Password = "";
                }
                // Saved before branching, so both the offline path and the connected path start
                // from the stored last context.
                MyCntx.SaveOrCreate_LastCntx(indent);


                if (isLocalOnly)
                {
                    WorkOffline_OK(indent, user);
                }
                else
                {
                    MyDebug.DPrint(sprintf("{0} Restored ============================================ {1}", indent, user));
                    APP.addMyToDo(indent, APP.eToDo.eButton_Connect_Start);
                }
            }
            /// <summary>
            /// Cancel callback: clears the form's message and the progress panel and returns true.
            /// </summary>
            public static bool myDoCancel_callback(String indent)
            {
                MyDebug.DPrint(sprintf("{0}", indent));
                _this_.TurnMsg_Off(indent);
                TurnOff_ProgressPanel(indent);
                return true;
            }
            /// <summary>
            /// OK callback that switches to offline work. It takes the user name from the user text
            /// box, queues a reload of the local file information, then opens a pending file drop
            /// if there is one, otherwise the home page.
            /// </summary>
            public static bool myDoOK_callback(String indent)
            {
                MyDebug.DPrint(sprintf("{0} working offline", indent));
                workingOffline = true;
                MyCntx.Current_Login.UserName = _myUserTB.myText;
                _this_.TurnMsg_Off(indent);
                TurnOff_ProgressPanel(indent);
                APP.addMyToDo(indent, APP.eToDo.eReload_FileInfo_local);

                if (PendingOpen_FileList != null)
                {
                    MyFileSystem.myFS_DoFileDrop(indent, PendingOpen_FileList);
                }
                else
                {
                    APP.addMyToDo(indent, APP.eToDo.eOpenHomePage, MyForms.eForms.eForm_Signin);
                }
                return true;
            }
            /// <summary>
            /// After the reset-password message is closed, the password box is filled with
            /// xCloud.kDefaultPassword.
            /// </summary>
            public static bool myDoOK_callback_resetPass(String indent)
            {
                MyDebug.DPrint(sprintf("{0} reset password", indent));
                _this_.TurnMsg_Off(indent);
                TurnOff_ProgressPanel(indent);
                _myPassTB.myText = TMA_Cloud.xCloud.kDefaultPassword;

                return true;
            }
            public static void PN_Clk__iconWait(String indent)
            {
            }
            public static void PN_Clk__iconPanel(String indent)
            {
                doIconButton();
            }

            /// <summary>
            /// On the login page the back button rebuilds the sign-in view through setupSignIn; on
            /// any other page it navigates back for this form's type.
            /// </summary>
            public static void BT_Clk__backBut(String indent)
            {
                if (!loginPage)
                {
                    doBackButton(indent, _this_.theType);
                }
                else
                {
                    setupSignIn(indent);
                }
            }
            public static void PN_Clk__waitPnl(String indent)
            {
            }
            public static void PN_Clk__msgIcon(String indent)
            {
            }
            public static void PN_Clk__msgPnl(String indent)
            {
            }
            public static void PN_Clk__signingInPnl(String indent)
            {
            }
            /// <summary>
            /// Clicking the empty main panel moves focus to the user text box, so neither box keeps
            /// the text cursor it had.
            /// </summary>
            public static void PN_Clk__mainPnl(String indent)
            {
                MyDebug.DPrint(sprintf("{0} unfocus the TB's", indent, _this_.NamedPtr));
                _myUserTB.setFocus(indent);
            }
            /// <summary>
            /// Handles the placeholder for the one text box given by calling its
            /// ProcPlcHolder_Focus.
            /// </summary>
            public static void processAllPlaceholders(String indent, MyControl_TextBox? tb)
            {
                tb.ProcPlcHolder_Focus(indent);
            }
            /// <summary>
            /// On focus of the password box: placeholder handling, marking it as the selected text
            /// box, automatic keyboard and a redraw of both boxes. The show-password button is
            /// reset to off, and a keyboard redraw is queued when a keyboard exists.
            /// </summary>
            public static void TB_Foc__PassTB(String indent)
            {
                MyDebug.DPrint(sprintf("{0} here:  ", indent));
                processAllPlaceholders(indent, _myPassTB);
                APP.setSelected_MyTextBox_only(indent, _myPassTB.getMyVS()?.GetChild_myTextBox());

                MyKeyboard.Keyboard_AutoOn(indent);
                _myShowPWBut.setState(indent, false);
                _myPassTB.refreshMe_BM(indent);
                _myUserTB.refreshMe_BM(indent);

                if (APP.CurrentKeyboard != null)
                {
                    APP.addMyToDo(indent, APP.eToDo.eRefreshMB, APP.CurrentKeyboard);
                }
                else
                {
                    MyDebug.DPrint(sprintf("{0} no current Keyboard:  ", indent));
                }
            }
            /// <summary>
            /// Same steps as the password-box focus handler, except that the show-password button
            /// is left in its current state.
            /// </summary>
            public static void TB_Foc__UserTB(String indent)
            {
                MyDebug.DPrint(sprintf("{0} here:  ", indent));
                processAllPlaceholders(indent, _myUserTB);
                APP.setSelected_MyTextBox_only(indent, _myUserTB.getMyVS()?.GetChild_myTextBox());

                MyKeyboard.Keyboard_AutoOn(indent);
                _myPassTB.refreshMe_BM(indent);
                _myUserTB.refreshMe_BM(indent);
                if (APP.CurrentKeyboard != null)
                {
                    APP.addMyToDo(indent, APP.eToDo.eRefreshMB, APP.CurrentKeyboard);
                }
                else
                {
                    MyDebug.DPrint(sprintf("{0} no current Keyboard:  ", indent));
                }
            }
            /// <summary>
            /// The class box has no focus handling of its own; it only redraws the user and
            /// password boxes.
            /// </summary>
            public static void TB_Foc__ClassTB(String indent)
            {
                _myPassTB.refreshMe_BM(indent);
                _myUserTB.refreshMe_BM(indent);
            }
            /// <summary>
            /// The unfocus event runs from the queue, after a click on the other box has already
            /// selected that one; only this box's own selection is cleared.
            /// </summary>
            public static void TB_Unfoc__PassTB(String indent)
            {
                if (APP.Selected_MyTextBox == _myPassTB.myTextBox) APP.setSelected_MyTextBox(indent, null);
                _myPassTB.refreshMe_BM(indent);
            }
            /// <summary>
            /// Clears the selection only when it is still this box, matching the password box's
            /// rule.
            /// </summary>
            public static void TB_Unfoc__UserTB(String indent)
            {
                if (APP.Selected_MyTextBox == _myUserTB.myTextBox) APP.setSelected_MyTextBox(indent, null);
                // Writing myText back to itself runs the current text through the property's
                // setter again before the redraw.
                _myUserTB.myText = _myUserTB.myText;
                _myUserTB.refreshMe_BM(indent);
            }
            public static void TB_Chngd__PassTB(String indent)
            {
                _myPassTB.refreshMe_BM(indent);
            }
            public static void TB_Chngd__UserTB(String indent)
            {
                _myUserTB.refreshMe_BM(indent);
            }

            /// <summary>
            /// Maps the event string "Form_Signin_&lt;kind&gt;__&lt;control&gt;" to its handler. It
            /// returns false only for strings not listed, so the caller can tell an unhandled
            /// event. Listed labels with empty cases still return true.
            /// </summary>
            public override bool Click_Handler(String indent, String method_str)
            {
                bool return_status = true;
                MyDebug.DPrint(sprintf("{0} method_str:  {1}  ", indent, method_str));
                switch (method_str)
                {
                    case "Form_Signin_BT_Clk__backBut": BT_Clk__backBut(indent); break;
                    case "Form_Signin_BT_Clk__forwardBut": doForwardButton(indent); break;
                    case "Form_Signin_BT_Clk__connectedBut": BT_Clk__connectedBut(indent); break;
                    case "Form_Signin_BT_Clk__hamburgerBut": BT_Clk__hamburgerBut(indent); break;
                    case "Form_Signin_BT_Clk__helpBut": BT_Clk__helpBut(indent); break;
                    case "Form_Signin_BT_Clk__homeBut": BT_Clk__homeBut(indent); break;
                    case "Form_Signin_BT_Clk__keyboardBut": BT_Clk__keyboardBut(indent); break;
                    case "Form_Signin_BT_Clk__loginBut": BT_Clk__loginBut(indent, false); break;
                    case "Form_Signin_BT_Clk__rememberCB": BT_Clk__myRememberCB(indent); break;
                    case "Form_Signin_BT_Clk__createAcctBut": BT_Clk__createAcctBut(indent, false); break;
                    case "Form_Signin_BT_Clk__openPickerBut": BT_Clk__openPickerBut(indent); break;
                    // The show-password button is redrawn right after its handler so its new state
                    // appears at once.
                    case "Form_Signin_BT_Clk__showPWBut": BT_Clk__showPWBut(indent, false); _myShowPWBut.refreshMe_BM(indent); break;
                    // The offline button shares the login handler, with true selecting the offline
                    // variant.
                    case "Form_Signin_BT_Clk__offlineBut": BT_Clk__loginBut(indent, true); break;
                    case "Form_Signin_BT_Clk__resetPassBut": BT_Clk__resetPassBut(indent); break;
                    case "Form_Signin_BT_Clk__betaBut":
                    case "Form_Signin_BT_Clk__betaLblBut": BT_Clk__betaBut(indent); break;
                    case "Form_Signin_PN_Clk__contentPnl": PN_Clk__contentPnl(indent); break;
                    // Clicks on the button panel go to the content panel's handler.
                    case "Form_Signin_PN_Clk__buttonPnl": PN_Clk__contentPnl(indent); break;
                    case "Form_Signin_PN_Clk__headerPnl": PN_Clk__headerPnl(indent); break;
                    case "Form_Signin_PN_Clk__iconPanel": PN_Clk__iconPanel(indent); break;
                    case "Form_Signin_PN_Clk__mainPnl": PN_Clk__mainPnl(indent); break;
                    case "Form_Signin_PN_Clk__signingInPnl": PN_Clk__signingInPnl(indent); break;
                    case "Form_Signin_TB_Chngd__PassTB": TB_Chngd__PassTB(indent); break;
                    case "Form_Signin_TB_Chngd__UserTB": TB_Chngd__UserTB(indent); break;
                    // Focus events also move the form's navigation index to the focused box, so
                    // keyboard navigation continues from there.
                    case "Form_Signin_TB_Foc__PassTB": TB_Foc__PassTB(indent); _this_.Nav_setCurrentIdx(PassTB()); break;
                    case "Form_Signin_TB_Foc__UserTB": TB_Foc__UserTB(indent); _this_.Nav_setCurrentIdx(UserTB()); break;
                    case "Form_Signin_TB_Unfoc__PassTB": TB_Unfoc__PassTB(indent); break;
                    case "Form_Signin_TB_Unfoc__UserTB": TB_Unfoc__UserTB(indent); break;
                    case "Form_Signin_TB_Foc__ClassTB": TB_Foc__ClassTB(indent); break;
                    case "Form_Signin_BT_Clk__adminBut1": BT_Clk__adminBut1(indent); break;
                    case "Form_Signin_BT_Clk__vid1BT": BT_Clk__vid_1_But(indent); break;
                    case "Form_Signin_BT_Clk__touchBehaviorBut": BT_Clk__touchBehaviorBut(indent); break;
                    // Clicking any of these three labels dumps the form's layout through DumpForm.
                    case "Form_Signin_LB_Clk__Lbl_1":
                    case "Form_Signin_LB_Clk__Lbl_2":
                    case "Form_Signin_LB_Clk__Lbl_3":
                        DumpForm(indent, _this_, false);
                        break;
                    case "Form_Signin_LB_Clk__passLbl":
                        break;
                    case "Form_Signin_LB_Clk__userLbl":
                        break;
                    case "Form_Signin_LB_Clk__progLbl":
                        break;
                    case "Form_Signin_LB_Clk__signingInLbl":
                        break;
                    case "Form_Signin_LB_Clk__titleLbl":
                        break;
                    case "Form_Signin_LB_Clk__progLbl_1":
                        break;
                    case "Form_Signin_LB_Clk__progLbl_2":
                        break;
                    case "Form_Signin_LB_Clk__progLbl_3":
                        break;
                    case "Form_Signin_LB_Clk__orgLbl":
                        break;
                    // Unknown event strings are reported back as unhandled.
                    default:
                        return_status = false;
                        break;
                }
                return return_status;
            }
        }
        public partial class Form_Profile : MyFormType
        {
            /// <summary>
            /// Single instance of the form, null until makeInstance builds it.
            /// </summary>
            private static Form_Profile?___inst = null;

            /// <summary>
            /// These flags are static, so they belong to the class and outlive any one form
            /// instance.
            /// </summary>
            public static bool haveNewPicture = false;
            public static bool _verifiedNewUser = false;
            public static bool _clearPicture = false;
            private static bool firstTime = true;
            public static bool showPW;
            private static bool doingVerifyCode = false;
            public static bool LeaveVerifiedUserFlags_Once = false;

            public static bool haveInstance()
            {
                return ___inst != null;
            }
            /// <summary>
            /// Builds the form at most once: later calls see a non-null instance and do nothing.
            /// </summary>
            public static void makeInstance(String indent)
            {
                if (___inst == null)
                {
                    ___inst = new Form_Profile();
                    StartBuildForm_Instance(indent, ___inst, true);
                }
            }
            /// <summary>
            /// Returns null until makeInstance has run.
            /// </summary>
            public static Form_Profile?_this_{            get            {                return ___inst;            }        }

            public Form_Profile() : base(MyForms.eForms.eForm_Profile)
            {
            }

            /// <summary>
            /// Nested panel layout of the profile form. Each control's name attribute is the name
            /// that the accessor methods below look up.
            /// </summary>
            private static String __xml_str__ = @"<class name=""Form_Profile"">   <class  type=""Panel"" name=""mainPnl""                                  >       <class  type=""Panel"" name=""contentPnlBrdr""                       >           <class  type=""Panel"" name=""contentPnl""                       >               <class  type=""Panel"" name=""nonKeyboardPnlBrdr""           >                   <class  type=""Panel"" name=""nonKeyboardPnl""           >                       <class  type=""Panel"" name=""picturePnlBdr""        >                           <class  type=""Panel"" name=""picturePnl""       >                               <class  type=""Label"" name=""CurrentUserLbl""  text=""Username"" ></class>                               <class  type=""BitMap"" name=""iconPB""      ></class>                               <class  type=""Button"" name=""loadPicBut""  text=""Load"" ></class>                               <class  type=""Button"" name=""clrPicBut""   text=""Clr"" ></class>                               <class  type=""Button"" name=""saveBut""     text=""Save Changes"" ></class>                           </class>                       </class>                       <class  type=""Panel"" name=""textBoxPnlBdr""        >                           <class  type=""Panel"" name=""textBoxPnl""       >                               <class  type=""Label"" name=""classLbl""     text=""Nick Name"" ></class>                               <class  type=""Label"" name=""nicknameLbl""  text=""Nick Name"" ></class>                               <class  type=""TextBox"" name=""newPassTB""  pw=""true"" ></class>                               <class  type=""TextBox"" name=""classTB""    ></class>                               <class  type=""Button"" name=""showPWBut""   icon=""eye"" ></class>                               <class  type=""TextBox"" name=""nicknameTB""  ></class>                               <class  type=""TextBox"" name=""currPassTB""  pw=""true"" ></class>                               <class  type=""Label"" name=""userLbl""      text=""Username"" ></class>                               <class  type=""Label"" name=""pwRequiredLbl""  text=""Password required for changes"" ></class>                               <class  type=""Label"" name=""currPassLbl""  text=""Current Password"" ></class>                               <class  type=""Label"" name=""newPassLbl""   text=""New Password"" ></class>                           </class>                       </class>                       <class  type=""Label"" name=""verifyReasonLbl""      text=""Username/Changed Name have not been verified"" ></class>                   </class>               </class>               <class  type=""Panel"" name=""keyboardPnl""                  >                   <class  type=""BitMap"" name=""keyboardPB""              ></class>               </class>           </class>       </class>       <class  type=""Panel"" name=""headerPnl""                            >           <class  type=""Button"" name=""contactsBut""                     icon=""contacts_256"" ></class>           <class  type=""Button"" name=""openPickerBut""                   icon=""file_256"" ></class>           <class  type=""Button"" name=""tipsBut""                         icon=""tool_tip"" ></class>           <class  type=""Button"" name=""homeBut""                         icon=""home"" ></class>           <class  type=""Button"" name=""touchBehaviorBut""                ></class>           <class  type=""Button"" name=""iconBut""                         text=""Icon"" ></class>           <class  type=""Button"" name=""keyboardBut""                     icon=""keyboard"" ></class>           <class  type=""Button"" name=""helpBut""                         icon=""help"" ></class>           <class  type=""Button"" name=""forwardBut""                      icon=""nav_right_256"" ></class>           <class  type=""Button"" name=""hamburgerBut""                    icon=""hamburger"" ></class>           <class  type=""Button"" name=""backBut""                         icon=""nav_left_256"" ></class>           <class  type=""Button"" name=""connectedBut""                    text=""Signin"" ></class>       </class>   </class> </class>";
            /// <summary>
            /// Each accessor passes the form name and a control name from the XML to getInstance
            /// for the current instance. It then casts the result to that control's type, so a name
            /// missing from the XML cannot be found.
            /// </summary>
            private static MyControl_TextBox?currPassTB() {            return (MyControl_TextBox?)getInstance("Form_Profile", __METHOD__("currPassTB"), ___inst);        }
            private static MyControl_Button?hamburgerBut() {            return (MyControl_Button?)getInstance("Form_Profile", __METHOD__("hamburgerBut"), ___inst);        }
            private static MyControl_Label?currPassLbl() {            return (MyControl_Label?)getInstance("Form_Profile", __METHOD__("currPassLbl"), ___inst);        }
            private static MyControl_Label?userLbl() {            return (MyControl_Label?)getInstance("Form_Profile", __METHOD__("userLbl"), ___inst);        }
            private static MyControl_Label?newPassLbl() {            return (MyControl_Label?)getInstance("Form_Profile", __METHOD__("newPassLbl"), ___inst);        }
            private static MyControl_TextBox?newPassTB() {            return (MyControl_TextBox?)getInstance("Form_Profile", __METHOD__("newPassTB"), ___inst);        }
            private static MyControl_Button?saveBut() {            return (MyControl_Button?)getInstance("Form_Profile", __METHOD__("saveBut"), ___inst);        }
            private static MyControl_Button?loadPicBut() {            return (MyControl_Button?)getInstance("Form_Profile", __METHOD__("loadPicBut"), ___inst);        }
            private static MyControl_BitMap?iconPB() {            return (MyControl_BitMap?)getInstance("Form_Profile", __METHOD__("iconPB"), ___inst);        }
        }
    }
}
