/*
 * Turns MyBase elements into one-line debug text, prints trees of them, and wraps the layout calls
 * used to re-measure elements. get_indentAndName builds each line from an element's rectangle,
 * flags, margins, colors and scalers; getDumpItStr returns that line and DumpIt prints it through
 * DebugStuff.MyDebug. DumpAll, DumpNoteShapes, DumpChildren and DumpTopLayer walk child lists to
 * different depths and return at once in APP.PerformanceMode. DumpAll and DumpNoteShapes also use
 * dumpThisOne to decide which children are printed and descended into. The layout methods forward
 * to CalcSizeLayout or doCalcSizeLayout with fixed options, and DoCalc_Ys_Small_Recurse adds its
 * time to static accumulators that initPerformanceMetrics zeroes and DumpPerformanceMetrics
 * prints.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;

namespace FenvaTra
{
    // *----------------------------------------------------------------------------------------------
    public abstract partial class MyBase : MyUniveralBase
    {
        // *----------------------------------------------------------------------------------------------
        private static string get_indentAndName(string indent, MyBase lb, out bool textField)
        {
            // Builds the debug line that getDumpItStr returns. It collects a list of text pieces,
            // each empty when its feature is absent, and myFormatStrs joins them after the indent
            // and the element's named pointer.
            textField = false;
            // A null element gives a fixed marker instead of throwing, so a dump of a partly built
            // tree still prints.
            if (lb is null)
            {
                return "--null--";
            }

            string marginGapStr = "";
            if (lb.____myInnerMargins is object)
            {
                marginGapStr = "/" + lb.myInnerMargins.Width.ToString() + ":" + lb.myInnerMargins.Height.ToString() + "";
            }

            MyColor fontColor = null;
            MyColor backgroundColorStk = null;
            string lastToolTipStr = "";
            MyNode lbText = null;

            // The color shown starts as the background color and is replaced by the font color for
            // text nodes. That piece is dropped further down when the color is null or Clear.
            fontColor = lb._myBackgroundColor;
            if (lb is MyNode)
            {
                lbText = ((MyNode)lb);
                fontColor = lbText.fontColor;
            }
            else if (lb is MyView_Stk)
            {
                backgroundColorStk = ((MyView_Stk)lb)._myBackgroundColor;
            }

            // Only a nonzero key size multiple is shown, bracketed with spaces; for example, 2
            // gives " [2] ".
            string myKeySz_multipleStr = "";
            if (lb is MyKey && 0 != ((MyKey)lb).myKeySz_multiple)
            {
                myKeySz_multipleStr = " [" + ((MyKey)lb).myKeySz_multiple.ToString() + "] ";
            }

            string stk_noteShapeStr = "";
            // For a page, the text of every entry in its note shape list is joined with no
            // separator.
            if (lb is MyPage && APP.isValid(((MyPage)lb).NoteShape_List))
            {
                foreach (MyBase.NoteShape ns in ((MyPage)lb).NoteShape_List)
                    stk_noteShapeStr += ns.ToString();
            }

            // When the element has note shape corners, this bracketed attribute text replaces
            // whatever the page branch built above instead of adding to it.
            if (APP.isValid(lb.NoteShapeCornerList))
            {
                stk_noteShapeStr = "[" + lb.getAttr_noteShape(indent) + "]";
            }

            string borderTxt = "";
            string toolTipFunc = "";
            string tname = "";
            if (lb is MyStack)
            {
                // The border type is tested through a long cast, so a border is named only when
                // its value is nonzero.
                if (0L != (long)((MyStack)lb)._myBorderType)
                {
                    borderTxt = " Border: " + ((MyStack)lb)._myBorderType.ToString() + "   ";
                }

                if (((MyStack)lb).onToolTip_state_func is object)
                {
                    toolTipFunc = "[Has Color Callback]";
                }

                // Only the first tooltip is shown, and only when isValid accepts the array.
                object[] tooltips = ((MyStack)lb).myToolTips;
                if (APP.isValid(tooltips))
                {
                    tname = "[" + ((MyStack)lb).myToolTips[0] + "]";
                }
            }

            string colorTxt = "";
            if (fontColor != (MyColor)null && fontColor != MyColors.Clear)
            {
                colorTxt = " [" + fontColor.ToString() + "] ";
            }

            // The pieces appear in this fixed order. A piece that depends on a type test or a
            // debug flag becomes an empty string or a single space when it does not apply. Fixed
            // sizes appear only under APP.Debug_FixedSizes and font definitions only under
            // APP.Debug_ShowFontSize, and margins appear only when present and valid.
            string[] strs = new[] { lb.myRect.ToString() + " ", lb is MyDrawnShape ? ((MyDrawnShape)lb).getShapeGrid() + " " : "", lastToolTipStr, lb.isReadOnly ? "{RO}" : "", lb.Get_MyIsVisible() ? "" : "{Not Visible}", lb._myAttr.ToStringSmall(), lb.getAttr_noteShape("----NS----"), lb is MyStack ? ((MyStack)lb).isLeaveEditableSpace ? "[LES]" : "" : "", lb is MyStack ? ((MyStack)lb).isLeaveEmptyBox ? "[LEB]" : "" : "", lb is MyStack ? ((MyStack)lb).isLeave_1 ? "[L1]" : "" : "", borderTxt, toolTipFunc, tname, " " + stk_noteShapeStr + " ", APP.Debug_FixedSizes ? DumpItFixed(indent, lb) : "", colorTxt, lb.myMargins is object && lb.myMargins.isValid() ? " mrg: " + lb.myMargins.ToString() : " ", lb.myInnerMargins is object && lb.myInnerMargins.isValid() ? " imrg: " + lb.myInnerMargins.ToString() : " ", lb.percentage_Width != 0 ? "P:" + lb.percentage_Width.ToString() + " " : "", DumpItScaler(indent, lb), APP.Debug_ShowFontSize && lb is MyStack ? " " + ((MyStack)lb)._myStkFontDef?.ToString() : "", APP.Debug_ShowFontSize && lb is MyNode ? " " + ((MyNode)lb)._myFontDef?.ToString() : "", APP.Debug_ShowFontSize && lb is MyNode ? " " + (!APP.isNotEqual_1f(((MyNode)lb).GetAttr_FontScaler()) ? ((MyNode)lb).GetAttr_FontScaler().ToString() : "") : "", lb is MyNode ? " " + ((MyNode)lb).fontColor?.ToString() : "" };
            // The indent goes in front of the name from Dynamics.NamedPtr, and the pieces follow
            // in the layout that myFormatStrs gives them.
            return myFormatStrs(indent + Dynamics.NamedPtr(lb), strs);
        }

        public static string DumpItFixed(string indent, MyBase lb)
        {
            // Each valid size replaces retV instead of appending to it, so when several are set
            // only the last one checked shows: a fixed size wins over a max, and a max wins over a
            // min. The result always ends with a space, so it is " " when no size is valid.
            string retV = "";
            if (APP.isValid(lb._fixed_MinSize))
            {
                retV = " fmin: " + lb._fixed_MinSize.ToString();
            }

            if (APP.isValid(lb._fixed_MaxSize))
            {
                retV = " fmax: " + lb._fixed_MaxSize.ToString();
            }

            if (APP.isValid(lb.getfixed_Size()))
            {
                retV = " Fsz: " + lb.getfixed_Size().ToString();
            }

            return retV + " ";
        }

        public static string DumpItScaler(string indent, MyBase lb)
        {
            // Scaler text is built only when font size debugging is on, and only for nodes; any
            // other element gets an empty string.
            if (!APP.Debug_ShowFontSize)
            {
                return "";
            }

            string retV = "";
            if (lb is MyNode)
            {
                MyNode lbn = ((MyNode)lb);
                float tmpF;
                // The tags that follow sc.T are each added only when APP.isNotEqual_1f says their
                // scaler differs from 1, so a node at default scale adds only the sc.B entry.
                tmpF = lbn.getMyScaler();
                if (APP.isNotEqual_1f(tmpF))
                {
                    retV += " sc.T " + tmpF.ToString();
                }

                if (lbn._myFontDef is object)
                {
                    // sc.B is the node's font size divided by the bitmap font size, followed by
                    // both sizes. For example, a font size of 24 over a bitmap size of 12 prints
                    // "sc.B 2  fs: 24  bm_fs: 12". It is printed whenever a font definition
                    // exists, even when the ratio is 1.
                    retV += " sc.B " + ((float)lbn._myFontDef.fontSize / (float)SysConst.kDef_Bitmap_FontSize).ToString() + "  fs: " + (((float)lbn._myFontDef.fontSize).ToString() + "  bm_fs: " + ((float)SysConst.kDef_Bitmap_FontSize).ToString()).ToString();
                }

                if (APP.isNotEqual_1f(lbn._myAttr.scaler))
                {
                    retV += " sc.A " + lbn._myAttr.scaler;
                }

                if (APP.isNotEqual_1f(lbn._myZoomScaler))
                {
                    retV += " sc.Z " + lbn._myZoomScaler;
                }

                if (APP.isNotEqual_1f(lbn._mySubSupScaler))
                {
                    retV += " sc.S " + lbn._mySubSupScaler;
                }

                if (APP.isNotEqual_1f(lbn._myOverUnderScaler))
                {
                    retV += " sc.O " + lbn._myOverUnderScaler;
                }

                if (APP.isNotEqual_1f(lbn._myFunctionScaler))
                {
                    retV += " sc.Fc " + lbn._myFunctionScaler;
                }

                if (APP.isNotEqual_1f(lbn._myUnitsScaler))
                {
                    retV += " sc.U " + lbn._myUnitsScaler;
                }

                if (APP.isNotEqual_1f(lbn._myBUnitsScaler))
                {
                    retV += " sc.BU " + lbn._myBUnitsScaler;
                }

                if (APP.isNotEqual_1f(lbn._myFracScaler))
                {
                    retV += " sc.F " + lbn._myFracScaler;
                }

                if (APP.isNotEqual_1f(lbn._myAtomicScaler))
                {
                    retV += " sc.At " + lbn._myAtomicScaler;
                }
            }

            return retV;
        }

        public static string DumpItSpecial(MyBase lb)
        {
            // Builds a compact tag from the node's role flags, one code per set flag in a fixed
            // order. For example, a node flagged Sub and Frac gives {S.C.}. Non-nodes and nodes
            // with no flag set give an empty string.
            string retV = "";
            if (lb is MyNode)
            {
                MyNode lb_node = (MyNode)lb;
                // Both isNode_Units and isNode_Under append U., so that code alone does not tell
                // the two flags apart.
                if (lb_node.isNode_Units)
                {
                    retV += "U.";
                }

                if (lb_node.isNode_Base)
                {
                    retV += "B.";
                }

                if (lb_node.isNode_EUnits)
                {
                    retV += "E.";
                }

                if (lb_node.isNode_BUnits)
                {
                    retV += "BU.";
                }

                if (lb_node.isNode_Sub)
                {
                    retV += "S.";
                }

                if (lb_node.isNode_Super)
                {
                    retV += "P.";
                }

                if (lb_node.isNode_Over)
                {
                    retV += "O.";
                }

                if (lb_node.isNode_Under)
                {
                    retV += "U.";
                }

                if (lb_node.isNode_Function)
                {
                    retV += "F.";
                }

                if (lb_node.isNode_Temp)
                {
                    retV += "T.";
                }

                if (lb_node.isNode_Frac)
                {
                    retV += "C.";
                }

                if (lb_node.isNode_Atomic)
                {
                    retV += "A.";
                }

                // Braces are added only when isValid accepts the collected codes, so a node with
                // no flags adds nothing to a dump line.
                if (APP.isValid(retV))
                {
                    retV = "{" + retV + "}";
                }
            }

            return retV;
        }
        // *----------------------------------------------------------------------------------------------
        public void DumpIt(string indent)
        {
            // When note shape debugging is on, a page's note shapes print first, above the page's
            // own line.
            if (this is MyPage)
            {
                ((MyPage)this).DumpNoteShapes(indent, 0);
            }

            // This overload throws away the textField flag that comes back with the text.
            DebugStuff.MyDebug.DPrint(getDumpItStr(indent, out var textField));
        }

        public void DumpIt(string indent, out bool textField)
        {
            if (this is MyPage)
            {
                ((MyPage)this).DumpNoteShapes(indent, 0);
            }

            DebugStuff.MyDebug.DPrint(getDumpItStr(indent, out textField));
        }

        /// <summary>
        /// Extra text a class adds to its dump line; the subclasses add theirs to this one.
        /// </summary>
        public string DumpExtraStuff()
        {
            return "";
        }

        public string getDumpItStr(string indent = "")
        {
            // This overload is for callers that have no use for textField; it produces the same
            // text.
            return getDumpItStr(indent, out var textField);
        }

        public string getDumpItStr(string indent, out bool textField)
        {
            string retV = get_indentAndName(indent, this, out textField);

            return retV;
        }

        /// <summary>
        /// Decides whether the tree dumps print an element and descend into it. Nodes and grab or
        /// resize bars follow their own debug flags. Any other element is shown unless its named
        /// pointer starts with TxtFld_ and matches one of the listed drawing tool names.
        /// </summary>
        private bool dumpThisOne
        {
            get
            {
                // MyNode is tested first, so only Debug_Dump_Nodes governs a node, whatever its
                // name.
                if (this is MyNode)
                {
                    return APP.Debug_Dump_Nodes;
                }
                else if (this is MyGrabBar || this is MyResizeBar)
                {
                    return APP.Debug_Dump_GB_Rz_Bars;
                }
                else
                {
                    string s = namedPtr;
                    if (s.StartsWith("TxtFld_"))
                    {
                        // The two resize names are excluded wherever they appear in the name; the
                        // tool names are excluded only as prefixes.
                        if (s.Contains("TxtFld_resizeDrawing") || s.Contains("TxtFld_autoResizeDrawing") || s.StartsWith("TxtFld_@@Thick_") || s.StartsWith("TxtFld_@@Pencil") || s.StartsWith("TxtFld_@@Color_") || s.StartsWith("TxtFld_@@Erase") || s.StartsWith("TxtFld_@@Line") || s.StartsWith("TxtFld_@@shape_1") || s.StartsWith("TxtFld_@@shape_2") || s.StartsWith("TxtFld_@@Brush"))
                        {
                            return false;
                        }
                    }

                    return true;
                }
            }
        }

        /// <summary>
        /// Finds the first and last elements below this one in a depth-first walk that visits each
        /// stack's children in order.
        /// </summary>
        public void getFirstLast(string indent, out MyBase first, out MyBase last)
        {
            // Both start null. first is set once, by the earliest child reached, while every visit
            // overwrites last. For a stack A holding B, where B holds C, followed by D, first is B
            // and last is D. A non-stack or a childless stack leaves first null and last as this
            // element.
            first = null;
            last = null;
            getFirstLast_recur(indent, ref first, ref last);
        }

        private void getFirstLast_recur(string indent, ref MyBase first, ref MyBase last)
        {
            // Every visit moves last to the current element, so its final value is the element
            // visited last in the walk.
            last = this;
            if (this is MyStack)
            {
                MyForEach<MyBase> iter = new MyForEach<MyBase>(ChildListToArray(), false);
                while (iter.inRange)
                {
                    var b = iter.current;
                    // Only the very first child seen anywhere in the walk sets first; later calls
                    // find it already set.
                    if (first is null)
                    {
                        first = b;
                    }

                    b.getFirstLast_recur(indent, ref first, ref last);
                    iter.next();
                }
            }
        }

        public void DumpNoteShapes(string indent, int indent_cnt = 0, bool top = true)
        {
            // Note shape dumping does nothing in performance mode or when APP.Debug_NoteShapes is
            // off.
            if (APP.PerformanceMode)
            {
                return;
            }

            if (!APP.Debug_NoteShapes)
            {
                return;
            }

            // A page lists its own note shapes before anything else.
            if (this is MyPage)
            {
                foreach (MyBase.NoteShape ns in ((MyPage)this).NoteShape_List)
                {
                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} {1}", indent, ns.ToString()));
                }
            }

            // Only a top-level call prints the header with the child count and walks children, and
            // only a MyView_Stk_Page walks them; any other element prints the header and stops.
            if (top)
            {
                string dmp = getDumpItStr(indent);
                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} cnt {1} ====================== DumpNoteShapes ========================", dmp, Count));
                indent += "    ";
                if (this is MyView_Stk_Page)
                {
                    MyView_Stk_Page stkp = ((MyView_Stk_Page)this);

                    MyForEach<MyBase> iter = new MyForEach<MyBase>(stkp.ChildListToArray(), false);
                    while (iter.inRange)
                    {
                        var lb = iter.current;
                        // A child's line is printed only when the child carries note shape
                        // corners, but a drawn shape always gets its first cursor point printed.
                        if (APP.isValid(lb.NoteShapeCornerList))
                        {
                            lb.DumpIt(indent);
                        }

                        if (lb is MyDrawnShape)
                        {
                            DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} {1}", indent + "  ", ((MyDrawnShape)lb).cursorPts?.First()?.ToString()));
                        }

                        // Filtered-out children are not descended into. A compressed section's
                        // hidden rows are walked with a "Compressed: " prefix, and any child that
                        // has children is walked with four more spaces. Each of these calls is
                        // top-level, so each prints its own header.
                        if (lb.dumpThisOne)
                        {
                            if (lb is MySection && ((MySection)lb).isCompressed)
                            {
                                MyForEach<MyBase> iter2 = new MyForEach<MyBase>(((MySection)lb).compressedRows.ToArray(), false);
                                while (iter2.inRange)
                                {
                                    var lbComp = iter2.current;
                                    lbComp.DumpNoteShapes(indent + "Compressed: ");
                                    iter2.next();
                                }
                            }

                            if (lb.HasChildren())
                            {
                                lb.DumpNoteShapes(indent + "    ");
                            }
                        }

                        iter.next();
                    }
                }
            }
        }

        public void DumpChildren(string indent, int indent_cnt = 0, bool top = true, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            // Lists only the direct children, one line each, under a banner with the calling
            // member and line that the caller info attributes supply.
            if (APP.PerformanceMode)
            {
                return;
            }

            if (HasChildren())
            {
                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} ====================== DumpChildren ================ from: {1}({2}) ====================================", indent, memberName, sourceLineNumber));
                MyForEach<MyBase> iter = new MyForEach<MyBase>(ChildListToArray(), false);
                while (iter.inRange)
                {
                    var lb = iter.current;
                    lb.DumpIt(indent);

                    // Drawn shapes also list their cursor points, with the first one printed once
                    // more on its own line before the full list.
                    if (lb is MyDrawnShape)
                    {
                        {
                            DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} {1}", indent + "  ", ((MyDrawnShape)lb).cursorPts?.First()?.ToString()));
                            foreach (ShapeCursor sc in ((MyDrawnShape)lb).cursorPts)
                            {
                                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} {1}", indent + "  ", sc.ToString()));
                            }
                        }
                    }

                    iter.next();
                }
            }
        }

        public void DumpAll(string indent, int indent_cnt = 0, bool top = true, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            // Like the other tree dumps, this prints nothing in performance mode.
            if (APP.PerformanceMode)
            {
                return;
            }

            // The top-level block prints note shapes for pages, a banner naming the caller, and
            // this element's line with its child count. For a MyView_Stk_Page it also walks the
            // children with top-level recursion. indent then grows by four spaces for the child
            // loop below, which runs on every call, top-level or not.
            if (top)
            {
                if (this is MyPage)
                {
                    ((MyPage)this).DumpNoteShapes(indent, 0);
                }

                string propTxt = "";

                string dmp = getDumpItStr(indent);
                DebugStuff.MyDebug.DPrint_whereFrom(DebugStuff.Global.sprintf("{0} ====================== DumpAll ================ from: {1}({2}) ====================================", indent, memberName, sourceLineNumber));
                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} {1}  cnt {2} ====================== DumpAll ====================================================", dmp, propTxt, Count));
                indent += "    ";
                if (this is MyView_Stk_Page)
                {
                    MyView_Stk_Page stkp = ((MyView_Stk_Page)this);

                    MyForEach<MyBase> iter = new MyForEach<MyBase>(stkp.ChildListToArray(), false);
                    while (iter.inRange)
                    {
                        var lb = iter.current;
                        if (lb.dumpThisOne)
                        {
                            lb.DumpIt(indent);
                        }

                        if (lb is MyDrawnShape)
                        {
                            DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} {1}", indent + "  ", ((MyDrawnShape)lb).cursorPts?.First()?.ToString()));
                        }

                        if (lb.dumpThisOne)
                        {
                            if (lb is MySection && ((MySection)lb).isCompressed)
                            {
                                MyForEach<MyBase> iterComp = new MyForEach<MyBase>(((MySection)lb).compressedRows.ToArray(), false);
                                while (iterComp.inRange)
                                {
                                    var lbComp = iterComp.current;
                                    lbComp.DumpAll(indent + "Compressed: ", 0, true);
                                    iterComp.next();
                                }
                            }

                            if (lb.HasChildren())
                            {
                                lb.DumpAll(indent + "    ");
                            }
                        }

                        iter.next();
                    }
                }
            }

            // Walks this element's own children. Each child that passes the filter prints its line
            // and the lines of its drawn line list. Children with entries are walked one level
            // deeper with top set to false, so the nested calls skip the banner block.
            MyForEach<MyBase> iter2 = new MyForEach<MyBase>(ChildListToArray(), false);
            while (iter2.inRange)
            {
                bool textField = default;
                var lb = iter2.current;

                if (lb.dumpThisOne)
                {
                    lb.DumpIt(indent, out textField);
                }

                // The line list is dumped only when isValid accepts it with argument 1. Each entry
                // must be a MyDrawnShape, because the foreach casts it.
                if (APP.isValid(lb._myLineList, 1))
                {
                    var lines = lb._myLineList.ToArray();
                    foreach (MyDrawnShape ms1 in lines)
                        ms1.DumpIt(indent + "  ");
                }

                if (lb.dumpThisOne)
                {
                    if (APP.Debug_DumpAll || !textField)
                    {
                        if (lb.Count != 0)
                        {
                            // The prefix marks depth and kind: "|" on even depths and two spaces
                            // on odd ones, replaced by d for a drawing and by n for a my_row_note
                            // element, with the last matching test winning. A plain child at depth
                            // 0 therefore indents its subtree by "| ", and one at depth 1 by three
                            // spaces.
                            string prefixChars = "  ";
                            if (indent_cnt % 2 == 0)
                            {
                                prefixChars = "|";
                            }

                            if (lb is MyDrawing)
                            {
                                prefixChars = "d";
                            }

                            if (lb._myXmlElement == "my_row_note")
                            {
                                prefixChars = "n";
                            }

                            // indent_cnt + 1 carries the depth down, so the next level picks the
                            // other prefix.
                            lb.DumpAll(indent + prefixChars + " ", indent_cnt + 1, false);
                        }
                    }
                }

                iter2.next();
            }
        }

        public void DumpTopLayer(string indent, int indent_cnt = 0, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            // Prints this element's line, its ASCII_Math text and child count under a banner
            // naming the caller. Then, for a MyView_Stk_Page only, it prints one line per direct
            // child, without recursion.
            if (APP.PerformanceMode)
            {
                return;
            }

            string dmp = getDumpItStr(indent);
            DebugStuff.MyDebug.DPrint_whereFrom(DebugStuff.Global.sprintf("{0} {1}  cnt {2} ====================== DumpAll ================ from: {3}({4}) ====================================", dmp, ASCII_Math, Count, memberName, sourceFilePath, sourceLineNumber));
            indent += "    ";
            if (this is MyView_Stk_Page)
            {
                MyView_Stk_Page stkp = ((MyView_Stk_Page)this);

                var itemArray = stkp.ChildList().ToArray();
                // This walks the child linked list itself: init sets up the cursor and iterate
                // hands out each element through lb until it returns false. ChildList must be a
                // MyLinkedList, or the cast throws.
                MyForEach<MyBase>.init(out MyForEach<MyBase> iterx, (MyLinkedList<MyBase>)stkp.ChildList(), false);
                while (MyForEach<MyBase>.iterate(out MyBase lb, ref iterx))
                {
                    lb.DumpIt(indent);
                }
            }
        }

        /// <summary>
        /// Reads and writes the ___fileInfo field with no other effect.
        /// </summary>
        public TMA_Cloud.MyFileInfo fileInfo
        {
            get
            {
                return ___fileInfo;
            }
            set
            {
                ___fileInfo = value;
            }
        }
        // *----------------------------------------------------------------------------------------------
        public void resizeMe(string indent)
        {
            // Lays out the enclosing view stack with debugging off; when Get_myView_Stk finds
            // none, nothing happens.
            var top = this.Get_myView_Stk(false);
            if (top is object)
            {
                top.CalcSizeLayout(indent, eDebug.Turn_Off, false, false, false, false);
            }
        }

        public void DoCalc_Ys_Small_Recurse(string indent, bool top = true)
        {
            // Recomputes vertical positions for this element and then for its non-node
            // descendants, adding the time spent in each Calc_Ys to the static timeFor_Calc_Ys.
            bool lclDebug = false;
            long lb = APP.getFreeRunClkCurrent();
            long lb0 = lb;

            // A resize bar is skipped together with its whole subtree and adds no time.
            if (this is MyResizeBar)
            {
                return;
            }

            long le = APP.getFreeRunClkCurrent();

            if (lclDebug)
            {
                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}  here for: ", indent, namedPtr));
            }

            // Calc_Ys runs on this element before its children, so each parent is processed before
            // what it contains.
            Calc_Ys(indent, true);

            le = APP.getFreeRunClkCurrent();
            // The time since lb covers only this element's own step and is added to the static
            // total, so every level of the recursion adds its share. Call initPerformanceMetrics
            // before a pass to measure that pass alone.
            timeFor_Calc_Ys += le - lb;
            lb = le;

            string svIndent = indent;
            indent += "   ";

            // A section stops after its own Calc_Ys, so its children are not visited here.
            if (this is MySection)
            {
                return;
            }

            MyForEach<MyBase> iter = new MyForEach<MyBase>(ChildListToArray(), false);
            while (iter.inRange)
            {
                var lb1 = iter.current;
                // Nodes are not recursed into.
                if (!((object)lb1 is MyNode))
                {
                    lb1.DoCalc_Ys_Small_Recurse(indent + "|  ", false);
                }

                iter.next();
            }

            if (APP.PerformanceMetrics)
            {
                // Only the outermost call prints the elapsed time, counted from lb0 at its start.
                if (top)
                {
                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}time for      DoCalc_Recurse  Calc_Ys {1}", indent, MyClk.calcDeltaTime(ref lb0)));
                }
            }

            indent = svIndent;
        }

        private static void initPerformanceMetrics(string indent)
        {
            // Zeroes the static accumulators that layout steps add their timings to, so the totals
            // DumpPerformanceMetrics prints later cover only work done after this call.
            timeFor_CalcMatchedSizes = 0L;
            timeFor_ChildList_Expand = 0L;
            timeFor_CalcStretchedSizes = 0L;
            timeFor_CalcDockedRight = 0L;
            timeFor_CalcDockedLeft = 0L;
            timeFor_ChildList_Shrink = 0L;
            timeFor_Calc_Xs = 0L;
            timeFor_Calc_Ys = 0L;
            timeFor_ChildList_DoMultiLine = 0L;
        }

        private static void DumpPerformanceMetrics(string indent, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            if (APP.PerformanceMetrics)
            {
                // Prints each accumulated total through MyClk.myFormatedTime and passes the caller
                // info along so the log names who asked. Nothing prints unless
                // APP.PerformanceMetrics is set.
                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}time for              CalcMatchedSizes {1}", indent, MyClk.myFormatedTime(timeFor_CalcMatchedSizes)), debugPrint: false, memberName, sourceFilePath, sourceLineNumber);
                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}time for              ChildList_Expand {1}", indent, MyClk.myFormatedTime(timeFor_ChildList_Expand)), debugPrint: false, memberName, sourceFilePath, sourceLineNumber);
                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}time for            CalcStretchedSizes {1}", indent, MyClk.myFormatedTime(timeFor_CalcStretchedSizes)), debugPrint: false, memberName, sourceFilePath, sourceLineNumber);
                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}time for               CalcDockedRight {1}", indent, MyClk.myFormatedTime(timeFor_CalcDockedRight)), debugPrint: false, memberName, sourceFilePath, sourceLineNumber);
                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}time for                CalcDockedLeft {1}", indent, MyClk.myFormatedTime(timeFor_CalcDockedLeft)), debugPrint: false, memberName, sourceFilePath, sourceLineNumber);
                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}time for              ChildList_Shrink {1}", indent, MyClk.myFormatedTime(timeFor_ChildList_Shrink)), debugPrint: false, memberName, sourceFilePath, sourceLineNumber);
                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}time for                       Calc_Xs {1}", indent, MyClk.myFormatedTime(timeFor_Calc_Xs)), debugPrint: false, memberName, sourceFilePath, sourceLineNumber);
                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}time for                       Calc_Ys {1}", indent, MyClk.myFormatedTime(timeFor_Calc_Ys)), debugPrint: false, memberName, sourceFilePath, sourceLineNumber);
                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}time for         ChildList_DoMultiLine {1}", indent, MyClk.myFormatedTime(timeFor_ChildList_DoMultiLine)), debugPrint: false, memberName, sourceFilePath, sourceLineNumber);
            }
        }

        public bool Re_CalcSizeLayout(string indent, eDebug debug_action = eDebug.Turn_Off, bool skipResetMins = false, bool skipPrescaledValues = false, bool forceMins = false, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            // Re-lays out this element but puts every child's X position and this element's own
            // location back afterward. X values are saved by position in the child list and
            // written back in that order, so the list must keep its members and order through the
            // layout and ScaleMe; more children afterward than saved values would throw
            // IndexOutOfRangeException.
            var mlb = ChildList();

            List<int> locs = new List<int>();

            int iCnt = 0;
            foreach (MyBase lb in mlb)
            {
                locs.Add(lb.myX);
                iCnt += 1;
            }

            MyPoint tmpPt = myLoc_Copy;
            // skipResetMins is forced to false whatever the caller passed; minimum sizes are
            // calculated and X positions are not.
            skipResetMins = false;
            bool calcMins = true;
            bool calcXs = false;

            var ret_CalcResizeNeeds = CalcSizeLayout(indent, debug_action, skipResetMins, skipPrescaledValues, forceMins, calcMins, calcXs, memberName, sourceFilePath, sourceLineNumber);

            iCnt = 0;
            if (debug_action == eDebug.Turn_On)
            {
                DumpAll(indent + "before-re_calc: ");
            }

            // The cast to MyStack throws InvalidCastException unless this is a stack, so this
            // method works only on stacks. ScaleMe runs after layout, and the saved positions are
            // restored after scaling.
            DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1} (this as MyStack).scaledBy {2}", indent, namedPtr, ((MyStack)this).scaledBy));
            ScaleMe(indent);
            int[] loc2 = locs.ToArray();
            foreach (MyBase lb in mlb)
            {
                lb.myLoc_X = loc2[iCnt++];
            }

            // Putting back the location read before layout undoes any move made by layout or
            // scaling; the layout's own result is still returned.
            setMyLoc(indent, tmpPt);
            if (debug_action == eDebug.Turn_On)
            {
                DumpAll(indent + "after-re_calc: ");
            }

            return ret_CalcResizeNeeds;
        }

        public bool CalcSizeLayout_cell(string indent, eDebug debug_action = eDebug.Turn_Off)
        {
            // Lays out this element and, if its height changed, also lays out the enclosing view
            // stack. For example, a cell that grows from 20 to 35 triggers the outer pass, while
            // one that stays at 20 does not.
            int ref_H = myH;
            bool ret_CalcResizeNeeds = CalcSizeLayout(indent, debug_action);

            // A view stack is excluded, so it never starts a pass on an enclosing one here; when
            // Get_myView_Stk finds nothing, the null-conditional call skips it.
            if (!(this is MyView_Stk) && ref_H != myH)
            {
                Get_myView_Stk(false)?.CalcSizeLayout(indent, debug_action);
            }

            // A diagram page is marked as laid out once it has gone through this method.
            if (this is MyPageDiag && !((MyPageDiag)this).isCalculatedLayout)
            {
                ((MyPageDiag)this).isCalculatedLayout = true;
            }

            return ret_CalcResizeNeeds;
        }

        public bool CalcSizeLayout_NoThreadChk(string indent, eDebug debug_action = eDebug.Turn_Off, bool skipResets = false, [CallerMemberName] string m = "", [CallerFilePath] string s = "", [CallerLineNumber] int n = 0)
        {
            // The counter counts calls to this entry point. It runs layout without the thread
            // check; drawings lay out their shapes too (a PDF page's graphs are drawn from them).
            CalcSizeLayout_Counter += 1;
            // skipResets is passed as skipResetMins and the caller info is forwarded, so logs from
            // doCalcSizeLayout name the original caller.
            return doCalcSizeLayout(indent, debug_action, skipResetMins: skipResets, memberName: m, sourceFilePath: s, sourceLineNumber: n);
        }

        public bool CalcSizeLayout_skip_XYs(string indent, eDebug debug_action = eDebug.Turn_Off, [CallerMemberName] string m = "", [CallerFilePath] string s = "", [CallerLineNumber] int n = 0)
        {
            // Runs the normal layout with skip_xys set and forwards the caller info unchanged.
            return CalcSizeLayout(indent, debug_action, skip_xys: true, m: m, s: s, n: n);
        }
    }
    // *----------------------------------------------------------------------------------------------
}
