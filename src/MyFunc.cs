/*
 * Models five equation script layouts as subclasses of MyComboBase: subscript, superscript,
 * sub-and-superscript, underscript and overscript. Each class fills only its own parts, either
 * base/sub/super or mid/under/over. Each constructor lets the base class build the parts from XML
 * strings and reports isNull when every needed part is missing. Otherwise it swaps an empty-box
 * MathML row in for any missing part, rebuilds through do_ComboBase, raises fixedXml, then labels
 * and flags the parts and ends with setScalingCursors. getXml writes the parts back in MathML
 * child order, getCursorOptions picks up/down moves between parts, and xml2str turns the parts
 * into linear text through EqParser.
 */
using System.Text;
using DebugStuff;

namespace FenvaTra
{
    public class MySub : MyComboBase
    {

        /// <summary>
        /// Label added to the indent string passed down for debug output, and the name used in
        /// SS_NamedPtr.
        /// </summary>
        static string kDebugName { get { return "MySub"; } }

        /// <summary>
        /// Debug label made from the class name and this object's instance number; the formatting
        /// is left to Global.AddLeading_Hex.
        /// </summary>
        public string SS_NamedPtr { get { return Global.AddLeading_Hex(kDebugName, myInstance); } }

        /// <summary>
        /// Public name for the inherited _sub part; setting it replaces the part directly and does
        /// not rerun setScalingCursors.
        /// </summary>
        public MyStack _subscript
        {
            set { _sub = value; }
            get { return _sub; }
        }

        /// <summary>
        /// Each object takes the current counter value and then bumps it, so the first MySub built
        /// gets 1 and the second gets 2.
        /// </summary>
        private int myInstance = instance++;
        /// <summary>
        /// Each class declares its own static counter, so MySub, MySup and the others number their
        /// objects separately.
        /// </summary>
        public static int instance = 1;

        /// <summary>
        /// Builds a subscript from base and subscript XML. isNull is always assigned; fixedXml is
        /// only ever set to true here and never cleared, so one flag passed through several
        /// constructions shows whether any of them patched its XML.
        /// </summary>
        public MySub(string indent, string ele_name, string base_xml, string sub_xml, bool read_only, MyTouches act, ref bool fixedXml, out bool isNull, bool debug_this)
            : base(indent + kDebugName + ": ", ele_name, base_xml, sub_xml, "", "", "", read_only, act, debug_this: false)
        {
            isNull = false;
            // The local indent now carries the same class prefix the base constructor got, so
            // later debug output is tagged the same way.
            indent = indent + kDebugName + ": ";
            // MySub, MySup, MySubSup and MyUnder set this extra horizontal margin; MyOver does
            // not.
            ExtraMargin_X = SysConst.kSupExtraMargin_X;

            // Both parts failed to build: isNull is raised and the method returns before any
            // labelling or cursor setup.
            if (_base == null && _sub == null) { isNull = true; return; }
            // Exactly one part is missing. For example, base "x" with a subscript that failed to
            // build becomes x with an empty box as its subscript.
            if (_base == null || _sub == null)
            {
                MyDebug.DPrint(Global.sprintf(
                    "{0} Fixing func:  {1}", indent, namedPtr));

                // The placeholder is one mrow wrapping an @@EmptyBox; operator; only the null
                // part's XML is replaced, and the other part keeps its original text.
                if (_base == null) base_xml = "<mrow my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\"><mo>@@EmptyBox;</mo></mrow>";
                if (_sub == null) sub_xml = "<mrow my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\"><mo>@@EmptyBox;</mo></mrow>";

                // Rebuilds every part from the patched XML; this call passes the caller's
                // debug_this, while the base constructor call above always gets false.
                do_ComboBase(indent + kDebugName + ": ", base_xml, sub_xml, "", "", "",
                    read_only, act, debug_this);
                fixedXml = true;
            }

            // Labels each built part for debug naming; the null-conditional skips any part that
            // was not built.
            _base?.setLB_NamedPtr("msub_");
            _sub?.setLB_NamedPtr("sub_");
            _super?.setLB_NamedPtr("super_");

            // Only parts that are MyStack instances get setIsLeaveEmptyBox; the is-check skips
            // parts of any other type.
            if (_base is MyStack) (_base as MyStack)?.setIsLeaveEmptyBox();
            if (_sub is MyStack) (_sub as MyStack)?.setIsLeaveEmptyBox();
            if (_super is MyStack) (_super as MyStack)?.setIsLeaveEmptyBox();

            // Applies set_No_redLineDelete_recur to _empty and its children; of the five classes,
            // only MySub does this.
            _empty?.set_No_redLineDelete_recur();
            // Outer and inner margins are zeroed before setScalingCursors runs, so the layout it
            // sets up starts without padding.
            myMargins = new MySize(0, 0);
            myInnerMargins = new MySize(0, 0);
            // Must run last, after any rebuild by do_ComboBase, so it works on the final, labelled
            // and flagged parts.
            setScalingCursors(indent);
        }

        /// <summary>
        /// Hands the shared base-class check the two parts of a subscript; the third slot is null
        /// because there is no superscript.
        /// </summary>
        public override bool checkSel_WholeFunc(string indent)
        {
            return checkSel_WholeFunc_base(indent, _base, _sub, null);
        }

        /// <summary>
        /// Same shared delete check, given the base and subscript only.
        /// </summary>
        public override bool checkDelete_WholeFunc(string indent)
        {
            return checkDelete_WholeFunc_base(indent, _base, _sub, null);
        }

        /// <summary>
        /// Handles deleting an empty box that is the subscript's only child: replace_with becomes
        /// _base and true is returned, so x with an empty-box subscript collapses to x. Every other
        /// case returns false with replace_with null. delete_this and _sub are dereferenced, so
        /// neither may be null.
        /// </summary>
        public bool checkDelete_WholeFunc(string indent, MyBase delete_this, out MyBase replace_with)
        {
            replace_with = null;
            if (delete_this.isEmptyBox
                && _sub.Count == 1 && delete_this == _sub.ChildFirst())
            {
                replace_with = _base;
                return true;
            }
            return false;
        }

        public override void setScalingCursors(string indent)
        {
            // Base colouring is skipped only for the msup_nc element name, which MySup sets for
            // its no-colour form.
            if (_myXmlElement != "msup_nc") setupBaseColors(_base);

            // Gives the subscript's children, and _empty's, subscript treatment before the cursor
            // setup reads them.
            _sub?.SetKids_Sub();
            _empty?.SetKids_Sub();

            // Parts are passed by position: _empty, _super, _base, _sub. MySup and MySubSup use
            // the same order, and MyUnder and MyOver put _over, _mid and _under in those slots.
            setupCursorEtc(indent, _myXmlElement, _empty,
                _super, _base, _sub, null, null);

            // SetNoCursor runs after setupCursorEtc, so whatever it sets on the base and subscript
            // is not undone by that call.
            _base?.SetNoCursor(indent);
            _sub?.SetNoCursor(indent);
        }

        /// <summary>
        /// Writes the base and then the subscript, the child order MathML msub expects, and wraps
        /// them in the element named by _myXmlElement with attrs. A null part is left out, which
        /// would move the other child into the first position.
        /// </summary>
        public override string getXml(string indent, string attrs,
                bool no_color_pos = false, bool innerOnly = false,
                bool no_shapes = false)
        {
            string ret_xml = "";

            if (_base != null)
                ret_xml += _base.getXml(indent, no_color_pos, innerOnly, no_shapes);
            if (_sub != null)
                ret_xml += _sub.getXml(indent, no_color_pos, innerOnly, no_shapes);

            return ML.CreateXml(ret_xml, _myXmlElement, attrs);
        }

        /// <summary>
        /// Only up or down is ever set; left and right always come back null. Each target is the
        /// far-right cursor spot of a part.
        /// </summary>
        public override void getCursorOptions(string indent, MyBase _cur_cursor,
            out MyBase left, out MyBase right, out MyBase up, out MyBase down)
        {
            MyBase _base_cursorOptions = _base?.GetCursorFar_stk(
                        indent, eCursorLoc.Right);
            MyBase _base1_cursorOptions = _base1?.GetCursorFar_stk(
                        indent, eCursorLoc.Right);
            MyBase _mid_cursorOptions = _mid?.GetCursorFar_stk(
                        indent, eCursorLoc.Right);
            MyBase _super_cursorOptions = _super?.GetCursorFar_stk(
                        indent, eCursorLoc.Right);
            MyBase _sub_cursorOptions = _sub?.GetCursorFar_stk(
                        indent, eCursorLoc.Right);
            MyBase _over_cursorOptions = _over?.GetCursorFar_stk(
                        indent, eCursorLoc.Right);
            MyBase _under_cursorOptions = _under?.GetCursorFar_stk(
                        indent, eCursorLoc.Right);
            MyBase _empty_cursorOptions = _empty?.GetCursorFar_stk(
                        indent, eCursorLoc.Right);

            left = right = up = down = null;

            // If the cursor is inside the base, down goes to the subscript's far-right spot.
            // Anywhere else, up goes back to the base's far-right spot. _base must not be null
            // here.
            if (_base.Is_In(indent, _cur_cursor))
            {
                up = null;
                down = _sub_cursorOptions;
            }
            else
            {
                up = _base_cursorOptions;
                down = null;
            }
        }

        /// <summary>
        /// The plain overload always returns false and writes nothing; a subscript is turned into
        /// text only by the overload with log_base.
        /// </summary>
        public override bool xml2str(string indent, System.Xml.XmlNode xE, StringBuilder retSB, bool debug_this)
        {
            return false;
        }
          /// <summary>
          /// Turns the subscript into text only when the base is a logarithm. Each part's XML is
          /// parsed back into a document element and run through EqParser. With base text "log" and
          /// subscript "2", log_base becomes "(2)", retSB gets "log(2)", and true is returned if
          /// both conversions succeeded.
          /// </summary>
          public bool xml2str(string indent, System.Xml.XmlNode xE, StringBuilder retSB,
                                    out string log_base,               bool debug_this)
        {
            log_base = "";
            StringBuilder sbBase = new StringBuilder();
            StringBuilder sbSub = new StringBuilder();
            bool ok = true;

            // The subscript is converted only when the base converted.
            if (!EqParser.xml2Str_recur(indent,
                    ML.Get_XmlDocElement(indent, _base.getXml(indent)), sbBase)) ok = false;
            if (ok && !EqParser.xml2Str_recur(indent,
                    ML.Get_XmlDocElement(indent, _sub.getXml(indent)), sbSub)) ok = false;

            // This test does not look at ok; any base text other than exactly "log" returns false
            // and leaves retSB untouched.
            if (sbBase.ToString().Equals("log"))
            {
                log_base = "(" + sbSub.ToString() + ")";
                sbBase.Append(("(" + sbSub.ToString() + ")"));
                retSB.Append(sbBase);
            }
            else ok = false;
            return ok;
        }
    }

    /// <summary>
    /// Superscript layout with _base and _super. It mirrors MySub apart from a no-colour option and
    /// its text form.
    /// </summary>
    public class MySup : MyComboBase
    {
        static string kDebugName { get { return "MySup"; } }

        public string SS_NamedPtr { get { return Global.AddLeading_Hex(kDebugName, myInstance); } }

        /// <summary>
        /// Public name for the inherited _super part; setting it does not rerun setScalingCursors.
        /// </summary>
        public MyStack _superscript
        {
            set { _super = value; }
            get { return _super; }
        }

        private int myInstance = instance++;
        public static int instance = 1;

        /// <summary>
        /// Works like MySub's constructor with _super in place of _sub. The base constructor gets
        /// an empty string in the subscript slot.
        /// </summary>
        public MySup(string indent, string ele_name, string base_xml, string super_xml,
                            bool read_only, MyTouches act, ref bool fixedXml, out bool isNull,
                            bool _no_color, bool debug_this)
            : base(indent + kDebugName + ": ", ele_name, base_xml, "", "", super_xml, "",
            read_only, act, debug_this: false)
        {
            // Set before any other step, so setScalingCursors skips base colouring and getXml
            // writes msup_nc as the element name.
            if (_no_color) _myXmlElement = "msup_nc";

            isNull = false;
            indent = indent + kDebugName + ": ";
            ExtraMargin_X = SysConst.kSupExtraMargin_X;

            // Both base and superscript failed to build: isNull is raised and setup stops here.
            if (_base == null && _super == null) { isNull = true; return; }
            // For example, base "x" with a superscript that failed to build becomes x with an
            // empty-box exponent after the rebuild.
            if (_base == null || _super == null)
            {
                MyDebug.DPrint(Global.sprintf(
                    "{0} Fixing func:  {1}", indent, namedPtr));

                if (_base == null) base_xml = "<mrow my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\"><mo>@@EmptyBox;</mo></mrow>";
                if (_super == null) super_xml = "<mrow my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\"><mo>@@EmptyBox;</mo></mrow>";

                do_ComboBase(indent + kDebugName + ": ", base_xml, "", "", super_xml, "",
                    read_only, act, debug_this);
                fixedXml = true;
            }

            _base?.setLB_NamedPtr("msup_");
            _sub?.setLB_NamedPtr("sub_");
            _super?.setLB_NamedPtr("super_");
          
            // Same empty-box flag as MySub, applied only to parts that are stacks.
            if (_base is MyStack) (_base as MyStack)?.setIsLeaveEmptyBox();
            if (_sub is MyStack) (_sub as MyStack)?.setIsLeaveEmptyBox();
            if (_super is MyStack) (_super as MyStack)?.setIsLeaveEmptyBox();

            // Unlike MySub, _empty does not get set_No_redLineDelete_recur here.
            myMargins = new MySize(0, 0);
            myInnerMargins = new MySize(0, 0);
            setScalingCursors(indent);
        }

        public override bool checkSel_WholeFunc(string indent)
        {
            // Passes the base and superscript; the third slot is null.
            return checkSel_WholeFunc_base(indent, _base, _super, null);
        }

        /// <summary>
        /// Deleting the lone empty box in the superscript returns true with _base as the
        /// replacement, so x with an empty-box exponent collapses to x. Any other case returns
        /// false.
        /// </summary>
        public bool checkDelete_WholeFunc(string indent, MyBase delete_this, out MyBase replace_with)
        {
            replace_with = null;
            if (delete_this.isEmptyBox
                && _super.Count == 1 && delete_this == _super.ChildFirst())
            {
                replace_with = _base;
                return true;
            }
            return false;
        }

        public override bool checkDelete_WholeFunc(string indent)
        {
            return checkDelete_WholeFunc_base(indent, _base, _super, null);
        }


        public override void setScalingCursors(string indent)
        {
            if (_myXmlElement != "msup_nc") setupBaseColors(_base);

            // The superscript's children and _empty get superscript treatment, where MySub uses
            // SetKids_Sub.
            _super?.SetKids_Super();
            _empty?.SetKids_Super();

            setupCursorEtc(indent, _myXmlElement, _empty,
                _super, _base, _sub, null, null);

            _base?.SetNoCursor(indent);
            _super?.SetNoCursor(indent);
        }

        /// <summary>
        /// Base then superscript, the MathML msup child order; the element name is msup_nc when the
        /// object was built with _no_color.
        /// </summary>
        public override string getXml(string indent,
            string attrs, bool no_color_pos = false, bool innerOnly = false,
            bool no_shapes = false)
        {
            string ret_xml = "";

            if (_base != null)
                ret_xml += _base.getXml(indent, no_color_pos, innerOnly, no_shapes);
            if (_super != null)
                ret_xml += _super.getXml(indent, no_color_pos, innerOnly, no_shapes);

            return ML.CreateXml(ret_xml, _myXmlElement, attrs);
        }

        public override void getCursorOptions(string indent, MyBase _cur_cursor,
        out MyBase left, out MyBase right, out MyBase up, out MyBase down)
        {
            MyBase _base_cursorOptions = _base?.GetCursorFar_stk(
                indent, eCursorLoc.Right);
            MyBase _base1_cursorOptions = _base1?.GetCursorFar_stk(
                indent, eCursorLoc.Right);
            MyBase _mid_cursorOptions = _mid?.GetCursorFar_stk(
                indent, eCursorLoc.Right);
            MyBase _super_cursorOptions = _super?.GetCursorFar_stk(
                indent, eCursorLoc.Right);
            MyBase _sub_cursorOptions = _sub?.GetCursorFar_stk(
                indent, eCursorLoc.Right);
            MyBase _over_cursorOptions = _over?.GetCursorFar_stk(
                indent, eCursorLoc.Right);
            MyBase _under_cursorOptions = _under?.GetCursorFar_stk(
                indent, eCursorLoc.Right);
            MyBase _empty_cursorOptions = _empty?.GetCursorFar_stk(
                indent, eCursorLoc.Right);

            left = right = up = down = null;

            // If the cursor is in the base, up jumps to the superscript's far-right spot.
            // Otherwise, down returns to the base's far-right spot.
            if (_base.Is_In(indent, _cur_cursor))
            {
                up = _super_cursorOptions;
            }
            else down = _base_cursorOptions;
        }

        /// <summary>
        /// Builds "((base)^super)": base "x" and superscript "2" give "((x)^2)". Nothing is
        /// appended unless both parts convert.
        /// </summary>
        public override bool xml2str(string indent, System.Xml.XmlNode xE, StringBuilder retSB, bool debug_this)
        {
            StringBuilder sbBase = new StringBuilder();
            StringBuilder sbSuper = new StringBuilder();
            bool ok = true;

            if (!EqParser.xml2Str_recur(indent,
                    ML.Get_XmlDocElement(indent, _base.getXml(indent)), sbBase)) ok = false;
            if (ok && !EqParser.xml2Str_recur(indent,
                    ML.Get_XmlDocElement(indent, _super.getXml(indent)), sbSuper)) ok = false;

            if (ok)
            {
                sbBase.Insert(0, "((");
                sbBase.Append(")");
                sbBase.Append(("^" + sbSuper.ToString()));
                sbBase.Append(")");
                retSB.Append(sbBase.ToString());
            }
            return ok;
        }
    }

    /// <summary>
    /// Layout with a base, a subscript and a superscript. All three parts are required, and any
    /// missing one is patched.
    /// </summary>
    public class MySubSup : MyComboBase
    {
        static string kDebugName { get { return "MySupSup"; } }

        public string SS_NamedPtr { get { return Global.AddLeading_Hex(kDebugName, myInstance); } }

        private int myInstance = instance++;
        public static int instance = 1;

        /// <summary>
        /// isNull is raised only when all three parts are missing. If one or two are missing, each
        /// is replaced by the empty-box row and all parts are rebuilt. For example, a built base
        /// and subscript with a missing superscript get an empty-box superscript.
        /// </summary>
        public MySubSup(string indent, string ele_name, string base_xml, string sub_xml, string super_xml,
                            bool read_only, MyTouches act, ref bool fixedXml, out bool isNull, bool debug_this)
            : base(indent + kDebugName + ": ", ele_name, base_xml, sub_xml, "", super_xml, "",
            read_only, act, debug_this: false)
        {

            isNull = false;
            indent = indent + kDebugName + ": ";
            ExtraMargin_X = SysConst.kSupExtraMargin_X;

            if (_base == null && _super == null && _sub == null) { isNull = true; return; }
            if (_base == null || _sub == null || _super == null)
            {
                MyDebug.DPrint(Global.sprintf(
                    "{0} Fixing func:  {1}", indent, namedPtr));

                if (_base == null) base_xml = "<mrow my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\"><mo>@@EmptyBox;</mo></mrow>";
                if (_sub == null) sub_xml = "<mrow my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\"><mo>@@EmptyBox;</mo></mrow>";
                if (_super == null) super_xml = "<mrow my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\"><mo>@@EmptyBox;</mo></mrow>";

                do_ComboBase(indent + kDebugName + ": ", base_xml, sub_xml, "", super_xml, "",
                    read_only, act, debug_this);
                fixedXml = true;
            }

            // Plain null checks here do the job the null-conditional calls do in the other
            // classes.
            if (_base != null) _base.setLB_NamedPtr("msubsup_");
            if (_sub != null) _sub.setLB_NamedPtr("sub_");
            if (_super != null) _super.setLB_NamedPtr("super_");

            if (_base is MyStack) (_base as MyStack)?.setIsLeaveEmptyBox();
            if (_sub is MyStack) (_sub as MyStack)?.setIsLeaveEmptyBox();
            if (_super is MyStack) (_super as MyStack)?.setIsLeaveEmptyBox();

            myMargins = new MySize(0, 0);
            myInnerMargins = new MySize(0, 0);
            setScalingCursors(indent);
        }

        /// <summary>
        /// Passes all three parts, superscript before subscript.
        /// </summary>
        public override bool checkSel_WholeFunc(string indent)
        {
            return checkSel_WholeFunc_base(indent, _base, _super, _sub);
        }

        public override bool checkDelete_WholeFunc(string indent)
        {
            return checkDelete_WholeFunc_base(indent, _base, _super, _sub);
        }
        
        public override void setScalingCursors(string indent)
        {
            if (_myXmlElement != "msup_nc") setupBaseColors(_base);

            // The subscript and superscript children get their own treatment; _empty is treated as
            // a subscript, as in MySub.
            _sub?.SetKids_Sub();
            _super?.SetKids_Super();
            _empty?.SetKids_Sub();

            setupCursorEtc(indent, _myXmlElement, _empty,
                _super, _base, _sub, null, null);

            _base?.SetNoCursor(indent);
            _sub?.SetNoCursor(indent);
            _super?.SetNoCursor(indent);
        }

        /// <summary>
        /// Order base, subscript, superscript matches the MathML msubsup child order.
        /// </summary>
        public override string getXml(string indent,
            string attrs, bool no_color_pos = false, bool innerOnly = false,
            bool no_shapes = false)
        {
            string ret_xml = "";

            if (_base != null) ret_xml +=
                _base.getXml(indent, no_color_pos, innerOnly, no_shapes);
            if (_sub != null) ret_xml +=
                _sub.getXml(indent, no_color_pos, innerOnly, no_shapes);
            if (_super != null) ret_xml +=
                _super.getXml(indent, no_color_pos, innerOnly, no_shapes);

            return ML.CreateXml(ret_xml, _myXmlElement, attrs);
        }

        public override void getCursorOptions(string indent, MyBase _cur_cursor,
            out MyBase left, out MyBase right, out MyBase up, out MyBase down)
        {
            MyBase _base_cursorOptions = _base?.GetCursorFar_stk(
                indent, eCursorLoc.Right);
            MyBase _base1_cursorOptions = _base1?.GetCursorFar_stk(
                indent, eCursorLoc.Right);
            MyBase _mid_cursorOptions = _mid?.GetCursorFar_stk(
                indent, eCursorLoc.Right);
            MyBase _super_cursorOptions = _super?.GetCursorFar_stk(
                indent, eCursorLoc.Right);
            MyBase _sub_cursorOptions = _sub?.GetCursorFar_stk(
                indent, eCursorLoc.Right);
            MyBase _over_cursorOptions = _over?.GetCursorFar_stk(
                indent, eCursorLoc.Right);
            MyBase _under_cursorOptions = _under?.GetCursorFar_stk(
                indent, eCursorLoc.Right);
            MyBase _empty_cursorOptions = _empty?.GetCursorFar_stk(
                indent, eCursorLoc.Right);

            left = right = up = down = null;

            // If the cursor is in the superscript, down goes to the subscript's far-right spot.
            // Anywhere else, including the base, up goes to the superscript's far-right spot.
            if (_super.Is_In(indent, _cur_cursor))
            {
                down = _sub_cursorOptions;
            }
            else
            {
                up = _super_cursorOptions;
            }
        }

        /// <summary>
        /// Builds "(base)(x=(sub) to (super))": base "S", subscript "0" and superscript "1" give
        /// "(S)(x=(0) to (1))". The superscript is converted before the subscript but placed after
        /// it. Nothing is appended unless all three convert.
        /// </summary>
        public override bool xml2str(string indent, System.Xml.XmlNode xE, StringBuilder retSB, bool debug_this)
        {
            StringBuilder sbBase = new StringBuilder();
            StringBuilder sbSuper = new StringBuilder();
            StringBuilder sbSub = new StringBuilder();
            bool ok = true;

            if (!EqParser.xml2Str_recur(indent,
                    ML.Get_XmlDocElement(indent, _base.getXml(indent)), sbBase)) ok = false;
            if (ok && !EqParser.xml2Str_recur(indent,
                    ML.Get_XmlDocElement(indent, _super.getXml(indent)), sbSuper)) ok = false;
            if (ok && !EqParser.xml2Str_recur(indent,
                    ML.Get_XmlDocElement(indent, _sub.getXml(indent)), sbSub)) ok = false;

            if (ok)
            {
                sbBase?.Insert(0, "(");
                sbBase?.Append(")");
                sbBase?.Append(("(x=(" + sbSub?.ToString() + ") to (" + sbSuper?.ToString() + "))"));
                retSB?.Append(sbBase?.ToString());
            }
            return ok;
        }
    }


    /// <summary>
    /// Underscript layout: _mid is the main part and _under sits beneath it. No _base is built.
    /// </summary>
    public class MyUnder : MyComboBase
    {
        static string kDebugName { get { return "MyUnder"; } }

        public string SS_NamedPtr { get { return Global.AddLeading_Hex(kDebugName, myInstance); } }

        private int myInstance = instance++;
        public static int instance = 1;

        /// <summary>
        /// The base constructor gets an empty first slot, under_xml in the slot MySub uses for
        /// sub_xml, and mid_xml in the slot after it. The missing-part checks use _mid and _under.
        /// </summary>
        public MyUnder(string indent, string ele_name, string mid_xml,
            string under_xml, bool read_only, MyTouches act, ref bool fixedXml, out bool isNull, bool debug_this)
            : base(indent + kDebugName + ": ", ele_name, "", under_xml, mid_xml, "", "",
            read_only, act, debug_this: false)
        {
            isNull = false;
            indent = indent + kDebugName + ": ";
            ExtraMargin_X = SysConst.kSupExtraMargin_X;

            if (_mid == null && _under == null) { isNull = true; return; }
            if (_mid == null || _under == null)
            {
                MyDebug.DPrint(Global.sprintf(
                    "{0} Fixing func:  {1}", indent, namedPtr));

                if (_mid == null) mid_xml = "<mrow my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\"><mo>@@EmptyBox;</mo></mrow>";
                if (_under == null) under_xml = "<mrow my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\"><mo>@@EmptyBox;</mo></mrow>";

                do_ComboBase(indent + kDebugName + ": ", "", under_xml, mid_xml, "", "",
                    read_only, act, debug_this);
                fixedXml = true;
            }

            _mid?.setLB_NamedPtr("myunder_");
            _under?.setLB_NamedPtr("under_");

            // Stacks here get setIsLeaveEditableSpace rather than the empty-box flag used by the
            // script layouts. Margins are not zeroed, unlike MySub, MySup and MySubSup.
            if (_mid is MyStack) (_mid as MyStack)?.setIsLeaveEditableSpace();
            if (_under is MyStack) (_under as MyStack)?.setIsLeaveEditableSpace();
   
            setScalingCursors(indent);
        }

        public override bool checkSel_WholeFunc(string indent)
        {
            return checkSel_WholeFunc_base(indent, _mid, _under, null);
        }


        public override bool checkDelete_WholeFunc(string indent)
        {
            return checkDelete_WholeFunc_base(indent, _mid, _under, null);
        }

        public override void setScalingCursors(string indent)
        {
            if (_myXmlElement != "msup_nc") setupBaseColors(_base);

            // _under is dereferenced without a check, so it must have been built by this point.
            _under.SetKids_Under();
            // _over, _mid and _under take the slots MySub fills with _super, _base and _sub.
            setupCursorEtc(indent, _myXmlElement, _empty,
                _over, _mid, _under, null, null);

            _mid?.SetNoCursor(indent);
            _under?.SetNoCursor(indent);
            _over?.SetNoCursor(indent);
        }

        /// <summary>
        /// mid then under, the child order MathML munder expects.
        /// </summary>
        public override string getXml(string indent,
            string attrs, bool no_color_pos = false, bool innerOnly = false,
            bool no_shapes = false)
        {
            string ret_xml = "";

            if (_mid != null) ret_xml +=
                _mid.getXml(indent, no_color_pos, innerOnly, no_shapes);
            if (_under != null) ret_xml +=
                _under.getXml(indent, no_color_pos, innerOnly, no_shapes);

            return ML.CreateXml(ret_xml, _myXmlElement, attrs);
        }

        /// <summary>
        /// Looks up each part's far-right spot but leaves all four directions null, so no moves are
        /// offered from here.
        /// </summary>
        public override void getCursorOptions(string indent, MyBase _cur_cursor,
       out MyBase left, out MyBase right, out MyBase up, out MyBase down)
        {
            MyBase _base_cursorOptions = _base?.GetCursorFar_stk(
                indent, eCursorLoc.Right);
            MyBase _base1_cursorOptions = _base1?.GetCursorFar_stk(
                indent, eCursorLoc.Right);
            MyBase _mid_cursorOptions = _mid?.GetCursorFar_stk(
                indent, eCursorLoc.Right);
            MyBase _super_cursorOptions = _super?.GetCursorFar_stk(
                indent, eCursorLoc.Right);
            MyBase _sub_cursorOptions = _sub?.GetCursorFar_stk(
                indent, eCursorLoc.Right);
            MyBase _over_cursorOptions = _over?.GetCursorFar_stk(
                indent, eCursorLoc.Right);
            MyBase _under_cursorOptions = _under?.GetCursorFar_stk(
                indent, eCursorLoc.Right);
            MyBase _empty_cursorOptions = _empty?.GetCursorFar_stk(
                indent, eCursorLoc.Right);

            left = right = up = down = null;
        }

        /// <summary>
        /// Builds "(mid)(under)": mid "a" and under "b" give "(a)(b)". The text is appended whether
        /// or not the conversions succeeded; ok only decides the return value.
        /// </summary>
        public override bool xml2str(string indent, System.Xml.XmlNode xE, StringBuilder retSB, bool debug_this)
        {
            StringBuilder sbMid = new StringBuilder();
            StringBuilder sbUnder = new StringBuilder();
            bool ok = true;

            if (!EqParser.xml2Str_recur(indent,
                    ML.Get_XmlDocElement(indent, _mid.getXml(indent)), sbMid)) ok = false;
            if (ok && !EqParser.xml2Str_recur(indent,
                    ML.Get_XmlDocElement(indent, _under.getXml(indent)), sbUnder)) ok = false;

            sbMid?.Insert(0, "(");
            sbMid?.Append(")");
            sbMid?.Append("(" + sbUnder?.ToString() + ")");
            retSB?.Append(sbMid?.ToString());

            return ok;
        }
    }

    /// <summary>
    /// Overscript layout: _mid is the main part and _over sits above it.
    /// </summary>
    public class MyOver : MyComboBase
    {
        static string kDebugName { get { return "MyOver"; } }

        public string SS_NamedPtr { get { return Global.AddLeading_Hex(kDebugName, myInstance); } }

        private int myInstance = instance++;
        public static int instance = 1;

        /// <summary>
        /// over_xml goes into the slot the superscript classes use for super_xml. ExtraMargin_X and
        /// the margins are left as the base class set them.
        /// </summary>
        public MyOver(string indent, string ele_name, string mid_xml,
            string over_xml, bool read_only, MyTouches act, ref bool fixedXml, out bool isNull, bool debug_this) 
            : base(indent + kDebugName + ": ", ele_name, "", "", mid_xml, over_xml, "",
            read_only, act, debug_this: false)
        {

            isNull = false;
            indent = indent + kDebugName + ": ";

            // Both mid and over failed to build: isNull is raised and setup stops.
            if (_mid == null && _over == null) { isNull = true; return; }
            if (_mid == null || _over == null)
            {
                MyDebug.DPrint(Global.sprintf(
                    "{0} Fixing func:  {1}", indent, namedPtr));

                if (_mid == null) mid_xml = "<mrow my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\"><mo>@@EmptyBox;</mo></mrow>";
                if (_over == null) over_xml = "<mrow my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\"><mo>@@EmptyBox;</mo></mrow>";

                do_ComboBase(indent + kDebugName + ": ", "", "", mid_xml, over_xml, "",
                    read_only, act, debug_this);
                fixedXml = true;
            }

            // This constructor gives _under no XML; the null-conditional calls and the is-checks
            // skip it when it was not built.
            _mid?.setLB_NamedPtr("myover_");
            _under?.setLB_NamedPtr("under_");
            _over?.setLB_NamedPtr("over_");

            if (_mid is MyStack) (_mid as MyStack)?.setIsLeaveEditableSpace();
            if (_under is MyStack) (_under as MyStack)?.setIsLeaveEditableSpace();
            if (_over is MyStack) (_over as MyStack)?.setIsLeaveEditableSpace();

            setScalingCursors(indent);
        }

        public override bool checkSel_WholeFunc(string indent)
        {
            return checkSel_WholeFunc_base(indent, _mid, _over, null);
        }


        public override bool checkDelete_WholeFunc(string indent)
        {
            return checkDelete_WholeFunc_base(indent, _mid, _over, null);
        }

        public override void setScalingCursors(string indent)
        {
            if (_myXmlElement != "msup_nc") setupBaseColors(_base);

            // _over's children get overscript treatment; _over is dereferenced, so it must be
            // built.
            _over.SetKids_Over();
            setupCursorEtc(indent, _myXmlElement, _empty,
                _over, _mid, _under, null, null);

            _mid?.SetNoCursor(indent);
            _under?.SetNoCursor(indent);
            _over?.SetNoCursor(indent);
        }

        /// <summary>
        /// mid then over, the child order MathML mover expects.
        /// </summary>
        public override string getXml(string indent,
            string attrs, bool no_color_pos = false, bool innerOnly = false,
            bool no_shapes = false)
        {
            string ret_xml = "";

            if (_mid != null) ret_xml +=
                _mid.getXml(indent, no_color_pos, innerOnly, no_shapes);
            if (_over != null) ret_xml +=
                _over.getXml(indent, no_color_pos, innerOnly, no_shapes);

            return ML.CreateXml(ret_xml, _myXmlElement, attrs);
        }

        /// <summary>
        /// All four directions stay null, as in MyUnder.
        /// </summary>
        public override void getCursorOptions(string indent, MyBase _cur_cursor,
        out MyBase left, out MyBase right, out MyBase up, out MyBase down)
        {
            MyBase _base_cursorOptions = _base?.GetCursorFar_stk(
                indent, eCursorLoc.Right);
            MyBase _base1_cursorOptions = _base1?.GetCursorFar_stk(
                indent, eCursorLoc.Right);
            MyBase _mid_cursorOptions = _mid?.GetCursorFar_stk(
                indent, eCursorLoc.Right);
            MyBase _super_cursorOptions = _super?.GetCursorFar_stk(
                indent, eCursorLoc.Right);
            MyBase _sub_cursorOptions = _sub?.GetCursorFar_stk(
                indent, eCursorLoc.Right);
            MyBase _over_cursorOptions = _over?.GetCursorFar_stk(
                indent, eCursorLoc.Right);
            MyBase _under_cursorOptions = _under?.GetCursorFar_stk(
                indent, eCursorLoc.Right);
            MyBase _empty_cursorOptions = _empty?.GetCursorFar_stk(
                indent, eCursorLoc.Right);

            left = right = up = down = null;
        }

        /// <summary>
        /// Builds "mid(over)" with no brackets around mid: mid "x" and over "y" give "x(y)". Text
        /// is appended only when both parts convert.
        /// </summary>
        public override bool xml2str(string indent, System.Xml.XmlNode xE, StringBuilder retSB, bool debug_this)
        {
            StringBuilder sbMid = new StringBuilder();
            StringBuilder sbOver = new StringBuilder();
            bool ok = true;

            if (!EqParser.xml2Str_recur(indent,
                    ML.Get_XmlDocElement(indent, _mid.getXml(indent)), sbMid)) ok = false;
            if (ok && !EqParser.xml2Str_recur(indent,
                    ML.Get_XmlDocElement(indent, _over.getXml(indent)), sbOver)) ok = false;

            if (ok)
            {
                sbMid?.Append("(" + sbOver?.ToString() + ")");
                retSB?.Append(sbMid?.ToString());
            }
            return ok;
        }
    }
}
