/*
 * Handles the Delete and Backspace keys for the editor and inserts new drawn shapes into a
 * drawing. doDelete picks one kind of deletion in a fixed order: a multi-row selection (queued as
 * a to-do), selected note shapes on the topmost page, the node under the cursor inside a text box
 * or field, selected shapes of a drawing row, a range selection, the cursor node, and finally the
 * selected row. doDelete_nodes turns the cursor side and key direction into the node to remove,
 * repeats that cnt times and moves the cursor after each removal. Each NewDrawing_ method passes a
 * fixed ML shape template to insertShape, casting its MyBase argument to MyDrawing, so a
 * non-drawing object throws InvalidCastException.
 */
using DebugStuff;
using System.Linq;

namespace FenvaTra
{
    public partial class MyForms
    {
        public partial class Form_Editor : MyFormType
        {
            #region Del Key
            /// <summary>
            /// Del-key entry point: forwards with forward set to true and extends indent so debug
            /// output shows which key started the deletion; shifted reaches doDelete_selections,
            /// where it turns red-lining into real removal.
            /// </summary>
            public static void DeleteKey(string indent, int cnt, bool shifted = false) { doDelete(indent + "DeleteKey: ", cnt, true, shifted); }

            /// <summary>
            /// Tries each kind of deletion in order and stops at the first that applies. forward is
            /// true for Del and false for Backspace; cnt is how many nodes doDelete_nodes removes.
            /// The first two branches return without autosaving, while the cursor and row paths
            /// call DoAutoSave_Local.
            /// </summary>
            public static void doDelete(string indent, int cnt, bool forward, bool shifted)
            {
                // Captured before any selection or cursor state is changed below; the pending
                // New_ActiveNode is passed ahead of ActiveNode, and this node is what the text-box
                // and cursor paths delete from.
                var deleteMe = MyBase.getNonNull(APP.New_ActiveNode, APP.ActiveNode);
                ClearDoShift(indent);
                MyBase[] DD_selected_rows = null;
                // Selected_Row_List takes precedence over OpMenus_MultiRow_List; whichever passes
                // isValid with argument 1 is dumped for debugging and turned into an array.
                if (APP.isValid(APP.Selected_Row_List, 1))
                {
                    APP.Selected_Row_List.DumpList(indent);
                    DD_selected_rows = APP.Selected_Row_List.ToArray();
                }
                else if (APP.isValid(MyOp.OpMenus_MultiRow_List, 1))
                {
                    MyOp.OpMenus_MultiRow_List.DumpList(indent);
                    DD_selected_rows = MyOp.OpMenus_MultiRow_List.ToArray();
                }

                if (APP.isValid(DD_selected_rows))
                {
                    // The to-do gets its own list built from the array, and only after that is the
                    // row selection cleared, so clearing it does not empty what is queued. The
                    // rows are removed later by the eDelete_Rows to-do, not here.
                    var todo = new MyLinkedList<MyBase>();
                    for (var mfe = new MyForEach<MyBase>(DD_selected_rows); mfe.inRange; mfe.next())
                        todo.Add(mfe.current);
                    APP.Selected_Row_List__Clr(indent);
                    APP.addMyToDo(indent, APP.eToDo.eDelete_Rows, todo);
                    return;
                }

                MyPage page = APP.getTopmostMyPage();
                // In shape-selection mode on a page, Del removes the selected note shapes instead
                // of anything at the cursor. The undo entry is appended after the removal, then
                // Esc handling and a refresh of that page follow.
                if (APP.doSelectShape && page != null)
                {
                    page?.DeleteSelectedNoteShapes(indent);
                    page?.Page_UndoXmlList_Append(indent);
                    Editor_DoEsc(indent);
                    APP.RefreshMe(indent, page);
                    return;
                }

                // The text-box path is taken only when the cursor node lies in a text box or text
                // field and no comment or drawing row is selected.
                bool showtextbox = false;
                if (deleteMe?.Get_myTextBox(false) != null || deleteMe?.Get_myTextField(false) != null)
                { showtextbox = true; }
                var selected_row = APP.getSelected_Row_Cmt_Or_Drawing();
                if (selected_row == null & showtextbox)
                {
                    if (deleteMe != null)
                    {
                        // Deletes within the node's own page rather than a selected row's page; if
                        // no active node is left afterwards, the form is unselected so nothing
                        // points at removed content.
                        doDelete_nodes(indent, deleteMe.Get_myPage(), cnt, forward, shifted, deleteMe);
                        if (MyBase.getNonNull(APP.New_ActiveNode, APP.ActiveNode) == null)
                        { APP.UnSelectForm(indent); }
                    }
                    // The undo entry is recorded on the topmost page after the deletion, so it
                    // captures the state with the nodes already gone.
                    APP.getTopmostMyPage()?.Page_UndoXmlList_Append(indent);
                    APP.DoAutoSave_Local(indent);
                    return;
                }

                // The remaining paths need a selected comment or drawing row that belongs to a
                // page; without one, only the autosave at the end runs.
                MyPage myPage = selected_row?.Get_myPage();
                if (myPage != null)
                {
                    // Order matters: selected shapes of a drawing row win, then a range selection,
                    // then the node at the cursor, and only with no cursor node is the whole row
                    // queued for deletion.
                    if (doDelete_drawingMBs(indent, selected_row))
                    {
                        // multiple shapes were deleted
                        string ssShape = myPage.getXml_MyPage(indent);
                        // Note shapes are reloaded after the shape removal so the page's shapes
                        // match what remains.
                        myPage.reLoadNoteShapes(indent);
                    }
                    else if (doDelete_selections(indent, myPage, forward, shifted))
                    {
                        // multiple MBs were deleted
                    }
                    else
                    {
                        if (deleteMe != null)
                        {
                            doDelete_nodes(indent, myPage, cnt, forward, shifted, deleteMe);
                            string ssRow = myPage.getXml_MyPage(indent);
                            // Same reload as the shape path, since deleting a node in the row can
                            // change the page's note shapes.
                            myPage.reLoadNoteShapes(indent);
                            if (MyBase.getNonNull(APP.New_ActiveNode, APP.ActiveNode) == null)
                            { APP.UnSelectForm(indent); }
                        }
                        else
                        {
                            // The result is ignored; when neither an equation row nor a comment
                            // row is selected, nothing is deleted and only the refresh and
                            // autosave run.
                            doDelete_row(indent, myPage, forward, shifted);
                        }

                    }
                    APP.RefreshMe(indent, myPage);

                }
                APP.DoAutoSave_Local(indent);
            }
            /// <summary>
            /// Removes every selected shape of a drawing row in one step. Returns false when the
            /// row is not a MyEqRowDrw or has no selected shapes, which lets doDelete fall through
            /// to the range-selection path.
            /// </summary>
            public static bool doDelete_drawingMBs(string indent, MyBase selected_row)
            {
                if (selected_row != null && selected_row is MyEqRowDrw)
                {
                    var drawing = (selected_row as MyEqRowDrw).Drawing;
                    if (APP.isValid(drawing.Selected_Shapes, 1))
                    {
                        // Unlike the other paths, the undo entry is appended before removal here,
                        // so the page's undo list gets the state that still includes the shapes.
                        drawing.Get_myPage(false)?.Page_UndoXmlList_Append(indent);
                        // Loops over an array taken from Selected_Shapes rather than the
                        // collection itself, so the loop does not walk a collection that RemoveMe
                        // may change.
                        for (var mfe = new MyForEach<MyBase>(drawing.Selected_Shapes.ToArray()); mfe.inRange; mfe.next())
                            mfe.current.Get_myDrawnShape().RemoveMe(indent);

                        APP.DoAutoSave_Local(indent);
                        // The view stack is laid out again because removing shapes can change the
                        // drawing's size.
                        drawing.Get_myView_Stk(false)?.CalcSizeLayout(indent);
                        APP.RefreshMe(indent, drawing);
                        return true;
                    }
                }
                return false;
            }
            /// <summary>
            /// Deletes or red-lines the current range selection on the page. The cursor blink is
            /// paused and the cursor turned off before anything changes, and the original
            /// ActiveNode is kept so the red-line case can put it back. Returns true whenever
            /// selections exist, even if nothing is removed.
            /// </summary>
            public static bool doDelete_selections(string indent, MyPage page, bool forward, bool shifted)
            {
                APP.setPauseCursorBlink(indent, true);
                MyBase orig_cursor = APP.ActiveNode;
                APP.TurnCurrentCursorOff(indent);
                if (APP.DD__haveSelections(indent, out var list, out var lastSelected, page))
                {
                    MyBase lastCursor = null;
                    MyBase newCursor = null;
                    // The new cursor is found before the deletion because the selected nodes are
                    // about to go. Del moves to the node right of the last selected cursor and
                    // puts the cursor on its left side; Backspace moves to the node left of the
                    // first and puts it on the right side.
                    if (forward)
                    {
                        lastCursor = lastSelected.getLast_CursorInSelections(indent);
                        newCursor = lastCursor?.NextCursor(indent, eCursorLoc.Right, new MyLinkedList<MyBase>(), false);
                        if (newCursor != null)
                            newCursor.setWhichCursor(eCursorLoc.Left);
                    }
                    else
                    {
                        lastCursor = lastSelected.getFirst_CursorInSelections(indent);
                        newCursor = lastCursor?.NextCursor(indent, eCursorLoc.Left, new MyLinkedList<MyBase>(), false);
                        if (newCursor != null)
                            newCursor.setWhichCursor(eCursorLoc.Right);
                    }
                    // An unshifted delete on an equation-row selection only marks it deleted
                    // (red-lines it); Shift, or a selection ending outside an equation row,
                    // removes it for real.
                    bool markAsDeleted = !shifted && lastSelected is MyEqRow;
                    if (markAsDeleted && MarkSelectionDeleted(indent, list, out lastSelected))
                    {
                        // After red-lining, the selected flags are cleared across the page, shift
                        // mode is turned off and the cursor returns to where it was, since no
                        // nodes moved.
                        page.ForceClrIsSelected_recur(indent, null);
                        APP.doShift = false;
                        APP.touchAnnotate_Add(indent, "Del red-lines a selection.");
                        APP.RefreshMe(indent, page);
                        APP.setNew_ActiveNode(indent, orig_cursor);
                        return true;
                    }
                    // An undo entry is added only when doDeleteSelection reports it removed
                    // something.
                    if (doDeleteSelection(indent, list))
                        APP.getTopmostMyPage()?.Page_UndoXmlList_Append(indent);

                    page?.Get_myView_Stk(false)?.CalcSizeLayout(indent);
                    APP.RefreshMe(indent, page);
                    // A null newCursor means there was no cursor position beyond the selection, so
                    // the active node is left as it is.
                    if (newCursor != null)
                    {
                        MyDebug.DPrint(DebugStuff.Global.sprintf("{0} newCursor {1}", indent, newCursor.namedPtr));
                        APP.setNew_ActiveNode(indent, newCursor);
                    }
                    return true;
                }
                return false;
            }
            /// <summary>
            /// Queues a whole-row deletion as a to-do rather than deleting at once. An equation row
            /// is preferred over a comment row; returns false when neither is selected.
            /// </summary>
            public static bool doDelete_row(string indent, MyPage page, bool forward, bool shifted)
            {
                if (APP.Selected_EqRow != null)
                {
                    APP.addMyToDo(indent, APP.eToDo.eDelete_Row, APP.Selected_EqRow);
                    return true;
                }
                if (APP.Selected_EqRowCmt != null)
                {
                    APP.addMyToDo(indent, APP.eToDo.eDelete_Row, APP.Selected_EqRowCmt);
                    return true;
                }
                return false;
            }
            /// <summary>
            /// Deletes cnt nodes starting from useActiveNode, moving the cursor after each one.
            /// Which node goes first depends on the cursor side and the key: for a cursor right of
            /// a node both keys delete that node, for a cursor left of it Del deletes it and
            /// Backspace deletes its immediate left sibling.
            /// </summary>
            private static void doDelete_nodes(string indent, MyPage page, int cnt, bool forward, bool shifted, MyBase useActiveNode)
            {
                if (useActiveNode == null)
                {
                    MyDebug.DPrint(DebugStuff.Global.sprintf("{0} no active node (cursor)", indent));
                    return;
                }
                eCursorLoc orig_which = useActiveNode.WhichCursor;
                // Any cursor side other than Left or Right, such as Box, is treated as Right, so
                // the node itself is deleted.
                if (orig_which != eCursorLoc.Left && orig_which != eCursorLoc.Right)
                    orig_which = eCursorLoc.Right;
                MyDebug.DPrint(DebugStuff.Global.sprintf("{0} {1}: {2}   {3} times", indent, forward ? "DeleteKey" : "Backspace", Dynamics.NamedPtr(useActiveNode), cnt));

                MyEqRow eqRow = useActiveNode.Get_myEqRow(false);
                MyEqRowCmt eqRowCmt = useActiveNode.Get_myEqRowCmt(false);
                MyDrawnShape drawnShape = useActiveNode.Get_myDrawnShape(false);
                MyComment comment = useActiveNode.Get_myComment(false);
                // The container is the first of equation row, comment row, drawn shape or comment
                // that the node belongs to; it is used for layout and refresh at the end, and
                // without one nothing is deleted.
                MyBase row = MyBase.getNonNull(eqRow, eqRowCmt, drawnShape, comment);
                if (row == null)
                {
                    MyDebug.DPrint(DebugStuff.Global.sprintf("{0} row, likely format problem", indent));
                    return;
                }
                MyBase cursorNode = useActiveNode;

                MyBase deleteMe = null;
                if (orig_which == eCursorLoc.Right)
                {
                    MyDebug.DPrint(DebugStuff.Global.sprintf("{0}Cursor was on the right, delete this one for both del/backspace {1}", indent, Dynamics.NamedPtr(cursorNode)));
                    deleteMe = cursorNode;
                }
                else if (orig_which == eCursorLoc.Left)
                {
                    if (forward)
                    {
                        deleteMe = cursorNode;
                        MyDebug.DPrint(DebugStuff.Global.sprintf("{0}Cursor was on the left, delete this one for [Del] {1}", indent, Dynamics.NamedPtr(deleteMe)));
                    }
                    else if (cursorNode.hasParent)
                    {
                        deleteMe = cursorNode.NextImmedSibling_Left(indent);
                        MyDebug.DPrint_eyeCatcher(DebugStuff.Global.sprintf("{0}Cursor was on the left, delete the sibling to the left {1}", indent, Dynamics.NamedPtr(deleteMe)));
                    }
                    else
                    {
                        // A cursor left of a node without a parent has nothing before it, so both
                        // active-node references are cleared and the method returns at the null
                        // check below.
                        APP.setNew_ActiveNode(indent, null);
                        APP.setActiveNode(indent, null, false);
                    }
                }
                if (deleteMe == null)
                    return;
                MyBase far_mb_deletion = deleteMe;
                // The first node is marked with the deleted selection type, recursively, before
                // the loop starts.
                deleteMe.DoSetSelected_Recur(indent, MyBase.eSelectType.deleted, false);

                MyBase new_cursor = cursorNode;
                MyDebug.DPrint(DebugStuff.Global.sprintf("{0} the actual doDelete loop: cnt {1}   new_cursor: {2}", indent, cnt, Dynamics.NamedPtr(new_cursor)));
                // do-while, so at least one node is deleted even when cnt is zero or negative. For
                // cnt 3 the test sees 2, 1, then 0, so three nodes go; each pass deletes the node
                // the previous pass chose as the new cursor.
                do
                {
                    MyDebug.DPrint(DebugStuff.Global.sprintf("{0} new_cursor: {1}           far_mb_deletion: {2}      orig_which: {3}", indent, Dynamics.NamedPtr(new_cursor), Dynamics.NamedPtr(far_mb_deletion), orig_which));
                    if (far_mb_deletion != null)
                    {
                        if (forward)
                        {
                            MyDebug.DPrint(DebugStuff.Global.sprintf("{0} forward: {1}           orig_which: {2}", indent, Dynamics.NamedPtr(far_mb_deletion), orig_which));
                            // The side is set on the node about to go so that NextCursor steps
                            // right from the correct place; an empty box or space is treated as a
                            // box cursor. The node itself is in the skip list so the walk cannot
                            // land on it.
                            if (far_mb_deletion.isEmptyBox || far_mb_deletion.isEmptySpace)
                                far_mb_deletion.WhichCursor = eCursorLoc.Box;
                            else
                                far_mb_deletion.WhichCursor = eCursorLoc.Right;
                            var skipList = new MyLinkedList<MyBase>();
                            skipList.Add(far_mb_deletion);
                            new_cursor = far_mb_deletion.NextCursor(indent, eCursorLoc.Right, skipList, true);
                            MyDebug.DPrint(DebugStuff.Global.sprintf("{0}  cnt {1}   new_cursor: {2}", indent, cnt, Dynamics.NamedPtr(new_cursor)));
                            // At the end of its row the walk comes out on the row itself: the
                            // cursor then stays after the symbol before the deleted one.
                            if (new_cursor is MyStack && (new_cursor as MyStack).Child_Contains_recur(far_mb_deletion))
                                new_cursor = far_mb_deletion.NextCursor_backSpace(indent);
                            else if (new_cursor != null)
                                new_cursor.WhichCursor = eCursorLoc.Left;
                        }
                        else if (orig_which != eCursorLoc.Left)
                        {
                            far_mb_deletion.WhichCursor = orig_which;
                            new_cursor = far_mb_deletion.NextCursor_backSpace(indent);
                            MyDebug.DPrint(DebugStuff.Global.sprintf("{0} !forward: {1}           orig_which: {2}", indent, Dynamics.NamedPtr(new_cursor), orig_which));
                        }
                        // If the walk landed on the node being deleted, the cursor is moved back
                        // one more step so it does not sit on removed content.
                        if (deleteMe == new_cursor)
                            new_cursor = deleteMe.NextCursor_backSpace(indent);
                    }
                    MyDebug.DPrint_eyeCatcher(DebugStuff.Global.sprintf("{0}     DELETING THIS  deleteMe: {1}", indent, Dynamics.NamedPtr(deleteMe)));
                    // The removal can hand back a replacement node; that node then takes the
                    // cursor, as a box cursor if it is an empty box or otherwise on the original
                    // side.
                    deleteMe.RemoveMe_LEB_Chk(indent, out MyBase replacement, forward, eCursorLoc.Left);
                    if (replacement != null)
                    {
                        new_cursor = replacement;
                        MyDebug.DPrint(DebugStuff.Global.sprintf("{0}  cnt {1}   new_cursor: {2}", indent, cnt, Dynamics.NamedPtr(new_cursor)));
                        if (new_cursor.isEmptyBox)
                            new_cursor.WhichCursor = eCursorLoc.Box;
                        else
                            new_cursor.WhichCursor = orig_which;
                    }
                    // With no cursor position left, the method returns at once, skipping the
                    // autosave, relayout and refresh below.
                    if (new_cursor == null)
                        return;
                    MyDebug.DPrint(DebugStuff.Global.sprintf("{0}     new_cursor: {1}           far_mb_deletion: {2}   calling APP.setNew_ActiveNode", indent, Dynamics.NamedPtr(new_cursor), Dynamics.NamedPtr(far_mb_deletion)));
                    // A cursor that is still the deleted node cannot be kept, so both active-node
                    // references are cleared and the loop ends early.
                    if (deleteMe == new_cursor)
                    {
                        APP.setNew_ActiveNode(indent, null);
                        APP.setActiveNode(indent, null, false);
                        MyDebug.DPrint(DebugStuff.Global.sprintf("{0}     new_cursor is what we deleted, just clear and bail", indent));
                        return;
                    }
                    // The new cursor becomes the active node and also the next node to delete, so
                    // repeated Del or Backspace keeps eating in the same direction.
                    APP.setNew_ActiveNode(indent, new_cursor);
                    far_mb_deletion = new_cursor;
                    deleteMe = new_cursor;
                } while (--cnt > 0);

                APP.DoAutoSave_Local(indent);
                // Relayout depends on the container. A drawn shape also recalculates the graphs of
                // its drawing. A row lays out its whole view stack, as a typed key does
                // (InsertAtCursor): laid out alone it would lose its section's column widths.
                if (drawnShape != null)
                {
                    // drawnShape was found before the loop, so it still refers to the container
                    // even after its content was removed.
                    drawnShape.CalcSizeLayout(indent, eDebug.Turn_Off, true, true, true);
                    drawnShape.Get_myDrawing(false)?.reCalcGraphs(indent);
                }
                else
                {
                    row.Get_myView_Stk(false)?.CalcSizeLayout(indent);
                }
                // Refreshes the container found before the loop rather than a deleted node.
                APP.RefreshMe(indent, row);
            }
            #endregion

            #region New Drawing
            /// <summary>
            /// Inserts an empty image template at relPt. Like the protractor, it hands the new
            /// shape back through shape_out; most other NewDrawing_ methods discard it. ctrlDown
            /// and shiftDown pass straight through to insertShape.
            /// </summary>
            public static void NewDrawing_Image(string indent, MyBase selectedDrawing, MyPoint relPt, out MyDrawnShape shape_out,
                bool ctrlDown, bool shiftDown)
            {
                insertShape(indent, ML.kEmptyImage, (MyDrawing)selectedDrawing, relPt,
                    out shape_out, ctrlDown, shiftDown);
            }
            /// <summary>
            /// Same as the image insert but with the protractor template, also returning the
            /// created shape to the caller.
            /// </summary>
            public static void NewDrawing_Protractor(string indent, MyBase selectedDrawing, MyPoint relPt, out MyDrawnShape shape_out, bool ctrlDown, bool shiftDown)
            {
                insertShape(indent, ML.kEmptyProtractor, (MyDrawing)selectedDrawing, relPt,
                    out shape_out, ctrlDown, shiftDown);
            }
            /// <summary>
            /// Every method from here on follows the same pattern: a fixed ML template, the drawing
            /// and point passed through, and the created shape discarded.
            /// </summary>
            public static void NewDrawing_Rectangle(string indent, MyBase selectedDrawing, MyPoint relPt, bool ctrlDown, bool shiftDown)
            {
                MyDrawnShape shape_out;
                insertShape(indent, ML.kNewRectangle, (MyDrawing)selectedDrawing, relPt, out shape_out, ctrlDown, shiftDown);
            }
            public static void NewDrawing_Square(string indent, MyBase selectedDrawing, MyPoint relPt, bool ctrlDown, bool shiftDown)
            {
                MyDrawnShape shape_out;
                insertShape(indent, ML.kNewSquare, (MyDrawing)selectedDrawing, relPt, out shape_out, ctrlDown, shiftDown);
            }
            public static void NewDrawing_Line(string indent, MyBase selectedDrawing, MyPoint relPt, bool ctrlDown, bool shiftDown)
            {
                MyDrawnShape shape_out;
                insertShape(indent, ML.kNewLine, (MyDrawing)selectedDrawing, relPt, out shape_out, ctrlDown, shiftDown);
            }
            public static void NewDrawing_Circle(string indent, MyBase selectedDrawing, MyPoint relPt, bool ctrlDown, bool shiftDown)
            {
                MyDrawnShape shape_out;
                insertShape(indent, ML.kNewCircle, (MyDrawing)selectedDrawing, relPt, out shape_out, ctrlDown, shiftDown);
            }
            public static void NewDrawing_UnitCircle(string indent, MyBase selectedDrawing, MyPoint relPt, bool ctrlDown, bool shiftDown)
            {
                MyDrawnShape shape_out;
                insertShape(indent, ML.kNewUnitCircle, (MyDrawing)selectedDrawing, relPt, out shape_out, ctrlDown, shiftDown);
            }
            public static void NewDrawing_Ellipse(string indent, MyBase selectedDrawing, MyPoint relPt, bool ctrlDown, bool shiftDown)
            {
                MyDrawnShape shape_out;
                insertShape(indent, ML.kNewEllipse, (MyDrawing)selectedDrawing, relPt, out shape_out, ctrlDown, shiftDown);
            }
            public static void NewDrawing_Arc(string indent, MyBase selectedDrawing, MyPoint relPt, bool ctrlDown, bool shiftDown)
            {
                MyDrawnShape shape_out;
                insertShape(indent, ML.kNewArc, (MyDrawing)selectedDrawing, relPt, out shape_out, ctrlDown, shiftDown);
            }
            public static void NewDrawing_ArcCircle(string indent, MyBase selectedDrawing, MyPoint relPt, bool ctrlDown, bool shiftDown)
            {
                MyDrawnShape shape_out;
                insertShape(indent, ML.kNewArcCircle, (MyDrawing)selectedDrawing, relPt, out shape_out, ctrlDown, shiftDown);
            }
            public static void NewDrawing_Point(string indent, MyBase selectedDrawing, MyPoint relPt, bool ctrlDown, bool shiftDown)
            {
                MyDrawnShape shape_out;
                insertShape(indent, ML.kNewPoint, (MyDrawing)selectedDrawing, relPt, out shape_out, ctrlDown, shiftDown);
            }
            /// <summary>
            /// The three Cell_Eq variants after this one differ only in the text-field template:
            /// degrees, radians or points.
            /// </summary>
            public static void NewDrawing_Cell_Eq(string indent, MyBase selectedDrawing, MyPoint relPt, bool ctrlDown, bool shiftDown)
            {
                MyDrawnShape shape_out;
                insertShape(indent, ML.kEmptyTextField, (MyDrawing)selectedDrawing, relPt, out shape_out, ctrlDown, shiftDown);
            }
            public static void NewDrawing_Cell_Eq_deg(string indent, MyBase selectedDrawing, MyPoint relPt, bool ctrlDown, bool shiftDown)
            {
                MyDrawnShape shape_out;
                insertShape(indent, ML.kEmptyText_Eq_deg, (MyDrawing)selectedDrawing, relPt, out shape_out, ctrlDown, shiftDown);
            }
            public static void NewDrawing_Cell_Eq_rad(string indent, MyBase selectedDrawing, MyPoint relPt, bool ctrlDown, bool shiftDown)
            {
                MyDrawnShape shape_out;
                insertShape(indent, ML.kEmptyText_Eq_rad, (MyDrawing)selectedDrawing, relPt, out shape_out, ctrlDown, shiftDown);
            }
            public static void NewDrawing_Cell_Eq_pts(string indent, MyBase selectedDrawing, MyPoint relPt, bool ctrlDown, bool shiftDown)
            {
                MyDrawnShape shape_out;
                insertShape(indent, ML.kEmptyText_Eq_pts, (MyDrawing)selectedDrawing, relPt, out shape_out, ctrlDown, shiftDown);
            }
            /// <summary>
            /// Triangle templates; the adjustable triangle is chosen through NewDrawing_Adj
            /// instead.
            /// </summary>
            public static void NewDrawing_Tri_R(string indent, MyBase selectedDrawing, MyPoint relPt, bool ctrlDown, bool shiftDown)
            {
                MyDrawnShape shape_out;
                insertShape(indent, ML.kEmptyTri_R, (MyDrawing)selectedDrawing, relPt, out shape_out, ctrlDown, shiftDown);
            }
            public static void NewDrawing_Tri_R3060(string indent, MyBase selectedDrawing, MyPoint relPt, bool ctrlDown, bool shiftDown)
            {
                MyDrawnShape shape_out;
                insertShape(indent, ML.kEmptyTri_R3060, (MyDrawing)selectedDrawing, relPt, out shape_out, ctrlDown, shiftDown);
            }
            public static void NewDrawing_Tri_Eq(string indent, MyBase selectedDrawing, MyPoint relPt, bool ctrlDown, bool shiftDown)
            {
                MyDrawnShape shape_out;
                insertShape(indent, ML.kEmptyTri_Eq, (MyDrawing)selectedDrawing, relPt, out shape_out, ctrlDown, shiftDown);
            }

            public static void NewDrawing_Grid(string indent, MyBase selectedDrawing, MyPoint relPt, bool ctrlDown, bool shiftDown)
            {
                MyDrawnShape shape_out;
                insertShape(indent, ML.kEmptyGrid, (MyDrawing)selectedDrawing, relPt, out shape_out, ctrlDown, shiftDown);
            }
            public static void NewDrawing_NumLine(string indent, MyBase selectedDrawing, MyPoint relPt, bool ctrlDown, bool shiftDown)
            {
                MyDrawnShape shape_out;
                insertShape(indent, ML.kEmptyNumLine, (MyDrawing)selectedDrawing, relPt, out shape_out, ctrlDown, shiftDown);
            }
            /// <summary>
            /// sides selects the template: 3 gives an adjustable triangle; any other value,
            /// including 4 or 0, gives the adjustable rectangle.
            /// </summary>
            public static void NewDrawing_Adj(string indent, MyBase selectedDrawing, MyPoint relPt, int sides, bool ctrlDown, bool shiftDown)
            {
                if (sides == 3)
                {
                    MyDrawnShape shape_out;
                    insertShape(indent, ML.kEmptyTri_Adj, (MyDrawing)selectedDrawing, relPt,
                        out shape_out, ctrlDown, shiftDown);
                    return;
                }
                {
                    MyDrawnShape shape_out;
                    insertShape(indent, ML.kEmptyRect_Adj, (MyDrawing)selectedDrawing, relPt,
                        out shape_out, ctrlDown, shiftDown);
                    return;
                }
            }
            public static void NewDrawing_Angle_Adj(string indent, MyBase selectedDrawing, MyPoint relPt, bool ctrlDown, bool shiftDown)
            {
                MyDrawnShape shape_out;
                insertShape(indent, ML.kEmptyAngle_Adj, (MyDrawing)selectedDrawing, relPt,
                    out shape_out, ctrlDown, shiftDown);
            }
            /// <summary>
            /// Only side counts 5, 6 and 8 have a case here, each inserting a polygon template. Any
            /// other count matches no case, so nothing is inserted and no shape is created.
            /// </summary>
            public static void NewDrawing_Poly(string indent, MyBase selectedDrawing, MyPoint relPt, int sides, bool ctrlDown, bool shiftDown)
            {
                switch (sides)
                {
                    case 5:
                        {
                            MyDrawnShape shape_out;
                            insertShape(indent, ML.kEmptyPoly_Hex, (MyDrawing)selectedDrawing, relPt,
                                out shape_out, ctrlDown, shiftDown);
                            break;
                        }
                    case 6:
                        {
                            MyDrawnShape shape_out;
                            insertShape(indent, ML.kEmptyPoly_Pent, (MyDrawing)selectedDrawing, relPt,
                                out shape_out, ctrlDown, shiftDown);
                            break;
                        }
                    case 8:
                        {
                            MyDrawnShape shape_out;
                            insertShape(indent, ML.kEmptyPoly_Oct, (MyDrawing)selectedDrawing, relPt,
                                out shape_out, ctrlDown, shiftDown);
                            break;
                        }
                }
            }
            /// <summary>
            /// Free drawing always passes false for both modifier flags, whatever keys are held.
            /// </summary>
            public static void NewDrawing_FreeDraw(string indent, MyBase selectedDrawing, MyPoint relPt)
            {
                MyDrawnShape shape_out;
                insertShape(indent, ML.kEmptyFreeDraw, (MyDrawing)selectedDrawing, relPt, out shape_out, false, false);
            }
            #endregion


        }
    }
}
