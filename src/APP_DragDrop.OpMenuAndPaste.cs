/*
 * Manages which on-screen keyboard is current and where it sits, and drives the operation-menu
 * (OpMenu) side of drag and drop. DD__OpMenu_setReason turns the touched element, a page selection
 * or supplied XML into the shared DD__ XML holders and sets MyOp.DD__OpMenuReason. DD__OpMenu_Open
 * then switches on that reason to build the matching menu and pre-click its default buttons.
 * DD__DoPaste pastes at the drag target and can delete or red-line the recorded source selection.
 * These methods share state through static DD__ fields, DD__TT_OpMenu, OpMenu_List,
 * CurrentKeyboard and MyKeyboard.CurKybrd_Index. Because Open reads the reason that setReason
 * writes, setReason must run first, except for the matrix and startup reasons, which setReason
 * never sets.
 */
using System;
using System.Linq;
using DebugStuff;
using System.Windows.Forms;
using TMA_Cloud;

namespace FenvaTra
{
    public static partial class APP
    {
        /// <summary>
        /// Backing field for CurrentKeyboard, null until Keyboard_On sets it; writing through the
        /// property rather than this field keeps every change logged with its caller.
        /// </summary>
        private static MyKeyboard ___CurrentKeyboard = null;

        public static MyKeyboard CurrentKeyboard
        {
            get
            {
                return ___CurrentKeyboard;
            }

            set
            {
                // Only the setter logs, and it logs the caller and the new value before storing
                // it; reads are not logged.
                MyDebug.DPrint_whereFrom($"setting CurrentKeyboard: {Dynamics.NamedPtr(value)}  ");
                ___CurrentKeyboard = value;
            }
        }

        #region ====== DD     ================   Drag Drop stuff  ====================

        /// <summary>
        /// Top-left point for keyboard `which`: it is centred on a point one third of the way
        /// across the main window, and its bottom sits at the main window height minus
        /// TopLeft_EditorWindow.Y. For example, width 1200, height 900, editor Y 100, keyboard 400
        /// wide and 250 high gives x = 400 - 200 = 200 and y = 800 - 250 = 550.
        /// </summary>
        public static MyPoint Get_Kybrd_Top(string indent, int which)
        {
            MyPoint retVal = new MyPoint();
            int xxx = MyMainWindow.MyWidth;
            int yyy = MyMainWindow.MyHeight - TopLeft_EditorWindow.Y;

            if (isInRange(which, MyKeyboard.List_Kybrds))
            {
                retVal = new MyPoint(
                    (xxx / 3) - (MyKeyboard.List_Kybrds[which].mySize_RO.Width / 2),
                    yyy - MyKeyboard.List_Kybrds[which].myHeight);
                MyDebug.DPrint($"{indent}which: {which}        _myMainWindow  {xxx}:{yyy}       Kybrd top: {retVal.ToString()}");
                MyDebug.DPrint($"{indent}which: {which}        {MyKeyboard.List_Kybrds[which].mySize_RO.ToString()}");
            }
            return retVal;
        }

        /// <summary>
        /// This sets and makes visible the given keyboard at the bottom of the main application where the 
        /// user can easily see it.
        /// </summary>
        /// <param name="which"> int which keyboard is to be turned on</param>
        public static int Keyboard_On(
            int which = 0, bool from_back = false)
        {
            // With no keyboards loaded, -1 is returned before any state, menu or debug flag is
            // touched.
            if (MyKeyboard.List_Kybrds == null || MyKeyboard.List_Kybrds.Count == 0) return -1;
            bool DD__Debug = true;
            string indent = MyDebug.GetIndent("Keyboard_On");
            bool x_Debug_ShowSetSize = ___Debug_ShowSetSize_h;
            bool x_Debug_ShowLoc = ___Debug_ShowLoc_x;
            // Out-of-range indexes wrap around, so callers can step forward or back through the
            // list. With 4 keyboards, which = 4 becomes 0 and which = -1 becomes 3.
            if (which >= MyKeyboard.List_Kybrds.Count)
            {
                which = 0;
            }
            else if (which < 0)
            {
                which = MyKeyboard.List_Kybrds.Count - 1;
            }
            // An open OpMenu is closed before a keyboard appears. Drag state is then cleared,
            // touch-up ignoring is turned off, all menus go off and the topmost page is refreshed.
            if (DD__TT_OpMenu != null)
            {
                DD__TT_OpMenu.DoClose(indent);
                DD__Clear(indent);
                DD__setIgnoreTouchUp(indent, false);
                AllMenus_Off(indent);
                RefreshMe(indent, getTopmostMyPage(), false);
            }

            MyDebug.DPrint_whereFrom($"{indent}which: {which}");
            if (which != -1)
            {
                // The keyboard currently showing is turned off before the new one is placed.
                Keyboard_Off(indent);
                if (which < 0 || which >= MyKeyboard.List_Kybrds.Count)
                {
                    if (DD__Debug)
                    {
                        MyDebug.DPrint($"{indent}invalid which: {which}");
                    }
                }
                else
                {
                    // A keyboard whose List_Im_On is set is removed first, and only then
                    // repositioned with setMyLoc.
                    if (MyKeyboard.List_Kybrds[which].List_Im_On != null)
                    {
                        MyKeyboard.List_Kybrds[which].RemoveMe(indent);
                    }
                    MyKeyboard.List_Kybrds[which].setMyLoc(indent);

                    CurrentKeyboard = MyKeyboard.List_Kybrds[which];
                    // When from_back is true, PreviousKeyboard_idx keeps its earlier value; only
                    // other switches record the new index there.
                    if (!from_back)
                    {
                        MyKey.PreviousKeyboard_idx = which;
                    }
                    MyForms.getTopInstance(indent).SetKeyboard(indent, true);
                    if (DD__Debug)
                    {
                        MyDebug.DPrint($"{indent}keyboard: {Dynamics.NamedPtr_rect(MyKeyboard.List_Kybrds[which])}");
                    }
                }
                // CurKybrd_Index is read by DD__OpMenu_Open to remember which keyboard to bring
                // back after the menu.
                MyKeyboard.CurKybrd_Index = which;
            }
            ___Debug_ShowSetSize_h = x_Debug_ShowSetSize;
            ___Debug_ShowLoc_x = x_Debug_ShowLoc;
            // Returns the wrapped index actually used, or -1 from the early exit.
            return which;
        }

        /// <summary>
        /// Works out why the OpMenu opens and what it carries, returning true when a source was set
        /// up. The checks run in priority order: supplied xml_str (keyboard selection), then page
        /// selections, then a matrix cell. After that, the XML branch wins, followed by multi-row,
        /// row note, equation row, comment and drawing. So a row note inside an equation row yields
        /// the notes reason, not a row.
        /// </summary>
        public static bool DD__OpMenu_setReason(string indent, MyBase origMB_Touched, MyPage page, MyPoint rel_pt, string xml_str = "")
        {
            bool dd__Debug = DD__Debug;
            bool retVal = false;
            // A null page returns false before any drag state is reset.
            if (page == null)
            {
                return retVal;
            }
            if (dd__Debug) MyDebug.DPrint_whereFrom(indent + "get new copy to paste");
            // Resets the previous menu state: the target is cleared, the menu list is reset, any
            // old dialog is closed, and each XML holder that holds something is re-set. The reason
            // goes back to none until a branch below picks one.
            DD__clrTarget(indent);
            DD__setOpMenu_List(indent);
            if (DD__OpMenu_Diag != null)
            {
                Dialog_Off("OpMenu_Clear", DD__OpMenu_Diag);
            }
            DD__OpMenu_Diag = null;
            if (isValid(DD__SelXml))
            {
                DD__setSelXml(indent);
            }
            if (isValid(DD__RowXml))
            {
                DD__setRowXml(indent);
                DD__setRow(indent);
            }
            if (isValid(DD__CmtXml))
            {
                DD__setCmtXml(indent);
            }
            MyOp.DD__setOpMenuReason(indent, MyOp.eOMReason.none);

            // For keyboard selection, the XML is cleaned of colours, row notes and my_cell
            // wrappers, then appended to DD__PrevSelXml so that repeated selections accumulate.
            // For example, a previous value "<a/>" plus "<b/>" sets the selection to
            // mrow_wrapper("<a/><b/>") and the previous value to "<a/><b/>".
            if (isValid(xml_str))
            {
                TurnCurrentCursorOff(indent);
                MyView_Stk.ClrActivePanning(indent);
                xml_str = MyAttrs.stripColors(xml_str, false);
                xml_str = ML.RemoveElement(indent, xml_str, "my_row_note");
                xml_str = CloudML.StripElementOuter(indent, xml_str, "my_cell");
                if (dd__Debug) MyDebug.DPrint($"{indent}APP.DD__setSelXml: {xml_str}");
                DD__setSelXml(indent, ML.mrow_wrapper(DD__PrevSelXml + xml_str));
                MyOp.DD__setOpMenuReason(indent, MyOp.eOMReason.selection_key);
                DD__setPrevSelXml(indent, DD__PrevSelXml + xml_str);
                DD__Source.setAll(indent);
                setSelected_Cell(indent, null);
                return true;
            }

            // All page selections must lie in valid cells. Otherwise they are cleared, the user is
            // told to use the copy/paste keys instead, and false is returned.
            if (DD__haveSelections(indent, out MyLinkedList<MyLinkedList<MyBase>> SelList, page))
            {
                if (!DD__isSelectionInValidCell(indent, SelList))
                {
                    ClearSelections(indent);
                    SendMsgBox_OK(indent, "Selection Context Menu is only valid in Equations.",
                        $"Use {kCtrl}-C / {kCtrl}-V to copy and paste text.");
                    return false;
                }
                DD__setSource_SelList(indent, SelList);
                DumpLists(indent, SelList);
                xml_str = getXmlForSelection(indent, SelList);
                // The first element of the first selection list stands in as the touched element
                // for the cell and container checks below.
                origMB_Touched = SelList.First().First();

            }
            else
            {
                // With no selection, the source list is set to null so that DD__DoPaste will not
                // delete or red-line an earlier selection.
                DD__setSource_SelList(indent, null);
            }

            if (origMB_Touched == null)
            {
                return false;
            }
            if (dd__Debug) MyDebug.DPrint($"{indent}Here  Orig_MyBase '{origMB_Touched?.namedPtr}'");
            bool leftCell = false;
            bool rightCell = false;
            bool balanceCell = false;
            bool MatrixCell = false;
            bool EqLabel = false;
            // The side flags are read only for cells outside a matrix, so a matrix cell never
            // counts as left, right or balance.
            if (origMB_Touched.Get_myCell(false) != null)
            {
                MatrixCell = origMB_Touched.Get_MatrixCell(false) != null;
                if (!MatrixCell)
                {
                    leftCell = origMB_Touched.Get_myCell(false).isLeftCell;
                    rightCell = origMB_Touched.Get_myCell(false).isRightCell;
                    balanceCell = origMB_Touched.Get_myCell(false).isBalanceCell;
                }
            }
            // Each container lookup may return null; the branches below pick the first non-null
            // one in their order.
            MyRowNote myRowNote = origMB_Touched.Get_myRowNote(false);
            MyDrawing drawing = origMB_Touched.Get_myDrawing(false);
            MyEqRow EqRow = origMB_Touched.Get_myEqRow(false);
            MyEqLabel Label = origMB_Touched.Get_myEqLabel(false);
            MyEqRowCmt Comment = origMB_Touched.Get_myEqRowCmt(false);
            MatrixCell MatrixCell_t = origMB_Touched.Get_MatrixCell(false);
            EqLabel = Label != null;
            // For a matrix cell, its own XML replaces any selection XML, with its outer
            // matrix_cell element renamed to mrow_wrapper, and the whole cell is marked selected
            // recursively.
            if (MatrixCell)
            {
                xml_str = MatrixCell_t.getXml(indent);
                xml_str = ML.ReplaceElementOuter(indent, xml_str, "matrix_cell", "mrow_wrapper");
                MatrixCell_t.DoSetSelected_Recur(indent, MyBase.eSelectType.selected, false);
            }
            if (!isValid(xml_str) && page == null && origMB_Touched == null && dd__Debug)
            {   /// MyBase may not be set on MatrixEditor
                MyDebug.DPrint_eyeCatcher($"{indent}origMB_Touched is null");
            }

            // copiedCell is chosen from the row's left or right cell, or the matrix cell, but it
            // is removed only in the XML branch when the element lies inside a drawing.
            MyCell copiedCell = null; /// copied so we can remove it
            if (EqRow != null)
            {
                if (leftCell)
                {
                    copiedCell = EqRow.LeftCell;
                }
                else if (rightCell)
                {
                    copiedCell = EqRow.RightCell;
                }
                else if (MatrixCell)
                {
                    copiedCell = origMB_Touched.Get_myCell(false);
                }
            }

            // Selection or matrix XML takes the same cleanup as the keyboard path without
            // accumulating. The reason becomes selection, the touched element is recorded as the
            // source, and getRowAndCells writes into a throwaway side_t string.
            if (isValid(xml_str))
            {
                TurnCurrentCursorOff(indent);
                MyView_Stk.ClrActivePanning(indent);
                xml_str = MyAttrs.stripColors(xml_str, false);
                xml_str = ML.RemoveElement(indent, xml_str, "my_row_note");
                xml_str = CloudML.StripElementOuter(indent, xml_str, "my_cell");

                if (dd__Debug) MyDebug.DPrint($"{indent}APP.DD__setSelXml: {xml_str}");
                DD__setSelXml(indent, xml_str);
                MyOp.DD__setOpMenuReason(indent, MyOp.eOMReason.selection);
                DD__Source.setAll(indent, origMB_Touched);
                setSelected_Cell(indent, null);
                string side_t = "";
                getRowAndCells(indent, EqRow, ref side_t, leftCell, rightCell, balanceCell, EqLabel);

                // Inside a drawing, the drawing becomes the selection and the copied cell is
                // removed, since the content is being moved.
                if (drawing != null)
                {
                    UnSelectForm(indent);
                    setSelected_Drawing(indent, drawing);
                    if (dd__Debug) MyDebug.DPrint($"{indent}remove the thing copied as we're moving it: {copiedCell?.namedPtr}");
                    copiedCell?.RemoveMe(indent);
                }
                retVal = true;
            }
            else if (isValid(Selected_Row_List, 1))
            {
                if (dd__Debug) MyDebug.DPrint($"{indent}Set source for OpMenu from multi-rows ");
                MyForEach<MyBase> oRow = new MyForEach<MyBase>(Selected_Row_List.ToArray());
                while (oRow.inRange)
                {

                    MyBase mbb = oRow.current;
                    string temp_xml_t = MyAttrs.stripColors(ML.getXml_InnerXml(indent, mbb), false);
                    temp_xml_t = ML.RemoveElement(indent, temp_xml_t, "my_row_note");
                    xml_str += ML.obj(temp_xml_t);
                    retVal = true;
                    oRow.next();
                }
                MyForms.Form_Editor.CopySelOrCellOrCmt(indent, true);
            }
            else if (myRowNote != null)
            {
                if (dd__Debug) MyDebug.DPrint($"{indent}Set for OpMenu notes: ");
                setSelected_EqRow(indent, Selected_EqRow, kNotShifted);
                MyOp.DD__setOpMenuReason(indent, MyOp.eOMReason.notes);
                retVal = true;
            }
            else if (EqRow != null)
            {
                getRowAndCells(indent, EqRow, ref xml_str, leftCell, rightCell, balanceCell, EqLabel);
                retVal = true;
            }
            else if (Comment != null)
            {
                if (dd__Debug) MyDebug.DPrint($"{indent}Set source for OpMenu from rowCmt: {Comment.namedPtr}");
                DD__setCmtXml(indent, MyAttrs.stripColors(ML.getXml_InnerXml(indent, Comment.Comment), false));
                DD__Source.setAll(indent, Comment);
                setSelected_EqRowCmt(indent, null, kNotShifted);
                MyOp.DD__setOpMenuReason(indent, MyOp.eOMReason.comment);
                retVal = true;
            }
            else if (drawing != null)
            {
                if (dd__Debug) MyDebug.DPrint($"{indent}selected drawing object: {drawing.namedPtr}");
                setSelected_Drawing(indent, drawing);
                if (origMB_Touched is MyDrawnShape)
                {
                    drawing.Selected_DrawnShapes__Add(indent, origMB_Touched as MyDrawnShape);
                }
                MyOp.DD__setOpMenuReason(indent, MyOp.eOMReason.drawing);
                DD__setSavedRelativePt(indent, rel_pt);
                retVal = true;
            }
            // False when the touched element matched none of the branches.
            return retVal;
        }

        /// <summary>
        /// Builds and shows the OpMenu for the current MyOp.DD__OpMenuReason, then presses the
        /// default buttons for that reason. It returns true only after buildOpMenu succeeds.
        /// </summary>
        public static bool DD__OpMenu_Open(
            string indent, MyBase source_row, bool fromRightClk = false, bool reopening = false)
        {
            bool retVal = false;

            if (DD__Debug) MyDebug.DPrint_whereFrom($"{indent}here   fromRightClk: {fromRightClk}       source_row: '{source_row?.namedPtr}'");
            // The clipboard staging strings and selection rectangle are emptied first, so every
            // exit path, including the early returns, leaves them cleared.
            setClipBoard_eqRow_xml(indent, false, "");
            setClipBoard_Cmt_xml(indent, false, "", "");
            set_ClipBoard_multiRow_xml(indent, "");
            ClipBoard_Drawing_xml = "";
            clrSelRect_TopBottom(indent);

            // In the special edit mode the editor escape runs instead and no menu opens.
            if (doSpecialEditMode_exceptCBs_and_Shifted)
            {
                MyDebug.DPrint($"{indent} doing APP.doSpecialEditMode_exceptCBs, skip this");
                MyForms.Form_Editor.Editor_DoEsc(indent, false);
                return false;
            }

            MyPage page = source_row?.Get_myPage(false);

            // A page is required unless the reason is matrix, startup or selection_key; only those
            // can open with a null or page-less source_row.
            if (page == null && MyOp.DD__OpMenuReason != MyOp.eOMReason.matrix &&
                MyOp.DD__OpMenuReason != MyOp.eOMReason.startup && 
                MyOp.DD__OpMenuReason != MyOp.eOMReason.selection_key )
            {
                MyDebug.DPrint($"{indent} page is null");
                return false;
            }
            try
            {
                string fromtext = "";
                string fromtext2 = "";
                if (fromRightClk) fromtext = "from Right-Clk ";
                // A right-click without a multi-row selection selects the clicked drawing,
                // equation row or comment unshifted, so the menu acts on what was clicked.
                if (fromRightClk && !isValid(Selected_Row_List, 1))
                {
                    if (source_row is MyDrawing)
                    {
                        setSelected_Drawing(indent, source_row as MyDrawing, shifted: false);
                    }
                    if (source_row is MyEqRow)
                    {
                        setSelected_EqRow(indent, source_row as MyEqRow, kNotShifted);
                    }
                    if (source_row is MyEqRowCmt)
                    {
                        setSelected_EqRowCmt(indent, source_row as MyEqRowCmt, kNotShifted);
                    }
                }
                bool matrixStartup = false;
                // Each reason builds its own menu contents and sets a label for the touch
                // annotation; the full row and cell reasons share the cell/row label and build
                // call.
                switch (MyOp.DD__OpMenuReason)
                {
                    case MyOp.eOMReason.cell_lt:
                    case MyOp.eOMReason.cell_rt:
                    case MyOp.eOMReason.row:
                    case MyOp.eOMReason.selection:
                    case MyOp.eOMReason.selection_key:
                        fromtext2 = "Cell/Row ";
                        MyOp.MakeOpMenu_cell_or_row(indent, full: false);
                        break;

                    case MyOp.eOMReason.cell_lt_full:
                    case MyOp.eOMReason.cell_rt_full:
                    case MyOp.eOMReason.row_full:
                        fromtext2 = "Cell/Row ";
                        MyOp.MakeOpMenu_cell_or_row(indent, full: false);
                        break;

                    case MyOp.eOMReason.comment:
                        fromtext2 = "Comment ";
                        MyOp.MakeOpMenu_comment(indent);
                        break;

                    // Notes turn the keyboard off before their menu is built.
                    case MyOp.eOMReason.notes:
                        fromtext2 = "Note ";
                        Keyboard_Off(indent);
                        MyOp.MakeOpMenu_notes(indent);
                        break;

                    case MyOp.eOMReason.drawing:
                        fromtext2 = "Drawing ";
                        MyOp.MakeOpMenu_drawing(indent);
                        break;

                    case MyOp.eOMReason.matrix:
                        fromtext2 = "Matrix ";
                        MyOp.MakeOpMenu_matrix(indent);
                        break;

                    case MyOp.eOMReason.startup:
                        matrixStartup = true;
                        fromtext2 = "Startup ";
                        MyOp.MakeOpMenu_StartUp(indent);
                        break;

                    // A reason of none, or an unlisted one, returns false before anything is built
                    // or annotated.
                    case MyOp.eOMReason.none:
                    default:
                        if (DD__Debug) MyDebug.DPrint_eyeCatcher($"{indent}should never get here: {MyOp.DD__OpMenuReason}");
                        return false;
                }
                // The annotation combines the two labels, for example "Open OpMenu for Drawing
                // from Right-Clk ".
                if (isValid(fromtext2)) touchAnnotate_Add(indent, "Open OpMenu for " + fromtext2 + fromtext);
                MyRowStk rs_t = null;
                // Without OpMenu_List no menu is built and retVal stays false.
                if (OpMenu_List != null)
                {
                    if (DD__Debug) MyDebug.DPrint($"{indent}APP.Drag_BaseToDrag {OpMenu_List.Count}");

                    if (!buildOpMenu(indent, fromRightClk, reopening, source_row?.Get_myPage(false), matrixStartup, DD__Debug)) return false;

                    retVal = true;
                    // After building, the button rows for the reason are clicked as if by the
                    // user. getRowStk_for finds each row by its operation. A comment also makes
                    // its row current, and a matrix clicks brackets, RxC, left and right, with RxC
                    // set up as the current touch-up button.
                    switch (MyOp.DD__OpMenuReason)
                    {
                        case MyOp.eOMReason.row:
                            rs_t = DD__TT_OpMenu.getRowStk_for(indent, MyOp.eOp.Equation_row);
                            MyOp.onClk_eq_row(indent, rs_t, DD__TT_OpMenu);
                            break;
                        case MyOp.eOMReason.cell_lt:
                            rs_t = DD__TT_OpMenu.getRowStk_for(indent, MyOp.eOp.Equation_lt);
                            MyOp.onClk_eq_cell_lt(indent, rs_t, DD__TT_OpMenu);
                            break;
                        case MyOp.eOMReason.cell_rt:
                            rs_t = DD__TT_OpMenu.getRowStk_for(indent, MyOp.eOp.Equation_rt);
                            MyOp.onClk_eq_cell_rt(indent, rs_t, DD__TT_OpMenu, false);
                            break;
                        case MyOp.eOMReason.comment:
                            rs_t = DD__TT_OpMenu.getRowStk_for(indent, MyOp.eOp.Comment);
                            MyOp.onClk_comment(indent, rs_t, DD__TT_OpMenu);
                            DD__TT_OpMenu.setCurrentRS(indent, rs_t);
                            break;
                        case MyOp.eOMReason.selection:
                            rs_t = DD__TT_OpMenu.getRowStk_for(indent, MyOp.eOp.Insert);
                            MyOp.onClk_oper(indent, rs_t, DD__TT_OpMenu);
                            rs_t = DD__TT_OpMenu.getRowStk_for(indent, MyOp.eOp.Equation);
                            MyOp.onClk_eq(indent, rs_t, DD__TT_OpMenu);
                            break;
                        case MyOp.eOMReason.selection_key:
                            rs_t = DD__TT_OpMenu.getRowStk_for(indent, MyOp.eOp.Equation);
                            MyOp.onClk_eq(indent, rs_t, DD__TT_OpMenu);
                            break;
                        case MyOp.eOMReason.matrix:
                            {
                                rs_t = DD__TT_OpMenu.getRowStk_for(indent, MyOp.eOp.Matrix_Brackets);
                                MyOp.onClk_oper(indent, rs_t, DD__TT_OpMenu);
                                rs_t = DD__TT_OpMenu.getRowStk_for(indent, MyOp.eOp.Matrix_RxC);
                                MyOp.onClk_oper(indent, rs_t, DD__TT_OpMenu);
                                DD__TT_OpMenu.setup_CurrentButton(indent, rs_t, MyOp.eTouchType.touchUp);
                                rs_t = DD__TT_OpMenu.getRowStk_for(indent, MyOp.eOp.Matrix_Left);
                                MyOp.onClk_oper(indent, rs_t, DD__TT_OpMenu);
                                rs_t = DD__TT_OpMenu.getRowStk_for(indent, MyOp.eOp.Matrix_Right);
                                MyOp.onClk_oper(indent, rs_t, DD__TT_OpMenu);
                            }
                            break;
                    }
                }
                else
                {
                    if (DD__Debug) MyDebug.DPrint($"{indent}APP.Drag_BaseToDrag is null");
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed, and the method returns whatever retVal held
                // when the exception was thrown.
                Global.DumpException_no_Assert(ex, "");
            }
            if (retVal)
            {
                // When a keyboard is showing and a dialog exists, its index is stored on the
                // dialog as KeyboardToPop, and only then is the keyboard turned off.
                if (DD__OpMenu_Diag != null && MyKeyboard.CurKybrd_Index != -1)
                {
                    DD__OpMenu_Diag.KeyboardToPop = MyKeyboard.CurKybrd_Index;
                    Keyboard_Off(indent);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Pastes at the current drag target through Paste_At, which supplies pasted_textBox. When
        /// deleting or red-lining, it then handles every element of the recorded source selection.
        /// It returns true on every path.
        /// </summary>
        private static bool DD__DoPaste(
            string indent, bool fromPasteMenu, bool deleteSource, bool redLineSource, out bool pasted_textBox, bool shifted, bool ctrlDown)
        {
            // Must run on the main thread, not from an event handler.
            MyDebug.DoAssert(InMainThread, "Only do this from sync'd thread. Not from an Event");
            if (DD__Debug) MyDebug.DPrint($"{indent}pasting into '{DD__Target_Type.ToString()}'      deleteSource {deleteSource}   redLineSource {redLineSource}");
            Paste_At(indent, fromPasteMenu, deleteSource, redLineSource, out pasted_textBox, shifted, ctrlDown);

            // The source is handled only when delete or red-line was requested and
            // DD__OpMenu_setReason recorded a source selection list.
            if ((deleteSource || redLineSource) && isValid(DD__Source_SelList))
            {
                DD__TT_OpMenu?.setSeq_Replaced(indent, true);
                if (DD__Debug) MyDebug.DPrint($"{indent}Delete or Redline the Selection source ");
                DumpLists(indent, DD__Source_SelList);
                // Walks each selection list, and each element within it, through MyForEach over
                // arrays taken from the lists.
                MyForEach<MyLinkedList<MyBase>> SrcList = new MyForEach<MyLinkedList<MyBase>>(DD__Source_SelList.ToArray());
                while (SrcList.inRange)
                {
                    MyForEach<MyBase> oRow = new MyForEach<MyBase>(SrcList.current.ToArray());
                    while (oRow.inRange)
                    {
                        // deleteSource takes precedence: with both flags set, elements are removed
                        // rather than marked deleted.
                        if (deleteSource)
                        {
                            MyDebug.DPrint($"{indent}       Remove[{SrcList.currentIdx}]: {oRow.current.namedPtr}");
                            oRow.current.RemoveMe(indent);
                        }
                        else
                        {
                            if (DD__Debug) MyDebug.DPrint($"{indent}       RedLine[{SrcList.currentIdx}]: {oRow.current.namedPtr}");
                            oRow.current.setIsDeleted();
                        }
                        oRow.next();
                    }
                    SrcList.next();
                }
                // After the source changes, the zoom window is updated, the source row is re-laid
                // out and queued for redraw, and the drag state is cleared.
                MyForms.Form_Editor.zoomDiagWin_Current(indent, false);
                DD__Source.theRow?.Get_myView_Stk(false).CalcSizeLayout(indent);
                addToDo_RedrawRow(indent, DD__Source.theRow);
                DD__Clear(indent);
            }
            // The top-level view stack is re-laid out, a refresh is queued and a local autosave
            // runs on every paste, whether or not the source was touched.
            TopLevel_VS?.Get_myView_Stk(false)?.CalcSizeLayout(indent);
            addMyToDo(indent, APP.eToDo.eRefreshMB, TopLevel_VS?.Get_myView_Stk(false));
            MyDebug.DPrint($"{indent} APP.getTopmostPageDiag() { getTopmostPageDiag()?.namedPtr }");
            DoAutoSave_Local(indent, null);
            return true;
        }
        #endregion
    }
}
