/*
 * Builds and runs the bug-report form: a summary text box plus send and cancel buttons laid out
 * inside a non-keyboard panel, with keystrokes and named click events routed to static handlers.
 * InitDiag lays the form out through CalcFormSizes, then refreshes the connection indicator and
 * shows the content panels. The send button does not send directly; it shows a status message and
 * queues to-do entries, while doSendReport reads the summary text, clears it, passes it to
 * xCloud.SendBugReport and pops the form. The handlers share the form's static controls and
 * _this_. Screenshot capture and debug image saving also sit here.
 */
using System.Drawing.Imaging;
using System.IO;
using TMA_Cloud;
using System.Drawing;
using System;
using System.Collections.Generic;
using DebugStuff;
using static DebugStuff.Global;
using static FenvaTra.APP;
using static FenvaTra.SysConst;
using static FenvaTra.MyForms;
using static FenvaTra.APP;
using static DebugStuff.Global;

namespace FenvaTra {
    public partial class MyForms {
        public partial class Form_BugReport : MyFormType {

            /// <summary>
            /// Sizes are computed first, then the connection state and the send button are
            /// refreshed, and only after that are the content panel and its border made visible.
            /// </summary>
            public override void InitDiag(string indent) {
                MyDebug.DPrint( sprintf( "{0}finish resizing", indent) );
                CalcFormSizes(indent, 0);

                doConnected(indent, xCloud.isConnected_User());

                _myErrInfoSendBut.setActive();

                _myContentPnlBrdr.setVisible(indent, true);
                _myContentPnl.setVisible(indent, true);

                DumpForm(indent, this);
            }


            public override void CalcFormSizes(string indent, int y_offset= 0) {
                bool tablet_portrait = APP.isSmallDevicePortrait();
                SetupMsgAndHdrPnls( indent);

                //======================================
                //== calc button widths ===========
                int maxWidth_0 = kFormTextBox_W * 2 + kPanelMargin_X * 3;
                // The width is two text boxes and three margins (left, middle, right), clamped to
                // the content panel; for example, a 300 wide text box, a margin of 10 and a 500
                // wide content panel give min(630, 500) = 500.
                maxWidth_0 = Math.Min(maxWidth_0, _myContentPnl.myW);

                int maxLeftPnlWidth = kForms_LeftSideLabel_W;
                if( !APP.isSmallDevice() ) maxLeftPnlWidth = (int)( maxLeftPnlWidth * 1.5f );


                int x, y;

                x = maxWidth_0;
                y = _myContentPnl.myH / 2;
                // First pass: the non-keyboard panel gets that width and half the content height,
                // so the child controls below can be centred inside its size; it is placed again
                // near the end once the real height is known.
                setup_BorderedPnl_In_Panel( indent, x, y, _myNonKeyboardPnlBrdr, _myNonKeyboardPnl, _myContentPnl.mySize);

                // ------------------ summary ----------------
                int y_pos = kPanelMargin_Y;
                x = 0;
                int y_top = 0;
                y = 0;
                // The summary panel stacks margin, label, margin, text box, margin; with a margin
                // of 5, a label of 20 and a text box of 30 that is 65.
                y += kMargin_Y;
                y += kFormLabel_H;
                y += kMargin_Y;
                y += kFormTextBox_H;
                y += kMargin_Y;
                // Centred horizontally in the non-keyboard panel at top 0; y_pos then moves past
                // it plus one margin, which becomes the button panel's top.
                _mySummaryPnl.myRect = MyForms.MyFormType.centerControl_W(indent, new MySize(maxWidth_0, y), _myNonKeyboardPnl.mySize, y_top );
                y_pos += y + kMargin_Y;

                x = kPanelMargin_X;
                y_top = kMargin_Y;

                y = kFormTextBox_H;
                // The text box is 100 narrower than its panel and sits directly under the label
                // row.
                maxLeftPnlWidth = _mySummaryPnl.myW-100;
                _mySummaryTB.myRect = MyForms.MyFormType.centerControl_W(indent, new MySize(maxLeftPnlWidth, y), _mySummaryPnl.mySize, y_top + kFormLabel_H);
                maxLeftPnlWidth = kFormTextBox_W;
                y = kFormLabel_H;
                // The label takes the text box's left edge so the two line up.
                _mySummaryLbl.myRect = new MyRectangle(_mySummaryTB.myX,  y_top, maxLeftPnlWidth, (double)y);

                _mySummaryTB.initTextBox(indent, _this_, " ");
                _mySummaryTB.bringToFront(indent, true);

                // ------------------ buttons ----------------
                x = kPanelMargin_X;

                // Room for two stacked buttons: top margin, send button, gap, cancel button,
                // bottom margin.
                y = kPanelMargin_Y + kFormButton_H + kMargin_Y + kFormButton_H + kPanelMargin_Y;
                _myButtonPnl.myRect = MyForms.MyFormType.centerControl_W(indent, new MySize(maxWidth_0, y), _myNonKeyboardPnl.mySize, y_pos );
                y_pos += y + kMargin_Y;

                // From here x holds a vertical offset: centerControl_W centres horizontally and
                // takes the top as its last argument, so the send button sits kPanelMargin_Y below
                // the button panel's top.
                x = kPanelMargin_Y;
                maxLeftPnlWidth = kFormTextBox_W;
                y = kFormButton_H;
                _myErrInfoSendBut.myRect = MyForms.MyFormType.centerControl_W(indent, new MySize(maxLeftPnlWidth, y), _myButtonPnl.mySize, x);

                // Cancel goes one button height plus one margin below the send button.
                x = x + kMargin_Y + kFormButton_H;
                _myCancelBut.myRect = MyForms.MyFormType.centerControl_W(indent, new MySize(maxLeftPnlWidth, y), _myButtonPnl.mySize, x);

                //======================================
                //== sizing result ===========
                int this_h = _myMainPnl.myH - _myHeaderPnl.myH;
                // Second pass: the non-keyboard panel takes its border's current width and all
                // main-panel height below the header.
                x = _myNonKeyboardPnlBrdr.myW;
                y = this_h;
                setup_BorderedPnl_In_Panel( indent, x, y, _myNonKeyboardPnlBrdr, _myNonKeyboardPnl, _myContentPnl.mySize);


                // The keyboard panel spans the content border's width at its own current height
                // and starts hidden; reCalc_ContentPnl then recomputes the content panel from the
                // border size.
                _myKeyboardPnl.myRect = new MyRectangle(0,0, _myContentPnlBrdr.myW, _myKeyboardPnl.myH);
                _myKeyboardPnl.setVisible(indent, false);

                
                reCalc_ContentPnl(indent, _myContentPnlBrdr.myW, _myContentPnlBrdr.myH, -1);

            }

           /// <summary>
           /// Scroll events are logged and otherwise ignored.
           /// </summary>
           public override void doScrollWheel(string indent, int delta) {
                MyDebug.DPrint(sprintf("{0}{1}     delta {2}", indent, NamedPtr, delta));
                return;
            }

            /// <summary>
            /// Shared to-do handling gets the first chance, with the summary box as its target;
            /// only events it leaves unhandled reach the switch. Enter and Ctrl+M return true,
            /// while the other cases return false even after acting on the event.
            /// </summary>
            public override bool ProcessKey(string indent, APP.MyToDo td) {

                APP.eToDo event_t = td._myToDo;

                if (APP.HandleToDoTasks(indent, td, this, _mySummaryTB)) {
                    return true;
                } else

                switch (event_t) {
                    case APP.eToDo.eButton_Char:
                        // A character is inserted only when the selected text box is the first
                        // child of the summary box's getMyVS(); otherwise it is dropped.
                        if( APP.Selected_MyTextBox == _mySummaryTB.getMyVS().ChildFirst() )
                        APP.Selected_MyTextBox.HandleKeystroke_Insert(indent, td._myBase);
                        break;

                    case APP.eToDo.eButton_Left:
                        MyBase cursor1;
                        // With no active node the null-conditional yields null, and that null is
                        // what RefreshMe receives.
                        cursor1 = APP.ActiveNode?.NextCursor( indent, eCursorLoc.Left);
                        APP.RefreshMe(indent, cursor1);
                        break;

                    case APP.eToDo.eButton_Right:
                        MyBase cursor2;
                        cursor2 = APP.ActiveNode?.NextCursor( indent, eCursorLoc.Right);
                        APP.RefreshMe(indent, cursor2);

                        break;

                    case APP.eToDo.eButton_Enter:
                        BT_Clk__errInfoSendBut(indent);
                        return true;

                    case APP.eToDo.eOpenKeyboard:
                        // The keyboard is switched off first and then on again with td._myInt.
                        APP.Keyboard_Off(indent);
                        APP.Keyboard_On( td._myInt);
                        break;

                    case APP.eToDo.eButton_Ctrl_M:
                        // Passes eForm_Editor rather than this form's type, unlike
                        // BT_Clk__hamburgerBut.
                        doHamburgerButton(indent, eForms.eForm_Editor);
                        return true;
                }
                return false;
            }

            public override void doReopenStuff(string indent, bool alternate) {
                string filename = "";

                // The file name is read from the last entry of UserSpace_VS, and only when that
                // list is non-null and non-empty.
                if (UserSpace_VS != null && UserSpace_VS.Count >= 1) {
                    MyBase topLevel = UserSpace_VS.ChildLast();
                    MyFileInfo fi = topLevel?.fileInfo;
                    if (fi != null)
                        filename = fi.FileName;
                }


                // On reopen the connection indicator is refreshed and, when hasKeyboard is false,
                // the keyboard button handler runs.
                doConnected(indent, xCloud.isConnected_User());

                if ( !APP.hasKeyboard)
                    BT_Clk__keyboardBut(indent);

                return;
            }

           /// <summary>
           /// rc is never changed, so the method returns true even when the send throws; a failure
           /// shows only through DumpException_no_Assert.
           /// </summary>
           public static bool doSendReport(string indent, string filename = "" ) {
                bool rc = true;
                // Asserts are suppressed for the duration of the send.
                MyDebug.ignoreAsserts = true;
                bool saved__output_online = APP.__OutputRealTime;
                try {
                    string fn = "";
                    if (APP.isValid(fn))
                        fn = "File: " + fn + "   ";

                    string Msg = fn;

                    // The summary is copied before the box is cleared, so the entered text still
                    // reaches SendBugReport.
                    string summary = _mySummaryTB.myText;
                    _mySummaryTB.myText = "";

                    MyDebug.DPrint(sprintf("{0}text entered: {1} ", indent, Msg));

                    MyDebug.DPrint(sprintf("{0}UserName: {1} ", indent, MyCntx.Current_Login.UserName) );

                    string err_info = ""; 

                    // The report carries the current login's user name, the summary, err_info and
                    // Msg.
                    xCloud.SendBugReport(indent, MyCntx.Current_Login.UserName, summary, err_info, Msg);

                    APP.__OutputRealTime = false;
                    _mySummaryTB?.set__myText("");

                    // The form is popped only when the send did not throw; after an exception it
                    // stays open.
                    CloseForm_DoPop( eForms.eForm_BugReport );

                } catch ( Exception e ) {
                    MyDebug.ignoreAsserts = false;
                    DumpException_no_Assert( e, indent);
                }
                MyDebug.ignoreAsserts = false;

                // __OutputRealTime is cleared on every exit path, including after an exception.
                APP.__OutputRealTime = false;
                return rc;
            }
            /// <summary>
            /// Trims the name and replaces each space with an underscore, so "  my dir " becomes
            /// "my_dir"; a null argument throws on Trim.
            /// </summary>
            static public string cleanupNameDir(string dir_name) {

                dir_name = dir_name.Trim();
                dir_name = dir_name.Replace(' ', '_');
                return dir_name;
            }

            /// <summary>
            /// Returns null for names not ending in .tma. Otherwise it cuts at the first .tma,
            /// trims, adds the extension back and turns spaces into underscores: " my file .tma"
            /// gives "my file" and then "my_file.tma", while "a.tma.tma" is cut at the first match
            /// and gives "a.tma".
            /// </summary>
            static public string cleanupName(string file_name) {
                if( file_name.EndsWith(".tma")  ) {
                    int index = file_name.IndexOf(".tma");
                    file_name = file_name.Remove( index );
                    file_name = file_name.Trim();
                    file_name = file_name + ".tma";
                    file_name = file_name.Replace(' ', '_');

                } else {
                    file_name = null;
                }
                return file_name;
            }

            /// <summary>
            /// Nothing is sent here: the status message is shown and two to-do entries are queued,
            /// eDoNothing ahead of eSendBugReport, to be processed later.
            /// </summary>
            public static void BT_Clk__errInfoSendBut(string indent) {
                _this_.TurnMsg_On(indent, "Sending Report");
                APP.addMyToDo(indent, APP.eToDo.eDoNothing);
                APP.addMyToDo(indent, APP.eToDo.eSendBugReport);
            }

            /// <summary>
            /// Cancel behaves exactly like the back button.
            /// </summary>
            public static void BT_Clk__cancelBut(string indent) {
                BT_Clk__backBut(indent);
            }

            public static void PN_Clk__iconPanel(string indent) {
                MyForms.doIconButton( );
            }

            /// <summary>
            /// The indent passed on is rebuilt from the handler's name instead of using the
            /// incoming one.
            /// </summary>
            public static void BT_Clk__connectedBut(string indent) {
                doConnectedButton( MyDebug.GetIndent(  "BT_Clk__connectedBut"), _this_.theType);
            }

            /// <summary>
            /// Events with no behaviour on this form keep empty handlers so Click_Handler still has
            /// a target to dispatch to.
            /// </summary>
            public static void PN_Clk__contentPnl(string indent) {
            }

            public static void PN_Clk__curFile_Pnl(string indent) {
            }

            public static void PN_Clk__buttonPnl(string indent) {
            }

            public static void PN_Clk__headerPnl(string indent) {
            }

            public static void PN_Clk__mainPnl(string indent) {
            }

            public static void PN_Clk__iconWait(string indent) {
            }

            public static void BT_Clk__backBut(string indent) {
                doBackButton(indent, _this_.theType);
            }

            public static void BT_Clk__hamburgerBut(string indent) {
                doHamburgerButton(indent, _this_.theType);
            }

            static public void BT_Clk__homeBut(string indent) {
                APP.addMyToDo( indent, APP.eToDo.eOpenHomePage, _this_.theType);
            }

            public static void BT_Clk__helpBut(string indent) {
                doHelpButton(indent, _this_.theType);
            }

            static public void PN_Clk__waitPnl(string indent) {
            }

            static public void PN_Clk__msgIcon(string indent) {
            }

            static public void PN_Clk__msgPnl(string indent) {
            }

            static public void TB_Foc__curFile_TB(string indent) {
                // Focus changes on curFile_TB are only logged.
                MyDebug.DPrint(sprintf("{0}focus in textbox: ", indent));
            }

            static public void TB_Unfoc__curFile_TB(string indent) {
                MyDebug.DPrint(sprintf("{0}unfocus textbox: ", indent));
            }

            static public void ED_Foc__errInfoEditor(string indent) {
                MyDebug.DPrint(sprintf("{0}focus in editor: ", indent));
                // Focusing the error-info editor also asks the keyboard to open automatically.
                MyKeyboard.Keyboard_AutoOn(indent);
            }

            static public void ED_Unfoc__errInfoEditor(string indent) {
                MyDebug.DPrint(sprintf("{0}unfocus editor: ", indent));
            }

            static public void PN_Clk__errInfoPnl(string indent) {
            }

            static public void ED_Chngd__errInfoEditor(string indent) {
            }

            static public void TB_Chngd__curFile_TB(string indent) {
            }

            public static void BT_Clk__keyboardBut(string indent) {
                // Calls ToggleKeyboard with false; doReopenStuff also comes through here when
                // hasKeyboard is false.
                MyKeyboard.ToggleKeyboard(indent, false);
            }

            public override void SetKeyboard(string indent, bool on_off) {
                MyForms.SetKeyboard(indent, this, on_off);
            }

            /// <summary>
            /// Maps a "Form_BugReport_" prefixed event name to its handler. Known names return true
            /// even when their case does nothing, and any other name returns false.
            /// </summary>
            public override bool Click_Handler(string indent, string method_str) {
                bool rc = true;

                MyDebug.DPrint_Output( sprintf("{0} method_str:  '{1}'  ", indent, method_str) );

                switch (method_str) {
                    case "Form_BugReport_BT_Clk__forwardBut":
                        doForwardButton(indent);
                        break;

                    case "Form_BugReport_BT_Clk__backBut":
                        BT_Clk__backBut(indent);
                        break;

                    case "Form_BugReport_BT_Clk__cancelBut":
                        BT_Clk__cancelBut(indent);
                        break;

                    case "Form_BugReport_BT_Clk__connectedBut":
                        BT_Clk__connectedBut(indent);
                        break;

                    case "Form_BugReport_BT_Clk__errInfoSendBut":
                        BT_Clk__errInfoSendBut(indent);
                        break;

                    case "Form_BugReport_BT_Clk__hamburgerBut":
                        BT_Clk__hamburgerBut(indent);
                        break;

                    case "Form_BugReport_BT_Clk__helpBut":
                        BT_Clk__helpBut(indent);
                        break;

                    case "Form_BugReport_BT_Clk__keyboardBut":
                        BT_Clk__keyboardBut(indent);
                        break;

                    case "Form_BugReport_BT_Clk__homeBut":
                        BT_Clk__homeBut(indent);
                        break;

                    case "Form_BugReport_ED_Chngd__errInfoEditor":
                        ED_Chngd__errInfoEditor(indent);
                        break;

                    case "Form_BugReport_ED_Foc__errInfoEditor":
                        ED_Foc__errInfoEditor(indent);
                        break;

                    case "Form_BugReport_ED_Unfoc__errInfoEditor":
                        ED_Unfoc__errInfoEditor(indent);
                        break;

                    case "Form_BugReport_PN_Clk__buttonPnl":
                        PN_Clk__buttonPnl(indent);
                        break;

                    case "Form_BugReport_PN_Clk__contentPnl":
                        PN_Clk__contentPnl(indent);
                        break;

                    case "Form_BugReport_PN_Clk__curFile_Pnl":
                        PN_Clk__curFile_Pnl(indent);
                        break;

                    case "Form_BugReport_PN_Clk__errInfoPnl":
                        PN_Clk__errInfoPnl(indent);
                        break;

                    case "Form_BugReport_PN_Clk__headerPnl":
                        PN_Clk__headerPnl(indent);
                        break;

                    case "Form_BugReport_PN_Clk__iconPanel":
                        PN_Clk__iconPanel(indent);
                        break;

                    case "Form_BugReport_PN_Clk__mainPnl":
                        PN_Clk__mainPnl(indent);
                        break;

                    case "Form_BugReport_TB_Chngd__curFile_TB":
                        TB_Chngd__curFile_TB(indent);
                        break;

                    case "Form_BugReport_TB_Foc__curFile_TB":
                        TB_Foc__curFile_TB(indent);
                        break;

                    case "Form_BugReport_TB_Unfoc__curFile_TB":
                        TB_Unfoc__curFile_TB(indent);
                        break;

                    case "Form_BugReport_TB_Foc__summaryTB":
                        // The summary box has no focus method of its own, so its focus event turns
                        // on the automatic keyboard right here.
                        MyKeyboard.Keyboard_AutoOn(indent);
                        break;

                    case "Form_BugReport_LB_Clk__summaryLbl":
                        break;

                    case "Form_BugReport_PN_Clk__summaryPnl":
                        break;

                    case "Form_BugReport_LB_Clk__errInfoLbl":
                        break;

                    case "Form_BugReport_PN_Clk__checkBoxPnl":
                        break;

                    case "Form_BugReport_LB_Clk__curFile_Lbl":
                        break;

                    case "Form_BugReport_LB_Clk__curFileName":
                        break;

                    case "Form_BugReport_TB_Unfoc__summaryTB":
                        break;

                    case "Form_BugReport_TB_Chngd__summaryTB":
                        break;

                    case "Form_BugReport_TB_Unfoc__UserTB":
                        break;

                    default:
                        rc = false;
                        break;
                }
                return rc;
            }


            /// <summary>
            /// Skipped when isMAC is set or the editor form has not been built. Otherwise the
            /// screen area at the main window, sized to the editor's main panel, is saved as a PNG,
            /// read back as a base64 string, wrapped by CloudML.image and uploaded with
            /// xCloud.putWrappedImage. Any exception is dumped and swallowed.
            /// </summary>
            public static void CaptureScreenShot(string indent, string filename = "") {
                if (APP.isMAC) return;
        

                try {

                    if (Form_Editor._this_ == null) return;

                    // A filename from the caller is used as given; only the default path is
                    // checked for an existing folder, and capture stops if that folder is missing.
                    if (APP.isValid(filename)) {
                        FileIO.screenShot_png__path = filename;
                    } else {
                        FileIO.screenShot_png__path = Path.Combine(MyFileSystem.kTMA_CloudFiles_ScreenShot_Path,
                                                                   "TMA_ScreenShot.png");

                        if (!Directory.Exists(MyFileSystem.kTMA_CloudFiles_ScreenShot_Path)) {
                            MyDebug.DPrint_eyeCatcher( sprintf("{0} Folder doesn't exist:  {1}", indent, MyFileSystem.kTMA_CloudFiles_ScreenShot_Path));
                            return;
                        }
                    }

                    float baseline_dpi_X = 1;
                    float baseline_dpi_Y = 1;

                    // This 3000 x 3000 bitmap only serves to read the graphics DPI, which feeds
                    // nothing but the log lines.
                    using ( Bitmap bitmap = new Bitmap(3000, 3000) ) {
                        using ( Graphics graphics = Graphics.FromImage( bitmap ) ) {
                            baseline_dpi_X = graphics.DpiX;
                            baseline_dpi_Y = graphics.DpiY;
                            MyDebug.DPrint_Output(sprintf("{0}g.DpiX:Y {1}:{2}", indent, graphics.DpiX, graphics.DpiY) );
                        }
                    }

                    // The capture origin is the main window's screen location, but the size comes
                    // from the editor form's main panel.
                    int x = APP._myMainWindow.Location.X;
                    int y = APP._myMainWindow.Location.Y;
                    int this_w = Form_Editor._this_._myMainPnl.myW; 
                    int this_h = Form_Editor._this_._myMainPnl.myH; 
                    MyDebug.DPrint_Output(sprintf("{0}APP._myMainPnl: {1}:{2}   {3}:{4}        dpi: {5}:{6}", indent, 
                        x, y, this_w, this_h, baseline_dpi_X, baseline_dpi_Y) );

                    using ( Bitmap bitmap = new Bitmap(this_w, this_h) ) {
                        using ( Graphics graphics = Graphics.FromImage( bitmap ) ) {
                            MyDebug.DPrint_Output(sprintf("{0}g.DpiX:Y {1}:{2}", indent, graphics.DpiX, graphics.DpiY) );
                            Size o;
                            // On Linux both dimensions are halved, so a 1600 x 1000 panel copies
                            // 800 x 500.
                            if ( APP.isLnx ) 
                                o = new Size(bitmap.Size.Width/2, bitmap.Height/2);
                            else
                                o = new Size(bitmap.Size.Width, bitmap.Height);
                            // The window can reach past the screen (its client size is fixed), and
                            // under X only the part on the screen can be copied.
                            Rectangle screen = System.Windows.Forms.Screen.FromControl(APP._myMainWindow).Bounds;
                            // Clamps to the screen's right and bottom edges; with the window at x
                            // 1000 on a screen whose right edge is 1920, a width of 1200 becomes
                            // 920.
                            o = new Size(Math.Min(o.Width, screen.Right - x), Math.Min(o.Height, screen.Bottom - y));

                            graphics.CopyFromScreen(x, y, 0, 0, o, CopyPixelOperation.SourceCopy);


                            MyDebug.DPrint_Output(sprintf("{0}FileIO.screenShot_png__path: {1}", indent, FileIO.screenShot_png__path ) );

                            // The file is written before encoding because getImageStr takes the
                            // file path, not the bitmap.
                            bitmap.Save(FileIO.screenShot_png__path, ImageFormat.Png);


                            // encode png to string.
                            string base64String = FileIO.getImageStr( indent, FileIO.screenShot_png__path );

                            string image_with_wrapper = CloudML.image( base64String );

                            // this is the filePath in appData/users....
                            string real_full_drop_filePath = MyFileSystem.getAppData_UsersDir(MyCntx.Current_Login.UserName) + kSeparatorStr + "TMA_Screenshot_3.png";

                            xCloud.putWrappedImage(indent, image_with_wrapper, real_full_drop_filePath);
    
                        }
                    }

                } catch ( Exception e ) {
                    DumpException_no_Assert( e, "" );
                }
                return;
            }

            static public void SaveImageToFile(string indent, object _bitmap_image_, string path_filename) {
                // Works only when Debug_BitmapCache is on and one of isWin, isDrd or isMAC is set;
                // otherwise it returns at once.
                if( !APP.Debug_BitmapCache || !(APP.isWin || APP.isDrd || APP.isMAC) ) return;

                try {
                    MyDebug.DPrint_Output(sprintf("{0}Save pic to: {1}", indent, path_filename));

                    // The name is joined onto the Pngs folder; Path.Combine returns path_filename
                    // alone when it is already rooted.
                    path_filename = Path.Combine( MyFileSystem.kTMA_MyDocs_Path__Pngs, path_filename);

                    // The object must be a Bitmap; any other type throws InvalidCastException,
                    // which the catch block dumps.
                    Bitmap bitmap_image = (Bitmap) _bitmap_image_;

                    int h = bitmap_image.Width;
                    int w = bitmap_image.Height;

                    Size o;
                    if ( APP.isLnx )
                        o = new Size(bitmap_image.Size.Width/2, bitmap_image.Height/2);
                    else
                        o = new Size(bitmap_image.Size.Width, bitmap_image.Height);


                    bitmap_image.Save(path_filename, ImageFormat.Png);
                } catch ( Exception e ) {
                    DumpException_no_Assert( e, "" );
                }
                return;
            }

        }
    }
}
