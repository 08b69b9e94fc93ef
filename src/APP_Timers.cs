/*
 * Groups the APP helpers that run from timers: cursor blinking, one-time startup, hover and
 * touch-hold tooltip timing, repeat state for held keys and buttons, and the startup and
 * background ticks. Hover state lives in three lazily created get_set wrappers holding a start
 * tick, a control and a point. Forms_MouseHoverTimer_Start fills these wrappers, TouchStateHandler
 * reads them, and Forms_MouseHover_Stop clears them. StartupTimerTick polls the main window size,
 * and once the width exceeds 1 it runs the one-time setup and starts DoInitializationStuff in the
 * background. After Initialized is true, StartupTimerTick switches myStartupTimer over to
 * MyTimer_Tick. BG__TimerTick names the background thread on its first run and then works through
 * the queued to-do tasks.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input; // needed for mouse-down

using TMA_Cloud;



using static FenvaTra.MyThread;



using static FenvaTra.Dynamics;
using DebugStuff;


namespace FenvaTra
{
    public static partial class APP
    {

        // !!! Cursor Blink
        // ----------------------------------------------------------
        public static int ms_1_sec { get { return 1000; } }
        /// <summary>
        /// 1000 / 2 = 500 ms, which is also the button click highlight time below.
        /// </summary>
        public static int ms_0p5_sec { get { return ms_1_sec / 2; } }

        private static int ButtonClickHighlightTime_ms { get { return ms_0p5_sec; } }

        private static
        void BlinkCursor( string indent)
        {
            // A node on a page that is not the topmost page returns without toggling; a node with
            // no page at all still blinks.
            if (ActiveNode != null) {
                MyPage  p = ActiveNode.Get_myPage();
                if (( p != null) && ( getTopmostMyPage() != p)) {
                    return;
                }
                if ( ActiveNode.WhichCursor == eCursorLoc.none) {
                    MyDebug.DPrint_eyeCatcher(DebugStuff.Global.sprintf("{0}  {1}    CURSOR has no SIDE HERE:  {2}",
                        indent, ActiveNode.WhichCursor, ActiveNode.NamedPtr()), "BlinkCursor");
                }

                // Each call flips BlinkCursor_On, so calling this at a fixed interval gives on and
                // off phases of that interval's length.
                setBlinkCursor_On( indent, !BlinkCursor_On);
                if (Debug_CursorBlink) {
                    MyDebug.DPrint(DebugStuff.Global.sprintf("{0}  {1} ****************  BlinkCursor Draw Cursor  ************  {2} {3}",
                                indent, ActiveNode.WhichCursor, ActiveNode.NamedPtr(), BlinkCursor_On),
                        false);
                }

                // With no view stack there is nothing to redraw; otherwise the redraw is queued as
                // an eRefreshMB to-do rather than drawn here.
                MyView_Stk vs = ActiveNode.Get_myView_Stk();
                if ( vs == null ) {
                    return;
                }
                addMyToDo(indent, APP.eToDo.eRefreshMB, ActiveNode.Get_myView_Stk());
            } else if (DD__Row_ActiveHighlight && (DD__Target_EqRow != null)) {
                setBlinkCursor_On(indent, !BlinkCursor_On);
                if (Debug_CursorBlink) {
                    MyDebug.DPrint_eyeCatcher(DebugStuff.Global.sprintf("{0}  {1}    BlinkCursor   {2}",
                            indent, DD__Target_EqRow.NamedPtr(), BlinkCursor_On),
                        "BlinkCursor");
                }
                RefreshMe(indent, DD__Target_EqRow.Get_myView_Stk(), fforce: true);
            } else {
                if (Debug_CursorBlink) {
                    MyDebug.DPrint(DebugStuff.Global.sprintf("{0}  {1}    not ActiveNode or Eq Row:   {2}",
                            indent, DD__Target_EqRow.NamedPtr(), BlinkCursor_On),
                        false);
                }
            }
        }


        public static
        bool DoInitializationStuff(string indent)
        {
            // The steps run one after another and each logs when it is done, so the last logged
            // step shows where an exception stopped the sequence; the exception is dumped and the
            // later steps are skipped.
            try {
                MyDebug.DPrint(DebugStuff.Global.sprintf("{0} started", indent),
                    false);

                ML.initSpecialChars(indent);
                MyDebug.DPrint(DebugStuff.Global.sprintf("{0}   After   ML.initSpecialChars         done", indent),
                    false);

                MySettings.Init(indent);
                MyDebug.DPrint(DebugStuff.Global.sprintf("{0}   After   MySettings.Init             done", indent),
                    false);

                FontMgr.BuildAllFontTables();
                MyDebug.DPrint(DebugStuff.Global.sprintf("{0}   After   FontMgr.BuildAllFontTables  done", indent),
                    false);

                SetupKeyboardSizes();
                MyDebug.DPrint(DebugStuff.Global.sprintf("{0}   After   APP.SetupKeyboardSizes      done", indent),
                    false);

                MyDebug.DPrint(DebugStuff.Global.sprintf("{0} done", indent),
                    false);
            }
            catch (Exception ex) {
                DebugStuff.Global.DumpException(ex, indent);
            }
            // The result is false whether or not the steps succeeded.
            return false;

        }


        /// <summary>
        /// Created on the first read of the property below; the same lazy pattern backs each
        /// get_set field in this file.
        /// </summary>
        static get_set<long> this___Forms_Hover_atTicks;
        private static get_set<long> ___Forms_Hover_atTicks {

            get {
                if (this___Forms_Hover_atTicks == null) {
                    this___Forms_Hover_atTicks = new get_set<long>( Debug_Hover);
                }
                return this___Forms_Hover_atTicks;
            }
        }
        
        public static long Forms_Hover_atTicks { get { return ___Forms_Hover_atTicks.get; } }
        
        /// <summary>
        /// Zero means no hover is being timed; TouchStateHandler and Forms_MouseHover_Stop both
        /// test for a value above zero. With timer or hover debugging on, the caller stack is
        /// logged.
        /// </summary>
        public static long setForms_Hover_atTicks(string indent, long t = 0)
        {
            if ((Debug_Timers == true) || (Debug_Hover)) {
                MyDebug.DPrint_whereFrom(DebugStuff.Global.sprintf("{0} Forms_Hover_atTicks <= {1} ", indent, t), MyDebug.kDeepStack);
            }
            return ___Forms_Hover_atTicks.set_w_this(indent, t, null);
        }

        static get_set<object> this___Forms_Hover_Control;
        private static get_set<object> ___Forms_Hover_Control {

            get {
                if (this___Forms_Hover_Control == null) {
                    this___Forms_Hover_Control = new get_set<object>(Debug_Hover);
                }
                return this___Forms_Hover_Control;
            }
        }

        public static object Forms_Hover_Control { get { return ___Forms_Hover_Control.get; } }

        public static object setForms_Hover_Control(string indent, object t = null)
        {
            return (___Forms_Hover_Control.set_w_this(indent, t, null));
        }

        static get_set<MyPoint> this___MouseTT_atPt;
        private static get_set<MyPoint> ___MouseTT_atPt {

            get {
                if (this___MouseTT_atPt == null) {
                    this___MouseTT_atPt = new get_set<MyPoint>( Debug_Hover);
                }
                return this___MouseTT_atPt;
            }
        }

        public static MyPoint MouseTT_atPt { get { return ___MouseTT_atPt.get; } }

        public static MyPoint setMouseTT_atPt(string indent, MyPoint t = null)
        {
            return (___MouseTT_atPt.set_w_this(indent, t, null));
        }

        /// <summary>
        /// Starts false; it is written through setForms_Hover_isDown and read through
        /// Forms_MouseHover_IgnoreNextHoverToolTip.
        /// </summary>
        static get_set<bool> this___Forms_MouseHover_IgnoreNextHoverToolTip;
        private static get_set<bool> ___Forms_MouseHover_IgnoreNextHoverToolTip {

            get {
                if (this___Forms_MouseHover_IgnoreNextHoverToolTip == null) {
                    this___Forms_MouseHover_IgnoreNextHoverToolTip = new get_set<bool>(false);
                }
                return this___Forms_MouseHover_IgnoreNextHoverToolTip;
            }
        }

        public static bool Forms_MouseHover_IgnoreNextHoverToolTip { get { return ___Forms_MouseHover_IgnoreNextHoverToolTip.get; } }

        public static bool setForms_Hover_isDown(string indent, bool t = false)
        {
            return (___Forms_MouseHover_IgnoreNextHoverToolTip.set_w_this(indent, t, null));
        }

        /// <summary>
        /// Returns true only when CheckHoverTime handles the elapsed time. Without touch-hold
        /// tooltips, the time is measured from the hover start tick; with them, it is measured from
        /// DD__TouchHoldDownOccurred_at. A start value of zero skips the check and returns false.
        /// </summary>
        private static
        bool TouchStateHandler( string indent)
            // Touch   State   Machine   Handler
        {
            bool handled = false;
            if ( !useTouchHold_ToolTips) {
                // since we do NOT use touch hold, this will send a tooltip after some period of inactivity
                if ( Forms_Hover_atTicks > 0) {
                    // Elapsed milliseconds since the hover started; this is cast to int when
                    // passed to CheckHoverTime.
                    long  dbgms = MyClk.calcDeltaTime_ms( Forms_Hover_atTicks);
                    if ((Debug_Timers == true) || (Debug_Hover)) {
                        // wait a while after last mouse-down before showing a ToolTip
                        MyDebug.DPrint(DebugStuff.Global.sprintf("{0}                           MouseHover time check: delta_ms {1,3}     MouseDown_atPt: {2,8}   APP.Forms_MouseHover_lastHoverPt: {3,8}",
                                indent, dbgms, MouseTT_atPt?.ToString(), Forms_Hover_atTicks),
                            false);
                    }
                    if (MyForms.CheckHoverTime(indent, Forms_Hover_Control, MouseTT_atPt, (int)dbgms)) {
                        handled = true;
                    }
                }
            } else if (DD__TouchHoldDownOccurred_at > 0) {
                // since we DO use touch hold, did they hold it down? (this sets a tooltip)
                int  ms = (int) MyClk.calcDeltaTime_ms( DD__TouchHoldDownOccurred_at);
                if ((Debug_Timers == true) || (Debug_Hover)) {
                    MyDebug.DPrint(DebugStuff.Global.sprintf("{0}DD__TouchHoldDownOccurred_at delta_ms: {1}  ", indent, ms),
                        false);
                }
                if (MyForms.CheckHoverTime(indent, Forms_Hover_Control, MouseTT_atPt, ms)) {
                    handled = true;
                }
            }

            return handled;
        }


        /// <summary>
        /// Clears only while a hover is being timed: the tick becomes 0 and the point null, while
        /// the hover control is left as it was.
        /// </summary>
        public static void Forms_MouseHover_Stop(string indent)
        {
            if ( Forms_Hover_atTicks > 0) {
                if ((Debug_Timers == true) || (Debug_Hover)) {
                    MyDebug.DPrint_whereFrom( DebugStuff.Global.sprintf( "{0}{1} ", indent, Forms_Hover_Control.NamedPtr()),
                        false);
                }
                setForms_Hover_atTicks( indent, 0);
                setMouseTT_atPt( indent, (MyPoint) null);
            }
        }

        public static void set_myAppRelativePt( int x, int y)
        {
            __myAppRelativePt = new MyPoint(x, y);
        }

        public static string Forms_Hover_atTime = "";
        public static MyPoint Forms_MouseHover_TT_Pt = null;

        /// <summary>
        /// Does nothing when touch-hold tooltips are in use, because those are timed from the
        /// touch-hold time instead. Otherwise it records the time string, clock tick, control and
        /// point that TouchStateHandler later checks.
        /// </summary>
        public static void Forms_MouseHoverTimer_Start(string indent, object control, MyPoint lastHoverPt)
        {
            if ( !useTouchHold_ToolTips) {
                Forms_Hover_atTime = MyClk.Debug_RunTime_str();
                setForms_Hover_atTicks( indent, getFreeRunClkCurrent());
                setForms_Hover_Control( indent, control);
                setMouseTT_atPt( indent, lastHoverPt);
                Forms_MouseHover_TT_Pt = lastHoverPt;
            }
        }

        // /////////////////////////////////////////////////////////////////////////////////////////////////////

        private static MyBase ___LB_down = null;
        private static object ___KeyStuff_Presses = null;
        /// <summary>
        /// Shared by both repeat properties below: assigning a non-null value to either one
        /// restamps this with the current run time, while assigning null leaves it unchanged.
        /// </summary>
        private static long keyDownTime_ms = 0;

        public static
        MyBase LB_Down_ForRepeat
        {
            get {
                return ___LB_down;
            }
            set {
                if (value != null) {
                    keyDownTime_ms = MyClk.CurrentRunTime_millis();
                }
                ___LB_down = value;
            }
        }

        public static
        object KeyDown_ForRepeatHandling
        {
            get {
                return ___KeyStuff_Presses;
            }
            set {
                if (value != null) {
                    keyDownTime_ms = MyClk.CurrentRunTime_millis();
                }
                ___KeyStuff_Presses = value;
            }
        }

        // !!! Auto_Save stuff
        // -------------------------------------------------------------------

        public static int kNumSec_AutoSave { get { return 50; } }
        /// <summary>
        /// Seconds for shared content, compared with 50 for kNumSec_AutoSave.
        /// </summary>
        public static int kNumSec_AutoSaveForShared { get { return 2; } }

        // !!! Background __AutoSave stuff
        // -------------------------------------------------------------------
        static get_set<bool> this___didSomething_inTimer;
        private static get_set<bool> ___didSomething_inTimer {

            get {
                if (this___didSomething_inTimer == null) {
                    // Built with kDontDebugThis, unlike the hover wrappers, which take
                    // Debug_Hover.
                    this___didSomething_inTimer = new get_set<bool>(get_set<bool>.kDontDebugThis);
                }
                return this___didSomething_inTimer;
            }
        }

        public static bool didSomething_inTimer { get { return ___didSomething_inTimer.get; } }

        public static bool setdidSomething_inTimer(string indent, bool t,
            [CallerMemberName] string m = "",
		    [CallerFilePath] string s = "",
		    [CallerLineNumber] int n = 0)
        {
            // The caller-info parameters are accepted, but the label passed to set_from is this
            // method's own name.
            return ___didSomething_inTimer.set_from(indent, t, DebugStuff.Global.__METHOD__("setdidSomething_inTimer"));
        }

        public static
        bool StartupTimerTick()
        {
            string  indent = "StartupTimerTick(): ";

            if (Debug_TimerSemphore) {
                MyDebug.DPrint(DebugStuff.Global.sprintf("{0}    MyMainWindow.MyWidth: {1}", indent, MyMainWindow.MyWidth));
            }

            try {
                // The cached size is compared with the main window on every tick, and any change
                // updates the cache.
                if ((MyCurrentWindowSize.Width != MyMainWindow.MyWidth) || (MyCurrentWindowSize.Height != MyMainWindow.MyHeight)) {
                    
                    setMyCurrentWindowSize( indent, new MySize( MyMainWindow.MyWidth, MyMainWindow.MyHeight));
                    // A width of 1 or less is treated as not yet laid out, so setup waits for a
                    // later tick; doInitOnce then lets the block run only once.
                    if (MyMainWindow.MyWidth > 1) {
                        if (doInitOnce == true) {
                            // Replaces the size just cached with _myMainWindow's width and height,
                            // each clamped at zero.
                            setMyCurrentWindowSize(indent, new MySize(Math.Max(0, _myMainWindow.Width), Math.Max(0, _myMainWindow.Height)));
                            setInitialized(indent, true);
                            doInitOnce = false;
                            MyDebug.DPrint(DebugStuff.Global.sprintf("{0}      Entity.init_Entity", indent));
                            Entity.init_Entity(indent);
                            MyDebug.DPrint(DebugStuff.Global.sprintf("{0}      Entity.init_Entity          done", indent));
                            // DoInitializationStuff runs on a background thread while this tick
                            // goes on to Init_Main.
                            MyThread.doInBackground(indent, DoInitializationStuff, null);
                            MyDebug.DPrint(DebugStuff.Global.sprintf("{0}      DoInitializationStuff started", indent));
                            MyDebug.DPrint(DebugStuff.Global.sprintf("{0}Initialized: {1}    AfterDoneWithInitialization: {2}    doThisOnce: {3}        ", indent,
                                Initialized, AfterDoneWithInitialization, doThisOnce));
                            GotWindowSize = true;
                            
                            Init_Main( _myMainWindow);
                        }
                    }
                }
                MyDebug.DPrint(DebugStuff.Global.sprintf("{0}Initialized: {1}    AfterDoneWithInitialization: {2}    doThisOnce: {3}        ", indent,
                    Initialized, AfterDoneWithInitialization, doThisOnce));
                // Once initialization is flagged, the startup timer's action becomes MyTimer_Tick
                // at TaskTimerInterval_ms; clearing doThisOnce stops this swap from happening
                // again.
                if ((Initialized == true) && (doThisOnce == true)) {
                    doThisOnce = false;
                    myStartupTimer.newAction(indent, new Action(MyTimer_Tick), TaskTimerInterval_ms);
                    waitForStartupTimer = false;
                }
            } catch ( Exception ex) {
                DebugStuff.Global.DumpException(ex, "");
            }

            // Returns true in every case, including after an exception.
            return true;
        }

        public static
        void BG__TimerTick()
        {
            string  indent = "BG: ";
            // The thread is named only on the first tick, because doBGNameOnce is cleared right
            // after.
            if ( doBGNameOnce) {
                MyThread.theThreadName = "BG:";
            }
            doBGNameOnce = false;
            if (Debug_TimerSemphore) {
                MyDebug.DPrint(DebugStuff.Global.sprintf("{0}BG__TimerTick          ", indent));
            }

            BG__HandleToDoTasks();
        }


    }
}
