/*
 * Turns raw Windows Forms mouse, wheel, drag-and-drop and paint events on a bitmap-backed control
 * into the application's own MyPoint-based handlers, and shows tooltips after a hover.
 * setupTouchEvents wires the handlers, and they read modifier keys and positions before passing
 * them on. Hover runs as a chain: BitMap_MouseEnter sets the static mouseOverThisBM, which
 * BM_doMouseHover_sync needs before it does anything; that method starts the application hover
 * timer and toggles the static lastHoverControl; when the timer fires, BM_doMouseHoverTimer shows
 * the tooltip. OnPaint draws the attached stack view or, for panels without one, their border
 * lines. The panel subclass adds building an image stack view and working out list and label
 * rectangles inside a panel.
 */
using System;
using System.Collections.Concurrent;
using System.Windows.Forms;
using System.Drawing;


using System.Threading;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Runtime.CompilerServices;

using DebugStuff;

namespace FenvaTra
{
    public partial class MyForms
    {
        public partial class MyControl_BitMap : MyView
        {
            /// <summary>
            /// Set by BitMap_MouseEnter to the control the pointer last entered;
            /// BM_doMouseHover_sync does nothing while this is still null, so no hover is handled
            /// before the pointer has entered a bitmap control.
            /// </summary>
            public static MyControl_BitMap mouseOverThisBM = null;
            public static int refreshCnt = 0;
            private static int scroll_zoom_skip_cnt = 10;

            /// <summary>
            /// Checks run in a fixed order and each early exit skips the rest: pinch, then a
            /// pending hover-timer trigger, then the kind of control. Every path returns true,
            /// including after an exception.
            /// </summary>
            public bool BM_doMouseDblClk_sync(string indent, MyPoint pt, long tm, bool na, bool na1)
            {
                bool retStatus = true;
                try
                {
                    // This runs before any early return, so every double click clears a pending
                    // touch-hold, even one that is ignored below.
                    APP.DD__setTouchHoldDownAt(indent, 0);  // Force clear the TouchHold
                    // While a pinch gesture is active the double click is dropped and hover is
                    // stopped, so it cannot show a tooltip during the pinch.
                    if (MyView_Stk.ActivePinching)
                    {
                        APP.Forms_MouseHover_Stop(indent);
                        MyDebug.DPrint(Global.sprintf("{0} ActivePinching, ignore the MouseDrag", indent));
                        return retStatus;
                    }
                    // The flag is used up here: the first double click after the hover timer fired
                    // is swallowed and the flag reset, so the next double click goes through
                    // normally.
                    if (HoverTouchTimer_Triggered)
                    {
                        HoverTouchTimer_Triggered = false;
                        MyDebug.DPrint(Global.sprintf("{0} HoverTouchTimer_Triggered", indent));
                        return retStatus;
                    }
                    MyDebug.DPrint(Global.sprintf("{0} Here", indent));
                    if (isListView)
                    {
                        APP.DD__Clear(indent);
                        // The list view works in global coordinates, so the raw control point is
                        // converted through the stack view before it is handed over.
                        MyPoint usePt = this.myVS.myConvertToGlobal(indent, pt);
                        MyDebug.DPrint(Global.sprintf("{0} {1}   raw: {2}     usePt: {3}", indent, NamedPtr, pt.ToString(), usePt.ToString()));
                        this.myListView.LV_doMouseDblClk(indent, usePt);
                    }
                    else if (this.isFormsButton)
                    {
                        // On a forms button a double click does nothing of its own; it only ends
                        // any hover in progress and clears pending speech.
                        lastHoverControl = null;
                        APP.Speak_clear(indent);
                        APP.Forms_MouseHover_Stop(indent);
                    }
                    else
                    {
                        if (this.myVS == null)
                        {
                            MyDebug.DPrint(Global.sprintf("{0}   myVS is null", indent));
                            return retStatus;
                        }
                        // With the debug mouse-down switch on, a double click is handled as a
                        // touch-up at the raw point.
                        if (MyDebug.Debug_MouseDown)
                        {
                            MyDebug.DPrint(Global.sprintf("{0} MyDebug.Debug_MouseDown, do mouse up", indent));
                            myVS.MyStackView_TouchUp(indent, pt, false, false, false);
                        }
                        else
                        {
                            MyDebug.DPrint(Global.sprintf("{0}   {1}", indent, pt.ToString()));
                            // The point is divided by the view scale factor to reach unscaled view
                            // coordinates; with a factor of 2, a click at (200,100) arrives as
                            // (100,50).
                            myVS.MyStackView_DblClk(indent, pt.ScaleBy(1f / myVS.myViewScaleFactor));
                        }
                    }
                }
                catch (Exception ex)
                {
                    Global.DumpException_no_Assert(ex, indent);
                }
                return retStatus;
            }

 

            // Give no Hover in touch mode if user swipes.
            // Give Hovers when user just pushes and holds down
            public static bool BM_doMouseHover_sync(string indent, object obj, MyPoint pt)
            {
                bool isFormsButton = false;
                if (obj is MyControl_BitMap)
                {
                    isFormsButton = (obj as MyControl_BitMap).isFormsButton;
                }
                bool retStatus = BM_doMouseHover_sync(indent, pt, 0, false, false, isFormsButton, obj);
                return retStatus;

            }
            /// <summary>
            /// lastHoverControl acts as a toggle. When it is null, the call starts a hover for
            /// _this_. When it is set, the call is treated as movement inside the same control and
            /// only clears it, so the next call starts a hover again.
            /// </summary>
            public static bool BM_doMouseHover_sync(string indent, MyPoint pt, long tm, bool na, bool na1, bool __isFormsButton, object _this_)
            {
                bool retStatus = true;
                try
                {
                    if (APP.Debug_Hover) MyDebug.DPrint(Global.sprintf("{0}hover-test pt: {1}", indent, pt.ToString()));
                    if (mouseOverThisBM != null)
                    {
                        if (lastHoverControl == null)   // No hover in progress or in a move
                        {
                            MyControl_Panel lastPnlHover = null;
                            MyControl_BitMap lastBmHover = null;
                            object obj = null;
                            string tooltip = null;
                            // MyControl_Panel derives from MyControl_BitMap, so the panel test
                            // must come first; reversed, panels would take the bitmap branch.
                            // Panels only supply a tooltip string, never a button state function.
                            if (_this_ is MyControl_Panel)
                            {
                                lastPnlHover = (MyControl_Panel)_this_;
                                tooltip = lastPnlHover.myToolTip;
                            }
                            else if (_this_ is MyControl_BitMap)
                            {
                                lastBmHover = (MyControl_BitMap)_this_;
                                tooltip = lastBmHover.myToolTip;
                                if (lastBmHover.myButton != null)
                                {
                                    // A button's tooltip-state function counts as a tooltip
                                    // source, so the timer can start even when myToolTip is empty.
                                    obj = lastBmHover.myButton.onToolTip_state_func;
                                }
                            }
                            if (APP.Debug_Hover)
                                MyDebug.DPrint(Global.sprintf("{0} new control  isFormsButton: {1}   {2}   {3}",
                                                                    indent, __isFormsButton, tooltip, Dynamics.NamedPtr(_this_)));
                            if (__isFormsButton)
                            {
                                if (APP.Debug_Hover)
                                    MyDebug.DPrint(Global.sprintf("{0}{1} start or restart the HoverTouchHoldTimer    this.myToolTip: '{2}'",
                                                                        indent, Dynamics.NamedPtr(_this_), tooltip));
                                // Only forms buttons set lastHoverControl. Editor pages and other
                                // controls leave it null, so each of their hover events goes
                                // through this branch again.
                                lastHoverControl = _this_;          // turn on single hover for this control
                                APP.Speak_clear(indent);
                                // The hover timer starts only when there is something to show: a
                                // non-empty tooltip or a state function.
                                if (APP.isValid(tooltip) || obj != null)
                                {
                                    APP.Forms_MouseHoverTimer_Start(indent, _this_, pt);
                                }
                                else if (APP.Debug_Hover)
                                {
                                    MyDebug.DPrint(Global.sprintf("{0}{1} Do NOT restart the HoverTouchHoldTimer    this.myToolTip is null",
                                                                        indent, Dynamics.NamedPtr(_this_)));
                                }
                            }
                            else if (lastBmHover != null && lastBmHover.isEditorPage)
                            {
                                if (lastBmHover.myVS == null)
                                {
                                    MyDebug.DPrint(Global.sprintf("{0}   myVS is null", indent));
                                    return retStatus;
                                }
                                // The point is moved into the editor page's own area by taking off
                                // the side-button panel width and the header button height; with a
                                // width of 40 and a height of 30, (300,120) becomes (260,90).
                                MyPoint usePt = new MyPoint(pt.X - MyForms.Form_Editor._mySideButPnl.myRect.Width, pt.Y - SysConst.kHeaderButton_H);
                                APP.Forms_MouseHoverTimer_Start(indent, _this_, usePt);
                            }
                            else
                            {
                                // Any other control stops the hover timer, so leaving a button for
                                // plain content cancels a pending tooltip.
                                APP.Forms_MouseHover_Stop(indent);
                            }
                        }
                        else
                        {
                            if (APP.Debug_Hover)
                                MyDebug.DPrint(Global.sprintf("{0}{1}   movement in same control", indent, Dynamics.NamedPtr(_this_)));
                            lastHoverControl = null;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Global.DumpException_no_Assert(ex, indent);
                }
                return retStatus;
            }

            /// <summary>
            /// Called when the hover timer fires, with the last hover point. It returns true only
            /// when a button tooltip was turned on; the editor-page path always returns false.
            /// </summary>
            public bool BM_doMouseHoverTimer(string indent, MyPoint lastHoverPt, int delta_ms)
            {
                bool ret = false;
                try
                {
                    // Works out to "not touch-hold mode, or the mouse is down": in touch-hold mode
                    // a tooltip appears only while the press is still held.
                    if ((APP.useTouchHold_ToolTips && isMouseDown) || !APP.useTouchHold_ToolTips)
                    {
                        if (isFormsButton)
                        {
                            MyFormType viewA;
                            // The tooltip is skipped if one is already showing or a menu form is
                            // on top; viewA receives the top form type and is not used further
                            // here.
                            if (!myToolTipIsOn && !APP.isCheckTopForMenu(indent, out viewA))                // No tooltip running and top form is not a menu form
                            {
                                if (APP.Debug_Hover) MyDebug.DPrint(Global.sprintf("{0}{1}   lastHoverPt {2}   delta_ms: {3}",
                                                                                indent, NamedPtr, lastHoverPt.ToString(), delta_ms));
                                // The button's own tooltip strings are shown, not this control's
                                // myToolTips array.
                                string[] tgt_strs = this.myButton.myToolTips;
                                MyPoint usePt = lastHoverPt;
                                MyForms.myToolTip_turnOn(indent, usePt, this, tgt_strs, null);
                                ret = true;
                            }
                            // For forms buttons the timer is stopped whether or not a tooltip was
                            // shown, so each hover start gives at most one tooltip.
                            APP.Forms_MouseHover_Stop(indent);           // Turn Hover Timer off
                        }
                        else if (isEditorPage)
                        {
                            // Editor pages hand the point to the equation tooltip logic and do not
                            // stop the timer here.
                            MyForms.Form_Editor.doEquationToolTips(indent, this.myVS, lastHoverPt);
                        }

                    }
                }
                catch (Exception ex)
                {
                    Global.DumpException_no_Assert(ex, indent);
                }
                return ret;
            }



            /// <summary>
            /// Holds eight empty strings to start with; BM_doMouseHoverTimer reads the button's
            /// myToolTips instead of this array.
            /// </summary>
            public string[] myToolTips = new string[8] { "", "", "", "", "", "", "", "" };
            private MyRectangle _____myRect = new MyRectangle();

            /// <summary>
            /// Each instance takes the next value of the shared MyForms counter when it is created;
            /// field initializers run before the constructor body.
            /// </summary>
            private int myInstNum = MyForms.ControlInstNum++;
            private bool doTouchEvents = true;

            /// <summary>
            /// Starts at long.MaxValue, the largest value a long can hold, which is above any real
            /// tick count.
            /// </summary>
            public long TicksAtMouseDown = 9223372036854775807;

            /// <summary>
            /// Uses += to add handlers, so calling this twice on one control would run each handler
            /// twice per event. MouseMove is routed to BitMap_MouseDrag, which handles both
            /// dragging and hovering.
            /// </summary>
            public void setupTouchEvents()
            {
                doTouchEvents = true;
                this.MouseDown += new MouseEventHandler(this.BitMap_MouseDown);
                this.MouseUp += new MouseEventHandler(this.BitMap_MouseUp);
                this.MouseMove += new MouseEventHandler(this.BitMap_MouseDrag);
                this.MouseDoubleClick += new MouseEventHandler(this.BitMap_MouseDblClk);
                this.MouseWheel += new MouseEventHandler(this.BitMap_MouseWheel);
                this.MouseEnter += new EventHandler(this.BitMap_MouseEnter);
                this.MouseLeave += new EventHandler(this.BitMap_MouseLeave);

                // Together with the DragDrop handler added by the constructors, a control set up
                // here runs both drop handlers on each drop.
                this.AllowDrop = true;                             // Needed for DragEnter Events
                this.DragEnter += new DragEventHandler(MyControl_BitMap_DragEnter);
                this.DragDrop += new DragEventHandler(MyControl_BitMap_DragDrop);

            }
            void MyControl_BitMap_DragDrop(object sender, DragEventArgs e)
            {
                MyDebug.DPrint_Output(Global.sprintf("{0}: {1}       ", Dynamics.NamedPtr(sender), e.Data.ToString()));
                // GetData returns null when the drop carries no file list; the cast then gives
                // null, and isValid decides whether anything is forwarded.
                string[] filenames = (string[])e.Data.GetData(DataFormats.FileDrop, false);
                // A string[] can be assigned to object[] through array covariance, which lets the
                // generic isValid check accept the file list.
                object[] objs = filenames;
                if (APP.isValid(objs))
                {
                    MyControl_Panel.do_DragDrop(filenames);
                }
            }
            void MyControl_BitMap_DragEnter(object sender, DragEventArgs e)
            {
                MyDebug.DPrint_Output(Global.sprintf("{0}: {1}       ", Dynamics.NamedPtr(sender), e.Data.ToString()));
                // Every drag entering the control is given the All effect, so the cursor shows a
                // drop as allowed whatever the data is.
                e.Effect = DragDropEffects.All;
            }
            void MyControl_BitMap_MouseMove(object sender, MouseEventArgs e)
            {
                MyDebug.DPrint_Output(Global.sprintf("{0}: {1}       UseWaitCursor: {2}", e.Location.ToString(), Dynamics.NamedPtr(sender),
                                                 ((MyView)sender).UseWaitCursor));
            }
            /// <summary>
            /// Returns a new bitmap and a Graphics drawing on it, with anti-aliasing on; both are
            /// disposable and are not disposed here, so the caller owns them.
            /// </summary>
            public static Bitmap getBMandGraphic(string indent, int w, int h, out object graphic)
            {
                Bitmap bmp = new Bitmap(w, h);
                Graphics g = Graphics.FromImage(bmp);
                g.SmoothingMode = SmoothingMode.AntiAlias;
                graphic = (object)g;
                return bmp;
            }

            private void BitMap_MouseEnter(object sender, EventArgs e)
            {
                mouseOverThisBM = this;
            }

            public void BitMap_MouseWheel(object sender, MouseEventArgs e)
            {
                // Delta is ±120 per standard wheel notch. With 3 lines per notch, one notch gives
                // 120*3/120 = 3 lines and 60 units of scroll. Multiplying before dividing lets
                // fine-grained wheels count: Delta 40 gives 1 line, while Delta 30 gives 90/120 =
                // 0 and no scroll.
                int scrollLines = e.Delta * SystemInformation.MouseWheelScrollLines / 120;
                int scrollAmount = scrollLines * 20;
                if (scrollAmount != 0)
                {
                    // Whether Ctrl is down comes from the main window's tracked key state, not
                    // from the wheel event.
                    BM_doMouseScroll("BMs->>>: ", scrollAmount, CalriZa.MainWindow.CtrlKeyDown, null);
                }
                // Handled, the wheel this control gets itself (on Windows) is not passed on to the
                // main window, which would hand it back here.
                if (e is HandledMouseEventArgs) { ((HandledMouseEventArgs)e).Handled = true; }
            }

            private void BitMap_MouseLeave(object sender, EventArgs e)
            {
                BM_doMouseLeave("BMl->>>: ", new MyPoint());
            }

            private void BitMap_MouseDown(object sender, MouseEventArgs e)
            {
                // The back side button is ignored on press; its action is handled on release in
                // BitMap_MouseUp.
                if (e.Button == MouseButtons.XButton1)
                {
                    return;
                }
                string indent = "BMd->>>: ";
                if (e.Button == MouseButtons.Right)
                {
                    // A right click only changes the log prefix here; the right-button flag is
                    // passed on separately.
                    indent = "BMdR->>: ";
                }
                // Modifier state is read from Control.ModifierKeys when the event is handled,
                // because MouseEventArgs carries no key state.
                Keys mods = Control.ModifierKeys;
                bool ctrlDown = mods.HasFlag(Keys.Control);
                bool shiftDown = mods.HasFlag(Keys.Shift) || mods.HasFlag(Keys.ShiftKey) || mods.HasFlag(Keys.LShiftKey) || mods.HasFlag(Keys.RShiftKey);
                BM_doMouseDown(indent, new MyPoint(e.Location.X, e.Location.Y), e.Button == MouseButtons.Right, ctrlDown, shiftDown);
            }

            private void BitMap_MouseDblClk(object sender, MouseEventArgs e)
            {
                BM_doMouseDblClk("BMdc->>>: ", new MyPoint(e.Location.X, e.Location.Y));
            }

            private void BitMap_MouseUp(object sender, MouseEventArgs e)
            {
                if (APP.Debug_Hover) MyDebug.DPrint(Global.sprintf("hover-test e.Location: {0}:{1}   ", e.Location.X, e.Location.Y));
                string indent = "BMu->>>: ";
                if (e.Button == MouseButtons.Right)
                {
                    indent = "BMuR->>: ";
                }
                // On release the back side button is handed to the application to-do list as a
                // back action, stamped with the current run time, and only when touch events are
                // enabled; in either case the normal mouse-up is skipped.
                if (e.Button == MouseButtons.XButton1)
                {
                    if (doTouchEvents)
                    {
                        APP.addMyToDo(indent, APP.eToDo.eBM_mouseBack, new Func<string, MyPoint, long, bool, bool, bool>(BM_doMouseBack_sync),
                                      new MyPoint(), MyClk.CurrentRunTime(), false, false);
                    }
                    return;
                }
                Keys mods = Control.ModifierKeys;
                bool ctrlDown = mods.HasFlag(Keys.Control);
                bool shiftDown = mods.HasFlag(Keys.Shift) || mods.HasFlag(Keys.ShiftKey) || mods.HasFlag(Keys.LShiftKey) || mods.HasFlag(Keys.RShiftKey);
                BM_doMouseUp(indent, new MyPoint(e.Location.X, e.Location.Y), e.Button == MouseButtons.Right, ctrlDown, shiftDown);
            }

            private void BitMap_MouseDrag(object sender, MouseEventArgs e)
            {
                // Cursor.Position minus the event location gives the screen position of this
                // control's top-left corner; with the cursor at (500,300) and e.Location (100,50)
                // the recorded offset is (400,250).
                APP.set_myAppRelativePt(Cursor.Position.X - e.Location.X, Cursor.Position.Y - e.Location.Y);
                string indent = "BMm->>>: ";
                // The shared MyForms.isMouseDown flag decides whether a move is a drag; without a
                // pressed button the move is treated as a hover.
                if (MyForms.isMouseDown)
                {
                    Keys mods = Control.ModifierKeys;
                    bool ctrlDown = mods.HasFlag(Keys.Control);
                    bool shiftDown = mods.HasFlag(Keys.Shift) || mods.HasFlag(Keys.ShiftKey) || mods.HasFlag(Keys.LShiftKey) || mods.HasFlag(Keys.RShiftKey);
                    BM_doMouseDrag(indent, new MyPoint(e.Location.X, e.Location.Y), 0, ctrlDown, shiftDown);
                    return;
                }
                Form form = this.FindForm();
                if (form != null)
                {
                    MyPoint mousePt = new MyPoint(Control.MousePosition.X, Control.MousePosition.Y);
                    // PointToClient(Point.Empty) gives the negated screen position of the form's
                    // client area. If that area starts at (200,100), adding (-200,-100) to a mouse
                    // at (500,300) gives (300,200) in form coordinates.
                    Point formOffset = form.PointToClient(Point.Empty);
                    mousePt += new MyPoint(formOffset.X, formOffset.Y);
                    // Hover is sent to the top form instance, not to this control's own form.
                    MyFormType topForm = MyForms.getTopInstance(indent);
                    MyForms.doControlMouseHover(indent, topForm, mousePt);
                }
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                string indent = ">>>>>>: ";
                try
                {
                    // Nearest-neighbour sampling keeps scaled bitmap pixels sharp instead of
                    // blurring them.
                    e.Graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
                    this.DoubleBuffered = true;
                    if (APP.Debug_Paint_Minimal) MyDebug.DPrint(Global.sprintf("{0}here: {1}    {2}", indent, NamedPtr, myBackColor?.ToString()));
                    // The base paint runs first so that everything drawn below lands on top of it.
                    base.OnPaint(e);
                    if (myVS != null)
                    {
                        if (APP.Debug_Paint_Minimal) MyDebug.DPrint(Global.sprintf("{0}name: {1}           this.myVS: {2}  ", indent, NamedPtr, myVS.namedPtr));
                        myDrawVS(indent, myVS, e.Graphics);
                    }
                    else
                    {
                        if (APP.Debug_Paint_Minimal) MyDebug.DPrint(Global.sprintf("{0}{1}  myVS is null", indent, NamedPtr));
                        // Border lines are drawn only for panels that have no stack view; when a
                        // stack view exists, drawing it replaces the borders. Each enabled side
                        // gets a one-pixel black line.
                        MyControl_Panel pnl = this as MyControl_Panel;
                        if (pnl != null)
                        {
                            if (pnl.drawPanelBorderTop)
                            {
                                MyPhysicalView.Renderer_DrawBorder(indent, e.Graphics, myRect, MyColors.Black, 1, eBorderType.Top, null, new MyPoint());
                            }
                            if (pnl.drawPanelBorderBottom)
                            {
                                MyPhysicalView.Renderer_DrawBorder(indent, e.Graphics, myRect, MyColors.Black, 1, eBorderType.Bottom, null, new MyPoint());
                            }
                            if (pnl.drawPanelBorderLeft)
                            {
                                MyPhysicalView.Renderer_DrawBorder(indent, e.Graphics, myRect, MyColors.Black, 1, eBorderType.Left, null, new MyPoint());
                            }
                            if (pnl.drawPanelBorderRight)
                            {
                                MyPhysicalView.Renderer_DrawBorder(indent, e.Graphics, myRect, MyColors.Black, 1, eBorderType.Right, null, new MyPoint());
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Global.DumpException_no_Assert(ex, indent);
                }
            }

            /// <summary>
            /// This constructor wires only the file-logging drop handler and no mouse events.
            /// </summary>
            public MyControl_BitMap(string indent)
            {
                this.AllowDrop = true;                             // Needed for DragEnter Events
                this.DragDrop += new DragEventHandler(MyControl_BitMap_DragDrop1);
                // The setter stores a new rectangle built from the one given and copies its owner,
                // so owner is set again afterwards on the stored rectangle to make it point to
                // this control.
                this.myRect = new MyRectangle();
                this.myRect.owner = this;
            }

            /// <summary>
            /// Only logs the names of dropped files; forwarding them is done by
            /// MyControl_BitMap_DragDrop.
            /// </summary>
            void MyControl_BitMap_DragDrop1(object sender, DragEventArgs e)
            {
                string[] filenames = (string[])e.Data.GetData(DataFormats.FileDrop, false);
                object[] objs = filenames;
                if (APP.isValid(objs))
                {
                    foreach (string fname in filenames)
                    {
                        MyDebug.DPrint_Output(Global.sprintf("File: {0}", fname));
                    }
                }
            }

            /// <param name="which">enum of form</param>
            /// <param name="name">name of BM for debugging</param>
            /// <param name="theForm">class of the form (which is where stored (for additions, deletions)</param>
            public MyControl_BitMap(string indent, eForms which, string name, string img_name, MyFormType theForm, bool addInstance)
            {
                // The form type and enum are stored first so the registration at the end can
                // record them.
                this.AllowDrop = true;                             // Needed for DragEnter Events 
                this.DragDrop += new DragEventHandler(MyControl_BitMap_DragDrop1);

                this.myForm = theForm;
                this.whichEForm = which;

                this.Name = name;
                this.Text = "THIS IS TEST TEXT IN PANEL";
                // The setter stores a new rectangle built from SysConst.kDef_Form_Rect, so the
                // owner set next lands on that new object and not on the shared default.
                this.myRect = SysConst.kDef_Form_Rect;
                this.myRect.owner = this;
                if (!APP.isWin)
                {
                    this.myBackColor = SysConst.kMainPnl_BackColor;  // causes problem for winForms Panels
                }
                this.myTextColor = SysConst.kDef_Form_Text_FontColor;

                // Mouse and drop events are wired here, which also adds the second drop handler
                // next to MyControl_BitMap_DragDrop1.
                this.setupTouchEvents();
                this.BorderStyle = BorderStyle.None;
                // Registration by name is optional; controls built with addInstance false are not
                // added to the instance list.
                if (addInstance) MyForms.InstanceName.Add_InstanceName(name, this, which, theForm);
                this.DoubleBuffered = true;
            }

            /// <summary>
            /// When refreshing is suppressed during a build the control is not repainted at all,
            /// only logged. Otherwise it is tracked and then repainted at once with Refresh, which
            /// invalidates and paints right away.
            /// </summary>
            public void refreshMe_BM(string indent, string refTaskName = "",
                [CallerMemberName] string m = "", [CallerFilePath] string s = "", [CallerLineNumber] int n = 0)
            {
                if (!APP.SkipRefreshOnBuild)
                {
                    this.refreshMeTracking(indent, refTaskName);
                    this.Refresh();
                }
                else
                {
                    MyDebug.DPrint_whereFrom(Global.sprintf("{0} Skipped Refresh: {1}", indent, this.NamedPtr));
                }
            }

            public MyView myView()
            {
                return this;
            }

            public string Name { get; set; }

            /// <summary>
            /// Write-only setter: it stores a new rectangle built from the value and resizes with
            /// the no-recalculation flag. Unlike myRect, it does not copy the owner of the value.
            /// </summary>
            public MyRectangle myRect_noCalc {
                set
                {
                    ___myRect = new MyRectangle(value);
                    moveResize("noRecalc: ", true);   // 2nd parameter is noCalc
                }
            }


            public MyRectangle myRect
            {
                get
                {
                    return ___myRect;
                }
                set
                {
                    // Every set goes through moveResize, so assigning this property moves and
                    // resizes the control and is not just a field store.
                    ___myRect = new MyRectangle(value);
                    if (value != null)
                    {
                        ___myRect.owner = value.owner;
                    }
                    moveResize("");
                }
            }

            /// <summary>
            /// Same storage as myRect, but set through the no-recalculation resize and without
            /// copying the owner.
            /// </summary>
            public MyRectangle myRect_Menu
            {
                get
                {
                    return ___myRect;
                }
                set
                {
                    ___myRect = new MyRectangle(value);
                    { moveResize("", true); }

                }
            }
            public MyColor myBackColor
            {
                get { return ___myBackColor; }
                set
                {
                    // Null stands for a transparent background. Otherwise only R, G and B are
                    // used, so any alpha is set to opaque. The value is also copied to the stack
                    // view background so the two match.
                    ___myBackColor = value;
                    if (value == null)
                    {
                        this.BackColor = Color.Transparent;
                    }
                    else
                    {
                        this.BackColor = Color.FromArgb(value.R, value.G, value.B);
                    }
                    if (this.myVS != null) myVS._myBackgroundColor = value;
                    if (APP.Debug_Highlights) MyDebug.DPrint_whereFrom(Global.sprintf("{0}   myBackColor:  {1}", NamedPtr, ___myBackColor == null ? "" : ___myBackColor.ToString()));
                }
            }

            public MyControl_BitMap getPanel
            {
                get
                {
                    return this;
                }
            }
            /// <summary>
            /// With turnOn false, the control is hidden and still moved to the front of the
            /// z-order.
            /// </summary>
            public void bringToFront(string indent = "", bool turnOn = true)
            {
                this.setVisible(indent, turnOn);
                this.BringToFront();
            }
            public void setVisible(string indent, bool t_or_f = true)
            {
                if (APP.Debug_Visibles)
                {
                    // Logs only when the visibility actually changes, so repeated calls with the
                    // same value stay quiet.
                    if ((t_or_f && !this.Visible) || (!t_or_f && this.Visible))
                    {
                        MyDebug.DPrint_whereFrom(Global.sprintf("{0}   for  {1}", t_or_f, NamedPtr));
                    }
                }
                this.Visible = t_or_f;
            }

            public bool isVisible()
            {
                return this.Visible;
            }
        }

        public partial class MyControl_Panel : MyControl_BitMap
        {
            /// <summary>
            /// Only logs, and only when refresh debugging is on. Panels whose first child is a
            /// forms button or label are skipped to keep frequent button refreshes out of the log.
            /// The caller details are passed on to the log call.
            /// </summary>
            public void refreshMeTracking(string indent,
                                [CallerMemberName] string m = "", [CallerFilePath] string s = "", [CallerLineNumber] int n = 0)
            {
                if (!APP.Debug_Refresh) return;
                MyControl_BitMap myBM_Child = getMyBM_Child();
                if (myBM_Child != null)
                {
                    if (!(myBM_Child.isFormsButton == true || myBM_Child.isFormsLabel == true))
                    {
                        MyDebug.DPrint(
                        Global.sprintf("{0}{1}  refreshMe ===========================================" +
                                        " ", indent, NamedPtr)
                                        , false, m, s, n);
                    }
                }
            }
            public bool hasImage = false;

            public void setupPnl_img(string indent, string img, MyForms.eForms which, string name, MyForms.MyFormType theForm)
            {
                #region set up Vstk and non-pressed image
                this.hasImage = true;
                string icon_name = "icon";
                // The waiting form gets its own name for the stack view and image; every other
                // form uses "icon".
                if (which == eForms.eForm_Waiting)
                {
                    icon_name = "waiting_icon";
                }
                MyView_Stk myVS = new MyView_Stk(indent, icon_name, null, true, eStkDir.Horz_LeftRight, eHorzAlign.Center, eVertAlign.Center);
                // The stack view and the image are both fixed to the panel's current size, so a
                // later resize does not rescale them.
                myVS.Set_fixed_Size(indent, new MySize(this.myW, this.myH));


                // A missing image triggers the assertion, and construction then goes on with a
                // null image.
                Image img_image = MyForms.getImageFrom(indent, img);  // return image or null
                if (img_image == null)
                {
                    MyDebug.DoAssert((img_image != null), "must have image here");
                }

                MySystemImage sysImage = new MySystemImage(indent, icon_name, img_image, null);
                sysImage.Set_fixed_Size(indent, new MySize(this.myW, this.myH));

                myVS.myAddChild(indent, sysImage);
                // hasImage is set back to false before the view is attached, so it ends false
                // after this method.
                hasImage = false;
                this.setMyVS(indent, myVS, this.myForm, eDebug.Turn_Off);
                // Keeps a reference to the image view in the private backgroundImage field.
                this.backgroundImage = sysImage;
                #endregion
            }
            public void resizePnl_img(string indent, MyRectangle rect)
            {
            }
            private object backgroundImage = null;

            /// <summary>
            /// Returns the first child only when it is a bitmap control; any other child type, or
            /// no child at all, gives null.
            /// </summary>
            public MyControl_BitMap getMyBM_Child()
            {
                if (this.firstChild() is MyControl_BitMap)
                {
                    return (MyControl_BitMap)this.firstChild();
                }
                return null;
            }
            public bool ignoreTouches = false;
            public MyForms.MyControl_ListView_Logical myLogicalListView;
            public bool isContentPnl = false;

            public bool drawPanelBorderBottom = false;
            public bool drawPanelBorderTop = false;
            public bool drawPanelBorderLeft = false;
            public bool drawPanelBorderRight = false;

            public string myText { get; set; }

            public string ___NamedPtr_extra;
            public bool isSpinner = false;
            private int rotateAngle = 0;
            private bool _myVisible = false;

            public int fontSize;

            public MyRectangle getListRectInsidePnl(string indent)
            {
                // Shorthand for a list with no label area and the default border; the label
                // rectangle output is discarded.
                return getListRectInsidePnl(indent, false, out MyRectangle bogey, false, -1);
            }
            public MyRectangle getListRectInsidePnl(string indent, bool hasLabel, out MyRectangle label_rect, bool hasScrollBut = false, int border_w = -1)
            {
                label_rect = null;
                int kListBorder_W = SysConst.kListBorder_W;
                // The value -1 means the default SysConst.kListBorder_W; any other value,
                // including 0, overrides it.
                if (border_w != -1)
                {
                    kListBorder_W = border_w;  // For Help does not need 12, but looks better wtih 12
                }
                int r_x;
                int r_y;
                int r_w;
                int r_h;

                // Without a label the list fills the panel inside an even border. With border 10
                // on a 300x200 panel the result is (10,10,280,180).
                if (!hasLabel)
                {
                    r_x = kListBorder_W;         // In Form Pixels. X indent for full window list inside a form
                    r_y = kListBorder_W;
                    r_w = this.myW - kListBorder_W * 2;
                    r_h = this.myH - kListBorder_W * 2;
                }
                else
                {
                    // need room at top for Label
                    r_x = kListBorder_W;         // In Form Pixels. X indent for full window list with topic-labelled
                    r_y = kListBorder_W;
                    r_h = SysConst.kFormLabel_H;
                    r_w = this.myW - kListBorder_W * 2;
                    // The label sits at the top inside the border. With border 10, label height 20
                    // and a 300x200 panel, the label is (10,10,280,20) and the list is
                    // (10,40,280,150), leaving a 10-pixel gap above the list and at the bottom.
                    label_rect = new MyRectangle(r_x, r_y, r_w, r_h);
                    r_y = r_y + r_h + kListBorder_W;
                    r_h = this.myH - (kListBorder_W + r_y);
                }
                return new MyRectangle(r_x, r_y, r_w, r_h);
            }
        }
    }
}
