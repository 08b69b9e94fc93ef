/*
 * Handles one pointer or touch event for the editor as one step of a drag-and-drop state machine
 * kept on the static APP class. The single method below first rewrites the point for the virtual
 * mouse and the selection-rectangle handles, hit-tests a view stack for the topmost object, and
 * collects that object's ancestors with Get_Parents. It then routes the event by its kind and by
 * the shared DD__State and DD__StateDraggable values. A touch down records what was pressed in a
 * DownOn_ state, panning promotes that to Dragging with a draggable kind and applies live updates,
 * and a touch up finishes the drag or performs a tap, then returns the state to Idle. Paste,
 * operation-menu and replace modes are handled before that main switch, and most branches return
 * as soon as they have acted.
 */
using System;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using System.Windows.Forms;
using System.Xml.Linq;
using TMA_Cloud;
using DebugStuff;
using static DebugStuff.Global;
using static DebugStuff.MyDebug;
using System.Xml.XPath;
using System.Runtime.CompilerServices;
using static FenvaTra.MyView_Stk;
using static FenvaTra.MyForms;
using System.Security.Policy;

namespace FenvaTra
{
    public static partial class APP
    {
        /// <summary>
        /// Pointer state kept between calls. Dragging_Shape holds the shape under the point while
        /// panning and is set to null by every other event kind. DD__shapeDragging is the shape
        /// chosen for a move or resize when panning leaves DownOn_Shape, and the resize code below
        /// works on it. DD__DownOnThisShape is the shape pressed on a touch down that hit one of
        /// its handles; the normal touch-up handling clears it at its end.
        /// </summary>
        public static MyDrawnShape Dragging_Shape = null, DD__shapeDragging = null, DD__DownOnThisShape = null;
        /// <summary>
        /// Set on touch down to the container the press began in: the drawing for a shape press or
        /// a press on a drawing, the touched node's cell for a node press, Selected_Drawing for a
        /// cell inside a drawing, and the cell itself for a plain cell press.
        /// </summary>
        public static MyBase DD__DownOnThisMB = null;
        /// <summary>
        /// True while the event being handled lies over a drawing. Touch down, panning, hover and
        /// double click set it from the drawing slot found for the point, and the normal touch-up
        /// handling sets it back to false.
        /// </summary>
        public static bool DD__OverDrawing = false;
        /// <summary>
        /// Where a touch down landed on a repeatable node or on a repeatable button node. It is
        /// stored together with LB_Down_ForRepeat, so both the pressed item and its point are known
        /// for repeat handling.
        /// </summary>
        public static MyPoint LB_Down_ForRepeatHandling_pt = null;
        /// <summary>
        /// Operation-menu dialog, used in this method only as a target: a touch up that ends an
        /// op_menu drag outside a drawing turns it off, and opening the row menu on a right click
        /// queues a refresh for it.
        /// </summary>
        public static MyOp DD__OpMenu_Diag = null;

        /// <summary>
        /// Processes one event of kind theEvent at touchedPt and leaves the drag-and-drop state
        /// ready for the next event. indent is a log prefix that grows with tags for active modes;
        /// theVS is the view stack to hit-test, and null means UserSpace_VS; delta_ms only matters
        /// for Hover, where tool tips need it to exceed ms_1_sec. keyBehavior tells the caller what
        /// to do with menus and keyboard, and topMostBase returns the object found under the point,
        /// or null when the method stops before hit testing.
        /// </summary>
        private static void __DD__ProcessState(string indent, eDD__Event theEvent, MyPoint touchedPt, out eKeyBehavior keyBehavior, MyView_Stk theVS, out MyBase topMostBase,
            int delta_ms = 0, bool ctrlDown = false, bool shifted = false)
        {
            // Out parameters must be set before any return, and several early exits below leave
            // before hit testing, so the caller sees null in those cases.
            topMostBase = null;

            // The mode flags tested here change nothing except the log prefix: each active mode
            // appends its tag in a fixed order, so with doEllipse and doLine both on, indent gains
            // "Ellipse: " and then "Line: ". The modes themselves are acted on later in the
            // touch-down, panning and touch-up handlers.
            if (doSelectShape)
            {
                indent += "SelShp: ";
            }
            if (doHideShapes)
            {
                indent += "HdeShp: ";
            }
            if (doBrackTop)
            {
                indent += "BrckTop: ";
            }
            if (doBrackBot)
            {
                indent += "BrckBot: ";
            }
            if (doLineBot)
            {
                indent += "LnBot: ";
            }
            if (doBrackTopLeader)
            {
                indent += "BrckTopLdr: ";
            }
            if (doBrackBotLeader)
            {
                indent += "BrckBotLdr: ";
            }
            if (doEllipse)
            {
                indent += "Ellipse: ";
            }
            if (doEllipseLeader)
            {
                indent += "EllipseLdr: ";
            }
            if (doRectangleLeader)
            {
                indent += "RectLdr: ";
            }
            if (doRectangle)
            {
                indent += "Rect: ";
            }
            if (doLine)
            {
                indent += "Line: ";
            }
            if (doForcedPalm)
            {
                indent += "ForcePalm: ";
            }
            if (doForcedPan)
            {
                indent += "ForcePan: ";
            }
            if (doForcedScrollHorz)
            {
                indent += "ForceScrollHz: ";
            }
            // The virtual-mouse tag goes in front of all the other tags rather than after them, so
            // it is the first thing on every log line written during this call.
            if (isDoing_VirtualMouse)
            {
                indent = "VM: " + indent;
            }

            // Default answer to the caller. Only the tap, grab-bar, forced-drag and container
            // branches further down replace it, so every path that returns early leaves DoNothing.
            keyBehavior = eKeyBehavior.DoNothing;

            // Hover events arrive often, so this flag is used only to keep the large entry banner
            // out of the log for them.
            bool isHover = (theEvent == eDD__Event.Hover);

            // DD__Debug is read once here and most of the logging in this call checks the copy; a
            // few branches further down still read DD__Debug itself.
            bool local_DD__Debug = DD__Debug;

            // A sticky doShift mode counts the same as a held shift key for every later test of
            // shifted, such as keeping a selection, paste behavior and tap handling.
            shifted = shifted || doShift;

            // One-shot suppression: when DD__IgnoreTouchUp is set, the next touch up or
            // right-click up is swallowed, the flag is cleared and the touch-hold start time is
            // reset to 0. The check runs before virtual-mouse processing and hit testing, so
            // nothing about the ignored release reaches the rest of the state machine, and the
            // release after it is handled normally.
            if (((theEvent == eDD__Event.TouchUpRightClk) || (theEvent == eDD__Event.TouchUp)) && (DD__IgnoreTouchUp == true))
            {

                DPrint(sprintf("{0}DD__IgnoreTouchUp", indent));
                DD__setIgnoreTouchUp(indent, false);
                DD__setTouchHoldDownAt(indent, 0);
                return;
            }

            // Entry banner with the raw point and the state before this event; the matching exit
            // log at the end of the method shows the state after it.
            if ((!isHover) && (local_DD__Debug))
            {
                DPrint(sprintf("=============>> ==================================================================================================================================================================================================================="));
                DPrint(sprintf("{0}=============>>            Event: {1}   raw touchedPt: {2}         org  DD__State: {3}", indent, theEvent, touchedPt.ToString(), DD__getStateStr));
            }

            // The raw point object is kept so that, after DD__ProcessVM, a reference comparison
            // can tell whether a different point object came back.
            MyPoint inTouchedPt = touchedPt;

            bool ignore_Event;
            // DD__ProcessVM may rewrite indent and even the event kind through its ref parameters,
            // and returns the point to use from here on; that point can be null, and ignore_Event
            // asks for the event to be dropped.
            touchedPt = DD__ProcessVM(ref indent, ref theEvent, inTouchedPt, theVS, out ignore_Event);

            // The drop request is honored only for touch downs; every other event kind continues
            // even when ignore_Event is true.
            if ((theEvent == eDD__Event.TouchDown) && (ignore_Event))
            {
                return;
            }

            // Without a point there is nothing to hit-test, so the call ends with topMostBase
            // still null and the drag-and-drop state unchanged.
            if (touchedPt == null)
            {
                if (local_DD__Debug)
                {
                    DebugStuff.MyDebug.DPrint_eyeCatcher(DebugStuff.Global.sprintf("{0} *************************************************** touchedPt == null     original_touchedPt: {1}",
                    indent, inTouchedPt?.ToString()));
                }
                return;
            }
            // Object identity, not coordinates, decides this: a new point object with the same X
            // and Y still counts as a virtual-mouse adjustment and adds the tag.
            if ((object)inTouchedPt != (object)touchedPt)
            {
                DPrint(sprintf("{0}==================>>>> VM-adjusted: touched: {1}    use new touchedPt: {2}",
                    indent, inTouchedPt?.ToString(), touchedPt?.ToString()));
                indent = indent + "VM: ";
            }

            // The selection rectangle's corner handles sit offset from the corners they control.
            // While the rectangle is shown, a press or release on the TL or BR handle sets
            // DownOn_SelectRect_TL or DownOn_SelectRect_BR and moves the point by
            // kSelectRectOffsetPt_WH, downward for TL and upward for BR, so the hit test below
            // looks at the content at the corner rather than at the handle.
            if (SelectionRect_visible)
            {
                switch (theEvent)
                {
                    case eDD__Event.TouchDown:
                    case eDD__Event.TouchUp:
                    case eDD__Event.TouchUpRightClk:
                        // Both handle tests run in turn on the same point object: when TL matches,
                        // the point is moved before the BR test, so the BR test sees the shifted
                        // point, and if both match the later BR state is the one that remains.
                        if ((Rect_TL_Button != null) && (Rect_BR_Button != null))
                        {
                            if (Rect_TL_Button.Is_In(touchedPt))
                            {
                                DD__setState(indent, eDD__State.DownOn_SelectRect_TL);
                                // Example: with an offset of k, a touch at Y = 100 on the top-left
                                // handle is treated from here on as a touch at Y = 100 + k.
                                touchedPt.Y += SysConst.kSelectRectOffsetPt_WH;
                                indent = indent + "TL: ";
                            }
                            if (Rect_BR_Button.Is_In(touchedPt))
                            {
                                DD__setState(indent, eDD__State.DownOn_SelectRect_BR);
                                touchedPt.Y -= SysConst.kSelectRectOffsetPt_WH;
                                indent = indent + "BR: ";
                            }
                        }
                        break;
                    // During panning the same offset is applied while the press is still on a
                    // handle or while its corner is being dragged, so the corner follows the
                    // finger at the same distance the handle was drawn from it.
                    case eDD__Event.Panning:
                        {
                            if ((DD__isState(eDD__State.DownOn_SelectRect_TL)) || (DD__isStateDraggable(eDD__StateDraggable.selectRect_TL)))
                            {
                                touchedPt.Y += SysConst.kSelectRectOffsetPt_WH;
                            }
                            if ((DD__isState(eDD__State.DownOn_SelectRect_BR)) || (DD__isStateDraggable(eDD__StateDraggable.selectRect_BR)))
                            {
                                touchedPt.Y -= SysConst.kSelectRectOffsetPt_WH;
                            }
                        }
                        break;
                }
                if ((object)inTouchedPt != (object)touchedPt)
                {
                    indent = indent + "TL/BR: ";
                }
            }

            // The last pan point is stored as its own copy after all adjustments, so later changes
            // to touchedPt within this call do not move it.
            setLastPanTouch_Pt(indent, new MyPoint(touchedPt));

            // cursorTouched will hold the shape handle found by the hit test, if any; onlyOneShape
            // stays false for every search in this call; rel_pt_out receives the point relative to
            // the object found.
            ShapeCursor cursorTouched = null;
            bool onlyOneShape = false;
            MyPoint rel_pt_out = null;

            // isPanning is true during free drawing and is passed to every hit test and to
            // doSelectRect; it does not mean the Panning event kind.
            bool isPanning = DD__isStateDraggable(eDD__StateDraggable.freeDraw);
            bool isErasing = DD__isStateDraggable(eDD__StateDraggable.freeDraw_erase);

            // Ancestor slots filled by MyBase.Get_Parents below. The code after it treats null as
            // "not in the chain", and in each chain of tests the first non-null slot decides how
            // the event is handled.
            MyOp opMenuFound;
            MyPageDiag pagediag;
            MyLogicalDiagBase logicalDiag;
            MyDiagWinBase logDiagWin;
            MyRowStk rowStk;
            MyPage page;
            MySection section;
            MyEqLabel eqLabel;
            MyEqRow eqRow;
            MyEqRowCmt eqRowCmt;
            MyEqRowDrw eqRowDrwTxt;
            MyComment eqCmt;
            MyCell cell;
            MatrixCell matrixCell;
            MyRowNote rowNote;
            MyRowNoteResizeBut rowNote_ResizeBut;
            MyDrawing drawing;
            MyDrawnShape drawingShape;
            MyGrabBar grabBar;
            MyResizeBar resizeBar;
            MyResizeButton resizeBut;
            MyDrawingResizeBut drwResizeBut;
            MyDrawingAutoRszBut drwAutoResizeBut;
            MyButton isMyButton;
            MyKeyboard keyboard;
            MyTextBox textBox;
            MyDrawnShape drawnShape;
            MyTextField textField;
            MyPoint rel_pt;
            MyLogicalDiagBase effective_PageDiag;

            // Hit test for the topmost object under the point. With no view stack given,
            // UserSpace_VS is searched; otherwise theVS is searched, and because topMostBase was
            // set to null at entry, the second branch runs whenever theVS is supplied.
            if (theVS == null)
            {
                ShapeCursor cursorSaved;
                topMostBase = UserSpace_VS.FindTopMost_myBase(indent, touchedPt, ref rel_pt_out, out cursorSaved, isPanning, onlyOneShape);
                cursorTouched = cursorSaved;
            }
            else if (topMostBase == null)
            {
                ShapeCursor cursorSaved;
                topMostBase = theVS.FindTopMost_myBase(indent, touchedPt, ref rel_pt_out, out cursorSaved, isPanning, onlyOneShape);

                MyFrac fracFound = topMostBase as MyFrac;

                cursorTouched = cursorSaved;
            }
            // The scrollable page is the empty background of the editor. A right click there opens
            // the operation menu on the selection when the topmost page has one; with no topmost
            // page at all, both states are reset and an Escape is queued.
            if ((topMostBase is MyScrollablePage))
            {
                if (theEvent == eDD__Event.TouchUpRightClk)
                {
                    bool axencountered = false;
                    MyPage page2 = getTopmostMyPage();
                    MyLinkedList<MyLinkedList<MyBase>> selectedRowsLst2;
                    if ((page2 != null) && DD__haveSelections(indent, out selectedRowsLst2, page2, ref axencountered))
                    {
                        // The menu opens on the first item of the first selected row, and the
                        // event needs nothing further.
                        MyForms.Form_Editor.Button_OpMenu(indent, selectedRowsLst2?.First()?.First(), false, false);
                        return;
                    }

                    DPrint(sprintf("{0}==================>>>> topMostBase is scrollablePage, assume last row  {1}  ", indent, topMostBase.namedPtr));

                    if (page2 == null)
                    {
                        DPrint(sprintf("{0}==================>>>> topMostBase is scrollablePage, bail out: {1}  ", indent, topMostBase.namedPtr));
                        DD__setState(indent, eDD__State.Idle);
                        DD__setStateDraggable(indent, eDD__StateDraggable.Idle);

                        DPrint(sprintf("{0} do Escape   {1}", indent, theEvent));

                        addMyToDo(indent, eToDo.eButton_Escape);
                        return;
                    }
                }

                // Any other case on the background counts as touching empty space: unless a drag
                // is in progress, both states go to Idle and the editor escape runs with clearing.
                // A drag that moves over the background is not interrupted.
                if ((topMostBase == null) || (topMostBase is MyScrollablePage))
                {
                    if (DD__isState(eDD__State.Dragging) == false)
                    {
                        DPrint(sprintf("{0}==================>>>> topMostBase is scrollablePage, bail out: {1}  ", indent, topMostBase.namedPtr));
                        DD__setState(indent, eDD__State.Idle);
                        DD__setStateDraggable(indent, eDD__StateDraggable.Idle);
                        bool doClear = true;
                        MyForms.Form_Editor.Editor_DoEsc(indent, doClear);
                        return;
                    }
                }
            }

            // While panning, a touch inside a grab bar's subtree is redirected to the grab bar
            // itself, so dragging by any part of the bar moves the bar rather than acting on its
            // content.
            if (theEvent == eDD__Event.Panning)
            {
                // test if on a grab bar, don't pan
                MyGrabBar grabBarFound = topMostBase?.Get_myGrabBar();
                if (grabBarFound != null)
                {
                    DPrint(sprintf("{0}{1} in grabbar {2} ", indent, topMostBase?.namedPtr, grabBarFound?.namedPtr));
                    topMostBase = grabBarFound;
                }

                // Dragging_Shape is refreshed only when panning over a shape; panning over
                // anything else leaves its previous value in place.
                if (topMostBase is MyDrawnShape)
                {
                    Dragging_Shape = (MyDrawnShape)topMostBase;
                }
            }
            else
            {
                // Every event other than panning resets Dragging_Shape, so it never survives past
                // the end of a pan.
                Dragging_Shape = null;
            }

            if (local_DD__Debug)
            {
                DPrint(sprintf("{0}==================>>>> Event: {1}  topMostBase: '{2}'    '{3}'   touched: '{4}'   Draggable: {5}     rel_pt_out: {6}     touchedPt: {7}  cell: {8}   cell.myCol: {9}",
                    indent, theEvent, topMostBase?.namedPtr,
                    DD__getStateStr, cursorTouched?.ToString(), DD__getStateDraggableStr, rel_pt_out?.ToString(), touchedPt.ToString(), topMostBase?.Get_myCell()?.ToString(), topMostBase?.Get_myCell()?.myCol
                ));
            }

            // Panning guards. Nothing under the point ends the call. For a press or drag whose
            // draggable kind is selectRect, the selection rectangle is recomputed from the
            // original point, and the horizontal and vertical direction flags are published on APP
            // for the touch-up and cursor code.
            if (theEvent == eDD__Event.Panning)
            {
                if (topMostBase == null)
                {
                    return;
                }

                if (DD__isState(eDD__State.DownOn_Node) || DD__isState(eDD__State.DownOn_EqLabel) ||
                    DD__isState(eDD__State.DownOn_EqCell) || DD__isState(eDD__State.DownOn_RN_Resize) ||
                    DD__isState(eDD__State.DownOn_EqRowCmt) || DD__isState(eDD__State.Dragging))
                {
                    if (DD__isStateDraggable(eDD__StateDraggable.selectRect))
                    {
                        bool Rect_MouseMoving_right;
                        bool Rect_MouseMoving_down;
                        setRect_MouseMove(indent, MyView_Stk.getRectFromOrigPt(indent, touchedPt, out Rect_MouseMoving_right, out Rect_MouseMoving_down));
                        APP.Rect_MouseMoving_right = Rect_MouseMoving_right;
                        APP.Rect_MouseMoving_down = Rect_MouseMoving_down;

                        // Jitter filter: if the rectangle's absolute width plus absolute height is
                        // at most 2, the movement is ignored. Example: width 1 and height -1 give
                        // 2 and are dropped; width 2 and height 1 give 3 and the pan goes on.
                        if ((Math.Abs(Rect_MouseMove.Width) + Math.Abs(Rect_MouseMove.Height)) <= 2)
                        {
                            if (local_DD__Debug)
                            {
                                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} Ignore minor panning delta_ms: {1}", indent, Rect_MouseMove.ToString()));
                            }
                            return;
                        }
                    }
                }

                // we're doing some dragging, cancel the OpMenu
                DD__setTouchHoldDownAt(indent, 0);
            }
            else if (DD__isState(eDD__State.Dragging))
            {
                // A non-panning event during a drag is only logged here; the handlers further down
                // finish or continue the drag.
                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}==================>>>> still resizing    {1}",
                    indent, theEvent));
            }
            else if (((topMostBase is MyScrollablePage)))
            {
                // A non-panning event on the empty background ends the call here, and only a touch
                // up queues the Escape action.
                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}==================>>>> topMostBase == null  or MyScrollablePage (empty space in editor)          {1}",
                    indent, theEvent));

                if (theEvent == eDD__Event.TouchUp)
                {
                    addMyToDo(indent, eToDo.eButton_Escape);
                }
                return;
            }

            // Outside a drag, the handle just hit is stored on the shape. During a drag it is left
            // alone, so the handle grabbed at touch down keeps driving the move or resize even
            // when the pointer crosses other handles.
            if ((topMostBase is MyDrawnShape) && (DD__isState(eDD__State.Dragging) == false))
            {
                (topMostBase as MyDrawnShape).setcursorTouched(indent, cursorTouched);
            }

            // Walks up from topMostBase and fills one out slot for each kind of ancestor:
            // operation menu, diagrams, row stack, page, section, the row kinds, comment, cells,
            // row note, drawing, bars and buttons. All later routing works from these slots rather
            // than from the exact type of the object hit.
            MyBase.Get_Parents(indent,
                topMostBase,
                out opMenuFound,
                out pagediag,
                out logicalDiag,
                out logDiagWin,
                out rowStk,
                out page,
                out section,
                out eqLabel,
                out eqRow,
                out eqRowCmt,
                out eqRowDrwTxt,
                out eqCmt,
                out cell,
                out matrixCell,
                out rowNote,
                out rowNote_ResizeBut,
                out drawing,
                out drawingShape,
                out grabBar,
                out resizeBar,
                out resizeBut,
                out drwResizeBut,
                out drwAutoResizeBut,
                out isMyButton,
                true);

            // A cascaded page diagram takes no input except through its grab bar; every other
            // event over it is dropped.
            if ((pagediag != null) && (pagediag.isCascaded) && (grabBar == null))
            {
                DebugStuff.MyDebug.DPrint_eyeCatcher(DebugStuff.Global.sprintf("{0} pagediag.isCascaded: {1}  ", indent, pagediag.namedPtr));
                return;
            }

            // Coloring modes act on touch up. A nonzero ColorCellOnTouch wins over the font mode
            // and always ends the call: the nearest of matrix cell, cell and equation row gets the
            // cell color, and if none exists nothing is colored.
            if (theEvent == eDD__Event.TouchUp)
            {
                if ((ColorFontOnTouch != 0) || (ColorCellOnTouch != 0))
                {
                    MyBase chanace = null;
                    if (ColorCellOnTouch != 0)
                    {
                        if (matrixCell != null)
                        {
                            chanace = matrixCell;
                        }
                        else if (cell != null)
                        {
                            chanace = cell;
                        }
                        else if (eqRow != null)
                        {
                            chanace = eqRow;
                        }

                        if (chanace != null)
                        {
                            do_CellColor(ColorCellOnTouch, chanace);
                        }
                        return;
                    }

                    // A font color other than SquareHighlight selects that same nearest target
                    // recursively, clears any selection on its row note, applies the color and
                    // ends the call.
                    if (ColorFontOnTouch != MyBase.eProperty.SquareHighlight)
                    {
                        if (matrixCell != null)
                        {
                            matrixCell.DoSetSelected_Recur(indent, MyBase.eSelectType.selected);
                            chanace = matrixCell;
                        }
                        else if (cell != null)
                        {
                            cell.DoSetSelected_Recur(indent, MyBase.eSelectType.selected);
                            chanace = cell;
                        }
                        else if (eqRow != null)
                        {
                            eqRow.DoSetSelected_Recur(indent, MyBase.eSelectType.selected);
                            chanace = eqRow;
                        }

                        if (chanace != null)
                        {
                            chanace.Get_myRowNote()?.DoClrSelected(indent, MyBase.eSelectType.selected);

                            do_FontColor(ColorFontOnTouch);
                        }
                        return;
                    }

                    // SquareHighlight selects the target the same way and draws the highlight, but
                    // does not return, so the touch up is also handled by the code further down.
                    if (matrixCell != null)
                    {
                        matrixCell.DoSetSelected_Recur(indent, MyBase.eSelectType.selected);
                        chanace = matrixCell;
                    }
                    else if (cell != null)
                    {
                        cell.DoSetSelected_Recur(indent, MyBase.eSelectType.selected);
                        chanace = cell;
                    }
                    else if (eqRow != null)
                    {
                        eqRow.DoSetSelected_Recur(indent, MyBase.eSelectType.selected);
                        chanace = eqRow;
                    }

                    if (chanace != null)
                    {
                        chanace.Get_myRowNote()?.DoClrSelected(indent, MyBase.eSelectType.selected);

                        do_ColorHighlight(chanace);
                    }
                }
                else if (grabBar != null)
                {
                    // Releasing on a grab bar, with no coloring mode active, turns off the short
                    // message through the editor form when that form exists.
                    MyForms.Form_Editor._this_?.TurnMsg_Off_min(indent);
                }
            }

            // When exactly one shape is selected in the drawing and the press hit a handle, every
            // shape under the point is listed, and if the selected shape is among them its cursor
            // replaces the one found. Example: shape A lies on top of the selected shape B; the
            // hit test finds A, but B is in the list, so the press grabs B's handle instead.
            if ((theEvent == eDD__Event.TouchDown) && (drawing != null) && (drawing.Selected_Shapes.Count == 1) && (cursorTouched != null))
            {
                MyDrawnShape shapeSelected = (MyDrawnShape)drawing.Selected_Shapes.First();

                MyLinkedList<ShapeCursor> shapesTouched = (theVS ?? UserSpace_VS).FindShapes_Touched(indent, touchedPt, onlyOneShape);

                if (isValid(shapesTouched) && (shapesTouched.Count >= 1))
                {
                    foreach (ShapeCursor sCur in shapesTouched)
                    {
                        if ((MyDrawnShape)sCur.myShape == shapeSelected)
                        {
                            DPrint(sprintf("{0}Change the touched to the selected Shape: {1} ", indent, sCur.ToString()));
                            cursorTouched = sCur;
                            drawingShape = (MyDrawnShape)sCur.myShape;
                            drawingShape.setcursorTouched(indent, sCur);
                            break;
                        }
                    }
                }
            }

            // A drawing row reached through its text part leaves the drawing slot empty, so the
            // drawing is taken from the row's child.
            if ((drawing == null) && (eqRowDrwTxt != null))
            {
                drawing = (MyDrawing)eqRowDrwTxt.GetChild_myDrawing();
            }
            // Releasing on the drawing's auto-resize button resizes the drawing, appends to the
            // page's undo list and autosaves locally; nothing else runs for this event.
            if ((drwAutoResizeBut != null) && (theEvent == eDD__Event.TouchUp))
            {
                if (eqRowDrwTxt != null)
                {
                    // invalidate bitmap since we're going to move on the screen
                    eqRowDrwTxt.myBmpCache.clrMyGraphicsBM(indent);
                }
                doDrawingAutoResize(indent, drawing);

                page?.Page_UndoXmlList_Append(indent);
                DoAutoSave_Local(indent);
                return;
            }

            if (local_DD__Debug)
            {
                DPrint(sprintf("{0} TopMostBase: {1}  ", indent, topMostBase?.namedPtr));
            }

            // The keyboard ancestor is used only by the touch-down empty-space test further down.
            keyboard = null;
            if (topMostBase != null)
            {
                keyboard = ((MyBase)topMostBase).Get_myKeyboard();
            }

            // A resize bar touched anywhere except on its button only brings the logical diagram
            // to the front.
            if ((resizeBar != null) && (resizeBut == null))
            {
                logicalDiag?.BringToFront_Logical(indent);
                return;
            }

            // Text box, drawn shape and text field ancestors are looked up directly rather than
            // through Get_Parents; they stay null when nothing was hit.
            textBox = null;
            drawnShape = null;
            textField = null;
            if (topMostBase != null)
            {

                if (rowNote != null)
                {
                    if (local_DD__Debug)
                    {
                        DPrint(sprintf("{0} touchedPt: {1}  ", indent, touchedPt.ToString()));
                    }
                }

                textBox = ((MyBase)topMostBase).Get_myTextBox();

                drawnShape = ((MyBase)topMostBase).Get_myDrawnShape();

                textField = ((MyBase)topMostBase).Get_myTextField();

                switch (theEvent)
                {
                    case eDD__Event.TouchUp:
                        // Release on a grab bar inside a logical diagram: the point is moved into
                        // diagram coordinates by subtracting the diagram's location, and if a
                        // child of the bar is hit and the bar reports the release handled, both
                        // states go to Idle and the call ends. Example: diagram at (200, 80) and
                        // touch at (230, 95) give (30, 15).
                        if (logicalDiag != null)
                        {
                            MyPoint pt = touchedPt - logicalDiag.myLoc_Copy;
                            if (grabBar != null)
                            {
                                if (local_DD__Debug)
                                {
                                    DebugStuff.MyDebug.DPrint(sprintf("{0} use_pt: {1}  check grab-bar", indent, pt.ToString()));
                                }

                                object child_found;
                                ShapeCursor touched_cursor_out;
                                child_found = grabBar.Is_InChild(indent, pt, ref rel_pt_out, out touched_cursor_out,
                                    false, isPanning, false, onlyOneShape, null);

                                if ((child_found != null) && (grabBar.HandleTouchUp(indent, pt)))
                                {
                                    DD__setState(indent, eDD__State.Idle);
                                    DD__setStateDraggable(indent, eDD__StateDraggable.Idle);
                                    return;
                                }
                            }
                        }
                        break;
                }
            }

            if (local_DD__Debug)
            {
                DPrint(sprintf("{0}------------->>>>            Event: {1}   org  DD__State: {2}        pt: {3}  rel_pt_out {4}      topMostBase: {5}   {6}",
                    indent, theEvent, DD__getStateStr, touchedPt.ToString(), rel_pt_out?.ToString(), topMostBase?.namedPtr, (opMenuFound != null) ? ":OpMenu:" : ""
                    ));
            }

            // prep, get page size for determining pasted to logical diag
            rel_pt = new MyPoint();

            // With a logical diagram, its origin becomes rel_pt and is added to the stored
            // mouse-move rectangle. Example: diagram at (100, 50) and rectangle X = 10, Y = 5 give
            // X = 110, Y = 55. Later steps subtract rel_pt again where the rectangle is used in
            // diagram terms.
            effective_PageDiag = null;
            if (logicalDiag != null)
            {
                effective_PageDiag = logicalDiag;
                rel_pt = new MyPoint(effective_PageDiag.myX, effective_PageDiag.myY);

                if (Rect_MouseMove != null)
                {
                    Rect_MouseMove.X += rel_pt.X;
                    Rect_MouseMove.Y += rel_pt.Y;
                    if (local_DD__Debug)
                    {
                        DPrint(sprintf("{0} APP.Rect_MouseMove: {1}", indent, Rect_MouseMove.ToString()));
                    }
                }
            }

            // With the selection rectangle showing, the topmost page stands in when the hit object
            // has no page ancestor, so the selection code below has a page to work on.
            if (SelectionRect_visible && (page == null))
            {
                page = getTopmostMyPage();
            }

            // A press that is not on a selection-rectangle handle. Outside any page, selections in
            // the logical diagram are cleared, and if nothing interactive was touched (no
            // operation menu, grab bar, keyboard, resize button of any kind, or text box) the
            // editor escape runs with clearing.
            if ((theEvent == eDD__Event.TouchDown) && !DD__isState(eDD__State.DownOn_SelectRect_TL) && !DD__isState(eDD__State.DownOn_SelectRect_BR))
            {
                if (page == null)
                {
                    logicalDiag?.ForceClrIsSelected_recur(indent);

                    if ((opMenuFound == null) && (grabBar == null) && (keyboard == null) &&
                        (resizeBut == null) && (drwResizeBut == null) &&
                        (drwAutoResizeBut == null) && !(topMostBase is MyTextBox)
                        )
                    {
                        if (local_DD__Debug)
                        {
                            DebugStuff.MyDebug.DPrint_eyeCatcher(DebugStuff.Global.sprintf("{0} touched empty space, Escape", indent));
                        }
                        bool doClear = true;
                        MyForms.Form_Editor.Editor_DoEsc(indent, doClear);
                    }
                }
                else
                {
                    // Inside a page, an uncopied selection survives a press only when the press
                    // lands in the same cell as the selection's first item; a press in any other
                    // cell, without shift and without shorthand, clears the page selection. The
                    // first item is stored as LastPan_lb either way.
                    MyLinkedList<MyLinkedList<MyBase>> selectedRowsLst;
                    bool shorthand_encountered;
                    if (DD__haveSel_notCopied(indent, out selectedRowsLst, page, out shorthand_encountered) && (shifted == false) && (shorthand_encountered == false))
                    {
                        MyView_Stk.LastPan_lb = selectedRowsLst.First().First();
                        MyCell lb_cell = MyView_Stk.LastPan_lb.Get_myCell();
                        if ((lb_cell == null) || ((MyBase)lb_cell != (MyBase)cell))
                        {
                            if (local_DD__Debug)
                            {
                                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}     different cell, clear the selection ", indent, DD__getStateDraggableStr));
                            }
                            page.ForceClrIsSelected_recur(indent);
                        }
                    }
                }
            }

            MyLinkedList<MyLinkedList<MyBase>> selectedRows_up;
            // Release that completes a selection drag: the operation menu is closed, no drag or
            // corner drag is active, a page exists and it has selections. If the first selected
            // item lies in a different cell from the release, the selection is cleared and the
            // call ends.
            if ((theEvent == eDD__Event.TouchUp) && !DD__is_OPMenu_Open && !DD__isState(eDD__State.Dragging) &&
                !DD__isState(eDD__State.Dragging_TL) && !DD__isState(eDD__State.Dragging_BR) &&
                !DD__isState(eDD__State.DownOn_SelectRect_BR) && !DD__isState(eDD__State.DownOn_SelectRect_TL) &&
                (page != null) && DD__haveSelections(indent, out selectedRows_up, page))
            {
                MyCell sel_cell = selectedRows_up.First().First().Get_myCell();
                if ((sel_cell == null) || ((MyBase)sel_cell != (MyBase)cell))
                {
                    if (local_DD__Debug)
                    {
                        DPrint(sprintf("{0}{1}    different cell, clear the selection and be done", indent, DD__getStateDraggableStr));
                    }
                    page.ForceClrIsSelected_recur(indent);
                    return;
                }

                // The final rectangle runs from the fixed anchor to the release point: the stored
                // top-left when the drag moved right, the stored bottom-right otherwise.
                // LastPan_lb becomes the first selected item for a rightward drag and the last one
                // for a leftward drag.
                MyRectangle selRect = null;
                if (Rect_MouseMoving_right)
                {
                    selRect = MyView_Stk.getRectFromPts(indent, MyView_Stk.SelRect_Pt_topLeft, touchedPt);
                    MyView_Stk.LastPan_lb = selectedRows_up.First().First();
                }
                else
                {
                    selRect = MyView_Stk.getRectFromPts(indent, MyView_Stk.SelRect_Pt_botRight, touchedPt);
                    MyView_Stk.LastPan_lb = selectedRows_up.Last().Last();
                }

                // When a diagram offset applies, it is subtracted from the rectangle before
                // storing it. Example: offset (100, 50) turns X = 140, Y = 70 into X = 40, Y = 20.
                if (isNonZero(rel_pt))
                {
                    if (selRect != null)
                    {
                        selRect.X -= rel_pt.X;
                        selRect.Y -= rel_pt.Y;
                    }
                    setRect_MouseMove(indent, new MyRectangle(selRect));
                }

                // The objects at the rectangle's two corners and their rows are looked up; in this
                // call those rows are only written to the log.
                MyPoint rel_pt_sel = null;
                ShapeCursor cursorStart;
                MyBase startBase = (theVS ?? UserSpace_VS).FindTopMost_myBase(indent, selRect.TopLeft, ref rel_pt_sel, out cursorStart, isPanning, false);
                ShapeCursor cursorEnd;
                MyBase endBase = (theVS ?? UserSpace_VS).FindTopMost_myBase(indent, selRect.BottomRight, ref rel_pt_sel, out cursorEnd, isPanning, false);
                MyBase start_row = startBase?.Get_my_Row(indent);
                MyBase end_row = endBase?.Get_my_Row(indent);
                if (local_DD__Debug)
                {
                    DPrint(sprintf("{0}{1} start/end_row:  {2}:{3}   ", indent, DD__getStateDraggableStr, start_row?.namedPtr, end_row?.namedPtr));
                }

                // The old row selection and the record of which page rows were copied from are
                // cleared before the new selection is built.
                Selected_Row_List__Clr(indent);
                RowsCopiedFrom_page = null;

                // A shape is replaced by its drawing so the selection works on the drawing as a
                // whole.
                if (topMostBase is MyDrawnShape)
                {
                    topMostBase = topMostBase.Get_myDrawing();
                }
                // The selection is rebuilt from the rectangle, the rectangle corners are stored
                // for later corner drags, the cursor goes to the right side of the topmost object,
                // it becomes the new active node, and the state returns to Idle.
                MyView_Stk.handleSelection(indent, topMostBase, page, eqRow, eqRowCmt, eqCmt, cell, effective_PageDiag, selRect, true, shifted, false, false);
                MyView_Stk.setSelRect_Pt_topLeft(indent, selRect.TopLeft);
                MyView_Stk.setSelRect_Pt_botRight(indent, selRect.BottomRight);
                topMostBase.WhichCursor = eCursorLoc.Right;
                setNew_ActiveNode(indent, topMostBase);
                DD__setState(indent, eDD__State.Idle);
                return;
            }

            if (local_DD__Debug && (drawingShape != null))
            {
                DPrint(sprintf("{0}      shape: {1}   touched: {2}", indent, drawingShape.namedPtr, cursorTouched?.ToString()));
                if (cursorTouched == null)
                {
                    drawingShape = null;
                }
            }

            // While the operation menu is open, pressing any kind of button outside a grab bar
            // clears the drag-and-drop data.
            if (DD__is_OPMenu_Open)
            {
                if ((resizeBut != null) || (drwResizeBut != null) || (drwAutoResizeBut != null) || (isMyButton != null))
                {
                    if (grabBar == null)
                    {
                        DD__Clear(indent);
                    }
                }
                // Without a handle hit no shape is targeted. With a move handle during NeedTarget
                // or a drag, the drawing's location is added to rel_pt_out.
                if (cursorTouched == null)
                {
                    drawingShape = null;
                }
                else if (DD__isState(eDD__State.NeedTarget) || DD__isState(eDD__State.Dragging) ||
                         DD__isState(eDD__State.Dragging_BR) || DD__isState(eDD__State.Dragging_TL))
                {
                    if ((cursorTouched.cursor == MyBase.eShapeCursor.moveMe) || (cursorTouched.cursor == MyBase.eShapeCursor.moveMe_topRight) ||
                        (cursorTouched.cursor == MyBase.eShapeCursor.moveMe_topLeft) || (cursorTouched.cursor == MyBase.eShapeCursor.moveMe_fixed))
                    {
                        rel_pt_out += drawingShape.Get_myDrawing().myLoc_Copy;
                    }
                }
            }

            // Pressing another shape's handle while exactly one shape is selected makes the
            // selected shape the target, so the press acts on the selection rather than on the
            // shape above it.
            if ((theEvent == eDD__Event.TouchDown) && (drawing != null) && (drawing.Selected_Shapes.Count == 1))
            {
                MyDrawnShape onlySelected = (MyDrawnShape)drawing.Selected_Shapes.First();
                if ((cursorTouched != null) && ((object)cursorTouched.myShape != (object)onlySelected))
                {
                    drawingShape = onlySelected;
                }
            }

            // A release after a press on a shape with no movement, while exactly one shape is
            // selected, cycles the selection through the shapes stacked under the point: the shape
            // listed after the selected one becomes selected. Example: under the point lie A, B
            // and C; with B selected, C is chosen; with C selected, the loop finds nothing after
            // it and the code after the loop wraps round to A.
            if ((theEvent == eDD__Event.TouchUp) && DD__isState(eDD__State.DownOn_Shape))
            {
                if (local_DD__Debug)
                {
                    DPrint(sprintf("{0}DD__State: {1} ", indent, DD__getState, effective_PageDiag?.myX, effective_PageDiag?.myY));
                }
                if ((drawing != null) && (drawing.Selected_Shapes.Count == 1))
                {
                    MyDrawnShape selected_shape = (MyDrawnShape)drawing.Selected_Shapes.First();
                    if (local_DD__Debug)
                    {
                        DPrint(sprintf("{0}selected_shape: {1} ", indent, selected_shape?.namedPtr));
                    }
                    if (local_DD__Debug)
                    {
                        DPrint(sprintf("{0}DD__State: {1} ", indent, DD__getState, effective_PageDiag?.myX, effective_PageDiag?.myY));
                    }

                    MyLinkedList<ShapeCursor> shapesUnder = (theVS ?? UserSpace_VS).FindShapes_Touched(indent, touchedPt, onlyOneShape);
                    if (isValid(shapesUnder) && (shapesUnder.Count >= 1))
                    {
                        if (local_DD__Debug)
                        {
                            DPrint(sprintf("{0}got cursors touched, get next from: {1} ", indent, selected_shape?.namedPtr));
                        }
                        foreach (ShapeCursor sc in shapesUnder)
                        {
                            if (local_DD__Debug)
                            {
                                DPrint(sprintf("{0}Shapes under click: {1} ", indent, sc.ToString()));
                            }
                        }

                        // passedSelected turns true at the selected shape, so the shape that
                        // follows it in list order is the one taken; its handle is stored on it
                        // before the drawing's selection is replaced.
                        bool passedSelected = false;
                        foreach (ShapeCursor sc in shapesUnder)
                        {
                            if (passedSelected)
                            {
                                (sc.myShape as MyDrawnShape).setcursorTouched(indent, sc);
                                drawing.Sel_DrawnShapes__Clr(indent);
                                drawing.Selected_DrawnShapes__Add(indent, sc.myShape);
                                return;
                            }
                            if ((object)sc.myShape == (object)selected_shape)
                            {
                                passedSelected = true;
                            }
                        }

                        // The selected shape was last in the list: if the touched handle is
                        // flipHorz, the touched shape's flip state is toggled, and the first shape
                        // under the point becomes the selection. When the selected shape is not
                        // under the point at all, nothing changes here and handling goes on.
                        if (passedSelected)
                        {
                            if (drawingShape.cursorTouched.cursor == MyBase.eShapeCursor.flipHorz)
                            {
                                drawingShape.isFlipped = !drawingShape.isFlipped;
                            }
                            (shapesUnder.First().myShape as MyDrawnShape).setcursorTouched(indent, shapesUnder.First());
                            drawing.Sel_DrawnShapes__Clr(indent);
                            drawing.Selected_DrawnShapes__Add(indent, shapesUnder.First().myShape);
                            return;
                        }
                    }
                }
            }

            // Releasing on the label of a section's first row (myIndex 0) without shift counts as
            // a section label touch; shifted touches and other rows fall through to the label
            // handling near the end of the touch-up code.
            if ((eqLabel != null) && (theEvent == eDD__Event.TouchUp))
            {
                MyBase labelRow = MyBase.getNonNull(eqRow, eqRowCmt, eqRowDrwTxt);
                if ((shifted == false) && (labelRow != null) && (labelRow.myIndex == 0))
                {
                    DD__setState(indent, eDD__State.Idle);
                    DD__setStateDraggable(indent, eDD__StateDraggable.Idle);
                    labelRow.Get_mySection()?.SectionLabelTouch(indent, false, false);
                    return;
                }
            }

            // Button release, unless a target is being chosen. A release that ends a drag other
            // than free drawing or erasing is not a click: the drag state is reset and the button
            // does nothing.
            if ((isMyButton != null) && (theEvent == eDD__Event.TouchUp) && !DD__isState(eDD__State.NeedTarget))
            {
                if (DD__isState(eDD__State.Dragging) && !DD__isStateDraggable(eDD__StateDraggable.freeDraw) && !DD__isStateDraggable(eDD__StateDraggable.freeDraw_erase))
                {
                    if (local_DD__Debug)
                    {
                        DPrint_eyeCatcher(sprintf("{0}isMyButton, but we're dragging, so ignore the button {1} ", indent, topMostBase?.namedPtr));
                    }
                    DD__setState(indent, eDD__State.Idle);
                    DD__setStateDraggable(indent, eDD__StateDraggable.Idle);
                    return;
                }

                if (local_DD__Debug)
                {
                    DPrint(sprintf("{0}isMyButton, get the node for action   {1} ", indent, topMostBase?.namedPtr));
                }

                // A button with a click action runs its onUp handler and hands the returned
                // behavior to ProcessKeyBehaviorRet; with an action but no onUp handler the
                // release does nothing. A button without an action taps its child node and returns
                // that node's key behavior to the caller.
                if (isMyButton.ButtonClick_Action != null)
                {
                    if (isMyButton.ButtonClick_Action.onUp != null)
                    {
                        ProcessKeyBehaviorRet(indent, isMyButton.ButtonClick_Action.onUp(isMyButton));
                        return;
                    }
                }
                else
                {
                    MyBase child = topMostBase?.GetChild_myNode();
                    if (child != null)
                    {
                        keyBehavior = ((MyNode)child).MyNode_Tapped(indent, touchedPt, shifted);
                        return;
                    }
                    if (local_DD__Debug)
                    {
                        DPrint(sprintf("{0}isMyButton, node is null   {1} ", indent));
                    }
                }
                return;
            }

            // Button press: only an onDown handler runs, and the call always ends, so pressing a
            // button never starts a drag.
            if ((isMyButton != null) && (theEvent == eDD__Event.TouchDown) && !DD__isState(eDD__State.Dragging) && !DD__isState(eDD__State.NeedTarget))
            {
                if (local_DD__Debug)
                {
                    DPrint(sprintf("{0}isMyButton, get the node for action   {1} ", indent, topMostBase?.namedPtr));
                }
                if ((isMyButton.ButtonClick_Action != null) && (isMyButton.ButtonClick_Action.onDown != null))
                {
                    ProcessKeyBehaviorRet(indent, isMyButton.ButtonClick_Action.onDown(isMyButton));
                }
                return;
            }

            // A right click while the operation menu is open clears the selected row's bitmap and
            // all selections and turns the current menu off; handling then continues below.
            if (DD__is_OPMenu_Open && (theEvent == eDD__Event.TouchUpRightClk))
            {
                if (Selected_EqRow != null)
                {
                    Selected_EqRow.myBmpCache?.clrMyGraphicsBM(indent);
                }
                ClearSelections(indent);
                Dialog_Off(indent, Current_Menu);
            }

            // Split by mode. With the operation menu closed and no multi-row clipboard, a release
            // can paste a single clipboard item and then the main switch runs; otherwise the menu,
            // replace and multi-row branches run and the call ends after them.
            if (!DD__is_OPMenu_Open && !isValid(ClipBoard_multiRow_xml))
            {
                // Touch-to-paste: a release while any clipboard holds XML and forced moving is off
                // pastes at the touched row. Without permission, the clipboards are emptied unless
                // shifted. The call ends only when a row was found; otherwise the release falls
                // through to the main switch.
                if ((theEvent == eDD__Event.TouchUp) && !doForcedMoving &&
                    (isValid(ClipBoard_eqRow_xml) || isValid(ClipBoard_multiRow_xml) || isValid(ClipBoard_Cmt_xml) || isValid(ClipBoard_Drawing_xml) || isValid(ClipBoard_Shapes_xml)))
                {
                    MyBase pasteRow = MyBase.getNonNull(eqRow, eqRowCmt, eqRowDrwTxt);
                    if (pasteRow != null)
                    {
                        if (!MyForms.Form_Editor.CheckHavePermission(indent, page, false))
                        {
                            DPrint(sprintf("{0} read only file, do nothing", indent));
                            if (!shifted)
                            {
                                Clr_AllClipBoards_xml(indent, true);
                            }
                        }
                        else
                        {
                            MyForms.Form_Editor.PasteAtCursor(indent, pasteRow, rel_pt_out, false, shifted, drawing);
                        }
                        return;
                    }
                }
            }
            else
            {
                // A multi-row clipboard is pasted by any release that is not on an operation menu.
                // In a compressed section the last compressed row becomes the paste row and a
                // section label touch is issued first. The clipboards and row selection lists are
                // emptied and the call ends even when no row was touched or permission was
                // refused.
                if ((theEvent == eDD__Event.TouchUp) && isValid(ClipBoard_multiRow_xml) && (opMenuFound == null))
                {
                    MyBase pasteRow = MyBase.getNonNull(eqRow, eqRowCmt, eqRowDrwTxt);
                    if (pasteRow != null)
                    {
                        if (MyForms.Form_Editor.CheckHavePermission(indent, page, false))
                        {
                            touchAnnotate_Add(indent, "Touch to Paste");
                            if ((section != null) && section.isCompressed)
                            {
                                pasteRow = section.compressedRows.Last();
                                section.SectionLabelTouch(indent, false, false);
                            }
                            MyForms.Form_Editor.PasteAtCursor(indent, pasteRow, rel_pt_out, false, shifted, drawing);
                        }
                        DD__Clear(indent);
                    }
                    Clr_AllClipBoards_xml(indent, true);
                    Selected_Row_List.Clear("");
                    Selected_Row_List_forHighlight.Clear("");
                    MyOp.OpMenus_MultiRow_List.Clear("");
                    return;
                }

                // Hover: records whether a drawing is under the pointer. Once delta_ms exceeds
                // ms_1_sec, hovering over an operation-menu row shows that row stack's tool tips,
                // unless they are disabled in the settings, and a refresh is queued.
                if (theEvent == eDD__Event.Hover)
                {
                    DD__OverDrawing = drawing != null;
                    if (delta_ms > ms_1_sec)
                    {
                        if (Debug_Hover)
                        {
                            DPrint(sprintf("{0} topMostMyBase '{1}'", indent, Dynamics.NamedPtr_rect(topMostBase)));
                        }
                        if ((opMenuFound != null) && (rowStk != null))
                        {
                            if (DD__Debug)
                            {
                                DPrint(sprintf("{0}{1} toolTip: {2}", indent, theEvent.ToString(), opMenuFound.namedPtr));
                            }
                            if (!MyForms.Form_Settings.isCkd_DisableToolTips)
                            {
                                if (Debug_Hover)
                                {
                                    DPrint(sprintf("{0} hover-test touchedPt: {1}  ", indent, touchedPt.ToString()));
                                }
                                MyForms.myToolTip_turnOn(indent, touchedPt, theVS, rowStk.myToolTips, null);
                                addMyToDo(indent, eToDo.eRefreshMB, theVS);
                            }
                        }
                    }
                }
                else if (DD__OPMenu_DoingReplace(rowStk))
                {
                    // Replace mode of the operation menu for this row stack. Timer events are
                    // ignored, panning promotes presses to drags and updates the selection
                    // rectangle, a press records what was pressed, and a release acts on the menu
                    // or places the cursor.
                    switch (theEvent)
                    {
                        case eDD__Event.Timer:
                            if (DD__Debug)
                            {
                                DPrint(sprintf("{0}{1} Need Target (TT diag is open at this point) {2}", indent, theEvent.ToString(), topMostBase?.namedPtr));
                            }
                            return;

                        case eDD__Event.Panning:
                            // Panning from a pressed state starts the matching drag and ends the
                            // call; panning during a rectangle or corner drag updates the
                            // selection live; any other state ignores the pan.
                            switch (DD__getState)
                            {
                                case eDD__State.DownOn_SelectRect_TL:
                                    if (local_DD__Debug)
                                    {
                                        DPrint(sprintf("{0}DD__State: {1}     dragging select rect top left", indent, DD__getStateStr));
                                    }
                                    DD__setState(indent, eDD__State.Dragging_TL);
                                    DD__setStateDraggable(indent, eDD__StateDraggable.selectRect_TL);
                                    return;

                                case eDD__State.DownOn_SelectRect_BR:
                                    if (local_DD__Debug)
                                    {
                                        DPrint(sprintf("{0}DD__State: {1}     dragging select rect bottom right", indent, DD__getStateStr));
                                    }
                                    DD__setState(indent, eDD__State.Dragging_BR);
                                    DD__setStateDraggable(indent, eDD__StateDraggable.selectRect_BR);
                                    return;

                                case eDD__State.DownOn_Node:
                                    if (local_DD__Debug)
                                    {
                                        DPrint(sprintf("{0}DD__State: {1}     moved while on a node, switch to dragging", indent, DD__getStateStr));
                                    }
                                    DD__setState(indent, eDD__State.Dragging);
                                    // Whenever doLine is on, a drag draws a note line instead of
                                    // moving a shape.
                                    DD__setStateDraggable(indent, doLine ? eDD__StateDraggable.drawingNoteLine : eDD__StateDraggable.drawingShape);
                                    return;

                                case eDD__State.DownOn_Drawing:
                                    if (local_DD__Debug)
                                    {
                                        DPrint(sprintf("{0}DD__State: {1}     moved while on a node, switch to dragging selection rectangle", indent, DD__getStateStr));
                                    }
                                    DD__setState(indent, eDD__State.Dragging);
                                    DD__setStateDraggable(indent, doLine ? eDD__StateDraggable.drawingNoteLine : eDD__StateDraggable.drawingShape);
                                    return;

                                case eDD__State.Dragging:
                                    switch (DD__getStateDraggable)
                                    {
                                        // Rectangle drag in replace mode. Rect_MouseMove had the
                                        // diagram offset added earlier in this call, so a copy has
                                        // the offset subtracted and is stored back. Example:
                                        // offset (100, 50) turns a stored X = 130 into 30.
                                        case eDD__StateDraggable.selectRect:
                                            {
                                                if (topMostBase == null)
                                                {
                                                    if (local_DD__Debug)
                                                    {
                                                        DPrint(sprintf("{0} topmostbase is null", indent));
                                                    }
                                                    DD__Clear(indent);
                                                    return;
                                                }
                                                if (Rect_MouseMove == null)
                                                {
                                                    if (local_DD__Debug)
                                                    {
                                                        DPrint(sprintf("{0} Rect_MouseMove is null", indent));
                                                    }
                                                    return;
                                                }
                                                if (local_DD__Debug)
                                                {
                                                    DPrint(sprintf("{0}{1}   {2}   pt: {3}", indent, DD__getStateDraggableStr, DD__shapeDragging?.namedPtr, touchedPt?.ToString()));
                                                }

                                                MyRectangle moveRect = new MyRectangle(Rect_MouseMove);
                                                if (isNonZero(rel_pt))
                                                {
                                                    if (moveRect != null)
                                                    {
                                                        moveRect.X -= rel_pt.X;
                                                        moveRect.Y -= rel_pt.Y;
                                                    }
                                                    setRect_MouseMove(indent, new MyRectangle(moveRect));
                                                }
                                                // The selection is rebuilt from the rectangle, the
                                                // cursor goes to the right of the topmost object,
                                                // and the rectangle corners are saved so a later
                                                // release or corner drag uses the same rectangle.
                                                if (topMostBase is MyDrawnShape)
                                                {
                                                    topMostBase = topMostBase.Get_myDrawing();
                                                }
                                                MyView_Stk.handleSelection(indent, topMostBase, page, eqRow, eqRowCmt, eqCmt, cell, effective_PageDiag, Rect_MouseMove, false, shifted, false, false);
                                                topMostBase.WhichCursor = eCursorLoc.Right;
                                                setNew_ActiveNode(indent, topMostBase);
                                                MyView_Stk.setSelRect_Pt_topLeft(indent, Rect_MouseMove.TopLeft);
                                                MyView_Stk.setSelRect_Pt_botRight(indent, Rect_MouseMove.BottomRight);
                                                Set_Selected(indent, cell, 0, false, false);
                                                return;
                                            }

                                        // Corner drag: the opposite corner stays at its stored
                                        // position and the touched point becomes the moving
                                        // corner; Min and Abs normalise the rectangle however the
                                        // corners cross. Example: fixed bottom-right (200, 150)
                                        // and a top-left handle dragged to (250, 100) give corner
                                        // (200, 100), width 50 and height 50.
                                        case eDD__StateDraggable.selectRect_TL:
                                        case eDD__StateDraggable.selectRect_BR:
                                            {
                                                if (topMostBase == null)
                                                {
                                                    if (local_DD__Debug)
                                                    {
                                                        DPrint(sprintf("{0} topmostbase is null", indent));
                                                    }
                                                    DD__Clear(indent);
                                                    return;
                                                }

                                                MyPoint TopLeftPt;
                                                MyPoint BotRtPt;
                                                if (DD__isStateDraggable(eDD__StateDraggable.selectRect_TL))
                                                {
                                                    BotRtPt = new MyPoint(selectionRect_BotRt);
                                                    TopLeftPt = new MyPoint(touchedPt);
                                                }
                                                else
                                                {
                                                    TopLeftPt = new MyPoint(selectionRect_TopLt);
                                                    BotRtPt = new MyPoint(touchedPt);
                                                }

                                                int cornerX = Math.Min(TopLeftPt.X, BotRtPt.X);
                                                int cornerY = Math.Min(TopLeftPt.Y, BotRtPt.Y);
                                                int w = Math.Abs(BotRtPt.X - TopLeftPt.X);
                                                int h = Math.Abs(BotRtPt.Y - TopLeftPt.Y);
                                                setRect_MouseMove(indent, new MyRectangle(cornerX, cornerY, w, h));

                                                if (local_DD__Debug)
                                                {
                                                    DPrint(sprintf("{0}{1}   {2}   pt: {3}", indent, DD__getStateDraggableStr, DD__shapeDragging?.namedPtr, touchedPt?.ToString()));
                                                }
                                                if (topMostBase is MyDrawnShape)
                                                {
                                                    topMostBase = topMostBase.Get_myDrawing();
                                                }
                                                MyView_Stk.handleSelection(indent, topMostBase, page, eqRow, eqRowCmt, eqCmt, cell, effective_PageDiag, Rect_MouseMove, false, shifted, false, false);
                                                topMostBase.WhichCursor = eCursorLoc.Right;
                                                setNew_ActiveNode(indent, topMostBase);
                                                MyView_Stk.setSelRect_Pt_topLeft(indent, Rect_MouseMove.TopLeft);
                                                MyView_Stk.setSelRect_Pt_botRight(indent, Rect_MouseMove.BottomRight);
                                                Set_Selected(indent, cell, 0, false, false);
                                                return;
                                            }

                                        default:
                                            return;
                                    }

                                default:
                                    return;
                            }

                        // Press in replace mode: nothing under the point clears the drag data, and
                        // reduce-fraction or reduce-root operations and presses on the menu itself
                        // are ignored.
                        case eDD__Event.TouchDown:
                            if (topMostBase == null)
                            {
                                if (local_DD__Debug)
                                {
                                    DPrint(sprintf("{0}Nothing touched, do nothing", indent));
                                }
                                DD__Clear(indent);
                                return;
                            }
                            if (DD__TT_OpMenu.isTT_Reduce_Frac || DD__TT_OpMenu.isTT_Reduce_Sqrt)
                            {
                                if (DD__Debug)
                                {
                                    DPrint(sprintf("{0}{1} DD__TTDiag_ReplaceOnTouch ignore the down", indent, theEvent.ToString()));
                                }
                                return;
                            }
                            if ((opMenuFound != null) && (rowStk != null))
                            {
                                if (DD__Debug)
                                {
                                    DPrint(sprintf("{0}{1} tt_diag clicked, ignore the down", indent, theEvent.ToString(), topMostBase?.namedPtr));
                                }
                                return;
                            }
                            if (DD__Debug)
                            {
                                DPrint(sprintf("{0}{1} DD__DoingReplace", indent, theEvent.ToString()));
                            }
                            // A cell inside a drawing starts a cell drag; a node or cell starts a
                            // rectangle selection with the old rectangle cleared; anything else
                            // does nothing.
                            if ((cell != null) && (drawing != null))
                            {
                                DD__setState(indent, eDD__State.DownOn_Node);
                                DD__setStateDraggable(indent, eDD__StateDraggable.drawingCell);
                                APP.DD__DraggedStuff.setDrawingCell(indent, cell);
                                setSelected_Drawing(indent, Selected_Drawing);
                                return;
                            }
                            if ((topMostBase is MyNode) || (topMostBase is MyCell))
                            {
                                DD__setState(indent, eDD__State.DownOn_Node);
                                DD__setStateDraggable(indent, eDD__StateDraggable.selectRect);
                                setRect_MouseMove(indent, null);
                                clrSelRect_TopBottom(indent);
                            }
                            return;

                        // Release in replace mode. A release on the menu either runs its DoIt
                        // button, after appending to the undo list and with shift taken from
                        // either source, or passes the row to onClick, which makes the row current
                        // when it returns false.
                        case eDD__Event.TouchUp:
                            {
                                if (DD__Debug)
                                {
                                    DPrint(sprintf("{0}{1} Need Target (TT diag is open at this point) tt: '{2}'  row: '{3}'", indent, theEvent.ToString(), opMenuFound?.namedPtr, rowStk?.namedPtr));
                                }
                                if (topMostBase == null)
                                {
                                    if (local_DD__Debug)
                                    {
                                        DPrint(sprintf("{0}Nothing touched, do nothing", indent));
                                    }
                                    DD__Clear(indent);
                                    return;
                                }
                                if ((opMenuFound != null) && (rowStk != null))
                                {
                                    if (DD__Debug)
                                    {
                                        DPrint(sprintf("{0}{1} Clicked on TT diag, row: {2}", indent, theEvent.ToString(), rowStk.myRow));
                                    }
                                    if (opMenuFound.isDoIt_Button(indent, rowStk))
                                    {
                                        page?.Page_UndoXmlList_Append(indent);
                                        opMenuFound.DoItButton(indent, theEvent, MyOp.eTouchType.touchUp, false, doShift || shifted);
                                        return;
                                    }
                                    if (!opMenuFound.onClick(indent, rowStk))
                                    {
                                        MyToolTip.setCurrentRow(indent, rowStk, MyOp.eTouchType.touchUp);
                                    }
                                    return;
                                }

                                // Outside a drag and outside cursor mode, the release may toggle
                                // the selection of the touched object; after that a node is
                                // tapped, or inside a stack the cursor is put on the nearer side
                                // of the cell, or at the right of a comment.
                                if (!DD__isState(eDD__State.Dragging) && !DD__OPMenu_Cursor && MyView_Stk.handleToggleSelection(indent, topMostBase, local_DD__Debug))
                                {
                                    if (local_DD__Debug)
                                    {
                                        DPrint(sprintf("{0}handled selection {1} ", indent, topMostBase.namedPtr));
                                    }
                                }

                                if (topMostBase is MyNode)
                                {
                                    if (local_DD__Debug)
                                    {
                                        DPrint(sprintf("{0}lb.myType.isMyNode  {1} ", indent, topMostBase.namedPtr));
                                    }
                                    ((MyNode)topMostBase).MyNode_Tapped(indent, touchedPt, shifted);
                                }
                                else if (topMostBase is MyStack)
                                {
                                    if (local_DD__Debug)
                                    {
                                        DPrint(sprintf("{0}isMyStack  {1} ", indent, topMostBase.namedPtr));
                                    }
                                    if (rel_pt_out != null)
                                    {
                                        if (cell != null)
                                        {
                                            clrCell_Highlight_ifDifferent(indent, cell);
                                            clrComment_Highlight_ifDifferent(indent, eqCmt);
                                            eCursorLoc near_cursor = getCellSideTouched(indent, cell, rel_pt_out);
                                            if (local_DD__Debug)
                                            {
                                                DPrint(sprintf("{0}{1} select the cell and pick a cursor on side: {2}      {3}",
                                                    indent, cell.namedPtr, near_cursor.ToString(), rel_pt?.ToString()));
                                            }
                                            MyBase nearCursor = cell.GetCursorFar(indent, near_cursor);
                                            Set_NewActiveNode(indent, nearCursor);
                                        }
                                        else if (eqCmt != null)
                                        {
                                            setSelected_Cell(indent, null);
                                            setSelected_MyComment(indent, eqCmt, kNotShifted);
                                            eCursorLoc near_cursor = eCursorLoc.Right;
                                            if (local_DD__Debug)
                                            {
                                                DPrint(sprintf("{0}{1} select the eqCmt and pick a cursor on side: {2}      {3}",
                                                    indent, topMostBase.namedPtr, near_cursor.ToString(), rel_pt?.ToString()));
                                            }
                                            MyBase nearCursor = eqCmt.GetCursorFar(indent, near_cursor);
                                            Set_NewActiveNode(indent, nearCursor);
                                        }
                                    }
                                }
                            }
                            break;
                    }
                }
                else
                {
                    // Operation menu open or multi-row clipboard held, without replace mode.
                    switch (theEvent)
                    {
                        // Timer events are not handled on this path; the assertion marks any that
                        // arrive.
                        case eDD__Event.Timer:
                            DebugStuff.MyDebug.DoAssert(false, "This is no longer implemented here");
                            return;

                        case eDD__Event.Panning:
                            // Free drawing and erasing keep working while the menu is open, each
                            // pan step calling FreeDraw or FreeDrawErase with add or all set to
                            // false; all other panning is ignored.
                            if (DD__isStateDraggable(eDD__StateDraggable.freeDraw))
                            {
                                bool did_pan = isNonZero(rel_pt);
                                bool add = false;
                                MyDrawnShape.currentFreeDrawShape?.FreeDraw(indent, rel_pt_out, add);
                                return;
                            }
                            if (DD__isStateDraggable(eDD__StateDraggable.freeDraw_erase))
                            {
                                bool did_pan = isNonZero(rel_pt);
                                bool all = false;
                                MyDrawnShape.currentFreeDrawShape?.FreeDrawErase(indent, rel_pt_out, all);
                                return;
                            }
                            if (DD__Debug)
                            {
                                DPrint(sprintf("{0}{1}       OpMenu_Open  ignore this", indent, theEvent.ToString()));
                            }
                            return;

                        // Press: empty space clears the drag data, a press on the menu is ignored,
                        // and anything else is only logged, since the target is chosen on release.
                        case eDD__Event.TouchDown:
                            if (topMostBase == null)
                            {
                                if (local_DD__Debug)
                                {
                                    DPrint(sprintf("{0}Nothing touched, do nothing", indent));
                                }
                                DD__Clear(indent);
                                return;
                            }
                            if ((opMenuFound != null) && (rowStk != null))
                            {
                                if (DD__Debug)
                                {
                                    DPrint(sprintf("{0}{1} tt_diag clicked, ignore the down", indent, theEvent.ToString(), topMostBase.namedPtr));
                                }
                                return;
                            }
                            if (DD__Debug)
                            {
                                DPrint(sprintf("{0}{1} Need Target (TT diag is open at this point) {2}   rowStk: '{3}'", indent, theEvent.ToString(), topMostBase.namedPtr, rowStk?.namedPtr));
                            }
                            break;

                        // Release while a target is needed: menu clicks first, then the drawing
                        // menu, then a search for a drop target.
                        case eDD__Event.TouchUp:
                            {
                                if (DD__Debug)
                                {
                                    DPrint(sprintf("{0}{1} Need Target (TT diag is open at this point) tt: '{2}'  row: '{3}'", indent, theEvent.ToString(), opMenuFound?.namedPtr, rowStk?.namedPtr));
                                }
                                if (topMostBase == null)
                                {
                                    if (local_DD__Debug)
                                    {
                                        DPrint(sprintf("{0}Nothing touched, do nothing", indent));
                                    }
                                    return;
                                }
                                // Release on a menu row: onClick handles it, or the row becomes
                                // current when onClick returns false; the drag data is cleared
                                // when DD__TTDiag_isClose is true.
                                if ((opMenuFound != null) && (rowStk != null))
                                {
                                    if (DD__Debug)
                                    {
                                        DPrint(sprintf("{0}{1} toolTip: {2}", indent, theEvent.ToString(), opMenuFound.namedPtr));
                                    }
                                    if (!opMenuFound.onClick(indent, rowStk))
                                    {
                                        MyToolTip.setCurrentRow(indent, rowStk, MyOp.eTouchType.touchUp);
                                    }
                                    if (DD__Debug)
                                    {
                                        DPrint(sprintf("{0}{1} Clicked on TT diag, row: {2}:{3}", indent, theEvent.ToString(), rowStk.myRow, rowStk.myCol));
                                    }
                                    if (DD__TTDiag_isClose)
                                    {
                                        DD__Clear(indent);
                                    }
                                    return;
                                }

                                // A drawing menu stores the drop point: the shape's own location
                                // when a shape was hit, otherwise the touch, both in the drawing.
                                // The paste runs only if it is a paste-shape operation.
                                if (MyOp.DD__OpMenuReason == MyOp.eOMReason.drawing)
                                {
                                    // Example: with no shape hit, a drawing at (40, 60) and
                                    // rel_pt_out of (90, 100) give a stored drop point of (50,
                                    // 40).
                                    if (drawnShape != null)
                                    {
                                        rel_pt_out = MyBase.CalcLoc_Drawing(indent, drawnShape);
                                    }
                                    else if (drawing != null)
                                    {
                                        rel_pt_out -= drawing.myLoc_Copy;
                                    }
                                    DD__setSavedRelativePt(indent, rel_pt_out);
                                    if (DD__OPMenu_wantPasteShape)
                                    {
                                        page?.Page_UndoXmlList_Append(indent);
                                        DD__OPMenu_DoIt(indent, theEvent, MyOp.eTouchType.touchUp, ctrlDown, shifted);
                                    }
                                    return;
                                }

                                if (DD__Debug)
                                {
                                    DPrint(sprintf("{0}{1} doing: {2}", indent, theEvent.ToString(), MyOp.DD__OpMenuReason.ToString()));
                                }

                                // DD__getNewTarget looks for a drop target at the release point;
                                // after a true result the dispatch below reads DD__Target_Type to
                                // decide what kind of paste to do.
                                if (DD__getNewTarget(indent, touchedPt, ctrlDown))
                                {
                                    if (DD__Debug)
                                    {
                                        DPrint(sprintf("{0}{1} Here: {2}", indent, theEvent.ToString(), MyOp.DD__OpMenuReason.ToString()));
                                    }
                                    // Without write permission on the topmost page nothing is
                                    // pasted.
                                    if (!MyForms.Form_Editor.CheckHavePermission(indent, getTopmostMyPage(), false))
                                    {
                                        DPrint(sprintf("{0} read only file, do nothing", indent));
                                        return;
                                    }
                                    if (DD__Debug)
                                    {
                                        DPrint(sprintf("{0}{1} doing: {2}", indent, theEvent.ToString(), MyOp.DD__OpMenuReason.ToString()));
                                    }

                                    // Row operation: each target type appends to the undo list and
                                    // pastes at the touched row or cell. A row target also records
                                    // the row and empties the clipboards afterwards; drawing,
                                    // drawing text box and graph grid targets first save
                                    // rel_pt_out as the drop point.
                                    if (DD__OPMenu_Doing_row)
                                    {
                                        if (DD__Target_Type == eDD__Target_Type.Row)
                                        {
                                            touchAnnotate_Add(indent, Shifted_msg(shifted, "Touch to Paste Row"));
                                            DD__Target_Row = eqRow;
                                            if (DD__Debug)
                                            {
                                                DPrint(sprintf("{0}{1} Need Target over new row {2}", indent, theEvent.ToString(), Selected_EqRow?.namedPtr));
                                            }
                                            page?.Page_UndoXmlList_Append(indent);
                                            DD__haveTargetDoPaste(indent, MyBase.getNonNull(eqRow, eqRowCmt), cell, false, false, false, shifted, ctrlDown);
                                            Clr_AllClipBoards_xml(indent, true);
                                            return;
                                        }
                                        if (DD__Target_Type == eDD__Target_Type.MB)
                                        {
                                            touchAnnotate_Add(indent, Shifted_msg(shifted, "Touch to Paste"));
                                            page?.Page_UndoXmlList_Append(indent);
                                            DD__haveTargetDoPaste(indent, MyBase.getNonNull(eqRow, eqRowCmt), cell, false, false, false, shifted, ctrlDown);
                                            return;
                                        }
                                        if (DD__Target_Type == eDD__Target_Type.Drawing)
                                        {
                                            touchAnnotate_Add(indent, Shifted_msg(shifted, "Touch to Paste Drawing"));
                                            page?.Page_UndoXmlList_Append(indent);
                                            DD__setSavedRelativePt(indent, rel_pt_out);
                                            bool replaced;
                                            DD__haveTargetDoPaste(indent, MyBase.getNonNull(eqRow, eqRowCmt, eqRowDrwTxt), cell, false, false, false, out replaced, shifted, ctrlDown);
                                            // When the paste reports replaced and the touched item
                                            // is a text-box shape, that shape is removed after the
                                            // paste.
                                            if (replaced && (topMostBase is MyDrawnShape) && (topMostBase as MyDrawnShape).isTextBox)
                                            {
                                                if (DD__Debug)
                                                {
                                                    DPrint(sprintf("{0}{1} replacing text box: {2}", indent, theEvent.ToString(), (topMostBase as MyDrawnShape)?.namedPtr));
                                                }
                                                (topMostBase as MyDrawnShape).RemoveMe(indent, false);
                                                return;
                                            }
                                        }
                                        else if (DD__Target_Type == eDD__Target_Type.DrwTxtBox)
                                        {
                                            touchAnnotate_Add(indent, Shifted_msg(shifted, "Touch to Paste into DrawingTextBox (eGrid)"));
                                            page?.Page_UndoXmlList_Append(indent);
                                            DD__setSavedRelativePt(indent, rel_pt_out);
                                            bool replaced;
                                            DD__haveTargetDoPaste(indent, drawnShape, MyBase.getNonNull(matrixCell, cell), false, false, false, out replaced, shifted, ctrlDown);
                                            if (replaced && (topMostBase is MyDrawnShape) && (topMostBase as MyDrawnShape).isTextBox)
                                            {
                                                if (DD__Debug)
                                                {
                                                    DPrint(sprintf("{0}{1} replacing text box: {2}", indent, theEvent.ToString(), (topMostBase as MyDrawnShape)?.namedPtr));
                                                }
                                                (topMostBase as MyDrawnShape).RemoveMe(indent, false);
                                                return;
                                            }
                                        }
                                        else
                                        {
                                            if (DD__Target_Type == eDD__Target_Type.Selection)
                                            {
                                                touchAnnotate_Add(indent, Shifted_msg(shifted, "Touch to Paste"));
                                                page?.Page_UndoXmlList_Append(indent);
                                                DD__haveTargetDoPaste(indent, MyBase.getNonNull(eqRow, eqRowCmt), cell, false, false, false, shifted, ctrlDown);
                                                return;
                                            }
                                            if (DD__Target_Type == eDD__Target_Type.DrwGraphGrid)
                                            {
                                                touchAnnotate_Add(indent, Shifted_msg(shifted, "Touch to Paste into DrawingTextBox (eGrid)"));
                                                page?.Page_UndoXmlList_Append(indent);
                                                DD__setSavedRelativePt(indent, rel_pt_out);
                                                // The graph grid is read into a local before the
                                                // paste and added to the drawing's selected shapes
                                                // after it.
                                                MyBase graphGrid = DD__Target_GraphGrid;
                                                bool replaced;
                                                DD__haveTargetDoPaste(indent, DD__Target_GraphGrid, cell, false, false, false, out replaced, shifted, ctrlDown);
                                                drawing.Selected_DrawnShapes__Add(indent, graphGrid);
                                                if (replaced && (topMostBase is MyDrawnShape) && (topMostBase as MyDrawnShape).isTextBox)
                                                {
                                                    if (DD__Debug)
                                                    {
                                                        DPrint(sprintf("{0}{1} replacing text box: {2}", indent, theEvent.ToString(), (topMostBase as MyDrawnShape)?.namedPtr, DD__Target_Type.ToString()));
                                                    }
                                                    (topMostBase as MyDrawnShape).RemoveMe(indent, false);
                                                    return;
                                                }
                                            }
                                            else
                                            {
                                                if (DD__Debug)
                                                {
                                                    DPrint(sprintf("{0}{1} Unknown target type: {2}", indent, theEvent.ToString(), DD__Target_Type.ToString()));
                                                }
                                                // A true result with an unknown target type is
                                                // treated as a program error.
                                                DebugStuff.MyDebug.DoAssert(false, "Must have target if DD__getNewTarget returns true");
                                                return;
                                            }
                                        }
                                    }
                                    else if (DD__OPMenu_Doing_cell_lt || DD__OPMenu_Doing_cell_rt || DD__OPMenu_Doing_selection || DD__OPMenu_Doing_selection_key || DD__OPMenu_Doing_matrix)
                                    {
                                        // Cell, selection, key and matrix operations paste only
                                        // when DD__OPMenu_Cursor is false; drawing and grid
                                        // targets save the drop point before pasting.
                                        if (!DD__OPMenu_Cursor)
                                        {
                                            if (DD__Target_Type == eDD__Target_Type.MB)
                                            {
                                                touchAnnotate_Add(indent, Shifted_msg(shifted, "Touch to Paste"));
                                                page?.Page_UndoXmlList_Append(indent);
                                                DD__haveTargetDoPaste(indent, MyBase.getNonNull(eqRow, eqRowCmt), cell, false, false, false, shifted, ctrlDown);
                                                return;
                                            }
                                            if (DD__Target_Type == eDD__Target_Type.Selection)
                                            {
                                                touchAnnotate_Add(indent, Shifted_msg(shifted, "Touch to Paste"));
                                                page?.Page_UndoXmlList_Append(indent);
                                                DD__haveTargetDoPaste(indent, MyBase.getNonNull(eqRow, eqRowCmt), cell, false, false, false, shifted, ctrlDown);
                                                return;
                                            }
                                            if (DD__Target_Type == eDD__Target_Type.Drawing)
                                            {
                                                touchAnnotate_Add(indent, Shifted_msg(shifted, "Touch to Paste into Drawing"));
                                                page?.Page_UndoXmlList_Append(indent);
                                                DD__setSavedRelativePt(indent, rel_pt_out);
                                                bool replaced;
                                                DD__haveTargetDoPaste(indent, MyBase.getNonNull(eqRow, eqRowCmt, eqRowDrwTxt), cell, false, false, false, out replaced, shifted, ctrlDown);
                                                return;
                                            }
                                            if (DD__Target_Type == eDD__Target_Type.DrwTxtBox)
                                            {
                                                touchAnnotate_Add(indent, Shifted_msg(shifted, "Touch to Paste into Drawing Text Box (eGrid)"));
                                                page?.Page_UndoXmlList_Append(indent);
                                                DD__setSavedRelativePt(indent, rel_pt_out);
                                                bool replaced;
                                                DD__haveTargetDoPaste(indent, DD__Target_DrwTextBox.Get_myDrawnShape(), cell, false, false, false, out replaced, shifted, ctrlDown);
                                                if (replaced && (topMostBase is MyDrawnShape) && (topMostBase as MyDrawnShape).isTextBox)
                                                {
                                                    if (DD__Debug)
                                                    {
                                                        DPrint(sprintf("{0}{1} replacing text box: {2}", indent, theEvent.ToString(), (topMostBase as MyDrawnShape)?.namedPtr));
                                                    }
                                                    (topMostBase as MyDrawnShape).RemoveMe(indent, false);
                                                    return;
                                                }
                                            }
                                            else
                                            {
                                                if (DD__Target_Type == eDD__Target_Type.DrwGraphGrid)
                                                {
                                                    touchAnnotate_Add(indent, Shifted_msg(shifted, "Touch to Paste into Drawing Text Box (eGrid)"));
                                                    page?.Page_UndoXmlList_Append(indent);
                                                    DD__setSavedRelativePt(indent, rel_pt_out);
                                                    MyBase graphGrid = DD__Target_GraphGrid;
                                                    bool replaced;
                                                    DD__haveTargetDoPaste(indent, DD__Target_GraphGrid, cell, false, false, false, out replaced, shifted, ctrlDown);
                                                    drawing.Selected_DrawnShapes__Add(indent, graphGrid);
                                                    return;
                                                }
                                                if (DD__Debug)
                                                {
                                                    DPrint(sprintf("{0}{1} Unknown target type: {2}", indent, theEvent.ToString(), DD__Target_Type.ToString()));
                                                    return;
                                                }
                                            }
                                        }
                                        else if (DD__Debug)
                                        {
                                            DPrint(sprintf("{0}{1} Unknown target type: {2}", indent, theEvent.ToString(), DD__Target_Type.ToString()));
                                            return;
                                        }
                                    }
                                    else if (DD__OPMenu_Doing_comment)
                                    {
                                        // Comment operation. For a row target the pending comment
                                        // XML is wrapped in a comment-row element, or an empty
                                        // comment row is used when there is no comment XML, and
                                        // its insertion is queued at the touched row.
                                        if (DD__Target_Type == eDD__Target_Type.Row)
                                        {
                                            string cmtXml = DD__CmtXml;
                                            if (isValid(cmtXml))
                                            {
                                                // Example: comment XML "<c/>" becomes
                                                // "<my_eqrow_cmt>", then CloudML.kEmptyLabel, then
                                                // "<my_eq_cmt><c/></my_eq_cmt>  </my_eqrow_cmt>".
                                                cmtXml = "<my_eqrow_cmt>" + CloudML.kEmptyLabel + "<my_eq_cmt>" + cmtXml + "</my_eq_cmt>  </my_eqrow_cmt>";
                                            }
                                            else
                                            {
                                                cmtXml = CloudML.kEmptyCmtRow;
                                            }
                                            touchAnnotate_Add(indent, Shifted_msg(shifted, "Touch to Insert Comment"));
                                            addMyToDo(indent, eToDo.eInsert_RowCmt, cmtXml, MyBase.getNonNull(eqRow, eqRowCmt, eqRowDrwTxt, eqRow));
                                            DD__Clear(indent);
                                        }
                                        // For a general target the kind of insert depends on what
                                        // was touched: a row-into-comment menu pastes at the row,
                                        // a comment row or row note gets a paste with its own
                                        // annotation, and anything else queues a new comment row
                                        // built as for a row target. Clipboards are emptied after
                                        // each paste.
                                        if (DD__Target_Type == eDD__Target_Type.MB)
                                        {
                                            page?.Page_UndoXmlList_Append(indent);
                                            if ((DD__TT_OpMenu != null) && DD__TT_OpMenu.isTT_InsertRowIntoCmt)
                                            {
                                                DD__haveTargetDoPaste(indent, MyBase.getNonNull(eqRow, eqRowCmt), cell, false, false, false, shifted, ctrlDown);
                                                Clr_AllClipBoards_xml(indent, true);
                                            }
                                            else if (eqRowCmt != null)
                                            {
                                                touchAnnotate_Add(indent, Shifted_msg(shifted, "Touch to Insert Comment."));
                                                DD__haveTargetDoPaste(indent, MyBase.getNonNull(eqRow, eqRowCmt), cell, false, false, false, shifted, ctrlDown);
                                                Clr_AllClipBoards_xml(indent, true);
                                            }
                                            else if (rowNote != null)
                                            {
                                                touchAnnotate_Add(indent, Shifted_msg(shifted, "Touch to Insert Row Note"));
                                                DD__haveTargetDoPaste(indent, MyBase.getNonNull(eqRow, eqRowCmt), cell, false, false, false, shifted, ctrlDown);
                                                Clr_AllClipBoards_xml(indent, true);
                                            }
                                            else
                                            {
                                                string cmtXml = DD__CmtXml;
                                                if (isValid(cmtXml))
                                                {
                                                    cmtXml = "<my_eqrow_cmt>" + CloudML.kEmptyLabel + "<my_eq_cmt>" + cmtXml + "</my_eq_cmt>  </my_eqrow_cmt>";
                                                }
                                                else
                                                {
                                                    cmtXml = CloudML.kEmptyCmtRow;
                                                }
                                                touchAnnotate_Add(indent, Shifted_msg(shifted, "Touch to Insert new Comment Row"));
                                                addMyToDo(indent, eToDo.eInsert_RowCmt, cmtXml, MyBase.getNonNull(eqRow, eqRowCmt, eqRowDrwTxt, eqRow));
                                            }
                                            DD__Clear(indent);
                                            return;
                                        }
                                        // Pasting a comment into a drawing text box or a graph
                                        // grid is refused with a message box.
                                        if (DD__Target_Type == eDD__Target_Type.DrwTxtBox)
                                        {
                                            SendMsgBox_OK(indent, "Paste from comment into ", "grid text box not allowed");
                                            return;
                                        }
                                        if (DD__Target_Type == eDD__Target_Type.DrwGraphGrid)
                                        {
                                            SendMsgBox_OK(indent, "Paste from comment into ", "grid text box not allowed");
                                            return;
                                        }
                                        // Drawing target: the drop point is saved, the paste runs
                                        // after an undo entry, a replaced text-box shape is
                                        // removed, and the drag data is cleared.
                                        if (DD__Target_Type == eDD__Target_Type.Drawing)
                                        {
                                            touchAnnotate_Add(indent, Shifted_msg(shifted, "Touch to Insert into drawing"));
                                            page?.Page_UndoXmlList_Append(indent);
                                            DD__setSavedRelativePt(indent, rel_pt_out);
                                            bool replaced;
                                            DD__haveTargetDoPaste(indent, MyBase.getNonNull(eqRow, eqRowCmt, eqRowDrwTxt), cell, false, false, false, out replaced, shifted, ctrlDown);
                                            if (replaced && (topMostBase is MyDrawnShape) && (topMostBase as MyDrawnShape).isTextBox)
                                            {
                                                if (DD__Debug)
                                                {
                                                    DPrint(sprintf("{0}{1} replacing text box: {2}", indent, theEvent.ToString(), (topMostBase as MyDrawnShape)?.namedPtr));
                                                }
                                                (topMostBase as MyDrawnShape).RemoveMe(indent, false);
                                            }
                                            DD__Clear(indent);
                                        }
                                    }
                                    // Every target branch ends here, whether or not anything was
                                    // pasted.
                                    return;
                                }

                                // No target under the release: it is logged and the shared
                                // trailing return follows.
                                DPrint_eyeCatcher(sprintf("{0}{1} Target not found", indent, theEvent.ToString()));
                            }
                            break;
                    }
                }

                // All menu, replace and multi-row paths end here, so the main switch below only
                // runs with the menu closed and no multi-row clipboard.
                if (DD__Debug)
                {
                    DPrint(sprintf("{0}{1} Need Target or dragging done:  ***********************", indent, theEvent.ToString()));
                }
                return;
            }

            // Main handling, reached with the operation menu closed.
            switch (theEvent)
            {
                case eDD__Event.Timer:
                    {
                        // Forced palm, pan or scroll modes make the timer do nothing.
                        if (doForcedPalm || doForcedPan || doForcedScrolling || doForcedScrollHorz)
                        {
                            if (local_DD__Debug)
                            {
                                DPrint(sprintf("{0}doing forced somthing, just bail out ", indent));
                            }
                        }
                        else
                        {
                            switch (DD__getState)
                            {
                                case eDD__State.DownOn_EqRowCmt:
                                case eDD__State.DownOn_EqCell:
                                case eDD__State.DownOn_RN_Resize:
                                case eDD__State.DownOn_Node:
                                case eDD__State.DownOn_Drawing:
                                case eDD__State.DownOn_Shape:
                                    // Touch-hold on a pressed item opens the operation menu for
                                    // the topmost object only when Allow_TouchHold_LeftClk is set;
                                    // with a mouse and no permission the hold is ignored. The
                                    // active node is cleared first and the hold time reset to 0,
                                    // so the hold fires once.
                                    if (hasMouse && !Allow_TouchHold_LeftClk)
                                    {
                                        if (local_DD__Debug)
                                        {
                                            DPrint(sprintf("{0} ignore touch-hold if have mouse ", indent));
                                        }
                                    }
                                    else if (Allow_TouchHold_LeftClk)
                                    {
                                        DPrint_eyeCatcher(sprintf("{0} open the opMenu from here {1}", indent, DD__getState));
                                        setActiveNode(indent, null);
                                        MyForms.Form_Editor.Button_OpMenu(indent, topMostBase, false, false);
                                        DD__setTouchHoldDownAt(indent, 0);
                                    }
                                    break;

                                // NeedTarget is served by the menu branches above, so reaching it
                                // here is flagged by an assertion.
                                case eDD__State.NeedTarget:
                                    DPrint_eyeCatcher(sprintf("{0}shouldn't be here due to new TT_diag mode: //TT-based-DDrop  ", indent));
                                    DebugStuff.MyDebug.DoAssert(false, "shouldn't be here due to new TT_diag mode: //TT-based-DDrop  ");
                                    break;

                                case eDD__State.Dragging:
                                    if (local_DD__Debug)
                                    {
                                        DPrint(sprintf("{0} dragging do nothing on timer ", indent));
                                    }
                                    break;

                                default:
                                    // Any other state: once DD__TimeStopped_delta reaches
                                    // kDelta_TargetAquired_sec, a copy of the touched item is
                                    // prepared and the operation menu opened, entering NeedTarget
                                    // with the op_menu draggable. Over a shape, grab bar or resize
                                    // button no menu opens, so those stay draggable.
                                    if (DD__TimeStopped_delta >= kDelta_TargetAquired_sec)
                                    {
                                        if (local_DD__Debug)
                                        {
                                            DPrint(sprintf("{0}topMostBase: '{1}'   DD__State: '{2}'        call getCopyToDrag", indent, topMostBase?.namedPtr, DD__getState));
                                        }
                                        if ((drawingShape != null) || (grabBar != null) || (resizeBut != null) || (drwResizeBut != null) || (drwAutoResizeBut != null))
                                        {
                                            if (local_DD__Debug)
                                            {
                                                DPrint(sprintf("{0}over somthing dragable, don't do the OpMenu", indent));
                                            }
                                        }
                                        else
                                        {
                                            bool copy_encountered;
                                            if (DD__OpMenu_getCopy(indent, topMostBase, page, rel_pt_out, out copy_encountered, local_DD__Debug))
                                            {
                                                if (DD__OpMenu_Open(indent, MyBase.getNonNull(eqRow, eqRowCmt, drawing), false, false))
                                                {
                                                    DD__setState(indent, eDD__State.NeedTarget);
                                                    DD__setStateDraggable(indent, eDD__StateDraggable.op_menu);
                                                }
                                                else
                                                {
                                                    DPrint_eyeCatcher(sprintf("{0}Could not modify copy to paste:  {1}", indent, ActiveNode?.namedPtr));
                                                }
                                                if (local_DD__Debug)
                                                {
                                                    DPrint(sprintf("{0}DD__State: '{1}'       Have copy, set first state", indent, DD__getState));
                                                }
                                            }
                                            else
                                            {
                                                DPrint_eyeCatcher(sprintf("{0}Could not get copy:  {1}", indent, ActiveNode?.namedPtr));
                                            }
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                    break;

                // Normal press. Nothing under the point clears the drag data and ends the call.
                case eDD__Event.TouchDown:
                    {
                        DD__OverDrawing = drawing != null;
                        if (topMostBase == null)
                        {
                            if (local_DD__Debug)
                            {
                                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}Nothing touched, do nothing", indent));
                            }
                            DD__Clear(indent);
                            return;
                        }

                        // Forced modes pick the drag kind before anything else: palm drags the
                        // diagram by its grab bar when its window allows dragging, and pan and
                        // scroll modes drag the page, with scrolling two-dimensional in read-only
                        // phone mode. Each also tells the caller to turn menus and keyboard off.
                        if (page != null)
                        {
                            if (doForcedPalm)
                            {
                                bool? dragN;
                                dragN = logicalDiag?.Get_myLogDiagWin()?.dragAllowed;
                                if (dragN == true)
                                {
                                    DD__setState(indent, eDD__State.Dragging);
                                    DD__setStateDraggable(indent, eDD__StateDraggable.grabBar);
                                    DD__DraggedStuff.setDraggedPage(indent, logicalDiag);
                                }
                                keyBehavior = eKeyBehavior.Menus_Off | eKeyBehavior.TurnKeyboard_Off;
                            }
                            else if (doForcedPan)
                            {
                                DD__setState(indent, eDD__State.Dragging);
                                DD__setStateDraggable(indent, eDD__StateDraggable.pan);
                                DD__DraggedStuff.setDraggedPage(indent, logicalDiag);
                                keyBehavior = eKeyBehavior.Menus_Off | eKeyBehavior.TurnKeyboard_Off;
                            }
                            else if (doForcedScrolling)
                            {
                                DD__setState(indent, eDD__State.Dragging);
                                if (APP.isPhone_ReadOnly)
                                {
                                    DD__setStateDraggable(indent, eDD__StateDraggable.scroll_2D);
                                }
                                else
                                {
                                    DD__setStateDraggable(indent, eDD__StateDraggable.scroll);
                                }
                                DD__DraggedStuff.setDraggedPage(indent, logicalDiag);
                                keyBehavior = eKeyBehavior.Menus_Off | eKeyBehavior.TurnKeyboard_Off;
                            }
                            else if (doForcedScrollHorz)
                            {
                                DD__setState(indent, eDD__State.Dragging);
                                DD__setStateDraggable(indent, eDD__StateDraggable.scrollHorz);
                                DD__DraggedStuff.setDraggedPage(indent, logicalDiag);
                                keyBehavior = eKeyBehavior.Menus_Off | eKeyBehavior.TurnKeyboard_Off;
                            }
                        }

                        // Without a forced mode and outside leader-line drawing, the press is
                        // classified. A press during a continuing free-draw, grab-bar, scroll or
                        // pan drag, or on a selection-rectangle handle, leaves the state as it is.
                        if (((!doForcedPalm) && (!doForcedPan) && (!doForcedScrolling) && (!doForcedScrollHorz) &&
                            (DD__isStateDraggable(eDD__StateDraggable.drawingLeaderLine) == false)))
                        {
                            if (local_DD__Debug)
                            {
                                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}DD__State: {1}     ", indent, DD__getStateStr));
                            }

                            if (!(DD__isState(eDD__State.Dragging) &&
                                (DD__isStateDraggable(eDD__StateDraggable.freeDraw) ||
                                DD__isStateDraggable(eDD__StateDraggable.freeDraw_erase) ||
                                DD__isStateDraggable(eDD__StateDraggable.grabBar) ||
                                DD__isStateDraggable(eDD__StateDraggable.scroll) ||
                                DD__isStateDraggable(eDD__StateDraggable.scroll_2D) ||
                                DD__isStateDraggable(eDD__StateDraggable.pan) ||
                                DD__isStateDraggable(eDD__StateDraggable.scrollHorz))))
                            {
                                if (!DD__isState(eDD__State.DownOn_SelectRect_TL) && !DD__isState(eDD__State.DownOn_SelectRect_BR))
                                {
                                    // The branches below are tried in order and the first filled
                                    // slot wins, so a shape handle beats a resize button, which
                                    // beats a button, a grab bar, a label, a balance cell, a node,
                                    // a cell, a drawing and then the row kinds.
                                    if (drawingShape != null)
                                    {
                                        // Pressing a shape in a drawing other than the selected
                                        // one deselects the old form and selects this drawing.
                                        if (drawing != null && (Selected_Drawing != drawing))
                                        {
                                            UnSelectForm(indent);
                                            setSelected_Drawing(indent, drawing);
                                        }
                                        // A shape with no handle under the press is not grabbed
                                        // and the state stays as it was.
                                        if (drawingShape.cursorTouched == null)
                                        {
                                            if (local_DD__Debug)
                                            {
                                                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}DD__State: {1}     shape.cursorTouched == null", indent, DD__getStateStr));
                                            }
                                        }
                                        else
                                        {
                                            // The original location is recorded for the pressed
                                            // shape and for every selected shape so a move can be
                                            // drawn against it; grid shapes take their location
                                            // from their fixed grid position. DownOn_Shape is then
                                            // entered with the press point, with the drawing as
                                            // container and the shape as node.
                                            DD__DownOnThisShape = drawingShape;
                                            MyPoint pt = DD__DownOnThisShape.myLoc_Copy;
                                            if (drawingShape.myShape == MyBase.eDrawMode_Shape.eGrid)
                                            {
                                                pt = drawing.getPtFromGrid(DD__DownOnThisShape.getGrid_fixed_X, DD__DownOnThisShape.getGrid_fixed_Y);
                                            }
                                            DD__DownOnThisShape.setmyOriginalLoc(indent, pt); // rubberband needs to know
                                            if (isValid(drawing.Selected_Shapes, 1))
                                            {
                                                var iter = new MyForEach<MyBase>(drawing.Selected_Shapes.ToArray());
                                                while (iter.inRange)
                                                {
                                                    MyDrawnShape child = (MyDrawnShape)iter.current;
                                                    MyPoint pta = child.myLoc_Copy;
                                                    if (child.myShape == MyBase.eDrawMode_Shape.eGrid)
                                                    {
                                                        pta = Selected_Drawing.getPtFromGrid(child.getGrid_fixed_X, child.getGrid_fixed_Y);
                                                    }
                                                    child.setmyOriginalLoc(indent, pta);
                                                    iter.next();
                                                }
                                            }

                                            DD__setState(indent, eDD__State.DownOn_Shape, touchedPt);
                                            DD__setStateDraggable(indent, doLine ? eDD__StateDraggable.drawingNoteLine : eDD__StateDraggable.drawingShape);
                                            DD__DownOnThisMB = drawing;
                                            DD__DownOnThisNode = drawingShape;
                                        }
                                    }
                                    else if (resizeBut != null)
                                    {
                                        // A resize button starts its drag at once, with no DownOn
                                        // stage, after taking the page diagram out of the cascade.
                                        page?.Get_myPageDiag()?.setisCascaded(indent, false);
                                        DD__DraggedStuff.setResizeBut(indent, resizeBut);

                                        DD__setState(indent, eDD__State.Dragging);
                                        DD__setStateDraggable(indent, eDD__StateDraggable.resizeBut);
                                    }
                                    else if (rowNote_ResizeBut != null)
                                    {
                                        // The row-note resize button starts its drag at once in
                                        // the same way.
                                        page?.Get_myPageDiag()?.setisCascaded(indent, false);
                                        DD__DraggedStuff.setRowNoteResizeBut(indent, rowNote_ResizeBut);

                                        DD__setState(indent, eDD__State.Dragging);
                                        DD__setStateDraggable(indent, eDD__StateDraggable.rn_resize);
                                    }
                                    else if (drwResizeBut != null)
                                    {
                                        // The drawing resize button starts a drawingBorder drag;
                                        // panning does nothing for it and the resize is applied on
                                        // release.
                                        DD__DraggedStuff.setDrawing(indent, drawing);

                                        DD__setState(indent, eDD__State.Dragging);
                                        DD__setStateDraggable(indent, eDD__StateDraggable.drawingBorder);
                                    }
                                    else if (isMyButton != null)
                                    {
                                        // A button press sends MyNode_Down to its child node; a
                                        // repeatable node is recorded with the press point for
                                        // repeat handling.
                                        MyBase chance = topMostBase?.GetChild_myNode();
                                        if (chance != null)
                                        {
                                            ((MyNode)chance).MyNode_Down(indent, touchedPt);

                                            if (local_DD__Debug)
                                            {
                                                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}button down: {1}", indent, chance.namedPtr));
                                            }

                                            if (chance.isRepeatable)
                                            {
                                                if (local_DD__Debug)
                                                {
                                                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}set LB_Down_ForRepeatHandling  {1}", indent, chance.namedPtr));
                                                }
                                                LB_Down_ForRepeat = chance;
                                                LB_Down_ForRepeatHandling_pt = touchedPt;
                                            }
                                        }
                                    }
                                    else if (grabBar != null)
                                    {
                                        // Grab bar: the diagram becomes the dragged page and the
                                        // drag starts only if its window allows dragging; menus
                                        // and keyboard are turned off either way.
                                        if (logicalDiag != null)
                                        {
                                            APP.DD__DraggedStuff.setDraggedPage(indent, logicalDiag);
                                            MyLogicalDiagWinBase logWin = logicalDiag.Get_myLogDiagWin(false);
                                            if (logWin != null)
                                            {
                                                bool isDraggable = logWin.dragAllowed;
                                                if (isDraggable)
                                                {
                                                    DD__setState(indent, eDD__State.Dragging);
                                                    DD__setStateDraggable(indent, eDD__StateDraggable.grabBar);
                                                }
                                            }
                                        }
                                        keyBehavior = eKeyBehavior.Menus_Off | eKeyBehavior.TurnKeyboard_Off;
                                    }
                                    else if (eqLabel != null)
                                    {
                                        // A label press enters DownOn_EqLabel with the selectRect
                                        // draggable and clears the selected cell and active node.
                                        DD__setState(indent, eDD__State.DownOn_EqLabel);
                                        DD__setStateDraggable(indent, eDD__StateDraggable.selectRect);

                                        setSelected_Cell(indent, null);  // first time touch the eqLabel
                                        setActiveNode(indent, null);
                                    }
                                    else if ((cell != null) && (cell.myCol == MyEqRow.kBal_myCol))
                                    {
                                        // A cell in the balance column prepares a column drag; the
                                        // undo entry is appended on the press, before any width
                                        // changes.
                                        MyPage find_page = getTopmostMyPage();
                                        find_page?.Page_UndoXmlList_Append(indent);

                                        DD__setState(indent, eDD__State.DownOn_EqCell);
                                        DD__setStateDraggable(indent, eDD__StateDraggable.equityCell);

                                        setActiveNode(indent, null);
                                    }
                                    else if (rowNote_ResizeBut != null)
                                    {
                                        DD__setState(indent, eDD__State.DownOn_RN_Resize);
                                        DD__setStateDraggable(indent, eDD__StateDraggable.rn_resize);

                                        setActiveNode(indent, null);
                                    }
                                    else if (topMostBase is MyNode)
                                    {
                                        // Node press: the node and its cell are kept as the
                                        // origin, any old selection rectangle is cleared, and the
                                        // node is told at once that it is down; repeatable nodes
                                        // are recorded for repeat handling.
                                        DD__setState(indent, eDD__State.DownOn_Node, touchedPt);
                                        DD__setStateDraggable(indent, doLine ? eDD__StateDraggable.drawingNoteLine : eDD__StateDraggable.drawingShape);

                                        DD__DownOnThisNode = topMostBase;
                                        DD__DownOnThisMB = topMostBase.Get_myCell();  // save original cell here

                                        setRect_MouseMove(indent, null);
                                        clrSelRect_TopBottom(indent);

                                        ((MyNode)topMostBase).MyNode_Down(indent, touchedPt);   // for latency improvement

                                        if (topMostBase.isRepeatable)
                                        {
                                            if (local_DD__Debug)
                                            {
                                                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}set LB_Down_ForRepeatHandling  {1}", indent, topMostBase.namedPtr));
                                            }
                                            LB_Down_ForRepeat = topMostBase;
                                            LB_Down_ForRepeatHandling_pt = touchedPt;
                                        }
                                    }
                                    else if ((cell != null) && (drawing != null))
                                    {
                                        // A cell inside a drawing prepares a cell drag, with the
                                        // selected drawing as the origin container.
                                        DD__setState(indent, eDD__State.DownOn_Node, touchedPt);
                                        DD__setStateDraggable(indent, eDD__StateDraggable.drawingCell);

                                        DD__DownOnThisMB = Selected_Drawing;

                                        APP.DD__DraggedStuff.setDrawingCell(indent, cell);
                                        setSelected_Drawing(indent, Selected_Drawing);
                                        setActiveNode(indent, null);
                                    }
                                    else if (cell != null)
                                    {
                                        // A plain cell prepares a rectangle selection;
                                        // DownOnThisNode holds the touched child only when
                                        // something inside the cell was hit rather than the cell
                                        // itself.
                                        DD__setState(indent, eDD__State.DownOn_Node, touchedPt);
                                        DD__setStateDraggable(indent, eDD__StateDraggable.selectRect);

                                        if ((topMostBase is MyCell) == false)
                                        {
                                            DD__DownOnThisNode = topMostBase;
                                        }
                                        else
                                        {
                                            DD__DownOnThisNode = null;
                                        }
                                        setActiveNode(indent, null);                       // for op menu; we select the cell
                                        DD__DownOnThisMB = cell;
                                    }
                                    else if (drawing != null)
                                    {
                                        // On a drawing with an annotation shape mode on, the press
                                        // starts drawing that shape. Otherwise the drawing and its
                                        // row are selected, and the press becomes DownOn_Shape on
                                        // a shape or DownOn_Drawing on empty drawing area.
                                        if (doBrackTop || doBrackBot || doLineBot || doEllipse || doRectangle || doNoteLeader)
                                        {
                                            DD__setStateDraggable(indent, doLine ? eDD__StateDraggable.drawingNoteLine : eDD__StateDraggable.drawingShape);
                                            DD__setState(indent, eDD__State.DownOn_Node, touchedPt);
                                            DD__DownOnThisNode = topMostBase;
                                            setActiveNode(indent, null);
                                        }
                                        else
                                        {
                                            setSelected_Drawing(indent, drawing);
                                            setSelected_EqRowDrw(indent, drawing.Get_myEqRowDrw(), shifted);

                                            if (topMostBase is MyDrawnShape)
                                            {
                                                DD__setStateDraggable(indent, doLine ? eDD__StateDraggable.drawingNoteLine : eDD__StateDraggable.drawingShape);
                                                DD__setState(indent, eDD__State.DownOn_Shape, touchedPt);
                                                DD__DownOnThisNode = topMostBase;
                                            }
                                            else
                                            {
                                                DD__setState(indent, eDD__State.DownOn_Drawing, touchedPt);
                                                DD__DownOnThisNode = null;
                                            }
                                            setActiveNode(indent, null);
                                            DD__DownOnThisMB = drawing;
                                        }
                                    }
                                    else if (eqRow != null)
                                    {
                                        // A press elsewhere on an equation row clears highlights
                                        // of other rows and leaves both states Idle.
                                        if (local_DD__Debug)
                                        {
                                            DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1} select the whole row?", indent, topMostBase.namedPtr));
                                        }

                                        clrRow_Highlight_ifDifferent(indent, eqRow);

                                        DD__setState(indent, eDD__State.Idle);
                                        DD__setStateDraggable(indent, eDD__StateDraggable.Idle);

                                        setActiveNode(indent, null);
                                    }
                                    else if (eqRowCmt != null)
                                    {
                                        // Comment rows and comments enter DownOn_EqRowCmt; the
                                        // touched child is kept only when it is not the row or
                                        // comment itself.
                                        DD__setState(indent, eDD__State.DownOn_EqRowCmt, touchedPt);

                                        if ((topMostBase is MyEqRowCmt) == false)
                                        {
                                            DD__DownOnThisNode = topMostBase;
                                        }
                                        else
                                        {
                                            DD__DownOnThisNode = null;
                                        }
                                        setSelected_EqRowCmt(indent, eqRowCmt, kNotShifted);
                                        setActiveNode(indent, null);
                                    }
                                    else if (eqCmt != null)
                                    {
                                        DD__setState(indent, eDD__State.DownOn_EqRowCmt, touchedPt);

                                        if ((topMostBase is MyComment) == false)
                                        {
                                            DD__DownOnThisNode = topMostBase;
                                        }
                                        else
                                        {
                                            DD__DownOnThisNode = null;
                                        }
                                        setSelected_MyComment(indent, eqCmt, kNotShifted);

                                        setActiveNode(indent, null);
                                    }
                                }
                            }

                            // In note-line mode a press that did not start a note line shows a
                            // message on how to draw one.
                            if (doLine && !DD__isStateDraggable(eDD__StateDraggable.drawingNoteLine))
                            {
                                SendMsgBox_OK(indent, "To draw a Note Line", "touch a number/symbol", "Drag to another number/symbol.");
                            }
                        }
                    }
                    break;

                case eDD__Event.TouchUpRightClk:
                    {
                        // Right-click release. Forced modes do nothing.
                        if (doForcedPalm || doForcedPan || doForcedScrolling || doForcedScrollHorz)
                        {
                            if (local_DD__Debug)
                            {
                                DPrint(sprintf("{0}doing forced somthing, just bail out ", indent));
                            }
                        }
                        else
                        {
                            // Without edit permission, a right click copies the whole touched row,
                            // comment or drawing onto the multi-row clipboard instead of opening a
                            // menu.
                            bool doCheck = true;
                            if (!MyForms.Form_Editor.CheckHavePermission(indent, doCheck))
                            {
                                MyBase copyRow = MyBase.getNonNull(eqRow, eqRowCmt, eqRowDrwTxt, eqCmt);
                                copyRow = MyBase.getNonNull(copyRow, drawing);
                                CopyWholeRow_OntoMultiRow(indent, copyRow);
                            }
                            else
                            {
                                // With permission, a cursor is first placed inside stacks: near
                                // the left edge of a row note, on the touched side of a cell, in a
                                // text box, or at the right of a comment.
                                if (topMostBase is MyNode)
                                {
                                    if (local_DD__Debug)
                                    {
                                        DPrint(sprintf("{0}lb.myType.isMyNode  {1} ", indent, topMostBase.namedPtr));
                                    }
                                    DPrint(sprintf("{0}APP.New_ActiveNode:  {1}", indent, Dynamics.NamedPtr(New_ActiveNode)));
                                }
                                else if (topMostBase is MyStack)
                                {
                                    if (local_DD__Debug)
                                    {
                                        DPrint(sprintf("{0}isMyStack  {1} ", indent, topMostBase.namedPtr));
                                    }
                                    if (rel_pt_out != null)
                                    {
                                        if (rowNote != null)
                                        {
                                            clrCell_Highlight_ifDifferent(indent, cell);
                                            clrComment_Highlight_ifDifferent(indent, eqCmt);
                                            MyBase leftCursor = rowNote.GetCursorFar(indent, eCursorLoc.Left);
                                            if (local_DD__Debug)
                                            {
                                                DPrint(sprintf("{0}{1} select the rowNote and pick a cursor on left side ", indent, rowNote.namedPtr));
                                            }
                                            // The cursor goes one step right of the row note's
                                            // leftmost cursor.
                                            Set_NewActiveNode(indent, leftCursor?.NextCursor(indent, eCursorLoc.Right, null, false));
                                        }
                                        else if (cell != null)
                                        {
                                            clrCell_Highlight_ifDifferent(indent, cell);
                                            clrComment_Highlight_ifDifferent(indent, eqCmt);
                                            eCursorLoc near_cursor = getCellSideTouched(indent, cell, rel_pt_out);
                                            if (local_DD__Debug)
                                            {
                                                DPrint(sprintf("{0}{1} select the cell and pick a cursor on side: {2}      {3}",
                                                    indent, topMostBase.namedPtr, near_cursor.ToString(), rel_pt?.ToString()));
                                            }
                                            MyBase nearCursor = cell.GetCursorFar(indent, near_cursor);
                                            Set_NewActiveNode(indent, nearCursor);
                                        }
                                        else if (textBox != null)
                                        {
                                            setSelected_Cell(indent, null);
                                            setSelected_MyComment(indent, null, kNotShifted);
                                            setSelected_MyTextBox(indent, textBox);
                                            eCursorLoc near_cursor = eCursorLoc.Right;
                                            if (local_DD__Debug)
                                            {
                                                DPrint(sprintf("{0}{1} select the textBox and pick a cursor on side: {2}      {3}",
                                                    indent, topMostBase.namedPtr, near_cursor.ToString(), rel_pt?.ToString()));
                                            }
                                            textBox.myControl_TextBox?.HandleTouch(indent);
                                        }
                                        else if (eqCmt != null)
                                        {
                                            setSelected_Cell(indent, null);
                                            setSelected_MyComment(indent, eqCmt, kNotShifted);
                                            eCursorLoc near_cursor = eCursorLoc.Right;
                                            if (local_DD__Debug)
                                            {
                                                DPrint(sprintf("{0}{1} select the eqCmt and pick a cursor on side: {2}      {3}",
                                                    indent, topMostBase.namedPtr, near_cursor.ToString(), rel_pt?.ToString()));
                                            }
                                            MyBase nearCursor = eqCmt.GetCursorFar(indent, near_cursor);
                                            Set_NewActiveNode(indent, nearCursor);
                                        }
                                    }
                                    DPrint(sprintf("{0}APP.New_ActiveNode:  {1}", indent, Dynamics.NamedPtr(New_ActiveNode)));
                                }

                                DPrint(sprintf("{0}APP.New_ActiveNode:  {1}", indent, Dynamics.NamedPtr(New_ActiveNode)));
                                DPrint(sprintf("{0}APP.ActiveNode:      {1}", indent, ActiveNode?.namedPtr));
                                // The pending or current active node becomes the operation menu's
                                // last cursor and is then cleared, so the menu acts on that
                                // position.
                                if (New_ActiveNode != null)
                                {
                                    DPrint(sprintf("{0}APP.New_ActiveNode:  {1}", indent, Dynamics.NamedPtr(New_ActiveNode)));
                                    MyOp.setlastCursor(indent, (MyBase)New_ActiveNode);
                                    setNew_ActiveNode(indent, null);
                                    setActiveNode(indent, null);
                                }
                                else if (ActiveNode != null)
                                {
                                    DPrint(sprintf("{0}APP.ActiveNode:  {1}", indent, ActiveNode.namedPtr));
                                    MyOp.setlastCursor(indent, ActiveNode);
                                    setActiveNode(indent, null);
                                }

                                // Over a drawing, the drawing menu opens: the drawing is the
                                // source, the reason is drawing, and the drop point is saved;
                                // success enters NeedTarget with the op_menu draggable.
                                if (drawing != null)
                                {
                                    setSelected_Drawing(indent, drawing);
                                    DD__Source.setAll(indent, drawing);
                                    MyOp.DD__setOpMenuReason(indent, MyOp.eOMReason.drawing, null);
                                    DD__setSavedRelativePt(indent, rel_pt_out);
                                    if (DD__OpMenu_Open(indent, eqRowDrwTxt, true, false))
                                    {
                                        DD__setState(indent, eDD__State.NeedTarget);
                                        DD__setStateDraggable(indent, eDD__StateDraggable.op_menu);
                                    }
                                    else
                                    {
                                        DPrint_eyeCatcher(sprintf("{0}Could not modify copy to paste:  {1}", indent, ActiveNode?.namedPtr));
                                    }
                                }
                                else
                                {
                                    // Elsewhere a copy of the touched item is prepared. With rows
                                    // selected they are copied and a refresh queued; otherwise the
                                    // row menu opens, enters NeedTarget, and makes the
                                    // Equation_row entry current when the menu has one. If no copy
                                    // is possible, the drawing or row is only selected.
                                    bool copy_encountered;
                                    if (DD__OpMenu_getCopy(indent, topMostBase, page, rel_pt_out, out copy_encountered, local_DD__Debug))
                                    {
                                        if (isValid(Selected_Row_List, 1))
                                        {
                                            MyForms.Form_Editor.CopySelOrCellOrCmt(indent, true, false);
                                            addMyToDo(indent, eToDo.eRefreshMB, TopLevel_VS);
                                        }
                                        else if (DD__OpMenu_Open(indent, MyBase.getNonNull(eqRow, eqRowCmt), true, false))
                                        {
                                            DD__setState(indent, eDD__State.NeedTarget);
                                            DD__setStateDraggable(indent, eDD__StateDraggable.op_menu);
                                            MyRowStk eqRowStk = DD__TT_OpMenu.getRowStk_for(indent, MyOp.eOp.Equation_row);
                                            if (eqRowStk != null)
                                            {
                                                DD__TT_OpMenu.setCurrentRS_eq_or_row(indent, eqRowStk);
                                            }
                                            addMyToDo(indent, eToDo.eRefreshMB, DD__OpMenu_Diag);
                                        }
                                        else
                                        {
                                            DPrint_eyeCatcher(sprintf("{0}Could not modify copy to paste:  {1}", indent, ActiveNode?.namedPtr));
                                        }
                                    }
                                    else if (drawing != null)
                                    {
                                        setSelected_Drawing(indent, drawing);
                                    }
                                    else if (eqRow != null)
                                    {
                                        setSelected_EqRow(indent, eqRow, kNotShifted);
                                    }
                                }
                            }
                        }
                    }
                    break;

                case eDD__Event.TouchUp:
                    {
                        // Normal release: drop targets are cleared, then the release finishes the
                        // current state.
                        if (DD__Debug)
                        {
                            DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1} handle touchUp here", indent, theEvent.ToString()));
                        }

                        MyCell cell_touched = null;
                        // Pending drop targets from the drag are cleared here so they do not carry
                        // into the next drag.
                        if (DD__Target_MB != null)
                        {
                            DebugStuff.MyDebug.DPrint(sprintf("{0} {1}", indent, DD__Target_MB.namedPtr));
                            if (cell_touched == null)
                            {
                                cell_touched = DD__Target_Info.Cell;
                            }
                            DD__setTarget_MB(indent, null);
                        }
                        if (DD__Target_EqRow != null)
                        {
                            DebugStuff.MyDebug.DPrint(sprintf("{0} {1}", indent, DD__Target_EqRow.namedPtr));
                            if (cell_touched == null)
                            {
                                cell_touched = DD__Target_Info.Cell;
                            }
                            DD__setTarget_EqRow(indent, null);
                        }
                        if (DD__Target_EqRowDrw != null)
                        {
                            DebugStuff.MyDebug.DPrint(sprintf("{0} {1}", indent, DD__Target_EqRowDrw.namedPtr));
                            if (cell_touched == null)
                            {
                                cell_touched = DD__Target_Info.Cell;
                            }
                            DD__setTarget_EqRowDrw(indent, null);
                        }
                        if (DD__Target_SelList != null)
                        {
                            DebugStuff.MyDebug.DPrint(sprintf("{0} {1}", indent, DD__Target_SelList.Count));

                            if (cell_touched == null)
                            {
                                cell_touched = DD__Target_Info.Cell;
                            }
                            DD__setTarget_SelList(indent, null, null);
                        }

                        // Temporary note shapes used as live previews are dropped on every
                        // release.
                        if (page != null)
                        {
                            page.temp_NoteShape = null;
                            page.active_temp_NoteShape = null;
                        }

                        // In select-shape mode, a release after a press on a node or shape
                        // collects the note shapes in the selection and ends the call, before the
                        // resets at the end of the touch-up handling.
                        if (doSelectShape)
                        {
                            if (DD__isState(eDD__State.DownOn_Node) ||
                                DD__isState(eDD__State.DownOn_Shape))
                            {
                                if (local_DD__Debug)
                                {
                                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}Selecting Note Shapes",
                                        indent));
                                }
                                page.get_NoteShapesInSelected(indent, topMostBase);
                                return;
                            }
                        }

                        switch (DD__getState)
                        {
                            case eDD__State.NeedTarget:
                                if (local_DD__Debug)
                                {
                                    DPrint(sprintf("{0}DD__State: {1}  ", indent, DD__getState, effective_PageDiag?.myX, effective_PageDiag?.myY));
                                }
                                break;

                            // Finishing a drag: each draggable kind applies its final step, then
                            // the state goes to Idle and the dragged data is cleared. Free
                            // drawing, erasing and the start of a note leader return early and
                            // skip that reset.
                            case eDD__State.Dragging:
                                {
                                    switch (DD__getStateDraggable)
                                    {
                                        // op_menu drag: outside a drawing the menu dialog is
                                        // closed; inside a drawing it stays open.
                                        case eDD__StateDraggable.op_menu:
                                            {
                                                if (drawing != null)
                                                {
                                                    if (local_DD__Debug)
                                                    {
                                                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}DD__State: {1}     just leave as we do those real-time",
                                                            indent, DD__getState
                                                            ));
                                                    }
                                                }
                                                else
                                                {
                                                    Dialog_Off(indent, DD__OpMenu_Diag);
                                                }
                                            }
                                            break;

                                        // Balance column release: delta_x is the horizontal
                                        // distance from the stored origin. Example: origin X 300
                                        // and release X 320 give 20, which is added to total_delta
                                        // and applied to the section, and the origin becomes the
                                        // release point. Layout, undo entry, autosave and refresh
                                        // follow only when delta_x is nonzero and an equation row
                                        // is under the release.
                                        case eDD__StateDraggable.equityCell:
                                            {
                                                if (local_DD__Debug)
                                                {
                                                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} doing: {1}", indent, DD__getStateStr));
                                                }

                                                int delta_x = touchedPt.X - MyView_Stk.Orig_Global_Pt.X;

                                                if (eqRow != null)
                                                {
                                                    MySection section_found = section;

                                                    if (local_DD__Debug)
                                                    {
                                                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} {1}  moving Equality column:  ", indent, delta_x));
                                                    }

                                                    if (delta_x != 0)
                                                    {
                                                        MyView_Stk.total_delta += (delta_x);

                                                        section_found.resizeForBalance(indent, delta_x);

                                                        // Updating just the original setOrig_Pt causes a delayed update on the y axis
                                                        MyView_Stk.setOrig_Pt(indent, touchedPt);

                                                        section_found.Get_myView_Stk().CalcSizeLayout(indent, eDebug.Turn_Off);

                                                        page?.Page_UndoXmlList_Append(indent);
                                                        DoAutoSave_Local(indent);

                                                        addMyToDo(indent, eToDo.eRefreshMB, section_found.Get_myView_Stk());
                                                    }
                                                }
                                            }
                                            break;

                                        // Grab bar release: the page is dragged to its final
                                        // position.
                                        case eDD__StateDraggable.grabBar:
                                            {
                                                if (local_DD__Debug)
                                                {
                                                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} doing: {1}:{2}", indent, DD__getStateStr, DD__getStateDraggableStr));
                                                }

                                                if (APP.DD__DraggedStuff.DraggedPage != null)
                                                {
                                                    doDragPage(indent, touchedPt, APP.DD__DraggedStuff.DraggedPage);
                                                }
                                            }
                                            break;

                                        // Pan release: the page gets its final pan step.
                                        case eDD__StateDraggable.pan:
                                            {
                                                if (local_DD__Debug)
                                                {
                                                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} doing: {1}:{2}", indent, DD__getStateStr, DD__getStateDraggableStr));
                                                }

                                                if (APP.DD__DraggedStuff.DraggedPage != null)
                                                {
                                                    doScrollPage_pan(indent, touchedPt, APP.DD__DraggedStuff.DraggedPage);
                                                }
                                            }
                                            break;

                                        // Vertical scroll release: final scroll step, then a local
                                        // autosave and the scroll button handler.
                                        case eDD__StateDraggable.scroll:
                                            {
                                                if (local_DD__Debug)
                                                {
                                                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} doing: {1}:{2}", indent, DD__getStateStr, DD__getStateDraggableStr));
                                                }

                                                if (APP.DD__DraggedStuff.DraggedPage != null)
                                                {
                                                    doScrollPage_vert(indent, touchedPt, APP.DD__DraggedStuff.DraggedPage);
                                                }
                                                DoAutoSave_Local(indent);
                                                MyForms.Form_Editor.BT_Clk__scrollVertBut(indent);
                                            }
                                            break;

                                        // Two-dimensional scroll release: a vertical scroll plus
                                        // the balance column shift computed as for equityCell,
                                        // then an autosave and a page refresh.
                                        case eDD__StateDraggable.scroll_2D:
                                            {
                                                if (local_DD__Debug)
                                                {
                                                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} doing: {1}:{2}", indent, DD__getStateStr, DD__getStateDraggableStr));
                                                }

                                                if (APP.DD__DraggedStuff.DraggedPage != null)
                                                {
                                                    doScrollPage_vert(indent, touchedPt, APP.DD__DraggedStuff.DraggedPage);
                                                }

                                                int delta_x = touchedPt.X - MyView_Stk.Orig_Global_Pt.X;

                                                if (eqRow != null)
                                                {
                                                    MySection section_found = section;

                                                    if (local_DD__Debug)
                                                    {
                                                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} {1}  moving Equality column:  ", indent, delta_x));
                                                    }

                                                    if (delta_x != 0)
                                                    {
                                                        MyView_Stk.total_delta += (delta_x);

                                                        section_found.resizeForBalance(indent, delta_x);

                                                        // Updating just the original setOrig_Pt causes a delayed update on the y axis
                                                        MyView_Stk.setOrig_Pt(indent, touchedPt);

                                                        section_found.Get_myView_Stk().CalcSizeLayout(indent, eDebug.Turn_Off);

                                                        page?.Page_UndoXmlList_Append(indent);
                                                        DoAutoSave_Local(indent);
                                                    }
                                                }

                                                DoAutoSave_Local(indent);
                                                addMyToDo(indent, eToDo.eRefreshMB, page?.Get_myView_Stk());
                                            }
                                            break;

                                        // Horizontal scroll release: the page is scrolled and its
                                        // diagram window moved to the page's location, with a size
                                        // taken from the page rectangle.
                                        case eDD__StateDraggable.scrollHorz:
                                            {
                                                if (local_DD__Debug)
                                                {
                                                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} doing: {1}:{2}", indent, DD__getStateStr, DD__getStateDraggableStr));
                                                }

                                                if (APP.DD__DraggedStuff.DraggedPage != null)
                                                {
                                                    MyPoint new_pt = doScrollPage_horz(indent, touchedPt, APP.DD__DraggedStuff.DraggedPage);

                                                    MyRectangle myRect = new MyRectangle(APP.DD__DraggedStuff.DraggedPage.myRect);
                                                    myRect.X += new_pt.X;

                                                    APP.DD__DraggedStuff.DraggedPage?.Get_myLogDiagWin()?.myMove(indent, APP.DD__DraggedStuff.DraggedPage.myLoc_Copy, myRect.ToSize());
                                                }
                                                addMyToDo(indent, eToDo.eRefreshMB, page?.Get_myView_Stk());
                                            }
                                            break;

                                        // Resize button release: the last resize step runs, the
                                        // window's stored original rectangle is cleared, and an
                                        // undo entry is appended.
                                        case eDD__StateDraggable.resizeBut:
                                            {
                                                if (local_DD__Debug)
                                                {
                                                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} doing: {1}:{2}", indent, DD__getStateStr, DD__getStateDraggableStr));
                                                }

                                                MyLogicalDiagWinBase myLogicalDiag;
                                                myLogicalDiag = MyView_Stk.doResize(indent, touchedPt, APP.DD__DraggedStuff.ResizeBut);
                                                myLogicalDiag?.setmyOriginalRect(indent, null);
                                                page?.Page_UndoXmlList_Append(indent);
                                            }
                                            break;

                                        // Drawing border release: this is the only place the
                                        // drawing resize is applied, since panning skips it.
                                        case eDD__StateDraggable.drawingBorder:
                                            if (local_DD__Debug)
                                            {
                                                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} doing: {1}:{2}", indent, DD__getStateStr, DD__getStateDraggableStr));
                                            }
                                            MyView_Stk.doDrawingResize(indent, touchedPt, APP.DD__DraggedStuff.Drawing, true);

                                            page?.Page_UndoXmlList_Append(indent);
                                            DoAutoSave_Local(indent);
                                            break;

                                        // Leader line release: it attaches to the node or shape
                                        // under the release, else to the last temporary note
                                        // shape, else to the last end object; with none of these a
                                        // message explains how to attach it. The temporary leader
                                        // and the selections are cleared and the editor escape
                                        // runs without clearing.
                                        case eDD__StateDraggable.drawingLeaderLine:
                                            {
                                                if (page != null)
                                                {
                                                    if ((topMostBase is MyNode) || (topMostBase is MyDrawnShape))
                                                    {
                                                        page?.AddNoteLeader(indent, topMostBase);
                                                    }
                                                    else if (page.temp_NoteShape__last != null)
                                                    {
                                                        page?.AddNoteShape(indent, page.temp_NoteShape__last);
                                                    }
                                                    else if (page.endMB__last != null)
                                                    {
                                                        page?.AddNoteLeader(indent, page.endMB__last);
                                                    }
                                                    else
                                                    {
                                                        SendMsgBox_OK(indent, "Release mouse/touch over a number/letter/symbol",
                                                            "to attach the end of the Note Line",
                                                            "Line will switch to permanent dark color when",
                                                            "over a valid number/letter/symbol");
                                                    }

                                                    page.active_temp_leader = null;
                                                    page?.clearSelections(indent);

                                                    bool doClear = false; // need to not clear so we can see what we just did.
                                                    MyForms.Form_Editor.Editor_DoEsc(indent, doClear);
                                                }
                                            }
                                            break;

                                        // Note line release: it joins the pressed item and the
                                        // released node or shape when they differ, else the last
                                        // temporary note shape is kept; otherwise a message
                                        // explains how to attach it.
                                        case eDD__StateDraggable.drawingNoteLine:
                                            {
                                                if (page != null)
                                                {
                                                    MyBase downOn = MyBase.getNonNull(DD__DownOnThisNode, DD__DownOnThisShape);

                                                    if (((topMostBase is MyNode) || (topMostBase is MyDrawnShape)) &&
                                                        (downOn != null) && ((object)downOn != (object)topMostBase))
                                                    {
                                                        page.AddNoteShape(indent, downOn, topMostBase, null, null);
                                                    }
                                                    else if (page.temp_NoteShape__last != null)
                                                    {
                                                        page.AddNoteShape(indent, page.temp_NoteShape__last);
                                                    }
                                                    else
                                                    {
                                                        SendMsgBox_OK(indent, "Release mouse/touch over a number/letter/symbol",
                                                            "to attach the end of the Note Line",
                                                            "Line will switch to permanent dark color when",
                                                            "over a valid number/letter/symbol");
                                                    }

                                                    page?.clearSelections(indent);

                                                    bool doClear = false; // need to not clear so we can see what we just did.
                                                    MyForms.Form_Editor.Editor_DoEsc(indent, doClear);
                                                }
                                            }
                                            break;

                                        // Rectangle selection release: the final selection is
                                        // made, then either the cursor is placed, note shapes are
                                        // collected, or an annotation shape is built from the
                                        // corners of the selection.
                                        case eDD__StateDraggable.selectRect:
                                            {
                                                if (page != null)
                                                {
                                                    if (local_DD__Debug)
                                                    {
                                                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} doing: {1}:{2}", indent, DD__getStateStr, DD__getStateDraggableStr));
                                                    }

                                                    if ((cell != null) || (drawing != null) || (eqCmt != null))
                                                    {
                                                        if (local_DD__Debug)
                                                        {
                                                            DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} have row: {1}        {2}{3}",
                                                               indent, cell?.namedPtr, eqCmt?.namedPtr, drawing?.namedPtr)
                                                                );
                                                        }

                                                        bool isLabelled = true;
                                                        doSelectRect(indent, topMostBase, rel_pt, effective_PageDiag, theVS, page, eqLabel, eqRow, eqRowCmt, eqCmt, cell, shifted, isPanning, isLabelled, false);

                                                        if (DD__haveSelections(indent, page) || ((drawing != null) && isValid(drawing.Selected_Shapes, 1)))
                                                        {
                                                            MyBase lb = null;
                                                            // The cursor goes to the last cursor in the
                                                            // selection for a rightward drag and to the first
                                                            // for a leftward one.
                                                            if (Rect_MouseMoving_right)
                                                            {
                                                                lb = MyBase.getNonNull(cell, eqCmt, drawing).getLast_CursorInSelections(indent);
                                                            }
                                                            else
                                                            {
                                                                lb = MyBase.getNonNull(cell, eqCmt, drawing).getFirst_CursorInSelections(indent);
                                                            }
                                                            if (doSelectShape)
                                                            {
                                                                if (local_DD__Debug)
                                                                {
                                                                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}Selecting Note Shapes",
                                                                        indent));
                                                                }
                                                                page.get_NoteShapesInSelected(indent, null);
                                                            }
                                                            else if (doBrackTop || doBrackBot || doLineBot || doEllipse || doRectangle || doNoteLeader)
                                                            {
                                                                if (local_DD__Debug)
                                                                {
                                                                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}Adding Note Shape",
                                                                        indent));
                                                                }
                                                                MyRectangle p_r = null;
                                                                MyBase p_tl;
                                                                MyBase p_tr;
                                                                MyBase p_bl;
                                                                MyBase p_br;

                                                                p_r = page.get_CornersOfSelections(indent, out p_tl, out p_tr, out p_bl, out p_br);

                                                                if (p_r != null)
                                                                {
                                                                    if (doNoteLeader)
                                                                    {
                                                                        page.AddNoteShapeTemp(indent, p_tl, p_tr, p_bl, p_br);
                                                                    }
                                                                    else
                                                                    {
                                                                        page.AddNoteShape(indent, p_tl, p_tr, p_bl, p_br);
                                                                    }
                                                                }

                                                                page.clearSelections(indent);

                                                                // A note leader starts as a temporary shape: the
                                                                // draggable switches to drawingLeaderLine and the
                                                                // return skips the Idle reset, so the next panning
                                                                // draws the leader and the next release attaches it.
                                                                if (doNoteLeader)
                                                                {
                                                                    DD__setStateDraggable(indent, eDD__StateDraggable.drawingLeaderLine);
                                                                    addMyToDo(indent, eToDo.eRefreshMB, page?.Get_myView_Stk());
                                                                    return;
                                                                }

                                                                bool doClear = false; // need to not clear so we can see what we just did.
                                                                MyForms.Form_Editor.Editor_DoEsc(indent, doClear);

                                                                page.clearBitmapCache(indent);  // to prevent blurring
                                                                addMyToDo(indent, eToDo.eRefreshMB, page?.Get_myView_Stk());
                                                            }
                                                            else if (lb != null)
                                                            {
                                                                setNew_ActiveNode(indent, lb);
                                                            }
                                                            else
                                                            {
                                                                if (local_DD__Debug)
                                                                {
                                                                    DebugStuff.MyDebug.DPrint_eyeCatcher(DebugStuff.Global.sprintf("{0} Cursor not set: {1}",
                                                                       indent, lb?.namedPtr));
                                                                }
                                                            }
                                                        }
                                                    }

                                                    addMyToDo(indent, eToDo.eRefreshMB, page?.Get_myView_Stk());
                                                }
                                            }
                                            break;

                                        // Corner handle release: the rectangle is rebuilt from the
                                        // fixed corner and the release point, exactly as during
                                        // the corner drag, and then the same selection follow-up
                                        // runs.
                                        case eDD__StateDraggable.selectRect_TL:
                                        case eDD__StateDraggable.selectRect_BR:
                                            {
                                                if (local_DD__Debug)
                                                {
                                                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} doing: {1}:{2}", indent, DD__getStateStr, DD__getStateDraggableStr));
                                                }

                                                if ((cell != null) || (eqCmt != null) || (drawing != null))
                                                {
                                                    if (local_DD__Debug)
                                                    {
                                                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} have row: {1}        {2}",
                                                           indent, cell?.namedPtr, eqCmt?.namedPtr)
                                                            );
                                                    }

                                                    MyPoint TopLeftPt;
                                                    MyPoint BotRtPt;

                                                    if (DD__isStateDraggable(eDD__StateDraggable.selectRect_TL))
                                                    {
                                                        BotRtPt = new MyPoint(APP.selectionRect_BotRt);
                                                        TopLeftPt = new MyPoint(touchedPt);
                                                    }
                                                    else
                                                    {
                                                        TopLeftPt = new MyPoint(APP.selectionRect_TopLt);
                                                        BotRtPt = new MyPoint(touchedPt);
                                                    }

                                                    int cornerX = Math.Min(TopLeftPt.X, BotRtPt.X);
                                                    int cornerY = Math.Min(TopLeftPt.Y, BotRtPt.Y);
                                                    int w = Math.Abs(BotRtPt.X - TopLeftPt.X);
                                                    int h = Math.Abs(BotRtPt.Y - TopLeftPt.Y);
                                                    setRect_MouseMove(indent, new MyRectangle(cornerX, cornerY, w, h));

                                                    bool isLabelled = true;
                                                    doSelectRect(indent, topMostBase, rel_pt, effective_PageDiag, theVS, page, eqLabel, eqRow, eqRowCmt, eqCmt, cell, shifted, isPanning, isLabelled, false);

                                                    // Unlike the plain rectangle release, only page
                                                    // selections count here; shapes selected in a
                                                    // drawing alone do not trigger the follow-up.
                                                    if (DD__haveSelections(indent, page))
                                                    {
                                                        MyBase lb = null;
                                                        if (Rect_MouseMoving_right)
                                                        {
                                                            lb = MyBase.getNonNull(cell, eqCmt, drawing).getLast_CursorInSelections(indent);
                                                        }
                                                        else
                                                        {
                                                            lb = MyBase.getNonNull(cell, eqCmt, drawing).getFirst_CursorInSelections(indent);
                                                        }
                                                        if (lb != null)
                                                        {
                                                            setNew_ActiveNode(indent, lb);
                                                        }
                                                        else
                                                        {
                                                            if (local_DD__Debug)
                                                            {
                                                                DebugStuff.MyDebug.DPrint_eyeCatcher(DebugStuff.Global.sprintf("{0} Cursor not set: {1}",
                                                                   indent, lb?.namedPtr));
                                                            }
                                                        }

                                                        if (doSelectShape)
                                                        {
                                                            if (local_DD__Debug)
                                                            {
                                                                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}Selecting Note Shapes",
                                                                    indent));
                                                            }
                                                            page.get_NoteShapesInSelected(indent, null);
                                                        }
                                                        else if (doBrackTop || doBrackBot || doLineBot || doEllipse || doRectangle || doNoteLeader)
                                                        {
                                                            MyRectangle p_r = null;
                                                            MyBase p_tl;
                                                            MyBase p_tr;
                                                            MyBase p_bl;
                                                            MyBase p_br;

                                                            if (local_DD__Debug)
                                                            {
                                                                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}Adding Note Shape",
                                                                    indent));
                                                            }

                                                            p_r = page.get_CornersOfSelections(indent, out p_tl, out p_tr, out p_bl, out p_br);

                                                            if (p_r != null)
                                                            {
                                                                if (doNoteLeader)
                                                                {
                                                                    page.AddNoteShapeTemp(indent, p_tl, p_tr, p_bl, p_br);
                                                                }
                                                                else
                                                                {
                                                                    page.AddNoteShape(indent, p_tl, p_tr, p_bl, p_br);
                                                                }
                                                            }

                                                            page.clearSelections(indent);

                                                            if (doNoteLeader)
                                                            {
                                                                DD__setStateDraggable(indent, eDD__StateDraggable.drawingLeaderLine);
                                                                addMyToDo(indent, eToDo.eRefreshMB, page?.Get_myView_Stk());
                                                                return;
                                                            }

                                                            bool doClear = false; // need to not clear so we can see what we just did.
                                                            MyForms.Form_Editor.Editor_DoEsc(indent, doClear);
                                                        }
                                                    }
                                                }

                                                addMyToDo(indent, eToDo.eRefreshMB, page?.Get_myView_Stk());
                                            }
                                            break;

                                        // Drawing cell drop; special edit mode skips it.
                                        case eDD__StateDraggable.drawingCell:
                                            {
                                                if (doSpecialEditMode == false)
                                                {
                                                    if (local_DD__Debug)
                                                    {
                                                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} doing: {1}:{2}", indent, DD__getStateStr, DD__getStateDraggableStr));
                                                    }

                                                    MyView_Stk.doMoveCell(indent, touchedPt, APP.DD__DraggedStuff.DrawingCell);
                                                    page?.Page_UndoXmlList_Append(indent);
                                                    DoAutoSave_Local(indent);
                                                }
                                            }
                                            break;

                                        // Shape move release: the final move is applied with
                                        // doMove true, then an undo entry and an autosave.
                                        case eDD__StateDraggable.shapeMove:
                                            {
                                                if (doSpecialEditMode == false)
                                                {
                                                    if (local_DD__Debug)
                                                    {
                                                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}   {2}   rel_pt_out: {3}       offset_pt: {4}", indent,
                                                            DD__getStateDraggableStr, DD__shapeDragging?.namedPtr, rel_pt_out?.ToString(), rel_pt?.ToString()));
                                                    }

                                                    bool doMove = true;
                                                    MyDrawnShape.HandleShapeMove(indent, rel_pt_out, drawing, doMove);
                                                    page?.Page_UndoXmlList_Append(indent);
                                                    DoAutoSave_Local(indent);
                                                }
                                            }
                                            break;

                                        case eDD__StateDraggable.shapeResize:
                                            {
                                                if (doSpecialEditMode == false)
                                                {
                                                    if (local_DD__Debug)
                                                    {
                                                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}   {2}   rel_pt_out: {3}       offset_pt: {4}",
                                                        indent, DD__getStateDraggableStr, DD__shapeDragging?.namedPtr, rel_pt_out?.ToString(), rel_pt?.ToString()));
                                                    }

                                                    if (drawing != null)
                                                    {
                                                        bool doClipRect = false;
                                                        // The release point is made relative to the
                                                        // drawing's computed top-left. Example: drawing at
                                                        // (100, 200) and release at (150, 260) give (50,
                                                        // 60).
                                                        MyPoint rel_pt_Out2 = touchedPt - MyBase.CalcLoc_Recurse(indent, drawing, drawing.myTopLeft, ref doClipRect);

                                                        DD__shapeDragging?.MyResize(indent, rel_pt_Out2, drawing);

                                                        page?.Page_UndoXmlList_Append(indent);
                                                        DoAutoSave_Local(indent);
                                                    }
                                                }
                                            }
                                            break;

                                        // Erase release: FreeDrawErase runs with all set to true,
                                        // then an undo entry and autosave; the state returns to
                                        // Idle only when the erase succeeded, and the return skips
                                        // the common reset either way.
                                        case eDD__StateDraggable.freeDraw_erase:
                                            {
                                                if (doSpecialEditMode == false)
                                                {
                                                    if (local_DD__Debug)
                                                    {
                                                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}   {2}   rel_pt_out: {3}       offset_pt: {4}",
                                                            indent, DD__getStateDraggableStr, DD__shapeDragging?.namedPtr, rel_pt_out?.ToString(), rel_pt?.ToString()));
                                                    }
                                                    bool all = true;
                                                    bool didIt = false;
                                                    if (MyDrawnShape.currentFreeDrawShape != null)
                                                    {
                                                        if (MyDrawnShape.currentFreeDrawShape.FreeDrawErase(indent, rel_pt_out, all))
                                                        {
                                                            didIt = true;
                                                        }
                                                    }

                                                    page?.Page_UndoXmlList_Append(indent);
                                                    DoAutoSave_Local(indent);

                                                    if (didIt)
                                                    {
                                                        DD__setState(indent, eDD__State.Idle);
                                                        DD__setStateDraggable(indent, eDD__StateDraggable.Idle);
                                                    }
                                                    return;
                                                }
                                            }
                                            break;

                                        // Free draw release: FreeDraw runs with add set to true,
                                        // then an undo entry and autosave; Idle follows only when
                                        // the draw succeeded, and the return skips the common
                                        // reset.
                                        case eDD__StateDraggable.freeDraw:
                                            {
                                                if (local_DD__Debug)
                                                {
                                                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}   {2}   rel_pt_out: {3}       offset_pt: {4}",
                                                        indent, DD__getStateDraggableStr, DD__shapeDragging?.namedPtr, rel_pt_out?.ToString(), rel_pt?.ToString()));
                                                }
                                                bool did_pan = isNonZero(rel_pt);
                                                bool add = true;
                                                bool didIt = false;
                                                if (MyDrawnShape.currentFreeDrawShape != null)
                                                {
                                                    if (MyDrawnShape.currentFreeDrawShape.FreeDraw(indent, rel_pt_out, add))
                                                    {
                                                        didIt = true;
                                                    }
                                                }

                                                page?.Page_UndoXmlList_Append(indent);
                                                DoAutoSave_Local(indent);

                                                if (didIt)
                                                {
                                                    DD__setState(indent, eDD__State.Idle);
                                                    DD__setStateDraggable(indent, eDD__StateDraggable.Idle);
                                                }
                                                return;
                                            }
                                    }
                                    // Common end of every drag that did not return: both states go
                                    // to Idle and the dragged data is cleared.
                                    DD__setState(indent, eDD__State.Idle);
                                    DD__setStateDraggable(indent, eDD__StateDraggable.Idle);

                                    DD__DraggedStuff.clearAll(indent);
                                }
                                break;

                            // Release without a drag, that is a tap; the first matching slot or
                            // type below decides what the tap does.
                            default:
                                if (isMyButton != null)
                                {
                                    if (local_DD__Debug)
                                    {
                                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}isMyButton, get the node for action   {1} ",
                                            indent, topMostBase.namedPtr
                                            ));
                                    }

                                    if (isMyButton.ButtonClick_Action != null)
                                    {
                                        isMyButton.ButtonClick_Action.onUp(isMyButton);
                                    }
                                    else
                                    {
                                        MyBase child = topMostBase?.GetChild_myNode();
                                        if (child != null)
                                        {
                                            keyBehavior = ((MyNode)child).MyNode_Tapped(indent, touchedPt, shifted);
                                        }
                                        else
                                        {
                                            if (local_DD__Debug)
                                            {
                                                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}isMyButton, node is null   {1} ",
                                                    indent
                                                    ));
                                            }
                                        }
                                    }
                                }
                                else if (grabBar != null)
                                {
                                    // Grab bar tap: the state goes to Idle and menus and keyboard
                                    // are turned off.
                                    DD__setState(indent, eDD__State.Idle);
                                    DD__setStateDraggable(indent, eDD__StateDraggable.Idle);

                                    keyBehavior = eKeyBehavior.Menus_Off | eKeyBehavior.TurnKeyboard_Off;
                                }
                                else if (eqLabel != null)
                                {
                                    // Label tap: the first row's label toggles the section label;
                                    // other labels select their row, comment row or drawing row,
                                    // with an annotation for equation rows.
                                    DD__setState(indent, eDD__State.Idle);
                                    DD__setStateDraggable(indent, eDD__StateDraggable.Idle);

                                    MyBase labelRow = MyBase.getNonNull(eqRow, eqRowCmt, eqRowDrwTxt);
                                    if ((shifted == false) && (labelRow != null) && (labelRow.myIndex == 0))
                                    {
                                        labelRow.Get_mySection()?.SectionLabelTouch(indent, false, false);
                                    }
                                    else if (eqRow != null)
                                    {
                                        touchAnnotate_Add(indent, "Touch label to select whole row (i.e. for Delete)");
                                        setSelected_EqRow(indent, eqRow, kNotShifted);
                                    }
                                    else if (eqRowCmt != null)
                                    {
                                        setSelected_EqRowCmt(indent, eqRowCmt, kNotShifted);
                                    }
                                    else if (eqRowDrwTxt != null)
                                    {
                                        setSelected_EqRowDrw(indent, eqRowDrwTxt, kNotShifted);
                                    }
                                    addMyToDo(indent, eToDo.eRefreshMB, labelRow.Get_myView_Stk());
                                }
                                else if (topMostBase is MyNode)
                                {
                                    if (local_DD__Debug)
                                    {
                                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}lb.myType.isMyNode  {1} ",
                                            indent, topMostBase.namedPtr
                                            ));
                                    }

                                    // Node tap: the node handles the tap and returns a key
                                    // behavior. Tapping a balance cell also selects its whole row
                                    // and redraws it. Menus are turned off unless the node asked
                                    // to leave them on.
                                    DD__setState(indent, eDD__State.Idle);
                                    DD__setStateDraggable(indent, eDD__StateDraggable.Idle);

                                    keyBehavior = ((MyNode)(topMostBase)).MyNode_Tapped(indent, touchedPt, shifted);
                                    if ((cell != null) && (cell.isBalanceCell))
                                    {
                                        clrCell_Highlight_ifDifferent(indent, cell);
                                        clrComment_Highlight_ifDifferent(indent, eqCmt);
                                        setSelected_EqRow(indent, cell.Get_myEqRow(), false);

                                        addToDo_RedrawRow(indent, cell.Get_myEqRow());
                                    }

                                    if (keyBehavior != eKeyBehavior.LeaveMenus_On)
                                    {
                                        keyBehavior |= eKeyBehavior.Menus_Off;
                                    }
                                }
                                else if (topMostBase is MyComboBase)
                                {
                                    // Combo tap puts the cursor on the nearer side. Example: myX
                                    // 40 and myW 100 give a half width of 50; a touch at X 70 is
                                    // 30 in and gets Left, a touch at X 95 is 55 in and gets
                                    // Right.
                                    DD__setState(indent, eDD__State.Idle);
                                    DD__setStateDraggable(indent, eDD__StateDraggable.Idle);

                                    eCursorLoc near_cursor = eCursorLoc.Right;

                                    int deltaX_near = rel_pt_out.X - topMostBase.myX;
                                    if (deltaX_near < (topMostBase.myW / 2))
                                    {
                                        near_cursor = eCursorLoc.Left;
                                    }

                                    topMostBase.setWhichCursor(near_cursor);
                                    Set_NewActiveNode(indent, topMostBase);

                                    if (keyBehavior != eKeyBehavior.LeaveMenus_On)
                                    {
                                        keyBehavior |= eKeyBehavior.Menus_Off;
                                    }
                                }
                                else if (drawingShape != null)
                                {
                                    // Shape tap: the selected shapes and the drawing's lines are
                                    // logged, then the shape is selected and handles the tap.
                                    if (local_DD__Debug)
                                    {
                                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}MyDrawnShape:  {1} ", indent, drawingShape.namedPtr));
                                    }

                                    var selected_Shapes = drawing.Selected_Shapes;
                                    if (selected_Shapes.Count > 0)
                                    {
                                        foreach (MyBase achild in selected_Shapes)
                                        {
                                            MyDrawnShape sChild = (MyDrawnShape)achild;
                                            DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}Selected Shape: {1}",
                                                indent, sChild.namedPtr));
                                        }

                                        if (selected_Shapes.Count == 0)
                                        {
                                            drawing.DumpChildren(indent + "Shapes to Pick from: ");
                                        }

                                        if (isValid(drawing._myLineList, 1))
                                        {
                                            DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}have lines  {1}",
                                                indent, drawing.namedPtr));

                                            foreach (MyDrawnShape aline in drawing._myLineList)
                                            {
                                                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}shape:  {1}",
                                                    indent, aline.namedPtr));
                                            }
                                        }
                                    }

                                    DD__setState(indent, eDD__State.Idle);
                                    DD__setStateDraggable(indent, eDD__StateDraggable.Idle);

                                    // Outside special edit mode the tapped shape is added to the
                                    // drawing's selection, which is first cleared unless shift or
                                    // ctrl is down.
                                    if (doSpecialEditMode == false)
                                    {
                                        if ((shifted == false) && (ctrlDown == false))
                                        {
                                            drawing.Sel_DrawnShapes__Clr(indent);
                                        }

                                        drawing.Selected_DrawnShapes__Add(indent, drawingShape);
                                    }

                                    // The shape's tap handler decides the key behavior; menus are
                                    // turned off unless it asked to leave them on.
                                    keyBehavior = ((MyDrawnShape)topMostBase).MyShapeTapped(indent, touchedPt);
                                    if (keyBehavior != eKeyBehavior.LeaveMenus_On)
                                    {
                                        keyBehavior |= eKeyBehavior.Menus_Off;
                                    }
                                }
                                else if (resizeBut != null)
                                {
                                    // Resize button tap takes the page diagram out of the cascade
                                    // and ends in Idle.
                                    page?.Get_myPageDiag()?.setisCascaded(indent, false);

                                    DD__setState(indent, eDD__State.Idle);
                                    DD__setStateDraggable(indent, eDD__StateDraggable.Idle);
                                }
                                else if (topMostBase is MyDrawing)
                                {
                                    // Drawing tap clears its shape selection and selects the
                                    // drawing.
                                    drawing.Sel_DrawnShapes__Clr(indent);
                                    setSelected_Drawing(indent, drawing);
                                }
                                else if ((topMostBase is MyKeyboard) || (topMostBase is MyPage) || (topMostBase is MyView_Stk) ||
                                            (topMostBase is MyLogicalView_Stk) || (topMostBase is MyEqRow) || (topMostBase is MySection)
                                            )
                                {
                                    // Taps on keyboards and on containers only turn menus off.
                                    if (local_DD__Debug)
                                    {
                                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}do nothing except eKeyBehavior.EverythingOff   {1} ",
                                            indent, topMostBase.namedPtr
                                            ));
                                    }
                                    keyBehavior = eKeyBehavior.Menus_Off;
                                }
                                else if (topMostBase is MyEqLabel)
                                {
                                    // Tap on a bare label selects its equation row.
                                    DD__setState(indent, eDD__State.Idle);
                                    DD__setStateDraggable(indent, eDD__StateDraggable.Idle);

                                    setSelected_EqRow(indent, eqRow, kNotShifted);

                                    keyBehavior = eKeyBehavior.Menus_Off;
                                }
                                else if (topMostBase is MyShapeButton)
                                {
                                    // Shape button tap only resets the state and turns menus off.
                                    DD__setState(indent, eDD__State.Idle);
                                    DD__setStateDraggable(indent, eDD__StateDraggable.Idle);

                                    keyBehavior = eKeyBehavior.Menus_Off;
                                }
                                else if ((topMostBase is MyStack) || (topMostBase is MyMultiLineStk) || (topMostBase is MyMultiLineTF) || (topMostBase is MyFloatCmt))
                                {
                                    // Stack-like items: with a relative point, the cursor is
                                    // placed by the first matching kind.
                                    if (local_DD__Debug)
                                    {
                                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}isMyStack  {1} ",
                                            indent, topMostBase.namedPtr
                                            ));
                                    }

                                    if (rel_pt_out != null)
                                    {
                                        // Multi-line stacks, multi-line text fields and floating
                                        // comments pick the side nearer the touch and the cursor
                                        // farthest to that side; if the cursor belongs to a
                                        // comment, that comment is selected.
                                        if ((topMostBase is MyMultiLineStk) || (topMostBase is MyMultiLineTF) || (topMostBase is MyFloatCmt))
                                        {
                                            eCursorLoc near_cursor;
                                            if (topMostBase is MyMultiLineStk)
                                            {
                                                near_cursor = getCellSideTouched(indent, topMostBase as MyMultiLineStk, rel_pt_out);
                                            }
                                            else if (topMostBase is MyMultiLineTF)
                                            {
                                                near_cursor = getCellSideTouched(indent, topMostBase as MyMultiLineTF, rel_pt_out);
                                            }
                                            else
                                            {
                                                near_cursor = getCellSideTouched(indent, topMostBase as MyFloatCmt, rel_pt_out);
                                            }

                                            if (local_DD__Debug)
                                            {
                                                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1} select the cell and pick a cursor on side: {2}      {3}",
                                                    indent, topMostBase.namedPtr, near_cursor.ToString(), rel_pt?.ToString()
                                                    ));
                                            }
                                            MyBase nearCursor;
                                            if (topMostBase is MyMultiLineStk)
                                            {
                                                nearCursor = (topMostBase as MyMultiLineStk).GetCursorFar(indent, near_cursor);
                                            }
                                            else if (topMostBase is MyMultiLineTF)
                                            {
                                                nearCursor = (topMostBase as MyMultiLineTF).GetCursorFar(indent, near_cursor);
                                            }
                                            else
                                            {
                                                nearCursor = (topMostBase as MyFloatCmt).GetCursorFar(indent, near_cursor);
                                            }

                                            if (nearCursor != null)
                                            {
                                                if (nearCursor.Get_myComment() != null)
                                                {
                                                    setSelected_MyComment(indent, nearCursor.Get_myComment());
                                                }
                                                Set_NewActiveNode(indent, nearCursor);
                                            }
                                        }
                                        else if (cell != null)
                                        {
                                            // Cell: highlights elsewhere are cleared and the
                                            // cursor goes to the touched side of the cell.
                                            clrCell_Highlight_ifDifferent(indent, cell);
                                            clrComment_Highlight_ifDifferent(indent, eqCmt);

                                            eCursorLoc near_cursor = getCellSideTouched(indent, cell, rel_pt_out);

                                            if (local_DD__Debug)
                                            {
                                                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1} select the cell and pick a cursor on side: {2}      {3}",
                                                    indent, topMostBase.namedPtr, near_cursor.ToString(), rel_pt?.ToString()
                                                    ));
                                            }
                                            MyBase nearCursor = cell.GetCursorFar(indent, near_cursor);
                                            Set_NewActiveNode(indent, nearCursor);
                                        }
                                        else if (textField != null)
                                        {
                                            // Text field: it is selected, the cursor farthest
                                            // right is tapped, and inside a text box that cursor
                                            // is set to its right side.
                                            setSelected_TextField(indent, textField);

                                            eCursorLoc near_cursor = eCursorLoc.Right;

                                            if (local_DD__Debug)
                                            {
                                                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1} select the cell and pick a cursor on side: {2}      {3}",
                                                    indent, topMostBase.namedPtr, near_cursor.ToString(), rel_pt?.ToString()
                                                    ));
                                            }
                                            bool keepOnGoing = true;
                                            MyBase nearCursor = textField.GetCursorFar(indent, near_cursor, keepOnGoing);
                                            if ((nearCursor != null) && (nearCursor is MyNode))
                                            {
                                                ((MyNode)nearCursor).MyNode_Tapped(indent, touchedPt, shifted: false);
                                                if (textField.Get_myTextBox() != null)
                                                {
                                                    nearCursor.setWhichCursor(eCursorLoc.Right);
                                                }
                                            }
                                        }
                                        else if (drawnShape != null)
                                        {
                                            // Drawn shape: its text field is selected and the
                                            // cursor goes to the touched side of its first child.
                                            setSelected_TextField(indent, drawnShape.Get_myTextField());

                                            eCursorLoc near_cursor = getCellSideTouched(indent, drawnShape, rel_pt_out);

                                            if (local_DD__Debug)
                                            {
                                                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1} select the textBoxShape and pick a cursor on side: {2}      {3}",
                                                    indent, topMostBase.namedPtr, near_cursor.ToString(), rel_pt?.ToString()
                                                    ));
                                            }
                                            MyBase nearCursor = drawnShape.ChildFirst()?.GetCursorFar(indent, near_cursor);
                                            Set_NewActiveNode(indent, nearCursor);
                                        }
                                        else if (textBox != null)
                                        {
                                            // Text box: the touch is passed on to its control when
                                            // one exists.
                                            eCursorLoc near_cursor = eCursorLoc.Right;

                                            if (local_DD__Debug)
                                            {
                                                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1} touched MyTextBox: {2}      {3}",
                                                    indent, topMostBase.namedPtr, near_cursor.ToString(), rel_pt?.ToString()
                                                    ));
                                            }

                                            textBox.myControl_TextBox?.HandleTouch(indent);
                                        }
                                        else if (eqCmt != null)
                                        {
                                            // Comment: the last node of the rightmost cursor is
                                            // tapped with a fresh point.
                                            eCursorLoc near_cursor = eCursorLoc.Right;

                                            if (local_DD__Debug)
                                            {
                                                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1} select the eqCmt and pick a cursor on side: {2}      {3}",
                                                    indent, topMostBase.namedPtr, near_cursor.ToString(), rel_pt?.ToString()
                                                    ));
                                            }
                                            MyBase nearCursor = eqCmt.GetCursorFar(indent, near_cursor);
                                            MyNode nearNode = nearCursor?.GetLastChild_myNode();
                                            nearNode?.MyNode_Tapped(indent, new MyPoint(), shifted);
                                        }
                                    }
                                }
                                else
                                {
                                    // Tap on anything not matched above: every form is unselected.
                                    if (local_DD__Debug)
                                    {
                                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}this is for clicks in the empty portion of a page:  topMostBase is  {1} ",
                                            indent, topMostBase?.namedPtr
                                            ));
                                    }
                                    UnSelectForm_All(indent);
                                    // A form's text box is only as big as its text: a click beside the
                                    // text still goes to the box.
                                    (theVS?.myControl_BitMap as MyForms.MyControl_TextBox)?.HandleTouch(indent);
                                }

                                break;
                        }

                        // End of normal touch-up handling: the drawing flag, the pressed shape and
                        // the dragged data are reset.
                        DD__OverDrawing = false;
                        DD__DownOnThisShape = null;
                        APP.DD__DraggedStuff.clearAll(indent);
                    }
                    break;

                case eDD__Event.Panning:
                    {
                        // Normal panning: a pressed state is promoted to a drag on the first move,
                        // and a running drag is updated live; a page refresh is queued after every
                        // pan.
                        DD__OverDrawing = drawing != null;
                        switch (DD__getState)
                        {
                            // Corner handles become corner drags.
                            case eDD__State.DownOn_SelectRect_TL:
                                {
                                    if (local_DD__Debug)
                                    {
                                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}DD__State: {1}     dragging select rect top left",
                                            indent, DD__getStateStr
                                            ));
                                    }
                                    DD__setState(indent, eDD__State.Dragging);
                                    DD__setStateDraggable(indent, eDD__StateDraggable.selectRect_TL);
                                }
                                break;
                            case eDD__State.DownOn_SelectRect_BR:
                                {
                                    if (local_DD__Debug)
                                    {
                                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}DD__State: {1}     dragging select rect bottom right",
                                            indent, DD__getStateStr
                                            ));
                                    }
                                    DD__setState(indent, eDD__State.Dragging);
                                    DD__setStateDraggable(indent, eDD__StateDraggable.selectRect_BR);
                                }
                                break;
                            // The balance column cell becomes a column drag.
                            case eDD__State.DownOn_EqCell:
                                {
                                    if (local_DD__Debug)
                                    {
                                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}DD__State: {1}     dragging equality cell",
                                            indent, DD__getStateStr
                                            ));
                                    }
                                    DD__setState(indent, eDD__State.Dragging);
                                    DD__setStateDraggable(indent, eDD__StateDraggable.equityCell);
                                }
                                break;

                            // The row-note resize button becomes a resize drag.
                            case eDD__State.DownOn_RN_Resize:
                                {
                                    if (local_DD__Debug)
                                    {
                                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}DD__State: {1}     dragging Row Note resize",
                                            indent, DD__getStateStr
                                            ));
                                    }
                                    DD__setState(indent, eDD__State.Dragging);
                                    DD__setStateDraggable(indent, eDD__StateDraggable.rn_resize);
                                }
                                break;
                            // A press on a node, label or comment row becomes a drag whose
                            // draggable kind is drawingNoteLine when doLine is on and drawingShape
                            // otherwise, replacing the kind set on the press.
                            case eDD__State.DownOn_Node:
                            case eDD__State.DownOn_EqLabel:
                            case eDD__State.DownOn_EqRowCmt:
                                {
                                    if (local_DD__Debug)
                                    {
                                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}DD__State: {1}     moved while on a node, switch to dragging", indent, DD__getStateStr));
                                    }
                                    DD__setState(indent, eDD__State.Dragging);
                                    DD__setStateDraggable(indent, doLine ? eDD__StateDraggable.drawingNoteLine : eDD__StateDraggable.drawingShape);
                                }
                                break;

                            // Moving after a press on empty drawing area becomes a rectangle
                            // selection.
                            case eDD__State.DownOn_Drawing:
                                {
                                    if (local_DD__Debug)
                                    {
                                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}DD__State: {1}     moved while on a node, switch to dragging selection rectangle",
                                            indent, DD__getStateStr));
                                    }
                                    DD__setState(indent, eDD__State.Dragging);
                                    DD__setStateDraggable(indent, eDD__StateDraggable.selectRect);
                                }
                                break;

                            case eDD__State.DownOn_Shape:
                                {
                                    // A shape press becomes a drag only when the pressed shape
                                    // still has a handle; otherwise the state stays DownOn_Shape.
                                    if ((DD__DownOnThisShape == null) || (DD__DownOnThisShape.cursorTouched == null))
                                    {
                                        if (local_DD__Debug)
                                        {
                                            DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}DD__State: {1}     shape.cursorTouched == null",
                                                indent, DD__getStateStr));
                                        }
                                    }
                                    else
                                    {
                                        if (local_DD__Debug)
                                        {
                                            DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}DD__State: {1}     moved while on a node, switch to dragging", indent, DD__getStateStr));
                                        }
                                        MyDrawnShape shape = DD__DownOnThisShape;
                                        DD__setState(indent, eDD__State.Dragging);

                                        // Outside special edit mode the handle kind picks the
                                        // drag: corner, end-point and rotate handles resize, move
                                        // handles move, and doLine turns either into a note line.
                                        // Other handle kinds leave the draggable kind as it was.
                                        // In special edit mode only doLine sets a draggable kind.
                                        if (doSpecialEditMode == false)
                                        {
                                            switch (shape.cursorTouched.cursor)
                                            {
                                                case MyBase.eShapeCursor.topLeft:
                                                case MyBase.eShapeCursor.topRight:
                                                case MyBase.eShapeCursor.bottomLeft:
                                                case MyBase.eShapeCursor.bottomRight:
                                                case MyBase.eShapeCursor.lineStart:
                                                case MyBase.eShapeCursor.lineEnd:
                                                case MyBase.eShapeCursor.vertLineTop:
                                                case MyBase.eShapeCursor.vertLineBot:
                                                case MyBase.eShapeCursor.corner:
                                                case MyBase.eShapeCursor.rotate:
                                                    DD__setStateDraggable(indent, doLine ? eDD__StateDraggable.drawingNoteLine : eDD__StateDraggable.shapeResize);
                                                    DD__shapeDragging = shape;
                                                    break;
                                                case MyBase.eShapeCursor.moveMe:
                                                case MyBase.eShapeCursor.moveMe_fixed:
                                                case MyBase.eShapeCursor.moveMe_topLeft:
                                                case MyBase.eShapeCursor.moveMe_topRight:
                                                    DD__setStateDraggable(indent, doLine ? eDD__StateDraggable.drawingNoteLine : eDD__StateDraggable.shapeMove);
                                                    DD__shapeDragging = shape;
                                                    break;
                                            }
                                        }
                                        else if (doLine)
                                        {
                                            DD__setStateDraggable(indent, eDD__StateDraggable.drawingNoteLine);
                                        }
                                    }
                                }

                                break;

                            // NeedTarget is served by the menu branches above, so panning in it is
                            // only logged.
                            case eDD__State.NeedTarget:
                                {
                                    if (local_DD__Debug)
                                    {
                                        DebugStuff.MyDebug.DPrint_eyeCatcher(DebugStuff.Global.sprintf("{0}{1} should never get here with new   TT-based-DDrop", indent, DD__getStateDraggable));
                                    }
                                    if (local_DD__Debug)
                                    {
                                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}Reason is if in NeedTarget state, the TT_Diag is Open so we shouldn't get into this switch/case", indent));
                                    }
                                    if (local_DD__Debug)
                                    {
                                        DebugStuff.MyDebug.DPrint_eyeCatcher(DebugStuff.Global.sprintf("{0}{1} Ignore", indent, DD__getStateDraggable));
                                    }
                                }
                                break;
                            case eDD__State.Dragging:
                                {
                                    // The draggable kind is read once, so every case below is
                                    // chosen from the same value.
                                    eDD__StateDraggable DD__getStateDraggable_for_switch = DD__getStateDraggable;
                                    switch (DD__getStateDraggable_for_switch)
                                    {
                                        case eDD__StateDraggable.op_menu:
                                            {
                                                if (local_DD__Debug)
                                                {
                                                    DebugStuff.MyDebug.DPrint_eyeCatcher(DebugStuff.Global.sprintf("{0}should never get here with new   TT-based-DDrop", indent));
                                                }

                                                if (local_DD__Debug)
                                                {
                                                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}Reason is if in NeedTarget state, the TT_Diag is Open so we shouldn't get into this switch/case", indent));
                                                }
                                                if (local_DD__Debug)
                                                {
                                                    DebugStuff.MyDebug.DPrint_eyeCatcher(DebugStuff.Global.sprintf("{0}{1} Ignore", indent, DD__getStateDraggable));
                                                }
                                            }
                                            break;

                                        // Live balance column drag. delta_x is measured from the
                                        // origin, and the origin moves to each new point, so each
                                        // step applies only the new distance. Example: origin X
                                        // 300, pan to 305 gives 5, a further pan to 312 gives 7.
                                        case eDD__StateDraggable.equityCell:
                                            {
                                                if (local_DD__Debug)
                                                {
                                                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} doing: {1}", indent, DD__getStateStr));
                                                }

                                                int delta_x = touchedPt.X - MyView_Stk.Orig_Global_Pt.X;

                                                if (eqRow != null)
                                                {
                                                    MySection section_found = section;

                                                    if (local_DD__Debug)
                                                    {
                                                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} {1}  moving Equality column:  ", indent, delta_x));
                                                    }

                                                    if (delta_x != 0)
                                                    {
                                                        MyView_Stk.total_delta += (delta_x);
                                                        if (local_DD__Debug)
                                                        {
                                                            DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} {1}  Equality:  total_delta {2}             Orig_Pt: {2}", indent, delta_x, MyView_Stk.total_delta, MyView_Stk.Orig_Pt.ToString()));
                                                        }
                                                        if (local_DD__Debug)
                                                        {
                                                            DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} {1}  Equality:                       Orig_Global_Pt: {2}", indent, delta_x, MyView_Stk.Orig_Global_Pt.ToString()));
                                                        }
                                                        if (local_DD__Debug)
                                                        {
                                                            DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} {1}  Equality:                          physical pt: {2}", indent, delta_x, touchedPt.ToString()));
                                                        }

                                                        int ii = 0;
                                                        if (local_DD__Debug)
                                                        {
                                                            DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}       resize by delta_x:  {2}", indent, Dynamics.NamedPtr_rect(eqRow), delta_x));
                                                        }

                                                        // Every row of the section is adjusted, and the
                                                        // hidden rows of a compressed section too.
                                                        ii = 0;
                                                        while (ii < section_found.Count)
                                                        {
                                                            Adjust_BalanceCell(indent, section_found.AtIndex(ii), delta_x);
                                                            ii += 1;
                                                        }
                                                        if (section_found.isCompressed)
                                                        {
                                                            ii = 0;
                                                            while (ii < section_found.compressedRows.Count)
                                                            {
                                                                Adjust_BalanceCell(indent, section_found.compressedRows.AtIndex(ii), delta_x);
                                                                ii += 1;
                                                            }
                                                        }

                                                        // Rows of the other sections on the page get the same balance adjustment.
                                                        if (shifted)
                                                        {
                                                            // With shift held, every other section found among
                                                            // the children of the page's children gets the same
                                                            // adjustment, including its compressed rows.
                                                            var iter1 = new MyForEach<MyBase>(page.ChildListToArray());
                                                            while (iter1.inRange)
                                                            {
                                                                var iter2 = new MyForEach<MyBase>(iter1.current.ChildListToArray());
                                                                while (iter2.inRange)
                                                                {
                                                                    MySection section_iter_alt = iter2.current as MySection;
                                                                    if ((section_iter_alt != section_found) && (section_iter_alt != null))
                                                                    {
                                                                        // Adjust those rows from the secondary page
                                                                        ii = 0;
                                                                        while (ii < section_iter_alt.Count)
                                                                        {
                                                                            Adjust_BalanceCell(indent, section_iter_alt.AtIndex(ii), delta_x);
                                                                            ii += 1;
                                                                        }
                                                                        if (section_iter_alt.isCompressed)
                                                                        {
                                                                            ii = 0;
                                                                            while (ii < section_iter_alt.compressedRows.Count)
                                                                            {
                                                                                Adjust_BalanceCell(indent, section_iter_alt.compressedRows.AtIndex(ii), delta_x);
                                                                                ii += 1;
                                                                            }
                                                                        }
                                                                    }
                                                                    iter2.next();
                                                                }
                                                                iter1.next();
                                                            }
                                                        }

                                                        // Updating just the original setOrig_Pt causes a delayed update on the y axis
                                                        MyView_Stk.setOrig_Pt(indent, touchedPt);

                                                        section_found.Get_myView_Stk().CalcSizeLayout(indent, eDebug.Turn_Off);

                                                        addMyToDo(indent, eToDo.eRefreshMB, section_found.Get_myView_Stk());
                                                    }
                                                }
                                            }
                                            break;

                                        // Drawing border: nothing happens while panning; the
                                        // resize is applied on release.
                                        case eDD__StateDraggable.drawingBorder:
                                            {
                                                if (local_DD__Debug)
                                                {
                                                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}   Do nothing on the panning. Only do resize on the TouchUp",
                                                        indent, DD__getStateDraggableStr));
                                                }
                                            }
                                            break;

                                        // Grab bar: the page follows each move.
                                        case eDD__StateDraggable.grabBar:
                                            {
                                                if (local_DD__Debug)
                                                {
                                                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}   {2}   pt: {3}", indent, DD__getStateDraggableStr, DD__shapeDragging?.namedPtr, touchedPt?.ToString())
                                                        );
                                                }

                                                if (APP.DD__DraggedStuff.DraggedPage != null)
                                                {
                                                    doDragPage(indent, touchedPt, APP.DD__DraggedStuff.DraggedPage);
                                                }
                                            }
                                            break;

                                        // Pan: the page is panned and the page refreshed.
                                        case eDD__StateDraggable.pan:
                                            {
                                                if (local_DD__Debug)
                                                {
                                                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}   {2}   pt: {3}", indent, DD__getStateDraggableStr, DD__shapeDragging?.namedPtr, touchedPt?.ToString())
                                                        );
                                                }

                                                if (APP.DD__DraggedStuff.DraggedPage != null)
                                                {
                                                    doScrollPage_pan(indent, touchedPt, APP.DD__DraggedStuff.DraggedPage);
                                                }

                                                addMyToDo(indent, eToDo.eRefreshMB, page?.Get_myView_Stk());
                                            }
                                            break;

                                        // Vertical scroll: the page scrolls, and a refresh is
                                        // queued when a page is present.
                                        case eDD__StateDraggable.scroll:
                                            {
                                                if (local_DD__Debug)
                                                {
                                                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}   {2}   pt: {3}", indent, DD__getStateDraggableStr, DD__shapeDragging?.namedPtr, touchedPt?.ToString())
                                                        );
                                                }

                                                if (APP.DD__DraggedStuff.DraggedPage != null)
                                                {
                                                    doScrollPage_vert(indent, touchedPt, APP.DD__DraggedStuff.DraggedPage);

                                                    if (page != null)
                                                    {
                                                        addMyToDo(indent, eToDo.eRefreshMB, page?.Get_myView_Stk());
                                                    }
                                                }
                                            }
                                            break;
                                        // Two-dimensional scroll: a vertical scroll plus a live
                                        // balance column shift; here only the section's visible
                                        // rows are adjusted, not compressed rows or other
                                        // sections.
                                        case eDD__StateDraggable.scroll_2D:
                                            {
                                                if (local_DD__Debug)
                                                {
                                                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}   {2}   pt: {3}", indent, DD__getStateDraggableStr, DD__shapeDragging?.namedPtr, touchedPt?.ToString())
                                                        );
                                                }

                                                if (APP.DD__DraggedStuff.DraggedPage != null)
                                                {
                                                    doScrollPage_vert(indent, touchedPt, APP.DD__DraggedStuff.DraggedPage);
                                                }

                                                if (local_DD__Debug)
                                                {
                                                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} doing: {1}", indent, DD__getStateStr));
                                                }

                                                int delta_x = touchedPt.X - MyView_Stk.Orig_Global_Pt.X;

                                                if (eqRow != null)
                                                {
                                                    MySection section_found = section;

                                                    if (local_DD__Debug)
                                                    {
                                                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} {1}  moving Equality column:  ", indent, delta_x));
                                                    }

                                                    if (delta_x != 0)
                                                    {
                                                        MyView_Stk.total_delta += (delta_x);
                                                        if (local_DD__Debug)
                                                        {
                                                            DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} {1}  Equality:  total_delta {2}             Orig_Pt: {2}", indent, delta_x, MyView_Stk.total_delta, MyView_Stk.Orig_Pt.ToString()));
                                                        }
                                                        if (local_DD__Debug)
                                                        {
                                                            DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} {1}  Equality:                       Orig_Global_Pt: {2}", indent, delta_x, MyView_Stk.Orig_Global_Pt.ToString()));
                                                        }
                                                        if (local_DD__Debug)
                                                        {
                                                            DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} {1}  Equality:                          physical pt: {2}", indent, delta_x, touchedPt.ToString()));
                                                        }

                                                        if (local_DD__Debug)
                                                        {
                                                            DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}       resize by delta_x:  {2}", indent, Dynamics.NamedPtr_rect(eqRow), delta_x));
                                                        }

                                                        int ii = 0;
                                                        while (ii < section_found.Count)
                                                        {
                                                            Adjust_BalanceCell(indent, section_found.AtIndex(ii), delta_x);
                                                            ii += 1;
                                                        }

                                                        // Updating just the original setOrig_Pt causes a delayed update on the y axis
                                                        MyView_Stk.setOrig_Pt(indent, touchedPt);

                                                        section_found.Get_myView_Stk().CalcSizeLayout(indent, eDebug.Turn_Off);

                                                        addMyToDo(indent, eToDo.eRefreshMB, section_found.Get_myView_Stk());
                                                    }
                                                }

                                                addMyToDo(indent, eToDo.eRefreshMB, page?.Get_myView_Stk());
                                            }
                                            break;

                                        // Horizontal scroll: the page scrolls and its diagram
                                        // window moves to the page's location.
                                        case eDD__StateDraggable.scrollHorz:
                                            {
                                                if (local_DD__Debug)
                                                {
                                                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}   {2}   pt: {3}", indent, DD__getStateDraggableStr, DD__shapeDragging?.namedPtr, touchedPt?.ToString())
                                                        );
                                                }

                                                if (APP.DD__DraggedStuff.DraggedPage != null)
                                                {
                                                    MyPoint new_pt = doScrollPage_horz(indent, touchedPt, APP.DD__DraggedStuff.DraggedPage);

                                                    MyRectangle myRect = new MyRectangle(APP.DD__DraggedStuff.DraggedPage.myRect);
                                                    myRect.X += new_pt.X;

                                                    APP.DD__DraggedStuff.DraggedPage?.Get_myLogDiagWin()?.myMove(indent, APP.DD__DraggedStuff.DraggedPage.myLoc_Copy, myRect.ToSize());
                                                }
                                                addMyToDo(indent, eToDo.eRefreshMB, page?.Get_myView_Stk());
                                            }
                                            break;

                                        // Resize button: a live resize step, called with the extra
                                        // true argument.
                                        case eDD__StateDraggable.resizeBut:
                                            {
                                                if (local_DD__Debug)
                                                {
                                                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}   {2}   pt: {3}", indent, DD__getStateDraggableStr, DD__shapeDragging?.namedPtr, touchedPt?.ToString())
                                                        );
                                                }

                                                MyView_Stk.doResize(indent, touchedPt, APP.DD__DraggedStuff.ResizeBut, true);
                                            }

                                            break;

                                        case eDD__StateDraggable.drawingCell:
                                            {
                                                if (local_DD__Debug)
                                                {
                                                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}   {2}   pt: {3}", indent, DD__getStateDraggableStr, DD__shapeDragging?.namedPtr, touchedPt?.ToString()));
                                                }

                                                // The first pan event of this drag appends an undo
                                                // entry and clears the flag, so later pan events in
                                                // the same drag skip it until the flag is set again.
                                                if (draggable_FirstTimeInState)
                                                {
                                                    draggable_FirstTimeInState = false;
                                                    Selected_Drawing?.Get_myPage()?.Page_UndoXmlList_Append(indent);
                                                }

                                                MyView_Stk.doMoveCell(indent, touchedPt, APP.DD__DraggedStuff.DrawingCell);
                                                break;
                                            }

                                        // Leader line preview: it attaches to a node or shape
                                        // under the point, or else ends at the point itself.
                                        case eDD__StateDraggable.drawingLeaderLine:
                                            {
                                                if ((topMostBase is MyNode) || (topMostBase is MyDrawnShape))
                                                {
                                                    page?.AddNoteLeader_tempAttached(indent, topMostBase);
                                                }
                                                else
                                                {
                                                    page?.AddNoteLeader_temp(indent, touchedPt);
                                                }
                                            }
                                            break;

                                        // Note line preview: between the pressed item and a
                                        // different node or shape under the point, or else from
                                        // the pressed node to the point.
                                        case eDD__StateDraggable.drawingNoteLine:
                                            {
                                                MyBase downOn = MyBase.getNonNull(DD__DownOnThisNode, DD__DownOnThisShape);
                                                if (((topMostBase is MyNode) || (topMostBase is MyDrawnShape)) &&
                                                    (downOn != null) && ((object)downOn != (object)topMostBase))
                                                {
                                                    page?.AddNoteShapeTemp(indent, downOn, topMostBase);
                                                }
                                                else
                                                {
                                                    page?.AddActiveNoteShape(indent, DD__DownOnThisNode, touchedPt);
                                                }
                                            }

                                            break;

                                        // Live rectangle selection, with a temporary annotation
                                        // shape drawn over the selection corners when a shape mode
                                        // is on.
                                        case eDD__StateDraggable.selectRect:
                                            {
                                                bool isLabelled = true;
                                                doSelectRect(indent, topMostBase, rel_pt, effective_PageDiag, theVS, page, eqLabel, eqRow, eqRowCmt, eqCmt, cell, shifted, isPanning, isLabelled, false);

                                                if (doSelectShape)
                                                {
                                                    if (local_DD__Debug)
                                                    {
                                                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}Selecting Note Shapes",
                                                            indent));
                                                    }
                                                    page.get_NoteShapesInSelected(indent, null);
                                                }
                                                else if (doBrackTop || doBrackBot || doLineBot || doEllipse || doRectangle || doNoteLeader)
                                                {
                                                    MyRectangle p_r = null;
                                                    MyBase p_tl;
                                                    MyBase p_tr;
                                                    MyBase p_bl;
                                                    MyBase p_br;

                                                    p_r = page.get_CornersOfSelections(indent, out p_tl, out p_tr, out p_bl, out p_br);

                                                    if (p_r != null)
                                                    {
                                                        page.AddNoteShapeTemp(indent, p_tl, p_tr, p_bl, p_br);
                                                    }
                                                    else if (local_DD__Debug)
                                                    {
                                                        DebugStuff.MyDebug.DPrint_eyeCatcher(DebugStuff.Global.sprintf("{0}{1}   no rect selected: ",
                                                            indent, DD__getStateDraggableStr));
                                                    }
                                                }
                                            }
                                            break;

                                        // Live corner drag: the opposite corner stays fixed and
                                        // the rectangle follows the touched point.
                                        case eDD__StateDraggable.selectRect_TL:
                                        case eDD__StateDraggable.selectRect_BR:
                                            {
                                                if (local_DD__Debug)
                                                {
                                                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}   touchedPt: {2}",
                                                        indent, DD__getStateDraggableStr, touchedPt?.ToString()));
                                                }

                                                MyPoint TopLeftPt;
                                                MyPoint BotRtPt;
                                                if (DD__isStateDraggable(eDD__StateDraggable.selectRect_TL))
                                                {
                                                    BotRtPt = new MyPoint(selectionRect_BotRt);
                                                    TopLeftPt = new MyPoint(touchedPt);
                                                    if (local_DD__Debug)
                                                    {
                                                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}  TL/BR   {1}  /   {2}", indent, TopLeftPt?.ToString(), BotRtPt?.ToString()));
                                                    }
                                                }
                                                else
                                                {
                                                    TopLeftPt = new MyPoint(selectionRect_TopLt);
                                                    BotRtPt = new MyPoint(touchedPt);
                                                    if (local_DD__Debug)
                                                    {
                                                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}  TL/BR   {1}  /   {2}", indent, TopLeftPt?.ToString(), BotRtPt?.ToString()));
                                                    }
                                                }

                                                int cornerX;
                                                int cornerY;
                                                int w;
                                                int h;
                                                // A stored corner at zero gives a 20 by 20 rectangle
                                                // at the other corner instead of one stretched from
                                                // the origin. Example: a zero bottom-right with
                                                // touched top-left (50, 60) gives corner (50, 60),
                                                // width 20, height 20.
                                                if (BotRtPt.IsZero())
                                                {
                                                    cornerX = TopLeftPt.X;
                                                    cornerY = TopLeftPt.Y;
                                                    w = 20;
                                                    h = 20;
                                                }
                                                else if (TopLeftPt.IsZero())
                                                {
                                                    cornerX = BotRtPt.X;
                                                    cornerY = BotRtPt.Y;
                                                    w = 20;
                                                    h = 20;
                                                }
                                                else
                                                {
                                                    cornerX = Math.Min(TopLeftPt.X, BotRtPt.X);
                                                    cornerY = Math.Min(TopLeftPt.Y, BotRtPt.Y);
                                                    w = Math.Abs(BotRtPt.X - TopLeftPt.X);
                                                    h = Math.Abs(BotRtPt.Y - TopLeftPt.Y);
                                                }
                                                setRect_MouseMove(indent, new MyRectangle(cornerX, cornerY, w, h));

                                                bool isLabelled = true;
                                                doSelectRect(indent, topMostBase, rel_pt, effective_PageDiag, theVS, page, eqLabel, eqRow, eqRowCmt, eqCmt, cell, shifted, isPanning, isLabelled, false);
                                            }
                                            break;

                                        // Live shape move: an undo entry on the first pan event of
                                        // the drag, then HandleShapeMove with the raw touched
                                        // point and doMove false.
                                        case eDD__StateDraggable.shapeMove:
                                            {
                                                if (local_DD__Debug)
                                                {
                                                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}   {2}   rel_pt_out: {3}       offset_pt: {4}", indent,
                                                        DD__getStateDraggableStr, DD__shapeDragging?.namedPtr, rel_pt_out?.ToString(), rel_pt?.ToString()));
                                                }

                                                if (isNonZero(rel_pt))   // this is because of grabbing the shape from the left.
                                                {
                                                    rel_pt_out -= rel_pt;
                                                }

                                                if (draggable_FirstTimeInState)
                                                {
                                                    draggable_FirstTimeInState = false;
                                                    Selected_Drawing?.Get_myPage()?.Page_UndoXmlList_Append(indent);
                                                }

                                                MyDrawnShape.HandleShapeMove(indent, touchedPt, drawing, doMove: false, null, local_DD__Debug);
                                            }

                                            break;

                                        // Live shape resize: after the first-pan undo entry, the
                                        // point is made relative to the drawing's computed
                                        // top-left, as on release.
                                        case eDD__StateDraggable.shapeResize:
                                            {
                                                if (local_DD__Debug)
                                                {
                                                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}   {2}   rel_pt_out: {3}       offset_pt: {4}",
                                                        indent, DD__getStateDraggableStr, DD__shapeDragging?.namedPtr, rel_pt_out?.ToString(), rel_pt?.ToString()));
                                                }

                                                if (drawing != null)
                                                {
                                                    if (draggable_FirstTimeInState)
                                                    {
                                                        draggable_FirstTimeInState = false;
                                                        Selected_Drawing?.Get_myPage()?.Page_UndoXmlList_Append(indent);
                                                    }

                                                    bool doClipRect = false;
                                                    MyPoint rel_pt_Out2 = touchedPt - MyBase.CalcLoc_Recurse(indent, drawing, drawing.myTopLeft, ref doClipRect);

                                                    DD__shapeDragging?.MyResize(indent, rel_pt_Out2, drawing);
                                                }
                                            }

                                            break;

                                        // Live erase: after the first-pan undo entry,
                                        // FreeDrawErase runs with all false.
                                        case eDD__StateDraggable.freeDraw_erase:
                                            {
                                                if (local_DD__Debug)
                                                {
                                                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}   {2}   rel_pt_out: {3}       offset_pt: {4}",
                                                        indent, DD__getStateDraggableStr, DD__shapeDragging?.namedPtr, rel_pt_out?.ToString(), rel_pt?.ToString()));
                                                }

                                                bool did_pan = isNonZero(rel_pt);

                                                if (draggable_FirstTimeInState)
                                                {
                                                    draggable_FirstTimeInState = false;
                                                    Selected_Drawing?.Get_myPage()?.Page_UndoXmlList_Append(indent);
                                                }

                                                bool all = false;
                                                MyDrawnShape.currentFreeDrawShape?.FreeDrawErase(indent, rel_pt_out, all);
                                            }
                                            break;

                                        // Live free draw: after the first-pan undo entry, FreeDraw
                                        // runs with add false.
                                        case eDD__StateDraggable.freeDraw:
                                            {
                                                if (local_DD__Debug)
                                                {
                                                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}   {2}   rel_pt_out: {3}       offset_pt: {4}",
                                                        indent, DD__getStateDraggableStr, DD__shapeDragging?.namedPtr, rel_pt_out?.ToString(), rel_pt?.ToString()));
                                                }
                                                bool did_pan = isNonZero(rel_pt);

                                                if (draggable_FirstTimeInState)
                                                {
                                                    draggable_FirstTimeInState = false;
                                                    Selected_Drawing?.Get_myPage()?.Page_UndoXmlList_Append(indent);
                                                }

                                                bool add = false;
                                                MyDrawnShape.currentFreeDrawShape?.FreeDraw(indent, rel_pt_out, add);
                                            }
                                            break;
                                    }
                                }
                                break;
                        }
                        // Every panning event in the main switch queues a refresh of the page.
                        addMyToDo(indent, eToDo.eRefreshMB, page);
                    }
                    break;

                // Double click only records whether a drawing is under the pointer; the state is
                // not changed.
                case eDD__Event.DblClk:
                    {
                        DD__OverDrawing = drawing != null;
                        if (local_DD__Debug)
                        {
                            DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} doing: {1}", indent, DD__getStateStr));
                        }
                        break;
                    }
            }

            // Exit log with the state this event left behind.
            if (local_DD__Debug)
            {
                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}============<<<< DONE with Event: {1}   new  DD__State: {2}",
                    indent, theEvent, DD__getStateStr));
            }
        }
    }
}
