using System;
using System.Linq;
using System.Windows.Forms;
using System.Windows;
using System.Runtime.InteropServices;
using TMA_Cloud;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Xml;
using System.Xml.XPath;
using System.Security;
using DebugStuff;
using System.Security.Cryptography;
using System.Security.Policy;

namespace FenvaTra
{
    //===================================================================================
    public partial class MyForms
    {
        //===================================================================================
        public partial class Form_Editor : MyForms.MyFormType
        {

            //-------------------------------------------------------------------------------
            //-------------------------------------------------------------------------------
            public static void PasteAtCursor(string indent, MyBase activeCursor = null, MyPoint rel_pt = null, bool from_Ctrl_V = false, bool shifted = false, MyBase row = null)
            {
                indent += "Paste: ";
                // A touch in a drawing comes in its row's frame; insertShape places shapes in the drawing's.
                if (row is MyDrawing)
                    rel_pt -= row.myLoc_Copy;

                MyBase parent0 = activeCursor;

                MyBase parent1 = activeCursor;
                parent1 ??= APP.getSelectedCell_or_Cmt();
                parent1 ??= APP.getSelectedRow_or_Cmt();
                parent1 ??= APP.getSelectedCell_Or_Drawing();

                MyPage myPage = parent1?.Get_myPage(false);

                // With no selection, the page is found from the explicit cursor, or failing that
                // from the last cursor. This lets a paste work after the user has clicked away.
                if (myPage == null)
                {
                    //----------------------------------
                    // parent1 is null - no Selected_Cell
                    // - check MyOp.lastCursor instead
                    //----------------------------------
                    MyBase tmp = MyOp.lastCursor;
                    if (activeCursor != null)
                        tmp = activeCursor;
                    //Note: ok - we can go back and select a drawing and then do a paste. Done! Should work fine it it just works now
                    myPage = tmp?.Get_myPage(false);

                    if (myPage == null)
                    {
                        APP.SendMsgBox_OK(indent, "Please select target cell", "or comment for paste", MyFormType.myDoNothing_OK);
                        return; // drop at page #>0 and quit
                    }
                }
                // Pasting at the cursor inside a selected drawing is ignored here. Shapes reach a
                // drawing through the shapes clipboard path, which uses the selected drawing.
                if (parent1 is MyDrawing)
                {
                    MyDebug.DPrint_eyeCatcher($"{indent} ignore paste-at-cursor in a drawing ");
                    return;
                }
                //----------------------------------
                // use current cursor, not last one we add a lot
                // ...but first when user backs up to make a paste
                // ...use the cursor position from the paste
                // be sure to have a valid locator available
                //----------------------------------

                if (activeCursor == null)
                    activeCursor = APP.ActiveNode;
                if (activeCursor == null)
                    activeCursor = MyOp.lastCursor;
                // A copied drawing takes precedence over every other clipboard, and it needs no
                // cursor. The undo snapshot is taken first, so the insert can be undone.
                if ((parent1 != null) && APP.isValid(APP.ClipBoard_Drawing_xml))
                {
                    myPage?.Page_UndoXmlList_Append(indent); // undo...

                    InsertDrawing(indent, parent1);

                    return;
                }

                //----------------------------------
                // not pasting drawing...
                // ...using "myPage" for undo.
                // ...if no cursor, say so and quit
                //----------------------------------
                if (activeCursor == null)
                {
                    APP.SendMsgBox_OK(indent, "Please select for cursor", MyFormType.myDoNothing_OK);
                    return;
                }
                // The undo snapshot is taken before any change to the page, so one undo restores
                // the state from before the paste.
                myPage?.Page_UndoXmlList_Append(indent); // undo...

                //----------------------------------
                // ...otherwise proceed as normal
                //
                // PasteAtCursor is enabled from
                // - a selected row
                // - a selected comment
                // - a selected 
                //...and cells can exist for WYSIWYG
                //   only in a cmt, so that's why you
                //   may be inside a cmt
                //----------------------------------
                bool redraw_VS = false;
                bool redraw_DEV = true;
                MyBase row_base = activeCursor.Get_my_Row(indent); // this is the dest
                MyBase rowNote = activeCursor.Get_myRowNote(false);
                // The paste needs a destination row for its index and section. Without one, it
                // stops before anything is changed, although the undo snapshot has already been
                // taken.
                if (row_base == null)
                {
                    return; // drop silently
                }
                //--------------------------------
                // FIXED: if text the system clipboard insert that
                // - users complain if paste doesn't get the text
                // - ignore Ctrl_V C/V buttons too - do it
                // - skip this if E2 list and plain xml
                //--------------------------------
                bool gotSysClipboard =
                    !APP.isValid(APP.ClipBoard_xml) &&
                    !APP.isValid(APP.ClipBoard_Drawing_xml) &&
                    !APP.isValid(APP.ClipBoard_Shapes_xml) &&
                    !APP.isValid(APP.ClipBoard_Cmt_xml) &&
                    !APP.isValid(APP.ClipBoard_eqRow_xml) &&
                    !APP.isValid(APP.ClipBoard_multiRow_xml);
                if (!gotSysClipboard)
                    gotSysClipboard = (rowNote != null);

                string words_xml = null;

                if (gotSysClipboard)
                {
                    string words = Global.Get_SysClipboard(indent); // the normal Copy()-ops
                    // An empty wrapper means the system clipboard held nothing usable, so no text
                    // XML is made.
                    if (words != "<mrow_wrapper></mrow_wrapper>")
                    {
                        MyDebug.DPrint_Output($"{indent} Get_SysClipboard:  {words}");
                        words_xml = Global.ParseWords_toXml(indent, words);
                    }
                }
                //--------------------------------
                // Paste order
                // - only one cmt xml per cmt so it's 
                //   a valid rule. You can have several
                //   cells, with whitespace between them
                // - but 'rowNote' is for selected comment
                //---------------------------------
                bool redraw_cell = true;
                bool do_auto_dim = false;
                //-------------------------------
                // use row or cell xml, do row's section ops
                // with an equation cell, get that 
                // equation into 'op_xml'
                //-------------------------------
                MySection section = row_base?.Get_mySection(false);
                if (section != null)
                {
                    //--------------------------------
                    // op_xml from clipboard:
                    // - local_cell_or_row_obj is from shift-ctrl-c or shift-f3
                    //   so that it's private.
                    // - if clpBrd_xml and either of
                    //   Insert-In-Cmt, from correct cmt then
                    //   override the Ctrl-X clipboard
                    //--------------------------------
                    string op_xml = null;
                    if (APP.isValid(APP.ClipBoard_eqRow_xml))
                    {
                        op_xml = APP.ClipBoard_eqRow_xml;
                    }
                    else
                    if (APP.isValid(APP.ClipBoard_Cmt_xml))
                    {
                        op_xml = APP.ClipBoard_Cmt_xml;
                    }
                    bool insertCmt = APP.InsertRowIntoComment || (activeCursor?.Get_myRowNote(false) != null);
                    bool movedToPlain = false;
                    if (APP.isValid(op_xml) && insertCmt)
                    {
                        // A row or comment copied while the target is a comment, or while rows are
                        // set to go into comments, is moved onto the plain clipboard so the
                        // comment branch below inserts it as content instead of as a new row.
                        APP.ClipBoard_xml = op_xml;
                        op_xml = null;
                        movedToPlain = true;
                    }
                    if (from_Ctrl_V)
                    {
                        if (!APP.isValid(APP.ClipBoard_xml) &&
                            !APP.isValid(APP.ClipBoard_Drawing_xml) &&
                            !APP.isValid(APP.ClipBoard_Shapes_xml) &&
                            !APP.isValid(APP.ClipBoard_Cmt_xml) &&
                            !APP.isValid(APP.ClipBoard_eqRow_xml) &&
                            !APP.isValid(APP.ClipBoard_multiRow_xml) &&
                            !APP.isValid(APP.ClpBrd_forLatePaste_xml))
                        {
                            // Ctrl+V falls back to the system clipboard text only when every
                            // internal clipboard, including the late-paste one, is empty, so
                            // internal copies always take precedence over text from other
                            // applications.
                            op_xml = words_xml;
                            MyDebug.DPrint($"{indent} use system_clipboard_xml");
                        }
                    }
                    //---------------------------------
                    // get pasted cell or row
                    // - at the mouse location, handles 
                    //   the pasted item differently at
                    //   various scales. At the far scale
                    //   the mouse point was the center when
                    //   the cell was copied.
                    //---------------------------------
                    if (op_xml == null && !movedToPlain)
                    {

                        //--------------------------------
                        // if using R-Click menu and shift-ctrl-c
                        //   choose op_xml locally as opposed to
                        //   regular ctrl-c (which is also in
                        //   clipBoard)
                        //--------------------------------
                        if (APP.isValid(APP.ClipBoard_Cmt_xml))
                        {
                            op_xml = APP.ClipBoard_Cmt_xml;
                            APP.___ClipBoard_Cmt_xml = null;
                        }
                        if (APP.isValid(APP.ClipBoard_eqRow_xml))
                        {
                            op_xml = APP.ClipBoard_eqRow_xml;
                            APP.___ClipBoard_eqRow_xml = null;
                        }
                        if (APP.isValid(APP.ClipBoard_multiRow_xml))
                        {
                            op_xml = APP.ClipBoard_multiRow_xml;
                            APP.___ClipBoard_multiRow_xml = null;
                        }
                        if (op_xml == null)
                        {
                            // The late-paste clipboard is read only when nothing else supplied
                            // op_xml. It is then cleared, so it is used at most once.
                            op_xml = APP.ClpBrd_forLatePaste_xml;
                            APP.ClpBrd_forLatePaste_xml = null;
                        }
                    }
                    // With no row or comment XML to paste, a target inside a comment takes the
                    // plain clipboard or the system text as inline content. It returns early, so
                    // the layout refresh, undo follow-up and autosave at the end do not run for
                    // this path.
                    if (!APP.isValid(op_xml) && (APP.isValid(words_xml) || APP.isValid(APP.ClipBoard_xml)))
                    {
                        if ((row_base is MyEqRowCmt) || (rowNote != null))
                        {
                            string _xml = "";
                            if (APP.isValid(APP.ClipBoard_xml))
                                _xml = APP.ClipBoard_xml;
                            else
                                _xml = words_xml;
                            if (APP.isValid(_xml))
                            {
                                if (rowNote != null)
                                {
                                    MyBase m = ML.MakeFromXml_leave_mrow_wrapper(indent, _xml, false);
                                    APP.InsertAtCursor_noRefresh(indent, m);
                                }
                                else
                                if (row_base is MyEqRowCmt)
                                {
                                    (row_base as MyEqRowCmt).HandleKeystroke_Insert(indent, _xml);
                                }
                            }
                            if (!shifted)
                            {
                                bool isVerbose = false;
                                APP.Clr_AllClipBoards_xml(indent, isVerbose);
                            }
                            return; // drop silently
                        }
                    }
                    // Leading spaces are trimmed so the StartsWith tests below match the element
                    // names.
                    op_xml = op_xml?.TrimStart(' ');
                    if (APP.isValid(op_xml) &&
                        (op_xml.StartsWith("<my_eqrow_cmt") ||
                         op_xml.StartsWith("<my_eqrow>") ||
                         op_xml.StartsWith("<my_eqrow ")))
                    {
                        //----------------------------------
                        // fix: paste to a drawing is ok
                        // ...and can change the xml to only
                        // ...get the cells' maths into the drawing
                        // hence the list
                        //----------------------------------
                        redraw_VS = false;
                        MyDebug.DPrint($"{indent} paste here: '{op_xml}'");
                        MyDebug.DPrint($"{indent} paste here: APP.InsertRowIntoComment {APP.InsertRowIntoComment}");

                        //----------------------------------
                        // try and do a multi, if fails then
                        // try the mrow_wrapper and if that
                        // fails, then fix-it for the cmt case
                        //----------------------------------
                        bool found = false;
                        // The XML is parsed as it is first. If that fails, it is wrapped in
                        // mrow_wrapper and parsed again, so several sibling elements without a
                        // common root still form one document.
                        XmlElement doc = ML.Get_XmlDocElement(indent, new MyXml(op_xml));
                        if (doc != null)
                            found = true;
                        if (!found)
                        {
                            doc = ML.Get_XmlDocElement(indent, new MyXml(ML.mrow_wrapper(op_xml)));
                            if (doc != null)
                            {
                                op_xml = ML.mrow_wrapper(op_xml);
                                found = true;
                            }
                        }
                        //-----------------------------------
                        // paste to section but is this a drawing
                        // - then use modified op_xml to insert the
                        //   here as txt-field
                        //-----------------------------------
                        MyBase out_paste = ML.MakeFromXml(indent, op_xml, false, null, ref redraw_VS);
                        if (out_paste != null)
                        {
                            // A row pasted into a drawing row is not added as a row. Its left
                            // cell, balance and right cell are joined into one text field, and
                            // that text field is placed as a shape at rel_pt.
                            if ((row_base is MyEqRowDrw) && (out_paste is MyEqRow))
                            {
                                op_xml =
                                    (out_paste as MyEqRow).LeftCell.getXml(indent, true, true, false) +
                                    (out_paste as MyEqRow).Balance.getXml(indent, true, true, false) +
                                    (out_paste as MyEqRow).RightCell.getXml(indent, true, true, false);
                                MyDebug.DPrint($"{indent} insert into drawing: '{op_xml}'");
                                op_xml = ML.my_textfield(op_xml);
                                MyDrawnShape outsh;
                                insertShape(indent,
                                    ML.makeShape_textField(op_xml, false),
                                    row_base.GetChild_myDrawing(), rel_pt, out outsh, false);
                            }
                            else
                            {
                                // The pasted row goes directly after the destination row. Its cell
                                // widths are then matched to the rows around it, so the columns
                                // stay aligned.
                                section.myAddChild(indent, out_paste, true, row_base.myIndex + 1);
                                section.matchEqRowCellWidths(indent, out_paste);
                            }
                        }
                    }
                    else
                    if (APP.isValid(APP.ClipBoard_multiRow_xml) || (op_xml != null && op_xml.StartsWith("<list")))
                    {
                        MyLinkedList<string> list_strs = null;
                        if (APP.isValid(APP.ClipBoard_multiRow_xml))
                        {
                            list_strs =
                                CloudML.ParseListOfXmlStrings(indent, APP.ClipBoard_multiRow_xml);
                        } 
                        else
                        {
                            list_strs =
                                CloudML.ParseListOfXmlStrings(indent, op_xml);

                        }
                        if (APP.isValid(list_strs))
                        {
                            // find_idx advances only when a row was actually built. This keeps the
                            // pasted rows in clipboard order, one after another below the target,
                            // and skips entries that fail to parse without leaving a gap.
                            int find_idx = row_base.myIndex;
                            foreach (var str in list_strs)
                            {
                                string str0 = str;

                                MyBase inserted = ML.MakeFromXml(
                                    indent, str0, false);
                                if (inserted != null)
                                {
                                    section.myAddChild(indent, inserted, true, find_idx + 1, true);
                                    section.matchEqRowCellWidths(indent, inserted);
                                    find_idx++;
                                }
                            }
                        }
                        else
                        {
                            MyDebug.DPrint_eyeCatcher($"{indent} invalid list of row-xmls: '{APP.ClipBoard_multiRow_xml}'");
                        }
                        // The cached bitmaps are dropped so the new rows are redrawn. Editor_DoEsc
                        // then leaves the current editing state.
                        myPage.clearBitmapCache(indent);
                        Editor_DoEsc(indent, false);
                    }
                    else
                    //--------------------------
                    // take the clipboard and put it here as the
                    // only way to get it in to cells and such
                    // use the clipboard as per normal editors
                    //--------------------------
                    if (APP.isValid(APP.ClipBoard_xml))
                    {
                        bool try_multi = true;
                        MyDebug.DPrint($"{indent} paste here: '{op_xml}'");
                        MyDebug.DPrint($"{indent} paste here: Simple Ctrl_C clipboard, leave on Clipboard as per normal editors.");
                        // A plain Ctrl+C clipboard is kept after the paste, as in other editors.
                        // Setting shifted here skips the clipboard clear further down.
                        shifted = true; // set global and fall thru with local as if "shifted" was true already

                        XmlElement xx = ML.Get_XmlDocElement(indent, APP.ClipBoard_xml, try_multi);
                        if (xx == null)
                        {
                            // Content that cannot be parsed, even as a multi-root document, is
                            // wrapped in mrow_wrapper before it is built. The wrapped form is
                            // written back to the clipboard, so later pastes use it too.
                            APP.ClipBoard_xml = ML.mrow_wrapper(APP.ClipBoard_xml);
                        }
                        MyBase out_paste = ML.MakeFromXml(indent, APP.ClipBoard_xml, false, null, ref redraw_VS);
                        if ((activeCursor != null) && (out_paste != null))
                        {
                            out_paste.DumpAll($"{indent}Clipboard: ");
                            MyNode pastedNode = out_paste.GetChild_myNode();
                            MyStack p = APP.InsertAtCursor(indent, out_paste, activeCursor,
                                redraw_DEV, leaveActiveNode: false);
                            // A pending copy sequence is completed with the node that was pasted,
                            // then moved onto MyOp.SeqList and cleared, so it is recorded only
                            // once.
                            if ((APP.ClipBoard_xml__Seq != null) && (pastedNode != null))
                            {
                                APP.ClipBoard_xml__Seq.seqDestMB = pastedNode;
                                APP.ClipBoard_xml__Seq.Pasted = true;
                                MyDebug.DPrint($"{indent} [{MyOp.SeqList.Count}]  MyOp.SeqList.Add:    {APP.ClipBoard_xml__Seq.ToString()} ");
                                MyOp.SeqList.Add(APP.ClipBoard_xml__Seq);
                                APP.ClipBoard_xml__Seq = null;
                            }
                        }
                    }
                    else
                    if (APP.isValid(words_xml))
                    {
                        MyDebug.DPrint($"{indent} paste here: '{op_xml}'");
                        // System clipboard text has already been split into symbols and numbers by
                        // ParseWords_toXml. It is inserted at the cursor like an internal paste.
                        MyBase out_paste = ML.MakeFromXml(indent, words_xml, false, null, ref redraw_VS); // default will not wrap with mrow
                        //---------------------------------
                        // just put it at the cursor, but note above:
                        // must have mrow or it's ok but normally
                        // not supported at the tablet level. Ie: it
                        // does not support WYSIWYG editing of that sort
                        // ...so you cannot paste in WYSIWYG mode!
                        // 
                        // FIXED - basic support there...use the system
                        // clipboard for other apps. Here do the split and
                        // make symbols or si-numbers, see Get_SysClipboard()
                        //---------------------------------
                        if ((activeCursor != null) && (out_paste != null))
                        {
                            out_paste.DumpAll($"{indent}System Clipboard: ");
                            MyStack p = APP.InsertAtCursor(indent, out_paste, activeCursor,
                                redraw_DEV, leaveActiveNode: false);
                        }
                    }
                    else
                    if (APP.isValid(APP.ClipBoard_Shapes_xml))
                    {
                        MyArrayList<string> xmlsList = null;
                        XmlElement dom = CloudML.Get_XmlDocElement(indent, APP.ClipBoard_Shapes_xml);
                        if (dom == null || !dom.HasChildNodes)
                        {
                            MyDebug.DPrint_eyeCatcher(
                                $"{indent}must have one child here" +
                                $"            msg: '{APP.ClipBoard_Shapes_xml}'");
                        }
                        else
                        {
                            string localName = dom.LocalName;
                            if (dom.HasChildNodes && dom.LocalName == "list")
                            {
                                xmlsList =
                                xCloud.BuildStrsFromListOf(indent, "obj", dom);
                            }
                        }
                        // Shapes are pasted only when a drawing is selected. A MyDrawing passed in
                        // as row takes the place of the selected drawing as the target.
                        if (APP.isValid(xmlsList, 1) && (APP.Selected_Drawing != null))
                        {
                            int k1 = 0;
                            MyDrawing destDrawing = null;
                            if ((row != null) && (row is MyDrawing))
                            {
                                destDrawing = row as MyDrawing;
                            }
                            else
                            {
                                destDrawing = APP.Selected_Drawing;
                            }
                            foreach (string objStr in xmlsList)
                            {
                                //------------------------------
                                // rel_pt is 0,0 for normal pasteAtCursor
                                // but can be relative for dup_on_drag
                                //------------------------------
                                MyPoint pt = APP.ClipBoard_Shapes_pts.AtIndex(
                                    k1++) + rel_pt;
                                //---------------------------
                                // this can fail if anything other than a shape
                                // is in the clipboard. Ie: need an exception handler
                                //---------------------------
                                string cleanXmlStr = ML.StripElementOuter(
                                    indent, objStr, "obj");
                                bool junk_redraw = false;
                                MyDrawnShape obj = (MyDrawnShape)ML.MakeFromXml(indent, cleanXmlStr, false, null, ref junk_redraw);
                                bool redraw = true;
                                MyDrawnShape outsh;
                                redraw_cell = insertShape(indent,
                                    cleanXmlStr, destDrawing, pt, out outsh, false, shifted, redraw);
                            }
                            destDrawing?.Get_myPage(false)?.Clr_Selected_Shapes(indent);
                        }
                        // Shape pastes skip the label reordering below, since labels belong to
                        // rows and not to drawing shapes.
                        do_auto_dim = true; // always auto dim here
                    }
                    if (!do_auto_dim && (section != null))
                    {
                        section.reorderLabels(indent);
                    }
                    //--------------------------------
                    // shift key is for not clearing
                    // the clipboard after a parse
                    // if (not shifted) -> clear it
                    //--------------------------------
                    if (!shifted)
                    {
                        bool isVerbose = false;
                        APP.Clr_AllClipBoards_xml(indent, isVerbose);
                    }
                }
                // This runs even when no section was found, so the page's labels are renumbered
                // after every paste that is not a shape paste.
                if (!do_auto_dim)
                {
                    myPage.GetChild_mySection()?.reorderLabels(indent);
                }
                if (redraw_cell)
                {
                    zoomDiagWin_Current(indent);
                    myPage?.Get_myView_Stk(false).CalcSizeLayout(indent);
                }
                APP.RefreshMe(indent, myPage?.Get_myView_Stk(false));
                APP.DoAutoSave_Local(indent, null);
            }

            //-------------------------------------------------------------------------------
            //-------------------------------------------------------------------------------
            public static bool MarkSelectionDeleted(string indent, MyLinkedList<MyLinkedList<MyBase>> lists,
                out MyBase row)
            {
                bool ret = false;
                row = null;
                // The undo snapshot is taken before the selection is marked, so the deletion can
                // be undone. Marked items stay in place until doDeletions removes them.
                APP.getTopmostMyPage()?.Page_UndoXmlList_Append(indent);
                MyPage p = APP.getTopmostMyPage();
                if (p != null)
                {
                    MyDebug.DPrint($"{indent}Here: {p.namedPtr}");
                    if (p.ChgSelectArray_2_Delete(indent, lists, out row))
                    {
                        ret = true;
                    }
                }
                APP.RefreshMe(indent, p);
                return ret;
            }

            //-------------------------------------------------------------------------------
            //-------------------------------------------------------------------------------
            public static bool doDeletions(string indent, MyBase mb)
            {
                if (mb.isDeleted)
                {
                    mb.RemoveMe_LEB_Chk(indent);
                }
                else
                if (mb is MyStack)
                {
                    // The children are copied to an array first, because removing a child during
                    // the walk would change the live list.
                    for (MyForEach<MyBase> s = new MyForEach<MyBase>((mb as
                        MyStack).ChildListToArray()); s.inRange; s.next())
                    {
                        doDeletions(indent, s.current);
                    }
                }
                return true;
            }

            //-------------------------------------------------------------------------------
            //-------------------------------------------------------------------------------
            public static bool doDeleteSelection(string indent, MyLinkedList<MyLinkedList<MyBase>> lists)
            {
                APP.DumpLists(indent + "before-delete: ", lists);
                bool ret = false;
                if (APP.isValid(lists))
                {
                    // Both levels are iterated over array copies, since each RemoveMe_LEB_Chk
                    // takes the item out of its live list.
                    MyForEach<MyLinkedList<MyBase>> 
                        sublist = new MyForEach<MyLinkedList<MyBase>>(lists.ToArray());

                    while (sublist.inRange)
                    {
                        MyForEach<MyBase> node =
                            new MyForEach<MyBase>(
                                sublist.current.ToArray());

                        while (node.inRange)
                        {
                            MyBase delete_me = node.current;
                            delete_me.RemoveMe_LEB_Chk(indent);
                            ret = true;
                            node.next();
                        }
                        sublist.next();
                    }
                }
                return ret;
            }

            //-------------------------------------------------------------------------------
            // insert a minus ikn place of an existing plus - /char
            //-------------------------------------------------------------------------------
            public static void InsertMinus(string indent)
            {
                int leftIdx = -1;
                int rightIdx = -1;
                MyLL_MyBase obj_list = null;
                int _delete_on_right = -1;
                if (APP.ActiveNode != null)
                {
                    // The list and index are saved before the keystroke, so the old operator can
                    // still be found after the insert.
                    obj_list = APP.ActiveNode.List_Im_On;
                    _delete_on_right = APP.ActiveNode.myIndex;
                }
                bool use_obj = true; // for convolvert
                get_PrevElements(indent, use_obj,
                    out var containertype,
                    out var obj_xml, out leftIdx,
                    out rightIdx, out _,
                    out _, out bool found_mo);
                // When an operator comes just before the cursor (found_mo), a plus-minus sign is
                // inserted and the old operator is removed. Otherwise a plain minus is inserted.
                MyNode node;
                if (found_mo)
                {
                    node = (MyNode)ML.MakeFromXml(indent, ML.mo(Entity.PlusMinus));
                }
                else
                {
                    node = (MyNode)ML.MakeFromXml(indent, ML.mo(Entity.minus));
                }
                MyDebug.DPrint($"{indent}handle as normal keystroke");
                bool cursorIsOnLeft = true;
                bool from_toolbar = false;
                bool from_showdance = false;
                APP.HandleKeystroke(indent, node,
                    from_toolbar, cursorIsOnLeft, from_showdance);
                if (found_mo)
                {
                    // The new node goes in at the cursor, so the saved index still points at the
                    // old operator to be removed.
                    obj_list.AtIndex(_delete_on_right).RemoveMe(indent);  // ...but not if it's only in the convolvert
                }
                // The cursor is placed to the right of the new sign, so typing continues after it.
                node.WhichCursor = eCursorLoc.Right;
                APP.Set_NewActiveNode(indent, node);
                MyDebug.DPrint($"{indent}CalcSizeLayout");
                APP.UserSpace_VS?.CalcSizeLayout(indent);
                APP.RefreshMe(indent, APP.UserSpace_VS);
                MyDebug.DPrint($"{indent}Done");
            }

            //-------------------------------------------------------------------------------
            // fraction - wraps the selection as the numerator, or
            // inserts an empty fraction when nothing is selected
            //-------------------------------------------------------------------------------
            public static void InsertFraction(string indent)
            {
                MyCell tb = APP.Selected_Cell;
                string xml = APP.getXmlForSelection(indent, tb, out var list);
                if (APP.isValid(xml))
                {
                    MyDebug.DoAssert(APP.isValid(list, 1), "Must have a valid list of mybase items to go with the selection");
                    MyDebug.DPrint($"{indent}have selection xml: {xml}");
                    // The selection becomes the numerator, with an empty box as the denominator
                    // for the user to fill in.
                    MyFrac fraction = (MyFrac)ML.MakeFromXml(indent, ML.mfrac(xml, ML.mo(Entity.EmptyBox)));
                    //-------------------------------------
                    // get into selected Cell, remove the selected items
                    // place the fraction onto the last removed location
                    // 
                    // - remove on left, any order
                    // - remove on right, any order. FIXED - issue #111 was
                    //   that removal order was mismatching partner-on-left name
                    // - add the '2' to the fraction
                    //   ...no need to handle 'insertRef' for the following
                    //   because you cannot break an up-dn element pair inside
                    // - remove last index (to the right) last, but don't
                    //   delete the frac item. That's why you don't use
                    //   'RemoveMe_LEB_Chk()' routine.
                    //-------------------------------------
                    int _delete_on_right = 0;
                    MyDebug.DPrint($"{indent}Have list, get parent");
                    MyBase firstNode = list.First();
                    // The fraction goes into the list of the first selected node. This assumes the
                    // whole selection shares that list.
                    int insertAt = firstNode.myIndex;
                    MyLL_MyBase obj_list = firstNode.Get_List_Im_On();
                    MyDebug.DPrint($"{indent}remove items on selection list first, keeping the last idx");
                    for (MyForEach<MyBase> sublist = new MyForEach<MyBase>(list.ToArray()); sublist.inRange; sublist.next())
                    {
                        // Each RemoveMe returns the index the item held. After the loop this is
                        // the index of the last removed item, and the fraction is inserted there.
                        _delete_on_right = sublist.current.RemoveMe(indent);
                    }
                    obj_list.InsertAt(fraction, _delete_on_right); // fix: at far scale this is the click location
                    MyDebug.DPrint($"{indent}clear selections");
                    APP.Selected_Cell.ForceClrIsSelected_recur(indent);
                    MyBase denom1 = fraction._denom.GetChild_myNode();
                    MyDebug.DPrint($"{indent}CalcSizeLayout");
                    //-------------------------------------------
                    // somehow this isn't happening?
                    // ...clr_Selxx() above is picking this up and
                    // ...calling 'refreshMe()'. It expects Calc has been called
                    // ...FIXED - verbose auto dim works now.
                    //-------------------------------------------
                    APP.UserSpace_VS?.CalcSizeLayout(indent);
                    // The cursor moves to the denominator's node, so the user can type the
                    // denominator next.
                    APP.Set_NewActiveNode(indent, denom1);
                    APP.RefreshMe(indent, APP.UserSpace_VS);
                    MyDebug.DPrint($"{indent}Done");
                    return;
                }
                //-------------------------------------
                // nothing slected just insert an empty
                // fraction
                //-------------------------------------
                MyDebug.DPrint($"{indent}nothing selected, insert an empty fraction");

                int leftIdx = -1;
                int rightIdx = -1;
                MyLL_MyBase obj_list2 = null;
                bool need_to_del_empty_box = false;
                if (APP.ActiveNode != null)
                {
                    obj_list2 = APP.ActiveNode.List_Im_On;
                    // When the cursor is on an empty box, the elements before it are not removed
                    // after the insert, since the box itself is replaced.
                    if (APP.ActiveNode.isEmptyBox)
                    {
                        need_to_del_empty_box = true;
                    }
                }
                string empty_box = ML.mo(Entity.EmptyBox);
                bool use_obj = false; // for convolvert
                // If there is no previous element to use, the numerator becomes an empty box with
                // the cursor on its left, ready for typing.
                if (!get_PrevElements(indent, use_obj,
                    out var obj_xml,
                    out var containertype, out leftIdx,
                    out rightIdx, out _,
                    out _, out bool found_mo))
                {
                    obj_xml = ML.mo(Entity.EmptyBox,
                        $"{MyAttrs.str___my_cursor_lt}=\"true\"");
                }
                // A missing left index is taken as 0, so the removal loop below starts at the
                // front of the list.
                if (leftIdx == -1)
                    leftIdx = 0;

                MyFrac fraction2 = (MyFrac)ML.MakeFromXml(indent,
                    ML.mfrac(obj_xml, empty_box));

                MyDebug.DPrint($"{indent}handle as normal keystroke");
                bool cursorIsOnLeft = true;
                bool from_toolbar = false;
                bool from_showdance = false;
                // With normalInsert set, the fraction goes in as a normal keystroke and the
                // elements to the left stay as they are. Those that became the numerator are
                // removed below.
                bool normalInsert = true; // keep left, as is, this is BIG change
                APP.HandleKeystroke(indent, fraction2,
                    from_toolbar, cursorIsOnLeft, from_showdance,
                    normalInsert);

                MyBase denom = fraction2._denom.GetChild_myNode();
                if (!need_to_del_empty_box && APP.isValid(obj_list2, 1))
                {
                    // The elements that were copied into the numerator are removed from right to
                    // left, so removing one does not shift the indexes of those still to be
                    // removed. For example, with leftIdx 2 and rightIdx 4, the order is 4, 3, 2.
                    for (int k = rightIdx; k >= leftIdx; k--)
                    {
                        obj_list2.AtIndex(k).RemoveMe(indent);  // ...but not if it's only in the convolvert
                    }
                }
                APP.Set_NewActiveNode(indent, denom);

                APP.UserSpace_VS?.CalcSizeLayout(indent);
                APP.RefreshMe(indent, APP.UserSpace_VS);
                MyDebug.DPrint($"{indent}Done");
            }

            //-------------------------------------------------------------------------------
            //-------------------------------------------------------------------------------
            public static void InsertParens(string indent)
            {
                InsertPairOrWrap(indent, Entity.lpar, Entity.rpar);
            }

            //-------------------------------------------------------------------------------
            //-------------------------------------------------------------------------------
            public static void InsertBrack(string indent)
            {
                InsertPairOrWrap(indent, Entity.lbrack, Entity.rbrack);
            }

            //-------------------------------------------------------------------------------
            //-------------------------------------------------------------------------------
            public static void InsertBrace(string indent)
            {
                InsertPairOrWrap(indent, Entity.lbrace, Entity.rbrace);
            }
        }
    }
}
