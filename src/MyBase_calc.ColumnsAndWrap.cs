/*
 * Lays out stacked and grid-like children and wraps or unwraps long multi-line rows. AlignColumns
 * finds the widest cell in each column across the stack rows and resizes the rows and cells to
 * those widths. If the container is too narrow it grows it, then pushes the new width down through
 * RematchChild_forHorz and FixRowWidthsForMaxRow. Wrapping starts at DoMultiline_Wrap, which finds
 * comment, note, help and multi-line rows and runs ChildList_DoMultiLine on them; when anything
 * wrapped, sizes, alignment, Y positions and vertical centering are recomputed. DoMultiLine_unwrap
 * folds a multi-line stack's later lines back into its first line.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlTypes;
using DebugStuff;
using System.Runtime.Remoting.Messaging;
using System.Security.Cryptography;
using System.Diagnostics.PerformanceData;
using static System.Net.Mime.MediaTypeNames;

namespace FenvaTra
{
    public abstract partial class MyBase
    {
        // One level of indent in the layout traces.
        const string Indent = "    ";

        private void FixRowWidthsForMaxRow(string indent, bool debug_this)
        {
            // Runs only for containers that stack their rows vertically and are not nodes
            // themselves.
            if (this.myOrientation != eStkDir.Horz_LeftRight && this.myType.isMyNode == false)
            {
                //  iterate thru rows, get maxWidth, then change width of all rows to maxWidth
                int rowMaxWidth = 0;
                var indent_beg = indent;
                indent += Indent;

                foreach (MyBase row in ChildListToArray())
                {
                    int wd = 0;
                    // A row's natural width is its two side margins plus every child's width, with
                    // one inner margin between each pair of neighbours. For example, margin 3,
                    // inner margin 2 and children of widths 10 and 20 give 6 + 10 + 2 + 20 = 38. A
                    // child that is not a MyStack counts as width 0.
                    if (row is MyStack stk0)
                    {
                        wd = stk0.myMargins.Width * 2;
                        var innerwd = 0;
                        var arr = stk0.ChildListToArray();
                        if (APP.isValid(arr))
                        {
                            foreach (var child in arr)
                            {
                                wd += innerwd + child.myWidth;
                                // The separator is added before each child after the first, so n
                                // children get n - 1 inner margins.
                                innerwd = stk0.myInnerMargins.Width;
                            }
                        }
                    }
                    if (rowMaxWidth < wd) rowMaxWidth = wd;
                }

                // The first row's width stands in for the current common row width; rows are
                // widened only when some row needs more than that.
                if (rowMaxWidth > ChildFirst().myWidth)
                {
                    foreach (var row in ChildListToArray())
                    {
                        // Nodes keep their own width; only container rows are stretched to the
                        // common maximum.
                        if (row is MyNode == false)
                        {
                            row.Set_Width(indent, rowMaxWidth);
                        }
                    }
                }
            }
        }


        public void RematchChild_forHorz(string indent, bool debug_this)
        {
            // Same vertical-stack, non-node guard as FixRowWidthsForMaxRow; horizontal stacks go
            // through RematchChild_forVert instead.
            if (this.myOrientation != eStkDir.Horz_LeftRight && this.myType.isMyNode == false)
            {
                // Each row should fill the inner width, e.g. width 100 with side margins 5 gives
                // rows of 90.
                int row_width = this.myWidth - 2 * this.myMargins.Width;
                var indent_beg = indent;
                indent = indent + Indent;

                foreach (MyBase mb in ChildListToArray())
                {
                    if (mb is MyNode == false)
                    {
                        if (mb.myWidth != row_width)
                        {
                            int old_ht = mb.myHeight;
                            // Only rows whose width differs are resized, and the recursion then
                            // re-fits that row's own children to its new width, so unchanged
                            // subtrees are not walked.
                            mb.Set_Width_aspectChk(indent, row_width);
                            mb.RematchChild_forHorz(indent + Indent, debug_this);
                        }
                    }
                }
                indent = indent_beg;
                // Once the rows are resized, right-docked children are placed again against the
                // new width.
                DoDockedRight_recurse(indent, true);
            }
        }

        
        void RematchChild_forVert(string indent, bool debug_this)
        {
            // Mirror of RematchChild_forHorz for left-to-right stacks: every eligible child is
            // stretched to the inner height rather than the inner width.
            if (this.myOrientation == eStkDir.Horz_LeftRight)
            {
                if (debug_this)
                    DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1,-40}   Resize:",
                        indent, NamedPtr_rect(this)));
                int col_height = this.myHeight - 2 * this.myMargins.Height;
                if (debug_this)
                    DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1,-40}   child_height  {2}",
                        indent, NamedPtr_rect(this), col_height));
                int old_height = this.ChildrenSize_H;
                int max_height = 0;

                foreach (MyBase mb in ChildListToArray())
                {
                    // Vertically centred children keep their own height so they can be centred
                    // later, and nodes and children already at the right height are skipped.
                    if (mb.myVertAlign != eVertAlign.Center && mb is MyNode == false && mb.myHeight != col_height)
                    {
                        mb.Set_Height_aspectChk(indent, col_height);
                        // Every resized child gets the same col_height, so max_height ends up
                        // either 0 (nothing resized) or col_height.
                        max_height = Math.Max(max_height, col_height);

                        mb.RematchChild_forVert(indent + Indent, debug_this);
                    }
                }
                // The stored children height is updated only when some child was resized and the
                // new height differs from the old one.
                if (max_height != 0 && max_height != old_height)
                {
                    this.setChildrenSize_h(indent, max_height);
                    if (debug_this)
                        DebugStuff.MyDebug.DPrint(Global.sprintf(
                            "{0}{1,-40} fixing child size H:  {2}", 
                            indent, NamedPtr_rect(this), max_height));
                }

                DoDockedRight_recurse(indent, true);
            }
        }
        /// <summary>
        /// num_rows caps how many rows are measured and resized, and num_cols caps how many cells
        /// per row are aligned. Rows with fewer cells than num_cols only touch the columns they
        /// have.
        /// </summary>
        private void AlignColumns(string indent, int num_rows, int num_cols, int first_row, bool debug_this)
        {
            if (debug_this)
                DebugStuff.MyDebug.DPrint(Global.sprintf(
                    "{0}{1,-40} Here A", indent, NamedPtr_rect(this)));

            var max_col_w = new int[num_cols];

            for (int i = 0; i < max_col_w.Length; i++)
                max_col_w[i] = 0;

            int INNER_M = myInnerMargins.Width;

            int n_rows = 0;

            if (debug_this)
                DebugStuff.MyDebug.DPrint(Global.sprintf(
                    "{0}{1,-40} Here B         max_col_w.Length: {2}", 
                    indent, NamedPtr_rect(this), max_col_w.Length));

            eStkDir svOrientation = eStkDir.invalid;
            eHorzAlign svHorzAlign = eHorzAlign.invalid;

            // First pass: record the widest cell in each column over the first num_rows children
            // that are MyStack. Here the row counter advances only for stacks.
            foreach (MyBase mb in ChildListToArray())
            {
                if (debug_this)
                    DebugStuff.MyDebug.DPrint(Global.sprintf(
                       "{0}{1,-40}       {2} ================ get the max column width for each column ============",
                       indent, NamedPtr_rect(this), NamedPtr_rect(mb)));
                if (mb is MyStack)
                {
                    if (n_rows++ < num_rows)
                    {
                        // The first measured row sets the expected horizontal alignment, and each
                        // later row is asserted to match it, because cells in rows with different
                        // alignment would not line up.
                        if (svOrientation == eStkDir.invalid)
                        {
                            svOrientation = mb.myOrientation;
                            svHorzAlign = mb.myHorzAlign;
                        }
                        else MyDebug.DoAssert((mb.myHorzAlign == svHorzAlign), "can only align horizontal stacke with the same alignement: " + Dynamics.NamedPtr(mb));

                        // Guards ChildAt against rows with fewer cells than columns and against
                        // rows with extra cells beyond num_cols.
                        int maxCol = Math.Min(max_col_w.Length, mb.Count);

                        // Get max widths for all columns
                        for (int i = 0; i < maxCol; i++)
                        {
                            var mbchild = mb.ChildAt(i);
                            max_col_w[i] = Math.Max(max_col_w[i], mbchild.myWidth);

                            if (debug_this)
                                DebugStuff.MyDebug.DPrint(Global.sprintf(
                                     "{0}lb.Count: {1}     i: {2}   for {3}      max_col_w[{4}] {5}",
                                     indent, mb.Count, i, NamedPtr_rect(mbchild), i, max_col_w[i]));
                        }
                    }
                }
            }

            // Minimum row width = both side margins + every column width + one inner margin
            // between neighbouring columns. For example, margin 4, inner margin 2 and columns 10,
            // 15, 7 give 8 + 10 + 2 + 15 + 2 + 7 = 44.
            int mx = 2 * myMargins.Width;
            int mxSep = 0;
            for (int i = 0; i < max_col_w.Length; i++)
            {
                mx += max_col_w[i] + mxSep;
                if (debug_this)
                    DebugStuff.MyDebug.DPrint(Global.sprintf(
                        "{0}{1,-40}  mx_1: {1}     for {2}",
                          indent, NamedPtr_rect(this), max_col_w[i]));

                mxSep = INNER_M;
            }

            if (debug_this)
                DebugStuff.MyDebug.DPrint(Global.sprintf(
                    "{0}{1,-40} {2}*inner_margin_w: {3}", indent, NamedPtr_rect(this),
                   (num_cols + 1), ((num_cols + 1) * INNER_M)));

            if (debug_this)
                DebugStuff.MyDebug.DPrint(Global.sprintf(
                    "{0}{1,-40}  row_width_min: {2}",
                    indent, NamedPtr_rect(this), mx));

            if (debug_this)
                DebugStuff.MyDebug.DPrint(Global.sprintf(
                    "{0}{1,-40}  set cell sizes {2}",
                      indent, NamedPtr_rect(this), mx));

            //  resize stretchy widths
            n_rows = 0;
            foreach (MyBase mb in ChildListToArray())
            {
                // Second pass: n_rows++ runs before the type test, so here the limit counts every
                // child in list order, not only stacks.
                if (n_rows++ < num_rows && mb is MyStack)
                {
                    if (debug_this)
                    for (int i = 0; i < max_col_w.Length; i++)
                        DebugStuff.MyDebug.DPrint(Global.sprintf(
                            "{0}{1,-40}  mx_1: {2}",
                              indent, NamedPtr_rect(mb), max_col_w[i]));

                    // Each row is sized to the container width without its side margins, and then
                    // each cell is sized to its column's maximum width, keeping its own height.
                    mb.setMySize_MinChk(indent, new MySize(mx - 2 * myMargins.Width,
                       mb.myHeight));

                    int maxCol = Math.Min(max_col_w.Length, mb.Count);
                    for (int i = 0; i < maxCol; i++)
                    {
                        MyBase mbcol = mb.ChildAt(i);
                        mbcol.setMySize_MinChk(
                            indent, new MySize(max_col_w[i], mbcol.myHeight));
                    }
                }
            }

            // ...and then, set our own width
            if (this.myWidth < mx)
            {
                this.setMySize_MinChk(indent, new MySize(mx, myHeight));
                this.RematchChild_forHorz(indent, debug_this);
            }

            // A final pass widens all rows to the widest row, which catches rows that came out
            // wider than the column total.
            FixRowWidthsForMaxRow(indent, debug_this);
        }

        void DoMultiline_UnwrapSection(string indent, MyMultiLineStk multiStk)
        {
            //  now, remove all the extra rows
            DoMultiLine_unwrap(indent, multiStk);
        }
        /// <summary>
        /// Walks a stack tree and word-wraps only the row kinds listed below. It returns true if
        /// any of them changed, so the caller knows a relayout is needed.
        /// </summary>
        static bool DoMultiline_Wrap(string indent, MyStack stk)
        {
            bool debug_this = APP.Debug_WordWrap;
            bool changed = false;
            // ChildListToArray gives null for a stack with no children yet (a form control's
            // view while it is built).
            if (stk != null && stk.HasChildren())
            {
                foreach (MyBase mb in stk.ChildListToArray())
                {
                    if (mb is MyStack)
                    {
                        // These rows are wrapped as a whole and not descended into; other stacks
                        // with children are searched recursively.
                        if (mb is MyEqRowCmt || mb is MyRowNote || mb is MyHelpRow || mb is MyMultiLineStk)
                        {
                            if (debug_this) MyDebug.DPrint_whereFrom(Global.sprintf(
                                "{0}{1}  Do the word wrap", indent, NamedPtr(mb)));

                            bool rowChanged = mb.ChildList_DoMultiLine(indent);
                            changed |= rowChanged;
                            if (rowChanged)
                            {
                                // A wrapped row changes height, so the grandparent (the parent of
                                // stk) recomputes Y positions and vertical centring right away,
                                // before later siblings are examined.
                                stk._myParent.DoCalc_Ys_Small_Recurse(indent, true);

                                stk._myParent.CenterChild_v_recur(indent,
                                    debug_this: APP.Debug_Allow_DebugCalcs);
                            }

                        }
                        else if (mb.HasChildren())
                            changed |= DoMultiline_Wrap(indent + Indent, mb as MyStack);
                        else if (debug_this)
                        {
                            MyDebug.DPrint(Global.sprintf("{0}{1} skip the wordWrap",
                                indent, NamedPtr(mb)));
                        }
                    }
                }
            }


            return changed;
        }

        /// <summary>
        /// Undoes a wrap: every child of each later line moves into the first line, in list order,
        /// and the emptied lines are removed. Every child must be a MyMultiLineTF, or the casts
        /// throw InvalidCastException.
        /// </summary>
        static void DoMultiLine_unwrap(string indent, MyMultiLineStk multiStk)
        {
            bool debug_this = APP.Debug_Allow_DebugCalcs;
            if (debug_this) MyDebug.DPrint(Global.sprintf("{0}{1}{2} ",
                 indent, "DoMultiLine_unwrap: ", multiStk.getDumpItStr()));

            // With zero or one line there is nothing to merge.
            if (multiStk.Count <= 1) return;
            MyMultiLineTF lbFirst = (MyMultiLineTF)multiStk.ChildFirst();

            foreach (MyBase mb in multiStk.ChildListToArray())
            {
                MyMultiLineTF lb = (MyMultiLineTF)mb;

                if (debug_this) MyDebug.DPrint(Global.sprintf("{0}mlt: {1} ",
                    indent, lb.namedPtr));

                //  2. remove the line breaks
                if (lb != lbFirst)
                {
                    if (debug_this) MyDebug.DPrint(Global.sprintf("{0}mlt: {1} ",
                        indent, lb.namedPtr));
                    foreach (var subMmlchild in lb.ChildListToArray())
                    {
                        if (debug_this) MyDebug.DPrint(Global.sprintf(
                            "{0}mb: {1}   _myXmlElement: {2}     Count: {3}",
                            indent, subMmlchild.namedPtr, subMmlchild._myXmlElement, subMmlchild.Count));
                        // Wrapper elements are not moved; they stay with the line that is removed
                        // below.
                        if (subMmlchild._myXmlElement != "mrow_wrapper" &&
                            subMmlchild._myXmlElement != "my_multiline")
                        {
                            // The child is detached from its current line before it is appended to
                            // the first line, so it never has two parents.
                            subMmlchild.RemoveMe(indent);
                            lbFirst.myAddChild(indent, subMmlchild);

                        }
                    }
                    lb.RemoveMe(indent);
                }
            }

        }
        /// <summary>
        /// Word-wraps this row and, if anything wrapped, rebuilds its layout in the order size,
        /// minimum heights, horizontal alignment, Y positions, vertical centring. Returns whether a
        /// wrap happened.
        /// </summary>
        bool ChildList_DoMultiLine(string indent)
        {
            var svIndent = indent;
            // nestCnt tags the trace indent with the nesting depth of wrap calls and is
            // decremented again before returning.
            nestCnt++;
            indent = indent + "ML__" + nestCnt + "__:";

            bool debug_this = false;

            //  1. wordwrap long expressions
            if (debug_this) MyDebug.DPrint(Global.sprintf("{0}call this.DoMultiLine_rcrs: {1} ",
                indent, this.getDumpItStr()));


            bool ck17_changed = DoMultiLine_rcrs(indent, true);

            if (ck17_changed)
            {
                CalcSizeLayout(indent, eDebug.Turn_Off, true, false, false, false, false);
                if (debug_this)
                    MyDebug.DPrint(Global.sprintf("{0}{1}    call this.CalcMinSz_H_bottomUp: ",
                              indent, NamedPtr_rect(this)));
                CalcMinSz_H_bottomUp(indent, debug_this);
                if (debug_this)
                    MyDebug.DPrint(Global.sprintf("{0}{1}    call this.Calc_Ys: ",
                              indent, NamedPtr_rect(this)));

                // Note rows re-align the linked equation row, and comment rows re-align their
                // comment. This happens before Calc_Ys because Y positions depend on the realigned
                // sizes.
                if (this is MyRowNote)
                    (this as MyRowNote).Get_myEqRow(false)?.AlignChild_h(indent, debug_this);
                if (this is MyEqRowCmt)
                    (((MyBase)this as MyEqRowCmt).Comment).AlignChild_w(indent, debug_this);

                Calc_Ys(indent, true);
                CenterChild_v_recur(indent, debug_this);

            }

            nestCnt--;
            indent = svIndent;
            return ck17_changed;
        }


        /// <summary>
        /// Recursively asks each MyMultiLineStk in the subtree, including this one, to wrap itself.
        /// A stack that wraps is laid out again at once. The result is true if this stack, a direct
        /// multi-line child, or any deeper descendant wrapped.
        /// </summary>
        bool DoMultiLine_rcrs(string indent, bool top = true)
        {
            bool ck17_changed = false;
            bool change_bool_set = false;
            // Below the top call, views drawn on top are skipped together with their whole
            // subtree, and they report no change.
            if (!top && myType.isMyView_Stk && ((MyView_Stk)this).drawOnTop)
            {
                MyDebug.DPrint(Global.sprintf("{0}{1,-40}  Skip the calc on this",
                    indent, NamedPtr_rect(this)));
                return ck17_changed;
            }

            var nodeChildren = HasChildren();
            bool ck_debug_this = false;

            // Nodes are leaves for wrapping and are never descended into.
            if (nodeChildren && !(this is MyNode))
            {
                if (ck_debug_this)
                {
                    DebugStuff.MyDebug.DPrint(Global.sprintf(
                        "{0}{1,-40}      Count: {2}",
                        indent, NamedPtr_rect(this), Count));
                }


                if (this is MyMultiLineStk)
                {
                    if (ck_debug_this)
                    {
                        DebugStuff.MyDebug.DPrint(Global.sprintf(
                            "{0}{1,-40}  call handleWordWrap",
                            indent, NamedPtr_rect(this)));
                    }
                    if ((this as MyMultiLineStk).handleWordWrap(indent))
                    {
                        bool imhere = true;
                        CalcSizeLayout(indent, eDebug.Turn_Off, imhere, false, false, false, false);
                        if (ck_debug_this)
                        {
                            MyDebug.DPrint(Global.sprintf(
                                "{0}{1}     setting changed = true",
                                indent, NamedPtr_rect(this)));
                        }
                        change_bool_set = true;
                    }
                }

                foreach (var child in ChildListToArray())
                {
                    if (ck_debug_this)
                        DebugStuff.MyDebug.DPrint(Global.sprintf(
                            "{0}{1,-40}",
                            indent, NamedPtr_rect(child)));

                    // A multi-line child handles its own wrap and is not recursed into. Other
                    // children with children are searched one indent deeper.
                    if (child is MyMultiLineStk)
                    {
                        if (ck_debug_this)
                        {
                            DebugStuff.MyDebug.DPrint(Global.sprintf(
                                "{0}{1,-40}  call handleWordWrap",
                                indent, NamedPtr_rect(child)));
                        }

                        if ((child as MyMultiLineStk).handleWordWrap(indent))
                        {
                            bool imhere = true;
                            child.CalcSizeLayout(indent, eDebug.Turn_Off, imhere, false, false, false, false);
                            if (ck_debug_this)
                            {
                                MyDebug.DPrint(Global.sprintf(
                                    "{0}{1}     setting changed = true",
                                    indent, NamedPtr_rect(this)));
                            }
                            change_bool_set = true;
                        }
                    }
                    else if (child.HasChildren())
                    {
                        bool sub_bool = child.DoMultiLine_rcrs(indent: indent + Indent, top: false);
                        if (sub_bool)
                        {
                            if (ck_debug_this)
                            {
                                DebugStuff.MyDebug.DPrint(Global.sprintf(
                                    "{0}{1,-40}     setting changed = true",
                                    indent, NamedPtr_rect(child)));
                            }
                            ck17_changed = true;
                        }
                    }
                }
            }

            if (ck_debug_this)
            {
                DebugStuff.MyDebug.DPrint(Global.sprintf(
                    "{0}{1,-40}     return changed: {2}",
                    indent, NamedPtr_rect(this), ck17_changed));
            }
            // Changes found in descendants and direct wraps at this level are kept in separate
            // flags and combined here.
            return ck17_changed | change_bool_set;
        }

        /// <summary>
        /// Delegates to ChildList_Expand_rcrs, passing true as its second argument.
        /// </summary>
        private bool ExpandForMargins_rcrs(string indent)
        {
            return ChildList_Expand_rcrs(indent, true);
        }
    }
}
