/*
 * Gives tree elements property access, upward lookups, child-list edits, size and location
 * scaling, and colors derived from attributes. Most lookups climb the _myParent chain: the Get_my*
 * helpers pass a type argument to Get_Parent_ClassType, while Get_myChatMsg and Get_myFactorCell
 * walk the chain by hand with a predicate. Child edits go through MyChildList, and myAddChild
 * chooses between appending, putting the child first, or inserting at an index. Scaling keeps an
 * unscaled baseline in myPreScaledRect, so repeated scaling starts from that baseline instead of
 * building on earlier results. Font and background colors come from _myAttr flags in a fixed
 * order, where later checks overwrite earlier ones.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Drawing2D;



using DebugStuff;

namespace FenvaTra
{
  public abstract partial class MyBase : MyUniveralBase
  {
    #region properties
    /// <summary>
    /// Plain wrapper over the backing field; any value is stored, including null, which
    /// isRepeatable treats as not repeatable.
    /// </summary>
    public MyTouches ButtonClick_Action
    {
      get
      {
        return ____ButtonClick_Action;
      }

      set
      {
        ____ButtonClick_Action = value;
      }
    }

    public bool isRepeatable
    {
      get
      {
        // With no action attached there is nothing to repeat, so this returns false instead of
        // dereferencing null.
        if(ButtonClick_Action == null) { return false; }
        return ButtonClick_Action.Repeatable;
      }
    }

    /// <summary>
    /// Holds the unscaled baseline rectangle that ScaleMySize and ScaleMyLoc read; each assignment
    /// is logged with a deep stack trace when the font-size or location debug flags are on.
    /// </summary>
    public MyRectangle myPreScaledRect
    {
      get
      {
        return ___myPreScaledRect;
      }

      set
      {
        ___myPreScaledRect = value;
        if (APP.Debug_ShowFontSize || APP.___Debug_ShowLoc_x)
        {
          MyDebug.DPrint_whereFrom(Global.sprintf("setting: {0}   for {1}", value.ToString(), Dynamics.NamedPtr_rect(this)), MyDebug.kDeepStack);
        }
      }
    }
    #endregion
      
    // Factors
    public MyEqRow Get_myEqRow(bool debug_this = false)
    {
      // Each of these factor helpers forwards its type and the debug_this flag to
      // Get_Parent_ClassType and returns whatever element of that type it finds from this element
      // upward.
      return  Get_Parent_ClassType<MyEqRow>(this, debug_this);
    }

    public MyEqRowCmt Get_myEqRowCmt(bool debug_this = false)
    {
      return  Get_Parent_ClassType<MyEqRowCmt>(this, debug_this);
    }

    public MyEqRowDrw Get_myEqRowDrw(bool debug_this = false)
    {
      return  Get_Parent_ClassType<MyEqRowDrw>(this, debug_this);
    }

    public MyComment Get_myComment(bool debug_this = false)
    {
      return  Get_Parent_ClassType<MyComment>(this, debug_this);
    }

    public MyRowNote Get_myRowNote(bool debug_this = false)
    {
      return  Get_Parent_ClassType<MyRowNote>(this, debug_this);
    }

    public MyRowButton Get_myRowButton(bool debug_this = false)
    {
      return  Get_Parent_ClassType<MyRowButton>(this, debug_this);
    }
      
    public MyDialogBase Get_myDiag(bool debug_this = false)
    {
      return  Get_Parent_ClassType<MyDialogBase>(this, debug_this);
    }
      
    public MyDiagWinBase Get_myDiagWin(bool debug_this = false)
    {
      return  Get_Parent_ClassType<MyDiagWinBase>(this, debug_this);
    }
      
    public MyLogicalDiagWinBase Get_myLogDiagWin(bool debug_this = false)
    {
      return  Get_Parent_ClassType<MyLogicalDiagWinBase>(this, debug_this);
    }
      
    public MyLogicalDiagBase Get_myLogWin(bool debug_this = false)
    {
      return  Get_Parent_ClassType<MyLogicalDiagBase>(this, debug_this);
    }
      
    public MyToolTip Get_myToolTip(bool debug_this = false)
    {
      return  Get_Parent_ClassType<MyToolTip>(this, debug_this);
    }
      
    public MyDragButton Get_myDragButton(bool debug_this = false)
    {
      return  Get_Parent_ClassType<MyDragButton>(this, debug_this);
    }

    public MyFileEntry Get_myFileEntry(bool debug_this = false)
    {
      return  Get_Parent_ClassType<MyFileEntry>(this, debug_this);
    }

    public MyKey Get_myKey(bool debug_this = false)
    {
      return  Get_Parent_ClassType<MyKey>(this, debug_this);
    }
      
    public MyMenuDialog Get_myMenuDialog(bool debug_this = false)
    {
      return  Get_Parent_ClassType<MyMenuDialog>(this, debug_this);
    }
      
    public MyPage Get_myPage(bool debug_this = false)
    {
      return  Get_Parent_ClassType<MyPage>(this, debug_this);
    }
      
    public MyPageDiag Get_myPageDiag(bool debug_this = false)
    {
      return  Get_Parent_ClassType<MyPageDiag>(this, debug_this);
    }
      
    public MyResizeBar Get_myResizeBar(bool debug_this = false)
    {
      return  Get_Parent_ClassType<MyResizeBar>(this, debug_this);
    }
      
    public MyGrabBar Get_myGrabBar(bool debug_this = false)
    {
      return  Get_Parent_ClassType<MyGrabBar>(this, true);
    }
    
    public MyResizeButton Get_myResizeButton(bool debug_this = false)
    {
      return  Get_Parent_ClassType<MyResizeButton>(this, debug_this);
    }
      
    public MyScrollablePage Get_myScrollablePage(bool debug_this = false)
    {
      return  Get_Parent_ClassType<MyScrollablePage>(this, debug_this);
    }
      
    public MyScrollBar Get_myScrollBar(bool debug_this = false)
    {
      return  Get_Parent_ClassType<MyScrollBar>(this, debug_this);
    }

    public MyScrollContainer Get_myScrollContainer(bool debug_this = false)
    {
      return  Get_Parent_ClassType<MyScrollContainer>(this, debug_this);
    }

    public MySection Get_mySection(bool debug_this = false)
    {
      return  Get_Parent_ClassType<MySection>(this, debug_this);
    }
      
    public MyOp Get_myOp(bool debug_this = false)
    {
      return  Get_Parent_ClassType<MyOp>(this, debug_this);
    }

    public MyTableCell Get_myTableCell(bool debug_this = false)
    {
      return Get_Parent_ClassType<MyTableCell>(this, debug_this);
    }

    public MyTableRow Get_myTableRow(bool debug_this = false)
    {
      return Get_Parent_ClassType<MyTableRow>(this, debug_this);
    }

    public MyTextField Get_myTextField(bool debug_this = false)
    {
      return  Get_Parent_ClassType<MyTextField>(this, debug_this);
    }
    
    public MyView_Stk Get_myView_Stk(bool debug_this = false)
    {
      return  Get_Parent_ClassType<MyView_Stk>(this, debug_this);
    }
      
    public MyView_Stk_Page Get_myView_Stk_Page(bool debug_this = false)
    {
      return  Get_Parent_ClassType<MyView_Stk_Page>(this, debug_this);
    }

    public MyMultiLineTF Get_myMultiLineTF(bool debug_this = false)
    {
      return Get_Parent_ClassType<MyMultiLineTF>(this, debug_this);
    }

    public MyMultiLineStk Get_myMultiLineStk(bool debug_this = false)
    {
      return Get_Parent_ClassType<MyMultiLineStk>(this, debug_this);
    }

    public MyTable Get_myTable(bool debug_this = false)
    {
      return Get_Parent_ClassType<MyTable>(this, debug_this);
    }

    public MyFunction Get_myFunction(bool debug_this = false)
    {
      return Get_Parent_ClassType<MyFunction>(this, debug_this);
    }
    
    public MyComboBase Get_myComboBase(bool debug_this = false)
    {
      return Get_Parent_ClassType<MyComboBase>(this, debug_this);
    }
      
    public MySup Get_mySup(bool debug_this = false)
    {
      return Get_Parent_ClassType<MySup>(this, debug_this);
    }

    public MySub Get_mySub(bool debug_this = false)
    {
      return Get_Parent_ClassType<MySub>(this, debug_this);
    }

    public MySubSup Get_mySubSup(bool debug_this = false)
    {
      return Get_Parent_ClassType<MySubSup>(this, debug_this);
    }
      
    public MyOver Get_myOver(bool debug_this = false)
    {
      return Get_Parent_ClassType<MyOver>(this, debug_this);
    }

    public MyUnder Get_myUnder(bool debug_this = false)
    {
      return Get_Parent_ClassType<MyUnder>(this, debug_this);
    }

    public MyUnderOver Get_myUnderOver(bool debug_this = false)
    {
      return Get_Parent_ClassType<MyUnderOver>(this, debug_this);
    }
      
    public MyMroot Get_myMroot(bool debug_this = false)
    {
      return Get_Parent_ClassType<MyMroot>(this, debug_this);
    }

    public MyFrac Get_myFrac(bool debug_this = false)
    {
      return Get_Parent_ClassType<MyFrac>(this, debug_this);
    }
      
    public MyKeyboard Get_myKeyboard(bool debug_this = false)
    {
      return  Get_Parent_ClassType<MyKeyboard>(this, debug_this);
    }
      
    public MyStack Get_myStack(bool debug_this = false)
    {
      return  Get_Parent_ClassType<MyStack>(this, debug_this);
    }
      
    public MyMultiLineStk Get_NoteField(bool debug_this = false)
    {
      // Searches by element name instead of by type and casts the result; a null result casts to
      // null, but an element of another type makes the cast throw InvalidCastException.
      return (MyMultiLineStk)Get_ParentWithElement(this, "my_row_note");
    }

    /// <summary>
    /// Picks one row-level element from the results of Get_Parents in a fixed order: MyEqRow, then
    /// MyEqRowCmt, then MyEqRowDrw. For example, if both an eqRow and a cmt are found, the eqRow is
    /// returned.
    /// </summary>
    public MyBase Get_my_Row(string indent)
    {
      MyBase retVal = null;
      Get_Parents(indent,
          out MyEqRow eqRow, out MyCell cell, out MyEqRowCmt cmt, out MyEqRowDrw drw, out MyDrawing drawing);

      if (eqRow != null)
      {
        retVal = eqRow;
      }
      else if (cmt != null)
      {
        retVal = cmt;
      }
      else if (drw != null)
      {
        retVal = drw;
      }
      else if (drawing != null)
      {
        // When only a drawing is found, its parent is returned rather than the drawing itself; if
        // nothing matches, the result stays null.
        retVal = drawing._myParent;
      }

      return retVal;
    }

    public MyMenuItem Get_myMenuItem(bool debug_this = false)
    {
      // if probably clicking on a colored box that represents the color,
      // need to find there corresponding text..
      if (this is MyView_Stk &&
        ((MyView_Stk)this).myControl_BitMap != null &&
        ((MyView_Stk)this).myControl_BitMap.myButton != null)
      {
        // Shortcut for a view whose bitmap control carries a button: the menu item comes from that
        // button, and the parent chain is not searched at all.
        return ((MyView_Stk)this).myControl_BitMap.myButton.myMenuItem;
      }

      return Get_Parent_ClassType<MyMenuItem>(this, debug_this);
    }

    public static bool isMyCell(object obj)
    {
      // Returns false for null; otherwise it is a plain type test.
      var ret_val = obj != null && obj is MyCell;
      return ret_val;
    }

    public static bool isMyEqLabel(object obj)
    {
      var ret_val = obj != null && obj is MyEqLabel;
      return ret_val;
    }

    public static bool isMyEqRow(object obj)
    {
      var ret_val = obj != null && obj is MyEqRow;
      return ret_val;
    }

    public static bool isChatMsg(MyBase mb)
    {
      // True only for a MyStack whose isChatMsg flag is set; a null or non-stack element gives
      // false because the is test fails before the flag is read.
      return mb is MyStack && (mb as MyStack).isChatMsg;
    }

    public static bool isFactorCell(MyBase mb)
    {
      // True only when mb is a MyTextField and its isFactorCell flag is set; null gives false
      // because the is test short-circuits the flag read.
      return mb is MyTextField && (mb as MyStack).isFactorCell;
    }

    public MyStack Get_myChatMsg()
    {
      // The walk starts at this element itself, so a chat message asking for its own chat message
      // gets itself back.
      var c = this;
      MyStack ret_val = null;

      while (c != null)
      {
        if (isChatMsg(c))
        {
          ret_val = (MyStack)c;
          break;
        }

        // Climbs one parent per step until a match or the root; the nearest match wins, and null
        // means no element up to the root is a chat message.
        c = c._myParent;
      }

      return ret_val;
    }

    public MyTextField Get_myFactorCell()
    {
      // Same upward walk as Get_myChatMsg, but with isFactorCell as the test; the nearest factor
      // cell wins, and null means none was found.
      var c = this;
      MyTextField ret_val = null;

      while (c != null)
      {
        if (isFactorCell(c))
        {
          ret_val = (MyTextField)c;
          break;
        }

        c = c._myParent;
      }

      return ret_val;
    }

    /// <summary>
    /// Fires each _myOnEdit handler from this element up to the root, innermost first, passing the
    /// same indent and new value to every handler.
    /// </summary>
    public void doAll_OnEdits(string indent, object new_n)
    {
      var _it = this;
      while (_it != null)
      {
        if (_it._myOnEdit != null)
        {
          _it._myOnEdit(indent, new_n);
        }

        // Stops when an element is its own parent; without this check such an element would make
        // the loop run forever.
        if (_it == _it._myParent)
        {
          break;
        }

        _it = _it._myParent;
      }
    }

    /// <summary>
    /// Adds a "+" node to dst, then moves every child of src to the end of dst in their original
    /// order.
    /// </summary>
    public static void addCellContents(string indent, MyBase dst, MyBase src)
    {
      dst.myAddChild(indent, new MyNode(indent, "+", null, false));

      // The moves use an array taken before any child is removed, so detaching children from src
      // does not change what the loop visits.
      var src_array = src.ChildListToArray();
      // When APP.isValid rejects the array, dst only receives the "+" node.
      if (APP.isValid(src_array))
      {
        foreach (var msg in src_array)
        {
          // Each child is detached from src before it is added to dst, so it is never on both
          // lists at once.
          msg.RemoveMe(indent);
          dst.myAddChild(indent, msg);
        }
      }
    }

    /// <summary>
    /// A null element or an attempt to insert this element into itself is ignored. The default
    /// atIdx of 0 puts the child first; index range checks are left to MyChildList.InsertAt.
    /// </summary>
    public void myInsertChildAt(string indent, MyBase lb, int atIdx = 0)
    {
      if (lb != null)
      {
        if (this == lb) { return; }
        MyDebug.DPrint(Global.sprintf("{0}{1} <<== {2}       atIdx: {3}    Count {4}     {5}", 
          indent, Dynamics.NamedPtr_rect(this), Dynamics.NamedPtr_rect(lb), 
          atIdx, Count, myType ));
        MyChildList.InsertAt(lb, atIdx);
      }
    }

    /// <summary>
    /// Inserts the array as a block, keeping its order: inserting [a, b, c] at 2 puts a at 2, b at
    /// 3 and c at 4, because atIdx grows after each insert.
    /// </summary>
    public void myInsertChildAt(string indent, MyBase[] mbArray, int atIdx)
    {
      if (APP.isValid(mbArray))
      {
        foreach (var tmp in mbArray)
        {
          MyDebug.DPrint(Global.sprintf("{0}{1} <<== {2}       atIdx: {3}    Count {4}     {5}",
          indent, Dynamics.NamedPtr_rect(this), Dynamics.NamedPtr_rect(tmp),
          atIdx, Count, myType));

          // A list whose only child is a Space entity is cleared before the insert, so the new
          // content replaces that placeholder instead of sitting next to it.
          if (MyChildList.Count == 1 && MyChildList.First().isEntity(Entity.Space))
          {
            MyDebug.DPrint(Global.sprintf("{0}{1} remove Space", indent, Dynamics.NamedPtr_rect(this), MyChildList.First().namedPtr));
            MyChildList.First().RemoveMe(indent);
          }

          MyChildList.InsertAt(tmp, atIdx++);
        }
      }
    }

    /// <summary>
    /// Ignores a null element and returns when lb or after is this element itself; positioning is
    /// done by MyChildList.InsertAfter.
    /// </summary>
    public void myInsertChildAfter(string indent, MyBase lb, MyBase after)
    {
      if (lb != null)
      {
        if (this == lb) { return; }
        if (this == after) { return; }
        MyDebug.DPrint(Global.sprintf("{0}{1} <<== {2}       after   {3}    Count {4}     {5}",
          indent, Dynamics.NamedPtr_rect(this), Dynamics.NamedPtr_rect(lb), Dynamics.NamedPtr_rect(after),
          Count, myType ));
        MyChildList.InsertAfter(lb, after);
      }
    }

    #region myAddChild
    /// <summary>
    /// Adds lb to this element's child list, choosing where it goes by the target, orientation and
    /// flags. A null element or a self-add does nothing, and any exception is logged rather than
    /// thrown.
    /// </summary>
    public void myAddChild(string indent, MyBase lb, bool insert = false, int original_idx = -1, bool debug_this = false)
    {
      try
      {
        if(this == APP.UserSpace_VS || APP.Debug_WordWrap_1)
        {
          MyDebug.DPrint_whereFrom(Global.sprintf("{0}loading {1}", indent, lb?.namedPtr));
        }

        if (lb != null)
        {
          if (this == lb) 
          {
            if (debug_this)
            {
              MyDebug.DPrint(
                  Global.sprintf("{0}{1} warning:  Attempt to add to self, probably ok due to use_this_stk",
                  indent, Dynamics.NamedPtr(this)));
            }

            return; 
          }

          // The isEclipse flag spreads downward, so a child added to an eclipsed parent becomes
          // eclipsed as well.
          if (this.isEclipse)
          {
            lb.isEclipse = true;
          }

          if (this == APP.UserSpace_VS)
          {
            // if loading, we want system messages after the entity messages
            if (debug_this)
            {
              MyDebug.DPrint_whereFrom(Global.sprintf("{0} {1}  Added too UserSpace_VS ", indent, namedPtr)); 
            }
      
            int add_prior_to_idx = -1;
            for (int i = 0; i < Count; i++)
            {
              var tmp = ChildAt(i);
            }

            if (add_prior_to_idx != -1)
            {
              if (debug_this)
              {
                MyDebug.DPrint(Global.sprintf("{0}{1} before msgs", indent, Dynamics.NamedPtr(lb)));
              }

              MyChildList.InsertAt(lb, add_prior_to_idx);
            }
            else
            {
              if (debug_this)
              {
                MyDebug.DPrint(Global.sprintf("{0}{1} normal", indent, Dynamics.NamedPtr(lb)));
              }

              MyChildList.Add(lb);
            }
          }
          else if ( myOrientation.Equals(eStkDir.Vert_BotUp) | insert)
          {
            // Bottom-up stacks and explicit inserts put the child at original_idx when one is
            // given, for example InsertAt(lb, 3), and at the front for the default -1. Both
            // operands of | are bools, so the result is the same as with ||.
            if (original_idx != -1)
            {
              MyChildList.InsertAt(lb, original_idx);
            }
            else
            {
              MyChildList.AddFirst(lb);
            }
          }
          else
          {
            // In every other case the child is appended at the end.
            MyChildList.Add(lb);
          }

          // Logging starts from the caller's debug_this flag; the global flags can only switch it
          // on, with a separate flag for MyNode children and for all other children.
          var key_debug = debug_this;

          if (lb is MyNode)
          {
            if (APP.Debug_AddChild_nodes)
            {
              key_debug = true;
            }
          }
          else
          {
            if (APP.Debug_AddChild)
            {
              key_debug = true;
            }
          }

          // The log line also shows the ButtonClick_Action of lb's child node, and prints "null"
          // when there is no child node or no action.
          if (key_debug)
          {
            // the context menu puts a button here, which makes this message bctter for 
            // the context menu.
            MyDebug.DPrint_whereFrom(
            Global.sprintf("{0}{1} <<== {2}           Count {3}     {4}   " ,
            indent, Dynamics.NamedPtr(this), Dynamics.NamedPtr(lb),
            Count, myType, 
            lb.GetChild_myNode() != null ?
                lb.GetChild_myNode().ButtonClick_Action != null ?
                    lb.GetChild_myNode().ButtonClick_Action.ToString() : "null" : "null"));
          }
        }
      }
      catch(Exception e)
      {
        // The failure is logged and dumped but not thrown again, so the caller is not told that
        // the child may not have been added.
        MyDebug.DPrint_whereFrom(Global.sprintf("{0}  Failed:    {1} <<== {2}", indent, Dynamics.NamedPtr(this), Dynamics.NamedPtr(lb)));
        Global.DumpException(e);
      }
    }
    #endregion

    /// <summary>
    /// With no element given, every child is cleared. Otherwise only lb is removed and its
    /// List_Im_On back-reference is reset, so it no longer points at a list it has left.
    /// </summary>
    public void Soft_RemoveLayoutChild( string indent, MyBase lb = null)
    {
      if(lb == null)
      {
        MyChildList.Clear(indent);
        return;
      }

      MyChildList.Remove(lb);
      lb.List_Im_On = null;
      return;
    }

    #region scale
    /// <summary>
    /// Captures the current rectangle only once; later calls do nothing, so the baseline stays at
    /// the size before any scaling.
    /// </summary>
    public void SetPreScaledRect(string indent)
    {
      if (this.myPreScaledRect == null)
      {
        myPreScaledRect = new MyRectangle(this.myRect_RO, null);
      }
    }

    /// <summary>
    /// Sets the size to the baseline size times scaler while keeping the current location. Each
    /// dimension has a floor of 2, so a scaled height of 1 becomes 2.
    /// </summary>
    public void ScaleMySize(string indent, float scaler, bool debug_this = false)
    {
      if (this.myPreScaledRect == null)
      {
        SetPreScaledRect(indent);
      }

      // Checked again after SetPreScaledRect, in case it still produced no baseline. A zero-width
      // or zero-height baseline also returns early, leaving the rectangle unchanged.
      if(this.myPreScaledRect == null)
      {
        MyDebug.DPrint_eyeCatcher(Global.sprintf("{0}this.myPreScaledRect == null", indent));
        return;
      }
      else if (this.myPreScaledRect.Width == 0 || this.myPreScaledRect.Height == 0)
      {
        MyDebug.DPrint_eyeCatcher(Global.sprintf("{0}((this.myPreScaledRect.Width == 0) || (this.myPreScaledRect.Height == 0))", indent));
        return;
      }

      var size = new MySize(myPreScaledRect.ToSize());
      var loc = new MyPoint(myRect.ToLoc());

      var scaled_size = size.ScaleBy(scaler);
      this.myRect = new MyRectangle(loc, new MySize(Math.Max(2, scaled_size.Width), Math.Max(2, scaled_size.Height)));

      // Children sizes are scaled from their current values, not from a baseline, so two calls
      // with 2 give four times the size. The int cast truncates, so 15 * 0.5 = 7.5 becomes 7.
      this.setChildrenSize_w(indent, (int)(ChildrenSize_W * scaler));
      this.setChildrenSize_h(indent, (int)(ChildrenSize_H * scaler));
    }

    /// <summary>
    /// Scales the baseline location and keeps the current size. It reads myPreScaledRect directly,
    /// so it depends on SetPreScaledRect or ScaleMySize having run first.
    /// </summary>
    public void ScaleMyLoc(string indent, float scaler, bool debug_this = false)
    {
      var size = new MySize(myRect.ToSize());
      var preloc = new MyPoint(myPreScaledRect.ToLoc());
      this.myRect = new MyRectangle(preloc.ScaleBy(scaler), size);

      if(APP.Debug_ShowLoc(this) || APP.Debug_ShowLoc_x(this) || APP.Debug_ShowLoc_y(this))
      {
        // Only locations away from the origin are logged, which skips the many elements still at
        // 0,0.
        if (this.myX != 0 || this.myY != 0)
        {
          MyDebug.DPrint_whereFrom(Global.sprintf("{0} setting loc: {1} ", indent, Dynamics.NamedPtr_rect(this)), MyDebug.kDeepStack);
        }
      }
    }

    /// <summary>
    /// Backing property for the fixed scaler; every assignment is logged when Debug_FixedSizes is
    /// on.
    /// </summary>
    public float _myFixedScaler
    {
      get
      {
        return ___myFixedScaler;
      }

      set
      {
        if(APP.Debug_FixedSizes)
        {
          MyDebug.DPrint_whereFrom(Global.sprintf("setting to {0}    for {1}", value, namedPtr));
        }
        ___myFixedScaler = value;
      }
    }

    /// <summary>
    /// Sets the fixed scaler on this element only; unlike SetZoomScaler, it does not pass the value
    /// down to children.
    /// </summary>
    public void SetFixedScaler(string indent, float modifier)
    {
      if (APP.Debug_ScalerStuff)
      {
        MyDebug.DPrint_whereFrom(Global.sprintf("{0}setting: {1}  for  {2}", indent, modifier, namedPtr));
      }

      _myFixedScaler = modifier;
    }

    /// <summary>
    /// A MyNode stores the zoom scaler itself. An element with children stores it as a MyStack and
    /// then passes it down to every descendant, while a childless non-node changes nothing.
    /// </summary>
    public void SetZoomScaler(string indent, float modifier)
    {
      if (APP.Debug_ScalerStuff)
      {
        MyDebug.DPrint_whereFrom(Global.sprintf("{0}setting: {1}  for  {2}", indent, modifier, namedPtr));
      }

      if (this is MyNode)
      {
        ((MyNode)this)._myZoomScaler = modifier;
      }
      else if (HasChildren())
      {
        (this as MyStack)._myZoomScaler = modifier;
        var array = ChildListToArray();
        foreach (var child in array)
        {
          child.SetZoomScaler(indent, modifier);
        }
      }
    }
    #endregion

    #region attributes
    // scaling the font has the larger implication so we can view formula in smaller fonts
    // need to have handlers for subnodes and super nodes.
    public void SetAttr_FontScaler(string indent, float scaler)
    {
      // Nodes set the scaler on their own attributes; any other element is treated as a MyStack
      // and passes the value to its children.
      if (this is MyNode)
      {
        _myAttr.setScaler(indent, scaler, this);
      }
      else
      {
        //if we change the font scaler at a more abstract level,
        //we want the nodes to inherit?
        //this shouldn't take the font off of a eqrow, just a row.
        ((MyStack)this).SetChildren_AttrScaler(indent, scaler);
      }
    }

    /// <summary>
    /// Only a node with attributes reports a scaler from Get_FontScaler; every other element
    /// reports 1.
    /// </summary>
    public float GetAttr_FontScaler()
    {
      if( (this is MyNode) && (_myAttr != null))
      {
        return this.Get_FontScaler();
      }

      return 1;
    }
      
    public MyColor fontColor
    {
      get
      {
        return ___fontColor;
      }

      set
      {
        ___fontColor = value;
      }
    }

    /// <summary>
    /// Works out the text color from attributes in rising priority; the result is null when no rule
    /// applies.
    /// </summary>
    public MyColor Get_FontColor(string indent)
    {
      MyColor fontColor = null;
      var attr = _myAttr;

      // here so we can restore. reset kills it.
      if (attr.isDeletedAttr) 
      { 
        // A deleted attribute returns the dimmed color at once, ahead of every other rule,
        // including the temp-node color.
        fontColor = SysConst.kDef_Node_FontColor_Dim;
        return fontColor; 
      }

      // These lines run in order and later ones overwrite earlier ones: a node that is both a unit
      // and atomic gets the atomic-group color, and an inserted flag beats both.
      if (this.isNode_Units || this.isNode_Base || this.isNode_EUnits || this.isNode_BUnits) { fontColor = SysConst.kDef_Node_FontColor_Units; }
      if (this.isNode_Atomic) { fontColor = SysConst.kDef_Node_FontColor_AtomicGrp; }
      if (attr.inserted) { fontColor = MySettings.Node_FontColor_Inserted; }

      // A hyperlink forces color 2 and skips both the numbered color flags and the explicit
      // fontColor.
      if (APP.isValid(attr.hyperlink))
      {
        fontColor = SysConst.kDef_FontColor_2;
      }
      else
      {
        // When several numbered flags are set, the last one wins, so fontColor4 beats fontColor1.
        // A non-null explicit fontColor then beats all of these flags.
        if (attr.fontColor1) { fontColor = SysConst.kDef_FontColor_1; }
        if (attr.fontColor2) { fontColor = SysConst.kDef_FontColor_2; }
        if (attr.fontColor3) { fontColor = SysConst.kDef_FontColor_3; }
        if (attr.fontColor4) { fontColor = SysConst.kDef_FontColor_4; }

        if (this.fontColor != null) { fontColor = this.fontColor;  }
      }

      // Temp nodes are always drawn in GhostWhite unless they are deleted, whatever was chosen
      // above.
      if (isNode_Temp) { fontColor = MyColors.GhostWhite; }

      return fontColor;
    }

    /// <summary>
    /// Starts at 1 and multiplies by the comment scaler only when the comment flag is set.
    /// </summary>
    public float Get_FontScaler()
    {
      float fontScaler = 1;
      var attr = _myAttr;

      if (attr.comment) { fontScaler *= SysConst.kDef_Comment_Scaler; }


      return fontScaler;
    }
    #endregion

    #region color
    /// <summary>
    /// Returns the background color. skip_backColor_2 turns true only when a palette color or the
    /// highlight was chosen in the non-label branch.
    /// </summary>
    public MyColor Get_BackColor(out bool skip_backColor_2)
    {
      skip_backColor_2 = false;
      MyColor ret_val = null;

      if (this is MyEqLabel)
      {
        // A label takes its background from its row: LeftCell for MyEqRow, Comment for MyEqRowCmt,
        // Drawing for MyEqRowDrw. The inner out flag is dropped, so a label's own skip flag stays
        // false.
        if (this._myParent is MyEqRow)
        {
          ret_val = ((MyEqRow)this._myParent).LeftCell.Get_BackColor(out bool unused);
        }

        if (this._myParent is MyEqRowCmt)
        {
          ret_val = ((MyEqRowCmt)this._myParent).Comment.Get_BackColor(out bool unused);
        }

        if (this._myParent is MyEqRowDrw)
        {
          ret_val = ((MyEqRowDrw)this._myParent).Drawing.Get_BackColor(out bool unused);
        }
      }
      else
      {
        // The palette colors are checked in an if-else chain, so only the first set flag counts:
        // color_1 beats color_2, and so on down to the highlight.
        if (_myAttr.isColor_1)
        {
          ret_val = SysConst.kDef_BackColor_1;
          skip_backColor_2 = true;
        }
        else if (_myAttr.isColor_2)
        {
          ret_val = SysConst.kDef_BackColor_2;
          skip_backColor_2 = true;
        }
        else if (_myAttr.isColor_3)
        {
          ret_val = SysConst.kDef_BackColor_3;
          skip_backColor_2 = true;
        }
        else if (_myAttr.isColor_4)
        {
          ret_val = SysConst.kDef_BackColor_4;
          skip_backColor_2 = true;
        }
        else if (_myAttr.isColor_5)
        {
          ret_val = SysConst.kDef_BackColor_5;
          skip_backColor_2 = true;
        }
        else if (_myAttr.isHighlightAttr)
        {
          ret_val = SysConst.kDef_BackColor_Highlight;
          skip_backColor_2 = true;
        }

        // Each later rule overwrites the earlier ones: comment red, then the selection color, then
        // the copied color. For example, color_2 plus isCopied gives the copied color, while
        // skip_backColor_2 stays true.
        if (_myAttr.comment) { ret_val = MyColors.Red; }

        if (_myAttr.isSelected)
        {
          // While any shape-drawing mode is active, the selection color is not applied, so a
          // selected element keeps the color chosen above.
          if (!APP.doSelectShape &&
              !APP.doBrackBot && !APP.doLineBot && !APP.doBrackTop &&
              !APP.doEllipse &&
              !APP.doRectangle &&
              !APP.doNoteLeader && !APP.doLine
             )
          {
            ret_val = MySettings.Node_BackColor_Selected;
          }
        }

        if (_myAttr.isCopied) { ret_val = MySettings.Node_BackColor_Copied; }

        // The element's own background is used only when no rule above produced a color.
        if (ret_val == null) { ret_val = _myBackgroundColor; }
      }

      return ret_val;
    }
    #endregion

    #region sequences
    /// <summary>
    /// Visits this element first and then each child in depth-first order, loading sequence data
    /// for every element whose sequence passes APP.isValid. The indent grows by three spaces per
    /// level for the debug output.
    /// </summary>
    public void find_SeqMBs_recur(string indent)
    {
      if (APP.Debug_Undo)
      {
        MyDebug.DPrint(Global.sprintf("{0} {1}        {2}", indent, namedPtr, this.get_mySequence()));
      }

      if (APP.isValid(this.get_mySequence()))
      {
        OpMenuSequence.loadSeqMBs(indent, this.get_mySequence(), this);
      }

      if (HasChildren())
      {
        var e_value = new MyForEach<MyBase>(this.ChildListToArray()); 
        while (e_value.inRange)
        {
          e_value.current.find_SeqMBs_recur(indent + "   ");
          e_value.next();
        }
      }
    }

    /// <summary>
    /// Returns the attribute's sequence, or an empty string when the element has no attributes.
    /// </summary>
    public string get_mySequence()
    {
      if (this._myAttr == null)
      {
        return "";
      }
      else
      {
        return this._myAttr.sequence;
      }
    }
    /// <summary>
    /// Without attributes the value is silently not stored, so a later get_mySequence returns an
    /// empty string.
    /// </summary>
    public void set_mySequence(string value)
    {
      if (APP.Debug_Undo)
      {
        MyDebug.DPrint_whereFrom(Global.sprintf("{0}  set Sequence:   {1}",
          Dynamics.NamedPtr(this), value == null ? "-null-" : value.ToString()));
      }

      if (this._myAttr != null)
      {
        this._myAttr.sequence = value;
      }
    }
    #endregion

    #region misc helpers
    /// <summary>
    /// Only a MyNode can match; string == compares the text by value.
    /// </summary>
    public bool isNodeEqual(string uChar)
    {
      if (this is MyNode)
      {
        if (((MyNode)this).myUChar == uChar)
        {
          return true;
        }
      }

      return false;
    }

    public string BaseExtraStuff()
    {
      var ret_val = "";
      return ret_val;
    }

    // used in RelinquishAllControllScreens
    public static int getPhysViewsCnt(MyView_Stk view)
    {
      return 0;
    }

    /// <summary>
    /// Checks whitespace, then math split characters, then control splits, stopping at the first
    /// true result; the retVal guards skip the later checks once one has succeeded.
    /// </summary>
    public bool isSplitHere()
    {
      var retVal = false;

      if (retVal != true) { retVal = this.isWhiteSpace(); }
      if (retVal != true) { retVal = this.isMathSplitChar(); }
      if (retVal != true) { retVal = this.isControllSplit(); }

      return retVal;
    }

    /// <summary>
    /// True only for a node that has an entity and whose entity is NewLine; any other element gives
    /// false.
    /// </summary>
    public bool isLineBreak()
    {
      var retVal = false;

      if (this is MyNode)
      {
        var mn = (MyNode)this;
        if (mn.myEntity != null)
        {
          retVal = mn.isEntity(Entity.NewLine);
        }
      }

      return retVal;
    }

    public bool isWhiteSpace()
    {
      var retVal = false;

      if (this is MyNode) 
      {
        // Looks only at the first character of myUChar, so it expects a non-empty string.
        retVal = char.IsWhiteSpace(((MyNode)this).myUChar[0]);
      }

      return retVal;
    }

    public bool isMathSplitChar()
    {
      var retVal = false;

      if (this is MyNode) 
      {
        var mn = ((MyNode)this);

        if(mn.myEntity != null)
        {
          // Plus, minus and invisible-times entities count as break points inside math text.
          if (mn.myEntity == Entity.plus || mn.myEntity == Entity.minus || mn.myEntity == Entity.InvisibleTimes)
          {
            retVal = true;
          }
        }
      }

      return retVal;
    }

    public bool isControllSplit()
    {
      var retVal = false;

      // Every MyTextField counts as a split point, whatever it contains.
      if (this is MyTextField) { retVal = true; }

      return retVal;
    }
    #endregion



    // Dump interfaces

    public static void DumpControl(string indent, MyView_Stk _this_, bool top = true)
    {
      // A null view does nothing; the banner line is printed only for the top-level call.
      if (_this_ == null) { return; }

      if (top)
      {
        MyDebug.DPrint(Global.sprintf("{0}  {1}  {2} ====================== DumpAll ====================================================",  indent, _this_.ASCII_Math, Dynamics.NamedPtr_rect(_this_) ));
      }

      var pnt = _this_.Dump_Location(indent);

      string my_string = Dynamics.NamedPtr(_this_);

      if (_this_.List_Im_On != null) 
      {
        // An element that records a list must actually be found on that list, or the assert fires.
        MyDebug.DoAssert(_this_.List_Im_On.IndexOf(_this_) != -1, "MUST be on own list here");
      }
    }

    /// <summary>
    /// Pads s0 on the right to at least 90 characters and adds a space, then appends the array
    /// entries with no separators. Longer strings are not cut, and a rejected array adds nothing
    /// after the padding.
    /// </summary>
    static private string myFormatStrs(string s0, string[] ary)
    {
      System.Text.StringBuilder sb = new System.Text.StringBuilder();

      sb.AppendFormat("{0,-90} ", s0);

      if(APP.isValid(ary))
      {
        foreach (var tmp in ary) { sb.Append(tmp); }
      }

      return sb.ToString();
    }
  }
}
