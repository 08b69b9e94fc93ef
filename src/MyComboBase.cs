/*
 * Builds the on-screen form of a stacked math construct (under/over, sub/sup, fraction, root) from
 * MathML strings. The constructor stores the element kind in _myXmlElement and then calls
 * do_ComboBase, which fills a top-down vertical stack through loadVertStk according to that kind
 * and adds base, vertical stack and base1 as children, in that order. The index properties turn
 * the element kind into a position inside _VertStk, and the named accessors (_mid, _super, _sub
 * and the rest) read and replace parts through those positions. The WholeFunc helpers mark the
 * whole construct selected or deleted once every part passed in qualifies.
 */
using System;
using System.Xml;
using System.Text;


using DebugStuff;

using System.Xml.Serialization;
using System.Diagnostics;  // uses Shared as a namespace & class

namespace FenvaTra
{
    public abstract class MyComboBase : MyStack
    {
        /// <summary>
        /// Vertical stack holding the upper, middle and lower rows; rebuilt by each do_ComboBase
        /// call and only added as a child when it has at least one row.
        /// </summary>
        public MyStack      _VertStk;

        /// <summary>
        /// Row placed left of the vertical stack; stays null when base_xml is not valid or does not
        /// build.
        /// </summary>
        public MyStack      _base;

        /// <summary>
        /// Row placed right of the vertical stack, added last; null when base1_xml is not valid.
        /// </summary>
        public MyStack      _base1;

        /// <summary>
        /// Reports the neighbours of a cursor in each direction; ComboBase_Helpers.findNested calls
        /// a method of this name on each ancestor of the cursor and stops as soon as the requested
        /// direction comes back non-null.
        /// </summary>
        public abstract void getCursorOptions(string indent,
                                                   MyBase _cur_cursor,
                                                   out MyBase left,
                                                   out MyBase right,
                                                   out MyBase up,
                                                   out MyBase down);
        public abstract bool xml2str(string indent, System.Xml.XmlNode xE, StringBuilder retSB, bool debug_this);
        public abstract void setScalingCursors(string indent);
        public abstract bool checkSel_WholeFunc(string indent);

        public abstract bool checkDelete_WholeFunc(string indent);

        public abstract string getXml(string indent, string attrs, bool no_color_pos = false, bool innerOnly = false, bool no_shapes = false);

        /// <summary>
        /// May be called again on a built object: the previous vertical stack is removed first and
        /// a new one is made.
        /// </summary>
        public void do_ComboBase(string indent,
                                        string base_xml,
                                        string lower_xml,
                                        string mid_xml,
                                        string upper_xml,
                                        string base1_xml,
                                        bool read_only,
                                        MyTouches act,
                                        bool debug_this = false)
        {
            // Placeholder row used as the middle part of the script kinds, so that sub and sup
            // rows keep fixed positions around it.
            string empty_mml = ML.mrow(ML.mo(Entity.script_empty), "");


            // Without this removal a repeated call would leave the old vertical stack among the
            // children.
            if (_VertStk != null)
            {
                _VertStk.RemoveMe(indent);
            }

            // loadVertStk takes its parts top to bottom. With all parts valid, SubSup gives
            // [upper, empty, lower], Sub gives [empty, lower] and Sup gives [upper, empty]; the
            // index properties below expect exactly these layouts.
            switch (_myXmlElement)
            {
                case ML.kM_Under_Over:
                    loadVertStk(indent, upper_xml, mid_xml, lower_xml, read_only, act);
                    break;



                case ML.kM_Under:
                    loadVertStk(indent, null, mid_xml, lower_xml, read_only, act);
                    break;

                case ML.kM_Over:
                    loadVertStk(indent, upper_xml, mid_xml, null, read_only, act);
                    break;


                // The SubSup middle row is the placeholder, so _mid_idx and _empty_idx both give 1
                // for this kind.
                case ML.kM_SubSup:

                    loadVertStk(indent, upper_xml, empty_mml, lower_xml, read_only, act);
                    break;


                case ML.kM_Sub:
                    loadVertStk(indent, null, empty_mml, lower_xml, read_only, act);
                    break;


                case ML.kM_Sup_NC:
                    loadVertStk(indent, upper_xml, empty_mml, null, read_only, act);
                    break;


                case ML.kM_Sup:
                    loadVertStk(indent, upper_xml, empty_mml, null, read_only, act);
                    break;


                // Fractions have no middle row, so numerator is index 0 and denominator index 1.
                case ML.kM_Frac:
                case ML.kM_Stacked_Frac:
                    loadVertStk(indent, upper_xml, null, lower_xml, read_only, act);
                    break;


                // A root puts only its upper part on the vertical stack.
                case ML.kM_Root:        //  if only 1 param, then we only have the base/inner
                    string sqrt = ML.getXml_InnerXml(indent, upper_xml );

                    if (sqrt != null)
                    {
                        // When the upper part's inner XML equals ML.kMRoot_Sqrt_raw, it is swapped
                        // for a row holding Entity.Space before being loaded.
                        if (sqrt.Equals(ML.kMRoot_Sqrt_raw))
                        {
                            upper_xml = ML.mrow(ML.mo(Entity.Space), "");
                        }
                    }
                    loadVertStk(indent, upper_xml, null, null, read_only, act);
                    break;


                default:
                    // Any element kind not listed leaves _VertStk as the new stack from a prior
                    // call or null, and only raises a debug assertion.
                    MyDebug.DoAssert(false, "handle all elements here: " + _myXmlElement);
                    break;
            }

            // Base is added before the vertical stack, so it sits at the left in this
            // left-to-right stack.
            if (APP.isValid(base_xml))
            {
                bool _blb = false;
                // The built object is cast to MyStack, so base_xml must build a stack; the flag
                // passed by ref is not read afterwards.
                _base = (MyStack)ML.MakeFromXml(indent, base_xml, read_only, act, ref _blb);
                if (_base != null)
                {
                    _base.setIsLeaveEmptyBox();
                    myAddChild(indent, _base, false);

                }
            }

            {
                // An empty vertical stack, e.g. when every part string was invalid, is not added
                // as a child.
                if ((_VertStk != null) && (_VertStk.Count != 0))
                {
                    myAddChild(indent, _VertStk, false);
                }
            }
            // base1 is added last, after the vertical stack, so it sits at the right.
            if (APP.isValid(base1_xml))
            {
                bool _blb = false;
                _base1 = (MyStack)ML.MakeFromXml(indent, base1_xml, read_only, act, ref _blb);
                if (_base1 != null)
                {
                    myAddChild(indent, _base1, false);
                }
            }
        }

        // THIS IS THE ONLY COMBO constructor

        public MyComboBase( string indent,
                                string ele_name,
                                string base_xml,
                                string lower_xml,
                                string mid_xml,
                                string upper_xml,
                                string base1_xml,
                                bool read_only,
                                MyTouches act,
                                bool debug_this = false)
            : base(indent + "Combo_: ", "", null, read_only, eStkDir.Horz_LeftRight, eHorzAlign.Center, eVertAlign.Center)
        {
            // Extended after the base call, so only the nested calls see the longer indent.
            indent += "Combo: ";
            myType.SetBit(bClassType.myStack);
            // Checks that this type is one of the MyStack types the Dynamics helper knows.
            MyDebug.DoAssert(Dynamics.is_MyStack_Type(this),
                "The dynamic keyword doesn't work on Mac, so this function MUST include every class derived from MyStack");

            // Must be set before do_ComboBase, because its switch and every index property read
            // _myXmlElement.
            _myXmlElement = ele_name;

            do_ComboBase(indent,
                         base_xml,
                         lower_xml,
                         mid_xml,
                         upper_xml,
                         base1_xml,
                         read_only,
                         act,
                         debug_this);
        }

        /// <summary>
        /// Each non-valid part is skipped, so positions shift: for Under_Over with no upper part,
        /// mid lands at 0 and _mid_idx (1) then points at the lower row.
        /// </summary>
        private void loadVertStk(string indent,         //  bottom/mid/top  are mml strings for the 3 parts of this division
                                string upper_xml,
                                string mid_xml,
                                string lower_xml,
                                bool read_only,
                                MyTouches act,
                                bool debug_this = false)
        {
            // A new stack every call; any stack held before is replaced here, not reused.
            _VertStk = new MyStack(indent, "vertStk", null, read_only, eStkDir.Vert_TopDown, eHorzAlign.Center, eVertAlign.Center);
            // The container itself takes no cursor; the cursor goes into its rows.
            _VertStk.SetNoCursor(indent);

            bool _blb = false;
            // Rows are added top, middle, bottom, which fixes the indices the properties below
            // return.
            if (APP.isValid(upper_xml))
            {
                MyStack _upper = (MyStack)ML.MakeFromXml(indent, upper_xml, read_only, act, ref _blb);
                _VertStk.myAddChild(indent, _upper);
            }
            if (APP.isValid(mid_xml))
            {
                MyStack _mid = (MyStack)ML.MakeFromXml(indent, mid_xml, read_only, act, ref _blb);
                _VertStk.myAddChild(indent, _mid);
            }
            if (APP.isValid(lower_xml))
            {
                MyStack _lower = (MyStack)ML.MakeFromXml(indent, lower_xml, read_only, act, ref _blb);
                _VertStk.myAddChild(indent, _lower);
            }
        }
        /// <summary>
        /// Null is ignored; a stack passes the base marking on to its children, any other object is
        /// flagged directly.
        /// </summary>
        public static void setupBaseColors(MyBase mb)
        {
            if (mb != null)
            {
                if (mb is MyStack)
                {
                    (mb as MyStack).SetKids_Base();
                }
                else
                {
                    mb.isNode_Base = true;
                }
            }
        }

        /// <summary>
        /// Each accessor below returns null when the element kind has no such slot, and its setter
        /// does nothing then; the getter's explicit cast throws if the child at that index is not a
        /// MyStack.
        /// </summary>
        public MyStack _mid
        {
            get
            {
                int idx = _mid_idx;
                if (idx >= 0)
                {
                    return (MyStack)_VertStk.ChildAt(idx);
                }
                return null;
            }
            set
            {
                replaceOnVertStk(_mid_idx, value);
            }
        }

        /// <summary>
        /// Upper script row; index 0 for Root, Sup, Sup_NC and SubSup.
        /// </summary>
        public MyStack _super
        {
            get
            {
                int idx = _super_idx;
                if (idx >= 0)
                {
                    return (MyStack)_VertStk.ChildAt(idx);
                }
                return null;
            }
            set
            {
                replaceOnVertStk(_super_idx, value);
            }
        }

        /// <summary>
        /// Lowest row for Sub and SubSup, found from the current row count.
        /// </summary>
        public MyStack _sub
        {
            get
            {
                int idx = _sub_idx;
                if (idx >= 0)
                {
                    return (MyStack)_VertStk.ChildAt(idx);
                }
                return null;
            }
            set
            {
                replaceOnVertStk(_sub_idx, value);
            }
        }

        /// <summary>
        /// Top row (numerator or over part); index 0 for fractions, Over and Under_Over.
        /// </summary>
        public MyStack _over
        {
            get
            {
                int idx = _over_idx;
                if (idx >= 0)
                {
                    return (MyStack)_VertStk.ChildAt(idx);
                }
                return null;
            }
            set
            {
                replaceOnVertStk(_over_idx, value);
            }
        }
        /// <summary>
        /// Bottom row (denominator or under part), found from the current row count.
        /// </summary>
        public MyStack _under
        {
            get
            {
                int idx = _under_idx;
                if (idx >= 0)
                {
                    return (MyStack)_VertStk.ChildAt(idx);
                }
                return null;
            }
            set
            {
                replaceOnVertStk(_under_idx, value);
            }
        }
        /// <summary>
        /// Placeholder row made from empty_mml in do_ComboBase.
        /// </summary>
        public MyStack _empty
        {
            get
            {
                int idx = _empty_idx;
                if (idx >= 0)
                {
                    return (MyStack)_VertStk.ChildAt(idx);
                }
                return null;
            }
            set
            {
                replaceOnVertStk(_empty_idx, value);
            }
        }

        /// <summary>
        /// Removes the old child first and then adds val at the same index, so the other rows keep
        /// their positions; a negative index leaves the stack untouched.
        /// </summary>
        private void replaceOnVertStk(int idx, MyStack val)
        {
            if (idx >= 0)
            {
                _VertStk.ChildAt(idx).RemoveMe("");
                _VertStk.myAddChild("", val, true, idx);
            }
        }




        /// <summary>
        /// Last row, e.g. 2 for SubSup with [upper, empty, lower] and 1 for Sub with [empty,
        /// lower].
        /// </summary>
        public int _sub_idx
        {
            get
            {
                switch (_myXmlElement)
                {
                    case ML.kM_SubSup:
                    case ML.kM_Sub:
                        return _VertStk.Count - 1;
                    default:
                        return -1;

                }
            }
        }

        /// <summary>
        /// Under has no upper part, so its middle row is index 0; Over and Under_Over put the upper
        /// part at 0 and the middle at 1.
        /// </summary>
        int _mid_idx
        {
            get
            {
                switch (_myXmlElement)
                {
                    case ML.kM_Under_Over: return 1;
                    case ML.kM_Under: return 0;
                    case ML.kM_Over: return 1;
                    case ML.kM_SubSup: return 1;
                    default: return -1;

                }
            }
        }

        /// <summary>
        /// Kinds with an upper script or root part always load it first, so it is index 0.
        /// </summary>
        int _super_idx
        {
            get
            {
                switch (_myXmlElement)
                {
                    case ML.kM_Root:
                    case ML.kM_Sup:
                    case ML.kM_Sup_NC:
                    case ML.kM_SubSup:
                        return 0;
                    default:
                        return -1;

                }
            }
        }

        /// <summary>
        /// Sub's empty row is loaded first (0); Sup, Sup_NC and SubSup put it after the upper part
        /// (1); Root has none.
        /// </summary>
        public int _empty_idx
        {
            get
            {
                switch (_myXmlElement)
                {
                    case ML.kM_Sub:
                        return 0;
                    case ML.kM_Sup:
                        return 1;

                    case ML.kM_Sup_NC:
                        return 1;
                    case ML.kM_SubSup:
                        return 1;

                    case ML.kM_Root:
                        return -1;
                    default:
                        return -1;

                }
            }
        }


        /// <summary>
        /// Numerator or over part, always the first row loaded for these kinds.
        /// </summary>
        public int _over_idx
        {
            get
            {
                switch (_myXmlElement)
                {
                    case ML.kM_Frac:
                    case ML.kM_Stacked_Frac:
                    case ML.kM_Over:
                    case ML.kM_Under_Over:
                        return 0;
                    default:
                        return -1;
                }
            }
        }

        /// <summary>
        /// Uses the row count, e.g. 1 for a fraction [upper, lower] and 2 for Under_Over [upper,
        /// mid, lower].
        /// </summary>
        public int _under_idx

        {
            get
            {
                switch (_myXmlElement)
                {
                    case ML.kM_Stacked_Frac:
                    case ML.kM_Frac:
                    case ML.kM_Under:
                    case ML.kM_Under_Over:
                        return _VertStk.Count - 1;
                    default:
                        return -1;
                }
            }
        }


        /// <summary>
        /// Requires _base to be non-null; the node count is dropped.
        /// </summary>
        public MyNode getFirst_NodeIn_Base()
        {
            return getFirst_NodeIn_Base(out int numNodes);
        }
        /// <summary>
        /// Counts nodes in _base and returns its first child MyNode as reported by GetChild_myNode.
        /// </summary>
        public MyNode getFirst_NodeIn_Base(out int numNodes)
        {
            numNodes = _base.numberOfNodes("");
            MyNode retNode = _base.GetChild_myNode();
            return retNode;
        }

        /// <summary>
        /// Returns the first child of any type, unlike the MyNode lookup above; needs _base
        /// non-null.
        /// </summary>
        public MyBase getFirst_MyBaseIn_Base()
        {
            MyBase retNode = _base.ChildFirst();
            return retNode;
        }

        /// <summary>
        /// Reads _super, so it needs an element kind with a super slot (Root, Sup, Sup_NC, SubSup).
        /// </summary>
        public MyBase getLast_NodeIn_Sup()
        {
            MyBase retNode = _super.GetLastChild_myNode();
            return retNode;
        }


        public MyBase getLast_MyBaseIn_Sup()
        {
            MyBase retNode = _super.ChildLast();
            return retNode;
        }

        /// <summary>
        /// Each non-null stack adds one to wantCnt and, if all its children are selected, one to
        /// gotCnt; e.g. stk1 and stk2 both fully selected with stk3 null gives 2:2, so the combo is
        /// marked selected and true is returned.
        /// </summary>
        public bool checkSel_WholeFunc_base(	string indent,
                                                    MyStack stk1,
                                                    MyStack stk2 = null ,
                                                    MyStack stk3 = null)
        {
            bool retVal = false;
            MyComboBase mc = (MyComboBase)this;
            int wantCnt = 0;
            int gotCnt = 0;
            if (stk1 != null)
            {
                wantCnt++;
                if (MyStack.chkSG_ChildrenSelected(indent, stk1))
                {
                    gotCnt++;
                    if (APP.Debug_Selection)
                        MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}   has all children selcted:  {2}",
                                                  indent,
                                                  mc.namedPtr,
                                                  stk1.namedPtr));
                }
            }
            if (stk2 != null)
            {
                wantCnt++;
                if (MyStack.chkSG_ChildrenSelected(indent, stk2))
                {
                    gotCnt++;
                    if (APP.Debug_Selection)
                        MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}   has all children selcted:  {2}",
                                                indent,
                                                mc.namedPtr,
                                                stk2.namedPtr));
                }
            }
            if (stk3 != null)
            {
                wantCnt++;
                if (MyStack.chkSG_ChildrenSelected(indent, stk3))
                {
                    gotCnt++;
                    if (APP.Debug_Selection)
                        MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}   has all children selcted:  {2}",
                                                indent,
                                                mc.namedPtr,
                                                stk3.namedPtr));
                }
            }

            // Passing no stacks gives 0:0, which this check turns into false.
            if ((wantCnt != 0) &&
                (wantCnt == gotCnt))
            {
                if (APP.Debug_Selection)
                    MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}   has all children's children selcted   want:got {2}:{3}",
                                            indent,
                                            mc.namedPtr,
                                            wantCnt,
                                            gotCnt));

                // This branch only writes a debug line when selection debugging is on; it does not
                // change the result.
                if ((mc is MyMroot) &&
                    (MyStack.chkSG_ChildrenSelected(indent, stk2)))
                {
                    if (APP.Debug_Selection)
                        MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}   has all children selcted:  {2}",
                                                indent,
                                                mc.namedPtr,
                                                stk2.namedPtr));
                }

                mc.setIsSelected();

                retVal = true;
            }
            return retVal;

        }

        /// <summary>
        /// Same counting as the selection check, but there is no zero guard: with all three stacks
        /// null, 0 equals 0, so the combo is marked deleted and true is returned.
        /// </summary>
        public bool checkDelete_WholeFunc_base(	string indent,
                                                        MyStack stk1,
                                                        MyStack stk2 = null,
                                                        MyStack stk3 = null)
        {
            bool retVal = false;
            MyComboBase mc = (MyComboBase)this;
            int wantCnt = 0;
            int gotCnt = 0;
            if (stk1 != null)
            {
                wantCnt++;
                if (MyStack.chkSG_ChildrenDeleted(indent, stk1))
                {
                    gotCnt++;
                }
            }
            if (stk2 != null)
            {
                wantCnt++;
                if (MyStack.chkSG_ChildrenDeleted(indent, stk2))
                {
                    gotCnt++;
                }
            }

            if (stk3 != null)
            {
                wantCnt++;
                if (MyStack.chkSG_ChildrenDeleted(indent, stk3))
                {
                    gotCnt++;
                }
            }
            if (wantCnt == gotCnt)
            {
                mc.setIsDeleted();
                retVal = true;
            }
            return retVal;

        }

        /// <summary>
        /// Hides the base member with new rather than overriding it and returns the base text
        /// unchanged.
        /// </summary>
        new public string DumpExtraStuff()
        {
            string result = base.DumpExtraStuff();

            return result;
        }
        #region "Equal Methods"
        /// <summary>
        /// Runtime types must match exactly, so two different derived kinds never compare equal
        /// even if their contents match; only then is the recursive comparison run.
        /// </summary>
        public override bool isEqualTo(string indent, MyBase n)
        {
            bool retVal = false;

            if (this.GetType() == n.GetType())
            {
                retVal = isEqualTo_recurse(indent + "    ", n);
            }

            return retVal;
        }
        #endregion



        /// <summary>
        /// Stack parts get no cursor of their own; parts that are not MyStack and null parts are
        /// skipped by the conditional casts.
        /// </summary>
        public static void setupCursorEtc(string indent,
                                                string name,
                                                MyBase empty,
                                                MyBase top_element,
                                                MyBase base_element,
                                                MyBase bottom_element,
                                                MyBase base1_element = null,
                                                MyBase empty1 = null)
        {
            (base_element as MyStack)?.SetNoCursor(indent);
            (base1_element as MyStack)?.SetNoCursor(indent);
            (top_element as MyStack)?.SetNoCursor(indent);
            (bottom_element as MyStack)?.SetNoCursor(indent);

            // Only top, base and bottom get a saved name; base1_element does not.
            if (top_element != null) top_element.savedOriginalName = "top";
            if (base_element != null) base_element.savedOriginalName = "base";
            if (bottom_element != null) bottom_element.savedOriginalName = "bottom";
            setupEmpty(indent, empty);

            setupEmpty(indent, empty1);
        }

        /// <summary>
        /// Turns off the cursor through the whole subtree of the empty part; a null argument does
        /// nothing.
        /// </summary>
        private static void setupEmpty(string indent, MyBase empty)
        {
            empty?.SetNoCursor_recur(indent);
        }

    }
}
