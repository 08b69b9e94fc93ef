/*
 * Inserts a node or stack at the editor cursor: it checks what is being inserted, resolves the
 * active node, and finds the enclosing container (row note, comment, cell, drawing or floating
 * comment) that will be laid out and refreshed. A row-wrapper element is unwrapped, and each child
 * goes through the same method recursively, with saving and layout held back until all children
 * are placed. Otherwise the element takes its font type and size from its surroundings. It then
 * replaces an empty box, or goes before or after the active node, and the cursor is moved to a
 * placeholder box or to the new element. The shared ActiveNode, New_ActiveNode, PageChanged and
 * CurrentTypedStr state is updated along the way, and the page's undo list gets snapshots before
 * and after the change unless skipSave is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Management;
using DebugStuff;
using static DebugStuff.Global;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.Devices;
using System.Reflection.Emit;
using System.Security.Policy;
using System.Numerics;
using PdfSharp.Drawing;
using MathNet.Numerics.Statistics;
using PdfSharp.Fonts;
using System.Runtime.CompilerServices;
using PdfSharp.Drawing.BarCodes;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;


namespace FenvaTra {
   public static partial class APP {

      /// <summary>
      /// Returns the container stack that received the insert, or null when the element is
      /// row-level, there is no active node or section, there is no container, or the active node
      /// sits in a multi-line stack; emptyBox_Cursor is filled in when null and becomes the next
      /// cursor.
      /// </summary>
      private static MyStack __do_InsertAtCursor(string indent, MyBase new_n, MyBase thisActiveNode,
         ref MyBase emptyBox_Cursor, bool strip_row_wrapper, bool leaveActiveNode, bool skipSave = false, bool noCalc = false, bool skipRefresh = false, bool top = true) {
         // Local copy of the flag; it gates the placement prints below.
         bool debug = Debug_InsertAt;
         // Kept so indent can be rebuilt from the caller's prefix later, after recursive calls
         // have lengthened it.
         string indentEntering = indent;
         // The font debug flags are saved before Debug_FontsAtInsert may force them on.
         bool saveFontDef = __Debug_FontDefs;
         bool saveShowFontSize = __Debug_ShowFontSize;

         if (Debug_FontsAtInsert) {
            __Debug_FontDefs = true;
            __Debug_ShowFontSize = true;
         }

         testing = true;

         if (Debug_InsertAt) new_n.DumpAll(indent + "new_n: ");

         // Row-level containers cannot be inserted inside a row; the method returns before
         // touching any state, so the document is unchanged.
         if (new_n is MyEqRow || new_n is MyEqRowCmt || new_n is MyEqRowDrw || new_n is MyEqLabel ||
            new_n is MyRowNote) {
            MyDebug.DPrint_whereFrom(sprintf("{0}invalid paste elements", indent));
            new_n.DumpAll(indent + "Invalid: ");
            return null;
         }

         MyStack inputStk = null;
         // Clears the typed-string buffer so partly typed text is not carried into the insert.
         CurrentTypedStr = "";

         // An explicit thisActiveNode wins over a pending New_ActiveNode; the pending one is then
         // cleared so it is not applied a second time.
         if (thisActiveNode != null) {
            setActiveNode(indent, thisActiveNode);
         } else if (New_ActiveNode != null) {
            setActiveNode(indent, (MyBase)New_ActiveNode);
         }

         setNew_ActiveNode(indent, null);

         if (ActiveNode == null) {
            if (Debug_InsertAt) MyDebug.DPrint_eyeCatcher(sprintf("{0}ActiveNode is null", indent));
            return null;
         }

         // Remembers the node under the cursor before insertion; it is the candidate for removal
         // when it is an empty box or a lone dash.
         MyBase saveActiveNode = ActiveNode;

         // The previous print state is returned so Restore_DebugDPrints can put it back.
         bool saved__debug_DPrint = MyDebug.Enable_DebugDPrints(indent);

         //---------------------------------------------------
         MyStack sel_cell = null;



         // Every enclosing container of the active node is found in one call; any of the outputs
         // may be null.
         ActiveNode.Get_Parents(indent, out MyPage active_myPage, out MySection sl_sec,
                             out MyEqRow  sl_eqrow, out MyComment sl_cmt, out MyRowNote sl_rownote,
                             out MyCell sl_cell,
                             out MatrixCell sl_whole_GridCell,
                             out MyFloatCmt sl_float,
                             out MyDrawing sl_drawing);

         // Priority is row note, comment, cell, drawing, then floating comment, so for a cell
         // inside a comment the comment becomes the container.
         if (sl_rownote != null) {
            sel_cell = sl_rownote;
         } else if (sl_cmt != null) {
            sel_cell = sl_cmt;
         } else if (sl_cell != null) {
            sel_cell = sl_cell;
         } else if (sl_drawing != null) {
            sel_cell = sl_drawing;
         } else if (sl_float != null) {
            sel_cell = sl_float;
         }

         // Without a section the insert stops before any tree or undo change.
         if (sl_sec == null) {
            if (Debug_InsertAt) MyDebug.DPrint_eyeCatcher(sprintf("{0}No section, bail with ActiveNode: {1}", indent, ActiveNode.NamedPtr()));
            return null;
         }

         if (sel_cell == null) {
            MyDebug.DPrint_eyeCatcher(sprintf("{0}No selected cell:     new_n: {1}   active node:  {2} ", indent,
               new_n.NamedPtr(), ActiveNode.NamedPtr()));
            return null;
         }

         // Captured before insertion; the final layout uses them when no container stack is
         // returned.
         MyLogicalDiagBase sl_md = sel_cell.Get_myLogDiagWin(false);
         MyView_Stk sl_vstk = sel_cell.Get_myView_Stk(false);


         //
         // ====================================================================
         //
         MyMultiLineStk active_myMultiLineStk = ActiveNode.Get_myMultiLineStk(false);
         // The page is re-read from the container, and this page gets the permission check and
         // undo snapshots.
         active_myPage = sel_cell.Get_myPage(false);
         MyPageDiag active_myPageDiag = sel_cell.Get_myPageDiag(false);
         MyPage ActiveNode_myPage = ActiveNode.Get_myPage(false);

         if (Debug_Undo) MyDebug.DPrint(sprintf("{0}                    page:  {1}", indent, active_myPage?.namedPtr));
         if (Debug_Undo) MyDebug.DPrint(sprintf("{0} ActiveNode.Get_myPage():  {1}", indent, ActiveNode.Get_myPage()?.namedPtr));
         //
         // ====================================================================
         //

         if (new_n is MyStack) {
            // The incoming stack's wrappers are processed first, so the wrapper test below only
            // sees new_n itself.
            bool debugRmMrow = false;
            (new_n as MyStack).Remove_mrow_wrappers(indent);

            if (debugRmMrow) new_n.DumpAll(indent + "Remove_mrow_wrappers: ");
         }

         // When the caller gave no target, the first EmptyBox inside new_n becomes the cursor
         // target, so after inserting a template the cursor lands in its box.
         if (emptyBox_Cursor == null) {
            emptyBox_Cursor = MyBase.Get_ChildWithEntity(new_n, Entity.EmptyBox);
         }

         // A wrapper with zero children has nothing to unwrap, so it goes through the normal
         // insert path as an element.
         if (strip_row_wrapper && new_n.Count == 0) { //--- can't have a row-wrapper with no children, do not strip off its not an empty sting
            strip_row_wrapper = false;
            if (Debug_InsertAt) MyDebug.DPrint_eyeCatcher(sprintf("{0}strip_row_wrapper = false;", indent));
         } else if (strip_row_wrapper || new_n._myXmlElement == "mrow_wrapper") {
            if (skipSave == false) {
               active_myPage?.Page_UndoXmlList_Append(indent);
            }

            if (Debug_InsertAt) MyDebug.DPrint(sprintf("{0}have mrow_wrapper, strip it off:  {1}     ascii: '{2}'", indent, new_n.namedPtr,
               new_n.ASCII_Math));


            MyStack rtn_stk = null;
            MyView_Stk cell_vstk;
            int cell_h;

            bool inLeaveActiveNodeState = leaveActiveNode;
            // An array copy is iterated because RemoveMe detaches each child from new_n during the
            // loop.
            foreach (MyBase nn in new_n.ChildListToArray()) {
               nn.RemoveMe(indent);

               if (Debug_InsertAt) MyDebug.DPrint(sprintf("{0}inside mrow_wrapper:  {1} ", indent, nn.namedPtr));

               // Each child insert runs with saving, layout and refresh held back; this branch
               // does one save and one layout after the loop.
               bool _skipSave = true;
               bool _noCalc = true;
               bool _skipRefresh = true;

               // Each placed child becomes the next anchor, and from the second child on the
               // children are inserted after it. For children a, +, b: a goes in per the caller's
               // mode, + after a, and b after +, keeping their order.
               MyBase nextActiveNode = nn;
               if (Debug_InsertAt) MyDebug.DPrint(sprintf("{0}nextCursor to set after insert:  {1}", indent, nextActiveNode.namedPtr));


               // strip_row_wrapper is false here, so a child is unwrapped only if it carries the
               // wrapper tag itself.
               rtn_stk = __do_InsertAtCursor(indent + "----", nn, thisActiveNode, ref emptyBox_Cursor, false,
                           inLeaveActiveNodeState, skipSave:_skipSave, noCalc:_noCalc, skipRefresh:_skipRefresh, top:false);

               thisActiveNode = nextActiveNode;
               if (Debug_InsertAt) MyDebug.DPrint(sprintf("{0}thisActiveNode:  {1}", indent, thisActiveNode?.namedPtr));

               inLeaveActiveNodeState = true;
            }


            // The second snapshot is taken after all children are placed; with the first it
            // brackets the paste in the undo list.
            if (skipSave == false) {
               active_myPage?.Page_UndoXmlList_Append(indent);

               DoAutoSave_Local(indent);

               PageChanged = getTopmostPageDiag();
            } else {
               MyDebug.DPrint_whereFrom(sprintf("{0} Skip the save", indent));
            }


            //
            // figure out new sizes, one part at a time.
            //
            if (Debug_InsertAt) MyDebug.DPrint(sprintf("{0} here DD:  ", indent));
            // The container height is compared before and after its own layout; the larger
            // view-stack layout runs only when the height changed.
            cell_vstk = sel_cell.Get_myView_Stk(false);
            cell_h = sel_cell.myH;
            if (Debug_InsertAt) MyDebug.DPrint(sprintf("{0} here EE:  ", indent));
            sel_cell.CalcSizeLayout(indent);
            if (cell_h != sel_cell.myH) {
               if (Debug_InsertAt) MyDebug.DPrint(sprintf("{0} here FF:  ", indent));
               cell_vstk?.CalcSizeLayout(indent);
            }

            if (Debug_InsertAt) MyDebug.DPrint(sprintf("{0} here GG:  ", indent));

            // The container from the last child's insert, or null if no child was inserted.
            return rtn_stk;
         }



         //========================== NOTE ====================================================
         // GET the font-def from the parent node/  for example to be in super script so have a sub-script allow
         // a 2-script-script

         MyStack ActiveParent_n;
         // The cast requires the active node's parent to be a stack.
         ActiveParent_n = (MyStack)ActiveNode._myParent;

         // First rule: when the active node is a stack with a font def and the new stack's type is
         // Default, a non-default parent type replaces it.
         bool insNodeHasFntDefs = false;
         // **********************************************
         // use the active-node's fontDef: IF one, if node-is-stack then get font-def, might be null
         //
         if (ActiveNode is MyStack && ((ActiveNode as MyStack)._myStkFontDef != null) &&
             new_n is MyStack && (new_n as MyStack)._myStkFontDef?.fontType == eFontType.Default &&
             ActiveParent_n._myStkFontDef != null && ActiveParent_n._myStkFontDef.fontType != eFontType.Default) {
            (new_n as MyStack)._myStkFontDef.fontType = ActiveParent_n._myStkFontDef.fontType;
            insNodeHasFntDefs = true;
         }
         //
         // ************************************************
         //
         if (insNodeHasFntDefs == false) {
            // Otherwise the font type comes from the enclosing cell, or from the enclosing comment
            // if there is no cell.
            MyStack parent = ActiveParent_n.Get_myCell(false);

            if (parent == null) {
               parent = ActiveParent_n.Get_myComment(false);
            }

            if (parent != null) {

               // A stack without a FontDef gets one at the default node size, so the type can be
               // set on it.
               if (new_n is MyStack) {
                  if ((new_n as MyStack)._myStkFontDef == null) {
                     (new_n as MyStack)._myStkFontDef = new FontDef(SysConst.kDef_Node_FontSize, eFontType.Default, null);
                  }

                  // A cell has no font of its own unless one was set on it.
                  if (parent._myStkFontDef != null)
                     (new_n as MyStack)._myStkFontDef.fontType = parent._myStkFontDef.fontType;
               } else if (new_n is MyNode) {
                  // For a node, the container's font def is used, looking at most one level up
                  // when it is null.
                  FontDef myFontDef = parent._myStkFontDef;
                  while (myFontDef == null) {
                     if (parent._myParent == null) break;
                     parent = (MyStack)parent._myParent;
                     myFontDef = parent._myStkFontDef;
                     break;
                  }

                  if (myFontDef != null) {
                     // A node with no def gets a copy, not the container's instance; an existing
                     // def keeps its size and changes only its type.
                     if ((new_n as MyNode)._myFontDef == null) {
                        (new_n as MyNode)._myFontDef = new FontDef(myFontDef);
                     } else {
                        (new_n as MyNode)._myFontDef.fontType = myFontDef.fontType;
                     }
                  }
               }
            }
         }

         // By default the container is the return value and the target of layout; it is nulled
         // below for multi-line stacks.
         inputStk = sel_cell;

         //
         // use this, then override with comment or rr ======================================================================
         //
         int inputFontSize = 0;

         if (ActiveParent_n._myStkFontDef != null)
            inputFontSize = ActiveParent_n._myStkFontDef.fontSize;

         bool commentAbove = false;


         // On refusal the container is returned without inserting. Font changes already made to
         // new_n stay, but the tree and undo list are untouched.
         if (!MyForms.Form_Editor.CheckHavePermission(indent, active_myPage)) return inputStk;

         // These row-level ancestors decide which font size overrides the parent's.
         MyRowNote rowNote = sel_cell.Get_myRowNote(false);
         MyEqRowCmt myEqRowCmt = sel_cell.Get_myEqRowCmt(false);
         MyEqRow myEqRow = sel_cell.Get_myEqRow(false);

         if (myEqRow == null) {
            myEqRowCmt = sel_cell.Get_myEqRowCmt(false);
         }

         // The pre-insert snapshot is taken only when a page diagram exists; recursive children
         // skip it and rely on the wrapper's snapshots.
         if (skipSave == false && active_myPageDiag != null) {
            active_myPage?.Page_UndoXmlList_Append(indent);
            PageChanged = getTopmostPageDiag();
         }

         // Precedence is row note constant, then row comment size, then the container's size. A
         // row note always uses kDef_RowNote_FontSize even if the cell has its own size.
         if (rowNote != null) {
            inputFontSize = SysConst.kDef_RowNote_FontSize;
         } else if (myEqRowCmt != null && myEqRowCmt._myStkFontDef != null) {
            inputFontSize = myEqRowCmt._myStkFontDef.fontSize;
         } else if (sel_cell._myStkFontDef != null) {
            inputFontSize = sel_cell._myStkFontDef.fontSize;
         }


         // A null container sends the final layout to the section or view branch, and the method
         // then returns null.
         if (active_myMultiLineStk != null) {
            inputStk = null;
         }

         if (Debug_Undo) MyDebug.DPrint(sprintf("{0}page:  {1}", indent, active_myPage.namedPtr));

         if (Debug_Undo) MyDebug.DPrint(sprintf("{0} ========== new_n: {1}    ActiveNode: {2}  {3} ================================", indent, new_n?.namedPtr, ActiveNode?.namedPtr, ActiveNode?.WhichCursor));

         MyBase activeNode = ActiveNode;
         // The active node's sibling list; all placement operations act on it.
         MyLL_MyBase insert_to_list = activeNode.Get_List_Im_On();
         MyDebug.DoAssert(insert_to_list != null, "Must have listImOn here");

         // -------------------------------------------------------
         //
         if (new_n is MyNode) {
            // A new node copies the font def at the cursor, so it matches the text it joins, and
            // falls back to inputFontSize when there is none. A new stack only has its children's
            // size set.
            FontDef def = null;

            if (ActiveNode is MyNode) {
               def = (ActiveNode as MyNode)._myFontDef;

               if (Debug_FontDefs) MyDebug.DPrint(sprintf("{0} (ActiveNode is MyNode): {1}", indent, ActiveNode.namedPtr));
               if (Debug_FontDefs) MyDebug.DPrint(sprintf("{0} {1} use node's font-def: {2}", indent, new_n.namedPtr, def?.ToString()));
            } else {
               def = (ActiveNode as MyStack)._myStkFontDef;

               if (Debug_FontDefs) MyDebug.DPrint(sprintf("{0} {1} Active Node is a stack, use it's font-def: {2}", indent, new_n.namedPtr, def?.ToString()));
            }


            if (def != null) {
               FontDef newFontDef = new FontDef(def);
               (new_n as MyNode)._myFontDef = newFontDef;
            } else if (inputFontSize != 0) {
               (new_n as MyNode).setMyNodeFontSize(indent, inputFontSize);
            }
         } else if (inputFontSize != 0) {
            (new_n as MyStack).SetChildren_FontSize(indent, inputFontSize);
         }
         //-------------------------------------------------------------

         indent = indentEntering + "Insert_4: ";

         // Attributes of the active node are merged into the new element.
         new_n._myAttr.MergeAttrForInsert(activeNode._myAttr);


         // Pasted content could carry selection, deletion or copy flags; these are cleared,
         // recursively for stacks, and sizing is copied from the active node, for stacks only onto
         // direct children.
         if (new_n is MyNode) {
            new_n.clrIsSelected();
            new_n.clrIsDeleted();
            new_n.clrIsCopied();
            MyBase.CopyNodeSizing(indent, new_n, activeNode);
            new_n.isNode_Function = activeNode.isNode_Function;
         } else if (new_n is MyStack) {
            new_n.ForceClrIsSelected_recur(indent);
            new_n.ForceClrIsDeleted_recur(indent);
            new_n.clrIsCopied_recur(indent);

            foreach (MyBase nn in ((new_n as MyStack).ChildListToArray())) {
               MyBase.CopyNodeSizing(indent, nn, activeNode);
            }
         }

         // Default cursor target is the new element, unless an empty-box target exists.
         MyBase nextCursor = new_n;



         if (Debug_Undo) MyDebug.DPrint(sprintf("{0}page:  {1}", indent, active_myPage.namedPtr));


         //========================== NOTE ====================================================
         // >>>>>>> Replace it (EMPTY BOX) would be done on the text-field's interior word characters
         //

         if (commentAbove == false) {
            bool replaceEmptyBox = false;
            // Replacement applies only when the cursor sits on an empty-box glyph in the Box
            // position.
            if (activeNode is MyNode && (activeNode as MyNode).myUChar.Equals(Entity.EmptyBox.getUCode())
               && (activeNode as MyNode).WhichCursor == eCursorLoc.Box) {
               replaceEmptyBox = true;
            }

            if (replaceEmptyBox && leaveActiveNode == false) {
               // REPLACE the Empty box
               int where = insert_to_list.Remove(activeNode);

               if (where != 0) {   //Remove it --- Remove the empty boxs
                  if (debug) MyDebug.DPrint(sprintf("{0} {1} __insert_to_list.InsertAt  {2}  '{3}'", indent, new_n.namedPtr, where, new_n.ASCII_Math));
                  insert_to_list.InsertAt(new_n, where);
               } else {
                  if (debug) MyDebug.DPrint(sprintf("{0} {1} __insert_to_list.InsertBefore  '{2}'", indent, new_n.namedPtr, new_n.ASCII_Math));
                  insert_to_list.InsertBefore(new_n, null);
               }

            } else if (leaveActiveNode) {
               if (debug) MyDebug.DPrint(sprintf("{0} {1}__insert_to_list.InsertAfter '{2}'", indent, new_n.namedPtr, new_n.ASCII_Math));

               // The index only feeds the assertion; the new element always goes directly after
               // the active node, which stays in place.
               int where = insert_to_list.IndexOf(activeNode);

               if (where < 0) {
                  MyDebug.DoAssert(where >= 0, "active cursor MUST be on the list here"); // NOTE - might be active cursor is stale
               }


               insert_to_list.InsertAfter(new_n, activeNode);
            } else {
               // NORMALIZE this ============== active cursor to a known value, as the user could have left it on the right of lets say  n^{!}

               #region Normalize_Active_Cursor_Loc
               if (activeNode.isEmptyBox) {
                  activeNode.WhichCursor = eCursorLoc.Box;
               }

               // Left and Box insert before the active node; none and Right insert after it; any
               // other value places nothing.
               switch (activeNode.WhichCursor) {
                  case eCursorLoc.Left:
                  case eCursorLoc.Box:  // destroy the empty box, this is the insertion point
                     if (debug) MyDebug.DPrint(sprintf("{0} {1} __insert_to_list.InsertBefore {2}", indent, new_n.namedPtr, activeNode.ASCII_Math));
                     insert_to_list.InsertBefore(new_n, activeNode);
                     break;

                  case eCursorLoc.none:
                  case eCursorLoc.Right:
                     if (debug) MyDebug.DPrint(sprintf("{0} {1}__insert_to_list.InsertAfter {2}", indent, new_n.namedPtr, activeNode.ASCII_Math));
                     insert_to_list.InsertAfter(new_n, activeNode);
                     break;

                  default:
                     break;
               }
               #endregion
            }
         }


         // Scripts, over/under forms, roots and fractions within new_n have their scaling cursors
         // reset after placement.
         new_n.Get_mySup(false)?.setScalingCursors(indent);
         new_n.Get_mySub(false)?.setScalingCursors(indent);
         new_n.Get_mySubSup(false)?.setScalingCursors(indent);

         new_n.Get_myOver(false)?.setScalingCursors(indent);
         new_n.Get_myUnder(false)?.setScalingCursors(indent);
         new_n.Get_myUnderOver(false)?.setScalingCursors(indent);
         new_n.Get_myMroot(false)?.setScalingCursors(indent);
         new_n.Get_myFrac(false)?.setScalingCursors(indent);

         // The cursor sits right of the new element, so typing continues after it.
         new_n.WhichCursor = eCursorLoc.Right;

         //
         //---- NOTE   added 02/10/2024
         //
         new_n.doAll_OnEdits(indent, new_n);


         //---------------------------------------------------------
         if (saveActiveNode != null) {
            // Cleanup removes the old empty box, or a dash in a comment whose parent holds exactly
            // two children. It is skipped when leaveActiveNode keeps the old node as the anchor.
            if (
               saveActiveNode.isEmptyBox || (saveActiveNode.Get_myComment(false) != null &&
               saveActiveNode.isDash && saveActiveNode._myParent.Count == 2)) {
               if (leaveActiveNode == false) {
                  saveActiveNode.RemoveMe(indent, false); // only remove ones that were on relevant lists doesn't affect to remove from windows
                                                      // could have stale cursors in world!!
               }
            }
         }


         // A placeholder box takes priority over the new element as the next cursor, in the Box
         // position.
         if (emptyBox_Cursor != null) {
            nextCursor = emptyBox_Cursor;
            nextCursor.WhichCursor = eCursorLoc.Box;
         }

         if (Debug_Undo) MyDebug.DPrint(sprintf("{0}page:  {1}", indent, active_myPage.namedPtr));

         // The cursor is set before zooming, so the zoom uses the new cursor.
         Set_NewActiveNode(indent, nextCursor);
         MyForms.Form_Editor.zoomDiagWin_Current(indent);


         // ----------------------------------------------------------
         //
         if (true) {
            //
            // =======================================================================================
            // ------------------------ IN TEXT FIELD --------------------------------------------------
            // =======================================================================================
            // Determine the active mrow-wrapper which is this text field stack and call CalcSizeLayout
            //
            if (inputStk != null) {

               if (debug) inputStk.DumpAll(indent + "after-insert-A: ");

               string inputXML = ML.getXml(indent, inputStk, false, false, false, false, false);

               // Text fields pause cursor blinking during layout and refresh; it resumes
               // afterward.
               if (inputStk.myType.isMyTextField) {
                  setPauseCursorBlink(indent, true);
                  int bwidth = inputStk.myWidth;
                  int bsize = inputStk.ChildrenSize_W;
                  int bcwidth = inputStk._myParent.myWidth;

                  // Layout scope grows with need: a balance cell relays out its whole view stack,
                  // a stack inside a cell uses the cell layout, and any other stack lays out
                  // itself and then its view stack if it outgrew its parent.
                  if (!noCalc) {
                     if (inputStk is MyCell && (inputStk as MyCell).isBalanceCell) {
                        inputStk.Get_myView_Stk(false)?.CalcSizeLayout(indent);
                     } else if (inputStk.Get_myCell(false) != null) {
                        inputStk.CalcSizeLayout_cell(indent);
                     } else if (inputStk is MyCell && (inputStk as MyCell).isBalanceCell) {
                        inputStk.Get_myView_Stk(false)?.CalcSizeLayout(indent);
                     } else {
                        inputStk.CalcSizeLayout(indent);
                        if (inputStk.myH > inputStk._myParent.myH) {
                           inputStk.Get_myView_Stk(false)?.CalcSizeLayout(indent);
                        }
                     }

                     int awidth = inputStk.myWidth;
                     int asize = inputStk.ChildrenSize_W;
                     int acwidth = inputStk._myParent.myWidth;

                     if (debug) inputStk.Get_myView_Stk(false).DumpAll(indent);

                     if (!skipRefresh) {
                        RefreshMe(indent, inputStk, background: false);
                     }

                  }


                  setPauseCursorBlink(indent, false);
               } else {
                  //
                  // =======================================================================================
                  // ==================================  NOT one  ==========================================
                  // =======================================================================================
                  if (!noCalc) {
                     // Drawings relay out their view stack, and an enclosing drawn shape is then
                     // resized to fit.
                     if (inputStk is MyDrawing || (inputStk._myParent is MyDrawnShape)) {
                        inputStk.Get_myView_Stk(false)?.CalcSizeLayout(indent);
                        if (inputStk.Get_myDrawnShape(false) != null) {
                           (inputStk.Get_myDrawnShape(false)).adjustShape_SizeLoc(indent);
                        }
                     } else if (inputStk.myH > inputStk._myParent.myH) {
                        inputStk.Get_myView_Stk(false)?.CalcSizeLayout(indent);
                     } else {
                        inputStk.CalcSizeLayout(indent);
                     }

                     if (debug) inputStk.DumpAll(indent + "after-insert-B: ");

                     if (!skipRefresh) {
                        RefreshMe(indent + "_333_::", inputStk, background: false);
                     }
                  }

                  // Puts back the print state saved before the insert.
                  MyDebug.Restore_DebugDPrints(indent, saved__debug_DPrint);
               }
            } else if (noCalc == false) {
               //
               // =================================================================
               //

               if (sl_md != null) {
                  // Without a container, the equation row or row comment holding new_n is laid
                  // out, and its view stack only when its height changed; otherwise the whole
                  // diagram's view stack is laid out.
                  MyEqRow reAct_eqrow = new_n.Get_myEqRow(false);
                  MyEqRowCmt reAct_eqrow_cmt = new_n.Get_myEqRowCmt(false);

                  MyBase takeit = MyBase.getNonNull(reAct_eqrow, reAct_eqrow_cmt);
                  if (takeit != null) {
                     int oldHeight = takeit.myH;
                     takeit.CalcSizeLayout(indent, eDebug.Turn_Off, false, false, true);

                     if (oldHeight != takeit.myH) {
                        takeit.Get_myView_Stk(false)?.CalcSizeLayout(indent, eDebug.Turn_Off, false, false, true);
                     }
                  } else {
                     sl_md.Get_myView_Stk(false)?.CalcSizeLayout(indent, eDebug.Turn_Off, false, false, true);
                  }

                  if (!skipRefresh) {
                     RefreshMe(indent + "_334_::", sl_md, background: false);
                  }
               } else if (sl_vstk != null) {
                  sl_vstk.CalcSizeLayout(indent, eDebug.Turn_Off, false, false, true);
                  if (!skipRefresh) {
                     RefreshMe(indent + "_335_::", sl_vstk, background: false);
                  }
               }
            }

            // The post-insert snapshot and autosave give the undo list both the old and new state
            // for a single insert.
            if (skipSave == false) {
               if (Debug_Undo) MyDebug.DPrint(sprintf("{0}page:  {1}", indent, active_myPage.namedPtr));
               active_myPage?.Page_UndoXmlList_Append(indent);
               DoAutoSave_Local(indent);
            } else if (Debug_InsertAt) {
               MyDebug.DPrint(sprintf("{0} skiping the save:  ", indent));
            }
         }

         // The container, or null when the active node is in a multi-line stack.
         return inputStk;
      }


   }

   }
