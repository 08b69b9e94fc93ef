/*
 * MyToken groups an ordered run of MyBase items, held in its own list, into one token that can sit
 * on a token list, be moved or cloned there, and be rendered as text or XML. Most single-item
 * predicates only forward the first item's flag when the token holds exactly one item. myNumber
 * and getComponents walk the items to read a signed integer or decimal. getLikeVars_base groups
 * variable-like items whose bases compare equal, and doCombineVars_mult walks each group pairwise,
 * handing each pair to a doCombine_* method that builds replacement XML. replaceMBsWithNew then
 * removes both items from wherever they sit in the token's nested lists and inserts the rebuilt
 * item at the first one's place.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DebugStuff;
using static DebugStuff.Global;
using System.Xml.XPath;
using System.Windows;
using System.Security.Principal;
using System.Drawing.Drawing2D;

namespace FenvaTra
{
    /// <summary>
    /// Several members test 'this is FencedToks' and switch to that subclass's token list and
    /// string forms, so a FencedToks takes different paths through getComponents, ToString and
    /// ToString_long.
    /// </summary>
    public class MyToken
    {
        /// <summary>
        /// Every constructor post-increments this counter, so the first token gets instance 0 and
        /// each later one the next number.
        /// </summary>
        private static int instanceCnt = 0;

        /// <summary>
        /// Set once per constructor from instanceCnt; namedPtr_short reads it, and so does every
        /// debug name and list name built from namedPtr.
        /// </summary>
        private int myInstance;

		/// <summary>
		/// Only changes the prefix letter in namedPtr_short from T to F. It is a plain field and is
		/// not tied to whether the object really is a FencedToks.
		/// </summary>
		public bool isFencedToks;
        public bool combinedInsert;
        public bool pendingRemove;
        public bool pendingRemoveFence;
        /// <summary>
        /// The items that make up this token, in order. Every constructor creates it, and the
        /// predicates, number readers and combine methods all read or edit it.
        /// </summary>
        public MyLinkedList<MyBase> list;
        /// <summary>
        /// The token list this token belongs to, or null. Constructors given a list also append the
        /// token to it. InsertBefore and InsertAfter insert into this list, and RemoveMe detaches
        /// from it.
        /// </summary>
        public MyLinkedList<MyToken> tok_listImOn;

        public int paren_num;
        public int InsertedParenPair_num;
        /// <summary>
        /// Static and starting at 1, so it is one count shared by all tokens rather than a
        /// per-token value.
        /// </summary>
        public static int InsertedParenPair_cnt = 1;

		/// <summary>
		/// Returns exactly what namedPtr_short returns, so both names can be used for logging.
		/// </summary>
		public string namedPtr
        {
            get
            {
                return namedPtr_short;
            }
        }
        public string namedPtr_short
        {
            get
            {
                // The prefix letter picks T for ordinary tokens and F when isFencedToks is set.
                string str2 = "T";
                if (isFencedToks)
                    str2 = "F";
                string listName = "";
                string markStr = " ";
                // Only a FencedToks can change the trailing mark. Because the else-if checks
                // isImpliedPlus first, a token with both flags set shows + and not *.
                if (this is FencedToks)
                {
                    FencedToks me = this as FencedToks;
                    if (me.tokenList != null)
                    {
                        listName = "  " + me.tokenList.namedPtr;
                    }
                    if (me.isImpliedPlus)
                    {
                        markStr = "+";
                    }
                    else if (me.isInvisibleTimes)
                    {
                        markStr = "*";
                    }
                }
                // The result is the prefix and instance number joined by AddLeadingSmall_, plus
                // one mark character. For a plain token the mark is a single space.
                return AddLeadingSmall_(str2, myInstance) + markStr;
            }
        }

        /// <summary>
        /// Joins the given list at once: tok_listImOn is assigned and the token appended before
        /// list is created, so the token's own item list is still null while that Add runs.
        /// </summary>
        public MyToken(string indent, MyLinkedList<MyToken> _listImOn, bool debug_this = true, [System.Runtime.CompilerServices.CallerMemberName] string memberName = "",
                                                        [System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath = "", [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0)
		{
            tok_listImOn = _listImOn;
            // The instance number has to be taken before anything calls namedPtr, because both the
            // debug print and the item list's name read it.
            myInstance = instanceCnt++;

            if (tok_listImOn != null)
            {
                // Logging here depends on the static debug_verbose; the debug_this parameter plays
                // no part in this constructor.
                if (debug_verbose)
                    DebugStuff.MyDebug.DPrint(sprintf("{0}{1} FFFF--<<<< {2}", indent, tok_listImOn.namedPtr.Replace("_List", ""), this.namedPtr), false, memberName, sourceFilePath, sourceLineNumber);

                tok_listImOn?.Add(this);
            }
            else
            {
				if (debug_verbose)
					DebugStuff.MyDebug.DPrint(sprintf("{0}{1} FFFF--", indent, namedPtr), false, memberName, sourceFilePath, sourceLineNumber);
			}

			// The item list is named after the token, so its name carries this token's instance
			// number.
			list = new MyLinkedList<MyBase>(namedPtr);
		}
		/// <summary>
		/// Builds a detached, empty token: tok_listImOn stays null and nothing is logged.
		/// </summary>
		public MyToken(string indent, bool debug_this = true, [System.Runtime.CompilerServices.CallerMemberName] string memberName = "",
												[System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath = "", [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0)
		{
            myInstance = instanceCnt++;
            list = new MyLinkedList<MyBase>(namedPtr);
		}

		/// <summary>
		/// Unlike the first constructor, this one creates the item list and adds mb before joining
		/// _listImOn, and its logging follows debug_this. A null mb leaves the token empty, because
		/// Add skips null items.
		/// </summary>
		public MyToken(string indent, MyBase mb, MyLinkedList<MyToken> _listImOn = null, bool debug_this = true, [System.Runtime.CompilerServices.CallerMemberName] string memberName = "",
                                                [System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath = "", [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0)
		{
            myInstance = instanceCnt++;
            list = new MyLinkedList<MyBase>(namedPtr);
			// The call relies on Add's own default for debug_this, so the item is logged even when
			// this constructor was given debug_this false.
			Add(indent, mb);

            tok_listImOn = _listImOn;
			if (tok_listImOn != null)
            {
				if (debug_this)
					DebugStuff.MyDebug.DPrint(sprintf("{0}{1} FFFF--<<<< {2}", indent, tok_listImOn.namedPtr.Replace("_List", ""), this.namedPtr), false, memberName, sourceFilePath, sourceLineNumber);

				tok_listImOn?.Add(this);			
            }
            else
            {
                if (debug_this)
                    DebugStuff.MyDebug.DPrint(sprintf("{0}{1} ", indent, namedPtr), false, memberName, sourceFilePath, sourceLineNumber);
            }
		}
		/// <summary>
		/// Same result as the indent-only constructor: an empty, detached token with a fresh
		/// instance number.
		/// </summary>
		public MyToken()
		{
            myInstance = instanceCnt++;
            list = new MyLinkedList<MyBase>(namedPtr);
		}

		/// <summary>
		/// Appends one item to the end of list and skips null items. Adding any item whose isFenced
		/// is set marks the whole token fenced; this method only ever sets that flag and never
		/// clears it.
		/// </summary>
		public void Add(string indent, MyBase mb, bool debug_this = true, [System.Runtime.CompilerServices.CallerMemberName] string memberName = "",
												[System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath = "", [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0)
        {
			if (list != null && mb != null)
			{
				if (debug_this)
					DebugStuff.MyDebug.DPrint(sprintf("{0}{1} <<<<<<<< {2}       {3}", indent, this.namedPtr, mb.ToMathString(), mb.namedPtr), false, memberName, sourceFilePath, sourceLineNumber);

                if (mb.isFenced)
					isFenced = true;
				list.Add(mb);
			}
        }
		/// <summary>
		/// Appends each item of another token through Add(MyBase), so null items are skipped and
		/// fenced items set isFenced here. A null token, or one whose list fails APP.isNonZero,
		/// adds nothing.
		/// </summary>
		public void Add(string indent, MyToken mb, bool debug_this = true, [System.Runtime.CompilerServices.CallerMemberName] string memberName = "",
										[System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath = "", [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0)
        {
            if (mb != null && APP.isNonZero(mb.list))
			{
				// The array snapshot keeps the loop stable while this list grows. When mb is this
				// same token, its items are therefore added exactly once more, and the loop does
				// not run forever.
				MyBase[] tokenArray = mb.list.ToArray();
                foreach (MyBase item in tokenArray)
				{
					this.Add(indent, item, debug_this, memberName, sourceFilePath, sourceLineNumber);
				}
			}
		}

        /// <summary>
        /// Calls tok_listImOn.InsertBefore(tok, this) and then points tok.tok_listImOn at this
        /// token's list. This token must already be on a list, because both the print and the
        /// insert dereference tok_listImOn. This method does not detach tok from any list it was on
        /// before.
        /// </summary>
        public void InsertBefore(string indent, MyToken tok, bool debug_this, [System.Runtime.CompilerServices.CallerMemberName] string memberName = "",
                                                        [System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath = "", [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0)
        {
			if(debug_this)
                DebugStuff.MyDebug.DPrint(sprintf("{0}{1} <<<<<<<< {2}       {3} before {4}", indent, tok_listImOn.namedPtr, tok.ToString(), tok.namedPtr, namedPtr), false, memberName, sourceFilePath, sourceLineNumber);

			tok_listImOn.InsertBefore(tok, this);
            tok.tok_listImOn = tok_listImOn;
		}

		/// <summary>
		/// Same steps as InsertBefore, but through the list's InsertAfter, and the whole list is
		/// then dumped through MyBase.DumpList_Tokens whatever debug_this is.
		/// </summary>
		public void InsertAfter(string indent, MyToken tok, bool debug_this, [System.Runtime.CompilerServices.CallerMemberName] string memberName = "",
                                                        [System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath = "", [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0)
        {
			if(debug_this)
				DebugStuff.MyDebug.DPrint(sprintf("{0}{1} <<<<<<<< {2}       {3}       after {4} ", indent, tok_listImOn.namedPtr, tok.ToString(), tok.namedPtr, namedPtr), false, memberName, sourceFilePath, sourceLineNumber);

            tok_listImOn.InsertAfter(tok, this);
            tok.tok_listImOn = tok_listImOn;

            MyBase.DumpList_Tokens(indent, tok_listImOn, "InsertAfter");
        }

        /// <summary>
        /// Reports problems only through MyDebug.DoAssert. A token with zero or one item skips the
        /// check, so a lone brace token is accepted, but a brace inside a multi-item token triggers
        /// the assert.
        /// </summary>
        public bool isValid(string indent)
        {
            bool isPass = true;


            if (list.Count > 1)
            {
                foreach(MyBase mb in list.ToArray())
                {
                    MyDebug.DoAssert(!mb.isLeftBrace, sprintf("{0} isLeftBrace  shouldn't be set here", indent));
					MyDebug.DoAssert(!mb.isRightBrace, sprintf("{0} isRightBrace shouldn't be set here", indent));

				}
				
			}

            return isPass;
        }

        public void Clear()
        {
            list.Clear();
        }

        /// <summary>
        /// First and Last read list directly, so callers should check Count before using them; the
        /// predicates below do this.
        /// </summary>
        public MyBase First { get { return list.First(); } }
        public MyBase Last { get { return list.Last(); } }
        /// <summary>
        /// Gives the token's position within tok_listImOn, so the token must be on a list.
        /// </summary>
        public int myIndex => tok_listImOn.IndexOf(this);

        /// <summary>
        /// Each of these predicates answers only when the token holds exactly one item, and then
        /// forwards that item's flag. A multi-item token such as the digits of 12 reports false for
        /// isOperator, isPlus and the others.
        /// </summary>
        public bool isLeftBrace { get { if (list.Count != 1) return false; return First.isLeftBrace; } }
        public bool isRightBrace { get { if (list.Count != 1) return false; return First.isRightBrace; } }
        public bool isOperator { get { if (list.Count != 1) return false; return First.isOperator; } }
        public bool isOp_Entity { get { if (list.Count != 1) return false; return First.isOp_Entity; } }
        public bool isPlus { get { if (list.Count != 1) return false; return First.isPlus; } }
        /// <summary>
        /// With zero or several items, isMult falls back to the token's own invisible-times state:
        /// either the tracked flag or the raw __isInvisibleTimes field. This way an implied
        /// multiplication carried by a group of items still counts.
        /// </summary>
        public bool isMult { get { if (list.Count != 1)
                    return isInvisibleTimes || __isInvisibleTimes;
                return First.isMult; } }
        public bool isMinus { get { if (list.Count != 1) return false; return First.isMinus; } }
        public bool isOp_Plus { get { if (list.Count != 1) return false; return First.isOp_Plus; } }
        public bool isOp_Minus { get { if (list.Count != 1) return false; return First.isOp_Minus; } }
        public bool isDelimiter { get { if (list.Count != 1) return false; return First.isDelimiter; } }
        public bool isOp_Multiply { get { if (list.Count != 1) return false; return First.isOp_Multiply; } }
        public bool isOp_Divide { get { if (list.Count != 1) return false; return First.isOp_Divide; } }
        /// <summary>
        /// Uses &lt; 1 rather than != 1, so a multi-item token answers from its first item, for
        /// example the sign of -3.
        /// </summary>
        public bool isPositive { get { if (list.Count < 1) return false; return First.isPositive; } }
        public bool isSign { get { if (list.Count != 1) return false; return First.isSign; } }
		public bool isFunction { get { if (list.Count != 1) return false; return First.M_isFunction; } }

		public bool isFraction { get { if (list.Count != 1) return false; return First.isFraction; } }
        public bool isComma { get { if (list.Count != 1) return false; return First.isComma; } }
        public bool isInternal { get { if (list.Count != 1) return false; return First.isInternal; } }

		/// <summary>
		/// Backing fields for the flag properties below. Setting isImpliedOne, isInsertedBrace,
		/// isInvisibleComma or isWrapper to true also sets isInsertedForParser. Setting any of them
		/// to false leaves isInsertedForParser as it was.
		/// </summary>
		private bool __isInsertedForParser;        
		private bool __isImpliedOne;
		private bool __isInsertedBrace;
		/// <summary>
		/// A public raw flag kept apart from the tracked isInvisibleTimes below. isMult reads both,
		/// but CloneMe, ToString_long and namedPtr_short read only the tracked one.
		/// </summary>
		public bool __isInvisibleTimes;
		private bool __isInvisibleComma;        
		private bool __isWrapper;
        private bool __isMarkedForDistribution;
        /// <summary>
        /// Both trackers start as null and are created on first use by the private properties that
        /// wrap them.
        /// </summary>
        private get_set<bool> this___isImpliedPlus;
        private get_set<bool> this___isInvisibleTimes;
        
		/// <summary>
		/// isFenced is set by Add when a fenced item arrives. isNegative makes ToString wrap the
		/// token's text in parentheses.
		/// </summary>
		public bool isFenced;
		public bool isWrap;
		public bool isNegative;
        public bool isSignFlipped;

		public bool isInsertedForParser { get { return __isInsertedForParser; } set { __isInsertedForParser = value; } }
		public bool isMarkedForDistribution { get { return __isMarkedForDistribution; } 
            set { __isMarkedForDistribution = value; } }
		public bool isImpliedOne { get { return __isImpliedOne; }
            set { __isImpliedOne = value; if (value) isInsertedForParser = true; } }
		public bool isInsertedBrace { get { return __isInsertedBrace; }
            set { __isInsertedBrace = value; if (value) isInsertedForParser = true; } }

        /// <summary>
        /// Creates the tracker the first time it is read, so a token that never touches
        /// implied-plus never allocates one.
        /// </summary>
        private get_set<bool> ___isImpliedPlus
        {
            get
            {
                if (this___isImpliedPlus == null)
                    this___isImpliedPlus = new get_set<bool>();
                return this___isImpliedPlus;
            }
        }
		/// <summary>
		/// This property can only be read. Changes go through setisImpliedPlus, which passes the
		/// indent, the new value and this token to the tracker's set_w_this and returns its result.
		/// </summary>
		public bool isImpliedPlus { get { return ___isImpliedPlus.get; } }
        public bool setisImpliedPlus(string indent, bool t)
        {
            return ___isImpliedPlus.set_w_this(indent, t, this);
        }

        private get_set<bool> ___isInvisibleTimes
        {
            get
            {
                // This tracker is built with kDontDebugThis, while the implied-plus tracker uses
                // the default constructor.
                if (this___isInvisibleTimes == null)
                    this___isInvisibleTimes = new get_set<bool>(get_set<bool>.kDontDebugThis);
                return this___isInvisibleTimes;
            }
        }
		public bool isInvisibleTimes { get { return ___isInvisibleTimes.get; } }
        public bool setisInvisibleTimes(string indent, bool t)
        {
            return ___isInvisibleTimes.set_w_this(indent, t, this);
        }

		public bool isInvisibleComma { get { return __isInvisibleComma; }
            set { __isInvisibleComma = value; if (value) isInsertedForParser = true; } }
		public bool isWrapper { get { return __isWrapper; }
            set { __isWrapper = value; if (value) isInsertedForParser = true; } }

        /// <summary>
        /// Looks only at the last item. It returns that item's myEntity when the item is a MyNode,
        /// and null when it is not or when the token is empty.
        /// </summary>
        public ML.EntityPair getEntity()
        {
            ML.EntityPair myEntity = null;
            if (list.Count > 0 && list.Last() is MyNode)
                myEntity = ((MyNode)list.Last()).myEntity;
            return myEntity;
        }
        /// <summary>
        /// Same rule as getEntity: only a MyNode in the last position supplies myUChar, and
        /// otherwise the result is null.
        /// </summary>
        public string getUChar()
        {
            string myUChar = null;
            if (list.Count > 0 && list.Last() is MyNode)
                myUChar = ((MyNode)list.Last()).myUChar;
            return myUChar;
        }

        /// <summary>
        /// True as soon as any item, in any position, is a digit. An empty token gives false.
        /// </summary>
        public bool hasNumber
        {
            get
            {
                MyForEach<MyBase> nfe;
                MyForEach<MyBase>.init(out nfe, list, false);
                MyBase mb;
                while (MyForEach<MyBase>.iterate(out mb, ref nfe))
                {
                    if (!mb.isNumber_Digit)
                        continue;
                    
                    return true;
                }
                
                return false;
            }
        }

        /// <summary>
        /// Reads the items as a signed number. An optional sign may come only first; then integer
        /// digits build number, and after the first decimal point later digits add ever smaller
        /// fractions to _float. The first item that fits none of these clears isConstant and stops
        /// the scan, so both results reflect only the items read before it.
        /// </summary>
        public bool myNumber(out bool isFloat, out float _float, out bool isConstant, out int number)
        {
            isFloat = false;
            _float = 0;
            // isConstant starts true and is cleared only by the stopping branch, so an empty token
            // returns false but still reports isConstant true.
            isConstant = true;
            number = 0;

            bool isNum = false;

            int sign = 1;
            bool isFirst = true;
            bool foundDecimalPt = false;
            float fracScale = 1;
            MyForEach<MyBase> nfe;
            MyForEach<MyBase>.init(out nfe, list, false);
            MyBase mb;
            while (MyForEach<MyBase>.iterate(out mb, ref nfe))
            {
                // A leading minus counts as a number by itself, so a lone "-" returns true with
                // number 0. A leading plus leaves isNum false until a digit arrives.
                if (isFirst && mb.isSign)
                {
                    if(mb.isNegative)
                    {
                        sign = -1;
                        isNum = true;
                    }
                }
                else if (!foundDecimalPt && mb.isDecimalPt)
                {
                    foundDecimalPt = true;
                    isFloat = true;
                    // Seeds the decimal result with the integer part read so far. Without a point,
                    // _float stays 0 even for 12, so callers must check isFloat before using it.
                    _float = number;
                }
                else if (mb.isNumber_Digit)
                {
                    if (foundDecimalPt)
                    {
                        // Each fractional digit is worth a tenth of the one before. For -12.5: the
                        // sign gives -1, the digits make 12, the point sets _float to 12, and 5
                        // with scale 0.1 gives 12.5; at the end number is -12 and _float is -12.5.
                        fracScale /= 10;
                        _float += mb.myNumber * fracScale;
                    }
                    else
                        number = number * 10 + mb.myNumber;
                    isNum = true;
                }
                else
                {
                    isConstant = false;
                    break;
                }
                isFirst = false;
            }

            // The sign is applied once, at the end, to both results, including when the scan
            // stopped early.
            number *= sign;
            _float *= sign;

            return isNum;
        }
        /// <summary>
        /// True only when every item is a sign or a digit, and also for an empty token. Unlike
        /// myNumber's isConstant, a decimal point makes this false.
        /// </summary>
        public bool isConstant
        {
            get
            {
                MyForEach<MyBase> nfe;
                MyForEach<MyBase>.init(out nfe, list, false);
                MyBase mb;
                while (MyForEach<MyBase>.iterate(out mb, ref nfe))
                {
                    if (!(mb.isSign || mb.isNumber_Digit))
                    {
                        return false;
                    }
                }

                return true;
            }
        }
        /// <summary>
        /// True when any item reports isVariable.
        /// </summary>
        public bool hasVariable
        {
            get
            {
                MyLinkedList<MyBase> vars = new MyLinkedList<MyBase>("");
                MyForEach<MyBase> nfe;
                MyForEach<MyBase>.init(out nfe, list, false);
                MyBase mb;
                while (MyForEach<MyBase>.iterate(out mb, ref nfe))
                {
                    if (!mb.isVariable)
                        continue;

                    return true;
                }

                return false;
            }
        }
        /// <summary>
        /// Collects the variable items, in order, into a new detached token built without logging.
        /// The result is null when there are no variables, so callers such as Equals check
        /// hasVariable first.
        /// </summary>
        public MyToken myVariable
        {
            get
            {
                MyToken vars = null;
                MyForEach<MyBase> nfe;
                MyForEach<MyBase>.init(out nfe, list, false);
                MyBase mb;
                while (MyForEach<MyBase>.iterate(out mb, ref nfe))
                {
                    if (!mb.isVariable)
                        continue;

                    if (vars == null)
                        vars = new MyToken("", false);

                    vars.Add("", mb, false);
                }

                return vars;
            }

        }

        /// <summary>
        /// Compares tokens only through their variable items. Both must have variables, the counts
        /// must match and each pair at the same position must be Equals; coefficients and operators
        /// are ignored. So 2x and 3x compare equal, while two plain numbers never do.
        /// </summary>
        public bool Equals(object obj)
        {
            bool retval = false;

            if (obj == null || !(obj as Object is MyToken))
                return retval;

            MyToken mt = (MyToken)obj;

            if(hasVariable && mt.hasVariable)
            {
                // This print runs on every comparison of two tokens that both have variables,
                // whatever the debug settings.
                MyDebug.DPrint(sprintf("{0} vs. {1}           vars {2} vs. {3}", this.namedPtr, mt.namedPtr, this.myVariable.ToString(), mt.myVariable.ToString()));
                MyToken vars1 = this.myVariable;
                MyToken vars2 = mt.myVariable;
                // retval becomes true after each matching pair and is set back to false at the
                // first mismatch, so it ends true only when every position matched.
                if(vars1.Count == vars2.Count)
                {
                    for (int i = 0; i < vars1.Count; i++)
                    {
                        if (!vars1.list.AtIndex(i).Equals(vars2.list.AtIndex(i)))
                        {
                            retval = false;
                            break;
                        }
                        retval = true;
                    }
                }
            }

            return retval;
        }

        /// <summary>
        /// Returns a detached token (no tok_listImOn) filled with whatever each item's CloneMe
        /// returns, so isFenced is set again by Add if a cloned item is fenced. isInvisibleTimes is
        /// copied even for an empty token, isImpliedOne and isImpliedPlus only when there are
        /// items, and other flags such as isNegative are not copied.
        /// </summary>
        public MyToken CloneMe(string indent)
        {
            // The source name is captured so the final log line can show which token the copy came
            // from.
            string savePtr = namedPtr;

            MyToken temp = new MyToken(indent);
            if (isInvisibleTimes)
                temp.setisInvisibleTimes(indent, true);

            if (APP.isNonZero(list))
            {
                MyBase[] ar = list.ToArray();
                foreach (MyBase mb in ar)
                {
                    temp.Add(indent, mb.CloneMe(indent, true));
                }

                if (isImpliedOne)
                    temp.isImpliedOne = true;

                if(isImpliedPlus)
                    temp.setisImpliedPlus(indent, true);

                DebugStuff.MyDebug.DPrint_whereFrom(sprintf("{0}made newTok: {1}    from   {2}     {3}", 
                    indent, temp.namedPtr, savePtr, ToString()));
            }

            return temp;
        }

        /// <summary>
        /// Asks each item to RemoveMe itself, with logging off. This token's own place on
        /// tok_listImOn is left as it was.
        /// </summary>
        public void unhookFromParents(string indent)
        {
			MyForEach<MyBase> nfe;
			MyForEach<MyBase>.init(out nfe, list, false);
			MyBase mb;
			while (MyForEach<MyBase>.iterate(out mb, ref nfe))
			{
                mb.RemoveMe(indent, false);
			}
		}
		/// <summary>
		/// Only removes this token from tok_listImOn. The field keeps pointing at that list
		/// afterwards, so myIndex and the Insert methods still use it.
		/// </summary>
		public void RemoveMe(string indent, bool debug_this = true, [System.Runtime.CompilerServices.CallerMemberName] string memberName = "",
                                                        [System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath = "", [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0)
        {
            tok_listImOn?.Remove(this);
        }
        public int Count { get { return list.Count; } }
        /// <summary>
        /// Prints one line per item, tagged with this token's name and the caller details passed
        /// in.
        /// </summary>
        public void Dump(string indent, [System.Runtime.CompilerServices.CallerMemberName] string memberName = "",
												[System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath = "", [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0)
        {
            foreach (MyBase mb in list)
                DebugStuff.MyDebug.DPrint(sprintf("{0}[{1}]    {2}       {3}", indent, this.namedPtr, mb.ToMathString(), mb.namedPtr), false, memberName, sourceFilePath, sourceLineNumber);
        }

        /// <summary>
        /// Static and true by default, so the first constructor logs every token it creates until
        /// something clears it.
        /// </summary>
        static public bool debug_verbose = true;

		/// <summary>
		/// Builds XML for the token by joining, in list order, the strings ML.getXml_withDebug
		/// returns for each item. Items flagged invisible-times, implied-plus or implied-one are
		/// left out, and an empty token gives an empty string.
		/// </summary>
		public string getXml(string indent, bool debug_this)
		{
			string retStr = "";
			// The MB: prefix marks this method's lines in the nested debug output, and each item's
			// call gets a further "|   " level.
			indent += "MB: ";

			if (debug_this)
				DebugStuff.MyDebug.DPrint(sprintf("{0} getXml for: {1}  {2}              list.Count: {3}", indent, this.namedPtr, this.ToString_long(), list.Count));

			MyForEach<MyBase> nfe = new MyForEach<MyBase>(list.ToArray());
			while (nfe.inRange)
			{
				MyBase mb = nfe.current;
                if (!mb.isInvisibleTimes && !mb.isImpliedPlus && !mb.isImpliedOne)
                {
                    if (debug_this)
                        DebugStuff.MyDebug.DPrint(sprintf("{0} getXml for: {1}  {2}", indent, mb.namedPtr, mb.ToString()));

                    string tstXml = ML.getXml_withDebug(indent + "|   ", mb, false, false, false, debug_this);
                    if (debug_this)
                        DebugStuff.MyDebug.DPrint(sprintf("{0} getXml for: {1}  {2}   xml: {3}", indent, mb.namedPtr, mb.ToString(), tstXml));

                    retStr += tstXml;
                }
                nfe.next();
			}

			if (debug_this)
				DebugStuff.MyDebug.DPrint(sprintf("{0} getXml for: {1}     returns:   {2}", indent, namedPtr, retStr));

			return retStr;
		}

		/// <summary>
		/// Splits a token into a signed integer coefficient and its non-numeric items. Digits add
		/// to myMB_num, which is passed by ref, so the caller's starting value carries into the
		/// result. Every item that is neither a sign nor a digit goes into varStk, operators
		/// included. For a FencedToks, only the first token of its tokenList is examined.
		/// </summary>
		public void getComponents(string indent, ref int myMB_num, out MyLinkedList<MyBase> varStk, out MyLinkedList<MyToken> flist, bool debug_this)
		{
			flist = null;
			varStk = null;
			indent += "    ";

			if (this is FencedToks)
			{
                bool isDbg = namedPtr.Contains("F___20");
				FencedToks ft = this as FencedToks;
				if (APP.isValid(ft.tokenList))
                {
                    MyLinkedList<MyToken> subList;
                    // An empty fenced list cannot give any components, so the method asserts and
                    // returns with both outputs null.
                    if (ft.tokenList.Count >= 1)
                    {
						ft.tokenList.First().getComponents(indent, ref myMB_num, out varStk, out subList, debug_this);
                    }
                    else
                    {
                        MyDebug.DoAssert(false, "must get all the components for ftoks: " + ft.ToString_long());
                        return;
					}
                    if (APP.isValid(subList))
                    {
                        flist = new MyLinkedList<MyToken>("");
						foreach (MyToken tok in subList)
						{
							flist.Add(tok);
						}
					}
				}
			}
			else
			{
				int sign = 1;
				MyForEach<MyBase> nfe = new MyForEach<MyBase>(list.ToArray());
				while (nfe.inRange)
				{
					MyBase mb = nfe.current;
					// A MyStack can add a sign, a single digit or a multi-digit integer, and it
					// can also add variables. getNumber_Int's value is shifted in whole: with
					// myMB_num 2 and 45, getMagnitude gives 100 and the result is 245.
					if (mb is MyStack)
					{
						MyStack ms = mb as MyStack;
						bool isSign;
						if (ms.getSign(out isSign))
						{
							if (isSign)
								sign = -1;
						}
						int retnum;
						if (ms.getNumber_Digit(out retnum))
						{
							myMB_num = (myMB_num * 10) + retnum;
						}
						else
						{
                            int radical_digit;
							if (ms.getNumber_Int(out radical_digit))
							{
                                int mag = MyToken.getMagnitude(radical_digit);
								myMB_num = (myMB_num * mag) + radical_digit;
							}
						}
						MyLinkedList<MyBase> q;
						if (ms.getVars(out q))
						{
							foreach (MyBase mb2 in q)
							{
								if (debug_this)
									DebugStuff.MyDebug.DPrint(sprintf("{0}{1}  <<<<<<   {2}     {3}         {4}   number: {5}",
										indent, namedPtr, mb2.namedPtr, mb.namedPtr, ToString(), myMB_num));

								if (varStk == null)
									varStk = new MyLinkedList<MyBase>("");

								varStk.Add(mb2);
							}
						}
					}
					else
					{
						if (debug_this)
							DebugStuff.MyDebug.DPrint(sprintf("{0}{1}  {2}    {3}           myMB_num: {4}", indent, namedPtr, ToString(), mb.namedPtr, myMB_num));

						// For a plain item, a minus sign in any position sets the sign, a digit
						// extends the number by one place, and anything else is collected as a
						// variable-like part.
						if (mb.isSign)
						{
							if (mb.isNegative)
								sign = -1;
						}
						else if (mb.isNumber_Digit)
						{
							myMB_num = (myMB_num * 10) + mb.myNumber;
						}
						else
						{
							if (debug_this)
								DebugStuff.MyDebug.DPrint(sprintf("{0}{1}  <<<<<<   {2}     {3}         {4}   number: {5}",
									indent, namedPtr, mb.namedPtr, mb.namedPtr, ToString(), myMB_num));
							if (varStk == null)
								varStk = new MyLinkedList<MyBase>("");

							varStk.Add(mb);
						}
					}

					if (debug_this && APP.isValid(varStk))
					{
						DebugStuff.MyDebug.DPrint(sprintf("{0}{1}     {2}  got varStk", indent, this.namedPtr, this.ToString_long()));
						foreach (MyBase mb2 in varStk)
						{
							DebugStuff.MyDebug.DPrint(sprintf("{0}{1}     {2}  got varStk:     {3}", indent, this.namedPtr, this.ToString_long(), mb2.namedPtr));
						}
					}

					nfe.next();
				}

				// The sign is applied at the end. With no digits, a minus sign alone still yields
				// -1, so -x gives a coefficient of -1, while a bare x leaves 0 and not 1. For -3x:
				// the sign gives -1, the digit makes 3, x goes into varStk, and the result is -3.
				if (myMB_num != 0)
					myMB_num *= sign;
				else
				{
					if (sign == -1)
						myMB_num = -1;
				}
			}
		}

		/// <summary>
		/// Returns the power of ten just above num's digits, used to shift an accumulated number
		/// left before appending num. 45 gives 100 and 100 gives 1000; because the loop body runs
		/// once before the test, 0 and negative inputs give 10.
		/// </summary>
		public static int getMagnitude(int num)
		{
			int mag = 1;
			do
			{
				num /= 10;
				mag *= 10;
			} while (num > 0);

			return mag;
		}

		/// <summary>
		/// Gives the two children only for an MRoot with exactly two of them; in every other case
		/// both outputs stay null.
		/// </summary>
		public void extractMRoot(string indent, MyBase function, out MyBase root, out MyBase radical, bool debug_this)
		{
			root = null;
			radical = null;

			if (function.isMRoot && function.Count == 2)
			{
				root = function.ChildAt(0);
				radical = function.ChildAt(1);
			}
		}
		/// <summary>
		/// Same pattern for a trig function: it needs M_isFunction, the eTrig operator and exactly
		/// two children, and then the first child is the function and the second its argument.
		/// </summary>
		public void extractTrig(string indent, MyBase function, out MyBase func, out MyBase argument, bool debug_this)
		{
			func = null;
			argument = null;

			if (function.M_isFunction && function.myOperator == MyBase.eNodeOperator.eTrig && function.Count == 2)
			{
				func = function.ChildAt(0);
				argument = function.ChildAt(1);
			}
		}
		/// <summary>
		/// For a table item with exactly two children, each child with at least one child of its
		/// own becomes a row list of those children. Empty rows are skipped, so the result can have
		/// fewer rows than the table. The result is null when the item does not qualify.
		/// </summary>
		public void extractTable(string indent, MyBase function, out MyLinkedList<MyLinkedList<MyBase>> tableContents, bool debug_this)
		{
			tableContents = null;

			if (function.isTable && function.Count == 2)
			{
				tableContents = new MyLinkedList<MyLinkedList<MyBase>>("");
				MyForEach<MyBase> rows = new MyForEach<MyBase>(function.ChildListToArray());
				while (rows.inRange)
				{
					MyBase row = rows.current;
					if (row.Count > 0)
					{
						MyLinkedList<MyBase> rowList = new MyLinkedList<MyBase>("");
						tableContents.Add(rowList);
						MyForEach<MyBase> cols = new MyForEach<MyBase>(row.ChildListToArray());
						while (cols.inRange)
						{
							MyBase col = cols.current;
							rowList.Add(col);
							cols.next();
						}
					}

					rows.next();
				}
			}
		}

		/// <summary>
		/// Collects the items matching both the given math type and operator. retList stays null
		/// when none match or when the list fails APP.isValid, so callers must null-check it.
		/// </summary>
		public void getLikeVars(string indent, out MyLinkedList<MyBase> retList, MyBase.eMathType mathType, MyBase.eNodeOperator whichOp, bool debug_this)
		{
			retList = null;
			if (!APP.isValid(list))
				return;

			MyForEach<MyBase> nfe = new MyForEach<MyBase>(list.ToArray());
			while (nfe.inRange)
			{
				MyBase mb = nfe.current;
				if (mb.myMathType == mathType && mb.myOperator == whichOp)
				{
					if (debug_this)
						DebugStuff.MyDebug.DPrint(sprintf("{0}{1}  Add to list for LikeVars {2}    {3}", indent, this.namedPtr, mb.namedPtr, mb.ToString()));

					if (retList == null)
						retList = new MyLinkedList<MyBase>("");

					retList.Add(mb);
				}

				nfe.next();
			}
		}

		/// <summary>
		/// Tests membership by reference (==), not Equals, so an equal but separate item does not
		/// count as already grouped.
		/// </summary>
		private static bool isOnLists(string indent, MyBase mb, MyLinkedList<MyLinkedList<MyBase>> lists)
		{
			if (APP.isValid(lists))
			{
				MyForEach<MyLinkedList<MyBase>> nfe = new MyForEach<MyLinkedList<MyBase>>(lists.ToArray());
				MyForEach<MyBase> nfe2;

				while (nfe.inRange)
				{
					nfe2 = new MyForEach<MyBase>(nfe.current.ToArray());

					while (nfe2.inRange)
					{
						if (nfe2.current == mb)
							return true;

						nfe2.next();
					}

					nfe.next();
				}
			}

			return false;
		}

		/// <summary>
		/// Groups variable-like items that share a base. The candidates are the non-numeric parts
		/// from getComponents. Each ungrouped variable, sub, sup, subsup, sqrt or mroot item is
		/// compared by get_base and Equals with every other such candidate. The first match opens a
		/// new group holding the item and its matches. lists is created first, so it is empty and
		/// not null on every early return.
		/// </summary>
		public void getLikeVars_base(string indent, out MyLinkedList<MyLinkedList<MyBase>> lists, bool debug_this)
		{
			lists = new MyLinkedList<MyLinkedList<MyBase>>("");
			MyBase mb1, mb2;
			MyLinkedList<MyBase> curList = null;


			if (!APP.isValid(list))
				return;

			int q = 0;
			MyLinkedList<MyBase> varStk;
			MyLinkedList<MyToken> flist;
			// Only varStk is used here; the numeric coefficient collected into q is dropped.
			getComponents(indent, ref q, out varStk, out flist, debug_this);
			if (varStk == null)
				return;
			MyBase[] nfe1list = varStk.ToArray();
			if (!APP.isValid(nfe1list))
				return;

			MyForEach<MyBase> nfe1 = new MyForEach<MyBase>(nfe1list);
			while (nfe1.inRange)
			{
				MyBase mb = nfe1.current;

				if (debug_this)
					DebugStuff.MyDebug.DPrint(sprintf("{0}{1}  {2}    {3}", indent, namedPtr, ToString(), mb.namedPtr));

				// An item already placed in a group was found from an earlier partner. With x, x^2
				// and y, visiting x makes the group [x, x^2], visiting x^2 is skipped here, and y,
				// having no partner, forms no group.
				if (isOnLists(indent, mb, lists))
				{
					nfe1.next();
					continue;
				}

				if (mb.myMathType == MyBase.eMathType.eVariable ||
								mb.myOperator == MyBase.eNodeOperator.eSub ||
								mb.myOperator == MyBase.eNodeOperator.eSup ||
								mb.myOperator == MyBase.eNodeOperator.eSubSup ||
								mb.myOperator == MyBase.eNodeOperator.eSqrt ||
								mb.myOperator == MyBase.eNodeOperator.eMRoot)
				{
					mb1 = mb.get_base(indent, debug_this);

					mb2 = mb;
					if (debug_this)
						DebugStuff.MyDebug.DPrint(sprintf("{0}{1}  {2}    {3}", indent, namedPtr, ToString(), mb1.namedPtr));

					MyForEach<MyBase> nfe2 = new MyForEach<MyBase>(nfe1list);
					while (nfe2.inRange)
					{
						MyBase mb3 = nfe2.current;
						if (mb3.myMathType == MyBase.eMathType.eVariable ||
										mb3.myOperator == MyBase.eNodeOperator.eSub ||
										mb3.myOperator == MyBase.eNodeOperator.eSup ||
										mb3.myOperator == MyBase.eNodeOperator.eSubSup ||
										mb3.myOperator == MyBase.eNodeOperator.eSqrt ||
										mb3.myOperator == MyBase.eNodeOperator.eMRoot)
						{
                            if (debug_this)
                                DebugStuff.MyDebug.DPrint(sprintf("{0}{1}  {2}  vs  {3}", indent, namedPtr, mb3.namedPtr, mb2.namedPtr));
                            if (mb3 != mb2)
							{
								MyBase mb4 = mb3.get_base(indent, debug_this);
								if (debug_this)
									DebugStuff.MyDebug.DPrint(sprintf("{0}{1}  {2}  vs  {3}", indent, namedPtr, mb1?.namedPtr, mb4?.namedPtr));

                                // Both bases are dumped on every comparison, whatever debug_this
                                // is.
                                mb1.DumpAll(indent);
                                mb4.DumpAll(indent);

                                if (mb1.Equals(mb4))
								{
									if (curList == null)
                                    {
										if (debug_this)
											DebugStuff.MyDebug.DPrint(sprintf("{0}{1}  <<<<<<<<  Add to list for LikeVars {2}    {3}", indent, this.namedPtr, mb2.namedPtr, mb2.ToString()));

										curList = new MyLinkedList<MyBase>("");
                                        lists.Add(curList);
                                        if (debug_this)
                                            DebugStuff.MyDebug.DPrint(sprintf("{0} add to selection/copied list: {1}",
                                                indent, mb2.namedPtr));
                                        curList.Add(mb2);
                                    }

									if (debug_this)
										DebugStuff.MyDebug.DPrint(sprintf("{0}{1}  <<<<<<<<  Add to list for LikeVars {2}    {3}", indent, this.namedPtr, mb3.namedPtr, mb3.ToString()));

                                    if (debug_this)
                                        DebugStuff.MyDebug.DPrint(sprintf("{0} add to selection/copied list: {1}",
                                            indent, mb3.namedPtr));
                                    curList.Add(mb3);
								}

							}
						}

						nfe2.next();
					}

					// Clearing curList makes the next outer item start a separate group rather
					// than extend this one.
					curList = null;
				}

				nfe1.next();
			}



		}

		/// <summary>
		/// For each group, pairs each item with the one before it in the group's snapshot and picks
		/// a combine routine from the two items' kinds. The return value, and with it the closing
		/// Dump, is set only by the operator-pair branches; the variable-variable and
		/// operator-variable branches combine without setting it.
		/// </summary>
		public bool doCombineVars_mult(string indent, MyLinkedList<MyLinkedList<MyBase>> mbLists, bool debug_this)
        {
            bool retval = false;
            indent += "====== CombineVars === " + namedPtr + ": ";
            if (debug_this)
                DebugStuff.MyDebug.DPrint(sprintf("{0} ======= Entering: ===================================================================================================================== ", indent));
            if (debug_this)
                DebugStuff.MyDebug.DPrint(sprintf("{0} ======= Entering: ===================================================================================================================== ", indent));
            if (debug_this)
                DebugStuff.MyDebug.DPrint(sprintf("{0}{1}  {2} ", indent, namedPtr, ToString_long()));
            bool tryAgain;
			do
            {
				tryAgain = false;
				if (APP.isValid(mbLists))
				{
                    MyForEach<MyLinkedList<MyBase>> lists = new MyForEach<MyLinkedList<MyBase>>(mbLists.ToArray());
					while (lists.inRange)
					{
                        MyBase mb1 = null;
						if (debug_this)
							DebugStuff.MyDebug.DPrint(sprintf("{0}{1}Here ", indent, namedPtr));

						MyLinkedList<MyBase> mbList = lists.current;

						// Iterates over a snapshot of the group, because each combine removes both
						// items from mbList.
						MyForEach<MyBase> myvar = new MyForEach<MyBase>(mbList.ToArray());
						while (myvar.inRange)
						{
							MyBase mb2 = myvar.current;
							if (mb1 != null)
							{
								if (debug_this)
									DebugStuff.MyDebug.DPrint(sprintf("{0}{1}      {2}     times      {3} ", indent, namedPtr, mb1?.namedPtr, mb2.namedPtr));

								if (mb1.isVariable && mb2.isVariable)
									doCombine_var_var(indent, mb1, mb2, mbList, debug_this);
								else
								{
									switch (mb1.myOperator)
									{
										case MyBase.eNodeOperator.eSup:
											{
												if (mb2.isVariable)
												{          // x^2      x^2 * x   =>   x^3
													doCombine_sup_var(indent, mb1, mb2, mbList, debug_this);
												}
												else
												{
													switch (mb2.myOperator)
													{
														case MyBase.eNodeOperator.eMRoot:
															{
																doCombine_sup_root(indent, mb1, mb2, mbList, debug_this);
																retval = true;
															}
															break;
														case MyBase.eNodeOperator.eSqrt:
															{
																doCombine_sup_sqrt(indent, mb1, mb2, mbList, debug_this);
																retval = true;
															}
															break;
														case MyBase.eNodeOperator.eSup:
															{
																// x^2      x^2                     =>   x^4      
																doCombine_sup_sup(indent, mb1, mb2, mbList, debug_this);
																retval = true;
															}
															break;
													}
												}
											}
											break;		
										case MyBase.eNodeOperator.eMRoot:
											{
												if (mb2.isVariable)
												{
													doCombine_sup_var(indent, mb1, mb2, mbList, debug_this);
												}
												else
												{
													switch (mb2.myOperator)
													{
														case MyBase.eNodeOperator.eMRoot:
															{
																doCombine_root_root(indent, mb1, mb2, mbList, debug_this);
																retval = true;
															}
															break;
														case MyBase.eNodeOperator.eSqrt:
															{
																// The arguments are swapped so that
																// doCombine_sqrt_root always gets the square root
																// first and the root second.
																doCombine_sqrt_root(indent, mb2, mb1, mbList, debug_this);
																retval = true;
															}
															break;
														case MyBase.eNodeOperator.eSup:
															{
																// Swapped so that the sup item comes first, as
																// doCombine_sup_root reads the exponent from its
																// first argument.
																doCombine_sup_root(indent, mb2, mb1, mbList, debug_this);
																retval = true;
															}
															break;
													}
												}

											}
											break;											
										case MyBase.eNodeOperator.eSqrt:
											{
												if (mb2.isVariable)
												{
													doCombine_sup_var(indent, mb1, mb2, mbList, debug_this);
												}
												else
												{
													switch (mb2.myOperator)
													{
														case MyBase.eNodeOperator.eMRoot:
															{
																doCombine_sqrt_root(indent, mb2, mb1, mbList, debug_this);
																retval = true;
															}
															break;
														case MyBase.eNodeOperator.eSqrt:
															{
																doCombine_sqrt_sqrt(indent, mb1, mb2, mbList, debug_this);
																retval = true;
															}
															break;
														case MyBase.eNodeOperator.eSup:
															{
                                                                // x^(1/2)      x^2      =>   x^(5/2)
                                                                doCombine_sup_sqrt(indent, mb2, mb1, mbList, debug_this);
                                                                retval = true;
                                                            }
                                                            break;
													}
												}

											}
											break;
									}
								}
							}

							// The current item becomes the left partner for the next step, so a
							// group of n items is visited as n-1 adjacent pairs.
							mb1 = mb2;

							myvar.next();
						}

						lists.next();
					}
				}

            } while (tryAgain);

            if (retval)
            {
                MyDebug.DPrint(sprintf("{0}{1} =============================================================================== ", indent, namedPtr));
                Dump(indent, "doCombineVars_mult");
            }

            if (debug_this)
                DebugStuff.MyDebug.DPrint(sprintf("{0} ======= Leaving: ===================================================================================================================== ", indent));
            if (debug_this)
                DebugStuff.MyDebug.DPrint(sprintf("{0} ======= Leaving: ===================================================================================================================== ", indent));
            return retval;
        }

		/// <summary>
		/// Depth-first search for the list that directly holds _mb. It checks the current level
		/// first and then descends into each MyStack's child list. On success it returns that list
		/// and the index there; otherwise false, null and 0.
		/// </summary>
		private bool getListImOn_recur(MyBase _mb, MyLinkedList<MyBase> inList, out MyLinkedList<MyBase> mbList, out int idx)
		{
			mbList = null;
			idx = 0;

			if(inList.Contains(_mb))
			{
				mbList = inList;
				idx = inList.IndexOf(_mb);
				return true;
			}
			
			foreach (MyBase mb in inList)
			{
				if (mb is MyStack)
				{
					if (getListImOn_recur(_mb, (mb as MyStack).ChildList(), out mbList, out idx))
						return true;
				}
			}

			return false;
		}
		/// <summary>
		/// Swaps two items for one built from new_xml. Both items are removed from wherever they
		/// sit under this token, and the new item goes where _mb1 was. _mb1 must be found under
		/// list, since the insert uses the list and index found for it.
		/// </summary>
		private void replaceMBsWithNew(string indent, string new_xml, MyBase _mb1, MyBase _mb2, MyLinkedList<MyBase> mbList, bool debug_this)
        {
			MyLinkedList<MyBase> listIn1;
			int idx1;
			if(getListImOn_recur(_mb1, this.list, out listIn1, out idx1))
                listIn1.Remove(idx1);

			MyLinkedList<MyBase> listIn2;
			int idx2;
			if (getListImOn_recur(_mb2, this.list, out listIn2, out idx2))
			{
				listIn2.Remove(idx2);
				// idx2 is looked up after _mb1's removal, so it is already current. idx1 moves
				// down one only when the second item sat earlier in the same list. With [a, x, b,
				// y], _mb1 = y at 3 and _mb2 = x at 1: after both removals idx1 is 2, and the new
				// item lands after b.
				if (listIn2 == listIn1 && idx2 < idx1)
					idx1--;
			}


			// Dropping both items from the group keeps them out of later lookups. The new item is
			// not added to the group.
			mbList.Remove(_mb1);
            mbList.Remove(_mb2);

            // The replacement is built from new_xml by ML.MakeFromXml and has setMathType applied
            // before it is inserted.
            MyBase x_mb = ML.MakeFromXml(indent, new_xml, false);
            x_mb.setMathType(indent, false, false);
            MyDebug.DPrint(sprintf("{0}{1}  <<<<<: {2}  ", indent, namedPtr, x_mb.namedPtr));
            listIn1.InsertAt(x_mb, idx1);
        }

        private bool doCombine_var_var(string indent, MyBase _var1, MyBase _var2, MyLinkedList<MyBase> mbList, bool debug_this)
        {
            MyDebug.DPrint(sprintf("{0}{1} {2}   ", indent, _var1?.namedPtr, _var2?.namedPtr));
            // The new XML comes from ML.msup over the first variable's XML with ML.mn(2). The
            // second variable's XML is never read, so the caller's base match is what ties the two
            // together.
            string new_xml = ML.msup(_var1?.getXml(indent), ML.mn(2));

            replaceMBsWithNew(indent, new_xml, _var1, _var2, mbList, debug_this);
            return true;
        }
        private bool doCombine_sup_var(string indent, MyBase _sup, MyBase _var, MyLinkedList<MyBase> mbList, bool debug_this)
        {
            MyDebug.DPrint(sprintf("{0}{1} {2}   ", indent, _sup.namedPtr, _var.namedPtr));
            string base_xml;
            string num_xml;
            // Returns false and changes nothing when ML.msup_xml or ML.getNumber rejects the
            // input, so only an integer exponent is ever raised.
            if (ML.msup_xml(_sup.getXml(indent), out base_xml, out num_xml))
            {
                int num = 1;
                int num2;
                if (ML.getNumber(num_xml, out num2))
                {
                      num += num2;      // add 1 to the exisiting sup char

                    string new_xml = ML.msup(base_xml, ML.mn(num));

                    replaceMBsWithNew(indent, new_xml, _sup, _var, mbList, debug_this);

                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Adds two exponent strings. It returns true with iResult when both read as ints, and
        /// false with fResult otherwise, summing whichever int or float readings apply. If the two
        /// exponents read as ints 2 and 3, iResult is 5.
        /// </summary>
        private bool getResult(string indent, string num_xml1, string num_xml2, out int iResult, out float fResult, bool debug_this)
        {
            bool isInt1 = ML.getNumber(num_xml1, out int iNum1);
            bool isInt2 = ML.getNumber(num_xml2, out int iNum2);

            bool isFloat1 = ML.getNumber(num_xml1, out float fNum1);
            bool isFloat2 = ML.getNumber(num_xml2, out float fNum2);

			iResult = 0;
			fResult = 0;
			bool bResult = false;

			if (isInt1 && isInt2)
            {
                iResult = iNum1 + iNum2;
                bResult = true;
            }
            else if (isInt1 && isFloat2)
            {
                fResult = iNum1 + fNum2;
            }
            else if (isFloat1 && isInt2)
            {
                fResult = fNum1 + iNum2;
            }
            else
            {
                fResult = fNum1 + fNum2;
            }

            return bResult;
        }
        /// <summary>
        /// Keeps the first item's base and sums the two exponents through getResult, writing the
        /// int sum when both are whole and the float sum otherwise. The second item's base is read
        /// but not used.
        /// </summary>
        private bool doCombine_sup_sup(string indent, MyBase _sup, MyBase _sup1, MyLinkedList<MyBase> mbList, bool debug_this)
        {
            MyDebug.DPrint(sprintf("{0}{1} {2}   ", indent, _sup.namedPtr, _sup1.namedPtr));
            string base_xml1;
            string num_xml1;
            string base_xml2;
            string num_xml2;
            if (ML.msup_xml(_sup.getXml(indent), out base_xml1, out num_xml1) &&
                                            ML.msup_xml(_sup1.getXml(indent), out base_xml2, out num_xml2))
            {
                string new_xml = "";

                if (getResult(indent, num_xml1, num_xml2, out int iResult, out float fResult, debug_this))
                {
                    new_xml = ML.msup(base_xml1, ML.mn(iResult));
                }
                else
                {
                    new_xml = ML.msup(base_xml1, ML.mn(fResult));
                }

                replaceMBsWithNew(indent, new_xml, _sup, _sup1, mbList, debug_this);

                return true;
            }
            return false;
        }
        private bool doCombine_sup_sqrt(string indent, MyBase _sup, MyBase _sqrt, MyLinkedList<MyBase> mbList, bool debug_this)
        {
            MyDebug.DPrint(sprintf("{0}{1} {2}   ", indent, _sup.namedPtr, _sqrt.namedPtr));
            string base_xml1;
            string num_xml1;
            string rad_xml;
            if (ML.msup_xml(_sup.getXml(indent), out base_xml1, out num_xml1) &&
                            ML.msqrt_xml(_sqrt.getXml(indent), out rad_xml))
            {
                float f_abs = 0;
                // Only an integer exponent is handled; the radicand's XML is parsed only to
                // confirm a square root and is not carried into the result.
                if (ML.getNumber(num_xml1, out int i_abs))        // the square root adds one half to the exponent
                {
                    f_abs = i_abs + 0.5f;
                    string new_xml = ML.msup(base_xml1, ML.mn(f_abs));

                    replaceMBsWithNew(indent, new_xml, _sup, _sqrt, mbList, debug_this);

                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// The result takes its base from _sup, its subscript from _sub, and its exponent from
        /// _sup's integer exponent plus 0.5.
        /// </summary>
        private bool doCombine_sup_sub(string indent, MyBase _sup, MyBase _sub, MyLinkedList<MyBase> mbList, bool debug_this)
        {
            MyDebug.DPrint(sprintf("{0}{1} {2}   ", indent, _sup.namedPtr, _sub.namedPtr));
            string base_xml1;
            string num_xml1;
            string base_xml2;
            string sub_xml2;
            if (ML.msup_xml(_sup.getXml(indent), out base_xml1, out num_xml1) &&
                            ML.msub_xml(_sub.getXml(indent), out base_xml2, out sub_xml2))
            {
                float f_abs = 0;
                if (ML.getNumber(num_xml1, out int i_abs))
                {
                    f_abs = i_abs + 0.5f;
                    string new_xml = ML.msubsup(base_xml1, sub_xml2, ML.mn(f_abs));

                    replaceMBsWithNew(indent, new_xml, _sup, _sub, mbList, debug_this);

                    return true;
                }
            }
            return false;
        }
        private bool doCombine_root_root(string indent, MyBase _root1, MyBase _root2, MyLinkedList<MyBase> mbList, bool debug_this)
        {
            MyDebug.DPrint(sprintf("{0}{1} {2}   ", indent, _root1.namedPtr, _root2.namedPtr));
            string base_xml1;
            string degree_xml1;
            string base_xml2;
            string degree_xml2;
            if (ML.mroot_xml(_root1.getXml(indent), out base_xml1, out degree_xml1) &&
                            ML.mroot_xml(_root2.getXml(indent), out base_xml2, out degree_xml2))
            {
                float f_abs = 0;
                if (ML.getNumber(degree_xml1, out int i_d1) && ML.getNumber(degree_xml2, out int i_d2))
                {
                    // Degrees combine as 1 / (1/d1 + 1/d2). With degrees 2 and 3 that is 1 / (0.5
                    // + 0.333), so about 1.2. In float arithmetic a zero degree gives infinity and
                    // no exception.
                    f_abs = 1f / ((1f / i_d1) + (1f / i_d2));
                    string new_xml = ML.mroot(base_xml1, ML.mn(f_abs));

                    replaceMBsWithNew(indent, new_xml, _root1, _root2, mbList, debug_this);

                    return true;
                }
            }
            return false;
        }
        private bool doCombine_sqrt_root(string indent, MyBase _sqrt, MyBase _root, MyLinkedList<MyBase> mbList, bool debug_this)
        {
            MyDebug.DPrint(sprintf("{0}{1} {2}   ", indent, _sqrt.namedPtr, _root.namedPtr));
            string base_xml1;
            string base_xml2;
            string degree_xml2;
            if (ML.msqrt_xml(_sqrt.getXml(indent), out base_xml1) &&
                            ML.mroot_xml(_root.getXml(indent), out base_xml2, out degree_xml2))
            {
                float f_abs = 0;
                if (ML.getNumber(degree_xml2, out int i_d2))
                {
                    // A square root counts as degree 2, so the new degree is 1 / (0.5 + 1/d); with
                    // d = 3 this is about 1.2, and with d = 2 it is 1. The base comes from the
                    // square root.
                    f_abs = 1f / (0.5f + (1f / i_d2));
                    string new_xml = ML.mroot(base_xml1, ML.mn(f_abs));

                    replaceMBsWithNew(indent, new_xml, _sqrt, _root, mbList, debug_this);

                    return true;
                }
            }
            return false;
        }
        private bool doCombine_sqrt_sqrt(string indent, MyBase _sqrt1, MyBase _sqrt2, MyLinkedList<MyBase> mbList, bool debug_this)
        {
            MyDebug.DPrint(sprintf("{0}{1} {2}   ", indent, _sqrt1.namedPtr, _sqrt2.namedPtr));
            string base_xml1;
            if (ML.msqrt_xml(_sqrt1.getXml(indent), out base_xml1))
            {
                // The first square root's radicand XML becomes the replacement on its own,
                // matching the rule that √a·√a is a.
                replaceMBsWithNew(indent, base_xml1, _sqrt1, _sqrt2, mbList, debug_this);

                return true;
            }
            return false;
        }
        private bool doCombine_sup_root(string indent, MyBase _sup, MyBase _root, MyLinkedList<MyBase> mbList, bool debug_this)
        {
            MyDebug.DPrint(sprintf("{0}{1} {2}   ", indent, _sup.namedPtr, _root.namedPtr));
            string base_xml1;
            string num_xml1;
            string base_xml2;
            string sub_xml2;
            if (ML.msup_xml(_sup.getXml(indent), out base_xml1, out num_xml1) &&
                            ML.mroot_xml(_root.getXml(indent), out base_xml2, out sub_xml2))
            {
                float f_abs = 0;
                if (ML.getNumber(num_xml1, out int i_n1) && ML.getNumber(sub_xml2, out int i_n2))
                {
                    // The root adds 1/degree to the integer exponent. Exponent 2 with degree 3
                    // gives about 2.333, and the base is taken from the sup item.
                    f_abs = (float)i_n1 + (1f / i_n2);
                    string new_xml = ML.msup(base_xml1, ML.mn(f_abs));

                    replaceMBsWithNew(indent, new_xml, _sup, _root, mbList, debug_this);

                    return true;
                }
            }
            return false;
        }
        private bool doCombine_sup_subsup(string indent, MyBase _sup, MyBase _subsup, MyLinkedList<MyBase> mbList, bool debug_this)
        {
            MyDebug.DPrint(sprintf("{0}{1} {2}   ", indent, _sup.namedPtr, _subsup.namedPtr));
            string base_xml1;
            string num_xml1;
            string base_xml2;
            string sub_xml2;
            string sup_xml2;
            if (ML.msup_xml(_sup.getXml(indent), out base_xml1, out num_xml1) &&
                            ML.msubsup_xml(_subsup.getXml(indent), out base_xml2, out sub_xml2, out sup_xml2))
            {
                float f_abs = 0;
                if (ML.getNumber(num_xml1, out int i_n1) && ML.getNumber(sup_xml2, out int i_n2))
                {
                    // Sums the two integer exponents and keeps the subsup item's subscript on the
                    // sup item's base. For exponents 2 and 3 the new exponent is 5.
                    f_abs = (float)i_n1 + (float)i_n2;
                    string new_xml = ML.msubsup(base_xml1, sub_xml2, ML.mn(f_abs));

                    replaceMBsWithNew(indent, new_xml, _sup, _subsup, mbList, debug_this);

                    return true;
                }
            }
            return false;
        }
        private bool doCombine_sub_root(string indent, MyBase _sub, MyBase _root, MyLinkedList<MyBase> mbList, bool debug_this)
        {
            {
                MyDebug.DPrint(sprintf("{0}{1} {2}   ", indent, _sub.namedPtr, _root.namedPtr));
                string base_xml1;
                string base_xml2;
                string sub_xml2;
                string sup_xml2;
                if (ML.msup_xml(_sub.getXml(indent), out base_xml1, out _) &&
                                ML.msubsup_xml(_root.getXml(indent), out base_xml2, out sub_xml2, out sup_xml2))
                {
                }
                return false;
            }
        }

        /// <summary>
        /// Joins each item's math string with no separator, wrapping the whole result in
        /// parentheses when isNegative is set. A FencedToks uses its own ToString instead.
        /// </summary>
        public string ToString(bool useMinusSign = false)
        {
            if (this is FencedToks)
                return (this as FencedToks).ToString();

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            if (isNegative)
                sb.Append("(");

			MyForEach<MyBase> nfe = new MyForEach<MyBase>(list.ToArray());

			while (nfe.inRange)
			{
				MyBase mb = nfe.current;
				sb.AppendFormat("{0}", mb.ToMathString(useMinusSign));
				nfe.next();
			}

			if (isNegative)
				sb.Append(")");

			return sb.ToString();
		}

		/// <summary>
		/// Like ToString but with a leading * for invisible-times tokens, and no parentheses for
		/// negatives. It asserts when the list fails APP.isValid.
		/// </summary>
		public string ToString_long()
		{
			if (this is FencedToks)
				return (this as FencedToks).ToString_long();


			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			if (isInvisibleTimes)
				sb.AppendFormat("*");

            if (!APP.isValid(list))
            {
                MyDebug.DPrint(sprintf("{0}  list is null here ", namedPtr));

                MyDebug.DoAssert(false, "must have MB's here");
			}

			foreach (MyBase mb in list)
			{
				sb.AppendFormat("{0}", mb.ToMathString());
			}

			return sb.ToString();
		}

		public string ToString_internals()
		{
			// The output starts with dashes and adds operator/mathtype plus dashes for each item.
			// An empty token gives just the five leading dashes.
			System.Text.StringBuilder sb = new System.Text.StringBuilder("-----");

            foreach (MyBase mb in list)
			{
				sb.AppendFormat("{0}/{1}-----", mb.myOperator, mb.myMathType);
			}

			return sb.ToString();
		}

		/// <summary>
		/// Joins the math strings of a bare item list and returns an empty string for null or empty
		/// input.
		/// </summary>
		public static string getMathString(MyLinkedList<MyBase> stkList)
		{
			string retStr = "";
			if (stkList != null && stkList.Count > 0)
			{
				MyForEach<MyBase> nfe = new MyForEach<MyBase>(stkList.ToArray());
				while (nfe.inRange)
				{
					MyBase mb = nfe.current;
					// The cast makes the call resolve to MyStack's own ToMathString even if that
					// method hides rather than overrides the base one.
					if (mb is MyStack)
						retStr += (mb as MyStack).ToMathString();
					else
						retStr += mb.ToMathString();
					nfe.next();
				}
			}

			return retStr;
		}
	}

}
