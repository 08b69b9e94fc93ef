/*
 * Implements the profile page, where the signed-in user changes password, nickname, class name and
 * avatar picture. Each control is reached through a small accessor that looks it up by name in the
 * shared ___inst registry. The static _my properties call those accessors again on every read
 * instead of holding a reference. The framework drives the page through overridden hooks:
 * FixLayoutOrder arranges the header buttons and the navigation list, InitDiag fills the fields
 * from MyCntx.Current_Login, and OnFormClose blanks the user label. getExtraHelpStk builds this
 * page's help entries on top of the standard set.
 */
namespace FenvaTra
{
    using global::DebugStuff;
    using static FenvaTra.MyDrawing;

    using TMA_Cloud;

    using static DebugStuff.Global;

    public partial class MyForms
    {
        public partial class Form_Profile : MyFormType
        {
                            /// <summary>
                            /// Looks up clrPicBut through getInstance using the form name plus the
                            /// member name. The explicit cast lets a null result through as null,
                            /// but throws InvalidCastException if the registered control has
                            /// another type. Every static accessor down to textBoxPnlBdr follows
                            /// this same pattern with its own name and type.
                            /// </summary>
                            static MyControl_Button clrPicBut()
                                { return (MyControl_Button)getInstance("Form_Profile", __METHOD__("clrPicBut"), ___inst); }
            static MyControl_Panel picturePnl()
                                { return (MyControl_Panel)getInstance("Form_Profile", __METHOD__("picturePnl"), ___inst); }
            static MyControl_Label nicknameLbl()
                                { return (MyControl_Label)getInstance("Form_Profile", __METHOD__("nicknameLbl"), ___inst); }
            static MyControl_TextBox nicknameTB()
                                { return (MyControl_TextBox)getInstance("Form_Profile", __METHOD__("nicknameTB"), ___inst); }
            static MyControl_Button showPWBut()
                                { return (MyControl_Button)getInstance("Form_Profile", __METHOD__("showPWBut"), ___inst); }
            static MyControl_Label verifyReasonLbl()
                                { return (MyControl_Label)getInstance("Form_Profile", __METHOD__("verifyReasonLbl"), ___inst); }
            /// <summary>
            /// pwRequiredLbl and verifyReasonLbl are only reached here through their _my wrapper
            /// properties further down.
            /// </summary>
            static MyControl_Label pwRequiredLbl()
                                { return (MyControl_Label)getInstance("Form_Profile", __METHOD__("pwRequiredLbl"), ___inst); }
            static MyControl_Panel nonKeyboardPnl()
                                { return (MyControl_Panel)getInstance("Form_Profile", __METHOD__("nonKeyboardPnl"), ___inst); }
            static MyControl_Button keyboardBut()
                                { return (MyControl_Button)getInstance("Form_Profile", __METHOD__("keyboardBut"), ___inst); }
            static MyControl_Panel nonKeyboardPnlBrdr()
                                { return (MyControl_Panel)getInstance("Form_Profile", __METHOD__("nonKeyboardPnlBrdr"), ___inst); }
            static MyControl_Button touchBehaviorBut()
                                { return (MyControl_Button)getInstance("Form_Profile", __METHOD__("touchBehaviorBut"), ___inst); }
            /// <summary>
            /// homeBut is looked up like the others, but FixLayoutOrder hides it, so the profile
            /// page never shows it.
            /// </summary>
            static MyControl_Button homeBut()
                                { return (MyControl_Button)getInstance("Form_Profile", __METHOD__("homeBut"), ___inst); }
            static MyControl_TextBox classTB()
                                { return (MyControl_TextBox)getInstance("Form_Profile", __METHOD__("classTB"), ___inst); }
            static MyControl_Label classLbl()
                                { return (MyControl_Label)getInstance("Form_Profile", __METHOD__("classLbl"), ___inst); }
            static MyControl_Button contactsBut()
                                { return (MyControl_Button)getInstance("Form_Profile", __METHOD__("contactsBut"), ___inst); }
            static MyControl_Button openPickerBut()
                                { return (MyControl_Button)getInstance("Form_Profile", __METHOD__("openPickerBut"), ___inst); }
            static MyControl_Panel textBoxPnl()
                                { return (MyControl_Panel)getInstance("Form_Profile", __METHOD__("textBoxPnl"), ___inst); }
            static MyControl_Label CurrentUserLbl()
                                { return (MyControl_Label)getInstance("Form_Profile", __METHOD__("CurrentUserLbl"), ___inst); }
            static MyControl_Panel picturePnlBdr()
                                { return (MyControl_Panel)getInstance("Form_Profile", __METHOD__("picturePnlBdr"), ___inst); }
            static MyControl_Panel textBoxPnlBdr()
                                { return (MyControl_Panel)getInstance("Form_Profile", __METHOD__("textBoxPnlBdr"), ___inst); }

            /// <summary>
            /// These overrides answer the base form's virtual control accessors and pass no form
            /// name to getInstance, only the member name and ___inst. Base-class code that calls
            /// mainPnl, headerPnl and the rest therefore gets the controls resolved for this page.
            /// </summary>
            public override MyControl_Panel
                mainPnl() { return (MyControl_Panel)getInstance(__METHOD__("mainPnl"), ___inst); }
            public override MyControl_Panel
                headerPnl() { return (MyControl_Panel)getInstance(__METHOD__("headerPnl"), ___inst); }
            public override MyControl_Button
                backBut() { return (MyControl_Button)getInstance(__METHOD__("backBut"), ___inst); }

            public override MyControl_Button
                forwardBut() { return (MyControl_Button)getInstance(__METHOD__("forwardBut"), ___inst); }

            public override MyControl_Button
                iconBut() { return (MyControl_Button)getInstance(__METHOD__("iconBut"), ___inst); }

            public override MyControl_Button
                connectedBut() { return (MyControl_Button)getInstance(__METHOD__("connectedBut"), ___inst); }
            public override MyControl_Button
                helpBut() { return (MyControl_Button)getInstance(__METHOD__("helpBut"), ___inst); }
            public override MyControl_Button
                tipsBut() { return (MyControl_Button)getInstance(__METHOD__("tipsBut"), ___inst); }
            public override MyControl_Panel
                contentPnlBrdr() { return (MyControl_Panel)getInstance(__METHOD__("contentPnlBrdr"), ___inst); }
            public override MyControl_Panel
                contentPnl() { return (MyControl_Panel)getInstance(__METHOD__("contentPnl"), ___inst); }
            /// <summary>
            /// The keyboard panel and its bitmap are supplied through the base overrides. The
            /// page's own keyboardBut is separate and is placed in the header by FixLayoutOrder.
            /// </summary>
            public override MyControl_Panel
                keyboardPnl() { return (MyControl_Panel)getInstance(__METHOD__("keyboardPnl"), ___inst); }
            public override MyControl_BitMap
                keyboardPB() { return (MyControl_BitMap)getInstance(__METHOD__("keyboardPB"), ___inst); }
            public override MyControl_Panel
                draggablePnl() { return (MyControl_Panel)getInstance(__METHOD__("draggablePnl"), ___inst); }
            public override MyControl_Panel
                draggableInnerPnl() { return (MyControl_Panel)getInstance(__METHOD__("draggableInnerPnl"), ___inst); }
            public override MyControl_Label
                draggableMsgLbl_1() { return (MyControl_Label)getInstance(__METHOD__("draggableMsgLbl_1"), ___inst); }
            public override MyControl_Label
                draggableMsgLbl_2() { return (MyControl_Label)getInstance(__METHOD__("draggableMsgLbl_2"), ___inst); }
            public override MyControl_Panel
                diagPnl() { return (MyControl_Panel)getInstance(__METHOD__("diagPnl"), ___inst); }
            public override MyControl_Panel
                diagInnerPnl() { return (MyControl_Panel)getInstance(__METHOD__("diagInnerPnl"), ___inst); }
            public override MyControl_Label
                diagMsgLbl_1() { return (MyControl_Label)getInstance(__METHOD__("diagMsgLbl_1"), ___inst); }
            public override MyControl_Panel
                helpPnl() { return (MyControl_Panel)getInstance(__METHOD__("helpPnl"), ___inst); }
            public override MyControl_Panel
                helpBorderPnl() { return (MyControl_Panel)getInstance(__METHOD__("helpBorderPnl"), ___inst); }
            public override MyControl_Panel
                helpInnerPnl() { return (MyControl_Panel)getInstance(__METHOD__("helpInnerPnl"), ___inst); }
            public override MyControl_Button
                helpContentsBut() { return (MyControl_Button)getInstance(__METHOD__("helpContentsBut"), ___inst); }
            /// <summary>
            /// The message-box group consists of a panel, a border, an inner panel, an icon, five
            /// labels, OK and Cancel buttons, eight numbered buttons and six custom buttons. All of
            /// them are resolved the same way as the other overrides.
            /// </summary>
            public override MyControl_Panel
                msgPnl() { return (MyControl_Panel)getInstance(__METHOD__("msgPnl"), ___inst); }
            public override MyControl_Panel
                msgBorderPnl() { return (MyControl_Panel)getInstance(__METHOD__("msgBorderPnl"), ___inst); }
            public override MyControl_Panel
                msgInnerPnl() { return (MyControl_Panel)getInstance(__METHOD__("msgInnerPnl"), ___inst); }
            public override MyControl_Panel
                msgIcon() { return (MyControl_Panel)getInstance(__METHOD__("msgIcon"), ___inst); }
            public override MyControl_Label
                msgLbl_5() { return (MyControl_Label)getInstance(__METHOD__("msgLbl_5"), ___inst); }
            public override MyControl_Label
                msgLbl_4() { return (MyControl_Label)getInstance(__METHOD__("msgLbl_4"), ___inst); }
            public override MyControl_Label
                msgLbl_3() { return (MyControl_Label)getInstance(__METHOD__("msgLbl_3"), ___inst); }
            public override MyControl_Label
                msgLbl_2() { return (MyControl_Label)getInstance(__METHOD__("msgLbl_2"), ___inst); }
            public override MyControl_Label
                msgLbl_1() { return (MyControl_Label)getInstance(__METHOD__("msgLbl_1"), ___inst); }
            public override MyControl_Button
                msgCancelBut() { return (MyControl_Button)getInstance(__METHOD__("msgCancelBut"), ___inst); }
            public override MyControl_Button
                msgOKBut() { return (MyControl_Button)getInstance(__METHOD__("msgOKBut"), ___inst); }
            public override MyControl_Button
                msgBut_1() { return (MyControl_Button)getInstance(__METHOD__("msgBut_1"), ___inst); }
            public override MyControl_Button
                msgBut_2() { return (MyControl_Button)getInstance(__METHOD__("msgBut_2"), ___inst); }
            public override MyControl_Button
                msgBut_3() { return (MyControl_Button)getInstance(__METHOD__("msgBut_3"), ___inst); }
            public override MyControl_Button
                msgBut_4() { return (MyControl_Button)getInstance(__METHOD__("msgBut_4"), ___inst); }
            public override MyControl_Button
                msgBut_5() { return (MyControl_Button)getInstance(__METHOD__("msgBut_5"), ___inst); }
            public override MyControl_Button
                msgBut_6() { return (MyControl_Button)getInstance(__METHOD__("msgBut_6"), ___inst); }
            public override MyControl_Button
                msgBut_7() { return (MyControl_Button)getInstance(__METHOD__("msgBut_7"), ___inst); }
            public override MyControl_Button
                msgBut_8() { return (MyControl_Button)getInstance(__METHOD__("msgBut_8"), ___inst); }
            /// <summary>
            /// The custom message buttons are numbered from 0, while msgBut starts at 1. Keep that
            /// offset in mind when indexing across both sets.
            /// </summary>
            public override MyControl_Button
                msgCustomBut_0() { return (MyControl_Button)getInstance(__METHOD__("msgCustomBut_0"), ___inst); }
            public override MyControl_Button
                msgCustomBut_1() { return (MyControl_Button)getInstance(__METHOD__("msgCustomBut_1"), ___inst); }
            public override MyControl_Button
                msgCustomBut_2() { return (MyControl_Button)getInstance(__METHOD__("msgCustomBut_2"), ___inst); }
            public override MyControl_Button
                msgCustomBut_3() { return (MyControl_Button)getInstance(__METHOD__("msgCustomBut_3"), ___inst); }
            public override MyControl_Button
                msgCustomBut_4() { return (MyControl_Button)getInstance(__METHOD__("msgCustomBut_4"), ___inst); }
            public override MyControl_Button
                msgCustomBut_5() { return (MyControl_Button)getInstance(__METHOD__("msgCustomBut_5"), ___inst); }

            /// <summary>
            /// Each wrapper property calls its accessor on every read, so it returns whatever
            /// getInstance currently resolves. Code that needs a stable reference across a long
            /// operation should read the property once into a local.
            /// </summary>
            public static MyControl_Panel                   _myTextBoxPnlBdr { get { return textBoxPnlBdr(); } }
            public static MyControl_Panel                   _myTextBoxPnl { get { return textBoxPnl(); } }
            public static MyControl_Label                   _myPwRequiredLbl { get { return pwRequiredLbl(); } }
            public static MyControl_Panel                   _myPicturePnlBdr { get { return picturePnlBdr(); } }
            public static MyControl_Panel                   _myPicturePnl { get { return picturePnl(); } }
            /// <summary>
            /// Several wrappers from here on call accessors that are not among the lookups listed
            /// above, such as iconPB, loadPicBut, userLbl, currPassTB, newPassTB and saveBut. They
            /// still resolve to the same registry by name.
            /// </summary>
            public static MyControl_BitMap                  _myIconPB { get { return iconPB(); } }

            public static MyControl_Button                  _myLoadPicBut { get { return loadPicBut(); } }
            public static MyControl_Button                  _myClrPicBut { get { return clrPicBut(); } }
            public static MyControl_Label                   _myCurrentUserLbl { get { return CurrentUserLbl(); } }
            public static MyControl_Label                   _myUserLbl { get { return userLbl(); } }
            public static MyControl_Label                   _myClassLbl { get { return classLbl(); } }
            public static MyControl_TextBox                 _myClassTB { get { return classTB(); } }
            public static MyControl_Label                   _myCurrPassLbl { get { return currPassLbl(); } }
            public static MyControl_TextBox                 _myCurPassTB { get { return currPassTB(); } }
            public static MyControl_Button                  _myShowPWBut { get { return showPWBut(); } }

            public static MyControl_Button                  _myHomeBut { get { return homeBut(); } }
            public static MyControl_Label                   _myNewPassLbl { get { return newPassLbl(); } }
            public static MyControl_TextBox                 _myNewPassTB { get { return newPassTB(); } }
            public static MyControl_Label                   _myNicknameLbl { get { return nicknameLbl(); } }
            public static MyControl_TextBox                 _myNicknameTB { get { return nicknameTB(); } }
            public static MyControl_Label                   _myVerifyReasonLbl { get { return verifyReasonLbl(); } }
            public static MyControl_Button                  _mySaveBut { get { return saveBut(); } }
            public static MyControl_Panel                   _myNonKeyboardPnlBrdr { get { return nonKeyboardPnlBrdr(); } }
            public static MyControl_Panel                   _myNonKeyboardPnl { get { return nonKeyboardPnl(); } }
            /// <summary>
            /// Despite its name, this property returns the touchBehaviorBut button, typed as
            /// MyControl_Button.
            /// </summary>
            public static MyControl_Button                  _myTouchBehaviorMsg { get { return touchBehaviorBut(); } }

            /// <summary>
            /// These are fixed caption strings, and each getter returns a literal. Most include
            /// trailing spaces, which are part of the string that callers receive.
            /// </summary>
            public static string kCurrPassLbl { get { return "Password  "; } }
            public static string          kNewPassLbl { get { return "New Password  "; } }
            public static string          kNicknameLbl { get { return "Nickname  "; } }
            public static string          kClassLbl { get { return "Class Name (optional) "; } }
            public static string          kNewUsernameLbl { get { return "New User Name "; } }
            public static string          kFNameLbl { get { return "First Name  "; } }
            public static string          kLNameLbl { get { return "Last Name  "; } }
            public static string          kLVerifyLbl { get { return "Click checkbox to verify New Username"; } }



            /// <summary>
            /// Returns the __xml_str__ text, which the form framework obtains through this
            /// override.
            /// </summary>
            public override string getXmlStr()
            {
                return __xml_str__;
            }
            /// <summary>
            /// Routes the back press to the same handler as a click on the on-screen back button,
            /// so both paths behave the same.
            /// </summary>
            public override void drdBackButtonPress(string indent)
            {
                BT_Clk__backBut(indent);
            }
            /// <summary>
            /// Left empty because none of the controls declared for this page is a list view.
            /// </summary>
            public override void clearListSelections(string indent)
            {
            }
            /// <summary>
            /// Blanks the user label when the page closes. InitDiag writes its text again the next
            /// time the page is set up.
            /// </summary>
            public override void OnFormClose(string indent)
            {
                // The lookup can yield null, for example if the control is not registered when the
                // form closes, so the label is only written when it resolves.
                if (_myUserLbl != null)
                {
                    _myUserLbl.myText = "";
                }
            }

            /// <summary>
            /// Passes debugPrint: false, so this call is made with printing switched off.
            /// </summary>
            public override void OnFormOpen(string indent)
            {
                MyDebug.DPrint($"{indent}{NamedPtr}", debugPrint: false);
            }

            /// <summary>
            /// Delegates to the shared DumpForm routine, passing this page as the form to dump.
            /// </summary>
            public override void DumpMe(string indent) => DumpForm(indent, this);

            /// <summary>
            /// The null-conditional makes this a silent no-op while _this_ is null, so it can be
            /// called before the page instance is set.
            /// </summary>
            public override void refreshMe(string indent = "")
            {
                _this_?.baseMyRefresh(indent);
            }

            /// <summary>
            /// Appends this page's items to help_list after the standard items, so page-specific
            /// help appears below the shared entries.
            /// </summary>
            public override void getExtraHelpStk(string indent, MyLinkedList<HelpInfo> help_list)
            {
                setupExtraHelp_Standard(indent, help_list);


                // entry holds the icon used for each following makeHelpItem call until it is
                // reassigned. For that reason the first three items all share Entity.Space.
                ML.EntityPair entry = Entity.Space;
                makeHelpItem(indent, help_list, entry , "This page allows personal profile items to be added/changed  the Original password is required for any changes");
                makeHelpItem(indent, help_list, entry , "--New PW-- Passwords have few restrictions. Simple numbers/letters/symbols");
                makeHelpItem(indent, help_list, entry , "--Nickname-- Nickname to make identification easier/simpler as part of Groups and folder names.");
                // The unchecked-checkbox icon marks the user-name item. The follow-up line from
                // kTT_UserName1 uses EmptySpace, so it reads as a continuation of that item.
                entry = Entity.ChkBoxUnChecked;
                makeHelpItem(indent, help_list, entry , "--New User Name--The Verified checkbox for User Name must be set. This will senda 6 digit code to the user-name (email or txt-number).");
                entry = Entity.EmptySpace;
                makeHelpItem(indent, help_list, entry , kTT_UserName1);
                // Each of the last three items pairs its action text with a matching entity:
                // Upload, Trash and Save.
                entry = Entity.Upload;
                makeHelpItem(indent, help_list, entry , "[Upload] a picture to use as avatar/personal-icon");
                entry = Entity.Trash;
                makeHelpItem(indent, help_list, entry , "[Clear] the current picture used as avatar/personal-icon");
                entry = Entity.Save;
                makeHelpItem(indent, help_list, entry , "[Save Changes] Saving is not done automatically");
            }



            /// <summary>
            /// Arranges the header and the navigation controls. loadCommonControlPtrs runs last,
            /// after the header buttons, colours and Nav_controlList entries are in place.
            /// </summary>
            public override void FixLayoutOrder(string indent)
            {
                MyDebug.DPrint_whereFrom($"{indent}here", MyDebug.kBaseCall);
                // Header buttons are added in this order: hamburger, keyboard, file picker,
                // contacts. Reordering these calls changes the order in which addButtonToHeader
                // receives them.
                addButtonToHeader(indent, hamburgerBut(),    kTT_Hamburger);
                addButtonToHeader(indent, keyboardBut(),     kTT_Keyboard);
                addButtonToHeader(indent, openPickerBut(),   kTT_FilePicker);
                addButtonToHeader(indent, contactsBut(),     kTT_Contacts);

                // The home button is hidden on this page even though it has an accessor and a
                // wrapper property.
                homeBut().setVisible(indent, false);

                _myIconPB.myBackColor     =  SysConst . kContentPnl_BackColor;
                _myIconPB.myBackColor     =  SysConst . kContentPnl_BackColor - SysConst.kMac_Adjust_BackColor;

                // The show-password button gets the same adjusted content-panel background as the
                // icon picture box.
                _myShowPWBut.myBackColor     =  SysConst . kContentPnl_BackColor - SysConst.kMac_Adjust_BackColor;

                // Controls are appended in sequence: current password, show-password, new
                // password, nickname, load picture, clear picture, save. Anything that walks
                // Nav_controlList sees them in that order, and a new field must be inserted at its
                // intended position.
                Nav_controlList.Add(_myCurPassTB);
                Nav_controlList.Add(_myShowPWBut);
                Nav_controlList.Add(_myNewPassTB);
                Nav_controlList.Add(_myNicknameTB);
                Nav_controlList.Add(_myLoadPicBut);
                Nav_controlList.Add(_myClrPicBut);
                Nav_controlList.Add(_mySaveBut);

                loadCommonControlPtrs(indent);
            }

            /// <summary>
            /// Connection changes go straight to the base handler, with no page-specific handling
            /// here.
            /// </summary>
            public override void doConnected( string indent, bool connected) { doConnectedBase(indent, connected); }






            /// <summary>
            /// Uses the default forced-layout rules. defaultForcedLayout sets both out flags and
            /// supplies the return value.
            /// </summary>
            public override bool HasForcedLayout(out bool forceToPortrait, out bool forceToLandscape) 
                { return defaultForcedLayout(out forceToPortrait, out forceToLandscape); }

            /// <summary>
            /// Empty overrides satisfy abstract or virtual members of MyFormType that this page has
            /// no use for.
            /// </summary>
            public override void futureMethod_0(string indent) {}
            public override MyControl_Button get_myHamburgerBut() { return hamburgerBut(); }
            /// <summary>
            /// Row selection is ignored, because this page declares no list view.
            /// </summary>
            public override void doOnSelected(string indent, MyForms.MyControl_ListView list, int row) { }
            /// <summary>
            /// Fills the page from MyCntx.Current_Login and the cloud connection state.
            /// CalcFormSizes runs first so that sizes are computed before any control is changed.
            /// </summary>
            public override void InitDiag(string indent)
            {
                string outpt = MyDebug.DPrint_whereFrom($"{indent}here", MyDebug.kDeepStack);

                CalcFormSizes(indent);

                // The label gets its caption and is then hidden straight away. The text is set,
                // but the label is not shown from here.
                _myUserLbl.myText   = "Original password (required)";

                _myUserLbl.setVisible(indent, false);

                // Nickname and class name are reloaded from the current login on every call.
                // Unsaved edits in those boxes are therefore replaced whenever InitDiag runs.
                _myNicknameTB.myText = MyCntx.Current_Login.NickName;
                _myClassTB.myText = MyCntx.Current_Login.ClassName;
                // Applies the current user connection state right away, using the same path as a
                // later connection change.
                doConnected(indent, xCloud.isConnected_User());

                // On a phone the save button is not activated here, so its state there depends on
                // other code.
                if (!APP.isPhone)
                    _mySaveBut.setActive();

                // firstTime is cleared on the first call whether or not the user is connected. If
                // the user is offline the first time, this block never refreshes the page on later
                // calls.
                if (firstTime)
                {
                    firstTime = false;
                    if( xCloud.isConnected_User())
                        refreshMe(indent);
                }

                // Shows the current login's picture in the icon box, reloaded on each call like
                // the text fields.
                _myIconPB.pic = MyCntx.Current_Login.picture;

                // Setting __showPW to true before calling the show-password click handler means
                // the handler starts from the same flag value on every call, whatever the previous
                // visit left behind.
                _myCurPassTB.__showPW = true;
                BT_Clk__showPWBut(indent);
            }
        }
    }
}
