/*
 * Menu and button handlers for equation editing, row deletion and coloring, most of which queue a
 * request through addMyToDo instead of changing the page directly and then call DoAutoSave_Local.
 * Each handler returns eKeyBehavior flags that tell the caller whether to close menus and the
 * on-screen keyboard. Targets come from shared selection state: the right-clicked cell or row, the
 * Selected_* fields, or a multi-row list. Font and cell coloring have a lock mode. A lock button
 * arms it, after which color buttons only record a color number and the pressed button and leave
 * the drop-down open. Turning a lock off resets both recorded buttons and both recorded numbers.
 */
using System.Linq;
using System.Timers;
using System.Drawing;
using System.Diagnostics; // used for asserts
using System.Xml.XPath;
using System.Windows.Forms;
using static System.Net.Mime.MediaTypeNames;

using static DebugStuff.Global;
using static DebugStuff.MyDebug;
using DebugStuff;

namespace FenvaTra
{
public static partial class APP
    {
    //-----------------------------------------------
    public static eKeyBehavior m_LikeTermsAdd(object o)
        {
        // did_one records whether any branch handled the request; if it stays false the user gets
        // the "No Cell selected" box at the end.
        bool did_one = false;
        string msg = GetIndent("m_LikeTermsAdd");

        MyPage myPage = getTopmostMyPage();
        MyLinkedList<MyLinkedList<MyBase>> SelectionList = myPage.getMultiSelectionList(msg);

        // A multi-selection is checked before the right-click targets and is refused. did_one is
        // still set so that the second, "No Cell selected" box does not also appear.
        if (isValid(SelectionList))
            {  // not supported yet.
            MyForms.OpenMsgBox_OKBut("Selection not supported", "Please select a Cell or Row");
            did_one = true;
            }
        else if (Orig_RightClk_cell != null)
            {
            // The cell is tested before the row, so when both were right-clicked the cell is the
            // target.
            addMyToDo(msg, eToDo.eEq_LikeTermsAdd, Orig_RightClk_cell);
            did_one = true;
            }
        else if (Orig_RightClk_row != null)
            {
            // Reached only when the cell is null because of the else-if, so this assert holds
            // whenever this branch runs.
            MyDebug.DoAssert(Orig_RightClk_cell == null, "can't be both a MyCell and a MyEqLabel");

            addMyToDo(msg, eToDo.eEq_LikeTermsAdd, Orig_RightClk_row);
            did_one = true;
            }

        // Autosave runs whether or not anything was queued, including after the refusal above.
        DoAutoSave_Local(msg, null);
        MyDebug.DPrint(sprintf("{0} ", msg));

        if (!did_one)
            {
            MyForms.OpenMsgBox_OKBut("", "No Cell selected");
            }

        // The flags are combined bitwise: menus close and the keyboard is turned off.
        return eKeyBehavior.Menus_Off | eKeyBehavior.TurnKeyboard_Off;
        }

    //-----------------------------------------------
    public static eKeyBehavior m_LikeTermsMult(object o)
        {
        bool did_one = false;
        string msg = GetIndent("m_LikeTermsMult");

        // Unlike m_LikeTermsAdd, nothing is queued unless a right-clicked row is set, even if a
        // cell is set. With no row, the autosave and debug print below are skipped too.
        if (Orig_RightClk_row != null)
            {
            // A cell takes precedence over its row when both are set.
            if (Orig_RightClk_cell != null)
                {
                addMyToDo(msg, eToDo.eEq_LikeTermsMult, Orig_RightClk_cell);
                did_one = true;
                }
            else if (Orig_RightClk_row != null)
                {
                // The outer test already guarantees a row, so this branch runs whenever the cell
                // is null.
                MyDebug.DoAssert(Orig_RightClk_cell == null, "can't be both a MyCell and a MyEqLabel");

                addMyToDo(msg, eToDo.eEq_LikeTermsMult, Orig_RightClk_row);
                did_one = true;
                }

            DoAutoSave_Local(msg, null);
            MyDebug.DPrint(sprintf("{0} ", msg));
            }

        if (!did_one)
            {
            MyForms.OpenMsgBox_OKBut("", "No Cell selected");
            }

        return eKeyBehavior.Menus_Off | eKeyBehavior.TurnKeyboard_Off;
        }
    //-----------------------------------------------
    public static eKeyBehavior m_Distributive(object o)
        {
        bool did_one = false;
        string msg = GetIndent("m_Distributive");

        // The row test decides whether anything happens, but the target passed to the queue is the
        // right-clicked cell.
        if (Orig_RightClk_row != null)
            {
            addMyToDo(msg, eToDo.eEq_Dist, Orig_RightClk_cell);
            did_one = true;
            MyDebug.DPrint(sprintf("{0} ", msg));
            }

        if (!did_one)
            {
            MyForms.OpenMsgBox_OKBut("", "No Cell selected");
            }

        // Runs after the message box too, so an autosave happens even when nothing was queued.
        DoAutoSave_Local(msg, null);
        return eKeyBehavior.Menus_Off | eKeyBehavior.TurnKeyboard_Off;
        }

    //-----------------------------------------------
    public static eKeyBehavior m_SquareSelection(object o)
        {
        string msg = GetIndent("m_SquareSelection");
        MyDebug.DPrint(sprintf("{0}", msg));

        // Only the request type is queued, with no target and no check here that anything is
        // selected.
        addMyToDo(msg, eToDo.eSquareSelection);

        DoAutoSave_Local(msg, null);
        // Only menus are closed; the keyboard state is left as it was.
        return eKeyBehavior.Menus_Off;
        }

    //-----------------------------------------------
    public static eKeyBehavior m_SqRootSelection(object o)
        {
        string msg = GetIndent("m_SqRootSelection");
        MyDebug.DPrint(sprintf("{0}", msg));

        // Same pattern as m_SquareSelection: no target and no precondition checked before queuing.
        addMyToDo(msg, eToDo.eSqRootSelection);

        DoAutoSave_Local(msg, null);
        return eKeyBehavior.Menus_Off;
        }
    //-----------------------------------------------
    public static eKeyBehavior m_RemParens(object o)
        {
        bool did_one = false;
        string msg = GetIndent("m_RemParens");

        if (Orig_RightClk_row != null)
            {
            // Gated on the row, but the queued target is the right-clicked cell, as in
            // m_Distributive.
            addMyToDo(msg, eToDo.eEq_RemParens, Orig_RightClk_cell);
            did_one = true;
            MyDebug.DPrint(sprintf("{0} ", msg));
            }

        if (!did_one)
            {
            MyForms.OpenMsgBox_OKBut("", "No Cell selected");
            }

        DoAutoSave_Local(msg, null);
        // Unlike the like-terms handlers, this does not turn the keyboard off.
        return eKeyBehavior.Menus_Off;
        }
        //-----------------------------------------------
    public static eKeyBehavior m_CopySelection(object o)
        {
        // Uses a fixed prefix instead of GetIndent, so the debug output is not indented.
        string msg = "CopySelection: ";
        MyDebug.DPrint(sprintf("{0} ", msg));

        MyPage myPage = getTopmostMyPage();
        addMyToDo(msg, eToDo.eCopySelection);

        DoAutoSave_Local(msg, null);
        return eKeyBehavior.Menus_Off | eKeyBehavior.TurnKeyboard_Off;
        }
    //===============================================
    public static eKeyBehavior m_CopyRow(object o)
        {
        string msg = "CopyRow: ";
        MyDebug.DPrint(sprintf("{0} ", msg));

        // A plain row, a comment row or a drawing can be copied; a lone cell is not looked at
        // here.
        MyBase row = getSelected_Row_Cmt_Or_Drawing();
        if (row != null)
            {
            addMyToDo(msg, eToDo.eCopyRow2Clipboard, row);
            }
        else
            {
            bool localDebug = false;
            // With nothing to copy, Clr_AllClipBoards_xml runs before the message, with localDebug
            // false as its second argument.
            Clr_AllClipBoards_xml(msg, localDebug);
            MyForms.OpenMsgBox_OKBut(msg, new string[]{ "No Row selected", "Please select a row to copy"});
            }

        DoAutoSave_Local(msg, null);
        return eKeyBehavior.Menus_Off | eKeyBehavior.TurnKeyboard_Off;
        }

    //-----------------------------------------------
    public static eKeyBehavior m_RemoveRedLine(object o)
        {
        string msg = GetIndent("m_RemoveRedLine");
        MyBase eqRow = Selected_EqRow;
        if (eqRow != null)
            {
            MySection mySection1 = eqRow.Get_mySection();
            // A missing section counts as renumbered; otherwise checkCompressed decides. For
            // example, with a section present and checkCompressed false, the method returns below
            // without queuing and without autosaving.
            bool we_are_renumbered = mySection1 == null || mySection1.checkCompressed(msg);
            if (!we_are_renumbered)
                {
                return eKeyBehavior.Menus_Off | eKeyBehavior.TurnKeyboard_Off;
                }

            addMyToDo(msg, eToDo.eRemoveRedLine, eqRow);
            }

        DoAutoSave_Local(msg, null);
        return eKeyBehavior.Menus_Off | eKeyBehavior.TurnKeyboard_Off;
        }

    //-----------------------------------------------
    public static eKeyBehavior m_SwapSides(object o)
        {
        string msg = GetIndent("m_SwapSides");
        MyBase eqRow = Selected_EqRow;
        if (eqRow != null)
            {
            // With no selected equation row nothing is queued and the call below only autosaves.
            addMyToDo(msg, eToDo.eSwapSides, eqRow);
            }

        DoAutoSave_Local(msg, null);
        return eKeyBehavior.Menus_Off | eKeyBehavior.TurnKeyboard_Off;
        }
    //-----------------------------------------------
    public static eKeyBehavior m_GroupSection(object o)
        {
        string msg = GetIndent("m_GroupSection");

        // Queued with no target, so no selection is checked here.
        addMyToDo(msg, eToDo.eGroup_Section);
        DoAutoSave_Local(msg, null);
        return eKeyBehavior.Menus_Off | eKeyBehavior.TurnKeyboard_Off;
        }

    //-----------------------------------------------
    public static eKeyBehavior m_DeleteRow(object o)
        {
        string msg = GetIndent("m_DeleteRow");
        MyBase[] list_ptr = null;
        // Selected_Row_List is checked before OpMenus_MultiRow_List. Whichever list is taken is
        // dumped to the debug output and turned into an array.
        if (isValid(Selected_Row_List, 1))
            {
            Selected_Row_List.DumpList(msg);
            list_ptr = Selected_Row_List.ToArray();
            }
        else if (isValid(MyOp.OpMenus_MultiRow_List, 1))
            {
            MyOp.OpMenus_MultiRow_List.DumpList(msg);
            list_ptr = MyOp.OpMenus_MultiRow_List.ToArray();
            }

        // Without a multi-row array, single targets are tried in this order: equation row, comment
        // row, drawing row, drawing, then the row of a selected cell. The first non-null one is
        // deleted.
        if (isValid(list_ptr))
            {
            // The queued list is a new MyLinkedList filled from the array, a different object from
            // Selected_Row_List, which is cleared before the delete is queued.
            MyLinkedList<MyBase> list = new MyLinkedList<MyBase>("");
            MyForEach<MyBase> it = new MyForEach<MyBase>(list_ptr);
            while (it.inRange)
                {
                list.Add(it.current);
                it.next();
                }
            Selected_Row_List__Clr(msg);
            addMyToDo(msg, eToDo.eDelete_Rows, list);
            }
        else if (Selected_EqRow != null)
            { addMyToDo(msg, eToDo.eDelete_Row, Selected_EqRow); }
        else if (Selected_EqRowCmt != null)
            { addMyToDo(msg, eToDo.eDelete_Row, Selected_EqRowCmt); }
        else if (Selected_EqRowDrw != null)
            { addMyToDo(msg, eToDo.eDelete_Row, Selected_EqRowDrw); }
        else if (Selected_Drawing != null)
            { addMyToDo(msg, eToDo.eDelete_Row, Selected_Drawing); }
        else if(Selected_Cell != null)
            { // get whole row
            // A selected cell deletes its whole row or comment row, not just the cell.
            MyBase mybase_row = getSelectedRow_or_Cmt();
            addMyToDo(msg, eToDo.eDelete_Row, mybase_row);
            }
        else
            {
            MyForms.OpenMsgBox_OKBut("", "No Cell or Row selected");
            }

        DoAutoSave_Local(msg, null);
        // Only menus are closed here, so the keyboard stays as it was.
        return eKeyBehavior.Menus_Off;
        }

    //--------------------------------
    public static eKeyBehavior m_DeleteShapes(object o)
        {
        string msg = GetIndent("m_DeleteShapes");
        // Nothing is queued unless have_SelectedDrawing reports a selected drawing; the autosave
        // below runs either way.
        if (have_SelectedDrawing(msg))
            {
            addMyToDo(msg, eToDo.eDelete_Shapes, Selected_Drawing);
            }
        DoAutoSave_Local(msg, null);
        return eKeyBehavior.Menus_Off;
        }


    //--------------------------------
    public static void do_CellColor(int c, MyBase useCell = null)
        {
        // The button handlers pass 1 to 5, and these are cast straight to eXmlColors.
        eXmlColors xmlColor = (eXmlColors)c;

        string msg = "ColorCell: ";
        MyDebug.DPrint(sprintf("{0} xmlColor: {1}", msg, xmlColor));

        MyCell myCell = Selected_Cell;
        MyTextField myTxField = Selected_TextField;
        // Target precedence is the explicit useCell, then Selected_Cell, then Selected_TextField.
        // For example, with useCell and Selected_Cell both null and a text field selected, the
        // text field is colored.
        if (useCell == null)
            {
            useCell = myCell;
            }
        if (useCell == null)
            {
            useCell = myTxField;
            }

        if (useCell != null)
            {
            // The color goes into the queue as an int, cast back from the enum.
            addMyToDo(msg, eToDo.eColor_Cell, useCell, (int)xmlColor);
            /* _equation editor behavior_
             * Select a cell, then change its font or background color.
             * This function colors the Cell
             */
            DoAutoSave_Local(msg, null);
            }
        else
            {
            Clr_AllClipBoards_xml(msg, true);
            // A selected text box in a drawing gets its own message, pointing the user to the row
            // color path, which handles text boxes via getFirstSelectedTextBox.
            if( getFirstSelectedTextBox() != null)
                {
                MyForms.OpenMsgBox_OKBut(msg, new string[]{"No Cell selected.", "Use Row Color button for", "Text boxes in Drawings."});
                }
            else
                MyForms.OpenMsgBox_OKBut(msg, "No Cell selected.");
            }
        }
    /// <summary>
    /// The order of precedence is multi-row selection, then a selected text box, then the single
    /// row, comment row or drawing found from the current selection.
    /// </summary>
    public static void do_RowColor(eXmlColors xmlColor)
        {
        string msg = "ColorRow: ";
        MyDebug.DPrint(sprintf("{0} xmlColor: {1}", msg, xmlColor));

        // One eColor_Row request is queued per selected row, followed by one autosave; the
        // selections are then cleared and the method returns.
        if (isValid(Selected_Row_List, 1))
            {
            MyForEach<MyBase> it = new MyForEach<MyBase>(Selected_Row_List.ToArray());
            while (it.inRange)
                {
                addMyToDo(msg, eToDo.eColor_Row, it.current, (int)xmlColor);
                it.next();
                }
            DoAutoSave_Local(msg, null);

            ClearSelections(msg);
            return;
            }
        MyBase cell = null;
        cell = getFirstSelectedTextBox();
        if (cell != null)
            {
            // The text box's highlight is cleared recursively before it is colored as a cell, then
            // selections are cleared.
            cell.clrIsHighlighted_recur(msg);
            addMyToDo(msg, eToDo.eColor_Cell, cell, (int)xmlColor);
            DoAutoSave_Local(msg, null);

            ClearSelections(msg);
            return;
            }


        // This autosave runs before the single-row lookup, whether or not a row is found; a second
        // autosave follows when anything is queued.
        DoAutoSave_Local(msg, null);
        MyBase row = getSelected_Row_Cmt_Or_Drawing();
        if (row != null)
            {
            bool one_didit = false;

            // The three lookups are checked separately, not with else-if, so each one that returns
            // non-null queues its own eColor_Row request.
            MyEqRow myEqRow = row.Get_myEqRow();
            MyEqRowDrw MyEqRowDrw = row.Get_myEqRowDrw();
            MyEqRowCmt myEqRowCmt = row.Get_myEqRowCmt();
            if (myEqRow != null)
                {
                addMyToDo(msg, eToDo.eColor_Row, myEqRow, (int)xmlColor);
                one_didit = true;
                }
            if (MyEqRowDrw != null)
                {
                addMyToDo(msg, eToDo.eColor_Row, MyEqRowDrw, (int)xmlColor);
                one_didit = true;
                }
            if (myEqRowCmt != null)
                {
                addMyToDo(msg, eToDo.eColor_Row, myEqRowCmt, (int)xmlColor);
                one_didit = true;
                }

            /* _equation editor behavior_
             * Having a single cell selected will color the whole row
             */
            if (one_didit)
                {
                DoAutoSave_Local(msg, null);
                 }
            }
        else
            {
            // With no row, the clipboards are cleared before the message, as in do_CellColor.
            Clr_AllClipBoards_xml(msg, true);
            MyForms.OpenMsgBox_OKBut(msg, "No Row selected");
            }
        }
        //--------------------------------
        public static eKeyBehavior m_ColorFont_Lock(object o)
        {
        // The setter does the unlocking work: turning the lock off clears both remembered buttons
        // and both touch values.
        ColorFontLocked = !ColorFontLocked;
        if (ColorFontLocked)
            {
            // The as-cast yields null if o is not a MyControl_Button, and reading myVS would then
            // throw, so this handler must only be wired to buttons.
            locked_LockButton = (o as MyForms.MyControl_Button).myVS;

            // Locking starts with no color chosen; a later color button press sets
            // ColorFontOnTouch.
            ColorFontOnTouch = 0;
            RefreshMe("", locked_LockButton);
            }
        return eKeyBehavior.DoNothing;
        }
    //--------------------------------
    public static eKeyBehavior m_ColorFont_1(object o)
        {  // eNODE_Font_Color1
        // Font buttons map to color numbers 1 to 4, highlight to 5 and clear to 6. The number
        // either reaches do_FontColor or is stored in ColorFontOnTouch when locked.
        return do_ColorFont_button(o, 1);
        }
    public static eKeyBehavior m_ColorFont_2(object o)
        {
        return do_ColorFont_button(o, 2);
        }
    public static eKeyBehavior m_ColorFont_3(object o)
        {
        return do_ColorFont_button(o, 3);
        }
    public static eKeyBehavior m_ColorFont_4(object o)
        {
        return do_ColorFont_button(o, 4);
        }

    public static eKeyBehavior m_ColorFont_clr(object o)
        {  //eXmlColors.eNODE_Font_Color_reset:
        return do_ColorFont_button(o, 6);
        }

    public static eKeyBehavior m_ColorHighlight(object o)
        {
        return do_ColorFont_button(o, 5);
        }

    public static eKeyBehavior m_ColorCell_Lock(object o)
        {
        // Shares locked_LockButton and locked_ColorButton with the font lock, so arming one lock
        // replaces the button remembered by the other.
        ColorCellLocked = !ColorCellLocked;
        if (ColorCellLocked)
            {
            locked_LockButton = (o as MyForms.MyControl_Button).myVS;

            ColorFontOnTouch = 0;
            RefreshMe("", locked_LockButton);
            }
        return eKeyBehavior.DoNothing;
        }

    //--------------------------------
    public static eKeyBehavior m_ColorCell_1(object o)
        {
        // Cell color numbers 1 to 5 go through do_ColorCell_button and end up cast to eXmlColors
        // in do_CellColor.
        return do_ColorCell_button(o, 1);
        }
    public static eKeyBehavior m_ColorCell_2(object o)
        {
        return do_ColorCell_button(o, 2);
        }
    public static eKeyBehavior m_ColorCell_3(object o)
        {
        return do_ColorCell_button(o, 3);
        }
    public static eKeyBehavior m_ColorCell_4(object o)
        {
        return do_ColorCell_button(o, 4);
        }

    public static eKeyBehavior m_ColorCell_5(object o)
        {
        return do_ColorCell_button(o, 5);
        }

    public static eKeyBehavior m_ColorRow_1(object o)
        {
        // Row colors have no lock mode: the enum value is applied at once and menus close.
        do_RowColor(eXmlColors.eNode_BackColor_1);
        return eKeyBehavior.Menus_Off;
        }

    public static eKeyBehavior m_ColorRow_2(object o)
        {
        do_RowColor(eXmlColors.eNode_BackColor_2);
        return eKeyBehavior.Menus_Off;
        }

    public static eKeyBehavior m_ColorRow_3(object o)
        {
        do_RowColor(eXmlColors.eNode_BackColor_3);
        return eKeyBehavior.Menus_Off;
        }

    public static eKeyBehavior m_ColorRow_4(object o)
        {
        do_RowColor(eXmlColors.eNode_BackColor_4);
        return eKeyBehavior.Menus_Off;
        }

    public static eKeyBehavior m_ColorRow_5(object o)
        {
        do_RowColor(eXmlColors.eNode_BackColor_5);
        return eKeyBehavior.Menus_Off;
        }

    public static eKeyBehavior m_ColorClear(object o)
        {
        string msg = "ColorClear: ";
        // Queued with no target, so whatever selection the queued work uses is not checked here.
        addMyToDo(msg, APP.eToDo.eClearColors);

        DoAutoSave_Local(msg, null);
        return eKeyBehavior.Menus_Off;
        }

    //----------------------------------
    private static bool ___ColorFontLocked = false, ___ColorCellLocked = false;
    /// <summary>
    /// Zero means no color has been chosen in lock mode; a nonzero value is the color number from
    /// the last locked button press, for example 3 after the third font button.
    /// </summary>
    public static int ColorFontOnTouch = 0, ColorCellOnTouch = 0;
    public static bool ColorFontLocked
        {
        get { return ___ColorFontLocked; }
        // Turning the lock on changes only the flag. Turning it off also resets both remembered
        // buttons and both touch values, for font and cell alike.
        set {
            ___ColorFontLocked = value;
            if (!___ColorFontLocked)
                {
                locked_LockButton = null;
                locked_ColorButton = null;
                ColorFontOnTouch = 0;
                ColorCellOnTouch = 0;
                }
            }
        }
    public static bool ColorCellLocked
        {
        get { return ___ColorCellLocked; }
        set {
            ___ColorCellLocked = value;
            if (!___ColorCellLocked)
                {
                locked_LockButton = null;
                locked_ColorButton = null;
                ColorFontOnTouch = 0;
                ColorCellOnTouch = 0;
                }
            }
        }
    private static MyView_Stk ___locked_LockButton = null;
    public static MyView_Stk locked_LockButton
        {
        get { return ___locked_LockButton; }
        set {
            // When a different button replaces a non-null one, an eRefreshMB request is queued for
            // the previous button; assigning the same button again queues nothing.
            if (___locked_LockButton != null && ___locked_LockButton != value)
                {
                addMyToDo("button: ", eToDo.eRefreshMB, ___locked_LockButton);
                }
            ___locked_LockButton = value;
            }
        }

    private static MyView_Stk ___locked_ColorButton = null;
    public static MyView_Stk locked_ColorButton
        {
        get { return ___locked_ColorButton; }
        set {
            // Same replace rule as locked_LockButton: only a change away from a non-null button
            // queues eRefreshMB for the old one.
            if (___locked_ColorButton != null && ___locked_ColorButton != value)
                {
                addMyToDo("button: ", eToDo.eRefreshMB, ___locked_ColorButton);
                }
            ___locked_ColorButton = value;
            }
        }

    //----------------------------------
    public static bool Skip_DD_Clear = false;
    public static eKeyBehavior do_ColorFont_button(object o, int c)
        {
        // In lock mode the color is only recorded. For example, the third font button sets
        // ColorFontOnTouch to 3 and returns DoNothing, so menus stay open.
        if (ColorFontLocked)
            {
            locked_ColorButton = (o as MyForms.MyControl_Button).myVS;
            Skip_DD_Clear = true; // don't close drop down after button hit.

            ColorFontOnTouch = c;
            return eKeyBehavior.DoNothing;
            }
        else
            {
            // Assigning null through the setters queues a refresh for any button that was held,
            // then the color is applied at once.
            locked_LockButton = null;
            locked_ColorButton = null;
            ColorFontOnTouch = 0;
            do_FontColor(c);
            return eKeyBehavior.Menus_Off;
            }
        }

    public static eKeyBehavior do_ColorCell_button(object o, int c)
        {
        if (ColorCellLocked)
            {
            // Same as the font variant, but it records into ColorCellOnTouch and applies through
            // do_CellColor when unlocked.
            locked_ColorButton = (o as MyForms.MyControl_Button).myVS;
            Skip_DD_Clear = true; // don't close drop down after button hit.

            ColorCellOnTouch = c;
            return eKeyBehavior.DoNothing;
            }
        else
            {
            locked_LockButton = null;
            locked_ColorButton = null;
            ColorCellOnTouch = 0;
            do_CellColor(c);
            return eKeyBehavior.Menus_Off;
            }
        }

    //--------------------------------
    public static void do_FontColor(int font_color_num)
        {
        string msg = "ColorFont: ";
        MyDebug.DPrint(sprintf("{0} ", msg));
        // Only the color number is queued, with no target, so this method does not check the
        // selection.
        addMyToDo(msg, eToDo.eFontColor, font_color_num);

        DoAutoSave_Local(msg, null);
        }

    public static void do_ColorHighlight(MyBase cell)
        {
        // A null cell clears the clipboards and shows a message instead of queuing; msg reuses the
        // row prefix.
        string msg = "ColorRow: ";
        MyDebug.DPrint(sprintf("{0} ", msg));

        if (cell != null)
            {
            addMyToDo(msg, eToDo.eColorHighlight, cell);

            DoAutoSave_Local(msg, null);
            }
        else
            {
            Clr_AllClipBoards_xml(msg, true);
            MyForms.OpenMsgBox_OKBut(msg, "No Row selected");
            }
        }

    //--------------------------------
    public static eKeyBehavior m_doNothing(object o)
        {
        // Clears doLine and redraws the topmost page so the change shows at once.
        doLine = false;
        RefreshMe("", getTopmostMyPage());
        return eKeyBehavior.Menus_Off;
        }

    public static eKeyBehavior m_BracketTop(object o)
        {
        // Toggles the flag, then reads and clears Selected_ButtonHold_2 before refreshing. The
        // held button is redrawn after it is no longer held, and the page is redrawn after it.
        doBrackTop = !doBrackTop;
        MyView_Stk button = Selected_ButtonHold_2;
        Selected_ButtonHold_2 = null;
        RefreshMe("", button);
        RefreshMe("", getTopmostMyPage());
        return eKeyBehavior.Menus_Off;
        }

    public static eKeyBehavior m_BracketBot(object o)
        {
        // Same toggle, button release and refresh sequence as m_BracketTop, applied to doBrackBot.
        doBrackBot = !doBrackBot;
        MyView_Stk button = Selected_ButtonHold_2;
        Selected_ButtonHold_2 = null;
        RefreshMe("", button);
        RefreshMe("", getTopmostMyPage());
        return eKeyBehavior.Menus_Off;
        }

    public static eKeyBehavior m_LineBot(object o)
        {
        // Same sequence again, applied to doLineBot.
        doLineBot = !doLineBot;
        MyView_Stk button = Selected_ButtonHold_2;
        Selected_ButtonHold_2 = null;
        RefreshMe("", button);
        RefreshMe("", getTopmostMyPage());
        return eKeyBehavior.Menus_Off;
        }
        
        //--------------------------------
    }  // end APP class
} // end namespace FenvaTra
