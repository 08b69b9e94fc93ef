/*
 * Handles the sign-in form's keyboard input, its layout and its button actions, and runs the
 * login, offline, reset and create-account flows. ProcessKey receives queued to-do items and sends
 * most of them first to the shared HandleToDoTasks, then to its own navigation and button switch.
 * CalcFormSizes stacks the user and password rows in one bordered panel and puts the button panel
 * and the progress panel at the same spot below it, so TurnOn_ProgressPanel and
 * TurnOff_ProgressPanel swap which one shows. Login has two stages tracked by loginPage:
 * setupSignIn shows only the user name and create-account controls, and the first login press
 * calls setupLogin to reveal the password row. A second press cleans the input, resets
 * Current_Login and starts the background login behind the progress panel, and Connect_sync_1
 * later handles the cloud result.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Security.Cryptography;
using System.Windows.Forms;
using static FenvaTra.MyForms.Form_Editor;
using static FenvaTra.MyFileSystem;
using static FenvaTra.MyForms.Form_Signin;
using static FenvaTra.MyForms;
using static System.Net.WebRequestMethods;
using FenvaTra;
using static CalriZa.Program;
using static FenvaTra.MyDrawing;
using static FenvaTra.MyCntx;
using System.Security.Cryptography.X509Certificates;
using static FenvaTra.APP;
using static DebugStuff.MyDebug;
using static DebugStuff.Global;
using System.Drawing.Imaging;
using System.Net.Mime;
using System.Security.Policy;
using System.Net.NetworkInformation;
using static TMA_Cloud.xCloud;
using static FenvaTra.MyForms.Form_Home;
using static FenvaTra.MyForms.Form_Picker;
using System.Security.Cryptography.Xml;
using System.Net.Sockets;
using static FenvaTra.APP;
using Microsoft.Win32;
using DebugStuff;

namespace FenvaTra 
{
  public partial class MyForms
  {
    public partial class Form_Signin : MyForms.MyFormType {

      /// <summary>
      /// Returns true only when HandleToDoTasks consumes the item or Ctrl+M opens the menu. Every
      /// other path returns false, even after it has acted, because retval is never set to true.
      /// </summary>
      public override bool ProcessKey(string indent, MyToDo td) {
        eToDo todo = td._myToDo;

        MyDebug.DPrint(sprintf("{0}{1}      {2}", indent, NamedPtr, todo));

        bool retval = false;

        // Ctrl+V with the user box's first child view selected goes to HandleToDoTasks only when
        // the clipboard text is valid. Otherwise the method returns false without reaching the
        // switch below. Ctrl+V anywhere else falls through to the general HandleToDoTasks call.
        if (td._myToDo == eToDo.eButton_Ctrl_V) {
          MyTextBox tb = Selected_MyTextBox;
          string cb_text;
          if (tb == _myUserTB?.getMyVS().ChildFirst()) {
            cb_text = Global.Get_SysClipboard(indent);
            if (isValid(cb_text)) {
              if (HandleToDoTasks(indent, td, this, _myUserTB, _myPassTB, null, null, null, null, null, null)) {
                return true;
              }
            }
            return false;
          }
        }

        if (HandleToDoTasks(indent, td, this, _myUserTB, _myPassTB, null, null, null, null, null, null)) {
          return true;
        }

        MyLinkedList<MyBase> rev_list = new MyLinkedList<MyBase>("");
        switch (todo) {
          case eToDo.none:
            retval = false;
            break;

          // Up and Shift+Tab move the selection back, and Down and Tab move it forward. The form
          // is refreshed so the highlight follows the selection.
          case eToDo.eButton_Up:
          case eToDo.eButton_Tab_Shifted:
            _this_.Nav_selectPrev(indent);
            _this_.refreshMe(indent);
            retval = false;
            break;

          case eToDo.eButton_Down:
          case eToDo.eButton_Tab:
            _this_.Nav_selectNext(indent);
            _this_.refreshMe(indent);
            retval = false;
            break;

          // Both boxes lose focus first so editing ends before an action runs. A selected checkbox
          // is toggled and reselected. Other buttons run their click handlers, and the offline
          // button reuses the login handler with offline set to true.
          case eToDo.eButton_Enter: {
            ClrFocus_UserTB(indent);
            ClrFocus_PassTB(indent);
            MyControl_Button btn = _this_.Nav_getSelected_Button(indent);
            if (btn != null) {
              if (btn.isCheckBox) {
                btn.toggleCheckState(indent);
                setSelected_Button(indent, btn.myVS, "ProcessKey", sourceFileName, 1252);
              } else {
                if (btn == _myLoginBut) {
                  BT_Clk__loginBut(indent);
                }
                if (btn == _myCreateAcctBut) {
                  BT_Clk__createAcctBut(indent);
                }
                if(btn == _myOfflineBut) {
                  BT_Clk__loginBut(indent, true);
                }
                if(btn == _myResetPassBut)
                  BT_Clk__resetPassBut(indent);
              }
            } else {

              // With no button selected, Enter acts as Enter in a text box. TB_EnterKey ignores
              // its argument and always starts the login handler.
              TB_EnterKey(td._myTB);

            }
            _this_.refreshMe(indent);
            retval = false;
            break;
          }

          // These keys are handled here by doing nothing. Returning false leaves them unconsumed.
          case eToDo.eButton_PgUp:
          case eToDo.eButton_PgDn:
          case eToDo.eButton_ParAdd:
          case eToDo.eButton_ParDelete:
            break;
          // Space runs the same button handlers as Enter and also toggles the show-password
          // button. Unlike Enter, it doesn't clear focus from the text boxes first.
          case eToDo.eButton_Space: {
            MyControl_Button btn = Nav_getSelected_Button(indent);
            if (btn == _myShowPWBut) {
              BT_Clk__showPWBut(indent);
            }
            if (btn == _myRememberCB) {
              // After the remember box is clicked, the navigation index is put on the
              // show-password button and then advanced, so the selection lands on whatever follows
              // that button in navigation order.
              BT_doButton_Clicked(indent, _myRememberCB, new MyPoint());
              Nav_setCurrentIdx(_myShowPWBut);
              Nav_selectNext(indent);
            }
            if (btn == _myLoginBut) {
              BT_Clk__loginBut(indent);
            }
            if (btn == _myOfflineBut) {
              BT_Clk__loginBut(indent, true);
            }
            if (btn == _myCreateAcctBut) {
              BT_Clk__createAcctBut(indent);
            }
            if (btn == _myResetPassBut)
              BT_Clk__resetPassBut(indent);
            break;
          }

          // Ctrl+M opens the hamburger menu with the editor form type and reports the key as
          // consumed.
          case eToDo.eButton_Ctrl_M:
            doHamburgerButton(indent, eForms.eForm_Editor);
            return true;
        }
        return retval;
      }

      /// <summary>
      /// Lays out the sign-in panel: the user and password boxes in one bordered panel, and below
      /// it the action buttons, with the progress panel over the same place (only one of the two
      /// shows at a time).
      /// </summary>
      public override void CalcFormSizes(string indent, int msgWide = 0) {
        SetupMsgAndHdrPnls(indent);

        int W = _myContentPnl.myW;
        // On larger devices the panel keeps the sign-in width instead of the full content width.
        if (!APP.isSmallDevice())
          W = SysConst.kSigninPnl_W;
        // The outer panel gets width W and the content height for now. Its height is replaced at
        // the end, once the panels inside it are measured.
        setup_BorderedPnl_In_Panel(indent, W, _myContentPnl.myH, _myNonKeyboardPnlBrdr, _myNonKeyboardPnl, _myContentPnl.mySize);
        _myNonKeyboardPnlBrdr.myBackColor = SysConst.kContentPnl_BorderColor;
        _myNonKeyboardPnl.myBackColor = SysConst.kContentPnl_BackColor;

        int lbl_H = SysConst.kFormLabel_H;
        int tb_H = SysConst.kFormTextBox_H;
        int but_W = SysConst.kFormButton_W;
        int but_H = SysConst.kFormButton_H;
        int mY = SysConst.kPanelMargin_Y;
        // Each bordered panel is one margin in from the sides; its rows are one more margin in.
        int pnl_W = _myNonKeyboardPnl.myW - SysConst.kPanelMargin_X * 2;
        // Worked example: with a 400-wide non-keyboard panel, a margin of 10 and a border of 2,
        // pnl_W is 380 and row_W is 380 − 4 − 20 = 356.
        int row_W = pnl_W - SysConst.kForms_Border_W * 2 - SysConst.kPanelMargin_X * 2;
        int x = SysConst.kPanelMargin_X;
        int y;

        //-------- user name, password and remember box
        _myUserLbl.myText = "User name (email):";
        _myUserLbl.setmyAlign(indent, eHorzAlign.Left);
        _myPassLbl.setmyAlign(indent, eHorzAlign.Left);

        // Each box gets the view that holds its text (once), before its rect sizes that view.
        _myUserTB.initTextBox(indent, _this_, " ");
        _myPassTB.initTextBox(indent, _this_, " ");

        // Rows stack downward, and each next y is the previous bottom plus one margin. With mY 10,
        // a label height of 20 and a box height of 30, the user row spans 10–60, the password row
        // 70–120 and the remember box starts at 130.
        y = mY;
        _myUserPnl.myRect = new MyRectangle(x, y, row_W, lbl_H + tb_H);
        _myUserLbl.myRect = new MyRectangle(0, 0, row_W, lbl_H);
        _myUserTB.myRect = new MyRectangle(0, lbl_H, row_W, tb_H);
        y = _myUserPnl.myBot + mY;

        // The show-password button is square, the box's height, at the right end of the box.
        _myPassPnl.myRect = new MyRectangle(x, y, row_W, lbl_H + tb_H);
        _myPassLbl.myRect = new MyRectangle(0, 0, row_W, lbl_H);
        // The password box is narrowed by one box height to make room for the button. With row_W
        // 356 and tb_H 30, the box is 326 wide and the button sits at x 326.
        _myPassTB.myRect = new MyRectangle(0, lbl_H, row_W - tb_H, tb_H);
        _myShowPWBut.myRect = new MyRectangle(row_W - tb_H, lbl_H, tb_H, tb_H);
        y = _myPassPnl.myBot + mY;

        _myRememberCB.myRect = new MyRectangle(x, y, Math.Min(but_W, row_W), but_H);
        y = _myRememberCB.myBot + mY;

        // The text-box panel is as tall as the stacked rows plus the closing margin and both
        // borders. It is placed by centerControl_W within the non-keyboard panel at top mY.
        _myTextBoxPnlBdr.myRect = centerControl_W(indent, new MySize(pnl_W, y + SysConst.kForms_Border_W * 2), _myNonKeyboardPnl.mySize, mY);
        setup_Pnl_In_BorderedPnl(indent, _myTextBoxPnlBdr, _myTextBoxPnl);
        _myTextBoxPnlBdr.myBackColor = MyColors.Black;
        _myTextBoxPnl.myBackColor = SysConst.kContentPnl_BackColor;
        _myUserTB.myBackColor = SysConst.kDef_Form_Text_BackColor;
        _myPassTB.myBackColor = SysConst.kDef_Form_Text_BackColor;

        //-------- action buttons, then the sign-up hint, admin buttons and rev lines
        _myLbl_1.myText = "No account yet?";
        _myLbl_2.myText = "Enter your email as the user name";
        _myLbl_3.myText = $"and press [{kCreateAcctBut}]";

        // Button and label positions below are computed against inner, which is the bordered
        // panel's width less its two borders. Its zero height is passed as is.
        MySize inner = new MySize(pnl_W - SysConst.kForms_Border_W * 2, 0);
        // Buttons are at most but_W wide and shrink to row_W on narrow rows. Labels take the full
        // row width.
        MySize butSz = new MySize(Math.Min(but_W, row_W), but_H);
        MySize lblSz = new MySize(row_W, lbl_H);
        // y restarts at mY because these positions are inside the button panel. Every button and
        // label gets a rect even if setupSignIn or setupLogin later hides it, so hidden controls
        // leave their space empty. The three hint labels stack with no gap between them.
        y = mY;
        foreach (MyControl_Button b in new MyControl_Button[] { _myLoginBut, _myOfflineBut, _myResetPassBut, _myCreateAcctBut }) {
          b.myRect = centerControl_W(indent, butSz, inner, y);
          y += but_H + mY;
        }
        foreach (MyControl_Label l in new MyControl_Label[] { _myLbl_1, _myLbl_2, _myLbl_3 }) {
          l.myRect = centerControl_W(indent, lblSz, inner, y);
          y += lbl_H;
        }
        y += mY;
        foreach (MyControl_Button b in new MyControl_Button[] { _myAdminBut1, _myAdminBut2, _myAdminBut3 }) {
          b.myRect = centerControl_W(indent, butSz, inner, y);
          y += but_H + mY;
        }
        _myRevLbl.myRect = centerControl_W(indent, lblSz, inner, y);
        y += lbl_H;
        _myTimeLeftLbl.myRect = centerControl_W(indent, lblSz, inner, y);
        y += lbl_H + mY;

        // The button panel and the progress panel get the same top, one margin below the text-box
        // panel. They overlap, and only visibility decides which one is seen.
        int top = _myTextBoxPnlBdr.myBot + mY;
        _myButtonPnlBdr.myRect = centerControl_W(indent, new MySize(pnl_W, y + SysConst.kForms_Border_W * 2), _myNonKeyboardPnl.mySize, top);
        setup_Pnl_In_BorderedPnl(indent, _myButtonPnlBdr, _myButtonPnl);
        _myButtonPnlBdr.myBackColor = MyColors.Black;
        _myButtonPnl.myBackColor = SysConst.kContentPnl_BackColor;

        //-------- progress panel, over the button panel
        y = mY;
        foreach (MyControl_Label l in new MyControl_Label[] { _myProgLbl_1, _myProgLbl_2, _myProgLbl_3 }) {
          l.myRect = centerControl_W(indent, lblSz, inner, y);
          y += lbl_H + mY;
        }
        _myProgressPnlBdr.myRect = centerControl_W(indent, new MySize(pnl_W, y + SysConst.kForms_Border_W * 2), _myNonKeyboardPnl.mySize, top);
        setup_Pnl_In_BorderedPnl(indent, _myProgressPnlBdr, _myProgressPnl);
        _myProgressPnlBdr.myBackColor = MyColors.Black;
        _myProgressPnl.myBackColor = SysConst.kContentPnl_BackColor;

        // The keyboard panel spans the content width and stays hidden until SetKeyboard opens it.
        _myKeyboardPnl.myRect = new MyRectangle(0, 0, _myContentPnlBrdr.myW, _myKeyboardPnl.myH);
        _myKeyboardPnl.setVisible(indent, false);

        // The outer panel is sized to whichever of the two overlapping panels reaches lower, plus
        // a margin. Its inner panel is that height less both borders.
        int pnl_H = Math.Max(_myButtonPnlBdr.myBot, _myProgressPnlBdr.myBot) + mY;
        _myNonKeyboardPnlBrdr.set_H(pnl_H);
        _myNonKeyboardPnl.set_H(pnl_H - (SysConst.kForms_Border_W * 2));

        // The content panel is recalculated last, with its current size, after every child rect is
        // set.
        reCalc_ContentPnl(indent, _myContentPnl.myW, _myContentPnl.myH);
      }

      /// <summary>
      /// Delegates to the shared MyForms.SetKeyboard and passes this form as the target.
      /// </summary>
      public override void SetKeyboard(string indent, bool on_off) {
        MyForms.SetKeyboard(indent, this, on_off);
      }

      /// <summary>
      /// The sign-in form ignores the scroll wheel.
      /// </summary>
      public override void doScrollWheel(string indent, int delta) {
      }

      /// <summary>
      /// On reopening, the connected indicator is refreshed from the cloud user connection and the
      /// new-revision flag is cleared. The form then goes back to the user-name-only stage with the
      /// button panel showing rather than the progress panel.
      /// </summary>
      public override void doReopenStuff(string indent, bool alternate) {
        doConnected(indent, TMA_Cloud.xCloud.isConnected_User()); // may have new server enviornment

        haveNewRevMsg = false;

        // The once-only flag is consumed here if it was set. Nothing else happens on that branch.
        if (Form_Signin.LeaveVerifiedUserFlags_Once) {
          Form_Signin.LeaveVerifiedUserFlags_Once = false;
        }

        MyDebug.DPrint(sprintf("{0}   here ", indent));

        setupSignIn(indent);
        _myProgressPnlBdr.setVisible(indent, false);
        _myProgressPnl.setVisible(indent, false);
        _myButtonPnlBdr.setVisible(indent, true);
        _myButtonPnl.setVisible(indent, true);
        refreshMe(indent);
        return;
      }

      /// <summary>
      /// File name handed to the queue and trace calls below as their caller file.
      /// </summary>
      private const string sourceFileName = "Form_Signin.Handlers.cs";

      /// <summary>
      /// Focus helpers used before Enter runs a button action, so that no text box keeps editing
      /// while the action runs.
      /// </summary>
      private static void ClrFocus_UserTB(string indent) {
        _myUserTB.clrFocus(indent);
      }
      private static void ClrFocus_PassTB(string indent) {
        _myPassTB.clrFocus(indent);
      }

      /// <summary>
      /// The progress panel takes the button panel's place while signing in.
      /// </summary>
      public static void TurnOn_ProgressPanel(string indent) {
        _myButtonPnlBdr.setVisible(indent, false);
        _myButtonPnl.setVisible(indent, false);
        _myProgressPnlBdr.setVisible(indent, true);
        _myProgressPnl.setVisible(indent, true);
        _this_?.refreshMe(indent);
      }
      /// <summary>
      /// Reverses TurnOn_ProgressPanel by restoring the button panel. Both methods redraw only when
      /// a sign-in form instance exists.
      /// </summary>
      public static void TurnOff_ProgressPanel(string indent) {
        _myProgressPnlBdr.setVisible(indent, false);
        _myProgressPnl.setVisible(indent, false);
        _myButtonPnlBdr.setVisible(indent, true);
        _myButtonPnl.setVisible(indent, true);
        _this_?.refreshMe(indent);
      }
      /// <summary>
      /// Shows the three progress lines, turning the progress panel on.
      /// </summary>
      public static void addProgressMsg(string indent, string msg1, string msg2, string msg3) {
        MyDebug.DPrint(sprintf("{0} {1} {2} {3}", indent, msg1, msg2, msg3));
        _myProgLbl_1.myText = msg1;
        _myProgLbl_2.myText = msg2;
        _myProgLbl_3.myText = msg3;
        // Every call turns the panel on, so messages keep it visible until TurnOff_ProgressPanel
        // or addMessage hides it.
        TurnOn_ProgressPanel(indent);
      }

      /// <summary>
      /// Shows a new login message (a retry) on the open sign-in form's progress panel.
      /// </summary>
      public static void changeLoginMsg(string indent, string msg) {
        // Does nothing while no sign-in form instance exists. The second and third lines are
        // blanked.
        if (_this_ != null) addProgressMsg(indent, msg, "", "");
      }

      /// <summary>
      /// A failed cloud call ends the sign-in in progress and shows its message.
      /// </summary>
      public void addMessage(string indent, string msg1, string msg2, string msg3) {
        // The progress panel is turned off before the error message opens, so the button panel is
        // behind the message. OK then goes to defaultOnOK.
        TurnOff_ProgressPanel(indent);
        TurnMsg_On(indent, new MyErrorMsgs(msg1, msg2, msg3), defaultOnOK, null);
      }

      /// <summary>
      /// Enter in either text box starts the login handler. On the user-name-only stage, that
      /// handler only reveals the password row.
      /// </summary>
      public void TB_EnterKey(MyControl_TextBox whichTB) {

        BT_Clk__loginBut("");
      }

      //============================================
      #region Handle Events

      #region Clk and ChB-Clk
      public static void BT_Clk__connectedBut(string indent) {
        // Header handlers pass this form's type on to shared handlers. The connected button builds
        // its own indent through GetIndent instead of using the one passed in. The home button
        // queues eOpenHomePage instead of opening the page directly.
        doConnectedButton(GetIndent("BT_Clk__connectedBut", sourceFileName, 1326), _this_.theType);
      }
      public static void BT_Clk__hamburgerBut(string indent) {
        doHamburgerButton(indent, _this_.theType);
      }
      public static void BT_Clk__keyboardBut(string indent) {
        MyKeyboard.ToggleKeyboard(indent, false);
      }
      public static void BT_Clk__helpBut(string indent) {
        doHelpButton(indent, _this_.theType);
      }
      public static void BT_Clk__openPickerBut(string indent) {
        doOpenFilePicker(_this_.theType);
      }
      public static void BT_Clk__homeBut(string indent) {
        addMyToDo(indent, eToDo.eOpenHomePage, _this_.theType, "BT_Clk__homeBut", sourceFileName, 1330);
      }
      public static void PN_Clk__headerPnl(string indent) {
        // do nothing
      }
      public static void PN_Clk__contentPnl(string indent) {
        // do nothing
      }
      #endregion

      /// <summary>
      /// Toggles the password display, or forces it on when forceShow is set. It then calls
      /// mySet_Text with null and -1, switches the button icon to match the new state and redraws
      /// the button.
      /// </summary>
      public static void BT_Clk__showPWBut(string indent, bool forceShow = false) {
        if (forceShow) {
          _myPassTB.setShowPW(true);
        } else {
          _myPassTB.setShowPW(!_myPassTB.__showPW);
        }
        MyDebug.DPrint(sprintf("{0}   showPW '{1}'", indent, _myPassTB.__showPW));

        _myPassTB.mySet_Text(indent, null, -1);
        setShowPW_icon(indent, _myPassTB.__showPW, _myShowPWBut);
        
        _myShowPWBut.refreshMe_BM(indent);
      }
      
      /// <summary>
      /// Offline work needs a local directory for this user. Without one, a message routes back to
      /// the sign-in page through mySignInPage_onCancel. The offline flags and user are set before
      /// that check, and the open message is closed.
      /// </summary>
      public static void WorkOffline_OK(string indent, string user) {
        workingOffline = true;
        user_workingOffLine = user;
        _this_.TurnMsg_Off(indent);

        loggedIn = false;

        string user_sub_dir;
        if(!fs_UsersDirExists(user, out user_sub_dir)){
          SendMsgBox_OK(indent, "Unknown user on this Device: ", user,
                                                  "Please login to validate account", "in order to work offline.",
                                                  mySignInPage_onCancel);
          return;
        }
        bool ret, exists;
        // A false result with exists set is handled as an expired account, and the form returns to
        // sign-in. A false result without exists only logs the local account status file and
        // continues offline.
        ret = TMA_Cloud.xCloud.IsUserUpToDate(indent, user, out exists);
        if (!ret) {
          if (exists) {
            // Amazon report the account has expired.  Tell the user and go back
            SendMsgBox_OK(indent, "Account expired: " + user);
            mySignInPage_onCancel(indent);
            return;
          } else {
            // Internet error or other??
            string accFile = System.IO.Path.Combine(MyFileSystem.getAppData_UsersDir(user), TMA_Cloud.xCloud.kLocalFile_Name__AcctStat);
            string msgBody;
            ret = TMA_Cloud.xCloud.readCompressedFile(indent, accFile, out msgBody);

            MyDebug.DPrint_Output(sprintf("{0} status: {1}", indent, msgBody));
          }
        }

        // If no saved local context exists for the user, a context is saved or created with a
        // default DateTime and an empty string.
        if (!MyCntx.RestoreContext_Local(indent, user)) {
          MyCntx.SaveOrCreate_Context(indent, new DateTime(), "");
        }

        // use local since we are offline
        MyForms.Form_Home._this_.UpdateHistoryList(indent);
          addMyToDo(indent, eToDo.eReload_FileInfo_local);

        addMyToDo(indent, eToDo.eOpenForm, eForms.eForm_Picker, "WorkOffline_OK", sourceFileName, 1404);
      }
      /// <summary>
      /// Closes the current message and calls the subscription handler with null.
      /// </summary>
      public static void BT_Clk__betaBut(string indent) {
        _this_.TurnMsg_Off(indent);
        APP.m_Subscription(null);
      }
      /// <summary>
      /// Always returns true, so the confirmation closes either way. The result of DeleteUser only
      /// chooses which of the two messages shows, and the user name is lowercased first.
      /// </summary>
      public static bool onOK_doDeleteUser(string indent) {
        string user = _myUserTB.myText?.ToLower();
        string msg;

        if (TMA_Cloud.xCloud.DeleteUser(indent, user, TMA_Cloud.xCloud.kDefaultPassword, out msg)) {
          SendMsgBox_OK(indent, "Invalid user for delete: " , user );
        } else {
          SendMsgBox_OK(indent, "Delete user: " + user + "  Failed" , msg );
        }
        return true;
      }
      /// <summary>
      /// Asks for confirmation before deleting. onOK_doDeleteUser reads the box again when OK is
      /// pressed. This button is visible only when Debug_Admin is set, as arranged in setupLogin.
      /// </summary>
      public static void BT_Clk__adminBut1(string indent) {
        string user = _myUserTB.myText?.ToLower();
        if (isValid(user)) {
          SendMsgBox_OK_Cancel(indent, "Delete user: ", user,
                               onOK_doDeleteUser, myDoNothing_OK);
        } else {
          SendMsgBox_OK(indent, "Invalid user for delete: ", user);
        }
      }
      public static void BT_Clk__touchBehaviorBut(string indent) {
        APP.AllMenus_Off(indent);
      }
      /// <summary>
      /// Opens a fixed help web link.
      /// </summary>
      public static void BT_Clk__vid_1_But(string indent) {
        APP.GoToWebLink(indent, "https://www.product-site.example/faq/");
      }
      /// <summary>
      /// Mirrors workingOffline.
      /// </summary>
      public static bool isLocalOnly {get{return workingOffline;}}
      /// <summary>
      /// The trimmed name is kept in the static UserToReset because the verification callbacks read
      /// it later. The reserved kTMA_Name account, written as is or all lower case, cannot be
      /// reset. An invalid or empty name returns silently.
      /// </summary>
      public static void BT_Clk__resetPassBut(string indent) {
        string user = _myUserTB.myText;
        if (!isValid(user))
          return;
        user = user.Trim(' ');
        UserToReset = user;

        if(user == TMA_Cloud.xCloud.kTMA_Name || user == TMA_Cloud.xCloud.kTMA_Name.ToLower()) {
          string msg = sprintf("Reset of '{0}' ", user);
          OpenMsgBox_OKBut(indent, new string[] { msg , "Not allowed" });
          return;
        }

        HandleVerifyCode(indent, user,
          (string str, MyFormType _this_caller_) => {
            // After the code is verified, a failed reset shows a message. A successful one fills
            // the boxes with the user and the default password. Both callbacks return true.
            if (!TMA_Cloud.xCloud.ResetPassword(indent, UserToReset)) {
              string msg1 = sprintf("Reset {0} failed", UserToReset);
              OpenMsgBox_OKBut(indent, new string[] { msg1, "Check internet" }, _this_caller_);
            } else {
              _myUserTB.myText = UserToReset;
              _myPassTB.myText = "pass";
              string msg2 = sprintf("Password reset to {0}",  "'pass'");
              OpenMsgBox_OKBut(indent, msg2, _this_caller_);
            }
            return true;
          },
          (string str, MyFormType _this_caller_) => {
            MyDebug.DPrint(sprintf("{0} cancel", indent));
            return true;
          }
          , _this_);
        return;
      }
      /// <summary>
      /// Second stage: shows the password row and the offline and reset buttons, and hides the
      /// create-account button and its hint. Setting loginPage makes the next login press actually
      /// sign in. Of the admin buttons, only the first can appear, and only when Debug_Admin is
      /// set.
      /// </summary>
      public static void setupLogin(string indent) {

        MyDebug.DPrint(sprintf("{0}   here ", indent));

        loginPage = true;
        _myPassPnl.setVisible(indent, true);
        _myShowPWBut.setVisible(indent, true);
        _myPassTB.setVisible(indent, true);
        _myOfflineBut.setVisible(indent, true);
        _myResetPassBut.setVisible(indent, true);

        _myCreateAcctBut.setVisible(indent, false);
        _myLbl_1.setVisible(indent, false);
        _myLbl_2.setVisible(indent, false);
        _myLbl_3.setVisible(indent, false);

        _myAdminBut1.setVisible(indent, false);
        _myAdminBut2.setVisible(indent, false);
        _myAdminBut3.setVisible(indent, false);
        if (APP.Debug_Admin) {
          _myAdminBut1.setVisible(indent, true);
        }
      }

      /// <summary>
      /// First stage: only the user name is asked for. Clearing loginPage makes the next login
      /// press switch to setupLogin instead of signing in. The create-account button and its three
      /// hint labels show unless Remove_createAcctButton is set.
      /// </summary>
      public static void setupSignIn(string indent) {

        MyDebug.DPrint(sprintf("{0}   here ", indent));

        loginPage = false;
        _myPassPnl.setVisible(indent, false);
        _myShowPWBut.setVisible(indent, false);
        _myPassTB.setVisible(indent, false);
        _myOfflineBut.setVisible(indent, false);
        _myResetPassBut.setVisible(indent, false);
        if (Remove_createAcctButton) {
          _myCreateAcctBut.setVisible(indent, false);
          _myLbl_1.setVisible(indent, false);
          _myLbl_2.setVisible(indent, false);
          _myLbl_3.setVisible(indent, false);
        } else {
          _myCreateAcctBut.setVisible(indent, true);
          _myLbl_1.setVisible(indent, true);
          _myLbl_2.setVisible(indent, true);
          _myLbl_3.setVisible(indent, true);
        }
      }
      /// <summary>
      /// Only logs the checkbox state. The toggling itself happens in the shared button handling.
      /// </summary>
      public static void BT_Clk__myRememberCB(string indent) {
        MyDebug.DPrint_Output(sprintf("{0} _myRememberCB.checkState: {1}", indent, _myRememberCB.checkState));
      }

      /// <summary>
      /// Also the offline entry point when offline is true. Every check below that rejects the
      /// input returns after opening a message and leaves the progress panel off.
      /// </summary>
      public static void BT_Clk__loginBut(string indent, bool offline=false) {
        APP.TurnCurrentCursorOff(indent);
        TB_Unfoc__UserTB(indent);
        TB_Unfoc__PassTB(indent);

        // On the first stage a press only reveals the password row and returns, without reading
        // the boxes.
        if (!loginPage) {
          setupLogin(indent);
          return;
        }

        GetDeviceAndBuildData();      // ensure everything is up to date on login

        MyDebug.DPrint_whereFrom(sprintf("{0} test whereFrom ", indent));
        workingOffline = offline;

        // Open files and history are cleared before the name and password are checked, so even a
        // rejected attempt closes them.
        MyForms.Form_Editor.closeAllFiles(indent);  // get ready for a new user
        MyCntx.clearHistory(indent);

        // The name is cleaned and lowercased, for example "Name" becomes "name". The exception is
        // a name exactly equal to kTMA_Name, which keeps its case. The first check runs before
        // cleanup and the second after it.
        string user = _myUserTB.myText;
        if (isValid(user)) {
          if ( user != TMA_Cloud.xCloud.kTMA_Name){
            user = cleanupUserInput(user);
          }
        }
        if (isValid(user)){
          if (user != TMA_Cloud.xCloud.kTMA_Name) {
            user = user.ToLower();
          }
        }
        MyDebug.New_UserName = user;
        initializeDirAndFiles_user = user;

        // The password box is emptied right after it is read, even if validation below fails.
        string pass_TB = cleanupUserInput(_myPassTB.myText);
        _myPassTB.myText = "";
        string AWS_name = "";
        MyDebug.DPrint(sprintf("{0} user: '{1}'", indent, user));

        // If the cloud connection is already up for this same user, login is skipped and the
        // picker is queued.
        if (TMA_Cloud.xCloud.isConnected_User() && user == MyCntx.Current_Login.UserName) {
          MyDebug.DPrint(sprintf("{0}  already logged in: '{1}'", indent, MyCntx.Current_Login.UserName));
          addMyToDo(indent, eToDo.eOpenForm, eForms.eForm_Picker, "BT_Clk__loginBut", sourceFileName, 1655);
          return;
        }

        // Rejects null, empty, the literal placeholder "user", and anything APP.isValidUserName
        // refuses.
        if (user == null || user == "" || user == "user" || !APP.isValidUserName(user)) {
          SendMsgBox_WaitForOK(indent, "Invalid or missing User name");
          return;
        }
        if (!isValid(pass_TB)) {
          SendMsgBox_WaitForOK(indent, "Missing password");
          return;
        }

        MyCntx.Current_Login.UserName = user;
        MyCntx.Current_Login.picture_str = "";
        MyCntx.Current_Login.picture = null;
        MyCntx.Current_Login.NickName = "";
        MyCntx.Current_Login.ClassName = "";
        MyCntx.Current_Login.Icon = null;
        MyCntx.Current_Login.Project = null;
        MyFileSystem.myRootFileInfo.getList.Clear(indent);

        MyDebug.DPrint(sprintf("{0}  user '{1}'   ", indent, user));

        // Any earlier cloud user session is closed before the new login starts.
        TMA_Cloud.xCloud.DoClose_User(indent);

        APP.DontDisplayPredictive = true;
        APP.DontDisplayNonQwerty = true;

        lastUserEntered = user;
        lastPassEntered = pass_TB;

        // Clear is followed by setting UserName again, so Current_Login holds only the new name.
        MyCntx.Current_Login.Clear(indent);
        MyCntx.Current_Login.UserName = user;

        // The progress panel takes the place of the buttons. When working offline, its first line
        // is replaced at once.
        addProgressMsg(indent, kMsg_LoginAndSync, "", "");

        if (workingOffline) {
          _myProgLbl_1.myText = "Setting up...";
        }
        

        string last_user, last_pass, last_classname, last_AWS_Name;
        // The stored AWS name is reused only when the saved last sign-in user matches this user.
        // Otherwise an empty name is passed.
        MyCntx.Get_LastSignin(indent, out last_user, out last_pass, out last_classname, out last_AWS_Name);

        if (isValid(last_user) && last_user.Equals(user)) {
          AWS_name = last_AWS_Name;
        }

        StartBackgroundLogin(indent, user, pass_TB, "", AWS_name);

      }
      /// <summary>
      /// The lowercased box text is split into words. Every word must pass isValidUserName, or
      /// nothing is created. A single name is created at once behind a wait message, and several
      /// names are created in a queued sync step.
      /// </summary>
      public static void BT_Clk__createAcctBut(string indent, bool offline = false) {
        workingOffline = offline;
        MyDebug.DPrint(sprintf("{0} Create new Accounts", indent));

        needFirstValidation = true;

        TB_Unfoc__UserTB(indent);
        TB_Unfoc__PassTB(indent);

        string myUser = _myUserTB.myText;
        if (isValid(myUser)) {
          myUser = myUser.ToLower();
        }
        MyLinkedList<string> word_list;
        DebugStuff.Global.ParseWords_toXml(indent, myUser, out word_list);
        if (isValid(word_list)) {
          foreach (string user in word_list) {
            if (!APP.isValidUserName(user)) {
              OpenMsgBox_OKBut(indent, new string[] { "Invalid user name: ", user, "User name must be an email address" });
              return;
            }
          }



          if (word_list.Count == 1) {
            _this_.TurnMsg_On(indent, "Please Wait", sprintf("Creating account for {0}" , myUser));
            string msg = "";
            string pass = "pass";

            bool exists;
            // Three outcomes: the create failed, the user already exists, or the user was created.
            // Only the last one moves the form to the login stage.
            if(!addUser(indent, myUser, pass, true, ref msg, out exists)) {

              string first_msg = sprintf("Create user {0} failed", myUser);
              OpenMsgBox_OKBut(indent, new string[] { first_msg, msg });
            
            } else if (exists) {
            
              string msg1 = sprintf("{0}    already exists", myUser);
              OpenMsgBox_OKBut(indent, new string[] { msg1 });
            
            }else {
              OpenMsgBox_OKBut(indent, new string[] { myUser, "Created with default Password:  'pass'"," ", "User email will be validated on the first login." });
              setupLogin(indent);
            }

            // The context and password box are set to the default password whichever of the three
            // outcomes happened.
            MyCntx.theContext.Last_UserName = myUser;
            MyCntx.theContext.Password = "pass";
            MyCntx.theContext.Last_Password = "pass";
            MyCntx.theContext.ClassName = "";
            MyCntx.theContext.Last_ClassName = "";

            _myPassTB.myText = "pass";

          } else {
            _this_.TurnMsg_On(indent, "Please Wait", sprintf("Creating {0} Users", word_list.Count ),
                "Note: these users are not validated which will be required before first login");
            // Worked example: with 5 names, 5 added and 2 of them existing, the message reads "3
            // user(s) new" and "2 user(s) existed". If only 4 were added, it reads "4 added out of
            // 5 attempted" instead.
            addMyToDo(indent, eToDo.eSyncMethod, (string str) => {
              int num_de_added =  onDoAddNewUsers_sync(indent, word_list, out int num_double_added);

              if (num_de_added != word_list.Count) {
                SendMsgBox_OK(indent, "Failed to add all users", num_de_added.ToString()+ " added out of " , word_list.Count.ToString()+" attempted. ");
              } else {
                int new_added = num_de_added - num_double_added;
                string new_str = new_added.ToString() + " user(s) new";
                string exist_str = num_double_added.ToString()+" user(s) existed";
                string first_msg;
                string second_msg = ""; 
                if (new_added > 0) {
                  first_msg = new_str;
                  if (num_double_added > 0) {
                    second_msg = exist_str;
                  }
                } else {
                  first_msg = exist_str;
                }

                OpenMsgBox_OKBut(indent, new string[] { "Accounts Created:", first_msg, second_msg, "New acounts have PW: 'pass'"," and default nickname" });
              }
              
              return true;
            });
          }
        } else {
          MyDebug.DPrint(sprintf("{0}  failed  !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!", indent));
          SendMsgBox_OK(indent, "Failed to create " , "Nothing entered");
        }
      }
      /// <summary>
      /// Counts successful adds. An existing account is counted only when its add succeeded, so
      /// exists_cnt never exceeds the returned count.
      /// </summary>
      public static int onDoAddNewUsers_sync(string indent, MyLinkedList<string> word_list, out int exists_cnt) {
        int num_added = 0;
        exists_cnt = 0;
        bool verified = true;

        foreach (string word in word_list) {
          string msg = "";
          MyDebug.DPrint(sprintf("{0} user      '{1}'", indent, word));
          string pass = "pass";
          bool exists;
          if (addUser(indent,word, pass, verified, ref msg, out exists)) {
            if (exists) {
              exists_cnt++;
            }
            num_added++;
          }
        }
        return num_added;
      }

      /// <summary>
      /// Returns whatever ForceUserExists returns. exists and err_msg come from that call.
      /// </summary>
      private static bool addUser(string indent, string _user, string pass_TB, bool verified, ref string err_msg , out bool exists) {
        exists = false;
        bool ret = false;
        MyDebug.DPrint(sprintf("{0} user      '{1}'", indent, _user));

        if (TMA_Cloud.xCloud.ForceUserExists(indent, _user, ref err_msg, out exists)) {    // should be an email address
          return true;
        }

        return ret;
      }


      #endregion
      //============================================  
      #region background_login code
      #region SYNC CODE to make it wait so that _Error_Sub doesn't have issues
      private static string kMsg_LoginAndSync { get { return "Logging in ..... "; } }

      /// <summary>
      /// Behaves like pressing login with the current box contents. On the first stage it therefore
      /// only reveals the password row.
      /// </summary>
      public static void AutoLogin_sync(string indent) {
        BT_Clk__loginBut(indent);
      }
      /// <summary>
      /// Resets ConnectingState to 0 and queues the verify step.
      /// </summary>
      public static void Connect(string indent) {
        ConnectingState = 0;
        addMyToDo(indent, eToDo.eButton_Connect_verify);
      }
      /// <summary>
      /// Stores the login result and error text in statics for later steps, then queues
      /// eButton_Connect. On failure, ConnectingState is set to 2 first.
      /// </summary>
      public static void Connect_sync_1(string indent) {
        string tempErrMsg;
        Login_ReturnStatus = TMA_Cloud.CloudCnct.LoginToCloud(indent,false, out tempErrMsg);
        Login_ErrMsg = tempErrMsg;

        // An error naming an unvalidated user starts the verification-code flow instead and
        // returns without queueing eButton_Connect. Both callbacks set ConnectingState to 15 and
        // hide the progress panel.
        if(!Login_ReturnStatus && tempErrMsg != null && tempErrMsg.Contains("UserNotValidated")) { // Invalid User from first signin attempt ??

          string user = _myUserTB.myText;
          needFirstValidation = true;
          HandleVerifyCode(indent, user,

            (string str, MyFormType _this_caller_) => { 
              MyDebug.DPrint(sprintf("{0} got the code", indent));
              ConnectingState = 15;
              TurnOff_ProgressPanel(indent);
              string msg1;
              // A failed validation send makes the callback return false. Success sets
              // initializeDirAndFiles so that the next login sets up the user's files.
              if (!TMA_Cloud.xCloud.Send_ValidatedUser(indent, user ,out msg1)) {
                OpenMsgBox_OKBut(indent, new string[] { "Validated User failed:", msg1 , user }, _this_caller_);
                return false;
              }
              
              initializeDirAndFiles = true;
              OpenMsgBox_OKBut(indent, new string[] { "Validated User complete:", "Can now login normally" , user }, _this_caller_);
              return true;
            },
            (string str, MyFormType _this_caller_) => {
              MyDebug.DPrint(sprintf("{0} cancel", indent));
              ConnectingState = 15;
              TurnOff_ProgressPanel(indent);
              OpenMsgBox_OKBut(indent, new string[] { "Validate User Cancelled:", user }, _this_caller_);
              // Cancelling clears the pending file setup and its user name.
              initializeDirAndFiles = false;
              initializeDirAndFiles_user = "";
              return true;
            }
            , _this_);

          return;

        }

        if (Login_ReturnStatus) {
          addMyToDo(indent, eToDo.eButton_Connect);
        } else {
          ConnectingState = 2;
          addMyToDo(indent, eToDo.eButton_Connect);
        }
      }
      #endregion
      #endregion
      //============================================
    }
  }
}
