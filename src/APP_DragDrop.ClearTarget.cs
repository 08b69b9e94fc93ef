/*
 * Selection and drag-and-drop support for the equation view, kept in static state shared across
 * the partial APP class. doSelectRect turns the mouse rectangle into either a run of selected rows
 * or a single selection. DD__do_OpMenu_Open captures a copy through DD__OpMenu_getCopy and opens
 * the operation menu, after which the drag state waits for a target. DD__haveTargetDoPaste then
 * selects the target row and cell and hands off to DD__DoPaste. getRowAndCells fills the copy
 * state from one equation row, and DD__Clear and DD__clrTarget empty that state again, while
 * Adjust_BalanceCell resizes a row's right cell.
 */
using System;
using System.Windows;
using System.Runtime;

using System.Runtime.InteropServices;

using System.Numerics;
using System.Runtime.CompilerServices;

using System.Windows.Forms;

using DebugStuff;
using System.Diagnostics.Eventing.Reader;
using System.Security.Policy;
using System.Drawing.Drawing2D;

namespace FenvaTra
{
    public static partial class APP
    {
        /// <summary>
        /// Only acts on a MyEqRow; any other item is ignored. The starting width is captured in
        /// MyView_Stk.Orig_Cell_w the first time it is zero, so each later call measures delta_x
        /// from that same width rather than from the width the previous call produced. Example:
        /// parent 800, original 300, delta_x 400 gives 700, clamped to 600 (75% of 800), and
        /// my_widthp becomes 600*100/800 = 75.
        /// </summary>
        public static void Adjust_BalanceCell(string indent, MyBase item, int delta_x, bool debug_this = false)
        {
            if (item is MyEqRow)
            {
                MyEqRow row = (MyEqRow)item;

                MyBase cell_to_resize = row.ChildAt(eRowChild.rt_cell);

                // The fixed minimum is cleared first so it cannot hold the cell wider than the
                // width set below.
                cell_to_resize.ClearFixedMinSize(indent);

                if (MyView_Stk.Orig_Cell_w == 0)
                {
                    MyView_Stk.Orig_Cell_w = cell_to_resize.mySize_RO.Width;
                }
                Int32 modWidth = MyView_Stk.Orig_Cell_w + delta_x;

                // Without a parent there is no frame to clamp against or take a percentage of, so
                // the width is left unchanged.
                if (cell_to_resize._myParent != null)
                {
                    if (modWidth > (Int32)(cell_to_resize._myParent.mySize_RO.Width * 0.75f))
                    { modWidth = (Int32)(cell_to_resize._myParent.mySize_RO.Width * 0.75f); }

                    cell_to_resize.Set_Width(indent, modWidth);

                    Single p_frame_width = cell_to_resize._myParent.mySize_RO.Width;
                    Single new_cell_width = modWidth;

                    // Stores the width as a whole percentage of the parent frame; the integer cast
                    // truncates, so 333 of 1000 gives 33.
                    cell_to_resize._myAttr.my_widthp = (Int32)((new_cell_width * 100) / p_frame_width);
                    if (debug_this)
                    {
                        MyDebug.DPrint(Global.sprintf("{0}{1}       cell_to_resize._myAttr.my_widthp {2}", indent, Dynamics.NamedPtr_rect(cell_to_resize), cell_to_resize._myAttr.my_widthp));
                    }
                }
            }
        }

        /// <summary>
        /// Either queues a scroll (resize or grab bar hit), selects every row between the rows
        /// under the rectangle's two corners, or passes a single hit to handleSelection. The
        /// row-range branch needs both corner rows to be found and different, and never runs in
        /// special edit mode.
        /// </summary>
        public static void doSelectRect(string indent, MyBase topMostBase, MyPoint offsetPt, MyLogicalDiagBase logical_ViewStk,
                                        MyView_Stk theVS, MyPage page, MyEqLabel eqLabel, MyEqRow eqRow, MyEqRowCmt eqRowCmt, MyComment comment, MyCell cell, 
                                        Boolean shifted, Boolean doingFreeDraw, Boolean fromPanning,  bool debug_this)
        {
            if (debug_this) { MyDebug.DPrint(Global.sprintf("{0} ============================ topmostbase: {1}", indent, topMostBase?.namedPtr)); }
            // With nothing under the mouse the drag state is cleared, but an active drag keeps its
            // state so it can continue.
            if (topMostBase == null) { if (debug_this) { MyDebug.DPrint(Global.sprintf("{0} topmostbase is null", indent)); }
                if (!DD__isState(eDD__State.Dragging))
                { DD__Clear(indent); }
                return; }

            if (Rect_MouseMove == null) { if (debug_this) { MyDebug.DPrint(Global.sprintf("{0} Rect_MouseMove is null", indent)); } return; }

            MyRectangle kOverallRect = new MyRectangle(Rect_MouseMove);

            // The rectangle is shifted by the offset and written back, so the corner lookups below
            // and later callers all use the adjusted coordinates.
            if (isNonZero(offsetPt))
            {
                if (kOverallRect != null) { kOverallRect.X = kOverallRect.X - offsetPt.X; kOverallRect.Y = kOverallRect.Y - offsetPt.Y; }
                setRect_MouseMove(indent, new MyRectangle(kOverallRect));
            }

            MyPoint     newCanvasOffset = null;

            // Both corner lookups share newCanvasOffset by reference, so any offset found by the
            // first lookup is passed into the second.
            MyBase  startRect_mb = theVS.FindTopMost_myBase(indent, Rect_MouseMove.TopLeft, ref newCanvasOffset, out ShapeCursor _, doingFreeDraw, debug_this: false);
            MyBase  endRect_mb = theVS.FindTopMost_myBase(indent, Rect_MouseMove.BottomRight, ref newCanvasOffset, out ShapeCursor _, doingFreeDraw, debug_this: false);

            if (debug_this) { MyDebug.DPrint(Global.sprintf("{0}{1} startRect_mb: {2}    endRect_mb: {3}   ", indent, DD__getStateDraggableStr, startRect_mb?.namedPtr, endRect_mb?.namedPtr)); }
            if (debug_this) { MyDebug.DPrint(Global.sprintf("{0}{1} topMostBase {2}    startRect_mb.Get_myPage()?.GetChild_myResizeBar(): {3}   ", indent, DD__getStateDraggableStr, topMostBase?.namedPtr, startRect_mb.Get_myPage(false)?.GetChild_myResizeBar()?.namedPtr)); }

            MyBase  start_row = startRect_mb?.Get_my_Row(indent);
            MyBase  end_row = endRect_mb?.Get_my_Row(indent);

            // Hitting the resize bar or grab bar queues a scroll of the selection rectangle
            // instead of selecting; the two bars pass opposite-sign amounts and opposite
            // directions, and return before any existing selection is cleared.
            if (startRect_mb != null && topMostBase is MyResizeBar)
            {
                addMyToDo(indent, eToDo.eScrollWheelSelectRect_down, start_row, -60);
                return;
            }

            if (endRect_mb != null && topMostBase is MyGrabBar)
            {
                addMyToDo(indent, eToDo.eScrollWheelSelectRect_up, end_row, 60);
                return;
            }

            if (debug_this) { MyDebug.DPrint(Global.sprintf("{0}{1} start/end_row:  {2}:{3}   ", indent, DD__getStateDraggableStr, start_row?.namedPtr, end_row?.namedPtr)); }

            // From here the previous row list and source page are reset, so a single-item
            // selection never leaves an older row range behind.
            Selected_Row_List__Clr(indent);

            if (!doSpecialEditMode)
            { ClearSelections(indent); }

            RowsCopiedFrom_page = null;

            if (!doSpecialEditMode && end_row != null && start_row != null && end_row != start_row)
            {
                // Single-item selections are dropped so that only the row list describes what is
                // selected.
                setSelected_EqRowCmt(indent, null, kNotShifted);
                setSelected_EqRowDrw(indent, null, kNotShifted);
                setSelected_EqRow(indent, null, kNotShifted);
                setSelected_Drawing(indent, null);
                setSelected_Cell(indent, null);
                setSelected_MyComment(indent, null, kNotShifted);

                // startIdx and endIdx only feed the debug line; the actual range is found by
                // walking the page.
                Int32 startIdx = Math.Min(start_row.myIndex, end_row.myIndex);
                Int32 endIdx = Math.Max(start_row.myIndex, end_row.myIndex);
                // The cast assumes the end row's parent is a MySection; that section supplies the
                // source page below.
                MySection   kEnd_Section = (MySection)end_row._myParent;
                if (debug_this) { MyDebug.DPrint(Global.sprintf("{0}{1} start/end_idx:  {2}:{3}   sec: {4}", indent, DD__getStateDraggableStr, startIdx, endIdx, kEnd_Section?.namedPtr)); }

                // Walks every section in page order and adds each row from start_row through
                // end_row inclusive, so a range can cross section boundaries. The break only
                // leaves the inner loop; resetting sawStart is what stops rows in later sections
                // from being added.
                Boolean sawStart = false;
                foreach (MySection kSec in page.ChildListToArray())
                {
                    foreach (MyBase crch in kSec.ChildListToArray())
                    {
                        if (crch == start_row) { sawStart = true; }
                        if (sawStart) { Selected_Row_List__Add(indent, crch); }
                        if (crch == end_row) { sawStart = false; break; }
                    }
                }
                // A page is recorded as the source of copied rows only when the collected list
                // passes the isValid check.
                if (isValid(Selected_Row_List, 1))
                {
                    RowsCopiedFrom_page = kEnd_Section.Get_myPage(false);
                }
                else
                { 
                    RowsCopiedFrom_page = null;
                }
            }
            else
            {
                if (debug_this) { MyDebug.DPrint(Global.sprintf("{0} StateDraggable: '{1}' ", indent, DD__getStateDraggableStr)); }

                // A drawn shape is replaced by its drawing, so the whole drawing is what gets
                // selected.
                if (topMostBase is MyDrawnShape) { topMostBase = topMostBase.Get_myDrawing(debug_this: false); }

                MyView_Stk.handleSelection(indent, topMostBase, page, eqRow, eqRowCmt, comment, cell, logical_ViewStk, Rect_MouseMove, false, shifted, true, debug_this);

                // The rectangle's corners are kept for later use and are cleared again by
                // DD__clrTarget.
                MyView_Stk.setSelRect_Pt_topLeft(indent, Rect_MouseMove.TopLeft);
                MyView_Stk.setSelRect_Pt_botRight(indent, Rect_MouseMove.BottomRight);

                if (!doSpecialEditMode)
                {
                    // During panning the cursor and active node are left alone, but a hit cell or
                    // comment is still selected.
                    if (!fromPanning)
                    {
                        topMostBase.WhichCursor = eCursorLoc.Right;
                        setNew_ActiveNode(indent, topMostBase);
                    }

                    // The cell is passed first, then the comment, and Set_Selected is called for
                    // whichever type the chosen value turns out to be.
                    MyBase  hitBase = MyBase.getNonNull((MyBase)cell, (MyBase)comment);
                    if (hitBase is MyCell) { Set_Selected(indent, (MyCell)hitBase as MyCell, 0); }
                    if (hitBase is MyComment) { Set_Selected(indent, (MyComment)hitBase as MyComment, 0); }
                }
            }
        }

        /// <summary>
        /// Returns true only when both the copy and the menu open succeed. If the copy fails
        /// nothing else happens. If the copy succeeds, the menu dialog is laid out and refreshed
        /// even when opening fails.
        /// </summary>
        public static Boolean DD__do_OpMenu_Open(string indent, MyBase topMostBase, MyPage page, MyEqRow eqRow, MyEqRowCmt eqRowCmt,
                                                          MyEqRowDrw eqRowDrw, MyPoint rel_pt_out, bool debug_this)
        {
            bool    retval = false;

            if (DD__OpMenu_getCopy(indent, topMostBase, page, rel_pt_out, out Boolean haveSelections, debug_this))
            {
                if (DD__OpMenu_Open(indent, MyBase.getNonNull((MyBase)eqRow, (MyBase)eqRowCmt, (MyBase)eqRowDrw), true, false))
                {
                    retval = true;
                    // After a successful open the drag machine waits for a paste target, with the
                    // op menu as the thing being dragged.
                    DD__setState(indent, eDD__State.NeedTarget);
                    DD__setStateDraggable(indent, eDD__StateDraggable.op_menu);
                    // When the copy came from a row rather than a selection, the menu starts on
                    // the equation-row stack if the menu has one.
                    if (!haveSelections)
                    {
                        MyRowStk kRS = (MyRowStk)DD__TT_OpMenu.getRowStk_for(indent, MyOp.eOp.Equation_row);
                        if (kRS != null)
                        {
                            DD__TT_OpMenu.setCurrentRS_eq_or_row(indent, kRS);
                        }
                    }
                } 
                else
                {
                    MyDebug.DPrint_eyeCatcher(Global.sprintf("{0}DD__OpMenu_Open failed:     Could not modify copy to paste:  {1}", indent, ActiveNode?.namedPtr));
                }

                DD__OpMenu_Diag?.CalcSizeLayout(indent, eDebug.Turn_Off);

                addMyToDo(indent, eToDo.eRefreshMB, (MyBase)DD__OpMenu_Diag);
            }

            return retval;
        }

        /// <summary>
        /// Convenience overload for callers that do not need to know whether a text box was pasted;
        /// the flag is discarded.
        /// </summary>
        public static void DD__haveTargetDoPaste(string indent, MyBase row, MyBase cell_cmt,
                                                 Boolean fromPasteMenu, Boolean deleteSource, Boolean redlineSource,
                                                 Boolean shifted, Boolean ctrlDown)
        {
            DD__haveTargetDoPaste(indent, row, cell_cmt,
                                  fromPasteMenu, deleteSource, redlineSource,
                                  out Boolean _, shifted, ctrlDown);
        }

        /// <summary>
        /// pasted_textBox is set to false first, so it stays false when the method returns early on
        /// a null row. The indent gains a prefix that labels replace or redline pastes only in the
        /// log; deleteSource takes precedence when both are set.
        /// </summary>
        public static void DD__haveTargetDoPaste(string indent, MyBase row, MyBase cell_cmt,
                                                 Boolean fromPasteMenu, Boolean deleteSource, Boolean redLineSource,
                                                 out Boolean pasted_textBox, Boolean shifted, Boolean ctrlDown)
        {
            pasted_textBox = false;
            eDD__Target_Type    target_type  = DD__Target_Type;

            if (deleteSource)          { indent += "Replace: "; }
            else if (redLineSource)    { indent += "Replace_w_RL: "; }

            if (DD__Debug) { MyDebug.DPrint(Global.sprintf("{0} Have Target to paste:  '{1}' ", indent, target_type)); }

            if (row == null) { if (DD__Debug) { MyDebug.DPrint_eyeCatcher(Global.sprintf("{0} row is null:  '{1}' ", indent, target_type)); } return; }

            // The page's undo snapshot is appended before any selection or paste changes, and only
            // once a row is known.
            row.Get_myPage(false)?.Page_UndoXmlList_Append(indent);

            // The target row is made the current selection by its concrete type; a drawn shape is
            // mapped to the MyEqRowDrw that owns it.
            if (row is MyEqRow)             { APP.setSelected_EqRow(  ""     , row as MyEqRow, kNotShifted); }
            else if (row is MyEqRowCmt)     { APP.setSelected_EqRowCmt("", row as MyEqRowCmt, kNotShifted); }
            else if (row is MyEqRowDrw)     { APP.setSelected_EqRowDrw("", row as MyEqRowDrw, kNotShifted); }
            else if(row is MyDrawnShape)    { APP.setSelected_EqRowDrw("", (row as MyDrawnShape).Get_myEqRowDrw(debug_this: false), kNotShifted); }

            if (cell_cmt is MyCell)         { APP.setSelected_Cell(indent, cell_cmt as MyCell); }
            else if (cell_cmt is MyDrawing) { APP.setSelected_Drawing(indent, cell_cmt as MyDrawing); }
            else if (cell_cmt is MyComment) { APP.setSelected_MyComment(indent, cell_cmt as MyComment, kNotShifted); }

            // DD__DoPaste is passed no row or cell, so the target is conveyed only by the
            // selections set just above.
            DD__DoPaste(indent, fromPasteMenu, deleteSource, redLineSource, out pasted_textBox, shifted, ctrlDown);
        }

        /// <summary>
        /// Highlight bookkeeping for drag targets: the last highlighted node and the last nodes on
        /// the row's left and right sides, whose highlight scale DD__clrTarget removes.
        /// </summary>
        public static MyBase DD__LastHightlight = null, DD__Row_Left_lastNode = null, DD__Row_Right_lastNode = null;
        /// <summary>
        /// DD__Row_ActiveHighlight is reset by DD__clrTarget and DD__Row_Add by DD__Clear.
        /// </summary>
        public static bool DD__Row_ActiveHighlight = false, DD__Row_Add = false;

        /// <summary>
        /// Resets everything about the current drop target while leaving the copied source alone.
        /// Pass skipClearTarget to keep DD__Target_Info; every other target reference and both
        /// selection-rectangle corners are always cleared.
        /// </summary>
        public static void DD__clrTarget(string indent, Boolean skipClearTarget = false)
        {
            CurrentKeyHighlighted = null;
            CurrentKeyHighlighted_1 = null;

            // Highlight scale is removed before the references are nulled; once the references are
            // gone, those nodes would stay scaled with nothing left to reset them.
            DD__Target_EqRow?.LeftCell?.clrHighlightScale();
            DD__Target_EqRow?.RightCell?.clrHighlightScale();
            DD__Row_Left_lastNode?.clrHighlightScale();
            DD__Row_Right_lastNode?.clrHighlightScale();
            DD__LastHightlight = null;
            DD__Row_Left_lastNode = null;
            DD__Row_Right_lastNode = null;

            if (!skipClearTarget)
            { DD__Target_Info.setAll(indent, null); }

            DD__setTarget_MB(indent, null);
            DD__setTarget_EqRow(indent, null);
            DD__setTarget_EqRowCmt(indent, null);
            DD__setTarget_EqRowDrw(indent, null);
            DD__setTarget_DrwTextBox(indent, null);
            DD__setTarget_GraphGrid(indent, null);
            DD__Row_ActiveHighlight = false;

            MyView_Stk.setSelRect_Pt_topLeft(indent, null);
            MyView_Stk.setSelRect_Pt_botRight(indent, null);
        }

        /// <summary>
        /// Tears down the whole drag-and-drop session: the op menu and its dialog, the clipboards,
        /// the xml snapshots, the source and target, and the cursor state. All of this runs only
        /// when OpMenu_List exists; the state reset at the end is checked on every call.
        /// </summary>
        public static void DD__Clear(string indent)
        {
            bool debug_this = false;
            if (OpMenu_List != null)
            {
                if (debug_this)
                { MyDebug.DPrint_whereFrom(Global.sprintf("{0} clear the DD__ stuff  current state: {1}", indent, DD__getStateStr), MyDebug.kDeepStack); }

                // The list is emptied before the reference is dropped, so anything else still
                // holding the same list also sees it empty.
                OpMenu_List.Clear();
                DD__setOpMenu_List(indent, null);

                if (debug_this) { MyDebug.DPrint(Global.sprintf("{0} Here B.1", indent)); }

                if (DD__OpMenu_Diag != null)
                {
                    DD__OpMenu_Diag.Clear(indent);
                    Dialog_Off("Drag_Clear", DD__OpMenu_Diag);
                }

                // Selection marks on the source page are cleared here because
                // DD__Source.setAll(null) further down removes the only path to that page.
                DD__Source.Page?.ForceClrIsSelected_recur(indent, null);
                if (debug_this) { MyDebug.DPrint(Global.sprintf("{0} Here B.2", indent)); }

                APP.Clr_RowClipBoards_xml(indent);
                DD__OpMenu_Diag = null;

                DD__setSelXml(indent, null);
                DD__setPrevSelXml(indent, null);
                DD__setRowXml(indent, null);
                if (debug_this) { MyDebug.DPrint(Global.sprintf("{0} Here B.3", indent)); }

                DD__setRowCalcXml(indent, null);
                DD__setRow(indent, null);
                DD__setCmtXml(indent, null);

                DD__setCellXml_lt(indent, null);
                DD__setCellXml_rt(indent, null);
                APP.DD__setCell_lt(indent, null);
                APP.DD__setCell_rt(indent, null);
                if (debug_this) { MyDebug.DPrint(Global.sprintf("{0} Here B.4", indent)); }

                // The reason is reset to none, and getRowAndCells only records a new reason while
                // it is none, so this lets the next copy set a fresh one.
                MyOp.DD__setOpMenuReason(indent, MyOp.eOMReason.none, null);
                DD__Source.setAll(indent, null);
                DD__Target_Info.setAll(indent, null);
                DD__Row_Add = false;
                MyOp.setlastCursor(indent, null);
                if (debug_this) { MyDebug.DPrint(Global.sprintf("{0} Here B.5", indent)); }

                // The op menu's row and column position is reset to the origin.
                MyOp.__myRow = 0;
                MyOp.__myCol = 0;

                APP.DD__DownOnThisMB = null;
                DD__DownOnThisNode = null;
                DD__setOpMenu_List(indent, null);
                if (debug_this) { MyDebug.DPrint(Global.sprintf("{0} Here B.6", indent)); }

                // Called with the default argument, so the target info is cleared here as well.
                DD__clrTarget(indent);
                setBlinkCursor_On(indent, false);
                if (debug_this) { MyDebug.DPrint(Global.sprintf("{0} Here B.7", indent)); }
            }

            if (!APP.DD__isState(eDD__State.Dragging) || !DD__isStateDraggable(eDD__StateDraggable.freeDraw) || !DD__isStateDraggable(eDD__StateDraggable.freeDraw_erase))
            {
                DD__setState(indent, eDD__State.Idle);
                APP.DD__setStateDraggable(indent, eDD__StateDraggable.Idle);
            }

            if (debug_this) { MyDebug.DPrint(Global.sprintf("{0} Here B.8", indent)); }
        }

        /// <summary>
        /// True only while an op menu list exists and a row or comment xml snapshot is valid, which
        /// means the copy came from a whole row or comment rather than from cells.
        /// </summary>
        public static bool DD__isRow()
        {
            if (OpMenu_List != null)
            {
                if (isValid(DD__RowXml) || isValid(DD__CmtXml))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Two paths. With a selection, the selection must lie outside row notes, comments and
        /// drawings, and a failed DD__OpMenu_setReason returns false without trying the row path.
        /// Without a selection, the reason is taken from the item under the pointer. haveSelections
        /// is true only when the selection path succeeds.
        /// </summary>
        public static Boolean DD__OpMenu_getCopy(string indent, MyBase topMostBase, MyPage page, MyPoint rel_pt, out Boolean haveSelections, Boolean debug_this = false)
        {
            DebugStuff.MyDebug.DPrint_whereFrom(Global.sprintf("{0} Here:  ",
                                                               indent),
                                                                false);
            haveSelections = false;
            Boolean retVal = false;

            Boolean     isShape = false;

            if (DD__haveSelections(indent, out MyLinkedList<MyLinkedList<MyBase>> lists, page, ref isShape))
            {
                if (!APP.DD__isSelectionInValidCell(indent, lists))
                {
                    // An invalid selection is cleared and the user is told to use the keyboard
                    // copy and paste instead; no menu is opened.
                    ClearSelections(indent);
                    SendMsgBox_OK(indent, "Selection Context Menu is only valid in Equations.", Global.sprintf("Use {0}-C / {0}-V to copy and paste text.", APP.kCtrl));

                    return false;
                }

                if (DD__OpMenu_setReason(indent, topMostBase, page, rel_pt, ""))
                {
                    if (debug_this) { MyDebug.DPrint(Global.sprintf("{0}haveCopy from selection", indent)); }
                    retVal = true;
                    haveSelections = true;
                    return retVal;
                }
                else
                {
                    if (debug_this) { MyDebug.DPrint_eyeCatcher(Global.sprintf("{0}APP.DD__OpMenu_setReason returned FALSE", indent)); }
                }
                return retVal;
            }

            if (DD__OpMenu_setReason(indent, topMostBase, page, rel_pt, ""))
            {
                if (debug_this) { MyDebug.DPrint(Global.sprintf("{0}haveCopy from row", indent)); }
                retVal = true;
            }

            if (!retVal)
            {
                MyDebug.DPrint_eyeCatcher(Global.sprintf("{0}Could not get copy:  {1}", indent, ActiveNode?.namedPtr));
            }

            return retVal;
        }

        /// <summary>
        /// Fills the copy state from one equation row: xml for the left cell, the right cell and
        /// the whole row, plus replace lists of each cell's children. xml_str ends up holding the
        /// row xml. The first reason recorded wins; for example, with isRightCell true and the
        /// reason still none, the left step skips, the right step sets cell_rt, and the row step
        /// keeps it.
        /// </summary>
        public static void getRowAndCells(string indent, MyEqRow row, ref string xml_str, Boolean isLeftCell, Boolean isRightCell, Boolean isBalance, Boolean isLabel)
        {
            if (row == null) { return; }

            if (DD__Debug) { MyDebug.DPrint(Global.sprintf("{0}Set source for OpMenu from cell: {1}", indent, row.LeftCell.namedPtr)); }

            // Cell xml keeps its colours; only the row note element is removed, so a cell that
            // holds nothing else is treated like an empty one.
            xml_str = ML.getXml_InnerXml_w_colors(indent, row.LeftCell);

            MyLinkedList<MyLinkedList<MyBase>> lists;
            MyLinkedList<MyBase>    subList;

            xml_str = ML.RemoveElement(indent, xml_str, "my_row_note");

            // A cell with no valid xml has its stored xml and cell cleared, so a stale value from
            // an earlier copy is not reused.
            if (isValid(xml_str))
            {
                DD__setCellXml_lt(indent, xml_str);
                DD__setCell_lt(indent, row.LeftCell);

                lists = new MyLinkedList<MyLinkedList<MyBase>>();   // Must init because we recycle these objects!!
                subList = new MyLinkedList<MyBase>();
                lists.Add(subList);

                foreach (MyBase item in row.LeftCell.ChildListToArray())
                {
                    subList.Add(item);
                }
                DD__setSource_ReplaceList_lt(indent, lists);
                if ( (MyOp.eOMReason.none == MyOp.DD__OpMenuReason ) && isLeftCell) { MyOp.DD__setOpMenuReason(indent, MyOp.eOMReason.cell_lt, row.LeftCell); }
                // The source is moved to each valid cell in turn and finally to the row, and the
                // selected cell is cleared so the copy does not also act on a cell selection.
                DD__Source.setAll(indent, row.LeftCell);
                setSelected_Cell(indent, null);
            }
            else
            {
                DD__setCellXml_lt(indent, null);
                DD__setCell_lt(indent, null);
            }

            xml_str = ML.getXml_InnerXml_w_colors(indent, row.RightCell);

            xml_str = ML.RemoveElement(indent, xml_str, "my_row_note");

            if (isValid(xml_str))
            {
                DD__setCellXml_rt(indent, xml_str);
                DD__setCell_rt(indent, row.RightCell);

                lists = new MyLinkedList<MyLinkedList<MyBase>>();   // Must init because we recycle these objects!!
                subList = new MyLinkedList<MyBase>();
                lists.Add(subList);
                foreach (MyBase item in row.RightCell.ChildListToArray())
                {
                    // Row notes are skipped in the right cell's replace list; the left cell's list
                    // adds every child.
                    if (item is MyRowNote)  continue;
                    subList.Add(item);
                }

                DD__setSource_ReplaceList_rt(indent, lists);
                if ((MyOp.eOMReason.none == MyOp.DD__OpMenuReason) && isRightCell ) { MyOp.DD__setOpMenuReason(indent, MyOp.eOMReason.cell_rt, row.RightCell); }
                DD__Source.setAll(indent, row.RightCell);
                setSelected_Cell(indent, null);
            }
            else
            {
                DD__setCellXml_rt(indent, null);
                DD__setCell_rt(indent, null);
            }

            if (DD__Debug) { MyDebug.DPrint(Global.sprintf("{0}Set source for OpMenu from row: {1}", indent, row.namedPtr)); }

            String kXml;
            // Row xml has its colours stripped, unlike the cell xml above, and also has its row
            // note removed.
            kXml = ML.getXml_InnerXml(indent, row, true);
            xml_str = MyAttrs.stripColors(kXml, true);

            xml_str = ML.RemoveElement(indent, xml_str, "my_row_note");

            DD__setRowXml(indent, xml_str);
            DD__setRow(indent, row);
            if ((MyOp.eOMReason.none == MyOp.DD__OpMenuReason) && (isBalance || isLabel) ) { MyOp.DD__setOpMenuReason(indent, MyOp.eOMReason.row, row); }
            // The source ends on the row itself unless its EqRow already refers to this row.
            if (DD__Source.EqRow != row) { DD__Source.setAll(indent, row); }
        }

        /// <summary>
        /// Returns false as soon as any selected item sits inside a row note, a comment or a
        /// drawing. Lists that fail isValid, including null, count as valid.
        /// </summary>
        public static Boolean DD__isSelectionInValidCell(string indent, MyLinkedList<MyLinkedList<MyBase>> lists)
        {
            if (isValid(lists))
            {
                MyLinkedList<MyBase> sublist;
                MyForEach<MyLinkedList<MyBase>> kFELL = new MyForEach<MyLinkedList<MyBase>>(lists.ToArray());
                while (kFELL.inRange)
                {
                    indent = indent + "[" + kFELL.currentIdx.ToString() + "]: ";
                    sublist = kFELL.current;
                    MyForEach<MyBase> kFELB = new MyForEach<MyBase>(sublist.ToArray());
                    while (kFELB.inRange)
                    {
                        MyBase item = kFELB.current;
                        if (item.Get_myRowNote(debug_this: false) != null)
                        {
                            return false;
                        }
                        if (item.Get_myComment(debug_this: false) != null)
                        {
                            return false;
                        }
                        if (item.Get_myDrawing(debug_this: false) != null)
                        {
                            return false;
                        }
                        kFELB.next();
                    }
                    kFELL.next();
                }
            }
            return true;
        }
    }
}
