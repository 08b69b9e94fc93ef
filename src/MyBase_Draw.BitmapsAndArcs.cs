/*
 * Computes screen geometry and draws low-level visuals for editor nodes. It narrows a selected
 * cell's rectangle to make room for a row note, and places and renders the selection cursors of a
 * drawn shape, rotating cursor positions about the shape's center when the shape has an angle. It
 * also turns packed bit rows into a platform bitmap and draws line lists, span tables and colored
 * pixel grids as runs of lines. Arc helpers turn points into whole-degree angles. Drawing goes
 * through MyPhysicalView renderer calls with an opaque graphics object g, and the only shared
 * state is the global APP settings and flags.
 */
using DebugStuff;
using System;
using System.Windows;
using System.Diagnostics;

using System.Security.Cryptography;
using System.Linq;

namespace FenvaTra
{
    public abstract partial class MyBase : MyUniveralBase
    {
        /// <summary>
        /// get the row note position... if the selected cell has a row note.
        /// </summary>
        static bool inRowNote(string indent, MyBase _this_, out MyRectangle rect)
        {
            // Becomes true only when the node found below has its own row note; the rectangle is
            // adjusted in every branch where the selected cell has both a row note and a row
            // button.
            bool use_rn_from_selected_cell = false;

            // Starts from the selected cell's rectangle; if the cell lacks a row note or a row
            // button, this rectangle is returned unchanged and the result is false.
            rect = new MyRectangle(APP.Selected_Cell.myRect, null);

            MyRowNote row_note = APP.Selected_Cell.GetChild_myRowNote();
            MyRowButton row_anchor = APP.Selected_Cell.GetChild_myRowButton();

            // Both children are needed because the note width and the anchor width are each
            // subtracted from the cell width below.
            if (row_note != null && row_anchor != null)
            {
                // a single width, is used for both.
                int row_note_width = row_note.myW;
                // Platform padding is added by independent checks, so if more than one platform
                // flag were set the paddings would add up; for example a note with myW 80 becomes
                // 100 on Windows and 95 on iOS, Android or Mac.
                if (APP.isIOS)
                {
                    row_note_width = row_note_width + 15;
                }

                if (APP.isWin)
                {
                    row_note_width = row_note_width + 20;
                }
                if (APP.isDrd)
                {
                    row_note_width = row_note_width + 15;
                }
                if (APP.isMAC)
                {
                    row_note_width = row_note_width + 15;
                }
                // The anchor gets 20 extra pixels everywhere except Android, where the later
                // subtraction brings it back to its plain myW.
                int row_anchor_width = row_anchor.myW + 20;
                if (APP.isDrd)
                {
                    row_anchor_width -= 20;
                }

                // The node to inspect falls back from the active node to the newly active node,
                // and then to the current selection.
                MyBase row_anchor_child = APP.ActiveNode;

                if (row_anchor_child == null)
                {
                    row_anchor_child = (MyBase)APP.New_ActiveNode;
                }

                // step 1, at this node or drawn object... 
                MyLinkedList<MyLinkedList<MyBase>> selected_nodes;
                // The selection lookup runs only when neither active node is set; it takes the
                // first node of the first selection group on the selected cell's page, and the
                // short-circuit checks keep First() from being dereferenced on a missing group.
                if (row_anchor_child == null
                    && APP.DD__haveSelections(indent, out selected_nodes, APP.Selected_Cell.Get_myPage(false))
                    && selected_nodes.First() != null
                    && selected_nodes.First().First() != null)
                {
                    row_anchor_child = selected_nodes.First().First();
                }

                if (row_anchor_child != null && row_anchor_child.Get_myRowNote(false) != null)
                {   // highlight the anchor and shorten the underlying object width for the following draw loops
                    use_rn_from_selected_cell = true;

                    if (APP.Debug_Highlights)
                    {
                        MyDebug.DPrint($"{Dynamics.NamedPtr(indent, _this_)} Row Note is highlighted");
                    }

                    // the note is set to the right of the anchor position.
                    rect.X = rect.X + (rect.Width - row_note_width);
                    // Worked example on Windows: cell X=100, W=500, note myW=80 and anchor myW=30
                    // give note width 100 and anchor width 50, so X becomes 100+(500-100)=500 and
                    // W becomes 100-50=50.
                    rect.Width = row_note_width - row_anchor_width;
                }
                else if (APP.Selected_Cell.GetChild_myRowNote() != null)
                {
                    // the extending note area may exceed the size of 
                    // this drawn shape area, so we reduce the width of the physical drawing, 
                    // as seen by the renderer.
                    if (APP.isDrd)
                    {
                        // Android trims 5 extra pixels and iOS 7; for example W=500 with a note
                        // width of 95 on Android leaves 500-100=400 for the cell's own drawing.
                        rect.Width = rect.Width - (row_note_width + 5);
                    }
                    else if (APP.isIOS)
                    {
                        rect.Width = rect.Width - (row_note_width + 7 /* row note IOS drawn location is off by like 7*/);
                    }
                    else
                    {
                        rect.Width = rect.Width - row_note_width;
                    }

                }
                else
                {
                    // the current shape, gets the shortened width, so that the extended note can be drawn beside this
                    // object.
                    rect.Width = rect.Width - row_anchor_width;
                }
            }

            // Callers get the adjusted rectangle through the out parameter whether this is true or
            // false.
            return use_rn_from_selected_cell;
        } // end inRowNote

        /// <summary>
        /// Appends a deferred draw action to the caller's list; the caller's member, file and
        /// position are filled in automatically by the attributes and are only used for the debug
        /// trace.
        /// </summary>
        static void Add_draw_last(string indent, MyLinkedList<DoLast> list, DoLast doLast,
           [System.Runtime.CompilerServices.CallerMemberName] string m = "",
           [System.Runtime.CompilerServices.CallerFilePath] string s = "",
           [System.Runtime.CompilerServices.CallerLineNumber] int n = 0)
        {
            if (APP.Debug_Highlights)
            {
                MyDebug.DPrint($"{Dynamics.NamedPtr_rect(indent, doLast._myBase)} Add_draw_last: ", false, m, s, n);
            }
            list.Add(doLast);
        }

        /// <summary>
        /// draws the selection cursors of a drawn shape; when the shape is rotated,
        /// the cursor positions are rotated with it first.
        /// </summary>
        void DrawShapeCursors(string indent, MyRectangle rect, MyPoint offset_pt, object g, bool doingFreeDraw = false)
        {
            // A global switch turns off all cursor drawing for shapes, including the
            // rotated-position cache below.
            if (APP.skipShapeCursorDrawing)
            {
                return;
            }

            // The shape is dereferenced without a check, so this must only be called on a
            // MyDrawnShape instance.
            MyDrawnShape shape = this as MyDrawnShape;
            // The incoming rectangle is kept as the base whose location is added to each cursor's
            // cached offset in the drawing pass.
            MyRectangle orig_rect = new MyRectangle(rect);
            long render_ticks = MyClk.CurrentRunTime();
            MyArrayList<ShapeCursor> cursorPts = shape.cursorPts;
            MyDrawing drawing = shape.Get_myDrawing(false);
            MyPoint topLeft = this.myLoc_Copy;

            int angle = shape.angleDegrees;

            // The rotation pass runs only for a non-zero angle; it fills rect_rotated on cursors
            // so the drawing pass and cursor hit tests use rotated positions.
            if (angle != 0)
            {
                // Rotation is done in the shape's own coordinates with its top-left at the origin,
                // so the rotated points are still offsets that the drawing pass translates by the
                // rectangle location.
                MyRectangle shape_rect = new MyRectangle(0d, 0d, shape.myRect_RO.W, shape.myRect_RO.H);
                MyPoint topLeftRot, topRight, botRight, botLeft;
                shape_rect.rotatedRect(out topLeftRot, out topRight, out botRight, out botLeft, angle);

                MyPoint center_p = shape_rect.Center;
                MyPoint top_center = (topRight + topLeftRot).ScaleBy(0.5f);
                MyPoint bot_center = (botLeft + botRight).ScaleBy(0.5f);
                MyPoint left_center = (botLeft + topLeftRot).ScaleBy(0.5f);
                MyPoint right_center = (botRight + topRight).ScaleBy(0.5f);

                // Half the default cursor size; for a cursor size of 10 this gives size 5, handles
                // of 10x10 and a centering offset of (5,5).
                int size = SysConst.kDef_DrawingCursorSize / 2;

                MyPoint small_sizeOffset = new MyPoint(size, size);
                MyPoint big_sizeOffset = new MyPoint(size, myRect_RO.H / 1 + size * 3);
                MySize curSize = new MySize(size * 2, size * 2);

                foreach (ShapeCursor sc in cursorPts)
                {
                    switch (sc.cursor)
                    {
                        case eShapeCursor.corner:


                            // Corner cursors keep their own stored location and only get its
                            // rotated image about the shape center.
                            sc.rect_rotated = new MyRectangle(
                                getRotatedPt(indent, sc, shape, shape_rect),
                                sc.rect.ToSize());

                            // cached here, later used for the invocation target, by: public static MyRectangle drawnShapeCursorPickRect(MyPoint pos)


                            break;

                        case eShapeCursor.rotate:

                            // The rotate handle's location is overwritten with the top center
                            // before rotating, so its unrotated position is rebuilt from the
                            // current shape size on each call.
                            sc.rect.loc = new MyPoint(shape_rect.TopCenter);

                            sc.rect_rotated = new MyRectangle(getRotatedPt(indent, sc, shape, shape_rect), sc.rect.ToSize());
                            break;

                        case eShapeCursor.flipHorz:

                            // The flip handle sits to the right of the right-center point by three
                            // times size, because big_sizeOffset.X equals size; with size 5 that
                            // is 15 pixels.
                            sc.rect.loc = new MyPoint(shape_rect.RightCenter + new MyPoint(big_sizeOffset.X * 3, 0));

                            sc.rect_rotated = new MyRectangle(getRotatedPt(indent, sc, shape, shape_rect), sc.rect.ToSize());
                            break;

                        case eShapeCursor.topLeft:

                            // Each corner handle is centered on its rotated corner by subtracting
                            // half its size; these four cursors take their size from curSize
                            // rather than from their own rectangles.
                            sc.rect_rotated = new MyRectangle(new MyPoint(topLeftRot - small_sizeOffset), curSize);

                            break;
                        case eShapeCursor.topRight:

                            sc.rect_rotated = new MyRectangle(new MyPoint(topRight - small_sizeOffset), curSize);

                            break;
                        case eShapeCursor.bottomRight:

                            sc.rect_rotated = new MyRectangle(new MyPoint(botRight - small_sizeOffset), curSize);

                            break;
                        case eShapeCursor.bottomLeft:

                            sc.rect_rotated = new MyRectangle(new MyPoint(botLeft - small_sizeOffset), curSize);

                            break;
                        // Line and grid handles are left alone here because the drawing pass
                        // positions them from the shape's grid points.
                        case eShapeCursor.lineStart:
                            break;
                        case eShapeCursor.lineEnd:
                            break;
                        case eShapeCursor.vertLineTop:
                            break;
                        case eShapeCursor.vertLineBot:
                            break;
                    } // end switch
                } // next cur
            } //  end have rotation



            if (APP.Debug_ShapeCursor)
            {
                MyDebug.DPrint($"{Dynamics.NamedPtr_rect(indent, this)}cursorPts.Count {cursorPts.Count} ====== offset_pt: {offset_pt.ToString()} ========================================================= ");
            }

            // Drawing pass: each cursor gets a rectangle whose choice depends on the shape kind,
            // and may get a move-arrow border around the whole shape.
            if (cursorPts != null && cursorPts.Count > 0)
            {
                MyRectangle offsetRect = orig_rect;
                string nameStem = indent + shape.myShape.ToString() + "-cursor: ";
                // Color and line width live outside the loop, so a change made for one cursor
                // carries over to the cursors after it in the same call.
                int cur_linewidth = SysConst.kDef_ShapeSelected_LineWidth;
                MyColor color = SysConst.kDef_ShapeSelected_Color;

                // a shape
                foreach (ShapeCursor cur in cursorPts)
                {
                    // get a context for this cursor
                    MyRectangle useCursorRect = null;
                    bool useMoveArrows = false;
                    bool useRotateArrow = false;
                    bool useEitherSideArrow = false;

                    // these override the cached data, so, do not use cur.rect as the basis
                    switch (shape.myShape)
                    {
                        case eDrawMode_Shape.eLine: // note straight lines are "let go" and rotated lines are not
                            // Line handles are centered on their grid points by subtracting half
                            // the cursor width in both axes.
                            MyPoint small_width = new MyPoint(cur.rect.W / 2, cur.rect.W / 2);

                            switch (cur.cursor)
                            {
                                case eShapeCursor.lineStart:
                                    useCursorRect = new MyRectangle(shape.Pt_Grid_Start - small_width, cur.rect.ToSize());
                                    break;
                                case eShapeCursor.lineEnd:
                                    useCursorRect = new MyRectangle(shape.Pt_Grid_End - small_width, cur.rect.ToSize());
                                    break;
                                case eShapeCursor.moveMe:
                                    // The two half-width X terms cancel, so the move handle's left
                                    // edge lands on the start X while it is centered vertically on
                                    // the start Y.
                                    useCursorRect = new MyRectangle(shape.Pt_Grid_Start.X + cur.rect.W / 2 - small_width.X, shape.Pt_Grid_Start.Y - small_width.X, cur.rect.ToSize());
                                    break;
                                case eShapeCursor.moveMe_fixed:
                                    useCursorRect = new MyRectangle(shape.Pt_Grid_FixedMoveMe(drawing).X - small_width.X, shape.Pt_Grid_FixedMoveMe(drawing).Y - small_width.X, cur.rect.ToSize());
                                    break;
                                default:
                                    useCursorRect = new MyRectangle(cur.rect.loc + offsetRect.ToLoc(), cur.rect.ToSize());
                                    break;
                            }

                            useRotateArrow = false;
                            // Only the move cursors get move arrows and a border around the whole
                            // shape; lines never get a rotate arrow.
                            useMoveArrows = cur.cursor == eShapeCursor.moveMe || cur.cursor == eShapeCursor.moveMe_fixed ||
                                cur.cursor == eShapeCursor.moveMe_topLeft || cur.cursor == eShapeCursor.moveMe_topRight;

                            if (APP.Debug_ShapeCursor)
                            {
                                MyDebug.DPrint($"{Dynamics.NamedPtr_rect(indent, this)}draw cursor: {cur.cursor}   useCursorRect:  {useCursorRect?.ToString()}");
                            }

                            // During free drawing the cursor glyph is skipped, but the move border
                            // below is still drawn.
                            if (!doingFreeDraw)
                            {
                                MyPhysicalView.Renderer_DrawingCursor(nameStem, g, useCursorRect, cur, SysConst.kDef_ShapeSelected_Color, SysConst.kDef_ShapeSelected_LineWidth, this as MyDrawnShape, new MyPoint(offset_pt), useMoveArrows, useRotateArrow, useEitherSideArrow);
                            }

                            if (useMoveArrows)
                            {
                                MyPhysicalView.Renderer_DrawBorder(nameStem, g, offsetRect, SysConst.kDef_ShapeSelected_Color, cur_linewidth, eBorderType.All, shape, offset_pt);
                            }

                            break;
                        case eDrawMode_Shape.eGrid:
                            // Grid handles work like line handles, with two extra handles at the
                            // vertical line's top and bottom; a plain moveMe cursor falls to the
                            // default offset placement.
                            MyPoint _big = new MyPoint(cur.rect.W / 2, cur.rect.W / 2);

                            switch (cur.cursor)
                            {
                                case eShapeCursor.lineStart:
                                    useCursorRect = new MyRectangle(shape.Pt_Grid_Start - _big, cur.rect.ToSize());
                                    break;
                                case eShapeCursor.lineEnd:
                                    useCursorRect = new MyRectangle(shape.Pt_Grid_End - _big, cur.rect.ToSize());
                                    break;
                                case eShapeCursor.vertLineTop:
                                    useCursorRect = new MyRectangle(shape.Pt_Grid_vertLineTop - _big, cur.rect.ToSize());
                                    break;
                                case eShapeCursor.vertLineBot:
                                    useCursorRect = new MyRectangle(shape.Pt_Grid_vertLineBot - _big, cur.rect.ToSize());
                                    break;
                                case eShapeCursor.moveMe_fixed:
                                    useCursorRect = new MyRectangle(shape.Pt_Grid_FixedMoveMe(drawing).X - _big.X, shape.Pt_Grid_FixedMoveMe(drawing).Y - _big.X, cur.rect.ToSize());
                                    break;
                                default:
                                    useCursorRect = new MyRectangle(cur.rect.loc + offsetRect.ToLoc(), cur.rect.ToSize());
                                    break;
                            }

                            useRotateArrow = false;
                            useMoveArrows = cur.cursor == eShapeCursor.moveMe || cur.cursor == eShapeCursor.moveMe_fixed ||
                                cur.cursor == eShapeCursor.moveMe_topLeft || cur.cursor == eShapeCursor.moveMe_topRight;

                            if (APP.Debug_ShapeCursor)
                            {
                                MyDebug.DPrint($"{Dynamics.NamedPtr_rect(indent, this)}draw cursor: {cur.cursor}   useCursorRect:  {useCursorRect?.ToString()}");
                            }

                            // The computed position is stored back into the cursor, and
                            // getShapeBorderPts later reads these stored rectangles to rebuild the
                            // grid's corners and center.
                            cur.rect = new MyRectangle(useCursorRect);

                            if (!doingFreeDraw)
                            {
                                MyPhysicalView.Renderer_DrawingCursor(nameStem, g, useCursorRect, cur, SysConst.kDef_ShapeSelected_Color, SysConst.kDef_ShapeSelected_LineWidth, this as MyDrawnShape, new MyPoint(offset_pt), useMoveArrows, useRotateArrow, useEitherSideArrow);
                            }

                            if (useMoveArrows)
                            {
                                MyPhysicalView.Renderer_DrawBorder(nameStem, g, offsetRect, SysConst.kDef_ShapeSelected_Color, cur_linewidth, eBorderType.All, shape, offset_pt);
                            }
                            break;
                        default:
                            MyPoint half_width = new MyPoint(cur.rect.W / 2, cur.rect.W / 2);
                            // the cur.rect.loc is the upperLeft... centered
                            if (useCursorRect == null)
                            { 
                                // Other shapes prefer the rotated position cached by the rotation
                                // pass, but keep the unrotated size; both are offset by the shape
                                // rectangle's location.
                                if (cur.rect_rotated == null)
                                {
                                    useCursorRect = new MyRectangle(cur.rect.loc + offsetRect.ToLoc(), cur.rect.ToSize());
                                }
                                else
                                {
                                    useCursorRect = new MyRectangle(cur.rect_rotated.loc + offsetRect.ToLoc(), cur.rect.ToSize());
                                }
                            }

                            if (APP.Debug_ShapeCursor)
                            {
                                MyDebug.DPrint($"{Dynamics.NamedPtr_rect(indent, this)}draw cursor: {cur.cursor}   useCursorRect:  {useCursorRect.ToString()}");
                            }



                            if (cur.cursor == eShapeCursor.corner)
                            {
                                // Once a corner cursor is met, the adjust color stays in effect
                                // for the cursors after it in this call, since color is not reset
                                // per cursor.
                                color = SysConst.kDef_AdjShapeSelected_Color;
                            }

                            useMoveArrows = false;
                            useEitherSideArrow = false;
                            useRotateArrow = false;

                            if (cur.cursor == eShapeCursor.moveMe || cur.cursor == eShapeCursor.moveMe_fixed ||
                                cur.cursor == eShapeCursor.moveMe_topLeft || cur.cursor == eShapeCursor.moveMe_topRight)
                            {
                                useMoveArrows = true;

                            }

                            if (cur.cursor == eShapeCursor.flipHorz)
                            {
                                useEitherSideArrow = true;
                            }

                            if (cur.cursor == eShapeCursor.rotate && !doingFreeDraw)
                            {

                                useRotateArrow = true;
                            }
                            if (doingFreeDraw)
                            {
                                // In free draw no cursor glyph is drawn, and the width of 5 is
                                // used by the move border below and by any later cursors.
                                cur_linewidth = 5;
                            }
                            else
                            {
                                MyPhysicalView.Renderer_DrawingCursor(nameStem, g, useCursorRect, cur, color, cur_linewidth, this as MyDrawnShape, new MyPoint(offset_pt), useMoveArrows, useRotateArrow, useEitherSideArrow);
                            }

                            if (useMoveArrows)
                            {
                                MyPhysicalView.Renderer_DrawBorder(nameStem, g, offsetRect, SysConst.kDef_ShapeSelected_Color, cur_linewidth, eBorderType.All, shape, offset_pt);
                            }

                            break;
                    } // end switch
                } // next cur
            }// ensure cursor count.
        }

        /// <summary>
        /// rotates the cursor location about the center of the shape rectangle
        /// by the angle of the shape.
        /// </summary>
        public static MyPoint getRotatedPt( string indent, ShapeCursor cur, MyDrawnShape shape, MyRectangle shape_rect)
        {
            /****************************************
             * Positive X is right and Positive Y is down to match screen coords. 
             * So positive angles will go clockwise.
             ********************************************/
            MyPoint return_value;

            // Rotation uses the radian angle while DrawShapeCursors tests the degree angle; the
            // shape must keep the two consistent.
            if (shape.angleRadians != 0d)
            {
                // vector from center
                int dx = cur.rect.loc.X - shape_rect.Center.X;
                int dy = cur.rect.loc.Y - shape_rect.Center.Y;

                // apply rotation
                double cosTheta = Math.Cos(shape.angleRadians);
                // Worked example: shape_rect 0,0,100,50 has center (50,25); a cursor at (100,25)
                // rotated by π/2 gives dx=50, dy=0, so x=50·0−0+50=50 and y=50·1+0+25=75, which
                // moves the right-center point to the bottom, clockwise on screen; results are
                // truncated to ints.
                double sinTheta = Math.Sin(shape.angleRadians);

                // translate back
                return_value = new MyPoint((int)(dx * cosTheta - dy * sinTheta) + shape_rect.Center.X,
                                                (int)(dx * sinTheta + dy * cosTheta) + shape_rect.Center.Y);

            }
            else
            {
                // With no rotation a new point is built from the cursor's stored location.
                return_value = new MyPoint(cur.rect.loc);
            }

            return return_value;
        }

        /// <summary>
        /// Builds a cols-by-rows bitmap from packed bits: each row of bitAry holds one to four
        /// 64-bit words, set bits are painted in the given color (black when null) and clear bits
        /// are transparent.
        /// </summary>
        public static object buildFontBitMap(string indent, ulong[,] bitAry, int cols, int rows, MyColor color, string _name, string str)
        {
            try
            {
                if (color == null)
                {
                    color = MyColors.Black;
                }


                System.Drawing.Bitmap bitMap = null;
                if (bitAry != null)
                {
                    System.Drawing.Color useClearColor = System.Drawing.Color.Transparent;
                    // Each pixel is set one at a time, so cost grows with rows times cols.
                    bitMap = new System.Drawing.Bitmap(cols, rows);

                    int bitsPerRow = 64;
                    int bit_width = 1;

                    // The number of 64-bit words per row is chosen from the width; for example 100
                    // columns need 2 words.
                    if (cols <= 64)
                    {
                        bit_width = 1;
                    }
                    else if (cols <= 128)
                    {
                        bit_width = 2;
                    }
                    else if (cols <= 192)
                    {
                        bit_width = 3;
                    }
                    else if (cols <= 256)
                    {
                        bit_width = 4;
                    }

                    // The highest bit offset in a row; with 2 words it is 127.
                    bitsPerRow = 64 * bit_width - 1;

                    for (int r = 0; r < rows; r++)
                    {
                        for (int c = 0; c < cols; c++)
                        {
                            // Column 0 maps to the top bit of the first word; with 2 words, c=0
                            // gives offset 127, idx 1 flipped to 0 and shift 63, while c=64 gives
                            // offset 63, idx 0 flipped to 1 and shift 63, so words are read left
                            // to right, each from its most significant bit.
                            int offsetInBits = bitsPerRow - c;
                            int idx = offsetInBits / 64; // this works out... that is a small integer
                            idx = bit_width - idx - 1;  /* which 64 bit array are we scanning? */
                            int shift = offsetInBits % 64;

                            // The shift is always 0 to 63, so the mask stays within one ulong.
                            if ((bitAry[r, idx] & ((ulong)1 << shift)) != 0)
                            {
                                // the bit-mask 
                                bitMap.SetPixel(c, r, color.ToPlatformColor());
                            }
                            else
                            {
                                bitMap.SetPixel(c, r, useClearColor);
                            }
                        }
                    }

                }
                // A null bitAry yields a null result without any assertion.
                return bitMap;
            }
            catch (Exception ex)
            {

                // Any exception is logged with its message and stack trace, then the name is
                // reported through an assertion.
                MyDebug.DPrint_Output($"{indent} exception: {ex.Message}");
                MyDebug.DPrint_Output($"{indent} exception: {ex.StackTrace}");

                int bitsPerRow = 64;

                if (cols < 64)
                {
                    bitsPerRow = 63;
                }
                else if (cols < 128)
                {
                    bitsPerRow = 127;
                }
                else if (cols < 192)
                {
                    bitsPerRow = 191;
                }
                else if (cols < 256)
                {
                    bitsPerRow = 255;
                }

                for (int r = 0; r < rows; r++)
                {
                    for (int c = 0; c < bitsPerRow; c++)
                    {
                        int offsetInBits = bitsPerRow - c;
                        int idx = offsetInBits / 64;
                        int shift = offsetInBits % 64;

                        if ((bitAry[r, idx] & ((ulong)1 << shift)) != 0)
                        {
                            color.ToPlatformColor();
                        }
                    }
                }

                MyDebug.DoAssert(false, "A. invalid bitmap handling for: " + _name);
            }

            // Reached only after the catch block, so a failed build still ends in a null result.
            MyDebug.DoAssert(false, "B. invalid bitmap handling for: " + _name);
            return null;
        }

        /// <summary>
        /// Overload for span tables: guards the inputs, defaults the color to black and hands the
        /// spans to drawAry.
        /// </summary>
        public static void myDrawMe_bitMap(string indent, object g, MyPoint newPt,
            int[,] ary, MyColor color, MyNode node, ML.EntityPair ent, int scaledLineWidth = 1)
        {
            // Nothing is drawn for a null or empty array or a null entity pair, since drawAry
            // needs the entity's name.
            if (ary != null && ary.Length > 0 && ent != null)
            {
                if (APP.Debug_Paint_Verbose)
                {
                    MyDebug.DPrint($"{indent} xxxx color: {color?.ToString()}     {Dynamics.NamedPtr(node)}");
                }

                MyColor useColor;
                if (color != null)
                {
                    useColor = color;
                }
                else
                {
                    useColor = MyColors.Black;
                }

                if (APP.Debug_Paint_Verbose)
                {
                    MyDebug.DPrint($"{indent} xxxx color: {useColor?.ToString()}     {Dynamics.NamedPtr(node)}");
                }

                drawAry(indent, g, newPt, ary, useColor, node, ent);
            }
        }
        /// <summary>
        /// Overload for line definitions, with the same guards and black default as the span-table
        /// version.
        /// </summary>
        public static void myDrawMe_bitMap(string indent, object g, MyPoint newPt,
            MyLineDef[] ary, MyColor color, MyNode node, ML.EntityPair ent, int scaledLineWidth = 1)
        {
            if (ary != null && ary.Length > 0 && ent != null)
            {
                if (APP.Debug_Paint_Verbose)
                {
                    MyDebug.DPrint($"{indent} xxxx color: {color?.ToString()}     {Dynamics.NamedPtr(node)}");
                }

                MyColor useColor;
                if (color != null)
                {
                    useColor = color;
                }
                else
                {
                    useColor = MyColors.Black;
                }

                if (APP.Debug_Paint_Verbose)
                {
                    MyDebug.DPrint($"{indent} xxxx color: {useColor?.ToString()}     {Dynamics.NamedPtr(node)}");
                }

                drawAry(indent, g, newPt, ary, useColor, node, ent);
            }
        }


        /// <summary>
        /// Draws each line definition translated by newPt, using the definition's height as the
        /// drawn thickness and tagging each call with the entity's name.
        /// </summary>
        public static void drawAry(string indent, object g, MyPoint newPt, MyLineDef[] ary, MyColor color, MyNode node, ML.EntityPair ent)
        {
            if (APP.Debug_Paint_Verbose)
            {
                MyDebug.DPrint_whereFrom($"{indent} useColor: {color.ToString()}      node: {node?.ToString()}");
            }

            MyPoint start = new MyPoint();
            MyPoint end = new MyPoint();

            int rows = ary.Length;

            foreach (MyLineDef def in ary)
            {
                // Definitions missing either endpoint are skipped instead of ending the loop.
                if (def.start != null && def.end != null)
                {
                    start = new MyPoint(def.start);
                    end = new MyPoint(def.end.X, def.end.Y);
                    int lw = def.width;
                    lw = lw == 1 ? 3 : lw;
                    start += newPt;
                    end += newPt;
                    MyPhysicalView.Renderer_DrawLine_Ary(indent, g, color, def.height, start, end, ent.getName());
                }
            }
        }
        /// <summary>
        /// Draws a table of horizontal spans; each row holds left X, right X and the shared Y, all
        /// relative to newPt.
        /// </summary>
        public static void drawAry(string indent, object g, MyPoint newPt, int[,] ary, MyColor color, MyNode node, ML.EntityPair ent)
        {
            if (APP.Debug_Paint_Verbose)
            {
                MyDebug.DPrint_whereFrom($"{indent} useColor: {color?.ToString()}      node: {node?.ToString()}");
            }

            MyPoint start = new MyPoint();
            MyPoint end = new MyPoint();

            // Length counts every element, so dividing by 3 gives the row count only while the
            // second dimension has exactly three columns.
            int rows = ary.Length / 3;  // Dimention 2, is 3 columns

            for (int f = 0; f < rows; f++)
            {
                int left = ary[f, 0];
                int right = ary[f, 1];
                int value = ary[f, 2];

                // Worked example: row {2,7,4} with newPt (10,20) draws from (12,24) to (17,24).
                start = new MyPoint(left, value);
                end = new MyPoint(right, value);

                int lw = 1;
                lw = lw == 1 ? 3 : lw;
                start += newPt;
                end += newPt;
                // Spans are always drawn 3 pixels thick.
                MyPhysicalView.Renderer_DrawLine_Ary(indent, g, color, 3 /* height */, start, end, ent.getName());
            }
        }

        /// <summary>
        /// draws a bitmap as horizontal runs of the same color, one row at a time.
        /// </summary>
        public static void myDrawMe_bitMap(string indent, object g, MyPoint newPt, int numRows, int numCols, uint[,] _iconAry
            , MyImgBits[] imgBits = null, MyColor color = null, string name = "")
        {
            if (APP.Debug_Paint_Verbose)
            {
                MyDebug.DPrint($"{indent}{newPt.ToString()}   {numRows}:{numCols}   {color?.ToString()}");
            }
            // Row offset from newPt; it grows by rowSpan (1) after each row, so each source row
            // maps to one screen row.
            int drun_height_Y = 0;
            int rowSpan = 1;
            for (int r = 0; r < numRows; r++)
            {
                int drun_wide_X = 0;
                // -1 means no run is open; otherwise it holds the screen X where the current
                // same-color run began.
                int drun_x_accum = -1;
                uint color_before = 0;
                byte a_color = 0;
                byte r_color = 0;
                byte g_color = 0;
                byte b_color = 0;
                for (int c = 0; c < numCols; c++)
                {
                    uint color_now = 0;
                    // When imgBits is given, a set bit takes the given color or opaque black and
                    // _iconAry is not read; otherwise each pixel's packed color comes straight
                    // from _iconAry.
                    if (imgBits != null)
                    {
                        if (imgBits[r].isSet(c))
                        {
                            if (color != null)
                            {
                                // Packs the color as alpha in the top byte, then red, green and
                                // blue, matching the layout parseColor splits apart.
                                color_now = (uint)(color.A << 24 | color.R << 16 | color.G << 8 | color.B);
                            }
                            else
                            {
                                // Alpha FF with zero color channels, so a set bit with no color is
                                // drawn opaque black.
                                color_now = 0xFF_00_00_00;
                            }
                        }
                    }
                    else
                    {
                        color_now = _iconAry[r, c];
                    }
                    // A packed value of 0 is treated as empty, so it ends a run instead of being
                    // drawn.
                    if (color_now != 0)
                    {
                        if (drun_x_accum == -1)   // start new run
                        {
                            drun_x_accum = newPt.X + drun_wide_X;
                            color_before = color_now;
                            MyColor.parseColor(color_now, out b_color, out g_color, out r_color, out a_color);
                        }
                        else if (color_now != color_before) // change color: draw the run so far and start a new one
                        {
                            // On a color change the open run is drawn up to the previous column,
                            // and a new run starts at the current column with the new color's
                            // components.
                            int yLoc = newPt.Y + drun_height_Y;
                            int x_end = newPt.X + drun_wide_X - 1;
                            MyPhysicalView.Renderer_DrawLine_Ary(indent, g, b_color, g_color, r_color, a_color,
                                1, new MyPoint(drun_x_accum, yLoc), new MyPoint(x_end, yLoc), "");
                            drun_x_accum = newPt.X + drun_wide_X; // the start x value for the drawn color experienced
                            color_before = color_now;
                            MyColor.parseColor(color_before, out b_color, out g_color, out r_color, out a_color);
                        }
                        else if (c + 1 == numCols) // end of row
                        {
                            // Only at the last column does a same-color run include the current
                            // pixel; for example three equal pixels at newPt.X=10 draw one line
                            // from X 10 to 12.
                            int yLoc = newPt.Y + drun_height_Y;
                            int x_end = newPt.X + drun_wide_X;
                            MyPhysicalView.Renderer_DrawLine_Ary(indent, g, b_color, g_color, r_color, a_color,
                                1, new MyPoint(drun_x_accum, yLoc), new MyPoint(x_end, yLoc), "");
                        }
                    }
                    else
                    {
                        // color_now == 0

                        if (drun_x_accum != -1)
                        {
                            // An empty pixel closes the open run at the previous column; for
                            // example colors 0,A,A,0 at newPt.X=10 draw A from 11 to 12.
                            int yLoc = newPt.Y + drun_height_Y;
                            int x_end = newPt.X + drun_wide_X - 1;
                            MyPhysicalView.Renderer_DrawLine_Ary(indent, g, b_color, g_color, r_color, a_color,
                                1, new MyPoint(drun_x_accum, yLoc), new MyPoint(x_end, yLoc), "");

                            drun_x_accum = -1;
                        }
                    }
                    drun_wide_X += 1; // new column
                }
                // Runs never cross rows because the run state is reset at the start of each row.
                drun_height_Y += rowSpan;
            }
        }

        /// <summary>
        /// Returns whole degrees measured clockwise on screen from straight up, with Y pointing
        /// down.
        /// </summary>
        public static int get360_degFrom(string indent, MyPoint pt)
        {
            // Swapping the arguments to Atan2(x, −y) makes up 0, right 90 and down 180; for
            // example (1,0) gives 90 and (0,1) gives 180.
            double _angle = Math.Atan2(pt.X, -pt.Y) * 180 / Math.PI;

            int actual_angle = (int)_angle;
            // Left-side points come back from Atan2 as negative, so 360 is added; (−1,0) gives −90
            // and becomes 270.
            if (pt.X < 0)
            {
                actual_angle = actual_angle + 360;
            }
            return actual_angle;
        }

        /// <summary>
        /// this is not very good at the negative areas during free draw
        /// </summary>
        public static bool getArcAngles(string indent, MyPoint ptStart, MyPoint ptSweep, out int start, out int sweep)
        {
            bool have_angles = false;
            start = 0;
            sweep = 0; // only these two cleared.

            // Without both points the result is false and both outputs stay 0.
            if (ptStart != null && ptSweep != null)
            {
                // Subtracting 90 moves zero from straight up to the right; for example ptStart
                // (1,0) gives start 0 and ptSweep (0,1) gives sweep 90, and sweep is the second
                // point's own angle, not the difference between the two.
                int start_angle = get360_degFrom(indent, ptStart);
                int sweep_angle = get360_degFrom(indent, ptSweep);
                start = start_angle - 90;
                sweep = sweep_angle - 90;
                return true;
            } // end both valid


            return have_angles;
        }

        /// <summary>
        /// Rebuilds a grid shape's four corners and center from the handle rectangles that
        /// DrawShapeCursors stored on its cursors, then moves them to screen space with offset_pt.
        /// </summary>
        public static void getShapeBorderPts(string indent, MyDrawnShape shape, MyPoint offset_pt,
            out MyPoint center_xy, out MyPoint topLeft, out MyPoint botLeft, out MyPoint botRight, out MyPoint topRight, out MyPoint curSize)
        {
            // Every output starts at 0, so a corner coordinate whose handle is missing stays at
            // the half-width plus offset.
            center_xy = new MyPoint(); topLeft = new MyPoint(); botLeft = new MyPoint(); botRight = new MyPoint(); topRight = new MyPoint(); curSize = new MyPoint();

            // The corners are assembled from separate handles: lineStart gives the left X, lineEnd
            // the right X, vertLineTop the top Y and vertLineBot the bottom Y.
            foreach (ShapeCursor sc in shape.cursorPts)
            {
                if (sc.cursor == eShapeCursor.lineStart)
                {
                    topLeft.X = sc.rect.X;
                    botLeft.X = sc.rect.X;
                    // The half width comes only from the lineStart handle, so without one no
                    // centering is applied.
                    curSize.X = sc.rect.W / 2;
                    curSize.Y = sc.rect.W / 2;
                }
                if (sc.cursor == eShapeCursor.vertLineTop)
                {
                    topLeft.Y = sc.rect.Y;
                    topRight.Y = sc.rect.Y;

                }
                if (sc.cursor == eShapeCursor.vertLineBot)
                {
                    botRight.Y = sc.rect.Y;
                    botLeft.Y = sc.rect.Y;
                }
                if (sc.cursor == eShapeCursor.lineEnd)
                {
                    botRight.X = sc.rect.X;
                    topRight.X = sc.rect.X;
                }
                // If both move handles exist, the one that comes later in cursorPts sets the
                // center.
                if (sc.cursor == eShapeCursor.moveMe_fixed)
                {
                    center_xy.X = sc.rect.X;
                    center_xy.Y = sc.rect.Y;
                }
                if (sc.cursor == eShapeCursor.moveMe)
                {
                    center_xy.X = sc.rect.X;
                    center_xy.Y = sc.rect.Y;
                }
            } // next 
            // Half the handle width is added to move from each handle's top-left corner to its
            // center.
            topLeft.Add(curSize);
            botLeft.Add(curSize);
            botRight.Add(curSize);
            topRight.Add(curSize);
            center_xy.Add(curSize);


            // Worked example: lineStart X=40 and W=10, vertLineTop Y=20 and offset (100,200) give
            // topLeft (40+5+100, 20+5+200) = (145,225).
            topLeft.Add(offset_pt);
            botLeft.Add(offset_pt);
            botRight.Add(offset_pt);
            topRight.Add(offset_pt);
            center_xy.Add(offset_pt);
        }
        /// <summary>
        /// Stacks but1 directly under but0 at _X and advances _X by but0's width, so repeated calls
        /// lay button pairs out left to right; for example _X=0, _Y=10 with but0 30x20 puts but0 at
        /// (0,10), but1 at (0,30) and leaves _X at 30.
        /// </summary>
        public static void setupGridButton(string indent, MyShapeButton but0, MyShapeButton but1, ref int _X, int _Y)
        {
            but0.setMyLoc(indent, new MyPoint(_X, _Y));
            but1.setMyLoc(indent, new MyPoint(_X, _Y + but0.myH));
            _X = _X + but0.myW;
        }
    }


}
