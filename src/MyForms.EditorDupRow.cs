/*
 * Handles editor keyboard commands on equation rows: escaping out of the current editing state,
 * nudging a selection rectangle's corners with the arrow keys, replacing selected terms with their
 * calculated value (ReplRedLine), duplicating a whole row (DupRow), and copying a cell's inserted
 * items to the opposite side of the row (DupSide). Work goes through the shared static APP state
 * (active node, selections, drag state, menus, clipboards) and through each page's undo list,
 * which every editing method appends to before it changes anything. ReplRedLine and DupRow copy
 * content by taking its xml text and building new nodes from it with ML.MakeFromXml, then insert
 * those nodes after an anchor node or row. The editing methods end by recomputing the view stack's
 * layout and calling APP.RefreshMe; ReplRedLine and DupRow also call APP.DoAutoSave_Local. Comment
 * and drawing rows are passed to InsertRow instead.
 */
using System;
using System.Windows.Forms;
using DebugStuff;
using MathNet.Numerics;
using System.Resources;
using System.Linq;
using System.Windows;
using static System.Net.Mime.MediaTypeNames;

namespace FenvaTra
{
    public partial class MyForms
    {
        public partial class Form_Editor : MyFormType
        {
            /// <summary>
            /// Re-entrancy flag for Editor_DoEsc, shared by every caller because it is static; set
            /// when the method starts and cleared as its final step.
            /// </summary>
            public static bool inEditor_DoEsc = false;
            /// <summary>
            /// Resets the editor to a neutral state on Escape: closes the op menu, clears key
            /// highlights, help, sticky buttons, the page's temporary note shapes, drag state,
            /// selection rectangle, selected fields and menus, and unless told otherwise also
            /// clears the clipboards and turns the on-screen keyboard off. leaveKB and
            /// leaveClipBoard let a caller keep the keyboard or clipboard contents. What remains
            /// unhandled after that falls through to closing dialogs, then clearing page
            /// selections, then unselecting the form.
            /// </summary>
            public static void Editor_DoEsc(string indent, bool leaveKB=false, bool leaveClipBoard=false)
            { string tag; 
              MyPage currentActiveMyPage = null;
              MyFormType formType;
              bool escHandled = false;
              
              // A call made while another Escape is still being processed is logged with its call
              // stack and dropped, so the reset steps below cannot run nested inside themselves.
              if (inEditor_DoEsc)
                { tag = Global.sprintf("{0} Nested calls skipped", indent);
                  MyDebug.DPrint_whereFrom(tag, MyDebug.kDeepStack);
                  MyDebug.DPrint_eyeCatcher(tag);
                  return;
                }
              // Set before any reset step runs, so a nested call coming out of one of the calls
              // below hits the guard above.
              inEditor_DoEsc = true;
              formType = getTopInstance(indent);
              MyDebug.DPrint(Global.sprintf("{0}{1}  escape key", indent, formType.NamedPtr ));
             
              // The op menu is closed first; further down it is read again, and if it is still set
              // its doEscape result decides whether Escape counts as handled.
              APP.DD__TT_OpMenu?.DoClose(indent);
              escHandled = false;


              // Both highlighted-key references are cleared before the current keyboard is
              // refreshed, so the redraw shows no key as highlighted.
              APP.CurrentKeyHighlighted = null;
              APP.CurrentKeyHighlighted_1 = null;
              APP.RefreshMe(indent, APP.CurrentKeyboard);
              formType.TurnHelp_Off(indent);
              APP.clearStickyButtons(indent);

              // When a page is on top, its selected note shapes, temporary note shape and leader,
              // and the last-used shape and node references are all dropped so no half-finished
              // note edit survives the Escape.
              currentActiveMyPage = APP.getTopmostMyPage();
              if(currentActiveMyPage!=null)
                  { 
                    currentActiveMyPage.selectedNoteShape_List.ClearList();
                    currentActiveMyPage.active_temp_NoteShape = null;
                    currentActiveMyPage.temp_NoteShape = null;
                    currentActiveMyPage.active_temp_leader = null;
                    currentActiveMyPage.temp_NoteShape__last = null;
                    currentActiveMyPage.endMB__last = null;
                  }
              // Callers that pass leaveClipBoard keep the clipboard contents for a following
              // paste.
              if (!leaveClipBoard)
                { APP.Clr_AllClipBoards_xml(indent); }
              // With leaveKB set, the keyboard stays on screen; by default Escape turns it off.
              if (!leaveKB)
                { APP.Keyboard_Off(indent); }
              MyOp.OpMenus_MultiRow_List?.Clear("");
              APP.clrForcedMoving(indent);

              // If a multi-row op menu is still set, its doEscape returning true marks Escape as
              // handled and skips the dialog and selection fallback below.
              MyOp multiRowOpType = APP.DD__TT_OpMenu;
              if (multiRowOpType != null)
                { if(multiRowOpType.doEscape(indent)==true)
                      { escHandled = true; }
                }
              // Both the current and the pending active node are cleared, so no cursor is left on
              // any node after Escape.
              APP.setActiveNode(indent, null);
              APP.setNew_ActiveNode(indent, null);
              APP.clrSelRect_TopBottom(indent);
              APP.clearSelected_Fields("");
              APP.DD__Clear(indent);
              APP.AllMenus_Off_noRefresh(indent);
              // Fallback order when nothing handled Escape: try to close dialogs; only if none
              // closed, ask the top page to clear its selections; the form is then unselected
              // unless that page call returned true.
              if (!escHandled)
                { MyDebug.DPrint(Global.sprintf("{0}{1} not handled yet", indent, formType.NamedPtr));
                  bool dummy = false;
                  if (!APP.closeDialogsOnEscape("esc: "))
                   { if (currentActiveMyPage != null)
                            { if (currentActiveMyPage.clearSelections(indent))
                                { dummy = true; } 
                            }
                   }
                  // dummy becomes true only when the page reported cleared selections, so
                  // UnSelectForm still runs when a dialog was closed or when no page exists; for
                  // example, closeDialogsOnEscape returning true leaves dummy false and the form
                  // is unselected too.
                  if (!dummy)
                   { APP.UnSelectForm(indent, null, null); }
                }

              // The top page is fetched again for the final refresh, and the guard flag is cleared
              // only after that refresh.
              APP.RefreshMe(indent, APP.getTopmostMyPage());
              inEditor_DoEsc = false;
            }



            // ====================================================================================================
            public static bool checkIfSelectRect(string indent, eKeyDirection dir)
                {   bool skippedAbove = false;
                    // Reports whether an arrow key should move a selection-rectangle corner: true
                    // when the top-left or bottom-right handle is in a draggable state or was
                    // pressed down, in which case the nodes under the moved rectangle are
                    // reselected and the caller is told the key was used.
                    bool selTopLt = APP.DD__isStateDraggable(APP.eDD__StateDraggable.selectRect_TL) || APP.DD__isState(APP.eDD__State.DownOn_SelectRect_TL);
                    bool selBotRt = APP.DD__isStateDraggable(APP.eDD__StateDraggable.selectRect_BR) || APP.DD__isState(APP.eDD__State.DownOn_SelectRect_BR);
                    if (selTopLt || selBotRt)
                        { skippedAbove = true;
                          // Each key press moves the grabbed corner by a fixed 10 units along one
                          // axis; a direction not listed in the switch leaves both offsets at
                          // zero.
                          int delta = 10;
                          int deltaX = 0, deltaY = 0;
                          switch (dir)
                             { case eKeyDirection.Up:     deltaY = -delta;  break;
                               case eKeyDirection.Down:   deltaY =  delta;  break;
                               case eKeyDirection.Left:   deltaX = -delta;  break;
                               case eKeyDirection.Right:  deltaX =  delta;  break;
                             }
                          // Example: dir Left gives deltaX -10 and deltaY 0, so the offset is
                          // (-10, 0).
                          MyPoint deltaP = new MyPoint(deltaX, deltaY);
                          
                          MyPage MyPg = APP.getTopmostMyPage();
                          if (MyPg != null)
                              { MyLogicalDiagBase LDW = MyPg.Get_myLogDiagWin(false);
                                // The corners are copied from APP.selectionRect_TopLt and
                                // APP.selectionRect_BotRt; this method only adds the offset to the
                                // copies, and no corner is written back to APP here.
                                MyPoint ptTL = new MyPoint(APP.selectionRect_TopLt);
                                MyPoint ptBR = new MyPoint(APP.selectionRect_BotRt);
                                if(selTopLt)
                                  { ptTL += deltaP; }
                                if (selBotRt)
                                  { ptBR += deltaP; }
                                // Only the corners whose handle is active were moved; the top-left
                                // copy then takes the smaller coordinate on each axis. Example: TL
                                // (100,50), BR (200,120), TL grabbed, Left pressed: TL becomes
                                // (90,50), the minimum keeps (90,50), giving a rectangle at
                                // (90,50) with extents 110 and 70.
                                ptTL.X = Math.Min(ptTL.X, ptBR.X);
                                ptTL.Y = Math.Min(ptTL.Y, ptBR.Y);
                                int wx = ptTL.X;
                                int wy = ptTL.Y;
                                // h holds the horizontal extent and w the vertical one, and they
                                // are passed to MyRectangle in that order after the corner
                                // position.
                                int h = Math.Abs(ptBR.X - ptTL.X);
                                int w = Math.Abs(ptBR.Y - ptTL.Y);

                                // The page's selection is cleared and the cursor hidden before the
                                // new rectangle selects nodes, so only nodes inside the moved
                                // rectangle end up selected.
                                MyPg?.ForceClrIsSelected_recur(indent,null);
                                APP.TurnCurrentCursorOff(indent);
                                // Node selection is done by the page's logical diagram window,
                                // taken from Get_myLogDiagWin(false), for the normalized
                                // rectangle, with no cursor location and APP.DD__Debug passed
                                // through for its tracing.
                                LDW.SelectNodesInRect(indent, new MyRectangle(wx, wy, h, w), null, eCursorLoc.none, null, false, false, APP.DD__Debug);
                                APP.RefreshMe(indent, MyPg);
                              }
                        }
                    // False means neither corner handle was active, so no offset was applied and
                    // the caller should handle the arrow key in some other way.
                    return skippedAbove;
                }
            // ====================================================================================================
            public static void ReplRedLine(string indent, MyBase selectedRow)
                {   bool doDebug = true; doDebug = false;
                    doDebug = doDebug || APP.Debug_Selection ;
                    // Requests the calculation result as MathML text, which is what the ".00"
                    // trimming below and the parse into a MyStack expect.
                    bool asString = true;
                    // Replaces selected terms with their calculated value: the selected nodes, or
                    // failing that the active or selected matrix cell, are turned into xml,
                    // evaluated by MyOp.makeEquation_calc, and the result is inserted after the
                    // selected nodes of each highlighted row, with the cursor placed to the right
                    // of the last inserted node. A null row does nothing.
                    if (selectedRow == null)
                       { return; }
                    // Comment and drawing rows hold no equation to calculate, so they get an
                    // inserted row instead.
                    if (selectedRow is MyEqRowCmt || selectedRow is MyEqRowDrw)
                        { InsertRow(indent, selectedRow); return; }
                    if (doDebug) { MyDebug.DPrint(Global.sprintf("{0}Doing Ctrl-R {1}  ++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++", indent, Dynamics.NamedPtr(selectedRow))); }

                    // Without a section there is nothing to lay out or autosave, so the whole body
                    // is skipped.
                    MySection MySect = selectedRow.Get_mySection();
                    if( MySect!=null) 
                        { MyBase last_mb = null;
                          if (APP.Selected_EqRow != null)
                                    { if (doDebug) {APP.Selected_EqRow.DumpAll(indent);}
                                      // An undo snapshot is appended before anything changes; the
                                      // failure return below happens after this point, so the
                                      // snapshot stays even when nothing is replaced.
                                      APP.Selected_EqRow.Get_myPage()?.Page_UndoXmlList_Append(indent);
                                      String xml_Row ="";
                                      MyLinkedList<MyLinkedList<MyBase>> selectedNodeArray = APP.Selected_EqRow.Get_myPage()?.SelectedNodeArray_all;
                                      MyLinkedList<MyBase>[] highLightedRows = null;
                                      // Fallback when the page has no selected nodes: the active
                                      // node's matrix cell is used, or else APP.Selected_Cell, and
                                      // when both are null no xml is produced and nothing changes.
                                      if (!APP.isValid(selectedNodeArray))
                                         { MyBase srcCell = APP.ActiveNode?.Get_MatrixCell();
                                            if (srcCell == null) { srcCell = APP.Selected_Cell; }
                                            if(srcCell != null)
                                                    { bool recursive = true;
                                                      // The cell's inner xml is taken recursively, with
                                                      // any my_row_note elements removed so row notes are
                                                      // not fed to the calculator.
                                                      xml_Row = ML.getXml_InnerXml(indent, srcCell, recursive);
                                                      xml_Row = ML.RemoveElement(indent, xml_Row, "my_row_note");
                                                      bool wasInSelList = false;
                                                      // Marking the cell selected lets
                                                      // APP.DD__haveSelections report it as a selection
                                                      // array; those rows become the insertion targets,
                                                      // after which the cell's selected and copied flags
                                                      // are cleared again.
                                                      srcCell.DoSetSelected_Recur(indent, MyBase.eSelectType.selected);
                                                      APP.DD__haveSelections(indent, out MyLinkedList<MyLinkedList<MyBase>> selectionArray, APP.Selected_EqRow.Get_myPage(), ref wasInSelList);
                                                      if (selectionArray != null)
                                                            { highLightedRows = selectionArray.ToArray();
                                                              srcCell.ForceClrIsSelected_recur(indent, MyBase.eSelectType.selected);
                                                              srcCell.ForceClrIsSelected_recur(indent, MyBase.eSelectType.copied);
                                                             }
                                                    } 
                                         }
                                      // When the page's selection array is valid it wins: both the
                                      // xml to calculate and the rows to insert into come from
                                      // that selection.
                                      if (APP.isValid(selectedNodeArray))
                                                {
                                                    xml_Row = APP.getXmlForSelection(indent, selectedNodeArray);
                                                    highLightedRows = selectedNodeArray.ToArray();
                                                }
                                      
                                      if (APP.isValid(xml_Row))
                                        {
                                                    String calcAllResults2 = MyOp.makeEquation_calc(indent, xml_Row, asString);
                                                          // A failed calculation comes back as the
                                                          // not-a-number text written as MathML, so it is
                                                          // matched to detect it and stop before
                                                          // the page is changed; APP.msg2 carries the detail
                                                          // into the message box and is then emptied.
                                                          if(!APP.isValid(calcAllResults2) || calcAllResults2.Contains(MyOp.kNot_A_Number_xml))
                                                              { MyDebug.DPrint(Global.sprintf("{0} '{1}'", indent, xml_Row), MyDebug.kNoTrim);
                                                                APP.SendMsgBox_OK(indent, "Invalid input for calculator.", APP.msg2);
                                                                APP.msg2 = "";
                                                                return;
                                                              }
                                                          // A result ending in a ".00" sequence has that
                                                          // sequence removed, so "12.00" is inserted as "12";
                                                          // Replace removes every occurrence of the sequence
                                                          // in the text, not just the trailing one.
                                                          if (asString)
                                                              { if ( calcAllResults2.EndsWith("<mo>.</mo><mn>0</mn><mn>0</mn></mrow>") 
                                                                   || calcAllResults2.EndsWith("<mo>.</mo><mn>0</mn><mn>0</mn></mrow_wrapper>"))
                                                                    { calcAllResults2 = calcAllResults2.Replace("<mo>.</mo><mn>0</mn><mn>0</mn>", ""); }
                                                              }
                                                          // The result text is wrapped by ML.mrow and built
                                                          // once into a stack; its children are copied for
                                                          // each target row below rather than inserted
                                                          // themselves.
                                                          MyStack NewMyRow_MyStack = (MyStack)ML.MakeFromXml(indent, ML.mrow(calcAllResults2));
                                                          if (doDebug) { MyDebug.DPrint(Global.sprintf("{0}=================================================================================== ",indent, calcAllResults2)); }
                                                          if (doDebug) { MyDebug.DPrint(Global.sprintf("{0}=================================================================================== ", indent, calcAllResults2)); }
                                                          if (doDebug) { MyDebug.DPrint(Global.sprintf("{0}=================================================================================== ", indent, calcAllResults2)); }


                                                          // Each highlighted row is a list of selected nodes;
                                                          // the new content goes after the last selected node
                                                          // that shares the first node's parent.
                                                          MyForEach<MyLinkedList<MyBase>> mfe0 = new MyForEach<MyLinkedList<MyBase>>(highLightedRows);
                                                          while (mfe0.inRange)
                                                                { MyBase parentNode = null;
                                                                  MyLinkedList<MyBase> mb_Row = mfe0.current;
                                                                  if (doDebug) { MyDebug.DPrint(Global.sprintf("{0}=================================================================================== ", indent, calcAllResults2)); }
                                                                  MyForEach<MyBase> mfe1 = new MyForEach<MyBase>(mb_Row.ToArray());
                                                                  while (mfe1.inRange)
                                                                        { MyBase mb = mfe1.current;
                                                                          if (doDebug) { MyDebug.DPrint(Global.sprintf("{0}  {1}    set to last", indent, mb.namedPtr)); }
                                                                          // parentNode is reset for each row and taken from
                                                                          // the row's first node, so the comparison below
                                                                          // starts in step with it.
                                                                          if (parentNode == null)
                                                                                  { parentNode = mb._myParent;
                                                                                    if(doDebug) { parentNode.DumpAll(indent+"got parent: "); }
                                                                                  }
                                                                          mb.ForceClrIsSelected_recur(indent, null);
                                                                          // last_mb only advances while the node's parent
                                                                          // matches parentNode; when the parent changes,
                                                                          // parentNode follows but last_mb keeps the previous
                                                                          // anchor. last_mb also carries over from one row to
                                                                          // the next.
                                                                          if(parentNode == mb._myParent)
                                                                                {last_mb = mb; MyDebug.DPrint(Global.sprintf("{0}  {1}    set to last", indent, mb.namedPtr)); }
                                                                          else
                                                                                { parentNode = mb._myParent;
                                                                                  if(doDebug) { parentNode.DumpAll(indent+"got new parent: "); }
                                                                                }
                                                                          // Each visited node has its selection cleared and
                                                                          // setIsDeleted_recur called with false; this code
                                                                          // removes none of the selected nodes, and the result
                                                                          // is inserted after them.
                                                                          mb.setIsDeleted_recur(indent, false);
                                                                          mfe1.next();
                                                                        }

                                                                  // Insertion needs both a parent and an anchor;
                                                                  // lastIndex is used only in the trace message.
                                                                  if (parentNode != null && last_mb != null)
                                                                        { int lastIndex = last_mb.myIndex;
                                                                          MyBase cursorToSet = null;
                                                                          MyBase MB_New = NewMyRow_MyStack;

                                                                          // Each child of the result stack is turned into xml
                                                                          // and rebuilt, so every target row gets its own new
                                                                          // nodes while the parsed result stays intact for the
                                                                          // next row.
                                                                          MyForEach<MyBase> mfe = new MyForEach<MyBase>(MB_New.ChildListToArray());
                                                                          while (mfe.inRange)
                                                                              { MyBase mb_to_paste = mfe.current;
                                                                                String newXml = mb_to_paste.getXml(indent);


                                                                                // Example of the insert order: with result children
                                                                                // a, b, c and anchor x, each new node goes after the
                                                                                // previous one, giving x a b c.
                                                                                MyBase new_mb_to_paste = ML.MakeFromXml(indent, newXml, false);
                                                                                MyDebug.DPrint(Global.sprintf("{0} insert {1}  <<<===== mb_to_paste   {2}  at {3}", indent, parentNode?.namedPtr, new_mb_to_paste?.namedPtr, lastIndex+1));
                                                                                if(doDebug) { new_mb_to_paste.DumpAll(indent); }
                                                                                if (doDebug) { last_mb.DumpAll(indent); }
                                                                                // Inserted nodes take the parent stack's font (when it
                                                                                // has one) and are drawn in black so they match the
                                                                                // row they join.
                                                                                if (new_mb_to_paste is MyStack)
                                                                                       { (new_mb_to_paste as MyStack).SetChildren_FontDef(indent, (parentNode as MyStack)._myStkFontDef, MyColors.Black); }
                                                                                else if(new_mb_to_paste is MyNode && (parentNode as MyStack)._myStkFontDef != null)
                                                                                       { (new_mb_to_paste as MyNode)._myFontDef = new FontDef((parentNode as MyStack)._myStkFontDef); }

                                                                                // A plain node is inserted after the anchor and
                                                                                // becomes the new anchor, so the next result node
                                                                                // lands after it and order is kept.
                                                                                if (new_mb_to_paste._myXmlElement != "mrow_wrapper")
                                                                                    { parentNode?.myInsertChildAfter(indent, new_mb_to_paste, last_mb);
                                                                                      last_mb = new_mb_to_paste;
                                                                                    }
                                                                                else
                                                                                { MyForEach<MyBase> mfe2 = new MyForEach<MyBase>(new_mb_to_paste.ChildListToArray());
                                                                                  // An mrow_wrapper is flattened: each of its children
                                                                                  // is detached with RemoveMe and inserted on its own
                                                                                  // after the anchor, so the wrapper element never
                                                                                  // enters the row.
                                                                                  while (mfe2.inRange)
                                                                                      { MyBase innerWrapperChild = mfe2.current;
                                                                                        innerWrapperChild.RemoveMe(indent, false);
                                                                                        if (doDebug)
                                                                                                { MyDebug.DPrint(Global.sprintf("{0}inside mrow_wrapper:  {1} ", indent, innerWrapperChild.namedPtr)); }
                                                                                        MyBase nextCursor = innerWrapperChild;
                                                                                        if (doDebug)
                                                                                         { MyDebug.DPrint(Global.sprintf("{0}nextCursor to set after insert:  {1}", indent, nextCursor.namedPtr)); }
                                                                                        
                                                                                            parentNode?.myInsertChildAfter(indent, innerWrapperChild, last_mb);
                                                                                            last_mb = innerWrapperChild;

                                                                                      mfe2.next(); // end while
                                                                                      }
                                                                                }

                                                                                // With DD__OPMenu_FracOverBox on, the first inserted
                                                                                // item holding a fraction gets a box cursor on the
                                                                                // last node of its denominator; cursorToSet stops
                                                                                // later items from moving it.
                                                                                if(APP.DD__OPMenu_FracOverBox && cursorToSet==null)
                                                                                        { MyFrac NewMyFrac = new_mb_to_paste?.GetChild_myFrac();
                                                                                          if (NewMyFrac != null)
                                                                                                { MyBase cur = NewMyFrac._denom.GetLastChild_myNode();
                                                                                                  if (cur != null)
                                                                                                        { cursorToSet = cur;
                                                                                                          cur.WhichCursor = eCursorLoc.Box;
                                                                                                          APP.setNew_ActiveNode(indent,  cur);
                                                                                                        }
                                                                                                }
                                                                                         }
                                                                                     mfe.next();  // end while 
                                                                                }
                                                                                                                                                
                                                                        }
                                                                    mfe0.next();
                                                                    }  // end while 
                                        }
                                    }

                            // last_mb is the last inserted node when the loops inserted anything;
                            // it gets a right-side cursor and becomes the new active node.
                            if (last_mb != null)
                              { MyBase newCursor = last_mb;
                                if (newCursor != null) {  newCursor.WhichCursor = eCursorLoc.Right; if (doDebug) { MyDebug.DPrint(Global.sprintf("{0} new cursor: {1} ", indent, Dynamics.NamedPtr(newCursor) )); }  APP.Set_NewActiveNode(indent, newCursor); }
                              }
                                
                            // The diagram window is zoomed and the section's view stack laid out
                            // again before the refresh, since inserted nodes change row sizes.
                            zoomDiagWin_Current(indent);
                            MySect.Get_myView_Stk().CalcSizeLayout(indent);
                            APP.RefreshMe(indent, MySect);
                         }
                    // Autosave runs whenever a section exists, even if no xml was found and
                    // nothing was inserted.
                    if (MySect != null)
                        { APP.DoAutoSave_Local(indent, MySect.Get_myPageDiag()); }

                }  // End of ReplRedLine
            // ====================================================================================================
            public static void DupRow(string indent, MyBase selectedRow, bool preview = false)
                {
                    // Tracing is switched by MyBase.Debug_DupRow; with it on, the copy is dumped
                    // after each cleaning step.
                    bool doDebug = MyBase.Debug_DupRow;
                    MyEqRow copyOfRow = null;
                    if (selectedRow == null)
                        { return; }
                    // Duplicates an equation row: the copy is built from the row's xml, cleaned of
                    // notes, colours, highlights, arrows and deleted parts, reduced, scaled to the
                    // page and inserted just below the original with the cursor at its far left.
                    // Comment and drawing rows go to InsertRow instead.
                    if (selectedRow is MyEqRowCmt || selectedRow is MyEqRowDrw)
                        { InsertRow(indent, selectedRow); return; }
                    if(doDebug) { MyDebug.DPrint(Global.sprintf("{0}Doing DupRow: {1}  ++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++", indent, Dynamics.NamedPtr(selectedRow) ) ); }
                     
                    // The page, section and row containing the selection are all needed; if any is
                    // null, or there is no active page, only the trace branch runs.
                    selectedRow.Get_Parents(indent, out MyPage myPg, out MySection myS, out MyEqRow MyRow);
                    MyBase last_mb = null;

                    if (APP.CurrentActivePage != null &&  myPg != null && myS != null && MyRow != null)
                        {
                            // An undo snapshot is appended before the section is changed.
                            myPg?.Page_UndoXmlList_Append(indent);
                            if (doDebug) { MyDebug.DPrint(Global.sprintf("{0}get the xml: ", indent)); }

                            // Selections are cleared before the xml is taken, so selection state
                            // on the original does not carry over into the copy.
                            APP.ClearSelections(indent);
                            // Row notes and the newRow attribute are stripped from the text, so
                            // the copy carries no note edits and is not marked as a new row.
                            String xml = ML.getXml(indent, MyRow, false, false, all: false);
                            xml = ML.RemoveElement(indent, xml, "my_row_note");                      // remove any note-edits or change-log stuff   
                            xml = MyAttrs.stripTF_Attribute(xml, MyAttrs.str___my_newrow);           // remove the newRow attribute
                             
                            if (doDebug) { MyDebug.DPrint(Global.sprintf("{0}org xml: {1}", indent, xml)); }
                            if (doDebug) { MyDebug.DPrint(Global.sprintf("{0}=============== Done with original row, now modify the copyOfRow =============== preview: {1}", indent, preview)); }
                            if (doDebug) { MyDebug.DPrint(Global.sprintf("{0}=============== Done with original row, now modify the copyOfRow =============== preview: {1}", indent, preview)); }
                            if (doDebug) { MyDebug.DPrint(Global.sprintf("{0}=============== Done with original row, now modify the copyOfRow =============== preview: {1}", indent, preview)); }
                            if (doDebug) { MyDebug.DPrint(Global.sprintf("{0}=============== Done with original row, now modify the copyOfRow =============== preview: {1}", indent, preview)); }
                            if (doDebug) { MyDebug.DPrint(Global.sprintf("{0}=============== Done with original row, now modify the copyOfRow =============== preview: {1}", indent, preview)); }
                                                                                    
                            bool notused = false;
                            // The first build passes clr: true and an unused ref flag; last_mb
                            // receives whatever MakeFromXml sets through its ref parameter.
                            copyOfRow = (MyEqRow)ML.MakeFromXml(indent, xml, false, myTouches:null, ref notused, moveElements:false, clr: true, false, ref last_mb);

                            if (copyOfRow != null)
                                {
                                    if (doDebug) { MyDebug.DPrint(Global.sprintf("{0}=============== copyOfRow.DumpAll A. =============== ", indent)); copyOfRow.DumpAll(indent); }
                                    
                                    // clr color and highlight from all but first element 
                                    for (int ssIdx = 1; ssIdx < copyOfRow.Count; ssIdx++) 
                                            { copyOfRow.ChildAt(ssIdx)._myAttr.clrRowColor();
                                              // Child 0 keeps its row colour, font colour and
                                              // highlight; only children from index 1 on have them
                                              // cleared recursively.
                                              copyOfRow.ChildAt(ssIdx).clrFontColor_recur(indent, true);
                                              copyOfRow.ChildAt(ssIdx).clrIsHighlighted_recur(indent, true);
                                            }
                                    if (doDebug) { copyOfRow.DumpAll(indent); }

                                    if (doDebug) { copyOfRow.DumpAll(indent);     
                                                   MyDebug.DPrint_eyeCatcher(Global.sprintf("{0}=============== DoRemoveDeleted_recur: =============== ", indent));}
                                    // Nodes marked deleted are removed from the copy before
                                    // reduction, so they are never reduced or saved into it.
                                    copyOfRow.DoRemoveDeleted_recur(indent);
                                   
                                    if (doDebug) { MyDebug.DPrint(Global.sprintf("{0}=============== copyOfRow.DumpAll C. =============== ", indent)); copyOfRow.DumpAll(indent); }
                                    if (doDebug) { MyDebug.DPrint(Global.sprintf("{0}=============== DoRemoveColorsArrows_recur: =============== ", indent)); }

                                    copyOfRow.DoRemoveColorsArrows_recur(indent);  // Remove all Colors, Highlights and arrows and message boxes

                                    if (doDebug) { MyDebug.DPrint(Global.sprintf("{0}=============== copyOfRow.DumpAll D. =============== ", indent)); copyOfRow.DumpAll(indent); }
                                 
                                    if (doDebug) { MyDebug.DPrint(Global.sprintf("{0}=============== Math_DoReduction: =============== ", indent)); }

                                    // Reduction and empty-stack removal repeat until a full pass
                                    // changes nothing; both run in every pass. Example: a
                                    // reduction leaves an empty stack, RemoveEmptyStks removes it
                                    // and returns true, so another pass tries further reductions.
                                    bool reduced = true;
                                    while (reduced)
                                        { reduced = false;
                                          if (copyOfRow.Math_DoReduction(indent)) { reduced = true; }
                                          if (doDebug) { MyDebug.DPrint(Global.sprintf("{0}=============== copyOfRow.DumpAll F. =============== ", indent)); copyOfRow.DumpAll(indent); }
                                          if (doDebug) { MyDebug.DPrint(Global.sprintf("{0}=============== RemoveEmptyStks: =============== ", indent)); }
                                          if (copyOfRow.RemoveEmptyStks(indent)) { reduced = true; }
                                          if (doDebug) { MyDebug.DPrint(Global.sprintf("{0}=============== copyOfRow.DumpAll G. =============== ", indent)); copyOfRow.DumpAll(indent); }
                                        }

                                    if (doDebug) { MyDebug.DPrint(Global.sprintf("{0}getXml: ", indent)); }

                                    // The cleaned copy is turned into xml again, passed through
                                    // APP.checkIfValidXml and rebuilt, so the inserted row is a
                                    // fresh tree made from the final text.
                                    xml = ML.getXml(indent, copyOfRow, false, false, false, false);
                                    xml = APP.checkIfValidXml(indent, xml);
                                    if (doDebug) { MyDebug.DPrint(Global.sprintf("{0}    xml: {1}", indent, xml)); }
                                    copyOfRow = (MyEqRow)ML.MakeFromXml(indent, xml, false, myTouches:null, ref notused);

                                    // SavePreScaledValues runs before ScaleMe, so whatever it
                                    // records is taken from the copy before the page's current
                                    // scale is applied.
                                    copyOfRow.SavePreScaledValues(indent);
                                    copyOfRow.ScaleMe(indent, APP.CurrentActivePage.currentScale);


                                    // The copy goes directly after the original row in the section
                                    // and is kept as APP.lastNewRow.
                                    myS.myInsertChildAfter(indent, copyOfRow, MyRow);   
                                    APP.lastNewRow = copyOfRow;
                                  
                                    if (doDebug) { MyDebug.DPrint(Global.sprintf("{0}after insert", indent)); }
                                    zoomDiagWin_Current(indent);
                                    // Labels are reordered after the insert, so the new row is
                                    // counted in its position.
                                    myS.reorderLabels(indent);
                                    // The cursor goes to the far-left position of the copy's left
                                    // cell.
                                    MyBase cursorToSet = copyOfRow.LeftCell.GetCursorFar(indent, eCursorLoc.Left);
                                    APP.Set_NewActiveNode(indent, cursorToSet);
                                   
                                    // Layout is recalculated for the section's view stack and the
                                    // section refreshed, so the new row is drawn in place.
                                    myS.Get_myView_Stk().CalcSizeLayout(indent);
                                    APP.RefreshMe(indent, myS);

                                }
                       }
                    else
                        { if (doDebug) {
                                          // In trace mode the failure line is printed 30 times and
                                          // the top-level view stack dumped.
                                          for (int i = 0; i < 30; i++)
                                            { MyDebug.DPrint(Global.sprintf("{0}Doing DupRow: {1} failed as no parents found --------------------------------------------------------------", indent, Dynamics.NamedPtr(selectedRow))); }
                                          APP.TopLevel_VS.DumpAll(indent);
                                        }
                        }
                    // Autosave only needs the section, so it also runs when the page or row was
                    // missing.
                    if (myS != null)
                        { APP.DoAutoSave_Local(indent, myS.Get_myPage()); }
                }


            // ====================================================================================================
            public static void DupSide(string indent, MyBase selectedCell, bool preview = false)
                {
                    // Copies the nodes flagged isInserted from one side of a row to the other:
                    // from the cell at index 1 to the cell at index 3, or the reverse.
                    bool doDebug = true; doDebug = false;
                    // A null cell does nothing; preview is not read by this method.
                    if (selectedCell == null)
                        { return; }
                    if (doDebug) { MyDebug.DPrint(Global.sprintf("{0}Doing DupSide: {1}  ++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++", indent, Dynamics.NamedPtr(selectedCell))); }

                    // Without an enclosing equation row there is no other side, so nothing
                    // happens.
                    MyEqRow MyRow = selectedCell.Get_myEqRow();
                    if (MyRow != null)
                        {
                            // The undo snapshot is appended before the side is checked, so it is
                            // also added when the cell's index is neither 1 nor 3 and nothing is
                            // copied.
                            MyRow.Get_myPage()?.Page_UndoXmlList_Append(indent);
                            MyCell other_Cell = null;
                            // Only cells at index 1 and 3 have a partner; any other index leaves
                            // other_Cell null.
                            if (selectedCell.myIndex == 1)
                                { other_Cell = (MyCell)MyRow.AtIndex(3); }
                            if (selectedCell.myIndex == 3)
                                { other_Cell = (MyCell)MyRow.AtIndex(1); }

                            if (other_Cell != null)
                                {
                                    // The items are the children of the selected cell's first
                                    // child, and copies go into the other cell's first child.
                                    MyBase[] otherItems = selectedCell.ChildFirst().ChildListToArray();
                                    if (APP.isValid(otherItems)) 
                                        {
                                            // first get xml
                                            MyArrayList<String> otherItemsXml = new MyArrayList<string>();
                                            // Only children flagged isInserted are copied; all of
                                            // their xml is taken before any node is added to the
                                            // other side.
                                            for (int i = 0; i < otherItems.Length; i++)
                                                { MyBase mb = otherItems[i];
                                                    if (mb.isInserted)
                                                        { otherItemsXml.Add(mb.getXml(indent)); }
                                                }
                                            // then iterate
                                            foreach (String xml in otherItemsXml)
                                                {
                                                    // Each copy is built from its xml and appended at
                                                    // the end, so order is kept. Example: children p, q,
                                                    // r with only q and r flagged gives new copies of q
                                                    // then r after the other side's existing content.
                                                    MyBase mb = ML.MakeFromXml(indent, xml);  // make
                                                    other_Cell.ChildFirst().myAddChild(indent, mb, false);
                                                }
                                        }
                                    // Layout is recalculated and the row's view stack refreshed
                                    // even when no items were copied.
                                    MyRow.Get_myView_Stk()?.CalcSizeLayout(indent);
                                    APP.RefreshMe(indent, MyRow.Get_myView_Stk());
                                }
                        }
                }
        }   // end of class
    }   // end of MyForms
}   // FenvaTra
