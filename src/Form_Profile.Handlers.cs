
/*
 * Builds and runs the profile screen, where the signed-in user changes their password, nickname
 * and picture. CalcFormSizes styles the controls and places a bordered text-box panel with the
 * picture panel beside it, in which the icon and the Browse, Clear and Save buttons sit.
 * ProcessKey, doReopenStuff and the static click, focus and unfocus handlers then act on those
 * same static controls. BT_Clk__saveBut checks the input, confirms the original password through
 * TMA_Cloud.xCloud, and then applies the nickname, the password and the picture in that order,
 * gathering result lines for one message box. Static flags such as showPW, haveNewPicture,
 * _clearPicture, doingVerifyCode and LeaveVerifiedUserFlags_Once carry state between layout,
 * reopen and save.
 */
using System;


using DebugStuff;
using static FenvaTra.MyDrawing;
using static DebugStuff.MyDebug;


namespace FenvaTra
{
	public partial class MyForms
	{
		public partial class Form_Profile : MyFormType
		{
			/// <summary>
			/// Lays out the form in a fixed order: header message, control text and colors, the
			/// content panel border, the text-box panel and its rows, the picture panel, the icon
			/// and buttons, and text-box setup. It ends by resetting the picture state, so a save
			/// made without picking an image uploads nothing.
			/// </summary>
			public override void CalcFormSizes( string indent, int y_offset = 0 )
			{
				SetupMsgAndHdrPnls( indent );

				// do SetupMsgAndHdrPnls first:
				int w, h;

				int useTB_W;
				// The header message runs from the home button's right edge to the connected
				// button, or to the tips button on Mac and Windows.
				int hb_x = connectedBut().myX;
				if( APP.isMAC || APP.isWin )
				{
					hb_x = tipsBut().myX;
				}
				// The title is the login's user name followed by "  Profile", and the message is
				// hidden straight after it is sized.
				setTouchBehaviorMsg( indent, _myTouchBehaviorMsg, MyCntx.Current_Login.UserName + "  Profile", hb_x - homeBut().myRight );
				_myTouchBehaviorMsg.setVisible( indent, false );

				_myContentPnl.myBackColor = SysConst.kContentPnl_BackColor;
				_myPwRequiredLbl.setmyAlign( indent, eHorzAlign.Left);
				_myNewPassLbl.setmyAlign( indent, eHorzAlign.Left);
				_myCurrPassLbl.setmyAlign( indent, eHorzAlign.Left);
				_myNicknameLbl.setmyAlign( indent, eHorzAlign.Left);
				_myCurrentUserLbl.setmyAlign( indent, eHorzAlign.Left);
				_myClassLbl.setmyAlign(indent, eHorzAlign.Left);

				_myCurrPassLbl.myText = kCurrPassLbl;
				_myNewPassLbl.myText = kNewPassLbl;
				_myNicknameLbl.myText = kNicknameLbl;
				_myClassLbl.myText = kClassLbl;
				_myVerifyReasonLbl.myText = kLVerifyLbl;

				// The current-password label stays hidden; the "Original Password (Required)"
				// label above the first box acts as its caption.
				_myCurrPassLbl.setVisible(indent, false);
				_myPwRequiredLbl.myText = "Original Password (Required)";
				_myLoadPicBut.myText = "Browse";
				_myClrPicBut.myText = "Clear";
				_mySaveBut.myText = "Save Changes";

				_myHeaderPnl.setVisible( indent, true);

				_myCurPassTB.myBackColor = SysConst.kDef_Form_Text_BackColor;
				_myNewPassTB.myBackColor = SysConst.kDef_Form_Text_BackColor;
				_myNicknameTB.myBackColor = SysConst.kDef_Form_Text_BackColor;

				_myPicturePnlBdr.myBackColor = MyColors.Black;
				_myPicturePnl.myBackColor = SysConst.kContentPnl_BackColor;

				_myNonKeyboardPnlBrdr.myBackColor = SysConst.kContentPnl_BorderColor;
				_myNonKeyboardPnl.myBackColor = SysConst.kContentPnl_BackColor;

				_myUserLbl.fontSize = SysConst.kDef_Label_FontSize_sm;
				_myNicknameLbl.fontSize = SysConst.kDef_Label_FontSize_sm;
				_myClassLbl.fontSize = SysConst.kDef_Label_FontSize_sm;
				_myCurrPassLbl.fontSize = SysConst.kDef_Label_FontSize_sm;
				_myNewPassLbl.fontSize = SysConst.kDef_Label_FontSize_sm;
				_myPwRequiredLbl.fontSize = SysConst.kDef_Label_FontSize_sm;
				_myVerifyReasonLbl.fontSize = SysConst.kDef_Label_FontSize_sm;

				_myShowPWBut.fontSize = SysConst.kDef_Label_FontSize;
				_myCurrentUserLbl.fontSize = SysConst.kDef_Label_FontSize;

				_myLoadPicBut.setMyVS( indent, makeVS_Icon_NameStr( indent, Entity.Upload, "Browse" ),_this_);
				_myClrPicBut.setMyVS( indent, makeVS_Icon_NameStr( indent, Entity.Trash, "Clear " ),_this_);
				_mySaveBut.setMyVS( indent, makeVS_Icon_NameStr( indent, Entity.Save, "Save Changes " ),_this_);


				int label_W = SysConst.kForms_LeftSideLabel_W;

				int textBox_H = (int)(SysConst.kFormTextBox_H);

				// Only the out width useTB_W is kept from this call, because the next line
				// replaces w with the content panel width.
				w = getInnerSettings_W( indent, textBox_H, out useTB_W);
				DPrint( $"{indent} useTB_W: {useTB_W}   SysConst.kFormTextBox_W: {SysConst.kFormTextBox_W}");
				w = _myContentPnl.myW;
				h = _myContentPnl.myH;
				// Fits the non-keyboard panel and its border inside the content panel, and every
				// later rectangle is placed relative to that panel.
				setup_BorderedPnl_In_Panel( indent, w, h, _myNonKeyboardPnlBrdr, _myNonKeyboardPnl, _myContentPnl.mySize );

				int xa;
				int ya;
				// This gap of two vertical margins follows the required label.
				int row_incH2 = SysConst.kMargin_Y * 2;
				//== Left Panel

				int label_H_SM = (int)(SysConst.kFormLabel_H * 0.75f);
				// Captions are label_W wide and three quarters of a label high, so a 32-pixel
				// label height gives 24.
				MySize pwRequiredSize = new MySize( label_W, label_H_SM );
				MySize useTBSize = new MySize( useTB_W, SysConst.kFormTextBox_H );

				// On a phone the text panel is half the panel width, starting at the panel
				// margins. Elsewhere it is 40% wide, starts 10% in and sits two header-button
				// heights down; with a 1000-pixel panel that gives x 100 and width 400.
				if( APP.isPhone )
				{
					w = _myNonKeyboardPnl.myW / 2;
					xa = SysConst.kPanelMargin_X;
					ya = SysConst.kPanelMargin_Y;
				}else
				{
					w = (int)(_myNonKeyboardPnl.myW * 0.4f);
					xa = (int)(_myNonKeyboardPnl.myW * 0.1f);
					ya = SysConst.kHeaderButton_H * 2;
				}
				if( APP.isPhone )
				{
					h = _myMainPnl.myH - _myHeaderPnl.myH;
				}else
				{
					// This non-phone height holds one label, five text-box heights and seven
					// vertical margins.
					h = SysConst.kPanelMargin_Y + SysConst.kFormLabel_H + SysConst.kPanelMargin_Y * 5 + SysConst.kFormTextBox_H * 5 + SysConst.kPanelMargin_Y;
				}
				_myTextBoxPnlBdr.myRect = new MyRectangle( (double)xa, (double)ya, (double)w, (double)h );
				// Off the phone, the inner panel is inset by one border width on every side so the
				// black border panel shows around it. On a phone it fills the border panel.
				if( !APP.isPhone )
				{
					_myTextBoxPnl.myRect= new MyRectangle( (double)SysConst.kForms_Border_W, (double)SysConst.kForms_Border_W, (double)(w -SysConst. kForms_Border_W* 2), (double)(h- SysConst.kForms_Border_W * 2) );
				}else
				{
					_myTextBoxPnl.myRect= new MyRectangle(0, 0, (double)w, (double)h);
				}
				_myTextBoxPnlBdr.myBackColor = MyColors.Black;
				_myTextBoxPnl.myBackColor = SysConst.kContentPnl_BackColor;

				w = SysConst.kFormLabel_W;
				ya = 0;
				// This is the left x that centers a useTB_W-wide column in the border panel. For
				// example, a border width of 400 and useTB_W of 300 give 50; every row below
				// starts at this x.
				int y_offset2 = (_myTextBoxPnlBdr.myW - useTBSize.W ) / 2;
				xa= y_offset2;
				ya=SysConst.kPanelMargin_Y/2;
				h=label_H_SM;
				w=useTB_W;
				_myPwRequiredLbl.myRect =	new MyRectangle( (double)xa, (double)ya, (double)w, (double)h);
				ya += label_H_SM + row_incH2;
				h=textBox_H;

				// The password row stays useTB_W wide: the box gives up a square as tall as itself
				// to the show-password button on its right. With useTB_W 300 and height 40, the
				// box is 260 wide and the button is 40 by 40 at x+260.
				int useH2 = (int)h;
				w = useTB_W - useH2;
				_myCurPassTB.myRect =	new MyRectangle( (double)xa, (double)ya, (double)w, (double)h);
				xa+=w;
				w=useH2;
				h=useH2;
				_myShowPWBut.myRect =	new MyRectangle( (double)xa, (double)ya, (double)w, (double)h );
				ya += h + row_incH2;

				xa = y_offset2;
				// The following rows start right at the bottom of the current-password box instead
				// of at the running ya.
				ya = _myCurPassTB.myBot;
				// The row gap is four vertical margins but never under 6 pixels, so a margin of 1
				// gives 6 and a margin of 3 gives 12.
				int spacey = Math.Max(SysConst.kMargin_Y*4,6);
				useH2 = label_H_SM;

				// Captions use the label width and boxes use useTB_W, so both start at the same
				// centered x.
				w = pwRequiredSize.W ;
				_myNewPassLbl.myRect =	new MyRectangle( (double)xa, (double)ya, (double)w, (double)useH2);
				ya += useH2 + spacey;
				w = useTBSize.W ;
				h = SysConst.kFormTextBox_H;
				_myNewPassTB.myRect =	new MyRectangle( (double)xa, (double)ya, (double)w, (double)h);
				ya += h + spacey;
				w = pwRequiredSize.W ;
				_myNicknameLbl.myRect =	new MyRectangle( (double)xa, (double)ya, (double)w, (double)useH2);
				ya += useH2 + spacey;
				w = useTBSize.W;
				h = SysConst.kFormTextBox_H;
				_myNicknameTB.myRect =	new MyRectangle( (double)xa, (double)ya, (double)w, (double)h);
				ya += h + spacey;

				// The class row gets no rectangle here and is hidden, though its box still
				// receives the login's class name below.
				_myClassLbl.setVisible(indent, false );
				_myClassTB.setVisible(indent, false );
				_myVerifyReasonLbl.setVisible(indent, false ); // Off Till Needed


				xa = _myTextBoxPnlBdr.myRight;
				ya = _myTextBoxPnlBdr.myY;
				w = _myTextBoxPnlBdr.myW;
				h = _myTextBoxPnlBdr.myH;
				// The picture border copies the text border's size and starts one border width
				// left of its right edge, so the two frames share a border line. With the
				// 1000-pixel example it spans 500 minus the border width to 900 minus the border
				// width.
				_myPicturePnlBdr.myRect = new MyRectangle( (double)(xa - SysConst.kForms_Border_W), (double)ya, (double)w, (double)h );
				if( !APP.isPhone )
				{
					_myPicturePnl.myRect = new MyRectangle( (double)SysConst.kForms_Border_W, (double)SysConst.kForms_Border_W, (double)(w - SysConst.kForms_Border_W * 2), (double)(h - SysConst.kForms_Border_W * 2) );
				}else
				{
					_myPicturePnl.myRect = new MyRectangle( (double)(SysConst.kForms_Border_W * 2), (double)0, (double)w, (double)h );
				}

				// The icon is a square two header-button heights plus one margin wide, so header
				// height 40 and margin 5 give 85.
				xa = SysConst.kPanelMargin_X * 2;
				ya = SysConst.kPanelMargin_Y * 2;
				w = SysConst.kHeaderButton_H * 2 + SysConst.kPanelMargin_Y;
				h = w;
				_myIconPB.myRect = new MyRectangle( xa, ya, new MySize( w, h ) );

				// The buttons stand to the right of the icon, 50 pixels further over on a phone
				// and 100 elsewhere.
				if( APP.isPhone)
				{
					xa += w + 50;
				}else
				{
					xa += w + 100;
				}

				w = SysConst.kFormButton_W;
				h = SysConst.kHeaderButton_H;
				// Button width is capped by the room left beside the icon and by the text-box
				// column width.
				w = Math.Min( w, _myNonKeyboardPnl.myW - _myIconPB.myW - SysConst.kPanelMargin_X * 2 );
				w = Math.Min( w, useTB_W );
				_myLoadPicBut.myRect =	new MyRectangle( (double)xa, (double)ya, (double)w, (double)h);
				ya += h + SysConst.kPanelMargin_Y;
				_myClrPicBut.myRect =	new MyRectangle( (double)xa, (double)ya, (double)w, (double)h);
				ya += h + SysConst.kPanelMargin_Y;
				_mySaveBut.myRect =	new MyRectangle( (double)xa, (double)ya, (double)w, (double)h);
				ya += h + SysConst.kPanelMargin_Y;
				// The current-user label sits 50 pixels below the save button and is 100 wider
				// than the buttons.
				w += 100;
				ya += 50;
				_myCurrentUserLbl.myRect =	new MyRectangle( (double)xa, (double)ya, (double)w, (double)h);
				ya += h + SysConst.kPanelMargin_Y;

				_myLoadPicBut.setmyAlign(indent, eHorzAlign.Left);
				_myClrPicBut.setmyAlign(indent, eHorzAlign.Left);
				_mySaveBut.setmyAlign(indent, eHorzAlign.Left);

				// This h, the main panel height minus the header, sets the non-keyboard panel
				// heights further down, with the inner panel two border widths shorter.
				h = _myMainPnl.myH - _myHeaderPnl.myH;


				// Each box is set up with a single space first, so the class and nickname text
				// assigned next are not overwritten by the setup.
				_myCurPassTB.initTextBox(indent,_this_," ");
				_myNewPassTB.initTextBox(indent,_this_," ");
				_myClassTB.initTextBox(indent,_this_," ");
				_myNicknameTB.initTextBox(indent,_this_," ");

				_myClassTB.myText = MyCntx.Current_Login.ClassName;
				_myNicknameTB.myText = MyCntx.Current_Login.NickName;

				_myNonKeyboardPnlBrdr.set_H( h, false );
				_myNonKeyboardPnl.set_H( h - SysConst.kForms_Border_W * 2, false );
				_myKeyboardPnl.myRect = new MyRectangle( (double)0, (double)0, (double)w, (double)_myKeyboardPnl.myH);
				_myKeyboardPnl.setVisible( indent, false );

				// recalc the sizes in the form.
				reCalc_ContentPnl( indent, _myContentPnlBrdr.myW, _myContentPnlBrdr.myH );

				setupFormButtonColors( _myLoadPicBut );
				setupFormButtonColors( _myClrPicBut );
				setupFormButtonColors( _mySaveBut );

				DumpForm( indent, this, false );

				// The icon shows whatever picture the login holds at layout time.
				haveNewPicture = false;
				_myIconPB.pic = MyCntx.Current_Login.picture;
			}

			//------------------------------------------------------------------------------
			public override void doScrollWheel( string indent, int delta ) { }
			//------------------------------------------------------------------------------
			public override bool ProcessKey( string indent, APP.MyToDo td )
			{
				// Returns true only when APP.HandleToDoTasks consumes the task or Ctrl+M is
				// pressed; the keys handled below otherwise still return false.
				APP.eToDo obj = td._myToDo;
				DPrint( $"{indent}{NamedPtr}      {obj}" );
				// The shared handler gets the first chance at each task, with the four text boxes
				// as the ones it may act on.
				if( APP.HandleToDoTasks( indent, td, this,
					_myCurPassTB, _myNewPassTB, _myNicknameTB, _myClassTB ) )
				{
					return true;
				}

				switch( obj )
				{
				// Focus leaves all four boxes before the save runs; TB_EnterKey ignores which box
				// was active.
				case APP.eToDo.eButton_Enter:
				{
					_myCurPassTB.clrFocus( indent );
					_myNewPassTB.clrFocus( indent );
					_myClassTB.clrFocus( indent );
					_myNicknameTB.clrFocus( indent );
					TB_EnterKey( td._myTB );
				}
				break;
				// Tab and Shift+Tab move the navigation selection forward or back and then redraw
				// the form.
				case APP.eToDo.eButton_Tab:
				{
					_this_.Nav_selectNext( indent );
					_this_.refreshMe( indent );
				}
				break;
				case APP.eToDo.eButton_Tab_Shifted:
				{
					_this_.Nav_selectPrev( indent );
					_this_.refreshMe( indent );
				}
				break;
				// Space clicks the selected button only when it is one of these four; any other
				// selection does nothing.
				case APP.eToDo.eButton_Space:
				{
					MyControl_Button bb = Nav_getSelected_Button( indent );
					if( bb == _myShowPWBut )
					{
						BT_Clk__showPWBut( indent );
					}
					if( bb == _myLoadPicBut )
					{
						BT_Clk__loadPicBut( indent );
					}
					if( bb == _myClrPicBut )
					{
						BT_Clk__clrPicBut( indent );
					}
					if( bb == _mySaveBut )
					{
						BT_Clk__saveBut( indent );
					}
				}
				break;

				// Ctrl+M opens the hamburger menu with the editor form type rather than this
				// form's own type.
				case APP.eToDo.eButton_Ctrl_M:
				{
					doHamburgerButton( indent, MyForms.eForms.eForm_Editor );
					return true;
				}

				case APP.eToDo.eButton_Escape:
				{
				}
				break;


				default:
				{}
				break;
				}
				return false;
			}


			public override void doReopenStuff( string indent, bool alternate )
			{
				// While a verify-code flow is under way the fields are left alone. Otherwise the
				// password boxes go back to a single space, the nickname, class and user name
				// reload from the login, and user info is fetched from the cloud.
				if( !doingVerifyCode )
				{
					doConnected( indent, TMA_Cloud.xCloud.isConnected_User(null) );
					_myCurPassTB.myText = " ";
					_myNewPassTB.myText = " ";
					_myNicknameTB.myText = MyCntx.Current_Login.NickName;
					_myClassTB.myText = MyCntx.Current_Login.ClassName;
					_myCurrentUserLbl.myText = MyCntx.Current_Login.UserName;
					if( TMA_Cloud.xCloud.GetUserInfo( indent, out string outStr, out string errStr ) )
					{
						_ = TMA_Cloud.xCloud.ParseUserInfo( indent, outStr, out string ppicStr,
							out bool cp, out string nkn, out string cln );
					}
				}
				// Whatever the path, reopening clears the one-shot verified flag, the verify-code
				// flag and the pending picture clear, and reloads the icon.
				if( LeaveVerifiedUserFlags_Once )
				{
					LeaveVerifiedUserFlags_Once = false;
				}
				_myIconPB.pic = MyCntx.Current_Login.picture;
				doingVerifyCode = false;
				_clearPicture = false;
			}

			//------------------------------------------------------------------------------
			//	PROCESSING SECTION:
			//------------------------------------------------------------------------------
			public void TB_EnterKey( MyControl_TextBox whichTB )
			{
				// Pressing Enter in any box runs the save, with an empty indent.
				BT_Clk__saveBut( "" );
			}

			public static void BT_Clk__connectedBut( string indent )
			{
				// These handlers hand each click to shared helpers, passing the form's type; this
				// one and the contacts handler build a fresh indent instead of using the one
				// passed in.
				doConnectedButton( GetIndent(  ), _this_.theType );
			}
			public static void BT_Clk__hamburgerBut( string indent )
			{
				doHamburgerButton( indent, _this_.theType );
			}
			public static void BT_Clk__openPickerBut( string indent )
			{
				doOpenFilePicker( _this_.theType );
			}
			public static void BT_Clk__contactsBut( string indent )
			{
				doContactsButton( GetIndent(  ), _this_ );
			}
			public static void BT_Clk__homeBut( string indent )
			{
				APP.addMyToDo( indent, APP.eToDo.eOpenHomePage, _this_.theType );
			}
			public static void PN_Clk__headerPnl( string indent )
			{
				_this_.TurnHelp_Off( indent );
			}

			public static void PN_Clk__contentPnl( string indent )
			{
			}
			public static void BT_Clk__helpBut( string indent )
			{
				doHelpButton( indent, _this_.theType  );
			}

			public static void BT_Clk__showPWBut( string indent )
			{
				// Toggles the shared showPW flag: EyeLine is shown while passwords are visible and
				// Eye while they are masked. Both password boxes get the flag, have their text set
				// again so the masking matches, and are redrawn.
				showPW = !showPW;
				if( showPW )
				{
					setButton_icon( indent, _myShowPWBut, Entity.EyeLine);
				}else
				{
					setButton_icon( indent, _myShowPWBut, Entity.Eye);
				}
				_myCurPassTB.setShowPW( showPW );
				_myNewPassTB.setShowPW( showPW );
				_myCurPassTB.mySet_Text( indent );
				_myNewPassTB.mySet_Text( indent );
				_myCurPassTB.refreshMe_BM( indent );
				_myNewPassTB.refreshMe_BM( indent );
				DumpForm( indent, _this_, false );
			}
			public static void BT_Clk__clrPicBut( string indent )
			{
				// Clears the picture on the login and the icon right away, and sets _clearPicture
				// so the next save sends user info with the picture cleared.
				MyCntx.Current_Login.picture = null;
				MyCntx.Current_Login.picture_str = "";
				_myIconPB.pic = null;
				_myIconPB.refreshMe_BM( indent );
				_clearPicture = true;
			}
			public static void BT_Clk__loadPicBut( string indent )
			{
				// Adds an image-pick to-do; the icon is redrawn now, before any image has been
				// chosen.
				APP.addMyToDo( indent, APP.eToDo.ePickImage );
				_myIconPB.refreshMe_BM( indent );
			}
			//------------------------------------------------------------------------------
			public static void BT_Clk__saveBut( string indent, bool offline = false )
			{
				// Every field passes through cleanupUserInput; passwords are logged only by
				// length.
				string orig_pass = cleanupUserInput( _myCurPassTB.myText );
				string new_pass = cleanupUserInput( _myNewPassTB.myText );
				string nickname = cleanupUserInput( _myNicknameTB.myText );
				string classstr = cleanupUserInput( _myClassTB.myText );
				string user = MyCntx.Current_Login.UserName;
				DPrint( $"{indent} orig_pass length: {orig_pass?.Length ?? 0}" );
				DPrint( $"{indent} new_pass length:  {new_pass?.Length ?? 0}" );
				bool doneChangingPassword = false;
				bool b_password = false;
				bool b_nickname = false;

				// any_changes is the index of the last filled result line, and -1 means nothing
				// changed. If the password and nickname change and a picture saves, the lines are
				// "Password/Nickname Changed", "Picture Saved" and the re-login note, and it ends
				// at 2.
				int any_changes = -1;
				string[] any_resultsStr = { "", "", "", "", "" };
				// A nickname counts as changed only when it is non-empty and either differs from
				// the stored one or the stored one is empty. An empty field never clears the
				// nickname.
				if( APP.isValid( nickname ) )
				{
					if( APP.isValid( MyCntx.Current_Login.NickName ) )
					{
						if( !MyCntx.Current_Login.NickName.Equals( nickname ) )
						{
							b_nickname = true;
						}
					}else
					{
						b_nickname = true;
					}
				}
				if( b_nickname )
				{
					if( !APP.isValidNickName( nickname ) )
					{
						OpenMsgBox_OKBut( indent, $"Invalid nickname {nickname}", null );
						return;
					}
				}

				// An empty new password leaves the password as it is, but an invalid one stops the
				// whole save before anything is applied.
				if( APP.isValid( new_pass ) )
				{
					if( APP.isValidPassword( new_pass ) )
					{
						doneChangingPassword = true;
					}else
					{
						OpenMsgBox_OKBut( indent, $"Invalid new Password", null );
						return;
					}
				}
				// The original password has to validate even when only the nickname or picture
				// changes, and this runs after the local format checks but before any change is
				// applied.
				if( !TMA_Cloud.xCloud.ValidatePassword( indent, user, orig_pass ) )
				{
					OpenMsgBox_OKBut( indent, $"Invalid original Password ", null );
					return;
				}
				string useNickName = null;
				string usePasswordName = null;
				string usePicture = null;
				if( b_nickname )
				{
					// The nickname is updated on the login only after the cloud call succeeds, and
					// a failure ends the save before the password step.
					if( !TMA_Cloud.xCloud.SetNickname( indent, user, nickname, out string str2 ) )
					{
						OpenMsgBox_OKBut( indent, "Setting new nickname failed", null );
						return;
					}
					MyCntx.Current_Login.NickName = nickname;
					useNickName = "Nickname";
				}
				if( doneChangingPassword )
				{
					// The success callback shows "Validated" and sets LeaveVerifiedUserFlags_Once,
					// while the cancel callback reports the failure; the password is then set with
					// the original and new values.
					HandleVerifyCode( indent, user,
					( string str, MyFormType _this_caller_ ) =>
					{
						DPrint( $"{indent} got the code" );
						_this_.TurnMsg_On( indent, $"  Validated.... ", false );
						LeaveVerifiedUserFlags_Once = true;
						return true;
					},
					( string str, MyFormType _this_caller_ ) =>
					{
						DPrint( $"{indent} cancel" );
						OpenMsgBox_OKBut( indent, $"  Validate failed. ", null );
						return true;
					}, _this_ );
					if( !TMA_Cloud.xCloud.SetPassword( indent, user, orig_pass, new_pass ) )
					{
						OpenMsgBox_OKBut( indent, $"Setting new Password failed", null );
						return;
					}
					usePasswordName = "Password";
				}
				// All applied changes share one result line joined with "/", so a password and
				// nickname change gives "Password/Nickname Changed".
				if( (usePasswordName != null) || (useNickName != null) || (usePicture != null) )
				{
					int x = ++any_changes;
					if( usePasswordName != null )
					{
						any_resultsStr[x] = usePasswordName;
					}
					if( useNickName != null )
					{
						if( any_resultsStr[x] != "" )
						{
							any_resultsStr[x] += "/";
						}
						any_resultsStr[x] += useNickName;
					}
					if( usePicture != null )
					{
						if( any_resultsStr[x] != "" )
						{
							any_resultsStr[x] += "/";
						}
						any_resultsStr[x] += usePicture;
					}
					any_resultsStr[x] += " Changed";
				}

				DPrint( $"{indent}  already logged in: '{MyCntx.Current_Login.UserName}'" );
				if( APP.isValid( MyCntx.Current_Login.picture_str ) )
				{
					DPrint( $"{indent}  MyCntx.Current_Login.picture_str: {MyCntx.Current_Login.picture_str.Length}" );
				}
				string info = null;
				// Picture info is sent only after a new pick or a clear, and a clear sends an
				// empty picture string with the clear flag set.
				if( haveNewPicture || _clearPicture )
				{
					if( _clearPicture )
					{
						info = TMA_Cloud.xCloud.BuildUserInfo_fromUser( indent, nickname, "", _clearPicture );
					}else
					{
						info = TMA_Cloud.xCloud.BuildUserInfo_fromUser( indent, nickname, MyCntx.Current_Login.picture_str, false );
					}
					DPrint( $"{indent} call xCloud.PutUserInfo" );
					if( !TMA_Cloud.xCloud.PutUserInfo( indent, info, out string ls_errStr ) )
					{
						// A failed upload replaces any earlier result lines with the failure text
						// and the error.
						any_resultsStr = new string[] { "Saving Failed", ls_errStr };
						any_changes = 0;
					}else
					{
						any_resultsStr[++any_changes] = "Picture Saved";
					}
				}
				// When anything was recorded, the re-login note is added and OK runs onOK_Saved;
				// otherwise the user is told nothing was saved.
				if( any_changes >= 0 )
				{
					any_resultsStr[++any_changes] = "Re-login to affect changes";
					OpenMsgBox_OKCancelBut( indent, any_resultsStr, onOK_Saved);

				}else
				{
					OpenMsgBox_OKBut( indent, new string[] { "Saving Failed.", "Nothing changed to save" } );
				}

				// A nickname or password change signs the user out, whatever the message box
				// outcome.
				if( b_nickname | b_password | doneChangingPassword )
				{
					APP.m_Signout(null);
				}
			}
			private static string kMsg_Saving { get { return "Saving Profile"; } }
			public static bool onOK_Saved( string indent )
			{
				// Hides the message on the topmost form, closes the profile form and signs in
				// again, so the saved changes are picked up.
				indent = GetIndent(  );
				MyFormType theForm = getTopInstance( "" );
				DPrint( $"{theForm?.NamedPtr} " );
				theForm?.TurnMsg_Off( indent );
				CloseForm( indent, eForms.eForm_Profile, true );
				APP.m_Signin(null);
				return true;
			}

			public static bool errorMsg_OK( string indent )
			{
				return true;
			}
			public static bool myDoCancel_callback( string indent )
			{
				DPrint( $"{indent}" );
				return true;
			}
			public static bool myDoOK_callback( string indent )
			{
				// Reloads the local file info and then opens the home page from the profile form.
				DPrint( $"{indent} working offline" );
				APP.addMyToDo( indent, APP.eToDo.eReload_FileInfo_local );
				APP.addMyToDo( indent, APP.eToDo.eOpenHomePage, eForms.eForm_Profile );
				return true;
			}
			public static void PN_Clk__iconWait( string indent )
			{
			}
			public static void PN_Clk__iconPanel( string indent )
			{
				// A click on the icon panel goes to the shared icon action.
				doIconButton();
			}
			public static void BT_Clk__backBut( string indent )
			{
				doBackButton( indent, _this_.theType );
			}
			public static void PN_Clk__waitPnl( string indent )
			{
			}
			public static void PN_Clk__msgIcon( string indent )
			{
			}
			public static void PN_Clk__msgPnl( string indent )
			{
			}
			public static void PN_Clk__signingInPnl( string indent )
			{
			}
			public static void PN_Clk__mainPnl( string indent )
			{
				// Clicking the main panel only logs.
				DPrint( $"{indent} unfocus the TB's" );
			}
			public static void processAllPlaceholders( string indent, MyControl_TextBox tb )
			{
				// Each password box shows its focused placeholder state only when it is the box
				// receiving focus, and the unfocused state otherwise. Focusing the new-password
				// box, for instance, focuses its placeholder and unfocuses the current-password
				// one; the nickname box is not handled here.
				if( tb == _myNewPassTB )
				{
					tb.ProcPlcHolder_Focus( indent );
				}
				else
				{
					_myNewPassTB.ProcPlcHolder_Unfocus( indent );
				}
				if( tb == _myCurPassTB )
				{
					tb.ProcPlcHolder_Focus( indent );
				}
				else
				{
					_myCurPassTB.ProcPlcHolder_Unfocus( indent );
				}
			}
			//-------------------------------------------------------------------------
			public static void TB_Foc__NewPassTB( string indent )
			{
				// Turns on the automatic keyboard, updates the placeholders, and makes this box's
				// inner text box the only selected one.
				DPrint( $"{indent} here:  " );
				MyKeyboard.Keyboard_AutoOn( indent ); // Hide if focus lost.
				processAllPlaceholders( indent, _myNewPassTB );
				MyControl_TextBox tbptr = _myNewPassTB;
				APP.setSelected_MyTextBox_only( indent, tbptr.getMyVS()?.GetChild_myTextBox() );
			}
			public static void TB_Foc__CurrPassTB( string indent )
			{
				// Same steps as the new-password handler, with the keyboard turned on last.
				processAllPlaceholders( indent, _myCurPassTB );
				MyControl_TextBox tbptr = _myCurPassTB;
				APP.setSelected_MyTextBox_only( indent, tbptr.getMyVS()?.GetChild_myTextBox() );
				MyKeyboard.Keyboard_AutoOn( indent ); // Hide if focus lost.
			}
			//------------------------------------------------------------------------------
			public static void TB_Unfoc__NewPassTB( string indent )
			{
				// When focus leaves, the box's own text is written back to it and the box is
				// redrawn.
				_myNewPassTB.myText = _myNewPassTB.myText;
				_myNewPassTB.refreshMe_BM( indent );
			}
			public static void TB_Unfoc__CurrPassTB( string indent )
			{
				_myCurPassTB.myText = _myCurPassTB.myText;
				_myCurPassTB.refreshMe_BM( indent );
			}
			public static void TB_Unfoc__nicknameTB( string indent )
			{
				_myNicknameTB.myText = _myNicknameTB.myText;
				_myNicknameTB.refreshMe_BM( indent );
			}
		}
	}
}
