/*
 * Runs rewrite passes over a math expression held as a MyBase tree. Each Do* entry point loads the
 * tree under top into a linked list of FencedToks through Math_GetFencedToks and loadMyTokens,
 * applies one step (combining added terms, combining products, removing parentheses, or nothing),
 * then passes the list and top by reference to Math_CleanupAndFinish, so the caller's top can be
 * replaced. pushFencedToks and popFencedToks keep a stack of enclosing fences: every push must be
 * matched by a pop to get back to the outer group. The Dump and Validate helpers print or assert
 * token lists for debugging, with caller details taken from the Caller* attributes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Security.Principal;
using System.Security.Policy;
using MathNet.Numerics.Statistics;
using System.Runtime.CompilerServices;

using DebugStuff;
using static DebugStuff.Global;
using static FenvaTra.APP;

namespace FenvaTra
{
    /// <summary>
    /// a base class that contains the math parsing methods
    /// </summary>
    public abstract partial class MyBase : MyUniveralBase
	{
        /*************************** static methods ***************************/

        public static void DoCombineForAdd(string indent, ref MyBase top, bool debug_this = true)
        {
            // Rewrites the tree under top by grouping added terms. It loads a fenced list, runs
            // Parse_ForCombineAdd on that list, then rebuilds through Math_CleanupAndFinish. top
            // is passed by ref because the cleanup step receives it by ref and can hand back a
            // different node. With debug_this set, this trace line and the next read
            // top._myParent.namedPtr, so tracing expects top to have a parent.
            if (debug_this) MyDebug.DPrint(sprintf("{0} Start:  top {1} ===============================================================", indent, top._namedPtr));

            if (debug_this) MyDebug.DPrint(sprintf("{0} top._myParent {1}", indent, top._myParent.namedPtr));
         

            if (debug_this) MyDebug.DPrint(sprintf("{0} ===================================================================================================", indent));
            
            if (debug_this) MyDebug.DPrint(sprintf("{0} ================== Math_GroupAddedTerms ===========================================================", indent));
            
            if (debug_this) MyDebug.DPrint(sprintf("{0} ===================================================================================================", indent));

            // top_ftok is the root fence built by loadMyTokens. The add pass here works only on
            // the flattened list, so the root is not used afterwards.
            var fList = Math_GetFencedToks(indent, top, out var top_ftok, debug_this);

            // Runs whether or not debug_this is set. The false argument is passed straight through
            // to DumpList_Fenced.
            DumpList_Fenced(indent, fList, false);

            if (debug_this) MyDebug.DPrint(sprintf("{0} =======================================================================================================", indent));

            if (debug_this) MyDebug.DPrint(sprintf("{0} ============================= Math_combineAdd List ====================================================", indent));
            if (debug_this) MyDebug.DPrint(sprintf("{0} =======================================================================================================", indent));

            Parse_ForCombineAdd(indent, fList, debug_this);

            if (debug_this) MyDebug.DPrint(sprintf("{0} =======================================================================================================", indent));

            if (debug_this) MyDebug.DPrint(sprintf("{0} ============================= Math_CleanupAndFinish ===================================================", indent));
            if (debug_this) MyDebug.DPrint(sprintf("{0} =======================================================================================================", indent));

            // clipOn is fixed at false for every entry point in this file that calls
            // Math_CleanupAndFinish.
            bool clipOn = false;
            // Last step: the list, possibly restructured, is handed to Math_CleanupAndFinish,
            // which receives top by ref.
            Math_CleanupAndFinish(indent, fList, ref top, clipOn, debug_this);
        }

        public static void DoCombineForMult(string indent, ref MyBase top, bool debug_this = true)
        {
            // Same load-transform-finish sequence as DoCombineForAdd, but the middle step is
            // Math_combineMult. Unlike the add pass, it needs the root fence top_ftok as well as
            // the list.
            if (debug_this) MyDebug.DPrint(sprintf("{0} Start:  top {1} ===============================================================", indent, top._namedPtr));

            if (debug_this) MyDebug.DPrint(sprintf("{0} ===================================================================================================", indent));
            
            if (debug_this) MyDebug.DPrint(sprintf("{0} ================== Math_GroupAddedTerms ===========================================================", indent));
            
            if (debug_this) MyDebug.DPrint(sprintf("{0} ===================================================================================================", indent));

            var fList = Math_GetFencedToks(indent, top, out var top_ftok, debug_this);

            // The assertion comes after the tokens are loaded, so a top without a parent is
            // reported only once loading has already run.
            MyDebug.DoAssert(top.hasParent, "must have parent here A.", "DoCombineForMult");


            if (debug_this) MyDebug.DPrint(sprintf("{0} ===============================================================================================", indent));
            
            if (debug_this) MyDebug.DPrint(sprintf("{0} ================== Parse_ForCombineMult =======================================================", indent));
            
            if (debug_this) MyDebug.DPrint(sprintf("{0} ===============================================================================================", indent));

            DumpList_Fenced(indent, fList, false);

            if (debug_this) MyDebug.DPrint(sprintf("{0} ===================================================================================================", indent));

            if (debug_this) MyDebug.DPrint(sprintf("{0} ============================= Math_combineMult ====================================================", indent));
            if (debug_this) MyDebug.DPrint(sprintf("{0} ===================================================================================================", indent));


            // Both the root fence and the flat list go to Math_combineMult, which is why
            // loadMyTokens returns top_ftok through an out parameter.
            Math_combineMult(indent, top_ftok, fList, debug_this);

            // Prints the list a second time, after combining, so it can be compared with the dump
            // before the step.
            if (debug_this) DumpList_Fenced(indent, fList, false);

            if (debug_this) MyDebug.DPrint(sprintf("{0} =======================================================================================================", indent));

            if (debug_this) MyDebug.DPrint(sprintf("{0} ============================= Math_CleanupAndFinish ===================================================", indent));
            if (debug_this) MyDebug.DPrint(sprintf("{0} =======================================================================================================", indent));

            bool clipOn = false;
            Math_CleanupAndFinish(indent, fList, ref top, clipOn, debug_this);
        }

        /// <summary>
        /// Overload for a caller that already holds a loaded list and its root fence. It runs only
        /// Math_combineMult. It neither loads from a tree nor calls Math_CleanupAndFinish, so both
        /// of those steps are left to the caller. The cleanup banner printed at the end is output
        /// only.
        /// </summary>
        public static void DoCombineForMult(string indent, FencedToks top_ftok, MyLinkedList<FencedToks> fList, bool debug_this = true)
        {
            if (debug_this) MyDebug.DPrint(sprintf("{0} Start:  ===============================================================", indent));

            DumpList_Fenced(indent, fList, false);


            if (debug_this) MyDebug.DPrint(sprintf("{0} ===================================================================================================", indent));

            if (debug_this) MyDebug.DPrint(sprintf("{0} ============================= Math_combineMult ====================================================", indent));
            if (debug_this) MyDebug.DPrint(sprintf("{0} ===================================================================================================", indent));


            Math_combineMult(indent, top_ftok, fList, debug_this);


            if (debug_this) MyDebug.DPrint(sprintf("{0} =======================================================================================================", indent));

            if (debug_this) MyDebug.DPrint(sprintf("{0} ============================= Math_CleanupAndFinish ===================================================", indent));
            if (debug_this) MyDebug.DPrint(sprintf("{0} =======================================================================================================", indent));
        }

        /// <summary>
        /// Shared loading step for every Do* entry point. It builds the fenced list from top with
        /// loadMyTokens and returns the root fence through top_ftok.
        /// </summary>
        public static MyLinkedList<FencedToks> Math_GetFencedToks(string indent, MyBase top, out FencedToks top_ftok, bool debug_this = true)
        {
            MyLinkedList<FencedToks>  fList = loadMyTokens(indent, top, out top_ftok, debug_this);

            // The raw and formatted dumps run even when debug_this is false. Only the readable
            // print below depends on the flag.
            DumpList_Fenced_raw(indent, fList, false);

            string list_string = DumpList_Fenced(indent, fList, false);
            // Turns the dump's [Plus] and [Neg] labels into " + " and "-" so the line reads like
            // the expression. The ?. operators mean a null dump prints only the indent.
            if (debug_this)
                MyDebug.DPrint(sprintf("{0}  {1}", indent, list_string?.Replace("[Plus]", " + ")?.Replace("[Neg]", "-")));
            if (debug_this) MyDebug.DPrint(sprintf("{0} ===================================================================================================", indent));

            return fList;
        }

        /// <summary>
        /// Loads the tree and sends it straight to Math_CleanupAndFinish with no transformation
        /// between the two, so the only changes come from loading and cleanup.
        /// </summary>
        public static void DoCleanup(string indent, ref MyBase top, bool debug_this = true)
        {
            if (debug_this) MyDebug.DPrint(sprintf("{0} Start:  top {1} ===============================================================", indent, top._namedPtr));

            // Unlike the other entry points, this full tree dump is not guarded by debug_this.
            top.DumpAll(indent, 0, true);

            var fList = Math_GetFencedToks(indent, top, out var top_ftok, debug_this);

            if (debug_this) MyDebug.DPrint(sprintf("{0} {1}.Count: {2}  =================================================================================", indent, fList?.namedPtr, fList?.Count));

            if (debug_this) MyDebug.DPrint(sprintf("{0} =======================================================================================================", indent));

            if (debug_this) MyDebug.DPrint(sprintf("{0} ============================= Math_CleanupAndFinish ===================================================", indent));
            if (debug_this) MyDebug.DPrint(sprintf("{0} =======================================================================================================", indent));

            bool clipOn = false;
            Math_CleanupAndFinish(indent, fList, ref top, clipOn, debug_this);
        }

        /// <summary>
        /// Same sequence as the combine passes, with ParseMath_removeParens as the middle step
        /// working on the flat list.
        /// </summary>
        public static void DoRemoveParens(string indent, ref MyBase top, bool debug_this = true)
        {
            if (debug_this) MyDebug.DPrint(sprintf("{0} Start:  top {1} ===============================================================", indent, top._namedPtr));

            var fList = Math_GetFencedToks(indent, top, out var top_ftok, debug_this);
            // Dumps the tree after loading, which allows for any change setMathType made inside
            // loadMyTokens.
            if (debug_this) top.DumpAll(indent, 0, true);

            ParseMath_removeParens(indent, fList, debug_this);

            if (debug_this) MyDebug.DPrint(sprintf("{0} ===================================================================================================", indent));

            if (debug_this) MyDebug.DPrint(sprintf("{0} =======================================================================================================", indent));

            if (debug_this) MyDebug.DPrint(sprintf("{0} ============================= Math_CleanupAndFinish ===================================================", indent));
            if (debug_this) MyDebug.DPrint(sprintf("{0} =======================================================================================================", indent));

            bool clipOn = false;
            Math_CleanupAndFinish(indent, fList, ref top, clipOn, debug_this);
        }

        /// <summary>
        /// Asserts that every token in the list passes isValid. Each failure raises its own
        /// assertion with the token's long form. Nothing is checked unless APP.isNonZero(list, 1)
        /// holds.
        /// </summary>
        public static void Validate_List_Tokens(string indent, MyLinkedList<MyToken> list)
        {
            if (APP.isNonZero(list, 1))
            {
                // Walks an array copy of the list instead of the linked list itself.
                MyToken[] tlist = list.ToArray();
                for (int i = 0; i < tlist.Length; i++)
                {
                    MyDebug.DoAssert(tlist[i].isValid(indent), "Invalid token: " + tlist[i].ToString_long(), "Validate_List_Tokens");
                }
            }
        }

        /// <summary>
        /// Prints a token list in two forms and returns the first. One line joins every token's
        /// labelled form, printed with [Plus] and [Neg] replaced. Then each token gets its own
        /// line, indented by brace depth. The returned string keeps the raw labels. The result is
        /// "" when APP.isNonZero(list, 1) does not hold.
        /// </summary>
        public static string DumpList_Tokens(string indent, MyLinkedList<MyToken> list,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0
          )
        {
            if (APP.isNonZero(list, 1))
            {
                // The Caller* attribute values are passed on so the header shows where the dump
                // was requested from.
                MyDebug.DPrint_whereFrom(Global.sprintf("{0}{1}    DumpList_Tokens ^^^^^^^^  count: {2} ^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^", indent, list.namedPtr, list.Count), debugPrint: false, memberName, sourceFilePath, sourceLineNumber);
                bool label = true;
                var list_string = new StringBuilder();
                list_string.AppendFormat("       ");
                MyToken[] tlist = list.ToArray();
                for (int i = 0; i < tlist.Length; i++)
                {
                    list_string.AppendFormat("{0}", tlist[i].ToString(label));
                }
                // The replacements apply only to this printed copy; list_string itself is left
                // unchanged.
                MyDebug.DPrint(Global.sprintf("{0}{1}  {2}", indent, list.namedPtr, list_string.ToString().Replace("[Plus]", " + ").Replace("[Neg]", "-")), debugPrint: false);

                string indentT = "";
                int indentLevel = 0;

                for (int i = 0; i < tlist.Length; i++)
                {
                    // Depth drops before a right brace is indented and rises after a left brace,
                    // so each pair lines up. For "(", "a", ")": "(" at depth 0, "a" at depth 1
                    // (three spaces), ")" back at depth 0.
                    if (tlist[i].isRightBrace) indentLevel--;

                    indentT = getIndent(indentLevel);
                    if (tlist[i].isLeftBrace) indentLevel++;

                    MyDebug.DPrint(Global.sprintf("{0}========: {1} {2}        {3}        {4}  {5}", indent, tlist[i].namedPtr, indentT, tlist[i].ToString(false), tlist[i].isSign ? "isSign" : "",
                      tlist[i].isInsertedForParser ? "inserted" : ""), debugPrint: false);

                    // isValid is called for every printed token, and its result is not used here.
                    tlist[i].isValid(indent);
                }

                MyDebug.DPrint(Global.sprintf("{0}`````````````````````````````````````````````````````````````````````````````````````````````", indent), debugPrint: false);
                return list_string.ToString();
            }
            return "";
        }

        /// <summary>
        /// Returns three spaces per nesting level, for example 2 gives six spaces. Zero or a
        /// negative count gives "" because the loop body never runs.
        /// </summary>
        private static string getIndent(int num)
        {
            string indentT = "";
            for (int i = 0; i < num; i++)
            {
                indentT += "   ";
            }
            return indentT;
        }

        /// <summary>
        /// Debug dump of a FencedToks list. It prints a header with the count, then one line
        /// joining every fence's labelled form, then one line per fence with its short and long
        /// forms. Every print carries the original caller's member, file and line.
        /// </summary>
        public static void Dump_List(string indent, MyLinkedList<FencedToks> list,
          [CallerMemberName] string memberName = "",
          [CallerFilePath] string sourceFilePath = "",
          [CallerLineNumber] int sourceLineNumber = 0
          )
        {
            if (APP.isNonZero(list, 1))
            {
                MyDebug.DPrint_whereFrom(Global.sprintf("{0}^^^^^^^^ {1}   count: {2} ^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^", indent, list.namedPtr, list.Count), debugPrint: false, memberName, sourceFilePath, sourceLineNumber);

                bool label = true;
                var list_string = new StringBuilder();
                list_string.AppendFormat("{0}       ", list.namedPtr);
                // Each pass builds its own array copy of the list and iterates it with MyForEach.
                var forEach = new MyForEach<FencedToks>(list.ToArray(), false, -1);
                while (forEach.inRange)
                {
                    FencedToks ftok = forEach.current;
                    list_string.AppendFormat("{0}", ftok.ToString(label));
                    forEach.next();
                }
                MyDebug.DPrint(Global.sprintf("{0}   {1}", indent, list_string.ToString()), memberName: memberName, sourceFilePath: sourceFilePath, sourceLineNumber: sourceLineNumber, debugPrint: false);
                {
                    MyForEach<FencedToks> forEach2 = new MyForEach<FencedToks>(list.ToArray(), false, -1);
                    while (forEach2.inRange)
                    {
                        FencedToks ftok = forEach2.current;
                        MyDebug.DPrint(Global.sprintf("{0}{1}         {2}       {3}", indent, ftok.namedPtr, ftok.ToString(), ftok.ToString_long()), memberName: memberName, sourceFilePath: sourceFilePath, sourceLineNumber: sourceLineNumber, debugPrint: false);
                        forEach2.next();
                    }
                }
                MyDebug.DPrint(Global.sprintf("{0}`````````````````````````````````````````````````````````````````````````````````````````````", indent), memberName: memberName, sourceFilePath: sourceFilePath, sourceLineNumber: sourceLineNumber, debugPrint: false);
            }
        }

        /// <summary>
        /// Opens a nested group while building fences. It creates an empty fence, adds it as a
        /// child of the current fence, and pushes the current fence so popFencedToks can return to
        /// it. The new fence is returned and becomes the caller's current fence. If Current_ftok is
        /// null, the new fence is neither attached nor pushed, so the caller ends up with a
        /// detached fence.
        /// </summary>
        public static FencedToks pushFencedToks(ref string indent, FencedToks Current_ftok, MyStackList<FencedToks> fenceStack, bool lastTokisMultiply, bool debug_this,
          [CallerMemberName] string m = "",
          [CallerFilePath] string f = "",
          [CallerLineNumber] int l = 0)
        {
            FencedToks fenceIn = Current_ftok;

            // add nested fence
            FencedToks nested_ftok = new FencedToks(indent, list: null);
            // A group that directly follows a multiply token is marked as joined by an invisible
            // times sign, so implicit products such as 2(x+1) keep their operator.
            if (lastTokisMultiply == true)
            {
                nested_ftok.__isInvisibleTimes = true;
            }

            // The child is added before the push, so the enclosing fence already holds the nested
            // group when parsing moves into it.
            fenceIn?.Add(indent, nested_ftok, debug_this: MyToken.debug_verbose);

            if (Current_ftok != null)
            {
                fenceStack.Push(Current_ftok);
                if (debug_this) MyDebug.DPrint(Global.sprintf("{0} push: {1}         Count: {2}", indent, Current_ftok.namedPtr, fenceStack.Count), memberName: m, sourceFilePath: f, sourceLineNumber: l, debugPrint: false);
            }

            return nested_ftok;
        }

        /// <summary>
        /// Closes the current group by popping and returning the enclosing fence that the matching
        /// pushFencedToks saved. Calls must be balanced with pushes.
        /// </summary>
        public static FencedToks popFencedToks(ref string indent, MyStackList<FencedToks> fenceStack, bool debug_this,
          [CallerMemberName] string m = "",
          [CallerFilePath] string f = "",
          [CallerLineNumber] int l = 0)
        {
            FencedToks fenceIn = fenceStack.Pop();

            // fenceIn?.namedPtr keeps the trace line from throwing if a null entry is popped.
            if (debug_this) MyDebug.DPrint(Global.sprintf("{0}                     pop: {1}         Count: {2}", indent, fenceIn?.namedPtr, fenceStack.Count), memberName: m, sourceFilePath: f, sourceLineNumber: l, debugPrint: false);

            return fenceIn;
        }

        /// <summary>
        /// Flattens the tree under top into a list of FencedToks. setMathType runs on the tree
        /// first, then a fresh root fence is filled by loadFToks_recur. The root's tokenList is
        /// then converted into the returned list.
        /// </summary>
        public static MyLinkedList<FencedToks> loadMyTokens(string indent, MyBase top, out FencedToks top_ftok, bool debug_this)
        {
            // Runs before the walk, so loadFToks_recur sees the tree with its math types already
            // set.
            top.setMathType(indent, debug_this);
            if (debug_this) top.DumpAll(indent, 0, true);

            // The root fence starts with no list. setisImpliedPlus(false) clears the implied-plus
            // setting on the outermost group.
            top_ftok = new FencedToks(indent, list: null);
            top_ftok.setisImpliedPlus(indent, false);

            if (debug_this) MyDebug.DPrint(Global.sprintf("{0} call loadFToks_recur: {1}", indent, top_ftok?.namedPtr));

            // Starts the walk at top with a null third argument and top_ftok passed in both fence
            // positions, so the root is both the starting and the current fence.
            loadFToks_recur(indent, top, null, top_ftok, top_ftok, debug_this);

            // The out parameter still refers to the root fence, so callers such as
            // Math_combineMult can use it together with the converted list.
            return FencedToks.convertListToFencedToks(indent, top_ftok.tokenList, false);
        }
    }

}
