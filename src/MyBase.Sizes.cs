/*
 * Manages the size, position, margins and related state of layout elements that are linked upward
 * through _myParent. Width and height setters apply up to three optional constraints: a fixed size
 * from getfixed_Size, a fixed minimum and a fixed maximum. A fixed-size dimension of 1 or less
 * counts as unset. Set_Width and Set_Height clamp the request and then call Set_mySize, which
 * applies any fixed size again and writes into the rectangle held in ___myRect. The
 * aspect-checking setters keep icon and font entities in proportion to their recorded original
 * size, while other members climb the parent chain to find ancestors by type or recurse through
 * children to push colors or clear percentage widths.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

using DebugStuff;

namespace FenvaTra
{
    public abstract partial class MyBase : MyUniveralBase
    {
        /// <summary>
        /// Returns the larger of the fixed minimum height and the fixed size height, where an
        /// invalid or zero entry counts as 0; e.g. minimum 40 and fixed 25 give 40, and with
        /// neither set the result is 0.
        /// </summary>
        public int fixedMin_H()
        {
            int min_h = 0;
            int size_h = 0;
            if (APP.isValid(_fixed_MinSize))
            {
                if (_fixed_MinSize.Height != 0)
                    min_h = _fixed_MinSize.Height;
            }
            if (APP.isValid(_fixed_Size))
            {
                if (_fixed_Size.Height != 0)
                    size_h = _fixed_Size.Height;
            }
            return Math.Max(min_h, size_h);
        }
        /// <summary>
        /// Returns the larger of the fixed maximum width and the fixed size width, each counting as
        /// 0 when APP.isValid rejects it; e.g. maximum 80 and fixed 120 give 120.
        /// </summary>
        public int fixedMax_W()
        {
            int max_w = 0;
            int size_w = 0;
            if (APP.isValid(_fixed_MaxSize))
            {
                max_w = _fixed_MaxSize.Width;
            }
            if (APP.isValid(_fixed_Size))
            {
                size_w = _fixed_Size.Width;
            }
            return Math.Max(max_w, size_w);
        }
        /// <summary>
        /// Height counterpart of fixedMax_W: the larger of the fixed maximum height and the fixed
        /// size height, with invalid entries counting as 0.
        /// </summary>
        public int fixedMax_H()
        {
            int max_h = 0;
            int size_h = 0;
            if (APP.isValid(_fixed_MaxSize))
            {
                max_h = _fixed_MaxSize.Height;
            }
            if (APP.isValid(_fixed_Size))
            {
                size_h = _fixed_Size.Height;
            }
            return Math.Max(max_h, size_h);
        }
        /// <summary>
        /// Returns the larger of the fixed minimum width and the fixed size width; unlike
        /// fixedMin_H, a stored zero is not skipped, but it cannot win over the 0 it would
        /// otherwise default to.
        /// </summary>
        public int fixedMin_W()
        {
            int min_w = 0;
            int size_w = 0;
            if (APP.isValid(_fixed_MinSize))
            {
                min_w = _fixed_MinSize.Width;
            }
            if (APP.isValid(_fixed_Size))
            {
                size_w = _fixed_Size.Width;
            }
            return Math.Max(min_w, size_w);
        }

        /// <summary>
        /// Stores the ceiling that Set_Width, Set_Height and setMySize_MinChk clamp against. With
        /// sz omitted, the current size from mySize_RO becomes the maximum, which freezes the
        /// element's present size as its upper bound. The caller attributes are filled in by the
        /// compiler so the debug trace can name the calling member.
        /// </summary>
        public void Set_fixed_MaxSize(string indent, MySize sz = null,
                                      [System.Runtime.CompilerServices.CallerMemberName] string memberName = "",
                                      [System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath = "",
                                      [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0)
        {
            if (sz == null)
                sz = mySize_RO;

            // MySize is a reference type here, so the object passed in is the one held; later
            // changes to it by the caller also change the maximum.
            _fixed_MaxSize = sz;
            if (APP.Debug_FixedSizes)
                MyDebug.DPrint_whereFrom(Global.sprintf("{0}{1}   set _fixed_MaxSize:  {2}      from: {3}",
                                                        indent, Dynamics.NamedPtr_rect(this), sz.ToString(),
                                                        memberName));
        }

        /// <summary>
        /// After this, width and height setters have no ceiling; the fixed size and fixed minimum
        /// still apply.
        /// </summary>
        public void ClearFixedMaxSize(string indent)
        {
            if (APP.Debug_FixedSizes)
                MyDebug.DPrint_whereFrom(Global.sprintf("{0}{1}  ClearFixedSize", indent, Dynamics.NamedPtr_rect(this)));
            _fixed_MaxSize = null;
        }


        /// <summary>
        /// True only for these three element names, compared by exact, case-sensitive string
        /// equality on _myXmlElement.
        /// </summary>
        public bool isMultiLineStk
        {
            get
            {
                return (_myXmlElement == "my_wordwrap"
                || _myXmlElement == "my_flt_cmt"
                || _myXmlElement == "my_eq_cmt");
            }
        }

        /// <summary>
        /// When no inner margins have been set, this falls back to myMargins, which includes
        /// scaling and ExtraMargin_X. Assigning null restores that fallback.
        /// </summary>
        public MySize myInnerMargins
        {
            get
            {
                if (____myInnerMargins == null)
                    return myMargins;
                // The SkipDrawLines override is only reached when an explicit value exists;
                // without one, the fallback above wins even when lines are skipped.
                if (APP.SkipDrawLines)
                {
                    // For sections, pages and the three equation-row kinds, a new default MySize
                    // is returned in place of the stored margins while lines are skipped.
                    if (this is MySection || this is MyEqRow || this is MyEqRowCmt || this is MyEqRowDrw || this is MyPage)
                    {
                        return new MySize();
                    }
                }
                return ____myInnerMargins;
            }
            set
            {
                ____myInnerMargins = value;
            }
        }

        public int ExtraMargin_X { get { return ___ExtraMargin_X; } set { ___ExtraMargin_X = value; } }
        /// <summary>
        /// Each read builds a new MySize: the stored margins are multiplied by scaledBy when this
        /// is a MyStack (1.0 otherwise), and ExtraMargin_X is added to the width only. E.g. margins
        /// 4 by 2, scale 1.5 and extra 3 give width 9 and height 3. The setter stores the raw
        /// value, so a read after a write differs whenever scaling or extra margin applies.
        /// </summary>
        public MySize myMargins    //inner
        {
            get
            {
                float scaled_by = 1.0f;
                if (this is MyStack)
                {
                    MyStack stk = this as MyStack;
                    scaled_by = stk.scaledBy;
                }
                return new MySize(_myMargins.W * scaled_by + ExtraMargin_X, _myMargins.H * scaled_by);
            }
            set
            {
                _myMargins = value;
            }
        }


        /// <summary>
        /// Keeps the current height and sets the width, returning whether Set_mySize changed the
        /// rectangle. Without a fixed width above 1, the request is raised to the fixed minimum and
        /// then lowered to the fixed maximum, each only when its width is above 1.
        /// </summary>
        public bool Set_Width(string indent, int width)
        {
            int tmp_thisHt = mySize_RO.Height;
            MySize fixedSz = getfixed_Size();
            if (APP.Debug_Allow_DebugCalcs_Override)
                MyDebug.DPrint(Global.sprintf("{0}{1,-40}  here A.44  fixedSz: {2}", indent, Dynamics.NamedPtr(this), fixedSz?.ToString()));
            // A fixed width of 0 or 1 counts as unset, so only the min/max path applies.
            if (fixedSz == null || fixedSz.Width <= 1)
            {
                int final_width = width;
                if (_fixed_MinSize != null && _fixed_MinSize.Width > 1)
                    final_width = Math.Max(_fixed_MinSize.Width, width);
                // The maximum applies to the result of the minimum check, e.g. min 50, max 80,
                // request 30 gives 50.
                if (_fixed_MaxSize != null && _fixed_MaxSize.Width > 1)
                    final_width = Math.Min(_fixed_MaxSize.Width, final_width);
                return Set_mySize(indent, new MySize(final_width, tmp_thisHt));
            }
            else
            {
                if (APP.Debug_Allow_DebugCalcs_Override)
                    MyDebug.DPrint(Global.sprintf("{0}{1,-40}  here A.55  fixedSz: {2}", indent, Dynamics.NamedPtr(this), fixedSz?.ToString()));
                // With a fixed width the requested width is ignored. The && short-circuits, so
                // when the current width already equals the fixed width, Set_mySize is not called
                // and the result is false.
                return ((fixedSz.Width != myW) && Set_mySize(indent, new MySize(fixedSz.Width, tmp_thisHt)));
            }

        }

        /// <summary>
        /// Returns false at once when the height is unchanged. For MyNode icon or font entities
        /// with a valid original size, the width follows the height by the original width/height
        /// ratio and skips the min/max checks; e.g. original 40x20 and height 30 give width 60, and
        /// original 10x40 and height 8 give 2, raised to 3. All other elements go through
        /// Set_Height after the fixed minimum height is applied.
        /// </summary>
        public bool Set_Height_aspectChk(string indent, int height)
        {
            bool ret;
            int final_height = height;

            if (myH == height)
                return false;

            if (this is MyNode)
            {
                if ((this as MyNode).isEntityIcon() || (this as MyNode).isEntityFont())
                {   // These entities will maintain their aspect ratio
                    if (APP.isValid((this as MyNode).myOriginalSize))
                    {
                        MyNode n = this as MyNode;
                        float original_aspect_ratio = (float)n.myOriginalSize.Width / (float)n.myOriginalSize.Height;
                        // The int cast truncates toward zero before the floor of 3 is applied.
                        int final_width = (int)(height * original_aspect_ratio);
                        final_width = Math.Max(final_width, 3);
                        return Set_mySize(indent, new MySize(final_width, height));
                    }
                }
            }
            if (_fixed_MinSize != null && _fixed_MinSize.Height > 1)
                final_height = Math.Max(_fixed_MinSize.Height, height);
            ret = Set_Height(indent, final_height);
            return ret;

        }

        /// <summary>
        /// Keeps x out of the parent's left margin: with a parent, x is raised to the parent's
        /// scaled margin width (margin 6 and x 2 give 6). Without a parent, x is stored as given.
        /// </summary>
        public void Set_X_MinChk(string indent, int x)
        {
            if (hasParent)
            {
                int min_x = _myParent.myMargins.Width;
                x = Math.Max(x, min_x);
            }
            myLoc_X = x;

        }
        /// <summary>
        /// Same rule as Set_X_MinChk, for y against the parent's scaled margin height.
        /// </summary>
        public void Set_Y_MinChk(string indent, int y)
        {
            if (hasParent)
            {
                int min_y = _myParent.myMargins.Height;
                y = Math.Max(y, min_y);
            }
            myLoc_Y = y;

        }

        /// <summary>
        /// Width counterpart of Set_Height_aspectChk: for icon and font entities the height follows
        /// the width by the original height/width ratio, truncated with no floor. E.g. original
        /// 40x20 and width 30 give height 15, and a small enough width gives height 0, which is
        /// traced together with Entity._1.
        /// </summary>
        public bool Set_Width_aspectChk(string indent, int width)
        {
            bool ret;
            int final_width = width;
            if (myW == width)
                return false;
            if (APP.Debug_Allow_DebugCalcs_Override)
                MyDebug.DPrint(Global.sprintf("{0}{1,-40}  here A.22  this.myW: {2}", indent, Dynamics.NamedPtr(this), myW.ToString()));
            if (this is MyNode)
            {
                if ((this as MyNode).isEntityIcon() || (this as MyNode).isEntityFont())
                {   // These entities will maintain their aspect ratio
                    if (APP.isValid((this as MyNode).myOriginalSize))
                    {
                        MyNode n = this as MyNode;
                        float original_aspect_ratio = (float)n.myOriginalSize.Height / (float)n.myOriginalSize.Width;
                        int final_height = (int)(width * original_aspect_ratio);

                        if (n.myEntity == Entity._1 || final_height == 0)
                            MyDebug.DPrint_whereFrom(Global.sprintf("{0}{1}  original: {2}    width: {3} ",
                                                                    indent, Dynamics.NamedPtr(this), n.myOriginalSize.ToString(), width));
                        if (APP.Debug_ShowSetSize_h(this))
                            MyDebug.DPrint_whereFrom(Global.sprintf("{0}set to:  {1}    w:h {2}:{3}",
                                                                    indent, Dynamics.NamedPtr(this), width, final_height));
                        // The min/max checks are skipped here, but Set_mySize still replaces
                        // either dimension with a fixed size above 1.
                        return Set_mySize(indent, new MySize(width, final_height));
                    }
                }
            }
            // Only the minimum is applied here; Set_Width then applies the maximum and any fixed
            // width.
            if (_fixed_MinSize != null && _fixed_MinSize.Width > 1)
            {
                if (APP.Debug_ShowSetSize_w(this))
                    MyDebug.DPrint(Global.sprintf("{0}using this._fixed_MinSize:  {1}", indent, Dynamics.NamedPtr(this), _fixed_MinSize.ToString()));
                final_width = Math.Max(_fixed_MinSize.Width, width);
            }
            ret = Set_Width(indent, final_width);
            return ret;

        }


        /// <summary>
        /// Counterpart of Set_Width for height that keeps the current width. E.g. minimum 20,
        /// maximum 50 and a request of 70 give 50. mypattern_override only records that a bound
        /// exists, so the trace can print both bounds.
        /// </summary>
        public bool Set_Height(string indent, int height)
        {
            int tmp_thisW = mySize_RO.Width;
            MySize fixedSz = getfixed_Size();
            if (fixedSz == null || fixedSz.Height <= 1)
            {
                bool mypattern_override = false;
                int final_height = height;
                if (APP.Debug_ShowSetSize_h(this))
                {
                    indent.Contains(">>>>>:");
                    MyDebug.DPrint_whereFrom(Global.sprintf("{0}{1} height:  {2}",
                                                            indent, Dynamics.NamedPtr(this), final_height),
                                                            MyDebug.kDeepStack);
                }
                if (_fixed_MinSize != null && _fixed_MinSize.Height > 1)
                {
                    final_height = Math.Max(_fixed_MinSize.Height, height);
                    mypattern_override = true;
                }
                if (_fixed_MaxSize != null && _fixed_MaxSize.Height > 1)
                {
                    // As in Set_Width, the maximum applies to the result of the minimum check.
                    final_height = Math.Min(_fixed_MaxSize.Height, final_height);
                    mypattern_override = true;
                }
                if (APP.Debug_ShowSetSize_h(this) && mypattern_override)
                {
                    MyDebug.DPrint_whereFrom(Global.sprintf("{0}set to fixed height:  {1}    w: {2}:{3}",
                                                            indent, Dynamics.NamedPtr(this), tmp_thisW, final_height));
                    MyDebug.DPrint(Global.sprintf("{0}_fixed_MinSize:  {1}  ", indent, _fixed_MinSize?.ToString()));
                    MyDebug.DPrint(Global.sprintf("{0}_fixed_MaxSize:  {1}  ", indent, _fixed_MaxSize?.ToString()));
                }
                return Set_mySize(indent, new MySize(tmp_thisW, final_height));
            }
            else
            {
                // With a fixed height the request is ignored, and when the height already matches,
                // the result is false without calling Set_mySize.
                if (fixedSz.Height != myH)
                {
                    if (APP.Debug_ShowSetSize_h(this))
                        MyDebug.DPrint_whereFrom(Global.sprintf("{0}set to fixed height:  {1}    w: {2}    fixed: {3}",
                                                                indent, Dynamics.NamedPtr(this), tmp_thisW, fixedSz.ToString()));
                    return Set_mySize(indent, new MySize(tmp_thisW, fixedSz.Height));
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// Without a parent this returns a new default relative size; otherwise this rectangle's
        /// size is expressed relative to the parent's rectangle through ToRelative.
        /// </summary>
        public MySize_Relative mySize_Relative
        {
            get
            {
                if (_myParent == null)
                    return new MySize_Relative();
                else
                    return myRect.ToSize().ToRelative(_myParent.myRect);
            }
        }

        /// <summary>
        /// These accessors all read the same rectangle: myHeight and myH are identical, as are
        /// myWidth and myW.
        /// </summary>
        public int myHeight { get { return myRect.Height; } }
        public int myWidth { get { return myRect.Width; } }

        public int myX { get { return myRect.X; } }
        public int myY { get { return myRect.Y; } }

        public int myH { get { return myRect.Height; } }
        public int myW { get { return myRect.Width; } }

        public int myTop { get { return myRect.Top; } }
        public int myLeft { get { return myRect.Left; } }
        public int myRight { get { return myRect.Right; } }
        public int myBottom { get { return myRect.Bottom; } }

        public MyPoint myTopLeft { get { return myRect.TopLeft; } }
        public MyPoint myTopRight { get { return myRect.TopRight; } }
        public MyPoint myBottomLeft { get { return myRect.BottomLeft; } }
        public MyPoint myBottomRight { get { return myRect.BottomRight; } }

        /// <summary>
        /// A new MySize is built on each read; the setters use it as a snapshot of the size before
        /// they change anything.
        /// </summary>
        public MySize mySize_RO { get { return new MySize(myRect.ToSize()); } }

        /// <summary>
        /// Records the size and font size only while no valid original size exists, so later calls
        /// are ignored. The aspect ratio used by the aspect-checking setters therefore stays tied
        /// to the first size recorded.
        /// </summary>
        public void setOriginalSize(string indent, MySize sz, int forFontSize)
        {
            if (!APP.isValid(___myOriginalSize))
            {
                ___myOriginalSize = new MySize(sz);
                ___myFontSize = forFontSize;
                if (APP.Debug_ShowFontSize)
                    MyDebug.DPrint_whereFrom(Global.sprintf("{0}{1} setting: {2}  forFontSize: {3}",
                                                            indent, Dynamics.NamedPtr_rect(this), sz.ToString(), forFontSize));
            }
        }

        /// <summary>
        /// The get_set wrapper is created on first access, so myOriginalLoc can be read before
        /// anything has been set.
        /// </summary>
        private get_set<MyPoint> ___myOriginalLoc { get { if (this___myOriginalLoc == null) this___myOriginalLoc = new get_set<MyPoint>(); return this___myOriginalLoc; } }
        public MyPoint myOriginalLoc { get { return ___myOriginalLoc.get; } }
        public MyPoint setmyOriginalLoc(string indent, MyPoint t = null) { return ___myOriginalLoc.set_w_this(indent, t, this); }
        public MySize myOriginalSize { get { return ___myOriginalSize; } }

        /// <summary>
        /// Width and height are clamped separately: each is raised to the fixed minimum whenever a
        /// minimum object exists, even at 0, and lowered to the maximum only when that is above 0.
        /// The setter is called only when the value differs from the snapshot ls. E.g. minimum
        /// 10x10, maximum 100x0 and a request of 150x5 set width 100 and height 10. Set_Width and
        /// Set_Height then apply any fixed size.
        /// </summary>
        public void setMySize_MinChk(string indent, MySize size)
        {
            // Use the size passed in, subject to min size constraint.
            // Note we are not checking this.fixedSize
            bool dbg = false;
            dbg = APP.Debug_FixedSizes;
            MySize ls = mySize_RO;
            int tmp_w = size.Width;
            int tmp_h = size.Height;
            bool orig = false;
            bool orig_0 = false;
            if (getfixed_Size() != null)
            {
                size = new MySize(tmp_w, tmp_h);
            }

            if (!orig)
            {
                int tmp = size.Width;
                if (_fixed_MinSize != null)
                {
                    tmp = Math.Max(_fixed_MinSize.Width, tmp);  // use minimum of that size
                }
                if (_fixed_MaxSize != null)
                {
                    if (_fixed_MaxSize.Width > 0)
                        tmp = Math.Min(_fixed_MaxSize.Width, tmp);  // use min max of that size
                }
                // ls is the snapshot taken before either change, not the rectangle's current size.
                if (ls.Width != tmp)
                {
                    Set_Width(indent, tmp);
                }
            }
            if (!orig_0)
            {
                int tmp = size.Height;
                if (_fixed_MinSize != null)
                    tmp = Math.Max(_fixed_MinSize.Height, tmp);  // use minimum of that size
                if (APP.Debug_FixedSizes && _fixed_MaxSize != null)
                    if (_fixed_MaxSize.W != 0 || _fixed_MaxSize.H != 0)
                        MyDebug.DPrint_whereFrom(Global.sprintf("{0}{1}        fixed '{2}'", indent, Dynamics.NamedPtr_rect(this), _fixed_MaxSize?.ToString()),
                                                 MyDebug.kDeepStack);
                if (_fixed_MaxSize != null)
                    if (_fixed_MaxSize.Height > 0)
                    {
                        tmp = Math.Min(_fixed_MaxSize.Height, tmp);  // use min max of that size
                        if (APP.Debug_FixedSizes)
                            MyDebug.DPrint(Global.sprintf("{0}{1}        use fixed max {2}", indent, Dynamics.NamedPtr_rect(this), tmp));
                    }
                if (ls.Height != tmp)
                {
                    Set_Height(indent, tmp);
                    if (APP.Debug_FixedSizes)
                        MyDebug.DPrint_whereFrom(Global.sprintf("{0}{1}        use minimum    changed",
                                                                indent, Dynamics.NamedPtr_rect(this)),
                                                                MyDebug.kDeepStack);
                }
            }

            // With no minimum, the unclamped request is then written through Set_mySize if it
            // differs from the old snapshot. E.g. maximum width 100 and a request of 150:
            // Set_Width sets 100, then this sets 150, unless a fixed width overrides it.
            if (_fixed_MinSize == null)
            {
                if (APP.Debug_FixedSizes)
                    MyDebug.DPrint(Global.sprintf("{0}{1}   local_size: {2}      size: {3} ",
                                                  indent, Dynamics.NamedPtr_rect(this), ls.ToString(), size.ToString()));
                if (ls.Width != size.Width || ls.Height != size.Height)
                {
                    if (dbg)
                        MyDebug.DPrint(Global.sprintf("{0}{1}  set size ", indent, Dynamics.NamedPtr_rect(this)));
                    Set_mySize(indent, size);
                }
            }
        }

        /// <summary>
        /// The setter never swaps out the rectangle object. It creates one on first use and
        /// afterwards copies X, Y, width, height and WhichCorners into it, so references to the
        /// rectangle held elsewhere keep seeing updates. A null value zeroes position and size but
        /// leaves WhichCorners, and Radius is never copied.
        /// </summary>
        public MyRectangle myRect
        {
            get
            {
                return ___myRect;
            }
            set
            {
                if (___myRect == null)
                    ___myRect = new MyRectangle(this);
                if (value == null)
                {
                    ___myRect.X = 0;
                    ___myRect.Y = 0;
                    ___myRect.Width = 0;
                    ___myRect.Height = 0;
                }
                else
                {
                    ___myRect.X = value.X;
                    ___myRect.Y = value.Y;
                    ___myRect.Width = value.W;
                    ___myRect.Height = value.H;
                    ___myRect.WhichCorners = value.WhichCorners;
                }
                ___myRect.owner = this;
            }
        }

        public void SetRadius(int r)
        {
            myRect.Radius = r;
        }
        public int GetRadius()
        {
            return myRect.Radius;
        }

        public MyRectangle myRect_RO
        {
            get
            {
                // The copy is made without tracing; changes to it do not reach this element's
                // rectangle.
                myRect.owner = this;
                MyRectangle r = new MyRectangle(myRect, true);
                r.owner = this;
                return r;
            }
        }

        /// <summary>
        /// Takes position and size from rect only when no fixed size exists; otherwise the call
        /// does nothing. The assignment goes through the myRect setter, so it copies into the
        /// existing rectangle.
        /// </summary>
        public void Set_LB_myRect(string indent, MyRectangle rect)
        {
            if (getfixed_Size() == null)
            {
                myRect = new MyRectangle(rect);
                myRect.owner = this;
            }
        }

        /// <summary>
        /// This is the final writer for sizes: each dimension of a fixed size above 1 replaces the
        /// request, e.g. fixed 0x40 and a request of 120x90 give 120x40. The fixed minimum and
        /// maximum are not applied here. Returns true only when the width or height actually
        /// changed, and a null size returns false without any change.
        /// </summary>
        public bool Set_mySize(string indent, MySize sz)
        {
            bool chg = false;
            if (sz == null)
                return chg;

            MySize final_sz = getfixed_Size();  // final_sz
            int new_w = sz.Width;
            int new_h = sz.Height;
            if (final_sz != null)
            {
                if (final_sz.Width > 1)
                    new_w = final_sz.Width;
                if (final_sz.Height > 1)
                    new_h = final_sz.Height;
            }

            myRect.owner = this;
            if (myRect.W != new_w)
            {
                myRect.Width = new_w;
                chg = true;
            }
            if (myRect.H != new_h)
            {
                myRect.Height = new_h;
                chg = true;
            }

            myRect.owner = this;
            return chg;
        }


        public bool useExistingBM { get { return ___useExistingBM; } }
        public void setUseExistingBM(string indent)
        {
            ___useExistingBM = true;
        }
        public void clrUseExistingBM(string indent)
        {
            ___useExistingBM = false;
        }

        public MyPoint myLoc_Copy { get { return myRect.ToLoc(); } }
        /// <summary>
        /// Writes directly to the shared rectangle with no margin check, unlike Set_X_MinChk.
        /// </summary>
        public int myLoc_X
        {
            get { return myRect.X; }
            set
            {
                myRect.owner = this;
                myRect.X = value;
            }
        }
        public int myLoc_Y
        {
            get { return myRect.Y; }
            set
            {
                myRect.owner = this;
                // Every Y change on a MyScrollablePage is traced with a deep stack, whatever the
                // debug flags are.
                if (this is MyScrollablePage)
                    MyDebug.DPrint_whereFrom(Global.sprintf("{0}   {1}", Dynamics.NamedPtr(this), value.ToString()),
                                             MyDebug.kDeepStack);
                myRect.Y = value;
            }
        }
        /// <summary>
        /// A null value moves the element to a new default MyPoint; the width and height are left
        /// alone.
        /// </summary>
        public void setMyLoc(string indent, MyPoint value = null)
        {
            if (value == null)
                value = new MyPoint();
            myRect.X = value.X;
            myRect.Y = value.Y;
        }

        public bool skipCalc_XY { get { return __skipCalc_XY; } set { __skipCalc_XY = value; } }
        public bool isReadOnly { get { return __isReadOnly; } set { __isReadOnly = value; } }
        /// <summary>
        /// Always the negation of isReadOnly; there is no separate flag behind it.
        /// </summary>
        public bool isEditable { get { return !isReadOnly; } }

        public string namedPtr { get { return Dynamics.NamedPtr(this); } }
        public string namedPtr_rect { get { return Dynamics.NamedPtr_rect(this); } }
        public string NamedPtr_rect() { return Dynamics.NamedPtr_rect(this); }
        public static string NamedPtr(object obj) { return Dynamics.NamedPtr(obj); }
        public static string NamedPtr_rect(object obj) { return Dynamics.NamedPtr_rect(obj); }
        public static string NamedPtr_rect(string indent, object obj) { return Dynamics.NamedPtr_rect(indent, obj); }

        public string _namedPtr { get { return ____namedPtr; } set { ____namedPtr = value; } }
        public void setLB_NamedPtr(string name) { _namedPtr = name; }
        /// <summary>
        /// The getter joins the stored name, when there is one, with the hex form of
        /// LB_myInstanceNumber. The setter stores only the name part, so a value read back is the
        /// value set plus the number suffix.
        /// </summary>
        public string LB_NamedPtr
        {
            get
            {
                string np = "";
                if (_namedPtr != null)
                    np += _namedPtr;
                np += Global.AddLeading_Hex(LB_myInstanceNumber).ToString();
                return np;
            }
            set
            {
                _namedPtr = value;
            }
        }

        /// <summary>
        /// Returns the previous visibility so that a caller can restore it afterwards.
        /// </summary>
        public bool MySetIsVisible(string indent, bool b)
        {
            if (APP.Debug_Visibles)
                MyDebug.DPrint_whereFrom(Global.sprintf("{0}{1} visible: {2}", indent, Dynamics.NamedPtr(this), b));
            bool ret = __myIsVisible;
            __myIsVisible = b;
            return ret;
        }

        public bool Get_MyIsVisible()
        {
            return __myIsVisible;
        }

        /// <summary>
        /// Copies rect into the existing rectangle through the myRect setter, without consulting
        /// the parent, the fixed size or the min/max bounds.
        /// </summary>
        public void Soft_MyLayout(string indent, MyRectangle rect, MyBase parent)
        {
            myRect = new MyRectangle(rect);
        }

        /// <summary>
        /// Resets only the width percentage, first on this element and then depth-first on every
        /// descendant, walking an array taken from ChildListToArray.
        /// </summary>
        public void ClearPercentSizes(string indent)
        {
            MyForEach<MyBase> fe;
            setPercentage_Width(0);

            fe = new MyForEach<MyBase>(ChildListToArray());
            while (fe.inRange)
            {
                MyBase obj = fe.current;
                obj.ClearPercentSizes(indent + "    ");
                fe.next();
            }
        }

        /// <summary>
        /// Returns this element's previous font color. A null color changes nothing and does not
        /// recurse; otherwise the color is pushed to every descendant, and the descendants'
        /// previous colors are dropped.
        /// </summary>
        public MyColor setFontColor_recurse(string indent, MyColor color)
        {
            MyColor tmp = new MyColor("No Color", 50, 50, 50, 255);
            tmp = fontColor;
            if (color != null)
            {
                fontColor = color;
                MyForEach<MyBase> fe;
                fe = new MyForEach<MyBase>(ChildListToArray());
                while (fe.inRange)
                {
                    MyBase obj = fe.current;
                    obj.setFontColor_recurse(indent, color);
                    fe.next();
                }
            }
            return tmp;
        }
        /// <summary>
        /// Same pattern as setFontColor_recurse, for _myBackgroundColor: returns this element's old
        /// background, and a null color leaves the whole subtree unchanged.
        /// </summary>
        public MyColor setColor_recurse(string indent, MyColor color)
        {
            MyColor tmp = new MyColor("No Color", 50, 50, 50, 255);
            tmp = _myBackgroundColor;
            if (color != null)
            {
                _myBackgroundColor = color;
                MyForEach<MyBase> fe;
                fe = new MyForEach<MyBase>(ChildListToArray());
                while (fe.inRange)
                {
                    MyBase obj = fe.current;
                    obj.setColor_recurse(indent, color);
                    fe.next();
                }
            }
            return tmp;
        }

        public void SetOrientation(eStkDir o)
        {
            this.myOrientation = o;
        }

        // the alignment is the attrs' justify, so a file's my_justify lays it out and a change is saved
        public eHorzAlign myHorzAlign { get { return _myAttr.justify; } set { _myAttr.justify = value; } }
        public void setMyHorzAlign(eHorzAlign h)
        {
            this.myHorzAlign = h;
        }
        public void setMyVertAlign(eVertAlign v)
        {
            this.myVertAlign = v;
        }

        /// <summary>
        /// Walks from this element, itself included, up through _myParent and compares by
        /// reference. The walk stops at null or at a node that is its own parent, so a self-linked
        /// root ends the loop.
        /// </summary>
        public bool IsOnThisStack(MyStack match_this)
        {
            // find out if the object is on this stack
            MyBase t = this;
            bool found = false;
            while (t != null)
            {
                if (t == match_this)
                {
                    found = true;
                    break;
                }
                if (t == t._myParent)
                    break;
                t = t._myParent;
            }
            return found;
        }

        public bool isTypeSelectable()
        {
            bool ret = false;
            if (isNodeOrStkSelectable)
                ret = true;
            return ret;
        }

        /// <summary>
        /// Same test as isTypeSelectable, except that a MyCell is never deletable.
        /// </summary>
        public bool isTypeDeletable()
        {
            bool ret = false;
            if (isNodeOrStkSelectable)
                if (!(this is MyCell))
                    ret = true;
            return ret;
        }

        /// <summary>
        /// Returns the nearest object of type T, starting with lb itself and climbing _myParent;
        /// when none is found it returns default(T), which is null for reference types. Any object
        /// on the way that is not a T must be a MyBase, or the cast throws InvalidCastException.
        /// </summary>
        public static T Get_Parent_ClassType<T>(object lb, bool debug_this = false)
        {
            debug_this = false;
            if (debug_this)
                MyDebug.DPrint(Global.sprintf("Get_Parent for {0}", (lb as MyBase)?.namedPtr));

            while (lb != null)
            {

                if (lb is T)
                {
                    return (T)lb;
                }
                else
                {
                    if (lb == ((MyBase)lb)._myParent)
                    {
                        if (debug_this)
                            MyDebug.DPrint(Global.sprintf(" equal parent "));
                        break;
                    }
                    lb = ((MyBase)lb)._myParent;
                    if (debug_this)
                        MyDebug.DPrint(Global.sprintf(" new parent {0}", Dynamics.NamedPtr(lb)));
                }
            }
            return default(T);
        }

        /// <summary>
        /// Walks from _this_ to the root and fills each out parameter by type; those with no match
        /// stay null. Later matches overwrite earlier ones, so each holds the outermost ancestor of
        /// its type, not the nearest as Get_Parent_ClassType returns. One object can fill several
        /// outputs when it matches several types.
        /// </summary>
        public static void Get_Parents(string indent, MyBase _this_,
                                       out MyTip_VirtualMouse vm,
                                       out MyVM_ArrowButton arrow,
                                       out MyVM_RightClkButton dblclk,
                                       out MyVM_LeftClkButton down,
                                       out MyVM_MoveButton drag,
                                       bool debug_this
                                       )
        {
            vm = null;
            arrow = null;
            dblclk = null;
            down = null;
            drag = null;

            MyBase obj = _this_;
            while (obj != null)
            {
                if (obj is MyTip_VirtualMouse)
                    vm = (MyTip_VirtualMouse)obj;
                if (obj is MyVM_ArrowButton)
                    arrow = (MyVM_ArrowButton)obj;
                if (obj is MyVM_RightClkButton)
                    dblclk = (MyVM_RightClkButton)obj;
                if (obj is MyVM_LeftClkButton)
                    down = (MyVM_LeftClkButton)obj;
                if (obj is MyVM_MoveButton)
                    drag = (MyVM_MoveButton)obj;

                if (obj == obj._myParent)
                    break;
                obj = obj._myParent;
            }
            if (debug_this)
            {
                if (vm != null)
                    MyDebug.DPrint(Global.sprintf("{0} vm     : {1}", indent, Dynamics.NamedPtr(vm)));
                if (arrow != null)
                    MyDebug.DPrint(Global.sprintf("{0} arrow  : {1}", indent, Dynamics.NamedPtr(arrow)));
                if (dblclk != null)
                    MyDebug.DPrint(Global.sprintf("{0} dblclk : {1}", indent, Dynamics.NamedPtr(dblclk)));
                if (down != null)
                    MyDebug.DPrint(Global.sprintf("{0} down   : {1}", indent, Dynamics.NamedPtr(down)));
                if (drag != null)
                    MyDebug.DPrint(Global.sprintf("{0} drag   : {1}", indent, Dynamics.NamedPtr(drag)));
            }
        }

        /// <summary>
        /// Same upward walk as the static overload, starting at this element, so again each output
        /// ends as the outermost match. The factor and message outputs are chosen by isFactorCell
        /// and isChatMsg, and their casts depend on those checks matching only MyTextField and
        /// MyStack objects.
        /// </summary>
        public void Get_Parents(string indent,
                                out MyEqRow row,
                                out MyCell cell,
                                out MatrixCell mcell,
                                out MyDrawing drawing,
                                out MyComment cmt,
                                out MyEqLabel eqLabel,
                                out MyEqRowCmt eqRowCmt,
                                out MyEqRowDrw eqRowDrw,
                                out MyTextField factor,
                                out MyStack msgStk
                                )
        {
            row = null;
            cell = null;
            mcell = null;
            drawing = null;
            cmt = null;
            eqLabel = null;
            eqRowCmt = null;
            eqRowDrw = null;
            factor = null;
            msgStk = null;

            MyBase obj = this;
            while (obj != null)
            {
                if (obj is MyEqRow)
                    row = (MyEqRow)obj;
                if (obj is MyCell)
                    cell = (MyCell)obj;
                if (obj is MatrixCell)
                    mcell = (MatrixCell)obj;
                if (obj is MyDrawing)
                    drawing = (MyDrawing)obj;
                if (obj is MyComment)
                    cmt = (MyComment)obj;
                if (obj is MyEqLabel)
                    eqLabel = (MyEqLabel)obj;
                if (obj is MyEqRowCmt)
                    eqRowCmt = (MyEqRowCmt)obj;
                if (obj is MyEqRowDrw)
                    eqRowDrw = (MyEqRowDrw)obj;
                if (isFactorCell(obj))
                    factor = (MyTextField)obj;
                if (isChatMsg(obj))
                    msgStk = (MyStack)obj;

                if (obj == obj._myParent)
                    break;
                obj = obj._myParent;
            }
        }
    }
}
