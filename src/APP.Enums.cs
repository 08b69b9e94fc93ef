/*
 * Declares the shared enums that name the app's queued actions, background jobs, device layouts
 * and touch-drag states and events, plus debug and undo helpers on MyToDo. A MyToDo carries one
 * eToDo or eBG__ToDo plus optional payload fields. Its ToString lists only the fields that are
 * set, and Edits records an undo snapshot on the page the action belongs to. Every enum here
 * numbers its members implicitly from 0, so each first member (none, Idle, use_idx) is also the
 * value of an unassigned field.
 */
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using DebugStuff;
using TMA_Cloud;
using Microsoft.Win32;
using System.Numerics;
using System.Media;
using System.Threading;

using Global = DebugStuff.Global;
using static FenvaTra.MyForms;
using MathNet.Numerics.RootFinding;

namespace FenvaTra
{
    public static partial class APP
    {

        //######################################################################################
        public enum eCellType { eBox, eDeg, eRad, ePts };

        /// <summary>
        /// use_idx comes first and so is 0, the value a fresh eListInc field holds.
        /// </summary>
        public enum eListInc { use_idx, first, last, next, prev };

        /// <summary>
        /// The four members pair small or normal size with portrait or landscape orientation, and
        /// kSmallPortrait is 0.
        /// </summary>
        public enum eDeviceLayout { kSmallPortrait, kSmallLandscape, kNormalPortrait, kNormalLandscape };

        /// <summary>
        /// Each action the app can queue is one member here. Values are implicit and sequential, so
        /// inserting a member shifts every later number, which matters wherever an eToDo is stored
        /// or compared as an int.
        /// </summary>
        public enum eToDo
        {
            /// <summary>
            /// none is 0 and marks an empty slot. MyToDo.ToString omits _myToDo while it equals
            /// none, but it still shows an eDoNothing entry.
            /// </summary>
            none, eDoNothing, eDoNothing_1sec,
            eTouchTT_Row,

            eDoSplashScreen,
            /// <summary>
            /// The eEq_ members sit beside unprefixed twins such as eCombineAdd, eDistributive and
            /// eCleanup further down, and all of them are distinct values, so a switch must list
            /// each one it handles.
            /// </summary>
            eEq_LikeTermsAdd, eEq_LikeTermsMult, eEq_Dist, eEq_Cleanup,
            eEq_RemParens, eEq_Invert, eSwapSides, eRemoveRedLine, eMatrixMenu, ePasteNote,
            eDupRow, eReplRedLine, eDupSide,
            eCombineAdd, eCombineMult, eDistributive, eCleanup,

            eCopyCell2Clipboard, eCopyRow2Clipboard, eCopySelection,
            ePasteRow_before, ePasteRow_after,
            eInsert_RowAbove, eInsert_Row, eInsert_RowCmtAbove, eInsert_RowCmt,
            eInsert_NewLine, eInsert_Tab, eInsert_Section, eInsert_Drawing, eGroup_Section, eInsert_Page,

            eColor_Row, eColor_Cell, eColorHighlight, eClearColors, eFontColor, eDD_Clear,
            eDelete_Row, eDelete_Rows, eDelete_Images, eDelete_Shapes,

            /// <summary>
            /// Each key or chord is its own member, with shifted and Ctrl variants as separate
            /// values. eButton_Ctrl_Shift_S and eButton_Ctrl_Shifted_S are two different members.
            /// </summary>
            eButton_Char, eOpenKeyboard, eButton_Up, eButton_Down, eButton_Left, eButton_Right,
            eButton_Up_Shifted, eButton_Down_Shifted, eButton_Left_Shifted, eButton_Right_Shifted,
            eButton_Ctrl_ArrowUp, eButton_Ctrl_ArrowDown,
            eButton_Tab_Shifted, eButton_PgUp, eButton_PgDn, eButton_ParAdd, eButton_ParDelete,
            eButton_Tab, eButton_End, eButton_Home, eButton_BackSpace,
            eButton_Enter_Shifted, eButton_Enter, eButton_Escape, eButton_Delete,
            eButton_Connect_Start, eButton_Connect, eButton_Connect_verify,
            eButton_Space, eButton_NextKybrd, eButton_F1, eButton_F2, eButton_F3, eButton_F4, eButton_F5, eButton_F6,
            eButton_F7, eButton_F8, eButton_F9, eButton_F10, eButton_F11, eButton_F12,
            eButton_Ctrl_Plus, eButton_Ctrl_Minus, eButton_Minus, eButton_Shift_Delete, eButton_Question, eButton_Underscore,
            eButton_Caret, eButton_Slash, eButton_LeftParen, eButton_LeftBrack, eButton_LeftBrace, eButton_Ctrl_Tab,
            eButton_Ctrl_End, eButton_Shift_End, eButton_Ctrl_Home, eButton_Shift_Home,
            eButton_Ctrl_Shift_S, eButton_Ctrl_A, eButton_Ctrl_C, eButton_Ctrl_K, eButton_Ctrl_D, eButton_Ctrl_M,
            eButton_Ctrl_N, eButton_Ctrl_R, eButton_Ctrl_Shifted_S, eButton_Ctrl_S, eButton_Ctrl_V, eButton_Ctrl_X, eButton_Ctrl_Y,
            eButton_Ctrl_Z, eButton_Ctrl_P,
            eButton_ShiftUp, eButton_CtrlUp, eButton_ShiftDown, eButton_CtrlDown,
            eButton_GB_Prev, eButton_GB_Next, eButton_GB_New, eButton_GB_Copy, eButton_GB_Del,

            eHelpFlagBut, eDoMicOnBut, eDoTurnListenOnBut,

            eBM_mouse, eBM_mouseBack, eBM_hover_sync,

            eScrollWheel, eScrollWheelSelectRect_up, eScrollWheelSelectRect_down,

            eGrabBar_Max,

            eFileDrop,
            eMakePDF,
            eRefreshAllFiles, eShareFileBut, eDoReload,
            eSendBugReport, eCanEditBut, eEnableContactBut, eRefreshChat, eSendChatMsg, eCloseForm,

            eStartMsgDiag, eDumpAll, eOpenForm, eOpenBugReport, eOpenMsgFile, eSendErrMsg, eSaveAs,
            eSaveSettings, ePickImage, eOpenPickerFile, ePickFolder, eResetSettings, eGoTo_TMA_Web,
            eFormEventMethod, eRefreshMB, eRedrawRow,
            eMouseBackBut, eCurrentKeyHighlightOff,
            eSaveFile, ePickAppendFile, eAutoSaveFile_Local,
            eRestoreFiles,

            eBuildForms,

            eSetButton_Connected, eSetConnected_UpdateCldDir, eDisconnect, eUpdateCldDir,
            eReload_FileInfo_all, eReload_FileInfo_local,
            eSigninDiag_atOpen,

            eOpenHomePage, eOpenMonitor,

            eUI_Init, eUI_Init_start, eDoHyperLink,

            eDelete_Page,
            ePickerDone, ePickerDone_Drd,
            eOpenFile,
            eOpenHistory,
            eSwipeHistory, eSwipeNotice,
            eUpdateFilesAfterPing,
            eReloadLists, eReload_FileInfo, eSyncMethod,

            eGetVerifyCode, eDeleteAccount, eOnFormOpen,

            eFS_NewFile, eFS_SaveAs, eFS_MatrixRxC, eFS_Rename, eFS_CopyFileOrDir, eFS_OpenFile,
            eFS_OpenThisFile, eFS_Delete, eFS_PasteFile, eFS_Restore, eFS_EmptyTrash, eFS_Trash,
            eFS_Export, eFS_Import, eOpenThisLocalFile,
            eDBA_UndeleteFiles, eDBA_GetUsers, eDBA_GetUserFiles, eDBA_GetUsersOrgs, eDBA_DeleteDebugFile, eDBA_DeleteBugReports,

            eTabs, eCascade, eZoomIn, eZoomOut, eZoomDef,

            eOpenSections, eCloseSections,

            eToggleRowNotes,

            eTile, eSideBySide,

            eDrawing_Line, eDrawing_Point, eDrawing_Circle, eDrawing_UnitCircle, eDrawing_Ellipse,
            eDrawing_Arc, eDrawing_ArcCircle, eDrawing_Protractor, eDrawing_Image, eDrawing_Rectangle, eDrawing_Square,

            /// <summary>
            /// These four end in the same deg, rad and pts suffixes as eCellType's eDeg, eRad and
            /// ePts.
            /// </summary>
            eDrawing_Cell_Eq, eDrawing_Cell_Eq_deg, eDrawing_Cell_Eq_rad, eDrawing_Cell_Eq_pts,

            eDrawing_Grid, eDrawing_NumLine, eDrawing_Tri_R, eDrawing_Tri_R3060, eDrawing_Tri_Eq, eDrawing_Adj, eDrawing_Angle_Adj, eDrawing_Poly,

            eMakeEditable, eMakeReadOnly,
            eAddParens, eRemoveParens,
            eSquareSelection, eSqRootSelection,
            /// <summary>
            /// BackButtonPressed is declared last, so it holds the highest value in the enum.
            /// </summary>
            eButton_Arrow, BackButtonPressed,


        };

        /// <summary>
        /// Background jobs get an enum of their own. MyToDo keeps one field of each kind, and
        /// ToString prints whichever is not none.
        /// </summary>
        public enum eBG__ToDo
        {
            none, eDoNothing, eInit_Keyboards,
            /// <summary>
            /// eInit_Keyboards is 2, and the numbered steps eInit_Keyboards0 to eInit_Keyboards4
            /// take values 3 to 7.
            /// </summary>
            eInit_Keyboards0, eInit_Keyboards1, eInit_Keyboards2, eInit_Keyboards3, eInit_Keyboards4,

            eSync_Cloud, eBackground_Ping
        };

        //######################################################################################

        public partial class MyToDo
        {
            public string ToString()
            {
                var sb = new System.Text.StringBuilder();

                sb.Append(namedPtr);

                sb.Append("   since created: ");
                // CreatedAt is copied to a local because SinceLast takes it by ref, so anything
                // SinceLast writes lands in the copy and not in CreatedAt.
                long createdAt = CreatedAt;
                sb.AppendFormat(MyClk.SinceLast(ref createdAt));

                if (_myToDo != eToDo.none)    { sb.AppendFormat( "             _myToDo: {0}, ", _myToDo.ToString());  }
                if (_myBG__ToDo != eBG__ToDo.none)    { sb.AppendFormat( "         _myBG__ToDo: {0}, ", _myBG__ToDo.ToString());  }
                if (isValid(_myMethodStr))        { sb.AppendFormat( "        _myMethodStr: {0}, ", _myMethodStr.ToString()); }
                // Callback delegates show only that they are present, never a value.
                if(  (_myOKMethod != null))         { sb.AppendFormat( "         _myOKMethod     , "); }
                if(  (_myCancelMethod != null))     { sb.AppendFormat( "     _myCancelMethod     , "); }
                if(  (_mySuccessMethod != null))    { sb.AppendFormat( "    _mySuccessMethod     , "); }
                if(  (_myFailMethod != null))       { sb.AppendFormat( "       _myFailMethod     , "); }
                if(  (_myFailMethod_1 != null))       { sb.AppendFormat( "     _myFailMethod_1     , "); }
                if(  (_myBase != null))               { sb.AppendFormat( "             _myBase: {0}, ",   _myBase.namedPtr); }
                if  (_myFileInfo != null)           { sb.AppendFormat( "         _myFileInfo: {0}, ",   _myFileInfo.ToString()); }
                if  (_myFormType != null)           { sb.AppendFormat( "         _myFormType: {0}, ",   _myFormType.NamedPtr); }
                if  (_myFileEntry != null)          { sb.AppendFormat( "        _myFileEntry: {0}, ",   _myFileEntry.ToString()); }
                if  (_myMenu != null)               { sb.AppendFormat( "             _myMenu: {0}, ",   _myMenu.ToString()); }
                if  (_myMenuItem != null)           { sb.AppendFormat( "         _myMenuItem: {0}, ",   _myMenuItem.ToString()); }
                if  (_myPoint != null)             { sb.AppendFormat( "            _myPoint: {0}, ",   _myPoint.ToString()); }

                // Mouse actions print the name of the method each delegate points to.
                if  (_myMouseAction != null)          { sb.AppendFormat( "      _myMouseAction  {0}, ",   _myMouseAction.Method.Name); }
                if  (_myMouseAction_int != null)      { sb.AppendFormat( "  _myMouseAction_int  {0}, ",   _myMouseAction_int.Method.Name); }


                // Ints, uints and longs print only when nonzero, and the two bools only when true,
                // so a zero or false payload looks the same as an unset one.
                if(  isValid(_myStrList, 1))          { sb.AppendFormat( "          _myStrList: {0}, ",   _myStrList.ToString()); }
                if(  (_myInt != 0))               { sb.AppendFormat( "              _myInt: {0}, ",   _myInt.ToString()); }
                if(  (_myUint != 0))               { sb.AppendFormat( "             _myUint: {0}, ",   _myUint.ToString()); }
                if(  (_myB == true))               { sb.AppendFormat( "                _myB: {0}, ",   _myB.ToString()); }
                if(  (_myB1== true))               { sb.AppendFormat( "               _myB1: {0}, ",   _myB1.ToString()); }
                if(  isValid(_myIndent))           { sb.AppendFormat( "           _myIndent: {0}, ",   _myIndent.ToString()); }
                if(  (_myLongVar != 0))            { sb.AppendFormat( "          _myLongVar: {0}, ",   _myLongVar.ToString()); }
                if  (_myList != null)              { sb.AppendFormat( "             _myList: {0}, ",   _myList.ToString()); }
                if(  (_myForm != eForms.none))       { sb.AppendFormat( "             _myForm: {0}, ",   _myForm.ToString()); }

                if(  isValid(_myWhereFrom))       { sb.AppendFormat( "        _myWhereFrom: {0}, ",   _myWhereFrom.ToString()); }

                return sb.ToString();
            }

            /// <summary>
            /// Appends an undo snapshot to a single page: the one reached from _myBase when that is
            /// set, otherwise the topmost page.
            /// </summary>
            public void Edits(string indent)
            {
                // The return is inside this branch. If _myBase is set but Get_myPage(false) yields
                // null, nothing is appended and the topmost page is not tried.
                if (_myBase != null)
                { _myBase?.Get_myPage(false)?.Page_UndoXmlList_Append(indent); return; }

                APP.getTopmostMyPage()?.Page_UndoXmlList_Append(indent);
            }
        }


        //######################################################################################

        public enum eShowTouchType
        { eNormal, eShifted, eRight }



        //######################################################################################

        /// <summary>
        /// Child positions in an equation row: label, left cell, balance, right cell.
        /// </summary>
        public static class eRowChild { public const int rt_cell = 3; }

        /// <summary>
        /// These are the input events fed to the drag state machine. TouchUpRightClk, Timer and
        /// DblClk are separate from plain TouchUp.
        /// </summary>
        public enum eDD__Event { none, TouchDown, TouchUp, TouchUpRightClk, Panning, Hover,  Timer, DblClk }

        /// <summary>
        /// Idle is 0. The DownOn_ members record what a touch first landed on: labels, comments,
        /// cells, page, node, select-rect corners, drawings, shapes or lists.
        /// </summary>
        public enum eDD__State { Idle, NeedTarget, Dragging, Dragging_TL, Dragging_BR,
            DownOn_EqLabel, DownOn_EqRowCmt, DownOn_EqCell, DownOn_RN_Resize, DownOn_Page, DownOn_Node,
            DownOn_SelectRect_TL, DownOn_SelectRect_BR, DownOn_Drawing, DownOn_Shape, ShapesSelected, DownOn_List  }

        public enum eDD_VM_whichPoint { none, topLeft, topRight, bottomLeft, bottomRight }

        /// <summary>
        /// drawingShape is assigned selectRect, so both names share the value 13 and compare equal.
        /// A switch cannot list both, and converting 13 back to a name may give either.
        /// </summary>
        public enum eDD__StateDraggable { Idle, grabBar, pan, scroll, scroll_2D, scrollHorz, resizeBut,   shapeResize, shapeMove, freeDraw,
                freeDraw_erase, equityCell, rn_resize,  selectRect,
            drawingNoteLine, drawingLeaderLine, selectRect_TL, selectRect_BR, drawingBorder, drawingCell, op_menu, drawingShape = selectRect }

        public enum eDD__VirtualMouse { none, MovingMouse, DraggingMouse, TouchDown, TouchUp, DblClk }

        public enum eDD__KeyPred { none, TouchDown, TouchUp }

        /// <summary>
        /// These are the kinds of target a drag can act on. none is 0, the value held before any
        /// target is set.
        /// </summary>
        public enum eDD__Target_Type { none, Row, Selection, Drawing, MB, DrwTxtBox, DrwGraphGrid  };

        //######################################################################################
    }
}
