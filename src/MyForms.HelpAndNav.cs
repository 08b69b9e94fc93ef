/*
 * Builds the header coloring, the connected-user button icon, the paged help list and the
 * keyboard-style control navigation for the abstract form base class. doConnectedBase picks a
 * header color through do_setHeader, sets the connected button's tooltips and rebuilds its icon,
 * then recolors the visible header and side-panel buttons. Help text is gathered into HelpInfo
 * lists from header button tooltips or a supplied Help_EntText list, plus the form's extra items.
 * Each item becomes a row built by addHelpRow, and MakeHelpStack splits the rows into
 * screen-height pages stored on the form. The Nav_ methods move Nav_currentIdx through
 * Nav_controlList and set the app-wide selection to match, while iconList and InstanceName.list
 * are static and shared by all forms.
 */
using DebugStuff;
using PdfSharp.Pdf.Filters;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Security.Policy;
using System.Windows.Forms;
using Microsoft.VisualBasic.Logging;

namespace FenvaTra
{
	/////////////////////////////////////
	public partial class MyForms
	{
		public abstract partial class MyFormType : Panel
		{
			///////////////////// setConnectedButtonIcon /////////////////////////////////////
			public void setConnectedButtonIcon(string indent)
			{
				// Does nothing when the form has no connected button; otherwise the button's view
				// stack is replaced on every call.
				if (_myConnectedBut != null )
				{
					MyStack iconStk;
					// A valid login user name selects the user's own icon, picture and colors; any
					// other state shows the disconnected entity icon.
					if (APP.isValid(MyCntx.Current_Login.UserName)) //< 6
					{
						iconStk = getUserIcon_Stk(indent, "user_connected_pic", MyCntx.Current_Login.Icon, MyCntx.Current_Login.picture, MyCntx.Current_Login.userIcon_backColor, MyCntx.Current_Login.userIcon_fontColor);
						MyDebug.DPrint($"{indent} letter icon: {iconStk.namedPtr} ");
						// The user icon is sized to the header button minus the icon margin on
						// both axes, so a margin of 4 on a 40x40 button gives a 36x36 icon.
						iconStk.SetChildSingleNodeSize(indent, new MySize(SysConst.kHeaderButton_W - SysConst.kIcon_Margin_WH, SysConst.kHeaderButton_H - SysConst.kIcon_Margin_WH), null, false, SysConst.kHeaderButton_H/2);
						iconStk.Set_fixed_Size(indent, new MySize(SysConst.kHeaderButton_W - SysConst.kIcon_Margin_WH, SysConst.kHeaderButton_H - SysConst.kIcon_Margin_WH));
					}
					else
					{
						MyDebug.DPrint($"{indent}Disconnected ");
						ML.EntityPair disconnected = Entity.Disconnected;
						disconnected = Entity.Disconnected;
						// The disconnected icon is sized to the full header button and is passed 0
						// as the last size argument, where the user icon gets half the button
						// height.
						iconStk = makeStackforIcon(indent, disconnected);
						iconStk.SetChildSingleNodeSize(indent, new MySize(SysConst.kHeaderButton_W, SysConst.kHeaderButton_H), null, false, 0);
					}

					// The icon is wrapped in a view stack fixed to the button's own size minus the
					// margin; it is pinned at Y 0, and skipCalc_XY keeps layout from repositioning
					// it.
					MyView_Stk roundedIconStk = makeViewStack(indent);
					roundedIconStk.Set_fixed_Size(indent, new MySize(_myConnectedBut.myW - SysConst.kIcon_Margin_WH, _myConnectedBut.myH - SysConst.kIcon_Margin_WH));
					roundedIconStk.myAddChild(indent, iconStk);
					roundedIconStk.myLoc_Y = 0;
					roundedIconStk.skipCalc_XY = true;

					// On Mac and iOS the inner icon is also excluded from position calculation and
					// placed 2 units down inside the wrapper.
					if (APP.isMAC || APP.isIOS)
					{
						iconStk.skipCalc_XY = true;
						iconStk.myLoc_Y = 2;
					}
					MyDebug.DPrint($"{indent}rounded icon: {iconStk.namedPtr}    {roundedIconStk.namedPtr}");
					// The wrapper becomes the button's view stack, and a refresh to-do is queued
					// for that view stack.
					_myConnectedBut.setMyVS(indent, roundedIconStk, this); 	//< 10
					APP.addMyToDo(indent, APP.eToDo.eRefreshMB, _myConnectedBut.myVS);
				}
			}

			///////////////////// doConnectedBase /////////////////////////////////////
			public MyColor doConnectedBase(string indent, bool connected)
			{
				// Returns null when the form has no header panel, because nothing is recolored in
				// that case; otherwise it returns the color that do_setHeader applied.
				MyColor color = null;
				if (_myHeaderPnl != null)
				{
					if (connected)
					{
						color = setHeaderConnected(indent);
					}
					else
					{
						color = setHeaderNotConnected(indent);
					}

					if (_myConnectedBut != null)
					{
						// The tooltip text depends only on whether a login user name is set, not
						// on the connected argument that chose the header color.
						if (APP.isValid(MyCntx.Current_Login.UserName))
						{
							_myConnectedBut.setMyToolTips(MyCntx.Current_Login.UserName, " is logged in.", "Click to open Profile page.", "");
						}
						else
						{
							_myConnectedBut.setMyToolTips("When connected", "the users profile picture", "will be here and clicking ", "will open the Profile page ");
						}
					}

					setConnectedButtonIcon(indent);
					// Only visible header buttons are recolored and redrawn; hidden ones keep
					// their previous color until a later call.
					foreach (MyControl_Button b in myHeaderIconList)
					{
						if (b.isVisible())
						{
							// Header buttons get the header color minus the Mac adjustment
							// constant, so they differ slightly from the panel behind them.
							b.myBackColor = color - SysConst.kMac_Adjust_BackColor; //< 4
							b.refreshMe_BM(indent);
						}
					}

					// The side button panel is a static on Form_Editor and is recolored from
					// whichever form runs this, whenever it exists.
					if (Form_Editor._mySideButPnl != null)
					{
						Form_Editor._mySideButPnl.myBackColor = color; //< 10
						if (mySidePanelIconList.Count > 0)
						{
							foreach (MyControl_Button b in mySidePanelIconList)
							{
								if (b.isVisible())
								{
									// Side-panel buttons go through but_transparentOr, the same
									// helper do_setHeader uses for header buttons.
									b.myBackColor = but_transparentOr(color);
									b.refreshMe_BM(indent);
								}
							}
						}
					}
				}

				return color;
			}

			///////////////////// setupExtraHelp_Standard /////////////////////////////////////
			public void setupExtraHelp_Standard(string indent, MyLinkedList<HelpInfo> help_list)
			{
				// The two HelpInfo objects created here are kept in fields because MakeHelpStack
				// finds them by reference, to swap in the current user's picture or icon and to
				// give the separator its short fixed height.
				ML.EntityPair plain = Entity.Disconnected;
				string display = $"Current User. Click for Profile page.";
				HelpInfo_ConnectedIcon = makeHelpItem(indent, help_list, plain, display, false); //< 10

				// A single-space row with no icon acts as the separator.
				HelpInfo_Separator_1 = makeHelpItem(indent, help_list, null, " ", false); //< 10
			}

			///////////////////// makeHelpItem /////////////////////////////////////
			public static HelpInfo makeHelpItem(string indent, MyLinkedList<HelpInfo> helpList, ML.EntityPair icon, string display, bool centered = false, object picture = null)
			{
				// The item is appended to the caller's list and also returned, so callers can keep
				// the reference for identity checks later.
				HelpInfo item = new HelpInfo(icon, display, centered, picture);
				helpList.Add(item);
				return item;
			}

			/////////////////////////////////////
			static int theFormCounter = 1;
			#region Sort_of_Main
	
			/// <summary>
			/// Shared by all forms; IconListIdx searches it by user name.
			/// </summary>
			public static MyLinkedList<user_icon> iconList = new MyLinkedList<user_icon>("");

			/// <summary>
			/// One entry per user: the user key that IconListIdx matches on, a picture string and a
			/// nickname.
			/// </summary>
			public class user_icon
			{
				public string user;
				public string pic_str;
				public string nick_name;
				public user_icon(string _user, string pic, string _nick_name)
				{
					user = _user;
					pic_str = pic;
					nick_name = _nick_name;
				}
			}
			#endregion

			/// <summary>
			/// The list starts with the browser-link row that carries a picture, then one row per
			/// header button with a valid tooltip using the button's icon entity, then whatever the
			/// form adds through getExtraHelpStk.
			/// </summary>
			public static MyLinkedList<MyFormType.HelpInfo> getHelpInfoList(string indent, MyFormType form, MyLinkedList <MyControl_Button> myHeaderIconList) 
			{
				MyLinkedList<MyFormType.HelpInfo> list = new MyLinkedList<MyFormType.HelpInfo>("");
				{
					string display = "Open browser to learning-site.example";
					makeHelpItem(indent, list, null, display, false, getImageFrom(indent, "img___iconWait1.bmp"));
				}

				// Buttons whose tooltip fails APP.isValid are skipped, so they get no help row.
				foreach ( MyControl_Button b in myHeaderIconList)
				{
					if (APP.isValid(b.myToolTip))
					{
						ML.EntityPair ent = getEntityForIcon(indent, b.myIcon);
						makeHelpItem(indent, list, ent, b.myToolTip, false);
					}
				}

				form.getExtraHelpStk(indent, list);

				return list;
			}
			/// <summary>
			/// With a null list this gives only the browser-link row plus the form's extra help;
			/// with a list it gives only the list's entries that have valid text. MakeHelpStack
			/// calls this overload only with a non-null list.
			/// </summary>
			public static MyLinkedList<MyFormType.HelpInfo> getHelpInfoList(string indent, MyFormType form, MyLinkedList<MyFormType.Help_EntText> myIconList)
			{
				MyLinkedList<MyFormType.HelpInfo> list = new MyLinkedList<MyFormType.HelpInfo>("");
				if (myIconList == null)
				{
					string display = "Open browser to learning-site.example";
					makeHelpItem(indent, list, null, display, false, getImageFrom(indent, "img___iconWait1.bmp"));
				}

				if (myIconList != null)
				{
					foreach (MyFormType.Help_EntText b in myIconList)
					{
						if (APP.isValid(b.text))
						{
							makeHelpItem(indent, list, b.ent, b.text, false);
						}
					}
				}
			
				if (myIconList==null)
				{
					form.getExtraHelpStk(indent, list);
				}

				return list;
			}

			/// <summary>
			/// Builds one horizontal row and appends it to helpStk_vert. Left to right the row
			/// holds the picture, then the icon entity, then the wrapped text, and each part is
			/// added only when present. cnt only makes the row name unique.
			/// </summary>
			public static void addHelpRow(string indent, int cnt, MyStack helpStk_vert, ML.EntityPair ent, object pic, string text, MyRectangle kSz_help, bool fixWidth, bool fixHeight, bool centered)
			{
				// The row gets only the first border argument set to All; the other three are
				// none.
				MyStack help_row = new MyStack(indent, "help_row-"+ cnt.ToString(), kSz_help, true, eStkDir.Horz_LeftRight, eHorzAlign.Left, eVertAlign.Center);
				help_row.setBorderType(eBorderType.All,eBorderType.none, eBorderType.none, eBorderType.none);
				if (fixHeight)
					help_row.Set_fixed_Height(indent, kSz_help.H); //< 5
				if (fixWidth)
					help_row.Set_fixed_Width(indent, kSz_help.W); //< 4
				if (pic != null)
					addPictureToHelpRow(indent, pic, help_row, kSz_help, fixWidth, fixHeight);

				if (ent != null)
					addIconToHelpRow(indent, ent, help_row, kSz_help, fixWidth, fixHeight);

				if (APP.isValid(text))
				{
					MyRectangle tempkSz_help = new MyRectangle(kSz_help, null);
					// When a picture or icon precedes the text, the text width shrinks by a
					// quarter of the row height, so a 430x40 row leaves 420 for text.
					if (pic != null || ent != null)
					{
						tempkSz_help.Width = tempkSz_help.W - kSz_help.H/4;
					}
					// The text is always fixed to its computed width, whatever fixWidth the caller
					// passed.
					addWrappedTextToHelpRow(indent, text, help_row, tempkSz_help, true, fixHeight, centered);
				}
				helpStk_vert.myAddChild(indent, help_row);
			}


			/// <summary>
			/// Places a square picture at 75% of the row's current height, so a 40-high row gives a
			/// 30x30 picture, with the background colors cleared.
			/// </summary>
			public static void addPictureToHelpRow(string indent, object picture, MyStack help_row, MyRectangle kSz_help, bool fixWidth, bool fixHeight)
			{
				MyStack picStk;
				picStk = new MySystemImage(indent, "help-pic", picture, new MyRectangle(kSz_help, null),false); //< 10
				picStk._myBackgroundColor =  null;
				picStk._myBackgroundColor_2 = null;
				picStk.setBorderType(eBorderType.TopBottom, eBorderType.none, eBorderType.none, eBorderType.none);
				float sz_factor = 0.75f;
				int sz = (int)(help_row.myH * sz_factor);
				picStk.Set_fixed_Size(indent, sz, sz);
				help_row.myAddChild(indent, picStk);
			}


			/// <summary>
			/// Wraps the icon entity in a stack with the menu button background and a top and
			/// bottom border.
			/// </summary>
			public static void addIconToHelpRow(string indent, ML.EntityPair ent, MyStack help_row, MyRectangle kSz_help, bool fixWidth, bool fixHeight)
			{
				MyStack iconStk;
				iconStk = makeStackforIcon(indent, ent);
				iconStk._myBackgroundColor = SysConst.kDef_MenuButton_BackColor;
				iconStk._myBackgroundColor_2 = null;
				iconStk.setBorderType(eBorderType.TopBottom, eBorderType.none, eBorderType.none, eBorderType.none);
				// The wrapper's fixed size is cleared so it follows its child, which is then sized
				// below.
				iconStk.Set_fixed_Size(indent, (MySize)null);
				float sz_factor = 0.75f;
				// Only an entity child is resized to 75% of the row height; any other child keeps
				// its own size.
				MyNode theChildN = iconStk.GetChild_myNode();
				if (theChildN.isEntity())
				{
					int sz = (int)(help_row.myH * sz_factor);
					theChildN.Set_fixed_Size("",sz,sz);
				}
				help_row.myAddChild(indent, iconStk);
			}

			/// <summary>
			/// Builds a wrapping text stack, gives it one stretched multi-line field and fills that
			/// field with the parsed help text.
			/// </summary>
			public static void addWrappedTextToHelpRow(string indent, string more_help, MyStack help_row, MyRectangle kSz_help, bool fixWidth, bool fixHeight, bool centered)
			{
				MyTextField_Wrp main_wrp_stk;
				main_wrp_stk = new MyTextField_Wrp(indent, "help_tf", kSz_help, true);
				main_wrp_stk._myBackgroundColor = SysConst.kDef_MenuButton_BackColor;
				main_wrp_stk._myBackgroundColor_2 = null;
				main_wrp_stk.setBorderType(eBorderType.TopBottom, eBorderType.none, eBorderType.none, eBorderType.none);

				help_row.myAddChild(indent, main_wrp_stk);
				if (fixHeight)
					main_wrp_stk.Set_fixed_Height(indent, kSz_help.H); //< 11
				if (fixWidth)
					main_wrp_stk.Set_fixed_Width(indent, kSz_help.W); //< 3
				if (centered)
				{
					main_wrp_stk.setMyHorzAlign(eHorzAlign.Center); //< 9
				}
				MyMultiLineTF tf;
				// The row field is stretched horizontally so the wrapped text can use the wrap
				// stack's full width.
				tf = main_wrp_stk.getNewRowTF(indent); //< 5
				tf.setIsStretched_h();

				main_wrp_stk.myAddChild(indent, tf);
				main_wrp_stk.SetNoCursor(indent);
				// The help string is wrapped by ML.mtext and parsed as markup, so formatting in
				// the text becomes child nodes rather than literal characters.
				var stk = ML.MakeFromXml(indent, ML.mtext(more_help,"")) as MyStack;
				string tempXml = stk.getXml(indent);
				// Each parsed child is detached from the temporary stack with RemoveMe before it
				// is added to the text field.
				foreach (MyBase b in stk.ChildListToArray())
				{
					b.RemoveMe(indent, false);
					tf.myAddChild(indent, b);
				}
				// Both platform branches set a horizontal margin of 10 and a vertical margin of
				// SystemScaler(2).
				if (APP.isMAC)
				{
					main_wrp_stk.myMargins = new MySize(10, SysConst.SystemScaler(2)); //< adj
				}
				else
				{
					main_wrp_stk.myMargins = new MySize(10, SysConst.SystemScaler(2)); //< adj
				}

				main_wrp_stk.setMyVertAlign(eVertAlign.Center); //< 5
				main_wrp_stk.setMyHorzAlign(eHorzAlign.Left);
			}

			/// <summary>
			/// Maps the form kind to the name used for its help stacks; kinds not listed here get
			/// "help-stk-default".
			/// </summary>
			public static string getHelpStkName(MyFormType form)
			{
				string name = "help-stk-default";

				if (form.theType == eForms.eForm_Signin) {
					name = "help-Signin";
				} else if (form.theType == eForms.eForm_Editor) {
					name = "help-Editor";
				} else if (form.theType == eForms.eForm_Register) {
					name = "help-Register";
				} else if (form.theType == eForms.eForm_Picker) {
					name = "help-Picker";
				} else if (form.theType == eForms.eForm_Profile) {
					name = "help-Profile";
				} else if (form.theType == eForms.eForm_Settings) {
					name = "help-Settings";
				} else if (form.theType == eForms.eForm_Home) {
					name = "help-Home";
				} else if (form.theType == eForms.eForm_BugReport) {
					name = "help-BugReport";
				}
				return name;
			}
			/// <summary>
			/// A caller-supplied help entry: an optional icon entity and its text, which becomes a
			/// row only when the text is valid.
			/// </summary>
			public class Help_EntText
			{
				public string text;
				public ML.EntityPair ent;
				public Help_EntText( ML.EntityPair _ent, string _text)
				{
					text = _text;
					ent = _ent;
				}
			}
			/// <summary>
			/// One help row's content; pic is an arbitrary image object drawn before the icon, and
			/// centered is passed through to the row's text.
			/// </summary>
			public class HelpInfo
			{
				public string text;
				public ML.EntityPair ent;
				public bool centered;
				public object pic;

				public HelpInfo(ML.EntityPair _ent, string _text, bool _centered, object picture = null)
				{
					text = _text;
					ent = _ent;
					centered = _centered;
					pic = picture;
				}
			}

		
			/// <summary>
			/// Equals the number of items that setupExtraHelp_Standard adds.
			/// </summary>
			public static int kExtraHelp_Standard_cnt = 2; //< 8
		
			/// <summary>
			/// Rebuilds the form's help pages: builds all rows, lays them out once to learn their
			/// heights, then moves them page by page into MyHelpRow stacks appended to
			/// form.vert_HelpStks. Any exception is caught and dumped, and the help panel is left
			/// hidden.
			/// </summary>
			public static void MakeHelpStack(string indent, MyFormType form, MyLinkedList<MyControl_Button> myHeaderIconList, MyLinkedList<MyFormType.Help_EntText> help_ent_list)  //^AutoKeep
			{
				try
				{
					if (form != null && form._myHelpPnl != null)
					{
						// The help panel is hidden first and is not made visible again anywhere in
						// this method.
						form._myHelpPnl.setVisible(indent, false);
						string stkName = getHelpStkName(form);

						var vert_stk = new MyStack(indent, "temp-for-sizing", null, true, eStkDir.Horz_LeftRight, eHorzAlign.Center, eVertAlign.Center);

						MyLinkedList<MyFormType.HelpInfo> list = null;
						// A supplied Help_EntText list takes priority; the header-button list is
						// used only when none was given, since the other overload never returns
						// null.
						if (help_ent_list != null)
						{
							list = getHelpInfoList(indent, form, help_ent_list);
						}

						if (list == null)
						{
							list = getHelpInfoList(indent, form, myHeaderIconList);

						}

						if (list != null)
						{
						
							// Rows are 43% of the main window wide, for example 430 of 1000; a
							// phone in portrait uses the full width instead.
							int w = (int)(MyMainWindow.MyWidth * 0.43f);

							if (APP.isPhone && APP.isPortrait())
							{
								w = MyMainWindow.MyWidth;
							}
							int h = SysConst.kHeaderButton_H ;
							MyRectangle kSz_help = new MyRectangle(0, 0, w, h);
							// Separator rows are a third of the normal row height and are the only
							// rows given a fixed height.
							MyRectangle kSz_separator = new MyRectangle(0, 0, w, h/3);

							bool fixWidth = true;
							bool fixHeight = false;
							MyStack helpStk_vert = new MyStack(indent, stkName, null, true, eStkDir.Vert_TopDown, eHorzAlign.Center, eVertAlign.Center);
							int cnt = 0;
							foreach (MyFormType.HelpInfo hlpInfo in list)
							{
								// The connected-icon row is found either by the stored reference
								// or by its text equal to kTT_IconButton.
								if (hlpInfo == form.HelpInfo_ConnectedIcon || hlpInfo.text == kTT_IconButton)
								{
									ML.EntityPair ent = Entity.Disconnected;
									object pic = null;

									string txt = "";
									txt = hlpInfo.text;
									// For a connected user the login picture wins and removes the
									// icon, then the login icon, then the item's own icon and
									// picture; when not connected the row shows the disconnected
									// icon with no picture.
									if (APP.Modes.Connected_User)
									{
										if (MyCntx.Current_Login.picture != null)
										{
											pic = MyCntx.Current_Login.picture;
											ent = null;
										}
										else if ( MyCntx.Current_Login.Icon != null)
										{
											ent = MyCntx.Current_Login.Icon;
										}
										else
										{
											ent = hlpInfo.ent;
											pic = hlpInfo.pic;
											txt = hlpInfo.text;
										}
									}
									addHelpRow(indent, cnt++, helpStk_vert, ent, pic, txt, kSz_help, fixWidth, fixHeight, hlpInfo.centered);
								}
								else if (hlpInfo == form.HelpInfo_Separator_1 || hlpInfo == form.HelpInfo_Separator_2)
								{
									addHelpRow(indent, cnt++, helpStk_vert, hlpInfo.ent, hlpInfo.pic, hlpInfo.text, kSz_separator, fixWidth, true, hlpInfo.centered);
								}
								else
								{
									addHelpRow(indent, cnt++, helpStk_vert, hlpInfo.ent, hlpInfo.pic, hlpInfo.text, kSz_help, fixWidth, fixHeight, hlpInfo.centered);
								}
							}
							// Fonts are set before the sizing pass so that the measured row
							// heights match the final text size.
							helpStk_vert.SetChildren_FontSize(indent, SysConst.kDef_Help_FontSize);
							// This temporary view stack exists only for layout: helpStk_vert is
							// laid out inside it so every row's myH is set before paging, and then
							// it is removed again.
							var calc_check_vs = new MyView_Stk(indent, "temp-vs", null, true, eStkDir.Horz_LeftRight, eHorzAlign.Center, eVertAlign.Center);
							{
								MyStack full = helpStk_vert;
								{
									calc_check_vs.myAddChild(indent, full);
									calc_check_vs.CalcSizeLayout(indent);
									full.RemoveMe(indent);
								
									//the only lines we want to return to main for size changes are the last lines in the stack that could be printed on a line below the max sz.
									int sz = 0;	//sze of the full_stk			
									// The first page is created and registered before the loop, so
									// even an empty help list leaves one page on the form. This
									// method does not clear form.vert_HelpStks first.
									var current_vert_cs = new MyHelpRow(indent, stkName, null, true, eStkDir.Vert_TopDown);
									form.vert_HelpStks.Add(current_vert_cs);
									// jj counts the rows already placed and LL is the total row
									// count; sz is the summed height of the rows on the current
									// page.
									int jj = 0;
									int LL = helpStk_vert.Count;
									MyForEach<MyBase> lines = new MyForEach<MyBase>(helpStk_vert.ChildListToArray(), false, -1);
									while (lines.inRange)
									{
										MyStack line = (MyStack)lines.current;
										int L = line.myH;
										int Lnext = 0;
										// The height of the next row is looked ahead only up to
										// the third-from-last row; after that Lnext stays 0.
										if (jj < LL - 2)
										{
											Lnext = lines.atIndex(lines.currentIdx + 1).myH;
										}
										// Each row is detached from the measured stack and moved
										// onto the current page.
										line.RemoveMe(indent);
										current_vert_cs.myAddChild(indent, line);
										sz += line.myH;

										// A new page starts when the page plus the next row would
										// exceed the window height minus twice (two header buttons
										// plus the header panel), and never after the last row.
										// For example, with a height of 800, buttons of 40 and a
										// panel of 60, the limit is 800 - 2*(80+60) = 520, so with
										// 40-high rows the 13th row gives 520 + 40 > 520 and the
										// page breaks.
										if ((sz + Lnext > MyMainWindow.MyHeight - 2*(SysConst.kHeaderButton_H*2 + SysConst.kHeaderPanel_H)) && jj < LL - 1)
										{
											string tempHelp3 = "       ------ Touch for more Help ------";
											addHelpRow(indent, cnt++, current_vert_cs, Entity.Help, null, tempHelp3, kSz_help, fixWidth, fixHeight, true);
											current_vert_cs = new MyHelpRow(indent, stkName, null, true, eStkDir.Vert_TopDown);
											form.vert_HelpStks.Add(current_vert_cs);
											sz = 0;
										}
										else if ((jj >= LL - 1))
										{
											// The last row's page ends with a "close" row instead
											// of a "more help" row.
											string tempHelp4 = "       ------ Touch to Close help list ------";
											addHelpRow(indent, cnt++, current_vert_cs, Entity.Close, null, tempHelp4, kSz_help, fixWidth, fixHeight, true);
										}
										jj++;
										lines.next();
									}
									MyDebug.DPrint($"{indent} before vert stack fonts are set");
									// Emptying the temporary view stack lets it measure the last
									// page by itself.
									calc_check_vs.ClearList(indent);
									foreach (MyStack stk in form.vert_HelpStks)
									{
										stk.SetChildren_FontSize(indent, SysConst.kDef_Help_FontSize);
									}
									MyDebug.DPrint($"{indent} after vert stack is loaded");

									// Only the final page gets this second layout pass; earlier
									// pages keep the sizes measured before paging.
									calc_check_vs.myAddChild(indent, current_vert_cs);
									calc_check_vs.CalcSizeLayout(indent, eDebug.Turn_Off, true);
									current_vert_cs.RemoveMe(indent);
									current_vert_cs.DumpAll($"{indent}All lines calc'd for size: ", 0, true);
								}
							}
						}

					}
				}
				catch (Exception ex)
				{
					DebugStuff.Global.DumpException(ex);
				}
			}

			/////////////////////// defaultForcedLayout /////////////////////////////////////
			public bool defaultForcedLayout(out bool forceToPortrait, out bool forceToLandscape)
			{
				// Always reports a forced layout: landscape, never portrait.
				forceToPortrait = false;
				forceToLandscape = true;
				return true;
			}

			/////////////////////// do_setHeader /////////////////////////////////////       
			private MyColor do_setHeader(string indent, MyColor color)
			{
				// _myBackBut, _myForwardBut and _myHeaderPnl are used without a null check, so
				// they must exist before the header is colored; the other buttons are optional.
				_myBackBut.myBackColor = but_transparentOr(color);
				_myForwardBut.myBackColor = but_transparentOr(color);
				if (_myIconBut != null)
				{
					_myIconBut.myBackColor = but_transparentOr(color);	//< 10
				}

				if (_myConnectedBut != null)
				{
					_myConnectedBut.myBackColor = but_transparentOr(color); //< 4
				}
				if (_myHelpBut != null)
				{
					_myHelpBut.myBackColor = but_transparentOr(color);//< 4
				}
				if (_myToolTipBut != null)
				{
					_myToolTipBut.myBackColor = but_transparentOr(color);//<4


				}
				_myHeaderPnl.myBackColor = color;	//< 10
				if (_myNotchPnl != null)
				{
					// The notch panel's color is only logged, not changed, though it is still
					// refreshed below.
					MyDebug.DPrint($"{indent}{Name} skip setting to: {color.Name}");
					MyDebug.DPrint($"{indent} current color: {_myNotchPnl.myBackColor.Name}");
				}
				_myBackBut?.refreshMe_BM(indent);
				_myForwardBut?.refreshMe_BM(indent);
				_myIconBut?.refreshMe_BM(indent);
				_myConnectedBut?.refreshMe_BM(indent); ;
				_myHeaderPnl?.refreshMe_BM(indent);
				_myNotchPnl?.refreshMe_BM(indent);
				return color;
			}

			/////////////////////// setHeaderConnected /////////////////////////////////////       
			public MyColor setHeaderConnected(string indent)
			{
				return do_setHeader(indent, SysConst.kDef_Connected_BackColor);
			}

			/////////////////////// setHeaderNotConnected /////////////////////////////////////       
			public MyColor setHeaderNotConnected(string indent)
			{
				return do_setHeader(indent, SysConst.kDef_HeaderPnl_BackColor);

			}

			////////////////////// isOnIconList /////////////////////////////////////       
			public static bool isOnIconList(string user)
			{
				// True when the user name matches any entry in the shared iconList.
				return IconListIdx(user) != -1;
			}
			/////////////////////// IconListIdx /////////////////////////////////////       
			public static int IconListIdx(string user)
			{
				// Linear search returning the position of the first entry whose user equals the
				// name, or -1 when there is none, so with duplicate names only the first is found.
				int j = 0;
				foreach (user_icon b in iconList)
				{
					if (b.user.Equals(user))
					{
						return j;
					}
					j++;
				}
				return -1;
			}

			/////////////////////////////////////       
			public void Nav_reset(string indent)
			{
				// -1 means nothing is selected; both selectNext and selectPrev treat it as their
				// starting point.
				Nav_currentIdx = -1;
				Nav_clearAllFocus(indent);
			}

			/////////////////////// Nav_selectNext /////////////////////////////////////       
			public void Nav_selectNext(string indent)
			{
				// we add ListView in the "big" round robin, 
				if (Nav_currentIdx < 0)
				{
					// From -1 the index is first raised to 0 and then incremented, so the first
					// step after a reset lands on index 1. With a single control it wraps straight
					// back to 0.
					Nav_currentIdx = 0;
				}
				// Past the end, the index wraps to 0, making the selection a round robin.
				Nav_currentIdx++;
				if (Nav_currentIdx >= Nav_controlList.Count)
				{
					Nav_currentIdx = 0;
				}
				object obj = Nav_controlList.AtIndex(Nav_currentIdx);
				if (obj != null)
				{
					Nav_clearAllFocus(indent);
					if (obj is MyControl_Button)
					{
						APP.setSelected_Button(indent, (obj as MyControl_Button).myVS); 	//< 10
					}
					else if (obj is MyControl_TextBox)
					{
						(obj as MyControl_TextBox).setFocus(indent);
					}
					else if (obj is MyControl_ListView)
					{
						(obj as MyControl_ListView).setList_SelectedRow(indent, 0);
						theLastListViewTouched = obj as MyControl_ListView;
					}
					refreshMe(indent);
				}
			}

			/////////////////////// Nav_selectPrev /////////////////////////////////////       
			public void Nav_selectPrev(string indent)
			{
				// From 0 or from the reset value -1, the index wraps to the last control.
				if (Nav_currentIdx >= 1)
				{
					Nav_currentIdx--;
				}
				else
				{
					Nav_currentIdx = Nav_controlList.Count - 1;
				}
				// A null entry leaves focus and the app selection unchanged, although
				// Nav_currentIdx has already moved.
				object obj = Nav_controlList.AtIndex(Nav_currentIdx);
				if (obj != null)
				{
					Nav_clearAllFocus(indent);
					if (obj is MyControl_Button)
					{
						APP.setSelected_Button(indent, (obj as MyControl_Button).myVS); 	//< 10
					}
					else if (obj is MyControl_TextBox)
					{
						(obj as MyControl_TextBox).setFocus(indent);
					}
					else if (obj is MyControl_ListView)
					{
						(obj as MyControl_ListView).setList_SelectedRow(indent, 0);
						theLastListViewTouched = obj as MyControl_ListView;
					}
					refreshMe(indent);
				}
			}

			/////////////////////// Nav_setFocus /////////////////////////////////////       
			public void Nav_setFocus(string indent, MyControl_TextBox tb)
			{
				// Sets the app-wide text box selection to the text box inside tb's view stack
				// without changing Nav_currentIdx; a missing view stack passes null.
				APP.setSelected_MyTextBox_only("", tb.getMyVS()?.GetChild_myTextBox());	//< 10
				refreshMe("");
			}

			/////////////////////// Nav_getObject_idx /////////////////////////////////////
			public int Nav_getObject_idx()
			{
				// Only a selected button can be found, so a focused text box or list view yields
				// -1.
				object obj = Nav_getSelected_Object("");
				if (obj != null)
				{
					return Nav_controlList.IndexOf(obj);
				}
				return -1;
			}
			/////////////////////// Nav_setCurrentIdx /////////////////////////////////////       
			public void Nav_setCurrentIdx(object obj)
			{
				// Stores -1 when obj is null or not in Nav_controlList.
				Nav_currentIdx = Nav_getObject_idx(obj);
			}
			/////////////////////// Nav_getObject_idx /////////////////////////////////////       
			public int Nav_getObject_idx(object obj)
			{
				if (obj != null)
				{
					return Nav_controlList.IndexOf(obj);
				}
				return -1;
			}



			/////////////////////// Nav_clearAllFocus /////////////////////////////////////       
			public void Nav_clearAllFocus(string indent)
			{
				MyDebug.DPrint_whereFrom($"{indent} In Nav_clearAllFocus:");
				// The app-wide selected button is cleared only if it belongs to this form's list.
				// Every text box in the list loses focus, and the app-wide text box selection is
				// cleared once for each of them.
				foreach (object obj in Nav_controlList)
				{
					if (obj is MyControl_Button)
					{
						if (APP.Selected_Button == (obj as MyControl_Button).myVS)
						{
							APP.setSelected_Button(indent, null);	//< 10
						}
					}
					else if (obj is MyControl_TextBox)
					{
						(obj as MyControl_TextBox).clrFocus(indent);
						APP.clrSelected_MyTextBox(indent);
					}
				}
			}

			/////////////////////// Nav_getSelected_Object /////////////////////////////////////       
			public object Nav_getSelected_Object(string indent)
			{
				// Returns the list entry whose view stack is the app-wide selected button; other
				// control types are never returned.
				if (APP.isValid(Nav_controlList)) //< 3
				{
					foreach (object obj in Nav_controlList)
					{
						if (obj is MyControl_Button)
						{
							if (APP.Selected_Button == (obj as MyControl_Button).myVS)
							{
								return obj;
							}
						}
					}
				}
				return null;
			}

			/////////////////////// Nav_getSelected_Button /////////////////////////////////////       
			public MyControl_Button Nav_getSelected_Button(string indent)
			{
				// Narrows the selected object to a button, returning null when nothing is
				// selected.
				object bt = Nav_getSelected_Object(indent);
				if (bt != null && bt is MyControl_Button)
				{
					return bt as MyControl_Button;
				}
				return null;
			}
		}

		/// <summary>
		/// Holds two strings, x and y coordinates, a view stack and a list of view stacks, plus its
		/// own child list, which starts empty.
		/// </summary>
		public class sortedControl
		{
			public MyLinkedList<sortedControl> list = new MyLinkedList<sortedControl>("");
			public string str0;
			public string str;
			public int x;
			public int y;
			public MyView_Stk vs;
			public MyLinkedList<MyView_Stk> vs_ary;
			public sortedControl(string _str0, string _str, int _x, int _y, MyView_Stk _vs, MyLinkedList<MyView_Stk> _vs_ary)
			{
				str0 = _str0;
				str = _str;
				x = _x;
				y = _y;
				vs = _vs;
				vs_ary = _vs_ary;
			}
		}

		public partial class InstanceName
		{
			public static MyLinkedList<InstanceName> ___list = null;
			/// <summary>
			/// Created on first access, so ___list stays null until list is read.
			/// </summary>
			public static MyLinkedList<InstanceName> list { get { if (___list == null) { ___list = new MyLinkedList<InstanceName>(""); } return ___list; } }
			public MyFormType _myForm;
			public string _name;
			public object _instance;
			public static void Add_InstanceName(string name, object inst, eForms which, MyFormType theForm)
			{
				// The stored name combines the form kind's name with the given name. An entry is
				// added only when find returns nothing for this form and full name, so repeated
				// calls keep the first instance.
				string fullName = makeInstanceName(getName(which), name);
				var it = find(theForm, fullName);
				if (it == null)
				{
					if (debug_instance_list)
						MyDebug.DPrint_whereFrom($"InstanceName Adding   {fullName} form: {(theForm != null ? theForm.Name : "no-name")}", MyDebug.kDeepStack);
					list.Add(new InstanceName(fullName, inst, theForm));
				}
			}
			public InstanceName(string use_name, object inst, MyFormType theForm)
			{
				_myForm = theForm;
				_name = use_name;
				_instance = inst;
			}
			public bool Equals(Object obj)
			{
				// Two entries are equal when they share both the owning form and the full name;
				// the stored instance is not compared.
				return (obj as InstanceName)._myForm == _myForm && (obj as InstanceName)._name == _name;
			}
			public static string getControlName(object instance)
			{
				// The type checks run in sequence and a later match overwrites an earlier one;
				// "unknown" is returned when none of the six types match.
				string name = "unknown";
				if (instance is MyControl_TextBox) { name = (instance as MyControl_TextBox).NamedPtr; }
				if (instance is MyControl_Button) { name = (instance as MyControl_Button).NamedPtr; }
				if (instance is MyControl_Panel) { name = (instance as MyControl_Panel).NamedPtr; }
				if (instance is MyControl_Label) { name = (instance as MyControl_Label).NamedPtr; }
				if (instance is MyControl_ListView) { name = (instance as MyControl_ListView).NamedPtr; }
				if (instance is MyControl_BitMap) { name = (instance as MyControl_BitMap).NamedPtr; }
				return name;
			}
		}
	}
}
