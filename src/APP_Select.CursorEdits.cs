/*
 * Cursor-driven editing and key-highlight state for the static APP class. DeleteAtCursor removes
 * the node at or right of the active cursor and turns the cursor off. It then picks a replacement
 * cursor kept inside the same cell or comment, relays out and refreshes. SetupNew_Cursor later
 * activates a pending New_ActiveNode, scrolling it into view through autoScroll_Y_Offset and
 * selecting its cell. The two insert helpers move a node's children into a list around an anchor,
 * keeping their order, and the highlight helpers clear the old key or button before setting a new
 * one and queueing a row redraw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Windows;

using System.Xml.XPath;
using System.Numerics;

using DebugStuff;
using static DebugStuff.MyDebug;
using static DebugStuff.Global;

using static FenvaTra.Dynamics;

namespace FenvaTra
{
    public static partial class APP
    {
        /// <summary>
        /// The setter stores any value; only when Debug_Highlights is set does it log whether the
        /// highlight was cleared, newly set or changed to a different object. Assigning the same
        /// object again logs nothing.
        /// </summary>
        public static MyBase CurrentKeyHighlighted
        {
            get { return ___CurrentKeyHighlighted; }
            set
            {
                if (Debug_Highlights)
                {
                    if (___CurrentKeyHighlighted != null && value == null) { DPrint_whereFrom($"set {nameof(CurrentKeyHighlighted)}:  {NamedPtr(value)}"); }
                    if (___CurrentKeyHighlighted == null && value != null) { DPrint_whereFrom($"set {nameof(CurrentKeyHighlighted)}:  {NamedPtr(value)} {value.ASCII_Math}"); }

                    if (___CurrentKeyHighlighted != null && value != null && ___CurrentKeyHighlighted != value) { DPrint_whereFrom($"set {nameof(CurrentKeyHighlighted)}:  {NamedPtr(value)}"); }
                }
                ___CurrentKeyHighlighted = value;
            }
        }

        /// <summary>
        /// Same logging rules as CurrentKeyHighlighted, except the null-to-value message leaves out
        /// the ASCII_Math text.
        /// </summary>
        public static MyBase CurrentKeyHighlighted_1
        {
            get { return ___CurrentKeyHighlighted_1; }
            set
            {
                if (Debug_Highlights)
                {
                    if (___CurrentKeyHighlighted_1 != null && value == null) { DPrint_whereFrom($"set {nameof(CurrentKeyHighlighted_1)}:  {NamedPtr(value)}"); }
                    if (___CurrentKeyHighlighted_1 == null && value != null) { DPrint_whereFrom($"set {nameof(CurrentKeyHighlighted_1)}:  {NamedPtr(value)}"); }

                    if (___CurrentKeyHighlighted_1 != null && value != null && ___CurrentKeyHighlighted_1 != value) { DPrint_whereFrom($"set {nameof(CurrentKeyHighlighted_1)}:  {NamedPtr(value)}"); }
                }
                ___CurrentKeyHighlighted_1 = value;
            }
        }

        /// <summary>
        /// Moves each child of new_n just before use_active in insert_to_list. Each child goes
        /// before the same anchor in turn, so order is kept: children A, B, C end up as A, B, C,
        /// use_active. A null new_cursor becomes the first child, and a non-null one is left as is.
        /// Each child leaves its old list through RemoveMe, and an mrow_wrapper child triggers a
        /// debug print and a failing assertion.
        /// </summary>
        static public void myInsertInner_Before(string indent, MyBase use_active, MyLL_MyBase insert_to_list, MyBase new_n, ref MyBase new_cursor) {
            foreach (var lb in new_n.ChildListToArray()) {
                if (new_cursor == null) { new_cursor = lb; }
                lb.RemoveMe(indent);
                if (lb._myXmlElement == "mrow_wrapper") {
                    DPrint($"{indent} lb: {lb.namedPtr} ", memberName: "myInsertInner_Before");
                    DoAssert(lb._myXmlElement != "mrow_wrapper", $"can't have wrapper here: {lb.namedPtr}");
                }
                insert_to_list.InsertBefore(lb, use_active);
            }
        }

        /// <summary>
        /// Mirror of myInsertInner_Before that places the children after use_active. Walking them
        /// in reverse keeps their order: with children A, B, C and anchor X, inserting C, then B,
        /// then A after X gives X, A, B, C. A null new_cursor therefore becomes the last child, not
        /// the first, and children are detached straight from List_Im_On rather than through
        /// RemoveMe.
        /// </summary>
        static public void myInsertInner_After(string indent, MyBase use_active, MyLL_MyBase insert_to_list, MyBase new_n, ref MyBase new_cursor) {
            new_n.DumpAll(indent + "new_n: ");
            foreach (var lb in new_n.ChildListToArray().Reverse()) {
                if (new_cursor == null) { new_cursor = lb; }
                lb.List_Im_On.Remove(lb);

                if (lb._myXmlElement == "mrow_wrapper") {
                    DPrint($"{indent} lb: {lb.namedPtr} ", memberName: "myInsertInner_After");
                    DoAssert(lb._myXmlElement != "mrow_wrapper", $"can't have wrapper here: {lb.namedPtr}");
                }
                insert_to_list.InsertAfter(lb, use_active);
            }
        }

        /// <summary>
        /// Returns the active node's text field, or null when there is no live active node or
        /// nothing can be deleted. The replacement cursor is found beside the deleted node, kept
        /// within its cell or comment, and made active with a Right cursor.
        /// </summary>
        static public MyBase DeleteAtCursor(string indent) {
            MyBase retn = null;
            if (ActiveNode != null && !ActiveNode.isDeleted) {
                MyTextField tf = ActiveNode.Get_myTextField();
                retn = tf;
                MyBase MB_2_Delete = ActiveNode;
                MyBase del_MyB_Par = null;

                // Left and Box cursors mean the active node itself is under the cursor, so it is
                // the one removed.
                if ((MB_2_Delete.WhichCursor == eCursorLoc.Left) || (MB_2_Delete.WhichCursor ==  eCursorLoc.Box)) {
                    del_MyB_Par = MB_2_Delete;  // editing  cell already
                } else {
                    // A Right cursor on the last node of its list has no following sibling to
                    // remove, so the method stops before anything is turned off or changed.
                    if (MB_2_Delete.List_Im_On.Last() == MB_2_Delete) {
                        DPrint($"{indent} last thing on the stack, can't delete anything fixme for internal, 'invisible' stacks");
                        return null;
                    }
                    // For example, an active node at index 2 with a Right cursor deletes the node
                    // at index 3.
                    del_MyB_Par = MB_2_Delete.List_Im_On.AtIndex(MB_2_Delete.myIndex + 1);
                }

                // one value or the other will be invalid
                MyCell del_MC_Par   = del_MyB_Par.Get_myCell();
                MyComment del_MCmt_Par = del_MyB_Par.Get_myComment();

                // The position right of the target is preferred; NextCursor handing back the
                // target itself means nothing lies that way, so the left side is tried.
                MyBase new_cursor = del_MyB_Par.NextCursor(indent, eCursorLoc.Right);
                if (new_cursor == del_MyB_Par) {
                    new_cursor = del_MyB_Par.NextCursor(indent, eCursorLoc.Left);
                }

                Enable_DebugDPrints(indent);
                setPauseCursorBlink(indent, true);
                DPrint($"{indent} MB_2_Delete:  {NamedPtr(del_MyB_Par)}  {del_MyB_Par.WhichCursor.ToString()}");
                var par1        = del_MyB_Par._myParent;
                DPrint($"{indent}  new_cursor:         {NamedPtr(new_cursor)}");
                DPrint($"{indent}  ActiveNode:         {NamedPtr(ActiveNode)}");
                DPrint($"{indent}  MB_2_Delete:        {NamedPtr(par1)}");

                // Switching the cursor off clears ActiveNode; a new active node is only requested
                // in the view-stack branch below.
                TurnCurrentCursorOff(indent);
                del_MyB_Par.setIsDeleted();
                DPrint($"{indent}Is a Cell {NamedPtr_rect(tf)}");
                if (new_cursor != null) {
                    // If the chosen cursor has left the deleted node's cell (or its comment, when
                    // there is no cell), it is pulled back to that container's far right position
                    // so editing stays inside it.
                    if (del_MC_Par != null) {
                        MyCell cand = new_cursor.Get_myCell();
                        if (cand != del_MC_Par) { new_cursor = del_MC_Par.GetCursorFar(indent, eCursorLoc.Right); }
                    }
                    else if (del_MCmt_Par != null )
                    {
                        MyComment cand = new_cursor.Get_myComment();
                        if (cand != del_MCmt_Par) { new_cursor = del_MCmt_Par.GetCursorFar(indent, eCursorLoc.Right); }
                    }
                }

                // Relayout, the new active node and the refresh all depend on the text field being
                // in a view stack.
                if (tf != null && tf.Get_myView_Stk() != null) {
                    tf.Get_myView_Stk().CalcSizeLayout(indent, eDebug.Turn_Off);
                    tf.Get_myView_Stk().DumpAll(indent);

                    DPrint($"{indent} set the new cursor {NamedPtr(new_cursor)}");
                    Set_NewActiveNode(indent, new_cursor);
                    // Right is applied after the node is handed over, and only when a replacement
                    // was found.
                    if (new_cursor != null) new_cursor.WhichCursor = eCursorLoc.Right;

                    RefreshMe(indent, tf);
                }
            }
            return retn;
        }

        /// <summary>
        /// Clears ActiveNode and all three cursor flags (enabled, on, blink), returning the node
        /// that was active before, which may be null.
        /// </summary>
        static public MyBase TurnCurrentCursorOff(string indent = "") {
            MyBase retn = ActiveNode;
            setActiveNode(indent, null);
            setisCursorEnabled(indent, false);
            setisCursorOn(indent, false); ;
            setBlinkCursor_On(indent, false);

            return retn;
        }

        /// <summary>
        /// Lifts the blink pause that DeleteAtCursor sets, even when the node proves not editable.
        /// For an editable node the page scrolls to show it, its cell becomes the selected cell if
        /// not already, and it becomes ActiveNode with the cursor enabled. An empty node gets a Box
        /// cursor.
        /// </summary>
        public static void SetupNew_Cursor(string indent) {
            if (New_ActiveNode != null) {
                setPauseCursorBlink(indent, false);
                MyBase mb = (MyBase)New_ActiveNode;

                if (mb.isEditable) {
                    MyCell offset_cell = autoScroll_Y_Offset(indent, mb);

                    if (offset_cell != null && Selected_Cell != offset_cell) {
                        Set_Selected(indent, offset_cell);
                    }

                    setActiveNode(indent, mb);
                    if (ML.isEmpty(indent, ActiveNode)) {
                        ActiveNode.WhichCursor = eCursorLoc.Box;
                    }
                    setisCursorEnabled(indent, true);
                } else { DPrint_eyeCatcher($"{indent}  {NamedPtr(New_ActiveNode)} IS NOT EDITABLE"); }
            } else { DPrint_eyeCatcher($"{indent}  No new active node"); }
        }

        //######################################################
        public static MyCell autoScroll_Y_Offset(string indent, MyBase _this_) {
            // Scrolls the page so _this_ is visible and returns its enclosing cell, or null for a
            // null node, a node in a drawn row, or one with no cell. The cell is returned whether
            // or not a scroll happened.
            bool iDebugThis = false;
            if (_this_ == null) { return null; }

            MyPage parent_page = null;
            MySection parent_sect = null;
            MyEqRow parent_row = null;
            MyEqRowDrw parent_rowdrw = null;
            MyEqRowCmt parent_rowcmt = null;
            MyCell parent_cell = null;
            MatrixCell parent_mtr_cell = null;
            _this_.Get_Parents(indent, out parent_page, out parent_sect, out parent_row, out parent_rowdrw,
                                      out parent_rowcmt, out parent_cell, out parent_mtr_cell);
            // Nodes in a drawn row (text boxes) are never autoscrolled and yield no cell to
            // select.
            if (parent_rowdrw != null) {
                if (iDebugThis) { DPrint($"{indent}don't autoscroll for textboxes "); }
                return null;    // don't autoscroll this.
            }

            MyLogicalDiagBase my_win = parent_page?.Get_myLogDiagWin();
            MyPageDiag my_page_diag = parent_page?.Get_myPageDiag();
            MyBase grandparent_sect = parent_page?._myParent;

            // cur_offset_y only feeds the debug prints.
            int cur_offset_y = 0;
            if (grandparent_sect != null) { cur_offset_y = grandparent_sect.myY; }   //  only need to when using a grandparent section

            if (iDebugThis) { DPrint($"{indent}cur_offset_y: {cur_offset_y}  "); }

            // raw_offset_y starts one grab bar height up and sums myY of _this_ and its ancestors,
            // skipping the grandparent section, which is added below. The walk stops without
            // adding a MyPageDiag or a node whose parent is a MyDrawnShape; each parent must be a
            // MyStack or the cast throws.
            int raw_offset_y = -SysConst.kDef_GrabBar_Height;
            var lb_walker = _this_;
            var lb_parent = (MyStack)_this_._myParent;
            while (lb_parent != null) {
                if (lb_walker is MyPageDiag) { break; }

                if (lb_walker != grandparent_sect) { raw_offset_y += lb_walker.myY; }
                lb_walker = lb_parent;
                if (lb_walker._myParent is MyDrawnShape) {
                    break;
                }

                lb_parent = (MyStack)lb_walker._myParent;
            }

            if (iDebugThis) { DPrint($"{indent}cur_offset_y: {cur_offset_y}     raw_offset_y: {raw_offset_y}"); }
            // Scrolling needs the page diagram, its window and a grandparent section; otherwise
            // only the cell is returned.
            if (my_page_diag != null && grandparent_sect != null && my_win != null) {
                // new_raw_offset_y becomes the bottom edge of _this_ on the page; page_height is
                // the diagram height less grab bar and footer.
                int new_raw_offset_y = raw_offset_y + grandparent_sect.myY;
                new_raw_offset_y += _this_.myH;
                int page_height = my_page_diag.myH - (SysConst.kDef_GrabBar_Height + SysConst.kDef_Footer_Height);
                int delta = page_height - (new_raw_offset_y);

                // With grab bar height G, a bottom edge at -30 scrolls by 30 + G, bringing it
                // below the grab bar.
                if (new_raw_offset_y < 0) {     //  need to scroll down  -- too far off top
                    delta = -(new_raw_offset_y - SysConst.kDef_GrabBar_Height);
                    if (iDebugThis) { DPrint_Output($"{indent}cur_offset_y: {cur_offset_y}    Not Visible window_H: {page_height}     new_raw {new_raw_offset_y}    delta: {delta}"); }
                    MyView_Stk.doScrollPage_vert(indent, delta, my_win);
                } else if (delta >= 0) {          // visible
                    if (iDebugThis) { DPrint_Output($"{indent}cur_offset_y: {cur_offset_y}        Visible window_H: {page_height}     new_raw {new_raw_offset_y}    delta: {delta}"); }
                } else {                          // need to scroll up   -- too far below window
                    // With footer height F, page_height 500 and a bottom edge at 620 give -120 -
                    // F, scrolling the edge up above the footer.
                    delta = (page_height - (new_raw_offset_y) - SysConst.kDef_Footer_Height);
                    if (iDebugThis) { DPrint_Output($"{indent}cur_offset_y: {cur_offset_y}    Not Visible window_H: {page_height}     new_raw {new_raw_offset_y}    delta: {delta}"); }
                    MyView_Stk.doScrollPage_vert(indent, delta, my_win);
                }
            }

            return parent_cell;
        }

        /// <summary>
        /// Detaches a view stack through RemoveMe only when it sits on a list. Exceptions go to
        /// DumpException and are not rethrown, and viewStk_ImOn is cleared afterwards for any
        /// non-null stack, even if removal failed.
        /// </summary>
        static public void RemoveFromPhysicalPage(string indent, MyView_Stk vs_to_remove) {
            try {
                DPrint_whereFrom($"{indent}Removing: {Dynamics.NamedPtr(vs_to_remove)}          list I'm on: {Dynamics.NamedPtr(vs_to_remove.viewStk_ImOn)}");
                if (vs_to_remove != null && vs_to_remove.viewStk_ImOn != null) {
                    DPrint($"{indent}{NamedPtr(vs_to_remove.viewStk_ImOn)} ==>> {NamedPtr(vs_to_remove)}   Check this one for removal");
                    vs_to_remove.RemoveMe(indent);
                }
            } catch (Exception ex) { DumpException(ex); }

            if (vs_to_remove != null) { vs_to_remove.viewStk_ImOn = null; }
        }

        /// <summary>
        /// Each of these clears its selection only for a non-null item differing from the current
        /// one; null leaves the selection alone, and passing the selected item keeps it.
        /// </summary>
        static public void clrRow_Highlight_ifDifferent(string indent, MyEqRow row) {
            if (row != null && row != Selected_EqRow) {
                setSelected_EqRow(indent, null);
            }
        }
        static public void clrRowDrw_Highlight_ifDifferent(string indent, MyEqRowDrw row) {
            if (row != null && row != Selected_EqRowDrw) {
                setSelected_EqRowDrw(indent, null);
            }
        }
        static public void clrCell_Highlight_ifDifferent(string indent, MyCell cell) {
            if (cell != null && cell != Selected_Cell) {
                setSelected_Cell(indent, null);
            }
        }

        static public void clrComment_Highlight_ifDifferent(string indent, MyComment comment) {
            if (comment != null && comment != Selected_MyComment) {
                setSelected_MyComment(indent, null);
            }
        }

        /// <summary>
        /// Does nothing when no key is highlighted. Otherwise clears CurrentKeyHighlighted and the
        /// highlight scale on the node and on what Get_myKey or Get_myButton returns for it (the
        /// node itself for other types), then queues a redraw of its row.
        /// </summary>
        static public void Key_HighLight_TurnOff(string indent) {
            MyBase lb = CurrentKeyHighlighted;   // these are buttons as keys, but display as buttons...
            if (lb != null) {
                CurrentKeyHighlighted = null;
                if (Debug_Highlights) {
                    DPrint_whereFrom($"{indent}{nameof(CurrentKeyHighlighted)}:  {NamedPtr(lb)}");
                }

                lb.clrHighlightScale();
                MyBase roll_up = null;
                if (lb is MyKey) {
                    roll_up = lb.Get_myKey();
                } else if (lb is MyDiagButton) {
                    roll_up = lb.Get_myButton();
                } else {
                    roll_up = lb;
                }

                if (roll_up != null) {
                    CurrentKeyHighlighted = null;
                    roll_up.clrHighlightScale();
                }
                addToDo_RedrawRow(indent, lb);
            }
        }

        /// <summary>
        /// The previous highlight is removed first, so at most one key or button is held. A
        /// MyScrollablePage is never highlighted but still gets its row redraw. Otherwise lb gets a
        /// Box cursor, and CurrentKeyHighlighted ends as what Get_myKey or Get_myButton returns
        /// when non-null, else lb.
        /// </summary>
        static public void Key_HighLight_TurnOn(string indent, MyBase lb) {
            if (CurrentKeyHighlighted != null) {
                Key_HighLight_TurnOff(indent);
            }

            if (lb is MyScrollablePage) {      // don't highlight the whole page, turn off for other hightlights. likely panned over bottom of page.
                if (Debug_Highlights) {
                    DPrint($"{indent}{NamedPtr_rect(lb)}    don't highlight the whole page, turn off other hightlights. likely panned over bottom of page");
                }
            } else {
                if (Debug_Highlights) {
                    DPrint($"{indent}{NamedPtr_rect(lb)}");
                }

                CurrentKeyHighlighted = lb;
                CurrentKeyHighlighted.WhichCursor = eCursorLoc.Box;

                MyBase hl_2_set = null;
                if (lb is MyKey) {
                    hl_2_set = lb.Get_myKey();
                } else if (lb is MyDiagButton) {
                    hl_2_set = lb.Get_myButton();
                } else {
                    hl_2_set = lb;
                }

                if (hl_2_set != null) {
                    CurrentKeyHighlighted = hl_2_set;
                }
            }

            // The redraw is queued for lb even when the stored highlight was replaced by its key
            // or button.
            addToDo_RedrawRow(indent, lb);
        }
    }
}
