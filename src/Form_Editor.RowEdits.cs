/*
 * Carries out the editor's row-level commands: recoloring a row, pasting a copied row, inserting
 * rows, comment rows, drawings, sections, tabs and line breaks, and deleting rows, drawings and
 * cell contents. Most insert paths build the new node from an XML string and hand it to
 * doInsertNewRow. That method places the node next to an anchor row in its section, relabels the
 * rows, recalculates the layout, autosaves and refreshes. Every method reads or updates the shared
 * APP state, such as the selection, the clipboards and the active node. DeleteRows calls DeleteRow
 * once per item and lets only the last call do the layout, refresh and autosave.
 */
using System.Windows.Forms;
using TMA_Cloud;
using DebugStuff;
using System.Timers;
using static DebugStuff.Global;

namespace FenvaTra
{
    public partial class MyForms
    {
        #region Form_Editor
        public partial class Form_Editor : MyFormType
        {
            // ****************************************************************************************
            // **************** Methods for DiagWin: Button Actions

            // *********************************************
            public static void ColorRow(string indent, MyBase selectedCell, int color, bool skipSave = false, bool from_recolor = false)
            {
                // find the row corresponding to the left button

                if (selectedCell == null)
                {
                    return;
                }
                MyEqRowCmt selected_Cmt;
                MyComment selected_Com;
                MyEqRow selected_Row;
                MyPage selected_Page;
                // This Get_Parents overload returns the comment row, comment, equation row and
                // page that enclose the cell. Any of them may be null, so each block below checks
                // its own.
                selectedCell.Get_Parents(indent, out selected_Cmt, out selected_Com, out selected_Row, out selected_Page);
                MyEqRowDrw selected_Drw = selectedCell.Get_myEqRowDrw(false);
                if (selected_Row != null)
                {
                    // Clearing first means a row that held another color before ends up with only
                    // the new one, not a mix of both.
                    ClearRowColors(indent, selected_Row, skipSave);
                    switch (color)
                    {
                        case 1:
                            selected_Row.Label._myAttr.setColor_1();
                            selected_Row.RightCell._myAttr.setColor_1();
                            // The note takes its colors from RightCell's attributes, so it must
                            // run after RightCell has been recolored on the line above. Rows
                            // without a note or a button skip those calls through the ?. operator.
                            selected_Row.RightCell.GetChild_myRowNote()?.setRowNoteColors(indent, selected_Row.RightCell._myAttr);
                            selected_Row.Balance._myAttr.setColor_1();
                            selected_Row.LeftCell._myAttr.setColor_1();
                            selected_Row.RightCell.GetChild_myRowButton()?._myAttr.setColor_1();
                            break;
                        case 2:
                            selected_Row.Label._myAttr.setColor_2();
                            selected_Row.RightCell._myAttr.setColor_2();
                            selected_Row.RightCell.GetChild_myRowNote()?.setRowNoteColors(indent, selected_Row.RightCell._myAttr);
                            selected_Row.Balance._myAttr.setColor_2();
                            selected_Row.LeftCell._myAttr.setColor_2();
                            selected_Row.RightCell.GetChild_myRowButton()?._myAttr.setColor_2();
                            break;
                        case 3:
                            selected_Row.Label._myAttr.setColor_3();
                            selected_Row.RightCell._myAttr.setColor_3();
                            selected_Row.RightCell.GetChild_myRowNote()?.setRowNoteColors(indent, selected_Row.RightCell._myAttr);
                            selected_Row.Balance._myAttr.setColor_3();
                            selected_Row.LeftCell._myAttr.setColor_3();
                            selected_Row.RightCell.GetChild_myRowButton()?._myAttr.setColor_3();
                            break;
                        case 4:
                            selected_Row.Label._myAttr.setColor_4();
                            selected_Row.RightCell._myAttr.setColor_4();
                            selected_Row.RightCell.GetChild_myRowNote()?.setRowNoteColors(indent, selected_Row.RightCell._myAttr);
                            selected_Row.Balance._myAttr.setColor_4();
                            selected_Row.LeftCell._myAttr.setColor_4();
                            selected_Row.RightCell.GetChild_myRowButton()?._myAttr.setColor_4();
                            break;
                        case 5:
                            selected_Row.Label._myAttr.setColor_5();
                            selected_Row.RightCell._myAttr.setColor_5();
                            selected_Row.RightCell.GetChild_myRowNote()?.setRowNoteColors(indent, selected_Row.RightCell._myAttr);
                            selected_Row.Balance._myAttr.setColor_5();
                            selected_Row.LeftCell._myAttr.setColor_5();
                            selected_Row.RightCell.GetChild_myRowButton()?._myAttr.setColor_5();
                            break;
                    }
                }
                // find the cmt corresponding to the left button
                if (selected_Cmt != null)
                {
                    // A comment row only colors its label and comment text. It has no cells,
                    // balance, note or button.
                    ClearRowColors(indent, selected_Cmt, skipSave);
                    switch (color)
                    {
                        case 1:
                            selected_Cmt.Label._myAttr.setColor_1();
                            selected_Cmt.Comment._myAttr.setColor_1();
                            break;
                        case 2:
                            selected_Cmt.Label._myAttr.setColor_2();
                            selected_Cmt.Comment._myAttr.setColor_2();
                            break;
                        case 3:
                            selected_Cmt.Label._myAttr.setColor_3();
                            selected_Cmt.Comment._myAttr.setColor_3();
                            break;
                        case 4:
                            selected_Cmt.Label._myAttr.setColor_4();
                            selected_Cmt.Comment._myAttr.setColor_4();
                            break;
                        case 5:
                            selected_Cmt.Label._myAttr.setColor_5();
                            selected_Cmt.Comment._myAttr.setColor_5();
                            break;
                    }
                }
                // find the drw corresponding to the left button
                if (selected_Drw != null)
                {
                    // A drawing row colors its label, its drawing and its own attributes.
                    ClearRowColors(indent, selected_Drw, skipSave);
                    switch (color)
                    {
                        case 1:
                            selected_Drw.Label._myAttr.setColor_1();
                            selected_Drw.Drawing._myAttr.setColor_1();
                            selected_Drw._myAttr.setColor_1();
                            break;
                        case 2:
                            selected_Drw.Label._myAttr.setColor_2();
                            selected_Drw.Drawing._myAttr.setColor_2();
                            selected_Drw._myAttr.setColor_2();
                            break;
                        case 3:
                            selected_Drw.Label._myAttr.setColor_3();
                            selected_Drw.Drawing._myAttr.setColor_3();
                            selected_Drw._myAttr.setColor_3();
                            break;
                        case 4:
                            selected_Drw.Label._myAttr.setColor_4();
                            selected_Drw.Drawing._myAttr.setColor_4();
                            selected_Drw._myAttr.setColor_4();
                            break;
                        case 5:
                            selected_Drw.Label._myAttr.setColor_5();
                            selected_Drw.Drawing._myAttr.setColor_5();
                            selected_Drw._myAttr.setColor_5();
                            break;
                    }
                }
                // wait until after colors set to store xml for undo
                if ((selected_Page != null) && (from_recolor == false))
                {
                    // The undo snapshot is taken only here, after all color changes, so one undo
                    // step restores the whole recolor. Callers that pass from_recolor get no
                    // snapshot from this method.
                    selected_Page.Page_UndoXmlList_Append(indent);
                    // ColorRow is kind of a fake because it handles multiple selection itself
                    if (!skipSave)
                    {
                        // When the caller works through a multi-selection with skipSave set, it is
                        // expected to refresh once at the end, so each call skips its own refresh.
                        APP.RefreshMe(indent, selected_Page?.Get_myView_Stk(false));
                    }
                }
            }
            // *********************************************
            public static void PasteRow(string indent, MyBase row = null, bool insertAfter = false)
            {
                MyBase selected = APP.getSelected_Row_Cmt_Or_Drawing();
                if (selected == null)
                {
                    APP.SendMsgBox_OK(indent, "Please select row for paste", myDoNothing_OK);
                    return;
                }
                if (row != null)
                {
                    // first: see if we can locate the xml
                    MySection selected_Sec = selected.Get_mySection(false);
                    if (selected_Sec == null)
                    {
                        APP.SendMsgBox_OK(indent, "Please select cell or row", myDoNothing_OK);
                        return;
                    }
                    bool is_valid = false;
                    // The clipboard is parsed into a fresh node tree. A null result means it held
                    // no usable XML, and the next check rejects anything that parsed but is not an
                    // equation row.
                    MyBase new_node = ML.MakeFromXml(indent, APP.ClipBoard_xml, false, null, ref is_valid);
                    if (new_node == null)
                    {
                        // block copy for invalid xml
                        APP.SendMsgBox_OK(indent, "Clipboard doesn't contain a valid row", myDoNothing_OK);
                        return;
                    }
                    if (!(new_node is MyEqRow))
                    {
                        // block copy if this isn't a row button 
                        APP.SendMsgBox_OK(indent, "Clipboard doesn't contain a valid row", myDoNothing_OK);
                        return;
                    }
                    MyEqRow row2 = (MyEqRow)new_node;
                    // row may be a cell or node inside a row, so it is lifted to its enclosing
                    // equation row before taking its section and index.
                    row = row.Get_myEqRow(false);
                    MyDebug.DPrint(
                        sprintf("{0}after insert", indent));
                    MySection target_sec = row.Get_mySection(false);
                    int rowIdx = row.myIndex;
                    if (insertAfter)
                    {
                        target_sec.myInsertChildAfter(indent, row2, row);
                    }
                    else
                    {
                        // Without insertAfter, the clipboard row is added at the target's current
                        // index. For example, with the target at index 2, the new row takes index
                        // 2 and the target moves down.
                        target_sec.myAddChild(indent, row2, true, rowIdx);
                    }
                    // The row selection list is cleared only when the permission check on the page
                    // the rows were copied from passes.
                    if (CheckHavePermission(indent, APP.RowsCopiedFrom_page, false))
                    {
                        APP.Selected_Row_List__Clr(indent);
                    }
                    // automatically relabel the unlabeled rows
                    target_sec.reorderLabels(indent);
                    APP.DoAutoSave_Local(indent);
                    // locate the node that has a cursor in the tree
                    zoomDiagWin_Current(indent, false);
                    target_sec.Get_myView_Stk(false).CalcSizeLayout(indent);
                    // The undo snapshot is appended last, after relabeling and layout, so it
                    // records the finished state.
                    target_sec.Get_myPage(false)?.Page_UndoXmlList_Append(indent);
                }
            }

            /// <summary>
            /// Inserts an empty equation row below selectedRow, or above it when above is true. It
            /// then puts the cursor at the left edge of the new row's left cell and records an undo
            /// step.
            /// </summary>
            public static void InsertRow(string indent, MyBase selectedRow, bool above = false)
            {
                if (selectedRow == null)
                {
                    return;
                }
                MyPage selected_Page;
                MySection selected_Sec;
                MyEqRow selected_Row;
                // This overload returns the page, section and equation row that enclose
                // selectedRow. Both section and page are required before inserting.
                selectedRow.Get_Parents(indent, out selected_Page, out selected_Sec, out selected_Row);
                if ((selectedRow != null) && (selected_Sec != null) && (selected_Page != null))
                {
                    string left_attrs_str = CloudML.kDefaultBalance;
                    // get current attrs for export balance
                    if (selectedRow is MyEqRow)
                    {
                        // When the anchor is itself an equation row, its balance element's XML is
                        // reused. The new row then keeps the anchor's balance attributes instead
                        // of the CloudML default.
                        left_attrs_str = (selectedRow as MyEqRow).Balance.getXml(indent, true);
                    }
                    // The row XML holds a label, then a left cell with an empty box stack, the
                    // balance element, and a right cell with an empty box stack. Both cells use
                    // row 1, with the column constants for left and right.
                    string newEmptyRow_xml =
                        " <my_eqrow " + MyAttrs.attr___my_newrow() + ">" +
                        CloudML.kEmptyLabel +
                        "<my_cell     " + MyAttrs.attr___my_row(1) + MyAttrs.attr___my_col(MyEqRow.kLeft_myCol) + ">" +
                        CloudML.kEmptyBoxStk +
                        "</my_cell>" +
                        left_attrs_str +
                        "<my_cell     " + MyAttrs.attr___my_row(1) + MyAttrs.attr___my_col(MyEqRow.kRight_myCol) + ">" +
                        CloudML.kEmptyBoxStk +
                        "</my_cell>  </my_eqrow>";
                    // insert the new child
                    object newRowObj = doInsertNewRow(indent, selected_Sec, selectedRow, newEmptyRow_xml, above);
                    // doInsertNewRow returns null when the XML did not produce a row type or no
                    // anchor row could be found. In that case the cursor, scroll and undo state
                    // are left untouched.
                    if (newRowObj != null)
                    {
                        MyBase newActiveObj = null;
                        if (newRowObj is MyEqRow)
                        {
                            newActiveObj = (newRowObj as MyEqRow).LeftCell.GetCursorFar(indent, eCursorLoc.Left);
                        }
                        else if (newRowObj is MyEqRowCmt)
                        {
                            // A comment row takes the cursor at its far right end instead of a
                            // cell's left edge.
                            newActiveObj = (newRowObj as MyEqRowCmt).GetCursorFar(indent, eCursorLoc.Right);
                        }
                        APP.setNew_ActiveNode(indent, newActiveObj);
                        // Scrolls so that the newly active node is visible.
                        APP.autoScroll_Y_Offset(indent, APP.New_ActiveNode);
                        selected_Page?.Page_UndoXmlList_Append(indent);
                    }
                }
            }
            /// <summary>
            /// Inserts an empty comment row directly above the row, comment row or drawing row that
            /// contains selectedCell. Nothing is inserted unless one of those, its section and its
            /// page are all found.
            /// </summary>
            public static void InsertRowCmtAbove(string indent, MyBase selectedCell)
            {
                if (selectedCell == null)
                {
                    return;
                }
                MyPage selected_Page;
                MySection selected_Sec;
                MyEqRow selected_Row;
                MyEqRowCmt selected_Cmt;
                selectedCell.Get_Parents(indent, out selected_Page, out selected_Sec, out selected_Row, out selected_Cmt);
                MyEqRowDrw selected_Drw = selectedCell.Get_myEqRowDrw(false);
                if ((selected_Row != null) || (selected_Cmt != null) || (selected_Drw != null))
                {
                    if ((selected_Sec != null) && (selected_Page != null))
                    {
                        // The anchor is the non-null one among the equation row, comment row and
                        // drawing row.
                        MyBase selected_EqRwEtc = MyBase.getNonNull(selected_Row, selected_Cmt, selected_Drw);
                        // insert the new child above the selected row
                        bool above = true;
                        doInsertNewRow(indent, selected_Sec, selected_EqRwEtc, CloudML.kEmptyCmtRow, above);
                    }
                }
            }
            /// <summary>
            /// Inserts a tab node next to the active text node, then makes the tab the active node
            /// with its cursor on the right.
            /// </summary>
            public static void InsertTextTab(string indent, MyBase activeNode)
            {
                // A node with no parent has no sibling list to insert into, so the command does
                // nothing.
                if ((activeNode == null) || (activeNode.hasParent == false))
                {
                    return;
                }
                // make an empty box
                MyNode new_node =
                  (MyNode)ML.MakeFromXml(indent, CloudML.kTextTab);
                // chk if inserting left or right of cursor
                int newChild_pos = activeNode.myIndex;
                // drop the \t at the index just after rt
                if (activeNode.WhichCursor == eCursorLoc.Right)
                {
                    newChild_pos++;
                }
                // insert new node after the curr node (activeNode) type:  MyNode
                activeNode._myParent.myAddChild(indent, new_node, true, newChild_pos);
                // if parent has font, give it to new child
                FontDef nodeFD = null;
                // A MyNode carries its font in _myFontDef, and any other active node is read as a
                // MyStack with _myStkFontDef.
                if (activeNode is MyNode)
                {
                    nodeFD = (activeNode as MyNode)._myFontDef;
                }
                else
                {
                    nodeFD = (activeNode as MyStack)._myStkFontDef;
                }
                if (nodeFD != null)
                {
                    // A new FontDef is built from the source font so the inserted node has its own
                    // font object, not the one held by the active node.
                    FontDef newFD = new FontDef(nodeFD);
                    new_node._myFontDef = newFD;
                }
                // The layout is recalculated before the new node becomes active, so its position
                // and size are already known.
                activeNode.Get_myView_Stk(false).CalcSizeLayout(indent);
                // trying to fix focus problems relative to enterkey focus
                new_node.WhichCursor = eCursorLoc.Right;
                APP.setNew_ActiveNode(indent, new_node);
                // autosave new state
                APP.DoAutoSave_Local(indent);
                APP.RefreshMe(indent, activeNode);
            }
            /// <summary>
            /// Does the same as InsertTextTab but inserts a line-break node from
            /// CloudML.kTextNewLine. It also calls DumpAll on the enclosing cell, if there is one,
            /// after the layout pass.
            /// </summary>
            public static void InsertTextNewLine(string indent, MyBase activeNode)
            {
                if ((activeNode == null) || (activeNode.hasParent == false))
                {
                    return;
                }
                // make an empty box
                MyNode new_node =
                  (MyNode)ML.MakeFromXml(indent, CloudML.kTextNewLine);

                // chk if inserting left or right of cursor
                int newChild_pos = activeNode.myIndex;
                // drop the \t at the index just after rt
                if (activeNode.WhichCursor == eCursorLoc.Right)
                {
                    newChild_pos++;
                }

                // insert new node after the curr node (activeNode) type:  MyNode
                activeNode._myParent.myAddChild(indent, new_node, true, newChild_pos);

                // if parent has font, give it to new child
                FontDef nodeFD;
                // Same font inheritance as for the tab: the font comes from the MyNode or the
                // MyStack and is copied into a new FontDef.
                if (activeNode is MyNode)
                {
                    nodeFD = (activeNode as MyNode)._myFontDef;
                }
                else
                {
                    nodeFD = (activeNode as MyStack)._myStkFontDef;
                }
                if (nodeFD != null)
                {
                    FontDef newFD = new FontDef(nodeFD);
                    new_node._myFontDef = newFD;
                }
                activeNode.Get_myView_Stk(false).CalcSizeLayout(indent);
                activeNode.Get_myCell(false)?.DumpAll(indent);
                // trying to fix focus problems relative to enterkey focus
                new_node.WhichCursor = eCursorLoc.Right;
                APP.setNew_ActiveNode(indent, new_node);
                // autosave new state
                APP.DoAutoSave_Local(indent);
                APP.RefreshMe(indent, activeNode);
            }
            /// <summary>
            /// Starts a new section at the row that contains selectedCell. It inserts an empty
            /// comment row and an empty equation row in front of that row, then selects both and
            /// groups them with GroupIntoSection.
            /// </summary>
            public static void InsertSection(string indent, MyBase selectedCell)
            {
                if (selectedCell == null)
                {
                    return;
                }
                MyPage selected_Page;
                MySection selected_Sec;
                MyEqRow selected_Row;
                MyEqRowCmt selected_Cmt;
                selectedCell.Get_Parents(indent, out selected_Page, out selected_Sec, out selected_Row, out selected_Cmt);
                MyEqRowDrw selected_Drw = selectedCell.Get_myEqRowDrw(false);
                if ((selected_Row != null) || (selected_Cmt != null) || (selected_Drw != null))
                {
                    if ((selected_Sec != null) && (selected_Page != null))
                    {
                        MyBase selected_EqRwEtc = MyBase.getNonNull(selected_Row, selected_Cmt, selected_Drw);
                        // make an empty box
                        MyEqRowCmt new_cmt =
                          (MyEqRowCmt)ML.MakeFromXml(indent, CloudML.kEmptyCmtRow);
                        MyEqRow new_row =
                          (MyEqRow)ML.MakeFromXml(indent, CloudML.kEmptyRow);
                        MySection parent_sec = selected_EqRwEtc.Get_mySection(false);
                        parent_sec.myAddChild(indent, new_cmt, true, selected_EqRwEtc.myIndex);
                        // The anchor's myIndex is read again for the second insert. If the first
                        // insert moved the anchor down, the equation row ends up between the new
                        // comment row and the anchor.
                        parent_sec.myAddChild(indent, new_row, true, selected_EqRwEtc.myIndex);
                        APP.Selected_Row_List_Add(indent, new_cmt);
                        APP.Selected_Row_List_Add(indent, new_row);
                        // Single-item selections are cleared so that GroupIntoSection works from
                        // the multi-row list, which now includes the two new rows.
                        APP.setSelected_EqRowCmt(indent, null);
                        APP.setSelected_EqRow(indent, null);
                        APP.setSelected_EqRowDrw(indent, null);
                        APP.setSelected_Drawing(indent, null);
                        GroupIntoSection(indent);
                    }
                }
            }
            /// <summary>
            /// Inserts a row built from the caller's initial_xml after the row, comment row or
            /// drawing row that contains selectedCell. It then moves the cursor into the new row
            /// and, for a comment row, selects it.
            /// </summary>
            public static void InsertRowCmt(string indent, MyBase selectedCell, string initial_xml)
            {
                if (selectedCell == null)
                {
                    return;
                }
                MyPage selected_Page;
                MySection selected_Sec;
                MyEqRow selected_Row;
                MyEqRowCmt selected_Cmt;
                selectedCell.Get_Parents(indent, out selected_Page, out selected_Sec, out selected_Row, out selected_Cmt);
                MyEqRowDrw selected_Drw = selectedCell.Get_myEqRowDrw(false);
                if ((selected_Row != null) || (selected_Cmt != null) || (selected_Drw != null))
                {
                    if ((selected_Sec != null) && (selected_Page != null))
                    {
                        MyBase selected_EqRwEtc = MyBase.getNonNull(selected_Row, selected_Cmt, selected_Drw);
                        // All clipboards are cleared before inserting.
                        APP.Clr_AllClipBoards_xml(indent);
                        // insert the new child
                        object newRowObj = doInsertNewRow(indent, selected_Sec, selected_EqRwEtc, initial_xml);
                        if (newRowObj != null)
                        {
                            // The form selection is cleared before the new row's cursor and
                            // selection are set, so the old selection does not remain.
                            APP.UnSelectForm(indent);
                            MyBase newActiveObj = null;
                            if (newRowObj is MyEqRow)
                            {
                                newActiveObj = (newRowObj as MyEqRow).LeftCell.GetCursorFar(indent, eCursorLoc.Left);
                            }
                            else if (newRowObj is MyEqRowCmt)
                            {
                                newActiveObj = (newRowObj as MyEqRowCmt).GetCursorFar(indent, eCursorLoc.Right);
                                (newRowObj as MyEqRowCmt).DumpAll(indent);
                                // A new comment row becomes the selected comment row, and its
                                // comment child becomes the selected comment. Later commands on
                                // the selection then act on it.
                                APP.setSelected_EqRowCmt(indent, newRowObj as MyEqRowCmt);
                                APP.setSelected_MyComment(indent, (newRowObj as MyEqRowCmt).GetChild_myComment());
                            }
                            APP.setNew_ActiveNode(indent, newActiveObj);
                            APP.autoScroll_Y_Offset(indent, APP.New_ActiveNode);
                            // Unlike most methods here, the refresh goes through the form
                            // instance's refreshMe rather than APP.RefreshMe.
                            _this_.refreshMe(indent);
                        }
                    }
                }
            }
            /// <summary>
            /// Inserts a drawing row after the row, drawing row or comment row that encloses
            /// selected. It uses the drawing on the clipboard if there is one, and an empty drawing
            /// otherwise.
            /// </summary>
            public static void InsertDrawing(string indent, MyBase selected)
            {
                if (selected == null)
                {
                    return;
                }
                MyPage selected_Page;
                MySection selected_Sec;
                MyEqRow selected_Row;
                MyEqRowDrw selected_Drw;
                MyEqRowCmt selected_Cmt;
                MyCell selected_Cell;
                MatrixCell selected_MatCell;
                // This overload also returns the drawing row, cell and matrix cell. Only the page,
                // section and the three row kinds are used here.
                selected.Get_Parents(indent, out selected_Page, out selected_Sec, out selected_Row, out selected_Drw, out selected_Cmt, out selected_Cell, out selected_MatCell);
                if ((selected_Sec != null) && (selected_Page != null))
                {
                    MyBase selected_EqRwEtc = MyBase.getNonNull(selected_Row, selected_Drw, selected_Cmt);
                    if (selected_EqRwEtc != null)
                    {
                        // create an empty row to paste drawing into
                        if (APP.isValid(APP.ClipBoard_Drawing_xml))
                        {
                            // The drawing clipboard is used only when APP.isValid accepts its XML.
                            doInsertNewRow(indent, selected_Sec, selected_EqRwEtc, APP.ClipBoard_Drawing_xml);
                        }
                        else
                        {
                            doInsertNewRow(indent, selected_Sec, selected_EqRwEtc, CloudML.kEmptyDrawing);
                        }
                        // now clear the clipboard of the pasted drawing so it will act empty
                        APP.Clr_AllClipBoards_xml(indent);
                    }
                }
            }
            /// <summary>
            /// Parses xml and places the result in section, after afterRow or at afterRow's index
            /// when above is set. It then relabels, fixes the cursor, rebuilds the layout,
            /// autosaves and refreshes, and returns the new node. It returns null when the XML is
            /// not an equation, comment or drawing row, or when no enclosing row can be found for
            /// afterRow. Callers test the returned type to decide where the cursor goes.
            /// </summary>
            public static object doInsertNewRow(string indent, MySection section, MyBase afterRow, string xml, bool above = false)
            {
                MyDebug.DPrint(sprintf("{0}xml: {1}", indent, xml));
                MyBase current_obj = null;
                bool is_valid = false;
                // current_obj is passed by ref and may be filled while parsing. If it is, it
                // becomes the active node near the end.
                MyBase new_Act = ML.MakeFromXml(indent, xml, false, null, ref is_valid, false, false, false, ref current_obj);
                if ((!(new_Act is MyEqRow)) && (!(new_Act is MyEqRowCmt)) && (!(new_Act is MyEqRowDrw)))
                {
                    MyDebug.DPrint_eyeCatcher(sprintf("{0}  only insert these types of rows, got: {1}",
                        indent, new_Act?.namedPtr));
                    return null;
                }
                // optional:  if afterRow isn't rows, back up to parent row/drw/cmt
                if ((!(afterRow is MyEqRow)) && (!(afterRow is MyEqRowCmt)) && (!(afterRow is MyEqRowDrw)))
                {
                    // When afterRow is a cell or a node inside a row, the enclosing equation,
                    // comment or drawing row is used as the anchor instead.
                    afterRow.Get_Parents(indent, out MyEqRow eq_r, out MyCell _, out MyEqRowCmt cmt_r, out MyEqRowDrw drw_r, out MyDrawing _);
                    afterRow = MyBase.getNonNull(eq_r, cmt_r, drw_r);
                    if (afterRow == null)
                    {
                        MyDebug.DPrint(sprintf("{0}no valid row chosen", indent));
                        return null;
                    }
                }
                // insert the new child after selectedChild
                if (!above)
                {
                    section.myInsertChildAfter(indent, new_Act, afterRow);
                }
                else
                {
                    // With above set, the new row takes the anchor's index, which pushes the
                    // anchor one place down.
                    section.myInsertChildAt(indent, new_Act, afterRow.myIndex);
                }
                MyDebug.DPrint(sprintf("{0}after insert", indent));
                // automatically relabel the unlabeled rows
                section.DoRowLabels(indent);
                // optional:  if we're copying from a row, set new left cell width to that amount
                if ((afterRow is MyEqRow) && (new_Act is MyEqRow))
                {
                    // ChildAt(1) is taken as the new row's left cell; in the XML built by
                    // InsertRow the label is child 0 and the left cell child 1. The cell's fixed
                    // minimum is cleared before setting the width. Both the pixel width myW and
                    // my_widthp are copied. For example, an anchor left cell 240 wide gives the
                    // new left cell a width of 240.
                    MyBase new_cell = new_Act.ChildAt(1);
                    new_cell.ClearFixedMinSize(indent);
                    int new_w = (afterRow as MyEqRow).LeftCell.myW;
                    int new_wp = (afterRow as MyEqRow).LeftCell._myAttr.my_widthp;
                    new_cell.Set_Width(indent, new_w);
                    new_cell._myAttr.my_widthp = new_wp;
                }
                // optional:  if we're inserting a cmt, cursor should be far as we can get
                if (new_Act is MyEqRowCmt)
                {
                    // A new comment row takes the cursor at its far right end.
                    MyBase cursor_cmt = (new_Act as MyEqRowCmt).GetCursorFar(indent, eCursorLoc.Right);
                    APP.setNew_ActiveNode(indent, cursor_cmt);
                }
                // rebuild the page layout
                zoomDiagWin_Current(indent, false);
                section.Get_myView_Stk(false)?.CalcSizeLayout(indent);
                // current_object was valid, set it back
                if (current_obj != null)
                {
                    // A node recorded during parsing overrides the comment cursor set above,
                    // because this call runs later.
                    APP.Set_NewActiveNode(indent, current_obj);
                }
                APP.DoAutoSave_Local(indent);
                APP.RefreshMe(indent, section);
                // The new node is returned as object, and callers check whether it is an MyEqRow
                // or MyEqRowCmt.
                return new_Act;
            }
            // *********************************************
            public static void DeleteRows(string indent, MyLinkedList<MyBase> list)
            {
                if (APP.isValid(list))
                {
                    MyPage page = null;
                    bool calcOnLastPass = false;
                    // The loop runs over an array copy of list taken before any delete.
                    MyForEach<MyBase> fe = new MyForEach<MyBase>(list.ToArray(), false);
                    while (fe.inRange)
                    {
                        // if we are deleting more than one row
                        // the matching along the way will interfere with the total delete
                        // so we disable it - for checking fixed focus
                        if (fe.idx == list.Count - 1)
                        {
                            calcOnLastPass = true;
                        }
                        if (page == null)
                        {
                            // The page is taken from the first item that has one. The final layout
                            // and refresh below apply only to that page.
                            page = fe.current.Get_myPage(false);
                        }
                        DeleteRow(indent, fe.current, (calcOnLastPass == false));
                        fe.next();
                    }
                    page?.Get_myView_Stk(false)?.CalcSizeLayout(indent);
                    APP.RefreshMe(indent, page);
                }
            }
            /// <summary>
            /// Removes the equation row, comment row or drawing row that contains selected. If it
            /// was its section's only child, the section goes too, unless that section is the
            /// page's only child. The layout, refresh and autosave are skipped when skipCalcRefresh
            /// is set.
            /// </summary>
            public static void DeleteRow(string indent, MyBase selected, bool skipCalcRefresh = false)
            {
                bool deleted = false;
                if (selected == null)
                {
                    MyDebug.DPrint(sprintf("{0}Nothing selected:",
                        indent));
                    return;
                }
                MyDebug.DPrint(sprintf("{0}selected: {1}",
                    indent, selected.namedPtr));
                selected.Get_Parents(indent, out MyPage selected_Page, out MySection selected_Sec, out MyEqRow selected_Row, out MyEqRowCmt selected_Cmt);
                MyEqRowDrw selected_Drw = selected.Get_myEqRowDrw(false);
                if ((selected_Row != null) || (selected_Cmt != null) || (selected_Drw != null))
                {
                    if ((selected_Sec != null) && (selected_Page != null))
                    {
                        // The structural removal happens only when the selected page is the
                        // topmost page. Otherwise the code falls through to the note reload and
                        // selection clearing.
                        if (APP.getTopmostMyPage() == selected_Page)
                        {
                            // If we have just one child left in this section, remove the section
                            if (selected_Sec.Count == 1)
                            {
                                // A section with one child is removed whole when its parent holds
                                // other children. For example, deleting the only row of the second
                                // of three sections removes that section.
                                if ((selected_Sec._myParent != null) && (selected_Sec._myParent.Count > 1))
                                {
                                    selected_Sec.RemoveMe(indent);
                                }
                                else
                                {
                                    // hit case where section 1 has one empty cmt and we're trying to delete it
                                    // in that case we clear it and replace it with a new blank cmt
                                    selected_Cmt?.Comment?.RemoveMe(indent);
                                    bool is_valid = false;
                                    MyBase new_node = ML.MakeFromXml(indent, CloudML.kEmptyCmt, false, null, ref is_valid);
                                    selected_Cmt?.myAddChild(indent, new_node, false, -1);
                                }
                            }
                            else
                            {
                                if (selected_Cmt != null)
                                {
                                    // If we have 2 or more children in this section, remove specific child
                                    // selected_Cmt is infact a child of the section, otherwise could use RemoveMe or selected.RemoveMe here
                                    selected_Sec.Soft_RemoveLayoutChild(indent, selected_Cmt);
                                }
                                else if (selected_Row != null || selected_Drw != null)
                                {
                                    // Equation and drawing rows are removed the same way as
                                    // comment rows, through Soft_RemoveLayoutChild on the section.
                                    selected_Sec.Soft_RemoveLayoutChild(indent, MyBase.getNonNull(selected_Row, selected_Drw));
                                }
                            }
                            // Labels are renumbered across the whole page, not just the section
                            // the row left.
                            selected_Page.reorderLabels(indent);
                            // build the new layout
                            if (!skipCalcRefresh)
                            {
                                selected_Page?.Get_myView_Stk(false)?.CalcSizeLayout(indent);
                                APP.RefreshMe(indent, selected_Page);
                                // deleted records that a refresh already ran, so the one further
                                // down is not repeated.
                                deleted = true;
                            }
                        }
                        string page_xml_after_delete = selected_Page.getXml_MyPage(indent, "", false, false);
                        // Note shapes are reloaded from the page after the structural change.
                        selected_Page.reLoadNoteShapes(indent);
                        // clear any selected fields, including any multi-select pointers
                        APP.clearSelected_Fields(indent);
                        // rebuild layout from MyPage
                        if (!skipCalcRefresh)
                        {
                            if (!deleted)
                            {
                                APP.RefreshMe(indent, selected_Page);
                            }
                            // The autosave runs only when skipCalcRefresh is false, so in
                            // DeleteRows only the call for the last item saves.
                            APP.DoAutoSave_Local(indent);
                        }
                    }
                }
            }
            /// <summary>
            /// Deletes the row that contains selectedDrawing through DeleteRow, with the full
            /// layout, refresh and autosave.
            /// </summary>
            public static void DeleteDrawing(string indent, MyBase selectedDrawing)
            {
                // If a drawing is on clipboard it has been copied but we are removing selectedDrawing (& sec if necessary)
                if (selectedDrawing == null)
                {
                    MyDebug.DPrint(
                          sprintf("{0}Nothing selected:", indent));
                    return;
                }
                DeleteRow(indent, selectedDrawing);
            }
            // *********************************************
            public static void DeleteCell(string indent, MyBase selected)
            {
                if (selected == null)
                {
                    return;
                }
                MyCell selected_Cell = selected.Get_myCell(false);
                MySection selected_Sec = selected.Get_mySection(false);
                // Both the enclosing cell and the enclosing section are required. The section
                // supplies the view stack for the layout pass.
                if ((selected_Cell != null) && (selected_Sec != null))
                {
                    // The cell is cleared through ClearMe_LEB_Chk and is not removed from its row.
                    selected_Cell.ClearMe_LEB_Chk(indent);
                    MyDebug.DPrint(sprintf("{0}after delete", indent));
                    selected_Sec.Get_myView_Stk(false).CalcSizeLayout(indent);
                    // DumpAll is called on the section's view stack once the new layout is
                    // computed.
                    selected_Sec.Get_myView_Stk(false).DumpAll(indent);
                    APP.RefreshMe(indent, selected_Sec);
                    APP.DoAutoSave_Local(indent);
                }
            }
        }
        #endregion Form_Editor
    }
}
