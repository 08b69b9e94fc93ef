using System;
using System.Collections.Generic;
using System.Xml;
using DebugStuff;

namespace FenvaTra
{
    /// <summary>
    /// The rest of ML: MathML read into the view tree (MakeFromXml) and the tree written back
    /// (getXml), with the character lists the layout reads.
    /// </summary>
    public partial class ML
    {
        /// <summary>Set while an undo or redo step is rebuilt, so MyAttrs reads the sequence attribute.</summary>
        public static bool doingFromXml_forUndoRedo = false;

        #region MakeFromXml

        public static MyBase MakeFromXml(string indent, string xml, bool read_only = false, bool debug = false)
        {
            bool fixedXml = false;
            MyBase cursor = null;
            return MakeFromXml(indent, xml, read_only, null, ref fixedXml, false, false, debug, ref cursor);
        }

        public static MyBase MakeFromXml(string indent, string xml, bool read_only, MyTouches myTouches, ref bool fixedXml)
        {
            MyBase cursor = null;
            return MakeFromXml(indent, xml, read_only, myTouches, ref fixedXml, false, false, false, ref cursor);
        }

        /// <summary>
        /// Builds the tree for xml (null for empty or bad xml); mrow_wrappers inside it are merged
        /// into their parents. fixedXml is set when the xml had to be repaired, cursor gets the
        /// item that carries a cursor attribute. moveElements clears the copied marks, clr the
        /// selection.
        /// </summary>
        public static MyBase MakeFromXml(string indent, string xml, bool read_only, MyTouches myTouches, ref bool fixedXml,
                                         bool moveElements, bool clr, bool debug_this, ref MyBase cursor, bool for_undo_redo = false)
        {
            MyBase mb = MakeFromXml_leave_mrow_wrapper(indent, xml, read_only, myTouches, ref fixedXml, moveElements, clr, debug_this, ref cursor, for_undo_redo);
            (mb as MyStack)?.Remove_mrow_wrappers(indent);
            return mb;
        }

        /// <summary>As MakeFromXml, but mrow_wrappers stay in the tree.</summary>
        public static MyBase MakeFromXml_leave_mrow_wrapper(string indent, string xml, bool read_only = false)
        {
            bool fixedXml = false;
            MyBase cursor = null;
            return MakeFromXml_leave_mrow_wrapper(indent, xml, read_only, null, ref fixedXml, false, false, false, ref cursor, false);
        }

        static MyBase MakeFromXml_leave_mrow_wrapper(string indent, string xml, bool read_only, MyTouches myTouches, ref bool fixedXml,
                                                     bool moveElements, bool clr, bool debug_this, ref MyBase cursor, bool for_undo_redo)
        {
            bool badXml;
            XmlElement xE = Get_XmlDocElement(indent, xml, out badXml);
            if (xE == null)
            {
                if (badXml)
                {
                    MyDebug.DPrint(DebugStuff.Global.sprintf("{0}not built, bad xml: '{1}'", indent, xml), MyDebug.kNoTrim);
                }
                return null;
            }
            return MakeFromXml(indent, xE, null, read_only, myTouches, ref fixedXml, moveElements, ref cursor, clr, debug_this, for_undo_redo);
        }

        public static MyBase MakeFromXml(string indent, XmlNode xN, bool read_only, MyTouches act, ref bool fixedXml,
                                         bool moveElements, bool debug_this, ref MyBase cursor)
        {
            return MakeFromXml(indent, xN as XmlElement, null, read_only, act, ref fixedXml, moveElements, ref cursor, false, debug_this, false);
        }

        /// <summary>
        /// With a parent whose element is xE's own, xE's attributes and children are built into
        /// that parent, which is returned; otherwise a new item is built and returned (the caller
        /// adds it).
        /// </summary>
        public static MyBase MakeFromXml(string indent, XmlElement xE, MyBase parent, bool read_only, MyTouches act, ref bool fixedXml,
                                         bool moveElements, ref MyBase cursor, bool clr = false, bool debug_this = false, bool for_undo_redo = false)
        {
            if (xE == null)
            {
                return null;
            }
            bool saved_undoRedo = doingFromXml_forUndoRedo;
            doingFromXml_forUndoRedo = for_undo_redo;
            MyBase mb = null;
            try
            {
                if (parent != null && isSameElement(parent, xE.LocalName))
                {
                    parent._myXmlElement = xE.LocalName;
                    parent.applyAttrs(indent, MyAttrs.GetAttribs(indent, xE));
                    buildChildren(indent, xE, parent, read_only, act, ref fixedXml, debug_this, ref cursor);
                    mb = parent;
                }
                else
                {
                    mb = ML_FromXml_recurse(indent, xE, null, read_only, act, ref fixedXml, null, debug_this, ref cursor);
                }
            }
            finally
            {
                doingFromXml_forUndoRedo = saved_undoRedo;
            }

            if (mb != null)
            {
                if (moveElements)
                {
                    clrCopied_recur(mb);
                }
                if (clr)
                {
                    mb.ForceClrIsSelected_recur(indent, null);
                }
                // a page read back builds its note shapes from the corners applyAttrs gave its items
                if (mb is MyPage page)
                {
                    page.NoteShapes_fromCorners(indent, page.NoteShape_List);
                }
            }
            return mb;
        }

        static bool isSameElement(MyBase mb, string element)
        {
            if (mb._myXmlElement == element)
            {
                return true;
            }
            switch (element)
            {
                case "my_project": return mb is MyProject;
                case "my_page": return mb is MyPage && !(mb is MyProject);
                case "my_section": return mb is MySection;
            }
            return false;
        }

        static void clrCopied_recur(MyBase mb)
        {
            if (mb._myAttr != null)
            {
                mb._myAttr.copied = false;
            }
            MyBase[] kids = mb.ChildListToArray();
            if (kids != null)
            {
                foreach (MyBase kid in kids)
                {
                    clrCopied_recur(kid);
                }
            }
        }

        /// <summary>
        /// Builds one element and everything under it, through the constructor of the class that
        /// element stands for. attr (may be null) is merged over the element's own attributes; with
        /// a parent the result is added to it. Returns null for what builds nothing (text, the
        /// op-sequence list, a row button).
        /// </summary>
        public static MyBase ML_FromXml_recurse(string indent, XmlNode xN, MyBase parent, bool read_only, MyTouches act, ref bool fixedXml,
                                                MyAttrs attr, bool debug_this, ref MyBase cursor)
        {
            XmlElement xE = xN as XmlElement;
            if (xE == null)
            {
                if (xN != null && debug_this)
                {
                    MyDebug.DPrint(DebugStuff.Global.sprintf("{0}skip {1}: '{2}'", indent, xN.LocalName, xN.OuterXml), false);
                }
                return null;
            }
            string tag = xE.LocalName;
            if (debug_this)
            {
                MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}", indent, xE.OuterXml), MyDebug.kNoTrim);
            }

            MyAttrs myAttr = MyAttrs.GetAttribs(indent, xE);
            if (attr != null)
            {
                myAttr.MergeAttr(attr, false);
            }

            MyBase mb = null;
            bool buildKids = true;
            switch (tag)
            {
                case "mo":
                case "mi":
                case "mn":
                    // Several characters that name no entity (a text box's text, a label) read as
                    // a row of one node per character, as mtext does.
                    if (xE.InnerText.Length > 1 && getUCodeFor_Entity(xE.InnerText) == null && getEntityPair_UCode(xE.InnerText) == null)
                    {
                        mb = MyStack.CreateNodesFromStr_wrap(indent, null, read_only, xE.InnerText, tag, null, act);
                        mb.applyAttrs(indent, myAttr);
                        buildKids = false;
                        break;
                    }
                    mb = MyNode.FromXml_Node(indent, new MyXml(xE.OuterXml), read_only, act, ref fixedXml, ref cursor, doingFromXml_forUndoRedo);
                    if (attr != null)
                    {
                        mb.applyAttrs(indent, attr);
                    }
                    buildKids = false;
                    break;

                case "mtext":
                    // text reads as a row of one node per character; the parse drops a text of
                    // spaces only, read as one space (as a node element's empty text is)
                    mb = MyStack.CreateNodesFromStr_wrap(indent, null, read_only, xE.InnerText == "" ? " " : xE.InnerText, "mtext", null, act);
                    mb.applyAttrs(indent, myAttr);
                    buildKids = false;
                    break;

                case kM_Frac:
                case kM_Stacked_Frac:
                case kM_Sup:
                case kM_Sup_NC:
                case kM_Sub:
                case kM_SubSup:
                case kM_Root:
                case "msqrt":
                case kM_Over:
                case kM_Under:
                case kM_Under_Over:
                    mb = makeCombo(indent, xE, read_only, act, ref fixedXml, debug_this);
                    mb?.applyAttrs(indent, myAttr);
                    buildKids = false;
                    break;

                case "mfunc":
                    {
                        List<XmlElement> kids = elementsOf(xE);
                        string x1 = kids.Count > 0 ? kids[0].OuterXml : "";
                        string x2 = kids.Count > 1 ? kids[1].OuterXml : "";
                        string x3 = "";
                        bool deleteMe = false;
                        verifyWrapped(ref deleteMe, ref x1, ref x2, ref x3);
                        mb = new MyFunction(indent, tag, x1, x2, read_only, act, myAttr, debug_this);
                        mb.applyAttrs(indent, myAttr);
                        buildKids = false;
                        break;
                    }

                case "mtable":
                    mb = MyTable.MakeTable(indent, xE, null, read_only, act, ref fixedXml, ref cursor, debug_this);
                    mb.applyAttrs(indent, myAttr);
                    buildKids = false;
                    break;

                case "my_row_note":
                    mb = new MyRowNote(indent, xE.InnerXml, myAttr.enabled);
                    mb.applyAttrs(indent, myAttr);
                    buildKids = false;
                    break;

                case "my_shape":
                    mb = makeShape(indent, xE, myAttr, read_only, act, ref fixedXml, debug_this, ref cursor);
                    buildKids = false;
                    break;

                case "op_seq_list":
                    OpMenuSequence.fromXml_seqList(indent, xE.InnerXml);
                    return null;

                case "my_row_button":
                case "#text":
                    return null;

                default:
                    mb = makeContainer(indent, tag, read_only, act);
                    mb.applyAttrs(indent, myAttr);
                    // a drawing read back is as high as the grids its my_grid_h saved, at the spacing
                    // it has; a layout that gives it another spacing keeps as many grids (calc_XYWHs)
                    if (mb is MyDrawing drawing && drawing.drawing_grid_h > 0)
                    {
                        drawing.myRect.Height = drawing.drawing_grid_h * drawing.grid_Spacing;
                        drawing.Set_fixed_Height(indent, 0);
                    }
                    break;
            }

            if (mb == null)
            {
                return null;
            }
            // a combo, a function or a row note reads its children itself and hands no cursor
            // back: the node among them read with the cursor's place has it
            if (mb is MyComboBase || mb is MyFunction || mb is MyRowNote)
            {
                MyLinkedList<MyNode> nodes = new MyLinkedList<MyNode>("");
                mb.getListOfNodes(indent, nodes);
                foreach (MyNode n in nodes)
                {
                    if (n._myAttr.cursor_lt || n._myAttr.cursor_rt || n._myAttr.cursor_box) cursor = n;
                }
            }

            if (buildKids)
            {
                buildChildren(indent + "    ", xE, mb, read_only, act, ref fixedXml, debug_this, ref cursor);
                // a compressed section is read with all its rows, then folded again
                if (tag == "my_section_cmp")
                {
                    ((MySection)mb).CompressMe(indent);
                }
                // a row built without a row note (a new row, a swapped one) gets an empty one at the end of its right cell, as read files' rows have
                if (mb is MyEqRow eqRow && xE.GetElementsByTagName("my_row_note").Count == 0)
                {
                    addBuiltChild(indent, eqRow.RightCell, new MyRowNote(indent, "", true));
                }
                // a row built without a read row's attributes (a new row, a new file's) lays out its cells as read rows do: its left side justified right, its right side stretched to the row's end
                if (mb is MyEqRow madeRow && !xE.HasAttribute("my_stretch"))
                {
                    madeRow.LeftCell.myHorzAlign = eHorzAlign.Right;
                    madeRow.RightCell.setIsStretched_w();
                }
            }

            if (parent != null)
            {
                addBuiltChild(indent, parent, mb);
            }
            return mb;
        }

        static List<XmlElement> elementsOf(XmlElement xE)
        {
            List<XmlElement> kids = new List<XmlElement>();
            foreach (XmlNode n in xE.ChildNodes)
            {
                if (n is XmlElement e)
                {
                    kids.Add(e);
                }
            }
            return kids;
        }

        /// <summary>
        /// xE's children built into mb in order; list and obj only hold items. A multi-line stack
        /// takes its content as one list (loadContent), whose rows (my_multiline) are flattened.
        /// </summary>
        static void buildChildren(string indent, XmlElement xE, MyBase mb, bool read_only, MyTouches act, ref bool fixedXml, bool debug_this, ref MyBase cursor)
        {
            MyMultiLineStk multi = mb as MyMultiLineStk;
            MyArrayList<MyBase> content = multi != null ? new MyArrayList<MyBase>() : null;
            buildChildren(indent, xE, mb, content, read_only, act, ref fixedXml, debug_this, ref cursor);
            if (multi != null)
            {
                multi.loadContent(indent, content);
            }
        }
        static void buildChildren(string indent, XmlElement xE, MyBase mb, MyArrayList<MyBase> content, bool read_only, MyTouches act, ref bool fixedXml, bool debug_this, ref MyBase cursor)
        {
            foreach (XmlNode xn in xE.ChildNodes)
            {
                XmlElement child = xn as XmlElement;
                if (child == null)
                {
                    continue;
                }
                if (child.LocalName == Ele__list || child.LocalName == Ele__obj || (content != null && child.LocalName == "my_multiline"))
                {
                    buildChildren(indent, child, mb, content, read_only, act, ref fixedXml, debug_this, ref cursor);
                    continue;
                }
                MyBase built = ML_FromXml_recurse(indent, child, null, read_only, act, ref fixedXml, null, debug_this, ref cursor);
                if (built == null)
                {
                    continue;
                }
                if (content != null)
                {
                    content.Add(built);
                }
                else
                {
                    addBuiltChild(indent, mb, built);
                }
            }
        }

        static void addBuiltChild(string indent, MyBase parent, MyBase child)
        {
            parent.myAddChild(indent, child);
            if (child is MyDrawnShape shape)
            {
                shape.setmyOwner(indent, parent);
            }
            // a row note opens or closes itself once it sits in its cell
            if (child is MyRowNote note && parent is MyCell)
            {
                note.doOpenClose_onCreate(indent);
            }
        }

        /// <summary>The item an element that holds other items stands for.</summary>
        static MyBase makeContainer(string indent, string tag, bool read_only, MyTouches act)
        {
            MyBase mb;
            switch (tag)
            {
                case "my_project": mb = new MyProject(indent, "xml_proj"); break;
                // a page fills the width of its view, as a saved page's my_stretch says
                case "my_page": mb = new MyPage(indent, null); mb.setIsStretched_w(); break;
                // a section and its equation and comment rows fill their parent's width, as saved ones' my_stretch says
                case "my_section":
                case "my_section_cmp": mb = new MySection(indent, ""); mb._myAttr.stretch_w = true; break;
                case "my_eqrow": mb = new MyEqRow(indent, ""); mb._myAttr.stretch_w = true; break;
                case "my_eqrow_cmt": mb = new MyEqRowCmt(indent, ""); mb._myAttr.stretch_w = true; break;
                case "my_eqrow_drw": mb = new MyEqRowDrw(indent, ""); break;
                case "my_eqlabel":
                    mb = new MyEqLabel(indent, "", null);
                    // the label's text comes from the xml, not from its initial string
                    mb.ChildClearAll(indent);
                    break;
                case "my_cell":
                    mb = new MyCell(indent, null);
                    // BackSpace on a cell's last symbol leaves an empty box that keeps the cursor
                    ((MyCell)mb).setIsLeaveEmptyBox();
                    break;
                case "matrix_cell": mb = new MatrixCell(indent, null); break;
                case "my_textfield": mb = new MyTextField(indent, ""); break;
                case "my_multiline": mb = new MyMultiLineTF(indent, "", eHorzAlign.Left); break;
                case "my_textbox": mb = new MyTextBox(indent, new MyRectangle(1, 1)); break;
                case "my_flt_cmt": mb = new MyFloatCmt(indent, null); break;
                case "my_eq_cmt": mb = new MyComment(indent, ""); break;
                case "my_message": mb = new MyMessage(indent, null, new MySize(0, 0), new MySize(0, 0), null, MyColors.Clear, eHorzAlign.Left); break;
                case "my_wordwrap": mb = new MyTextField_Wrp(indent, "", null, read_only); break;
                case "my_drawing": mb = new MyDrawing(indent, "", null, read_only); break;
                default: mb = new MyStack(indent, "", null, read_only); break;
            }
            mb._myXmlElement = tag;
            mb.isReadOnly = read_only;
            if (act != null && mb is MyTextField tf)
            {
                tf.saved_act = act;
                tf.ButtonClick_Action = act;
            }
            return mb;
        }

        /// <summary>
        /// A fraction, script, root or over/under through its own constructor, each part made a row
        /// first (verifyWrapped). msqrt is a root with the square-root index.
        /// </summary>
        static MyBase makeCombo(string indent, XmlElement xE, bool read_only, MyTouches act, ref bool fixedXml, bool debug_this)
        {
            string tag = xE.LocalName;
            List<XmlElement> kids = elementsOf(xE);
            string x1 = kids.Count > 0 ? kids[0].OuterXml : "";
            string x2 = kids.Count > 1 ? kids[1].OuterXml : "";
            string x3 = kids.Count > 2 ? kids[2].OuterXml : "";
            if (tag == "msqrt")
            {
                tag = kM_Root;
                x1 = mrow(xE.InnerXml);
                x2 = mrow(kMRoot_Sqrt_xml);
                x3 = "";
                fixedXml = true;
            }
            bool deleteMe = false;
            verifyWrapped(ref deleteMe, ref x1, ref x2, ref x3);

            bool isNull = false;
            MyBase mb = null;
            switch (tag)
            {
                case kM_Frac: mb = new MyFrac(indent, tag, x1, x2, read_only, act, ref fixedXml, out isNull, debug_this); break;
                case kM_Stacked_Frac: mb = new MyStacked(indent, tag, x1, x2, read_only, act, ref fixedXml, out isNull, debug_this); break;
                case kM_Sup: mb = new MySup(indent, tag, x1, x2, read_only, act, ref fixedXml, out isNull, false, debug_this); break;
                case kM_Sup_NC: mb = new MySup(indent, tag, x1, x2, read_only, act, ref fixedXml, out isNull, true, debug_this); break;
                case kM_Sub: mb = new MySub(indent, tag, x1, x2, read_only, act, ref fixedXml, out isNull, debug_this); break;
                case kM_SubSup: mb = new MySubSup(indent, tag, x1, x2, x3, read_only, act, ref fixedXml, out isNull, debug_this); break;
                case kM_Root: mb = new MyMroot(indent, tag, x1, x2, read_only, act, ref fixedXml, out isNull, debug_this); break;
                case kM_Over: mb = new MyOver(indent, tag, x1, x2, read_only, act, ref fixedXml, out isNull, debug_this); break;
                case kM_Under: mb = new MyUnder(indent, tag, x1, x2, read_only, act, ref fixedXml, out isNull, debug_this); break;
                case kM_Under_Over: mb = new MyUnderOver(indent, tag, x1, x2, x3, read_only, act, ref fixedXml, out isNull, debug_this); break;
            }
            if (isNull || deleteMe)
            {
                MyDebug.DPrint(DebugStuff.Global.sprintf("{0}dropped empty {1}: {2}", indent, tag, xE.OuterXml), MyDebug.kNoTrim);
                fixedXml = true;
                return null;
            }
            return mb;
        }

        /// <summary>
        /// A drawn shape: its kind is its shape name, its grid place the attributes; a text box
        /// holds its text field, a grid its equations (eq_list), adjustable and free-drawn shapes
        /// their points (list), an image its picture.
        /// </summary>
        static MyBase makeShape(string indent, XmlElement xE, MyAttrs myAttr, bool read_only, MyTouches act, ref bool fixedXml, bool debug_this, ref MyBase cursor)
        {
            MyDrawnShape shape = new MyDrawnShape(indent, null, new MyPoint_Rel(0, 0), new MyPoint_Rel(100, 100), 1, MyColors.Black);
            // the line constructor's stroke stays the shape's own (shape_color / shape_thick)
            shape.StrokeWidth_override = -1;
            shape.StrokeColor_override = null;
            shape._myXmlElement = "my_shape";
            shape.isReadOnly = read_only;
            shape.applyAttrs(indent, myAttr);
            shape.myShape = MyDrawnShape.get_eShape(myAttr.shape_name);
            // a polygon's side count, saved as my_misc_int
            shape.set_numSides(indent, shape.getNumSides);

            foreach (XmlElement child in elementsOf(xE))
            {
                switch (child.LocalName)
                {
                    case Ele__eq_list:
                        shape.ParseGraphEqs(indent, child.OuterXml);
                        break;
                    case Ele__list:
                        shape.ParseGridPts(indent, child.OuterXml);
                        break;
                    case Ele__image:
                        try
                        {
                            byte[] ba = Convert.FromBase64String(child.InnerText);
                            shape.setImage(indent, System.Drawing.Image.FromStream(new System.IO.MemoryStream(ba)));
                            shape.setImage_str(indent, child.InnerText);
                        }
                        catch (Exception ex)
                        {
                            MyDebug.DPrint(DebugStuff.Global.sprintf("{0}bad image: {1}", indent, ex.Message), false);
                        }
                        break;
                    default:
                        ML_FromXml_recurse(indent + "    ", child, shape, read_only, act, ref fixedXml, null, debug_this, ref cursor);
                        break;
                }
            }
            // Its move/resize handles and side buttons, after its content so a text box keeps its
            // text as first child; the drawing's layout places them.
            shape.addCursorPts(indent, null);
            // a grid's hash lines and labels, as its settings say (other shapes have none)
            shape.reAddLinesAndLabels(indent);
            return shape;
        }

        #endregion

        #region getXml

        public static string getXml(string indent, MyBase mb, bool no_color = false, bool no_pos = false, bool innerOnly = false, bool no_shapes = false, bool doWrapper = true)
        {
            return getXml_recurse(indent, mb, no_color, no_pos, innerOnly, no_shapes, false, doWrapper, false);
        }

        /// <summary>A row; without all, its notes (my_row_note) are left out.</summary>
        public static string getXml(string indent, MyEqRow row, bool no_color, bool no_pos, bool all)
        {
            string xml = getXml(indent, (MyBase)row, no_color, no_pos);
            if (!all)
            {
                xml = RemoveElement(indent, xml, "my_row_note");
            }
            return xml;
        }

        /// <summary>
        /// Set while a write asks for the cursor (an undo step), as every such write starts here: the
        /// parts' own writers (combos, functions, drawings and their shapes, a text box) write their
        /// children without the flags.
        /// </summary>
        static bool writingCursor = false;

        public static string getXml(string indent, MyBase mb, eGetXml flags, bool debug_this = false)
        {
            bool saved_writingCursor = writingCursor;
            writingCursor |= flags.HasFlag(eGetXml.need_cursor);
            try
            {
                return getXml_recurse(indent, mb, flags.HasFlag(eGetXml.no_color), flags.HasFlag(eGetXml.no_pos), flags.HasFlag(eGetXml.inner_only),
                                      flags.HasFlag(eGetXml.no_shapes), flags.HasFlag(eGetXml.need_cursor), true, debug_this);
            }
            finally
            {
                writingCursor = saved_writingCursor;
            }
        }

        public static string getXml_withDebug(string indent, MyBase mb, bool no_color_pos, bool innerOnly, bool no_shapes, bool debug_this)
        {
            return getXml_recurse(indent, mb, no_color_pos, no_color_pos, innerOnly, no_shapes, false, true, debug_this);
        }

        /// <summary>mb's content without its own element, colours left out.</summary>
        public static string getXml_InnerXml(string indent, MyBase mb, bool no_color = true)
        {
            return getXml(indent, mb, no_color, false, true);
        }

        public static string getXml_InnerXml_w_colors(string indent, MyBase mb)
        {
            return getXml(indent, mb, false, false, true);
        }

        static eGetXml flagsOf(bool no_color, bool no_pos, bool innerOnly, bool no_shapes, bool need_cursor)
        {
            eGetXml flags = eGetXml.none;
            if (no_color) flags |= eGetXml.no_color;
            if (no_pos) flags |= eGetXml.no_pos;
            if (innerOnly) flags |= eGetXml.inner_only;
            if (no_shapes) flags |= eGetXml.no_shapes;
            if (need_cursor) flags |= eGetXml.need_cursor;
            return flags;
        }

        /// <summary>
        /// mb as MathML: each class through its own writer (combos, functions, drawings, shapes,
        /// row notes, multi-line stacks), plain stacks and nodes here. innerOnly leaves out mb's own
        /// element (a cell's also the mrow holding its content); without doWrapper an mrow_wrapper
        /// gives only its content.
        /// </summary>
        static string getXml_recurse(string indent, MyBase mb, bool no_color, bool no_pos, bool innerOnly, bool no_shapes, bool need_cursor, bool doWrapper, bool debug_this)
        {
            if (mb == null)
            {
                return "";
            }
            string xml;
            string element = APP.isValid(mb._myXmlElement) ? mb._myXmlElement : "mrow";
            if (element == "mrow")
            {
                // these keep MyStack's default element until the xml names them
                if (mb is MyProject) element = "my_project";
                else if (mb is MyPage) element = "my_page";
                else if (mb is MySection) element = "my_section";
            }
            string attrs = "";
            if (mb._myAttr != null)
            {
                attrs = (no_pos ? "" : mb._myAttr.ToString_Size()) + mb._myAttr.ToString(no_color, no_pos, no_shapes, true);
            }
            // the cursor's place: the active node's side (the pending node first, as the cursor is
            // drawn), on that node, where MyNode.FromXml_Node reads it back; no side (a touched
            // node) is its right, where typing goes. The attrs' own cursor flags are only what a
            // node was read with, stale once the cursor moves
            if (writingCursor && mb is MyNode && mb == (APP.New_ActiveNode ?? APP.ActiveNode))
            {
                if (mb.WhichCursor == eCursorLoc.Left) attrs = MyAttrs.attr___my_cursor_lt(true, attrs);
                else if (mb.WhichCursor == eCursorLoc.Box) attrs = MyAttrs.attr___my_cursor_box(true, attrs);
                else attrs = MyAttrs.attr___my_cursor_rt(true, attrs);
            }
            if (!no_shapes)
            {
                string ns = mb.getAttr_noteShape(indent);
                if (APP.isValid(ns) && !attrs.Contains("note_shape="))
                {
                    attrs += MyAttrs.attr___my_note_shape(ns, "");
                }
            }

            if (mb is MyNode node)
            {
                ML.EntityPair ent = node.getMyEntity();
                string text = (ent != null && APP.isValid(ent.getEntity())) ? ent.getEntity() : node.myUChar;
                xml = innerOnly ? text : CreateXml(text, element, attrs);
            }
            else if (mb is MyRowButton rb)
            {
                xml = MyRowButton.getXml(indent, rb, flagsOf(no_color, no_pos, false, no_shapes, need_cursor), debug_this);
            }
            else if (mb is MyDiagButton)
            {
                xml = "";       // resize and move handles are not content
            }
            else if (mb is MyRowNote rn)
            {
                string inner = MyRowNote.getXml(indent, rn, flagsOf(no_color, no_pos, false, no_shapes, need_cursor), debug_this);
                xml = innerOnly ? inner : my_row_note(inner, attrs);
            }
            else if (mb is MyDrawnShape ds)
            {
                xml = ds.getXml_Shape(indent, no_color || no_pos, false, no_shapes);
                if (innerOnly)
                {
                    xml = Get_XmlDocElement(indent, xml)?.InnerXml ?? "";
                }
            }
            else if (mb is MyDrawing drawing)
            {
                xml = drawing.getXml_Drawing(indent, no_color);
                if (innerOnly)
                {
                    xml = Get_XmlDocElement(indent, xml)?.InnerXml ?? "";
                }
            }
            else if (mb is MyComboBase || mb is MyFunction)
            {
                // the parts are always written whole, innerOnly is for this element only
                xml = (mb is MyComboBase cb) ? cb.getXml(indent, attrs, no_color || no_pos, false, no_shapes)
                                             : (mb as MyFunction).getXml(indent, attrs, no_color || no_pos, false, no_shapes);
                if (innerOnly)
                {
                    xml = Get_XmlDocElement(indent, xml)?.InnerXml ?? "";
                }
            }
            else
            {
                string inner = "";
                if (mb is MyMultiLineStk multi)
                {
                    inner = multi.getXml_Cell(indent, flagsOf(no_color, no_pos, false, no_shapes, need_cursor), debug_this);
                }
                else
                {
                    // a section writes its hidden rows too, after the shown ones
                    MyBase[] kids = (mb is MyTable table) ? table.myRows.ChildListToArray() : (mb is MySection sec) ? sec.allRows.ToArray() : mb.ChildListToArray();
                    if (kids != null)
                    {
                        foreach (MyBase kid in kids)
                        {
                            string kid_xml = getXml_recurse(indent + "    ", kid, no_color, no_pos, innerOnly && mb is MyCell && kid._myXmlElement == "mrow", no_shapes, need_cursor, true, debug_this);
                            // a project keeps its pages as a list of objects
                            inner += (mb is MyProject) ? obj(kid_xml) : kid_xml;
                        }
                    }
                    if (mb is MyProject)
                    {
                        inner = list(inner);
                    }
                }
                // the rows of a multi-line stack give only their content
                if (mb is MyMultiLineTF || (!doWrapper && element == "mrow_wrapper"))
                {
                    innerOnly = true;
                }
                xml = innerOnly ? inner : CreateXml(inner, element, attrs);
            }

            if (debug_this)
            {
                MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}   xml: {2}", indent, Dynamics.NamedPtr(mb), xml), MyDebug.kNoTrim);
            }
            return xml;
        }

        #endregion

        #region Tree queries

        /// <summary>An empty box or empty space.</summary>
        public static bool isEmpty(string indent, MyBase mb)
        {
            return mb != null && (mb.isEmptyBox || mb.isEmptySpace);
        }

        /// <summary>The characters of the nodes under mb, in order.</summary>
        public static string myInnerText(string indent, MyBase mb)
        {
            MyLinkedList<MyNode> nodes = null;
            return myInnerText(indent, mb, ref nodes);
        }
        public static string myInnerText(string indent, MyBase mb, ref MyLinkedList<MyNode> nodes)
        {
            nodes = new MyLinkedList<MyNode>("");
            string str = "";
            if (mb != null && mb.getListOfNodes(indent, nodes, true))
            {
                foreach (MyNode n in nodes)
                {
                    str += n.myUChar;
                }
            }
            return str;
        }

        /// <summary>
        /// The radical sign of a root: the bar over the radical (its top border, drawn in the
        /// border's colour and width) and the hook and stroke in the index column left of it,
        /// rising to where the bar starts; drawn again each time the root is set up.
        /// </summary>
        public static void AddSqrtLines(string indent, MyMroot root, bool debug_this)
        {
            MyStack radical = root?._radical;
            if (radical == null)
            {
                return;
            }
            radical.setBorderType(eBorderType.Top, eBorderType.none, eBorderType.none, eBorderType.none);
            MyColor color = MyColors.Black;
            int width = SysConst.kDef_EqCursor_LineWidth;
            radical._myBorderColor = color;
            radical._myBorderLineWidth = width;
            root._VertStk._myLineList = new List<MyDrawnShape>
            {
                new MyDrawnShape(indent, radical, new MyPoint_Rel(0, 60), new MyPoint_Rel(40, 90), width, color),
                new MyDrawnShape(indent, radical, new MyPoint_Rel(40, 90), new MyPoint_Rel(100, 0), width, color),
            };
            if (debug_this)
            {
                MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1} radical lines", indent, Dynamics.NamedPtr(root)), false);
            }
        }

        #endregion

        #region Special characters

        public static List<string> myDelimiters = new List<string>();
        public static List<string> myLeftBraces = new List<string>();
        public static List<string> myRightBraces = new List<string>();
        /// <summary>Characters that stretch to the height of what they enclose.</summary>
        public static List<string> myStretchChars = new List<string>();
        /// <summary>Characters as high as their right neighbour.</summary>
        public static List<string> myMatchSibling_r = new List<string>();
        /// <summary>Characters as high as their left neighbour.</summary>
        public static List<string> myMatchSibling_l = new List<string>();

        /// <summary>Fills the character lists from the entities; run once at start-up.</summary>
        public static void initSpecialChars(string indent)
        {
            lock (myDelimiters)
            {
                myDelimiters.Clear();
                myLeftBraces.Clear();
                myRightBraces.Clear();
                myStretchChars.Clear();
                myMatchSibling_r.Clear();
                myMatchSibling_l.Clear();

                foreach (EntityPair ep in new[] { Entity.comma, Entity.semi, Entity.colon })
                {
                    myDelimiters.Add(ep.getUCode());
                }
                foreach (EntityPair ep in new[] { Entity.lpar, Entity.lbrack, Entity.lcub })
                {
                    myLeftBraces.Add(ep.getUCode());
                }
                foreach (EntityPair ep in new[] { Entity.rpar, Entity.rbrack, Entity.rcub })
                {
                    myRightBraces.Add(ep.getUCode());
                }
                myStretchChars.AddRange(myLeftBraces);
                myStretchChars.AddRange(myRightBraces);
                myStretchChars.Add(Entity.vert.getUCode());
                myMatchSibling_r.AddRange(myLeftBraces);
                myMatchSibling_l.AddRange(myRightBraces);
            }
            MyDebug.DPrint(DebugStuff.Global.sprintf("{0}delimiters: {1}   braces: {2} {3}", indent, myDelimiters.Count, myLeftBraces.Count, myRightBraces.Count), false);
        }

        public static bool isDelimiter(string indent, MyNode node, List<string> list)
        {
            return node != null && list != null && list.Contains(node.myUChar);
        }
        public static bool isStretchChar(string uchar) { return myStretchChars.Contains(uchar); }
        /// <summary>A closing brace takes the greatest height of what stands to its left.</summary>
        public static bool isMatchMax_Left(string uchar) { return myRightBraces.Contains(uchar); }
        /// <summary>An opening brace takes the greatest height of what stands to its right.</summary>
        public static bool isMatchMax_Right(string uchar) { return myLeftBraces.Contains(uchar); }

        /// <summary>A single letter.</summary>
        public static bool isVariable(string uchar)
        {
            return uchar != null && uchar.Length == 1 && char.IsLetter(uchar[0]);
        }

        /// <summary>A Greek letter entity (U+0391..U+03D6).</summary>
        public static bool isGreekVariable(EntityPair ent)
        {
            string u = ent?.getUCode();
            return u != null && u.Length == 1 && u[0] >= '\u0391' && u[0] <= '\u03D6';
        }

        public static bool isLetter_Digit(MyNode node, out string str)
        {
            str = node?.myUChar;
            return str != null && str.Length == 1 && char.IsLetterOrDigit(str[0]);
        }

        /// <summary>A digit or the decimal point.</summary>
        public static bool isNumber_Digit(MyNode node, out string str)
        {
            str = node?.myUChar;
            return str != null && str.Length == 1 && (char.IsDigit(str[0]) || str[0] == '.');
        }

        public static bool isNumber_Digit_numsOnly(MyNode node, out string str)
        {
            str = node?.myUChar;
            return str != null && str.Length == 1 && char.IsDigit(str[0]);
        }

        #endregion
    }
}
