/*
 * Builds the content of operation-menu rows, wires arrow-key navigation between those rows,
 * composes the live help text, and carries out the action of the chosen row. DoIt_Key turns Enter
 * and Shift-Enter into DoItButton calls when onEnter declines the key, and turns Space into a row
 * selection. DoItButton picks one branch from the current row's kind: delete, new drawing shape,
 * justify or paste. Unless shift is held, it then closes the menu and clears clipboards and drag
 * state. setupNavigation reads rowStk_List and the row/column grid, so it must run after every row
 * stack has been placed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using DebugStuff;
using Microsoft.VisualBasic.Logging;

namespace FenvaTra
{
    public partial class MyOp : MyToolTip
    {
        #region setupMyRowStkContents -- common RowStk content
        /// <summary>
        /// Returns a new horizontal stack holding the entity's icon, then the label; the stack is
        /// not added to rowStk, so the caller must place it. Margins of the icon, the label, the
        /// returned stack and rowStk itself are all zeroed.
        /// </summary>
        public static MyStack setupMyRowStkContents(string indent, MyRowStk rowStk, ML.EntityPair entity, string my_label)
        {
            MyStack _retStk;

            int kRowStkBut_W = SysConst.kDef_RowStkBut_sm_W;
            int kRowStkBut_H = SysConst.kDef_RowStkBut_sm_H;

            MyStack useIcon = (MyStack)MyForms.makeStackforIcon(indent, entity);

            // The label gets a one-space prefix on every platform except iOS, where no prefix is
            // added.
            string tmptxt = " ";
            if (APP.isIOS)
            {
                tmptxt = "";
            }

            // The label is wrapped as an mstring inside an mrow and parsed with ML.MakeFromXml;
            // the cast throws InvalidCastException if the parsed result is not a MyStack.
            MyStack mainLine = (MyStack)ML.MakeFromXml(indent, ML.mrow(ML.mstring(tmptxt + my_label)), false);
            mainLine.myMargins = new MySize();
            useIcon.myMargins = new MySize();

            // rowStk is used here only to zero its margins; no children are added to it.
            rowStk.myMargins = new MySize();
            // The icon is pinned to the small button size (kDef_RowStkBut_sm_W by
            // kDef_RowStkBut_sm_H), so each row built here gives its icon the same box whatever
            // the entity.
            useIcon.Set_fixed_Size(indent, new MySize(kRowStkBut_W, kRowStkBut_H));

            // The icon is added before the label, so in this left-to-right, left-aligned,
            // vertically centred stack it sits to the left of the text.
            _retStk = new MyStack(indent, "rs_but", null, true, eStkDir.Horz_LeftRight, eHorzAlign.Left, eVertAlign.Center);
            _retStk.myMargins = new MySize();
            _retStk.myAddChild(indent, useIcon, false);
            _retStk.myAddChild(indent, mainLine, false);

            return _retStk;
        }

        #endregion
        #region setupMyRowStkContents -- common RowStk content
        /// <summary>
        /// This is the label-only variant of the overload above. It uses a three-space prefix
        /// instead of one, with no prefix on iOS, and it has no icon or fixed icon size.
        /// </summary>
        public static MyStack setupMyRowStkContents(string indent, MyRowStk rowStk, string my_label)
        {
            MyStack _retStk;

            string tmp = "   ";
            if (APP.isIOS)
            {
                tmp = "";
            }

            MyStack mainLine = (MyStack)ML.MakeFromXml(indent, ML.mrow(ML.mstring(tmp + my_label)), false);
            mainLine.myMargins = new MySize();
            rowStk.myMargins = new MySize();

            _retStk = new MyStack(indent, "rs_but", null, true, eStkDir.Horz_LeftRight, eHorzAlign.Left, eVertAlign.Center);
            _retStk.myMargins = new MySize();
            _retStk.myAddChild(indent, mainLine, false);

            return _retStk;
        }
        #endregion
        #region setupNavigation
        /// <summary>
        /// Gives each row stack four links: prevRow, nextRow, prevCol and nextCol. Pass one links
        /// grid neighbours, and any missing neighbour links back to the row stack itself so
        /// movement stops at an edge. Rows whose op is Equation, Equation_lt, Equation_rt, Done,
        /// CopyRow or PasteNote are skipped in pass one and keep whatever links they already hold.
        /// </summary>
        public void setupNavigation(string indent)
        {
            foreach (MyRowStk rs in this.rowStk_List)
            {
                if (Get_eOp_for(rs) != eOp.Equation && Get_eOp_for(rs) != eOp.Equation_lt && Get_eOp_for(rs) != eOp.Equation_rt && Get_eOp_for(rs) != eOp.Done &&
                    Get_eOp_for(rs) != eOp.CopyRow && Get_eOp_for(rs) != eOp.PasteNote)
                {
                    // In a multi-column row, the row above and below is entered at the same
                    // column, clamped to that row's last column. For example, a row stack at row
                    // 2, col 3, with a row 1 that has 2 columns, gets prevRow at Math.Min(3, 1) =
                    // col 1.
                    if (getCols_InRow(rs.myRow) > 1)
                    {
                        MyRowStk tmp = null;
                        tmp = getRowStk_at(rs.myRow - 1, Math.Min(rs.myCol, getCols_InRow(rs.myRow - 1) - 1));
                        rs.rowNav.prevRow = tmp == null ? rs : tmp;
                        tmp = getRowStk_at(rs.myRow + 1, Math.Min(rs.myCol, getCols_InRow(rs.myRow + 1) - 1));
                        rs.rowNav.nextRow = tmp == null ? rs : tmp;
                        tmp = getRowStk_at(rs.myRow, rs.myCol - 1);
                        rs.rowNav.prevCol = tmp == null ? rs : tmp;
                        tmp = getRowStk_at(rs.myRow, rs.myCol + 1);
                        rs.rowNav.nextCol = tmp == null ? rs : tmp;
                    }
                    else
                    {
                        // In a single-column row, vertical moves always land on column 0 of the
                        // neighbouring row, and both horizontal links point back at the row stack
                        // itself.
                        MyRowStk tmp = null;
                        tmp = getRowStk_at(rs.myRow - 1, 0);
                        rs.rowNav.prevRow = tmp == null ? rs : tmp;
                        tmp = getRowStk_at(rs.myRow + 1, 0);
                        rs.rowNav.nextRow = tmp == null ? rs : tmp;
                        rs.rowNav.prevCol = rs;
                        rs.rowNav.nextCol = rs;
                    }
                }
            }

            // Pass two moves any link that landed on an Empty_doNothing placeholder to a filled
            // cell in the same row. For prevRow, nextRow and prevCol the scan walks left; for
            // nextCol it walks right. For example, nextRow at row 4, col 2, with cols 2 and 1
            // empty and col 0 filled, becomes row 4, col 0.
            foreach (MyRowStk rs in this.rowStk_List)
            {
                MyRowStk tmprs;
                tmprs = rs.rowNav.prevRow;
                // A null link is possible for rows skipped in pass one, so the null check comes
                // before reading tt_row.
                if (tmprs != null && tmprs.tt_row == eOp.Empty_doNothing)
                {
                    // The while loop stops only when GetTT_Row_at reports a non-empty op at
                    // tmpCol.
                    int tmpCol = tmprs.myCol;
                    while (GetTT_Row_at(tmprs.myRow, tmpCol) == eOp.Empty_doNothing) tmpCol--;

                    rs.rowNav.prevRow = getRowStk_at(tmprs.myRow, tmpCol);
                }
                tmprs = rs.rowNav.nextRow;
                if (tmprs != null && tmprs.tt_row == eOp.Empty_doNothing)
                {
                    int tmpCol = tmprs.myCol;
                    while (GetTT_Row_at(tmprs.myRow, tmpCol) == eOp.Empty_doNothing) tmpCol--;

                    rs.rowNav.nextRow = getRowStk_at(tmprs.myRow, tmpCol);
                }
                tmprs = rs.rowNav.prevCol;
                if (tmprs != null && tmprs.tt_row == eOp.Empty_doNothing)
                {
                    int tmpCol = tmprs.myCol;
                    while (GetTT_Row_at(tmprs.myRow, tmpCol) == eOp.Empty_doNothing) tmpCol--;

                    rs.rowNav.prevCol = getRowStk_at(tmprs.myRow, tmpCol);
                }
                tmprs = rs.rowNav.nextCol;
                if (tmprs != null && tmprs.tt_row == eOp.Empty_doNothing)
                {
                    int tmpCol = tmprs.myCol;
                    while (GetTT_Row_at(tmprs.myRow, tmpCol) == eOp.Empty_doNothing) tmpCol++;

                    rs.rowNav.nextCol = getRowStk_at(tmprs.myRow, tmpCol);
                }
            }

            // Pass three asserts that no link still points at an Empty_doNothing cell. A null link
            // passes, because ?. yields null, which never equals an eOp value.
            foreach (MyRowStk rs in this.rowStk_List)
            {
                MyDebug.DoAssert(rs.rowNav.prevRow?.tt_row != eOp.Empty_doNothing, "Have Empty in prevRow");
                MyDebug.DoAssert(rs.rowNav.nextRow?.tt_row != eOp.Empty_doNothing, "Have Empty in nextRow");
                MyDebug.DoAssert(rs.rowNav.prevCol?.tt_row != eOp.Empty_doNothing, "Have Empty in prevCol");
                MyDebug.DoAssert(rs.rowNav.nextCol?.tt_row != eOp.Empty_doNothing, "Have Empty in nextCol");
            }
        }

        #endregion
        
        #region DumpMe, for testing
        /// <summary>
        /// Prints one debug line per row stack with its list index, row:col, op and navigation
        /// links. The index is post-incremented, so the first entry prints as 0.
        /// </summary>
        public void DumpMe(string indent)
        {
            indent += "DumpMe: ";
            int inx = 0;
            foreach (MyRowStk rs in this.rowStk_List)
            {
                MyDebug.DPrint(Global.sprintf("{0} rowStk_List[ {1,2} ] {2}:{3}   {4, -20}      {5}", indent, inx++, rs.myRow, rs.myCol, Get_eOp_for(rs), rs.rowNav));
            }
        }
        #endregion

        #region addToRS - helper method for collapsing all the little helper routines into one call
        /// <summary>
        /// Adds note to rowStk at a fixed width, defaulting to kDef_RowStk_Eq_W when width is -1. A
        /// null note returns before rowStk is touched.
        /// </summary>
        static private void addToRS(string indent, MyRowStk rowStk, MyStack note, int insertAt = -1, int width = -1) {
            if (width == -1)
            {
                width = SysConst.kDef_RowStk_Eq_W;
            }

            if (note == null) return;

            // Rows of kinds Note_9 through Note_26 get a minimum note height of three quarters of
            // kDef_RowStkBut_H, truncated by the int cast. For example, a height of 30 gives
            // (int)22.5 = 22.
            if (rowStk.tt_row == eOp.Note_9 || rowStk.tt_row == eOp.Note_10 || rowStk.tt_row == eOp.Note_11 || rowStk.tt_row == eOp.Note_12 || rowStk.tt_row == eOp.Note_13 ||
                rowStk.tt_row == eOp.Note_14 || rowStk.tt_row == eOp.Note_15 || rowStk.tt_row == eOp.Note_16 || rowStk.tt_row == eOp.Note_17 || rowStk.tt_row == eOp.Note_18 ||
                rowStk.tt_row == eOp.Note_19 || rowStk.tt_row == eOp.Note_20 || rowStk.tt_row == eOp.Note_21 || rowStk.tt_row == eOp.Note_22 || rowStk.tt_row == eOp.Note_23 ||
                rowStk.tt_row == eOp.Note_24 || rowStk.tt_row == eOp.Note_25 || rowStk.tt_row == eOp.Note_26)
                note.Set_fixed_MinSize(indent, new MySize(0, (int) (SysConst.kDef_RowStkBut_H * 0.75f)));

            // The row stack and its note receive the same fixed width, so the note spans the whole
            // row.
            rowStk.Set_fixed_Width(indent, width);
            note.Set_fixed_Width(indent, width);

            note.SetChildren_FontSize(indent, SysConst.kDef_TTRow_FontSize);

            rowStk.setBorderType(eBorderType.All, eBorderType.none, eBorderType.none, eBorderType.none);

            // An insertAt of -1 appends the note with the flag false; any other value inserts at
            // that child index with the flag true.
            if (insertAt != -1)
                rowStk.myAddChild(indent, note, true, insertAt);
            else
                rowStk.myAddChild(indent, note, false);
        }
        #endregion

        #region doEscape
        /// <summary>
        /// Clears selections and sticky buttons, and returns false every time.
        /// </summary>
        public bool doEscape(string indent)
        {
            APP.ClearSelections(indent);
            APP.clearStickyButtons(indent);
            return false;
        }
        #endregion

        #region Help text
        /// <summary>
        /// Builds the help text by appending fragments in the order of the checks below, so that
        /// order decides the sentence order. Some fragments carry no leading space and run directly
        /// into the text before them.
        /// </summary>
        public string getLiveHelp_Msg_atDraw(string indent)
        {
            string toolTipMsg = "";
            string opType = null;
            // opType names which part the calculated result comes from. If none of the four flags
            // is set, it stays null, and C# string concatenation treats null as empty.
            if (isTT_Equation) opType = " Selection";
            else if (isTT_Equation_lt) opType = " Left Side";
            else if (isTT_Equation_rt) opType = " Right Side";
            else if (isTT_Equation_row) opType = " Row";
            // The calculated-result message replaces all of the insert hints in the else branch.
            if (isTT_Equation_Calc)
            {
                toolTipMsg = "Use the calculated result of the" + opType;
                opType = " Calculated Result";
            }
            else
            {
                if (isTT_Equation_row)
                    toolTipMsg = toolTipMsg + "Touch row to insert after.";

                if (isTT_Equation_lt)
                    toolTipMsg = toolTipMsg + "Touch to insert. Shift-touch to repeat. (i.e. both sides)";

                if (isTT_Equation_rt)
                    toolTipMsg = toolTipMsg + "Touch to insert. Shift-touch to repeat. (i.e. both sides)";

                if (isTT_Equation)
                {
                    // When the menu was opened by the selection key, the Equation hint leaves out
                    // the shift-touch repeat wording.
                    if (DD__OpMenuReason == MyOp.eOMReason.selection_key)
                    {
                        toolTipMsg = toolTipMsg + "Touch to insert. ";
                    }
                    else
                    {
                        toolTipMsg = toolTipMsg + "Touch to insert. Shift-touch to repeat. (i.e. both sides)";
                    }
                }
            }


            if (isTT_RowCmt)
            {
                toolTipMsg = toolTipMsg + "Comment is copied to be inserted on touch.";
            }

            if (isTT_ExtPaste)
            {
                toolTipMsg = toolTipMsg + "";
            }

            if (isTT_Cursor || isTT_SelReplaceTarget)
                toolTipMsg = toolTipMsg + " Move cursor for insertion point.";

            if (isTT_InsertRow)
            {
                toolTipMsg = toolTipMsg + "";
            }

            if (isTT_ReplaceSel)
                toolTipMsg = toolTipMsg + " Replace selected. ";

            if (isTT_ReplaceSelRL)
                toolTipMsg = toolTipMsg + " Replace and Red-line selectee. ";

            if (isTT_ScientificMode)
                toolTipMsg = toolTipMsg + " using Scientific mode";

            // Clipboard hints are appended after the row-kind hints. MyForms.kCmdCtrl supplies the
            // modifier key name shown in the paste shortcut.
            if (APP.haveClipboard_Op_Xml)
                toolTipMsg = toolTipMsg + "Clipboad valid; Place cursor and touch [paste] or [" + MyForms.kCmdCtrl + "-V] ";

            if (APP.haveClipboardRowXml)
                toolTipMsg = toolTipMsg + "Touch row to paste row";

            if (APP.haveClipboardMultiXml)
                toolTipMsg = toolTipMsg + "Touch row to paste rows";

            if (APP.haveClipboardShapesXml)
                toolTipMsg = toolTipMsg + "Touch drawing to paste shape";

            return toolTipMsg;
        }
        #endregion

        #region DoIt routines

        #region DoDoIt (aka: DoIt_onClick)
        /// <summary>
        /// Enter and Shift-Enter first offer the key to onEnter with the current row stack. Only if
        /// onEnter returns false do they run DoItButton as an enterKey touch and refresh the
        /// topmost page. Shift-Enter passes shiftDown: true, which leaves the menu open afterwards.
        /// </summary>
        public void DoIt_Key(string indent, APP.eToDo todo)
        {
            switch (todo)
            {
                case APP.eToDo.eButton_Enter:
                    if (!onEnter(indent, CurrentRS))
                    {
                        DoItButton(indent, APP.eDD__Event.none, eTouchType.enterKey);
                        APP.RefreshMe(indent, APP.getTopmostMyPage());
                    }
                    break;

                case APP.eToDo.eButton_Enter_Shifted:
                    if (!onEnter(indent, CurrentRS))
                    {
                        DoItButton(indent, APP.eDD__Event.none, eTouchType.enterKey, shiftDown: true);
                        APP.RefreshMe(indent, APP.getTopmostMyPage());
                    }
                    break;

                // Space only selects the current row stack through newButtonSelected and does not
                // run its action; with no current row stack it does nothing.
                case APP.eToDo.eButton_Space:
                    if (CurrentRS != null)
                    {
                        MyDebug.DPrint_whereFrom($"{indent}this:  {this.namedPtr}");
                        this.newButtonSelected(indent, this.CurrentRS, eTouchType.spaceKey);
                        APP.RefreshMe(indent, APP.getTopmostMyPage());
                    }
                    break;
                default:
                    break;
            }
        }
        #endregion
        #region DoItButton (aka: doDoIt == double-tap or button-click on a TT_OpMenu button)
        /// <summary>
        /// Runs the action of the current menu row. Exactly one delete or shape branch runs, or
        /// else the justify and paste section, which is entered when the button is enabled or an
        /// active node exists. The selection rectangle's top and bottom are cleared before any
        /// branch.
        /// </summary>
        public void DoItButton(string indent, APP.eDD__Event theEvent, eTouchType touchType, bool ctrlDown = false, bool shiftDown = false)
        {
            APP.clrSelRect_TopBottom(indent);

            if (APP.DD__Debug)
            {
                MyDebug.DPrint(Global.sprintf("{0}{1} touchType {2}     this.CurrentRS_Row_0: {3}   ctrlDown: {4}", indent,
                    theEvent.ToString(), touchType.ToString(), Get_eOp_for(this.CurrentRS), ctrlDown));
            }

            // Each delete branch selects the row, comment or drawing that the drag source belongs
            // to with kNotShifted, then calls m_DeleteRow with null.
            if (isTT_DeleteRow) 
            {
                APP.setSelected_EqRow(indent, APP.DD__Source.EqRow, kNotShifted);
                APP.m_DeleteRow(null);
            }
            else if (isTT_DeleteCmt)
            {
                APP.setSelected_EqRowCmt(indent, APP.DD__Source.RowCmt, kNotShifted);
                APP.m_DeleteRow(null);
            }
            else if (isTT_DeleteShapes)
            {
                // Deleting shapes goes through the editor's BackSpace with a count of 1 and no
                // shift, not through m_DeleteRow.
                MyForms.Form_Editor.BackSpace(indent, 1, shifted: false);
            }
            else if (isTT_DeleteDrawing)
            {
                APP.setSelected_EqRowDrw(indent, APP.DD__Source.Drawing.Get_myEqRowDrw(), kNotShifted);
                APP.m_DeleteRow(null);
            }
            else if (isTT(eOp.shape_Line))
            {
                // Every shape branch creates its shape at APP.DD__SavedRelativePt and passes the
                // ctrl and shift modifiers through. The free-draw branch below takes only the
                // point.
                APP.m_NewDrawingLine(APP.DD__SavedRelativePt, ctrlDown, shiftDown);
            }
            else if (isTT(eOp.shape_Point))
            {
                APP.m_NewDrawingPoint(APP.DD__SavedRelativePt, ctrlDown, shiftDown);
            }
            else if (isTT(eOp.shape_Circle))
            {
                APP.m_NewDrawingCircle(APP.DD__SavedRelativePt, ctrlDown, shiftDown);
            }
            else if (isTT(eOp.shape_UnitCircle))
            {
                APP.m_NewDrawingUnitCircle(APP.DD__SavedRelativePt, ctrlDown, shiftDown);
            }
            else if (isTT(eOp.shape_Ellipse))
            {
                APP.m_NewDrawingEllipse(APP.DD__SavedRelativePt, ctrlDown, shiftDown);
            }
            else if (isTT(eOp.shape_Arc))
            {
                APP.m_NewDrawingArc(APP.DD__SavedRelativePt, ctrlDown, shiftDown);
            }
            else if (isTT(eOp.shape_Compass))
            {
                APP.m_NewDrawingCompass(APP.DD__SavedRelativePt, ctrlDown, shiftDown);
            }
            else if (isTT(eOp.shape_Protractor))
            {
                APP.m_NewDrawingProtractor(APP.DD__SavedRelativePt, ctrlDown, shiftDown);
            }
            else if (isTT(eOp.shape_Rectangle))
            {
                APP.m_NewDrawingRectangle(APP.DD__SavedRelativePt, ctrlDown, shiftDown);
            }
            else if (isTT(eOp.shape_Square))
            {
                APP.m_NewDrawingSquare(APP.DD__SavedRelativePt, ctrlDown, shiftDown);
            }
            else if (isTT(eOp.shape_Triangle_r))
            {
                APP.m_NewDrawingTri_R(APP.DD__SavedRelativePt, ctrlDown, shiftDown);
            }
            else if (isTT(eOp.shape_Triangle_eq))
            {
                APP.m_NewDrawingTri_Eq(APP.DD__SavedRelativePt, ctrlDown, shiftDown);
            }
            else if (isTT(eOp.shape_Tri_adj))
            {
                APP.m_NewDrawingAdj(APP.DD__SavedRelativePt, sides: 3, ctrlDown, shiftDown);
            }
            else if (isTT(eOp.shape_Rect_adj))
            {
                APP.m_NewDrawingAdj(APP.DD__SavedRelativePt, sides: 4, ctrlDown, shiftDown);
            }
            else if (isTT(eOp.shape_Poly_Hex))
            {
                APP.m_NewDrawingPoly(APP.DD__SavedRelativePt, sides: 5, ctrlDown, shiftDown);
            }
            else if (isTT(eOp.shape_Poly_Pent))
            {
                APP.m_NewDrawingPoly(APP.DD__SavedRelativePt, sides: 6, ctrlDown, shiftDown);
            }
            else if (isTT(eOp.shape_Poly_Oct))
            {
                APP.m_NewDrawingPoly(APP.DD__SavedRelativePt, sides: 8, ctrlDown, shiftDown);
            }
            else if (isTT(eOp.shape_Angle_adj))
            {
                APP.m_NewDrawingAngleAdj(APP.DD__SavedRelativePt, ctrlDown, shiftDown);
            }
            else if (isTT(eOp.shape_FreeDraw))
            {
                APP.m_NewDrawingFreeDraw(APP.DD__SavedRelativePt);
            }
            else if (isTT(eOp.shape_Grid))
            {
                APP.m_NewDrawingGrid(APP.DD__SavedRelativePt, ctrlDown, shiftDown);
            }
            else if (isTT(eOp.shape_NL))
            {
                APP.m_NewDrawingNumLine(APP.DD__SavedRelativePt, ctrlDown, shiftDown);
            }
            else if (isTT(eOp.shape_Equation))
            {
                APP.m_NewDrawingCell_Eq(APP.DD__SavedRelativePt, ctrlDown, shiftDown);
            }
            else if (isTT(eOp.shape_Eq_deg))
            {
                APP.m_NewDrawingCell_Eq_deg(APP.DD__SavedRelativePt, ctrlDown, shiftDown);
            }
            else if (isTT(eOp.shape_Eq_rad))
            {
                APP.m_NewDrawingCell_Eq_rad(APP.DD__SavedRelativePt, ctrlDown, shiftDown);
            }
            else if (isTT(eOp.shape_Eq_pts))
            {
                APP.m_NewDrawingCell_Eq_pts(APP.DD__SavedRelativePt, ctrlDown, shiftDown);
            }
            else if (this.dotIt_Button_Enabled || APP.ActiveNode != null)
            {
                // If justify L, move R, or center
                // 	- we have selections, and we want to *justify it*

                if (isTT_JustifyLeft || isTT_JustifyRight || isTT_JustifyCenter)
                {
                    // Right is chosen when isTT_JustifyRight is set, but Center is checked last,
                    // so it wins if both flags are set. Left is the default.
                    MyBase modMB = null;
                    eHorzAlign how = eHorzAlign.Left;
                    if (isTT_JustifyRight)
                        how = eHorzAlign.Right;
                    if (isTT_JustifyCenter)
                        how = eHorzAlign.Center;

                    if (APP.DD__Debug)
                        MyDebug.DPrint(Global.sprintf("{0} Have selections, set justified", indent));

                    // Selections are cleared before the alignment is applied. The selected row or
                    // comment is read afterwards from Selected_EqRow or Selected_EqRowCmt.
                    APP.ClearSelections(indent);

                    if (APP.Selected_EqRow != null)
                    {
                        modMB = APP.Selected_EqRow;

                        // The left and right cell flags are independent, so both cells of the row
                        // can be realigned in one touch.
                        if (APP.DD__OPMenu_Doing_cell_lt)
                        {
                            APP.Selected_EqRow.LeftCell.setMyHorzAlign(how);
                        }

                        if (APP.DD__OPMenu_Doing_cell_rt)
                        {
                            APP.Selected_EqRow.RightCell.setMyHorzAlign(how);
                        }
                    }
                    else if (APP.Selected_EqRowCmt != null)
                    {
                        modMB = APP.Selected_EqRowCmt;

                        APP.Selected_EqRowCmt.Comment.setMyHorzAlign(how);
                    }

                    // Layout is recalculated, the view refreshed and a local autosave made only
                    // when a row or comment was actually changed.
                    if (modMB != null)
                    {
                        modMB.Get_myView_Stk().CalcSizeLayout(indent, eDebug.Turn_Off);
                        APP.RefreshMe(indent, modMB);
                        APP.DoAutoSave_Local(indent);
                    }
                }
                // This block is not exclusive with the justify block above; when both sets of
                // flags hold, the paste runs after the alignment.
                if (isTT_RowCmt || isTT_ExtPaste || isTT_Cursor || APP.ActiveNode != null || this.isTT_SelReplaceTarget ||
                         this.isTT_InsertRow ||
                         this.isTT_Reduce_Frac || isTT_Reduce_Sqrt || isTT_Frac_overBox ||
                         this.isTT_ReplaceSel || this.isTT_ReplaceSelRL || this.isTT_ReplaceInSelection)
                {
                    MyBase theCursor = APP.ActiveNode;
                    // With no active node, the last known cursor is used as the insertion point.
                    if (theCursor == null) theCursor = lastCursor;
                    bool doReplaceSel = this.isTT_ReplaceSel;
                    bool doReplaceSelRL = this.isTT_ReplaceSelRL;
                    // Replace actions drop the cursor, so the cursor branch is skipped and a row
                    // or selection branch receives the paste.
                    if (this.isTT_ReplaceSel || this.isTT_ReplaceSelRL)
                    {
                        theCursor = null;
                    }

                    // Row mode, unless the row is a Frac_ones kind, pastes onto the row that
                    // MyBase.getNonNull picks from the selected equation row, comment row and
                    // drawing row. That row is also recorded as DD__Target_Row.
                    if (APP.DD__OPMenu_Doing_row && !this.isTT_Frac_ones)
                    {
                        if (APP.DD__Debug)
                        {
                            MyDebug.DPrint(Global.sprintf("{0}{1} Have selections, replace it (them) with the copied stuff", indent, theEvent.ToString()));
                        }
                        APP.ClearSelections(indent);

                        MyBase target = MyBase.getNonNull(APP.Selected_EqRow, APP.Selected_EqRowCmt, APP.Selected_EqRowDrw);
                        APP.DD__Target_Row = target;

                        // The autoPasteOn out value is not read by this method.
                        APP.DD__haveTargetDoPaste(indent, target, null, fromPasteMenu: true, doReplaceSel, doReplaceSelRL,
                            out var autoPasteOn, shifted: shiftDown, ctrlDown: ctrlDown);
                    }
                    else if (theCursor != null)
                    {
                        if (APP.DD__Debug)
                        {
                            MyDebug.DPrint(Global.sprintf("{0}{1} cursor  {2}  insert at cursor with the copied stuff", indent, theEvent.ToString(),
                                theCursor.namedPtr));
                        }

                        APP.DD__setTarget_MB(indent, theCursor);

                        // The paste goes into the cursor's row, or its comment row, with the
                        // destination picked from the matrix cell, cell and comment in that order.
                        APP.DD__haveTargetDoPaste(indent, MyBase.getNonNull(theCursor.Get_myEqRow(), theCursor.Get_myEqRowCmt()),
                            MyBase.getNonNull(theCursor.Get_MatrixCell(), theCursor.Get_myCell(), theCursor.Get_myComment()),
                            fromPasteMenu: true, isTT_ReplaceSel, isTT_ReplaceSelRL,
                            out var autoPasteOn, shifted: shiftDown, ctrlDown: ctrlDown);
                    }
                    else if (!doingRowCmt && APP.DD__haveSelections(indent, out var selectionsList, out var selectee_MB, APP.getTopmostMyPage()))
                    {
                        if (APP.DD__Debug)
                        {
                            MyDebug.DPrint(Global.sprintf("{0}{1} Have selections, replace it (them) with the copied stuff", indent, theEvent.ToString()));
                        }
                        APP.DD__setTarget_SelList(indent, selectionsList, selectee_MB);
                        APP.ClearSelections(indent);

                        APP.DD__haveTargetDoPaste(indent, selectee_MB, null, fromPasteMenu: true, isTT_ReplaceSel, isTT_ReplaceSelRL,
                            out var autoPasteOn, shifted: shiftDown, ctrlDown: ctrlDown);
                    }
                    else if (APP.Selected_Drawing != null)
                    {
                        if (APP.DD__Debug)
                        {
                            MyDebug.DPrint(Global.sprintf("{0}{1} cursor  {2}  insert int drawing", indent, theEvent.ToString(),
                                APP.Selected_Drawing.namedPtr));
                        }
                        APP.DD__setTarget_MB(indent, APP.Selected_Drawing);

                        // Pasting into a drawing always passes false for deleting and red-lining
                        // the source, whatever replace flags the row carries.
                        APP.DD__haveTargetDoPaste(indent, APP.Selected_Drawing.Get_myDrawing(), null, fromPasteMenu: true,
                            deleteSource: false, redLineSource: false, out var autoPasteOn, shifted: shiftDown, ctrlDown: ctrlDown);
                    }
                }
            }
            // Holding shift leaves the menu open and the clipboards, selection rectangle and drag
            // state intact, so another touch can repeat the action.
            if (!shiftDown)
            {
                APP.DD__TT_OpMenu?.DoClose(indent);
                APP.Clr_AllClipBoards_xml(indent, true);
                APP.setselectionRect_TopLt(indent, null);
                APP.setselectionRect_BotRt(indent, null);
                APP.DD__Clear(indent);
            }
        }
        #endregion DoItButton
        #endregion DoIt routines
        #region Static helper methods

        #region removeLeadingPlus
        /// <summary>
        /// Normalises spacing, then removes a leading plus operator, either bare or just inside a
        /// leading mrow_wrapper. One Replace pass halves runs of spaces without fully collapsing
        /// them: four spaces become two, and three become two.
        /// </summary>
        public static string removeLeadingPlus(string useXml)
        {
            useXml = useXml.Replace("  ", " ");
            string checkIt = "<mo >@@plus;</mo>";
            // The checks run in sequence, so a string starting with two bare plus operators, one
            // in each spacing form, loses both.
            if (useXml.StartsWith(checkIt))
            {
                useXml = useXml.Remove(0, checkIt.Length);
            }

            checkIt = "<mo>@@plus;</mo>";
            if (useXml.StartsWith(checkIt))
            {
                useXml = useXml.Remove(0, checkIt.Length);
            }

            // The wrapper tag is re-added after the cut. For example,
            // "<mrow_wrapper><mo>@@plus;</mo><mi>x</mi>" becomes "<mrow_wrapper><mi>x</mi>".
            checkIt = "<mrow_wrapper><mo >@@plus;</mo>";
            if (useXml.StartsWith(checkIt))
            {
                useXml = "<mrow_wrapper>" + useXml.Remove(0, checkIt.Length);
            }

            checkIt = "<mrow_wrapper><mo>@@plus;</mo>";
            if (useXml.StartsWith(checkIt))
            {
                useXml = "<mrow_wrapper>" + useXml.Remove(0, checkIt.Length);
            }

            // This check also matches a plus that is marked selected, as long as the attribute is
            // written exactly like this.
            checkIt = "<mrow_wrapper><mo my_selected=\"True\">@@plus;</mo>";
            if (useXml.StartsWith(checkIt))
            {
                useXml = "<mrow_wrapper>" + useXml.Remove(0, checkIt.Length);
            }

            return useXml;
        }

        #endregion

        #region makeEquation_calc
        /// <summary>
        /// A new mtext element is built on every get.
        /// </summary>
        public static string kNot_A_Number_xml { get { return ML.mtext("Not a Number"); } }

        /// <summary>
        /// Evaluates equation XML and returns the result as XML. The source is use_this_xml if
        /// valid, otherwise DD__SelXml. When neither is valid, the xml of the active Equation_lt
        /// menu row is tried, then that of Equation_rt.
        /// </summary>
        public static string makeEquation_calc(string indent, string use_this_xml = null, bool fromCtrl_r = false)
        {
            string useXml = APP.DD__SelXml;
            if (APP.isValid(use_this_xml))
            {
                useXml = use_this_xml;
            }
            if (!APP.isValid(useXml))
            {
                MyRowStk src = null;
                if (!APP.isValid(useXml))
                {
                    src = APP.DD__TT_OpMenu.getRowStk_for(indent, eOp.Equation_lt);
                    if (src.isActive)
                    {
                        useXml = (src.myObject as OpMenuBut_Stuff).xml;
                    }
                }
                if (!APP.isValid(useXml))
                {
                    src = APP.DD__TT_OpMenu.getRowStk_for(indent, eOp.Equation_rt);
                    if (src.isActive)
                    {
                        useXml = (src.myObject as OpMenuBut_Stuff).xml;
                    }
                }
                if (APP.isValid(useXml))
                {
                    // A leading plus is stripped from whichever source was chosen before it is
                    // evaluated.
                    useXml = removeLeadingPlus(useXml);
                }
                if (APP.DD__Debug)
                {
                    MyDebug.DPrint(Global.sprintf("{0} useXml: {1}", indent, useXml));
                }
            }
            else
            {
                useXml = removeLeadingPlus(useXml);
                if (APP.DD__Debug)
                {
                    MyDebug.DPrint(Global.sprintf("{0} DD__SelXml is null    useXml: {1}", indent, useXml));
                }
            }

            string equals = "";
            // XML containing "my_deleted", or no valid XML at all, skips evaluation and yields an
            // empty string. Otherwise calcIt's double is formatted by double_to_xml, with
            // fromCtrl_r passed through.
            if (APP.isValid(useXml) && !useXml.Contains("my_deleted"))
            {
                double cv_val = MyEquation.calcIt(indent, useXml);
                equals = double_to_xml(indent, cv_val, fromCtrl_r);
            }
            // Every plain minus operator in the result is swapped for the minus entity; an empty
            // result stays empty.
            return equals.Replace(ML.mo("-"), ML.mo(Entity.minus));
        }
        #endregion

        #endregion static methods
    }
}
