/*
 * Builds the buttons and help text of an operation menu shown in a tooltip dialog. The makeBut_*
 * methods each pick a button size and pass it to __makeOpMenuButton. That method numbers the
 * button by row and column using static counters, takes its text from DD__getLabel, attaches
 * callbacks and tooltips, and fills it with a label, an entity-plus-label row or an icon. It then
 * appends the button to the caller's list. setupDoIt_Help_Buttons refreshes the Do It and Help
 * rows from the dotIt_Button_Enabled and showHelp flags. setupHelpContents then adds or removes a
 * help text field on every row of the dialog, and uses the dialog's hasHelpFields flag so a toggle
 * never inserts a field twice.
 */
using DebugStuff;
using System;
using System.Collections.Generic;
using static DebugStuff.Global;

namespace FenvaTra
{
    public partial class MyOp : MyToolTip
    {
        /// <summary>
        /// Parses equation XML into a stack shaped as a large tooltip row. Returns null when the
        /// parse yields nothing. Otherwise it returns a stack with a default width, a large minimum
        /// height and the tooltip equation font size.
        /// </summary>
        private MyStack getEquationStk(string indent, string eq_xml, bool no_mrow = false)
        {
            MyStack stk = null;
            MyBase bs = ML.MakeFromXml(indent, eq_xml);
            if (bs != null)
            {
                // A parse result that is a single element rather than a stack is parsed again
                // inside an mrow wrapper, so that the cast below gets a MyStack.
                if (bs is not MyStack)
                {
                    bs = ML.MakeFromXml(indent, ML.mrow_wrapper(eq_xml, ""));
                }
                stk = (MyStack)bs;
                // A width set earlier is kept. Only a missing fixed size or a width of zero or
                // less is replaced by the default equation width.
                if ((stk._fixed_Size is null) || (stk._fixed_Size.W <= 0))
                {
                    stk.Set_fixed_Width(indent, SysConst.kDef_RowStk_Eq_W);
                }
                stk.Set_fixed_MinSize(indent, new MySize(0, SysConst.kDef_RowStkBut_lg_H));
                // The first child also gets the large minimum height, so the content is as tall as
                // the row and not only the outer stack. An empty equation has none.
                stk.ChildFirst()?.Set_fixed_MinSize(indent, new MySize(0, SysConst.kDef_RowStkBut_lg_H));
                // The font size is applied after the sizes are set, and it reaches the children as
                // well as the outer stack.
                stk.SetChildren_FontSize(indent, SysConst.kDef_TTRowEq_FontSize);
            }
            return stk;
        }
        /// <summary>
        /// Rebuilds the contents of the Do It and Help rows when they exist in the current menu, so
        /// their text and colour follow the current flags. A row that getRowStk_for does not find
        /// is skipped.
        /// </summary>
        public void setupDoIt_Help_Buttons(string indent)
        {
            MyDebug.DPrint(sprintf("{0} here: ", indent));
            MyStack answer_stk;
            var dotIt_Row = getRowStk_for(indent, eOp.DoIt);
            if (dotIt_Row != null)
            {
                var c_1 = "Do It (Enter)";
                var c_2 = "to Insert or Replace";
                // The Do It row gets the two-line layout: the Enter icon on the left, with the two
                // captions stacked on the right.
                answer_stk = setupMultiRowStkContents(indent, dotIt_Row, Entity.Enter, c_1, c_2);
                // The captions are black while the button can be used and gray otherwise. Only the
                // colour changes, so the row stays in the menu either way.
                if (dotIt_Button_Enabled == true)
                {
                    answer_stk.SetChildren_FontColor(indent, MyColors.Black);
                }
                else
                {
                    answer_stk.SetChildren_FontColor(indent, MyColors.Gray);
                }
            }
            var helpRow = getRowStk_for(indent, eOp.Help);
            if (helpRow != null)
            {
                var c_helpOff = "Hide Help";
                var c_helpOn = "Show Help";
                MyStack helpBase;
                // The button offers the opposite of the current state: while help is shown it
                // reads "Hide Help" with the HelpOff entity, otherwise "Show Help".
                if (showHelp == true)
                {
                    helpBase = setupMyRowStkContents(indent, helpRow, Entity.HelpOff, c_helpOff);
                }
                else
                {
                    helpBase = setupMyRowStkContents(indent, helpRow, Entity.Help, c_helpOn);
                }
                // A row with one child holds only its content, so it is cleared and given the new
                // content.
                if (helpRow.Count == 1)
                {
                    helpRow.ClearList(indent);
                    addToRS(indent, helpRow, helpBase);
                }
                else if (helpRow.Count == 2)
                {
                    helpRow.ChildRemove(1);
                    addToRS(indent, helpRow, helpBase, 1);
                    helpRow.Set_fixed_Width(indent, SysConst.kDef_RowStk_Eq_W * 2);
                }
            }
        }

        /// <summary>
        /// Shows or hides the help text column of the open dialog, based on showHelp and the
        /// dialog's hasHelpFields flag. Each row stack of the dialog's list gains or loses its help
        /// field, and the list and the dialog are resized to match. The menu reason decides which
        /// rows get a borderless field and which rows are renewed when help is already shown.
        /// </summary>
        public void setupHelpContents(string indent)
        {
            // hrs_first and hrs_last bound the child indices whose help field gets no border.
            // hrs_reason_start selects the renewal done when help is already visible. For a
            // drawing menu, rows 0 to 3 are borderless and a row at index 4 gets a border. Comment
            // menus, and any reason not listed, keep -1 and -1, so every row gets a border.
            int hrs_reason_start = 0;
            int hrs_first = -1;
            int hrs_last = -1;
            switch (DD__OpMenuReason)
            {
                case eOMReason.drawing:
                    hrs_reason_start = 0;
                    hrs_first = 0;
                    hrs_last = 3;
                    break;
                case eOMReason.selection:
                case eOMReason.selection_full:
                    hrs_reason_start = 1;
                    hrs_first = 1;
                    hrs_last = 2;
                    break;
                case eOMReason.cell_lt_full:
                case eOMReason.cell_rt_full:
                case eOMReason.row_full:
                case eOMReason.cell_lt:
                case eOMReason.cell_rt:
                case eOMReason.row:
                    hrs_reason_start = 2;
                    hrs_first = 2;
                    hrs_last = 3;
                    break;
                case eOMReason.matrix:
                    hrs_reason_start = 1;
                    hrs_first = 1;
                    hrs_last = 2;
                    break;
                case eOMReason.comment:
                    hrs_reason_start = 2;
                    break;
            }
            // The dialog's row stack is used only to find the list stack that holds all rows.
            if (APP.DD__OpMenu_Diag.GetChild_myRowStk() != null)
            {
                MyStack oldStk;
                var my_rs = APP.DD__OpMenu_Diag.GetChild_myRowStk();
                // Buttons other than the normal size are marked as part of a horizontal stack, so
                // their parent is the horizontal row and the list is one level higher.
                if (my_rs.isPartOfHorzStack == true)
                {
                    oldStk = my_rs._myParent._myParent as MyStack;                    
                }
                else
                {
                    oldStk = my_rs._myParent as MyStack;                    
                }
                
                if (APP.isValid(oldStk) == true)
                {
                    // Hiding does something only while fields are present. The flag is cleared
                    // first, so a repeated hide request does nothing.
                    if (showHelp == false)
                    {
                        MyDebug.DPrint(sprintf("{0} hide help: ", indent));
                        if (APP.DD__OpMenu_Diag.hasHelpFields == true)
                        {
                            APP.DD__OpMenu_Diag.hasHelpFields = false;
                            var oldKidArr = oldStk.ChildListToArray();
                            var oldKids = new MyForEach<MyBase>(oldKidArr);
                            // Each child is treated as a row stack and loses its first child only
                            // when it has at least two. Rows without a field stay intact.
                            while (oldKids.inRange)
                            {
                                removeHelpTxtField(indent, (MyStack)oldKids.current);
                                oldKids.next();
                            }
                            oldStk.Set_fixed_Width(indent, SysConst.kDef_RowStk_Eq_W);
                            // The dialog is the content width plus a border and one extra pixel on
                            // each side. With a border width of 2, a content width of 300 gives
                            // 306. Its first child gets the same width.
                            APP.DD__OpMenu_Diag.Set_fixed_Width(indent, SysConst.kDef_RowStk_Eq_W + (SysConst.kDef_TTDiag_Border_W + 1) * 2);
                            APP.DD__OpMenu_Diag.ChildFirst().Set_fixed_Width(indent, SysConst.kDef_RowStk_Eq_W + (SysConst.kDef_TTDiag_Border_W + 1) * 2);
                            return;
                        }
                    }
                    else
                    {
                        // Showing adds fields only when none are present, so toggling help on
                        // twice does not stack two fields on a row.
                        if (APP.DD__OpMenu_Diag.hasHelpFields == false)
                        {
                            MyDebug.DPrint(sprintf("{0} show help: ", indent));
                            APP.DD__OpMenu_Diag.hasHelpFields = true;
                            var width = 0;
                            var kidArr = oldStk.ChildListToArray();
                            var kids = new MyForEach<MyBase>(kidArr);
                            while (kids.inRange)
                            {
                                var noBorder = false;
                                // A row whose index lies inside the reason's range gets a
                                // borderless field. With drawing's range 0..3, index 2 is
                                // borderless and index 5 is bordered.
                                noBorder = (hrs_first <= kids.currentIdx && kids.currentIdx <= hrs_last);
                                // Every call returns the same width, twice the equation width, so
                                // width ends as that value. An empty list leaves it at 0.
                                width = makeHelpTxtField(indent, (MyStack)kids.current, noBorder);
                                kids.next();
                            }
                            // The list and the dialog are widened to the two-column width, using
                            // the same border arithmetic as the hide path.
                            oldStk.Set_fixed_Width(indent, width);
                            APP.DD__OpMenu_Diag.Set_fixed_Width(indent, width + (SysConst.kDef_TTDiag_Border_W + 1) * 2);
                            APP.DD__OpMenu_Diag.ChildFirst().Set_fixed_Width(indent, width + (SysConst.kDef_TTDiag_Border_W + 1) * 2);
                            return;
                        }
                        else
                        {
                            // When help is already shown, some reasons renew the field of the
                            // first one or two rows, whose equations may have been reloaded
                            // without it. A field still there is removed first, so each row keeps
                            // one; reasons 0 or other values add nothing.
                            if (hrs_reason_start == 1)
                            {
                                removeHelpTxtField(indent, oldStk.ChildFirst() as MyStack);
                                makeHelpTxtField(indent, oldStk.ChildFirst() as MyStack);
                                return;
                            }
                            else if (hrs_reason_start == 2)
                            {
                                // This branch takes the first two rows by index, so the list is
                                // expected to hold at least two children here.
                                removeHelpTxtField(indent, oldStk.ChildAt(0) as MyStack);
                                makeHelpTxtField(indent, oldStk.ChildAt(0) as MyStack);
                                removeHelpTxtField(indent, oldStk.ChildAt(1) as MyStack);
                                makeHelpTxtField(indent, oldStk.ChildAt(1) as MyStack);
                                return;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Inserts a help text field in front of a row's content, sized to the row's current
        /// height. The text is the help string of the row stack found inside stk, followed by three
        /// spaces, and it is right-aligned against the content. Returns a fixed width of two
        /// equation widths, whatever the text length. Callers use that value to size the list and
        /// the dialog.
        /// </summary>
        public static int makeHelpTxtField(string indent, MyStack stk, bool noBorder = false)
        {
            var rowStk = stk.GetChild_myRowStk();
            var width = SysConst.kDef_RowStk_Eq_W * 2;
            var aField = new MyTextField(indent, "help", rowStk.MyHelpString + "   ", new MyRectangle(0, 0, SysConst.kDef_RowStk_Eq_W, stk.myH), true, null, eStkDir.Horz_LeftRight, eHorzAlign.Right, eVertAlign.Center);
            // The field is built with a rectangle one equation width wide, then its fixed width is
            // set to 0 and its font is set to the help size.
            aField.Set_fixed_Width(indent, 0);
            aField.SetChildren_FontSize(indent, SysConst.kDef_TTHelp_FontSize);
            if (noBorder == false)
            {
                aField.setBorderType(eBorderType.All);
            }
            // The field is added at position 0. removeHelpTxtField and setupDoIt_Help_Buttons
            // expect the help field at that position.
            stk.myAddChild(indent, aField, true, 0);
            return width;
        }

        /// <summary>
        /// Removes the first child only when the stack has at least two. A row holding a field and
        /// its content loses the field on the first call, and a second call does nothing because
        /// only one child is left.
        /// </summary>
        public static void removeHelpTxtField(string indent, MyStack stk)
        {
            if (stk.Count >= 2)
            {
                stk.ChildRemove(0);
            }
        }

        /// <summary>
        /// Returns just the label and discards the hyperlink number from the full overload.
        /// </summary>
        public static string DD__getLabel(eOp tt_row)
        {
            string answer;
            int by_pass;
            answer = DD__getLabel(tt_row, out by_pass);
            return answer;
        }

        /// <summary>
        /// Maps a menu operation to its display text and reports a hyperlink number. Only Note_9
        /// gives 1 and Note_10 gives 2. Every other value gives 0. An operation with no case keeps
        /// the single-space default.
        /// </summary>
        public static string DD__getLabel(eOp tt_row, out int hyperlink_num)
        {
            hyperlink_num = 0;
            string answer = " ";    // can"t be empty or no RowStk is created.
            switch (tt_row)
            {
                case eOp.separator:
                    answer = " ";   // can"t be empty or no RowStk is created.
                    break;

                case eOp.ExtPaste:
                    answer = "Paste Sys-Clipboard";
                    break;

                case eOp.Comment_1:
                    answer = "Welcome to CalriZa";
                    break;
                case eOp.Comment_2:
                    answer = "Shift-touch to repeat.";
                    break;
                case eOp.Comment_3:
                    answer = "To Copy to page, Close this, use Ctrl-C.";
                    break;
                case eOp.Comment_4:
                    // Comment_4 has text only while doingSel_key is set. Otherwise its label is an
                    // empty string.
                    if (doingSel_key == true)
                    {
                        answer = "With no Cursor, paste Key on Touch";
                    }
                    else
                    {
                        answer = "";
                    }
                    break;

                case eOp.Button_0:
                    answer = "Open a new file";
                    break;
                case eOp.Button_1:
                    answer = "Open the Picker page";
                    break;
                // Button_2 through Button_8 all share the same "Recents " text.
                case eOp.Button_2:
                    answer = "Recents ";
                    break;
                case eOp.Button_3:
                    answer = "Recents ";
                    break;
                case eOp.Button_4:
                    answer = "Recents ";
                    break;
                case eOp.Button_5:
                    answer = "Recents ";
                    break;
                case eOp.Button_6:
                    answer = "Recents ";
                    break;
                case eOp.Button_7:
                    answer = "Recents ";
                    break;
                case eOp.Button_8:
                    answer = "Recents ";
                    break;

                case eOp.DeleteCmt:
                    answer = "Delete comment(s)";
                    break;

                case eOp.Delete:
                    answer = "Delete Shape";
                    break;

                case eOp.DeleteDrawing:
                    answer = "Delete Drawing";
                    break;

                case eOp.DeleteRow:
                    answer = "Del Row(s)";
                    break;

                case eOp.Equation_rt:
                    answer = "Right Side";
                    break;

                case eOp.Equation_lt:
                    answer = "Left Side";
                    break;

                case eOp.Equation:
                    answer = "Equation";
                    break;

                case eOp.Equation_calc:
                    answer = "Calc'd";
                    break;

                case eOp.Equation_calced:
                    answer = "Raw";
                    break;

                case eOp.Equation_row:
                    answer = "Equation Row";
                    break;

                case eOp.SquaredTitle:
                    answer = "Editing base";
                    break;

                case eOp.WithParens:
                    answer = "Wrap with Parens";
                    break;

                case eOp.Paren_Minus:
                    answer = "Wrap with minus Parens";

                    break;
                case eOp.Highlight:
                    answer = "Hightlight the font";
                    break;
                case eOp.ColorFont_1:
                case eOp.ColorFont_2:
                case eOp.ColorFont_3:
                case eOp.ColorFont_4:
                    answer = "Color the symbols";
                    break;
                case eOp.RemoveParens:
                    answer = "Remove Parens";
                    break;

                case eOp.WithBrackets:
                    answer = "Wrap with Brackets";
                    break;

                case eOp.Reduce_Sqrt:
                    answer = "Reduce Sqrt";
                    break;
 
                case eOp.Reduce_Frac:
                    answer = "Reduce Fractions";
                    break;

                case eOp.Frac_overBox:
                    answer = "Selection over Box";
                    break;

                case eOp.Frac_ones:
                    answer = "Side over side";
                    break;

                case eOp.Cursor:
                    answer = "Locate Cursor";
                    break;

                case eOp.NewSection:
                    answer = "Sec Above";   // this is above Current position"
                    break;
                case eOp.NewDrawing:
                    answer = "Drawing";   // this is above Current position"
                    break;
                case eOp.NewRowAbove:
                    answer = "Eq Above";    // will have to change if touching cmt_above
                    break;

                case eOp.NewRowBelow:
                    answer = "Eq Below";    // will have to change if touching cmt_below
                    break;

                case eOp.NewRowCmtAbove:
                    answer = "Cmt Above";
                    break;

                case eOp.NewRowCmt:
                    answer = "Cmt Below";
                    break;

                case eOp.MatrixMenu:
                    answer = "Matrix Menu";
                    break;

                case eOp.RemoveRedLine:
                    answer = "Remove Red Lines";
                    break;

                case eOp.SwapSides:
                    answer = "Swap Sides";
                    break;

                case eOp.shape_Grid:
                    answer = "Graphing Tool";
                    break;

                case eOp.shape_Point:
                    answer = "Drawing Point";
                    break;

                case eOp.shape_ScaleIn:
                case eOp.shape_ScaleOut:
                    answer = "Scale shape or drawing";
                    break;

                case eOp.Close:
                    answer = "Copy Drawing and Close";
                    break;

                case eOp.CopyDrawing:
                    answer = "Copy Drawing";
                    break;
                
                case eOp.CopySelection:
                    answer = "Copy Selection";
                    break;

                // The wording depends on whether the menu is currently open for a comment.
                case eOp.InsertRowIntoCmt:
                    if (APP.DD__OPMenu_Doing_comment)
                    {
                        answer = "Insert Into Comment or Note";
                    }
                    else
                    {
                        answer = "Insert Into Cmt";
                    }
                    break;

                case eOp.CopyRow:
                    answer = "Cp note/color";
                    break;

                case eOp.ReplaceSel:
                    answer = "Replace Sel";
                    break;

                case eOp.SelReplaceTarget:
                    answer = "Replace Sel";
                    break;

                case eOp.ReplaceSelRedline:
                    answer = "RedLine Sel";
                    break;

                case eOp.Matrix:
                    answer = "Matrix";
                    break;

                case eOp.Matrix_Add:
                    answer = "Matrix Add";
                    break;

                case eOp.Matrix_Mult:
                    answer = "Matrix Mult";
                    break;

                case eOp.Matrix_Left:
                    answer = "Matrix_Left";
                    break;

                case eOp.Matrix_Right:
                    answer = "Matrix_Right";
                    break;

                case eOp.Matrix_Top:
                    answer = "Matrix_Top";
                    break;

                case eOp.Matrix_Bottom:
                    answer = "Matrix_Bottom";
                    break;

                case eOp.Matrix_Scale:
                    answer = "Matrix Scale";
                    break;

                case eOp.Empty_doNothing:
                    answer = "Empty_doNothing";
                    break;

                case eOp.Move:
                    answer = "Move in Cell";
                    break;

                case eOp.Add:
                    answer = "Add";
                    break;

                case eOp.Sub:
                    answer = "Sub";
                    break;

                case eOp.PlusMinus:
                    answer = "PlusMinus";
                    break;

                case eOp.Frac_1_over:
                    answer = "Div";
                    break;

                case eOp.Mult:
                    answer = "Mult";
                    break;

                case eOp.Sqrt:
                    answer = "Sqrt";
                    break;

                case eOp.Square:
                    // Square is the only label taken from a named value rather than a literal.
                    answer = DrawMode_Shape__Square;
                    break;

                case eOp.SquarePar:
                    answer = "Square with Parrens";
                    break;

                case eOp.InsertRow:
                    answer = "Insert Row";
                    break;

                case eOp.DoIt:
                    answer = "Do It (Enter)";
                    break;

                case eOp.Yes:
                    answer = "Yes";
                    break;

                case eOp.Done:
                    answer = "Close";
                    break;

                case eOp.PasteNote:
                    answer = "Touch row to insert";
                    break;

                // Note_9 and Note_10 are the only labels that set a nonzero hyperlink_num, 1 and 2
                // respectively.
                case eOp.Note_9:
                    answer = "Distributive ";
                    hyperlink_num = 1;
                    break;

                case eOp.Note_10:   // associative
                    answer = "Associative ";
                    hyperlink_num = 2;
                    break;

                case eOp.Note_11:
                    answer = "Commutative ";
                    break;

                case eOp.Note_12: // multiplicative
                    answer = "Multiplicative ";
                    break;

                case eOp.Note_13:
                    answer = "Combine terms ";
                    break;

                case eOp.Note_14:
                    answer = "Factor terms ";
                    break;

                case eOp.Note_15:
                    answer = "Modify order ";
                    break;

                case eOp.Note_16:
                    answer = "Line-out terms "; // redLine and swap, terms."
                    break;

                case eOp.Note_17:
                    answer = "Calculation ";
                    break;

                case eOp.Note_18:
                    answer = "Solve for ";
                    break;

                case eOp.Note_19:
                    answer = "Remove deleted terms ";
                    break;

                case eOp.Note_20:
                    answer = "Replace terms ";
                    break;

                case eOp.Note_21:
                    answer = "Differentiate ";
                    break;

                case eOp.Note_22:
                    answer = "Integrate ";
                    break;

                case eOp.Note_23:
                    answer = "From here: ";
                    break;

                case eOp.Note_24:
                    answer = "Use this:  ";
                    break;
                case eOp.Note_25:
                    answer = "Matrix Transformation ";
                    break;
                case eOp.Note_26:
                    answer = "Row Echelon Form ";
                    break;

                case eOp.Help:
                    answer = "Help";
                    break;
            }

            return answer;
        }

        /// <summary>
        /// makeBut_sm and the five wrappers that follow differ only in the button size they pass to
        /// __makeOpMenuButton. The sm, 3qtr, 1p5 and p75 forms pass an empty help string. The mid
        /// and normal forms pass the caller's help text on.
        /// </summary>
        public static MyRowStk makeBut_sm(string indent, MyArrayList<MyRowStk> list, List<MyRowStk> mutEx_list,
            string xml, eOp tt_row, ML.EntityPair entity, eOp_range eRange, eOp_nav eNav, string[] toolTips,
            Func<string, MyRowStk, MyToolTip, bool> _onClk = null, Func<string, MyRowStk, MyToolTip, bool> _onArrow = null, Func<string, MyRowStk, MyToolTip, bool> _onEnter = null
            )
        {

            // The small size usually gives an icon-only button when an entity is given.
            MyRowStk answer = __makeOpMenuButton(indent, list, mutEx_list, xml, tt_row, entity, eRange, eNav, eButtonSize.eSmall, "", toolTips,
                _onClk, _onArrow, _onEnter);
            return answer;
        }
        //
        public static MyRowStk makeBut_3qtr(string indent, MyArrayList<MyRowStk> list, List<MyRowStk> mutEx_list,
            string xml, eOp tt_row, ML.EntityPair entity, eOp_range eRange, eOp_nav eNav, string[] toolTips,
            Func<string, MyRowStk, MyToolTip, bool> _onClk = null, Func<string, MyRowStk, MyToolTip, bool> _onArrow = null, Func<string, MyRowStk, MyToolTip, bool> _onEnter = null
            )
        {

            // Three-quarter buttons go through the label path like normal ones, but are added with
            // the 3qtr width.
            MyRowStk answer = __makeOpMenuButton(indent, list, mutEx_list, xml, tt_row, entity, eRange, eNav, eButtonSize.e3Qtr, "", toolTips,
                _onClk, _onArrow, _onEnter);
            return answer;
        }
        //
        public static MyRowStk makeBut_1p5(string indent, MyArrayList<MyRowStk> list, List<MyRowStk> mutEx_list,
            string xml, eOp tt_row, ML.EntityPair entity, eOp_range eRange, eOp_nav eNav, string[] toolTips,
            Func<string, MyRowStk, MyToolTip, bool> _onClk = null, Func<string, MyRowStk, MyToolTip, bool> _onArrow = null, Func<string, MyRowStk, MyToolTip, bool> _onEnter = null
            )
        {
            // Passes the 1.5 size with an empty help string.
            return __makeOpMenuButton(indent, list, mutEx_list, xml, tt_row, entity, eRange, eNav, eButtonSize.e1p5, "", toolTips,
                _onClk, _onArrow, _onEnter);
        }
        //
        public static MyRowStk makeBut_p75(string indent, MyArrayList<MyRowStk> list, List<MyRowStk> mutEx_list,
            string xml, eOp tt_row, ML.EntityPair entity, eOp_range eRange, eOp_nav eNav, string[] toolTips,
            Func<string, MyRowStk, MyToolTip, bool> _onClk = null, Func<string, MyRowStk, MyToolTip, bool> _onArrow = null, Func<string, MyRowStk, MyToolTip, bool> _onEnter = null
            )
        {
            // The p75 size ends up with a width halfway between the 1.5 and small widths.
            return __makeOpMenuButton(indent, list, mutEx_list, xml, tt_row, entity, eRange, eNav, eButtonSize.ep75, "", toolTips,
                _onClk, _onArrow, _onEnter);
        }
        //
        public static MyRowStk makeBut_mid(string indent, MyArrayList<MyRowStk> list, List<MyRowStk> mutEx_list,
            string xml, eOp tt_row, ML.EntityPair entity, eOp_range eRange, eOp_nav eNav, string help_str, string[] toolTips,
            Func<string, MyRowStk, MyToolTip, bool> _onClk = null, Func<string, MyRowStk, MyToolTip, bool> _onArrow = null, Func<string, MyRowStk, MyToolTip, bool> _onEnter = null
            )
        {

            // The mid size is the only non-normal size that keeps the caller's help string.
            MyRowStk answer = __makeOpMenuButton(indent, list, mutEx_list, xml, tt_row, entity, eRange, eNav, eButtonSize.eMid, help_str, toolTips,
                _onClk, _onArrow, _onEnter);
            return answer;
        }
        //
        public static MyRowStk makeBut(string indent, MyArrayList<MyRowStk> list, List<MyRowStk> mutEx_list,
            string xml, eOp tt_row, ML.EntityPair entity, eOp_range eRange, eOp_nav eNav, string myHelpStr, string[] toolTips,
            Func<string, MyRowStk, MyToolTip, bool> _onClk = null, Func<string, MyRowStk, MyToolTip, bool> _onArrow = null, Func<string, MyRowStk, MyToolTip, bool> _onEnter = null
            )
        {
            // Normal buttons span the full row and are not marked as part of a horizontal stack.
            return __makeOpMenuButton(indent, list, mutEx_list, xml, tt_row, entity, eRange, eNav, eButtonSize.eNormal, myHelpStr, toolTips,
                _onClk, _onArrow, _onEnter);
        }

        /// <summary>
        /// Creates one menu button as a row stack, records its position and behaviour, fills its
        /// display, and appends it to list. The shared __myRow and __myCol counters carry the
        /// position from one call to the next. A menu therefore has to start with first_row before
        /// any next_row or addCol call gives meaningful coordinates.
        /// </summary>
        public static MyRowStk __makeOpMenuButton(string indent, MyArrayList<MyRowStk> list, List<MyRowStk> mutEx_list,
            string xml, eOp tt_row, ML.EntityPair entity, eOp_range eRange, eOp_nav eNav, eButtonSize buttonSize, string myHelpStr, string[] toolTips,
            Func<string, MyRowStk, MyToolTip, bool> _onClk, Func<string, MyRowStk, MyToolTip, bool> _onArrow, Func<string, MyRowStk, MyToolTip, bool> _onEnter
            )
        {
            int arg_row = -1;       // this means "increment".  

            // The column used in the name is the button's index in the list. The third button
            // added is named "row_2", whatever its grid position.
            var arg_col = list.Count;

            MyRowStk answer;
            var disp_label = DD__getLabel(tt_row);
            // first_row, addCol, addCol, next_row yields the positions (0,0), (0,1), (0,2), (1,0).
            // A range value not listed leaves both counters unchanged and passes row -1.
            switch (eRange)
            {
                // after you have started manually building a row (IE: eOp.Cursor)
                case eOp_range.addCol:
                    __myCol++;
                    arg_row = __myRow;  // stick with the same row-number you added the button_[undo] with.
                    break;
                case eOp_range.next_row:
                    // when we are just starting with the second or third row.
                    //     Just increment the count.  It starts at -1.
                    __myCol = 0;
                    __myRow++;
                    arg_row = __myRow;
                    break;
                case eOp_range.first_row:
                    __myCol = 0;
                    __myRow = 0;
                    arg_row = __myRow;
                    break;
            }
            answer = new MyRowStk(indent, "row_" + arg_col.ToString(), arg_row, __myCol, myHelpStr);
            // The list index is taken before the add at the end, so it equals the button's
            // position in the list.
            answer.myTTDiag_list_idx = list.Count;    // this is independent of row-changes!
            answer.myObject = new OpMenuBut_Stuff(disp_label, xml, tt_row, answer);
            answer.myMargins = new MySize();
            answer.myRow = arg_row;
            answer.onClick = _onClk;
            answer.onArrow = _onArrow;
            answer.onEnter = _onEnter;
            answer.mutEx_List = mutEx_list;
            answer.myToolTips = toolTips;

            // Every button built with the same mutually exclusive list is appended to it, so the
            // buttons can be found as a group.
            if (answer.mutEx_List != null)
            {
                answer.mutEx_List.Add(answer);
            }
            // FirstRow and LastRow are static. A later button with the same navigation mark
            // replaces the earlier one.
            if (eNav == eOp_nav.first)
            {
                FirstRow = (answer);
            }
            if (eNav == eOp_nav.last)
            {
                LastRow = (answer);
            }

            // This flag decides whether setupHelpContents looks one or two parents up for the list
            // stack.
            if (buttonSize != eButtonSize.eNormal)
            {
                answer.isPartOfHorzStack = true;
            }
            else
            {
                answer.isPartOfHorzStack = false;
            }

            MyStack disp_eq = null;

            // Label buttons take this branch: any button without an entity, plus normal and
            // three-quarter buttons. So the size checks inside also apply to mid, 1.5 and p75
            // buttons built without an entity.
            if (entity == null || (eButtonSize.eNormal == buttonSize)
                || (eButtonSize.e3Qtr == buttonSize)
                )
            {
                if (tt_row == eOp.separator)
                {
                    // The separator is built from its single-space label, so the row stack still
                    // gets created.
                    disp_eq = (MyStack)ML.MakeFromXml(indent, ML.mrow(ML.mstring(disp_label, "")));
                }
                else if (entity != null)
                {
                    disp_eq = setupMyRowStkContents(indent, answer, entity, disp_label);
                }
                else
                {
                    disp_eq = (MyStack)ML.MakeFromXml(indent, ML.mrow(ML.mstring(disp_label, "")));
                }

                if (buttonSize == eButtonSize.eMid)
                {
                    addToRS(indent, answer, disp_eq, -1, SysConst.kDef_RowStkBut_mid_W);
                }
                else if (buttonSize == eButtonSize.e3Qtr)
                {
                    addToRS(indent, answer, disp_eq, -1, SysConst.kDef_RowStkBut_3qtr_W);
                }
                else if (buttonSize == eButtonSize.e1p5)
                {
                    addToRS(indent, answer, disp_eq, -1, SysConst.kDef_RowStkBut_1p5_W);
                }
                else if (buttonSize == eButtonSize.ep75)
                {
                    // The p75 width is the average of the 1.5 and small widths, using integer
                    // division. Widths of 90 and 41 give 65.
                    addToRS(indent, answer, disp_eq, -1, (SysConst.kDef_RowStkBut_1p5_W + SysConst.kDef_RowStkBut_sm_W) / 2);
                }
                else
                {
                    addToRS(indent, answer, disp_eq);  // the entire size
                }
                // Header-style rows get the header height on the row, its first child and that
                // child's first child. The null checks skip levels that are missing.
                if (tt_row == eOp.Comment_1
                    || tt_row == eOp.Comment_2
                    || tt_row == eOp.Comment_3
                    || tt_row == eOp.Comment_4
                    || tt_row == eOp.Button_0
                    || tt_row == eOp.Button_1
                    || tt_row == eOp.Button_2
                    || tt_row == eOp.Button_3
                    || tt_row == eOp.Button_4
                    || tt_row == eOp.Button_5
                    || tt_row == eOp.Button_6
                    || tt_row == eOp.Button_7
                    || tt_row == eOp.Button_8
                    || tt_row == eOp.Equation_calced
                    )
                {
                    answer.Set_fixed_Height(indent, SysConst.kHeaderButton_H);

                    answer.ChildFirst()?.Set_fixed_Height(indent, SysConst.kHeaderButton_H);
                    answer.ChildFirst()?.ChildFirst()?.Set_fixed_Height(indent, SysConst.kHeaderButton_H);
                }
                if (tt_row == eOp.Comment_1 || tt_row == eOp.Comment_2)
                {
                    answer._myBackgroundColor = MyColors.DarkSlateGray;
                    answer.SetChildren_FontColor(indent, MyColors.GhostWhite);
                }
                if (tt_row == eOp.Comment_1 || tt_row == eOp.Comment_2 || tt_row == eOp.Comment_3 || tt_row == eOp.Comment_4)
                {
                    // Comment rows use 90 percent of the row font size, truncated to an int. A
                    // size of 19 becomes 17.
                    answer.SetChildren_FontSize(indent, (int)(SysConst.kDef_TTRowEq_FontSize * 0.9f));
                    if (tt_row == eOp.Comment_4)
                    {
                        answer._myBackgroundColor = SysConst.kDef_BackColor_Highlight;
                    }
                }
                if (tt_row == eOp.separator)
                {
                    // The minimum size is cleared first, so the fixed height of 5 is not raised by
                    // a larger minimum.
                    answer.Set_fixed_MinSize(indent, new MySize());
                    answer.Set_fixed_Height(indent, 5);
                }
                else if (tt_row == eOp.PasteNote)
                {
                    answer.Set_fixed_Height(indent, SysConst.kHeaderButton_H);
                }
                else if (tt_row == eOp.Comment)
                {
                    // Comment and Do It rows are one and a half header heights, truncated to an
                    // int.
                    answer.Set_fixed_Height(indent, (int)(SysConst.kHeaderButton_H * 1.5f));
                }
                else if (tt_row == eOp.DoIt)
                {
                    answer.Set_fixed_Height(indent, (int)(SysConst.kHeaderButton_H * 1.5f));
                }
            }
            else if (buttonSize == eButtonSize.eMid)
            {
                if (entity != null)
                {
                    disp_eq = setupMyRowStkContents(indent, answer, entity, disp_label);
                }
                else
                {
                    disp_eq = (MyStack)ML.MakeFromXml(indent, ML.mrow(ML.mstring(disp_label, "")));
                }

                addToRS(indent, answer, disp_eq, -1, SysConst.kDef_RowStkBut_mid_W);
                if (tt_row == eOp.CopyDrawing
                    || tt_row == eOp.CopySelection
                    )
                {
                    // The copy buttons have their contents scaled to three quarters to fit the mid
                    // width.
                    answer.SetChildren_AttrScaler(indent, 0.75f);
                }
            }
            else if (buttonSize == eButtonSize.e1p5)
            {
                if (entity != null)
                {
                    disp_eq = setupMyRowStkContents(indent, answer, entity, disp_label);
                }
                else
                {
                    disp_eq = (MyStack)ML.MakeFromXml(indent, ML.mrow(ML.mstring(disp_label, "")));
                }

                addToRS(indent, answer, disp_eq, -1, SysConst.kDef_RowStkBut_1p5_W);
            }
            else if (buttonSize == eButtonSize.ep75)
            {
                
                if (entity != null)
                {
                    disp_eq = setupMyRowStkContents(indent, answer, entity, disp_label);
                }
                else
                {
                    disp_eq = (MyStack)ML.MakeFromXml(indent, ML.mrow(ML.mstring(disp_label, "")));
                }

                addToRS(indent, answer, disp_eq, -1, (SysConst.kDef_RowStkBut_1p5_W + SysConst.kDef_RowStkBut_sm_W) / 2);
            }
            else
            {
                // The remaining case is a small button, or any other size, with an entity. It
                // shows only the entity's icon at the small button size, with no text.
                var stk_icon = MyForms.makeStackforIcon(indent, entity);

                    // Horizontal stretching is turned off on the icon and its first child when
                    // they have attributes, so the fixed small width holds.
                    if ( stk_icon._myAttr is not null)
                    {
                        stk_icon._myAttr.stretch_h = false;
                    }

                    if (stk_icon.ChildFirst()._myAttr is not null)
                    {
                        stk_icon.ChildFirst()._myAttr.stretch_h = false;
                    }

                var wd = SysConst.kDef_RowStkBut_sm_W;
                var ht = SysConst.kDef_RowStkBut_sm_H;
                stk_icon.Set_fixed_Size(indent, new MySize(wd, ht));
                answer.Set_fixed_Size(indent, new MySize(wd, ht));
                answer.myAddChild(indent, stk_icon);
                // The icon stack is kept on the button as well as being its child.
                answer.myIcon = stk_icon;
            }

            // The button is appended only after it is fully built.
            list.Add(answer);
            return answer;
        }

        /// <summary>
        /// Builds a horizontal stack with the entity icon at the small button size on the left. On
        /// the right, a vertical stack holds the two captions one above the other. Margins are
        /// zeroed on the parts and on the passed row stack. The new stack is returned and is not
        /// added to rowStk here.
        /// </summary>
        public static MyStack setupMultiRowStkContents(string indent, MyRowStk rowStk, ML.EntityPair entity, string my_label_1, string my_label_2)
        {
            MyStack answer;
            MyStack rowStk_stk = MyForms.makeStackforIcon(indent, entity);

            // On iOS the captions get no three-space prefix. Elsewhere each caption starts with
            // three spaces.
            var junk = "   ";
            if (APP.isIOS)
            {
                junk = "";
            }
            var stk_1 = (MyStack)ML.MakeFromXml(indent, ML.mrow(ML.mstring(junk + my_label_1, "")));
            var stk_2 = (MyStack)ML.MakeFromXml(indent, ML.mrow(ML.mstring(junk + my_label_2, "")));
            stk_1.myMargins = new MySize();
            stk_2.myMargins = new MySize();
            rowStk_stk.myMargins = new MySize();
            rowStk.myMargins = new MySize();    // wipe out auto set-up in previous step

            rowStk_stk.Set_fixed_Size(indent, new MySize(SysConst.kDef_RowStkBut_sm_W, SysConst.kDef_RowStkBut_sm_H));

            // The outer stack runs left to right and is centred vertically, so the icon and the
            // caption pair line up on their midlines.
            answer = new MyStack(indent, "rs_but", null, true, eStkDir.Horz_LeftRight, eHorzAlign.Left, eVertAlign.Center);
            answer.myMargins = new MySize();
            answer.myAddChild(indent, rowStk_stk);

            // The captions are centred both ways inside their own vertical stack, and stk_1 sits
            // above stk_2.
            var stk_vt = new MyStack(indent, "vert_stk", null, true, eStkDir.Vert_TopDown, eHorzAlign.Center, eVertAlign.Center);
            stk_vt.myAddChild(indent, stk_1);
            stk_vt.myAddChild(indent, stk_2);
            answer.myAddChild(indent, stk_vt);

            return answer;
        }
    }
}
