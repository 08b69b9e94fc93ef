/*
 * Builds the calculator and insert button rows of an operation menu and handles the two buttons
 * that change the decimal-digit count. setupButtons_calc adds a calculator button, an equation
 * display button tied to a source object, and scientific and digit-count buttons.
 * setupButtons_Insert adds a separator row followed by insert, paste, delete and close buttons.
 * The digit-count handlers change the shared static calcMode_DecDigits, then rebuild the equation
 * display row so it reflects the new value.
 */
using DebugStuff;
using MathNet.Numerics.Statistics;
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Linq;

namespace FenvaTra {
	public partial class MyOp:MyToolTip {

		/// <summary>
		/// Acts only while the calculator row is active, and returns false either way. It raises
		/// calcMode_DecDigits by one, rebuilds the Equation_calc row from its menu XML, and
		/// reactivates it so the display picks up the new count.
		/// </summary>
		public static bool onClk_SigFigs_plus(string indent, MyRowStk rowStk, MyToolTip tt) {
			MyRowStk myRowStk = APP.DD__TT_OpMenu.getRowStk_for(indent, eOp.Calculator);
			if(myRowStk.isActive) {
				++calcMode_DecDigits;
				// Caps the count at 10, so 10 stays 10. Together with the floor in the minus
				// handler, this keeps the value in 0..10.
				calcMode_DecDigits = Math.Min(10, calcMode_DecDigits);
				MyRowStk tstRow2 = APP.DD__TT_OpMenu.setupEquation(indent,
					APP.DD__TT_OpMenu.OpMenuXml_forMenu(indent, eOp.Equation_calc),
					eOp.Equation_calc, null, null, false);
				tstRow2.setisActive(indent, true);
			}
			return false;
		}

		/// <summary>
		/// Mirrors the plus handler but lowers the count, and the floor of 0 means 0 stays 0.
		/// </summary>
		public static bool onClk_SigFigs_minus(string indent, MyRowStk rowStk, MyToolTip tt) {
			MyRowStk myRowStk = APP.DD__TT_OpMenu.getRowStk_for(indent, eOp.Calculator);
			if(myRowStk.isActive) {
				--calcMode_DecDigits;
				calcMode_DecDigits = Math.Max(0, calcMode_DecDigits);
				MyRowStk tstRow2 = APP.DD__TT_OpMenu.setupEquation(indent,
					APP.DD__TT_OpMenu.OpMenuXml_forMenu(indent, eOp.Equation_calc),
					eOp.Equation_calc, null, null, false);
				tstRow2.setisActive(indent, true);
			}
			return false;
		}


		/// <summary>
		/// Always hands eight lines to MyForms.createToolTips, and any line not given defaults to
		/// the empty string.
		/// </summary>
		private static string[] mk_strs(string tip1="", string tip2="", string tip3="", string tip4="", string tip5="", string tip6="", string tip7="", string tip8="") {
			return MyForms.createToolTips( tip1,  tip2,  tip3,  tip4,  tip5,  tip6,  tip7,  tip8);
		}
		/// <summary>
		/// MutEx_list is renewed before the calculator and equation buttons and again before the
		/// scientific button. The scientific and both digit-count buttons therefore share one list.
		/// </summary>
		private static void setupButtons_calc(string indent, MyArrayList<MyRowStk> list, string useXml, MyBase sourceMB) {
			List<MyRowStk> MutEx_list = new List<MyRowStk>();
			makeBut_sm( indent,  list,  MutEx_list, "", eOp.Calculator, Entity.Calculator, eOp_range.addCol, eOp_nav.first,
				mk_strs("Calculator:  [ "+APP.kCtrl+"-R ] ", "calculates the selected terms.", "[ "+APP.kCtrl+"-R ] also does the redline replace.", "","","","",""),
				onClk_calculator, null, null);
			MutEx_list = new List<MyRowStk>();
			// The equation button takes useXml and does nothing on click. Its myObject must be an
			// OpMenuBut_Stuff, or the cast yields null and the sourceMB assignment throws.
			MyRowStk s = makeBut_3qtr( indent,  list,  MutEx_list,  useXml, eOp.Equation_calc, null, eOp_range.addCol, eOp_nav.skip,
				mk_strs("","","","","","","",""),
				onClk_doNothing, null, null);
			(s.myObject as OpMenuBut_Stuff).sourceMB = sourceMB;

			MutEx_list = new List<MyRowStk>();
			makeBut_sm( indent,  list,  MutEx_list, "", eOp.Scientific, Entity.Scientific, eOp_range.addCol, eOp_nav.first,
									mk_strs(
										"Scientific mode:","","","","","","",""),
				onClk_Scientific, null, null);

			makeBut_sm( indent,  list,  MutEx_list, "", eOp.SigFigs_plus,  Entity.SigFigs_plus, eOp_range.addCol, eOp_nav.first,
									mk_strs(
										"Increase significant","figures", "","","","","",""),
									onClk_SigFigs_plus, null, null);


			makeBut_sm( indent,  list,  MutEx_list, "", eOp.SigFigs_minus, Entity.SigFigs_minus, eOp_range.addCol, eOp_nav.first,
									mk_strs(
										"Decrease significant", "figures", "","","","","",""),
									onClk_SigFigs_minus, null, null);
		}

		/// <summary>
		/// MutEx_list is passed by ref, so the insert buttons join the caller's list. When
		/// isDrawing is false, the caller ends up holding the new list made for the paste button.
		/// </summary>
		private static void setupButtons_Insert(string indent, MyArrayList<MyRowStk> list, ref List<MyRowStk> MutEx_list, bool isDrawing=false) {
			// The separator has no label and starts a new row, and the comment button after it
			// also uses next_row.
			makeBut( indent, list, null, "", eOp.separator, Entity.Space, eOp_range.next_row, eOp_nav.skip,
				"",															// no label
					mk_strs("", "", "", "", "", "", "", ""),
					onClk_doNothing, onArrow_doNothing, null);

			// Each of the five insert buttons gets a right border only.
			makeBut_sm( indent,  list,  MutEx_list, "", eOp.NewRowCmt, Entity.Cmt, eOp_range.next_row, eOp_nav.first,
									mk_strs("Insert Comment", "Below", "", "", "", "", "", ""),
									onClk_NewRowCmt, null, null).setBorderType(eBorderType.Right, eBorderType.none, eBorderType.none, eBorderType.none);
			makeBut_sm( indent,  list,  MutEx_list, "", eOp.NewRowCmtAbove, Entity.CmtAbove, eOp_range.addCol, eOp_nav.first,
									mk_strs("Insert Comment", "Above", "", "", "", "", "", ""),
									onClk_NewRowCmtAbove, null, null).setBorderType(eBorderType.Right, eBorderType.none, eBorderType.none, eBorderType.none);
			makeBut_sm( indent,  list,  MutEx_list, "", eOp.NewRowBelow, Entity.Equ, eOp_range.addCol, eOp_nav.first,
									mk_strs("Insert Equation", "Below", "", "", "", "", "", ""),
									onClk_NewRowBelow, null, null).setBorderType(eBorderType.Right, eBorderType.none, eBorderType.none, eBorderType.none);
			makeBut_sm( indent,  list,  MutEx_list, "", eOp.NewRowAbove, Entity.EquAbove, eOp_range.addCol, eOp_nav.first,
									mk_strs("Insert Equation", "Above", "", "", "", "", "", ""),
									onClk_NewRowAbove, null, null).setBorderType(eBorderType.Right, eBorderType.none, eBorderType.none, eBorderType.none);
			makeBut_sm( indent,  list,  MutEx_list, "", eOp.NewDrawing, Entity.Drw, eOp_range.addCol, eOp_nav.none,
									mk_strs("Insert Drawing", "Below", "", "", "", "", "", ""),
									onClk_NewDrawing, null, null).setBorderType(eBorderType.Right, eBorderType.none, eBorderType.none, eBorderType.none);

			// the isDrawing portion here creates an empty_doNothing placeholder button
			if(isDrawing) {
				// In drawing mode, an inert placeholder with left and right borders takes the
				// paste button's slot and joins no list.
				makeBut_sm( indent,  list,  null, "", eOp.Empty_doNothing, Entity.Space, eOp_range.addCol, eOp_nav.none,
									mk_strs("", "", "", "", "", "", "", ""),
									onClk_doNothing, null, null).setBorderType(eBorderType.LeftRight, eBorderType.none, eBorderType.none, eBorderType.none);
			}
			else {
				// A fresh list keeps the paste button out of the insert buttons' group.
				MutEx_list = new List<MyRowStk>();
				// The header shows [Cmd] on Mac or iOS, [Ctrl] on Windows, and nothing on any
				// other platform.
				string headerOS_x = string.Format("Paste into a comment as text {0}", APP.isMAC || APP.isIOS ? "[Cmd]":APP.isWin ? "[Ctrl]":"");
				makeBut_sm( indent,  list,  MutEx_list, "", eOp.InsertRowIntoCmt, Entity.Insert, eOp_range.addCol, eOp_nav.skip,
										mk_strs( headerOS_x, "If set, terms or whole equations", "can be pasted into a comment.",
									"Note that terms in comments are", "not treated as equations.","", "", ""),
									onClk_oper, onArrow_doNothing, null);
			}
			// end of isDrawing optional partition

			makeBut_sm( indent,  list,  null, "", eOp.DeleteRow, Entity.Trash, eOp_range.addCol, eOp_nav.first,
								mk_strs( "Delete row(s)", "", "", "","","","",""),
								onClk_DeleteRow, null, null);
			// Like Delete, the Done button passes null for the list and so joins no group.
			makeBut_sm(indent, list, null, "", eOp.Done, Entity.But_Escape, eOp_range.addCol, eOp_nav.first,
								mk_strs("Close and clear", "all clipboards", "", "", "", "", "", ""),
								onClk_Done, null, null);
		}
	}

} // end of namespace
