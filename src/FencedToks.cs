/*
 * Represents a grouped part of a math expression as a token that owns an ordered list of child
 * tokens, some of which are FencedToks themselves, forming a tree. Flags on each node (fenced,
 * fenced-negative, implied plus, invisible times, fraction) decide how the tree is printed as
 * text, written out as MathML by getXml_ftok, and broken into parts. sort_tokenList reorders
 * children in place. combine_MyTokens and combine_FencedToks sort first and then move leading
 * plain tokens from one sibling group into another. The static extractComponents peels off
 * single-child nesting and handles fractions; the instance extractComponents reduces a
 * non-fraction group to a coefficient, a variable stack and leftover tokens. CloneMe, Dump,
 * getXml_ftok and sort_tokenList cast nested children to FencedToks, because these members are
 * declared without override and a MyToken-typed call would bind to the base version.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;
using DebugStuff;



namespace FenvaTra
{
    public class FencedToks : MyToken
    {

        /// <summary>
        /// Ordered children of this group. Every read, sort, insert and removal in the class works
        /// on this list, and only setTokenList assigns it.
        /// </summary>
        private MyLinkedList<MyToken> ___tokenList = null;

    /// <summary>
    /// Backing value for pendingRemoveTerm; the property setter logs each assignment.
    /// </summary>
    private bool ___pendingRemoveTerm = false;

    /// <summary>
    /// Null until the ___isFencedNegative property creates it on first access.
    /// </summary>
    private get_set<bool> this___isFencedNegative = null;

    /// <summary>
    /// Marks a fraction node, whose list is expected to hold exactly a numerator and then a
    /// denominator. Add, ToString_long, getXml_ftok and the static extractComponents all depend on
    /// that shape.
    /// </summary>
    public bool isFraction;



        #region Constructor

        /// <summary>
        /// Wraps a single token: the new group is marked as a wrapper and tok becomes its only
        /// child. When list is given, the group is appended to it and records it in tok_listImOn,
        /// so callers can build and attach in one step.
        /// </summary>
        public FencedToks(string indent, MyToken tok, MyLinkedList<MyToken> list = null)
        {
            // Set first, because sort_tokenList and combine_MyTokens test isFencedToks rather than
            // the runtime type to recognise a group.
            isFencedToks = true;
            // The child list must exist before the Add call below, which appends to it.
            setTokenList(indent, new MyLinkedList<MyToken>(this.namedPtr));


            this.isWrapper = true;

            this.Add(indent, tok);

            // Attaching is optional. With list null the group stands alone, which is how CloneMe
            // and convertListToFencedToks create theirs.
            if (list != null)
            {
                this.tok_listImOn = list;
                list.Add(this);
            }
        }





        /// <summary>
        /// Creates an empty group. Unlike the wrapping constructor it neither sets isWrapper nor
        /// adds a child; CloneMe uses this form and fills the children itself.
        /// </summary>
        public FencedToks(string indent, MyLinkedList<MyToken> list = null, bool debug_this = false)
        {

            isFencedToks = true;
            setTokenList(indent, new MyLinkedList<MyToken>(this.namedPtr));

            if (list != null)
            {
                this.tok_listImOn = list;
                list.Add(this);
            }
        }

        #endregion Constructor

    public MyLinkedList<MyToken> tokenList       { get { return ___tokenList;} }
    /// <summary>
    /// Installs the given list object itself as the child list, so a later change made through
    /// either reference is seen by both.
    /// </summary>
    public void setTokenList(string indent, MyLinkedList<MyToken> list) { ___tokenList = list; }
    /// <summary>
    /// Builds a new MyToken list holding the same FencedToks objects, renamed as in
    /// castListToMyToks. A null argument leaves the group with a null child list.
    /// </summary>
    public void setTokenList(string indent, MyLinkedList<FencedToks> list) { ___tokenList = castListToMyToks(indent, list, false);}


                        #region Add, Remove, Clear


                        /// <summary>
                        /// Converts a token list into a list of groups, keeping the order. Existing
                        /// FencedToks are reused as they are; any other token is wrapped in a new
                        /// wrapper FencedToks. The new list takes tList's name, and a null tList
                        /// gives null rather than an empty list.
                        /// </summary>
                        public static MyLinkedList<FencedToks> convertListToFencedToks(
                            string indent,
                            MyLinkedList<MyToken> tList,
                            bool debug_this = false
                            )
                            {
                                MyLinkedList<FencedToks> fList = null;

                                if (tList != null)
                                {
                                    fList = new MyLinkedList<FencedToks>(tList.namedPtr);

                                    // Iterating a ToArray snapshot keeps the loop independent of
                                    // any change made to tList while tokens are being wrapped.
                                    foreach (MyToken tok in tList.ToArray())
                                    {
                                        if (tok is FencedToks)
                                        {
                                            fList.Add(tok as FencedToks);
                                        }
                                        else
                                        {
                                            FencedToks fToks = new FencedToks(indent, tok);
                                            fToks.isWrapper = true;
                                            fList.Add(fToks);
                                        }
                                    }
                                }

                                return fList;
                            }


                        /// <summary>
                        /// Reverse view of convertListToFencedToks: copies the group references
                        /// into a MyToken list without unwrapping them. Every "_List" in the name
                        /// is dropped, so "terms_List" becomes "terms". Null in gives null out.
                        /// </summary>
                        public static MyLinkedList<MyToken> castListToMyToks(
                            string indent,
                            MyLinkedList<FencedToks> fList,
                            bool debug_this = false
                            )
                            {
                            

                                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} {1}    ",  indent, fList?.namedPtr));

                                MyLinkedList<MyToken> tList = null;

                                if (fList != null)
                                {
                                    tList = new  MyLinkedList<MyToken>(fList.namedPtr.Replace("_List", ""));

                                    foreach (FencedToks fToks in fList.ToArray())
                                    {
                                        tList.Add(fToks);
                                    }
                                }

                                return tList;
                            }


                        /// <summary>
                        /// Appends tok to the end of the child list and returns "token__". A null
                        /// tok returns "" and adds nothing. The caller attributes feed the debug
                        /// trace, so the log shows where each add came from.
                        /// </summary>
                        public string Add(
                            string indent, 
                            MyToken tok, 
                            bool debug_this = true, 
                            [CallerMemberName] string mn = "", 
                            [CallerFilePath] string src = "", 
                            [CallerLineNumber] int ln = 0) 
                        {

                            if (tok == null)
                            {
                                MyDebug.DoAssert(tok != null, "Must have valid tok here");
                                return "";
                            }

                            string letter = "";
                            MyDebug.DPrint_whereFrom(DebugStuff.Global.sprintf("{0}{1} FFFF--<<<< {2}               {3}", indent, this.namedPtr, tok?.namedPtr, tok?.ToString_long()), false, mn, src, ln);

                            // A fraction holds only a numerator and a denominator, so a third add
                            // reaches this assertion.
                            if (this.isFraction && this.tokenList.Count >= 2)
                            {
                                MyDebug.DoAssert(false, "Fraction can only have 2 args");
                            }


                            tokenList.Add(tok);
                            letter = "token__";
            
                            return letter;
                        }

                        /// <summary>
                        /// Deep copy. The new group gets the same implied-plus, invisible-times,
                        /// fenced, fenced-negative and fraction flags, then each child is cloned
                        /// recursively and added in order. The copy is not attached to any list.
                        /// </summary>
                        public FencedToks  CloneMe(string indent) 
                        {

                            DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1} {2}           ", indent, this.namedPtr, this.ToString_long()));
                            MyBase.Dump_MyToken_raw(indent, this);

                            FencedToks fTok_new = new FencedToks(indent, list: null, debug_this: false);

                            fTok_new.setisInvisibleTimes(indent,this.isInvisibleTimes);
                            
                            fTok_new.setisImpliedPlus(indent, this.isImpliedPlus);
                            
                            fTok_new.isFenced = this.isFenced;

                            fTok_new.setisFencedNegative(indent, this.isFencedNegative);


                            // isFraction is copied before the children are added, so Add's
                            // two-child check applies to the copy. A fraction's second child is
                            // added while Count is still 1, so it passes.
                            fTok_new.isFraction = this.isFraction;


                            foreach (MyToken tok_orig in this.tokenList)
                            {
                                MyToken tok_new;
                                // The cast makes nested groups use this FencedToks copy logic. A
                                // call through the MyToken reference would bind to the base
                                // CloneMe.
                                if (tok_orig is FencedToks)
                                {
                                    tok_new = (tok_orig as FencedToks).CloneMe(indent);                                    
                                }
                                else
                                {
                                    tok_new = tok_orig.CloneMe(indent);
                                }

                                fTok_new.Add(indent, tok_new);
                            }


                            return fTok_new;
                        }

                        /// <summary>
                        /// Logs this group and then every child, recursively. Each level extends
                        /// indent by the parent's namedPtr so the nesting shows in the output. The
                        /// flag string lists set flags in a fixed order; for example, an
                        /// implied-plus fenced fraction prints "+FrFe".
                        /// </summary>
                        public void Dump(string indent, [CallerMemberName] string n = "", [CallerFilePath] string f = "", [CallerLineNumber] int l=0)
                        {

                            System.Text.StringBuilder sb = new System.Text.StringBuilder();

                            if (this.isImpliedPlus)
                            {
                                sb.Append("+");
                            }


                            if (this.isInvisibleTimes)
                            {
                                sb.Append("*");
                            }

                            if (this.isFraction)
                            {
                                sb.Append("Fr");
                            }

                            if (this.isFenced)
                            {
                                sb.Append("Fe");
                            }

                            if (this.isFencedNegative)
                            {
                                sb.Append("Fn");
                            }




                            indent = indent + this.namedPtr;

                            // Readable form of ToString_long: "[Neg]" becomes "-" and plus signs
                            // get spaces around them, so "[Neg]x" prints as "-x".
                            string txt = MyDebug.DPrint(DebugStuff.Global.sprintf("{0} eq_text_new:    {1}", indent, this.ToString_long()?.Replace("[Plus]", " + ")?.Replace("[Neg]", "-")?.Replace("+", " + ")));

                            MyDebug.DPrint(DebugStuff.Global.sprintf("{0}  '{1}'       {2}   ========================================================= ", indent, sb.ToString(), txt), false, n, f, l) ;

                            // base.Dump prints the MyToken part of this node before its children
                            // follow.
                            base.Dump(indent);

                            foreach (MyToken tok in this.tokenList)
                            {
                                // The cast lets nested groups reach this method and its child
                                // recursion; through a MyToken reference the call would bind to
                                // MyToken.Dump.
                                if (tok is FencedToks)
                                {
                                    (tok as FencedToks).Dump(indent);
                                }
                                else
                                {
                                    tok.Dump(indent);
                                }
                            }
                        }

                        /// <summary>
                        /// Gives only this group's leading operator: "+" for implied plus,
                        /// otherwise "*" for invisible times, otherwise "". Implied plus wins when
                        /// both flags are set. Because it is declared without override, only a
                        /// FencedToks-typed call reaches it, and a call with no arguments binds
                        /// here rather than to ToString(bool).
                        /// </summary>
                        public string ToString()
                        {

                            System.Text.StringBuilder sb = new System.Text.StringBuilder();

                            if (this.isImpliedPlus)
                            {
                                sb.Append("+");
                            }
                            else if (this.isInvisibleTimes)
                            {
                                sb.Append("*");
                            }

                            return sb.ToString();
                        }

                        /// <summary>
                        /// Returns the same operator text as the parameterless ToString above.
                        /// </summary>
                        public string myOperator()
                        {

                            System.Text.StringBuilder sb = new System.Text.StringBuilder();

                            if (this.isImpliedPlus)
                            {
                                sb.Append("+");
                            }
                            else if (this.isInvisibleTimes)
                            {
                                sb.Append("*");
                            }

                            return sb.ToString();
                        }


                        /// <summary>
                        /// Builds the nested text form used in debug output. The pieces come in
                        /// this order: an optional "+", "(" if fenced, then either
                        /// "Frac(numer,denom)" or the children inside wrapper and negative
                        /// brackets, then ")" if fenced. For example, a wrapper, fenced-negative
                        /// group with children printing "x" and "y" gives "( (-xy) )". When
                        /// APP.isValid rejects the list the result is "", even if flags are set.
                        /// </summary>
                        public string ToString_long()
                        {

                            System.Text.StringBuilder sb = new System.Text.StringBuilder();

                            if (!APP.isValid(this.tokenList))
                            {
                                return sb.ToString();
                            }

                            if (this.isImpliedPlus)
                            {
                                sb.Append("+");
                            }

                            if (this.isFenced)
                            {
                                sb.Append("(");
                            }

                            if (this.isFraction)
                            {
                                sb.Append("Frac");
                                sb.Append("(");

                                int cnt = 0;
                                foreach (MyToken tok in this.tokenList.ToArray())
                                {
                                    bool wrapper = false;

                                    // Inside a wrapper fraction, each FencedToks argument gets its
                                    // own parentheses. A FencedToks child printing "a+b" and a
                                    // plain child printing "c" show as "Frac((a+b),c)".
                                    if (tok is FencedToks && this.isWrapper)
                                    {
                                        wrapper = true;
                                    }


                                    // Because cnt++ > 0, a comma goes before every argument except
                                    // the first.
                                    if (cnt++ > 0)
                                    {
                                        sb.AppendFormat(",");
                                    }

                                    if (wrapper)
                                    {
                                        sb.AppendFormat("(");
                                    }

                                    sb.AppendFormat("{0}", tok.ToString_long());


                                    if (wrapper)
                                    {
                                        sb.AppendFormat(")");
                                    }
                                }
                                sb.AppendFormat(")");




                            }
                            else
                            {
                                if (this.isWrapper) { sb.AppendFormat("( "); }

                                if (this.isFencedNegative)
                                {
                                    sb.AppendFormat("(");
                                    sb.AppendFormat("-");
                                }

                                foreach (MyToken tok in this.tokenList.ToArray())
                                {
                                    sb.AppendFormat("{0}", tok.ToString_long());
                                }

                                if (this.isFencedNegative)
                                {
                                    sb.AppendFormat(")");
                                }

                                if (this.isWrapper) { sb.AppendFormat(" )"); }
                            }

                            if (this.isFenced)
                            {
                                sb.Append(")");
                            }



                            return sb.ToString();
                        }


                        /// <summary>
                        /// Plain flag stored in ___pendingRemoveTerm; the setter logs every
                        /// assignment along with this node's namedPtr.
                        /// </summary>
                        public bool pendingRemoveTerm 
                        { 
                            get { return ___pendingRemoveTerm; }
                            set
                            {
                                ___pendingRemoveTerm = value;

                                MyDebug.DPrint_whereFrom(DebugStuff.Global.sprintf("setting pendingRemoveTerm: {0}  {1} ", this.namedPtr, value));
                            }
                        }

                        /// <summary>
                        /// Removes token from the child list. A null token is skipped but is still
                        /// logged when debug_this is true. debug_this defaults to true, so callers
                        /// get a trace unless they turn it off.
                        /// </summary>
                        public void Remove(
                            string indent, 
                            MyToken token, 
                            bool debug_this = true, 
                            [CallerMemberName] string memberName = "", 
                            [CallerFilePath] string sourceFilePath = "", 
                            [CallerLineNumber] int sourceLineNumber = 0)
                        {
                            if (token != null) { this.tokenList.Remove(token); }


                            if (debug_this)
                            {
                                MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1} remove {2}", indent, this.namedPtr, token?.namedPtr), memberName: memberName, sourceFilePath: sourceFilePath, sourceLineNumber: sourceLineNumber);                            
                            }
                        }

                        /// <summary>
                        /// Empties the child list through MyLinkedList.Clear, which takes indent,
                        /// then logs unless debug_this is false.
                        /// </summary>
                        public void Clear(
                            string indent, 
                            bool debug_this = true,                             
                            [CallerMemberName] string memberName = "", 
                            [CallerFilePath] string sourceFilePath = "", 
                            [CallerLineNumber] int sourceLineNumber = 0)
                        {
                            this.tokenList.Clear(indent);

                            if (debug_this)
                            {
                                MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1} clear", indent, this.namedPtr), memberName: memberName, sourceFilePath: sourceFilePath, sourceLineNumber: sourceLineNumber);                            
                            }
                        }

                        /// <summary>
                        /// Count, First and Last forward to the child list, so a group can be
                        /// inspected like a list.
                        /// </summary>
                        public int Count
                        {
                            get { return this.tokenList.Count; }
                        }

                        public MyToken First
                        {
                            get { return this.tokenList.First(); }
                        }

                        public MyToken Last
                        {
                            get { return this.tokenList.Last(); }
                        }


                        /// <summary>
                        /// Checks direct children only, through the MyToken member. It stops at the
                        /// first true and gives false for an empty list.
                        /// </summary>
                        public bool combinedInsert
                        {
                            get
                            {
                                foreach (MyToken tok in this.tokenList.ToArray())
                                {
                                    if (tok.combinedInsert)
                                    {
                                        return true;
                                    }
                                }

                                return false;
                            }
                        }

                        /// <summary>
                        /// True at the first direct child that reports hasNumber; an empty list
                        /// gives false.
                        /// </summary>
                        public bool hasNumber
                        {
                            get
                            {
                                foreach (MyToken tok in this.tokenList.ToArray())
                                {
                                    if (tok.hasNumber)
                                    {
                                        return true;
                                    }
                                }

                                return false;
                            }
                        }

                        /// <summary>
                        /// Integer coefficient of the group. It takes ndex_int from the last child
                        /// whose myNumber call succeeds, negates it if any child is a negative
                        /// sign, and maps a zero result to 1. For example, children "-", "3", "x"
                        /// give -3; "x" alone gives 1; and "-", "x" also give 1, because 0 * -1 is
                        /// 0.
                        /// </summary>
                        public int myNumber
                        {
                            get
                            {

                                int val = 0;
                                int valPhntm = 1;

                                foreach (MyToken tok in this.tokenList.ToArray())
                                {
                                    if (tok.isSign && tok.isNegative) { valPhntm = -1; }

                                    if (tok.myNumber(out bool ndx, out float fndx, out bool iNdx, out int ndex_int))
                                    {
                                        val = ndex_int;
                                    }
                                }

                                int rc = (val * valPhntm);

                                return rc != 0 ? rc : 1;
                            }
                        }

                        /// <summary>
                        /// True when no child yields a number. Otherwise the iNdx flag from the
                        /// last child whose myNumber succeeds decides the result.
                        /// </summary>
                        public bool isConstant
                        {
                            get
                            {
                                bool rtn = true;
                                foreach (MyToken tok in this.tokenList.ToArray())
                                {
                                    if (tok.myNumber(out bool ndx, out float fndx, out bool iNdx, out int ndex_int))
                                    {
                                        rtn = iNdx;
                                    }
                                }

                                return rtn;
                            }
                        }


                        /// <summary>
                        /// True at the first direct child that reports hasVariable.
                        /// </summary>
                        public bool hasVariable
                        {
                            get
                            {
                                foreach (MyToken tok in this.tokenList.ToArray())
                                {
                                    if (tok.hasVariable)
                                    {
                                        return true;
                                    }
                                }

                                return false;
                            }
                        }

                        /// <summary>
                        /// Gathers each variable-bearing child's myVariable into one new MyToken
                        /// with an empty name, in child order. The result is null when no child has
                        /// a variable, so callers must check for null.
                        /// </summary>
                        public MyToken myVariable
                        {
                            get
                            {
                                MyToken var = null;

                                foreach (MyToken tok in this.tokenList.ToArray())
                                {
                                    if (tok.hasVariable)
                                    {
                                        if (var == null)
                                        {
                                            var = new MyToken("");
                                        }

                                        var.Add("", tok.myVariable);
                                    }
                                }

                                return var;
                            }
                        }


                        /// <summary>
                        /// True when the group has at least two children and one of them is
                        /// additive: a nested group with implied plus, or a plain plus or minus
                        /// token. Unlike hasAdditions, minus counts here and groups with fewer than
                        /// two children are ruled out first.
                        /// </summary>
                        public bool hasAdditionOp(string indent = "")
                        {
                            bool rc = false;
                            if (this.tokenList.Count < 2) { return rc; }


                            foreach (MyToken tok in this.tokenList.ToArray())
                            {
                                if (tok is FencedToks)
                                {
                                    FencedToks fTok = tok as FencedToks;
                                    if (fTok.isImpliedPlus) { return true; }
                                }
                                else
                                {
                                    if (tok.isOp_Plus || tok.isOp_Minus) { return true; }
                                }
                            }

                            return rc;
                        }


                        /// <summary>
                        /// Creates the get_set holder on first use, so isFencedNegative and
                        /// setisFencedNegative never see it null.
                        /// </summary>
                        private get_set<bool> ___isFencedNegative
                        {
                            get
                            {
                                if (this___isFencedNegative == null)
                                {
                                    this___isFencedNegative = new get_set<bool>();
                                }

                                return this___isFencedNegative;
                            }
                        }

                        public bool isFencedNegative
                        {
                            get { return ___isFencedNegative.get; }
                        }

                        /// <summary>
                        /// Writes through get_set.set_w_this, passing this node, and returns that
                        /// call's result.
                        /// </summary>
                        public bool setisFencedNegative(string indent, bool t) { return ___isFencedNegative.set_w_this(indent, t, this); }


                        /// <summary>
                        /// isFunction is the same flag as isFraction. sort_tokenList, both combine
                        /// methods and getXml_ftok test it, so fractions are never reordered or
                        /// merged and their children get mrow wrappers.
                        /// </summary>
                        public bool isFunction { get { return this.isFraction; } }

                        /// <summary>
                        /// Drops an outer brace pair. When APP.isNonZero accepts the list with 2,
                        /// the first child is a left brace and the last is a right brace, both get
                        /// RemoveMe, right first. Otherwise the list is left as it is.
                        /// </summary>
                        public void RemoveFence(string indent, bool debug_this = true)
                        {
                            if (APP.isNonZero(this.tokenList, 2))
                            {
                                MyToken right = this.tokenList.Last();
                                MyToken left = this.tokenList.First();

                                if (left.isLeftBrace && right.isRightBrace)
                                {
                                    MyDebug.DPrint(DebugStuff.Global.sprintf("{0}  removing left  {1}     {2}", indent, left.namedPtr, left.ToString(false)));
                                    MyDebug.DPrint(DebugStuff.Global.sprintf("{0}  removing right {1}     {2}", indent, right.namedPtr, right.ToString(false)));

                                    right.RemoveMe(indent);
                                    left.RemoveMe(indent);
                                }
                            }
                        }


                        /// <summary>
                        /// Calls RemoveMe on every child. Looping over a ToArray snapshot means any
                        /// change RemoveMe makes to this list cannot disturb the loop.
                        /// </summary>
                        public  void RemoveMyTokens(string indent, bool debug_this = true)
                        {
                            if (APP.isNonZero(this.tokenList, 1)) 
                            {
                                MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}  Remove MyTokens     myTokenList: {2}", indent, this.namedPtr, this.tokenList.namedPtr));
                                indent = indent + "     ";

                                foreach (MyToken tok in this.tokenList.ToArray())
                                {
                                    tok.RemoveMe(indent);
                                }
                            }
                        }

                        
                    #endregion Add, Remove, Clear 


                        /// <summary>
                        /// Sets isMarkedForDistribution on each direct child only; a nested group
                        /// gets the flag itself, but its own children are not touched.
                        /// </summary>
                        public  void markForDist(string indent)
                        {
                            foreach (MyToken tok in this.tokenList.ToArray())
                            {
                                tok.isMarkedForDistribution = true;
                            }
                    }


            #region  Xml Stuff


                        /// <summary>
                        /// Writes the group out as MathML. Prefix operators come first, then the
                        /// children, then closing parentheses. For a fraction, each child is
                        /// wrapped in mrow and all of them are placed in one mfrac. A fenced
                        /// group's whole output, prefix included, is then wrapped by ML.mfenced.
                        /// removeFences affects only the fenced-negative brackets; isFenced
                        /// parentheses are written either way.
                        /// </summary>
                        public  string  getXml_ftok(string indent, bool removeFences, bool debug_this)
                        {

                            string rc = "";

                            string op = "";
                            string __tag__ = "";

                            // With removeFences, a fenced-negative group shows only its minus, and
                            // that minus replaces the implied plus instead of joining it: a group
                            // with both flags gives a minus mo, not plus then minus.
                            if (removeFences)
                            {
                                if (this.isFencedNegative)
                                {
                                    op += ML.mo(Entity.minus, "");
                                }
                                else if (this.isImpliedPlus)
                                {
                                    op += ML.mo(Entity.plus, "");
                                }
                            }
                            else if (this.isImpliedPlus)
                            {
                                op += ML.mo(Entity.plus, "");
                            }


                            if (this.isFenced)
                            {
                                op += ML.mo(Entity.lpar, "");
                            }
                            // Without removeFences, the negative part keeps its own bracket pair,
                            // which is closed after the children below.
                            if (!removeFences && this.isFencedNegative)
                            {
                                op = op + ML.mo(Entity.lpar, "") + ML.mo(Entity.minus, "");
                            }


                            // Since isFunction equals isFraction, this picks mfrac for every
                            // fraction.
                            if (this.isFunction && this.isFraction) { __tag__ = "mfrac"; }



                            string txt = "";

                            foreach (MyToken tok in this.tokenList.ToArray())
                            {
                                if (tok is FencedToks)
                                {
                                    FencedToks fTok = tok as FencedToks;

                                    if (debug_this)
                                    {
                                        MyDebug.DPrint(DebugStuff.Global.sprintf("{0} getXml for: {1}  {2}", indent, fTok.namedPtr, fTok.ToString_long()));
                                    }


                                    string txt_tok = fTok.getXml_ftok(indent: indent + "    ", removeFences: removeFences, debug_this: debug_this);
                                    // Inside a fraction each argument has to be one element, so a
                                    // non-fraction nested group is wrapped in mrow; a nested
                                    // fraction's output is added as it is.
                                    if (!fTok.isFunction && this.isFunction) { txt += ML.mrow(txt_tok); }
                                    else { txt += txt_tok; }
                                }
                                else
                                {
                                    if (debug_this)
                                    {
                                        MyDebug.DPrint(DebugStuff.Global.sprintf("{0} getXml for: {1}  {2}", indent, tok.namedPtr, tok.ToString_long()));
                                    }

                                    string txt_tok = tok.getXml(indent: indent + "    ", debug_this: debug_this);

                                    // Plain tokens inside a fraction get the same mrow wrapping,
                                    // so mfrac receives one element per child.
                                    if (this.isFunction) { txt += ML.mrow(txt_tok); }
                                    else { txt += txt_tok; }
                                }
                            }


                            rc += op;

                            if (APP.isValid(__tag__))
                            {
                                rc += ML.CreateXml(element: __tag__, inner: txt);
                            }
                            else
                            {
                                rc += txt;
                            }




                            if (!removeFences && this.isFencedNegative)
                            {
                                rc += ML.mo(Entity.rpar, "");
                            }

                            if (this.isFenced)
                            {
                                // The closing parenthesis carries the matched attribute from
                                // MyAttrs. ML.mfenced then wraps everything built so far,
                                // including any prefix operator.
                                rc += ML.mo(Entity.rpar, MyAttrs.attr___my_matched_h_l(true));
                                rc = ML.mfenced(rc);
                            }



                            if (debug_this)
                            {
                                MyDebug.DPrint(DebugStuff.Global.sprintf("{0} getXml for: {1}     returns:   {2}", indent, this.namedPtr, rc));
                            }

                            return rc;
                        }



            #endregion  Xml Stuff 



    /// <summary>
    /// Static entry point that reduces a group to numerator and denominator parts. It first peels
    /// off layers whose only child is a FencedToks, multiplying in -1 for each fenced-negative
    /// layer removed. A fraction then splits into numerator and denominator, each taken from the
    /// instance extractComponents or from getComponents. Anything else goes to the instance
    /// extractComponents with num_denom fixed at 1.
    /// </summary>
    public static void extractComponents(
        string indent, 
        FencedToks _this_,
        out int    num_numer,
        out int    num_denom,
        out MyLinkedList<MyBase> varStk_numer, out MyLinkedList<MyBase> varStk_denom,
        out MyLinkedList<MyToken> tokList_numer, out MyLinkedList<MyToken> tokList_denom,
        bool debug_this  
        )  
        {
            varStk_numer = null;
            varStk_denom = null;

            tokList_numer = null;
            tokList_denom = null;


            int num_multiplier = 1;


            // Only layers peeled off here feed num_multiplier. The sign of the group that remains
            // is applied by the instance extractComponents in the non-fraction branch and is not
            // read in the fraction branch. For example, a fenced-negative group whose only child
            // is a group for "3x" gives a multiplier of -1.
            while (_this_.tokenList.Count == 1 && _this_.tokenList.First() is FencedToks)
            {
                MyBase.Dump_MyToken_raw($"{indent}=== orig: =========================", _this_);


                num_multiplier = num_multiplier * (_this_.isFencedNegative ? -1 : 1);

                _this_ = _this_.tokenList.First() as FencedToks;



                MyBase.Dump_MyToken_raw($"{indent}=== new: =========================", _this_);
            }



            MyBase.Dump_MyToken_raw(indent, _this_);
            if (debug_this )
            {
                MyDebug.DPrint_whereFrom(DebugStuff.Global.sprintf("{0}{1}     {2}  extractComponents", indent, _this_.namedPtr, _this_.ToString_long()));
            }

            if (_this_.isFraction)
            {
                // A fraction must hold exactly numerator then denominator; the AtIndex(0) and
                // AtIndex(1) reads below depend on it.
                if (_this_.tokenList.Count != 2)
                { 
                    _this_.Dump(indent);
                    MyDebug.DoAssert(false, "Musthave exactly 2 ftoks which are the 'frac' and the (xxx,yyy)  FToks");
                }

                MyToken numer = _this_.tokenList.AtIndex(0);
                MyToken denom = _this_.tokenList.AtIndex(1);

                num_numer = 0;
                num_denom = 0;



                if (numer is FencedToks)
                {
                    (numer as FencedToks).extractComponents(indent, out num_numer, out varStk_numer, out tokList_numer, debug_this);
                } 
                else
                {
                    numer.getComponents(indent, ref num_numer, out varStk_numer, out tokList_numer, debug_this);
                }

                if (denom is FencedToks)
                {
                    (denom as FencedToks).extractComponents(indent, out num_denom, out varStk_denom, out tokList_denom, debug_this);
                } 
                else
                {
                    denom.getComponents(indent, ref num_denom, out varStk_denom, out tokList_denom, debug_this);
                }

                // A side with variables but no number counts as coefficient 1, so numerator "x"
                // gives 1 plus its variable stack.
                if (num_numer == 0 && APP.isValid(varStk_numer)) {num_numer = 1;}
                if (num_denom == 0 && APP.isValid(varStk_denom)) {num_denom = 1;}

                if (debug_this)
                {
                    MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}  {2}   Fraction numer:  {3}{4} ", indent, _this_.namedPtr, _this_.ToString_long(), num_numer, MyToken.getMathString(varStk_numer)));
                }

                if (debug_this)
                {
                    MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}  {2}   Fraction denom:  {3}{4}", indent, _this_.namedPtr, _this_.ToString_long(), num_denom, MyToken.getMathString(varStk_denom)));
                }
            }
            else
            {
                // A non-fraction has an implicit denominator of 1 and no denominator variables or
                // tokens.
                num_numer = 0;
                num_denom = 1;


                if (_this_ != null)
                {
                    _this_.extractComponents(indent, out num_numer, out varStk_numer, out tokList_numer, debug_this);
                } 
                else
                {
                    _this_.getComponents(indent, ref num_numer, out varStk_numer, out tokList_numer, debug_this);
                }

                // The instance call already turns 0 into 1 when variables exist, so 0 here means
                // there is neither a number nor a variable. The extraction is run again and then
                // the assertion is reported.
                if (num_numer == 0)
                {
                    if (APP.isValid(varStk_numer)) {num_numer = 1;}
                    else 
                    { 
                        int endMe = 0;
                        MyLinkedList<MyBase> vStk = null;
                        MyLinkedList<MyToken> ftokList = null;

                        if (_this_ != null)
                        {
                            _this_.extractComponents(indent, out endMe, out vStk, out ftokList, debug_this); 
                        } 
                        else
                        {
                            _this_.getComponents(indent, ref endMe, out vStk, out ftokList, debug_this);
                        }

                                MyDebug.DoAssert(false, DebugStuff.Global.sprintf("{0}{1} {2} have to have either a number or a variable or both: ", indent, _this_.namedPtr, _this_.ToString_long()));
                    }
                }

                if (debug_this)
                {
                    MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}  {2}                    {3}{4}", indent, _this_.namedPtr, _this_.ToString_long(), num_numer, MyToken.getMathString(varStk_numer)));
                }
            }

            // This is applied after both branches, so for a fraction only the numerator carries
            // the peeled sign: numerator 2 under one fenced-negative layer gives -2 over an
            // unchanged denominator.
            num_numer = num_numer * num_multiplier;
        }



        /// <summary>
        /// Like hasAdditionOp, but counts only implied-plus groups and plain plus tokens, not
        /// minus, and does not require two children. An invalid list gives false. sort_tokenList
        /// uses it to order sibling groups.
        /// </summary>
        public bool hasAdditions
        {
            get
            {
                bool rtn = false;
                if (APP.isValid(this.tokenList))
                {
                    foreach (MyToken tok in this.tokenList.ToArray())
                    {


                        if (tok is FencedToks)
                        {
                            FencedToks fTok = tok as FencedToks;
                            if (fTok.isImpliedPlus) { rtn = true; break; }
                        }
                        else if (tok.isOp_Plus)
                        {
                            rtn = true;
                            break;
                        }
                    }
                }

                return rtn;
            }
        }


            /// <summary>
            /// Reorders children in place and returns whether anything moved, here or in any nested
            /// group. Each round first sorts nested groups and restarts if one of them changed.
            /// Then, unless this is a fraction, it scans adjacent pairs and moves the right token
            /// one place left at the first pair that breaks a rule, restarting after that move. The
            /// loop ends only when a round makes no change.
            /// </summary>
            public bool sort_tokenList(string indent)
            {

                bool rc = false;

                this.Dump(indent);

                if (APP.isValid(this.tokenList))
                {
                    MyDebug.DPrint(DebugStuff.Global.sprintf("{0}sort:     {1} {2}", indent, this.namedPtr, this.ToString_long()));

                    bool sort;

                    do
                    {
                        sort = false;


                        foreach (MyToken tok in this.tokenList.ToArray())
                        {
                            if (tok is FencedToks  && (tok as FencedToks).sort_tokenList(indent + "    "))
                            {
                                rc = true;
                                sort = true;
                                break;
                            }
                        }

                        if (!this.isFunction)
                        {

                            MyBase.Dump_MyToken_raw(indent, "", this, false, false);


                            MyToken left = null;

                            MyForEach<MyToken> fE = new MyForEach<MyToken>(this.tokenList.ToArray());

                            while (fE.inRange)
                            {
                                MyToken rght = fE.current;

                                // A pair whose left token has implied plus is never swapped.
                                if (left != null && !left.isImpliedPlus)
                                {
                                    MyDebug.DPrint(DebugStuff.Global.sprintf("{0}Check:    {1} {2}      and      {3} {4}", indent, left.namedPtr, left.ToString_long(), rght.namedPtr, rght.ToString_long()));

                                    left.Dump(indent + "      |||||||||||    "); 
                                    rght.Dump(indent + "      |||||||||||    ");

                                    bool swap = false;
                                    // The rules, in order: a plain token moves ahead of a group;
                                    // among plain tokens, one without a number moves ahead of one
                                    // with a number; among groups, one without additions moves
                                    // ahead of one with them. For example, [(a+b), 2] becomes [2,
                                    // (a+b)], and [3, x] becomes [x, 3].
                                    if (left.isFencedToks && !rght.isFencedToks)        
                                    { 
                                        swap = true; 
                                    }
                                    else if (!left.isFencedToks && !rght.isFencedToks && left.hasNumber && !rght.hasNumber)  
                                    { 
                                        swap = true; 
                                    }
                                    else if (left.isFencedToks && rght.isFencedToks && (left as FencedToks).hasAdditions  && !(rght as FencedToks).hasAdditions) 
                                    { 
                                        swap = true; 
                                    }


                                    if (swap)
                                    {
                                        MyDebug.DPrint(DebugStuff.Global.sprintf("{0}    Swap: {1} {2}      and      {3} {4}", indent, left.namedPtr, left.ToString_long(), rght.namedPtr, rght.ToString_long()));
                                        this.Dump(indent);
                                        left.Dump(indent);
                                        rght.Dump(indent);

                                        // Remove returns an index. Reinserting rght at one less
                                        // than that index puts it ahead of left when the index is
                                        // rght's former position. The break restarts the scan,
                                        // because the snapshot in fE no longer matches the list.
                                        int idx_left = this.tokenList.Remove(rght);
                                        this.tokenList.InsertAt(rght, idx_left - 1);

                                        rc = true;
                                        sort = true;

                                        this.Dump(indent);
                                        break;
                                    }
                                }

                                left = rght;
                                fE.next();
                            }
                        }

                    } while (sort);
                }

                return rc;                
            }


            /// <summary>
            /// Moves the leading plain tokens of the sibling group ftok into this group, right
            /// after this group's first nested group. When this is a fraction nothing happens and
            /// false is returned. For example, this = [2, G1, G2] and ftok = [x, y, G3] give this =
            /// [2, G1, x, y, G2] and ftok = [G3]. Returns true when sorting or moving changed
            /// anything.
            /// </summary>
            public bool combine_FencedToks(string indent, FencedToks ftok)
            {
                bool rc = false;

                if (this.isFunction)
                {
                    return rc;
                }


                MyDebug.DPrint(DebugStuff.Global.sprintf("{0}combine:    {1} {2}      and      {3} {4}", indent, this.namedPtr, this.ToString_long(), ftok.namedPtr, ftok.ToString_long()));

                // Sorting both first brings plain tokens ahead of nested groups, so the search
                // below finds the first group after any leading plain tokens, and ftok's plain
                // tokens form its leading run.
                if (this.sort_tokenList(indent)) { rc = true; }
                if (ftok.sort_tokenList(indent)) { rc = true; }

                MyDebug.DPrint(DebugStuff.Global.sprintf("{0}sorted:     {1} {2}      and      {3} {4}", indent, this.namedPtr, this.ToString_long(), ftok.namedPtr, ftok.ToString_long()));

                if (APP.isValid(this.tokenList))
                {
                    this.sort_tokenList(indent);



                    //find starting token:  First FencedToks

                    int cnt = 0;
                    // cnt ends at the index of the first nested group, or at Count when there is
                    // none.
                    MyForEach<MyToken> fE = new MyForEach<MyToken>(this.tokenList.ToArray());

                    while (fE.inRange)
                    {
                        if (fE.current is FencedToks) { break; }

                        cnt++;
                        fE.next();
                    }


                    // Insertion starts just after that first group and happens only when at least
                    // one child follows it. For example, [2, G1] gives idx 2 with Count 2, so
                    // nothing moves.
                    int idx = cnt + 1;




                        if (this.tokenList.Count > idx)
                        {
                            fE = new MyForEach<MyToken>(ftok.tokenList.ToArray());

                            while (fE.inRange)
                            {
                                MyToken addm = fE.current;

                                // The loop stops at ftok's first nested group, so only its leading
                                // run of plain tokens moves, in order.
                                if (addm is FencedToks) { break; }

                                MyDebug.DPrint(DebugStuff.Global.sprintf("{0}swap:     {1} {2}      and      {3} {4}", indent, this.namedPtr, this.ToString_long(), this.tokenList.AtIndex(idx).namedPtr, this.tokenList.AtIndex(idx).ToString_long()));


                                // Each moved token leaves ftok and goes in at idx, which then
                                // advances so the run keeps its order.
                                ftok.tokenList.Remove(addm);
                                this.tokenList.InsertAt(addm, idx++);


                                rc = true;
                                fE.next();
                            }
                        }
                    }

                return rc;
            }

            /// <summary>
            /// Walks adjacent children and, for each pair of groups whose right group has no
            /// implied plus, calls left.combine_FencedToks(right). After any change the walk
            /// restarts from a fresh snapshot. Fractions are skipped. Only combine results set the
            /// return value; the initial sort_tokenList result does not.
            /// </summary>
            public bool combine_MyTokens(string indent)
            {
                bool rc = false;


                if (this.isFunction)
                {
                    return rc;
                }


                this.Dump(indent);


                MyDebug.DPrint(DebugStuff.Global.sprintf("{0}starting: {1}  {2}", indent, this.namedPtr, this.ToString_long()));

                if (APP.isValid(this.tokenList))
                {
                    this.sort_tokenList(indent);


                    bool doAgn;
                    do
                    {
                        doAgn = false;

                        MyToken left = null;
                        MyForEach<MyToken> fE = new MyForEach<MyToken>(this.tokenList.ToArray(), false, - 1);

                        while (fE.inRange)
                        {
                            MyToken rght = fE.current;

                            if (left != null)
                            {
                                MyDebug.DPrint(DebugStuff.Global.sprintf("{0}Combine Chk:    {1} {2}      and      {3} {4}", indent, left.namedPtr, left.ToString_long(), rght.namedPtr, rght.ToString_long()));

                                // The as casts assume that a token with isFencedToks set is a
                                // FencedToks; the constructors here set that flag. A right group
                                // with implied plus is left alone.
                                if (left.isFencedToks && rght.isFencedToks && !(rght as FencedToks).isImpliedPlus)
                                {
                                    MyDebug.DPrint(DebugStuff.Global.sprintf("{0}    combine: {1} {2}      and      {3} {4}", indent, left.namedPtr, left.ToString_long(), rght.namedPtr, rght.ToString_long()));

                                    MyDebug.DPrint(DebugStuff.Global.sprintf("{0}    combine 2 FToks by pulling out the leading MyTokens and grouping them into one MyToken", indent));
                                    if ((left as FencedToks).combine_FencedToks(indent, rght as FencedToks)) { rc = true; doAgn = true; break; }
                                }
                            }

                            left = rght;
                            fE.next();
                        }

                    } while (doAgn);
                }

                return rc;
            }


            /// <summary>
            /// Reduces a non-fraction group to a coefficient, a variable stack and leftover tokens.
            /// When the second child has implied plus, the group is treated as a sum and kept
            /// whole. Otherwise the first child supplies _num_, varStk and ftokList through
            /// getComponents, later children are appended to ftokList, the fenced-negative sign is
            /// applied, and a zero coefficient with variables becomes 1.
            /// </summary>
            public void extractComponents(
                string indent,
                out int       _num_, 
                out MyLinkedList<MyBase>  varStk,
                out MyLinkedList<MyToken> ftokList,
                bool debug_this
            )
            {
                _num_  = 0;
                varStk = null;
                ftokList = null;


                if (debug_this)
                {
                    MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}     {2}  extractComponents", indent, namedPtr, ToString_long()));
                }

                // Fractions need both sides split, which the static extractComponents does; this
                // method asserts that it never receives one.
                MyDebug.DoAssert(!this.isFraction, "handle fractions above this call");


                if (APP.isValid(this.tokenList) ) 
                {
                    MyToken[] arr = this.tokenList.ToArray();
                    // For example, children [a, +b] take this path: _num_ becomes 1, or -1 if
                    // fenced-negative, and ftokList holds both children. The return skips the sign
                    // and zero handling below.
                    if (arr.Length >= 2 && arr[1].isImpliedPlus)
                    {
                        _num_ = isFencedNegative ? -1 : 1;
                        foreach (MyToken token in tokenList.ToArray())
                        {
                            if (ftokList == null) { ftokList = new MyLinkedList<MyToken>(""); }

                            ftokList.Add(token);
                        }

                        return;
                    }


                    MyForEach<MyToken> fE = new MyForEach<MyToken>(this.tokenList.ToArray(), false, - 1);

                    while (fE.inRange) 
                    {
                        MyToken tok = fE.current;

                        // Only the child at idx 0 is broken down. A first child giving 3 and
                        // variable x, followed by a group G, yields _num_ 3, varStk [x], and G
                        // appended to whatever ftokList getComponents produced.
                        if (fE.idx == 0)
                        {
                            if (!tok.isFencedToks)
                            {
                                tok.getComponents(indent, ref _num_, out varStk, out ftokList, debug_this);
                            }
                            else
                            {
                                (tok as FencedToks).getComponents(indent, ref _num_, out varStk, out ftokList, debug_this);
                            }


                            MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}   _num_  {2}", indent, this.namedPtr, _num_));
                            if (debug_this)
                            {
                                if (APP.isValid(varStk))
                                {
                                    MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}     {2}  got varStk", indent, namedPtr, ToString_long()));

                                    foreach (MyBase bs in varStk)
                                    {
                                        MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}     {2}  got varStk:     {3}", indent, namedPtr, ToString_long(), bs.namedPtr));
                                    }                
                                }
                            }


                        }
                        else
                        {
                            // getComponents may leave ftokList null, so it is created on first
                            // use.
                            if (ftokList == null) { ftokList = new MyLinkedList<MyToken>(""); }

                            ftokList.Add(tok);
                        }

                        fE.next();
                    }
                }


                // For example, a fenced-negative group whose first child gives 3 ends with _num_
                // -3.
                if (isFencedNegative)
                {
                    _num_ = _num_ * -1;
                }


                // Zero means the first child gave no number. With variables it counts as 1; with
                // neither, the extraction is rerun with tracing on, unless tracing is already on,
                // before the assertion.
                if (_num_ == 0)
                {
                    if (APP.isValid(varStk)) { _num_ = 1; }
                    else 
                    {
                        this.Dump(indent);
                        int endMe;
                        MyLinkedList<MyBase> vStk;
                        MyLinkedList<MyToken> ftokList_;
                        if (!debug_this) { this.extractComponents(indent, out endMe, out vStk, out ftokList_, true); }

                        MyDebug.DoAssert(false, DebugStuff.Global.sprintf("{0}{1} {2} have to have either a number or a variable or both: ", indent, namedPtr, ToString_long()) );
                    }
                }


                if (debug_this)
                {
                    MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}  {2}                   num: {3}       varStk.count: {4}      math_str: {5}", indent, namedPtr, ToString_long(), _num_, varStk?.Count, MyToken.getMathString(varStk)));
                }
            }







        /// <summary>
        /// Concatenates each child's ToString(useMinusSign), with no flags or brackets, so children
        /// printing "3" and "x" give "3x". A call with no argument binds to the parameterless
        /// ToString, so pass useMinusSign to reach this one.
        /// </summary>
        public string ToString(bool useMinusSign = false)
        {

            System.Text.StringBuilder sb = new System.Text.StringBuilder();


            foreach (MyToken tok in this.tokenList.ToArray())
            {
                sb.AppendFormat("{0}", tok.ToString(useMinusSign));
            }


            return sb.ToString();
        }




    }
}
