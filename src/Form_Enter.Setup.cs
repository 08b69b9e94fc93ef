
/*
 * Turns one entry form into several small dialogs: matrix rows/cols, new folder, rename, new file,
 * save-as, delete-account password and verification code. Each setupXxx call records its mode in
 * whichEnterForm. It shows only that mode's border panel and hides the others, fills that mode's
 * labels and text box, and centers the shared Cancel button below a panel. FixLayoutOrder must run
 * before any setup call, because it binds the _myXxx fields those calls use and then applies
 * colors, alignment and fixed texts. InitDiag recalculates sizes and then applies the current
 * cloud connection state.
 */
using System;
using static FenvaTra.MyForms;
using static FenvaTra.MyForms.MyFormType;
using static DebugStuff.Global;
using static DebugStuff.MyDebug;


namespace FenvaTra {
    public partial class MyForms {
        public partial class Form_Enter : MyFormType {
            /// <summary>
            /// Static and evaluated on every read, so each access calls touchBehaviorBut() again
            /// rather than returning a stored control; FixLayoutOrder uses it to hide that control.
            /// </summary>
            static public MyControl_Button _myTouchBehaviorMsg => touchBehaviorBut();
            /// <summary>
            /// Supplies the header's hamburger button to the base form by calling hamburgerBut() on
            /// each request.
            /// </summary>
            public override MyControl_Button get_myHamburgerBut() => hamburgerBut();

            /// <summary>
            /// Rows/cols mode. Clearing PageToClose stops a page stored by an earlier
            /// setupSaveAsFileName from carrying over into this mode.
            /// </summary>
            public void setupRowCol(string indent) {
                PageToClose = null;
                whichEnterForm = enterForm.eRowCol;
                _myDelAcctBorderPnl.setVisible(indent, false);
                _myVerifyBorderPnl.setVisible(indent, false);
                _myNewDirBorderPnl.setVisible(indent, false);
                _myNewFileBorderPnl.setVisible(indent, false);
                _myRenameBorderPnl.setVisible(indent, false);
                _myRowsColsBorderPnl.setVisible(indent, true);

                // Zero counts as "not set yet" and leaves the box empty. For example, Rows 0 shows
                // "" and Rows 4 shows "4"; the same rule applies to Cols below.
                _myRows_TB.myText = MyOp.Matrix_R_C__Rows == 0 ? "" : MyOp.Matrix_R_C__Rows.ToString();
                _myCols_TB.myText = MyOp.Matrix_R_C__Cols == 0 ? "" : MyOp.Matrix_R_C__Cols.ToString();
                _myRowsCol_Lbl.myText = "Rows/Cols:";

                _myCreateMatrix_But.setActive();
                // Cancel is centered across the width of _myNonKeyboardPnl and placed 10 units
                // below the bottom of _myVerifyBorderPnl, which is hidden in this mode.
                _myCancelBut.myRect = centerControl_W(indent, SysConst.kFormButton_Size, _myNonKeyboardPnl.mySize, _myVerifyBorderPnl.myBot + 10);
            }
            /// <summary>
            /// New-folder mode. It prefills the name from InitialTxtValue_dir and resets the path
            /// label, so text from an earlier use of this form is not carried over.
            /// </summary>
            public void setupDirName(string indent) {
                PageToClose = null;
                whichEnterForm = enterForm.eDirName;
                _myNewFileBorderPnl.setVisible(indent, false);
                _myRenameBorderPnl.setVisible(indent, false);
                _myNewDirBorderPnl.setVisible(indent, true);
                _myDelAcctBorderPnl.setVisible(indent, false);
                _myVerifyBorderPnl.setVisible(indent, false);
                _myRowsColsBorderPnl.setVisible(indent, false);

                _myNewDir_TB.myText = InitialTxtValue_dir ;
                _myNewDirLbl.myText = "New folder to path:";
                _myNewDirBut.setActive();
                _myNewDirBut.myText = "Select Folder: ";
                // The path label is reset to a single space here, whereas the new-file path label
                // is reset to an empty string.
                _myDirPathLbl.myText = " ";
                _myCancelBut.myRect = centerControl_W(indent, SysConst.kFormButton_Size, _myNonKeyboardPnl.mySize, _myNewDirBorderPnl.myBot + 10);
            }
            /// <summary>
            /// Rename mode for a file or a folder. fi is dereferenced right away, so it must not be
            /// null, and it is kept in currentFI so the rename that follows knows which entry it
            /// acts on.
            /// </summary>
            public void setupRename(string indent, TMA_Cloud.MyFileInfo fi) {
                PageToClose = null;
                whichEnterForm = enterForm.eRename;
                _myNewFileBorderPnl.setVisible(indent, false);
                _myRenameBorderPnl.setVisible(indent, true);
                _myNewDirBorderPnl.setVisible(indent, false);
                _myDelAcctBorderPnl.setVisible(indent, false);
                _myVerifyBorderPnl.setVisible(indent, false);
                _myRowsColsBorderPnl.setVisible(indent, false);
                currentFI = fi;

                // The entry's kind picks both the heading and the starting text: folders start
                // from InitialTxtValue_dir and files from InitialTxtValue_file.
                if (fi.isDirectory) {
                    _myRenameLbl.myText = "Rename Folder";
                    _myRename_TB .myText = InitialTxtValue_dir;
                } else {
                    _myRenameLbl.myText = "Rename File ";
                    _myRename_TB.myText = InitialTxtValue_file;
                }
                
                _myNameToRenameLbl.setmyAlign(indent, eHorzAlign.Left );
                // Only the last two parts of the path are shown, which keeps a long path readable
                // in the left-aligned label set just above.
                _myNameToRenameLbl.myText = MyFileSystem.getLast_2_PartsOfPath(fi.PathName) ;
                _myRenameBut.setActive();
                _myRenameBut.myText = "Select Folder: ";
                // Cancel goes 10 units below the rename panel, so it sits under the visible panel
                // in this mode.
                _myCancelBut.myRect = centerControl_W(indent, SysConst.kFormButton_Size, _myNonKeyboardPnl.mySize, _myRenameBorderPnl.myBot + 10);
            }
            /// <summary>
            /// Shows the new file panel. The ".mivatix" postfix label sits next to the name box
            /// and shows the extension the file will get.
            /// </summary>
            public void setupFileName(string indent) {
                // Plain new-file mode shares enterForm.eFileName with save-as. A null PageToClose,
                // and the heading text, are what tell the two apart.
                PageToClose = null;
                whichEnterForm = enterForm.eFileName;
                _myNewFileBorderPnl.setVisible(indent, true);
                _myRenameBorderPnl.setVisible(indent, false);
                _myNewDirBorderPnl.setVisible(indent, false);
                _myDelAcctBorderPnl.setVisible(indent, false);
                _myVerifyBorderPnl.setVisible(indent, false);
                _myRowsColsBorderPnl.setVisible(indent, false);

                _myNewFile_TB.myText = InitialTxtValue_file ;
                _myNewFileLbl.myText = "Enter new File Name " ;
                _myPostfix_Lbl.myText = ".mivatix";
                _myNewFileBut.setActive();
                _myNewFileBut.myText = "Select Folder: ";
                _myNamePathLbl.myText = "" ;
                _myCancelBut.myRect = centerControl_W(indent, SysConst.kFormButton_Size, _myNonKeyboardPnl.mySize, _myNewFileBorderPnl.myBot + 10);
            }
            /// <summary>
            /// Save-as reuses the new-file panel and mode value. Storing currentPage in PageToClose
            /// is what makes it differ from setupFileName.
            /// </summary>
            public void setupSaveAsFileName(string indent, MyPageDiag currentPage) {
                PageToClose = currentPage;
                whichEnterForm = enterForm.eFileName;
                _myNewFileBorderPnl.setVisible(indent, true);
                _myRenameBorderPnl.setVisible(indent, false);
                _myNewDirBorderPnl.setVisible(indent, false);
                _myDelAcctBorderPnl.setVisible(indent, false);
                _myVerifyBorderPnl.setVisible(indent, false);
                _myRowsColsBorderPnl.setVisible(indent, false);

                _myNewFile_TB.myText = InitialTxtValue_file;
                _myNewFileLbl.myText = "Enter Save As Name ";
                // The same postfix text as in plain new-file mode, so both show the extension the
                // saved file gets.
                _myPostfix_Lbl.myText = ".mivatix";
                _myNewFileBut.setActive();
                _myNewFileBut.myText = "Select Folder: ";
                _myNamePathLbl.myText = "";
                _myCancelBut.myRect = centerControl_W(indent, SysConst.kFormButton_Size, _myNonKeyboardPnl.mySize, _myNewFileBorderPnl.myBot + 10);
            }
            /// <summary>
            /// Delete-account mode. Unlike the other setup methods, it leaves PageToClose as it was
            /// and stores only onGood, not onCancel.
            /// </summary>
            public void setupDelAcct(string indent, string user, Func<string, MyForms.MyFormType, bool> _onGood, MyForms.MyFormType _this_Form_) {
                whichEnterForm = enterForm.eDelAcct;
                // The callback and calling form are kept on the form, so they outlive this call
                // until a later setup call replaces them.
                onGood = _onGood;
                callingForm = _this_Form_;
                _myDelAcctBorderPnl.setVisible(indent, true);
                _myVerifyBorderPnl.setVisible(indent, false);
                _myNewFileBorderPnl.setVisible(indent, false);
                _myRenameBorderPnl.setVisible(indent, false);
                _myNewDirBorderPnl.setVisible(indent, false);
                _myRowsColsBorderPnl.setVisible(indent, false);

                // The password box is emptied on every call, so an earlier entry never stays in
                // it.
                _myDelAcct_TB.myText = "";
                _myDelAcctLbl.myText = "Enter Password for ";
                // The user name gets a label of its own, directly below the "Enter Password for "
                // prompt.
                _myDelAcctLbl1.myText = user;
                _myDelAcctLbl2.myText = "Delete Account will permanently ";
                _myDelAcctLbl3.myText = "remove the account and files from ";
                _myDelAcctLbl4.myText = "Contoso Labs, Inc. databases" ;
                // Cancel is positioned from the bottom of _myVerifyBorderPnl, which this method
                // hides, and not from the delete-account panel.
                _myCancelBut.myRect = centerControl_W(indent, SysConst.kFormButton_Size, _myNonKeyboardPnl.mySize, _myVerifyBorderPnl.myBot + 10);
            }
            /// <summary>
            /// Verification mode. The server code, both callbacks and the calling form are stored
            /// on the form, replacing any values kept by an earlier setupVerify or setupDelAcct
            /// call.
            /// </summary>
            public void setupVerify(string indent, string code, string email_or_txt, Func<string, MyForms.MyFormType, bool> _onGood, Func<string, MyForms.MyFormType, bool> _onCancel, MyForms.MyFormType _this_Form_) {
                PageToClose = null;
                whichEnterForm = enterForm.eVerify;
                theCodeFromServer = code;
                onGood = _onGood;
                onCancel = _onCancel;
                callingForm = _this_Form_;
                _myVerifyBorderPnl.setVisible(indent, true);
                _myDelAcctBorderPnl.setVisible(indent, false);
                _myNewFileBorderPnl.setVisible(indent, false);
                _myRenameBorderPnl.setVisible(indent, false);
                _myNewDirBorderPnl.setVisible(indent, false);
                _myRowsColsBorderPnl.setVisible(indent, false);

                // Clearing the box makes every verification start from an empty entry.
                _myVerify_TB.myText = "";
                _myVerifyLbl.myText = "Enter code sent to";
                _myVerifyLbl1.myText = email_or_txt;
                // The second label is blanked, so only the address and the two spam-folder hint
                // lines show text.
                _myVerifyLbl2.myText = "";
                _myVerifyLbl3.myText = "Check spam/junk folder";
                _myVerifyLbl4.myText = "if email is not in inbox" ;
                _myCancelBut.myRect = centerControl_W(indent, SysConst.kFormButton_Size, _myNonKeyboardPnl.mySize, _myVerifyBorderPnl.myBot + 10);
            }
            /// <summary>
            /// Debug dump handled by the shared DumpForm helper.
            /// </summary>
            public override void DumpMe(string indent) {
                DumpForm(indent, this);
            }

            /// <summary>
            /// Prints the form name, then refreshes through _this_. The null-conditional call skips
            /// the refresh when _this_ is null.
            /// </summary>
            public override void  refreshMe(string indent = "") {
                DPrint(sprintf("{0}{1} ", indent, Name));
                _this_?.baseMyRefresh(indent);
            }
            /// <summary>
            /// Empty on purpose in effect: this form adds no entries to the help list.
            /// </summary>
            public override void getExtraHelpStk(string indent, MyLinkedList<HelpInfo> help_list) {
            }
            /// <summary>
            /// Binds every _myXxx field to the control returned by its accessor, then styles them.
            /// The setup methods and loadCommonControlPtrs depend on these fields, so this must run
            /// first.
            /// </summary>
            public override void FixLayoutOrder(string indent) {
                // The touch-behavior message is hidden first, before the fields are bound.
                _myTouchBehaviorMsg.setVisible(indent, false);

                _myPostfix_Lbl      =  postfix_Lbl();
                _myNewFileLbl       =  newFileLbl();
                _myVerifyLbl        =  verifyLbl();
                _myNewDirLbl        =  newDirLbl();
                _myRenameLbl        =  renameLbl();
                _myToLbl            =  toLbl();
                _myFromLbl          =  fromLbl();
                _myNameToRenameLbl  =  nameToRenameLbl();
                _myRowsCol_Lbl      =  RowsCol_Lbl();
                _myRows_Lbl         =  rows_Lbl();

                _myDirPathLbl       =  dirPathLbl();
                _myRenamePathLbl    =  renamePathLbl();
                _myNamePathLbl      =  namePathLbl();
                _myVerifyLbl1       =  verifyLbl1();
                _myVerifyLbl2       =  verifyLbl2();
                _myVerifyLbl3       =  verifyLbl3();
                _myVerifyLbl4       =  verifyLbl4();
                _myCancelBut        =  cancelBut();
                _myDelAcctBut       =  delAcctBut();
                _myVerifyBut        =  verifyBut();
                _myNewDirBut        =  newDirBut();
                _myNewFileBut       =  newFileBut();
                _myRenameBut        =  renameBut();
                _myCreateMatrix_But =  createMatrix_But();
                _myDelAcctLbl4      =  delAcctLbl4();
                _myDelAcctLbl3      =  delAcctLbl3();
                _myDelAcctLbl1      =  delAcctLbl1();
                _myDelAcctLbl2      =  delAcctLbl2();
                _myDelAcctLbl       =  delAcctLbl();
                _myDelAcctPnl       =  delAcctPnl();
                _myDelAcctBorderPnl =  delAcctPnlBdr();
                _myVerifyPnl        =  verifyPnl();
                _myVerifyBorderPnl  =  verifyBorderPnl();
                _myNewDirPnl        =  newDirPnl();
                _myNewDirBorderPnl  =  newDirBorderPnl();
                _myNewFilePnl       =  newFilePnl();
                _myNewFileBorderPnl =  newFileBorderPnl();
                _myRenamePnl        =  renamePnl();
                _myRenameBorderPnl  =  renameBorderPnl();
                _myTooPnl           =  tooPnl();
                _myFromPnl          =  fromPnl();
                _myRowsColsBorderPnl =  rowsColsBorderPnl();
                _myRowsColsPnl      =  rowsColsPnl();
                _myVerify_TB        =  verifyTB();
                _myDelAcct_TB       =  delAcctTB();
                _myNewDir_TB        =  newDir_TB();
                _myNewFile_TB       =  newFile_TB();
                _myRename_TB        =  rename_TB();
                _myCols_TB          =  cols_TB();
                _myRows_TB          =  rows_TB();

                // label1 and rows_Lbl are hidden outright, so they never show in any mode.
                label1().setVisible(indent, false);
                rows_Lbl().setVisible(indent, false);
                _myNonKeyboardPnlBrdr =  nonKeyboardPnlBrdr() ;
                _myNonKeyboardPnl   =  nonKeyboardPnl() ;

                // The hamburger and keyboard buttons are added to the header, and the controls
                // that addButtonToHeader returns are stored.
                _myHamburgerBut = addButtonToHeader(indent, hamburgerBut());

                _myKeyboardBut = addButtonToHeader(indent, keyboardBut());
                // Under APP.isDrd the keyboard panel and its picture box get fixed sizes from the
                // origin: 2500 by 2500 for the panel and 3500 by 3500 for the picture box.
                if (APP.isDrd) {
                    // make the panel bigger than it needs to be
                    _myKeyboardPnl.myRect = new MyRectangle(0, 0, 25 * 100, 25 * 100);
                    _myKeyboardPB.myRect = new MyRectangle(0, 0, 35 * 100, 35 * 100);
                }

                loadCommonControlPtrs(indent); // must be after all _myXxx allocated

                // set backGroundColor for Panels and Labels
                _myFromPnl.myBackColor = transparentOr(SysConst.kContentPnl_BackColor);
                _myTooPnl.myBackColor = transparentOr(SysConst.kContentPnl_BackColor);
                // The heading labels and the From/To panels pass through transparentOr, while the
                // content panels and detail labels below get kContentPnl_BackColor directly.
                _myPostfix_Lbl.myBackColor = transparentOr(SysConst.kContentPnl_BackColor);
                _myNewFileLbl.myBackColor = transparentOr(SysConst.kContentPnl_BackColor);
                _myVerifyLbl.myBackColor = transparentOr(SysConst.kContentPnl_BackColor);
                _myNewDirLbl.myBackColor = transparentOr(SysConst.kContentPnl_BackColor);
                _myRenameLbl.myBackColor = transparentOr(SysConst.kContentPnl_BackColor);
                _myToLbl.myBackColor = transparentOr(SysConst.kContentPnl_BackColor);
                _myFromLbl.myBackColor = transparentOr(SysConst.kContentPnl_BackColor);
                _myNameToRenameLbl.myBackColor = transparentOr(SysConst.kContentPnl_BackColor);

                // Inner content panels get the plain content color so they fill solidly behind
                // their text boxes.
                _myDelAcctPnl.myBackColor = SysConst.kContentPnl_BackColor;
                _myVerifyPnl.myBackColor = SysConst.kContentPnl_BackColor;
                _myNewDirPnl.myBackColor = SysConst.kContentPnl_BackColor;
                _myNewFilePnl.myBackColor = SysConst.kContentPnl_BackColor;
                _myRenamePnl.myBackColor = SysConst.kContentPnl_BackColor;
                _myRowsColsPnl.myBackColor = SysConst.kContentPnl_BackColor;

                _myDirPathLbl.myBackColor = SysConst.kContentPnl_BackColor;
                _myRenamePathLbl.myBackColor = SysConst.kContentPnl_BackColor;
                _myNamePathLbl.myBackColor = SysConst.kContentPnl_BackColor;
                _myVerifyLbl1.myBackColor = SysConst.kContentPnl_BackColor;
                _myVerifyLbl2.myBackColor = SysConst.kContentPnl_BackColor;
                _myVerifyLbl3.myBackColor = SysConst.kContentPnl_BackColor;
                _myVerifyLbl4.myBackColor = SysConst.kContentPnl_BackColor;

                _myDelAcctLbl.myBackColor = SysConst.kContentPnl_BackColor;
                _myDelAcctLbl1.myBackColor = SysConst.kContentPnl_BackColor;
                _myDelAcctLbl2.myBackColor = SysConst.kContentPnl_BackColor;
                _myDelAcctLbl3.myBackColor = SysConst.kContentPnl_BackColor;
                _myDelAcctLbl4.myBackColor = SysConst.kContentPnl_BackColor;


                _myDelAcctBorderPnl.myBackColor = SysConst.kContentPnl_BackColor;
                _myVerifyBorderPnl.myBackColor = SysConst.kContentPnl_BackColor;
                _myNewDirBorderPnl.myBackColor = SysConst.kContentPnl_BackColor;
                _myNewFileBorderPnl.myBackColor = SysConst.kContentPnl_BackColor;
                _myRenameBorderPnl.myBackColor = SysConst.kContentPnl_BackColor;
                // The outer non-keyboard border panel gets the border color and the panel inside
                // it gets the content color, so a colored frame shows around the content.
                _myNonKeyboardPnlBrdr.myBackColor = SysConst.kContentPnl_BorderColor;
                _myNonKeyboardPnl.myBackColor = SysConst.kContentPnl_BackColor;

                // From and To labels are right-aligned, and their fixed texts are set just below.
                _myToLbl.setmyAlign(indent, eHorzAlign.Right);
                _myFromLbl.setmyAlign(indent, eHorzAlign.Right);

                _myToLbl.myText = "To: ";
                _myFromLbl.myText = "From: ";
                // These captions are set only here. The action buttons get their captions from the
                // setup methods, and _myDelAcctBut and _myCreateMatrix_But get none in this file.
                _myVerifyBut.myText = "Verify";
                _myCancelBut.myText = "Cancel";

                // Form button colors go to Cancel and every action button, but not to the header's
                // hamburger or keyboard buttons.
                setupFormButtonColors(_myCancelBut);
                setupFormButtonColors(_myVerifyBut);
                setupFormButtonColors(_myNewDirBut);
                setupFormButtonColors(_myNewFileBut);
                setupFormButtonColors(_myRenameBut);
                setupFormButtonColors(_myDelAcctBut);
                setupFormButtonColors(_myCreateMatrix_But);
            }
            /// <summary>
            /// Connection changes are handled entirely by the base form's doConnectedBase.
            /// </summary>
            public override void doConnected(string indent, bool connected) {
                doConnectedBase(indent, connected);
            }
            /// <summary>
            /// Orientation forcing is left to defaultForcedLayout, which fills both out flags.
            /// </summary>
            public override bool HasForcedLayout(out bool forceToPortrait, out bool forceToLandscape) {
                return defaultForcedLayout(out forceToPortrait, out forceToLandscape);
            }
            /// <summary>
            /// List selection is ignored, since this form has no list-driven behavior.
            /// </summary>
            public override void doOnSelected(string indent, MyControl_ListView list, int row) {
            }
            /// <summary>
            /// Intentionally empty override.
            /// </summary>
            public override void futureMethod_0(string indent) {
            }
            /// <summary>
            /// Sizes are calculated before the connection state is applied, so doConnected works on
            /// the resized layout. The state comes from TMA_Cloud.xCloud.isConnected_User() at the
            /// time of the call.
            /// </summary>
            public override void InitDiag(string indent) {
                DPrint(sprintf("{0}finish resizing", indent));
                CalcFormSizes(indent);
                doConnected(indent, TMA_Cloud.xCloud.isConnected_User());

            }
        }
    }
 }
