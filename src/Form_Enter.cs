/*
 * Declares the static state of the Form_Enter dialog: a layout string, control references named
 * after its elements, and the values that carry one request through the dialog. The layout nests a
 * header bar, a keyboard panel and six bordered input panels plus a cancel button inside mainPnl.
 * makeInstance creates the form object on its first call and hands it to StartBuildForm_Instance;
 * _this_ and haveInstance then expose it. Whatever a caller places in whichEnterForm, callingForm,
 * myOkAction or the onGood and onCancel delegates stays set until it is overwritten.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Markup;




using DebugStuff;
using TMA_Cloud;

  namespace FenvaTra {

    public partial class MyForms
     { public partial class Form_Enter : MyFormType
       {private static MyForms.Form_Enter ___inst = null;

        /// <summary>
        /// Every field is static. All state belongs to the single instance made by makeInstance and
        /// lasts from one use of the dialog to the next.
        /// </summary>
        // Layout tree: one bordered panel per use (new file, verify code, new folder, rename,
        // matrix rows/columns, delete account), shown one at a time by the setup methods.
        private static String     __xml_str__ = "<class name=\"Form_Enter\">" +
                                            "   <class  type=\"Panel\" name=\"mainPnl\" >" +
                                            "       <class  type=\"Panel\" name=\"contentPnlBrdr\" >" +
                                            "           <class  type=\"Panel\" name=\"contentPnl\" >" +
                                            "               <class  type=\"Panel\" name=\"nonKeyboardPnlBrdr\" >" +
                                            "                   <class  type=\"Panel\" name=\"nonKeyboardPnl\" >" +
                                            "                       <class  type=\"Panel\" name=\"newFileBorderPnl\" >" +
                                            "                           <class  type=\"Panel\" name=\"newFilePnl\" >" +
                                            "                               <class  type=\"Label\" name=\"postfix_Lbl\" text=\".mivatix\" ></class>" +
                                            "                               <class  type=\"Button\" name=\"newFileBut\" text=\"Select Folder: \" ></class>" +
                                            "                               <class  type=\"TextBox\" name=\"newFile_TB\" ></class>" +
                                            "                               <class  type=\"Label\" name=\"namePathLbl\" text=\" \" ></class>" +
                                            "                               <class  type=\"Label\" name=\"newFileLbl\" text=\"Enter new File Name\" ></class>" +
                                            "                           </class>" +
                                            "                       </class>" +
                                            "                       <class  type=\"Panel\" name=\"verifyBorderPnl\" >" +
                                            "                           <class  type=\"Panel\" name=\"verifyPnl\" >" +
                                            "                               <class  type=\"Button\" name=\"verifyBut\" text=\"Verify\" ></class>" +
                                            "                               <class  type=\"Label\" name=\"verifyLbl4\" text=\" \" ></class>" +
                                            "                               <class  type=\"Label\" name=\"verifyLbl3\" text=\" \" ></class>" +
                                            "                               <class  type=\"TextBox\" name=\"verifyTB\" ></class>" +
                                            "                               <class  type=\"Label\" name=\"verifyLbl2\" text=\" \" ></class>" +
                                            "                               <class  type=\"Label\" name=\"verifyLbl1\" text=\" \" ></class>" +
                                            "                               <class  type=\"Label\" name=\"verifyLbl\" text=\"Verify\" ></class>" +
                                            "                           </class>" +
                                            "                       </class>" +
                                            "                       <class  type=\"Panel\" name=\"newDirBorderPnl\" >" +
                                            "                           <class  type=\"Panel\" name=\"newDirPnl\" >" +
                                            "                               <class  type=\"Button\" name=\"newDirBut\" text=\"Select Folder: \" ></class>" +
                                            "                               <class  type=\"TextBox\" name=\"newDir_TB\" ></class>" +
                                            "                               <class  type=\"Label\" name=\"dirPathLbl\" text=\" \" ></class>" +
                                            "                               <class  type=\"Label\" name=\"newDirLbl\" text=\"Enter new Folder Name\" ></class>" +
                                            "                           </class>" +
                                            "                       </class>" +
                                            "                       <class  type=\"Panel\" name=\"renameBorderPnl\" >" +
                                            "                           <class  type=\"Panel\" name=\"renamePnl\" >" +
                                            "                               <class  type=\"Button\" name=\"renameBut\" text=\"Rename\" ></class>" +
                                            "                               <class  type=\"Panel\" name=\"tooPnl\" >" +
                                            "                                   <class  type=\"TextBox\" name=\"rename_TB\" ></class>" +
                                            "                                   <class  type=\"Label\" name=\"toLbl\" text=\"To: \" ></class>" +
                                            "                               </class>" +
                                            "                               <class  type=\"Panel\" name=\"fromPnl\" >" +
                                            "                                   <class  type=\"Label\" name=\"nameToRenameLbl\" text=\" \" ></class>" +
                                            "                                   <class  type=\"Label\" name=\"fromLbl\" text=\"From: \" ></class>" +
                                            "                               </class>" +
                                            "                               <class  type=\"Label\" name=\"renamePathLbl\" text=\" \" ></class>" +
                                            "                               <class  type=\"Label\" name=\"renameLbl\" text=\"Rename\" ></class>" +
                                            "                           </class>" +
                                            "                       </class>" +
                                            "                       <class  type=\"Panel\" name=\"rowsColsBorderPnl\" >" +
                                            "                           <class  type=\"Panel\" name=\"rowsColsPnl\" >" +
                                            "                               <class  type=\"Button\" name=\"createMatrix_But\" text=\"Create Matrix\" ></class>" +
                                            "                               <class  type=\"TextBox\" name=\"cols_TB\" ></class>" +
                                            "                               <class  type=\"TextBox\" name=\"rows_TB\" ></class>" +
                                            "                               <class  type=\"Label\" name=\"rows_Lbl\" text=\"Rows\" ></class>" +
                                            "                               <class  type=\"Label\" name=\"label1\" text=\" \" ></class>" +
                                            "                               <class  type=\"Label\" name=\"RowsCol_Lbl\" text=\"Matrix Rows and Columns\" ></class>" +
                                            "                           </class>" +
                                            "                       </class>" +
                                            "                       <class  type=\"Panel\" name=\"delAcctPnlBdr\" >" +
                                            "                           <class  type=\"Panel\" name=\"delAcctPnl\" >" +
                                            "                               <class  type=\"Button\" name=\"delAcctBut\" text=\"Delete Account\" ></class>" +
                                            "                               <class  type=\"TextBox\" name=\"delAcctTB\" ></class>" +
                                            "                               <class  type=\"Label\" name=\"delAcctLbl4\" text=\" \" ></class>" +
                                            "                               <class  type=\"Label\" name=\"delAcctLbl3\" text=\" \" ></class>" +
                                            "                               <class  type=\"Label\" name=\"delAcctLbl2\" text=\" \" ></class>" +
                                            "                               <class  type=\"Label\" name=\"delAcctLbl1\" text=\" \" ></class>" +
                                            "                               <class  type=\"Label\" name=\"delAcctLbl\" text=\"Delete Account\" ></class>" +
                                            "                           </class>" +
                                            "                       </class>" +
                                            "                       <class  type=\"Button\" name=\"cancelBut\" text=\"Cancel\" ></class>" +
                                            "                   </class>" +
                                            "               </class>" +
                                            "               <class  type=\"Panel\" name=\"keyboardPnl\" >" +
                                            "                   <class  type=\"BitMap\" name=\"keyboardPB\" ></class>" +
                                            "               </class>" +
                                            "           </class>" +
                                            "       </class>" +
                                            "       <class  type=\"Panel\" name=\"headerPnl\" >" +
                                            "           <class  type=\"Button\" name=\"tipsBut\" icon=\"tool_tip\" ></class>" +
                                            "           <class  type=\"Button\" name=\"touchBehaviorBut\" ></class>" +
                                            "           <class  type=\"Button\" name=\"iconBut\" text=\"Icon\" ></class>" +
                                            "           <class  type=\"Button\" name=\"keyboardBut\" icon=\"keyboard\" ></class>" +
                                            "           <class  type=\"Button\" name=\"helpBut\" icon=\"help\" ></class>" +
                                            "           <class  type=\"Button\" name=\"forwardBut\" icon=\"nav_right_256\" ></class>" +
                                            "           <class  type=\"Button\" name=\"hamburgerBut\" icon=\"hamburger\" ></class>" +
                                            "           <class  type=\"Button\" name=\"backBut\" icon=\"nav_left_256\" ></class>" +
                                            "           <class  type=\"Button\" name=\"connectedBut\" text=\"Signin\" ></class>" +
                                            "       </class>" +
                                            "   </class>" +
                                            " </class>";


        /// <summary>
        /// Public, unlike the other control references, so code outside Form_Enter can reach it; it
        /// shares its name, less the _my prefix, with the layout's hamburgerBut header button,
        /// which carries the hamburger icon.
        /// </summary>
        public static MyForms.MyControl_Button _myHamburgerBut;
               /// <summary>
               /// Refers to the label the layout calls postfix_Lbl, which starts with the text
               /// .mivatix and sits in newFilePnl beside newFile_TB, the box for the new file name.
               /// </summary>
               private static MyForms.MyControl_Label  _myPostfix_Lbl;

               /// <summary>
               /// Label the layout names newFileLbl, first reading Enter new File Name; it is the
               /// caption of the new-file panel.
               /// </summary>
               private static MyForms.MyControl_Label  _myNewFileLbl;

               /// <summary>
               /// Caption labels of the verify, new-folder and rename panels, each named after the
               /// layout element whose text is Verify, Enter new Folder Name or Rename.
               /// </summary>
               private static MyForms.MyControl_Label  _myVerifyLbl;
               private static MyForms.MyControl_Label  _myNewDirLbl;
               private static MyForms.MyControl_Label  _myRenameLbl;
               /// <summary>
               /// To and From captions; in the layout toLbl sits inside tooPnl with rename_TB, and
               /// fromLbl sits inside fromPnl with nameToRenameLbl.
               /// </summary>
               private static MyForms.MyControl_Label  _myToLbl;
               private static MyForms.MyControl_Label  _myFromLbl;

               /// <summary>
               /// Label for the name being renamed; its layout element, nameToRenameLbl, starts as
               /// a single space and is the only label in fromPnl besides the From caption.
               /// </summary>
               private static MyForms.MyControl_Label  _myNameToRenameLbl;
               /// <summary>
               /// Captions of the matrix panel: RowsCol_Lbl reads Matrix Rows and Columns and
               /// rows_Lbl reads Rows.
               /// </summary>
               private static MyForms.MyControl_Label  _myRowsCol_Lbl;
               private static MyForms.MyControl_Label  _myRows_Lbl;

         /// <summary>
         /// Path labels of the new-folder, rename and new-file panels; all three start in the
         /// layout as a single space, so they show nothing until given text.
         /// </summary>
         private static MyForms.MyControl_Label  _myDirPathLbl;
         private static MyForms.MyControl_Label  _myRenamePathLbl;
         private static MyForms.MyControl_Label  _myNamePathLbl;

          /// <summary>
          /// Four extra labels of the verify panel, each starting as a single space; the layout
          /// lists verifyLbl4 and verifyLbl3 before verifyTB, and verifyLbl2 and verifyLbl1 after
          /// it.
          /// </summary>
          private static MyForms.MyControl_Label  _myVerifyLbl1;
          private static MyForms.MyControl_Label  _myVerifyLbl2;
          private static MyForms.MyControl_Label  _myVerifyLbl3;
          private static MyForms.MyControl_Label  _myVerifyLbl4;

               /// <summary>
               /// Caption label of the delete-account panel, matching the layout's delAcctLbl whose
               /// text is Delete Account.
               /// </summary>
               private static MyForms.MyControl_Label _myDelAcctLbl;

               /// <summary>
               /// Like the verify panel, the delete-account panel carries four labels that start as
               /// a single space; the layout lists all four after delAcctTB.
               /// </summary>
               private static MyForms.MyControl_Label  _myDelAcctLbl1;
               private static MyForms.MyControl_Label  _myDelAcctLbl2;

               private static MyForms.MyControl_Label  _myDelAcctLbl3;
               private static MyForms.MyControl_Label  _myDelAcctLbl4;


      /// <summary>
      /// Header button the layout names keyboardBut with the keyboard icon; the layout also has a
      /// keyboardPnl holding keyboardPB next to nonKeyboardPnlBrdr inside contentPnl.
      /// </summary>
      private static MyForms.MyControl_Button  _myKeyboardBut;
      /// <summary>
      /// Cancel button, which the layout places directly in nonKeyboardPnl rather than inside any
      /// of the six bordered panels, so the one button sits alongside all of them.
      /// </summary>
      private static MyForms.MyControl_Button  _myCancelBut;
      /// <summary>
      /// Action buttons, one per panel: Delete Account, Verify, the two Select Folder buttons of
      /// the new-folder and new-file panels, Rename and Create Matrix.
      /// </summary>
      private static MyForms.MyControl_Button  _myDelAcctBut;
      private static MyForms.MyControl_Button   _myVerifyBut;
      private static MyForms.MyControl_Button   _myNewDirBut;
      private static MyForms.MyControl_Button   _myNewFileBut;
      private static MyForms.MyControl_Button   _myRenameBut;
      private static MyForms.MyControl_Button   _myCreateMatrix_But;

      /// <summary>
      /// Inner panels that hold each use's controls; each one lies inside one of the border panels
      /// declared below.
      /// </summary>
      private static MyForms.MyControl_Panel    _myDelAcctPnl;
      private static MyForms.MyControl_Panel    _myVerifyPnl;
      private static MyForms.MyControl_Panel    _myNewDirPnl;

      private static MyForms.MyControl_Panel    _myNewFilePnl;
      private static MyForms.MyControl_Panel    _myRenamePnl;
      private static MyForms.MyControl_Panel    _myRowsColsPnl;

      /// <summary>
      /// Outer border panels, one wrapped around each inner panel; in the layout they are siblings
      /// inside nonKeyboardPnl, together with the cancel button.
      /// </summary>
      private static MyForms.MyControl_Panel    _myDelAcctBorderPnl;
      private static MyForms.MyControl_Panel    _myVerifyBorderPnl;
      private static MyForms.MyControl_Panel    _myNewDirBorderPnl;
      private static MyForms.MyControl_Panel    _myNewFileBorderPnl;
      private static MyForms.MyControl_Panel    _myRenameBorderPnl;
      private static MyForms.MyControl_Panel    _myRowsColsBorderPnl;

      /// <summary>
      /// Sub-panels of the rename panel: tooPnl holds rename_TB with its To caption, and fromPnl
      /// holds the old name with its From caption.
      /// </summary>
      private static MyForms.MyControl_Panel    _myTooPnl;
      private static MyForms.MyControl_Panel    _myFromPnl;

      /// <summary>
      /// Border and body of the area holding all six bordered panels and the cancel button; in the
      /// layout it sits in contentPnl beside keyboardPnl.
      /// </summary>
      private static MyForms.MyControl_Panel    _myNonKeyboardPnlBrdr;
      private static MyForms.MyControl_Panel    _myNonKeyboardPnl;

      /// <summary>
      /// Public, unlike the other text boxes, so code outside Form_Enter can read or set the
      /// delete-account entry; the layout calls it delAcctTB.
      /// </summary>
      public static MyForms.MyControl_TextBox _myDelAcct_TB;
             /// <summary>
             /// Entry boxes of the verify, new-folder, new-file and rename panels.
             /// </summary>
             private static MyForms.MyControl_TextBox _myVerify_TB;
             private static MyForms.MyControl_TextBox _myNewDir_TB;
             private static MyForms.MyControl_TextBox _myNewFile_TB;
             private static MyForms.MyControl_TextBox _myRename_TB;

      /// <summary>
      /// Row and column entries of the matrix panel; the public flags rows_TB__focussed and
      /// cols_TB__focussed below use the same row and column naming.
      /// </summary>
      private static MyForms.MyControl_TextBox _myRows_TB;
      private static MyForms.MyControl_TextBox _myCols_TB;


    /// <summary>
    /// Parameterless callback kept between uses; being public and static, any caller can replace
    /// it, and it stays set until the next assignment.
    /// </summary>
    public static Action myOkAction;
    /// <summary>
    /// Separate starting values for the file and folder cases, so each keeps its own text; both
    /// begin as empty strings.
    /// </summary>
    private static string InitialTxtValue_file = "";

    private static string InitialTxtValue_dir = "";

     /// <summary>
     /// Public static selector that starts at enterForm.none and keeps whatever value was last
     /// written to it.
     /// </summary>
     public static enterForm whichEnterForm = enterForm.none;

     /// <summary>
     /// Form reference kept for the current request; public, so callers set it directly, and it
     /// stays until replaced.
     /// </summary>
     public static MyFormType callingForm;

     /// <summary>
     /// Per-request context kept in private statics: a MyFileInfo, a MyPageDiag and the string
     /// theCodeFromServer, which starts empty.
     /// </summary>
     private static MyFileInfo currentFI;
     private static MyPageDiag PageToClose;
     private static string theCodeFromServer = "";

     /// <summary>
     /// Both delegates take a string and a MyFormType and return a bool; they start null, so any
     /// call through them needs a delegate assigned first or it throws a NullReferenceException.
     /// </summary>
     private static Func<string, MyFormType, bool> onGood;
     private static Func<string, MyFormType, bool> onCancel;

    
     /// <summary>
     /// True only once ___inst holds an object, which makeInstance does on its first call; callers
     /// can test this before touching _this_, which is null until then.
     /// </summary>
     public static bool haveInstance() { return ___inst != null; }
     /// <summary>
     /// Creates the form at most once; later calls find ___inst set and return without using
     /// indent. The object is stored in ___inst before StartBuildForm_Instance runs, so _this_ and
     /// haveInstance already return it during the build.
     /// </summary>
     public static void makeInstance(string indent)
     { if(___inst == null)
       { ___inst = new MyForms.Form_Enter();
       // Receives the new instance and the flag true; since it is reached only inside the null
       // check, it runs once for each time ___inst is found null.
       StartBuildForm_Instance(indent, ___inst, true);
        }
     }


     /// <summary>
     /// Read-only access to the form object; returns null before makeInstance has run.
     /// </summary>
     public static MyForms.Form_Enter _this_{get {return  ___inst;}}


      /// <summary>
      /// Public static flags named after rows_TB and cols_TB; they start false and keep their last
      /// value between uses.
      /// </summary>
      public static bool rows_TB__focussed;
      public static bool cols_TB__focussed;
  } } }
