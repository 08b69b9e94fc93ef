/*
 * The main application window: it wires itself into the shared APP state, builds the first page
 * and physical view, and turns Windows keyboard input into APP.eToDo actions. The constructor
 * registers this form as APP._myMainWindow, which the static helpers here read, then creates page
 * 0, lays it out, restores the saved window size and opens the waiting form. Resize_MainWindow
 * fits the first child control and sets the DPI scaler. On its first size change it queues the
 * splash and form-build tasks; on later changes it resizes the current form stack. OnKeyDown sends
 * keys through getKeys_eToDo: plain characters go straight to APP.myKeyPress, and other actions
 * are queued, with the static ShiftKeyDown and CtrlKeyDown flags shared with OnKeyUp. On close,
 * OnClosing runs any autosave to completion and stores size and location for
 * RestoreMainWindowSize, and OnClosed ends the process.
 */
using System;
using System.Drawing;
using System.Numerics;
using System.Threading;
using System.Security.AccessControl;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;
using FenvaTra;
using static FenvaTra.MyForms;
using DebugStuff;
using File = System.IO.File;
using Pen = System.Drawing.Pen;
using static DebugStuff.MyDebug;
using static CalriZa.MainWindow;

namespace CalriZa
{
    /// <summary>
    /// Almost every static member reaches the form through APP._myMainWindow, not through this, so
    /// the constructor must assign that field before any of them is called.
    /// </summary>
    public class MainWindow : MyMainWindow
    {
        /// <summary>
        /// Tick stamp passed by ref to MyClk.SinceLast in OnKeyDown's keystroke log, which measures
        /// the time between key presses.
        /// </summary>
        public static long last_key_press_at;
        /// <summary>
        /// Win32 ToAscii, used by getKeys_eToDo to turn a virtual-key code and a 256-byte key-state
        /// array into one or two characters using the active keyboard layout.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = true)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
        public static extern int ToAscii(
  uint uVirtKey,
  uint uScanCode,
  byte[] lpKeyState,
  System.Text.StringBuilder lpChar,
  uint flags);

        public string NamedPtr { get { return "MainWindow"; } }
        /// <summary>
        /// Sets TopMost, a 3D border and the maximized state, so the window fills the screen and
        /// stays above other windows.
        /// </summary>
        public void GoToFullScreen()
        {
            String indent = "first-full-screen";
            MyDebug.DPrint($"{indent}  First line of MainWindow()");

            this.TopMost = true;                                    // if decided to use this, enable hide/show taskbar code Microsoft: How to Hide or Show Windows Taskbar with C#
            this.FormBorderStyle = FormBorderStyle.Fixed3D;
            this.WindowState     = System.Windows.Forms.FormWindowState.Maximized;                    // {Normal, Minimized, Maximized};
      
        }
        /// <summary>
        /// Sets the icon on the shared main window rather than on an instance. The normal flag only
        /// changes which debug line is printed, because both branches assign Icon_rev2.
        /// </summary>
        public static void setIcon(string indent, bool normal = true)
        {
            Icon normal_icon = Properties.Resources.Icon_rev2;
            if (normal) {
                MyDebug.DPrint($"{indent}   Set Icon normal ");
                APP._myMainWindow.Icon = normal_icon;
            } else {
                MyDebug.DPrint($"{indent}   Set Icon Notice ");
                APP._myMainWindow.Icon = normal_icon;
            }
        }
        /// <summary>
        /// Hooked to Resize in the constructor. The body only fetches the indent; real resizing
        /// goes through the static Resize_MainWindow.
        /// </summary>
        private void MainWindow_Resize(object sender, System.EventArgs e)
        {
            String indent = MyDebug.GetIndent();
        }

        //==========================================================================================================================
        //==========================================================================================================================
        //==========================================================================================================================
        public MainWindow() {
            // The constructor's order matters. It stores the global window and main thread first,
            // then reads device data, builds the physical view and page 0, lays the page out in
            // the restored screen rectangle, starts the timers and only then opens the waiting
            // form.
            MyMainWindow _this0_ = this;                             // because 'this' in Main is not the 1st instance

            String  indent = "Main: ";

            myConsoleWrite($"{indent}  First line of MainWindow()");
            APP.MainStarted = true;
            // The previous debug-print state is kept in forceOn so that Restore_DebugDPrints can
            // put it back once construction is done.
            bool forceOn = MyDebug.Enable_DebugDPrints();                                             // force debug ON in .ctor()
            DebugStuff.Global.Disable_OnPaint = false;
            APP.myMainThread = Thread.CurrentThread;
            DPrint($"AwakeFromNib E.1");
            // The UI thread is raised to Highest priority for the rest of the run.
            APP.myMainThread.Priority = ThreadPriority.Highest;
            DPrint($"AwakeFromNib E.2");
           
            try {
                // Set inside the try before setIcon, because setIcon writes through
                // APP._myMainWindow.
                APP._myMainWindow = _this0_;                                 // because 'this' in Main is not the 1st instance
                DPrint($"AwakeFromNib E.3");
                MainWindow.setIcon("Startup: ");
                DPrint($"AwakeFromNib E.4");
                 // The clipboard text is read and thrown away. Any exception from this call, the
                 // icon or the registration above is dumped, and construction carries on.
                 string detectCloud = System.Windows.Clipboard.GetText();         // !!!! critical -- windows Cloud not working in debug mode,              
            } catch (Exception e) {
                DebugStuff.Global.DumpException(e);                            
            }
            DPrint($"AwakeFromNib E.");
            myConsoleWrite($"{indent}  _myMainWindow  w:h {MyMainWindow.MyWidth}:{MyMainWindow.MyHeight}");
            
            APP.GetDeviceAndBuildData();
            // Stored in a static field, so this physical view is shared by every page rather than
            // held by this form.
            MyView_Stk_Page.__THE_ONLY_PHYS_VIEW__    = new MyPhysicalView(indent, "TopPhys", new MyRectangle(), eStkDir.Horz_LeftRight, eHorzAlign.Center, eVertAlign.Center);                // first instance of physics level view_stk
            this.Text = APP.kWindowTitle + APP.kTMATitle;

            BackColor                   = Color.Black;


            // KeyPreview makes the form's OnKeyDown and OnKeyUp run before the focused control
            // sees the key.
            KeyPreview                  = true; // prevents button handlers from getting this key press
            GotFocus                   += MainWindow_GotFocus;
            LostFocus                  += MainWindow_LostFocus;
            Resize                     += MainWindow_Resize;

            MaximizedBoundsChanged      += MainWindow_MaximizedBoundsChanged;
            MaximumSizeChanged          += MainWindow_MaximumSizeChanged;




            // Page 0 must exist before SetMainPage and MyLayoutPhysical below fetch it with
            // GetPage(0).
            APP.CreateNewPage();
            // Returns the rectangle that page 0 is then laid out in.
            MyRectangle startingRect    = APP.Init_Screen_Size(this);               // Restore the main screen location and size.
                       
            APP.SetMainPage(APP.GetPage(0), 100);    
            APP.GetPage(0).MyLayoutPhysical("main: ", startingRect);


            var dataObject = System.Windows.Clipboard.GetDataObject();



            DPrint($"{indent}MiscVeneer_Device settup");

            // Puts debug printing back to the state saved in forceOn.
            MyDebug.Restore_DebugDPrints("", forceOn);
            APP.InitTimerAsync(indent);

            DPrint($"{indent}timers started,   _myMainWindow w:h {MyMainWindow.MyWidth}:{MyMainWindow.MyHeight}");

            // Applies the maximized state or the size saved by OnClosing on the last run.
            RestoreMainWindowSize(indent);
            MyForms.Form_Waiting.makeInstance(indent);      // static member will push it...SetTopInstance(..)
            var wfrm = MyForms.Form_Waiting._this_; 
     
            // The waiting form is built and opened only if makeInstance produced an instance.
            // Otherwise the current top form is just looked up.
            if (wfrm != null) {
                DPrint($"{indent}buildAndOpen {eForms.eForm_Waiting}");
                MyForms.buildAndOpen(indent, wfrm, 0, false, false);        
                // The waiting form is always made landscape by taking the larger side as width.
                // For example, a 768x1024 window gives a 1024x768 rectangle.
                wfrm.myRect             = new MyRectangle(Math.Max(MyMainWindow.MyWidth, MyMainWindow.MyHeight),  Math.Min(MyMainWindow.MyWidth, MyMainWindow.MyHeight));
              } else {
                MyForms.getTopInstance();
            }
            DPrint($"{indent}   After Form_Wait loaded");

            // Blocks the UI thread for two seconds during construction unless the isDrd or isCrm
            // flag is set.
            if (!APP.isDrd && !APP.isCrm) {
                Thread.Sleep(2000);
            }

        }

        //==========================================================================================================================
        //==========================================================================================================================
        //==========================================================================================================================

        private void MainWindow_MaximumSizeChanged(object sender, EventArgs e)
        {
            // This handler and the next one are attached in the constructor and only log that the
            // maximum size or the maximized bounds changed.
            String indent = MyDebug.GetIndent();
            DPrint($"{indent}   maximized A");
        }

        private void MainWindow_MaximizedBoundsChanged(object sender, EventArgs e)
        {
            String indent = MyDebug.GetIndent();
            DPrint($"{indent}   maximized B");
        }


        /// <summary>
        /// Focus handlers attached in the constructor; each only fetches the indent.
        /// </summary>
        private void MainWindow_LostFocus(object sender, EventArgs e)
        {
            String indent = MyDebug.GetIndent();

        }

        private void MainWindow_GotFocus(object sender, EventArgs e)
        {
            String indent = MyDebug.GetIndent();
        }

        /// <summary>
        /// UseWaitCursor on the form applies the wait cursor to the form and its child controls;
        /// the Off variant below clears it. The indent argument is not used.
        /// </summary>
        public static void SetWaitCursor_On(string indent)
        {
            APP._myMainWindow.UseWaitCursor = true;
        }
        public static void SetWaitCursor_Off(string indent)
        {
            APP._myMainWindow.UseWaitCursor = false;
        }


        /// <summary>
        /// Restores the size and state saved by OnClosing through MyCntx.SaveSizeLoc.
        /// </summary>
        public static void RestoreMainWindowSize(string indent)
        {                                                                                               // restore main window to last setting
            // The saved location comes back in loc but is not applied. Only the maximized flag and
            // the size are used.
            bool isMaxed = MyCntx.get_SavedSizeLoc(indent, out MyPoint loc, out MySize sz);
            if (isMaxed) {
                APP._myMainWindow.WindowState = FormWindowState.Maximized;
            } else {
                APP._myMainWindow.WindowState = FormWindowState.Normal;
                // The saved size is applied only when both sides are positive. A zero or missing
                // size leaves the window at its default size in Normal state.
                if (sz.Width > 0 && sz.Height > 0 ) {
                    APP._myMainWindow.Width  = sz.Width;  
                    APP._myMainWindow.Height = sz.Height;
                    DPrint_whereFrom($"{indent}APP._myMainWindow: w:h {APP._myMainWindow.Width}:{APP._myMainWindow.Height}");
                    DPrint($"{indent}APP._myMainWindow.ClientSize: {APP._myMainWindow.ClientSize.ToString()}");
                    DPrint_Output($"{indent}APP._myMainWindow:    w:h {APP._myMainWindow.Width}:{APP._myMainWindow.Height}");
                    DPrint_Output($"{indent}APP._myMainWindow.ClientSize: {APP._myMainWindow.ClientSize.ToString()}");
                }
            }
        }



        /// <summary>
        /// Fit the first control to the main window and set the system scaler from the display dpi.
        /// On the first call queue the splash screen and the form build, afterwards resize the current form stack.
        /// </summary>
        public static bool Resize_MainWindow(string indent)
        {
            // Returns true only when an already built form stack was resized. The first size
            // change and the no-change case both return false.
            bool returnIsNewStack   = false;

            DPrint($"{indent} HERE:::   APP._myMainWindow.Controls.Count: {APP._myMainWindow.Controls.Count}    APP._myMainWindow.ClientSize: {APP._myMainWindow.ClientSize.ToString()}");
            DPrint($"{indent} HERE:::   APP._myMainWindow.Width: {APP._myMainWindow.Width}    APP._myMainWindow.Height: {APP._myMainWindow.Height}");
    
            // With no child controls it returns false at once, leaving the scaler and sizes
            // unchanged. Otherwise the first control gets the window's outer Width and Height, not
            // its ClientSize.
            if (APP._myMainWindow.Controls.Count > 0) { APP._myMainWindow.Controls[0].ClientSize = new Size(APP._myMainWindow.Width, APP._myMainWindow.Height); } else { return returnIsNewStack; }



            // The throwaway 300x300 bitmap exists only to get a Graphics object whose DPI can be
            // read.
            using (Bitmap bmp   = new Bitmap(300, 300)) {
                using (Graphics g           = Graphics.FromImage(bmp)) {
                    float dpix = g.DpiX;
                    float dpiy = g.DpiY;
                    MyDebug.DPrint_Output($"{indent}g.DpiX:Y {g.DpiX}:{g.DpiY}");
                    // The scaler is horizontal DPI divided by 100. For example, 96 DPI gives 0.96
                    // and 144 DPI gives 1.44.
                    SysConst.kSystemScaler = g.DpiX / 100f;
                }
            }

            MySize mWActual = new MySize(MainWindow.MyWidth, MainWindow.MyHeight);
            APP.TopLevel_VS._fixed_Size = mWActual;
            MySize topSz_work      = new MySize(MainWindow.MyWidth,    MainWindow.MyHeight  );



            MySize sz                       = new MySize(MainWindow.MyWidth, MainWindow.MyHeight);
            // The rest runs only when the user-space size is unset or differs. A repeated resize
            // to the same size just logs and returns false.
            if ( APP.UserSpace_VS._fixed_Size == null || !APP.UserSpace_VS._fixed_Size.Equals(sz)) {

                MyDebug.DPrint_eyeCatcher($"{indent}  call UserSpace_VS.myResize  size: {sz.ToString()}");
                APP.UserSpace_VS._fixed_Size = sz;
                APP.TopLevel_VS._fixed_Size  = topSz_work;

                DPrint($"{indent}  MyForms.Form_CurrentStack: {MyForms.get_CurrentStack()}");
                // On the first size change, unless isDrd is set, it queues an idle delay, the
                // splash screen and the form build, in that order. The form stack is not resized
                // yet.
                if (firstTime) {
                    if (!APP.isDrd) {
                        APP.addDoNothingDelay(indent);                                                          // delay for idle first Resize_MainWindow idle to happen so we don't wait on paint because of Waiting screen
                        APP.addMyToDo(indent, APP.eToDo.eDoSplashScreen);
                        APP.addMyToDo(indent, APP.eToDo.eBuildForms);                                           // process backlog.  Critcal for crm    (else waits for user to stick one in)
                    }
                    returnIsNewStack            = false;

                } else {
                    // Later size changes re-lay out every form in the current stack with the new
                    // size and refresh the top form, if there is one.
                    MyForms.resize_CurrentStack(indent, sz);   // restart all views with new size
                    MyForms.getTopInstance(indent)?.refreshMe(indent);
                    returnIsNewStack            = true;
                }
                // Cleared only inside the size-changed branch, so a call that returns early or
                // finds no size change leaves the first-time path still pending.
                firstTime                   = false;
            } else {
                DPrint_whereFrom($"{indent}Resize not required: {sz.ToString()}");
            }


            return returnIsNewStack;
        }

        /// <summary>
        /// Shared first-call flag for Resize_MainWindow. It starts true and is set false after the
        /// first real size change.
        /// </summary>
        public static bool          firstTime  = true;


        /// <summary>
        /// Does nothing when no project is open.
        /// </summary>
        public static void Resize_Project(string indent, MySize sz)
        {
            if (APP.OpenProject != null) {
                DPrint_whereFrom($"{indent}    new size:  {sz.ToString()}");
                // Applies the new size with a minimum check and then fixes the minimum size. It
                // hides the keyboard before the sections are resized.
                APP.OpenProject.setMySize_MinChk(indent, sz);                 // Review all projects.  Could have in the past issue with KB.
                APP.OpenProject.Set_fixed_MinSize(indent);

                APP.Keyboard_Off(indent);

                APP.OpenProject.ResizeSections(eDebug.Turn_Off);            // if not initied, then this does resize_useSizeSet on sections for their subviews if needed
            }
        }



        //-----------------------------------------------------------------------------
        // -----------------------------------------------------------------------------
        // -----------------------------------------------------------------------------
        public static void setFocus(string indent, MyForms.MyControl_Label control)
        {
            DPrint($"{indent}   setFocus to {control.NamedPtr()}");
            // Assigning ActiveControl moves keyboard focus to the given label control inside this
            // form.
            APP._myMainWindow.ActiveControl = control;             // works
        }


        // -----------------------------------------------------------------------------
        //  Clean up this App
        // -----------------------------------------------------------------------------
        //
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            String indent = MyDebug.GetIndent();
            DPrint($"{indent}");

            // Closing turns several debug dump flags on, because the dumps below are only useful
            // with those flags set.
            APP.___Debug_Dump_GB_Rz_Bars = true;

            MyPage topPage = APP.getTopmostMyPage();
            // With no top page, the page dump, note-shape reload and autosave are all skipped. The
            // form dump and the size save still run.
            if (topPage != null) {
                topPage.DumpAll("Closing: ");
                
                // Note-shape debugging is forced on only for loadNoteShapeMBs, and the prior value
                // read through Debug_NoteShapes is written back afterwards.
                bool oldDebug_NoteShapes = APP.Debug_NoteShapes;
                APP.___Debug_NoteShapes = true;
                topPage.loadNoteShapeMBs(indent);
                APP.___Debug_NoteShapes = oldDebug_NoteShapes;


                string xml_str = APP.getTopmostMyPage()?.getPanelXml(indent);
                DPrint($"{indent}xml: {xml_str}", kNoTrim);

                if ( APP.AutoSaveEnabled ) {
                    // The cloud's next pending save time is moved to now before the local autosave
                    // is queued.
                    TMA_Cloud.xCloud.SetToNow_NextPendingSaveTime();                        // don't let another stuck in
                    APP.DoAutoSave_Local(indent, topPage.Get_myPageDiag(false));
                    // The save is queued, and no timer runs the queue again before OnClosed exits:
                    // it runs here.
                    while (APP.ToDoSync_FIFO.Count > 0) { APP.HandleToDoTasks(indent); }
                }
            }

            APP.___Debug_Dump_Nodes = true;
            MyForms.DumpForm(indent, MyForms.getTopInstance());
            MyFileSystem.DumpFileInfo(indent,MyFileSystem.myRootFileInfo.getList);


            // Saves the location, the current Width and Height, and whether the window is
            // maximized. When maximized, the stored size is the maximized size.
            // RestoreMainWindowSize reads these on the next start.
            MyCntx.SaveSizeLoc(indent, new MyPoint(Location.X, Location.Y),  new MySize(this.Width, this.Height), this.WindowState == FormWindowState.Maximized);

            base.OnClosing(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
        }

        protected override void OnClosed(EventArgs e)
        {

            string indent = "OnClosed: ";
            // Runs any pending cloud file save and flushes the debug trace before the process is
            // ended.
            MyForms.Form_Picker.PendingCloudFileSave.doTheAutoSave(indent);
            MyDebug.FlushDebugTrace(indent);
            // Environment.Exit(0) ends the whole process with exit code 0, including any other
            // threads still running.
            System.Environment.Exit(0);
            
            base.OnClosed(e);
        }


        protected override void OnKeyDown(KeyEventArgs e)
        {
            Keys key         = e.KeyCode;
            String  indent   = "OnKeyDown--" + key.ToString() + "--: ";

            // All keystroke logging here and below is gated by the static Debug_KeyStrokes flag,
            // which starts false.
            if (Debug_KeyStrokes) { DPrint_Output($"{indent}  key: {key}   shift: {e.Shift}   Alt: {e.Alt}   Ctrl: {e.Control}     {e.Modifiers}"); }
            var todo = APP.eToDo.none;
            char _char = '\0';

            // Modifier keys are handled here; every other key is mapped by getKeys_eToDo.
            switch (key) {
                case Keys.ControlKey:
                case Keys.LControlKey:
                case Keys.RControlKey:                          // these are probably the only two that are true, but are not needed
                case Keys.Control:
                    if (!CtrlKeyDown) { todo = APP.eToDo.eButton_CtrlDown; }
                    CtrlKeyDown = true;
                    break;
#pragma warning disable CS8524 // The switch expression does not handle some values of its input type (it is not exhaustive) involving an unnamed enum value.
                case Keys.ShiftKey:
                case Keys.LShiftKey:
                case Keys.RShiftKey:
                case Keys.Shift:
                case Keys.Alt:
                    // Keys.Alt shares this branch, so it sets ShiftKeyDown and queues ShiftDown on
                    // its first press.
                    if (!ShiftKeyDown) { todo = APP.eToDo.eButton_ShiftDown; }
                    ShiftKeyDown = true;
                    break;

                default:
                    // Cursor blinking is paused for every non-modifier key before it is mapped.
                    APP.setPauseCursorBlink(indent, true);
                    todo                    = getKeys_eToDo(e, out _char);
                    break;

            }


            if (Debug_KeyStrokes) {
                DPrint($"{indent}since last keypress: {MyClk.SinceLast(ref last_key_press_at)}   todo: {todo.ToString()}   _char: '{_char}'  ");
            }

            // Keys that map to nothing, such as Keys.Menu, dead keys or keys ToAscii cannot
            // translate, return here without calling base.OnKeyDown.
            if (todo == APP.eToDo.none) { return; }
            // A character is typed at once. For example, Shift+D1 gives eButton_Char with '!',
            // which goes to myKeyPress and then on to base.OnKeyDown. Any other action, including
            // eButton_Char with no character such as Ctrl plus an unmapped letter, is queued and
            // returns without calling base.
            if ((todo == APP.eToDo.eButton_Char) && (_char != '\0')) {                                          // a <char> button pressed
                APP.myKeyPress(indent, _char);
            } else {
                APP.addMyToDo_wMultChk(indent,todo);
                return;
            }

            base.OnKeyDown(e);
        }


        public static APP.eToDo getKeys_eToDo(KeyEventArgs e, out char _char)
        {

            // The default result is eButton_Char with no character. Cases below either pick a
            // named action, set a character for a US layout, or leave both defaults so that the
            // ToAscii step at the end translates the key.
            var todo                                            = APP.eToDo.eButton_Char;
            _char                                               = '\0';

            Keys key                                            = e.KeyCode;
            String  indent                                      = "OnKeyUp--" + key.ToString() + "--: ";
            if (Debug_KeyStrokes) { DPrint_Output($"{indent}  key: {key}   shift: {e.Shift}   Alt: {e.Alt}   Ctrl: {e.Control}     {e.Modifiers}"); }

            // Passes the current Shift state on to MyBase for every key before the switch.
            MyBase.ManageShift_forKeyDown(indent, e.Shift);
            switch (key) {                                                                  // P1-err   some keypresses are not passed to this handler, DataEntry
                case Keys.ControlKey:
                case Keys.LControlKey:
                case Keys.RControlKey:
                case Keys.Control:
                    todo               = APP.eToDo.eButton_CtrlUp;
                    CtrlKeyDown        = false;
                    break;
#pragma warning disable CS8524 // The switch expression does not handle some values of its input type (it is not exhaustive) involving an unnamed enum value.
                case Keys.ShiftKey:
                case Keys.LShiftKey:
                case Keys.RShiftKey:
                case Keys.Shift:
                    DPrint($"{key} ignore these as we likely don't even get them");
                    todo               = APP.eToDo.eButton_ShiftUp;
                    ShiftKeyDown       = false;
                    break;
                case Keys.Alt:
                case Keys.Menu:
                    DPrint($"{key} ignore these as we likely don't even get them");
                    todo               = APP.eToDo.none;
                    break;


                case Keys.Home:
                    // Control is tested before Shift, so Ctrl+Shift+Home gives Ctrl_Home. End and
                    // Tab follow the same order.
                    if (e.Control) { todo = APP.eToDo.eButton_Ctrl_Home; } else if (e.Shift) { todo = APP.eToDo.eButton_Shift_Home; } else { todo = APP.eToDo.eButton_Home; }
                    break;
                case Keys.End:
                    if (e.Control) { todo = APP.eToDo.eButton_Ctrl_End; } else if (e.Shift) { todo = APP.eToDo.eButton_Shift_End; } else { todo = APP.eToDo.eButton_End; }
                    break;

                case Keys.Tab:
                    if (e.Control) { todo = APP.eToDo.eButton_Ctrl_Tab; } else if (e.Shift) { todo = APP.eToDo.eButton_Tab_Shifted; } else { todo = APP.eToDo.eButton_Tab; }
                    break;

                case Keys.Delete:
                    if (e.Shift) { todo = APP.eToDo.eButton_Shift_Delete; APP.setPauseCursorBlink(indent, true); } else { todo = APP.eToDo.eButton_Delete; APP.setPauseCursorBlink(indent, true); }
                    break;
                case Keys.Return:
                    if (e.Shift) { todo = APP.eToDo.eButton_Enter_Shifted; APP.touchAnnotate_Add(indent, "Enter"); } else { todo = APP.eToDo.eButton_Enter; APP.touchAnnotate_Add(indent, "Enter"); } break;
                case Keys.Escape:
                    todo = APP.eToDo.eButton_Escape; APP.touchAnnotate_Add(indent, "Escape");
                    break;
                case Keys.Up:                                   // keyPressHandler sometimes gets here
                    // For the arrows, Shift is tested before Control, so Ctrl+Shift+Up gives
                    // Up_Shifted.
                    if (e.Shift) { todo = APP.eToDo.eButton_Up_Shifted; APP.touchAnnotate_Add(indent, "Shift-Up"); } else
                    if (e.Control) { todo = APP.eToDo.eButton_Ctrl_ArrowUp; } else { todo = APP.eToDo.eButton_Up; }
                    APP.setPauseCursorBlink(indent, true);
                    break;
                case Keys.Down:
                    if (e.Shift) { todo = APP.eToDo.eButton_Down_Shifted; APP.touchAnnotate_Add(indent, "Shift-Down"); } 
                else if (e.Control) { todo = APP.eToDo.eButton_Ctrl_ArrowDown; } else { todo = APP.eToDo.eButton_Down; }
                    APP.setPauseCursorBlink(indent, true);
                    break;
                case Keys.Left:
                    if (e.Shift) { todo = APP.eToDo.eButton_Left_Shifted; APP.touchAnnotate_Add(indent, "Shift-Left"); } else { todo = APP.eToDo.eButton_Left; }
                    APP.setPauseCursorBlink(indent, true);
                    break;
                case Keys.Right:
                    if (e.Shift) { todo = APP.eToDo.eButton_Right_Shifted; APP.touchAnnotate_Add(indent, "Shift-Right"); } else { todo = APP.eToDo.eButton_Right; }
                    APP.setPauseCursorBlink(indent, true);
                    break;
                case Keys.Prior:
                    todo = APP.eToDo.eButton_PgUp;
                    break;
                case Keys.Next:
                    todo = APP.eToDo.eButton_PgDn;
                    break;
                case Keys.Insert:
                    // When Ctrl and Shift are both down, the Shift test runs last and the result
                    // is Ctrl_V.
                    if (e.Control) { todo = APP.eToDo.eButton_Ctrl_C; }     // copy       !!! This doesn't work 
                    if (e.Shift) { todo = APP.eToDo.eButton_Ctrl_V;  }      // paste
                    break;
                // A letter without Ctrl keeps the defaults and is translated by ToAscii below. For
                // example, Shift+A becomes 'A'.
                case Keys.A:
                    if (e.Control) { todo = APP.eToDo.eButton_Ctrl_A; }
                    break;
                case Keys.C:
                    if (e.Control) { todo = APP.eToDo.eButton_Ctrl_C; }
                    break;
                case Keys.K:
                    if (e.Control) { todo = APP.eToDo.eButton_Ctrl_K; }
                    break;
                case Keys.D:
                    if (e.Control) { todo = APP.eToDo.eButton_Ctrl_D; }
                    break;
                // E and M both map to Ctrl_M when Ctrl is down.
                case Keys.E:
                case Keys.M:
                    if (e.Control) { todo = APP.eToDo.eButton_Ctrl_M; }
                    break;
                case Keys.N:
                    if (e.Control) { todo = APP.eToDo.eButton_Ctrl_N; }
                    break;
                case Keys.R:
                    if (e.Control) { todo = APP.eToDo.eButton_Ctrl_R; }
                    break;
                case Keys.S:
                    if ((e.Shift && e.Control)) { todo = APP.eToDo.eButton_Ctrl_Shift_S; } else if (e.Control) { todo = APP.eToDo.eButton_Ctrl_S; }
                    break;
                case Keys.V:
                    if (e.Control) { todo = APP.eToDo.eButton_Ctrl_V; }
                    break;
                case Keys.X:
                    if (e.Control) { todo = APP.eToDo.eButton_Ctrl_X; }
                    break;
                case Keys.Y:
                    if (e.Control) { todo = APP.eToDo.eButton_Ctrl_Y; }
                    break;
                case Keys.Z:
                    if (e.Control) { todo = APP.eToDo.eButton_Ctrl_Z; }     //!!!  hijacked
                    break;
                case Keys.P:
                    if (e.Control) { todo = APP.eToDo.eButton_Ctrl_P; }
                    break;
                case Keys.Back:
                    todo = APP.eToDo.eButton_BackSpace;
                    break;

                case Keys.Oemplus:
                    // Shift and no Ctrl gives '+', and no modifier gives '='. Both are typed as
                    // characters rather than queued.
                    if (e.Control) { todo = APP.eToDo.eButton_Ctrl_Plus; } else if (e.Shift) { _char = '+'; } else { _char = '='; }
                    break;
                case Keys.OemMinus:
                    if (e.Control) { todo = APP.eToDo.eButton_Ctrl_Minus; } else if (e.Shift) { todo = APP.eToDo.eButton_Underscore; } else { todo = APP.eToDo.eButton_Minus; }
                    break;
                case Keys.Subtract:
                    todo = APP.eToDo.eButton_Minus;                                                      // this is number pad minus  !!! note string, but not char
                    break;


                // Number-pad digits give their digit whatever the Shift state is.
                case Keys.NumPad0: _char = '0'; break;
                case Keys.NumPad1: _char = '1'; break;
                case Keys.NumPad2: _char = '2'; break;
                case Keys.NumPad3: _char = '3'; break;
                case Keys.NumPad4: _char = '4'; break;
                case Keys.NumPad5: _char = '5'; break;
                case Keys.NumPad6: _char = '6'; break;
                case Keys.NumPad7: _char = '7'; break;
                case Keys.NumPad8: _char = '8'; break;
                case Keys.NumPad9: _char = '9'; break;

                case Keys.Divide:
                    todo = APP.eToDo.eButton_Slash;                                                      //  number pad
                    break;


                case Keys.OemOpenBrackets:
                    if (!e.Shift) { todo = APP.eToDo.eButton_LeftBrack; } else { todo = APP.eToDo.eButton_LeftBrace; }
                    break;



                case Keys.OemQuestion:                                                  // US is this7  etc for alt lang
                    if (!e.Shift) { todo = APP.eToDo.eButton_Slash; } else { _char = '?'; }
                    break;

                case Keys.OemPeriod:
                    if (!e.Shift) { _char = '.'; } else { _char = '>'; }                    // u.s. keyboard
                    break;

                case Keys.Oemcomma:                                                  // this is outside of rev2
                    if (!e.Shift) { _char = ','; } else { _char = '<'; }                    // u.s. keyboard
                    break;


                case Keys.D0:                                                       // printable digits (alphanumeric) 
                    if (!e.Shift) { _char = '0'; } else { _char = ')'; }
                    break;

                case Keys.D1:
                    if (!e.Shift) { _char = '1'; } else { _char = '!'; }
                    break;

                case Keys.D2:
                    if (!e.Shift) { _char = '2'; } else { _char = '@'; }
                    break;

                case Keys.D3:
                    if (!e.Shift) { _char = '3'; } else { _char = '#'; }
                    break;

                case Keys.D4:
                    if (!e.Shift) { _char = '4'; } else { _char = '$'; }
                    break;

                case Keys.D5:
                    if (!e.Shift) { _char = '5'; } else { _char = '%'; }
                    break;

                case Keys.D6:
                    // Shift+6 and Shift+9 become the named actions Caret and LeftParen rather than
                    // characters.
                    if (e.Shift) { todo = APP.eToDo.eButton_Caret; } else { _char = '6'; }
                    break;

                case Keys.D7:
                    if (!e.Shift) { _char = '7'; } else { _char = '&'; }
                    break;

                case Keys.D8:
                    if (!e.Shift) { _char = '8'; } else { _char = '*'; }
                    break;

                case Keys.D9:
                    if (e.Shift) { todo = APP.eToDo.eButton_LeftParen; } else { _char = '9'; }
                    break;

                case Keys.Space:
                    todo = APP.eToDo.eButton_Space;
                    break;

                case Keys.OemPipe:
                    // Without Shift the character is '|'. With Shift it is left for the ToAscii
                    // translation below.
                    if (!e.Shift) { _char = '|'; }
                    break;
#pragma warning restore CS8524


            }
            if (_char == '-') { _char = '\0';  todo = APP.eToDo.eButton_Minus; }

            // In the key-state array, 0x80 marks a key as down; only Shift and Control are filled
            // in. Scan code 0 is passed.
            if ((_char == '\0') && (todo == APP.eToDo.eButton_Char)) {                          // translate any other key through the keyboard layout
                byte[] lpKeyState = new byte[256];
                if (e.Shift) {          lpKeyState[(int) Keys.ShiftKey   ] = 0x80;    }
                if (e.Control) {        lpKeyState[(int) Keys.ControlKey ] = 0x80;    }

                System.Text.StringBuilder sb = new System.Text.StringBuilder(2);
                int asciiResult = ToAscii((uint)key, 0,
                     lpKeyState, sb, 0);
                // ToAscii returns -1 for a dead key and 0 for no translation, and both give none.
                // It returns 1 for one character and 2 for a dead-key character that could not
                // combine, which is logged before the first character is used.
                switch (asciiResult) {
                    case -1:
                        {                                           
                            MyDebug.DPrint($"Dead Key, "); 
                            return APP.eToDo.none;
                        }
                    case 0:
                        return APP.eToDo.none;
                    case 2:
                        MyDebug.DPrint($"Uncombinable deadkey='{sb.ToString()[0]}' base='{sb.ToString()[1]}'");                        
                        break;
                }
                _char = sb.ToString()[0];
                // With Ctrl down the character is dropped, leaving eButton_Char with '\0', which
                // OnKeyDown queues instead of typing.
                if (e.Control) { _char = '\0'; }

            }
            return todo;
        }


        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // Mono gives the wheel to the focused control, this window, not to the control under
            // the pointer: it goes on to the bitmap the pointer entered last.
            MyControl_BitMap.mouseOverThisBM?.BitMap_MouseWheel(this, e);
            // base.OnMouseWheel runs whether or not a bitmap received the wheel event.
            base.OnMouseWheel(e);
        }

        /// <summary>
        /// Only logs, and does not call base.OnKeyPress, so the form's KeyPress event is not
        /// raised. Character input goes through OnKeyDown.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            char     key   = e.KeyChar;
            String   indent    = "OnKeyPress--" + key.ToString() + "--: ";
            if (Debug_KeyStrokes) { DPrint($"{indent}  key: {key}   "); }

        }




        protected override void OnKeyUp(KeyEventArgs e)
        {
            Keys key        = e.KeyCode;
            String indent   = "OnKeyUp--" + key.ToString() + "--: ";
            if (Debug_KeyStrokes) { DPrint_Output($"{indent}  key: {key}   shift: {e.Shift}   Alt: {e.Alt}   Ctrl: {e.Control}     {e.Modifiers}"); }

            // Releasing Shift or Control queues the matching Up action and clears the flag, so the
            // next press queues a Down action again. Only other keys reach base.OnKeyUp.
            switch (key) {
                case Keys.ShiftKey:
                    APP.addMyToDo(indent, APP.eToDo.eButton_ShiftUp);
                    ShiftKeyDown = false;
                    break;
                case Keys.ControlKey:
                    APP.addMyToDo(indent, APP.eToDo.eButton_CtrlUp);
                    CtrlKeyDown = false;
                    break;
                default:
                    base.OnKeyUp(e);
                    break;

            }

        }
        private static void myKeyDown(object sender, KeyEventArgs e)
        {
            String indent   = MyDebug.GetIndent();
            if (Debug_KeyStrokes) { DPrint_Output($"{indent}  key: {e.KeyCode}   shift: {e.Shift}   Alt: {e.Alt}   Ctrl: {e.Control}"); }

            // Casting KeyData to char keeps its low 16 bits and drops the modifier bits, which sit
            // above them. For example, Shift+A becomes 'A' (65), with Shift passed separately.
            APP.myKeyDown(indent, (char)e.KeyData, e.Shift, e.Alt, e.Control);

            if (Debug_KeyStrokes) { DPrint($"{indent} ------------------------- Done --------------------------"); }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {


            // Command keys go straight to the base class without any handling of their own.
            return base.ProcessCmdKey(ref msg, keyData);
        }


        static bool Debug_KeyStrokes = false;
        /// <summary>
        /// Static, shared by OnKeyDown, getKeys_eToDo and OnKeyUp to tell a first press from
        /// auto-repeat.
        /// </summary>
        public static bool ShiftKeyDown = false;
        public static bool CtrlKeyDown = false;

        public EventHandler OnButtonClicked { get; private set; }

    }


}
