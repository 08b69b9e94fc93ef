/*
 * Editor commands for a page of equation rows, comment rows and drawings: regrouping rows into
 * sections, deleting a section, swapping a row's left and right sides, clearing deleted marks, row
 * colors and highlights, pasting into a row note, deleting drawing shapes, and adding or removing
 * parentheses. Each command is a static method that starts from the application's current
 * selection (APP.Selected_Row_List, Selected_EqRow, Selected_Cell or a node passed in). It walks
 * up to the enclosing page, section or row and edits that tree in place. Several commands first
 * record an undo snapshot with Page_UndoXmlList_Append, and many finish by recalculating layout,
 * redrawing the changed part with APP.RefreshMe and autosaving with DoAutoSave_Local. Structural
 * rebuilds go through XML: new sections are made from the kEmptySec template, and swapped rows are
 * rebuilt from their serialized cells with ML.MakeFromXml. The indent string is passed down every
 * call and is used as the prefix of debug output.
 */
using System;
using System.Linq;
using DebugStuff;
using static DebugStuff.MyDebug;
using static DebugStuff.Global;

namespace FenvaTra {
    public partial class MyForms {
        public partial class Form_Editor:MyFormType {
            //sections
            public static void GroupIntoSection(string indent) {
                // Splits the page's rows into new sections so that each contiguous run of selected
                // rows gets a section of its own, while the unselected rows before, between and
                // after the runs are kept in separate sections. Example: a section holding rows a,
                // b, c with only b selected, followed by a section holding d, ends up as four
                // sections [a], [b], [c], [d]. Setting doDebug to true prints the trace and dumps
                // the page before regrouping.
                bool doDebug = false;
                MyPage myPage = null;
                // The page is taken from the single selected row, comment or drawing if there is
                // one, otherwise from the first entry of the multi-row selection; with neither,
                // nothing is changed.
                MyBase selected = APP.getSelected_Row_Cmt_Or_Drawing();
                if (selected != null) {
                    myPage = selected.Get_myPage();
                } else if (APP.isValid(APP.Selected_Row_List,1)) {
                    myPage = APP.Selected_Row_List.First().Get_myPage();
                }
                if (myPage == null) { return; }

                if (doDebug) myPage.DumpAll(indent + "Before Creating new Section: ");

                // XML template for each rebuilt section; every copy made from it is emptied with
                // ClearList before rows are moved in.
                string emptySection = TMA_Cloud.CloudML.kEmptySec;
                if (doDebug) DPrint(sprintf("{0}xml: {1}", indent, emptySection));

                bool notNeeded = false;

                if (doDebug) DPrint(sprintf("{0}Load Intermidiate lists: ====================================================================", indent));
                if (doDebug) DPrint(sprintf("{0}Load Intermidiate lists: ====================================================================", indent));
                if (doDebug) DPrint(sprintf("{0}Load Intermidiate lists: ====================================================================", indent));
                if (APP.isValid(APP.Selected_Row_List, 1) || selected != null) {
                    // foundSecs is the ordered list of row groups to build, and rows are always
                    // appended to its last group, so adding an empty NewSection is how a new
                    // section is started. isInSelRegion records whether the previous row was
                    // selected. isInAUnSelRegionAfterSelRegion becomes true once a selected run
                    // has ended and is never reset. pre_addsecname asks for a new group at the
                    // next row after a section that was only partly selected.
                    MyLinkedList<NewSection> foundSecs = new MyLinkedList<NewSection>("");
                    bool isInSelRegion = false;
                    bool isInAUnSelRegionAfterSelRegion = false;
                    bool pre_addsecname = false;

                    // Walks the page's sections in order; the cast requires every child of the
                    // page to be a MySection, otherwise it throws InvalidCastException. matchCnt
                    // counts the selected rows in the current section.
                    MyForEach<MyBase> iter1 = new MyForEach<MyBase>(myPage.ChildListToArray());
                    while (iter1.inRange) {
                        MySection curSection = (MySection)iter1.current;
                        int matchCnt = 0;



                        // Once the first selected run has ended, every later section opens a fresh
                        // group at its start, so unselected rows from different original sections
                        // are not merged. The group takes this section's compressed flag.
                        if (isInAUnSelRegionAfterSelRegion) {
                            foundSecs.Add(new NewSection(new MyLinkedList<MyBase>(""), curSection.isCompressed));

                        }

                        MyForEach<MyBase> iter2 = new MyForEach<MyBase>(curSection.ChildListToArray());
                        while (iter2.inRange) {
                            MyBase curROW = iter2.current;



                            if (doDebug) DPrint(sprintf("{0}Check:  {1}", indent,curROW.namedPtr));
                            // A row counts as selected when it is in the multi-row selection or is
                            // the single selected item. Entering a selected run opens a new group,
                            // so the run never shares a section with the rows before it.
                            if (APP.Selected_Row_List.Contains(curROW) || curROW == selected) {
                                if (!isInSelRegion) {
                                    foundSecs.Add(new NewSection(new MyLinkedList<MyBase>(""), curSection.isCompressed));
                                    if (doDebug) DPrint(sprintf("{0}        Add Section from:  {1}",indent, curSection.namedPtr, curSection.isCompressed?"Compressed":""));

                                }
                                if (doDebug) DPrint(sprintf("{0}    On List:  {1}", indent, curROW.namedPtr));
                                isInSelRegion = true;
                                matchCnt += 1;
                            }
                            else {
                                // The first unselected row after a run closes it: a new group is
                                // opened for this row and the rows that follow.
                                if (isInSelRegion) {
                                    isInSelRegion = false;
                                    isInAUnSelRegionAfterSelRegion = true;

                                    foundSecs.Add(new NewSection(new MyLinkedList<MyBase>(""), curSection.isCompressed));
                                    if (doDebug) DPrint(sprintf("{0}     Done Section from:  {1}", indent,curSection.namedPtr, curSection.isCompressed ? "Compressed" : ""));
                                }
                            }




                            // The very first row needs a group to exist, and a pending request
                            // from a partly selected previous section opens one here. In the a, b,
                            // c then d example, the request opens the group for d, and the group
                            // opened at the start of that section stays empty; empty groups
                            // produce no section later.
                            if (foundSecs.Count == 0 | pre_addsecname) {
                                foundSecs.Add(new NewSection(new MyLinkedList<MyBase>(""), curSection.isCompressed));
                            }
                            pre_addsecname = false;
                            foundSecs.Last().rows.Add(curROW);

                            iter2.next();
                        }


                        // Rows held in compressedRows are not in the section's child list, so they
                        // are appended to whichever group received the section's last row, keeping
                        // them with that row.
                        if (curSection.isCompressed) {

                            MyForEach<MyBase> iter3 = new MyForEach<MyBase>(curSection.compressedRows.ToArray());

                            while (iter3.inRange) {
                                MyBase curROW = iter3.current;

                                foundSecs.Last().rows.Add(curROW);


                                iter3.next();
                            }

                        }
                        // A section that was only partly selected and did not end inside a
                        // selected run requests a new group for the next row. In the a, b, c
                        // example matchCnt is 1 against a count of 3, so d does not join the group
                        // holding c.
                        if (matchCnt != curSection.Count && isInSelRegion == false) {
                            pre_addsecname = true;

                        }

                        iter1.next();
                    }






                    if (doDebug) DPrint(sprintf("{0}Dump row lists: ====================================================================", indent));
                    // All sections are removed from the page before rebuilding; the rows are still
                    // referenced by foundSecs and are re-parented below.
                    myPage.ClearList(indent);

                    foreach (NewSection newSection in foundSecs) {
                        // Each non-empty group becomes one section created from the empty-section
                        // template and appended to the page in group order.
                        if (newSection.rows.Count > 0) {
                            MySection newMySection = (MySection)ML.MakeFromXml(indent, emptySection, false, null, ref notNeeded);
                            newMySection.ClearList(indent);
                            myPage.myAddChild(indent, newMySection, false);
                            if (doDebug) DPrint(sprintf("{0}Add Section: {1}", indent, newMySection.namedPtr));
                            foreach (var row in newSection.rows) {
                                // Each row is detached from its current parent with RemoveMe and
                                // then added as the last child of the new section, so the row
                                // order within the group is kept.
                                row.RemoveMe(indent, false);
                                newMySection.myAddChild(indent, row, false);
                                if (doDebug) DPrint(sprintf("{0} {1} <== {2}", indent,newMySection.namedPtr,row.namedPtr));
                            }
                            //2021:01:26 - run this last to trigger ReCalaSizeLayout
                            if (newSection.compressed) {
                                // Both flags passed to SectionLabelTouch are true. A group keeps
                                // the compressed flag of the section it began in, even when a
                                // selected run carried it on into later sections.
                                bool recalc = true;
                                newMySection.SectionLabelTouch(indent, recalc, recalc);
                            }
                        }

                    }

                    if (doDebug) DPrint(sprintf("{0}Load Page Done: ====================================================================", indent));
                    // Labels are renumbered and the page layout is recalculated only after the
                    // whole rebuild; then the selection is cleared, the page redrawn and an
                    // autosave made.
                    myPage.reorderLabels(indent);
                    if (myPage != null) myPage.Get_myView_Stk().CalcSizeLayout(indent);
                    APP.UnSelectForm(indent);
                    APP.RefreshMe(indent, myPage);
                    APP.DoAutoSave_Local(indent);
                }
            }

            public static void RemoveRedLine(string indent, MyBase selected) {
                if (selected != null) {
                    // Clears the deleted mark from the whole equation row that contains the
                    // selected node, recursively through its children, and redraws only that row.
                    // Nothing happens when the selection is not inside an equation row.
                    MyEqRow row = selected.Get_myEqRow();
                    if (row != null) {
                        row.ForceClrIsDeleted_recur(indent);
                        APP.RefreshMe(indent, row);

                    }
                }
            }

            public static void PasteNote(string indent, MyBase new_mb) {
                // Needs a selected equation row that has a row note; the new node is inserted at
                // the cursor, with the note's existing child node passed as the insertion target.
                // If the row, its note or the new node is missing, nothing is inserted.
                if (APP.Selected_EqRow != null) {
                    MyRowNote rowNote = APP.Selected_EqRow.GetChild_myRowNote();
                    if (new_mb != null && rowNote != null) {
                        MyBase oldNoteText = rowNote.GetChild_myNode();
                        APP.InsertAtCursor(indent, new_mb, oldNoteText);

                    }
                }
            }

            public static void SwapSides(string indent, MyBase selected) {
                // Rebuilds the selected equation row with its left and right cells exchanged,
                // keeping the label, balance cell, row note, the left and balance widths, and the
                // row's position in its section. Only a MyEqRow inside a section is handled;
                // anything else returns without change.
                if (selected == null) { return; }
                if (!(selected is MyEqRow)) { return; }
                MyEqRow row = selected as MyEqRow;
                MySection section = row.Get_mySection();
                if (section == null) return;

                MyLabel label = row.Label;
                MyCell lCell = row.LeftCell;
                MyCell bCell = row.Balance;
                MyCell rCell = row.RightCell;

                // Widths are read before the old row is removed so they can be reapplied to the
                // same column positions. The new left cell, which holds the old right content,
                // gets the old left width, so the columns stay where they were.
                int lCell_pw = lCell.percentage_Width;
                int bCell_pw = bCell.percentage_Width;

                // Each part is serialized so the new row can be built from XML. The note is
                // serialized separately with different flags so it can be reinserted on its own.
                string label_xml = ML.getXml(indent, label, false, false, true);
                string lCell_xml = ML.getXml(indent, lCell, false, false, true);
                string bCell_xml = ML.getXml(indent, bCell, false, false, true);
                string rCell_xml = ML.getXml(indent, rCell, false, false, true);

                string note_xml = ML.getXml(indent, row.GetChild_myRowNote(), true, false, false);

                // The note is stripped from the right cell's XML because that XML becomes the new
                // left cell; the original note is put back into the new right cell below.
                rCell_xml = ML.RemoveElement(indent, rCell_xml, "my_row_note");

                // insInx is the old row's position in the section, used to put the new row back at
                // the same place.
                int insInx = row.RemoveMe(indent, false);
                // The parts are passed in the order label, left, balance, right, so giving
                // rCell_xml as the left part and lCell_xml as the right part performs the swap.
                string newrow_xml = TMA_Cloud.CloudML.build_EqRow(
                                        label_xml,
                                        rCell_xml,
                                        bCell_xml,
                                        lCell_xml
                                    );
                MyEqRow new_row = (MyEqRow)ML.MakeFromXml(indent, newrow_xml, false);
                new_row.DumpAll(indent + "new-swapped-row");
                MyRowNote nrow_note = new_row.GetChild_myRowNote();
                MyRowButton nbutt = new_row.GetChild_myRowButton();

                // If the rebuilt row has a note, or failing that a row button, and the original
                // row had a note, that child is removed and the original note is inserted into the
                // new right cell at the index it occupied. An index of -1 from RemoveMe skips the
                // insertion.
                if (nrow_note != null || nbutt != null) {
                    if (APP.isValid(note_xml)) {
                        int index = -1;
                        if (nrow_note != null) index = nrow_note.RemoveMe(indent, false);
                        else if (nbutt != null) index = nbutt.RemoveMe(indent, false);
                        if (index != -1) {
                            MyRowNote shouldbeNote = (MyRowNote)ML.MakeFromXml(indent, note_xml);
                            new_row.RightCell.myAddChild(indent, shouldbeNote, true, index);
                        }
                    }
                }

                new_row.LeftCell.setPercentage_Width(lCell_pw);
                new_row.Balance.setPercentage_Width(bCell_pw);



                // The new row is inserted at the old index, then selected, the section layout
                // recalculated and the section redrawn.
                section.myAddChild(indent, new_row, true, insInx);


                MyDebug.DPrint(sprintf("{0}after swap", indent));

                APP.setSelected_EqRow(indent, new_row);

                section.Get_myView_Stk().CalcSizeLayout(indent);
                section.DumpAll(indent);
                APP.RefreshMe(indent, section);

                // When the balance cell's XML differs from the markup for an equals sign, the user
                // is asked to verify the swapped row, since the relation between the two sides may
                // no longer read the same.
                if (bCell_xml != ML.mo(Entity.equals, "")) {
                    APP.SendMsgBox_OK(indent, "Warning", "Balance is not an equals", "Verify that it still correct");
                }

                APP.DoAutoSave_Local(indent);

            }

            public static void DeleteSection(string indent, MyBase selected) {

                // Removes the section that contains the selected node from its page, after taking
                // an undo snapshot.
                if (selected == null) return;
                MyPage page = selected.Get_myPage();
                MySection section = selected.Get_mySection();
                if ((section != null) && (page != null)) {
                    page?.Page_UndoXmlList_Append(indent);

                    section.Get_myView_Stk().DumpAll(indent);

                    // When this is the page's only section, an empty section built from the
                    // template is inserted after it first, so the page still holds a section once
                    // this one is gone.
                    if (page.Count == 1) {
                        bool notNeeded = false;
                        MySection newMySection = (MySection)ML.MakeFromXml(indent, TMA_Cloud.CloudML.kEmptySec, false, null, ref notNeeded);
                        page.myInsertChildAfter(indent, newMySection, section);

                        page?.Get_myView_Stk().DumpAll(indent);
                        MyDebug.DPrint(sprintf("{0}after insert", indent));
                        page?.Get_myView_Stk().CalcSizeLayout(indent);
                    }
                    // The section's children are cleared before the section itself is removed. The
                    // page's labels are then renumbered, its layout recalculated, and the page
                    // autosaved and redrawn.
                    section.ChildClearAll(indent);
                    section.RemoveMe(indent);
                    page.reorderLabels(indent);
                    page?.Get_myView_Stk().CalcSizeLayout(indent);
                    page?.Get_myView_Stk().DumpAll(indent);
                    APP.DoAutoSave_Local(indent);

                    APP.RefreshMe(indent, page);
                }
            }
            //end-Sections
            public static bool hasRowColors(string indent, MyBase selected) {
                // Reports whether the row around the selected node has a row color on any of its
                // parts. A comment row is checked first, using its label and comment; otherwise an
                // equation row is checked, using its label and left, balance and right cells. The
                // result is false for a null selection, for a node without a section or page, and
                // for a node in neither kind of row. The DoAssert calls state which parts and
                // attributes are expected to exist.
                bool hasRowColors = false;
                if (selected == null) return hasRowColors;

                selected.Get_Parents(indent, out MyPage page,
                                         out MySection section,
                                         out MyEqRow row,
                                         out MyEqRowCmt rowCmt);
                MyDebug.DPrint(sprintf("{0}selectedCell:   {1}  ", indent, selected.NamedPtr()));
                MyDebug.DPrint(sprintf("{0}        page:   {1}  ", indent, page.NamedPtr()));
                MyDebug.DPrint(sprintf("{0}         row:   {1}  ", indent, row.NamedPtr()));
                MyDebug.DPrint(sprintf("{0}      rowCmt:   {1}  ", indent, rowCmt.NamedPtr()));
                if (section != null && page != null) {
                    section.DumpAll(indent + "A: ");
                    if (rowCmt != null) {
                        MyDebug.DoAssert(rowCmt.Label != null, "can't be null here");
                        MyDebug.DoAssert(rowCmt.Comment != null, "can't be null here");
                        MyDebug.DoAssert(rowCmt.Label._myAttr != null, "can't be null here");
                        MyDebug.DoAssert(rowCmt.Comment._myAttr != null, "can't be null here");
                        if (rowCmt.Label._myAttr.hasRowColor ||
                            rowCmt.Comment._myAttr.hasRowColor) {
                            hasRowColors = true;
                        }
                    }
                    else if (row != null) {
                        MyDebug.DoAssert(row.LeftCell != null, "can't be null here");
                        MyDebug.DoAssert(row.Balance != null, "can't be null here");
                        MyDebug.DoAssert(row.RightCell != null, "can't be null here");
                        MyDebug.DoAssert(row.LeftCell._myAttr != null, "can't be null here");
                        MyDebug.DoAssert(row.Balance._myAttr != null, "can't be null here");
                        MyDebug.DoAssert(row.RightCell._myAttr != null, "can't be null here");
                        if (
                            row.Label._myAttr.hasRowColor ||
                            row.LeftCell._myAttr.hasRowColor ||
                            row.Balance._myAttr.hasRowColor ||
                            row.RightCell._myAttr.hasRowColor
                            ) {
                            hasRowColors = true;
                        }
                    }
                }
                return hasRowColors;
            }
            public static void ClearRowColors(string indent, MyBase selected, 
                                              bool skipSave = false) {
                // Clears row colors on the row around the selected node, taking the first kind
                // that applies: comment row, then equation row, then drawing row. An undo snapshot
                // is taken whenever a page is found, even if no row matches. With skipSave true
                // the autosave is left to the caller.
                if (selected == null) return;
                selected.Get_Parents(indent, out MyPage page,
                                out MySection section,
                                out MyEqRow row,
                                out MyEqRowCmt rowCmt);
                MyEqRowDrw DrwRow = selected.Get_myEqRowDrw();
                page?.Page_UndoXmlList_Append(indent);
                if (section != null && page != null) {
                    if (rowCmt != null) {
                        MyDebug.DoAssert(rowCmt.Label != null, "can't be null here");
                        MyDebug.DoAssert(rowCmt.Comment != null, "can't be null here");
                        MyDebug.DoAssert(rowCmt.Label._myAttr != null, "can't be null here");
                        MyDebug.DoAssert(rowCmt.Comment._myAttr != null, "can't be null here");

                        // For each part, the row-color attribute is cleared and then colors are
                        // force-cleared through all its descendants. Both the active node and the
                        // new active node are reset to null.
                        rowCmt.Label._myAttr.clrRowColor();
                        rowCmt.Comment._myAttr.clrRowColor();
                        rowCmt.Label.ForceClrColors_recur(indent);
                        rowCmt.Comment.ForceClrColors_recur(indent);
                        APP.setActiveNode(indent, null);
                        APP.setNew_ActiveNode(indent, null);
                        APP.RefreshMe(indent, section);
                    }
                    else if (row != null) {
                        MyDebug.DoAssert(row.LeftCell != null, "can't be null here");
                        MyDebug.DoAssert(row.Balance != null, "can't be null here");
                        MyDebug.DoAssert(row.RightCell != null, "can't be null here");
                        MyDebug.DoAssert(row.LeftCell._myAttr != null, "can't be null here");
                        MyDebug.DoAssert(row.Balance._myAttr != null, "can't be null here");
                        MyDebug.DoAssert(row.RightCell._myAttr != null, "can't be null here");


                        row.Label._myAttr.clrRowColor();
                        row.LeftCell._myAttr.clrRowColor();

                        row.Balance._myAttr.clrRowColor();
                        row.RightCell._myAttr.clrRowColor();
                        // The note text inside the right cell is included only when a note and its
                        // text exist; the null-conditional calls skip it otherwise.
                        row.RightCell.GetChild_myRowNote()?.myNoteText?._myAttr.clrRowColor();

                        row.Label.ForceClrColors_recur(indent);
                        row.LeftCell.ForceClrColors_recur(indent);
                        row.Balance.ForceClrColors_recur(indent);
                        row.RightCell.ForceClrColors_recur(indent);
                        row.RightCell.GetChild_myRowNote()?.myNoteText?.ForceClrColors_recur(indent);
                        APP.RefreshMe(indent, section);
                    }
                    else if (DrwRow != null) {
                        // For a drawing row, the label's colors are cleared recursively, and the
                        // row-color attribute is cleared on both the drawing and the row itself.
                        MyDebug.DoAssert(DrwRow.Drawing != null, "can't be null here");
                        DrwRow.Label.ForceClrColors_recur(indent);
                        DrwRow.Drawing._myAttr.clrRowColor();
                        DrwRow._myAttr.clrRowColor();
                        APP.RefreshMe(indent, section);
                    }
                }
                if (!skipSave) APP.DoAutoSave_Local(indent);
            }
            /// <param name="top">If a selected row, so not clear cells on other rows.
            /// Notes that this could happen since CellClr now processed by for each of selected_row_list for now.
            /// </param>
            public static void do_ColorClear(string indent, MyBase row = null, bool top = true) {
                // Clears colors for the current selection in order of precedence: character-level
                // selections on the topmost page, then the row around the passed or selected node,
                // then each row of the multi-row selection. skipColorClear becomes true once a
                // branch handles something; if none does, the user is told that nothing is
                // selected.
                bool skipColorClear = false;
                MyPage page = APP.getTopmostMyPage();
                if (page == null) { APP.SendMsgBox_OK(indent, "No page open", "Must have an active page", "for this feature"); return; }
                page?.Page_UndoXmlList_Append(indent);
                MyLinkedList<MyBase> selected_CellList = null;
                MyLinkedList<MyLinkedList<MyBase>> node_ArrayList = new MyLinkedList<MyLinkedList<MyBase>>("");
                // getSelections fills node_ArrayList with lists of selected nodes. When any exist,
                // each node has its copied, selected, font-color and highlight state cleared, and
                // the row-level branches are skipped.
                page.getSelections("", node_ArrayList, ref selected_CellList);
                if (APP.isValid(node_ArrayList)) {
                    skipColorClear = true;
                    MyForEach<MyLinkedList<MyBase>> iterList = new MyForEach<MyLinkedList<MyBase>>(node_ArrayList.ToArray());
                    while (iterList.inRange) {
                        MyForEach<MyBase> iter = new MyForEach<MyBase>(iterList.current.ToArray());
                        while (iter.inRange) {
                            var curren = iter.current;
                            curren.clrIsCopied();
                            curren.clrIsSelected();
                            curren.clrFontColors();
                            curren.clrIsHighlighted_recur(indent, true);
                            iter.next();
                        }
                        iterList.next();
                    }


                }
                if (!skipColorClear) {
                    // With no row passed, the selected row, comment or drawing is used. The
                    // enclosing equation, drawing or comment row returned by getNonNull has its
                    // row colors, highlights and font colors cleared.
                    if (row == null) row = APP.getSelected_Row_Cmt_Or_Drawing();
                    if (row != null) {
                        MyEqRow myRow = row.Get_myEqRow();
                        MyEqRowDrw myDrwRow = row.Get_myEqRowDrw();
                        MyEqRowCmt myCmtRow = row.Get_myEqRowCmt();
                        MyBase anyRow = MyBase.getNonNull(myRow, myDrwRow, myCmtRow);
                        if (anyRow != null) {
                            skipColorClear = true;
                            ClearRowColors(indent, anyRow);
                            anyRow.clrIsHighlighted_recur(indent, true);
                            anyRow.clrFontColor_recur(indent, true);
                            APP.DoAutoSave_Local(indent);
                        }
                    }
                    else if (top && APP.isValid(APP.Selected_Row_List, 1)) {
                        // With a multi-row selection and no single row, the method calls itself
                        // once per selected row, passing that row and top false, so each call
                        // handles just that row. Each call takes its own undo snapshot, redraws
                        // and autosaves.
                        MyForEach<MyBase> iter1 = new MyForEach<MyBase>(APP.Selected_Row_List.ToArray());
                        while (iter1.inRange) {
                            skipColorClear = true;
                            do_ColorClear(indent, iter1.current, false);
                            iter1.next();
                        }

                    }
                }
                if (!skipColorClear) {
                    APP.SendMsgBox_OK(indent, "No row or characters selected");
                }
                APP.RefreshMe(indent, page);
                APP.DoAutoSave_Local(indent);
            }

            /// <summary>
            /// Delete for Drawing form. Non-Page like the Comment row.
            /// </summary>
            public static void DeleteShapes(string indent, MyBase selectedDrawing) {
                // Deletes the shapes selected in a drawing. When at least one is selected, an undo
                // snapshot of the page is taken, each shape is removed and the drawing's shape
                // selection is cleared; the drawing is autosaved and redrawn either way.
                if (selectedDrawing == null) return;
                MyArrayList<MyBase> selectedList = (selectedDrawing as MyDrawing).Selected_Shapes;
                if (APP.isValid(selectedList, 1)) {
                    selectedDrawing.Get_myPage()?.Page_UndoXmlList_Append(indent);
                    DPrint(sprintf("{0}{1}  delete shapes from list", indent, selectedDrawing.NamedPtr()));
                    foreach (var item in selectedList) {
                        item.RemoveMe(indent, APP.DD__Debug);
                    }
                    (selectedDrawing as MyDrawing).Sel_DrawnShapes__Clr(indent);

                }
                APP.DoAutoSave_Local(indent);
                APP.RefreshMe(indent, selectedDrawing);
            }

        
        public static void AddParens(string indent) {
                // Wraps the selected cell, or else the selected equation row, in parentheses
                // through MyStack.addParensAround; with neither selected the user is asked to
                // select something. Nothing happens without a topmost page.
                DPrint(sprintf("{0} ", indent));
                try {
                    MyPage page = APP.getTopmostMyPage();
                    if (page != null) {
                        MyEqRow affectedRow = null;
                        bool toDuplicate = false;
                        MyLinkedList<MyLinkedList<MyBase>> selectedList = page.SelectedNodeArray_all;

                        if (APP.Selected_Cell != null) {
                            affectedRow = MyStack.addParensAround(indent, APP.Selected_Cell);
                        }
                        else if (APP.Selected_EqRow != null) {
                            affectedRow = MyStack.addParensAround(indent, APP.Selected_EqRow);
                        }else {
                            APP.SendMsgBox_OK(indent, "No selection.", "Please select objects, cell or row ", myDoNothing_OK);
                            return;
                        }

                        if (toDuplicate && affectedRow != null) {
                            DupRow(indent, affectedRow);
                        }
                    }
                }catch (Exception e) {
                    // Any exception is passed to DumpException and not rethrown, so the command
                    // ends quietly instead of propagating the error.
                    DumpException(e);
                }
            }

            public static void DeleteParens(string indent) {
                // Marks parentheses as deleted for the current selection, preferring the page's
                // selected node lists, then the selected cell, then the selected equation row. The
                // affected row is the equation row of the first node in the first list, or of the
                // selected cell, or the selected row itself.
                DPrint(sprintf("{0} ", indent));
                try {
                    MyPage page = APP.getTopmostMyPage();
                    if (page != null) {
                        MyEqRow affectedRow = null;
                        bool toDuplicate = false;
                        MyLinkedList<MyLinkedList<MyBase>> selectedList = page.SelectedNodeArray_all;
                        if (APP.isValid(selectedList)) {
                            affectedRow = selectedList?.First()?.First()?.Get_myEqRow();
                            toDuplicate = MyStack.setParensDeleted(indent, selectedList);
                        }
                        else if (APP.Selected_Cell != null) {
                            affectedRow = APP.Selected_Cell.Get_myEqRow();
                            toDuplicate = MyStack.setParensDeleted(indent, APP.Selected_Cell);
                        }
                        else if (APP.Selected_EqRow != null) {
                            affectedRow = APP.Selected_EqRow;
                            toDuplicate = MyStack.setParensDeleted(indent, APP.Selected_EqRow);
                        }
                        else {
                            APP.SendMsgBox_OK(indent, "No selection.", "Please select objects, cell or row ", myDoNothing_OK);
                            return;
                        }

                        // When setParensDeleted returns true, the affected row is passed to
                        // DupRow.
                        if (toDuplicate && affectedRow != null) {
                            DupRow(indent, affectedRow);
                        }
                    }
                }catch (Exception e) {
                    // Exceptions are reported through DumpException and swallowed, as in
                    // AddParens.
                    DumpException(e);
                }
            }

        }

    }
}
