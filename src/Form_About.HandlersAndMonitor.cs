/*
 * Lays out and handles the About form, and declares the Monitor form as a singleton with named
 * accessors for its controls. Form_About.CalcFormSizes stacks its controls top to bottom with a
 * running Y offset, centring each one horizontally. Click_Handler turns incoming method-name
 * strings into calls to the static handlers. A factory reset goes through a confirmation box, and
 * only its OK callback queues the clearing of data. Form_Monitor keeps one instance in ___inst,
 * holds an XML description of its control tree, and looks up each control by name against that
 * instance on every accessor call.
 */
using DebugStuff;
using System.Collections.Generic;
using static DebugStuff.Global;
using static DebugStuff.MyDebug;

namespace FenvaTra
{
    public partial class MyForms
    {
        public partial class Form_About : MyFormType
        {
            /// <summary>
            /// Sets up the message and header panels first, then sizes the bordered content panel,
            /// then places the About controls. W starts as the content panel width and H as half
            /// its height; on devices that are not small, W is replaced by the fixed sign-in panel
            /// width. Both values are reused and overwritten for each control further down.
            /// </summary>
            public override void CalcFormSizes(string indent, int y_offset = 0)
            {
                SetupMsgAndHdrPnls(indent);

                int W = _myContentPnl.myW;
                int H = _myContentPnl.myH / 2;
                if (!APP.isSmallDevice())
                    W = SysConst.kSigninPnl_W;

                // The content panel takes the main panel's height before the bordered panel is
                // fitted inside it, so the border setup sees the final size.
                _myContentPnl.set_H(_myMainPnl.myH, false);
                setup_BorderedPnl_In_Panel(indent, W, H, _myNonKeyboardPnlBrdr, _myNonKeyboardPnl, _myContentPnl.mySize);
                _myNonKeyboardPnlBrdr.myBackColor = SysConst.kContentPnl_BorderColor;
                _myNonKeyboardPnl.myBackColor = SysConst.kContentPnl_BackColor;
                // Running top offset inside the non-keyboard panel. Each control placed in the
                // visible stack adds its height to it, so the order of the blocks below is the
                // order on screen.
                int Y = 10;


                #region "About Lbl"
                _myTitleLbl.myText = "About CalriZa";

                // _myTitleLbl is fetched again through titleLbl(), and the rectangle below is
                // applied to the object it returns.
                _myTitleLbl = titleLbl();

                // Controls in this stack are 1.25 times the standard label width and are truncated
                // to an int, so a 200-wide label constant gives 250.
                W = (int)(SysConst.kFormLabel_W * 1.25f);
                H = SysConst.kFormLabel_H;
                _myTitleLbl.myRect = centerControl_W(indent, new MySize(W, H), _myNonKeyboardPnl.mySize, Y);
                Y += H;

                // The editor gets a fixed height of 400 at the current Y, and Y is not advanced.
                // The first data label therefore starts at the same Y; this works only because the
                // editor is hidden.
                H = 400;
                _myAboutEditor.myRect = centerControl_W(indent, new MySize(W, H), _myNonKeyboardPnl.mySize, Y);
                // The font is scaled to three quarters of the default everywhere except iOS, with
                // truncation: a default of 16 gives 12, and 15 gives 11.
                if (!APP.isIOS)
                    _myAboutEditor.setFontSize(indent, (int)(SysConst.kDef_Editor_FontSize * 0.75));
                _myAboutEditor.setVisible(indent, false);

                H = SysConst.kFormLabel_H;
                // The four data labels share width W and the label height, and each one advances Y
                // by that height.
                _myDataLbl_1.myRect = centerControl_W(indent, new MySize(W, H), _myNonKeyboardPnl.mySize, Y);
                Y += H;

                _myDataLbl_2.myRect = centerControl_W(indent, new MySize(W, H), _myNonKeyboardPnl.mySize, Y);
                Y += H;

                _myDataLbl_3.myRect = centerControl_W(indent, new MySize(W, H), _myNonKeyboardPnl.mySize, Y);
                Y += H;

                _myDataLbl_4.myRect = centerControl_W(indent, new MySize(W, H), _myNonKeyboardPnl.mySize, Y);
                Y += H;


                _myDataLbl_1.myBackColor = SysConst.kContentPnl_BackColor;
                _myDataLbl_2.myBackColor = SysConst.kContentPnl_BackColor;
                _myDataLbl_3.myBackColor = SysConst.kContentPnl_BackColor;
                _myDataLbl_4.myBackColor = SysConst.kContentPnl_BackColor;

                // A 10-unit gap separates the data labels from the buttons.
                Y += 10;

                // Button rows use 1.25 times the standard button width and the standard button
                // height.
                W = (int)(SysConst.kFormButton_W * 1.25f);
                H = SysConst.kFormButton_H;
                _myCloseBut.myRect = centerControl_W(indent, new MySize(W, H), _myNonKeyboardPnl.mySize, Y);
                Y += H;
                _myCloseBut.myText = "Close";

                _myResetLbl.myText = "Reset to factory settings";
                // The reset label and reset button are hidden, but both still advance Y. Their
                // rows stay reserved in the total height and they keep their places if made
                // visible.
                _myResetLbl.myRect = centerControl_W(indent, new MySize(W, H), _myNonKeyboardPnl.mySize, Y);
                Y += H;
                _myResetLbl.setVisible(indent, false);

                H = SysConst.kFormButton_H;
                _myResetBut.myRect = centerControl_W(indent, new MySize(W, H), _myNonKeyboardPnl.mySize, Y);
                Y += H;

                _myResetBut.myText = "Reset to factory settings";
                _myResetBut.setBorder_Bottom(eBorderType.Mid);
                _myResetBut.setVisible(indent, false);

                // Close is made the active control after all controls have their rectangles.
                _myCloseBut.setActive();
                #endregion
                // The final stacked height plus the main panel height is passed to recalculate the
                // content panel, so the stack measured above decides its extent.
                reCalc_ContentPnl(indent, 0, Y + _myMainPnl.myH);

                // This form does no text entry, so the keyboard panel stays hidden.
                _myKeyboardPnl.setVisible(indent, false);
            }

            /// <summary>
            /// Scroll-wheel input is accepted and ignored on this form.
            /// </summary>
            public override void doScrollWheel(string indent, int delta)
            {
            }

            /// <summary>
            /// Logs the action, then acts only on the mouse back button, which runs the same
            /// handler as the back button. Every other listed action falls through with no effect.
            /// The method returns false in every case, including the back-button case.
            /// </summary>
            public override bool ProcessKey(string indent, APP.MyToDo td)
            {
                DPrint(sprintf("{0}{1}      {2}", indent, NamedPtr, td._myToDo));

                switch (td._myToDo)
                {
                    case APP.eToDo.none: break;

                    case APP.eToDo.eButton_Up: break;
                    case APP.eToDo.eButton_Down: break;
                    case APP.eToDo.eButton_Right: break;
                    case APP.eToDo.eButton_Left: break;

                    case APP.eToDo.eButton_PgUp: break;
                    case APP.eToDo.eButton_PgDn: break;

                    // These two case labels are SysConst constants rather than eToDo members, so
                    // they must be compile-time constants of the switch's type.
                    case SysConst.kBT_Delete: break;
                    case SysConst.kBT_Backspace: break;
                    case APP.eToDo.eButton_Tab: break;
                    case APP.eToDo.eButton_ParAdd: break;
                    case APP.eToDo.eButton_ParDelete: break;

                    case APP.eToDo.eButton_Ctrl_C: break;
                    case APP.eToDo.eButton_Ctrl_M: break;
                    case APP.eToDo.eMouseBackBut:
                        BT_Clk__backBut(indent);
                        break;
                }
                return false;
            }

            /// <summary>
            /// When the form reopens, the connected indicator is refreshed from the cloud user's
            /// current connection state; the alternate flag is not used.
            /// </summary>
            public override void doReopenStuff(string indent, bool alternate)
            {
                doConnected(indent, TMA_Cloud.xCloud.isConnected_User());
            }

            public static MyArrayList<string> buildAboutStrings()
            {
                MyArrayList<string> ary = new MyArrayList<string>();

                string kAbout = sprintf("Rev: {0} {1}", Rev_and_Build, APP.compiledTime.Remove(0, 4));
                ary.Add(kAbout);
                ary.Add(sprintf("@ {0} Numberwell Labs, Inc.",System.DateTime.Now.Year));
                ary.Add("All rights reserved.");

                return ary;
            }
            /// <summary>
            /// Joins the About lines with a newline after each one, including the last, so three
            /// lines give text ending in "\n". An empty list gives "".
            /// </summary>
            private static string getAboutText()
            {
                MyArrayList<string> ary = buildAboutStrings();
                string txt = "";

                foreach (string s in ary)
                {
                    txt += s + "\n"; ;
                }

                return txt;
            }



            /// <summary>
            /// Splits the raw revision text into lines on every get, with no caching. Carriage
            /// returns are removed first so that CRLF and LF input split the same way. A trailing
            /// newline leaves an empty last element.
            /// </summary>
            public static string[] svn
            {
                get
                {
                    return APP.svn_raw.Replace("\r", "").Split('\n');
                }
            }

            /// <summary>
            /// Returns the first line that begins with the given prefix, or "" when none does, so
            /// callers cannot tell "no match" from an empty matching line. An empty prefix matches
            /// the first line. A null prefix makes StartsWith throw ArgumentNullException, and the
            /// match uses the culture-sensitive StartsWith(string) overload.
            /// </summary>
            public static string getSVN_LineBeginsWith(string begins_width)
            {
                string[] ss = svn;
                foreach (string s in ss)
                {
                    if (s.StartsWith(begins_width))
                        return s;
                }
                return "";
            }
            /*=========================================================================
             *              Local methods.
             *=========================================================================*/

            public static void onOkBut()
            {
                DPrint("Got OK, delete CalriZa dir for reseting device");
                // User data is cleared before app data. The reset runs only from the OK callback
                // of the confirmation box, never directly from the button; it is queued, as the
                // box closes after this callback and would close the confirmations it opens.
                APP.addMyToDo("", APP.eToDo.eSyncMethod, (string s) => {
                    APP.m_ClearUserData(null);
                    APP.m_ClearAppData(null);
                    return true;
                });
            }


            /// <summary>
            /// Cancel leaves all data untouched; no action is taken here.
            /// </summary>
            public static void onCancelBut()
            {

            }

            /// <summary>
            /// Nothing is reset from the button itself. It only opens the confirmation box with
            /// onOkBut and onCancelBut as the two callbacks.
            /// </summary>
            public static void BT_Clk__resetBut(string indent)
            {
                OpenMsgBox_OKBut_CancelBut(indent, "Set CalriZa to factory settings?", onOkBut, onCancelBut);
            }

            public static void BT_Clk__copyBut(string indent)
            {
                string txt = getAboutText();
            }

            /// <summary>
            /// Passes a fresh GetIndent() value rather than the indent argument, together with the
            /// type of the current form instance.
            /// </summary>
            public static void BT_Clk__connectedBut(string indent)
            {
                doConnectedButton(GetIndent(), _this_.theType);
            }
            /// <summary>
            /// The empty panel handlers below let clicks on those areas be accepted with no effect.
            /// </summary>
            public static void PN_Clk__headerPnl(string indent)
            {

            }
            public static void PN_Clk__contentPnl(string indent)
            {

            }
            public static void PN_Clk__iconWait(string indent)
            {

            }
            /// <summary>
            /// A click on the icon panel goes to the shared icon-button action, not to a handler of
            /// this form.
            /// </summary>
            public static void PN_Clk__iconPanel(string indent)
            {
                doIconButton();
            }
            /// <summary>
            /// Back goes through the shared back-button logic and is given the current form's type.
            /// </summary>
            public static void BT_Clk__backBut(string indent)
            {
                doBackButton(indent, _this_.theType);
            }
            public static void PN_Clk__mainPnl(string indent)
            {

            }
            public static void PN_Clk__waitPnl(string indent)
            {

            }
            public static void PN_Clk__msgIcon(string indent)
            {

            }
            public static void PN_Clk__msgPnl(string indent)
            {

            }
            /// <summary>
            /// The hamburger menu is handled by shared code and is given this form's type, the same
            /// way as the back button.
            /// </summary>
            public static void BT_Clk__hamburgerBut(string indent)
            {
                doHamburgerButton(indent, _this_.theType);
            }

            /// <summary>
            /// Dispatches on the full method-name string, made of the form name, the control kind
            /// and the control name. The result is true for every recognised name, including labels
            /// that do nothing, and false only in the default case. For example,
            /// "Form_About_BT_Clk__closeBut" runs the back handler and returns true, while an
            /// unknown name returns false and runs nothing.
            /// </summary>
            public override bool Click_Handler(string indent, string method_str)
            {
                bool ShowingHtml = true;
                DPrint(sprintf("{0} method_str:  {1}  ", indent, method_str));

                switch (method_str)
                {
                    // Close and back share one action, so closing the About form behaves exactly
                    // like navigating back.
                    case "Form_About_BT_Clk__closeBut":
                    case "Form_About_BT_Clk__backBut":
                        BT_Clk__backBut(indent);
                        break;

                    case "Form_About_BT_Clk__hamburgerBut":
                        BT_Clk__hamburgerBut(indent);
                        break;
                    case "Form_About_BT_Clk__forwardBut": doForwardButton(indent); break;

                    case "Form_About_BT_Clk__connectedBut":
                        BT_Clk__connectedBut(indent);
                        break;
                    case "Form_About_BT_Clk__copyBut":
                        BT_Clk__copyBut(indent);
                        break;
                    case "Form_About_BT_Clk__resetBut":
                        BT_Clk__resetBut(indent);
                        break;
                    case "Form_About_PN_Clk__contentPnl":
                        PN_Clk__contentPnl(indent);
                        break;
                    case "Form_About_PN_Clk__headerPnl":
                        PN_Clk__headerPnl(indent);
                        break;
                    case "Form_About_PN_Clk__iconPanel":
                        PN_Clk__iconPanel(indent);
                        break;
                    case "Form_About_PN_Clk__mainPnl":
                        PN_Clk__mainPnl(indent);
                        break;
                    // Label clicks are recognised so they count as handled, but they trigger
                    // nothing.
                    case "Form_About_LB_Clk__Aboutlbl":
                    case "Form_About_LB_Clk__PassLbl":
                    case "Form_About_LB_Clk__label1":

                        break;

                    default:
                        ShowingHtml = false;
                        break;
                }
                return ShowingHtml;
            }
        }

        public partial class Form_Monitor : MyFormType
        {
            /// <summary>
            /// Backing field for the singleton. It is null until makeInstance runs, and every
            /// control accessor below resolves against it through _this_.
            /// </summary>
            private static Form_Monitor ___inst = null;
            public static Form_Monitor _this_ { get { return ___inst; } }

            /// <summary>
            /// Nested description of the form's control tree. Inside mainPnl, the bordered content
            /// panel holds a server panel with ten vm labels and three buttons, a keyboard panel
            /// with a bitmap, a groups list panel and a contacts list panel. The contacts list
            /// declares four named columns, and the header panel holds eleven buttons. The control
            /// names here match the names requested by many of the accessor methods below.
            /// </summary>
            private static string __xml_str__ = "<class name=\"Form_Monitor\">   <class  type=\"Panel\" name=\"mainPnl\"                                  >       <class  type=\"Panel\" name=\"contentPnlBrdr\"                       >           <class  type=\"Panel\" name=\"contentPnl\"                       >               <class  type=\"Panel\" name=\"ServerPnl_Brdr\"               >                   <class  type=\"Panel\" name=\"ServerPnl\"                >                       <class  type=\"Label\" name=\"vmLbl_10\"             text=\"vm\" ></class>                       <class  type=\"Label\" name=\"vmLbl_9\"              text=\"vm\" ></class>                       <class  type=\"Label\" name=\"vmLbl_8\"              text=\"vm\" ></class>                       <class  type=\"Label\" name=\"vmLbl_7\"              text=\"vm\" ></class>                       <class  type=\"Label\" name=\"vmLbl_6\"              text=\"vm\" ></class>                       <class  type=\"Label\" name=\"vmLbl_5\"              text=\"vm\" ></class>                       <class  type=\"Label\" name=\"vmLbl_4\"              text=\"vm\" ></class>                       <class  type=\"Label\" name=\"vmLbl_3\"              text=\"vm\" ></class>                       <class  type=\"Label\" name=\"vmLbl_2\"              text=\"vm\" ></class>                       <class  type=\"Label\" name=\"vmLbl_1\"              text=\"vm\" ></class>                       <class  type=\"Button\" name=\"spareBut2\"           ></class>                       <class  type=\"Button\" name=\"spareBut1\"           ></class>                       <class  type=\"Button\" name=\"statusBut\"           text=\"Get Status\" ></class>                   </class>               </class>               <class  type=\"Panel\" name=\"keyboardPnl\"                  >                   <class  type=\"BitMap\" name=\"keyboardPB\"              ></class>               </class>               <class  type=\"Panel\" name=\"groupsPnl\"                    >                   <class  type=\"Panel\" name=\"groupsListPnl\"            >                       <class  type=\"ListView\" name=\"groupsList\"        ><list><obj><name> </name><int>0</int><int>300</int></obj></list></class>                   </class>               </class>               <class  type=\"Panel\" name=\"contactsPnl\"                  >                   <class  type=\"Panel\" name=\"contactsListPnl\"          >                       <class  type=\"ListView\" name=\"contactList\"       ><list><obj><name>Contact</name><int>0</int><int>150</int></obj><obj><name>Last Author</name><int>0</int><int>150</int></obj><obj><name>Last Msg Time</name><int>0</int><int>250</int></obj><obj><name>Last Message</name><int>0</int><int>350</int></obj></list></class>                   </class>               </class>           </class>       </class>       <class  type=\"Panel\" name=\"headerPnl\"                            >           <class  type=\"Button\" name=\"forwardBut\"                      icon=\"nav_right_256\" ></class>           <class  type=\"Button\" name=\"helpBut\"                         icon=\"help\" ></class>           <class  type=\"Button\" name=\"tipsBut\"                         icon=\"tool_tip\" ></class>           <class  type=\"Button\" name=\"touchBehaviorBut\"                ></class>           <class  type=\"Button\" name=\"iconBut\"                         text=\"Icon\" ></class>           <class  type=\"Button\" name=\"contactsBut\"                     icon=\"contacts_256\" ></class>           <class  type=\"Button\" name=\"hamburgerBut\"                    icon=\"hamburger\" ></class>           <class  type=\"Button\" name=\"homeBut\"                         icon=\"home\" ></class>           <class  type=\"Button\" name=\"openPickerBut\"                   icon=\"file_256\" ></class>           <class  type=\"Button\" name=\"backBut\"                         icon=\"nav_left_256\" ></class>           <class  type=\"Button\" name=\"connectedBut\"                    ></class>       </class>   </class> </class>";

            /*----------------------------------------------------------------
			 * Singleton.
			 *----------------------------------------------------------------*/
            public static bool haveInstance()
            {
                // Lets callers check for the form without creating it.
                return ___inst != null;
            }
            /// <summary>
            /// Only the first call creates and builds the form; later calls do nothing and keep the
            /// existing instance.
            /// </summary>
            public static void makeInstance(string indent)
            {
                if (___inst == null)
                {
                    // The field is assigned before the build starts, so _this_ already returns the
                    // new form while the build runs.
                    ___inst = new MyForms.Form_Monitor();
                    StartBuildForm_Instance(indent, ___inst);
                }
            }

            /// <summary>
            /// Registers the form with its fixed form identifier through the base constructor.
            /// </summary>
            public Form_Monitor() : base(eForms.eForm_Monitor) { }

            public static bool has_VM_1 = true;
            public static bool has_VM_2 = true;
            public static bool has_VM_3 = false;
            public static bool has_VM_4 = false;
            public static bool has_VM_5 = true;
            public static bool has_VM_6 = true;
            public static bool has_VM_7 = false;
            /// <summary>
            /// The private accessors pass the form name along with the control name and the
            /// instance. Each call does a new lookup and casts the result to the expected control
            /// type.
            /// </summary>
            private static MyControl_ListView contactList() { return (MyControl_ListView)getInstance("Form_Monitor", __METHOD__("contactList"), _this_); }

            public static MyControl_ListView _myContactList;

            public static MyControl_Panel _myContactListPnl;
            private static MyControl_ListView groupsList() { return (MyControl_ListView)getInstance("Form_Monitor", __METHOD__("groupsList"), _this_); }

            public static MyControl_Label _myContactList_Label;

            public static MyControl_ListView _myGroupsList;
            private static MyControl_Panel groupsPnl() { return (MyControl_Panel)getInstance("Form_Monitor", __METHOD__("groupsPnl"), _this_); }
            private static MyControl_Panel contactsPnl() { return (MyControl_Panel)getInstance("Form_Monitor", __METHOD__("contactsPnl"), _this_); }
            public static MyControl_Panel _myGroupsListPnl;
            public static MyControl_Label _myGroupsList_Label;

            public static MyControl_Panel _myGroupsPnl;
            public static MyControl_Panel _myContactsPnl;

            /// <summary>
            /// The current group and thread start empty: null for the group and the name, and -1
            /// for the thread ID.
            /// </summary>
            public  static TMA_Cloud.CloudML.MyGroup currentGroupName = null;
            public static long CurrentThreadID = -1;
            public static string CurrentThreadName = null;

            public static string kInvalidOrg = "";

            private static MyControl_Panel groupsListPnl() { return (MyControl_Panel)getInstance("Form_Monitor", __METHOD__("groupsListPnl"), _this_); }

            private static MyControl_Panel contactsListPnl() { return (MyControl_Panel)getInstance("Form_Monitor", __METHOD__("contactsListPnl"), _this_); }

            private static MyControl_Button openPickerBut() { return (MyControl_Button)getInstance("Form_Monitor", __METHOD__("openPickerBut"), _this_); }
            private static MyControl_Button homeBut() { return (MyControl_Button)getInstance("Form_Monitor", __METHOD__("homeBut"), _this_); }
            private static MyControl_Button hamburgerBut() { return (MyControl_Button)getInstance("Form_Monitor", __METHOD__("hamburgerBut"), _this_); }
            private static MyControl_Button contactsBut() { return (MyControl_Button)getInstance("Form_Monitor", __METHOD__("contactsBut"), _this_); }
            private static MyControl_Button touchBehaviorBut() { return (MyControl_Button)getInstance("Form_Monitor", __METHOD__("touchBehaviorBut"), _this_); }
            private static MyControl_Panel ServerPnl() { return (MyControl_Panel)getInstance("Form_Monitor", __METHOD__("ServerPnl"), _this_); }
            private static MyControl_Button spareBut2() { return (MyControl_Button)getInstance("Form_Monitor", __METHOD__("spareBut2"), _this_); }
            private static MyControl_Button spareBut1() { return (MyControl_Button)getInstance("Form_Monitor", __METHOD__("spareBut1"), _this_); }
            private static MyControl_Button statusBut() { return (MyControl_Button)getInstance("Form_Monitor", __METHOD__("statusBut"), _this_); }

            private static MyControl_Label vmLbl_1() { return (MyControl_Label)getInstance("Form_Monitor", __METHOD__("vmLbl_1"), _this_); }
            private static MyControl_Label vmLbl_10() { return (MyControl_Label)getInstance("Form_Monitor", __METHOD__("vmLbl_10"), _this_); }
            private static MyControl_Label vmLbl_9() { return (MyControl_Label)getInstance("Form_Monitor", __METHOD__("vmLbl_9"), _this_); }
            private static MyControl_Label vmLbl_8() { return (MyControl_Label)getInstance("Form_Monitor", __METHOD__("vmLbl_8"), _this_); }
            private static MyControl_Label vmLbl_7() { return (MyControl_Label)getInstance("Form_Monitor", __METHOD__("vmLbl_7"), _this_); }
            private static MyControl_Label vmLbl_6() { return (MyControl_Label)getInstance("Form_Monitor", __METHOD__("vmLbl_6"), _this_); }
            private static MyControl_Label vmLbl_5() { return (MyControl_Label)getInstance("Form_Monitor", __METHOD__("vmLbl_5"), _this_); }
            private static MyControl_Label vmLbl_4() { return (MyControl_Label)getInstance("Form_Monitor", __METHOD__("vmLbl_4"), _this_); }
            private static MyControl_Label vmLbl_3() { return (MyControl_Label)getInstance("Form_Monitor", __METHOD__("vmLbl_3"), _this_); }
            private static MyControl_Label vmLbl_2() { return (MyControl_Label)getInstance("Form_Monitor", __METHOD__("vmLbl_2"), _this_); }

            private static MyControl_Panel ServerPnl_Brdr() { return (MyControl_Panel)getInstance("Form_Monitor", __METHOD__("ServerPnl_Brdr"), _this_); }

            /// <summary>
            /// The overrides of base-class accessors use the two-argument lookup, with only the
            /// control name and the instance. They let shared form code reach this form's standard
            /// panels and buttons.
            /// </summary>
            public override MyControl_Panel mainPnl() { return (MyControl_Panel)getInstance(__METHOD__("mainPnl"), _this_); }

            public override MyControl_Panel headerPnl() { return (MyControl_Panel)getInstance(__METHOD__("headerPnl"), _this_); }

            public override MyControl_Button backBut() { return (MyControl_Button)getInstance(__METHOD__("backBut"), _this_); }

            public override MyControl_Button forwardBut() { return (MyControl_Button)getInstance(__METHOD__("forwardBut"), _this_); }

            public override MyControl_Button iconBut() { return (MyControl_Button)getInstance(__METHOD__("iconBut"), _this_); }
            public override MyControl_Button connectedBut() { return (MyControl_Button)getInstance(__METHOD__("connectedBut"), _this_); }

            public override MyControl_Button helpBut() { return (MyControl_Button)getInstance(__METHOD__("helpBut"), _this_); }
            public override MyControl_Button tipsBut() { return (MyControl_Button)getInstance(__METHOD__("tipsBut"), _this_); }

            public override MyControl_Panel contentPnlBrdr() { return (MyControl_Panel)getInstance(__METHOD__("contentPnlBrdr"), _this_); }

            public override MyControl_Panel contentPnl() { return (MyControl_Panel)getInstance(__METHOD__("contentPnl"), _this_); }
            public override MyControl_Panel keyboardPnl() { return (MyControl_Panel)getInstance(__METHOD__("keyboardPnl"), _this_); }
            public override MyControl_BitMap keyboardPB() { return (MyControl_BitMap)getInstance(__METHOD__("keyboardPB"), _this_); }

            /// <summary>
            /// The draggable, diagnostic, help and message-box parts are fetched by name in the
            /// same way as the header controls.
            /// </summary>
            public override MyControl_Panel draggablePnl() { return (MyControl_Panel)getInstance(__METHOD__("draggablePnl"), _this_); }
            public override MyControl_Panel draggableInnerPnl() { return (MyControl_Panel)getInstance(__METHOD__("draggableInnerPnl"), _this_); }
            public override MyControl_Label draggableMsgLbl_1() { return (MyControl_Label)getInstance(__METHOD__("draggableMsgLbl_1"), _this_); }
            public override MyControl_Label draggableMsgLbl_2() { return (MyControl_Label)getInstance(__METHOD__("draggableMsgLbl_2"), _this_); }


            public override MyControl_Panel diagPnl() { return (MyControl_Panel)getInstance(__METHOD__("diagPnl"), _this_); }
            public override MyControl_Panel diagInnerPnl() { return (MyControl_Panel)getInstance(__METHOD__("diagInnerPnl"), _this_); }
            public override MyControl_Label diagMsgLbl_1() { return (MyControl_Label)getInstance(__METHOD__("diagMsgLbl_1"), _this_); }

            public override MyControl_Panel helpPnl() { return (MyControl_Panel)getInstance(__METHOD__("helpPnl"), _this_); }
            public override MyControl_Panel helpBorderPnl() { return (MyControl_Panel)getInstance(__METHOD__("helpBorderPnl"), _this_); }
            public override MyControl_Panel helpInnerPnl() { return (MyControl_Panel)getInstance(__METHOD__("helpInnerPnl"), _this_); }
            public override MyControl_Button helpContentsBut() { return (MyControl_Button)getInstance(__METHOD__("helpContentsBut"), _this_); }

            public override MyControl_Panel msgPnl() { return (MyControl_Panel)getInstance(__METHOD__("msgPnl"), _this_); }

            public override MyControl_Panel msgBorderPnl() { return (MyControl_Panel)getInstance(__METHOD__("msgBorderPnl"), _this_); }
            public override MyControl_Panel msgInnerPnl() { return (MyControl_Panel)getInstance(__METHOD__("msgInnerPnl"), _this_); }
            public override MyControl_Panel msgIcon() { return (MyControl_Panel)getInstance(__METHOD__("msgIcon"), _this_); }
            public override MyControl_Label msgLbl_5() { return (MyControl_Label)getInstance(__METHOD__("msgLbl_5"), _this_); }
            public override MyControl_Label msgLbl_4() { return (MyControl_Label)getInstance(__METHOD__("msgLbl_4"), _this_); }
            public override MyControl_Label msgLbl_3() { return (MyControl_Label)getInstance(__METHOD__("msgLbl_3"), _this_); }
            public override MyControl_Label msgLbl_2() { return (MyControl_Label)getInstance(__METHOD__("msgLbl_2"), _this_); }
            public override MyControl_Label msgLbl_1() { return (MyControl_Label)getInstance(__METHOD__("msgLbl_1"), _this_); }
            public override MyControl_Button msgCancelBut() { return (MyControl_Button)getInstance(__METHOD__("msgCancelBut"), _this_); }
            public override MyControl_Button msgOKBut() { return (MyControl_Button)getInstance(__METHOD__("msgOKBut"), _this_); }

            /// <summary>
            /// The message box exposes eight numbered buttons and three custom buttons, each
            /// resolved by name on every call.
            /// </summary>
            public override MyControl_Button msgBut_1() { return (MyControl_Button)getInstance(__METHOD__("msgBut_1"), _this_); }
            public override MyControl_Button msgBut_2() { return (MyControl_Button)getInstance(__METHOD__("msgBut_2"), _this_); }
            public override MyControl_Button msgBut_3() { return (MyControl_Button)getInstance(__METHOD__("msgBut_3"), _this_); }
            public override MyControl_Button msgBut_4() { return (MyControl_Button)getInstance(__METHOD__("msgBut_4"), _this_); }
            public override MyControl_Button msgBut_5() { return (MyControl_Button)getInstance(__METHOD__("msgBut_5"), _this_); }
            public override MyControl_Button msgBut_6() { return (MyControl_Button)getInstance(__METHOD__("msgBut_6"), _this_); }
            public override MyControl_Button msgBut_7() { return (MyControl_Button)getInstance(__METHOD__("msgBut_7"), _this_); }
            public override MyControl_Button msgBut_8() { return (MyControl_Button)getInstance(__METHOD__("msgBut_8"), _this_); }
            public override MyControl_Button msgCustomBut_0() { return (MyControl_Button)getInstance(__METHOD__("msgCustomBut_0"), _this_); }
            public override MyControl_Button msgCustomBut_1() { return (MyControl_Button)getInstance(__METHOD__("msgCustomBut_1"), _this_); }
            public override MyControl_Button msgCustomBut_2() { return (MyControl_Button)getInstance(__METHOD__("msgCustomBut_2"), _this_); }
        }
    }
}
