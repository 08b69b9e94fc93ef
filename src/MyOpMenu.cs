/*
 * Builds the popup operator menu for a cell, a row or a selection. It reads DD__OpMenuReason and
 * the XML strings kept on APP, and returns early without building anything if they are unusable.
 * It then appends buttons to opMenu_RS_list through makeBut, makeBut_mid and makeBut_sm, so the
 * order of the calls is the order of the buttons. When the reason is selection_key, several blocks
 * are skipped or replaced by a shorter cursor, Do-It and Escape set. The finished list goes to
 * APP.DD__setOpMenu_List, and the copied flags on the source row or cells are then reset.
 */
using System.Collections.Generic;
using System.Linq;
using DebugStuff;
using System.Windows.Forms;

namespace FenvaTra {
public partial class MyOp : MyToolTip
{
    // Builds the operator/copy/paste popup menu for a selected cell, row or selection:
    // collects the buttons into opMenu_RS_list, then hands them to APP.DD__setOpMenu_List.
    public static void MakeOpMenu_cell_or_row(string indent, bool full = false) // full isn't used yet
    {
        // Only the cell_lt reason counts as cell mode. Every other reason, including
        // selection_key, takes the row/selection path below.
        bool OM_IsCell = (DD__OpMenuReason == eOMReason.cell_lt);
        bool OM_IsRow  = (DD__OpMenuReason == eOMReason.row    );
        // These are reset on every menu build, so a flag or digit setting left over from the
        // previous menu does not carry into this one.
        APP.InsertRowIntoComment = false;
        calcMode_DecDigits = kDef_DecimalDigits;

        // The suffix is only used to tag the debug output produced by this method and the helpers
        // it calls.
        indent += "Cell: ";

        string  cellXml_lt = APP.DD__CellXml_lt;     string  cellXml_rt = APP.DD__CellXml_rt;
        MyBase  cell_lt    = APP.DD__Cell_lt   ;     MyBase  cell_rt    = APP.DD__Cell_rt   ;

        string  rowXml    = APP.DD__RowXml   ;                                   
        string  role      = ML.mtext(" ", "");

        string xml = "";
        string  selXml    = APP.DD__SelXml   ; 
        if (OM_IsCell) {
            // Cell mode needs both the left and the right cell XML. If either is missing, the
            // method returns before any button is made, so APP.DD__setOpMenu_List is not called
            // and the copied flags are left as they were.
            if (!APP.isValid(cellXml_lt) || !APP.isValid(cellXml_rt)) 
                    { MyDebug.DPrint(Global.sprintf("{0} cell xml not set, don't open, likely clicked the label", indent)); return; } 
        } else 
        if (!OM_IsCell && !APP.isValid(rowXml) && !APP.isValid(selXml)) { MyDebug.DPrint(Global.sprintf("{0} row xml not set, don't open, likely clicked the label", indent)); return; }

        // Cell mode always uses the left cell XML. Otherwise the row XML wins over the selection
        // XML. For example, with both rowXml and selXml valid, xml is rowXml, yet multipleSel
        // below is still true because it checks selXml alone.
        if (OM_IsCell) {
            xml = cellXml_lt;
        } else {
                   if (APP.isValid(rowXml)) xml = rowXml;
            else
               if (APP.isValid(selXml)) xml = selXml;
            else
             { MyDebug.DPrint(Global.sprintf("{0} row xml not set, don't open, likely clicked the label", indent)); return; }
        }

        MyArrayList <MyRowStk> opMenu_RS_list = new MyArrayList <MyRowStk>();
        MyArrayList <MyRowStk> tt_InsertRows_list = new MyArrayList <MyRowStk>();
        List <MyRowStk> tempRowStk_list = new List <MyRowStk>();

        MyDebug.DPrint(Global.sprintf("{0} load add/sub/mult.... menu     cell: {1}", indent, APP.DD__Source.Cell?.namedPtr));
        MyDebug.DPrint(Global.sprintf("{0} load add/sub/mult.... menu    eqRow: {1}", indent, APP.DD__Source.EqRow?.namedPtr));

        // The flag is true only when DD__TT_OpMenu exists and has isTT_InsertRowIntoCmt set. The
        // null test keeps a menu with no tooltip object from failing here. The row XML is wrapped
        // by ML.my_eqrow before it is passed on.
        APP.setClipBoard_eqRow_xml(indent, APP.DD__TT_OpMenu != null && APP.DD__TT_OpMenu.isTT_InsertRowIntoCmt, ML.my_eqrow(rowXml));

        // This looks only at the selection XML, so a row click that also has a valid selection
        // still builds the selection variant of the first button.
        bool multipleSel = APP.isValid(selXml);
        MyRowStk rs; MyEqRow eqRow; MyBase mb; int index;

        // This picks the term the selection button points at. With exactly one selected group of
        // more than one term, the middle term is used: a count of 5 gives AtIndex(2), and a count
        // of 4 also gives AtIndex(2). In every other case the last term of the last group is used.
        // If DD__Source_SelList is null, mb stays null.
        if (multipleSel) {
            mb = null;
            if (APP.DD__Source_SelList != null) {
                if (APP.isValid(APP.DD__Source_SelList) && APP.DD__Source_SelList.Count == 1) {
                    index = APP.DD__Source_SelList.First().Count;
                    if (index > 1) mb = APP.DD__Source_SelList.First().AtIndex(index / 2);
                }
                if (mb == null) mb = APP.DD__Source_SelList.Last().Last();
            }
            // The selection button is built from xml, which can be the row XML when both row and
            // selection XML are valid. Its sourceMB is the term chosen above.
            rs = makeBut(                   indent, opMenu_RS_list, tempRowStk_list, xml,   eOp.Equation , null, eOp_range.first_row, eOp_nav.skip, "Selection modified to be pasted", mk_strs("Selected terms", "to be pasted", "", "", "", "", "", ""), onClk_eq    );
            (rs.myObject as OpMenuBut_Stuff).sourceMB = mb;
        }
        else { 
            // The non-selection path adds three source buttons in a fixed order: left side, right
            // side, full row. Each one records as its sourceMB the far-right cursor position of a
            // cell, and that position is null when the cell is null.
            rs = makeBut_mid(                   indent, opMenu_RS_list, tempRowStk_list, cellXml_lt,   eOp.Equation_lt , null, eOp_range.first_row, eOp_nav.skip, "From left cell, modified for paste", mk_strs("Left side of equation", "to be pasted if selected", "", "", "", "", "", ""), onClk_eq_cell_lt    );
            (rs.myObject as OpMenuBut_Stuff).sourceMB = cell_lt?.GetCursorFar(indent, eCursorLoc.Right, false);

            rs = makeBut_mid(                   indent, opMenu_RS_list, tempRowStk_list, cellXml_rt,   eOp.Equation_rt, null, eOp_range.addCol  , eOp_nav.skip, "From right cell, modified for paste", mk_strs("Right side of equation", "to be pasted if selected", "", "", "", "", "", ""), onClk_eq_cell_rt    );
            (rs.myObject as OpMenuBut_Stuff).sourceMB = cell_rt?.GetCursorFar(indent, eCursorLoc.Right, false);

            // The full-row button always uses rowXml, even in cell mode. Its sourceMB comes from
            // the right cell, not from the row.
            rs = makeBut(                       indent, opMenu_RS_list, tempRowStk_list, rowXml,          eOp.Equation_row,  null, eOp_range.next_row, eOp_nav.skip , "From row, modified for paste", mk_strs("Full row equation", "to be pasted if selected", "", "", "", "", "", ""), onClk_eq_row          );
            (rs.myObject as OpMenuBut_Stuff).sourceMB = cell_rt?.GetCursorFar(indent, eCursorLoc.Right, false);
        }

        // The calculation buttons are only added when the menu was not opened by the selection
        // key. They receive the right cell's far-right cursor, which is null if there is no right
        // cell.
        if (DD__OpMenuReason != eOMReason.selection_key) {
                                    tempRowStk_list            = new List <MyRowStk>();
            setupButtons_calc(indent, opMenu_RS_list, xml, cell_rt?.GetCursorFar(indent, eCursorLoc.Right, false));
        }

        if (MyForms.Form_Editor.isCompressedHeader) {
                                    tempRowStk_list            = new List <MyRowStk>();
        }

        // A fresh list object makes the minus and plus buttons share a list with each other and
        // with no earlier button.
        tempRowStk_list = new List <MyRowStk>();
                               makeBut_sm(indent, opMenu_RS_list, tempRowStk_list, xml, eOp.Sub,  Entity.Minus, eOp_range.next_row, eOp_nav.none, mk_strs("Insert Minus sign", "on Left side.", "", "", "", "", "", "") , onClk_oper, onArrow_oper);
                               makeBut_sm(indent, opMenu_RS_list, tempRowStk_list, xml, eOp.Add,  Entity.Plus,  eOp_range.addCol   , eOp_nav.none, mk_strs("Insert Plus sign",  "on Left side.", "", "", "", "", "", "") , onClk_oper, onArrow_oper);
        
        
                                tempRowStk_list = new List<MyRowStk>();
                      List<MyRowStk> rs2_list = new List<MyRowStk>();    // Group: parentheses, brackets, braces
        makeBut_sm(indent, opMenu_RS_list, rs2_list, xml, eOp.WithParens, Entity.AddParens      , eOp_range.addCol   , eOp_nav.first, mk_strs("Wrap selected terms or ", "sides with parentheses.", "", "", "", "", "", ""), onClk_oper, onArrow_oper);
        // Last() is the parentheses button that was just added, so the help text attaches to it.
        // Moving this line after another makeBut_sm call would attach the text to a different
        // button.
        opMenu_RS_list.Last().MyHelpString = "These modify the Equation(s) above    ";
                                    tempRowStk_list = new List <MyRowStk>();
                                                                makeBut_sm(indent, opMenu_RS_list, tempRowStk_list, xml, eOp.Frac_1_over,     Entity.Divide     , eOp_range.addCol     , eOp_nav.none           , mk_strs("Create a fraction with ", "one over the selected", "terms or side cell.", "", "", "", "", "")          , onClk_two_click, onArrow_oper);

        // Exactly one button is added here in either case: a blank bordered do-nothing button for
        // a selection, the identity-fraction button otherwise. This keeps the buttons that follow
        // at the same positions in opMenu_RS_list.
        if (multipleSel)
        {
                               makeBut_sm(indent, opMenu_RS_list, tempRowStk_list, xml, eOp.Empty_doNothing, Entity.Space        , eOp_range.addCol     , eOp_nav.none           , mk_strs("", "", "", "", "", "", "", "")                                 , onClk_doNothing, null, null).setBorderType(eBorderType.LeftRight, eBorderType.none, eBorderType.none, eBorderType.none); }
        else
        {
                               makeBut_sm(indent, opMenu_RS_list, tempRowStk_list, xml, eOp.Frac_ones     , Entity.FracOnes   , eOp_range.addCol     , eOp_nav.none           , mk_strs("Create an Identity fraction", "with Left and Right sides", "as numerator and denominator.", "Repeat Click to flip or turn off.", "", "", "", ""), onClk_two_click, onArrow_oper); }

                                    // Square root and square share rs3_list. The square button is
                                    // passed eOp_nav.last, the counterpart of the eOp_nav.first
                                    // given to the parentheses button.
                                    List <MyRowStk> rs3_list = new List <MyRowStk>();

        makeBut_sm(indent, opMenu_RS_list, rs3_list, xml, eOp.Sqrt      , Entity.Sqrt       , eOp_range.addCol     , eOp_nav.none           , mk_strs("Square Root the ", "selected equations.", "", "", "", "", "", ""), onClk_oper, onArrow_oper);
                               makeBut_sm(indent, opMenu_RS_list, rs3_list, xml, eOp.Square    , Entity.Squared    , eOp_range.addCol     , eOp_nav.last           , mk_strs("Square the", "selected equations.", "", "", "", "", "", ""), onClk_oper, onArrow_oper);


                                    tempRowStk_list = new List<MyRowStk>();
        makeBut_sm(indent, opMenu_RS_list, tempRowStk_list, xml, eOp.AddRight, Entity.Plus  , eOp_range.addCol     , eOp_nav.none, mk_strs("Insert Plus sign", "on Right side.", "", "", "", "", "", ""), onClk_oper, onArrow_oper);
                              makeBut_sm(indent, opMenu_RS_list, rs2_list, xml, eOp.WithBrackets, Entity.AddBrackets , eOp_range.next_row     , eOp_nav.none, mk_strs("Wrap selected terms or ", "sides with brackets.", "", "", "", "", "", ""), onClk_oper, onArrow_oper);
                              // This button alone among the wrap buttons passes a third handler,
                              // onEnter_oper, after the click and arrow handlers.
                              makeBut_sm(indent, opMenu_RS_list, rs2_list, xml, eOp.WithBraces  , Entity.AddBraces   , eOp_range.addCol     , eOp_nav.none, mk_strs("Wrap selected terms or ", "sides with braces.", "", "", "", "", "", ""), onClk_oper, onArrow_oper, onEnter_oper);

                                                                  makeBut_sm(indent, opMenu_RS_list, tempRowStk_list, xml, eOp.PlusMinus      , Entity.PlusMinus    , eOp_range.addCol     , eOp_nav.none, mk_strs("Insert Plus-Minus sign", "on the Left side.", "", "", "", "", "", ""), onClk_oper, onArrow_oper);
                                   tempRowStk_list                = new List <MyRowStk>();
                                                                  makeBut_sm(indent, opMenu_RS_list, tempRowStk_list, xml, eOp.Frac_overBox   , Entity.FracOver     , eOp_range.addCol     , eOp_nav.none, mk_strs("Create fraction with ", "selected terms or side", "as numerator and", "empty box as denomenator.", "", "", "", ""), onClk_two_click, onArrow_oper);
                                         makeBut_sm(indent, opMenu_RS_list, tempRowStk_list, xml, eOp.Paren_Minus,   Entity.ParenMinus   , eOp_range.addCol     , eOp_nav.none, mk_strs(""                                                             , ""                                       , ""                                      , ""                                                , "", "", "", ""), onClk_oper, null, null)                                           .setBorderType(eBorderType.LeftRight, eBorderType.none, eBorderType.none, eBorderType.none);
// Outside selection-key mode, two spacer buttons come first and then the copy-row button. That
// button is stored in rs_CopyRowButton, so in selection-key mode the field keeps whatever value it
// had before.
if (DD__OpMenuReason != eOMReason.selection_key) {
        {
                                         makeBut_sm(indent, opMenu_RS_list, null, "", eOp.Empty_doNothing, Entity.Space        , eOp_range.addCol     , eOp_nav.none, mk_strs(""                                                             , ""                                       , ""                                      , ""                                                , "", "", "", ""), onClk_doNothing);
                                         makeBut_sm(indent, opMenu_RS_list, null, "", eOp.Empty_doNothing, Entity.Space        , eOp_range.addCol     , eOp_nav.none, mk_strs(""                                                             , ""                                       , ""                                      , ""                                                , "", "", "", ""), onClk_doNothing)                                                  .setBorderType(eBorderType.Right, eBorderType.none, eBorderType.none, eBorderType.none); 
                                       rs_CopyRowButton  = makeBut_sm(indent, opMenu_RS_list, tempRowStk_list, "", eOp.CopyRow,        Entity.But_FileCopy, eOp_range.addCol     , eOp_nav.none, mk_strs("Copy the whole equation"                                     , "including colors and row Note, "       , "pasting as a full equation."           , ""                                                , "", "", "", ""), onClk_copyRow);
        }
} else{ /* if selection only we have a different menu  */   

                                   // In selection-key mode the menu gets cursor placement, Do-It
                                   // and Escape instead. Do-It passes onClk_DoIt both as its click
                                   // handler and as its third handler argument.
                                   makeBut_sm(indent, opMenu_RS_list, null, "", eOp.Cursor,        Entity.Cursor        , eOp_range.addCol     , eOp_nav.skip, mk_strs("Locate cursor via arrow keys."                               , "If set, the cursor can be placed "      , "and moved via arrow keys. "            , "Then touch the 'Do-It' key "                      , "or <Enter> to execute.", "", "", ""), onClk_oper_cursor);
                                   makeBut_sm(indent, opMenu_RS_list, null, "", eOp.DoIt,          Entity.Enter         , eOp_range.addCol     , eOp_nav.skip, mk_strs("Execute the paste at cursor."                                , ""                                       , ""                                      , ""                                                , "", "", "", ""), onClk_DoIt, null,onClk_DoIt);
                                   makeBut_sm(indent, opMenu_RS_list, tempRowStk_list, "", eOp.Escape,        Entity.But_Escape    , eOp_range.addCol     , eOp_nav.none, mk_strs(""                                                            , ""                                       , ""                                      , ""                                                , "", "", "", ""), onClk_Done);
        
} //selection_key


// Exactly one button starting at eOp_range.next_row is added here in both modes: the answer-colour
// button, or an empty do-nothing placeholder.
if (DD__OpMenuReason != eOMReason.selection_key) {
                                                                                           makeBut_sm    (indent, opMenu_RS_list, null, "", eOp.Empty_doNothing, Entity.CellColor_1   , eOp_range.next_row, eOp_nav.none, mk_strs("Color side or row ", "green as typically used"                                             , "to mark the Answer."                   , ""                                                , "", "", "", ""), onClk_colorAnswer);
} else {
                                                                                           makeBut_sm    (indent, opMenu_RS_list, null, "", eOp.Empty_doNothing, Entity.EmptySpace    , eOp_range.next_row, eOp_nav.none, mk_strs("Does Nothing"                                            , ""                                       , ""                                      , ""                                                , "", "", "", ""), onClk_doNothing, onArrow_oper);
}                              
                              makeBut_sm    (indent, opMenu_RS_list, null, "", eOp.Empty_doNothing, Entity.EmptySpace    , eOp_range.addCol  , eOp_nav.none, mk_strs("Does Nothing"                                                                , ""                                       , ""                                      , ""                                                , "", "", "", ""), onClk_doNothing, onArrow_oper);





                               // The six colour buttons share one new list and pass an empty XML
                               // string. Their click handlers act on the selected symbols, not on
                               // a source XML.
                               tempRowStk_list = new List <MyRowStk>();
                              makeBut_sm    (indent, opMenu_RS_list, tempRowStk_list, "", eOp.Highlight    , Entity.Color_Highlight	, eOp_range.addCol   , eOp_nav.none, mk_strs("Color selected symbols"                           , "as Highlighted."                        , ""                                      , ""                                                , "", "", "", ""), onClk_Selected_Highlight,   onArrow_oper               );
                              makeBut_sm    (indent, opMenu_RS_list, tempRowStk_list, "", eOp.ColorFont_1  , Entity.FontColor_1	, eOp_range.addCol   , eOp_nav.none, mk_strs("Color selected symbol's"                          , "font."                                  , ""                                      , ""                                                , "", "", "", ""), onClk_Selected_FontColor_1, onArrow_oper               );
                              makeBut_sm    (indent, opMenu_RS_list, tempRowStk_list, "", eOp.ColorFont_2  , Entity.FontColor_2	, eOp_range.addCol   , eOp_nav.none, mk_strs("Color selected symbol's"                          , "font."                                  , ""                                      , ""                                                , "", "", "", ""), onClk_Selected_FontColor_2, onArrow_oper               );
                              makeBut_sm    (indent, opMenu_RS_list, tempRowStk_list, "", eOp.ColorFont_3  , Entity.FontColor_3	, eOp_range.addCol   , eOp_nav.none, mk_strs("Color selected symbol's"                          , "font."                                  , ""                                      , ""                                                , "", "", "", ""), onClk_Selected_FontColor_3, onArrow_oper               );
                              makeBut_sm    (indent, opMenu_RS_list, tempRowStk_list, "", eOp.ColorFont_4  , Entity.FontColor_4	, eOp_range.addCol   , eOp_nav.none, mk_strs("Color selected symbol's"                          , "font."                                  , ""                                      , ""                                                , "", "", "", ""), onClk_Selected_FontColor_4, onArrow_oper               );
                              makeBut_sm    (indent, opMenu_RS_list, tempRowStk_list, "", eOp.ColorFont_def, Entity.FontColor_def	, eOp_range.addCol   , eOp_nav.none, mk_strs("Color selected symbol's"                          , "font."                                  , ""                                      , ""                                                , "", "", "", ""), onClk_Selected_FontColor_def, onArrow_oper);

// tempRowStk_list is passed by ref, so setupButtons_Insert can replace the list object that this
// variable refers to.
if (DD__OpMenuReason != eOMReason.selection_key) {
                                 tempRowStk_list = new List <MyRowStk>();
                                 setupButtons_Insert(           indent, opMenu_RS_list,       ref tempRowStk_list, false);
}

// This block uses the same condition as the one above it. The justify, cursor, replace, swap and
// Do-It buttons are therefore also left out in selection-key mode.
if (DD__OpMenuReason != eOMReason.selection_key) {
                                            makeBut_sm(         indent, opMenu_RS_list, null,         "", eOp.JustifyLeft                    , Entity.JustifyLeft  , eOp_range.next_row, eOp_nav.none, mk_strs("Left Justify"   			                            , "", "", "", "", "", "", "")          , onClk_Justify);
                                            makeBut_sm(         indent, opMenu_RS_list, null,         "", eOp.JustifyRight                   , Entity.JustifyRight , eOp_range.addCol  , eOp_nav.none, mk_strs("Right Justify"  			                        , "", "", "", "", "", "", "")          , onClk_Justify);
                                            makeBut_sm(         indent, opMenu_RS_list, null,         "", eOp.JustifyCenter                  , Entity.JustifyCenter, eOp_range.addCol  , eOp_nav.none, mk_strs("Center Justify" 			                    , "", "", "", "", "", "", "")          , onClk_Justify);
                                            makeBut_sm(         indent, opMenu_RS_list, null,         "", eOp.Cursor                               , Entity.Cursor       , eOp_range.addCol  , eOp_nav.skip, mk_strs("Locate cursor via arrow keys."       , "If set, the cursor can be placed "   , "and moved via arrow keys. "         , "Then touch the 'Do-It' key "      , "or <Enter> to execute.", "", "", ""), onClk_oper_cursor);
                                            makeBut_sm(         indent, opMenu_RS_list, tempRowStk_list,  "",        eOp.ReplaceSel                     , Entity.ReplaceSel,    eOp_range.addCol  , eOp_nav.none, mk_strs("After paste, replace/red-line selected ", "pasting as a full equation."       , ""                               , ""                                                , "", "", "", ""), onClk_replaceSel);
                                            // The help text puts APP.kCtrl into the shortcut
                                            // label, so the key name shown follows whatever that
                                            // property holds on the current platform.
                                            makeBut_sm(         indent, opMenu_RS_list, tempRowStk_list,  "",        eOp.ReplaceSelRedline              , Entity.ReplaceSel_RL,    eOp_range.addCol  , eOp_nav.none, mk_strs("On click, insert the terms"        , "or Result and red-line the"          , "original selection."            , $"[ {APP.kCtrl}-R ] also performs "                   , "the calculation and the redline replace.", "", "", ""), onClk_replaceSel);

                                // The label shows cmd-sh-s on Mac or iOS and ctrl-sf-s on every
                                // other platform.
                                string siss = "Swap Sides(cmd-sh-s) || Matrix Menu";
                                if (!APP.isMAC && !APP.isIOS) siss = "Swap Sides(ctrl-sf-s) || Matrix Menu";

                                            makeBut_sm(         indent, opMenu_RS_list, null,  "", eOp.SwapSides, Entity.Swap          , eOp_range.addCol, eOp_nav.none, mk_strs(siss,  "Swap sides of"        , "selected equation",    ""      , "", "", "", ""), onClk_SwapSides);
                                            makeBut_sm(         indent, opMenu_RS_list, null,         "", eOp.DoIt                           , Entity.Enter        , eOp_range.addCol  , eOp_nav.skip, mk_strs("Execute the paste at cursor."       , ""                                    , ""                               , ""                                                , "", "", "", ""), onClk_DoIt, null, onClk_DoIt);
} //selection_key
// Comment_2 and Comment_3 are added only for a non-selection-key menu on a device that is not a
// phone. Any other case gets Comment_4 alone. For example, a cell menu on a phone gets Comment_4.
if (DD__OpMenuReason != eOMReason.selection_key && !APP.isPhone) {
        makeBut(indent, opMenu_RS_list,                  null, "", eOp.Comment_2, null      , eOp_range.next_row, eOp_nav.skip, "", mk_strs("", "", "", "", "", "", "", ""), onClk_doNothing);
        makeBut(indent, opMenu_RS_list,                  null, "", eOp.Comment_3, null      , eOp_range.next_row, eOp_nav.skip, "", mk_strs("", "", "", "", "", "", "", ""), onClk_doNothing);
} else { /* if selection only we have a different menu  */
        makeBut(indent, opMenu_RS_list,                  null, "", eOp.Comment_4, null      , eOp_range.next_row, eOp_nav.skip, "", mk_strs("", "", "", "", "", "", "", ""), onClk_doNothing);
}

// The list is handed over only after every button has been appended. A button created after this
// call would not be in the list passed to APP.
APP.DD__setOpMenu_List(indent, opMenu_RS_list);
// The copied state of the source row is cleared recursively before the menu's own row or cell is
// marked.
eqRow = APP.DD__Source.EqRow; eqRow?.clrIsCopied_recur(indent, true);
// In cell mode the menu cell is cleared recursively and then set recursively. After that, the
// non-recursive clrIsCopied is called on the cell object itself. If OpMenu_MB is not a MyCell,
// every call is skipped through the null-conditional.
if (OM_IsCell) {       MyCell cell =  OpMenu_MB as MyCell; cell?.clrIsCopied_recur(indent, true); cell?.setIsCopied_recur(indent, true); cell?.clrIsCopied();
} else {               eqRow  = OpMenu_MB as MyEqRow ;
    // Each side cell is marked recursively and then has clrIsCopied called on it. A missing row or
    // side cell skips its calls through the null-conditional chain.
    eqRow?.LeftCell?.setIsCopied_recur(indent, true); eqRow?.LeftCell?.clrIsCopied();
    eqRow?.RightCell?.setIsCopied_recur(indent, true);eqRow?.RightCell?.clrIsCopied();
}

        }
}

}
