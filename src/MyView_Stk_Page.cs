/*
 * A page-level stack that shares one physical view control across all instances, sizes and
 * positions it, queues a single editor refresh, and places log-view children inside itself. The
 * constructor creates that shared MyPhysicalView only when none exists yet, and the static setter
 * also refuses to replace it once set. MyLayoutPhysical copies a logical rectangle onto the shared
 * control. myLogViewOn works out a child's top-left from alignment before adding it.
 * DoSyncRefreshAdd queues at most one refresh task and signals the to-do semaphore for it.
 */
using DebugStuff;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace FenvaTra {
    public class MyView_Stk_Page : MyStack {
        /// <summary>
        /// Static backing field, so every MyView_Stk_Page instance reads and writes the same
        /// physical view.
        /// </summary>
        static MyPhysicalView __VIEW__;
        public static MyPhysicalView __THE_ONLY_PHYS_VIEW__ {
            get { return __VIEW__; }
            // Write-once setter: once a view is stored, later assignments, including null, are
            // silently ignored.
            set { if (__VIEW__ == null) __VIEW__ = value; }
        }

        public int NextShape_Num = 1;

        public bool drawOnTop;
        public bool dontDrawMe;
        public MyView_Stk_Page(string indent,
                       String name, 
                       MyRectangle rect,
                       bool read_only,
                       eStkDir dir = eStkDir.Horz_LeftRight,
                       eHorzAlign horz = eHorzAlign.Center,
                       eVertAlign vert = eVertAlign.Center) :
                base(indent, name, rect, read_only, dir, horz, vert) {
            myType.SetBit(bClassType.myView_Stk);
            //________________________________________________
            drawOnTop = true;
            // Only the first instance creates the control, using its own rect and alignment; later
            // instances reuse it but still reset its BackColor below.
            if (__THE_ONLY_PHYS_VIEW__ == null) {
                __THE_ONLY_PHYS_VIEW__ = new MyPhysicalView(indent, name, rect, dir, horz, vert);
            }
            __THE_ONLY_PHYS_VIEW__.BackColor = SysConst.kDef_Main_BackColor.ToPlatformColor();
            // we don't call it here because if we do it will draw an outline here and again
            // in the first call to drawBorder: every time you save
            setBorderType(eBorderType.All, eBorderType.drawLast, eBorderType.none, eBorderType.none);

            if (APP.Debug_Highlights) {
                MyDebug.DPrint(Global.sprintf("{0}{1} set eBorderType.drawLast", indent, namedPtr));
            }
        }
        /// <summary>
        /// Queues an editor refresh only when RefreshList is empty; if any task is already queued,
        /// nothing is added and drawMB is not used, because one queued task already refreshes the
        /// whole editor.
        /// </summary>
        public void DoSyncRefreshAdd(string indent, MyBase drawMB) {
            if (MyView_Stk.RefreshList.Count > 0) {
                //!!!!!!!!!!!!!!!!!!!!!!!
                // DON'T add a second refresh, as this (so far) is simply a call to refresh the whole editor!
                if (APP.Debug_Refresh) {
                    MyDebug.DPrint_whereFrom(Global.sprintf("{0}{1}      RefreshList.Count: {2} , DON'T add another as this refreshes the whole Editor",
                            indent, MyForms.Form_Editor._this_.NamedPtr(), MyView_Stk.RefreshList.Count));
                }
            } else {
                MyView_Stk.MyRefreshTask refreshTask = new MyView_Stk.MyRefreshTask(MyForms.Form_Editor._this_, drawMB);
                // refresh and .Refresh() are pretty much the same thing!
                if (APP.Debug_Refresh) {
                    MyDebug.DPrint_whereFrom(Global.sprintf("{0}{1}  {2}    RefreshList.Count: {3}",
                            indent, MyForms.Form_Editor._this_.NamedPtr(), refreshTask.namedPtr, MyView_Stk.RefreshList.Count));
                }
                MyView_Stk.RefreshList.Enqueue(refreshTask); // accumulate Refresh calls

                // The semaphore is signalled only on the branch that enqueued a task, so each
                // queued refresh gets exactly one to-do item.
                MyToDoSemaphore.addItem(indent, MyToDoSemaphore.eWhatAction.task);
            }
        }


        /// <summary>
        /// Precondition: the rectangle must already have a real size (width 1 is treated as not
        /// laid out). Because the view is static, this moves and resizes the control for every
        /// instance.
        /// </summary>
        public void MyLayoutPhysical(string indent, MyRectangle rect) {
            MyDebug.DoAssert(rect.ToSize().Width != 1, "Must have actual size here");
            MyDebug.DPrint(Global.sprintf("{0}{1}   {2}", indent, this.NamedPtr_rect(), rect.ToString()));

            __THE_ONLY_PHYS_VIEW__.Location = new Point(rect.X, rect.Y);
            __THE_ONLY_PHYS_VIEW__.Size = new Size(rect.Width, rect.Height);
        }

        MyView_Stk _viewStk_ImOn;
        public MyView_Stk viewStk_ImOn {
            get { return _viewStk_ImOn; }
            set { _viewStk_ImOn = value; }
        }

        #region misc
        /// <summary>
        /// Built from a copy of the location plus width, e.g. location (10,20) and width 100 give
        /// (110,20); the Bottom/Top/... properties below read myRect instead.
        /// </summary>
        public MyPoint _myPhys_TopRight {
            get { return myLoc_Copy + new MyPoint(myWidth, 0); }
        }
        public MyPoint _myPhys_BottomRight {
            get { return myLoc_Copy + new MyPoint(myWidth, myHeight); }
        }

        /// <summary>
        /// Reports how many controls sit on the shared physical view, not on this stack's own
        /// children.
        /// </summary>
        public void Dump_VS(string indent) {
            var namedPtr = this.NamedPtr();

            MyDebug.DPrint(Global.sprintf("{0}{1}: Controls:  {2} items",
                            indent, namedPtr, __THE_ONLY_PHYS_VIEW__.Controls.Count));
            MyDebug.DPrint(Global.sprintf("{0}{1}: =============================================", indent, namedPtr));

        }

        public int Bottom { get { return myRect.Bottom; } }
        public int Top { get { return myRect.Top; } }
        public int Left { get { return myRect.Left; } }
        public int Right { get { return myRect.Right; } }
        public MyPoint Center { get { return myRect.Center; } }
        public MyPoint TopLeft { get { return myRect.TopLeft; } }
        public MyPoint TopRight { get { return myRect.TopRight; } }
        public MyPoint TopCenter { get { return myRect.TopCenter; } }
        public MyPoint BottomLeft { get { return myRect.BottomLeft; } }
        public MyPoint BottomRight { get { return myRect.BottomRight; } }
        public MyPoint BottomCenter { get { return myRect.BottomCenter; } }

        #endregion

        #region LogView Stuff

        #region myLogViewOn
        /// <summary>
        /// Sizes the child first so that the alignment maths uses its current size. Without
        /// topLeft_pt, the position is derived from this stack's width and height. The child is
        /// then positioned and added as a child of this stack.
        /// </summary>
        public void myLogViewOn(string indent, MyView_Stk view_to_add, MyPoint topLeft_pt = null,
                                                           eHorzAlign horz = eHorzAlign.Center,
                                                           eVertAlign vert = eVertAlign.Bottom) {
            indent += "myViewOn: ";

            MyDebug.DPrint(Global.sprintf("{0}{1}  <<============ {2}", indent, this.NamedPtr_rect(),
                                                                              view_to_add.NamedPtr_rect()));

            view_to_add.CalcSizeLayout(indent, eDebug.Turn_Off);
            MyDebug.DPrint(Global.sprintf("{0}new size:  {1}          topLeft_pt: {2} ",
                            indent,
                            view_to_add.NamedPtr_rect(),
                            topLeft_pt != null ? topLeft_pt.ToString() : "null"));
            if (topLeft_pt == null) {
                var width = myWidth;
                var height = myHeight;

                MyDebug.DPrint(Global.sprintf("{0} {1} {2} {3}   _myMainWindow: {4}:{5}",
                        indent, horz, vert, view_to_add.mySize_RO.ToString(),
                        MyMainWindow.MyWidth, MyMainWindow.MyHeight));
                MyDebug.DPrint(Global.sprintf("{0} {1} {2} {3}   APP.NavBar: {4}:{5}",
                        indent, horz, vert, view_to_add.mySize_RO.ToString(), width, height));

                // The checks below only assign a coordinate that is still 0, so a fresh point gets
                // both X and Y from the alignment switches.
                topLeft_pt = new MyPoint();

                if (topLeft_pt.X == 0) {
                    switch (horz) {
                        case eHorzAlign.Left: topLeft_pt.X = 0; break;
                        case eHorzAlign.Right: topLeft_pt.X = width - view_to_add.mySize_RO.Width; break;
                        // Integer centring, e.g. width 800 and child width 200 give X = 300; a
                        // child wider than this stack gives a negative X, which is not clamped.
                        case eHorzAlign.Center: topLeft_pt.X = (width - view_to_add.mySize_RO.Width) / 2;
                            MyDebug.DPrint(Global.sprintf("{0} set topLeft_pt.X:  {1}", indent, topLeft_pt.X));
                            break;
                    }
                }
                if (topLeft_pt.Y == 0) {
                    switch (vert) {
                        case eVertAlign.Bottom:
                            // E.g. height 600 and child height 150 give 450, then 400 after the
                            // 50-pixel lift; any child taller than height - 50 is clamped to Y =
                            // 0.
                            topLeft_pt.Y = height - view_to_add.myHeight;
                            // lower the logview (aka: console) by some number of pixels
                            // so that the last pixel is always visible (with the logView (aka: console) visible,
                            // the last pixel was often blocked from view)
                            topLeft_pt.Y -= 50;
                            if (topLeft_pt.Y < 0) topLeft_pt.Y = 0;
                            MyDebug.DPrint(Global.sprintf("{0} set topLeft_pt.Y:  {1}", indent, topLeft_pt.Y));
                            break;
                        case eVertAlign.Top: topLeft_pt.Y = 0; break;
                        case eVertAlign.Center:
                            // Unlike Bottom, Center has no clamp, so a child taller than this
                            // stack gets a negative Y.
                            topLeft_pt.Y = (height - view_to_add.myHeight) / 2;
                            MyDebug.DPrint(Global.sprintf("{0} set topLeft_pt.Y:  {1}", indent, topLeft_pt.Y));
                            break;
                    }
                }

            }
            // The child receives a new MyPoint built from topLeft_pt instead of the caller's
            // object.
            var toppy = new MyPoint(topLeft_pt);

            MyDebug.DPrint(Global.sprintf("{0}{1}      topLeft: {2}        {3}       this.Count {4}",
                            indent, view_to_add.NamedPtr(), topLeft_pt.ToString(), view_to_add.NamedPtr(), this.Count));

            // The location is set before the child is added, so the add sees its final position.
            view_to_add.setMyLoc(indent, toppy);
            this.myAddChild(indent, view_to_add);

            MyDebug.DPrint(Global.sprintf("{0}{1}", indent, view_to_add.NamedPtr_rect()));
        }
        #endregion
        /// <summary>
        /// Works on APP.UserSpace_VS, not on this instance. It only acts when ldb is already one of
        /// its children; otherwise it does nothing.
        /// </summary>
        public void BringToFront_logical(string indent, 
                                         MyLogicalDiagWinBase ldb,
                                         bool debug_this = false) {

            // will put this critter at the back, but
            // currently the ONLY MyLogicalDiagWinBase managed by the UserSpace_VS is this one-and-only LogView
            // so, we remove it, and find how to re-add it 
            if (APP.UserSpace_VS.ChildList().Contains(ldb)) {
                // Removing before re-adding keeps ldb from appearing twice in the child list; the
                // add with index 0 then places it at the back.
                APP.UserSpace_VS.ChildRemove(ldb.myIndex);  // index is 'noted' during remove
                APP.UserSpace_VS.myAddChild(indent, ldb, false, 0, debug_this); // forces to the back
            }
        }

        #endregion
    }
}
