/*
 * Places, sizes, moves and scrolls views and dialogs inside a stack container, and turns raw mouse
 * and touch input on that container into queued touch records and state-machine events. The
 * MyStackView_* handlers filter input and enqueue APP.TouchInfo entries on APP.Touch_FIFO, while
 * the *_Event handlers convert points against the stack's position, record the touch origin in
 * static fields and pass the event to APP.DD__ProcessState. The static do* helpers then move,
 * resize or scroll a page, drawing or cell by the distance from that recorded origin, so
 * TouchDown_Event must run before them. Form refreshes are queued in RefreshList and drained one
 * per DoSyncronousRefresh call.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using DebugStuff;
using static FenvaTra.MyForms;

namespace FenvaTra
{
    /// <summary>
    /// A MyStack that tags itself as a view stack and adds a scroll offset, the view it sits on, an
    /// optional bitmap control and a cached graphics object. The touch-origin fields, pan and pinch
    /// flags, drag button and refresh queue further down are static, so every instance reads and
    /// writes one shared gesture state and one shared queue.
    /// </summary>
    public class MyView_Stk : MyStack
    {
        public bool test; // set breakpoints here
        /// <summary>
        /// Only setScrollBy writes this, so it is never positive and, when a last-row top is
        /// passed, never below minus that top.
        /// </summary>
        int ___myScrollBy;              // for horizontal and vertical scrolling, use to scroll the child stack (usually a row of some kind)
        /// <summary>
        /// Stored as given by setLastScrollBy, with none of the clamping that setScrollBy applies
        /// to the current offset.
        /// </summary>
        int ___lastScrollBy;
        /// <summary>
        /// The form whose refresh DoSyncRefreshAdd queues; while it is null that method queues
        /// nothing.
        /// </summary>
        public MyForms.MyFormType _myForm;
        /// <summary>
        /// When set, getMyControlButton and isFormsButton read through it and VS_NamedPtr takes its
        /// name first; when null, the button lookup gives null and isFormsButton is false.
        /// </summary>
        public MyForms.MyControl_BitMap myControl_BitMap;
        public bool buttonDisabled;
        public bool drawOnTop;
        public bool dontDrawMe;
        /// <summary>
        /// Read and written through viewStk_ImOn; myResize and myMove only change size or rectangle
        /// when it is non-null.
        /// </summary>
        MyView_Stk ___viewStk_ImOn;  // if _ctrlBrush == eCtrlBrush.ViewStk, who am I "On"
        /// <summary>
        /// Guard flag for the SetDoingCalcs and ClrDoingCalcs pair, which assert on it to catch a
        /// nested or unmatched call.
        /// </summary>
        bool _isDoingMinimums;
        public bool macCellAdjusted;
        public bool isClearBackground;
        /// <summary>
        /// Width and height of the cached graphics object, written only together with it by
        /// setMyGraphicsBM_vs.
        /// </summary>
        public int graphicsBM_W_vs;
        public int graphicsBM_H_vs;
        /// <summary>
        /// Held as a plain object and exposed through myGraphicsBM_vs; setMyGraphicsBM_vs is the
        /// only writer.
        /// </summary>
        object ___myGraphicsBM; // I can figure out something later about what kind of images these could be...
        public bool debug_IsEditorPage;
        public static MyEqRow EqRowTouched;
        public int NextShape_Num = 1;

        /// <summary>
        /// Appends the marker __--VS--__ to the given name before handing it to MyStack, so every
        /// view stack's name carries it. Direction and alignment default to left-to-right and
        /// centered, and calcSizeLoc_withTempVS builds one with an empty name and a null rectangle.
        /// </summary>
        public MyView_Stk(string indent, string name, MyRectangle rect, bool read_only, eStkDir dir = eStkDir.Horz_LeftRight
                                        , eHorzAlign horz = eHorzAlign.Center, eVertAlign vert = eVertAlign.Center)
            : base(indent, name + "__--VS--__", rect, read_only, dir, horz, vert)
        {
            // Marks the class-type bits so code testing myType can tell a view stack from a plain
            // stack.
            myType.SetBit(bClassType.myView_Stk);

            drawOnTop = true;   // stay on top until somebody complains ***
        }
        /// <summary>
        /// Starts at 1.0; the property below reads and writes it with no range check, so zero or
        /// negative factors are stored as given.
        /// </summary>
        float ___myViewScaleFactor = 1.0f;
        public float myViewScaleFactor
        {
            get { return ___myViewScaleFactor; }
            set { ___myViewScaleFactor = value; }
        }
        public int myScrollBy { get { return ___myScrollBy; } }
        /// <summary>
        /// Clamps the requested offset before storing it: any positive value becomes 0, and when
        /// topOfLastRow is non-zero the offset may not go further negative than minus that value.
        /// For example value 30 stores 0, value -500 with topOfLastRow 400 stores -400, and value
        /// -500 with topOfLastRow 0 stores -500.
        /// </summary>
        public void setScrollBy(string indent, int value, int topOfLastRow = 0)
        {
            if (value > 0)
                value = 0;

            // A topOfLastRow of 0 turns this lower bound off; -value is the distance scrolled,
            // compared against the last row's top.
            if (topOfLastRow != 0 && -value > topOfLastRow)
                value = -topOfLastRow;

            ___myScrollBy = value;
            // Only a non-zero offset is logged, so resetting to zero writes nothing.
            if (value != 0)
                MyDebug.DPrint_whereFrom(Global.sprintf("{0}{1}         scrollBy: {2}        myH: {3}", indent, namedPtr, value, myH), 
                                        false, "setScrollBy", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CorePhysCtrls\\MyView_Stk.cs", 113);
        }
        public int lastScrollBy { get { return ___lastScrollBy; } }
        /// <summary>
        /// Stores the offset unchecked; indent is not used here.
        /// </summary>
        public void setLastScrollBy(string indent, int value)
        {
            ___lastScrollBy = value;
        }
        /////////////////////////////////////////////////////////////////////////
        // Touchy things

        public MyForms.MyControl_Button getMyControlButton()
        {
            if (myControl_BitMap != null)
                return myControl_BitMap.myButton;

            return null;
        }
        /// <summary>
        /// False whenever no bitmap control is attached; when true, the MyStackView_* input
        /// handlers below return early and leave the event to the forms control.
        /// </summary>
        public bool isFormsButton
        {
            get { return myControl_BitMap != null && myControl_BitMap.isFormsButton; }
        }


        /// <summary>
        /// Collects the direct children that are MyPage, in child-list order, into a new list;
        /// nested pages are not searched and an empty list comes back when there are none. indent
        /// is unused.
        /// </summary>
        public MyLinkedList<MyPage> getPages(string indent)
        {
            MyLinkedList<MyPage> retVal = new MyLinkedList<MyPage>("");
            // Walks an array copy of the child list, so adding to retVal cannot disturb the
            // iteration.
            MyForEach<MyBase> enu = new MyForEach<MyBase>(this.ChildListToArray());
            while (enu.inRange)
            {
                MyBase child = enu.current;
                if (child is MyPage)
                    retVal.Add(child as MyPage);
                enu.next();
            }
            return retVal;
        }
        /// <summary>
        /// Same walk as getPages but keeps only MyPageDiag children; returns an empty list when
        /// none are present.
        /// </summary>
        public MyLinkedList<MyPageDiag> getPageDiags(string indent)
        {
            MyLinkedList<MyPageDiag> retVal = new MyLinkedList<MyPageDiag>("");
            MyForEach<MyBase> enu = new MyForEach<MyBase>(this.ChildListToArray());
            while (enu.inRange)
            {
                MyBase child = enu.current;
                if (child is MyPageDiag)
                    retVal.Add(child as MyPageDiag);
                enu.next();
            }
            return retVal;
        }

        /// <summary>
        /// Appends diag as the last child of this stack and then positions it, so the layout and
        /// placement in locateLogicalDiag run with diag already attached.
        /// </summary>
        public void addLogicalDiag(string indent, MyLogicalDiagBase diag, MyPoint topLeft_pt = null, 
                        eHorzAlign horz = eHorzAlign.Center, eVertAlign vert = eVertAlign.Bottom, bool debug_this = false)
        {
            myAddChild(indent, diag, false, -1);
            locateLogicalDiag(indent, diag, topLeft_pt, horz, vert, debug_this);
        }
        /// <summary>
        /// Does nothing for a null diag. When Init_Dialog returns true the dialog is laid out and a
        /// refresh of this stack's form is queued; then, if no top-left point is given, one is
        /// computed from this stack's size, the dialog's size and the alignments, and finally the
        /// point is applied as the dialog's location.
        /// </summary>
        public void locateLogicalDiag(string indent, MyLogicalDiagBase diag, MyPoint topLeft_pt = null,
                        eHorzAlign horz = eHorzAlign.Center, eVertAlign vert = eVertAlign.Bottom, bool debug_this = false)
        {
            if (diag == null)
                return;

            MyDebug.DPrint(Global.sprintf("{0} diag: {1}     {2}", indent, diag.namedPtr, topLeft_pt?.ToString()), false,
                                "locateLogicalDiag", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CorePhysCtrls\\MyView_Stk.cs", 200);

            // Layout and the refresh request happen only on the call where Init_Dialog reports
            // true; otherwise the dialog keeps its current size for the placement below.
            if (diag.Init_Dialog(indent))
            {
                diag.CalcSizeLayout(indent, eDebug.Turn_Off, false, false, false, false, false, "locateLogicalDiag",
                                                "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CorePhysCtrls\\MyView_Stk.cs", 208);
                DoSyncRefreshAdd(indent, null);
            }

            if (topLeft_pt == null)
            {
                MyDebug.DPrint(Global.sprintf("{0} diag: {1}         win: {2}", indent, diag.mySize_RO.ToString(), mySize_RO.ToString()), false,
                                    "locateLogicalDiag", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CorePhysCtrls\\MyView_Stk.cs", 220);

                int win_width = diag.myWidth;
                int win_height = diag.myHeight;

                // The container size that counts for placement is this stack's own width and
                // height, the area the dialog is placed into.
                win_width = this.myWidth;
                win_height = this.myHeight;

                MyDebug.DPrint(Global.sprintf("{0} {1}        x:y {2}:{3}", indent, diag.mySize_RO.ToString(), win_width, win_height), false,
                                    "locateLogicalDiag", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CorePhysCtrls\\MyView_Stk.cs", 232);

                topLeft_pt = new MyPoint();

                switch (horz)
                {
                    case eHorzAlign.Left:
                        topLeft_pt.X = 0;
                        break;
                    case eHorzAlign.Right:
                        topLeft_pt.X = win_width;
                        break;
                    case eHorzAlign.Center:
                        // Centered horizontally: with an 800 wide stack and a 300 wide dialog, X
                        // is (800 - 300) / 2 = 250; a dialog wider than the stack gives a negative
                        // X, which is not clamped here.
                        topLeft_pt.X = (win_width - diag.mySize_RO.Width) / 2;
                        MyDebug.DPrint(Global.sprintf("{0} set topLeft_pt.X:  {1}", indent, topLeft_pt.X), false,
                                    "locateLogicalDiag", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CorePhysCtrls\\MyView_Stk.cs", 253);
                        break;
                }
                    

                switch (vert)
                {
                    case eVertAlign.Bottom:
                        MyDebug.DPrint(Global.sprintf("{0} win_height {1}     diag.myHeight  {2}", indent, win_height, diag.myHeight), false,
                                    "locateLogicalDiag", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CorePhysCtrls\\MyView_Stk.cs", 265);

                        // Bottom-aligned: with a stack 600 high and a dialog 200 high, Y is 600 -
                        // 200 = 400, then 350 after the 50 reserve; a dialog 580 high gives -30,
                        // which the check below raises to 0.
                        topLeft_pt.Y = win_height - diag.myHeight;
                        topLeft_pt.Y -= 50;     // MacBook nav bar at the bottom
                        if (topLeft_pt.Y < 0)   // this can happen with narrow window
                            topLeft_pt.Y = 0;
                        MyDebug.DPrint(Global.sprintf("{0} set topLeft_pt.Y:  {1}", indent, topLeft_pt.Y), false,
                                    "locateLogicalDiag", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CorePhysCtrls\\MyView_Stk.cs", 272);
                        break;

                    case eVertAlign.Top:
                        topLeft_pt.Y = 0;
                        break;

                    case eVertAlign.Center:
                        MyDebug.DPrint(Global.sprintf("{0} win_height {1}     diag.myHeight  {2}", indent, win_height, diag.myHeight), false,
                                    "locateLogicalDiag", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CorePhysCtrls\\MyView_Stk.cs", 283);

                        // Vertically centered with integer division: a 600 high stack and a 201
                        // high dialog give (600 - 201) / 2 = 199; unlike the Bottom case a
                        // negative result is not clamped.
                        topLeft_pt.Y = (win_height - diag.myHeight) / 2;
                        MyDebug.DPrint(Global.sprintf("{0} set topLeft_pt.Y:  {1}", indent, topLeft_pt.Y), false,
                                    "locateLogicalDiag", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CorePhysCtrls\\MyView_Stk.cs", 285);
                        break;

                }

            }

            // Hands setMyLoc a new MyPoint built from topLeft_pt rather than the caller's own
            // object.
            diag.setMyLoc(indent, new MyPoint(topLeft_pt));
        }



        /// <summary>
        /// Measures a base in isolation: it is lifted out of its parent, laid out alone inside a
        /// throwaway view stack, then put back at its old index and given back its old location.
        /// The parent must be a MyStack, since the hard cast throws InvalidCastException for any
        /// other non-null parent; without a parent the base is only laid out and detached.
        /// </summary>
        public static void calcSizeLoc_withTempVS(string indent, MyBase stk)
        {
            // Saved first because laying the base out inside the temporary stack moves it.
            MyPoint sourceLoc_Copy = stk.myLoc_Copy;	//save original location

            MyStack par = (MyStack)stk._myParent;
            if (par != null)
            {
                MyView_Stk tempVS = new MyView_Stk(indent, "", null, false, eStkDir.Horz_LeftRight,
                                                    eHorzAlign.Center, eVertAlign.Center);

                // RemoveMe returns the base's position among its siblings, which is reused below
                // so sibling order is unchanged after the round trip.
                int indexInParent = stk.RemoveMe(indent, false);

                tempVS.myAddChild(indent, stk, false, -1);
                // Lays out the temporary stack, sizing the base as its only child.
                tempVS.CalcSizeLayout_NoThreadChk(indent, eDebug.Turn_Off, false, "calcSizeLoc_withTempVS",
                                    "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CorePhysCtrls\\MyView_Stk.cs", 303);

                // Detaches the base from the temporary stack before it goes back to its real
                // parent.
                stk.RemoveMe(indent, false);

                par.myAddChild(indent, stk, true, indexInParent);       // insert  back where it was
            }
            else
            {
                // No parent: the same temporary layout runs, and the base ends detached from the
                // temporary stack.
                MyView_Stk tempVS = new MyView_Stk(indent, "", null, false, eStkDir.Horz_LeftRight,
                                                    eHorzAlign.Center, eVertAlign.Center);

                tempVS.myAddChild(indent, stk, false, -1);
                tempVS.CalcSizeLayout_NoThreadChk(indent, eDebug.Turn_Off, false, "calcSizeLoc_withTempVS",
                                                    "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CorePhysCtrls\\MyView_Stk.cs", 311);

                // clears It's location
                stk.RemoveMe(indent, false);
            }

            // Whichever branch ran, the location saved on entry is restored so only the computed
            // size survives.
            stk.setMyLoc(indent, sourceLoc_Copy);       // return the original check location
        }



        public MyView_Stk viewStk_ImOn
        {
            get { return ___viewStk_ImOn; }
            set { ___viewStk_ImOn = value; }
        }


        /// <summary>
        /// Corners built from myLoc_Copy and the current size: a location of (10,20) with width 100
        /// and height 50 gives a top-right of (110,20) and a bottom-right of (110,70).
        /// </summary>
        public MyPoint _myPhys_TopRight { get { return myLoc_Copy + new MyPoint(myWidth, 0); } }
        public MyPoint _myPhys_BottomRight { get { return myLoc_Copy + new MyPoint(myWidth, myHeight); } }

        /// <summary>
        /// Opens a calculation span; the assert fires if one is already open, so every call must be
        /// matched by ClrDoingCalcs before the next.
        /// </summary>
        public void SetDoingCalcs()
        {
            MyDebug.DoAssert(_isDoingMinimums == false, "NEVER allow nesting of these calls", 
                                            "SetDoingCalcs", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CorePhysCtrls\\MyView_Stk.cs", 338);
            _isDoingMinimums = true;
        }
        /// <summary>
        /// Closes the span opened by SetDoingCalcs; the assert fires if none is open, catching a
        /// double clear.
        /// </summary>
        public void ClrDoingCalcs()
        {
            MyDebug.DoAssert(_isDoingMinimums == true, "NEVER allow nesting of these calls", 
                                            "ClrDoingCalcs", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CorePhysCtrls\\MyView_Stk.cs", 343);
            _isDoingMinimums = false;
        }

        ////////////////////////////////////////////////////////////////////////////////
        // debugging sync problems -   ViewStk_ImOn and mySize()

        public MyPoint Dump_Location(string indent, [System.Runtime.CompilerServices.CallerMemberName] string memberName = "",
                    [System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath = "",
                    [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0)
        {
            MyPoint retPt = new MyPoint();
            String name = Dynamics.NamedPtr(this);

            return retPt;
        }

        ////////////////////////////////////////////////////////////////////////////////
        // debugging sync problems -   ViewStk_ImOn and mySize()

        public void Dump_VS(string indent)
        {
            String name = Dynamics.NamedPtr(this);
            MyPoint size_raw = Dump_Location(indent, "Dump_VS", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CorePhysCtrls\\MyView_Stk.cs", 360);

            MyDebug.DPrint(Global.sprintf("{0}{1}: =============================================", indent, name), false, "Dump_VS",
                                                                                        "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CorePhysCtrls\\MyView_Stk.cs", 363);
        }

        /// <summary>
        /// These edge and corner accessors read myRect, while _myPhys_TopRight and
        /// _myPhys_BottomRight above are built from myLoc_Copy and the width and height.
        /// </summary>
        public int Bottom { get { return myRect.Bottom; } }
        public int Top { get { return myRect.Top; } }
        public int Left { get { return myRect.Left; } }
        public int Right { get { return myRect.Right; } }
        public MyPoint Center { get { return myRect.Center; } }
        public MyPoint TopLeft { get { return myRect.TopLeft; } }
        public MyPoint TopRight { get { return myRect.TopRight; } }
        public MyPoint TopCenter { get { return myRect.TopCenter; } }
        public MyPoint BottomLeft { get { return myRect.BottomLeft; } }
        public MyPoint BottomRight { get { return myRect.BottomRight; } }
        public MyPoint BottomCenter { get { return myRect.BottomCenter; } }




        /// <summary>
        /// Lays out view_to_add so its size is known, picks a top-left inside this stack from the
        /// alignments unless one is given, sets that location and then appends the view as the last
        /// child. Unlike addLogicalDiag, the location is set before the view is attached.
        /// </summary>
        public void myLogViewOn(string indent, MyView_Stk view_to_add, MyPoint topLeft_pt = null, 
                        eHorzAlign horz = eHorzAlign.Center, eVertAlign vert = eVertAlign.Bottom)
        {
            // Prefixing indent makes every log line from this call and the layout it starts carry
            // the method tag.
            indent += @"myViewOn: ";
            MyDebug.DPrint(Global.sprintf("{0}{1}  <<============ {2}", indent, Dynamics.NamedPtr_rect(this), 
                            Dynamics.NamedPtr_rect(view_to_add)), false, "myLogViewOn", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CorePhysCtrls\\MyView_Stk.cs", 446);

            // Layout must come first: the alignment cases below read view_to_add's width and
            // height.
            view_to_add.CalcSizeLayout(indent, eDebug.Turn_Off, false, false, false, false, false, "myLogViewOn",
                                            "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CorePhysCtrls\\MyView_Stk.cs", 447);

            MyDebug.DPrint(Global.sprintf("{0}new size:  {1}          topLeft_pt: {2} ", indent,
                                Dynamics.NamedPtr_rect(view_to_add), topLeft_pt != null ? topLeft_pt.ToString() : "null"), false, "myLogViewOn",
                                "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CorePhysCtrls\\MyView_Stk.cs", 449);

            if (topLeft_pt == null)
            {
                int win_width = this.myWidth;
                int win_height = this.myHeight;

                MyDebug.DPrint(Global.sprintf("{0} {1} {2} {3}   _myMainWindow: {4}:{5}", indent, horz, vert, view_to_add.mySize_RO.ToString(),
                                            MyMainWindow.MyWidth, MyMainWindow.MyHeight), false, "myLogViewOn",
                                            "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CorePhysCtrls\\MyView_Stk.cs", 469);
                MyDebug.DPrint(Global.sprintf("{0} {1} {2} {3}   APP.NavBar: {4}:{5}", indent, horz, vert, view_to_add.mySize_RO.ToString(),
                                                win_width, win_height), false, "myLogViewOn",
                                                "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CorePhysCtrls\\MyView_Stk.cs", 470);

                topLeft_pt = new MyPoint();
                if (topLeft_pt.X == 0)
                {
                    switch (horz)
                    {
                        case eHorzAlign.Left:
                            topLeft_pt.X = 0;
                            break;
                        case eHorzAlign.Right:
                            // Right-aligned so the view's right edge meets this stack's: an 800
                            // wide stack and a 300 wide view give X = 500.
                            topLeft_pt.X = win_width - view_to_add.mySize_RO.Width;
                            break;
                        case eHorzAlign.Center:
                            // Centered: (800 - 300) / 2 = 250 for the same sizes; integer division
                            // drops any half pixel.
                            topLeft_pt.X = (win_width - view_to_add.mySize_RO.Width) / 2;
                            MyDebug.DPrint(Global.sprintf("{0} set topLeft_pt.X:  {1}", indent, topLeft_pt.X), false,
                                        "myLogViewOn", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CorePhysCtrls\\MyView_Stk.cs", 491);
                            break;
                    }
                }


                if (topLeft_pt.Y == 0)
                {
                    switch (vert)
                    {
                        case eVertAlign.Bottom:
                            // Same bottom rule as locateLogicalDiag: 600 - 200 = 400, minus 50 is
                            // 350, and a result below 0 is raised to 0.
                            topLeft_pt.Y = win_height - view_to_add.myHeight;
                            topLeft_pt.Y -= 50;     // MacBook nav bar at the bottom or the custom Navitaion bar in EqEd case
                            if (topLeft_pt.Y < 0)   // this can happen with narrow window
                                topLeft_pt.Y = 0;
                            MyDebug.DPrint(Global.sprintf("{0} set topLeft_pt.Y:  {1}", indent, topLeft_pt.Y), false,
                                        "myLogViewOn", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CorePhysCtrls\\MyView_Stk.cs", 509);
                            break;

                        case eVertAlign.Top:
                            topLeft_pt.Y = 0;
                            break;

                        case eVertAlign.Center:
                            // Centered vertically: (600 - 200) / 2 = 200; a view taller than this
                            // stack gives a negative Y that is kept.
                            topLeft_pt.Y = (win_height - view_to_add.myHeight) / 2;
                            MyDebug.DPrint(Global.sprintf("{0} set topLeft_pt.Y:  {1}", indent, topLeft_pt.Y), false,
                                        "myLogViewOn", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CorePhysCtrls\\MyView_Stk.cs", 521);
                            break;
                    }
                }
            }

            // A separate point is built so the view is not handed topLeft_pt itself.
            MyPoint touchPt = new MyPoint(topLeft_pt);

            MyDebug.DPrint(Global.sprintf("{0}{1}      topLeft: {2}        {3}       this.Count {4}",
                                            indent, Dynamics.NamedPtr(view_to_add), (topLeft_pt.ToString()), Dynamics.NamedPtr(view_to_add), 
                                            this.Count), false, "myLogViewOn", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CorePhysCtrls\\MyView_Stk.cs", 530);

            // Location goes on before myAddChild appends the view, so the view is attached with
            // its final position.
            view_to_add.setMyLoc(indent, touchPt);
            myAddChild(indent, view_to_add, false, -1);
            MyDebug.DPrint(Global.sprintf("{0}{1}",
                                            indent, Dynamics.NamedPtr_rect(view_to_add)), false, "myLogViewOn",
                                            "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CorePhysCtrls\\MyView_Stk.cs", 549);
        }

        /// <summary>
        /// Works on APP.UserSpace_VS, not on this instance: if the keyboard is the last child of
        /// the user space it is switched off first, and then, only when ldb is a child of the user
        /// space, ldb is removed by its current index and inserted again at index 0. When ldb is
        /// not in the user space only the keyboard step can happen.
        /// </summary>
        public void BringToFront_logical(string indent, MyLogicalDiagWinBase ldb, bool debug_this = false)
        {
            APP.Dump_UserSpace(indent, "BringToFront_logical", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CorePhysCtrls\\MyView_Stk.cs", 564);

            if (APP.UserSpace_VS.ChildLast() is MyKeyboard)
                APP.Keyboard_Off(indent);   // keyboard is always on top

            // if this is in the userSpace_VS
            if (APP.UserSpace_VS.ChildList().Contains(ldb))
            {
                // Removal uses ldb.myIndex, so that index must match ldb's current position in the
                // user-space child list.
                APP.UserSpace_VS.ChildRemove(ldb.myIndex);
                APP.UserSpace_VS.myAddChild(indent, ldb, false, 0, debug_this);
            }
        }


        /// <summary>
        /// Lays out this stack, then, if it sits on another view stack, lays that one out and
        /// reloads its physical views through APP, and in every case finishes by asking APP to
        /// refresh this stack.
        /// </summary>
        public void myReCalc_ReLoad(string indent)
        {
            CalcSizeLayout(indent, eDebug.Turn_Off, false, false, false, false, false, "myReCalc_ReLoad",
                                            "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CorePhysCtrls\\MyView_Stk.cs", 605);

            MyView_Stk tmp_VS = viewStk_ImOn;
            if (tmp_VS != null)
            {
                tmp_VS.CalcSizeLayout(indent, eDebug.Turn_Off, false, false, false, false, false, "myReCalc_ReLoad",
                                                "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CorePhysCtrls\\MyView_Stk.cs", 613);
                APP.LoadPhysViews(indent, tmp_VS);
            }

            APP.RefreshMe(indent, this);
        }

        /// <summary>
        /// Resizes only when this stack sits on another view stack; otherwise the call just logs.
        /// Each dimension of 1 or less is raised to 2 before the size is stored as both the fixed
        /// size and the current size, then layout runs and the physical views of the stack below
        /// are reloaded. For example a requested 0 x 300 becomes 2 x 300.
        /// </summary>
        public void myResize(string indent, MySize newSize)
        {
            MySize orig = mySize_RO;
            MyDebug.DPrint(Global.sprintf("{0}{1}           Resize too:  {2}", indent, Dynamics.NamedPtr_rect(this),
                                        newSize.ToString()), false, "myResize",
                                        "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CorePhysCtrls\\MyView_Stk.cs", 622);

            // The local copy shadows the property so the same stack is used for the test and for
            // LoadPhysViews.
            MyView_Stk viewStk_ImOn = this.viewStk_ImOn;
            if (viewStk_ImOn != null)
            {
                // Widths or heights of 1 or less are raised to 2, so a 0 x 1 request ends as 2 x
                // 2.
                if (newSize.Width <= 1)
                    newSize.SetWidth(2, "Avoid minimum");

                if (newSize.Height <= 1)
                    newSize.SetHeight(2, "Avoid minimum");

                // Both the fixed size and the current size are set, so the following layout works
                // from the new size.
                this.Set_fixed_Size(indent, newSize);
                this.Set_mySize(indent, newSize);
                MyDebug.DPrint(Global.sprintf("{0}{1}    set newSize: {2}", indent, Dynamics.NamedPtr_rect(this), newSize.ToString()),
                                        false, "myResize", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CorePhysCtrls\\MyView_Stk.cs", 637);

                CalcSizeLayout(indent, eDebug.Turn_Off, (newSize != null), false, false, false, false, "myResize",
                                                "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CorePhysCtrls\\MyView_Stk.cs", 639);
                APP.LoadPhysViews(indent, viewStk_ImOn);
            }

            MyDebug.DPrint(Global.sprintf("{0}{1}           ", indent, Dynamics.NamedPtr_rect(this)), false, "myResize",
                                        "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CorePhysCtrls\\MyView_Stk.cs", 643);
        }


        /// <summary>
        /// Optionally resizes, then moves this stack to top_left_pt. With newSize the size is
        /// stored as fixed and current size, the stack returned by Get_myView_Stk(false) is laid
        /// out and APP reloads physical views; the rectangle is then built from the top-left and
        /// the size, each side of 1 or less raised to 2. The rectangle is only applied when this
        /// stack sits on another view stack, and the user space is refreshed unless noRefresh is
        /// set.
        /// </summary>
        public void myMove(string indent, MyPoint top_left_pt, MySize newSize = null, bool noRefresh = false)
        {
            // Fixed to false, so every debug print guarded by it stays off.
            bool debug_this = false;
            indent += MyDebug.GetIndent("myMove", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CorePhysCtrls\\MyView_Stk.cs", 649);

            MyView_Stk viewStk_ImOn = this.viewStk_ImOn;

            if (debug_this)
            {
                MyDebug.DPrint_whereFrom(Global.sprintf("{0}{1}   from: {2}   too:  {3}  {4}  current__viewStk_ImOn:  {5}",
                                    indent, Dynamics.NamedPtr(this), myLoc_Copy.ToString(), top_left_pt.ToString(),
                                    newSize != null ? newSize.ToString() : @"-null-", Dynamics.NamedPtr(viewStk_ImOn)), false, "myMove", 
                                    "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CorePhysCtrls\\MyView_Stk.cs", 652);
            }

            // Without newSize the current size is kept and only the position changes.
            MySize new_size = mySize_RO;

            if (newSize != null)
            {
                // resize the physical view
                new_size = newSize;
                this.Set_fixed_Size(indent, newSize);
                this.Set_mySize(indent, newSize);
                if (debug_this)
                {
                    MyDebug.DPrint(Global.sprintf("{0}{1}    set newSize: {2}",
                                            indent, Dynamics.NamedPtr_rect(this), newSize.ToString()), false, "myMove", 
                                            "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CorePhysCtrls\\MyView_Stk.cs", 678);
                }
                Get_myView_Stk(false).CalcSizeLayout(indent, eDebug.Turn_Off, false, false, false, false, false, "myMove", 
                                            "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CorePhysCtrls\\MyView_Stk.cs", 680);

                APP.LoadPhysViews(indent, viewStk_ImOn, this);
            }

            MyRectangle my_rect = new MyRectangle(top_left_pt, new_size);
            // A width of 0 or 1 becomes 2, so a 1 x 40 request yields 2 x 40; the height check
            // below works the same way.
            if (my_rect.Width <= 1)
                my_rect.Width = 2;

            if (my_rect.Height <= 1)
                my_rect.Height = 2;

            if (debug_this)
            {
                MyDebug.DPrint(Global.sprintf("{0}{1}  too:  {2}",
                                            indent, Dynamics.NamedPtr(this), my_rect.ToString()), false, "myMove", 
                                            "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CorePhysCtrls\\MyView_Stk.cs", 692);
            }

            // Only a stack sitting on another view stack gets the new rectangle; for others the
            // resize above may still have happened, but the position is left as it was.
            if (viewStk_ImOn != null)
            {
                if (debug_this)
                {
                    MyDebug.DPrint(Global.sprintf("{0}current__viewStk_ImOn:  {1}    {2} ",
                                                indent, Dynamics.NamedPtr_rect(this), Dynamics.NamedPtr_rect(viewStk_ImOn)), false, "myMove", 
                                                "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CorePhysCtrls\\MyView_Stk.cs", 696);
                }

                this.myRect = my_rect;
            }
            else
            {
                MyDebug.DPrint(Global.sprintf("{0}Do nothing {1} ", indent, Dynamics.NamedPtr_rect(this)), false, "myMove", 
                                                "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CorePhysCtrls\\MyView_Stk.cs", 733);
            }

            // Refreshes the whole user space, not just this stack; doResize passes its noRecalc
            // flag here as noRefresh.
            if (!noRefresh)
                APP.RefreshMe(indent, APP.UserSpace_VS);
        }









        public void myTouchDown_2sec_callback()
        { }
        public void myTouchDown_3sec_callback()
        { }

        /// <summary>
        /// Builds a debug name from the first name available, the bitmap control's, else the forms
        /// button's, else the chat message's, else an empty string, joined to LB_NamedPtr with
        /// three underscores. A bitmap control named A and an LB_NamedPtr of B give A___B; with
        /// nothing found the result is ___B.
        /// </summary>
        public string VS_NamedPtr
        {
            get
            {
                string s = "";

                if (myControl_BitMap != null)
                    s = myControl_BitMap?.NamedPtr;
                else if (isFormsButton)
                    s = getMyControlButton()?.NamedPtr;
                else if (isChatMsg)
                    s = Get_myChatMsg()?.namedPtr;

                String retVal = s + "___" + LB_NamedPtr;
                return retVal;
            }
        }

        public object myGraphicsBM_vs { get { return ___myGraphicsBM; } }
        /// <summary>
        /// Stores the object and its width and height together, so the three fields describe the
        /// same image.
        /// </summary>
        public void setMyGraphicsBM_vs(object value, int w, int h)
        {
            ___myGraphicsBM = value;
            graphicsBM_W_vs = w; graphicsBM_H_vs = h;
        }

        static MyBase ___LastPan_lb = null;
        /// <summary>
        /// Setting this also sets LastPan_tf to the text field found from the new value, or to null
        /// when the value is null, keeping the two in step; writing LastPan_tf directly skips that
        /// pairing.
        /// </summary>
        public static MyBase LastPan_lb
        {
            set
            {
                if (value != null)
                    LastPan_tf = value.Get_myTextField(false);
                else
                    LastPan_tf = null;

                ___LastPan_lb = value;
            }
            get { return ___LastPan_lb; }
        }
        public static MyBase LastPan_tf = null;
        public static bool ActivePinching_WaitForMouseDown = false;

        /// <summary>
        /// Backing wrapper, created on first use by the property below, so reads never meet a null
        /// wrapper; the same lazy pattern backs each of the touch points and origin views that
        /// follow.
        /// </summary>
        private static get_set<MyPoint> this___Orig_Pt_raw;
        private static get_set<MyPoint> ___Orig_Pt_raw
        {
            get
            {
                if (this___Orig_Pt_raw == null)
                    this___Orig_Pt_raw = new get_set<MyPoint>();
                return this___Orig_Pt_raw;
            }
        }
        /// <summary>
        /// Returns the value last stored through setOrig_Pt_raw; the touch-event handlers store the
        /// converted point here, the same one stored in Orig_Pt.
        /// </summary>
        public static MyPoint Orig_Pt_raw
        {
            get { return ___Orig_Pt_raw.get; }
        }
        /// <summary>
        /// Stores t through the wrapper and returns whatever its set method returns.
        /// </summary>
        public static MyPoint setOrig_Pt_raw(string indent, MyPoint t)
        {
            return ___Orig_Pt_raw.set(indent, t, false, "setOrig_Pt_raw",
                                        "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 58);
        }
        private static get_set<MyPoint> this___Orig_Pt;
        private static get_set<MyPoint> ___Orig_Pt
        {
            get
            {
                if (this___Orig_Pt == null)
                    this___Orig_Pt = new get_set<MyPoint>();
                return this___Orig_Pt;
            }
        }
        /// <summary>
        /// Reads the stored origin except during a virtual-mouse run, when APP's virtual down point
        /// is returned instead and the value from setOrig_Pt is ignored; getRectFromOrigPt and
        /// doDrawingResize both read through here.
        /// </summary>
        public static MyPoint Orig_Pt
        {
            get
            {
                if (APP.isDoing_VirtualMouse)
                {
                    if (APP.Debug_EqEditTouches)
                        MyDebug.DPrint_whereFrom(Global.sprintf("Doing VM, return virtual down point: {0}",
                                                            APP.DD__VM_OrigVirtualDownPt?.ToString()), false, "Orig_Pt", 
                                                            "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 70);
                    return APP.DD__VM_OrigVirtualDownPt;
                }

                return ___Orig_Pt.get;
            }
        }
        public static MyPoint setOrig_Pt(string indent, MyPoint t)
        {
            return ___Orig_Pt.set(indent, t, false, "setOrig_Pt", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 80);
        }

        /// <summary>
        /// Created with kDontDebugThis, unlike the Orig_Pt wrappers, which use the default
        /// constructor.
        /// </summary>
        private static get_set<MyPoint> this___SelRect_Pt_topLeft;
        private static get_set<MyPoint> ___SelRect_Pt_topLeft
        {
            get
            {
                if (this___SelRect_Pt_topLeft == null)
                    this___SelRect_Pt_topLeft = new get_set<MyPoint>(get_set<MyPoint>.kDontDebugThis);
                return this___SelRect_Pt_topLeft;
            }
        }
        public static MyPoint SelRect_Pt_topLeft
        {
            get { return ___SelRect_Pt_topLeft.get; }
        }
        public static MyPoint setSelRect_Pt_topLeft(string indent, MyPoint t)
        {
            return ___SelRect_Pt_topLeft.set(indent, t, false, "setSelRect_Pt_topLeft", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 86);
        }
        private static get_set<MyPoint> this___SelRect_Pt_botRight;
        private static get_set<MyPoint> ___SelRect_Pt_botRight
        {
            get
            {
                if (this___SelRect_Pt_botRight == null)
                    this___SelRect_Pt_botRight = new get_set<MyPoint>(get_set<MyPoint>.kDontDebugThis);
                return this___SelRect_Pt_botRight;
            }
        }
        public static MyPoint SelRect_Pt_botRight
        {
            get { return ___SelRect_Pt_botRight.get; }
        }
        public static MyPoint setSelRect_Pt_botRight(string indent, MyPoint t)
        {
            return ___SelRect_Pt_botRight.set(indent, t, false, "setSelRect_Pt_botRight", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 90);
        }

        public static int total_delta;
        /// <summary>
        /// Origin shared by the drag helpers: doResize, doDragPage, doMoveCell and the point forms
        /// of doScrollPage subtract it from the current point, and none of them reset it, so their
        /// deltas always measure from the touch-down.
        /// </summary>
        private static get_set<MyPoint> this___Orig_Global_Pt;
        private static get_set<MyPoint> ___Orig_Global_Pt
        {
            get
            {
                if (this___Orig_Global_Pt == null)
                    this___Orig_Global_Pt = new get_set<MyPoint>();
                return this___Orig_Global_Pt;
            }
        }
        public static MyPoint Orig_Global_Pt
        {
            get { return ___Orig_Global_Pt.get; }
        }
        public static MyPoint setOrig_Global_Pt(string indent, MyPoint t)
        {
            return ___Orig_Global_Pt.set(indent, t, false, "setOrig_Global_Pt", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 98);
        }

        /// <summary>
        /// Touch-down time in milliseconds from DateTime.UtcNow, stored by TouchDown_Event;
        /// Panning_Event measures against it.
        /// </summary>
        public static long Orig_Down_ms;

        /// <summary>
        /// Reset to 0 on every touch-down.
        /// </summary>
        public static int Orig_Cell_w;
        private static get_set<MyDiagWinBase> this___Orig_ViewStk;
        private static get_set<MyDiagWinBase> ___Orig_ViewStk
        {
            get
            {
                if (this___Orig_ViewStk == null)
                    this___Orig_ViewStk = new get_set<MyDiagWinBase>(get_set<MyPoint>.kDontDebugThis);
                return this___Orig_ViewStk;
            }
        }
        /// <summary>
        /// Set when a touch-down starts in a MyDiagWinBase; whenever TouchDown_Event sets this or
        /// Orig_LogicalViewStk it clears the other, and doResize asserts this one is null.
        /// </summary>
        public static MyDiagWinBase Orig_ViewStk
        {
            get { return ___Orig_ViewStk.get; }
        }
        public static MyDiagWinBase setOrig_ViewStk(string indent, MyDiagWinBase t)
        {
            return ___Orig_ViewStk.set(indent, t, false, "setOrig_ViewStk", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 106);
        }

        private static get_set<MyLogicalDiagBase> this___Orig_LogicalViewStk;
        private static get_set<MyLogicalDiagBase> ___Orig_LogicalViewStk
        {
            get
            {
                if (this___Orig_LogicalViewStk == null)
                    this___Orig_LogicalViewStk = new get_set<MyLogicalDiagBase>(get_set<MyPoint>.kDontDebugThis);
                return this___Orig_LogicalViewStk;
            }
        }
        /// <summary>
        /// The logical dialog a touch-down landed in; TouchDown_Event scales the touch point by its
        /// myLogicalViewScaleFactor, and TouchUp_Event uses it to clear the page's saved original
        /// location.
        /// </summary>
        public static MyLogicalDiagBase Orig_LogicalViewStk
        {
            get { return ___Orig_LogicalViewStk.get; }
        }
        public static MyLogicalDiagBase setOrig_LogicalViewStk(string indent, MyLogicalDiagBase t)
        {
            return ___Orig_LogicalViewStk.set(indent, t, false, "setOrig_LogicalViewStk", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 111);
        }
        private static get_set<MyPoint> this___Orig_TopLeft;
        private static get_set<MyPoint> ___Orig_TopLeft
        {
            get
            {
                if (this___Orig_TopLeft == null)
                    this___Orig_TopLeft = new get_set<MyPoint>(get_set<MyPoint>.kDontDebugThis);
                return this___Orig_TopLeft;
            }
        }
        /// <summary>
        /// Top-left of the touched view at touch-down; in the code here it is read only for logging
        /// in doMoveCell.
        /// </summary>
        public static MyPoint Orig_TopLeft
        {
            get { return ___Orig_TopLeft.get; }
        }
        public static MyPoint setOrig_TopLeft(string indent, MyPoint t)
        {
            return ___Orig_TopLeft.set(indent, t, false, "setOrig_TopLeft", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 116);
        }
        /// <summary>
        /// Cleared both at touch-down and by ClrActivePanning.
        /// </summary>
        public static bool DraggingTouch = false;

        /// <summary>
        /// Resets the drag bookkeeping: no drag button, no dragged items in APP, and both the
        /// dragging and panning-done flags false. TouchDown_Event calls it before recording a new
        /// origin and TouchUp_Event calls it after processing the lift.
        /// </summary>
        public static void ClrActivePanning(string indent)
        {
            downOn_dragButton = null;
            APP.DD__DraggedStuff.clearAll(indent);

            DraggingTouch = false;
            ActivePanningDone = false;
        }
        static bool __ActivePinching = false;
        /// <summary>
        /// Setter logs each change when touch debugging is on, so pinch toggles can be traced.
        /// </summary>
        public static bool ActivePinching
        {
            set
            {
                if (APP.Debug_EqEditTouches)
                    MyDebug.DPrint_whereFrom(Global.sprintf("setting __ActivePinching: {0}", value), false, "ActivePinching", 
                                                                "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 179);
                __ActivePinching = value;
            }
            get { return __ActivePinching; }
        }
        /// <summary>
        /// Not stored: it is true exactly while APP's drag state machine reports the Dragging
        /// state.
        /// </summary>
        public static bool ActivePanning { get { return APP.DD__isState(APP.eDD__State.Dragging); } }
        public static bool __ActivePanningDone;
        /// <summary>
        /// The property and the public field beneath it read and write the same value.
        /// </summary>
        public static bool ActivePanningDone { set { __ActivePanningDone = value; } get { return __ActivePanningDone; } }

        /// <summary>
        /// One queued form refresh: the form to refresh, an optional base to redraw, whether the
        /// cursor blink path is used, and an ID taken from a shared counter.
        /// </summary>
        public class MyRefreshTask
        {
            public static int _instance = 0;
            public MyForms.MyFormType theForm;
            public MyBase redrawMB;
            public bool cursorBlink;
            public int theID;

            // constructor - also increments the counter
            public MyRefreshTask(MyForms.MyFormType _theForm, MyBase _redrawMB, bool _cursorBlink = false)
            {
                // Post-increment, so the first task gets ID 0, the next 1, and so on across all
                // forms.
                theForm = _theForm; redrawMB = _redrawMB; cursorBlink = _cursorBlink; theID = _instance++;
            }
            /// <summary>
            /// Name is RefTask_ plus the ID formatted by Global.AddLeading_Hex.
            /// </summary>
            public string namedPtr { get { return "RefTask_" + Global.AddLeading_Hex(theID); } }
        };
        /// <summary>
        /// FIFO shared by all stacks: DoSyncRefreshAdd enqueues at most one pending task per form
        /// and DoSyncronousRefresh dequeues one per call.
        /// </summary>
        public static MyQueue<MyRefreshTask> RefreshList = new MyQueue<MyRefreshTask>();

        /// <summary>
        /// Backed by the static ___dragButton declared at the end of the class; cleared at
        /// touch-down and by ClrActivePanning.
        /// </summary>
        public static MyDragButton downOn_dragButton
        {
            get { return ___dragButton; }
            set { ___dragButton = value; }
        }

        /// <summary>
        /// Runs action on the thread that owns sync: directly when already there, otherwise through
        /// ISynchronizeInvoke.Invoke, which blocks until the action finishes. A null sync throws
        /// NullReferenceException on the InvokeRequired check.
        /// </summary>
        static public void Invoke(System.ComponentModel.ISynchronizeInvoke sync, System.Action action)
        {
            if (!sync.InvokeRequired)
                action();
            else
                sync.Invoke(action, new object[] { });
        }


        /// <summary>
        /// Forwards to Hover_Event, tagging the log with this stack's name.
        /// </summary>
        public void MyStackView_Hover(string indent, MyPoint pt_raw, int delta_ms)
        {
            Hover_Event(indent, pt_raw, delta_ms, namedPtr);
        }
        /// <summary>
        /// Ignores right-button and forms-button double clicks. When the double click lands on a
        /// visible button, it is queued as a Down followed by an Up carrying the button's saved
        /// name, so the button sees one press; anything else is queued as a DblClk entry named
        /// null-child.
        /// </summary>
        public void MyStackView_DblClk(string indent, MyPoint pt_raw, bool rightButton = false)
        {
            if (rightButton)
                return;

            if (isFormsButton) // forms buttons handle their own events
            {
                return;
            }

            MyPoint rel_pt_out = null;
            MyBase mb = FindTopMost_myBase(indent, pt_raw, ref rel_pt_out, false);
            if (mb != null)
            {
                MyButton vs_button = mb.Get_myButton(false);
                if (vs_button != null && vs_button.Get_MyIsVisible())
                {
                    // Down is enqueued before Up, so the consumer receives them in press order.
                    APP.Touch_FIFO.Enqueue(new APP.TouchInfo(indent, this, pt_raw, vs_button.savedOriginalName, 
                                                                        APP.TouchInfo.eAct.Down, 1.0f, "MyStackView_DblClk", 
                                                                        "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 413));
                    APP.Touch_FIFO.Enqueue(new APP.TouchInfo(indent, this, pt_raw, vs_button.savedOriginalName, APP.TouchInfo.eAct.Up,
                                                                            1.0f, "MyStackView_DblClk",
                                                                            "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 417));

                    return;
                }
            }

            APP.Touch_FIFO.Enqueue(new APP.TouchInfo(indent, this, pt_raw, "null-child", APP.TouchInfo.eAct.DblClk, 1.0f, "MyStackView_DblClk",
                                                                    "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 423));
        }
        /// <summary>
        /// Queues a panning record only while the mouse button is down and only when Touch_FIFO is
        /// empty, so at most one panning move waits in the queue and moves arriving while it is
        /// non-empty are dropped. Shift picks the ShiftedPanning action; right-button moves and
        /// forms buttons are ignored.
        /// </summary>
        public void MyStackView_Panning(string indent, MyPoint pt_raw, bool rightButton, bool shifted)
        {
            if (isFormsButton) // forms buttons handle their own events
            {
                return;
            }

            if (rightButton)
            {
                if (APP.Debug_EqEditTouches)
                    MyDebug.DPrint(Global.sprintf("{0} ignore right button panning", indent), false, "MyStackView_Panning", 
                                                                "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 435);
                return;
            }

            if (MyForms.isMouseDown)
            {
                if (APP.Touch_FIFO.Count == 0)
                {
                    // NOT clearing the FIFO seems to give better performance
                    // Without it  once we hit the FIFO limit we treat single touch-down --> multiple touch ups() in a row

                    if (!shifted)
                        APP.Touch_FIFO.Enqueue(new APP.TouchInfo(indent, this, pt_raw, "panning", APP.TouchInfo.eAct.Panning, 1.0f, 
                                                                        "MyStackView_Panning", 
                                                                        "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 454));
                    else
                        APP.Touch_FIFO.Enqueue(new APP.TouchInfo(indent, this, pt_raw, "shiftedPanning", APP.TouchInfo.eAct.ShiftedPanning, 
                                                                        1.0f, "MyStackView_Panning", 
                                                                        "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 455));
                }

                if (APP.Debug_EqEditTouches)
                    MyDebug.DPrint(Global.sprintf("{0} ------------------------- Done -------------------------- {1}",
                                            indent, pt_raw.ToString()), false, "MyStackView_Panning", 
                                            "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 458);
            }
            else
            {
                if (APP.Debug_EqEditTouches)
                    MyDebug.DPrint(Global.sprintf("{0} Mouse not down: {1}", indent, pt_raw.ToString()), false, 
                                "MyStackView_Panning", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 462);
            }
        }
        /// <summary>
        /// Swipes step the child grab bar: a right swipe calls _my_Prev and a left swipe _my_Next,
        /// both in that order if both flags are set; up and down are ignored, as is a stack without
        /// a grab bar.
        /// </summary>
        public void MyStackView_Swiped(string indent, bool right, bool left, bool up, bool down)
        {
            if (isFormsButton) // forms buttons handle their own events
            {
                return;
            }

            MyGrabBar gb = this.GetChild_myGrabBar();

            if (gb != null)
            {
                if (right)
                {
                    gb._my_Prev(gb);
                }

                if (left)
                {
                    gb._my_Next(gb);
                }
            }
        }
        /// <summary>
        /// Clamps each pinch step to between 0.75 and 1.25 before queuing it: 1.6 becomes 1.25, 0.5
        /// becomes 0.75, 1.1 is kept, and exactly 1.0 takes the lower branch and stays 1.0. The
        /// clamp runs before the forms-button check, so the logged value is the clamped one even
        /// when the event is then left to the forms control.
        /// </summary>
        public void MyStackView_Pinched(string indent, MyPoint pt, float scaledBy)
        {
            // pin-ch-ched
            if (scaledBy > 1.0)
                scaledBy = System.Math.Min(scaledBy, 1.25f);
            else
                scaledBy = System.Math.Max(scaledBy, 0.75f);

            if (APP.Debug_EqEditTouches)
                MyDebug.DPrint(Global.sprintf("{0}{1}         scaleBy:  {2}", indent, namedPtr, scaledBy), false, 
                                            "MyStackView_Pinched", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 493);

            if (isFormsButton) // these buttons handle their own events
            {
                if (APP.Debug_EqEditTouches)
                    MyDebug.DPrint(Global.sprintf("{0} Forms button, let the MyForm stuff handle it", indent),
                                false, "MyStackView_Pinched", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 496);
                return;
            }

            APP.Touch_FIFO.Enqueue(new APP.TouchInfo(indent, this, pt, "Pinched", 
                                                                APP.TouchInfo.eAct.Pinched, scaledBy, "MyStackView_Pinched", 
                                                                "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 503));
        }
        /// <summary>
        /// Queues exactly one touch-up record, chosen in priority order: right button, then Ctrl,
        /// then Shift, then a plain Up, so Ctrl with Shift is recorded as a Ctrl up.
        /// </summary>
        public void MyStackView_TouchUp(string indent, MyPoint pt_raw, bool rightButton, bool ctrlDown, bool shifted)
        {
            if (isFormsButton) // forms buttons handle their own events
            {
                return;
            }

            if (rightButton)
                APP.Touch_FIFO.Enqueue(new APP.TouchInfo(indent, this, pt_raw, "RtTouchUp", APP.TouchInfo.eAct.RightUp, 1.0f, 
                                                "MyStackView_TouchUp", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 532));
            else if (ctrlDown)
                APP.Touch_FIFO.Enqueue(new APP.TouchInfo(indent, this, pt_raw, "CtrlTouchUp", APP.TouchInfo.eAct.CtrlUp, 1.0f, 
                                                "MyStackView_TouchUp", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 533));
            else if (shifted)
                APP.Touch_FIFO.Enqueue(new APP.TouchInfo(indent, this, pt_raw, "ShiftedTouchUp", APP.TouchInfo.eAct.ShiftedUp, 1.0f,
                                                  "MyStackView_TouchUp", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 534));
            else
                APP.Touch_FIFO.Enqueue(new APP.TouchInfo(indent, this, pt_raw, "TouchUp", APP.TouchInfo.eAct.Up, 1.0f, 
                                                    "MyStackView_TouchUp", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 535));

            if (APP.Debug_EqEditTouches)
                MyDebug.DPrint(Global.sprintf("{0}{1}  ------------------------- Done -------------------------- ",
                                                indent, MyClk.SinceLast(ref APP.ChromeTimer)), false, "MyStackView_TouchUp",
                                                "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 538);
        }

        /// <summary>
        /// Clears APP's ignore-touch-up flag before any early return, so even a right-button or
        /// forms-button press resets it. Otherwise it queues a Down or ShiftedDown record,
        /// hit-tests the converted point and, when something is hit, sets up touch-hold tooltips
        /// and highlights a key whose node has a real click action.
        /// </summary>
        public void MyStackView_TouchDown(string indent, MyPoint pt_raw, bool rightButton, bool shifted)
        {
            APP.DD__setIgnoreTouchUp(indent, false);    // clear in case the last one got hung-up

            if (rightButton)		// don't really do anything here
                return;

            if (isFormsButton) // forms buttons handle their own events
            {
                return;
            }

            MyPoint pt = myConvertToGlobal(indent, pt_raw);

            // The queued record carries pt_raw; only the hit test below uses the converted point.
            if (shifted)
                APP.Touch_FIFO.Enqueue(new APP.TouchInfo(indent, this, pt_raw, "ShiftedTouchUp", APP.TouchInfo.eAct.ShiftedDown, 1.0f, 
                                                    "MyStackView_TouchDown", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 578));
            else
                APP.Touch_FIFO.Enqueue(new APP.TouchInfo(indent, this, pt_raw, "TouchDown:", APP.TouchInfo.eAct.Down, 1.0f,
                                "MyStackView_TouchDown", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 579));

            MyPoint rel_pt_out = null;
            MyBase topMostMyBase = FindTopMost_myBase(indent, pt, ref rel_pt_out, false);      // see if we are touching a button so we can highlight
            if (APP.Debug_EqEditTouches)
                MyDebug.DPrint(Global.sprintf("{0}{1}        TopMostBase: {2}", indent, pt.ToString(), 
                                                    Dynamics.NamedPtr(topMostMyBase)), false, "MyStackView_TouchDown",
                                                    "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 587);

            if (topMostMyBase != null)
            {
                // Tooltip target prefers the forms button of the hit view stack and falls back to
                // its bitmap control when no button is found.
                if (APP.useTouchHold_ToolTips)
                {
                    APP.DD__setTouchHoldDownAt(indent, APP.getFreeRunClkCurrent());
                    APP.setForms_Hover_Control(indent, topMostMyBase.Get_myView_Stk()?.getMyControlButton());
                    if (APP.Forms_Hover_Control == null)
                        APP.setForms_Hover_Control(indent, topMostMyBase.Get_myView_Stk()?.myControl_BitMap);
                    APP.setMouseTT_atPt(indent, pt);
                }
                MyBase tf_mb = topMostMyBase.Get_myKey();
                if (tf_mb != null)
                {
                    if (APP.Debug_EqEditTouches)
                        MyDebug.DPrint(Global.sprintf("{0}{1}", indent, Dynamics.NamedPtr(tf_mb)), false, "MyStackView_TouchDown", 
                                                                        "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 607);

                    MyBase bmn = tf_mb.GetChild_myNode();
                    // Highlight only when the node has a click action whose onUp is neither
                    // APP.DoNothing nor APP.EverythingOff, so inert keys do not light up.
                    if (bmn != null && bmn.ButtonClick_Action != null 
                                    && bmn.ButtonClick_Action.onUp != APP.DoNothing 
                                            && bmn.ButtonClick_Action.onUp != APP.EverythingOff)
                    {
                        if (APP.Debug_EqEditTouches)
                            MyDebug.DPrint(Global.sprintf("{0}{1} turn on HighLight", indent, Dynamics.NamedPtr(tf_mb)), false,
                                                        "MyStackView_TouchDown", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 615);
                        APP.Key_HighLight_TurnOn(indent, tf_mb);
                    }
                }
            }
            if (APP.Debug_EqEditTouches)
                MyDebug.DPrint(Global.sprintf("{0} ------------------------- Done -------------------------- {1}", indent, pt.ToString()), false,
                                        "MyStackView_TouchDown", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 633);
        }


        /// <summary>
        /// Overload for callers that do not need the touched shape cursor; it is discarded.
        /// </summary>
        public MyBase FindTopMost_myBase(string indent, MyPoint pt, ref MyPoint rel_pt_out, bool doingFreeDraw, bool debug_this = false)
        {
            MyBase retVal = FindTopMost_myBase(indent, pt, ref rel_pt_out, out ShapeCursor touched, doingFreeDraw, debug_this);

            if (debug_this)
                MyDebug.DPrint(Global.sprintf("{0}({1}) returns {2} ",
                            indent, pt.ToString(), Dynamics.NamedPtr(retVal)), false, "FindTopMost_myBase", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 649);

            return retVal;
        }
        /// <summary>
        /// Finds the top-most base under pt. On the user space each child is hit-tested in turn and
        /// the first non-null result wins, with its shape cursor copied into touched; on any other
        /// stack the stack's own Is_InChild decides. rel_pt_out starts as a point built from pt and
        /// is updated by the Is_InChild calls, and touched stays null when nothing is hit.
        /// </summary>
        public MyBase FindTopMost_myBase(string indent, MyPoint pt, ref MyPoint rel_pt_out, out ShapeCursor touched, bool doingFreeDraw, bool debug_this = false)
        {
            if (debug_this)
                MyDebug.DPrint_whereFrom(Global.sprintf("{0} pt: {1}=============================", indent, pt.ToString()), false,
                                                                "FindTopMost_myBase", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 654);

            MyBase retVal = null;
            // A null pt would also fail on the copy below, so callers must always pass a point.
            MyDebug.DoAssert(pt != null, "Must have valid point here", "FindTopMost_myBase", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 656);
            rel_pt_out = new MyPoint(pt);
            touched = null;

            if (this == APP.UserSpace_VS)
            {
                if (debug_this)
                    MyDebug.DPrint(Global.sprintf("{0}({1}) check ChildList {2}    debug_this {3}", indent,
                                                pt.ToString(), Dynamics.NamedPtr(this), debug_this), false, "FindTopMost_myBase",
                                                "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 663);

                // In the user space, children are tested front to back and the first hit wins: the
                // walk starts at the last child, the top-most window (an open menu over the page).
                bool forward = true;  // front to back
                MyForEach<MyBase> enu = new MyForEach<MyBase>(ChildListToArray(), forward);
                MyBase kid;
                ShapeCursor kid_touched = null;
                while (MyForEach<MyBase>.iterate(out kid, ref enu))
                {
                    String title = @"";
                    if (kid is MyPageDiag)
                        title = (kid as MyPageDiag).getTitle();

                    if (APP.Debug_FreeDraw)
                        MyDebug.DPrint(Global.sprintf("{0} check ChildList {1}", indent, Dynamics.NamedPtr(kid)), false, 
                                                                "FindTopMost_myBase", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 676);
                        MyPoint pt_temp = new MyPoint(rel_pt_out);

                        // since this == APP.UserSpace, we can safely call Is_InChild() here
                        retVal = (MyBase)kid.Is_InChild(indent, pt, ref rel_pt_out, out kid_touched, false, doingFreeDraw, false, debug_this);
                        // First hit wins; later children are not tested.
                        if (retVal != null)
                            break;
                }
                if (retVal != null)
                {
                    // touched is only replaced when the hit child reported a cursor, otherwise it
                    // stays null.
                    if (kid_touched != null)
                    {
                        if (APP.Debug_FreeDraw)
                            MyDebug.DPrint(Global.sprintf("{0} found shape cursor: {1}   ", indent, touched?.ToString()), false, 
                                                            "FindTopMost_myBase", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 692);
                        touched = kid_touched;
                    }

                    if (APP.Debug_FreeDraw)
                        MyDebug.DPrint(Global.sprintf("{0} found one: {1}   rel_pt_out {2}    touched: {3}",
                                                    indent, Dynamics.NamedPtr(kid), rel_pt_out?.ToString(), touched?.ToString()), false, 
                                                    "FindTopMost_myBase", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 695);
                }
                // end of a page diag
            }

            else
            {
                if (debug_this)
                    MyDebug.DPrint(Global.sprintf("{0}({1})  check ChildList {2}   debug_this {3}", indent,
                                                    pt.ToString(), Dynamics.NamedPtr_rect(this), debug_this), false, 
                                                    "FindTopMost_myBase", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 702);

                // But if this is CurrentKeyboard or PageHistory we must do it
                ShapeCursor this_touched;
                // For a stack other than the user space the whole hit test is delegated to its own
                // Is_InChild.
                retVal = (MyBase)Is_InChild(indent, pt, ref rel_pt_out, out this_touched, false, doingFreeDraw, false, debug_this);
                if (retVal != null)
                {
                    touched = this_touched;
                    if (debug_this)
                        MyDebug.DPrint(Global.sprintf("{0} found one: {1}   rel_pt_out {2}    touched: {3}", indent, Dynamics.NamedPtr(retVal),
                                                    rel_pt_out.ToString(), touched?.ToString()), false, "FindTopMost_myBase",
                                                    "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 708);
                }
            }

            if (debug_this)
                MyDebug.DPrint(Global.sprintf("{0} returns {1}        rel_pt_out {2}    touched: {3}",
                                            indent, Dynamics.NamedPtr(retVal), rel_pt_out?.ToString(), touched?.ToString()), false, 
                                            "FindTopMost_myBase", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 713);

            return retVal;
        }




        /// <summary>
        /// Collects the shape cursors under pt, but only when called on the user space; on any
        /// other stack the list comes back empty. Children are hit-tested in order with the shared
        /// list passed to Is_InChild, and the walk stops at the first child after which APP.isValid
        /// accepts the list, so shapes are taken from one child only.
        /// </summary>
        public MyLinkedList<ShapeCursor> FindShapes_Touched(string indent, MyPoint pt, bool debug_this = false)
        {
            MyLinkedList<ShapeCursor> list = new MyLinkedList<ShapeCursor>("");

            if (debug_this)
                MyDebug.DPrint_whereFrom(Global.sprintf("{0} pt: {1}=============================", indent, pt.ToString()), false,
                                                                "FindShapes_Touched", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 723);

            MyBase retVal = null;
            MyDebug.DoAssert(pt != null, "Must have valid point here", "FindShapes_Touched", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 725);
            MyPoint rel_pt_out = new MyPoint(pt);

            if (this == APP.UserSpace_VS)
            {
                if (debug_this)
                    MyDebug.DPrint(Global.sprintf("{0}({1}) check ChildList {2}    debug_this {3}", indent,
                                                pt.ToString(), Dynamics.NamedPtr(this), debug_this), false, "FindShapes_Touched",
                                                "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 731);
                object ctrlBrush = this.FindTopMostViewStk(indent, pt, false, debug_this);
                if (debug_this)
                    MyDebug.DPrint(Global.sprintf("{0} FindTopMostViewStk returned {1} ", indent, Dynamics.NamedPtr(ctrlBrush)),
                                                                                            false, "FindShapes_Touched", 
                                                                                            "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 734);

                bool forward = true;  // front to back
                MyForEach<MyBase> enu = new MyForEach<MyBase>(APP.UserSpace_VS.ChildListToArray(), forward);
                while (MyForEach<MyBase>.iterate(out MyBase kid, ref enu))
                {
                    String title = @"";
                    if (kid is MyPageDiag)
                        title = (kid as MyPageDiag).getTitle();

                    if (debug_this)
                        MyDebug.DPrint(Global.sprintf("{0} check ChildList {1}", indent, Dynamics.NamedPtr(kid)), false, 
                                                        "FindShapes_Touched", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 743);
                    // since this == APP.UserSpace, we can safely call Is_InChild() here
                    retVal = (MyBase)kid.Is_InChild(indent, pt, ref rel_pt_out, out ShapeCursor _, false, false, false, debug_this, list);
                    if (APP.isValid(list))
                        break;
                }
                if (debug_this && APP.isValid(list))
                    MyDebug.DPrint(Global.sprintf("{0} got shapes touched {1}", indent, list.Count), false, "FindShapes_Touched",
                                                                    "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 748);

                // end of a page diag
                return list;
            }

            return list;
        }

        /// <summary>
        /// Returns the window under pt as an object, since it can be one of several types. On the
        /// user space or the current keyboard each child is hit-tested and a hit is classified as
        /// logical dialog window, else tooltip, else dialog window; the first classified hit ends
        /// the walk, while a hit that is none of these lets the walk continue. On any other stack
        /// its own Is_InChild result is returned unclassified.
        /// </summary>
        public object FindTopMostViewStk(string indent, MyPoint pt, bool doingFreeDraw, bool debug_this)
        {
            object retVal = null;

            if (debug_this)
                MyDebug.DPrint(Global.sprintf("{0} check ChildList {1}     ({2}) ", indent, Dynamics.NamedPtr(this),
                                                                pt.ToString()), false, "FindTopMostViewStk",
                                                                "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 771);

            if (this == APP.UserSpace_VS || this == APP.CurrentKeyboard)
            {
                if (debug_this)
                    MyDebug.DPrint(Global.sprintf("{0} is user or CurrentKeyboard", indent), false, "FindTopMostViewStk",
                                                                "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 775);

                bool forward = true;  // front to back

                MyForEach<MyBase> enu = new MyForEach<MyBase>(ChildListToArray(), forward);
                while (MyForEach<MyBase>.iterate(out MyBase kid, ref enu))
                {
                    String title = @"";
                    if (kid is MyPageDiag)
                        title = (kid as MyPageDiag).getTitle();

                    if (debug_this)
                        MyDebug.DPrint(Global.sprintf("{0} check ChildList {1}", indent, Dynamics.NamedPtr(kid)), false, 
                                                                        "FindTopMostViewStk", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 785);

                    MyPoint rel_pt_out = null;
                    // A fresh rel_pt_out per child keeps one child's relative point from carrying
                    // into the next test.
                    MyBase mb = (MyBase)kid.Is_InChild(indent, pt, ref rel_pt_out, false, false, false, debug_this);
                    if (mb != null)
                    {
                        MyLogicalDiagWinBase ldb = mb.Get_myLogDiagWin(false);
                        if (ldb != null)
                        {
                            retVal = ldb;
                            // With debugging off it stops at once; with debugging on it logs and
                            // then stops, so both paths return the same window.
                            if (!debug_this)
                                break;

                            MyDebug.DPrint(Global.sprintf("{0} found MyLogicalDiagWinBase {1}   {2}   later we'll check if we're in it's grab-bar ",
                                                        indent, title, Dynamics.NamedPtr(ldb)), false, "FindTopMostViewStk",
                                                        "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 794);
                            break;
                        }

                        MyToolTip mtt = mb.Get_myToolTip(false);
                        if (mtt != null)
                        {
                            retVal = mtt;
                            if (!debug_this)
                                break;

                            MyDebug.DPrint(Global.sprintf("{0} found MyToolTip {1}   {2}   ",
                                                        indent, title, Dynamics.NamedPtr(mtt)), false, "FindTopMostViewStk",
                                                        "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 801);
                            break;
                        }

                        MyDiagWinBase dwa = mb.Get_myDiagWin(false);
                        if (dwa != null)
                        {
                            retVal = dwa;
                            if (!debug_this)
                                break;

                            MyDebug.DPrint(Global.sprintf("{0} found MyDiagWinBase {1}     later we'll check if we're in it's grab-bar ",
                                                        indent, title), false, "FindTopMostViewStk",
                                                        "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 809);
                            break;
                        }
                    }
                    else
                    {
                        if (debug_this)
                            MyDebug.DPrint(Global.sprintf("{0} check ChildList[{1}]  not found in {2}",
                                                indent, enu.currentIdx, Dynamics.NamedPtr(kid)), false, "FindTopMostViewStk",
                                                "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 813);
                    }
                }
            }
            else
            {
                if (APP.Debug_EqEditTouches)
                {
                    if (debug_this)
                        MyDebug.DPrint(Global.sprintf("{0} check ChildList for {1}      debug_this {2}",
                                                        indent, Dynamics.NamedPtr(this), debug_this), false, "FindTopMostViewStk",
                                                        "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 818);
                }
                MyPoint rel_pt_out = null;
                retVal = Is_InChild(indent, pt, ref rel_pt_out, false, doingFreeDraw, false, debug_this);
            }

            if (APP.Debug_EqEditTouches)
            {
                if (debug_this)
                    MyDebug.DPrint(Global.sprintf("{0} return {1}", indent, Dynamics.NamedPtr(retVal)), false, 
                                                "FindTopMostViewStk", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 822);
            }
            return retVal;
        }
        /// <summary>
        /// Shifted and plain touch-downs share one implementation.
        /// </summary>
        public void TouchShiftedDown_Event(string indent, MyPoint pt_raw)
        {
            TouchDown_Event(indent, pt_raw, true);
        }
        public void TouchDown_Event(string indent, MyPoint pt_raw)
        {
            TouchDown_Event(indent, pt_raw, false);
        }

        /// <summary>
        /// Starts a gesture: clears the live selection, stamps the time, converts the point, resets
        /// drag state, records which view the touch began in, stores the same point as Orig_Pt,
        /// Orig_Pt_raw and Orig_Global_Pt, prepares a touched logical dialog for moving and
        /// bringing to front, and finally hands the TouchDown event to APP's state machine. Every
        /// later drag helper measures from the values stored here.
        /// </summary>
        public void TouchDown_Event(string indent, MyPoint pt_raw, bool shifted)
        {
            // clears old selections if list not empty and shifted is false
            MyBase.LiveSelection_List.Clear();

            MyPoint pt;

            DateTime o = DateTime.UtcNow;
            // Ticks are 100 ns, so dividing by TicksPerMillisecond (10,000) gives milliseconds;
            // 25,000,000 ticks become 2,500 ms.
            Orig_Down_ms = o.Ticks / TimeSpan.TicksPerMillisecond;

            pt = myConvertToGlobal(indent, pt_raw);
            if (APP.Debug_EqEditTouches)
                MyDebug.DPrint(Global.sprintf("{0} ============================================= TouchDown_Event ==== {1} ================= pt_raw: {2} ======================================================================================", 
                                        indent, pt?.ToString(), pt_raw.ToString()), false, "TouchDown_Event",
                                        "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 840);
            // APP's drag state survives a new touch-down only while it awaits a target, is
            // dragging, or has the op menu open; otherwise it is cleared.
            if (!APP.DD__isState(APP.eDD__State.NeedTarget) 
                    && !APP.DD__isState(APP.eDD__State.Dragging) && !APP.DD__is_OPMenu_Open)
                APP.DD__Clear(indent);

            ClrActivePanning(indent);

            // touch-down storage of ViewStk
            if (this is MyDiagWinBase)       // if the ViewStk is not the UserSpace in APP, then this is if for the DR_PageViewStk  --or-- EditorKeyboardViewStk_RO/RW
            {
                if (APP.Debug_EqEditTouches)
                    MyDebug.DPrint(Global.sprintf("{0} this is MyDiagWinBase: {1}", indent, Dynamics.NamedPtr(this)),
                                                false, "TouchDown_Event", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 858);
                // A touch on a MyDiagWinBase records the stack itself and clears the logical
                // origin, so only one origin view is set.
                setOrig_ViewStk(indent, this as MyDiagWinBase);
                setOrig_LogicalViewStk(indent, null);
            }

            // touch-down storage
            else if (this == APP.UserSpace_VS)    // this means the physical view window
            {
                // On the user space the window under the point becomes the origin: a logical
                // dialog clears Orig_ViewStk, anything else is stored through an as-cast to
                // MyDiagWinBase, which gives null for a tooltip. If no window is hit, or this
                // stack is neither case, both origin views keep the values from the previous
                // gesture.
                object ctrlBrush = FindTopMostViewStk(indent, pt, false, false);
                if (ctrlBrush != null)
                {
                    if (ctrlBrush is MyLogicalDiagBase)
                    {
                        setOrig_LogicalViewStk(indent, ctrlBrush as MyLogicalDiagBase);
                        setOrig_ViewStk(indent, null);
                        // The point is scaled by the dialog's logical scale factor before it is
                        // stored as the origin, so every later delta is measured in that scaled
                        // space.
                        pt.ScaleBy(Orig_LogicalViewStk.myLogicalViewScaleFactor);
                    }
                    else
                    {
                        setOrig_ViewStk(indent, ctrlBrush as MyDiagWinBase);
                        setOrig_LogicalViewStk(indent, null);
                    }
                }
            }

            LastPan_lb = null;
            APP.setLastPanTouch_Pt(indent, new MyPoint(pt));

            // All three origin fields receive the same converted, possibly scaled point, not
            // pt_raw.
            setOrig_Pt(indent, pt);
            setOrig_Pt_raw(indent, pt);
            setOrig_Global_Pt(indent, pt); // we may not need this AND the previous pt, but it doesn't hurt

            Orig_Cell_w = 0;

            downOn_dragButton = null;
            DraggingTouch = false;

            if (Orig_LogicalViewStk != null)
            {
                MyScrollablePage page = Orig_LogicalViewStk.GetChild_myScrollablePage();
                // Saving the page's location gives doScrollPage a fixed start to add deltas to;
                // TouchUp_Event clears it again.
                if (page != null)
                    page.setmyOriginalLoc(indent, page.myLoc_Copy);   // load for moving in case we're moving a page

                setOrig_TopLeft(indent, Orig_LogicalViewStk.TopLeft);

                // When BringToFront_Logical reports true, the user space is dumped to the log and
                // a redraw of the page row is queued; page may be null here if the dialog has no
                // scrollable page.
                if (Orig_LogicalViewStk.BringToFront_Logical(indent))
                {
                    APP.Dump_UserSpace(indent, "TouchDown_Event", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 922);
                    APP.addToDo_RedrawRow(indent, page, "TouchDown_Event", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 924);
                }

                if (APP.Debug_EqEditTouches)
                    MyDebug.DPrint(Global.sprintf("{0} Check Orig_LogicalViewStk", indent), false, "TouchDown_Event",
                                                    "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 926);
            }
            else if (Orig_ViewStk != null)
            {
                // For a plain dialog window only the top-left is recorded; there is no page
                // location to save.
                setOrig_TopLeft(indent, Orig_ViewStk.TopLeft);
                if (APP.Debug_EqEditTouches)
                    MyDebug.DPrint(Global.sprintf("{0} Check Orig_ViewStk", indent), false, "TouchDown_Event", 
                                                    "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 931);
            }

            // reads and stores which row and node we are (potentially panning if another touch happens)
            APP.DD__ProcessState(indent, APP.eDD__Event.TouchDown, pt, out _, this, out _ ,0, false, shifted);
            if (APP.Debug_EqEditTouches)
                MyDebug.DPrint(Global.sprintf("{0} ============================================= TouchDown_Event ==== Done  ==================================================================================================", indent),
                            false, "TouchDown_Event", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 944);
        }
        #region AppleNav_ISSUE
        /// <summary>
        /// True only when the top-most base under the point has a button whose helpTip APP.isValid
        /// accepts; a miss or a button without a tip gives false.
        /// </summary>
        public bool isPtOverSomethingWithTT(string indent, MyPoint usePT)
        {
            bool retVal = false;

            MyPoint pt = myConvertToGlobal(indent, usePT);
            MyPoint rel_pt_out = null;
            MyBase topMostMyBase = FindTopMost_myBase(indent, pt, ref rel_pt_out, false);      // see if we are touching a button so we can highlight
            if (APP.Debug_EqEditTouches)
                MyDebug.DPrint(Global.sprintf("{0} topMostMyBase '{1}'", 
                                                indent, Dynamics.NamedPtr_rect(topMostMyBase)), false, "isPtOverSomethingWithTT",
                                                "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 956);

            MyButton bmb = topMostMyBase?.Get_myButton(false);
            // most cases...
            if (bmb != null && APP.isValid(bmb.helpTip))
                retVal = true;

            return retVal;
        }
        #endregion
        /// <summary>
        /// Forwards to the integer overload; pt must not be null.
        /// </summary>
        public MyPoint myConvertToGlobal(string indent, MyPoint pt, bool debug_this = false)
        {
            return myConvertToGlobal(indent, pt.X, pt.Y, debug_this);
        }
        /// <summary>
        /// Subtracts this stack's position from the point: a stack at (100,50) turns (130,80) into
        /// (30,30). The coordinates are ints taken by value, so pt_in keeps the incoming values for
        /// logging.
        /// </summary>
        public MyPoint myConvertToGlobal(string indent, int x, int y, bool debug_this = false)
        {
            MyPoint pt_in = new MyPoint(x, y);
            x -= this.myX; y -= this.myY;
            MyPoint rel_pt_out = new MyPoint(x, y);
            if (debug_this)
                MyDebug.DPrint(Global.sprintf("{0}{1} -->> return pt: {2}", indent, pt_in.ToString(), rel_pt_out.ToString()), false, 
                                                                            "myConvertToGlobal", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1066);
            return rel_pt_out;
        }


        /// <summary>
        /// Uses the Orig_Pt property so the virtual-mouse origin is honoured; pt is the other
        /// corner.
        /// </summary>
        public static MyRectangle getRectFromOrigPt(string indent, MyPoint pt, out bool moving_right, out bool moving_down)
        {
            // can't use the member variables - we need an input "pt"
            return getRectFromPts(indent, Orig_Pt, pt, out moving_right, out moving_down);
        }

        /// <summary>
        /// Overload that drops the direction flags.
        /// </summary>
        public static MyRectangle getRectFromPts(string indent, MyPoint pt1, MyPoint pt2)
        {
            return getRectFromPts(indent, pt1, pt2, out bool moving_right, out bool moving_down );
        }
        /// <summary>
        /// Builds the rectangle spanned by two points and reports the drag direction from pt1 to
        /// pt2; equal coordinates count as moving right or down. From (10,10) to (5,20),
        /// moving_right is false and moving_down true. If APP.isValid rejects either point, an
        /// empty MyRectangle comes back with both flags left true.
        /// </summary>
        public static MyRectangle getRectFromPts(string indent, MyPoint pt1, MyPoint pt2, out bool moving_right, out bool moving_down)
        {
            moving_right = true;
            moving_down = true;

            if (APP.isValid(pt2) && APP.isValid(pt1))
            {
                moving_right = (pt2.X >= pt1.X) ? true : false;
                moving_down = (pt2.Y >= pt1.Y) ? true : false;

                if (APP.Debug_EqEditTouches)
                    MyDebug.DPrint_whereFrom(Global.sprintf("{0} moving_right: {1}      moving_down: {2} ", indent, 
                                                                        moving_right, moving_down), false, "getRectFromPts", 
                                                                        "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1097);

                return MyRectangle.getRectFor2Pts(pt2, pt1);
            }

            return new MyRectangle();
        }

        /// <summary>
        /// Steps the editor zoom by one increment, up for any scaler above 0 and down for 0 or
        /// less, zooms the dialog around the raw point, then recalculates the graphs of the current
        /// active page.
        /// </summary>
        public void Pinched_Event(string indent, MyPoint pt_raw, float scaler)
        {
            MyPoint pt = myConvertToGlobal(indent, pt_raw);

            if (APP.Debug_EqEditTouches)
                MyDebug.DPrint(Global.sprintf("{0} ============================================= Pinched_Event ==== {1} ================= pt_raw: {2} ======================================================================================",
                            indent, pt?.ToString(), pt_raw.ToString()), false, "Pinched_Event",
                            "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1108);

            // pin-ch-ched
            if (scaler > 0.0)
            {
                MyForms.Form_Editor.currentZoomIncrements++;
            }
            else
            {
                MyForms.Form_Editor.currentZoomIncrements--;
            }
            // zoomDiagWin receives pt_raw; the converted point is only logged.
            MyForms.Form_Editor.zoomDiagWin(indent, this, pt_raw,
                                                    MyForms.Form_Editor.currentZoom);

            MyPageDiag page_diag = APP.CurrentActivePage.Get_myPageDiag();
            MyPage.reCalcGraphs(indent, page_diag._myPageList);

            if (APP.Debug_EqEditTouches)
                MyDebug.DPrint(Global.sprintf("{0} ============================================= Pinched_Event ==== Done =======================================================================================================",
                                    indent), false, "Pinched_Event", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1117);
        }

        public void PanningShifted_Event(string indent, MyPoint pt_raw, long createTime)
        {
            Panning_Event(indent, pt_raw, createTime, true);
        }
        public void Panning_Event(string indent, MyPoint pt_raw, long createTime)
        {
            Panning_Event(indent, pt_raw, createTime, false);
        }
        /// <summary>
        /// Converts the point and passes a Panning event, with the shift flag, to APP's state
        /// machine, then dumps the user space to the log. createTime only selects which log line is
        /// written: above 0 the line includes the time since detection.
        /// </summary>
        public void Panning_Event(string indent, MyPoint pt_raw, long createTime, bool shifted)
        {
            DateTime o = DateTime.UtcNow;
            long time_delta = o.Ticks / TimeSpan.TicksPerMillisecond - Orig_Down_ms;
            MyPoint pt = myConvertToGlobal(indent, pt_raw);

            long last_loop_time_ms = createTime;
            long current_time = MyClk.CurrentRunTime();

            if (last_loop_time_ms > 0)
            {
                if (APP.Debug_EqEditTouches)
                {
                    long time_ms;
                    MyDebug.DPrint(Global.sprintf("{0} ==== {1} ===== {2} ms since detected ========================== Panning_Event ================ pt_raw: {3} ======================================================================================",
                                                            indent, MyClk.calcDeltaTime_ticks(ref last_loop_time_ms, out time_ms), MyClk.calcDeltaTime_ms(createTime), pt_raw.ToString()),
                                                            false, "Panning_Event", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1139);
                }
            }
            else
            {
                if (APP.Debug_EqEditTouches)
                    MyDebug.DPrint(Global.sprintf("{0} ============================================= Panning_Event ================================================= pt_raw: {1} ======================================================================================",
                                                                         indent, pt_raw.ToString()), false, "Panning_Event", 
                                                                         "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1140);
            }

            // finds where we are - pushes a state onto the state machine
            APP.DD__ProcessState(indent, APP.eDD__Event.Panning, pt, out _, this, out _, 0, false, shifted);
            APP.Dump_UserSpace(indent, "Panning_Event", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1161);
        }

        /// <summary>
        /// Hover is handed to the state machine only while no mouse button is down, so moving
        /// during a drag never produces a hover event.
        /// </summary>
        public void Hover_Event(string indent, MyPoint pt_raw, int delta_ms, string _this_name)
        {
            if (APP.Debug_Hover)
                MyDebug.DPrint(Global.sprintf("{0} hover-test pt_raw: {1}  ", indent, pt_raw.ToString()), false, "Hover_Event",
                                                                "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1186);
            MyPoint pt = myConvertToGlobal(indent, pt_raw);


            if (APP.Debug_Hover)
                MyDebug.DPrint(Global.sprintf("{0} hover-test     pt: {1}  ", indent, pt.ToString()), false, "Hover_Event",
                                                                "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1188);

            if (APP.Debug_Hover)
                MyDebug.DPrint_Output(Global.sprintf("{0} ========== Hover_Event ==== {1} ==== {2}", indent, pt?.ToString(), _this_name), false, "Hover_Event",
                                        "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1196);

            // finds where we are - pushes a state onto the state machine
            if (!MyForms.isMouseDown)
            { 
                APP.DD__ProcessState(indent, APP.eDD__Event.Hover, pt, out _, this, out _, delta_ms);
            }

            if (APP.Debug_Hover)
                MyDebug.DPrint(Global.sprintf("{0} ============================================= Hover_Event ==== Done =======================================================================================================",
                                                        indent), false, "Hover_Event", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1211);
        }
        /// <summary>
        /// Right-button release: stores the point as the origin first, then copies the selected
        /// rows when APP.isValid(Selected_Row_List, 1) holds, or otherwise passes a TouchUpRightClk
        /// event to the state machine; either way the editor's op-menu button is set for a flash.
        /// </summary>
        public void TouchUpRight_Event(string indent, MyPoint pt_raw)
        {
            MyPoint pt = myConvertToGlobal(indent, pt_raw);
            /////////////////////////////////////
            if (APP.Debug_EqEditTouches)
                MyDebug.DPrint(Global.sprintf("{0} =============================================  {1} ================= pt_raw: {2} ======================================================================================",
                            indent, pt?.ToString(), pt_raw.ToString()), false, "TouchUpRight_Event",
                            "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1221);
            if (APP.Debug_EqEditTouches)
                MyDebug.DPrint(Global.sprintf("{0}{1}     {2} ============================================================================", indent, Dynamics.NamedPtr(this), pt.ToString()),
                    false, "TouchUpRight_Event", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1222);
            setOrig_Pt(indent, pt);
            setOrig_Pt_raw(indent, pt);

            APP.LB_Down_ForRepeat = null;
         
            if (APP.isValid(APP.Selected_Row_List, 1))      // more than one, copy them
                MyForms.Form_Editor.BT_Clk__copy(indent);

            else
            {
                APP.DD__ProcessState(indent, APP.eDD__Event.TouchUpRightClk, pt, out _, this, out _, 0);
            }

            APP.setButtonForFlash(indent, MyForms.Form_Editor._myOpMenuBut?.getMyVS());
            if (APP.Debug_EqEditTouches)
                MyDebug.DPrint(Global.sprintf("{0} ============================================= TouchUpRight_Event === Done ========================================================================================================",
                                            indent), false, "TouchUpRight_Event", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1238);
        }
        /// <summary>
        /// Ctrl release: the state machine gets a TouchUp with the Ctrl flag set before the origin
        /// is overwritten, so it still sees the previous origin while it handles the event.
        /// </summary>
        public void TouchCtrlUp_Event(string indent, MyPoint pt_raw)
        {
            MyPoint pt = myConvertToGlobal(indent, pt_raw);
            /////////////////////////////////////
            if (APP.Debug_EqEditTouches)
                MyDebug.DPrint(Global.sprintf("{0} =============================================  {1} ================= pt_raw: {2} ======================================================================================",
                            indent, pt?.ToString(), pt_raw.ToString()), false, "TouchCtrlUp_Event", 
                            "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1243);
            if (APP.Debug_EqEditTouches)
                MyDebug.DPrint(Global.sprintf("{0}{1}     {2} ============================================================================", indent, Dynamics.NamedPtr(this), pt.ToString()),
                                false, "TouchCtrlUp_Event", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1244);
            APP.LB_Down_ForRepeat = null;

            APP.DD__ProcessState(indent, APP.eDD__Event.TouchUp, pt, out _, this, out _, 0, true);
            setOrig_Pt(indent, pt);
            setOrig_Pt_raw(indent, pt);

            if (APP.Debug_EqEditTouches)
                MyDebug.DPrint(Global.sprintf("{0} ============================================= TouchUpRight_Event === Done ========================================================================================================",
                                            indent), false, "TouchCtrlUp_Event", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1252);
        }
        /// <summary>
        /// Shift release: same order as the Ctrl case, with the shift flag set instead of the Ctrl
        /// flag.
        /// </summary>
        public void TouchUpShifted_Event(string indent, MyPoint pt_raw)
        {
            MyPoint pt = myConvertToGlobal(indent, pt_raw);
            /////////////////////////////////////
            if (APP.Debug_EqEditTouches)
                MyDebug.DPrint(Global.sprintf("{0} =============================================  {1} ================= pt_raw: {2} ======================================================================================",
                            indent, pt?.ToString(), pt_raw.ToString()), false, "TouchUpShifted_Event",
                            "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1257);
            if (APP.Debug_EqEditTouches)
                MyDebug.DPrint(Global.sprintf("{0}{1}     {2} ============================================================================", indent, Dynamics.NamedPtr(this), pt.ToString()),
                                false, "TouchUpShifted_Event", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1258);
            APP.LB_Down_ForRepeat = null;

            APP.DD__ProcessState(indent, APP.eDD__Event.TouchUp, pt, out _, this, out _, 0, false, true);
            setOrig_Pt(indent, pt);
            setOrig_Pt_raw(indent, pt);

            if (APP.Debug_EqEditTouches)
                MyDebug.DPrint(Global.sprintf("{0} ============================================= TouchUpRight_Event === Done ========================================================================================================",
                                            indent), false, "TouchUpShifted_Event", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1266);
        }
        /// <summary>
        /// Ends a gesture: clears the mouse-move rectangle, pan and repeat state, resets the
        /// keyboard's pinch return, passes TouchUp to the state machine, drops the first
        /// shift-touched node unless Shift is still held, clears the saved page location, resets
        /// panning, stores the lift point as the origin, and queues a refresh of this stack. A
        /// release from touch also queues the key-highlight switch-off.
        /// </summary>
        public void TouchUp_Event(string indent, MyPoint pt_raw, bool fromTouch = false)
        {
            MyPoint pt = myConvertToGlobal(indent, pt_raw);

            /////////////////////////////////////
            if (APP.Debug_EqEditTouches)
                MyDebug.DPrint(Global.sprintf("{0} {1} ============================================= TouchUp_Event ==== {2} ================= pt_raw: {3} ======================================================================================",
                            indent, namedPtr, pt?.ToString(), pt_raw.ToString()), false, "TouchUp_Event", 
                            "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1279);
            MyForms.MyFormType topInst = MyForms.getTopInstance(indent);

            APP.setRect_MouseMove(indent, null);

            LastPan_lb = null;
            APP.LB_Down_ForRepeat = null;

            eKeyBehavior ret = eKeyBehavior.DoNothing;

            APP.CurrentKeyboard?.SetPinchScaleReturn(indent, 0.0f);     // zero flips a switch to always comsume

            // finds where we were - pushes a state onto the state machine
            MyPoint pt2 = new MyPoint(pt);
            APP.DD__ProcessState(indent, APP.eDD__Event.TouchUp, pt2, out _, this, out _ , 0);

            if (!APP.doShift)
                MyBase.firstShiftTouchNode = null;

            if (Orig_LogicalViewStk != null)
            {
                MyScrollablePage page = Orig_LogicalViewStk.GetChild_myScrollablePage();
                // Pairs with the save in TouchDown_Event so the next drag starts from the page's
                // location at that time.
                if (page != null)
                    page.setmyOriginalLoc(indent, null);   // clear for next move
            }

            APP.ProcessKeyBehaviorRet(indent, ret);

            ClrActivePanning(indent);		//clear it when we lift up
            setOrig_Pt(indent, pt);
            setOrig_Pt_raw(indent, pt);

            if (APP.Debug_EqEditTouches)
            {
                MyDebug.DPrint(Global.sprintf("{0} ============================================= TouchUp_Event ==== Done =======================================================================================================",
                                                indent), false, "TouchUp_Event", 
                                                "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1348);
            }

            // The refresh is queued through APP's to-do list rather than run here.
            APP.addMyToDo(indent, APP.eToDo.eRefreshMB, this, "TouchUp_Event", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1356);

            if (fromTouch)
                APP.addMyToDo(indent, APP.eToDo.eCurrentKeyHighlightOff, this, "TouchUp_Event", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1360);
        }

        /// <summary>
        /// Resizes the logical dialog window owning resizeBut. The dialog's rectangle is captured
        /// once and each call rebuilds the new rectangle from it plus the distance from
        /// Orig_Global_Pt, so repeated calls during one drag do not add up. A left-edge handle
        /// moves X by the delta and shrinks the width by it; other handles grow the width; height
        /// always grows by the vertical delta. Returns the dialog, or null when the button has
        /// none.
        /// </summary>
        public static MyLogicalDiagWinBase doResize(string indent, MyPoint pt, MyResizeButton resizeBut, bool noRecalc = false)
        {
            MyPoint draggedPt = pt;

            // Example: origin (300,200) and current point (250,220) give a delta of (-50,20).
            MyPoint deltaPt = draggedPt - Orig_Global_Pt;

            MyLogicalDiagWinBase page = resizeBut?.Get_myLogDiagWin(false);
            if (page != null)
            {
                // Captured only while the saved rectangle is invalid, so the start size stays
                // fixed for the whole drag.
                if (!APP.isValid(page.myOriginalRect))
                    page.setmyOriginalRect(indent, page.myRect_RO);
                MyRectangle newRect = new MyRectangle(page.myOriginalRect);

                if (resizeBut.Get_myResizeBar(false).isLeftResize(resizeBut))
                {
                    // Left handle with delta X -50 on a rectangle at X 100, width 400: width
                    // becomes 450 and X becomes 50, keeping the right edge at 500.
                    newRect.Width -= deltaPt.X;
                    newRect.X += deltaPt.X;
                }
                else
                    newRect.Width += deltaPt.X;
                newRect.Height += deltaPt.Y;

                MyPoint newTopLeftPt = newRect.TopLeft;

                // Only the position is clamped at 0; the width computed above is kept.
                if (newTopLeftPt.X < 0)
                    newTopLeftPt.X = 0;

                if (newTopLeftPt.Y < 0)
                    newTopLeftPt.Y = 0;

                // myMove applies the new size and position; noRecalc is passed as its noRefresh
                // flag.
                resizeBut?.Get_myLogDiagWin(false)?.myMove(indent, newTopLeftPt, newRect.ToSize(), noRecalc);

                MyDebug.DoAssert(Orig_ViewStk == null, "here------------", "doResize",
                                            "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1485);
                // Orig_Pt is updated, but the delta above reads Orig_Global_Pt, which is left
                // alone.
                setOrig_Pt(indent, pt);

                // reset for next move
                setOrig_Pt_raw(indent, pt);
            }
            else
            {
                if (APP.Debug_EqEditTouches)
                    MyDebug.DPrint(Global.sprintf("{0}Resizing:     PAGE IS NULL, CAN'T HAPPEN ", indent), false, "doResize",
                                                            "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1492);
            }

            return page;
        }
        /// <summary>
        /// Changes a drawing's height by the vertical distance from Orig_Pt, then makes the current
        /// point the new Orig_Pt, so each call adds only the movement since the previous call. With
        /// Orig_Pt.Y at 100 and a point at Y 130 the height grows by 30; a following point at 140
        /// adds 10 more. Layout and a redraw only happen when fromTouchUp is true; a null drawing
        /// does nothing.
        /// </summary>
        public static void doDrawingResize(string indent, MyPoint pt, MyDrawing drawing, bool fromTouchUp = true)
        {
            if (drawing == null)
            {
                if (APP.Debug_EqEditTouches)
                    MyDebug.DPrint(Global.sprintf("{0}Drawing is null, do nothing", indent), false, "doDrawingResize", 
                                                                                        "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1501);
                return;
            }

            MyPoint draggedPt = pt;

            if (APP.Debug_EqEditTouches)
                MyDebug.DPrint(Global.sprintf("{0}DrawingResize:                Orig_Pt: {1}        {2}",
                                            indent, Orig_Pt.ToString(), Dynamics.NamedPtr(drawing)), false, "doDrawingResize", 
                                            "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1507);
            if (APP.Debug_EqEditTouches)
                MyDebug.DPrint(Global.sprintf("{0}DrawingResize:              panned pt: {1}        {2}",
                                            indent, draggedPt.ToString(), Dynamics.NamedPtr(drawing)), false, "doDrawingResize",
                                            "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1510);
            MyPoint deltaPt = draggedPt - Orig_Pt;

            drawing.myRect.Height += deltaPt.Y;
            drawing.Set_fixed_Height(indent, 0);

            if (fromTouchUp)
            {
                drawing.Get_myView_Stk(false).CalcSizeLayout(indent, eDebug.Turn_Off, false, false, false, false, false, "doDrawingResize",
                                                "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1522);

                if (APP.Debug_EqEditTouches)
                    MyDebug.DPrint(Global.sprintf("{0}DrawingResize:      delta {1}         {2}",
                                                indent, deltaPt.ToString(), Dynamics.NamedPtr_rect(drawing)), false, "doDrawingResize",
                                                "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1523);

                APP.addToDo_RedrawRow(indent, drawing, "doDrawingResize", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1525);
            }
            setOrig_Pt(indent, pt);

            // reset for next move
            setOrig_Pt_raw(indent, pt);
        }

        /// <summary>
        /// Grows a drawing so its shapes have two grid blocks of room, remembering the old height
        /// for doDrawingAutoResize_pop. A block is getGridsPerHash times grid_Spacing; with shapes
        /// reaching 300 and a block of 40 the target is 380, so a 350 high drawing becomes 380 with
        /// prev_h 350, while a 400 high drawing is left alone and prev_h is not written. A redraw
        /// is queued either way.
        /// </summary>
        public static void doDrawingAutoResize_push(string indent, MyDrawing drawing)
        {
            // for drawings, this is from the Form_Editor Menu
            if (drawing != null)
            {
                int drawingSize_H = drawing.myH;
                int minSize = drawing.getShapes_max_H(indent);
                int grid_size = MyDrawing.getGridsPerHash * drawing.grid_Spacing;

                int newSize_H = minSize + 2 * grid_size;
                if (drawingSize_H < newSize_H)
                {
                    drawing.prev_h = drawingSize_H;

                    int minSize_floored = newSize_H;

                    drawing.myRect.Height = minSize_floored;
                    drawing.Set_fixed_Height(indent, 0);

                    drawing.Get_myView_Stk(false).CalcSizeLayout(indent, eDebug.Turn_Off, false, false, false, false, false, "doDrawingAutoResize_push",
                                                    "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1547);
                }

                APP.addToDo_RedrawRow(indent, drawing, "doDrawingAutoResize_push", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1550);
            }
        }
        /// <summary>
        /// Undoes doDrawingAutoResize_push: a positive prev_h is restored as the height and laid
        /// out, and prev_h is zeroed in every case, so a second pop restores nothing.
        /// </summary>
        public static void doDrawingAutoResize_pop(string indent, MyDrawing drawing)
        {
            if (drawing != null)
            {
                int prev_h = drawing.prev_h;

                if (prev_h > 0)
                {
                    drawing.myRect.Height = prev_h;
                    drawing.Set_fixed_Height(indent, 0);

                    drawing.Get_myView_Stk(false).CalcSizeLayout(indent, eDebug.Turn_Off, false, false, false, false, false, "doDrawingAutoResize_pop",
                                                "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1563);
                }

                APP.addToDo_RedrawRow(indent, drawing, "doDrawingAutoResize_pop", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1566);
                drawing.prev_h = 0;
            }
        }

        /// <summary>
        /// Fits a drawing to its shapes. The drawing becomes the selected drawing and, when
        /// APP.isValid(drawing.Selected_Shapes, 1) holds after getShapes_all, the shapes are moved
        /// up so the top-most sits two grid spacings below the top edge. The height then becomes
        /// the shapes' maximum extent, or only grows to it when larger_only is set. Selection is
        /// cleared, shape-cursor drawing is turned back on, and layout and a redraw follow.
        /// </summary>
        public static void doDrawingAutoResize(string indent, MyDrawing drawing, bool larger_only = false)
        {
            bool debug_this = false;
            // for drawings, this is from the Form_Editor Menu
            if (drawing == null)
            {
                if (debug_this)
                    MyDebug.DPrint(Global.sprintf("{0}Drawing is null, do nothing", indent), false, "doDrawingAutoResize", 
                                                                "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1575);
                return;
            }

            if (APP.Debug_EqEditTouches)
                MyDebug.DPrint(Global.sprintf("{0}doDrawingAutoResize:   {1}", indent, Dynamics.NamedPtr(drawing)), false,
                                                                    "doDrawingAutoResize", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1580);

            MyView_Stk.MyRefreshTask task = null;

            APP.setSelected_Drawing(indent, drawing, false, "doDrawingAutoResize", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1582);

            // Shift amount: with the highest shape at Y 70 and grid spacing 10, 70 - 20 = 50, and
            // the pan point below becomes (0,-50).
            int adjust_x_to = drawing.getShapes_min_Y(indent);
            adjust_x_to -= (drawing.grid_Spacing * 2);      // get into some whitespace

            // Shape-cursor drawing is suppressed from here until the selection is cleared below.
            APP.skipShapeCursorDrawing = true;
            drawing.getShapes_all(indent);

            if (debug_this)
                MyDebug.DPrint(Global.sprintf("{0}_min_loc_y:   {1}", indent, adjust_x_to), false, 
                                            "doDrawingAutoResize", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1591);
            APP.setLastPanTouch_Pt(indent, new MyPoint(0, -adjust_x_to));

            // Orig_Pt is zeroed so the shape move measures the pan point from the origin.
            setOrig_Pt(indent, new MyPoint());              // clear this out, since it will be used
            setOrig_Pt_raw(indent, new MyPoint());

            int max_y;

            // must pad Orig_Pt by the amount that all the shapes are over the top edge
            if (APP.isValid(drawing.Selected_Shapes, 1))       // more than one, copy them
            {
                MyPoint movePt = new MyPoint(APP.LastPanTouch_Pt);  // we'll move by the amount
                // HandleShapeMove moves the selected shapes by APP.LastPanTouch_Pt, the (0,-shift)
                // point set above.
                MyDrawnShape.HandleShapeMove(indent, movePt, drawing, false, null);
            }


            max_y = drawing.getShapes_max_H(indent);

            // With larger_only a drawing already taller than its shapes keeps its height; without
            // it the height is set to the shapes' extent, shrinking or growing.
            if (larger_only == true)
            {
                if (drawing.myRect.H < max_y)
                {
                    drawing.myRect.Height = max_y;
                    drawing.Set_fixed_Height(indent, 0);
                }
            }
            else
            { 
                drawing.myRect.Height = max_y;
                drawing.Set_fixed_Height(indent, 0);
            }

            drawing.Sel_DrawnShapes__Clr(indent);
            APP.skipShapeCursorDrawing = false;

            drawing.Get_myView_Stk(false).CalcSizeLayout(indent, eDebug.Turn_Off, false, false, false, false, false, "doDrawingAutoResize",
                                                "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1618);
            APP.addToDo_RedrawRow(indent, drawing, "doDrawingAutoResize", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1620);
        }

        /// <summary>
        /// Sets a drawing's height to its shapes' extent, but only when it is at least 1000 high; a
        /// 1200 high drawing whose shapes reach 640 becomes 640, while a 900 high drawing is left
        /// alone.
        /// </summary>
        public static void doDrawingMax_H_Resize(string indent, MyDrawing drawing)
        {
            bool debug_this = false;
            // for drawings, this is from the Form_Editor Menu
            if (drawing == null)
            {
                if (debug_this)
                    MyDebug.DPrint(Global.sprintf("{0}Drawing is null, do nothing", indent), false, "doDrawingMax_H_Resize",
                                                                "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1628);
                return;
            }

            if (drawing.myRect.Height < 1000)
            {
                if (debug_this)
                    MyDebug.DPrint(Global.sprintf("{0}Dawing is not too big, do nothing", indent), false, "doDrawingMax_H_Resize",
                                                                "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1633);
                return;
            }

            if (APP.Debug_EqEditTouches)
                MyDebug.DPrint(Global.sprintf("{0}doDrawingAutoResize:   {1}", indent, Dynamics.NamedPtr(drawing)), false,
                                                                "doDrawingMax_H_Resize", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1639);

            int max_shape_y = drawing.getShapes_max_H(indent);

            drawing.myRect.Height = max_shape_y;
            drawing.Set_fixed_Height(indent, 0);

            APP.skipShapeCursorDrawing = false;

            drawing.Get_myView_Stk(false).CalcSizeLayout(indent, eDebug.Turn_Off, false, false, false, false, false, "doDrawingMax_H_Resize",
                                                "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1651);
            APP.addToDo_RedrawRow(indent, drawing, "doDrawingMax_H_Resize", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1653);
        }
        /// <summary>
        /// Moves a logical dialog by the distance from Orig_Global_Pt, added to its saved original
        /// location, which is captured once if not yet valid. With an original location (40,60),
        /// Orig_Global_Pt (200,200) and a current point (230,190), the delta is (30,-10) and the
        /// new top-left (70,50). The move itself goes through APP.Page_MyMove.
        /// </summary>
        public static void doDragPage(string indent, MyPoint pt, MyLogicalDiagBase logical_ViewStk)
        {
            MyPoint draggedPt = pt;

            if (APP.Debug_EqEditTouches)
                MyDebug.DPrint(Global.sprintf("{0} {1}  Grab Bar:           physical pt: {2}", indent, Dynamics.NamedPtr(logical_ViewStk), pt.ToString()),
                                false, "doDragPage", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1664);
            if (APP.Debug_EqEditTouches)
                MyDebug.DPrint(Global.sprintf("{0} {1}  Grab Bar:             panned pt: {2}", indent, Dynamics.NamedPtr(logical_ViewStk), draggedPt.ToString()),
                                false, "doDragPage", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1665);

            // Measured from the touch-down origin, so every call during a drag gives the full
            // offset, not a step.
            MyPoint deltaPt = draggedPt - Orig_Global_Pt;

            if (APP.Debug_EqEditTouches)
                MyDebug.DPrint(Global.sprintf("{0} {1}  Grab Bar:       originalTopLeft: {2}", indent, Dynamics.NamedPtr(logical_ViewStk),
                                                logical_ViewStk.myOriginalLoc?.ToString()), false, "doDragPage", 
                                                "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1675);
            if (APP.Debug_EqEditTouches)
                MyDebug.DPrint(Global.sprintf("{0} {1}  Grab Bar:              delta pt: {2}", indent, Dynamics.NamedPtr(logical_ViewStk), 
                                                deltaPt.ToString()), false, "doDragPage", 
                                                "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1677);
            if (!APP.isValid(logical_ViewStk.myOriginalLoc))
                logical_ViewStk.setmyOriginalLoc(indent, logical_ViewStk.myLoc_Copy);    // since APP can prevent the copy right now

            MyPoint newTopLeftPt = logical_ViewStk.myOriginalLoc + deltaPt;

            if (APP.Debug_EqEditTouches)
                MyDebug.DPrint(Global.sprintf("{0} {1}  Grab Bar:           new topLeft: {2}", indent, Dynamics.NamedPtr(logical_ViewStk), 
                                                newTopLeftPt.ToString()), false, "doDragPage", 
                                                "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1682);
            if (logical_ViewStk != null)
                APP.Page_MyMove(indent, logical_ViewStk, newTopLeftPt);
        }
        /// <summary>
        /// Moves a cell inside the selected drawing by snapping its original location plus the drag
        /// delta to drawing grid coordinates and setting the cell's grid X and Y; nothing happens
        /// when no drawing is selected. Layout of the drawing's view stack and a row redraw follow.
        /// </summary>
        public static void doMoveCell(string indent, MyPoint pt, MyCell cellToMove)
        {
            if (APP.Selected_Drawing != null)
            {
                MyPoint draggedPt = pt;

                MyPoint deltaPt = draggedPt - Orig_Global_Pt;

                // since APP can prevent the copy right now
                if (!APP.isValid(cellToMove.myOriginalLoc))
                    cellToMove.setmyOriginalLoc(indent, cellToMove.myLoc_Copy);

                MyPoint newTopLeftPt = cellToMove.myOriginalLoc + deltaPt;

                if (APP.Debug_EqEditTouches)
                    MyDebug.DPrint(Global.sprintf("{0} {1}  Cell:           physical pt: {2}", indent, Dynamics.NamedPtr(cellToMove),
                                                    pt.ToString()), false, "doMoveCell", 
                                                    "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1709);
                if (APP.Debug_EqEditTouches)
                    MyDebug.DPrint(Global.sprintf("{0} {1}  Cell:             panned pt: {2}", indent, Dynamics.NamedPtr(cellToMove),
                                                    draggedPt.ToString()), false, "doMoveCell", 
                                                    "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1710);
                if (APP.Debug_EqEditTouches)
                    MyDebug.DPrint(Global.sprintf("{0} {1}  Cell:          Orig_TopLeft: {2}", indent, Dynamics.NamedPtr(cellToMove),
                                                    Orig_TopLeft.ToString()), false, "doMoveCell", 
                                                    "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1711);
                if (APP.Debug_EqEditTouches)
                    MyDebug.DPrint(Global.sprintf("{0} {1}  Cell:              delta pt: {2}", indent, Dynamics.NamedPtr(cellToMove),
                                                    deltaPt.ToString()), false, "doMoveCell", 
                                                    "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1712);
                if (APP.Debug_EqEditTouches)
                    MyDebug.DPrint(Global.sprintf("{0} {1}  Cell:           new topLeft: {2}", indent, Dynamics.NamedPtr(cellToMove),
                                                    newTopLeftPt.ToString()), false, "doMoveCell", 
                                                    "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1713);

                if (!APP.isValid(cellToMove.myOriginalLoc))
                    cellToMove.setmyOriginalLoc(indent, cellToMove.myLoc_Copy);
                MyPoint drawing_pt = cellToMove.myOriginalLoc + deltaPt;
                // Position is kept in grid units: getGridFromPt converts the pixel point and the
                // cell stores only the grid indices.
                APP.Selected_Drawing.getGridFromPt(drawing_pt, out int drawing_g_x, out int drawing_g_y);
                cellToMove.setGrid_X(drawing_g_x);
                cellToMove.setGrid_Y(drawing_g_y);

                APP.Selected_Drawing.Get_myView_Stk(false).CalcSizeLayout(indent, eDebug.Turn_Off, false, false, false, false, false, "doMoveCell",
                                                "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1728);
                APP.addToDo_RedrawRow(indent, APP.Selected_Drawing, "doMoveCell", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1731);
            }
        }

        /// <summary>
        /// Floors a scroll offset at minus the first child's height plus 100. A first child 900
        /// high gives a floor of -800, so -1000 becomes -800 and -300 is kept. A first child under
        /// 100 high makes the floor positive, 40 for a 60 high child, and the result is then at
        /// least 40.
        /// </summary>
        public static int limitScrollUp(int new_y, MyScrollablePage page)
        {
            int limit_yScroll = new_y;
            int _20_from_top = (page.ChildFirst().myH - 100);
            limit_yScroll = Math.Max(new_y, -_20_from_top);
            return limit_yScroll;
        }

        /// <summary>
        /// Scrolls a logical dialog's page by the distance from Orig_Global_Pt, added to the page's
        /// saved original location, which is captured once if not yet valid. Unless panning, the
        /// delta is restricted to one axis. X is kept at or below 0, and Y at or below 0 and at or
        /// above the limitScrollUp floor. Returns the delta used, or a new MyPoint when there is no
        /// dialog or page.
        /// </summary>
        public static MyPoint doScrollPage(string indent, MyPoint pt, MyLogicalDiagBase logical_ViewStk, bool isVert, bool isPan)
        {
            MyPoint delta_pt = new MyPoint();
            if (logical_ViewStk != null)
            {
                MyScrollablePage page = logical_ViewStk.GetChild_myScrollablePage();

                if (page != null)
                {
                    MyPoint draggedPt = pt;
                    delta_pt = draggedPt - Orig_Global_Pt;

                    if (!isPan)
                    {
                        if (isVert)
                            delta_pt = new MyPoint(0, delta_pt.Y);
                        else
                            delta_pt = new MyPoint(delta_pt.X, 0);
                    }

                    if (!APP.isValid(page.myOriginalLoc))
                        page.setmyOriginalLoc(indent, page.myLoc_Copy);

                    // Example: original location (0,-200) with a pan delta (15,-50) gives X =
                    // min(0,15) = 0 and Y = -250 before the floor is applied.
                    page.myLoc_X = Math.Min(0, page.myOriginalLoc.X + delta_pt.X);

                    int y_if_scrolled_down = Math.Min(0, page.myOriginalLoc.Y + delta_pt.Y);
                    page.myLoc_Y = limitScrollUp(y_if_scrolled_down, page);

                    APP.RefreshMe(indent, page);
                }
            }

            return delta_pt;
        }
        public static void doScrollPage_pan(string indent, MyPoint pt, MyLogicalDiagBase logical_ViewStk)
        {
            doScrollPage(indent, pt, logical_ViewStk, false, true);
        }
        /// <summary>
        /// Zeroes Y before the call, so the computed delta's Y is minus Orig_Global_Pt.Y, which the
        /// horizontal restriction then discards.
        /// </summary>
        public static MyPoint doScrollPage_horz(string indent, MyPoint pt, MyLogicalDiagBase logical_ViewStk)
        {
            return doScrollPage(indent, new MyPoint(pt.X, 0), logical_ViewStk, false, false);
        }
        /// <summary>
        /// The vertical form zeroes X; the vertical restriction then discards the delta's X.
        /// </summary>
        public static MyPoint doScrollPage_vert(string indent, MyPoint pt, MyLogicalDiagBase logical_ViewStk)
        {
            return doScrollPage(indent, new MyPoint(0, pt.Y), logical_ViewStk, true, false);
        }
        /// <summary>
        /// The integer overloads scroll relative to the page's current location, step by step,
        /// rather than from the touch-down origin.
        /// </summary>
        public static MyPoint doScrollPage_horz(string indent, int delta_X, MyLogicalDiagBase logical_ViewStk)
        {
            return doScrollPage(indent, delta_X, 0, logical_ViewStk, false, true);
        }
        public static MyPoint doScrollPage_vert(string indent, int delta_Y, MyLogicalDiagBase logical_ViewStk)
        {
            return doScrollPage(indent, 0, delta_Y, logical_ViewStk, true, false);
        }
        /// <summary>
        /// Adds the step to the current location with the same clamps as the point form. With
        /// debug_page_scroll false the horizontal branch changes only X and the vertical branch
        /// only Y, after a local auto-save when isCheckNeedAutoSave is set. The returned point is
        /// the requested step, even when clamping scrolled less.
        /// </summary>
        private static MyPoint doScrollPage(string indent, int delta_X, int delta_Y, MyLogicalDiagBase logical_ViewStk, bool isVert, bool isCheckNeedAutoSave)
        {
            bool debug_page_scroll = false;

            MyPoint ret_pt = new MyPoint(delta_X, delta_Y);
            if (logical_ViewStk != null)
            {
                MyScrollablePage page = logical_ViewStk.GetChild_myScrollablePage();

                if (page != null)
                {
                    // this is for arrow-scrolling
                    if (debug_page_scroll)
                    {
                        // Reached only when debug_page_scroll is true; it moves X and Y together.
                        page.myLoc_X = Math.Min(0, page.myLoc_X + delta_X);

                        int y_if_scrolled_down = Math.Min(0, page.myLoc_Y + delta_Y);
                        page.myLoc_Y = limitScrollUp(y_if_scrolled_down, page);
                    }
                    else
                    {
                        //this is only for horz scrolling
                        if (!isVert)
                        {
                            // Horizontal step: adding 10 to an X of -5 gives min(0,5) = 0, so the
                            // page cannot scroll past its left edge.
                            page.myLoc_X = Math.Min(0, page.myLoc_X + delta_X);
                        }
                        // this is for mouse Wheel
                        else
                        {
                            // before we actually scroll, backup to see if changes were made
                            if (isCheckNeedAutoSave)
                                APP.DoAutoSave_Local(indent, null, "doScrollPage", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1820);

                            // Example: current Y -780 and a wheel step -40 give -820, which a
                            // first child 900 high floors back to -800.
                            int y_if_scrolled_down = Math.Min(0, page.myLoc_Y + delta_Y);
                            page.myLoc_Y = limitScrollUp(y_if_scrolled_down, page);
                        }
                    }
                    APP.RefreshMe(indent, page);
                }
            }
            return ret_pt;
        }

        /// <summary>
        /// Scrolls the page vertically by delta_Y, kept at or below 0 but without the limitScrollUp
        /// floor, and rebuilds the row selection from the visible rows. Going up, rows from the
        /// first visible row through start_or_end_row are selected; going down, rows from
        /// start_or_end_row through the last visible row. Returns (0, delta_Y) regardless of
        /// clamping.
        /// </summary>
        public static MyPoint doScrollPage_SelectRect(string indent, int delta_Y, MyBase start_or_end_row, MyLogicalDiagBase logical_ViewStk, bool doing_up)
        {

            MyPoint ret_pt = new MyPoint(0, delta_Y);
            if (logical_ViewStk != null)
            {
                MyScrollablePage page = logical_ViewStk.GetChild_myScrollablePage();

                if (page != null)
                {
                    page.myLoc_Y = Math.Min(0, page.myLoc_Y + delta_Y);
                    MyDebug.DPrint(Global.sprintf("{0} {1}  Scrolling:              new page loc: {2}       delta_X:Y  {3}:{4}",
                                                    indent, Dynamics.NamedPtr(page), page.myLoc_Copy.ToString(), 0, delta_Y), false,
                                                    "doScrollPage_SelectRect", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1844);
                    MyDebug.DPrint(Global.sprintf("{0} start_or_end_row: '{1}'", indent, start_or_end_row?.namedPtr), 
                                                    false, "doScrollPage_SelectRect", 
                                                    "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1847);

                    MyPage current_page = page.GetChild_myPage();
                    if (current_page != null)
                    {
                        bool found_starting_row = false;

                        // The row selection is rebuilt from scratch on every call.
                        APP.Selected_Row_List__Clr(indent);

                        if (doing_up)
                        {
                            MyBase first_visible_row = current_page.getFirstVisibleRow(indent, out MyLinkedList<MyBase> viz_lst);
                            APP.DumpList(indent, viz_lst);
                            // If start_or_end_row is not in the visible list, the upward walk
                            // selects every row from the first visible one to the end of the list.
                            foreach (var row in viz_lst)
                            {
                                if (row == first_visible_row)
                                    found_starting_row = true;
                                if (found_starting_row)
                                    APP.Selected_Row_List__Add(indent, row);
                                if (row == start_or_end_row)
                                    break;
                            }
                        }
                        else
                        {
                            MyBase last_visible_row = current_page.getLastVisibleRow(indent, out MyLinkedList<MyBase> viz_lst);
                            // Going down, nothing is selected until start_or_end_row is met, so a
                            // start row that is not visible leaves the selection empty.
                            foreach (var row in viz_lst)
                            {
                                if (row == start_or_end_row)
                                    found_starting_row = true;
                                if (found_starting_row)
                                    APP.Selected_Row_List__Add(indent, row);
                                if (row == last_visible_row)
                                    break;
                            }
                        }
                        MyDebug.DPrint(Global.sprintf("{0} {1}  Scrolling:              new page loc: {2}       delta_X:Y  {3}:{4}",
                                                        indent, Dynamics.NamedPtr(page), page.myLoc_Copy.ToString(), 0, delta_Y),
                                                        false, "doScrollPage_SelectRect", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1880);
                    }
                    APP.RefreshMe(indent, page);
                }
            }
            return ret_pt;
        }

        /// <summary>
        /// Toggles selection of one node or cell on a page that already has selections, returning
        /// true when it acted. Null input, a base inside a note field, a base with no page, or a
        /// page with no selections give false. A node is flipped, and a node that just became
        /// selected asks its parent stack to check whether the whole function is selected; a cell
        /// whose checkSelections returns 0 has its whole subtree cleared.
        /// </summary>
        public static bool handleToggleSelection(string indent, MyBase lb, bool debug_this = true)
        {
            debug_this = true;
            bool retVal = false;

            if (lb == null)
            {
                if (debug_this)
                    MyDebug.DPrint(Global.sprintf("{0} lb is null", indent),
                                false, "handleToggleSelection", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1954);
                return retVal;
            }

            if (lb.Get_NoteField(false) != null)
            {
                if (debug_this)
                    MyDebug.DPrint(Global.sprintf("{0} node is in RowNote", indent),
                                    false, "handleToggleSelection", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1959);
                return retVal;
            }

            if (debug_this)
                MyDebug.DPrint(Global.sprintf("{0}{1} ", indent, lb.namedPtr), false, "handleToggleSelection", 
                                            "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1962);

            lb.Get_Parents(indent, out MyPage page, out MySection section, out MyEqRow eqRow);

            if (page != null)
            {
                MyLinkedList<MyLinkedList<MyBase>> selection_lists = new MyLinkedList<MyLinkedList<MyBase>>("");
                MyLinkedList<MyBase> oldList = null;
                page.getSelections(indent, selection_lists, ref oldList, true, false);

                // only clear existing "selections" and start a new list if we can find a selection
                if (APP.isValid(selection_lists))
                {
                    // The equation row's selection flags are cleared first, before the node or
                    // cell is handled.
                    if (eqRow != null)
                        page.ForceClrIsSelected_recur(indent, eqRow);

                    if (lb is MyNode)
                    {
                        if (debug_this)
                            MyDebug.DPrint(Global.sprintf("{0} doing selections on page, check unselected nodes in {1}",
                                                                        indent, lb.namedPtr), false, "handleToggleSelection", 
                                                                        "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 1982);

                        bool was_selected = lb.isSelected;

                        lb.toggleIsSelected();

                        // Checked only on an unselected-to-selected change; deselecting never
                        // triggers the whole-function check.
                        if (lb.isSelected && (was_selected == false))
                            (lb._myParent as MyStack).checkIfWholeFunc_Selected(indent);

                        retVal = true;
                    }

                    else if (lb is MyCell)
                    {
                        MyCell cell = lb as MyCell;
                        if (cell != null)
                        {
                            if (debug_this)
                                MyDebug.DPrint(Global.sprintf("{0} doing selections on page, check unselected nodes in {1}",
                                                                        indent, cell.namedPtr), false, "handleToggleSelection", 
                                                                        "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 2015);

                            int x_selected = 0;
                            int x_unselected = 0;

                            cell.DumpAll(indent, 0, true, "handleToggleSelection", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 2020);
                            // checkSelections fills the selected and unselected counters; only a
                            // result of 0 clears the cell, and true is returned for any cell
                            // either way.
                            int state = cell.checkSelections(indent, ref x_selected, ref x_unselected);

                            // unselect the whole cell
                            if (state == 0)
                            {
                                if (debug_this)
                                    MyDebug.DPrint(Global.sprintf("{0} {1} unselect nodes in {2}",
                                        indent, state, cell.namedPtr), false, "handleToggleSelection", 
                                        "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 2030);

                                cell.ForceClrIsSelected_recur(indent, null);
                            }

                            retVal = true;
                        }
                    }
                }
            }
            return retVal;
        }
        /// <summary>
        /// Applies a mouse-move rectangle selection on a logical dialog; a null rectangle or dialog
        /// gives false. In a drawing, an active bracket, line, ellipse, rectangle or note-leader
        /// mode shows a message and escapes; otherwise the page selection is cleared apart from the
        /// current row or comment, the drawing becomes selected, and during active panning nodes in
        /// the rectangle are selected. Elsewhere, while panning or from a touch, nodes in the
        /// rectangle are selected. True comes back only when panning is neither done nor active
        /// and, outside drawings, the call is not from a touch.
        /// </summary>
        public static bool handleSelection(string indent, MyBase lb, MyPage page, MyEqRow eqRow, MyEqRowCmt eqRowCmt, MyComment eqCmt, 
                            MyCell Cell, MyLogicalDiagBase logical_ViewStk, MyRectangle _Rect_MouseMove, bool fromTouch, 
                            bool shifted, bool fromPanning, bool debug_this)
        {
            if (debug_this)
                MyDebug.DPrint_whereFrom(Global.sprintf("{0} {1}", indent, lb?.namedPtr), false, "handleSelection",
                                            "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 2069);
            bool retVal = false;

            if (_Rect_MouseMove == null)
            {
                if (debug_this && APP.Debug_EqEditTouches)
                    MyDebug.DPrint(Global.sprintf("{0} lb is null", indent), false, "handleSelection",
                                                "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 2075);
                return retVal;
            }

            if (logical_ViewStk == null)
            {
                if (debug_this && APP.Debug_EqEditTouches)
                    MyDebug.DPrint(Global.sprintf("{0} logical_ViewStk is null", indent), false, "handleSelection",
                                                "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 2080);
                return retVal;
            }

            if (debug_this && APP.Debug_EqEditTouches)
                MyDebug.DPrint(Global.sprintf("{0} {1} shifted: {2}    _Rect_MouseMove: {3}", 
                                            indent, Dynamics.NamedPtr(logical_ViewStk), shifted, _Rect_MouseMove.ToString()), false, 
                                            "handleSelection", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 2091);

            if (debug_this && APP.Debug_EqEditTouches)
                MyDebug.DPrint(Global.sprintf("{0} have LastPan_lb {1}", indent, Dynamics.NamedPtr(LastPan_lb)), false, 
                                                                "handleSelection", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 2104);
            if (lb != null && lb.Get_myDrawing(false) != null)
            {
                if (APP.doBrackTop || APP.doBrackBot || APP.doLineBot || APP.doEllipse || APP.doRectangle || APP.doNoteLeader)
                {
                    APP.SendMsgBox_OK(indent,
                                        "Only line Note Shapes work in a Drawing",
                                        "Please use a Drawing Rectangle or Ellipse",
                                        "and connect it to a line to an equation");
                    APP.addMyToDo(indent, APP.eToDo.eButton_Escape);
                    return false;
                }

                object selection = null;
                // The kept selection is the equation row if given, else the row comment, else the
                // comment.
                if (eqRow != null)
                    selection = eqRow;
                else if (eqRowCmt != null)
                    selection = eqRowCmt;
                else if (eqCmt != null)
                    selection = eqCmt;

                page?.ForceClrIsSelected_recur(indent, selection);

                APP.setSelected_Drawing(indent, lb.Get_myDrawing(false), false, "handleSelection",
                                            "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 2125);

                if (!ActivePanningDone)
                {
                    if (ActivePanning)
                    {
                        if (debug_this && APP.Debug_EqEditTouches)
                            MyDebug.DPrint(Global.sprintf("{0}ActivePanning: call SelectNodesIn_Drawing {1}", indent, Dynamics.NamedPtr(LastPan_lb)),
                                                false, "handleSelection", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 2130);

                        APP.TurnCurrentCursorOff(indent);
                        lb.Get_myDrawing().SelectNodesIn_Drawing(indent, _Rect_MouseMove);
                    }
                    else
                    {
                        if (debug_this && APP.Debug_EqEditTouches)
                            MyDebug.DPrint(Global.sprintf("{0} have drawing: not ActivePanning",
                                                            indent, Dynamics.NamedPtr(LastPan_lb)), false, "handleSelection", 
                                                            "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 2139);
                        retVal = true;
                    }
                }
                else
                {
                    if (debug_this && APP.Debug_EqEditTouches)
                        MyDebug.DPrint(Global.sprintf("{0} have drawing: ActivePanningDone",
                                                        indent, Dynamics.NamedPtr(LastPan_lb)), false, "handleSelection", 
                                                        "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 2143);
                }
            }
            else
            {
                if (!ActivePanningDone || fromTouch)
                {
                    if (ActivePanning || fromTouch)
                    {
                        if (debug_this && APP.Debug_EqEditTouches)
                            MyDebug.DPrint(Global.sprintf("{0} selecting nodes in the rect: {1}", indent, _Rect_MouseMove.ToString()), false,
                                                    "handleSelection", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 2153);

                        object selection = null;
                        if (eqRow != null)
                            selection = eqRow;
                        else if (eqRowCmt != null)
                            selection = eqRowCmt;
                        else if (eqCmt != null)
                            selection = eqCmt;

                        // A touch-started selection keeps nothing: the whole page selection is
                        // cleared.
                        if (fromTouch)
                            selection = null;

                        page?.ForceClrIsSelected_recur(indent, selection);

                        APP.TurnCurrentCursorOff(indent);
                        logical_ViewStk.SelectNodesInRect(indent, _Rect_MouseMove, null, eCursorLoc.none, null, shifted, fromPanning, 
                                                                        APP.Debug_EqEditTouches);
                        // New selections are only dumped to the log; the return value is
                        // unaffected.
                        if (APP.DD__haveSelections(indent, out MyLinkedList<MyLinkedList<MyBase>> selection_lists, page))
                            APP.DumpLists(indent + @"New-Selections: ", selection_lists);
                    }
                    else
                    {
                        retVal = true;
                    }
                }
            }
            return retVal;
        }
        /// <summary>
        /// Clears the selected shapes of the top-most page, hit-tests the converted point, and
        /// forwards the double click to the hit base's grab bar and resize bar handlers; both run
        /// if the base has both, and nothing else happens for a miss.
        /// </summary>
        public void DblClk_Event(string indent, MyPoint pt_raw)
        {
            // simple Double Click selection clear
            APP.getTopmostMyPage()?.Clr_Selected_Shapes(indent);
            MyPoint pt = myConvertToGlobal(indent, pt_raw);
            
            if (APP.Debug_EqEditTouches)
                MyDebug.DPrint(Global.sprintf("{0} ============================================= DblClk_Event ==== {1} ================= pt_raw: {2} ======================================================================================",
                            indent, pt?.ToString(), pt_raw.ToString()), false, "DblClk_Event",
                            "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 2298);
            bool saved_call_debug = false;

            MyPoint rel_pt_out = new MyPoint();

            MyBase mb;
            ShapeCursor sc;

            // we don't want to regenerate the checklist
            mb = FindTopMost_myBase(indent, pt, ref rel_pt_out, out sc, false, saved_call_debug);

            MyGrabBar gb = mb?.Get_myGrabBar(false);
            if (gb != null)
            {
                MyDebug.DPrint(Global.sprintf("{0}{1} in grabbar {2} ", indent, mb?.namedPtr, gb?.namedPtr), false, "DblClk_Event", 
                                                        "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 2344);
                gb.DblClk_handler(null);
            }

            MyResizeBar rb = mb?.Get_myResizeBar(false);
            if (rb != null)
            {
                MyDebug.DPrint(Global.sprintf("{0}{1} in resizebar {2} ", indent, mb?.namedPtr, rb?.namedPtr), false, "DblClk_Event", 
                                                        "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 2351);
                rb.DblClk_handler(null);
            }
        }
        /// <summary>
        /// Queues one refresh for this stack's form and signals the to-do semaphore. Nothing is
        /// queued when _myForm is null or when a task for the same form is already waiting, so a
        /// later request with a different redrawMB or cursorBlink is dropped while the first is
        /// pending.
        /// </summary>
        public void DoSyncRefreshAdd(string indent, MyBase redrawMB, bool cursorBlink = false)
        {
            if (_myForm != null)
            {
                // An array snapshot lets the queue be scanned without dequeuing anything.
                MyRefreshTask[] lst = RefreshList.ToArray();
                if (APP.isValid(lst))
                {
                    foreach (var task in lst)
                    {
                        // don't add if already on the list
                        if (task.theForm == _myForm)
                            return;
                    }
                }

                MyRefreshTask task_ = new MyRefreshTask(_myForm, redrawMB, cursorBlink);
                if (APP.Debug_Refresh)
                    MyDebug.DPrint_whereFrom(Global.sprintf("{0}{1}      {2}      RefreshList.Count: {3}", indent, 
                                                        Dynamics.NamedPtr(_myForm), task_.namedPtr, RefreshList.Count), 
                                                        false, "DoSyncRefreshAdd", 
                                                        "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 2429);
                RefreshList.Enqueue(task_);

                MyToDoSemaphore.addItem(indent, MyToDoSemaphore.eWhatAction.task, "DoSyncRefreshAdd",
                                                    "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 2431);
            }
            return;
        }
        /// <summary>
        /// Takes at most one task per call, oldest first, and refreshes its form; an empty queue
        /// does nothing. The editor form gets the task's cursorBlink flag, other forms a plain
        /// refreshMe.
        /// </summary>
        public static void DoSyncronousRefresh(string indent)
        {
            if (RefreshList.Count != 0)
            {
                MyRefreshTask task = RefreshList.Dequeue();
                var theForm = task.theForm;
                var cursorBlink = task.cursorBlink;
                int _theID = task.theID;

                if (APP.Debug_Refresh)
                {
                    if (RefreshList.Count > 0)
                        MyDebug.DPrint(Global.sprintf("{0}{1}      {2}      RefreshList.Count: {3}", indent,
                                                                    theForm.NamedPtr, task.namedPtr, RefreshList.Count), false, "DoSyncronousRefresh",
                                                                    "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 2451);
                    else
                        MyDebug.DPrint(Global.sprintf("{0}{1}      {2}", indent, theForm.NamedPtr, task.namedPtr), false, "DoSyncronousRefresh",
                                                                    "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreVeneer\\TouchVeneer.cs", 2453);
                }

                // DON'T make this conditional, we may have dangling cells from cells from calculate()
                // and we don't know what was changed or if it was on this Editor form
                if (theForm is MyForms.Form_Editor)
                    (theForm as MyForms.Form_Editor).refreshMe(indent, cursorBlink);
                else
                    theForm.refreshMe(indent);
            }
        }
        /// <summary>
        /// Backing store for downOn_dragButton, shared by all instances.
        /// </summary>
        static MyDragButton ___dragButton = null;
    }
}
