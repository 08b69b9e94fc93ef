/*
 * Builds the math-markup XML that the operation menu shows as a preview and pastes or copies.
 * OpMenuXml_DispOrPaste reads the active op list, takes source XML from a row stack, a matrix
 * template, the current selection or the calculator, and then applies reductions, root or square,
 * fractions, delimiters, signs, highlight and font colour. It reports the replace and redline
 * flags through out parameters. A whole equation row is split into its left cell, middle part and
 * right cell; each side is changed on its own, and the rebuilt row goes to the clipboard unless
 * the call is for a button. The static helpers share row stacks held in MyOp fields: they swap the
 * implied-multiplication space button with the InsertRow/CopyRow pair at the same child position,
 * pick a sup/sub/subsup combo for cursor placement, and switch the calculator and its result rows
 * on or off together.
 */
namespace FenvaTra
{
    using System;
    using System.Linq;
    using System.Management;
    using System.Numerics;
    using System.Windows.Forms;
    using TMA_Cloud;
    using static APP;
    using static DebugStuff.Global;
    using static FenvaTra.ML;
    using static MyOp;

    public partial class MyOp : MyToolTip
    {
        /// <summary>
        /// Returns the XML for target for_tt_row under the current op list, or "" when there is no
        /// source row, the source is empty or the target is unknown. forComment suppresses the sign
        /// operators, and forButton pads the result with spaces and skips the clipboard write.
        /// </summary>
        public string OpMenuXml_DispOrPaste(string indent,
                out bool replaceInSelections,
                out bool redlineSelections,
                out bool doingMove,
                out string add, out string sub, out string plus_minus,
                bool forComment, bool forButton,
                eOp for_tt_row)
        {
            // MHM is: "MyHandlesMine"
            string MHM_xml, leftPar, rightPar, abv, blw, plus;

            // Each piece starts as an empty string so that the concatenations further down add
            // nothing for options that were not chosen.
            MHM_xml = "";
            leftPar = "";
            rightPar = "";

            abv = "";
            blw = "";

            plus = "";

            add = "";
            sub = "";
            plus_minus = "";


            // The out flags start false and are set only in the calculator cases and on the
            // non-matrix transform path. doingMove is never set to anything else in this method.
            replaceInSelections = false;
            redlineSelections = false;
            doingMove = false;



            bool is_tt_calc = false;

            // The op list is read once, and the flags captured here drive the choices that follow.
            // is_add is true for either Add or AddRight, and together with is_sub and is_PM it
            // decides at the mfrac step whether a comment-only result keeps its 1-over fraction.
            MyLinkedList<eOp> myLList = getActiveOp_list(indent);
            bool is_frac_1_over = myLList.Contains(eOp.Frac_1_over);

            bool is_add = false;
            if (myLList != null)
            {
                if ((myLList.Contains(eOp.Add)) || (myLList.Contains(eOp.AddRight)))
                {
                    is_add = true;
                }
            }
            bool is_PM = myLList.Contains(eOp.PlusMinus);
            bool is_sub = myLList.Contains(eOp.Sub);

            string selXml = "";
            // IMPORTANT: ( we must do this first, so we aren't passing ourselves (the note) as the thing to paste )
            if ((for_tt_row == eOp.Note_1) || (for_tt_row == eOp.Note_2) || (for_tt_row == eOp.Note_3) || (for_tt_row == eOp.Note_4) ||
                (for_tt_row == eOp.Note_5) || (for_tt_row == eOp.Note_6) || (for_tt_row == eOp.Note_7) || (for_tt_row == eOp.Note_8))
            {
                // With both flags forced on, a note target gets no +, − or ± operators, and its
                // result takes the comment and button formatting further down.
                forComment = true;
                forButton = true;
            }
            // One variable is reused by every branch that fetches a row stack, and each of those
            // branches returns "" when it finds none.
            MyRowStk rStk = null;


            // Row-comment mode returns the raw XML of the chosen row and applies none of the
            // transforms below. The Comment row stack is used when the target is Comment or the
            // menu is inserting a row into a comment; otherwise the stack for for_tt_row is used.
            if (doingRowCmt)
            {
                if ((for_tt_row == eOp.Comment) || (APP.DD__TT_OpMenu.isTT_InsertRowIntoCmt))
                {
                    rStk = getRowStk_for(indent, eOp.Comment);
                }
                else
                {
                    rStk = getRowStk_for(indent, for_tt_row);
                    if (rStk == null)
                    {
                        return "";
                    }
                }

                // The row's XML lives on its OpMenuBut_Stuff payload. The cell wrappers are peeled
                // off so that only the content is returned.
                selXml = (rStk.myObject as OpMenuBut_Stuff).xml;
                selXml = TMA_Cloud.CloudML.StripElementOuter(indent, selXml, "my_cell");
                selXml = TMA_Cloud.CloudML.StripElementOuter(indent, selXml, "matrix_cell");

                // The result is wrapped only when it does not already start with an mrow_wrap
                // element, which avoids a double wrapper.
                if (!selXml.StartsWith(@"<mrow_wrap"))
                {
                    selXml = ML.mrow_wrapper(selXml, "");
                }

                MHM_xml = selXml;
                return MHM_xml;
            }
            else
            {
                // Selects the source XML for the target. Cases that break go on to the shared
                // transforms, and the default case gives "".
                switch (for_tt_row)
                {
                    case eOp.Matrix:
                    case eOp.Matrix_2x1:
                    case eOp.Matrix_3x1:
                    case eOp.Matrix_2x2:
                    case eOp.Matrix_3x3:
                    case eOp.Matrix_4x4:
                    case eOp.Matrix_RxC:
                        {
                            // Matrix_ID gives an identity matrix only for the square 2, 3 and 4
                            // sizes; the 2x1 and 3x1 columns ignore it. The size comes from the op
                            // list, not from for_tt_row, so when no size op is present MHM_xml
                            // stays empty and the validity check returns "".
                            bool do_I_glsym = false;
                            if (myLList.Contains(eOp.Matrix_ID))
                            {
                                do_I_glsym = true;
                            }

                            if (myLList.Contains(eOp.Matrix_2x1))
                            {
                                MHM_xml = ML.new_Matrix_MTR(indent, 2, 1);
                            }
                            else if (myLList.Contains(eOp.Matrix_3x1))
                            {
                                MHM_xml = ML.new_Matrix_MTR(indent, 3, 1);
                            }
                            else if (myLList.Contains(eOp.Matrix_2x2))
                            {
                                if (do_I_glsym)
                                {
                                    MHM_xml = ML.new_Matrix_MTR_identity(indent, 2);
                                }
                                else
                                {
                                    MHM_xml = ML.new_Matrix_MTR(indent, 2, 2);
                                }
                            }
                            else if (myLList.Contains(eOp.Matrix_3x3))
                            {
                                if (do_I_glsym)
                                {
                                    MHM_xml = ML.new_Matrix_MTR_identity(indent, 3);
                                }
                                else
                                {
                                    MHM_xml = ML.new_Matrix_MTR(indent, 3, 3);
                                }
                            }
                            else if (myLList.Contains(eOp.Matrix_4x4))
                            {
                                if (do_I_glsym)
                                {
                                    MHM_xml = ML.new_Matrix_MTR_identity(indent, 4);
                                }
                                else
                                {
                                    MHM_xml = ML.new_Matrix_MTR(indent, 4, 4);
                                }
                            }
                            else if (myLList.Contains(eOp.Matrix_RxC))
                            {
                                // The stored row and column counts are used whenever either of
                                // them is positive; when both are zero or less, a 2x2 default is
                                // built.
                                if ((MyOp.Matrix_R_C__Rows) > 0 || (MyOp.Matrix_R_C__Cols > 0))
                                {
                                    MHM_xml = ML.new_Matrix_MTR(indent, MyOp.Matrix_R_C__Rows, MyOp.Matrix_R_C__Cols);
                                }
                                else
                                {
                                    MHM_xml = ML.new_Matrix_MTR(indent, 2, 2);
                                }
                            }
                            break;
                        }

                    case eOp.Equation:
                        // A selection target uses the application's current selection XML as it
                        // stands.
                        MHM_xml = APP.DD__SelXml;
                        break;

                    case eOp.Equation_lt:
                    case eOp.Equation_rt:
                        {
                            // A left or right cell takes its XML from that cell's own row stack.
                            rStk = getRowStk_for(indent, for_tt_row);
                            if (rStk == null)
                            {
                                return "";
                            }
                            MHM_xml = (rStk.myObject as OpMenuBut_Stuff).xml;
                            break;
                        }
                    case eOp.Equation_row:
                        {
                            // The whole row is fetched here and split into its left cell, middle
                            // part and right cell further down.
                            rStk = getRowStk_for(indent, for_tt_row);
                            if (rStk == null)
                            {
                                return "";
                            }
                            MHM_xml = (rStk.myObject as OpMenuBut_Stuff).xml;
                            break;
                        }
                    case eOp.Note_1:
                    case eOp.Note_2:
                    case eOp.Note_3:
                    case eOp.Note_4:
                    case eOp.Note_5:
                    case eOp.Note_6:
                    case eOp.Note_7:
                    case eOp.Note_8:
                        // A note takes the XML of whatever the menu was opened on. The flags are
                        // tested in this order — row, left cell, right cell, selection, selection
                        // key — and the first true flag wins. Both selection flags map to the
                        // Equation row.
                        rStk = null;
                        if (APP.DD__OPMenu_Doing_row)
                        {
                            rStk = getRowStk_for(indent, eOp.Equation_row);
                        }
                        else if (APP.DD__OPMenu_Doing_cell_lt)
                        {
                            rStk = getRowStk_for(indent, eOp.Equation_lt);
                        }
                        else if (APP.DD__OPMenu_Doing_cell_rt)
                        {
                            rStk = getRowStk_for(indent, eOp.Equation_rt);
                        }
                        else if (APP.DD__OPMenu_Doing_selection)
                        {
                            rStk = getRowStk_for(indent, eOp.Equation);
                        }
                        else if (APP.DD__OPMenu_Doing_selection_key)
                        {
                            rStk = getRowStk_for(indent, eOp.Equation);
                        }
                        if (rStk == null)
                        {
                            return "";
                        }
                        MHM_xml = (rStk.myObject as OpMenuBut_Stuff).xml;
                        break;
                    case eOp.Equation_calc:
                        MHM_xml = "";
                        // Only while the calculator op is active does makeEquation_calc produce a
                        // result; otherwise the case returns "". An invalid result breaks out to
                        // the empty check below, which then returns "".
                        if (myLList.Contains(eOp.Calculator))
                        {
                            MHM_xml = makeEquation_calc(indent, null, false);

                            MHM_xml = ML.StripElementOuter(indent, MHM_xml, "mrow");

                            if (!APP.isValid(MHM_xml))
                            {
                                break;
                            }

                            // Either replace mode makes the calculated result replace the
                            // selections, and only the redline variant also redlines them.
                            if ((isTT_ReplaceSel) || (isTT_ReplaceSelRL))
                            {
                                replaceInSelections = true;
                            }
                            if (isTT_ReplaceSelRL)
                            {
                                redlineSelections = true;
                            }

                            // A result containing the text mo>N is returned at once, wrapped; any
                            // other result goes on through the shared transforms.
                            if (MHM_xml.Contains("mo>N"))
                            {
                                return ML.mrow_wrapper(MHM_xml, "");
                            }
                            break;
                        }
                        return "";

                    case eOp.Equation_calced:
                        MHM_xml = "";
                        // This case runs exactly the same steps as Equation_calc, including the
                        // same makeEquation_calc arguments.
                        if (myLList.Contains(eOp.Calculator))
                        {
                            MHM_xml = makeEquation_calc(indent, null, false);

                            MHM_xml = ML.StripElementOuter(indent, MHM_xml, "mrow");

                            if (!APP.isValid(MHM_xml))
                            {
                                break;
                            }

                            if ((isTT_ReplaceSel) || (isTT_ReplaceSelRL))
                            {
                                replaceInSelections = true;
                            }
                            if (isTT_ReplaceSelRL)
                            {
                                redlineSelections = true;
                            }

                            if (MHM_xml.Contains("mo>N"))
                            {
                                return ML.mrow_wrapper(MHM_xml, "");
                            }
                            break;
                        }
                        return "";
                    default:
                        // An unhandled target is logged and gives "".
                        DebugStuff.MyDebug.DPrint_eyeCatcher(DebugStuff.Global.sprintf("{0} Unknown 'doing'", indent));
                        return "";

                } // switch doing

                // Every case that breaks lands here, so an empty source stops the method before
                // any decoration is added.
                if (APP.isValid(MHM_xml) == false)
                {
                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} nothing selected", indent));
                    return "";
                }
            }


            // we have MHM_xml started, so do things to it ....
            if (myLList != null)
            {
                // These are the sign operators. AddRight supplies a trailing plus, while Add, Sub
                // and PlusMinus supply leading operators; none of them is produced when forComment
                // is set.
                if (myLList.Contains(eOp.AddRight))
                {
                    if (!forComment)
                    {
                        plus = ML.mo(Entity.plus, "");
                    }
                }

                if ((myLList.Contains(eOp.Add)) && !forComment)
                {
                    add = ML.mo(Entity.plus, "");
                }

                if ((myLList.Contains(eOp.Sub)) && !forComment)
                {
                    sub = ML.mo(Entity.minus, "");
                }

                if ((myLList.Contains(eOp.PlusMinus)) && !forComment)
                {
                    plus_minus = ML.mo(Entity.PlusMinus, "");
                }

                if (myLList.Contains(eOp.SquarePar) || myLList.Contains(eOp.Matrix_Parens))
                {
                    //                                                                rightmatched="TRUE"                                                             leftmatched="TRUE"
                    leftPar = ML.mo(Entity.lpar, MyAttrs.attr___my_matched_h_r(true, ""));
                    rightPar = ML.mo(Entity.rpar, MyAttrs.attr___my_matched_h_l(true, ""));
                }
                if (myLList.Contains(eOp.WithParens))
                {
                    //                                                                     rightmatched="TRUE"                                                             leftmatched="TRUE"
                    leftPar = ML.mo(Entity.lpar, MyAttrs.attr___my_matched_h_r(true, ""));
                    rightPar = ML.mo(Entity.rpar, MyAttrs.attr___my_matched_h_l(true, ""));
                }

                if (myLList.Contains(eOp.Paren_Minus))
                {
                    //                                                                     rightmatched="TRUE"                                                             leftmatched="TRUE"
                    leftPar = ML.mo(Entity.lpar, MyAttrs.attr___my_matched_h_r(true, "")) + ML.mo(Entity.minus, "");
                    rightPar = ML.mo(Entity.rpar, MyAttrs.attr___my_matched_h_l(true, ""));
                }
                else if (myLList.Contains(eOp.WithBrackets) || myLList.Contains(eOp.Matrix_Brackets))
                {
                    //                                                                            rightmatched="TRUE"                                                             leftmatched="TRUE"
                    leftPar = ML.mo(Entity.lbrack, MyAttrs.attr___my_matched_h_r(true, ""));
                    rightPar = ML.mo(Entity.rbrack, MyAttrs.attr___my_matched_h_l(true, ""));
                }
                else if (myLList.Contains(eOp.WithBraces) || myLList.Contains(eOp.Matrix_Braces))
                {
                    //                                                                      rightmatched="TRUE"                                                                 leftmatched="TRUE"
                    leftPar = ML.mo(Entity.lbrace, MyAttrs.attr___my_matched_h_r(true, ""));
                    rightPar = ML.mo(Entity.rbrace, MyAttrs.attr___my_matched_h_l(true, ""));
                }

                // The matrix path returns early with its own layout, so the replace flags and the
                // row and cell handling below never apply to it.
                if (doingMatrix)
                {
                    if (myLList.Contains(eOp.Matrix_Parens))
                    {
                        //                                    stretchy="TRUE"
                        abv = ML.mo(Entity.topArc, MyAttrs.attr___my_stretch(true, ""));
                        blw = ML.mo(Entity.botPar, MyAttrs.attr___my_stretch(true, ""));
                    }
                    else if (myLList.Contains(eOp.Matrix_Braces))
                    {
                        //                                    stretchy="TRUE"
                        abv = ML.mo(Entity.topBrace, MyAttrs.attr___my_stretch(true, ""));
                        blw = ML.mo(Entity.botBrace, MyAttrs.attr___my_stretch(true, ""));
                    }
                    else if (myLList.Contains(eOp.Matrix_Bars))
                    {
                        // Vertical bars replace whatever delimiter was chosen above.
                        leftPar = ML.mo(Entity.vert, "");
                        rightPar = ML.mo(Entity.vert, "");
                    }

                    if (myLList.Contains(eOp.Matrix_Brackets))
                    {
                        //                                    stretchy="TRUE"
                        abv = ML.mo(Entity.topBrack, MyAttrs.attr___my_stretch(true, ""));
                        blw = ML.mo(Entity.botBrack, MyAttrs.attr___my_stretch(true, ""));
                    }

                    // A decoration is kept only when its position op is present. For example,
                    // Matrix_Parens without Matrix_Top keeps only the bottom piece.
                    if (!myLList.Contains(eOp.Matrix_Top))
                    {
                        abv = null;
                    }
                    if (!myLList.Contains(eOp.Matrix_Bottom))
                    {
                        blw = null;
                    }

                    if (APP.isValid(abv) || APP.isValid(blw))
                    {
                        // Any remaining decoration is stacked vertically around the matrix in a
                        // single mrow.
                        MHM_xml = ML.mrow(abv + MHM_xml + blw, MyAttrs.attr___my_stk_vert(true, ""));
                    }
                    // The delimiters start as empty strings rather than null, so this wrap into an
                    // mrow happens even when no delimiter was chosen.
                    if ((leftPar != null) || (rightPar != null))
                    {
                        MHM_xml = ML.mrow(leftPar + MHM_xml + rightPar, "");
                    }

                    // The leading signs go before the delimited matrix and the trailing plus goes
                    // after it.
                    MHM_xml = add + sub + plus_minus + MHM_xml + plus;
                    return MHM_xml;
                } // doingMatrix   


                // From here on the replace flags follow the tooltip's replace-selection modes, and
                // any row note embedded in the source is dropped.
                if ((isTT_ReplaceSel) || (isTT_ReplaceSelRL))
                {
                    replaceInSelections = true;
                }
                if (isTT_ReplaceSelRL)
                {
                    redlineSelections = true;
                }
                MHM_xml = ML.RemoveElement(indent, MHM_xml, "my_row_note");

                // A whole row is parsed into a stack. Child 1 and child 3 are used as the left and
                // right cells, and child 2 as the middle part that is placed between them when the
                // row is rebuilt.
                if (for_tt_row == eOp.Equation_row)
                {
                    var base_row = (MyStack)ML.MakeFromXml_leave_mrow_wrapper(indent, ML.mrow(MHM_xml, ""), false);
                    base_row?.GetChild_myRowNote()?.RemoveMe(indent);

                    string selXml_lt = null, selXml_rt = null;

                    MyCell my_lt_in = (MyCell)base_row.ChildAt(1);
                    MyCell my_rt_in = (MyCell)base_row.ChildAt(3);

                    // Each cell is re-parsed into its own stack, so the notes and buttons removed
                    // below are taken out of copies and not out of base_row.
                    MyStack rowStk_lt = (MyStack)ML.MakeFromXml(indent, my_lt_in.getXml(indent), false);
                    MyStack rowStk_rt = (MyStack)ML.MakeFromXml(indent, my_rt_in.getXml(indent), false);

                    // these are a no-op if empty saves
                    rowStk_lt?.GetChild_myRowNote()?.RemoveMe(indent);
                    rowStk_rt?.GetChild_myRowNote()?.RemoveMe(indent);

                    rowStk_lt?.GetChild_myRowButton()?.RemoveMe(indent);
                    rowStk_rt?.GetChild_myRowButton()?.RemoveMe(indent);


                    // If a cell failed to parse, its side is null from this point on.
                    selXml_lt = rowStk_lt?.getXml(indent);
                    selXml_rt = rowStk_rt?.getXml(indent);

                    string eq_lt = ML.getXml(indent, base_row.ChildAt(0), ML.kNoColors, false, false, false);
                    string eq_rt = ML.getXml(indent, base_row.ChildAt(2), ML.kNoColors, false, false, false);

                    // The left and right content and the middle part lose their my_cell wrappers
                    // before being recombined.
                    selXml_lt = ML.StripElementOuter(indent, selXml_lt, "my_cell");
                    eq_rt = ML.StripElementOuter(indent, eq_rt, "my_cell");
                    selXml_rt = ML.StripElementOuter(indent, selXml_rt, "my_cell");

                    // The reductions are exclusive, in the priority Reduce_Frac, then Reduce_Sqrt,
                    // then RemoveParens. doReduceFrac changes the stack in place and reports
                    // success, so a side is serialised again only when it returns true; otherwise
                    // the earlier XML is kept.
                    if (myLList.Contains(eOp.Reduce_Frac))
                    {
                        if (MyStack.doReduceFrac(indent, rowStk_lt))
                        {
                            selXml_lt = rowStk_lt.getXml(indent);
                        }

                        if (MyStack.doReduceFrac(indent, rowStk_rt))
                        {
                            selXml_rt = rowStk_rt.getXml(indent);
                        }
                    }
                    else if (myLList.Contains(eOp.Reduce_Sqrt))
                    {
                        // removeOuterSqrt returns the side's XML directly, whether or not a root
                        // was removed.
                        selXml_lt = MyStack.removeOuterSqrt(indent, rowStk_lt);
                        selXml_rt = MyStack.removeOuterSqrt(indent, rowStk_rt);
                    }

                    else if (myLList.Contains(eOp.RemoveParens))
                    {
                        // Only the left side goes through CleanExcessWrappers before its
                        // parentheses are tried.
                        rowStk_lt = MyStack.CleanExcessWrappers(indent, rowStk_lt);
                        if (MyStack.removeOuterParens(indent, rowStk_lt))
                        {
                            selXml_lt = rowStk_lt.getXml(indent);
                        }
                        // this gets the (1+x)^2 for stuffknownsem31.html
                        else
                        {
                            // When no outer parens were found, the outer superscript is dropped
                            // and the parens test is run again on what remains.
                            selXml_lt = MyStack.removeOuterSup(indent, rowStk_lt);  // gets rid of child #2 in ^3
                            var myStack_child_lt = ML.MakeFromXml_leave_mrow_wrapper(indent, selXml_lt, false);
                            if (MyStack.removeOuterParens(indent, myStack_child_lt))
                            {
                                selXml_lt = myStack_child_lt.getXml(indent);
                            }
                        }


                        // these have to be a separate ifs, so we get a C.. as well as a B.. and reduce them both
                        if (MyStack.removeOuterParens(indent, rowStk_rt))
                        {
                            selXml_rt = rowStk_rt.getXml(indent);
                        }
                        // this gets the (1+x)^2 for stuffknownsem31.html
                        else
                        {
                            selXml_rt = MyStack.removeOuterSup(indent, rowStk_rt);  // gets rid of child #2 in ^3
                            var myStack_child_rt = ML.MakeFromXml_leave_mrow_wrapper(indent, selXml_rt, false);
                            if (MyStack.removeOuterParens(indent, myStack_child_rt))
                            {
                                selXml_rt = myStack_child_rt.getXml(indent);
                            }
                        }
                    }
                    // The middle part is wrapped in an mrow to suit build_EqRow.
                    eq_rt = ML.mrow(eq_rt, "");


                    // Root and square wrap each side together with its delimiters and then clear
                    // the delimiters, so they are not added a second time when the sides are
                    // assembled. For example, SquarePar set parens earlier, so x becomes a square
                    // of (x).
                    if (myLList.Contains(eOp.Sqrt))
                    {
                        selXml_lt = ML.mroot(leftPar + selXml_lt + rightPar, kMRoot_Sqrt_xml, "");
                        selXml_rt = ML.mroot(leftPar + selXml_rt + rightPar, kMRoot_Sqrt_xml, "");

                        leftPar = "";
                        rightPar = "";
                    }
                    else if (myLList.Contains(eOp.Square) || myLList.Contains(eOp.SquarePar))
                    {
                        selXml_lt = ML.msup(leftPar + selXml_lt + rightPar, kMRoot_Sqrt_xml, "");
                        selXml_rt = ML.msup(leftPar + selXml_rt + rightPar, kMRoot_Sqrt_xml, "");

                        leftPar = "";
                        rightPar = "";
                    }

                    // Frac_ones turns the two sides into one fraction. In the tch2 case the right
                    // side is passed first and the toolbar gets its space button back. On success
                    // the fraction becomes the left side and the right side is set to null, so
                    // only one side is kept from here on.
                    if (myLList.Contains(eOp.Frac_ones))
                    {
                        bool have = false;
                        string frac_case = "";
                        if (isTT_Frac_ones_tch2(out MyRowStk rs))
                        {
                            have = MyStack.doFrac(indent, selXml_rt, selXml_lt, out frac_case);

                            MyOp.set_Space_Button(indent);
                        }

                        // otherwise, frac it anyway! just do it anyway...
                        else
                        {
                            have = MyStack.doFrac(indent, selXml_lt, selXml_rt, out frac_case);
                        }

                        if (have)
                        {
                            selXml_lt = frac_case;
                            selXml_rt = null;
                        }
                    }

                    else if (myLList.Contains(eOp.Frac_overBox))
                    {
                        if (isTT_Frac_overBox_tch2(out MyRowStk rs))
                        {
                            if (MyStack.doFracUnder(indent, selXml_lt, out string under))
                            {
                                selXml_lt = under;
                            }

                            if (MyStack.doFracUnder(indent, selXml_rt, out under))
                            {
                                selXml_rt = under;
                            }

                        }

                        // otherwise, over the box we go !
                        else
                        {
                            if (MyStack.doFracOver(indent, selXml_lt, out string over))
                            {
                                selXml_lt = over;
                            }

                            if (MyStack.doFracOver(indent, selXml_rt, out over))
                            {
                                selXml_rt = over;
                            }
                        }
                    }

                    // #131 -- if normal frac...
                    else
                    {
                        // Without a special fraction op, the 1-over option wraps each side in an
                        // mfrac.
                        if (is_frac_1_over)
                        {
                            selXml_lt = ML.mfrac(selXml_lt);
                            selXml_rt = ML.mfrac(selXml_rt);
                        }
                    }

                    string sxm_lt, sxm_rt;
                    string paren_minus_lt = "";
                    string paren_minus_rpar = "";

                    string paren_minus_lt_RHS = "";
                    string paren_minus_rpar_RHS = "";

                    // The delimiters go to the right side only for tch3, to the left side only for
                    // tch2, and to both sides otherwise.
                    if (isTT_Parens_tch3)
                    {
                        paren_minus_lt_RHS = leftPar;
                        paren_minus_rpar_RHS = rightPar;
                    }
                    else if (isTT_Parens_tch2)
                    {
                        paren_minus_lt = leftPar;
                        paren_minus_rpar = rightPar;
                    }
                    else
                    {
                        paren_minus_lt = leftPar;
                        paren_minus_rpar = rightPar;
                        paren_minus_lt_RHS = leftPar;
                        paren_minus_rpar_RHS = rightPar;
                    }

                    // Each side is built as leading signs, delimiter, content, delimiter and
                    // trailing plus, so a sign op changes both sides. For example, Sub on x = y
                    // gives −x = −y.
                    sxm_lt = ML.mrow_wrapper(add + sub + plus_minus + paren_minus_lt + selXml_lt + paren_minus_rpar + plus, "");
                    sxm_rt = ML.mrow_wrapper(add + sub + plus_minus + paren_minus_lt_RHS + selXml_rt + paren_minus_rpar_RHS + plus, "");


                    // Highlight and colour are applied to a side by parsing it, changing the
                    // parsed stack and serialising it again; a side that does not parse is left as
                    // it was.
                    if (APP.DD__OPMenu_Doing_row)
                    {
                        if (APP.DD__Debug)
                        {
                            DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} sel_xml: '{1}'", indent, MHM_xml));
                        }

                        if (myLList.Contains(eOp.Highlight))
                        {
                            // highlight something else!!!
                            var ms_rt = (MyStack)ML.MakeFromXml_leave_mrow_wrapper(indent, sxm_rt, false);
                            if (ms_rt != null)
                            {
                                ms_rt.HilightMe(indent);
                                sxm_rt = ms_rt.getXml(indent);
                            }
                            // highlight something else!!!
                            var ms_lt = (MyStack)ML.MakeFromXml_leave_mrow_wrapper(indent, sxm_lt, false);
                            if (ms_lt != null)
                            {
                                ms_lt.HilightMe(indent);
                                sxm_lt = ms_lt.getXml(indent);
                            }
                        }

                        if (myLList.Contains(eOp.ColorFont_1)
                            || myLList.Contains(eOp.ColorFont_2)
                            || myLList.Contains(eOp.ColorFont_3)
                            || myLList.Contains(eOp.ColorFont_4)
                            || myLList.Contains(eOp.ColorFont_def)
                            )
                        {
                            // The colour index is 0 for the default, 1 to 4 for the numbered
                            // colours, and the first match in that order wins.
                            int color_idx = 0;
                            if (myLList.Contains(eOp.ColorFont_def))
                            {
                                color_idx = 0;
                            }
                            else if (myLList.Contains(eOp.ColorFont_1))
                            {
                                color_idx = 1;
                            }
                            else if (myLList.Contains(eOp.ColorFont_2))
                            {
                                color_idx = 2;
                            }
                            else if (myLList.Contains(eOp.ColorFont_3))
                            {
                                color_idx = 3;
                            }
                            else if (myLList.Contains(eOp.ColorFont_4))
                            {
                                color_idx = 4;
                            }

                            // color something else!!!
                            var ms_rt = (MyStack)ML.MakeFromXml_leave_mrow_wrapper(indent, sxm_rt, false);
                            if (ms_rt != null)
                            {
                                ms_rt.ColorMyFont(indent, color_idx);
                                sxm_rt = ms_rt.getXml(indent);
                            }
                            // color something else!!!
                            var ms_lt = (MyStack)ML.MakeFromXml_leave_mrow_wrapper(indent, sxm_lt, false);
                            if (ms_lt != null)
                            {
                                ms_lt.ColorMyFont(indent, color_idx);
                                sxm_lt = ms_lt.getXml(indent);
                            }
                        }
                    }

                    // A comment, a button or an insert into a comment gets the three parts joined
                    // flat between two space operators in one mrow. After Frac_ones only the
                    // fraction side is used, without the spaces.
                    if (forComment || forButton || APP.DD__TT_OpMenu.isTT_InsertRowIntoCmt)
                    {
                        string row_xml = ML.StripElementOuter(indent, sxm_lt, "mrow_wrapper") + ML.StripElementOuter(indent, eq_rt, "mrow") + ML.StripElementOuter(indent, sxm_rt, "mrow_wrapper");
                        row_xml = ML.mo(Entity.Space, "") + row_xml + ML.mo(Entity.Space, "");
                        if (myLList.Contains(eOp.Frac_ones))
                        {
                            row_xml = sxm_lt;
                        }
                        MHM_xml = ML.mrow(row_xml, "");
                    }
                    else if (myLList.Contains(eOp.Frac_ones))
                    {
                        MHM_xml = sxm_lt;
                    }
                    else
                    {
                        // A plain paste rebuilds a real equation row from the left side, the
                        // middle part and the right side.
                        MHM_xml = TMA_Cloud.CloudML.build_EqRow("", sxm_lt, eq_rt, sxm_rt);
                    }

                    // The clipboard gets a full row only when the right side still has content
                    // once its wrapper is removed, so after Frac_ones it gets just the fraction
                    // side.
                    string clip_xml;
                    if (isValid(ML.StripElementOuter(indent, sxm_rt, "mrow_wrapper")))
                    {
                        clip_xml = TMA_Cloud.CloudML.build_EqRow("", sxm_lt, eq_rt, sxm_rt);
                    }
                    else
                    {
                        clip_xml = sxm_lt;
                    }

                    // Row notes and row buttons are removed from the clip_xml picked just above.
                    clip_xml = ML.RemoveElement(indent, clip_xml, "my_row_note");
                    clip_xml = ML.RemoveElement(indent, clip_xml, "my_row_button");

                    // A button render never touches the clipboard. The insert-into-comment flag is
                    // passed as false when no operation menu is open.
                    if (!forButton)
                    {
                        APP.setClipBoard_eqRow_xml(indent, APP.DD__TT_OpMenu != null ? APP.DD__TT_OpMenu.isTT_InsertRowIntoCmt : false, clip_xml);
                    }
                } // row

                else
                {
                    /*
                     *  FIRST: we remove certain things, like numerator, denominator, square, root, even parens..
                     *  THEN:  we change things like /X to sqrt, square, and so on
                     *  LAST:  we do simple things like move things around
                     */


                    var base_stk = (MyStack)ML.MakeFromXml_leave_mrow_wrapper(indent, ML.mrow_wrapper(MHM_xml, ""), false);
                    // The XML is replaced by the parsed stack's serialisation, so what follows
                    // starts from the same structure that the reductions change in place.
                    MHM_xml = base_stk.getXml(indent);

                    // These are the same exclusive reductions as for a row, applied to the single
                    // stack.
                    if (myLList.Contains(eOp.Reduce_Frac))
                    {
                        if (MyStack.doReduceFrac(indent, base_stk))
                        {
                            MHM_xml = base_stk.getXml(indent);
                        }
                    }
                    else if (myLList.Contains(eOp.Reduce_Sqrt))
                    {
                        MHM_xml = MyStack.removeOuterSqrt(indent, base_stk);
                    }
                    else if (myLList.Contains(eOp.RemoveParens))
                    {
                        if (MyStack.removeOuterParens(indent, base_stk))
                        {
                            MHM_xml = base_stk.getXml(indent);
                        }
                        // this gets the (1+x)^2 for stuffknownsem31.html
                        else
                        {
                            MHM_xml = MyStack.removeOuterSup(indent, base_stk);  // gets rid of child #2 in ^3
                            var outer = ML.MakeFromXml_leave_mrow_wrapper(indent, MHM_xml, false);
                            if (MyStack.removeOuterParens(indent, outer))
                            {
                                MHM_xml = outer.getXml(indent);
                            }
                        }

                    }


                    // Root or square takes the delimiters inside and then clears them, in the same
                    // way as on the row path.
                    if (myLList.Contains(eOp.Sqrt))
                    {
                        MHM_xml = ML.mroot(leftPar + MHM_xml + rightPar, kMRoot_Sqrt_xml, "");
                        leftPar = "";
                        rightPar = "";
                    }
                    else if (myLList.Contains(eOp.Square) || myLList.Contains(eOp.SquarePar))
                    {
                        MHM_xml = ML.msup(leftPar + MHM_xml + rightPar, kMRoot_Sqrt_xml, "");
                        leftPar = "";
                        rightPar = "";
                    }



                    // This is the box fraction for a single value: under a box for tch2, over it
                    // otherwise, and replaced only when the call returns true.
                    if (myLList.Contains(eOp.Frac_overBox))
                    {
                        if (isTT_Frac_overBox_tch2(out MyRowStk rs))
                        {
                            if (MyStack.doFracUnder(indent, MHM_xml, out string under))
                            {
                                MHM_xml = under;
                            }
                        }

                        // otherwise, over the box we go !
                        else
                        {
                            if (MyStack.doFracOver(indent, MHM_xml, out string over))
                            {
                                MHM_xml = over;
                            }
                        }
                    }


                    // The outer wrapper is removed so that the 1-over fraction and the delimiters
                    // wrap the content itself.
                    MHM_xml = ML.StripElementOuter(indent, MHM_xml, "mrow_wrapper");

                    // A comment-only render (forComment without forButton) drops the 1-over
                    // fraction unless a sign op is present. A note target sets both flags, so it
                    // keeps the fraction.
                    var use_mfrac = is_frac_1_over;
                    if (forComment && !forButton)
                    {
                        if (!is_sub && !is_add && !is_PM)
                        {
                            use_mfrac = false;
                        }
                    }

                    if (use_mfrac)
                    {
                        MHM_xml = ML.mfrac(MHM_xml);
                    }

                    string paren_minus_lt = "";
                    string paren_minus_rpar = "";

                    paren_minus_lt = "";
                    paren_minus_rpar = "";

                    // For the left cell the condition reduces to not tch3, so the delimiters are
                    // used unless tch3 is set. For the right cell it reduces to tch3 or neither
                    // flag set, so only tch2 alone drops them. Every other target always gets the
                    // delimiters.
                    if (for_tt_row == eOp.Equation_lt)
                    {
                        if (!isTT_Parens_tch2 && !isTT_Parens_tch3
                            || !isTT_Parens_tch3
                        )
                        {
                            paren_minus_lt = leftPar;
                            paren_minus_rpar = rightPar;
                        }
                    }
                    else if (for_tt_row == eOp.Equation_rt)
                    {
                        if (!isTT_Parens_tch2 && !isTT_Parens_tch3
                            || isTT_Parens_tch3
                        )
                        {
                            paren_minus_lt = leftPar;
                            paren_minus_rpar = rightPar;
                        }
                    }
                    else
                    {
                        paren_minus_lt = leftPar;
                        paren_minus_rpar = rightPar;
                    }


                    // The pieces are assembled in the same order as on the row path. A button
                    // render adds a space operator on each side before the final wrapper is
                    // applied.
                    string mxml = add + sub + plus_minus + paren_minus_lt + MHM_xml + paren_minus_rpar + plus;

                    if (forButton)
                    {
                        MHM_xml = ML.mo(Entity.Space, "") + mxml + ML.mo(Entity.Space, "");
                    }
                    else
                    {
                        MHM_xml = mxml;
                    }

                    MHM_xml = ML.mrow_wrapper(MHM_xml, "");

                    // Highlighting happens only when the menu's current target matches for_tt_row,
                    // pairing left cell with Equation_lt, right cell with Equation_rt, comment
                    // with Comment, and either selection flag with Equation.
                    if (myLList.Contains(eOp.Highlight))
                    {
                        if (
                            (APP.DD__OPMenu_Doing_cell_lt && (for_tt_row == eOp.Equation_lt))
                            || (APP.DD__OPMenu_Doing_cell_rt && (for_tt_row == eOp.Equation_rt))
                            || (APP.DD__OPMenu_Doing_comment && (for_tt_row == eOp.Comment))
                            || (APP.DD__OPMenu_Doing_selection && (for_tt_row == eOp.Equation))
                            || (APP.DD__OPMenu_Doing_selection_key && (for_tt_row == eOp.Equation))
                            )
                        {
                            // highlight something else!!!
                            var ms = (MyStack)ML.MakeFromXml_leave_mrow_wrapper(indent, MHM_xml, false);
                            if (ms != null)
                            {
                                ms.HilightMe(indent);
                                MHM_xml = ms.getXml(indent);
                            }
                        }
                    }

                    // Colour is applied only for these four targets. An index of -1 means no
                    // colour op is present and leaves the XML unchanged.
                    if ((for_tt_row == eOp.Equation_lt)
                        || (for_tt_row == eOp.Equation_rt)
                        || (for_tt_row == eOp.Comment)
                        || (for_tt_row == eOp.Equation)
                    )
                    {
                        int color_idx = -1;
                        if (myLList.Contains(eOp.ColorFont_def))
                        {
                            color_idx = 0;
                        }
                        else if (myLList.Contains(eOp.ColorFont_1))
                        {
                            color_idx = 1;
                        }
                        else if (myLList.Contains(eOp.ColorFont_2))
                        {
                            color_idx = 2;
                        }
                        else if (myLList.Contains(eOp.ColorFont_3))
                        {
                            color_idx = 3;
                        }
                        else if (myLList.Contains(eOp.ColorFont_4))
                        {
                            color_idx = 4;
                        }
                        if (color_idx >= 0)
                        {
                            // color something else!!!
                            var ms = (MyStack)ML.MakeFromXml_leave_mrow_wrapper(indent, MHM_xml, false);
                            if (ms != null)
                            {
                                ms.ColorMyFont(indent, color_idx);
                                MHM_xml = ms.getXml(indent);
                            }
                        }
                    }
                } // cell_lt, cell_rt

            } // opa

            // On every path that was not returned early, this is the transformed, wrapped XML.
            return MHM_xml;
        }

        /// <summary>
        /// Refreshes the shared static sup, sub and subsup fields from mb when mb is non-null; with
        /// a null mb the previously stored values are used. The later checks override the earlier
        /// ones, so subsup wins over sub, and sub wins over sup. The result is null when none is
        /// set.
        /// </summary>
        private static MyComboBase get_MyCB(MyBase mb)
        {
            if (mb != null)
            {
                into_my_sup = mb.Get_mySup(false);
                into_my_sub = mb.Get_mySub(false);
                into_my_subsup = mb.Get_mySubSup(false);
            }
            MyComboBase cb = null;
            if (into_my_sup != null)
            {
                cb = into_my_sup;
            }
            if (into_my_sub != null)
            {
                cb = into_my_sub;
            }
            if (into_my_subsup != null)
            {
                cb = into_my_subsup;
            }
            return cb;
        }

        /// <summary>
        /// When the cursor is in a sup, sub or subsup, that combo is returned with its cursor set
        /// to Left in place of the cursor; otherwise the cursor is returned as it was.
        /// </summary>
        public static MyBase AdjustCursorFor_msup_pasting(string indent, MyBase cursor)
        {
            var cb = get_MyCB(cursor);
            if (cb != null)
            {
                cb.WhichCursor = eCursorLoc.Left;
                return cb;
            }
            return cursor;
        }


        /*
        We insert the InsertRow button and the CopyRow button, BUT we may
        have inserted them before. So first (always:"silently"): remove them.
        IMPORTANT: if the button was removed,
        we return the position ! so we can insert it there
        */
        public static void set_InsertRow_Button(string indent)
        {
            // Nothing happens unless the space button row stack exists.
            if (rs_Space_impliedMult == null)
            {
                return;
            }
            var into = (MyStack)rs_Space_impliedMult._myParent; // it better be .. and it better be

            if (into != null)
            {
                // RemoveMe returns the index the space button held. InsertRow and then CopyRow are
                // both added at that index.
                int posn = rs_Space_impliedMult.RemoveMe(indent);

                into.myAddChild(indent, MyOp.rs_InsertRow, true, posn);
                into.myAddChild(indent, MyOp.rs_CopyRow, true, posn);
            }
        }


        /// <summary>
        /// Reverses set_InsertRow_Button: it removes InsertRow, keeping its index, removes CopyRow
        /// as well, and puts the space button back at that index. The Frac_ones tch2 path calls it.
        /// </summary>
        public static void set_Space_Button(string indent)
        {
            if (rs_InsertRow == null)
            {
                return;
            }
            var into = (MyStack)rs_InsertRow._myParent; // it better be .. and it better be

            if (into != null)
            {
                int posn = rs_InsertRow.RemoveMe(indent);
                rs_CopyRow.RemoveMe(indent);

                into.myAddChild(indent, MyOp.rs_Space_impliedMult, true, posn);
            }
        }

        /// <summary>
        /// Marks the calculator's first use and handles the click as a real one.
        /// </summary>
        public static bool onClk_calculator(string indent, MyRowStk rowStk, MyToolTip tt)
        {
            calc_first_time = true;
            return onClk_calculator(indent, rowStk, tt, true);
        }


        // this is where we turn on/off PM/MP depending on whether the Calc is open

        public static bool onClk_calculator(string indent, MyRowStk rs_calculator, MyToolTip tt, bool actualClk)
        {
            // The calculator's two result rows are looked up through the open operation menu, and
            // nothing changes unless the menu exists, the calculator row and the Equation_calc row
            // exist, the menu is open and the click is a real one. Every path returns false.
            var op = APP.DD__TT_OpMenu;
            if (op != null)
            {
                var rs_pm = op.getRowStk_for("", eOp.Equation_calc);
                var rs_mp = op.getRowStk_for("", eOp.Equation_calced);

                if (rs_calculator != null && rs_pm != null)
                {
                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} here:    {1} ", indent, Get_eOp_for(rs_calculator)));

                    if ((APP.DD__is_OPMenu_Open) && actualClk)
                    {
                        // working with a selection
                        if (rs_calculator.isActive)
                        {
                            // A click on an active calculator switches off the calculator and both
                            // result rows.
                            rs_calculator?.setisActive(indent, false);
                            rs_pm?.setisActive(indent, false);
                            rs_mp?.setisActive(indent, false);
                            return false;
                        }

                        // otherwise (IS NOT ACTIVE (currently)), and we can't because of row 
                        else
                        {
                            if (APP.DD__TT_OpMenu.isTT_Equation_row)
                            {
                                // Calculation is refused for a whole-row target: the user gets a
                                // message and all three rows are set inactive.
                                APP.SendMsgBox_OK(indent, "Calculation not valid for whole row");
                                rs_calculator?.setisActive(indent, false);
                                rs_pm?.setisActive(indent, false);
                                rs_mp?.setisActive(indent, false);
                                return false;
                            }
                        }

                        // Turning the calculator on activates the calculator and the Equation_calc
                        // row, but not the Equation_calced row.
                        rs_calculator?.setisActive(indent, true);
                        rs_pm?.setisActive(indent, true);

                        if (rs_calculator.isActive)
                        {

                            // The annotation names the selection, the left side or the right side.
                            // For any other target no annotation is added.
                            string where = null;
                            if (APP.DD__TT_OpMenu.isTT_Equation)
                            {
                                where = "Selection";
                            }
                            else if (APP.DD__TT_OpMenu.isTT_Equation_lt)
                            {
                                where = "Left Side";
                            }
                            else if (APP.DD__TT_OpMenu.isTT_Equation_rt)
                            {
                                where = "Right Side";
                            }
                            if (APP.isValid(where))
                            {
                                APP.touchAnnotate_Add(indent, "Select calculated result of the " + where);
                            }
                        }
                    }
                }
            }
            return false;
        }
    }
}
