using System;
using System.Diagnostics;
using DebugStuff;
using static FenvaTra.MyForms;

namespace FenvaTra
{
    public static partial class APP
    {
        public static string msg2 = "";
        /// <summary>
        /// Any other value falls into the page picker path only where the code tests for 0.
        /// </summary>
        public static int page_test = 1;        //0 -> test with MyPage right away
                                                //1 -> go to  page_picker

        public static bool isMonitor = false;
        public static string hw_platform = "";
        public static bool do_hw_platform_once = true;
        public static bool HaveStoragePermission = true;

        public static bool DontDisplayPredictive = false;
        public static bool DontDisplayNonQwerty = false;    //this will turn off the newer keyboards (.e.g, don´t turn on GreekLetters)
        public static int Qwerty_Height = 0;                //0 -> gets set by MyPage.calcSizeLayout

        public static bool DoingKeyboardCalc = false;
        public static bool kALL_DEBUG_OFF = false;   ////because some of these can't be turned off when in a debugger??     
        //general anywhere debug controls

        public static bool ___draw_every_box = F;           //CAUSES EQE TO CRASH   true -> assert.   at MyDraw_Graphics.DrawRectangle and     MyDraw_PDF.DrawRectangle ???
        public static object DoingRotated_Text = null;

        public static bool ___Debug_NoteShapes = F;      //setting this to true will tell EqE to dump the Shapes, contained in RowNotes
        public static bool ___Debug_AddChild = F;        //setting to true will dump the tree.
        public static bool ___Debug_Cursor = F;
        public static bool ___Debug_CursorBlink = F;
        public static bool ___Debug_CursorNext = F;

        public static string TestPath = "none";                        //use this to turn on testPath

        public static bool ____Debug_fromXml = F;        //USED FOR DEBUGING getXml
        public static bool ____Debug_getXml = F;        //USED FOR DEBUGING getXml

        public static bool ___Debug_Dump_Nodes = true;       //setting this to true will do a LARGE DPrint of ALL the nodes, when APP.___Debug_Whats2 is called
        public static bool ___Debug_Dump_GB_Rz_Bars = F;
        public static bool ______Debug_Allow_DebugCalcs = F; //"DebugCalcs" call're used to calc the sizes of nodes, its self, and sub nodes
        public static bool ___Debug_doCalcSizeLayout_whereFrom = F;
        public static bool ___Debug_Allow_DebugCalcs_Override = F;
        public static bool ___Debug_ShowLoc = F;  //"Show" because its only a visible diagnostic for nodes

        public static bool ___Debug_ShowSetSizeForms = F;    //setting these so SetWidths and setHeights is visible in ddPrints    
        public static bool ___Debug_ShowSetSize_w_nodes = F;
        public static bool ___Debug_ShowSetSize_h_nodes = F;
        public static bool ___Debug_ShowSetSize_h = F;
        public static bool ___Debug_ShowSetSize_w = F;


        public static bool ___Debug_ShowLoc_x = F;
        public static bool ___Debug_ShowLoc_nodes = F;
        public static bool ___Debug_ShowLoc_y = F;

        //general app menu settings

        private static bool ___Auto_Close_Menu = true;
        //true -> after the user picks an item from ¨VERIFY MATH PAD¨, for example the menu bar will no longer be visible.
        //      Off is a lot easier to debug, but this will make the user faster

        public static bool ___Debug_FixedSizes = F;       //try these sizes in App.FEs              (GotWindowSize gets set upon startup, don' use this w/o coordinating to GotWindowSize)
        public static bool ___Debug_Steps = F;      //setting this to true will tell EqE to dump more detailed debug prints.
        public static bool ___Debug_Equation = F;       //setting this to true will tell EqE to dump the equations, contained in each RowNote
        public static bool Debug_LiveShare = F;
        public static bool ___Debug_FreeDraw = F;    //To capture Traces - to TraceFilter.cs for shape recognition
        public static bool ___Debug_Paint_Verbose = F;
        public static bool ______Debug_Paint = F;        //turns on most control paint debugs, for APP.cs, most of the DrawBoxes and such
        public static bool ______Debug_Paint_Minimal = F;       //turns on minimal paint debugs, for APP.cs, most of the DrawBoxes and such

        public static bool ___Debug_Refresh = F;        //eve used to dump debug statements
        public static bool ___Debug_BitmapCache = F;    //general app debug for controlling refresh
        public static bool ___Debug_Highlights = F;       //turns on debug print for Equation highlights

        public static bool ___Debug_Paint_Minimal_1 = F;       //turns on all but minimal paint debugs, for APP.cs, most of the DrawBoxes and such
        public static bool ___Debug_Paint_TestLines = F;       //turns on Loc lines
        public static bool ___Debug_ShapeCursor = F;

        public static bool ___Debug_DrawGrid = F;           //Turn on the calc´d grid lines

        public static bool Debug_FontsAtInsert = F;       //growBitmap SHOULD be at full scale, need to pass rendering sizes in iFonts so all rendering is of one scale.
        public static bool __Debug_FontDefs = F;
        public static bool __Debug_ShowFontSize = F;

        public static bool ___Debug_calcSizeLayout_Page = F;

        public static bool __OutputRealTime = F;   //HTTP output for comm debug

        //
        // HTTP comm controls

        public static bool Debug_HTTP_Verbose = F;
        private static bool __SkipDrawLines = false;

        public static bool __DoingPDF = F;    //so doDraw or doResize in DoDraw(graphics) knows the page layout

        public static bool Enable_ShowTouches = false;   ///    Forms.Show_Toutches

        public static bool Debug_Special = false;
        public static bool Debug_Admin = F;
        public static bool Debug_Clipboards = true;
        public static bool Debug_ProtectNestedJiras = F;
        public static bool ___Debug_SendJiraOnAssert = F;       //assert is called ok some not-recognized thing, so Jira is called
        public static bool ___PerformanceMode = F;
        public static bool __Debug_AllowNoTrim = true;
        public static bool ___Debug_whereFrom = true;

        public static bool testing = false;
        public static bool InFullScreenMode = false;  // false -> shrink everything for demo purposes
        static private bool __forceToPortrait = false;      // during dev [21 May 20]) need the ability to get at the button bar while debugging[30 Jul 20]
        private static long lastTimeUpdated = 0;

        public static string CurrentDevice = " ";
        public static bool DrawScreenShot = false;
        public static bool Restarting = false;
        public static bool GotWindowSize = false;
        public static bool isHomePageOn = false;
        public static bool isCascaded = false, isTiled = false, isSideBySide = false;   // how the page windows were last laid out
        public static string arg_str = "";                     // file named on the command line
        public static TMA_Cloud.MyFileInfo lastOpenFile = null, Current_myFileLoad = null;
        public static MyBase lastNewRow = null;                 // row last inserted by a copy, for the like-terms tasks
        public static bool SkipRefreshOnBuild = false;          // set while the forms are built
        public static bool doWaitingIcon = false;               // the picker shows the waiting icon
        public static bool skipShapeCursorDrawing = false;      // while shapes are moved in bulk
        public static MyForms.MyControl_Button MatrixMenuBut = null;  // a button that opens the matrix menu keeps the drag state
        public static MyForms.MyFormType Form_WithOpenTTDiag = null;
        public static object Forms_LastTip = null;
        public static bool MouseDownHold_ToolTip = false;
        /// <summary>
        /// Only 0 or 180.
        /// </summary>
        public static int CurRotDegrees = 0;  //0 or 180, set in MyPage drawing routine and ???which is right or "upside down

        public static int DD__TimeStopped_delta = 0;
        /// <summary>
        /// -1 means no stop time has been recorded yet.
        /// </summary>
        public static int DD__TimeStopped_delta__last = -1;       //used to display drag lines in the right place
        /// <summary>
        /// Whole seconds. 1 means a touch must hold one second before a row is picked.
        /// </summary>
        public static int kDelta_TargetAquired_sec = 1;   //seconds to wait for target to draw on touches, this controls the time to wait before picking a row

        private static bool kNotShifted = false;
        public static bool skip_redraw = false;
        //
        //
        // debug on startup

        public static __doThisFirst doThisFirst = new __doThisFirst();

        /// <summary>
        /// Built by a static field initializer, so "First print" appears when APP's static fields
        /// are first initialized.
        /// </summary>
        public class __doThisFirst
        {
            public __doThisFirst()
            { MyDebug.myConsoleWrite("First print"); }
        }

        /*****************************************************************************************************************/
        /*drag and drop*/
        ///////////////////////////////////////////////////////////
        public class DD__DraggedStuff
        {
            /// <summary>
            /// Static and created on first use, so there is one drag state for the whole app and
            /// the holder is never null when read.
            /// </summary>
            private static get_set<MyLogicalDiagBase> __DraggedPage = null;
            private static get_set<MyLogicalDiagBase> ___DraggedPage
            {
                get
                {
                    if (__DraggedPage == null)
                        __DraggedPage = new get_set<MyLogicalDiagBase>();
                    return __DraggedPage;
                }
            }
            public static MyLogicalDiagBase DraggedPage { get { return ___DraggedPage.get; } }
            /// <summary>
            /// Writes go through get_set with the caller's indent, so each change of the dragged
            /// item can be traced.
            /// </summary>
            public static MyLogicalDiagBase setDraggedPage(string indent, MyLogicalDiagBase t)
            { return ___DraggedPage.set(indent, t); }

            private static get_set<MyRowNoteResizeBut> __RowNoteResizeBut = null;
            private static get_set<MyRowNoteResizeBut> ___RowNoteResizeBut
            {
                get
                {
                    if (__RowNoteResizeBut == null)
                        __RowNoteResizeBut = new get_set<MyRowNoteResizeBut>();
                    return __RowNoteResizeBut;
                }
            }
            public static MyRowNoteResizeBut RowNoteResizeBut { get { return ___RowNoteResizeBut.get; } }
            public static MyRowNoteResizeBut setRowNoteResizeBut(string indent, MyRowNoteResizeBut t) { return ___RowNoteResizeBut.set(indent, t); }

            private static get_set<MyResizeButton> __ResizeBut = null;
            private static get_set<MyResizeButton> ___ResizeBut
            {
                get
                {
                    if (__ResizeBut == null)
                        __ResizeBut = new get_set<MyResizeButton>();
                    return __ResizeBut;
                }
            }
            public static MyResizeButton ResizeBut { get { return ___ResizeBut.get; } }
            public static MyResizeButton setResizeBut(string indent, MyResizeButton t)
            { return ___ResizeBut.set(indent, t); }

            private static get_set<MyDragButton> __DragBut = null;
            private static get_set<MyDragButton> ___DragBut
            {
                get
                {
                    if (__DragBut == null)
                        __DragBut = new get_set<MyDragButton>();
                    return __DragBut;
                }
            }
            public static MyDragButton DragBut { get { return ___DragBut.get; } }
            public static MyDragButton setDragBut(string indent, MyDragButton t)
            { return ___DragBut.set(indent, t); }

            private static get_set<MyDrawing> __Drawing = null;
            private static get_set<MyDrawing> ___Drawing
            {
                get
                {
                    if (__Drawing == null)
                        __Drawing = new get_set<MyDrawing>();
                    return __Drawing;
                }
            }
            public static MyDrawing Drawing { get { return ___Drawing.get; } }
            public static MyDrawing setDrawing(string indent, MyDrawing t)
            { return ___Drawing.set(indent,t); }

            private static get_set<MyCell> __DrawingCell = null;
            private static get_set<MyCell> ___DrawingCell
            {
                get
                {
                    if (__DrawingCell == null)
                        __DrawingCell = new get_set<MyCell>();
                    return __DrawingCell;
                }
            }
            public static MyCell DrawingCell { get { return ___DrawingCell.get; } }
            public static MyCell setDrawingCell(string indent, MyCell t) { return ___DrawingCell.set(indent, t); }


            /// <summary>
            /// The page's original location and rect must be cleared before setDraggedPage(null).
            /// After that, DraggedPage no longer reaches the page.
            /// </summary>
            public static void clearAll(string indent)
            {
                if (DraggedPage != null)
                {
                    DraggedPage.setmyOriginalLoc(indent, null);
                    DraggedPage.setmyOriginalRect(indent, null);
                    setDraggedPage(indent, null);
                }

                if (RowNoteResizeBut != null)
                    setRowNoteResizeBut(indent, null);

                if (ResizeBut != null)
                    setResizeBut(indent, null);

                if (DragBut != null)
                    setDragBut(indent, null);

                if (Drawing != null)
                    setDrawing(indent, null);

                if (DrawingCell != null)
                    setDrawingCell(indent, null);

                // The selection corners are cleared on every call, even when nothing was being
                // dragged.
                setselectionRect_TopLt(indent, null);
                setselectionRect_BotRt(indent, null);
            }
        }
        ///////////////////////////////////////////////////////////
        public class DD__EquationInfo
        {
            public string debug_name;

            public DD__EquationInfo(string name)
            {
                debug_name = name;
            }

            public bool getSides(string indent, out bool onLeft, out bool onRight)
            {
                bool ret = false;
                onLeft = false;
                onRight = false;

                if (theRow != null && Cell != null)
                {
                    int idx = Cell.myIndex;
                    if (idx == 1)
                        onLeft = true;
                    if (idx == 3)
                        onRight = true;
                }

                return ret;
            }

            /// <summary>
            /// Walks up from mb to find its page, section, row, comment, cell and drawing, then
            /// stores each one. A missing parent is stored as null.
            /// </summary>
            public void setAll(string indent, MyBase mb = null)
            {
                if (mb != null)
                {
                    MyPage page;
                    MySection section;
                    MyEqRow eqRow;
                    MyComment comment;
                    MyRowNote rowNote;
                    MyCell cell;
                    MatrixCell matrixCell;
                    MyFloatCmt floatCmt;
                    MyDrawing drawing;

                    mb.Get_Parents(indent, out page, out section, out eqRow, out comment, out rowNote, out cell, out matrixCell, out floatCmt, out drawing);

                    // With no page, ?. passes null, so LogDiag is cleared rather than left
                    // pointing at an older window.
                    setLogDiag(indent, page?.Get_myLogDiagWin(false));
                    setPage(indent, page);
                    setEqRow(indent, eqRow);
                    setRowCmt(indent, mb.Get_myEqRowCmt(false));
                    setRowDrw(indent, mb.Get_myEqRowDrw(false));
                    setComment(indent, comment);
                    setCell(indent, cell);
                    setDrawing(indent, drawing);
                    return;
                }

                setLogDiag(indent, null);
                setPage(indent, null);
                setEqRow(indent, null);
                setRowCmt(indent, null);
                setRowDrw(indent, null);
                setComment(indent, null);
                setCell(indent, null);
                setDrawing(indent, null);
            }

            /// <summary>
            /// Per instance, unlike DD__DraggedStuff, so each DD__EquationInfo holds its own chain
            /// of parents.
            /// </summary>
            private get_set<MyLogicalDiagWinBase> __LogDiag = null;
            private get_set<MyLogicalDiagWinBase> ___LogDiag
            {
                get
                {
                    if (__LogDiag == null)
                        __LogDiag = new get_set<MyLogicalDiagWinBase>(false);
                    return __LogDiag;
                }
            }
            public MyLogicalDiagWinBase LogDiag { get { return ___LogDiag.get; } }
            private MyLogicalDiagWinBase setLogDiag(string indent, MyLogicalDiagWinBase t)
            { return ___LogDiag.set(indent, t); }

            private get_set<MyDrawing> __Drawing = null;
            private get_set<MyDrawing> ___Drawing
            {
                get
                {
                    if (__Drawing == null)
                        __Drawing = new get_set<MyDrawing>(false);
                    return __Drawing;
                }
            }
            public MyDrawing Drawing { get { return ___Drawing.get; } }
            /// <summary>
            /// Sets carry debug_name, so prints show which DD__EquationInfo changed.
            /// </summary>
            private MyDrawing setDrawing(string indent, MyDrawing t)
            { return ___Drawing.set_w_name(indent, t, debug_name); }

            private get_set<MyEqRow> __EqRow = null;
            private get_set<MyEqRow> ___EqRow
            {
                get
                {
                    if (__EqRow == null)
                        __EqRow = new get_set<MyEqRow>(false);
                    return __EqRow;
                }
            }
            public MyEqRow EqRow { get { return ___EqRow.get; } }
            private MyEqRow setEqRow(string indent, MyEqRow t)
            { return ___EqRow.set_w_name(indent, t, debug_name); }

            private get_set<MyEqRowCmt> __RowCmt = null;
            private get_set<MyEqRowCmt> ___RowCmt
            {
                get
                {
                    if (__RowCmt == null)
                        __RowCmt = new get_set<MyEqRowCmt>(false);
                    return __RowCmt;
                }
            }
            public MyEqRowCmt RowCmt { get { return ___RowCmt.get; } }
            private MyEqRowCmt setRowCmt(string indent, MyEqRowCmt t)
            { return ___RowCmt.set_w_name(indent, t, debug_name); }

            private get_set<MyEqRowDrw> __RowDrw = null;
            private get_set<MyEqRowDrw> ___RowDrw
            {
                get
                {
                    if (__RowDrw == null)
                        __RowDrw = new get_set<MyEqRowDrw>(false);
                    return __RowDrw;
                }
            }
            public MyEqRowDrw RowDrw { get { return ___RowDrw.get; } }
            private MyEqRowDrw setRowDrw(string indent, MyEqRowDrw t)
            { return ___RowDrw.set_w_name(indent, t, debug_name); }

            private get_set<MyComment> __Comment = null;
            private get_set<MyComment> ___Comment
            {
                get
                {
                    if (__Comment == null)
                        __Comment = new get_set<MyComment>(false);
                    return __Comment;
                }
            }
            public MyComment Comment { get { return ___Comment.get; } }
            private MyComment setComment(string indent, MyComment t)
            { return ___Comment.set_w_name(indent, t, debug_name); }

            private get_set<MyPage> __Page = null;
            private get_set<MyPage> ___Page
            {
                get
                {
                    if (__Page == null)
                        __Page = new get_set<MyPage>(false);
                    return __Page;
                }
            }
            public MyPage Page { get { return ___Page.get; } }
            private MyPage setPage(string indent, MyPage t)
            { return ___Page.set_w_name(indent, t, debug_name); }

            private get_set<MyCell> __Cell = null;
            private get_set<MyCell> ___Cell
            {
                get
                {
                    if (__Cell == null)
                        __Cell = new get_set<MyCell>(false);
                    return __Cell;
                }
            }
            public MyCell Cell { get { return ___Cell.get; } }
            private MyCell setCell(string indent, MyCell t)
            {
                // Logs each cell change with its call site. t?.namedPtr keeps a null cell from
                // throwing here.
                MyDebug.DPrint_whereFrom(Global.sprintf("{0} here:  {1}   ", indent, t?.namedPtr));
                return ___Cell.set_w_name(indent, t, debug_name);
            }

            /// <summary>
            /// A comment row takes priority over an equation row when both are set.
            /// </summary>
            public MyBase theRow
            {
                get
                {
                    if (RowCmt != null)
                        return RowCmt;
                    return EqRow;
                }
            }

            /// <summary>
            /// Cell index 1 counts as the left side and 3 as the right. Any other index is neither.
            /// A comment on a comment row always counts as the right side.
            /// </summary>
            public bool getSide(string indent, out bool onLeft, out bool onRight)
            {
                onLeft = false;
                onRight = false;

                if (EqRow != null && Cell != null)
                {
                    int idx = Cell.myIndex;
                    if (idx == 1)
                        onLeft = true;
                    if (idx == 3)
                        onRight = true;
                }
                else if (RowCmt != null && Comment != null)
                    onRight = true;

                // Returns true when either side was found.
                return onLeft | onRight;
            }
        }

        /*****************************************************************************************************************/
        /*
         * TouchInfo
         */
        public class TouchInfo
        {
            public MyView_Stk stk_view;
            public MyPoint pt;
            /// <summary>
            /// For example, 2 draws at twice the size and 0.5 at half.
            /// </summary>
            public float scaler;   //1 -> OK, > 1-> enlarge, <1-> shrink

            public enum eAct
            {
                Up = 0,
                Down = 1,
                Panning = 2,
                DblClk = 3,
                RightUp = 4,
                CtrlUp = 5,
                ShiftedUp = 6,
                ShiftedDown = 7,
                ShiftedPanning = 8,
                Pinched = 9
            }
            public eAct eDoThis;
            //*************************************************************
            ///VERY IMPORTANT FOR DEBUG
            public string debugName;   //very impt for debug
            public long createTime;

            /// <summary>
            /// The caller attributes are filled in by the compiler at the call site, so the print
            /// shows where the touch was created, not this constructor.
            /// </summary>
            public TouchInfo(string indent, MyView_Stk stk, MyPoint p, string name, eAct act, float _scaler = 1,
                            [System.Runtime.CompilerServices.CallerMemberName] string memberName = "",
                            [System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath = "",
                            [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0)
            {
                stk_view = stk;
                pt = p;
                debugName = name;
                eDoThis = act;
                scaler = _scaler;
                // createTime is on MyClk run time, so compare it with other MyClk.CurrentRunTime
                // values, not with wall-clock time.
                createTime = MyClk.CurrentRunTime();

                MyDebug.DPrint(Global.sprintf($"{indent}TouchInfo::add {eDoThis.ToString()}    at pt: {pt.ToString()}"),
                                                F, memberName, sourceFilePath, sourceLineNumber);

            }

            public string ToString()
            { return Dynamics.NamedPtr(stk_view) + "  " + pt.ToString() + "  " + eDoThis.ToString(); }
        }

        /////////////////////////////////////////////
        public class MyMLL : MyLinkedList<MyMenuItem>
        {
            public MyMLL() : base("") { }
        }
        public class MenuStruct
        {
            /// <summary>
            /// Instance numbers start at 1 and rise with each menu. The second menu built, named
            /// "Edit", gets NamedPtr "Menu_2__Edit".
            /// </summary>
            public MenuStruct(string name) { myName = name; myInstance = idx++; }
            public bool isHelpMenu = false;
            public string NamedPtr { get { return Global.sprintf("Menu_{0}__{1}", myInstance.ToString(), myName); } }
            private int myInstance = 0;
            private static int idx = 1;

            public string myName = "";
            //
            // this is the members menu list
            MyMLL ___MenuList = null;
            /// <summary>
            /// Created on first read, so callers always get a list, possibly empty.
            /// </summary>
            public MyMLL MenuList { get { if (___MenuList == null)
                        ___MenuList = new MyMLL();
                    return ___MenuList; } }

            public MyMenuDialog MenuList_TopDialog = null;

            /// <summary>
            /// False when no top dialog has been made yet.
            /// </summary>
            public bool isMyDiagVisible()
            {
                bool ret = false;

                if (MenuList_TopDialog != null)
                    ret = MenuList_TopDialog.isVisible();

                return ret;
            }

            public string ToString()
            {
                return NamedPtr;
            }
        }

        public static object lastControl = null;

        private static MyQueue<string> __keyTouchAnnotate_list = new MyQueue<string>();
        public static DateTime annotate_timer = DateTime.UtcNow;

        /////////////////////////////////////////////
        public static class Modes
        {
            private static bool __Connected_Admin;
            private static bool __Connected_User;

            public static string __Connected_HashedPW;
            //

            public static bool EditingEquation;

            public static bool Connected_Admin { get { return __Connected_Admin; } }
            /// <summary>
            /// Acts only on a real change, so setting the same value again prints nothing.
            /// </summary>
            public static void setConnected_Admin(string indent, bool value)
            {
                if (value != __Connected_Admin)
                {
                    __Connected_Admin = value;
                    MyDebug.DPrint_whereFrom(Global.sprintf($"{indent}setting __Connected_Admin to: {__Connected_Admin}"));

                    // Repeated ten times so the change stands out in a busy debug log.
                    for (int i = 0; i < 10; i++)
                        MyDebug.DPrint(Global.sprintf($"{indent}setting __Connected_Admin to: {__Connected_Admin}"));
                }
            }
            public static bool Connected_User { get { return __Connected_User; } }

            /// <summary>
            /// Pending cloud autosave is cleared on every call, even when the connected state does
            /// not change.
            /// </summary>
            public static void setConnected_User(string indent, bool value, string hashed_pw = "", string user = "")
            {
                Form_Picker.PendingCloudFileSave.clearAutoSave_Pending(indent);

                MyDebug.DPrint($"{indent} Here: {value}");
                if (value != __Connected_User)
                {
                    __Connected_User = value;
                    // The hashed password is replaced only on a change. A repeat call with a new
                    // hash keeps the old one.
                    __Connected_HashedPW = hashed_pw;
                    MyDebug.DPrint_whereFrom(Global.sprintf($"setting __Connected_User to: {__Connected_User}  for {user}"));

                    for (int i = 0; i < 10; i++)
                        MyDebug.DPrint(Global.sprintf($"setting __Connected_User to: {__Connected_User}  for {user}"));

                    // The flag changes on a socket's thread too (a closing socket): the picker's
                    // title is written as the to-do queue runs, once that form is built.
                    addMyToDo(indent, eToDo.eSyncMethod, (string s) => {
                        if (Form_Picker._myTitleLbl != null)
                            Form_Picker._myTitleLbl.myText = user;
                        return true;
                    });

                    addMyToDo("Connected: ", eToDo.eSetButton_Connected, b: value);
                }
            }

        }

        /////////////////////////////////////////////
        public static string CurrentTypedStr = "";
        /////////////////////////////////////////////
        public static bool StopDrawingTest = false;
        private static MyBase ___CurrentKeyHighlighted = null;
        private static MyBase ___CurrentKeyHighlighted_1 = null;

        public static bool Rect_MouseMoving_right = true, Rect_MouseMoving_down = true;  // determines which way to move x & y   (Ctrl-Alt-rt-Arrow)
        //
        /***************************************************************/

        private static bool doResizeOnce = true;   //used to store original app layout for scaling
        public static bool doInitOnce = true;
        public static bool doThisOnce = true;
        public static bool MainStarted = false;
        /// <summary>
        /// Holding a key gives the first repeat after 800 ms, then one every 250 ms: at 0.8 s, 1.05
        /// s, 1.3 s and so on.
        /// </summary>
        private static long keyHightlightInterval_ms = 800;        // .8 second, time to wait before processing first key.  APP.cs::YYY  keyHighlight
        private static long keyRepeatInterval_ms = 250;    // .25 second, time to wait between key strokes           APP.cs::YYY  repeated keystrokes

        public static int StartupTimerInterval_ms = 100;       // .1 second, StartupTimer  -> triggers all thread started threads.

        private static int ProgressTimerInterval_ms = 500;  // .5 second, Progress bar timer updated so user will see progress bar
        private static int BG__TimerInterval_ms = 250;  // .25 second, generic timer I left in [20 Jan 20]
        /// <summary>
        /// 10 ms, the shortest of these timers, because most processing is triggered by this one.
        /// </summary>
        public static int TaskTimerInterval_ms = 10;		// .01 second, most processing is triggered by this
        private static int CursorTimerInterval_ms = 500;

        private static MyPoint __myAppRelativePt = new MyPoint();

        public static MyControl_Panel Spinner = null;

        /// <summary>
        /// some objects need to stay in either a highlighted state or a down state
        /// </summary>
        public static MyView_Stk ___Selected_ListRow_Contacts = null;
        public static MyView_Stk ___Selected_ListRow_Orgs = null;
        public static MyView_Stk ___Selected_ListRow_Other_1 = null;
        public static MyView_Stk ___Selected_ListRow_Other_2 = null;
        public static MyView_Stk ___Selected_ListRow_Other_3 = null;

        public static MyView_Stk ___Selected_ButtonHold = null;
        public static MyView_Stk ___Selected_ButtonHold_1 = null;
        public static MyView_Stk ___Selected_ButtonHold_2 = null;
        public static MyView_Stk ___Selected_ButtonHold_3 = null;

        public static MyPage RowsCopiedFrom_page = null;     //For cut and paste, this is where they were copied from
        /// <summary>
        /// Starts from the kNumSec_AutoSave constant. Change that constant, not this, to move the
        /// default.
        /// </summary>
        public static int AutoSaveSecs = kNumSec_AutoSave;                                  //auto save every 10 secs
        //
        //
        public static bool BackgoundStartup = true;

        /// <summary>
        /// Default DateTime is the minimum value, so the first check against now is already due.
        /// </summary>
        public static DateTime nextPendingSaveTime = new DateTime();
        public static DateTime nextShareFileCheckTime = new DateTime();

        public static DateTime nextPingToSendTime = new DateTime();
        /// <summary>
        /// Set when a chat message goes out, so the next background pass pings at once for the reply.
        /// </summary>
        public static bool DoChatPingNow = false;
        public static DateTime nextRefreshTime = new DateTime();

        public static bool InMainThread = false;
        public static System.Threading.Thread myMainThread = null;
        public static long ChromeTimer = 0;
        /// <summary>
        /// Prefix for prints from the main thread, to tell them apart from background ones.
        /// </summary>
        public static String kMainThreadPrefix = "s:";

        private static bool doBGNameOnce = true;

        public static int idleTickCnt = 0, idleTickCnt_last = 0;
        private static int my_tick_cnt = 0;

        public static bool waitForStartupTimer = true;
        public static bool InitTimerAsync_ONCE = true;    //debug of 1 taskummer lockup


        //***************************************************************
        public static MyLinkedList<MyPoint> ClipBoard_Shapes_pts = new MyLinkedList<MyPoint>(""); //zero in on these


        // for multiple page copy
        public static string ___ClipBoard_xml = "";     //using straight xml, I don't have to link parents
        /// <summary>
        /// Kept as plain xml so a paste can rebuild the nodes without relinking their parents.
        /// </summary>
        public static string ___ClpBrd_forLatePaste_xml = "";     //using straight xml, I don't have to link parents
        public static string ___ClipBoard_Cmt_xml = "";     //using straight xml, I don't have to link parents
        public static string ___ClipBoard_eqRow_xml = "";
        public static string ___ClipBoard_multiRow_xml = "";
        public static string ___ClipBoard_Drawing_xml = "";
        public static string ___ClipBoard_Shapes_xml = "";
        /// <summary>
        /// The copy-paste sequence being built for the op-menu arrows; handed to MyOp.SeqList once pasted.
        /// </summary>
        public static OpMenuSequence ClipBoard_xml__Seq = null;

        private static object _______New_ActiveNode = null;
        ///////////////////////
        private static MyView_Stk ActiveEq = null;
        private static MyView_Stk New_ActiveEq = null;

        /// <summary>
        /// Each may be a matrix row, an eq box or a cell inside a row note.
        /// </summary>
        public static MyBase LineMode_FirstCell = null, LineMode_SecondCell = null;  //MyMatrixRow | MyEqBox | */ MyCell/*inside a rowNote*/

        public static int Sync_Cloud_Cntr = 0;
        public static bool Sync_Cloud_Complete = false;
        private static MyView_Stk CurrentActiveView = null;

        //////////////////////////////////////////////////////////////////////////////////////////////////////////////

        private static bool _____doSelectShape = false;
        public static bool ___doHideShapes = false;
        private static bool ___doBrackTop = false;
        private static bool ___doBrackBot = false;
        private static bool ___doLineBot = false;
        private static bool ___doBrackTopLeader = false;
        private static bool ___doBrackBotLeader = false;
        private static bool ___doEllipse = false;
        private static bool ___doEllipseLeader = false;
        private static bool ___doRectangleLeader = false;
        private static bool ___doRectangle = false;
        private static bool ___doLine = false;
        private static bool ___penOnly = false;
        private static bool ___doForcedPalm = false;
        private static bool ___doForcedPan = false;
        private static bool ___doForcedScrollHorz = false;
        private static bool ___doFS_Rename = false;
        private static bool ___doFS_Copy = false;
        private static bool ___doFS_Delete = false;
        private static bool ___doForcedScrolling = false;
        private static bool ___doShift = false;

        public static bool DoSplashScreenOnce = true;

        public partial class MyToDo
        {
            //because some ToDo´s come fromn background threads, the initiator's indent is passed so caller and target are in sync debug
            public string _myIndent = "";
            public String _myMethodStr = "";
            
            private int td_number = td_instance++;
            



            private static int td_instance = 0;
            public String namedPtr { get { return Global.AddLeading_Hex("ToDo", td_number); } }

            /// <summary>
            /// Holds a unit value computed by a background thread for the handler, such as the last
            /// time of a line or paint stroke.
            /// </summary>
            public uint _myUint;     //so background threads can do unit calcs (like getting last time of line o paintStroke)
            public eToDo _myToDo;
            public eBG__ToDo _myBG__ToDo;

            //
            // larger data (I think, where strings are cached, dynamically grow, etc,
            public System.Func<String, bool> _myOKMethod;
            public System.Func<String, bool> _myCancelMethod;

            //
            // used to pass state (Method pointer can only be filled once in a destinations SWITCH statement)
            // so using reentrant "Completion Method" state switch with this pass-to-do object
            //
            public System.Func<String, bool> _mySuccessMethod;
            public System.Func<String, MyForms.MyFormType, bool> _mySuccessMethod_1;

            public System.Func<String, MyForms.MyFormType, bool> _myFailMethod_1;
            public System.Func<String, String, bool> _myFailMethod;

            public System.Func<String, MyPoint, long, bool, bool, bool> _myMouseAction;
            public System.Func<String, Object, MyPoint, bool> _myMouseAction_obj;
            public System.Func<String, int, bool> _myMouseAction_int;
            public String _myWhereFrom;

            public MyBase _myBase;
            public MyStack _myRow;
            public MyFileEntry _myFileEntry;
            public TMA_Cloud.MyFileInfo _myFileInfo;

            //
            // Form stuff
            public MyForms.MyFormType _myFormType;
            public MyForms.MyControl_TextBox _myTB;
            public MyForms.Form_Picker.eDoing _myDoing;
            public eToDo _myToDo_toDo;

            //
            // Menu stuff
            public MenuStruct _myMenu;
            public MyMenuItem _myMenuItem;

            //
            // data passed into background thread, whatever you want. . .
            public MyPoint _myPoint;
            public Object _myObject;
            public MyArrayList<String> _myStrList;
            public MyLinkedList<MyBase> _myBaseList;
            public MyLinkedList<MyLinkedList<MyBase>> _myNestedList;
            public long _myT;
            public String _myString, _myString_1;

            //
            // smaller data items
            private bool ___myB;
            public bool _myB { get { return ___myB; } set { ___myB = value; } }
            public bool _myB1;

            public int _myInt;
            public long _myLongVar;
            public MyForms.eForms _myBackForm;
            public MyForms.eForms _myForm;
            public MyForms.MyControl_ListView _myList;
            public long CreatedAt;

            /// <summary>
            /// The item is added to the background FIFO inside the constructor, so fields the
            /// caller sets after "new" are set on an object that is already queued.
            /// </summary>
            public MyToDo(string indent, eBG__ToDo td)
            {
                _myIndent = indent;
                CreatedAt = MyClk.CurrentRunTime();
                _myBG__ToDo = td;

                BG__ToDoSync_FIFO.Add(this);
            }


            public MyToDo(string indent, eToDo td, bool Is_MyToDo_combine__self = false)
            {

                _myIndent = indent;
                CreatedAt = MyClk.CurrentRunTime();

                _myToDo = td;

                ToDoSync_FIFO__Add(this);
            }


            //*************************************************
            // method calls mostly for filtering out the pan 

            public void ToDo_DebugPrint(string m, string s, int n)
            {
                if (_myToDo != eToDo.eBM_mouse && _myToDo != eToDo.eScrollWheel && _myToDo != eToDo.eAutoSaveFile_Local && _myToDo != eToDo.eRefreshMB
                    || (_myToDo == eToDo.eRefreshMB && Debug_Refresh && _myToDo != eToDo.eRedrawRow || _myToDo == eToDo.eRedrawRow && Debug_Refresh))
                {
                    MyDebug.DPrint_Output(Global.sprintf("{0}-ToDoSync_FIFO[{1}]   {2}", _myIndent, ToDoSync_FIFO.Count, ToString()),
                        F, m, s, n
                    );
                }
            }

            public void ToDo_DebugPrint()
            {
                // Same filter as the overload above, without the caller's member, file and line.
                if (_myToDo != eToDo.eBM_mouse && _myToDo != eToDo.eScrollWheel && _myToDo != eToDo.eAutoSaveFile_Local && _myToDo != eToDo.eRefreshMB
                    || (_myToDo == eToDo.eRefreshMB && Debug_Refresh && _myToDo != eToDo.eRedrawRow || _myToDo == eToDo.eRedrawRow && Debug_Refresh))
                {
                    MyDebug.DPrint_Output(Global.sprintf("{0}-ToDoSync_FIFO[{1}]   {2}", _myIndent, ToDoSync_FIFO.Count, ToString()),
                        F
                    );
                }
            }

        }

    }
}
