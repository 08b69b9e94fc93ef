/*
 * Navigates the tree of MyBase elements in both directions. Each element reaches its parent
 * through _myParent, whose holder is created lazily on first read. The upward walks start at an
 * element itself, follow _myParent until null, and stop early when an element is its own parent.
 * The Get_Parents overloads fill one out slot per ancestor type, the element-name and font lookups
 * return the nearest match, and the downward searches take children from ChildListToArray depth
 * first. Most one-line getters only fix the type argument of a generic search.
 */
using DebugStuff;
using System.Windows.Forms;

namespace FenvaTra
{
    public abstract partial class MyBase
    {
        /// <summary>
        /// The holder is created on first access, so _myParent and set_myParent can be used on an
        /// element that never had a parent assigned. Before any set, _myParent yields whatever the
        /// new holder's get returns.
        /// </summary>
        private get_set<MyBase> ___myParent { get { if (this___myParent == null) this___myParent = new get_set<MyBase>(get_set<MyBase>.kDontDebugThis); return this___myParent; } }
        public MyBase _myParent { get { return ___myParent.get; } }
        /// <summary>
        /// The write goes through the holder's set_w_this with this element passed along, and the
        /// method returns whatever that call returns.
        /// </summary>
        public MyBase set_myParent(string indent, MyBase parent) { return ___myParent.set_w_this(indent, parent, this); }
        public bool hasParent { get { return _myParent != null; } }

        /// <summary>
        /// The child list this element is on; MyLL_MyBase sets and clears it with the parent.
        /// </summary>
        public MyLL_MyBase List_Im_On { get { return ___List_Im_On; } set { ___List_Im_On = value; } }
        public MyLL_MyBase Get_List_Im_On() { return List_Im_On; }

        /// <summary>
        /// The first of the given elements that is not null, or null.
        /// </summary>
        public static MyBase getNonNull(params MyBase[] list)
        {
            // Argument order is priority: getNonNull(row, rowCmt, rowDrw) returns row when it is
            // set, even if the others are too. Called with no arguments, it returns null.
            foreach (MyBase mb in list)
            {
                if (mb != null)
                    return mb;
            }
            return null;
        }

        /// <summary>
        /// Walks up from mb, mb included, to the first element written as the given xml element.
        /// </summary>
        public static MyBase Get_ParentWithElement(MyBase mb, string element)
        {
            // The walk includes mb itself and returns the nearest match, so an element whose own
            // _myXmlElement matches is returned before any ancestor.
            for (MyBase lb = mb; lb != null; lb = lb._myParent)
            {
                if (lb._myXmlElement == element)
                    return lb;
                // An element that is its own parent would otherwise make the loop spin forever on
                // that one element.
                if (lb == lb._myParent) break;
            }
            return null;
        }

        /// <summary>
        /// Every type test is a separate if, and each match overwrites the last. The result is
        /// therefore the outermost ancestor of each type, not the nearest. For example, a cell
        /// inside a row inside a cell reports the outer cell.
        /// </summary>
        public void Get_Parents(string indent, out MyEqRow row, out MyCell cell, out MyDrawing drawing)
        {
            row = null; cell = null; drawing = null;
            for (MyBase lb = this; lb != null; lb = lb._myParent)
            {
                if (lb is MyEqRow) row = (MyEqRow)lb;
                if (lb is MyCell) cell = (MyCell)lb;
                if (lb is MyDrawing) drawing = (MyDrawing)lb;
                if (lb == lb._myParent) break;
            }
        }
        public void Get_Parents(string indent, out MyEqRow row, out MyCell cell, out MyEqRowCmt rowCmt, out MyEqRowDrw rowDrw, out MyDrawing drawing)
        {
            row = null; cell = null; rowCmt = null; rowDrw = null; drawing = null;
            for (MyBase lb = this; lb != null; lb = lb._myParent)
            {
                if (lb is MyEqRow) row = (MyEqRow)lb;
                if (lb is MyCell) cell = (MyCell)lb;
                if (lb is MyEqRowCmt) rowCmt = (MyEqRowCmt)lb;
                if (lb is MyEqRowDrw) rowDrw = (MyEqRowDrw)lb;
                if (lb is MyDrawing) drawing = (MyDrawing)lb;
                if (lb == lb._myParent) break;
            }
        }

        public MyBase Get_MyRow(string indent)
        {
            MyEqRow row; MyEqRowCmt rowCmt; MyEqRowDrw rowDrw;
            // The row is chosen in priority order MyEqRow, MyEqRowCmt, MyEqRowDrw by way of the
            // three-out overload below.
            Get_Parents(indent, out row, out rowCmt, out rowDrw);
            MyBase retRow = getNonNull(row, rowCmt, rowDrw);
            return retRow;
        }
        public void Get_Parents(string indent, out MyEqRow eqRow, out MyEqRowCmt rowCmt, out MyEqRowDrw rowDrw)
        {
            MyBase row;
            // The fourth out receives the same priority choice; it is discarded here, and only the
            // three typed slots are handed back.
            Get_Parents(indent, out eqRow, out rowCmt, out rowDrw, out row);
        }
        public void Get_Parents(string indent, out MyEqRow eqRow, out MyEqRowCmt rowCmt, out MyEqRowDrw rowDrw, out MyBase row)
        {
            row = null; eqRow = null; rowCmt = null; rowDrw = null;
            for (MyBase lb = this; lb != null; lb = lb._myParent)
            {
                if (lb is MyEqRow) eqRow = (MyEqRow)lb;
                if (lb is MyEqRowCmt) rowCmt = (MyEqRowCmt)lb;
                if (lb is MyEqRowDrw) rowDrw = (MyEqRowDrw)lb;
                if (lb == lb._myParent) break;
            }
            // The combined row is picked only after the walk, so it uses the outermost match of
            // each of the three types.
            row = getNonNull(eqRow, rowCmt, rowDrw);
        }
        /// <summary>
        /// Same upward walk as above, collecting page, section, row and row comment; each slot
        /// keeps the outermost match.
        /// </summary>
        public void Get_Parents(string indent, out MyPage page, out MySection section, out MyEqRow row, out MyEqRowCmt rowCmt)
        {
            row = null; page = null; section = null; rowCmt = null;
            for (MyBase lb = this; lb != null; lb = lb._myParent)
            {
                if (lb is MyPage) page = (MyPage)lb;
                if (lb is MySection) section = (MySection)lb;
                if (lb is MyEqRow) row = (MyEqRow)lb;
                if (lb is MyEqRowCmt) rowCmt = (MyEqRowCmt)lb;
                if (lb == lb._myParent) break;
            }
        }
        public void Get_Parents(string indent, out MyPage page, out MySection section, out MyEqRow row)
        {
            page = null; section = null; row = null;
            for (MyBase lb = this; lb != null; lb = lb._myParent)
            {
                if (lb is MyPage) page = (MyPage)lb;
                if (lb is MySection) section = (MySection)lb;
                if (lb is MyEqRow) row = (MyEqRow)lb;
                if (lb == lb._myParent) break;
            }
        }
        /// <summary>
        /// One element can fill several slots when it passes more than one of these independent
        /// type tests.
        /// </summary>
        public void Get_Parents(string indent, out MyPage page, out MySection section, out MyEqRow row, out MyEqRowDrw rowDrw, out MyEqRowCmt eqRowCmt, out MyCell cell, out MatrixCell mcell)
        {
            page = null; section = null; row = null; cell = null; mcell = null; rowDrw = null; eqRowCmt = null;
            for (MyBase lb = this; lb != null; lb = lb._myParent)
            {
                if (lb is MyPage) page = (MyPage)lb;
                if (lb is MySection) section = (MySection)lb;
                if (lb is MyEqRow) row = (MyEqRow)lb;
                if (lb is MyCell) cell = (MyCell)lb;
                if (lb is MatrixCell) mcell = (MatrixCell)lb;
                if (lb is MyEqRowDrw) rowDrw = (MyEqRowDrw)lb;
                if (lb is MyEqRowCmt) eqRowCmt = (MyEqRowCmt)lb;
                if (lb == lb._myParent) break;
            }
        }
        /// <summary>
        /// Collects row comment, comment, row and page on the way up; each slot is overwritten by
        /// any match further out.
        /// </summary>
        public void Get_Parents(string indent, out MyEqRowCmt rowCmt, out MyComment cmt, out MyEqRow row, out MyPage page)
        {
            rowCmt = null; cmt = null; row = null; page = null;
            for (MyBase lb = this; lb != null; lb = lb._myParent)
            {
                if (lb is MyEqRowCmt) rowCmt = (MyEqRowCmt)lb;
                if (lb is MyComment) cmt = (MyComment)lb;
                if (lb is MyEqRow) row = (MyEqRow)lb;
                if (lb is MyPage) page = (MyPage)lb;
                if (lb == lb._myParent) break;
            }
        }
        public void Get_Parents(string indent, out MyEqRowCmt rowCmt, out MyComment cmt, out MyEqRow row, out MyCell cell, out MyDrawing drawing, out MyTextField tf, out MyPage page)
        {
            rowCmt = null; cmt = null; row = null; cell = null; drawing = null; tf = null; page = null;
            for (MyBase lb = this; lb != null; lb = lb._myParent)
            {
                if (lb is MyEqRowCmt) rowCmt = (MyEqRowCmt)lb;
                if (lb is MyComment) cmt = (MyComment)lb;
                if (lb is MyEqRow) row = (MyEqRow)lb;
                if (lb is MyCell) cell = (MyCell)lb;
                if (lb is MyDrawing) drawing = (MyDrawing)lb;
                if (lb is MyTextField) tf = (MyTextField)lb;
                if (lb is MyPage) page = (MyPage)lb;
                if (lb == lb._myParent) break;
            }
        }
        /// <summary>
        /// The widest of the instance overloads; as in the others, every slot starts null and any
        /// type that never occurs on the path stays null.
        /// </summary>
        public void Get_Parents(string indent, out MyPage page, out MySection section, out MyEqRow row, out MyComment cmt, out MyRowNote rowNote, out MyCell cell, out MatrixCell mcell,
            out MyFloatCmt flt_cmt, out MyDrawing drawing)
        {
            page = null; section = null; row = null; cmt = null; rowNote = null; cell = null; mcell = null; flt_cmt = null; drawing = null;
            for (MyBase lb = this; lb != null; lb = lb._myParent)
            {
                if (lb is MyPage) page = (MyPage)lb;
                if (lb is MySection) section = (MySection)lb;
                if (lb is MyEqRow) row = (MyEqRow)lb;
                if (lb is MyComment) cmt = (MyComment)lb;
                if (lb is MyRowNote) rowNote = (MyRowNote)lb;
                if (lb is MyCell) cell = (MyCell)lb;
                if (lb is MatrixCell) mcell = (MatrixCell)lb;
                if (lb is MyFloatCmt) flt_cmt = (MyFloatCmt)lb;
                if (lb is MyDrawing) drawing = (MyDrawing)lb;
                if (lb == lb._myParent) break;
            }
        }
        /// <summary>
        /// Unlike the instance overloads, this one starts at the given lb, which may be null (every
        /// slot then stays null), and assigns through an else-if chain.
        /// </summary>
        static public void Get_Parents(string indent, MyBase lb, out MyOp toolTip, out MyPageDiag pagediag, out MyLogicalDiagBase logDiagWin, out MyDiagWinBase diagWin, out MyRowStk rowStk,
            out MyPage page, out MySection section, out MyEqLabel eqLabel, out MyEqRow row, out MyEqRowCmt rowCmt, out MyEqRowDrw rowDrw, out MyComment cmt, out MyCell cell, out MatrixCell mcell,
            out MyRowNote rowNote, out MyRowNoteResizeBut rn_resize, out MyDrawing drawing, out MyDrawnShape shape,
            out MyGrabBar grabBar, out MyResizeBar resizeBar, out MyResizeButton resizeBut, out MyDrawingResizeBut drawingResizeBut, out MyDrawingAutoRszBut autoResizeBut,
            out MyButton button, bool debug_this)
        {
            debug_this = false;
            toolTip = null; logDiagWin = null; pagediag = null; diagWin = null; rowStk = null;
            page = null; section = null; eqLabel = null; row = null; rowCmt = null; rowDrw = null; cmt = null; cell = null; mcell = null;
            rowNote = null; rn_resize = null; drawing = null; shape = null;
            grabBar = null; resizeBar = null; resizeBut = null; drawingResizeBut = null; autoResizeBut = null; button = null;
            for (MyBase lb1 = lb; lb1 != null; lb1 = lb1._myParent)
            {
                // Each element fills at most one slot: the first type in this chain that it
                // matches. A MyPageDiag is the one case that fills two slots, pagediag and
                // logDiagWin. Reordering the chain changes which slot an element matching several
                // types lands in. Later matches still overwrite, so each slot ends with the
                // outermost element assigned to it.
                if (lb1 is MyOp) toolTip = (MyOp)lb1;
                else if (lb1 is MyPageDiag) { pagediag = (MyPageDiag)lb1; logDiagWin = (MyLogicalDiagBase)lb1; }
                else if (lb1 is MyLogicalDiagBase) logDiagWin = (MyLogicalDiagBase)lb1;
                else if (lb1 is MyDiagWinBase) diagWin = (MyDiagWinBase)lb1;
                else if (lb1 is MyPage) page = (MyPage)lb1;
                else if (lb1 is MyRowStk) rowStk = (MyRowStk)lb1;
                else if (lb1 is MySection) section = (MySection)lb1;
                else if (lb1 is MyEqLabel) eqLabel = (MyEqLabel)lb1;
                else if (lb1 is MyEqRow) row = (MyEqRow)lb1;
                else if (lb1 is MyEqRowCmt) rowCmt = (MyEqRowCmt)lb1;
                else if (lb1 is MyEqRowDrw) rowDrw = (MyEqRowDrw)lb1;
                else if (lb1 is MyComment) cmt = (MyComment)lb1;
                else if (lb1 is MyCell) cell = (MyCell)lb1;
                else if (lb1 is MatrixCell) mcell = (MatrixCell)lb1;
                else if (lb1 is MyRowNote) rowNote = (MyRowNote)lb1;
                else if (lb1 is MyRowNoteResizeBut) rn_resize = (MyRowNoteResizeBut)lb1;
                else if (lb1 is MyDrawing) drawing = (MyDrawing)lb1;
                else if (lb1 is MyDrawnShape) shape = (MyDrawnShape)lb1;
                else if (lb1 is MyGrabBar) grabBar = (MyGrabBar)lb1;
                else if (lb1 is MyResizeBar) resizeBar = (MyResizeBar)lb1;
                else if (lb1 is MyResizeButton) resizeBut = (MyResizeButton)lb1;
                else if (lb1 is MyDrawingResizeBut) drawingResizeBut = (MyDrawingResizeBut)lb1;
                else if (lb1 is MyDrawingAutoRszBut) autoResizeBut = (MyDrawingAutoRszBut)lb1;
                else if (lb1 is MyButton) button = (MyButton)lb1;
                if (lb1 == lb1._myParent) break;
            }
            if (debug_this == true)
            {
                if (toolTip != null) MyDebug.DPrint(Global.sprintf("{0}    toolTip: {1}", indent, Dynamics.NamedPtr(toolTip)));
                if (logDiagWin != null) MyDebug.DPrint(Global.sprintf("{0} logDiagWin: {1}", indent, Dynamics.NamedPtr(logDiagWin)));
                if (diagWin != null) MyDebug.DPrint(Global.sprintf("{0}    diagWin: {1}", indent, Dynamics.NamedPtr(diagWin)));
                if (page != null) MyDebug.DPrint(Global.sprintf("{0}       page: {1}", indent, Dynamics.NamedPtr(page)));
                if (rowStk != null) MyDebug.DPrint(Global.sprintf("{0}     rowStk: {1}", indent, Dynamics.NamedPtr(rowStk)));
                if (section != null) MyDebug.DPrint(Global.sprintf("{0}    section: {1}", indent, Dynamics.NamedPtr(section)));
                if (eqLabel != null) MyDebug.DPrint(Global.sprintf("{0}    eqLabel: {1}", indent, Dynamics.NamedPtr(eqLabel)));
                if (row != null) MyDebug.DPrint(Global.sprintf("{0}      eqRow: {1}", indent, Dynamics.NamedPtr(row)));
                if (rowCmt != null) MyDebug.DPrint(Global.sprintf("{0}   eqRowCmt: {1}", indent, Dynamics.NamedPtr(rowCmt)));
                if (rowDrw != null) MyDebug.DPrint(Global.sprintf("{0}   eqRowDrw: {1}", indent, Dynamics.NamedPtr(rowDrw)));
                if (cmt != null) MyDebug.DPrint(Global.sprintf("{0}        cmt: {1}", indent, Dynamics.NamedPtr(cmt)));
                if (cell != null) MyDebug.DPrint(Global.sprintf("{0}       cell: {1}", indent, Dynamics.NamedPtr(cell)));
                if (mcell != null) MyDebug.DPrint(Global.sprintf("{0}      mcell: {1}", indent, Dynamics.NamedPtr(mcell)));
                if (rowNote != null) MyDebug.DPrint(Global.sprintf("{0}    rowNote: {1}", indent, Dynamics.NamedPtr(rowNote)));
                if (rn_resize != null) MyDebug.DPrint(Global.sprintf("{0}  rn_resize: {1}", indent, Dynamics.NamedPtr(rn_resize)));
                if (drawing != null) MyDebug.DPrint(Global.sprintf("{0}    drawing: {1}", indent, Dynamics.NamedPtr(drawing)));
                if (shape != null) MyDebug.DPrint(Global.sprintf("{0}      shape: {1}", indent, Dynamics.NamedPtr(shape)));
                if (grabBar != null) MyDebug.DPrint(Global.sprintf("{0}    grabBar: {1}", indent, Dynamics.NamedPtr(grabBar)));
                if (resizeBar != null) MyDebug.DPrint(Global.sprintf("{0}  resizeBar: {1}", indent, Dynamics.NamedPtr(resizeBar)));
                if (resizeBut != null) MyDebug.DPrint(Global.sprintf("{0}  resizeBut: {1}", indent, Dynamics.NamedPtr(resizeBut)));
                if (drawingResizeBut != null) MyDebug.DPrint(Global.sprintf("{0}    dragBut: {1}", indent, Dynamics.NamedPtr(drawingResizeBut)));
                if (autoResizeBut != null) MyDebug.DPrint(Global.sprintf("{0} autoResize: {1}", indent, Dynamics.NamedPtr(autoResizeBut)));
                if (button != null) MyDebug.DPrint(Global.sprintf("{0}     button: {1}", indent, Dynamics.NamedPtr(button)));
            }
        }
        /// <summary>
        /// Returns the nearest MyStack, from lb upward, whose _myStkFontDef is not null. Stacks
        /// with a null font def are passed over, so a value is inherited from further up. A
        /// non-null lb that is not a MyBase fails the cast with an InvalidCastException.
        /// </summary>
        public static FontDef Get_Parent_FontDef(object lb, bool debug_this = false)
        {
            for (; lb != null; lb = ((MyBase)lb)._myParent)
            {
                if (lb is MyStack && ((MyStack)lb)._myStkFontDef != null) return ((MyStack)lb)._myStkFontDef;
                if (lb == (object)((MyBase)lb)._myParent) break;
            }
            return null;
        }
        /// <summary>
        /// Same nearest-stack search as the font def lookup, but for _myStkFontColor.
        /// </summary>
        public static MyColor Get_Parent_FontColor(object lb, bool debug_this = false)
        {
            for (; lb != null; lb = ((MyBase)lb)._myParent)
            {
                if (lb is MyStack && ((MyStack)lb)._myStkFontColor != null) return ((MyStack)lb)._myStkFontColor;
                if (lb == (object)((MyBase)lb)._myParent) break;
            }
            return null;
        }
        /// <summary>
        /// Gives the same result as Get_ParentWithElement(this, element_name): the nearest element
        /// from this upward with that xml element name.
        /// </summary>
        public MyBase Get_ParentWith(string element_name)
        {
            for (MyBase lb = this; lb != null; lb = lb._myParent)
            {
                if (lb._myXmlElement == element_name) return lb;
                if (lb == lb._myParent) break;
            }
            return null;
        }
        /// <summary>
        /// Returns _this_ itself when it is a T. Otherwise it searches depth first in pre-order:
        /// each child is tested, then its subtree unless the child is a MyNode or noRecurse is set.
        /// A T deep inside an early child therefore beats a T that is a later direct child. fromIdx
        /// skips only top-level children, since nested calls start at 0. Once a match is found the
        /// loop keeps running but does nothing. For reference types, no match gives null.
        /// </summary>
        static public T Get_Child_ClassType<T>(object _this_, int fromIdx = 0, bool noRecurse = false)
        {
            object child = null;
            if (_this_ != null)
            {
                if (_this_ is T) return ((T)_this_);
                if (((MyBase)_this_).Count > 0)
                {
                    MyBase[] items = ((MyBase)_this_).ChildListToArray();
                    // A fromIdx at or past the number of children yields no top-level match. A
                    // negative value throws when indexing.
                    for (int i = fromIdx; i < items.Length; i++)
                    {
                        MyBase item = items[i];
                        if (child == null)
                        {
                            if (item is T) child = item;
                            if (noRecurse == false && child == null && item is MyNode == false)
                                child = Get_Child_ClassType<T>(item);
                        }
                    }
                }
            }
            if (child != null)
                return (T)child;
            return default(T);
        }
        /// <summary>
        /// Mirror of Get_Child_ClassType that visits children from last to first at every level.
        /// Each child is tested before its own subtree, so a matching child wins over a match
        /// inside it. MyNode subtrees are not entered, and indent only grows with depth.
        /// </summary>
        static public T Get_LastChild_ClassType<T>(object _this_, string indent = "")
        {
            object child = null;
            if (_this_ != null)
            {
                if (_this_ is T) return ((T)_this_);
                if (((MyBase)_this_).Count > 0)
                {
                    MyBase[] items = ((MyBase)_this_).ChildListToArray();
                    for (int i = items.Length - 1; i >= 0; i--)
                    {
                        MyBase item = items[i];
                        if (child == null)
                        {
                            if (item is T) child = item;
                            if (child == null && item is MyNode == false)
                                child = Get_LastChild_ClassType<T>(item, indent + "   ");
                        }
                    }
                }
            }
            if (child != null)
                return (T)child;
            return default(T);
        }
        /// <summary>
        /// Depth first over children in order. When a direct child is selected, this element is
        /// returned cast to MyStack, and the cast throws if it is not one. Otherwise the child's
        /// subtree is searched before later siblings are checked, and the first stack found stops
        /// the loop.
        /// </summary>
        public MyStack GetParentWithSelection()
        {
            MyStack retStk = null;
            if (this.HasChildren())
            {
                MyBase[] items = ChildListToArray();
                foreach (MyBase item in items)
                {
                    if (item.isSelected == true)
                    {
                        retStk = (MyStack)this;
                        break;
                    }
                    retStk = item.GetParentWithSelection();
                    if (retStk != null) break;
                }
            }
            return retStk;
        }
        /// <summary>
        /// Nearest element from this upward named "mfrac". The cast throws if that element is not a
        /// MyStack, and no match returns null.
        /// </summary>
        public MyStack GetParent_myFrac()
        {
            MyBase _parent = Get_ParentWithElement(this, "mfrac");
            return (MyStack)_parent;
        }
        public MyStack GetParent_myStacked()
        {
            MyBase _parent = Get_ParentWithElement(this, "mstacked");
            return (MyStack)_parent;
        }
        /// <summary>
        /// Pre-order search that returns this element when it is a MyNode with isEmptyBox set.
        /// Unlike Get_Child_ClassType, it descends into every child, MyNode children included.
        /// </summary>
        public MyBase getChild_emptyBox(string indent)
        {
            MyBase retNode = null;
            MyBase lb1 = this;

            if (lb1 != null)
            {
                if (lb1 is MyNode && ((MyNode)lb1).isEmptyBox) return lb1;
                if (lb1.Count > 0)
                {
                    MyBase[] items = lb1.ChildListToArray();
                    foreach (MyBase item in items)
                    {
                        retNode = item.getChild_emptyBox(indent + "    ");
                        if (retNode != null) break;
                    }
                }
            }
            return retNode;
        }
        /// <summary>
        /// Finds the first MyDiagButton whose ButtonType equals type, this element included,
        /// searching children in order and depth first. A button of another type is searched into
        /// like any other child, and MyNode children are not skipped.
        /// </summary>
        public MyDiagButton GetChild_myDiagButton(eDiagCheckBoxType type)
        {
            object child = null;
            MyBase lb = this;
            if (lb != null)
            {
                if (lb is MyDiagButton && ((MyDiagButton)lb).ButtonType == type) return (MyDiagButton)lb;
                if (lb.Count > 0)
                {
                    MyBase[] items = lb.ChildListToArray();
                    foreach (MyBase item in items)
                    {
                        if (child == null)
                        {
                            if (item is MyDiagButton && ((MyDiagButton)item).ButtonType == type) child = (MyDiagButton)item;
                            else
                                child = item.GetChild_myDiagButton(type);
                        }
                    }
                }
            }
            if (child != null)
                return (MyDiagButton)child;
            return null;
        }
        /// <summary>
        /// fromIdx skips leading direct children only; the subtrees of the children that remain are
        /// searched from their start.
        /// </summary>
        public MyEqRowCmt GetMyChildren_myEqRowCmt(int fromIdx = 0)
        {
            return Get_Child_ClassType<MyEqRowCmt>(this, fromIdx);
        }
        public MyEqRow GetMyChildren_myEqRow(int fromIdx = 0)
        {
            return Get_Child_ClassType<MyEqRow>(this, fromIdx);
        }
        public MyEqLabel GetChild_myEqLabel()
        {
            return Get_Child_ClassType<MyEqLabel>(this);
        }
        public MyGrabBar GetChild_myGrabBar()
        {
            return Get_Child_ClassType<MyGrabBar>(this);
        }
        public MyResizeBar GetChild_myResizeBar()
        {
            return Get_Child_ClassType<MyResizeBar>(this);
        }
        /// <summary>
        /// Unlike the typed overload above, this matches a MyDiagButton of any ButtonType and,
        /// through Get_Child_ClassType, does not look inside MyNode children.
        /// </summary>
        public MyDiagButton GetChild_myDiagButton()
        {
            return Get_Child_ClassType<MyDiagButton>(this);
        }
        public MyPage GetChild_myPage()
        {
            return Get_Child_ClassType<MyPage>(this);
        }
        public MyCell GetChild_myCell()
        {
            return Get_Child_ClassType<MyCell>(this);
        }
        public MyTextField GetChild_myTextField()
        {
            return Get_Child_ClassType<MyTextField>(this);
        }
        public MyComment GetChild_myComment()
        {
            return Get_Child_ClassType<MyComment>(this);
        }
        public MyRowNote GetChild_myRowNote()
        {
            return Get_Child_ClassType<MyRowNote>(this);
        }
        public MyRowButton GetChild_myRowButton()
        {
            return Get_Child_ClassType<MyRowButton>(this);
        }
        public MyFloatCmt GetChild_myFloatCmt()
        {
            return Get_Child_ClassType<MyFloatCmt>(this);
        }
        public MySection GetChild_mySection()
        {
            return Get_Child_ClassType<MySection>(this);
        }
        public MyTextBox GetChild_myTextBox()
        {
            return Get_Child_ClassType<MyTextBox>(this);
        }
        public MyDrawing GetChild_myDrawing()
        {
            return Get_Child_ClassType<MyDrawing>(this);
        }
        public MyMessage GetChild_myMessage()
        {
            return Get_Child_ClassType<MyMessage>(this);
        }
        public MyMultiLineTF GetChild_myMultiLineTF()
        {
            return Get_Child_ClassType<MyMultiLineTF>(this);
        }
        public MyRowStk GetChild_myRowStk()
        {
            return Get_Child_ClassType<MyRowStk>(this);
        }
        public MyScrollablePage GetChild_myScrollablePage()
        {
            return Get_Child_ClassType<MyScrollablePage>(this);
        }
        /// <summary>
        /// Returns this element when it is a MyNode, otherwise the first MyNode child found depth
        /// first. Nodes below a MyNode are never reached, because MyNode subtrees are not searched.
        /// </summary>
        public MyNode GetChild_myNode()
        {
            return Get_Child_ClassType<MyNode>(this);
        }
        public MyMroot GetChild_myMroot()
        {
            return Get_Child_ClassType<MyMroot>(this);
        }
        public MySup GetChild_mySup()
        {
            return Get_Child_ClassType<MySup>(this);
        }
        public MyFrac GetChild_myFrac()
        {
            return Get_Child_ClassType<MyFrac>(this);
        }
        /// <summary>
        /// The last MyNode in reverse order: the last child that is a MyNode, or the last one
        /// inside the last child subtree that holds any.
        /// </summary>
        public MyNode GetLastChild_myNode()
        {
            return Get_LastChild_ClassType<MyNode>(this);
        }
        public MyTableStack GetChild_myTableStack()
        {
            return Get_Child_ClassType<MyTableStack>(this);
        }
        public MyTableRow GetChild_myTableRow()
        {
            return Get_Child_ClassType<MyTableRow>(this);
        }
        public MyTableCell GetChild_myTableCell()
        {
            return Get_Child_ClassType<MyTableCell>(this);
        }
        /// <summary>
        /// The font def set on the nearest enclosing MyStack, this element included; debug_this is
        /// passed through as given.
        /// </summary>
        public FontDef Get_myParentFontDef(bool debug_this = false)
        {
            return Get_Parent_FontDef(this, debug_this);
        }
        /// <summary>
        /// Each getter from here down passes this element and its debug flag to
        /// Get_Parent_ClassType with one fixed type argument, so callers get a typed result without
        /// naming the type.
        /// </summary>
        public MyRowStk Get_myRowStk(bool debug_this = false)
        {
            return Get_Parent_ClassType<MyRowStk>(this, debug_this);
        }
        public MyButton Get_myButton(bool debug_this = false)
        {
            return Get_Parent_ClassType<MyButton>(this, debug_this);
        }
        public MyDiagButton Get_myDiagButton(bool debug_this = false)
        {
            return Get_Parent_ClassType<MyDiagButton>(this, debug_this);
        }
        public MyVM_MoveButton Get_myVM_MoveButton(bool debug_this = false)
        {
            return Get_Parent_ClassType<MyVM_MoveButton>(this, debug_this);
        }
        public MyVM_RightClkButton Get_myVM_RightClkButton(bool debug_this = false)
        {
            return Get_Parent_ClassType<MyVM_RightClkButton>(this, debug_this);
        }
        public MyVM_LeftClkButton Get_myVM_LeftClkButton(bool debug_this = false)
        {
            return Get_Parent_ClassType<MyVM_LeftClkButton>(this, debug_this);
        }
        public MyCell Get_myCell(bool debug_this = false)
        {
            return Get_Parent_ClassType<MyCell>(this, debug_this);
        }
        public MatrixCell Get_MatrixCell(bool debug_this = false)
        {
            return Get_Parent_ClassType<MatrixCell>(this, debug_this);
        }
        public MyTextBox Get_myTextBox(bool debug_this = false)
        {
            return Get_Parent_ClassType<MyTextBox>(this, debug_this);
        }
        public MyDrawing Get_myDrawing(bool debug_this = false)
        {
            return Get_Parent_ClassType<MyDrawing>(this, debug_this);
        }
        public MyDrawnShape Get_myDrawnShape(bool debug_this = false)
        {
            return Get_Parent_ClassType<MyDrawnShape>(this, debug_this);
        }
        public MyEqLabel Get_myEqLabel(bool debug_this = false)
        {
            return Get_Parent_ClassType<MyEqLabel>(this, debug_this);
        }
    }
}
