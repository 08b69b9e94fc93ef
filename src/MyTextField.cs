/*
 * A horizontal stack that shows text or math markup, built through ML from XML, with a saved touch
 * action passed to every node it creates. Content can be set from a plain string, which is wrapped
 * as mrow/mi or mrow/mstring, or from XML. The string path picks a font and reapplies it to the
 * new children, and the XML path keeps the previous alignment and children's font. originalXml
 * records the XML last given to the constructor or ReplaceContent, and the SetMyString overloads
 * return it.
 */
using System;

using System.Resources;

using static FenvaTra.MyForms;
using DebugStuff;


namespace FenvaTra
{
    public class MyTextField : MyStack
    {
        /// <summary>
        /// Action handed to each node ML creates for this field.
        /// </summary>
        MyTouches ___saved_act;

        public MyTouches saved_act
        {
            get { return this.___saved_act;}
            set { this.___saved_act = value; }
        }

        public MyXml originalXml;


        public bool isStarred;                                          // only for keyboard

        public string DumpExtraStuff()
        {
            return base.DumpExtraStuff();
        }

        public MyTextField(string indent, string name)
            : base(indent, name, null, false, eStkDir.Horz_LeftRight, eHorzAlign.Left, eVertAlign.Center)
        {
            myType.SetBit(bClassType.myTextField);
            _myXmlElement = "my_textfield";
            saved_act = null;
        }

        public MyTextField(string indent, string name, eHorzAlign horz)
            : base(indent, name, null, false, eStkDir.Horz_LeftRight, horz, eVertAlign.Center)
        {
            myType.SetBit(bClassType.myTextField);
            _myXmlElement = "my_textfield";
            saved_act = null;
        }

        /// <summary>
        /// Requires that any supplied action defines onDown. A non-centre justification becomes an
        /// attribute string for the initial text. originalXml is built from the plain text without
        /// that attribute.
        /// </summary>
        public MyTextField(string indent, string name, string initial_value, MyRectangle rect, bool read_only, MyTouches act, eStkDir dir = eStkDir.Horz_LeftRight, eHorzAlign justify = eHorzAlign.Center, eVertAlign vert=eVertAlign.Center)
            : base(indent, name, rect, read_only, dir, justify, vert)
        {
            myType.SetBit(bClassType.myTextField);
            _myXmlElement = "my_textfield";

            if (act != null)
            {
                MyDebug.DoAssert(act.onDown != null, "Must have onDown action defined also");
            }
            saved_act = act;

            MyRectangle my_rect = new MyRectangle(0, 0, mySize_RO.Width, myHeight);

            string which_attrs = "";
            if (justify != eHorzAlign.Center)
            {
                which_attrs = MyAttrs.attr___my_justify(justify,"");
            }
            originalXml = this.myStr2xml(initial_value);
            //--------------------
            this.SetMyString(indent, initial_value, which_attrs);
            //--------------------
            return;
        }

        /// <summary>
        /// Also sets ButtonClick_Action from act. An mtext root is re-parsed as an mrow from the
        /// same XML string before the content is replaced.
        /// </summary>
        public MyTextField(string indent, string name, MyXml xml, MyRectangle rect, bool read_only, MyTouches act, eStkDir dir = eStkDir.Horz_LeftRight, eHorzAlign justify = eHorzAlign.Center, eVertAlign vert = eVertAlign.Center)
            : base(indent, name, rect, read_only, dir, justify, vert)
        {
            myType.SetBit(bClassType.myTextField);
            _myXmlElement = "my_textfield";

            if (act != null)
            {
                MyDebug.DoAssert(act.onDown != null, "Must have onDown action defined also");
            }
            saved_act = act;

            ButtonClick_Action = act;

            MyRectangle my_rect = new MyRectangle(0, 0, mySize_RO.Width, myHeight);

            if (xml.xmlElement.Equals("mtext"))
            {
                xml = new MyXml(xml.xml_str, "mrow");
            }
            //--------------------
            this.ReplaceContent(indent, xml);
            //--------------------
            return;
        }

        /// <summary>
        /// Replaces all children and records xml as originalXml. Valid XML is built with this as
        /// parent. A left-aligned result is switched to centre and added as a child unless the
        /// builder returned this itself. Any other text is wrapped in mrow first, and its built
        /// stack's children are moved onto this field.
        /// </summary>
        public void ReplaceContent(string indent, MyXml xml)
        {
            originalXml = xml;
            bool error_on_xml_file_read = false;
            MyBase root = null;
            this.ChildClearAll(indent);
            if (ML.CheckIfValidXml(xml.ToString()))
            {
                MyBase my_thang = ML.MakeFromXml(indent, ML.Get_XmlDocElement(indent,xml), this, true, saved_act, ref error_on_xml_file_read, APP.Debug_SkipVerify, ref root, false, false, false);
                if (my_thang != null)
                {
                    if (my_thang.myHorzAlign == eHorzAlign.Left)
                    {
                        my_thang.myHorzAlign = eHorzAlign.Center;
                    }
                    if (my_thang != this)
                    {
                        this.myAddChild(indent, my_thang);
                    }
                }

            }
            else
            {
                MyStack my_thang = (MyStack)ML.MakeFromXml(indent, ML.Get_XmlDocElement(indent, ML.mrow(xml.ToString())), this, false, saved_act, ref error_on_xml_file_read, APP.Debug_SkipVerify, ref root);
                if (my_thang != null)
                {
                    // Iterates over an array snapshot so removing children from my_thang does not
                    // disturb the walk. RemoveMe must come before myAddChild, because adding
                    // asserts that the node is not already on another list.
                    MyForEach<MyBase> that = new MyForEach<MyBase>(my_thang.ChildListToArray());
                    while (that.inRange)
                    {
                        // take off my_thang...
                        that.current.RemoveMe(indent);
                        this.myAddChild(indent, that.current);
                        that.next();
                    }
                }
            }
            return;
        }


        /// <summary>
        /// Uses a fixed indent, for callers that have none.
        /// </summary>
        public string GetMyString()
        {
            return ML.myInnerText("----", this);
        }
        public string GetMyString(string indent)
        {
            string str = ML.myInnerText(indent, this);
            return str;
        }
        public string GetMyString(string indent, ref MyLinkedList<MyNode> nodes)
        {
            return ML.myInnerText(indent, this, ref nodes);
        }

        /// <summary>
        /// Example: "ab" becomes an mi holding ab, inside an mrow, with attr applied to the mi.
        /// </summary>
        public MyXml myStr2xml(string str, string attr = "")
        {
            str = ML.mrow(ML.mi(str, attr));
            MyXml new_xml = new MyXml(str);
            return new_xml;
        }

        /// <summary>
        /// The font is chosen in order of precedence: a type default for buttons, equation labels
        /// and keys, then the parent's font, then the children's current font, then the node
        /// default. The colour always comes from the children. Editable fields get one mi node per
        /// character. Read-only ones get a single mstring through the XML overload, after which the
        /// chosen font is applied again. An empty string adds nothing but still sets fonts. A null
        /// string skips both steps.
        /// </summary>
        public MyXml SetMyString(string indent, string str, string attr = "", bool calc_sizes = false)
        {
            FontDef org_font = null;
            MyColor org_color;
            GetChildrenFontStyle(indent, out org_color);
            if (myType.isMyButton)
            {
                org_font = new FontDef(SysConst.kDef_Button_FontSize, eFontType.Default);
            }
            else if (myType.isMyEqLabel)
            {
                org_font = new FontDef(SysConst.kDef_EqLabel_FontSize, eFontType.Default);
            }
            else if (myType.isMyKey)
            {
                org_font = new FontDef(SysConst.kDef_Key_FontSize, eFontType.Default);
            }

            if (org_font == null)
            {
                org_font = Get_myParentFontDef();
                if (APP.Debug_FontDefs || APP.Debug_ShowFontSize)
                {
                    MyDebug.DPrint(Global.sprintf("{0}{1} org_font: {2}", indent, Dynamics.NamedPtr(this), org_font?.ToString()));
                }
            }
            if (org_font == null)
            {
                org_font = GetChildrenFontStyle(indent, out org_color);           // NULL means "not-set"; 
                if (APP.Debug_FontDefs || APP.Debug_ShowFontSize)
                {
                    MyDebug.DPrint(Global.sprintf("{0}{1} org_font: {2}", indent, Dynamics.NamedPtr(this), org_font?.ToString()));
                }
            }
            if (org_font == null)
            {
                org_font = new FontDef(SysConst.kDef_Node_FontSize, eFontType.Default);
            }
  

            // Removes the existing layout child before new content is added, so the old and new
            // content do not both remain.
            Soft_RemoveLayoutChild(indent);  // dump 99.112.99

            if (str != null)
            {
                if (!str.Equals(""))
                {
                    if (isEditable)
                    {
                        foreach (char chr in str)
                        {
                            bool not_used = false;
                            MyBase not_used_p = null;
                            MyBase new_char = ML.MakeFromXml(indent, ML.mi(chr.ToString()), isReadOnly, saved_act, ref not_used, false, false, false, ref not_used_p);
                            this.myAddChild(indent, new_char);
                        }
                    }
                    else
                    {
                        MyXml xml = new MyXml(ML.mrow(ML.mstring(str)));
                        SetMyString(indent, xml, calc_sizes);
                    }
                }
                SetChildren_FontDef(indent, org_font, org_color, skipRowNote: false);

            }
            return originalXml;

        }
        /// <summary>
        /// Captures alignment and children's font before the old content is removed, then copies
        /// them onto the new row. With calc_sizes set, it re-lays out and refreshes immediately. It
        /// returns originalXml unchanged.
        /// </summary>
        public MyXml SetMyString(string indent, MyXml xml, bool calc_sizes = false)
        {
            eHorzAlign org_Halign = this.myHorzAlign;
            eVertAlign org_Valign = this.myVertAlign;

            FontDef org_font;
            MyColor org_color;
            org_font = GetChildrenFontStyle(indent, out org_color); // NULL means "not-set"; 

            this.Soft_RemoveLayoutChild(indent);  // dump 99.112.99
            bool not_used = false;
            MyBase new_row = ML.MakeFromXml(indent, xml.ToString(), isReadOnly, saved_act, ref not_used);
            this.myAddChild(indent, new_row);
            new_row.myHorzAlign = org_Halign;
            new_row.myVertAlign = org_Valign;

            SetChildren_FontDef(indent, org_font, org_color);

            if (calc_sizes)
            {
                CalcSizeLayout(indent, eDebug.Turn_Off);
                APP.RefreshMe(indent + "_71_::", this);
            }

            return originalXml;
        }

        /// <summary>
        /// Two fields match when they have the same runtime type and equal savedOriginalName
        /// values.
        /// </summary>
        public override bool isEqualTo(string indent, MyBase n)
        {
            if (this.GetType() != n.GetType())
            {
                return false;
            }
            if (this.savedOriginalName.Equals(((MyTextField)n).savedOriginalName))
            {
                return true;
            }
            return false;
        }
    }
}
