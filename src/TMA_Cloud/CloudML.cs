/*
 * Builds and parses the XML strings used by the cloud code, and prints them for debugging. Every
 * parse goes through the three-argument Get_XmlDocElement. It strips empty mrow pairs and runs
 * fixXml, which removes line breaks, pads empty mi elements and rewrites ampersands as "@@"
 * through fixEntityStr. Only then does it load the text into an XmlDocument. getXmlStr_forElement
 * and the public XmlDPrint both work on that parsed root, while CreateXml wraps strings in tags
 * and unfixAmpEntity turns "@@" back into "&". The static fixCount is shared state, and
 * fixEntityStr updates it.
 */
using System;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using DebugStuff;
using Debug = System.Diagnostics.Debug;

// This file has CloudML class

namespace TMA_Cloud {
    public partial class CloudML {
        /// <summary>
        /// Static counter shared by all callers; fixEntityStr adds one each time it rewrites
        /// ordinary ampersands, but not when it rewrites the "&lt;mo&gt;&amp;&lt;/mo&gt;" case.
        /// </summary>
        static int fixCount=0;
        /// <summary>
        /// Element names and markers for the cloud XML. Ele__mtext is "#text", the LocalName that
        /// System.Xml gives text nodes, and Get_XmlDocElement rejects any document whose outer XML
        /// holds that string. Ele__cdata_start and Ele__cdata_end are the CDATA delimiters, not
        /// element names.
        /// </summary>
        public const string Ele__cloud = "cloud", Ele__content = "content", Ele__fileSys = "fileSys", Ele__my_group = "my_group", Ele__file = "file",
            Ele__voice = "voice", Ele__image = "image", Ele__file_header = "file_header", Ele__owner = "owner", Ele__dir = "dir",
            Ele__name = "name", Ele__list = "list", Ele__eq_list = "eq_list", Ele__obj = "obj", Ele__bool = "bool",
            Ele__int = "int", Ele__int1 = "int1", Ele__long = "long", Ele__time = "time", Ele__from = "from", Ele__msg_filename = "msg_filename", Ele__msg_xml = "msg_xml",
            Ele__msg="msg", Ele__misc="misc", Ele__misc1="misc1", Ele__misc2="misc2", Ele__thread = "thread", Ele__pdf="pdf", Ele__page="page",
            Ele__cdata = "cdata", Ele__mtext = "#text", Ele__float = "float",
            Ele__insertAt = "insertAt", Ele__removeFrom = "removeFrom", Ele__replaceFrom = "replaceFrom", Ele__currentStep = "currentStep",
            Ele__cdata_start = "<![CDATA[",   Ele__cdata_end = "]]>",
            Ele__serialized_binary = "serialized_binary";




        /// <summary>
        /// Overload for the MyXml wrapper; it parses the wrapper's xml_str field.
        /// </summary>
        public static XmlElement Get_XmlDocElement(string indent, FenvaTra.MyXml my_xml) {
            return Get_XmlDocElement(indent, my_xml.xml_str);
        }


        /// <summary>
        /// Overload for callers that don't need to tell bad XML from empty input; it discards the
        /// badXml flag.
        /// </summary>
        public static XmlElement Get_XmlDocElement(string indent, string xml) {
            bool dummy;
            return Get_XmlDocElement(indent, xml, out dummy);
        }

        /// <summary>
        /// Returns the document's root element, or null. For null, "" or a single space it returns
        /// null with badXml left false. A parse exception, or a root whose outer XML contains
        /// "#text", returns null with badXml true, so badXml separates empty input from broken
        /// input.
        /// </summary>
        public static XmlElement Get_XmlDocElement(string indent, string xml, out bool badXml) {
            badXml=false;
            if (xml==null || xml=="" || xml==" ") {
                return null;
            }

            // Only the exact text "<mrow></mrow>" is removed; an empty mrow with attributes or
            // inner whitespace is kept.
            xml=xml.Replace("<mrow></mrow>", "");

            XmlElement el=null;
            XmlDocument xmlDoc=new XmlDocument();
            // Cleaning must come before LoadXml, because a bare "&" that isn't a valid entity
            // would make the parser throw. fixXml turns it into "@@" first.
            xml=fixXml(xml);
            try {
                xmlDoc.LoadXml(xml);
                el=xmlDoc.DocumentElement;
                // Comparing the serialized root against "#text" rejects any document whose markup
                // or content includes that literal string.
                if (el==null || el.OuterXml==null || el.OuterXml.Contains(CloudML.Ele__mtext)) {
                    MyDebug.DPrint(Global.sprintf("{0}bad xml: {1}", indent, el.OuterXml), false);
                    badXml=true;
                    return null;
                }

            } catch (Exception ex) {
                // Logs where the call came from, the full XML text, the exception message and the
                // stack trace. The exception is swallowed, and the caller only sees null and
                // badXml.
                MyDebug.DPrint_whereFrom(Global.sprintf("{0} bad xml: ", indent));
                MyDebug.DPrint(Global.sprintf("{0} bad xml: ", indent), false);
                MyDebug.DPrint(Global.sprintf("{0} bad xml: ", indent), false);
                MyDebug.DPrint(Global.sprintf("{0} bad xml: '{1}'", indent, xml), MyDebug.kNoTrim);
                MyDebug.DPrint(Global.sprintf("{0} bad xml: {1}", indent, ex.Message), false);
                MyDebug.DPrint(Global.sprintf("{0} bad xml: {1}", indent, ex.StackTrace), MyDebug.kNoTrim);
                el=null;
                badXml=true;
            }


            return el;
        }

        /// <summary>
        /// Walks down the first-child chain from the root and returns the outer XML of the first
        /// element named element. The walk stops when a node has no children, or when a first child
        /// is not an element, because the "as" cast then gives null. A match that has no children
        /// is never returned. Example: for "&lt;a&gt;&lt;b&gt;&lt;c/&gt;&lt;/b&gt;&lt;/a&gt;",
        /// element "b" gives b's outer XML, while "c" gives "".
        /// </summary>
        public static string getXmlStr_forElement(string indent, string xml, string element) {
            string res="";
            XmlElement el=Get_XmlDocElement(indent, xml);
            while (el!=null && el.HasChildNodes) {
                if (el.LocalName==element) {
                    return el.OuterXml;
                }
                el=el.FirstChild as XmlElement;
            }
            return res;
        }

        /// <summary>
        /// Wraps inner in an element, with attribs written as given. Nothing is escaped, so inner
        /// and attribs must already be valid XML. Example: inner "5", element "int" gives
        /// "&lt;int&gt;5&lt;/int&gt;".
        /// </summary>
        public static string CreateXml(string inner, string element, string attribs="") {
            if (attribs=="") {
                return Global.sprintf("<{1}>{0}</{1}>", inner, element);
            }
            return Global.sprintf("<{1} {2}>{0}</{1}>", inner, element, attribs);
        }

        /// <summary>
        /// Asserts that inner has no opening tag of the same element, in the forms "&lt;name&gt;"
        /// and "&lt;name ". A tag such as "&lt;names&gt;" is not caught, and a null inner skips the
        /// check.
        /// </summary>
        public static string CreateXml_NestChk(string inner, string element, string attribs="") {
            if (inner!=null) {
                MyDebug.DoAssert(!inner.Contains("<"+element+">") && !inner.Contains("<"+element+" "), "Nesting not allowed for: "+element+"    inner: "+inner);
            }
            return CreateXml(inner, element, attribs);
        }

        /// <summary>
        /// Parses xml through Get_XmlDocElement, so the printed tree shows "@@" in place of
        /// "&amp;". Returns false when the input is empty or doesn't parse. The caller-info
        /// arguments are passed down so every printed line is attributed to the original caller.
        /// </summary>
        public static bool XmlDPrint(string indent, string xml, [System.Runtime.CompilerServices.CallerMemberName] string memberName="",
            [System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath="",
            [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber=0)
        {
            bool res=false;
            XmlElement xNode=Get_XmlDocElement(indent+"Dump: ", new FenvaTra.MyXml(xml));
            if (xNode!=null) {
                XmlDPrint(indent, xNode, memberName, sourceFilePath, sourceLineNumber);
                res=true;
            }
            return res;
        }

        /// <summary>
        /// Prints one node per line and indents each child level by four spaces. A node with no
        /// children is printed self-closed with its attributes. A node with children gets an
        /// opening line, its children and a closing line. Text nodes are printed by name only
        /// ("&lt;#text /&gt;"), so their content doesn't appear.
        /// </summary>
        static void XmlDPrint(string indent, XmlNode xNode, [System.Runtime.CompilerServices.CallerMemberName] string memberName="",
            [System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath="",
            [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber=0)
        {
            if (xNode!=null) {
                string attribStr="";
                // Text and other non-element nodes return null for Attributes, so this check keeps
                // the loop off them.
                if (xNode.Attributes != null) {
                    foreach (XmlAttribute att in xNode.Attributes) {
                        attribStr+=Global.sprintf("{0}={1}  ", att.Name, att.Value);
                    }
                }

                if (!xNode.HasChildNodes) {
                    MyDebug.DPrint(Global.sprintf("{0}<{1} {2}/>", indent, xNode.LocalName, attribStr), false, memberName, sourceFilePath, sourceLineNumber);
                    return;
                }
                
                MyDebug.DPrint(Global.sprintf("{0}<{1} {2}>", indent, xNode.LocalName, attribStr), false, memberName, sourceFilePath, sourceLineNumber);
                foreach (XmlNode chnode in xNode) {
                    XmlDPrint(indent+"    ", chnode, memberName, sourceFilePath, sourceLineNumber);
                }
                MyDebug.DPrint(Global.sprintf("{0}</{1}>", indent, xNode.LocalName), false, memberName, sourceFilePath, sourceLineNumber);
            }
        }

        /// <summary>
        /// Marker that fixEntityStr writes in place of "&amp;" and unfixAmpEntity turns back into
        /// "&amp;".
        /// </summary>
        public static string kAmpsandReplacement { get { return "@@"; } }

        public static string fixEntityStr(string xmlStr) {
            string ent=xmlStr;
            if (!FenvaTra.APP.isValid(xmlStr)) {
                return ent;
            }
            if (xmlStr.Contains("<mo>&</mo>")) {
                ent=xmlStr.Replace("<mo>&</mo>", "<mo>@@amp</mo>");
            } else if (xmlStr.Contains("&")) {
                fixCount++;
                ent=xmlStr.Replace("&", kAmpsandReplacement);
            }

            return ent;
        }

        public static string unfixAmpEntity(string entity) {
            return entity.Replace(kAmpsandReplacement, "&");
        }

        public static string fixXml(string xml) {
            xml=xml.Replace("<mi></mi>", "<mi> </mi>");
            xml=xml.Replace("\n", "");
            xml=xml.Replace("\r", "");
            xml=fixEntityStr(xml);
            return xml;
        }

        /// <summary>
        /// Fixed XML document with a my_project root. Its entity references are already written
        /// with the "@@" prefix and it contains no "&amp;", so fixXml only strips its line breaks
        /// and pads empty mi elements, and it parses as it stands. Running unfixAmpEntity on it
        /// would turn each "@@" into "&amp;".
        /// </summary>
        public static string kTest {
            get {
                return 
                    "<my_project  my_page=\"0\" ><list><obj><my_page  my_stretch=\"True\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\" my_filename=\"Test4.tma\" my_justify=\"Left\"><my_section my_widthp=\"100\"  my_stretch=\"True\" my_matched_w=\"True\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\" my_justify=\"Left\"><my_eqrow_cmt my_widthp=\"100\"  my_stretch=\"True\" my_matched_w=\"True\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\" my_justify=\"Left\"><my_eqlabel  my_stretch_h=\"True\" my_row=\"1\" my_col=\"1\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\"><mrow><mrow><mi>@@A;</mi><mi>@@1;</mi><mi>@@hyphen;</mi></mrow></mrow></my_eqlabel><my_eq_cmt my_widthp=\"100\"  my_stretch=\"True\" my_matched_h=\"True\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\"><mi>@@T;</mi><mi>@@e;</mi><mi>@@s;</mi><mi>@@t;</mi><mo>@@Space;</mo><mi>@@d;</mi><mi>@@e;</mi><mi>@@m;</mi><mi>@@o;</mi><mo>@@Space;</mo><mi>@@f;</mi><mi>@@i;</mi><mi>@@l;</mi><mi>@@e;</mi></my_eq_cmt></my_eqrow_cmt><my_eqrow my_widthp=\"100\"  my_newrow=\"True\" my_stretch=\"True\" my_matched_w=\"True\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\" my_justify=\"Left\"><my_eqlabel  my_stretch_h=\"True\" my_row=\"1\" my_col=\"1\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\"><mrow><mrow><mi>@@A;</mi><mi>@@2;</mi></mrow></mrow></my_eqlabel><my_cell my_widthp=\"37\"  my_matched_h=\"True\" my_row=\"1\" my_col=\"2\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\" my_justify=\"Right\"><mn>@@2;</mn><mn>@@0;</mn><mi>@@x;</mi></my_cell><my_cell  my_matched_h=\"True\" my_row=\"1\" my_col=\"3\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\" my_justify=\"Left\"><mo>@@equals;</mo></my_cell><my_cell my_widthp=\"-1\"  my_stretch=\"True\" my_matched_h=\"True\" my_row=\"1\" my_col=\"4\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\" my_justify=\"Left\"><mn>@@6;</mn><mn>@@0;</mn><my_row_note my_widthp=\"33\"  my_stretch_h=\"True\" my_docked_r=\"True\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\" my_enabled=\"True\" my_justify=\"Left\"><mrow  my_stretch=\"True\" my_stretch_h=\"True\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\" my_justify=\"Left\"><mo>@@EmptyBox;</mo></mrow></my_row_note></my_cell></my_eqrow><my_eqrow my_widthp=\"100\"  my_stretch=\"True\" my_matched_w=\"True\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\" my_justify=\"Left\"><my_eqlabel  my_stretch_h=\"True\" my_row=\"1\" my_col=\"1\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\"><mrow><mrow><mi>@@A;</mi><mi>@@3;</mi></mrow></mrow></my_eqlabel><my_cell my_widthp=\"37\"  my_matched_h=\"True\" my_row=\"1\" my_col=\"2\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\" my_justify=\"Right\"><mfrac><mrow  my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\"><mo>@@1;</mo></mrow><mrow  my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\"><mn>@@2;</mn><mn>@@0;</mn></mrow></mfrac><mn>@@2;</mn><mn>@@0;</mn><mi>@@x;</mi></my_cell><my_cell  my_matched_h=\"True\" my_row=\"1\" my_col=\"3\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\" my_justify=\"Left\"><mo>@@equals;</mo></my_cell><my_cell my_widthp=\"-1\"  my_stretch=\"True\" my_matched_h=\"True\" my_row=\"1\" my_col=\"4\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\" my_justify=\"Left\"><mn>@@6;</mn><mn>@@0;</mn><mfrac><mrow  my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\"><mo>@@1;</mo></mrow><mrow><mn>@@2;</mn><mn>@@0;</mn></mrow></mfrac><my_row_note my_widthp=\"33\"  my_stretch_h=\"True\" my_docked_r=\"True\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\" my_enabled=\"True\" my_justify=\"Left\"><mrow  my_stretch=\"True\" my_stretch_h=\"True\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\" my_justify=\"Left\"><mo>@@EmptyBox;</mo></mrow></my_row_note></my_cell></my_eqrow><my_eqrow my_widthp=\"100\"  my_stretch=\"True\" my_matched_w=\"True\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\" my_justify=\"Left\"><my_eqlabel  my_stretch_h=\"True\" my_row=\"1\" my_col=\"1\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\"><mrow><mrow><mi>@@A;</mi><mi>@@4;</mi></mrow></mrow></my_eqlabel><my_cell my_widthp=\"37\"  my_matched_h=\"True\" my_row=\"1\" my_col=\"2\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\" my_justify=\"Right\"><mfrac  my_deleted=\"True\"><mrow  my_deleted=\"True\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\"><mo  my_deleted=\"True\">@@1;</mo></mrow><mrow  my_deleted=\"True\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\"><mn  my_deleted=\"True\">@@2;</mn><mn  my_deleted=\"True\">@@0;</mn></mrow></mfrac><mn  my_deleted=\"True\">@@2;</mn><mn  my_deleted=\"True\">@@0;</mn><mi>@@x;</mi></my_cell><my_cell  my_matched_h=\"True\" my_row=\"1\" my_col=\"3\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\" my_justify=\"Left\"><mo>@@equals;</mo></my_cell><my_cell my_widthp=\"-1\"  my_stretch=\"True\" my_matched_h=\"True\" my_row=\"1\" my_col=\"4\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\" my_justify=\"Left\"><mn  my_deleted=\"True\">@@6;</mn><mn  my_deleted=\"True\">@@0;</mn><mfrac  my_deleted=\"True\"><mrow  my_deleted=\"True\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\"><mo  my_deleted=\"True\">@@1;</mo></mrow><mrow  my_deleted=\"True\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\"><mn  my_deleted=\"True\">@@2;</mn><mn  my_deleted=\"True\">@@0;</mn></mrow></mfrac><mn>@@3;</mn><my_row_note my_widthp=\"33\"  my_stretch_h=\"True\" my_docked_r=\"True\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\" my_enabled=\"True\" my_justify=\"Left\"><mrow  my_stretch=\"True\" my_stretch_h=\"True\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\" my_justify=\"Left\"><mo>@@EmptyBox;</mo></mrow></my_row_note></my_cell></my_eqrow><my_eqrow my_widthp=\"100\"  my_stretch=\"True\" my_matched_w=\"True\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\" my_justify=\"Left\"><my_eqlabel  my_stretch_h=\"True\" my_row=\"1\" my_col=\"1\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\"><mrow><mrow><mi>@@A;</mi><mi>@@5;</mi></mrow></mrow></my_eqlabel><my_cell my_widthp=\"37\"  my_matched_h=\"True\" my_row=\"1\" my_col=\"2\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\" my_justify=\"Right\"><mi>@@x;</mi></my_cell><my_cell  my_matched_h=\"True\" my_row=\"1\" my_col=\"3\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\" my_justify=\"Left\"><mo>@@equals;</mo></my_cell><my_cell my_widthp=\"-1\"  my_color_1=\"True\" my_stretch=\"True\" my_matched_h=\"True\" my_row=\"1\" my_col=\"4\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\" my_justify=\"Left\"><mn>@@3;</mn><my_row_note my_widthp=\"33\"  my_stretch_h=\"True\" my_docked_r=\"True\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\" my_enabled=\"True\" my_justify=\"Left\"><mrow  my_color_1=\"True\" my_stretch=\"True\" my_stretch_h=\"True\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\" my_justify=\"Left\"><mo>@@EmptyBox;</mo></mrow></my_row_note></my_cell></my_eqrow></my_section></my_page></obj></list></my_project>";
            }
        }
    }
}
