/*
 * Combines like additive terms in a list of fenced token groups, and builds the product of two
 * tokens as MathML nodes. Parse_ForCombineAdd runs repeated passes over the list. Each pass hands
 * the first usable term to findAndCombineAdditive, which sums matching constants or same-variable
 * coefficients found later in the list. That call marks every consumed group with
 * pendingRemoveTerm and inserts a new combinedInsert group holding the sum before the first term.
 * Each pass then removes the flagged groups, and passes repeat until one combines nothing.
 * getNumberStack splits an integer into digit nodes, and doMultiply merges the numerators,
 * denominators and variable lists of two tokens into a new FencedToks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DebugStuff;
using System.Runtime.Remoting.Metadata.W3cXsd2001;
using System.Xml.Linq;

namespace FenvaTra
{
    public abstract partial class MyBase : MyUniveralBase
    {
        /// <summary>
        /// Works in passes. Each pass snapshots fList, finds the first term whose combine succeeds,
        /// then deletes every group flagged pendingRemoveTerm. A pass that combines nothing ends
        /// the outer loop, so the list is left with no further combinable pairs. A list rejected by
        /// APP.isNonZero returns at once, before any pass.
        /// </summary>
        public static void Parse_ForCombineAdd(string indent, MyLinkedList<FencedToks> fList, bool debug_this = true)
        {
            if (!APP.isNonZero(fList, 1))
            {
                if (debug_this)
                {
                    MyDebug.DPrint(String.Format("{0} ======================= list is zero, nothing to combine  ======================================", indent));
                }
                return;
            }
            // =============================================================
            // combine the fenced terms that are additive
            // =============================================================

            MyStackList<MyBase> number_stack = new MyStackList<MyBase>();
            // nextIndent keeps the caller's indent so each pass indents exactly four spaces deeper
            // than the original, instead of growing by four every pass.
            string nextIndent = indent;
            // Starts true so the first pass always runs; each pass clears it and only a successful
            // combine sets it again.
            bool something_changed = true;
            int trip_count = 1;
            while (something_changed)
            {
                something_changed = false;

                if (debug_this)
                {
                    MyDebug.DPrint(String.Format("{0} =====================================================================================================", indent));
                }
                if (debug_this)
                {
                    MyDebug.DPrint(String.Format("{0} ======================= Something changed. {1}   ====================================================", indent, trip_count++));
                }
                if (debug_this)
                {
                    MyDebug.DPrint(String.Format("{0} =====================================================================================================", indent));
                }
                indent = nextIndent + "    ";


                if (debug_this)
                {
                    MyDebug.DPrint(string.Format("{0} ===============================================================================================", indent));
                }
                if (debug_this)
                {
                    MyDebug.DPrint(string.Format("{0} ================== Parse_ListForTerms =========================================================", indent));
                }
                if (debug_this)
                {
                    MyDebug.DPrint(string.Format("{0} ===============================================================================================", indent));
                }
                // The list is dumped with its last argument false on every pass, whatever
                // debug_this says.
                MyBase.DumpList_Fenced(indent, fList, false);

                // Walks an array snapshot, so groups inserted into fList by findAndCombineAdditive
                // do not shift this walk.
                MyForEach<FencedToks> list = new MyForEach<FencedToks>(fList.ToArray());
                while (list.inRange)
                {
                    FencedToks tok1 = list.current;
                    bool hasConst = false;
                    // Groups inserted by an earlier combine and groups already flagged for removal
                    // are only logged. They never start another combine.
                    if (tok1.combinedInsert)
                    {
                        if (debug_this)
                        {
                            MyDebug.DPrint(string.Format("{0} combinedInsert", tok1.namedPtr));
                        }
                    }
                    else if (tok1.pendingRemoveTerm)
                    {
                        if (debug_this)
                        {
                            MyDebug.DPrint(string.Format("{0} removePending", tok1.namedPtr));
                        }
                    }
                    else
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.AppendFormat("{0}{1}   thisIdx {2}", indent, tok1.namedPtr, list.currentIdx);
                        // hasConst is set for a numeric part or for a variable, so a pure variable
                        // term can also start a combine.
                        if (tok1.hasNumber)
                        {
                            hasConst = true;
                            sb.AppendFormat("    number: {0}", tok1.myNumber);
                        }
                        if (tok1.hasVariable)
                        {
                            hasConst = true;
                            // The variable print uses ?. so a term with hasVariable but a null
                            // myVariable prints nothing instead of throwing.
                            sb.AppendFormat("    variable: {0}", tok1.myVariable?.ToString(false));
                        }
                        if (debug_this)
                        {
                            MyDebug.DPrint(string.Format("{0}", sb.ToString()));
                        }

                        if (hasConst)
                        {
                            // This traverses the list looking for other constants.
                            if (findAndCombineAdditive(indent, tok1, list.currentIdx + 1, fList))
                            {
                                // Stops at the first success because the snapshot is now stale.
                                // The removal below runs, and the outer loop rescans a fresh
                                // snapshot.
                                something_changed = true;
                                break;
                            }
                        }
                    }

                    list.next();

                }



                if (debug_this)
                {
                    MyDebug.DPrint(string.Format("{0} ======================= Remove the term's that were combined =========================================", indent));
                }
                if (debug_this)
                {
                    MyDebug.DPrint(string.Format("{0} ======================= Remove the term's that were combined =========================================", indent));
                }
                if (debug_this)
                {
                    MyDebug.DPrint(string.Format("{0} ======================= Remove the term's that were combined =========================================", indent));
                }

                // Second phase of the pass: drop every group flagged for removal, whether or not a
                // combine happened in this pass.
                if (APP.isNonZero(fList, 1))
                {
                    MyBase.DumpList_Fenced(indent + "before: ", fList, false);
                    // Iterates a fresh snapshot because fList.Remove changes the list during this
                    // loop.
                    MyForEach<FencedToks> list2 = new MyForEach<FencedToks>(fList.ToArray());
                    while (list2.inRange)
                    {
                        FencedToks tok2 = list2.current;
                        if (tok2.pendingRemoveTerm)
                        {
                            if (debug_this)
                            {
                                MyDebug.DPrint(String.Format("{0} Remove {1}   {2}", indent, tok2.namedPtr, tok2.ToString_long()));
                            }

                            // The group's tokens are removed first, then the group itself is taken
                            // out of fList.
                            tok2.RemoveMyTokens(indent + "     ", debug_this);

                            fList.Remove(tok2);
                        }

                        list2.next();
                    }
                    MyBase.DumpList_Fenced(indent + "after: ", fList, false);
                }
            }
        }

        /// <summary>
        /// Looks only at groups from startIdx onward that are not flagged for removal, and
        /// remembers the group seen just before each one. A non-addition group matches when it and
        /// firstTerm are both constants, or when its variable equals firstTerm's variable. A match
        /// adds its number to the running sum and flags both it and the preceding group. Example:
        /// [3, +, 4] with startIdx 1. The '+' becomes prevTerm, and 4 matches, giving 7. Then 3,
        /// '+' and 4 are flagged, and a new group "7" goes in before 3.
        /// </summary>
        public static bool findAndCombineAdditive(string indent, FencedToks firstTerm, int startIdx, MyLinkedList<FencedToks> fList, bool debug_this = true)
        {
            
            // Returns false with no changes when firstTerm is an addition operator or is already
            // flagged.
            bool combined = false;

            if (firstTerm.hasAdditionOp(indent))
            {
                return combined;
            }
            if (firstTerm.pendingRemoveTerm)
            {
                return combined;
            }

            // number is firstTerm's coefficient; new_number starts there and every match adds its
            // own coefficient.
            int number = firstTerm.myNumber;
            MyToken variable = firstTerm.myVariable;
            bool isConstant = firstTerm.isConstant; // used as a way to avoid doing special code on -1.
            int new_number = number;
            // Stays null unless a variable match occurs, so a constants-only sum produces digit
            // nodes with no variable.
            MyToken variableClone = null;

            if (debug_this)
            {
                if (isConstant)
                {
                    MyDebug.DPrint(string.Format("{0}{1}        startIdx {2}    find other groups with constants: {3}", indent, firstTerm.namedPtr, startIdx, firstTerm.myNumber));
                }
                else
                {
                    MyDebug.DPrint(string.Format("{0}{1}        startIdx {2}    find other groups with var: {3}{4} ", indent, firstTerm.namedPtr, startIdx, firstTerm.myNumber, firstTerm.myVariable?.ToString(false)));
                }
            }

            // Null until the first eligible group is passed, so the group at startIdx itself is
            // never compared.
            FencedToks prevTerm = null;

            MyForEach<FencedToks> list = new MyForEach<FencedToks>(fList.ToArray());
            while (list.inRange)
            {
                FencedToks tok = list.current;

                if (!tok.pendingRemoveTerm)
                {
                    if (list.idx >= startIdx)
                    {

                        if (!tok.hasAdditionOp(indent))
                        {
                            if (debug_this)
                            {
                                MyDebug.DPrint(string.Format("{0}{1} check   {2}   ------------------------------------------------------------------------",
                                    indent, tok.namedPtr, tok.ToString()));
                            }

                            if (prevTerm != null)
                            {
                                // This will never look at the first term, becasue prevTerm is null.
                                if (isConstant && tok.isConstant)
                                {
                                    new_number += tok.myNumber;
                                    if (debug_this)
                                    {
                                        MyDebug.DPrint(string.Format("{0}{1} new number: {2}        tok.myNumber: {3}      Constant: combining with {4}",
                                            indent, tok.namedPtr, new_number, tok.myNumber, firstTerm.namedPtr));
                                    }
                                    combined = true;
                                    tok.pendingRemoveTerm = true;
                                    prevTerm.pendingRemoveTerm = true;
                                    if (debug_this)
                                    {
                                        MyDebug.DPrint(string.Format("{0}{1} prevTerm: {2}",
                                            indent, tok.namedPtr, prevTerm.namedPtr));
                                    }
                                }
                                else
                                {
                                    if (variable != null && variable.Equals(tok.myVariable))
                                    {
                                        new_number += tok.myNumber;
                                        if (debug_this)
                                        {
                                            MyDebug.DPrint(string.Format("{0}{1} new number: {2}        tok.myNumber: {3}      Variable: combining with {4}",
                                                indent, tok.namedPtr, new_number, tok.myNumber, firstTerm.namedPtr));
                                        }
                                        variableClone = variable.CloneMe(indent);
                                        combined = true;
                                        tok.pendingRemoveTerm = true;
                                        prevTerm.pendingRemoveTerm = true;
                                        if (debug_this)
                                        {
                                            MyDebug.DPrint(string.Format("{0}{1} prevTerm: {2}",
                                                indent, tok.namedPtr, prevTerm.namedPtr));
                                        }
                                    }
                                }
                            }
                        }

                        // Updated for every non-flagged group at or past startIdx, operators
                        // included. On a match it is therefore the group just before the match,
                        // often the '+' between the terms.
                        prevTerm = tok;


                    }
                }

                list.next();
            }

            // Builds the replacement term from new_number and, for variable matches, a clone of
            // the variable's nodes.
            if (combined)
            {
           
                if (debug_this)
                {
                    MyDebug.DPrint(String.Format("{0} combined  {1}  ======================================================================", indent, new_number));
                }

                // This section just convers the combined number to a string.
                // first, pull apart the components.
                bool number_wasNeg = false;
                // firstTerm is flagged too, so the removal phase drops all originals and keeps
                // only the inserted group.
                firstTerm.pendingRemoveTerm = true;
                MyToken newTerm = new MyToken();
                // A negative sum gets a minus operator node first, then its magnitude is used for
                // the digits. Example: 2 and -5 give -3, so the nodes are minus then 3.
                if (new_number < 0)
                {
                    number_wasNeg = true;
                    MyBase t1 = ML.MakeFromXml(indent, ML.mo(Entity.minus, ""), debug: false);
                    t1.setMathType(indent, debug_this);
                    newTerm.Add(indent, t1);  // prepend a minus sign
                    new_number *= -1;
                }

                MyStackList<MyBase> mystack = new MyStackList<MyBase>();

                // Peels off digits least significant first onto a stack. Example: 42 pushes 2 then
                // 4. A sum of zero adds no digit nodes.
                while (new_number > 0)
                {
                    int t = new_number % 10;
                    new_number /= 10;
                    MyBase t1 = ML.MakeFromXml(indent, ML.mn(t), debug: false);
                    t1.setMathType(indent, debug_this);
                    mystack.Push(t1);
                }


                // now go insert the stack of MyBase objects into the MyToken.
                while (mystack.Count > 0)
                {
                    // Popping reverses the stack order, so digits are added most significant
                    // first: 42 pops 4 then 2.
                    MyBase t1 = mystack.Pop();
                    newTerm.Add(indent, t1);
                }


                // Now, merge in the variables
                if (variableClone != null)
                {
                    // Variable nodes follow the digits; with x in both terms, 2x and 3x give nodes
                    // 5 then x.
                    foreach (MyBase t2 in variableClone.list)
                    {
                        t2.setMathType(indent, debug_this);
                        newTerm.Add(indent, t2);
                    }
                }

                // Raise the flag of "don't do this again"
                newTerm.combinedInsert = true;

                // insert before this term.
                insert_beforeGroup(indent + "var:      ", firstTerm.First, newTerm, debug_this);

                // A negative result is wrapped in parentheses. A left-paren group goes in before
                // newTerm and a right-paren group after it, each built with a MyAttrs attribute.
                if (number_wasNeg)
                {
                    // Pull out components, wrap term in with lpar/rpar

                    MyToken p1 = new MyToken();

                    MyBase p2 = ML.MakeFromXml(indent, ML.mo(Entity.lpar, MyAttrs.attr___my_matched_h_r(true)), debug: false);
                    p2.setMathType(indent, debug_this);

                    p1.Add(indent, p2);
                    insert_beforeGroup(indent + "lpar:      ", newTerm, p1, debug_this);

                    // A fresh MyToken is needed here, so the right paren does not get added into
                    // the left-paren group already inserted.
                    p1 = new MyToken();

                    p2 = ML.MakeFromXml(indent, ML.mo(Entity.rpar, MyAttrs.attr___my_matched_h_l(true)), debug: false);
                    p2.setMathType(indent, debug_this);

                    p1.Add(indent, p2);
                    insert_afterGroup(indent + "lpar:      ", newTerm, p1, debug_this);

                }

            }

            // True only when at least one later group was merged; the caller uses this to restart
            // its pass.
            return combined;

        }

        /// <summary>
        /// Splits num into single-digit mn nodes, pushed least significant first, so popping gives
        /// reading order. The sign comes back through isNeg and no minus node is made. Example:
        /// -307 sets isNeg and pushes 7, 0, 3; pops give 3, 0, 7. Zero gives an empty stack.
        /// </summary>
        public static MyStackList<MyBase> getNumberStack(string indent, int num, out bool isNeg, bool debug_this)
        {
            MyStackList<MyBase> number_stack = new MyStackList<MyBase>();
            isNeg = false;
            if (num < 0)
            {
                num *= -1;
                isNeg = true;
            }
            while (num > 0)
            {
                int t = num % 10;
                num /= 10;
                MyBase t1 = ML.MakeFromXml(indent, ML.mn(t), debug: false);
                t1.setMathType(indent, debug_this);
                number_stack.Push(t1);
            }
            return number_stack;
        }

        /// <summary>
        /// Multiplies two tokens into a new FencedToks. Each side is split into numeric numerator
        /// and denominator, MyBase node lists, and MyToken lists. Numbers are multiplied and lists
        /// are concatenated, tok1 first. Numbers and nodes become MathML text, and the result is
        /// either split into numerator and denominator groups or kept as a single group.
        /// </summary>
        public static FencedToks doMultiply(string indent,
            MyToken tok1,
            MyToken tok2,
            bool debug_this)
        {


            // Names these temporarilyL they might be the MyToken as tok1/2, or they might be cast as that object.
            FencedToks ftok1 = null;
            FencedToks ftok2 = null;

            if (debug_this)
            {
                MyDebug.DPrint(string.Format("{0}======= Enter: =======================================================================================================", indent));
            }
            if (debug_this)
            {
                MyDebug.DPrint(string.Format("{0}======= Enter: =======================================================================================================", indent));
            }


            // Both raw dumps run even when debug_this is false.
            Dump_MyToken_raw(indent + "tok1: ", tok1);
            Dump_MyToken_raw(indent + "tok2: ", tok2);

            // this seems highly clumsy
            if ((tok1 is FencedToks))
                ftok1 = (tok1 as FencedToks);
            if ((tok2 is FencedToks))
                ftok2 = (tok2 as FencedToks);

            if (debug_this)
            {
                if (ftok1 != null)
                {
                    MyDebug.DPrint(string.Format("{0}       ftok1: {1} {2}  {3}  ", indent, ftok1.namedPtr, ftok1.ToString(), ftok1.ToString_long()));
                }
                else
                {
                    MyDebug.DPrint(string.Format("{0}        tok1: {1} {2}  {3}  ", indent, tok1.namedPtr, tok1.ToString(false), tok1.ToString_long()));
                }
                if (ftok2 != null)
                {
                    MyDebug.DPrint(string.Format("{0}       ftok2: {1} {2}  {3}  ", indent, ftok2.namedPtr, ftok2.ToString(), ftok2.ToString_long()));
                }
                else
                {
                    MyDebug.DPrint(string.Format("{0}        tok2: {1} {2}  {3}  ", indent, tok2.namedPtr, tok2.ToString(false), tok2.ToString_long()));
                }
            }

            int tok1_num = 0;
            int tok1_den = 0;
            MyLinkedList<MyBase> tok1_num_l = null;
            MyLinkedList<MyBase> tok1_den_l = null;
            MyLinkedList<MyToken> tok1_num_l_v = null;
            MyLinkedList<MyToken> tok1_den_l_v = null;

            int tok2_num = 0;
            int tok2_den = 0;
            MyLinkedList<MyBase> tok2_num_l = null;
            MyLinkedList<MyBase> tok2_den_l = null;
            MyLinkedList<MyToken> tok2_num_l_v = null;
            MyLinkedList<MyToken> tok2_den_l_v = null;

            if (ftok1 != null && ftok1.namedPtr.Contains("F___20"))
            {
                Dump_MyToken_raw(indent, ftok1);
            }

            // Get the values from the MyTokens, either from FencedToks or just MyToken
            if (ftok1 != null)
            {
                // A FencedToks yields a numerator and a denominator, each with a number, a node
                // list and a token list.
                FencedToks.extractComponents(indent, ftok1, out tok1_num, out tok1_den, out tok1_num_l, out tok1_den_l, out tok1_num_l_v, out tok1_den_l_v, debug_this);
            }
            else
            {
                // A plain MyToken yields only numerator parts: tok1_num is passed by ref from 0,
                // and the denominator values stay 0 or null.
                tok1.getComponents(indent, ref tok1_num, out tok1_num_l, out tok1_num_l_v, debug_this);
            }
            if (debug_this)
            {
                MyDebug.DPrint(string.Format("{0}        tok1: {1}  str: '{2}'  vars: '{3}'    num/var  n: {4}  vars: '{5}'   d: {6}  vars: '{7}'",
                    indent, tok1.namedPtr, tok1.ToString(false), tok1.ToString_long(), tok1_num, MyToken.getMathString(tok1_num_l), tok1_den, MyToken.getMathString(tok1_den_l)));
            }

            if (ftok2 != null)
            {
                FencedToks.extractComponents(indent, ftok2, out tok2_num, out tok2_den, out tok2_num_l, out tok2_den_l, out tok2_num_l_v, out tok2_den_l_v, debug_this);
            }
            else
            {
                tok2.getComponents(indent, ref tok2_num, out tok2_num_l, out tok2_num_l_v, debug_this);
            }
            if (debug_this)
            {
                MyDebug.DPrint(string.Format("{0}        tok2: {1}  str: '{2}'  vars: '{3}'    num/var  n: {4}  vars: '{5}'   d: {6}  vars: '{7}'",
                    indent, tok2.namedPtr, tok2.ToString(false), tok2.ToString_long(), tok2_num, MyToken.getMathString(tok2_num_l), tok2_den, MyToken.getMathString(tok2_den_l)));
            }

            int new_numer = 0;
            int new_denom = 0;
            MyLinkedList<MyBase> new_numer_l = null;
            MyLinkedList<MyBase> new_denom_l = null;

            // The product is taken only when both numbers are nonzero; otherwise new_numer stays
            // 0. Example: 3 and 4 give 12.
            if (tok1_num != 0 && tok2_num != 0)
            {
                new_numer = tok1_num * tok2_num;
            }

            // Same rule for denominators; when either side came from a plain MyToken, its
            // denominator is 0 and new_denom stays 0.
            if (tok1_den != 0 && tok2_den != 0)
            {
                new_denom = tok1_den * tok2_den;
            }

            // The list is created only when a source list exists, so new_numer_l stays null when
            // neither side has numerator nodes.
            if (tok1_num_l != null)
            {
                if (new_numer_l == null)
                {
                    new_numer_l = new MyLinkedList<MyBase>();
                }
                foreach (MyBase t in tok1_num_l)
                {
                    new_numer_l.Add(t);
                }
            }


            if (tok2_num_l != null)
            {
                if (new_numer_l == null)
                {
                    new_numer_l = new MyLinkedList<MyBase>();
                }
                foreach (MyBase t in tok2_num_l)
                {
                    new_numer_l.Add(t);
                }
            }

            if (tok1_den_l != null)
            {
                if (new_denom_l == null)
                {
                    new_denom_l = new MyLinkedList<MyBase>();
                }
                foreach (MyBase t in tok1_den_l)
                {
                    new_denom_l.Add(t);
                }
            }

            if (tok2_den_l != null)
            {
                if (new_denom_l == null)
                {
                    new_denom_l = new MyLinkedList<MyBase>();
                }
                foreach (MyBase t in tok2_den_l)
                {
                    new_denom_l.Add(t);
                }
            }


            if (debug_this)
            {
                MyDebug.DPrint(string.Format("{0}   new_numer: === {1} === {2} ===     new_denom:  === {3} === {4} === ",
                    indent, new_numer, MyToken.getMathString(new_numer_l), new_denom, MyToken.getMathString(new_denom_l)));
            }



            string numer = "";
            string denom = "";
            // The numerator and denominator node lists are turned into XML text, one node after
            // another.
            if (APP.isValid(new_numer_l, 1))
            {
                foreach (MyBase t in new_numer_l)
                {
                    numer += t.getXml(indent);
                }
            }
            if (APP.isValid(new_denom_l, 1))
            {
                foreach (MyBase t in new_denom_l)
                {
                    denom += t.getXml(indent);
                }
            }

            // Despite the name, true means the number is written in front of the numerator nodes.
            bool strip_one = true;
            bool strip_one_denom = false;

            // 1*y ---->  y

            // we always want the number to be present.  But, we don't always want "1" to be present.
            if (APP.isValid(new_numer_l, 1) && new_numer == 1)
            {
                // Only a product of exactly 1 with numerator nodes leaves the number out, so 1*y
                // gives y; a bare number is always written.
                strip_one = false;
            }

            // y/1 ----> y
            // 1/1 ---> 1
            // this time, denom might not be there - so, the above strip_one alone will not do anything for us

            if (APP.isValid(new_denom_l, 1) || new_denom != 1)
            {
                // The denominator number is written when there are denominator nodes or new_denom
                // is not 1. It is left out only when denominator nodes exist and new_numer is 1.
                if (APP.isValid(new_denom_l, 1) && new_numer == 1)
                {
                    strip_one_denom = false;
                }
                else
                {
                    strip_one_denom = true;
                }
            }



            if (strip_one)
            {
                // Math.Abs writes only the magnitude; the sign is carried separately by isNeg.
                numer = ML.mn(Math.Abs(new_numer)) + numer;
            }

            if (strip_one_denom)
            {
                denom = ML.mn(Math.Abs(new_denom)) + denom;
            }


            bool isNeg = false;

            // fix the sign
            // (-1 * x) / 9
            // (-1 * x) / (-9)

            if (new_numer < 0)
            {
                // Each negative part flips isNeg, so one negative part makes the result negative
                // and two cancel: (-2)/(-9) is positive.
                isNeg = !isNeg;
            }

            if (new_denom < 0)
            {
                isNeg = !isNeg;
            }

            // A denominator of exactly 1 with no nodes is cleared, so y/1 becomes y.
            if (!APP.isValid(new_denom_l, 1) && new_denom == 1)
            {
                denom = "";
            }

            if (debug_this)
            {
                MyDebug.DPrint(string.Format("{0}  numer: {1}", indent, numer));
            }

            if (debug_this)
            {
                MyDebug.DPrint(string.Format("{0}  denom: {1}", indent, denom));
            }

            // These lists are always created, so later checks see an empty list rather than null;
            // tokens are added tok1 first, then tok2.
            MyLinkedList<MyToken> new_numer_l_v = new MyLinkedList<MyToken>();
            MyLinkedList<MyToken> new_denom_l_v = new MyLinkedList<MyToken>();

            if (tok1_num_l_v != null)
            {
                foreach (MyToken t in tok1_num_l_v)
                {
                    new_numer_l_v.Add(t);
                }
            }

            if (tok2_num_l_v != null)
            {
                foreach (MyToken t in tok2_num_l_v)
                {
                    new_numer_l_v.Add(t);
                }
            }

            if (tok1_den_l_v != null)
            {
                foreach (MyToken t in tok1_den_l_v)
                {
                    new_denom_l_v.Add(t);
                }
            }

            if (tok2_den_l_v != null)
            {
                foreach (MyToken t in tok2_den_l_v)
                {
                    new_denom_l_v.Add(t);
                }
            }

            bool anythingHere_n = false;
            bool anythingHere_d = false;

            // anythingHere_n is set when either the numerator or the denominator has variable
            // tokens.
            if (APP.isValid(new_numer_l_v, 1) || APP.isValid(new_denom_l_v, 1))
            {
                anythingHere_n = true;
            }
            // Any denominator text or denominator tokens make the result a fraction.
            if (APP.isValid(denom) || APP.isValid(new_denom_l_v, 1))
            {
                anythingHere_d = true;
            }


            FencedToks retVal = new FencedToks(indent);

            if (anythingHere_d)
            {
                retVal.isFraction = true;
            }

            if (isNeg)
            {
                retVal.setisFencedNegative(indent, true);
            }


            FencedToks fp1;
            FencedToks fp2;

            // Structured form: fp1 holds the numerator and, for a fraction, fp2 holds the
            // denominator. Each takes an mrow of its XML text, then its token list, and is marked
            // isFenced when tokens were added.
            if (anythingHere_n || anythingHere_d || isNeg)
            {
                fp1 = new FencedToks(indent);
                fp2 = new FencedToks(indent);

                if (APP.isValid(numer))
                {

                    // Wrapping the joined XML pieces in mrow lets MakeFromXml parse them as one
                    // node.
                    numer = ML.mrow(numer);
                    MyBase mybase = ML.MakeFromXml(indent, numer, debug: false);
                    mybase?.setMathType(indent, true);
                    MyToken t1 = new MyToken(indent, mybase, null);
                    fp1.Add(indent, t1);
                }

                if (APP.isValid(new_numer_l_v, 1))
                {
                    fp1.isFenced = true;
                    foreach (MyToken t in new_numer_l_v)
                    {
                        fp1.Add(indent, t);
                    }
                }

                retVal.Add(indent, fp1);


                // fp2 is added only for a fraction; otherwise the created fp2 is left unused.
                if (anythingHere_d)
                {
                    if (APP.isValid(denom))
                    {

                        denom = ML.mrow(denom);
                        MyBase mybase = ML.MakeFromXml(indent, denom, debug: false);
                        mybase?.setMathType(indent, true);
                        MyToken t1 = new MyToken(indent, mybase, null);
                        fp2.Add(indent, t1);
                    }

                    if (APP.isValid(new_denom_l_v, 1))
                    {
                        fp2.isFenced = true;
                        foreach (MyToken t in new_denom_l_v)
                        {
                            fp2.Add(indent, t);
                        }
                    }

                    retVal.Add(indent, fp2);
                }

            }
            else
            {

                // 1 * y case

                if (APP.isValid(numer))
                {

                    numer = ML.mrow(numer);
                    MyBase mybase = ML.MakeFromXml(indent, numer, debug: false);
                    mybase?.setMathType(indent, true);
                    mybase.DumpAll(indent);

                    MyToken t1 = new MyToken(indent, mybase, null);

                    retVal.Add(indent, t1);

                }

                if (APP.isValid(new_numer_l_v, 1))
                {
                    retVal.isFenced = true;
                    foreach (MyToken t in new_numer_l_v)
                    {
                        retVal.Add(indent, t);
                    }
                }

                // The result is dumped here whatever debug_this says.
                retVal.Dump(indent);

            }


            if (debug_this)
            {
                MyDebug.DPrint(string.Format("{0}======= Leaving: =======================================================================================================", indent));
            }

            if (debug_this)
            {
                MyDebug.DPrint(string.Format("{0}======= Leaving: =======================================================================================================", indent));
            }

            return retVal;

        }




    }
}
