/*
 * Moves a drawn shape, either by the distance the pointer has travelled since a pan began or by a
 * whole number of grid cells. Positions are stored as grid indices plus a remainder that the
 * arithmetic treats as hundredths of a cell. MyMove_delta converts the pixel offset into new grid
 * coordinates, relative to a starting location cached in myOriginalLoc. MyMove_xy_Grid adds
 * integer grid offsets directly. Both then rebuild dependent lines and labels for lines and grids,
 * recompute the drawing's view-stack layout and request a repaint.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms.VisualStyles;
using DebugStuff;
using Brushes = System.Drawing.Brushes;
using Font = System.Drawing.Font;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;
using static FenvaTra.MyBase;
using static FenvaTra.MyDrawing;
using Size = System.Drawing.Size;
using Global = DebugStuff.Global;
using StringBuilder = System.Text.StringBuilder;

namespace FenvaTra {
    public partial class MyDrawnShape : MyStack {

        /// <summary>
        /// Places the shape at myOriginalLoc plus the pan offset, so repeated calls during one drag
        /// do not add up. Each call recomputes the position from the same origin. With fromTouchUp
        /// set, an undo snapshot is appended before the final position is written. With noRefresh
        /// set, the layout is recomputed but no repaint is requested.
        /// </summary>
        public void MyMove_delta(string indent, MyDrawing drawing, bool fromTouchUp = false, bool noRefresh = false) {
            // Local switch for the trace prints and assertions below; while it is false none of
            // them run.
            bool bShowLoc = false;

            // The snapshot is taken before any setter runs, so it holds the position from before
            // this final move.
            if (fromTouchUp) {
                Get_myPage(false)?.Page_UndoXmlList_Append(indent);
            }

            // Offset in points from where the pan started to the latest touch point; every case
            // below adds it to myOriginalLoc.
            MyPoint deltaXY = APP.LastPanTouch_Pt - MyView_Stk.Orig_Pt;

            // The drag origin is cached the first time it is needed. For a grid it comes from the
            // fixed anchor cell converted back to a point; for any other shape it is a copy of the
            // current location.
            if (myOriginalLoc == null && myShape == MyBase.eDrawMode_Shape.eGrid) {
                MyDebug.DPrint(Global.sprintf("{0}eGrid myOriginalLoc is null {1}", indent, NamedPtr));
                setmyOriginalLoc(indent, APP.Selected_Drawing.getPtFromGrid(getGrid_fixed_X, getGrid_fixed_Y));
            } else if (myOriginalLoc == null) {
                setmyOriginalLoc(indent, myLoc_Copy);
            }

            if (bShowLoc) {
                MyDebug.DPrint(Global.sprintf("{0}{1} deltaXY: {2}     Orig_Pt: {3}       lastPanTouch_Pt: {4}", indent, namedPtr_rect, deltaXY?.ToString(), MyView_Stk.Orig_Pt?.ToString(), APP.LastPanTouch_Pt?.ToString()));
            }

            // Lines keep their length and direction while moving, grids move by their anchor cell,
            // and points and any other shape just take the new cell.
            switch (myShape) {
                case MyBase.eDrawMode_Shape.eLine: {
                    // Only the start of the line follows the pointer. The end is derived below so
                    // that the start-to-end span, measured in hundredths of a cell, stays the
                    // same.
                    MyPoint movingPt = myOriginalLoc + deltaXY;
                    // Splits the point into whole grid cells and remainders for both axes.
                    APP.Selected_Drawing.getGridFromPt(movingPt, out int new_x, out int new_y, out int new_x_rem, out int new_y_rem);

                    if (bShowLoc) {
                        MyDebug.DPrint_eyeCatcher(Global.sprintf("{0} =============================== Calculate X : rem =======================================================", indent));
                    }
                    if (bShowLoc) {
                        MyDebug.DPrint(Global.sprintf("{0} Org:   grid_x {1, 2} ({2, 2})    grid_end_x {3, 2} ({4, 2})    ",
                                                    indent, getGrid_X, getGrid_X_rem, getGrid_end_X, getGrid_end_X_rem));
                    }
                    // The span of the line is (end - start) * 100 + endRem - startRem hundredths.
                    // Each branch below rebuilds the end from the new start so that this span is
                    // unchanged.
                    int
                        start_grid_delta_x = 0,
                        delta_grids_abs_x = new_x - getGrid_X,
                        leftover_end_rem_x = 0;

                    bool
                        bIsEnd_x_forward = false,
                        bIsEnd_x_reverse = false;

                    // Recomputed from the new values at the end of each branch. It should equal
                    // the span figure taken before the move, which is what the later check
                    // compares.
                    int total_change_x = 0;

                    // Sorts the line into three cases: the end lies in a later column, an earlier
                    // column, or the same column as the start.
                    if (getGrid_X < getGrid_end_X) {

                        bIsEnd_x_forward = true;

                    } else if (getGrid_X > getGrid_end_X) {
                        bIsEnd_x_reverse = true;


                    }

                    /*
                     * need to take care of moving x value
                     *
                     * and end either in or out of the same grid.
                     *          and either to the right or to the left
                     *
                     */
                    if (bIsEnd_x_forward) {
                        if (bShowLoc) {
                            MyDebug.DPrint_eyeCatcher(Global.sprintf("{0} =============================== X End to Right in different grid =======================================================", indent));
                        }
                        // Whole cells between start and end before the move.
                        start_grid_delta_x = getGrid_end_X - getGrid_X;
                        // Hundredths from the start point to the end of its own cell, plus the
                        // end's remainder. For start (2, 30) and end (5, 50) this is 100 - 30 + 50
                        // = 120.
                        leftover_end_rem_x = 100 - getGrid_X_rem + getGrid_end_X_rem;

                        setGrid_X(new_x);
                        // The stored start remainder is capped at 99, but the arithmetic below
                        // still uses the uncapped new_x_rem.
                        setGrid_X_rem(Math.Min(99, new_x_rem));
                        if (bShowLoc) {
                            MyDebug.DPrint(Global.sprintf("{0} Right  delta_x_rem {1}  new_x_rem {2} ", indent, leftover_end_rem_x, new_x_rem));
                        }

                        // Removes the part of the new start cell lying right of the new start
                        // point, leaving what spills past the first cell boundary. For the example
                        // moved to start (4, 80): 120 - (100 - 80) = 100.
                        int leftover_add_rem_x = leftover_end_rem_x - (100 - new_x_rem);
                        if (bShowLoc) {
                            MyDebug.DPrint(Global.sprintf("{0} Right  x_delta_grids {1}   x {2} ", indent, start_grid_delta_x, new_x));
                        }
                        // First guess for the end column, keeping the original cell gap; the two
                        // checks below move it one cell if the remainder left its 0 to 99 range.
                        int new_end_x = new_x + start_grid_delta_x;
                        int new_creep_end_x = 0;

                        // A negative leftover means the end lies one cell further back; the borrow
                        // is recorded in new_creep_end_x so the span check can allow for it.
                        if (leftover_add_rem_x < 0) {
                            leftover_add_rem_x += 100;
                            new_end_x -= 1;
                            new_creep_end_x = 1;
                        }

                        // Carry into the next cell. In the example 100 becomes 0 and the end goes
                        // to column 4 + 3 + 1 = 8, giving end (8, 0); the span is still 320
                        // hundredths.
                        if (leftover_add_rem_x >= 100) {
                            leftover_add_rem_x -= 100;
                            new_end_x += 1;
                            new_creep_end_x = -1;
                        }

                        int new_end_x_rem = leftover_add_rem_x;

                        if (bShowLoc) {
                            MyDebug.DPrint(Global.sprintf("{0} Right  delta_x_rem {1}   new_x_rem {2}    new_x_end_rem {3}    new_grid_end_x {3}",
                                     indent, leftover_end_rem_x, new_y_rem, new_end_x_rem, new_end_x));
                        }

                        setGrid_end_X(new_end_x);
                        setGrid_end_X_rem(new_end_x_rem);

                        // Same formula as the leftover, now using the updated remainders, with the
                        // carry or borrow added back. Example: 100 - 80 + 0 + 100 = 120.
                        total_change_x = 100 - getGrid_X_rem + getGrid_end_X_rem - new_creep_end_x * 100;

                    } else if (bIsEnd_x_reverse) {
                        if (bShowLoc) {
                            MyDebug.DPrint_eyeCatcher(Global.sprintf("{0} =============================== X End to Left in different grid =======================================================", indent));
                        }
                        // Reverse case: the end lies in a lower column than the start, so the gap
                        // is counted from the end up to the start.
                        start_grid_delta_x = getGrid_X - getGrid_end_X;
                        // Start remainder plus the part of the end cell lying right of the end
                        // point. For start (5, 40) and end (2, 70) this is 40 + 30 = 70, and the
                        // span is 270 hundredths.
                        leftover_end_rem_x = getGrid_X_rem + (100 - getGrid_end_X_rem);

                        setGrid_X(new_x);
                        setGrid_X_rem(Math.Min(99, new_x_rem));
                        if (bShowLoc) {
                            MyDebug.DPrint(Global.sprintf("{0} Left   delta_x_rem {1}  new_x_rem {2} ", indent, leftover_end_rem_x, new_x_rem));
                        }

                        // Takes away the new start remainder. Moving the example start to (6, 10)
                        // gives 70 - 10 = 60.
                        int leftover_add_rem_x = leftover_end_rem_x - new_x_rem;
                        // The end goes the same number of cells left of the new start; in the
                        // example 6 - 3 = 3.
                        int new_end_x = new_x - start_grid_delta_x;
                        if (bShowLoc) {
                            MyDebug.DPrint(Global.sprintf("{0} Left   x_delta_grids {1}   x {2}   leftover_end_rem {3}", indent, start_grid_delta_x, new_x, leftover_add_rem_x));
                        }

                        int new_creep_end_x = 0;

                        // Here the overflow check is > 100 and it moves the end one more cell
                        // left, the mirror of the forward case.
                        if (leftover_add_rem_x > 100) {
                            leftover_add_rem_x -= 100;
                            new_end_x -= 1;
                            new_creep_end_x = -1;
                        }

                        if (leftover_add_rem_x < 0) {
                            leftover_add_rem_x += 100;
                            new_end_x += 1;
                            new_creep_end_x = 1;
                        }

                        // The leftover counts hundredths to the right of the end point inside its
                        // cell, so the stored remainder is its complement. In the example 100 - 60
                        // = 40 gives end (3, 40), and 6.10 - 3.40 is still 270 hundredths.
                        int new_end_x_rem = 100 - leftover_add_rem_x;

                        if (bShowLoc) {
                            MyDebug.DPrint(Global.sprintf("{0} Left   delta_x_rem {1}   new_x_rem {2}    new_x_end_rem {3}    new_grid_end_x {3}",
                                     indent, leftover_end_rem_x, new_y_rem, new_end_x_rem, new_end_x));
                        }

                        setGrid_end_X(new_end_x);
                        setGrid_end_X_rem(new_end_x_rem);

                        // Recomputed reverse span fragment from the new remainders, with the carry
                        // or borrow taken back out. Example: 10 + (100 - 40) = 70.
                        total_change_x = getGrid_X_rem + (100 - getGrid_end_X_rem);
                        total_change_x -= new_creep_end_x * 100;

                    } else {
                        if (bShowLoc) {
                            MyDebug.DPrint_eyeCatcher(Global.sprintf("{0} =============================== X in same grid =======================================================", indent));
                        }
                        start_grid_delta_x = 0;
                        // Both ends share a column, so the signed remainder difference is the
                        // whole span. It is positive when the end lies right of the start.
                        leftover_end_rem_x = -getGrid_X_rem + getGrid_end_X_rem;

                        setGrid_X(new_x);
                        setGrid_X_rem(Math.Min(99, new_x_rem));

                        // The end starts in the same column as the new start and only moves if
                        // adding the span carries across a cell boundary.
                        int new_end_x = new_x;
                        int new_end_x_rem = 0;
                        int new_creep_end_x = 0;

                        if (leftover_end_rem_x > 0) {

                            // For start (3, 20) and end (3, 70) the span is 50. Moving the start
                            // to (7, 60) gives 50 + 60 = 110.
                            int leftover_x_rem = (leftover_end_rem_x + new_x_rem);
                            if (bShowLoc) {
                                MyDebug.DPrint(Global.sprintf("{0}  end rem is on Right      delta_x_rem {1}  leftover_end_rem {2} ", indent, leftover_end_rem_x, leftover_x_rem));
                            }
                            // 110 becomes 10 and the end moves to column 8, so the result is end
                            // (8, 10), still 50 hundredths from (7, 60).
                            if (leftover_x_rem > 100) {
                                leftover_x_rem -= 100;
                                new_end_x += 1;
                                new_creep_end_x = -1;
                            }

                            new_end_x_rem = leftover_x_rem;

                            if (bShowLoc) {
                                MyDebug.DPrint(Global.sprintf("{0}  end rem is on Right      new_x_end_rem {1}   ",
                                        indent, new_end_x_rem));
                            }

                        } else {
                            // Span is zero or negative here: the end lies at or left of the start
                            // inside the cell, and a negative sum borrows from the previous
                            // column.
                            int leftover_x_rem = leftover_end_rem_x + new_x_rem;
                            if (bShowLoc) {
                                MyDebug.DPrint(Global.sprintf("{0}  end rem is on Left      delta_x_rem {1}  leftover_end_rem {2} ", indent, leftover_end_rem_x, leftover_x_rem));
                            }
                            if (leftover_x_rem < 0) {
                                leftover_x_rem += 100;
                                new_end_x -= 1;
                                new_creep_end_x = 1;
                            }

                            new_end_x_rem = leftover_x_rem;
                            if (bShowLoc) {
                                MyDebug.DPrint(Global.sprintf("{0}  end rem is on Left      new_x_end_rem {1}",
                                        indent, new_end_x_rem));
                            }
                        }
                        if (bShowLoc) {
                            MyDebug.DPrint(Global.sprintf("{0}        delta_x_rem {1}   new_x_rem {2}    new_x_end_rem {3}    new_grid_end_x {3}",
                                     indent, leftover_end_rem_x, new_y_rem, new_end_x_rem, new_end_x));
                        }

                        setGrid_end_X(new_end_x);
                        setGrid_end_X_rem(new_end_x_rem);

                        // Signed difference of the new remainders, with any carry added back as
                        // 100, for comparison with the original span.
                        total_change_x = -(getGrid_X_rem - getGrid_end_X_rem);
                        total_change_x -= new_creep_end_x * 100;
                    }
                    if (bShowLoc) {
                        MyDebug.DPrint(Global.sprintf("{0} NEW:   grid_x {1, 2} ({2, 2})    grid_end_x {3, 2} ({4, 2}) ",
                                                    indent, getGrid_X, getGrid_X_rem, getGrid_end_X, getGrid_end_X_rem));
                    }

                    if (bShowLoc) {
                        MyDebug.DoAssert(getGrid_end_X_rem >=0, "Must have positive x rem ");
                    }

                    // Checks the rebuilt span against the original. A mismatch is only printed and
                    // asserted when the trace switch is on; otherwise it has no effect.
                    if (total_change_x != leftover_end_rem_x) {
                        if (bShowLoc) {
                            MyDebug.DPrint(Global.sprintf("{0}  new_delta_x_rem: {1, 2}  delta_x_rem {2, 2}",
                                    indent, total_change_x, leftover_end_rem_x));
                        }
                        if (bShowLoc) {
                            MyDebug.DoAssert(total_change_x == leftover_end_rem_x, "Must have the same rem distance");
                        }
                    }

                    if (bShowLoc) {
                        MyDebug.DPrint_eyeCatcher(Global.sprintf("{0} =============================== X Done =======================================================", indent));
                    }

                    /*
                     * y
                     */
                    if (bShowLoc) {
                        MyDebug.DPrint(Global.sprintf("{0} Org:   grid_y {1, 2} ({2, 2})    grid_end_y {3, 2} ({4, 2})    ",
                                                    indent, getGrid_Y, getGrid_Y_rem, getGrid_end_Y, getGrid_end_Y_rem));
                    }
                    // The Y axis repeats the X arithmetic exactly, with forward meaning the end
                    // lies in a lower row (larger index) than the start.
                    int
                        start_grid_delta_y = 0,
                        delta_grids_abs_y = new_y - getGrid_Y,
                        leftover_end_rem_y = 0;

                    bool
                        bIsEnd_y_forward = false,
                        bIsEnd_y_reverse = false;

                    int total_change_y = 0;

                    // Same three-way split as X: end row after, before, or equal to the start row.
                    if (getGrid_Y < getGrid_end_Y) {

                        bIsEnd_y_forward = true;

                    } else if (getGrid_Y > getGrid_end_Y) {
                        bIsEnd_y_reverse = true;

                    }

                    /*
                     * need to take care of moving y value
                     *
                     * and end either in or out of the same grid.
                     *          and either to the right or to the left
                     *
                     */
                    if (bIsEnd_y_forward) {
                        if (bShowLoc) {
                            MyDebug.DPrint_eyeCatcher(Global.sprintf("{0} =============================== End Y Below in different grid =======================================================", indent));
                        }
                        start_grid_delta_y = getGrid_end_Y - getGrid_Y;
                        // Example: start row (1, 90), end row (4, 10) gives 100 - 90 + 10 = 20
                        // beyond the first row, with a 3-row gap.
                        leftover_end_rem_y = 100 - getGrid_Y_rem + getGrid_end_Y_rem;

                        setGrid_Y(new_y);
                        setGrid_Y_rem(Math.Min(99, new_y_rem));
                        if (bShowLoc) {
                            MyDebug.DPrint(Global.sprintf("{0} Below  delta_y_rem {1}  new_y_rem {2} ", indent, leftover_end_rem_y, new_y_rem));
                        }

                        // Moving that start to (2, 50) gives 20 - 50 = -30. The borrow below turns
                        // it into 70 with end row 2 + 3 - 1 = 4, so the end is (4, 70), still 320
                        // hundredths away.
                        int leftover_add_rem_y = leftover_end_rem_y - (100 - new_y_rem);
                        if (bShowLoc) {
                            MyDebug.DPrint(Global.sprintf("{0} Below  y_delta_grids {1}   y {2} ", indent, start_grid_delta_y, new_y));
                        }
                        int new_end_y = new_y + start_grid_delta_y;
                        int new_creep_end_y = 0;

                        if (leftover_add_rem_y < 0) {
                            leftover_add_rem_y += 100;
                            new_end_y -= 1;
                            new_creep_end_y = 1;
                        }

                        if (leftover_add_rem_y >= 100) {
                            leftover_add_rem_y -= 100;
                            new_end_y += 1;
                            new_creep_end_y = -1;
                        }

                        int new_end_y_rem = leftover_add_rem_y;

                        if (bShowLoc) {
                            MyDebug.DPrint(Global.sprintf("{0} Below  delta_y_rem {1}   new_y_rem {2}    new_y_end_rem {3}    new_grid_end_y {3}",
                                     indent, leftover_end_rem_y, new_y_rem, new_end_y_rem, new_end_y));
                        }

                        setGrid_end_Y(new_end_y);
                        setGrid_end_Y_rem(new_end_y_rem);

                        total_change_y = 100 - getGrid_Y_rem + getGrid_end_Y_rem;
                        total_change_y -= new_creep_end_y * 100;

                    } else if (bIsEnd_y_reverse) {
                        if (bShowLoc) {
                            MyDebug.DPrint_eyeCatcher(Global.sprintf("{0} =============================== End Y above in different grid =======================================================", indent));
                        }
                        start_grid_delta_y = getGrid_Y - getGrid_end_Y;
                        // Reverse Y mirrors reverse X: start remainder plus the part of the end
                        // row below the end point.
                        leftover_end_rem_y = getGrid_Y_rem + (100 - getGrid_end_Y_rem);

                        setGrid_Y(new_y);
                        setGrid_Y_rem(Math.Min(99, new_y_rem));

                        // The leftover is reduced by the new start remainder; the end row is then
                        // placed the old row gap above the new start.
                        int leftover_add_rem_y = leftover_end_rem_y - new_y_rem;
                        int new_end_y = new_y - start_grid_delta_y;

                        int new_creep_end_y = 0;

                        if (leftover_add_rem_y > 100) {
                            leftover_add_rem_y -= 100;
                            new_end_y -= 1;
                            new_creep_end_y = -1;
                        }

                        if (leftover_add_rem_y < 0) {
                            leftover_add_rem_y += 100;
                            new_end_y += 1;
                            new_creep_end_y = 1;
                        }

                        // Complement back to a remainder measured from the top of the end row, as
                        // in the X reverse case.
                        int new_end_y_rem = 100 - leftover_add_rem_y;

                        if (bShowLoc) {
                            MyDebug.DPrint(Global.sprintf("{0} Above  delta_y_rem {1}   new_y_rem {2}    new_y_end_rem {3}    new_grid_end_y {3}",
                                     indent, leftover_end_rem_y, new_y_rem, new_end_y_rem, new_end_y));
                        }

                        setGrid_end_Y(new_end_y);
                        setGrid_end_Y_rem(new_end_y_rem);

                        total_change_y = getGrid_Y_rem + (100 - getGrid_end_Y_rem);
                        total_change_y -= new_creep_end_y * 100;

                    } else {
                        if (bShowLoc) {
                            MyDebug.DPrint_eyeCatcher(Global.sprintf("{0} =============================== same Y grid =======================================================", indent));
                        }
                        start_grid_delta_y = 0;
                        // Signed in-row span; positive when the end lies below the start within
                        // the same row.
                        leftover_end_rem_y = -getGrid_Y_rem + getGrid_end_Y_rem;

                        setGrid_Y(new_y);
                        setGrid_Y_rem(Math.Min(99, new_y_rem));
                        if (bShowLoc) {
                            MyDebug.DPrint(Global.sprintf("{0}        delta_y_rem {1}  new_y_rem {2} ", indent, leftover_end_rem_y, new_y_rem));
                        }
                        int new_end_y = new_y;
                        int new_end_y_rem = 0;
                        int new_creep_end_y = 0;

                        // Positive spans can carry into the next row, and zero or negative spans
                        // can borrow from the previous row, as on X.
                        if (leftover_end_rem_y > 0) {

                            int leftover_y_rem = (leftover_end_rem_y + new_y_rem);
                            if (bShowLoc) {
                                MyDebug.DPrint(Global.sprintf("{0}  end rem is Below      delta_y_rem {1}  leftover_end_rem {2} ", indent, leftover_end_rem_y, leftover_y_rem));
                            }
                            if (leftover_y_rem > 100) {
                                leftover_y_rem -= 100;
                                new_end_y += 1;
                                new_creep_end_y = -1;
                            }

                            new_end_y_rem = leftover_y_rem;

                            if (bShowLoc) {
                                MyDebug.DPrint(Global.sprintf("{0}  end rem is Below      new_y_end_rem {1} ",
                                        indent, new_end_y_rem));
                            }

                        } else {
                            int leftover_y_rem = leftover_end_rem_y + new_y_rem;
                            if (bShowLoc) {
                                MyDebug.DPrint(Global.sprintf("{0}  end rem is Above      delta_y_rem {1}  leftover_end_rem {2} ", indent, leftover_end_rem_y, leftover_y_rem));
                            }
                            if (leftover_y_rem < 0) {
                                leftover_y_rem += 100;
                                new_end_y -= 1;
                                new_creep_end_y = 1;
                            }

                            new_end_y_rem = leftover_y_rem;
                            if (bShowLoc) {
                                MyDebug.DPrint(Global.sprintf("{0}  end rem is Above      new_y_end_rem {1} ",
                                        indent, new_end_y_rem));
                            }
                        }
                        if (bShowLoc) {
                            MyDebug.DPrint(Global.sprintf("{0}         delta_y_rem {1}   new_y_rem {2}    new_y_end_rem {3}    new_grid_end_y {3}",
                                     indent, leftover_end_rem_y, new_y_rem, new_end_y_rem, new_end_y));
                        }

                        setGrid_end_Y(new_end_y);
                        setGrid_end_Y_rem(new_end_y_rem);

                        total_change_y = -(getGrid_Y_rem - getGrid_end_Y_rem);
                        total_change_y -= new_creep_end_y * 100;
                    }

                    if (bShowLoc) {
                        MyDebug.DPrint(Global.sprintf("{0} NEW:   grid_y {1, 2} ({2, 2})    grid_end_y {3, 2} ({4, 2})   ",
                                                    indent, getGrid_Y, getGrid_Y_rem, getGrid_end_Y, getGrid_end_Y_rem));
                    }

                    if (bShowLoc) {
                        MyDebug.DoAssert(getGrid_end_Y_rem >= 0, "Must have positive y rem ");
                    }

                    // Y span consistency check; like the X one, it only reports when the trace
                    // switch is on.
                    if (total_change_y != leftover_end_rem_y) {
                        if (bShowLoc) {
                            MyDebug.DPrint(Global.sprintf("{0}  new_delta_y_rem: {1, 2}  delta_y_rem {2, 2}",
                                    indent, total_change_y, leftover_end_rem_y));
                        }
                        if (bShowLoc) {
                            MyDebug.DoAssert(total_change_y == leftover_end_rem_y, "Must have the same rem distance");
                        }
                    }

                    if (bShowLoc) {
                        MyDebug.DPrint_eyeCatcher(Global.sprintf("{0} =============================== Y Done =======================================================", indent));
                    }

                    // The line's grid coordinates have changed, so attached lines and labels are
                    // rebuilt from them before the size and location are recomputed.
                    reAddLinesAndLabels(indent);
                    adjustShape_SizeLoc(indent, myOriginalLoc);
                    break;
                }
                // A grid moves as a whole. Only its fixed anchor cell is taken from the pointer,
                // and the border columns are rebuilt around it.
                case MyBase.eDrawMode_Shape.eGrid:
                    // The offset is applied to the cached drag origin, so the anchor follows the
                    // pointer relative to where the drag began.
                    MyPoint too_pt = myOriginalLoc + deltaXY;

                    if (bShowLoc) {
                        MyDebug.DPrint(Global.sprintf("{0}{1} too_pt: {2}    APP.LastPanTouch_Pt: {3} ", indent, namedPtr, too_pt.ToString(), APP.LastPanTouch_Pt.ToString()));
                    }

                    if (bShowLoc) {
                        MyDebug.DPrint(Global.sprintf("{0}{1} this.myOriginalLoc: {2}    deltaXY {3} ", indent, namedPtr, myOriginalLoc.ToString(), deltaXY.ToString()));
                    }
                    // Whole cells only; no remainders are kept for a grid anchor.
                    APP.Selected_Drawing.getGridFromPt(too_pt, out int new_g_x, out int new_g_y);
                    if (bShowLoc) {
                        MyDebug.DPrint(Global.sprintf("{0}{1} from too_pt  g_x:y: {2}:{3} ", indent, namedPtr, new_g_x, new_g_y));
                    }

                    if (bShowLoc) {
                        MyDebug.DPrint(Global.sprintf("{0}{1} org getGrid_X:Y: {2}:{3} ", indent, namedPtr, getGrid_X, getGrid_Y));
                    }
                    // The anchor is clamped to cell 1 or above on both axes, so dragging past the
                    // top or left edge pins the grid there.
                    setGrid_fixed_X(Math.Max(1, new_g_x));
                    setGrid_fixed_Y(Math.Max(1, new_g_y));

                    if (bShowLoc) {
                        MyDebug.DPrint(Global.sprintf("{0}{1} new getGrid_X:Y: {2}:{3} ", indent, namedPtr, getGrid_X, getGrid_Y));
                    }

                    /*            Borders */
                    setGrid_X(getGrid_fixed_X - getGrid_hashes_left * _getGridsPerHash(majorHashSizeScaler));
                    // Start and end share the anchor row. The span reaches hashes_left major
                    // hashes left of the anchor and hashes_right to its right; for example, if
                    // _getGridsPerHash gives 5, the anchor is column 20 and there are 2 hashes
                    // each side, the grid covers columns 10 to 30.
                    setGrid_Y(getGrid_fixed_Y);
                    setGrid_end_X(getGrid_fixed_X + getGrid_hashes_right * _getGridsPerHash(majorHashSizeScaler));
                    setGrid_end_Y(getGrid_fixed_Y);


                    int new_y_grid = getGrid_Y;
                    int new_end_y_grid = getGrid_end_Y;

                    // Turns the new grid coordinates into pixel position and size before the lines
                    // and labels are rebuilt.
                    calc_XYWHs(indent, Get_myDrawing(false));

                    if (bShowLoc) {
                        MyDebug.DPrint(Global.sprintf("{0}{1}     grid.rect: ", indent, namedPtr_rect));
                    }

                    reAddLinesAndLabels(indent);
                    adjustShape_SizeLoc(indent, myOriginalLoc);

                    break;

                // Points and every other shape keep a single position, which takes both the new
                // cell and its remainders.
                case MyBase.eDrawMode_Shape.ePoint:
                default: {
                    MyPoint movingPt = myOriginalLoc + deltaXY;
                    APP.Selected_Drawing.getGridFromPt(movingPt, out int moved_x, out int moved_y, out int moved_x_rem, out int moved_y_rem);
                    // The column is clamped to 1 or above. The row gets the same clamp except for
                    // eArcCircle, which may take a row of 0 or below.
                    setGrid_X(Math.Max(1, moved_x));
                    if (myShape != MyBase.eDrawMode_Shape.eArcCircle) {
                        setGrid_Y(Math.Max(1, moved_y));
                    } else {
                        setGrid_Y(moved_y);
                    }
                    // Remainders are capped at 99 so a stored position never reaches the next cell
                    // boundary.
                    setGrid_X_rem(Math.Min(99, moved_x_rem));
                    setGrid_Y_rem(Math.Min(99, moved_y_rem));
                    break;
                }
            }

            // Runs for every shape once its coordinates are set, so the drawing's layout reflects
            // the move; it is skipped when no drawing is given or it has no view stack.
            drawing?.Get_myView_Stk(false)?.CalcSizeLayout(indent, eDebug.Turn_Off, false, false);
            // noRefresh lets a caller apply several moves and repaint once at the end.
            if (!noRefresh) {
                APP.RefreshMe(indent, APP.Selected_Drawing);
            }
        }


        /// <summary>
        /// Shifts the shape by whole grid cells, for example a one-cell nudge. Remainders are left
        /// untouched, so a line keeps its exact length and sub-cell offsets.
        /// </summary>
        public void MyMove_xy_Grid(string indent, int delta_x_grid, int delta_y_grid, MyDrawing drawing) {
            // Trace output here follows the application's grid debug setting rather than a local
            // switch.
            bool bShowLoc = APP.Debug_Grid;
            // Each call stores an undo snapshot before changing anything, so every step can be
            // undone on its own.
            Get_myPage(false)?.Page_UndoXmlList_Append(indent);
            switch (myShape) {
                case MyBase.eDrawMode_Shape.eLine: {
                    // Both ends get the same offset with no clamping, so the line's span is
                    // preserved exactly.
                    setGrid_X(getGrid_X + delta_x_grid);
                    setGrid_Y(getGrid_Y + delta_y_grid);
                    setGrid_end_X(getGrid_end_X + delta_x_grid);
                    setGrid_end_Y(getGrid_end_Y + delta_y_grid);
                    reAddLinesAndLabels(indent);
                    adjustShape_SizeLoc(indent, myOriginalLoc);
                    break;
                }
                case MyBase.eDrawMode_Shape.eGrid: {

                    if (APP.Debug_Grid) {
                        MyDebug.DPrint(Global.sprintf("{0}{1} delta_x_grid: {2}   delta_y_grid: {3} ", indent, namedPtr, delta_x_grid, delta_y_grid));
                    }
                    // The anchor moves by the offset with no clamp to 1, unlike the drag path; the
                    // borders are then rebuilt around it as in MyMove_delta.
                    setGrid_fixed_X(getGrid_fixed_X + delta_x_grid);
                    setGrid_fixed_Y(getGrid_fixed_Y + delta_y_grid);
                    /*            Borders */
                    setGrid_X(getGrid_fixed_X - getGrid_hashes_left * _getGridsPerHash(majorHashSizeScaler));
                    // Both grid ends stay on the anchor row, and the horizontal extent comes from
                    // the hash counts on each side of the anchor.
                    setGrid_Y(getGrid_fixed_Y);
                    setGrid_end_X(getGrid_fixed_X + getGrid_hashes_right * _getGridsPerHash(majorHashSizeScaler));
                    setGrid_end_Y(getGrid_fixed_Y);

                    if (bShowLoc) {
                        MyDebug.DPrint(Global.sprintf("{0}{1} grid_y: {2}   end_y: {3} ", indent, namedPtr, getGrid_Y, getGrid_end_Y));
                    }

                    int new_y = getGrid_Y;
                    int new_end_y = getGrid_end_Y;

                    // The global location-trace flag is switched to follow the grid debug setting
                    // for this one layout pass, then restored so other code keeps its own setting.
                    bool bOrg_ShowLoc = APP.___Debug_ShowLoc_x;
                    APP.___Debug_ShowLoc_x = APP.Debug_Grid;
                    calc_XYWHs(indent, Get_myDrawing(false));
                    APP.___Debug_ShowLoc_x = bOrg_ShowLoc;

                    if (bShowLoc) {
                        MyDebug.DPrint(Global.sprintf("{0}{1}        grid.rect: ", indent, namedPtr_rect));
                    }

                    reAddLinesAndLabels(indent);
                    adjustShape_SizeLoc(indent, myOriginalLoc);

                    break;
                }

                // Points and all other shapes move their start cell only, clamped to 1 or above;
                // remainders are kept.
                default: {
                    setGrid_X(Math.Max(1, getGrid_X + delta_x_grid));
                    setGrid_Y(Math.Max(1, getGrid_Y + delta_y_grid));
                    break;
                }
            }

            // Recomputes layout after the move, in the same way as the drag path.
            drawing?.Get_myView_Stk(false)?.CalcSizeLayout(indent, eDebug.Turn_Off, false, false);

            // Unlike MyMove_delta, this method has no option to skip the repaint, so each call
            // refreshes the selected drawing.
            APP.RefreshMe(indent, APP.Selected_Drawing);
        }
    }
}
