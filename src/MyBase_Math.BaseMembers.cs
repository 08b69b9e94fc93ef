/*
 * Holds the members every MyBase element shares: construction, the fixed-size bookkeeping the
 * layout reads, border-flag tests, child-list access and queries, and the removal logic of the
 * equation editor. The size setters store copies of the MySize they get and apply the current size
 * at once. Removal goes through RemoveMe_LEB_Chk, which looks for enclosing math constructs (msup,
 * msub, mfrac and the like) and asks each whether it should go as a whole. When a parent empties,
 * it asks CreateBlankForCursor to insert a space, a "1" or an empty box, then recalculates layout.
 * CloneMe copies an element by writing it to XML and parsing it back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms; //  for MyColors.xxx
using System.Drawing;       //  for MyColors.xxx
using DebugStuff;

namespace FenvaTra
{
    public abstract partial class MyBase : MyUniveralBase
    {
        #region // ---------- initializers and basic ChildList operators ------------

        /// <summary>
        /// Sets the name, attributes and read-only flag first. It copies the rect only when no
        /// fixed size is set; otherwise myRect stays as it is. When the size is zero in both
        /// dimensions, it returns before orientation, alignment and the child list are set.
        /// MyChildList then stays null, and the child accessors below test it against null before
        /// using it.
        /// </summary>
        public MyBase(string indent, string name, MyRectangle rect, bool read_only,
                        eStkDir dir = eStkDir.Horz_LeftRight,
                        eHorzAlign horz = eHorzAlign.Center,
                        eVertAlign vert = eVertAlign.Center)
        {
            //-------------------------- merge in the default --------------------

            _myAttr = new MyAttrs(this);
            // savedOriginalName keeps the name exactly as given. LB_NamedPtr gets it with spaces
            // trimmed from both ends, for example " x1 " becomes "x1", and a null name becomes "".
            savedOriginalName = name;
            LB_NamedPtr = name != null ? name.Trim(' ') : "";

            //----------------------------------
            isReadOnly = read_only;

            // A fixed size, temporary or permanent, takes the place of the given rect, so the rect
            // is copied only when getfixed_Size gives null.
            if (getfixed_Size() == null)
            {
                myRect = new MyRectangle(rect);      // this will umodify the size of area when needed
            }
            // The owner is set whether or not the rect was replaced above.
            myRect.owner = this;
            // Both the width and the height must be zero to return early; a 0 x 20 element goes on
            // to full setup.
            if ((mySize_RO.Width == 0 && myHeight == 0))
            {   //### when this happens we lose elements of the equation that we
                //### want to save so we don't want to throw the exception
                return;
            }
            // Past the return above, at least one dimension is non-zero, so this assertion holds
            // here.
            MyDebug.DoAssert((mySize_RO.Width != 0 || myHeight != 0), "Can't have zero size here");
            myOrientation = dir;
            myHorzAlign = horz;
            myVertAlign = vert;
            // The child list is created last and owned by this element; it exists only when the
            // constructor gets this far.
            MyChildList = new MyLL_MyBase(this);
        }
        #endregion // ---------- initializers and basic child list operators ------------

        #region // ---------- MB methods ------------
        /// <summary>
        /// Removes selected elements from their places in the tree. The selection lists are cleaned
        /// first, then each element is removed through RemoveMe_LEB_Chk, so placeholders can be
        /// left behind. Only elements whose parent matches the parent of the first element found
        /// with a parent are removed; others are left alone. A null lists argument does nothing.
        /// </summary>
        public static void DeleteFromLists(string indent, MyLinkedList<MyLinkedList<MyBase>> lists)
        {
            if (lists != null)
            {
                APP.cleanUpSelectionList($"{indent}src-list: ", lists);
                //--------------- copy will delete from their original place -----
                MyBase p = null;
                // Both loops run over ToArray snapshots because removing an element changes the
                // live lists while they are being walked.
                foreach (MyLinkedList<MyBase> x in lists.ToArray())
                {
                    foreach (MyBase mb in x.ToArray())
                    {
                        // p stays null while the elements met have no parent, so it ends up as the
                        // parent of the first element that has one.
                        if (p == null)
                        {
                            p = mb._myParent;
                        }
                        if (p != null && mb._myParent == p)
                        {
                            mb.RemoveMe_LEB_Chk(indent, false);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Pastes item at the cursor position given by mb, then saves once. When item is an
        /// "mrow_wrapper" element, the insert is told to strip that wrapper and insert its
        /// contents.
        /// </summary>
        public static void pasteInsertAt_MB(string indent, MyBase item, MyBase mb, bool left, bool right)
        {
            bool StripWrapper = false;
            if (item._myXmlElement == "mrow_wrapper")
            {
                StripWrapper = true;
            }
            MyDebug.DPrint(Global.sprintf("{0}{1}          strip_wrapper:  {2}", indent, item?.namedPtr, StripWrapper));
            // The insert itself does not save, so the single autosave below covers the whole
            // paste.
            APP.InsertAtCursor_skipSave(indent, item, mb, StripWrapper);
            // The autosave is for the page that holds mb, the insertion target, not for item.
            APP.DoAutoSave_Local(indent, mb.Get_myPageDiag());
        }

        public static MyBase GetBlankForFunction(string indent, MyBase replacingMB, string xml)
        {
            MyBase ret = null;

            return ret;
        }
        #endregion // ----------------  End MB methods ------------------------
        #region // ----------------  Calc Layout Draw methods ------------------------
        public string SortString()
        {
            return "";
        }

        public DateTime SortTime() { return new System.DateTime(); }
        #endregion // ----------------  End Calc Layout Draw methods ------------------------
        #region // -------- can't be moved to MyRect  SchemaOperators ------------
        #region // ----------------     Size Operators  ------------------------


        /// <summary>
        /// The minimum and maximum start as default-constructed sizes rather than null.
        /// </summary>
        MySize ____fixed_MinSize = new MySize();
        MySize ____fixed_MaxSize = new MySize();

        /// <summary>
        /// These property setters store the given object itself; the Set_ methods below store a
        /// copy, so later changes to a caller's MySize do not reach the element.
        /// </summary>
        public MySize _fixed_Size { get { return _____fixed_Size; } set { _____fixed_Size = value; } }
        public MySize _fixed_MinSize { get { return ____fixed_MinSize; } set { ____fixed_MinSize = value; } }
        public MySize _fixed_MaxSize { get { return ____fixed_MaxSize; } set { ____fixed_MaxSize = value; } }

        /// <summary>
        /// The size the layout must keep: the temporary size of the current layout pass when one
        /// is set, else the element's own fixed size, else null.
        /// </summary>
        public MySize getfixed_Size()
        {
            // The temporary size wins whenever it is set: a temp of 40x20 with a fixed size of
            // 100x50 gives 40x20, and with no temp it gives 100x50.
            return ____fixed_Size_Temp ?? _____fixed_Size;
        }

        /// <summary>
        /// With no size given, the current size is frozen as the fixed size.
        /// </summary>
        public void Set_fixed_Size(string indent)
        {
            // Freezing mySize_RO stores a copy, so later size changes do not move the fixed size
            // with them.
            Set_fixed_Size(indent, mySize_RO);
        }
        /// <summary>
        /// A null size clears the fixed size; a dimension of 0 or 1 leaves that dimension free.
        /// </summary>
        public void Set_fixed_Size(string indent, MySize sz)
        {
            // The copy keeps the stored fixed size independent of the caller's object.
            _fixed_Size = sz == null ? null : new MySize(sz);
            if (APP.Debug_FixedSizes)
                MyDebug.DPrint_whereFrom(Global.sprintf("{0}{1}   set _fixed_Size:  {2}", indent, Dynamics.NamedPtr_rect(this), sz?.ToString()));
            // Set_mySize is called with the current size, not with sz. The new fixed size is
            // already stored by this point, so it is in place during that call. Clearing with null
            // skips the call.
            if (sz != null)
                Set_mySize(indent, mySize_RO);
        }
        /// <summary>
        /// Builds the MySize and passes it on, so the same copy-and-apply steps run.
        /// </summary>
        public void Set_fixed_Size(string indent, int w, int h)
        {
            Set_fixed_Size(indent, new MySize(w, h));
        }
        public void Set_fixed_Width(string indent, int w)
        {
            // Only the width changes: with a fixed size of 100x50, a width of 80 gives 80x50. With
            // no fixed size the height becomes 0, which leaves it free.
            Set_fixed_Size(indent, new MySize(w, _fixed_Size != null ? _fixed_Size.Height : 0));
        }
        /// <summary>
        /// A def_h of 0 fixes the height the element has now: a drawing's rect height is set, then
        /// fixed (MyView_Stk.doDrawingResize), as the layout gives a drawing no height of its own.
        /// </summary>
        public void Set_fixed_Height(string indent, int def_h)
        {
            // Example: a fixed width of 100, def_h 0 and a current myH of 30 give a fixed size of
            // 100x30. With no fixed size, the width part is 0 and stays free.
            Set_fixed_Size(indent, new MySize(_fixed_Size != null ? _fixed_Size.Width : 0, def_h != 0 ? def_h : myH));
        }
        public void Clr_fixed_Size(string indent)
        {
            // Passing null clears the fixed size and skips Set_mySize, so the current size stays
            // until the next layout.
            Set_fixed_Size(indent, null);
        }
        /// <summary>
        /// The fixed size of one layout pass only; the layout clears it at the start of each pass.
        /// Like Set_fixed_Size, a size given is applied at once.
        /// </summary>
        public void Set_fixed_Size_Temp(string indent, MySize sz)
        {
            // A null argument clears only the temporary size, so getfixed_Size falls back to the
            // permanent fixed size.
            ____fixed_Size_Temp = sz == null ? null : new MySize(sz);
            if (sz != null)
                Set_mySize(indent, mySize_RO);
        }

        /// <summary>
        /// With no size given, the current size is frozen as the minimum; a null size clears it.
        /// </summary>
        public void Set_fixed_MinSize(string indent)
        {
            // Stores a copy of the current size as the minimum. Unlike the fixed size, setting a
            // minimum does not call Set_mySize.
            Set_fixed_MinSize(indent, mySize_RO);
        }
        public void Set_fixed_MinSize(string indent, MySize sz)
        {
            // The minimum is stored as a new copy of sz.
            _fixed_MinSize = new MySize(sz);
            if (APP.Debug_FixedSizes)
                MyDebug.DPrint_whereFrom(Global.sprintf("{0}{1}   set _fixed_MinSize:  {2}", indent, Dynamics.NamedPtr_rect(this), _fixed_MinSize.ToString()));
        }
        /// <summary>
        /// Passes null through to Set_fixed_MinSize.
        /// </summary>
        public void ClearFixedMinSize(string indent)
        {
            Set_fixed_MinSize(indent, null);
        }

        /// <summary>
        /// PushRect keeps the rect and the fixed size so that PopRect can put both back.
        /// </summary>
        public void PushRect(string indent)
        {
            // There is one saved slot, not a stack. A second PushRect before PopRect overwrites
            // the first saved rect and fixed size.
            Pushed_myRect = myRect_RO;
            Pushed_FixedSize = _fixed_Size == null ? null : new MySize(_fixed_Size);
        }
        public void PopRect(string indent)
        {
            // A PopRect with nothing pushed does nothing. Since both slots are nulled after a pop,
            // a second pop in a row is also a no-op.
            if (Pushed_myRect == null)
                return;
            // The saved fixed-size copy is put back as it was at push time, including null when
            // none was set.
            _fixed_Size = Pushed_FixedSize;
            myRect = Pushed_myRect;
            Pushed_myRect = null;
            Pushed_FixedSize = null;
        }

        /// <summary>
        /// A children size that was never set reads as 0 in both dimensions.
        /// </summary>
        public int ChildrenSize_W { get { return ____ChildrenSize == null ? 0 : ____ChildrenSize.Width; } }
        public int ChildrenSize_H { get { return ____ChildrenSize == null ? 0 : ____ChildrenSize.Height; } }
        public string ChildrenSize_str { get { return "ChildrenSize: " + (____ChildrenSize == null ? "-" : ____ChildrenSize.ToString()); } }
        /// <summary>
        /// Each setter builds a new MySize that keeps the other dimension (0 if none was set), so
        /// earlier references to the old size are not changed.
        /// </summary>
        public void setChildrenSize_w(string indent, int w)
        {
            ____ChildrenSize = new MySize(w, ChildrenSize_H);
        }
        public void setChildrenSize_h(string indent, int h)
        {
            ____ChildrenSize = new MySize(ChildrenSize_W, h);
        }



        #endregion // ----------------     End of Size Operators  ------------------------
        #endregion // -------- SchemaOperators ------------

        #region // ----------------  Private Fields  ------------------------
        //--------------- moved back for MyDebug readability
        MyColor ____myBackgroundColor = MyColors.Clear;
        /// <summary>
        /// The background starts Clear; the second color is kept separately next to the gradient
        /// direction field.
        /// </summary>
        public MyColor _myBackgroundColor { get { return ____myBackgroundColor; } set { ____myBackgroundColor = value; } }
        public MyColor _myBackgroundColor_2 { get { return ____myBackgroundColor_2; } set { ____myBackgroundColor_2 = value; } }

        public eGradientDir _myGradientDirection = eGradientDir.vert;
        public MyColor _myBorderColor = MyColors.Clear;
        public int _myBorderLineWidth { get { return ____myBorderLineWidth; } set { ____myBorderLineWidth = value; } }
        /// <summary>
        /// Read-only from outside; the border type changes only through setBorderType.
        /// </summary>
        public eBorderType _myBorderType { get { return ____myBorderType; } }
        /// <summary>
        /// The edges, weight and drawLast flags given are or-ed into one border type.
        /// </summary>
        public void setBorderType(eBorderType t1, eBorderType t2 = eBorderType.none,
                                  eBorderType t3 = eBorderType.none, eBorderType t4 = eBorderType.none)
        {
            // All given flags are combined into one value that replaces the old one, so calling
            // with just Top removes any edges set before. Unused arguments default to none.
            ____myBorderType = t1 | t2 | t3 | t4;
        }
        /// <summary>
        /// The single-edge tests are true whenever that edge's bit is set, whatever other bits are
        /// set too.
        /// </summary>
        public static bool _myBorder_Top(eBorderType b) { return (b & eBorderType.Top) != 0; }
        public static bool _myBorder_Bottom(eBorderType b) { return (b & eBorderType.Bottom) != 0; }
        public static bool _myBorder_Left(eBorderType b) { return (b & eBorderType.Left) != 0; }
        public static bool _myBorder_Right(eBorderType b) { return (b & eBorderType.Right) != 0; }
        /// <summary>
        /// The two-edge and all-edge tests need every bit of the mask set; one edge of the pair
        /// alone gives false.
        /// </summary>
        public static bool _myBorder_TopBottom(eBorderType b) { return (b & eBorderType.TopBottom) == eBorderType.TopBottom; }
        public static bool _myBorder_LeftRight(eBorderType b) { return (b & eBorderType.LeftRight) == eBorderType.LeftRight; }
        public static bool _myBorder_All(eBorderType b) { return (b & eBorderType.All) == eBorderType.All; }
        /// <summary>
        /// The "Only" tests mask with All first, so bits outside All do not count. Within All, the
        /// value must equal that one edge exactly, so Top together with any other edge in All gives
        /// false.
        /// </summary>
        public static bool _myBorder_TopOnly(eBorderType b) { return (b & eBorderType.All) == eBorderType.Top; }
        public static bool _myBorder_BottomOnly(eBorderType b) { return (b & eBorderType.All) == eBorderType.Bottom; }
        public static bool _myBorder_LeftOnly(eBorderType b) { return (b & eBorderType.All) == eBorderType.Left; }
        public static bool _myBorder_RightOnly(eBorderType b) { return (b & eBorderType.All) == eBorderType.Right; }
        public static bool _myBorder_DrawLast(eBorderType b) { return (b & eBorderType.drawLast) != 0; }

        /// <summary>
        /// Margins start as a default size and are replaced by applyAttrs when an attribute set
        /// carries non-zero margins.
        /// </summary>
        MySize _myMargins = new MySize();

        //--------------- moved back for MyDebug readability

        public bool __myIsVisible = true;

        /// <summary>
        /// The scale factor starts at 1.0.
        /// </summary>
        float ___myFixedScaler = 1.0F;
        /*  *  in pinching we need to record the last scaler returned to the pinch event
         *  *  and record the last scale of the _myAttr.zoomscale, and the total scale
         *  */
        public float PinchScaleReturn = 1F;
        /*  *  in pinching we need to record the last scaler returned to the pinch event
         *  *  and record the last scale of the _myAttr.zoomscale, and the total scale
         *  */
        public float currentScale = 1F;


        /// <summary>
        /// Corners parsed from an attribute's note_shape string, collected by applyAttrs through
        /// NoteShapeCornerListAdd.
        /// </summary>
        MyArrayList<NoteShape_corner> __NoteShapeCornerList = new MyArrayList<NoteShape_corner>();
        #endregion // ----------------     Private Fields  ------------------------

        #region // ---------- Query and Get and Equals ------------
        /// <summary>
        /// All getXml overloads hand this element to ML.getXml. They differ only in which output
        /// options they pass.
        /// </summary>
        public string getXml(string indent = "")
        {
            return ML.getXml(indent, this);
        }
        public string getXml(string indent, bool no_color_pos = false,
                         bool innerOnly = false, bool no_shapes = false)
        {
            return ML.getXml(indent, this,
                             no_color_pos, no_color_pos,
                             innerOnly, no_shapes);
        }
        public string getXml(string indent, ML.eGetXml getXml, bool debug_this = false)
        {
            return ML.getXml(indent, this, getXml, debug_this);
        }
        #region // ---------- attrs ------------
        /// <summary>
        /// Merges an attribute set into this element. Margins and note-shape corners are taken out
        /// and applied to the element first, and the rest is merged into _myAttr. The caller's attr
        /// object is changed along the way: note_shape is emptied, and for a project or page the
        /// margins are zeroed.
        /// </summary>
        public void applyAttrs(string indent, MyAttrs attr, bool skipJustify = false)
        {
            //  don't change newlines in stack from top level - we want to keep the rows separate and new
            // or is it just for the project and page?

            if (attr.margin_x != 0 || attr.margin_y != 0)
            {
                //   we don't care about margins for MyProject or MyPage bc there's no place to put them
                //   -  this happens when the entire slate or page is selected and margins hangs off the page
                if (this is MyProject || this is MyPage)
                {
                    //    - createxml doesn't add margins to the xml for Page and Project bc its pointless
                    //    - but the attr might have margins set for Project and Page
                    attr.margin_x = 0;
                    // Zeroing the margins in attr itself means the merge below carries no margins
                    // into a project's or page's attributes.
                    attr.margin_y = 0;
                }
                else
                {
                    // A margin set with both values zero skips this, so the element's existing
                    // margins stay.
                    myMargins = new MySize(attr.margin_x, attr.margin_y);
                }
            }

            // The note_shape string is parsed into corners and each corner is added to this
            // element. It is then emptied in attr, so MergeAttr below does not carry the string
            // into _myAttr.
            if (APP.isValid(attr.note_shape))
            {
                // hang onto em here for _DisplayCorner_NoteShape_corners
                MyArrayList<NoteShape_corner> noteshapeArr = NoteShapefromAttr(indent, attr.note_shape);
                if (APP.isValid(noteshapeArr))
                {
                    foreach (NoteShape_corner Item in noteshapeArr)
                    {
                        NoteShapeCornerListAdd(indent,Item);
                    }
                }
                attr.note_shape = "";
            }


            // The constructor creates _myAttr before any early return, so the else branch is
            // reached only if _myAttr was set to null later.
            if (_myAttr != null)
            {
                _myAttr.MergeAttr(attr, skipJustify);
            }
            else
            {
                _myAttr = new MyAttrs(attr);
            }
        }
        #endregion // ---------- attrs ------------

        /// <summary>
        /// Two stacks are equal when they have the same Count and each child Equals the one at the
        /// same index. A node compares through MyNode.Equals, and every other pair gives false. obj
        /// must be null or a MyBase, since the direct cast throws InvalidCastException for any
        /// other type.
        /// </summary>
        public bool Equals(Object obj)
        {
            MyBase him = (MyBase)obj;
            bool ret = false;
            if (him != null)
            {
                if (this is MyStack && him is MyStack
                    && Count == him.Count)
                {
                    ret = true;
                    // ChildListToArray gives null for no children. The ?? turns that into an empty
                    // array, so two childless stacks compare as equal.
                    MyBase[] lhs = ChildListToArray() ?? new MyBase[0];
                    MyBase[] rhs = him.ChildListToArray() ?? new MyBase[0];
                    for (int ii = 0; ii < lhs.Length; ++ii)
                    {
                        if (!lhs[ii].Equals(rhs[ii]))
                        {
                            ret = false;
                            // The first unequal child decides the result.
                            break;      // from the for, no need to look at the rest
                        }
                    }
                }
                else if (this is MyNode)
                {
                    // Only this element's type is checked here; MyNode.Equals gets him as it is.
                    ret = ((MyNode)this).Equals(him);
                }
            }
            return ret;
        }
        #region // ---------------------- ChildList Operations  ------------------------
        /// <summary>
        /// Returns the live list, not a copy, so changes through it change this element's children.
        /// </summary>
        public MyLL_MyBase ChildList()
        {
            return MyChildList;
        }
        public MyBase ChildFirst()
        {
            if (MyChildList != null && MyChildList.Count > 0)
            {
                return MyChildList.First();
            }
            return null;
        }
        /// <summary>
        /// Only the upper bound is tested; an idx at or past Count gives null.
        /// </summary>
        public MyBase ChildAt(int idx)
        {
            if (MyChildList != null && MyChildList.Count > idx)
            {
                return MyChildList.AtIndex(idx);
            }
            return null;
        }
        /// <summary>
        /// Gives null rather than an empty array when there are no children. Callers in this file
        /// handle that with ?? or a null test.
        /// </summary>
        public MyBase[] ChildListToArray()
        {
            if (MyChildList != null && MyChildList.Count > 0)
            {
                return MyChildList.ToArray();
            }
            return null;
        }
        public bool Child_Contains(MyBase mb)
        {   //  could be foreach
            // Count is tested first, so MyChildList is touched only when there are children.
            return Count != 0 && MyChildList.Contains(mb);
        }
        /// <summary>
        /// Checks the direct children first, then searches each child's subtree depth-first, and
        /// stops at the first match.
        /// </summary>
        public bool Child_Contains_recur(MyBase mb)
        {   //  is foreach
            if (Child_Contains(mb))
            {
                return true;
            }
            else if (Count != 0)
            {
                // Walks a snapshot array, so the search is not affected by the live list changing.
                MyForEach<MyBase> myFor = new MyForEach<MyBase>(ChildListToArray());
                while (myFor != null && myFor.inRange)
                {
                    if (myFor.current.Child_Contains_recur(mb))
                    {
                        return true;
                    }
                    myFor.next();
                }
            }
            return false;
        }
        public MyBase ChildLast()
        {
            if (MyChildList != null && MyChildList.Count > 0)
            {
                return MyChildList.Last();
            }
            return null;
        }
        /// <summary>
        /// Returns whatever the list's Remove gives. When which is null or there are no children,
        /// nothing is removed and the result is 0.
        /// </summary>
        public int ChildRemove(MyBase which)
        {
            if (which != null && MyChildList != null && MyChildList.Count > 0)
            {
                MyDebug.DPrint_whereFrom($"{namedPtr} removed {which.namedPtr}");
                return MyChildList.Remove(which);
            }
            return 0;
        }
        /// <summary>
        /// An index at or past Count gives 0 and removes nothing.
        /// </summary>
        public int ChildRemove(int which)
        {
            if (MyChildList != null && MyChildList.Count > 0 && which < MyChildList.Count)
            {
                return ChildRemove(ChildAt(which));
            }
            return 0;
        }
        /// <summary>
        /// Takes every child off this element, as ChildClearAll does.
        /// </summary>
        public void ClearList(string indent, bool debug_this = false)
        {
            if (debug_this)
                MyDebug.DPrint($"{indent}{namedPtr} clear {Count} children");
            // ChildClearAll removes each child with RemoveMe before clearing the list.
            ChildClearAll(indent);
        }
        /// <summary>
        /// True when n has as many children and each child isEqualTo the one at the same place.
        /// </summary>
        public bool isEqualTo_recurse(string indent, MyBase n)
        {
            // Different child counts give false at once. Two childless elements give true through
            // the null test below.
            if (n == null || Count != n.Count)
                return false;
            MyBase[] lhs = ChildListToArray();
            MyBase[] rhs = n.ChildListToArray();
            if (lhs == null)
                return true;
            for (int i = 0; i < lhs.Length; i++)
            {
                // Each pair is compared with isEqualTo; this method does not descend further
                // itself.
                if (!lhs[i].isEqualTo(indent, rhs[i]))
                    return false;
            }
            return true;
        }
        /// <summary>
        /// The first element under mb, mb included, that shows the entity ent.
        /// </summary>
        public static MyBase Get_ChildWithEntity(MyBase mb, ML.EntityPair ent)
        {
            // A depth-first search in child order: mb itself is checked before its children, and
            // the first hit is returned.
            if (mb == null)
                return null;
            if (mb.isEntity(ent))
                return mb;
            MyBase[] kids = mb.ChildListToArray();
            if (kids != null)
            {
                foreach (MyBase kid in kids)
                {
                    MyBase found = Get_ChildWithEntity(kid, ent);
                    if (found != null)
                        return found;
                }
            }
            return null;
        }
        /// <summary>
        /// Removes every direct child that is a MyDrawnShape and keeps all other children;
        /// grandchildren are not searched.
        /// </summary>
        public void removeShapes(string indent)
        {
            MyBase[] list = ChildListToArray();
            if (APP.isValid(list))
            {
                int max = list.Length;
                // Walks the snapshot from the end, so items are removed from the back of the list
                // first.
                for (int ii = max - 1; ii >= 0; --ii)
                {
                    if (list[ii] as MyDrawnShape != null)
                    {
                        list[ii].RemoveMe(indent);
                    }
                }
            }
        }
        #endregion // ------------------------ ChildList Operations  ------------------------

        /// <summary>
        /// True when every node collected by getListOfNodes is an empty box, an empty space or a
        /// space. For example, nodes [empty box, space] give true and [empty box, x] give false. No
        /// nodes, or a failed collection, also give true.
        /// </summary>
        public bool isEmpty
        {
            get
            {
                MyLinkedList<MyNode> nodes = new MyLinkedList<MyNode>("");
                if (getListOfNodes("isEmpty: ", nodes, true))
                {
                    foreach (MyNode n in nodes)
                    {
                        if (n.isEmptyBox == false && n.isEmptySpace == false && n.isSpace == false)
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
        }
        /// <summary>
        /// True when every collected node isOne. For example, a fraction whose only nodes are the
        /// two ones of 1/1 gives true. No nodes, or a failed collection, also give true.
        /// </summary>
        public bool isAllOnes
        {
            get
            {
                MyLinkedList<MyNode> nodes = new MyLinkedList<MyNode>("");
                if (getListOfNodes("isAllOnes: ", nodes, true))
                {
                    foreach (MyNode n in nodes)
                    {
                        if (n.isOne("") == false)
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// The number of nodes getListOfNodes collects, or 0 when the collection fails.
        /// RemoveMe_LEB_Chk pairs it with isAllOnes to spot a bare 1/1.
        /// </summary>
        public int nodeCount
        {
            get
            {
                MyLinkedList<MyNode> nodes = new MyLinkedList<MyNode>("");
                if (getListOfNodes("isAllOnes: ", nodes, true))
                {
                    return nodes.Count;
                }
                return 0;
            }
        }
        #endregion // ---------- Query and Set ------------

        #region //  ----------------  Delete methods ------------------------
        //------------ make MB to delete and put parameter for bool deletes something

        public void ChildClearAll(string indent)
        {
            if (APP.isValid(MyChildList, 1))
            {
                // Each child is removed through RemoveMe first, so its parent link is cleared,
                // before the list itself is cleared.
                MyBase[] list = ChildListToArray();
                foreach (MyBase mb in list)
                {
                    mb.RemoveMe(indent);
                }
                MyChildList.Clear(indent);
            }
        }
        #endregion // ----------------     End of Delete methods     ------------------------
        #region //  ************** Remove / Empty stuff ********************
        #region //  ----------------  RemoceMe methods ------------------------
        /// <summary>
        /// Returns -1 when the element is on no list. Otherwise it returns the list's Remove
        /// result, which the construct-replacement code below uses as the index to insert
        /// replacements at. The parent link is cleared after removal.
        /// </summary>
        public int RemoveMe(string indent, bool debug_this = false)
        {
            int ret = -1;
            if (List_Im_On != null)
            {
                if (APP.Debug_Remove)
                {
                    MyDebug.DPrint_whereFrom($"{indent} {namedPtr}  <<<<<<<========== Remove ");
                }
                ret = List_Im_On.Remove(this);
                //---------------------- moved back for MyDebug readability
                set_myParent(indent, null);
                //---------------------- moved back for MyDebug readability

            }
            return ret;
        }
        /// <summary>
        /// Removes each child through RemoveMe_LEB_Chk on a snapshot, so this element may receive a
        /// placeholder (space, 1 or empty box) as it empties.
        /// </summary>
        public void ClearMe_LEB_Chk(string indent)
        {
            MyDebug.DPrint_whereFrom($"{getDumpItStr(indent)} ");
            //--------------------------------------------------------------

            MyForEach<MyBase> myFor = new MyForEach<MyBase>(ChildListToArray());
            while (myFor != null && myFor.inRange)
            {
                myFor.current.RemoveMe_LEB_Chk(indent);
                myFor.next();
            }
        }
        /// <summary>
        /// Tells whether removing one more item would leave parent with nothing to hold the cursor.
        /// A right cell counts as at its last item with 2 children, and any other parent with 1. A
        /// right cell with 1 child gives false, because the else branch belongs to the outer test.
        /// </summary>
        public static bool isLastItemOnStack(string indent, MyBase parent)
        {
            bool ret = false;
            if (parent != null)
            {
                if (parent is MyCell && (parent as MyCell).isRightCell)
                {
                    if (parent.Count == 2)
                    {
                        ret = true;
                        MyDebug.DPrint($"{indent}  Last item on {parent.namedPtr} which is a Right Cell:  ");
                    }
                }
                else if (parent.Count == 1)
                {
                    ret = true;
                    // Logs the child that is still there, since the item has not been removed yet
                    // when this runs.
                    MyDebug.DPrint($"{indent}  Last item on {parent.namedPtr} after removing {parent.ChildFirst().namedPtr}");
                }
            }
            return ret;
        }
        /// <summary>
        /// this could be dealing with just RemoveMe
        /// decent place for a debug breakpoing
        /// </summary>
        public int RemoveMe_LEB_Chk(string indent, bool forward = false, eCursorLoc orig_which = eCursorLoc.Left)
        {
            // For callers that do not need to know which placeholder, if any, was inserted.
            MyBase ignore;
            return RemoveMe_LEB_Chk(indent, out ignore, forward, orig_which);
        }
        /// <summary>
        /// Removes this element and keeps the tree editable. If an enclosing construct agrees to go
        /// as a whole, the construct is removed instead, or its replacement children are moved into
        /// its place. Otherwise the element is removed, and a space, "1" or empty box is inserted
        /// when the parent would be left empty. inserted returns that placeholder or the element
        /// the cursor moved to.
        /// </summary>
        public int RemoveMe_LEB_Chk(string indent, out MyBase inserted, bool forward = false, eCursorLoc orig_which = eCursorLoc.Left)
        {
            MyBase me = this;

            if (Debug_DupRow)
            {
                MyDebug.DPrint_whereFrom($"{me.getDumpItStr(indent)} ", MyDebug.kDeepStack);
            }

            inserted = null;
            // Only one of these flags is set, by the parent-empty loop below, and it decides which
            // placeholder CreateBlankForCursor builds.
            bool LeaveSpace = false;
            bool LeaveOne = false;
            bool LeaveBox = false;

            int ret = -1;
            // The parent must be a MyStack or null; any other parent type makes this cast throw.
            MyStack parent = (MyStack)me._myParent;
            // An element that is on no list or has no parent is left alone, and -1 is returned.
            if (me.List_Im_On != null && parent != null)
            {
                MySup mySup = null;        //  caller wants me to leave an empty box if they are empty
                MySub mySub = null;        //  caller wants me to leave an empty box if they are empty
                MySubSup mySubSup = null;  //  caller wants me to leave an empty box if they are empty
                MyFunction myFunc = null;
                MyMroot myRoot = null;    //  caller wants me to leave an empty box if they are empty
                MyTable myTable = null;    //  caller wants me to leave an empty box if they are empty

                MyUnder myUnder = null;    //  caller wants me to leave an empty box if they are empty
                MyOver myOver = null;    //  caller wants me to leave an empty box if they are empty
                MyUnderOver myUO = null;    //  caller wants me to leave an empty box if they are empty
                MyFrac myFrac = null;    //  delete the node of an empty fraction
                MyFrac myStk = null;    //  delete the node of an empty fraction


                // For each construct kind, finds the nearest enclosing element with that XML
                // element name, unless this element is itself of that kind. The superscript search
                // falls back from "msup" to "msup_nc".
                if (!(me is MySup))
                {
                    mySup = (MySup)Get_ParentWithElement(me, "msup");
                    if (mySup == null)
                    {
                        mySup = (MySup)Get_ParentWithElement(me, "msup_nc");
                    }
                }
                if (!(me is MySub))
                {
                    mySub = (MySub)Get_ParentWithElement(me, "msub");
                }
                if (!(me is MySubSup))
                {
                    mySubSup = (MySubSup)Get_ParentWithElement(me, "msubsup");
                }
                if (!(me is MyFunction))
                {
                    myFunc = (MyFunction)Get_ParentWithElement(me, "mfunc");
                }
                if (!(me is MyMroot))
                {
                    myRoot = (MyMroot)Get_ParentWithElement(me, "mroot");
                }
                if (!(me is MyTable))
                {
                    myTable = (MyTable)Get_ParentWithElement(me, "mtable");
                }
                if (!(me is MyUnder))
                {
                    myUnder = (MyUnder)Get_ParentWithElement(me, "munder");
                }
                if (!(me is MyOver))
                {
                    myOver = (MyOver)Get_ParentWithElement(me, "mover");
                }
                if (!(me is MyUnderOver))
                {
                    myUO = (MyUnderOver)Get_ParentWithElement(me, "munderover");
                }
                if (!(me is MyFrac))
                {
                    myFrac = (MyFrac)Get_ParentWithElement(me, "mfrac");
                }
                if (!(me is MyStacked))
                {
                    myStk = (MyStacked)Get_ParentWithElement(me, "mstacked");
                }



                // Superscript, subscript and fraction/stacked are checked first and in that order,
                // and the first whose checkDelete_WholeFunc says true decides the result. These
                // three can name a replacing element whose children take the construct's place.
                if (mySup != null)
                {
                    MyBase delete_mb = mySup;
                    MyBase replacing;
                    if (mySup.checkDelete_WholeFunc(indent, me, out replacing))
                    {
                        MyBase final_parent = delete_mb._myParent;
                        if (replacing != null)
                        {
                            MyBase cursor_stop_at = null;
                            // Example: the construct sat at index 3 and replacing has two
                            // children. They go in at 3 and 4, ret becomes 5, and the cursor sits
                            // to the right of the second.
                            int pos = delete_mb.RemoveMe(indent, false);
                            // A childless replacing gives an empty loop, so the construct is just
                            // removed and the active node is set to null.
                            foreach (MyBase replacing_mbs in replacing.ChildListToArray() ?? new MyBase[0])
                            {
                                // Each replacement is taken off replacing before it is added to
                                // the construct's former parent.
                                replacing_mbs.RemoveMe(indent, false);
                                final_parent.myAddChild(indent, replacing_mbs, true, pos++, false);
                                cursor_stop_at = replacing_mbs;   //### only the last one is held and set as the cursor
                                cursor_stop_at.WhichCursor = eCursorLoc.Right;
                            }
                            ret = pos;
                            APP.setNew_ActiveNode(indent, cursor_stop_at);
                        }
                        else
                        {
                            //### APP.setNew_ActiveNode(indent, xxx) won't work if xxx is recursively inside something we are deleting
                            ret = delete_mb.RemoveMe_LEB_Chk(indent, false);
                        }
                        return ret;
                    }
                }
                if (mySub != null)
                {
                    MyBase delete_mb = mySub;
                    MyBase replacing;
                    if (mySub.checkDelete_WholeFunc(indent, me, out replacing))
                    {
                        MyBase final_parent = delete_mb._myParent;
                        if (replacing != null)
                        {
                            MyBase cursor_stop_at = null;
                            int pos = delete_mb.RemoveMe(indent, false);
                            foreach (MyBase replacing_mbs in replacing.ChildListToArray() ?? new MyBase[0])
                            {
                                replacing_mbs.RemoveMe(indent, false);
                                final_parent.myAddChild(indent, replacing_mbs, true, pos++, false);
                                cursor_stop_at = replacing_mbs;   //### only the last one is held and set as the cursor
                                cursor_stop_at.WhichCursor = eCursorLoc.Right;
                            }
                            ret = pos;
                            APP.setNew_ActiveNode(indent, cursor_stop_at);
                        }
                        else
                        {
                            //### we want everything to zoom the cursor around if we get rid of one of these
                            ret = delete_mb.RemoveMe_LEB_Chk(indent, false);
                        }
                        return ret;
                    }
                }
                if (myFrac != null || myStk != null)
                {
                    MyBase delete_mb = myFrac;
                    if (delete_mb == null)
                    {
                        delete_mb = myStk;
                    }
                    MyBase replacing;
                    if ((delete_mb as MyFrac).checkDelete_WholeFunc(indent, me, out replacing))
                    {
                        MyBase final_parent = delete_mb._myParent;
                        if (replacing != null)
                        {
                            MyBase cursor_stop_at = null;
                            int pos = delete_mb.RemoveMe(indent, false);
                            foreach (MyBase replacing_mbs in replacing.ChildListToArray() ?? new MyBase[0])
                            {
                                replacing_mbs.RemoveMe(indent, false);
                                final_parent.myAddChild(indent, replacing_mbs, true, pos++, false);
                                cursor_stop_at = replacing_mbs;
                                cursor_stop_at.WhichCursor = eCursorLoc.Right;
                            }
                            ret = pos;
                            APP.setNew_ActiveNode(indent, cursor_stop_at);
                        }
                        else
                        {
                            //### APP.setNew_ActiveNode(indent, xxx) won't work if xxx is recursively inside something we are deleting
                            ret = delete_mb.RemoveMe_LEB_Chk(indent, false);
                        }
                        return ret;
                    }
                }
                    // These construct kinds report through isDeleted after checkDelete_WholeFunc,
                    // with no replacement. When one is marked deleted, it is removed through
                    // RemoveMe_LEB_Chk in place of this element and nothing more is done here.
                    if (mySubSup != null)
                    {
                        mySubSup.checkDelete_WholeFunc(indent);
                        if (mySubSup.isDeleted)
                        {
                            ret = mySubSup.RemoveMe_LEB_Chk(indent, false);
                            return ret;
                        }
                    }
                    if (myFunc != null)
                    {
                        myFunc.checkDelete_WholeFunc(indent);
                        if (myFunc.isDeleted)
                        {
                            ret = myFunc.RemoveMe_LEB_Chk(indent, false);
                            return ret;
                        }
                    }
                    if (myRoot != null)
                    {
                        myRoot.checkDelete_WholeFunc(indent);
                        if (myRoot.isDeleted)
                        {
                            ret = myRoot.RemoveMe_LEB_Chk(indent, false);
                            return ret;
                        }
                    }
                    if (myTable != null)
                    {
                        myTable.checkDelete_WholeFunc(indent);
                        if (myTable.isDeleted)
                        {
                            ret = myTable.RemoveMe_LEB_Chk(indent, false);
                            return ret;
                        }
                    }
                    if (myUnder != null)
                    {
                        myUnder.checkDelete_WholeFunc(indent);
                        if (myUnder.isDeleted)
                        {
                            ret = myUnder.RemoveMe_LEB_Chk(indent, false);
                            return ret;
                        }
                    }
                    if (myOver != null)
                    {
                        myOver.checkDelete_WholeFunc(indent);
                        if (myOver.isDeleted)
                        {
                            ret = myOver.RemoveMe_LEB_Chk(indent, false);
                            return ret;
                        }
                    }
                    if (myUO != null)
                    {
                        myUO.checkDelete_WholeFunc(indent);
                        if (myUO.isDeleted)
                        {
                            ret = myUO.RemoveMe_LEB_Chk(indent, false);
                            return ret;
                        }
                    }
                    if (parent != null)
                    {
                        // A parent that keeps other items gets a plain removal with no
                        // placeholder.
                        if (!isLastItemOnStack(indent, _myParent))
                        {
                            if (Debug_DupRow)
                            {
                                MyDebug.DPrint($"{indent}{me.namedPtr}  Here -A:    parent: {parent?.namedPtr}    Simple remove single MB");
                            }
                            ret = RemoveMe(indent);
                        }
                        else
                        {
                            if (Debug_DupRow)
                            {
                                parent.DumpAll(indent + "Check if Empty:");
                            }
                            // When the parent is one row of a multi-line stack that has other
                            // rows, the whole row is detached and 0 is returned. This element
                            // stays inside the detached row.
                            if (parent is MyMultiLineTF && (parent as MyMultiLineTF)._myParent.Count > 1)
                            {
                                //  there are more than one line, we don't have to leave empty boxes
                                //  that are adjacent to environments like munder, msup, etc
                                //  and we can remove them because there are other lines in stack
                                //  we can remove whole MyMultiLineTF
                                if (Debug_DupRow)
                                {
                                    MyDebug.DPrint($"{indent}{parent.namedPtr}  last char on one line of a multi-line stack, we can remove the TF");
                                }
                                (parent as MyMultiLineTF).RemoveMe(indent, false);
                                return 0;
                            }
                            // This element is removed inside the loop. A parent marked to keep a
                            // 1, an editable space or an empty box, or a multi-line stack or row,
                            // sets the matching flag and ends the loop.
                            while (isLastItemOnStack(indent, parent))
                            {
                                if (Debug_DupRow)
                                {
                                    MyDebug.DPrint($"{indent}{me.namedPtr}  Here A:    parent: {parent.namedPtr}");
                                }
                                ret = RemoveMe(indent);
                                if (Debug_DupRow)
                                {
                                    MyDebug.DPrint($"{indent}{me.namedPtr}    parent: {parent.namedPtr}    Count: {parent.Count}");
                                }
                                // Priority when several marks are set: isLeave_1, then
                                // isLeaveEditableSpace, then isLeaveEmptyBox. Multi-line stacks
                                // and rows without a mark get a space.
                                if (parent.isLeaveEmptyBox || parent.isLeave_1 || parent.isLeaveEditableSpace || parent is MyMultiLineStk || parent is MyMultiLineTF)
                                {
                                    if (parent.isLeave_1)
                                    {
                                        LeaveOne = true;
                                        MyDebug.DPrint($"{indent}Leave 1: {parent.getDumpItStr("")} ");
                                    }
                                    else if (parent.isLeaveEditableSpace)
                                    {
                                        LeaveSpace = true;
                                        MyDebug.DPrint($"{indent}space: {parent.getDumpItStr("")} ");
                                    }
                                    else if (parent.isLeaveEmptyBox)
                                    {
                                        LeaveBox = true;
                                        MyDebug.DPrint($"{indent}Leave box: {parent.getDumpItStr("")} ");
                                    }
                                    else
                                    {
                                        LeaveSpace = true;
                                        MyDebug.DPrint($"{indent}space: {parent.getDumpItStr("")} ");
                                    }
                                    break;
                                }
                            }
                        }
                    }

                if (me != null)
                {
                    // The placeholder goes into parent with this element passed as the one being
                    // replaced, so its scale can be copied from it.
                    if (LeaveSpace)
                    {
                        if (Debug_DupRow)
                        {
                            MyDebug.DPrint($"{indent}{me.namedPtr} <<<<<<<========== Remove and Add editable ' ' node to avoid empty");
                        }
                        inserted = parent.CreateBlankForCursor(indent, Entity.Space, me);
                    }
                    else if (LeaveOne)
                    {
                        if (Debug_DupRow)
                        {
                            MyDebug.DPrint($"{indent}{me.namedPtr} <<<<<<<========== Remove and Add '1' node to avoid empty");
                        }
                        inserted = parent.CreateBlankForCursor(indent, Entity._1, me);
                    }
                    else if (LeaveBox)
                    {
                        if (Debug_DupRow)
                        {
                            MyDebug.DPrint($"{indent}{me.namedPtr} <<<<<<<========== Remove and Add blank node to avoid empty");
                        }
                        inserted = parent.CreateBlankForCursor(indent, Entity.EmptyBox, me);
                    }
                    else
                    {
                        if (Debug_DupRow)
                        {
                            MyDebug.DPrint($"{indent}{me.namedPtr} <<<<<<<========== Remove ");
                        }
                    }
                    // When the removed element was itself a blank, each enclosing construct is
                    // tested for emptiness. A later test overrides an earlier one, so the order
                    // sup, sub, subsup, function, root, table, under, over, underover, then
                    // fraction decides, and the fraction wins over all.
                    if (me.isEmptyBox || me.isEmptySpace || me.isSpace)
                    {
                        //------------------- we should only delete an entire function if we are at the point after deleting this mb
                        //------------------- where the function is left with behind with only empty boxes
                        //-------------------  e: = b/c

                        MyBase delete_mb = null;

                        if (mySup != null)
                        {
                            if (mySup.isEmpty)
                            {
                                delete_mb = mySup;
                            }
                        }
                        if (mySub != null)
                        {
                            if (mySub.isEmpty)
                            {
                                delete_mb = mySub;
                            }
                        }
                        if (mySubSup != null)
                        {
                            if (mySubSup.isEmpty)
                            {
                                delete_mb = mySubSup;
                            }
                        }
                        if (myFunc != null)
                        {
                            if (myFunc.isEmpty)
                            {
                                delete_mb = myFunc;
                            }
                        }
                        if (myRoot != null)
                        {
                            if (myRoot.isEmpty)
                            {
                                delete_mb = myRoot;
                            }
                        }
                        if (myTable != null)
                        {
                            if (myTable.isEmpty)
                            {
                                delete_mb = myTable;
                            }
                        }
                        if (myUnder != null)
                        {
                            if (myUnder.isEmpty)
                            {
                                delete_mb = myUnder;
                            }
                        }
                        if (myOver != null)
                        {
                            if (myOver.isEmpty)
                            {
                                delete_mb = myOver;
                            }
                        }
                        if (myUO != null)
                        {
                            if (myUO.isEmpty)
                            {
                                delete_mb = myUO;
                            }
                        }
                        // Example: in (1/1)(a), removing a leaves a fraction whose nodes are just
                        // two ones, so nodeCount is 2 and isAllOnes holds, and the fraction goes
                        // too.
                        if (myFrac != null && myFrac.isAllOnes && myFrac.nodeCount == 2)
                        {
                            //  e: (1/1)(a).b   then remove (a)  would become e: b - so we delete frac and replace with a
                            delete_mb = myFrac;
                        }
                        if (myFrac != null && myFrac.isEmpty)
                        {
                            delete_mb = myFrac;
                        }
                        if (delete_mb != null)
                        {
                            // With the cursor at the construct's left, NextCursor_backSpace finds
                            // where the cursor lands once the construct is gone.
                            delete_mb.WhichCursor = eCursorLoc.Left;
                            inserted = delete_mb.NextCursor_backSpace(indent);
                            if (inserted != null)
                            {
                                if (Debug_DupRow)
                                {
                                    MyDebug.DPrint($"{indent}  delete_mb: {delete_mb.namedPtr}     inserted: {inserted.namedPtr}");
                                }
                                if (inserted.isEmptyBox && inserted.isEmptySpace)
                                {
                                    // The cursor side depends on the direction: Left for a forward
                                    // delete, Right for a backspace, and Box only when the landing
                                    // element is both an empty box and an empty space.
                                    inserted.WhichCursor = eCursorLoc.Box;
                                }
                                else if (forward)
                                {
                                    inserted.WhichCursor = eCursorLoc.Left;
                                }
                                else
                                {
                                    inserted.WhichCursor = eCursorLoc.Right;
                                }
                            }
                            // The construct's cursor mark is cleared before it is removed
                            // recursively. The extra indent marks that nested call in the debug
                            // output.
                            delete_mb.WhichCursor = eCursorLoc.none;
                            delete_mb.RemoveMe_LEB_Chk(indent + " ++++ ", false);
                        }
                    }
                }
            }
            // -1 when nothing was removed, otherwise the result of the last RemoveMe in the
            // parent-empty path. A construct removed in the blank branch does not change ret.
            return ret;
        }

        #endregion // ---------------------- RemoveMe methods  ------------------------
        #endregion //  ************** Remove / Empty stuff ********************

        /// <summary>
        /// The position in the list the element is on. An element on no list also gives 0, the same
        /// as the first position.
        /// </summary>
        public int myIndex
        {
            get
            {
                if (List_Im_On == null)
                {
                    return 0;
                }
                int ret = List_Im_On.IndexOf(this);
                return ret;
            }
        }
        #region //   ----------------   needed for compare ---------
        /// <summary>
        /// Row notes and note fields are the same test, an XML element name of "my_row_note".
        /// </summary>
        public bool isRowNote
        {
            get
            {
                return isNoteField;
            }
        }
        public bool isNoteField
        {
            get
            {
                return _myXmlElement == "my_row_note";
            }
        }
        #endregion // ----------------    needed for compare     ------------------------

        /*  makes a new MyBase of the same class type as class's first parameter (if there is one)
         */
        public MyBase CloneMe(string indent, bool debug_this = true)
        {
            // The copy is made by writing this element to XML and parsing it back, so it holds
            // only what the XML writer records.
            string TMAEditor = ML.getXml(indent, this, true, false, false, false);
            bool has_error = false;
            MyBase ret = ML.MakeFromXml(indent, TMAEditor, false, null, ref has_error);
            // The math type and operator are copied across by hand and marked as already set.
            ret.myMathType = myMathType;
            ret.myOperator = myOperator;
            ret.alreadySetMathType = true;
            return ret;
        }


        /// <summary>
        /// Builds a placeholder for the given entity, such as a space, a 1 or an empty box, and
        /// adds it to this element when it is a stack. A multi-line stack gets a new row holding an
        /// empty box instead. The layout above is then recalculated, and the new element is
        /// returned.
        /// </summary>
        public MyBase CreateBlankForCursor(string indent, ML.EntityPair entity, MyBase replacingMB)
        {
            MyBase ret = null;
            MyDebug.DPrint_whereFrom($"{indent}{Dynamics.NamedPtr(this)} field is empty, insert a ' ' to have a cursor " +
                $"replacingMB: {replacingMB?.namedPtr}");
            // The element's XML is the ML.mo markup for the entity.
            string elementName = ML.mo(entity);
            ret = GetBlankForFunction(indent, replacingMB, elementName);
            //***    don't forget to update DumpItSingleLine for new element types
            bool has_error = false;
            if (ret == null)
            {
                // The scale of the element being replaced is copied onto the new one, so the
                // placeholder matches the size of its neighbors.
                ret = ML.MakeFromXml(indent, elementName, false, null, ref has_error);
                copyScaler(indent, ret, replacingMB);
            }
            // For a multi-line stack, a new stretched row is added. ret is then replaced by a
            // fresh mrow holding an empty box inside that row, so the entity element built above
            // is not added and is not returned.
            if (this is MyMultiLineStk)
            {
                //---------------- replacing me with a new row
                MyMultiLineTF mlineTF = ((MyMultiLineStk)this).getNewRowTF(indent);
                ((MyMultiLineTF)mlineTF).setIsStretched_h();
                this.myAddChild(indent, mlineTF);
                MyDebug.DPrint($"{indent} element: {elementName}     {Dynamics.NamedPtr(ret)}");


                string mrow_ = ML.mrow(ML.mo(Entity.EmptyBox));
                ret = ML.MakeFromXml(indent, mrow_, false, null, ref has_error);
                mlineTF.myAddChild(indent, ret);
            }
            else if (this is MyStack)
            {
                MyDebug.DPrint($"{indent} element: {elementName}     {Dynamics.NamedPtr(ret)}");
                // Any other stack gets the placeholder at index 0; elements that are not stacks
                // get nothing added and just return it.
                this.myAddChild(indent, ret, true, 0);
            }
            // this is because we recalc size and layout above us
            if (Get_myView_Stk() != null)
            {
                // The layout is redone from the enclosing equation row or comment row when there
                // is one, otherwise from the whole view stack. The last argument differs between
                // the two calls: true for the row, false for the view stack.
                MyEqRow eqrow = Get_myEqRow();
                MyEqRowCmt cmt = Get_myEqRowCmt();
                MyBase target = getNonNull(eqrow, cmt);
                if (target != null)
                {
                    target.CalcSizeLayout(indent, eDebug.Turn_Off, false, false, true);
                }
                else
                {
                    Get_myView_Stk().CalcSizeLayout(indent, eDebug.Turn_Off, false, false, false);
                }
            }
            return ret;
        }
    }
}
