/*
 * Manages the open project and shows its pages in the editor, and builds the round owner icons
 * drawn for files. LoadPagesFromXml builds a project from XML, stores it in OpenProject and opens
 * the editor form. LoadPageTo_display picks a page from a panel by position and passes it to
 * LoadPageToPanel_disp, which swaps the panel's contents, updates the page index and title, zoom
 * and grab bar. getIcon chooses an icon source from the file's owner. The contact lookups read the
 * shared MyFilePicker.AllGroupsContactList and can replace it with a fresh list from the cloud.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;


using System.Drawing;

using System.Xml.Serialization;

using static TMA_Cloud.CloudML;
using TMA_Cloud;


using static FenvaTra.MyForms;
using static FenvaTra.MyForms.MyControl_Button;

using WinForms = System.Windows.Forms;
using Forms = System.Windows.Forms;

using Drawing = System.Drawing;
using MathNet.Numerics.Optimization;
using MathNet.Numerics;
using System.Diagnostics.Eventing.Reader;
using System.Timers;
using FenvaTra;
using static FenvaTra.MyProject;
using Microsoft.VisualBasic;
using static FenvaTra.MyView_Stk;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using System.Numerics;
using MathNet.Numerics.Integration;
using DebugStuff;
using Forms_Timer = System.Windows.Forms.Timer;

using System.Windows.Forms;
using System.Drawing.Imaging;


using static FenvaTra.MyForms.MyFormType;
using static FenvaTra.MyCntx;
#pragma warning disable IDE0060 // Remove unused parameter

namespace FenvaTra
{
	public static partial class APP
	{
		// --------------------------- Handle Main window and controls on it

		private static MyProject __theMain;
		private static string ___center;
		private static string ___vert;
		private static string ___color;

        /// <summary>
        /// The open project shared by all APP methods; the setter logs its caller and the new
        /// value's name, and accepts null.
        /// </summary>
        public static MyProject OpenProject 
		{
			get
			{
				return __theMain;
			}
			set
			{
				MyDebug.DPrint_whereFrom($"set: {(value?.namedPtr)}");
				__theMain = value;
			}
		}

		/// <summary>
		/// Chooses a page by which, loads it into panel and, unless SkipRefresh, refreshes it; with
		/// use_idx, idx is passed to getPage.
		/// </summary>
		public static void LoadPageTo_display(string indent, MyPageDiag panel, eListInc which = eListInc.first, int idx = -1, bool SkipRefresh = false, bool skipCalc = false)
		{
            MyDebug.DPrint($"{indent}APP.UserSpace_VS: {UserSpace_VS.Count} files        loading {panel.namedPtr}");
            TurnCurrentCursorOff(indent);
			// A panel that is not yet in the view tree is attached to UserSpace_VS before any page
			// is chosen.
			if (!panel.hasParent)
			{
				UserSpace_VS.myAddChild(indent, panel, false, -1);
			}

			MyPage page = null;

			switch (which)
			{
				case eListInc.use_idx:
					page = panel.getPage(indent, idx);
					// An idx that yields no page falls back to the first page rather than
					// aborting.
					if (page == null)
					{
						page = panel.getFirstPage(indent);
					}
					break;

				case eListInc.first: 
					page = panel.getFirstPage(indent);
					break;

				case eListInc.last:
					page = panel.getLastPage(indent);
					break;

				case eListInc.next:
					page = panel.getNextPage(indent);
					break;

				case eListInc.prev:
					page = panel.getPrevPage(indent);
					break;
			}
			// With no page the method returns, but the cursor is already off and the panel already
			// attached.
			if (page == null) 
			{
                MyDebug.DPrint($"{indent}Page is null {panel.namedPtr}");
                return; 
			}

            MyDebug.DPrint($"{indent}panel.fileinfo: {panel.fileInfo.ToString()}");
            LoadPageToPanel_disp(indent, page, panel, SkipRefresh, skipCalc);

			// Sets the undo position to the number of undo entries, so it starts after the newest
			// entry of the loaded page.
			page.set_undoFifo_idx(indent, page.UndoXmlList_Count);
			if (!SkipRefresh)
			{
				RefreshMe(indent, page);
			}
		}

		/// <summary>
		/// Moves the topmost panel forward one page; on its last page, or with no current page,
		/// nothing happens.
		/// </summary>
		public static void GototNextPageInPanel(string indent)
		{
			MyPageDiag panel = getTopmostPageDiag();
			if (panel != null)
			{
				MyPage page = panel.getCurrentPage();
				if (page != null && page != panel.getLastPage(indent))
				{
					LoadPageTo_display(indent, panel, eListInc.next, -1);
				}
			}
		}

		/// <summary>
		/// Icon made only from the user's initials and the colors getUserInitials returns, with no
		/// picture.
		/// </summary>
		public static MyStack getIconFromGroupsUser(string indent, string user_name)
		{
			ML.EntityPair initials = MyForms.getUserInitials(user_name, user_name, out MyColor backColor, out MyColor fontColor, false);
			MyStack userIcon = MyForms.MyFormType.getUserIcon_Stk(indent, "contact_initials", initials, null, backColor, fontColor);
			return userIcon;
		}

		/// <summary>
		/// Picks the owner icon source in a fixed order: current login, the TMA name, contacts of a
		/// shared file, the file's group, then the owner id as a group id. The first matching test
		/// wins.
		/// </summary>
		public static MyStack getIcon(string indent, TMA_Cloud.MyFileInfo fi, bool get_fromCld = false, bool useOwner = false)
		{
			const bool kTraceExit = false;
			MyStack userIcon = null;
		
			string user_name = fi.Owner;
			MyDebug.DoAssert(user_name != null, "Must have owner here.");
			// An owner like "abc:1" is cut at the first colon to "abc" before the name
			// comparisons.
			if (user_name.Contains(":"))
			{
				user_name = user_name.Remove(user_name.IndexOf(":"));
			}
			if (user_name == MyCntx.Current_Login.UserName)
		
			{
				userIcon = MyForms.MyFormType.getUserIcon_Stk(indent, "user_name_pic", MyCntx.Current_Login.Icon, MyCntx.Current_Login.picture, MyCntx.Current_Login.userIcon_backColor, MyCntx.Current_Login.userIcon_fontColor);
				userIcon.isRound = true;
				if (kTraceExit)
				{
					MyDebug.DPrint($"{indent} icon_for: {user_name}   have icon_pic: {userIcon != null}");
				}
			}
			else if (user_name == xCloud.kTMA_Name)
			{               
				userIcon = MyForms.MyFormType.getUserIcon_Stk(indent, "TMA_name_pic", null, MyForms.getImageFrom(indent, "img___iconWait1.bmp"), null, null);
				userIcon.isRound = true;
				if (kTraceExit)
				{
					MyDebug.DPrint($"{indent} icon_for: {user_name}   have icon_pic: {userIcon != null}");
				}
			}
			else if (!fi.isDirectory && fi.isShared) {              
				userIcon = getIconFromShareFileUsers(indent, user_name, get_fromCld);
				if (kTraceExit)
				{
					MyDebug.DPrint($"{indent} icon_for: {user_name}   have icon_pic: {userIcon != null}");
				}
				userIcon.isRound = true;
			}
			else if (fi.myGroup != null)
			{
				userIcon = getIconFromGroupsUser(indent, fi.myGroup.id, user_name);
				if (kTraceExit)
				{
					MyDebug.DPrint($"{indent} icon_for: {user_name}   have icon_pic: {userIcon != null}");
				}
				userIcon.isRound = true;
			}
			else
			{
				userIcon = getIconFromGroupsUser(indent, fi.Owner_id, user_name);
				if (kTraceExit)
				{
					MyDebug.DPrint($"{indent} icon_for: {user_name}   have icon_pic: {userIcon != null}");
				}
				userIcon.isRound = true;
			}
			if (kTraceExit)
			{
				MyDebug.DPrint($"{indent} icon_for: {user_name}   have icon_pic: {userIcon.namedPtr}");
			}
		
			return userIcon;
		}


		/// <summary>
		/// Finds a contact icon by exact user name in three passes: the cached contact list, the
		/// same search again with per-contact debug output, then a fresh download from the cloud
		/// when get_fromCld is set. With no match, an initials icon without a picture is built.
		/// </summary>
		public static MyStack getIconFromShareFileUsers(string indent, string user_name, bool get_fromCld = false)
		{
			MyStack userIcon = null;
		
			foreach (MyGroupContact gc in MyFilePicker.AllGroupsContactList)
			{
				if (gc._user_name == user_name)
				{
					userIcon = getIconFor(indent, user_name, gc._image);
					break;
				}
			}
			// The second pass is skipped for the logged-in user and when the list is not valid.
			if (userIcon == null && user_name != MyCntx.Current_Login.UserName && isValid(MyFilePicker.AllGroupsContactList))
			{
				foreach (MyGroupContact gc in MyFilePicker.AllGroupsContactList)
				{
					MyDebug.DPrint($"{indent} gc._user_name: '{user_name}' vs. '{gc._user_name}'");
					if (gc._user_name == user_name)
					{
						userIcon = getIconFor(indent, user_name, gc._image);
						break;
					}
				}
			}
			if (userIcon == null & get_fromCld && user_name != MyCntx.Current_Login.UserName)
			{
				// The downloaded list replaces the shared cache, so every later lookup sees it
				// too.
				MyFilePicker.AllGroupsContactList = xCloud.Get_AllContacts(indent, out string error_msg1);
				foreach (MyGroupContact gc in MyFilePicker.AllGroupsContactList)
				{
					MyDebug.DPrint($"{indent} gc._user_name: '{user_name}' vs. '{gc._user_name}'");
					if (gc._user_name == user_name)
					{
						userIcon = getIconFor(indent, user_name, gc._image);
						break;
					}
				}
			}
			if (userIcon == null)
			{
				userIcon = getIconFor(indent, user_name, null);
			}
			return userIcon;
		}

		public static MyStack getIconFor(string indent, string user_name, object image)
		{
			ML.EntityPair initials = MyForms.getUserInitials(user_name, user_name, out MyColor backColor, out MyColor fontColor, false);
			MyStack userIcon = MyForms.MyFormType.getUserIcon_Stk(indent, "user_initials", initials, image, backColor, fontColor);
			return userIcon;
		}

		/// <summary>
		/// Returns the nickname of the first contact whose user name matches exactly; with no list
		/// or no match the user name itself comes back.
		/// </summary>
		public static string getNicknameFromShareFileUsers(string indent, string user_name)
		{
			if (MyFilePicker.AllGroupsContactList == null)
			{
				return user_name;
			}
			foreach (MyGroupContact gc in MyFilePicker.AllGroupsContactList)
			{
				if (gc._user_name == user_name)
				{
					return gc._nickname;
				};
			}
			return user_name;
		}

		/// <summary>
		/// Group-based icon: looks up the contact by group id and user name, and only when that
		/// fails tries the share-file contacts without a cloud download.
		/// </summary>
		public static MyStack getIconFromGroupsUser(string indent, uint group_id, string user_name)
		{
			MyStack userIcon = null;
			MyGroupContact gct = MyFilePicker.get_ShGrpContact(group_id, user_name);
			ML.EntityPair initials = MyForms.getUserInitials(user_name, user_name, out MyColor backColor, out MyColor fontColor, false);
			if (gct == null)
			{
				userIcon = getIconFromShareFileUsers(indent, user_name, false);               
				if (userIcon != null)
				{
					MyDebug.DPrint($"{indent}{user_name}  get icon from here, have icon here");
				}
			}
			if (userIcon == null)
			{
				// With no group contact the initials are replaced by Entity.EmptySpace, so the
				// icon carries no letters.
				if (gct == null)
				{
					initials = Entity.EmptySpace;
				}
				if (gct != null && gct._image != null)
				{
					MyDebug.DPrint($"{indent}{user_name}  get icon from here, have grp_ct image");
				} 
				else
				{                   
					MyDebug.DPrint($"{indent}{user_name}  get icon from here");
				}
				userIcon = MyForms.MyFormType.getUserIcon_Stk(indent, "contact_ent", initials, (gct != null) ? gct._image : null, backColor, fontColor);
			}
			
			return userIcon;
		}

		/// <summary>
		/// Puts page into panel as its only content; a null page leaves the panel unchanged.
		/// </summary>
		public static void LoadPageToPanel_disp(string indent, MyPage page, MyPageDiag panel, bool SkipRefresh = false, bool skipCalc = false)
		{
			const bool kDebug = false;
			if (kDebug)
			{
				MyDebug.DPrint_whereFrom($"{indent}{panel.namedPtr}  panel: {panel.filename}      {Dynamics.NamedPtr_rect(page)}");
			}
			if (page != null)
			{
				MyDebug.DPrint($"{indent} Add page to panel {Dynamics.NamedPtr_rect(page)}      {panel.fileInfo.ToString()}");
				MyDebug.DoAssert(page != null, "Only handle pages for now");
				// The container is cleared first so the new page is not shown beside the previous
				// one.
				panel._myContainer.ClearContents(indent);
				int i = panel.setCurPageIdx(indent, page);	
				if (Debug_LiveShare)
				{
					panel.getPage(indent, i).DumpAll(indent + "loading updated page: ");
				}
				// The title is 1-based: index 0 of 3 pages is shown as page 1 of 3.
				panel.setCurrentPageTitle(indent, i + 1, panel._myPageList.Count);
				panel._myContainer.myAddChild(indent, page);

				if (page.Get_myScrollablePage(false) != null)
				{
					// Restores the page's saved vertical scroll offset from its attributes.
					page.Get_myScrollablePage(false).myLoc_Y = page._myAttr.page_y;
				}
				// Reapplies the editor's current zoom so the new page matches the zoom already in
				// use.
				MyForms.Form_Editor.zoomDiagWin(indent, page.Get_myView_Stk(), new MyPoint(), MyForms.Form_Editor.currentZoom, false);

				{
					bool doReDoGrabRectAnyway = true;
					// The grab bar layout is always recomputed here, even if its rectangle looks
					// unchanged.
					panel?.GetChild_myGrabBar()?.setupGrabBarLayout(indent, skipCalc, doReDoGrabRectAnyway);
				}

				MyFilePicker.Do_GrabbarColorAndIcon(indent, panel.fileInfo, panel, SkipRefresh);
			}
		}

		/// <summary>
		/// Returns a centered horizontal stack holding the contact's round picture at header button
		/// size; without a picture the stack stays empty. The combined name is used only in the
		/// debug line.
		/// </summary>
		private static MyStack getEditorIcon(string indent, MyGroupContact group_contact)
		{
			string name = group_contact._user_name + group_contact.getDisplayNickname();
			MyDebug.DPrint($"{indent} name: {name}");
			MyStack usr_icon_stk = new MyStack(indent, "editor_icon", null, true, eStkDir.Horz_LeftRight, eHorzAlign.Center, eVertAlign.Center);           
			if (group_contact._image != null)
			{
				MySystemImage icon = new MySystemImage(indent, "contact_icon", group_contact._image, null, false);
				icon.Set_fixed_Size(indent, SysConst.kHeaderButton_Size);
				icon.isRound = true;
				icon.myVertAlign = eVertAlign.Center;
				usr_icon_stk.myAddChild(indent, icon);
			}			
			return usr_icon_stk;
		}

		/// <summary>
		/// Builds a new project from XML, makes it OpenProject and returns its first panel with
		/// filename, file info, page title and label order set. Unless SkipRefresh, the editor form
		/// is opened on the loaded page.
		/// </summary>
		public static MyPageDiag LoadPagesFromXml(string indent, string incoming_xml, string filename, DateTime modified, bool isLocal, TMA_Cloud.MyFileInfo fi, bool SkipRefresh = false, bool skipCalc = false)
		{
			const bool kDebug = false;
		
			TurnCurrentCursorOff(indent);
		
			int saved_PpageIdx = CurrentPageIdx;
			if (kDebug)
			{
				MyDebug.DPrint($"{indent} incoming_xml: {incoming_xml}");
			}
			if (incoming_xml.StartsWith("<file"))
			{
				incoming_xml = ML.StripElementOuter(indent, incoming_xml, "file");
			}
			MyPageDiag panel = null;		
			try
			{
				OpenProject = BuildProjectFromXml(indent, incoming_xml, fi, out int pageNum, false, true, SkipRefresh, skipCalc);

				// First() throws on an empty panel list; the catch below handles that like any
				// other load error.
				panel = OpenProject.PanelList.First();
				panel.filename_attr = filename;
				panel.fileInfo = fi;
			
				panel.setCurrentPageTitle(indent, pageNum + 1, panel._myPageList.Count);
				CurrentPageIdx = pageNum;

				OpenProject.BuildPhysPages();
				if (isValid(panel._myPageList))
				{
					foreach (MyPage mp in panel._myPageList)
					{
						mp.reorderLabels(indent);
					}
				}

				// A background load puts CurrentPageIdx back to its value before the load, so the
				// page the user is on does not change.
				if (SkipRefresh)
				{
					CurrentPageIdx = saved_PpageIdx;
				}
			
				if (!SkipRefresh)
				{
					CurrentPageIdx = pageNum;
					MyForms.Form_Editor mine = MyForms.Form_Editor._this_;
					OpenForm(indent, mine);
				}
			}
			catch (System.Exception ex)
			{
                // On failure the page index is restored, but OpenProject may already hold the new
                // project and the returned panel may be null.
                DebugStuff.Global.DumpException(ex);
                CurrentPageIdx = saved_PpageIdx;
			}
			return panel;
		}
	}
}
