/*
 * Lays out, drives and saves from the file-picker form. CalcFormSizes sizes the nested content,
 * non-keyboard and list panels and a top strip holding the Browse and Recents buttons and a title
 * label. InitDiag runs that layout, builds the file list inside its panel and loads the root
 * directory; doReopenStuff reloads the root and sets the keyboard each time the form reopens.
 * ProcessKey turns queued key actions into picker operations. SaveToThisFileAsync turns a page
 * diagram into XML, builds a project from it unless verification is skipped, and hands it to
 * doTheSave for the local and cloud writes; the static _myFsList, _this_ and doing are shared by
 * all of these.
 */
using System;
using static FenvaTra.ML;
using DebugStuff;
using static DebugStuff.MyDebug;
using TMA_Cloud;
using Microsoft.VisualBasic.FileIO;
using System.Linq;
using System.Runtime.CompilerServices;
using static FenvaTra.MyForms.Form_Enter;
using static DebugStuff.MyDebug;


namespace FenvaTra
{
    public partial class MyForms
    {

        public partial class Form_Picker : MyFormType
        {
            //------------------------------------------------------------------------
            public override bool HasForcedLayout(out bool forceToPortrait, out bool forceToLandscape)
            {
                // Returning true with only forceToLandscape set asks for this form to be laid out
                // in landscape, whatever the device orientation.
                forceToPortrait = false;
                forceToLandscape = true;
                return true;
            }
            //------------------------------------------------------------------------
            public override void InitDiag(string indent)
            {
                _Dprint($"{indent}{Dynamics.NamedPtr_rect(this)}   list: {getFilePickerList()?.NamedPtr}");
                _Dprint($"{indent}{Dynamics.NamedPtr_rect(this)}   _myFsListPnl: {_myFsListPnl.myRect.ToString()}");

                // Sizes must be computed before the list is created, because putList_etc_InPanel
                // works inside the rectangle that CalcFormSizes gives _myFsListPnl.
                CalcFormSizes(indent, 0);

                // The directory stack is emptied so that navigation starts again at the root; the
                // null-conditional skips this when no stack exists yet.
                MyFilePicker.DirStackList?.Clear("");

                // The list header panel is shrunk to zero width and height before it is handed to
                // putList_etc_InPanel as the list's header panel.
                _myListHeaderPnl.set_W(0);
                _myListHeaderPnl.set_H(0);
                _myFsList = _myFsListPnl.putList_etc_InPanel(indent, _myListHeaderPnl);
                // Double-clicking a row goes to ListDoubleClick, and the selected row is drawn
                // without highlight.
                _myFsList.setDoubleClick(_this_.ListDoubleClick);
                _myFsList.highlightSelectedRow = false;

                APP.getFilePicker(indent)?.LoadPickerList_Root(indent);

                // The header panel is raised after the list is added, so that it stays above the
                // list.
                _myHeaderPnl.bringToFront(indent);

                // The picker's own list is wired as well, since getFilePickerList() may return an
                // object other than _myFsList.
                getFilePickerList().setDoubleClick(ListDoubleClick);
            }
            //------------------------------------------------------------------------
            public override void CalcFormSizes(string indent, int y_offset=0)
            {
                bool doingSaveAs = false;
                _Dprint($"{indent} Here: A.1");
                // Message and header panels are set up first, so the touch-behaviour font size can
                // be captured from the message panel when it exists.
                SetupMsgAndHdrPnls(indent);
                if (_myTouchBehaviorMsg != null) touchBehaviorFontSize = _myTouchBehaviorMsg.fontSize;
                setHeaderHelpMessage(indent);

                // The content panel copies its border's rectangle, and the working width is capped
                // at kPickerPnl_H.
                _myContentPnl.myRect = new MyRectangle(_myContentPnlBrdr.myRect);
                int w = Math.Min(_myContentPnl.myW, SysConst.kPickerPnl_H);
                int h = _myContentPnl.myH;

                _Dprint($"{indent} setup_BorderedPnl_In_Panel  w:h {w}:{h}");
                _Dprint($"{indent} _myContentPnl.mySize:      {_myContentPnl.mySize.ToString()}");
                _Dprint($"{indent} _myNonKeyboardPnl.mySize:  {_myNonKeyboardPnl.mySize.ToString()}");

                // bot_h is the height of the button strip and also the list's top offset. With a
                // row height of 40 it is 50, so the list starts at 50 plus kPanelMargin_Y.
                int bot_h = (int)(SysConst.kPicker_ListRow_H * 1.25);
                setup_BorderedPnl_In_Panel(indent, w, h
                    , _myNonKeyboardPnlBrdr
                    , _myNonKeyboardPnl
                    , _myContentPnl.mySize);

                // The list panel first takes the full non-keyboard panel size; its height is cut
                // by the strip height further down.
                _myFsListPnl.myRect = new MyRectangle(0, bot_h + SysConst.kPanelMargin_Y, _myNonKeyboardPnl.mySize);

                _Dprint($"{indent} doingSaveAs = {doingSaveAs}");

                int x = _myNonKeyboardPnl.myW - SysConst.kPanelMargin_X * 2;


                /////////

                int x1, y1;

                // The strip sits at the top-left of the non-keyboard panel and is as wide as the
                // list panel.
                x1 = 0;
                y1 = 0;
                w = _myFsListPnl.myW;
                h = bot_h;

                _myButtonPnl.myBackColor = SysConst.kDef_ListView_BackColor;
                _myButtonPnl.myRect = new MyRectangle(x1, y1, w,h);

                // Buttons are three quarters of a normal form button wide, and the title label
                // gets the width left after two buttons. With a list width of 800 and a form
                // button of 120, buttons are 90 wide and the label is 620.
                int button_w = (int)(SysConst.kFormButton_W * 0.75);
                h = SysConst.kPicker_ListRow_H;
                int label_w = _myFsListPnl.myW - 2 * button_w;



                y1 = SysConst.kPanelMargin_Y;
                w = button_w;
                _myBrowseDevBut.myRect = new MyRectangle(x1, y1, w, h);
                // Each control starts 20 pixels after the one before it, so with 90-wide buttons
                // the x positions are 0, 110 and then 220 for the label.
                x1 += w + 20;

                _myRecentsBut.myRect = new MyRectangle(x1, y1, w, h);
                x1 += w + 20;

                _myBrowseDevBut.myRect.owner = _myBrowseDevBut.myVS;
                _myRecentsBut.myRect.owner = _myRecentsBut.myVS;


                // The separator goes between the icon and the label text; iOS and Android use one
                // space and other platforms use two.
                string separator = "  ";
                if (APP.isIOS || APP.isDrd) separator = " ";
                setTxt_Icons(indent, _myBrowseDevBut, null
                    , SysConst.kFolderIcon
                    , separator + "Browse"
                );
                setTxt_Icons(indent, _myRecentsBut, null
                    , Entity.FileIcon
                    , separator + "Recents"
                );
                
                setupFormButtonColors(_myBrowseDevBut);
                setupFormButtonColors(_myRecentsBut);
                // A thin right border separates each button from the control that follows it.
                _myBrowseDevBut.myVS.setBorderType(eBorderType.Right | eBorderType.Thin);
                _myRecentsBut.myVS.setBorderType(eBorderType.Right | eBorderType.Thin);

                _myBrowseDevBut.myVS?.SetChildren_FontSize(indent, SysConst.kRegister_CB_FontSize);
                _myRecentsBut.myVS?.SetChildren_FontSize(indent, SysConst.kRegister_CB_FontSize);

                w = label_w;
                _myTitleLbl.myRect = new MyRectangle(x1, y1, w, h);
                x1 += w + 20;

                // Button layout is computed only after the icon, text, colours and font size are
                // set, so the measured size includes them.
                _myBrowseDevBut.myVS.CalcSizeLayout(indent);
                _myRecentsBut.myVS.CalcSizeLayout(indent);


                if (APP.isIOS || APP.isDrd)
                {
                    // On iOS and Android the last child of the Browse button, which holds its
                    // label, has its font scaled by 1.4.
                    _myBrowseDevBut.getMyVS().ChildLast().SetAttr_FontScaler(indent, 1.4f);
                }
                if (APP.isIOS || APP.isDrd)
                {
                    // On mobile, Recents is hidden and Browse moves into its x position, so Browse
                    // sits at button width plus 20 with borders on both sides.
                    _myRecentsBut.setVisible(indent, false);
                    _myBrowseDevBut.set_X(_myRecentsBut.myX);
                    _myBrowseDevBut.myVS.setBorderType(eBorderType.Left|eBorderType.Right | eBorderType.Thin);
                }
                /////////


                x1 = 0;
                y1 = 0;
                w = _myListHeaderPnl.myW;
                x1 = _myListHeaderPnl.myW - w;
                int h2 = SysConst.kFormButton_H;




                _myFsListPnl.calcLabelAndKeypad(indent, 0);

                h = _myButtonPnl.myH;

                // The list loses the strip height from the bottom. With a non-keyboard panel 600
                // high and a strip of 50, the list runs from y 50 plus margin and is 550 high.
                _myFsListPnl.set_H(_myFsListPnl.myH - h);

                x1 = _myFsListPnl.myX;
                y1 = _myFsListPnl.myBot;
                w = SysConst.kFormButton_W;

                _Dprint($"{indent} dirPathTB_W: {x}:{h}");

                // The list header path is reset to the signed-in user's root on every layout pass.
                defaultDirPath(indent);
                _Dprint_(2, $"{indent}            _myContentPnlBrdr: {_myContentPnlBrdr.myW}:{_myContentPnlBrdr.myH}");
                _Dprint_(2, $"{indent}        _myNonKeyboardPnlBrdr: {_myNonKeyboardPnlBrdr.myW}:{_myNonKeyboardPnlBrdr.myH}");


                if (APP.isPhone)
                {
                    // On phones the non-keyboard border fills the whole content height, and the
                    // inner panel is smaller by two border widths.
                    _myNonKeyboardPnlBrdr.set_H(_myContentPnl.myH);
                    _myNonKeyboardPnl.set_H(_myContentPnl.myH - SysConst.kForms_Border_W * 2);

                }
                else
                {
                    // Elsewhere the height starts from Form_Signin's non-keyboard border, so
                    // Form_Signin._this_ must already exist. If the page is taller, the height
                    // grows halfway toward it: 400 and 700 give 400 + 150 = 550. A page no taller
                    // than 400 keeps 400.
                    h = MyForms.Form_Signin._this_._myNonKeyboardPnlBrdr.myH;
                    int h_Page = _myContentPnl.myH;
                    if (h_Page > h)
                        h += (int)((h_Page - h) / 2);

                    _myNonKeyboardPnlBrdr.set_H(h);
                    _myNonKeyboardPnl.set_H(h - SysConst.kForms_Border_W * 2);

                }

                if (APP.isPhone)
                {
                    // Phones show icons only on the Done and Cancel buttons; other devices add
                    // text labels.
                    setTxt_Icons(indent, _myPickerDoneBut, null
                        , Entity.But_Dir
                        , ""
                    );
                    setTxt_Icons(indent, _myCancelBut, null
                        , Entity.Cancel
                         , ""
                    );
                }
                else
                {
                    setTxt_Icons(indent, _myPickerDoneBut, null
                        , Entity.But_Dir
                        , "Folder Select Done"
                    );
                    setTxt_Icons(indent, _myCancelBut, null
                        , Entity.Cancel
                        , "Cancel"
                    );
                }

                // The content panel is recalculated after the panel heights above are fixed, with
                // the phone flag passed through.
                reCalc_ContentPnl(indent, 0, 0, -1, APP.isPhone);

                /////////
                _myKeyboardPnl.myRect = new MyRectangle(0, 0, _myContentPnlBrdr.myW, _myKeyboardPnl.myH);
                // The keyboard panel takes the full border width at the top but stays hidden;
                // keyboard visibility is set in doReopenStuff.
                _myKeyboardPnl.setVisible(indent, false);

                /////////


                _Dprint_(2, $"{indent}----------- _myContentPnlBrdr: {_myContentPnlBrdr.myW}:{_myContentPnlBrdr.myH}");
                _Dprint_(2, $"{indent}------- _myNonKeyboardPnlBrdr: {_myNonKeyboardPnlBrdr.myW}:{_myNonKeyboardPnlBrdr.myH}");


                // The Cancel button's layout is computed after its text was chosen for phone or
                // non-phone.
                _myCancelBut.myVS.CalcSizeLayout(indent + "cancel-button: ");
                _myTouchBehaviorMsg?.refreshMe_BM(indent);

                // Connection state is applied at the end of every layout pass, from xCloud's user
                // connection check.
                doConnected(indent, xCloud.isConnected_User(null));

            }//End_ CalcFormSize

            //------------------------------------------------------------------------
            public static void clrHeaderHelpMessage(string indent)
            {
                // Clearing means calling the setter with every optional argument left at null.
                setHeaderHelpMessage(indent);
            }
            /// <summary>
            /// All parameters are ignored and the body only logs, so any message passed has no
            /// visible effect.
            /// </summary>
            public static void setHeaderHelpMessage(string indent, string msg=null, EntityPair ent1=null, string msg1=null
                                                                 , EntityPair ent2=null, string msg2=null
                                                                 , EntityPair ent3=null, string msg3=null)
            {
                _Dprint_(2,$"{indent}Removed header help messages");
            }
            //------------------------------------------------------------------------
            public static void defaultDirPath(string indent)
            {
                // The nickname is used when APP.isValid accepts it, otherwise the user name,
                // followed by kSeparatorStr. User name u1 with an empty nickname gives u1 plus the
                // separator.
                string nick = MyCntx.Current_Login.UserName;
                if (APP.isValid(MyCntx.Current_Login.NickName))
                    nick = MyCntx.Current_Login.NickName;

                setDirPath_ListHeader(indent, $"{nick}{SysConst.kSeparatorStr}");
            }
            //------------------------------------------------------------------------
            public override void doScrollWheel(string indent, int delta)
            {
                _Dprint($"{indent}{NamedPtr}      {delta}");
                // Nothing happens until the list exists.
                if (_myFsList != null)
                { 
                    _Dprint($"{indent}{NamedPtr}      {delta}");
                    _Dprint($"{NamedPtr} ===================== Scroll: {delta}");
                    // The semaphore is given a pending task before the wheel action is queued. The
                    // scroll itself runs later in BM_doMouseWheelList_sync, with delta.
                    MyToDoSemaphore.addItem(indent, MyToDoSemaphore.eWhatAction.task);
                    APP.addMyToDo(indent, APP.eToDo.eBM_mouse
                            , MyControl_BitMap.BM_doMouseWheelList_sync, delta);
                }
            }
            //------------------------------------------------------------------------
            public override bool ProcessKey(string indent, APP.MyToDo td)
            {
                // The result is true when the key was consumed, and false for none, for keys not
                // listed, and for Left.
                APP.eToDo enScr = td._myToDo;
                _Dprint($"{indent}{NamedPtr}      {enScr}");

                switch (enScr)
                {
                    default: break;
                    case APP.eToDo.none:
                        break;

                    case APP.eToDo.eButton_Left:
                        {
                            // Left opens the entry on top of the picker's arrowControlStack. The
                            // case breaks instead of returning, so the method still returns false.
                            MyFilePicker myFP = APP.getFilePicker(indent);
                            DoAssert(myFP != null, "must have picker here");
                            TMA_Cloud.MyFileInfo fi = myFP.arrowControlStack.Peek();
                            if (fi != null)
                            {
                                myFP.OpenFile_sync(indent, fi);
                            }
                        }
                        break;


                    case APP.eToDo.eButton_Right:
                        // Right does nothing on a row that is an open directory and acts as a
                        // double-click on any other selected row. It returns true even with no
                        // selection.
                        if (_myFsList.List_SelectedRow >= 0)
                        {
                            if (_myFsList.SelectedListRowStk != null
                            && _myFsList.SelectedListRowStk.isOpenDir)
                            {
                                return true;
                            }
                            else
                                ListDoubleClick(_myFsList);
                        }
                        return true;


                    case APP.eToDo.eButton_Up:
                    case APP.eToDo.eButton_Down:
                    case APP.eToDo.eButton_PgUp:
                    case APP.eToDo.eButton_PgDn:
                        doListNavigation(indent, theType, _myFsList, enScr);
                        return true;


                    case APP.eToDo.eButton_Ctrl_M:
                        // Ctrl+M opens the hamburger menu with the Editor form as its context.
                        MyForms.doHamburgerButton(indent, eForms.eForm_Editor);
                        return true;


                    case APP.eToDo.eButton_Enter:
                        {
                            // Enter goes first to whichever Form_Enter mode is pending: rename,
                            // new directory, new file or verify. Only after those does it open the
                            // marked files, when APP.isValid accepts the list with 1, or act on
                            // the selected row.
                            MyLinkedList<MyFileInfo> list = _myFilePicker?.getMarked_fileInfo(indent);
                            if (Form_Enter.whichEnterForm == enterForm.eRename)
                            {
                                BT_Clk__renameBut(indent);
                            }
                            else if (Form_Enter.whichEnterForm == enterForm.eDirName)
                            {
                                BT_Clk__newDirBut(indent);
                            }
                            else if (Form_Enter.whichEnterForm == enterForm.eFileName)
                            {
                                BT_Clk__newFileBut(indent);
                            }
                            else if (Form_Enter.whichEnterForm == enterForm.eVerify)
                            {
                                MyForms.Form_Enter.BT_Clk__verifyBut(indent);
                            }
                            else if (APP.isValid(list, 1))
                            {
                                // The wait message is shown before the open is queued, because the
                                // open runs later through eFS_OpenFile.
                                _this_.TurnMsg_On(indent, "Please wait", "Opening files", false);
                                APP.addMyToDo(indent, APP.eToDo.eFS_OpenFile);
                            }
                            else if (_myFsList.List_SelectedRow >= 0)
                                ListDoubleClick(_myFsList);
                        }
                        return true;

                    case APP.eToDo.eButton_Ctrl_C:
                        BT_Clk__fsCopyBut(indent);
                        return true;


                    case APP.eToDo.eButton_Ctrl_V:
                        BT_Clk__fsPasteBut(indent);
                        return true;

                    case APP.eToDo.eButton_Ctrl_N:
                        BT_Clk__fsNewFileBut(indent);
                        return true;


                    case APP.eToDo.eButton_BackSpace:
                    // Backspace and Delete both go to the same delete action.
                    case APP.eToDo.eButton_Delete:
                        BT_Clk__fsDeleteBut(indent);
                        return true;


                    // Escape is consumed without any action, so it goes no further.
                    case APP.eToDo.eButton_Escape:
                        return true;

                }
                return false;
            }
            //------------------------------------------------------------------------
            public override void doReopenStuff(string indent, bool alternate)
            {
                doConnected(indent, xCloud.isConnected_User(null));

                // The location text is only logged. On Windows it has a double space, because both
                // parts supply one. On iOS it runs straight into the device name, and the user's
                // folder is appended except on Android without isCrm.
                string str = $"Files are in ";
                float size = 1;
                if (APP.isWin || APP.isMAC)
                {
                    str += $" ..\\Documents";
                }
                else if (APP.isDrd)
                {
                    str += $" ..\\Downloads";
                }
                else if (APP.isIOS)
                {
                    if (APP.isPhone)
                    {
                        str += $"On My IPhone";
                    }
                    else
                    {
                        str += $"On My IPad";
                    }
                }
                if (APP.isValid(str))
                {
                    if (!APP.isDrd || APP.isCrm)
                        str = $"{str}\\CalriZa\\{MyCntx.Current_Login.UserName}";
                }
                _Dprint($"{indent} str: {str}");


                // Every reopen clears the directory stack and reloads the root listing.
                MyFilePicker.DirStackList.Clear("");
                MyFilePicker.getMyPicker()?.LoadPickerList_Root(indent);

                // The on-screen keyboard is turned on only when there is no hardware keyboard;
                // otherwise it is switched off.
                if (!APP.hasKeyboard) MyKeyboard.KeyboardOn(indent);
                else APP.Keyboard_Off(indent);

                turnOff_PickerButtons(indent);
                _myHeaderPnl.refreshMe_BM(indent);
                refreshMe(indent);



                // On the first reopen while not working offline, row 0 is selected and an Enter is
                // issued. doOnce is cleared before that, so this runs once.
                if (doOnce && !Form_Signin.workingOffline)
                {
                    doOnce = false;
                    setSelectedRow(indent, 0);
                    MyKey.MyEnter(null);
                }
            }
            //------------------------------------------------------------------------
            public static void BT_Clk__pickerDoneBut(string indent)
            {
                // The default label shares the eNewDir branch, so any state other than eNewFile
                // creates a directory.
                switch (doing)
                {
                default:
                case eDoing.eNewDir:
                    Form_Enter.Do__newDirBut(indent);
                    break;
                case eDoing.eNewFile:
                    Form_Enter.Do__newFileBut_save(indent);
                    break;

                }

                // After either action the selection is cleared, the picker buttons come back and
                // the mode returns to eFileOpen.
                _myFsList?.clearSelection(indent);
                _this_.turnOn_PickerButtons(indent);
                setDoing(indent, eDoing.eFileOpen);
            }
            public static void BT_Clk__cancelBut(string indent)
            {
                // Cancel resets the same state as Done without acting, then queues a reopen of the
                // picker form.
                _myFsList?.clearSelection(indent);
                _this_.turnOn_PickerButtons(indent);
                setDoing(indent, eDoing.eFileOpen);
                APP.addMyToDo(indent, APP.eToDo.eOpenForm, eForms.eForm_Picker);
            }
            //------------------------------------------------------------------------
            public static MyArrayList<int> getSelectedRows(string indent)
            {
                // The result is null when there is no list or the multi-row selection is empty;
                // callers must handle null.
                MyArrayList<int> selectedRowList = null;
                if (_myFsList != null && _myFsList.multiRowSelect.Count > 0)
                {
                    _Dprint($"{indent} myFsList.multiRowSelect  {_myFsList.multiRowSelect.Count}");

                    selectedRowList = new MyArrayList<int>();
                    MyRowStk[] rowStks = _myFsList.multiRowSelect.ToArray();
                    foreach (MyRowStk myRS in rowStks)
                    {
                    }
                }
                return selectedRowList;
            }
            //------------------------------------------------------------------------
            public static void setSelectionRows(string indent, MyArrayList<int> list)
            {
                // With both the list and the argument non-null, the current multi-row selection is
                // cleared; a null argument leaves it as it is.
                if (_myFsList != null && list != null)
                {
                    _myFsList.multiRowSelect.ClearList();
                }
            }
            //------------------------------------------------------------------------
            public static int getNumberPageDiags(string indent)
            {
                // Every child of UserSpace_VS is counted, not only page diagrams.
                return APP.UserSpace_VS.ChildListToArray().Length;
            }
            public static MyPageDiag getTopmostPageDiag(string indent)
            {
                MyPageDiag myPage = null;
                bool backwards = true;
                if (APP.UserSpace_VS == null)
                    return myPage;
                // Children are walked from last to first, so the result is the last MyPageDiag in
                // child order. For children [page A, other B, page C] it returns C, and null when
                // there are none.
                MyForEach<MyBase> myFE = new MyForEach<MyBase>(APP.UserSpace_VS.ChildListToArray(), backwards);
                for (; myFE.inRange; myFE.prev())
                {
                    MyBase mB = myFE.current;
                    if (mB is MyPageDiag)
                    {
                        myPage = (MyPageDiag)mB;
                        break;
                    }
                }
                return myPage;
            }
            //------------------------------------------------------------------------
            public static void SaveToThisFileAsync(string indent, MyBase pageDiag)
            {
                // Nothing is saved unless the argument is a MyPageDiag with file info.
                if (pageDiag == null || !(pageDiag is MyPageDiag) || pageDiag.fileInfo == null)
                {
                    _Dprint($"{indent}no page or MyFileInfo, nothing to save too");
                    return;
                }
                // A read-only file or the phone read-only mode stops the save before any XML is
                // produced.
                if (pageDiag.fileInfo.isReadOnly("") || APP.isPhone_ReadOnly)
                {
                    _Dprint($"{indent}no save on read-only file");
                    return;
                }
                MyPageDiag myPageDiag = pageDiag as MyPageDiag;
                MyFileInfo fi = myPageDiag.myFileInfo;
                if (myPageDiag == null)
                {
                    _Dprint($"{indent}Eqe: nothing to save  {fi.FileName}");
                    _this_.TurnMsg_On(indent, "No page selected, nothing to save");
                    return;
                }

                myPageDiag.ForceClrIsSelected_recur(indent);            // Need to do this or any Control's with TB's will be left in edit mode
                // The XML is produced only after selection is cleared and is tagged with the
                // target file name.
                string xml = myPageDiag.getPageDiagXml(indent, fi.FileName);

                // Unless Debug_SkipVerify is set, the XML is built into a project, with doBuild
                // true, before the write.
                if (!APP.Debug_SkipVerify)
                {
                    bool doBuild = true;
                    int errCnt;
                    MyProject project;
                    project = APP.BuildProjectFromXml(indent, xml, fi, out errCnt, doBuild, true, false, false);
                }
                // The title is reset to page 1 of the page count before writing.
                myPageDiag.setCurrentPageTitle(indent, 1, myPageDiag._myPageList.Count);
                doTheSave(indent, fi, xml);
                return;
            }
            //------------------------------------------------------------------------
            public static void doTheSave(string indent, MyFileInfo fi, string xml)
            {
                _Dprint($"{indent}{fi.FileName}");
                _Dprint($"{indent}{xml}");
                string fileName = fi.FileName;
                eFileLoc loc = fi.FileLoc;

                // The first test is covered by the second, so every location except
                // cloud_only takes this branch and is written locally first.
                if (loc == eFileLoc.local
                 || loc != eFileLoc.cloud_only)
                {
                    // The local copy is written first, and the cloud copy follows unless the file
                    // is a MyDocs file.
                    MyFileSystem.PutLocalFile(indent, fi, xml);

                    if (!fi.isMyDocsFile)
                    {
                        bool get_ok;
                        string msg;
                        get_ok = xCloud.PutCloudFile(indent, fi, xml, out msg);
                        if (!get_ok)
                        {
                            _Dprint($"{indent} Unable to Send {fi.FileName}  ");
                            // A failed cloud write shows the file name and the message returned by
                            // PutCloudFile.
                            _this_.TurnMsg_On(indent, "Unable to Send", fi.FileName, msg);
                        }
                    }
                }
                else // only place saveToCloud could be cloud_only
                {
                    bool get_ok;
                    string msg;
                    get_ok = xCloud.PutCloudFile(indent, fi, xml, out msg);
                    if (!get_ok)
                    {
                        // For cloud_only files there is no local copy, so a failure asks the user
                        // to check the internet connection.
                        _this_.TurnMsg_On(indent, "Unable to Send file", "Please check internet.", msg);
                    }
                }
            }
            //------------------------------------------------------------------------



        }//End-Class __MyForm_Picker__
        //------------------------------------------------------------------------




    }//End_Class MyForms
}//End-Namespace FENVATRA
