/*
 * Places the small handle cursors of a drawn shape around it, reacts to a tap on the shape, and
 * decides whether a drag may move the shape. moveCursorPts_Resize builds reference points from a
 * zero-origin rectangle the size of myRect_RO. It then walks cursorPts and places each cursor by
 * its kind, with a layout chosen by the shape type in myShape. MyShapeTapped may queue a redraw of
 * the shape's row. canMove turns the panned position into grid cells on the selected drawing and
 * accepts or rejects the move by shape type and cell indexes.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Diagnostics.CodeAnalysis;

using DebugStuff;

using static DebugStuff.Global;

namespace FenvaTra
{
    public partial class MyDrawnShape : MyStack
    {
        /// <summary>
        /// Sets each cursor's location with setRectLoc in the shape's local frame, where (0,0) is
        /// the shape's top-left. Lines and grids take positions from their grid points, and the
        /// other shapes from corners and midpoints of the shape rectangle. A cursor whose kind has
        /// no case for the current shape, or whose source point is null, is not moved. drawing is
        /// used only to get the fixed move point.
        /// </summary>
        public void moveCursorPts_Resize(string indent, MyDrawing drawing)
        {
            bool debug_This = false;
            if (debug_This)
            {
                MyDebug.DPrint(sprintf("{0} resize cur: {1}", indent, namedPtr));
            }
            // These are half sizes, so subtracting them from a point centers a handle on that
            // point. For a cursor size of 20 this gives 10, so the handle for corner (0,0) goes to
            // (-10,-10). Integer division drops the odd remainder.
            int cursorSize = SysConst.kDef_DrawingCursorSize / 2;
            int moveCursorSize = SysConst.kDef_DrawingMoveCursorSize / 2;

            MyPoint adj_MoveMe_Cursor_XandY = new MyPoint(cursorSize, cursorSize);
            // Subtracted from flip_LtMid to place the flip cursor, so its lift grows with the
            // shape's height. For H=100 and cursorSize=10 this is (10, 25+30) = (10,55).
            MyPoint adj_MoveCrsr_rotate_Verts = new MyPoint((cursorSize), myRect_RO.H / 4 + cursorSize * 3);
            MyPoint adj_MoveMe_Cursor_XandY_fixed = new MyPoint(moveCursorSize, moveCursorSize);
            // Subtracting this from a corner lifts a cursor by one full move-cursor height and
            // leaves it flush with that corner's X.
            MyPoint adj_MoveMe_TopLeft = new MyPoint(0, (SysConst.kDef_DrawingMoveCursorSize));

            // Built at the origin with only the width and height, so every point below is relative
            // to the shape and not to the drawing.
            MyRectangle grid_shape = new MyRectangle(0, 0, myRect_RO.W, myRect_RO.H);
            MyPoint shapeCenter = grid_shape.Center;
            MyPoint topLeft = grid_shape.TopLeft;
            MyPoint topRight = grid_shape.TopRight;
            MyPoint botRight = grid_shape.BottomRight;
            MyPoint botLeft = grid_shape.BottomLeft;
            // A midpoint is the sum of two corners scaled by half. With W=100 and H=60, top_mid is
            // (50,0) and rt_mid is (100,30).
            MyPoint top_mid = (topRight + topLeft).ScaleBy(0.5f);
            MyPoint bot_mid = (botRight + botLeft).ScaleBy(0.5f);
            MyPoint llft_mid = (botLeft + topLeft).ScaleBy(0.5f);
            MyPoint rt_mid = (botRight + topRight).ScaleBy(0.5f);

            // Starts three half cursor sizes to the right of the bottom-right corner, and each
            // following point steps one full cursor size further right. flip_LtMid drops below
            // flipPt1 by one move-cursor size plus 3.
            MyPoint flipPt1 = (botRight + (new MyPoint(cursorSize * 3, 0)));
            MyPoint flipPt2 = flipPt1 + (new MyPoint(SysConst.kDef_DrawingCursorSize, 0));
            MyPoint flipPt3 = flipPt2 + (new MyPoint(SysConst.kDef_DrawingCursorSize, 0));
            MyPoint flip_LtMid = flipPt1 + (new MyPoint(0, SysConst.kDef_DrawingMoveCursorSize + 3));

            // Computed before the switch for every shape type, but only the grid case reads it.
            MyPoint moveMe_fixed = Pt_Grid_FixedMoveMe(drawing);

            switch (myShape)
            {
                case MyBase.eDrawMode_Shape.eLine:
                    {
                        // Both endpoint cursors are centered on their grid points. A null point
                        // leaves its cursor where it was.
                        MyPoint pt_s = Pt_Grid_Start;
                        MyPoint pt_e = Pt_Grid_End;
                        foreach (ShapeCursor currCursor in cursorPts)
                        {
                            switch (currCursor.cursor)
                            {
                                case MyBase.eShapeCursor.lineStart:
                                    if (pt_s != null)
                                    {
                                        currCursor.setRectLoc(indent, new MyPoint(pt_s.X - cursorSize, pt_s.Y - cursorSize));
                                    }
                                    break;
                                case MyBase.eShapeCursor.lineEnd:
                                    if (pt_e != null)
                                    {
                                        currCursor.setRectLoc(indent, new MyPoint(pt_e.X - cursorSize, pt_e.Y - cursorSize));
                                    }
                                    break;
                                case MyBase.eShapeCursor.moveMe:
                                    if (pt_s != null)
                                    {
                                        // Placed near the start point. It moves right by a quarter
                                        // of the cursor's own width less half the cursor size, and
                                        // up by half the move-cursor size. With a width of 40 and
                                        // cursorSize 10, X ends at pt_s.X + 10 - 10 = pt_s.X.
                                        currCursor.setRectLoc(indent, new MyPoint(pt_s.X + currCursor.rect.W / 4 - adj_MoveMe_Cursor_XandY.X, pt_s.Y - moveCursorSize));
                                    }
                                    break;
                            }
                        }
                        break;
                    }
                case MyBase.eDrawMode_Shape.eGrid:
                    {
                        MyPoint pt_s = Pt_Grid_Start;
                        MyPoint pt_e = Pt_Grid_End;
                        MyPoint pt_topLine = Pt_Grid_vertLineTop;
                        MyPoint pt_botLine = Pt_Grid_vertLineBot;

                        // These traces print only while APP.Debug_Grid is set.
                        if (APP.Debug_Grid)
                        {
                            MyDebug.DPrint(sprintf("{0} {1}  shape: {2}", indent, this.namedPtr, this.myRect.ToString()));
                        }
                        if (APP.Debug_Grid)
                        {
                            MyDebug.DPrint(sprintf("{0} start/end: {1}/{2}      _moveMeFixed: {3}    adjust_moveMe: {4}", indent,
                                pt_s.ToString(), pt_e.ToString(), moveMe_fixed.ToString(), moveCursorSize.ToString()));
                        }
                        if (APP.Debug_Grid)
                        {
                            MyDebug.DPrint(sprintf("{0} this.getGrid_X/Y: {1}/{2}      this.getGrid_End_X/Y: {3}/{4}", indent,
                                    this.getGrid_X, this.getGrid_Y, this.getGrid_end_X, this.getGrid_end_Y));
                        }
                        if (APP.Debug_Grid)
                        {
                            MyDebug.DPrint(sprintf("{0} this.getGrid_vertLineTop X/Y: {1}/{2}      this.getGrid_vertLineBot X/Y: {3}/{4}", indent,
                                   this.getGrid_vertLineTop_X, this.getGrid_vertLineTop_Y, this.getGrid_vertLineBot_X, this.getGrid_vertLineBot_Y));
                        }

                        // The grid gets handles for start, end and the vertical line's top and
                        // bottom, each centered with half the cursor size. moveMe_fixed is
                        // centered with half the move-cursor size instead.
                        foreach (ShapeCursor currCursor in cursorPts)
                        {
                            switch (currCursor.cursor)
                            {
                                case MyBase.eShapeCursor.lineStart:
                                    if (pt_s != null)
                                    {
                                        currCursor.setRectLoc(indent, new MyPoint(pt_s.X - cursorSize, pt_s.Y - cursorSize));
                                    }
                                    break;
                                case MyBase.eShapeCursor.lineEnd:
                                    if (pt_e != null)
                                    {
                                        currCursor.setRectLoc(indent, new MyPoint(pt_e.X - cursorSize, pt_e.Y - cursorSize));
                                    }
                                    break;
                                case MyBase.eShapeCursor.vertLineTop:
                                    if (pt_topLine != null)
                                    {
                                        currCursor.setRectLoc(indent, new MyPoint(pt_topLine.X - cursorSize, pt_topLine.Y - cursorSize));
                                    }
                                    break;
                                case MyBase.eShapeCursor.vertLineBot:
                                    if (pt_botLine != null)
                                    {
                                        currCursor.setRectLoc(indent, new MyPoint(pt_botLine.X - cursorSize, pt_botLine.Y - cursorSize));
                                    }
                                    break;
                                case MyBase.eShapeCursor.moveMe_fixed:
                                    if (moveMe_fixed != null)
                                    {
                                        currCursor.setRectLoc(indent, new MyPoint(moveMe_fixed.X - moveCursorSize, moveMe_fixed.Y - moveCursorSize));
                                    }
                                    break;
                            }
                        }
                        break;
                    }
                // Text boxes have only three placed handles, and no resize handles other than
                // topLeft.
                case MyBase.eDrawMode_Shape.eTextBox:
                    foreach (ShapeCursor currCursor in cursorPts)
                    {
                        switch (currCursor.cursor)
                        {
                            case MyBase.eShapeCursor.topLeft:
                                currCursor.setRectLoc(indent, new MyPoint(topLeft - adj_MoveMe_Cursor_XandY));
                                break;
                            case MyBase.eShapeCursor.rotate:
                                // The cursor's own top-left goes onto the top midpoint, so the
                                // handle hangs to the right of center rather than being centered
                                // on it.
                                currCursor.setRectLoc(indent, new MyPoint(top_mid));
                                break;
                            // Goes left of the top-left corner by a full move-cursor width (twice
                            // the half size), level with the top edge.
                            case MyBase.eShapeCursor.moveMe_topRight:
                                currCursor.setRectLoc(indent, new MyPoint(topLeft.X - adj_MoveMe_Cursor_XandY_fixed.X * 2, topLeft.Y));
                                break;
                        }
                    }

                    break;
                case MyBase.eDrawMode_Shape.eRect:
                case MyBase.eDrawMode_Shape.eCircle:
                case MyBase.eDrawMode_Shape.eUnitCircle:
                case MyBase.eDrawMode_Shape.eEllipse:
                case MyBase.eDrawMode_Shape.ePoint:
                case MyBase.eDrawMode_Shape.eSquare:
                case MyBase.eDrawMode_Shape.eTri_R:
                case MyBase.eDrawMode_Shape.eTri_R3060:
                case MyBase.eDrawMode_Shape.eTri_Eq:
                case MyBase.eDrawMode_Shape.ePoly_Hex:
                case MyBase.eDrawMode_Shape.ePoly_Pent:
                case MyBase.eDrawMode_Shape.ePoly_Oct:
                case MyBase.eDrawMode_Shape.eImage:
                case MyBase.eDrawMode_Shape.eProtractor:
                case MyBase.eDrawMode_Shape.eFreeDraw:
                    // These shape types share one frame layout. The rotate cursor sits at the top
                    // middle, flip is offset from beyond the bottom-right, the resize handle is at
                    // top-left, moveMe is centered, moveMe_topLeft sits above the top-left corner
                    // and moveMe_topRight sits on the top-right corner.
                    foreach (ShapeCursor currCursor in cursorPts)
                    {
                        switch (currCursor.cursor)
                        {
                            case MyBase.eShapeCursor.rotate:
                                currCursor.setRectLoc(indent, new MyPoint(top_mid));
                                break;
                            case MyBase.eShapeCursor.flipHorz:
                                currCursor.setRectLoc(indent, new MyPoint(flip_LtMid - adj_MoveCrsr_rotate_Verts));
                                break;
                            case MyBase.eShapeCursor.topLeft:
                                currCursor.setRectLoc(indent, new MyPoint(grid_shape.TopLeft - adj_MoveMe_Cursor_XandY));
                                break;
                            case MyBase.eShapeCursor.moveMe:
                                currCursor.setRectLoc(indent, new MyPoint(grid_shape.Center - adj_MoveMe_Cursor_XandY_fixed));
                                break;
                            case MyBase.eShapeCursor.moveMe_topLeft:
                                currCursor.setRectLoc(indent, new MyPoint(grid_shape.TopLeft - adj_MoveMe_TopLeft));
                                break;
                            case MyBase.eShapeCursor.moveMe_topRight:
                                currCursor.setRectLoc(indent, new MyPoint(grid_shape.TopRight));
                                break;
                            // Listed so that these shapes leave any moveMe_fixed cursor at its
                            // current location.
                            case MyBase.eShapeCursor.moveMe_fixed:
                                break;
                        }
                    }
                    break;
                // Adjustable shapes get all four corner handles plus one handle per entry in
                // gridPoint_AdjCorners_List. Here moveMe_topRight is lifted like moveMe_topLeft.
                case MyBase.eDrawMode_Shape.eArc:
                case MyBase.eDrawMode_Shape.eArcCircle:
                case MyBase.eDrawMode_Shape.eTri_Adj:
                case MyBase.eDrawMode_Shape.eAngle_Adj:
                case MyBase.eDrawMode_Shape.eRect_Adj:
                    {
                        // Counts corner cursors only, so the nth corner cursor in cursorPts takes
                        // the nth relative point. The two lists must match in order and count.
                        int i = 0;
                        foreach (ShapeCursor currCursor in cursorPts)
                        {
                            switch (currCursor.cursor)
                            {
                                case MyBase.eShapeCursor.topLeft:
                                    currCursor.setRectLoc(indent, new MyPoint(topLeft - adj_MoveMe_Cursor_XandY));
                                    break;
                                case MyBase.eShapeCursor.topRight:
                                    currCursor.setRectLoc(indent, new MyPoint(topRight - adj_MoveMe_Cursor_XandY));
                                    break;
                                case MyBase.eShapeCursor.bottomRight:
                                    currCursor.setRectLoc(indent, new MyPoint(botRight - adj_MoveMe_Cursor_XandY));
                                    break;
                                case MyBase.eShapeCursor.bottomLeft:
                                    currCursor.setRectLoc(indent, new MyPoint(botLeft - adj_MoveMe_Cursor_XandY));
                                    break;
                                case MyBase.eShapeCursor.moveMe:
                                    currCursor.setRectLoc(indent, new MyPoint(grid_shape.Center - adj_MoveMe_Cursor_XandY_fixed));
                                    break;
                                case MyBase.eShapeCursor.moveMe_topLeft:
                                    currCursor.setRectLoc(indent, new MyPoint(grid_shape.TopLeft - adj_MoveMe_TopLeft));
                                    break;
                                case MyBase.eShapeCursor.moveMe_topRight:
                                    currCursor.setRectLoc(indent, new MyPoint(grid_shape.TopRight - adj_MoveMe_TopLeft));
                                    break;
                                case MyBase.eShapeCursor.corner:
                                    MyPoint_Rel aCorner = gridPoint_AdjCorners_List.AtIndex(i++);
                                    // myPt scales the relative point by myW and myH. topLeft is
                                    // (0,0) for grid_shape, so adding it keeps the point in the
                                    // same local frame as the other handles.
                                    MyPoint pt = aCorner.myPt(myW, myH);
                                    pt = pt + topLeft;
                                    currCursor.setRectLoc(indent, pt - adj_MoveMe_Cursor_XandY);
                                    break;
                            }
                        }
                    }
                    break;
            }

            // Dumps each cursor only when both this local flag and APP.Debug_EqEditTouches are on.
            if (debug_This)
            {
                foreach (ShapeCursor curs in cursorPts)
                {
                    if (APP.Debug_EqEditTouches)
                    {
                        MyDebug.DPrint(sprintf("{0}{1} ***********  cur: {2}", indent, Dynamics.NamedPtr(this), curs.ToString()));
                    }
                }
            }

            return;
        }


        public eKeyBehavior MyShapeTapped(string indent, MyPoint pt)
        {
            bool debug_this = false;
            if (debug_this)
            {
                MyDebug.DPrint_whereFrom(sprintf("{0}{1}      {2}", indent, Dynamics.NamedPtr_rect(this), myType.ToString()));
            }

            // Only the editable or selectable flags decide whether a redraw of this shape's row is
            // queued. The tap point plays no part in that choice.
            if (this.isEditable || this.isSelectable)
            {
                if (debug_this)
                {
                    MyDebug.DPrint(sprintf("{0}{1}    myIsEditable", indent, LB_NamedPtr));
                }
                APP.addToDo_RedrawRow(indent, this);
            }
            // The two flags are combined with bitwise OR, so eKeyBehavior is used as a flag set.
            // Both behaviors are requested on every tap, whether or not the shape is editable.
            return eKeyBehavior.Menus_Off | eKeyBehavior.TurnKeyboard_Off;
        }

        /// <summary>
        /// Reads its position fields (myOriginalLoc, myRect) from this object but the shape type
        /// from shape. The passed drawing is replaced at once by shape's own drawing, and a null
        /// result refuses the move.
        /// </summary>
        public bool canMove(string indent, MyPoint pt, MyDrawing drawing, MyDrawnShape shape, bool debug_this = false)
        {
            drawing = shape.Get_myDrawing(false);
            if(drawing == null)
            {
                return false;
            }

            // The pan delta is the last pan touch minus the view stack's origin, and adding it to
            // the original location gives the proposed new top-left. For an original location of
            // (50,50), a touch at (130,90) and an origin at (100,100), the delta is (30,-10) and
            // tapPt is (80,40).
            MyPoint ltPan_Delta = APP.LastPanTouch_Pt - MyView_Stk.Orig_Pt;
            MyPoint tapPt = myOriginalLoc + ltPan_Delta;
            int delta_grid_x;
            int delta_grid_y;
            // Cells are looked up on APP.Selected_Drawing, not on the drawing taken from shape,
            // and the same out variables are reused for both lookups.
            APP.Selected_Drawing.getGridFromPt(tapPt, out delta_grid_x, out delta_grid_y);
            int i_left = delta_grid_x;
            int j_top = delta_grid_y;
            // The center cell adds myRect.Center to the proposed top-left. i_center and j_center
            // feed only the debug print.
            MyPoint centerPt = tapPt + myRect.Center;
            APP.Selected_Drawing.getGridFromPt(centerPt, out delta_grid_x, out delta_grid_y);
            int i_center = delta_grid_x;
            int j_center = delta_grid_y;

            if (debug_this)
            {
                MyDebug.DPrint(sprintf("{0}{1}  LastPanTouch_Pt: {2}    deltaXY {3}     targetPt: {4}       delta_grid_x:y {5}:{6}       delta_grid_x:y_center {7}:{8}", indent, 
                    shape.namedPtr, APP.LastPanTouch_Pt.ToString(), ltPan_Delta.ToString(), tapPt.ToString(), i_left, j_top, i_center, j_center));
            }

            // Grids and arc circles may move whatever cell they land in.
            if (shape.myShape == MyBase.eDrawMode_Shape.eGrid || shape.myShape == MyBase.eDrawMode_Shape.eArcCircle)
            {
                int j_max = drawing.myH / drawing.grid_Spacing;
                return true;
            }

            // Other shapes move only when the proposed top-left lands in a cell whose left and top
            // indexes are both zero or more. No upper limit on the indexes is checked here.
            if (i_left >= 0 && j_top >= 0 )
            {
                return true;
            }

            return false;
        }
    }
}
