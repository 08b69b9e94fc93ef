/*
 * Records, for each entry of MyOp.SeqList, a set of boolean flags, up to three stored markup
 * fragments and links to a source, a replaced and a destination MyBase object, and saves and
 * restores the whole list as XML. Flags and fragments round-trip through getXml and fromXml. The
 * object links travel on the MyBase objects themselves. makingXml stamps each linked object with
 * an "index-role" tag before saving, and doneMakingXml clears those tags. On loading,
 * fromXml_seqList rebuilds the list first so loadSeqMBs can turn each tag back into a link.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using DebugStuff;

using System.Collections.Generic;

namespace FenvaTra
{
    /// <summary>
    /// Each instance is one entry of MyOp.SeqList, and its position in that list is the index
    /// written into the tags by makingXml and read back by loadSeqMBs.
    /// </summary>
    public class OpMenuSequence
    {
        public static int InstanceCnt = 0;
        /// <summary>
        /// Takes the next value of the shared counter at construction, so instances are numbered 0,
        /// 1, 2 and so on in creation order. It only labels ToString output and is not saved.
        /// </summary>
        public int myInstance = InstanceCnt++;

        MyBase __seqSourceMB = null;        // Will not be serialized. filled in by loadSeqMBs. Serialized as "0-1"
        /// <summary>
        /// Every assignment, including null, logs the new value's namedPtr together with the
        /// caller's location. dumpSeq, makingXml and doneMakingXml read the backing fields
        /// directly, so they skip this logging.
        /// </summary>
        public MyBase seqSourceMB { get { return __seqSourceMB; } set { __seqSourceMB = value; MyDebug.DPrint_whereFrom(Global.sprintf("__seqSourceMB: {0}", __seqSourceMB?.namedPtr)); } }
                                                                                                          public const string SQ_SourceMB = "SQ_SourceMB";

        MyBase __seqDestMB = null;          // Will not be serialized. filled in by loadSeqMBs. Serialized as "0-3"
        public MyBase seqDestMB { get { return __seqDestMB; } set { __seqDestMB = value; MyDebug.DPrint_whereFrom(Global.sprintf("__seqDestMB: {0}", __seqDestMB?.namedPtr)); } }
                                                                                                          public const string SQ_DestMB = "SQ_DestMB";

        MyBase __seqReplacedMBs = null;     // Will not be serialized. filled in by loadSeqMBs.  Serialized as "0-2"
        public MyBase seqReplacedMBs { get { return __seqReplacedMBs; } set { __seqReplacedMBs = value; MyDebug.DPrint_whereFrom(Global.sprintf("__seqReplacedMBs: {0}", __seqReplacedMBs?.namedPtr)); } }
                                                                                                          public const string SQ_ReplacedMBs = "SQ_ReplacedMBs";


        /// <summary>
        /// Static, so one value is shared by all sequences. getXml writes it into every sequence's
        /// XML while it is true, and fromXml only ever sets it to true, never back to false.
        /// </summary>
        public static bool Identity_Periodic;
        public const string SQ_Id_Periodic = "SQ_Id_Periodic";

        /// <summary>
        /// Each flag starts false and is saved only when true, so a missing element reads back as
        /// false. The constant next to each flag serves as both its XML element name and its dump
        /// label.
        /// </summary>
        public bool Calculate = false;
        public const string SQ_Calculate = "SQ_Calculate";
        public bool Identity = false;
        public const string SQ_Identity = "SQ_Identity";
        public bool Divide = false;
        public const string SQ_Divide = "SQ_Divide";
        public bool Add = false;
        public const string SQ_Add = "SQ_Add";
        public bool Subtract = false;
        public const string SQ_Subtract = "SQ_Subtract";
        public bool PlusMinus = false;
        public const string SQ_PlusMinus = "SQ_PlusMinus";
        public bool WithParens = false;
        public const string SQ_WithParens = "SQ_WithParens";
        public bool WithBrackets = false;
        public const string SQ_WithBrackets = "SQ_WithBrackets";
        public bool WithBraces = false;
        public const string SQ_WithBraces = "SQ_WithBraces";
        public bool Reduce_Sqrt = false;
        public const string SQ_Reduce_Sqrt = "SQ_Reduce_Sqrt";
        public bool Reduce_Frac = false;
        public const string SQ_Reduce_Frac = "SQ_Reduce_Frac";
        public bool Sqrt = false;
        public const string SQ_Sqrt = "SQ_Sqrt";
        public bool Square = false;
        public const string SQ_Square = "SQ_Square";
        public bool Pasted_Row = false;
        public const string SQ_Pasted_Row = "SQ_Pasted_Row";
        public bool Pasted_Left = false;
        public const string SQ_Pasted_Left = "SQ_Pasted_Left";
        public bool Pasted_Right = false;
        public const string SQ_Pasted_Right = "SQ_Pasted_Right";
        public bool Pasted_Left_x = false;
        public const string SQ_Pasted_Left_x = "SQ_Pasted_Left_x";
        public bool Pasted_Right_x = false;
        public const string SQ_Pasted_Right_x = "SQ_Pasted_Right_x";
        public bool Pasted = false;
        public const string SQ_Pasted = "SQ_Pasted";
        public bool Replaced = false;
        public const string SQ_Replaced = "SQ_Replaced";
        public bool Insert = false;
        public const string SQ_Insert = "SQ_Insert";

        /// <summary>
        /// Stored markup fragments, written into the XML unescaped and read back by locating their
        /// own opening and closing tags.
        /// </summary>
        public string xmlPasted;
        public const string SQ_xmlPasted = "SQ_xmlPasted";
        public string xmlPastedSimple;
        public const string SQ_xmlPastedSimple = "SQ_xmlPastedSimple";
        public string xmlReplaced;
        public const string SQ_xmlReplaced = "SQ_xmlReplaced";

        public bool BothSides => (Pasted_Left && Pasted_Right);
        public bool Distributed => (Pasted_Left_x || Pasted_Right_x);

        public string ToString()
        {
            // Puts the instance number before the flag dump; for example, instance 4 with only Add
            // set gives "OpMenuSeq__4:   , SQ_Add  ".
            return Global.sprintf("OpMenuSeq__{0}:   {1}  ", myInstance, getDumpString());
            }
        public string getDumpString()
        {
            // Each set flag appends ", NAME", so a non-empty result starts with a comma and a
            // sequence with nothing set yields an empty string; for example, Add and Sqrt give ",
            // SQ_Add, SQ_Sqrt".
            string ss = "";
            if (Identity_Periodic) { ss += ", " + SQ_Id_Periodic; }

            if (Calculate) { ss += ", " + SQ_Calculate; }
            if (Identity) { ss += ", " + SQ_Identity; }
            if (Divide) { ss += ", " + SQ_Divide; }
            if (Add) { ss += ", " + SQ_Add; }
            if (Subtract) { ss += ", " + SQ_Subtract; }
            if (PlusMinus) { ss += ", " + SQ_PlusMinus; }
            if (WithParens) { ss += ", " + SQ_WithParens; }
            if (WithBrackets) { ss += ", " + SQ_WithBrackets; }
            if (WithBraces) { ss += ", " + SQ_WithBraces; }
            if (Reduce_Sqrt) { ss += ", " + SQ_Reduce_Sqrt; }
            if (Reduce_Frac) { ss += ", " + SQ_Reduce_Frac; }
            if (Sqrt) { ss += ", " + SQ_Sqrt; }
            if (Square) { ss += ", " + SQ_Square; }
            if (Pasted_Row) { ss += ", " + SQ_Pasted_Row; }
            if (Pasted_Left) { ss += ", " + SQ_Pasted_Left; }
            if (Pasted_Left_x) { ss += ", " + SQ_Pasted_Left_x; }
            if (Pasted_Right) { ss += ", " + SQ_Pasted_Right; }
            if (Pasted_Right_x) { ss += ", " + SQ_Pasted_Right_x; }
            if (Pasted) { ss += ", " + SQ_Pasted; }
            if (Replaced) { ss += ", " + SQ_Replaced; }
            if (Insert) { ss += ", " + SQ_Insert; }

            // Fragments are shown through MyBase.ASCII_Math_str rather than as raw markup, and
            // APP.isValid decides whether each one is included.
            if (APP.isValid(xmlPasted)) { ss += ", " + MyBase.ASCII_Math_str("", xmlPasted); }
            if (APP.isValid(xmlPastedSimple)) { ss += ", " + MyBase.ASCII_Math_str("", xmlPastedSimple); }
            if (APP.isValid(xmlReplaced)) { ss += ", " + MyBase.ASCII_Math_str("", xmlReplaced); }

            return ss;
            }
        public string getXml()
        {
            // Builds a flat run of sibling elements with no wrapper; for example, only Divide set
            // gives "<SQ_Divide>True</SQ_Divide>", and nothing set gives an empty string. Element
            // order does not matter to fromXml, which searches for each name on its own.
            string sx = "";
            if (Identity_Periodic) { sx += Global.sprintf("<{0}>True</{0}>", SQ_Id_Periodic); }

            if (Calculate) { sx += Global.sprintf("<{0}>True</{0}>", SQ_Calculate); }
            if (Identity) { sx += Global.sprintf("<{0}>True</{0}>", SQ_Identity); }
            if (Divide) { sx += Global.sprintf("<{0}>True</{0}>", SQ_Divide); }
            if (Add) { sx += Global.sprintf("<{0}>True</{0}>", SQ_Add); }
            if (Subtract) { sx += Global.sprintf("<{0}>True</{0}>", SQ_Subtract); }
            if (PlusMinus) { sx += Global.sprintf("<{0}>True</{0}>", SQ_PlusMinus); }
            if (WithParens) { sx += Global.sprintf("<{0}>True</{0}>", SQ_WithParens); }
            if (WithBrackets) { sx += Global.sprintf("<{0}>True</{0}>", SQ_WithBrackets); }
            if (WithBraces) { sx += Global.sprintf("<{0}>True</{0}>", SQ_WithBraces); }
            if (Reduce_Sqrt) { sx += Global.sprintf("<{0}>True</{0}>", SQ_Reduce_Sqrt); }
            if (Reduce_Frac) { sx += Global.sprintf("<{0}>True</{0}>", SQ_Reduce_Frac); }
            if (Sqrt) { sx += Global.sprintf("<{0}>True</{0}>", SQ_Sqrt); }
            if (Square) { sx += Global.sprintf("<{0}>True</{0}>", SQ_Square); }
            if (Pasted_Row) { sx += Global.sprintf("<{0}>True</{0}>", SQ_Pasted_Row); }
            if (Pasted_Left) { sx += Global.sprintf("<{0}>True</{0}>", SQ_Pasted_Left); }
            if (Pasted_Left_x) { sx += Global.sprintf("<{0}>True</{0}>", SQ_Pasted_Left_x); }
            if (Pasted_Right) { sx += Global.sprintf("<{0}>True</{0}>", SQ_Pasted_Right); }
            if (Pasted_Right_x) { sx += Global.sprintf("<{0}>True</{0}>", SQ_Pasted_Right_x); }
            if (Pasted) { sx += Global.sprintf("<{0}>True</{0}>", SQ_Pasted); }
            if (Replaced) { sx += Global.sprintf("<{0}>True</{0}>", SQ_Replaced); }
            if (Insert) { sx += Global.sprintf("<{0}>True</{0}>", SQ_Insert); }

            // Fragments are inserted as-is between their tags, so their markup becomes nested
            // content that fromXml later cuts back out by tag.
            if (APP.isValid(xmlPasted)) { sx += Global.sprintf("<{0}>{1}</{0}>", SQ_xmlPasted, xmlPasted); }
            if (APP.isValid(xmlPastedSimple)) { sx += Global.sprintf("<{0}>{1}</{0}>", SQ_xmlPastedSimple, xmlPastedSimple); }
            if (APP.isValid(xmlReplaced)) { sx += Global.sprintf("<{0}>{1}</{0}>", SQ_xmlReplaced, xmlReplaced); }


            return sx;
            }
        public static OpMenuSequence fromXml(string indent, string xml)
        {
            // Starts from a fresh instance, which draws a new myInstance number and has every flag
            // false.
            OpMenuSequence seq = new OpMenuSequence();

            // Each test looks for the name followed by ">True", which matches only the opening tag
            // of that exact element. "SQ_Pasted>True" is not found inside "<SQ_Pasted_Row>True",
            // because there the name is followed by "_Row".
            if (xml.Contains(SQ_Id_Periodic + ">True")) { Identity_Periodic = true; }

            if (xml.Contains(SQ_Calculate + ">True")) { seq.Calculate = true; }
            if (xml.Contains(SQ_Identity  + ">True")) { seq.Identity = true; }
            if (xml.Contains(SQ_Divide    + ">True")) { seq.Divide = true; }
            if (xml.Contains(SQ_Add       + ">True")) { seq.Add = true; }
            if (xml.Contains(SQ_Subtract  + ">True")) { seq.Subtract = true; }
            if (xml.Contains(SQ_PlusMinus + ">True")) { seq.PlusMinus = true; }
            if (xml.Contains(SQ_WithParens   + ">True")) { seq.WithParens = true; }
            if (xml.Contains(SQ_WithBrackets + ">True")) { seq.WithBrackets = true; }
            if (xml.Contains(SQ_WithBraces   + ">True")) { seq.WithBraces = true; }
            if (xml.Contains(SQ_Reduce_Sqrt + ">True")) { seq.Reduce_Sqrt = true; }
            if (xml.Contains(SQ_Reduce_Frac + ">True")) { seq.Reduce_Frac = true; }
            if (xml.Contains(SQ_Sqrt   + ">True")) { seq.Sqrt = true; }
            if (xml.Contains(SQ_Square + ">True")) { seq.Square = true; }
            if (xml.Contains(SQ_Pasted_Row + ">True")) { seq.Pasted_Row = true; }
            if (xml.Contains(SQ_Pasted_Left + ">True")) { seq.Pasted_Left = true; }
            if (xml.Contains(SQ_Pasted_Right + ">True")) { seq.Pasted_Right = true; }
            if (xml.Contains(SQ_Pasted_Left_x + ">True")) { seq.Pasted_Left_x = true; }
            if (xml.Contains(SQ_Pasted_Right_x + ">True")) { seq.Pasted_Right_x = true; }
            if (xml.Contains(SQ_Pasted + ">True")) { seq.Pasted = true; }
            if (xml.Contains(SQ_Replaced + ">True")) { seq.Replaced = true; }
            if (xml.Contains(SQ_Insert   + ">True")) { seq.Insert = true; }

            if (xml.Contains(SQ_xmlPasted)) {
                string s1 = SQ_xmlPasted;
                // Searching for the full opening tag rather than the bare name keeps SQ_xmlPasted
                // from matching inside SQ_xmlPastedSimple, whose name begins with it.
                int i = xml.IndexOf("<" + s1 + ">");
                if (i >= 0) {
                    // Drops everything before the opening tag, then cuts just after the first
                    // closing tag, leaving one complete element for ML.StripElementOuter. When no
                    // closing tag follows, the whole remainder of the input is passed on instead.
                    string s = xml.Remove(0, i) + " ";
                    int ei = s.IndexOf("</" + s1 + ">");
                    if (ei > 0) { s = s.Remove(ei + ("</" + s1 + ">").Length); }
                    seq.xmlPasted = ML.StripElementOuter("", s, s1);
                    }
                }
            if (xml.Contains(SQ_xmlPastedSimple)) {
                string s1 = SQ_xmlPastedSimple;
                int i = xml.IndexOf("<" + s1 + ">");
                if (i >= 0) {
                    string s = xml.Remove(0, i) + " ";
                    int ei = s.IndexOf("</" + s1 + ">");
                    if (ei > 0) { s = s.Remove(ei + ("</" + s1 + ">").Length); }
                    seq.xmlPastedSimple = ML.StripElementOuter("", s, s1);
                    }
                }
            if (xml.Contains(SQ_xmlReplaced)) {
                string s1 = SQ_xmlReplaced;
                int i = xml.IndexOf("<" + s1 + ">");
                if (i >= 0) {
                    string s = xml.Remove(0, i) + " ";
                    int ei = s.IndexOf("</" + s1 + ">");
                    if (ei > 0) { s = s.Remove(ei + ("</" + s1 + ">").Length); }
                    seq.xmlReplaced = ML.StripElementOuter("", s, s1);
                    }
                }

            return seq;
            }
        public static void dumpSeq(string indent)
        {
            // Prints one debug line per list entry with its index, the flag dump right-aligned in
            // 50 columns and the namedPtr of each linked object, which is empty for a missing
            // link.
            int i = 0;
            foreach (OpMenuSequence seq in MyOp.SeqList)
                {
                MyDebug.DPrint(Global.sprintf("{0} [{1}] {2,50}   SourceMB: {3}   ReplaceMB: {4}   DestMB: {5}", indent, i, seq.getDumpString(),
                    seq.__seqSourceMB?.namedPtr, seq.__seqReplacedMBs?.namedPtr, seq.__seqDestMB?.namedPtr));
                i++;
                }
            }
        public static void makingXml(string indent)
        {
            // Tags each linked object with "index-role", where role 1 is source, 2 is replaced and
            // 3 is destination; for example, the destination of the third entry gets "2-3".
            // Missing links are skipped, and the tags stay set until doneMakingXml clears them.
            int i = 0;
            foreach (OpMenuSequence seq in MyOp.SeqList)
                {
                seq.__seqSourceMB?.set_mySequence   ((i).ToString() + "-" + (1).ToString());
                seq.__seqReplacedMBs?.set_mySequence((i).ToString() + "-" + (2).ToString());
                seq.__seqDestMB?.set_mySequence     ((i).ToString() + "-" + (3).ToString());
                i++;
                }
            }
        public static void doneMakingXml(string indent)
        {
            // Undoes makingXml by clearing the tag on each object that is still linked.
            foreach (OpMenuSequence seq in MyOp.SeqList)
                {
                seq.__seqSourceMB?.set_mySequence(null);
                seq.__seqReplacedMBs?.set_mySequence(null);
                seq.__seqDestMB?.set_mySequence(null);
                }
            }
        public static void loadSeqMBs(string indent, string seq_mbs_xml, MyBase _mb_)
        {
            string s = seq_mbs_xml;
            // Only a value containing a dash is read as a link. Otherwise nothing is linked, but
            // the object's tag is still cleared at the end.
            if (s.Contains("-")) {
                MyDebug.DPrint(Global.sprintf("{0} {1} {2}"
                    , indent, _mb_.namedPtr
                    , s
                    ));
                // Splits at the first dash into list index and role; for example, "2-3" gives
                // index 2 and role 3. Convert.ToInt32 throws FormatException if either part is not
                // a number.
                string ss = s.Remove(s.IndexOf("-"));
                string what = s.Remove(0, s.IndexOf("-") + 1);
                int si = Convert.ToInt32(ss);
                int wh = Convert.ToInt32(what);
                // An index past the end of MyOp.SeqList is dropped without a message. The list
                // must therefore be rebuilt by fromXml_seqList before the objects are loaded, or
                // every link is lost.
                if (si < MyOp.SeqList.Count) {

                    OpMenuSequence seq = MyOp.SeqList.AtIndex(si);
                    switch (wh) {
                        case 1: seq.seqSourceMB = _mb_; break;
                        case 2: seq.seqReplacedMBs = _mb_; break;
                        case 3: seq.seqDestMB = _mb_; break;
                        // A role outside 1 to 3 only logs a marked debug line and leaves the
                        // sequence unchanged.
                        default:
                            MyDebug.DPrint_eyeCatcher(Global.sprintf("{0} malformed sequence MB info {1} {2}   which: {3}", indent, seq.ToString(), s, wh));
                            break;
                        }
                    }

                }
            // The tag is cleared in every case, so after loading the object carries none, as it
            // does outside a save.
            _mb_.set_mySequence(null);
            }
        public static string getXml_seqList()
        {
            string sx = "";

            // Wraps each sequence's flag elements in ML.obj and the whole run in ML.list and then
            // ML.op_seq_list. The outer wrappers are added only when APP.isValid accepts the
            // concatenation.
            foreach (OpMenuSequence seq in MyOp.SeqList) { sx += ML.obj(seq.getXml(), ""); }
            if (APP.isValid(sx)) { sx = ML.op_seq_list(ML.list(sx, ""), ""); }

            return sx;
            }
        public static void fromXml_seqList(string indent, string xml)
        {
            // The list is emptied before parsing, so a parse that yields no element, a root other
            // than "list", or a list with no children leaves it empty.
            MyOp.SeqList.ClearList();
            XmlElement el = ML.Get_XmlDocElement(indent, xml, false, false, false);
            if (el != null && el.LocalName == "list" && el.HasChildNodes) {
                foreach (XmlNode node in el) {
                    // Only "obj" children are read. Each one's inner markup is decoded by fromXml
                    // and handed to MyOp.rebuild_SeqList in document order.
                    if (node.LocalName == "obj") {
                        string s = node.InnerXml;
                        MyOp.rebuild_SeqList(indent, fromXml(indent, s));
                        }
                    }
                }
            }
        }
    }
