/*
 * Handles the editor form's toolbar and panel clicks, and also appends pages to a file and
 * serializes the selected shapes. Most BT_Clk__ handlers take one path: they reject the click when
 * the button is disabled or the page/permission gate fails, record a touch annotation, then call a
 * Button_ or NavButton_ routine or flip a shared APP flag and refresh the form. The editing
 * routines append a page snapshot to its undo XML list before queuing the real work with
 * APP.addMyToDo and triggering a local autosave. Mode flags on APP are shared across handlers: the
 * virtual-mouse toggle clears forced vertical scrolling, and select-shapes and hide-shapes each
 * clear the other.
 */
using System;
using System.Linq;

using DebugStuff;

using Global = DebugStuff.Global;

namespace FenvaTra
{
    public partial class MyForms
    {

        public partial class Form_Editor : MyFormType
        {

            /// <summary>
            /// Adds either pageToAppend alone or all pages of its page diag to the first panel of a
            /// project read back from fileToAppendTo, then writes that panel's XML to the file.
            /// When there is no page it returns after a debug print. When the file is null or
            /// read-only it returns after a message box, so nothing is read or written.
            /// whatToAppend picks the mode: only kAllPages changes the path, and any other value
            /// appends the single page.
            /// </summary>
            public static void AppendToThisFileAsync(string indent, TMA_Cloud.MyFileInfo fileToAppendTo)
            {
                bool doPageOnly = whatToAppend == kPageOnly;
                bool doAllPages = whatToAppend == kAllPages;

                if (pageToAppend == null)
                {
                    MyDebug.DPrint(Global.sprintf("{0}no page or MyFileInfo, nothing to save too", indent));
                    return;
                }
                // The short-circuit || means isReadOnly is only called on a non-null file; both
                // cases share one message box whose second line differs.
                if (fileToAppendTo == null || fileToAppendTo.isReadOnly(""))
                {
                    string topic1 = "Save not allowed";
                    string topic2 = "on read-only file";
                    if (fileToAppendTo == null)
                    {
                        topic2 = "No file open";
                    }
                    APP.SendMsgBox_OK(indent, topic1, topic2, MyFormType.myDoNothing_OK);
                    return;
                }

                MyPageDiag newPage_pageDiag = pageToAppend.Get_myPageDiag(false);

                // Clears selection flags recursively on the source diag; this happens before its
                // XML is taken in the all-pages branch below.
                newPage_pageDiag.ForceClrIsSelected_recur(indent);

                // yes, this is a little slow...
                /// get appendFileInfo from disk:
                MyProject fileToAppendTo_projRead = MyFilePicker.getProjectFromFile(indent, fileToAppendTo);
                // Only the project's first panel receives pages; First() throws
                // InvalidOperationException if the project read from disk has no panels.
                MyPageDiag fileToAppendTo_panelDiag = fileToAppendTo_projRead.PanelList.First();


                MyDebug.DPrint(Global.sprintf("{0} page count: {1}", indent + "Before append: ", fileToAppendTo_panelDiag._myPageList.Count));
                fileToAppendTo_projRead.DumpAll(indent + "Before append: ");

                MyLinkedList<MyPage> pagesToAppend = new MyLinkedList<MyPage>();
                if (doAllPages)
                {
                    // In all-pages mode the source diag is serialized and rebuilt with
                    // ML.MakeFromXml, and pages are taken from the rebuilt diag rather than from
                    // the live one; the cast throws if the XML does not rebuild as a MyPageDiag.
                    string newPageXml = newPage_pageDiag.getPageDiagXml(indent, fileToAppendTo.FileName);
                    MyPageDiag pd = (MyPageDiag)ML.MakeFromXml(indent, newPageXml);

                    foreach (MyPage page_loc in pd._myPageList)
                    {
                        pagesToAppend.Add(page_loc);
                    }
                }
                else
                {
                    // Single-page mode appends the live pageToAppend object itself.
                    pagesToAppend.Add(pageToAppend);
                }

                // When APP.isValid rejects the list, nothing is added and no autosave runs, but
                // the save below still rewrites the file with its existing pages.
                if (APP.isValid(pagesToAppend))
                {

                    foreach (MyPage page_loc in pagesToAppend)
                    {
                        // A page already present in the target panel's list trips the assert
                        // before it is added.
                        MyDebug.DoAssert(false == fileToAppendTo_panelDiag._myPageList.Contains(page_loc), $"CANNOT be on list already: {page_loc.namedPtr}");
                        fileToAppendTo_panelDiag._myPageList.Add(page_loc);
                    }


                    // The autosave uses the log window of the project read from disk, not one
                    // taken from the editor.
                    APP.DoAutoSave_Local(indent, fileToAppendTo_projRead.myLogDiagWinBase);
                }

                /// now do a save!!
                MyDebug.DPrint(Global.sprintf("{0} page count: {1}", indent + "After append: ", fileToAppendTo_panelDiag._myPageList.Count));
                fileToAppendTo_projRead.DumpAll(indent + "After append: ");
                // Serializes the whole updated first panel and hands it to Form_Picker.doTheSave
                // together with the target file.
                string pageDiagXml = fileToAppendTo_panelDiag.getPageDiagXml(indent, fileToAppendTo.FileName);
                Form_Picker.doTheSave(indent, fileToAppendTo, pageDiagXml);
            }
            #region BT_Clk__
            /// <summary>
            /// Toggles pen-only input; this and every other bool click handler here returns false
            /// on every path. Leaving pen-only mode calls APP.setSelected_Button; both refreshes
            /// run either way.
            /// </summary>
            public static bool BT_Clk__PenBut(string indent)
            {
                APP.penOnly = !APP.penOnly;
                if (!APP.penOnly)
                {
                    // force HSF out
                    APP.setSelected_Button(indent);
                }
                _this_.refreshMe(indent);
                _this_.refreshHeader(indent);
                return false;
            }


            /// <summary>
            /// Shared gate used by most editing handlers: the early return happens only when pageCk
            /// fails and CheckHavePermission(indent, false) returns true, and permission is not
            /// consulted when pageCk passes. Button_DupLine then repeats the disabled-button and
            /// page/permission checks itself.
            /// </summary>
            public static void BT_Clk__duplicateBut(string indent)
            {
                if (!pageCk(indent))
                {
                    if (CheckHavePermission(indent, false))
                    {
                        return;
                    }
                }

                APP.touchAnnotate_Add(indent, "Dupliacate Row removing Red-lined symbols");

                Button_DupLine(indent);
                // All clipboard XML is cleared after the duplicate request, with true as the
                // second argument.
                APP.Clr_AllClipBoards_xml(indent, true);
            }

            /// <summary>
            /// Same gate and clipboard clearing as the duplicate handler, but the work goes through
            /// Button_ReplRedLine.
            /// </summary>
            public static void BT_Clk__ReplRedLineBut(string indent)
            {
                if (!pageCk(indent))
                {
                    if (CheckHavePermission(indent, false))
                    {
                        return;
                    }
                }

                APP.touchAnnotate_Add(indent, "Calculate and replace with Red-lined symbols");

                Button_ReplRedLine(indent);
                APP.Clr_AllClipBoards_xml(indent, true);
            }


            public static void BT_Clk__escapeBut(string indent)
            {
                Button_Escape(indent);
            }

            public static void BT_Clk__degBut(string indent)
            {
                Button_Degree(indent);
            }


            /// <summary>
            /// Same gate as the duplicate handler; Button_Group accepts either a selected node or a
            /// non-empty selected row list.
            /// </summary>
            public static bool BT_Clk__groupBut(string indent)
            {
                if (!pageCk(indent))
                {
                    if (CheckHavePermission(indent, false))
                    {
                        return false;
                    }
                }

                APP.touchAnnotate_Add(indent,
                        "Group rows into a new section");

                Button_Group(indent);
                APP.Clr_AllClipBoards_xml(indent, true);
                return false;
            }

            /// <summary>
            /// Only the disabled-button check guards this handler; Button_Del is called with no
            /// page or permission gate here.
            /// </summary>
            public static void BT_Clk__delBut(string indent)
            {
                if (MyForms.checkButtonDisabled(indent, _myDelBut))
                {
                    APP.SendMsgBox_OK(indent, "File modification disabled.", "Do not have edit access");
                    return;
                }

                Button_Del(indent);
            }
            /// <summary>
            /// Hides the on-screen keyboard before queuing navigation to the home page.
            /// </summary>
            public static void BT_Clk__homeBut(string indent)
            {
                _this_.SetKeyboard(indent, false);
                NavButton_Home(indent);
            }

            public static void BT_Clk__saveBut(string indent)
            {
                Button_Save(indent);
            }

            /// <summary>
            /// The gate is pageCk alone, and a failed check returns without a message; Button_Mouse
            /// checks pageCk again.
            /// </summary>
            public static bool BT_Clk__mouseBut(string indent)
            {
                if (!pageCk(indent))
                {
                    return false;
                }

                APP.touchAnnotate_Add(indent, "Virtual Mouse On/Off");
                Button_Mouse(indent);
                return false;
            }

            /// <summary>
            /// The disabled-button check comes first and shows its own message; then the shared
            /// page/permission gate runs before the undo is annotated and performed.
            /// </summary>
            public static void BT_Clk__undoBut(string indent)
            {
                if (MyForms.checkButtonDisabled(indent, _myUndoBut))
                {
                    APP.SendMsgBox_OK(indent, "File modification disabled.", "Do not have edit access");
                    return;
                }

                if (!pageCk(indent))
                {
                    if (CheckHavePermission(indent, false))
                    {
                        return;
                    }
                }

                APP.touchAnnotate_Add(indent, "Undo last edit");
                Button_Undo(indent);
            }

            /// <summary>
            /// Same order of checks as undo: disabled button, then page/permission gate, then
            /// annotate and redo.
            /// </summary>
            public static void BT_Clk__redoBut(string indent)
            {
                if (MyForms.checkButtonDisabled(indent, _myRedoBut))
                {
                    APP.SendMsgBox_OK(indent, "File modification disabled.", "Do not have edit access");
                    return;
                }

                if (!pageCk(indent))
                {
                    if (CheckHavePermission(indent, false))
                    {
                        return;
                    }
                }

                APP.touchAnnotate_Add(indent, "Redo previous edit");
                Button_Redo(indent);
            }


            /// <summary>
            /// Arrow handlers do nothing unless pageCk passes, then forward to the matching MyKey
            /// routine; Home also sets doShift to false after moving.
            /// </summary>
            public static bool BT_Clk__arrowHomeBut(string indent)
            {
                if (!pageCk(indent))
                {
                    return false;
                }

                MyKey.My_KeyHome(indent);
                APP.doShift = false;
                return false;
            }

            public static bool BT_Clk__arrowEndBut(string indent)
            {
                if (!pageCk(indent))
                {
                    return false;
                }

                MyKey.My_KeyEnd(indent);
                return false;
            }

            public static bool BT_Clk__arrowLeftBut(string indent)
            {
                if (!pageCk(indent))
                {
                    return false;
                }

                MyKey.My_KeyLeft(indent);
                return false;
            }

            public static bool BT_Clk__arrowRightBut(string indent)
            {
                if (!pageCk(indent))
                {
                    return false;
                }

                MyKey.My_KeyRight(indent);
                return false;
            }

            public static bool BT_Clk__arrowUpBut(string indent)
            {
                if (!pageCk(indent))
                {
                    return false;
                }

                MyKey.My_KeyUp(indent);
                return false;
            }

            public static bool BT_Clk__arrowDownBut(string indent)
            {
                if (!pageCk(indent))
                {
                    return false;
                }

                MyKey.My_KeyDown(indent);
                return false;
            }

            /// <summary>
            /// Toggles forced vertical dragging. First the cursor is turned off, and any open
            /// virtual-mouse dialog is closed with its reference and hold button cleared and the
            /// user space refreshed, so the virtual mouse is not left open while this mode changes.
            /// </summary>
            public static void BT_Clk__scrollVertBut(string indent)
            {
                APP.touchAnnotate_Add(indent,
                        "Vertical drag On/Off");

                APP.TurnCurrentCursorOff(indent);

                if (APP.DD__VM_Diag != null)
                {
                    APP.Dialog_Off(indent, APP.DD__VM_Diag);
                    APP.DD__setVM_Diag(indent, null);
                    APP.Selected_ButtonHold_1 = null;
                    APP.RefreshMe(indent, APP.UserSpace_VS);
                }

                // Switching off is always allowed because the current flag short-circuits the
                // check; switching on needs pageCk. Example: a flag of true becomes false without
                // calling pageCk, while a flag of false with pageCk failing stays false.
                if (APP.doForcedScrolling || pageCk(indent))
                {
                    APP.doForcedScrolling = !APP.doForcedScrolling;

                    if (false == APP.doForcedScrolling)
                    {
                        // Turning the mode off resets both the drag state and the draggable state
                        // to Idle.
                        APP.DD__setState(indent, APP.eDD__State.Idle);
                        APP.DD__setStateDraggable(indent, APP.eDD__StateDraggable.Idle);
                    }
                }
            }


            /// <summary>
            /// The annotation reads the flag before it flips, so it names the new state: doShift
            /// false produces "Shift-Lock On".
            /// </summary>
            public static bool BT_Clk__shiftBut(string indent)
            {
                if (!pageCk(indent))
                {
                    return false;
                }

                APP.touchAnnotate_Add(indent,
                        "Shift-Lock " + (APP.doShift ? "Off" : "On"));

                APP.doShift = !APP.doShift;

                // While shift-lock is on, the shift button's visual is held as the selected
                // button. Turning it off drops the hold and both key highlights, and the keyboard
                // is refreshed after the form.
                if (APP.doShift)
                {
                    APP.Selected_ButtonHold = _myShiftBut.myVS;
                }
                else
                {
                    APP.Selected_ButtonHold = null;
                    APP.CurrentKeyHighlighted = null;
                    APP.CurrentKeyHighlighted_1 = null;
                }
                _this_.refreshMe(indent);
                _this_.refreshHeader(indent);

                APP.RefreshMe(indent, APP.CurrentKeyboard);
                return false;
            }

            /// <summary>
            /// The disabled check runs first. Turning select-shape mode on needs the
            /// page/permission gate, while turning it off skips the gate. Selected_ButtonHold_2 and
            /// ___doHideShapes are cleared before the gate, so they change even when the gate
            /// returns early.
            /// </summary>
            public static bool BT_Clk__selectShapeBut(string indent)
            {
                if (checkButtonDisabled(indent, _mySelectShapeBut))
                {
                    APP.SendMsgBox_OK(indent, "File modification disabled.", "Do not have edit access");
                    return false;
                }

                APP.___doHideShapes = false;  // only one can be on

                APP.Selected_ButtonHold_2 = null;
                if (!APP.doSelectShape)
                {
                    if (!pageCk(indent))
                    {
                        if (CheckHavePermission(indent, false))
                        {
                            return false;
                        }
                    }
                }

                APP.doSelectShape = !APP.doSelectShape;

                _this_.refreshMe(indent);
                _this_.refreshHeader(indent);

                return false;
            }

            /// <summary>
            /// Hide-shapes has no disabled or permission check. When it turns on, the hide button's
            /// visual becomes the second held button, or null if the button is absent; when it
            /// turns off, the hold is cleared.
            /// </summary>
            public static bool BT_Clk__hideShapesBut(string indent)
            {

                APP.___doSelectShape = false;  // only one can be on
                APP.Selected_ButtonHold_2 = null;
                APP.doHideShapes = !APP.doHideShapes;

                if (APP.doHideShapes)
                {
                    APP.Selected_ButtonHold_2 = _myHideShapesBut?.myVS;
                }
                else
                {
                    APP.Selected_ButtonHold_2 = null;
                }

                _this_.refreshMe(indent);
                _this_.refreshHeader(indent);

                return false;
            }


            /// <summary>
            /// No-op handler for controls that need a click target but no action.
            /// </summary>
            public static bool BT_Clk__doNothing(string indent)
            {
                return false;
            }
            /// <summary>
            /// Copy is refused with a three-line message when the copy button is disabled. After
            /// copying, both the form body and the header are refreshed.
            /// </summary>
            public static bool BT_Clk__copy(string indent)
            {
                if (MyForms.checkButtonDisabled(indent, _myCopyBut))
                {
                    APP.SendMsgBox_OK(indent, "File modification disabled.",
                            "Must be logged in and in ",
                            "an editable folder.");
                    return false;
                }

                APP.touchAnnotate_Add(indent, APP.kCtrl + "-C" + "  (copy)");

                CopySelOrCellOrCmt(indent, true, false);    // copyCut is ignored unless cmd-x
                _this_.refreshMe(indent);
                _this_.refreshHeader(indent);
                return false;
            }

            /// <summary>
            /// Paste checks permission against the topmost page directly instead of through pageCk,
            /// and on failure it only logs. PasteAtCursor receives null for both middle arguments
            /// and true as the last.
            /// </summary>
            public static bool BT_Clk__paste(string indent)
            {
                if (MyForms.checkButtonDisabled(indent, _myPasteBut))
                {
                    APP.SendMsgBox_OK(indent, "File modification disabled.",
                            "Must be logged in and in ",
                            "an editable folder.");
                    return false;
                }

                APP.touchAnnotate_Add(indent, APP.kCtrl + "-V" + "  (paste)");

                bool what = true;

                if (!CheckHavePermission(indent, APP.getTopmostMyPage(), false))
                {
                    MyDebug.DPrint(Global.sprintf("{0} read only file, do nothing", indent));
                }
                else
                {
                    PasteAtCursor(indent, null, null, what);
                }

                return false;
            }
            /// <summary>
            /// After the disabled check and shared gate, clears row colors and then autosaves with
            /// a null log window.
            /// </summary>
            public static bool BT_Clk__clearColorsBut(string indent)
            {
                if (MyForms.checkButtonDisabled(indent, _myRowColorsBut))
                {
                    APP.SendMsgBox_OK(indent, "File modification disabled.", "Do not have edit access");
                    return false;
                }

                if (!pageCk(indent))
                {
                    if (CheckHavePermission(indent, false))
                    {
                        return false;
                    }
                }

                do_ColorClear(indent);

                APP.DoAutoSave_Local(indent, null);
                return false;
            }

            /// <summary>
            /// Follows the vertical-drag rules: turning off is always allowed, turning on needs
            /// pageCk, and leaving resets both drag states. This handler does not touch the
            /// virtual-mouse dialog.
            /// </summary>
            public static void BT_Clk__scrollHorzBut(string indent)
            {
                APP.touchAnnotate_Add(indent,
                        "Horizontal drag On/Off");

                APP.TurnCurrentCursorOff(indent);

                if (APP.doForcedScrollHorz || pageCk(indent))
                {
                    APP.doForcedScrollHorz = !APP.doForcedScrollHorz;

                    if (false == APP.doForcedScrollHorz)
                    {
                        APP.DD__setState(indent, APP.eDD__State.Idle);
                        APP.DD__setStateDraggable(indent, APP.eDD__StateDraggable.Idle);
                    }
                }
            }

            /// <summary>
            /// The zoom handlers act only when pageCk passes, and each passes null to its APP zoom
            /// routine.
            /// </summary>
            public static void BT_Clk__zoomInBut(string indent)
            {
                if (!pageCk(indent))
                {
                    return;
                }
                APP.m_ZoomIn(null);
            }

            public static void BT_Clk__zoomOutBut(string indent)
            {
                if (!pageCk(indent))
                {
                    return;
                }
                APP.m_ZoomOut(null);
            }

            public static void BT_Clk__zoomResetBut(string indent)
            {
                if (!pageCk(indent))
                {
                    return;
                }
                APP.m_ZoomReset(null);
            }

            /// <summary>
            /// Steps the selection one row down within the selected row's section, revealing hidden
            /// rows of a compressed section one at a time, and moves to the next section's first
            /// row from the last row. A message asks for a row when nothing is selected or the
            /// selection has no section.
            /// </summary>
            public static void BT_Clk__secRowIncBut(string indent)
            {
                bool popMsg = true;
                MyBase mb = APP.getSelected_Row_Cmt_Or_Drawing();
                if (mb != null)
                {
                    MyEqRow mr = mb as MyEqRow;
                    MySection ms = mb.Get_mySection(false);

                    if (mr != null || ms != null)
                    {
                        if (ms != null)
                        {
                            MyBase _ln = null;
                            // Example with totalRowCount 10, showRowCnt 3 and a compressed
                            // section: from index 1 (below showRowCnt-1 = 2) only the selection
                            // moves, to index 2. From index 2, showRowCnt becomes 4, the section
                            // label is touched and index 3 is selected. Once showRowCnt+1 reaches
                            // totalRowCount, or the section is not compressed, the selection
                            // simply moves to the next row.
                            if (mb.myIndex < ms.totalRowCount - 1)
                            {
                                if (ms.isCompressed
                                        && ms.showRowCnt + 1 < ms.totalRowCount)
                                {
                                    // in compressed section, slowly expand
                                    if (mb.myIndex < ms.showRowCnt - 1)
                                    {
                                        // just move selection
                                        _ln = ms.ChildAt(mb.myIndex + 1);
                                        APP.setSelected_row_cmt_drw(indent, _ln);
                                        APP.RefreshMe(indent, ms);
                                        return;
                                    }
                                    else
                                    {
                                        // expand 1 row
                                        ms.showRowCnt++;
                                        bool touchAll = true;
                                        ms.SectionLabelTouch(indent, touchAll);

                                        // change selection.
                                        _ln = ms.ChildAt(mb.myIndex + 1);
                                        APP.setSelected_row_cmt_drw(indent, _ln);
                                        APP.RefreshMe(indent, ms);
                                        return;
                                    }
                                }
                                _ln = ms.ChildAt(mb.myIndex + 1);
                                APP.setSelected_row_cmt_drw(indent, _ln);
                                APP.RefreshMe(indent, ms);
                                return;
                            }
                            // force expand to next section
                            MyPage mp = (MyPage)ms._myParent;
                            // At the last row the parent is cast to MyPage and the next sibling
                            // section's first child is selected; in the page's last section
                            // nothing moves, and the message is suppressed either way.
                            if (ms.myIndex + 1 < mp.Count)
                            {
                                ms = (MySection)mp.ChildAt(ms.myIndex + 1);
                                _ln = ms.ChildFirst();
                                APP.setSelected_row_cmt_drw(indent, _ln);
                                APP.RefreshMe(indent, ms);
                            }
                            popMsg = false;
                        }
                    }
                }
                if (popMsg)
                {
                    APP.SendMsgBox_OK(indent, "Please select a row in ",
                        "the section to be expanded.");
                }
            }

            /// <summary>
            /// Steps the selection upward by shrinking the selected section's visible row count;
            /// from a section's first row it selects into the previous section instead.
            /// </summary>
            public static void BT_Clk__secRowDecBut(string indent)
            {
                bool popMsg = true;
                MyBase mb = APP.getSelected_Row_Cmt_Or_Drawing();
                if (mb != null)
                {
                    MyEqRow mr = mb as MyEqRow;
                    MySection ms = mb.Get_mySection(false);
                    if (mr != null || ms != null)
                    {
                        if (ms != null)
                        {
                            bool touchAll = true;
                            // For a row inside its section the first test holds, so this branch
                            // runs whenever the selected row is at index 0. In the previous
                            // section, show-all (showRowCnt 0, not compressed) selects its last
                            // child, and otherwise ChildAt(showRowCnt) is selected. The return
                            // skips the message even in the page's first section.
                            if (mb.myIndex <= ms.Count - 1 && mb.myIndex == 0)
                            {
                                // select last row of prev section
                                if (ms.myIndex > 0)
                                {
                                    MyPage mp = (MyPage)ms._myParent;

                                    ms = (MySection)mp.ChildAt(ms.myIndex - 1);
                                    if (ms.showRowCnt == 0 && false == ms.isCompressed)
                                    {
                                        APP.setSelected_row_cmt_drw(indent, ms.ChildLast());
                                    }
                                    else
                                    {
                                        APP.setSelected_row_cmt_drw(indent, ms.ChildAt(ms.showRowCnt));
                                    }
                                    APP.RefreshMe(indent, ms);
                                }
                                return;
                            }
                            // Example with Count 5 in show-all mode: showRowCnt is set to 4 and
                            // then to 3, the label is touched and ChildAt(3) is selected. In
                            // compressed mode, a showRowCnt of 3 becomes 2. The new selection
                            // follows showRowCnt, not the row first selected, and a one-child
                            // section is left as is with no message.
                            if (ms.Count > 1)
                            {
                                // handle force expanded
                                if (ms.showRowCnt == 0 && false == ms.isCompressed)
                                {
                                    // show all is selected, minimize section soils,
                                    // by switching to compressed view.
                                    ms.showRowCnt = ms.Count - 1;
                                    ms.showRowCnt = ms.showRowCnt - 1;
                                }
                                else
                                {
                                    ms.showRowCnt = ms.showRowCnt - 1;
                                }
                                ms.SectionLabelTouch(indent, touchAll);

                                APP.setSelected_row_cmt_drw(indent, ms.ChildAt(ms.showRowCnt));
                            }
                            popMsg = false;
                        }
                    }
                }
                if (popMsg)
                {
                    APP.SendMsgBox_OK(indent, "Please select a row in ",
                        "the section to be expanded.");
                }
            }


            /// <summary>
            /// Opens help for this form's type.
            /// </summary>
            public static void BT_Clk__helpBut(string indent)
            {
                doHelpButton(indent, _this_.theType);
            }

            /// <summary>
            /// Toggles line drawing and clears the selection rectangle first. The icon shows
            /// HideLines while lines are drawn and HideLines_off while they are skipped. The
            /// topmost page, if any, then redoes its row labels and size layout and clears its
            /// bitmap cache before refreshing.
            /// </summary>
            public static void BT_Clk__hideLinesBut(string indent)
            {
                APP.clrSelRect_TopBottom(indent);
                if (APP.SkipDrawLines)
                {
                    APP.SkipDrawLines = false;
                    setButton_icon(indent, _myHideLinesBut, Entity.HideLines);
                }
                else
                {
                    APP.SkipDrawLines = true;
                    setButton_icon(indent, _myHideLinesBut, Entity.HideLines_off);
                }
                MyPage mp = APP.getTopmostMyPage();
                if (mp != null)
                {
                    mp.DoRowLabels(indent);
                    mp.CalcSizeLayout(indent);
                    mp.clearBitmapCache(indent);
                    APP.RefreshMe(indent, mp);
                }
            }

            /// <summary>
            /// Runs the shared gate, clears the selection rectangle, then opens the op menu with
            /// default arguments; Button_OpMenu applies the disabled-button check.
            /// </summary>
            public static void BT_Clk__opMenuBut(string indent)
            {
                if (!pageCk(indent))
                {
                    if (CheckHavePermission(indent, false))
                    {
                        return;
                    }
                }

                APP.clrSelRect_TopBottom(indent);
                Button_OpMenu(indent);
            }

            /// <summary>
            /// Toggles the on-screen keyboard and unpauses cursor blinking. On iOS, a refresh of
            /// the top form's keyboard button visual is queued as a to-do rather than done inline.
            /// </summary>
            public static void BT_Clk__keyboardBut(string indent)
            {
                MyKeyboard.ToggleKeyboard(indent, true);
                APP.setPauseCursorBlink(indent, false);

                if (APP.isIOS)
                {
                    APP.addMyToDo(indent,
                            APP.eToDo.eRefreshMB,
                            MyForms.getTopInstance(indent)._myKeyboardPB.getMyVS());
                }
            }

            /// <summary>
            /// Panel clicks are accepted and ignored.
            /// </summary>
            public static void PN_Clk__contentPnl(string indent)
            {
            }

            public static void PN_Clk__headerPnl(string indent)
            {
            }

            public static void PN_Clk__iconPanel(string indent)
            {
            }

            public static void PN_Clk__keyboardPnl(string indent)
            {
            }
            #endregion
            #region NavButton_

            /// <summary>
            /// Deselects every form and queues opening the home page, passing eForm_Editor with the
            /// request.
            /// </summary>
            public static void NavButton_Home(string indent)
            {
                MyDebug.DPrint(Global.sprintf("{0} clicked", indent));
                APP.UnSelectForm_All(indent);
                APP.addMyToDo(indent, APP.eToDo.eOpenHomePage, eForms.eForm_Editor);
            }
            #endregion
            #region Button_

            /// <summary>
            /// Appends a page snapshot to the undo list, then queues eDupRow for the selected row,
            /// comment or drawing and autosaves; with nothing selected a message is shown. When the
            /// node is in a section, checkCompressed runs after the snapshot, and a false result
            /// returns before anything is queued.
            /// </summary>
            public static void Button_DupLine(string indent)
            {
                MyDebug.DPrint(Global.sprintf("{0} ",
                                indent));

                if (MyForms.checkButtonDisabled(indent, _myDuplicateBut))
                {
                    APP.SendMsgBox_OK(indent, "File modification disabled.", "Do not have edit access");
                    return;
                }

                if (!pageCk(indent))
                {
                    if (CheckHavePermission(indent, false))
                    {
                        return;
                    }
                }

                MyBase selNode = APP.getSelected_Row_Cmt_Or_Drawing();
                if (selNode != null)
                {
                    selNode?.Get_myPage(false)?.Page_UndoXmlList_Append(indent);
                    MySection ms = selNode.Get_mySection(false);
                    if (ms != null)
                    {
                        if (false == ms.checkCompressed(indent))
                        {
                            return;
                        }
                    }

                    APP.clrSelRect_TopBottom(indent);
                    APP.addMyToDo(indent,
                        APP.eToDo.eDupRow, APP.getSelected_Row_Cmt_Or_Drawing());
                    APP.DoAutoSave_Local(indent, null);
                }
                else
                {
                    OpenMsgBox_OKBut(indent, "No Cell or Row selected");
                }

            }


            /// <summary>
            /// Follows the duplicate routine's steps without the section check, queuing
            /// eReplRedLine for the selected node after the undo snapshot.
            /// </summary>
            public static void Button_ReplRedLine(string indent)
            {
                MyDebug.DPrint(Global.sprintf("{0} ",
                                indent));

                if (MyForms.checkButtonDisabled(indent, _myReplRedLineBut))
                {
                    APP.SendMsgBox_OK(indent, "File modification disabled.", "Do not have edit access");
                    return;
                }

                if (!pageCk(indent))
                {
                    if (CheckHavePermission(indent, false))
                    {
                        return;
                    }
                }

                MyBase selNode = APP.getSelected_Row_Cmt_Or_Drawing();
                if (selNode != null)
                {
                    // save for undo
                    selNode?.Get_myPage(false)?.Page_UndoXmlList_Append(indent);

                    APP.clrSelRect_TopBottom(indent);
                    APP.addMyToDo(indent,
                        APP.eToDo.eReplRedLine, APP.getSelected_Row_Cmt_Or_Drawing());
                    APP.DoAutoSave_Local(indent, null);
                }
                else
                {
                    OpenMsgBox_OKBut(indent, "No Cell or Row selected");
                }

            }


            /// <summary>
            /// A lone selected node or a valid Selected_Row_List qualifies. The page comes from the
            /// node when there is one, or else from the first listed row. The queued eGroup_Section
            /// carries no target argument.
            /// </summary>
            public static void Button_Group(string indent)
            {
                MyDebug.DPrint(Global.sprintf("{0} ",
                                indent));

                if (MyForms.checkButtonDisabled(indent, _myGroupBut))
                {
                    APP.SendMsgBox_OK(indent, "File modification disabled.", "Do not have edit access");
                    return;
                }

                if (!pageCk(indent))
                {
                    if (CheckHavePermission(indent, false))
                    {
                        return;
                    }
                }

                MyBase selNode = APP.getSelected_Row_Cmt_Or_Drawing();  // using mb to get the page, but only undo the row.
                if (null != selNode || APP.isValid(APP.Selected_Row_List))
                {
                    MyPage mp = selNode?.Get_myPage(false);
                    if (mp == null)
                    {
                        mp = APP.Selected_Row_List.First().Get_myPage(false);
                    }

                    if (mp != null)
                    {
                        mp.Page_UndoXmlList_Append(indent);

                        APP.clrSelRect_TopBottom(indent);
                        APP.addMyToDo(indent,
                            APP.eToDo.eGroup_Section);
                        APP.DoAutoSave_Local(indent, null);
                    }
                }
                else
                {
                    OpenMsgBox_OKBut(indent, "No Row(s) selected");
                }
            }

            /// <summary>
            /// Toggles the virtual mouse at a point 200 right of the mouse button's location and
            /// 200 less in Y; for example, a button at (50, 900) gives (250, 700). When the toggle
            /// returns true, forced vertical scrolling is switched off and both drag states are
            /// reset to Idle.
            /// </summary>
            public static void Button_Mouse(string indent)
            {
                if (_myMouseBut == null)
                {
                    return;
                }

                MyDebug.DPrint(Global.sprintf("{0} ",
                                indent));

                if (!pageCk(indent))
                {
                    return;
                }

                int locx = _myMouseBut.myRect.ToLoc().X + 200;
                int locy = _myMouseBut.myRect.ToLoc().Y - 200;
                MyPoint touchLoc = new MyPoint(locx, locy);

                if (true == APP.DD__VM_Toggle(indent, touchLoc))
                {
                    if (APP.doForcedScrolling == true)
                    {
                        APP.doForcedScrolling = false;
                        APP.DD__setState(indent, APP.eDD__State.Idle);
                        APP.DD__setStateDraggable(indent, APP.eDD__StateDraggable.Idle);
                    }
                }
            }

            /// <summary>
            /// Deletes the current selection. With a selected equation row, its page's
            /// selected-node arrays are marked deleted directly, selection flags are cleared and an
            /// autosave follows; otherwise the deletion is queued as eButton_Delete.
            /// </summary>
            public static void Button_DelSel(string indent)
            {
                MyDebug.DPrint(Global.sprintf("{0}",
                                indent));

                if (!pageCk(indent))
                {
                    if (CheckHavePermission(indent, false))
                    {
                        return;
                    }
                }

                APP.clrSelRect_TopBottom(indent);

                ClearDoShift(indent);   // if true, enforce equation line clr column_shift_count

                if (APP.UserSpace_VS != null)
                {
                    APP.UserSpace_VS.DumpAll(indent + "Before mark deleted: ");
                }

                if (APP.Selected_EqRow != null)
                {
                    MyLinkedList<MyLinkedList<MyBase>> sna = APP.Selected_EqRow.Get_myPage(false)?.SelectedNodeArray_all;
                    MarkSelectionDeleted(indent, sna, out var firstPartialEquation_mb);
                    APP.Selected_EqRow.Get_myPage(false)?.ForceClrIsSelected_recur(indent);
                    APP.DoAutoSave_Local(indent, null);
                }
                else
                {
                    APP.addMyToDo(indent,
                        APP.eToDo.eButton_Delete);
                }
            }

            /// <summary>
            /// Picks the node the op menu opens on, in this order: the topMostBase argument, the
            /// active node, the far-right cursor of the selected equation row, that of the selected
            /// comment, then the selected row drawing's drawing. bEq_row and bEq_cmt record which
            /// source won, so the matching menu page is pre-selected after the menu opens.
            /// </summary>
            public static void Button_OpMenu(string indent, MyBase topMostBase = null, bool matrix = false, bool start_Menu = false)
            {

                MyDebug.DPrint_whereFrom(Global.sprintf("{0} opening",
                                indent), MyDebug.kDeepStack);


                if (MyForms.checkButtonDisabled(indent, _myOpMenuBut))
                {
                    APP.SendMsgBox_OK(indent, "File modification disabled.", "Do not have edit access");
                    return;
                }

                // The reason is reset before opening, so the switch below reads none unless the
                // open call sets a new one.
                MyOp.DD__setOpMenuReason(indent, MyOp.eOMReason.none);
                bool bEq_row = false;
                bool bEq_cmt = false;

                MyBase topMost = topMostBase;
                if (topMost == null)
                {
                    topMost = APP.ActiveNode;//mouse pointer
                }
                if (topMost == null)
                {
                    // eq row
                    topMost = APP.Selected_EqRow?.GetCursorFar(indent, eCursorLoc.Right, false);
                    if (topMost != null)
                    {
                        bEq_row = true;
                    }
                }
                if (topMost == null)
                {
                    // comment
                    topMost = APP.Selected_EqRowCmt?.GetCursorFar(indent, eCursorLoc.Right, false);
                    if (topMost != null)
                    {
                        bEq_cmt = true;
                    }
                }
                // eqRowDrw is filled only when the drawing source is reached, falling back from
                // the selected row drawing to the selected drawing's owner.
                MyEqRowDrw eqRowDrw = null;
                if (topMost == null)
                {
                    // drawing
                    topMost = APP.Selected_EqRowDrw?.GetChild_myDrawing();
                    eqRowDrw = APP.Selected_EqRowDrw;
                    if (eqRowDrw == null)
                    {
                        eqRowDrw = APP.Selected_Drawing?.Get_myEqRowDrw(false);
                    }
                }

                // start_Menu opens the menu with no target and puts dragging into NeedTarget with
                // the op_menu draggable. It returns before the nothing-selected check, so it works
                // with an empty selection, and also before Skip_DD_Clear is set.
                if (start_Menu)
                {
                    if (true == APP.DD__OpMenu_Open(indent, null, true))
                    {
                        APP.DD__setState(indent, APP.eDD__State.NeedTarget);
                        APP.DD__setStateDraggable(indent, APP.eDD__StateDraggable.op_menu);
                    }
                    return;
                }

                if (topMost == null)
                {
                    OpenMsgBox_OKBut(indent, new string[]
                    {
                        "Nothing selected. ", "Please select a row or symbols."
                    }, MyForms.defaultOnOK);

                    return;
                }

                // The menu is anchored at a copy of the chosen node's far-right cursor location,
                // or at null when that cursor is missing.
                MyPoint loc = topMost?.GetCursorFar(indent, eCursorLoc.Right, false)?.myLoc_Copy;
                if (true == APP.DD__do_OpMenu_Open(indent, topMost,
                        topMost?.Get_myPage(false), topMost?.Get_myEqRow(false), topMost?.Get_myEqRowCmt(false), eqRowDrw,
                        loc, APP.DD__Debug))
                {
                    MyRowStk rs = null;

                    // Several row stacks can be looked up in turn; rs keeps the last one, which
                    // becomes the current interactive row after the switch. For example, an
                    // equation-row source with reason selection ends on the Equation stack.
                    if (bEq_row == true)
                    {
                        rs = APP.DD__TT_OpMenu.getRowStk_for(indent, MyOp.eOp.Equation_row);
                        MyOp.onClk_eq_row(indent, rs, APP.DD__TT_OpMenu);
                    }

                    if (bEq_cmt == true)
                    {
                        rs = APP.DD__TT_OpMenu.getRowStk_for(indent, MyOp.eOp.Comment);
                        MyOp.onClk_comment(indent, rs, APP.DD__TT_OpMenu);
                        APP.DD__TT_OpMenu.setCurrentRS(indent, rs);
                    }

                    // The row, notes and comment reasons add nothing, so rs keeps whatever the
                    // flags above set.
                    switch (MyOp.DD__OpMenuReason)
                    {
                        case MyOp.eOMReason.cell_lt:
                            {
                                rs = APP.DD__TT_OpMenu.getRowStk_for(indent, MyOp.eOp.Equation_lt);
                                MyOp.onClk_eq_cell_lt(indent, rs, APP.DD__TT_OpMenu);
                            }
                            break;
                        case MyOp.eOMReason.cell_rt:
                            {
                                rs = APP.DD__TT_OpMenu.getRowStk_for(indent, MyOp.eOp.Equation_rt);
                                MyOp.onClk_eq_cell_rt(indent, rs, APP.DD__TT_OpMenu);
                            }
                            break;
                        case MyOp.eOMReason.selection:
                            {
                                rs = APP.DD__TT_OpMenu.getRowStk_for(indent, MyOp.eOp.Insert);
                                MyOp.onClk_oper(indent, rs, APP.DD__TT_OpMenu);
                                rs = APP.DD__TT_OpMenu.getRowStk_for(indent, MyOp.eOp.Equation);
                                MyOp.onClk_eq(indent, rs, APP.DD__TT_OpMenu);
                            }
                            break;
                        case MyOp.eOMReason.row:
                            {
                            }
                            break;
                        case MyOp.eOMReason.notes:
                            {
                            }
                            break;
                        case MyOp.eOMReason.comment:
                            {
                            }
                            break;
                    }

                    // set one to interact with
                    if (rs != null)
                    {
                        MyToolTip.setCurrentRow(indent, rs, MyOp.eTouchType.touchUp);
                    }

                }
                // Set on every path that reaches the open attempt, whether or not the menu opened.
                APP.Skip_DD_Clear = true;
            }

            /// <summary>
            /// Serializes the selected shapes into one XML list and returns, through copy_pt_list,
            /// each shape's location relative to the first shape. Example: shapes at (100, 50) and
            /// (130, 70) give offsets (0, 0) and (30, 20). Without a valid selection the XML keeps
            /// its initial value and the point list is empty.
            /// </summary>
            public static string getXmlForShapes(string indent, out MyLinkedList<MyPoint> copy_pt_list)
            {
                MyLinkedList<MyBase> myLL = new MyLinkedList<MyBase>();

                copy_pt_list = new MyLinkedList<MyPoint>();
                String xml = "";
                MyArrayList<MyBase> array = APP.Selected_Shapes;
                if (APP.isValid(array))
                {
                    MyPoint refPt = array.First().myLoc_Copy;
                    foreach (MyBase shape in array)
                    {
                        string xml_loc = shape.getXml(indent);

                        bool keepSelected = false;
                        // Each shape is rebuilt through ML.MakeFromXml with keepSelected false,
                        // and the rebuilt objects, not the originals, supply the XML below; the
                        // cast throws if an item does not rebuild as a MyDrawnShape.
                        MyDrawnShape ms = (MyDrawnShape)ML.MakeFromXml(indent, xml_loc, false, null, ref keepSelected);

                        copy_pt_list.Add(shape.myLoc_Copy - refPt);
                        myLL.Add(ms);
                    }

                    foreach (MyBase mb in myLL)
                    {
                        string xml2 = mb.getXml(indent);
                        // Each object's XML is wrapped with ML.obj and concatenated, then the
                        // whole string is wrapped once with ML.list.
                        xml += ML.obj(xml2);
                    }

                    xml = ML.list(xml);
                }
                return xml;
            }
            #endregion
        }
    }
}
