/*
 * Maps event method-name strings for the register form to the handler methods that act on them,
 * and reports whether each name was recognised. The incoming string is logged with its indent and
 * then matched by a switch. Matching is exact and case-sensitive, so a name that differs by one
 * character falls to the default branch and yields false. Each matched case passes only the indent
 * to its handler.
 */
using System.Windows.Forms;
using System.Timers;


using DebugStuff;
using static DebugStuff.Global;

namespace FenvaTra
{
    public partial class MyForms
	{

	public partial class Form_Register : MyFormType
		{


		/// <summary>
		/// Returns true for every name listed here, including names that do nothing, and returns
		/// false only for names that have no case.
		/// </summary>
		public override bool Click_Handler (
			string indent,
			string method_str)
			{

			// Starts as true so that matched cases need no assignment of their own; only the
			// default branch clears it.
			bool isHandled = true;

			MyDebug.DPrint (
				sprintf ("{0} method_str:  {1}  ", indent, method_str),
				false);

			switch (method_str)
				{
				case "Form_Register_BT_Clk__backBut":
					BT_Clk__backBut (indent);
					break;
				case "Form_Register_BT_Clk__nextBut":
					BT_Clk__nextBut (indent);				   // ... only one page right now
					break;
				case "Form_Register_BT_Clk__forwardBut":
					BT_Clk__nextBut (indent);				   // ... only one page right now
					break;
				case "Form_Register_BT_Clk__connectedBut":
					BT_Clk__connectedBut (indent);
					break;
				case "Form_Register_BT_Clk__hamburgerBut":
					BT_Clk__hamburgerBut (indent);
					break;
				case "Form_Register_BT_Clk__keyboardBut":
					BT_Clk__keyboardBut (indent);
					break;
				case "Form_Register_BT_Clk__openPickerBut":
					BT_Clk__openPickerBut (indent);
					break;
				case "Form_Register_BT_Clk__homeBut":
					BT_Clk__homeBut (indent);
					break;
				case "Form_Register_BT_Clk__helpBut":
					BT_Clk__helpBut (indent);
					break;
				case "Form_Register_LV_Clk__Usr_List":
					LV_Clk__Usr_List (indent);
					break;
				case "Form_Register_PN_Clk__contentPnl":
					PN_Clk__contentPnl (indent);
					break;
				case "Form_Register_PN_Clk__headerPnl":
					PN_Clk__headerPnl (indent);
					break;
				case "Form_Register_PN_Clk__iconPanel":
					PN_Clk__iconPanel (indent);
					break;
				case "Form_Register_PN_Clk__mainPnl":
					PN_Clk__mainPnl (indent);
					break;
				// The string keys use User_ while the called methods use Usr_. The string alone
				// decides which method runs, so renaming a method does not change which name
				// reaches it.
				case "Form_Register_PN_Clk__User_ButPnl":
					PN_Clk__Usr_ButPnl (indent);
					break;
				case "Form_Register_PN_Clk__User_InnerPnl":
					PN_Clk__Usr_InnerPnl (indent);
					break;
				case "Form_Register_PN_Clk__User_Pnl":
					PN_Clk__Usr_Pnl (indent);
					break;
				case "Form_Register_TB_Chngd__User_UserTB":
					TB_Chngd__Usr_UserTB (indent);
					break;
				case "Form_Register_TB_Foc__User_UserTB":
					TB_Foc__Usr_UserTB (indent);
					break;
				// The delete-all button key goes to the user delete handler, and the clipboard key
				// goes to BT_Clk__PasteBut. Key and method names differ here, so trace by the key
				// string.
				case "Form_Register_BT_Clk__delAllBut":
					BT_Clk__User_DelBut (indent);
					break;
				case "Form_Register_BT_Clk__pasteClipboard":
					BT_Clk__PasteBut (indent);
					break;
				case "Form_Register_BT_Clk__User_SaveBut":
					BT_Clk__User_SaveBut (indent);
					break;
				case "Form_Register_BT_Clk__RldBut":
					BT_Clk__RldBut (indent);
					break;
				case "Form_Register_BT_Clk__enableBut":
					BT_Clk__enableBut (indent);
					break;
				case "Form_Register_BT_Clk__filesBut":
					BT_Clk__FilesBut (indent);
					break;
				case "Form_Register_BT_Clk__shareFilesBut":
					BT_Clk__ShareFilesBut (indent);
					break;
				case "Form_Register_BT_Clk__syncUsersBut":
					BT_Clk__syncUsersBut (indent);
					break;

				// These names are recognised but take no action. Listing them keeps isHandled
				// true, so they are not reported as unhandled.
				case "Form_Register_LB_Clk__Usr_NewLbl":
				case "Form_Register_LB_Clk__Usr_OrgLbl":
				case "Form_Register_BT_Clk__addUserPnl":
				case "Form_Register_LB_Clk__adminNameLbl":
				case "Form_Register_LB_Clk__Usr_List_Lbl":
				case "Form_Register_LB_Clk__Usr_TitleLbl":
				case "Form_Register_BT_Clk__User_ListPnl":
				case "Form_Register_BT_Clk__User_NamePnl":
				case "Form_Register_BT_Clk__userListLbl":
				case "Form_Register_BT_Clk__User_TitleLbl":
				case "Form_Register_TB_Unfoc__UserTB":
				case "Form_Register_BT_Clk__User_List":
				case "Form_Register_BT_Clk__userListLblPnl":
					break;

				// Any name not listed above reports false, which tells the caller this form did
				// not recognise the event.
				default:
					isHandled = false;
					break;
				}

			return isHandled;
			}
		}
	}
}
