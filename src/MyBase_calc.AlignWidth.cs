/*
 * Places and sizes a layout element's children inside their parent. Right and bottom docking puts
 * each child against the parent's far edge or the next sibling. Left docking puts it against the
 * parent's near edge or the previous sibling. Matched, percentage and stretched sizing fill the
 * space that the parent's width, height and margins leave. Each pass reads locations that siblings
 * already hold in List_Im_On, so the order of passes and of children decides what each one sees.
 * The Calc methods each work on one level and add their clock time to a running total, stretching
 * recurses through the whole tree, and two helpers line up equation-row cells and even out child
 * widths.
 */
using System;
using DebugStuff;


using Microsoft.VisualBasic;
using System.Linq;
using System.Windows.Forms;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Double;
using System.Numerics;

namespace FenvaTra
{
    public abstract partial class MyBase : MyUniveralBase
    {
        /// <summary>
        /// Places this element against its parent's right and/or bottom edge, or against the next
        /// sibling when the parent stacks in that direction. Without a parent, or without right or
        /// bottom docking, nothing changes.
        /// </summary>
        private void Do_IsDockedRight(string indent)
        {
            bool debug_this = APP.Debug_Allow_DebugCalcs;

            if (hasParent && (isDocked_Right || isDocked_Bottom))
            {
                int par_w = _myParent.myWidth;
                int par_h = _myParent.myHeight;

                int par_margin_w = _myParent.myMargins.Width;
                int par_margin_h = _myParent.myMargins.Height;

                // idx locates this element among its siblings; idx + 1 is the sibling after it,
                // whose location must already be final for this result to be right.
                int idx = List_Im_On.IndexOf(this);

                if (debug_this)
                {
                    MyDebug.DPrint(Global.sprintf($"{indent}{this.NamedPtr_rect(), -40} {_myParent.NamedPtr_rect()}"));
                }


                if (isDocked_Right)
                {
                    // Without a usable next sibling, the limit is the parent's full width.
                    // Example: parent width 200, margin 5 and this width 50 give 200 - 50 - 5 =
                    // 145.
                    int x = par_w;
                    if (debug_this)
                    {
                        MyDebug.DPrint(Global.sprintf($"{indent}{this.NamedPtr_rect(), -40} isDocked_Right  x:  {x}         "));
                    }
                    // Only a left-to-right row puts the next sibling to the right; in a column the
                    // parent edge is the limit, and the last child always uses it.
                    if (_myParent.myOrientation == eStkDir.Horz_LeftRight && idx < List_Im_On.Count - 1)
                    {

                        MyBase sibling = List_Im_On.AtIndex(idx + 1);
                        // A MyView_Stk drawn on top sits outside the flow, so the parent edge
                        // stays the limit.
                        if (!(sibling.myType.isMyView_Stk && ((MyView_Stk)sibling).drawOnTop))
                        {
                            x = sibling.myLoc_X;
                            if (debug_this)
                            {
                                MyDebug.DPrint(Global.sprintf($"{indent}{sibling.NamedPtr_rect(), -40} isDocked_Right  use sibling x {x}"));
                            }

                        };
                    }
                    // Taking off the width turns the limit into a left edge, and the margin leaves
                    // a gap. Example: next sibling at x 120, width 50, margin 5 gives 65.
                    x -= myWidth;
                    x -= par_margin_w;
                    myLoc_X = x;
                    if (debug_this)
                    {
                        MyDebug.DPrint(Global.sprintf($"{indent}{this.NamedPtr_rect(), -40} isDocked_Right  Set location x: {x}         "));
                    }
                }

                if (isDocked_Bottom)
                {
                    // The vertical rule mirrors the horizontal one but follows the next sibling
                    // only when the parent is not a left-to-right row. Example: parent height 100,
                    // height 30, margin 4 gives 66.
                    int y = par_h;
                    if (_myParent.myOrientation != eStkDir.Horz_LeftRight && idx < List_Im_On.Count - 1)
                    {

                        MyBase sibling = List_Im_On.AtIndex(idx + 1);
                        if (!(sibling.myType.isMyView_Stk && ((MyView_Stk)sibling).drawOnTop))
                        {
                            y = List_Im_On.AtIndex(idx + 1).myLoc_Y;
                        };

                    }
                    y -= myHeight;
                    y -= par_margin_h;
                    if (debug_this)
                    {
                        MyDebug.DPrint(Global.sprintf($"{indent}{this.NamedPtr_rect(), -40} isDocked_Bottom  Set location y: {y}"));
                    }
                    myLoc_Y = y;
                }


                // When myLoc_Copy reports not valid, a negative coordinate, as from a child larger
                // than its space, is clamped to zero on both axes, even when only one axis was
                // docked.
                if (!myLoc_Copy.IsValid())
                {
                    if (myLoc_X < 0) { myLoc_X = 0; }
                    if (myLoc_Y < 0) { myLoc_Y = 0; }
                    if (debug_this)
                    {
                        MyDebug.DPrint(Global.sprintf($"{indent}{this.NamedPtr_rect(), -40} Round to zero from negative: "));
                    }
                }
            }
        }


        /// <summary>
        /// Places this element at the parent's left margin, or just past the previous sibling's
        /// right edge in a left-to-right row. It needs a parent and left docking.
        /// </summary>
        private void Do_IsDockedLeft(string indent)
        {
            bool debug_this = APP.Debug_Allow_DebugCalcs;

            if(hasParent && isDocked_Left)
            {
                int par_margin_w = _myParent.myMargins.Width;

                // Docked left means  this.myLoc.X = _myParent.myMargins.Width
                int idx = List_Im_On.IndexOf(this);
                if (debug_this)
                {
                    MyDebug.DPrint(Global.sprintf($"{indent}{this.NamedPtr_rect(), -40} {_myParent.NamedPtr_rect()}"));
                }
                // Zero is the parent's left edge; a column parent, the first child and a
                // drawn-on-top previous sibling all start from it.
                int x = 0;
                // The previous sibling is used only when the element is not first.
                // A drawn-on-top sibling is skipped the same way as in right docking.
                if (_myParent.myOrientation == eStkDir.Horz_LeftRight && idx > 0)
                {
                    MyBase sibling = List_Im_On.AtIndex(idx - 1);
                    if (!(sibling.myType.isMyView_Stk && ((MyView_Stk)sibling).drawOnTop))
                    {
                        // The previous sibling's right edge must already be final. Example: a
                        // right edge at 80 and a margin of 5 put this element at 85.
                        x = sibling.myTopRight.X;
                        if (debug_this)
                        {
                            MyDebug.DPrint(Global.sprintf($"{indent}{sibling.NamedPtr_rect(), -40} isDocked_Left  use sibling right {x}"));
                        }
                    };
                }


                // The margin is added in every case: it gaps the first child from the parent edge
                // and later children from their neighbour.
                x += par_margin_w;

                myLoc_X = x;
                if (debug_this)
                {
                    MyDebug.DPrint(Global.sprintf($"{indent}{this.NamedPtr_rect(), -40} isDocked_Left  Set location x: {x}"));
                }
                // Applies the same clamp to zero as right docking, under the same myLoc_Copy test.
                if (!myLoc_Copy.IsValid())
                {
                    if (myLoc_X < 0) { myLoc_X = 0; }
                    if (myLoc_Y < 0) { myLoc_Y = 0; }
                    if (debug_this)
                    {
                        MyDebug.DPrint(Global.sprintf($"{indent}{this.NamedPtr_rect(), -40} Round to zero from negative: "));
                    }
                }
            }
        }

        /// <summary>
        /// Docks the children of this level on the right and bottom. They go last to first, so
        /// each one can dock against the sibling after it.
        /// </summary>
        bool CalcDockedRight(string indent)
        {
            // The clock value taken here lets addCurTime add this pass's elapsed time into
            // timeFor_CalcDockedRight.
            long time = APP.getFreeRunClkCurrent();
            MyBase[] kids = ChildListToArray();
            if (APP.isValid(kids))
            {
                for (int i = kids.Length - 1; i >= 0; i--)
                    kids[i].Do_IsDockedRight(indent);
            }
            addCurTime(ref time, ref timeFor_CalcDockedRight);
            // Always returns false, whether or not any position moved.
            return false;
        }

        /// <summary>
        /// Docks the children of this level on the left, first to last, each one against the
        /// sibling before it.
        /// </summary>
        bool CalcDockedLeft(string indent)
        {
            // Timing works as in CalcDockedRight, with the total going into
            // timeFor_CalcDockedLeft.
            long time = APP.getFreeRunClkCurrent();
            MyBase[] kids = ChildListToArray();
            if (APP.isValid(kids))
            {
                foreach (MyBase kid in kids)
                    kid.Do_IsDockedLeft(indent);
            }
            addCurTime(ref time, ref timeFor_CalcDockedLeft);
            // Always returns false, whether or not any position moved.
            return false;
        }

        /// <summary>
        /// Docks again, on the right and bottom, every element below this one.
        /// </summary>
        void DoDockedRight_recurse(string indent, bool top = true)
        {
            // Without valid children the branch ends here, which stops the recursion at leaves.
            MyBase[] kids = ChildListToArray();
            if (!APP.isValid(kids))
                return;
            // Each child is docked before its own subtree, so the subtree is placed inside the
            // child's new location. Going last to first lets each child see the already-docked
            // sibling after it. indent grows by Indent per level and only shapes debug output.
            for (int i = kids.Length - 1; i >= 0; i--)
            {
                kids[i].Do_IsDockedRight(indent);
                kids[i].DoDockedRight_recurse(indent + Indent, false);
            }
        }

        /// <summary>
        /// Sizes the children of this level that take their size from this element: a matched
        /// width fills the inner width in a column, a matched height fills the inner height in a
        /// row, and a percentage width takes that share of the inner width. None is made smaller
        /// than its own children need.
        /// </summary>
        bool CalcMatchedSizes(string indent)
        {
            long time = APP.getFreeRunClkCurrent();
            bool changed = false;
            MyBase[] kids = ChildListToArray();
            // A MyNode parent is skipped, and MyNode children are skipped below, so nodes keep
            // their own sizes here.
            if (APP.isValid(kids) && !(this is MyNode))
            {
                // Margins come off both sides. Example: width 300 and margin 10 give 280.
                int inner_w = myWidth - 2 * myMargins.Width;
                int inner_h = myHeight - 2 * myMargins.Height;
                bool isRow = myOrientation == eStkDir.Horz_LeftRight;
                foreach (MyBase kid in kids)
                {
                    if (kid is MyNode || kid.doNotAlign)
                        continue;
                    int new_w = 0;
                    // A percentage wins over a matched width and applies in rows as well as
                    // columns. Example: inner width 280 at 25 percent gives 70, with integer
                    // division dropping any fraction. A zero or negative inner width yields no
                    // positive size, so the width is left alone.
                    if (kid.percentage_Width > 0)
                        new_w = inner_w * kid.percentage_Width / 100;
                    else if (kid.isMatchedSib_Width && !isRow)
                        new_w = inner_w;
                    if (new_w > 0)
                    {
                        new_w = Math.Max(new_w, kid.ChildrenSize_W);
                        // changed is set only when the size differs and Set_Width reports that it
                        // took the value.
                        if (new_w != kid.myWidth && kid.Set_Width(indent, new_w))
                            changed = true;
                    }
                    // Height matching needs a row parent and a positive inner height; children of
                    // a column keep their height here.
                    if (kid.isMatchedSib_Height && isRow && inner_h > 0)
                    {
                        int new_h = Math.Max(inner_h, kid.ChildrenSize_H);
                        if (new_h != kid.myHeight && kid.Set_Height(indent, new_h))
                            changed = true;
                    }
                }
            }
            addCurTime(ref time, ref timeFor_CalcMatchedSizes);
            return changed;
        }

        /// <summary>
        /// Starts at this element with top true, so this element is stretched even when it is a
        /// drawn-on-top stack.
        /// </summary>
        bool CalcStretchedSizes(string indent)
        {
            return DoStretched_recurse(indent);
        }

        /// <summary>
        /// Stretches this element's width and height into its parent's free space, then recurses
        /// into every child. The result turns true only when a child's call returns true; sizes set
        /// at this level do not change it.
        /// </summary>
        bool DoStretched_recurse(string indent, bool top = true)
        {
            bool didSomething = false;
            // A drawn-on-top stack below the starting element is left as it is, and so is its
            // whole subtree, because the return comes before the child loop.
            if (!top && this.myType.isMyView_Stk && ((MyView_Stk)this).drawOnTop )
            {
                MyDebug.DPrint(Global.sprintf($"{indent}{this.NamedPtr_rect(),-40}  Skip the calc on this"));
                return didSomething;
            }
            bool debug_this = APP.Debug_Allow_DebugCalcs;

            if (debug_this)
            {
                MyDebug.DPrint(Global.sprintf($"{indent}{this.NamedPtr_rect(), -40} {ChildrenSize_str}"));
            }

            if (hasParent)
            {
                int idx = List_Im_On.IndexOf(this);

                int par_w = _myParent.myWidth;

                int par_margin_w = _myParent.myMargins.Width;

                int newW = 0, newH = 0;

               

                if (isStretched_Width)
                {
                    if (debug_this)
                    {
                        MyDebug.DPrint(Global.sprintf($"{indent}{this.NamedPtr_rect(), -40}  isStretched_Right: par_w {par_w}"));
                    }

                    // In a row with a following sibling, the width reaches that sibling. In every
                    // other case it reaches the parent's inner right edge.
                    if (_myParent.myOrientation == eStkDir.Horz_LeftRight && idx + 1 < List_Im_On.Count)
                    {
                        // An element with a percentage width is not stretched in this case; its
                        // width is left to percentage sizing.
                        if (percentage_Width == 0)
                        {
                            MyBase sibling = List_Im_On.AtIndex(idx + 1);
                            if (!(sibling.myType.isMyView_Stk && ((MyView_Stk)sibling).drawOnTop))
                            {
                                if (debug_this)
                                {
                                    MyDebug.DPrint(Global.sprintf($"{indent}{this.NamedPtr_rect(), -40} sibling to right: {sibling.NamedPtr_rect()}"));
                                }

                                // The width is the gap between the two left edges in myLoc_Copy.
                                // Example: this at x 10, sibling at 110 and margin 5 give 100 - 10
                                // = 90.
                                newW = sibling.myLoc_Copy.X - this.myLoc_Copy.X;

                            }
                            if (newW > 0)
                            {
                                newW -= par_margin_w * 2;
                            }
                            // A drawn-on-top sibling leaves newW at 0, and a sibling at or left of
                            // this element gives zero or less; either way the current width is
                            // kept.
                            if (newW < 1)
                            {
                                newW = this.myWidth;
                            }

                            newW = Math.Max(newW, 1);

                            if (debug_this || newW == 0)
                            {
                                MyDebug.DPrint(Global.sprintf($"{indent}{this.NamedPtr_rect(), -40}  here B   w: {newW}"));
                            }
                            if (Set_Width_aspectChk(indent, newW))
                            {
                                if (debug_this)
                                {
                                    MyDebug.DPrint(Global.sprintf($"{indent}{this.NamedPtr_rect(), -40} isStretched_Right set width: w {newW}"));
                                }
                                
                            }
                        }
                    }
                    else
                    {
                        // Example: parent width 300, margin 10 and this at x 40 give 280 - 40 =
                        // 240. The floor of 1 keeps a width for an element past the inner edge.
                        newW = (par_w - (par_margin_w * 2)) - myLoc_X;
                        newW = Math.Max(newW, 1);

                        if (debug_this || newW == 0)
                        {
                            MyDebug.DPrint(Global.sprintf($"{indent}{this.NamedPtr_rect(), -40}  Set_Width_aspectChk  {newW}"));
                            MyDebug.DPrint(Global.sprintf($"{indent}{this.NamedPtr_rect(), -40}  par_w {par_w}  par_margin_w {par_margin_w} this.myLoc_Copy.X {myLoc_X}"));
                        }


                        if (Set_Width_aspectChk(indent, newW))
                        {
                            if (debug_this)
                            {
                                MyDebug.DPrint(Global.sprintf($"{indent}{this.NamedPtr_rect(), -40} isStretched_Right set width: w {newW}"));
                            }
                        }
                    }
                }
                else
                {
                    if (debug_this)
                    {
                        MyDebug.DPrint(Global.sprintf($"{indent}{this.NamedPtr_rect(),-40}  NOT isStretched_Right: par_w {par_w}       {ChildrenSize_str}"));
                    }
                }

                int par_margin_h = _myParent.myMargins.Height;
                int par_h2 = _myParent.myHeight;
                if (isStretched_Bottom)
                {
                    if (debug_this)
                    {
                        MyDebug.DPrint(Global.sprintf($"{indent}{this.NamedPtr_rect(), -40}  isStretched_Height: par_h {par_h2}"));
                    }
                    // In a column the height reaches the next sibling's top, or the parent's
                    // bottom for the last child.
                    if (_myParent.myOrientation != eStkDir.Horz_LeftRight)
                    {
                        if (debug_this)
                        {
                            MyDebug.DPrint(Global.sprintf($"{indent}{this.NamedPtr_rect(), -40} isStretched_Height    this._myParent.myOrientation != eStkDir.Horz_LeftRight"));
                        }
                        if (idx + 1 < List_Im_On.Count)
                        {
                            MyBase sibling = List_Im_On.AtIndex(idx + 1);
                            if (!(sibling.myType.isMyView_Stk && ((MyView_Stk)sibling).drawOnTop))
                            {
                                // A drawn-on-top sibling leaves newH at 0, and the max below then
                                // keeps the current height.
                                newH = sibling.myLoc_Copy.Y - this.myLoc_Copy.Y;
                            }
                        }
                        else
                        {
                            newH = _myParent.myHeight - this.myLoc_Copy.Y;
                        }



                        // Margins come off both sides, and the result never falls below the
                        // current height, so this stretch only grows. Example: sibling at y 150,
                        // this at y 30, margin 4 give 120 - 8 = 112, but a current height of 130
                        // stays.
                        newH = Math.Max((newH - (par_margin_h * 2)), myHeight);
                        if (Set_Height_aspectChk(indent, newH))
                        {
                            if (debug_this)
                            {
                                MyDebug.DPrint(Global.sprintf($"{indent}{this.NamedPtr_rect(), -40} isStretched_Bottom set height: {newH}"));
                            }
                            // Children are rematched only when Set_Height_aspectChk reports a
                            // change.
                            RematchChild_forVert(indent, debug_this);
                        }
                    }
                    else if (_myParent.myOrientation == eStkDir.Horz_LeftRight)
                    {
                        // In a row, the child takes the parent's full height, with no margin
                        // removed, and never shrinks.
                        newH = par_h2;
                        newH = Math.Max(newH, myHeight);
                        if (debug_this)
                        {
                            MyDebug.DPrint(Global.sprintf($"{indent}{this.NamedPtr_rect(), -40} isStretched_Bottom check if set height: {newH}     par_h: {par_h2}"));
                        }

                        if (Set_Height_aspectChk(indent, newH))
                        {
                            if (debug_this)
                            {
                                MyDebug.DPrint(Global.sprintf($"{indent}{this.NamedPtr_rect(), -40} isStretched_Top/Bottom set height: {newH}"));
                            }

                            // After a height change, a stack with a single child and a MyNode
                            // entity icon also get a new width that keeps their proportions.
                            if (this is MyStack)
                            {
                                if (debug_this)
                                {
                                    MyDebug.DPrint(Global.sprintf($"{indent}{this.NamedPtr_rect(), -40} here A"));
                                }
                                if((this as MyStack).isSingleChildStack(indent, out MyBase child))
                                {
                                    if (debug_this)
                                    {
                                        MyDebug.DPrint(Global.sprintf($"{indent}{this.NamedPtr_rect(), -40} here B  {child.NamedPtr_rect()}"));
                                    }
                                    if (child != null)
                                    {
                                        // Example: a 40 by 20 child gives a ratio of 2, so a new
                                        // height of 60 sets the width to 120; the cast drops any
                                        // fraction.
                                        float ratio = (float)child.myWidth / child.myHeight;
                                        int w = (int)(newH * ratio);
                                        Set_Width_aspectChk(indent, w);
                                        if (debug_this)
                                        {
                                            MyDebug.DPrint(Global.sprintf($"{indent}{this.NamedPtr_rect(), -40} here C  {child.NamedPtr_rect()}"));
                                        }
                                    }
                                }
                            }
                            else if( this is MyNode)
                            {
                                MyNode pyNode = (MyNode)this;
                                if (debug_this)
                                {
                                    MyDebug.DPrint(Global.sprintf($"{indent}{this.NamedPtr_rect(), -40} here D  {pyNode.NamedPtr_rect()}"));
                                }
                                if( pyNode.isEntityIcon())
                                {
                                    
                                    if (debug_this)
                                    {
                                        MyDebug.DPrint(Global.sprintf($"{indent}{this.NamedPtr_rect(), -40} here D  {pyNode.NamedPtr_rect()}"));
                                    }

                                    // The ratio comes from the icon's original size, not its
                                    // current size, which this pass may already have changed.
                                    float ratio =  (float)pyNode.myOriginalSize.Width / pyNode.myOriginalSize.Height;
                                    int w = (int)(newH * ratio);
                                    Set_Width_aspectChk(indent, w);
                                }
                            }

                        }
                    }
                }
            }

            // Children are stretched after this element, so they see its new size. This runs even
            // without a parent, which is how the starting element reaches its subtree.
            if (HasChildren())
            {
                MyForEach<MyBase> pFE = new MyForEach<MyBase>(ChildListToArray());
                while (pFE.inRange)
                {
                    MyBase child = pFE.current;
                    if (child.DoStretched_recurse(indent + "   ", false)) { didSomething = true; }

                    pFE.next();
                }
            }
            return didSomething;
        }

        /// <summary>
        /// Moves the first cell of each equation row in the child section to one shared X, the
        /// largest start among them, so those cells line up in a column.
        /// </summary>
        private void AlignEqLabel_Xs(string indent, bool debug_this)
        {
            if (debug_this)
            {
                MyDebug.DPrint(Global.sprintf($"{indent}{this.NamedPtr_rect(), -40} Align Cells AFTER EqLabels"));
            }

            int leftMost = 0;

            MySection child_mySection = GetChild_mySection();

            // Without a child section, nothing moves.
            if (child_mySection!= null)
            {
                MyForEach<MyBase> mySectionFE = new MyForEach<MyBase>(child_mySection.ChildListToArray());
                while (mySectionFE.inRange)
                {
                    MyBase section_pyBase = mySectionFE.current;

                    // Only MyEqRow, MyEqRowCmt and MyEqRowDrw count, through their left cell,
                    // comment or drawing. Example: starts at 20, 35 and 28 give 35.
                    if (section_pyBase is MyEqRow)
                    {
                        leftMost = Math.Max(leftMost, (section_pyBase as MyEqRow).LeftCell.myX);
                    }
                    if (section_pyBase is MyEqRowCmt)
                    {
                        leftMost = Math.Max(leftMost, (section_pyBase as MyEqRowCmt).Comment.myX);
                    }
                    if (section_pyBase is MyEqRowDrw)
                    {
                        leftMost = Math.Max(leftMost, (section_pyBase as MyEqRowDrw).Drawing.myX);
                    }


                    mySectionFE.next();
                }

                // A second pass is needed because the shared X is known only after every row has
                // been read.
                MyForEach<MyBase> myEqSectionChild = new MyForEach<MyBase>(child_mySection.ChildListToArray());
                while(myEqSectionChild.inRange)
                {
                    MyBase myEqRowChild = myEqSectionChild.current;

                    MyBase resize = null;

                    if (myEqRowChild is MyEqRow)
                    {
                        resize = (myEqRowChild as MyEqRow).LeftCell;
                    }
                    if (myEqRowChild is MyEqRowCmt)
                    {
                        resize = (myEqRowChild as MyEqRowCmt).Comment;
                    }
                    if (myEqRowChild is MyEqRowDrw)
                    {
                        resize = (myEqRowChild as MyEqRowDrw).Drawing;
                    }

                    // Other child kinds leave resize null and are skipped.
                    resize?.Set_X_MinChk(indent, leftMost);

                    myEqSectionChild.next();
                }
            }
        }

        /// <summary>
        /// Widens this element's children toward the widest child's width, capped at this element's
        /// myW, while each child keeps its height.
        /// </summary>
        private void AlignChild_w(string indent, bool debug_this)
        {
            if (debug_this)
            {
                MyDebug.DPrint(Global.sprintf($"{indent}{this.NamedPtr_rect(),-40} Align my children widths "));
            }

            int max_w = 0;

            MyForEach<MyBase> child_wFE = new MyForEach<MyBase>(ChildListToArray());
            while (child_wFE.inRange)
            {
                MyBase pyBase = child_wFE.current;

                // The widest width is taken over all children, including those marked doNotAlign,
                // which are then left at their own width.
                max_w = Math.Max(max_w, pyBase.myWidth);

                if (debug_this)
                {
                    MyDebug.DPrint(Global.sprintf($"{indent}max_w: {max_w}   for {pyBase.NamedPtr_rect()}"));

                }

                child_wFE.next();
            }

            MyForEach<MyBase> child_w2FE = new MyForEach<MyBase>(ChildListToArray());
            while (child_w2FE.inRange)
            {
                MyBase pyBase = child_w2FE.current;
                if ( !pyBase.doNotAlign && pyBase.myWidth != max_w)
                {
                    int h = pyBase.myHeight;
                    // Example: a widest child of 120 in an element whose myW is 110 makes the
                    // target 110.
                    max_w = Math.Min(this.myW, max_w);
                    pyBase.setMySize_MinChk(indent, new MySize(max_w, h));
                    // After resizing, the child's own children are rematched to its new width.
                    pyBase.RematchChild_forHorz(indent, debug_this);
                }

                child_w2FE.next();
            }
        }
    }

}
