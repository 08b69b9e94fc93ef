/*
 * Classifies each element of the math tree into a math role (number, variable, operator, sign,
 * brace, function, container) and exposes predicates and text renderings built on that role.
 * setMathTypeStuff stores a type and, for operators and layout stacks, an operator kind on the
 * instance, once per instance. Callers thread a shared nextIsSign flag through successive calls,
 * so a plus or minus counts as a sign only when it follows an empty element, a delimiter, a left
 * brace or another operator. Most predicates read those stored values, so they answer meaningfully
 * only after classification (or a direct setter call); a few look at the node's entity or
 * character instead. ToMathString and getListOfNodes walk child lists recursively, and ASCII_Math
 * goes through the element's XML and EqParser.
 */
using DebugStuff;
using System;
using System.Collections.Generic;
using System.Text;
using static DebugStuff.Global;
using static FenvaTra.MyBase;

namespace FenvaTra
{
    public abstract partial class MyBase : MyUniveralBase
    {
        /// <summary>
        /// Set by setMathTypeStuff on its first run; while it is true every later call returns at
        /// once, leaving both the stored type and the caller's nextIsSign untouched.
        /// </summary>
        private bool alreadySetMathType;
        public bool isAdded;
        /// <summary>
        /// Backing field for myMathType, written by setMathTypeStuff or through the property
        /// setter.
        /// </summary>
        private MyBase.eMathType ___myMathType;
        /// <summary>
        /// Backing field for myOperator; only meaningful alongside an eOperator, eSign or eFunction
        /// type.
        /// </summary>
        private MyBase.eNodeOperator ___myOperator;
        public bool isExponent;
        public bool isImpliedOne;
        public bool isImpliedPlus;
        public static string debug_dump_string;
        public bool isRound;
        public bool doNotHighlight;
        public bool debugSize;
        private MyStack ___SG_Parent_Top;
        public bool skipVerifyMe;
        public bool skipMultiLine;
        private bool _isEclipse;
        public bool isScrollable;
        public bool isScrollablePage;
        public bool ignoreMinSizeCalc_w;
        public bool ignoreMinSizeCalc_h_forScContainer;
        public bool colorNotAllowed;
        private string ___myXmlElement;
        public bool isElementBase;
        public bool isMText;
        public bool isTextBox;
        public bool isNode_Units;
        public bool ___isNode_Base;
        public bool isNode_EUnits;
        public bool isNode_BUnits;
        public bool isNode_Sub;
        public bool isNode_Super;
        public bool isNode_Over;
        public bool isNode_Under;
        public bool isNode_Function;
        public bool isNode_Frac;
        public bool isNode_Atomic;
        public bool isNode_Temp;
        private MyAttrs ____myAttr;
        public bool no_redLineDelete;
        public bool ignoreScalerOn_getXml;
        public bool isSqrtRadical;
        public bool isNodeOrStkSelectable;
        public bool isSelectable;
        private bool __isReadOnly;
        private MyLL_MyBase MyChildList;
        private MyLL_MyBase ___List_Im_On;
        public bool debug_stop;
        private MySize _____fixed_Size;
        public MySize ____fixed_Size_Temp;
        public string savedOriginalName;
        public int NumberOfCopiesMade;
        public eStkDir myOrientation;
        public eVertAlign myVertAlign;
        public MyColor ____myBackgroundColor_2;
        public bool isListRowStkVS;
        private int ____myBorderLineWidth;
        private eBorderType ____myBorderType;
        public int LB_myInstanceNumber;
        public bool myLeaveMenusOn;
        public bool MyChild_List_Synced;
        public bool isDraggable;
        public bool doNotAlign;
        private MySize ____ChildrenSize;
        private get_set<MyBase> this___myParent;
        public MySize Pushed_FixedSize;
        public MyRectangle Pushed_myRect;
        public MySize ____myInnerMargins;
        public int ___ExtraMargin_X;
        private MySize ___myOriginalSize;
        private int ___myFontSize;
        private get_set<MyPoint> this___myOriginalLoc;
        private MyRectangle ___myRect;
        public int shifted_X;
        public int shifted_Y;
        private bool ___useExistingBM;
        public bool __skipCalc_XY;
        public string ____namedPtr;
        public bool isApply;
        public bool isDrawLast;
        private MyTouches ____ButtonClick_Action;
        private MyRectangle ___myPreScaledRect;
        private MyColor ___fontColor;
        public bool TouchedRightSide;
        public System.Action<string, object> _myOnEdit;
        private TMA_Cloud.MyFileInfo ___fileInfo;
        public object msgEntry;
        public string thePage;
        public string theFile;
        private static long timeFor_CalcMatchedSizes;
        private static long timeFor_ChildList_Expand;
        private static long timeFor_CalcStretchedSizes;
        private static long timeFor_CalcDockedRight;
        private static long timeFor_CalcDockedLeft;
        private static long timeFor_ChildList_Shrink;
        private static long timeFor_Calc_Xs;
        private static long timeFor_Calc_Ys;
        private static long timeFor_ChildList_DoMultiLine;
        private static eCursorLoc firstShiftTouchNode_Cursor;
        private static MyBase ___firstShiftTouchNode;
        public static bool doingShiftedKeys;
        public static eCursorLoc org_direction;
        public static MyColor grayMeOutColor;
        public static long drawDelta_phys_1;
        public static long drawDelta_phys_2;
        public static long drawDelta_phys_3;
        public static long drawDelta_rect_border;
        public static long drawDelta_rect_fill;
        public static long drawDelta_line;
        public static long drawDelta_glyph;
        public static long drawDelta_bitmap1;
        public static long drawDelta_bitmap2;
        public static long drawDelta_bitmap3;
        public static long drawDelta_border;
        public static long drawDelta_dprint;
        public static MyBase GraphicRelativeToo;
        public bool isHighlightScale;
        public List<MyDrawnShape> _myLineList;
        public MyCell myDrawingCell;
        private eCursorLoc __WhichCursor;
        /// <summary>
        /// Shape names kept as string constants; because they are const, their text is compiled
        /// into every place that uses them, so renaming a value changes stored or compared strings
        /// too.
        /// </summary>
        public const string DrawMode_Shape__Arc = "Arc";
        public const string DrawMode_Shape__ArcCircle = "ArcCircle";
        public const string DrawMode_Shape__Line = "Line";
        public const string DrawMode_Shape__Rect = "Rectangle";
        public const string DrawMode_Shape__Circle = "Circle";
        public const string DrawMode_Shape__UnitCircle = "UnitCircle";
        public const string DrawMode_Shape__Ellipse = "Ellipse";
        public const string DrawMode_Shape__Point = "Point";
        public const string DrawMode_Shape__Square = "Square";
        public const string DrawMode_Shape__FreeDraw = "FreeDraw";
        public const string DrawMode_Shape__Tri_R = "Tri_R";
        public const string DrawMode_Shape__Tri_R3060 = "Tri_R3060";
        public const string DrawMode_Shape__Tri_Eq = "Tri_Eq";
        public const string DrawMode_Shape__Tri_Adj = "Tri_Adj";
        public const string DrawMode_Shape__Angle_Adj = "Angle_Adj";
        public const string DrawMode_Shape__Rect_Adj = "Rect_Adj";
        public const string DrawMode_Shape__Poly_Hex = "Poly_Hex";
        public const string DrawMode_Shape__Poly_Pent = "Poly_Pent";
        public const string DrawMode_Shape__Poly_Oct = "Poly_Oct";
        public const string DrawMode_Shape__Image = "Image";
        public const string DrawMode_Shape__Protractor = "Protractor";
        public const string DrawMode_Shape__Grid_noLbl = "Grid_noLbl";
        public const string DrawMode_Shape__NumLine_noLbl = "NumLine_noLbl";
        public const string DrawMode_Shape__Grid = "Grid";
        public const string DrawMode_Shape__NumLine = "NumLine";
        public const string DrawMode_Shape__TextBox = "TextBox";

        /// <summary>
        /// Structural comparison against another element; each concrete subclass supplies it, and
        /// indent is a prefix passed through the calls.
        /// </summary>
        public abstract bool isEqualTo(string indent, MyBase n);

        /// <summary>
        /// Text form of the element built from its XML rather than from the stored math types, so
        /// it does not depend on setMathTypeStuff having run.
        /// </summary>
        public string ASCII_Math
        {
            get
            {
                try
                {
                    // The element's own XML is passed through ML.mrow before conversion, so a lone
                    // node and a full stack are both handed to the parser the same way.
                    string xml = ML.mrow(this.getXml(""));

                    // The empty first argument is the indent prefix EqParser takes.
                    string calc_str = EqParser.xml2Str("", xml);

                    // Every "NAN" substring is removed from the parser output, not just a
                    // whole-word match.
                    return calc_str.Replace("NAN", "");
                }
                catch (Exception ex) { APP.DoNothing(ex); }
                return "";
            }
        }

        /// <summary>
        /// Static variant that takes XML directly; indent is accepted but not used.
        /// </summary>
        public static string ASCII_Math_str(string indent, string xml)
        {
            try
            {
                // Every "@@Space" occurrence is rewritten to "@@Space_str" before parsing; any
                // exception makes the method return "".
                return EqParser.xml2Str("", xml.Replace("@@Space", "@@Space_str"));
            }
            catch (Exception ex) { APP.DoNothing(ex); }
            return "";
        }
       
        /// <summary>
        /// Classifies this element and updates nextIsSign for the next sibling. Tests run in a
        /// fixed order and the first match returns, so a node that is both a digit and in a
        /// delimiter list counts as a number. Trace for "3 - -2": the 3 is a number and clears the
        /// flag; the first minus is a plain operator and sets it; the second minus finds the flag
        /// set and becomes a sign, clearing it; the 2 is a number.
        /// </summary>
        public void setMathTypeStuff(string indent, ref bool nextIsSign, bool debug_this = false)
        {
            if (alreadySetMathType)
                return;
            alreadySetMathType = true;
            // The parameter is overwritten here, so none of the DPrint calls in this method run,
            // whatever the caller passes.
            debug_this = false;
            if (debug_this)
                MyDebug.DPrint(sprintf("{0}{1}      ======HERE====== {2}",
                    indent, namedPtr, nextIsSign));

            // Empty elements set the flag, so a plus or minus right after an empty slot is treated
            // as a sign.
            if (ML.isEmpty("", this))
            {
                this.myMathType = eMathType.eEmpty;
                nextIsSign = true;
                return;
            }

            if (this is MyNode)
            { // MyNode
                MyNode node = (MyNode)this;
                // After a number a plus or minus is binary, so the flag is cleared.
                if (node.isNumber_Digit)
                {
                    this.myMathType = eMathType.eNumber;
                    nextIsSign = false;
                    return;
                }
                // Delimiters and left braces both start a new operand, so a minus after "(" or ","
                // in "(-3)" becomes a sign.
                if (ML.isDelimiter("", node, ML.myDelimiters))
                {
                    this.myMathType = eMathType.eDelimiter;
                    nextIsSign = true;
                    return;
                }
                if (ML.isDelimiter("", node, ML.myLeftBraces))
                {
                    this.myMathType = eMathType.eLeftBrace;
                    nextIsSign = true;
                    return;
                }
                // A right brace closes an operand, so in "(a)-b" the minus stays a binary
                // operator.
                if (ML.isDelimiter("", node, ML.myRightBraces))
                {
                    this.myMathType = eMathType.eRightBrace;
                    nextIsSign = false;
                    return;
                }
                MyBase.eNodeOperator newOp;
                // isMB_aOperator reports the operator kind through newOp, and it is stored even
                // when the node later becomes a sign; isPositive and isNegative rely on that
                // stored kind.
                if (node.isMB_aOperator(out newOp))
                {
                    this.myOperator = newOp;
                    if (debug_this)
                        MyDebug.DPrint(sprintf("{0}{1}      nextIsSign {2}   is operator",
                            indent, namedPtr, nextIsSign));

                    this.myMathType = eMathType.eOperator;
                    // Only plus and minus can turn into signs; multiply, divide and other
                    // operators stay eOperator even when the flag is set.
                    if (nextIsSign)
                    {
                        if (this.myOperator == MyBase.eNodeOperator.ePlus ||
                            this.myOperator == MyBase.eNodeOperator.eMinus)
                        {
                            if (debug_this)
                                MyDebug.DPrint(sprintf("{0}{1}  nextIsSign {2}   setting to sign",
                                    indent, namedPtr, nextIsSign));

                            this.myMathType = eMathType.eSign;
                            nextIsSign = false;
                        }
                    }
                    // A binary operator, including a plus or minus not converted to a sign,
                    // expects an operand next, so it sets the flag; a sign has just consumed it.
                    if (this.myMathType != eMathType.eSign)
                        nextIsSign = true;
                    return;
                }
                // A function name is followed by its argument, so a following minus is binary by
                // this rule.
                if (node.isMB_aFunction())
                {
                    this.myMathType = eMathType.eFunction;
                    nextIsSign = false;
                    return;
                }
                // Greek letters are checked by entity before the general variable test, which only
                // looks at mo or mi nodes and their character.
                if (ML.isGreekVariable(node.myEntity))
                {
                    this.myMathType = eMathType.eVariable;
                    nextIsSign = false;
                    return;
                }
                if (node.isMB_Variable())
                {
                    this.myMathType = eMathType.eVariable;
                    nextIsSign = false;
                    return;
                }
                // Any other node that has an entity is typed as an operator, but unlike the branch
                // above it sets no operator kind and clears the flag, so a following minus stays
                // binary.
                if (node.myEntity != null)
                {
                    this.myMathType = eMathType.eOperator;
                    nextIsSign = false;
                    return;
                }
                // A node with no entity and no other match gets no math role and clears the flag.
                this.myMathType = eMathType.none;
                nextIsSign = false;
                return;
            }
            // MyStack
            if (this is MyStack)
            {
                // Stack branches leave nextIsSign as it was, so the flag passes through a stack to
                // the next sibling unchanged. A fenced mrow or an mfenced is typed as an internal
                // row, and the element-name switch below is not reached for it.
                if ((_myXmlElement == "mrow" && isFenced) || _myXmlElement == "mfenced")
                {
                    this.myMathType = eMathType.eInternal_Mrow;
                    return;
                }
            }
            if (this is MyStack)
            {
                // Layout elements are typed as functions with the operator kind naming the layout;
                // isFraction, isSup, M_isSub and similar predicates test these pairs. No case here
                // assigns eSqrt.
                switch (_myXmlElement)
                {
                    case "msup":
                        this.myMathType = eMathType.eFunction;
                        this.myOperator = eNodeOperator.eSup;
                        return;
                    case "msub":
                        this.myMathType = eMathType.eFunction;
                        this.myOperator = eNodeOperator.eSub;
                        return;
                    case "msubsup":
                        this.myMathType = eMathType.eFunction;
                        this.myOperator = eNodeOperator.eSubSup;
                        return;
                    case "mfrac":
                        this.myMathType = eMathType.eFunction;
                        this.myOperator = eNodeOperator.eFrac;
                        return;
                    case "mstacked":
                        this.myMathType = eMathType.eFunction;
                        this.myOperator = eNodeOperator.eStacked;
                        return;
                    case "mroot":
                        this.myMathType = eMathType.eFunction;
                        this.myOperator = eNodeOperator.eMRoot;
                        return;
                    case "mtable":
                        this.myMathType = eMathType.eFunction;
                        this.myOperator = eNodeOperator.eTable;
                        return;
                    case "mfunc":
                        this.myMathType = eMathType.eFunction;
                        this.myOperator = eNodeOperator.eFunc;
                        return;
                    default:
                        this.myMathType = eMathType.eInternal;
                        return;
                }
            }
            // Container of some sort
            this.myMathType = eMathType.eInternal;
            return;
        }

        /// <summary>
        /// True only for mo or mi nodes whose character ML.isVariable accepts; stacks and other
        /// elements always give false.
        /// </summary>
        public bool isMB_Variable()
        {
            bool result = false;
            if (this is MyNode)
            {
                MyNode node = this as MyNode;
                if (node._myXmlElement == "mo" ||
                   node._myXmlElement == "mi")
                {
                    if (ML.isVariable(node.myUChar))
                        result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Assigning through this setter does not set alreadySetMathType, so a later first call to
        /// setMathTypeStuff still replaces the value.
        /// </summary>
        public eMathType myMathType { get { return ___myMathType; } set
            {
              ___myMathType = value;
            }
        }
        public eNodeOperator myOperator { get { return ___myOperator; } set
            {
              ___myOperator = value; }
        }
        /// <summary>
        /// Decided by entity alone, independent of the stored math type.
        /// </summary>
        public bool isDecimalPt
        {
            get
            {
                if (this is MyNode)
                {
                    MyNode node = this as MyNode;
                    if (node.myEntity == Entity.period)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Mixes the stored type with direct entity and character checks, so a brace node reports
        /// true even before classification.
        /// </summary>
        public bool isDelimiter
        {
            get
            {
                return (myMathType == eMathType.eDelimiter || isLeftBrace || isRightBrace);
            }
        }

        /// <summary>
        /// Checks the minus entity directly, so it is true for a minus whether it was classified as
        /// sign or operator.
        /// </summary>
        public bool isDash
        {
            get
            {
                return (this is MyNode) && ((this as MyNode).myEntity == Entity.minus);
            }
        }

        public bool isEmptyBox
        {
            get
            {
                return (this is MyNode) && ((this as MyNode).myEntity == Entity.EmptyBox);
            }
        }
        public bool isEmptySpace
        {
            get
            {
                return (this is MyNode) && ((this as MyNode).myEntity == Entity.EmptySpace);
            }
        }
        public bool isSpace
        {
            get
            {
                return (this is MyNode) && ((this as MyNode).myEntity == Entity.Space);
            }
        }

        public bool isLPar
        {
            get
            {
                return (this is MyNode) && ((this as MyNode).myEntity == Entity.lpar);
            }
        }

        public bool isRPar
        {
            get
            {
                return (this is MyNode) && ((this as MyNode).myEntity == Entity.rpar);
            }
        }
        /// <summary>
        /// Matches either the entity or the raw character, and includes the less-than entity and
        /// "&lt;", so a less-than node reports true here whatever setMathTypeStuff assigned it.
        /// </summary>
        public bool isLeftBrace
        {
            get
            {
                if (this is MyNode)
                {
                    MyNode node = this as MyNode;
                    if (node.myEntity == Entity.lpar ||
                        node.myEntity == Entity.lbrack ||
                        node.myEntity == Entity.lbrace ||
                        node.myEntity == Entity.lt_ ||
                          node.myUChar == "(" ||
                          node.myUChar == "[" ||
                          node.myUChar == "{" ||
                          node.myUChar == "<"
                        )
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Mirror of isLeftBrace, including the greater-than entity and "&gt;".
        /// </summary>
        public bool isRightBrace
        {
            get
            {
                if (this is MyNode)
                {
                    MyNode node = this as MyNode;
                    if (node.myEntity == Entity.rpar ||
                        node.myEntity == Entity.rbrack ||
                        node.myEntity == Entity.rbrace ||
                        node.myEntity == Entity.gt_ ||
                          node.myUChar == ")" ||
                          node.myUChar == "]" ||
                          node.myUChar == "}" ||
                          node.myUChar == ">"
                        )
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Signs have type eSign, so a minus classified as a sign gives false here.
        /// </summary>
        public bool isOperator
        {
            get
            {
                return (myMathType == eMathType.eOperator);
            }
        }

        /// <summary>
        /// Operator-typed nodes that also carry an entity; stacks never qualify.
        /// </summary>
        public bool isOp_Entity
        {
            get
            {
                return (myMathType == eMathType.eOperator && (this is MyNode) && ((this as MyNode).myEntity != null));
            }
        }

        /// <summary>
        /// Operator plus or minus only; a unary minus typed as a sign gives false, use isSign for
        /// that case.
        /// </summary>
        public bool isPlusOrMinus
        {
            get
            {
                return (isPlus || isMinus);
            }
        }

        public bool isPlus
        {
            get
            {
                return (myMathType == eMathType.eOperator && myOperator == eNodeOperator.ePlus);
            }
        }

        public bool isMult
        {
            get
            {
                return (myMathType == eMathType.eOperator && myOperator == eNodeOperator.eMult);
            }
        }

        public bool isMinus
        {
            get
            {
                return (myMathType == eMathType.eOperator && myOperator == eNodeOperator.eMinus);
            }
        }
        public bool isOp_Plus
        {
            get
            {
                return (myMathType == eMathType.eOperator && myOperator == eNodeOperator.ePlus);
            }
        }
        public bool isOp_Minus
        {
            get
            {
                return (myMathType == eMathType.eOperator && myOperator == eNodeOperator.eMinus);
            }
        }
        public bool isOp_Multiply
        {
            get
            {
                return (myMathType == eMathType.eOperator && myOperator == eNodeOperator.eMult);
            }
        }
        public bool isOp_Divide
        {
            get
            {
                return (myMathType == eMathType.eOperator && myOperator == eNodeOperator.eDivide);
            }
        }

        /// <summary>
        /// A plus typed as a sign, for example the plus in "(+2)" after a left brace set the flag.
        /// </summary>
        public bool isPositive
        {
            get
            {
                return (myMathType == eMathType.eSign && myOperator == eNodeOperator.ePlus);
            }
        }
       

        public bool isNegative
        {
            get
            {
                return (myMathType == eMathType.eSign && myOperator == eNodeOperator.eMinus);
            }
        }

        public bool isSign
        {
            get
            {
                return (myMathType == eMathType.eSign);
            }
        }

        public bool M_isFunction
        {
            get
            {
                return (myMathType == eMathType.eFunction);
            }
        }

        public bool isFraction
        {
            get
            {
                return (myMathType == eMathType.eFunction && myOperator == eNodeOperator.eFrac);
            }
        }

        public bool isStacked
        {
            get
            {
                return (myMathType == eMathType.eFunction && myOperator == eNodeOperator.eStacked);
            }
        }

        /// <summary>
        /// True for any element typed eDelimiter, whatever its character.
        /// </summary>
        public bool isComma
        {
            get
            {
                return (myMathType == eMathType.eDelimiter);
            }
        }

        /// <summary>
        /// Needs myOperator set to eSqrt, which the stack switch in setMathTypeStuff never assigns.
        /// </summary>
        public bool isSqrt
        {
            get
            {
                return (myMathType == eMathType.eFunction && myOperator == eNodeOperator.eSqrt);
            }
        }

        public bool M_isSub
        {
            get
            {
                return (myMathType == eMathType.eFunction && myOperator == eNodeOperator.eSub);
            }
        }

        public bool isSup
        {
            get
            {
                return (myMathType == eMathType.eFunction && myOperator == eNodeOperator.eSup);
            }
        }

        public bool isSubSup
        {
            get
            {
                return (myMathType == eMathType.eFunction && myOperator == eNodeOperator.eSubSup);
            }
        }

        public bool isMRoot
        {
            get
            {
                return (myMathType == eMathType.eFunction && myOperator == eNodeOperator.eMRoot);
            }
        }

        public bool isTable
        {
            get
            {
                return (myMathType == eMathType.eFunction && myOperator == eNodeOperator.eTable);
            }
        }

       

        /// <summary>
        /// Fenced rows have their own type eInternal_Mrow, so they give false here; use
        /// isFencedMrow for them.
        /// </summary>
        public bool isInternal
        {
            get
            {
                return (myMathType == eMathType.eInternal);
            }
        }

        public bool isFencedMrow
        {
            get
            {
                return (myMathType == eMathType.eInternal_Mrow);
            }
        }

        public bool isVariable
        {
            get
            {
                return (myMathType == eMathType.eVariable);
            }
        }

        public bool isInvisibleTimes
        {
            get
            {
                return (this is MyNode) && (this as MyNode).myEntity == Entity.InvisibleTimes;
            }
        }

        /// <summary>
        /// Collects leaf nodes depth first in child order into nodes_list. A node is added as a
        /// whole and its children are not visited; other elements recurse into a snapshot of their
        /// children. The result is true when the list is non-empty after the walk, counting nodes
        /// that were in it before the call. top only controls a debug print that never runs because
        /// debug_this is false.
        /// </summary>
        public bool getListOfNodes(string indent, MyLinkedList<MyNode> nodes_list, bool top = true)
        {
            bool debug_this = false;
            if (top)
                if (debug_this)
                    MyDebug.DPrint_whereFrom(sprintf("{0}  <<<===  {1} ", namedPtr, (this == null ? "" : namedPtr)));
            if (this is MyNode)
            {
                if (debug_this)
                    MyDebug.DPrint(sprintf("{0}  <<<===  {1} ", namedPtr, (this == null ? "" : namedPtr)));
                nodes_list.Add(this as MyNode);
            }
            else if (Count>0)
            {
                foreach (MyBase n in ChildListToArray())
                    n.getListOfNodes(indent + "   ", nodes_list, false);
            }
            return nodes_list.Count > 0;
        }
        
        public bool isNumber
        {
            get
            {
                return (myMathType == eMathType.eNumber);
            }
        }

        /// <summary>
        /// Parses the node's character as an integer when isNumber_Digit holds; otherwise 0, which
        /// callers cannot tell apart from the digit "0". int.Parse throws if the character is not a
        /// valid integer.
        /// </summary>
        public int myNumber
        {
            get
            {
                int result = 0;
                if (isNumber_Digit)
                {
                    MyNode number = this as MyNode;
                    result = int.Parse(number.myUChar);
                }
                return result;
            }
        }

        /// <summary>
        /// Walks the siblings to the left of this element, nearest first, skipping variables and
        /// digits. The first sibling that is a minus operator makes it true; other operators do not
        /// stop the scan, so a minus anywhere to the left decides. With no parent, or as the first
        /// child, it returns false.
        /// </summary>
        public bool isNegativeTerm(string indent)
        {
            if (hasParent)
            {
                int sibling_idx = myIndex;
                MyBase parent = _myParent;
                MyBase[] sibling_arr = parent.ChildListToArray();
                for (int sibling_idx2 = (sibling_idx - 1); sibling_idx2 >= 0; sibling_idx2--)
                {
                    MyBase sibling = sibling_arr[sibling_idx2];
                    if (!sibling.isVariable && !sibling.isNumber_Digit)
                    {
                        if (sibling.isMinus ||
                            sibling.isOp_Minus)
                            return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Builds a debug-style token string. The checks run in order and the first match wins.
        /// useMinusSign only affects a top-level sign, because recursive calls use the default
        /// false.
        /// </summary>
        public string ToMathString(bool useMinusSign = false)
        {
            StringBuilder sb = new StringBuilder();
            // Every branch below assigns result, including the final else, so this initial text is
            // never returned.
            string result = " unknown ";
            // Plus and minus operators are caught here before the operator switch, so they always
            // print as [Plus] and [Sub].
            if (isOp_Plus)
                result = "[Plus]";
            else if (isOp_Minus)
                result = "[Sub]";
            else if (isPositive)
                result = (useMinusSign ? " " : "[pos]");
            else if (isNegative)
                result = (useMinusSign ? "-" : "[neg]");
            else if (isLeftBrace)
                result = "(";
            else if (isRightBrace)
                result = ")";
            else if (isNumber_Digit)
                result = (this as MyNode).myUChar;
            else if (isVariable)
                result = (this as MyNode).myUChar;
            else if (isInternal)
            {
                result = "";
                if (Count > 0)
                    foreach (MyBase n in ChildListToArray())
                        result += n.ToMathString();
            }
            else if (isOperator)
            {
                switch (myOperator)
                {
                    case eNodeOperator.eDivide:
                        result = @"\";
                        break;
                    case eNodeOperator.eMinus:
                        result = "-";
                        break;
                    case eNodeOperator.eMult:
                        result = @"*";
                        break;
                    case eNodeOperator.ePlus:
                        result = @" [plus] ";
                        break;
                    case eNodeOperator.eSum:
                        result = "sum";
                        break;
                    case eNodeOperator.eTrig:
                        result = "trg";
                        break;
                    case eNodeOperator.eTrigInverse:
                        result = "trgn";
                        break;
                    case eNodeOperator.eSeparator:
                        result = ",";
                        break;
                    case eNodeOperator.none:
                        result = "-none-";
                        break;
                    default:
                        result = myOperator.ToString();
                        break;
                }
            }
            else if (M_isFunction)
            {
                // For a fraction the children of the first child are listed, not this element's
                // own; subscripts and superscripts list their own children.
                switch (myOperator)
                {
                    case eNodeOperator.eFrac:
                        result = "frac(";
                        MyBase[] children = ChildFirst().ChildListToArray();
                        if (Count > 0)
                        {
                            MyForEach<MyBase> fe_frac = new MyForEach<MyBase>(children, false, -1);
                            while (fe_frac.inRange)
                            {
                                // A comma goes before every item after the first, so two children
                                // a and b give "sub(a,b)".
                                if (fe_frac.idx > 0) result += ",";
                                result += fe_frac.current.ToMathString();
                                fe_frac.next();
                            }
                        }
                        result += ")";
                        break;
                    case eNodeOperator.eSub:
                        result = "sub(";
                        if (Count > 0)
                        {
                            MyForEach<MyBase> fe_sub = new MyForEach<MyBase>(ChildListToArray(), false, -1);
                            while (fe_sub.inRange)
                            {
                                if (fe_sub.idx > 0) result += ",";
                                result += fe_sub.current.ToMathString();
                                fe_sub.next();
                            }
                        }
                        result += ")";
                        break;
                    case eNodeOperator.eSup:
                        result = "sup(";
                        if (Count > 0)
                        {
                            MyForEach<MyBase> fe_sup = new MyForEach<MyBase>(ChildListToArray(), false, -1);
                            while (fe_sup.inRange)
                            {
                                if (fe_sup.idx > 0) result += ",";
                                result += fe_sup.current.ToMathString();
                                fe_sup.next();
                            }
                        }
                        result += ")";
                        break;
                    // These kinds print only a fixed label and do not recurse into their children.
                    case eNodeOperator.eSubSup:
                        result = "subsup";
                        break;
                    case eNodeOperator.eSqrt:
                        result = "sqrt";
                        break;
                    case eNodeOperator.eTable:
                        result = "table";
                        break;
                    case eNodeOperator.eTrig:
                        result = "trg";
                        break;
                    case eNodeOperator.eMRoot:
                        result = "root";
                        break;
                    case eNodeOperator.eLog:
                        result = "log";
                        break;
                    case eNodeOperator.eIntegral:
                        result = "internal";
                        break;
                    case eNodeOperator.none:
                        result = "-none-";
                        break;
                    default:
                        result = myOperator.ToString();
                        break;
                }
            }
            else
            {
                result = "";
                if (Count > 0)
                    foreach (MyBase n in ChildListToArray())
                        result += n.ToMathString();
            }
            sb.AppendFormat("{0}", result);
            return sb.ToString();
        }

        public static void ParseMath_removeInvisibles(string indent,
            MyLinkedList <FencedToks> list, bool debug_this = true)
        {
        }
        public static void ParseMath_removeParens(string indent,
           MyLinkedList<FencedToks> list, bool debug_this = true)
        {
        }
    }
}
