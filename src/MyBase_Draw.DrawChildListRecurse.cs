/*
 * Paints one node of the view tree and, recursively, its children onto a graphics object,
 * returning early for hidden nodes, nodes that OptimizedDrawMe turns down and nodes whose page
 * diagram has no calculated layout. When MyBitmapCache yields a row for the node, the whole
 * subtree is either blitted from a cached bitmap or redrawn into a fresh bitmap that is then
 * stored and blitted. Work that must appear on top is deferred. Border and cursor requests collect
 * in the shared draw_LastList and are drawn by page, keyboard and certain stack nodes, while grab,
 * resize and drawing-resize children are queued in draw_MB_LastList and recursed after everything
 * else. Clipping is pushed and popped around the bitmap target, and the debug paint flags captured
 * at entry are written back at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DebugStuff;
using System.Drawing.Drawing2D;
using System.Diagnostics;
using System.Security.Policy;
using System.Security.Cryptography;
using System.Windows.Forms;
using static FenvaTra.MyBase;
using static FenvaTra.Dynamics;
using static FenvaTra.MyForms;
using static FenvaTra.MyView;
using PdfSharp.Pdf.Filters;
using Microsoft.VisualBasic;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Annotations;

namespace FenvaTra
{
    public abstract partial class MyBase : MyUniveralBase
    {

        /// <summary>
        /// Draws _this_ into g, or into a cached row bitmap, and recurses into its children.
        /// backColorOverride flows down by reference, top marks the outermost call that flushes
        /// cursor entries, and draw_LastList is the one deferred-drawing list shared by the whole
        /// recursion.
        /// </summary>
        public static void doDrawChildList_recurse(
            String indent,
            object g,
            MyBase _this_,
            ref MyColor backColorOverride,
            bool top,
            bool local_g,
            MyLinkedList<DoLast> draw_LastList)
        {
            if (APP.Debug_Paint_Verbose) { MyDebug.DPrint($"{indent}  _this_:   {_this_.namedPtr}"); }

            // Captured so the paint debug flags can be written back at the end, because the
            // drag-type branch below switches them off while it draws.
            var orig_Paint = APP.Debug_Paint;
            var orig_verbose = APP.Debug_Paint_Verbose;

            // An invisible node returns before anything is drawn, so none of its children, borders
            // or deferred items are drawn either.
            if (!_this_.Get_MyIsVisible()) { if (APP.Debug_Paint_Verbose) { MyDebug.DPrint ($"{indent}  _this_ not visible:   {_this_.namedPtr}"); } return; }
            if (_this_ == null) return;


            var doDels = 0;

            // On Mac, while a keyboard is current, a resize bar returns without drawing at all.
            if (APP.isMAC)
            {
                var kb = APP.CurrentKeyboard;
                if (kb != null)
                    if (_this_ is MyResizeBar) { MyDebug.DPrint  ($"{indent}Kludge since page is drawn AFTER keyboard is drawn:     {NamedPtr_rect  (_this_)}"); return; } 
            }

            // Returns without drawing whenever OptimizedDrawMe reports false for this node.
            if (!OptimizedDrawMe(indent, _this_)) return;



            var debug_Dprint = MyDebug.IsDebugDPrintsEnabled();
            if (!debug_Dprint)     if (APP.Debug_Paint) { MyDebug.DPrint($"{indent}Debug disabled:     {NamedPtr_rect  (_this_)}"); }


            var _requiresClipping = false;
            // Logical offset of _this_, used to move its own rectangle into drawing coordinates.
            // For example, myRect (5,10,300,200) with an offset of (100,50) gives the clip
            // rectangle (105,60,300,200).
            var offset_pt = CalcLogical_LocOffset(indent, _this_);

            // Only these four container kinds clip their drawing. The result is kept so that
            // clearClip runs near the end only when clipping was applied.
            if (_this_ is MyLogicalDiagBase || _this_ is MyView_Stk || _this_ is MyDrawing || _this_ is MyScrollablePage)
            {
                var myViewSize = _this_.myRect_RO;
                var newX = myViewSize.X + offset_pt.X;
                var newY = myViewSize.Y + offset_pt.Y;
                var newW = myViewSize.W;//does this cause problems if update changes LM.W after calling?
                var newH = myViewSize.H;

                var mvs = new MyRectangle(newX, newY, newW, newH); ;

                _requiresClipping = MyView.clipGraphics(indent, g, mvs, _this_);
            }


            MyPoint offset_ntfy_pt = null;
            // If the owning page diagram has no calculated layout yet, nothing in this subtree is
            // drawn.
            var pageDiag = _this_.Get_myPageDiag();
            if (pageDiag != null)
                if (!pageDiag.isCalculatedLayout)
                { if (APP.Debug_Paint_Minimal) { MyDebug.DPrint($"{indent}isCalculatedLayout is false, don't draw it:  {NamedPtr_rect(_this_)}"); } return; }


            // A page background colour replaces the incoming override, and because the parameter
            // is passed by ref the caller sees the change too.
            var page = _this_.Get_myPage();
            if (page != null)
            {
                var page_backColor = MyPage.getCurrentBackColor(_this_);
                if (page_backColor != null) { backColorOverride = page_backColor; }
            }
                
            
            // Filled only when a cache row has to be redrawn. The bitmap is stored into the row
            // after the children are drawn.
            object cntr_bitmap = null;
            object bitmap_Graphics = null;


            // Position where the cached row bitmap is blitted onto g.
            var offset_pt_bm = new MyPoint();
            var useBM = false;

            // draw_g is the target for this node and its children. It starts as g and is switched
            // to the bitmap graphics when a row is redrawn.
            var draw_g = g;

            // A non-null row means this node's drawing is cached as a bitmap. bc_object is the
            // stack whose size, position, indices and XML describe that cached image.
            var eqRow = MyBitmapCache.getBCRow(_this_, out MyStack bc_object);

            var eq_row = bc_object;
            var myXml = bc_object?.getXml(indent);

            if (eqRow != null)
            {
                // A cached row with width or height of 1 or less returns immediately, so neither
                // the node nor its children are drawn.
                if (eqRow.myRow.myW <= 1 ||
                    eqRow.myRow.myH <= 1)
                {
                    if (APP.Debug_BitmapCache) { MyDebug.DPrint($"{indent}nothing to draw as W==1:    {eqRow.myRow.namedPtr_rect} "); }
                    return;
                }

                var _this = _this_;
                var orig_Debug_Paint = APP.___Debug_Paint;
                var orig_Debug_Paint_Minimal = APP.___Debug_Paint_Minimal;
                var orig_Debug_Paint_Verbose = APP.___Debug_Paint_Verbose;
                var is_drag = false;
                // For drag-type nodes and the keyboard, paint debug output is turned off while
                // they draw. It is turned back on after myDrawMe in the redraw branch.
                if (_this is MyResizeBar || _this is MyScrollBar || _this is MyGrabBar || _this is MyKeyboard)
                {
                    indent += " -^^^^ ";
                    is_drag = true;
                    APP.___Debug_Paint = false;
                    APP.___Debug_Paint_Minimal = false;
                    APP.___Debug_Paint_Verbose = false;
                }

                if (APP.Debug_BitmapCache)
                    MyDebug.DPrint($"{indent} {eq_row.namedPtr_rect} ");

 
                myXml        = eq_row.getXml(indent);
                // Blit position is the stack's logical offset plus its own Y. For example, an
                // offset of (10,200) and myY 40 give (10,240).
                offset_pt_bm = CalcLogical_LocOffset(indent, eq_row);
                offset_pt_bm.Y += eq_row.myY;


                if (APP.Debug_BitmapCache) { MyDebug.DPrint($"{indent} xml_eqrow: {myXml} "); }

                var processed = false;

                // Cache hit: the bitmap must exist and must have been made for the same XML, the
                // same width and height, and the same own and parent indices. If any of these
                // differ, the row is redrawn.
                if (eqRow.myGraphicsBM != null && 
                    eqRow.myGraphicsBM_forXml == myXml && 
                    eqRow._W == eq_row.myW && 
                    eqRow._H == eq_row.myH && 
                    !processed &&
                    eqRow.myGraphicsBM_forMyIdx == eq_row.myIndex &&
                    eqRow.myGraphicsBM_forParIdx == eq_row._myParent.myIndex)
                {
                    indent += "GotBM: ";
                    eqRow.DrawingToBM = false;
                    if (APP.Debug_BitmapCache)       if (eqRow.myGraphicsBM == null) { MyDebug.DPrint_Output($"{indent}myBC.myGraphicsBM not created"); }

                    {
                        var clk_start = MyClk.CurrentRunTime_millis();

                        // A scale of 1.0 blits the bitmap at exactly the row's width and height.
                        var up_down = 1.0f;
                        MyPhysicalView.Renderer_DrawBitmap_myBM(indent, draw_g, eqRow.myGraphicsBM, offset_pt_bm.X, offset_pt_bm.Y,
                            (int)(eq_row.myW * up_down),
                            (int)(eq_row.myH * up_down)
                            );
                    }

                    if (APP.Debug_BitmapCache) { MyDebug.DPrint($"{indent} {eq_row.namedPtr} *********** Renderer_DrawBitmap_myBM at  offset_pt_bm:  {offset_pt_bm.X}:{offset_pt_bm.Y}     {eq_row.myW}:{eq_row.myH}"); }


                    // The cursor is checked separately here, passing draw_LastList, whenever the
                    // active node lies inside this cached row.
                    var isHighlighted = eqRow.isIn(indent, APP.ActiveNode);
                    if (isHighlighted)
                    {
                        eq_row.CheckDrawCursor(indent, g, draw_LastList, true);
                    }

                    // Setting useBM makes the child loop below skip, since the blitted image
                    // already covers the subtree.
                    useBM =  true;
                    processed = true;
                }

                if (!processed)
                {
                    indent = indent.Replace(">>>>>>:", ">>>>>>: DrawBM: ");

                    if (APP.Debug_BitmapCache)
                    {
                        MyDebug.DPrint($"{indent} Re-draw: {eq_row.namedPtr_rect}  ");
                        if (eqRow.myGraphicsBM != null) { MyDebug.DPrint($"{indent} Re-draw:  (myBC.myGraphicsBM != null)"); }
                        else if (eqRow.myGraphicsBM_forXml != myXml) { MyDebug.DPrint($"{indent} Re-draw: {eq_row.namedPtr}  eq_row.myGraphicsBM_forXml: {eqRow.myGraphicsBM_forXml}", MyDebug.kNoTrim); ; MyDebug.DPrint($"{indent} Re-draw: {eq_row.namedPtr}                   xml_eqrow: {myXml}", MyDebug.kNoTrim); }
                        else { MyDebug.DPrint($"{indent} Re-draw: {eq_row.namedPtr}"); }
                    }

                    // Redraw: drops the old bitmap and records the new size. It then creates a
                    // bitmap of that size together with a graphics object that draws onto it.
                    eqRow.clrMyGraphicsBM(indent);
                    eqRow._W = eq_row.myW;
                    eqRow._H = eq_row.myH;
                    cntr_bitmap = MyForms.MyControl_BitMap.getBMandGraphic(indent, eqRow._W, eqRow._H, out bitmap_Graphics);

                    // Saves the clip state of g before drawing is redirected. The matching pop
                    // happens once draw_g is switched back to g after the children are drawn.
                    MyView.push_clipGraphics(indent, g);
                    draw_g = bitmap_Graphics;
                    // Outside iOS, the bitmap graphics are clipped to the row's own area starting
                    // at 0,0.
                    if (APP.isIOS == false)
                    {
                        MyView.clipGraphics(indent, draw_g, new MyRectangle(0, 0, eq_row.myW, eq_row.myH), eq_row);
                    }

                    eqRow.DrawingToBM = true;

                    if (APP.Debug_BitmapCache) { MyDebug.DPrint($"{indent} Re-draw: {eq_row.namedPtr}    Got and clipped graphic  "); }

                    // With bitmap-cache debugging on, redrawn rows are painted green so they stand
                    // out from rows blitted from cache.
                    if (APP.Debug_BitmapCache) { eq_row._myBackgroundColor = MyColors.Green; }

                    if (APP.Debug_BitmapCache) { MyDebug.DPrint($"{indent} Re-draw: {eq_row.namedPtr}    before myDrawMe"); }

                    // The row's Y is set to 0 while myDrawMe runs so its content lands at the top
                    // of the bitmap. The original Y is restored straight afterwards, and the blit
                    // position already accounts for it.
                    var orig_loc_y = eq_row.myY;
                    eq_row.myLoc_Y = 0;
                    // The point returned by myDrawMe is later used as the offset for the border
                    // drawn after the children.
                    offset_ntfy_pt = _this_.myDrawMe(indent, draw_g, ref backColorOverride, draw_LastList);
                    eq_row.myLoc_Y = orig_loc_y; 

                    if (APP.Debug_BitmapCache) { MyDebug.DPrint($"{indent} Re-draw: {eq_row.namedPtr}    after myDrawMe"); }

                    if (is_drag)
                    {
                        APP.___Debug_Paint = orig_Debug_Paint;
                        APP.___Debug_Paint_Minimal = orig_Debug_Paint_Minimal;
                        APP.___Debug_Paint_Verbose = orig_Debug_Paint_Verbose;
                    }

                }

                // Runs on both the hit and the redraw path for the cached row.
                isSomethingHighlighted(indent, eq_row, draw_LastList);

            }

            else
            {
                // With no cache row, the node draws itself straight onto g.
                offset_ntfy_pt = _this_.myDrawMe(indent, draw_g, ref backColorOverride, draw_LastList);
            }





            {
                // draw children

                MyBase drawBorderLast = null;// used with when the border must come after children are drawn
                // Grab, resize and drawing-resize children that have children of their own are
                // collected here. They are recursed only after everything else for this node, so
                // they end up on top.
                var draw_MB_LastList = new MyLinkedList<MyBase>("");

                // For border types that draw last, the border is drawn after the children. When
                // SkipDrawLines is set, sections are left out of this.
                if (_myBorder_DrawLast(_this_._myBorderType))
                {
                    if (APP.SkipDrawLines == false)
                    { drawBorderLast = _this_; }
                    else if (!(_this_ is MySection)) { drawBorderLast = _this_; }
                }

                if (useBM)
                {
                    if (APP.Debug_BitmapCache) { MyDebug.DPrint($"{indent} DONE                                                                  ------ g.hash {draw_g.GetHashCode()}   g.clip {MyPhysicalView.Renderer_GetBounds(draw_g)}"); }
                }
                else
                {
                    // Children are drawn in index order, so later children paint over earlier
                    // ones.
                    for (var i = 0; i < _this_.Count; i++)
                    {
                        var child = _this_.ChildAt(i);
                        var skip = false;

                        // When producing a PDF, resize and auto-resize buttons are left out.
                        if (APP.DoingPDF)
                        {
                            if (child is MyResizeButton ||
                                child is MyDrawingResizeBut ||
                                child is MyDrawingAutoRszBut)
                            {
                                skip = true;
                            }
                        }


                        var skip_not_visible = false;
                        // A diag button with a tooltip-state function is asked for its state, with
                        // isSelected false, and is skipped when that state reports it invisible.
                        if (child is MyDiagButton diag_button)
                        {
                            if (diag_button.onToolTip_state_func != null)
                            {
                                var isSelected = false;
                                var tt_contents = diag_button.onToolTip_state_func(indent, diag_button, null, isSelected);
                                skip_not_visible = tt_contents.invisible;
                                if (APP.Debug_Paint) { MyDebug.DPrint($"{indent}{NamedPtr(child)}  invisible: {skip_not_visible}"); }
                            }
                        }

                        if (!skip && !skip_not_visible)
                        {
                            // Children that have children are recursed into or deferred. Leaf
                            // children simply draw themselves.
                            if (child.HasChildren())
                            {
                                if (child is MyGrabBar ||
                                    child is MyResizeBar ||
                                    child is MyDrawingResizeBut ||
                                    child is MyDrawingAutoRszBut
                                    )
                                {
                                    if (APP.Debug_Paint) { MyDebug.DPrint($"{indent}{NamedPtr(child)}  draw_MB_LastList"); }

                                    draw_MB_LastList.Add(child);
                                }
                                else
                                {
                                    // recurse to draw children


                                    var clk_y3 = APP.getFreeRunClkCurrent();
                                    var skip_MyPageDiag = false;
                                    // A page diagram whose layout is not yet calculated is
                                    // skipped, although the override reset below still runs.
                                    if (child is MyPageDiag && ((MyPageDiag)child).isCalculatedLayout == false)
                                    {
                                        MyDebug.DPrint_eyeCatcher($"{indent}skip as not calculated yet  isCalculatedLayout:  {Dynamics.NamedPtr(child)}");
                                        skip_MyPageDiag = true;
                                    }
                                    if (skip_MyPageDiag == false)
                                    {
                                        // Recursion for the child uses a deeper indent, top false
                                        // and the same shared draw_LastList, and targets draw_g,
                                        // which may be the row bitmap.
                                        DrawChildList_recurse(indent + "    ", draw_g, child,
                                          ref backColorOverride, false, false, draw_LastList);
                                    }

                                    // Cleared after each recursed child so a page colour picked up
                                    // inside one subtree does not carry over to the next sibling.
                                    backColorOverride = null;
                                }
                            }
                            else
                            {
                                var clk_y = APP.getFreeRunClkCurrent();
                                child.myDrawMe(indent, draw_g, ref backColorOverride, draw_LastList);
                            }
                        }
                    }
                }


                if (eqRow != null)
                {
                    // On the redraw path the bitmap was cleared, so this stores the newly drawn
                    // one. On a hit the bitmap is still set and this block is skipped.
                    if (bc_object != null && eqRow.myGraphicsBM == null) // 02/26/2022: skip if .myGraphicsBM is already loaded
                    {
                        indent = indent.Replace(">>>>>>: DrawBM: ", ">>>>>>:");

                        MyDebug.DoAssert(cntr_bitmap != null, "MUST have valid bitmap saved here");

                        // The stored XML and size become the key checked at the next paint, so an
                        // unchanged row is blitted instead of redrawn.
                        eqRow.setMyGraphicsBM(indent, cntr_bitmap, myXml, eqRow._W, eqRow._H);
                        eqRow.DrawingToBM = false;

                        if (APP.Debug_BitmapCache) { MyDebug.DPrint($"{indent} {eq_row.namedPtr} *********** Renderer_DrawBitmap_myBM at  offset_pt_bm:  {offset_pt_bm.ToString()}     {eq_row.myW}:{eq_row.myH}"); }


                        var clk_start = MyClk.CurrentRunTime_millis();
                        var down_up = 1.0f;
                        // Blits the new bitmap onto g, the real target rather than the bitmap
                        // graphics, one pixel higher than the cache-hit blit at the same row.
                        MyPhysicalView.Renderer_DrawBitmap_myBM(indent, g, eqRow.myGraphicsBM, offset_pt_bm.X, offset_pt_bm.Y-1,
                            (int)(eq_row.myW * down_up),
                            (int)(eq_row.myH * down_up));
                        if (APP.Debug_BitmapCache) { MyDebug.DPrint($"{indent}Renderer_DrawBitmap_myBM  took: {MyClk.CurrentRunTime_millis() - clk_start,5} ms  for {eq_row.namedPtr}"); }
                    }
                }

                // Switches the target back to g and pops the clip pushed before the bitmap redraw.
                // Everything drawn after this point lands on g.
                if (draw_g != g)
                {
                    draw_g = g;
                    MyView.pop_clipGraphics(indent, draw_g);
                }


                // Returns before the page overlays, deferred borders and cursors, late children,
                // the final border, clip clearing and the flag restore.
                if (_this_.myW == 500 && _this_.myH == 500) // This is uninitialized/ uncalculated VS:
                {
                    if (APP.Debug_Paint_Minimal) { MyDebug.DPrint($"{indent}{_this_.namedPtr_rect}  don't draw un-calc'd VS: "); }
                    return;
                }
                // Draw all the drawings associated with the current page
                if (_this_ is MyPage)
                {
                    // Page overlay pass: cursors for selected drawn shapes, the mouse-move
                    // selection rectangle and the shape being dragged, all drawn on g above the
                    // content.
                    var drawings = (_this_ as MyPage).Get_Drawings(indent);
                    if (APP.isValid(drawings))
                    {
                        foreach (MyDrawing drawing in drawings.ToArray())
                        {
                            if (drawing.Selected_Shapes.Count > 0)
                            {
                                // First removes from the selection any selected drawn shape
                                // without a parent. Looping over a ToArray snapshot lets the
                                // selection change during the loop.
                                foreach (var shape in drawing.Selected_Shapes.ToArray())
                                {
                                    if (shape is MyDrawnShape && !(((MyDrawnShape)shape).hasParent))
                                        drawing.Selected_DrawnShapes__Toggle(indent, (MyDrawnShape)shape);
                                }

                                // The second pass draws cursors for what remains selected.
                                // Hash-mark shapes use the offset their parent last saved, and
                                // other shapes save their own offset for those children.
                                foreach (var shape in drawing.Selected_Shapes.ToArray())
                                {
                                    var draw_offset = new MyPoint(); 

                                    if (shape is MyDrawnShape draw_shape)
                                    {
                                        offset_ntfy_pt = CalcLogical_LocOffset(indent, draw_shape);
                                        draw_offset = new MyPoint(offset_ntfy_pt);
                                        // The cast requires a hash mark's parent to be a
                                        // MyDrawnShape, otherwise it throws InvalidCastException.
                                        if ((draw_shape.isHashMarkVert || draw_shape.isHashMark) && draw_shape._myParent != null)
                                        {// 07/17/2025
                                            draw_offset = ((MyDrawnShape)draw_shape._myParent).savedOffset_pt;
                                        }
                                        else
                                            draw_shape.savedOffset_pt = offset_ntfy_pt;

                                        // The last argument tells DrawShapeCursors whether the
                                        // free-draw drag state is active.
                                        draw_shape.DrawShapeCursors(indent, draw_shape.myRect_RO, draw_offset, g, APP.DD__isStateDraggable(APP.eDD__StateDraggable.freeDraw));
 
                                    }
                                }
                            }
                        }
                    }


                    // The mouse-move rectangle is drawn with the selected-rectangle colour and
                    // line width, using a zero offset.
                    if (APP.Rect_MouseMove != null)
                    {
                        if (APP.Debug_Paint) { MyDebug.DPrint($"{indent}  draw Rect_MouseMove: {APP.Rect_MouseMove.ToString()}"); }
                        MyPhysicalView.Renderer_DrawBorder(indent, g, APP.Rect_MouseMove, SysConst.kDef_SelectedRect_Color, SysConst.kDef_SelectRect_LineWidth,
                                eBorderType.All, _this_, new MyPoint());
                    }

                    {
                        // Computes the dragged shape's offset with the same parent rule as the
                        // selected shapes, but draws its cursors only when free-draw is not the
                        // current drag state.
                        if (APP.Dragging_Shape != null)
                        {
                            var shape = APP.Dragging_Shape;
                            var draw_offset = new MyPoint();

                            offset_ntfy_pt = CalcLogical_LocOffset(indent, shape);
                            draw_offset = new MyPoint(offset_ntfy_pt);
                            if ((shape.isHashMarkVert || shape.isHashMark) && shape._myParent != null)
                            {// 07/17/2025
                                draw_offset = ((MyDrawnShape)shape._myParent).savedOffset_pt;
                            }
                            else
                                shape.savedOffset_pt = offset_ntfy_pt;


                            if (!APP.DD__isStateDraggable(APP.eDD__StateDraggable.freeDraw))
                                shape.DrawShapeCursors(indent, shape.myRect_RO, draw_offset, g);
                        }
                    }
                }


                // Only pages, forms-button stacks, list-row stacks and the keyboard flush border
                // entries from draw_LastList. Items queued deeper in the tree wait until one of
                // these draws.
                if (_this_ is MyPage ||
                    (_this_ is MyView_Stk && (_this_ as MyView_Stk).isFormsButton) ||
                    (_this_ is MyView_Stk && (_this_ as MyView_Stk).isListRowStkVS) ||
                    _this_ is MyKeyboard
                    )
                    if (draw_LastList.Count != 0) {
                        // Looping over a ToArray snapshot allows each handled entry to be removed
                        // from draw_LastList during the loop. Each entry's offset comes from its
                        // own node.
                        foreach (var doLast in draw_LastList.ToArray())
                        {
                            var draw_lastChild = doLast._myBase;
                            var offs = CalcLogical_LocOffset(indent, draw_lastChild);
                            if (APP.Debug_Paint) { MyDebug.DPrint($"{indent}{Dynamics.NamedPtr_rect(draw_lastChild)}  drawing last borders  {SysConst.kHighlight_Border_LineWidth} {doLast._color.ToString()}    offset: {offs.ToString()}"); }
                            switch (doLast._doLast)
                            {
                                // eBorderRect uses the rectangle stored in the entry. The other
                                // border kinds use the node's own rectangle.
                                case DoLast.eDoLast.eBorderRect:
                                    draw_LastList.Remove(doLast);
                                    MyPhysicalView.Renderer_DrawBorder(indent, g, doLast._rect, doLast._color, SysConst.kHighlight_Border_LineWidth,
                                            eBorderType.All, draw_lastChild, new MyPoint(offs));
                                    break;

                                case DoLast.eDoLast.eBorderAll:
                                    draw_LastList.Remove(doLast);
                                    MyPhysicalView.Renderer_DrawBorder(indent, g, draw_lastChild.myRect_RO, doLast._color, SysConst.kHighlight_Border_LineWidth,
                                            eBorderType.All, draw_lastChild, new MyPoint(offs));
                                    break;

                                // eBorderAllNoBottom is built from a Top call plus a LeftRight
                                // call, and eBorderAllNoTop below from Bottom plus LeftRight.
                                case DoLast.eDoLast.eBorderAllNoBottom:
                                    draw_LastList.Remove(doLast);
                                    MyPhysicalView.Renderer_DrawBorder(indent, g, draw_lastChild.myRect_RO, doLast._color, SysConst.kHighlight_Border_LineWidth,
                                            eBorderType.Top, draw_lastChild, new MyPoint(offs));
                                    MyPhysicalView.Renderer_DrawBorder(indent, g, draw_lastChild.myRect_RO, doLast._color, SysConst.kHighlight_Border_LineWidth,
                                            eBorderType.LeftRight, draw_lastChild, new MyPoint(offs));
                                    break;

                                case DoLast.eDoLast.eBorderAllNoTop:
                                    draw_LastList.Remove(doLast);
                                    MyPhysicalView.Renderer_DrawBorder(indent, g, draw_lastChild.myRect_RO, doLast._color, SysConst.kHighlight_Border_LineWidth,
                                            eBorderType.Bottom, draw_lastChild, new MyPoint(offs));
                                    MyPhysicalView.Renderer_DrawBorder(indent, g, draw_lastChild.myRect_RO, doLast._color, SysConst.kHighlight_Border_LineWidth,
                                            eBorderType.LeftRight, draw_lastChild, new MyPoint(offs));
                                    break;

                                case DoLast.eDoLast.eBorderThick:
                                    draw_LastList.Remove(doLast);
                                    MyPhysicalView.Renderer_DrawBorder(indent, g, doLast._myBase.myRect_RO, doLast._color, SysConst.kHighlight_Border_LineWidth,
                                            eBorderType.Top | eBorderType.Bottom | eBorderType.Left | eBorderType.Right | eBorderType.Thick, draw_lastChild, new MyPoint(offs));
                                    break;

                                case DoLast.eDoLast.eBorderTopBottom:
                                    draw_LastList.Remove(doLast);
                                    MyPhysicalView.Renderer_DrawBorder(indent, g, draw_lastChild.myRect_RO, doLast._color, SysConst.kHighlight_Border_LineWidth,
                                            eBorderType.Top | eBorderType.Bottom | eBorderType.Thick, draw_lastChild, new MyPoint(offs));
                                    break;


                                case DoLast.eDoLast.eBorderBottom:
                                    draw_LastList.Remove(doLast);
                                    MyPhysicalView.Renderer_DrawBorder(indent, g, draw_lastChild.myRect_RO, doLast._color, SysConst.kHighlight_Border_LineWidth,
                                            eBorderType.Bottom | eBorderType.Thick, draw_lastChild, new MyPoint(offs));
                                    break;


                                case DoLast.eDoLast.eBorderLeft:
                                    draw_LastList.Remove(doLast);
                                    MyPhysicalView.Renderer_DrawBorder(indent, g, draw_lastChild.myRect_RO, doLast._color, SysConst.kHighlight_Border_LineWidth,
                                            eBorderType.Left, draw_lastChild, new MyPoint(offs));
                                    break;


                                case DoLast.eDoLast.eBorderRight:
                                    draw_LastList.Remove(doLast);
                                    MyPhysicalView.Renderer_DrawBorder(indent, g, draw_lastChild.myRect_RO, doLast._color, SysConst.kHighlight_Border_LineWidth,
                                            eBorderType.Right, draw_lastChild, new MyPoint(offs));
                                    break;



                                case DoLast.eDoLast.eBorderTop:
                                    draw_LastList.Remove(doLast);
                                    MyPhysicalView.Renderer_DrawBorder(indent, g, draw_lastChild.myRect_RO, doLast._color, SysConst.kHighlight_Border_LineWidth,
                                            eBorderType.Top | eBorderType.Thick, draw_lastChild, new MyPoint(offs));
                                    break;


                                // Kinds not listed here, such as eCursor, stay in the list for the
                                // cursor pass below.
                                default:
                                    break;
                            }
                        }
                    }


                // Only the outermost call, where top is true, draws queued cursors. Other entry
                // kinds are left in place.
                if (top)
                    if (draw_LastList.Count != 0)
                    {
                        if (APP.Debug_Paint) { MyDebug.DPrint($"{indent}{Dynamics.NamedPtr_rect(_this_)}  drawing last cursor   parent: {_this_._myParent?.namedPtr}"); }
                        foreach (var doLast in draw_LastList.ToArray())
                        {
                            var draw_lastChild = doLast._myBase;
  
                            var offs = CalcLogical_LocOffset(indent, draw_lastChild);

                            var dl = doLast._doLast;
                            switch (dl)
                            {
 
                                case DoLast.eDoLast.eCursor:
                                    draw_LastList.Remove(doLast);
                                    DrawCursor(indent, g, draw_lastChild);
                                    break;

                                default:
                                    break;
                            }

                        }
                    }




                // Deferred grab, resize and drawing-resize subtrees are drawn now with the
                // 6-argument call. Because draw_g was reset to g, they go to the screen rather
                // than into a row bitmap.
                if (draw_MB_LastList != null)
                {
                    foreach (MyBase child in draw_MB_LastList)
                    {
                        if (APP.Debug_Paint) { MyDebug.DPrint($"{Dynamics.NamedPtr_rect(indent, child)}Draw Last List "); }
                        DrawChildList_recurse(indent + "****", draw_g, child, ref backColorOverride, false, false);
                    }
                }
                else { if (APP.Debug_Paint) { MyDebug.DPrint($"{indent}  draw_MB_LastList is null"); } }




                // A page diagram gets a content-panel border of width 2, drawn at its logical
                // offset.
                if (_this_ is MyPageDiag || _this_ is MyView_Stk)
                {
                    if (_this_ is MyPageDiag)
                        MyPhysicalView.Renderer_DrawBorder(indent, g, _this_.myRect_RO, SysConst.kContentPnl_BorderColor, 2,
                            eBorderType.All, _this_, new MyPoint(CalcLogical_LocOffset(indent, _this_)));
                }


                // Note shapes are drawn for pages, then every node that reaches this point draws
                // its shape list and its cell list.
                if (_this_ is MyPage)
                { DrawNoteShapes(indent, g, _this_ as MyPage); }

                _this_.Draw_myShapeList(indent, g);
                _this_.Draw_myCells_List(indent, g);


                // The deferred border is drawn only when its width is non-zero and _this_ has a
                // border colour. It is drawn with the offset last assigned to offset_ntfy_pt, and
                // the time it takes goes into drawDelta_border.
                if (drawBorderLast != null && drawBorderLast._myBorderLineWidth != 0)
                {
                    var delt = drawBorderLast._myBorderLineWidth;
                    if (APP.Debug_Paint_Verbose)
                    {
                        if (drawBorderLast != null && drawBorderLast._myBorderLineWidth != 0)
                        {
                            MyDebug.DPrint($"{NamedPtr_rect(indent, drawBorderLast)} --- draw border last:      drawBorderLast._myBorderLineWidth {drawBorderLast._myBorderLineWidth}");
                        }
                        else
                        {
                            MyDebug.DPrint($"{NamedPtr_rect(indent, drawBorderLast)} --- is Selected draw border: ");
                        }
                    }

                    var borderType = drawBorderLast._myBorderType;

                    MyColor borderColor = null;
                    borderColor = _this_._myBorderColor;

                    if (APP.Debug_Paint_Verbose) { MyDebug.DPrint($"{NamedPtr_rect(indent, drawBorderLast)} ----------- fromStyle_borderColor == null {borderColor?.ToString()}     borderType {borderType}"); }

                    if (borderColor != null)
                    {
                        if (APP.Debug_Paint_Verbose) { MyDebug.DPrint($"{NamedPtr_rect(indent, _this_)}Draw border Last {borderColor.ToString()}    offset: {offset_ntfy_pt?.ToString()}       {delt}     {borderType}"); }

                        var mySize = drawBorderLast.myRect_RO.ToSize();
                        MyRectangle src_rect = new MyRectangle(drawBorderLast.myRect_RO, null);



                        var clk_y = MyClk.CurrentRunTime();

                        if (delt > 0)
                            MyPhysicalView.Renderer_DrawBorder(indent, g, src_rect, borderColor, delt, borderType, drawBorderLast, offset_ntfy_pt);
                        drawDelta_border = MyClk.CurrentRunTime() - clk_y;
                    }
                }



                // Clears the clip set at the start, but only when clipGraphics reported that
                // clipping was applied.
                if (_requiresClipping)
                {
                    MyView.clearClip(indent, g, null, _this_);
                }

                // Debug aid for drawings: a diagonal from bottom-left to top-right in dark orange,
                // width 3, and a horizontal centre line in black, width 2.
                if (APP.Debug_Paint_TestLines)
                    if (_this_ is MyDrawing)
                    {
                        DebugStuff.MyDebug.DPrint_Output($"{indent} {_this_?.namedPtr} Draw test DarkOrange line 3    {_this_.myRect.ToString()}");

                        var offs = CalcLogical_LocOffset(indent, _this_);
                        MyPhysicalView.Renderer_DrawLine(indent, g, MyColors.DarkOrange, 3,
                            offs + _this_.myRect.BottomLeft,
                            offs + _this_.myRect.TopRight);

                        DebugStuff.MyDebug.DPrint($"{indent} {_this_?.namedPtr} Draw test black line {_this_.myRect.ToString()}");

                        MyPhysicalView.Renderer_DrawLine(indent, g, MyColors.Black, 2,
                            offs + _this_.myRect.LeftCenter,
                            offs + _this_.myRect.RightCenter);
                    }

                // Writes the paint and verbose debug flags back to the values captured at entry.
                APP.___Debug_Paint = orig_Paint;
                APP.___Debug_Paint_Verbose = orig_verbose;

                if (doDels != 0)
                    MyDebug.DPrint($"{indent}    ------------ took  {_this_.namedPtr}    {MyClk.CurrentRunTime_millis() - doDels,3} ms       ");

            }

        }





    }
}
