/*
 * Turns a tree of MyBase math nodes into nested FencedToks groups of MyToken items, renders those
 * groups back to text with debug printing, and tidies the node tree before that. loadFToks_recur
 * walks a node's children left to right. It opens and closes groups on a stack local to each call
 * as it meets braces, plus, minus, multiply and fractions, and it gathers runs of other nodes into
 * one token in the current group. DumpList_Fenced renders a group list through Dump_MyToken after
 * first printing a structural view through the _raw family, and the FencedToks list overloads
 * convert their list and forward caller info. RemoveEmptyStks repeats a recursive pass until
 * nothing changes; each pass deletes empty container elements and gives an empty fraction
 * denominator the value 1. The entity helpers report which operators and brackets may not start or
 * end a sequence.
 */
using System;
using System.Collections.Generic;
using System.Text;


using DebugStuff;
using static DebugStuff.Global;


using System.Runtime.CompilerServices;

namespace FenvaTra
{
    // parsing strings into tokens
    // rearanging token lists based on pre-defined precident
    // writing tokenLists and Fenced objects back to strings

    public abstract partial class MyBase : MyUniveralBase
    {
        /// <summary>
        /// Adds groups for top's children into Current_ftok, handling each sibling in order. lastMB
        /// holds the previous sibling so the next one can be marked implied plus or invisible
        /// times. Groups opened at this level live on fencedStk, which is local to this call, so
        /// anything pushed here is popped only by this same call. A node with children is walked by
        /// a recursive call that adds into whichever group is current at that moment.
        /// </summary>
        public static void loadFToks_recur(string indent, MyBase top, MyBase lastMB, FencedToks Current_ftok, FencedToks top_ftok, bool debug_this)
         {
            // A leaf has no children to walk, so nothing is added.
            if (!top.HasChildren())
            {
                return;
            }

            // Both flags are local to one call, so they track additive terms only among these
            // siblings. Once either is set, the next plus first pops once, closing the group the
            // previous plus or minus opened.
            bool plusHit = false;
            bool planMinusHit = false;

            if (MyToken.debug_verbose)
            { DebugStuff.MyDebug.DPrint_whereFrom(sprintf("{0}Current_ftok:  {1}        MB: {2}", indent, Current_ftok?.namedPtr, top.namedPtr)); }
            // DumpAll runs on every call, outside the verbose check.
            top.DumpAll(indent, 0, true);

            // Consecutive general nodes are appended to this token. Any brace, operator, fraction,
            // internal node or recursion sets it back to null, so the next general node starts a
            // fresh token.
            MyToken Current_token = null;

            // Braces must pair up within one level of siblings, because every call has its own
            // stack.
            MyStackList<FencedToks> fencedStk = new MyStackList<FencedToks>();

            MyForEach<MyBase> foreach_children = new MyForEach<MyBase>(top.ChildListToArray());
            while (foreach_children.inRange)
            {
                MyBase MB = foreach_children.current;
                // Set to true when a node was handled as a whole (a fraction, root, table or
                // script node), so the recursion at the bottom of the loop skips its children.
                bool skip_rest = false;

                // push parens as nested stacked tokens
                if (MB.isLeftBrace)
                {
                    if (MyToken.debug_verbose)
                    {
                        MyDebug.DPrint(sprintf("{0, -30}MB:     {1, -10}                                     Left:   {2}           last: {3}", indent + Current_ftok?.namedPtr, Current_ftok?.namedPtr, MB?.ToMathString(), MB?.namedPtr, lastMB?.namedPtr));
                    }
                    // The fourth argument tells the push whether the previous sibling was an
                    // explicit multiply; it is false at the first child, where lastMB may be null.
                    Current_ftok = pushFencedToks(ref indent, Current_ftok, fencedStk, lastMB != null ? lastMB.isOp_Multiply : false, MyToken.debug_verbose);

                    Current_ftok.isFenced = true;

                    // Implied Plus
                    if (lastMB != null)
                    {
                        // After "+" the brace group is marked implied plus, as in "a+(b)". After a
                        // non-operator such as "2" in "2(b)" it is marked invisible times. A brace
                        // right after another left brace, or at the first child, gets neither
                        // mark.
                        if (lastMB.isOp_Plus)
                        {
                            // if last op was + set this to implied plus
                            Current_ftok.setisImpliedPlus(indent, true);

                        }
                        else if (!(lastMB.isLeftBrace))
                        {
                            // last one wasnt an operator so set this one to invisible times 
                            Current_ftok.setisInvisibleTimes(indent, true);
                        }
                    }

                    // The brace group collects its own tokens, so no earlier token continues into
                    // it.
                    Current_token = null;

                }
                else if (MB.isRightBrace)
                {
                    if (MyToken.debug_verbose)
                    {
                        MyDebug.DPrint(sprintf("{0, -30}MB:     {1, -10}                                     Right:   {2}           last: {3}", indent + Current_ftok?.namedPtr, MB?.ToMathString(), MB?.namedPtr, lastMB?.namedPtr));
                    }

                    // Returns to the group that was current before the matching left brace was
                    // pushed.
                    Current_ftok = popFencedToks(ref indent, fencedStk, MyToken.debug_verbose);

                    Current_token = null;

                    // pop parens
                }
                else if (MB.isOp_Minus)
                {

                    // A minus opens a group that is both negative and implied plus, so in "a-b"
                    // the b is collected into a negated term. Unlike plus, it does not pop an
                    // earlier term group first.
                    Current_ftok = pushFencedToks(ref indent, Current_ftok, fencedStk, lastMB != null ? lastMB.isOp_Multiply : false, MyToken.debug_verbose);

                    Current_ftok.setisFencedNegative(indent, true);
                    planMinusHit = true;

                    Current_ftok.setisImpliedPlus(indent, true);

                    if (MyToken.debug_verbose)
                    {
                        MyDebug.DPrint(sprintf("{0, -30}MB:     {1, -10}                                     minus:   {2}           last: {3}", indent + Current_ftok?.namedPtr, MB?.ToMathString(), MB?.namedPtr, lastMB?.namedPtr));
                    }

                    Current_token = null;
                }
                else if (MB.isOp_Plus)
                {

                    if (MyToken.debug_verbose)
                    {
                        MyDebug.DPrint(sprintf("{0, -30}MB:     {1, -10}                                plus/minus:    {2}           last: {3}", indent + Current_ftok?.namedPtr, MB?.ToMathString(), MB?.namedPtr, lastMB?.namedPtr));
                    }

                    // Example "a+b+c": the first + pushes a group for b. The second + sees
                    // plusHit, pops back to the group that was current before that push, then
                    // pushes a new group for c, so b and c land in separate groups opened from the
                    // same level.
                    if (plusHit | planMinusHit)
                    {
                        // if we had two plus in a row we only want just one
                        Current_ftok = popFencedToks(ref indent, fencedStk, MyToken.debug_verbose);
                    }


                    plusHit = true;
                    // After a plus, planMinusHit is cleared and plusHit stays set, so either flag
                    // simply means a term group is open at this level.
                    planMinusHit = false;

                    Current_ftok = pushFencedToks(ref indent, Current_ftok, fencedStk, lastMB != null ? lastMB.isOp_Multiply : false, MyToken.debug_verbose);

                    Current_ftok.setisImpliedPlus(indent, true);

                    Current_token = null;

                }
                else if (MB.isOp_Multiply || MB.isInvisibleTimes)
                {
                    if (MyToken.debug_verbose)
                    {
                        MyDebug.DPrint(sprintf("{0, -30}MB:     {1, -10}                                multiply:    {2}           last: {3}", indent + Current_ftok?.namedPtr, MB?.ToMathString(), MB?.namedPtr, lastMB?.namedPtr));
                    }



                    // A multiply opens a group marked invisible times and explicitly clears
                    // implied plus, so a factor does not carry the additive mark.
                    Current_ftok = pushFencedToks(ref indent, Current_ftok, fencedStk, lastMB != null ? lastMB.isOp_Multiply : false, MyToken.debug_verbose);
                    Current_ftok.setisInvisibleTimes(indent, true);

                    Current_ftok.setisImpliedPlus(indent, false);

                    Current_token = null;

                }
                else if (MB.isFraction)
                {

                    // The outer group is marked as a fraction. Inside it, each operand gets its
                    // own pushed group, filled by recursion and then popped, giving two groups in
                    // order: first operand, then second.
                    Current_ftok = pushFencedToks(ref indent, Current_ftok, fencedStk, lastMB != null ? lastMB.isOp_Multiply : false, MyToken.debug_verbose);

                    if (MyToken.debug_verbose)
                    {
                        MyDebug.DPrint(sprintf("{0, -20}MB:     {1, -10}                                function:     {2}           last: {3}", indent + Current_ftok?.namedPtr, MB?.ToMathString(), MB?.namedPtr, lastMB?.namedPtr));
                    }

                    if (MB.isFraction)
                    {

                        Current_ftok.isFraction = true;

                        if (MB.isFenced)
                        {
                            Current_ftok.isFenced = true;
                        }

                        MyBase child0;
                        // For a fenced fraction the operand pair is found under ChildAt(1),
                        // otherwise under ChildAt(0). In both cases ChildAt(0) of that node is
                        // walked first and ChildAt(1) second.
                        if (MB.isFenced)
                        {
                            child0 = MB.ChildAt(1).ChildAt(0);
                        }
                        else
                        {
                            child0 = MB.ChildAt(0).ChildAt(0);

                        }

                        MyBase child1;
                        if (MB.isFenced)
                        {
                            child1 = MB.ChildAt(1).ChildAt(1);
                        }
                        else
                        {
                            child1 = MB.ChildAt(0).ChildAt(1);

                        }
                        // Both operand walks start with no previous sibling, so they push without
                        // the multiply hint and their first nodes are not marked implied plus or
                        // invisible times.
                        lastMB = null;

                        Current_ftok = pushFencedToks(ref indent, Current_ftok, fencedStk, lastMB != null ? lastMB.isOp_Multiply : false, MyToken.debug_verbose);
                        loadFToks_recur(indent, child0, lastMB, Current_ftok, top_ftok, debug_this);
                        Current_ftok = popFencedToks(ref indent, fencedStk, MyToken.debug_verbose);

                        Current_ftok = pushFencedToks(ref indent, Current_ftok, fencedStk, lastMB != null ? lastMB.isOp_Multiply : false, MyToken.debug_verbose);
                        loadFToks_recur(indent, child1, lastMB, Current_ftok, top_ftok, debug_this);
                        Current_ftok = popFencedToks(ref indent, fencedStk, MyToken.debug_verbose);
                    }

                    // This pop closes the fraction group itself. skip_rest stops the loop from
                    // walking the fraction's children a second time, since both operands were
                    // already walked above.
                    Current_ftok = popFencedToks(ref indent, fencedStk, MyToken.debug_verbose);
                    lastMB = null; skip_rest = true;
                }
                else if (MB.isInternal)
                {
                    if (MyToken.debug_verbose)
                    {
                        MyDebug.DPrint(sprintf("{0, -30}MB:     {1, -10}                                isInternal:   {2}           last: {3}", indent + Current_ftok?.namedPtr, MB?.ToMathString(), MB?.namedPtr, lastMB?.namedPtr));
                    }

                    // No token is created for an internal node, but its children are still walked
                    // by the recursion below.
                    Current_token = null;
                }
                else if (MB.isFencedMrow)
                {
                    if (MyToken.debug_verbose)
                    {
                        MyDebug.DPrint(sprintf("{0, -30}MB:     {1, -10}                                isFencedMrow: {2}           last: {3}", indent + Current_ftok?.namedPtr, MB?.ToMathString(), MB?.namedPtr, lastMB?.namedPtr));
                    }
                    Current_token = null;

                }
                else
                {
                    // general collector

                    if (MyToken.debug_verbose)
                    {
                        MyDebug.DPrint(sprintf("{0, -30}MB:     {1, -10}                                general:      {2}           last: {3}", indent + Current_ftok?.namedPtr, MB?.ToMathString(), MB?.namedPtr, lastMB?.namedPtr));
                    }

                    // These nodes join the current token as single items, and their children are
                    // not walked.
                    if (MB.isSqrt || MB.isMRoot || MB.isTable || MB.M_isSub || MB.isSup || MB.isSubSup)
                    {
                        skip_rest = true;
                    }

                    // test with 'x=0+1' and Multiply by zero 
                    if (lastMB != null && lastMB.isOp_Plus)
                    {
                        // Marks the current group implied plus whenever the previous sibling was a
                        // plus, including a group that a plus did not open itself.
                        Current_ftok?.setisImpliedPlus(indent, true);
                    }

                    if (Current_token == null)
                    {
                        // A new token is registered with the current group's tokenList, so two
                        // general siblings in a row share one token, while any reset in between
                        // starts another.
                        Current_token = new MyToken(indent, Current_ftok.tokenList);
                    }
                    Current_token.Add(indent, MB);

                }

                // lastMB here is still the previous sibling, not MB, so the first child of MB is
                // judged against MB's left neighbour.
                if ((MB.HasChildren()) && (!skip_rest))
                {
                    loadFToks_recur(indent + "    ", MB, lastMB, Current_ftok, top_ftok, debug_this);
                    // Nodes after a walked child start a new token rather than extending the one
                    // before it.
                    Current_token = null;
                }

                // Set after every branch, including the fraction branch, so the next sibling
                // always sees this node as its predecessor.
                lastMB = MB;

                foreach_children.next();
            }
        }

        /// <summary>
        /// Converts the group list with castListToMyToks and forwards the caller info, so the debug
        /// header names the original caller and not this overload.
        /// </summary>
        public static string DumpList_Fenced(string indent, MyLinkedList<FencedToks> fencedList, bool stringOnly = false, [CallerMemberName] string m = "", [CallerFilePath] string f = "", [CallerLineNumber] int l = 0)
        {
            return DumpList_Fenced(indent, FencedToks.castListToMyToks(indent, fencedList), stringOnly, m, f, l);
        }

        /// <summary>
        /// Renders a token list to text. It first prints the raw structure, then prints a header
        /// and builds the string through DumpList_FList_recur. A null or empty list returns "".
        /// </summary>
        public static string DumpList_Fenced(string indent, MyLinkedList<MyToken> list, bool stringOnly = false, [CallerMemberName] string m = "", [CallerFilePath] string f = "", [CallerLineNumber] int l = 0)
        {
            // The raw dump prints on every call, even when the list is null (it returns early
            // itself), and its return value is discarded.
            DumpList_Fenced_raw(indent, list, false, m, f, l);

            // debug_dump_string is cleared to "" at the start of each render.
            debug_dump_string = "";
            string s = "";
            MyLinkedList<MyToken> fencedList;
            if ((list != null)) { fencedList = list; } else { return s; }

            if (APP.isNonZero(fencedList))
            {
                MyDebug.DPrint_whereFrom(sprintf("{0}{1}    DumpList_Fenced ^^^^^^^^  count: {2} ^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^", indent, fencedList.namedPtr, fencedList.Count), false, m, f, l);

                string named_indent = "";
                // The walk starts with an empty name prefix and lastTokWas_lpar false, so no
                // top-level token is filtered out.
                s = DumpList_FList_recur(indent, named_indent, fencedList, false, stringOnly);
            }

            return s;
        }

        /// <summary>
        /// Concatenates Dump_MyToken for each token in list order and returns "" for an empty list.
        /// The same lastTokWas_lpar value reaches every token, so a function's argument context
        /// applies to all tokens nested in its groups.
        /// </summary>
        public static string DumpList_FList_recur(string indent, string named_indent, MyLinkedList<MyToken> fencedList, bool lastTokWas_lpar, bool stringOnly = false)
        {
            string s = "";
            if (APP.isNonZero(fencedList))
            {
                MyForEach<MyToken> foreach1 = new MyForEach<MyToken>(fencedList.ToArray());
                while (foreach1.inRange)
                {
                    MyToken tok = foreach1.current;
                    s += Dump_MyToken(indent, named_indent, tok, lastTokWas_lpar, stringOnly);
                    foreach1.next();
                }

            }
            return s;
        }

        /// <summary>
        /// Renders one token. A group's text is its ToString() followed by openers, contents, then
        /// closers in reverse order. For example, a group that is both fenced and negative and
        /// holds token b gives ToString() + "((-b))". Unless stringOnly is set, each token also
        /// prints a debug line.
        /// </summary>
        public static string Dump_MyToken(string indent, string named_indent_org, MyToken tok, bool lastTokWas_lpar, bool stringOnly = false)
        {
            StringBuilder sb = new StringBuilder();
            // Each level appends its namedPtr, so printed lines show the path from the list root
            // down to this token.
            string named_indent = named_indent_org + tok.namedPtr + ": ";

            if (tok is FencedToks)
            {

                FencedToks fTok = tok as FencedToks;

                string s = fTok.ToString();
                sb.AppendFormat("{0}", s);

                if (fTok.isFenced)
                {
                    sb.AppendFormat("{0}", "(");
                }


                if (fTok.isFencedNegative)
                {
                    sb.Append("(-");
                }

                // A function group renders as a name and a comma-separated argument list. For
                // example, a fraction whose operand groups render as a and b gives "Frac(a,b)";
                // any other function is labelled "Unknown Function ".
                if (fTok.isFunction)
                {
                    if (!stringOnly)
                    {
                        MyDebug.DPrint(sprintf("{0}{1,-55} {2, -20}                             {3}", indent, named_indent, (tok as FencedToks).ToString(), (tok as FencedToks).ToString_long()), false);
                    }
                    if (fTok.isFraction)
                    {
                        sb.Append("Frac");
                    }
                    else
                    {
                        sb.Append("Unknown Function ");
                    }
                    sb.AppendFormat("{0}", "(");
                    // Every argument is rendered with lastTokWas_lpar true, so inside it a plain
                    // token whose text contains "+" is neither appended nor printed.
                    lastTokWas_lpar = true;
                    MyForEach<MyToken> foreach1 = new MyForEach<MyToken>(fTok.tokenList.ToArray());
                    while (foreach1.inRange)
                    {
                        // A comma goes before every argument except the first.
                        if (foreach1.idx > 0)
                        {
                            sb.AppendFormat(",");
                        }
                        MyToken tok0 = foreach1.current;
                        // Prints the raw view of each argument before rendering it; that return
                        // value is discarded.
                        Dump_MyToken_raw(indent, "           >>>>>> ", tok0, false);

                        s = Dump_MyToken(indent, named_indent, tok0, lastTokWas_lpar, stringOnly);
                        sb.AppendFormat("{0}", s);
                        foreach1.next();
                    }

                    sb.AppendFormat("{0}", ")");
                }
                else
                {
                    if (!stringOnly)
                    {
                        MyDebug.DPrint(sprintf("{0}{1,-55} {2, -20}                             {3}", indent, named_indent, fTok.ToString(), fTok.ToString_long()), false);
                    }

                    // A non-function group's tokens are rendered in order and placed between its
                    // openers and closers.
                    s = DumpList_FList_recur(indent, named_indent, fTok.tokenList, lastTokWas_lpar, stringOnly);
                    sb.AppendFormat("{0}", s);

                }

                // Closers mirror the openers: the negative ")" first, then the fenced ")".
                if (fTok.isFencedNegative)
                {
                    sb.Append(")");
                }

                if (fTok.isFenced)
                {
                    sb.AppendFormat("{0}", ")");
                }
            }
            else
            {
                // MyToken
                string ts = tok.ToString(true);
                // Outside a function argument every plain token is appended. Inside one, a token
                // whose text contains "+" is dropped, since a group's implied plus already stands
                // for it.
                if ((!lastTokWas_lpar) || (!ts.Contains("+")))
                {
                    sb.AppendFormat("{0}", ts);

                    if (!stringOnly)
                    {
                        MyDebug.DPrint(sprintf("{0}{1,-55} {2, -20}         {3}", indent, named_indent, tok.ToString_long(), tok.namedPtr), false);
                    }

                }
            }

            return sb.ToString();
        }
        /// <summary>
        /// Converts the group list and forwards caller info, as the DumpList_Fenced overload does.
        /// </summary>
        public static string DumpList_Fenced_raw(string indent, MyLinkedList<FencedToks> fencedList, bool stringOnly = false, [CallerMemberName] string m = "", [CallerFilePath] string f = "", [CallerLineNumber] int l = 0)
        {
            return DumpList_Fenced_raw(indent, FencedToks.castListToMyToks(indent, fencedList), stringOnly, m, f, l);
        }

        /// <summary>
        /// Prints a header and one raw line per token, returning the concatenated raw strings, or
        /// "" for a null or empty list.
        /// </summary>
        public static string DumpList_Fenced_raw(string indent, MyLinkedList<MyToken> list, bool stringOnly = false, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            string s = "";
            MyLinkedList<MyToken> fencedList;
            if ((list != null)) { fencedList = list; } else { return s; }

            if (APP.isNonZero(fencedList))
            {
                MyDebug.DPrint_whereFrom(sprintf("{0}{1}    DumpList_Fenced ^^^^^^^^  count: {2} ^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^", indent, fencedList.namedPtr, fencedList.Count), false, memberName, sourceFilePath, sourceLineNumber);

                string named_indent = "";

                // The raw walk prints whatever flags it receives; the flags are only forwarded
                // down and do not change what the raw walk prints.
                s = DumpList_FList_raw_recur(indent, named_indent, fencedList, stringOnly);
            }

            return s;
        }

        /// <summary>
        /// Concatenates Dump_MyToken_raw for each token in order and returns "" for an empty list.
        /// </summary>
        public static string DumpList_FList_raw_recur(string indent, string named_indent, MyLinkedList<MyToken> fencedList, bool lastTokWas_lpar, bool stringOnly = false)
        {
            string s = "";
            if (APP.isNonZero(fencedList))
            {
                MyForEach<MyToken> foreach1 = new MyForEach<MyToken>(fencedList.ToArray());
                while (foreach1.inRange)
                {
                    MyToken tok = foreach1.current;
                    s += Dump_MyToken_raw(indent, named_indent, tok, lastTokWas_lpar, stringOnly);
                    foreach1.next();
                }

            }
            return s;
        }

        /// <summary>
        /// Shortcut for a top-level token: empty name prefix and no left-paren context.
        /// </summary>
        public static string Dump_MyToken_raw(string indent, MyToken tok)
        {
            return Dump_MyToken_raw(indent, "", tok, false);
        }


        #region Dump_MyToken_raw

        // works for MyToken or Fenced

        public static string Dump_MyToken_raw(string indent, string named_indent_org, MyToken tok, bool lastTokWas_lpar, bool stringOnly = false)
        {
            // For a group, this returns only a marker prefix built from its flags in the order
            // "+", "*", "(", "(-", "Frac ". For example, an implied-plus fraction gives "+Frac ".
            // Its contents are printed by the recursive call below but are not part of the
            // returned string. For a plain token it returns ToString(true). Both cases print one
            // line, and stringOnly is never consulted.
            StringBuilder sb = new StringBuilder();
            string named_indent = named_indent_org;
            named_indent = named_indent_org + tok.namedPtr + ": ";

            if (tok is FencedToks)
            {

                FencedToks fTok = tok as FencedToks;
                if (fTok.isImpliedPlus)
                {
                    sb.Append("+");
                }

                if (fTok.isInvisibleTimes)
                {
                    sb.Append("*");
                }

                if (fTok.isFenced)
                {
                    sb.Append("(");
                }


                if (fTok.isFencedNegative)
                {
                    sb.Append("(-");
                }

                if (fTok.isFraction)
                {
                    sb.Append("Frac ");
                }

                MyDebug.DPrint(sprintf("{0}FencedToks:    {1,-55} {2, -5}                               {3}", indent, named_indent, sb.ToString(), fTok.ToString_long()), false);

                // indent is not increased here, so nesting shows only through the growing named
                // prefix.
                DumpList_FList_raw_recur(indent, named_indent, fTok.tokenList, lastTokWas_lpar);

            }
            else
            {
                // MyToken

                string ts = tok.ToString(true);
                sb.AppendFormat("{0}", ts);

                MyDebug.DPrint(sprintf("{0}MyToken:       {1,-55} {2, -20}      ", indent, named_indent, sb.ToString()), false);

            }

            return sb.ToString();
        }
        #endregion

        /// <summary>
        /// Prints one line per element; a null or empty list prints nothing.
        /// </summary>
        private static void dumpList(string indent, MyArrayList<MyBase> list)
        {
            if ((list != null))
            {
                if (list.Count != 0)
                {
                    foreach (MyBase base_0 in list)
                    {
                        MyDebug.DPrint(sprintf("{0}       {1}", indent, Dynamics.NamedPtr_rect(base_0)));
                    }
                }
            }
        }

        /// <summary>
        /// True for plus, minus, times and the three opening brackets, none of which can end a
        /// sequence, as with a trailing "+" or "(".
        /// </summary>
        private static bool entityNotAllowedTrailing(ML.EntityPair last)
        {
            bool ret = false;

            if ((last == Entity.plus) || (last == Entity.minus) || (last == Entity.times)
                || (last == Entity.lpar) || (last == Entity.lbrace) || (last == Entity.lbrack))
            {
                ret = true;
            }

            return ret;
        }
        /// <summary>
        /// Same set as the entity overload, matched against the literal characters.
        /// </summary>
        private static bool entityNotAllowedTrailing(string uChar)
        {
            bool ret = false;

            if ((uChar == "+") || (uChar == "-") || (uChar == "*")
                || (uChar == "[") || (uChar == "{") || (uChar == "("))
            {
                ret = true;
            }

            return ret;
        }
        /// <summary>
        /// True when this node is plus or minus, whether held as an entity or as the literal "+" or
        /// "-".
        /// </summary>
        private bool entityAdditive()
        {
            bool ret = false;

            if (isEntity(Entity.plus) || isEntity(Entity.minus) || isEntity("+") || isEntity("-"))
            {
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// True for plus, times and the three closing brackets. Minus is not in the set, so a
        /// leading minus (negation) is allowed.
        /// </summary>
        private static bool entityNotAllowedLeading(ML.EntityPair first)
        {
            bool ret = false;

            if ((first == Entity.plus) || (first == Entity.times)
                || (first == Entity.rpar) || (first == Entity.rbrace) || (first == Entity.rbrack))
            {
                ret = true;
            }

            return ret;
        }
        /// <summary>
        /// Same set as the entity overload, matched against the literal characters.
        /// </summary>
        private static bool entityNotAllowedLeading(string uChar)
        {
            bool ret = false;

            if ((uChar == "+") || (uChar == "*")
                || (uChar == "]") || (uChar == "}") || (uChar == ")"))
            {
                ret = true;
            }

            return ret;
        }


        /// <summary>
        /// Repeats the recursive pass while it reports a change. Returns true if at least one pass
        /// changed the tree, and false when the first pass finds nothing to do.
        /// </summary>
        public bool RemoveEmptyStks(string indent)
        {
            bool retval = false;

            while (RemoveEmptyStks_recur(indent))
            {
                retval = true;
            }

            return retval;
        }

        /// <summary>
        /// Runs one pass over this node's children and returns true if it removed a node or filled
        /// a denominator. removeMe is not reset per child, so after the first change later siblings
        /// are still checked but not descended into. The repeat in RemoveEmptyStks reaches them on
        /// a later pass.
        /// </summary>
        private bool RemoveEmptyStks_recur(string indent)
        {
            bool debug_stuff = false;
            bool removeMe = false;
            MyBase[] kids = ChildListToArray();

            if (APP.isValid(kids))
            {

                foreach (MyBase child in kids)
                {
                    if (debug_stuff)
                    {
                        MyDebug.DPrint(sprintf("{0}Stack check: count: {1}  {2}   {3}", indent, child.Count, child._myXmlElement, Dynamics.NamedPtr((object)child)));
                    }

                    // Only these container element types are removed, and only when they have no
                    // children; any other element is kept even when empty.
                    switch (child._myXmlElement)
                    {
                        case "mfenced":
                        case "msubsup":
                        case "msup_nc":
                        case "mover":
                        case "mroot":
                        case "mfrac":
                        case "munder":
                        case "munderover":
                        case "msub":
                        case "msup":
                        case "mrow":
                        case "mstacked":
                        case "mrow_wrapper":
                        case "internalStk":
                            if (child.Count == 0)
                            {
                                if (debug_stuff)
                                {
                                    MyDebug.DPrint(sprintf("{0}remove: {1} ", indent, Dynamics.NamedPtr((object)child)));
                                }
                                child.RemoveMe_LEB_Chk(indent, false, eCursorLoc.Left);
                                removeMe = true;
                            }

                            break;
                    }

                    // Fraction check: it expects a single wrapper child holding exactly two
                    // children, operand then denominator. An empty denominator receives an mn node
                    // of value 1, so x over nothing becomes x over 1. This counts as a change, and
                    // any other shape is left alone.
                    if (child._myXmlElement == "mfrac" || child._myXmlElement == "mstacked")
                    {
                        if (debug_stuff)
                        {
                            MyDebug.DPrint(sprintf("{0}valid check: count: {1}  {2}   {3}", indent, child.Count, child._myXmlElement, Dynamics.NamedPtr((object)child)));
                        }
                        if (child.Count == 1)
                        {
                            if (debug_stuff)
                            {
                                MyDebug.DPrint(sprintf("{0}      check: count: {1}  {2}   {3}", indent, child.ChildAt(0).Count, child.ChildAt(0)._myXmlElement, Dynamics.NamedPtr((object)child.ChildAt(0))));
                            }
                            if (child.ChildAt(0).Count == 2)
                            {

                                if (debug_stuff)
                                {
                                    MyDebug.DPrint(sprintf("{0}      check: numer: {1}  {2}   {3}", indent, child.ChildAt(0).ChildAt(0).Count, child.ChildAt(0).ChildAt(0)._myXmlElement, Dynamics.NamedPtr((object)child.ChildAt(0).ChildAt(0))));
                                }
                                if (debug_stuff)
                                {
                                    MyDebug.DPrint(sprintf("{0}      check: denom: {1}  {2}   {3}", indent, child.ChildAt(0).ChildAt(1).Count, child.ChildAt(0).ChildAt(1)._myXmlElement, Dynamics.NamedPtr((object)child.ChildAt(0).ChildAt(1))));
                                }

                                if (child.ChildAt(0).ChildAt(1).Count == 0)
                                {
                                    if (debug_stuff)
                                    {
                                        MyDebug.DPrint(sprintf("{0}replace denom with '1': {1} ", indent, Dynamics.NamedPtr((object)child)));
                                    }

                                    // added XML node and set its value so Dump_MyToken can display it
                                    MyNode newNode = MyNode.FromXml_Node(indent + "-----: ", new MyXml(ML.mn(1)));

                                    child.ChildAt(0).ChildAt(1).myAddChild(indent, newNode, false);

                                    removeMe = true;
                                }

                            }
                        }

                    }
                    // Descends only while this pass has made no change yet, and repeats on the
                    // child until the child's own pass finds nothing more to change.
                    if (!removeMe)
                    {
                        while (child.RemoveEmptyStks_recur(indent + "    "))
                        {
                            if (debug_stuff)
                            {
                                MyDebug.DPrint(sprintf("{0}setting ret true   {1}", indent, Dynamics.NamedPtr((object)child)));
                            }
                            removeMe = true;
                        }

                    }

                }
            }

            return removeMe;
        }

        /// <summary>
        /// Starts the reduction at this node with the second argument false.
        /// </summary>
        public bool Math_DoReduction(string indent)
        {
            return Math_DoReduction_recur(indent, false);
        }






    }
}
