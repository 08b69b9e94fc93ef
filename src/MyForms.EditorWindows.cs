/*
 * Edits the current page and arranges its windows for the editor form. It wraps selected items
 * into a new parenthesised superscript or root expression, zooms the active diagram or keyboard,
 * and lays out open diagram windows as a cascade or side by side. It also lists open and shared
 * files and decides whether the topmost page or a given file may be edited. Most entry points find
 * the current page, keyboard or user space through APP rather than taking them as arguments. The
 * selection wrappers and the zoom commands append an undo entry on the page before changing it,
 * then recalculate layout and refresh. Zoom keeps one shared step count, currentZoomIncrements,
 * which currentZoom turns into an absolute scale for the scaling overload. The permission checks
 * all end in the two isPageEditable overloads and show a read-only message only when the top form
 * is the editor and messages are not suppressed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Security;
using System.Windows.Forms;


using TMA_Cloud;

using DebugStuff;

namespace FenvaTra
{
    public partial class MyForms
    {

        #region Form_Editor

        public partial class Form_Editor : MyFormType
        {
            /// <summary>
            /// Replaces each selection with one expression rebuilt from XML. The selected items are
            /// moved out of their parent into a temporary horizontal stack and serialised. The
            /// result is placed between Entity.lpar and Entity.rpar operator elements and passed
            /// with ML.kMRoot_Sqrt_xml to ML.msup. That XML is parsed into a new node, which goes
            /// into the tree. With no topmost page nothing happens; an empty selection shows a
            /// message box and returns early.
            /// </summary>
            public static void SquareSelection()
            {
                // The indent string is the prefix of every debug line and is passed to each
                // callee, so log output from this command can be told apart.
                string indent = "square: ";

                MyDebug.DPrint(Global.sprintf("{0} ",  indent 
                        ), false);

                 MyCell myCell_first = null;
                MyBase parentOfSelection = null;

                MyPage current_page = APP.getTopmostMyPage();
                if (current_page != null)
                {
  
                    // The undo entry is appended before the selection is read or any item is
                    // moved.
                    current_page?.Page_UndoXmlList_Append(indent);

                    MyLinkedList<MyLinkedList<MyBase>> list_of_selections = current_page.getMultiSelectionList(indent);
                    if( ! APP.isValid(list_of_selections ))
                    {
                        APP.SendMsgBox_OK(indent, "No selection.", "Please select objects to be squared", myDoNothing_OK);
                        return;
                    }
                    // list_of_selections - is one or more MyLinkedList<MyBase>
                    // each MyLinkedList<MyBase> - hold one selection

                    myCell_first = list_of_selections.First().First().Get_myCell(false);
                    // The first item of the first selection supplies the cell used for dumping,
                    // section lookup and the final refresh. If that item lies in no cell, nothing
                    // below runs, although the undo entry has already been appended.
                    if (myCell_first != null)
                    {
                        myCell_first.DumpAll(indent);
                        MyStack.dumpSelections(indent, list_of_selections);

                         // The loop runs over an array copy, so clearing list_of_selections inside
                         // the loop body does not stop the remaining selections.
                         MyLinkedList<MyBase>[] selection_list_array = list_of_selections.ToArray();
                        foreach (MyLinkedList<MyBase> sel_list in selection_list_array)
                        {
                            // should only do it once, for each array
                            MyBase[] selection_array = sel_list.ToArray();
                            // idx is read before any item is removed and is the position handed to
                            // myAddChild for the new node. Example: with parent children a, b, c,
                            // d and b, c selected, idx is 1. After both are moved, a and d remain,
                            // and position 1 lies between them.
                            MyLinkedList<MyBase> onWhichMLink = selection_array[0].List_Im_On;
                            int idx = onWhichMLink.IndexOf(selection_array[0]);
                            // The first selected item's parent stands for the whole selection.
                            // Only that parent's children are checked for moving, so selected
                            // items under another parent stay where they are.
                            parentOfSelection = selection_array[0]._myParent;

                            MyDebug.DPrint(Global.sprintf("{0}   <<<< array[0]", selection_array[0].getDumpItStr(indent)), false);


                            // The stack only gathers the selected items so that ML.getXml can
                            // serialise them as one "mrow" element. The stack itself is never
                            // inserted; the node parsed from its XML is.
                            MyStack new_stk = new MyStack(indent, "new square", null, false,  eStkDir.Horz_LeftRight, eHorzAlign.Center, eVertAlign.Center);
                            new_stk._myXmlElement = "mrow";
                            new_stk._myAttr = new MyAttrs(new_stk);

                            MyDebug.DPrint(Global.sprintf("{0} get selection as xml ",  indent 
                                    ), false);

                            MyDebug.DPrint(Global.sprintf("{0}   <<<<< parent", parentOfSelection.getDumpItStr(indent)), false);
                            // Children are walked in the parent's order, not the selection's, so
                            // the moved items keep their order within the parent. Each match is
                            // unlinked from its list, has its selected flag cleared recursively,
                            // and is then added to the stack.
                            MyBase[] parent_children = parentOfSelection.ChildListToArray();
                            if (APP.isValid(parent_children))
                            {
                                foreach (MyBase child in parent_children)
                                {
                                    if (APP.isOnArray(indent, child, selection_array))
                                    {
                                        MyDebug.DPrint(Global.sprintf("{0} get selection as xml {1}", indent, Dynamics.NamedPtr(child)), false);
                                        child.List_Im_On.Remove(child);
                                        child.ForceClrIsSelected_recur(indent, null);
                                        new_stk.myAddChild(indent, child);
                                    }
                                }
                            }

                            new_stk.DumpAll(indent);
                            bool for_copy_surround_selection = true;
                            string nodes = ML.getXml(indent, new_stk, for_copy_surround_selection);

                            MyDebug.DPrint(Global.sprintf("{0} get selection as xml '{1}'", indent, nodes), false);


                            string new_xml = ML.msup(ML.mo(Entity.lpar) + nodes + ML.mo(Entity.rpar), ML.kMRoot_Sqrt_xml);

                            bool changedToLongDivision = false;
   
                            MyBase dummyBase = null;
                            // Parsing builds a fresh subtree from the wrapped XML string. The
                            // original items remain in the temporary stack and are not reused.
                            MyBase new_stk_ml = ML.MakeFromXml(indent, new_xml, false, null, ref changedToLongDivision, true, false, false, ref dummyBase);

                            MyDebug.DPrint(Global.sprintf("{0}   <<<<< new_stk", new_stk_ml.getDumpItStr(indent)), false);
                           
                     
                            // When the selection's parent is fenced, that parent is removed and
                            // the new node goes into the grandparent at the index returned by
                            // RemoveMe. The new parentheses therefore take the fenced parent's
                            // place in the tree.
                            MyBase AddTo = parentOfSelection;
                            if (parentOfSelection.isFenced)
                            {
                                AddTo = parentOfSelection._myParent;
                                idx = parentOfSelection.RemoveMe(indent);
                            }

                            AddTo.myAddChild(indent, new_stk_ml, true, idx);

                            // The selection list is cleared once this selection's items have been
                            // moved out, so they are no longer listed as selected.
                            list_of_selections.Clear(indent);


                            myCell_first.DumpAll(indent);
                            MySection mysection = myCell_first.Get_mySection(false);


                            // Layout, autosave and refresh run once for each selection, after that
                            // selection's new node is in place.
                            if (current_page != null)
                                current_page.CalcSizeLayout(indent);
                            else
                            if (mysection != null)
                                mysection.CalcSizeLayout(indent);



                            APP.DoAutoSave_Local(indent);

                            APP.RefreshMe(indent, myCell_first);
                        }
                    }

                }
            }
            /// <summary>
            /// Wraps each selection in a root expression built by ML.mroot from the serialised
            /// items and ML.kMRoot_Sqrt_xml. It follows the same move, serialise, parse and insert
            /// steps as SquareSelection. Unlike that method, the cell comes from each selection's
            /// own first item, and the parsed node has its selection cleared. No fenced parent is
            /// replaced, and refresh runs before autosave.
            /// </summary>
            public static void SqRootSelection()
            {
                string indent = "sqroot: ";


                 MyCell myCell_first = null;

                MyPage current_page = APP.getTopmostMyPage();
                if (current_page != null)
                {

                    current_page?.Page_UndoXmlList_Append(indent);

                    MyLinkedList<MyLinkedList<MyBase>> list_of_selections = current_page.getMultiSelectionList(indent);
                    if (!APP.isValid(list_of_selections))
                    {
                        APP.SendMsgBox_OK(indent, "No selection.", "Please select objects to be squared", myDoNothing_OK);
                        return;
                    }
                    // list_of_selections - is one or more MyLinkedList<MyBase>
                    // each MyLinkedList<MyBase> - hold one selection

                    MyLinkedList<MyBase>[] selection_list_array = list_of_selections.ToArray();
                    // Each selection is handled on its own; one that lies in no cell is skipped
                    // while later ones are still processed.
                    foreach (MyLinkedList<MyBase> sel_list in selection_list_array)
                    {
                        // should only do it once, for each array
                        MyBase[] selection_array = sel_list.ToArray();
                        // idx is the first selected item's position in its list, read before
                        // removal; the new node is inserted into selection_parent at that index.
                        MyLinkedList<MyBase> onWhichMLink = selection_array[0].List_Im_On;
                        int idx = onWhichMLink.IndexOf(selection_array[0]);

                        myCell_first = selection_array[0].Get_myCell(false);
                        if (myCell_first != null)
                        {
                            myCell_first.DumpAll(indent);

                            MyStack new_stk = new MyStack(indent, "new square", null, false, eStkDir.Horz_LeftRight, eHorzAlign.Center, eVertAlign.Center);
                            new_stk._myXmlElement = "mrow";
                            new_stk._myAttr = new MyAttrs(new_stk);

                            MyDebug.DPrint(Global.sprintf("{0} get selection as xml ", indent
                                    ), false);


                            // Unlike SquareSelection, the children are found through the cell's
                            // parent that holds the selection; as there, they are chosen by
                            // membership in this selection's array.
                            MyStack selection_parent = myCell_first.GetParentWithSelection();


                            MyBase[] parent_children = selection_parent.ChildListToArray();
                            if (APP.isValid(parent_children))
                            {
                                // parAryIdx only numbers the children in the debug output.
                                int parAryIdx = 0;
                                foreach (MyBase child in parent_children)
                                {
                                    MyDebug.DPrint(Global.sprintf("{0} parAry[{1}] {2}", indent, parAryIdx, Dynamics.NamedPtr(child)), false);
                                    parAryIdx++;

                                    if (APP.isOnArray(indent, child, selection_array))
                                    {
                                        MyDebug.DPrint(Global.sprintf("{0} get selection as xml {1}", indent, Dynamics.NamedPtr(child)), false);
                                        child.List_Im_On.Remove(child);
                                        child.ForceClrIsSelected_recur(indent, null);
                                        new_stk.myAddChild(indent, child);
                                    }

                                }
                            }

                            bool for_copy_surround_selection = true;
                            string nodes = ML.getXml(indent, new_stk, for_copy_surround_selection);



                            MyDebug.DPrint(Global.sprintf("{0} get selection as xml '{1}'", indent, nodes), false);



                            // The serialised items are the first argument to ML.mroot and
                            // ML.kMRoot_Sqrt_xml the second; no parentheses are added here, unlike
                            // SquareSelection.
                            string new_xml = ML.mroot(nodes, ML.kMRoot_Sqrt_xml);

                             bool changedToLongDivision = false;
  
                            MyBase dummyBase = null;
                            MyBase new_stk_ml = ML.MakeFromXml(indent, new_xml, false, null, ref changedToLongDivision, true, false, false, ref dummyBase);
                            // The parsed root and everything beneath it have their selected flag
                            // cleared before insertion.
                            new_stk_ml.ForceClrIsSelected_recur(indent, null);

                            MyBase AddTo = selection_parent;

                            AddTo.myAddChild(indent, new_stk_ml, true, idx);

                            // Clearing the list inside the loop leaves the remaining selections
                            // untouched, because the loop walks its array copy.
                            list_of_selections.Clear(indent);


                            MySection mysection = myCell_first.Get_mySection(false);

                            if (current_page != null)
                                current_page.CalcSizeLayout(indent);
                            else
                            if (mysection != null)
                                mysection.CalcSizeLayout(indent);

                   



                            // Here the refresh comes before the local autosave, the reverse of
                            // SquareSelection.
                            APP.RefreshMe(indent, myCell_first);

                            APP.DoAutoSave_Local(indent);

                        }
                    }

                }


            }



            /// <summary>
            /// Changes the shared zoom step count and reapplies it to the active page's diagram.
            /// zoomDef resets the count to zero and zoomIn adds one step. Otherwise one step is
            /// removed only while currentZoom - zoomInc stays above zero, so the factor can't drop
            /// to zero or below. Example: at 2 steps the scale is 1 + 2*zoomInc, and one zoom-out
            /// makes it 1 + zoomInc. Nothing changes when there is no active page or it has no view
            /// stack.
            /// </summary>
            public static void zoomDiagWin(string indent, bool zoomIn, bool zoomDef = false)
            {
                if (APP.CurrentActivePage != null)
                {
                    MyView_Stk vs = APP.CurrentActivePage.Get_myView_Stk(false);
                    if (vs != null)
                    {
                        // The undo entry is appended even when the zoom-out limit leaves the step
                        // count unchanged.
                        APP.CurrentActivePage?.Page_UndoXmlList_Append(indent);

                        if (zoomDef)
                            currentZoomIncrements = 0;
                        else
                        if (zoomIn)
                            currentZoomIncrements++;
                        else
                        if (currentZoom - zoomInc > 0)
                            currentZoomIncrements--;

                        MyDebug.DPrint_whereFrom(Global.sprintf("{0}currentZoomIncrements: {1}", indent, currentZoomIncrements), false);

                        // The absolute factor currentZoom is passed as scaleBy together with a new
                        // MyPoint as the reference point.
                        zoomDiagWin(indent, vs, new MyPoint(), currentZoom);

                        // Once scaling is done, the graphs of the page diagram's page list are
                        // recalculated.
                        MyPageDiag myPgDg = APP.CurrentActivePage.Get_myPageDiag(false);

                        // 1 MyPage
                        MyPage.reCalcGraphs(indent, myPgDg._myPageList);


                    }
                }
                else
                {
                    MyDebug.DPrint(Global.sprintf("{0}No active page", indent), false);
                }
            }

            /// <summary>
            /// Reapplies the stored zoom to the active page without redrawing. It does nothing at
            /// zero steps. When doing_undo is set, no undo entry is appended, so replaying an undo
            /// does not record a new one.
            /// </summary>
            public static void zoomDiagWin_Current(string indent, bool doing_undo = false)
            {
                if (APP.CurrentActivePage != null)
                {
                 
                    if (currentZoomIncrements != 0)
                    {
                        MyScrollablePage myscroll = APP.CurrentActivePage.Get_myScrollablePage(false);
                        // The vertical scroll position is read before scaling and written back
                        // afterwards, so the scroll offset is unchanged by the zoom.
                        int yloc = myscroll.myLoc_Y;


                        MyView_Stk vs = APP.CurrentActivePage.Get_myView_Stk(false);
                        if (vs != null)
                        {
                            if( ! doing_undo)
                                APP.CurrentActivePage?.Page_UndoXmlList_Append(indent);

                            // noRefresh skips the redraw inside the scaling overload; this method
                            // leaves the refresh to its caller.
                            bool noRefresh = true;
                            zoomDiagWin(indent, vs, new MyPoint(), currentZoom, noRefresh);

                            MyPageDiag myPgDg = APP.CurrentActivePage.Get_myPageDiag(false);

                            // 1 MyPage
                            MyPage.reCalcGraphs(indent, myPgDg._myPageList);
                        }

                        myscroll.myLoc_Y = yloc;
                    }

                }
     
            }

            /// <summary>
            /// Scale the current keyboard or page
            /// </summary>
            /// <param name="indent"></param>
            /// <param name="vs"></param>
            /// <param name="pt"></param>
            /// <param name="scaleBy"></param>
            /// <param name="noRefresh"></param>
            public static void zoomDiagWin(string indent, MyView_Stk vs, MyPoint pt, float scaleBy, bool noRefresh = false)
            {

                bool dbg = false;

                // tmpPt is pt after ScaleBy minus pt itself, the shift of the reference point
                // caused by scaling. It becomes the new location of whichever view is scaled.
                MyPoint tmpPt = pt.ScaleBy(scaleBy);
                tmpPt -= pt;


                // Only the view that owns vs is scaled: the current keyboard if its view stack is
                // vs, otherwise the active page's diagram. If vs belongs to neither, nothing
                // changes.
                if (APP.CurrentKeyboard != null && APP.CurrentKeyboard.Get_myView_Stk(false) == vs)
                {
                    MyKeyboard current_kbd = APP.CurrentKeyboard;
                    if (dbg)
                        MyDebug.DPrint(Global.sprintf("{0}{1}    scaling keyboard: {2}       pt: {3}",
                                     indent,
                                     current_kbd.namedPtr,
                                     scaleBy,
                                     pt.ToString()),
                                     false);              // NOTE: ALWAYS leave this.

                    // Writing the return scale only while it is zero keeps the value saved before
                    // the first step, instead of overwriting it with an already zoomed one.
                    if (APP.isEqualZero(current_kbd.PinchScaleReturn))
                    {
                        // only saved when the pinch is zero
                        current_kbd.SetPinchScaleReturn(indent, current_kbd.scaledBy);
                    }

                    // Current values are saved before ScaleMe changes them. Layout is recalculated
                    // only after both the scale and the new location are set.
                    current_kbd.SavePreScaledValues(indent);
                    current_kbd.ScaleMe(indent, scaleBy, true, dbg);
                    current_kbd.setMyLoc(indent, tmpPt);
                    current_kbd.CalcSizeLayout(indent);

                    if (!noRefresh)
                        APP.RefreshMe(indent, current_kbd);
                }
                else
                if (APP.CurrentActivePage != null && APP.CurrentActivePage.Get_myView_Stk(false) == vs)
                {
                    MyPage current_page = APP.CurrentActivePage;
                    MyPageDiag current_page_diag = APP.CurrentActivePage.Get_myPageDiag(false);

                    float scale = scaleBy;
                    if (dbg)
                        MyDebug.DPrint(Global.sprintf("{0}{1}    scale too: {2}   from  {3}",
                                     indent,
                                     current_page_diag.namedPtr,
                                     scale,
                                     current_page_diag.currentScale),
                                     false);              // NOTE: ALWAYS leave this.
                    // currentScale records the absolute factor on the page diagram before ScaleMe
                    // is applied with it.
                    current_page_diag.currentScale = scale;

                    // No undo entry is appended here; the zoomDiagWin callers record it before
                    // scaling.

                    current_page_diag.SavePreScaledValues(indent);

                    current_page_diag.ScaleMe(indent, scale, true, dbg);
                    current_page_diag.setMyLoc(indent, tmpPt);
                    current_page_diag.CalcSizeLayout(indent);

                    if (dbg)
                        MyDebug.DPrint(Global.sprintf("{0}{1}    after scaling",
                                     indent,
                                     current_page_diag.namedPtr),
                                     false);              // NOTE: ALWAYS leave this.

                    // zoomDiagWin_Current passes noRefresh as true; the button-driven zoom leaves
                    // it false and gets a redraw here.
                    if (!noRefresh)
                        APP.RefreshMe(indent, current_page_diag);
                }
            }

            /// <summary>
            /// Both zoom entry points read this property and pass it as the absolute scaleBy.
            /// </summary>
            public static float currentZoom
            {
                get
                {
                    // Zoom is linear in the step count: 0 steps gives 1.0, and each step adds or
                    // removes zoomInc. zoomDiagWin stops zoom-out steps before the factor would
                    // reach zero or below.
                    return 1.0F + ((float)currentZoomIncrements * zoomInc);
                }
            }


      
            /// <summary>
            /// Expands every section of the topmost page; closeSections compresses them all. Both
            /// do nothing when no page is open.
            /// </summary>
            public static void openSections(string indent)
            {
                MyPage myPage = APP.getTopmostMyPage();
                if (myPage != null)
                {
                    int sectioncnt = myPage.Count;
                    myPage.UnCompressAll(indent);
                }

            }
            public static void closeSections(string indent)
            {
                MyPage myPage = APP.getTopmostMyPage();
                if (myPage != null)
                {
                    int sectioncnt = myPage.Count;
                    myPage.CompressAll(indent);
                }
            }
            /// <summary>
            /// If any row note is visible, all are closed; only when none is visible are all shown.
            /// A mix of open and closed notes therefore becomes all closed.
            /// </summary>
            public static void toggleRowNotes(string indent)
            {
                MyPage myPage = APP.getTopmostMyPage();
                if (myPage != null)
                {
                    if (myPage.GetVisibleRowNotes_Cnt() > 0)
                        myPage.CloseAllRowNotes(indent);
                    else
                        myPage.ShowAllRowNotes(indent);
                }
            }
 
            /// <summary>
            /// Get all the files that are open
            /// </summary>
            /// <param name="indent"></param>
            /// <returns></returns>
            public static MyLinkedList<MyPageDiag> getOpenFiles(string indent )
            {
                // Open files are the page diagrams held by the user space view stack, returned as
                // that stack supplies them.
                MyLinkedList<MyPageDiag> pageDiags = APP.UserSpace_VS.getPageDiags(indent );                 

                return pageDiags;
            }

            /// <summary>
            /// Collects open diagrams whose file is shared and whose owner differs from the current
            /// login's user name. A new list is always returned, empty when nothing matches.
            /// </summary>
            public static MyLinkedList<MyPageDiag> getOpenSharedFiles_OtherOwners(string indent)
            {
                MyLinkedList<MyPageDiag> return_list = new MyLinkedList<MyPageDiag>("");

                MyLinkedList<MyPageDiag> all_open_diags = getOpenFiles(indent);

                if (APP.isValid(all_open_diags, 1))
                {
                    foreach (MyPageDiag me in all_open_diags)
                    {
                        // Diagrams without file info are skipped. The owner test uses C# string
                        // inequality, which is ordinal and case-sensitive.
                        if (me.fileInfo != null && me.fileInfo.isShared && me.fileInfo.Owner != MyCntx.Current_Login.UserName)
                            return_list.Add(me);
                    }
                }
 
                return return_list;
            }

            /// <summary>
            /// Like getOpenSharedFiles_OtherOwners, but keeps shared files of every owner, the
            /// current user included.
            /// </summary>
            public static MyLinkedList<MyPageDiag> getOpenSharedFiles(string indent)
            {
                MyLinkedList<MyPageDiag> return_list = new MyLinkedList<MyPageDiag>("");

                MyLinkedList<MyPageDiag> pageDiags =APP.UserSpace_VS.getPageDiags(indent);
      
                if (APP.isValid(pageDiags, 1))
                {
                    foreach (MyPageDiag me in pageDiags)
                    {
                        if (me.fileInfo != null && me.fileInfo.isShared)
                            return_list.Add(me);
                    }
                }

                return return_list;
            }


            /// <summary>
            /// This is the Tabs set up!
            /// </summary>
            /// <param name="indent"></param>
            public static void Do_Tabs(string indent)
            {
                indent += "--Tabs-- ";

            }




            /// <summary>
            /// Cascade (multiple) 
            ///    - the diagram windows, as grab bars
            ///          - in columns that fit the height of the user space
            /// </summary>
            /// <param name="indent"></param>
            /// <param name="page_to_minimize"></param>
            public static void Do_Cascade(string indent, MyBase page_to_minimize)
            {
                indent += "--Cascade-- ";

                // x and y hold the slot of the current diagram. y advances one grab bar height per
                // diagram and is reset at the start of each column.
                int x = 0;
                int y = 0;

                // The three layout flags are set so that only cascade mode is on.
                APP.isTiled = false;
                APP.isCascaded = true;
                APP.isSideBySide = false;

                APP.Keyboard_Off(indent);

                MyLinkedList<MyPageDiag> pageDiags = APP.UserSpace_VS.getPageDiags(indent);
  
                if (APP.isValid(pageDiags, 1))
                {
                    // Sorting with MyPageDiag.CompareSortFilePicker fixes the order in which
                    // diagrams fill the columns.
                    pageDiags.SortMe(MyPageDiag.CompareSortFilePicker);

                    int least_cnt = 2;
                    // Each column is w wide, half of the main panel width minus the side button
                    // panel width, so two columns fill that width.
                    int w = ((_this_._myMainPnl.myW - _mySideButPnl.myW) / least_cnt);

                    // h is how many grab bars fit in the user space height by integer division,
                    // reduced by 2 when above 4. Example: a height of 300 with a grab bar height
                    // of 30 gives 10, then 8 rows per column.
                    int h = APP.UserSpace_VS.myH / SysConst.kDef_GrabBar_Height;
                    if (h > 4)
                        h -= 2;

                    for (MyForEach<MyPageDiag> fe = new MyForEach<MyPageDiag>(pageDiags.ToArray(), false); fe.inRange; fe.next())
                    {
                        MyPageDiag curpd = fe.current;
                        MyLogicalDiagBase lg = curpd.Get_myLogWin(false);
                        MyLogicalDiagWinBase lgw = curpd.Get_myLogDiagWin(false);



                        lgw.BringToFront_Logical(indent, false);

                        // Example with h = 8: items 0 to 7 form column 0 at x = 0, with y from one
                        // to eight grab bar heights. Item 8 starts column 1 at x = w, and y goes
                        // back to one grab bar height. The first row always sits one grab bar
                        // below the top.
                        int col = fe.currentIdx / h;
              
                        if (fe.currentIdx % h == 0)
                        {
                            y = SysConst.kDef_GrabBar_Height;
                        }
                       
               

                        x = w*col;

      
                      {
                            MyPoint doing_this_at = new MyPoint(x, y);
                            MyGrabBar mygb = curpd.GetChild_myGrabBar();
                            TMA_Cloud.MyFileInfo fi = mygb.fileInfo;
                            if (fi != null)
                            {
                                MyDebug.DPrint_Output(Global.sprintf("{0} open at:  {1}      {2}",
                                    indent, doing_this_at.ToString(),
                                    fi.Owner + "::" + fi.FileName),
                                    false);
                            }
                            // With page_to_minimize null every diagram is moved. Otherwise only
                            // the matching one is moved, but it still takes the slot of its sorted
                            // index.
                            if (page_to_minimize == null ||  curpd == page_to_minimize)  
                            {
                                bool do_move_top_only = true;
                                // The diagram is moved to its slot and sized w wide by one grab
                                // bar high, with only its top part moved.
                                APP.Page_MyMove(indent, lg, new MyPoint(x, y), new MySize(w, SysConst.kDef_GrabBar_Height), do_move_top_only);
                                curpd.setisCascaded(indent, true);
                           
                                bool set_all_navi_ends = true;
                                // The grab bar is then laid out for the new size, given its colour
                                // and icon from the diagram's file info, and recalculated. The
                                // diagram is marked as laid out.
                                lgw.GetChild_myGrabBar()?.setupGrabBarLayout(indent, do_move_top_only, set_all_navi_ends);

                                MyFilePicker.Do_GrabbarColorAndIcon(indent, curpd.fileInfo, curpd, true);

                                mygb.CalcSizeLayout(indent);
                                curpd.isCalculatedLayout = true;

                            }

                 
                        }
            
                        y += SysConst.kDef_GrabBar_Height;
                     
  
                    }

           




                }


                // After placement, a refresh to-do is queued for every diagram, moved or not.
                for (MyForEach<MyPageDiag> fe = new MyForEach<MyPageDiag>(pageDiags.ToArray(), false); fe.inRange; fe.next())
                {
                    APP.addMyToDo(indent, APP.eToDo.eRefreshMB, fe.current);
                }

                _this_?.TurnMsg_Off(indent);

                MyDebug.DPrint_Output(Global.sprintf("{0} end of Do_Cascade", indent), false);
            }


            public static void sideBySideDiagWin(string indent)
            {
                APP.isTiled = false;
                APP.isCascaded = false;
                APP.isSideBySide = true;

                APP.Keyboard_Off(indent);

                MyLinkedList<MyPageDiag> pageDiags = APP.UserSpace_VS.getPageDiags(indent);

                // At least two diagrams are needed, and only the first two are arranged.
                if (APP.isValid(pageDiags, 1) && pageDiags.Count >= 2)
                {
                    MyLogicalDiagWinBase right = pageDiags.AtIndex(1).Get_myLogDiagWin(false);
                    MyLogicalDiagWinBase left = pageDiags.AtIndex(0).Get_myLogDiagWin(false);

                    // Width and height are the user space size less fixed adjustments, and each
                    // diagram gets half the width and the full height.
                    int width = APP.UserSpace_VS.myWidth - SysConst.kMainPanel_WindowWidthAdjustment;
                 
                    int height = APP.UserSpace_VS.myHeight - SysConst.kMainPanel_HeightAdjustment;
                

                    int w = width / 2;
                    int h = height;
                    right.myResize(indent, new MySize(w, h));
                    left.myResize(indent, new MySize(w, h));

                    // The diagram at index 1 goes to the left edge and the one at index 0 to x =
                    // w. The diagram at index 0 is brought to front last.
                    APP.Page_MyMove(indent, right, new MyPoint(0,0), null, false, false);
                    APP.Page_MyMove(indent, left, new MyPoint(w, 0), null, false, false);

                    right.BringToFront_Logical(indent, false);
                    left.BringToFront_Logical(indent, false);
                }
            }



            /// <summary>
            /// Turns the keyboard off, then calls Dialog_Off for each open diagram, walking an
            /// array copy of the list.
            /// </summary>
            public static void closeAllFiles(string indent)
            {
                APP.Keyboard_Off(indent);

                MyLinkedList<MyPageDiag> pageDiags = APP.UserSpace_VS ?.getPageDiags(indent);

                if (APP.isValid(pageDiags, 1))
                {
                    for (MyForEach<MyPageDiag> fe = new MyForEach<MyPageDiag>(pageDiags.ToArray(), false); fe.inRange; fe.next())
                    {
                        APP.Dialog_Off(indent, fe.current);
                    }                    
                }
            }



 

            /// <summary>
            /// Returns true only when the cell holding mb has exactly one child and that child is a
            /// MyNode whose entity is Entity.EmptyBox. A null mb, no cell, or any other content
            /// gives false.
            /// </summary>
            public static bool isEmptyCell(string indent, MyBase mb)
            {
                bool ok = false;

                if (mb != null)
                {
                    MyCell mc = mb.Get_myCell(false);
                    if (mc != null)
                    {
                        if (mc.Count == 1)
                        {
                            MyBase empty_frac = mc.ChildFirst();
                            if (empty_frac is MyNode && (empty_frac as MyNode).myEntity == Entity.EmptyBox)
                                return true;
                        }
                    }
                }
                return ok;
            }

 

            /// <summary>
            /// Checks the file of the topmost page diagram. It returns false when there is no
            /// diagram or no file info; otherwise the file-info overload decides, with noMsg passed
            /// as its noDialog.
            /// </summary>
            public static bool CheckHavePermission(string indent, bool noMsg = false)
            {
                TMA_Cloud.MyFileInfo fi = null;
                MyPageDiag pd = APP.getTopmostPageDiag();
                if (pd != null)
                {
                    fi = pd.fileInfo;
                }

                return (fi != null && CheckHavePermission(indent, fi, noMsg));
            }

            /// <summary>
            /// Returns whether isPageEditable accepts the page. A null page returns false with no
            /// message.
            /// </summary>
            public static bool CheckHavePermission(string indent, MyPage page, bool noMsg  = false)
            {
                bool ok = true;

                if (!isPageEditable(indent, page))
                {

                    MyDebug.DPrint(Global.sprintf("{0} Open SaveAs message request:  {1}", indent, Dynamics.NamedPtr(page)), false);

                    isPageEditable(indent, page);

                    if (page == null)
                        return false;





                    MyForms.MyFormType _frm = MyForms.getTopInstance(indent);
                    // The message appears only when noMsg is off and the top form is the editor. A
                    // phone in read-only mode gets the device message; otherwise the page's file
                    // name is reported as read only.
                    if (!noMsg && (_frm is MyForms.Form_Editor))
                    {
                        page.getFilename(indent, out string name, out string path);

                        if (APP.isPhone_ReadOnly)
                            OpenMsgBox_OKBut(indent,  new string[] { "Editor is read-only on", "phones due to screen size." }, null);
                        else
                            OpenMsgBox_OKBut(indent, new string[] { name, "is Read only" }, null);
                    }

                    ok = false;

                }

  
                return ok;
            }


            /// <summary>
            /// A null file info returns false without a dialog. Otherwise isPageEditable for the
            /// file decides, and the message rules match the page overload, with fi.FileName in the
            /// text.
            /// </summary>
            public static bool CheckHavePermission(string indent, TMA_Cloud.MyFileInfo fi, bool noDialog = false)
            {
                bool ok = true;
                // fi could be null for New! as in New Page

                if (fi == null)
                {
                    MyDebug.DPrint(Global.sprintf("{0} fi is null", indent), false);
                    ok = false;
                }
                else
                if (!isPageEditable(indent, fi))
                {
                    MyDebug.DPrint(Global.sprintf("{0} file not editable:  {1}", indent, fi.ToString()), false);

                    MyForms.MyFormType _frm = MyForms.getTopInstance(indent);
                    if (!noDialog && (_frm is MyForms.Form_Editor))
                    {
                        if (APP.isPhone_ReadOnly)
                            OpenMsgBox_OKBut(indent, new string[] { "Editor is read-only on", "phones due to screen size." }, null);
                        else
                            OpenMsgBox_OKBut(indent, new string[] { fi.FileName, "is Read only" }, null);
                    }
                    ok = false;
                }
                return ok;
            }

            /// <summary>
            /// Check whether the page can be edited,
            /// from the phone setting, the page itself and the FileInfo of its page diag
            /// </summary>
            /// <param name="indent"></param>
            /// <param name="page"></param>
            /// <returns></returns>
            public static bool isPageEditable(string indent, MyPage page)
            {
                bool dbg = false;
                // Checks in order: the phone read-only setting, the page's own isReadOnly flag,
                // then the file info of the page's diagram. The first one that fails makes the
                // result false, and a null page is also false.
                bool ok = true;
                if (page != null)
                {
                    MyPageDiag pd = page.Get_myPageDiag(false);
                    if (dbg) MyDebug.DPrint(Global.sprintf("{0} page:fileInfo:   {1}", indent, pd.fileInfo?.ToString()), false);

                    if (APP.isPhone_ReadOnly)
                    {
                        ok = false;
                    }
                    else
                    if (page.isReadOnly)
                    {
                        ok = false;
                    }
                    else
                    {
                        TMA_Cloud.MyFileInfo fi = null;
                        if (pd != null)
                            fi = pd.fileInfo;

                        if (dbg) MyDebug.DPrint(Global.sprintf("{0} panel:page:fileInfo:   {1}:{2}:{3}     fi.Permision: {4}", indent, 
                            pd?.namedPtr,
                            page?.namedPtr,
                            fi?.namedPtr,
                            fi?.Permission),
                            false);
                        // By C# precedence this reads (fi != null && fi.isReadOnly("")) || fi ==
                        // null. A page with no page diagram or no file info therefore counts as
                        // not editable.
                        if (fi != null && fi.isReadOnly("") || (fi == null))
                        {
                            if(dbg) MyDebug.DPrint_whereFrom(Global.sprintf("{0} read-only Permision for this: {1}", indent, fi?.namedPtr),false);
                            ok = false;
                        }
 
                        if (dbg) MyDebug.DPrint(Global.sprintf("{0} read-only check here: {1} ", indent, Dynamics.NamedPtr(page)), false);
                    }
                    if (dbg) MyDebug.DPrint(Global.sprintf("{0} isPageEditable is:  {1}          {2}", indent, ok, Dynamics.NamedPtr(page)), false);
                }
                else
                {
                    if (dbg) MyDebug.DPrint(Global.sprintf("{0} page is null:  ", indent), false);
                    ok = false;
                }

                return ok;
            }

            /// <summary>
            /// this is used by picker's that do not have pagediag yet
            /// new, etc
            /// </summary>
            /// <param name="indent"></param>
            /// <param name="fi"></param>
            /// <returns></returns>
            public static bool isPageEditable(string indent, TMA_Cloud.MyFileInfo fi)
            {
                bool dbg = false;
                // Unlike the page overload, there is no page-level flag here: only the phone
                // setting and fi.isReadOnly decide, and a null fi is false.
                bool ok = true;
                if (fi != null)
                {
                    if (APP.isPhone_ReadOnly)
                    {
                        ok = false;
                    }
                    else if (fi.isReadOnly(indent, dbg))
                    {
                        if (dbg) MyDebug.DPrint_whereFrom(Global.sprintf("{0} read-only Permision for this: {1}", indent, fi?.namedPtr), false);
                        ok = false;
                    }
                }
                else
                {
                    MyDebug.DPrint(Global.sprintf("{0} page is null:  ", indent), false);
                    ok = false;
                }

                return ok;
            }



            /// <summary>
            /// Clears the shift state and the highlighted keys.
            /// </summary>
            public static void ClearDoShift(string indent)
            {
                // Does nothing unless shift is on. Otherwise it clears the selected button, the
                // held button and both highlighted keys, then refreshes the header and the
                // keyboard so the cleared state is redrawn.
                if (APP.doShift)
                {
                    APP.doShift = false;                 
                    APP.setSelected_Button(indent, null);
                    APP.Selected_ButtonHold = null;

                    APP.CurrentKeyHighlighted = null;
                    APP.CurrentKeyHighlighted_1 = null;

                    _this_?.refreshHeader(indent);
                    APP.RefreshMe(indent, APP.CurrentKeyboard);
                }
            }





            /// <summary>
            /// Forwards to doDelete with "BackSpace: " added to the log prefix, passing cnt and
            /// shifted unchanged and false as the third argument.
            /// </summary>
            public static void BackSpace(string indent, int cnt, bool shifted = false)
            {
                doDelete(indent + "BackSpace: ", cnt , false, shifted);
            }



        }
        #endregion Form_Editor

    }
}
