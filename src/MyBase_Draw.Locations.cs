using DebugStuff;
using System;
using System.CodeDom.Compiler;
using System.Drawing;
using System.Linq;
using System.Windows;
using static FenvaTra.MyBase;
using static DebugStuff.Global;
using Microsoft.VisualBasic.Devices;
using System.Windows.Forms;
using static System.Net.Mime.MediaTypeNames;


namespace FenvaTra
{
    public abstract partial class MyBase : MyUniveralBase
    {
        /// <summary>
        /// The offset that turns mb's own location into the coordinates of the view it is drawn
        /// in: the sum of its ancestors' locations up to, not including, the nearest MyView_Stk.
        /// </summary>
        public static MyPoint CalcLogical_LocOffset(string indent, MyBase mb, bool debug_this = false)
        {
            bool reset;
            return CalcLogical_LocOffset(indent, mb, out reset, debug_this);
        }
        /// <summary>
        /// reset tells whether the walk stopped where the coordinates start over: at a view, or at
        /// a row that is being drawn into its own bitmap, whose top is the bitmap's top (the row
        /// itself is then at no offset).
        /// </summary>
        public static MyPoint CalcLogical_LocOffset(string indent, MyBase mb, out bool reset, bool debug_this = false)
        {
            MyPoint pt = new MyPoint();
            reset = MyBitmapCache.getBCRow(mb, out _)?.DrawingToBM == true;
            for (MyBase p = mb?._myParent; p != null && !reset; p = p._myParent)
            {
                if (p is MyView_Stk)
                {
                    reset = true;
                    break;
                }
                if (MyBitmapCache.getBCRow(p, out _)?.DrawingToBM == true)
                {
                    pt += new MyPoint(p.myX, 0);
                    reset = true;
                    break;
                }
                pt += p.myLoc_Copy;
                if (p == p._myParent) break;
            }
            if (debug_this)
                MyDebug.DPrint(sprintf("{0}{1}   offset: {2}   reset: {3}", indent, Dynamics.NamedPtr_rect(mb), pt.ToString(), reset));
            return pt;
        }
        /// <summary>
        /// pt, given in mb's parent, moved into view coordinates. doClipRect is set when a parent
        /// on the way clips its children (a drawing, a scrollable page or a dialog).
        /// </summary>
        public static MyPoint CalcLoc_Recurse(string indent, MyBase mb, MyPoint pt, ref bool doClipRect)
        {
            MyBase p = mb?._myParent;
            if (p == null || p is MyView_Stk || p == mb)
                return new MyPoint(pt);
            if (p is MyDrawing || p is MyScrollablePage || p is MyLogicalDiagBase)
                doClipRect = true;
            return CalcLoc_Recurse(indent, p, pt + p.myLoc_Copy, ref doClipRect);
        }
        /// <summary>
        /// Location of mb in the drawing that holds it.
        /// </summary>
        public static MyPoint CalcLoc_Drawing(string indent, MyBase mb)
        {
            MyPoint pt = mb.myLoc_Copy;
            for (MyBase p = mb._myParent; p != null && !(p is MyDrawing); p = p._myParent)
            {
                pt += p.myLoc_Copy;
                if (p == p._myParent) break;
            }
            return pt;
        }
        /// <summary>
        /// Top-left of mb in view coordinates.
        /// </summary>
        public static MyPoint CalcLoc_nested(string indent, MyBase mb, bool debug_this = false)
        {
            return CalcLogical_LocOffset(indent, mb, debug_this) + mb.myLoc_Copy;
        }

        /// <summary>
        /// This wrapper check for the cursor state and paints the 'input cursor' in some App type components
        /// </summary>
        public void CheckDrawCursor(string indent, object g, MyLinkedList<DoLast> draw_LastList, bool force = false)
        {
            MyBase tAN = APP.ActiveNode;
            // A pending New_ActiveNode takes priority over ActiveNode, so the cursor follows the
            // node that is about to become active.
            if (APP.New_ActiveNode != null) { tAN = APP.New_ActiveNode; }

            if (force || this == tAN)  // draw the cursor last over anything else
            {
                if (APP.Debug_CursorBlink)
                {
                    MyDebug.DPrint(sprintf("{0} is active node:           {1}", indent, Dynamics.NamedPtr(APP.ActiveNode)));
                }

                if (APP.Debug_CursorBlink)
                {
                    MyDebug.DPrint(sprintf("{0} APP.PauseCursorBlink      {1}", indent, APP.PauseCursorBlink));
                }

                if (APP.Debug_CursorBlink)
                {
                    MyDebug.DPrint(sprintf("{0} MyView_Stk.ActivePanning  {1}", indent, MyView_Stk.ActivePanning));
                }

                if (APP.Debug_CursorBlink)
                {
                    MyDebug.DPrint(sprintf("{0} APP.BlinkCursor_On        {1}", indent, APP.BlinkCursor_On));
                }                // blinking cursor

                // The cursor is queued only when blinking is not paused, no view is panning, and
                // the blink phase is on. Otherwise nothing is queued, so the cursor is missing
                // from this paint.
                if (!APP.PauseCursorBlink && !MyView_Stk.ActivePanning && APP.BlinkCursor_On)
                {
                    // store  info about the cursor draw for the lowest component
                    if (APP.Debug_CursorBlink) { MyDebug.DPrint(sprintf("{0}{1} ****************** draw the cursor: ******************", indent, Dynamics.NamedPtr(this))); }
                    // The cursor is queued on draw_LastList and not drawn now, so it lands on top
                    // of everything painted after this node. It is queued for the active node even
                    // when force made a different node call this method.
                    Add_draw_last(indent, draw_LastList, new DoLast(tAN, DoLast.eDoLast.eCursor, null, null));
                }
                else
                {
                    if (APP.Debug_CursorBlink)
                    {
                        MyDebug.DPrint(sprintf("{0}clear the cursor:  {1}  ", indent, Dynamics.NamedPtr(tAN)));
                        MyDebug.DPrint(sprintf("{0}clear the cursor:   APP.PauseCursorBlink      {1}", indent, APP.PauseCursorBlink));
                        MyDebug.DPrint(sprintf("{0}clear the cursor:   MyView_Stk.ActivePanning  {1}", indent, MyView_Stk.ActivePanning));
                        MyDebug.DPrint(sprintf("{0}clear the cursor:   APP.BlinkCursor_On        {1}", indent, APP.BlinkCursor_On));
                    }
                }
            }
        }

        public void Draw_myShapeList(string indent, object g)
        {
            if (_myLineList != null)
            {
                if (APP.Debug_Paint_Verbose) { MyDebug.DPrint(sprintf("{0}have lines", Dynamics.NamedPtr_rect(indent, this))); }
                // Cells and other non-view nodes also add their own location, while a view relies
                // on its pushed viewport. Adding myLoc_Copy for a view would shift its shapes
                // twice.
                MyPoint offset_pt = CalcLogical_LocOffset(indent, this, false);  // offset points based on  view (if Cell or other than View) to convert logical to physical points 
                if (!(this is MyView_Stk))  // Views push a viewport so don't need the shapes to be positioned 
                {
                    offset_pt = offset_pt + myLoc_Copy;
                }

                foreach (MyDrawnShape line in _myLineList)   // shapes are in logical coordinates
                {
                    // The rectangle is rebuilt for each shape but depends only on this node, so it
                    // is the same for every line in the list.
                    MyRectangle drawRect = new MyRectangle(0, 0, mySize_RO, GetRadius(), myRect.WhichCorners);
                    MyBase _this_ = line.myOwner;  // get the glyph/cell/whatever that contains this line
                    MyColor col = _this_.Get_FontColor(indent);
                    // The owner's font colour takes priority, and the line's own stroke colour is
                    // used only when the owner returns null.
                    if (col == null) { col = line.StrokeColor; }     // use the Line color: Black
                    if (APP.Debug_Paint_Verbose) { MyDebug.DPrint(sprintf("{0}have lines  color: {1}", Dynamics.NamedPtr_rect(indent, this), col.ToString())); }
                    // A colour with all four channels zero counts as unset here, so fully
                    // transparent black is drawn as opaque black.
                    if ((col.A == 0) && (col.R == 0) && (col.G == 0) && (col.B == 0)) { col = MyColors.Black; }  // if not set, use Black

                    MyDrawnShape outLine = line;  // setup to draw the line
                    if (line.myOwner is MyStack)  // fractions and other stacked things
                    {
                        MyStack owner = (MyStack)line.myOwner;
                        if ((owner as MyStack).isFraction || (owner as MyStack).isStacked)  // then the draw line is the divider between the numerator and denominator 
                        {
                            MyDebug.DoAssert(owner.Count == 2, "the vertical stack of a Fraction MUST have exactly 2 children: " + Dynamics.NamedPtr(owner));
                            int childHeightTop = (owner.ChildAt(0)).myHeight;
                            int childHeightBtm = (owner.ChildAt(1)).myHeight;
                            // Divider height as a percent of the two children's total height, so
                            // the bar sits where the top child ends. Example: top 30, bottom 10
                            // gives 3000 / 40 = 75. If both heights are 0, this divides by zero;
                            // the assert above only checks the child count, so a stack without
                            // exactly two children fails at ChildAt first.
                            int pctHeight = (childHeightTop * 100) / (childHeightTop + childHeightBtm);
                            // This writes into the shared shape in _myLineList, because outLine is
                            // the same reference as line. The stored start and end Y are
                            // overwritten on every paint.
                            outLine.PtPct_Start.Y = pctHeight;
                            outLine.PtPct_End.Y = pctHeight; // inline vertical line across fraction at this percent
                        }
                    }

                    if (outLine != null) { MyPhysicalView.Renderer_DrawLine(indent, g, drawRect, outLine, offset_pt, col, false); }
                }
            }
        }



        public void Draw_myCells_List(string indent, object g)
        {
            if (_myLineList != null)
            {
                if (APP.Debug_Paint_Verbose) { MyDebug.DPrint(sprintf("{0}have lines", Dynamics.NamedPtr_rect(indent, this))); }
                MyPoint offset_pt = CalcLogical_LocOffset(indent, this, false);  // offset points based on  view (if Cell or other than View) to convert logical to physical points 
                if (!(this is MyView_Stk))  // Views push a viewport so don't need the shapes to be positioned 
                {
                    offset_pt = offset_pt + myLoc_Copy;
                }

                MyRectangle drawRect = new MyRectangle(0, 0, mySize_RO, GetRadius(), myRect.WhichCorners);

                // Process the Drawing commands --  draw the lines
                MyLinkedList<DoLast> _draw_lastList = new MyLinkedList<DoLast>("");    // need some divider lines to be drawn last
                MyColor strokeColor = null;
                myDrawingCell?.myDrawMe(indent, g, ref strokeColor, _draw_lastList);   // handles debug info about paintings here
            }
        }

        public void myDrawMe_Cursor(string indent, object g, bool isHighlightLine)
        {

            if (isEditable)
            {
                // Cursor lines are built once, on the first call for an editable node. A
                // non-editable node draws no cursor unless its lines were already built.
                if (_cursorLines_Left == null) { InitCursorLines(indent); }  // this fcn 'memoizes'
            }

            if (_cursorLines_Left != null && _cursorLines_Right != null && _cursorLines_Box != null)   // Cursors are drawn on a unit cell
            {
                MyPoint offset_pt = CalcLogical_LocOffset(indent, this, APP.Debug_CursorBlink);  // offset points based on  view (if Cell or other than View) to convert logical to physical points 
                if (APP.Debug_CursorBlink) { MyDebug.DPrint(sprintf("{0}:  {1}     offset_pt: {2}", indent, Dynamics.NamedPtr_rect(this), offset_pt.ToString())); }

                MyRectangle myRect = this.myRect_RO;

                // The node highlighted by the keyboard shows only a plain left or right cursor and
                // returns early. It never takes the text-box skip or the Box form below.
                if (this == APP.CurrentKeyHighlighted)
                {
                    switch (WhichCursor)
                    {
                        case eCursorLoc.Right:
                            foreach (MyDrawnShape line in _cursorLines_Right)
                                MyPhysicalView.Renderer_DrawLine(indent, g, myRect, line, offset_pt, line.StrokeColor, APP.Debug_CursorBlink);
                            break;

                        case eCursorLoc.Left:
                            foreach (MyDrawnShape line in _cursorLines_Left)
                                MyPhysicalView.Renderer_DrawLine(indent, g, myRect, line, offset_pt, line.StrokeColor, APP.Debug_CursorBlink);
                            break;

                        default:
                            break;
                    }
                    return;
                }

                switch (WhichCursor)
                {
                    case eCursorLoc.Left:
                        // For a text-box cell, the last cursor shape is a rectangle and is left
                        // out, so only the vertical lines show.
                        bool isTbox = this.Get_myTextBox(false) != null;  // @#1@ - Register MyTextBox4 type of cell which used rectangle with cross lines vs. Cursor's vertical
                        int i = 0;
                        foreach (MyDrawnShape line in _cursorLines_Left)
                            if (!isTbox)
                                MyPhysicalView.Renderer_DrawLine(indent, g, myRect, line, offset_pt, line.StrokeColor, APP.Debug_CursorBlink);
                            else if (i++ != (_cursorLines_Right.Count - 1))   // must skip the last (rectangle)
                                MyPhysicalView.Renderer_DrawLine(indent, g, myRect, line, offset_pt, line.StrokeColor, APP.Debug_CursorBlink);
                        break;

                    case eCursorLoc.Right:
                        isTbox = this.Get_myTextBox(false) != null;  // @#1@ - Register MyTextBox4 type of cell which used rectangle with cross lines vs. Cursor's vertical
                        i = 0;
                        foreach (MyDrawnShape line in _cursorLines_Right)
                            if (!isTbox)
                                MyPhysicalView.Renderer_DrawLine(indent, g, myRect, line, offset_pt, line.StrokeColor, APP.Debug_CursorBlink);
                            else if (i++ != (_cursorLines_Right.Count - 1))   // must skip the last (rectangle)
                                MyPhysicalView.Renderer_DrawLine(indent, g, myRect, line, offset_pt, line.StrokeColor, APP.Debug_CursorBlink);
                        break;

                    case eCursorLoc.Box:
                        foreach (MyDrawnShape line in _cursorLines_Box)
                            MyPhysicalView.Renderer_DrawLine(indent, g, myRect, line, offset_pt, line.StrokeColor, APP.Debug_CursorBlink);
                        break;

                    default:
                        break;
                }
            }
        }

        #region  ==================== extensions EqE_Drawn  ====================

        private MyRectangle scaleForTargetHighlight(MyRectangle myRect_RO)
        {
            MyRectangle wRect = new MyRectangle(myRect_RO, null);
            // The rectangle moves up by half its height and grows to 1.5 times as tall. Example:
            // Y=100, H=40 gives Y=80, H=60.
            wRect.Y = wRect.Y - wRect.H / 2;              // 1/2 over
            wRect.Height = (int)(wRect.H * 1.5);
            return wRect;
        }

        #endregion  ==================== extensions EqE_Drawn  ====================

        static public bool isSomethingHighlighted(string indent, MyBase _this_, MyLinkedList<DoLast> draw_LastList)
        {
            bool ans = false;
            bool isRightHighlighted = APP.isHighlighted_ToolTip(indent, _this_, out bool isLeftHighlighted, out bool isBothHighlighted);

            if (isRightHighlighted)  // which RIGHT/LEFT or Both
            {
                // When only the right side is highlighted, nothing is queued. The tooltip case
                // still returns false.
                if (isBothHighlighted) { Add_draw_last(indent, draw_LastList, new DoLast(_this_, DoLast.eDoLast.eBorderAll, SysConst.Selected_RowBorder_Color)); }
            }
            else
            if (APP.isValid(APP.Selected_Row_List_forHighlight, 1) && APP.Selected_Row_List_forHighlight.Contains(_this_))
            {
                if (APP.Debug_Highlights)
                {
                    int zz = 0;
                    foreach (MyBase _mb_ in APP.Selected_Row_List_forHighlight)
                    {
                        MyDebug.DPrint(sprintf("{0} APP.Selected_Row_List[{1}]  {2}", indent, zz, _mb_.namedPtr));
                        zz++;
                    }
                }
                // draw a rectangle around just this one
                if (APP.Selected_Row_List_forHighlight.Count > 0)
                {
                    // Rows in a multi-row selection share one outline. The first row gets no
                    // bottom edge, the last row gets no top edge, and inner rows get only the side
                    // edges. A one-item list matches index 0, so that row also draws without a
                    // bottom edge.
                    if (APP.Selected_Row_List_forHighlight.IndexOf(_this_) == 0) { Add_draw_last(indent, draw_LastList, new DoLast(_this_, DoLast.eDoLast.eBorderAllNoBottom, SysConst.MultiRowBorder_Color)); }    // first ROW
                    else if (APP.Selected_Row_List_forHighlight.IndexOf(_this_) == (APP.Selected_Row_List_forHighlight.Count - 1)) { Add_draw_last(indent, draw_LastList, new DoLast(_this_, DoLast.eDoLast.eBorderAllNoTop, SysConst.MultiRowBorder_Color)); }    // last ROW
                    else
                    {
                        Add_draw_last(indent, draw_LastList, new DoLast(_this_, DoLast.eDoLast.eBorderLeft, SysConst.MultiRowBorder_Color));    // inner ROW rows get left and right lines only
                        Add_draw_last(indent, draw_LastList, new DoLast(_this_, DoLast.eDoLast.eBorderRight, SysConst.MultiRowBorder_Color));
                    }
                }
                else { Add_draw_last(indent, draw_LastList, new DoLast(_this_, DoLast.eDoLast.eBorderAll, SysConst.Selected_RowBorder_Color)); }  // currently never runs since APP.Selected_Row_List_forHighlight.Count=1 always
            }
            else
            {
                if (_this_ == APP.Selected_EqRowCmt) { Add_draw_last(indent, draw_LastList, new DoLast(_this_, DoLast.eDoLast.eBorderAll, SysConst.Selected_RowBorder_Color)); }
                else if ((_this_ is MyEqRow) && APP.Selected_Cell != null && !APP.Selected_Cell.isBalanceCell && (APP.Selected_Cell.Get_myEqRow(false) == _this_))
                {
                    if (APP.Selected_Cell.isLeftCell)
                    {
                        Add_draw_last(indent, draw_LastList, new DoLast(_this_, DoLast.eDoLast.eBorderAll, MyColors.LightGrey_2));  // Gray border around ROW
                        Add_draw_last(indent, draw_LastList, new DoLast(APP.Selected_Cell, DoLast.eDoLast.eBorderAll, SysConst.Selected_RowBorder_Color)); // Black border around selected cell
                    }
                    else if (APP.Selected_Cell.isRightCell)
                    {
                        // orect is filled in by inRowNote whatever its return value, and the
                        // border is drawn around the in-row note, not the whole cell.
                        inRowNote(indent, _this_, out MyRectangle orect);    // this is the In_Row_Rect in the Row: Check if mouse is within the (RIGHT) Note's rect        
                        if (APP.Debug_Highlights) { MyDebug.DPrint(sprintf("{0} Border is highlighted: rightCell {1}", Dynamics.NamedPtr_rect(indent, _this_), orect.ToString())); }
                        // Half of the cell's margin width is added because the border stroke
                        // straddles the edge by half its width.
                        orect.Width = orect.Width + APP.Selected_Cell.myMargins.W / 2;      // a little bigger please and since box draws 1/2  width over, that's why /2 here
                        Add_draw_last(indent, draw_LastList, new DoLast(APP.Selected_Cell, DoLast.eDoLast.eBorderRect, SysConst.Selected_RowBorder_Color, orect));  // Black border behind in-row note
                    }
                } else if (((_this_ is MyEqRow) && APP.Selected_EqRow == _this_) || ((_this_ is MyDrawing) && APP.Selected_Drawing == _this_) || ((_this_ is MyEqRowDrw) && APP.Selected_EqRowDrw == _this_))

                { Add_draw_last(indent, draw_LastList, new DoLast(_this_, DoLast.eDoLast.eBorderAll, SysConst.Selected_RowBorder_Color)); }
                // The method returns true for every path through this final branch, even when no
                // border was queued. The two earlier branches return false.
                ans = true;
            }

            return ans;
        }

        /// <summary>
        /// draws the magnifying glass and an X
        /// </summary>
        public static void Renderer_DrawTMA_icon(string indent, object g, int Width, int Height)
        {
            // These switches are all fixed to false, so only the plain icon path runs: the
            // background image, then a glass sized from Width.
            bool doMg = false;  // use magnified icon, instead of regular look - as seen in the Windows  SystemTray 
            bool doBrdr = false;
            bool doFld = false;
            bool do_rm_tma = false;
            bool doAlt = false;
            bool doGrn = false;
            int magWidth = 3150;   // old orig size of magnified png  2x4 window      9450:3150  fait fait fait
            int magHeight = 1800;  // old orig size of magnified png  4x4 icon     5400:1800  fait   fait   fait

            // Nothing is drawn on Mac or iOS, or while doOnce_waiting is set.
            if (APP.isMAC || APP.isIOS || doOnce_waiting)
            {
                MyDebug.DPrint(sprintf("{0} Don't draw Icon in Waiting page as mac/ios don't show up anyway. ", indent));
                return;
            }

            if (APP.Debug_Paint) { MyForms.DumpForm(indent, MyForms.Form_Waiting._this_); }
            if (APP.Debug_Paint) { MyDebug.DPrint(sprintf("{0} draw icon in window: {1}:{2}", indent, Width, Height)); }

            //  create a stack  -- fixed width, root size
            MyView_Stk stk_me = new MyView_Stk(indent, "icon_name", null, true, eStkDir.Horz_LeftRight, eHorzAlign.Center, eVertAlign.Center);
            stk_me.Set_fixed_Size(indent, new MySize(Width, Height));  // fit the forms icon

            System.Drawing.Image _TMA_image = MyForms.getImageFrom(indent, SysConst.kGlobalBackgroundImage);
            // A missing background image only raises an assert here, and is then passed on as
            // null.
            if (_TMA_image == null) { DebugStuff.MyDebug.DoAssert(_TMA_image != null, "must have image here"); }
            MySystemImage es_BckGrnd = new MySystemImage(indent, "icon_name", _TMA_image, null);
            es_BckGrnd.Set_fixed_Size(indent, new MySize(Width, Height));  // fit the forms icon

            // draw the TMA icon 
            if (!do_rm_tma) { MyPhysicalView.Renderer_DrawBitmap(indent, g, es_BckGrnd.theImage, new MyPoint(), null, es_BckGrnd); }

            // adjust size of little box and resulting magnifying glass
            int glassW;
            int lineW;
            // The glass is one fifth of the window width, and the stroke is one seventh of that.
            // Example: Width 700 gives glassW 140 and lineW 20.
            glassW = (int)(Width / (5));    // make a magnifying glass
            lineW = (int)(glassW / (7.0));  // linewidth
            if (doMg)
            {
                glassW = (int)(magHeight / (4.0)); // make the glass bigger!
                lineW = (int)(glassW / (7.0));    // linewidth
            }
            if (doBrdr)
            {
                glassW = (int)(glassW / 2.0);  // border a bit (?)
                lineW = (int)(lineW / 2.0);  // border a bit (?)
            }
            if (doAlt) { lineW = (int)(lineW * 1.25); }

            MyColor Col = MyColors.Black;  // rect and x
            MyRectangle magRect = new MyRectangle(0, 0, Width, Height);   // where is the little inner rect?
            if (doMg)
            { magRect = new MyRectangle(20, 20, magWidth, magHeight); }  // where is the little inner rect
            if (doBrdr)
            { magRect = new MyRectangle(5, 5, magWidth, magHeight); }  // where is the little inner rect

            // The glass square is centred in magRect. With Width 700 and Height 400 it starts at
            // (280, 130).
            int startXGlass = magRect.Center.X - ((int)(glassW / 2.0));  // upper-left corner of the 'glass rect'
            int startYGlass = magRect.Center.Y - ((int)(glassW / 2.0));
            if (doMg) { startXGlass = 100; startYGlass = 100; }  // center in *INNER* rect
            MyRectangle glassRect = new MyRectangle(startXGlass, startYGlass, glassW, glassW);  // draw in the little inner rect

            // draw a rect behind the magnifying glass
            if (doFld) { MyPhysicalView.Renderer_DrawRect(indent, g, new MyRectangle(glassRect.X - 100, glassRect.Y - 100, glassRect.W + 200, glassRect.H + 200), MyColors.White, null, eGradientDir.vert, es_BckGrnd, new MyPoint()); }

            // Draw a border for the icon
            // why can't I use right bottom?
            if (doMg && (!doBrdr) && (!doGrn)) // no magGlass showing
            {
                MyPhysicalView.Renderer_DrawLine(indent, g, MyColors.Black, 2, magRect.TopLeft, magRect.BottomLeft, false, true);
                MyPhysicalView.Renderer_DrawLine(indent, g, MyColors.Black, 2, magRect.BottomLeft, magRect.BottomRight, false, true);
                MyPhysicalView.Renderer_DrawLine(indent, g, MyColors.Black, 2, magRect.BottomRight, magRect.TopRight, false, true);
                MyPhysicalView.Renderer_DrawLine(indent, g, MyColors.Black, 2, magRect.TopRight, magRect.TopLeft, false, true);
            }

            // draw the magnifying glass
            int startX, startY, stopX, stopY;
            int LWidth = lineW;
            // The first pass draws 8 units wider. The second pass draws over it at the original
            // width in dark green, so the first-pass colour shows as an outline.
            lineW = lineW + 8;   // make the [+] wider

            // draw two times, to make the lines thicker
            for (int i = 0; i < 2; i++)
            {
                // make a 'magnifying glass'
                if (doGrn) { Col = new MyColor("DarkGreen_logo_1    ", 27, 123, 29, 255); }  // @Vista_Tray_Icons -- use two colors: logo_1.ico & logo_2.ico

                startX = glassRect.TopLeft.X;
                startY = glassRect.TopLeft.Y;
                stopX = glassRect.TopLeft.X;
                stopY = glassRect.BottomLeft.Y;
                MyPhysicalView.Renderer_DrawLine(indent, g, Col, lineW, new MyPoint(startX, startY), new MyPoint(stopX, stopY), false, true);

                startX = glassRect.TopRight.X;
                startY = glassRect.TopRight.Y;
                stopX = glassRect.TopRight.X;
                stopY = glassRect.BottomRight.Y;
                MyPhysicalView.Renderer_DrawLine(indent, g, Col, lineW, new MyPoint(startX, startY), new MyPoint(stopX, stopY), false, true);

                // The fixed offsets of 30 and 40 do not scale with glassW, so on small windows
                // these strokes go past the centre or past the glass edges.
                startX = glassRect.Center.X + 30;  // this draws outside the pixel, but OK
                startY = glassRect.RightCenter.Y;
                stopX = glassRect.RightCenter.X;
                stopY = glassRect.RightCenter.Y;
                MyPhysicalView.Renderer_DrawLine(indent, g, Col, lineW, new MyPoint(startX, startY), new MyPoint(stopX, stopY), false, false);

                startX = glassRect.TopLeft.X;
                startY = glassRect.TopLeft.Y;
                stopX = glassRect.Center.X;
                stopY = glassRect.Center.Y + 40; // this draws outside the pixel, but OK
                MyPhysicalView.Renderer_DrawLine(indent, g, Col, lineW, new MyPoint(startX, startY), new MyPoint(stopX, stopY), false, true);

                startX = glassRect.TopRight.X;
                startY = glassRect.TopRight.Y;
                stopX = glassRect.Center.X;
                stopY = glassRect.Center.Y + 40; // this draws outside the pixel, but OK
                MyPhysicalView.Renderer_DrawLine(indent, g, Col, lineW, new MyPoint(startX, startY), new MyPoint(stopX, stopY), false, true);

                startX = glassRect.TopLeft.X - glassW / 4;
                startY = glassRect.TopLeft.Y;
                stopX = glassRect.Center.X - glassW / 6;
                stopY = glassRect.TopLeft.Y;
                MyPhysicalView.Renderer_DrawLine(indent, g, Col, lineW, new MyPoint(startX, startY), new MyPoint(stopX, stopY), false, true);

                // With doGrn set, the green colour is already chosen, so one pass is enough.
                if (doGrn) { break; }  // exit after one loop
                Col = new MyColor("DarkGreen_logo_1    ", 27, 123, 29, 255);  // @Vista_Tray_Icons -- use two colors: logo_1.ico & logo_2.ico
                lineW = LWidth;
            }
        }
    }
}
