/*
 * A stack container that acts as a logical view: it places other view stacks inside itself,
 * reports its own edges and corners, and moves or resizes itself. myLogViewOn lays out the
 * incoming view first, then derives its top-left from this view's size and the chosen alignment,
 * then adds it as a child. BringToFront_Logical and SendBackOneLeve_Logical reorder this view
 * inside the list holding it. Both then re-append any keyboard, MyOp and virtual mouse found on
 * UserSpace_VS's child list, so those land after it. myResize and myMove raise any side of 1 or
 * less to 2, store the fixed and current size, and recompute the layout; myMove also queues a
 * refresh of UserSpace_VS unless told not to.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.Linq;
using System.Media;
using System.Windows.Forms;

using DebugStuff;

using Gfx = System.Drawing.Graphics;


namespace FenvaTra {
//! MyLogicalView_Stk / MyStack -- Physical container allocated as separate Logical view.

   public class MyLogicalView_Stk:MyStack {

      /// <summary>
      /// Set to true by the constructor.
      /// </summary>
      public bool          drawOnTop;
      public bool          dontDrawMe;

      /// <summary>
      /// Backing field for viewStk_ImOn; myMove only reads it for its debug output.
      /// </summary>
      private MyView_Stk                ___viewStk_ImOn;

      public int           NextShape_Num = 1;
      /// <summary>
      /// Written by myMove whenever it is given a size: true exactly when that size equals
      /// kDef_Tile_Size in both width and height.
      /// </summary>
      public bool                       _minimized;
      /// <summary>
      /// Starts at 1.0f; the property below reads and writes it without any range check.
      /// </summary>
      private float        ___myLogicalViewScaleFactor = 1.0f;

      public MyLogicalView_Stk(string indent , string name , MyRectangle rect , bool read_only , eStkDir dir = eStkDir.Horz_LeftRight , eHorzAlign horz = eHorzAlign.Center , eVertAlign vert = eVertAlign.Center) : base(indent , name , rect , read_only , dir , horz , vert) {

         // Records the class-type bit, so code that tests myType can tell this object is a logical
         // view stack.
         myType.SetBit(bClassType.myLogView_Stk);

         drawOnTop = true;
         // Sets all sides as the border plus the drawLast option, which the debug message below
         // reports when highlights are on.
         setBorderType(eBorderType.All, eBorderType.drawLast, eBorderType.none, eBorderType.none);

         if (APP.Debug_Highlights) {
            MyDebug.DPrint(Global.sprintf("{0}{1} set eBorderType.drawLast", indent, namedPtr));
         }
      }

      public float myLogicalViewScaleFactor {
         get {
            return ___myLogicalViewScaleFactor;
         }
         set {
            ___myLogicalViewScaleFactor = value;
         }
      }

      //! MyLogicalView_Stk.viewStk_ImOn -- retrieves the MyView_Stk that is displaying this MyLogicalView_Stk

      public MyView_Stk viewStk_ImOn {
         get {
            return ___viewStk_ImOn;
         }

         set {
            ___viewStk_ImOn = value;
         }
      }

      //! MyLogicalView_Stk._myPhys_TopRight -- allocates a new MyPoint structure containing coordinate of top right of this physical element.

      public MyPoint _myPhys_TopRight {
         get {
            // Adds (myWidth, 0) to myLoc_Copy: a location of (10,20) and a width of 100 give
            // (110,20).
            MyPoint pt = myLoc_Copy + new MyPoint(myWidth, 0);
            return pt;
         }
      }

      //! MyLogicalView_Stk._myPhys_BottomRight -- allocates a new MyPoint structure containing coordinate of bottom right of this physical element.

      public MyPoint _myPhys_BottomRight {
         get {
            // Adds the full size to myLoc_Copy: a location of (10,20) and a size of 100x50 give
            // (110,70).
            MyPoint pt = myLoc_Copy + new MyPoint(myWidth, myHeight);
            return pt;
         }
      }
      /// <summary>
      /// The edge and anchor properties below all forward to myRect, whereas the _myPhys_ points
      /// above are built from myLoc_Copy plus the size.
      /// </summary>
      public int Bottom {
         get {
            return myRect.Bottom;
         }
      }
      public int Top {
         get {
            return myRect.Top;
         }
      }
      public int Left {
         get {
            return myRect.Left;
         }
      }
      public int Right {
         get {
            return myRect.Right;
         }
      }

      public MyPoint Center {
         get {
            return myRect.Center;
         }
      }
      public MyPoint TopLeft {
         get {
            return myRect.TopLeft;
         }
      }
      public MyPoint TopRight {
         get {
            return myRect.TopRight;
         }
      }
      public MyPoint TopCenter {
         get {
            return myRect.TopCenter;
         }
      }
      public MyPoint BottomLeft {
         get {
            return myRect.BottomLeft;
         }
      }
      public MyPoint BottomRight {
         get {
            return myRect.BottomRight;
         }
      }
      public MyPoint BottomCenter {
         get {
            return myRect.BottomCenter;
         }
      }

      //! MyLogicalView_Stk.CalcGlobalPhysLoc( indent, MyBase lb ) -- Find physical, not logical, location by summing the locations of all parents.

      public static MyPoint CalcGlobalPhysLoc(string indent , MyBase lb) {
         // Accumulation starts at a new point, and only ancestors' locations are added, never lb's
         // own. For a parent at (5,5) whose own parent sits at (10,0) and has no parent, the
         // result is (15,5).
         MyPoint pt = CalcGlobalPhysLoc_Recurse(indent , lb , new MyPoint());
         return pt;
      }

      private static MyPoint CalcGlobalPhysLoc_Recurse(string indent , MyBase lb , MyPoint pt) {
         MyPoint ptr = pt;

         // Recursion stops at the first element that has no parent. Either branch adds the
         // parent's location and recurses one level up; the first branch reads that location
         // through the MyView_Stk type.
         if (lb._myParent != null) {
            if (lb._myParent.myType.isMyView_Stk) {
               pt += ((MyView_Stk) lb._myParent).myLoc_Copy;
               ptr = CalcGlobalPhysLoc_Recurse(indent + "    " , lb._myParent , pt);
            } else {
               pt += lb._myParent.myLoc_Copy;
               ptr = CalcGlobalPhysLoc_Recurse(indent + "    " , lb._myParent , pt);
            }
         }
        // ptr holds the total returned from the topmost ancestor; for an element without a parent
        // it is the incoming pt unchanged.
        return ptr;
      }

      //! MyLogicalView_Stk.myLogViewOn( indent, MyView_Stk view_to_add, MyPoint topLeft_pt=null, eHorzAlign horz=eHorzAlign.Center, eVertAlign vert=eVertAlign.Bottom ) -- Creates the Logical Views, must assemble and stage new MyLogicalview_Stk objects in memory prior to calling myView_On. UserSpace_VS.myDialog is current dialog.

      public void myLogViewOn(string indent , MyView_Stk view_to_add , MyPoint topLeft_pt = null , eHorzAlign horz = eHorzAlign.Center , eVertAlign vert = eVertAlign.Bottom) {

         indent += "myViewOn: ";

         MyDebug.DPrint(Global.sprintf("{0}{1}  <<============ {2}" , indent , Dynamics.NamedPtr_rect(this) , Dynamics.NamedPtr_rect(view_to_add)));

         // The child is laid out first, so the mySize_RO and myHeight read by the alignment code
         // below are current.
         view_to_add.CalcSizeLayout(indent, eDebug.Turn_Off);

         MyDebug.DPrint(Global.sprintf("{0}new size:  {1}          topLeft_pt: {2} " , indent , Dynamics.NamedPtr_rect(view_to_add) , (topLeft_pt != null ? topLeft_pt.ToString() : "null")));
 
         // If topLeft_pt was not passed, align the view within this one:
         if (topLeft_pt == null ) {
            // Alignment is measured against this view's own width and height; the main window size
            // only appears in the debug line.
            int gW = myWidth , gH = myHeight;

            MyDebug.DPrint(Global.sprintf("{0} {1} {2} {3}   _myMainWindow: {4}:{5}" , indent , horz , vert , view_to_add.mySize_RO.ToString() , MyMainWindow.MyWidth , MyMainWindow.MyHeight));
            MyDebug.DPrint(Global.sprintf("{0} {1} {2} {3}   APP.NavBar: {4}:{5}", indent, horz, vert, view_to_add.mySize_RO.ToString(), gW, gH));

            topLeft_pt = new MyPoint();

            if(topLeft_pt.X == 0) {
               switch (horz) {
                  case eHorzAlign.Left:
                     topLeft_pt.X = 0;
                     break;

                  case eHorzAlign.Right:
                     // Right alignment puts the view's right edge at this view's right edge; the
                     // view's width is subtracted.
                     topLeft_pt.X = gW - view_to_add.mySize_RO.Width;
                     break;

                  case eHorzAlign.Center:
                     // Centers horizontally with integer division: gW 800 and a child width of 300
                     // give X = 250. A child wider than this view gets a negative X, because
                     // nothing clamps it.
                     topLeft_pt.X = (gW - view_to_add.mySize_RO.Width) / 2;
                     MyDebug.DPrint(Global.sprintf("{0} set topLeft_pt.X:  {1}", indent, topLeft_pt.X));
                     break;
               } // end switch( horz )
            }

            if (topLeft_pt.Y == 0) {
               switch (vert) {
                  case eVertAlign.Bottom:
                     // Places the bottom edge 50 units above this view's bottom: gH 600 and a
                     // child height of 200 give 600 - 200 - 50 = 350.
                     topLeft_pt.Y = gH - view_to_add.myHeight;
                     topLeft_pt.Y -= 50;
                     // A child taller than gH - 50 would otherwise start above the top, so Y is
                     // clamped to 0.
                     if (topLeft_pt.Y < 0) {
                        topLeft_pt.Y = 0;
                     }
                     MyDebug.DPrint(Global.sprintf("{0} set topLeft_pt.Y:  {1}", indent, topLeft_pt.Y));
                     break;

                  case eVertAlign.Top:
                     topLeft_pt.Y = 0;
                     break;

                  case eVertAlign.Center:
                     // Vertical centering is not clamped: gH 300 and a child height of 400 give Y
                     // = -50.
                     topLeft_pt.Y = (gH - view_to_add.myHeight) / 2;
                     MyDebug.DPrint(Global.sprintf("{0} set topLeft_pt.Y:  {1}", indent, topLeft_pt.Y));
                     break;
               } // end switch( vert )
            }
         } // end if topleft == null

         MyPoint ptCenter = new MyPoint(topLeft_pt);

         MyDebug.DPrint(Global.sprintf("{0}{1}      topLeft: {2}        {3}       this.Count {4}", indent, Dynamics.NamedPtr(view_to_add), topLeft_pt.ToString(), Dynamics.NamedPtr(view_to_add), Count));

         // The location is set before the child is added, so the child joins the list already
         // positioned.
         view_to_add.setMyLoc(indent , ptCenter);
         myAddChild(indent , view_to_add);
         MyDebug.DPrint(Global.sprintf("{0}{1}", indent, Dynamics.NamedPtr_rect(view_to_add)));

      }  // end myLogViewOn

      //! MyLogicalView_Stk.BringToFront_Logical( indent, debug_this=false ) -- 

      public bool BringToFront_Logical(string indent , bool debug_this = false) {
         bool rslt = false;
         try {
            // Nothing is done, and false is returned, when this view is on no list or is already
            // its last entry.
            if (List_Im_On != null && myIndex != List_Im_On.Count - 1) {
               int oldIdx = myIndex;
               MyLL_MyBase lb = List_Im_On;
               if (debug_this) {
                  MyDebug.DPrint_whereFrom(Global.sprintf("{0} push this {1}  to the end of {2}  for logical version" , indent , Dynamics.NamedPtr_rect(this) , List_Im_On.namedPtr));
               }
               // The view is removed before AddLast so that it does not appear twice in the list.
               RemoveMe(indent , debug_this);

               lb.AddLast(this);

               // Any other special objects that need to stay on top, plus Logical views:
               MyKeyboard myKbd = null;
               MyOp myOp = null;
               MyTip_VirtualMouse myVMouse = null;

               MyBase[] notOnUserSpace = lb.ToArray();

               MyForEach<MyBase> iter;
               // Scans UserSpace_VS's child list; if several objects of one kind are present, only
               // the last one found is kept.
               MyForEach<MyBase>.init(out iter , (MyLinkedList<MyBase>) APP.UserSpace_VS.ChildList() , false);
               while (MyForEach<MyBase>.iterate(out MyBase lb1 , ref iter)) {
                  if (debug_this) {
                     MyDebug.DPrint(Global.sprintf("{0} on UserSpace_VS list: {1}" , indent , Dynamics.NamedPtr_rect(lb1)));
                  }

                  if (lb1 is MyKeyboard) {
                     myKbd = (MyKeyboard) lb1;
                  }

                  if (lb1 is MyOp) {
                     myOp = (MyOp) lb1;
                  }

                  if (lb1 is MyTip_VirtualMouse) {
                     myVMouse = (MyTip_VirtualMouse) lb1;
                  }

               }

               if (debug_this) {
                  MyDebug.DPrint(Global.sprintf("{0} on UserSpace_VS list: keyboard  '{1}'" , indent , Dynamics.NamedPtr_rect(myKbd)));
               }

               if (debug_this) {
                  MyDebug.DPrint(Global.sprintf("{0} on UserSpace_VS list: ToolTip   '{1}'" , indent , Dynamics.NamedPtr_rect(myOp)));
               }

               if (debug_this) {
                  MyDebug.DPrint(Global.sprintf("{0} on UserSpace_VS list: VirtMouse '{1}'" , indent , Dynamics.NamedPtr_rect(myVMouse)));
               }

               // Each special object is removed from its current list and appended here, in the
               // order keyboard, MyOp, virtual mouse. The virtual mouse therefore ends up last,
               // after this view.
               if (myKbd != null) {
                  myKbd.RemoveMe(indent , debug_this);
                  lb.AddLast(myKbd);
               }

               if (myOp != null) {
                  myOp.RemoveMe(indent , debug_this);
                  lb.AddLast(myOp);
               }

               if (myVMouse != null) {
                  myVMouse.RemoveMe(indent , debug_this);
                  lb.AddLast(myVMouse);
               }

               // The result reports whether this view's index changed. Because the special objects
               // are appended after it, the view need not end up as the very last entry.
               if (myIndex != oldIdx) {
                  rslt = true;
               }

            }
         } catch (System.Exception ex) {
            // Exceptions are logged and swallowed; the method then returns whatever rslt held at
            // that point.
            Global.DumpException(ex , "" , "BringToFront_Logical");
         }

         return rslt;

      }  // end BringToFront_Logical()

      //! MyLogicalView_Stk.SendBackOneLeve_Logical( indent, debug_this=false ) --

      public bool SendBackOneLeve_Logical(string indent , bool debug_this = false) {
         bool rslt = false;
         try {
            // An index of 0 means the view is already first in the list, so nothing is moved and
            // false is returned.
            if (List_Im_On != null && myIndex != 0) {
               int oldIdx = myIndex;
               MyLL_MyBase lb = List_Im_On;

               if (debug_this) {
                  MyDebug.DPrint_whereFrom(Global.sprintf("{0} send back one level  {1} " , indent , Dynamics.NamedPtr_rect(this)));
               }
               // Reinserts one place earlier, using the index RemoveMe returns: a view at index 3
               // goes back in at index 2.
               int nidx = RemoveMe(indent , debug_this);
               lb.InsertAt(this, nidx -1);

               // Any special objects that need to stay on top, plus Logical views:
               MyKeyboard myKbd = null;
               MyOp myOp = null;
               MyTip_VirtualMouse myVMouse = null;

               MyBase[] notOnUserSpace = lb.ToArray();

               MyForEach<MyBase> iter;
               MyForEach<MyBase>.init(out iter , (MyLinkedList<MyBase>) APP.UserSpace_VS.ChildList() , false);
               while (MyForEach<MyBase>.iterate(out MyBase lb1 , ref iter)) {
                  if (debug_this) {
                     MyDebug.DPrint(Global.sprintf("{0} on UserSpace_VS list: {1}" , indent , Dynamics.NamedPtr_rect(lb1)));
                  }

                  if (lb1 is MyKeyboard) {
                     myKbd = (MyKeyboard) lb1;
                  }

                  if (lb1 is MyOp) {
                     myOp = (MyOp) lb1;
                  }

                  if (lb1 is MyTip_VirtualMouse) {
                     myVMouse = (MyTip_VirtualMouse) lb1;
                  }

               }

               if (debug_this) {
                  MyDebug.DPrint(Global.sprintf("{0} on UserSpace_VS list: keyboard  '{1}'" , indent , Dynamics.NamedPtr_rect(myKbd)));
               }

               if (debug_this) {
                  MyDebug.DPrint(Global.sprintf("{0} on UserSpace_VS list: ToolTip   '{1}'" , indent , Dynamics.NamedPtr_rect(myOp)));
               }

               if (debug_this) {
                  MyDebug.DPrint(Global.sprintf("{0} on UserSpace_VS list: VirtMouse '{1}'" , indent , Dynamics.NamedPtr_rect(myVMouse)));
               }

               // Same re-append as in BringToFront_Logical, so the special objects stay after this
               // view even after it moves back.
               if (myKbd != null) {
                  myKbd.RemoveMe(indent , debug_this);
                  lb.AddLast(myKbd);
               }

               if (myOp != null) {
                  myOp.RemoveMe(indent , debug_this);
                  lb.AddLast(myOp);
               }

               if (myVMouse != null) {
                  myVMouse.RemoveMe(indent , debug_this);
                  lb.AddLast(myVMouse);
               }

               if (myIndex != oldIdx) {
                  rslt = true;
               }

            }
         } catch (System.Exception ex) {
            Global.DumpException(ex , "" , "SendBackOneLeve_Logical");
         }

         return rslt;

      }  // end SendBackOneLeve_Logical()

      //! MyLogicalView_Stk.myReCalc_ReLoad(string indent) -- re-calculates the layout and refreshes this view.

      public void myReCalc_ReLoad(string indent) {
         // The layout is recomputed before the refresh request, so the refresh reflects the new
         // sizes.
         CalcSizeLayout(indent, eDebug.Turn_Off);

         APP.RefreshMe(indent, this);

      }  // end myReCalc_ReLoad

      //! MyLogicalView_Stk.myResize( string indent, MySize newSize ) --

      public void myResize(string indent , MySize newSize) {

         var sz = mySize_RO;
         MyDebug.DPrint(Global.sprintf("{0}{1}           Resize too:  {2}" , indent , Dynamics.NamedPtr_rect(this) , newSize.ToString()));

         // Width and height are raised to 2 separately, and newSize itself is modified, so the
         // caller's object sees the change.
         if (newSize.Width <= 1) {
            newSize.SetWidth(2, "Avoid minimum");
         }
         if (newSize.Height <= 1) {
            newSize.SetHeight(2, "Avoid minimum");
         }

         // The fixed size and the current size are both stored before CalcSizeLayout, so the
         // layout works from the new size.
         Set_fixed_Size(indent , newSize);
         Set_mySize(indent, newSize);

         MyDebug.DPrint(Global.sprintf("{0}{1}    set newSize: {2}" , indent , Dynamics.NamedPtr_rect(this) , newSize.ToString()));

         CalcSizeLayout(indent, eDebug.Turn_Off);

         MyDebug.DPrint(Global.sprintf("{0}{1}           " , indent , Dynamics.NamedPtr_rect(this)));

      }  // end myResize

      //! MyLogicalView_Stk.myMove( indent, MyPoint top_left_pt, MySize newSize=null, bool noRecalc=false ) --  move myself (even) if newSize is null

      public void myMove(string indent , MyPoint top_left_pt , MySize newSize = null , bool noRecalc = false , bool noRefresh = false , bool debug_this = false) {
         indent += MyDebug.GetIndent();

         var vwStk_prior = viewStk_ImOn;

         if (debug_this) {
            MyDebug.DPrint_whereFrom(Global.sprintf("{0}{1}  noRecalc: {2}   from: {3}   too:  {4}  {5}  current__viewStk_ImOn:  {6}" , indent , Dynamics.NamedPtr(this) , noRecalc , myLoc_Copy.ToString() , top_left_pt.ToString() , (newSize != null ? newSize.ToString() : "-null-") , Dynamics.NamedPtr(vwStk_prior)));
         }

         // Any grab-bar child is notified before the size changes; newSize may be null here.
         GetChild_myGrabBar()?.ProcessBeforeResize(indent, newSize, true);

         // Without a newSize the current size is kept, so the call only changes position.
         MySize calc_size = mySize_RO;
         
         if (newSize != null ) {

            
            // Matching the default tile size in both dimensions counts as minimized; any other
            // size clears the flag.
            if (newSize.W != SysConst.kDef_Tile_Size.W || newSize.H != SysConst.kDef_Tile_Size.H) {
               _minimized = false;
            } else {
               _minimized = true;
            }

           
            calc_size = newSize;
            Set_fixed_Size(indent , newSize);
            Set_mySize(indent, newSize);
            if (debug_this) {
               MyDebug.DPrint(Global.sprintf("{0}{1}    set newSize: {2}" , indent , Dynamics.NamedPtr_rect(this) , newSize.ToString()));
            }

         }

         // The new rectangle is built from the target top-left and the chosen size, then any side
         // of 1 or less is raised to 2.
         var new_Rect = new MyRectangle(top_left_pt , calc_size);

         if (new_Rect.Width <= 1) {
            // startup issue with min 1x1 size on wpf: 
            new_Rect.Width = 2; 
        }

         if (new_Rect.Height <= 1) {
            new_Rect.Height = 2; 
         } 

         if (debug_this) {
            MyDebug.DPrint(Global.sprintf("{0}{1}  too:  {2}" , indent , Dynamics.NamedPtr(this) , new_Rect.ToString()));
         }

         // Assigned only after clamping, so myRect never takes a side of 1 or less from this
         // method.
         myRect = new_Rect;

         // Callers can pass noRecalc to skip the layout pass, for example while positioning
         // several views in a row.
         if (!noRecalc) {
            // Re-calculate data that may have been altered and display takes place at end of dlg.
            MyDebug.DPrint_whereFrom(Global.sprintf("{0}this.CalcSizeLayout: {1}" , indent , Dynamics.NamedPtr(this)));
            CalcSizeLayout(indent, eDebug.Turn_Off);
         }

         if (debug_this) {
            DumpAll(indent, 0, true);
         }

         // The refresh is queued as a to-do against UserSpace_VS rather than drawn immediately;
         // noRefresh suppresses it.
         if (!noRefresh) {
            APP.addMyToDo(indent, APP.eToDo.eRefreshMB, APP.UserSpace_VS);
         }

      } // end myMove

   }  // end class MyLogicalView_Stk
}  // end ns FenvaTra
