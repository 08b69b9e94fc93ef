/*
 * Expands products of grouped terms by the distributive law and writes the result back into the
 * tree of MyBase nodes. DoDistributive(ref top) collects the fenced token sequence under top and
 * multiplies adjacent groups, first pair first, until no pair yields a product. It then hands the
 * list to the combine steps and to Math_CleanupAndFinish. That finish step assigns math types,
 * cleans up, serializes the tokens into top's outer XML element, rebuilds top from that XML,
 * reattaches it at its old parent and index, lays it out and refreshes the view. The setMathType
 * family walks nodes in pre-order, threading one nextIsSign flag through each node it visits.
 */
using DebugStuff;
using MathNet.Numerics.Distributions;
using System;
using System.Numerics;
using System.Xml;
using static DebugStuff.Global;

namespace FenvaTra
{
    public abstract partial class MyBase : MyUniveralBase
    {

        /// <summary>
        /// Seeds the shared nextIsSign flag and starts the pre-order walk. The flag starts true by
        /// default and false when notSign is set; setMathType_All passes notSign, so each base it
        /// reaches starts with the flag false.
        /// </summary>
        public void setMathType(string indent, bool debug_this, bool notSign = false)
        {
            bool nextIsSign = true;
            if (notSign)
                nextIsSign = false;
            setMathType_recur(indent, ref nextIsSign, debug_this);
        }

        /// <summary>
        /// Pre-order walk: this node is typed first, then each child in order, all sharing one
        /// nextIsSign by ref. Whatever setMathTypeStuff leaves in the flag at one node is what the
        /// next visited node sees, whether that node is a sibling or a descendant. The indent grows
        /// by four spaces per level and serves only debug output.
        /// </summary>
        public void setMathType_recur(string indent, ref bool nextIsSign, bool debug_this)
        {
            setMathTypeStuff(indent, ref nextIsSign, debug_this);

            if (HasChildren())
            {
                // Children are visited from an array snapshot taken here rather than from the
                // child list itself.
                MyBase[] ch_kids = ChildListToArray();

                foreach (MyBase kid in ch_kids)
                {
                    kid.setMathType_recur(indent + "    ", ref nextIsSign, debug_this);
                }
            }
        }

        /// <summary>
        /// Only assigns math types across mb_start's subtree and prints a debug line; the expansion
        /// itself is done by the DoDistributive overloads.
        /// </summary>
        public static void Distribute(string indent, MyBase mb_start, bool debug_this)
        {
            mb_start.setMathType(indent, debug_this);
            if (debug_this)
                MyDebug.DPrint(sprintf("{0} combine two terms {1} ======================================", indent, mb_start?.namedPtr));
        }

        /// <summary>
        /// Replaces top in the tree with a node rebuilt from the token list. top's index and parent
        /// are read before RemoveMe is called. After MakeFromXml, the ref parameter points at the
        /// new node, which is re-added under the same parent at the same index. The caller's top
        /// therefore changes identity.
        /// </summary>
        public static void makeNewMyBaseFromList(string indent, MyLinkedList<FencedToks> list, ref MyBase top, bool debug_this)
        {
            int my_idx = top.myIndex;
            MyBase my_parent = top._myParent;
            string my_element = top._myXmlElement;
            // Serializes top and parses it back into an XmlElement, so its outer element can be
            // kept while its content is swapped.
            XmlElement ans_ele = ML.Get_XmlDocElement(indent, ML.getXml(indent, top, false, false, false, false, false), false, false, false);
            // Every fenced token gets removeFences as true. The joined text becomes the element's
            // inner XML, and OuterXml then gives the kept outer element plus the new content for
            // MakeFromXml.
            string eq_str = getXml_tokens(indent, list.ToArray(), true, debug_this);
            ans_ele.InnerXml = eq_str;
            eq_str = ans_ele.OuterXml;
            if(debug_this)
                MyDebug.DPrint(sprintf("{0} dump rebuilt xml   org top: {1} ===============================================================", indent, top._namedPtr));
            top.RemoveMe(indent);
            top = ML.MakeFromXml(indent, eq_str, false);
            // The rebuilt node is typed with debugging forced on, regardless of debug_this.
            top?.setMathType( indent, true);
            top.DumpAll(indent, 0);
            // With no former parent, the rebuilt node is not attached anywhere; the caller still
            // receives it through top.
            my_parent?.myAddChild(indent, top, true, my_idx);
        }

        /// <summary>
        /// Concatenates each token's XML in array order; an empty array yields an empty string.
        /// Fenced tokens go through getXml_ftok, which receives removeFences, while plain tokens
        /// use getXml, which does not.
        /// </summary>
        public static string getXml_tokens(string indent, MyToken[] the_ary, bool removeFences, bool debug_this)
        {
            string the_xml = "";
            foreach (MyToken mt in the_ary)
            {
                if (mt is FencedToks)
                {
                    FencedToks ft = mt as FencedToks;
                    if(debug_this)
                        DebugStuff.MyDebug.DPrint(sprintf("{0} getXml for: {1}  {2}", indent, ft.namedPtr, ft.ToString_long()));
                    the_xml += ft.getXml_ftok(indent, removeFences, debug_this);
                }
                else
                {
                    if (debug_this)
                        DebugStuff.MyDebug.DPrint(sprintf("{0} getXml for: {1}  {2}", indent, mt.namedPtr, mt.ToString_long()));
                    the_xml += mt.getXml(indent, debug_this);
                }
            }
            return the_xml;
        }

        /// <summary>
        /// Types every base reachable from the token list. Fenced tokens are descended into with
        /// the indent three spaces deeper. Each base in a plain token's list gets its own
        /// setMathType walk with the sign flag starting false, so no flag state carries from one
        /// base to the next.
        /// </summary>
        public static void setMathType_All(string indent, MyLinkedList<MyToken> list, bool debug_this )
        {
            foreach (MyToken tok in list.ToArray())
            {
                if (tok is FencedToks)
                   setMathType_All( indent + "   ", (tok as FencedToks).tokenList, debug_this);
                else
                {
                    foreach (MyBase mb in tok.list.ToArray())
                        mb.setMathType(indent, debug_this, true);
                }
            }
        }

        /// <summary>
        /// Same walk for a list typed as FencedToks; each non-null element is a FencedToks, so its
        /// tokenList goes straight to the MyToken overload above.
        /// </summary>
        public static void setMathType_All(string indent, MyLinkedList<FencedToks> list, bool debug_this)
        {

            foreach (MyToken tok in list.ToArray())
            {
                if (tok is FencedToks)
                    setMathType_All(indent + "   ", (tok as FencedToks).tokenList, debug_this);
                else
                {
                    foreach (MyBase mb in tok.list.ToArray())
                        mb.setMathType(indent, debug_this, true);
                }
            }
        }

        /// <summary>
        /// Finishing sequence after expansion and combining. The order matters:
        /// makeNewMyBaseFromList replaces top by reference, so the layout and refresh that follow
        /// act on the rebuilt node, not on the removed one.
        /// </summary>
        public static void Math_CleanupAndFinish(string indent, MyLinkedList<FencedToks> fList, ref MyBase top, bool leaveParenedTerms, bool debug_this)
        {
            if (debug_this)
                MyDebug.DPrint(sprintf("{0} =======================================================================================================", indent));
            top.DumpAll(indent, 0);
            if (debug_this)
            {
                MyDebug.DPrint(sprintf("{0} =======================================================================================================", indent));

                MyDebug.DPrint(sprintf("{0} ============================= Math_Cleanup ============================================================", indent));
                MyDebug.DPrint(sprintf("{0} =======================================================================================================", indent));
            }
            // Math types are assigned across the whole list before doMath_Cleanup runs on it;
            // leaveParenedTerms is passed only to that cleanup.
            setMathType_All(indent, fList, debug_this);
            doMath_Cleanup(indent, fList, leaveParenedTerms, debug_this);

            if (debug_this)
            {
                MyDebug.DPrint(sprintf("{0} =======================================================================================================", indent));
                MyDebug.DPrint(sprintf("{0} ============================= makeNewMyBaseFromList ===================================================", indent));
                MyDebug.DPrint(sprintf("{0} =======================================================================================================", indent));
            }

            // The dumped text serves only the debug print below.
            string eq_test = DumpList_Fenced(indent, fList, false);
            if (debug_this)
                MyDebug.DPrint(sprintf("{0}  eq_str: {1} ", indent, eq_test));

            top.DumpAll(indent, 0);

            // After this call, top refers to the new node built from fList.
            makeNewMyBaseFromList(indent, fList, ref top, debug_this);

            if (debug_this)
            {
                MyDebug.DPrint(sprintf("{0} ======================================== Done =======================================================", indent));
                MyDebug.DPrint(sprintf("{0} ======================================== Done =======================================================", indent));
                MyDebug.DPrint(sprintf("{0} ======================================== Done =======================================================", indent));
            }

            // Size and layout are computed for the rebuilt node before the app is asked to redraw
            // it.
            top.CalcSizeLayout(indent, eDebug.Turn_Off);
            top.DumpAll(indent, 0);

            APP.RefreshMe(indent, top, false);
        }

        // Objects to multiply
        public static FencedToks DoDistributive(string indent, MyToken left, MyToken right, bool debug_this = true)
        {
            // Each side becomes a token list. A fenced token contributes its tokenList; anything
            // else becomes a new one-element list. So a plain a times the group (c + d) yields the
            // products a·c and a·d.
            MyLinkedList<MyToken> list_left;
            if (left is FencedToks)
                list_left = (left as FencedToks).tokenList;
            else
            {
                list_left = new MyLinkedList<MyToken>("");
                list_left.Add(left);
            }

            MyLinkedList<MyToken> list_right;
            if (right is FencedToks)
                list_right = (right as FencedToks).tokenList;
            else
            {
                list_right = new MyLinkedList<MyToken>("");
                list_right.Add(right);
            }

            return DoDistributive(indent, list_left, list_right, debug_this);
        }

        /// <summary>
        /// Returns a new FencedToks built from tok. A fenced tok is cloned whole. Any other tok is
        /// cloned and placed inside a new fence marked isWrapper. The clone is given
        /// invisible-times when tok has it, and implied-plus when tok has it or is a plus operator.
        /// </summary>
        public static FencedToks getFencedClone(string indent, MyToken tok)
        {
            FencedToks fenced_clone = null;

            if (tok is FencedToks)
            {
                fenced_clone = (tok as FencedToks).CloneMe(indent);
            }
            else
            {
                fenced_clone = new FencedToks(indent);
                MyToken tok_clone = tok.CloneMe(indent);
                if (tok.isInvisibleTimes)
                    tok_clone.setisInvisibleTimes(indent, true);
                if (tok.isImpliedPlus || tok.isOp_Plus)
                    tok_clone.setisImpliedPlus(indent, true);
                fenced_clone.Add(indent, tok_clone);
                fenced_clone.isWrapper = true;
            }

            return fenced_clone;
        }

        /// <summary>
        /// Builds a FencedToks list in the same order. Elements that already are FencedToks are
        /// added as the same objects; others are wrapped by a new FencedToks built around them.
        /// Each element is printed even when debug_this is false.
        /// </summary>
        public static MyLinkedList<FencedToks> AddFencedWrappers( string indent, MyLinkedList<MyToken> list, bool debug_this = true)
        {
            MyLinkedList<FencedToks> result_list = new MyLinkedList<FencedToks>("");


            // Iterate over the left tokens
            if (debug_this)
                MyDebug.DPrint( sprintf("{0} =============================================================================================================", indent) );
            foreach (MyToken left in list.ToArray())
            {
                DebugStuff.MyDebug.DPrint(sprintf("{0}    Left:   {1}   {2}"
                    , indent, left.namedPtr, left.ToString_long()));
                if (left is FencedToks)
                {
                    result_list.Add(left as FencedToks);          
                }
                else
                {
                    // making a wrapper around the token
                    result_list.Add( new FencedToks(indent, left));
                }
            } // foreach (MyToken left in list)
            if (debug_this)
                MyDebug.DPrint(sprintf("{0} =============================================================================================================", indent));

            return result_list;
        }

        /// <summary>
        /// Returns a fenced token based on the distributive property
        /// </summary>
        /// <param name="indent"></param>
        /// <param name="list_left"></param>
        /// <param name="list_right"></param>
        /// <returns></returns>
        public static FencedToks DoDistributive(string indent, MyLinkedList<MyToken> list_left, MyLinkedList<MyToken> list_right, bool debug_this = true)
        {
            // Stays null unless both sides have at least one term; it is created when the first
            // product is made.
            FencedToks result = null;

            MyLinkedList<FencedToks> fenced_left = AddFencedWrappers(indent, list_left, debug_this);
            MyLinkedList<FencedToks> fenced_right = AddFencedWrappers(indent, list_right, debug_this);
            
            if (debug_this)
                MyDebug.DPrint(sprintf("{0} =============================================================================================================", indent));

            // Iterate over the left tokens
            MyForEach_FToks fe_left = new MyForEach_FToks(fenced_left.ToArray());
            // This loop and the next only print the wrapped terms with their index and operator;
            // they change nothing.
            while( fe_left.inRange )
            {
                FencedToks left = fe_left.current;
                DebugStuff.MyDebug.DPrint( sprintf("{0}    Left[{1}]:   {2}  [{3}]  {4}", indent, fe_left.currentIdx, left.namedPtr, left.myOperator(), left.ToString_long() ) );
                fe_left.next();
            }

            if (debug_this)
                MyDebug.DPrint(sprintf("{0} =============================================================================================================", indent));

            // Iterate over the right tokens
            MyForEach_FToks fe_right = new MyForEach_FToks(fenced_right.ToArray());
            while ( fe_right.inRange )
            {
                FencedToks right = fe_right.current;
                DebugStuff.MyDebug.DPrint( sprintf("{0}    Right[{1}]:   {2}  [{3}]  {4}", indent, fe_right.currentIdx, right.namedPtr, right.myOperator(), right.ToString_long() ));
                fe_right.next();
            }
            if (debug_this)
                MyDebug.DPrint(sprintf("{0} =============================================================================================================", indent));

            // Iterate over the left tokens
            MyForEach_FToks fe_left2 = new MyForEach_FToks(fenced_left.ToArray());
            // Forms every left-by-right product in left-major order, so m terms times n terms
            // gives m·n products. For (a + b)(c + d), the wrappers are [a],[b] and [c],[d], and
            // result receives four terms: a·c, a·d, b·c, b·d.
            while ( fe_left2.inRange )
            {
                MyToken left = fe_left2.current;

                // Iterate over the right tokens
                MyForEach_FToks fe_right2 = new MyForEach_FToks(fenced_right.ToArray());
                while ( fe_right2.inRange )
                {
                    MyToken right = fe_right2.current;

                    // Create a new FencedToks for each multiplication of left and right tokens

                    DebugStuff.MyDebug.DPrint(sprintf("{0} Multiply for distributive:  {1} {2}    [times]    {3} {4}", indent, left.namedPtr, left.ToString_long(), right.namedPtr, right.ToString_long()));
                    // Each factor is a new FencedToks from getFencedClone. Implied-plus is cleared
                    // on both because they sit inside one term. The right factor is marked
                    // invisible-times so it reads as multiplying the left one.
                    FencedToks fenced_clone_left = getFencedClone(indent, left);
                    fenced_clone_left.setisImpliedPlus(indent, false);

                    FencedToks fenced_clone_right = getFencedClone(indent, right);
                    fenced_clone_right.setisImpliedPlus(indent, false);
                    fenced_clone_right.setisInvisibleTimes(indent, true);

                    FencedToks new_FencedToks = new FencedToks(indent);

                    // The product itself is flagged implied-plus, so consecutive products in
                    // result read as a sum.
                    new_FencedToks.setisImpliedPlus(indent, true);

                    // Add the left and right tokens to the new FencedToks
                    new_FencedToks.Add(indent, fenced_clone_left);
                    new_FencedToks.Add(indent, fenced_clone_right);

                    // Add the new FencedToks to the result
                    if (result == null)
                    {
                        result = new FencedToks(indent);
                        new_FencedToks.setisImpliedPlus(indent, true);
                    }
                    result.Add(indent, new_FencedToks);

                    fe_right2.next();
                }
                fe_left2.next();
            }

            if (debug_this)
            {
                DebugStuff.MyDebug.DPrint(sprintf("{0}result: {1}   {2}", indent, result.namedPtr, result.ToString()));
            }
            return result;
        }

        /// <summary>
        /// Expands adjacent groups under top and writes the result back. The steps are: collect the
        /// fenced sequence, fold it pairwise from the left, combine numeric products, combine
        /// repeated variables, then run Math_CleanupAndFinish. That last step replaces top through
        /// the ref parameter.
        /// </summary>
        public static void DoDistributive(string indent, ref MyBase top, bool debug_this = true)
        {
            if (debug_this)
                MyDebug.DPrint(sprintf("{0} Start:  top {1} ===============================================================", indent, top._namedPtr));

            top.DumpAll(indent, 0);

            // left and right are part of list containers
            // each might contain fenced tokens
            // each list might contain operators found from the expression:
            // (a + b)(c + d)

            // Get list of Fenced tokens sequence from top to bottom
            FencedToks ft_topmost;
            // eq_text keeps the text from before expansion for the before-and-after debug prints.
            MyLinkedList<FencedToks> list_left = Math_GetFencedToks(indent, top, out ft_topmost, debug_this);
            string eq_text = DumpList_Fenced(indent, list_left, false);
            string eq_text_new;

            if (debug_this)
            {
                MyDebug.DPrint(sprintf("{0} ===================================================================================================", indent));
                // [Plus] and [Neg] markers in the dump are turned into readable signs only for
                // printing.
                MyDebug.DPrint(sprintf("{0} eq_text:        {1}", indent, eq_text?.Replace("[Plus]", " + ")?.Replace("[Neg]", "-").Replace("+", " + ")));
                MyDebug.DPrint(sprintf("{0} ===================================================================================================", indent));
            }

            // Do the actual multiplication.......
            // multiply sequential sequences

            if (debug_this)
            {
                MyDebug.DPrint(sprintf("{0} ================= Do the actual distribution ================================================================", indent));
                MyDebug.DPrint(sprintf("{0} ================= Do the actual distribution ================================================================", indent));
                MyDebug.DPrint(sprintf("{0} ================= Do the actual distribution ================================================================", indent));
            }

            // Each pass scans adjacent pairs from the front and multiplies the first pair for
            // which DoDistributive returns a product. It replaces the pair with that product and
            // restarts from the front. Example: [(a + b), (c + d), (e)] becomes [P, (e)], where P
            // holds four products, and then [Q] with Q = P times (e). The loop ends when a full
            // pass makes no product, which happens once one group remains or every pair involves a
            // group with no terms.
            bool keepDoing = true;
            while (keepDoing)
            {
                keepDoing = false;
                FencedToks left = null;

                if (debug_this)
                    MyDebug.DPrint(sprintf("{0} {1}.Count: {2}  =================================================================================", indent, list_left?.namedPtr, list_left?.Count));
                foreach (FencedToks right in list_left.ToArray())
                {
                    if (debug_this)
                        MyDebug.DPrint(sprintf("{0} {1}       ", indent, right.ToString_long() ));
                    if (left != null)
                    {
                        // multiply...................
                        FencedToks ft_new = DoDistributive(indent, left, right);
                        if (ft_new != null)
                        {
                            // insert the new one
                            int indx = list_left.IndexOf(left);
                            list_left.InsertAt(ft_new, indx);
                            list_left.Remove(left);
                            list_left.Remove(right);
                            keepDoing = true;
                            break;
                        }
                    }
                    // Slides the pair window: the current group becomes the left factor for the
                    // next one.
                    left = right;

                } // foreach (FencedToks right in list_left.ToArray())
            } // while (keepDoing)



            // current status    
            eq_text_new = DumpList_Fenced(indent, list_left, false);

            if (debug_this)
            {
                MyDebug.DPrint(sprintf("{0} ===================================================================================================", indent));
                MyDebug.DPrint(sprintf("{0} eq_text:        {1}", indent, eq_text?.Replace("[Plus]", " + ")?.Replace("[Neg]", "-").Replace("+", " + ")));
                MyDebug.DPrint(sprintf("{0} eq_text_new:    {1}", indent, eq_text_new?.Replace("[Plus]", " + ")?.Replace("[Neg]", "-").Replace("+", " + ")));
                MyDebug.DPrint(sprintf("{0} ===================================================================================================", indent)); 
            }

            // The distribution finished creating the list
            // This is the cleanup section
            // first combine the simple multiplication (2 * 3)
            Math_combineMult(indent, null, list_left, debug_this);

            // current status  
            eq_text_new = DumpList_Fenced(indent, list_left, false);

            if (debug_this)
            {
                MyDebug.DPrint(sprintf("{0} ===================================================================================================", indent));
                MyDebug.DPrint(sprintf("{0} eq_text:        {1}", indent, eq_text?.Replace("[Plus]", " + ")?.Replace("[Neg]", "-").Replace("+", " + ")));
                MyDebug.DPrint(sprintf("{0} eq_text_new:    {1}", indent, eq_text_new?.Replace("[Plus]", " + ")?.Replace("[Neg]", "-").Replace("+", " + ")));
                MyDebug.DPrint(sprintf("{0} ===================================================================================================", indent)); 
            }

            // combine multiple variables  example:  x * x  becomes xˆ2
            Math_combineVars(indent, list_left, debug_this);

            // current status 
            eq_text_new = DumpList_Fenced(indent, list_left, false);

            if (debug_this)
            {
                MyDebug.DPrint(sprintf("{0} ===================================================================================================", indent));
                MyDebug.DPrint(sprintf("{0} eq_text:        {1}", indent, eq_text?.Replace("[Plus]", " + ")?.Replace("[Neg]", "-").Replace("+", " + ")));

                MyDebug.DPrint(sprintf("{0} eq_text_new:    {1}", indent, eq_text_new?.Replace("[Plus]", " + ")?.Replace("[Neg]", "-").Replace("+", " + ")));

                MyDebug.DPrint(sprintf("{0} ===================================================================================================", indent)); 
            }

            if (debug_this)
            {
                MyDebug.DPrint(sprintf("{0} =======================================================================================================", indent));
                MyDebug.DPrint(sprintf("{0} ============================= Math_CleanupAndFinish ===================================================", indent));
                MyDebug.DPrint(sprintf("{0} =======================================================================================================", indent));
            }
            // Parenthesized terms are kept during the final cleanup of the expanded list.
            bool leaveParenedTerms = true;
            Math_CleanupAndFinish(indent, list_left, ref top, leaveParenedTerms, debug_this);
        }
    }
}
