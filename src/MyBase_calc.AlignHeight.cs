/*
 * Sizes and positions the children of a layout element along the vertical axis. AlignChild_h first
 * finds the tallest child that should set the row height, then gives stretchy or sibling-matched
 * children a height and vertically centres the rest. It then records the children's total height
 * with margins and may shrink this element to it. Last, it runs two passes that only ever grow
 * heights: bracket pairs take the height of what lies between them, and nodes with match-max
 * characters take the height of the nodes beside them. The other methods are separate recursive
 * passes that centre children vertically, lay out drawings, and shrink the children of a
 * horizontal stack.
 */
using DebugStuff;
using System;
using System.Linq;
using static FenvaTra.ML;
namespace FenvaTra {
  public abstract partial class MyBase : MyUniveralBase {

    /// <summary>
    /// Returns the content height plus top and bottom margins, for example tallest child 30 with
    /// myMargins.Height 2 gives 34.
    /// </summary>
    public int AlignChild_h(string indent, bool debug_this) {
      // get max child height, match parent grand children heights (the stretchy ones that can't be less)
      debug_this = false;
      if (debug_this) {
        DebugStuff.MyDebug.DPrint_whereFrom(DebugStuff.Global.sprintf("{0}{1,-40} Align my children heights:", indent, Dynamics.NamedPtr_rect(this)), DebugStuff.MyDebug.kNoTrim);
      }
      string current_indent = indent; indent += "  ";
      int max_h = 0;                        // max height of child - keeps track of tallest child
      int max_h_all = 0;                    // max height of child including the right node
      int myHeightNotRN_h = 0;           // max height of child minus the right node (altered if right node is left brace)
      MyBase[] kidArray;

      // First pass: only non-scrollable children count toward the heights.
      MyForEach<MyBase> each_child = new MyForEach<MyBase>(ChildListToArray());
      while (each_child.inRange) {
        MyBase child = each_child.current;
        if (!child.isScrollable) {
          if (child is MyNode) {
            MyNode kid_node = child as MyNode;
            // Stretch characters, entity icons and nodes that match their right sibling's height
            // are left out, because they take their height from the row instead of setting it.
            if (ML.isStretchChar(kid_node.myUChar) == false && kid_node.MatchSibling_h_Right == false && kid_node.isEntityIcon() == false) {
              if (debug_this) {
                DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1,-40} max_h: {2}   NOT A STRETCH CHAR", indent, Dynamics.NamedPtr_rect(child), max_h));
              }
              max_h = Math.Max(max_h, child.myHeight);
              myHeightNotRN_h = Math.Max(myHeightNotRN_h, child.myHeight);
            }
          } else {
            if (debug_this) {
              DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1,-40} myHeightNotRN_h: {2}   max_h: {3}", indent, Dynamics.NamedPtr_rect(child), myHeightNotRN_h, max_h));
            }
            // Any non-node child, a row note included, can raise max_h, but only non-note children
            // raise myHeightNotRN_h.
            if (!(child is MyRowNote)) {
              myHeightNotRN_h = Math.Max(myHeightNotRN_h, child.myHeight);         // dont pass on the max height for right node
            }
            max_h = Math.Max(max_h, child.myHeight);
            if (debug_this) {
              DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1,-40} new max_h: {2}   ", indent, Dynamics.NamedPtr(child), max_h));
            }
          }
          if (debug_this) {
            DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1,-40} max_h: {2}", indent, Dynamics.NamedPtr_rect(child), max_h));
          }
        }
        each_child.next();
      }

      indent = current_indent;
      // so that right node doesnt determine the height for the whole stk
      if (this is MyCell && (this as MyCell).isRightCell) { max_h_all = max_h; max_h = myHeightNotRN_h; }
      if (debug_this) {
        DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1,-40} Align my children heights too: {2}", indent, Dynamics.NamedPtr_rect(this), max_h));
      }

      // then make all children the same height
      indent = current_indent + "  ";
      kidArray = ChildList().ToArray(); // local array because matching could change the number of children
      if (APP.isValid(kidArray)) {
        foreach (MyBase kid in kidArray) {
          MyNode kid_node = null;
          if (kid is MyNode) {
            kid_node = (MyNode)kid as MyNode;
          }
          // This right sibling is looked up for any kid, node or not, and a later rule may replace
          // it.
          bool is_MatchSibling_R = kid.MatchSibling_h_Right;
          MyBase sibling = is_MatchSibling_R ? kid.NextImmedSibling_Right(indent) : null;
          MyBase siblingLeft = null;
          if (debug_this) {
            DebugStuff.MyDebug.DPrint(Global.sprintf("{0} is_MatchSiblingRight: {1}  max_h: {2}  node: {3} ", indent, is_MatchSibling_R, max_h, Dynamics.NamedPtr_rect(kid_node)));
          }

          // new_h stays 0 unless a rule below gives it a value, and 0 means "do not resize, only
          // centre". A drawing keeps its own height (calc_XYWHs, or as the user sized it): it sets
          // the row's height and does not follow it.
          if (kid.myHeight != max_h && !(kid is MyDrawing)) {
            // Drawings and kids already at max_h skip all resizing and centring.
            int new_h = 0;
            if (kid.isMatchedSib_Height) {
              new_h = max_h;
              if (debug_this) {
                DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1,-40} isMatchedSib_Height  {2}", indent, Dynamics.NamedPtr_rect(kid), max_h));
              }
            } else if (kid_node != null) {
              // For nodes the right sibling is looked up again, now also from the character table
              // myMatchSibling_r, and the left one from myMatchSibling_l.
              sibling = (ML.myMatchSibling_r.Contains(kid_node.myUChar) || kid_node.MatchSibling_h_Right) ? kid_node.NextImmedSibling_Right(indent) : null;
              if (debug_this) {
                if (ML.myMatchSibling_l.Contains(kid_node.myUChar) || kid_node.MatchSibling_h_Left) {
                  DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1,-40} myMatchSibling_l.Contains  {2}", indent, Dynamics.NamedPtr_rect(kid), max_h));
                }
              }
              if (debug_this) {
                MyBase left_sib = kid_node.NextImmedSibling_Left(indent);
                DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1,-40} node.NextImmedSibling_Left  ", indent, Dynamics.NamedPtr_rect(left_sib)));
              }
              siblingLeft = (ML.myMatchSibling_l.Contains(kid_node.myUChar) || kid_node.MatchSibling_h_Left) ? kid_node.NextImmedSibling_Left(indent) : null;
            }
            if (debug_this && sibling != null) {
              DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1,-40} sibling right: max_h {2}", indent, Dynamics.NamedPtr_rect(sibling), max_h));
            }
            if (debug_this && siblingLeft != null) {
              DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1,-40} sibling left:  max_h {2}", indent, Dynamics.NamedPtr_rect(siblingLeft), max_h));
            }
            // A sibling whose myH is 0 gives nothing, so new_h keeps its earlier value.
            if (sibling != null) {
              new_h = (sibling.myH != 0) ? sibling.myH : new_h;
              if (debug_this) {
                DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1,-40} match sibling right's height: new_h {2}", indent, Dynamics.NamedPtr_rect(kid), new_h));
              }
            }
            // The left sibling is applied second, so when both exist and have a height, the left
            // one wins.
            if (siblingLeft != null) {
              new_h = (siblingLeft.myH != 0) ? siblingLeft.myH : new_h;
              if (debug_this) {
                DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1,-40} match sibling left's height: new_h {2}", indent, Dynamics.NamedPtr_rect(kid), new_h));
              }
            }
            // With no sibling to copy, non-nodes and stretchy nodes or entity icons take max_h,
            // while other nodes keep new_h at 0 and fall through to centring.
            if (siblingLeft == null && sibling == null) {
              if (kid_node != null) {
                if (ML.myStretchChars.Contains(kid_node.myUChar) || kid_node.isEntityIcon()) {
                  new_h = max_h;
                  if (debug_this) {
                    DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1,-40} match parent's height {2}", indent, Dynamics.NamedPtr_rect(kid), max_h));
                  }
                }
              } else {
                new_h = max_h;
              }
            }
            // Width defaults to the current width, so stretch characters and right-matching nodes
            // stretch only vertically.
            if (new_h > 0) {
              int new_w = kid.myWidth;
              if (kid is MyNode) {
                MyNode size_node = kid as MyNode;
                // Other nodes, and entity icons always, scale width by the same ratio, e.g. 10
                // wide by 20 high set to 30 high gives ratio 1.5 and width 15.
                if (!(ML.isStretchChar(size_node.myUChar) || is_MatchSibling_R) || size_node.isEntityIcon()) {
                  float ratio = (float)new_h / (float)size_node.myHeight;
                  new_w = (int)(ratio * size_node.myWidth);
                  if (debug_this) {
                    DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1,-40} keep aspect ratio w: {2}", indent, Dynamics.NamedPtr_rect(kid), new_w));
                  }
                }
              }
              kid.setMySize_MinChk(indent, new MySize(new_w, new_h));
              if (debug_this) {
                DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1,-40} set new height: w:h {2}:{3}", indent, Dynamics.NamedPtr_rect(kid), new_w, new_h));
              }
            } else if (kid.Not_VerticallyCentered) {
              // Integer division truncates: max_h 30 and height 19 give y 5.
              int new_y = (max_h - kid.myHeight) / 2;
              if (!kid.skipCalc_XY) {
                kid.myLoc_Y = new_y;
              }
              if (debug_this) {
                DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1,-40} center vertically: new_y {2}", indent, Dynamics.NamedPtr_rect(kid), new_y));
              }
            }
          }
        }
      }
      indent = current_indent;
      // now set my new height to match that of the my new max_height
      max_h = max_h + (myMargins.Height * 2);  // acct for Margins top and bottom, so recur in positiononing and in calc_HVs
      if (debug_this) {
        DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1,-40} max_h: {2}  add in margin for top/bottom", indent, Dynamics.NamedPtr_rect(this), max_h));
      }
      // max_h here includes the margins; ChildrenSize_H is read back right after and may differ
      // from it.
      setChildrenSize_h(indent, max_h);
      // This element is only ever shrunk here, never grown, and only when the children size is
      // above 1.
      if (ChildrenSize_H > 1 && myHeight > ChildrenSize_H) {
        if ((this is MyCell) && (this as MyCell).isRightCell) {
          if (debug_this) {
            DebugStuff.MyDebug.DPrint_whereFrom(Global.sprintf("{0} my right cell: {1}", indent, namedPtr_rect), MyDebug.kDeepStack);
          }
          // max_h_all was taken before the margins were added, so a right cell shrinks to its
          // tallest child, row note included, with no margin.
          Set_Height(indent, max_h_all);
          if (debug_this) {
            DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1,-40} change my hieght to match children: {2}", indent, Dynamics.NamedPtr_rect(this), max_h_all));
          }
        } else {
          Set_Height(indent, ChildrenSize_H);
          if (debug_this) {
            DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1,-40} change my hieght to match children: {2}", indent, Dynamics.NamedPtr_rect(this), ChildrenSize_H));
          }

        }
      }
      if (debug_this) {
        DumpAll(indent + "after align_h: ");
      }
      // These run after this element's own height is set, so the heights they raise do not feed
      // back into max_h.
      MatchParen_H(indent, debug_this);
      MatchMaxSiblings_all(indent, debug_this);
      return max_h;
    }
    /// <summary>
    /// Right-side matching runs before left-side matching, so a left pass can see heights the right
    /// pass just raised.
    /// </summary>
    private void MatchMaxSiblings_all(string indent, bool debug_this = false) {
      MatchMaxSiblings_right(indent, debug_this);
      MatchMaxSiblings_left(indent, debug_this);
    }
    private void MatchMaxSiblings_left(string indent, bool debug_this = false) {  // default is to match max siblings from left to right
      MyForEach<MyBase> each_child = new MyForEach<MyBase>(ChildListToArray());
      while (each_child.inRange) {
        MyBase a_child = each_child.current;
        if (a_child is MyNode && ML.isMatchMax_Left((a_child as MyNode).myUChar)) {
          if (debug_this) {
            DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1,-40} Match the max height of all nodes/stks to left", indent, a_child.namedPtr));
          }
          bool kRight = false;
          // A match-max node only grows: a smaller result, or 0 when nothing follows it, leaves it
          // as it is.
          int new_max = getMaxHeight_from(indent, a_child, kRight, debug_this);
          if (new_max > a_child.myH) {
            a_child.Set_Height(indent, new_max);
          }
        }
        // The indent grows on every child, not only on the matched ones, so nesting in the trace
        // deepens along the row.
        indent = indent + "  ";
        each_child.next();
      }
    }
    private void MatchMaxSiblings_right(string indent, bool debug_this = false) {
      MyForEach<MyBase> each_child = new MyForEach<MyBase>(ChildListToArray());
      while (each_child.inRange) {
        MyBase a_child = each_child.current;
        if (a_child is MyNode && ML.isMatchMax_Right((a_child as MyNode).myUChar)) {
          if (debug_this) {
            DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1,-40} Match the max height of all nodes/stks to right", indent, a_child.namedPtr_rect));
          }
          bool kRight = true;
          int new_max = getMaxHeight_from(indent, a_child, kRight, debug_this);
          if (new_max > a_child.myH) {
            a_child.Set_Height(indent, new_max);
          }
        }
        indent = indent + "  ";
        each_child.next();
      }
    }
    /// <summary>
    /// Returns the largest myH among the children visited after _lb, in the iterator's order for
    /// the given direction, with _lb itself left out; it returns 0 if _lb is not found or nothing
    /// follows it.
    /// </summary>
    private int getMaxHeight_from(string indent, MyBase _lb, bool kRight, bool debug_this = false) {

      int max_h_inner = 0;
      bool found_lb = false;
      if (kRight) {
        MyForEach<MyBase> each_child = new MyForEach<MyBase>(ChildListToArray(), false, -1);
        while (each_child.inRange) {
          MyBase a_child = each_child.current;
          // Going right, a row note or row button ends the scan, so trailing annotations do not
          // count; the left scan has no such stop.
          if (a_child is MyRowNote || a_child is MyRowButton) {
            break;
          }
          // found_lb is tested before it is set, which is what leaves _lb out of its own maximum.
          if (found_lb) {
            max_h_inner = Math.Max(a_child.myH, max_h_inner); if (debug_this) {
              DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1,-40} max_h: {2}", indent, a_child.namedPtr, max_h_inner));
            }
          }
          if (a_child == _lb) {
            found_lb = true;
            if (debug_this) {
              DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1,-40} Found It: ", indent, a_child.namedPtr));
            }
          }
          each_child.next();
        }
      } else {    // kLeft
        // The only difference from the right branch is the iterator's second argument, true here
        // and false there.
        bool kLeft = true;
        MyForEach<MyBase> each_child = new MyForEach<MyBase>(ChildListToArray(), kLeft, -1);
        while (each_child.inRange) {
          MyBase a_child = each_child.current;
          if (found_lb) {
            max_h_inner = Math.Max(a_child.myH, max_h_inner);
            if (debug_this) {
              DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1,-40} max_h: {2}", indent, a_child.namedPtr, max_h_inner));
            }
          }
          if (a_child == _lb) {
            found_lb = true;
            if (debug_this) {
              DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1,-40} Found It: ", indent, a_child.namedPtr));
            }
          }
          each_child.next();
        }
      }
      return max_h_inner;
    }


    /// <summary>
    /// Each bracket kind gets a fresh list, so an open paren is never paired with a closing brace
    /// or bracket.
    /// </summary>
    private void MatchParen_H(string indent, bool debug_this = false) {
      MyLinkedList<MatchedEntities> list = new MyLinkedList<MatchedEntities>();
      // try parens
      MatchParen_H(indent, Entity.lpar, Entity.rpar, list, debug_this);
      // try braces
      list = new MyLinkedList<MatchedEntities>();
      MatchParen_H(indent, Entity.lbrace, Entity.rbrace, list, debug_this);
      // try brackets
      list = new MyLinkedList<MatchedEntities>();
      MatchParen_H(indent, Entity.lbrack, Entity.rbrack, list, debug_this);
    }
    /// <summary>
    /// Pairs left and right entities among this stack's children, and in nested stacks through the
    /// shared list, then sets each complete pair to the height of the tallest child between them.
    /// </summary>
    private void MatchParen_H(string indent, ML.EntityPair leftEnt, ML.EntityPair rightEnt, MyLinkedList<MatchedEntities> list, bool debug_this = false) {
      // idea is to make the heigh of this paren pair the max height within parens if more than one item
      if (!(this is MyStack)) { // some things that are not stacks but need to stop parent search
        return;
      }
      if (this is MySection || this is MyPage || this is MyPageDiag || this is MyEqLabel
        || this is MyEqRow || this is MyEqRowCmt || this is MyEqRowDrw || this is MyRowNote) {
        return;
      }
      indent = indent + "  ";
      MyForEach<MyBase> each_child = new MyForEach<MyBase>(ChildListToArray(), false, -1);
      while (each_child.inRange) {
        MyBase child = each_child.current;
        if (debug_this) {
          DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1,-40} Check:  {2}", indent, Dynamics.NamedPtr(this), child.namedPtr));
        }
        if (child is MyNode) {
          if ((child as MyNode).isEntity(leftEnt)) {
            // Each opening entity is added with no partner yet, in the order met.
            list.Add(new MatchedEntities(child, null));
            if (debug_this) {
              DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1,-40} Found Left:  {2}", indent, Dynamics.NamedPtr(this), child.namedPtr)); ;
            }
          } else if ((child as MyNode).isEntity(rightEnt)) {
            // A closing entity with nothing open ends this call before any resizing, so no pair in
            // this stack gets sized.
            if (list.Count == 0) {
              if (debug_this) {
                DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1,-40} Mismatched:  {2}       list.Count: {3}", indent, Dynamics.NamedPtr(this), child.namedPtr, list.Count)); ;
              }
              return;
            }
            // Walks back from the newest entry to the nearest one still lacking a right, so nested
            // pairs close innermost first.
            int lastLeft = list.Count - 1;
            MatchedEntities me = null;
            for (; lastLeft >= 0; lastLeft--) {
              me = list.AtIndex(lastLeft);
              if (me.right == null) {
                break;
              }
            }
            if (me != null) {
              me.right = child;
              if (debug_this) {
                DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1,-40} Found Right:  {2}", indent, Dynamics.NamedPtr(this), child.namedPtr));
              }
            } else {
              if (debug_this) {
                DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1,-40} Mismatched {2}   no empty found, all already contain a RightEnt", indent, Dynamics.NamedPtr(this), child.namedPtr));
              }
              return;
            }
          }
        } else if (child.HasChildren()) {
          // The same list is passed down, so a nested stack sees entries opened earlier; the
          // nested call returns only from itself on a mismatch.
          child.MatchParen_H(indent + "   ", leftEnt, rightEnt, list, debug_this);
        }
        each_child.next();
      }
      if (debug_this) {
        DebugStuff.MyDebug.DPrint(Global.sprintf("{0} here list.Count:  {1}", indent, list.Count));
      }
      // Only entries with both members are sized.
      foreach (MatchedEntities matched in list) {
        if (!(matched.left == null || matched.right == null)) {
          if (debug_this) {
            DebugStuff.MyDebug.DPrint(Global.sprintf("{0} matched.left:  {1}", indent, matched.left.namedPtr));
          }
          int max_h_inner = 0;
          bool found_one_in_between = false;
          // The scan uses this stack's direct children, so a pair whose left member sits in a
          // nested stack finds nothing here and is not resized.
          MyForEach<MyBase> each_child2 = new MyForEach<MyBase>(ChildListToArray(), false, -1);
          while (each_child2.inRange) {
            MyBase mb = each_child2.current;
            if (debug_this) {
              DebugStuff.MyDebug.DPrint(Global.sprintf("{0} mb:  {1}", indent, mb.namedPtr));
            }
            // Children are measured only after the left member; if the right member is not a
            // direct child, the scan runs to the last child.
            if (found_one_in_between) {
              if (debug_this) {
                DebugStuff.MyDebug.DPrint(Global.sprintf("{0} found one in between parens:  {1}", indent, mb.namedPtr));
              }
              if (debug_this) {
                DebugStuff.MyDebug.DPrint(Global.sprintf("{0} max_h_inner {1}    mb.myH:  {2}", indent, max_h_inner, mb.myH));
              }
              if (matched.right == mb) {
                break;
              } else if (max_h_inner < mb.myH) {
                max_h_inner = mb.myH;
              }
            } else if (matched.left == mb) {
              found_one_in_between = true;
            }
            each_child2.next();
          }
          // Both members get the same height, e.g. contents 18 and 24 high between "(" and ")"
          // make both 24.
          if (max_h_inner > 1) {
            matched.left.Set_Height(indent, max_h_inner);
            matched.right.Set_Height(indent, max_h_inner);
          }
        }
      }
    }
    private void CenterChild_v_recur(string indent, bool debug_this) {
      // The debug flag comes from APP.Debug_Keyboards, so the argument passed in is ignored.
      debug_this = APP.Debug_Keyboards;
      if (debug_this) {
        DebugStuff.MyDebug.DPrint_whereFrom(Global.sprintf("{0}{1,-40} Center my children vertically:", indent, Dynamics.NamedPtr_rect(this)), false);
      }
      string current_indent = indent; indent += "    ";
      MyForEach<MyBase> each_child = new MyForEach<MyBase>(ChildListToArray(), false, -1);
      while (each_child.inRange) {
        MyBase child = each_child.current;
        // Only children of a left-to-right stack that are not top- or bottom-aligned and not
        // docked at the bottom are centred.
        if (myOrientation == eStkDir.Horz_LeftRight &&
          (child.myVertAlign != eVertAlign.Bottom && child.myVertAlign != eVertAlign.Top) &&
          (child.isDocked_Bottom != true)
          ) {
          int myParentHeight = child._myParent.myH;
          if (child.myHeight != myParentHeight) {
            // The offset uses the parent's myH, e.g. parent 40 and child 25 give y 7, the 7.5
            // truncated.
            int new_y = (myParentHeight - child.myHeight) / 2;
            if (!child.skipCalc_XY) {
              child.myLoc_Y = new_y;
            }
            if (debug_this) {
              DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1,-40} center vertically: new_y {2}", indent, Dynamics.NamedPtr_rect(child), new_y));
            }
          } else {
            if (!child.skipCalc_XY) {
              child.myLoc_Y = 0;
            }
            if (debug_this) {
              DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1,-40} center vertically: new_y {2}", indent, Dynamics.NamedPtr_rect(child), 0));
            }
          }
        }
        // Recursion reaches every child with children, whatever this stack's orientation, so
        // vertical stacks are walked but do not centre their own children.
        if (child.HasChildren()) {
          child.CenterChild_v_recur(indent + "   |", debug_this);
        }
        each_child.next();
      }
      indent = current_indent;
    }
    /// <summary>
    /// Drawings lay out their own elements; cells and equation rows are skipped here, and so is
    /// everything inside them. Returns true if a drawing's height changed (a new grid spacing).
    /// </summary>
    private bool CalcDrawing_XYs(string indent, bool debug_this) {
      bool resized = false;
      if (debug_this) { DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1,-40} Layout drawing cells/lines: {2}", indent, Dynamics.NamedPtr_rect(this), Count)); }
      string current_indent = indent;
      indent = current_indent + "    ";
      MyForEach<MyBase> each_child = new MyForEach<MyBase>(ChildListToArray());   
      while (each_child.inRange) {
        MyBase child = each_child.current;
        if (debug_this) { DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1,-40} In Loop: {2}", indent, Dynamics.NamedPtr_rect(child), child.Count)); }
        if (child is MyDrawing) {
          // The height is saved first so that a change made by calc_XYWHs can be detected.
          int h = child.myH;
          (child as MyDrawing).calc_XYWHs(indent, child as MyDrawing);
          resized |= child.myH != h;
        } else if (child is MyCell || child is MyEqRow || child is MyEqRowCmt) {
          // Do Nothing
        } else if (child.HasChildren()) {
          // Results from nested stacks are combined with OR, so one resized drawing anywhere below
          // makes the whole call return true.
          resized |= child.CalcDrawing_XYs(indent + "   |", debug_this);
        }
        each_child.next();
      }
      indent = current_indent;
      return resized;
    }
    /// <summary>
    /// Clamps each child of a horizontal stack to this stack's height minus top and bottom margins,
    /// and returns true if any child changed.
    /// </summary>
    private bool ShrinkChild_h_horz(string indent, bool debug_this) {
      bool wasChanged = false;
      // Drawings keep their own sizes and report no change.
      if (this is MyDrawing) return wasChanged;
      DebugStuff.MyDebug.DoAssert(myOrientation == eStkDir.Horz_LeftRight, "only check horizontal stacks here: " + Dynamics.NamedPtr(this));

      string current_indent = indent;
      indent = indent + "    ";

      int max_w = 0;
      MyForEach<MyBase> each_child = new MyForEach<MyBase>(ChildListToArray());
      while (each_child.inRange) {
        MyBase child = each_child.current;
        if (debug_this) {
          DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1}   child: {2}", indent, Dynamics.NamedPtr_rect(this), Dynamics.NamedPtr_rect(child)));
        }
        // With no room left inside the margins nothing is clamped, so a zero or negative inner
        // height never reaches a child.
        if ((myHeight - (myMargins.Height * 2)) > 0) {
          // Math.Min means children are only shrunk: inner height 34 turns a 50-high child into 34
          // and leaves a 20-high child at 20.
          int new_h = Math.Min((myHeight - (myMargins.Height * 2)), child.myHeight);
          // Only a true return from Set_Height_aspectChk marks a change.
          if (child.Set_Height_aspectChk(indent, new_h)) {
            if (debug_this) {
              DebugStuff.MyDebug.DPrint(Global.sprintf("{0}h: {1}   for {2}      {3}    fixed: '{4}'", indent, new_h, Dynamics.NamedPtr_rect(child), namedPtr, _fixed_Size));
            }
            wasChanged = true;
          }
        }
        max_w = max_w + child.myW;
        each_child.next();
      }
      indent = current_indent;
      return wasChanged;
    }
  }
}
