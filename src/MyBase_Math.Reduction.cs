using System.Linq;
using DebugStuff;

namespace FenvaTra
{
    public abstract partial class MyBase : MyUniveralBase
    {
        #region -------- Reduction

        #region -------- Reduce by consoliation

        /// <summary>
        /// Walks this element's direct children by index and tidies each according to its element
        /// name, then descends into it. Rules: an empty pair of parentheses is removed; a row or
        /// cell loses a trailing, or when nothing came before, a leading, child entity that is not
        /// allowed there; a fraction whose denominator is one or empty is reduced. saw_node records
        /// whether a number, identifier or operator has already been passed at this level, or was
        /// passed in by the caller. Returns true if anything changed here or below.
        /// </summary>
        private bool Math_DoReduction_recur(string indent, bool saw_node = false)
        {
            bool debug_this = true;
            debug_this = false;
            bool done_something = false;
            MyBase[] ary = this.ChildListToArray();

            if (APP.isValid(ary))
            {
                // Declared outside the loop and never cleared, so after any change at this level
                // the remaining siblings are still checked but none of them is descended into.
                bool skip_recurr = false;
                for (int i = 0; i < ary.Length; i++)
                {
                    MyBase mb = ary[i];
                    if (debug_this) { MyDebug.DPrint($"{indent}ary[ {i} ]  checking: count: {mb.Count}  {mb._myXmlElement}   {mb.namedPtr}", debug_this); }
                    switch (mb._myXmlElement)
                    {
                        // Numbers and identifiers only mark that a real node has been seen, which
                        // later blocks leading-entity removal in sibling rows.
                        case "mn":
                        case "mi":
                            saw_node = true;
                            break;
                        case "mo":
                            // The bounds check keeps ary[i + 1] in range; an operator in the last
                            // position is counted as a seen node.
                            if (i < ary.Length - 1)
                            {
                                if (ary[i].isLeftBrace && ary[i + 1].isRightBrace)
                                {
                                    if (debug_this) { MyDebug.DPrint($"{indent}ary[ {i} ]  remove empty parens ()   {ary[i].namedPtr}    {ary[i + 1].namedPtr}", debug_this); }
                                    // Example: children "(", ")", x. At i = 0 both braces are
                                    // removed, i becomes 1, and the loop increment moves on to x
                                    // at 2, so the removed right brace is never visited.
                                    ary[i + 1].RemoveMe(indent);
                                    ary[i].RemoveMe_LEB_Chk(indent);
                                    i++;
                                    done_something = true;
                                    skip_recurr = true;
                                }
                                else
                                {
                                    saw_node = true;
                                }
                            }
                            else
                            {
                                saw_node = true;
                            }
                            break;

                        case "my_cell":
                        case "matrix_cell":
                        case "mrow":
                            {
                                bool do_rm_tail = false;
                                bool do_rm_head = false;
                                // Both removal tests below also need mb.Count > 1, so a single
                                // child is never stripped, and a row is never emptied by this
                                // step.
                                if (mb.Count > 0)
                                {
                                    MyBase last_child = mb.ChildAt(mb.Count - 1);
                                    if (last_child is MyNode)
                                    {
                                        // The entity is tested when one is set; otherwise the
                                        // node's character is tested.
                                        if ((last_child as MyNode).myEntity != null)
                                        {
                                            if (mb.Count > 1 && entityNotAllowedTrailing((last_child as MyNode).myEntity))
                                            {
                                                if (debug_this) { MyDebug.DPrint($"{indent}entityNotAllowedTrailing: {last_child.namedPtr}", debug_this); }
                                                do_rm_tail = true;
                                            }
                                        }
                                        else
                                        {
                                            if (mb.Count > 1 && entityNotAllowedTrailing((last_child as MyNode).myUChar))
                                            {
                                                if (debug_this) { MyDebug.DPrint($"{indent}entityNotAllowedTrailing: {last_child.namedPtr}", debug_this); }
                                                do_rm_tail = true;
                                            }
                                        }
                                    }

                                    MyBase first_child = mb.ChildAt(0);
                                    if (first_child is MyNode)
                                    {
                                        if ((first_child as MyNode).myEntity != null)
                                        {
                                            if (mb.Count > 1 && entityNotAllowedLeading((first_child as MyNode).myEntity))
                                            {
                                                if (debug_this) { MyDebug.DPrint($"{indent}entityNotAllowedLeading: {first_child.namedPtr}", debug_this); }
                                                do_rm_head = true;
                                            }
                                        }
                                        else
                                        {
                                            if (mb.Count > 1 && entityNotAllowedLeading((first_child as MyNode).myUChar))
                                            {
                                                if (debug_this) { MyDebug.DPrint($"{indent}entityNotAllowedLeading: {first_child.namedPtr}", debug_this); }
                                                do_rm_head = true;
                                            }
                                        }
                                    }

                                    if (do_rm_tail)
                                    {
                                        last_child.RemoveMe_LEB_Chk(indent);
                                        done_something = true;
                                        skip_recurr = true;
                                    }

                                    // A leading child is dropped only when no number, identifier
                                    // or operator came before it in the walk. The break leaves the
                                    // switch, and recursion is already skipped for this child.
                                    if (saw_node == false && do_rm_head)
                                    {
                                        first_child.RemoveMe_LEB_Chk(indent);
                                        done_something = true;
                                        skip_recurr = true;
                                        break;
                                    }
                                }
                            }
                            break;

                        case "mfrac":
                            {
                                MyFrac mf = mb as MyFrac;
                                if (debug_this) { mf._numer.DumpAll($"{indent}{mf._numer.namedPtr}: "); }
                                if (debug_this) { mf._denom.DumpAll($"{indent}{mf._denom.namedPtr}: "); }
                                // Three tests decide the case: numerator equal to one, denominator
                                // equal to one, and denominator empty.
                                bool n1 = mf.isNumer_One(indent);
                                bool d1 = mf.isDenom_One(indent);
                                bool dE = mf.isDenom_Empty(indent);
                                // 1/1 or 1 over an empty denominator contributes nothing, so the
                                // whole fraction is removed.
                                if (n1 && (d1 || dE))
                                {
                                    // remove Q = (1/1)
                                    if (debug_this) { MyDebug.DPrint($"{indent}{mb.namedPtr} fraction: both are '1', remove whole fraction", debug_this); }
                                    mf.RemoveMe_LEB_Chk(indent);
                                    skip_recurr = true;
                                    done_something = true;
                                }
                                else if (d1 || dE)
                                {
                                    if (debug_this) { MyDebug.DPrint($"{indent}{mf._numer.namedPtr} fraction: denom is '1', remove denom, leave numer", debug_this); }
                                    // The parent is read before the fraction is removed, and the
                                    // index that RemoveMe returns is where the numerator's
                                    // children go. Example: parent [a, frac(x y / 1), b] with the
                                    // fraction at 1 becomes [a, x, y, b]: x goes in at 1 and y at
                                    // 2.
                                    MyBase parent = mf._myParent;
                                    int pIndex = mf.RemoveMe(indent);
                                    skip_recurr = true;
                                    done_something = true;
                                    foreach (MyBase p in mf._numer.ChildListToArray())
                                    {
                                        p.RemoveMe(indent);
                                        parent.myAddChild(indent, p, true, pIndex++);
                                    }
                                }
                            }
                            break;
                    }

                    if (!skip_recurr)
                    {
                        // The child gets the current saw_node by value, so anything the child sees
                        // does not flow back to this level.
                        if (mb.Math_DoReduction_recur(indent + "    ", saw_node))
                        {
                            done_something = true;
                        }
                    }
                }
            }
            return done_something;
        }
        #endregion -------- Reduce by consoliation
        #endregion -------- Reduction

        /// <summary>
        /// Flattens the fenced token list into one token list. It first drops a dangling token at
        /// the end, then collapses adjacent plus/minus pairs, and reports whether either pass said
        /// it changed something. Optional dumps of the list follow each pass when debugging.
        /// </summary>
        public static bool doMath_Cleanup(string indent, MyLinkedList<FencedToks> fList, bool leaveParenedTerms = false, bool debug_this = false)
        {
            if (debug_this)
            {
                MyDebug.DPrint($"{indent} ================== Enter ==============================");
            }
            bool done_something = true;
            MyLinkedList<MyToken> list = FencedToks.castListToMyToks(indent, fList);

            done_something = false;
            bool removedTrailing = Math_RemoveTrailing(indent, list, debug_this);
            if (removedTrailing)
            {
                done_something = true;
                if (debug_this) { DumpList_Tokens(indent, list); }
            }

            bool didRemovePlMn = Math_RemovePlMnPairs(indent, list, debug_this);
            if (didRemovePlMn)
            {
                done_something = true;
                if (debug_this) { DumpList_Tokens(indent, list); }
            }

            return done_something;
        }

        /// <summary>
        /// Collapses adjacent sign pairs in one pass over the token snapshot. "+ -" and "+ +" drop
        /// the first token, while "- -" and "- +" drop the second, so a minus before it is always
        /// kept. Example: a + - b becomes a - b.
        /// </summary>
        public static bool Math_RemovePlMnPairs(string indent, MyLinkedList<MyToken> list, bool debug_this)
        {
            bool done_something = false;
            if (debug_this)
            {
                MyDebug.DPrint($"{indent} ================== Math_RemovePlMnPairs =================================================================");
            }
            MyToken prev = null;
            foreach (MyToken t in list.ToArray())
            {
                if (debug_this)
                {
                    MyDebug.DPrint($"{indent} {t.ToString()}");
                }
                if (prev != null)
                {
                    if (prev.isOp_Plus && t.isOp_Minus || prev.isOp_Plus && t.isOp_Plus)
                    {
                        prev.RemoveMe(indent, true);
                        done_something = true;
                    }

                    else if (prev.isOp_Minus && t.isOp_Minus || prev.isOp_Minus && t.isOp_Plus)
                    {
                        t.RemoveMe(indent, true);
                        done_something = true;
                    }
                }

                // prev moves to t even when t was just removed, so the next comparison is made
                // against the removed token.
                prev = t;
            }
            return done_something;
        }

        /// <summary>
        /// Drops every token flagged as an implied one unless it is marked for distribution. The
        /// input must already be flattened, which the assertion checks for each token.
        /// </summary>
        public static bool Math_RemoveImpliedOnes(string indent, MyLinkedList<MyToken> list, bool debug_this)
        {
            bool done_something = false;
            if (debug_this)
            {
                MyDebug.DPrint($"{indent} ================== Math_RemoveImpliedOnes =================================================================");
            }
            foreach (MyToken t in list.ToArray())
            {
                MyDebug.DoAssert(!(t is FencedToks), $"only process full token list here");
                if (t.isImpliedOne && !t.isMarkedForDistribution)
                {
                    t.RemoveMe(indent, true);
                    done_something = true;
                }
            }
            return done_something;
        }

        /// <summary>
        /// Despite the name, nothing is removed. If the first entry is a fenced group, it is
        /// flagged as carrying an implied plus.
        /// </summary>
        public static bool Math_RemoveLeadingPlus(string indent, MyLinkedList<FencedToks> list, bool debug_this)
        {
            bool done_something = false;
            MyToken t = list.First();
            if (t != null)
            {
                if (debug_this)
                {
                    MyDebug.DPrint($"{indent}{t.namedPtr} ================== Math_RemoveLeadingPlus =================================================");
                }
                if (t is FencedToks)
                {
                    (t as FencedToks).setisImpliedPlus(indent, true);
                }
            }

            return done_something;
        }

        /// <summary>
        /// Only the last token is examined, so one call removes at most one token. Example: for a +
        /// - only the - goes. When the last entry is a fenced group, the check is applied to the
        /// last token inside that group instead.
        /// </summary>
        public static bool Math_RemoveTrailing(string indent, MyLinkedList<MyToken> list, bool debug_this)
        {
            bool done_something = false;

            MyToken t = list.Last();
            if (t != null)
            {
                if (debug_this)
                {
                    MyDebug.DPrint($"{indent}{t.namedPtr} ================== Math_RemoveTrailing =================================================");
                }
                if (t is FencedToks)
                {
                    Math_RemoveTrailing(indent, (t as FencedToks).tokenList, debug_this);
                }
                else
                {
                    // A token goes if it is a sign or an arithmetic operator, its entity or
                    // character is not allowed at the end, it is any other operator or multiply
                    // mark, or it is an opening brace that has nothing to close.
                    if (t.isOp_Minus || t.isNegative || t.isOp_Plus || t.isOp_Multiply || t.isOp_Divide ||
                        entityNotAllowedTrailing(t.getEntity()) || entityNotAllowedTrailing(t.getUChar()) ||
                        t.isOperator || t.isMult || t.isLeftBrace)
                    {
                        t.RemoveMe(indent, true);
                    }
                }
            }

            return done_something;
        }

        /// <summary>
        /// Compares the value from getNumber with the given digit.
        /// </summary>
        public bool isDigit(int digit)
        {
            return (getNumber() == digit);
        }
        public bool isOne(string indent)
        {
            return isDigit(1);
        }

        /// <summary>
        /// For a stack, true only when the whole subtree holds exactly one node and that node
        /// equals the digit. A stack holding just 1 matches, while 1 and 0 give a count of 2 and
        /// fail. A plain node is compared directly, and any other element type gives false.
        /// </summary>
        public bool Math_isEqual_digit(int digit)
        {
            if (this is MyStack)
            {
                MyStack ms = this as MyStack;
                MyNode first_node = null;
                int count = ms.numberOfNodes("", ref first_node);
                if (count == 1)
                {
                    return first_node.isDigit(digit);
                }
            }
            else if (this is MyNode)
            {
                return (this as MyNode).isDigit(digit);
            }
            return false;
        }
        public bool Math_isEqual_1(string indent)
        {
            return Math_isEqual_digit(1);
        }

        /// <summary>
        /// Counts MyNode leaves in the subtree. Containers add nothing themselves and are descended
        /// into.
        /// </summary>
        public int numberOfNodes(string indent)
        {
            int retVal = 0;
            MyBase[] ary = this.ChildListToArray();
            if (APP.isValid(ary))
            {
                foreach (MyBase mb in ary)
                {
                    if (mb is MyNode)
                    {
                        retVal += 1;
                    }
                    else
                    {
                        retVal += mb.numberOfNodes(indent + "    ");
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Same count, but also records the first node met in depth-first order. first_node is only
        /// set while it is null, so callers must pass null to get the first node of this subtree.
        /// </summary>
        public int numberOfNodes(string indent, ref MyNode first_node)
        {
            int retVal = 0;
            MyBase[] ary = this.ChildListToArray();
            if (APP.isValid(ary))
            {
                foreach (MyBase mb in ary)
                {
                    if (mb is MyNode)
                    {
                        if (first_node == null)
                        {
                            first_node = mb as MyNode;
                        }
                        retVal += 1;
                    }
                    else
                    {
                        retVal += mb.numberOfNodes(indent + "    ", ref first_node);
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// A node reports its own deleted flag. A container is true only if every descendant node
        /// is deleted, and an empty container counts as all deleted.
        /// </summary>
        public bool allNodesDeleted(string indent)
        {
            bool retVal = true;
            if (this is MyNode)
            {
                if (this.isDeleted == false)
                {
                    return false;
                }
            }
            else
            {
                MyBase[] ary = this.ChildListToArray();
                if (APP.isValid(ary))
                {
                    foreach (MyBase mb in ary)
                    {
                        if (mb.allNodesDeleted(indent + "   ") == false)
                        {
                            retVal = false;
                            break;
                        }
                    }
                }
            }
            return retVal;
        }
        /// <summary>
        /// Prunes elements flagged as deleted: a deleted element is removed whole without visiting
        /// its children. A superscript or subscript whose nodes are all deleted is also removed,
        /// since an empty script would be left otherwise. top only selects the debug print that
        /// shows the caller for the outermost call.
        /// </summary>
        public void DoRemoveDeleted_recur(string indent, bool top = true)
        {
            bool debug_this = Debug_DupRow;

            if (debug_this)
            {
                if (top)
                {
                    MyDebug.DPrint_whereFrom($"{getDumpItStr(indent)}");
                }
                else
                {
                    MyDebug.DPrint($"{getDumpItStr(indent)}");
                }
            }

            if (this.isDeleted)
            {
                if (debug_this) { MyDebug.DPrint($"{getDumpItStr(indent)}  call RemoveMe_LEB_Chk"); }
                this.RemoveMe_LEB_Chk(indent);
            }
            else
            {
                // The children are read before the script check, so the loop below still visits
                // them after the script itself has been removed.
                MyBase[] ary = this.ChildListToArray();
                switch (this._myXmlElement)
                {
                    case "msup":
                    case "msup_nc":
                    case "msub":
                    case "msubsup":
                        if (this.allNodesDeleted(indent))
                        {
                            if (debug_this) { MyDebug.DPrint($"{getDumpItStr(indent)}  call RemoveMe"); }
                            this.RemoveMe(indent + "    ");
                        }
                        break;
                }
                if (APP.isValid(ary))
                {
                    foreach (MyBase mb in ary)
                    {
                        if (debug_this) { MyDebug.DPrint($"{mb.getDumpItStr(indent)}  call DoRemoveDeleted_recur"); }
                        mb.DoRemoveDeleted_recur(indent + "    ", false);
                    }
                }
            }
        }

        /// <summary>
        /// Clears the inserted and deleted flags on every descendant, but not on this element
        /// itself. Only children that have children are descended into.
        /// </summary>
        public void DoRemoveColorsArrows_recur(string indent)
        {
            MyBase[] ary = this.ChildListToArray();
            if (APP.isValid(ary))
            {
                foreach (MyBase mb in ary)
                {
                    mb.clrIsInserted();
                    mb.clrIsDeleted();
                    if (mb.HasChildren())
                    {
                        mb.DoRemoveColorsArrows_recur(indent + "    ");
                    }
                }
            }
        }

        #region -------- MyEqRow

        /// <summary>
        /// Queues a row duplication followed by an operation on one cell. The cell's index within
        /// its row is captured first, and the operation is queued by that index after the eDupRow
        /// entry. An undo snapshot of the page is appended and the selection rectangle is cleared
        /// before queuing. Nothing happens when the cell has no enclosing equation row.
        /// </summary>
        public static void doAfterDupRow(string indent, MyCell mb, APP.eToDo whatToDo)
        {
            MyCell cell = mb as MyCell;
            int indexOfChild = cell.myIndex;
            MyEqRow row = mb.Get_myEqRow(false);
            if (row != null)
            {
                MyPage page = row?.Get_myPage(false);
                page?.Page_UndoXmlList_Append(indent);
                APP.clrSelRect_TopBottom(indent);
                MyBase mb_Row = row as MyBase;
                APP.addMyToDo(indent, APP.eToDo.eDupRow, mb_Row);
                APP.addMyToDo(indent, whatToDo, indexOfChild);
            }
        }
        /// <summary>
        /// For an equation row, the step is applied to the children at positions 1 and 3. Each of
        /// them that is a cell queues its own undo snapshot, duplication and combine step, so a row
        /// produces two of each. Any other selection gets a prompt instead.
        /// </summary>
        public static void LikeTermsAdd(string indent, MyBase mb)
        {
            if (isMyEqRow(mb))
            {
                MyEqRow row = mb as MyEqRow;
                LikeTermsAdd(indent, row.ChildAt(1));
                LikeTermsAdd(indent, row.ChildAt(3));
            }
            else if (isMyCell(mb))
            {
                doAfterDupRow(indent, mb as MyCell, APP.eToDo.eCombineAdd);
            }
            else
            {
                MyForms.OpenMsgBox_OKBut("", $"Please select a row or cell.", MyForms.getTopInstance(""));
                return;
            }
        }
        /// <summary>
        /// Same row/cell dispatch as LikeTermsAdd, queuing the combine-by-multiplication step.
        /// </summary>
        public static void LikeTermsMult(string indent, MyBase mb)
        {
            if (isMyEqRow(mb))
            {
                MyEqRow row = mb as MyEqRow;
                LikeTermsMult(indent, row.ChildAt(1));
                LikeTermsMult(indent, row.ChildAt(3));
            }
            else if (isMyCell(mb))
            {
                doAfterDupRow(indent, mb as MyCell, APP.eToDo.eCombineMult);
            }
            else
            {
                MyForms.OpenMsgBox_OKBut("", $"Please select a row or cell.");
                return;
            }
        }
        /// <summary>
        /// Same row/cell dispatch, queuing the distributive step for each selected cell.
        /// </summary>
        public static void Distributive(string indent, MyBase mb)
        {
            if (isMyEqRow(mb))
            {
                MyEqRow row = mb as MyEqRow;
                Distributive(indent, row.ChildAt(1));
                Distributive(indent, row.ChildAt(3));
            }
            else if (isMyCell(mb))
            {
                doAfterDupRow(indent, mb as MyCell, APP.eToDo.eDistributive);
            }
            else
            {
                MyForms.OpenMsgBox_OKBut("", $"Please select a row or cell.");
                return;
            }
        }
        /// <summary>
        /// Same row/cell dispatch, queuing the cleanup step for each selected cell.
        /// </summary>
        public static void Cleanup(string indent, MyBase mb)
        {
            if (isMyEqRow(mb))
            {
                MyEqRow row = mb as MyEqRow;
                Cleanup(indent, row.ChildAt(1));
                Cleanup(indent, row.ChildAt(3));
            }
            else if (isMyCell(mb))
            {
                doAfterDupRow(indent, mb as MyCell, APP.eToDo.eCleanup);
            }
            else
            {
                MyForms.OpenMsgBox_OKBut("", $"Please select a row or cell.");
                return;
            }
        }
        public static void RemoveParens(string indent, MyBase mb)
        {
            // An undo snapshot is appended here on every call, including the recursive calls for a
            // row's children, and doAfterDupRow appends another per cell. One row selection
            // therefore records five snapshots: one at the row, one per child call and one per
            // cell.
            mb?.Get_myPage(false)?.Page_UndoXmlList_Append(indent);
            if (isMyEqRow(mb))
            {
                MyEqRow row = mb as MyEqRow;
                RemoveParens(indent, row.ChildAt(1));
                RemoveParens(indent, row.ChildAt(3));
            }
            else if (isMyCell(mb))
            {
                doAfterDupRow(indent, mb as MyCell, APP.eToDo.eRemoveParens);
            }
            else
            {
                MyForms.OpenMsgBox_OKBut("", $"Please select a row or cell.");
                return;
            }
        }

        #endregion -------- MyEqRow

    }
}
