/*
 * Implements the editor's copy-to-clipboard and coloring commands as static helpers that read the
 * current selection from APP and the topmost MyPage. CopySelOrCellOrCmt tries selection sources in
 * a fixed order and stores XML into APP's clipboard fields, and CopyRow copies a single given row.
 * ColorFont, ColorSelection, ClearHighlights and ClearColorsMB change font color, highlight and
 * selection flags on the selected elements. ColorLabel and ColorCell set numbered color flags 1 to
 * 5, and the ReColor methods read those flags back and reapply them. The changes are saved through
 * Page_UndoXmlList_Append, except on the recolor path, and are shown through APP.RefreshMe.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using WF = System.Windows.Forms;
using System.Security.Permissions;

using DebugStuff;
using static DebugStuff.Global;

namespace FenvaTra
{
    public partial class MyForms
    {
        public partial class Form_Editor : MyFormType
        {
            // ================================================================

            public static string CopySelOrCellOrCmt(string indent, out string ascii, bool ClrSelection = true, bool fromCtrl_C = false)
            {
                // The out value and the shared ClipBoard_xml are reset before any check. Every
                // early return, including the non-contiguous and no-page cases, therefore leaves
                // ascii empty, and ClipBoard_xml stays empty unless a later branch assigns it.
                ascii = "";
                APP.ClipBoard_xml = "";
                //
                MyPage page = APP.getTopmostMyPage();
                if (page != null)
                {
                    // The selection sources are tried in this order: partial selections inside
                    // rows, the multi-row list, a single left or right cell, a drawing row, an
                    // equation row, and last whatever getSelected_Row_Cmt_Or_Drawing returns. The
                    // first source that applies returns. The ?. yields null when there is no
                    // selection array, and isValid then decides whether this branch runs.
                    MyBase[] selections = page.SelectedArray_Cell_first?.ToArray();
                    if (APP.isValid(selections))
                    {
                        // A selection that is not contiguous is dumped to the debug output and
                        // reported in a message box. The method then returns null, so the caller
                        // gets no XML and ClipBoard_xml keeps the empty value set above.
                        if (!page.verifyContiguousSelects(indent))
                        {
                            page.DumpAll(indent + "bad sel: ");
                            MyForms.OpenMsgBox_OKBut(indent, new string[] { "Multiple Selections Found.", "Please use one", "contiguous selection."}, null);
                            return null;
                        }
                        // The XML is built from the parent of the first selected element. When
                        // that parent is a MyMultiLineTF, the code climbs one level higher, so
                        // selections inside a multi-line field are taken from the field's
                        // container.
                        MyBase selected = selections[0]._myParent;
                        if (selected is MyMultiLineTF)                
                            selected = selected._myParent;

                        // If no parent is found, xml stays empty. The steps after this block still
                        // wrap that empty string into ClipBoard_xml and return it.
                        string xml = "";
                        if (selected != null)
                        {
                            // get the xml for all selections, w/o colors and any attrs

                            xml = GetXmlForSelectedMBs(indent, ClrSelection, selected, selections);

                            // Only the Ctrl+C path starts a new OpMenuSequence, whose source is
                            // the first selected element. Other callers leave the previous
                            // sequence in place.
                            if (fromCtrl_C)
                            {
                                APP.ClipBoard_xml__Seq = new OpMenuSequence();
                                APP.ClipBoard_xml__Seq.seqSourceMB = selections[0];
                            }

                            // make sure the selected cells will paste into the target symexp

                            try
                            {
                                // The XML, wrapped in an mrow, is rebuilt into a model, and ascii
                                // is filled only when that rebuild returns an object. An exception
                                // from either call is passed to APP.removeWarning and swallowed,
                                // so ascii stays empty while the XML copy still goes ahead.
                                MyBase ackquire = ML.MakeFromXml(indent, ML.mrow(xml, ""));
                                if (ackquire != null)
                                    ascii = MyBase.ASCII_Math_str(indent, ML.mrow(xml, ""));
                            }
                            catch (System.Exception ex)
                            {
                                APP.removeWarning(ex);
                            }
                        }
                        // my_row_note elements are stripped so row notes never travel with copied
                        // sub-row selections. ClipBoard_xml holds the mrow-wrapped form, while the
                        // method returns the stripped XML without that wrapper.
                        xml = ML.RemoveElement(indent, xml, "my_row_note");
                        APP.ClipBoard_xml = ML.mrow_wrapper(xml, "");

                        bool debug_was_empty = false;
                        MyStack ackquire2 = (MyStack)ML.MakeFromXml(indent, APP.ClipBoard_xml, false, null, ref debug_was_empty);
                        MyDebug.DPrint(sprintf("{0}ClipBoard_xml: {1}", indent, APP.ClipBoard_xml));
                        return xml;
                    }

                    // The multi-row branch converts each selected item by its runtime type.
                    // Equation rows pass false as the third argument, and the other kinds pass
                    // ML.kNoColors. An item matching none of these types leaves xml null and is
                    // skipped.
                    if (APP.isValid(APP.Selected_Row_List, 1))
                    {
                        string list_xml = "";
                        // The loop runs over a ToArray snapshot, so the shared Selected_Row_List
                        // is not enumerated directly while the clipboard is set.
                        foreach (MyBase selected in APP.Selected_Row_List.ToArray())
                        {
                            string xml = null;
                            if (selected is MyEqRow)
                            {
                                MyDebug.DPrint(sprintf("{0}{1}  copy the MyEqRow    {2}", indent, selected.namedPtr, selected.ASCII_Math));
                                xml = ML.getXml(indent, selected as MyEqRow, false);
                            }
                            else if (selected is MyCell)
                            {
                                MyDebug.DPrint(sprintf("{0}{1}  copy the MyCell     ", indent, selected.namedPtr));
                                xml = ML.getXml(indent, selected as MyCell, ML.kNoColors);
                            }
                            else if (selected is MyEqRowCmt)
                            {
                                MyDebug.DPrint(sprintf("{0}{1}  copy the MyEqRowCmt ", indent, selected.namedPtr));
                                xml = ML.getXml(indent, selected as MyEqRowCmt, ML.kNoColors);
                            }
                            else if (selected is MyEqRowDrw)
                            {
                                MyDebug.DPrint(sprintf("{0}{1}  copy the MyEqRowDrw ", indent, selected.namedPtr));
                                xml = ML.getXml(indent, selected as MyEqRowDrw, ML.kNoColors);
                            }
                            else if (selected is MyDrawing)
                            {
                                MyDebug.DPrint(sprintf("{0}{1}  copy the MyDrawing  ", indent, selected.namedPtr));
                                xml = ML.getXml(indent, selected as MyDrawing, ML.kNoColors);
                            }
                            // Each non-empty piece is wrapped with ML.obj and appended. For
                            // example, two selected rows give obj(row1)+obj(row2), and the
                            // clipboard receives that string wrapped in ML.list. If every piece is
                            // empty, the clipboard is not touched and the empty string is
                            // returned.
                            if (APP.isValid(xml))                            
                                list_xml += ML.obj(xml);        // each object within the mrow
                        }
                        if (APP.isValid(list_xml))
                            APP.set_ClipBoard_multiRow_xml(indent, ML.list(list_xml));
                        return list_xml;
                    }

                    // A single selected cell is copied only when it is a left or right cell. Any
                    // other cell, such as the balance cell, falls through to the later branches.
                    if (APP.isValid((MyStack)APP.Selected_Cell, 0))
                    {
                        MyCell cell = APP.Selected_Cell;
                        if (cell.isLeftCell || cell.isRightCell)
                        {
                            MyDebug.DPrint(sprintf("{0}{1}  copy the cell ", indent, cell.namedPtr));
                            // The cell's inner XML is taken with colors, then the colors are
                            // stripped and row notes removed. The result is stored directly as
                            // ClipBoard_xml without an mrow wrapper.
                            string cell_xml = MyAttrs.stripColors(ML.getXml_InnerXml_w_colors(indent, cell));
                            cell_xml = ML.RemoveElement(indent, cell_xml, "my_row_note");
                            APP.ClipBoard_xml = cell_xml;
                            if (fromCtrl_C)
                            {
                                APP.ClipBoard_xml__Seq = new OpMenuSequence();
                                APP.ClipBoard_xml__Seq.seqSourceMB = cell.GetChild_myNode();
                            }
                            return cell_xml;
                        }
                    }

                    // For a selected drawing row, the copy depends on whether shapes are selected.
                    // With shapes selected, their XML and their points are stored. Without shapes,
                    // a copy-row to-do item and a refresh to-do item are queued in that order.
                    // Both paths return the empty string, not XML, because the clipboard is filled
                    // elsewhere.
                    if (APP.isValid((MyStack)APP.Selected_EqRowDrw, 0))
                    {
                        MyEqRowDrw eqrow = APP.Selected_EqRowDrw;
                        MyDrawing drawing = APP.Selected_Drawing;
                        // The shape check reads APP.Selected_Drawing rather than a drawing taken
                        // from eqrow.
                        if (drawing.Selected_Shapes.Count > 0)
                        {
                            //get a list from the shape and it's children
                            APP.ClipBoard_Shapes_xml = getXmlForShapes(indent, out MyLinkedList<MyPoint> pts);

                            APP.ClipBoard_Shapes_pts = pts;
                            MyDebug.DPrint(sprintf("{0}{1}  copy {2} shapes ", indent, drawing.namedPtr, pts.Count));
                        }
                        else
                        {
                            MyDebug.DPrint(sprintf("{0}{1}  copy the cell ", indent, drawing.namedPtr));
                            APP.addMyToDo(indent, APP.eToDo.eCopyRow2Clipboard, APP.Selected_EqRowDrw);
                            APP.addMyToDo(indent, APP.eToDo.eRefreshMB, APP.Selected_EqRowDrw);
                        }
                        return "";
                    }

                    // The selected cell is cleared before the whole equation row is copied. The
                    // flag passed to setClipBoard_eqRow_xml is the op menu's isTT_InsertRowIntoCmt
                    // value, or false when there is no DD__TT_OpMenu.
                    if (APP.isValid((MyStack)APP.Selected_EqRow, 0))
                    {
                        APP.setSelected_Cell(indent, null);
                        MyEqRow row = APP.Selected_EqRow;

                        MyEqRow eqrow = row;
                        MyDebug.DPrint(sprintf("{0}{1}  copy the eqrow ", indent, eqrow.namedPtr));
                        string row_xml = ML.getXml(indent, eqrow, false);
                        APP.setClipBoard_eqRow_xml(indent, APP.DD__TT_OpMenu != null ? APP.DD__TT_OpMenu.isTT_InsertRowIntoCmt : false, row_xml);
                        return row_xml;
                    }

                    // no selected portion of a row, copy the selected row or cell
                    MyDebug.DPrint(sprintf("{0}nothing selected copy the row or cell", indent));
                    // xml_str stays null when no row, comment or drawing is selected, or when the
                    // selected object is none of the handled types, so null is returned in those
                    // cases.
                    string xml_str = null;

                    // This is the last fallback: it copies the selected row, comment row or
                    // drawing as a whole.
                    MyBase selectedMB = APP.getSelected_Row_Cmt_Or_Drawing();
                    if (selectedMB != null)
                    {
                        APP.setSelected_Cell(indent, null);

                        if (selectedMB is MyEqRow)
                        {
                            MyEqRow row = (selectedMB) as MyEqRow;
                            MyDebug.DPrint(sprintf("{0}{1}  copy the eqrow ", indent, row.namedPtr));
                            xml_str = ML.getXml(indent, row, false);

                            APP.setClipBoard_eqRow_xml(indent, APP.DD__TT_OpMenu != null ? APP.DD__TT_OpMenu.isTT_InsertRowIntoCmt : false, xml_str);
                        }
                        else if (selectedMB is MyEqRowCmt)
                        {
                            MyEqRowCmt row = (selectedMB) as MyEqRowCmt;
                            MyDebug.DPrint(sprintf("{0}{1}  copy the row", indent, row.namedPtr));
                            xml_str = ML.getXml(indent, row, ML.kNoColors);
                            APP.setClipBoard_Cmt_xml(indent, APP.DD__TT_OpMenu != null ? APP.DD__TT_OpMenu.isTT_InsertRowIntoCmt : false, xml_str, "");
                        }
                        else if (selectedMB is MyDrawing || selectedMB is MyEqRowDrw)
                        {
                            MyDrawing selected_drawing;
                            // A drawing row is resolved to its child drawing, so both entry types
                            // use the same shape-or-drawing logic.
                            if (selectedMB is MyEqRowDrw)
                                selected_drawing = (selectedMB as MyEqRowDrw).GetChild_myDrawing();
                            else
                                selected_drawing = selectedMB as MyDrawing;

                            // When shapes are selected, only those shapes and their points are
                            // copied. Otherwise the whole drawing's XML is stored in
                            // ClipBoard_Drawing_xml. Unlike the drawing-row branch above, this
                            // path returns the XML string.
                            if (selected_drawing.Selected_Shapes.Count > 0)
                            {
                                //get a list from the shape and it's children
                                APP.ClipBoard_Shapes_xml = getXmlForShapes(indent, out MyLinkedList<MyPoint> pts);
                                APP.ClipBoard_Shapes_pts = pts;
                                xml_str = APP.ClipBoard_Shapes_xml;
                            }
                            else
                            {
                                MyDebug.DPrint(sprintf("{0}{1}  copy the drawing", indent, selected_drawing.namedPtr));
                                APP.ClipBoard_Drawing_xml = ML.getXml(indent, selected_drawing, ML.kNoColors);
                                xml_str = APP.ClipBoard_Drawing_xml;
                            }
                            // Both the selected drawing and the page are refreshed after the copy.
                            APP.RefreshMe(indent, APP.Selected_Drawing);
                            APP.RefreshMe(indent, page);
                        }
                        return xml_str;
                    }
                }
                else
                {
                    MyDebug.DPrint(sprintf("{0}no page", indent));
                }

                return null;
            }

            // ================================================================
            // p Copying rows

            public static void CopyRow(string indent, MyBase selected)
            {
                // A null argument returns at once. Otherwise the clipboard target is chosen by
                // type: drawings are first lifted to their enclosing drawing row, so a drawing and
                // its drawing row produce the same clipboard content.
                if (selected == null)
                    return;

                if (selected != null)
                {
                    MyDebug.DPrint(sprintf("{0}get the xml: ", indent));

                    if (selected is MyDrawing)
                        selected = selected.Get_myEqRowDrw();

                    if (selected is MyEqRowDrw)
                        APP.ClipBoard_Drawing_xml = ML.getXml(indent, selected);
                    else if (selected is MyEqRowCmt)
                    {
                        // A comment row passes two pieces to setClipBoard_Cmt_xml: the full row
                        // XML and, separately, the inner XML of its comment.
                        string cmt_xml = ML.getXml_InnerXml(indent, (selected as MyEqRowCmt).Comment, false);
                        APP.setClipBoard_Cmt_xml(indent, APP.DD__TT_OpMenu != null ? APP.DD__TT_OpMenu.isTT_InsertRowIntoCmt : false, ML.getXml(indent, selected), cmt_xml);
                    }
                    else if (selected is MyEqRow)
                    {
                        // Equation rows are copied without colors and with my_row_note elements
                        // removed, the same as the cell and selection copies in
                        // CopySelOrCellOrCmt.
                        string eqrow_xml = ML.getXml(indent, selected, ML.kNoColors);
                        eqrow_xml = ML.RemoveElement(indent, eqrow_xml, "my_row_note");
                        APP.setClipBoard_eqRow_xml(indent, APP.DD__TT_OpMenu != null ? APP.DD__TT_OpMenu.isTT_InsertRowIntoCmt : false, eqrow_xml);
                    }
                    else
                        APP.ClipBoard_xml = ML.getXml(indent, selected);
                    // The debug output shows ClipBoard_xml, which the branches that go through
                    // setter methods or ClipBoard_Drawing_xml may not have changed.
                    MyDebug.DPrint(sprintf("{0}ClipBoard_xml: {1}", indent, APP.ClipBoard_xml));
                }
            }


            // ================================================================

            public static void ColorFont(string indent, int color_num)
            {
                // Font color is applied to the page's current selections when there are any.
                // Otherwise the code first marks a fallback target as selected and then collects
                // selections again. Without a topmost page, nothing happens.
                MyPage myPage = APP.getTopmostMyPage();
                if (myPage != null)
                {
                    MyLinkedList<MyBase> eqrow = null;
                    // getSelections fills this list with one inner list per row. eqrow is passed
                    // by reference and reused by the later calls.
                    MyLinkedList<MyLinkedList<MyBase>> listOfListOfSelected = new MyLinkedList<MyLinkedList<MyBase>>("");
                    myPage.getSelections(indent, listOfListOfSelected, ref eqrow);
                    if (!APP.isValid(listOfListOfSelected))
                    {
                        // When Selected_Shapes is non-null, the cell and row fallbacks are skipped
                        // even if the collection is empty. Only text-box shapes get the new font
                        // color before the view refreshes and the method returns.
                        if (APP.Selected_Shapes != null)
                        {
                            foreach (MyDrawnShape shape in APP.Selected_Shapes)
                            {
                                if (shape.myShape == MyBase.eDrawMode_Shape.eTextBox)
                                {
                                    shape.setFontColor_recur(indent, color_num);
                                }
                            }
                            APP.RefreshMe(indent, myPage?.Get_myView_Stk());
                            return;
                        }

                        // A balance cell is never used as the target. Setting selected to null
                        // sends control on to the comment-row and equation-row fallbacks below.
                        MyBase selected = APP.Selected_Cell;
                        if (selected != null)
                        {
                            if (APP.Selected_Cell.isBalanceCell)
                            {
                                selected = null;
                            }
                            else
                            {
                                bool find_it = false;
                                // For a right cell, text selected inside its row note takes
                                // precedence: if the note has selections, they replace the list
                                // and the cell itself is not marked.
                                if (APP.Selected_Cell.isRightCell)
                                {
                                    MyLinkedList<MyLinkedList<MyBase>> listOfListOfSelected5 = new MyLinkedList<MyLinkedList<MyBase>>("");
                                    APP.Selected_Cell.GetChild_myRowNote()?.getSelections(indent, listOfListOfSelected5, ref eqrow, false, false);
                                    if (APP.isValid(listOfListOfSelected5))
                                    {
                                        find_it = true;
                                        listOfListOfSelected = listOfListOfSelected5;
                                    }
                                }
                                // Otherwise the whole cell is marked selected and its row note's
                                // selection is cleared, so the note does not receive the cell's
                                // font color.
                                if (!find_it)
                                {
                                    (selected as MyCell).DoSetSelected_Recur(indent, MyBase.eSelectType.selected);
                                    (selected as MyCell).Get_myRowNote()?.ForceClrIsSelected_recur(indent);
                                }
                            }
                        }

                        // When no cell applies, the selected comment row is marked selected
                        // instead.
                        if (selected == null)
                        {
                            selected = APP.Selected_EqRowCmt;
                            if (selected != null)
                                (selected as MyEqRowCmt).DoSetSelected_Recur(indent, MyBase.eSelectType.selected);
                        }

                        // As a last resort the selected equation row is used. Both of its cells
                        // are marked selected, while the balance element and the right cell's row
                        // note are cleared so they keep their font color.
                        if (selected == null)
                        {
                            selected = APP.Selected_EqRow;
                            if (selected != null)
                            {
                                (selected as MyEqRow).LeftCell.DoSetSelected_Recur(indent, MyBase.eSelectType.selected);
                                (selected as MyEqRow).RightCell.DoSetSelected_Recur(indent, MyBase.eSelectType.selected);
                                (selected as MyEqRow).Balance.ForceClrIsSelected_recur(indent);
                                (selected as MyEqRow).RightCell.Get_myRowNote()?.ForceClrIsSelected_recur(indent);
                            }
                        }

                        // The selections are collected again so the marks set above are picked up.
                        // This runs on every fallback path, including the one where the row note's
                        // list replaced the original.
                        myPage.getSelections(indent, listOfListOfSelected, ref eqrow);
                    }

                    // Each element of each row list gets the color recursively, followed by a
                    // single refresh of the page's view. If nothing was gathered, the user is told
                    // that nothing is selected.
                    if (APP.isValid(listOfListOfSelected))
                    {
                        foreach (MyLinkedList<MyBase> row in listOfListOfSelected.ToArray())
                        {
                            MyDebug.DPrint(sprintf("{0}: {1}", indent, row.namedPtr));
                            foreach (MyBase mb in row.ToArray())
                            {
                                MyDebug.DPrint(sprintf("{0}: {1}", indent, mb.namedPtr));
                                mb.setFontColor_recur(indent, color_num);
                            }
                        }
                        APP.RefreshMe(indent, myPage?.Get_myView_Stk());
                    }
                    else
                        APP.SendMsgBox_OK(indent, "Nothing selected for font to color");
                }
            }

            // ================================================================

            private static void hasHighlights_recur(string indent, MyBase mb, ref bool highlights)
            {
                // want speed - don't attempt to get section stuff
                if (mb is MyStack)
                {
                    // Only MyStack instances are walked. A MyNode child ends the current loop once
                    // it is highlighted, and any other child is searched recursively. highlights
                    // is only ever set to true, never reset, so the caller must pass false in.
                    foreach (MyBase child in mb.ChildListToArray())
                    {
                        if (child is MyNode)
                        {
                            MyNode node = child as MyNode;
                            if (node.isHighlight)
                            {
                                highlights = true;
                                break;
                            }
                        }
                        else
                        {
                            hasHighlights_recur(indent + "   ", child, ref highlights);
                        }
                    }
                }
                return;
            }

            /// <summary>
            /// Every element in a list that passes APP.isValid with argument 1 has its colors
            /// cleared recursively. The loop iterates over a snapshot of the list.
            /// </summary>
            public static void ClearColorSelection(string indent, MyLinkedList<MyBase> list)
            {
                if (APP.isValid(list, 1))
                {
                    foreach (MyBase mb in list.ToArray())
                    {
                        mb.ForceClrColors_recur(indent);
                    }
                }
            }


            /// <summary>
            /// A drawing that has children is handled shape by shape: for each text-box shape, and
            /// only when color is 6, the first child MyNode gets ChgSelectArray_recur. Any other
            /// target needs a row, section, page and existing selections.
            /// </summary>
            public static void ColorSelection(string indent, MyBase selectedCell, int color)
            {
                if (selectedCell == null)
                    return;

                MyPage page;
                MySection section;
                MyEqRow row;
                // Get_Parents fills page, section and row. Any of them can come back null, which
                // the checks below rely on.
                selectedCell.Get_Parents(indent, out page, out section, out row);
                if (selectedCell is MyDrawing && (selectedCell as MyDrawing).Count > 0)
                {
                    foreach (MyBase child in (selectedCell as MyDrawing).ChildListToArray())
                    {
                        if (child is MyDrawnShape && (child as MyDrawnShape).myShape == MyBase.eDrawMode_Shape.eTextBox && color == 6)
                        {
                            MyNode textSel = child.ChildFirst() as MyNode;
                            if (textSel != null)
                            {
                                textSel.ChgSelectArray_recur(indent);                                
                            }
                        }
                    }
                }
                else 
                {
                    MyLinkedList<MyLinkedList<MyBase>> listOfListOfSelected;
                    if (row != null && section != null && page != null && APP.DD__haveSelections(indent, out listOfListOfSelected, page))
                    {
                        foreach (MyLinkedList<MyBase> selectedRow in listOfListOfSelected.ToArray())
                        {
                            foreach (MyBase selectedMB in selectedRow.ToArray())
                            {
                                // Only color 6 changes the selected elements: each one loses its
                                // selected and copied flags and gains the highlight flag. Other
                                // color values leave them unchanged.
                                if (color == 6)
                                {
                                    selectedMB.clrIsSelected();
                                    selectedMB.clrIsCopied();
                                    selectedMB.setIsHighlight();
                                }
                            }
                        }
                    }
                }
                // The undo snapshot is appended whenever a page was found, even if no element
                // changed.
                page?.Page_UndoXmlList_Append(indent);
            }

            /// <summary>
            /// Highlights are cleared only when the element sits inside a row, section and page. If
            /// the page has selections, just those elements lose their highlight and selected
            /// flags. Otherwise the whole row is cleared recursively. The undo snapshot is appended
            /// after the clearing.
            /// </summary>
            public static void ClearHighlights(string indent, MyBase selectedCell)
            {
                if (selectedCell == null)
                    return;

                MyPage page;
                MySection section;
                MyEqRow row;
                selectedCell.Get_Parents(indent, out page, out section, out row);
                if (row != null && section != null && page != null)
                {
                    MyLinkedList<MyLinkedList<MyBase>> listOfListOfSelected;
                    if (APP.DD__haveSelections(indent, out listOfListOfSelected, page))
                    {
                        foreach (MyLinkedList<MyBase> selectedRow in listOfListOfSelected.ToArray())
                        {
                            foreach (MyBase selectedMB in selectedRow.ToArray())
                            {
                                selectedMB.clrIsHighlight();
                                selectedMB.clrIsSelected();
                            }
                        }
                    }
                    else
                    {
                        row.ForceClrIsSelected_recur(indent);
                        row.ForceClrIsHighlighted_recur(indent);
                    }
                    page?.Page_UndoXmlList_Append(indent);
                }
            }

            /// <summary>
            /// Unlike ClearHighlights, the undo snapshot is appended before the row's selected and
            /// highlight flags are cleared, and the whole row is always cleared regardless of any
            /// selections.
            /// </summary>
            public static void ClearColorsMB(string indent, MyBase mb, int color)
            {
                if (mb == null)
                    return;

                MyPage page;
                MySection section;
                MyEqRow row;
                mb.Get_Parents(indent, out page, out section, out row);
                if (row != null && section != null && page != null)
                {
                    page?.Page_UndoXmlList_Append(indent);
                    row.ForceClrIsSelected_recur(indent);
                    row.ForceClrIsHighlighted_recur(indent);
                }
            }

            /// <summary>
            /// Only the element's own color flag is set, for values 1 to 5; any other value changes
            /// nothing. No refresh and no undo entry follow, so callers must handle both.
            /// </summary>
            public static void ColorLabel(string indent, MyBase selectedCell, int color, bool skipSave, bool from_recolor)
            {
                if (selectedCell == null)
                    return;

                switch (color)
                {
                    case 1:
                        selectedCell._myAttr.setColor_1();
                        break;

                    case 2:
                        selectedCell._myAttr.setColor_2();
                        break;

                    case 3:
                        selectedCell._myAttr.setColor_3();
                        break;

                    case 4:
                        selectedCell._myAttr.setColor_4();
                        break;

                    case 5:
                        selectedCell._myAttr.setColor_5();
                        break;
                }
            }

            /// <summary>
            /// Sets color flags 1 to 5 on the element and on its row button if there is one, then
            /// passes the element's attributes to a cell's row note. Values outside 1 to 5 skip the
            /// flag changes, but the row note update, undo and refresh still run.
            /// </summary>
            public static void ColorCell(string indent, MyBase selectedCell, int color, bool skipSave = false, bool from_recolor = false)
            {
                if (selectedCell == null)
                    return;
                switch (color)
                {
                    case 1:
                        selectedCell._myAttr.setColor_1();
                        selectedCell.GetChild_myRowButton()?._myAttr.setColor_1();
                        break;

                    case 2:
                        selectedCell._myAttr.setColor_2();
                        selectedCell.GetChild_myRowButton()?._myAttr.setColor_2();
                        break;

                    case 3:
                        selectedCell._myAttr.setColor_3();
                        selectedCell.GetChild_myRowButton()?._myAttr.setColor_3();
                        break;


                    case 4:
                        selectedCell._myAttr.setColor_4();
                        selectedCell.GetChild_myRowButton()?._myAttr.setColor_4();
                        break;

                    case 5:
                        selectedCell._myAttr.setColor_5();
                        selectedCell.GetChild_myRowButton()?._myAttr.setColor_5();
                        break;
                }
                if (selectedCell is MyCell)
                {
                    (selectedCell as MyCell).GetChild_myRowNote()?.setRowNoteColors(indent, selectedCell._myAttr);
                }

                if (!from_recolor)
                {
                    // The undo entry is skipped when from_recolor is true, so the ReColor methods
                    // can reapply stored colors without adding undo history.
                    selectedCell.Get_Parents(indent, out MyEqRowCmt _, out MyComment _, out MyEqRow _, out MyPage myPage);
                    myPage?.Page_UndoXmlList_Append(indent);
                }
                // The refresh runs on every call, including recolor calls and calls with an
                // unknown color.
                APP.RefreshMe(indent, selectedCell.Get_myView_Stk());
            }

            /// <summary>
            /// The first color flag found set, checked in order 1 to 5, is reapplied through
            /// ColorCell with from_recolor true, so no undo entry is made. If no flag is set, only
            /// the row note colors are refreshed.
            /// </summary>
            public static void ReColorCell(string indent, MyBase selectedCell)
            {
                if (selectedCell == null)
                    return;

                bool skipSave = true;
                if (selectedCell._myAttr.isColor_1)
                {
                    ColorCell(indent, selectedCell, 1, skipSave, true);
                }
                else if (selectedCell._myAttr.isColor_2)
                {
                    ColorCell(indent, selectedCell, 2, skipSave, true);
                }
                else if (selectedCell._myAttr.isColor_3)
                {
                    ColorCell(indent, selectedCell, 3, skipSave, true);
                }
                else if (selectedCell._myAttr.isColor_4)
                {
                    ColorCell(indent, selectedCell, 4, skipSave, true);
                }
                else if (selectedCell._myAttr.isColor_5)
                {
                    ColorCell(indent, selectedCell, 5, skipSave, true);
                }
                if (selectedCell is MyCell)
                {
                    (selectedCell as MyCell).GetChild_myRowNote()?.setRowNoteColors(indent, selectedCell._myAttr);
                }
            }

            /// <summary>
            /// The left cell's color decides the label's color, and the right cell's color is
            /// reapplied to itself. When both cells share a color, ColorRow is called with it. For
            /// example, left and right both at 2 produce ColorLabel 2, ColorCell 2 and ColorRow 2.
            /// Left 1 with right 3 produces ColorLabel 1 and ColorCell 3 but no ColorRow call.
            /// </summary>
            public static void ReColorRow(string indent, MyEqRow row)
            {
                if (row == null)
                    return;

                bool skipSave = true;
                if (row.LeftCell._myAttr.isColor_1)
                {
                    ColorLabel(indent, row.Label, 1, skipSave, true);
                }
                else if (row.LeftCell._myAttr.isColor_2)
                {
                    ColorLabel(indent, row.Label, 2, skipSave, true);
                }
                else if (row.LeftCell._myAttr.isColor_3)
                {
                    ColorLabel(indent, row.Label, 3, skipSave, true);
                }
                else if (row.LeftCell._myAttr.isColor_4)
                {
                    ColorLabel(indent, row.Label, 4, skipSave, true);
                }
                else if (row.LeftCell._myAttr.isColor_5)
                {
                    ColorLabel(indent, row.Label, 5, skipSave, true);
                }

                // Only the first set flag among 1 to 5 counts for the right cell, matching the
                // order used for the left cell.
                if (row.RightCell._myAttr.isColor_1)
                {
                    ColorCell(indent, row.RightCell, 1, skipSave, true);
                }
                else if (row.RightCell._myAttr.isColor_2)
                {
                    ColorCell(indent, row.RightCell, 2, skipSave, true);
                }
                else if (row.RightCell._myAttr.isColor_3)
                {
                    ColorCell(indent, row.RightCell, 3, skipSave, true);
                }
                else if (row.RightCell._myAttr.isColor_4)
                {
                    ColorCell(indent, row.RightCell, 4, skipSave, true);
                }
                else if (row.RightCell._myAttr.isColor_5)
                {
                    ColorCell(indent, row.RightCell, 5, skipSave, true);
                }
                // The row note is updated from the right cell's attributes even when none of its
                // color flags is set.
                row.RightCell.GetChild_myRowNote()?.setRowNoteColors(indent, row.RightCell._myAttr);

                // The branches compare the same color number on both cells, in order 1 to 5, so at
                // most one ColorRow call is made.
                if (row.LeftCell._myAttr.isColor_1 && row.RightCell._myAttr.isColor_1)
                {
                    ColorRow(indent, row, 1, skipSave, true);
                }
                else if (row.LeftCell._myAttr.isColor_2 && row.RightCell._myAttr.isColor_2)
                {
                    ColorRow(indent, row, 2, skipSave, true);
                }
                else if (row.LeftCell._myAttr.isColor_3 && row.RightCell._myAttr.isColor_3)
                {
                    ColorRow(indent, row, 3, skipSave, true);
                }
                else if (row.LeftCell._myAttr.isColor_4 && row.RightCell._myAttr.isColor_4)
                {
                    ColorRow(indent, row, 4, skipSave, true);
                }
                else if (row.LeftCell._myAttr.isColor_5 && row.RightCell._myAttr.isColor_5)
                {
                    ColorRow(indent, row, 5, skipSave, true);
                }
            }

            /// <summary>
            /// The comment's first set color flag, checked in order 1 to 5, is copied onto the
            /// label. If no flag is set, the label is left unchanged. No refresh or undo entry is
            /// made here.
            /// </summary>
            public static void ReColorComment(string indent, MyEqRowCmt row)
            {
                if (row == null)
                    return;

                if (row.Comment._myAttr.isColor_1)
                {
                    row.Label._myAttr.setColor_1();
                }
                else if (row.Comment._myAttr.isColor_2)
                {
                    row.Label._myAttr.setColor_2();
                }
                else if (row.Comment._myAttr.isColor_3)
                {
                    row.Label._myAttr.setColor_3();
                }
                else if (row.Comment._myAttr.isColor_4)
                {
                    row.Label._myAttr.setColor_4();
                }
                else if (row.Comment._myAttr.isColor_5)
                {
                    row.Label._myAttr.setColor_5();
                }
            }
        }
    }
}
