/*
 * Handles clicks on the operation menu's row-stack buttons. Each handler is static, takes an
 * indent string, the clicked MyRowStk and the owning tooltip, and returns a bool. Most of them
 * toggle a button: they read isActive, clear the button's group with clearMutEx_Active, then set
 * the clicked button to the opposite of its earlier state. The equation handlers make the clicked
 * button current, reset the calc buttons and relayout, then record a reason and build replace
 * lists from the chosen cell's children in shared APP DD__ state. Other handlers run DoItButton,
 * step through states kept in touched2 and touched3, or apply a color and then call Editor_DoEsc.
 */
using System.Linq;
using DebugStuff;
using static FenvaTra.APP;

namespace FenvaTra
{
    public partial class MyOp : MyToolTip
    {
        #region  ======================= DD__OpMenu ======================

        #region  ------ onClk_eq_row ----------

        /// <summary>
        /// Handles the equation-row button. It returns false at once if tt or rowStk is null.
        /// Otherwise it makes this button the active one, resets the calc buttons and relays out.
        /// If DD__RowXml is valid, it also records the reason and builds left and right replace
        /// lists from DD__Row's cells. It returns false on every path.
        /// </summary>
        public static bool onClk_eq_row(string indent, MyRowStk rowStk, MyToolTip tt)
        {
            if (tt == null)
                return false;
            if (rowStk == null)
                return false;
            // The assert on the next line checks that this handler is wired to a button whose op
            // is Equation_row.
            MyOp.eOp theOp = Get_eOp_for(rowStk);
            MyDebug.DPrint(Global.sprintf("{0} here:    {1} ", indent, theOp), false, "onClk_eq_row", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\aProj\\Dialogs\\MyTips.cs", 4708);
            MyDebug.DoAssert(theOp == MyOp.eOp.Equation_row, "must only call with Equation_row op here", "onClk_eq_row", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\aProj\\Dialogs\\MyTips.cs", 4709);
            // The group is cleared first so that setting this button afterwards leaves it lit. The
            // copy-row button is switched off on its own, and here it is called without a null
            // check.
            rowStk.clearMutEx_Active(indent);
            rs_CopyRowButton.setisActive(indent, false);
            rowStk.setisActive(indent, true);
            tt.Do_setCurrentRS(indent, rowStk);
            // The same _xml2 text, built by ML.mtext from a single space, is given to both
            // Equation_calc and Equation_calced. It is also stored on the calc button below.
            string _xml2 = ML.mtext(" ", "");
            DD__TT_OpMenu.setupEquation(indent, _xml2, MyOp.eOp.Equation_calc);
            DD__TT_OpMenu.setupEquation(indent, _xml2, MyOp.eOp.Equation_calced);
            // tt must be a MyOp here, because the getRowStk_for lookups below go through tts.
            var tts = tt as MyOp;
            // The pattern match writes xml only when the calc button exists and its myObject is
            // OpMenuBut_Stuff. If either check fails, nothing is written.
            if (tts.getRowStk_for("", MyOp.eOp.Equation_calc)?.myObject is MyOp.OpMenuBut_Stuff calcStuff)
                calcStuff.xml = _xml2;
            // Switches off the calc, calced and calculator buttons. The ?. skips any of them that
            // getRowStk_for does not find.
            tts.getRowStk_for("", MyOp.eOp.Equation_calc)?.setisActive(indent, false);
            tts.getRowStk_for("", MyOp.eOp.Equation_calced)?.setisActive(indent, false);
            tts.getRowStk_for("", MyOp.eOp.Calculator)?.setisActive(indent, false);
            // Relayout runs after the active flags change and before any reason is recorded, so it
            // also runs when the row xml below is not valid.
            tt.CalcSizeLayout(indent, eDebug.Turn_Off, false, false, false, false, false, "onClk_eq_row", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\aProj\\Dialogs\\MyTips.cs", 4728);
            // Without valid DD__RowXml, the handler stops after the relayout and leaves the reason
            // and the replace lists unchanged.
            if (isValid(DD__RowXml))
            {
                MyOp.eOMReason reason;
                // With a full menu the reason is row_full, otherwise row. The reason is recorded
                // against DD__Row.
                if (DD__TT_OpMenu.isFullMenu)
                    reason = MyOp.eOMReason.row_full;
                else
                    reason = MyOp.eOMReason.row;
                DD__setOpMenuReason(indent, reason, DD__Row);
                set_InsertRow_Button(indent);
                if (DD__Row != null)
                {
                    // Clears the row's cached bitmap graphics. The ?. skips this when there is no
                    // cache.
                    DD__Row.myBmpCache?.clrMyGraphicsBM(indent);
                    // On each cell, setIsCopied_recur(true) runs over the cell's tree first, and
                    // clrIsCopied is then applied to the cell itself. The cell is handled
                    // separately from what lies beneath it.
                    DD__Row.LeftCell?.setIsCopied_recur(indent, true);
                    DD__Row.RightCell?.setIsCopied_recur(indent, true);
                    DD__Row.LeftCell?.clrIsCopied();
                    DD__Row.RightCell?.clrIsCopied();
                    // The replace source is a list of lists with a single outer entry. For
                    // example, a left cell with children 2 and x gives [[2, x]].
                    var ll__Replace_lt = new MyLinkedList<MyLinkedList<MyBase>>("");
                    MyLinkedList<MyBase> ll_lt = new MyLinkedList<MyBase>("");
                    ll__Replace_lt.Add(ll_lt);
                    // Walks the array from ChildListToArray in order and adds each child to the
                    // inner list.
                    for (MyForEach<MyBase> fe = new MyForEach<MyBase>(DD__Row.LeftCell.ChildListToArray(), false, -1); fe.inRange; fe.next())
                    {
                        ll_lt.Add(fe.current);
                    }
                    // Stores the left list as the left replace source. The block that follows
                    // repeats the same steps for RightCell and the right source.
                    DD__setSource_ReplaceList_lt(indent, ll__Replace_lt);
                    var ll__Replace_rt = new MyLinkedList<MyLinkedList<MyBase>>("");
                    MyLinkedList<MyBase> ll_rt = new MyLinkedList<MyBase>("");
                    ll__Replace_rt.Add(ll_rt);
                    for (MyForEach<MyBase> fe = new MyForEach<MyBase>(DD__Row.RightCell.ChildListToArray(), false, -1); fe.inRange; fe.next())
                    {
                        ll_rt.Add(fe.current);
                    }
                    DD__setSource_ReplaceList_rt(indent, ll__Replace_rt);
                }
            }
            // Returns false whether or not any work was done.
            return false;
        }
        #endregion
        #region  ------ onClk_eq ----------

        /// <summary>
        /// Handles the selection (Equation) button. The reason is selection_full for a full menu,
        /// otherwise selection. The cell passed on is the first item of the first selection list,
        /// and the xml is DD__SelXml. If DD__Source_SelList is null, the ?. yields a null cell. If
        /// the outer list or its first inner list is empty, Linq First throws.
        /// </summary>
        public static bool onClk_eq(string indent, MyRowStk rowStk, MyToolTip tt)
        {
            if (tt == null)
                return false;
            if (rowStk == null)
                return false;
            DebugStuff.MyDebug.DPrint(Global.sprintf("{0} here:    {1} ", indent, Get_eOp_for(rowStk)), false, "onClk_eq", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\aProj\\Dialogs\\MyTips.cs", 4796);
            return do_onClk_cell(indent, rowStk, ((tt as MyOp).isFullMenu)?MyOp.eOMReason.selection_full :MyOp.eOMReason.selection, tt, MyOp.eOp.Equation, DD__Source_SelList?.First()?.First(), DD__SelXml);
        }
        #endregion
        #region  ------ onClk_comment ----------

        /// <summary>
        /// Handles the comment button. Unlike the other equation handlers, it has no null checks
        /// and does not clear the button group. It activates the button, sets up the Comment
        /// equation from DD__CmtXml, and then makes rowStk current.
        /// </summary>
        public static bool onClk_comment(string indent, MyRowStk rowStk, MyToolTip tt)
        {
            DebugStuff.MyDebug.DPrint(Global.sprintf("{0} here:    {1} ", indent, Get_eOp_for(rowStk)), false, "onClk_comment", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\aProj\\Dialogs\\MyTips.cs", 4811);
            rowStk.setisActive(indent, true);
            DD__TT_OpMenu.setupEquation(indent, DD__CmtXml, MyOp.eOp.Comment);
            tt.Do_setCurrentRS(indent, rowStk);
            return false;
        }
        #endregion

        /// <summary>
        /// Click overload: forwards to the four-argument form with fromClk set to true.
        /// </summary>
        public static bool onClk_eq_cell_lt(string indent, MyRowStk rowStk, MyToolTip tt)
        {
            return onClk_eq_cell_lt(indent, rowStk, tt, true);
        }
        #region  ------ onClk_eq_cell_lt ----------

        /// <summary>
        /// Left-cell handler. The reason is cell_lt_full or cell_lt depending on isFullMenu, the op
        /// is Equation_lt, the cell is DD__Cell_lt and the xml is DD__CellXml_lt. The fromClk
        /// argument is not read in this body.
        /// </summary>
        public static bool onClk_eq_cell_lt(string indent, MyRowStk rowStk, MyToolTip tt, bool fromClk)
        {
            DebugStuff.MyDebug.DPrint(Global.sprintf("{0} here:    {1} ", indent, Get_eOp_for(rowStk)), false, "onClk_eq_cell_lt", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\aProj\\Dialogs\\MyTips.cs", 4825);
            return do_onClk_cell(indent, rowStk, ((tt as MyOp).isFullMenu) ? MyOp.eOMReason.cell_lt_full : MyOp.eOMReason.cell_lt, tt, MyOp.eOp.Equation_lt, DD__Cell_lt, DD__CellXml_lt);
        }
        #endregion

        /// <summary>
        /// Click overload: forwards to the four-argument form with fromClk set to true.
        /// </summary>
        public static bool onClk_eq_cell_rt(string indent, MyRowStk rowStk, MyToolTip tt)
        {
            return onClk_eq_cell_rt(indent, rowStk, tt, true);
        }
        #region  ------ onClk_eq_cell_rt ----------

        /// <summary>
        /// Mirrors the left-cell handler with cell_rt and cell_rt_full, Equation_rt, DD__Cell_rt
        /// and DD__CellXml_rt. It logs through DPrint_whereFrom.
        /// </summary>
        public static bool onClk_eq_cell_rt(string indent, MyRowStk rowStk, MyToolTip tt, bool fromClk)
        {
            DebugStuff.MyDebug.DPrint_whereFrom(Global.sprintf("{0} here:    {1} ", indent, Get_eOp_for(rowStk)), false, "onClk_eq_cell_rt", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\aProj\\Dialogs\\MyTips.cs", 4839);
            return do_onClk_cell(indent, rowStk, ((tt as MyOp).isFullMenu) ? MyOp.eOMReason.cell_rt_full : MyOp.eOMReason.cell_rt, tt, MyOp.eOp.Equation_rt, DD__Cell_rt, DD__CellXml_rt);
        }
        #endregion
        #region  ------ do_onClk_cell ----------

        /// <summary>
        /// Shared body of the selection and cell handlers. It activates the clicked button and
        /// resets the calc, calculator and Frac_ones buttons. It sets both calc equations from the
        /// menu xml and relays out. It then records the reason unless a key selection is in
        /// progress, and, when _xml is valid, marks the copied items and builds one replace list
        /// from the cell's children. It returns false on every path.
        /// </summary>
        public static bool do_onClk_cell(string indent, MyRowStk rowStk, MyOp.eOMReason reason, MyToolTip tt, MyOp.eOp theOp, MyBase cell, string _xml)
        {
            if (rowStk == null || tt == null)
                return false;
            MyDebug.DPrint(Global.sprintf("{0} here:    {1} ", indent, Get_eOp_for(rowStk)), false, "do_onClk_cell", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\aProj\\Dialogs\\MyTips.cs", 4857);
            // The group is cleared before the clicked button is set active. The copy-row button is
            // switched off with a null-safe call.
            rowStk.clearMutEx_Active(indent);
            rs_CopyRowButton?.setisActive(indent, false);
            rowStk.setisActive(indent, true);
            tt.Do_setCurrentRS(indent, rowStk);
            var ttm = tt as MyOp;
            ttm.getRowStk_for("", MyOp.eOp.Equation_calc)?.setisActive(indent, false);
            ttm.getRowStk_for("", MyOp.eOp.Calculator)?.setisActive(indent, false);
            ttm.getRowStk_for("", MyOp.eOp.Frac_ones)?.setisActive(indent, false);
            // Here the calc xml comes from OpMenuXml_forMenu for Equation_calc, not from a blank
            // mtext as in the row handler. Both the calc and calced equations are set up with it.
            string _xml2 = DD__TT_OpMenu.OpMenuXml_forMenu(indent, MyOp.eOp.Equation_calc);
            DD__TT_OpMenu.setupEquation(indent, _xml2, MyOp.eOp.Equation_calc);
            DD__TT_OpMenu.setupEquation(indent, _xml2, MyOp.eOp.Equation_calced);
            // If the calc button is missing, the handler returns false before the relayout and
            // before any reason is recorded.
            MyRowStk rs = ttm.getRowStk_for("", MyOp.eOp.Equation_calc);
            if (rs == null)
                return false;
            (rs.myObject as MyOp.OpMenuBut_Stuff).xml = _xml2;
            // The calc button is set up with the new xml and then left inactive.
            rs.setisActive(indent, false);
            tt.CalcSizeLayout(indent, eDebug.Turn_Off, false, false, false, false, false, "do_onClk_cell", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\aProj\\Dialogs\\MyTips.cs", 4883);
            // A reason of selection_key already in place is kept. Any other earlier reason is
            // replaced by the one passed in, tied to this cell.
            if (DD__OpMenuReason != MyOp.eOMReason.selection_key) {
                DD__setOpMenuReason(indent, reason, cell);
            }
            // All the marking and replace-list work below depends on valid xml for the chosen op.
            if (isValid(_xml))
            {
                // Activates the button for theOp within its own group. For Equation this is the
                // selection button, and for Equation_lt or Equation_rt it is the cell button.
                var rs1 = ttm.getRowStk_for("", theOp);
                rs1?.clearMutEx_Active(indent);
                rs1?.setisActive(indent, true);
                set_Space_Button(indent);
                if (cell != null)
                {
                    // clrIsCopied_recur runs on the cell's whole equation row first. This clears
                    // flags left by an earlier selection before the new ones are set.
                    cell.Get_myEqRow(false)?.clrIsCopied_recur(indent,true);
                    // For a selection, every item in every DD__Source_SelList list is marked
                    // recursively. For a single cell, the cell's tree is marked and then
                    // clrIsCopied is applied to the cell itself.
                    if (theOp == eOp.Equation)
                    {
                        foreach (MyLinkedList<MyBase> sel_ll in DD__Source_SelList) {
                            foreach (MyBase b in sel_ll) {
                                b.setIsCopied_recur(indent, true);
                            }
                        }
                    }
                    else
                    {
                        cell.setIsCopied_recur(indent, true);
                        cell.clrIsCopied();
                    }
                    // Builds one inner list from the cell's children. For Equation, the cell is
                    // the first selected item.
                    var ll__Replace = new MyLinkedList<MyLinkedList<MyBase>>("");
                    MyLinkedList<MyBase> ll = new MyLinkedList<MyBase>("");
                    ll__Replace.Add(ll);
                    for (MyForEach<MyBase> fe = new MyForEach<MyBase>(cell.ChildListToArray(), false, -1); fe.inRange; fe.next())
                    {
                        ll.Add(fe.current);
                    }
                    // Only Equation_lt fills the left source. Equation_rt and Equation both go to
                    // the right source, so a selection click is stored as the right-side replace
                    // list.
                    if (theOp == MyOp.eOp.Equation_lt)
                    {
                        DD__setSource_ReplaceList_lt(indent, ll__Replace);
                    }
                    else
                    {
                        DD__setSource_ReplaceList_rt(indent, ll__Replace);
                    }
                }
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Arrow handler for the equation button. It only logs and returns false.
        /// </summary>
        public static bool onArrow_eq(string indent, MyRowStk rowStk, MyToolTip tt)
        {
            DebugStuff.MyDebug.DPrint(Global.sprintf("{0} here:    {1} ", indent, Get_eOp_for(rowStk)), false, "onArrow_eq", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\aProj\\Dialogs\\MyTips.cs", 4953);
            return false;
        }
        /// <summary>
        /// Enter handler for the equation button. It only logs and returns false.
        /// </summary>
        public static bool onEnter_eq(string indent, MyRowStk rowStk, MyToolTip tt)
        {
            DebugStuff.MyDebug.DPrint(Global.sprintf("{0} here:    {1} ", indent, Get_eOp_for(rowStk)), false, "onEnter_eq", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\aProj\\Dialogs\\MyTips.cs", 4958);
            return false;
        }
        #region  ------ onClk_oper_clrColor ----------

        /// <summary>
        /// Handles the clear-color operation. It activates the button and appends to the page's
        /// undo xml list before running DoItButton, so the list is updated before the change
        /// happens. If there is no topmost page, the undo append is skipped. It returns true,
        /// unlike the equation handlers.
        /// </summary>
        public static bool onClk_oper_clrColor(string indent, MyRowStk rowStk, MyToolTip tt)
        {
            DebugStuff.MyDebug.DPrint(Global.sprintf("{0} here:    {1} ", indent, Get_eOp_for(rowStk)), false, "onClk_oper_clrColor", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\aProj\\Dialogs\\MyTips.cs", 4964);
            rowStk.clearMutEx_Active(indent);
            rowStk.setisActive(indent, true);
            getTopmostMyPage()?.Page_UndoXmlList_Append(indent);
            (tt as MyOp).dotIt_Button_Enabled = true;
            (tt as MyOp).DoItButton(indent, APP.eDD__Event.none, eTouchType.touchUp, false, false);
            return true;
        }
        #endregion
        #region  ------ onClk_replaceSel ----------

        /// <summary>
        /// Activates the replace-selection button, sets the drag state to Idle between clearing the
        /// group and lighting the button, and then runs DoItButton as a touch-up with no event. It
        /// returns true.
        /// </summary>
        public static bool onClk_replaceSel(string indent, MyRowStk rowStk, MyToolTip tt)
        {
            rowStk.clearMutEx_Active(indent);
            APP.DD__setState(indent, eDD__State.Idle);
            rowStk.setisActive(indent, true);
            (tt as MyOp).dotIt_Button_Enabled = true;
            (tt as MyOp).DoItButton(indent, APP.eDD__Event.none, eTouchType.touchUp, false, false);
            return true;
        }
        #endregion
        #region  ------ onClk_copyRow ----------

        public static bool onClk_copyRow(string indent, MyRowStk rowStk, MyToolTip tt)
        {
            // Read before the group is cleared, so the toggle flips the button's prior state
            // and not the cleared one.
            bool wasActive = rowStk.isActive;
            // Toggle: the group is cleared, then the button is set to the opposite of wasActive.
            rowStk.clearMutEx_Active(indent);
            rowStk.setisActive(indent, !wasActive);
            // Copying happens only when this click turns the button on. Turning it off copies
            // nothing and does not undo an earlier copy.
            if (rowStk.isActive)
            {
                // In row mode, the selected row, comment or drawing is copied whole through
                // CopyWholeRow_OntoMultiRow.
                if (DD__OPMenu_Doing_row)
                {
                    MyBase aRow = getSelected_Row_Cmt_Or_Drawing();
                    CopyWholeRow_OntoMultiRow(indent, aRow);
                }
                else if (DD__OPMenu_Doing_cell_lt || DD__OPMenu_Doing_cell_rt)
                {
                    // In cell mode, the selected row or comment is treated as an MyEqRow to reach
                    // its cells.
                    MyBase b = getSelectedRow_or_Cmt();
                    if (b != null)
                    {
                        MyCell mainCell = null;
                        // The right-cell test comes second. If both lt and rt flags were set,
                        // mainCell would end up as RightCell.
                        if (DD__OPMenu_Doing_cell_lt)
                            mainCell = (b as MyEqRow).LeftCell;
                        if (DD__OPMenu_Doing_cell_rt)
                            mainCell = (b as MyEqRow).RightCell;
                        if (mainCell != null)
                        {
                            MyDebug.DPrint(Global.sprintf("{0}{1}  copy the MyCell     ", indent, mainCell.namedPtr), false, "onClk_copyRow", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\aProj\\Dialogs\\MyTips.cs", 5025);
                            // The cell is serialized with ML.getXml, wrapped by ML.list and stored
                            // in the cell-xml slot that matches the current mode. The lt flag is
                            // tested first, so it wins if both flags are set.
                            string _xml = ML.getXml(indent, mainCell, false, false, false, false);
                            if (APP.DD__OPMenu_Doing_cell_lt)
                                DD__setCellXml_lt(indent, ML.list(_xml, ""));
                            else if (APP.DD__OPMenu_Doing_cell_rt)
                                DD__setCellXml_rt(indent, ML.list(_xml, ""));
                        }
                    }
                }
            }
            // Returns true on every path, whether or not anything was copied.
            return true;
        }
        #endregion
        #region  ------ onClk_oper_replaceSel_redLine ----------

        /// <summary>
        /// Logs and then delegates to onClk_replaceSel, so it behaves the same and returns the same
        /// value.
        /// </summary>
        public static bool onClk_oper_replaceSel_redLine(string indent, MyRowStk rowStk, MyToolTip tt)
        {
            MyDebug.DPrint(Global.sprintf("{0} here:    {1} ", indent, Get_eOp_for(rowStk)), false, "onClk_oper_replaceSel_redLine", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\aProj\\Dialogs\\MyTips.cs", 5041);
            return onClk_replaceSel(indent, rowStk, tt);
        }
        #endregion
        #region  ------ onArrow_doNothing ----------

        /// <summary>
        /// Arrow handler that ignores its arguments and returns false.
        /// </summary>
        public static bool onArrow_doNothing(string indent, MyRowStk rowStk, MyToolTip tt)
        {
            return false;
        }
        #endregion
        #region  ------ onClk_oper_cursor ----------

        /// <summary>
        /// Toggles the cursor button and enables the DoIt button without running it. It refreshes
        /// the DoIt and help buttons and the help contents, then relays out the view stack. It then
        /// moves the op-menu dialog to a recomputed X, keeps its Y, and refreshes. It returns true.
        /// </summary>
        public static bool onClk_oper_cursor(string indent, MyRowStk rowStk, MyToolTip tt)
        {
            MyDebug.DPrint(Global.sprintf("{0} here:    {1} ", indent, Get_eOp_for(rowStk)), false, "onClk_oper_cursor", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\aProj\\Dialogs\\MyTips.cs", 5078);
            bool wasActive = rowStk.isActive;
            rowStk.clearMutEx_Active(indent);
            rowStk.setisActive(indent, !wasActive);
            (tt as MyOp).dotIt_Button_Enabled = true;
            (tt as MyOp).setupDoIt_Help_Buttons(indent);

            (tt as MyOp).setupHelpContents(indent);
            tt.Get_myView_Stk(false)?.CalcSizeLayout(indent, eDebug.Turn_Off, false, false, false, false, false, "onClk_oper_cursor", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\aProj\\Dialogs\\MyTips.cs", 5087);
            // calc_X_location is called after the layout, so the X position is worked out from the
            // new sizes. The current myY is passed back unchanged.
            var x = DD__OpMenu_Diag.calc_X_location();
            DD__OpMenu_Diag.setMyLoc(indent, new MyPoint(x, DD__OpMenu_Diag.myY));
            RefreshMe(indent, tt);
            return true;
        }
        #endregion
        #region  ------ onClk_oper_callDoIt ----------

        /// <summary>
        /// Toggles the button and refreshes the help contents and then the DoIt and help buttons,
        /// in the reverse order from onClk_oper_cursor. It runs DoItButton, then clears all
        /// clipboard xml. After that it relays out, repositions the dialog, dumps the tooltip and
        /// refreshes. It returns true.
        /// </summary>
        public static bool onClk_oper_callDoIt(string indent, MyRowStk rowStk, MyToolTip tt) 
        {
            MyDebug.DPrint(Global.sprintf("{0} here:    {1} ", indent, Get_eOp_for(rowStk)), false, "onClk_oper_callDoIt", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\aProj\\Dialogs\\MyTips.cs", 5159);
            bool wasActive = rowStk.isActive;
            rowStk.clearMutEx_Active(indent);
            rowStk.setisActive(indent, !wasActive);
            (tt as MyOp).setupHelpContents(indent);
            (tt as MyOp).setupDoIt_Help_Buttons(indent);
            (tt as MyOp).dotIt_Button_Enabled = true;
            (tt as MyOp).DoItButton(indent, APP.eDD__Event.none, eTouchType.touchUp, false, false);
            // The clipboards are cleared only after DoItButton has run, so the operation can still
            // use them.
            APP.Clr_AllClipBoards_xml(indent, true);
            tt.Get_myView_Stk(false)?.CalcSizeLayout(indent, eDebug.Turn_Off, false, false, false, false, false, "onClk_oper_callDoIt", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\aProj\\Dialogs\\MyTips.cs", 5172);
            var x = DD__OpMenu_Diag.calc_X_location();
            DD__OpMenu_Diag.setMyLoc(indent, new MyPoint(x, DD__OpMenu_Diag.myY));
            tt.DumpAll(indent, 0, true, "onClk_oper_callDoIt", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\aProj\\Dialogs\\MyTips.cs", 5177);
            RefreshMe(indent, tt);
            return true;
        }
        #endregion
        #region  ------ onClk_two_click ----------

        /// <summary>
        /// Cycles a fraction button through three clicks. From inactive: it activates and annotates
        /// the op. Second click: it sets touched2 and annotates "Flip fraction". Third click: it
        /// clears touched2, switches to the insert-row button and deactivates. For example, three
        /// clicks on Frac_1_over annotate "Fraction 1 over side", then "Flip fraction", and then
        /// leave the button off.
        /// </summary>
        public static bool onClk_two_click(string indent, MyRowStk rowStk, MyToolTip tt)
        {
            MyOp.eOp theOp = Get_eOp_for(rowStk);
            bool case1 = (theOp == MyOp.eOp.Frac_ones);
            bool case2 = (theOp == MyOp.eOp.Frac_1_over);
            bool case3 = (theOp == MyOp.eOp.Frac_overBox);
            DebugStuff.MyDebug.DPrint(Global.sprintf("{0} here:  {1}   ", indent, theOp), false, "onClk_two_click", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\aProj\\Dialogs\\MyTips.cs", 5194);
            bool wasActive = rowStk.isActive;
            if (!wasActive)
            {
                set_Space_Button(indent);
                rowStk.clearMutEx_Active(indent);
                rowStk.setisActive(indent, !wasActive);
                if (case1)
                    touchAnnotate_Add(indent, "Fraction from equation");
                if (case2)
                    touchAnnotate_Add(indent, "Fraction 1 over side");
                if (case3)
                    touchAnnotate_Add(indent, "Fraction side over box");
            }
            else
            {
                // touched2 marks the second click. It is only read while the button is active.
                if (!rowStk.touched2)
                {
                    rowStk.touched2 = true;
                    set_Space_Button(indent);
                    if (case1 || case2 || case3)
                        APP.touchAnnotate_Add(indent, "Flip fraction");
                }
                else
                {
                    rowStk.touched2 = false;
                    set_InsertRow_Button(indent);
                    rowStk.clearMutEx_Active(indent);
                    // wasActive is true in this branch, so !wasActive switches the button off.
                    rowStk.setisActive(indent, !wasActive);
                }
            }
            return false;
        }
        #endregion
        #region  ------ onClk_three_click ----------

        /// <summary>
        /// Cycles through four states for the parens button. Inactive to active annotates "Parens
        /// Both Sides". The next click sets touched2 for "Parens Left Side", and the one after sets
        /// touched3 for "Parens Right Side". A further click clears both flags, switches to the
        /// insert-row button and deactivates. Annotations appear only for WithParens.
        /// </summary>
        public static bool onClk_three_click(string indent, MyRowStk rowStk, MyToolTip tt)
        {
            MyOp.eOp theOp = Get_eOp_for(rowStk);
            bool case1 = (theOp == MyOp.eOp.WithParens);
            DebugStuff.MyDebug.DPrint(Global.sprintf("{0} here:  {1}   ", indent, theOp), false, "onClk_three_click", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\aProj\\Dialogs\\MyTips.cs", 5233);
            bool wasActive = rowStk.isActive;
            if (!wasActive)
            {
                set_Space_Button(indent);
                rowStk.clearMutEx_Active(indent);
                rowStk.setisActive(indent, !wasActive);
                if (case1)
                    touchAnnotate_Add(indent, "Parens Both Sides");
            }
            else
            {
                // Only the first two combinations advance the cycle. Any other combination,
                // including touched3 set without touched2, falls to the reset branch.
                if (!rowStk.touched2 && !rowStk.touched3)
                {
                    rowStk.touched2 = true;
                    set_Space_Button(indent);
                    if (case1)
                        touchAnnotate_Add(indent, "Parens Left Side");
                }
                else if (rowStk.touched2 && !rowStk.touched3)
                {
                    rowStk.touched3 = true;
                    set_Space_Button(indent);
                    if (case1)
                        touchAnnotate_Add(indent, "Parens Right Side");
                }
                else
                {
                    rowStk.touched2 = false;
                    rowStk.touched3 = false;
                    set_InsertRow_Button(indent);
                    rowStk.clearMutEx_Active(indent);
                    rowStk.setisActive(indent, !wasActive);
                }
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Toggles the rows-by-columns button. doing_Matrix_R_C follows the button's new active
        /// state, and eFS_MatrixRxC is queued whether the button turned on or off. It returns
        /// false.
        /// </summary>
        public static bool onClk_R_C(string indent, MyRowStk rowStk, MyToolTip tt)
        {
            bool wasActive = rowStk.isActive;
            rowStk.clearMutEx_Active(indent);
            rowStk.setisActive(indent, !wasActive);
            if (rowStk.isActive)
                doing_Matrix_R_C = true;
            else
                doing_Matrix_R_C = false ;
            APP.addMyToDo(indent, APP.eToDo.eFS_MatrixRxC);
            return false;
        }

        #region  ------ onClk_oper_matrix ----------

        /// <summary>
        /// Toggles a matrix op button. doing_Matrix_R_C is cleared between clearing the group and
        /// setting the button, so choosing a matrix op ends rows-by-columns mode. A null rowStk
        /// does nothing and returns false.
        /// </summary>
        public static bool onClk_oper_matrix(string indent, MyRowStk rowStk, MyToolTip tt)
        {
            if (rowStk != null)
            {
                DebugStuff.MyDebug.DPrint(Global.sprintf("{0} here:    {1} ", indent, Get_eOp_for(rowStk)), false, "onClk_oper_matrix", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\aProj\\Dialogs\\MyTips.cs", 5410);
                bool wasActive = rowStk.isActive;
                rowStk.clearMutEx_Active(indent);
                doing_Matrix_R_C = false;
                rowStk.setisActive(indent, !wasActive);
                // The op's label is added as an annotation only when the button turns on and
                // DD__getLabel gives a valid string.
                if (rowStk.isActive)
                {
                    MyOp.eOp theOp = Get_eOp_for(rowStk);
                    string ss = DD__getLabel(theOp);
                    if (isValid(ss))
                        touchAnnotate_Add(indent, ss);
                }
            }
            return false;
        }
        #endregion
        #region  ------ onClk_oper ----------

        /// <summary>
        /// The general operator toggle. It matches onClk_oper_matrix without touching
        /// doing_Matrix_R_C, annotating the label when the button turns on. A null rowStk does
        /// nothing and returns false.
        /// </summary>
        public static bool onClk_oper(string indent, MyRowStk rowStk, MyToolTip tt)
        {
            if (rowStk != null)
            {
                DebugStuff.MyDebug.DPrint(Global.sprintf("{0} here:    {1} ", indent, Get_eOp_for(rowStk)), false, "onClk_oper", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\aProj\\Dialogs\\MyTips.cs", 5432);
                bool wasActive = rowStk.isActive;
                rowStk.clearMutEx_Active(indent);
                rowStk.setisActive(indent, !wasActive);
                if (rowStk.isActive)
                {
                    MyOp.eOp theOp = Get_eOp_for(rowStk);
                    string ss = DD__getLabel(theOp);
                    if (isValid(ss))
                        touchAnnotate_Add(indent, ss);
                }
            }
            return false;
        }
        #endregion
        #region  ------ onClk_oper_matrix_border ----------

        /// <summary>
        /// Toggles a matrix border button, then checks the state after the toggle. If any of
        /// Brackets, Braces, Bars or Parens is now active, Left and Right are switched on.
        /// Otherwise Left, Right, Top and Bottom are all switched off. For example, turning Parens
        /// on from nothing lights Left and Right, and turning off the only active style clears all
        /// four sides.
        /// </summary>
        public static bool onClk_oper_matrix_border(string indent, MyRowStk rowStk, MyToolTip tt)
        {
            DebugStuff.MyDebug.DPrint(Global.sprintf("{0} here:    {1} ", indent, Get_eOp_for(rowStk)), false, "onClk_oper_matrix_border", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\aProj\\Dialogs\\MyTips.cs", 5448);
            bool wasActive = rowStk.isActive;
            rowStk.clearMutEx_Active(indent);
            rowStk.setisActive(indent, !wasActive);
            MyRowStk crs;
            bool wasAny = false;
            crs = DD__TT_OpMenu.getRowStk_for(indent, MyOp.eOp.Matrix_Brackets);
            if (crs != null && crs.isActive)
                wasAny = true;
            crs = DD__TT_OpMenu.getRowStk_for(indent, MyOp.eOp.Matrix_Braces);
            if (crs != null && crs.isActive)
                wasAny = true;
            crs = DD__TT_OpMenu.getRowStk_for(indent, MyOp.eOp.Matrix_Bars);
            if (crs != null && crs.isActive)
                wasAny = true;
            crs = DD__TT_OpMenu.getRowStk_for(indent, MyOp.eOp.Matrix_Parens);
            if (crs != null && crs.isActive)
                wasAny = true;
            if (!wasAny)
            {
                DD__TT_OpMenu.getRowStk_for(indent, MyOp.eOp.Matrix_Left)?.setisActive(indent, false);
                DD__TT_OpMenu.getRowStk_for(indent, MyOp.eOp.Matrix_Right)?.setisActive(indent, false);
                DD__TT_OpMenu.getRowStk_for(indent, MyOp.eOp.Matrix_Top)?.setisActive(indent, false);
                DD__TT_OpMenu.getRowStk_for(indent, MyOp.eOp.Matrix_Bottom)?.setisActive(indent, false);
            }
            else
            {
                // In the active branch, only Left and Right are set. Top and Bottom keep their
                // current state.
                bool wasBrackets = false;
                crs = DD__TT_OpMenu.getRowStk_for(indent, MyOp.eOp.Matrix_Brackets);
                if (crs != null && crs.isActive)
                    wasBrackets = true;
                crs = DD__TT_OpMenu.getRowStk_for(indent, MyOp.eOp.Matrix_Braces);
                if (crs != null && crs.isActive)
                    wasBrackets = true;
                crs = DD__TT_OpMenu.getRowStk_for(indent, MyOp.eOp.Matrix_Bars);
                if (crs != null && crs.isActive)
                    wasBrackets = true;
                crs = DD__TT_OpMenu.getRowStk_for(indent, MyOp.eOp.Matrix_Parens);
                if (crs != null && crs.isActive)
                    wasBrackets = true;
                DD__TT_OpMenu.getRowStk_for(indent, MyOp.eOp.Matrix_Left)?.setisActive(indent, true);
                DD__TT_OpMenu.getRowStk_for(indent, MyOp.eOp.Matrix_Right)?.setisActive(indent, true);
            }
            return false;
        }
        #endregion
        #region  ------ onClk_colorAnswer ----------

        /// <summary>
        /// Applies the first color, ColorRow_1 or ColorCell_1. In row mode the row is colored.
        /// Otherwise the left and/or right cell is selected according to the cell flags before the
        /// cell color is applied. Editor_DoEsc then runs in both modes. It returns false.
        /// </summary>
        public static bool onClk_colorAnswer(string indent, MyRowStk rowStk, MyToolTip tt)
        {
            if (DD__OPMenu_Doing_row)
            {
                APP.m_ColorRow_1(rowStk);
            }
            else
            {
                if (DD__OPMenu_Doing_cell_lt)
                    setSelected_Cell(indent, DD__Cell_lt, "onClk_colorAnswer", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\aProj\\Dialogs\\MyTips.cs", 5489);
                if (DD__OPMenu_Doing_cell_rt)
                    setSelected_Cell(indent, DD__Cell_rt, "onClk_colorAnswer", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\aProj\\Dialogs\\MyTips.cs", 5490);
                APP.m_ColorCell_1(rowStk);
            }
            MyForms.Form_Editor.Editor_DoEsc(indent, false, false);
            return false;
        }
        #endregion
        #region  ------ onClk_colorHighlight ----------

        /// <summary>
        /// Same flow as onClk_colorAnswer, using the second color, ColorRow_2 or ColorCell_2.
        /// </summary>
        public static bool onClk_colorHighlight(string indent, MyRowStk rowStk, MyToolTip tt)
        {
            if (DD__OPMenu_Doing_row)
            {
                APP.m_ColorRow_2(rowStk);
            }
            else
            {
                if (DD__OPMenu_Doing_cell_lt)
                    setSelected_Cell(indent, DD__Cell_lt, "onClk_colorHighlight", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\aProj\\Dialogs\\MyTips.cs", 5502);
                if (DD__OPMenu_Doing_cell_rt)
                    setSelected_Cell(indent, DD__Cell_rt, "onClk_colorHighlight", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\aProj\\Dialogs\\MyTips.cs", 5503);
                APP.m_ColorCell_2(rowStk);
            }
            MyForms.Form_Editor.Editor_DoEsc(indent,false,false);
            return false;
        }
        #endregion
        #region  ------ onClk_colorProblem ----------

        /// <summary>
        /// Same flow as onClk_colorAnswer, using the third color, ColorRow_3 or ColorCell_3.
        /// </summary>
        public static bool onClk_colorProblem(string indent, MyRowStk rowStk, MyToolTip tt)
        {
            if (DD__OPMenu_Doing_row)
            {
                APP.m_ColorRow_3(rowStk);
            }
            else
            {
                if (DD__OPMenu_Doing_cell_lt)
                    setSelected_Cell(indent, DD__Cell_lt, "onClk_colorProblem", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\aProj\\Dialogs\\MyTips.cs", 5515);
                if (DD__OPMenu_Doing_cell_rt)
                    setSelected_Cell(indent, DD__Cell_rt, "onClk_colorProblem", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\aProj\\Dialogs\\MyTips.cs", 5516);
                APP.m_ColorCell_3(rowStk);
            }
            MyForms.Form_Editor.Editor_DoEsc(indent, false, false);
            return false;
        }
        #endregion
        #region  ------ onClk_colorGivens ----------

        /// <summary>
        /// Same flow as onClk_colorAnswer, using the fourth color, ColorRow_4 or ColorCell_4.
        /// </summary>
        public static bool onClk_colorGivens(string indent, MyRowStk rowStk, MyToolTip tt)
        {
            if (DD__OPMenu_Doing_row)
            {
                APP.m_ColorRow_4(rowStk);
            }
            else
            {
                if (DD__OPMenu_Doing_cell_lt)
                    setSelected_Cell(indent, DD__Cell_lt, "onClk_colorGivens", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\aProj\\Dialogs\\MyTips.cs", 5528);
                if (DD__OPMenu_Doing_cell_rt)
                    setSelected_Cell(indent, DD__Cell_rt, "onClk_colorGivens", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\aProj\\Dialogs\\MyTips.cs", 5529);
                APP.m_ColorCell_4(rowStk);
            }
            MyForms.Form_Editor.Editor_DoEsc(indent, false, false);
            return false;
        }
        #endregion
        #region  ------ onClk_colorQuestion ----------

        /// <summary>
        /// Same flow as onClk_colorAnswer, using the fifth color, ColorRow_5 or ColorCell_5.
        /// </summary>
        public static bool onClk_colorQuestion(string indent, MyRowStk rowStk, MyToolTip tt)
        {
            if (DD__OPMenu_Doing_row)
            {
                APP.m_ColorRow_5(rowStk);
            }
            else
            {
                if (DD__OPMenu_Doing_cell_lt)
                    setSelected_Cell(indent, DD__Cell_lt, "onClk_colorQuestion", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\aProj\\Dialogs\\MyTips.cs", 5541);
                if (DD__OPMenu_Doing_cell_rt)
                    setSelected_Cell(indent, DD__Cell_rt, "onClk_colorQuestion", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\aProj\\Dialogs\\MyTips.cs", 5542);
                APP.m_ColorCell_5(rowStk);
            }
            MyForms.Form_Editor.Editor_DoEsc(indent, false, false);
            return false;
        }
        #endregion
        #endregion
    }
}
