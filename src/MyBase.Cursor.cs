/*
 * Handles rubber-band selection over a layout tree and over drawn shapes, along with the hit tests
 * it relies on. SelectNodesInRect clears the live selection and records the band, building it from
 * two endpoint elements when none is given. It then walks the children recursively, shifting the
 * band into each child's coordinates and marking every child it touches. Next, the owning stack
 * widens the selection so that a math construct such as a fraction, root or script is taken whole
 * when only part of it is selected together with something outside it. A refresh is queued at the
 * end. Drawings use a separate path that tests each drawn shape against the band.
 */
using DebugStuff;
using System;
using System.Linq;
using System.Windows.Forms;

namespace FenvaTra
{
  public partial class MyBase
  {

    /// <summary>
    /// Does nothing when the page has no selection or when shift is held, which keeps a
    /// non-contiguous selection. Otherwise hasFunction widens the selection. The result is false on
    /// every path, so callers see changes only through the selection state.
    /// </summary>
    public bool ForceContigousSel(string indent, MyPage page, bool shifted, bool debug_this)
    {
      bool returnVal = false;

      MyLinkedList<MyLinkedList<MyBase>> lists;
      if (APP.DD__haveSelections(indent, out lists, page))
      {

        if (shifted)
        {
          MyDebug.DPrint($"{indent} shifted  allow non-contiguous selections ");
          return returnVal;
        }

        // Created fresh for each call, so each enclosing construct is recorded at most once during
        // this pass.
        MyLinkedList<MyBase> handledFunc_List = new MyLinkedList<MyBase>("");

        hasFunction(indent, lists, handledFunc_List);
      }
      return returnVal;
    }

    public bool hasFunction(
       string indent,
       MyLinkedList<MyLinkedList<MyBase>> lists,
       MyLinkedList<MyBase> handledFunc_List,
       bool debug_this = false)
    {

      bool returnVal = false;

      MyDebug.DPrint($"{indent} =============================================================================================================");
      MyDebug.DPrint($"{indent} =============================================================================================================");
      // Every selected element is tested against each listed construct name; the result is true if
      // any check selected a whole construct.
      foreach (MyLinkedList<MyBase> nl in lists.ToArray())
      {
        foreach (MyBase mb in nl.ToArray())
        {
          if (mb.funcCheck(indent, lists, handledFunc_List, "mtable"))
            returnVal = true;
          if (mb.funcCheck(indent, lists, handledFunc_List, "msup"))
            returnVal = true;
          if (mb.funcCheck(indent, lists, handledFunc_List, "msup_nc"))
            returnVal = true;
          if (mb.funcCheck(indent, lists, handledFunc_List, "msub"))
            returnVal = true;
          if (mb.funcCheck(indent, lists, handledFunc_List, "msubsup"))
            returnVal = true;
          if (mb.funcCheck(indent, lists, handledFunc_List, "mover"))
            returnVal = true;
          if (mb.funcCheck(indent, lists, handledFunc_List, "munder"))
            returnVal = true;
          if (mb.funcCheck(indent, lists, handledFunc_List, "mover"))
            returnVal = true;
          if (mb.funcCheck(indent, lists, handledFunc_List, "munderover"))
            returnVal = true;
          if (mb.funcCheck(indent, lists, handledFunc_List, "mroot"))
            returnVal = true;
          if (mb.funcCheck(indent, lists, handledFunc_List, "mfrac"))
            returnVal = true;
          if (mb.funcCheck(indent, lists, handledFunc_List, "mstacked"))
            returnVal = true;
        }
        MyDebug.DPrint($"{indent} =============================================================================================================");
      }
      MyDebug.DPrint($"{indent} =============================================================================================================");
      MyDebug.DPrint($"{indent} =============================================================================================================");
      return returnVal;
    }

    public bool funcCheck(
      string indent,
      MyLinkedList<MyLinkedList<MyBase>> lists,
      MyLinkedList<MyBase> handledFunc_List,
      string element,
      bool debug_this = false)
    {
      bool returnVal = false;
      // Finds the ancestor whose XML element name matches; when there is no such ancestor, there
      // is nothing to widen.
      MyBase sup = Get_ParentWithElement(this, element);
      if (sup != null)
      {
        // The Contains check keeps the handled list free of duplicates when several selected
        // elements share one construct.
        if (!handledFunc_List.Contains(sup))
          handledFunc_List.Add(sup);

        // Evaluated before the selection test, so it runs for every matching construct; the as
        // cast yields null when the construct is not a MyStack.
        var chkLL = MyStack.chkSG_ChildrenSelected(indent, sup as MyStack);
        // Selects the whole construct recursively when the selection reaches outside it or the
        // children check reports true.
        if (haveSelectionNotIn(indent, lists, sup) || chkLL)
        {
          MyDebug.DPrint($"{indent} Selecting part of a 'function' and something else. get all of it.");
          sup.setIsSelected_recur(indent);
          returnVal = true;
        }
      }
      return returnVal;
    }

    /// <summary>
    /// Wraps the base of this element's MySup in parentheses when that base holds more than one
    /// node and does not end in a digit, so a base of a+b becomes (a+b). The result is false in
    /// every case.
    /// </summary>
    public bool funcCheck_autoParens(string indent,
      string element,
      bool debug_this = false)
    {
      bool returnVal = false;
      MySup sup = this.Get_mySup();
      if (sup != null)
      {
        int cnt = sup._base.numberOfNodes(indent);
        if (cnt > 1)
        {
          MyLinkedList<MyNode> _nds_LL = new MyLinkedList<MyNode>("");
          sup._base.getListOfNodes(indent, _nds_LL, true);

          if (APP.isValid(_nds_LL, 1))
            if (!_nds_LL.Last().isNumber_Digit)
            {
              // if not already parenthesized
              if (!_nds_LL.First().isLPar || !_nds_LL.Last().isRPar)
              {
                MyBase lpar = ML.MakeFromXml(indent, ML.mo(Entity.lpar), false);
                MyBase rpar = ML.MakeFromXml(indent, ML.mo(Entity.rpar), false);

                // Index 0 places the left parenthesis before the first node; the right one is
                // appended after the last.
                sup._base.myAddChild(indent, lpar, true, 0);
                sup._base.myAddChild(indent, rpar);
              }
            }
        }
      }
      return returnVal;
    }

    /// <summary>
    /// Returns true as soon as any selected element has no ancestor with mb's element name, or has
    /// a different one. It returns false only when every selected element lies inside mb, which
    /// includes the case where the lists are empty.
    /// </summary>
    public bool haveSelectionNotIn(string indent, MyLinkedList<MyLinkedList<MyBase>> lists, MyBase mb, bool debug_this = false)
    {
      foreach (MyLinkedList<MyBase> nl in lists.ToArray())
      {
        foreach (MyBase n in nl.ToArray())
        {
          MyBase sup = Get_ParentWithElement(n, mb._myXmlElement);
          if (sup == null)
            return true;

          if (sup != mb)
            return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Selects between two elements by passing no band and no shift, so the band is built from the
    /// positions of those two elements.
    /// </summary>
    public bool SelectNodesInRect(
      string indent,
      MyBase mb1,
      eCursorLoc mb1_cursor,
      MyBase mb2,
      bool noRefresh,
      bool debug_this)
    {
      return
      SelectNodesInRect(indent, null, mb1, mb1_cursor, mb2, false, noRefresh, debug_this);
    }

    public bool SelectNodesInRect(
      string indent,
      MyRectangle _rect_MouseMove,
      MyBase mb1,
      eCursorLoc mb1_cursor,
      MyBase mb2,
      bool shifted,
      bool noRefresh,
      bool debug_this)
    {
      debug_this = false;
      APP.DD__setSource_SelList(indent, null);
      // Pops until the list is empty, clearing each previously selected element and its
      // descendants before the new band is applied.
      while (MyBase.LiveSelection_List.Count != 0)
      {
        var mb = MyBase.LiveSelection_List.Pop();
        mb.clrIsSelected_recur(indent, null, true);
      }
      // Null corners are stored when selecting between two elements.
      APP.setselectionRect_TopLt(indent, _rect_MouseMove?.TopLeft);
      APP.setselectionRect_BotRt(indent, _rect_MouseMove?.BottomRight);

      debug_this = APP.Debug_Selection || debug_this;

      if (_rect_MouseMove == null)
      {
        if (debug_this)
        {
          MyDebug.DPrint($"{indent}ActivePanning: call SelectNodesInRect between 2 nodes: {Dynamics.NamedPtr(mb1)} : {Dynamics.NamedPtr(mb2)}");
        }
      }
      else
      {
        if (debug_this)
        {
          MyDebug.DPrint($"{indent}ActivePanning: call SelectNodesInRect in _rect_MouseMove: {_rect_MouseMove?.ToString()}");
        }
      }

      bool returnVal = false;
      MyView_Stk stk = this.Get_myView_Stk();
      if (stk != null)
      {
        // Builds the band as the bounding box of both endpoints, so mb1 and mb2 must be non-null
        // here. Example: mb1 at (10,20) sized 30x12 and mb2 at (50,18) sized 8x14 give x 10, right
        // 58, y 18 and bottom 32. The rectangle is therefore (10,18,48,14).
        if (_rect_MouseMove == null)
        {
          if (debug_this)
          {
            MyDebug.DPrint($"{indent}Here: A.1");
          }
          bool clamped = false;
          MyPoint ptm1 = CalcLoc_Recurse(indent, mb1, mb1.myTopLeft, ref clamped);
          MyPoint ptm2 = CalcLoc_Recurse(indent, mb2, mb2.myTopLeft, ref clamped);
          int mb1_add_w = mb1.myW;
          int mb2_add_w = mb2.myW;
          // A stack with the cursor on its left edge contributes only that edge, so its width is
          // not added to the right bound.
          if (mb1 is MyStack)
          {
            if (mb1_cursor == eCursorLoc.Left)
            {
              mb1_add_w = 0;
            }
          }
          MyPoint pt1 = new MyPoint(ptm1.X + mb1_add_w, ptm1.Y + mb1.myH);
          MyPoint pt2 = new MyPoint(ptm2.X + mb2_add_w, ptm2.Y + mb2.myH);
          int x = Math.Min(ptm1.X, ptm2.X);
          int right = Math.Max(pt1.X, pt2.X);
          int y = Math.Min(ptm1.Y, ptm2.Y);
          int bottom = Math.Max(pt1.Y, pt2.Y);
          _rect_MouseMove = new MyRectangle(x, y, right - x, bottom - y);
        }
        int _x = _rect_MouseMove.X;
        int _y = _rect_MouseMove.Y;
        int _w = _rect_MouseMove.W;
        int _h = _rect_MouseMove.H;

        if (debug_this)
        {
          MyDebug.DPrint($"{indent}  ======================== _Rect_MouseMove: {_rect_MouseMove?.ToString()}");
        }
        MyRectangle temp = _rect_MouseMove;
        // The stack then widens what was selected into whole constructs, using mb1's page; when a
        // band is given without mb1, that step is skipped.
        returnVal = __SelectInRect_Recurse(indent, temp, debug_this);
        if (mb1 != null)
          stk?.ForceContigousSel(indent, mb1.Get_myPage(), shifted, debug_this);
      }
      // The refresh is queued even when no stack was found.
      APP.addMyToDo(indent, APP.eToDo.eRefreshMB, this.Get_myView_Stk());
      return returnVal;
    }
    private bool __SelectInRect_Recurse(string indent, MyRectangle _rect_MouseMove,
      bool debug_this = false, bool top = true)
    {

      // The outermost call moves the band into this element's own coordinates; recursive calls
      // receive a band that the caller has already shifted.
      if (top)
      {
        MyPoint myRel = _rect_MouseMove.ToLoc() - this.myLoc_Copy;
        _rect_MouseMove = new MyRectangle(myRel, _rect_MouseMove.ToSize());
      }
      bool returnVal = false;

      MyCell parentCell = this.Get_myCell();

      if (debug_this)
      {
        MyDebug.DPrint($"{indent} this: {this.namedPtr}    count: {this.Count}     rect: {_rect_MouseMove.ToString()}");
      }
      if (this.Count != 0)
      {
        MyBase[] chldLst = this.ChildListToArray();

        foreach (MyBase lb in chldLst)
        {
          if (debug_this)
          {
            MyDebug.DPrint($"{indent}{Dynamics.NamedPtr(this),-40}       ForEach: check: {Dynamics.NamedPtr_rect(lb)}    rect: {_rect_MouseMove.ToString()}");
          }

          // Labels, grab bars and resize bars are never selected by a band.
          if (!(lb is MyEqLabel) &&
            !(lb is MyGrabBar) &&
            !(lb is MyResizeBar) &&
            (lb.IntersectsWith(_rect_MouseMove)))
          {
            if (debug_this)
            {
              MyDebug.DPrint($"{indent}{Dynamics.NamedPtr(this),-40}       ForEach: IntersectsWith lb: {Dynamics.NamedPtr_rect(lb)}    rect: {_rect_MouseMove.ToString()}");
            }
            eSelectType selType = eSelectType.selected;
            bool debug_the_Set = false;
            // Fence nodes are selected together with all their contents. Other children are marked
            // alone, and their own children are then tested one by one below.
            if (lb is MyNode && (lb as MyNode).isAFenceNode(indent))
              lb.DoSetSelected_Recur(indent, selType, debug_the_Set);
            else
              lb.DoSetSelected(indent, selType, debug_the_Set);

            if (lb.Count != 0)
            {
              // Example: a band at (40,30) and a child at (25,10) give a band at (15,20) in the
              // child's coordinates.
              MyPoint myRel = _rect_MouseMove.ToLoc() - lb.myLoc_Copy;
              if (debug_this)
              {
                MyDebug.DPrint($"{indent}{namedPtr,-40}       ForEach: new rel_pt: {myRel.ToString()}    lb.myLoc_Copy: {lb.myLoc_Copy.ToString()}");
              }

              MyRectangle rel_rect = new MyRectangle(myRel, _rect_MouseMove.ToSize());
              bool _top = false;
              if (lb.__SelectInRect_Recurse(indent + " -- ", rel_rect, debug_this, _top))
              {
                returnVal = true;
              }
            }
          }
        }


        // Once its children are marked, a table checks whether the band covered it as a whole.
        if (this is MyTable)
        {
          (this as MyTable).checkSel_WholeTable(indent);
        }
      }
      return returnVal;
    }

    /// <summary>
    /// Selects drawn shapes under the band and refreshes this element whether or not any shape was
    /// hit.
    /// </summary>
    public bool SelectNodesIn_Drawing(string indent, MyRectangle _rect_MouseMove)
    {
      bool retVal = __SelectIn_Drawing(indent, _rect_MouseMove);
      APP.RefreshMe(indent + "_8_::", this);
      return retVal;
    }

    private bool __SelectIn_Drawing(string indent, MyRectangle _rect_MouseMove)
    {
      bool debug_this = false;
      bool retVal = false;

      MyDrawing drawing = this.Get_myDrawing();
      // Previously selected shapes are cleared first, so the band replaces the shape selection
      // instead of extending it.
      drawing?.Sel_DrawnShapes__Clr(indent);

      MyPoint pt = CalcLogical_LocOffset(indent, drawing as MyBase);

      // Moves the band into the drawing's coordinates by subtracting its logical offset; a band at
      // (100,80) with a drawing offset of (60,50) tests shapes at (40,30).
      MyRectangle shft_rect_mouseMove = new MyRectangle((_rect_MouseMove.loc - pt), _rect_MouseMove.ToSize());
      if (drawing != null)
      {
        APP.setSelected_Drawing(indent, drawing);

        if (drawing.Count != 0)
        {
          foreach (MyBase lastFirst in drawing.ChildListToArray())
          {
            if (debug_this)
            {
              MyDebug.DPrint($"{indent}{Dynamics.NamedPtr(lastFirst),-40} check if IntersectsWith: {shft_rect_mouseMove.ToString()}");
            }
            // Only MyDrawnShape children can be selected; any other child is skipped.
            if (lastFirst is MyDrawnShape)
            {
              if (debug_this)
              {
                MyDebug.DPrint($"{indent} is {shft_rect_mouseMove.ToString()}  in this shape {Dynamics.NamedPtr_rect(lastFirst)}");
              }
              ShapeCursor shapeCursor;
              // Hit testing is left to Is_In_Cursor; the cursor kind it reports is not used here.
              if ((lastFirst as MyDrawnShape).Is_In_Cursor(indent, shft_rect_mouseMove, out shapeCursor))
              {
                if (debug_this)
                {
                  MyDebug.DPrint($"{indent}{Dynamics.NamedPtr(lastFirst),-40} IntersectsWith: {shft_rect_mouseMove.ToString()}");
                }

                drawing.Selected_DrawnShapes__Add(indent, lastFirst);
              }
            }
            else
            {
              if (debug_this)
              {
                MyDebug.DPrint($"{indent} not a MyDrawnShape: {lastFirst.namedPtr}");
              }
            }
          }
        }
        else
        {
          if (debug_this)
          {
            MyDebug.DPrint($"{indent} drawing is empty");
          }
        }
      }
      else
      {
        if (debug_this)
        {
          MyDebug.DPrint($"{indent} drawing is null");
        }
      }
      return retVal;
    }

    /// <summary>
    /// Both this test and Is_In use myRect, so the rectangle or point must be in the coordinates
    /// that myRect is expressed in.
    /// </summary>
    public bool IntersectsWith(MyRectangle rect)
    {
      return this.myRect.IntersectsWith(rect);
    }

    public bool Is_In(
      string indent,
      MyPoint pt)
    {
      bool returnVal = this.myRect.Is_In(pt);
      return returnVal;
    }

    /// <summary>
    /// Forwards to the fuller overload and discards the shape cursor it reports.
    /// </summary>
    public object Is_InChild(
        string indent,
        MyPoint pt,
        ref MyPoint rel_pt_out,
        bool force_first,
        bool doingFreeDraw,
        bool doingFreeDraw_erase,
        bool debug_this)
    {
      object _my = Is_InChild(indent, pt, ref rel_pt_out, out ShapeCursor shapeCursor, force_first, doingFreeDraw, doingFreeDraw_erase, debug_this);
      return _my;
    }
  }
}
