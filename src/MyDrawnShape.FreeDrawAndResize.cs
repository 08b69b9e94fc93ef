/*
 * Lets the user move, resize, rotate and free-draw on shapes in a drawing, and turns a graph
 * equation into the list of equations to plot. HandleShapeMove moves the selected shapes, plus the
 * one under the press, through the shared drag state in APP. FreeDraw and FreeDrawErase keep each
 * shape's strokes in gridPoint_FreeDraw_List as percentages of its size, with (-1,-1) entries as
 * stroke breaks that gridPt_FreeDrawListAdd keeps from doubling. Is_InCursor and Is_In_Cursor find
 * the handle under a point or a selection rectangle, and MyResize reshapes the shape for the
 * handle held in cursorTouched, snapping to the selected drawing's grid before it recomputes
 * layout and refreshes.
 */
using System;
using System.Linq;

using System.Windows;
using System.Drawing.Drawing2D;



using DebugStuff;
using static DebugStuff.Global;
using static FenvaTra.APP;

namespace FenvaTra
{
    public partial class MyDrawnShape : MyStack
    {
        public static int default_grid_spacing = 4;
        public static int kHashLineLength = 2;

        public static MyDrawnShape currentFreeDrawShape = null;

        /// <summary>
        /// Private and shared by every shape; it starts at zero.
        /// </summary>
        private static int label_width = 0;

        public static int whichColor = 0;
    
        /// <summary>
        /// Seven colors, held in one array that every shape shares.
        /// </summary>
        public static MyColor[] graphColorList = { MyColors.DarkRed, MyColors.DarkBlue, MyColors.DarkGreen, MyColors.Purple, MyColors.Red, MyColors.Green, MyColors.Blue };
    
        /// <summary>
        /// One static list of button lists, shared by all shapes rather than kept per shape.
        /// </summary>
        public static MyLinkedList<MyLinkedList<MyShapeButton>> OpenFormatButtons = new MyLinkedList<MyLinkedList<MyShapeButton>>("");

        #region Move and free draw

        /// <summary>
        /// Moves the dragged shapes by the pan since the press: the given shape only, else every
        /// selected shape of the drawing plus the one under the press. Each shape moves from the
        /// location it had at the press (MyMove_delta), and only where canMove allows it. doMove is
        /// the release: the shapes then forget their start location, so the next drag starts afresh.
        /// </summary>
        public static void HandleShapeMove(string indent, MyPoint pt, MyDrawing drawing, bool doMove, MyDrawnShape onlyShape = null, bool debug_this = false)
        {
            // With no drawing there is nothing to move and nothing to refresh.
            if (drawing == null)
            {
                return;
            }
            // Built fresh on each call, so a shape dropped from the selection between two drag
            // steps stops moving at once.
            MyArrayList<MyDrawnShape> shapes = new MyArrayList<MyDrawnShape>();
            if (onlyShape != null)
            {
                shapes.Add(onlyShape);
            }
            else
            {
                // ToArray takes a snapshot, so the loop is not disturbed if the selection changes
                // while shapes move; the Contains test makes a shape selected twice move only
                // once.
                foreach (MyBase mb in drawing.Selected_Shapes.ToArray())
                {
                    if (mb is MyDrawnShape && !shapes.Contains((MyDrawnShape)mb))
                        shapes.Add((MyDrawnShape)mb);
                }
                // The shape under the press counts only while it is being moved in this drawing.
                if (APP.DD__shapeDragging != null && !shapes.Contains(APP.DD__shapeDragging)
                    && APP.DD__isStateDraggable(APP.eDD__StateDraggable.shapeMove) && APP.DD__shapeDragging.Get_myDrawing(false) == drawing)
                {
                    shapes.Add(APP.DD__shapeDragging);
                }
            }
            if (debug_this)
            {
                MyDebug.DPrint(sprintf("{0}{1} shapes: {2}   pt: {3}   doMove: {4}", indent, Dynamics.NamedPtr(drawing), shapes.Count, pt?.ToString(), doMove));
            }

            // Shapes are moved one by one, so a shape that canMove refuses stays put while the
            // others still move.
            foreach (MyDrawnShape shape in shapes)
            {
                // A shape with no start location yet takes its current one in MyMove_delta, so it
                // has nothing to check against.
                if (shape.myOriginalLoc != null && !shape.canMove(indent, pt, drawing, shape, debug_this))
                {
                    continue;
                }
                shape.MyMove_delta(indent, drawing, false, true);
            }
            // The release runs only after the last move, so the final pan is applied before the
            // start locations are cleared.
            if (doMove)
            {
                foreach (MyDrawnShape shape in shapes)
                {
                    shape.setmyOriginalLoc(indent, null);
                }
            }
            // One refresh of the whole drawing covers every moved shape.
            APP.RefreshMe(indent, drawing);
        }

        /// <summary>
        /// Appends one free-draw point, in percent of the shape. A stroke break (-1,-1) is never
        /// stored twice in a row, nor as the first point.
        /// </summary>
        public void gridPt_FreeDrawListAdd(string indent, MyPoint_Rel pt)
        {
            // The list is created on the first point, so a shape that was never drawn on keeps a
            // null list.
            if (gridPoint_FreeDraw_List == null)
                gridPoint_FreeDraw_List = new MyArrayList<MyPoint_Rel>();
            // A break counts as either coordinate being -1, so a point with just one -1 is also
            // treated as a break.
            bool is_NL = pt.X == -1 || pt.Y == -1;
            if (is_NL)
            {
                // A null last point is handled the same as a break, so the list never starts with
                // a break.
                MyPoint_Rel last = gridPoint_FreeDraw_List.Last();
                if (last == null || last.X == -1 || last.Y == -1)
                    return;
            }
            // Example: with [(10,20), (-1,-1)] a further break is dropped, while (30,40) is
            // appended after it.
            gridPoint_FreeDraw_List.Add(pt);
        }

        /// <summary>
        /// Free-draw point pt relative to this shape, and whether it lies on it. pt is the touch as the
        /// drag hands it on (rel_pt_out), in the drawing's parent: the drawing's location comes off too.
        /// </summary>
        bool FreeDraw_LocalPt(MyPoint pt, out MyPoint local)
        {
            // Example: a drawing at (100,50), this shape at (20,10) and a touch at (150,80) give
            // local (30,20), which lies on the shape when it is at least 30 wide and 20 high.
            local = pt - Get_myDrawing(false).myLoc_Copy - myLoc_Copy;
            // A shape with zero width or height counts as off, so no point is ever turned into a
            // percentage of a zero size.
            return local.X >= 0 && local.Y >= 0 && local.X <= myRect.W && local.Y <= myRect.H && myRect.W > 0 && myRect.H > 0;
        }

        /// <summary>
        /// Adds pt to the stroke being drawn on this shape; add is the release, which closes the
        /// stroke with a break. Returns true when pt is off the shape: lifting there ends free draw.
        /// </summary>
        public bool FreeDraw(string indent, MyPoint pt, bool add)
        {
            if (pt == null)
                return false;
            bool on_shape = FreeDraw_LocalPt(pt, out MyPoint local);
            if (on_shape)
            {
                // The point is stored as a percentage of the current rect, so the stroke scales
                // with the shape when it is resized.
                gridPt_FreeDrawListAdd(indent, new MyPoint_Rel(local, myRect));
            }
            else
            {
                // Leaving the shape ends the stroke, so re-entering starts a new one.
                gridPt_FreeDrawListAdd(indent, new MyPoint_Rel(-1, -1));
            }
            // The release adds a break even when the point was on the shape; when it was off, the
            // two breaks collapse into one.
            if (add)
            {
                gridPt_FreeDrawListAdd(indent, new MyPoint_Rel(-1, -1));
            }
            APP.RefreshMe(indent, this);
            // The result only tells whether the touch was off the shape; the point or break has
            // already been recorded.
            return !on_shape;
        }

        /// <summary>
        /// Rubs out the free-draw points within a cursor size of pt; all is the release. A rubbed
        /// out point becomes a break, so the strokes on either side stay apart. Returns true when pt is
        /// off the shape: lifting there ends erasing.
        /// </summary>
        public bool FreeDrawErase(string indent, MyPoint pt, bool all)
        {
            if (pt == null)
                return false;
            bool on_shape = FreeDraw_LocalPt(pt, out MyPoint local);
            if (on_shape && gridPoint_FreeDraw_List != null)
            {
                // Half the cursor size on each side makes a square box around the touch; with a
                // cursor size of 10, every point within 5 pixels on both axes is rubbed out.
                int reach = SysConst.kDef_DrawingCursorSize / 2;
                // The old list is swapped out before the rebuild so that every point goes back
                // through gridPt_FreeDrawListAdd, which merges neighbouring breaks; three rubbed
                // points in a row leave a single break.
                MyArrayList<MyPoint_Rel> kept = new MyArrayList<MyPoint_Rel>();
                MyArrayList<MyPoint_Rel> old = gridPoint_FreeDraw_List;
                gridPoint_FreeDraw_List = kept;
                foreach (MyPoint_Rel p in old)
                {
                    bool is_NL = p.X == -1 || p.Y == -1;
                    // Percentages are turned back into pixels at the shape's current size, so the
                    // distance test is made in the same units as local.
                    MyPoint at = p.myPt(myRect.W, myRect.H);
                    // Breaks are never rubbed out; they are re-added and merge with any break
                    // before them.
                    if (!is_NL && Math.Abs(at.X - local.X) <= reach && Math.Abs(at.Y - local.Y) <= reach)
                        gridPt_FreeDrawListAdd(indent, new MyPoint_Rel(-1, -1));
                    else
                        gridPt_FreeDrawListAdd(indent, p);
                }
                // A refresh follows only when the touch was on a shape that has points; a touch
                // elsewhere changes nothing.
                APP.RefreshMe(indent, this);
            }
            // As with FreeDraw, true means the touch was off the shape.
            return !on_shape;
        }
        #endregion Move and free draw


        /// <summary>
        /// Reshapes this shape for a drag of the handle in cursorTouched to rel_pt: line ends, grid
        /// hash counts, the bounding box, the rotation angle or an adjustable corner, depending on
        /// the shape and the handle. Sizes snap to the selected drawing's grid, and the drawing's
        /// layout is recomputed and refreshed afterwards, except on the rotate and corner paths,
        /// which return early.
        /// </summary>
        public void MyResize(string indent, MyPoint rel_pt, MyDrawing drawing)
        {
            bool debug_this = false;
            // The drawing argument is replaced by the selected drawing, whose grid spacing drives
            // all the snapping below.
            drawing = APP.Selected_Drawing;



            // With no handle touched there is nothing to resize, so layout and refresh are skipped
            // too.
            if (cursorTouched == null)
            {
                if (debug_this) { MyDebug.DPrint(sprintf("{0}{1} cursor null", indent, namedPtr)); }
                return;
            }
            if (debug_this) { MyDebug.DPrint(sprintf("{0}{1} cursor dragged:   pt: {2}        {3}     grid_Spacing: {4}", indent, Dynamics.NamedPtr_rect(this), rel_pt.ToString(), cursorTouched.cursor.ToString(), drawing.grid_Spacing)); }
            if (debug_this) { MyDebug.DPrint(sprintf("{0}{1}        myTopLeft: {2}", indent, Dynamics.NamedPtr_rect(this), myTopLeft.ToString())); }
            if (debug_this) { MyDebug.DPrint(sprintf("{0}{1}    myBottomRight: {2}", indent, Dynamics.NamedPtr_rect(this), myBottomRight.ToString())); }


            switch (myShape)
            {
                case (MyBase.eDrawMode_Shape.eLine):
                    {
                        // Both ends start from their current places, so only the dragged end
                        // changes; any other handle leaves the line as it was.
                        MyPoint pt_grid_start = this.Pt_Grid_Start;
                        MyPoint pt_grid_end = this.Pt_Grid_End;

                        switch (cursorTouched.cursor)
                        {
                            case MyBase.eShapeCursor.lineStart:
                                pt_grid_start = new MyPoint(rel_pt);
                                break;
                            case MyBase.eShapeCursor.lineEnd:
                                pt_grid_end = new MyPoint(rel_pt);
                                break;
                        }

                        if (debug_this) MyDebug.DPrint(sprintf("{0} {1}", indent, this.getDumpItStr(indent)));
                        if (debug_this) MyDebug.DPrint(sprintf("{0} rel_pt: {1}", indent, rel_pt.ToString()));
                        if (debug_this) MyDebug.DPrint(sprintf("{0} new start/end: {1}   {2}     CursorTouched: {3}", indent, pt_grid_start.ToString(), pt_grid_end.ToString(), cursorTouched.cursor));

                        int grid_x, grid_y, grid_x_rem, grid_y_rem;
                        int grid_end_x, grid_end_y, grid_end_x_rem, grid_end_y_rem;
                        // Both ends are turned into grid positions plus remainders, so the line
                        // keeps sub-grid offsets rather than snapping fully.
                        APP.Selected_Drawing.getGridFromPt(pt_grid_start, out grid_x, out grid_y, out grid_x_rem, out grid_y_rem);
                        APP.Selected_Drawing.getGridFromPt(pt_grid_end, out grid_end_x, out grid_end_y, out grid_end_x_rem, out grid_end_y_rem);
                        // When both ends map to the same grid position the drag is ignored, so a
                        // line cannot shrink to nothing.
                        if ((grid_x != grid_end_x) || (grid_y != grid_end_y))
                        {
                            this.setGrid_X(grid_x);
                            this.setGrid_Y(grid_y);
                            this.setGrid_X_rem(grid_x_rem);
                            this.setGrid_Y_rem(grid_y_rem);

                            this.setGrid_end_X(grid_end_x);
                            this.setGrid_end_Y(grid_end_y);
                            this.setGrid_end_X_rem(grid_end_x_rem);
                            this.setGrid_end_Y_rem(grid_end_y_rem);
                        }
                        if (debug_this) MyDebug.DPrint(sprintf("{0} ex/y: {1}:{2}   {3}", indent, grid_end_x, grid_end_y, this.getDumpItStr(indent)));

                        break;
                    }
                case (MyBase.eDrawMode_Shape.eGrid):
                    {
                        MyPoint pt_grid_cursor = new MyPoint(rel_pt);
                        // The fixed point is the anchor the hash counts are measured from; the
                        // cursor point is the dragged end.
                        MyPoint pt_grid_fixed = this.Pt_Grid_FixedMoveMe(drawing);


                        if (debug_this) MyDebug.DPrint(sprintf("{0} {1}", indent, this.getDumpItStr(indent)));
                        int grid_end_x, grid_end_y;
                        APP.Selected_Drawing.getGridFromPt(pt_grid_fixed, out grid_end_x, out grid_end_y);

                        int grid_x, grid_y;
                        APP.Selected_Drawing.getGridFromPt(pt_grid_cursor, out grid_x, out grid_y);
                        // As for lines, a cursor on the fixed grid position changes nothing.
                        if ((grid_x != grid_end_x) || (grid_y != grid_end_y))
                        {
                            switch (cursorTouched.cursor)
                            {
            
                                case MyBase.eShapeCursor.lineStart:
                                {
                                    this.setGrid_X(grid_x);
                                    // Hashes left are the grid steps from the cursor to the fixed
                                    // X, divided by grids per hash with integer truncation: a
                                    // fixed X of 20, a cursor at 8 and 4 grids per hash give
                                    // (20-8)/4 = 3; a cursor past the fixed point gives a negative
                                    // count.
                                    this.setGrid_hashes_left((getGrid_fixed_X - grid_x) / MyDrawing._getGridsPerHash(this.majorHashSizeScaler));
                                    break;
                                }
                                case MyBase.eShapeCursor.lineEnd:
                                {
                                    this.setGrid_end_X(grid_x);
                                    this.setGrid_hashes_right((grid_x - getGrid_fixed_X) / MyDrawing._getGridsPerHash(this.majorHashSizeScaler));
                                    break;
                                }
                                case MyBase.eShapeCursor.vertLineTop:
                                {
                                    // The vertical handles set only the hash counts, while the
                                    // horizontal handles also move the grid X or end X.
                                    this.setGrid_hashes_up((getGrid_fixed_Y - grid_y) / MyDrawing._getGridsPerHash(this.majorHashSizeScaler));
                                    break;
                                }
                                case MyBase.eShapeCursor.vertLineBot:
                                {
                                    this.setGrid_hashes_down((grid_y - getGrid_fixed_Y) / MyDrawing._getGridsPerHash(this.majorHashSizeScaler));
                                    break;
                                }
                            }

                        }
                        if (debug_this) MyDebug.DPrint(sprintf("{0} ex/y: {1}:{2}   {3}", indent, grid_x, grid_y, this.getDumpItStr(indent)));

                        {
                            // Lines and labels are rebuilt, and the size and location fixed from
                            // the original location, even when the drag changed nothing.
                            this.reAddLinesAndLabels(indent);

                            this.adjustShape_SizeLoc(indent, this.myOriginalLoc);                    
                        }
                        break;
                    }


                case (MyBase.eDrawMode_Shape.eArc):
                case (MyBase.eDrawMode_Shape.eArcCircle):
                case (MyBase.eDrawMode_Shape.eRect):
                case (MyBase.eDrawMode_Shape.eCircle):
                case (MyBase.eDrawMode_Shape.eUnitCircle):
                case (MyBase.eDrawMode_Shape.eEllipse):
                case (MyBase.eDrawMode_Shape.ePoint):
                case (MyBase.eDrawMode_Shape.eSquare):
                case (MyBase.eDrawMode_Shape.eTri_R):
                case (MyBase.eDrawMode_Shape.eTri_R3060):
                case (MyBase.eDrawMode_Shape.eTri_Eq):
                case (MyBase.eDrawMode_Shape.eTri_Adj):
                case (MyBase.eDrawMode_Shape.eAngle_Adj):
                case (MyBase.eDrawMode_Shape.eRect_Adj):
                case (MyBase.eDrawMode_Shape.ePoly_Hex):
                case (MyBase.eDrawMode_Shape.ePoly_Pent):
                case (MyBase.eDrawMode_Shape.ePoly_Oct):
                case (MyBase.eDrawMode_Shape.eImage):
                case (MyBase.eDrawMode_Shape.eProtractor):
                case (MyBase.eDrawMode_Shape.eTextBox):
                case (MyBase.eDrawMode_Shape.eFreeDraw):
                    {
                        if (debug_this) { MyDebug.DPrint(sprintf("{0}{1}                 myTopLeft: {2}     pt: {3}", indent, Dynamics.NamedPtr_rect(this), myTopLeft.ToString(), rel_pt.ToString())); }
                        if (debug_this) { MyDebug.DPrint(sprintf("{0}{1}             myBottomRight: {2}     pt: {3}", indent, Dynamics.NamedPtr_rect(this), myBottomRight.ToString(), rel_pt.ToString())); }
                        if (debug_this) { MyDebug.DPrint(sprintf("{2}{1} this.cursorTouched.cursor: {0}            ", this.cursorTouched.cursor, Dynamics.NamedPtr_rect(this), indent)); }

                        // Working copies are edited while the originals are kept to measure how
                        // much the size changed.
                        MyPoint topLeft = new MyPoint(myTopLeft);
                        MyPoint botRight = new MyPoint(myBottomRight);
                        MyPoint orig_topLeft = new MyPoint(myTopLeft);
                        MyPoint orig_botRight = new MyPoint(myBottomRight);



                        {
                            bool topLeftMoved = false;
                            bool topLeftMoved_X = false;
                            bool botMoved = false;
                            bool rightMoved = false;
                            bool rotate = false;
                            bool cornerAdj = false;

                            // The flags record which edges the handle moves; the opposite edges
                            // stay fixed and the snapped size is measured from them.
                            switch (cursorTouched.cursor)
                            {
                                case (MyBase.eShapeCursor.corner):
                                {
                                    cornerAdj = true;
                                    break;
                                }
                                case (MyBase.eShapeCursor.rotate):
                                {
                                    rotate = true;
                                    break;
                                }
                                case (MyBase.eShapeCursor.topLeft):
                                {
                                    topLeft = new MyPoint(rel_pt);
                                    topLeftMoved_X = true;
                                    topLeftMoved = true;
                                    break;
                                }
                                case (MyBase.eShapeCursor.topRight):
                                {
                                    // The top-right handle moves the top and right edges, so the
                                    // left X and bottom Y are kept.
                                    topLeft = new MyPoint(myLeft, rel_pt.Y);
                                    botRight = new MyPoint(rel_pt.X, myBottom);
                                    rightMoved = true;
                                    topLeftMoved = true;
                                    break;
                                }
                                case (MyBase.eShapeCursor.bottomRight):
                                {
                                    botRight = new MyPoint(rel_pt);
                                    rightMoved = true;
                                    botMoved = true;
                                    break;
                                }
                                case (MyBase.eShapeCursor.bottomLeft):
                                {
                                    // The bottom-left handle moves the bottom and left edges, so
                                    // the right X and top Y are kept.
                                    botRight = new MyPoint(myRight, rel_pt.Y);
                                    topLeft = new MyPoint(rel_pt.X, myTop);
                                    topLeftMoved_X = true;
                                    botMoved = true;
                                    break;
                                }
                                case (MyBase.eShapeCursor.moveMe):
                                case (MyBase.eShapeCursor.moveMe_fixed):
                                case (MyBase.eShapeCursor.moveMe_topLeft):
                                case (MyBase.eShapeCursor.moveMe_topRight):
                                {
                                    // Move handles go through HandleShapeMove; if one gets here,
                                    // the corners stay as they were and are still snapped below.
                                    DebugStuff.MyDebug.DoAssert(false, "shouldn't get called for moveMe");
                                    break;
                                }
                            }

                            {

                                if (debug_this) { MyDebug.DPrint(sprintf("{3}cursor dragged: {0}               topLeft: {1}    botRight: {2}", cursorTouched.cursor.ToString(), topLeft.ToString(), botRight.ToString(), indent)); }

                                // make square between logic
                                bool square_mode = false;
                                MyRectangle rotation_rect = null;

                                if (
                                         (myShape == MyBase.eDrawMode_Shape.eCircle)
                                   || (myShape == MyBase.eDrawMode_Shape.eArcCircle)
                                   || (myShape == MyBase.eDrawMode_Shape.eUnitCircle)
                                   || (myShape == MyBase.eDrawMode_Shape.eProtractor)
                                   || (myShape == MyBase.eDrawMode_Shape.ePoint)
                                   || (myShape == MyBase.eDrawMode_Shape.eSquare)
                                   || (myShape == MyBase.eDrawMode_Shape.ePoly_Hex)
                                   || (myShape == MyBase.eDrawMode_Shape.ePoly_Pent)
                                   || (myShape == MyBase.eDrawMode_Shape.ePoly_Oct)
                                   || (myShape == MyBase.eDrawMode_Shape.eTri_Eq)
                                   || (myShape == MyBase.eDrawMode_Shape.eTri_R3060)
                                   )
                                {
                                    // These shapes keep equal width and height, so the height is
                                    // later made to follow the width.
                                    square_mode = true;

                                }

                                // Sizes snap to twice the grid spacing: a spacing of 4 gives a
                                // step of 8.
                                int snap_dist = drawing.grid_Spacing * 2;

                                int new_wide = botRight.X - topLeft.X;
                                int new_high = botRight.Y - topLeft.Y;

                                if ((new_wide % snap_dist) != 0)
                                {
                                    // Rounds up to the next step: with a step of 8 a width of 19
                                    // gives (19/8 + 1) * 8 = 24, while 24 stays 24.
                                    new_wide = (int)((new_wide / snap_dist) + 1) * snap_dist;
                                }
                                if ((new_high % snap_dist) != 0)
                                {
                                    new_high = (int)((new_high / snap_dist) + 1) * snap_dist;
                                }

                                if (square_mode)
                                {
                                    // Only the width decides the size in square mode, so a
                                    // vertical drag alone does not resize these shapes.
                                    new_high = new_wide;
                                }

                                // Each moved edge is set from the fixed edge opposite it plus the
                                // snapped size; for the bottom-right handle the top-left stays and
                                // the bottom-right becomes top-left plus the size.
                                if (topLeftMoved)
                                {
                                    topLeft.Y = (botRight.Y - new_high);
                                }
                                if (topLeftMoved_X)
                                {
                                    topLeft.X = (botRight.X - new_wide);
                                }
                                if (botMoved)
                                {
                                    botRight.Y = (topLeft.Y + new_high);
                                }
                                if (rightMoved)
                                {
                                    botRight.X = (topLeft.X + new_wide);
                                }

                                // this is to fix the remainder issue, where the height/width go off the grid
                                int orig_w = orig_botRight.X - orig_topLeft.X;
                                // The size change is split into a shift of both X edges by half
                                // the difference. Example: a bottom-right drag from width 20 to 24
                                // gives diff -4, so the edges 0 and 24 become -2 and 22. When the
                                // left edge moved the sign flips. Integer halving drops a pixel
                                // for odd differences.
                                int new_w = new_wide;
                                if (orig_w != new_w)
                                {
                                    int diff = orig_w - new_w;
                                    if (topLeftMoved_X)
                                    {
                                        diff = -diff;
                                    }
                                    topLeft.X += (diff / 2);
                                    botRight.X += (diff / 2);
                                }

                                int orig_h = orig_botRight.Y - orig_topLeft.Y;
                                int new_h = new_high;
                                // The same half shift is made on Y, with the sign flipped when the
                                // top edge moved.
                                if (orig_h != new_h)
                                {
                                    int diff = orig_h - new_h;
                                    if (topLeftMoved)
                                    {
                                        diff = -diff;
                                    }
                                    topLeft.Y += (diff / 2);
                                    botRight.Y += (diff / 2);
                                }


                                // rotation_rect stays null on this path, so the rectangle is built
                                // from the two corners alone.
                                MyRectangle new_rect = MyRectangle.getRectFor2Pts(topLeft, botRight, rotation_rect);

                                if (debug_this) { MyDebug.DPrint(sprintf("{3}cursor dragged: {0}               new_rect: {1}", cursorTouched.cursor.ToString(), new_rect.ToString(), indent)); }
                                if (debug_this) { MyDebug.DPrint(sprintf("{3}cursor dragged: {0}               original: {1}", cursorTouched.cursor.ToString(), this.getShapeGrid(), indent)); }
                                if (debug_this) { MyDebug.DPrint(sprintf("{1}cursor dragged: new_rect.ToLoc:  {0}    ", new_rect.ToLoc().ToString(), indent)); }

                                int grid_x, grid_y; int grid_x_rem, grid_y_rem;
                                // The grid location and its remainders come from the snapped
                                // rectangle's top-left.
                                drawing.getGridFromPt( new_rect.ToLoc(), out grid_x, out grid_y, out grid_x_rem, out grid_y_rem);

                                // The grid values found above are not stored on this path; only
                                // the angle changes.
                                if (rotate)
                                {
                                    // The angle is measured from vertical about the shape's
                                    // current rect to the drag point.
                                    int angle = this.myRect.getRotationFromVertical(rel_pt);
                                    if (debug_this) { MyDebug.DPrint_Output(sprintf("{0}cursor dragged: {1} degrees   rect: {2} ", indent, angle, this.myRect.ToString())); }

                                    set_angleDegrees(indent, angle);

                                    // Handles are moved to match the new angle; the early return
                                    // skips the layout pass and refresh at the end.
                                    this.moveCursorPts_Resize(indent, drawing);
                                    return;
                                }

                                if (cornerAdj)
                                {
                                    ShapeCursor cursor = this.cursorTouched;
                                    int corner = cursor.myCorner;

                                    // The index check skips shapes whose adjustable-corner list is
                                    // missing or too short for this corner, yet the handles are
                                    // still moved.
                                    if ((this.gridPoint_AdjCorners_List != null) && (this.gridPoint_AdjCorners_List.Count > corner))
                                    {
                                        MyPoint rel_corner_ul = rel_pt - this.myTopLeft;
                                        MyPoint shape_size = new MyPoint(this.myW, this.myH);
                                        // The drag point becomes a percentage of the shape's size:
                                        // 30 pixels into a width of 60 gives 50.
                                        int nX = (int)(((float)rel_corner_ul.X / (float)shape_size.X) * 100F);
                                        int nY = (int)(((float)rel_corner_ul.Y / (float)shape_size.Y) * 100F);

                                        MyPoint_Rel triPt = this.gridPoint_AdjCorners_List.AtIndex(corner);

                                        // Clamping to 0..100 keeps the corner inside the shape's
                                        // box even when the drag goes past an edge.
                                        if (nX > 100)
                                        {
                                            nX = 100;
                                        }
                                        if (nX < 0)
                                        {
                                            nX = 0;
                                        }
                                        if (nY > 100)
                                        {
                                            nY = 100;
                                        }
                                        if (nY < 0)
                                        {
                                            nY = 0;
                                        }

                                        // The percentages are written into the corner's entry in
                                        // the list.
                                        triPt.X = nX;
                                        triPt.Y = nY;

                                        if (debug_this) { MyDebug.DPrint(sprintf("{1}cursor dragged to: {0}", triPt.ToString(), indent)); }
                                    }
                                    this.moveCursorPts_Resize(indent, drawing);
                                    return;
                                }

                                if (debug_this) { MyDebug.DPrint(sprintf("{3}cursor dragged: {0}          getGridFromPt: {1}:{2}", cursorTouched.cursor.ToString(), grid_x, grid_y, indent)); }

                                // The width is rounded to the nearest whole number of grid steps:
                                // with a spacing of 4, a width of 26 gives 6 (remainder 2 is not
                                // over 2) and 27 gives 7.
                                int w1 = new_rect.W / (drawing.grid_Spacing);
                                int l1 = new_rect.W - (w1 * drawing.grid_Spacing);
                                if (l1 > drawing.grid_Spacing / 2)
                                {
                                    w1++;
                                }
                                // At least one step is kept, so a collapsed drag still leaves a
                                // shape one grid step wide.
                                if (w1 == 0)
                                {
                                    w1++;
                                }

                                if (debug_this) MyDebug.DPrint(sprintf("{0}new_rect.H: {1}", indent, new_rect.H));

                                // The height is rounded the same way and also kept at one step or
                                // more.
                                int h1 = new_rect.H / (drawing.grid_Spacing);
                                l1 = new_rect.H - (h1 * drawing.grid_Spacing);
                                if (l1 > drawing.grid_Spacing / 2)
                                {
                                    h1++;
                                }
                                if (h1 == 0)
                                {
                                    h1++;
                                }

                                if (((w1 > 0) && (h1 > 0)))
                                {
                                    // Location and size are stored in grid units together, so
                                    // position and size stay consistent.
                                    this.setGrid_X(grid_x);
                                    this.setGrid_Y(grid_y);
                                    this.setGrid_X_rem(grid_x_rem);
                                    this.setGrid_Y_rem(grid_y_rem);
                                    this.setGrid_W(w1);
                                    this.setGrid_H(h1);
                                }
                            }
                        }
                        break;
                    }


                default:
                {
                    // Any shape kind not listed above is left unchanged, but layout and refresh
                    // still run.
                    DebugStuff.MyDebug.DoAssert(false, "handle all shapes here, got: " + myShape.ToString());
                    break;
                }
            }


            if (debug_this) MyDebug.DPrint(sprintf("{0}cursor dragged: {1}                    new grid_x:y  {2}:{3}", indent, cursorTouched.cursor.ToString(), getGrid_X, getGrid_Y));

            // Layout is recomputed for the selected drawing's view stack so that other items
            // follow the new size.
            APP.Selected_Drawing.Get_myView_Stk(false).CalcSizeLayout(indent, eDebug.Turn_Off);


            APP.RefreshMe(indent, APP.Selected_Drawing, false);
        }
    
        /// <summary>
        /// Finds the first handle in cursorPts that contains pt. Line and grid handles are tested
        /// with pt as given; other shapes test pt minus the shape's location, and use the rotated
        /// rect when the handle has one. On a miss touched is null and the result false.
        /// </summary>
        public bool Is_InCursor(string indent, MyPoint pt, out ShapeCursor touched, bool doingFreeDraw, bool doingFreeDraw_erase, bool debug_this = false)
        {
            MyPoint screen_offset = this.myLoc_Copy;
            if (debug_this) { MyDebug.DPrint(sprintf("{1}{0} check with pt: {2}", Dynamics.NamedPtr(this), indent, pt.ToString())); }; 
            // The order of cursorPts decides which handle wins where handles overlap.
            foreach (ShapeCursor cursor in cursorPts)
            {
                if (debug_this) { MyDebug.DPrint(sprintf("{2}{0}   Is_In( {1} )      cursor: {3}", Dynamics.NamedPtr(this), pt.ToString(), indent, cursor.ToString())); };
                switch (myShape)
                {
                    case (MyBase.eDrawMode_Shape.eLine):
                    case (MyBase.eDrawMode_Shape.eGrid):
                        {
                            if (debug_this) { MyDebug.DPrint(sprintf("{2}{0}    isIn( {1} )      cursor: {3}", Dynamics.NamedPtr(this), pt.ToString(), indent, cursor.ToString())); };
                            if (cursor.isIn(pt))
                            {
                                if (debug_this) { MyDebug.DPrint_whereFrom(sprintf("{2}{0}   %%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%% found cursor: %%%%%%%%%%%%%%%%%%%% {1}", Dynamics.NamedPtr(this), cursor.ToString(), indent)); };
                                touched = cursor;
                                return true;
                            }
                            break;
                        }
                    default:
                        {
                            if (debug_this) { MyDebug.DPrint(sprintf("{2}{0}   isIn( {1} )      cursor: {3}", Dynamics.NamedPtr(this), (pt - screen_offset).ToString(), indent, cursor.ToString())); };
                            // A handle with a rotated rect is tested only against it, never
                            // against its plain rect as well.
                            if (cursor.rect_rotated != null)
                            {
                                if (debug_this) { MyDebug.DPrint(sprintf("{2}{0}   isIn( {1} )      cursor: {3}", Dynamics.NamedPtr(this), (pt - screen_offset).ToString(), indent, cursor.ToString())); };
                                if (cursor.rect_rotated.Is_In(pt - screen_offset))
                                {
                                    if (debug_this) { MyDebug.DPrint_whereFrom(sprintf("{2}{0}   %%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%% found cursor: %%%%%%%%%%%%%%%%%%%% {1}", Dynamics.NamedPtr(this), cursor.ToString(), indent)); };
                                    touched = cursor;
                                    return true;
                                }
                            }
                            else if (cursor.isIn(pt - screen_offset))
                            {
                                if (debug_this) { MyDebug.DPrint_whereFrom(sprintf("{2}{0}   %%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%% found cursor: %%%%%%%%%%%%%%%%%%%% {1}", Dynamics.NamedPtr(this), cursor.ToString(), indent)); };
                                if (debug_this) { MyDebug.DPrint(sprintf("{2}{0}   isIn( {1} )    found cursor: {3}", Dynamics.NamedPtr(this), (pt - screen_offset).ToString(), indent, cursor.ToString())); };
                                touched = cursor;
                                return true;
                            }
                            break;
                        }
                    }
            }

            touched = null;

            return false;
        }
        /// <summary>
        /// The rectangle form of Is_InCursor: returns the first handle whose rect meets sel_rect,
        /// or null and false when none does.
        /// </summary>
        public bool Is_In_Cursor(string indent, MyRectangle sel_rect, out ShapeCursor touched)
        {
            bool debug_this = APP.Debug_EqEditTouches;
            // Debug output is forced off whatever the app flag says.
            debug_this = false;

            MyPoint screen_offset = this.myLoc_Copy;
            // For shapes other than lines and grids the selection rectangle is moved into
            // shape-local coordinates, just as the point is in Is_InCursor.
            MyRectangle sel_rect_adj = new MyRectangle(sel_rect.ToLoc() - screen_offset, sel_rect.ToSize());

            foreach (ShapeCursor cursor in cursorPts)
            {
                if (debug_this) { MyDebug.DPrint(sprintf("{2}{0}   Is_In( {1} )      cursor: {3}", Dynamics.NamedPtr(this), sel_rect.ToString(), indent, cursor.ToString())); };
                switch (myShape)
                {
                    case (MyBase.eDrawMode_Shape.eLine):
                    case (MyBase.eDrawMode_Shape.eGrid):
                        {
                            //  just simply return true if it's in the rect...
                            if (sel_rect.IntersectsWith(new MyRectangle(cursor.rect.ToLoc(), cursor.rect.ToSize())))
                            {
                                touched = cursor;
                                return true;
                            }
                            break;
                        }
                    default:
                        {
                            if (debug_this) { MyDebug.DPrint(sprintf("{2}{0}   isIn( {1} )      cursor: {3}", Dynamics.NamedPtr(this), sel_rect_adj.ToString(), indent, cursor.ToString())); };
                            if (sel_rect_adj.IntersectsWith(cursor.rect))
                            {
                                if (debug_this) { MyDebug.DPrint(sprintf("{2}{0}   touched cursor: {1}", Dynamics.NamedPtr(this), cursor.ToString(), indent)); };
                                touched = cursor;
                                return true;
                            }
                            break;
                        }
                }
            }

            touched = null;

            return false;
        }

        public partial class MyGraphEq
        {
            /// <summary>
            /// Cached list of equations to plot, valid only for the eq_xml stored next to it.
            /// </summary>
            private MyLinkedList<string> __equations;
            /// <summary>
            /// The eq_xml the cache was built from; a different value forces a rebuild.
            /// </summary>
            private string equations_for__eq_xml;

            public MyDrawnShape myShape;

            /// <summary>
            /// Point pairs open to other code; the pairs in __points are kept private.
            /// </summary>
            public MyArrayList<MyBase.PointPair> __linePts;
            private MyArrayList<MyBase.PointPair> __points;

            private MyDrawnShape ___eq_box;

            /// <summary>
            /// Stores the owning shape, the color and the line thickness.
            /// </summary>
            public MyGraphEq(MyDrawnShape shape, string _eq_xml, int c, int thickness)
            {
                myShape = shape;
                color = c;
                line = thickness;
            }

            /// <summary>
            /// Returns the equations for the current eq_xml, from the cache when eq_xml has not
            /// changed. connect_attempt_failed is true only when the solver could not be reached.
            /// </summary>
            public MyLinkedList<string> equations(string indent, out bool connect_attempt_failed)
            {
                connect_attempt_failed = false;
                string _eq_xml = this.eq_xml;
                // A cache hit returns at once and leaves connect_attempt_failed false.
                if (APP.isValid(__equations) && APP.isValid(equations_for__eq_xml) && equations_for__eq_xml.Equals(_eq_xml))
                {
                    return __equations;
                }
                __equations = new MyLinkedList<string>("");
                // The list first holds just the equation as text, which is also the result when no
                // solving happens.
                string _text = EqParser.xml2Str("Getting: ", _eq_xml);
                __equations.Add(_text);
                // The key is stored before solving, so a failed solve stays cached until eq_xml
                // changes.
                equations_for__eq_xml = _eq_xml;

                // Only text with x, y and '=' that is not a bare x=, y=, =x or =y form is sent to
                // the solver. "x+y=3" is solved, while "y=2x+1" and "2y=x" stay single.
                if (_text.Contains("y") && (_text.Contains("x")) && (_text.Contains("=")) && (!_text.StartsWith("x=")) && (!_text.StartsWith("y=")) && (!_text.EndsWith("=x")) && (!_text.EndsWith("=y")))
                {
                    MyLinkedList<string> equations;
                    if (MyEquation.getSolutions("", _text, out equations, out connect_attempt_failed))
                    {
                        // On success the solver's list replaces the single text entry.
                        __equations = equations;
                    }
                    else
                    {
                        // On any other failure the single text entry is kept without a message.
                        if (connect_attempt_failed)
                        {
                            MyDebug.DPrint(sprintf("{0}Cannot get solutions as we're not logged in.", "equation: "));
                        }
                    }
                }
                return __equations;
            }
        }


        /// <summary>
        /// Seven entries, each pairing an entity's color with that entity, shared by all shapes.
        /// </summary>
        public static Color_Ent[] ShapeColorList = new Color_Ent[]
        {
            new Color_Ent( Entity.Color_Black.getColor(), Entity.Color_Black),
            new Color_Ent( Entity.Color_DarkBlue.getColor(), Entity.Color_DarkBlue),
            new Color_Ent( Entity.Color_DarkGreen.getColor(), Entity.Color_DarkGreen),
            new Color_Ent( Entity.Color_Red.getColor(), Entity.Color_Red),
            new Color_Ent( Entity.Color_Yellow.getColor(), Entity.Color_Yellow),
            new Color_Ent( Entity.Color_Orange.getColor(), Entity.Color_Orange),
            new Color_Ent( Entity.Color_Purple.getColor(), Entity.Color_Purple),
        };


    }
}
