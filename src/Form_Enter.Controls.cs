/*
 * Binds the Form_Enter screen to its controls and handles its open, close and back events. Every
 * control accessor asks getInstance for an object and casts it to the expected MyControl_ type,
 * passing the result of __METHOD__() together with the shared ___inst value. The private static
 * accessors also pass the literal form name "Form_Enter". The public overrides instead fill
 * members that MyFormType declares, so base-class code can reach this form's panels, labels and
 * buttons through a MyFormType reference without knowing Form_Enter. OnFormOpen and OnFormClose
 * both reset the rows and cols focus flags, and closing also sets whichEnterForm to enterForm.none
 * and empties each backing text box field that is not null. drdBackButtonPress is routed into
 * BT_Clk__backBut, so both back paths share one handler.
 */
using System;
using System.Windows.Forms;
using System.Windows;

using DebugStuff;

namespace FenvaTra
{
    /////////////////////////////
    // Class  MyForms
    //
    // Public:  Form_Enter
    //
    /////////////////////////////
    public partial class MyForms
    {
        /////////////////////////////
        // Class  Form_Enter
        //
        /////////////////////////////
        public partial class Form_Enter : MyFormType
        {
            /////////////////////////////
            // Class  Form_Enter  constructor
            //
            /////////////////////////////
            public Form_Enter() : base( eForms.eForm_Enter )
            {
            }


            /////////////////////////////
            // Class  Form_Enter  By src file parse and form-backing - located whole or part in src file
            //
            /////////////////////////////
            private static MyControl_TextBox newFile_TB()
            {
                // The explicit cast is the only type check on what getInstance hands back. If the
                // object found for this lookup is not a MyControl_TextBox, InvalidCastException is
                // thrown here at the call, not later where the text box is used. The form name
                // string and ___inst are written identically in every accessor of this group, so
                // what __METHOD__() yields inside each method is the only argument that can tell
                // their lookups apart.
                return (MyControl_TextBox)getInstance( "Form_Enter", __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            private static MyControl_Button newFileBut()
            {
                // This method is static yet reads ___inst, so that name must be a static or
                // constant member. Every Form_Enter instance therefore looks its controls up with
                // the same ___inst value, and creating a second form object does not give it a
                // separate set of lookups through these accessors.
                return (MyControl_Button)getInstance( "Form_Enter", __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            private static MyControl_Label postfix_Lbl()
            {
                // Being private, this accessor and its neighbours can be called only from
                // Form_Enter's own code, including its other partial declarations. The form name
                // is a string literal rather than something taken from the type, so renaming the
                // class leaves the value passed here unchanged.
                return (MyControl_Label)getInstance( "Form_Enter", __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            private static MyControl_Label newFileLbl()
            {
                return (MyControl_Label)getInstance( "Form_Enter", __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            private static MyControl_Panel newFilePnl()
            {
                // Panels come through exactly the same call as text boxes, buttons and labels;
                // only the declared return type and the cast target differ. Changing a control's
                // kind therefore means changing both of them as a pair, so that the cast and the
                // return type stay in agreement.
                return (MyControl_Panel)getInstance( "Form_Enter", __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            private static MyControl_Panel renamePnl()
            {
                return (MyControl_Panel)getInstance( "Form_Enter", __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            private static MyControl_Label renameLbl()
            {
                return (MyControl_Label)getInstance( "Form_Enter", __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            private static MyControl_TextBox rename_TB()
            {
                // OnFormClose clears the _myRename_TB field directly rather than calling this
                // accessor. This lookup therefore runs only when something calls rename_TB()
                // itself, and closing the form does not depend on it.
                return (MyControl_TextBox)getInstance( "Form_Enter", __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            private static MyControl_Button renameBut()
            {
                return (MyControl_Button)getInstance( "Form_Enter", __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            private static MyControl_Panel newDirPnl()
            {
                return (MyControl_Panel)getInstance( "Form_Enter", __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            private static MyControl_Label newDirLbl()
            {
                return (MyControl_Label)getInstance( "Form_Enter", __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            private static MyControl_TextBox newDir_TB()
            {
                return (MyControl_TextBox)getInstance( "Form_Enter", __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            private static MyControl_Button newDirBut()
            {
                return (MyControl_Button)getInstance( "Form_Enter", __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            private static MyControl_Label toLbl()
            {
                return (MyControl_Label)getInstance( "Form_Enter", __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            private static MyControl_Label fromLbl()
            {
                return (MyControl_Label)getInstance( "Form_Enter", __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            private static MyControl_Label nameToRenameLbl()
            {
                return (MyControl_Label)getInstance( "Form_Enter", __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            private static MyControl_Panel tooPnl()
            {
                return (MyControl_Panel)getInstance( "Form_Enter", __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            private static MyControl_Panel fromPnl()
            {
                return (MyControl_Panel)getInstance( "Form_Enter", __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            private static MyControl_Panel renameBorderPnl()
            {
                return (MyControl_Panel)getInstance( "Form_Enter", __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            private static MyControl_Panel newDirBorderPnl()
            {
                return (MyControl_Panel)getInstance( "Form_Enter", __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            private static MyControl_Panel newFileBorderPnl()
            {
                return (MyControl_Panel)getInstance( "Form_Enter", __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            private static MyControl_Button cancelBut()
            {
                return (MyControl_Button)getInstance( "Form_Enter", __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            private static MyControl_Panel verifyBorderPnl()
            {
                return (MyControl_Panel)getInstance( "Form_Enter", __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            private static MyControl_Panel verifyPnl()
            {
                return (MyControl_Panel)getInstance( "Form_Enter", __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            private static MyControl_Label verifyLbl()
            {
                return (MyControl_Label)getInstance( "Form_Enter", __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            private static MyControl_TextBox verifyTB()
            {
                return (MyControl_TextBox)getInstance( "Form_Enter", __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            private static MyControl_Button verifyBut()
            {
                return (MyControl_Button)getInstance( "Form_Enter", __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            private static MyControl_Panel rowsColsBorderPnl()
            {
                return (MyControl_Panel)getInstance( "Form_Enter", __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            private static MyControl_Panel rowsColsPnl()
            {
                return (MyControl_Panel)getInstance( "Form_Enter", __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            private static MyControl_TextBox cols_TB()
            {
                // The cols text box pairs with the cols_TB__focussed flag that OnFormOpen and
                // OnFormClose reset. This accessor itself neither reads nor sets that flag, so any
                // focus tracking has to be done by whatever calls it.
                return (MyControl_TextBox)getInstance( "Form_Enter", __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            private static MyControl_Label label1()
            {
                return (MyControl_Label)getInstance( "Form_Enter", __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            private static MyControl_Label RowsCol_Lbl()
            {
                return (MyControl_Label)getInstance( "Form_Enter", __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            private static MyControl_TextBox rows_TB()
            {
                // Like cols_TB, this only fetches the control. The matching rows_TB__focussed flag
                // is managed separately, in OnFormOpen and OnFormClose below.
                return (MyControl_TextBox)getInstance( "Form_Enter", __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            private static MyControl_Button createMatrix_But()
            {
                return (MyControl_Button)getInstance( "Form_Enter", __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            private static MyControl_Label rows_Lbl()
            {
                return (MyControl_Label)getInstance( "Form_Enter", __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            private static MyControl_Button keyboardBut()
            {
                return (MyControl_Button)getInstance( "Form_Enter", __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            private static MyControl_Panel nonKeyboardPnlBrdr()
            {
                return (MyControl_Panel)getInstance( "Form_Enter", __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            private static MyControl_Panel nonKeyboardPnl()
            {
                return (MyControl_Panel)getInstance( "Form_Enter", __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            private static MyControl_Button hamburgerBut()
            {
                return (MyControl_Button)getInstance( "Form_Enter", __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            private static MyControl_Label dirPathLbl()
            {
                return (MyControl_Label)getInstance( "Form_Enter", __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            private static MyControl_Label renamePathLbl()
            {
                return (MyControl_Label)getInstance( "Form_Enter", __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            private static MyControl_Label namePathLbl()
            {
                return (MyControl_Label)getInstance( "Form_Enter", __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            private static MyControl_Label verifyLbl2()
            {
                return (MyControl_Label)getInstance( "Form_Enter", __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            private static MyControl_Label verifyLbl1()
            {
                // verifyLbl1 through verifyLbl4 are declared out of numeric order. This has no
                // effect, because each accessor performs its own independent lookup and the order
                // of member declarations in a C# class does not change behaviour.
                return (MyControl_Label)getInstance( "Form_Enter", __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            private static MyControl_Label verifyLbl3()
            {
                return (MyControl_Label)getInstance( "Form_Enter", __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            private static MyControl_Label verifyLbl4()
            {
                return (MyControl_Label)getInstance( "Form_Enter", __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            private static MyControl_Button touchBehaviorBut()
            {
                return (MyControl_Button)getInstance( "Form_Enter", __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            private static MyControl_Panel delAcctPnlBdr()
            {
                return (MyControl_Panel)getInstance( "Form_Enter", __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            private static MyControl_Panel delAcctPnl()
            {
                return (MyControl_Panel)getInstance( "Form_Enter", __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            private static MyControl_Label delAcctLbl4()
            {
                return (MyControl_Label)getInstance( "Form_Enter", __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            private static MyControl_Label delAcctLbl3()
            {
                return (MyControl_Label)getInstance( "Form_Enter", __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            private static MyControl_Label delAcctLbl1()
            {
                return (MyControl_Label)getInstance( "Form_Enter", __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            private static MyControl_Label delAcctLbl2()
            {
                return (MyControl_Label)getInstance( "Form_Enter", __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            private static MyControl_Label delAcctLbl()
            {
                return (MyControl_Label)getInstance( "Form_Enter", __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            private static MyControl_TextBox delAcctTB()
            {
                return (MyControl_TextBox)getInstance( "Form_Enter", __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            private static MyControl_Button delAcctBut()
            {
                // Adding a control to this group means adding another method of exactly this
                // shape: a MyControl_ return type, the matching cast, and the same three arguments
                // passed to getInstance.
                return (MyControl_Button)getInstance( "Form_Enter", __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            // Class  Form_Enter  By src file parse and form defn - located whole or part in src file
            //
            /////////////////////////////
            public override MyControl_Panel mainPnl()
            {
                // Unlike the private accessors above, these overrides call getInstance without the
                // form name. The override keyword means MyFormType declares each of these members
                // as virtual or abstract, so base-class code that calls mainPnl() on a Form_Enter
                // lands here and receives this form's panel. These are instance methods, but the
                // ___inst name still resolves to the same shared member that the static accessors
                // use.
                return (MyControl_Panel)getInstance( __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            public override MyControl_Panel headerPnl()
            {
                return (MyControl_Panel)getInstance( __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            public override MyControl_Button backBut()
            {
                return (MyControl_Button)getInstance( __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            public override MyControl_Button forwardBut()
            {
                return (MyControl_Button)getInstance( __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            public override MyControl_Button iconBut()
            {
                return (MyControl_Button)getInstance( __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            public override MyControl_Button connectedBut()
            {
                return (MyControl_Button)getInstance( __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            public override MyControl_Button helpBut()
            {
                return (MyControl_Button)getInstance( __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            public override MyControl_Button tipsBut()
            {
                return (MyControl_Button)getInstance( __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            public override MyControl_Panel contentPnlBrdr()
            {
                return (MyControl_Panel)getInstance( __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            public override MyControl_Panel contentPnl()
            {
                return (MyControl_Panel)getInstance( __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            public override MyControl_Panel keyboardPnl()
            {
                return (MyControl_Panel)getInstance( __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            public override MyControl_BitMap keyboardPB()
            {
                // This is the only accessor cast to MyControl_BitMap; every other control in the
                // form is a panel, label, text box or button. Its return type is fixed by the
                // MyFormType member it overrides.
                return (MyControl_BitMap)getInstance( __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            public override MyControl_Panel draggablePnl()
            {
                return (MyControl_Panel)getInstance( __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            public override MyControl_Panel draggableInnerPnl()
            {
                return (MyControl_Panel)getInstance( __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            public override MyControl_Label draggableMsgLbl_1()
            {
                return (MyControl_Label)getInstance( __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            public override MyControl_Label draggableMsgLbl_2()
            {
                return (MyControl_Label)getInstance( __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            public override MyControl_Panel diagPnl()
            {
                return (MyControl_Panel)getInstance( __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            public override MyControl_Panel diagInnerPnl()
            {
                return (MyControl_Panel)getInstance( __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            public override MyControl_Label diagMsgLbl_1()
            {
                return (MyControl_Label)getInstance( __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            public override MyControl_Panel helpPnl()
            {
                return (MyControl_Panel)getInstance( __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            public override MyControl_Panel helpBorderPnl()
            {
                return (MyControl_Panel)getInstance( __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            public override MyControl_Panel helpInnerPnl()
            {
                return (MyControl_Panel)getInstance( __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            public override MyControl_Button helpContentsBut()
            {
                return (MyControl_Button)getInstance( __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            public override MyControl_Panel msgPnl()
            {
                return (MyControl_Panel)getInstance( __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            public override MyControl_Panel msgBorderPnl()
            {
                return (MyControl_Panel)getInstance( __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            public override MyControl_Panel msgInnerPnl()
            {
                return (MyControl_Panel)getInstance( __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            public override MyControl_Panel msgIcon()
            {
                // msgIcon is typed and cast as a panel. Because it overrides a MyFormType member,
                // its return type has to match the base declaration, or from C# 9 derive from it.
                // It cannot be switched to an unrelated control type in this method alone.
                return (MyControl_Panel)getInstance( __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            public override MyControl_Label msgLbl_5()
            {
                return (MyControl_Label)getInstance( __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            public override MyControl_Label msgLbl_4()
            {
                return (MyControl_Label)getInstance( __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            public override MyControl_Label msgLbl_3()
            {
                return (MyControl_Label)getInstance( __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            public override MyControl_Label msgLbl_2()
            {
                return (MyControl_Label)getInstance( __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            public override MyControl_Label msgLbl_1()
            {
                return (MyControl_Label)getInstance( __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            public override MyControl_Button msgCancelBut()
            {
                return (MyControl_Button)getInstance( __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            public override MyControl_Button msgOKBut()
            {
                return (MyControl_Button)getInstance( __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            public override MyControl_Button msgBut_1()
            {
                // msgBut_1 to msgBut_8 and msgCustomBut_0 to msgCustomBut_5 are each fetched by
                // their own call. Nothing is computed from the digit in the name, so each one is a
                // separate override with its own lookup.
                return (MyControl_Button)getInstance( __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            public override MyControl_Button msgBut_2()
            {
                return (MyControl_Button)getInstance( __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            public override MyControl_Button msgBut_3()
            {
                return (MyControl_Button)getInstance( __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            public override MyControl_Button msgBut_4()
            {
                return (MyControl_Button)getInstance( __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            public override MyControl_Button msgBut_5()
            {
                return (MyControl_Button)getInstance( __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            public override MyControl_Button msgBut_6()
            {
                return (MyControl_Button)getInstance( __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            public override MyControl_Button msgBut_7()
            {
                return (MyControl_Button)getInstance( __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            public override MyControl_Button msgBut_8()
            {
                return (MyControl_Button)getInstance( __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            public override MyControl_Button msgCustomBut_0()
            {
                return (MyControl_Button)getInstance( __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            public override MyControl_Button msgCustomBut_1()
            {
                return (MyControl_Button)getInstance( __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            public override MyControl_Button msgCustomBut_2()
            {
                return (MyControl_Button)getInstance( __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            public override MyControl_Button msgCustomBut_3()
            {
                return (MyControl_Button)getInstance( __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            public override MyControl_Button msgCustomBut_4()
            {
                return (MyControl_Button)getInstance( __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            public override MyControl_Button msgCustomBut_5()
            {
                // As with every override above, the lookup uses the shared ___inst value, so every
                // Form_Enter instance passes the same instance argument when asking for this
                // button.
                return (MyControl_Button)getInstance( __METHOD__(), ___inst );
            } // class control defn
            /////////////////////////////
            // Class  Form_Enter  Override of base
            //
            /////////////////////////////
            public override String getXmlStr()
            {
                // Returns the __xml_str__ member as it is. Callers holding only a MyFormType
                // reference reach this form's XML string through this override, so whatever
                // __xml_str__ holds is exactly what they receive for Form_Enter.
                return __xml_str__;
            } // class method
            /////////////////////////////
            public override void drdBackButtonPress( String indent )
            {
                // Forwards to BT_Clk__backBut with the caller's indent unchanged. A
                // drdBackButtonPress and any direct call of BT_Clk__backBut therefore run the same
                // code, and changes to back behaviour belong in that handler rather than here.
                BT_Clk__backBut( indent );
            } // class method
            /////////////////////////////
            public override void clearListSelections( String indent )
            {
            } // class method
            /////////////////////////////
            public override void OnFormClose( String indent )
            {
                // After a close, code that reads whichEnterForm sees enterForm.none until
                // something assigns a mode again. This stops a later opening from inheriting the
                // previous mode through this field.
                whichEnterForm = enterForm.none;
                // Each field is null-checked because a reference field that has never been
                // assigned holds null, and writing myText through it would throw
                // NullReferenceException. A null field skips only its own clearing step, and the
                // boxes after it are still cleared.
                if( _myRows_TB != null )
                {
                    // For example, if the rows box holds "3" when the form closes, its myText is
                    // set to "" here. The next opening that uses the same object then shows the
                    // box empty instead of carrying the old value over.
                    _myRows_TB.myText = "";
                }
                if( _myCols_TB != null )
                {
                    _myCols_TB.myText = "";
                }
                if( _myNewDir_TB != null )
                {
                    _myNewDir_TB.myText = "";
                }
                if( _myNewFile_TB != null )
                {
                    _myNewFile_TB.myText = "";
                }
                if( _myRename_TB != null )
                {
                    _myRename_TB.myText = "";
                }
                if( _myVerify_TB != null )
                {
                    // The verify box is cleared in the same guarded way as the others. Text
                    // entered there is therefore not carried into a later opening through this
                    // same object.
                    _myVerify_TB.myText = "";
                }

                // Both focus flags end up false on close. A later reader of rows_TB__focussed or
                // cols_TB__focussed therefore does not see a true value left over from the session
                // that just ended.
                rows_TB__focussed = false;
                cols_TB__focussed = false;
            } // class method
            /////////////////////////////
            public override void OnFormOpen( String indent )
            {
                // The flags are reset on open as well as on close. The form therefore starts with
                // neither box marked as focused, even if a flag was set to true after the last
                // close ran.
                rows_TB__focussed = false;
                cols_TB__focussed = false;

                // Builds the debug line from the "{0}{1}" composite format, which places the
                // caller's indent directly before NamedPtr with no separator, and hands the result
                // to MyDebug.DPrint. This runs after the flags are reset, and it has no effect on
                // form state.
                MyDebug.DPrint( Global.sprintf( "{0}{1}", indent, NamedPtr ) );
            } // class method
            /////////////////////////////
        } // class frm
    } // class MyForms
} // namespace
