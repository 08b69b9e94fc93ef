/*
 * Keeps the static op-menu mode (why the menu is open) and the predicates built on it. It also
 * turns a calculated double into markup built from ML elements, and drives the tooltip op menu
 * when a button is picked. DD__setOpMenuReason must run before the doing* properties mean
 * anything: it resets the row range, the editor's shift state and, except in plain selection mode,
 * the selection target. newButtonSelected reads that mode to choose which equation previews, DoIt
 * enablement and help content to rebuild, then lays out and repositions the menu dialog. The
 * OpMenuXml_* wrappers all call OpMenuXml_DispOrPaste and discard its out values.
 */
using DebugStuff;
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Linq;
using static System.Net.Mime.MediaTypeNames;
using static System.Runtime.CompilerServices.RuntimeHelpers;
using static System.Windows.Forms.VisualStyles.VisualStyleElement;

namespace FenvaTra
{
    public partial class MyOp : MyToolTip
    {
        #region DD__OpMenuReason

        /// <summary>
        /// Read-only view of the current op-menu mode; the only writer shown here is
        /// DD__setOpMenuReason, so every doing* predicate below reflects the last call to it.
        /// </summary>
        public static eOMReason DD__OpMenuReason
        {
            get
            {
                return this___DD__OpMenuReason;
            }
        }

        /// <summary>
        /// Switches the op menu into mode t and remembers mb as OpMenu_MB. It clears
        /// FirstRow/LastRow and the editor's shift state before storing the new mode. The selection
        /// target list is reset for every mode except eOMReason.selection, so selection_full and
        /// selection_key also lose it.
        /// </summary>
        public static void DD__setOpMenuReason(string indent, eOMReason t, MyBase mb = null)
        {
            OpMenu_MB = mb;
            clearDoing();
            MyForms.Form_Editor.ClearDoShift(indent);
            this___DD__OpMenuReason = t;
            MyDebug.DPrint_eyeCatcher($"{indent} setting: {t.ToString()}");
            if (t != eOMReason.selection)
                APP.DD__setTarget_SelList(indent, null, null);
        }

        #endregion

        /// <summary>
        /// True for both the partial and the full selection modes; selection_key is tested on its
        /// own by doingSel_key and is not included here.
        /// </summary>
        public static bool doingSel
        {
            get
            {
                return DD__OpMenuReason == eOMReason.selection || DD__OpMenuReason == eOMReason.selection_full;
            }
        }

        public static bool doingSel_key
        {
            get
            {
                return DD__OpMenuReason == eOMReason.selection_key;
            }
        }
        /// <summary>
        /// The cell and row predicates each accept the plain mode and its _full variant, so callers
        /// need not tell the two apart.
        /// </summary>
        public static bool doingRowCell_lt
        {
            get
            {
                return DD__OpMenuReason == eOMReason.cell_lt || DD__OpMenuReason == eOMReason.cell_lt_full;
            }
        }
        public static bool doingRowCell_rt
        {
            get
            {
                return DD__OpMenuReason == eOMReason.cell_rt || DD__OpMenuReason == eOMReason.cell_rt_full;
            }
        }
        public static bool doingRow
        {
            get
            {
                return DD__OpMenuReason == eOMReason.row || DD__OpMenuReason == eOMReason.row_full;
            }
        }
        public static bool doingNotes
        {
            get
            {
                return DD__OpMenuReason == eOMReason.notes;
            }
        }
        public static bool doingRowCmt
        {
            get
            {
                return DD__OpMenuReason == eOMReason.comment;
            }
        }
        public static bool doingMatrix
        {
            get
            {
                return DD__OpMenuReason == eOMReason.matrix;
            }
        }
        public static bool doingStartup
        {
            get
            {
                return DD__OpMenuReason == eOMReason.startup;
            }
        }
        public static bool doingDrawing
        {
            get
            {
                return DD__OpMenuReason == eOMReason.drawing;
            }
        }

        /// <summary>
        /// Forgets the row range; DD__setOpMenuReason calls this on every mode change.
        /// </summary>
        public static void clearDoing() { FirstRow = null; LastRow = null; }



        /// <summary>
        /// Builds the markup for a calculated value. NaN gives the not-a-number markup and switches
        /// off the Calculator and Equation_calc rows. Otherwise the number is rendered as digits,
        /// optionally as a scientific mantissa times a power of ten, wrapped in one mrow. Every
        /// plain hyphen operator in the output is swapped for the minus entity.
        /// </summary>
        public static string double_to_xml(string indent, double result, bool fromCtrl_r = false)
        {
            string xml = "";
            // With a NaN result, both the calculator row and the calc-equation row are deactivated
            // together, and only when both exist.
            if (double.IsNaN(result))
            {
                xml = kNot_A_Number_xml;
                MyOp op_tt = APP.DD__TT_OpMenu;
                if (op_tt != null)
                {
                    MyRowStk rs_calc = op_tt.getRowStk_for("", eOp.Equation_calc);
                    MyRowStk rs_lhs = op_tt.getRowStk_for("", eOp.Calculator);
                    if (rs_lhs != null && rs_calc != null)
                    {
                        MyDebug.DPrint($"{indent} here:    {Get_eOp_for(rs_lhs)} ");
                        rs_lhs.setisActive(indent, false);
                        rs_calc.setisActive(indent, false);
                    }
                }
            }
            else
            {
                string md_txt;
                // The Ctrl+R path keeps the value's own ToString text: splitting on '.' and
                // rejoining the two halves yields the same digits, with no rounding or padding.
                if (fromCtrl_r)
                {
                    string[] s;
                    string result_str;
                    string lh_str;
                    string rt_str;
                    List<int> num_of_zeroes = new List<int>();
                    result_str = result.ToString();
                    s = result_str.Split('.');
                    lh_str = "0";
                    rt_str = "";
                    if (s.Length == 2)
                    {
                        lh_str = s[0];
                        rt_str = s[1];
                        md_txt = lh_str + "." + rt_str;
                    }
                    else
                        md_txt = result_str;
                }
                else
                {
                    // After the first calculation the value is rounded to calcMode_DecDigits and
                    // right-padded with zeros. With 3 digits, 2.5 becomes "2.5", whose tail ".5"
                    // holds 1 digit, so 2 zeros give "2.500"; with 2 digits, 4 becomes "4.00".
                    if (calc_first_time == false)
                    {
                        result = Math.Round(result, calcMode_DecDigits);
                        md_txt = result.ToString();
                        if (md_txt.Contains("."))
                        {
                            // decimal_digits keeps the '.' itself, hence the "- 1" when counting
                            // the digits after it.
                            string decimal_digits = md_txt.Remove(0, md_txt.IndexOf('.'));
                            if (calcMode_DecDigits > decimal_digits.Length - 1)
                            {
                                int zeros = calcMode_DecDigits - (decimal_digits.Length - 1);
                                for (int i = 0; i < zeros; i++)
                                    md_txt += "0";
                            }
                        }
                        else
                        {
                            for (int i = 0; i < calcMode_DecDigits; i++)
                            {
                                if (i == 0)
                                    md_txt += ".";
                                md_txt += "0";
                            }
                        }
                    }
                    else
                    {
                        // The first calculation fixes the digit count for later calls. The value
                        // is rounded to kDef_DecimalDigits, and the number of digits that remain
                        // after '.' becomes calcMode_DecDigits, clamped to 0..10. For example,
                        // 1.25 sets it to 2.
                        calc_first_time = false;
                        result = Math.Round(result, kDef_DecimalDigits);
                        md_txt = result.ToString();
                        calcMode_DecDigits = 0;
                        if (md_txt.Contains("."))
                        {
                            string decimal_digits = md_txt.Remove(0, md_txt.IndexOf('.'));
                            calcMode_DecDigits = decimal_digits.Length - 1;
                            calcMode_DecDigits = Math.Min(10, calcMode_DecDigits);
                            calcMode_DecDigits = Math.Max(0, calcMode_DecDigits);
                        }
                        else
                        {
                            // calcMode_DecDigits was just set to 0, so this loop adds nothing for
                            // a whole number.
                            for (int i = 0; i < calcMode_DecDigits; i++)
                            {
                                if (i == 0)
                                    md_txt += ".";
                                md_txt += "0";
                            }
                        }
                    }
                }
                string scient = "";
                // In scientific mode the mantissa keeps calcMode_DecDigits places; counts of 12
                // and above all use 12. With 2 places, 12345 formats as "1.23E+4".
                if (APP.DD__TT_OpMenu != null && APP.DD__TT_OpMenu.isTT_ScientificMode)
                {
                    switch (calcMode_DecDigits)
                    {
                        case 0: md_txt = string.Format("{0:#E+0}", result); break;
                        case 1: md_txt = string.Format("{0:#.0E+0}", result); break;
                        case 2: md_txt = string.Format("{0:#.00E+0}", result); break;
                        case 3: md_txt = string.Format("{0:#.000E+0}", result); break;
                        case 4: md_txt = string.Format("{0:#.0000E+0}", result); break;
                        case 5: md_txt = string.Format("{0:#.00000E+0}", result); break;
                        case 6: md_txt = string.Format("{0:#.000000E+0}", result); break;
                        case 7: md_txt = string.Format("{0:#.0000000E+0}", result); break;
                        case 8: md_txt = string.Format("{0:#.00000000E+0}", result); break;
                        case 9: md_txt = string.Format("{0:#.000000000E+0}", result); break;
                        case 10: md_txt = string.Format("{0:#.0000000000E+0}", result); break;
                        case 11: md_txt = string.Format("{0:#.00000000000E+0}", result); break;
                        case 12:
                        default: md_txt = string.Format("{0:#.000000000000E+0}", result); break;
                    }
                    if (md_txt.Contains("E"))
                    {
                        string minus = "";
                        string power = "";
                        // The "E+0" format always writes a sign after E, so skipping two
                        // characters leaves only the exponent digits, e.g. "4" from "1.23E+4".
                        string power_suffix = md_txt.Remove(0, md_txt.IndexOf("E") + 2);
                        if (md_txt.Contains("E-"))
                            minus = ML.mo(Entity.minus);
                        foreach (char useThis in power_suffix)
                            power += ML.CreateXml(useThis.ToString(), ML.GetMLElementFor(useThis));
                        // An exponent of 0 adds no factor. An exponent of exactly +1 shows a bare
                        // "× 10", and any other exponent, or any negative one, shows 10 with a
                        // superscript.
                        if (power_suffix != "0")
                        {
                            scient = ML.mo(Entity.times);
                            if (power_suffix != "1" || minus != "")
                                scient += ML.msup(ML.mn(1) + ML.mn(0), minus + power);
                            else
                                scient += ML.mn(1) + ML.mn(0);
                        }
                        // Only the mantissa remains to be turned into digit elements below, e.g.
                        // "1.23".
                        md_txt = md_txt.Remove(md_txt.IndexOf("E"));
                    }
                }
                foreach (char useThis in md_txt)
                    xml += ML.CreateXml(useThis.ToString(), ML.GetMLElementFor(useThis));
                // Each character gets the element ML picks for it; the power-of-ten part is
                // appended inside the same mrow.
                xml = ML.mrow_wrapper(xml + scient); // clean up minus signs
            }
            return xml.Replace(ML.mo("-"), ML.mo(Entity.minus));

        }


        #region OpMenu_selProvider

        /// <summary>
        /// Created lazily on first use, so lastCursor and setlastCursor never see a null wrapper.
        /// </summary>
        static get_set<MyBase> __lastCursor { get { if (this__lastCursor == null) { this__lastCursor = new get_set<MyBase>(); } return this__lastCursor; } }
        public static MyBase lastCursor { get { return __lastCursor.get; } }
        /// <summary>
        /// Returns whatever the wrapper's set returns; passing no value sets it to null.
        /// </summary>
        public static MyBase setlastCursor(string indent, MyBase t = null) { return  __lastCursor.set(indent, t); }

        #endregion

        #region toolTip Processing

        /// <summary>
        /// Handles a button choice in the op menu. A null row or the Done row clears the menu
        /// through APP.DD__Clear. Help toggles the help display, and other rows may become the
        /// current row. The previews for the current mode are then rebuilt, and the dialog is
        /// re-laid out, moved horizontally and refreshed.
        /// </summary>
        public override void newButtonSelected(string indent, MyRowStk rowStk, eTouchType touchType)
        {
            MyDebug.DPrint_Output($"{indent} curIdx {rowStk?.myRow}:{rowStk?.myCol}   eTT_Row: {Get_eOp_for(rowStk).ToString()}       {touchType.ToString()}");
            if (rowStk == null) { APP.DD__Clear(indent); return; }
            if (rowStk != null && this.getRowStk_for(indent, eOp.Done) == rowStk) { APP.DD__Clear(indent); return; }
            eOp tt_row = Get_eOp_for(rowStk);
            MyDebug.DPrint($"{indent} curIdx {rowStk.myRow}:{rowStk.myCol}    tt_row {tt_row.ToString()}     {touchType.ToString()}");
            // A second guard: arrow and touch-up navigation onto a row whose op is Done does
            // nothing more.
            if (touchType == eTouchType.arrow || touchType == eTouchType.touchUp) { 
                if (tt_row == eOp.Done) return;
            }
            if (tt_row == eOp.Help)
                showHelp = !showHelp;
            else {
                // Scientific and the two SigFigs rows become current even while inactive; the
                // calc-equation row never becomes current here.
                if (rowStk.isActive || rowStk.tt_row == eOp.Scientific || rowStk.tt_row == eOp.SigFigs_plus || rowStk.tt_row == eOp.SigFigs_minus)
                {
                    if (rowStk.tt_row != eOp.Equation_calc)
                        Setup_CurrentRS(indent, rowStk, touchType);
                }
                // While selecting, the op picked in the first row is remembered in
                // LastRS_doingSel.
                if (this.inRow == 1 && doingSel)
                    LastRS_doingSel = Get_eOp_for(rowStk);
            }
            switch (DD__OpMenuReason)
            {
                // In comment mode the equation rows are rebuilt from the markup already stored on
                // them, not regenerated with OpMenuXml_forMenu.
                case eOMReason.comment:
                    MyRowStk rsEquation = getRowStk_for(indent, eOp.Equation);
                    if (rsEquation != null)
                    {
                        string xml = (rsEquation.myObject as OpMenuBut_Stuff).xml;
                        setupEquation(indent, xml, eOp.Equation);
                    }
                    rsEquation = getRowStk_for(indent, eOp.Equation_row);
                    if (rsEquation != null)
                    {
                        string xml = (rsEquation.myObject as OpMenuBut_Stuff).xml;
                        setupEquation(indent, xml, eOp.Equation_row);
                    }
                    setupDoIt_Help_Buttons(indent); setupHelpContents(indent);
                    break;
                case eOMReason.drawing:
                    setupDoIt_Help_Buttons(indent); setupHelpContents(indent);
                    break;

                case eOMReason.selection_key:
                // All three selection modes regenerate the same six equation previews. DoIt is
                // enabled when any one of the six cursor, replace or reduce flags is set.
                case eOMReason.selection:
                case eOMReason.selection_full:
                    setupEquation(indent, OpMenuXml_forMenu(indent, eOp.Equation), eOp.Equation);
                    setupEquation(indent, OpMenuXml_forMenu(indent, eOp.Equation_calc), eOp.Equation_calc);
                    setupEquation(indent, OpMenuXml_forMenu(indent, eOp.Equation_calced), eOp.Equation_calced);
                    setupEquation(indent, OpMenuXml_forMenu(indent, eOp.Equation_lt), eOp.Equation_lt);
                    setupEquation(indent, OpMenuXml_forMenu(indent, eOp.Equation_rt), eOp.Equation_rt);
                    setupEquation(indent, OpMenuXml_forMenu(indent, eOp.Equation_row), eOp.Equation_row);
                    if (isTT_Cursor || isTT_SelReplaceTarget || isTT_ReplaceSel || isTT_ReplaceSelRL || isTT_Reduce_Frac || isTT_Reduce_Sqrt)
                        dotIt_Button_Enabled = true;
                    else
                        dotIt_Button_Enabled = false;
                    setupDoIt_Help_Buttons(indent); setupHelpContents(indent);
                    break;
                case eOMReason.cell_lt:
                case eOMReason.cell_lt_full:
                case eOMReason.cell_rt:
                case eOMReason.cell_rt_full:
                case eOMReason.row:
                case eOMReason.row_full:
                    setupEquation(indent, OpMenuXml_forMenu(indent, eOp.Equation), eOp.Equation);
                    setupEquation(indent, OpMenuXml_forMenu(indent, eOp.Equation_lt), eOp.Equation_lt);
                    setupEquation(indent, OpMenuXml_forMenu(indent, eOp.Equation_rt), eOp.Equation_rt);
                    setupEquation(indent, OpMenuXml_forMenu(indent, eOp.Equation_row), eOp.Equation_row);
                    // The lt and rt previews are built first. Then the side named by
                    // APP.DD__OPMenu_Doing_cell_lt provides the source and destination objects
                    // that the calc preview is built from.
                    MyRowStk rsOrg = null;
                    if(APP.DD__OPMenu_Doing_cell_lt)
                        rsOrg = getRowStk_for(indent, eOp.Equation_lt);
                    else
                        rsOrg = getRowStk_for(indent, eOp.Equation_rt);
                    setupEquation(indent, OpMenuXml_forMenu(indent, eOp.Equation_calc), eOp.Equation_calc, 
                        (rsOrg.myObject as OpMenuBut_Stuff).sourceMB, (rsOrg.myObject as OpMenuBut_Stuff).destMB);
                    setupEquation(indent, OpMenuXml_forMenu(indent, eOp.Equation_calced), eOp.Equation_calced);
                    if (isTT_Cursor || isTT_SelReplaceTarget || isTT_ReplaceSel || isTT_ReplaceSelRL || isTT_Reduce_Frac || isTT_Reduce_Sqrt)
                        dotIt_Button_Enabled = true;
                    else
                        dotIt_Button_Enabled = false;
                    setupDoIt_Help_Buttons(indent); setupHelpContents(indent);
                    break;
                // Matrix mode builds the six matrix templates with debug printing on; only the
                // cursor and replace-target flags enable DoIt here.
                case eOMReason.matrix:
                    {
                        bool useDPrint = true;
                        setupEquation(indent, OpMenuXml_forMenu(indent, eOp.Matrix_2x1), eOp.Matrix_2x1, null, null, useDPrint);
                        setupEquation(indent, OpMenuXml_forMenu(indent, eOp.Matrix_3x1), eOp.Matrix_3x1, null, null, useDPrint);
                        setupEquation(indent, OpMenuXml_forMenu(indent, eOp.Matrix_2x2), eOp.Matrix_2x2, null, null, useDPrint);
                        setupEquation(indent, OpMenuXml_forMenu(indent, eOp.Matrix_3x3), eOp.Matrix_3x3, null, null, useDPrint);
                        setupEquation(indent, OpMenuXml_forMenu(indent, eOp.Matrix_4x4), eOp.Matrix_4x4, null, null, useDPrint);
                        setupEquation(indent, OpMenuXml_forMenu(indent, eOp.Matrix_RxC), eOp.Matrix_RxC, null, null, useDPrint);
                        if (isTT_Cursor || isTT_SelReplaceTarget)
                            dotIt_Button_Enabled = true;
                        else
                            dotIt_Button_Enabled = false;
                        setupDoIt_Help_Buttons(indent); setupHelpContents(indent);
                    }
                    break;
            }

            // Notes, startup and any other mode skip the switch above but still get this layout
            // pass. The X position is recalculated and the current Y is kept.
            MyDebug.DPrint_whereFrom($"{indent}{this.namedPtr} call CalcSizeLayout for {this.Get_myView_Stk(false)?.namedPtr}");
            Get_myView_Stk(false)?.CalcSizeLayout(indent);
            int x = APP.DD__OpMenu_Diag.calc_X_location();
            APP.DD__OpMenu_Diag.setMyLoc(indent, new MyPoint(x, APP.DD__OpMenu_Diag.myY));
            APP.RefreshMe(indent, this);
        }

        /// <summary>
        /// A touch-up acts like a click on that row, and Enter is handed to onEnter.
        /// </summary>
        public override void handleTouchUp(string indent, MyRowStk rowStk)
        {
            onClick(indent, rowStk);
        }
        public override void handleEnter(string indent, MyRowStk rowStk)
        {
            onEnter(indent, rowStk);
        }

        /// <summary>
        /// Compares row identity with the DoIt row; a null row is never the DoIt button.
        /// </summary>
        public bool isDoIt_Button(string indent, MyRowStk rowStk)
        {
            return (rowStk != null && getRowStk_for(indent, eOp.DoIt) == rowStk);
        }

        /// <summary>
        /// Deactivates every row, iterating over an array snapshot of rowStk_List.
        /// </summary>
        public void Clear(string indent)
        {
            MyForEach<MyRowStk> myList = new MyForEach<MyRowStk>(rowStk_List.ToArray(), false);
            while (myList.inRange)
            {
                MyRowStk rs = myList.current;
                rs.setisActive(indent, false);
                myList.next();
            }
        }

        /// <summary>
        /// Adds the row's op only when the row is active and the op is not already listed, so the
        /// list holds no duplicates.
        /// </summary>
        private void addToActiveOpList(string indent, MyRowStk rs, MyLinkedList<eOp> op_list)
        {
            if (rs.isActive)
            {
                OpMenuBut_Stuff myObject = (OpMenuBut_Stuff)rs.myObject;
                if (!op_list.Contains(myObject.tt_row))
                    op_list.Add(myObject.tt_row);
            }
        }

        /// <summary>
        /// Collects the ops of all active rows. The current row is tried first, so its op is added
        /// before the others, and the duplicate check keeps it from appearing twice.
        /// </summary>
        public MyLinkedList<eOp> getActiveOp_list(string indent)
        {
            MyLinkedList<eOp> op_list = new MyLinkedList<eOp>("");
            if (CurrentRS != null)
                addToActiveOpList(indent, CurrentRS, op_list);
            MyForEach<MyRowStk> myList = new MyForEach<MyRowStk>(rowStk_List.ToArray(), false);
            while (myList.inRange)
            {
                MyRowStk rowStk = myList.current;
                if (rowStk.isActive)
                    addToActiveOpList(indent, rowStk, op_list);
                myList.next();
            }
            return op_list;
        }
        #endregion

        /// <summary>
        /// Display form of a row's markup: forComment false, the second flag true, and all six out
        /// values discarded.
        /// </summary>
        public string OpMenuXml_forMenu(string indent, eOp tt_row)
        {
            bool flag1, flag2, flag3;
            string str1, str2, str3;
            return OpMenuXml_DispOrPaste(indent, out flag1, out flag2, out flag3, out str1, out str2, out str3, false, true, tt_row);
        }

        /// <summary>
        /// Comment-paste form: forComment true and the display flag false.
        /// </summary>
        public string OpMenuXml_forPaste_Comment(string indent, eOp tt_row)
        {
            bool flag1, flag2, flag3;
            string str1, str2, str3;
            return OpMenuXml_DispOrPaste(indent, out flag1, out flag2, out flag3, out str1, out str2, out str3, true, false, tt_row);
        }

        /// <summary>
        /// Paste form. When the calc-equation row of the tooltip menu is active, a request for the
        /// equation or its left or right side pastes the calculated equation instead.
        /// </summary>
        public string OpMenuXml_forPaste(string indent, eOp tt_row, bool forComment = false)
        {
            bool flag1, flag2, flag3;
            string str1, str2, str3;
            if (tt_row == eOp.Equation_lt || tt_row == eOp.Equation_rt || tt_row == eOp.Equation)
            {
                bool calcActive = false;
                MyRowStk rsCalc = APP.DD__TT_OpMenu.getRowStk_for(indent, eOp.Equation_calc);
                if (rsCalc != null)
                    calcActive = rsCalc.isActive;
                if (calcActive)
                    tt_row = eOp.Equation_calc;
            }
            return OpMenuXml_DispOrPaste(indent, out flag1, out flag2, out flag3, out str1, out str2, out str3, forComment, false, tt_row);
        }
    }
}
