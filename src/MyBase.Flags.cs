/*
 * Keeps the grid placement and per-item state flags that live on the shared _myAttr record, and
 * lays out a drawing's child shapes. The grid setters write into _myAttr and do nothing when it is
 * null. The hash-length setters also ask the owning drawing to recalculate its graphs. calc_XYWHs
 * sets the drawing's spacing and height, converts each child's grid position into a point and
 * rectangle, recurses into nested shapes, places the resize cursors and redraws the graphs once if
 * the spacing changed. The flag members read, set, clear or toggle selected, copied, inserted,
 * deleted, highlight, font-colour and cursor bits, and the *_recur variants walk the subtree
 * through ChildListToArray and, for some flags, the _myLineList shapes as well. Several setters
 * clear other flags first, so that copied, selected, inserted and the font colours stay apart.
 */
#pragma warning disable IDE1006 // Naming Styles
namespace FenvaTra {
    using DebugStuff;
    using global::PdfSharp.Drawing.BarCodes;
    using System.ComponentModel.Design;
    using System.Diagnostics.Eventing.Reader;
    using System.Linq;
    using System.Numerics;
    using System.Security.AccessControl;
    using System.Security.Policy;
    using System.Windows;
    using static FenvaTra.MyStack;

    public abstract partial class MyBase : MyUniveralBase {
        /// <summary>
        /// Stores only the grid-remainder value for the end Y. Unlike the setters below, it has no
        /// assertion and no debug print.
        /// </summary>
        public void setGrid_end_Y_rem(int i) {
            if (_myAttr != null) {
                _myAttr.grid_end_y_rem = i;
            }
        }
        /// <summary>
        /// Stores the fixed grid X used as the anchor of an eGrid shape in calc_XYWHs. The value is
        /// written before the non-negative assertion runs, and the debug line prints only when
        /// APP.Debug_Grid is on.
        /// </summary>
        public void setGrid_fixed_X(int i) {
            if (_myAttr != null) {
                _myAttr.grid_fixed_x = i;
            }

            MyDebug.DoAssert(i >= 0, "cannot be negative", "setGrid_fixed_X", @"MyBase.cs", 1601);
            if (APP.Debug_Grid) {
                MyDebug.DPrint_whereFrom(Global.sprintf("{0}{1,-40}  setGrid_fixed_x  : {2}", "", Dynamics.NamedPtr(this), i), false, "setGrid_fixed_X", @"MyBase.cs", 1602);
            }
        }

        /// <summary>
        /// Same as setGrid_fixed_X but for the Y anchor. calc_XYWHs subtracts the up-hash extent
        /// from it to find a grid's top edge.
        /// </summary>
        public void setGrid_fixed_Y(int i) {
            if (_myAttr != null) {
                _myAttr.grid_fixed_y = i;
            }
            MyDebug.DoAssert(i >= 0, "cannot be negative", "setGrid_fixed_Y", @"MyBase.cs", 1607);
            if (APP.Debug_Grid) {
                MyDebug.DPrint_whereFrom(Global.sprintf("{0}{1,-40}  setGrid_fixed_y  : {2}", "", Dynamics.NamedPtr(this), i), false, "setGrid_fixed_Y", @"MyBase.cs", 1608);
            }

        }

        /// <summary>
        /// Sets how many hashes the grid extends to the left of its fixed point. Because that
        /// changes the grid's width, the owning drawing, if any, recalculates its graphs at once;
        /// the string passed to it is only a label.
        /// </summary>
        public void setGrid_hashes_left(int i) {
            if (_myAttr != null) {
                _myAttr.grid_len_left = i;
            }
            if (APP.Debug_Grid) {
                MyDebug.DPrint_whereFrom(Global.sprintf("{0}{1,-40}  setGrid_hashes_left : {2}", "", Dynamics.NamedPtr(this), i), false, "setGrid_hashes_left", @"MyBase.cs", 1613);
            }
            Get_myDrawing(false)?.reCalcGraphs("len_left: ");
        }

        /// <summary>
        /// Right-hand counterpart of setGrid_hashes_left. Together, left plus right gives the grid
        /// width in hashes that calc_XYWHs multiplies out to pixels.
        /// </summary>
        public void setGrid_hashes_right(int i) {
            if (_myAttr != null) {
                _myAttr.grid_len_right = i;
            }
            if (APP.Debug_Grid) {
                MyDebug.DPrint_whereFrom(Global.sprintf("{0}{1,-40}  setGrid_hashes_right: {2}", "", Dynamics.NamedPtr(this), i), false, "setGrid_hashes_right", @"MyBase.cs", 1619);
            }
            Get_myDrawing(false)?.reCalcGraphs("len_right: ");
        }

        /// <summary>
        /// Upward hash extent. calc_XYWHs uses it both to move the grid's top edge and, added to
        /// the down extent, to size the height.
        /// </summary>
        public void setGrid_hashes_up(int i) {
            if (_myAttr != null) {
                _myAttr.grid_len_up = i;
            }
            if (APP.Debug_Grid) {
                MyDebug.DPrint_whereFrom(Global.sprintf("{0}{1,-40}  setGrid_hashes_up   : {2}", "", Dynamics.NamedPtr(this), i), false, "setGrid_hashes_up", @"MyBase.cs", 1625);
            }
            Get_myDrawing(false)?.reCalcGraphs("len_up: ");
        }

        /// <summary>
        /// Downward hash extent. It triggers a graph recalculation on the owning drawing, like the
        /// other three extents.
        /// </summary>
        public void setGrid_hashes_down(int i) {
            if (_myAttr != null) {
                _myAttr.grid_len_down = i;
            }
            if (APP.Debug_Grid) {
                MyDebug.DPrint_whereFrom(Global.sprintf("{0}{1,-40}  setGrid_hashes_down : {2}", "", Dynamics.NamedPtr(this), i), false, "setGrid_hashes_down", @"MyBase.cs", 1631);
            }
            Get_myDrawing(false)?.reCalcGraphs("len_down: ");
        }

        /// <summary>
        /// Stores the starting hash value. Unlike the extent setters, it does not trigger a graph
        /// recalculation.
        /// </summary>
        public void setHash_start(int i) {
            if (_myAttr != null) {
                _myAttr.hash_start = i;
            }
            if (APP.Debug_Grid) {
                MyDebug.DPrint_whereFrom(Global.sprintf("{0}{1,-40}  setHash_start    : {2}", "", Dynamics.NamedPtr(this), i), false, "setHash_start", @"MyBase.cs", 1634);
            }
        }

        /// <summary>
        /// Lays out every child of this item inside the given drawing, recursing into shapes that
        /// have children of their own. A null drawing does nothing. The respaced flag collects
        /// spacing changes from the drawing and from any grid shape, so the graphs are redrawn only
        /// once, at the end.
        /// </summary>
        public void calc_XYWHs(string indent, MyDrawing drawing) {

            bool b = APP.Debug_Grid;
            if (drawing == null) {
                return;
            }
            // The grid spacing follows the drawing's width, now laid out (graphs need more than
            // the floor of 2 it has at construction); a new spacing redraws the graphs below, and
            // a drawing that has its height keeps as many grids.
            int spacing_was = drawing.grid_Spacing;
            // setGrid_Spacing reports whether the spacing changed. The old value is kept so that
            // an existing height can be rescaled to it.
            bool respaced = drawing.setGrid_Spacing(indent, SysConst.kDef_GridSpacing);
            if (respaced && drawing.myH >= 10) {
                // Keeps the same number of grid rows when the spacing changes. For example, with
                // myH 200, spacing_was 2 and a new spacing of 10, the height becomes 200*10/2 =
                // 1000. The multiplication is done first, so the integer division loses less.
                drawing.Set_fixed_Height(indent, drawing.myH * drawing.grid_Spacing / spacing_was);
            }
            // Handles a drawing with no real height yet, and also a rescaled height that shrank
            // below 10. For example, drawing_grid_h 40 at spacing 10 gives a height of 400.
            if (drawing.myH < 10) {
                drawing.Set_fixed_Height(indent, drawing.drawing_grid_h * drawing.grid_Spacing);
            }
            if (b) {
                MyDebug.DPrint(Global.sprintf("{0}{1}  count: {2}          grid_xy: {3}:{4}  w:h {5}:{6}", indent, Dynamics.NamedPtr(this), Count, getGrid_X, getGrid_Y, getGrid_W, getGrid_H));
            }
            // Works on an array snapshot of the children. When there are no valid children,
            // nothing below is placed, including the resize cursors; only the final graph redraw
            // can still run.
            MyBase[] mb_array = ChildListToArray();
            if (APP.isValid(mb_array)) {
                foreach (MyBase mb in mb_array) {
                    int g_x = mb.getGrid_X;
                    int g_y = mb.getGrid_Y;
                    // Default position for every child. The grid case replaces it, and the default
                    // shape case adds sub-grid offsets to it.
                    MyPoint p = drawing.getPtFromGrid(g_x, g_y);         //convert grid units to points

                    if (mb is MyDrawnShape) {
                        MyDrawnShape shape = mb as MyDrawnShape;
                        // Reapplies the shape's current angle before its rectangle is rebuilt
                        // below.
                        shape.set_angleDegrees(indent, shape.getAngle);

                        int w = 0; int h = 0;                           //local to each shape
                        switch (shape.myShape) {                             // convert grid for different local shapes
                            // A text box takes its width from grid units and a fixed height of 35
                            // pixels. If it has a first child, that child's pixel size overrides
                            // both values.
                            case eDrawMode_Shape.eTextBox: {
                                w = shape.getGrid_W * drawing.grid_Spacing;
                                h = 35;       //this does not need to be grid.
                                if (shape.ChildFirst() != null) {
                                    w = shape.ChildFirst().myW;
                                    h = shape.ChildFirst().myH;
                                }
                            }
                            break;
                            case eDrawMode_Shape.eGrid: {
                                // A grid is anchored at its fixed point, and its top-left corner
                                // sits the left and up hash extents away, in grid units. For
                                // example, fixed X 50, 5 hashes left and 2 grids per hash give g_x
                                // = 50 - 10 = 40.
                                g_x = mb.getGrid_fixed_X - (mb.getGrid_hashes_left * MyDrawing._getGridsPerHash(shape.majorHashSizeScaler));
                                g_y = mb.getGrid_fixed_Y - (mb.getGrid_hashes_up * MyDrawing._getGridsPerHash(shape.majorHashSizeScaler));
                                p = drawing.getPtFromGrid(g_x, g_y);         //convert grid units to points
                                MyDebug.DPrint(Global.sprintf("{0}{1}    grid.rect:    pt: {2}           lb.getGrid_hashes_left: {3}", indent, mb.namedPtr_rect, p.ToString(), mb.getGrid_hashes_left));
                                // The grid is moved here directly; its rectangle is still rebuilt
                                // after the switch from the same point.
                                mb.setMyLoc(indent, p);
                                // Width is the total hashes times pixels per grid times grids per
                                // hash. For example, (5 + 5) * 10 * 2 = 200 pixels.
                                w = (shape.getGrid_hashes_left + shape.getGrid_hashes_right) * drawing.grid_Spacing * MyDrawing._getGridsPerHash(shape.majorHashSizeScaler);
                                h = (shape.getGrid_hashes_up + shape.getGrid_hashes_down) * drawing.grid_Spacing * MyDrawing._getGridsPerHash(shape.majorHashSizeScaler);
                                // A grid whose graphs were calculated at another spacing (a zoom
                                // scales the spacing, and has already sized the grid for it) has
                                // them redrawn below, at the spacing of its axes.
                                respaced |= shape.graphEq_Spacing != drawing.grid_Spacing;
                            }
                            break;
                            default: {
                                //Dev note: default tallies grid units to pixels.
                                w = shape.getGrid_W * drawing.grid_Spacing;
                                h = shape.getGrid_H * drawing.grid_Spacing;
                                // Only default shapes get the sub-grid remainders, converted to
                                // pixels at the current spacing, added to their position.
                                p.X += MyDrawnShape.getPixelsFrom_rem(shape.getGrid_X_rem, drawing.grid_Spacing);
                                p.Y += MyDrawnShape.getPixelsFrom_rem(shape.getGrid_Y_rem, drawing.grid_Spacing);
                                if (b) {
                                    MyDebug.DPrint(Global.sprintf("{0}{1}  default shape:  {2}:{3}", indent, Dynamics.NamedPtr(this), w, h));
                                }
                            }
                            break;
                        }
                        // A shape whose size worked out to zero in either direction still gets a
                        // 13-pixel side, so its rectangle is never empty.
                        if (w == 0) {
                            w = 13;
                        }
                        if (h == 0) {
                            h = 13;
                        }
                        shape.myRect = new MyRectangle(p, w, h);
                        if (b) {
                            MyDebug.DPrint(Global.sprintf("{0}{1}  shape  {2}      {3}", indent, Dynamics.NamedPtr(this), Dynamics.NamedPtr(shape), shape.getShapeGrid()));
                        }
                        // The shape's cursor points are moved to match the new rectangle before
                        // any nested children are laid out.
                        shape.moveCursorPts_Resize(indent, drawing);
                        if (shape.Count > 0) {
                            // Nested shapes are laid out against the same drawing; the recursive
                            // call keeps its own respaced flag.
                            shape.calc_XYWHs(indent, drawing);
                        }
                    } else {
                        // Children that are not drawn shapes only get moved to the converted grid
                        // point.
                        mb.setMyLoc(indent, p);
                    }

                }
                if (drawing != null) {            // This moves the "right" blue resize arrow
                    int wc = drawing.autoResizeCursor.myW;
                    int hc = drawing.autoResizeCursor.myH;
                    // The resize cursors follow this item's own bounds, not the drawing's. For
                    // example, with myLeft 0, myW 400 and a cursor width of 16, the auto-resize
                    // cursor goes at x = 184 and the resize cursor at x = 200, both sitting on the
                    // bottom edge.
                    int x = myLeft + (myW / 2) - wc;   //puts the resizing cursor over the edge of the screen so only half is found
                    int y = myBottom - hc;                   // Rem for point x,y is x, top so myBottom works here
                    drawing.autoResizeCursor.setMyLoc(indent, new MyPoint(x, y));
                    x = x + wc;
                    drawing.resizeCursor.setMyLoc(indent, new MyPoint(x, y));
                }
            }
            // A single redraw after every child has been placed. It runs if the drawing spacing
            // changed or any grid's graphs were computed at another spacing.
            if (respaced) {
                drawing.reCalcGraphs(indent);
            }

        }


        /// <summary>
        /// Reads false when the item has no attribute record; the other flag getters in this file
        /// follow the same rule.
        /// </summary>
        public bool isDeleted {
            get {
                if (_myAttr == null) { return false; }
                return _myAttr.isDeletedAttr;
            }

        }
        /// <summary>
        /// Clears only this item's deleted flag; clrIsDeleted_recur does the same for the whole
        /// subtree.
        /// </summary>
        public void clrIsDeleted() {
            if (_myAttr == null) { return; }
            bool b = isDeleted;
            _myAttr.clrDeleted();
        }
        /// <summary>
        /// Marks this item deleted without touching its children.
        /// </summary>
        public void setIsDeleted() {
            if (_myAttr == null) { return; }
            _myAttr.setDeleted();
        }

        //----------------------
        // Selected
        //----------------------
        public bool isHighlight {
            // Reads the highlight flag. setFontColor with colour 5 is the path in this file that
            // sets it from a colour choice.
            get {
                if (_myAttr == null) { return false; }
                return _myAttr.isHighlightAttr;
            }
        }


        /// <summary>
        /// Clears only this item's highlight; clrIsHighlighted_recur and ForceClrHighlights_recur
        /// clear it across a subtree.
        /// </summary>
        public void clrIsHighlight() {
            if (_myAttr == null) { return; }
            _myAttr.clrHighlight();
        }

        public void setIsHighlight() {
            if (_myAttr == null) { return; }
            _myAttr.setHighlight();
        }


        /// <summary>
        /// Reads the copied flag. setIsCopied_recur sets it across a subtree, while setIsCopied
        /// marks just this item.
        /// </summary>
        public bool isCopied {
            get {
                if (_myAttr == null) { return false; }
                return _myAttr.isCopied;
            }
            // no set - only comes from ? setIsCopied_recur
        }
        /// <summary>
        /// Clears only the copied flag on this item.
        /// </summary>
        public void clrIsCopied() {
            if (_myAttr == null) { return; }
            bool b = isDeleted;
            _myAttr.clrCopied();
        }
        /// <summary>
        /// Marking an item copied also deselects it, so copied and selected do not stay on together
        /// through this setter.
        /// </summary>
        public void setIsCopied() {
            if (_myAttr == null) { return; }
            _myAttr.setCopied();
            _myAttr.clrSelected();
        }


        /// <summary>
        /// Reads the inserted flag. setIsInserted_recur sets it across a subtree.
        /// </summary>
        public bool isInserted {
            get {
                if (_myAttr == null) { return false; }
                return _myAttr.inserted;
            }
            // no set - only comes from ? setIsInserted_recur
        }

        /// <summary>
        /// Inserted excludes both selected and copied, so both are cleared after the flag is set.
        /// </summary>
        public void setIsInserted() {
            if (_myAttr == null) { return; }
            _myAttr.inserted = true;
            _myAttr?.clrSelected();
            clrIsCopied();
        }
        public void clrIsInserted() {
            if (_myAttr == null) { return; }
            _myAttr.inserted = false;
        }
        /// <summary>
        /// Clears the inserted flag as well as all four font colours, so any font-colour setter
        /// that calls this also drops the inserted mark.
        /// </summary>
        public void clrFontColors() {
            clrIsInserted();
            clrIsFontColor1();
            clrIsFontColor2();
            clrIsFontColor3();
            clrIsFontColor4();
        }
        public void clrIsFontColor1() {
            if (_myAttr == null) { return; }
            _myAttr.fontColor1 = false;
        }

        /// <summary>
        /// Font colours are exclusive. Every colour and inserted flag, plus copied and selected,
        /// are cleared before colour 1 is set. With no attribute record nothing changes.
        /// </summary>
        public void setisFontColor1() {
            if (_myAttr != null) {
                clrFontColors();
                clrIsCopied();
                _myAttr.clrSelected();
                _myAttr.fontColor1 = true;
            }
        }
        /// <summary>
        /// Same as setisFontColor1, but it leaves only colour 2 set.
        /// </summary>
        public void setisFontColor2() {
            if (_myAttr != null) {
                clrFontColors();
                clrIsCopied();
                _myAttr.clrSelected();
                _myAttr.fontColor2 = true;
            }
        }
        /// <summary>
        /// Same as setisFontColor1, but it leaves only colour 3 set.
        /// </summary>
        public void setisFontColor3() {
            if (_myAttr != null) {
                clrFontColors();
                clrIsCopied();
                _myAttr.clrSelected();
                _myAttr.fontColor3 = true;
            }
        }
        /// <summary>
        /// Same as setisFontColor1, but it leaves only colour 4 set.
        /// </summary>
        public void setisFontColor4() {
            if (_myAttr != null) {
                clrFontColors();
                clrIsCopied();
                _myAttr.clrSelected();
                _myAttr.fontColor4 = true;
            }
        }
        public void clrIsFontColor2() {
            if (_myAttr == null) { return; }
            _myAttr.fontColor2 = false;
        }
        public void clrIsFontColor3() {
            if (_myAttr == null) { return; }
            _myAttr.fontColor3 = false;
        }
        public void clrIsFontColor4() {
            if (_myAttr == null) { return; }
            _myAttr.fontColor4 = false;
        }

        //-----------------------
        public bool isStk_vert {
            get {
                if (_myAttr == null) { return false; }
                return _myAttr.stk_vert;
            }
        }

        /// <summary>
        /// Read-only view of the fenced flag. Nothing in this file sets it.
        /// </summary>
        public bool isFenced {
            get {
                if (_myAttr == null) { return false; }
                return _myAttr.fenced;
            }
        }

        public bool is_NotUsed1 {
            get {
                if (_myAttr == null) { return false; }
                return _myAttr.not_used1;
            }
        }
        public void set_NotUsed1() {
            if (_myAttr == null) { return; }
            _myAttr.not_used1 = true;
        }
        public void clr_NotUsed1() {
            if (_myAttr == null) { return; }
            _myAttr.not_used1 = false;
        }
        //-----------------------
        public bool noCursor_Left {
            get {
                if (_myAttr == null) { return false; }
                return _myAttr.no_cursor_lt;
            }
        }
        public bool noCursor_Right {
            get {
                if (_myAttr == null) { return false; }
                return _myAttr.no_cursor_rt;
            }
        }
        public void clr_noCursor_Left() {
            if (_myAttr == null) { return; }
            _myAttr.no_cursor_lt = false;
        }
        public void clr_noCursor_Right() {
            if (_myAttr == null) { return; }
            _myAttr.no_cursor_rt = false;
        }
        /// <summary>
        /// True only when both the left and the right cursor positions are blocked.
        /// </summary>
        public bool noCursors {
            get {
                return noCursor_Left && noCursor_Right;
            }
            //no set
        }
        public bool isSelected {
            get {
                if (_myAttr == null) { return false; }
                return _myAttr.isSelected;
            }
        }

        /// <summary>
        /// Returns whether the item was selected before the flag was cleared. An item with no
        /// attribute record returns false.
        /// </summary>
        public bool clrIsSelected() {
            if (_myAttr == null) { return false; }
            bool wasSelected = _myAttr.isSelected;
            _myAttr.clrSelected();
            return wasSelected;
        }

        /// <summary>
        /// Also clears copied. The return value comes straight from the attribute record's
        /// setSelected.
        /// </summary>
        public bool setIsSelected() {
            if (_myAttr == null) { return false; }
            bool setTrue = _myAttr.setSelected();
            clrIsCopied();
            return setTrue; //returns true if now selected, false if deselected
        }

        /// <summary>
        /// Flips only this item's selected flag. setIsSelected_recur uses it in toggle mode.
        /// </summary>
        public void toggleIsSelected() {
            if (_myAttr == null) { return; }
            _myAttr.toggleSelected();
        }

        /// <summary>
        /// Flips only this item's deleted flag. setIsDeleted_recur uses it in toggle mode.
        /// </summary>
        public void toggleIsDeleted() {
            if (_myAttr == null) { return; }
            _myAttr.toggleDeleted();
        }

        /// <summary>
        /// Cursors are suppressed only when both sides are blocked and the item is not an empty
        /// box, because an empty box still takes the box cursor.
        /// </summary>
        public bool isNoCursor {
            get {
                return (noCursors && !isEmptyBox);
            }
        }
        /// <summary>
        /// Only a MyNode that is an empty box allows the box cursor; every other item type returns
        /// false.
        /// </summary>
        public bool boxCursorAllowed {
            get {
                return (this is MyNode) && ((this as MyNode).isEmptyBox);
            }
        }


        /// <summary>
        /// Clears more than the inserted flag: row colour, selected, copied and inserted are
        /// cleared across the whole subtree.
        /// </summary>
        public void clrIsInserted_recur(string indent) {
            ForceClrColors_recur(indent);
        }

        /// <summary>
        /// Wipes the subtree's colours first, so the new inserted mark is the only one left. Nodes
        /// mark themselves, while stacks pass an attribute set with inserted true to their
        /// children. The line shapes are marked last.
        /// </summary>
        public void setIsInserted_recur(string indent) {
            ForceClrColors_recur(indent);  //uses carefully targeted routines
            if (this is MyNode) {
                (this as MyNode).setIsInserted();
            } else if (this is MyStack) {
                (this as MyStack).SetChildren_Attribs("setIsInserted_recur: ", new MyAttrs(null) { inserted = true });
            }
            if (_myLineList != null && _myLineList.Count > 0) {
                foreach (MyDrawnShape shape in _myLineList) {
                    shape.setIsInserted();
                }
            }
        }
        /// <summary>
        /// Only the outermost call clears copied across the subtree before marking, and children
        /// get top false, so the clear runs once. Row notes are neither marked nor descended into,
        /// but their line shapes still get marked.
        /// </summary>
        public void setIsCopied_recur(string indent, bool top = true) {
            if (top) {
                clrIsCopied_recur(indent, true);         //clear entire equation copy first 
            }
            top = false;
            if (this is MyNode) {
                (this as MyNode).setIsCopied();          //toggles copy
            } else
            if (this is MyStack && !(this is MyRowNote)) {         //need to toggle even if value is 0 so will see it
                setIsCopied();                           //use direct method      
                if (HasChildren() && !(this is MyRowNote)) {                  //will collapse collections into a tuple, copying a tuple will repeat args each time, so we dont want that
                    MyForEach<MyBase> foreach_1 = new MyForEach<MyBase>(ChildListToArray());
                    while (foreach_1.inRange) {
                        foreach_1.current.setIsCopied_recur(indent + "   ", top);
                        foreach_1.next();
                    }


                }
            }

            if (_myLineList != null && _myLineList.Count > 0) {
                foreach (MyDrawnShape shape in _myLineList) {
                    shape.setIsCopied();
                }
            }
        }

        /// <summary>
        /// Nodes set only their own comment flag and stop. Stacks set theirs and recurse into every
        /// child. Other item types are left unchanged.
        /// </summary>
        public void setIsComment_recur(string indent, bool top = true) {
            top = false;
            if (this is MyNode) {                   //(not normally used on node - except for  1 place in MyEditData)
                (this as MyNode)._myAttr.comment = true;
                return;
            }
            if (this is MyStack) {         //need to toggle even if value is 0 so will see it
                (this as MyStack)._myAttr.comment = true;
                if (HasChildren()) {
                    MyForEach<MyBase> myforEach_1 = new MyForEach<MyBase>(ChildListToArray());
                    while (myforEach_1.inRange) {
                        myforEach_1.current.setIsComment_recur(indent + "   ", top);
                        myforEach_1.next();
                    }
                }
            }

        }


        /// <summary>
        /// Builds a pre-order list of this item and every descendant; the list is created if null
        /// and passed by ref so the caller receives it. For example, a root with children A
        /// (holding A1) and B yields root, A, A1, B.
        /// </summary>
        public void BuildMyBaseList_recur(string indent, ref MyLinkedList<MyBase> list) {
            if (list == null) {
                list = new MyLinkedList<MyBase>();
            }
            list.Add(this);
            MyForEach<MyBase> myforEach_1 = new MyForEach<MyBase>(ChildListToArray());
            while (myforEach_1 != null && myforEach_1.inRange) {
                myforEach_1.current.BuildMyBaseList_recur(indent + "    ", ref list);
                myforEach_1.next();
            }
        }
        /// <summary>
        /// Public entry point for the private recursive clear of deleted flags.
        /// </summary>
        public void ForceClrIsDeleted_recur(string indent) {
            clrIsDeleted_recur(indent);
        }
        /// <summary>
        /// Stops at an item with no attribute record, so that item's descendants keep their deleted
        /// flags.
        /// </summary>
        private void clrIsDeleted_recur(string indent) {
            if (_myAttr == null) { return; }
            {
                _myAttr.clrDeleted(); // also clears copy
                MyForEach<MyBase> myforEach_1 = new MyForEach<MyBase>(ChildListToArray());
                while (myforEach_1 != null && myforEach_1.inRange) {
                    myforEach_1.current.clrIsDeleted_recur(indent + "    ");
                    myforEach_1.next();
                }
            }
        }



        /// <summary>
        /// Multi-line stacks and multi-line TF items are never marked themselves, but their
        /// children still are. In toggle mode, an item that turns from unselected to selected asks
        /// its parent stack to check whether the whole function is now selected.
        /// </summary>
        private void setIsSelected_recur(string indent, bool toggleSelection = false) {
            if (_myAttr == null) { return; }
            {

                if (!(this is MyMultiLineStk) && !(this is MyMultiLineTF))  //don't check or select "good form" functions - like if....else................fi or while......end 
                {
                    bool b = isSelected;
                    if (toggleSelection) {
                        toggleIsSelected();
                        if (!b && isSelected) {
                            (_myParent as MyStack).checkIfWholeFunc_Selected(indent);
                        }
                    } else {
                        setIsSelected();
                    }
                }
                MyForEach<MyBase> myforEach_1 = new MyForEach<MyBase>(ChildListToArray());
                while (myforEach_1 != null && myforEach_1.inRange) {
                    myforEach_1.current.setIsSelected_recur(indent + "    ", toggleSelection);
                    myforEach_1.next();
                }
            }
        }

        /// <summary>
        /// Works the same way as setIsSelected_recur but for deleted. In toggle mode, an item newly
        /// marked deleted asks its parent stack to check the whole function.
        /// </summary>
        public void setIsDeleted_recur(string indent, bool toggleDeleted = false) {
            if (_myAttr == null) { return; }
            {
                if (!(this is MyMultiLineStk) && !(this is MyMultiLineTF)) {
                    bool b = isDeleted;
                    if (toggleDeleted) {
                        toggleIsDeleted();
                        if (!b && isDeleted) {
                            (_myParent as MyStack).checkIfWholeFunc_Deleted(indent);
                        }
                    } else {
                        setIsDeleted();
                    }
                }
                MyForEach<MyBase> myforEach_1 = new MyForEach<MyBase>(ChildListToArray());
                while (myforEach_1 != null && myforEach_1.inRange) {
                    myforEach_1.current.setIsDeleted_recur(indent + "    ", toggleDeleted);
                    myforEach_1.next();
                }
            }
        }

        /// <summary>
        /// Applies the colour to this item and descends only through stacks; a non-stack item
        /// colours just itself.
        /// </summary>
        public void setFontColor_recur(string indent, int color_num) {
            setFontColor(indent, color_num);
            if (this is MyStack) {
                MyForEach<MyBase> myforEach_1 = new MyForEach<MyBase>(ChildListToArray());
                while (myforEach_1.inRange) {
                    myforEach_1.current.setFontColor_recur(indent + "  ", color_num);
                    myforEach_1.next();
                }
            }
        }

        /// <summary>
        /// Always clears the four colour flags, the selection and the copy mark first. Numbers 1 to
        /// 4 then set one colour, and 5 sets highlight instead. Any other number, such as 0, leaves
        /// the colours cleared. Unlike clrFontColors, this does not clear inserted.
        /// </summary>
        public void setFontColor(string indent, int color_num) {
            if (_myAttr != null) {
                _myAttr.fontColor1 = false;
                _myAttr.fontColor2 = false;
                _myAttr.fontColor3 = false;
                _myAttr.fontColor4 = false;
                clrIsSelected();
                clrIsCopied();
                switch (color_num) {
                    case 1:
                    _myAttr.fontColor1 = true;
                    break;
                    case 2:
                    _myAttr.fontColor2 = true;
                    break;
                    case 3:
                    _myAttr.fontColor3 = true;
                    break;
                    case 4:
                    _myAttr.fontColor4 = true;
                    break;
                    case 5:
                    clrIsSelected();
                    clrIsCopied();
                    setIsHighlight();
                    break;
                    default:
                    break;
                }
            }
        }

        //-- selection of multi - stack======================

        public void ForceClrIsSelected_recur(string indent, object skip = null) {
            if (APP.Debug_Selection) {
                MyDebug.DPrint_whereFrom(Global.sprintf("{0} Here: {1}     ", indent, namedPtr));
            }
            clrIsSelected_recur(indent, skip);
        }

        //This can be called by       clrIsSelected_recur        and        checkIfWholeFunc
        //NOT TO BE CALLED DIRECTLY
        private void clrIsSelected_recur(string indent, object skip = null, bool top = true) {
            // At every level, the selection rectangle is dropped unless a select-rectangle drag is
            // in progress, so an active drag keeps its rectangle.
            bool b = APP.Debug_Selection;
            if (!APP.DD__isStateDraggable(APP.eDD__StateDraggable.selectRect) &&
                !APP.DD__isStateDraggable(APP.eDD__StateDraggable.selectRect_TL) &&
                !APP.DD__isStateDraggable(APP.eDD__StateDraggable.selectRect_BR)) {
                //if top not called from drag code
                if (APP.selectionRect_TopLt != null) {
                    if (b) {
                        MyDebug.DPrint_whereFrom(Global.sprintf("{0}clear selection rectangle: APP.DD__State  {1}                  Draggable: {2}", indent, APP.DD__getStateStr, APP.DD__getStateDraggableStr));
                    }
                    APP.setselectionRect_TopLt(indent, null);
                }
                if (APP.selectionRect_BotRt != null) {
                    APP.setselectionRect_BotRt(indent, null);
                }
            }
            // Returning before the recursion leaves every descendant of the skipped item selected
            // as well.
            if (this == skip) {
                if (b) {
                    MyDebug.DPrint_eyeCatcher(Global.sprintf("{0}Skip:    {1}", indent, Dynamics.NamedPtr(this)));
                }
                return;
            }
            if (_myAttr != null) {
                if (top) {
                    if (b) {
                        MyDebug.DPrint_whereFrom(Global.sprintf("{0}here top mb: {1}", indent, Dynamics.NamedPtr(this)));
                    }
                }
                if (isSelected) {
                    if (b) {
                        MyDebug.DPrint(Global.sprintf("{0}clr selected: {1}", indent, Dynamics.NamedPtr(this)));
                    }
                }
                top = false;
                // Clearing the selection also clears the copy mark on the same item.
                _myAttr.clrSelected();
                _myAttr.clrCopied();
            }
            if (b) {
                MyDebug.DPrint(Global.sprintf("{0}{1}    count: {2}", indent, Dynamics.NamedPtr(this), Count));
            }
            // The recursion continues even through items with no attribute record.
            MyForEach<MyBase> foreach_1 = new MyForEach<MyBase>(ChildListToArray());
            while (foreach_1 != null && foreach_1.inRange) {
                foreach_1.current.clrIsSelected_recur(indent + "    ", skip, true);
                foreach_1.next();
            }
        }

        /// <summary>
        /// Public entry point for clearing the copied flags across the subtree.
        /// </summary>
        public void ForceClrIsCopied_recur(string indent) {
            clrIsCopied_recur(indent);
        }
        /// <summary>
        /// The top flag only controls the entry debug print; the recursion continues through items
        /// with no attribute record.
        /// </summary>
        public void clrIsCopied_recur(string indent, bool top = true) {
            if (_myAttr != null) {
                if (top && APP.Debug_Selection) {
                    MyDebug.DPrint_whereFrom(Global.sprintf("{0}here: {1}", indent, Dynamics.NamedPtr(this)));
                }
                if (isCopied && APP.Debug_Selection) {
                    MyDebug.DPrint(Global.sprintf("{0}clr Copied: {1}", indent, Dynamics.NamedPtr(this)));
                }
                _myAttr.clrCopied();
            }
            top = false;
            MyForEach<MyBase> myforEach_1 = new MyForEach<MyBase>(ChildListToArray());
            while (myforEach_1 != null && myforEach_1.inRange) {
                myforEach_1.current.clrIsCopied_recur(indent + "    ", top);
                myforEach_1.next();
            }
        }

        public void ForceClrIsHighlighted_recur(string indent) {
            clrIsHighlighted_recur(indent);
        }

        /// <summary>
        /// Clears the highlight only where it is set. top stays true down a chain of items with no
        /// attribute record, but it only affects the debug print.
        /// </summary>
        public void clrIsHighlighted_recur(string indent, bool top = true) {
            if (_myAttr != null) {
                if (top && APP.Debug_Selection) {
                    MyDebug.DPrint_whereFrom(Global.sprintf("{0}here: {1}", indent, Dynamics.NamedPtr(this)));
                }
                if (_myAttr.isHighlightAttr) {
                    if (APP.Debug_Selection) {
                        MyDebug.DPrint(Global.sprintf("{0}clr Highlighted: {1}", indent, Dynamics.NamedPtr(this)));
                    }
                    _myAttr.clrHighlight();
                }
                top = false;
            }

            if (APP.Debug_Selection) {
                MyDebug.DPrint(Global.sprintf("{0}{1}    count: {2}", indent, Dynamics.NamedPtr(this), Count));
            }
            MyForEach<MyBase> myforEach_1 = new MyForEach<MyBase>(ChildListToArray());
            while (myforEach_1 != null && myforEach_1.inRange) {
                myforEach_1.current.clrIsHighlighted_recur(indent + "    ", top);
                myforEach_1.next();
            }
        }

        /// <summary>
        /// Uses clrFontColors, so the inserted flags across the subtree are cleared together with
        /// the colours.
        /// </summary>
        public void clrFontColor_recur(string indent, bool top = true) {
            clrFontColors();
            if (APP.Debug_Selection) {
                MyDebug.DPrint(Global.sprintf("{0}{1}    count: {2}", indent, Dynamics.NamedPtr(this), Count));
            }
            if (Count > 0) {
                MyForEach<MyBase> myforEach_1 = new MyForEach<MyBase>(ChildListToArray());
                while (myforEach_1 != null && myforEach_1.inRange) {
                    myforEach_1.current.clrFontColor_recur(indent + "    ", top);
                    myforEach_1.next();
                }
            }
        }

        /// <summary>
        /// Changes only the no_cursor flag, not the left and right flags that noCursors reads.
        /// </summary>
        public void SetCursorAllowed(string indent) {
            _myAttr.no_cursor = false;
        }
        public void SetNoCursor_Left(string indent) {
            _myAttr.no_cursor_lt = true;
        }
        public void SetNoCursor_Right(string indent) {
            _myAttr.no_cursor_rt = true;
        }
        public void SetNoCursor(string indent) {
            _myAttr.no_cursor = true;
        }

        /// <summary>
        /// Blocks the cursor on this item and every descendant.
        /// </summary>
        public void SetNoCursor_recur(string indent) {
            SetNoCursor(indent);
            MyForEach<MyBase> myforEach_1 = new MyForEach<MyBase>(ChildListToArray());
            while (myforEach_1 != null && myforEach_1.inRange) {
                myforEach_1.current.SetNoCursor_recur(indent + "    ");
                myforEach_1.next();
            }
        }
        /// <summary>
        /// Allows the cursor again on this item and every descendant.
        /// </summary>
        public void SetCursorAllowed_recur(string indent) {
            SetCursorAllowed(indent);
            MyForEach<MyBase> myforEach_1 = new MyForEach<MyBase>(ChildListToArray());
            while (myforEach_1 != null && myforEach_1.inRange) {
                myforEach_1.current.SetCursorAllowed_recur(indent + "    ");
                myforEach_1.next();
            }
        }


        //clear ALL colors(class, select, insert, copied)  -  this also occurs in display
        public void ForceClrColors_recur(string indent) {
            clrColors_recur(indent);
        }

        /// <summary>
        /// An item with no attribute record ends the walk for its branch. The line shapes of each
        /// visited item get the same four flags cleared, and the highlight is left to
        /// clrHighlights_recur.
        /// </summary>
        private void clrColors_recur(string indent) {
            if (_myAttr != null) {
                _myAttr.clrRowColor();
                _myAttr.clrSelected();
                _myAttr.clrCopied();
                _myAttr.clrInserted();
                MyForEach<MyBase> myforEach_1 = new MyForEach<MyBase>(ChildListToArray());
                while (myforEach_1 != null && myforEach_1.inRange) {
                    myforEach_1.current.clrColors_recur(indent + "    ");
                    myforEach_1.next();
                }
                if (_myLineList != null && _myLineList.Count > 0) {
                    foreach (MyDrawnShape shape in _myLineList) {
                        if (shape._myAttr != null) {
                            shape._myAttr.clrRowColor();
                            shape._myAttr.clrSelected();
                            shape._myAttr.clrInserted();
                            shape._myAttr.clrCopied();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Public entry point that clears the highlight across the whole subtree.
        /// </summary>
        public void ForceClrHighlights_recur(string indent) {
            clrHighlights_recur(indent);
        }

        //clear Highlight
        private void clrHighlights_recur(string indent) {
            if (_myAttr != null) {
                _myAttr.clrHighlight();
                MyForEach<MyBase> myforEach_1 = new MyForEach<MyBase>(ChildListToArray());
                while (myforEach_1 != null && myforEach_1.inRange) {
                    myforEach_1.current.clrHighlights_recur(indent + "    ");
                    myforEach_1.next();
                }
                if (_myLineList != null && _myLineList.Count > 0) {
                    foreach (MyDrawnShape shape in _myLineList) {
                        if (shape._myAttr != null) {
                            shape._myAttr.clrHighlight();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The width is stored as a percentage before the assertion compares it with 100.
        /// </summary>
        public void setPercentage_Width(int w) {
            _myAttr.my_widthp = w;
            MyDebug.DoAssert(w <= 100, "percentage should be between 0 and 100 got: " + w.ToString(), "setPercentage_Width", @"MyBase.cs", 2329);
        }
        /// <summary>
        /// Returns the stored width percentage as set by setPercentage_Width.
        /// </summary>
        public int percentage_Width {
            get => _myAttr.my_widthp;
        }

        /// <summary>
        /// Private read-only views of the matched-sibling width and height flags. Nothing in this
        /// file sets them.
        /// </summary>
        bool isMatchedSib_Width {
            get { return _myAttr.matched_w; }
        }

        bool isMatchedSib_Height {
            get { return _myAttr.matched_h; }
        }
        bool isMatchedSib_Height_l {
            get { return _myAttr.matched_h_l; }
        }

        bool isMatchedSib_Height_r {
            get { return _myAttr.matched_h_r; }
        }


    }
}
#pragma warning restore IDE1006 // Naming Styles
