/*
 * Handles editor actions that place new content and move the cursor: inserting a drawn shape
 * parsed from xml into a drawing, queuing a new equation row, pasting a copied row into a section,
 * and routing arrow keys to whatever currently owns focus. Arrow handling tries, in order, a
 * replace dropdown, an open menu, the active node for sideways keys, selected drawing shapes, and
 * selected rows or fields. When none of these moved the cursor, it falls back to the topmost
 * page's last row or its comment. Each path ends by updating the selection and active node through
 * APP and asking for a refresh or a layout pass. Row insertion is only queued as a to-do item:
 * canDo_newRow picks the target and newRow queues it.
 */
#define USE_DPRINT_g_data_tree_DumpNode

using DebugStuff;
using System;
using System.Linq;
using System.Security.Principal;
using System.Windows.Forms;
using System.Windows.Input;
using static FenvaTra.MyBase;
using static FenvaTra.MyDrawnShape;
using static FenvaTra.MyForms.MyFormType;

///######################################################################################################################
namespace FenvaTra
   {
   ///###################################################################################################################
   public partial class MyForms
      { ///===============================================================================================================
      public partial class Form_Editor : MyForms.MyFormType
         { ///------------------------------------------------------------------------------------------------------------
      /// <summary>Insert the shape indicated in xml.
      ///     This is a call back the relativePt is the point where this shape was inserted.  
      /// </summary>
      /// <param name="shape">outputs the shape. just in case we want to get the shape that was created.</param>
      /// <param name="ctrlDown">Do not use ctrlDown -- I am not sure how I can write detection when control is pressed</param>
      /// <returns>Returns fast bool, if you want more animation while inserting,
      /// then set this return value to false and call myStep some number of times.
      /// if you just want it to be fast and furious, then return true.</returns>
      public static bool insertShape (string indent, string xml, MyDrawing selectedDrawing, MyPoint __relPt,
         out MyDrawnShape shape,
         bool ctrlDown = false, bool shiftDown = false, bool noRefresh = false)
         {
            // Stays true only when no drawing is given; the block for a non-null drawing sets it
            // false before returning, so callers get the fast result only for a null drawing.
            bool returnFast = true;
            // The out shape stays null when there is no drawing or when MakeFromXml returns null.
            shape = null;
            //
            //we use relPt as the upper left corner of the shape.
            MyPoint relPt = new MyPoint (__relPt);
            // With Shift held the clipboards are left as they are; otherwise all of them are
            // cleared before the new shape is parsed.
            if (!shiftDown)
               APP.Clr_AllClipBoards_xml (indent, true);

            // Parsing, autosave, layout, menu closing and refresh below run only for a non-null
            // drawing; with no drawing the method returns true after the clipboard step.
            if (selectedDrawing != null)
               {
               MyDebug.DPrint (  Global.sprintf ("{0}selectedDrawing: {1}", indent, selectedDrawing.namedPtr));
               MyDebug.DPrint (  Global.sprintf ("{0}xml: {1}", indent, xml));

               //not sure this is useful:
               bool isNew = false;
               // The parsed object is cast straight to MyDrawnShape. A null result skips the
               // per-shape steps, but the save, zoom, layout and refresh below still run.
               shape = (MyDrawnShape)ML.MakeFromXml (indent, xml, false, null, ref isNew);

               MyTextField myTextFieldToOpenEditorIn = null;
               // The drop point is converted to grid coordinates once here; the text box branch
               // stores them as the shape's grid position and the grid branch stores them as its
               // fixed anchor.
               selectedDrawing.getGridFromPt (relPt, out int grid_X, out int grid_Y);

               if (shape != null)
                  {
                  switch (shape.myShape)
                     {
                     case eDrawMode_Shape.eTextBox:
                        // A text box is expected to hold its text field as its first child, and
                        // the settings below are applied to that field whatever the xml held.
                        myTextFieldToOpenEditorIn = (MyTextField)shape.ChildFirst ();
                        //KLUDGE: lets set it no matter what xml says:
                        if (myTextFieldToOpenEditorIn != null)
                           {
                           myTextFieldToOpenEditorIn.setLB_NamedPtr ("Drawn_TFa");
                           myTextFieldToOpenEditorIn.myHorzAlign = eHorzAlign.Left;
                           myTextFieldToOpenEditorIn.setIsLeaveEmptyBox ();
                           myTextFieldToOpenEditorIn.skipCalc_XY = true;   //see VFF_XYWH_constant
                           }

                        // Only when the xml carries the empty-box marker does the box's empty-box
                        // child become the active node, with the cursor placed on the box itself.
                        if (xml.Contains ("@@EmptyBox"))
                           {
                           MyBase vso = MyBase.Get_ChildWithEntity (myTextFieldToOpenEditorIn, Entity.EmptyBox);
                           if (vso != null)
                              {
                              vso.WhichCursor = eCursorLoc.Box;
                              APP.setNew_ActiveNode (indent, vso);
                              }
                           }

                        // set the grid for the textbox, incase it is not resized after.
                        shape?.setGrid_X (grid_X);
                        shape?.setGrid_Y (grid_Y);

                        // Size and location are adjusted against the drop point only after the
                        // grid position has been stored.
                        shape.adjustShape_SizeLoc (indent, relPt);
                        break;
                     // A grid is anchored by its fixed cell and spans a number of hashes to each
                     // side, so its start and end columns are derived from that anchor rather than
                     // taken from the drop point directly.
                     case eDrawMode_Shape.eGrid:
                        //set the x position but not length
                        shape.setGrid_fixed_X (grid_X);
                        shape.setGrid_fixed_Y (grid_Y);

                        MyDebug.DPrint (  Global.sprintf ("{0}{1} getGrid_fixed_X:Y: {2}:{3} ",
                        indent, shape.namedPtr, shape.getGrid_fixed_X, shape.getGrid_fixed_Y));

                        //to update grid_end_x and grid_X, We must first set grid_fixed, and then afterwards calc grid_X
                        shape.setGrid_X (shape.getGrid_fixed_X - shape.getGrid_hashes_left * MyDrawing.getGridsPerHash);
                        shape.setGrid_Y (shape.getGrid_fixed_Y);

                        // Example: with fixed X 10, 2 hashes left, 3 hashes right and 4 grids per
                        // hash, the start column set above is 10 - 2*4 = 2 and the end column here
                        // is 10 + 3*4 = 22; start and end Y both equal the fixed row.
                        shape.setGrid_end_X (shape.getGrid_fixed_X + shape.getGrid_hashes_right * MyDrawing.getGridsPerHash);
                        shape.setGrid_end_Y (shape.getGrid_fixed_Y);

                        MyDebug.DPrint (  Global.sprintf ("{0}{1}     getGrid_X:Y: {2}:{3} ",
                        indent, shape.namedPtr, shape.getGrid_X, shape.getGrid_Y));
                        MyDebug.DPrint (  Global.sprintf ("{0}{1} getGrid_end_X:Y: {2}:{3} ",
                        indent, shape.namedPtr, shape.getGrid_end_X, shape.getGrid_end_Y));

                        //redo all the calculations for the grid.
                        shape.calc_XYWHs (indent, selectedDrawing); //if you want to reset the actual grid position to last setting

                        //for the grid labels. We need to make sure these are sizable. just call this once before
                        //calc_VFF_Width_Height_etc, which is a static physical size of the cell not including the labels.
                        //I am not sure that having the labels sizable is what we want. we'll give them a size to start with but perhaps
                        //we should give them space menus etc.
                        shape.reAddLinesAndLabels (indent);

                        // The calc, relabel and adjust sequence runs twice, once before and once
                        // after the view stack layout, so the final size and location are computed
                        // against the laid-out drawing.
                        shape.adjustShape_SizeLoc (indent, relPt);
                        // now we have to reset the grid to the user settings, because the adjust above would change the grid
                        // position.
                        selectedDrawing.Get_myView_Stk (false)?.CalcSizeLayout (indent,
                           eDebug.Turn_Off, false, false, false, false, false, "insertShape", "C:\\Users\\devuser\\TMA\\__nTrunk__\\Shared\\Forms\\Form_Editor1.cs", 6402);
                        // else everything will be muddled
                        shape.calc_XYWHs (indent, selectedDrawing);
                        shape.reAddLinesAndLabels (indent);
                        shape.adjustShape_SizeLoc (indent, relPt);

                        // KLUDGE TESTING: to make sure the height got nailed down.
                        MyDebug.DPrint (  Global.sprintf ("{0}{1}    grid.rect: ",
                        indent, shape.namedPtr_rect));
                        break;

                     // Other shapes are positioned through the move calls instead of the grid: a
                     // target point is computed from the drop point, stored as the last pan-touch
                     // point, and MyMove_delta is then called with the drawing.
                     default:
                        //if you lay a point on top of another point, it just clears everything.So offset it a bit
                        MyPoint move_Pt = relPt;
                        // The adjust runs before the offsets, so they read myW and myH as they are
                        // after it.
                        shape.adjustShape_SizeLoc (indent, relPt);
                        if (shape.myShape != eDrawMode_Shape.ePoint)
                           {
                           // Example: a drop point of (100,100), a shape 60 by 30 and a cursor
                           // size of 12 give X = 100 - 30 + 6 = 76 and Y = 100 - 10 + 4 = 94.
                           move_Pt.X -= shape.myW / 2;
                           move_Pt.Y -= shape.myH / 3;
                           move_Pt.X += SysConst.kDef_DrawingMoveCursorSize / 2;
                           move_Pt.Y += SysConst.kDef_DrawingMoveCursorSize / 3;
                           }
                        else
                           {
                           // A point is offset by the cursor size alone: one full cursor size to
                           // the left and half of it up.
                           move_Pt.X -= SysConst.kDef_DrawingMoveCursorSize;
                           move_Pt.Y -= SysConst.kDef_DrawingMoveCursorSize / 2;
                           }
                        // Each coordinate is clamped to at least 20, so a computed (5, 94) becomes
                        // (20, 94).
                        MyPoint use_pt = new MyPoint (Math.Max (move_Pt.X, 20), Math.Max (move_Pt.Y, 20));
                        MyDebug.DPrint (  Global.sprintf ("{0}use_pt: {1}    ", indent, use_pt.ToString ()));

                        //adjustShape_SizeLoc does not quite work because we are not tied to the grid.
                        APP.setLastPanTouch_Pt (indent, use_pt);
                        // Both view origins are reset to zero and the shape's original location is
                        // set to (1,1) before the move, so MyMove_delta runs from this fixed
                        // starting state instead of values left by an earlier gesture.
                        MyView_Stk.setOrig_Pt (indent, new MyPoint ());
                        MyView_Stk.setOrig_Pt_raw (indent, new MyPoint ());

                        shape.setmyOriginalLoc (indent, new MyPoint (1, 1));
                        shape.MyMove_delta (indent, selectedDrawing, false, noRefresh);
                        // The shape is adjusted once more after the move, again against the
                        // original drop point.
                        shape.adjustShape_SizeLoc (indent, relPt);
                        break;
                     }

                  // Grids are added through the overload with true and index 0, other shapes
                  // through the plain overload; either way the new shape then replaces the whole
                  // shape selection.
                  if (shape.myShape == eDrawMode_Shape.eGrid)
                     selectedDrawing.myAddChild (indent, shape, true, 0);
                  else
                     selectedDrawing.myAddChild (indent, shape);

                  selectedDrawing.Sel_DrawnShapes__Clr (indent);
                  selectedDrawing.Selected_DrawnShapes__Add (indent, shape);
                  }

               MyDebug.DPrint (  Global.sprintf ("{0}after insert", indent));
               // Autosave and the layout steps below also run when no shape was created.
               APP.DoAutoSave_Local (indent);

               returnFast = false;
               zoomDiagWin_Current (indent, false);
               MyDebug.DPrint (  Global.sprintf ("{0} After zoomDiagWin_Current: ", indent));

               // After zooming, the view stack is laid out again and the drawing row's cached
               // bitmap is cleared, so the next paint cannot reuse the image from before the
               // insert.
               selectedDrawing.Get_myView_Stk (false)?.CalcSizeLayout (indent,
                           eDebug.Turn_Off, false, false, false, false, false, "insertShape", "C:\\Users\\devuser\\TMA\\__nTrunk__\\Shared\\Forms\\Form_Editor1.cs", 6481);
               selectedDrawing.Get_myEqRowDrw (false)?.myBmpCache?.clrMyGraphicsBM (indent);

               // Menus are closed unless Shift is held, either as the argument or as APP.doShift;
               // with noRefresh the non-refreshing variant keeps this step from repainting.
               if (!shiftDown && !APP.doShift)
                  {
                  if (noRefresh)
                     APP.AllMenus_Off_noRefresh (indent);
                  else
                     APP.AllMenus_Off (indent);
                  }

               //this caused weirdness right after a paste
               if (!noRefresh)
                  {
                  MyDebug.DPrint (  Global.sprintf ("{0} RefreshMe: ", indent));
                  APP.RefreshMe (indent, selectedDrawing);
                  }
               }
            return returnFast;
            }

      /// <summary>
      /// Finds the row a new row would be placed next to and reports whether insertion is allowed.
      /// The candidates are tried in a fixed order: the selected equation row, the selected cell's
      /// row, the selected drawing's row, the selected comment row, then the active node's
      /// equation, drawing and comment rows, and finally the selected comment itself. It returns
      /// false when there is no candidate or when the row's section fails checkCompressed; in that
      /// second case row is still set.
      /// </summary>
      public static bool canDo_newRow(string indent, out MyBase row)
         {
            bool retBool = true;
            MyDebug.DPrint (Global.sprintf ("{0} ", indent));
            MyBase goTo = APP.Selected_EqRow;
            if (goTo == null)
               goTo = APP.Selected_Cell?.Get_myEqRow(false);
            if (goTo == null)
               goTo = APP.Selected_Drawing?.Get_myEqRowDrw(false);
            if (goTo == null)
               goTo = APP.Selected_EqRowCmt?.Get_myEqRowCmt(false);

            // The active node is consulted only after every selection, so any selection takes
            // precedence over where the cursor is.
            if (goTo == null && APP.ActiveNode != null)
               goTo = APP.ActiveNode?.Get_myEqRow(false);
            if (goTo == null && APP.ActiveNode != null)
               goTo = APP.ActiveNode?.Get_myEqRowDrw(false);
            if (goTo == null && APP.ActiveNode != null)
               goTo = APP.ActiveNode?.Get_myEqRowCmt(false);

            // row stays null only when no candidate exists and the method returns false.
            row = null;
            if (goTo != null)
               row = goTo;
            else if (APP.Selected_MyComment != null)
               row = APP.Selected_MyComment;
            else
               {
               MyDebug.DPrint(Global.sprintf("{0} can NOT do new Row", indent));
               retBool = false;
               }

            if (retBool && row != null)
               {
               // A row that has no section skips the check and is accepted.
               MySection parent = row.Get_mySection(false);
               if (parent != null)
                  {
                  // A failed check returns false at once, so newRow queues nothing for it.
                  if (!parent.checkCompressed(indent))
                     {
                     MyDebug.DPrint(Global.sprintf("{0} can NOT do new Row", indent));
                     retBool = false;
                     return false;
                     }
                  }
               }

            return retBool;
            }

      /// <summary>
      /// This is the regular Insert Row Fn IC_Insert_Row
      ///KLUDGE: We need to make sure the "EndOfLineComment" are initialized properly. we want it to be in the middle of the last line.
      ///     unless the last two lines are contiguous and it makes that line too long. 
      /// </summary>
      public static bool newRow(string indent, bool below = true)
         {
            // Does not insert anything itself: it queues an insert-below or insert-above to-do
            // item against the row chosen by canDo_newRow, returning true once queued and false
            // when canDo_newRow refuses.
            bool retBool = false;
            MyDebug.DPrint(Global.sprintf("{0} ", indent));

            APP.eToDo supplyType;
            if (below)
               supplyType = APP.eToDo.eInsert_Row;
            else
               supplyType = APP.eToDo.eInsert_RowAbove;

            if (canDo_newRow(indent, out MyBase row))
               {
               APP.addMyToDo(indent, supplyType, row);
               retBool = true;
               return retBool;
               }
            else
               MyDebug.DPrint(Global.sprintf("{0} can NOT do new Row", indent));

            return retBool;
            }

         // MOVE CURSOR ========================================================================================
         public static void Cell_Far (string indent, eKeyDirection dir, bool shifted = false)
            {
            // The far-cell, far-page and next-cell jumps are carried out by MyBase; these wrappers
            // only expose them on the editor form.
            MyBase.Cell_Far (indent, dir, shifted);
            }
         public static void Page_Far(string indent, eKeyDirection dir)
            {
            MyBase.Page_Far(indent, dir);
            }
      public static void NextCell(string indent, eKeyDirection dir)
         {
         MyBase.NextCell (indent, dir);
         }
      /// <summary>
      /// Plain arrow presses go to the full overload with Shift off.
      /// </summary>
      public static MyBase MoveCursor_byArrow(string indent, eKeyDirection dir)
         {
         return MoveCursor_byArrow (indent, dir, false);
         }

      /** 
       * DrawMode cursor management:
       * we move all selected shapes.
       * PROBLEM: all your shapes might not move the same dist. 
       *    if you have a mixed group where one is snapped to the side, it will 
       *    fail if the arrow encounters an edge of whatever it is boxed by. that's ok.
       */
      public static MyBase MoveCursor_byArrow(string indent, eKeyDirection dir, bool shifted)
         {
         // Routes one arrow key to the first handler that applies and returns the node the cursor
         // landed on, or null. The order matters: a replace dropdown with an active node comes
         // first, then an open menu, then the active node for any key but Up and Down, then
         // selected drawing shapes, then selected rows and fields, and finally the topmost page
         // when nothing else moved. A null return does not mean nothing happened, since menu
         // handling and shape moves also return null.
         MyDebug.DPrint (
            Global.sprintf ("{0} move: {1} {2} ====================================================================================",
            indent, dir, Dynamics.NamedPtr(APP.ActiveNode)));

         MyBase row = null;
         bool cursorMoved = false;

         // During a replace in the dropdown, every direction, Up and Down included, goes to the
         // active node.
         if (APP.DD__OPMenu_DoingReplace(null) && APP.ActiveNode != null)
            {
            MyDebug.DPrint (
               Global.sprintf ("{0} {1} moveCursorForActiveNode   {2}",
               indent, dir, APP.ActiveNode.namedPtr));
            moveCursor_ActiveNode(indent, dir, ref row, shifted);
            return row;
            }

         //-------------------------------------------------------------------


         if (APP.Current_Menu != null)
            {
            // An open menu takes every arrow key; cursor and selection are left alone and null is
            // returned.
            MyDebug.DPrint (
               Global.sprintf ("{0} {1} TT_moveByArrow",
               indent, dir));
            TT_moveByArrow(indent, dir);
            return row;
            }

         // If they are actually typing into the cell
         //-------------------------------------------------------------------
         if (APP.ActiveNode != null && dir != eKeyDirection.Up && dir != eKeyDirection.Down)
            {
            // Left, Right and the page keys go to the active node while one exists; Up and Down
            // fall through to the row handling below.
            MyDebug.DPrint (
               Global.sprintf ("{0} {1} moveCursorForActiveNode",
               indent, dir));
            moveCursor_ActiveNode(indent, dir, ref row, shifted);
            return row;
            }

         // Selected_Drawing move cursor
         //-------------------------------------------------------------------
         if (APP.Selected_Drawing != null && APP.isValid(APP.Selected_Drawing.Selected_Shapes))
            {
            //check to make sure they can be ALL be moved in that direction.
            bool canMove = true;
            // This first pass only checks bounds and stops at the first shape that cannot move, so
            // the shapes move together or not at all. Only Left and Up are checked here; grid
            // shapes are tested by their centre cell and other shapes by their grid position.
            foreach (MyBase shape in APP.Selected_Drawing.Selected_Shapes.ToArray())
               {
               switch (dir)
                  {
                  case eKeyDirection.Left:
                     if (((MyDrawnShape)shape).myShape == eDrawMode_Shape.eGrid)
                        canMove = shape.getGrid_X_center - 1 >= 0;
                     else
                        canMove = shape.getGrid_X - 1 >= 0;
                     break;
                  case eKeyDirection.Up:
                     if (((MyDrawnShape)shape).myShape == eDrawMode_Shape.eGrid)
                        {
                        canMove = shape.getGrid_Y_center - 1 >= 0;
                        if (canMove)
                           {
                           // An Up move for a grid also needs its centre row inside the drawing's
                           // height in grid cells. For example, a height of 400 with a spacing of
                           // 20 gives 20 rows, so centre rows 1 to 19 pass and row 0 or 20 fails.
                           int gd_h = APP.Selected_Drawing.myH / APP.Selected_Drawing.grid_Spacing;
                           canMove = shape.getGrid_Y_center < gd_h;
                           }
                        }
                     else
                        canMove = shape.getGrid_Y - 1 >= 0;
                     break;
                  }
               if (!canMove)
                  break;
               }
            if (canMove)
               {
               cursorMoved = true;
               // Each selected shape moves by one grid cell; ToArray iterates a snapshot of the
               // selection rather than the live collection while the shapes change.
               foreach (MyBase shape in APP.Selected_Drawing.Selected_Shapes.ToArray())
                  {
                  switch (dir)
                     {
                     case eKeyDirection.Left:
                        ((MyDrawnShape)shape).MyMove_xy_Grid (indent, -1, 0, APP.Selected_Drawing);
                        break;
                     case eKeyDirection.Right:
                        ((MyDrawnShape)shape).MyMove_xy_Grid (indent, +1, 0, APP.Selected_Drawing);
                        break;
                     case eKeyDirection.Up:
                        ((MyDrawnShape)shape).MyMove_xy_Grid (indent, 0, -1, APP.Selected_Drawing);
                        break;
                     case eKeyDirection.Down:
                        ((MyDrawnShape)shape).MyMove_xy_Grid (indent, 0, +1, APP.Selected_Drawing);
                        break;
                     }
                  }
               }
            // Layout and the synchronous refresh also run when the bounds check blocked the move.
            // In that case cursorMoved stays false and row is null, so the page fallback at the
            // end of the method can still place the cursor.
            APP.Selected_Drawing.Get_myView_Stk(false).CalcSizeLayout (indent,
                           eDebug.Turn_Off, false, false, false, false, false, "MoveCursor_byArrow", "C:\\Users\\devuser\\TMA\\__nTrunk__\\Shared\\Forms\\Form_Editor1.cs", 6660);

            //We are going to do a sync rendering.
            APP.Selected_Drawing.Get_myView_Stk(false).DoSyncRefreshAdd(indent, row, false);
            }


         //=======================================================================
         // OR Move Selected EqRows & EqRowCmts
         else if (APP.Selected_Cell != null ||
            APP.Selected_EqRowCmt != null ||
            APP.Selected_EqRowDrw != null ||
            APP.Selected_Drawing != null ||
            APP.Selected_MyComment != null ||
            APP.Selected_Stack != null ||
            APP.Selected_TextField != null ||
            APP.Selected_EqRow != null)
            {
            // stay_Put is the node the cursor moves from and trgtRow is the row it belongs to; the
            // first selection present, in the order below, decides both.
            MyBase stay_Put = null;
            MyBase trgtRow = null;

            if (APP.Selected_Cell != null)
               {
               stay_Put = APP.Selected_Cell;
               trgtRow = stay_Put.Get_myEqRow(false);
               }
            else if (APP.Selected_Drawing != null)
               {
               // For a selected drawing, both are the drawing's row.
               stay_Put = APP.Selected_Drawing.Get_myEqRowDrw(false);
               trgtRow = stay_Put;
               }
            else if (APP.Selected_EqRowCmt != null)
               {
               stay_Put = APP.Selected_EqRowCmt;
               trgtRow = stay_Put;
               }
            else if (APP.Selected_EqRowDrw != null)
               {
               stay_Put = APP.Selected_EqRowDrw;
               trgtRow = stay_Put;
               }
            else if (APP.Selected_EqRow != null)
               {
               stay_Put = APP.Selected_EqRow;
               trgtRow = stay_Put;
               }
            else if (APP.Selected_TextField != null)
               {
               stay_Put = APP.Selected_TextField;
               trgtRow = stay_Put;
               }
            else if (APP.Selected_MyComment != null)
               {
               // A selected comment moves from the comment itself but is looked up in the page
               // list through its comment row.
               stay_Put = APP.Selected_MyComment;
               trgtRow = stay_Put.Get_myEqRowCmt(false);
               }

            if (trgtRow != null)
               {
               MyLinkedList<MyBase> ll = null;
               MyBase alt_trgtRow = null;
               // The neighbouring visible row (previous for Up, next for Down) is looked up only for
               // Up and Down when no node is active. It serves as a fallback target and as the next
               // row for Shift-extension.
               if ((dir == eKeyDirection.Up || dir == eKeyDirection.Down) && APP.ActiveNode == null && trgtRow != null)
                  {
                  MyPage page = trgtRow.Get_myPage(false);
                  ll = page?.getVisibleRowList();
                  if (APP.isValid(ll))
                     {
                     foreach (MyBase rw in ll)
                        MyDebug.DPrint (Global.sprintf ("{0} row: {1}", indent, rw.namedPtr));

                     bool next_t = false;
                     MyBase prev_rw = null;
                     // Example: with visible rows A, B, C and target B, Up gives A and Down gives
                     // C; with target A, Up finds no previous row, and with target C, Down finds
                     // no next row.
                     foreach (MyBase rw in ll)
                        {
                        if (next_t)
                           {
                           alt_trgtRow = rw;
                           break;
                           }
                        if (trgtRow == rw)
                           {
                           if (dir == eKeyDirection.Up)
                              {
                              alt_trgtRow = prev_rw;
                              break;
                              }
                           next_t = true;
                           }
                        prev_rw = rw;
                        }
                     // When no neighbouring visible row is found, or the current row is not in the
                     // list, the target falls back to the first row.
                     if (alt_trgtRow == null)
                        alt_trgtRow = ll.First();

                     // With Shift the neighbour is added to the row selection; the Contains check
                     // keeps it from being listed twice.
                     if (shifted && alt_trgtRow != null && !APP.Selected_Row_List.Contains(alt_trgtRow))
                        {
                        APP.Selected_Row_List__Add(indent, alt_trgtRow);
                        }
                     }
                  }
               switch (dir)
                  {
                  // Sideways keys move from stay_Put itself and pass no Shift flag.
                  case eKeyDirection.Left:
                     row = stay_Put.NextCursor(indent, eCursorLoc.Left, null);
                     break;
                  case eKeyDirection.Right:
                     row = stay_Put.NextCursor(indent, eCursorLoc.Right, null);
                     break;
                  case eKeyDirection.Up:
                     // Shift with Up first adds the current row and its neighbour to the row
                     // selection, and the cursor still moves up afterwards.
                     if (shifted && trgtRow != null)
                        {
                        if (!APP.Selected_Row_List.Contains(trgtRow))
                           APP.Selected_Row_List__Add(indent, trgtRow);
                        if (alt_trgtRow != null && !APP.Selected_Row_List.Contains(alt_trgtRow))
                           APP.Selected_Row_List__Add(indent, alt_trgtRow);
                        }
                     // NextCursor_Up is asked of the active node, so with no active node row stays
                     // null and the neighbour row is used below.
                     row = APP.ActiveNode?.NextCursor_Up(indent);
                     if (row != null)
                        {
                        MyBase up_trgtRow = null;

                        // The landed node's enclosing row is looked up as an equation row, then a
                        // comment row, then a drawing row, and with Shift it is added to the
                        // selection.
                        if (up_trgtRow == null)
                           up_trgtRow = row.Get_myEqRow(false);
                        if (up_trgtRow == null)
                           up_trgtRow = row.Get_myEqRowCmt(false);
                        if (up_trgtRow == null)
                           up_trgtRow = row.Get_myEqRowDrw(false);

                        if (shifted && up_trgtRow != null && !APP.Selected_Row_List.Contains(up_trgtRow))
                           APP.Selected_Row_List__Add(indent, up_trgtRow);
                        }
                     break;
                  case eKeyDirection.Down:
                     // With Shift, Down only extends the row selection and leaves row null, so the
                     // cursor goes to the neighbour row through the fallback below.
                     if (shifted && trgtRow != null)
                        {
                        if (!APP.Selected_Row_List.Contains(trgtRow))
                           APP.Selected_Row_List__Add(indent, trgtRow);
                        if (alt_trgtRow != null && !APP.Selected_Row_List.Contains(alt_trgtRow))
                           APP.Selected_Row_List__Add(indent, alt_trgtRow);
                        }
                     else
                        {
                        row = APP.ActiveNode?.NextCursor_Down(indent);
                        if (row != null)
                           {
                           MyBase down_trgtRow = null;

                           if (down_trgtRow == null)
                              down_trgtRow = row.Get_myEqRow(false);
                           if (down_trgtRow == null)
                              down_trgtRow = row.Get_myEqRowCmt(false);
                           if (down_trgtRow == null)
                              down_trgtRow = row.Get_myEqRowDrw(false);

                           if (shifted && down_trgtRow != null && !APP.Selected_Row_List.Contains(down_trgtRow))
                              APP.Selected_Row_List__Add(indent, down_trgtRow);
                           }
                        }
                     break;
                  case eKeyDirection.PageUp:
                     break;
                  case eKeyDirection.PageDown:
                     break;
                  }

               // A node found through NextCursor becomes the active node.
               if (row != null)
                  {
                  APP.setNew_ActiveNode(indent, row);
                  cursorMoved = true;
                  }

               // Otherwise the neighbouring row found earlier is used; it is null for Left and
               // Right, and whenever no visible row list was available.
               if (row == null)
                  row = alt_trgtRow;

               if (row != null)
                  {
                  // Landing on a drawing row selects that row and its drawing and clears the
                  // active node; Shift extends the drawing-row selection.
                  if (row is MyEqRowDrw drw)
                     {
                     APP.setSelected_EqRowDrw (indent, drw, shifted);
                     APP.setSelected_Drawing (indent, drw.Drawing);
                     APP.setActiveNode (indent, null);

                     cursorMoved = true;
                     }
                  else if (row.Get_myView_Stk(false) != null)
                     {
                     
                     // Inside a view stack the field is selected through SelectField, anchored on
                     // the enclosing stack when a stack was already selected, and otherwise on the
                     // enclosing text field.
                     if (APP.Selected_Stack != null)
                        stay_Put = row.Get_myStack(false);
                     else
                        stay_Put = row.Get_myTextField(false);

                     APP.SelectField (indent, row, stay_Put, shifted);
                     cursorMoved = true;
                     }
                  // Refresh runs for any landed row, including one that is neither a drawing row
                  // nor inside a view stack.
                  APP.RefreshMe(indent, row);
                  }
               }
            }
         else if (APP.Current_myFileLoad != null)
            {
            }
         
         // Move Cursor By Arrow if still stuck.
         //-------------------------------------------------------------------
         if (row == null && !cursorMoved)
            {
            // This is the last resort when nothing above moved the cursor: Up goes to the last
            // equation or comment row in the topmost page's last section, and Down goes to the
            // page's comment.
            MyPage lastPg = APP.getTopmostMyPage();
            if (lastPg != null)
               {
               switch (dir)
                  {
                  case eKeyDirection.Up:
                     //incase the first fields are icons.
                     MyBase mySect = lastPg.ChildLast();
                     if (mySect is MySection mySection)
                        {
                        int max = mySection.Count;
                        // The pre-decrement scans indexes Count-1 down to 1 and never visits index
                        // 0; with 3 children it checks 2, then 1. The first equation or comment
                        // row found from the end is selected, and the cursor goes to its far
                        // right.
                        while (--max > 0)
                           {
                           MyBase grandChild = mySection.ChildAt(max);
                           if (grandChild != null)
                              {
                              if (grandChild is MyEqRow myEqRow)
                                 {
                                 APP.setSelected_EqRow (indent, myEqRow);
                                 row = grandChild.GetCursorFar (indent, eCursorLoc.Right);
                                 APP.setNew_ActiveNode (indent, row);
                                 break;
                                 }
                              else if (grandChild is MyEqRowCmt myEqRowCmt)
                                 {
                                 APP.setSelected_EqRowCmt (indent, myEqRowCmt);
                                 row = grandChild.GetCursorFar (indent, eCursorLoc.Right);
                                 APP.setNew_ActiveNode (indent, row);
                                 break;
                                 }
                              }
                           }
                        }
                     break;
                  case eKeyDirection.Down:
                     // Down puts the cursor at the far right of the page's comment and selects
                     // that comment's row; with no comment, row stays null.
                     MyComment cmt = lastPg.GetChild_myComment();
                     if (cmt != null)
                        row = cmt.GetCursorFar (indent, eCursorLoc.Right);

                     if (row != null)
                        {
                        APP.setSelected_EqRowCmt (indent, cmt.Get_myEqRowCmt(false));
                        APP.setNew_ActiveNode (indent, row);
                        }
                     break;
                  }
               }
            }

         // May be null after menu handling, shape moves or page keys, or when no fallback target
         // exists.
         return row;
         }
      //#####################################################################################################
      private static void moveCursor_ActiveNode(string indent, eKeyDirection dir, ref MyBase node, bool shifted)
         {
         // Moves from the active node in the given direction and writes the result to node; Shift
         // reaches only Left and Right. For the page keys node keeps the value the caller passed,
         // which is null from both callers in this class.
         switch (dir)
            {
            case eKeyDirection.Left:
               node = APP.ActiveNode?.NextCursor(indent, eCursorLoc.Left, shifted);
               break;
            case eKeyDirection.Right:
               node = APP.ActiveNode?.NextCursor(indent, eCursorLoc.Right, shifted);
               break;
            case eKeyDirection.Up:
               node = APP.ActiveNode?.NextCursor_Up(indent);
               break;
            case eKeyDirection.Down:
               node = APP.ActiveNode?.NextCursor_Down(indent);
               break;
            case eKeyDirection.PageUp:
               break;
            case eKeyDirection.PageDown:
               break;
            }

         if (node != null)
            {
            // A drawing row is selected together with its drawing and the active node is cleared;
            // any other node becomes active only if it sits in a view stack.
            if (node is MyEqRowDrw drw)
               {
               APP.setSelected_EqRowDrw (indent, drw, shifted);
               APP.setSelected_Drawing (indent, drw.Drawing);
               APP.setActiveNode (indent, null);
               }
            else if (node.Get_myView_Stk(false) != null)
               {
               if (APP.Debug_Cursor)
                  MyDebug.DPrint (Global.sprintf ("{0} set the new cursor {1}", indent, Dynamics.NamedPtr (node)));
               APP.Set_NewActiveNode (indent, node);
               }
            // Refresh follows whenever a node was found, whichever branch handled it.
            APP.RefreshMe(indent, node);
            }
         }
      //#####################################################################################################
      private static void TT_moveByArrow(string indent, eKeyDirection dir)
         {
         // Forwards the arrow to the open menu and ignores the page keys, then clears the dropdown
         // when the dialog-close flag is set and refreshes the menu.
         switch (dir)
            {
            case eKeyDirection.Up:
               APP.Current_Menu?.UpArrow();
               break;
            case eKeyDirection.Down:
               APP.Current_Menu?.DownArrow();
               break;
            case eKeyDirection.Left:
               APP.Current_Menu?.LeftArrow();
               break;
            case eKeyDirection.Right:
               APP.Current_Menu?.RightArrow();
               break;
            case eKeyDirection.PageUp:
               break;
            case eKeyDirection.PageDown:
               break;
            }
         if (APP.DD__TTDiag_isClose)
            APP.DD__Clear(indent);

         APP.RefreshMe(indent, APP.Current_Menu);
         }
      //#####################################################################################################
      #region Past Section

      /// <summary>
      /// still very rough
      /// </summary>
      public static void PasteSection(string indent, MyBase row = null, bool insertAfter = false)
         {
         // Inserts a copied equation row from APP.ClipBoard_xml into the section that holds row,
         // at row's position or after it when insertAfter is set. A null row returns without
         // pasting, and each failed check below shows an OK message box and stops.
         if (row == null)
            {
            MyLogicalDiagWinBase currDiag = APP.getTopmostLogicalDiag(indent);
            return;
            }
         // This pastes the Section we last copied. It uses the copied xml as a string
         // so that you can paste it in a new Page.

         //Check if it is a section by parsing up the tree
         row.Get_Parents (indent, out MyPage currPg, out MySection currSection, out MyEqRow currRow, out MyEqRowDrw currRowDrw, out MyEqRowCmt currRowCmt, out MyCell currCell, out MatrixCell mc);
         // Get_Parents must find a section above row; without one there is nowhere to insert.
         if (currSection == null)
            {
            APP.SendMsgBox_OK(indent, "Please select cell or row", myDoNothing_OK);
            return;
            }

         // retrieve our copied section
         bool isNew = false;
         // A parse failure and a result that is not an equation row give the same message.
         MyBase newItem = ML.MakeFromXml (indent, APP.ClipBoard_xml, false, null, ref isNew);
         if (newItem == null)
            {
            APP.SendMsgBox_OK(indent, "Clipboard doesn't contain a valid row", myDoNothing_OK);
            return;
            }
         if (!(newItem is MyEqRow))
            {
            APP.SendMsgBox_OK(indent, "Clipboard doesn't contain a valid row", myDoNothing_OK);
            return;
            }
         MyEqRow newSection = (MyEqRow) newItem;

         //just add where the cursor is?
         if (row == null)
            {
            currSection.myAddChild (indent, newSection);
            }
         // add it after active node
         else
            {
            // The target is normalised to its equation, comment or drawing row, so the insert index
            // is counted among the section's children.
            row = (MyBase)row.Get_myEqRow(false) ?? (MyBase)row.Get_myEqRowCmt(false) ?? row.Get_myEqRowDrw(false);
            if (row == null)
               {
               APP.SendMsgBox_OK(indent, "Please select cell or row", myDoNothing_OK);
               return;
               }

            MyDebug.DPrint (Global.sprintf ("{0}after insert", indent));

            // The section is taken from the normalised row, and that section receives the insert.
            MySection thisSection = row.Get_mySection(false);

            //Using the parent
            int insertThisIndex = row.myIndex;

            // Example: with row at index 3, insertAfter places the copy right after it; otherwise
            // the copy is added at index 3, the row's own position.
            if (insertAfter)
               thisSection.myInsertChildAfter(indent, newSection, row);
            else
               thisSection.myAddChild (indent, newSection, true, insertThisIndex);

            // Labels are renumbered after the insert, then the view is zoomed and the section's
            // view stack is laid out again.
            thisSection.reorderLabels(indent);

            zoomDiagWin_Current(indent);
            thisSection.Get_myView_Stk(false).CalcSizeLayout (indent,
               eDebug.Turn_Off, false, false, false, false, false, "PasteSection", "C:\\Users\\devuser\\TMA\\__nTrunk__\\Shared\\Forms\\Form_Editor1.cs", 7055);
            }
         } //END PasteSection
      #endregion
      //#####################################################################################################
      } //END Form_Editor
   } //END MyForms
} //END FenvaTra
