/*
 * Holds one container node of a tree of MathML-style elements, keyed by `_myXmlElement` ("mrow",
 * "mfrac", "msup" and so on), along with per-stack flags, font, image and zoom state. Most methods
 * walk the subtree depth-first. They take a snapshot with `ChildListToArray` first, which lets the
 * tree-rewriting helpers detach and re-insert children mid-walk. Leaves (`MyNode`) receive the
 * change or report their value, and nested `MyStack` children are handled by recursion. Selection
 * helpers push a selection upward (`checkIfWholeFunc_Selected`) or collect runs of selected items
 * downward (`getSelections`). Static helpers strip wrappers and parentheses, reduce fractions, and
 * build fraction XML through `ML`.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using DebugStuff;
using static DebugStuff.MyDebug;
using static DebugStuff.Global;

using MathNet;

namespace FenvaTra
{
    /// <summary>
    /// A container node whose children are either `MyNode` leaves or further `MyStack` instances.
    /// The constructor tags it as a stack in `myType` and gives it the default element "mrow",
    /// which `SS_NamedPtr` and `isMrow` later inspect.
    /// </summary>
    [Serializable]
    public class MyStack : MyBase
    {
        public bool isMultiLine;
        /// <summary>
        /// Counter shared by every `MyStack`; it starts at 0 and each constructor takes the current
        /// value and then advances it, so instances are numbered 0, 1, 2 in creation order.
        /// </summary>
        static int instanceCnt = 0;
        /// <summary>
        /// Zoom factor stored on the stack itself; `SetKids_myZoomScaler` writes the leaves' own
        /// `_myZoomScaler` and leaves this field unchanged.
        /// </summary>
        public float _myZoomScaler = 1.0F;

        /// <summary>
        /// Read by `chkSG_ChildrenSelected`: true means one selected or copied leaf anywhere below
        /// is enough, false means every leaf below must be selected or copied.
        /// </summary>
        public bool checkAnySelected;       // set to true to specifically look for ANY selection of a stack before enabling SG

        /// <summary>
        /// Plain string set by `setImage_str`; it is not linked to the object held in `__theImage`.
        /// </summary>
        public string theImage_str = "";
        /// <summary>
        /// Written only by `setImage` and exposed read-only through `theImage`; null means no
        /// image.
        /// </summary>
        protected object __theImage = null;
        public string[] myToolTips;

        // ======================================================================================
        /// <summary>
        /// defines a callback used for tooltip for buttons in a button stack
        /// </summary>
        public Func<string, MyDiagButton, MyColor, bool, MyButtonTip.ToolTip_Contents> onToolTip_state_func = null;
        // ======================================================================================

        float __scaledBy = 1;

        public bool isNumerStk;
        public bool isDenomStk;

        /// <summary>
        /// Set to true by `SetChildSingleNodeSize` once the stack reduces to a single leaf; nothing
        /// in this class sets it back to false.
        /// </summary>
        public bool isSingleNodeSize = false;
        public bool isChatMsg;
        public bool isFactorCell;

        /// <summary>
        /// One-way flag: `setnoDelete` turns it on and no member here turns it off; read through
        /// `noDelete`.
        /// </summary>
        bool __noDelete = false;

        /// <summary>
        /// This flag and the next two follow the same pattern: each has a setter that only sets it
        /// to true and a getter, with no clearing method in this class.
        /// </summary>
        bool __isLeave_1 = false;
        bool __IsLeaveEditableSpace = false;
        bool __IsLeaveEmptyBox = false;

        public CornerMask maskingLayers;

        /// <summary>
        /// Backing store for `_myStkFontDef`; only the property below writes it.
        /// </summary>
        FontDef ____myStkFontDef;
        /// <summary>
        /// Stack-level font definition; the setter stores the given reference as is, unlike
        /// `SetChildren_FontDef`, which hands each leaf its own `new FontDef` copy.
        /// </summary>
        public FontDef _myStkFontDef
        {
            get
            {
                return ____myStkFontDef;
            }
            set
            {
                // When font-definition debugging is on, each assignment is printed together with
                // its call site and the new value, or an empty value for null.
                if (APP.Debug_FontDefs)
                {
                    MyDebug.DPrint_whereFrom(sprintf("{0} setting: {1}", Dynamics.NamedPtr(this), value?.ToString()));
                }
                ____myStkFontDef = value;
            }
        }

        public MyColor _myStkFontColor;
        public bool no_CalcLayout_needed = false;
        public MyColor myCircleColor;

        /// <summary>
        /// Font type remembered by `SetChildren_Font`; `None` means not yet chosen, and that method
        /// turns it into `Default` on first use.
        /// </summary>
        eFontType _myStacks_Font = eFontType.None;

        public MyLinkedList<MyBase> SGs_List;

        // ---------------------------------------
        //     Constructors, etc.
        // ---------------------------------------
        public MyStack(string indent, string name, MyRectangle rect, bool read_only,
            eStkDir dir = eStkDir.Horz_LeftRight, eHorzAlign horz = eHorzAlign.Center, eVertAlign vert = eVertAlign.Center)
            : base(indent += "Stk: ", name, rect != null ? rect : new MyRectangle(1, 1), read_only, dir, horz, vert)
        {
            // The base call has already appended "Stk: " to the indent and substituted a 1-by-1
            // rectangle when `rect` was null, so a stack always starts with a rectangle.
            LB_myInstanceNumber = instanceCnt++;

            // Marks the type bits so code that tests `myType` can recognise this object as a
            // stack.
            myType.SetBit(bClassType.myStack);
            // Default element; `CreateNodesFromStr_wrap` overrides it with "mrow_wrapper" so that
            // `Remove_mrow_wrappers` can later flatten such stacks.
            _myXmlElement = "mrow";
        }

        /// <summary>
        /// Stores the string only; the indent argument plays no part.
        /// </summary>
        public void setImage_str(string indent, string str)
        {
            theImage_str = str;
        }

        public object theImage
        {
            get
            {
                return __theImage;
            }
        }

        /// <summary>
        /// Logs whether an image or null is being set and then stores it either way, so passing
        /// null clears the current image.
        /// </summary>
        public void setImage(string indent, object img)
        {
            if (img == null)
            {
                MyDebug.DPrint_whereFrom(sprintf("{0} setting image NULL: for {1}", indent, namedPtr));
            }
            else
            {
                MyDebug.DPrint_whereFrom(sprintf("{0} setting valid image for {1}", indent, namedPtr));
            }

            __theImage = img;
        }

        /// <summary>
        /// Simple wrapper over `__scaledBy`, which starts at 1.
        /// </summary>
        public float scaledBy
        {
            get
            {
                return __scaledBy;
            }
            set
            {
                __scaledBy = value;
            }
        }

        public void setnoDelete()
        {
            __noDelete = true;
        }

        public bool noDelete
        {
            get
            {
                return __noDelete;
            }
        }

        public void setIsLeave_1()
        {
            __isLeave_1 = true;
        }

        public bool isLeave_1
        {
            get
            {
                return __isLeave_1;
            }
        }

        public void setIsLeaveEditableSpace()
        {
            __IsLeaveEditableSpace = true;
        }

        public bool isLeaveEditableSpace
        {
            get
            {
                return __IsLeaveEditableSpace;
            }
        }

        public void setIsLeaveEmptyBox()
        {
            __IsLeaveEmptyBox = true;
        }

        public bool isLeaveEmptyBox
        {
            get
            {
                return __IsLeaveEmptyBox;
            }
        }

        /// <summary>
        /// Bounds-checked child access: any index outside 0..Count-1 gives null instead of calling
        /// `ChildAt`; e.g. with Count 3, index 3 or -1 returns null.
        /// </summary>
        public MyBase AtIndex(int i)
        {
            if (i < Count && i >= 0)
            {
                return ChildAt(i);
            }

            return null;
        }

        /// <summary>
        /// Marks both the equation row and the row comment that contain `stk` as changed;
        /// null-conditional calls make a null stack, or a missing row or row comment, a silent
        /// no-op for that part.
        /// </summary>
        public static void setRow_IsChanged(string indent, MyBase stk)
        {
            stk?.Get_myEqRow(false)?.set_isRowChanged(indent);
            stk?.Get_myEqRowCmt(false)?.set_isRowChanged(indent);
        }

        // ---------------------------------------
        //     ToString, etc.
        // ---------------------------------------
        public string ToMathString(bool useMinusSign = false)
        {
            // Concatenates the math strings of all children in order; an empty stack gives "".
            var sb = new StringBuilder();
            if (Count > 0)
            {
                MyForEach<MyBase> kids = new MyForEach<MyBase>(ChildListToArray());
                while (kids.inRange)
                {
                    MyBase kid = kids.current;
                    // The explicit cast routes nested stacks to this class's `ToMathString` rather
                    // than to the one reached through a `MyBase` reference.
                    if (kid is MyStack)
                    {
                        sb.AppendFormat("{0}", (kid as MyStack).ToMathString());
                    }
                    else
                    {
                        sb.AppendFormat("{0}", kid.ToMathString());
                    }

                    kids.next();
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Reports true only when exactly one sign is found among this stack's children, counting a
        /// nested stack that itself reports exactly one sign. `isNeg` gives that sign's negativity.
        /// For children "-", "x" the result is true and `isNeg` is true. For "+", "-" the first
        /// sign sets `ret`, the second finds `ret` already true, resets it to false and stops the
        /// walk.
        /// </summary>
        public bool getSign(out bool isNeg)
        {
            bool ret = false;

            isNeg = false;
            if (Count > 0)
            {
                MyForEach<MyBase> kids = new MyForEach<MyBase>(ChildListToArray());
                while (kids.inRange)
                {
                    MyBase kid = kids.current;

                    if (kid is MyStack)
                    {
                        // A nested stack counts as one sign only when it reports exactly one
                        // itself; a nested stack holding two signs returns false and is passed
                        // over here.
                        if ((kid as MyStack).getSign(out bool neg) == true)
                        {
                            if (ret == true)
                            {
                                // A second sign ends the search with false; `isNeg` keeps whatever
                                // the first sign set.
                                ret = false;
                                break;
                            }

                            isNeg = neg;
                            ret = true;
                        }
                    }
                    else if (kid.isSign)
                    {
                        if (ret == true)
                        {
                            ret = false;
                            break;
                        }

                        // `isNeg` is only ever raised here, never lowered, so it starts false and
                        // becomes true on a negative sign.
                        if (kid.isNegative)
                        {
                            isNeg = true;
                        }
                        ret = true;
                    }

                    kids.next();
                }
            }


            return ret;
        }

        /// <summary>
        /// Same exactly-one rule as `getSign`, applied to digit leaves. For children "x", "3" it
        /// returns true with digit 3. For "1", "2" the second digit makes it return false, leaving
        /// `digit` at 1.
        /// </summary>
        public bool getNumber_Digit(out int digit)
        {
            bool ret = false;
            digit = 0;

            if (Count > 0)
            {
                MyForEach<MyBase> kids = new MyForEach<MyBase>(ChildListToArray());
                while (kids.inRange)
                {
                    MyBase kid = kids.current;

                    if (kid is MyStack)
                    {
                        int dig = 0;
                        if ((kid as MyStack).getNumber_Digit(out dig) == true)
                        {
                            if (ret == true)
                            {
                                ret = false;
                                break;
                            }

                            digit = dig;
                            ret = true;
                        }
                    }
                    else if (kid.isNumber_Digit)
                    {
                        if (ret == true)
                        {
                            ret = false;
                            break;
                        }

                        digit = kid.getNumber();
                        ret = true;
                    }

                    kids.next();
                }
            }


            return ret;
        }

        /// <summary>
        /// Builds an integer from the digit leaves in order, shifting the running value one decimal
        /// place per digit. For "4", "2" it computes 0*10+4=4, then 4*10+2=42. It returns `digit !=
        /// 0`, so an all-zero number such as "0" yields false even though it was read.
        /// </summary>
        public bool getNumber_Int(out int digit)
        {
            digit = 0;

            if (this != null)
            {
                MyStack stk = this;
                if (stk.HasChildren())
                {
                    MyForEach<MyBase> kids = new MyForEach<MyBase>(stk.ChildListToArray());
                    while (kids.inRange)
                    {
                        MyBase kid = kids.current;
                        // A nested stack's value is merged by multiplying the running total by
                        // `MyToken.getMagnitude` of that value and then adding the value.
                        if (kid is MyStack)
                        {
                            int dig = 0;
                            if ((kid as MyStack).getNumber_Int(out dig) == true)
                            {
                                int magn = MyToken.getMagnitude(dig);
                                digit *= (magn);
                                digit += (dig);
                            }
                        }
                        else if (kid is MyNode)
                        {
                            // The first leaf that is not a digit stops the whole walk; digits
                            // after it are ignored, so "12x3" gives 12. Children that are neither
                            // stacks nor leaves are skipped without stopping.
                            if ((kid as MyNode).isNumber_Digit == false)
                            {
                                break;
                            }

                            digit *= 10;
                            digit += (kid as MyNode).getNumber();
                        }

                        kids.next();
                    }
                }
            }


            return digit != 0;
        }

        /// <summary>
        /// Collects every leaf flagged `isVariable` in depth-first order, including those inside
        /// nested stacks. `vars` stays null and the result false when none is found; the list is
        /// created lazily on the first match.
        /// </summary>
        public bool getVars(out MyLinkedList<MyBase> vars)
        {
            bool ret = false;
            vars = null;

            if (Count > 0)
            {
                MyForEach<MyBase> kids = new MyForEach<MyBase>(ChildListToArray());
                while (kids.inRange)
                {
                    MyBase kid = kids.current;

                    if (kid is MyStack)
                    {
                        MyLinkedList<MyBase> var_stk;
                        if ((kid as MyStack).getVars(out var_stk) == true)
                        {
                            // Each variable found by the nested call is copied into this level's
                            // list, so the caller gets one flat list rather than a list per level.
                            foreach (var item in var_stk)
                            {
                                if (vars == null)
                                {
                                    vars = new MyLinkedList<MyBase>("");
                                }

                                vars.Add(item);
                                ret = true;
                            }
                        }
                    }
                    else if (kid.isVariable)
                    {
                        if (vars == null)
                        {
                            vars = new MyLinkedList<MyBase>("");
                        }

                        vars.Add(kid);
                        ret = true;
                    }

                    kids.next();
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns the same short debug label as `SS_NamedPtr`.
        /// </summary>
        public string ToString()
        {
            return SS_NamedPtr;
        }

        /// <summary>
        /// Builds a short label from `_myXmlElement` followed by the name part. For "mfrac" with
        /// `LB_NamedPtr` "a" the label is "frac_a". When `LB_NamedPtr` is empty the literal
        /// "fix_my_name" is appended with no underscore, giving "fracfix_my_name".
        /// </summary>
        public string SS_NamedPtr
        {
            get
            {
                var sb = new StringBuilder();

                switch (_myXmlElement)
                {
                    case "my_project":
                        {
                            sb.Append("Proj");
                            break;
                        }
                    case "my_page":
                        {
                            sb.Append("Page");
                            // Log-dialog pages get the fixed text "get title" right after "Page",
                            // before the name part.
                            if (myType.isMyLogDialog)
                            {
                                sb.Append("get title");
                            }
                            break;
                        }
                    case "my_eqrow":
                        {
                            sb.Append("EqRow");
                            break;
                        }
                    case "my_row_note":
                        {
                            sb.Append("RowNote");
                            break;
                        }
                    case "my_row_button":
                        {
                            sb.Append("RowBut");
                            break;
                        }
                    case "my_eqrow_cmt":
                        {
                            sb.Append("EqRowCmt");
                            break;
                        }
                    case "my_eqrow_drw":
                        {
                            sb.Append("EqRowDrw");
                            break;
                        }
                    case "my_eq_cmt":
                        {
                            sb.Append("Comment");
                            break;
                        }
                    case "my_textfield":
                        {
                            sb.Append("TxtFld");
                            break;
                        }
                    case "my_section":
                        {
                            sb.Append("Sec");
                            break;
                        }
                    case "my_section_cmp":
                        {
                            sb.Append("SecCmp");
                            break;
                        }
                    case "my_cell":
                        {
                            sb.Append("Cell");
                            break;
                        }
                    case "matrix_cell":
                        {
                            sb.Append("mtxCell");
                            break;
                        }
                    case "my_flt_cmt":
                        {
                            sb.Append("Flt_Cell");
                            break;
                        }
                    case "my_textbox":
                        {
                            // Text boxes use the value of `DrawMode_Shape__TextBox` as their label
                            // instead of a literal here.
                            sb.Append(DrawMode_Shape__TextBox);
                            break;
                        }
                    case "my_drawing":
                        {
                            sb.Append("Drawing");
                            break;
                        }
                    case "my_shape":
                        {
                            sb.Append("Shape");
                            break;
                        }
                    case "my_eqlabel":
                        {
                            sb.Append("Label");
                            break;
                        }
                    case "my_wordwrap":
                        {
                            sb.Append("WW");
                            break;
                        }
                    case "mfrac":
                        {
                            sb.Append("frac");
                            break;
                        }
                    case "mstacked":
                        {
                            sb.Append("stacked");
                            break;
                        }
                    case "mfunc":
                        {
                            sb.Append("func");
                            break;
                        }
                    case "mover":
                        {
                            sb.Append("over");
                            break;
                        }
                    case "munder":
                        {
                            sb.Append("under");
                            break;
                        }
                    case "munderover":
                        {
                            sb.Append("overunder");
                            break;
                        }
                    case "msup":
                        {
                            sb.Append("super");
                            break;
                        }
                    case "msup_nc":
                        {
                            sb.Append("super_nc");
                            break;
                        }
                    case "msub":
                        {
                            sb.Append("sub");
                            break;
                        }
                    case "msubsup":
                        {
                            sb.Append("subsup");
                            break;
                        }
                    case "mrow":
                        {
                            // A plain "mrow" gets a prefix only when `_namedPtr` is empty; a named
                            // mrow contributes no prefix, so only the "_name" part remains.
                            if (_namedPtr.Equals(""))
                            {
                                // Only `Horz_LeftRight` gives "Stk"; every other orientation,
                                // including both vertical ones, gives "vStk".
                                if (myOrientation == eStkDir.Horz_LeftRight)
                                {
                                    sb.Append("Stk");
                                }
                                else
                                {
                                    sb.Append("vStk");
                                }
                            }
                            break;
                        }

                    default:
                        // Element names not listed above are used as the label unchanged.
                        sb.Append(_myXmlElement);
                        break;
                }

                // Adds "_" plus the name, or "fix_my_name" when the name is empty.
                sb.Append(LB_NamedPtr.Equals("") ? "fix_my_name" : "_" + LB_NamedPtr);

                return sb.ToString();
            }
        }

        /// <summary>
        /// Each listed orientation maps to a six-character code; any other value keeps the
        /// six-space default, so the width is the same in every case.
        /// </summary>
        String OrientationString()
        {
            String str = "      ";
            switch (myOrientation)
            {
                case eStkDir.Horz_LeftRight:
                    {
                        str = "Horz  ";
                        break;
                    }
                case eStkDir.Vert_BotUp:
                    {
                        str = "VertBU";
                        break;
                    }
                case eStkDir.Vert_TopDown:
                    {
                        str = "VertTD";
                        break;
                    }

            }

            return str;
        }

        /// <summary>
        /// Appends three spaces and the orientation code to the base class's extra dump text.
        /// </summary>
        public string DumpExtraStuff()
        {
            var sb = new StringBuilder();
            sb.AppendFormat("{0}", base.DumpExtraStuff());

            sb.AppendFormat("   {0}", OrientationString());

            return sb.ToString();
        }

        /// <summary>
        /// Returns the left offset that centres this stack within its parent's width, using integer
        /// division and clamped at 0. With a parent 300 wide and this stack 100 wide it gives 100;
        /// when the stack is wider than the parent, or has no parent, it gives 0.
        /// </summary>
        public Int32 calc_X_location()
        {
            var ret = 0;
            // centred on the view it is on, as the op menu is put on the user space (Dialog_On's Center)
            if (_myParent != null) ret = Math.Max(0, (_myParent.myW - myW) / 2);
            return ret;
        }

        /// <summary>
        /// Sets the highlight flag on every descendant, leaves and stacks alike, but not on this
        /// stack itself.
        /// </summary>
        public void HilightMe(string indent)
        {
            if (HasChildren())
            {
                MyForEach<MyBase> kids = new MyForEach<MyBase>(ChildListToArray());
                while (kids.inRange)
                {
                    MyBase child = kids.current;
                    child.setIsHighlight();

                    // Any child that has children is treated as a `MyStack` and highlighted
                    // recursively.
                    if (child.HasChildren())
                    {
                        (child as MyStack).HilightMe(indent + "    ");
                    }

                    kids.next();
                }
            }
        }


        /// <summary>
        /// Applies a colour action to every descendant, but not to this stack. `which` 0 clears the
        /// font colours, the copied flag and the selected attribute; 1 to 4 each set one
        /// font-colour flag; any other value changes nothing but still recurses.
        /// </summary>
        public void ColorMyFont(string indent, int which)
        {
            if (HasChildren())
            {
                MyForEach<MyBase> kids = new MyForEach<MyBase>(ChildListToArray());
                while (kids.inRange)
                {
                    MyBase child = kids.current;
                    switch (which)
                    {
                        case 0:
                            {
                                // Case 0 works as a reset: colours, copied state and selection are
                                // all cleared together.
                                child.clrFontColors();
                                child.clrIsCopied();
                                child._myAttr.clrSelected();
                                break;
                            }
                        case 1:
                            {
                                child.setisFontColor1();
                                break;
                            }
                        case 2:
                            {
                                child.setisFontColor2();
                                break;
                            }
                        case 3:
                            {
                                child.setisFontColor3();
                                break;
                            }
                        case 4:
                            {
                                child.setisFontColor4();
                                break;
                            }
                    }

                    if (child.HasChildren())
                    {
                        (child as MyStack).ColorMyFont(indent + "    ", which);
                    }

                    kids.next();
                }
            }
        }

        /// <summary>
        /// Undoes `HilightMe`: clears the highlight flag on every descendant, again leaving this
        /// stack's own flag alone.
        /// </summary>
        public void ClearHilight(string indent)
        {
            if (HasChildren())
            {
                MyForEach<MyBase> kids = new MyForEach<MyBase>(ChildListToArray());
                while (kids.inRange)
                {
                    MyBase child = kids.current;

                    child.clrIsHighlight();
                    if (child.HasChildren())
                    {
                        (child as MyStack).ClearHilight(indent + "    ");
                    }
                    kids.next();
                }
            }
        }

        /// <summary>
        /// Turns a string into one "mi" leaf per character, centred horizontally and added in
        /// order. With no target stack, a new one is created and marked "mrow_wrapper" so that
        /// `Remove_mrow_wrappers` can later merge it into its parent. For "ab" the result holds
        /// leaves "a" and "b"; an empty string adds nothing.
        /// </summary>
        public static MyStack CreateNodesFromStr_wrap(string indent, MyStack use_this_stk, bool read_only, string str, string named_ptr, MyRectangle stk_rect, MyTouches action = null)
        {
            if (use_this_stk == null)
            {
                use_this_stk = new MyStack(indent, null, stk_rect, read_only);
                use_this_stk._myXmlElement = "mrow_wrapper";
            }

            foreach (char ch in str)
            {
                // Each leaf gets its own fresh default rectangle; `stk_rect` is used only when a
                // new wrapper stack is created.
                var rect = new MyRectangle();
                var node = new MyNode(indent, ch.ToString(), rect, read_only, action);
                node._myXmlElement = "mi";

                node.myHorzAlign = eHorzAlign.Center;

                use_this_stk.myAddChild(indent, node);
            }

            return use_this_stk;
        }

        /// <summary>
        /// Equality first requires the exact same runtime type, so a subclass instance never equals
        /// a plain `MyStack`; only then are the children compared by `isEqualTo_recurse`.
        /// </summary>
        public override bool isEqualTo(string indent, MyBase n)
        {
            if (GetType() != n.GetType())
            {
                return false;
            }

            return isEqualTo_recurse(indent + "    ", n);
        }

        /// <summary>
        /// Looks only at direct children flagged as nodes through `myType` and compares them with
        /// `Equals`; leaves inside nested stacks are not found.
        /// </summary>
        public Boolean Contains(MyNode n)
        {
            bool ret = false;

            MyBase[] baseList = ChildListToArray();

            if (APP.isValid(baseList))
            {
                foreach (MyBase _mb_ in baseList)
                {
                    if (_mb_.myType.isMyNode)
                    {
                        if (_mb_.Equals(n))
                        {
                            ret = true;
                        }
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Pushes a font size down to every leaf in the subtree. A `MyKey` first records the size
        /// exactly as passed, even 0, in `myChildrenFontSize`.
        /// </summary>
        public void SetChildren_FontSize(string indent, Int32 size)
        {
            if (this is MyKey)
            {
                if (APP.Debug_ShowFontSize)
                {
                    MyDebug.DPrint_whereFrom(sprintf("{0}{1}       myChildrenFontSize: {2}", indent, namedPtr, size), kDeepStack);
                }

                (this as MyKey).myChildrenFontSize = size;
            }

            if (!HasChildren())
            {
                return;
            }
            // A size of 0 means "use the default": it is replaced by
            // `SysConst.kDef_Node_FontSize`, and nested stacks receive the substituted value. A
            // `MyKey` given 0 therefore stores 0 for itself while its leaves get the default size.
            size = (size == 0) ? SysConst.kDef_Node_FontSize : size;

            if (APP.Debug_ShowFontSize)
            {
                DPrint(sprintf("{0}{1}       myChildrenFontSize: {2}", indent, namedPtr, size));
            }

            MyBase[] baseList = ChildListToArray();

            if (APP.isValid(baseList))
            {
                foreach (MyBase _mb_ in baseList)
                {
                    if (_mb_ is MyNode)
                    {
                        if (APP.Debug_ShowFontSize)
                        {
                            DPrint(sprintf("{0}{1}   fontSize: {2}", indent, namedPtr, size));
                        }

                        (_mb_ as MyNode).setMyNodeFontSize(indent, size);
                    }
                    else if (_mb_ is MyStack)
                    {
                        (_mb_ as MyStack).SetChildren_FontSize(indent + "    ", size);
                    }
                }
            }
        }

        /// <summary>
        /// Follows a chain of one-child stacks down to its single leaf. An empty stack gives true
        /// with `myBase` null; two or more children give false. Stk[Stk[x]] gives true with
        /// `myBase` = x; Stk[Stk[a,b]] gives false with `myBase` null.
        /// </summary>
        public bool isSingleChildStack(string indent, out MyBase myBase)
        {
            myBase = null;
            bool ret = false;

            if (!HasChildren())
            {
                return true;
            }

            MyBase[] baseList = ChildListToArray();
            if (APP.isValid(baseList) && (baseList.Length != 1))
            {
                return false;
            }

            if (baseList[0] is MyStack)
            {
                MyBase temp;
                // A nested stack passes its own answer up, so an empty inner stack also yields
                // true with a null `myBase`.
                ret = (baseList[0] as MyStack).isSingleChildStack(indent + "    ", out temp);
                myBase = temp;
            }
            else
            {
                myBase = baseList[0];
                ret = true;
            }

            return ret;
        }
        /// <summary>
        /// Only when the stack reduces to a single leaf: fixes its size, sets the rounding radius
        /// on its first child, places it, and sizes that leaf as an icon button. With no size
        /// given, the current `_fixed_Size` is copied and reapplied.
        /// </summary>
        public void SetChildSingleNodeSize(string indent, MySize size = null, MyPoint newLoc = null, bool skipNode = false, Int32 radius = 0)
        {
            MyBase base_node;

            if (isSingleChildStack(indent, out base_node) == true)
            {
                {
                    if (size == null)
                    {
                        size = new MySize(_fixed_Size);
                    }

                    isSingleNodeSize = true;

                    Set_fixed_Size(indent, size);

                    if (ChildFirst() != null)
                    {
                        ChildFirst().myRect.Radius = radius;
                    }

                    if (newLoc == null)
                    {
                        // Without a new location, the location is reset with null only when this
                        // stack is not a `MyView_Stk`; a view stack keeps its current location.
                        if (!((this as MyView_Stk) is MyView_Stk))
                            setMyLoc(indent, null);
                    }
                    else
                    {
                        // The given point is copied, so the caller's `MyPoint` is not shared with
                        // this stack.
                        setMyLoc(indent, new MyPoint(newLoc));
                    }
                    if (!HasChildren())
                        return;

                    MyBase[] baseList = ChildListToArray();
                    // The nested call passes only the size, so deeper levels use the defaults: no
                    // new location, radius 0 and `skipNode` false.
                    if (baseList[0] is MyStack)
                    {
                        (baseList[0] as MyStack).SetChildSingleNodeSize(indent, size);
                    }
                    else if (!skipNode && (baseList[0] is MyNode))
                    {
                        (baseList[0] as MyNode).Set_fixed_Size(indent, size);
                        (baseList[0] as MyNode).setMyLoc(indent, null);
                        (baseList[0] as MyNode).isIconButton = true;
                    }
                }
            }
        }
        /// <summary>
        /// Sets the attribute scaler on every leaf below; a scaler of exactly 0 is replaced by 1.0.
        /// This stack's own attributes are not changed.
        /// </summary>
        public void SetChildren_AttrScaler(string indent, float scaler)
        {
            scaler = (scaler == 0) ? 1.0F : scaler;

            if (!HasChildren())
            {
                return;
            }

            MyBase[] baseList = ChildListToArray();

            if (APP.isValid(baseList))
            {
                foreach (MyBase _mb_ in baseList)
                {
                    if (_mb_ is MyNode)
                    {
                        (_mb_ as MyNode)._myAttr.setScaler(indent + " " + Dynamics.NamedPtr(_mb_), scaler, _mb_);
                    }
                    else if (_mb_ is MyStack)
                    {
                        (_mb_ as MyStack).SetChildren_AttrScaler(indent + "    ", scaler);
                    }
                }
            }
        }
        /// <summary>
        /// Writes the font type into each leaf's existing `_myFontDef` in place; unlike
        /// `SetChildren_Font`, it does not update this stack's remembered `_myStacks_Font`.
        /// </summary>
        public void SetChildren_FontType(string indent, eFontType type)
        {
            if (!HasChildren())
            {
                return;
            }

            MyForEach<MyBase> kids = new MyForEach<MyBase>(ChildListToArray());
            while (kids.inRange)
            {
                MyBase child = kids.current;
                if (child is MyNode)
                {
                    (child as MyNode)._myFontDef.fontType = type;
                }
                else if (child is MyStack)
                {
                    (child as MyStack).SetChildren_FontType(indent + "    ", type);
                }

                kids.next();
            }
        }

        /// <summary>
        /// Gives every leaf its own copy of `fd`, the colour, and the node font size taken from
        /// `fd.fontSize`. A null `fd` makes the call do nothing; a null colour falls back to
        /// `SysConst.kDef_Node_FontColor`.
        /// </summary>
        public void SetChildren_FontDef(string indent, FontDef fd, MyColor color, bool skipRowNote = false)
        {
            if (fd == null)
            {
                return;
            }

            if (color == null)
            {
                color = SysConst.kDef_Node_FontColor;
            }

            if (!HasChildren())
            {
                return;
            }

            MyBase[] baseList = ChildListToArray();

            if (APP.isValid(baseList))
            {
                foreach (MyBase _mb_ in baseList)
                {
                    if (_mb_ is MyNode)
                    {
                        (_mb_ as MyNode)._myFontDef = new FontDef(fd);
                        (_mb_ as MyNode)._myFontColor = (color);

                        (_mb_ as MyNode).setMyNodeFontSize(indent, fd.fontSize);
                    }
                    else if (_mb_ is MyStack)
                    {
                        // Taken together, the two branches recurse into a child stack unless
                        // `skipRowNote` is true and the child is a `MyRowNote`. The flag is not
                        // passed on, so deeper levels are called with its default of false.
                        if (skipRowNote && !(_mb_ is MyRowNote))
                        {
                            (_mb_ as MyStack).SetChildren_FontDef(indent + "    ", fd, color);
                        }
                        else if (!skipRowNote)
                        {
                            (_mb_ as MyStack).SetChildren_FontDef(indent + "    ", fd, color);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies the zoom scale into every leaf below; stacks are only walked, their own
        /// `_myZoomScaler` is left unchanged.
        /// </summary>
        public void SetKids_myZoomScaler(float scale)
        {
            MyForEach<MyBase> kids = new MyForEach<MyBase>(ChildListToArray());
            while (kids.inRange)
            {
                MyBase child = kids.current;
                if (child is MyNode)
                {
                    (child as MyNode)._myZoomScaler = scale;
                }
                else if (child is MyStack)
                {
                    (child as MyStack).SetKids_myZoomScaler(scale);
                }

                kids.next();
            }
        }

        /// <summary>
        /// Flags every leaf below as a subscript node; the stacks in between are only walked.
        /// </summary>
        public void SetKids_Sub()
        {
            MyForEach<MyBase> kids = new MyForEach<MyBase>(ChildListToArray());
            while (kids.inRange)
            {
                MyBase child = kids.current;

                if (child is MyNode)
                {
                    child.isNode_Sub = true;
                }
                else if (child is MyStack)
                {
                    (child as MyStack).SetKids_Sub();
                }

                kids.next();
            }
        }
        /// <summary>
        /// Same walk as `SetKids_Sub`, flagging leaves as superscript nodes.
        /// </summary>
        public void SetKids_Super()
        {
            MyForEach<MyBase> kids = new MyForEach<MyBase>(ChildListToArray());
            while (kids.inRange)
            {
                MyBase child = kids.current;
                if (child is MyNode)
                {
                    child.isNode_Super = true;
                }
                else if (child is MyStack)
                {
                    (child as MyStack).SetKids_Super();
                }

                kids.next();
            }
        }
        /// <summary>
        /// Same walk, flagging leaves as "over" nodes.
        /// </summary>
        public void SetKids_Over()
        {
            MyForEach<MyBase> kids = new MyForEach<MyBase>(ChildListToArray());
            while (kids.inRange)
            {
                MyBase child = kids.current;
                if (child is MyNode)
                {
                    child.isNode_Over = true;
                }
                else if (child is MyStack)
                {
                    (child as MyStack).SetKids_Over();
                }

                kids.next();
            }
        }
        /// <summary>
        /// Same walk, flagging leaves as "under" nodes.
        /// </summary>
        public void SetKids_Under()
        {
            MyForEach<MyBase> kids = new MyForEach<MyBase>(ChildListToArray());
            while (kids.inRange)
            {
                MyBase child = kids.current;
                if (child is MyNode)
                {
                    child.isNode_Under = true;
                }
                else if (child is MyStack)
                {
                    (child as MyStack).SetKids_Under();
                }

                kids.next();
            }
        }
        /// <summary>
        /// Same walk, flagging leaves as function nodes.
        /// </summary>
        public void SetKids_Function()
        {
            MyForEach<MyBase> kids = new MyForEach<MyBase>(ChildListToArray());
            while (kids.inRange)
            {
                MyBase child = kids.current;

                if (child is MyNode)
                    child.isNode_Function = true;
                else if (child is MyStack)
                    (child as MyStack).SetKids_Function();

                kids.next();
            }
        }
        /// <summary>
        /// Flags every leaf below as a base node; `ClrKids_Base` clears the same flag with the same
        /// walk.
        /// </summary>
        public void SetKids_Base()
        {
            MyForEach<MyBase> kids = new MyForEach<MyBase>(ChildListToArray());
            while (kids.inRange)
            {
                MyBase child = kids.current;

                if (child is MyNode)
                    child.isNode_Base = true;
                else if (child is MyStack)
                    (child as MyStack).SetKids_Base();

                kids.next();
            }
        }
        /// <summary>
        /// Clears the base flag that `SetKids_Base` set, on every leaf below.
        /// </summary>
        public void ClrKids_Base()
        {
            MyForEach<MyBase> kids = new MyForEach<MyBase>(ChildListToArray());
            while (kids.inRange)
            {
                MyBase child = kids.current;

                if (child is MyNode)
                    child.isNode_Base = false;
                else if (child is MyStack)
                    (child as MyStack).ClrKids_Base();

                kids.next();
            }
        }
        /// <summary>
        /// Clears the temporary flag that `setChildFont_Temp` sets, on every leaf below.
        /// </summary>
        public void ClrKids_Temp()
        {
            MyForEach<MyBase> kids = new MyForEach<MyBase>(ChildListToArray());
            while (kids.inRange)
            {
                MyBase child = kids.current;

                if (child is MyNode)
                    child.isNode_Temp = false;
                else if (child is MyStack)
                    (child as MyStack).ClrKids_Temp();

                kids.next();
            }
        }
        /// <summary>
        /// Same walk, flagging leaves as fraction nodes; the indent only grows with depth.
        /// </summary>
        public void SetKids_Fraction(string indent)
        {
            MyForEach<MyBase> kids = new MyForEach<MyBase>(ChildListToArray());
            while (kids.inRange)
            {
                MyBase child = kids.current;

                if (child is MyNode)
                {
                    child.isNode_Frac = true;
                }
                else if (child is MyStack)
                {
                    (child as MyStack).SetKids_Fraction(indent + "  ");
                }

                kids.next();
            }
        }
        /// <summary>
        /// Sets the temporary flag on every leaf below; `ClrKids_Temp` clears it again.
        /// </summary>
        public void setChildFont_Temp(string indent)
        {
            if (!HasChildren())
            {
                return;
            }

            MyBase[] baseList = ChildListToArray();

            if (APP.isValid(baseList))
            {
                foreach (MyBase _mb_ in baseList)
                {
                    if (_mb_ is MyNode)
                    {
                        (_mb_ as MyNode).isNode_Temp = true;
                    }
                    else if (_mb_ is MyStack)
                    {
                        (_mb_ as MyStack).setChildFont_Temp(indent + "    ");
                    }
                }
            }
        }

        /// <summary>
        /// Gives every leaf below the same explicit font colour; null is stored as is.
        /// </summary>
        public void SetChildren_FontColor(string indent, MyColor color)
        {
            if (!HasChildren())
            {
                return;
            }

            MyBase[] baseList = ChildListToArray();

            if (APP.isValid(baseList))
            {
                foreach (MyBase _mb_ in baseList)
                {
                    if (_mb_ is MyNode)
                    {
                        (_mb_ as MyNode)._myFontColor = color;
                    }
                    else if (_mb_ is MyStack)
                    {
                        (_mb_ as MyStack).SetChildren_FontColor(indent + "    ", color);
                    }
                }
            }
        }

        /// <summary>
        /// Switches every leaf below from an explicit colour to one of four numbered colour flags.
        /// `color_num` 2, for example, leaves only `fontColor2` on; 0 or any value outside 1 to 4
        /// leaves all four off.
        /// </summary>
        public void SetChildren_FontColor(string indent, Int32 color_num)
        {
            if (!HasChildren())
            {
                return;
            }

            MyBase[] baseList = ChildListToArray();

            if (APP.isValid(baseList))
            {
                foreach (MyBase _mb_ in baseList)
                {
                    if (_mb_ is MyNode)
                    {
                        (_mb_ as MyNode)._myFontColor = null;

                        // A leaf with no attribute object keeps only the cleared explicit colour
                        // and is otherwise skipped.
                        if (_mb_._myAttr == null)
                            continue;

                        _mb_._myAttr.fontColor1 = false;
                        _mb_._myAttr.fontColor2 = false;
                        _mb_._myAttr.fontColor3 = false;
                        _mb_._myAttr.fontColor4 = false;

                        // Changing the colour also drops any selected or copied state on that
                        // leaf.
                        _mb_.clrIsSelected();
                        _mb_.clrIsCopied();

                        switch (color_num)
                        {
                            case 1:
                                _mb_._myAttr.fontColor1 = true;
                                break;
                            case 2:
                                _mb_._myAttr.fontColor2 = true;
                                break;
                            case 3:
                                _mb_._myAttr.fontColor3 = true;
                                break;
                            case 4:
                                _mb_._myAttr.fontColor4 = true;
                                break;
                        }
                    }
                    else if (_mb_ is MyStack)
                    {
                        (_mb_ as MyStack).SetChildren_FontColor(indent + "    ", color_num);
                    }
                }
            }
        }

        /// <summary>
        /// Points every leaf below at the same hyperlink target and calls `SetNoCursor` on each
        /// one.
        /// </summary>
        public void SetChildren_HyperLink(string indent, string h_file)
        {
            if (!HasChildren())
            {
                return;
            }

            MyBase[] baseList = ChildListToArray();

            if (APP.isValid(baseList))
            {
                foreach (MyBase _mb_ in baseList)
                {
                    if (_mb_ is MyNode)
                    {
                        (_mb_ as MyNode)._myHyperLink = h_file;
                        (_mb_ as MyNode).SetNoCursor(indent);
                    }
                    else if (_mb_ is MyStack)
                    {
                        (_mb_ as MyStack).SetChildren_HyperLink(indent + "    ", h_file);
                    }
                }
            }
        }
        /// <summary>
        /// Sets colour number 0 on the drawn shapes of every leaf and every nested stack below. The
        /// drawn shapes of the stack this is called on are not changed.
        /// </summary>
        public void SetChildren_LineColor_Black(string indent)
        {
            if (!HasChildren())
            {
                return;
            }

            MyBase[] baseList = ChildListToArray();

            if (APP.isValid(baseList))
            {
                foreach (MyBase _mb_ in baseList)
                {
                    if (_mb_ is MyNode)
                    {
                        if (_mb_._myLineList != null)
                        {
                            foreach (MyDrawnShape ds in (_mb_ as MyNode)._myLineList)
                            {
                                ds.curLine_ColorNum = 0;
                            }
                        }
                    }
                    else if (_mb_ is MyStack)
                    {
                        if (_mb_._myLineList != null)
                        {
                            foreach (MyDrawnShape ds in (_mb_ as MyStack)._myLineList)
                            {
                                {
                                    ds.curLine_ColorNum = 0;
                                }
                            }
                        }

                        (_mb_ as MyStack).SetChildren_LineColor_Black(indent + "    ");
                    }
                }
            }
        }

        /// <summary>
        /// Unlike most setters here, this also updates the stack itself: its attributes are merged
        /// with `attr`, or a new `MyAttrs` built from `attr` when there are none. Leaves are
        /// treated the same way and nested stacks recurse.
        /// </summary>
        public void SetChildren_Attribs(string indent, MyAttrs attr)
        {
            if (_myAttr != null)
            {
                _myAttr.MergeAttr(attr);
            }
            else
            {
                _myAttr = new MyAttrs(attr);
            }

            if (HasChildren())
            {
                MyBase[] baseList = ChildListToArray();

                if (APP.isValid(baseList))
                {
                    foreach (MyBase _mb_ in baseList)
                    {
                        if (_mb_ is MyNode)
                        {
                            if ((_mb_ as MyNode)._myAttr != null)
                            {
                                (_mb_ as MyNode)._myAttr.MergeAttr(attr);
                            }
                            else
                            {
                                (_mb_ as MyNode)._myAttr = new MyAttrs(attr);
                            }
                        }
                        else if (_mb_ is MyStack)
                        {
                            (_mb_ as MyStack).SetChildren_Attribs(indent + "  ", attr);
                        }
                    }
                }
            }

            // do the drawnShape 
            if ((_myLineList != null) && (_myLineList.Count > 0))
            {
                // Only this stack's own drawn shapes are merged here; each nested stack merges its
                // own during recursion, and leaves' drawn shapes are not touched.
                foreach (MyDrawnShape ds in _myLineList)
                {
                    ds._myAttr.MergeAttr(attr);
                }
            }
        }

        /// <summary>
        /// The font type is chosen in order: the argument, then the remembered `_myStacks_Font`,
        /// then `Default`. The choice is remembered and passed down explicitly, so nested stacks
        /// take on this stack's font and overwrite their own remembered value. A first call with
        /// `None` on a fresh stack picks `Default`.
        /// </summary>
        public void SetChildren_Font(string indent, eFontType eFont = eFontType.None)
        {
            if (eFont == eFontType.None)
            {
                eFont = _myStacks_Font;
            }

            if (eFont == eFontType.None)
            {
                eFont = eFontType.Default;
            }

            _myStacks_Font = eFont;

            if (!HasChildren())
            {
                return;
            }

            MyBase[] baseList = ChildListToArray();

            if (APP.isValid(baseList))
            {
                foreach (MyBase _mb_ in baseList)
                {
                    if (_mb_ is MyNode)
                    {
                        (_mb_ as MyNode)._myFontDef.fontType = eFont;
                    }
                    else if (_mb_ is MyStack)
                    {
                        (_mb_ as MyStack).SetChildren_Font(indent + "    ", eFont);
                    }
                }
            }
        }

        /// <summary>
        /// Docks this stack and every descendant stack to the right, skipping any whose width is
        /// stretched. A stretched stack still passes the call to its children, and leaves are never
        /// docked.
        /// </summary>
        public void setDocked_Right_recur()
        {
            if (!isStretched_Width)
                setDocked_Right();

            if (HasChildren())
            {
                MyForEach<MyBase> kids = new MyForEach<MyBase>(ChildListToArray());
                while (kids != null && kids.inRange)
                {
                    if (kids.current is MyStack)
                    {
                        (kids.current as MyStack).setDocked_Right_recur();
                    }

                    kids.next();
                }

            }
        }

        /// <summary>
        /// Gives every child, leaf or stack, the same background colour, recursing into stacks;
        /// this stack's own background is unchanged.
        /// </summary>
        public void SetChildren_BackColor(string indent, MyColor color)
        {
            if (!HasChildren())
            {
                return;
            }

            MyBase[] baseList = ChildListToArray();

            if (APP.isValid(baseList))
            {
                foreach (MyBase _mb_ in baseList)
                {
                    {
                        _mb_._myBackgroundColor = color;

                        if (_mb_ is MyStack)
                            (_mb_ as MyStack).SetChildren_BackColor(indent + "    ", color);
                    }
                }
            }
        }

        /// <summary>
        /// Clears the temporary fixed size on this stack and on every descendant, leaves included.
        /// </summary>
        public void ClrChildren_fixedTemp(string indent)
        {
            Set_fixed_Size_Temp(indent, null);

            if (!HasChildren())
            {
                return;
            }

            MyBase[] baseList = ChildListToArray();

            if (APP.isValid(baseList))
            {
                foreach (MyBase _mb_ in baseList)
                {
                    if (_mb_ is MyStack)
                    {
                        (_mb_ as MyStack).ClrChildren_fixedTemp(indent + "    ");
                    }
                    else
                    {
                        _mb_.Set_fixed_Size_Temp(indent, null);
                    }
                }
            }
        }
        /// <summary>
        /// Spreads a selection change upward. Rows, cells, comments, labels, drawings, text
        /// containers and multi-line stacks stop immediately. Otherwise exactly one check runs, in
        /// order of preference: the enclosing combo, then the enclosing function, then the
        /// enclosing table, then this stack's own children. When that check finds a change, the
        /// same test is repeated on the parent stack.
        /// </summary>
        public void checkIfWholeFunc_Selected(string indent)
        {
            if ((this is MyCell) || (this is MyComment) || (this is MyEqLabel)
                 || (this is MyEqRow) || (this is MyEqRowCmt) || (this is MyEqRowDrw) || (this is MyDrawnShape)
                 || (this is MyMultiLineStk) || (this is MyMultiLineTF) || (this is MyTextBox)
                 || (this is MyTextField) || (this is MyTextField_Wrp))
            {
                return;
            }

            if (APP.Debug_Selection)
            {
                MyDebug.DPrint(sprintf("{0} {1}", indent, namedPtr));
            }

            bool check_parent = false;
            // When a combo encloses this stack, only the combo's whole-selection test is used,
            // even if a function or table also encloses it.
            if (Get_myComboBase(false) != null)
            {
                if (Get_myComboBase(false).checkSel_WholeFunc(indent) == true)
                {
                    if (APP.Debug_Selection)
                    {
                        MyDebug.DPrint(sprintf("{0} {1} whole Combo is selected, check parent", indent, namedPtr));
                    }
                    check_parent = true;
                }
            }
            else if (Get_myFunction(false) != null)
            {
                if (Get_myFunction(false).checkSel_WholeFunc(indent) == true)
                {
                    if (APP.Debug_Selection)
                    {
                        MyDebug.DPrint(sprintf("{0} {1} whole function is selected, check parent", indent, namedPtr));
                    }
                    check_parent = true;

                    // With a fully selected function, the combo enclosing the combo's parent is
                    // also re-checked.
                    if (Get_myComboBase(false) != null)
                    {
                        MyBase par = Get_myComboBase(false)._myParent;
                        par?.Get_myComboBase(false)?.checkIfWholeFunc_Selected(indent);
                    }

                }
            }
            else if (Get_myTable(false) != null)
            {
                if (Get_myTable(false).checkSel_WholeTable(indent) == true)
                {
                    if (APP.Debug_Selection)
                    {
                        MyDebug.DPrint(sprintf("{0} {1} whole table is selected, check parent", indent, namedPtr));
                    }
                    check_parent = true;
                }
            }
            else if (this.HasChildren())
            {
                // A selected stack pushes its selection down one level by selecting each
                // unselected child; `check_parent` is set only if a child actually changed.
                if (this.isSelected)
                {
                    MyForEach<MyBase> kids = new MyForEach<MyBase>(ChildListToArray());
                    while (kids.inRange)
                    {
                        var child = kids.current;
                        if (!child.isSelected)
                        {
                            child.setMeSelected(indent, MyBase.eSelectType.selected);
                            check_parent = true;

                            if (APP.Debug_Selection)
                            {
                                MyDebug.DPrint(sprintf("{0} {1} setting member of stack selected", indent, namedPtr));
                            }
                        }

                        kids.next();
                    }
                }
                else
                {
                    // An unselected stack becomes selected when every direct child is already
                    // selected; the first unselected child stops the scan. With children a and b
                    // both selected, the stack is set selected and its parent is then checked.
                    bool all_sel = true;

                    if (APP.Debug_Selection)
                    {
                        MyDebug.DPrint(sprintf("{0} Checking if all selected:  {1}", indent, namedPtr));
                    }

                    MyForEach<MyBase> kids = new MyForEach<MyBase>(ChildListToArray());
                    while (kids.inRange)
                    {
                        var child = kids.current;
                        if (APP.Debug_Selection)
                        {
                            MyDebug.DPrint(sprintf("{0} Checking if selected:  {1}      Selected: {2}", indent, child.namedPtr, child.isSelected));
                        }

                        if (!child.isSelected)
                        {
                            all_sel = false;
                            break;
                        }

                        kids.next();
                    }

                    if (all_sel)
                    {
                        setIsSelected();
                        check_parent = true;
                        if (APP.Debug_Selection)
                        {
                            MyDebug.DPrint(sprintf("{0} {1} setting this stack selected as all children are selected", indent, namedPtr));
                        }
                    }
                }
            }

            // Climbing repeats the whole test at the parent, which is taken to be a `MyStack`; it
            // continues until a level makes no change or there is no parent.
            if (check_parent)
            {
                if ((this is MyCell) || (this is MyComment))
                {
                    if (APP.Debug_Selection)
                    {
                        MyDebug.DPrint(sprintf("{0} {1} don't check above the cell/comment", indent, namedPtr));
                    }
                }
                else if ((_myParent != null))
                {
                    if (APP.Debug_Selection)
                    {
                        MyDebug.DPrint(sprintf("{0} {1} check parent's stack as a child (us) has changed", indent, namedPtr));
                    }

                    (_myParent as MyStack).checkIfWholeFunc_Selected(indent);
                }
            }
        }

        /// <summary>
        /// Prints each run of items in `list` between separator lines. The caller attributes let
        /// the output name the calling member, file and line rather than this method. A null or
        /// empty list prints nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void dumpSelections(string indent, MyLinkedList<MyLinkedList<MyBase>> list, [CallerMemberName] string memberName = "",
                                          [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            if ((list != null) && (list.Count > 0))
            {
                indent += "Selections: ";
                foreach (MyLinkedList<MyBase> sub_list in list)
                {
                    MyDebug.DPrint(sprintf("{0}--------------------------------------", indent), false, memberName, sourceFilePath, sourceLineNumber, false);
                    foreach (MyBase _mb_ in sub_list)
                    {
                        MyDebug.DPrint(sprintf("{0}{1}", indent, _mb_.namedPtr), false, memberName, sourceFilePath, sourceLineNumber, false);
                    }
                }
                MyDebug.DPrint(sprintf("{0}--------------------------------------", indent), false, memberName, sourceFilePath, sourceLineNumber, false);
            }
        }
        /// <summary>
        /// Collects selected or copied items into runs, each run being one inner list appended to
        /// `list`. `currentList` is passed by `ref` so a run can continue across nested stacks.
        /// Selected a, b, unselected c, selected d give [[a,b],[d]] when multiple selection areas
        /// are on, and [[a,b,d]] when they are off.
        /// </summary>
        public void getSelections(string indent, MyLinkedList<MyLinkedList<MyBase>> list, ref MyLinkedList<MyBase> currentList, bool top = true, bool debug_this = false)
        {
            DoAssert((list != null), "MUST have valid list passed in here");

            // `top` is overwritten to false straight away, so every call passes false down.
            top = false;

            MyBase[] baseList = ChildListToArray();

            if (APP.isValid(baseList))
            {
                foreach (MyBase _mb_ in baseList)
                {
                    if (debug_this)
                    {
                        DPrint(sprintf("{0}{1}        {2} {3} ", indent, _mb_.namedPtr, _mb_.isSelected ? "Selected" : "", _mb_.isCopied ? "copied" : ""));
                    }

                    // Meeting a row note or row button ends this call at once; siblings after it
                    // in this stack are not examined.
                    if ((_mb_ is MyRowNote) || (_mb_ is MyRowButton))
                    {
                        return;
                    }

                    bool check_inner = false;

                    // A combo counts as one item when `chkSG_ChildrenSelected` accepts its leaves;
                    // it is added whole and its inside is not searched.
                    if (_mb_ is MyComboBase)
                    {
                        if (chkSG_ChildrenSelected(indent, _mb_ as MyComboBase) == true)
                        {
                            // A new run is created and registered in `list` on the first item
                            // found after a break, so an empty run is never appended.
                            if (currentList == null)
                            {
                                currentList = new MyLinkedList<MyBase>("");
                                list.Add(currentList);

                                if (debug_this)
                                {
                                    DPrint(sprintf("{0} get new list add to double-link list ", indent));
                                }
                            }

                            if (debug_this)
                            {
                                DPrint(sprintf("{0} add to selection/copied list: {1}", indent, _mb_.namedPtr));
                            }

                            currentList.Add(_mb_);

                            // list list is a list of lists, can't check _mb_ here
                            check_inner = true;
                        }
                    }

                    if (!check_inner)
                    {
                        // A selected or copied child is added whole and not descended into, so its
                        // own descendants never show up as separate items.
                        if (_mb_.isSelected || _mb_.isCopied)
                        {
                            if (debug_this)
                            {
                                if (_mb_.isCopied)
                                {
                                    DPrint(sprintf("{0} add inner for copied: {1}   =================================================", indent, _mb_.namedPtr));
                                }
                                else
                                {
                                    DPrint(sprintf("{0} add inner for selected: {1}   =================================================", indent, _mb_.namedPtr));
                                }
                            }

                            if (currentList == null)
                            {
                                currentList = new MyLinkedList<MyBase>("");
                                list.Add(currentList);

                                if (debug_this)
                                {
                                    DPrint(sprintf("{0} get new list add to double-link list ", indent));
                                }
                            }

                            if (debug_this)
                            {
                                DPrint(sprintf("{0} add to selection/copied list: {1}", indent, _mb_.namedPtr));
                            }

                            currentList.Add(_mb_);

                            // list list is a list of lists, can't check _mb_ here
                            check_inner = true;
                        }
                        else if (APP.Use_MultipleSelectionAreas && !((_mb_ is MyStack) && _mb_.HasChildren()))
                        {
                            // starts a new list for any further selections
                            currentList = null;
                        }
                    }

                    if (!check_inner)
                    {
                        // Unselected stacks with children are searched with the same
                        // `currentList`, so a run can continue across nesting levels.
                        if ((_mb_ is MyStack) && _mb_.HasChildren())
                        {
                            (_mb_ as MyStack).getSelections(indent + "Stk:    ", list, ref currentList, top, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Counts stacks whose attributes carry `isColor_1`. A marked stack counts once and is not
        /// searched further; unmarked stacks are searched, and leaves are never counted.
        /// </summary>
        public Int32 getAnswerMarks(string indent)
        {
            bool debug = false;
            Int32 ret = 0;
            MyBase[] baseList = ChildListToArray();

            if (APP.isValid(baseList))
            {
                foreach (MyBase _mb_ in baseList)
                {
                    if (_mb_ is MyStack)
                    {
                        if (debug)
                            MyDebug.DPrint(sprintf("{0}{1}        {2} {3} ", indent, _mb_.namedPtr, _mb_.isSelected ? "Selected" : "", _mb_.isCopied ? "copied" : ""));

                        if (_mb_._myAttr.isColor_1)
                        {
                            ret++;
                        }
                        else if ((_mb_ is MyStack) && _mb_.HasChildren())
                        {
                            ret += (_mb_ as MyStack).getAnswerMarks(indent + "    ");
                        }
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Convenience form that throws away the copied and inserted counts.
        /// </summary>
        public int checkSelections(string indent, ref Int32 selectedNodes, ref Int32 totalNodes)
        {
            Int32 d1 = 0, d2 = 0;
            return checkSelections(indent, ref selectedNodes, ref d1, ref d2, ref totalNodes);
        }
        /// <summary>
        /// Adds to the caller's counters rather than resetting them, so they must start at 0 for
        /// the result to mean anything. It returns total minus selected leaves: 5 leaves with 3
        /// selected give 2. Childless non-leaf children are neither counted nor searched.
        /// </summary>
        public Int32 checkSelections(string indent, ref Int32 selectedNodes, ref Int32 copiedNodes, ref Int32 insertedNodes, ref Int32 totalNodes)
        {
            MyBase[] baseList = ChildListToArray();

            if (APP.isValid(baseList))
            {
                foreach (MyBase _mb_ in baseList)
                {
                    if (_mb_ is MyNode)
                    {
                        totalNodes++;
                        if (_mb_.isSelected)
                        {
                            selectedNodes += 1;
                        }

                        if (_mb_.isCopied)
                        {
                            copiedNodes += 1;
                        }

                        if (_mb_.isInserted)
                        {
                            insertedNodes += 1;
                        }
                    }
                    else if (_mb_.HasChildren())
                    {
                        (_mb_ as MyStack).checkSelections(indent + "   ", ref selectedNodes, ref copiedNodes, ref insertedNodes, ref totalNodes);
                    }
                }
            }

            return totalNodes - selectedNodes;
        }

        // ========================================================================================================================================
        // ========================================================================================================================================
        public void Remove_mrow_wrappers(string indent)
        {
            // Repeats full passes over the tree until a pass removes no wrapper, because a pass
            // does not look inside the content it has just moved up. The pass number goes into the
            // indent, as "-1: ", "-2: " and so on.
            bool debug_this_all = false;

            bool keep_looking;
            Int32 loop_ctr = 1;
            do
            {
                keep_looking = false;
                string _indent_ = indent + "-" + loop_ctr++ + ": ";
                // The first call passes `top` true, so the stack this is called on is never
                // removed even if it is itself a wrapper.
                Remove_mrow_wrappers_recur(_indent_, ref keep_looking, true, debug_this_all);    // keep_looking will be set if an mrow_wrapper is removed

                if (keep_looking)
                {
                    // The whole tree is dumped after every pass that removed something.
                    DumpAll(_indent_);
                    if (debug_this_all)
                    {
                        DPrint(sprintf("{0} ==========================================================", _indent_));
                    }
                    if (debug_this_all)
                    {
                        DPrint(sprintf("{0} ==========================================================", _indent_));
                    }
                }
            } while (keep_looking);    // keep checking all over until none found
        }


        /// <summary>
        /// Dissolves a non-top "mrow_wrapper": it detaches itself and re-inserts each child into
        /// the former parent, starting at its old position and in order. Parent [p, W[a,b], q] with
        /// W at position 1 becomes [p, a, b, q].
        /// </summary>
        void Remove_mrow_wrappers_recur(string indent, ref bool something_removed, bool top, bool debug_this)
        {
            MyStack this_stk = this;

            if (!top && (_myXmlElement == "mrow_wrapper"))
            {
                // The parent is saved before `RemoveMe`, because the moved children still have to
                // be added to it afterwards.
                MyBase list_im_on = _myParent;

                if (debug_this)
                {
                    DPrint(sprintf("{0} Found mrow_wrapper: {1}", indent, namedPtr));
                }
                if (debug_this)
                {
                    DPrint(sprintf("{0} Found mrow_wrapper: {1}  ->  {2}", indent, _myParent.namedPtr, namedPtr));
                }

                MyDebug.DoAssert((List_Im_On != null), "Must be on a list here, in case the top level is a wrapper to be removed");

                // The position returned by `RemoveMe` is where the first child is inserted, and
                // each later child goes one place further on.
                int pos = RemoveMe(indent, false);
                something_removed = true;

                if (debug_this)
                {
                    DPrint(sprintf("{0} removed: {1}", indent, namedPtr));
                }

                // Children of a removed wrapper are not searched in this pass, so a wrapper nested
                // inside it is found by the next outer pass.
                MyForEach<MyBase> kids = new MyForEach<MyBase>(ChildListToArray());
                while (kids.inRange)
                {
                    MyBase child = kids.current;
                    child.RemoveMe(indent, false);

                    list_im_on.myAddChild(indent, child, true, pos++);

                    if (debug_this)
                    {
                        DPrint(sprintf("{0} list_im_on <== inner    {1}  <===  {2}", indent, list_im_on.namedPtr, child.namedPtr));
                    }
                    kids.next();
                }
            }
            else
            {
                // Below the starting stack every level is eligible for removal.
                top = false;

                if (debug_this)
                {
                    DPrint(sprintf("{0} check children of: {1}", indent, namedPtr));
                }

                // Iterates over a snapshot, so a child wrapper dissolving itself into this stack
                // does not upset the walk; the children it moves up are outside the snapshot and
                // are not visited in this pass.
                MyForEach<MyBase> kids = new MyForEach<MyBase>(ChildListToArray());
                while (kids.inRange)
                {
                    MyBase child = kids.current;
                    if (child is MyStack)
                    {
                        (child as MyStack).Remove_mrow_wrappers_recur(indent + namedPtr + ": ", ref something_removed, top, debug_this);
                    }

                    kids.next();
                }
            }
        }

        /// <summary>
        /// Decides whether a sub-group counts as selected: in "any" mode (`checkAnySelected`) one
        /// selected or copied leaf is enough, otherwise every leaf must be selected or copied. A
        /// null group gives false. An empty group gives true in "all" mode and false in "any" mode.
        /// </summary>
        public static bool chkSG_ChildrenSelected(string indent, MyStack SG_Top)
        {
            if (SG_Top == null)
            {
                return false;
            }

            bool frac_sel = false;
            if (SG_Top != null)
            {
                bool isAllSelected = false;
                bool isAnySelected = false;

                // Only the flag for the chosen mode is computed; the other stays false and cannot
                // affect the result.
                if (SG_Top.checkAnySelected)
                {
                    isAnySelected = false;
                    SG_Top.areAnyNodesSelected(indent + "   " + SG_Top.namedPtr + ": ", ref isAnySelected);
                }
                else
                {
                    isAllSelected = true;
                    SG_Top.areAllNodesSelected(indent + "   " + SG_Top.namedPtr + ": ", ref isAllSelected);
                }

                if (isAllSelected || isAnySelected)
                {
                    frac_sel = true;
                }
            }

            return frac_sel;
        }

        /// <summary>
        /// True when every leaf below `SG_Top` is flagged deleted; an empty group counts as all
        /// deleted, while null gives false.
        /// </summary>
        public static bool chkSG_ChildrenDeleted(string indent, MyStack SG_Top)
        {
            bool frac_del = false;
            bool isAllDeleted = true;
            if (SG_Top != null)
            {
                SG_Top.areAllNodesDeleted(indent + "   " + SG_Top.namedPtr + ": ", ref isAllDeleted);
                if (isAllDeleted)
                {
                    frac_del = true;
                }
            }

            return frac_del;

        }

        /// <summary>
        /// Clears the caller's flag when any leaf is neither selected nor copied, and never sets it
        /// back to true, so the caller starts it at true. The walk always covers the whole subtree,
        /// and a stack's own selection is ignored.
        /// </summary>
        void areAllNodesSelected(string indent, ref bool isAllSelected)
        {
            bool debug = false;
            if (debug)
            {
                DPrint(sprintf("{0}check: {1}    Count: {2}                                              ref isAllSelected: {3}", indent, namedPtr, Count, isAllSelected));
            }

            MyForEach<MyBase> kids = new MyForEach<MyBase>(ChildListToArray());
            while (kids.inRange)
            {
                var child = kids.current;

                if (debug)
                {
                    DPrint(sprintf("{0}check: {1}                                        selected: {2}       ref isAllSelected: {3}", indent, child.namedPtr, child.isSelected, isAllSelected));
                }
                if ((child is MyNode) && !child.isSelected && !child.isCopied)
                {
                    isAllSelected = false;
                }

                if (kids.current.HasChildren())
                {
                    (kids.current as MyStack).areAllNodesSelected(indent + "----", ref isAllSelected);
                }

                if (debug)
                {
                    DPrint(sprintf("{0}check: {1}                                        selected: {2}       ref isAllSelected: {3}", indent, kids.current.namedPtr, kids.current.isSelected, isAllSelected));
                }
                kids.next();
            }
        }

        /// <summary>
        /// Sets the caller's flag when any leaf is selected or copied and never clears it, so the
        /// caller starts it at false; the walk does not stop early.
        /// </summary>
        void areAnyNodesSelected(string indent, ref bool isAnySelected)
        {
            bool debug = false;
            if (debug)
            {
                DPrint(sprintf("{0}check: {1}    Count: {2}                                              ref isAllSelected: {3}", indent, namedPtr, Count, isAnySelected));
            }

            MyForEach<MyBase> kids = new MyForEach<MyBase>(ChildListToArray());
            while (kids.inRange)
            {
                var child = kids.current;

                if (debug)
                {
                    DPrint(sprintf("{0}check: {1}                                        selected: {2}       ref isAllSelected: {3}", indent, child.namedPtr, child.isSelected, isAnySelected));
                }

                if (child is MyNode)
                {
                    if (child.isSelected || child.isCopied)
                    {
                        isAnySelected = true;
                    }
                }

                if (kids.current.HasChildren())
                {
                    (kids.current as MyStack).areAnyNodesSelected(indent + "----", ref isAnySelected);
                }

                if (debug)
                {
                    DPrint(sprintf("{0}check: {1}                                        selected: {2}       ref isAllSelected: {3}", indent, kids.current.namedPtr, kids.current.isSelected, isAnySelected));
                }

                kids.next();
            }
        }

        /// <summary>
        /// Clears the caller's flag when any leaf is not deleted; stacks themselves are not
        /// checked, only leaves.
        /// </summary>
        void areAllNodesDeleted(string indent, ref bool isAllDeleted)
        {
            MyForEach<MyBase> kids = new MyForEach<MyBase>(ChildListToArray());
            while (kids.inRange)
            {
                var child = kids.current;
                if ((child is MyNode) && !child.isDeleted)
                {
                    isAllDeleted = false;
                }

                if (kids.current.HasChildren())
                {
                    (kids.current as MyStack).areAllNodesDeleted(indent + "----", ref isAllDeleted);
                }

                kids.next();
            }
        }

        /// <summary>
        /// Selects this stack through `setMeSelected` and always returns false.
        /// </summary>
        public bool stk_DoSetSelected_Recur(string indent)
        {
            bool ret = false;
            setMeSelected(indent, MyBase.eSelectType.selected);
            return ret;
        }

        /// <summary>
        /// Marks every left and right parenthesis leaf under `_mb_` as deleted and sets `found`
        /// when at least one is marked. `found` is only ever set to true, so callers start it at
        /// false. Children that are `MyFunction` are skipped, so their brackets are left as they
        /// are. A null `_mb_` does nothing.
        /// </summary>
        public static void setParensDeleted_recur(string indent, MyBase _mb_, ref bool found)
        {
            if (_mb_ != null)
            {
                if (_mb_ is MyNode)
                {
                    if (((_mb_ as MyNode).myEntity == Entity.lpar) || ((_mb_ as MyNode).myEntity == Entity.rpar))
                    {
                        _mb_.setIsDeleted();
                        found = true;
                    }
                }
                else
                {
                    MyForEach<MyBase> kids = new MyForEach<MyBase>(_mb_.ChildListToArray());
                    while (kids.inRange)
                    {
                        var child = kids.current;
                        if (!(child is MyFunction))
                        {
                            setParensDeleted_recur(indent + "    ", child, ref found);
                        }
                        kids.next();
                    }
                }
            }
        }

        /// <summary>
        /// Produces XML without changing the tree. For a `MyMroot` it returns the XML of
        /// `get_base`. For an "mrow" or "mrow_wrapper" whose single child is a `MyMroot`, it
        /// returns that child's `_radical` XML wrapped by `ML.mrow_wrapper`. In every other case
        /// the node's full XML comes back unchanged.
        /// </summary>
        public static string removeOuterSqrt(string indent, MyBase _mb_)
        {
            _mb_.DumpAll(indent + "before-remove-Sqrt: ");

            string xml = _mb_.getXml(indent);

            if ((_mb_ is MyMroot))
            {
                xml = (_mb_ as MyMroot).get_base(indent, false).getXml(indent);
            }
            else if ((_mb_.Count == 1))
            {
                if ((_mb_._myXmlElement == "mrow") || (_mb_._myXmlElement == "mrow_wrapper"))
                {
                    if ((_mb_.ChildFirst() as MyStack) is MyMroot)
                    {
                        xml = (_mb_.ChildFirst() as MyMroot)._radical.getXml(indent);
                        xml = ML.mrow_wrapper(xml);
                    }
                }
            }

            return xml;
        }

        /// <summary>
        /// Same shape as `removeOuterSqrt`, but for `MySup`: the result is the XML of `_base`,
        /// wrapped when the `MySup` sits alone inside an mrow or wrapper. The tree itself is left
        /// unchanged.
        /// </summary>
        public static string removeOuterSup(string indent, MyBase _mb_)
        {
            _mb_.DumpAll(indent + "before-remove-Sup: ");

            string xml = _mb_.getXml(indent);

            if ((_mb_ is MySup))
            {
                xml = (_mb_ as MySup)._base.getXml(indent);
            }
            else if ((_mb_.Count == 1))
            {
                if ((_mb_._myXmlElement == "mrow") || (_mb_._myXmlElement == "mrow_wrapper"))
                {
                    if ((_mb_.ChildFirst() as MyStack) is MySup)
                    {
                        xml = (_mb_.ChildFirst() as MySup)._base.getXml(indent);
                        xml = ML.mrow_wrapper(xml);
                    }
                }
            }

            return xml;
        }

        /// <summary>
        /// Returns this stack when it is a one-child mrow whose only child is also a one-child
        /// mrow, and null otherwise. Stk[Stk[x]] gives this stack; Stk[Stk[x,y]] gives null because
        /// the inner stack has two children.
        /// </summary>
        public MyStack getExtraMrow_Outer()
        {
            MyStack outer_stk = null;
            if (this.isMrow())
            {
                if ((ChildFirst() is MyStack) && (ChildFirst() as MyStack).isMrow())
                {
                    outer_stk = this;
                }
            }

            return outer_stk;
        }

        /// <summary>
        /// True only for exactly one child and element "mrow" or "mrow_wrapper".
        /// </summary>
        public bool isMrow()
        {
            return (Count == 1) && ((_myXmlElement == "mrow") || (_myXmlElement == "mrow_wrapper"));
        }
        /// <summary>
        /// Removes one redundant layer: when `_mb_` is an mrow wrapping another single-child mrow
        /// and has a parent, the inner stack takes the outer one's place and is returned. Parent
        /// [Stk[Stk[x]]] becomes parent [Stk[x]]. Otherwise `_mb_` is returned as a `MyStack`,
        /// which is null when it is not a stack.
        /// </summary>
        public static MyStack CleanExcessWrappers(string indent, MyBase _mb_)
        {
            if (_mb_ is MyStack)
            {
                _mb_.DumpAll(indent);

                MyBase parent = _mb_._myParent;
                MyStack outer = (_mb_ as MyStack).getExtraMrow_Outer();

                if ((parent != null) && (outer != null))
                {
                    MyDebug.DPrint(sprintf("{0}stk: {1}     parent: {2}", indent, outer.namedPtr, parent.namedPtr));

                    if (outer.ChildFirst() is MyStack)
                    {
                        MyStack inner = outer.ChildFirst() as MyStack;
                        // The inner stack is detached before the outer one is removed, and then
                        // inserted at the outer stack's former position in the parent.
                        inner.RemoveMe(indent);
                        int pos = outer.RemoveMe(indent, false);
                        parent.myAddChild(indent, inner, true, pos);
                        return inner;
                    }
                }
            }

            return _mb_ as MyStack;
        }

        /// <summary>
        /// Strips a leading "(" and, only in that case, a trailing ")" from `_mb_`'s contents after
        /// collapsing redundant wrapper layers. The result is true whenever a left parenthesis was
        /// removed, even without a matching right one: "(x+1)" becomes "x+1" and gives true.
        /// </summary>
        public static bool removeOuterParens(string indent, MyBase _mb_)
        {
            bool ret = false;

            _mb_.DumpAll(indent + "before-remove-pars: ");

            {
                MyStack new_stk = null;
                // Collapses one layer per loop until `CleanExcessWrappers` returns the same node
                // or null. When null is returned, `_mb_` keeps its last stack value.
                while (true)
                {
                    new_stk = CleanExcessWrappers(indent, _mb_);
                    if ((new_stk == null) || (new_stk == _mb_))
                    {
                        break;
                    }

                    _mb_ = new_stk;
                }

                // `getFirstLast` supplies the first and last items that are checked for
                // parentheses.
                _mb_.getFirstLast(indent + "before-remove-pars: ", out MyBase left_stk, out MyBase right_stk);

                if (left_stk.isLPar)
                {
                    left_stk.RemoveMe(indent);
                    if (right_stk.isRPar)
                    {
                        right_stk.RemoveMe(indent);
                    }

                    ret = true;
                }

                _mb_.DumpAll(indent + "after-remove-pars: ");
            }

            return ret;

        }

        /// <summary>
        /// Walks the whole subtree and reports whether any fraction reduction actually moved a
        /// numerator out of its fraction.
        /// </summary>
        public static bool doReduceFrac(string indent, MyBase _mb_)
        {
            bool changed = false;
            reduceFrac_recur(indent, _mb_, ref changed);

            return changed;
        }

        /// <summary>
        /// Each fraction is tried before its children are visited; the child snapshot is taken only
        /// afterwards, so it reflects the tree after any reduction at this level.
        /// </summary>
        public static void reduceFrac_recur(string indent, MyBase _mb_, ref bool changed)
        {
            if (_mb_ is MyFrac)
            {
                if (reduceFrac(indent, _mb_) == true)
                {
                    changed = true;
                }
            }

            if (_mb_.HasChildren())
            {
                MyForEach<MyBase> kids = new MyForEach<MyBase>(_mb_.ChildListToArray());
                while (kids.inRange)
                {
                    var child = kids.current;

                    reduceFrac_recur(indent + "   ", child, ref changed);

                    kids.next();
                }
            }
        }
        /// <summary>
        /// Serialises both parts and hands them to the string overload; a null numerator or
        /// denominator gives "" and false without building anything.
        /// </summary>
        public static bool doFrac(string indent, MyBase numer, MyBase denom, out string xml)
        {
            if ((numer == null) || (denom == null))
            {
                xml = "";
                return false;
            }

            MyDebug.DPrint(sprintf("{0} numer: {1}   denom: {2}", indent, numer.namedPtr, denom.namedPtr));

            string num_xml = numer.getXml(indent);
            string denom_xml = denom.getXml(indent);

            return doFrac(indent, num_xml, denom_xml, out xml);
        }

        /// <summary>
        /// Builds an "mfrac" from the two XML parts, parses it into a tree with `ML.MakeFromXml`,
        /// and returns that tree's XML rather than the concatenated markup. If either part fails
        /// `APP.isValid`, it returns "" and false.
        /// </summary>
        public static bool doFrac(string indent, string numer_xml, string denom_xml, out string xml)
        {
            if (APP.isValid(numer_xml) && APP.isValid(denom_xml))
            {
                MyDebug.DPrint(sprintf("{0}have numer_xml: '{1}'", indent, numer_xml));
                MyDebug.DPrint(sprintf("{0}have denom_xml: '{1}'", indent, denom_xml));

                var new_frac = ML.MakeFromXml(indent, ML.mfrac(numer_xml, denom_xml), false);

                xml = new_frac.getXml(indent);

                return true;
            }

            xml = "";
            return false;
        }

        /// <summary>
        /// Serialises the node and places it over an empty denominator through the string overload.
        /// </summary>
        public static bool doFracOver(string indent, MyBase _mb_, out string xml)
        {
            MyDebug.DPrint(sprintf("{0} {1} ", indent, _mb_.namedPtr));

            string sel_xml = _mb_.getXml(indent);

            return doFracOver(indent, sel_xml, out xml);
        }

        /// <summary>
        /// The selection becomes the numerator and an `EmptyBox` placeholder the denominator;
        /// invalid input gives "" and false.
        /// </summary>
        public static bool doFracOver(string indent, string sel_xml, out string xml)
        {
            if (APP.isValid(sel_xml))
            {
                MyDebug.DPrint(sprintf("{0}have selection xml: {1}", indent, sel_xml));

                var new_frac = ML.MakeFromXml(indent, ML.mfrac(sel_xml, ML.mo(Entity.EmptyBox)), false);

                xml = new_frac.getXml(indent);

                return true;
            }

            xml = "";
            return false;
        }
        /// <summary>
        /// Mirror of `doFracOver`: an `EmptyBox` placeholder becomes the numerator and the
        /// selection the denominator.
        /// </summary>
        public static bool doFracUnder(string indent, string sel_xml, out string xml)
        {
            if (APP.isValid(sel_xml))
            {
                MyDebug.DPrint(sprintf("{0}have selection xml: {1}", indent, sel_xml));

                var new_frac = ML.MakeFromXml(indent, ML.mfrac(ML.mo(Entity.EmptyBox), sel_xml), false);

                xml = new_frac.getXml(indent);

                return true;
            }
            xml = "";
            return false;
        }

        /// <summary>
        /// Dumps the node and the topmost page, then works on the fraction obtained from
        /// `GetChild_myFrac`. A 1/1 fraction is removed through `RemoveMe_LEB_Chk` with the cursor
        /// on the left, yet the method still returns false. A fraction with denominator 1 is
        /// replaced by its numerator in place, so 5/1 becomes 5, and the method returns true.
        /// </summary>
        static bool reduceFrac(string indent, MyBase _mb_)
        {
            bool ret = false;

            MyDebug.DPrint(sprintf("{0} {1} ", indent, _mb_.namedPtr));

            _mb_.DumpAll(indent + "before-reduceFrac: ");
            APP.getTopmostMyPage()?.DumpAll(indent + "before-reduceFrac: ");

            MyFrac frac = _mb_.GetChild_myFrac();
            if (frac != null)
            {
                if (frac.isOneOverOne(indent) == true)
                {
                    frac.RemoveMe_LEB_Chk(indent, false, eCursorLoc.Left);
                }
                else if (frac.isDenom_One(indent) == true)
                {
                    // The numerator is detached first and the parent is read before the fraction
                    // is removed, so it can be inserted at the fraction's former position.
                    MyBase h_numer = frac._numer;
                    h_numer.RemoveMe(indent);

                    MyStack frac_par = (MyStack)frac._myParent;
                    int pos = frac.RemoveMe_LEB_Chk(indent, false, eCursorLoc.Left);

                    frac_par.myAddChild(indent, h_numer, true, pos);

                    ret = true;
                }
            }

            return ret;
        }

        /// <summary>
        /// Wraps a cell's contents in parentheses, with both leaves carrying the inserted
        /// attribute, by placing a cursor left of the first child and right of the last one.
        /// Nothing is inserted when the cell is null or not inside an equation row, and the
        /// returned row is null in those cases.
        /// </summary>
        public static MyEqRow addParensAround(string indent, MyCell cell)
        {
            MyEqRow row = null;
            if (cell != null)
            {
                row = cell.Get_myEqRow(false);
                if (row != null)
                {
                    // The child snapshot is taken before any insertion, so the last entry is still
                    // the original last child when the right parenthesis is placed after it.
                    MyBase[] cell_childLst = cell.ChildListToArray();
                    if (APP.isValid(cell_childLst))
                    {
                        MyNode lpar = MyNode.FromEntity_Node(Entity.lpar, MyAttrs.attr___my_inserted(true));
                        MyNode rpar = MyNode.FromEntity_Node(Entity.rpar, MyAttrs.attr___my_inserted(true));

                        row = cell.Get_myEqRow(false);
                        var activeNode = cell_childLst[0];
                        activeNode.WhichCursor = eCursorLoc.Left;
                        APP.InsertAtCursor(indent, lpar, activeNode);

                        activeNode = cell_childLst[cell_childLst.Length - 1];
                        activeNode.WhichCursor = eCursorLoc.Right;
                        APP.InsertAtCursor(indent, rpar, activeNode);
                    }
                }
            }

            return row;
        }

        /// <summary>
        /// Wraps the left cell and then the right cell; the second call uses the row returned by
        /// the first.
        /// </summary>
        public static MyEqRow addParensAround(string indent, MyEqRow row)
        {
            if (row != null)
            {
                row = addParensAround(indent, row.LeftCell);
                row = addParensAround(indent, row.RightCell);
            }

            return row;
        }

        /// <summary>
        /// Marks the parentheses in a cell deleted; true when at least one was found.
        /// </summary>
        public static bool setParensDeleted(string indent, MyCell cell)
        {
            bool ret = false;
            setParensDeleted_recur(indent, cell, ref ret);
            return ret;
        }
        /// <summary>
        /// Marks the parentheses in both cells of the row deleted; true when either cell had one.
        /// </summary>
        public static bool setParensDeleted(string indent, MyEqRow row)
        {
            bool ret = false;

            if (APP.isValid(row))
            {
                setParensDeleted_recur(indent, row.LeftCell, ref ret);
                setParensDeleted_recur(indent, row.RightCell, ref ret);
            }
            return ret;
        }

        /// <summary>
        /// Marks the parentheses under every item of every selection run deleted; true when any was
        /// found.
        /// </summary>
        public static bool setParensDeleted(string indent, MyLinkedList<MyLinkedList<MyBase>> lists)
        {
            bool ret = false;
            if (APP.isValid(lists))
            {
                MyForEach<MyLinkedList<MyBase>> sl_kids = new MyForEach<MyLinkedList<MyBase>>(lists.ToArray());
                while (sl_kids.inRange)
                {
                    MyForEach<MyBase> kids = new MyForEach<MyBase>(sl_kids.current.ToArray());
                    while (kids.inRange)
                    {
                        var child = kids.current;

                        setParensDeleted_recur(indent, child, ref ret);

                        kids.next();
                    }

                    sl_kids.next();
                }
            }

            return ret;
        }
        /// <summary>
        /// Returns the widest child's `ChildrenSize_W`, but never less than 20. Child widths 15 and
        /// 32 give 32; if every child is under 20 the result is 20.
        /// </summary>
        public Int32 getMaxLineWidth(string indent)
        {
            Int32 lineWidth = 20;
            // assuming children are MyStacks of Items like MyVecter_N which are x-Wide
            MyForEach<MyBase> kids = new MyForEach<MyBase>(ChildListToArray());
            while (kids.inRange)
            {
                var child = kids.current;

                // Every child is cast straight to `MyStack`, in line with the assumption in the
                // comment above.
                MyStack stk = (MyStack)child;
                Int32 item_len = stk.getItemLen();
                if (lineWidth < item_len)
                {
                    lineWidth = item_len;
                }

                kids.next();
            }

            return lineWidth;
        }
        /// <summary>
        /// Item width is the combined width of the children as reported by `ChildrenSize_W`.
        /// </summary>
        public Int32 getItemLen()
        {
            var ret = ChildrenSize_W;

            return ret;
        }

        /// <summary>
        /// Depth-first search by reference identity, not by equality; the stack itself is not
        /// checked, only its descendants. It stops at the first match.
        /// </summary>
        public bool Is_In(string indent, MyBase mb_target)
        {
            MyForEach<MyBase> kids = new MyForEach<MyBase>(ChildListToArray());
            while (kids.inRange)
            {
                var child = kids.current;
                if (mb_target == child)
                {
                    return true;
                }

                if (child.HasChildren())
                {
                    bool ret = (child as MyStack).Is_In(indent + "    ", mb_target);
                    if (ret == true)
                    {
                        return ret;
                    }
                }
                kids.next();
            }

            return false;
        }

        /// <summary>
        /// Returns the first descendant, in depth-first pre-order, whose element name matches
        /// exactly, or null. The stack itself is never matched, and the indent is passed down
        /// unchanged.
        /// </summary>
        public MyBase FindInstanceOf(string indent, string element)
        {
            MyForEach<MyBase> kids = new MyForEach<MyBase>(ChildListToArray());
            while (kids.inRange)
            {
                var child = kids.current;
                if (element == child._myXmlElement)
                {
                    return child;
                }

                if (child.HasChildren())
                {
                    MyBase b = (child as MyStack).FindInstanceOf(indent, element);
                    if (b != null)
                    {
                        return b;
                    }
                }
                kids.next();
            }

            return null;
        }
    }
}
