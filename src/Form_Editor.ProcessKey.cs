using DebugStuff;
using TMA_Cloud;



using static DebugStuff.Global;
using static DebugStuff.MyDebug;
using static FenvaTra.APP;




namespace FenvaTra
{
public partial class MyForms
{
public partial class Form_Editor : MyFormType
{

	// process the MyToDo item for a Form_Editor
	public override bool ProcessKey( string indent, APP.MyToDo td ){
		// Set to true and never changed, so the combine, distributive, cleanup and remove-parens
		// cases always print their target cell and pass true as the debug flag to their MyBase.Do*
		// helper.
		bool doDebug = true;

		// handle toDos that manipulate the form
		switch( td._myToDo ){
		  // First gate: these actions switch the current cursor off before any permission check or
		  // dispatch runs. This switch has no early return, so a kind listed here goes on through
		  // the later gates and the main dispatch.
		  case APP.eToDo.eRemoveRedLine:
		  case APP.eToDo.eMatrixMenu:
		  case APP.eToDo.ePasteNote:
		  case APP.eToDo.eDupRow:
		  case APP.eToDo.eReplRedLine:
		  case APP.eToDo.eDupSide:
		  case APP.eToDo.eCopyCell2Clipboard:
		  case APP.eToDo.eCopyRow2Clipboard:
		  case APP.eToDo.eCopySelection:
		  case APP.eToDo.ePasteRow_before:
		  case APP.eToDo.ePasteRow_after:
		  case APP.eToDo.eInsert_RowAbove:
		  case APP.eToDo.eInsert_Row:
		  case APP.eToDo.eInsert_Drawing:
		  case APP.eToDo.eInsert_Page:
		  case APP.eToDo.eDelete_Row:
		  case APP.eToDo.eDelete_Images:
		  case APP.eToDo.eDelete_Page:
		  case APP.eToDo.eDBA_UndeleteFiles:
		  case APP.eToDo.eDBA_GetUsers:
		  case APP.eToDo.eDBA_GetUserFiles:
		  case APP.eToDo.eDBA_GetUsersOrgs:
		  case APP.eToDo.eDrawing_Line:
		  case APP.eToDo.eDrawing_Point:
		  case APP.eToDo.eDrawing_Circle:
		  case APP.eToDo.eDrawing_UnitCircle:
		  case APP.eToDo.eDrawing_Ellipse:
		  case APP.eToDo.eDrawing_Arc:
		  case APP.eToDo.eDrawing_ArcCircle:
		  case APP.eToDo.eDrawing_Image:
		  case APP.eToDo.eDrawing_Rectangle:
		  case APP.eToDo.eDrawing_Square:
		  case APP.eToDo.eDrawing_Cell_Eq:
		  case APP.eToDo.eDrawing_Cell_Eq_deg:
		  case APP.eToDo.eDrawing_Cell_Eq_rad:
		  case APP.eToDo.eDrawing_Cell_Eq_pts:
		  case APP.eToDo.eDrawing_Grid:
		  case APP.eToDo.eDrawing_NumLine:
		  case APP.eToDo.eDrawing_Tri_R:
		  case APP.eToDo.eDrawing_Tri_R3060:
		  case APP.eToDo.eDrawing_Tri_Eq:
		  case APP.eToDo.eDrawing_Angle_Adj:
		  case APP.eToDo.eDrawing_Poly:
		    APP.TurnCurrentCursorOff( indent );
		    break;
		  }


		// if the KEY action can Edit => make sure we can
		switch( td._myToDo ){
		  case APP.eToDo.eEq_LikeTermsAdd:
		  case APP.eToDo.eEq_LikeTermsMult:
		  case APP.eToDo.eEq_Dist:
		  case APP.eToDo.eEq_Cleanup:
		  case APP.eToDo.eEq_RemParens:
		  case APP.eToDo.eSwapSides:
		  case APP.eToDo.eRemoveRedLine:
		  case APP.eToDo.eMatrixMenu:
		  case APP.eToDo.ePasteNote:
		  case APP.eToDo.eDupRow:
		  case APP.eToDo.eReplRedLine:
		  case APP.eToDo.eDupSide:
		  case APP.eToDo.eCombineAdd:
		  case APP.eToDo.eCombineMult:
		  case APP.eToDo.eDistributive:
		  case APP.eToDo.eCleanup:
		  case APP.eToDo.ePasteRow_before:
		  case APP.eToDo.ePasteRow_after:
		  case APP.eToDo.eInsert_RowAbove:
		  case APP.eToDo.eInsert_Row:
		  case APP.eToDo.eInsert_RowCmtAbove:
		  case APP.eToDo.eInsert_RowCmt:
		  case APP.eToDo.eInsert_Drawing:
		  case APP.eToDo.eInsert_Page:
		  case APP.eToDo.eDelete_Row:
		  case APP.eToDo.eDelete_Rows:
		  case APP.eToDo.eDelete_Shapes:
		  case APP.eToDo.eButton_Char:
		  case APP.eToDo.eButton_ParAdd:
		  case APP.eToDo.eButton_ParDelete:
		  case APP.eToDo.eButton_Tab:
		  case APP.eToDo.eButton_BackSpace:
		  case APP.eToDo.eButton_Enter:
		  case APP.eToDo.eButton_Delete:
		  case APP.eToDo.eButton_Space:
		  case APP.eToDo.eButton_NextKybrd:
		  case APP.eToDo.eButton_Ctrl_Plus:
		  case APP.eToDo.eButton_Ctrl_Minus:
		  case APP.eToDo.eButton_Shift_Delete:
		  case APP.eToDo.eButton_Underscore:
		  case APP.eToDo.eButton_Caret:
		  case APP.eToDo.eButton_Slash:
		  case APP.eToDo.eButton_LeftParen:
		  case APP.eToDo.eButton_LeftBrack:
		  case APP.eToDo.eButton_LeftBrace:
		  case APP.eToDo.eButton_Ctrl_Shift_S:
		  case APP.eToDo.eButton_Ctrl_D:
		  case APP.eToDo.eButton_Ctrl_N:
		  case APP.eToDo.eButton_Ctrl_R:
		  case APP.eToDo.eButton_Ctrl_S:
		  case APP.eToDo.eButton_Ctrl_V:
		  case APP.eToDo.eButton_Ctrl_X:
		  case APP.eToDo.eButton_Ctrl_Y:
		  case APP.eToDo.eButton_Ctrl_Z:
		  case APP.eToDo.eButton_GB_New:
		  case APP.eToDo.eButton_GB_Copy:
		  case APP.eToDo.eButton_GB_Del:
		  case APP.eToDo.eDelete_Page:
		  case APP.eToDo.eDrawing_Line:
		  case APP.eToDo.eDrawing_Point:
		  case APP.eToDo.eDrawing_Circle:
		  case APP.eToDo.eDrawing_UnitCircle:
		  case APP.eToDo.eDrawing_Ellipse:
		  case APP.eToDo.eDrawing_Arc:
		  case APP.eToDo.eDrawing_ArcCircle:
		  case APP.eToDo.eDrawing_Image:
		  case APP.eToDo.eDrawing_Rectangle:
		  case APP.eToDo.eDrawing_Square:
		  case APP.eToDo.eDrawing_Cell_Eq:
		  case APP.eToDo.eDrawing_Cell_Eq_deg:
		  case APP.eToDo.eDrawing_Cell_Eq_rad:
		  case APP.eToDo.eDrawing_Cell_Eq_pts:
		  case APP.eToDo.eDrawing_Grid:
		  case APP.eToDo.eDrawing_NumLine:
		  case APP.eToDo.eDrawing_Tri_R:
		  case APP.eToDo.eDrawing_Tri_R3060:
		  case APP.eToDo.eDrawing_Tri_Eq:
		  case APP.eToDo.eDrawing_Adj:
		  case APP.eToDo.eDrawing_Angle_Adj:
		  case APP.eToDo.eDrawing_Poly:
		  case APP.eToDo.eMakeEditable:
		  case APP.eToDo.eRemoveParens:
		  case APP.eToDo.eSquareSelection:
		  case APP.eToDo.eSqRootSelection:
		    MyPage  iTopPage = APP.getTopmostMyPage();
		    MyFileInfo  fi = null;
		    if( iTopPage != null ){
		      if( fi == null ){
		        MyPageDiag pd = iTopPage.Get_myPageDiag( false );
		        if( pd != null ) fi = pd.fileInfo;
		      }
		    } else {
		      APP.SendMsgBox_OK(
		        indent
		      , "No page open"
		      , "Must have an active page"
		      , "for this feature"
		      );
		    }
		    // The false argument selects the edit level; the two save gates below make the same
		    // call with true.
		    if( !CheckHavePermission( indent, fi, false ) ){
		      DPrint( sprintf( "{0}No permission for key: {1}", indent, td.ToString() ) );
		      return true;
		    }
		    break;
		  }
		// if the KEY action can Save => make sure we can, exact same as above, but with a different permission level.
		switch( td._myToDo ){
		  // Third gate, at save level, for local autosave only. Unlike the other gates, the file
		  // info is taken from td._myBase, which must be a MyPageDiag; any other type is logged
		  // and leaves fi1 null going into the check.
		  case APP.eToDo.eAutoSaveFile_Local:
		    MyFileInfo  fi1 = null;
		    if( !( td._myBase is MyPageDiag ) ){
		      DPrint_eyeCatcher( sprintf( "{0}page_diag is not MyPageDiag: {1}", indent, td._myBase?.namedPtr ) );
		    } else {
		      MyPageDiag  pd1 = (MyPageDiag)td._myBase;
		      if( pd1 != null ){
		        fi1 = pd1.fileInfo;
		      } else {
		        DPrint( sprintf( "{0}page_diag is null:", indent ) );
		      }
		    }
		    if( !CheckHavePermission( indent, fi1, true ) ){
		      DPrint( sprintf( "{0}No permission for key: {1}", indent, td.ToString() ) );
		      return true;
		    }
		    break;
		  }
		switch( td._myToDo ){
		  // Fourth gate, at save level, for explicit save and make-read-only. It reads the topmost
		  // page's file info as the edit gate does, but a missing page or diag is only logged,
		  // with no message box. Make-editable is gated at edit level above instead.
		  case APP.eToDo.eSaveFile:
		  case APP.eToDo.eMakeReadOnly:
		    MyPage  iTopPage = APP.getTopmostMyPage();
		    MyFileInfo  fi = null;
		    if( iTopPage != null ){
		      if( fi == null ){
		        MyPageDiag pd = iTopPage.Get_myPageDiag( false );
		        if( pd != null ){
		          fi = pd.fileInfo;
		        } else {
		          DPrint( sprintf( "{0}page_diag is null:", indent ) );
		        }
		      } else {
		        DPrint( sprintf( "{0}fi is null:", indent ) );
		      }
		    } else {
		      DPrint( sprintf( "{0}Page is null:", indent ) );
		    }
		    if( !CheckHavePermission( indent, fi, true ) ){
		      DPrint( sprintf( "{0}No permission for key: {1}", indent, td.ToString() ) );
		      return true;
		    }
		    break;
		  }


		// handle the action specified in a todo.
		switch( td._myToDo ){

		  // Equation transforms on td._myBase: td.Edits runs first, then the matching static
		  // MyBase helper is handed the node cast to MyBase. The five cases differ only in which
		  // helper they call.
		  case APP.eToDo.eEq_LikeTermsAdd:
		    td.Edits( indent );

		    MyBase.LikeTermsAdd( indent, (MyBase)td._myBase );
		    break;
		  case APP.eToDo.eEq_LikeTermsMult:
		    td.Edits( indent );

		    MyBase.LikeTermsMult( indent, (MyBase)td._myBase );
		    break;
		  case APP.eToDo.eEq_Dist:
		    td.Edits( indent );

		    MyBase.Distributive( indent, (MyBase)td._myBase );
		    break;
		  case APP.eToDo.eEq_Cleanup:
		    td.Edits( indent );

		    MyBase.Cleanup( indent, (MyBase)td._myBase );
		    break;
		  case APP.eToDo.eEq_RemParens:
		    td.Edits( indent );

		    MyBase.RemoveParens( indent, (MyBase)td._myBase );
		    break;

		  case APP.eToDo.eSwapSides:
		    // the undo step keeps the cursor where it was before the swap; then it goes off with the old row
		    td.Edits( indent );
		    APP.TurnCurrentCursorOff( indent );

		    SwapSides( indent, (MyBase)td._myBase );
		    break;
		  case APP.eToDo.eRemoveRedLine:
		    td.Edits( indent );

		    RemoveRedLine( indent, (MyBase)td._myBase );
		    break;

		  // Duplicate-row and replace-red-line pass td._myBase uncast and make no td.Edits call.
		  // Both clear every XML clipboard afterwards (Clr_AllClipBoards_xml with true), as the
		  // Ctrl-D and Ctrl-R cases below do.
		  case APP.eToDo.eDupRow:
		    DupRow( indent, td._myBase );
		    APP.Clr_AllClipBoards_xml(indent,true);
		    break;
		  case APP.eToDo.eReplRedLine:
		    ReplRedLine( indent, td._myBase );
		    APP.Clr_AllClipBoards_xml(indent,true);
		    break;
		  case APP.eToDo.eDupSide:
		    DupSide( indent, (MyBase)td._myBase );
		    break;

		  case APP.eToDo.eCombineAdd:
		    // The target is the td._myInt-th child of APP.lastNewRow, not td._myBase. The page
		    // undo snapshot is appended before the isMyCell test, so a non-cell target returns
		    // true with that snapshot already taken. MCA is passed by ref, so the helper may
		    // replace the reference held here.
		    MyBase MCA = APP.lastNewRow.ChildAt( td._myInt );  // we can only 'combine' MyCells
		    MCA.Get_myPage(false)?.Page_UndoXmlList_Append(indent);

		    if(doDebug) DPrint( sprintf( "{0} {1}", indent, Dynamics.NamedPtr( MCA ) ) );
		    if( !MyBase.isMyCell(MCA) ) return true;

		    MyBase.DoCombineForAdd( indent, ref MCA, doDebug );

		    break;
		  // The multiply, distributive, cleanup and remove-parens cases below repeat the add
		  // case's steps exactly, each with its own MyBase.Do* helper.
		  case APP.eToDo.eCombineMult:
		    MyBase MCM = APP.lastNewRow.ChildAt( td._myInt );  // we can only 'combine' MyCells
		    MCM.Get_myPage(false)?.Page_UndoXmlList_Append(indent);

		    if(doDebug) DPrint( sprintf( "{0} {1}", indent, Dynamics.NamedPtr( MCM ) ) );
		    if( !MyBase.isMyCell(MCM) ) return true;

		    MyBase.DoCombineForMult( indent, ref MCM, doDebug );

		    break;
		  case APP.eToDo.eDistributive:
		    MyBase MCD = APP.lastNewRow.ChildAt( td._myInt );  // we can only 'combine' MyCells
		    MCD.Get_myPage(false)?.Page_UndoXmlList_Append(indent);

		    if(doDebug) DPrint( sprintf( "{0} {1}", indent, Dynamics.NamedPtr( MCD ) ) );
		    if( !MyBase.isMyCell(MCD) ) return true;

		    MyBase.DoDistributive( indent, ref MCD, doDebug );

		    break;

		  case APP.eToDo.eCleanup:
		    MyBase MCC = APP.lastNewRow.ChildAt( td._myInt );  // we can only 'cleanup' MyCells
		    MCC.Get_myPage(false)?.Page_UndoXmlList_Append(indent);

		    if(doDebug) DPrint( sprintf( "{0} {1}", indent, Dynamics.NamedPtr( MCC ) ) );
		    if( !MyBase.isMyCell(MCC) ) return true;

		    MyBase.DoCleanup( indent, ref MCC, doDebug );

		    break;

		  case APP.eToDo.eRemoveParens:
		    MyBase MCR = APP.lastNewRow.ChildAt( td._myInt );  // we can only 'combine' MyCells
		    MCR.Get_myPage(false)?.Page_UndoXmlList_Append(indent);

		    if(doDebug) DPrint( sprintf( "{0} {1}", indent, Dynamics.NamedPtr( MCR ) ) );
		    if( !MyBase.isMyCell(MCR) ) return true;

		    MyBase.DoRemoveParens( indent, ref MCR, doDebug );
		    break;


		  case APP.eToDo.eCopyRow2Clipboard:
		    td.Edits( indent );

		    CopyRow( indent, td._myBase );
		    break;
		  // Copy-selection calls CopySelOrCellOrCmt with true and no td.Edits. Ctrl-X below calls
		  // the same method with false.
		  case APP.eToDo.eCopySelection:
		    CopySelOrCellOrCmt( indent, true );
		    break;
		  // Cell and row color pass td._myInt straight through. Highlight passes a fixed 6
		  // instead, and clear-colors calls do_ColorClear with null and true.
		  case APP.eToDo.eColor_Cell:
		    td.Edits( indent );

		    ColorCell( indent, (MyBase)td._myBase, td._myInt );
		    break;
		  case APP.eToDo.eColor_Row:
		    td.Edits( indent );

		    ColorRow( indent, (MyBase)td._myBase, td._myInt );
		    break;
		  case APP.eToDo.eColorHighlight:
		    td.Edits( indent );

		    ColorSelection( indent, (MyBase)td._myBase, 6 );
		    break;
		  case APP.eToDo.eFontColor:
		    td.Edits( indent );

		    ColorFont( indent, td._myInt );
		    break;
		  case APP.eToDo.eClearColors:
		    td.Edits( indent );

		    do_ColorClear( indent, null, true );
		    break;


		  // The bool picks the position: PasteRow gets true for after and false for before.
		  // InsertRow below follows the opposite pattern, taking true for the above variant.
		  case APP.eToDo.ePasteRow_after:
		    td.Edits( indent );

		    PasteRow( indent, (MyBase)td._myBase, true );
		    break;
		  case APP.eToDo.ePasteRow_before:
		    td.Edits( indent );

		    PasteRow( indent, (MyBase)td._myBase, false );
		    break;

		  case APP.eToDo.eInsert_RowAbove:
		    td.Edits( indent );
		    // touchAnnotate_Add records a short text label for the action; several cases here add
		    // one before acting.
		    APP.touchAnnotate_Add( indent, "Insert Row above" );

		    InsertRow( indent, (MyBase)td._myBase, true );
		    break;
		  case APP.eToDo.eInsert_Row:
		    td.Edits( indent );

		    InsertRow( indent, (MyBase)td._myBase, false );
		    break;
		  case APP.eToDo.eInsert_RowCmtAbove:
		    td.Edits( indent );
		    APP.touchAnnotate_Add( indent, "Insert Comment above" );

		    InsertRowCmtAbove( indent, (MyBase)td._myBase );
		    break;
		  case APP.eToDo.eInsert_RowCmt:
		    td.Edits( indent );
		    APP.touchAnnotate_Add( indent, "Insert Comment" );

		    InsertRowCmt( indent, (MyBase)td._myBase, td._myString );
		    break;

		  case APP.eToDo.eInsert_NewLine:
		    td.Edits( indent );

		    InsertTextNewLine( indent, (MyBase)td._myBase );
		    break;
		  case APP.eToDo.eInsert_Tab:
		    td.Edits( indent );

		    InsertTextTab( indent, (MyBase)td._myBase );
		    break;
		  case APP.eToDo.eInsert_Section:
		    td.Edits( indent );

		    InsertSection( indent, (MyBase)td._myBase );
		    break;
		  case APP.eToDo.eInsert_Drawing:
		    td.Edits( indent );
		    APP.touchAnnotate_Add( indent, "Insert Drawing below" );

		    InsertDrawing( indent, (MyBase)td._myBase );
		    break;
		  case APP.eToDo.eGroup_Section:
		    td.Edits( indent );

		    GroupIntoSection( indent );
		    break;
		  case APP.eToDo.eInsert_Page:
		  case APP.eToDo.eDelete_Page:
		    DebugStuff.MyDebug.DoAssert(false, "unhandled: " + td._myToDo.ToString());
		    break;

		  case APP.eToDo.eDelete_Row:
		    td.Edits( indent );
		    APP.touchAnnotate_Add( indent, "Delete Row" );

		    DeleteRow( indent, (MyBase)td._myBase );
		    break;
		  case APP.eToDo.eDelete_Rows:
		    td.Edits( indent );
		    APP.touchAnnotate_Add( indent, "Delete Rows" );

		    // Multi-row delete works on the list td._myBaseList rather than td._myBase.
		    DeleteRows( indent, td._myBaseList );
		    break;
		  case APP.eToDo.eDelete_Shapes:
		    td.Edits( indent );

		    DeleteShapes( indent, (MyBase)td._myBase );
		    break;


		  // Skip_DD_Clear suppresses exactly one clear, because it is reset to false every time
		  // this case runs. For example, with the flag true, no clear happens and the flag becomes
		  // false, so the following eDD_Clear does clear.
		  case APP.eToDo.eDD_Clear:
		    if( !APP.Skip_DD_Clear ) APP.DD__Clear( indent );
		    APP.Skip_DD_Clear = false;
		    break;

		  case APP.eToDo.eButton_ParAdd:
		    td.Edits( indent );

		    AddParens( indent );
		    break;
		  case APP.eToDo.eButton_ParDelete:
		    td.Edits( indent );

		    DeleteParens( indent );
		    break;

		  // Square and square root act on the current selection; beyond the Edits call, they take
		  // nothing from td.
		  case APP.eToDo.eSquareSelection:
		    td.Edits( indent );
		    SquareSelection();
		    break;
		  case APP.eToDo.eSqRootSelection:
		    td.Edits( indent );
		    SqRootSelection();
		    break;


		  // Zoom in passes (true, false), zoom out (false, false), and zoom default (true, true)
		  // to zoomDiagWin.
		  case APP.eToDo.eZoomIn:
		    zoomDiagWin( indent, true, false );
		    break;
		  case APP.eToDo.eZoomOut:
		    zoomDiagWin( indent, false, false );
		    break;
		  case APP.eToDo.eZoomDef:
		    zoomDiagWin( indent, true, true );
		    break;


		  case APP.eToDo.eOpenSections:
		    openSections(indent);
		    break;
		  case APP.eToDo.eCloseSections:
		    closeSections(indent);
		    break;
		  case APP.eToDo.eToggleRowNotes:
		    toggleRowNotes(indent);
		    break;
		  // The page Command menu.
		  case APP.eToDo.eTabs:
		    Do_Tabs( indent );
		    break;
		  case APP.eToDo.eCascade:
		    Do_Cascade( indent, (MyBase)td._myBase );
		    break;


		  // Each drawing case calls td.Edits, then a NewDrawing_* builder with td._myBase,
		  // td._myPoint and the two flags td._myB and td._myB1. Only the Adj and Poly builders
		  // also receive td._myInt.
		  case APP.eToDo.eDrawing_Rectangle:
		    td.Edits( indent );
		    NewDrawing_Rectangle( indent, td._myBase, td._myPoint, td._myB, td._myB1 );
		    break;
		  case APP.eToDo.eDrawing_Square:
		    td.Edits( indent );
		    NewDrawing_Square( indent, td._myBase, td._myPoint, td._myB, td._myB1 );
		    break;
		  case APP.eToDo.eDrawing_Line:
		    td.Edits( indent );
		    NewDrawing_Line( indent, td._myBase, td._myPoint, td._myB, td._myB1 );
		    break;
		  case APP.eToDo.eDrawing_Circle:
		    td.Edits( indent );
		    NewDrawing_Circle( indent, td._myBase, td._myPoint, td._myB, td._myB1 );
		    break;
		  case APP.eToDo.eDrawing_UnitCircle:
		    td.Edits( indent );
		    NewDrawing_UnitCircle( indent, td._myBase, td._myPoint, td._myB, td._myB1 );
		    break;
		  case APP.eToDo.eDrawing_Ellipse:
		    td.Edits( indent );
		    NewDrawing_Ellipse( indent, td._myBase, td._myPoint, td._myB, td._myB1 );
		    break;
		  case APP.eToDo.eDrawing_Arc:
		    td.Edits( indent );
		    NewDrawing_Arc( indent, td._myBase, td._myPoint, td._myB, td._myB1 );
		    break;
		  case APP.eToDo.eDrawing_ArcCircle:
		    td.Edits( indent );
		    NewDrawing_ArcCircle( indent, td._myBase, td._myPoint, td._myB, td._myB1 );
		    break;
		  case APP.eToDo.eDrawing_Point:
		    td.Edits( indent );
		    NewDrawing_Point( indent, td._myBase, td._myPoint, td._myB, td._myB1 );
		    break;
		  case APP.eToDo.eDrawing_Cell_Eq:
		    td.Edits( indent );
		    NewDrawing_Cell_Eq( indent, td._myBase, td._myPoint, td._myB, td._myB1 );
		    break;
		  case APP.eToDo.eDrawing_Cell_Eq_deg:
		    td.Edits( indent );
		    NewDrawing_Cell_Eq_deg( indent, td._myBase, td._myPoint, td._myB, td._myB1 );
		    break;
		  case APP.eToDo.eDrawing_Cell_Eq_rad:
		    td.Edits( indent );
		    NewDrawing_Cell_Eq_rad( indent, td._myBase, td._myPoint, td._myB, td._myB1 );
		    break;
		  case APP.eToDo.eDrawing_Cell_Eq_pts:
		    td.Edits( indent );
		    NewDrawing_Cell_Eq_pts( indent, td._myBase, td._myPoint, td._myB, td._myB1 );
		    break;
		  case APP.eToDo.eDrawing_Tri_R:
		    td.Edits( indent );
		    NewDrawing_Tri_R( indent, td._myBase, td._myPoint, td._myB, td._myB1 );
		    break;
		  case APP.eToDo.eDrawing_Tri_R3060:
		    td.Edits( indent );
		    NewDrawing_Tri_R3060( indent, td._myBase, td._myPoint, td._myB, td._myB1 );
		    break;
		  case APP.eToDo.eDrawing_Tri_Eq:
		    td.Edits( indent );
		    NewDrawing_Tri_Eq( indent, td._myBase, td._myPoint, td._myB, td._myB1 );
		    break;
		  case APP.eToDo.eDrawing_Adj:
		    td.Edits( indent );
		    NewDrawing_Adj( indent, td._myBase, td._myPoint, td._myInt, td._myB, td._myB1 );
		    break;
		  case APP.eToDo.eDrawing_Angle_Adj:
		    td.Edits( indent );
		    NewDrawing_Angle_Adj( indent, td._myBase, td._myPoint, td._myB, td._myB1 );
		    break;
		  case APP.eToDo.eDrawing_Poly:
		    td.Edits( indent );
		    NewDrawing_Poly( indent, td._myBase, td._myPoint, td._myInt, td._myB, td._myB1 );
		    break;
		  case APP.eToDo.eDrawing_Grid:
		    td.Edits( indent );
		    NewDrawing_Grid( indent, td._myBase, td._myPoint, td._myB, td._myB1 );
		    break;
		  case APP.eToDo.eDrawing_NumLine:
		    td.Edits( indent );
		    NewDrawing_NumLine( indent, td._myBase, td._myPoint, td._myB, td._myB1 );
		    break;


		  // The keyboard is switched off before Keyboard_On is called with td._myInt, so each open
		  // starts from the off state.
		  case APP.eToDo.eOpenKeyboard:
		    APP.Keyboard_Off( indent );
		    APP.Keyboard_On( td._myInt, false );
		    break;

		  // A selected MyTextBox takes the character itself; otherwise APP.HandleKeystroke inserts
		  // it with all four flags false.
		  case APP.eToDo.eButton_Char:
		    if( APP.Selected_MyTextBox != null ){
		      APP.Selected_MyTextBox.HandleKeystroke_Insert( indent, (MyBase)td._myBase );
		    } else {
		      APP.HandleKeystroke( indent, (MyBase)td._myBase, false, false, false, false );
		    }
		    break;

		  case APP.eToDo.eButton_Ctrl_S:
		    Button_Save( indent );
		    break;

		  // Ctrl-Shift-S goes through APP.m_SwapSides rather than the eSwapSides case above.
		  case APP.eToDo.eButton_Ctrl_Shift_S:
		    APP.touchAnnotate_Add( indent, APP.kCtrl + "-Shift-S  (Swap sides)" );
		    APP.m_SwapSides( indent );
		    break;

		  case APP.eToDo.eButton_Ctrl_A:
		    APP.touchAnnotate_Add( indent, APP.kCtrl + "-A  (select all)" );

		    // Select-all scope is the first non-null of the active node's row note, cell and
		    // comment, checked in that order.
		    MyBase  iMyBase = MyBase.getNonNull(
		      APP.ActiveNode?.Get_myRowNote( false )
		    , APP.ActiveNode?.Get_myCell( false )
		    , APP.ActiveNode?.Get_myComment( false )
		    );
		    // A row note is replaced by its first child before selecting. If that leaves nothing,
		    // the case ends without selecting.
		    if( iMyBase is MyRowNote ) iMyBase = (iMyBase as MyRowNote).ChildFirst();
		    if( iMyBase == null ) break;
		    (iMyBase).DoSetSelected_Recur( indent, MyBase.eSelectType.selected, false );
		    break;

		  case APP.eToDo.eButton_Ctrl_C:
		    APP.setButtonForFlash( indent, _myCopyBut.getMyVS() );
		    APP.touchAnnotate_Add( indent, APP.kCtrl + "-C  (copy)" );

		    bool asIntended = true;
		    string htmlResult = CopySelOrCellOrCmt( indent, out string textResult, true, asIntended );
		    Global.Set_SysClipboard( indent, textResult );
		    APP.addMyToDo( indent, APP.eToDo.eRefreshMB, APP.getSelected_Row_Cmt_Or_Drawing() );
		    break;

		  case APP.eToDo.eButton_Ctrl_M:
		    APP.touchAnnotate_Add( indent, APP.kCtrl + "m - Open Menu" );
		    APP.setButtonForFlash( indent, _myOpMenuBut?.getMyVS() );

		    Button_OpMenu( indent, null, false, false );
		    break;

		  // Same work as the eDupRow case, but on the currently selected row, comment or drawing
		  // instead of td._myBase, followed by the button flash.
		  case APP.eToDo.eButton_Ctrl_D:
		    APP.touchAnnotate_Add( indent, APP.kCtrl + "-D  Duplicate row, removing redlined symbols." );
		    DupRow( indent, APP.getSelected_Row_Cmt_Or_Drawing() );
		    APP.Clr_AllClipBoards_xml(indent,true);
		    APP.setButtonForFlash( indent, _myDuplicateBut?.getMyVS() );
		    break;

		  case APP.eToDo.eButton_Ctrl_R:
		    APP.touchAnnotate_Add( indent, APP.kCtrl + "-R  Insert Calculated result and redline symbols.");
		    ReplRedLine( indent, APP.getSelected_Row_Cmt_Or_Drawing() );
		    APP.Clr_AllClipBoards_xml(indent,true);
		    APP.setButtonForFlash( indent, _myReplRedLineBut?.getMyVS() );
		    break;

		  // The grab-bar new action runs on the page of the selected equation row. The
		  // null-conditional means GB_doMyNew receives null when no row is selected.
		  case APP.eToDo.eButton_Ctrl_N:
		    GB_doMyNew( indent, APP.Selected_EqRow?.Get_myPage( false ) );
		    break;

		  case APP.eToDo.eButton_Ctrl_V:
		    APP.setButtonForFlash( indent, _myPasteBut.getMyVS() );
		    bool asIntended9 = true;
		    // Paste gets a second permission check after the edit gate, this one against the
		    // topmost MyPage itself at edit level. On refusal it logs and stops without pasting.
		    if( !CheckHavePermission( indent, APP.getTopmostMyPage(), false ) ){
		      DPrint( sprintf( "{0} read only file, do nothing", indent ) );
		      break;
		    }
		    PasteAtCursor( indent, null, null, asIntended9, false, null );
		    break;
		  case APP.eToDo.eButton_Ctrl_Y:
		    APP.touchAnnotate_Add( indent, APP.kCtrl + "-Y  (redo)" );
		    Button_Redo( indent );
		    APP.setButtonForFlash( indent, _myRedoBut?.getMyVS() );
		    break;
		  case APP.eToDo.eButton_Ctrl_X:
		    APP.touchAnnotate_Add( indent, APP.kCtrl + "-X  (copy" );

		    // For cut, the copy runs first, then td.Edits, then DeleteKey(indent, 1), so the
		    // content is copied before the delete step begins.
		    CopySelOrCellOrCmt( indent, false );
		    td.Edits( indent );
		    DeleteKey( indent, 1 );
		    break;
		  case APP.eToDo.eButton_Ctrl_Z:
		    APP.touchAnnotate_Add( indent, APP.kCtrl + "-Z  (undo)" );
		    Button_Undo( indent );
		    APP.setButtonForFlash( indent, _myUndoBut?.getMyVS() );
		    break;
		  case APP.eToDo.eButton_Ctrl_P:
		    APP.touchAnnotate_Add( indent, APP.kCtrl + "-P (print)" );
		    Button_Pdf( indent );
		    APP.setButtonForFlash( indent, _myPdfBut?.getMyVS() );
		    break;
		  case APP.eToDo.eButton_Ctrl_K:  // close or open keyboard
		    APP.touchAnnotate_Add( indent, APP.kCtrl + "-K  Open/Close soft Keyboard." );
		    BT_Clk__keyboardBut( indent );
		    break;

		  case APP.eToDo.eButton_BackSpace:
		    td.Edits( indent );

		    BackSpace( indent, td._myInt );
		    break;
		  // With no op menu open, shifted Enter does nothing. Otherwise an undo snapshot of the
		  // topmost page is taken before the menu handles the key, and the page is refreshed
		  // afterwards.
		  case APP.eToDo.eButton_Enter_Shifted:
		    MyOp enterShiftedMenu = APP.DD__TT_OpMenu;
		    if( enterShiftedMenu == null ) break;
		    APP.getTopmostMyPage()?.Page_UndoXmlList_Append( indent );
		    enterShiftedMenu.DoIt_Key( indent, APP.eToDo.eButton_Enter_Shifted );
		    APP.RefreshMe( indent, APP.getTopmostMyPage(), false );
		    break;
		  // Enter is resolved by priority, and the first match wins. An open op menu handles it,
		  // with undo snapshot and refresh; an open message on the top form is closed; a drawn
		  // shape's selected text field adds a graph equation to its grid; a multi-line text field
		  // gets a queued newline; otherwise a new row is made if canDo_newRow allows.
		  case APP.eToDo.eButton_Enter:
		    MyOp enterMenu = APP.DD__TT_OpMenu;
		    if( enterMenu != null ){
		      APP.getTopmostMyPage()?.Page_UndoXmlList_Append( indent );
		      enterMenu.DoIt_Key( indent, APP.eToDo.eButton_Enter );
		      APP.RefreshMe( indent, APP.getTopmostMyPage(), false );
		      break;
		    }
		    MyFormType topForm = MyForms.getTopInstance( indent );
		    DPrint( sprintf( "{0}{1}  enter key", indent, topForm.NamedPtr ) );
		    if( topForm.isMsgOpen( indent ) ){
		      topForm.TurnMsg_Off( indent );
		      break;
		    }
		    if( APP.Selected_TextField != null && APP.Selected_TextField.Get_myDrawnShape( false ) != null ){
		      MyDrawnShape shape = APP.Selected_TextField.Get_myDrawnShape( false );
		      MyDrawnShape grid = shape.myGrid;
		      // The color number is read from the grid before the new equation is added to it,
		      // then assigned to that new equation.
		      int colorNum = MyDrawnShape.getNexGridEqColorNum( indent, grid );
		      MyDrawnShape.MyGraphEq graphEq = MyDrawnShape.do_gridBut_Add( grid );
		      graphEq.color = colorNum;
		      break;
		    }
		    if( APP.ActiveNode?.Get_myMultiLineTF( false ) != null ){
		      APP.touchAnnotate_Add( indent, "Insert NewLine" );
		      APP.addMyToDo( indent, APP.eToDo.eInsert_NewLine, APP.ActiveNode );
		      break;
		    }
		    // Only this last branch reaches the local autosave at the end of the case. Every
		    // earlier branch, and a refused canDo_newRow, breaks before it.
		    if( !canDo_newRow( indent, out MyBase newRowBase ) ) break;
		    if( APP.Selected_MyComment != null ){
		      APP.touchAnnotate_Add( indent, "Enter-key:  Insert Comment below" );
		      APP.addMyToDo( indent, APP.eToDo.eInsert_RowCmt, CloudML.kEmptyCmtRow, (MyBase)APP.Selected_MyComment );
		    } else {
		      APP.touchAnnotate_Add( indent, "Enter-key:  Insert Equation Row below" );
		      newRow( indent, true );
		    }
		    APP.DoAutoSave_Local( indent, null );
		    break;
		  case APP.eToDo.eButton_Escape:
		    Editor_DoEsc( indent, false );
		    break;
		  case APP.eToDo.eButton_Delete:
		    td.Edits( indent );

		    // After the delete, the row clipboards and the late-paste clipboard are both emptied
		    // before the button flash.
		    DeleteKey( indent, 1 );
		    APP.Clr_RowClipBoards_xml( indent );
		    APP.ClpBrd_forLatePaste_xml = null;
		    APP.setButtonForFlash( indent, _myDelBut?.getMyVS() );
		    break;
		  // An open op menu takes the space key. Otherwise a space entity node goes through
		  // APP.HandleKeystroke with its first two flags true, unlike the character case, which
		  // passes all false.
		  case APP.eToDo.eButton_Space:
		    MyOp spaceMenu = APP.DD__TT_OpMenu;
		    if( spaceMenu != null ){
		      spaceMenu.DoIt_Key( indent, APP.eToDo.eButton_Space );
		      break;
		    }
		    MyNode spaceNode = MyNode.FromEntity_Node( Entity.Space, "" );
		    DPrint( sprintf( "{0}Insert the space", indent ) );
		    APP.HandleKeystroke( indent, spaceNode, true, true, false, false );
		    DPrint( sprintf( "{0}Done", indent ) );
		    break;
		  case APP.eToDo.eButton_NextKybrd:
		    getNextKeyboard( indent, td._myB );
		    break;


		  // Shift and Ctrl press and release are forwarded only to the op menu; with none open,
		  // the null-conditional makes them no-ops.
		  case APP.eToDo.eButton_ShiftDown:
		    APP.DD__TT_OpMenu?.DoIt_Key( indent, APP.eToDo.eButton_ShiftDown );
		    break;
		  case APP.eToDo.eButton_ShiftUp:
		    APP.DD__TT_OpMenu?.DoIt_Key( indent, APP.eToDo.eButton_ShiftUp );
		    break;
		  case APP.eToDo.eButton_CtrlDown:
		    APP.DD__TT_OpMenu?.DoIt_Key( indent, APP.eToDo.eButton_CtrlDown );
		    break;
		  case APP.eToDo.eButton_CtrlUp:
		    APP.DD__TT_OpMenu?.DoIt_Key( indent, APP.eToDo.eButton_CtrlUp );
		    break;


		  case APP.eToDo.eButton_Up:
		    // checkIfSelectRect runs first, and when it returns true the arrow ends there with no
		    // flash or cursor move. Otherwise the move extends the selection only when APP.doShift
		    // is set.
		    if( checkIfSelectRect( indent, eKeyDirection.Up ) ) break;
		    APP.setButtonForFlash( indent, _myArrowUpBut?.getMyVS() );
		    MoveCursor_byArrow( indent, eKeyDirection.Up, APP.doShift );
		    break;
		  case APP.eToDo.eButton_Down:
		    if( checkIfSelectRect( indent, eKeyDirection.Down ) ) break;
		    APP.setButtonForFlash( indent, _myArrowDownBut?.getMyVS() );
		    MoveCursor_byArrow( indent, eKeyDirection.Down, APP.doShift );
		    break;
		  case APP.eToDo.eButton_Left:
		    if( checkIfSelectRect( indent, eKeyDirection.Left ) ) break;
		    APP.setButtonForFlash( indent, _myArrowLeftBut?.getMyVS() );
		    MoveCursor_byArrow( indent, eKeyDirection.Left, APP.doShift );
		    break;
		  case APP.eToDo.eButton_Right:
		    if( checkIfSelectRect( indent, eKeyDirection.Right ) ) break;
		    APP.setButtonForFlash( indent, _myArrowRightBut?.getMyVS() );
		    MoveCursor_byArrow( indent, eKeyDirection.Right, APP.doShift );
		    break;

		  // Shifted arrows always pass true, and they skip both the select-rectangle check and the
		  // button flash.
		  case APP.eToDo.eButton_Up_Shifted:
		    MoveCursor_byArrow( indent, eKeyDirection.Up, true );
		    break;
		  case APP.eToDo.eButton_Down_Shifted:
		    MoveCursor_byArrow( indent, eKeyDirection.Down, true );
		    break;
		  case APP.eToDo.eButton_Left_Shifted:
		    MoveCursor_byArrow( indent, eKeyDirection.Left, true );
		    break;
		  case APP.eToDo.eButton_Right_Shifted:
		    MoveCursor_byArrow( indent, eKeyDirection.Right, true );
		    break;
		  case APP.eToDo.eButton_Ctrl_ArrowUp:
		    BT_Clk__secRowDecBut( indent );
		    break;
		  case APP.eToDo.eButton_Ctrl_ArrowDown:
		    BT_Clk__secRowIncBut( indent );
		    break;




		  case APP.eToDo.eButton_Ctrl_Plus:
		    BT_Clk__zoomInBut( indent );

		    APP.setButtonForFlash( indent, _myZoomInBut.getMyVS() );
		    break;
		  case APP.eToDo.eButton_Ctrl_Minus:
		    BT_Clk__zoomOutBut( indent );

		    APP.setButtonForFlash( indent, _myZoomOutBut.getMyVS() );
		    break;
		  case APP.eToDo.eButton_Slash:
		    APP.touchAnnotate_Add( indent, "Slash-Fraction" );
		    InsertFraction( indent );
		    break;
		  case APP.eToDo.eButton_Caret:
		    APP.touchAnnotate_Add( indent, "Shift-^ insert superscript" );
		    InsertSuperscript( indent );
		    break;
		  case APP.eToDo.eButton_Underscore:
		    MyBase iTextBase = (MyBase)MyNode.FromEntity_Node( Entity.UnderScr, "" );

		    DPrint( sprintf( "{0}Insert the underscore", indent ) );
		    APP.InsertAtCursor( indent, iTextBase, false ); // <-- this line inserts the operator into the edit area
		    break;
		  case APP.eToDo.eButton_Minus:
		    InsertMinus( indent );
		    break;
		  case APP.eToDo.eButton_LeftParen:
		    InsertParens( indent );
		    break;
		  case APP.eToDo.eButton_LeftBrack:
		    InsertBrack( indent );
		    break;
		  case APP.eToDo.eButton_LeftBrace:
		    InsertBrace( indent );
		    break;
		  case APP.eToDo.eButton_Shift_Delete:
		    BT_Clk__delDeleteBut( indent );
		    break;
		  case APP.eToDo.eButton_Ctrl_End:
		    Page_Far( indent, eKeyDirection.PageDown );
		    break;
		  // Shift-End and Shift-Home move to the cell edge with the extend flag true, then call
		  // ClearDoShift. The plain End and Home cases flash their button instead.
		  case APP.eToDo.eButton_Shift_End:
		    APP.touchAnnotate_Add( indent, "Shift-End" );
		    Cell_Far( indent, eKeyDirection.Right, true );
		    ClearDoShift( indent );
		    break;
		  case APP.eToDo.eButton_End:
		    APP.touchAnnotate_Add( indent, "End - move to cell end" );
		    APP.setButtonForFlash( indent, _myArrowEndBut?.getMyVS() );
		    Cell_Far( indent, eKeyDirection.Right );
		    break;
		  case APP.eToDo.eButton_Ctrl_Home:
		    Page_Far( indent, eKeyDirection.PageUp );
		    break;
		  case APP.eToDo.eButton_Shift_Home:
		    APP.touchAnnotate_Add( indent, "Shift-Home" );
		    Cell_Far( indent, eKeyDirection.Left, true );
		    ClearDoShift( indent );
		    break;
		  case APP.eToDo.eButton_Home:
		    APP.touchAnnotate_Add( indent, "Home - move to beginning" );
		    APP.setButtonForFlash( indent, _myArrowHomeBut?.getMyVS() );
		    Cell_Far( indent, eKeyDirection.Left );
		    break;
		  // Tab inside a multi-line text field is queued as eInsert_Tab for the case above;
		  // elsewhere it moves to the next cell. Shift-Tab always moves left, even inside such a
		  // field.
		  case APP.eToDo.eButton_Tab:
		    if( APP.ActiveNode?.Get_myMultiLineTF( false ) != null ){
		      APP.addMyToDo( indent, APP.eToDo.eInsert_Tab, APP.ActiveNode );
		    } else {
		      APP.touchAnnotate_Add( indent, "Tab to next Cell" );
		      NextCell( indent, eKeyDirection.Right );
		    }

		    break;
		  case APP.eToDo.eButton_Tab_Shifted:
		    APP.touchAnnotate_Add( indent, "Shift-Tab to previous Cell" );
		    NextCell( indent, eKeyDirection.Left );
		    break;
		  // These kinds are listed only so that they end here with no action instead of reaching
		  // the default branch.
		  case APP.eToDo.eButton_PgUp:
		  case APP.eToDo.eButton_PgDn:
		  case APP.eToDo.eButton_Ctrl_Tab:
		    break;

		  case APP.eToDo.eGrabBar_Max:
		    // The topmost grab bar is maximized; with none found, nothing happens.
		    MyGrabBar c3 = APP.getTopMostGrabBar();
		    if( c3 == null ) break;
		    c3._my_Max( null );
		    break;

		// Each of these grab-bar button cases clears the MyOp sequence list before acting on
		// td._myBase.
		case APP.eToDo.eButton_GB_New:
		  MyOp.ClearSeq_List( "" );
		  GB_doMyNew( indent, td._myBase );
		  break;
		case APP.eToDo.eButton_GB_Copy:
		  MyOp.ClearSeq_List( "" );
		  GB_doMyCopy( indent, td._myBase );
		  break;
		case APP.eToDo.eButton_GB_Del:
		  MyOp.ClearSeq_List( "" );
		  GB_doMyDel( indent, td._myBase );
		  break;
		case APP.eToDo.eButton_GB_Prev:
		  MyOp.ClearSeq_List( "" );
		  GB_doMyPrev( indent, td._myBase );
		  break;
		case APP.eToDo.eButton_GB_Next:
		  MyOp.ClearSeq_List( "" );
		  GB_doMyNext( indent, td._myBase );
		  break;


		case APP.eToDo.eMakePDF:
		  // td._myString and td._myString_1 pass straight through to the cloud PDF call.
		  // td._myBase is cast explicitly, so a non-null base that is not a MyPage throws
		  // InvalidCastException.
		  MyPage._getPdfFromCloud( indent, td._myString, (MyPage)td._myBase, td._myString_1 );
		  break;


		  // Make-editable and make-read-only act only on a MyPageDiag, and only when a file picker
		  // is available. The permission on the diag's file info is changed first, then
		  // SaveToThisFileAsync is called for that diag.
		  case APP.eToDo.eMakeEditable:
		    if( td._myBase == null || !( td._myBase is MyPageDiag ) ) break;
		    MyPageDiag editDiag = td._myBase as MyPageDiag;
		    MyFileInfo editInfo = editDiag.myFileInfo;
		    MyFilePicker editPicker = APP.getFilePicker( indent );
		    if( editPicker == null ) break;
		    editInfo.Permission = eFSPermission.read_write;
		    MyForms.Form_Picker.SaveToThisFileAsync( indent, editDiag );
		    break;
		  case APP.eToDo.eMakeReadOnly:
		    if( td._myBase == null || !( td._myBase is MyPageDiag ) ) break;
		    MyPageDiag readOnlyDiag = td._myBase as MyPageDiag;
		    MyFileInfo readOnlyInfo = readOnlyDiag.myFileInfo;
		    MyFilePicker readOnlyPicker = APP.getFilePicker( indent );
		    if( readOnlyPicker == null ) break;
		    DPrint( sprintf( "{0}{1}", indent, readOnlyInfo.FileName ) );
		    readOnlyInfo.Permission = eFSPermission.read_only;
		    MyForms.Form_Picker.SaveToThisFileAsync( indent, readOnlyDiag );
		    break;

		  case APP.eToDo.eSaveFile:
		    // Explicit save and local autosave hand td._myBase to the picker's async save methods;
		    // both were already checked at save level by the gates above.
		    MyForms.Form_Picker.SaveToThisFileAsync( indent, td._myBase );
		    break;
		  case APP.eToDo.eAutoSaveFile_Local:
		    MyForms.Form_Picker.AutoSaveFileAsync_Loc( indent, td._myBase );
		    break;


		  default:
		    string tmp = DebugStuff.MyDebug.DPrint( sprintf( "{0}Unhandled toDo in either HandleToDoTasks or Forms_Editor: FIXME    FIXME    FIXME    FIXME    {1}", indent, td.ToString() ) );  // this shouldn't happen, and if it does we need to identify it and handle it.
		    DebugStuff.MyDebug.DoAssert( false, tmp );
		    break;
		  }

	  // Cases that break out of the dispatch end here, including refused paste, no-op keys, and
	  // cases that found no target.
	  return true;
	}

}

}}
