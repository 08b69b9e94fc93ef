/*
 * Builds the on-screen controls of a form from its XML layout, then routes clicks on those
 * controls to their handlers. buildLayout_recur walks the class elements and creates a panel,
 * bitmap, button, label, text box, editor or list view for each one, recursing into panels. Under
 * the first top-level panel it also builds a generated fragment of overlay panels. Each created
 * control is looked up later by a prefix___name string through getInstance. Button, label and
 * panel clicks close menus as needed and then call an event method named from the form, a control
 * tag, an action tag and the control name. The remaining static helpers load images, read and set
 * control bounds, create fonts, find event methods by reflection, and swap in XML for tests.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using System.Xml;
using DebugStuff;


namespace FenvaTra {
    public partial class MyForms {
        public string test_name = "123";


        /// <summary>
        /// Turns each child of xE whose local name is Ele__class into a control chosen by its type
        /// attribute, and attaches it to theView. Children with any other local name, such as text
        /// or comment nodes, fall through the outer switch and are skipped. Panels recurse with
        /// themselves as the new parent, and indent grows by four spaces per level. Only the top
        /// call can return a non-null result, because every recursive call passes top as false. The
        /// result is the first Panel met at the top level, and it is never attached to theView
        /// here.
        /// </summary>
        private static MyControl_Panel buildLayout_recur ( string indent, eForms which, XmlElement xE, object theView, MyFormType theForm, bool top=false ) {
            bool debug = false;
            debug = false;
            MyControl_Panel baseButtons = null;
            
            // Stays set while the controls are being created and is cleared just before this call
            // returns.
            APP.SkipRefreshOnBuild = true;
            foreach ( XmlNode childE in xE.ChildNodes ) {
                // Reads the type, name, img and other attributes of this node into one object,
                // which is used for both the type switch and the control constructors.
                Forms_Attribute attr = Forms_Attribute.GetAttribs ( indent, childE );

                if ( debug ) {
                    MyDebug.DPrint ( "{0} {1}  {2}  {3}".sprintf ( indent, childE.LocalName, attr.type, attr.name) );
                }
                string name_load = childE.LocalName;
                switch ( name_load ) {
                    case Ele__class: {
                        switch ( attr.type ) {
                            case Type__Panel: {
                                if ( debug ) {
                                    MyDebug.DPrint ( "{0}    name: '{1}'".sprintf ( indent, attr.name ) );

                                }

                                // The panel is built from the XML attributes first. The code below
                                // can then overwrite attr.img and attach a background image to it.
                                MyControl_Panel thisPanel = new MyControl_Panel ( indent, which, attr, theForm );

                                // On the waiting form every panel gets the global background
                                // image, but the image is attached only when APP.isWin is false.
                                // On the other forms, mainPnl and msgPnl get the global image
                                // unless the panel's Name is "Form_Register". contentPnl always
                                // gets it, and any other panel uses the img from its own XML only
                                // if that value is valid. For the named panels, any img given in
                                // the XML is overwritten.
                                if ( theForm.theType == eForms.eForm_Waiting ) {
                                    attr.img = SysConst.kGlobalBackgroundImage;
                                    if ( !APP.isWin ) {
                                        thisPanel.setupPnl_img ( indent, attr.img, which, attr.name, theForm );
                                    }
                                } else {
                                    if ( ( attr.name.Equals ( "mainPnl" ) || attr.name.Equals ( "msgPnl" ) ) && !thisPanel.Name.Equals ( "Form_Register" ) ) {
                                        attr.img = SysConst.kGlobalBackgroundImage;
                                        thisPanel.setupPnl_img ( indent, attr.img, which, attr.name, theForm );
                                    } else if ( attr.name.Equals ( "contentPnl" ) ) {
                                        attr.img = SysConst.kGlobalBackgroundImage;
                                        thisPanel.setupPnl_img ( indent, attr.img, which, attr.name, theForm );
                                        thisPanel.isContentPnl = true;                                      // we want the top-level, dialogPnl to be removed like a 'logical view' but this pnl will be retained so we can set the background image for it. So, we mark it as a 'contentpanel'
                                    } else if (attr.img.isValid() ) {
                                        thisPanel.setupPnl_img(indent, attr.img, which, attr.name, theForm);
                                    }
                                }


                                if ( debug ) {
                                    MyDebug.DPrint ( "{0}    {1}   {2}".sprintf ( indent, thisPanel.NamedPtr, thisPanel.myRect.ToString () ) );
                                }

                                // The first top-level panel becomes the host for a generated
                                // fragment of overlay panels. That fragment is built into the
                                // panel before the panel's own XML children, so its controls are
                                // added to the panel first. Any later top-level panel takes the
                                // else branch and is added to theView like any other control.
                                if ( top && baseButtons == null ) {
                                    if ( debug ) {
                                        MyDebug.DPrint ( "{0}    add abstract elements: '{1}'".sprintf ( indent, attr.name ) );
                                    }

                                    baseButtons     = thisPanel;
                                    // The fragment always has the NA_Pnl wrapper. On the waiting
                                    // form the wrapper is empty. On every other form it holds the
                                    // draggable, diag, help and msg panels with their labels and
                                    // buttons. Its msgPnl passes through the name rule above and
                                    // gets the global background image, because its Name is not
                                    // "Form_Register".
                                    string xml = "";
                                    xml = xml + "   <class  type=\"Panel\" name=\"NA_Pnl\" >";

                                    if ( theForm.theType != eForms.eForm_Waiting ) {
                                        xml = xml + "      <class  type=\"Panel\"        name=\"draggablePnl\"                       >";
                                        xml = xml + "         <class  type=\"Panel\"     name=\"draggableInnerPnl\"                  >";
                                        xml = xml + "            <class  type=\"Label\"  name=\"draggableMsgLbl_1\"                  ></class>";
                                        xml = xml + "            <class  type=\"Label\"  name=\"draggableMsgLbl_2\"                  ></class>";
                                        xml = xml + "         </class>";
                                        xml = xml + "      </class>";

                                        xml = xml + "      <class  type=\"Panel\"           name=\"diagPnl\"                            >";
                                        xml = xml + "         <class  type=\"Panel\"        name=\"diagInnerPnl\"                       >";
                                        xml = xml + "            <class  type=\"Label\"     name=\"diagMsgLbl_1\"                          ></class>";
                                        xml = xml + "         </class>";
                                        xml = xml + "      </class>";

                                        xml = xml + "      <class  type=\"Panel\"           name=\"helpPnl\"                            >";
                                        xml = xml + "         <class  type=\"Panel\"        name=\"helpBorderPnl\"                      >";
                                        xml = xml + "            <class  type=\"Panel\"     name=\"helpInnerPnl\"                       >";
                                        xml = xml + "               <class  type=\"Button\" name=\"helpContentsBut\"                    ></class>";

                                        xml = xml + "            </class>";
                                        xml = xml + "         </class>";
                                        xml = xml + "      </class>";

                                        xml = xml + "      <class  type=\"Panel\"           name=\"msgPnl\"                             >";
                                        xml = xml + "         <class  type=\"Panel\"        name=\"msgBorderPnl\"                       >";
                                        xml = xml + "            <class  type=\"Panel\"     name=\"msgInnerPnl\"                        >";
                                        xml = xml + "               <class  type=\"Button\" name=\"msgCancelBut\"                       ></class>";
                                        xml = xml + "               <class  type=\"Button\" name=\"msgOKBut\"                           ></class>";
                                        xml = xml + "               <class  type=\"Panel\"  name=\"msgIcon\"  img=\"img___msgIcon.bmp\" ></class>";
                                        xml = xml + "               <class  type=\"Label\"  name=\"msgLbl_1\"                           ></class>";
                                        xml = xml + "               <class  type=\"Label\"  name=\"msgLbl_2\"                           ></class>";
                                        xml = xml + "               <class  type=\"Label\"  name=\"msgLbl_3\"                           ></class>";
                                        xml = xml + "               <class  type=\"Label\"  name=\"msgLbl_4\"                           ></class>";
                                        xml = xml + "               <class  type=\"Label\"  name=\"msgLbl_5\"                           ></class>";
                                        xml = xml + "               <class  type=\"Button\" name=\"msgCustomBut_0\"                     ></class>";
                                        xml = xml + "               <class  type=\"Button\" name=\"msgCustomBut_1\"                     ></class>";
                                        xml = xml + "               <class  type=\"Button\" name=\"msgCustomBut_2\"                     ></class>";
                                        xml = xml + "               <class  type=\"Button\" name=\"msgCustomBut_3\"                     ></class>";
                                        xml = xml + "               <class  type=\"Button\" name=\"msgCustomBut_4\"                     ></class>";
                                        xml = xml + "               <class  type=\"Button\" name=\"msgCustomBut_5\"                     ></class>";
                                        xml = xml + "            </class>";
                                        xml = xml + "         </class>";
                                        xml = xml + "      </class>";
                                    }

                                    xml = xml + "   </class>";
                                    // The string is parsed into an element and built into
                                    // thisPanel with top false, so nothing in the fragment can
                                    // become another host.
                                    XmlElement yE = TMA_Cloud.CloudML.Get_XmlDocElement(indent, new MyXml(xml));
                                    buildLayout_recur(indent + "    ", which, yE, thisPanel, theForm, false);
                                } else {
                                    addControl(indent, theView, thisPanel);
                                }

                                // The panel's own XML children are built next. setupTouchEvents
                                // runs only after every descendant has been attached.
                                buildLayout_recur(indent + "    ", which, (XmlElement)childE, thisPanel, theForm);
                                thisPanel.setupTouchEvents();
                                break;
                            }
                            case Type__BitMap: {

                                // Any image named in the XML is discarded, so a bitmap is created
                                // with an empty image and takes its back colour from the parent
                                // panel. The cast requires theView to be a MyControl_Panel; any
                                // other parent throws InvalidCastException.
                                attr.img = "";
                                MyControl_BitMap thisBitMap = new MyControl_BitMap(indent, which, attr.name, attr.img, theForm, MyControl_BitMap.kAddInstance);
                                if (debug) {
                                    MyDebug.DPrint(DebugStuff.Global.sprintf("{0}    {1}   {2}", indent, thisBitMap.NamedPtr, thisBitMap.myRect.ToString()));
                                }
                                MyControl_Panel parentPanel = (MyControl_Panel)theView;
                                thisBitMap.myBackColor = parentPanel.myBackColor;
                                addControl(indent, theView, thisBitMap);
                                break;
                            }


                            case Type__Button: {
                                MyControl_Button thisButton = new MyControl_Button(indent, which, attr, theForm);
                                if (debug) {
                                    MyDebug.DPrint(DebugStuff.Global.sprintf("{0}    {1}   {2}", indent, thisButton.NamedPtr, thisButton.myRect.ToString()));
                                }
                                addControl(indent, theView, thisButton);
                                break;
                            }

                            case Type__Label: {
                                MyControl_Label thisLabel = new MyControl_Label(indent, which, attr, theForm);
                                // This label comes from the generated overlay fragment. Its
                                // placement is always printed with a deep stack trace, whatever
                                // the debug flag says.
                                if (attr.name == "draggableMsgLbl_1") {
                                    DebugStuff.MyDebug.DPrint_whereFrom(DebugStuff.Global.sprintf("{0}    {1}   {2}", indent, thisLabel.NamedPtr, thisLabel.myRect.ToString()), DebugStuff.MyDebug.kDeepStack);
                                }

                                if (debug) {
                                    MyDebug.DPrint(DebugStuff.Global.sprintf("{0}    {1}   {2}", indent, thisLabel.NamedPtr, thisLabel.myRect.ToString()));
                                }
                                addControl(indent, theView, thisLabel);
                                break;
                            }
                            case Type__TextBox: {
                                MyControl_TextBox thisTextBox = new MyControl_TextBox(indent, which, attr, theForm);
                                if (debug) {
                                    MyDebug.DPrint(DebugStuff.Global.sprintf("{0}:    {1}   {2}", indent, thisTextBox.NamedPtr, thisTextBox.myRect.ToString()));
                                }
                                addControl(indent, theView, thisTextBox);
                                break;
                            }
                            case Type__Editor: {
                                MyControl_TextEditor thisTextEditor = new MyControl_TextEditor(indent, which, attr, theForm);
                                if (debug) {
                                    MyDebug.DPrint(DebugStuff.Global.sprintf("{0}:    {1}   {2}", indent, thisTextEditor.NamedPtr, thisTextEditor.myRect.ToString()));
                                }
                                addControl(indent, theView, thisTextEditor);
                                break;
                            }
                            case Type__ListView: {
                                // A list view is not passed to addControl. It is stored on its
                                // parent panel's myLogicalListView. The cast after the assert
                                // throws InvalidCastException if theView is not a panel.
                                MyControl_ListView_Logical thisTextView = new MyControl_ListView_Logical(indent, which, attr, theForm);
                                MyDebug.DoAssert(theView is MyControl_Panel, "ListView's must have a containe panel both for a display issue on mac and as a placeholder for re-sising (also mac)");
                                ((MyControl_Panel)theView).myLogicalListView = thisTextView;

                                break;
                            }

                            // An unknown type attribute raises an assert and creates nothing. The
                            // loop then moves on to the next sibling.
                            default: {
                                MyDebug.DoAssert(false, "C. Handle all types of views, missing: {0}      attr.type: {1} ".sprintf(theView.GetType().ToString(), attr.type));
                                break;
                            }
                        }
                        break;

                    }

                }

            }
            if ( debug ) {
                MyDebug.DPrint ( "{0} return: {1} ".sprintf ( indent,baseButtons?.NamedPtr));
            }
            APP.SkipRefreshOnBuild = false;
            return baseButtons;

        }
        /// <summary>
        /// Joins the prefix and the name with three underscores. For example, prefix "Form_Home"
        /// and name "okBut" give "Form_Home___okBut", the key form that getInstance searches for.
        /// </summary>
        public static string makeInstanceName ( string prefix, string name ) {
            return prefix + "___" + name;
        }
        /// <summary>
        /// Uses the form's own type as the prefix. For example, eForm_Waiting becomes
        /// "Form_Waiting" through getName.
        /// </summary>
        public static object getInstance ( string name, MyFormType theForm ) {
            return getInstance ( getName ( theForm.theType ), name, theForm );
        }
        /// <summary>
        /// A null form returns null without any lookup or logging. Otherwise the prefix___name key
        /// is searched in the instance registry for that form. When nothing is found, a
        /// missing-instance line is logged unless the key is "Form_Waiting___iconPanel", the wanted
        /// name is always written to output, and null is returned.
        /// </summary>
        public static object getInstance ( string prefix, string name, MyFormType theForm ) {
            if (theForm == null) {
                return null;
            }
            
            string instanceName = makeInstanceName(prefix, name);
            if (debug_instance_list) {
                DebugStuff.MyDebug.DPrint_whereFrom(DebugStuff.Global.sprintf("name: '{0}'        form {1} ", instanceName, theForm != null ? theForm.Name : "null-form"));
            }

            object theEntry = MyForms.InstanceName.find(theForm, instanceName);

            if (theEntry == null) {
                if (instanceName != "Form_Waiting___iconPanel") {
                    DebugStuff.MyDebug.DPrint_whereFrom(DebugStuff.Global.sprintf("A. Missing instance: {0}    theForm: {1}", instanceName, Dynamics.NamedPtr(theForm)));
                }

                {
                    DebugStuff.MyDebug.DPrint_Output(DebugStuff.Global.sprintf("Want name: {0}", instanceName));
                    DebugStuff.MyDebug.DPrint_Output(DebugStuff.Global.sprintf("Want name: {0}", instanceName));
                    DebugStuff.MyDebug.DPrint_Output(DebugStuff.Global.sprintf("Want name: {0}", instanceName));
                    DebugStuff.MyDebug.DPrint_Output(DebugStuff.Global.sprintf("Want name: {0}", instanceName));
                }
            }
            return theEntry;
        }
        /// <summary>
        /// Handles a button press in a fixed order. A checkbox is toggled first, so the handler
        /// called at the end sees the new state. A hamburger button on any of the listed forms then
        /// captures a screenshot, but only when APP.isDrd is false. Editor buttons outside the
        /// exclusion list close all menus without a redraw. Non-checkbox buttons record the press
        /// time. Finally onClk runs if it is set; otherwise the event method named for this form,
        /// "BT", "Clk" and the button's Name is called.
        /// </summary>
        public static void BT_doButton_Clicked ( string indent, MyControl_Button but, MyPoint pt ) {


            MyDebug.DPrint ( "{0}Instance '{1}'        but.Name: {2}".sprintf ( indent, but.NamedPtr, but.Name ) );

            if (but.isCheckBox) {
                but.toggleCheckState ( indent );
            }


            if ((but.myForm != null)) {

                // The button is compared against the hamburger button of each listed form through
                // that form's _this_. The comparison runs only when the button belongs to some
                // form.
                if (but == MyForms.Form_Signin._this_.get_myHamburgerBut() || but == MyForms.Form_Home._this_.get_myHamburgerBut() || but == MyForms.Form_Editor._this_.get_myHamburgerBut()
                    || but == MyForms.Form_About._this_.get_myHamburgerBut() || but == MyForms.Form_Chat._this_.get_myHamburgerBut() || but == MyForms.Form_Monitor._this_.get_myHamburgerBut()
                    || but == MyForms.Form_Register._this_.get_myHamburgerBut() || but == MyForms.Form_Profile._this_.get_myHamburgerBut() || but == MyForms.Form_Enter._this_.get_myHamburgerBut()
                    || but == MyForms.Form_Picker._this_.get_myHamburgerBut() || but == MyForms.Form_Settings._this_.get_myHamburgerBut()
                    || but == MyForms.Form_BugReport._this_.get_myHamburgerBut()
                    ) {
                    if (!APP.isDrd) {
                        MyForms.Form_BugReport.CaptureScreenShot(indent);
                    }
                }
            }



            if ((but.myForm != null)) {

                if (but.myForm.theType == eForms.eForm_Editor) {
                    // Buttons in this list leave any open menus as they are, so tools such as
                    // keyboard, shift, copy, paste, scroll, undo, zoom and multi-select can be
                    // used while a menu is showing. Any other button on the editor form closes
                    // every menu.
                    if (but != MyForms.Form_Editor._myKeyboardBut && but != MyForms.Form_Editor._myShiftBut
                        && but != MyForms.Form_Editor._myCopyBut && but != MyForms.Form_Editor._myPasteBut
                        && but != MyForms.Form_Editor._mySaveBut
                        && but != MyForms.Form_Editor._myScrollHorzBut && but != MyForms.Form_Editor._myScrollVertBut
                        && but != MyForms.Form_Editor._myUndoBut && but != MyForms.Form_Editor._myRedoBut
                        && but != MyForms.Form_Editor._myZoomInBut && but != MyForms.Form_Editor._myZoomOutBut && but != MyForms.Form_Editor._myZoomResetBut
                        && but != MyForms.Form_Editor._myCopyBut && but != MyForms.Form_Editor._myDelBut && but != MyForms.Form_Editor._myMultiSelBut
                    ) {
                        APP.AllMenus_Off_noRefresh ( indent );    //  redraws the screen by default - this call tells it not to if the button that was clicked will exit quickly and when it does, it'll refresh the screen anyway
                    }
                }
            }
            // Checkboxes do not record a press time in Button_DownAt.
            if ( !but.isCheckBox ) {
                APP.Button_DownAt = MyClk.CurrentRunTime ();
            }

            // A delegate set on the button takes priority, and the named event method is skipped
            // whenever one is present. For example, a button whose Name is "okBut" and that has no
            // delegate calls the method built from its whichEForm, kButton_Name, kClick_Name and
            // "okBut".
            if (but.onClk != null ) {
                but.onClk(indent);
            } else {
                MyForms.MyEvent.callEventMethod ( indent, MyForms.MyEvent.makeEventName ( but.whichEForm, kButton_Name, kClick_Name, but.Name ), but, new MyEventArgs ( MyEventArgs.eEventType.eButton, 0, 0 ), but.myForm );
            }
        }
        

        /// <summary>
        /// A null label is ignored. Otherwise lbl.myForm is read without a null check, so a clicked
        /// label must belong to a form. On the editor form all menus are closed with a redraw
        /// before the label's Clk event method is called.
        /// </summary>
        public static void LB_doLabel_Clicked ( string indent, MyControl_Label lbl ) {
            if ( lbl != null ) {
                if ( lbl.myForm.theType == eForms.eForm_Editor ) {
                    APP.AllMenus_Off(indent);
                }
                MyForms.MyEvent.callEventMethod ( indent, MyForms.MyEvent.makeEventName ( lbl.whichEForm, kLabel_Name, kClick_Name, lbl.Name ), lbl, new MyEventArgs ( MyEventArgs.eEventType.eLabel, 0, 0 ), lbl.myForm );
            }
        }
        /// <summary>
        /// A null panel, or one that ignores touches, only closes menus. A panel with a form closes
        /// menus and then calls its Clk event method. A panel without a form prints an eye-catcher
        /// and returns, without closing menus and without any event.
        /// </summary>
        public static void PN_doPanel_Clicked ( string indent, MyControl_Panel pnl ) {
            if ( pnl == null || pnl.ignoreTouches ) {
                APP.AllMenus_Off (indent );
            } else {
                MyDebug.DPrint ( "{0}Instance '{1}'".sprintf ( indent, pnl.Name ) );



                if ( pnl.myForm != null ) {
                    APP.AllMenus_Off (indent);
                }

                if ( pnl.myForm == null ) {
                    MyDebug.DPrint_eyeCatcher ( DebugStuff.Global.sprintf("{0}pnl.myForm == null'", indent) );
                    return;
                }
                MyForms.MyEvent.callEventMethod ( indent, MyForms.MyEvent.makeEventName ( pnl.whichEForm, kPanel_Name, kClick_Name, pnl.Name ), pnl, new MyEventArgs ( MyEventArgs.eEventType.ePanel, 0, 0 ), pnl.myForm );

            }
        }

        /// <summary>
        /// Adapts the standard sender/EventArgs handler shape. A null sender reaches the null
        /// branch of PN_doPanel_Clicked; a sender that is not a MyControl_Panel makes the cast
        /// throw.
        /// </summary>
        public static void Panel_Clicked ( object sender, EventArgs e ) {
            PN_doPanel_Clicked ( "Pn->>>: ", (MyControl_Panel)sender );
        }

        /// <summary>
        /// Looks for the image under Shared/Forms in the application's base directory, joined with
        /// SysConst.kSeparatorStr. An invalid name or a missing file returns null. A load that
        /// throws is logged and also returns null. Each successful call returns a new Image, which
        /// the caller owns.
        /// </summary>
        public static Image getImageFrom ( string indent, string attr_img ) {
            Image img = null;

            if (attr_img.isValid() ) {
                try {
                    string relPath = "Shared" + SysConst.kSeparatorStr + "Forms" + SysConst.kSeparatorStr + attr_img;
                    string fullPath = Path.Combine ( AppDomain.CurrentDomain.BaseDirectory, relPath );

                    if ( File.Exists ( fullPath ) ) {
                        img = Image.FromFile ( fullPath );
                    }
                } catch ( Exception err ) {
                    MyDebug.DPrint ( "{0}  error: {1}".sprintf ( indent, err.Message ) );
                    MyDebug.DPrint ( "{0}  error: {1}".sprintf ( indent, err.StackTrace ), DebugStuff.MyDebug.kNoTrim );
                    MyDebug.DPrint ( "{0}  error: {1}".sprintf ( indent, "if this fails, it's likely that it can't find the file named " + attr_img ) );
                    MyDebug.DPrint ( "{0}  error: {1}".sprintf ( indent, "fix is to re-run the Forms generator, which creates the image files and puts them in 'Shared\forms' the files likely didn't get added to the svn." ) );
                    MyDebug.DPrint ( "{0}  error: {1}".sprintf ( indent, "Also need to add them to every project with the 'copy always' set" ) );
                }
            }
            return img;
        }

        /// <summary>
        /// Reads position and size from whichever supported control type is passed in; the float
        /// position is truncated to int when the rectangle is built. Any other object gives a
        /// rectangle of 0, 0, 0, 0.
        /// </summary>
        public static MyRectangle getPhysicalRect ( string indent, object control ) {
            MyRectangle newRect;
            float actX = 0, actY = 0;
            int actW = 0, actH = 0;

            if ( control is MyControl_Panel ) {
                MyControl_Panel thisControl = (MyControl_Panel)control;
                actX = thisControl.Location.X;
                actY = thisControl.Location.Y;

                actW = thisControl.Width;
                actH = thisControl.Height;
            } else if ( control is MyControl_Label || control is MyControl_Button || control is MyControl_BitMap) {
                MyControl_BitMap thisControl = (MyControl_BitMap)control;
                actX = thisControl.Location.X;
                actY = thisControl.Location.Y;

                actW = thisControl.Width;
                actH = thisControl.Height;
            } else if ( control is MyControl_TextBox ) {
                MyControl_TextBox thisControl = (MyControl_TextBox)control;
                actX = thisControl.Location.X;
                actY = thisControl.Location.Y;

                actW = thisControl.Width;
                actH = thisControl.Height;
            } else if ( control is MyControl_ListView ) {
                MyControl_ListView thisControl = (MyControl_ListView)control;
                actX = thisControl.Location.X;
                actY = thisControl.Location.Y;

                actW = thisControl.Width;
                actH = thisControl.Height;
            } else if ( control is MyFormType ) {
                MyFormType thisForm = (MyFormType)control;
                actX = thisForm.Location.X;
                actY = thisForm.Location.Y;

                actW = thisForm.Width;
                actH = thisForm.Height;
            }


            newRect = new MyRectangle ( (int)actX, (int)actY, actW, actH );
            return newRect;
        }



        /// <summary>
        /// A panel with an image first gets a fixed size on myVS and on its first child, so its
        /// picture follows the new size. Whatever the type, the object is then cast to Control to
        /// set Location from rect and Size from the copy. An object that is not a Control throws
        /// InvalidCastException.
        /// </summary>
        public static void moveResizeControl ( string indent, object control, MyRectangle rect ) {
            MyRectangle thisRect = new MyRectangle(rect, null);      // make copy
            string name = "";
            if (control is MyControl_Panel) {
                MyControl_Panel thisPanel = (MyControl_Panel)control;
                name = thisPanel.NamedPtr;
                if (thisPanel.hasImage) {
                    thisPanel.myVS.Set_fixed_Size(indent, new MySize(rect.W, rect.H));
                    thisPanel.myVS.ChildFirst().Set_fixed_Size(indent, new MySize(rect.W, rect.H));
                }
            } else if (control is MyControl_Label) {
                MyControl_Label thisLabel = (MyControl_Label)control;
                name = thisLabel.NamedPtr;
            } else if (control is MyControl_BitMap) {
                MyControl_BitMap thisBmp = (MyControl_BitMap)control;
                name = thisBmp.NamedPtr;
            } else if (control is MyControl_Button) {
                MyControl_Button thisButton = (MyControl_Button)control;
                name = thisButton.NamedPtr;
            } else if (control is MyControl_TextBox) {
                MyControl_TextBox thisTb = (MyControl_TextBox)control;
                name = thisTb.NamedPtr;
            } else if (control is MyControl_TextEditor) {
                MyControl_TextEditor thisTb = (MyControl_TextEditor)control;
                name = thisTb.NamedPtr;
            } else if (control is MyControl_ListView) {
                MyControl_ListView thisLv = (MyControl_ListView)control;
                name = thisLv.NamedPtr;
            } else if (control is MyFormType) {
                MyFormType thisForm = (MyFormType)control;
                name = thisForm.NamedPtr;

            }
            ((Control)(control)).Location = new System.Drawing.Point(rect.X, rect.Y);
            ((Control)(control)).Size = new System.Drawing.Size(thisRect.Width, thisRect.Height);
        }
        /// <summary>
        /// Builds a new Font on every call, with the size in points and character set 0. The caller
        /// owns the font and should dispose it.
        /// </summary>
        public static Font getFont(FontStyle fontStyle, int fontSize) {
            Font newFont = new Font("Microsoft Sans Serif", fontSize, fontStyle, GraphicsUnit.Point, 0);
            
            return newFont;
        }
        /// <summary>
        /// Searches only static methods, public or not, declared on MyForms.MyEvent. It returns
        /// null when no method has that name, and Type.GetMethod throws AmbiguousMatchException
        /// when several overloads share it.
        /// </summary>
        public static MethodInfo findEventMethod(string name) {
            MethodInfo theMethod = typeof(MyForms.MyEvent).GetMethod(name, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);

            return theMethod;
        }
        /// <summary>
        /// A format string with four slots, written as three single underscores and then a double
        /// one before the last. The short tags below are the pieces used to build event names; for
        /// example, button clicks pass kButton_Name and kClick_Name to makeEventName.
        /// </summary>
        public static string    kMethod_Name_Format { get { return    "{0}_{1}_{2}__{3}";}}
        public static string     kTextBox_Name { get {  return "TB";  }}
        public static string     kEditor_Name { get {  return "ED"; }}
        public static string     kPanel_Name { get {  return "PN"; }}
        public static string     kListView_Name { get {  return "LV"; }}
        public static string     kButton_Name { get {  return "BT"; }}
        public static string     kBitmap_Name { get { return "BM"; } }
        public static string     kLabel_Name { get {  return "LB"; }}
        public static string     kFocussed_Name { get {  return "Foc"; }}
        public static string     kUnfocussed_Name { get {  return "Unfoc"; }}
        public static string     kTextChanged_Name { get {  return "Chngd"; }}
        public static string     kClick_Name { get {  return "Clk"; }}
        public static string     kRightClk_Name { get { return "RtClk"; } }
        /// <summary>
        /// Replaces the stored layout XML of the named form with the given string, so tests can run
        /// a different layout. An unknown name raises an assert and stores nothing.
        /// </summary>
        public static void assignXmlForTesting ( string xml, string name ) {
            switch(name) {
                case "Form1":
                    Form1_str = xml;
                    break;
                case "Form_About":
                    Form_About_str = xml;
                    break;
                case "Form_Signin":
                    Form_Signin_str = xml;
                    break;
                case "Form_Profile":
                    Form_Profile_str = xml;
                    break;
                case "Form_Test":
                    Form_Test_str = xml;
                    break;
                case "Form_NewAcct":
                    Form_NewAcct_str = xml;
                    break;
                case "Form_Settings":
                    Form_Settings_str = xml;
                    break;
                case "Form_Common":
                    Form_Common_str = xml;
                    break;
                case "Form_Monitor":
                    Form_Contacts_str = xml;
                    break;
                case "Form_Chat":
                    Form_Chat_str = xml;
                    break;
                case "Form_Home":
                    Form_Home_str = xml;
                    break;
                case "Form_Video":
                    Form_Video_str = xml;
                    break;
                case "Form_Menu":
                    Form_Menu_str = xml;
                    break;
                case "Form_Picker":
                    Form_Picker_str = xml;
                    break;
                case "Form_BugReport":
                    Form_BugReport_str = xml;
                    break;
                case "Form_BugReportList":
                    Form_BugReportList_str = xml;
                    break;
                case "Form_Message":
                    Form_Message_str = xml;
                    break;
                case "Form_Message_1":
                    Form_Message_1_str = xml;
                    break;
                case "Form_Waiting":
                    Form_Waiting_str = xml;
                    break;
                case "Form_Enter":
                    Form_Enter_str = xml;
                    break;
                case "Form_Admin1":
                    Form_Admin1_str = xml;
                    break;
                case "Form_AdminProg":
                    Form_AdminProg_str = xml;
                    break;
                case "Form_DBA":
                    Form_DBA_str = xml;
                    break;
                case "Form_Admin":
                    Form_Admin_str = xml;
                    break;
                case "Form_Register":
                    Form_Register_str = xml;
                    break;
                case "Form_Editor":
                    Form_Editor_str = xml;
                    break;
                default: {
                    MyDebug.DoAssert(false, "handle all forms here: " + name);
                    break;
                }

            }
        }
        /// <summary>
        /// Removes every leading 'e' from the enum name. For example, eForm_Editor becomes
        /// "Form_Editor", which matches the form names used in instance keys and in
        /// assignXmlForTesting.
        /// </summary>
        public static string getName ( MyForms.eForms which) {
            string name = which.ToString().TrimStart(new char[] { 'e' }); ;

            return name;
        }
    }

}
