/*
 * Builds three kinds of editable math layout from MathML on top of MyComboBase, which holds the
 * part stacks: a base with parts below and above, a fraction (plus MyStacked, the same fraction
 * with its bar borders cleared), and an nth root. Each constructor lets the base class parse the
 * part XML and reports isNull when no part came through. Otherwise it fills each missing part with
 * an empty-box mrow, rebuilds through do_ComboBase, sets fixedXml, and then flags the parts and
 * calls setScalingCursors. getXml writes the parts back in MathML child order, getCursorOptions
 * picks up/down moves between parts, and xml2str turns the parts into linear text through
 * EqParser.xml2Str_recur.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;

using DebugStuff;
using static DebugStuff.Global;
using static DebugStuff.MyDebug;

namespace FenvaTra
{
    public class MyUnderOver : MyComboBase {
        static private string kDebugName {
            get { return "MyUnderOver"; } }
        //^ ---- public functions ----
        public string SS_NamedPtr { get { return AddLeading_Hex(kDebugName, myInstance); } }
        /// <summary>
        /// Shared counter for all MyUnderOver objects: each new object copies the current value
        /// into myInstance and then bumps it, so the first gets 1 and the second gets 2.
        /// SS_NamedPtr shows that number beside the debug name.
        /// </summary>
        static public int instance = 1;
        private int myInstance = instance++;

        /// <summary>
        /// The base constructor parses the part XML before this body runs. isNull is true only when
        /// all three parts failed to appear, and then nothing else is set up. fixedXml is only ever
        /// set to true here, so a caller that passes false learns whether any part had to be filled
        /// in.
        /// </summary>
        public MyUnderOver(string indent, string ele_name, string mid_xml, string under_xml, string over_xml,
                bool read_only, MyTouches act, ref bool fixedXml, out bool isNull, bool debug_this):
                base(indent + kDebugName + ": ", ele_name, "", under_xml, mid_xml, over_xml, "", read_only, act, false) {
            // Do NOT change any MathML, since it will invaliate the Derives and nrchecks that are done above.
            isNull = false;
            indent = indent + kDebugName + ": ";
            if (_mid == null && _under == null && _over == null) {
                isNull = true;
                return;
            }
            // With one or two parts missing, each missing one gets an empty-box mrow with no
            // cursor on either side. do_ComboBase then rebuilds all three parts, reusing the
            // original XML for the parts that were present. For example, mid and over present but
            // under missing gives an under part holding a single empty box.
            if (_mid == null || _under == null || _over == null) {
                MyDebug.DPrint($"{indent} Fixing func:  {namedPtr}");
                if (_mid == null) {
                    mid_xml = "<mrow my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\"><mo>@@EmptyBox;</mo></mrow>";
                }
                if (_under == null) {
                    under_xml = "<mrow my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\"><mo>@@EmptyBox;</mo></mrow>";
                }
                if (_over == null) {
                    over_xml = "<mrow my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\"><mo>@@EmptyBox;</mo></mrow>";
                }
                do_ComboBase(indent + kDebugName + ": ", "", under_xml, mid_xml, over_xml, "",
                    read_only, act, debug_this);
                fixedXml = true;
            }

            _mid?.setLB_NamedPtr("myunderover_");
            _under?.setLB_NamedPtr("under_");
            _over?.setLB_NamedPtr("over_");

            // Only parts that are MyStack objects are told to leave editable space; parts of other
            // types are left as they are.
            if (_mid is MyStack) (_mid as MyStack)?.setIsLeaveEditableSpace();
            if (_under is MyStack) (_under as MyStack)?.setIsLeaveEditableSpace();
            if (_over is MyStack) (_over as MyStack)?.setIsLeaveEditableSpace();

            setScalingCursors(indent);
        }
        public override bool checkSel_WholeFunc(string indent) { return checkSel_WholeFunc_base(indent, _mid, _under, _over); }
        public override bool checkDelete_WholeFunc(string indent) { return checkDelete_WholeFunc_base(indent, _mid, _under, _over); }

        /// <summary>
        /// Re-applies the layout roles. The base gets its colours unless the element is msup_nc,
        /// the under and over stacks are marked as under and over children, and setupCursorEtc
        /// receives the parts in its slots. Last, the three stacks themselves are set to take no
        /// cursor.
        /// </summary>
        public override void setScalingCursors(string indent) {
            if (_myXmlElement != "msup_nc") setupBaseColors(_base);
            _under?.SetKids_Under();
            _over?.SetKids_Over();
            setupCursorEtc(indent, _myXmlElement, _empty, _over, _mid, _under, null, null);
            _mid?.SetNoCursor(indent);
            _under?.SetNoCursor(indent);
            _over?.SetNoCursor(indent);
        }

        /// <summary>
        /// Writes mid, then under, then over, which is the child order MathML uses for munderover,
        /// and wraps them in the element's own tag with attrs. A missing part adds nothing.
        /// </summary>
        public override string getXml(string indent, string attrs, bool no_color_pos = false, bool innerOnly = false, bool no_shapes = false) {
            string middle = "";
            if (_mid != null) { middle += _mid.getXml(indent, no_color_pos, innerOnly, no_shapes); }
            if (_under != null) { middle += _under.getXml(indent, no_color_pos, innerOnly, no_shapes); }
            if (_over != null) { middle += _over.getXml(indent, no_color_pos, innerOnly, no_shapes); }
            return ML.CreateXml(middle, _myXmlElement, attrs);
        }
        public override void getCursorOptions(string indent, MyBase _cur_cursor,
                out MyBase left, out MyBase right, out MyBase up, out MyBase down) {
            left = right = up = down = null;
            MyBase baseM = _base?.GetCursorFar_stk(indent, eCursorLoc.Right);
            MyBase baseM1 = _base1?.GetCursorFar_stk(indent, eCursorLoc.Right);
            MyBase mid = _mid?.GetCursorFar_stk(indent, eCursorLoc.Right);
            MyBase super = _super?.GetCursorFar_stk(indent, eCursorLoc.Right);
            MyBase sub = _sub?.GetCursorFar_stk(indent, eCursorLoc.Right);
            MyBase over = _over?.GetCursorFar_stk(indent, eCursorLoc.Right);
            MyBase under = _under?.GetCursorFar_stk(indent, eCursorLoc.Right);
            MyBase empty = _empty?.GetCursorFar_stk(indent, eCursorLoc.Right);
            // Only up and down are ever set. From inside the over part, down goes to the far-right
            // cursor spot of the under part; from anywhere else, up goes to the far-right spot of
            // the over part. left and right stay null.
            if (_over.Is_In(indent, _cur_cursor)) { down = under; return; }
            up = over;
        }

        /// <summary>
        /// Converts mid, over and under in that order, each by turning its own getXml output back
        /// into an XML element for EqParser.xml2Str_recur. The first failure stops the rest, and
        /// nothing is appended. On success the mid is followed by a pair with under first: mid
        /// "sum", under "i=1" and over "n" give "sum((i=1), (n))".
        /// </summary>
        public override bool xml2str(string indent, XmlNode xE, StringBuilder retSB, bool debug_this) {
            StringBuilder numer = new StringBuilder();
            StringBuilder denom = new StringBuilder();
            StringBuilder mid = new StringBuilder();
            bool retBool = true;
            if (!EqParser.xml2Str_recur(indent, ML.Get_XmlDocElement(indent, _mid?.getXml(indent)), mid)) {
                retBool = false;
            }
            if (retBool) {
                if (!EqParser.xml2Str_recur(indent, ML.Get_XmlDocElement(indent, _over?.getXml(indent)), numer)) {
                    retBool = false;
                }
            }
            if (retBool) {
                if (!EqParser.xml2Str_recur(indent, ML.Get_XmlDocElement(indent, _under?.getXml(indent)), denom)) {
                    retBool = false;
                }
            }
            if (retBool) {
                mid.Append("((" + denom?.ToString() + "), (" + numer?.ToString() + "))");
                retSB?.Append(mid?.ToString());
            }
            return retBool;
        }
    } //^ MyUnderOver

    //^ Math_Fraction
    public class MyStacked : MyFrac {
        static private string kDebugName {
            get { return "mstacked"; } }
        //^ ---- public functions ----
        public string SS_NamedPtr { get { return AddLeading_Hex(kDebugName, myInstance); } }
        /// <summary>
        /// MyStacked keeps its own counter apart from MyFrac's. Because MyFrac's field initializers
        /// also run, building one MyStacked advances both counters, and its SS_NamedPtr number
        /// counts stacked fractions only.
        /// </summary>
        static public int instance = 1;
        private int myInstance = instance++;
        //^ ---- public functions ----
        public MyStacked(string indent, string ele_name, string numer_xml, string denom_xml, bool read_only, 
                MyTouches act, ref bool fixedXml, out bool isNull, bool debug_this):
                base(indent, ele_name, numer_xml, denom_xml, read_only, act, ref fixedXml, out isNull, debug_this) {
            // The base MyFrac constructor sets a bottom border on the numerator and a top border
            // on the denominator, which draws the fraction bar. Clearing all borders here after it
            // runs gives the stacked form with no bar. A stacked fraction with both parts missing
            // has neither (isNull), so there is nothing to clear.
            _numer?.setBorderType(eBorderType.none, eBorderType.none, eBorderType.none, eBorderType.none);
            _denom?.setBorderType(eBorderType.none, eBorderType.none, eBorderType.none, eBorderType.none);
        } //^ MyStacked
    } //^ MyStacked

    //^ Math_Fraction
    public class MyFrac : MyComboBase {
        static private string kDebugName {
            get { return "mfrac"; } }
        //^ ---- public functions ----
        public string SS_NamedPtr { get { return AddLeading_Hex(kDebugName, myInstance); } }
        //^ ---- Add Defs here ----
        public MyStack _numer {
            // The numerator lives in the base class's over slot and the denominator in its under
            // slot. Code written against _over/_under, such as getCursorOptions and xml2str,
            // therefore works on the same two stacks.
            get { return _over; }
            set { _over = value; } }
        public MyStack _denom {
            get { return _under; }
            set { _under = value; } }
        //^ ---- public variables / classes ----
        static public int instance = 1;
        private int myInstance = instance++;
        //^ ---- public functions ----
        public MyFrac(string indent, string ele_name, string numer_xml, string denom_xml, bool read_only, 
                MyTouches act, ref bool fixedXml, out bool isNull, bool debug_this):
                base(indent + kDebugName + ": ", ele_name, "", denom_xml, "", numer_xml, "", read_only, act, false) {
            // Do NOT change any MathML, since it will invaliate the Derives and nrchecks that are done above.
            isNull = false;
            indent = indent + kDebugName + ": ";
            // Set before the null check, so even a fraction reported as null carries half of the
            // superscript extra margin.
            ExtraMargin_X = SysConst.kSupExtraMargin_X / 2;
            // isNull is set only when both parts are missing; a single missing part is filled in
            // below instead.
            if (_numer == null && _denom == null) {
                isNull = true;
                return;
            }
            // Fills a missing numerator or denominator with an empty-box mrow and rebuilds both
            // through do_ComboBase. The denominator is passed before the numerator, in the same
            // slots as the base() call.
            if (_numer == null || _denom == null) {
                MyDebug.DPrint($"{indent} Fixing func:  {namedPtr}");
                if (_numer == null) {
                    numer_xml = "<mrow my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\"><mo>@@EmptyBox;</mo></mrow>";
                }
                if (_denom == null) {
                    denom_xml = "<mrow my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\"><mo>@@EmptyBox;</mo></mrow>";
                }
                do_ComboBase(indent + kDebugName + ": ", "", denom_xml, "", numer_xml, "", read_only, act, debug_this);
                fixedXml = true;
            }

            _numer?.setLB_NamedPtr("numer_");
            _denom?.setLB_NamedPtr("denom_");

            // These flags are applied only when both stacks exist. Each stack is marked as
            // numerator or denominator, keeps an empty box when cleared, cannot be deleted on its
            // own, and takes no cursor itself.
            if (_numer != null && _denom != null) {
                _numer.isNumerStk = true;
                _denom.isDenomStk = true;
                _numer.setIsLeaveEmptyBox();
                _denom.setIsLeaveEmptyBox();
                _numer.setnoDelete();
                _denom.setnoDelete();
                _numer._myAttr.no_cursor = true;
                _denom._myAttr.no_cursor = true;
                // Only the first border argument is set: a bottom border on the numerator and a
                // top border on the denominator. MyStacked later clears both.
                _numer.setBorderType(eBorderType.Bottom, eBorderType.none, eBorderType.none, eBorderType.none);
                _denom.setBorderType(eBorderType.Top, eBorderType.none, eBorderType.none, eBorderType.none);
                // These two borders are the fraction bar, drawn in the text colour.
                _numer._myBorderColor = _denom._myBorderColor = SysConst.kDef_Node_FontColor;
                _numer._myBorderLineWidth = _denom._myBorderLineWidth = SysConst.kDef_Func_LineWidth;
            }

            setScalingCursors(indent);
        }

        /// <summary>
        /// Does nothing unless both parts exist. Otherwise it marks each stack's children as
        /// fraction children, passes the numerator in the over slot and the denominator in the
        /// under slot of setupCursorEtc, and keeps the stacks themselves from taking the cursor.
        /// </summary>
        public override void setScalingCursors(string indent) {
            if (_numer != null && _denom != null) {
                _numer.SetKids_Fraction(indent);
                _denom.SetKids_Fraction(indent);
                setupCursorEtc(indent, _myXmlElement, null, _numer, null, _denom, null, null);
                _numer?.SetNoCursor(indent);
                _denom?.SetNoCursor(indent);
            }
        }
        /// <summary>
        /// Both one-tests delegate to Math_isEqual_1 on the part without a null check, so the
        /// fraction's parts must exist when they are called.
        /// </summary>
        public bool isNumer_One(string indent) {
            return _numer.Math_isEqual_1(indent);
        }
        public bool isDenom_One(string indent) {
            return _denom.Math_isEqual_1(indent);
        }
        /// <summary>
        /// True only when the denominator exists and holds exactly one node, and that node is
        /// empty. A denominator with two or more nodes counts as not empty. numberOfNodes returns
        /// the count and fills firstNode.
        /// </summary>
        public bool isDenom_Empty(string indent) {
            if (_denom == null) return false;
            if (_denom != null) {
                MyNode firstNode = null;
                int numNodes = _denom.numberOfNodes("", ref firstNode);
                if (numNodes == 1) return firstNode.isEmpty;
            }
            return false;
        }
        /// <summary>
        /// True only when both parts equal 1, as in 1/1. For 2/1 the numerator test fails and
        /// short-circuit skips the denominator test.
        /// </summary>
        public bool isOneOverOne(string indent) {
            return isNumer_One(indent) && isDenom_One(indent);
        }
        /// <summary>
        /// The whole-function selection and deletion checks cover the numerator and denominator
        /// only; the third slot is null.
        /// </summary>
        public override bool checkSel_WholeFunc(string indent) { return checkSel_WholeFunc_base(indent, _numer, _denom, null); }
        public override bool checkDelete_WholeFunc(string indent) { return checkDelete_WholeFunc_base(indent, _numer, _denom, null); }
        //^ This is called when a MyText in the denom is being deleted, so we check to see if we should replace the whole
        //^   thing with the numerator, ie[@#1/@#2] - > [@#1].
        public bool checkDelete_WholeFunc(string indent, MyBase delete_this, out MyBase replace_with) {
            replace_with = null;
            // All three conditions must hold: the item is an empty box, the denominator has
            // exactly one child, and that child is this item. Then the fraction should be replaced
            // by the numerator stack. In any other case replace_with stays null and false is
            // returned.
            if (delete_this.isEmptyBox && _denom.Count == 1 && delete_this == _denom.ChildFirst()) {
                replace_with = _numer;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Writes the numerator, then the denominator, the child order of MathML mfrac. A missing
        /// part contributes a null string, which adds nothing.
        /// </summary>
        public override string getXml(string indent, string attrs, bool no_color_pos = false, bool innerOnly = false, bool no_shapes = false) {
            string middle = "";
            middle += _numer?.getXml(indent, no_color_pos, innerOnly, no_shapes);
            middle += _denom?.getXml(indent, no_color_pos, innerOnly, no_shapes);
            return ML.CreateXml(middle, _myXmlElement, attrs);
        }
        public override void getCursorOptions(string indent, MyBase _cur_cursor,
                out MyBase left, out MyBase right, out MyBase up, out MyBase down) {
            left = right = up = down = null;
            MyBase baseM = _base?.GetCursorFar_stk(indent, eCursorLoc.Right);
            MyBase baseM1 = _base1?.GetCursorFar_stk(indent, eCursorLoc.Right);
            MyBase mid = _mid?.GetCursorFar_stk(indent, eCursorLoc.Right);
            MyBase super = _super?.GetCursorFar_stk(indent, eCursorLoc.Right);
            MyBase sub = _sub?.GetCursorFar_stk(indent, eCursorLoc.Right);
            MyBase over = _over?.GetCursorFar_stk(indent, eCursorLoc.Right);
            MyBase under = _under?.GetCursorFar_stk(indent, eCursorLoc.Right);
            MyBase empty = _empty?.GetCursorFar_stk(indent, eCursorLoc.Right);
            // From the numerator, down goes to the far-right spot of the denominator; from the
            // denominator, up goes to the numerator's. From neither part, all four directions stay
            // null.
            if (_over.Is_In(indent, _cur_cursor)) { down = under; return; }
            if (_under.Is_In(indent, _cur_cursor)) { up = over; return; }
        }

        /// <summary>
        /// Converts the numerator, then the denominator; if the numerator fails, the denominator is
        /// not tried and nothing is appended. On success each part is wrapped in parentheses: "a+b"
        /// over "2" gives "((a+b)/(2))".
        /// </summary>
        public override bool xml2str(string indent, XmlNode xE, StringBuilder retSB, bool debug_this) {
            StringBuilder numer = new StringBuilder();
            StringBuilder denom = new StringBuilder();
            bool retBool = true;
            if (!EqParser.xml2Str_recur(indent, ML.Get_XmlDocElement(indent, _over.getXml(indent)), numer)) {
                retBool = false;
            }
            if (retBool && !EqParser.xml2Str_recur(indent, ML.Get_XmlDocElement(indent, _under.getXml(indent)), denom)) {
                retBool = false;
            }
            if (retBool) {
                retSB.Append("((" + numer.ToString() + ")/(" + denom.ToString() + "))");
            }
            return retBool;
        }
    } //^ MyFrac

    /// <summary>
    /// nth root: the radicand sits in the base class's _base1 slot, also reached as _radical, and
    /// the index sits in _super, also reached as _root and _mroot.
    /// </summary>
    public class MyMroot : MyComboBase {
        static private string kDebugName {
            get { return "MyMroot"; } }
        //^ ---- public functions ----
        public string SS_NamedPtr { get { return AddLeading_Hex(kDebugName, myInstance); } }
        //^ ---- Add Defs here ----
        public MyStack _radical {
            get { return _base1; }
            set { _base1 = value; } }
        public MyStack _root {
            get { return _super; }
            set { _super = value; } }

        //^ ---- public variables / classes ----
        static public int instance = 1;
        private int myInstance = instance++;
        //^ ---- public functions ----
        public MyMroot(string indent, string ele_name, string radical_xml, string root_xml, bool read_only,
                 MyTouches act, ref bool fixedXml, out bool isNull, bool debug_this):
                base(indent + kDebugName + ": ", ele_name, "", "", "", root_xml, radical_xml, read_only, act, false) {
            // Do NOT change any MathML, since it will invaliate the Derives and nrchecks that are done above.
            isNull = false;
            indent = indent + kDebugName + ": ";
            // isNull is set only when both the radicand and the index are missing.
            if (_base1 == null && _super == null) {
                isNull = true;
                return;
            }
            // A single missing part is replaced by an empty-box mrow, and the whole root is
            // rebuilt with the index and radicand in the same slots as the base() call.
            if (_base1 == null || _super == null) {
                MyDebug.DPrint($"{indent} Fixing func:  {namedPtr}");
                if (_base1 == null) {
                    radical_xml = "<mrow my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\"><mo>@@EmptyBox;</mo></mrow>";
                }
                if (_super == null) {
                    root_xml = "<mrow my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\"><mo>@@EmptyBox;</mo></mrow>";
                }
                // do_ComboBase builds the radical anew, so a radical already built comes off first.
                _base1?.RemoveMe(indent);
                do_ComboBase(indent + kDebugName + ": ", "", "", "", root_xml, radical_xml, read_only, act, debug_this);
                fixedXml = true;
            }

            _super?.setLB_NamedPtr("root_");
            _base1?.setLB_NamedPtr("radical_");

            // The index gets a margin of 5 by 0.
            if (_super != null) {
                _super.myMargins = new MySize(5, 0);
            }
            // The radicand's horizontal margin depends on the platform: 8 on Mac, 15 on Windows
            // and 10 elsewhere, with 2 vertically and an inner margin of 1 by 0.
            if (_base1 != null) {
                int new_x;
                if (APP.isMAC)
                    new_x = 8;
                else if (APP.isWin)
                    new_x = 15;
                else
                    new_x = 10;
                _base1.myMargins = new MySize(new_x, 2);
                _base1.myInnerMargins = new MySize(1, 0);
            }
            // The fix-up above leaves both parts in place, so _root is not null here.
            _root.checkAnySelected = true;
            // The index keeps editable space, and the radicand keeps an empty box when cleared.
            _root?.setIsLeaveEditableSpace();
            _base1?.setIsLeaveEmptyBox();
            setScalingCursors(indent);
            // This runs after setScalingCursors, which sets the _VertStk font scaler to 0.5, and
            // overrides it to 0.85. A freshly built root therefore ends at 0.85, while a later
            // call to setScalingCursors alone leaves 0.5.
            _VertStk?.SetAttr_FontScaler(indent, 0.85f);
            if (APP.Debug_Selection) DumpAll(indent + "mroot: ");
        }
        public override bool checkSel_WholeFunc(string indent) { return checkSel_WholeFunc_base(indent, _base1, _root, null); }
        public override bool checkDelete_WholeFunc(string indent) { return checkDelete_WholeFunc_base(indent, _base1, _root, null); }

        /// <summary>
        /// Marks the index and any _empty stack as superscript children and makes both parts leave
        /// editable space. It then calls ML.AddSqrtLines for this element, passes the index and
        /// radicand to setupCursorEtc, and keeps the stacks themselves from taking the cursor.
        /// </summary>
        public override void setScalingCursors(string indent) {
            _super?.SetKids_Super();
            _empty?.SetKids_Super();
            _base1?.setIsLeaveEditableSpace();
            _super?.setIsLeaveEditableSpace();
            ML.AddSqrtLines(indent, this, false);
            setupCursorEtc(indent, _myXmlElement, _empty, _super, null, null, _base1, null);
            _VertStk?.SetAttr_FontScaler(indent, 0.5f);
            _base1?.SetNoCursor(indent);
            _super?.SetNoCursor(indent);
        }

        /// <summary>
        /// Read-only alias for the same stack as _root.
        /// </summary>
        public MyStack _mroot {
            get { return _super; }
        }

        /// <summary>
        /// Serializes the index and, when its inner XML equals ML.kMRoot_Space_raw exactly, swaps
        /// the whole index for an mrow around ML.kMRoot_Sqrt_xml. Any other content, or a null
        /// inner XML, is returned as written. getXml and xml2str both go through here, so both see
        /// the swap.
        /// </summary>
        private string get_super_xml(string indent, bool no_color_pos = false, bool innerOnly = false, bool no_shapes = false) {
            string _sup_xml = _super.getXml(indent, no_color_pos, innerOnly, no_shapes);
            string _sup_xml_innerXml = ML.getXml_InnerXml(indent, _sup_xml);
            if (_sup_xml_innerXml != null && _sup_xml_innerXml.Equals(ML.kMRoot_Space_raw)) {
                _sup_xml = ML.mrow(ML.kMRoot_Sqrt_xml);
            }
            return _sup_xml;
        }
        /// <summary>
        /// Writes the radicand first, then the index, the child order of MathML mroot.
        /// </summary>
        public override string getXml(string indent, string attrs, bool no_color_pos = false, bool innerOnly = false, bool no_shapes = false) {
            string middle = "";
            if (_base1 != null) { middle += _base1?.getXml(indent, no_color_pos, innerOnly, no_shapes); }
            if (_super != null) { middle += get_super_xml(indent); }
            return ML.CreateXml(middle, _myXmlElement, attrs);
        }
        public override void getCursorOptions(string indent, MyBase _cur_cursor,
                out MyBase left, out MyBase right, out MyBase up, out MyBase down) {
            // All four directions stay null, so this element offers no up/down moves between
            // radicand and index.
            left = right = up = down = null;
            MyBase baseM = _base?.GetCursorFar_stk(indent, eCursorLoc.Right);
            MyBase baseM1 = _base1?.GetCursorFar_stk(indent, eCursorLoc.Right);
            MyBase mid = _mid?.GetCursorFar_stk(indent, eCursorLoc.Right);
            MyBase super = _super?.GetCursorFar_stk(indent, eCursorLoc.Right);
            MyBase sub = _sub?.GetCursorFar_stk(indent, eCursorLoc.Right);
            MyBase over = _over?.GetCursorFar_stk(indent, eCursorLoc.Right);
            MyBase under = _under?.GetCursorFar_stk(indent, eCursorLoc.Right);
            MyBase empty = _empty?.GetCursorFar_stk(indent, eCursorLoc.Right);
        }

        /// <summary>
        /// Converts the radicand, then the index through get_super_xml, stopping at the first
        /// failure with nothing appended. On success the root is written as a fractional power:
        /// radicand "x" with index "3" gives "(x)^(1/(3))".
        /// </summary>
        public override bool xml2str(string indent, XmlNode xE, StringBuilder retSB, bool debug_this) {
            StringBuilder baseStr = new StringBuilder();
            StringBuilder superStr = new StringBuilder();
            bool retBool = true;
            if (!EqParser.xml2Str_recur(indent, ML.Get_XmlDocElement(indent, _base1.getXml(indent)), baseStr)) {
                retBool = false;
            }
            if (retBool && !EqParser.xml2Str_recur(indent, ML.Get_XmlDocElement(indent, get_super_xml(indent)), superStr)) {
                retBool = false;
            }
            if (retBool) {
                retSB.Append("(" + baseStr?.ToString() + ")^(1/(" + superStr?.ToString() + "))");
            }
            return retBool;
        }
    } //^ MyMroot
} //^ namespace
