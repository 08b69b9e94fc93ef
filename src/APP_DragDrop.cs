/*
 * Holds the shared drag-and-drop and right-click state as static slots in APP. Each slot is a
 * get_set wrapper created on first access, read through a plain property and written through a
 * DD__set method that takes an indent for tracing. The source replace and selection lists are
 * cleaned when they are set, so row notes and row buttons do not stay in them, and are then
 * dumped. DD__TT_OpMenu exposes the current menu only when it is a MyOp. The remaining op
 * properties and DD__OPMenu_DoingReplace read their answers from that op.
 */
using DebugStuff;

using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace FenvaTra
{
	public static partial class APP
	{
		public static MyCell Orig_RightClk_cell { get { return APP.Selected_Cell; } }       // cell that was most recently moused down
		/// <summary>
		/// Reads APP.Selected_EqRow on each access; no separate copy is kept.
		/// </summary>
		public static MyEqRow Orig_RightClk_row { get { return APP.Selected_EqRow; } }

		static get_set<MyPoint> this___DD__SavedRelativePt;
		/// <summary>
		/// Unlike the other slots, this wrapper is public, so code outside APP can reach its get
		/// and set directly.
		/// </summary>
		public static get_set<MyPoint> ___DD__SavedRelativePt { get { if (this___DD__SavedRelativePt == null) this___DD__SavedRelativePt = new get_set<MyPoint>(); return this___DD__SavedRelativePt; } }
		public static MyPoint DD__SavedRelativePt => ___DD__SavedRelativePt.get;
		public static MyPoint DD__setSavedRelativePt(string indent, MyPoint t) { return ___DD__SavedRelativePt.set(indent, t); }

		/// <summary>
		/// Strips every MyRowNote and MyRowButton from each inner list, in place. Nothing happens
		/// when lists is null or empty, or when its first inner list is empty, even if later inner
		/// lists hold such items.
		/// </summary>
		public static void RemoveRowNoteFrom_SelLists(string indent, MyLinkedList<MyLinkedList<MyBase>> lists)
		{
			if (lists != null)
				if (lists.Count > 0 && lists.First().Count > 0)
				{
					// Both loops walk array copies, so removing from a live inner list does not
					// disturb the walk; for example an inner list of cell, note, cell ends as
					// cell, cell.
					MyForEach<MyLinkedList<MyBase>> llfe = new MyForEach<MyLinkedList<MyBase>>(lists.ToArray(), false, -1);
					while (llfe.inRange)
					{
						MyForEach<MyBase> lfe = new MyForEach<MyBase>(llfe.current.ToArray(), false, -1);
						while (lfe.inRange)
						{
							MyBase cur = lfe.current;
							if (cur is MyRowNote || cur is MyRowButton)
							{
								// Removes from the live list llfe.current, not from the array
								// being walked.
								llfe.current.Remove(lfe.current);
							}
							lfe.next();
						}
						llfe.next();
					}
				}
		}

		static get_set<MyLinkedList<MyLinkedList<MyBase>>> this___DD__Source_ReplaceList_lt;
		/// <summary>
		/// Created with kDontDebugThis, as are the other two list slots below.
		/// </summary>
		static get_set<MyLinkedList<MyLinkedList<MyBase>>> ___DD__Source_ReplaceList_lt { get { if (this___DD__Source_ReplaceList_lt == null) this___DD__Source_ReplaceList_lt = new get_set<MyLinkedList<MyLinkedList<MyBase>>>(get_set<bool>.kDontDebugThis); return this___DD__Source_ReplaceList_lt; } }
		public static MyLinkedList<MyLinkedList<MyBase>> DD__Source_ReplaceList_lt => ___DD__Source_ReplaceList_lt.get;
		public static MyLinkedList<MyLinkedList<MyBase>> DD__setSource_ReplaceList_lt(string indent, MyLinkedList<MyLinkedList<MyBase>> t)
		{
			___DD__Source_ReplaceList_lt.set(indent, t);
			// A null list is stored as it is; only a non-null list is cleaned and dumped.
			if (t != null)
			{
				RemoveRowNoteFrom_SelLists(indent, t);
				DumpLists((indent + "setSource_ReplaceList_lt: "), t);
			}
			return t;
		}


		static get_set<MyLinkedList<MyLinkedList<MyBase>>> this___DD__Source_ReplaceList_rt;
		static get_set<MyLinkedList<MyLinkedList<MyBase>>> ___DD__Source_ReplaceList_rt { get { if (this___DD__Source_ReplaceList_rt == null) this___DD__Source_ReplaceList_rt = new get_set<MyLinkedList<MyLinkedList<MyBase>>>(get_set<bool>.kDontDebugThis); return this___DD__Source_ReplaceList_rt; } }
		public static MyLinkedList<MyLinkedList<MyBase>> DD__Source_ReplaceList_rt => ___DD__Source_ReplaceList_rt.get;
		public static MyLinkedList<MyLinkedList<MyBase>> DD__setSource_ReplaceList_rt(string indent, MyLinkedList<MyLinkedList<MyBase>> t)
		{
			// Same handling as the left-hand list, applied to the right-hand one.
			___DD__Source_ReplaceList_rt.set(indent, t);
			if (t != null)
			{
				RemoveRowNoteFrom_SelLists(indent, t);
				DumpLists((indent + "setSource_ReplaceList_rt: "), t);
			}
			return t;
		}

		// do NOT put in MyLinkedList<MyLinkedList<MyBase>>._SourceLists
		static get_set<MyLinkedList<MyLinkedList<MyBase>>> this___DD__Source_SelList;
		static get_set<MyLinkedList<MyLinkedList<MyBase>>> ___DD__Source_SelList { get { if (this___DD__Source_SelList == null) this___DD__Source_SelList = new get_set<MyLinkedList<MyLinkedList<MyBase>>>(get_set<bool>.kDontDebugThis); return this___DD__Source_SelList; } }
		public static MyLinkedList<MyLinkedList<MyBase>> DD__Source_SelList => ___DD__Source_SelList.get;
		public static MyLinkedList<MyLinkedList<MyBase>> DD__setSource_SelList(string indent, MyLinkedList<MyLinkedList<MyBase>> t)
		{
			// Unlike the replace-list setters, this one cleans and dumps the stored value with no
			// null check of its own; RemoveRowNoteFrom_SelLists returns on null by itself.
			___DD__Source_SelList.set(indent, t);
			RemoveRowNoteFrom_SelLists(indent, DD__Source_SelList);
			DumpLists(indent + "setSource_SelList: ", DD__Source_SelList);
			return t;
		}

		static get_set<string> this___DD__SelXml;
		static get_set<string> ___DD__SelXml { get { if (this___DD__SelXml == null) this___DD__SelXml = new get_set<string>(false); return this___DD__SelXml; } }
		public static string DD__SelXml => ___DD__SelXml.get;
		/// <summary>
		/// Called with no text, the setter stores null; the row, row text and comment setters below
		/// default the same way.
		/// </summary>
		public static string DD__setSelXml(string indent, string t = null) { return ___DD__SelXml.set(indent, t); }

		static get_set<string> this___DD__PrevSelXml;
		static get_set<string> ___DD__PrevSelXml { get { if (this___DD__PrevSelXml == null) this___DD__PrevSelXml = new get_set<string>(false); return this___DD__PrevSelXml; } }
		public static string DD__PrevSelXml => ___DD__PrevSelXml.get;
		public static string DD__setPrevSelXml(string indent, string t) { return ___DD__PrevSelXml.set(indent, t); }

		static get_set<string> this___DD__CellXml_lt;
		static get_set<string> ___DD__CellXml_lt { get { if (this___DD__CellXml_lt == null) this___DD__CellXml_lt = new get_set<string>(false); return this___DD__CellXml_lt; } }
		public static string DD__CellXml_lt => ___DD__CellXml_lt.get;
		/// <summary>
		/// The text goes through isValid before it is stored.
		/// </summary>
		public static string DD__setCellXml_lt(string indent, string t) { isValid(t); return ___DD__CellXml_lt.set(indent, t); }
		static get_set<string> this___DD__CellXml_rt;
		static get_set<string> ___DD__CellXml_rt { get { if (this___DD__CellXml_rt == null) this___DD__CellXml_rt = new get_set<string>(false); return this___DD__CellXml_rt; } }
		public static string DD__CellXml_rt => ___DD__CellXml_rt.get;
		public static string DD__setCellXml_rt(string indent, string t) { return ___DD__CellXml_rt.set(indent, t); }

		static get_set<MyCell> this___DD__Cell_lt;
		static get_set<MyCell> ___DD__Cell_lt { get { if (this___DD__Cell_lt == null) this___DD__Cell_lt = new get_set<MyCell>(false); return this___DD__Cell_lt; } }
		public static MyCell DD__Cell_lt => ___DD__Cell_lt.get;
		public static MyCell DD__setCell_lt(string indent, MyCell t) { return ___DD__Cell_lt.set(indent, t); }
		static get_set<MyCell> this___DD__Cell_rt;
		static get_set<MyCell> ___DD__Cell_rt { get { if (this___DD__Cell_rt == null) this___DD__Cell_rt = new get_set<MyCell>(false); return this___DD__Cell_rt; } }
		public static MyCell DD__Cell_rt => ___DD__Cell_rt.get;
		public static MyCell DD__setCell_rt(string indent, MyCell t) { return ___DD__Cell_rt.set(indent, t); }

		static get_set<string> this___DD__RowXml;
		static get_set<string> ___DD__RowXml { get { if (this___DD__RowXml == null) this___DD__RowXml = new get_set<string>(false); return this___DD__RowXml; } }
		public static string DD__RowXml => ___DD__RowXml.get;
		public static string DD__setRowXml(string indent, string t = null) { return ___DD__RowXml.set(indent, t); }
		static get_set<string> this___DD__WholeRowXml;
		static get_set<string> ___DD__WholeRowXml { get { if (this___DD__WholeRowXml == null) this___DD__WholeRowXml = new get_set<string>(false); return this___DD__WholeRowXml; } }
		public static string DD__WholeRowXml => ___DD__WholeRowXml.get;
		public static string DD__setWholeRowXml(string indent, string t) { return ___DD__WholeRowXml.set(indent, t); }
		static get_set<string> this___DD__RowCalcXml;
		static get_set<string> ___DD__RowCalcXml { get { if (this___DD__RowCalcXml == null) this___DD__RowCalcXml = new get_set<string>(false); return this___DD__RowCalcXml; } }
		public static string DD__RowCalcXml => ___DD__RowCalcXml.get;
		public static string DD__setRowCalcXml(string indent, string t) { return ___DD__RowCalcXml.set(indent, t); }
		static get_set<MyEqRow> this___DD__Row;
		static get_set<MyEqRow> ___DD__Row { get { if (this___DD__Row == null) this___DD__Row = new get_set<MyEqRow>(false); return this___DD__Row; } }
		public static MyEqRow DD__Row => ___DD__Row.get;
		public static MyEqRow DD__setRow(string indent, MyEqRow t = null) { return ___DD__Row.set(indent, t); }

		static get_set<string> this___DD__CmtXml;
		static get_set<string> ___DD__CmtXml { get { if (this___DD__CmtXml == null) this___DD__CmtXml = new get_set<string>(false); return this___DD__CmtXml; } }
		public static string DD__CmtXml => ___DD__CmtXml.get;
		public static string DD__setCmtXml(string indent, string t = null) { return ___DD__CmtXml.set(indent, t); }

		// this is used by AddMenu_DoReplace_wpi when doing a rt click substitution
		static get_set<List<MyRowStk>> this___OpMenu_List;
		static get_set<List<MyRowStk>> ___OpMenu_List { get { if (this___OpMenu_List == null) this___OpMenu_List = new get_set<List<MyRowStk>>(false); return this___OpMenu_List; } }
		/// <summary>
		/// Stays null until DD__setOpMenu_List stores a list; calling that setter with no argument
		/// stores null again.
		/// </summary>
		public static List<MyRowStk> OpMenu_List { get { return ___OpMenu_List.get; } }
		public static List<MyRowStk> DD__setOpMenu_List(string indent, List<MyRowStk> t = null) { return ___OpMenu_List.set(indent, t); }

		/// <summary>
		/// True only when an op menu is open and it reports isTT_Closed_Row; with no op menu the
		/// answer is false.
		/// </summary>
		public static bool DD__TTDiag_isClose
		{
			get
			{
				MyOp tt = APP.DD__TT_OpMenu;
				return (tt != null && tt.isTT_Closed_Row);
			}
		}
		public static MyOp DD__TT_OpMenu
		{
			get
			{
				// A current menu that is not a MyOp yields null, the same as having no menu.
				if (Current_Menu != null)
				{
					if (Current_Menu is MyOp)
						return Current_Menu as MyOp;
				}
				return null;
			}
		}

		public static void ClearSelections(string indent)
		{
			// The shift-selection anchor is reset even when no topmost page exists, in which case
			// nothing else is cleared.
			MyBase.firstShiftTouchNode = null;

			MyPage topmost = getTopmostMyPage();
			topmost?.clearSelections(indent);
		}
		public static bool DD__OPMenu_DoingReplace(MyRowStk rs = null)
		{
			bool ret_val = false;

			MyOp op = DD__TT_OpMenu;
			if (op != null)
			{
				// True when the open op menu is in any one of these six modes; with no op menu, or
				// none of them set, the result is false.
				if (op.isTT_Cursor
					|| op.isTT_Reduce_Frac
					|| op.isTT_Reduce_Sqrt
					|| op.isTT_ReplaceSel
					|| op.isTT_ReplaceSelRL
					|| op.isTT_ReplaceInSelection)
				{
					ret_val = true;
				}
			}
			return ret_val;
		}

	}
}
