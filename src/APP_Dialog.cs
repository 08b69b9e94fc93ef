/*
 * Tracks which dialogs, menus and tool tips are on screen and turns them on and off. The first
 * Dialog_On takes logical dialogs. It keeps at most one virtual-mouse dialog and one current menu
 * by closing the previous one before recording the new one, then hands the dialog to the view
 * stack. The second Dialog_On records dialog-base objects in DiagOpen_List, and the matching
 * Dialog_Off drops them and refreshes the rest. Current_Menu is shared with the highlighting check
 * and with closeDialogsOnEscape.
 */
using DebugStuff;
using static FenvaTra.MyForms;

using System;
using System.Collections.Generic;

using System.Linq;
using System.Windows.Forms;

namespace FenvaTra
{
	public static partial class APP
	{

		private static Form_Home __Current_myHomePage = null;
		public static Form_Home Current_myHomePage
		{
			get
			{
				return __Current_myHomePage;
			}
			set
			{
				MyDebug.DPrint_whereFrom(Global.sprintf("setting Current_myHomePage: {0}", Dynamics.NamedPtr(value)));
				__Current_myHomePage = value;
			}
		}

		/// <summary>
		/// Current_Menu lives in a get_set wrapper created on first access; reads go through
		/// Current_Menu and writes only through setCurrent_Menu.
		/// </summary>
		static get_set<MyToolTip> this__Current_Menu;
		static get_set<MyToolTip> __Current_Menu { get { if (this__Current_Menu == null) this__Current_Menu = new get_set<MyToolTip>(); return this__Current_Menu; } }
		public static MyToolTip Current_Menu => __Current_Menu.get;
		public static MyToolTip setCurrent_Menu(string indent, MyToolTip t = null) { return __Current_Menu.set(indent, t); }

		public static bool isHighlighted_ToolTip(string indent, MyBase mb, out bool useColor, out bool outline)
		{
			// An open MyOp menu decides highlighting on its own; both out flags are cleared first
			// so every path leaves them defined.
			MyOp op = DD__TT_OpMenu;
			useColor = false;
			outline = false;
			if (op != null)
			{
				return op.isHighlighted(indent, mb, out useColor, out outline);
			}

			if (Current_Menu != null && Current_Menu is MyTip_KeyPred)
			{
				// The current text field is highlighted; otherwise only the first child of
				// CurrentRS is, and when CurrentRS is null the comparison is made against null.
				if (Current_Menu.CurrentTextField != mb)
					return Current_Menu.CurrentRS?.ChildFirst() == mb;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Always 12000 ms.
		/// </summary>
		public static int HoverTime_ms { get { int ret_val = 12000; return ret_val; } }

		/// <summary>
		/// Holds the dialog-base objects turned on through the second Dialog_On; the list is
		/// created on first use.
		/// </summary>
		static MyArrayList<MyDialogBase> ___DiagOpen_List;
		static MyArrayList<MyDialogBase> DiagOpen_List { get { if (___DiagOpen_List == null) ___DiagOpen_List = new MyArrayList<MyDialogBase>(); return ___DiagOpen_List; } }

		public static MyTip_VirtualMouse Current_myVM_Diag = null;
		public static void Dialog_On(string indent, MyView_Stk _VS_, MyLogicalDiagBase diag_to_add,
										MyPoint topLeft_pt = null, eHorzAlign horz = eHorzAlign.Center, eVertAlign vert = eVertAlign.Bottom,
										bool debug_this = false)

		{
			MyDebug.DPrint_whereFrom(Global.sprintf("{0} start time for Dialog_On  {1}  topLeft: {2}", indent,
								Dynamics.NamedPtr(diag_to_add), (topLeft_pt != null) ? topLeft_pt.ToString() : "null"));

			MyDebug.DPrint(Global.sprintf("{0}{1}  time from start: {2}", indent, Dynamics.NamedPtr(diag_to_add), MyClk.CurrentRunTime_str()));

			// The debug size flag is saved and restored around addLogicalDiag, so a change made
			// while adding does not outlive this call.
			bool tmp_debugh = ___Debug_ShowSetSize_h;

			if (diag_to_add is MyTip_VirtualMouse)
			{
				// Only one virtual-mouse dialog is kept: an earlier one is turned off before the
				// new one is recorded in Current_myVM_Diag.
				if (Current_myVM_Diag != null)
				{
					Dialog_Off(indent, Current_myVM_Diag);
				}
				Current_myVM_Diag = (MyTip_VirtualMouse)diag_to_add;
			}
			else if (diag_to_add is MyToolTip)
			{
				// Likewise for tool tips: any menu already current is turned off before the new
				// one is stored through setCurrent_Menu.
				if (Current_Menu != null)
				{
					Dialog_Off(indent, Current_Menu);
				}

				setCurrent_Menu(indent, (MyToolTip)diag_to_add);

			}

			_VS_.addLogicalDiag(indent, diag_to_add, topLeft_pt, eHorzAlign.Center, eVertAlign.Center, debug_this);
			___Debug_ShowSetSize_h = tmp_debugh;
		}

		public static bool Dialog_isOn(string indent, MyDialogBase diag_to_add)
		{
			// A dialog counts as on while it belongs to a list; a null argument throws
			// NullReferenceException.
			return diag_to_add.List_Im_On != null;
		}

		public static void Dialog_On(string indent, MyView_Stk _VS_, MyDialogBase diag_to_add, MyPoint topLeft_pt = null, eHorzAlign horz = eHorzAlign.Center, eVertAlign vert = eVertAlign.Bottom)
		{
			MyDebug.DPrint_whereFrom(Global.sprintf("{0} start time for Dialog_On  {1}  topLeft: {2}", indent,
								Dynamics.NamedPtr(diag_to_add), (topLeft_pt != null) ? topLeft_pt.ToString() : "null"));
			MyDebug.DPrint(Global.sprintf("{0}{1}  time from start: {2}", indent, Dynamics.NamedPtr(diag_to_add), MyClk.CurrentRunTime_str()));

			// The dialog is recorded before Init_Dialog runs and stays recorded when Init_Dialog
			// returns false; in that case sizing, placement and view loading are skipped.
			DiagOpen_List.Add(diag_to_add);

			if (diag_to_add.Init_Dialog(indent))
			{
				MyDebug.DPrint(Global.sprintf("{0}{1} after diag_to_add.Init_Dialog: {2}", indent, Dynamics.NamedPtr(diag_to_add), MyClk.CurrentRunTime_str()));
				// Size and location are computed before the view stack places the dialog, and
				// DoAfterSizeLocCalc runs only after LoadPhysViews has loaded the physical views.
				diag_to_add.Set_DialogSizeAndLoc(indent);

				_VS_.myLogViewOn(indent, diag_to_add, topLeft_pt, horz, vert);
				LoadPhysViews(indent, _VS_, null);
				diag_to_add.DoAfterSizeLocCalc(indent);

			}


		}

		public static void Page_MyMove(string indent, MyPageDiag page, MyPoint top_left_pt, MySize newSize = null, bool noRecalc = false)
		{
			MyLogicalDiagBase log_diag = page.Get_myLogWin(false);
			MyLogicalDiagWinBase phys_diag = page.Get_myLogDiagWin(false);
			Page_MyMove(indent, log_diag, top_left_pt, newSize, noRecalc);
			// After the logical window is moved, its physical window is brought to the front.
			phys_diag.BringToFront_Logical(indent);
		}

		public static void Page_MyMove(string indent, MyLogicalDiagBase log_diag, MyPoint top_left_pt, MySize newSize = null,
							bool noRecalc = false, bool noRefresh = false)
		{
			log_diag.myMove(indent, top_left_pt, newSize, noRecalc, noRefresh);
		}

		public static void Dialog_Off(string indent, MyLogicalDiagBase diag)
		{
			indent += "Dialog_Off: ";

			// For a MyButtonTip the op menu is left open and Current_Menu untouched; every other
			// dialog closes the op menu and sets Auto_Close_Menu first. A null diag is never a
			// MyButtonTip, so it always enters this branch and returns early.
			if (!(diag is MyButtonTip))   // a button tip causes a virtual mouse push somehow
			{
				DD__TT_OpMenu?.DoClose(indent);
				Auto_Close_Menu = true;
				if (diag == null)
					return;
				MyDebug.DPrint_whereFrom(Global.sprintf("{0}{1}", indent, Dynamics.NamedPtr(diag)));
				if (diag is MyToolTip)
				{
					setCurrent_Menu(indent, null);
				}
			}

			// -1 marks that there is no keyboard to restore.
			if (diag.KeyboardToPop != -1)
			{
				Keyboard_On(diag.KeyboardToPop, false);
			}

			// The parent is read before RemoveMe so the refresh queued below targets the container
			// the dialog was in.
			MyBase my_parent = diag._myParent;
			diag.RemoveMe(indent);

			addMyToDo(indent, eToDo.eRefreshMB, my_parent);    // was (null) full screen refresh due to "invisible" lines - "redraw"
		}

		public static void Dialog_Off(string indent, MyDialogBase diag)
		{
			indent += " Dialog_Off: ";
			MyDebug.DPrint_whereFrom(Global.sprintf("{0}{1}", indent, Dynamics.NamedPtr(diag)));

			if (diag == null)
				return;

			// Every other open dialog is refreshed before this one is dropped from DiagOpen_List;
			// a dialog not in the list still triggers the refreshes, but nothing is removed.
			foreach (MyDialogBase tt in DiagOpen_List)
			{
				if (tt != diag)
				{
					RefreshMe(indent, tt, false);
				}
			}
			if (DiagOpen_List.Contains(diag))
				DiagOpen_List.Remove(diag);
		}

		public static bool closeDialogsOnEscape(string indent)
		{
			bool did_Close_a_Dialog = false;

			MyDebug.DPrint_Output(Global.sprintf("{0} Check closing menus  ", indent));
			// Returns true only when a current menu was closed; form-level dialogs and messages
			// are turned off on every call but do not affect the result.
			if (Current_Menu != null)
			{
				MyDebug.DPrint(Global.sprintf("{0} closing menu:  {1}  ", indent, Current_Menu.namedPtr));
				Dialog_Off(indent, Current_Menu);
				did_Close_a_Dialog = true;
				DD__Clear(indent);
			}

			MyForms.TurnDiags_Off_allForms(indent);
			MyForms.TurnMsgs_Off_allForms(indent);

			return did_Close_a_Dialog;
		}

		public static MyArrayList<MyDialogBase> GetOpenDialogs(string indent)
		{
			// Builds a fresh list, so callers can change it without touching DiagOpen_List; menu
			// dialogs and nav bars are left out.
			MyArrayList<MyDialogBase> diagOpen_List = new MyArrayList<MyDialogBase>();
			foreach (MyDialogBase dd in DiagOpen_List)
			{
				if (dd.myType.isMyDialog && !dd.myType.isMyMenuDiag && !dd.myType.isMyNavBar)
					diagOpen_List.Add(dd);
			}
			return diagOpen_List;
		}
	}
}
