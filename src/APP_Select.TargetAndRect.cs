/*
 * Finds the drop target for a drag from the element under the pointer and holds the shared
 * selection rectangle and touch-point state for the APP class. DD__getNewTarget clears the old
 * target and hit-tests the topmost element. It then sets a grid or drawing target, a whole-row
 * target, or a single-element target, depending on the op-menu flags; getCellSideTouched decides
 * which end of a cell the cursor goes to. DD__Stopped turns how long a drag has paused into whole
 * steps and passes a Timer event to DD__ProcessState only when the step changes. buildOpMenu
 * creates, shows and places the op-menu dialog. The lazily created get_set holders keep rectangles
 * and points between calls, and cleanUpSelectionList strips row, cell, label and row-comment items
 * from nested selection lists.
 */
namespace FenvaTra
{
    using System;
    using DebugStuff;

    public static partial class APP
    {
        /// <summary>
        /// Returns true only when a target was set. A parent drawing always gives true, even if
        /// only the drawing's row becomes the target. The row path gives true only for a non-null
        /// row that differs from DD__Target_Row. The element path gives true only for an element in
        /// a left or right cell, or in a row comment, that is not inside a tooltip. If an exception
        /// is thrown, it is logged and retval is returned as it stood when the exception happened.
        /// </summary>
        public static bool DD__getNewTarget(string indent, MyPoint atPt, bool ctrlDown)
        {

            bool retval = false;

            try
            {
                MyDebug.DPrint($"{indent} APP.DD__Target.Page: {DD__Target_Info.Page.NamedPtr()}     atPt: {atPt?.ToString()}");

                // Clearing comes before every early return, so a call that finds nothing leaves no
                // target from the previous call.
                DD__clrTarget(indent);   // after the Entry check and setting the link parent to null


                // With no op-menu list there is nothing to drop, so no hit test is done and the
                // result is false.
                if (OpMenu_List == null)
                {
                    if (DD__Debug) MyDebug.DPrint($"{indent}APP.DD__TT_List is null");
                    return retval;
                }


                MyPoint topMostMyBase_RelPt = null;
                // topMostMyBase_RelPt is filled by reference with the point relative to the hit
                // element. It is used later both for the grid hit test and for picking which side
                // of a cell was touched.
                MyBase topMostMyBase = UserSpace_VS.FindTopMost_myBase(indent, atPt, ref topMostMyBase_RelPt, out ShapeCursor trgCrsr, false, false);


                // An element outside any equation row falls back to its row comment, so
                // topMostMyEqRowBase is null only when the element has neither.
                MyBase topMostMyEqRowBase = topMostMyBase.Get_myEqRow(false);
                if (topMostMyEqRowBase == null)
                {
                    topMostMyEqRowBase = topMostMyBase.Get_myEqRowCmt(false);
                }



                if (DD__Debug) MyDebug.DPrint($"{indent}row: {topMostMyEqRowBase.NamedPtr()}  {topMostMyBase.NamedPtr()}        MyView_Stk.ActivePanning {MyView_Stk.ActivePanning}");

                // A target is only sought while an op menu is being dragged or a replace is in
                // progress; otherwise the result is false.
                if (DD__TT_OpMenu == null && !DD__OPMenu_DoingReplace())
                {
                    if (DD__Debug) MyDebug.DPrint($"{indent}not correct state, expected eDD__State.NeedTarget got {DD__currentStateStr}");
                    return retval;
                }


                // The drawing check comes before the row and element logic, so an element inside a
                // drawing never becomes a row or cell target. This branch also returns before the
                // page's math type is refreshed at the end.
                MyDrawing parentMyDrawing = topMostMyBase.Get_myDrawing(false);
                if (parentMyDrawing != null)
                {
                    bool isGridTouched = false;


                    // Each grid shape among the drawing's children that contains the relative
                    // point is passed to DD__setTarget_GraphGrid in child order.
                    var textblog_enum1 = new MyForEach<MyBase>(parentMyDrawing.ChildListToArray(), false, -1);
                    while (textblog_enum1.inRange)
                    {
                        if (textblog_enum1.current is MyDrawnShape)
                        {
                            var drawing_shape = (MyDrawnShape)textblog_enum1.current;
                            if (drawing_shape.myShape == MyBase.eDrawMode_Shape.eGrid)
                            {
                                if (drawing_shape.Is_In(indent, topMostMyBase_RelPt))
                                {
                                    DD__setTarget_GraphGrid(indent, drawing_shape);
                                    isGridTouched = true;
                                }
                            }
                        }
                        textblog_enum1.next();
                    }


                    // When no grid contains the point, the target falls back to the row drawing
                    // that holds this drawing.
                    if (!isGridTouched)
                    {
                        if (DD__Debug) MyDebug.DPrint($"{indent} set target drawing {parentMyDrawing.NamedPtr()}");
                        DD__setTarget_EqRowDrw(indent, parentMyDrawing.Get_myEqRowDrw(false));
                    }
                    return true;
                }

                // True when the menu is an insert-row-into-comment, or when the hit element lies
                // inside a row note. Either one stops the whole-row branch for ordinary row menus.
                bool reInsertRowIntoCommentDragging = (DD__TT_OpMenu?.isTT_InsertRowIntoCmt == true) || (topMostMyBase.Get_myRowNote(false) != null);


                // Set only for comment menus when InsertRowIntoComment is off. It sends the drag
                // to the whole-row branch even when the other flags would not.
                bool InCommentEvenIfOnOneRow = false;
                if (DD__OPMenu_Doing_comment)
                {
                    if (!InsertRowIntoComment)
                    {
                        InCommentEvenIfOnOneRow = true;
                    }
                }

                // Example: a row menu that is not FracOnes, dragged over an element outside any
                // row note, takes the whole-row branch. The same menu over a row note takes the
                // element branch instead.
                if ((!reInsertRowIntoCommentDragging &&
                    (DD__OPMenu_Doing_row && !DD__OPMenu_FracOnes))
                    |
                    (InCommentEvenIfOnOneRow)

                    )
                {
                    // Hovering over the row that is already DD__Target_Row leaves retval false. A
                    // null row is stored as the target, but it also leaves retval false.
                    if (topMostMyEqRowBase == null || topMostMyEqRowBase != DD__Target_Row)
                    {
                        if (DD__Debug) MyDebug.DPrint($"{indent}doing row: {topMostMyEqRowBase.NamedPtr()}");

                        DD__Target_Row = topMostMyEqRowBase;


                        if (DD__Target_Row != null)
                        {
                            // If another window is topmost at the pointer, the target row's
                            // logical window is brought to the front so the drop row is visible.
                            var currentLogicalWin = DD__Target_Row.Get_myLogDiagWin(DD__Debug);
                            var topMostWin = UserSpace_VS.FindTopMostViewStk(indent, atPt, false, false);
                            if (currentLogicalWin != topMostWin)
                            {
                                UserSpace_VS.BringToFront_logical(indent, currentLogicalWin, false);
                            }

                            retval = true;
                        }
                    }
                }
                else
                {


                    if (DD__Debug) MyDebug.DPrint($"{indent}Not doing a whole row   topMostMyBase: {topMostMyBase.namedPtr}");

                    // In element mode a bare equation row is not a valid target, so the result is
                    // false.
                    if (topMostMyBase is MyEqRow)
                    {
                        return retval;
                    }

                    // A hit on a multi-line field or a comment container is replaced by its last
                    // child, which puts the target at the end of that content.
                    if (topMostMyBase is MyMultiLineTF || topMostMyBase is MyComment)
                    {
                        topMostMyBase = topMostMyBase.ChildLast();
                        if (DD__Debug) MyDebug.DPrint($"{indent}In the space at the right of a cell, select the last mybase in the Cell  new topMostMyBase: {topMostMyBase.namedPtr}");
                    }

                    // The keyboard highlight is switched off and forgotten before a new element
                    // target is picked, so the two markers are not both shown.
                    Key_HighLight_TurnOff(indent);
                    DD__LastHightlight = null;


                    MyPage myPage = topMostMyBase.Get_myPage(false);
                    if (myPage != null)
                    {
                        if (DD__Debug) MyDebug.DPrint($"{indent}look for selections in page {myPage.namedPtr}      topMostMyBase: {topMostMyBase.namedPtr}");
                        var selectedList = myPage.getMultiSelectionList(indent, out MyBase leftMost, out MyBase final);
                        if (!retval)
                        {
                            MyCell myCell = topMostMyBase.Get_myCell(false);
                            MyEqRow myEqRow = topMostMyBase.Get_myEqRow(false);
                            MyEqRowCmt myEqRowCmt = topMostMyBase.Get_myEqRowCmt(false);
                            MyComment myComment = topMostMyBase.Get_myComment(false);

                            // fSource starts true and becomes false only for an element in the
                            // left or right cell of an equation row, or in a comment inside a row
                            // comment. Only those elements can become targets; an element in a
                            // middle cell ends the call with false.
                            bool fSource = true;
                            if (myEqRow != null && myCell != null)
                            {
                                if (myCell.isLeftCell
                                    || myCell.isRightCell
                                    )
                                {
                                    fSource = false;
                                }
                            }

                            if (myEqRowCmt != null && myComment != null)
                            {
                                fSource = false;
                            }


                            // Elements inside a tooltip are never made targets, even in a left or
                            // right cell.
                            if (fSource == false && topMostMyBase.Get_myToolTip(false) == null)
                            {
                                if (DD__Debug) MyDebug.DPrint($"{indent}cursor set to: {topMostMyBase.WhichCursor.ToString()}  {topMostMyBase.NamedPtr()} ");
                                if (DD__Debug) MyDebug.DPrint($"{indent}target/source cells: {DD__Target_Info.Cell?.namedPtr}/{DD__Source.Cell?.namedPtr} ");


                                if (topMostMyBase is MyCell)
                                {
                                    MyCell uTopMostMyCell = topMostMyBase as MyCell;
                                    if (uTopMostMyCell.isLeftCell || uTopMostMyCell.isRightCell)
                                    {
                                        // For a left or right cell, the touched side picks which
                                        // far end of the cell the cursor goes to, and that element
                                        // replaces the cell as the target.
                                        eCursorLoc isLeftSide = getCellSideTouched(indent, uTopMostMyCell, topMostMyBase_RelPt);
                                        topMostMyBase = uTopMostMyCell.GetCursorFar(indent, isLeftSide, false);
                                    }
                                }
                                else if (topMostMyBase is MyComment)
                                {
                                    MyComment uTopMostMyComment = topMostMyBase as MyComment;

                                    // A comment target always moves to its right-hand end.
                                    topMostMyBase = uTopMostMyComment.GetCursorFar(indent, eCursorLoc.Right, false);
                                }
                                else
                                {
                                    // For other elements, AdjustCursorForAllowedSide chooses the
                                    // element the target is moved to.
                                    topMostMyBase = MyBase.AdjustCursorForAllowedSide(indent, topMostMyBase);
                                }




                                DD__setTarget_MB(indent, topMostMyBase);

                                MyCell newTarget_myCell = DD__Target_Info.Cell;
                                MyCell newSource_myCell = DD__Source.Cell;
                                retval = true;
                            }
                        }
                    }
                }


                // to get the target Entry or Stack info if it is needed.
                var x = DD__Target_Info.Page;
                // This runs on every path that did not return early and did not throw. When no
                // target page is set, the math type is not refreshed.
                x?.setMathType(indent, false);
            }
            catch (Exception ex)
            {
                // The exception is logged without an assert, and the method goes on to return
                // retval.
                Global.DumpException_no_Assert(ex, "");

            }
            return retval;
        }


        /// <summary>
        /// The cursor side defaults to Right. rel_pt_out is taken to be in the same coordinates as
        /// cell.myX and cell.myY, so subtracting them gives a point local to the cell.
        /// </summary>
        public static eCursorLoc getCellSideTouched(string indent, MyStack cell, MyPoint rel_pt_out)
        {



            MyPoint ptImCell = new MyPoint(rel_pt_out.X - cell.myX, rel_pt_out.Y - cell.myY);

            if (DD__Debug) MyDebug.DPrint($"{indent}cell: {cell.NamedPtr()}     pt: {ptImCell.ToString()} ");

            eCursorLoc retval = eCursorLoc.Right;

            if (cell is MyCell)
            {
                // For a right cell, a point within 20 units of its left edge counts as Left.
                // Example: myX 100 and a point X of 115 give a local X of 15, which is Left; a
                // point X of 130 gives 30, which stays Right.
                if ((cell is MyCell) && (cell as MyCell).isRightCell && ptImCell.X < 20)
                {
                    retval = eCursorLoc.Left;
                }
                else if ((cell is MyCell) && (cell as MyCell).isLeftCell && cell.ChildFirst() != null)
                {
                    // For a left cell, Left means the point lies before the first child's x. A
                    // left cell with no children stays Right.
                    int firstCell_x = cell.ChildFirst().myX;
                    if (ptImCell.X < firstCell_x)
                    {
                        retval = eCursorLoc.Left;
                    }
                }
            }
            else
            {
                // A stack that is not a MyCell uses the same first-child rule, with no 20-unit
                // margin.
                if (cell.ChildFirst() != null)
                {
                    int firstCell_x = cell.ChildFirst().myX;
                    if (ptImCell.X < firstCell_x)
                    {
                        retval = eCursorLoc.Left;
                    }
                }
            }

            return retval;
        }

        // watch the timer expire,  reopen  and then closeOpMenu,  then it can happen that
        //      a) DD__Stopped returns immediately, but the timers keep coming,  and  stop when
        //      b) the user releases the mouse

        public static bool DD__Stopped(string indent, MyPoint atPt, int delta_ms)
        {

            // This method always returns false. Its only effect is the Timer event it may send to
            // DD__ProcessState.
            try
            {
                // The elapsed time is cut down to whole DD__delta_inc_ms steps. Example: if
                // DD__delta_inc_ms were 500, then 1200 ms would give step 2.
                DD__TimeStopped_delta = (int)(delta_ms / DD__delta_inc_ms);


                if (Debug_Timers) MyDebug.DPrint($"{indent}DD__State: '{DD__getState}'   dragging stopped for {delta_ms} ms  at: {atPt.ToString()}   APP.DD__TimeStopped_delta: {DD__TimeStopped_delta}    APP.DD__TimeStopped_delta__last: {DD__TimeStopped_delta__last}");

                // Repeated timer ticks within the same step do nothing. A Timer event is sent only
                // when the pause moves into a new step, and the keyBehavior and newCmd it returns
                // are ignored.
                if (DD__TimeStopped_delta != DD__TimeStopped_delta__last)
                {

                    if (DD__Debug) MyDebug.DPrint($"{indent}DD__State: {DD__getState}       dragging  stopped for {DD__TimeStopped_delta} sec  at: {atPt?.ToString()}");


                    DD__ProcessState(indent, eDD__Event.Timer, atPt, out eKeyBehavior keyBehavior, null, out MyBase newCmd);

                }
                else
                {
                    if (Debug_Timers) MyDebug.DPrint($"{indent}DD__State: '{DD__getState}'   do nothing ");
                }
                // The step is stored after every call that gets this far, whether or not an event
                // was sent.
                DD__TimeStopped_delta__last = DD__TimeStopped_delta;




            }
            catch (Exception ex)
            {
                Global.DumpException(ex, "");
            }

            return false;
        }

        /// <summary>
        /// Places a box of the given size up and to the left of the last pan touch, leaving a
        /// 20-unit gap. Example: a touch at (300,200) with a size of 100x50 gives (180,130).
        /// </summary>
        public static MyPoint getMoveToPtForDrawing(MySize size)
        {

            MyPoint useStartPt = new MyPoint(LastPanTouch_Pt);
            useStartPt.X = useStartPt.X - (size.Width + 20);
            useStartPt.Y = useStartPt.Y - (size.Height + 20);

            MyPoint usePt = new MyPoint(useStartPt);
            if (Debug_EqEditTouches) MyDebug.DPrint($"{""} LastPanTouch_Pt: {LastPanTouch_Pt?.ToString()}     usePt: {usePt.ToString()}");

            return usePt;
        }

        /// <summary>
        /// Returns false when there is no op-menu list or when any selection is not a cell.
        /// Otherwise it creates the menu, shows it and moves it, and returns true.
        /// </summary>
        public static bool buildOpMenu(string indent, bool fromRightClk, bool reopening, MyPage page, bool centered, bool debug_this)
        {

            bool retval = false;

            MyDebug.DPrint($"{indent}HERE: DD__TT_List  {OpMenu_List?.Count}");
            if (OpMenu_List != null)
            {
                MyDebug.DPrint($"{indent}new DD__DiagToDrag  {OpMenu_List.NamedPtr()}");

                bool nonCells = false;
                // isStack is the inverse of DD__haveSelections, so the menu is built in stack mode
                // when there is nothing selected. nonCells is filled by reference.
                bool isStack = !APP.DD__haveSelections(indent, null, ref nonCells);
                if (nonCells)
                {
                    MyDebug.DPrint($"{indent}nonCell selections, don't open OpMenu");
                    return false;
                }


                // The page's selection is marked as copied before the menu is created; a null page
                // skips this.
                page?.ChgSelectArray_2_Copied(indent);




                DD__OpMenu_Diag = new MyOp(indent, "OpMenu", isStack);

                DD__OpMenu_Diag._myBackgroundColor = MyColors.Red;

                retval = true;
                MyDebug.DPrint($"{indent}{DD__OpMenu_Diag.namedPtr} created ");




                DD__setIgnoreTouchUp(indent, true);


                // Other menus are turned off only on a first open, so reopening keeps them as they
                // are.
                if (!reopening)
                {
                    AllMenus_Off_noRefresh(indent);
                }


                if (DD__OpMenu_Diag == null) return false;


                // The grab-bar height is passed to Dialog_On and is also reused as the Y of the
                // final position.
                MyPoint offset4X = new MyPoint(0, SysConst.kDef_GrabBar_Height);

                Dialog_On(indent, UserSpace_VS, DD__OpMenu_Diag, offset4X, eHorzAlign.Center, eVertAlign.Bottom, false);



                MyDebug.DPrint($"{indent}{DD__OpMenu_Diag.namedPtr} created      {DD__OpMenu_Diag.Get_myView_Stk(false)?.namedPtr}");


                // FinishSetup runs after Dialog_On and before calc_X_location and myW are used to
                // place the menu.
                DD__OpMenu_Diag.FinishSetup(indent);

                int ret_x_pos = DD__OpMenu_Diag.calc_X_location();
                MyPoint moveToPt = new MyPoint(ret_x_pos, offset4X.Y);
                // Centering overrides both coordinates. Example: a space 1000 wide and a menu 400
                // wide give X 300, with Y fixed at 100.
                if (centered)
                {
                    moveToPt.X = (UserSpace_VS.myW - DD__OpMenu_Diag.myW) / 2;
                    moveToPt.Y = 100;
                }

                if (DD__OpMenu_Diag != null)
                {
                    Page_MyMove(indent, DD__OpMenu_Diag, moveToPt);
                }
                else
                {
                    if (DD__Debug) MyDebug.DPrint($"{indent}DD__    nothing to drag or no past touch");
                }

            }



            return retval;
        }


        /// <summary>
        /// Each holder in this group is created on first access through its ___ property, so
        /// getters and setters never see a null holder.
        /// </summary>
        static get_set<MyRectangle> this___Rect_MouseMove;
        public static get_set<MyRectangle> ___Rect_MouseMove { get { if (this___Rect_MouseMove == null) this___Rect_MouseMove = new get_set<MyRectangle>(false); return this___Rect_MouseMove; } }
        public static MyRectangle Rect_MouseMove { get { return ___Rect_MouseMove.get; } }
        /// <summary>
        /// Stores the rectangle. A non-null rectangle also sets the selection corners from its
        /// top-left and bottom-right, read back through Rect_MouseMove. A null rectangle leaves the
        /// corners unchanged.
        /// </summary>
        public static MyRectangle setRect_MouseMove(string indent, MyRectangle t = null)
        {
            ___Rect_MouseMove.set(indent, t, false);

            if (t != null)
            {
                setselectionRect_TopLt(indent, Rect_MouseMove?.TopLeft);
                setselectionRect_BotRt(indent, Rect_MouseMove?.BottomRight);
            }

            return Rect_MouseMove;
        }


        static get_set<eShowTouchType> this___ShowTouchPt_mod;
        public static get_set<eShowTouchType> ___ShowTouchPt_mod { get { if (this___ShowTouchPt_mod == null) this___ShowTouchPt_mod = new get_set<eShowTouchType>(); return this___ShowTouchPt_mod; } }
        public static eShowTouchType ShowTouchPt_mod { get { return ___ShowTouchPt_mod.get; } }
        public static eShowTouchType setShowTouchPt_mod(string indent, eShowTouchType t = eShowTouchType.eNormal) { return ___ShowTouchPt_mod.set(indent, t); }

        static get_set<MyPoint> this___ShowTouchPt;
        public static get_set<MyPoint> ___ShowTouchPt { get { if (this___ShowTouchPt == null) this___ShowTouchPt = new get_set<MyPoint>(); return this___ShowTouchPt; } }
        public static MyPoint ShowTouchPt { get { return ___ShowTouchPt.get; } }
        public static MyPoint setShowTouchPt(string indent, MyPoint t = null) { return ___ShowTouchPt.set(indent, t); }



        /// <summary>
        /// Visible only while both corners are non-null; clearing either one hides the rectangle.
        /// </summary>
        public static bool SelectionRect_visible { get { return ((selectionRect_TopLt != null) && (selectionRect_BotRt != null)); } }  // draw it


        static get_set<MyPoint> this___selectionRect_TopLt;
        public static get_set<MyPoint> ___selectionRect_TopLt { get { if (this___selectionRect_TopLt == null) this___selectionRect_TopLt = new get_set<MyPoint>(false); return this___selectionRect_TopLt; } }
        public static MyPoint selectionRect_TopLt { get { return ___selectionRect_TopLt.get; } }
        public static MyPoint setselectionRect_TopLt(string indent, MyPoint t = null) { return ___selectionRect_TopLt.set(indent, t); }
        static get_set<MyPoint> this___selectionRect_BotRt;
        public static get_set<MyPoint> ___selectionRect_BotRt { get { if (this___selectionRect_BotRt == null) this___selectionRect_BotRt = new get_set<MyPoint>(false); return this___selectionRect_BotRt; } }
        public static MyPoint selectionRect_BotRt { get { return ___selectionRect_BotRt.get; } }
        public static MyPoint setselectionRect_BotRt(string indent, MyPoint t = null) { return ___selectionRect_BotRt.set(indent, t); }


        /// <summary>
        /// Drops the holders instead of storing null in them. The next access creates fresh
        /// holders, so the corners read back as a new holder's starting value.
        /// </summary>
        public static void clrSelRect_TopBottom(string indent)
        {
            this___selectionRect_TopLt = null;
            this___selectionRect_BotRt = null;
        }


        static get_set<MyRectangle> this___Rect_TL_Button;
        public static get_set<MyRectangle> ___Rect_TL_Button { get { if (this___Rect_TL_Button == null) this___Rect_TL_Button = new get_set<MyRectangle>(); return this___Rect_TL_Button; } }
        public static MyRectangle Rect_TL_Button { get { return ___Rect_TL_Button.get; } }
        public static MyRectangle setRect_TL_Button(string indent, MyRectangle t = null) { return ___Rect_TL_Button.set(indent, t, false); }
        static get_set<MyRectangle> this___Rect_BR_Button;
        public static get_set<MyRectangle> ___Rect_BR_Button { get { if (this___Rect_BR_Button == null) this___Rect_BR_Button = new get_set<MyRectangle>(); return this___Rect_BR_Button; } }
        public static MyRectangle Rect_BR_Button { get { return ___Rect_BR_Button.get; } }
        public static MyRectangle setRect_BR_Button(string indent, MyRectangle t = null) { return ___Rect_BR_Button.set(indent, t, false); }



        static get_set<MyRectangle> this___lastRect_MouseMove;
        public static get_set<MyRectangle> ___lastRect_MouseMove { get { if (this___lastRect_MouseMove == null) this___lastRect_MouseMove = new get_set<MyRectangle>(); return this___lastRect_MouseMove; } }
        public static MyRectangle lastRect_MouseMove { get { return ___lastRect_MouseMove.get; } }
        public static MyRectangle setlastRect_MouseMove(string indent, MyRectangle t = null) { return ___lastRect_MouseMove.set(indent, t, false); }



        /// <summary>
        /// getMoveToPtForDrawing uses this last pan touch as its anchor.
        /// </summary>
        static get_set<MyPoint> this___LastPanTouch_Pt;
        public static get_set<MyPoint> ___LastPanTouch_Pt { get { if (this___LastPanTouch_Pt == null) this___LastPanTouch_Pt = new get_set<MyPoint>(); return this___LastPanTouch_Pt; } }
        public static MyPoint LastPanTouch_Pt { get { return ___LastPanTouch_Pt.get; } }
        public static MyPoint setLastPanTouch_Pt(string indent, MyPoint t = null) { return ___LastPanTouch_Pt.set(indent, t); }








        /// <summary>
        /// Cleans each inner list in turn with the overload below. The outer list itself is never
        /// changed.
        /// </summary>
        public static void cleanUpSelectionList(string indent, MyLinkedList<MyLinkedList<MyBase>> list)
        {
            if (isValid(list))
            {

                MyDebug.DPrint($"{indent}=================================================================================== ");
                var outer_enum = new MyForEach<MyLinkedList<MyBase>>(list.ToArray(), false, -1);
                while (outer_enum.inRange)
                {
                    var innner_lst = outer_enum.current;
                    MyDebug.DPrint($"{indent}=================================================================================== ");

                    cleanUpSelectionList(indent, innner_lst);

                    MyDebug.DPrint($"{indent}=================================================================================== ");
                    outer_enum.next();
                }

                MyDebug.DPrint($"{indent}=================================================================================== ");
            }
        }




        /// <summary>
        /// Removes rows, cells, labels and row comments from the list and keeps all other element
        /// types. The loop walks an array copy, so Remove can change the list without disturbing
        /// the walk.
        /// </summary>
        public static void cleanUpSelectionList(string indent, MyLinkedList<MyBase> inner)
        {
            if (isValid(inner, 1))
            {

                var enum2 = new MyForEach<MyBase>(inner.ToArray(), false, -1);
                while (enum2.inRange)
                {
                    MyBase item = enum2.current;
                    if (item is MyEqRow)
                    {
                        inner.Remove(item);
                    }

                    if (item is MyCell)
                    {
                        inner.Remove(item);
                    }


                    if (item is MyEqLabel)
                    {
                        inner.Remove(item);
                    }

                    if (item is MyEqRowCmt)
                    {
                        inner.Remove(item);
                    }



                    // The printed count shows the list size after any removal of this item.
                    MyDebug.DPrint($"{indent}target_nestedList.Count  {inner.Count}    DD__SelectionList:  {item.namedPtr} ");
                    enum2.next();
                }
            }
        }
    }

}
