/*
 * Builds the text of an operation menu's Note rows and loads equations into its row stacks, and it
 * routes a touched menu row to its handler. setupNotesFromSeq walks SeqList and turns each flagged
 * entry into up to three MathML messages: the action, a "from here" companion, and a square-root
 * caveat. It hands each message to setupEquation, filling the eight Note slots in order. Called
 * without an instance, it only counts the messages. setupEquation finds the row stack for an eOp,
 * sets the visibility of the Note and its arrow, stores the xml and source/dest links on the row's
 * OpMenuBut_Stuff, builds and sizes an equation stack, lays it out, and moves it into the row.
 * Setup_CurrentRS dispatches on DD__OpMenuReason and the row's eOp before making that row current.
 */
using DebugStuff;
using Microsoft.Win32;
using System;
using System.Linq;
using System.Numerics;
using static DebugStuff.MyDebug;

namespace FenvaTra {
    public partial class MyOp : MyToolTip {

        /// <summary>
        /// Returns how many messages the sequence produces. When _this_ is null, every
        /// setupEquation call is skipped through ?. and only the count is kept. Example:
        /// Identity_Periodic is set and SeqList holds one Add entry. Then button_num goes 1 to 2
        /// for the identity note, then to 3 for "Add ..." and to 4 for "Add ... from here.", so the
        /// method returns 3.
        /// </summary>
        public static Int32 setupNotesFromSeq(String indent,  MyOp _this_ = null) {
            // Marks count-only runs in the debug output; indent is used only for logging.
            if (_this_ == null) indent = "   Count-Only  " + indent;

            // Clears all eight notes before filling any. A null xml takes setupEquation's
            // invalid-xml branch, which hides the note and its arrow, so nothing from an earlier
            // sequence stays visible.
            _this_?.setupEquation(indent, null, eOp.Note_1);
            _this_?.setupEquation(indent, null, eOp.Note_2);
            _this_?.setupEquation(indent, null, eOp.Note_3);
            _this_?.setupEquation(indent, null, eOp.Note_4);
            _this_?.setupEquation(indent, null, eOp.Note_5);
            _this_?.setupEquation(indent, null, eOp.Note_6);
            _this_?.setupEquation(indent, null, eOp.Note_7);
            _this_?.setupEquation(indent, null, eOp.Note_8);

            // 1-based index of the next free Note slot. After the loop it sits one past the last
            // slot filled.
            Int32 button_num = 1;

            // The periodic-table note takes slot 1, with no source link, so it shows no arrow.
            if (OpMenuSequence.Identity_Periodic) {
                String note = ML.mtext_wrapper(" Identity from Periodic Table. ");
                _this_?.setupEquation(indent, note, eOp.Note_1);
                button_num++;
            }

            foreach (var val in SeqList) {
                DPrint($"{indent}      seq: {val.ToString()}");

                // The chain keeps only the first matching flag, so Pasted_Left_x wins over every
                // later flag. Entries with none of these flags produce nothing and add no slot.
                String base_stuff = "";
                String HORZ_stuff = "Multiply";
                if (val.Pasted_Left_x) {
                    HORZ_stuff = "Distribute left side";
                    base_stuff = "Left side";
                }
                else if (val.Pasted_Right_x) {
                    HORZ_stuff = "Distribute right side";
                    base_stuff = "Right side";
                }
                else if (val.BothSides) {
                    base_stuff = " both sides";
                }
                else if (val.Pasted_Row) {
                    base_stuff = " Insert Row ";
                }
                else if (val.Pasted_Left) {
                    base_stuff = " left side";
                }
                else if (val.Pasted_Right) {
                    base_stuff = " right side";
                }
                else if (val.Pasted) {
                    base_stuff = " ";
                }
                else
                    continue;

                DPrint($"{indent} here seq: {val.ToString()}");

                // desc, the full pasted expression, appears only in the Replaced message;
                // desc_simple appears in all the other messages.
                String desc = val.xmlPasted == null ? "" : val.xmlPasted;
                String desc_simple = val.xmlPastedSimple == null ? "" : val.xmlPastedSimple;

                MyBase sourceMB = val.seqSourceMB;
                MyBase destMB   = val.seqDestMB;
                // The expression being replaced. Its own xml is spliced into the Replaced message
                // through getXml.
                MyBase replacedxtMB = val.seqReplacedMBs;

                // Up to three messages per entry. Each is emitted below only when APP.isValid
                // accepts it, and each emitted message takes the next slot.
                String xml_stuff = "";
                String xml_stuff_from = "";
                String xml_sqrt_fix = "";
                String calc_str = "";

                // A square root clears both links, so none of this entry's notes gets an arrow. It
                // also presets the plus-minus message and the positive-root caveat. Later branches
                // may still overwrite xml_stuff_from.
                if (val.Sqrt) {
                    sourceMB = null;
                    destMB = null;
                    xml_stuff_from = ML.mtext_wrapper("The ") + ML.mo(Entity.PlusMinus) + ML.mtext_wrapper(" includes the positive and negative roots. ") ;
                    xml_sqrt_fix = ML.mtext_wrapper("Only the positive number is valid here. ") ;
                }

                // A pasted row ignores the arithmetic flags. Example: with Pasted_Row and Square
                // set, the messages are "Insert copied row, Square both sides." and the same text
                // with " from here ". This replaces any Sqrt plus-minus text.
                if (val.Pasted_Row) {
                    base_stuff = "Insert copied row";
                    if (val.Sqrt) {
                        base_stuff += ", Square Root both sides";
                    }
                    else if (val.Square) {
                        base_stuff += ", Square both sides";
                    }
                    base_stuff += ".";
                    xml_stuff      = ML.mtext_wrapper(base_stuff);
                    xml_stuff_from = ML.mtext_wrapper(base_stuff + " from here ");
                }
                else {
                    String prefix = "";
                    String sqrs_stuff = "";

                    // calc_str is inserted before the operand in every message below, for example
                    // "Add calculated x".
                    if (val.Calculate)
                        calc_str = "calculated ";

                    if (val.Sqrt) {
                        sqrs_stuff = "Take Square Root. ";
                    } 
                    else if (val.Square) {
                        sqrs_stuff = "Do Square. ";
                    }

                    // Replaced is checked before Identity and all the arithmetic flags. Without a
                    // replaced expression, the message is only the square text and a period.
                    if (val.Replaced) {
                        if (replacedxtMB != null)
                            xml_stuff = ML.mtext_wrapper(prefix + sqrs_stuff + " Replace ") + replacedxtMB.getXml(indent) +
                                        ML.mtext_wrapper(" with " + calc_str) + desc + ML.mtext_wrapper(" on" + base_stuff + ". ");
                        else 
                            xml_stuff = ML.mtext_wrapper(prefix + sqrs_stuff + ". ");
                    }
                    else if (val.Identity && !val.Add && !val.Subtract) {
                        // Identity combined with Add or Subtract is not handled here. It falls
                        // through to the Add/Subtract messages below.
                        xml_stuff = ML.mtext_wrapper(prefix + sqrs_stuff + HORZ_stuff + base_stuff + " by " + calc_str + " Identity ") + desc_simple + ML.mtext_wrapper(". ");
                    }
                    else {
                        // Checked in the order Add, Subtract, Divide, Insert, Pasted, then
                        // distribute or multiply, so only the first set flag builds xml_stuff.
                        if (val.Add) {
                            xml_stuff = ML.mtext_wrapper(prefix + sqrs_stuff + "Add " + calc_str) + desc_simple + ML.mtext_wrapper(" to" + base_stuff + ". ");
                        }
                        else if (val.Subtract) {
                            xml_stuff = ML.mtext_wrapper(prefix + sqrs_stuff + "Subtract " + calc_str) + desc_simple + ML.mtext_wrapper(" from" + base_stuff + ". ");
                        }
                        else if (val.Divide) {
                            String divider_str = "";

                            xml_stuff = ML.mtext_wrapper(prefix + sqrs_stuff + "Divide" + base_stuff + " by " + calc_str) + desc_simple + ML.mtext_wrapper(". ") + divider_str;
                            xml_stuff = ML.mrow_wrapper(xml_stuff);
                        }
                        else if (val.Insert) {
                            xml_stuff = ML.mtext_wrapper(prefix + sqrs_stuff + "Insert " + calc_str) + desc_simple + ML.mtext_wrapper(" to" + base_stuff + ". ");
                        }
                        else if (val.Pasted) {
                            xml_stuff      = ML.mtext_wrapper("Pasted ") + ML.mtext_wrapper(" from") ;
                        }
                        else {
                            // need_to_do is set when only one side is distributed, so there is no
                            // companion message. It keeps the Commutative fallback below from
                            // filling xml_stuff_from.
                            bool need_to_do = false;
                            if (val.Pasted_Left_x) {
                                xml_stuff = ML.mtext_wrapper(prefix + sqrs_stuff + "Distribute " + calc_str) + desc_simple + ML.mtext_wrapper(" on Left side.") ;
                                if (val.Pasted_Right_x) {
                                    xml_stuff_from = ML.mtext_wrapper(prefix + sqrs_stuff + "Distribute " + calc_str) + desc_simple + ML.mtext_wrapper(" on Right side.") ;
                                }
                                else if (val.BothSides) {
                                    xml_stuff_from = ML.mtext_wrapper(prefix + sqrs_stuff + "Multiply " + calc_str) + desc_simple + ML.mtext_wrapper(" to Right side.") ;
                                }
                                else {
                                    need_to_do = true;
                                }
                            }
                            else if (val.Pasted_Right_x) {
                                xml_stuff = ML.mtext_wrapper(prefix + sqrs_stuff + "Distribute " + calc_str) + desc_simple + ML.mtext_wrapper(" on Right side.") ;
                                if (val.Pasted_Left_x) {
                                    xml_stuff_from = ML.mtext_wrapper(prefix + sqrs_stuff + "Distribute " + calc_str) + desc_simple + ML.mtext_wrapper(" on Left side.") ;
                                }
                                else if (val.BothSides) {
                                    xml_stuff_from = ML.mtext_wrapper(prefix + sqrs_stuff + "Multiply " + calc_str) + desc_simple + ML.mtext_wrapper(" to Left side.") ;
                                }
                                else {
                                    need_to_do = true;
                                }
                            }
                            else {
                                // Plain multiply. Example: for a BothSides entry, base_stuff is "
                                // both sides", giving "Multiply ... to both sides. ".
                                xml_stuff = ML.mtext_wrapper(prefix + sqrs_stuff + "Multiply " + calc_str) + desc_simple + ML.mtext_wrapper(" to" + base_stuff + ". ");
                            }
                            // The Commutative fallback is used only when nothing filled the
                            // companion message earlier. For example, a Sqrt entry keeps its
                            // plus-minus text here.
                            if (!APP.isValid(xml_stuff_from)) {
                                if (!need_to_do) {
                                    xml_stuff_from = ML.mtext_wrapper(prefix + sqrs_stuff + "Commutative: Move " + calc_str) + desc_simple + ML.mtext_wrapper(" on " + base_stuff + ". ") ;
                                }
                            }
                        }

                        // These checks run after the chain above, so for Add, Subtract or Divide
                        // they always replace the companion message, including any Sqrt plus-minus
                        // text.
                        if (val.Add) {
                            xml_stuff_from = ML.mtext_wrapper(prefix + sqrs_stuff + "Add " + calc_str) + desc_simple + ML.mtext_wrapper(" from here.") ;
                        }
                        else if (val.Subtract) {
                            xml_stuff_from = ML.mtext_wrapper(prefix + sqrs_stuff + "Subtract " + calc_str) + desc_simple + ML.mtext_wrapper(" from here.") ;
                        }
                        else if (val.Divide) {
                            xml_stuff_from = ML.mtext_wrapper(prefix + sqrs_stuff + "Divide" + base_stuff + " by " + calc_str) + desc_simple + ML.mtext_wrapper(" from here.") ;
                        }
                    }
                }

                // The main message links only the source, so its arrow points at the source
                // expression.
                if (APP.isValid(xml_stuff)) {
                    xml_stuff = ML.mrow_wrapper(xml_stuff);

                    DPrint($"{indent} button_num: {button_num}  '{MyBase.ASCII_Math_str(indent, xml_stuff)}' ");

                    // This switch has no default, so a ninth or later slot is skipped here but
                    // still counted.
                    switch (button_num) {
                        case 1: _this_?.setupEquation(indent, xml_stuff, eOp.Note_1, sourceMB); break;
                        case 2: _this_?.setupEquation(indent, xml_stuff, eOp.Note_2, sourceMB); break;
                        case 3: _this_?.setupEquation(indent, xml_stuff, eOp.Note_3, sourceMB); break;
                        case 4: _this_?.setupEquation(indent, xml_stuff, eOp.Note_4, sourceMB); break;
                        case 5: _this_?.setupEquation(indent, xml_stuff, eOp.Note_5, sourceMB); break;
                        case 6: _this_?.setupEquation(indent, xml_stuff, eOp.Note_6, sourceMB); break;
                        case 7: _this_?.setupEquation(indent, xml_stuff, eOp.Note_7, sourceMB); break;
                        case 8: _this_?.setupEquation(indent, xml_stuff, eOp.Note_8, sourceMB); break;
                    }

                    ++button_num;
                }

                // The companion message carries both the source and the destination.
                if (APP.isValid(xml_stuff_from)) {
                    xml_stuff_from = ML.mrow_wrapper(xml_stuff_from);

                    DPrint($"{indent} button_num: {button_num}  '{MyBase.ASCII_Math_str(indent, xml_stuff_from)}' ");

                    switch (button_num) {
                        case 1: _this_?.setupEquation(indent, xml_stuff_from, eOp.Note_1, sourceMB, destMB); break;
                        case 2: _this_?.setupEquation(indent, xml_stuff_from, eOp.Note_2, sourceMB, destMB); break;
                        case 3: _this_?.setupEquation(indent, xml_stuff_from, eOp.Note_3, sourceMB, destMB); break;
                        case 4: _this_?.setupEquation(indent, xml_stuff_from, eOp.Note_4, sourceMB, destMB); break;
                        case 5: _this_?.setupEquation(indent, xml_stuff_from, eOp.Note_5, sourceMB, destMB); break;
                        case 6: _this_?.setupEquation(indent, xml_stuff_from, eOp.Note_6, sourceMB, destMB); break;
                        case 7: _this_?.setupEquation(indent, xml_stuff_from, eOp.Note_7, sourceMB, destMB); break;
                        case 8: _this_?.setupEquation(indent, xml_stuff_from, eOp.Note_8, sourceMB, destMB); break;
                        // Asserts only with a real instance, so count-only runs may go past eight
                        // without asserting.
                        default:
                            if (_this_ != null)
                                MyDebug.DoAssert(false, "Size of seq should never get this big, got: " + button_num);
                            break;
                    }
                    ++button_num;
                }

                // The caveat exists only for Sqrt entries, and sourceMB was cleared for those, so
                // this note never gets an arrow.
                if (APP.isValid(xml_sqrt_fix)) {
                    xml_sqrt_fix = ML.mrow_wrapper(xml_sqrt_fix);

                    DPrint($"{indent} button_num: {button_num}  '{MyBase.ASCII_Math_str(indent, xml_sqrt_fix)}' ");

                    switch (button_num) {
                        case 1: _this_?.setupEquation(indent, xml_sqrt_fix, eOp.Note_1, sourceMB); break;
                        case 2: _this_?.setupEquation(indent, xml_sqrt_fix, eOp.Note_2, sourceMB); break;
                        case 3: _this_?.setupEquation(indent, xml_sqrt_fix, eOp.Note_3, sourceMB); break;
                        case 4: _this_?.setupEquation(indent, xml_sqrt_fix, eOp.Note_4, sourceMB); break;
                        case 5: _this_?.setupEquation(indent, xml_sqrt_fix, eOp.Note_5, sourceMB); break;
                        case 6: _this_?.setupEquation(indent, xml_sqrt_fix, eOp.Note_6, sourceMB); break;
                        case 7: _this_?.setupEquation(indent, xml_sqrt_fix, eOp.Note_7, sourceMB); break;
                        case 8: _this_?.setupEquation(indent, xml_sqrt_fix, eOp.Note_8, sourceMB); break;
                        default:
                            if (_this_ != null)
                                MyDebug.DoAssert(false, "Size of seq should never get this big");
                            break;
                    }
                    ++button_num;
                }
            }
            // Subtracts one because button_num started at 1 and points past the last slot used.
            return button_num - 1;
        }

        /// <summary>
        /// Has an empty body, so the calls to it in Setup_CurrentRS have no effect.
        /// </summary>
        private void buttonClicked_debug(String indent,  eOp tt_row) {

        }

        /// <summary>
        /// Runs any side action for the touched row, then makes the row current. The side action
        /// depends on why the menu is open (DD__OpMenuReason) and which eOp the row holds.
        /// </summary>
        void Setup_CurrentRS(String indent, MyRowStk rowStk,  eTouchType touchType) {
            eOp tt_row = Get_eOp_for(rowStk);

            DPrint($"{indent} curIdx {rowStk.myRow}:{rowStk.myCol}    tt_row {tt_row}      {rowStk?.namedPtr}  touchType: {touchType}");
            // The space key counts as a touch-up, so the keyboard can trigger the Cursor toggle
            // below.
            bool haveTouchUp = touchType == eTouchType.touchUp || touchType == eTouchType.spaceKey;

            // inRow is set before any handler runs, so handlers see the touched row.
            this.inRow = rowStk.myRow;

            // For the default, matrix and startup reasons, Do_setCurrentRS is not called, so the
            // row is not made current.
            switch (DD__OpMenuReason) {
                default:
                    break;

                case eOMReason.comment:
                    buttonClicked_debug(indent, tt_row);
                    Do_setCurrentRS(indent, rowStk);
                    break;
                case eOMReason.drawing:
                    buttonClicked_debug(indent, tt_row);
                    Do_setCurrentRS(indent, rowStk);
                    break;
                case eOMReason.cell_lt_full:
                case eOMReason.cell_rt_full:
                case eOMReason.row_full:
                case eOMReason.cell_lt:
                case eOMReason.cell_rt:
                case eOMReason.row:
                    switch (tt_row) {
                        // Frac_ones first runs the equation row's click handler with this menu,
                        // then makes the touched row current.
                        case MyOp.eOp.Frac_ones:
                            onClk_eq_row(indent, getRowStk_for(indent, eOp.Equation_row), this);
                            buttonClicked_debug(indent, eOp.Equation_row);
                            buttonClicked_debug(indent, tt_row);
                            Do_setCurrentRS(indent, rowStk);
                            break;
                        // The scientific and significant-figure rows run the calculator row's
                        // handler first, then make the touched row current.
                        case eOp.Scientific:
                        case eOp.SigFigs_plus:
                        case eOp.SigFigs_minus:
                            onClk_calculator(indent, getRowStk_for(indent, eOp.Equation_calc), this);
                            Do_setCurrentRS(indent, rowStk);
                            break;
                        case eOp.Cursor:
                            // A touch-down only makes the row current. Only a touch-up or space
                            // toggles the Cursor row.
                            if (haveTouchUp)
                                this.toggleRowStk(indent, getRowStk_for(indent, tt_row));
                            Do_setCurrentRS(indent, rowStk);
                            break;
                        default:
                            buttonClicked_debug(indent, tt_row);
                            Do_setCurrentRS(indent, rowStk);
                            break;
                    }
                    break;
                case eOMReason.selection:
                case eOMReason.selection_key:
                case eOMReason.selection_full:
                    switch (tt_row) {
                        // Copy, Cut and Delete in a selection menu run the calculator row's
                        // handler before the touched row becomes current.
                        case MyOp.eOp.Copy:
                        case MyOp.eOp.Cut:  
                        case MyOp.eOp.Delete:
                            onClk_calculator(indent, getRowStk_for(indent, eOp.Equation_calc), this);
                            buttonClicked_debug(indent, eOp.Equation_calc);
                            buttonClicked_debug(indent, tt_row);
                            Do_setCurrentRS(indent, rowStk);
                            break;
                        default:
                            buttonClicked_debug(indent, tt_row);
                            Do_setCurrentRS(indent, rowStk);
                            break;
                    }
                    break;
                case eOMReason.notes:
                    buttonClicked_debug(indent, tt_row);
                    Do_setCurrentRS(indent, rowStk);
                    break;
                case eOMReason.matrix:
                case eOMReason.startup:
                    break;
            }
        }
		/// <summary>
		/// Returns false for a null row or a missing delegate. The == true comparison turns the
		/// null from ?.Invoke into false.
		/// </summary>
		public bool onEnter(String indent, MyRowStk rowStk) {
			if (rowStk == null) return false;

            return rowStk.onEnter?.Invoke(indent, rowStk, this) == true;
		}
		
		/// <summary>
		/// Same contract as onEnter, using the row's onClick delegate.
		/// </summary>
		public bool onClick(String indent, MyRowStk rowStk) {
			if (rowStk == null) return false;

            return rowStk.onClick?.Invoke(indent, rowStk, this) == true;
		}
		
		/// <summary>
		/// Same contract as onEnter, using the row's onArrow delegate.
		/// </summary>
		public bool onArrow(String indent, MyRowStk rowStk) {
			if (rowStk == null) return false;

            return rowStk.onArrow?.Invoke(indent, rowStk, this) == true;
		}

        /// <summary>
        /// True only for the four "full" reasons, the cell-left, cell-right, row and selection
        /// variants.
        /// </summary>
        public bool isFullMenu => DD__OpMenuReason == eOMReason.cell_lt_full || DD__OpMenuReason == eOMReason.cell_rt_full || DD__OpMenuReason == eOMReason.row_full || DD__OpMenuReason == eOMReason.selection_full;

        /// <summary>
        /// Returns null for Equation_calced, for a Note with invalid xml, or when no row stack
        /// exists. Otherwise it fills and returns the row stack. forButton centers the equation and
        /// swaps in the matrix glyph for matrix buttons.
        /// </summary>
        public MyRowStk setupEquation(String indent, String eq_xml, eOp tt_row, MyBase sourceMB = null, MyBase destMB = null, bool forButton = false) {
            // Equation_calced rows are never loaded here.
            if (tt_row == eOp.Equation_calced)
                return null;

            // A comment that starts with a bare operator, identifier or number token gets a
            // leading space entity. The StartsWith check stops a second space from being added.
            if (tt_row == eOp.Comment && APP.isValid(eq_xml)) { 
                if (eq_xml.StartsWith("<mo>") || eq_xml.StartsWith("<mi>") || eq_xml.StartsWith("<mn>")) {
                    if (!eq_xml.StartsWith("<mo>@@Space")) {
                        eq_xml = ML.mo("@@Space;") + eq_xml;
                    }
                }
            }
            MyRowStk eq_rs = getRowStk_for(indent, tt_row);

            // With no row stack, this only logs, and null is returned at the end.
            if (eq_rs == null) {
                DPrint($"{indent} eq_rs == null   for tt_row: {tt_row}");
            }
            else {
                DPrint_whereFrom($"{indent} Load equation into rowStk: {tt_row}    {eq_rs.namedPtr}   sourceMB: {sourceMB?.namedPtr}   destMB: {destMB?.namedPtr}     '{eq_xml}'");

                // Note rows control their own visibility and their paired arrow row through the
                // branches below.
                if (tt_row == eOp.Note_1 || tt_row == eOp.Note_2 || tt_row == eOp.Note_3 || tt_row == eOp.Note_4 || tt_row == eOp.Note_5 || tt_row == eOp.Note_6 || tt_row == eOp.Note_7 || tt_row == eOp.Note_8) {
                    // An invalid xml hides the note and its arrow and returns at once. The row's
                    // old contents are not cleared, only hidden.
                    if (!APP.isValid(eq_xml)) {
                        if (APP.Debug_Undo)
                            DPrint($"{indent} don't Load equation this rowStk: {eq_rs.namedPtr}");

                        if (tt_row == eOp.Note_1) {
                            eq_rs.MySetIsVisible(indent, false);
                            getRowStk_for(indent, MyOp.eOp.NoteArrow_1).MySetIsVisible(indent, false);
                        }
                        if (tt_row == eOp.Note_2) {
                            eq_rs.MySetIsVisible(indent, false);
                            getRowStk_for(indent, MyOp.eOp.NoteArrow_2).MySetIsVisible(indent, false);
                        }
                        if (tt_row == eOp.Note_3) {
                            eq_rs.MySetIsVisible(indent, false);
                            getRowStk_for(indent, MyOp.eOp.NoteArrow_3).MySetIsVisible(indent, false);
                        }
                        if (tt_row == eOp.Note_4) {
                            eq_rs.MySetIsVisible(indent, false);
                            getRowStk_for(indent, MyOp.eOp.NoteArrow_4).MySetIsVisible(indent, false);
                        }
                        if (tt_row == eOp.Note_5) {
                            eq_rs.MySetIsVisible(indent, false);
                            getRowStk_for(indent, MyOp.eOp.NoteArrow_5).MySetIsVisible(indent, false);
                        }
                        if (tt_row == eOp.Note_6) {
                            eq_rs.MySetIsVisible(indent, false);
                            getRowStk_for(indent, MyOp.eOp.NoteArrow_6).MySetIsVisible(indent, false);
                        }
                        if (tt_row == eOp.Note_7) {
                            eq_rs.MySetIsVisible(indent, false);
                            getRowStk_for(indent, MyOp.eOp.NoteArrow_7).MySetIsVisible(indent, false);
                        }
                        if (tt_row == eOp.Note_8) {
                            eq_rs.MySetIsVisible(indent, false);
                            getRowStk_for(indent, MyOp.eOp.NoteArrow_8).MySetIsVisible(indent, false);
                        }

                        return null;
                    }
                    else {
                        // Shows the note. The arrow is first set from TipsArrowsImplemented alone,
                        // and the block below narrows it by whether a source exists.
                        if (tt_row == eOp.Note_1) {
                            eq_rs.MySetIsVisible(indent, true);
                            getRowStk_for(indent, MyOp.eOp.NoteArrow_1).MySetIsVisible(indent, APP.TipsArrowsImplemented);
                        }
                        if (tt_row == eOp.Note_2) {
                            eq_rs.MySetIsVisible(indent, true);
                            getRowStk_for(indent, MyOp.eOp.NoteArrow_2).MySetIsVisible(indent, APP.TipsArrowsImplemented);
                        }
                        if (tt_row == eOp.Note_3) {
                            eq_rs.MySetIsVisible(indent, true);
                            getRowStk_for(indent, MyOp.eOp.NoteArrow_3).MySetIsVisible(indent, APP.TipsArrowsImplemented);
                        }
                        if (tt_row == eOp.Note_4) {
                            eq_rs.MySetIsVisible(indent, true);
                            getRowStk_for(indent, MyOp.eOp.NoteArrow_4).MySetIsVisible(indent, APP.TipsArrowsImplemented);
                        }
                        if (tt_row == eOp.Note_5) {
                            eq_rs.MySetIsVisible(indent, true);
                            getRowStk_for(indent, MyOp.eOp.NoteArrow_5).MySetIsVisible(indent, APP.TipsArrowsImplemented);
                        }
                        if (tt_row == eOp.Note_6) {
                            eq_rs.MySetIsVisible(indent, true);
                            getRowStk_for(indent, MyOp.eOp.NoteArrow_6).MySetIsVisible(indent, APP.TipsArrowsImplemented);
                        }
                        if (tt_row == eOp.Note_7) {
                            eq_rs.MySetIsVisible(indent, true);
                            getRowStk_for(indent, MyOp.eOp.NoteArrow_7).MySetIsVisible(indent, APP.TipsArrowsImplemented);
                        }
                        if (tt_row == eOp.Note_8) {
                            eq_rs.MySetIsVisible(indent, true);
                            getRowStk_for(indent, MyOp.eOp.NoteArrow_8).MySetIsVisible(indent, APP.TipsArrowsImplemented);
                        }

                        (eq_rs.myObject as OpMenuBut_Stuff).xml = eq_xml;
                        (eq_rs.myObject as OpMenuBut_Stuff).sourceMB = sourceMB;
                        (eq_rs.myObject as OpMenuBut_Stuff).destMB = destMB;

                        // A note without a source, such as the sqrt caveat or the periodic-table
                        // note, shows no arrow even when TipsArrowsImplemented is set.
                        bool sourceMBIsVisible = sourceMB != null;

                        if (tt_row == eOp.Note_1)
                            getRowStk_for(indent, MyOp.eOp.NoteArrow_1)?.MySetIsVisible(indent, sourceMBIsVisible && APP.TipsArrowsImplemented);
                        if (tt_row == eOp.Note_2)
                            getRowStk_for(indent, MyOp.eOp.NoteArrow_2)?.MySetIsVisible(indent, sourceMBIsVisible && APP.TipsArrowsImplemented);
                        if (tt_row == eOp.Note_3)
                            getRowStk_for(indent, MyOp.eOp.NoteArrow_3)?.MySetIsVisible(indent, sourceMBIsVisible && APP.TipsArrowsImplemented);
                        if (tt_row == eOp.Note_4)
                            getRowStk_for(indent, MyOp.eOp.NoteArrow_4)?.MySetIsVisible(indent, sourceMBIsVisible && APP.TipsArrowsImplemented);
                        if (tt_row == eOp.Note_5)
                            getRowStk_for(indent, MyOp.eOp.NoteArrow_5)?.MySetIsVisible(indent, sourceMBIsVisible && APP.TipsArrowsImplemented);
                        if (tt_row == eOp.Note_6)
                            getRowStk_for(indent, MyOp.eOp.NoteArrow_6)?.MySetIsVisible(indent, sourceMBIsVisible && APP.TipsArrowsImplemented);
                        if (tt_row == eOp.Note_7)
                            getRowStk_for(indent, MyOp.eOp.NoteArrow_7)?.MySetIsVisible(indent, sourceMBIsVisible && APP.TipsArrowsImplemented);
                        if (tt_row == eOp.Note_8)
                            getRowStk_for(indent, MyOp.eOp.NoteArrow_8)?.MySetIsVisible(indent, sourceMBIsVisible && APP.TipsArrowsImplemented);
                    }
                }
                else {
                    // Non-note rows are loaded even when the xml is invalid; it is replaced by an
                    // empty string.
                    if (!APP.isValid(eq_xml))
                        eq_xml = "";
                }

                // Set only for buttons. At the end it centers the whole row.
                bool sizeFixed = false;

                // Xml that fails validation is wrapped in an mrow before the equation stack is
                // built from it.
                if (!ML.test_XmlIsValid(indent, eq_xml))
                    eq_xml = ML.mrow_wrapper(eq_xml);
                MyStack eqStk = getEquationStk(indent, eq_xml, false);

                if (eqStk != null) {
                    // Buttons center their content, and matrix buttons swap a child for the matrix
                    // entity glyph.
                    if (forButton) {
                        sizeFixed = true;
                        eqStk.setMyHorzAlign(eHorzAlign.Center);

                        ML.EntityPair newVal = null;
                        switch(tt_row) {
                            case eOp.Matrix_2x1:        newVal = Entity.Matrix_2x1; break;
                            case eOp.Matrix_3x1:        newVal = Entity.Matrix_3x1; break;
                            case eOp.Matrix_2x2:        newVal = Entity.Matrix_2x2; break;
                            case eOp.Matrix_3x3:        newVal = Entity.Matrix_3x3; break;
                            case eOp.Matrix_4x4:        newVal = Entity.Matrix_4x4; break;
                            // The R-by-C button is rebuilt as "rows : cols" from the current
                            // Matrix_R_C__Rows and Matrix_R_C__Cols values. newVal stays null, so
                            // the glyph swap below is skipped.
                            case eOp.Matrix_RxC:
                                            eqStk.ClearList(indent, false);

                                            eqStk.myAddChild(indent, ML.MakeFromXml(indent, ML.mn(Matrix_R_C__Rows)));
                                            eqStk.myAddChild(indent, ML.MakeFromXml(indent, ML.mo(Entity.colon)));
                                            eqStk.myAddChild(indent, ML.MakeFromXml(indent, ML.mn(Matrix_R_C__Cols)));
                                            break;
                        }
                        // Removes the first child that has children and inserts the glyph at that
                        // index. Example: children [a, b(kids), c] give replaceIdx 1, so b is
                        // removed and the glyph goes to index 1. If no child has children, nothing
                        // is removed and replaceIdx ends at the last index.
                        if (eqStk.HasChildren() && newVal != null) {
                            int replaceIdx = -1;
                            foreach (var val in eqStk.ChildListToArray()) {
                                ++replaceIdx;

                                if (val.Count > 0) {
                                    val.RemoveMe(indent, false);
                                    break;
                                }
                            }
                            eqStk.myAddChild(indent, ML.MakeFromXml(indent, ML.mo(newVal)), true, replaceIdx);
                        }
                    }

                    // Fixes the width or size for each row kind. Rows of other kinds keep their
                    // natural size.
                    switch (tt_row) {
                        case MyOp.eOp.Equation_calc:
                            eqStk.Set_fixed_Width(indent, SysConst.kDef_RowStkBut_3qtr_W);
                            (eq_rs.myObject as OpMenuBut_Stuff).sourceMB = sourceMB;
                            (eq_rs.myObject as OpMenuBut_Stuff).destMB = destMB;
                            break;
                        case eOp.Note_1:
                        case eOp.Note_2:
                            eqStk.Set_fixed_Width(indent, SysConst.kDef_RowStkBut_mid_W);
                            (eq_rs.myObject as OpMenuBut_Stuff).sourceMB = sourceMB;
                            (eq_rs.myObject as OpMenuBut_Stuff).destMB = destMB;
                            break; 
                        case eOp.Matrix_2x1:
                        case eOp.Matrix_3x1:
                        case eOp.Matrix_2x2:
                        case eOp.Matrix_3x3:
                        case eOp.Matrix_4x4:
                        case eOp.Matrix_RxC:
                            // Matrix buttons are square, kDef_RowStkBut_H on each side. Any matrix
                            // entity node inside is shrunk to three quarters of that, truncated;
                            // for example, a height of 40 gives a 30 by 30 node.
                            eqStk.Set_fixed_Size(indent, new MySize(SysConst.kDef_RowStkBut_H, SysConst.kDef_RowStkBut_H));

                            if (eqStk.HasChildren()) {
                                foreach (var val in eqStk.ChildListToArray()) {
                                    if (val is MyNode) {
                                        var node = (val as MyNode);
                                        var entity_name = node.getMyEntity()._name;

                                        if (Entity.Matrix_2x1._name == entity_name || 
                                            Entity.Matrix_3x1._name == entity_name || 
                                            Entity.Matrix_2x2._name == entity_name || 
                                            Entity.Matrix_3x3._name == entity_name || 
                                            Entity.Matrix_4x4._name == entity_name || 
                                            Entity.Matrix_RxC._name == entity_name) {
                                            var sz = (Int32)(SysConst.kDef_RowStkBut_H * 0.75f);
                                            node.Set_fixed_Size(indent, new MySize(sz, sz));
                                        }
                                    }
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }

                // Old contents are always cleared before the new equation is added, even when
                // eqStk is null.
                eq_rs.ClearList(indent, false);
                eq_rs.myMargins = new MySize(0,5);

                if (eqStk != null) {
                    // Lays out the equation inside a temporary centered horizontal view so its
                    // sizes are computed. It is then detached so it can be added to the row.
                    var vs2 = new MyView_Stk(indent, $"temp-vs", null, true, eStkDir.Horz_LeftRight, eHorzAlign.Center, eVertAlign.Center);

                    vs2.myAddChild(indent, eqStk);
                    vs2.CalcSizeLayout("Creating Eq or But: " + indent, eDebug.Turn_Off);
                    eqStk.RemoveMe(indent, false);
                }

                if (APP.Debug_Undo)
                    DPrint($"{indent} {eq_rs.namedPtr} << {eqStk?.namedPtr}");

                // Adds the stack even when it is null.
                eq_rs.myAddChild(indent, eqStk);

                // Button rows are centered as a whole, in addition to the equation stack's own
                // centering.
                if (sizeFixed)
                    eq_rs.setMyHorzAlign(eHorzAlign.Center);

                if (APP.Debug_Undo)
                    DPrint($"{indent} {eq_rs.namedPtr} << {eqStk?.namedPtr}");
            }
            // Returns the row stack for callers such as getRowStk-based handlers. The value is
            // null only when no row exists for tt_row.
            return eq_rs;
        }
    }
}
