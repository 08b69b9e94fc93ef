/*
 * Handles the events of a text-entry form and holds the state, layout and control lookups of a
 * register form. Form_Enter's Click_Handler takes a key made of "Form_Enter_" plus a handler name
 * and calls the matching static handler. It returns false only for keys it does not know. The
 * handlers share static state: matrix sizes on MyOp, the rename box and the selected item in
 * currentFI, and placeholder text checked against InitialTxtValue_dir and InitialTxtValue_file.
 * Form_Register keeps one instance that is built on first request, describes its layout in an XML
 * string, and fetches controls on that instance through accessors; _this_ stays null until
 * makeInstance runs.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Linq;
using TMA_Cloud;
using System.Runtime.CompilerServices;
using System.Management;
using PdfSharp;
using System.Windows.Forms.VisualStyles;
using static DebugStuff.MyDebug;
using static DebugStuff.Global;
using static FenvaTra.APP;



using static FenvaTra.MyForms.Form_Editor;

using static MathNet.Numerics.Differentiation.NumericalDerivative;

namespace FenvaTra {
    public partial class MyForms {
        public partial class Form_Enter : MyFormType {

            //  button:  matrixBut                                                     createMatrix_But
            #region  ///  createMatrix_But
            public static void BT_Clk__createMatrix_But(string indent) {
                #region  ///  Cols_TB
                // Reads the column count. Text counts as present when it is valid and is not a
                // single space; it is then cleaned and parsed, and absent text sets 0.
                // Convert.ToInt32 throws on non-numeric or out-of-range text, for example "3x" or
                // "99999999999". The catch then shows the raw box text in a message box, and
                // MyOp.Matrix_R_C__Cols keeps the value it had before.
                try {
                    bool gotCols_TB_Value = isValid(_myCols_TB.myText) && _myCols_TB.myText != " ";
                    if (gotCols_TB_Value) {
                        string cols_text = cleanupUserInput(_myCols_TB.myText);

                        // Stores the parsed column count on MyOp, where the later matrix step
                        // reads it.
                        MyOp.Matrix_R_C__Cols = Convert.ToInt32(cols_text);
                    } else {
                        MyOp.Matrix_R_C__Cols = 0;  // we have no user text, so use 0 here
                    }
                }
                catch (Exception ex) { removeWarning(ex);
                    ///  Placeholders cause invalid casts
                    SendMsgBox_OK(indent, sprintf("Invalid Cols value: '{0}'", _myCols_TB.myText));
                }
                #endregion  ///  Cols_TB

                #region  ///  Rows_TB
                // Same steps as the column block, but absent text here means text equal to the
                // empty string. A failed parse leaves MyOp.Matrix_R_C__Rows at its earlier value.
                try {
                    bool gotRows_TB_Value = isValid(_myRows_TB.myText) && _myRows_TB.myText != "";
                    if (gotRows_TB_Value) {
                        string rows_text = cleanupUserInput(_myRows_TB.myText);

                        MyOp.Matrix_R_C__Rows = Convert.ToInt32(rows_text);
                    } else {
                        MyOp.Matrix_R_C__Rows = 0;  // we have no user text, so use 0 here
                    }
                }
                catch (Exception ex) { removeWarning(ex);
                    ///  Placeholders cause invalid casts
                    SendMsgBox_OK(indent, sprintf("Invalid Rows value: '{0}'", _myRows_TB.myText));
                }
                #endregion  ///  Rows_TB

                // A parse failure does not stop the method. The form is closed through the cancel
                // path, which also runs any onCancel callback, before BT_Clk__matrixBut is called
                // with whatever sizes MyOp holds now. For example, cols "4" with rows "x" stores 4
                // columns, shows the rows message, keeps the old row count and still goes on.
                BT_Clk__cancelBut(indent);

                BT_Clk__matrixBut(indent);

                // Set only after the close and the matrix step have both run.
                APP.Skip_DD_Clear = true;

            }
            #endregion ///  createMatrix_But

            //  MARK: BT_Clk__renameBut
            public static void BT_Clk__renameBut(string indent) {
                // The rename is refused at once while the rename button is in its disabled state.
                // The message gives being logged in and being in an editable folder as the
                // conditions.
                if (checkButtonDisabled(indent, _myRenameBut)) {
                    SendMsgBox_OK(indent, "File modification disabled.", "Must be logged in and in ", "an editable folder.");
                    return;
                }

                DPrint(sprintf("{0}new name '{1}' ", indent, _myRename_TB.myText));

                // Cleared before any checks, so the entry mode is reset even when the rename is
                // rejected and the form stays open.
                whichEnterForm = enterForm.none;
                // The cleaned name is what gets validated, compared with the current name and
                // passed to doRename. The placeholder test below uses the raw box text instead.
                string new_name_str = cleanupName(_myRename_TB.myText);
                bool newNameVaild = isValid(new_name_str);
                if (newNameVaild) {
                    // Goes on when the box has no valid placeholder or its text does not contain
                    // it. Text that still holds the placeholder falls through to the invalid-name
                    // message at the end.
                    if (!isValid(_myRename_TB.myPlaceholder) || (_myRename_TB.myText.Contains(_myRename_TB.myPlaceholder) == false)) {
                        if (currentFI!=null) {  // show if we have an item selected
                            // A name equal to the selected item's FileName is reported and the
                            // form stays open. The form closes only on the branch that calls
                            // doRename.
                            if (currentFI.FileName == new_name_str) {
                                getTopInstance(indent).TurnMsg_On(indent, "Same name entered", "nothing to rename", my_OKwithPop, false);
                                return;
                            } else {
                                doRename(indent, new_name_str, currentFI);
                                CloseForm_DoPop(eForms.eForm_Enter);
                                return;
                            }
                        } else {
                            // With a valid new name but no selected item there is nothing to
                            // rename, so a message is shown and the form stays open.
                            getTopInstance(indent).TurnMsg_On(indent, "No file or", "folder selected", my_OKwithPop, false);
                            return;
                        }
                    }
                }
                /* invaild name or empty name to rename, so show dialog, stay here */
                getTopInstance(indent).TurnMsg_On(indent, "Invalid file name", my_OKwithPop, false);
                return;
            }

            //  MARK: BT_Clk__cancelBut
            public static void BT_Clk__cancelBut(string indent) {
                // Used by the cancel button and also by createMatrix_But as its closing step. When
                // onCancel is set, it gets the text of _myVerifyLbl1 and callingForm before the
                // form is popped, so the callback sees the form as it was.
                _this_.DumpMe(indent);

                if (onCancel != null) {
                    onCancel.Invoke(_myVerifyLbl1.myText, callingForm);
                }
                
                CloseForm_DoPop(eForms.eForm_Enter);
            }

            //  MARK: PN_Clk__iconPanel
            public static void PN_Clk__iconPanel(string indent) {
                // Ignores indent and hands the click to the shared icon action.
                doIconButton();
            }

            //  MARK: BT_Clk__connectedBut
            public static void BT_Clk__connectedBut(string indent) {
                // Passes a new GetIndent() value instead of the indent it received, along with
                // this form's type read from the single instance.
                doConnectedButton(GetIndent(), _this_.theType);
            }

            #region ---  methods__Click__outer

            //    ControlType.Panel: PN_Clk__
            //  MARK: PN_Clk__contentPnl
            public static void PN_Clk__contentPnl(string indent) {
            }

            //  MARK: PN_Clk__headerPnl
            public static void PN_Clk__headerPnl(string indent) {
            }

            //  MARK: PN_Clk__fromPnl
            public static void PN_Clk__fromPnl(string indent) {
            }

            //  MARK: PN_Clk__tooPnl
            public static void PN_Clk__tooPnl(string indent) {
            }

            //  MARK: PN_Clk__mainPnl
            public static void PN_Clk__mainPnl(string indent) {
            }

            //  MARK: PN_Clk__iconWait
            public static void PN_Clk__iconWait(string indent) {
            }

            #region ///  BT_Clk__

            //  MARK: BT_Clk__backBut
            public static void BT_Clk__backBut(string indent) {
                // Hands back navigation to the shared helper with this form's type, read through
                // _this_.
                doBackButton(indent, _this_.theType);
            }

            //  MARK: PN_Clk__waitPnl
            public static void PN_Clk__waitPnl(string indent) {
            }

            #endregion

            //  MARK: PN_Clk__msgIcon
            public static void PN_Clk__msgIcon(string indent) {
            }

            //  MARK: PN_Clk__msgPnl
            public static void PN_Clk__msgPnl(string indent) {
            }

            //  MARK: PN_Clk__newDirBorderPnl
            public static void PN_Clk__newDirBorderPnl(string indent) {
            }

            //  MARK: PN_Clk__newDirPnl
            public static void PN_Clk__newDirPnl(string indent) {
            }

            //  MARK: PN_Clk__newFileBorderPnl
            public static void PN_Clk__newFileBorderPnl(string indent) {
            }

            //  MARK: PN_Clk__newFilePnl
            public static void PN_Clk__newFilePnl(string indent) {
            }

            //  MARK: PN_Clk__renameBorderPnl
            public static void PN_Clk__renameBorderPnl(string indent) {
            }

            //  MARK: PN_Clk__renamePnl
            public static void PN_Clk__renamePnl(string indent) {
            }
            #endregion

            //    ControlType.TextBox: TB_Foc__ 
            //    ControlType.TextBox: TB_Unfoc__ 
            //    ControlType.TextBox: TB_Clk__ 

            public enum enterForm {
                /// <summary>
                /// Entry modes of the form. none is 0 and the others follow as 1 through 6 in the
                /// order declared, so reordering them changes their numbers.
                /// </summary>
                none = 0,
                eRowCol,
                eDirName,
                eRename,
                eFileName,
                eVerify,
                eDelAcct,
            }

            /// <summary>
            /// True only when both placeholder values are valid and the text contains either one.
            /// Invalid text, or either placeholder being invalid, gives false. For example, with a
            /// directory placeholder "P" the text "Pab" gives true and "ab" gives false.
            /// </summary>
            private static bool isContainsPlaceholder(string txt) {
                if (!isValid(txt)) {  return false;  }
                if (isValid(InitialTxtValue_dir) && isValid(InitialTxtValue_file)) {
                    if (txt.Contains(InitialTxtValue_dir) || txt.Contains(InitialTxtValue_file)) {
                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// Removes every copy of one placeholder per call. The directory one is checked first,
            /// and the file one is removed only when the directory one is absent, so text holding
            /// both still has the file placeholder after one call. With directory placeholder "P",
            /// "PabP" becomes "ab". Invalid input returns an empty string, and text is returned
            /// unchanged when either placeholder is invalid.
            /// </summary>
            private static string removePlaceholder(string txt) {
                if (!isValid(txt)) {  return "";  }
                if (isValid(InitialTxtValue_dir) && isValid(InitialTxtValue_file)) {
                    if (txt.Contains(InitialTxtValue_dir)) {
                        return txt.Replace(InitialTxtValue_dir, "");
                    } else if (txt.Contains(InitialTxtValue_file)) {
                        return txt.Replace(InitialTxtValue_file, "");
                    } else {
                        return txt;
                    }
                } else {
                    return txt;
                }
            }

            //--------------------------------------------------------------------------------------------------  verifyTB
            //  MARK: TB_Foc__verifyTB
            public static void TB_Foc__verifyTB(string indent) {
                MyControl_TextBox mct = verifyTB();
                // On focus, a box that still shows placeholder text is emptied so typing starts
                // from blank. Text without the placeholder is kept as it is.
                if (isContainsPlaceholder(mct.myText)) {
                    mct.myText = "";
                }
                // Selects only the inner text box. The null-conditional passes null on when
                // getMyVS() returns none.
                setSelected_MyTextBox_only(indent, mct.getMyVS()?.GetChild_myTextBox());
            }

            //  MARK: TB_Foc__newDir_TB
            public static void TB_Foc__newDir_TB(string indent) {
                // Same focus steps as verifyTB, applied to the new-directory box.
                MyControl_TextBox mct = newDir_TB();
                if (isContainsPlaceholder(mct.myText)) { mct.myText = ""; }
                setSelected_MyTextBox_only(indent, mct.getMyVS()?.GetChild_myTextBox());
            }

            //  MARK: TB_Foc__newFile_TB
            public static void TB_Foc__newFile_TB(string indent) {
                // Same focus steps, applied to the new-file box.
                MyControl_TextBox mct = newFile_TB();
                if (isContainsPlaceholder(mct.myText)) { mct.myText = ""; }
                setSelected_MyTextBox_only(indent, mct.getMyVS()?.GetChild_myTextBox());
            }

            //  MARK: TB_Foc__rename_TB
            public static void TB_Foc__rename_TB(string indent) {
                // Same focus steps, applied to the rename box, so the placeholder is gone before
                // BT_Clk__renameBut checks for it.
                MyControl_TextBox mct = rename_TB();
                if (isContainsPlaceholder(mct.myText)) { mct.myText = ""; }
                setSelected_MyTextBox_only(indent, mct.getMyVS()?.GetChild_myTextBox());
            }

            //  MARK: TB_Foc__rows_TB
            public static void TB_Foc__rows_TB(string indent) {
                // The rows and cols boxes are tracked by a pair of flags that are never both true
                // after a focus event. Focusing one box clears focus on the other, sets its own
                // flag and clears the other flag.
                ClrFocus_ColsTB(indent);
                rows_TB__focussed = true;
                cols_TB__focussed = false;
            }
            //  MARK: TB_Foc__cols_TB
            public static void TB_Foc__cols_TB(string indent) {
                // Mirror of the rows case: rows focus is cleared and only the cols flag is left
                // set.
                ClrFocus_RowsTB(indent);
                rows_TB__focussed = false;
                cols_TB__focussed = true;
            }
            private static void ClrFocus_RowsTB(string indent) {
                _myRows_TB.clrFocus(indent);
            }
            private static void ClrFocus_ColsTB(string indent) {
                _myCols_TB.clrFocus(indent);
            }
            //--------------------------------------------------------------------------------------------------
            //  MARK: TB_Unfoc__verifyTB
            public static void TB_Unfoc__verifyTB(string indent) {    }

            //  MARK: TB_Unfoc__newDir_TB
            public static void TB_Unfoc__newDir_TB(string indent) {
            }

            //  MARK: TB_Unfoc__newFile_TB
            public static void TB_Unfoc__newFile_TB(string indent) {
            }

            //  MARK: TB_Unfoc__rename_TB
            public static void TB_Unfoc__rename_TB(string indent) {
            }

            //  MARK: TB_Chngd__verifyTB
            public static void TB_Chngd__verifyTB(string indent) {
            }

            //  MARK: TB_Chngd_delAcct_TB
            public static void TB_Chngd_delAcct_TB(string indent) {
                // Runs on each text change. If the placeholder is still in the text after typing,
                // removePlaceholder strips it so only the typed characters remain, for example
                // "Pq" becomes "q" with placeholder "P".
                DPrint(sprintf("{0} myText: {1}   ", indent, delAcctTB().myText));
                if (isContainsPlaceholder(delAcctTB().myText)) {  delAcctTB().myText = removePlaceholder(delAcctTB().myText);  }
            }
            //  MARK: TB_Chngd__newDir_TB
            public static void TB_Chngd__newDir_TB(string indent) {
                // Same strip-on-change rule for the new-directory box; the text is logged first so
                // the value before stripping shows in the debug output.
                DPrint(sprintf("{0} myText: {1}   ", indent, newDir_TB().myText));
                if (isContainsPlaceholder(newDir_TB().myText)) {  newDir_TB().myText = removePlaceholder(newDir_TB().myText);  }
            }

            //  MARK: TB_Chngd__newFile_TB
            public static void TB_Chngd__newFile_TB(string indent) {
                // Same strip-on-change rule for the new-file box, without logging.
                if (isContainsPlaceholder(newFile_TB().myText)) {  newFile_TB().myText = removePlaceholder(newFile_TB().myText);  }
            }

            //  MARK: TB_Chngd__rename_TB
            public static void TB_Chngd__rename_TB(string indent) {
                // Same strip-on-change rule for the rename box, so a name typed over the
                // placeholder reaches the rename step without it.
                if (isContainsPlaceholder(rename_TB().myText)) {  rename_TB().myText = removePlaceholder(rename_TB().myText);  }
            }

            public static void BT_Clk__keyboardBut(string indent) {
                // Toggles the on-screen keyboard and passes false as the second argument.
                MyKeyboard.ToggleKeyboard(indent, false);
            }

            //  MARK: SetKeyboard
            public override void SetKeyboard(string indent, bool on_off) {
                // Passes this instance and the on/off flag to the shared MyForms.SetKeyboard.
                MyForms.SetKeyboard(indent, this, on_off);
            }

            #region ///  Click_Handler

            //  MARK: Click_Handler
            public override bool Click_Handler(string indent, string method_str) {
                // Returns true for every listed key, including label cases that do nothing, and
                // false only from default, so the caller can tell handled keys from unknown ones.
                // Each key is "Form_Enter_" followed by the handler's name, so renaming a handler
                // also means changing its string here.
                bool retVal = true;
                DPrint(sprintf("{0} method_str:  {1}  ", indent, method_str));
                switch (method_str) {
                    // methods__Click_mid_Table1

                    case "Form_Enter_BT_Clk__hamburgerBut": {
                        // Hamburger and forward go straight to shared helpers instead of a local
                        // handler; forward gets only the indent.
                        doHamburgerButton(indent, theType);
                        break;
                    }
                    case "Form_Enter_BT_Clk__backBut": {
                        BT_Clk__backBut(indent);
                        break;
                    }
                    case "Form_Enter_BT_Clk__forwardBut": {
                        doForwardButton( indent);
                        break;
                    }
                    case "Form_Enter_BT_Clk__connectedBut": {
                        BT_Clk__connectedBut(indent);
                        break;
                    }
                    //  methods__Click_mid_Table1B

                    case "Form_Enter_BT_Clk__newDirBut": {
                        // These button keys call handlers that this class declares elsewhere.
                        BT_Clk__newDirBut(indent);
                        break;
                    }
                    case "Form_Enter_BT_Clk__verifyBut": {
                        BT_Clk__verifyBut(indent);
                        break;
                    }
                    case "Form_Enter_BT_Clk__newFileBut": {
                        BT_Clk__newFileBut(indent);
                        break;
                    }
                    case "Form_Enter_BT_Clk__renameBut": {
                        BT_Clk__renameBut(indent);
                        break;
                    }
                    case "Form_Enter_BT_Clk__cancelBut": {
                        BT_Clk__cancelBut(indent);
                        break;
                    }

                    case "Form_Enter_BT_Clk__createMatrix_But": {
                        BT_Clk__createMatrix_But(indent);
                        break;
                    }
                    case "Form_Enter_BT_Clk__keyboardBut": {
                        BT_Clk__keyboardBut(indent);
                        break;
                    }


                    //  methods__Click_outer_Table2

                    case "Form_Enter_PN_Clk__contentPnl": {
                        // Panel clicks are sent to their handlers, most of which have empty
                        // bodies; only iconPanel does something.
                        PN_Clk__contentPnl(indent);
                        break;
                    }
                    case "Form_Enter_PN_Clk__fromPnl": {
                        PN_Clk__fromPnl(indent);
                        break;
                    }
                    case "Form_Enter_PN_Clk__headerPnl": {
                        PN_Clk__headerPnl(indent);
                        break;
                    }
                    case "Form_Enter_PN_Clk__iconPanel": {
                        PN_Clk__iconPanel(indent);
                        break;
                    }
                    case "Form_Enter_PN_Clk__mainPnl": {
                        PN_Clk__mainPnl(indent);
                        break;
                    }
                    case "Form_Enter_PN_Clk__newDirBorderPnl": {
                        PN_Clk__newDirBorderPnl(indent);
                        break;
                    }
                    case "Form_Enter_PN_Clk__newDirPnl": {
                        PN_Clk__newDirPnl(indent);
                        break;
                    }
                    case "Form_Enter_PN_Clk__newFileBorderPnl": {
                        PN_Clk__newFileBorderPnl(indent);
                        break;
                    }
                    case "Form_Enter_PN_Clk__newFilePnl": {
                        PN_Clk__newFilePnl(indent);
                        break;
                    }
                    case "Form_Enter_PN_Clk__renameBorderPnl": {
                        PN_Clk__renameBorderPnl(indent);
                        break;
                    }
                    case "Form_Enter_PN_Clk__renamePnl": {
                        PN_Clk__renamePnl(indent);
                        break;
                    }
                    case "Form_Enter_PN_Clk__tooPnl": {
                        PN_Clk__tooPnl(indent);
                        break;
                    }


                    //  methods__TextBox_Table3
                    case "Form_Enter_TB_Chngd__verifyTB": {
                        // Change events strip placeholders. verifyTB's change handler is empty.
                        TB_Chngd__verifyTB(indent);
                        break;
                    }

                    case "Form_Enter_TB_Chngd__newDir_TB": {
                        TB_Chngd__newDir_TB(indent);
                        break;
                    }
                    case "Form_Enter_TB_Chngd__newFile_TB": {
                        TB_Chngd__newFile_TB(indent);
                        break;
                    }
                    case "Form_Enter_TB_Chngd__rename_TB": {
                        TB_Chngd__rename_TB(indent);
                        break;
                    }
                    // methods__TextBox_mid_Table4

                    case "Form_Enter_TB_Foc__verifyTB": {
                        // Each focus case runs the box's own focus handler first and then asks the
                        // keyboard to switch on automatically, so placeholder clearing and focus
                        // flags are set before the keyboard appears.
                        TB_Foc__verifyTB(indent);

                        MyKeyboard.Keyboard_AutoOn(indent);
                        break;
                    }
                    case "Form_Enter_TB_Foc__newDir_TB": {
                        TB_Foc__newDir_TB(indent);

                        MyKeyboard.Keyboard_AutoOn(indent);
                        break;
                    }
                    case "Form_Enter_TB_Foc__newFile_TB": {
                        TB_Foc__newFile_TB(indent);

                        MyKeyboard.Keyboard_AutoOn(indent);
                        break;
                    }
                    case "Form_Enter_TB_Foc__rows_TB": {
                        TB_Foc__rows_TB(indent);

                        MyKeyboard.Keyboard_AutoOn(indent);
                        break;
                    }
                    case "Form_Enter_TB_Foc__cols_TB": {
                        TB_Foc__cols_TB(indent);

                        MyKeyboard.Keyboard_AutoOn(indent);
                        break;
                    }
                    case "Form_Enter_TB_Foc__rename_TB": {
                        TB_Foc__rename_TB(indent);

                        MyKeyboard.Keyboard_AutoOn(indent);
                        break;
                    }
                    // Unfocus keys reach handlers whose bodies are empty.
                    case "Form_Enter_TB_Unfoc__verifyTB": {
                        TB_Unfoc__verifyTB(indent);
                        break;
                    }
                    case "Form_Enter_TB_Unfoc__newDir_TB": {
                        TB_Unfoc__newDir_TB(indent);
                        break;
                    }
                    case "Form_Enter_TB_Unfoc__newFile_TB": {
                        TB_Unfoc__newFile_TB(indent);
                        break;
                    }
                    case "Form_Enter_TB_Unfoc__rename_TB": {
                        TB_Unfoc__rename_TB(indent);
                        break;
                    }

                    //  methods__Label_Table5

                    case "Form_Enter_LB_Clk__fromLbl": {
                        // Label clicks and the UserTB unfocus key are counted as handled with no
                        // action. They return true instead of reaching default.
                        break;
                    }
                    case "Form_Enter_LB_Clk__newFileLbl": {
                        break;
                    }
                    case "Form_Enter_LB_Clk__newDirLbl": {
                        break;
                    }
                    case "Form_Enter_LB_Clk__renameLbl": {
                        break;
                    }
                    case "Form_Enter_LB_Clk__postfix_Lbl": {
                        break;
                    }
                    case "Form_Enter_LB_Clk__nameToRenameLbl": {
                        break;
                    }
                    case "Form_Enter_LB_Clk__toLbl": {
                        break;
                    }
                    case "Form_Enter_TB_Unfoc__UserTB": {
                        break;
                    }

                    default: {
                        // Unknown keys leave retVal false so the caller knows nothing handled
                        // them.
                        retVal = false;
                        break;
                    }
                }
                return retVal;
            }
            #endregion
        }

        public partial class Form_Register : MyFormType {
            #region ---  members
            /// <summary>
            /// The single instance made by makeInstance; _this_ and every accessor below read it.
            /// </summary>
            private static Form_Register  ___inst = null;
            /// <summary>
            /// These flags and lists are static, so their values live apart from whether the form
            /// instance exists.
            /// </summary>
            public static bool current_group_is_sharefile = false;
            public static bool current_group_is_accts = false;
            private static MyControl_Button _myNextBut;
            public static MyControl_Button _myTouchBehaviorMsg;
            private static bool enableButtonSet = false;
            public static MyControl_ListView _myUser_List;
            /// <summary>
            /// Each contact list starts empty, built with an empty string argument.
            /// </summary>
            public static MyLinkedList<TMA_Cloud.CloudML.MyGroupContact> myUserList_Data = new MyLinkedList<TMA_Cloud.CloudML.MyGroupContact>("");
            public static bool setupLabelsForShareFile = false;
            public static bool setupLabelsForFile = false;
            public static TMA_Cloud.CloudML.MyGroup MyFile_Group = null;
            public static MyLinkedList<TMA_Cloud.CloudML.MyGroupContact> MyContacts_ShareFiles = new MyLinkedList<TMA_Cloud.CloudML.MyGroupContact>("");
            public static MyLinkedList<TMA_Cloud.CloudML.MyGroupContact> MyContacts_FilesGrp = new MyLinkedList<TMA_Cloud.CloudML.MyGroupContact>("");
            public static MyLinkedList<TMA_Cloud.CloudML.MyGroupContact> MyContacts_myAccts = new MyLinkedList<TMA_Cloud.CloudML.MyGroupContact>("");
            /// <summary>
            /// The user names on the ShareFile contact list, in list order; empty before it is loaded.
            /// </summary>
            public static string[] getTopOfShareFile_List()
            {
                // Names are added in the order the list is enumerated.
                MyArrayList<string> names = new MyArrayList<string>();
                // A null list is skipped, so the result is an empty array and never null.
                if (MyContacts_ShareFiles != null)
                {
                    foreach (TMA_Cloud.CloudML.MyGroupContact c in MyContacts_ShareFiles)
                        names.Add(c._user_name);
                }
                return names.ToArray();
            }
            /// <summary>
            /// Reports whether makeInstance has built the form yet.
            /// </summary>
            public static bool haveInstance() { return ___inst != null; }
            public static void makeInstance(string indent) {
                // Builds at most once. Later calls find ___inst set and do nothing, so
                // StartBuildForm_Instance runs, with its true flag, only on the first call.
                if (___inst == null) {
                    ___inst = new Form_Register();
                    StartBuildForm_Instance(indent, ___inst, true);
                }
            }
            /// <summary>
            /// Null until makeInstance has run.
            /// </summary>
            public static Form_Register   _this_ { get { return ___inst; } }

            /// <summary>
            /// Passes the form identifier eForm_Register to the base constructor.
            /// </summary>
            public Form_Register() : base(eForms.eForm_Register) {
            }
            #endregion
            #region ///  XML
            /// <summary>
            /// Layout tree for the form, made of nested Panel, ListView, Label, Button, TextBox and
            /// BitMap entries. Each has a name attribute and may have text or an icon. The
            /// User_List entry holds a list of two named columns, Index and Row Contents, each with
            /// a pair of integers.
            /// </summary>
            private static string __xml_str__ =
                @"<class name=""Form_Register"">" +
               @"<class  type=""Panel"" name=""mainPnl""                                  >" +
                  @"<class  type=""Panel"" name=""contentPnlBrdr""                       >" +
                     @"<class  type=""Panel"" name=""contentPnl""                       >" +
                        @"<class  type=""Panel"" name=""nonKeyboardPnlBrdr""           >" +
                           @"<class  type=""Panel"" name=""nonKeyboardPnl""           >" +
                              @"<class  type=""Panel"" name=""User_ListPnl""         >" +
                                  @"<class  type=""ListView"" name=""User_List""     ><list><obj><name>Index</name><int>0</int><int>20</int></obj><obj><name>Row Contents</name><int>0</int><int>500</int></obj></list></class>" +
                              @"</class>" +
                              @"<class  type=""Panel"" name=""addUserPnl""           >" +
                                  @"<class  type=""Label"" name=""userLbl""          text=""user name(s)"" ></class>" +
                                  @"<class  type=""Panel"" name=""labelPnl""         >" +
                                      @"<class  type=""Label"" name=""label_2""      text=""list lbl 2"" ></class>" +
                                      @"<class  type=""Label"" name=""label_1""      text=""list label 1"" ></class>" +
                                  @"</class>" +
                                  @"<class  type=""Button"" name=""enableBut""       icon=""checkbox"" ></class>" +
                                  @"<class  type=""Button"" name=""delAllBut""       icon=""delete_all"" ></class>" +
                                  @"<class  type=""Button"" name=""pasteClipboard""  icon=""file_paste_256"" ></class>" +
                                  @"<class  type=""Button"" name=""syncUsersBut""    icon=""sync"" ></class>" +
                                  @"<class  type=""TextBox"" name=""User_UserTB""    ></class>" +
                                  @"<class  type=""Button"" name=""User_SaveBut""    icon=""plus"" ></class>" +
                                  @"<class  type=""Label"" name=""User_TitleLbl""    text=""Add user"" ></class>" +
                                  @"<class  type=""Button"" name=""RldBut""          icon=""reload"" ></class>" +
                              @"</class>" +
                           @"</class>" +
                        @"</class>" +
                        @"<class  type=""Panel"" name=""keyboardPnl""                  >" +
                           @"<class  type=""BitMap"" name=""keyboardPB""              ></class>" +
                        @"</class>" +
                     @"</class>" +
                  @"</class>" +
                  @"<class  type=""Panel"" name=""headerPnl""                            >" +
                     @"<class  type=""Button"" name=""tipsBut""                         icon=""tool_tip"" ></class>" +
                     @"<class  type=""Button"" name=""touchBehaviorBut""                ></class>" +
                     @"<class  type=""Button"" name=""iconBut""                         text=""Icon"" ></class>" +
                     @"<class  type=""Button"" name=""keyboardBut""                     icon=""keyboard"" ></class>" +
                     @"<class  type=""Button"" name=""helpBut""                         icon=""help"" ></class>" +
                     @"<class  type=""Button"" name=""openPickerBut""                   icon=""file_256"" ></class>" +
                     @"<class  type=""Button"" name=""filesBut""                        icon=""nav_right_256"" ></class>" +
                     @"<class  type=""Button"" name=""forwardBut""                      icon=""nav_right_256"" ></class>" +
                     @"<class  type=""Button"" name=""shareFilesBut""                   icon=""nav_right_256"" ></class>" +
                     @"<class  type=""Button"" name=""homeBut""                         icon=""home"" ></class>" +
                     @"<class  type=""Button"" name=""hamburgerBut""                    icon=""hamburger"" ></class>" +
                     @"<class  type=""Button"" name=""backBut""                         icon=""nav_left_256"" ></class>" +
                     @"<class  type=""Button"" name=""connectedBut""                    text=""Connected"" ></class>" +
                  @"</class>" +
               @"</class>" +
            @"</class>";
            #endregion
            #region ---  methods__accessors

            /// <summary>
            /// Each private accessor fetches its control by the form name, the value of
            /// __METHOD__() and the instance, then casts it to its control type. Every private
            /// accessor here has a method name equal to a name attribute in the XML, so renaming
            /// one side alone breaks the match. A control of another type makes the cast throw
            /// InvalidCastException.
            /// </summary>
            private static MyControl_Label User_TitleLbl() { return (MyControl_Label)getInstance("Form_Register", __METHOD__(), ___inst); }
            private static MyControl_Panel User_ListPnl() { return (MyControl_Panel)getInstance("Form_Register", __METHOD__(), ___inst); }
            private static MyControl_ListView User_List() { return (MyControl_ListView)getInstance("Form_Register", __METHOD__(), ___inst); }
            private static MyControl_Button User_SaveBut() { return (MyControl_Button)getInstance("Form_Register", __METHOD__(), ___inst); }
            private static MyControl_TextBox User_UserTB() { return (MyControl_TextBox)getInstance("Form_Register", __METHOD__(), ___inst); }
            private static MyControl_Button hamburgerBut() { return (MyControl_Button)getInstance("Form_Register", __METHOD__(), ___inst); }
            private static MyControl_Button RldBut() { return (MyControl_Button)getInstance("Form_Register", __METHOD__(), ___inst); }
            private static MyControl_Button homeBut() { return (MyControl_Button)getInstance("Form_Register", __METHOD__(), ___inst); }
            private static MyControl_Button openPickerBut() { return (MyControl_Button)getInstance("Form_Register", __METHOD__(), ___inst); }
            private static MyControl_Button keyboardBut() { return (MyControl_Button)getInstance("Form_Register", __METHOD__(), ___inst); }
            private static MyControl_Panel nonKeyboardPnlBrdr() { return (MyControl_Panel)getInstance("Form_Register", __METHOD__(), ___inst); }
            private static MyControl_Panel nonKeyboardPnl() { return (MyControl_Panel)getInstance("Form_Register", __METHOD__(), ___inst); }
            private static MyControl_Button touchBehaviorBut() { return (MyControl_Button)getInstance("Form_Register", __METHOD__(), ___inst); }
            private static MyControl_Button pasteClipboard() { return (MyControl_Button)getInstance("Form_Register", __METHOD__(), ___inst); }
            private static MyControl_Panel addUserPnl() { return (MyControl_Panel)getInstance("Form_Register", __METHOD__(), ___inst); }
            private static MyControl_Button delAllBut() { return (MyControl_Button)getInstance("Form_Register", __METHOD__(), ___inst); }

            /// <summary>
            /// The label panel, its two labels and the sync, files, share, enable and user-label
            /// accessors use the same lookup and cast.
            /// </summary>
            private static MyControl_Panel labelPnl() { return (MyControl_Panel)getInstance("Form_Register", __METHOD__(), ___inst); }
            private static MyControl_Label label_2() { return (MyControl_Label)getInstance("Form_Register", __METHOD__(), ___inst); }
            private static MyControl_Label label_1() { return (MyControl_Label)getInstance("Form_Register", __METHOD__(), ___inst); }
            private static MyControl_Button syncUsersBut() { return (MyControl_Button)getInstance("Form_Register", __METHOD__(), ___inst); }
            private static MyControl_Button filesBut() { return (MyControl_Button)getInstance("Form_Register", __METHOD__(), ___inst); }
            private static MyControl_Button shareFilesBut() { return (MyControl_Button)getInstance("Form_Register", __METHOD__(), ___inst); }
            private static MyControl_Button enableBut() { return (MyControl_Button)getInstance("Form_Register", __METHOD__(), ___inst); }
            private static MyControl_Label userLbl() { return (MyControl_Label)getInstance("Form_Register", __METHOD__(), ___inst); }

            /// <summary>
            /// Overrides of the base form's accessors use the getInstance overload without the form
            /// name string, and are otherwise the same as the private ones.
            /// </summary>
            public override MyControl_Panel mainPnl() { return (MyControl_Panel)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Panel headerPnl() { return (MyControl_Panel)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Button backBut() { return (MyControl_Button)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Button forwardBut() { return (MyControl_Button)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Button iconBut() { return (MyControl_Button)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Button connectedBut() { return (MyControl_Button)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Button helpBut() { return (MyControl_Button)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Button tipsBut() { return (MyControl_Button)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Panel contentPnlBrdr() { return (MyControl_Panel)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Panel contentPnl() { return (MyControl_Panel)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Panel keyboardPnl() { return (MyControl_Panel)getInstance(__METHOD__(), ___inst); }
            public override MyControl_BitMap keyboardPB() { return (MyControl_BitMap)getInstance(__METHOD__(), ___inst); }
            /// <summary>
            /// The draggable, diag and help accessors use the same short overload and cast to panel
            /// or label.
            /// </summary>
            public override MyControl_Panel draggablePnl() { return (MyControl_Panel)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Panel draggableInnerPnl() { return (MyControl_Panel)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Label draggableMsgLbl_1() { return (MyControl_Label)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Label draggableMsgLbl_2() { return (MyControl_Label)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Panel diagPnl() { return (MyControl_Panel)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Panel diagInnerPnl() { return (MyControl_Panel)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Label diagMsgLbl_1() { return (MyControl_Label)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Panel helpPnl() { return (MyControl_Panel)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Panel helpBorderPnl() { return (MyControl_Panel)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Panel helpInnerPnl() { return (MyControl_Panel)getInstance(__METHOD__(), ___inst); }
            #endregion
        }
    }
}
