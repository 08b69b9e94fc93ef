using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using DebugStuff;

namespace FenvaTra
{
    /// <summary>
    /// The program's MathML: equations are kept as MathML text. ML builds that text, parses it
    /// into the view tree and writes the tree back; it also holds the entity table.
    /// </summary>
    public partial class ML : TMA_Cloud.CloudML
    {
        /// <summary>What getXml leaves out or adds.</summary>
        [System.Flags]
        public enum eGetXml
        {
            none = 0,
            no_color = 1,
            no_pos = 2,
            inner_only = 4,
            no_shapes = 8,
            need_cursor = 16,       // write the cursor's place (my_cursor_lt/rt/box)
            need_arrow_end = 32,    // the page writes its op-sequence list
        }

        #region Constants

        // element names the combos switch on (MyComboBase.do_ComboBase)
        public const string kM_Under_Over = "munderover";
        public const string kM_Under = "munder";
        public const string kM_Over = "mover";
        public const string kM_SubSup = "msubsup";
        public const string kM_Sub = "msub";
        public const string kM_Sup_NC = "msup_nc";
        public const string kM_Sup = "msup";
        public const string kM_Frac = "mfrac";
        public const string kM_Stacked_Frac = "mstacked";
        public const string kM_Root = "mroot";

        /// <summary>getXml's no_color argument, spelled for the reader.</summary>
        public const bool kNoColors = true;

        /// <summary>
        /// The index 2 of a root: a root with this index is a square root (shown without its
        /// index), and as an exponent it squares.
        /// </summary>
        public static string kMRoot_Sqrt_xml { get { return mn(Entity._2); } }
        /// <summary>kMRoot_Sqrt_xml as the inner xml of the index row.</summary>
        public static string kMRoot_Sqrt_raw { get { return kMRoot_Sqrt_xml; } }
        /// <summary>The inner xml of the blank index row a square root shows.</summary>
        public static string kMRoot_Space_raw { get { return mo(Entity.Space); } }

        public static string kLeftPar_xml { get { return mrow(mo(Entity.lpar)); } }
        public static string kRightPar_xml { get { return mrow(mo(Entity.rpar)); } }

        // new shapes for a drawing (MyForms.EditorNewDrawing NewDrawing_*): the shape kind is the shape name; each is
        // one hash (MyDrawing.getGridsPerHash grids) each way, a line from corner to corner; a point
        // takes no size (the layout's smallest); an arc and a compass arc their three corners in
        // percent of the box (MyDrawnShape.ParseGridPts): the arc's start (top) and end (right),
        // then its centre; an adjustable triangle its three corners, an adjustable rectangle the
        // box's four in order; a polygon carries its side count (my_misc_int)
        public static string kNewRectangle { get { return makeShape(MyBase.DrawMode_Shape__Rect); } }
        public static string kNewSquare { get { return makeShape(MyBase.DrawMode_Shape__Square); } }
        public static string kNewLine { get { return makeShape(MyBase.DrawMode_Shape__Line); } }
        public static string kNewCircle { get { return makeShape(MyBase.DrawMode_Shape__Circle); } }
        public static string kNewUnitCircle { get { return makeShape(MyBase.DrawMode_Shape__UnitCircle); } }
        public static string kNewEllipse { get { return makeShape(MyBase.DrawMode_Shape__Ellipse); } }
        public static string kNewPoint { get { return makeShape(MyBase.DrawMode_Shape__Point, ""); } }
        static string kArcCorners { get { return list(obj("50,0") + obj("100,50") + obj("50,50")); } }
        public static string kNewArc { get { return makeShape(MyBase.DrawMode_Shape__Arc, null, kArcCorners); } }
        public static string kNewArcCircle { get { return makeShape(MyBase.DrawMode_Shape__ArcCircle, null, kArcCorners); } }
        public static string kEmptyImage { get { return makeShape(MyBase.DrawMode_Shape__Image); } }
        public static string kEmptyProtractor { get { return makeShape(MyBase.DrawMode_Shape__Protractor); } }
        public static string kEmptyFreeDraw { get { return makeShape(MyBase.DrawMode_Shape__FreeDraw); } }
        public static string kEmptyTri_R { get { return makeShape(MyBase.DrawMode_Shape__Tri_R); } }
        public static string kEmptyTri_R3060 { get { return makeShape(MyBase.DrawMode_Shape__Tri_R3060); } }
        public static string kEmptyTri_Eq { get { return makeShape(MyBase.DrawMode_Shape__Tri_Eq); } }
        public static string kEmptyTri_Adj { get { return makeShape(MyBase.DrawMode_Shape__Tri_Adj, null, list(obj("50,0") + obj("100,100") + obj("0,100"))); } }
        public static string kEmptyRect_Adj { get { return makeShape(MyBase.DrawMode_Shape__Rect_Adj, null, list(obj("0,0") + obj("100,0") + obj("100,100") + obj("0,100"))); } }
        public static string kEmptyAngle_Adj { get { return makeShape(MyBase.DrawMode_Shape__Angle_Adj); } }
        public static string kEmptyPoly_Pent { get { return makeShape(MyBase.DrawMode_Shape__Poly_Pent, sides: 5); } }
        public static string kEmptyPoly_Hex { get { return makeShape(MyBase.DrawMode_Shape__Poly_Hex, sides: 6); } }
        public static string kEmptyPoly_Oct { get { return makeShape(MyBase.DrawMode_Shape__Poly_Oct, sides: 8); } }
        /// <summary>A grid with five hashes each way from its fixed point.</summary>
        public static string kEmptyGrid
        {
            get
            {
                return makeShape(MyBase.DrawMode_Shape__Grid, MyAttrs.attr___my_grid_hashes_left(5) + MyAttrs.attr___my_grid_hashes_right(5)
                                                              + MyAttrs.attr___my_grid_hashes_up(5) + MyAttrs.attr___my_grid_hashes_down(5));
            }
        }
        /// <summary>A grid one line high: hashes left and right only.</summary>
        public static string kEmptyNumLine
        {
            get { return makeShape(MyBase.DrawMode_Shape__Grid, MyAttrs.attr___my_grid_hashes_left(5) + MyAttrs.attr___my_grid_hashes_right(5)); }
        }
        public static string kEmptyTextField { get { return emptyTextField(mo(Entity.EmptyBox)); } }
        public static string kEmptyText_Eq_deg { get { return emptyTextField(mo(Entity.EmptyBox) + mo(Entity.deg)); } }
        public static string kEmptyText_Eq_rad { get { return emptyTextField(mo(Entity.EmptyBox) + mo(Entity.Rad)); } }
        /// <summary>A point's coordinates: (□,□).</summary>
        public static string kEmptyText_Eq_pts { get { return emptyTextField(mo(Entity.lpar) + mo(Entity.EmptyBox) + mo(Entity.comma) + mo(Entity.EmptyBox) + mo(Entity.rpar)); } }

        #endregion

        #region String builders

        public static string mo(string inner, string attribs = "") { return CreateXml(inner, "mo", attribs); }
        public static string mo(EntityPair ent, string attribs = "") { return CreateXml(ent.getEntity(), "mo", attribs); }
        public static string mi(string inner, string attribs = "") { return CreateXml(inner, "mi", attribs); }
        public static string mi(char inner, string attribs = "") { return mi(inner.ToString(), attribs); }
        public static string mi(EntityPair ent, string attribs = "") { return CreateXml(ent.getEntity(), "mi", attribs); }

        /// <summary>One mn per character: 19 gives mn 1 then mn 9, as numbers are kept digit by digit; -1 gives the minus sign then mn 1.</summary>
        public static string mn(string number, string attribs = "")
        {
            string ret = "";
            foreach (char c in number)
            {
                // the sign of a negative number is the minus operator
                ret += (c == '-') ? mo(Entity.minus, attribs) : CreateXml(c.ToString(), "mn", attribs);
            }
            return ret;
        }
        public static string mn(int number, string attribs = "") { return mn(number.ToString(), attribs); }
        public static string mn(float number, string attribs = "") { return mn(number.ToString(System.Globalization.CultureInfo.InvariantCulture), attribs); }
        public static string mn(double number, string attribs = "") { return mn(number.ToString(System.Globalization.CultureInfo.InvariantCulture), attribs); }
        public static string mn(EntityPair ent, string attribs = "") { return CreateXml(ent.getEntity(), "mn", attribs); }

        public static string mrow(string inner, string attribs = "") { return CreateXml(inner, "mrow", attribs); }
        public static string mrow_wrapper(string inner, string attribs = "") { return CreateXml(inner, "mrow_wrapper", attribs); }
        public static string mfenced(string inner, string attribs = "") { return CreateXml(inner, "mfenced", attribs); }

        /// <summary>Text as an mtext element; it reads back as a row of one node per character.</summary>
        public static string mtext(string text, string attribs = "") { return CreateXml(text, "mtext", attribs); }
        /// <summary>Text as its characters (mstring) in an mrow_wrapper.</summary>
        public static string mtext_wrapper(string text, string attribs = "") { return mrow_wrapper(mstring(text), attribs); }

        /// <summary>
        /// Each character as its own element (MyXml.char2_mo_mi_mn picks mn, mo or mi), each with
        /// attribs.
        /// </summary>
        public static string mstring(string str, string attribs = "")
        {
            string ret = "";
            if (str == null)
            {
                return ret;
            }
            foreach (char c in str)
            {
                MyXml.char2_mo_mi_mn(c.ToString(), out string inner, out string element, out bool rightArrow);
                ret += CreateXml(inner, element, attribs);
            }
            return ret;
        }

        /// <summary>xml between parentheses that match its height.</summary>
        public static string wrap_parens(string xml)
        {
            return mo(Entity.lpar, MyAttrs.attr___my_matched_h_r(true)) + xml + mo(Entity.rpar, MyAttrs.attr___my_matched_h_l(true));
        }

        /// <summary>A script part is one row: anything else is wrapped in an mrow.</summary>
        static string wrapPart(string xml)
        {
            if (xml == null)
            {
                return "";
            }
            string x = xml.Trim();
            if (x.StartsWith("<mrow") && !x.StartsWith("<mrow_") && getLocalName(x) == "mrow" && Get_XmlDocElement("", x) != null)
            {
                return xml;
            }
            return mrow(xml);
        }

        public static string mfrac(string numer, string denom, string attribs = "") { return CreateXml(wrapPart(numer) + wrapPart(denom), kM_Frac, attribs); }
        /// <summary>numer divided by an empty box to fill in (both sides of an equation divided alike).</summary>
        public static string mfrac(string numer) { return mfrac(numer, mo(Entity.EmptyBox)); }
        public static string mstacked(string top, string bottom, string attribs = "") { return CreateXml(wrapPart(top) + wrapPart(bottom), kM_Stacked_Frac, attribs); }
        public static string msup(string base_xml, string sup, string attribs = "") { return CreateXml(wrapPart(base_xml) + wrapPart(sup), kM_Sup, attribs); }
        /// <summary>A superscript whose base keeps its own colours.</summary>
        public static string msup_nc(string base_xml, string sup, string attribs = "") { return CreateXml(wrapPart(base_xml) + wrapPart(sup), kM_Sup_NC, attribs); }
        public static string msub(string base_xml, string sub, string attribs = "") { return CreateXml(wrapPart(base_xml) + wrapPart(sub), kM_Sub, attribs); }
        public static string msubsup(string base_xml, string sub, string sup, string attribs = "") { return CreateXml(wrapPart(base_xml) + wrapPart(sub) + wrapPart(sup), kM_SubSup, attribs); }
        /// <summary>Radical, then index (kMRoot_Sqrt_xml for a square root).</summary>
        public static string mroot(string radical, string index, string attribs = "") { return CreateXml(wrapPart(radical) + wrapPart(index), kM_Root, attribs); }
        public static string mover(string base_xml, string over, string attribs = "") { return CreateXml(wrapPart(base_xml) + wrapPart(over), kM_Over, attribs); }
        public static string munder(string base_xml, string under, string attribs = "") { return CreateXml(wrapPart(base_xml) + wrapPart(under), kM_Under, attribs); }
        public static string munderover(string base_xml, string under, string over, string attribs = "") { return CreateXml(wrapPart(base_xml) + wrapPart(under) + wrapPart(over), kM_Under_Over, attribs); }

        /// <summary>Units drawn one and a half times the size of the text around them.</summary>
        public static string big_units(string xml) { return mrow(xml, MyAttrs.attr___my_scaler(1.5f)); }

        public static string my_project(string inner, string attribs = "") { return CreateXml(inner, "my_project", attribs); }
        public static string my_page(string inner, string attribs = "") { return CreateXml(inner, "my_page", attribs); }
        public static string my_eqrow(string inner, string attribs = "") { return CreateXml(inner, "my_eqrow", attribs); }
        public static string my_textfield(string inner, string attribs = "") { return CreateXml(inner, "my_textfield", attribs); }
        public static string my_textbox(string inner, string attribs = "") { return CreateXml(inner, "my_textbox", attribs); }
        public static string my_flt_cmt(string inner, string attribs = "") { return CreateXml(inner, "my_flt_cmt", attribs); }
        public static string my_message(string inner, string attribs = "") { return CreateXml(inner, "my_message", attribs); }
        public static string my_row_note(string inner, string attribs = "") { return CreateXml(inner, "my_row_note", attribs); }
        public static string my_drawing(string inner, string attribs = "") { return CreateXml(inner, "my_drawing", attribs); }
        public static string my_shape(string inner, string attribs = "") { return CreateXml(inner, "my_shape", attribs); }
        public static string op_seq_list(string inner, string attribs = "") { return CreateXml(inner, "op_seq_list", attribs); }
        public static string obj(string inner, string attribs) { return CreateXml_NestChk(inner, Ele__obj, attribs); }

        static string makeShape(string shape_name, string attribs = null, string inner = "", int sides = 0)
        {
            int g = MyDrawing.getGridsPerHash;
            return my_shape(inner, MyAttrs.attr___my_shape_name(shape_name)
                                + (attribs ?? MyAttrs.attr___my_grid_w(g) + MyAttrs.attr___my_grid_h(g) + MyAttrs.attr___my_grid_end_x(g) + MyAttrs.attr___my_grid_end_y(g))
                                + (sides != 0 ? MyAttrs.attr___my_misc_int(sides) : ""));
        }

        /// <summary>A text box shape holding the text field textfield_xml (a my_textfield).</summary>
        public static string makeShape_textField(string textfield_xml, bool no_cursor = false)
        {
            string attribs = MyAttrs.attr___my_shape_name(MyBase.DrawMode_Shape__TextBox);
            if (no_cursor)
            {
                attribs += MyAttrs.attr___my_no_cursor();
            }
            return my_shape(textfield_xml, attribs);
        }
        static string emptyTextField(string xml)
        {
            return makeShape_textField(my_textfield(xml, MyAttrs.attr___my_no_cursor_lt() + MyAttrs.attr___my_no_cursor_rt()));
        }

        /// <summary>A rows x cols matrix of empty boxes.</summary>
        public static string new_Matrix_MTR(string indent, int rows, int cols)
        {
            string table = "";
            for (int r = 0; r < rows; r++)
            {
                string row = "";
                for (int c = 0; c < cols; c++)
                {
                    row += CreateXml(CreateXml(mo(Entity.EmptyBox), "matrix_cell"), "mtd");
                }
                table += CreateXml(row, "mtr");
            }
            return CreateXml(table, "mtable");
        }

        /// <summary>The size x size identity matrix.</summary>
        public static string new_Matrix_MTR_identity(string indent, int size)
        {
            string table = "";
            for (int r = 0; r < size; r++)
            {
                string row = "";
                for (int c = 0; c < size; c++)
                {
                    row += CreateXml(CreateXml(mn(r == c ? 1 : 0), "matrix_cell"), "mtd");
                }
                table += CreateXml(row, "mtr");
            }
            return CreateXml(table, "mtable");
        }

        /// <summary>The element a character is written in: digits and the point are mn, letters mi, the rest mo.</summary>
        public static string GetMLElementFor(char c)
        {
            if (char.IsDigit(c) || c == '.')
            {
                return "mn";
            }
            if (char.IsLetter(c))
            {
                return "mi";
            }
            return "mo";
        }

        #endregion

        #region Xml helpers

        static XmlDocument loadDoc(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(fixXml(xml));
            return doc;
        }

        /// <summary>The root element's name, or "" when xml has no element.</summary>
        public static string getLocalName(string xml)
        {
            if (string.IsNullOrEmpty(xml))
            {
                return "";
            }
            var m = System.Text.RegularExpressions.Regex.Match(xml, @"<\s*([A-Za-z_][\w\-\.]*)");
            return m.Success ? m.Groups[1].Value : "";
        }

        /// <summary>The root element's text, or "" for bad xml.</summary>
        public static string getInnerText(string xml)
        {
            XmlElement el = Get_XmlDocElement("", xml);
            return el == null ? "" : el.InnerText;
        }

        public static bool isNodeElement(string element)
        {
            return element == "mo" || element == "mi" || element == "mn" || element == "mtext";
        }

        public static bool CheckIfValidXml(string xml)
        {
            bool bad;
            return Get_XmlDocElement("", xml, out bad) != null;
        }

        public static bool test_XmlIsValid(string indent, string xml)
        {
            bool bad;
            XmlElement el = Get_XmlDocElement(indent, xml, out bad);
            if (el == null && bad)
            {
                MyDebug.DPrint(DebugStuff.Global.sprintf("{0}not valid xml: {1}", indent, xml), false);
            }
            return el != null;
        }

        public static void DumpXml(string indent, string xml)
        {
            XmlDPrint(indent, xml);
        }

        /// <summary>
        /// Parses like the three-argument form. want_PI keeps a leading xml declaration out of the
        /// way of the parse; in_Multi_Undo_Redo and want_BMP only mark the trace.
        /// </summary>
        public static XmlElement Get_XmlDocElement(string indent, string xml, bool want_PI, bool in_Multi_Undo_Redo = false, bool want_BMP = false)
        {
            bool badXml;
            if (xml != null && !want_PI && xml.TrimStart().StartsWith("<?"))
            {
                int end = xml.IndexOf("?>");
                if (end >= 0)
                {
                    xml = xml.Substring(end + 2);
                }
            }
            XmlElement el = Get_XmlDocElement(indent + (in_Multi_Undo_Redo ? "undo/redo: " : "") + (want_BMP ? "bmp: " : ""), xml, out badXml);
            return el;
        }
        public static XmlElement Get_XmlDocElement(string indent, MyXml xml, bool want_PI, bool in_Multi_Undo_Redo = false, bool want_BMP = false)
        {
            return Get_XmlDocElement(indent, xml?.xml_str, want_PI, in_Multi_Undo_Redo, want_BMP);
        }

        /// <summary>
        /// The raw content of xml's root element: its inner xml with the attributes taken off, so
        /// it compares with kMRoot_Sqrt_raw and kMRoot_Space_raw whatever layout the parts carry.
        /// Null when xml does not parse.
        /// </summary>
        public static string getXml_InnerXml(string indent, string xml)
        {
            XmlElement el = Get_XmlDocElement(indent, xml);
            if (el == null)
            {
                return null;
            }
            foreach (XmlElement e in el.GetElementsByTagName("*"))
            {
                e.RemoveAllAttributes();
            }
            return el.InnerXml;
        }

        /// <summary>
        /// Removes every element named element (with its content) anywhere in xml, which may hold
        /// several top-level elements.
        /// </summary>
        public static string RemoveElement(string indent, string xml, string element)
        {
            if (!APP.isValid(xml))
            {
                return xml;
            }
            try
            {
                XmlDocument doc = loadDoc("<ml_root>" + xml + "</ml_root>");
                XmlNodeList found = doc.DocumentElement.GetElementsByTagName(element);
                List<XmlNode> list = new List<XmlNode>();
                foreach (XmlNode n in found)
                {
                    list.Add(n);
                }
                foreach (XmlNode n in list)
                {
                    n.ParentNode.RemoveChild(n);
                }
                return doc.DocumentElement.InnerXml;
            }
            catch (Exception ex)
            {
                MyDebug.DPrint(DebugStuff.Global.sprintf("{0}bad xml: {1}   {2}", indent, ex.Message, xml), false);
            }
            return xml;
        }

        /// <summary>
        /// When xml's root is element, the same content and attributes under new_element.
        /// </summary>
        public static string ReplaceElementOuter(string indent, string xml, string element, string new_element)
        {
            XmlElement el = Get_XmlDocElement(indent, xml);
            if (el == null || el.LocalName != element)
            {
                return xml;
            }
            string attribs = "";
            foreach (XmlAttribute a in el.Attributes)
            {
                attribs += " " + a.Name + "=\"" + System.Security.SecurityElement.Escape(a.Value) + "\"";
            }
            return CreateXml(el.InnerXml, new_element, attribs.Trim());
        }

        /// <summary>
        /// Makes each part a single row: a part that is not an mrow is wrapped in one, an
        /// mrow_wrapper becomes an mrow; empty parts stay empty. A part that does not parse sets
        /// deleteMe.
        /// </summary>
        public static void verifyWrapped(ref bool deleteMe, ref string xml_1, ref string xml_2, ref string xml_3)
        {
            xml_1 = verifyWrapped(ref deleteMe, xml_1);
            xml_2 = verifyWrapped(ref deleteMe, xml_2);
            xml_3 = verifyWrapped(ref deleteMe, xml_3);
        }
        static string verifyWrapped(ref bool deleteMe, string xml)
        {
            if (!APP.isValid(xml))
            {
                return xml;
            }
            XmlElement el = Get_XmlDocElement("", xml);
            if (el == null)
            {
                deleteMe = true;
                return xml;
            }
            if (el.LocalName == "mrow")
            {
                return xml;
            }
            if (el.LocalName == "mrow_wrapper")
            {
                return ReplaceElementOuter("", xml, "mrow_wrapper", "mrow");
            }
            return mrow(xml);
        }

        /// <summary>The element children of xml's root, or null when it does not parse.</summary>
        static List<XmlElement> childElements(string xml, string element)
        {
            XmlElement el = Get_XmlDocElement("", xml);
            if (el == null || (element != null && el.LocalName != element))
            {
                return null;
            }
            List<XmlElement> kids = new List<XmlElement>();
            foreach (XmlNode n in el.ChildNodes)
            {
                if (n is XmlElement e)
                {
                    kids.Add(e);
                }
            }
            return kids;
        }

        /// <summary>The xml of a part, without its row when it is one.</summary>
        static string partXml(XmlElement part)
        {
            return part.LocalName == "mrow" ? part.InnerXml : part.OuterXml;
        }

        /// <summary>An msup's base and exponent.</summary>
        public static bool msup_xml(string xml, out string base_xml, out string sup_xml)
        {
            base_xml = sup_xml = "";
            List<XmlElement> kids = childElements(xml, kM_Sup) ?? childElements(xml, kM_Sup_NC);
            if (kids == null || kids.Count != 2)
            {
                return false;
            }
            base_xml = partXml(kids[0]);
            sup_xml = partXml(kids[1]);
            return true;
        }

        /// <summary>An msup's base and exponent as plain text.</summary>
        public static bool msup_text(string xml, out string base_text, out string sup_text)
        {
            base_text = sup_text = "";
            List<XmlElement> kids = childElements(xml, kM_Sup) ?? childElements(xml, kM_Sup_NC);
            if (kids == null || kids.Count != 2)
            {
                return false;
            }
            base_text = EqParser.xml2Str("", kids[0].OuterXml);
            sup_text = EqParser.xml2Str("", kids[1].OuterXml);
            return true;
        }

        public static bool msub_xml(string xml, out string base_xml, out string sub_xml)
        {
            base_xml = sub_xml = "";
            List<XmlElement> kids = childElements(xml, kM_Sub);
            if (kids == null || kids.Count != 2)
            {
                return false;
            }
            base_xml = partXml(kids[0]);
            sub_xml = partXml(kids[1]);
            return true;
        }

        public static bool msubsup_xml(string xml, out string base_xml, out string sub_xml, out string sup_xml)
        {
            base_xml = sub_xml = sup_xml = "";
            List<XmlElement> kids = childElements(xml, kM_SubSup);
            if (kids == null || kids.Count != 3)
            {
                return false;
            }
            base_xml = partXml(kids[0]);
            sub_xml = partXml(kids[1]);
            sup_xml = partXml(kids[2]);
            return true;
        }

        /// <summary>An mroot's radical and index.</summary>
        public static bool mroot_xml(string xml, out string base_xml, out string degree_xml)
        {
            base_xml = degree_xml = "";
            List<XmlElement> kids = childElements(xml, kM_Root);
            if (kids == null || kids.Count != 2)
            {
                return false;
            }
            base_xml = partXml(kids[0]);
            degree_xml = partXml(kids[1]);
            return true;
        }

        /// <summary>A square root's radical: an mroot whose index is kMRoot_Sqrt_xml.</summary>
        public static bool msqrt_xml(string xml, out string base_xml)
        {
            string degree_xml;
            if (mroot_xml(xml, out base_xml, out degree_xml) && degree_xml == kMRoot_Sqrt_raw)
            {
                return true;
            }
            base_xml = "";
            return false;
        }

        /// <summary>The number xml (or plain text) stands for, as an int.</summary>
        public static bool getNumber(string xml, out int number)
        {
            return int.TryParse(numberText(xml), System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out number);
        }
        public static bool getNumber(string xml, out float number)
        {
            return float.TryParse(numberText(xml), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out number);
        }
        static string numberText(string xml)
        {
            if (xml == null)
            {
                return "";
            }
            if (xml.TrimStart().StartsWith("<"))
            {
                // several digits are several elements: read them as one row
                xml = EqParser.xml2Str("", mrow(xml));
            }
            return xml.Trim();
        }

        #endregion

        #region Entities

        /// <summary>
        /// Every known entity: the font entities (Entity.init_Entity) and each icon entity as its
        /// getter first builds it (makeEntityPair).
        /// </summary>
        public static List<EntityPair> theEntities = new List<EntityPair>();

        /// <summary>
        /// One entity: its "&amp;Name" key, its code string, its display string and what draws it
        /// (a font glyph, one or two icon line tables with their colours, or image bits).
        /// </summary>
        public partial class EntityPair
        {
            public string _name;                // "&Name"
            public string _ucode;
            public string _str;
            public MyColor _color = MyColors.Black;
            public MyColor _color2;
            public int[,] _lineAry_new;
            public int[,] _lineAry2_new;
            public MyImgBits[] _imgBitsAry;
            public int font_rows;               // the glyph's or the icon's size
            public int font_cols;
            protected ulong[,] _fontUintAry;
            bool _isIcon;

            /// <summary>
            /// A font entity (the MyFonts classes): name, code, the display string when it differs
            /// from the code, and the glyph bits (two 64-bit words per row at most four) with
            /// their size.
            /// </summary>
            public EntityPair(string name, string ucode, string str = null, ulong[,] fontUintAry = null, int rows = 0, int cols = 0)
            {
                _name = name;
                _ucode = ucode;
                _str = str;
                _fontUintAry = fontUintAry;
                font_rows = rows;
                font_cols = cols;
            }

            /// <summary>
            /// An icon entity: the first icon draws in color, the second (when given) over it in
            /// color2.
            /// </summary>
            public EntityPair(string name, string ucode, MyIcon icon, MyColor color, MyIcon icon2, MyColor color2, string str = null)
            {
                _name = name;
                _ucode = ucode;
                _str = str;
                _isIcon = true;
                if (icon != null)
                {
                    _lineAry_new = icon.lineAry_new;
                    font_rows = icon.rows;
                    font_cols = icon.cols;
                }
                if (icon2 != null)
                {
                    _lineAry2_new = icon2.lineAry_new;
                    font_rows = Math.Max(font_rows, icon2.rows);
                    font_cols = Math.Max(font_cols, icon2.cols);
                }
                if (color != null)
                {
                    _color = color;
                }
                _color2 = color2;
            }

            /// <summary>
            /// The icon getters of Entity pass their own backing field: the entry is built and
            /// registered once, later calls return the stored one.
            /// </summary>
            static EntityPair makeEntityPair(ref EntityPair ep, string name, string ucode, MyIcon icon, MyColor color, MyIcon icon2, MyColor color2, string str)
            {
                if (ep == null)
                {
                    ep = new EntityPair(name, ucode, icon, color, icon2, color2, str);
                    lock (theEntities)
                    {
                        theEntities.Add(ep);
                    }
                }
                return ep;
            }
            public static EntityPair makeEntityPair(ref EntityPair ep, string name, string ucode, MyIcon icon)
            {
                return makeEntityPair(ref ep, name, ucode, icon, null, null, null, null);
            }
            public static EntityPair makeEntityPair(ref EntityPair ep, string name, string ucode, MyIcon icon, string str)
            {
                return makeEntityPair(ref ep, name, ucode, icon, null, null, null, str);
            }
            public static EntityPair makeEntityPair(ref EntityPair ep, string name, string ucode, MyIcon icon, MyColor color)
            {
                return makeEntityPair(ref ep, name, ucode, icon, color, null, null, null);
            }
            /// <summary>
            /// Two icons and one colour: the colour is the second icon's, the first draws black
            /// (makeEntityCopy tints the first).
            /// </summary>
            public static EntityPair makeEntityPair(ref EntityPair ep, string name, string ucode, MyIcon icon, MyIcon icon2, MyColor color2)
            {
                return makeEntityPair(ref ep, name, ucode, icon, null, icon2, color2, null);
            }
            public static EntityPair makeEntityPair(ref EntityPair ep, string name, string ucode, MyIcon icon, MyColor color, MyIcon icon2, MyColor color2)
            {
                return makeEntityPair(ref ep, name, ucode, icon, color, icon2, color2, null);
            }

            /// <summary>
            /// A copy of ep whose first colour is color; the copy is not registered, so lookups
            /// still find the shared entry.
            /// </summary>
            public static EntityPair makeEntityCopy(EntityPair ep, MyColor color)
            {
                EntityPair c = (EntityPair)ep.MemberwiseClone();
                if (color != null)
                {
                    c._color = color;
                }
                return c;
            }

            /// <summary>The entity as MathML text: "@@Name;".</summary>
            public string getEntity()
            {
                string n = _name ?? "";
                if (n == "")
                {
                    return "";
                }
                if (n.StartsWith("&"))
                {
                    n = n.Substring(1);
                }
                return kAmpsandReplacement + n + ";";
            }
            public string getUCode() { return _ucode; }
            /// <summary>The display string, or the code when there is none.</summary>
            public string getStr() { return _str ?? _ucode; }
            public string getName() { return _name; }
            public MyColor getColor() { return _color; }
            public int getRows() { buildGlyph(); return font_rows; }
            public int getCols() { buildGlyph(); return font_cols; }
            public void getMySize(string indent, out int w, out int h)
            {
                w = getCols();
                h = getRows();
            }
            public bool getIsIcon() { return _isIcon; }
            public bool getIsImage() { return _imgBitsAry != null; }
            public bool getIsFont() { return getFontUintAry(eFontType.Default) != null; }

            /// <summary>The glyph bits for the font type; one table serves every type.</summary>
            public virtual ulong[,] getFontUintAry(eFontType fontType)
            {
                buildGlyph();
                return _fontUintAry;
            }

            /// <summary>
            /// The font entities' glyph tables came from a font generator and are not in the
            /// source: a font entity draws its string once with the system font at
            /// kDef_Bitmap_FontSize pixels into the same layout (column c is bit 63 - c % 64 of
            /// word c / 64, at most four words a row).
            /// </summary>
            void buildGlyph()
            {
                if (_isIcon || _fontUintAry != null || _imgBitsAry != null || string.IsNullOrEmpty(getStr()))
                    return;
                var flags = System.Windows.Forms.TextFormatFlags.NoPadding;
                using (var font = new System.Drawing.Font(FontMgr.GetFont_Name(eFontType.Default) ?? "Calibri", SysConst.kDef_Bitmap_FontSize, System.Drawing.GraphicsUnit.Pixel))
                {
                    var sz = System.Windows.Forms.TextRenderer.MeasureText(getStr(), font, System.Drawing.Size.Empty, flags);
                    int cols = Math.Min(Math.Max(sz.Width, 1), 256), rows = Math.Max(sz.Height, 1);
                    var bits = new ulong[rows, (cols + 63) / 64];
                    using (var bm = new System.Drawing.Bitmap(cols, rows))
                    using (var g = System.Drawing.Graphics.FromImage(bm))
                    {
                        g.Clear(System.Drawing.Color.White);
                        System.Windows.Forms.TextRenderer.DrawText(g, getStr(), font, System.Drawing.Point.Empty, System.Drawing.Color.Black, flags);
                        for (int r = 0; r < rows; r++)
                            for (int c = 0; c < cols; c++)
                                if (bm.GetPixel(c, r).GetBrightness() < 0.5f)
                                    bits[r, c / 64] |= 1UL << (63 - c % 64);
                    }
                    font_rows = rows;
                    font_cols = cols;
                    _fontUintAry = bits;
                }
            }

            /// <summary>
            /// The glyph drawn in color; cols/rows of 0 take the entity's own size.
            /// </summary>
            public object getBitmap(MyColor color, eFontType fontType, string str, int cols, int rows)
            {
                if (cols <= 0) { cols = getCols(); }
                if (rows <= 0) { rows = getRows(); }
                return MyBase.buildFontBitMap("", getFontUintAry(fontType), cols, rows, color, _name, str ?? getStr());
            }

            public string namedPtr { get { return "Ent_" + _name; } }

            public override string ToString()
            {
                return namedPtr;
            }
        }

        /// <summary>"@@Name;", "&amp;Name;", "&amp;Name" and "Name" all give "Name".</summary>
        static string bareEntityName(string s)
        {
            if (s == null)
            {
                return "";
            }
            if (s.StartsWith(kAmpsandReplacement))
            {
                s = s.Substring(kAmpsandReplacement.Length);
            }
            else if (s.StartsWith("&"))
            {
                s = s.Substring(1);
            }
            return s.TrimEnd(';');
        }

        static EntityPair findEntity(Predicate<EntityPair> match)
        {
            lock (theEntities)
            {
                return theEntities.Find(match);
            }
        }

        /// <summary>The entity by name in any of its spellings ("@@Name;", "&amp;Name", "Name").</summary>
        public static EntityPair getEntityPair_Name(string name)
        {
            string n = bareEntityName(name);
            if (n == "")
            {
                return null;
            }
            EntityPair ep = findEntity(x => bareEntityName(x._name) == n);
            if (ep == null && loadIconEntities())
            {
                ep = findEntity(x => bareEntityName(x._name) == n);
            }
            return ep;
        }

        static bool iconEntitiesLoaded = false;
        /// <summary>
        /// An icon entity is registered when its Entity getter first builds it; a document may name
        /// one before that, so on the first miss every getter is run once. False when done already.
        /// </summary>
        static bool loadIconEntities()
        {
            if (iconEntitiesLoaded)
            {
                return false;
            }
            iconEntitiesLoaded = true;
            foreach (System.Reflection.PropertyInfo pi in typeof(Entity).GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static))
            {
                if (pi.PropertyType == typeof(EntityPair))
                {
                    try
                    {
                        pi.GetValue(null);
                    }
                    catch (Exception ex)
                    {
                        MyDebug.DPrint(DebugStuff.Global.sprintf("entity {0} not built: {1}", pi.Name, ex.Message), false);
                    }
                }
            }
            return true;
        }

        /// <summary>The entity whose code is ucode.</summary>
        public static EntityPair getEntityPair_UCode(string ucode)
        {
            if (string.IsNullOrEmpty(ucode))
            {
                return null;
            }
            return findEntity(x => x._ucode == ucode);
        }

        /// <summary>By code, then by display string, then by name.</summary>
        public static EntityPair getEntityPair(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return null;
            }
            return getEntityPair_UCode(str) ?? findEntity(x => x._str == str) ?? getEntityPair_Name(str);
        }

        /// <summary>The entity written as entity text ("@@Name;" or "&amp;Name;"), else null.</summary>
        public static EntityPair getUCodeFor_Entity(string entity)
        {
            if (entity == null || !(entity.StartsWith(kAmpsandReplacement) || entity.StartsWith("&")) || !entity.EndsWith(";"))
            {
                return null;
            }
            return getEntityPair_Name(entity);
        }

        /// <summary>The entity text ("@@Name;") for a code, or "" when no entity has it.</summary>
        public static string getEntityFor_UCode(string ucode)
        {
            EntityPair ep = getEntityPair_UCode(ucode);
            return ep == null ? "" : ep.getEntity();
        }

        /// <summary>
        /// The string an entity text stands for, as the calculator reads it (EqParser.xml2Str): the
        /// minus, times and divide signs are its -, * and /; an unknown one is returned as given.
        /// </summary>
        public static string getStringForEntity(string entity)
        {
            EntityPair ep = getUCodeFor_Entity(entity);
            if (ep == Entity.minus) return "-";
            if (ep == Entity.times) return "*";
            if (ep == Entity.divide) return "/";
            return ep == null ? entity : ep.getStr();
        }

        #endregion
    }
}
