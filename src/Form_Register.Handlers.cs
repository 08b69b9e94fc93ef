/*
 * Manages the register form's user lists: the account's LiveShare contacts and the users of its
 * Files group. It adds, deletes and syncs those users through xCloud, and gives each row its
 * marked and can-edit buttons. Most actions first check the user connection, then call xCloud,
 * then queue APP.eToDo.eReloadLists; ProcessKey answers that by calling cldReload_UserList and
 * removing the wait message. Several static fields are shared: current_group_is_sharefile picks
 * the list, MyFile_Group holds the Files group (null until found or made), and myUserList_Data
 * holds the contacts in row order. Marked-row deletes and can-edit clicks look up contacts by row
 * index, so they depend on that order. CalcFormSizes places the add-user panel above the list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DebugStuff;
using TMA_Cloud;
using static TMA_Cloud.CloudML;
using static FenvaTra.ML;

namespace FenvaTra
{
	public partial class MyForms
	{
		public partial class Form_Register : MyFormType
		{
			/// <summary>
			/// Builds a row's editor checkbox: a filled checkbox when canEdit is set, an empty one
			/// otherwise, followed by the editor text. Pressing it runs canEditCB for that row.
			/// </summary>
			static public MyDiagButton MakeCanEditButton(string indent, bool canEdit, int height)
			{
				EntityPair ep = Entity.CheckboxEmpty;
				if (canEdit) { ep = Entity.CheckboxFilled; }

				int w = height * 6;
				int h = height;

				MyDiagButton mBut = new MyDiagButton
																( indent
																, new MyXml( ML.mrow( ML.mo(ep, "") +
																											ML.mtext(Type__Editor, "")
																										, "" ))
																, "CanEditBut"
																, null
																, new MyTouches(canEditCB, MyButton.Button_Down)
																);

				mBut.SetChildren_FontSize(indent, SysConst.kDef_RegisterList_FontSize);
				mBut.setDocked_Right();

				mBut._myBackgroundColor = null;

				// The type tags the button so a row's children can be found by kind, as
				// setEntity_MarkedButton does for the Marked button.
				mBut.ButtonType = eDiagCheckBoxType.Editor;
				return mBut;
			}

			/// <summary>
			/// Deletes the users whose rows are marked, from LiveShare or from the Files group,
			/// according to current_group_is_sharefile. Each child's position in the view stack is
			/// used as its index into myUserList_Data, so rows must stay in data order, which
			/// cldReload_UserList keeps. With no view stack nothing happens at all.
			/// </summary>
			static public void BT_Clk__User_DelBut(string indent)
			{
				if (!xCloud.isConnected_User()) {
					APP.SendMsgBox_OK(indent, "Not Connected", "This feature only worked when online.");
					return;
				}
				// Turns the wait message on once, at the first marked user that has a list to be
				// deleted from.
				bool first = true;
				
				if (_myUser_List.my_ViewStk != null)
				{
					bool something_marked = false;
					
					MyForEach<MyBase> fe = new MyForEach<MyBase>(_myUser_List.my_ViewStk.ChildListToArray(), false);
					while (fe.inRange)
					{
						if (fe.current is MyRowStk)
						{
							MyRowStk rStk = (MyRowStk)fe.current;
							int idx = fe.currentIdx; 
							// A marked row whose index runs past the data is skipped.
							if (rStk.isMarked && (idx < myUserList_Data.Count) ) {
								
								string name = myUserList_Data.AtIndex(idx)._user_name;
								MyDebug.DPrint($"{indent} Usr_ToDelete: {name}");

								// When the Files list is shown and there is no group, a marked row
								// leads to no delete and something_marked stays false.
								if (current_group_is_sharefile || MyFile_Group != null)
								{
									if (first) {
										_this_.TurnMsg_On(indent, "Please Wait", $"Deleting Users");
										first = false;
									}
								}

								if (current_group_is_sharefile)
								{
									something_marked = true;
									bool ok;
									string c_error;
									ok = xCloud.Del_ShareContact(indent, name, "", out c_error);
									MyDebug.DPrint($"{indent} failed");
									if (!ok)
									{
										APP.SendMsgBox_OK(indent, "Failed to delete " + name, c_error, myDoNothing_OK);
									}
								}
								else if (MyFile_Group != null)
								{
									something_marked = true;
									bool ok;
									string del_no_error;
									ok = xCloud.Remove_UserFromGroup(indent, MyFile_Group, name, out del_no_error);
									MyDebug.DPrint($"{indent} failed");
									if (!ok)
									{
										APP.SendMsgBox_OK(indent, "Failed to delete " + name, del_no_error, myDoNothing_OK);
									}
								}
							}
						}
						fe.next();
					}
	
					// When no row is marked, the delete button acts as "delete all" and goes
					// through that confirm dialog. Otherwise the list is reloaded so the deleted
					// users disappear, and the wait message goes.
					if (!something_marked)
					{
						BT_Clk__User_DeleteAllBut(indent);
					}
					else
					{
						BT_Clk__RldBut(indent);
						_this_.TurnMsg_Off(indent);
					}
				}
			}

			/// <summary>
			/// Fetches both contact lists and stops with a message naming the login if either fetch
			/// failed. Otherwise it asks the user to combine the two lists; OK runs onDoSync and
			/// queues a list reload.
			/// </summary>
			static public void BT_Clk__syncUsersBut(string indent)
			{
				if (!xCloud.isConnected_User()) {
					APP.SendMsgBox_OK(indent, "Not Connected", "This feature only worked when online.");
					return;
				}

				getContacts_Both(indent);
				if (MyContacts_ShareFiles == null)
				{
					OpenMsgBox_OKBut(indent, new string[] { "LiveShare list had an error.", 
																									"Cannot sync users for", MyCntx.Current_Login.UserName });
					return;
				}

				if (MyContacts_FilesGrp == null)
				{
					OpenMsgBox_OKBut(indent, new string[] { "Files list had an error.", 
																									"Cannot sync users for", MyCntx.Current_Login.UserName });
					return;
				}
				// For 3 LiveShare and 5 Files contacts the dialog reads "Combine 3  LiveShare
				// contacts" then "    and 5  Files contacts: ".
				string[] msg = new string[] {	"Combine " + MyContacts_ShareFiles.Count.ToString() +"  LiveShare contacts ",
																			"    and " + MyContacts_FilesGrp.Count.ToString() +"  Files contacts: "};

				OpenMsgBox_OKBut_CancelBut(indent, msg, (string str) =>
				{
					onDoSync(indent);

					// Queue up re-setup of the display lists
					APP.addMyToDo(indent, APP.eToDo.eReloadLists);
					return true;
				});
			}

			/// <summary>
			/// Called from the sync confirm dialog; asks xCloud to sync the contacts and shows a
			/// message box when the call returns false.
			/// </summary>
			static public void onDoSync(string indent)
			{
				MyDebug.DPrint($"{indent}Got OK");
				
				string del_no_error;
				if (!xCloud.Sync_Contacts(indent, out del_no_error))
				{
					OpenMsgBox_OKBut(indent, "Delete of all users failed");
				}
			}

			/// <summary>
			/// Styles the two list tabs to match current_group_is_sharefile. The Files tab's text
			/// and icon are set here to "My Accounts".
			/// </summary>
			static public void setupWhichListButtons (string indent)
			{
				setTxt_Icons(indent, _myFilesBut, null, Entity.Contacts, "My Accounts");

				// Baseline colors for both tabs; the branch below then sets the final colors for
				// the pressed tab and the other one.
				_myShareFilesBut.myBackColor = SysConst.kDef_Connected_BackColor - SysConst.kMac_Adjust_BackColor;
				_myFilesBut.myBackColor = SysConst.kDef_Connected_BackColor - SysConst.kMac_Adjust_BackColor;

				// Both tabs show; the one of the current list has a thick bottom border and the
				// pressed color, the other no border.
				if (!current_group_is_sharefile)
				{
					_myShareFilesBut.setVisible(indent, true);
					_myShareFilesBut.myVS.setBorderType(eBorderType.none, eBorderType.none, eBorderType.none, eBorderType.none);
					_myShareFilesBut.myVS._myBorderColor = transparentOr(SysConst.kDef_Connected_BackColor);
					_myShareFilesBut.myBackColor = SysConst.kDef_Connected_BackColor - SysConst.kMac_Adjust_BackColor;

					_myFilesBut.setVisible(indent, true);
					_myFilesBut.setBorder_Bottom(eBorderType.Thick);
					_myFilesBut.myVS._myBorderColor = transparentOr(SysConst.kDef_Connected_BackColor);
					_myFilesBut.myBackColor = SysConst.kDef_Button_Pressed_BackColor;
				}
				else
				{
					_myShareFilesBut.setVisible(indent, true);

					_myShareFilesBut.setBorder_Bottom(eBorderType.Thick);
					_myShareFilesBut.myBackColor = SysConst.kDef_Button_Pressed_BackColor;
					_myShareFilesBut.myVS._myBorderColor = transparentOr(SysConst.kDef_Connected_BackColor);

					_myFilesBut.setVisible(indent, true);
					_myFilesBut.myVS.setBorderType(eBorderType.none, eBorderType.none, eBorderType.none, eBorderType.none);
					_myFilesBut.myVS._myBorderColor = transparentOr(SysConst.kDef_Connected_BackColor);
					_myFilesBut.myBackColor = SysConst.kDef_Connected_BackColor - SysConst.kMac_Adjust_BackColor;
				}

				// Font size, then layout, then repaint, in that order, so the repaint uses the new
				// sizes. The null-conditional calls skip tabs that are not built.
				_myShareFilesBut?.myVS?.SetChildren_FontSize(indent, SysConst.kRegister_CB_FontSize);
				_myFilesBut?.myVS?.SetChildren_FontSize(indent, SysConst.kRegister_CB_FontSize);

				_myShareFilesBut?.myVS?.CalcSizeLayout(indent, eDebug.Turn_Off, false, false, false, false, false);
				_myFilesBut?.myVS?.CalcSizeLayout(indent, eDebug.Turn_Off, false, false, false, false, false);

				_myShareFilesBut?.refreshMe_BM(indent);
				_myFilesBut?.refreshMe_BM(indent);
			}

			static public void BT_Clk__FilesBut(string indent)
			{
				if (!xCloud.isConnected_User()) {
					APP.SendMsgBox_OK(indent, "Not Connected", "This feature only worked when online.");
					return;
				}

				// The flag is set before styling and reloading, since both of them read it.
				current_group_is_sharefile = false;
				setupWhichListButtons(indent);
				cldReload_UserList(indent);
				_this_.TurnMsg_Off(indent);
			}

			static public void BT_Clk__ShareFilesBut(string indent)
			{
				if (!xCloud.isConnected_User()) {
					APP.SendMsgBox_OK(indent, "Not Connected", "This feature only worked when online.");
					return;
				}

				// Same steps as the Files tab, with the flag set the other way.
				current_group_is_sharefile = true;
				setupWhichListButtons(indent);
				cldReload_UserList(indent);
				_this_.TurnMsg_Off(indent);
			}
			/// <summary>
			/// Asks for confirmation before deleting every user of the shown list. The count shown
			/// is myUserList_Data.Count. When the Files list is shown and there is no group, no
			/// dialog opens.
			/// </summary>
			static public void BT_Clk__User_DeleteAllBut(string indent)
			{
				if (!xCloud.isConnected_User()) {
					APP.SendMsgBox_OK(indent, "Not Connected", "This feature only worked when online.");
					return;
				}

				if (!current_group_is_sharefile && MyFile_Group != null)
				{
					string[] msg = new string[] { "Delete all " + myUserList_Data.Count +" users in: ", 
																				MyFile_Group.dirName,
																				"Note: This operation cannot be undone.",
																				"No group data will be lost." };

					OpenMsgBox_OKBut_CancelBut(indent, msg, (string str) =>
					{
						// The lambda reads the static fields when OK is pressed, not when the
						// dialog opens, so a tab switch in between changes what gets deleted.
						onDoDeleteAll(indent, MyFile_Group, current_group_is_sharefile);

						// Queue up re-setup of the display lists
						APP.addMyToDo(indent, APP.eToDo.eReloadLists);
						return true;
					});

				}
				else if (current_group_is_sharefile)
				{
					string[] msg = new string[] { "Delete all " + myUserList_Data.Count +" users in: ", 
																				"LiveShare",
																				"Note: This operation cannot be undone.",
																				"No group data will be lost." };

					OpenMsgBox_OKBut_CancelBut(indent, msg, (string str) =>
					{
						onDoDeleteAll(indent, MyFile_Group, current_group_is_sharefile);

						// Queue up re-setup of the display lists
						APP.addMyToDo(indent, APP.eToDo.eReloadLists);
						return true;
					});

				}
			}

			/// <summary>
			/// Deletes all LiveShare contacts, or all users of the given group. The group is used
			/// only if it is non-null and is still the form's current MyFile_Group.
			/// </summary>
			static public void onDoDeleteAll(string indent, MyGroup del_group_users, bool group_is_sharefile)
			{
				MyDebug.DPrint($"{indent}Got OK");
				if (group_is_sharefile)
				{
					string del_no_error;
					if (!xCloud.Del_ShareContactAll(indent, out del_no_error))
					{
						OpenMsgBox_OKBut(indent, "Delete of all users failed");
					}
				}
				else
				{
					string del_no_error;
					if (del_group_users != null && (del_group_users == MyFile_Group))
					{
						if (!xCloud.Delete_AllGroupUsers(indent, del_group_users, out del_no_error))
						{
							OpenMsgBox_OKBut(indent, "Delete of all users failed");
						}
					}
				}
			}	
			/// <summary>
			/// Repaints the list panel and its buttons; null-conditional calls skip controls that
			/// do not exist yet.
			/// </summary>
			static public void refreshMiddle_Panel(string indent)
			{
				_myUser_ListPnl?.refreshMe_BM(indent);
				_myUser_List?.refreshMe_BM(indent);

				_myUser_DelAllBut?.refreshMe_BM(indent);

				_myUser_SaveBut?.refreshMe_BM(indent);
				_myPasteClipboard?.refreshMe_BM(indent);

				_myEnableUserBut?.refreshMe_BM(indent);
				_myRldBut?.refreshMe_BM(indent);
			}
			static public void BT_Clk__helpBut(string indent)
			{
				doHelpButton(indent, _this_.theType);
			}

			#region Clk_
			/// <summary>
			/// Events this form takes no action on.
			/// </summary>
			static public void LV_Clk__newOU_list(string indent) { }
			static public void PN_Clk__newOU_innerPnl(string indent) { }
			static public void PN_Clk__newOU_Pnl(string indent) { }
			static public void PN_Clk__newOU_resultPnl(string indent) { }
			static public void PN_Clk__newOU_listPnl(string indent) { }
			static public void TB_Chngd__Usr_UserTB(string indent) { }
			#endregion Clk_

			/// <summary>
			/// With a single text box, this either runs focus placeholder handling on the name box
			/// or runs unfocus handling on it.
			/// </summary>
			static public void processAllPlaceholders(string indent, MyControl_TextBox tb)
			{
				if (tb == _myUser_UserTB) {
					tb.ProcPlcHolder_Focus(indent); } else { _myUser_UserTB?.ProcPlcHolder_Unfocus(indent); }
			}

			/// <summary>
			/// Focusing the name box selects its inner text box as the app's only selected one,
			/// clears list selections and lets the on-screen keyboard come on automatically.
			/// </summary>
			static public void TB_Foc__Usr_UserTB(string indent) {
				processAllPlaceholders(indent, _myUser_UserTB);
				MyControl_TextBox tb = _myUser_UserTB;
				APP.setSelected_MyTextBox_only(indent, tb.getMyVS()?.GetChild_myTextBox());
				_this_.clearListSelections(indent);
				MyKeyboard.Keyboard_AutoOn(indent);
			}

			#region Clk_
			static public void BT_Clk__connectedBut(string indent) { doConnectedButton(MyDebug.GetIndent(), _this_.theType); }
			static public void PN_Clk__headerPnl(string indent) { _this_.clearListSelections(indent); }
			static public void PN_Clk__contentPnl(string indent) { }
			static public void PN_Clk__buttonPnl(string indent) { _this_.clearListSelections(indent); }
			static public void PN_Clk__backPnl(string indent) { }
			static public void PN_Clk__iconWait(string indent) { }
			static public void PN_Clk__iconPanel(string indent) { doIconButton(); }
			static public void BT_Clk__backBut(string indent) { doBackButton(indent, _this_.theType); }
			static public void BT_Clk__nextBut(string indent) { doForwardButton(indent); }
			static public void BT_Clk__hamburgerBut(string indent) { doHamburgerButton(indent, _this_.theType); }
			static public void BT_Clk__openPickerBut(string indent) { doOpenFilePicker(_this_.theType); }
			static public void BT_Clk__homeBut(string indent) { APP.addMyToDo(indent, APP.eToDo.eOpenHomePage, _this_.theType); }
			static public void PN_Clk__mainPnl(string indent) { _this_.clearListSelections(indent); }
			static public void PN_Clk__waitPnl(string indent) { }
			static public void PN_Clk__msgIcon(string indent) { }
			static public void PN_Clk__msgPnl(string indent) { }
			/// <summary>
			/// Without a hardware keyboard, a tap on the list is handled as a double click.
			/// </summary>
			static public void LV_Clk__Usr_List(string indent) {
				if (!APP.hasKeyboard) { _this_.Usr_List_DoubleClick(User_List()); }
			}

			#endregion Clk_

			/// <summary>
			/// Only queues Ctrl+V; ProcessKey then puts the clipboard text into the name box.
			/// </summary>
			static public void BT_Clk__PasteBut(string indent)
			{
				if (!xCloud.isConnected_User())
				{
					APP.SendMsgBox_OK(indent, "Not Connected", "This feature only worked when online.");
					return;
				}
				APP.addMyToDo(indent, APP.eToDo.eButton_Ctrl_V);
			}

			/// <summary>
			/// Adds the name or names typed in the box to the shown list. All names are checked
			/// first, then the wait message is shown, and the adding runs later as a queued
			/// eSyncMethod task.
			/// </summary>
			static public void BT_Clk__User_SaveBut(string indent)
			{
				if (!xCloud.isConnected_User())
				{
					APP.SendMsgBox_OK(indent, "Not Connected", "This feature only worked when online.");
					return;
				}
				string name = _myUser_UserTB.myText;
				// The name is lowercased unless it is exactly "TMA".
				if (!name.Equals("TMA")) {
					name = name.ToLower();
				}

				MyCntx.SaveOrCreate_Context(indent, user: "");

				if (!APP.isValid(name))
				{
					MyDebug.DPrint($"{indent}{name} failed");
					APP.SendMsgBox_OK(indent, "Failed to create ", "Missing or Invalid ", "User name entered", myDoNothing_OK);
					return;
				}

				// Commas become spaces before the words are parsed into word_list.
				name = name.Replace(",", " ");
				string c_error = "";
				MyLinkedList<string> word_list;
				
				string strXML = DebugStuff.Global.ParseWords_toXml(indent, name, out word_list);
				
				if (xCloud.isConnected_User(xCloud.myClient_User))
				{
					// Clear the textbox for the next entry to be entered.
					_myUser_UserTB.myText = "";
										
					if (!APP.isValid(word_list))
					{
						APP.SendMsgBox_OK(indent, "Failed to create ", "Missing or Invalid ", "User name(s) entered", myDoNothing_OK);
						return;
					}
					else
					{
						// One invalid name stops the whole batch before anything is added.
						foreach (string str in word_list)
						{
							if (!APP.isValidUserName(str))
							{
								OpenMsgBox_OKBut(indent, new string[] {"Invalid user name: ", str, 
																												"User name must be an email address" });
								return;
							}
						}
					}

					_this_.TurnMsg_On(indent, "Please Wait", $"Registering {word_list.Count} Users");

					/// When the do stuff happens - TurnMsg_Off() is called too quickly.
					APP.addMyToDo(indent, APP.eToDo.eSyncMethod, (string str) =>
					{
						/// Sync to have progress message
						/// 
						onDoAddUsersToGrp_sync(indent, word_list);
						return (true);
					});
				}
				else
				{
					MyDebug.DPrint($"{indent}  failed  !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
					MyDebug.DPrint($"{indent}{name} Not connected");
					APP.SendMsgBox_OK(indent, "Failed to create " + name, "Not connected", c_error, myDoNothing_OK);
				}
			}

			/// <summary>
			/// Adds each name to LiveShare or to the Files group. cnt counts successful adds and
			/// existing counts the ones whose account already existed. If cnt falls short of the
			/// list size, a message box reports it; for example, 4 of 5 gives "4 users added" "from
			/// 5 users attempted". A list reload is queued in either case, and the method returns
			/// true.
			/// </summary>
			static public bool onDoAddUsersToGrp_sync(string indent, MyLinkedList<string> word_list)
			{
				int cnt = 0;
				int existing = 0;

				// The Files group is made with its first user.
				if (!current_group_is_sharefile && MyFile_Group == null)
				{
					// Passing true makes getFilesGroup create the group when none is found.
					MyFile_Group = getFilesGroup(indent, true);
				}

				foreach (string c in word_list)
				{
					if (current_group_is_sharefile)
					{
						/// ShareFile
						///
						string c_error;
						bool account_exists;
						if (xCloud.Add_ShareContact(indent, c, "", out c_error, out account_exists))
						{
							if (account_exists)
								existing++;

							cnt++;
						}
					}
					else
					{
						/// Files User
						/// 
						MyGroupContact new_user = 
										new MyGroupContact( MyFile_Group.id, // c = the email address
																				c, 
																				0,
																				"",
																				false,    // can_edit,
																				null, "");

						string c_error;
						bool account_exists;
						if (xCloud.Add_FilesUserToGroup(indent, MyFile_Group, new_user, out c_error, out account_exists))
						{							
							// While the editor toggle is on, each Files user that was added gets a
							// queued eCanEditBut with true, which marks the new user as able to
							// edit.
							if (enableButtonSet)
							{
								MyDebug.DPrint($"{indent}user:  {c}");
								APP.addMyToDo (indent, APP.eToDo.eCanEditBut, c, null, true, MyFile_Group);
							}

							if (account_exists)
								existing++;

							cnt++;
						}
					}
				}

				// Check for error
				if (cnt != word_list.Count) 
				{
					APP.SendMsgBox_OK(indent, "Unable to Register all", cnt.ToString() + " users added",  "from " + word_list.Count.ToString() + " users attempted", myDoNothing_OK);
				}
				else 
				{
					string msg_line1 = "";
					string msg_line2 = "";
					string msg_line3 = "";

					if (existing != 0)
					{
						msg_line1 = existing.ToString() + " existing accounts";
						msg_line2 = (word_list.Count - existing).ToString() + " new accounts created";
					}
				}

				APP.addMyToDo(indent, APP.eToDo.eReloadLists);
				return (true);
			}
			/// <summary>
			/// Starts sign-in through APP.m_Signin with null, and always returns true.
			/// </summary>
			static public bool my_ReLogin(string indent)
			{
				APP.m_Signin(null);
				return true;
			}

			/// <summary>
			/// Flips enableButtonSet, which onDoAddUsersToGrp_sync reads to give new Files users
			/// edit rights. It then redraws the toggle's checkbox with its border.
			/// </summary>
			static public void BT_Clk__enableBut(string indent)
			{
				enableButtonSet = !enableButtonSet;

				if (enableButtonSet)
				{
					setTxt_Icons(indent, _myEnableUserBut, null, Entity.CheckboxFilled, Type__Editor);
				}
				else
				{
					setTxt_Icons(indent, _myEnableUserBut, null, Entity.CheckboxEmpty, Type__Editor);
				}
				_myEnableUserBut.myVS.setBorderType(eBorderType.All, eBorderType.Mid, eBorderType.none, eBorderType.none);
				APP.RefreshMe(indent, _myEnableUserBut.myVS);
			}

			/// <summary>
			/// Reloads the shown list from the cloud, but only while connected.
			/// </summary>
			static public void BT_Clk__RldBut(string indent)
			{
				if (!xCloud.isConnected_User())
				{
					APP.SendMsgBox_OK(indent, "Not Connected", "This feature only worked when online.");
					return;
				}
				cldReload_UserList(indent);
			}

			#region Clk_
			static public void PN_Clk__Usr_ButPnl(string indent) { }
			static public void PN_Clk__Usr_Pnl(string indent) { }
			static public void PN_Clk__Usr_InnerPnl(string indent) { }
			static public void PN_Clk__Usr_sListPnl(string indent) { }
			static public void TB_Unfoc__Usr_UserTB(string indent) { }
			#endregion Clk_

			static public void BT_Clk__keyboardBut(string indent) { MyKeyboard.ToggleKeyboard(indent, false); }
			/// <summary>
			/// Hands keyboard show or hide to the shared MyForms.SetKeyboard for this form.
			/// </summary>
			public override void SetKeyboard(string indent, bool on_off)
			{
				MyForms.SetKeyboard(indent, this, on_off);
			}

			/// <summary>
			/// The add-user panel sits at the top: its title, the name box with its add button,
			/// the row of tool buttons and the list's heading labels. The user list fills the
			/// rest of the panel below it.
			/// </summary>
			public override void CalcFormSizes(string indent, int y_offset = 0)
			{
				SetupMsgAndHdrPnls(indent);

				setup_BorderedPnl_In_Panel(indent, _myContentPnl.myW, _myContentPnl.myH, _myNonKeyboardPnlBrdr, _myNonKeyboardPnl, _myContentPnl.mySize);

				int lbl_H = SysConst.kFormLabel_H;
				int tb_H = SysConst.kFormTextBox_H;
				// The tool buttons are square, one text box high.
				int but_WH = tb_H;
				int lbl_W = SysConst.kForms_LeftSideLabel_W;
				int mX = SysConst.kPanelMargin_X;
				int mY = SysConst.kPanelMargin_Y;
				// The panel's width minus a margin on each side; everything in the add-user panel
				// is placed relative to it.
				int pnl_W = _myNonKeyboardPnl.myW - mX * 2;
				int x;
				int y = 0;

				//-------- add-user panel
				User_TitleLbl().myRect = new MyRectangle(0, y, pnl_W, lbl_H);
				y += lbl_H + mY;

				_myUserLbl.setmyAlign(indent, eHorzAlign.Left);
				_myUserLbl.myRect = new MyRectangle(0, y, lbl_W, tb_H);
				// The name box gets the view that holds its text (once), before its rect sizes
				// that view; without it a click could not select the box.
				_myUser_UserTB.initTextBox(indent, _this_, " ");
				// The text box fills the space between the label and the square add button. With
				// pnl_W 600, lbl_W 100 and tb_H 40, the box is at x 100 with width 460, and the
				// button is at x 560 with width 40.
				_myUser_UserTB.myRect = new MyRectangle(lbl_W, y, pnl_W - lbl_W - but_WH, tb_H);
				_myUser_SaveBut.myRect = new MyRectangle(pnl_W - but_WH, y, but_WH, tb_H);
				_myUser_UserTB.myBackColor = SysConst.kDef_Form_Text_BackColor;
				y += tb_H + mY;

				x = 0;
				// Four square buttons are placed left to right, so the editor toggle starts at
				// four button widths.
				foreach (MyControl_Button b in new MyControl_Button[] { _myRldBut, _myPasteClipboard, _mySyncUsersBut, _myUser_DelAllBut })
				{
					b.myRect = new MyRectangle(x, y, but_WH, but_WH);
					x += but_WH;
				}
				// The editor toggle carries its label beside the checkbox, so it is wider.
				_myEnableUserBut.myRect = new MyRectangle(x, y, but_WH * 4, but_WH);
				y += but_WH + mY;

				_myLabelPnl.myRect = new MyRectangle(0, y, pnl_W, lbl_H);
				_myLabel_1.myRect = new MyRectangle(0, 0, pnl_W / 2, lbl_H);
				// The right label takes what remains, so the two widths always add up to pnl_W;
				// for 601 they are 300 and 301.
				_myLabel_2.myRect = new MyRectangle(pnl_W / 2, 0, pnl_W - pnl_W / 2, lbl_H);
				_myLabel_1.setmyAlign(indent, eHorzAlign.Left);
				_myLabel_2.setmyAlign(indent, eHorzAlign.Right);
				y += lbl_H;

				// The panel's height is y, the total height of the rows stacked above.
				_myAddUserPnl.myRect = new MyRectangle(mX, mY, pnl_W, y);
				_myAddUserPnl.myBackColor = SysConst.kContentPnl_BackColor;
				_myLabelPnl.myBackColor = SysConst.kList_BackColor;

				//-------- user list, down to the bottom of the panel
				y = _myAddUserPnl.myBot + mY;
				// Math.Max keeps the list at least one label high when little room is left.
				_myUser_ListPnl.myRect = new MyRectangle(mX, y, pnl_W, Math.Max(_myNonKeyboardPnl.myH - y - mY, lbl_H));

				// The keyboard panel spans the content width and stays hidden until SetKeyboard
				// opens it.
				_myKeyboardPnl.myRect = new MyRectangle(0, 0, _myContentPnlBrdr.myW, _myKeyboardPnl.myH);
				_myKeyboardPnl.setVisible(indent, false);

				reCalc_ContentPnl(indent, _myContentPnl.myW, _myContentPnl.myH);
			}

			/// <summary>
			/// Handles queued tasks and keys for this form. It returns true for the cases it
			/// consumes; the arrow and tab cases, and any task not listed, return false.
			/// </summary>
			public override bool ProcessKey(string indent, APP.MyToDo td)
			{
				APP.eToDo toDo = td._myToDo;

				MyDebug.DPrint($"{indent}{NamedPtr}      {toDo}");

				// The shared handler takes the keys for the user name box first.
				if (APP.HandleToDoTasks(indent, td, this, _myUser_UserTB))
				{
					return true;
				}

				switch (toDo)
				{
					// Up and Shift+Tab move the selection back; Down and Tab move it forward. Each
					// repaints the form.
					case APP.eToDo.eButton_Up:
					case APP.eToDo.eButton_Tab_Shifted:
						Nav_selectPrev(indent);
						refreshMe(indent);
						break;

					case APP.eToDo.eButton_Down:
					case APP.eToDo.eButton_Tab:
						Nav_selectNext(indent);
						refreshMe(indent);
						break;

					// Enter adds the name(s) in the box, as the add button does.
					case APP.eToDo.eButton_Enter:
						BT_Clk__User_SaveBut(indent);
						return true;

					// The paste button queues this: the clipboard's user names go into the name
					// box, ready to be added.
					case APP.eToDo.eButton_Ctrl_V:
						_myUser_UserTB.myText = Global.Get_SysClipboard(indent);
						_myUser_UserTB.refreshMe_BM(indent);
						return true;

					case APP.eToDo.eButton_Escape:
						clearListSelections(indent);
						return true;

					// Queued after users are added, deleted or synced: the list shows the cloud's,
					// and the wait message of the change goes.
					case APP.eToDo.eReloadLists:
						cldReload_UserList(indent);
						TurnMsg_Off(indent);
						return true;

					case APP.eToDo.eButton_Ctrl_M:
						doHamburgerButton(indent, eForms.eForm_Editor);
						return true;
				}
				return false;
			}

			/// <summary>
			/// The connection, and so the users, may have changed while the form was hidden.
			/// </summary>
			public override void doReopenStuff(string indent, bool alternate)
			{
				// The connected display is updated first; the list is reloaded only when online.
				doConnected(indent, xCloud.isConnected_User());
				if (xCloud.isConnected_User())
				{
					cldReload_UserList(indent);
				}
			}

			/// <summary>
			/// Height of the row buttons (marked, can-edit): one contact list row.
			/// </summary>
			static int icon_WH { get { return SysConst.kContacts_ListRow_H; } }

			/// <summary>
			/// Fetches both contact lists; a list whose fetch failed is left null.
			/// </summary>
			static public void getContacts_Both(string indent)
			{
				string err;
				MyContacts_ShareFiles = xCloud.Get_ShareFileUsers(indent, out err);
				if (APP.isValid(err)) { MyContacts_ShareFiles = null; }

				MyContacts_FilesGrp = xCloud.Get_AllContacts(indent, out err);
				if (APP.isValid(err)) { MyContacts_FilesGrp = null; }
			}

			/// <summary>
			/// This account's Files group, the one its [nick:Files] folder shows, from the cloud;
			/// made there first when create is set and there is none. Null when there is none.
			/// </summary>
			static public MyGroup getFilesGroup(string indent, bool create)
			{
				string err;
				// The group is found by its name, kFilesGroupName, among the groups listed for the
				// current login.
				foreach (MyGroup g in xCloud.Get_MyGroups_List(indent, MyCntx.Current_Login.UserName, out err))
				{
					if (g.dirName == kFilesGroupName) return g;
				}
				// After creating the group, the lookup runs again with create off, so at most one
				// creation is tried.
				if (create && xCloud.Add_GroupName(indent, kFilesGroupName, out err, out _))
				{
					return getFilesGroup(indent, false);
				}
				return null;
			}
			const string kFilesGroupName = "Files";

			/// <summary>
			/// Reloads the users of the selected list from the cloud: LiveShare contacts, or the
			/// users of the Files group. Rows keep the order of myUserList_Data, which the row
			/// buttons index by.
			/// </summary>
			static public void cldReload_UserList(string indent)
			{
				string err;
				string listName;
				if (current_group_is_sharefile)
				{
					myUserList_Data = xCloud.Get_ShareFileUsers(indent, out err);
					listName = "LiveShare";
				}
				else
				{
					// The accounts this one registers: the users of its Files group, those of its
					// [nick:Files] folder (none before the group is made).
					MyFile_Group = getFilesGroup(indent, false);
					// err is cleared because no fetch happens when there is no group; the list
					// then starts empty.
					err = "";
					myUserList_Data = (MyFile_Group != null) ? xCloud.GetUsersInGroup(indent, MyFile_Group, out err) : new MyLinkedList<MyGroupContact>("");
					// MyContacts_myAccts is given the same Files user list.
					MyContacts_myAccts = myUserList_Data;
					listName = "My Accounts";
				}
				MyDebug.DPrint($"{indent}{listName}: {myUserList_Data.Count} users   err: {err}");

				_myUser_List.clrRowData(indent);
				// LoadListData leaves the old rows for an empty list.
				_myUser_List.my_ViewStk?.ClearList(indent);
				MyLinkedList<MyRowStk> rowStkList = new MyLinkedList<MyRowStk>("");
				int rowNum = 0;
				foreach (MyGroupContact c in myUserList_Data)
				{
					// Each row gets an unmarked button, the name with its display nickname, and,
					// for a Files group, the can-edit checkbox.
					MyRowStk rowStk = makeStackForRow(indent, "user_", rowNum, _myUser_List.myW, _myUser_List);
					rowStk.myAddChild(indent, MakeMarkedButton(indent, false, icon_WH));

					MyStack nameStk = makeStackfromString(indent, c._user_name + c.getDisplayNickname(), eHorzAlign.Left);
					nameStk.SetChildren_FontSize(indent, SysConst.kDef_RegisterList_FontSize);
					rowStk.myAddChild(indent, nameStk);

					// Edit rights belong to a files group; LiveShare contacts have none.
					if (!current_group_is_sharefile && MyFile_Group != null)
					{
						rowStk.myAddChild(indent, MakeCanEditButton(indent, c._can_edit, icon_WH));
					}

					setupListRowStkData(indent, rowStk, rowNum);
					// rowNum rises by one per contact, so row n is tied to the nth contact in
					// myUserList_Data.
					_myUser_List.setRowData_logical(indent, rowStk, rowNum++, c);
					rowStkList.Add(rowStk);
				}
				_myUser_List.LoadListData(indent, "userList_", rowStkList, _this_);

				// The headings show the list's name and its count, such as "My Accounts" and "12
				// users".
				_myLabel_1.myText = listName;
				_myLabel_2.myText = $"{myUserList_Data.Count} users";
				_myLabel_1.refreshMe_BM(indent);
				_myLabel_2.refreshMe_BM(indent);
				refreshMiddle_Panel(indent);
			}

			public override void doScrollWheel(string indent, int delta)
			{
			}

			#region Clk_ Related
			
			/// <summary>
			/// Runs when a row's can-edit checkbox is pressed. The contact is looked up by the
			/// row's myIndex, its _can_edit is flipped in memory, and an eCanEditBut task is queued
			/// with the user name, row, new value and Files group. Input that is not a MyRowStk
			/// does nothing. The method always returns DoNothing.
			/// </summary>
			static public eKeyBehavior canEditCB(object o)
			{
				bool canEdit = false;
				string userName ="";

				if (o != null && o is MyRowStk)
				{
					MyRowStk rowStk = (MyRowStk)o;
					int index = rowStk.myIndex;

					MyGroupContact c = (MyGroupContact)_myUser_List.getObjAryAtRow(index);

					userName = c._user_name;
					c._can_edit = !c._can_edit;
					canEdit = c._can_edit;

					string indent = MyDebug.GetIndent();
					MyDebug.DPrint($"{indent}Clicked  {rowStk.namedPtr}");
                    APP.addMyToDo(indent, APP.eToDo.eCanEditBut, userName, rowStk, canEdit, MyFile_Group);
                }
				return eKeyBehavior.DoNothing;
			}

			/// <summary>
			/// A marked row shows the DeleteAll entity, and an unmarked row shows an empty round
			/// checkbox. Pressing it runs mySetMarkedFileBut.
			/// </summary>
			static public MyDiagButton MakeMarkedButton(string indent, bool marked, int height)
			{
				EntityPair ep;
				if (marked) { ep = Entity.DeleteAll; }
				else { ep = Entity.CheckboxEmpty_rnd; }
				
				MyDiagButton mBut = new MyDiagButton(indent, new MyXml(ML.mo(ep,"")),
                                                            "MarkedBut", new MyRectangle(height, height),
                                                            new MyTouches(mySetMarkedFileBut, MyButton.Button_Down));

				mBut.SetChildren_FontSize(indent, SysConst.kPicker_Time_FontSize);
				mBut._myBackgroundColor = null;
				mBut.ButtonType = eDiagCheckBoxType.Marked;
				
				return mBut;
			}
			/// <summary>
			/// Flips the pressed row's isMarked and swaps its button to match. BT_Clk__User_DelBut
			/// later reads isMarked to choose which users to delete.
			/// </summary>
			static public eKeyBehavior mySetMarkedFileBut(object o)
			{
				string indent = "";
				if (o != null && (o is MyRowStk))
				{
					int rowIdx = ((MyRowStk)o).myIndex;
					MyRowStk rStk = (MyRowStk)o;

					/// Set the marked field only - in the row stack
					/// 
					rStk.isMarked = !rStk.isMarked;
					setEntity_MarkedButton(indent, rStk, rStk.isMarked); // Change the button out.

					/// When the rows are refreshed - the rows will keep their "marked" status
				}
				return eKeyBehavior.DoNothing;
			}			
			/// <summary>
			/// Swaps the row's Marked button for one that shows the given state. RemoveMe's result
			/// is passed to myAddChild along with the new button. Only this row is then resized and
			/// repainted. A row without a Marked button is left unchanged, including its isMarked
			/// value.
			/// </summary>
			static public void setEntity_MarkedButton(string indent, MyRowStk rowStk, bool marked = false)
			{
				MyDiagButton mDiagButton = rowStk.GetChild_myDiagButton(eDiagCheckBoxType.Marked);
				if (mDiagButton != null)
				{
					rowStk.isMarked = marked;

					int rm = mDiagButton.RemoveMe(indent);
					MyDiagButton myNewDiagBut = MakeMarkedButton(indent, rowStk.isMarked, icon_WH); 
					rowStk.myAddChild(indent, myNewDiagBut, true, rm);

					MyView_Stk.calcSizeLoc_withTempVS(indent, rowStk);
					APP.RefreshMe(indent, rowStk);
				}
			}

			#endregion Clk_ Related
		}
	} /// <summary>End of MyForms Class</summary> 
} /// <summary>End of namespace FenvaTra</summary>
