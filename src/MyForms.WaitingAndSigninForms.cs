/*
 * Defines two screens of the form system and a lookup over a shared instance list.
 * InstanceName.find walks that list and returns the stored object whose form and name both match,
 * or null. Form_Waiting and Form_Signin each keep one instance, built on first request:
 * makeInstance creates it once and hands it to MyForms.StartBuildForm_Instance. After that, each
 * control accessor fetches its control by passing MyForms.__METHOD__ of the control name, together
 * with that instance, to MyForms.getInstance, and casts the result. Each form also carries an XML
 * string that lays out its nested panels and controls. Form_Waiting sizes its main panel, routes
 * click strings to static handlers and hands out non-repeating random grid values.
 */
namespace FenvaTra {
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using System.Drawing;
    using System.Windows.Forms;
    using DebugStuff;

    public partial class MyForms {
        //==============================================
        // Define a "instance name" entry.
        //==============================================
        public partial class InstanceName {
            //==============================================
            // find
            //==============================================
            static public object find(MyFormType theForm,
                                      string     instance_name) {
                // An empty list is reported by a debug print that always runs, unlike the found
                // and not-found messages below, which only print when MyForms.debug_instance_list
                // is set. The method then returns null at once without scanning.
                if ( list.Count == 0 ) {
                    MyDebug.DPrint( Global.sprintf( "List is empty: {0} ",
                                                    instance_name ) );
                    return null;
                }

                //----
                foreach( var x in list ) {
                    // An entry matches only when both its form, compared with ==, and its name
                    // equal the arguments, so the same name under two forms gives two separate
                    // entries. The scan stops at the first match, so if two entries share a form
                    // and a name, the one earlier in list order wins. Example: with entries
                    // (Form_Signin object, "loginBut") and (Form_Waiting object, "loginBut"),
                    // passing the Form_Waiting object returns the second entry's instance.
                    if ( x._myForm == theForm && x._name == instance_name ) {
                        // Tracing a hit costs a getControlName call, so it is gated on the debug
                        // flag rather than done on every lookup.
                        if ( MyForms.debug_instance_list ) {
                            // The trace names the matched instance through getControlName and the
                            // owning form through its Name property.
                            MyDebug.DPrint( Global.sprintf( "Instance found for '{0}'       x.myForm: {1}",
                                                            getControlName( x._instance ),
                                                            x._myForm.Name ) );
                        }

                        // The stored object is returned untyped, so the caller casts it to the
                        // control class it expects.
                        return x._instance;
                    }
                }

                // Reaching this point means no entry matched on both form and name. A miss is
                // traced with the eye-catcher print, and only when the debug flag is on.
                if ( MyForms.debug_instance_list ) {
                    MyDebug.DPrint_eyeCatcher( Global.sprintf( "Instance NOT found for '{0}'",
                                                               instance_name
                                               ) );
                }
                // The same null comes back for an empty list and for a miss, so a caller cannot
                // tell the two cases apart from the return value alone.
                return null;
            } // find

        } // class InstanceName

        //
        // All sub-sections
        //
        //==============================================
        // Form_Waiting
        //==============================================
        public class Form_Waiting : MyFormType {
            /// <summary>
            /// Holds the one Form_Waiting built by makeInstance and stays null until then. Every
            /// accessor below passes it to MyForms.getInstance, so an accessor called before
            /// makeInstance passes a null form.
            /// </summary>
            static Form_Waiting ___inst = null;

            /// <summary>
            /// Layout text handed out by getXmlStr, a chain of three Panels: mainPnl contains
            /// contentPnlBrdr, which contains contentPnl. Whether a lookup succeeds depends on the
            /// names registered for this form, so renaming a panel here means renaming its
            /// accessor's string too.
            /// </summary>
            static string __xml_str__ = "<class name=\"Form_Waiting\">" + 
                                        "   <class  type=\"Panel\" name=\"mainPnl\"                                  >" +
                                        "       <class  type=\"Panel\" name=\"contentPnlBrdr\"                       >" +
                                        "           <class  type=\"Panel\" name=\"contentPnl\"                       >" +
                                        "           </class>" +
                                        "       </class>" + 
                                        "   </class>" + 
                                        " </class>";

            //=============================
            //=============================
            public static Form_Waiting WaitingForm = null;

            /// <summary>
            /// Starts null. getUniqueRandomGridPt both reads and adds to it, so a list must be
            /// assigned before that method is first called. It keeps every value handed out so that
            /// later draws can skip them, and it is static, so all callers share one record.
            /// </summary>
            public static MyArrayList<int> uniqueGridYs = null;

            //===================================
            //===================================
            public static bool haveInstance() {
                // Once makeInstance has run this stays true: Form_Waiting is not partial, and
                // makeInstance is the only code that assigns ___inst.
                return ___inst != null;
            }//haveInstance

            public static void makeInstance(string indent) {
                // Repeated calls do nothing. The form is created and built only on the first call,
                // so indent from later calls is ignored.
                if ( ___inst == null ) {
                    // The new form is stored before StartBuildForm_Instance runs because the next
                    // call passes _this_, which reads ___inst. Swapping the two steps would hand
                    // the builder null.
                    ___inst = new MyForms.Form_Waiting();

                    MyForms.StartBuildForm_Instance(indent,
                                                    MyForms.Form_Waiting._this_,
                                                    true);
                }
            }//makeInstance
            /// <summary>
            /// Read-only access to the singleton for other code. It yields null before
            /// makeInstance, so callers that may run earlier should check haveInstance first.
            /// </summary>
            public static Form_Waiting _this_ {
                get {
                    return ___inst;
                }
            }

            //===================================
            // Class constructor
            //===================================
            public Form_Waiting() : base( eForms.eForm_Waiting ) {
            }

            #region "-none- AUTOMATIC"

            //=====================================================
            // mainPnl
            //=====================================================
            public override MyControl_Panel mainPnl() {
                // Each accessor in this region follows one pattern: look up the object registered
                // under MyForms.__METHOD__ of the control name for the Form_Waiting singleton,
                // then cast it. If the registered object has another type, the cast throws
                // InvalidCastException. Because these are overrides, shared code holding a
                // MyFormType reference to this form reaches these lookups.
                return (MyControl_Panel)MyForms.getInstance( MyForms.__METHOD__( "mainPnl" ),
                                                             MyForms.Form_Waiting._this_ );
            }

            //=====================================================
            // headerPnl
            //=====================================================
            public override MyControl_Panel headerPnl() {
                // Overrides the MyFormType member, so code that asks any form for its header panel
                // gets this form's registered control when the form is Form_Waiting.
                return (MyControl_Panel)MyForms.getInstance( MyForms.__METHOD__( "headerPnl" ),
                                                             MyForms.Form_Waiting._this_ );
            }

            //=====================================================
            // backBut
            //=====================================================
            public override MyControl_Button backBut() {
                // Uses _this_ rather than this, so the lookup always names the singleton even when
                // called on another Form_Waiting object made through the public constructor.
                return (MyControl_Button)MyForms.getInstance( MyForms.__METHOD__( "backBut" ),
                                                              MyForms.Form_Waiting._this_ );
            }

            //=====================================================
            // forwardBut
            //=====================================================
            public override MyControl_Button forwardBut() {
                // Same lookup pattern, but cast to MyControl_Button; a panel or label registered
                // under this name would make the cast throw.
                return (MyControl_Button)MyForms.getInstance( MyForms.__METHOD__( "forwardBut" ),
                                                              MyForms.Form_Waiting._this_ );
            }

            //=====================================================
            // iconBut
            //=====================================================
            public override MyControl_Button iconBut() {
                // The string passed through __METHOD__ must match the registered control name
                // exactly, so this literal changes together with any rename of the control.
                return (MyControl_Button)MyForms.getInstance( MyForms.__METHOD__( "iconBut" ),
                                                             MyForms.Form_Waiting._this_ );
            }

            //=====================================================
            // connectedBut
            //=====================================================
            public override MyControl_Button connectedBut() {
                // Lookup for the singleton's connected button; the result is not cached, so each
                // call repeats the getInstance search.
                return (MyControl_Button)MyForms.getInstance( MyForms.__METHOD__( "connectedBut" ),
                                                              MyForms.Form_Waiting._this_ );
            }

            //=====================================================
            // helpBut
            //=====================================================
            public override MyControl_Button helpBut() {
                // Lookup under the help button's name; callers receive whatever getInstance
                // returns for this form and name.
                return (MyControl_Button)MyForms.getInstance( MyForms.__METHOD__( "helpBut" ),
                                                             MyForms.Form_Waiting._this_ );
            }

            //=====================================================
            // tipsBut
            //=====================================================
            public override MyControl_Button tipsBut() {
                // Like the other buttons, resolved at call time rather than stored in a field, so
                // it reflects the current registration.
                return (MyControl_Button)MyForms.getInstance( MyForms.__METHOD__( "tipsBut" ),
                                                             MyForms.Form_Waiting._this_ );
            }

            //=====================================================
            // contentPnlBrdr
            //=====================================================
            public override MyControl_Panel contentPnlBrdr() {
                // The border panel that __xml_str__ places directly under mainPnl and around
                // contentPnl; CalcFormSizes hides it through _myContentPnlBrdr.
                return (MyControl_Panel)MyForms.getInstance( MyForms.__METHOD__( "contentPnlBrdr" ),
                                                             MyForms.Form_Waiting._this_ );
            }

            //=====================================================
            // contentPnl
            //=====================================================
            public override MyControl_Panel contentPnl() {
                // The innermost panel declared in __xml_str__, nested inside contentPnlBrdr.
                return (MyControl_Panel)MyForms.getInstance( MyForms.__METHOD__( "contentPnl" ),
                                                             MyForms.Form_Waiting._this_ );
            }

            //=====================================================
            // keyboardPnl
            //=====================================================
            public override MyControl_Panel keyboardPnl() {
                // Keyboard panel lookup; MyForms.SetKeyboard, reached through SetKeyboard below,
                // receives this whole form rather than this panel.
                return (MyControl_Panel)MyForms.getInstance( MyForms.__METHOD__( "keyboardPnl" ),
                                                             MyForms.Form_Waiting._this_ );
            }

            //=====================================================
            // keyboardPB
            //=====================================================
            public override MyControl_BitMap keyboardPB() {
                // Cast to MyControl_BitMap rather than a panel, label or button type, so the
                // registered object must be a bitmap control.
                return (MyControl_BitMap)MyForms.getInstance( MyForms.__METHOD__( "keyboardPB" ),
                                                              MyForms.Form_Waiting._this_ );
            }

            //=====================================================
            // draggablePnl
            //=====================================================
            public override MyControl_Panel draggablePnl() {
                // Draggable panel lookup, cast to MyControl_Panel like the other container
                // accessors.
                return (MyControl_Panel)MyForms.getInstance( MyForms.__METHOD__( "draggablePnl" ),
                                                             MyForms.Form_Waiting._this_ );
            }

            //=====================================================
            // draggableInnerPnl
            //=====================================================
            public override MyControl_Panel draggableInnerPnl() {
                // Inner draggable panel, resolved the same way on every call.
                return (MyControl_Panel)MyForms.getInstance( MyForms.__METHOD__( "draggableInnerPnl" ),
                                                             MyForms.Form_Waiting._this_ );
            }

            //=====================================================
            // draggableMsgLbl_1
            //=====================================================
            public override MyControl_Label draggableMsgLbl_1() {
                // Cast to MyControl_Label, so a button or panel stored under this name would make
                // the cast throw.
                return (MyControl_Label)MyForms.getInstance( MyForms.__METHOD__( "draggableMsgLbl_1" ),
                                                             MyForms.Form_Waiting._this_ );
            }

            //=====================================================
            // draggableMsgLbl_2
            //=====================================================
            public override MyControl_Label draggableMsgLbl_2() {
                // Second draggable message label; the trailing number is part of the name string
                // and must match exactly.
                return (MyControl_Label)MyForms.getInstance( MyForms.__METHOD__( "draggableMsgLbl_2" ),
                                                             MyForms.Form_Waiting._this_ );
            }

            //=====================================================
            // diagPnl
            //=====================================================
            public override MyControl_Panel diagPnl() {
                // Diagnostic panel lookup; InitDiag on this form has an empty body, so nothing
                // here fills it.
                return (MyControl_Panel)MyForms.getInstance( MyForms.__METHOD__( "diagPnl" ),
                                                             MyForms.Form_Waiting._this_ );
            }

            //=====================================================
            // diagInnerPnl
            //=====================================================
            public override MyControl_Panel diagInnerPnl() {
                // Inner diagnostic panel lookup, cast to MyControl_Panel.
                return (MyControl_Panel)MyForms.getInstance( MyForms.__METHOD__( "diagInnerPnl" ),
                                                             MyForms.Form_Waiting._this_ );
            }

            //=====================================================
            // diagMsgLbl_1
            //=====================================================
            public override MyControl_Label diagMsgLbl_1() {
                // Diagnostic message label lookup, cast to MyControl_Label.
                return (MyControl_Label)MyForms.getInstance( MyForms.__METHOD__( "diagMsgLbl_1" ),
                                                             MyForms.Form_Waiting._this_ );
            }

            //=====================================================
            // helpPnl
            //=====================================================
            public override MyControl_Panel helpPnl() {
                // Help panel lookup for the singleton.
                return (MyControl_Panel)MyForms.getInstance( MyForms.__METHOD__( "helpPnl" ),
                                                             MyForms.Form_Waiting._this_ );
            }

            //=====================================================
            // helpBorderPnl
            //=====================================================
            public override MyControl_Panel helpBorderPnl() {
                // Help border panel lookup, cast to MyControl_Panel.
                return (MyControl_Panel)MyForms.getInstance( MyForms.__METHOD__( "helpBorderPnl" ),
                                                             MyForms.Form_Waiting._this_ );
            }

            //=====================================================
            // helpInnerPnl
            //=====================================================
            public override MyControl_Panel helpInnerPnl() {
                // Inner help panel lookup.
                return (MyControl_Panel)MyForms.getInstance( MyForms.__METHOD__( "helpInnerPnl" ),
                                                             MyForms.Form_Waiting._this_ );
            }

            //=====================================================
            // helpContentsBut
            //=====================================================
            public override MyControl_Button helpContentsBut() {
                // Help contents button lookup, cast to MyControl_Button.
                return (MyControl_Button)MyForms.getInstance( MyForms.__METHOD__( "helpContentsBut" ),
                                                              MyForms.Form_Waiting._this_ );
            }

            //=====================================================
            // msgPnl
            //=====================================================
            public override MyControl_Panel msgPnl() {
                // Message panel lookup; setMsg and clrMsg on this form have empty bodies and do
                // not touch it.
                return (MyControl_Panel)MyForms.getInstance( MyForms.__METHOD__( "msgPnl" ),
                                                             MyForms.Form_Waiting._this_ );
            }

            //=====================================================
            // msgBorderPnl
            //=====================================================
            public override MyControl_Panel msgBorderPnl() {
                // Message border panel lookup.
                return (MyControl_Panel)MyForms.getInstance( MyForms.__METHOD__( "msgBorderPnl" ),
                                                             MyForms.Form_Waiting._this_ );
            }

            //=====================================================
            // msgInnerPnl
            //=====================================================
            public override MyControl_Panel msgInnerPnl() {
                // Inner message panel lookup.
                return (MyControl_Panel)MyForms.getInstance( MyForms.__METHOD__( "msgInnerPnl" ),
                                                             MyForms.Form_Waiting._this_ );
            }

            //=====================================================
            // msgIcon
            //=====================================================
            public override MyControl_Panel msgIcon() {
                // Cast to MyControl_Panel, so the object registered under this name must be a
                // panel type whatever the name suggests.
                return (MyControl_Panel)MyForms.getInstance( MyForms.__METHOD__( "msgIcon" ),
                                                             MyForms.Form_Waiting._this_ );
            }

            //=====================================================
            // msgLbl_5
            //=====================================================
            public override MyControl_Label msgLbl_5() {
                // The message labels run from msgLbl_5 down to msgLbl_1 in this region; each has
                // its own name string and lookup.
                return (MyControl_Label)MyForms.getInstance( MyForms.__METHOD__( "msgLbl_5" ),
                                                             MyForms.Form_Waiting._this_ );
            }

            //=====================================================
            // msgLbl_4
            //=====================================================
            public override MyControl_Label msgLbl_4() {
                return (MyControl_Label)MyForms.getInstance( MyForms.__METHOD__( "msgLbl_4" ),
                                                             MyForms.Form_Waiting._this_ );
            }

            //=====================================================
            // msgLbl_3
            //=====================================================
            public override MyControl_Label msgLbl_3() {
                return (MyControl_Label)MyForms.getInstance( MyForms.__METHOD__( "msgLbl_3" ),
                                                             MyForms.Form_Waiting._this_ );
            }

            //=====================================================
            // msgLbl_2
            //=====================================================
            public override MyControl_Label msgLbl_2() {
                return (MyControl_Label)MyForms.getInstance( MyForms.__METHOD__( "msgLbl_2" ),
                                                             MyForms.Form_Waiting._this_ );
            }

            //=====================================================
            // msgLbl_1
            //=====================================================
            public override MyControl_Label msgLbl_1() {
                // Lowest-numbered message label; same lookup and cast as the others.
                return (MyControl_Label)MyForms.getInstance( MyForms.__METHOD__( "msgLbl_1" ),
                                                             MyForms.Form_Waiting._this_ );
            }

            //=====================================================
            // msgCancelBut
            //=====================================================
            public override MyControl_Button msgCancelBut() {
                // Cancel button lookup in the message area, cast to MyControl_Button.
                return (MyControl_Button)MyForms.getInstance( MyForms.__METHOD__( "msgCancelBut" ),
                                                              MyForms.Form_Waiting._this_ );
            }

            //=====================================================
            // msgOKBut
            //=====================================================
            public override MyControl_Button msgOKBut() {
                // OK button lookup in the message area.
                return (MyControl_Button)MyForms.getInstance( MyForms.__METHOD__( "msgOKBut" ),
                                                              MyForms.Form_Waiting._this_ );
            }

            //=====================================================
            // msgBut_1
            //=====================================================
            public override MyControl_Button msgBut_1() {
                // The numbered message buttons run from msgBut_1 to msgBut_8, each with its own
                // name string.
                return (MyControl_Button)MyForms.getInstance( MyForms.__METHOD__( "msgBut_1" ),
                                                              MyForms.Form_Waiting._this_ );
            }

            //=====================================================
            // msgBut_2
            //=====================================================
            public override MyControl_Button msgBut_2() {
                return (MyControl_Button)MyForms.getInstance( MyForms.__METHOD__( "msgBut_2" ),
                                                              MyForms.Form_Waiting._this_ );
            }

            //=====================================================
            // msgBut_3
            //=====================================================
            public override MyControl_Button msgBut_3() {
                return (MyControl_Button)MyForms.getInstance( MyForms.__METHOD__( "msgBut_3" ),
                                                              MyForms.Form_Waiting._this_ );
            }

            //=====================================================
            // msgBut_4
            //=====================================================
            public override MyControl_Button msgBut_4() {
                return (MyControl_Button)MyForms.getInstance( MyForms.__METHOD__( "msgBut_4" ),
                                                              MyForms.Form_Waiting._this_ );
            }

            //=====================================================
            // msgBut_5
            //=====================================================
            public override MyControl_Button msgBut_5() {
                return (MyControl_Button)MyForms.getInstance( MyForms.__METHOD__( "msgBut_5" ),
                                                              MyForms.Form_Waiting._this_ );
            }

            //=====================================================
            // msgBut_6
            //=====================================================
            public override MyControl_Button msgBut_6() {
                return (MyControl_Button)MyForms.getInstance( MyForms.__METHOD__( "msgBut_6" ),
                                                              MyForms.Form_Waiting._this_ );
            }

            //=====================================================
            // msgBut_7
            //=====================================================
            public override MyControl_Button msgBut_7() {
                return (MyControl_Button)MyForms.getInstance( MyForms.__METHOD__( "msgBut_7" ),
                                                              MyForms.Form_Waiting._this_ );
            }

            //=====================================================
            // msgBut_8
            //=====================================================
            public override MyControl_Button msgBut_8() {
                // Last numbered message button.
                return (MyControl_Button)MyForms.getInstance( MyForms.__METHOD__( "msgBut_8" ),
                                                              MyForms.Form_Waiting._this_ );
            }

            //=====================================================
            // msgCustomBut_0
            //=====================================================
            public override MyControl_Button msgCustomBut_0() {
                // The custom buttons are numbered from 0 to 5, unlike msgBut, which starts at 1,
                // so loops over either set need their own bounds.
                return (MyControl_Button)MyForms.getInstance( MyForms.__METHOD__( "msgCustomBut_0" ),
                                                              MyForms.Form_Waiting._this_ );
            }

            //=====================================================
            // msgCustomBut_1
            //=====================================================
            public override MyControl_Button msgCustomBut_1() {
                return (MyControl_Button)MyForms.getInstance( MyForms.__METHOD__( "msgCustomBut_1" ),
                                                              MyForms.Form_Waiting._this_ );
            }

            //=====================================================
            // msgCustomBut_2
            //=====================================================
            public override MyControl_Button msgCustomBut_2() {
                return (MyControl_Button)MyForms.getInstance( MyForms.__METHOD__( "msgCustomBut_2" ),
                                                              MyForms.Form_Waiting._this_ );
            }

            //=====================================================
            // msgCustomBut_3
            //=====================================================
            public override MyControl_Button msgCustomBut_3() {
                return (MyControl_Button)MyForms.getInstance( MyForms.__METHOD__( "msgCustomBut_3" ),
                                                              MyForms.Form_Waiting._this_ );
            }

            //=====================================================
            // msgCustomBut_4
            //=====================================================
            public override MyControl_Button msgCustomBut_4() {
                return (MyControl_Button)MyForms.getInstance( MyForms.__METHOD__( "msgCustomBut_4" ),
                                                              MyForms.Form_Waiting._this_ );
            }

            //=====================================================
            // msgCustomBut_5
            //=====================================================
            public override MyControl_Button msgCustomBut_5() {
                // Last custom button.
                return (MyControl_Button)MyForms.getInstance( MyForms.__METHOD__( "msgCustomBut_5" ),
                                                              MyForms.Form_Waiting._this_ );
            }


            #endregion "_RES_ AUTOMATIC"

            //===================================
            // getXmlStr
            //===================================
            public override string getXmlStr() {
                // Returns the same static string on every call, so all Form_Waiting objects share
                // one layout description.
                return __xml_str__;
            } // getXmlStr

            //=====================================================
            // InitDiag
            //=====================================================
            public override void InitDiag( string indent ) {
            } // InitDiag

            delegate bool SetRefreshCallback();

            //===================================
            // setMsg
            //===================================
            public void setMsg( string msg ) { }

            //===================================
            // clrMsg
            //===================================
            public void clrMsg() { }

            //============================================================
            // TurnOff_WaitingMsg
            //============================================================
            public static void TurnOff_WaitingMsg() {
                // When WaitingForm is null nothing happens. WaitingForm is a separate static from
                // ___inst, so this check does not look at the singleton.
                if ( Form_Waiting.WaitingForm != null ) {
                    // Traces where the call came from before the form is closed.
                    MyDebug.DPrint_whereFrom( Global.sprintf( "{0}here",
                                                              ""
                                                              ) );

                    // CloseForm_DoPop receives the form's theType, not the object, with a fixed
                    // two-space indent. WaitingForm is not set back to null in this method.
                    CloseForm_DoPop( "  ",
                                     Form_Waiting.WaitingForm.theType
                                     );
                }
            } // TurnOff_WaitingMsg

            //===================================
            // SetKeyboard
            //===================================
            public override void SetKeyboard( string indent,
                                              bool   on_off ) {
                // Hands the work to the shared MyForms.SetKeyboard, passing this form object, not
                // the singleton, along with the on/off flag.
                MyForms.SetKeyboard( indent,
                                     this,
                                     on_off );
            } // SetKeyboard

            //=====================================================
            // CalcFormSizes
            //=====================================================
            public override void CalcFormSizes( string indent,
                                                int    y_offset ) {
                // The whole layout pass sits in one try. Any exception is passed to
                // Global.DumpException with the indent and not rethrown, so the caller sees a
                // normal return, and assignments made before the failure stay in place.
                try {
                    // Called before _myMainPnl and _myContentPnlBrdr are read below, with null as
                    // the second argument.
                    loadCommonControlPtrs( indent,
                                           null );

                    // Only the two out flags are used; the bool result of HasForcedLayout is
                    // discarded. For this form both flags come from defaultForcedLayout.
                    bool forceToPortrait, forceToLandscape;
                    HasForcedLayout( out forceToPortrait,
                                     out forceToLandscape );

                    // With no main panel there is nothing to size, so the method leaves before
                    // setting the rectangle, the content border or the colour.
                    if ( _myMainPnl == null ) {
                        return;
                    }

                    // The main panel rectangle comes from the shared MyFormType.getRect_MainPnl,
                    // which receives the forced portrait and landscape flags, so a forced
                    // orientation shapes the panel.
                    _myMainPnl.myRect = MyFormType.getRect_MainPnl(
                            indent,
                            null,
                            forceToPortrait,
                            forceToLandscape );

                    // The content border is made invisible on every size calculation, with an
                    // empty string as the third argument.
                    _myContentPnlBrdr.setVisible( indent,
                                                  false,
                                                  "" );

                    MyRectangle R = MyFormType.centerControl(
                            indent,
                            new MySize( _myMainPnl.myW,
                                        _myMainPnl.myH - SysConst.kHeaderPanel_H ),
                            _myMainPnl.myRect.ToSize()
                            );

                    R.Y = SysConst.kHeaderPanel_H;

                    // Traces the new rectangle with the panel's width and height, for checking the
                    // result of getRect_MainPnl.
                    MyDebug.DPrint(
                            Global.sprintf(
                                    "{0}_myMainPnl.myRect: {1}         main: {2}:{3}",
                                    indent,
                                    _myMainPnl.myRect.ToString(),
                                    _myMainPnl.myW,
                                    _myMainPnl.myH
                                    ) );

                    // Set last, so an exception earlier in the try leaves the back colour as it
                    // was.
                    _myMainPnl.myBackColor = SysConst.kDef_HeaderPnl_BackColor;

                } catch ( Exception ex ) {
                    Global.DumpException( ex, indent );
                }
            } // CalcFormSizes

            /// <summary>
            /// Draws with rand.Next(min, max), which covers min up to max - 1, so the range holds
            /// max - min values. Example: min 10 and max 13 give the candidates 10, 11 and 12. A
            /// new value is added to uniqueGridYs so that later calls avoid it. min greater than
            /// max makes Random.Next throw ArgumentOutOfRangeException.
            /// </summary>
            public static int getUniqueRandomGridPt( System.Random rand,
                                                     int           min,
                                                     int           max ) {
                int pickme;

                // After a value already in the list is drawn, the loop draws again; the first
                // unused value drawn is added and ends the loop at once.
                do {
                    pickme = rand.Next( min, max );
                    // Membership is checked against every value recorded so far, from any earlier
                    // call and any earlier range.
                    if ( !uniqueGridYs.Contains( pickme ) ) {
                        uniqueGridYs.Add( pickme );
                        break;
                    }
                } while ( uniqueGridYs.Count < ( max - min ) );

                // After a miss, the loop ends once the list holds at least max - min entries, and
                // the last drawn value is returned even though it was handed out before; it is not
                // added again. Example: min 0 and max 2, with the list holding 0 and 1: a draw of
                // 1 is a repeat, Count 2 is not below 2, so 1 is returned. Values left from other
                // ranges also count toward Count, so the loop can stop before every value in this
                // range is used. With min equal to max, Next returns min and that value is
                // returned after one draw.
                return pickme;
            } // getUniqueRandomGridPt

            //===================================
            // clearListSelections
            //===================================
            public override void clearListSelections( string indent ) {
            } // clearListSelections

            //===================================
            // OnFormClose
            //===================================
            public override void OnFormClose( string indent ) {
            } // OnFormClose

            //===================================
            // OnFormOpen
            //===================================
            public override void OnFormOpen( string indent ) {
                // Opening does nothing beyond tracing NamedPtr after the indent.
                MyDebug.DPrint( Global.sprintf( "{0}{1}",
                                                indent,
                                                NamedPtr
                                                ) );
            } // OnFormOpen

            //===================================
            // futureMethod_0
            //===================================
            public override void futureMethod_0( string indent ) {
            } // futureMethod_0

            //=====================================================
            // get_myHamburgerBut
            //=====================================================
            public override MyControl_Button get_myHamburgerBut() {
                // Returns null rather than looking anything up, so callers get no hamburger button
                // for this form and must check before using the result.
                return null;
            } // get_myHamburgerBut

            //===================================
            // doOnSelected
            //===================================
            public override void doOnSelected( string        indent,
                                               MyControl_ListView list,
                                               int           row ) {
            } // doOnSelected

            //===================================
            // doConnected
            //===================================
            public override void doConnected( string indent,
                                              bool   connected ) {
            } // doConnected

            //===================================
            // doReopenStuff
            //===================================
            public override void doReopenStuff( string indent,
                                                bool   alternate ) {
            } // doReopenStuff

            //=====================================================
            // doScrollWheel
            //=====================================================
            public override void doScrollWheel( string indent,
                                                int    delta ) {
            } // doScrollWheel

            //=====================================================
            // drdBackButtonPress
            //=====================================================
            public override void drdBackButtonPress( string indent ) {
            } // drdBackButtonPress

            //=====================================================
            // DumpMe
            //=====================================================
            public override void DumpMe( string indent ) {
            } // DumpMe

            //===================================
            // getExtraHelpStk
            //===================================
            public override void getExtraHelpStk( string                   indent,
                                                  MyLinkedList<HelpInfo> help_list ) {
            } // getExtraHelpStk

            //=====================================================
            // FixLayoutOrder
            //=====================================================
            public override void FixLayoutOrder( string indent ) {
                // Unlike CalcFormSizes, this method has no try/catch, so an exception in these
                // first steps reaches the caller.
                loadCommonControlPtrs( indent,
                                       null );

                // Trace markers A.0 and A.1 bracket the centering step and use NamedPtr, not
                // indent, as the prefix.
                MyDebug.DPrint( Global.sprintf( "{0} A.0",
                                                NamedPtr
                                                ) );
                MyRectangle R = null;
                // Centres a size equal to the main panel's full width and height within the main
                // rectangle's size.
                R = MyFormType.centerControl( indent,
                                              new MySize( _myMainPnl.myW,
                                                          _myMainPnl.myH ),
                                              _myMainPnl.myRect.ToSize()
                                              );

                R.Y = 80;

                MyDebug.DPrint( Global.sprintf( "{0} A.1",
                                                NamedPtr
                                                ) );
                // Finishes with a full size calculation at y offset 0. CalcFormSizes calls
                // loadCommonControlPtrs again and catches its own exceptions.
                CalcFormSizes( indent,
                               0
                               );
            } // FixLayoutOrder

            //=====================================================
            // HasForcedLayout
            //=====================================================
            public override bool HasForcedLayout( out bool forceToPortrait,
                                                  out bool forceToLandscape ) {
                // Hands off to the shared defaultForcedLayout, so this form sets no orientation of
                // its own; both out flags and the result come from there.
                return defaultForcedLayout( out forceToPortrait,
                                            out forceToLandscape );
            } // HasForcedLayout

            //=====================================================
            // ProcessKey
            //=====================================================
            public override bool ProcessKey( string   indent,
                                             APP.MyToDo td ) {
                // No key is handled here: false is returned whatever td holds.
                return false;
            } // ProcessKey

            //=====================================================
            // refreshMe
            //=====================================================
            public override void refreshMe( string indent ) {
                // Traces the Name of the object the call was made on.
                MyDebug.DPrint( Global.sprintf( "{0}{1} ",
                                                indent,
                                                Name ) );

                // Refreshes ___inst, the singleton, rather than this. The ?. skips the call when
                // no instance has been built yet.
                ___inst?.baseMyRefresh( indent );
            } // refreshMe

            //=====================================================
            // BUTTONS
            //=====================================================

            //=====================================================
            // BT_Clk__testBut
            //=====================================================
            public static void BT_Clk__testBut( string indent ) {
                // The test button starts a bug report through APP.m_CreateBugReport with a null
                // argument.
                APP.m_CreateBugReport( null );

            } // BT_Clk__testBut

            //=====================================================
            // PN_Clk__contentPnl
            //=====================================================
            public static void PN_Clk__contentPnl( string indent ) {
            } // PN_Clk__contentPnl

            //=====================================================
            // PN_Clk__iconWait1
            //=====================================================
            public static void PN_Clk__iconWait1( string indent ) {
            } // PN_Clk__iconWait1

            //=====================================================
            // PN_Clk__mainPnl
            //=====================================================
            public static void PN_Clk__mainPnl( string indent ) {
            } // PN_Clk__mainPnl

            //=====================================================
            // Click_Handler
            //=====================================================
            public override bool Click_Handler( string indent,
                                                string method_str ) {
                // Starts true, so every listed case reports the string as handled; only the
                // default branch turns it false.
                bool retb = true;

                // Every click string is traced before matching, including ones this form ignores.
                MyDebug.DPrint( Global.sprintf( "{0} method_str:  {1}  ",
                                                indent,
                                                method_str
                                                ) );

                // Matching compares the whole string exactly and is case-sensitive. Example:
                // "Form_Waiting_PN_Clk__mainPnl" calls PN_Clk__mainPnl and returns true, while
                // "Form_Waiting_PN_Clk__other" returns false. A null method_str matches no case
                // and falls to default.
                switch ( method_str ) {
                    case "Form_Waiting_BT_Clk__testBut":
                        // Of the routed handlers, only this one does work; the three PN_Clk
                        // handlers have empty bodies.
                        BT_Clk__testBut( indent );
                        break;

                    case "Form_Waiting_PN_Clk__contentPnl":
                        PN_Clk__contentPnl( indent );
                        break;
                    case "Form_Waiting_PN_Clk__iconWait1":
                        PN_Clk__iconWait1( indent );
                        break;
                    case "Form_Waiting_PN_Clk__mainPnl":
                        PN_Clk__mainPnl( indent );
                        break;
                    // The focus and unfocus strings for the text boxes fall through to a bare
                    // break, so they count as handled (true) with no action.
                    case "Form_Waiting_TB_Foc__PassTB":
                    case "Form_Waiting_TB_Foc__UserTB":

                    case "Form_Waiting_TB_Unfoc__PassTB":
                    case "Form_Waiting_TB_Unfoc__UserTB":

                    // Two Form_Home strings are also accepted here and return true with no action,
                    // so this form claims them before any other handler sees them.
                    case "Form_Home_TB_Foc__saveAsTB":
                    case "Form_Home_TB_Unfoc__PassTB":

                        break;
                    default:
                        // Unmatched strings return false, so the caller learns that this form did
                        // not handle the click.
                        retb = false;
                        break;
                } // switch

                return retb;
            }           //Click_Handler
        } // Form_Waiting -- CLASS

        //
        // All sub-sections
        //
        //==============================================
        // Form_Signin
        //==============================================
        public partial class Form_Signin : MyFormType {
            /// <summary>
            /// Holds the one sign-in form, as ___inst does in Form_Waiting. Form_Signin is partial,
            /// so other parts of the class can reach this private field as well.
            /// </summary>
            static Form_Signin ___inst = null;

            /// <summary>
            /// Layout of the sign-in form. mainPnl holds contentPnlBrdr and headerPnl.
            /// contentPnlBrdr wraps contentPnl, which holds nonKeyboardPnlBrdr and keyboardPnl with
            /// keyboardPB. nonKeyboardPnl carries three bordered groups: signingInPnl with
            /// progLbl_3 to progLbl_1; buttonPnl with the login, offline, create-account, reset,
            /// admin and label controls; and textBoxPnl with passPnl, userPnl, rememberCB and
            /// titleLbl. Attributes give text, icon names, pw on PassTB and chk_box on rememberCB.
            /// </summary>
            static string __xml_str__ = "<class name=\"Form_Signin\">" +
                                        "   <class  type=\"Panel\" name=\"mainPnl\"                                  >" +
                                        "       <class  type=\"Panel\" name=\"contentPnlBrdr\"                       >" +
                                        "           <class  type=\"Panel\" name=\"contentPnl\"                       >" +
                                        "               <class  type=\"Panel\" name=\"nonKeyboardPnlBrdr\"           >" +
                                        "                   <class  type=\"Panel\" name=\"nonKeyboardPnl\"           >" +
                                        "                       <class  type=\"Panel\" name=\"signingInPnlBdr\"      >" +
                                        "                           <class  type=\"Panel\" name=\"signingInPnl\"     >" +
                                        "                               <class  type=\"Label\" name=\"progLbl_3\"    text=\"progress 3\" ></class>" +
                                        "                               <class  type=\"Label\" name=\"progLbl_2\"    text=\"progress 2\" ></class>" +
                                        "                               <class  type=\"Label\" name=\"progLbl_1\"    text=\"Signing In\" ></class>" +
                                        "                           </class>" +
                                        "                       </class>" +
                                        "                       <class  type=\"Panel\" name=\"buttonPnlBdr\"         >" +
                                        "                           <class  type=\"Panel\" name=\"buttonPnl\"        >" +
                                        "                               <class  type=\"Label\" name=\"timeLeftLbl\"  text=\"rev\" ></class>" +
                                        "                               <class  type=\"Label\" name=\"revLbl\"       text=\"rev\" ></class>" +
                                        "                               <class  type=\"Button\" name=\"adminBut3\"   text=\"Admin3\" ></class>" +
                                        "                               <class  type=\"Button\" name=\"adminBut2\"   text=\"Admin2\" ></class>" +
                                        "                               <class  type=\"Button\" name=\"adminBut1\"   text=\"Admin1\" ></class>" +
                                        "                               <class  type=\"Label\" name=\"Lbl_3\"        text=\"Label 3\" ></class>" +
                                        "                               <class  type=\"Label\" name=\"Lbl_2\"        text=\"Label 2\" ></class>" +
                                        "                               <class  type=\"Label\" name=\"Lbl_1\"        text=\"Label 1\" ></class>" +
                                        "                               <class  type=\"Button\" name=\"resetPassBut\"  text=\"Reset Password\" ></class>" +
                                        "                               <class  type=\"Button\" name=\"createAcctBut\"  text=\"Create Account\" ></class>" +
                                        "                               <class  type=\"Button\" name=\"offlineBut\"  text=\"Offline Signin\" ></class>" +
                                        "                               <class  type=\"Button\" name=\"loginBut\"    text=\"Login\" ></class>" +
                                        "                           </class>" +
                                        "                       </class>" +
                                        "                       <class  type=\"Panel\" name=\"textBoxPnlBdr\"        >" +
                                        "                           <class  type=\"Panel\" name=\"textBoxPnl\"       >" +
                                        "                               <class  type=\"Panel\" name=\"passPnl\"      >" +
                                        "                                   <class  type=\"Label\" name=\"passLbl\"  text=\"Password:\" ></class>" +
                                        "                                   <class  type=\"TextBox\" name=\"PassTB\"  pw=\"true\" ></class>" +
                                        "                                   <class  type=\"Button\" name=\"showPWBut\"  icon=\"eye\" ></class>" +
                                        "                               </class>" +
                                        "                               <class  type=\"Panel\" name=\"userPnl\"      >" +
                                        "                                   <class  type=\"Label\" name=\"userLbl\"  text=\"userLbl\" ></class>" +
                                        "                                   <class  type=\"TextBox\" name=\"UserTB\"  ></class>" +
                                        "                               </class>" +
                                        "                               <class  type=\"Button\" name=\"rememberCB\"  text=\"Remember Me\" chk_box=\"True\" ></class>" +
                                        "                               <class  type=\"Label\" name=\"titleLbl\"     text=\"Sign In\" ></class>" +
                                        "                           </class>" +
                                        "                       </class>" +
                                        "                   </class>" +
                                        "               </class>" +
                                        "               <class  type=\"Panel\" name=\"keyboardPnl\"                  >" +
                                        "                   <class  type=\"BitMap\" name=\"keyboardPB\"              ></class>" +
                                        "               </class>" +
                                        "           </class>" +
                                        "       </class>" +
                                        "       <class  type=\"Panel\" name=\"headerPnl\"                            >" +
                                        "           <class  type=\"Button\" name=\"tipsBut\"                         icon=\"tool_tip\" ></class>" +
                                        "           <class  type=\"Button\" name=\"touchBehaviorBut\"                ></class>" +
                                        "           <class  type=\"Button\" name=\"iconBut\"                         text=\"Icon\" ></class>" +
                                        "           <class  type=\"Button\" name=\"keyboardBut\"                     icon=\"keyboard\" ></class>" +
                                        "           <class  type=\"Button\" name=\"helpBut\"                         icon=\"help\" ></class>" +
                                        "           <class  type=\"Button\" name=\"forwardBut\"                      icon=\"nav_right_256\" ></class>" +
                                        "           <class  type=\"Button\" name=\"hamburgerBut\"                    icon=\"hamburger\" ></class>" +
                                        "           <class  type=\"Button\" name=\"backBut\"                         icon=\"nav_left_256\" ></class>" +
                                        "           <class  type=\"Button\" name=\"connectedBut\"                    text=\"Signin\" ></class>" +
                                        "       </class>" +
                                        "   </class>" +
                                        " </class>";
            //====================================================================================
            //====================================================================================
            //====================================================================================
            public static bool Remove_createAcctButton          = false;

            //
            // Motion buttons
            //
            public static MyControl_Button _myHamburgerBut      = null;
            /// <summary>
            /// Like the other control fields here, a public static that starts null. It is shared
            /// by every Form_Signin object and outlives any one of them, so it holds whatever was
            /// last assigned.
            /// </summary>
            public static MyControl_Button _myKeyboardBut       = null;
            /// <summary>
            /// Starts null; callers must check before use.
            /// </summary>
            public static MyControl_Button _myOpenPickerBut     = null;
            public static MyControl_Button _myHomeBut           = null;

            //
            // ButtonPnlBdr N ButtonPnl N What was clicked
            //
            public static MyControl_Panel _myButtonPnlBdr       = null;
            /// <summary>
            /// Declared next to _myButtonPnlBdr, matching buttonPnlBdr wrapping buttonPnl in
            /// __xml_str__.
            /// </summary>
            public static MyControl_Panel _myButtonPnl          = null;
            /// <summary>
            /// Typed as a button because rememberCB is declared in the layout as a Button with
            /// chk_box set.
            /// </summary>
            public static MyControl_Button _myRememberCB        = null;
            /// <summary>
            /// The login, offline, create-account and reset fields share one type,
            /// MyControl_Button, and all start null.
            /// </summary>
            public static MyControl_Button _myLoginBut          = null;
            public static MyControl_Button _myOfflineBut         = null;
            public static MyControl_Button _myCreateAcctBut     = null;
            public static MyControl_Button _myResetPassBut      = null;

            //
            // Message stuff
            //
            public static MyControl_Button _myTouchBehaviorMsg  = null;

            //
            // ProgressPnlBdr N ProgressPnl N ProgressLabels
            //
            public static MyControl_Panel _myProgressPnlBdr     = null;
            /// <summary>
            /// Starts null like its border field above; both are statics shared across the class.
            /// </summary>
            public static MyControl_Panel _myProgressPnl        = null;
            /// <summary>
            /// The three progress label fields start null and are typed MyControl_Label.
            /// </summary>
            public static MyControl_Label _myProgLbl_1          = null;
            public static MyControl_Label _myProgLbl_2          = null;
            public static MyControl_Label _myProgLbl_3          = null;

            /// <summary>
            /// Starts null rather than as an empty list, so code reading it must check for null
            /// first.
            /// </summary>
            public static MyArrayList<string> PendingOpen_FileList = null;

            /// <summary>
            /// These strings start empty and, being static, keep their values for the life of the
            /// process, across any rebuild of the form.
            /// </summary>
            public static string lastUserEntered = "";
            public static string __lastPassEntered = "";
            public static string lastClassEntered = "";
            public static string lastFilenameEntered = "";

            /// <summary>
            /// Starts false, with user_workingOffLine below starting empty.
            /// </summary>
            public static bool workingOffline = false;
            public static string user_workingOffLine = "";

            /// <summary>
            /// Both page flags start false.
            /// </summary>
            public static bool loginPage = false;
            public static bool newAcctPage = false;

            /// <summary>
            /// Private and starts true; only Form_Signin's own parts can read or change it.
            /// </summary>
            private static bool firstTime = true;
            /// <summary>
            /// Public and not readonly, so its initial text can be replaced at run time.
            /// </summary>
            public static string AppRevMessage = "$10/mth   Free for Beta";

            /// <summary>
            /// Starts true.
            /// </summary>
            public static bool LeaveVerifiedUserFlags_Once = true;

            /// <summary>
            /// Private and starts empty.
            /// </summary>
            private static string UserToReset = "";

            /// <summary>
            /// Starts false.
            /// </summary>
            public static bool needFirstValidation = false;

            /// <summary>
            /// Has no initializer, so it starts at 0, the default for int.
            /// </summary>
            public static int ConnectingState;

            /// <summary>
            /// Starts false; together with Login_ErrMsg, which starts empty, it is private to
            /// Form_Signin.
            /// </summary>
            private static bool Login_ReturnStatus = false;
            private static string Login_ErrMsg = "";
            /// <summary>
            /// Private and starts false.
            /// </summary>
            private static bool loggedIn = false;
            /// <summary>
            /// Starts false, with initializeDirAndFiles_user starting empty.
            /// </summary>
            public static bool initializeDirAndFiles = false;
            public static string initializeDirAndFiles_user = "";

            /// <summary>
            /// Starts false.
            /// </summary>
            public static bool haveNewRevMsg = false;

            //===================================
            // Class constructor
            //===================================
            public Form_Signin() : base( eForms.eForm_Signin ) {
            }

            //===================================
            // haveInstance
            //===================================
            public static bool haveInstance() {
                // True once makeInstance has created the sign-in form.
                return ___inst != null;
            }
            //===================================
            // makeInstance
            //===================================
            public static void makeInstance( string indent ) {
                // Creates and builds the form only on the first call; later calls do nothing.
                if ( ___inst == null ) {
                    // Stored first so that _this_ is non-null when the builder receives it on the
                    // next line.
                    ___inst = new MyForms.Form_Signin();

                    MyForms.StartBuildForm_Instance( indent,
                                                     MyForms.Form_Signin._this_,
                                                     true );
                }
            }
            //===================================
            // _this_
            //===================================
            public static Form_Signin _this_ {
                get {
                    return ___inst;
                }
            }

            #region "RES AUTOMATIC"

            //=====================================================
            // loginBut
            //=====================================================
            private static MyControl_Button loginBut() {
                // The sign-in accessors are private, static and not overrides, so only Form_Signin
                // itself can call them, and base-class code does not reach them. They use the
                // three-argument getInstance, passing the literal "Form_Signin" as well as the
                // singleton.
                return (MyControl_Button)MyForms.getInstance( "Form_Signin",
                                                              MyForms.__METHOD__( "loginBut" ),
                                                              MyForms.Form_Signin._this_ );
            }

            //=====================================================
            // hamburgerBut
            //=====================================================
            private static MyControl_Button hamburgerBut() {
                // hamburgerBut is declared inside headerPnl in the layout, with the icon
                // hamburger.
                return (MyControl_Button)MyForms.getInstance( "Form_Signin",
                                                              MyForms.__METHOD__( "hamburgerBut" ),
                                                              MyForms.Form_Signin._this_ );
            }

            //=====================================================
            // signingInPnl
            //=====================================================
            private static MyControl_Panel signingInPnl() {
                // In the layout this panel holds the three progress labels, inside
                // signingInPnlBdr.
                return (MyControl_Panel)MyForms.getInstance( "Form_Signin",
                                                             MyForms.__METHOD__( "signingInPnl" ),
                                                             MyForms.Form_Signin._this_ );
            }

            //=====================================================
            // progLbl_1
            //=====================================================
            private static MyControl_Label progLbl_1() {
                // Declared in __xml_str__ with the text Signing In, and listed last among the
                // three progress labels.
                return (MyControl_Label)MyForms.getInstance( "Form_Signin",
                                                             MyForms.__METHOD__( "progLbl_1" ),
                                                             MyForms.Form_Signin._this_ );
            }

            //=====================================================
            // buttonPnl
            //=====================================================
            private static MyControl_Panel buttonPnl() {
                // buttonPnl holds the login, offline, account, reset and admin buttons and the
                // Lbl_ labels.
                return (MyControl_Panel)MyForms.getInstance( "Form_Signin",
                                                             MyForms.__METHOD__( "buttonPnl" ),
                                                             MyForms.Form_Signin._this_ );
            }

            //=====================================================
            // offlineBut
            //=====================================================
            private static MyControl_Button offlineBut() {
                // Declared in the layout with the text Offline Signin, inside buttonPnl.
                return (MyControl_Button)MyForms.getInstance( "Form_Signin",
                                                              MyForms.__METHOD__( "offlineBut" ),
                                                              MyForms.Form_Signin._this_ );
            }

            //=====================================================
            // progLbl_3
            //=====================================================
            private static MyControl_Label progLbl_3() {
                // Declared with the text progress 3 and listed first among the progress labels.
                return (MyControl_Label)MyForms.getInstance( "Form_Signin",
                                                             MyForms.__METHOD__( "progLbl_3" ),
                                                             MyForms.Form_Signin._this_ );
            }

            //=====================================================
            // progLbl_2
            //=====================================================
            private static MyControl_Label progLbl_2() {
                // Declared with the text progress 2, between progLbl_3 and progLbl_1.
                return (MyControl_Label)MyForms.getInstance( "Form_Signin",
                                                             MyForms.__METHOD__( "progLbl_2" ),
                                                             MyForms.Form_Signin._this_ );
            }

            //=====================================================
            // createAcctBut
            //=====================================================
            private static MyControl_Button createAcctBut() {
                // Declared in buttonPnl with the text Create Account.
                return (MyControl_Button)MyForms.getInstance( "Form_Signin",
                                                              MyForms.__METHOD__( "createAcctBut" ),
                                                              MyForms.Form_Signin._this_ );
            }

            //=====================================================
            // resetPassBut
            //=====================================================
            private static MyControl_Button resetPassBut() {
                // Declared in buttonPnl with the text Reset Password.
                return (MyControl_Button)MyForms.getInstance( "Form_Signin",
                                                              MyForms.__METHOD__( "resetPassBut" ),
                                                              MyForms.Form_Signin._this_ );
            }

            //=====================================================
            // keyboardBut
            //=====================================================
            private static MyControl_Button keyboardBut() {
                // Declared in headerPnl with the keyboard icon.
                return (MyControl_Button)MyForms.getInstance( "Form_Signin",
                                                              MyForms.__METHOD__( "keyboardBut" ),
                                                              MyForms.Form_Signin._this_ );
            }

            //=====================================================
            // nonKeyboardPnl
            //=====================================================
            private static MyControl_Panel nonKeyboardPnl() {
                // Holds the signing-in, button and text box groups, and sits beside keyboardPnl
                // inside contentPnl.
                return (MyControl_Panel)MyForms.getInstance( "Form_Signin",
                                                             MyForms.__METHOD__( "nonKeyboardPnl" ),
                                                             MyForms.Form_Signin._this_ );
            }

            //=====================================================
            // nonKeyboardPnlBrdr
            //=====================================================
            private static MyControl_Panel nonKeyboardPnlBrdr() {
                // The border that wraps nonKeyboardPnl directly under contentPnl.
                return (MyControl_Panel)MyForms.getInstance( "Form_Signin",
                                                             MyForms.__METHOD__( "nonKeyboardPnlBrdr" ),
                                                             MyForms.Form_Signin._this_ );
            }

            //=====================================================
            // Lbl_2
            //=====================================================
            private static MyControl_Label Lbl_2() {
                // Declared in buttonPnl with the text Label 2.
                return (MyControl_Label)MyForms.getInstance( "Form_Signin",
                                                             MyForms.__METHOD__( "Lbl_2" ),
                                                             MyForms.Form_Signin._this_ );
            }

            //=====================================================
            // Lbl_1
            //=====================================================
            private static MyControl_Label Lbl_1() {
                // Declared in buttonPnl with the text Label 1, listed after Lbl_2 and Lbl_3.
                return (MyControl_Label)MyForms.getInstance( "Form_Signin",
                                                             MyForms.__METHOD__( "Lbl_1" ),
                                                             MyForms.Form_Signin._this_ );
            }

            //=====================================================
            // Lbl_3
            //=====================================================
            private static MyControl_Label Lbl_3() {
                // Declared in buttonPnl with the text Label 3.
                return (MyControl_Label)MyForms.getInstance( "Form_Signin",
                                                             MyForms.__METHOD__( "Lbl_3" ),
                                                             MyForms.Form_Signin._this_ );
            }

            //=====================================================
            // touchBehaviorBut
            //=====================================================
            private static MyControl_Button touchBehaviorBut() {
                // The only headerPnl button in the layout with neither a text nor an icon
                // attribute.
                return (MyControl_Button)MyForms.getInstance( "Form_Signin",
                                                              MyForms.__METHOD__( "touchBehaviorBut" ),
                                                              MyForms.Form_Signin._this_ );
            }


            #endregion
        } // Form_Signin
    }     // MyForms -- CLASS
}         // namespace FenvaTra
