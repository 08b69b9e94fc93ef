/*
 * Defines the sign-in form's parts: static accessors that fetch each control from
 * MyForms.getInstance, setup of the header, buttons and navigation list, help entries for the
 * sign-in buttons, and the start-up fill of user name and password. FixLayoutOrder caches controls
 * into fields such as _myLoginBut and _myRememberCB, and InitDiag later reads those fields.
 * Credentials come from the static last-entered values or, when no user name is held yet, from
 * MyCntx.Get_LastSignin. From there they go into the text boxes and the remember checkbox.
 * PendingOpen_FileList and lastPassEntered are static, so their state is shared by every instance.
 */
using System;

using ML = System.Management.ManagementClass;
using MN = System.Management.ManagementBaseObject;

using static FenvaTra.MyForms;



using static FenvaTra.eDebug;
using static FenvaTra.ML;

using DebugStuff;
using static FenvaTra.ML;
using static DebugStuff.Global;
using static DebugStuff.MyDebug;

namespace FenvaTra
{
	public partial class MyForms
	{
		public partial class Form_Signin : MyFormType
		{
			/// <summary>
			/// Replaces any earlier list in PendingOpen_FileList. A null list is stored as is and
			/// logs an empty count, because fileList?.Count yields null and concatenates as
			/// nothing.
			/// </summary>
			static public void setPendingOpen(string indent, MyArrayList<string> fileList)
			{
				DPrint(indent + "fileList: " + fileList?.Count);
				PendingOpen_FileList = fileList;
			}

			/// <summary>
			/// Static wrapper over __lastPassEntered, so the value outlives any one form instance;
			/// InitDiag fills it from the saved sign-in and reads it back on later calls.
			/// </summary>
			public static string lastPassEntered
			{
				get { return __lastPassEntered; }
				set
				{
					__lastPassEntered = value;
				}
			}

			/// <summary>
			/// Each public property calls its private accessor on every read, so it returns
			/// whatever getInstance holds at that moment rather than a cached control.
			/// </summary>
			static public MyControl_Label _myTitleLbl { get { return titleLbl(); } }
			static public MyControl_Label _myRevLbl { get { return revLbl(); } }

			static public MyControl_Label _myTimeLeftLbl { get { return timeLeftLbl(); } }
			static public MyControl_Panel _myUserPnl { get { return userPnl(); } }
			static public MyControl_TextBox _myUserTB { get { return UserTB(); } }
			static public MyControl_Label _myUserLbl { get { return userLbl(); } }

			static public MyControl_Panel _myPassPnl { get { return passPnl(); } }
			static public MyControl_TextBox _myPassTB { get { return PassTB(); } }
			static public MyControl_Button _myShowPWBut { get { return showPWBut(); } }
			static public MyControl_Label _myPassLbl { get { return passLbl(); } }

			static public MyControl_Label _myLbl_1 { get { return Lbl_1(); } }
			static public MyControl_Label _myLbl_2 { get { return Lbl_2(); } }
			static public MyControl_Label _myLbl_3 { get { return Lbl_3(); } }

			/// <summary>
			/// Each accessor looks up its control through MyForms.getInstance, keyed by
			/// nameof(Form_Signin) and the value of __METHOD__(), then casts to the expected type.
			/// A null result passes the cast as null, while an object of another type throws
			/// InvalidCastException.
			/// </summary>
			static private MyControl_Button adminBut3() { return (MyControl_Button)MyForms.getInstance(nameof(Form_Signin), __METHOD__(), ___inst); }
			static private MyControl_Button adminBut2() { return (MyControl_Button)MyForms.getInstance(nameof(Form_Signin), __METHOD__(), ___inst); }
			static private MyControl_Button adminBut1() { return (MyControl_Button)MyForms.getInstance(nameof(Form_Signin), __METHOD__(), ___inst); }
			static public MyControl_Button _myAdminBut1 { get { return adminBut1(); } }
			static public MyControl_Button _myAdminBut2 { get { return adminBut2(); } }
			static public MyControl_Button _myAdminBut3 { get { return adminBut3(); } }

			static private MyControl_Label revLbl() { return (MyControl_Label)MyForms.getInstance(nameof(Form_Signin), __METHOD__(), ___inst); }

			static private MyControl_Label timeLeftLbl() { return (MyControl_Label)MyForms.getInstance(nameof(Form_Signin), __METHOD__(), ___inst); }

			static private MyControl_Panel buttonPnlBdr() { return (MyControl_Panel)MyForms.getInstance(nameof(Form_Signin), __METHOD__(), ___inst); }

			static private MyControl_Panel textBoxPnlBdr() { return (MyControl_Panel)MyForms.getInstance(nameof(Form_Signin), __METHOD__(), ___inst); }
			static private MyControl_Panel textBoxPnl() { return (MyControl_Panel)MyForms.getInstance(nameof(Form_Signin), __METHOD__(), ___inst); }

			static private MyControl_Panel passPnl() { return (MyControl_Panel)MyForms.getInstance(nameof(Form_Signin), __METHOD__(), ___inst); }
			static private MyControl_Label passLbl() { return (MyControl_Label)MyForms.getInstance(nameof(Form_Signin), __METHOD__(), ___inst); }
			static private MyControl_TextBox PassTB() { return (MyControl_TextBox)MyForms.getInstance(nameof(Form_Signin), __METHOD__(), ___inst); }
			static private MyControl_Button showPWBut() { return (MyControl_Button)MyForms.getInstance(nameof(Form_Signin), __METHOD__(), ___inst); }

			static private MyControl_Panel userPnl() { return (MyControl_Panel)MyForms.getInstance(nameof(Form_Signin), __METHOD__(), ___inst); }
			static private MyControl_Label userLbl() { return (MyControl_Label)MyForms.getInstance(nameof(Form_Signin), __METHOD__(), ___inst); }
			static private MyControl_TextBox UserTB() { return (MyControl_TextBox)MyForms.getInstance(nameof(Form_Signin), __METHOD__(), ___inst); }

			static private MyControl_Button rememberCB() { return (MyControl_Button)MyForms.getInstance(nameof(Form_Signin), __METHOD__(), ___inst); }

			static private MyControl_Label titleLbl() { return (MyControl_Label)MyForms.getInstance(nameof(Form_Signin), __METHOD__(), ___inst); }

			public MyControl_Panel _myTextBoxPnlBdr { get { return textBoxPnlBdr(); } }
			public MyControl_Panel _myTextBoxPnl { get { return textBoxPnl(); } }
			static private MyControl_Panel signingInPnlBdr() { return (MyControl_Panel)MyForms.getInstance(nameof(Form_Signin), __METHOD__(), ___inst); }

			/// <summary>
			/// The overrides of the base form's accessors call the two-argument getInstance,
			/// without the form name that the static accessors above pass.
			/// </summary>
			public override MyControl_Panel mainPnl() { return (MyControl_Panel)MyForms.getInstance(__METHOD__(), ___inst); }
			public override MyControl_Panel headerPnl() { return (MyControl_Panel)MyForms.getInstance(__METHOD__(), ___inst); }

			public override MyControl_Button backBut() { return (MyControl_Button)MyForms.getInstance(__METHOD__(), ___inst); }

			public override MyControl_Button forwardBut() { return (MyControl_Button)MyForms.getInstance(__METHOD__(), ___inst); }

			public override MyControl_Button iconBut() { return (MyControl_Button)MyForms.getInstance(__METHOD__(), ___inst); }
			public override MyControl_Button connectedBut() { return (MyControl_Button)MyForms.getInstance(__METHOD__(), ___inst); }
			public override MyControl_Button helpBut() { return (MyControl_Button)MyForms.getInstance(__METHOD__(), ___inst); }
			public override MyControl_Button tipsBut() { return (MyControl_Button)MyForms.getInstance(__METHOD__(), ___inst); }
			public override MyControl_Panel contentPnlBrdr() { return (MyControl_Panel)MyForms.getInstance(__METHOD__(), ___inst); }
			public override MyControl_Panel contentPnl() { return (MyControl_Panel)MyForms.getInstance(__METHOD__(), ___inst); }
			public MyControl_Panel _myNonKeyboardPnlBrdr { get { return nonKeyboardPnlBrdr(); } }
			public MyControl_Panel _myNonKeyboardPnl { get { return nonKeyboardPnl(); } }

			public override MyControl_Panel keyboardPnl() { return (MyControl_Panel)MyForms.getInstance(__METHOD__(), ___inst); }
			public override MyControl_BitMap keyboardPB() { return (MyControl_BitMap)MyForms.getInstance(__METHOD__(), ___inst); }
			public override MyControl_Panel draggablePnl() { return (MyControl_Panel)MyForms.getInstance(__METHOD__(), ___inst); }
			public override MyControl_Panel draggableInnerPnl() { return (MyControl_Panel)MyForms.getInstance(__METHOD__(), ___inst); }
			public override MyControl_Label draggableMsgLbl_1() { return (MyControl_Label)MyForms.getInstance(__METHOD__(), ___inst); }
			public override MyControl_Label draggableMsgLbl_2() { return (MyControl_Label)MyForms.getInstance(__METHOD__(), ___inst); }
			public override MyControl_Panel diagPnl() { return (MyControl_Panel)MyForms.getInstance(__METHOD__(), ___inst); }
			public override MyControl_Panel diagInnerPnl() { return (MyControl_Panel)MyForms.getInstance(__METHOD__(), ___inst); }
			public override MyControl_Label diagMsgLbl_1() { return (MyControl_Label)MyForms.getInstance(__METHOD__(), ___inst); }
			public override MyControl_Panel helpPnl() { return (MyControl_Panel)MyForms.getInstance(__METHOD__(), ___inst); }
			public override MyControl_Panel helpBorderPnl() { return (MyControl_Panel)MyForms.getInstance(__METHOD__(), ___inst); }
			public override MyControl_Panel helpInnerPnl() { return (MyControl_Panel)MyForms.getInstance(__METHOD__(), ___inst); }
			public override MyControl_Button helpContentsBut() { return (MyControl_Button)MyForms.getInstance(__METHOD__(), ___inst); }
			public override MyControl_Panel msgPnl() { return (MyControl_Panel)MyForms.getInstance(__METHOD__(), ___inst); }
			public override MyControl_Panel msgBorderPnl() { return (MyControl_Panel)MyForms.getInstance(__METHOD__(), ___inst); }
			public override MyControl_Panel msgInnerPnl() { return (MyControl_Panel)MyForms.getInstance(__METHOD__(), ___inst); }
			public override MyControl_Panel msgIcon() { return (MyControl_Panel)MyForms.getInstance(__METHOD__(), ___inst); }
			public override MyControl_Label msgLbl_5() { return (MyControl_Label)MyForms.getInstance(__METHOD__(), ___inst); }
			public override MyControl_Label msgLbl_4() { return (MyControl_Label)MyForms.getInstance(__METHOD__(), ___inst); }
			public override MyControl_Label msgLbl_3() { return (MyControl_Label)MyForms.getInstance(__METHOD__(), ___inst); }
			public override MyControl_Label msgLbl_2() { return (MyControl_Label)MyForms.getInstance(__METHOD__(), ___inst); }
			public override MyControl_Label msgLbl_1() { return (MyControl_Label)MyForms.getInstance(__METHOD__(), ___inst); }
			public override MyControl_Button msgCancelBut() { return (MyControl_Button)MyForms.getInstance(__METHOD__(), ___inst); }
			public override MyControl_Button msgOKBut() { return (MyControl_Button)MyForms.getInstance(__METHOD__(), ___inst); }
			public override MyControl_Button msgBut_1() { return (MyControl_Button)MyForms.getInstance(__METHOD__(), ___inst); }
			public override MyControl_Button msgBut_2() { return (MyControl_Button)MyForms.getInstance(__METHOD__(), ___inst); }
			public override MyControl_Button msgBut_3() { return (MyControl_Button)MyForms.getInstance(__METHOD__(), ___inst); }
			public override MyControl_Button msgBut_4() { return (MyControl_Button)MyForms.getInstance(__METHOD__(), ___inst); }
			public override MyControl_Button msgBut_5() { return (MyControl_Button)MyForms.getInstance(__METHOD__(), ___inst); }
			public override MyControl_Button msgBut_6() { return (MyControl_Button)MyForms.getInstance(__METHOD__(), ___inst); }
			public override MyControl_Button msgBut_7() { return (MyControl_Button)MyForms.getInstance(__METHOD__(), ___inst); }
			public override MyControl_Button msgBut_8() { return (MyControl_Button)MyForms.getInstance(__METHOD__(), ___inst); }
			public override MyControl_Button msgCustomBut_0() { return (MyControl_Button)MyForms.getInstance(__METHOD__(), ___inst); }
			public override MyControl_Button msgCustomBut_1() { return (MyControl_Button)MyForms.getInstance(__METHOD__(), ___inst); }
			public override MyControl_Button msgCustomBut_2() { return (MyControl_Button)MyForms.getInstance(__METHOD__(), ___inst); }
			public override MyControl_Button msgCustomBut_3() { return (MyControl_Button)MyForms.getInstance(__METHOD__(), ___inst); }
			public override MyControl_Button msgCustomBut_4() { return (MyControl_Button)MyForms.getInstance(__METHOD__(), ___inst); }
			public override MyControl_Button msgCustomBut_5() { return (MyControl_Button)MyForms.getInstance(__METHOD__(), ___inst); }



			/// <summary>
			/// Returns the stored __xml_str__ unchanged.
			/// </summary>
			public override string getXmlStr() { return __xml_str__; }


			/// <summary>
			/// Routes the device back-button press to the same handler as a click on the back
			/// button, so both paths behave alike.
			/// </summary>
			public override void drdBackButtonPress(string indent)
			{
				BT_Clk__backBut(indent);
			}

			/// <summary>
			/// These empty overrides, like OnFormClose, OnFormOpen, futureMethod_0 and doOnSelected
			/// below, make those events no-ops for this form.
			/// </summary>
			public override void clearListSelections(string indent)
			{
			}
			public override void OnFormClose(string indent)
			{
			}


			public override void OnFormOpen(string indent)
			{
			}
			public override void futureMethod_0(string indent)
			{
			}

			/// <summary>
			/// Fetches through hamburgerBut() on each call instead of returning the _myHamburgerBut
			/// field that FixLayoutOrder sets.
			/// </summary>
			public override MyControl_Button get_myHamburgerBut() { return hamburgerBut(); }
			public override void doOnSelected(string indent, MyControl_ListView list, int row)
			{
			}

			public override void DumpMe(string indent)
			{
				MyForms.DumpForm(indent, this, false);
			}

			// Captions of the sign-in buttons, as the layout writes them.
			private const string kLoginBut = "Login";
			private const string kOfflineBut = "Offline Signin";
			private const string kResetPassBut = "Reset Password";
			private const string kCreateAcctBut = "Create Account";

			/// <summary>
			/// Adds the standard help items first, then one item per sign-in button in the order
			/// Login, Offline Signin, Reset Password, Create Account. The bracketed captions come
			/// from the constants above, so the help text follows any caption change.
			/// </summary>
			public override void getExtraHelpStk(string indent, MyLinkedList<HelpInfo> help_list) {
				setupExtraHelp_Standard(indent,help_list);

				makeHelpItem(indent, help_list, Entity.Signin, $"[{kLoginBut}] to cloud account and sync files with latest");
				makeHelpItem(indent, help_list, Entity.Disconnected, $"[{kOfflineBut}] without access to cloud files. Modified/new files will be pushed ot the cloud at next login");
				makeHelpItem(indent, help_list, Entity.Reset, $"[{kResetPassBut}] Internet required. Ses password to 'pass'. " + "Requires validating User-name (email) ");
				makeHelpItem(indent, help_list, Entity.Person, $"[{kCreateAcctBut}] for each. " + "User Name(s) can be pasted from other sources like Excel spreadsheets." + "UserNames are unique email.");
			}

			/// <summary>
			/// Caches each sign-in control into its field, hides the controls this form does not
			/// show, and builds the navigation list; InitDiag and the sizing calls there read these
			/// fields afterward.
			/// </summary>
			public override void FixLayoutOrder(string indent) {


				// Header buttons are added hamburger, keyboard, then touch behaviour; the last
				// gets an empty string where the others get kTT_ constants.
				_myHamburgerBut = addButtonToHeader(indent, hamburgerBut(), kTT_Hamburger);
				_myKeyboardBut = addButtonToHeader(indent, keyboardBut(), kTT_Keyboard);
				_myTouchBehaviorMsg = addButtonToHeader(indent, touchBehaviorBut(), "");

				_myTitleLbl.setVisible(indent, false);    //	<===========  Use Rev Label to hold build number info.
				// Remove(0, 4) drops the first four characters of APP.compiledTime, so that string
				// needs at least four characters or Remove throws ArgumentOutOfRangeException. For
				// example, a compiled time of "abcd1234" shows as "1234" after the "Rev: " and
				// build text.
				string revStr = "Rev: " + Form_About.Rev_and_Build + "  " + APP.compiledTime.Remove(0, 4);
				DPrint_eyeCatcher($"{indent} {revStr}");
				_myRevLbl.myText = revStr;
				_myTimeLeftLbl.setVisible(indent, false);

				//  Login Panel

				_myLoginBut = loginBut();
				_myRememberCB = rememberCB();
				_myResetPassBut = resetPassBut();

				// The admin buttons stay in the layout but hidden; InitDiag still recalculates
				// their sizes.
				_myAdminBut1.setVisible(indent, false);
				_myAdminBut2.setVisible(indent, false);
				_myAdminBut3.setVisible(indent, false);

				_myButtonPnlBdr = buttonPnlBdr();
				_myButtonPnl = buttonPnl(); _myButtonPnl.setNamedPtr_extra(Type__Button);
				_myOfflineBut = offlineBut();
				// The offline and reset buttons are hidden here yet still appended to
				// Nav_controlList below, so that list holds controls that are not visible.
				_myOfflineBut.setVisible(indent, false);
				_myResetPassBut.setVisible(indent, false);
				_myCreateAcctBut = createAcctBut();


				_myProgressPnlBdr = signingInPnlBdr();
				_myProgressPnl = signingInPnl(); _myProgressPnl.setNamedPtr_extra("SigningIn");
				_myProgLbl_1 = progLbl_1();
				_myProgLbl_2 = progLbl_2();
				_myProgLbl_3 = progLbl_3();

				_myKeyboardPnl.setNamedPtr_extra("KeyboardPanel");
				// Only when APP.isDrd holds, the keyboard panel and its picture get fixed
				// rectangles at the origin, with the picture larger than the panel.
				if (APP.isDrd) {
					_myKeyboardPnl.myRect = new MyRectangle(x: 0, y: 0, w: 2500, h: 2500);
					_myKeyboardPB.myRect = new MyRectangle(x: 0, y: 0, w: 3500, h: 3500);
				}

				// Controls are appended in this order: user, password, show-password, remember,
				// login, offline, create account, reset password.
				Nav_controlList.Add(_myUserTB);
				Nav_controlList.Add(_myPassTB);
				Nav_controlList.Add(_myShowPWBut);

				Nav_controlList.Add(_myRememberCB);
				Nav_controlList.Add(_myLoginBut);
				Nav_controlList.Add(_myOfflineBut);
				Nav_controlList.Add(_myCreateAcctBut);
				Nav_controlList.Add(_myResetPassBut);


				// Runs only after this form's own control fields have been assigned above.
				loadCommonControlPtrs(indent);

			}

			public override void doConnected(string indent, bool connected) {
				doConnectedBase(indent, connected);
			}

			public override bool HasForcedLayout(out bool forceToPortrait, out bool forceToLandscape)
			{
				return defaultForcedLayout(out forceToPortrait, out forceToLandscape);
			}


			/// <summary>
			/// Sizes the form, fills the credentials, sets the remember box and connection state,
			/// shows the progress panel on the first call only, then sizes the buttons and resets
			/// the password display.
			/// </summary>
			public override void InitDiag(string indent) {
				CalcFormSizes(indent, msgWide: 0);
				// A user name already held in lastUserEntered takes priority over the saved
				// sign-in. In both branches the remember box is checked just when the password
				// passes APP.isValid. For example, a held user with an invalid password still
				// fills both boxes but leaves remember unchecked.
				if (APP.isValid(lastUserEntered)) {
					_myUserTB.myText = lastUserEntered;
					_myPassTB.myText = lastPassEntered;
					if (APP.isValid(lastPassEntered)) {
						_myRememberCB.setState(indent, true);
					} else {
						_myRememberCB.setState(indent, false);
					}
				}
				else {
					MyCntx.Get_LastSignin(indent, out string _UserEmail, out string _Password, out string _classEntered, out string _filenameEntered);
					_myUserTB.myText = _UserEmail; ;
					_myPassTB.myText = _Password; ;
					if (APP.isValid(_Password)) {
						_myRememberCB.setState(indent, true);
					} else {
						_myRememberCB.setState(indent, false);
					}

					// Copying the saved values into the statics means the next InitDiag takes the
					// first branch, provided the saved email passes APP.isValid.
					lastUserEntered = _UserEmail; ;
					lastPassEntered = _Password; ;
					lastClassEntered = _classEntered; ;
					lastFilenameEntered = _filenameEntered; ;
				}
				// Connection state is read fresh from TMA_Cloud.xCloud.isConnected_User() on each
				// call.
				doConnected(indent, TMA_Cloud.xCloud.isConnected_User());
				// The login button is made active only when not on a phone.
				if  (!APP.isPhone ) { 
					_myLoginBut.setActive();
				}
				// The progress panel is turned off on every call and turned back on only while
				// firstTime is set. Clearing firstTime before the refresh keeps any later InitDiag
				// from showing it again.
				TurnOff_ProgressPanel(indent);

				if (firstTime) {
					firstTime = false;
					TurnOn_ProgressPanel(indent);
					refreshMe(indent);
				}

				// The ?. skips any button whose field or lookup is null, so that button is not
				// sized and no exception is thrown.
				_myRememberCB?.myVS.CalcSizeLayout(indent, eDebug.Turn_Off);
				_myLoginBut?.myVS.CalcSizeLayout(indent, eDebug.Turn_Off);
				_myCreateAcctBut?.myVS.CalcSizeLayout(indent, eDebug.Turn_Off);
				_myOfflineBut?.myVS.CalcSizeLayout(indent, eDebug.Turn_Off);
				_myResetPassBut?.myVS.CalcSizeLayout(indent, eDebug.Turn_Off);

				_myAdminBut1?.myVS.CalcSizeLayout(indent, eDebug.Turn_Off);
				_myAdminBut2?.myVS.CalcSizeLayout(indent, eDebug.Turn_Off);
				_myAdminBut3?.myVS.CalcSizeLayout(indent, eDebug.Turn_Off);


				// __showPW is forced to true before the show-password handler runs with false, so
				// the handler starts from the same state on every InitDiag.
				_myPassTB.__showPW = true;
				BT_Clk__showPWBut(indent, false);
			}

			/// <summary>
			/// Does nothing when _this_ is null.
			/// </summary>
			public override void refreshMe(string indent = "") {
				_this_?.baseMyRefresh(indent);
			}
		}
	}
}
