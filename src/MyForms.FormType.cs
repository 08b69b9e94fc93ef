/*
 * MyFormType is the abstract base panel for the app's forms. The constructor names the form and
 * records its eForms kind, and subclasses supply every header, content, help, diagnostic and
 * message control through abstract factory methods that the underscore-prefixed properties call on
 * each read. Message boxes run from doOpenMsgBox, which passes up to four texts and optional
 * OK/Cancel callbacks to TurnMsg_On. TurnMsgs_Off, TurnDiag_Off and doMsgCancelBut take them down
 * again. Drop-down menus share one placement routine: set the menu's rectangle, attach it to this
 * form the first time (guarded by its onControl flag), then enable, show and raise it.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using DebugStuff;
using static DebugStuff.MyDebug;
using static FenvaTra.APP;
using static FenvaTra.MyForms.eForms;
using static FenvaTra.MyPage;
using static FenvaTra.MyPage.eMathType;
using static FenvaTra.MyString;
using Brushes = System.Drawing.Brushes;
using Pens = System.Drawing.Pens;
using static DebugStuff.Global;

namespace FenvaTra
	{
	public partial class MyForms
		{
		public abstract partial class MyFormType : System.Windows.Forms.Panel
			{
			public bool loadToolTipOnce = false;

			/// <summary>
			/// Read back through this_IsInitialized, so a form reports itself initialized only
			/// after this is set true.
			/// </summary>
			public bool       isBuiltFromXml      = false;

			#region press stuff

			/// <summary>
			/// doMenuTop positions non-centered menus from this panel's X and dereferences it
			/// without a null check; baseMyRefresh skips it when null.
			/// </summary>
			public MyControl_Panel _myMainPnl = null;
			public MyControl_Button _myBackBut,
			                   _myForwardBut = null;  // outside draw area, wide enough for back/forward buttons

			/// <summary>
			/// Backing store for the _myHeaderPnl property; menu placement in doMenuTop,
			/// doMenuHelpBut and doMenuPDFBut puts dialogs just below its bottom edge.
			/// </summary>
			private MyControl_Panel	___myHeaderPnl = null; // outside draw area, includes the back/forward buttons


			public MyControl_Panel		_myNotchPnl	     = null;
			public MyControl_Button	_myIconBut	     = null;
			public MyControl_Button	_myHelpBut	     = null;
			public MyControl_Button	_myToolTipBut    = null;
			public MyControl_Button	_myConnectedBut  = null;

			#endregion


			#region DrdAlert stuff

			public MyControl_Panel     _myDraggablePnl      = null;
			public MyControl_Panel     _myDraggableInnerPnl = null;
			public MyControl_Label     _myDraggableMsgLbl_1 = null;
			public MyControl_Label     _myDraggableMsgLbl_2 = null;

			#endregion

			#region HelpPnl etc

			// version 1 of help is the "help panel"
			public bool	   helpPnl_isSetup	  = false;

			#endregion
			#region press msg panel
			/// <summary>
			/// Message-button callbacks. TurnMsgs_Off treats a message with an OK or Cancel
			/// callback set as one that only a button press may close. doMsgCancelBut calls the
			/// cancel callback with the current debug indent and ignores the bool it returns.
			/// </summary>
			public Func<string,bool>	       _myMsgCancelBut_func = null;
			public Func<string,bool>	       _myMsgOKBut_func     = null;
			public Func<string,bool>	       _myMsgCustomBut_0_func = null;
			public Func<string,bool>	       _myMsgCustomBut_1_func = null;
			public Func<string,bool>	       _myMsgCustomBut_2_func = null;
			public Func<string,bool>	       _myMsgCustomBut_3_func = null;
			public Func<string,bool>	       _myMsgCustomBut_4_func = null;
			public Func<string,bool>	       _myMsgCustomBut_5_func = null;

			/// <summary>
			/// While true, TurnDiag_Off and TurnMsgs_Off both return without doing anything, so
			/// isWaitingMessage is not cleared either.
			/// </summary>
			public bool            LEAVE_MSG_ON    = false;
			/// <summary>
			/// TurnMsgs_Off clears this whenever LEAVE_MSG_ON is false, even when it leaves the
			/// message panel visible.
			/// </summary>
			public bool            isWaitingMessage = false;
			public bool            helpIsOn = false;


			#endregion



			public int            button_cnt         = 0;
			MyControl_Panel last_row = null;


			public MyColor        originalHeaderBackColor     = null; // used for RED_SELECTED stuff, not worried about null
			public String ___NamedPtr;
			public bool isExpand = false;

			private String        ___Name;

			public object subClass_this;
			private object __myPanelDialog;
			private get_set<bool> this___isOpen;

			public HelpInfo HelpInfo_ConnectedIcon;
			public HelpInfo HelpInfo_EditorIcon;
			public HelpInfo HelpInfo_Separator_1;
			public HelpInfo HelpInfo_Separator_2;

			/// <summary>
			/// Backing store for myRect; it starts as a default MyRectangle rather than null.
			/// </summary>
			public MyRectangle ___myRect = new MyRectangle();

			public MyLinkedList<MyHelpRow>     vert_HelpStks          = new MyLinkedList<MyHelpRow>("");
			public int                helpStk_idx            = -1;

			#region panels, draw areas

			/// <summary>
			/// The field initializer runs before the constructor body, takes the current
			/// theFormCounter value and then increments it, so forms are numbered in creation
			/// order.
			/// </summary>
			int                myFormNum          = theFormCounter++;
			public bool       needCalc = true;

			public MyLinkedList<MyControl_Button>    myHeaderIconList       = new MyLinkedList<MyControl_Button>("");
			public MyLinkedList<MyControl_Button>    mySidePanelIconList    = new MyLinkedList<MyControl_Button>("");
			public MyLinkedList<MyMenuItem> myHelpMenuButtons         = new MyLinkedList<MyMenuItem>("");

			/// <summary>
			/// Holds mixed objects; baseMyRefresh refreshes only the MyControl_Button and
			/// MyControl_TextBox entries and passes over anything else.
			/// </summary>
			public MyLinkedList<Object > Nav_controlList       = new MyLinkedList<Object>("");
			public int                   Nav_currentIdx        = -1;
			#endregion


			/// <summary>
			/// Set in the constructor. doOpenMsgBox and doMsgCancelBut return immediately when it
			/// is eForm_Waiting.
			/// </summary>
			public eForms      theType               { get; set; }

		    //===============================
		    public MyFormType(eForms which)
				{
				// Name is assigned before setNamedPtr runs, and theType only afterward. Anything
				// those two calls do therefore sees theType at its default value.
				BackColor = SysConst.kDef_Main_BackColor.ToPlatformColor();
				Name                = getName(which);
				setNamedPtr();
				theType           = which;
				DPrint($"name: {Name}   which: {which}");
				}
			//*****************************************************************************
		
			//***********************************
			public bool this_IsInitialized { get { return isBuiltFromXml; } }

			//***********************************
			public abstract void doReopenStuff(string indent, bool alternate);
			//***********************************
			public void baseMyRefresh(string indent)
				{
				// Refreshes the main panel first, then each navigable control in list order; a
				// null main panel is skipped.
				_myMainPnl?.refreshMe_BM(indent);
				foreach (object o in Nav_controlList)
					{
					if (o is MyControl_Button)
						{
						(o as MyControl_Button).refreshMe_BM(indent);
						}
					else if (o is MyControl_TextBox)
						{
						(o as MyControl_TextBox).refreshMe_BM(indent);
						}
					}
				}
			//***********************************
			public abstract void drdBackButtonPress(string indent);
			//***********************************
			public abstract void clearListSelections(string indent);

			//*****************************************************************************
			public void TurnDiag_Off(string indent)
			{
				// Acts only when the diagnostic panel exists and is currently visible. Only in
				// that case is leave_myToolTipIsOn cleared, and the label's current text goes
				// along to setVisible.
				if (!LEAVE_MSG_ON &&_myDiagPnl != null && _myDiagPnl.isVisible())
				{
					DPrint_whereFrom($"{indent} TurnDiag_Off   this._myDiagMsgLbl_1: {this._myDiagMsgLbl_1?.NamedPtr}   '{this._myDiagMsgLbl_1?.myText}'");

					_myDiagPnl.setVisible(indent, false, this._myDiagMsgLbl_1?.myText);
					leave_myToolTipIsOn = false;
				}
			}
			//***********************************
			public abstract MyControl_Button get_myHamburgerBut();
			//***********************************
			public abstract void doOnSelected(string indent, MyControl_ListView list, int row);
			//***********************************
			public abstract bool Click_Handler(string indent, string method_str);
			//***********************************
			public void TurnMsgs_Off(string indent, bool fromButtonClk = false, [CallerMemberName] string m = "",
				[CallerFilePath] string s = "",
				[CallerLineNumber] int n = 0)
			{
				// Called when a message should go away. It hides the message unless LEAVE_MSG_ON
				// holds it or a callback is waiting for a button press.
				if (!LEAVE_MSG_ON)
				{
					// let's not make them do another click again if the user isn't seeing the message in the first place

					if (_myMsgPnl != null)
					{
						// Example: if an OK callback is set and this is called with fromButtonClk
						// false, the message stays up. With fromButtonClk true, or with neither
						// callback set, the message panel and icon are hidden and the content
						// panel and its border are shown again.
						if ( fromButtonClk || (_myMsgOKBut_func == null && _myMsgCancelBut_func == null))
						{
							_myMsgPnl?.setVisible(indent, false, this._myMsgLbl_1?.myText + " " + this._myMsgLbl_2?.myText);
							_myMsgIcon?.setVisible(indent, false, this._myMsgLbl_1?.myText + " " + this._myMsgLbl_2?.myText);
							_myContentPnlBrdr?.setVisible(indent, true);
							_myContentPnl?.setVisible(indent, true);
						}
					}
					isWaitingMessage = false;
				}
			}
			//******************************************
			public abstract void OnFormClose(string indent);
			//******************************************
			public abstract void OnFormOpen(string indent);
			//******************************************
			public abstract void futureMethod_0(string indent);
			//******************************************
			public MyControl_Panel   getTopPanel(string indent)
				{
				// Returns the first child control cast to MyControl_Panel, or null when there are
				// no children. The explicit cast throws if that first child is some other control
				// type.
				if (Controls.Count > 0)
					{
					return (MyControl_Panel)Controls[0];
					}
				return null;
				}
			//*****************************************************************************
			//*****************************************************************************
			#region Properties

			//***********************************
			public MyRectangle myRect
				{
				get
					{
					return ___myRect;
					}
				set
					{
					// Stores a new MyRectangle built from value, then moves and resizes the
					// underlying Panel so Location and Size follow the rectangle.
					___myRect = new MyRectangle(value);
					if (value != null)
						{
						DPrint_whereFrom(sprintf("{0} {1}", value.ToString(), this.NamedPtr));
						}
					Location = new Point(value.X, value.Y);
					Size     = new Size(value.W, value.H);
					}
				}
			//*******************************************
			public int myW { get { return myRect.W; } }

			//*******************************************
			public int myH { get { return myRect.H; } }
			/// <summary>
			/// Goes through the myRect setter, so the Panel is resized as well. Example: rect
			/// (10,20,300,400) with set_W(500) becomes (10,20,500,400), keeping location and
			/// height.
			/// </summary>
			public void set_W(int w)
			{
				myRect = new MyRectangle(myRect.ToLoc(), w, myRect.Height);
			}
			/// <summary>
			/// Same as set_W but replaces the height; set_H(100) on (10,20,300,400) gives
			/// (10,20,300,100).
			/// </summary>
			public void set_H(int h)
			{
				myRect = new MyRectangle(myRect.ToLoc(), myRect.Width, h);
			}
			//*******************************************
			public MyPoint myTopRight { get { return new MyPoint(myRect.X + myRect.W, myRect.Y); } }

			//*******************************************
			public MyPoint myBotRight { get { return new MyPoint(myRect.X + myRect.W, myRect.Y + myRect.H); } }

			#endregion
			//*************************************

			#region controls and what goes in them
			public MyControl_Panel _myHeaderPnl
				{
				get
					{
					return ___myHeaderPnl;
					}
				set
					{
					// The setter only stores the panel and logs; it does not add the panel to any
					// control collection.
					___myHeaderPnl = value;
					DPrint_whereFrom($"created HeaderPnl");
					}
				}

			/// <summary>
			/// Each of these properties calls its subclass factory method on every read; nothing is
			/// cached in this class.
			/// </summary>
			public MyControl_Panel   _myContentPnlBrdr	{ get { return contentPnlBrdr(); } }
			public MyControl_Panel   _myContentPnl		{ get { return contentPnl(); } }
			public MyControl_Panel   _myKeyboardPnl		{ get { return keyboardPnl(); } } 
			public MyControl_BitMap	_myKeyboardPB		{ get { return keyboardPB(); } }

			public MyControl_Panel _myDiagPnl { get { return diagPnl(); } }
			public MyControl_Panel _myDiagInnerPnl { get { return diagInnerPnl(); } }
			public MyControl_Label _myDiagMsgLbl_1 { get { return diagMsgLbl_1(); } }

			public MyControl_Panel _myHelpPnl { get { return helpPnl(); } } 
			public MyControl_Panel _myHelpBorderPnl { get { return helpBorderPnl(); } }
			public MyControl_Panel _myHelpInnerPnl { get { return helpInnerPnl(); } }
			public MyControl_Button _myHelpContentsBut { get { return helpContentsBut(); } }

			public MyControl_Panel _myMsgPnl { get { return msgPnl(); } } 
			public MyControl_Panel _myMsgBorderPnl { get { return msgBorderPnl(); } }
			public MyControl_Panel _myMsgInnerPnl { get { return msgInnerPnl(); } }
			public MyControl_Button _myMsgOKBut { get { return msgOKBut(); } }
			public MyControl_Button _myMsgBut_1 { get { return msgBut_1(); } }
			public MyControl_Button _myMsgBut_2 { get { return msgBut_2(); } }
			public MyControl_Button _myMsgBut_3 { get { return msgBut_3(); } }
			public MyControl_Button _myMsgBut_4 { get { return msgBut_4(); } }
			public MyControl_Button _myMsgBut_5 { get { return msgBut_5(); } }
			public MyControl_Button _myMsgBut_6 { get { return msgBut_6(); } }
			public MyControl_Button _myMsgBut_7 { get { return msgBut_7(); } }
			public MyControl_Button _myMsgBut_8 { get { return msgBut_8(); } }
			public MyControl_Button _myMsgCancelBut { get { return msgCancelBut(); } }
			/// <summary>
			/// The label numbering is reversed: _myMsgLbl_1 returns msgLbl_5, and so on down to
			/// _myMsgLbl_5 returning msgLbl_1. TurnMsgs_Off and TurnDiag_Off read labels through
			/// the underscore names.
			/// </summary>
			public MyControl_Label _myMsgLbl_1 { get { return msgLbl_5(); } }
			public MyControl_Label _myMsgLbl_2 { get { return msgLbl_4(); } }
			public MyControl_Label _myMsgLbl_3 { get { return msgLbl_3(); } }
			public MyControl_Label _myMsgLbl_4 { get { return msgLbl_2(); } }
			public MyControl_Label _myMsgLbl_5 { get { return msgLbl_1(); } }
			public MyControl_Panel _myMsgIcon { get { return msgIcon(); } }

			public MyControl_Button _myMsgCustomBut_0 { get { return msgCustomBut_0(); } }
			public MyControl_Button _myMsgCustomBut_1 { get { return msgCustomBut_1(); } }
			public MyControl_Button _myMsgCustomBut_2 { get { return msgCustomBut_2(); } }
			public MyControl_Button _myMsgCustomBut_3 { get { return msgCustomBut_3(); } }
			public MyControl_Button _myMsgCustomBut_4 { get { return msgCustomBut_4(); } }
			public MyControl_Button _myMsgCustomBut_5 { get { return msgCustomBut_5(); } }

			/// <summary>
			/// Every subclass must supply these controls; the wrapper properties above depend on
			/// them.
			/// </summary>
			public abstract MyControl_Panel mainPnl();
			public abstract MyControl_Panel headerPnl();
			public abstract MyControl_Button iconBut();
			public abstract MyControl_Button helpBut();
			public abstract MyControl_Button tipsBut();
			public abstract MyControl_Button connectedBut();
			public abstract MyControl_Button backBut();
			public abstract MyControl_Button forwardBut();
			public abstract MyControl_Panel contentPnlBrdr();
			public abstract MyControl_Panel contentPnl();
			public abstract MyControl_Panel keyboardPnl();
			public abstract MyControl_BitMap keyboardPB();

			public abstract MyControl_Panel draggablePnl();
			public abstract MyControl_Panel draggableInnerPnl();
			public abstract MyControl_Label draggableMsgLbl_1();
			public abstract MyControl_Label draggableMsgLbl_2();

			public abstract MyControl_Panel diagPnl();
			public abstract MyControl_Panel diagInnerPnl();
			public abstract MyControl_Label diagMsgLbl_1();

			public abstract MyControl_Panel helpPnl();
			public abstract MyControl_Panel helpBorderPnl();
			public abstract MyControl_Panel helpInnerPnl();
			public abstract MyControl_Button helpContentsBut();

			public abstract MyControl_Panel msgPnl();
			public abstract MyControl_Panel msgBorderPnl();
			public abstract MyControl_Panel msgInnerPnl();
		    public abstract MyControl_Button msgCancelBut();
		    public abstract MyControl_Button msgOKBut();
			public abstract MyControl_Button msgBut_1();
			public abstract MyControl_Button msgBut_2();
			public abstract MyControl_Button msgBut_3();
			public abstract MyControl_Button msgBut_4();
			public abstract MyControl_Button msgBut_5();
			public abstract MyControl_Button msgBut_6();
			public abstract MyControl_Button msgBut_7();
			public abstract MyControl_Button msgBut_8();
			public abstract MyControl_Panel msgIcon();
			public abstract MyControl_Label msgLbl_5();
			public abstract MyControl_Label msgLbl_4();
			public abstract MyControl_Label msgLbl_3();
			public abstract MyControl_Label msgLbl_2();
			public abstract MyControl_Label msgLbl_1();
			public abstract MyControl_Button msgCustomBut_0();
			public abstract MyControl_Button msgCustomBut_1();
			public abstract MyControl_Button msgCustomBut_2();
			public abstract MyControl_Button msgCustomBut_3();
			public abstract MyControl_Button msgCustomBut_4();
			public abstract MyControl_Button msgCustomBut_5();

			public abstract void SetKeyboard(string indent, bool on_off);
			public abstract string getXmlStr();
			public abstract void DumpMe(string indent);
			public abstract void refreshMe(string indent);
			public abstract void doConnected(string indent, bool connected);
			public abstract void getExtraHelpStk(string indent, MyLinkedList<HelpInfo> help_list);
			public abstract void FixLayoutOrder(string indent);
			public abstract void InitDiag(string indent);
			public abstract bool HasForcedLayout(out bool forceToPortrait, out bool forceToLandscape);
			public abstract void CalcFormSizes(string indent, int y_offset);
			public abstract bool ProcessKey(string indent, APP.MyToDo td);
			public abstract void doScrollWheel(string indent, int delta);

			public void refreshHeader(string indent)
				{
				_myHeaderPnl?.refreshMe_BM(indent);
				}
			//***********************************
			public void doMenuTop(string indent, APP.MenuStruct menu, bool centered = false)
				{
				DPrint($"{indent}doMenuTop for {NamedPtr}");
				DPrint_Output($"{indent}menu parent: {menu.MenuList_TopDialog?.NamedPtr}");
				if (menu.MenuList_TopDialog == null)
					{
					DPrint($"{indent}menu.MenuList_TopDialog == null");
					return;
					}

				// rightMargin stays 0, so it adds nothing to the y computed below.
				int rightMargin = 0; // so it doesn't collide with the page arrows
                int arrowWidth = 0;
                arrowWidth = APP.notchSize;
					int x, y;
				if (centered)
					{ // e.g. status bar's error msgs
					// Centered mode: horizontally centered at a fixed y of 250. Example: form
					// width 800 and dialog width 300 give x = 250.
					x = (this.myW - menu.MenuList_TopDialog.myW) / 2;
					y = 250;
					}
				else
                {

					// Otherwise the menu sits to the right of the main panel's X by APP.notchSize
					// and just below the header plus kMargin_Y.
					x = _myMainPnl.myX + arrowWidth;
					y = _myHeaderPnl.myBot + SysConst.kMargin_Y + rightMargin;
				}
				menu.MenuList_TopDialog.setMyRect(new MyRectangle(x, y, menu.MenuList_TopDialog.myW, menu.MenuList_TopDialog.myH));
				// onControl records that the dialog has already been added to this form, so
				// reopening a menu does not add it a second time.
				if (!menu.MenuList_TopDialog.onControl)
					{
					menu.MenuList_TopDialog.onControl = true;
					addControl(indent, this, menu.MenuList_TopDialog);
					}
				menu.MenuList_TopDialog.Enabled = true;
				menu.MenuList_TopDialog.setVisible(indent, true);
				menu.MenuList_TopDialog.bringToFront(indent);
				DPrint($"{indent}Menu should be open here   {menu?.NamedPtr}");
				// refreshMe is the subclass's full refresh; it runs after the menu is raised.
				refreshMe(indent);
				}
				
			//*********************************************
			public void doMenuConnectedBut(string indent)
				{
				DPrint($"{indent}doMenuConnectedBut for {NamedPtr}");

				// Delegates directly to APP.m_Profile with no argument.
				APP.m_Profile(null);
			}
			//*********************************************
			public void doMenuSaveBut(string indent)
				{
				DPrint($"{indent}doMenuSaveBut for {NamedPtr}");
				MyPage topMyPageInfo = APP.getTopmostMyPage();
				APP.MenuStruct topSvr = APP.TopSave;
				// Saving itself is delegated to APP.m_Save.
				APP.m_Save(null);
				}
			//*********************************************
			public void doMenuHelpBut(string indent, APP.MenuStruct menu)
				{
				DPrint($"{indent}doMenuSaveBut for {NamedPtr}");
				// A null menu or a menu with no dialog yet just returns, so pressing help before
				// the menu exists does nothing.
				if (menu == null)
					{
					DPrint_eyeCatcher($"{indent} menu isn't built yet");
					return;
					}

				if (menu.MenuList_TopDialog == null)
					return;
				// Right-aligns the menu 50 pixels in from the header's right edge, clamped at 0.
				// Example: header 800 and dialog 200 give x = 550; header 200 and dialog 300 give
				// x = 0.
				menu.MenuList_TopDialog.setMyRect(new MyRectangle(Math.Max(0, _myHeaderPnl.myW - (menu.MenuList_TopDialog.myW + 50)), (int)(_myHeaderPnl.myBot + SysConst.kMargin_Y), menu.MenuList_TopDialog.myW, menu.MenuList_TopDialog.myH));
				if (!menu.MenuList_TopDialog.onControl)
					{
					menu.MenuList_TopDialog.onControl = true;
					addControl(indent, this, menu.MenuList_TopDialog);
					}
				menu.MenuList_TopDialog.Enabled = true;
				menu.MenuList_TopDialog.setVisible(indent, true);
				menu.MenuList_TopDialog.bringToFront(indent);
				}
			//*********************************************
			public void doMenuPDFBut(string indent)
				{
				DPrint($"{indent}doMenuPDFBut for {NamedPtr}");
				// If the topmost page's dialog has single pages and no steps, the whole file is
				// produced directly and no menu is shown.
				var tmi = APP.getTopmostMyPage();
				var f = tmi?.Get_myPageDiag(false);
				if (f != null)
				{
					if (MyPage.haveSinglePagesAndNoSteps_for_pdf(indent, f))
					{
						APP.m_wholeFile(null);
						return;
					}
				}
				APP.MenuStruct   menu = null;
				APP.MenuStruct   menu1 = APP.TopPDF_multiPage;

                bool haveMultiPages = false;
				if (f != null && isValid(f._myPageList, 1) && f._myPageList.Count > 1) haveMultiPages = true;

				// The multi-page PDF menu appears only when the page list has more than one page;
				// otherwise the whole file is produced, as in the single-page case.
				if (haveMultiPages)
					{
					menu = menu1;
					}
				else
					{
					APP.m_wholeFile(null);
					return;
					}
				if (menu.MenuList_TopDialog == null)
					return;
				// The x position comes from the editor form's PDF button, not from this form, so
				// the menu drops down under that button.
				menu.MenuList_TopDialog.setMyRect(new MyRectangle(MyForms. Form_Editor._myPdfBut.myX, (int)(_myHeaderPnl.myBot + SysConst.kMargin_Y), menu.MenuList_TopDialog.myW, menu.MenuList_TopDialog.myH));
				if (!menu.MenuList_TopDialog.onControl)
					{
					menu.MenuList_TopDialog.onControl = true;
					addControl(indent, this, menu.MenuList_TopDialog);
					}
				menu.MenuList_TopDialog.Enabled = true;
				menu.MenuList_TopDialog.setVisible(indent, true);
				menu.MenuList_TopDialog.bringToFront(indent);
				}
			//*********************************************
			public static void doMenuKeyboardBut(string indent)
			{
				DPrint($"{indent}doMenuKeyboardBut for {Form_Editor._this_.NamedPtr}");
				APP.AllMenus_Off_leaveDiags(indent);

				if (MyKeyboard.CurKybrd_Index != -1)    // user clicked keyboard button to close it
					{
						APP.Keyboard_Off(indent);
					return;
					}
				APP.Keyboard_On(MyKey.KybrdIdx_qwerty);
			}
			//****************************************
			void doSubMenu(string indent, APP.MenuStruct use_menu, MyPoint top_left)
				{
				DPrint($"{indent} for {NamedPtr}");
				if (use_menu == null)
					return;

				if (use_menu.MenuList_TopDialog == null)
					return;
				use_menu.MenuList_TopDialog.setMyRect(new MyRectangle(top_left.X, top_left.Y, use_menu.MenuList_TopDialog.myW, use_menu.MenuList_TopDialog.myH));
				if (!use_menu.MenuList_TopDialog.onControl)
					{
					use_menu.MenuList_TopDialog.onControl = true;
					addControl(indent, this, use_menu.MenuList_TopDialog);
					}
				use_menu.MenuList_TopDialog.Enabled = true;
				use_menu.MenuList_TopDialog.setVisible(indent, true);
				use_menu.MenuList_TopDialog.bringToFront(indent);
				}

			//***********************************
			public void doRowColorsBut(String indent)
				{
				// Row, cell and font color menus open to the right of their editor buttons, level
				// with the button's top.
				doSubMenu(indent, APP.RowColors, new MyPoint(Form_Editor._myRowColorsBut.myRight , Form_Editor._myRowColorsBut.myY));

				}
			//***********************************
			public void doCellColorsBut(String indent)
				{
				doSubMenu(indent, APP.CellColors, new MyPoint(Form_Editor._myCellColorsBut.myRight, Form_Editor._myCellColorsBut.myY));
				}

			//***********************************
			public void doKeyboardBut(String indent)
				{
				// The keyboard menu opens below its button, aligned to the button's left edge.
				doSubMenu(indent, APP.Keyboard, new MyPoint(Form_Editor._myKeyboardBut.myX, Form_Editor._myKeyboardBut.myBot));
				}
			//***********************************
			public void doFontColorsBut(String indent)
				{
				doSubMenu(indent, APP.FontColors, new MyPoint(Form_Editor._myFontColorsBut.myRight, Form_Editor._myFontColorsBut.myY));
				}
			//***********************************
			public void doNoteShapesBut(String indent)
				{
				// Uses the header panel height constant for y rather than the shapes button's own
				// Y.
				doSubMenu(indent, APP.NoteShapes, new MyPoint(Form_Editor._myShapesBut.myRight, SysConst.kHeaderPanel_H));
				}
			//***********************************
			public void doHilightBut(string indent)
				{
				DPrint($"{indent}doHilightBut for {NamedPtr}");
				  // Highlighting is delegated to APP.m_ColorHighlight.
				  APP.m_ColorHighlight(null);
				}
			//***********************************
			public void doOpenMsgBox(string indent, String[] txts)
				{
				DPrint_whereFrom($"{indent}{NamedPtr}   '{(txts != null && txts.Length > 0 ? txts[0] : "")}'");
				doOpenMsgBox(indent, txts, null, null);
				}
			//***********************************
			public void doOpenMsgBox(string indent, String[] txts, Func<string,bool> onOK)
				{
				DPrint_whereFrom($"{indent}{NamedPtr}   '{(txts != null && txts.Length > 0 ? txts[0] : "")}'");
				doOpenMsgBox(indent, txts, onOK, null);
				}
			//***********************************
			public void doOpenMsgBox(string indent, String[] txts, Func<string,bool> onOK, Func<string,bool> onCancel)
				{
				// A waiting form never shows message boxes. Nothing is shown unless txts passes
				// isValid.
				if (this.theType == eForms.eForm_Waiting) return;
				DPrint_whereFrom($"{indent}{NamedPtr}   '{(txts != null && txts.Length > 0 ? txts[0] : "")}'");

				if (isValid(txts))
					{
					// Up to four texts are used; missing ones become "", and entries past the
					// fourth are ignored. Example: {"Saved","Done"} gives txt_1 "Saved", txt_2
					// "Done", and txt_3 and txt_4 empty.
					string txt_1 = txts[0];
					string txt_2 = "";
					string txt_3 = "";
					string txt_4 = "";
					if (txts.Length > 1) txt_2 = txts[1];
					if (txts.Length > 2) txt_3 = txts[2];
					if (txts.Length > 3) txt_4 = txts[3];
					TurnMsg_On(indent, txt_1, txt_2, txt_3, txt_4, onOK, onCancel);
					}
				}
			//***********************************
			public void doMsgCancelBut()
				{
				// The indent comes from MyDebug.GetIndent because button handlers receive no
				// indent. The cancel callback runs before TurnMsg_Off, and the message is turned
				// off whether or not a callback exists.
				if (theType == eForms.eForm_Waiting) return;
				string indent = MyDebug.GetIndent();
				if (_myMsgCancelBut_func != null)
					{
					DPrint($"{indent}{NamedPtr} do Cancel func ");
					_myMsgCancelBut_func(indent);
					}
				TurnMsg_Off(indent);
				}
			#endregion
			}
		}
	}
