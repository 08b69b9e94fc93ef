/*
 * Computes container sizes from their children and sets each child's horizontal position.
 * ChildList_Expand_rcrs walks the child tree depth-first. It adds child sizes and margins along
 * the stacking direction, resizes the container while honouring any fixed size, and then aligns
 * children or columns. CalcChildSizes is a similar bottom-up pass: it stores the summed child
 * extent through setChildrenSize_w/_h and returns the width. Calc_Xs uses that width to offset the
 * children for horizontal alignment, then assigns each child's X and advances along the row in
 * left-to-right stacks. Stack views with drawOnTop set are skipped whenever a pass reaches them as
 * a child.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Design;
 

namespace FenvaTra {
    public abstract partial class MyBase: MyUniveralBase {


        //  ==========================================================================================================================================================
        //  ==========================================================================================================================================================
        //  ==========================================================================================================================================================
        #region MySizeCalcs
        //==========  These functions get the height and width of containers =============
        private Boolean ChildList_Expand_rcrs(string indent, Boolean top = true) {
            // The result is never set to true, so callers always get false; the real output is the
            // size change written into this object and its children.
            Boolean ret = false;
            bool _Af = APP.Debug_Allow_DebugCalcs;
            // Debug printing is on when either debug flag is set.
            _Af |= APP.Debug_FixedSizes;

            // Only the entry call (top == true) may size a drawOnTop stack view; nested calls
            // return before touching it or its subtree.
            if (!top && (this.myType.isMyView_Stk && (this as MyView_Stk).drawOnTop)) { return ret; }
            if (_Af) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1,-40}  {2}",indent, Dynamics.NamedPtr_rect(this), getDumpItStr("")));
            // Drawn shapes count as shapes unless their mode is eTextBox, so text boxes are still
            // sized from their children.
            bool isShape = (this is MyDrawnShape && ((this as MyDrawnShape).myShape != eDrawMode_Shape.eTextBox));
            // Nodes and non-text-box shapes keep their own size; only other objects with children
            // are resized here.
            if (this.HasChildren() && !(this is MyNode) && !isShape) {
                // Both accumulators start with the margin on both sides. For example, myMargins
                // 4x2 gives width 8 and height 4 before any child is added.
                int width = 2 * this.myMargins.Width;
                int height = 2 * this.myMargins.Height;
                // The inner margins stay 0 for the first child and are set at the end of each
                // pass, so spacing is added only between children.
                int inner_width = 0;
                int inner_height = 0;
                indent += "    "; 
                if (_Af) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1,-40}   height: {2}  AAAAAAAAAAAAAAAAAAAAAAAAA", indent, Dynamics.NamedPtr_rect(this), height));
                // Children are sized first, recursively, so their myWidth and myHeight are final
                // before this container adds them up.
                foreach (MyBase lb in this.ChildListToArray()) { 
                    if (lb.HasChildren()) {
                        lb.ChildList_Expand_rcrs(indent + "    ",false);
                    }
                    if (_Af) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1,-40}   height: {2}  BBBBBBBBBBBBBBBBBBBBBBBBB", indent, Dynamics.NamedPtr_rect(lb), height));
                    
                    // In a left-to-right row, widths add up and the height is the tallest child
                    // plus top and bottom margins. With margins 4x2, inner width 3, and children
                    // 10x5 and 20x8: width is 8+10 = 18, then 18+20+3 = 41, and height is max(4,
                    // 9, 12) = 12.
                    if (this.myOrientation == eStkDir.Horz_LeftRight) {
                        if (!ignoreMinSizeCalc_w) {
                            width += lb.myWidth + inner_width;  
                            // A scrollable page only sets the row height when nothing has set it
                            // yet, which means height is still 0 (a zero vertical margin and no
                            // earlier child).
                            if (! lb.isScrollablePage) {//  scpages har--    don't know width until bounded by navigator
                                height = Math.Max(height, lb.myHeight + 2 * this.myMargins.Height);     
                            } else {
                                if (height == 0) {
                                    height = lb.myHeight + 2 * this.myMargins.Height;
                                }
                            }
                            if (_Af) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1,-40}  lb: {2}     new width: {3}   width_inner: {4}  height: {5}   this.myMargins: {6}", indent, Dynamics.NamedPtr_rect(this),Dynamics.NamedPtr_rect(lb), width, inner_width, height, this.myMargins.ToString()));
                        }
                    } else {
                        if (_Af) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1,-40}   height: {2}  CCCCCCCCCCCCCCCCCCCCCCCCC", indent, Dynamics.NamedPtr_rect(lb), height));
                        // In vertical stacks, heights add up and the width is the widest child
                        // plus both side margins. MyDrawing and ignoreMinSizeCalc_h_forScContainer
                        // leave both accumulators at their margin-only values.
                        if (!ignoreMinSizeCalc_h_forScContainer  && !(this is MyDrawing)) {  
                            width = Math.Max(width, lb.myWidth + 2 * this.myMargins.Width);
                            height += lb.myHeight + inner_height;
                            if (_Af) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1,-40} lb: {2}  height_inner: {3}   new height: {4}     width: {5}", indent, Dynamics.NamedPtr_rect(this),Dynamics.NamedPtr_rect(lb), inner_height, height, width));
                        } else {
                            if (_Af) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1,-40} lb: {2}  ignoreMinSizeCalc_h", indent, Dynamics.NamedPtr_rect(this),Dynamics.NamedPtr_rect(lb)));
                        }
                    }
                    if (_Af) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1,-40}   height: {2}  DDDDDDDDDDDDDDDDDDDDDDDDD", indent, Dynamics.NamedPtr_rect(lb), height));

                    // Child heights plus margins should never produce a negative height.
                    DebugStuff.MyDebug.DoAssert((height >= 0), "can't have negative h here");


                    // From the second child onward, the container's inner margin is added between
                    // neighbours.
                    inner_width = myInnerMargins.Width;
                    inner_height = myInnerMargins.Height;
                } 
                if (_Af) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1,-40}   height: {2}  EEEEEEEEEEEEEEEEEEEEEEEEE", indent, Dynamics.NamedPtr_rect(this), height));
                // Width only ever grows here: a computed width no larger than myWidth leaves the
                // object unchanged.
                if (width > myWidth) {
                    if (this._fixed_Size != null) {
                        int loc_W = width;
                        // A fixed width or height above 1 overrides the computed value; 0 or 1
                        // means that dimension is not fixed. The children size is still recorded
                        // as the computed width.
                        if (this._fixed_Size.W > 1) { loc_W = this._fixed_Size.W; }
                        if (this._fixed_Size.H > 1) {
                            this.Set_mySize(indent, new MySize(loc_W, this._fixed_Size.H));
                        } else {
                            this.Set_mySize(indent, new MySize(loc_W, this.myHeight));
                        }
                    } else {
                        // Without a fixed size, the new width goes through setMySize_MinChk with
                        // the current height.
                        this.setMySize_MinChk(indent, new MySize(width, this.myHeight));
                    }
                    this.setChildrenSize_w(indent, width);

                    if (_Af) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1,-40} width: {2}", indent, Dynamics.NamedPtr_rect(this), width));
                    if (_Af) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1,-40} Set ChildrenSize: {2}", indent, Dynamics.NamedPtr_rect(this), width));
                }
                // Unlike width, height is reapplied whenever it differs, so it can shrink as well
                // as grow.
                if (height != this.myHeight) {
                    // A fixed height above 1 wins over the computed height for both the object and
                    // its recorded children height.
                    if (this._fixed_Size != null && this._fixed_Size.H > 1) {
                        this.Set_mySize(indent, new MySize(this.myWidth, this._fixed_Size.H));
                        this.setChildrenSize_h(indent, this._fixed_Size.H);
                    } else {
                        this.setMySize_MinChk(indent, new MySize(this.myWidth, height));
                        this.setChildrenSize_h(indent, height);
                    }
                }

                if (_Af) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1,-40}{2} new ------------------------------", indent, Dynamics.NamedPtr_rect(this), myOrientation));
                if (_Af) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1,-40} height: {2} ", indent, Dynamics.NamedPtr_rect(this), height));
                if (myOrientation == eStkDir.Horz_LeftRight) {
                    // A row aligns its children vertically; AlignChild_h reports a height, and the
                    // larger of it and the computed height is kept.
                    int aligned_children_h = this.AlignChild_h(indent, _Af);
                    height = Math.Max(aligned_children_h, height);
                    if (_Af) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1,-40} height: {2}  aligned_children_h: {3}", indent, Dynamics.NamedPtr_rect(this), height,aligned_children_h));
                } else {
                    // Column alignment is skipped for APP.UserSpace_VS.
                    if (this!=APP.UserSpace_VS) {
                        indent += "|    ";
                        AlignChild_w(indent, _Af);
                        if (this is MySection) {
                            (this as MySection).AlignColumns(indent,_Af);
                        }
                    
                        // A keyboard with non-zero alignColumns aligns by columns. The child count
                        // of the child at index 1 is passed, so the keyboard needs at least two
                        // children here.
                        if ((this is MyKeyboard) && (this as MyKeyboard).alignColumns != 0) {
                            if (_Af) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}AlignColumns  num_rows: {1}      for {2} ",indent,  this.Count, Dynamics.NamedPtr_rect(this)));
                            AlignColumns(indent, (this as MyKeyboard).alignColumns, this.ChildAt(1).Count , 1, _Af);
                            if (_Af) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}after AlignColumns  num_rows: {1}      for {2} ", indent, this.Count, Dynamics.NamedPtr_rect(this)));
                            if (_Af) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}after AlignColumns  num_rows: {1}      for {2}    this.myMargins.Width {3}", indent, this.Count, Dynamics.NamedPtr_rect(this.ChildFirst()),this.myMargins.Width));
                        
                        }
                        // Tables, and children of tables, align columns using this object's child
                        // count and its first child's child count.
                        if (this is MyTable || this._myParent is MyTable) {
                            AlignColumns(indent, Count, ChildFirst().Count, 0, _Af);
                        }
                    }
                }
            }
            return ret;
        }
        //==============================================================
        Boolean ChildList_Shrink(string indent) {
            // A non-null Get_myOp(false) blocks any shrink, and false is returned.
            if (this.Get_myOp(false) != null) return false;
            // Shrinking runs only when this object, or its parent, has a fixed size whose H is
            // non-zero. Note the test here is H != 0, not the H > 1 used when expanding.
            if (_fixed_Size != null && _fixed_Size.H != 0) {
                return ChildShrink_rcrs(indent);
            }
            if (hasParent && _myParent._fixed_Size != null && _myParent._fixed_Size.H != 0) {
                return ChildShrink_rcrs(indent);
            }
            return false;
        }
        //=========================================================================
        Boolean ChildShrink_rcrs(string indent, Boolean top = true) {
            // Returns true only when ShrinkChild_h_horz reports a change.
            Boolean ret = false;
            bool _Af = APP.Debug_Allow_DebugCalcs;

            // As in the expand pass, drawOnTop stack views are left alone unless they are the
            // entry object.
            if (!top && (this.myType.isMyView_Stk && (this as MyView_Stk).drawOnTop)) { return ret; }
            if (_Af) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1,-40}",indent, Dynamics.NamedPtr(this)));
            // Nodes, childless objects and APP.UserSpace_VS are never shrunk.
            if (this.HasChildren() && !(this is MyNode) && (this != APP.UserSpace_VS)) {
                // Only non-vertical orientations (neither top-down nor bottom-up) have their
                // children's heights shrunk.
                if (myOrientation != eStkDir.Vert_TopDown && myOrientation != eStkDir.Vert_BotUp) {
                    if (ShrinkChild_h_horz(indent + "-   ", _Af)) { ret = true; }
                }
            }
            if (_Af) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1,-40} returns: {2}", indent, Dynamics.NamedPtr(this),ret));
            return ret;
        }
        /// <summary>
        /// Computes this object's content extent bottom-up, stores it through setChildrenSize_w/_h,
        /// and returns the width. A skipped drawOnTop child returns 0, but parents read child.myW
        /// and child.myH rather than the returned value.
        /// </summary>
        int CalcChildSizes(string indent, Boolean top = true) {
            bool _Af = APP.Debug_Allow_DebugCalcs;

            if (!top && (this.myType.isMyView_Stk && (this as MyView_Stk).drawOnTop)) { return 0; }
            indent += "-    ";
            int ret_w = 0;
            int ret_h = 0;
            // A leaf reports its own myW and myH as its content size.
            if (!HasChildren()) {
                ret_w = myW;
                ret_h = myH;
                if (_Af) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1,-40} A. Setting ret_w: {2}        fixedMin: {3}", indent, Dynamics.NamedPtr_rect(this), ret_w, this._fixed_MinSize.ToString()));
            } else {
                int this_x_margin = myMargins.Width;
                // The safety margins start at 0 and become the inner margins after the first
                // child, so spacing falls only between children.
                int inner_safety_x_margin = 0;
                int this_y_margin = myMargins.Height;
                int inner_safety_y_margin = 0;
                if (_Af) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1,-40} Setting my_x_margin: {2}    {3}     ret_w: {4}    child count: {5}", indent, Dynamics.NamedPtr_rect(this), this_x_margin,Dynamics.NamedPtr(this), ret_w, this.Count));
                string next_indent_pass = indent;
                indent += "    ";
                MyBase[] list = ChildListToArray();
                if (APP.isValid(list)) {
                    foreach (MyBase child in list) {
                        if (_Af) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1,-40} call CalcMinSz_W_rcrs for {1}", indent, Dynamics.NamedPtr_rect(child)));
                        // Each child is processed first so its size is settled before it is
                        // summed.
                        child.CalcChildSizes(indent + "||||: ", false);
                        // Rows sum widths and take the tallest height. With margins 4x2, inner
                        // width 3, and children 10x5 and 20x8, ret_w is 10+3+20 = 33 and ret_h is
                        // 8, which become 41 and 12 after the margins are added.
                        if (myOrientation == eStkDir.Horz_LeftRight) {
                            ret_h = Math.Max(ret_h, child.myH);
                            ret_w += inner_safety_x_margin;
                            if (_Af) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1,-40}  C. Setting ret_w: {2}   my_x_inner_margin: {3}", indent, Dynamics.NamedPtr_rect(child), ret_w, inner_safety_x_margin));
                            ret_w += child.myW;
                            if (_Af) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1,-40}  D. Setting ret_w: {2}", indent, Dynamics.NamedPtr_rect(child), ret_w));
                            inner_safety_x_margin = myInnerMargins.Width;
                        } else {
                            // Vertical stacks take the widest child and sum heights with inner
                            // spacing between them.
                            ret_w = Math.Max(ret_w, child.myW);
                            ret_h += inner_safety_y_margin;
                            if (_Af) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1,-40}  C. Setting ret_w:h  {2}:{3}   my_x_inner_margin: {4}", indent, Dynamics.NamedPtr_rect(child), ret_w, ret_h, inner_safety_y_margin));
                            ret_h += child.myH;
                            if (_Af) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1,-40}  D. Setting ret_h: {2}", indent, Dynamics.NamedPtr_rect(child), ret_h));
                            inner_safety_y_margin = myInnerMargins.Height;
                            if (_Af) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1,-40}  E. Setting ret_h: {2}", indent, Dynamics.NamedPtr_rect(child), ret_h));
                        }
                    }
                }
                indent = next_indent_pass;
                if (_Af) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1,-40}  F. ret_w:h {2}:{3}  ", indent, Dynamics.NamedPtr_rect(this), ret_w, ret_h));
                // Outer margins are added on both sides after the children are summed.
                ret_w += this_x_margin * 2;
                ret_h += this_y_margin * 2;
                if (_Af) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1,-40}  type: {2}   {3}",indent, Dynamics.NamedPtr_rect(this), this.GetType(), this._myXmlElement));
                if (_Af) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1,-40}  F.1 Setting ret_w:h {2}:{3}  ", indent, Dynamics.NamedPtr_rect(this), ret_w, ret_h));
                // A zero total, which needs zero margins and zero-sized children, falls back to
                // the object's current width or height.
                if (ret_w == 0) {
                    ret_w = myWidth;
                }
                if (ret_h == 0) {
                    ret_h = myHeight;
                }
                if (_Af) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1,-40}  H.0 Setting ret_w:h {2}:{3}",indent, Dynamics.NamedPtr(this), ret_w, ret_h));
            }

            // The width is not recorded when ignoreMinSizeCalc_w is set, but the height always is.
            if (!ignoreMinSizeCalc_w) {
                this.setChildrenSize_w(indent, ret_w);
                if (_Af) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1,-40}  I. Set ChildrenSize_w: {2}", indent, Dynamics.NamedPtr_rect(this), ret_w));
            }
            this.setChildrenSize_h(indent, ret_h);
            if (_Af) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1,-40}  I. Set ChildrenSize_h: {2}", indent, Dynamics.NamedPtr_rect(this), ret_h));

            if (_Af) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1,-40}  return {2}", indent, Dynamics.NamedPtr(this),ret_w.ToString()));
            // A zero width can still reach here, for example from a leaf with myW 0; it is
            // reported but still returned.
            if (ret_w == 0) {
                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1,-40}  Can't be zero here B.", indent, Dynamics.NamedPtr(this)));
            }

            return ret_w;
       }
        //  ==============================================================
        public Boolean Calc_Xs(string indent, Boolean top = true) {
            // Returns false only for a nested drawOnTop stack view; every other call returns true
            // after positioning this object's direct children.
            bool _Af;
            if (!top) {
                if (this.myType.isMyView_Stk && (this as MyView_Stk).drawOnTop) {
                    return false;
                }
            } else { top = false; }
            _Af = APP.Debug_Allow_DebugCalcs;
            _Af = APP.___Debug_ShowLoc_x;
            int max_x = 0;
            if (HasChildren() ) {
                // Left-aligned containers use the stored ChildrenSize_W as is; other alignments
                // recompute it through CalcChildSizes first.
                int loc_total_width = ChildrenSize_W;

                if (myHorzAlign != eHorzAlign.Left) {
                    loc_total_width = CalcChildSizes(indent,top:true);
                }
                if (_Af) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1,-40} --------- Calc_Xs enter --------   ChildrenSize: {2}   Margins: {3}",
                indent, Dynamics.NamedPtr_rect(this), this.ChildrenSize_str, this.myMargins.ToString()));
                int __x = myMargins.Width;
                // x_adjust is the free space left by the children. It is negative when the
                // children are wider than the container.
                int x_adjust = myWidth - loc_total_width;
                if (_Af) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1,-40} --------- Calc_Xs --------   x_adjust: {2}    this.myWidth: {3}     child_width: {4}  ",
                indent, Dynamics.NamedPtr_rect(this), x_adjust, this.myWidth,loc_total_width));
                // For example, with myWidth 100, child width 41 and margin 4: Center starts at 4 +
                // 59/2 = 33 (integer division), Right starts at 4 + 59 = 63, and Left stays at 4.
                switch (this.myHorzAlign) {
                    case eHorzAlign.Center: __x += x_adjust / 2; break;  
                    case eHorzAlign.Right: __x += x_adjust; break;
                    case eHorzAlign.Left:  break;
                    default: DebugStuff.MyDebug.DoAssert(false, "uninitialized myHorzAlign: " + Dynamics.NamedPtr(this));break;
                }
                if (_Af) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1,-40}     {2}   starting_x: {3}  child_width: {4}   x_adjust: {5}", indent, Dynamics.NamedPtr_rect(this), this.myHorzAlign,__x,loc_total_width,x_adjust));
                int parent_loc_x = __x; //  x start position in parent's area
                // A negative start, such as Right with myWidth 30 and child width 41 (4 - 11 =
                // -7), is clamped to 0.
                if (parent_loc_x < 0) { parent_loc_x = 0; }

                string indent_next_push = indent;
                indent += "-   ";
                foreach (MyBase lb in this.ChildListToArray()) {
                    // Only children that are not docked right, not drawOnTop stack views, and not
                    // MyPageDiag or MyLogicalDiagBase get an X here; every other child drops
                    // through to the docking check below.
                    Boolean isDockedRight = lb.isDocked_Right;
                    if (!isDockedRight) {
                        if (!(lb is MyView_Stk) || !(lb as MyView_Stk).drawOnTop) {
                            if (!(lb is MyPageDiag || lb is MyLogicalDiagBase)) {
                                // ---------------------  set this MyObj's x position -------------------------
                                int sum_x = parent_loc_x + lb.shifted_X;
                                // With skipCalc_XY set, the child keeps its own X, but it still
                                // advances the running position in a row.
                                if (!lb.skipCalc_XY) {
                                    // A stretched multi-line text field with a parent starts at
                                    // its parent's margin width instead of the aligned position.
                                    if ((lb is MyMultiLineTF) && lb.isStretched_Width && lb.hasParent) {
                                        lb.myLoc_X = lb._myParent.myMargins.Width;
                                    } else {
                                        lb.myLoc_X = sum_x;
                                    }
                                    if (_Af) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1,-40} set myLoc X   __x: {2}  shifted: {3}       myMargins: {4}",
                                        indent, Dynamics.NamedPtr_rect(lb), parent_loc_x, lb.shifted_X, this.myMargins.ToString()));
                                    if (_Af) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1,-40}  this       ", indent, Dynamics.NamedPtr(this)));
                                    if (_Af) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1,-40} lb._myParent", indent, Dynamics.NamedPtr(lb._myParent)));
                                }

                                // In a row, each child shifts the running x by its width. Vertical
                                // stacks give every child the same starting x.
                                if (this.myOrientation == eStkDir.Horz_LeftRight) {
                                    // ---------------------  get this MyObj's current child size, advance x position by this amount -------------------------
                                    MySize o_size = lb.mySize_RO;

                                    // A zero-width child is reported and treated as 1 wide, so the
                                    // position still moves forward.
                                    if (o_size.Width == 0) {
                                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1,-40} Width is zero here", indent, Dynamics.NamedPtr_rect(lb)));
                                        o_size.SetWidth(1, indent, null);
                                    }
                                    parent_loc_x += o_size.Width;
                                    if (_Af) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1,-40} __x: {2}   o_size.Width: {3}", indent, Dynamics.NamedPtr(lb._myParent), parent_loc_x, o_size.Width));
                                    // Between children the parent's inner margin is added; after
                                    // the last child, its outer margin is added.
                                    if (lb != ChildLast()) {
                                        parent_loc_x += lb._myParent.myInnerMargins.Width;
                                    } else {
                                        parent_loc_x += lb._myParent.myMargins.Width;
                                    }
                                    if (_Af && lb._myParent.myMargins.Width != 0) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1,-40}add margins    new __x: {2} ", indent, Dynamics.NamedPtr_rect(lb), parent_loc_x));

                                    max_x = parent_loc_x;
                                    if (_Af) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1,-40}set max_x {2}  new __x: {3} ", indent, Dynamics.NamedPtr_rect(lb), max_x, parent_loc_x));
                                } else {
                                    // For vertical stacks max_x tracks the rightmost child edge
                                    // instead of the running position.
                                    max_x = Math.Max(lb.myLoc_Copy.X + lb.myWidth, max_x);
                                    if (_Af) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1,-40} B. set max_x {2}", indent, Dynamics.NamedPtr_rect(lb), max_x));

                                }
                                continue;
                            }
                        }
                    }
                    // Right-docked children are positioned by Do_IsDockedRight. The other excluded
                    // children are only logged and keep their current X.
                    if (lb.isDocked_Right) {
                        if (_Af) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1,-40} isDocked_Right, re-calc X", indent, Dynamics.NamedPtr_rect(lb)));
                        lb.Do_IsDockedRight(indent);
                    } else {
                        if (_Af) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1,-40} unknown ", indent, Dynamics.NamedPtr_rect(lb)));
                    }
                }
                indent = indent_next_push;
                // Asserts that the container has a non-zero height once its children are placed.
                DebugStuff.MyDebug.DoAssert(myHeight!=0,"must have valid width here");
            }
            return true;
        }
        #endregion
    }
}
