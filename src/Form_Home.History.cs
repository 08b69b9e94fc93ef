/*
 * Runs the home form's list of recently opened files and the keys, clicks and layout that act on
 * it. The history is kept as path strings in the context store (MyCntx) and is read again before
 * each change. Each add or remove goes through MyCntx and then calls reLoadHistoryList. That call
 * rebuilds every list row and passes the first six paths to APP.loadRecentFiles. OpenFile opens a
 * file from a row. When the open succeeds and refresh is not skipped, it also records the file in
 * the history.
 */
using System;
using System.Diagnostics;

using Button = System.Windows.Forms.Button;
using Label = System.Windows.Forms.Label;
using DebugStuff;
using TMA_Cloud;
using System.Linq;

namespace FenvaTra
{
    public partial  class MyForms {
        public partial class Form_Home : MyFormType{

        #region Form functions
            /// <summary>
            /// Lays out the header message, a centred list panel and a hidden keyboard panel. The
            /// list height that is finally used is copied from the sign-in form's bordered panel on
            /// anything but a phone, so that form's instance must exist before this runs.
            /// </summary>
            public override void CalcFormSizes(string indent, int y_offset = 0) {
                MyDebug.DPrint(Global.sprintf("{0}here", indent));
                SetupMsgAndHdrPnls(indent);
                // On Mac and Windows the touch message ends at the tips button, otherwise at the
                // connected button. The message then fills the gap from the right edge of the
                // contacts button.
                int right_padding = connectedBut().myX;
                if ( APP.isMAC || APP.isWin ) {
                    right_padding = tipsBut().myX;
                }
                setTouchBehaviorMsg(indent, _myTouchBehaviorMsg, "User's History", right_padding - contactsBut().myRight);
                int contentW = _myMainPnl.myW;
                int nkpW  = _myContentPnl.myW;
                int nkpH  = _myContentPnl.myH / 2;
                if ( ! APP.isSmallDevice() ) {
                    nkpW = (int)SysConst.kSigninPnl_W;
                }
                // The panel takes two thirds of the main width, for example 900 gives 600. Small
                // devices instead use the full width minus one margin on each side. Either value
                // is then capped at kForms_List_W.
                int nkpCmptrW  = contentW * 2 / 3;
                if ( APP.isSmallDevice() ) {
                    nkpCmptrW = _myMainPnl.myW - (int)SysConst.kMargin_Y * 2;
                }
                nkpCmptrW  = Math.Min(SysConst.kForms_List_W, nkpCmptrW);

                // This is the space below the header. Non-phones take 75% of it, so 800 becomes
                // 600. Lines further down overwrite this height again.
                nkpH       = _myMainPnl.myH - _myHeaderPnl.myBot;
                nkpH = (APP.isPhone)? nkpH :(int)(nkpH * 0.75f);
                // The list width is the capped value computed above, so the content-panel and
                // sign-in widths assigned earlier are replaced here.
                nkpW = nkpCmptrW;
                setup_BorderedPnl_In_Panel (indent, nkpW, nkpH, _myNonKeyboardPnlBrdr, _myNonKeyboardPnl, _myContentPnl.mySize);
                MyRectangle myRect = new MyRectangle(_myNonKeyboardPnl.mySize);
                // The history panel is given a rectangle the size of the bordered inner panel. The
                // label and list placement below is computed inside that rectangle.
                _myHistoryPanel.myRect = myRect;

                _myContentPnlBrdr.myBackColor = MyColors.Black;
                _myContentPnl    .myBackColor = MyColors.Black;

                _myHistoryPanel.calcLabelAndKeypad(indent, SysConst.kFormLabel_H, _myListLabelPnl, _myHistoryLabel);
                _myHistoryLabel.myText = "Your Recent files ";
               

                _myHistoryLabel.myBackColor = SysConst.kContentPnl_BackColor - SysConst.kMac_Adjust_BackColor;

                if ( APP.isPhone ) {
                    _myNonKeyboardPnlBrdr.set_H(_myContentPnl.myH, false);
                    // The inner panel is shorter than its border panel by one border width at the
                    // top and one at the bottom.
                    _myNonKeyboardPnl    .set_H(_myContentPnl.myH - SysConst.kForms_Border_W * 2,false);
                }
                else {
                    nkpH = (int)Form_Signin._this_._myNonKeyboardPnlBrdr.myH;
                    _myNonKeyboardPnlBrdr.set_H(nkpH, false);
                    _myNonKeyboardPnl    .set_H(nkpH - SysConst.kForms_Border_W * 2, false);
                }
                // The content panel is recalculated only after both heights are final, so it uses
                // the heights chosen above.
                reCalc_ContentPnl(indent, _myContentPnlBrdr.myW, _myContentPnlBrdr.myH);

                // The keyboard panel is placed at the origin, spans the full content width and
                // keeps its own height. It stays hidden on this form.
                _myKeyboardPnl.myRect = new MyRectangle(0, 0, _myContentPnlBrdr.myW, _myKeyboardPnl.myH);
                _myKeyboardPnl.setVisible(indent, false);
            }

            public override void doScrollWheel(string indent, int delta) {
                MyDebug.DPrint(Global.sprintf("{0}{1}     delta {2}", indent, NamedPtr, delta));

                // Mouse-wheel movement pans the history list by delta. Nothing happens if the list
                // control has not been created yet.
                _myHistoryList?.LV_doMousePanning(indent, null, delta);
            }

            /// <summary>
            /// Returns true when the key was handled here and false when it was not. Each handled
            /// key also refreshes the list rows and the list's bitmap so the new selection or
            /// contents show at once.
            /// </summary>
            public override bool ProcessKey(string indent, APP.MyToDo td) {
                APP.eToDo et = td._myToDo;
                MyDebug.DPrint(Global.sprintf("{0}{1}      {2}", indent, NamedPtr, et));
                switch ( et ) {
                    case APP.eToDo.none:                return false;
                    case APP.eToDo.eButton_Up:
                    case APP.eToDo.eButton_Down: {
                        MyControl_ListView lv = theLastListViewTouched;
                        // Row movement uses the navigation shared by all forms, keyed by this
                        // form's type. The lv local is not used.
                        MyFormType.doListNavigation(indent, _this_.theType, _myHistoryList, et);
                        _myHistoryList?.refresh_list(indent);
                        _myHistoryList?.myBM?.refreshMe_BM(indent);
                        return true;
                    }
                    case APP.eToDo.eButton_Left:           return false;
                    case APP.eToDo.eButton_Right:          return false;
                    case APP.eToDo.eButton_Enter: {
                        // Enter opens the selected row the same way a double-click does. A
                        // negative selected row means nothing is selected, and then the key only
                        // refreshes the list.
                        if ( _myHistoryList.List_SelectedRow >= 0 ) {
                            ListDoubleClick(_myHistoryList);                       
                        }
                        _myHistoryList?.refresh_list(indent);
                        _myHistoryList?.myBM?.refreshMe_BM(indent);
                        return true;
                    }
                    case APP.eToDo.eButton_Escape: {
                        _myHistoryList?.clearSelection(indent);
                        _myHistoryList?.refresh_list(indent);
                        _myHistoryList?.myBM?.refreshMe_BM(indent);
                        return true;
                    }
                    case APP.eToDo.eButton_BackSpace: {
                        int   file_num;
                        // BackSpace removes the selected row from the history by its index. The
                        // case returns false even when an entry was removed.
                        MyFileInfo fi = getFileAtSelected(indent, _myHistoryList, out file_num);                     
                        if ( fi != null) {
                            removeEntryFromHistoryList(indent, file_num);
                            _myHistoryList?.refresh_list(indent);
                            _myHistoryList?.myBM?.refreshMe_BM(indent);
                        }
                        return false;
                    }
                    case APP.eToDo.eButton_PgUp:           
                    case APP.eToDo.eButton_PgDn:
                    {
                        MyControl_ListView lv = theLastListViewTouched;
                        MyFormType.doListNavigation(indent, _this_.theType, _myHistoryList, et);
                        _myHistoryList?.refresh_list(indent);
                        _myHistoryList?.myBM?.refreshMe_BM(indent);
                        return true;
                    }
                    case APP.eToDo.eButton_ParAdd:         return false;
                    case APP.eToDo.eButton_ParDelete:      return false;
                    case APP.eToDo.eButton_Tab:            return false;
                    case APP.eToDo.eButton_End:            return false;
                    case APP.eToDo.eButton_Home:           return false;
                    case APP.eToDo.eButton_Enter_Shifted:  return false;

                    // Ctrl+M opens the hamburger menu for the editor form, not for this form.
                    case APP.eToDo.eButton_Ctrl_M:      { 
                        doHamburgerButton(indent, MyForms.eForms.eForm_Editor);
                        return true;
                    }

                }
                return false;
            }

            /// <summary>
            /// Runs when the form is shown again. It updates the connection indicator and rereads
            /// the history. The on-screen keyboard is turned on only when the device has no
            /// hardware keyboard, and turned off otherwise.
            /// </summary>
            public override void doReopenStuff(string indent, bool alternate) {
                doConnected(indent, xCloud.isConnected_User());
                UpdateHistoryList(indent);
                if ( !APP.hasKeyboard ) {
                    MyKeyboard.KeyboardOn(indent);
                }
                else {
                    APP.Keyboard_Off(indent);
                }
            }

            /// <summary>
            /// Shows three text lines in a message box whose OK button runs defaultOnOK.
            /// </summary>
            public void addMessage(string indent, string msg1, string msg2, string msg3) {
                string[] myMsgsText = 
                    new string [] { "", "", "" };
                myMsgsText[0] = msg1;
                myMsgsText[1] = msg2;
                myMsgsText[2] = msg3;

                TurnMsg_On(indent, new MyErrorMsgs(myMsgsText[0], myMsgsText[1], myMsgsText[2]),
  defaultOnOK, null);
            }

            /// <summary>
            /// Hides the message box on the home form's single instance and returns true.
            /// </summary>
            public static bool homeOnCancel(string indent) {
                MyDebug.DPrint(Global.sprintf("{0} signinOnCancel", indent));
                _this_.TurnMsg_Off(indent);
                return true;
            }


            /// <summary>
            /// A single click on a row opens that row only when APP.doDoubleClickOnSingle is set.
            /// Otherwise a real double-click is needed.
            /// </summary>
            public static void LV_Clk__historyList(string indent) 
            {   
                MyDebug.DPrint(Global.sprintf("{0} Here", indent));
                if ( APP.doDoubleClickOnSingle ) {
                    _this_.ListDoubleClick(historyList());
                }
            }

            public static void Button_Swipe____historyBut(int row) { }

            public static MyFileInfo getFileFromHistoryList(string indent, int row) 
            {
                return getHistoryForRow(indent, row);                   
            }

            /// <summary>
            /// Rereads the history on every call. It returns null when the list is empty or when
            /// row is negative or past the end. With 3 entries, row 2 gives the third path and row
            /// 3 gives null. Row numbers match the rowNum values given out in reLoadHistoryList.
            /// </summary>
            public static MyFileInfo getHistoryForRow(string indent, int row) {
                MyFileInfo rtn_fi   = null;
                MyLinkedList<string> list  = MyCntx.getHistoryList_fromXml(indent);
                if ( list.Count > 0 && row >= 0 && list.Count > row ) {
                    rtn_fi = MyFileInfo.make_myDocs_FileInfo(indent, null, list.AtIndex( row ));
                }
                return rtn_fi;
            }
            /// <summary>
            /// Sets MyDebug.doingFileSync while the history is reloaded. Any exception is dumped
            /// and not rethrown, and the flag is cleared on both paths.
            /// </summary>
            public void UpdateHistoryList(string indent)
            {
                MyDebug.doingFileSync = true;
                try{
                    MyDebug.DPrint_whereFrom(Global.sprintf("{0} call LoadHistoryList", indent));
                    MyLinkedList<string> list = getHistoryList(indent);
                    reLoadHistoryList(indent, list);
                }
                catch ( Exception ex ) {
                    Global.DumpException(ex);
                }
                MyDebug.doingFileSync = false;
            }

            public static void Label_Click___historyLabel() { }
            public static void Label_Click___connecteToUserLabel() { }
            public static void Label_Click___Label1() { }

            /// <summary>
            /// Compares each stored entry's FileID with fi.FileID. A match is removed through the
            /// index overload, which also reloads the list. listEntry counts positions in the list
            /// that was read when this method started.
            /// </summary>
            public static void removeEntryFromHistoryList(string indent, MyFileInfo fi) {
                MyDebug.DPrint_whereFrom(Global.sprintf("{0} here ", indent)); 
                MyLinkedList<string> list = getHistoryList(indent); 
                int listEntry  = 0;           
                foreach ( string str in list ) {
                    FS_Attribute  attr2 = new FS_Attribute(str);
                    MyFileInfo fmfi2 = MyFileInfo.createInfoForFile(attr2, null);
                    if ( fmfi2.FileID == fi.FileID ) {
                        removeEntryFromHistoryList(indent, listEntry);
                    }
                    ++listEntry;
                }
                reLoadHistoryList(indent, list);
            }

            /// <summary>
            /// Removes the entry at idx from the context store, then rereads the list and rebuilds
            /// the rows. This overload does not call SaveOrCreate_Context.
            /// </summary>
            public static void removeEntryFromHistoryList(string indent, int idx) {
                MyDebug.DPrint_whereFrom(Global.sprintf("{0} idx: {1} ", indent, idx));
                MyCntx.removeFromHistoryList(indent, idx);
                MyDebug.DPrint_whereFrom(Global.sprintf("{0} here ", indent));
                MyLinkedList<string> list = getHistoryList(indent);
                reLoadHistoryList(indent, list);
            }

            public static void addEntryToHistoryList(string indent, MyFileInfo entry) {
                // Versions, system files, deleted files, directories and files in the share
                // directory are never added to the history.
                if((entry.isVersion || entry.isSystem || entry.isDeleted || entry.isDirectory || entry.isInShareFileDir)){ return; }
                FS_Attribute fs_attr = new FS_Attribute(entry);
                // The history stores the path name. The context is saved afterwards so the new
                // entry is kept.
                MyCntx.addEntryToHistory(indent, entry.PathName);

                MyLinkedList<string> list = getHistoryList(indent);
                reLoadHistoryList(indent, list);
                MyCntx.SaveOrCreate_Context(indent);
            }

            /// <summary>
            /// Reads the history from the context's XML and logs how many entries it has.
            /// </summary>
            public static MyLinkedList<string> getHistoryList(string indent) {
                MyDebug.DPrint(Global.sprintf("{0} {1}    {2} -------------------------------------------------------------------------------------------", indent, _this_.Name, _myHistoryList.NamedPtr));
                MyLinkedList<string> rtn_Value =  MyCntx.getHistoryList_fromXml(indent);
                MyDebug.DPrint(Global.sprintf("{0}  list.Count {1}", indent, rtn_Value.Count));
                return rtn_Value;
            }

            /// <summary>
            /// Clears all existing rows and builds one row per path. It then loads the rows into
            /// the list control with this form as the handler owner.
            /// </summary>
            public static void reLoadHistoryList(string indent, MyLinkedList<string> list) {             
                MyDebug.DPrint(Global.sprintf("{0} {1}    {2} -------------------------------------------------------------------------------------------", indent, _this_.Name, _myHistoryList.NamedPtr));
                _myHistoryList.clrRowData(indent);
                MyLinkedList<MyRowStk> rows = new MyLinkedList<MyRowStk>("");

                var dir = MyFileSystem.GetLocalDirLists(indent, false);

                // One row per recent file, newest first, showing the end of its path; the row's
                // number is its place in the history list (getHistoryForRow).
                int rowNum = 0;
                foreach ( string path in list ) {
                    MyRowStk rowStk = makeStackForRow(indent, "history_", rowNum, _myHistoryList.myW, _myHistoryList);
                    MyStack nameStk = makeStackfromString(indent, MyFileSystem.getLast_3_PartsOfPath(path), eHorzAlign.Left);
                    nameStk.Set_fixed_MinSize(indent, new MySize(0, SysConst.kHistory_ListRow_H));
                    nameStk.SetChildren_FontSize(indent, SysConst.kDef_List_FontSize);
                    rowStk.myAddChild(indent, nameStk);
                    setupListRowStkData(indent, rowStk, rowNum);
                    // the row's own background (left Clear, the list's black shows through)
                    _myHistoryList.setRowData_logical(indent, rowStk, rowNum++, path);
                    rows.Add(rowStk);
                }
                _myHistoryList.LoadListData(indent, "historyList_", rows, _this_);

                // Fills exactly six recent-file slots. Missing entries get a single space, so with
                // 2 entries slots 2 to 5 get " ".
                APP.loadRecentFiles(indent, 
                   list.Count > 0?list.AtIndex(0):" ",
                   list.Count > 1?list.AtIndex(1):" ",
                   list.Count > 2?list.AtIndex(2):" ",
                   list.Count > 3?list.AtIndex(3):" ",
                   list.Count > 4?list.AtIndex(4):" ",
                   list.Count > 5?list.AtIndex(5):" "
                );
               

            }

            /// <summary>
            /// Returns true when the file was opened or brought to the front. It returns false for
            /// a null fi or a failed open. APP.lastOpenFile is set before the null check, so a null
            /// fi is stored there too.
            /// </summary>
            public static bool OpenFile(string indent, MyFileInfo fi, bool SkipRefresh = false, bool isCascaded = false) {
                MyOp.ClearSeq_List(indent);
                APP.lastOpenFile   = fi;
                string                  apology_1      = "";
                string                  apology_2      = "";
                string                  apology_3       = "";
                string                  apology_4       = "";
                if (fi != null) {
                    MyDebug.DPrint(Global.sprintf("{0}DoFileLoad {1}", indent, fi.namedPtr));
                    fi.EditedBy = MyCntx.Current_Login.UserName;
                    // A read-only permission is only logged here and does not stop the open.
                    if ( fi.Permission == eFSPermission.read_only )
                    {
                        MyDebug.DPrint(Global.sprintf("{0} file: {1}   read_only", indent, fi.FileName));
                    }
                    MyForms.setOrientation_editor(indent);

                    // On anything but Android, the home and picker forms are closed before the
                    // editor is shown.
                    if ( !APP.isDrd ) {
                        MyForms.CloseForm(indent, MyForms.eForms.eForm_Home,   true);
                        MyForms.CloseForm(indent, MyForms.eForms.eForm_Picker, true);
                    }
                    bool  fileOpened = true;


                    // A file that is already open is not loaded again. Its window comes to the
                    // front and the editor form opens.
                    if ( APP.isFileOpen(indent, fi) ) {
                        MyDebug.DPrint(Global.sprintf("{0}File is already open: {1}  ", indent, fi.namedPtr));
                        APP.bringFileToFront(indent, fi);
                        MyForms.OpenForm(indent, getForm(MyForms.eForms.eForm_Editor));
                    }
                    else {
                        string        errMsg;
                        MyPageDiag currDiag;

                        if ( !MyFilePicker.Do_FileOpen(indent, fi, out errMsg, SkipRefresh, isCascaded, out currDiag) ) {
                            MyDebug.DPrint(Global.sprintf("{0}open failed. eErr: '{1}'   likely doesn't exist locally ", indent, errMsg));
                            // The failure message lists the file name without the MyDocs base,
                            // then the error text. On iOS it adds two lines about app permission
                            // and where to copy the file.
                            apology_1 = MyFileSystem.kTMA_MyDocs_remove_Base(fi.FileName);
                            apology_2 = errMsg;
                            if ( APP.isIOS ) {
                                apology_3 = "This App may not have permission";
                                apology_4 = "Please copy the file to App's directory " + MyFileSystem.kTMA_OnMy_Device;
                            }
                            fileOpened = false;
                        }
                    }
                    if ( fileOpened == true ) {
                        // When SkipRefresh is set, the user-space refresh is skipped and the file
                        // is also not added to the history.
                        if ( !SkipRefresh ) {
                            APP.RefreshMe(indent, APP.UserSpace_VS);
                            addEntryToHistoryList(indent, fi);
                        }
                    }
                    else {
                        // On failure the picker opens and a message box shows the lines built
                        // above. Lines left empty are passed as "".
                        MyForms.OpenForm(indent, getForm(MyForms.eForms.eForm_Picker)); 
                        string[] errMsgs = new string [] { apology_1, apology_2, apology_3, apology_4 } ;
                        MyForms.OpenMsgBox_OKBut(indent, errMsgs);
                        return false;
                    }
                    return true;
                }
                MyDebug.DPrint(Global.sprintf("{0}file info is null?????? ", indent));
                _this_.CloseMsgBox(indent);
                return false;
            }

            /// <summary>
            /// Only logs the call. It always returns false.
            /// </summary>
            public static bool SwipeFile(string indent, MyFileInfo fi) {
                MyDebug.DPrint(Global.sprintf("{0}SwipeFile ", indent));
                return false;
            }

            public static void BT_Clk__contactsBut(string indent) { doContactsButton(MyDebug.GetIndent("BT_Clk__contactsBut"), _this_); }

            /// <summary>
            /// Asks for confirmation first. OK runs clearHist_OK and Cancel does nothing.
            /// </summary>
            public static void BT_Clk__clearHistBut(string indent) {
                APP.SendMsgBox_OK_Cancel(indent, "Clear this list",
                    "and open File Manager", clearHist_OK, myDoNothing_OK);
            }

            /// <summary>
            /// Turns off the messages on every form and on the top form. It then clears the
            /// history, opens the file picker and saves the context so the empty history is kept.
            /// </summary>
            public static bool clearHist_OK(string indent) {
                bool animateTheMsgOff = true;
                TurnMsgs_Off_allForms(indent, animateTheMsgOff);      
                getTopInstance(indent)?.TurnMsg_Off(indent);
                MyCntx.clearHistory(indent);
                BT_Clk__openPickerBut(indent);
                MyCntx.SaveOrCreate_Context(indent);

                return true;
            }

            /// <summary>
            /// Each click adds as many generated entries as there have been clicks so far, so the
            /// third click adds 3. They go into the list that was just read and are shown through
            /// reLoadHistoryList. MyCntx is not asked to add or save them.
            /// </summary>
            public static void BT_Clk__testBut(string indent) { 
                testButClicks++;
                MyDebug.DPrint(Global.sprintf("{0}BT_Clk__testBut", indent));
                MyLinkedList<string> list = getHistoryList(indent);
                for ( int i = 0; i < testButClicks; ++i ) {
                    list.Add(Global.sprintf("<file my_file_name=\"NewFile-{0}.mivatix\" my_modified=\"637060790039877260\" my_owner=\"sample_user\" my_file_id=\"1ba58291-74fa-4645-8765-f596c148b4b0\" my_dir_id=\"db9f1ba2-84cf-421d-8af0-6be3f958aef5\">Added-File-{0}.mivatix</file>", i));
                }
                reLoadHistoryList(indent, list);
                _this_.CloseMsgBox(indent);
            }

            public static void BT_Clk__searchBut(string indent) {  }

            public static void BT_Clk__licenseBut(string indent) {
                // Starts a fixed web address through Process.Start, which hands it to the system's
                // default handler.
                System.Diagnostics.Process.Start("https://www.product-site.example/");
            }

            public static void BT_Clk__connectedBut(string indent) {
                doConnectedButton(MyDebug.GetIndent("BT_Clk__connectedBut"), _this_.theType);
            }

            /// <summary>
            /// Clicks on the header, history panel, main panel and wait icon clear the list
            /// selection.
            /// </summary>
            public static void PN_Clk__headerPnl(string indent) {
                _myHistoryList?.clearSelection(indent);
            }
            public static void PN_Clk__contentPnl(string indent) { }
            public static void PN_Clk__iconPanel(string indent) {
                doIconButton();
            }

            public static void PN_Clk__historyPanel(string indent)        { 
                _myHistoryList?.clearSelection(indent);
            }
            public static void BT_Clk__openPickerBut(string indent) {
                MyForms.doOpenFilePicker( _this_.theType);
            }
            public static void BT_Clk__helpBut(string indent) {
                MyForms.doHelpButton(indent, _this_.theType);
            }

            public static void PN_Clk__mainPnl(string indent) {
                _myHistoryList?.clearSelection(indent);
            }

            public static void PN_Clk__iconWait(string indent) 
            {
                _myHistoryList?.clearSelection(indent);  
            }
            public static void BT_Clk__backBut(string indent) {
                MyForms.doBackButton(indent, _this_.theType);
            }
            public static void BT_Clk__hamburgerBut(string indent) {
                MyForms.doHamburgerButton(indent, _this_.theType);
            }

            public static void PN_Clk__waitPnl(string indent) { }

            public static void PN_Clk__msgIcon(string indent) { }
            public static void PN_Clk__msgPnl(string indent) { }

            public static void PN_Clk__historyList___listPanel(string indent) {
                MyDebug.DPrint($"PN_Clk__historyList___listPanel   ");
            }
            /// <summary>
            /// Maps a "Form_Home_" prefixed handler name to its method. It returns false only for
            /// names that are not listed. The diagPnl and historyLabel names are accepted but do
            /// nothing, and still return true.
            /// </summary>
            public override bool Click_Handler(string indent, string method_str) {
                bool rtn_value = true;
                MyDebug.DPrint($"{indent} method_str:  {method_str}  ");
                switch ( method_str ) {
                    case ("Form_Home_BT_Clk__backBut"):
                        BT_Clk__backBut(indent);
                        break;
                    case("Form_Home_BT_Clk__forwardBut"):
                        MyForms.doForwardButton(indent);
                        break;
                    case ("Form_Home_BT_Clk__contactsBut"):
                        BT_Clk__contactsBut(indent);
                        break;
                        case ("Form_Home_BT_Clk__clearHistBut"):
                        BT_Clk__clearHistBut(indent);
                        break;
                        case ("Form_Home_BT_Clk__connectedBut"):
                        BT_Clk__connectedBut(indent);
                        break;
                    case ("Form_Home_BT_Clk__hamburgerBut"):
                        BT_Clk__hamburgerBut(indent);
                        break;
                    case ("Form_Home_BT_Clk__keyboardBut"):
                        BT_Clk__keyboardBut(indent);
                        break;
                    case ("Form_Home_BT_Clk__openPickerBut"):
                        BT_Clk__openPickerBut(indent);
                        break;
                    case ("Form_Home_BT_Clk__searchBut"):
                        BT_Clk__searchBut(indent);
                        break;
                    case ("Form_Home_BT_Clk__licenseBut"):
                        BT_Clk__licenseBut(indent);
                        break;
                    case ("Form_Home_BT_Clk__helpBut"):
                        BT_Clk__helpBut(indent);
                        break;
                    case ("Form_Home_LV_Clk__historyList"):
                        LV_Clk__historyList(indent);
                        break;
                    case ("Form_Home_PN_Clk__contentPnl"):
                        PN_Clk__contentPnl(indent);
                        break;
                    case ("Form_Home_PN_Clk__headerPnl"):
                        PN_Clk__headerPnl(indent);
                        break;
                    case ("Form_Home_PN_Clk__historyPanel"):
                        PN_Clk__historyPanel(indent);
                        break;
                    case ("Form_Home_PN_Clk__iconPanel"):
                        PN_Clk__iconPanel(indent);
                        break;

                    case ("Form_Home_PN_Clk__mainPnl"):
                        PN_Clk__mainPnl(indent);
                        break;
                    // The on-screen up, down, backspace and enter buttons are sent through MyKey
                    // as key events with a null argument, not handled directly.
                    case ("Form_Home_BT_Clk__upBut"):
                        MyKey.My_KeyUp(null);
                        break;
                    case ("Form_Home_BT_Clk__downBut"):
                        MyKey.My_KeyDown(null);
                        break;
                    case ("Form_Home_BT_Clk__backspaceBut"):
                        MyKey.MyBackspace(null);
                        break;
                    case ("Form_Home_BT_Clk__enterBut"):
                        MyKey.MyEnter(null);
                        break;
                    case ("Form_Home_PN_Clk__diagPnl"):
                        break;
                    case ("Form_Home_LB_Clk__historyLabel"):
                        break;
                    default:
                        rtn_value = false;
                        break;

                }
                return rtn_value;
            }
        #endregion 
    }
   }
}
