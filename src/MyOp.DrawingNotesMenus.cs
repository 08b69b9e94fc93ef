/*
 * Builds the button layouts for three operation menus: drawing, notes and comment. Each builder
 * appends buttons to a MyArrayList<MyRowStk> and hands the finished list to
 * APP.DD__setOpMenu_List. A button with eOp_range.next_row starts a new row, and one with addCol
 * joins the current row. Most buttons also go into a second List<MyRowStk> passed as the third
 * argument, while spacer and copy buttons pass null there instead. The notes menu adds a fixed
 * block of paste buttons and then up to eight arrow/note pairs, with the count taken from
 * setupNotesFromSeq.
 */
using System.Collections.Generic;
using System.Linq;
using System.Media;
using System.Windows.Forms;
using System.Windows.Input;
using DebugStuff;
using TMA_Cloud;
using static DebugStuff.Global;
namespace FenvaTra
{
    public partial class MyOp : MyToolTip
    {
		#region get rows + menu

		/// <summary>
		/// Lays out the drawing menu: a grid of shape-insert buttons, a row of blank spacers, copy
		/// buttons, the shared insert buttons from setupButtons_Insert, and a final close button.
		/// </summary>
		public static void MakeOpMenu_drawing(string indent)
		{
			// The extended prefix is passed to every builder call below and to DD__setOpMenu_List,
			// so all entries made for this menu carry it.
			indent += "Drawing: ";

			// Each of the three menu builders clears this flag before it adds any buttons.
			APP.InsertRowIntoComment = false;
			var list1 = new MyArrayList<MyRowStk>();
			var list2 = new List<MyRowStk>();

			// Point uses next_row, so it opens the first row, and the following addCol buttons
			// join it until Rect_adj starts the second row.
			makeBut_sm(indent, list1, list2, "", eOp.shape_Point, Entity.Point, eOp_range.next_row, eOp_nav.none, mk_strs("Insert Point", "into drawing on touch"), onClk_oper, onArrow_oper);
			makeBut_sm(indent, list1, list2, "", eOp.shape_Ellipse, Entity.Ellipse_1, eOp_range.addCol, eOp_nav.none, mk_strs("Insert Ellipse", "into drawing on touch"), onClk_oper, onArrow_oper);
			makeBut_sm(indent, list1, list2, "", eOp.shape_Circle, Entity.Circle, eOp_range.addCol, eOp_nav.none, mk_strs("Insert Circle", "into drawing on touch"), onClk_oper, onArrow_oper);
			makeBut_sm(indent, list1, list2, "", eOp.shape_UnitCircle, Entity.UnitCircle, eOp_range.addCol, eOp_nav.none, mk_strs("Insert UnitCircle", "into drawing on touch"), onClk_oper, onArrow_oper);
			makeBut_sm(indent, list1, list2, "", eOp.shape_Arc, Entity.Arc, eOp_range.addCol, eOp_nav.none, mk_strs("Insert Arc", "into drawing on touch"), onClk_oper, onArrow_oper);
			makeBut_sm(indent, list1, list2, "", eOp.shape_Rectangle, Entity.Rectangle, eOp_range.addCol, eOp_nav.none, mk_strs("Insert Rectangle", "into drawing on touch"), onClk_oper, onArrow_oper);
			makeBut_sm(indent, list1, list2, "", eOp.shape_Square, Entity.Square, eOp_range.addCol, eOp_nav.none, mk_strs("Insert Square", "into drawing on touch"), onClk_oper, onArrow_oper);
			makeBut_sm(indent, list1, list2, "", eOp.shape_Tri_adj, Entity.Tri_adj, eOp_range.addCol, eOp_nav.none, mk_strs("Insert Tri_adj", "into drawing on touch"), onClk_oper, onArrow_oper);
			makeBut_sm(indent, list1, list2, "", eOp.shape_Rect_adj, Entity.Rect_Adj, eOp_range.next_row, eOp_nav.none, mk_strs("Insert Rect_adj", "into drawing on touch"), onClk_oper, onArrow_oper);
			makeBut_sm(indent, list1, list2, "", eOp.shape_Triangle_r, Entity.Triangle_r, eOp_range.addCol, eOp_nav.none, mk_strs("Insert Right Triangle", "into drawing on touch"), onClk_oper, onArrow_oper);
			// Last() is the Right Triangle button appended just above, so this help text belongs
			// to that button alone and not to the whole row.
			list1.Last().MyHelpString = "Select a shape and touch the drawing";
			makeBut_sm(indent, list1, list2, "", eOp.shape_Triangle_eq, Entity.Triangle_eq, eOp_range.addCol, eOp_nav.none, mk_strs("Insert Equalateral Triangle", "into drawing on touch"), onClk_oper, onArrow_oper);
			makeBut_sm(indent, list1, list2, "", eOp.shape_Line, Entity.Line, eOp_range.addCol, eOp_nav.none, mk_strs("Insert Line", "into drawing on touch"), onClk_oper, onArrow_oper);

			// A spacer cell: it is added only to list1 (null second list) and clicks do nothing,
			// so it takes up layout space without joining the shape group.
			makeBut_sm(indent, list1, null, "", eOp.Empty_doNothing, Entity.EmptySpace, eOp_range.addCol, eOp_nav.none, mk_strs("", ""), onClk_doNothing, onArrow_oper);
			makeBut_sm(indent, list1, list2, "", eOp.shape_Poly_Hex, Entity.Poly_Hex, eOp_range.addCol, eOp_nav.none, mk_strs("Insert Hexagon", "into drawing on touch"), onClk_oper, onArrow_oper);
			makeBut_sm(indent, list1, list2, "", eOp.shape_Poly_Pent, Entity.Poly_Pent, eOp_range.addCol, eOp_nav.none, mk_strs("Insert Pentagon", "into drawing on touch"), onClk_oper, onArrow_oper);
			makeBut_sm(indent, list1, list2, "", eOp.shape_Poly_Oct, Entity.Poly_Oct, eOp_range.addCol, eOp_nav.none, mk_strs("Insert Poly_Oct", "into drawing on touch"), onClk_oper, onArrow_oper);
			makeBut_sm(indent, list1, list2, "", eOp.shape_Grid, Entity.Grid, eOp_range.next_row, eOp_nav.none, mk_strs("Insert Grid", "into drawing on touch"), onClk_oper, onArrow_oper);

			makeBut_sm(indent, list1, list2, "", eOp.shape_NL, Entity.NumLine, eOp_range.addCol, eOp_nav.none, mk_strs("Insert Number Line", "into drawing on touch"), onClk_oper, onArrow_oper);
			makeBut_sm(indent, list1, list2, "", eOp.shape_FreeDraw, Entity.FreeDraw, eOp_range.addCol, eOp_nav.none, mk_strs("Insert FreeDraw shape", "into drawing on touch"), onClk_oper, onArrow_oper);
			// Attaches to the FreeDraw button, because it is the most recent entry in list1.
			list1.Last().MyHelpString = "Holding shift on touch leaves menu open";
			makeBut_sm(indent, list1, list2, "", eOp.shape_Equation, Entity.Equation, eOp_range.addCol, eOp_nav.none, mk_strs("Insert Equation", "into drawing on touch"), onClk_oper, onArrow_oper);
			makeBut_sm(indent, list1, list2, "", eOp.shape_Eq_deg, Entity.Eq_deg, eOp_range.addCol, eOp_nav.none, mk_strs("Insert text box with degrees", "into drawing on touch"), onClk_oper, onArrow_oper);
			makeBut_sm(indent, list1, list2, "", eOp.shape_Eq_rad, Entity.Eq_rad, eOp_range.addCol, eOp_nav.none, mk_strs("Insert text box with radians", "into drawing on touch"), onClk_oper, onArrow_oper);
			makeBut_sm(indent, list1, list2, "", eOp.shape_Eq_pts, Entity.Eq_pts, eOp_range.addCol, eOp_nav.none, mk_strs("Insert text box with point", "into drawing on touch"), onClk_oper, onArrow_oper);

			// Unlike its neighbours, the Image button passes no arrow handler and uses its own
			// click handler instead of onClk_oper.
			makeBut_sm(indent, list1, list2, "", eOp.shape_Image, Entity.Image, eOp_range.addCol, eOp_nav.none, mk_strs("Insert Image", "into drawing on touch"), onClk_GetImage);

			// Six blank cells, each with six empty tooltip lines; the first one starts a new row,
			// which pads the row ahead of the Circular Arc and Protractor buttons.
			makeBut_sm(indent, list1, null, "", eOp.Empty_doNothing, Entity.EmptySpace, eOp_range.next_row, eOp_nav.none, mk_strs("", "", "", "", "", ""), onClk_doNothing, onArrow_oper);
			makeBut_sm(indent, list1, null, "", eOp.Empty_doNothing, Entity.EmptySpace, eOp_range.addCol, eOp_nav.none, mk_strs("", "", "", "", "", ""), onClk_doNothing, onArrow_oper);
			makeBut_sm(indent, list1, null, "", eOp.Empty_doNothing, Entity.EmptySpace, eOp_range.addCol, eOp_nav.none, mk_strs("", "", "", "", "", ""), onClk_doNothing, onArrow_oper);
			makeBut_sm(indent, list1, null, "", eOp.Empty_doNothing, Entity.EmptySpace, eOp_range.addCol, eOp_nav.none, mk_strs("", "", "", "", "", ""), onClk_doNothing, onArrow_oper);
			makeBut_sm(indent, list1, null, "", eOp.Empty_doNothing, Entity.EmptySpace, eOp_range.addCol, eOp_nav.none, mk_strs("", "", "", "", "", ""), onClk_doNothing, onArrow_oper);
			makeBut_sm(indent, list1, null, "", eOp.Empty_doNothing, Entity.EmptySpace, eOp_range.addCol, eOp_nav.none, mk_strs("", "", "", "", "", ""), onClk_doNothing, onArrow_oper);

			makeBut_sm(indent, list1, list2, "", eOp.shape_Compass, Entity.ArcCircle, eOp_range.addCol, eOp_nav.none, mk_strs("Insert Circular Arc", "into drawing on touch"), onClk_oper, onArrow_oper);
			// Like the Image button, the Protractor has its own click handler and no arrow
			// handler.
			makeBut_sm(indent, list1, list2, "", eOp.shape_Protractor, Entity.Protractor, eOp_range.addCol, eOp_nav.none, mk_strs("Insert Protractor", "into drawing on touch"), onClk_Protractor);
			// The two copy buttons use eOp_nav.skip and stay out of list2, so they are kept apart
			// from the shape group.
			makeBut_mid(indent, list1, null, "", eOp.CopyDrawing, Entity.But_FileCopy, eOp_range.next_row, eOp_nav.skip, "", mk_strs("Copy the whole drawing", "for pasting"), onClk_CopyDrawing, onArrow_oper);
			makeBut_mid(indent, list1, null, "", eOp.CopySelection, Entity.But_FileCopy, eOp_range.addCol, eOp_nav.skip, "", mk_strs("Copy selected terms for ", "insert into drawing on touch"), onClk_CopySelection, onArrow_oper);


			// A fresh list keeps the insert buttons out of the shape group built above; it is
			// passed by ref, so setupButtons_Insert may replace the list it receives.
			list2 = new List<MyRowStk>();
			setupButtons_Insert(indent, list1, ref list2, true);
			// Comment_2 has no entity or tooltip and starts its own row, directly before the close
			// button.
			makeBut(indent, list1, null, "", eOp.Comment_2, null, eOp_range.next_row, eOp_nav.skip, "", mk_strs(), onClk_doNothing);

			// The close button reuses the copy handler and copy icon; its eOp.Close value and its
			// tooltip are what set it apart from CopyDrawing.
			makeBut(indent, list1, null, "", eOp.Close, Entity.But_FileCopy, eOp_range.addCol, eOp_nav.skip, "", mk_strs("Copy the whole drawing", "for pasting, and close"), onClk_CopyDrawing, onArrow_oper);



			APP.DD__setOpMenu_List(indent, list1);
		}

		/// <summary>
		/// Builds the notes menu from the shared do_notes_buttons layout, so it shows the same note
		/// buttons that do_notes_buttons gives any other caller.
		/// </summary>
		public static void MakeOpMenu_notes(string indent)
		{
			indent += "Notes: ";

			APP.InsertRowIntoComment = false;
			var list1 = new MyArrayList<MyRowStk>();
			MyOp.do_notes_buttons(indent, list1);
			APP.DD__setOpMenu_List(indent, list1);
		}

		/// <summary>
		/// Delegates to setupNotesFromSeq with null as the second argument; do_notes_buttons uses
		/// the result to decide how many arrow/note pairs to append.
		/// </summary>
		public static int getRowsNeeded(string indent)
		{
			return setupNotesFromSeq(indent, null);
		}

		/// <summary>
		/// Appends sixteen paste buttons, Note_9 to Note_24, that alternate next_row and addCol,
		/// giving eight rows of two. These all share one list2 and onClk_pasteNote. The arrow/note
		/// pairs then follow.
		/// </summary>
		public static void do_notes_buttons(string indent, MyArrayList<MyRowStk> list)
		{
			var list2 = new List<MyRowStk>();
			makeBut_p75(indent, list, list2, "", eOp.Note_9, null, eOp_range.next_row, eOp_nav.first, mk_strs("Touch to paste at the point", "that right-clicked."), onClk_pasteNote);
			makeBut_p75(indent, list, list2, "", eOp.Note_10, null, eOp_range.addCol, eOp_nav.first, mk_strs("Touch to paste at the point", "that right-clicked."), onClk_pasteNote);
			makeBut_p75(indent, list, list2, "", eOp.Note_11, null, eOp_range.next_row, eOp_nav.first, mk_strs("Touch to paste at the point", "that right-clicked."), onClk_pasteNote);
			makeBut_p75(indent, list, list2, "", eOp.Note_12, null, eOp_range.addCol, eOp_nav.first, mk_strs("Touch to paste at the point", "that right-clicked."), onClk_pasteNote);
			makeBut_p75(indent, list, list2, "", eOp.Note_13, null, eOp_range.next_row, eOp_nav.first, mk_strs("Touch to paste at the point", "that right-clicked."), onClk_pasteNote);
			makeBut_p75(indent, list, list2, "", eOp.Note_14, null, eOp_range.addCol, eOp_nav.first, mk_strs("Touch to paste at the point", "that right-clicked."), onClk_pasteNote);
			makeBut_p75(indent, list, list2, "", eOp.Note_15, null, eOp_range.next_row, eOp_nav.first, mk_strs("Touch to paste at the point", "that right-clicked."), onClk_pasteNote);
			makeBut_p75(indent, list, list2, "", eOp.Note_16, null, eOp_range.addCol, eOp_nav.first, mk_strs("Touch to paste at the point", "that right-clicked."), onClk_pasteNote);
			makeBut_p75(indent, list, list2, "", eOp.Note_17, null, eOp_range.next_row, eOp_nav.first, mk_strs("Touch to paste at the point", "that right-clicked."), onClk_pasteNote);
			makeBut_p75(indent, list, list2, "", eOp.Note_18, null, eOp_range.addCol, eOp_nav.first, mk_strs("Touch to paste at the point", "that right-clicked."), onClk_pasteNote);
			makeBut_p75(indent, list, list2, "", eOp.Note_19, null, eOp_range.next_row, eOp_nav.first, mk_strs("Touch to paste at the point", "that right-clicked."), onClk_pasteNote);
			makeBut_p75(indent, list, list2, "", eOp.Note_20, null, eOp_range.addCol, eOp_nav.first, mk_strs("Touch to paste at the point", "that right-clicked."), onClk_pasteNote);
			makeBut_p75(indent, list, list2, "", eOp.Note_21, null, eOp_range.next_row, eOp_nav.first, mk_strs("Touch to paste at the point", "that right-clicked."), onClk_pasteNote);
			makeBut_p75(indent, list, list2, "", eOp.Note_22, null, eOp_range.addCol, eOp_nav.first, mk_strs("Touch to paste at the point", "that right-clicked."), onClk_pasteNote);
			makeBut_p75(indent, list, list2, "", eOp.Note_23, null, eOp_range.next_row, eOp_nav.first, mk_strs("Touch to paste at the point", "that right-clicked."), onClk_pasteNote);
			makeBut_p75(indent, list, list2, "", eOp.Note_24, null, eOp_range.addCol, eOp_nav.first, mk_strs("Touch to paste at the point", "that right-clicked."), onClk_pasteNote);



			// The chain of checks adds one pair per row needed. For example, 3 adds pairs 1, 2 and
			// 3 and returns at the third check, while 0 adds none. Any value outside 0 to 7,
			// including a negative one, passes every check and adds all eight pairs.
			int rowsNeeded = MyOp.getRowsNeeded(indent);
			if (rowsNeeded == 0)
				return;

			setupButtons_NotePair(indent, list, ref list2, eOp.NoteArrow_1, eOp.Note_1);
			if (rowsNeeded == 1)
				return;

			setupButtons_NotePair(indent, list, ref list2, eOp.NoteArrow_2, eOp.Note_2);
			if (rowsNeeded == 2)
				return;

			setupButtons_NotePair(indent, list, ref list2, eOp.NoteArrow_3, eOp.Note_3);
			if (rowsNeeded == 3)
				return;

			setupButtons_NotePair(indent, list, ref list2, eOp.NoteArrow_4, eOp.Note_4);
			if (rowsNeeded == 4)
				return;

			setupButtons_NotePair(indent, list, ref list2, eOp.NoteArrow_5, eOp.Note_5);
			if (rowsNeeded == 5)
				return;

			setupButtons_NotePair(indent, list, ref list2, eOp.NoteArrow_6, eOp.Note_6);
			if (rowsNeeded == 6)
				return;

			setupButtons_NotePair(indent, list, ref list2, eOp.NoteArrow_7, eOp.Note_7);
			if (rowsNeeded == 7)
				return;

			setupButtons_NotePair(indent, list, ref list2, eOp.NoteArrow_8, eOp.Note_8);
		}

		/// <summary>
		/// Adds one row: a small arrow button that opens the row, followed by a 1.5-width paste
		/// button in the same row. Both go into MutEx_list and share the same tooltips and
		/// eOp_nav.first.
		/// </summary>
		public static void setupButtons_NotePair(string indent, MyArrayList<MyRowStk> list, ref List<MyRowStk> MutEx_list, eOp arrow, eOp note)
		{
			// This tooltip array is shared by both buttons of the pair.
			string[] toolTips = MyForms.createToolTips(
				"This note is created based on previous",
				"use of the Equation\'s Context Menu modifications.",
				"Clicking the arrow, if visible, will insert ",
				"an arrow to reference the source of the",
				"terms in the comment"
				);

			// The arrow button gets onClk_noteArrow plus the shared arrow handler, while its
			// partner gets only onClk_pasteNote.
			var stk = makeBut_sm(indent, list, MutEx_list, "", arrow, Entity.LineNote_ArrowStart, eOp_range.next_row, eOp_nav.first, toolTips, onClk_noteArrow, onArrow_oper);
			makeBut_1p5(indent, list, MutEx_list, "", note, null, eOp_range.addCol, eOp_nav.first, toolTips, onClk_pasteNote);
		}

		/// <summary>
		/// Lays out the comment menu. First it pushes the current comment XML to the clipboard,
		/// then it adds a preview button, the shared insert buttons, three justify buttons and a
		/// row of bordered spacers.
		/// </summary>
		public static void MakeOpMenu_comment(string indent)
		{
			indent += "Comment: ";

			APP.InsertRowIntoComment = false;
			var list = new MyArrayList<MyRowStk>();

			var list2 = new List<MyRowStk>();

			// The same comment XML feeds both the clipboard call and the preview button below.
			string xml = APP.DD__CmtXml;
			string txt = Global.Get_SysClipboard(indent);
			string xml2 = Global.ParseWords_toXml(indent, txt);
			// The row flag falls back to false when no tooltip menu exists, which avoids a null
			// dereference. The XML is sent twice: once wrapped by build_EqRowCmt with two ML.mo
			// tokens, and once wrapped in an mrow.
			APP.setClipBoard_Cmt_xml(indent, 
				APP.DD__TT_OpMenu != null ? APP.DD__TT_OpMenu.isTT_InsertRowIntoCmt : false,
				CloudML.build_EqRowCmt(ML.mo("A", "") + ML.mo("1", ""), xml),
				ML.mrow_wrapper(xml, "")
				);
			// first_row places this preview button at the top, and the XML is its content.
			// Clicking it does nothing.
			makeBut(indent, list, list2, xml, eOp.Comment, null, eOp_range.first_row, eOp_nav.none, "Selection to be pasted", mk_strs(), onClk_doNothing);

			// Passing false here, where the drawing menu passes true, selects a different
			// setupButtons_Insert layout. list2 is shared with the preview button.
			setupButtons_Insert(indent, list, ref list2, false);

			// The three justify buttons share onClk_Justify, so the handler must tell them apart
			// by their eOp value.
			makeBut_sm(indent, list, null, "", eOp.JustifyLeft,   Entity.JustifyLeft  , eOp_range.next_row, eOp_nav.none, mk_strs("Left Justify"), onClk_Justify);
			makeBut_sm(indent, list, null, "", eOp.JustifyRight,  Entity.JustifyRight , eOp_range.addCol, eOp_nav.none, mk_strs("Right Justify"), onClk_Justify);
			makeBut_sm(indent, list, null, "", eOp.JustifyCenter, Entity.JustifyCenter, eOp_range.addCol, eOp_nav.none, mk_strs("Center Justify"), onClk_Justify);

			// Each of these five spacers is given only a left border via the chained setBorderType
			// call, which draws a divider line at the left of every blank cell.
			makeBut_sm(indent, list, null, "", eOp.Empty_doNothing, Entity.Space, eOp_range.addCol, eOp_nav.none, mk_strs("", "", "", "", "", ""), onClk_doNothing)
				.setBorderType(eBorderType.Left, eBorderType.none, eBorderType.none, eBorderType.none);

			makeBut_sm(indent, list, null, "", eOp.Empty_doNothing, Entity.Space, eOp_range.addCol, eOp_nav.none, mk_strs("", "", "", "", "", ""), onClk_doNothing)
				.setBorderType(eBorderType.Left, eBorderType.none, eBorderType.none, eBorderType.none);
			makeBut_sm(indent, list, null, "", eOp.Empty_doNothing, Entity.Space, eOp_range.addCol, eOp_nav.none, mk_strs("", "", "", "", "", ""), onClk_doNothing)
				.setBorderType(eBorderType.Left, eBorderType.none, eBorderType.none, eBorderType.none);
			makeBut_sm(indent, list, null, "", eOp.Empty_doNothing, Entity.Space, eOp_range.addCol, eOp_nav.none, mk_strs("", "", "", "", "", ""), onClk_doNothing)
				.setBorderType(eBorderType.Left, eBorderType.none, eBorderType.none, eBorderType.none);
			makeBut_sm(indent, list, null, "", eOp.Empty_doNothing, Entity.Space, eOp_range.addCol, eOp_nav.none, mk_strs("", "", "", "", "", ""), onClk_doNothing)
				.setBorderType(eBorderType.Left, eBorderType.none, eBorderType.none, eBorderType.none);



			// The finished list replaces the menu through the same call that the drawing and notes
			// builders use.
			APP.DD__setOpMenu_List(indent, list);
		}

		#endregion
    }
}
