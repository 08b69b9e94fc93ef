/*
 * Lays out and runs a chat screen. On larger devices a contacts column, with a groups list above a
 * contact list, sits beside a message area; that area holds a message list above an entry strip
 * with two attach buttons, a text editor (or a picture box in its place) and a send button.
 * InitDiag calls CalcFormSizes first, so every panel and button has its rectangle before the
 * message list is built inside its panel. Keys and button clicks either move through one of the
 * three lists or queue APP to-do items such as sending, refreshing and opening the home page.
 * Attaching a file swaps the editor for a picture box that shows a file-name message icon.
 * syncedSend reads either that attachment or the editor text, then puts the editor back. The
 * static handlers and instance methods share state through static fields such as _this_ and
 * _myTxtMsgList.
 */
using System.Linq;
using DebugStuff;
using static DebugStuff.Global;
using static DebugStuff.MyDebug;
using static FenvaTra.MyForms;
using static FenvaTra.ML;
using static TMA_Cloud.xCloud;

namespace FenvaTra
{
    public partial class MyForms
    {
        public partial class Form_Chat : MyFormType
        {
            // -----------------------------------------------------------
            //                C H A T   M E S S A G E S
            // -----------------------------------------------------------
            // -----------------------------------------------------------
            //                I N I T   S T U F F
            // -----------------------------------------------------------
            public override void InitDiag(string indent)
            {

                MyDebug.DPrint(sprintf("{0}{1}", indent, Dynamics.NamedPtr_rect(_this_)));

                // ----------------------------------------------------------
                //      START ---------------------------------------
                //              C A L C   F O R M   S I Z E S
                CalcFormSizes(indent);

                // ----------------------------------------------------------
                //      END ---------------------------------------

                MyForms.DumpForm(indent, this);

                // The message list is built here, after CalcFormSizes has given _myTxtMsgListPnl
                // its rectangle. Later CalcFormSizes runs only resize a list that already exists.
                _myTxtMsgList = _myTxtMsgListPnl?.putList_etc_InPanel(indent, null);
                // Touches on the message list are ignored and the selected row is not highlighted.
                // Double-clicks go to ListDoubleClick, which acts only when it is given this
                // message list.
                _myTxtMsgList.ignoreTouches = true;
                _myTxtMsgList.setDoubleClick(_this_.ListDoubleClick);
                _myTxtMsgList.highlightSelectedRow = false;

                // The contacts panel is shown only on larger devices, matching CalcFormSizes,
                // which hides all the contact panels on small devices.
                if (!APP.isSmallDevice()) { _myContactsPnl.setVisible(indent, true); }
                _myTxtMsgPnl?.setVisible(indent, true);
                _myTxtMsgList?.setVisible(indent, true);
                _myTxtMsgListPnl?.setVisible(indent, true);

                _myEntryPnl.setVisible(indent, true);
                _myMainPnl.setVisible(indent, true);

                // The entry editor gets the form's text background colour. syncedAttach copies
                // this colour onto the attachment view stack so the swap between editor and
                // picture box keeps the same background.
                _myEntryEditor.myBackColor = SysConst.kDef_Form_Text_BackColor;

                _myContactsPnl.myBackColor = SysConst.kContentPnl_BorderColor;

                // The three entry-strip buttons are raised in the drawing order after the panels
                // above are shown.
                _myAttachCurBut.bringToFront(indent, true);
                _myAttachPickerBut.bringToFront(indent, true);
                _mySendBut.bringToFront(indent, true);

                CalriZa.MainWindow.setIcon(indent, false);

                // Applies the user's current cloud connection state to the form. doReopenStuff
                // repeats this each time the form is reopened.
                doConnected(indent, TMA_Cloud.xCloud.isConnected_User());
            } // Form_Chat::InitDiag

            // -----------------------------------------------------------
            public override void CalcFormSizes(string indent, int y_offset = 0)
            {
                // -----------------------------------------------------------
                SetupMsgAndHdrPnls(indent);
                // The entry panel and its buttons are fetched through their accessors into fields.
                // Everything below, and the static click handlers, use these fields.
                _myEntryPnl = entryPnl();
                _mySendBut = sendBut();
                _myAttachCurBut = attachCurBut();
                _myAttachPickerBut = attachPickerBut();

                // -----------------------------------------------------------

                _myEntryPnl.setVisible(indent, false);

                int hdr2_x = 0;
                int hdr2_y = 0;
                int hdr2_w = 0;
                int hdr2_h = 0;
                // Every square button in the entry strip is one header button wide.
                int button_W = SysConst.kHeaderButton_W;

                // The entry strip height leaves room for two stacked attach buttons plus margins.
                // For example, with a button width of 40 and a margin of 5, tb_H is (40 + 5) * 2 =
                // 90.
                int tb_H = (button_W + SysConst.kButtonMargin_X) * 2;

                int cnt_x = 0;
                int cnt_y = 0;
                int cnt_w = 300;
                // Available content height is the main panel height minus the header, the bottom
                // margin and a border on each side. The same value is computed again after the
                // branch, so it holds for both device sizes.
                int cnt_h = _myMainPnl.myH - _myHeaderPnl.myH  - SysConst.kMargin_Y_Bot - SysConst.kForms_Border_W * 2;

                // On small devices the whole contacts column is hidden and the message area is the
                // only column.
                if (APP.isSmallDevice())
                {
                    _myContactsOuterPnl.setVisible(indent, false);
                    _myContactsPnl.setVisible(indent, false);
                    _myGroupsListPnl.setVisible(indent, false);
                    _myContactListPnl.setVisible(indent, false);

                    cnt_x = 0;
                    cnt_y = 0;
                    // The message area spans the main panel less a side margin on each side; a 400
                    // wide panel with a margin of 10 gives 380.
                    cnt_w = _myMainPnl.myW - SysConst.kMargin_X * 2;
                }
                else
                {
                    hdr2_x = 0;
                    hdr2_y = SysConst.kMargin_Y;
                    // On larger devices the contacts column takes 40% of the main panel width, so
                    // a 1000 wide panel gives 400.
                    hdr2_w = (int)(_myMainPnl.myW * 0.4f);
                    cnt_x = 0;
                    cnt_w = hdr2_w;
                    cnt_h = _myMainPnl.myH - _myHeaderPnl.myH - SysConst.kMargin_Y_Bot - SysConst.kForms_Border_W * 2;

                    // The outer panel is filled with the border colour. The inner panel is inset
                    // by the form border width on every side, so the outer colour shows as a
                    // frame. With a border of 2, a 400 by 600 outer panel holds a 396 by 596 inner
                    // panel at (2,2).
                    _myContactsOuterPnl.myRect = new MyRectangle(hdr2_x, hdr2_y, hdr2_w, cnt_h);
                    _myContactsOuterPnl.myBackColor = SysConst.kContentPnl_BorderColor;

                    hdr2_x = SysConst.kForms_Border_W;
                    hdr2_y = SysConst.kForms_Border_W;
                    _myContactsPnl.myRect = new MyRectangle(hdr2_x, hdr2_y, hdr2_w - SysConst.kForms_Border_W * 2, cnt_h - SysConst.kForms_Border_W * 2);

                    hdr2_x = 0;
                    hdr2_y = 0;
                    hdr2_w = _myContactsPnl.myW;
                    hdr2_h = SysConst.kGroupsPanel_H;
                    // The groups list sits at the top of the contacts panel with a fixed height of
                    // kGroupsPanel_H.
                    _myGroupsListPnl.myRect = new MyRectangle(hdr2_x, hdr2_y, hdr2_w, hdr2_h);

                    hdr2_x = 0;
                    // The contact list starts one list border below the groups list. It takes the
                    // rest of the contacts panel height, less a margin and that border.
                    hdr2_y = _myGroupsListPnl.myBot + SysConst.kListBorder_W;
                    hdr2_w = _myGroupsListPnl.myW;
                    hdr2_h = (int)_myContactsPnl.myH - (int)_myGroupsListPnl.myH - SysConst.kMargin_Y - SysConst.kListBorder_W;
                    _myContactListPnl.myRect = new MyRectangle(hdr2_x, hdr2_y, hdr2_w, hdr2_h);

                    // The message column starts one list border left of the contacts panel's right
                    // edge, so the two columns share that border. Its width is what remains after
                    // the contacts width and three margins: 1000 - 396 - 30 = 574 with a margin of
                    // 10.
                    cnt_x = _myContactsPnl.myRight - SysConst.kListBorder_W;
                    cnt_y = _myContactsPnl.myY;
                    cnt_w = _myMainPnl.myW - _myContactsPnl.myW - (SysConst.kMargin_X) * 3;
                }

                // The message column always starts at Y 0, on both device sizes, which replaces
                // the contacts Y taken in the branch.
                cnt_y = 0;
                cnt_h = _myMainPnl.myH - _myHeaderPnl.myH  - SysConst.kMargin_Y_Bot - SysConst.kForms_Border_W * 2;


                // Same frame pattern as the contacts column: a border-coloured outer panel with an
                // inner panel inset by the form border width.
                _myTxtMsgOuterPnl.myRect = new MyRectangle(cnt_x, cnt_y, cnt_w, cnt_h);
                _myTxtMsgOuterPnl.myBackColor = SysConst.kContentPnl_BorderColor;

                cnt_x = SysConst.kForms_Border_W;
                cnt_y = SysConst.kForms_Border_W;
                _myTxtMsgPnl.myRect = new MyRectangle(cnt_x, cnt_y, cnt_w - SysConst.kForms_Border_W * 2, cnt_h - SysConst.kForms_Border_W * 2);
                _myTxtMsgPnl.myBackColor = SysConst.kContentPnl_BorderColor;

                int edit_x = 0;
                // The entry strip is pinned to the bottom of the message panel, across its full
                // width and tb_H tall.
                int edit_y = _myTxtMsgPnl.myH - tb_H;
                int edit_w = _myTxtMsgPnl.myW;
                int edit_h = tb_H;
                _myEntryPnl.myRect = new MyRectangle(edit_x, edit_y, edit_w, edit_h);

                int tbx_x;
                int tbx_y;
                int tbx_w;
                int tbx_h;

                hdr2_x = 0;
                hdr2_y = 0;
                hdr2_w = button_W;
                hdr2_h = hdr2_w;
                // The attach buttons are square and stacked in the strip's left column. The picker
                // button sits kMargin_Y below the attach-current button.
                _myAttachCurBut.myRect = new MyRectangle(hdr2_x, hdr2_y, hdr2_w, hdr2_h);
                hdr2_y += hdr2_h + SysConst.kMargin_Y;
                _myAttachPickerBut.myRect = new MyRectangle(hdr2_x, hdr2_y, hdr2_w, hdr2_h);

                tbx_x = hdr2_x + hdr2_w + SysConst.kMargin_X;
                tbx_y = 0;
                // The editor fills the strip width less two button-plus-margin slots, one for the
                // attach column on the left and one for the send button on the right. Its height
                // is three pixels short of the strip.
                tbx_w = _myEntryPnl.myW - (button_W + SysConst.kMargin_X) * 2;
                tbx_h = tb_H - 3;
                _myEntryEditor.myRect = new MyRectangle(tbx_x, tbx_y, tbx_w, tbx_h, SysConst.kDef_ChatMsg_Radius, 0);
                // The picture box takes exactly the editor's rectangle so the two can swap in
                // place. It stays hidden until syncedAttach shows it; syncedSend and the clear
                // button hide it again.
                _myEntryPB.myRect = new MyRectangle(tbx_x, tbx_y, tbx_w, tbx_h, SysConst.kDef_ChatMsg_Radius, 0);
                _myEntryPB.setVisible(indent, false);
                _myEntryEditor.initTextBox(indent, _this_, " ");

                hdr2_x = tbx_x + tbx_w + SysConst.kMargin_X;

                // The send button is one square button to the right of the editor, lowered by half
                // a button from the editor's top. With an editor Y of 0 and a button width of 40,
                // it sits at Y 20. This also leaves hdr2_h equal to the button width for the
                // sizing calls below.
                tbx_h = tbx_w = button_W;
                tbx_x = hdr2_x;
                hdr2_y = hdr2_h = tbx_h;
                hdr2_y = tbx_y = _myEntryEditor.myRect.Y + tbx_h / 2;
                _mySendBut.myRect = new MyRectangle(tbx_x, tbx_y, tbx_w, tbx_h);


                // ---- non overlapping
                _myAttachCurBut.myVS.SetChildSingleNodeSize(indent, new MySize(button_W, hdr2_h));
                // The view stacks of the attach-current and send buttons are fixed to a button_W
                // square.
                _mySendBut.myVS.SetChildSingleNodeSize(indent, new MySize(button_W, hdr2_h));

                hdr2_x = 0;
                hdr2_y = 0;
                hdr2_w = _myTxtMsgPnl.myW;
                // The message list panel fills the message panel except for the bottom strip and
                // two vertical margins. A 596 high panel with tb_H 90 and a margin of 10 gives 596
                // - (90 + 20) = 486.
                hdr2_h = _myTxtMsgPnl.myH - (tb_H + SysConst.kMargin_Y * 2);
                _myTxtMsgListPnl.myRect = new MyRectangle(hdr2_x, hdr2_y, hdr2_w, hdr2_h);

                // The list may not exist yet when InitDiag calls this before building it. When it
                // does exist, it is refitted to its panel after a resize.
                if (_myTxtMsgList != null) { _myTxtMsgList.myRect = _myTxtMsgListPnl.getListRectInsidePnl(indent); }



                // ---- setup button colors
                setupFormButtonColors(_myAttachCurBut);
                setupFormButtonColors(_myAttachPickerBut);
                setupFormButtonColors(_mySendBut);

                // The keyboard panel takes the message panel width (hdr2_w was last set from
                // _myTxtMsgPnl) and keeps its own height. It starts hidden while the entry strip
                // is shown.
                _myKeyboardPnl.myRect = new MyRectangle(0, 0, hdr2_w, _myKeyboardPnl.myH);
                _myKeyboardPnl.setVisible(indent, false);
                _myEntryPnl.setVisible(indent, true);

                reCalc_ContentPnl(indent, _myContentPnlBrdr.myW, _myContentPnlBrdr.myH);

                MyForms.DumpForm(indent, this);
            } // Form_Chat::CalcFormSizes
              // -----------------------------------------------------------

            // -----------------------------------------------------------
            public static void clearTextMsgList(string indent)
            {
                // Each step is null-safe. The list drops its selection and rows, then redraws its
                // bitmap so the empty state appears.
                _myTxtMsgList?.clearSelection(indent);
                _myTxtMsgList?.clrRowData(indent);
                _myTxtMsgList?.refreshMe_BM(indent);
            }

            // -----------------------------------------------------------
            //             K E Y B O A R D   S T U F F
            // -----------------------------------------------------------
            // Resize and Reposition things while the keyboard is up
            public void ResizeForKeyboard(string indent, bool on_off)
            {
                DPrint_Output(sprintf("{0} ================= keyboard on or off: {1} ===========================================================================================",
                    indent, on_off));

                // -10000 marks that the panels' starting Y positions have not been saved yet. They
                // are captured on the first call only, so later calls can return to them.
                if (original_Y____myTxtMsgOuterPnl == -10000)
                {
                    original_Y____myTxtMsgOuterPnl = _myTxtMsgOuterPnl.myY;
                    original_Y_____myContactsOuterPnl = _myContactsOuterPnl.myY;
                }

                // With the keyboard off, the saved contacts Y is used. With it on, the offset is
                // the keyboard height minus the bottom margin; a 300 high keyboard and a margin of
                // 10 give 290.
                int cnt_Y = original_Y_____myContactsOuterPnl;
                if (on_off)
                { cnt_Y = _myKeyboardPnl.myH - SysConst.kMargin_Y_Bot; }

                // Both outer panels are set to the negative offset, which moves them up together.
                // In the example they end at Y -290, above the keyboard.
                _myTxtMsgOuterPnl.set_Y(-(cnt_Y));
                _myContactsOuterPnl.set_Y(-(cnt_Y));

                _this_.refreshMe(indent);
            } // Form_Chat::ResizeForKeyboard
              // -----------------------------------------------------------



            // -----------------------------------------------------------
            public override void doScrollWheel(string indent, int delta)
            {
                MyDebug.DPrint(sprintf("{0}{1}     delta {2}", indent, NamedPtr, delta));

                // Acts only when all three lists exist. It compares the bitmap under the mouse
                // with each list's bitmap child and scrolls whichever list matches by the wheel
                // delta.
                if (_myTxtMsgList != null && _myContactList != null && _myGroupsList != null)
                {
                    MyControl_BitMap bitMap = MyControl_BitMap.mouseOverThisBM;

                    if (_myTxtMsgList.getMyBM_Child() == bitMap) { doListNavigation(indent, theType, _myTxtMsgList, APP.eToDo.none, delta); }
                    if (_myContactList.getMyBM_Child() == bitMap) { doListNavigation(indent, theType, _myContactList, APP.eToDo.none, delta); }
                    if (_myGroupsList.getMyBM_Child() == bitMap) { doListNavigation(indent, theType, _myGroupsList, APP.eToDo.none, delta); }
                }
            }

            // --------------------------------------------------------------
            // --------------------------------------------------------------
            public override bool ProcessKey(string indent, APP.MyToDo td)
            {
                APP.eToDo toDo = td._myToDo;

                MyDebug.DPrint(sprintf("{0}{1}      {2}", indent, NamedPtr, toDo));

                // The shared APP handler gets the key first, with the entry editor as the text
                // target. This form's own cases run only when that handler declines.
                if (APP.HandleToDoTasks(indent, td, this, _myEntryEditor))
                { /* TMA handled the ProcessKey; therefore, a single return true is needed here. */ return true; }
                else
                {
                    switch (toDo)
                    {
                        case APP.eToDo.eButton_Up:
                        case APP.eToDo.eButton_Down:
                        case APP.eToDo.eButton_PgUp:
                        case APP.eToDo.eButton_PgDn:
                            {
                                // Arrow and page keys move through the last list touched, but only
                                // if it is one of this form's three lists. Either way the key
                                // counts as handled.
                                MyControl_ListView ml = MyForms.theLastListViewTouched;
                                if (_myContactList == ml || _myGroupsList == ml || _myTxtMsgList == ml)
                                {
                                    doListNavigation(indent, _this_.theType, ml, toDo);
                                }
                                return true;
                            }

                        case APP.eToDo.eButton_Ctrl_M:
                            {
                                // Ctrl+M opens the hamburger menu for the editor form.
                                doHamburgerButton(indent, eForms.eForm_Editor);
                            }
                            return true;

                        case APP.eToDo.eButton_Enter:
                            // Enter sends exactly as the send button does, by queuing the send and
                            // refresh tasks.
                            BT_Clk__sendBut(indent);
                            return true;

                        case APP.eToDo.eButton_Escape:
                            // Escape clears the selection in all three lists.
                            _myContactList?.clearSelection(indent);
                            _myGroupsList?.clearSelection(indent);
                            _myTxtMsgList?.clearSelection(indent);
                            return true;


                    } // switch

                    // Returning false lets the caller handle any key not matched above.
                    return false;
                } // TMA can't handle these tasks
            } // Form_Chat::ProcessKey
              // --------------------------------------------------------------


            public override void OnFormOpen(string indent)
            {
                DPrint(sprintf("{0}{1}", indent, NamedPtr));
            }

            public override void getExtraHelpStk(string indent, MyLinkedList<HelpInfo> help_list)
            {
                setupExtraHelp_Standard(indent, help_list);
            }

            // ------------------------------------------------------------------
            public override void doReopenStuff(string indent, bool alternate)
            {
                MyDebug.DPrint(sprintf("{0}Here: {1}", indent, Dynamics.NamedPtr_rect(_this_)));

                // Each time the form is reopened, the connection state is refreshed and the
                // message list is reloaded.
                doConnected(indent, TMA_Cloud.xCloud.isConnected_User());
                LoadMsgsList(indent);
            } // Form_Chat::doReopenStuff   
              // ------------------------------------------------------------------

            // ------------------------------------------------------------------
            public void processKey_Enter(string indent)
            {
            }

            // ------------------------------------------------------------------
            public static void syncedAttach(string indent, TMA_Cloud.MyFileInfo fi)
            {
                string filename = fi.FileName;
                // The local file's contents become the chat entry's fileXML, which syncedSend
                // later reads back.
                string file_xml = MyFileSystem.GetLocalFile(indent, fi); // Contents;


                TMA_Cloud.MyChatMsgEntry me = new TMA_Cloud.MyChatMsgEntry();
                MyDebug.DPrint(sprintf("{0}{1}      me.fileXml:  '{2}'", indent, filename, file_xml));

                MyStack SMS_TripleStack;
                MyMessage ChatPageIcon = null;
                // ========== NEW FILE BOX START  ==========

                // ==========   instance of a x_my_message   ====================================
                DPrint(sprintf("{0} filename: {1}", indent, filename));
                DPrint(sprintf("{0} file_xml: {1}", indent, file_xml));

                // A horizontal, centred stack holds the file icon and a Prev button.
                SMS_TripleStack = new MyStack(indent, "msg_icon", null, true, eStkDir.Horz_LeftRight, eHorzAlign.Center, eVertAlign.Center);

                // A file without a valid name gets a placeholder name so the icon still has text
                // to show.
                if (!APP.isValid(filename)) filename = "no-name-fixme";

                // Message markup with the file name as blue text. It is built into a MyMessage
                // whose touch handler is DoOpenMsgPage.
                string new_xml = ML.my_message( ML.mrow(
                    ML.mtext(filename, "color='blue'"),
                    ""
                    ), "");
                bool isGood = false;
                // first make the myMsg
                ChatPageIcon = (MyMessage)ML.MakeFromXml(indent, new_xml, true, new MyTouches(DoOpenMsgPage, APP.DoNothing, null), ref isGood);

                // The new chat entry, carrying the file contents and name, is attached to the
                // icon. syncedSend finds it through the view stack's first child, which is this
                // stack, and that child's MyMessage.
                ChatPageIcon.myChatEntry = me;
                ChatPageIcon.myChatEntry.fileXML = file_xml;
                ChatPageIcon.myChatEntry.msg_filename = filename;

                // ========== NEW FILE BOX END  ==========


                MyDiagButton prevButton = new MyDiagButton(indent, new MyXml(ML.mo(Entity.EquationSum)), "Prev", new MyRectangle(30, 30), new MyTouches(DoOpenMsgPage, APP.DoNothing, null));
                SMS_TripleStack.myAddChild(indent, ChatPageIcon);

                SMS_TripleStack.myAddChild(indent, prevButton);

                bool clrIt = false;

                // The icon, the stack and the Prev button are all right-aligned and docked right,
                // so the attachment sits at the right side of the entry area.
                ChatPageIcon.myHorzAlign = eHorzAlign.Right;
                SMS_TripleStack.myHorzAlign = eHorzAlign.Right;

                SMS_TripleStack.clrIsStretched_w();
                SMS_TripleStack.setDocked_Right();
                prevButton.setDocked_Right();

                // The view stack is fixed to the picture box size and given the editor's
                // background colour, so the attachment fills the same spot the editor occupied.
                MyView_Stk _vs = makeViewStack(indent);
                _vs.myAddChild(indent, SMS_TripleStack, clrIt);
                DPrint( sprintf("{0} msg_icon_stk: {1} ",  indent, SMS_TripleStack.namedPtr));
                _vs.Set_fixed_Size(indent, new MySize(_myEntryPB.myW, _myEntryPB.myH));
                _vs._myBackgroundColor = _myEntryEditor.myBackColor;

                // Once the picture box holds the stack, the editor is hidden and the picture box
                // is shown and redrawn. The entry strip keeps showing the attachment until a send
                // or a clear.
                _myEntryPB.setMyVS(indent, _vs, _this_);

                _myEntryEditor.setVisible(indent, false);
                _myEntryPB.setVisible(indent, true);
                _myEntryPB.refreshMe_BM(indent);

                DPrint(sprintf("{0}--------------------- after Attach ---------------------------------------------------------------------------: ", indent));

                DumpForm(indent, _this_);
            }

            // ------------------------------------------------------------------
            //      M A I N   P A G E   ST U F F
            // ------------------------------------------------------------------
            public static void LV_Clk__contactList(string indent)
            {
                // When APP.doDoubleClickOnSingle is set, a single click is treated as a
                // double-click. ListDoubleClick acts only when it is given the message list.
                if (APP.doDoubleClickOnSingle)
                {
                    _this_.ListDoubleClick(contactList());
                }
            }
            public static void LV_Clk__groupsList(string indent)
            {
                if (APP.doDoubleClickOnSingle)
                {
                    _this_.ListDoubleClick(groupsList());
                }
            }

            // ------------------------------------------------------------------
            //      H E A D E R    S T U F F
            // ------------------------------------------------------------------
            public static void BT_Clk__connectedBut(string indent)
            {
                doConnectedButton(GetIndent("BT_Clk__connectedBut"), _this_.theType);
            }
            public static void BT_Clk__homeBut(string indent)
            {
                // Opening the home page is queued as a to-do item for this form type instead of
                // being done directly.
                APP.addMyToDo(indent, APP.eToDo.eOpenHomePage, _this_.theType);
            } // BT_Clk__homeBut
            // ------------------------------------------------------------------
            //      C O N T E N T   S T U F F
            // ------------------------------------------------------------------
            public static void BT_Clk__openPickerBut(string indent)
            {
                doOpenFilePicker(_this_.theType);
            } // BT_Clk__openPickerBut

            public static void BT_Clk__attachCurBut(string indent)
            {
                DPrint(sprintf("{0}", indent));

                // Attaches the file of the topmost open page. If no page is open, the user gets a
                // message box instead.
                MyPageDiag page = APP.getTopmostPageDiag();
                if (page != null) 
                {
                    syncedAttach(indent, page.myFileInfo);
                }
                else 
                {
                    OpenMsgBox_OKBut(indent, "No open file found");
                }
            } // BT_Clk__attachCurBut

            // -------------------------
            public static void BT_Clk__clearBut(string indent)
            {
                // Clearing hides the attachment preview and brings the text editor back.
                _myEntryPB.setVisible(indent, false);
                _myEntryEditor.setVisible(indent, true);
            } // BT_Clk__clearBut

            // -------------------------

            // Send msg - either Text or attachment
            public static void BT_Clk__sendBut(string indent)
            {
                DPrint(sprintf("{0}", indent));

                // The send and the chat refresh are queued as two to-do items, in that order.
                APP.addMyToDo(indent, APP.eToDo.eSendChatMsg);
                APP.addMyToDo(indent, APP.eToDo.eRefreshChat);
            } // Form_Chat::BT_Clk__sendBut
              // ------------------------------------------------------------------

            // ------------------------------------------------------------------
            public static void syncedSend(string indent)
            {
                string localFilePath = "";
                string file_xml = "";

                string sendStr = "";

                // A visible picture box means an attachment is pending. Its file contents and name
                // come from the chat entry that syncedAttach stored on the first child's message.
                if (_myEntryPB.isVisible())
                {
                    MyView_Stk vs = _myEntryPB.myVS;
                    if (vs != null)
                    {
                        DPrint(sprintf("{0} vs: {1} ", indent, vs.namedPtr));
                        DPrint(sprintf("{0} vs first: {1} ", indent, vs.ChildFirst().namedPtr));

                        MyMessage tf = vs.ChildFirst().GetChild_myMessage();

                        DPrint(sprintf("{0} tf.myPage: '{1}' ", indent, tf.myChatEntry));

                        file_xml = tf.myChatEntry.fileXML;
                        localFilePath = tf.myChatEntry.msg_filename;
                        // In attachment mode the string that is sent is the file name.
                        sendStr = tf.myChatEntry.msg_filename;
                    }
                    DPrint(sprintf("{0}Send the file '{1}'", indent, file_xml));
                }
                else
                {
                    // Text mode wraps the editor text as my_message markup.
                    string txt = entryEditor().myText;
                    DPrint(sprintf("{0}Send the text message  '{1}'", indent, txt));
                    sendStr = ML.CreateXml(ML.mtext(txt), "my_message");
                }

                // The entry area is reset in both modes: the editor is emptied and shown again,
                // and the picture box is hidden.
                _myEntryEditor.myText = "";
                _myEntryPB.setVisible(indent, false);
                _myEntryEditor.setVisible(indent, true);

                // The chat ping flag is set only when there is text or file content to send.
                if (APP.isValid(sendStr) || APP.isValid(file_xml)) 
                {
                    TMA_Cloud.MyChatMsgEntry me = null;
                    DPrint(sprintf("{0}got the MyChatMsgEntry. Now add the message entry to the ToDo fifo", indent));
                    me?.DumpMe(indent);
                    APP.DoChatPingNow = true;
                }
            }


            // -----------------------------------------------------
            // Chat Stuff
            // -----------------------------------------------------
            //
            public void ListDoubleClick(MyControl_ListView theList)
            {
                string indent = "Chat DblClk: ";

                // Only the message list reacts. The selected row's object is its chat entry, and
                // that row becomes the current message.
                if  (theList == txtMsgList())
                {
                    int row = theList.List_SelectedRow;
                    TMA_Cloud.MyChatMsgEntry cme = getMsgForRow(indent, row);

                    setCurrentMsg(indent, row);

                    DPrint(sprintf("{0} msgs clicked {1}    ", indent, cme.ToString()));
                }
            }

            public static string getOrgForRow(string indent, int row)
            {
                // Rows in the groups list carry string objects.
                return (string)groupsList().getObjForRow(row);
            }

            public static TMA_Cloud.MyChatMsgEntry getMsgForRow(string indent, int row)
            {
                // Rows in the message list carry MyChatMsgEntry objects; an object of another type
                // would make this cast throw.
                return (TMA_Cloud.MyChatMsgEntry)txtMsgList().getObjForRow(row);
            }

            public void ListSwipe(MyControl_ListView theList, int row)
            {
            }

            // -----------------------------------------------------------
            public static void unLoadMsgsList(string indent)
            {
                DPrint(sprintf("{0}{1} clear", indent, _myTxtMsgList.NamedPtr));
                // Removes all rows without redrawing the list.
                _myTxtMsgList.clrRowData(indent);
            }
            // -----------------------------------------------------------
            public static void LoadMsgsList(string indent)
            {
                bool doDebug = true;

                // The wait message stays up while the list and its panel are made visible and the
                // rows are cleared, then TurnMsgs_Off removes it.
                _this_.TurnMsg_On(indent, "Please Wait", "Opening Msgs", false);

                _myTxtMsgList.setVisible(indent, true);
                _myTxtMsgListPnl.setVisible(indent, true);

                if (doDebug)
                {
                    DPrint(sprintf("{0} set visible _myTxtMsgList     {1}   {2}", 
                       indent, _myTxtMsgList.NamedPtr, _myTxtMsgList.myRect.ToString()));
                }
                if (doDebug)
                {
                    DPrint(sprintf("{0} set visible _myTxtMsgListPnl  {1}   {2}", 
                       indent, _myTxtMsgListPnl.NamedPtr, _myTxtMsgListPnl.myRect.ToString()));
                }

                _myTxtMsgList.clrRowData(indent);

                 _this_.TurnMsgs_Off(indent);
                MyForms.DumpForm(indent, _this_);
            } // Form_Chat::LoadMsgsList
            // -----------------------------------------------------------


            // -----------------------------------------------------------
            public static void DoMessageCornerRounding(string indent, MyLinkedList<MyRowStk> rowStkList)
            {
                // The linked list is copied into an array so it can be checked as a whole and
                // walked in order.
                MyRowStk[] rowStks = rowStkList.ToArray();

                MyBase[] pt = rowStks;
                if (APP.isValid(pt))
                {
                    MyChatMessage prev_msg = null;
                    MyChatMessage cur_msg = null;

                    // Each pass keeps the previous row's message so that neighbouring messages can
                    // be compared.
                    foreach (MyRowStk rowStk in rowStks)
                    {
                        prev_msg = cur_msg;
                        // A row with one child holds the message itself; in any larger row the
                        // message is the second child.
                        if (rowStk.Count == 1) { cur_msg = (MyChatMessage)rowStk.ChildFirst(); }
                        else { cur_msg = (MyChatMessage)rowStk.ChildAt(1); }

                        if ((prev_msg != null) && (cur_msg != null)) // if there is a previous message
                        {
                            // Consecutive messages on the same side form a run. Their corner masks
                            // are created on first need, and a change of side ends the run.
                            if (prev_msg.myHorzAlign == cur_msg.myHorzAlign) // if same side
                            {
                                if (prev_msg.maskingLayers == null) { prev_msg.maskingLayers = new CornerMask(prev_msg); }
                                if (cur_msg.maskingLayers == null) { cur_msg.maskingLayers = new CornerMask(cur_msg); }

                                // On the right side, the previous message's mask gets a
                                // bottom-right entry and the current message's mask gets a
                                // top-right entry. For right-aligned A, B and C, A gets
                                // bottom-right, B gets top-right and bottom-right, and C gets
                                // top-right. Left-aligned runs use the left corners in the same
                                // way.
                                if (prev_msg.myHorzAlign == eHorzAlign.Right)
                                {
                                    prev_msg.maskingLayers.setMask(cur_msg, CornerMask.kBotRight);
                                    cur_msg.maskingLayers.setMask(cur_msg, CornerMask.kTopRight);
                                }
                                else
                                { 
                                    prev_msg.maskingLayers.setMask(cur_msg, CornerMask.kBotLeft);
                                    cur_msg.maskingLayers.setMask(cur_msg, CornerMask.kTopLeft);
                                }
                            } // if same side (horz align)
                        } // if there is a previous message
                    }
                }

            } // DoMessageCornerRounding
              // -----------------------------------------------------------------------

            public static eKeyBehavior DoOpenMsgPage(object o)
            {
                // Touch handler for the attachment icon and the Prev button; it only logs and
                // returns DoNothing.
                string indent = GetIndent("DoOpenMsgPage");

                MyDebug.DPrint(sprintf("{0}   ", indent));
                return eKeyBehavior.DoNothing;
            }

        } // Form_Chat
    }
}
