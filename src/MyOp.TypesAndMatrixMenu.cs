/*
 * Declares the enums and small holder types that MyOp's operation menus use, and builds two menus:
 * the matrix menu and the startup menu. Each builder appends buttons one call at a time with
 * makeBut, makeBut_sm or makeBut_mid, so the call order is the order the row stacks land in
 * rowStkList. Each call passes an eOp, an eOp_range, an eOp_nav, click and arrow handlers, and
 * sometimes a seqs list that buttons share as a group. Once every button is built, the finished
 * list goes to DD__setOpMenu_List. The matrix builder then also resets the copied flags on the
 * current source row.
 */
using System;
using System.Collections.Generic;


using APP = FenvaTra.APP;
using static FenvaTra.APP;
using System.Windows.Forms;
using static DebugStuff.Global;

using DD = DebugStuff.MyDebug;


namespace FenvaTra {
	public partial class MyOp : MyToolTip {
		/// <summary>
		/// Size choices for menu buttons. The members have implicit values in declaration order,
		/// starting with eNormal at 0.
		/// </summary>
		public enum eButtonSize {
			eNormal,
			eMid,
			eSmall,
			e3Qtr,
			e1p5,
			ep75
		};

		/// <summary>
		/// Data carried by one menu button: its row stack, label, xml fragment, operation, and
		/// source and destination bases. Each instance also gets a sequence number, which namedPtr
		/// uses to tell instances apart in debug output.
		/// </summary>
		public class OpMenuBut_Stuff {
			public MyRowStk rs;
			public String row_label;
			String ___xml;
			public String misc;
			public eOp tt_row;
			MyBase __sourceMB;
			public MyBase __destMB;
			/// <summary>
			/// The getter returns the stored fragment as it is, valid or not, and the setter stores
			/// the incoming value unchanged.
			/// </summary>
			public String xml {
				get {
					if (isValid(___xml)) {
						Boolean bl = ___xml.Contains(kNot_A_Number_xml);
					}

					return ___xml;
				}
				set {
					Boolean bl = isValid(value);
					___xml = value;
				}
			}
			/// <summary>
			/// Assigning null is ignored and the previous base is kept, so this property can never
			/// clear the field. The public __destMB field below it has no such guard.
			/// </summary>
			public MyBase sourceMB {
				get { return __sourceMB; }
				set { if (!(value == null)) { __sourceMB = value; } }
			}
			public MyBase destMB {
				get { return __destMB; }
				set { if (!(value == null)) { __destMB = value; } }
			}
			/// <summary>
			/// Built from this instance's sequence number with the prefix "RSStuff_", so two
			/// instances never share a name.
			/// </summary>
			public String namedPtr { get { return AddLeading_Hex("RSStuff_", myInstance); } }
			private static int instanceCnt = 1;
			/// <summary>
			/// Each new instance takes the current counter value and then increments it, so the
			/// first instance gets 1, the second 2, and so on.
			/// </summary>
			private int myInstance = instanceCnt++;

			/// <summary>
			/// rs is dereferenced directly, so it must be set before this is called; sourceMB and
			/// destMB may be null because they use ?. here.
			/// </summary>
			public override String ToString() {
				return sprintf("{0}   '{1}'   tt_row: {2}   {3}   source: {4}   dest: {5}    xml: '{6}' "
					, namedPtr, row_label, tt_row, rs.namedPtr, sourceMB?.namedPtr, destMB?.namedPtr, xml);
			}

			/// <summary>
			/// The stored xml has every "my_row_note" element stripped by ML.RemoveElement. The
			/// assertion checks the raw argument, and only when it is non-null: callers must pass a
			/// fragment that does not begin at the "&lt;my_cell" level.
			/// </summary>
			public OpMenuBut_Stuff(String note, String _xml, MyOp.eOp _tt_row, MyRowStk _rs) {
				this.row_label = note;
				tt_row = _tt_row;
				xml = ML.RemoveElement("", _xml, "my_row_note");
				rs = _rs;
				if (_xml != null) {
					DD.DoAssert(!_xml.StartsWith("<my_cell"), "never include the cell in this");
				}
			}
		}

		public static int instance = 1;

		public static MyArrayList<OpMenuSequence> SeqList = new MyArrayList<OpMenuSequence>();
		public static String kUnkownLabel = "Unknown eTT_row";
		static Boolean kNotShifted = false;
		static Boolean showHelp = false;

		public static MyLinkedList<MyBase> OpMenus_MultiRow_List = new MyLinkedList<MyBase>("OpMenus_MultiRow_List");

		/// <summary>
		/// Every operation a menu button can carry; each makeBut call takes one. The values are
		/// implicit and sequential from none = 0, so inserting a member shifts the number of every
		/// member after it.
		/// </summary>
		public enum eOp {
			none,

			separator,
			SquaredTitle,
			Comment,

			Equation,
			Equation_lt,
			Equation_rt,
			Equation_row,
			Equation_calc,
			Equation_calced,

			Note_1,
			Note_2,
			Note_3,
			Note_4,
			Note_5,
			Note_6,
			Note_7,
			Note_8,
			Note_9,
			Note_10,
			Note_11,
			Note_12,
			Note_13,
			Note_14,
			Note_15,
			Note_16,
			Note_17,
			Note_18,
			Note_19,
			Note_20,
			Note_21,
			Note_22,
			Note_23,
			Note_24,
			Note_25,
			Note_26,

			NoteArrow_1,
			NoteArrow_2,
			NoteArrow_3,
			NoteArrow_4,
			NoteArrow_5,
			NoteArrow_6,
			NoteArrow_7,
			NoteArrow_8,

			ExtraButtons,

			Highlight,
			ColorFont_1,
			ColorFont_2,
			ColorFont_3,
			ColorFont_4,
			ColorFont_def,
			ColorSelection,

			WithParens,
			RemoveParens,
			WithBrackets,
			WithBraces,

			Reduce_Sqrt,
			Reduce_Frac,
			Frac_overBox,
			Frac_ones,
			Paren_Minus,

			Cursor,
			Calculator,
			Scientific,

			SigFigs_plus,
			SigFigs_minus,

			Matrix,
			Matrix_ID,
			Matrix_Brackets,
			Matrix_Braces,
			Matrix_Bars,
			Matrix_Parens,
			Matrix_Left,
			Matrix_Right,
			Matrix_Top,
			Matrix_Bottom,
			Matrix_2x1,
			Matrix_3x1,
			Matrix_2x2,
			Matrix_3x3,
			Matrix_4x4,
			Matrix_RxC,

			ReplaceSel,
			ReplaceSelRedline,
			SelReplaceTarget,

			InsertRowIntoCmt,
			InsertIntoRowNote,
			Empty_doNothing,
			Add,
			PlusMinus,
			AddRight,
			Sub,
			Move,
			Mult,
			Frac_1_over,
			Sqrt,
			Square,
			SquarePar,
			InsertRow,
			Insert,

			Comment_1,
			Comment_2,
			Comment_3,
			Comment_4,
			Button_0,
			Button_1,
			Button_2,
			Button_3,
			Button_4,
			Button_5,
			Button_6,
			Button_7,
			Button_8,

			DeleteCmt,
			DeleteRow,
			DeleteDrawing,
			CopyDrawing,
			CopySelection,
			Copy,
			Cut,
			Delete,

			ExtPaste,

			Draw_Bracket_bot,
			Draw_Bracket_top,
			Draw_Ellipse,
			ClearCell,
			Matrix_Add,
			Matrix_Mult,
			Matrix_Scale,
			AboveBelow,

			NewRowCmtAbove,
			NewRowCmt,
			NewRowAbove,
			NewRowBelow,
			NewDrawing,
			NewSection,
			JustifyLeft,
			JustifyRight,
			JustifyCenter,
			SwapSides,
			RemoveRedLine,

			MatrixMenu,

			shape_Line,
			shape_Circle,
			shape_UnitCircle,
			shape_Ellipse,
			shape_Arc,
			shape_Compass,
			shape_Protractor,
			shape_Image,
			shape_Point,
			shape_Rectangle,
			shape_Square,
			shape_Triangle_r,
			shape_Triangle_eq,
			shape_Tri_adj,
			shape_Angle_adj,
			shape_Rect_adj,
			shape_Poly_Hex,
			shape_Poly_Pent,
			shape_Poly_Oct,
			shape_FreeDraw,
			shape_Grid_noLbl,
			shape_NL_noLbl,
			shape_Grid,
			shape_NL,
			shape_Equation,
			shape_Eq_deg,
			shape_Eq_rad,
			shape_Eq_pts,
			shape_Red,
			shape_Green,
			shape_Blue,
			shape_Black,
			shape_ScaleIn,
			shape_ScaleOut,

			Escape,

			DoIt,
			Yes,

			Close,
			Done,

			PasteNote,
			CopyRow,
			Help,
		};

		/// <summary>
		/// Passed with every button built below. first_row is used only for the first button of a
		/// menu, next_row for buttons that begin a row, and addCol for buttons that follow on the
		/// same row.
		/// </summary>
		public enum eOp_range {
			none,
			first_row,
			next_row,
			addCol
		};

		/// <summary>
		/// The navigation tag given to each button. skip is used on separators, comment rows and
		/// several matrix buttons, and first on the DeleteRow button.
		/// </summary>
		public enum eOp_nav {
			none,
			first,
			last,
			skip
		};

		public enum eTouchType {
			setup,
			enterKey,
			spaceKey,
			touchUp,
			arrow
		};

		/// <summary>
		/// Reasons a menu can be opened for. The trailing comments on some members name the menu
		/// choice they come from.
		/// </summary>
		public  enum eOMReason {
			none,
			drawing,
			selection,
			selection_key,
			selection_full,
			matrix,
			startup,                   // 'MakeANewMatrix'
			cell_lt_full,			// from menu: both
			cell_rt_full,			// from menu: both
			row_full,				// from menu: both
			cell_lt,
			cell_rt,
			row,					// from menu: selection
			notes,					// long menu for viewing notes
			comment,				// short one for header row text
			insert,					// from menu: when at the top level
		};

		/// <summary>
		/// Pairs an operation with a flag that says whether it is active.
		/// </summary>
		public class SaveOpState {
			public Boolean active;
			public eOp theOp;

			public SaveOpState(eOp _theOp, Boolean _active) {
				theOp = _theOp;
				active = _active;
			}
		};

		/// <summary>
		/// Holds 38 operations, listed in an order that is not the enum's own, for example
		/// Paren_Minus sits right after WithParens. ColorFont_def and Move are among the members
		/// left out.
		/// </summary>
		public static eOp[] opsOnReopen =
			   new eOp[] {
				eOp.Equation,
				eOp.Equation_lt,
				eOp.Equation_rt,
				eOp.Equation_row,
				eOp.Equation_calc,
				eOp.Equation_calced,
				eOp.Highlight,
				eOp.ColorFont_1,
				eOp.ColorFont_2,
				eOp.ColorFont_3,
				eOp.ColorFont_4,
				eOp.ColorSelection,
				eOp.WithParens,
				eOp.Paren_Minus,
				eOp.RemoveParens,
				eOp.WithBrackets,
				eOp.WithBraces,
				eOp.Reduce_Sqrt,
				eOp.Reduce_Frac,
				eOp.Frac_overBox,
				eOp.Frac_ones,
				eOp.Cursor,
				eOp.ReplaceSel,
				eOp.ReplaceSelRedline,
				eOp.SelReplaceTarget,
				eOp.InsertRowIntoCmt,
				eOp.Add,
				eOp.AddRight,
				eOp.Sub,
				eOp.PlusMinus,
				eOp.Mult,
				eOp.Frac_1_over,
				eOp.Sqrt,
				eOp.Square,
				eOp.SquarePar,
				eOp.InsertRow,
				eOp.Insert,
				eOp.RemoveRedLine};

		/// <summary>
		/// Starts true; calcMode_DecDigits starts from the library default kDef_DecimalDigits.
		/// </summary>
		public static Boolean calc_first_time = true;
		public static int calcMode_DecDigits = kDef_DecimalDigits;

		/// <summary>
		/// Builds the matrix menu. The indent gains the prefix "Matrix: " for debug prints, and
		/// InsertRowIntoComment is cleared before any button is made.
		/// </summary>
		public static void MakeOpMenu_matrix(String indent) {
			indent = indent + "Matrix: ";
			InsertRowIntoComment = false;

			MyArrayList<MyRowStk> rowStkList = new MyArrayList<MyRowStk>();
			List<MyRowStk> seqs = new List<MyRowStk>();

			DD.DPrint(sprintf("{0} load add/sub/mult.... menu for row", indent));

			// Only this first button uses first_row. It goes into the initial seqs list and
			// carries the note "From selection, modified for paste".
			makeBut(indent, rowStkList, seqs,
					"",
					MyOp.eOp.Equation, null, MyOp.eOp_range.first_row
					, MyOp.eOp_nav.skip, "From selection, modified for paste",
					mk_strs("", "", "", "", "", "", "", ""), onClk_eq,
					null, null);

			// A fresh seqs list starts a new group, so Sub and Add share one group that is
			// separate from the Equation button.
			seqs = new List<MyRowStk>();
			MyOp.makeBut_sm(indent, rowStkList, seqs,
					"",
					MyOp.eOp.Sub, Entity.Minus, MyOp.eOp_range.next_row
					, MyOp.eOp_nav.none,
					mk_strs("", "", "", "", "", "", "", ""), onClk_oper,
					onArrow_oper, null);
			// This relies on makeBut_sm having just appended the Sub row stack as the last
			// element, so the help text lands on Sub.
			rowStkList.Last().MyHelpString =
				"These modify the matrix above for paste    ";

			MyOp.makeBut_sm(indent, rowStkList, seqs,
					"",
					MyOp.eOp.Add, Entity.Plus, MyOp.eOp_range.addCol,
					MyOp.eOp_nav.none,
					mk_strs("", "", "", "", "", "", "", ""), onClk_oper,
					onArrow_oper, null);

			// The four border buttons (brackets, braces, bars, parens) share one group and one
			// click handler, onClk_oper_matrix_border. Only the first is built here; the other
			// three add columns beside it.
			seqs = new List<MyRowStk>();
			MyOp.makeBut_sm(indent, rowStkList, seqs,
					   "",
					   MyOp.eOp.Matrix_Brackets, Entity.AddBrackets,
					  MyOp.eOp_range.addCol, MyOp.eOp_nav.none,
					   mk_strs("", "", "", "", "", "", "", ""), onClk_oper_matrix_border,
					   onArrow_oper, null);
			MyOp.makeBut_sm(indent, rowStkList, seqs,
					   "",
					   MyOp.eOp.Matrix_Braces, Entity.AddBraces,
					  MyOp.eOp_range.addCol, MyOp.eOp_nav.none,
					   mk_strs("", "", "", "", "", "", "", ""), onClk_oper_matrix_border,
					   onArrow_oper, null);
			MyOp.makeBut_sm(indent, rowStkList, seqs,
					   "",
					   MyOp.eOp.Matrix_Bars, Entity.AddBars,
					  MyOp.eOp_range.addCol, MyOp.eOp_nav.none,
				   mk_strs("", "", "", "", "", "", "", ""), onClk_oper_matrix_border,
				   onArrow_oper, null);

			MyOp.makeBut_sm(indent, rowStkList, seqs,
					   "",
					   MyOp.eOp.Matrix_Parens, Entity.AddParensMatrix,
					  MyOp.eOp_range.addCol, MyOp.eOp_nav.none,
				   mk_strs("", "", "", "", "", "", "", ""), onClk_oper_matrix_border,
				   onArrow_oper, null);

			// AddRight and Matrix_ID each get a group of their own.
			seqs = new List<MyRowStk>();
			MyOp.makeBut_sm(indent, rowStkList, seqs,
					"",
					MyOp.eOp.AddRight, Entity.Plus, MyOp.eOp_range.addCol
				  , MyOp.eOp_nav.none,
					mk_strs("", "", "", "", "", "", "", ""), onClk_oper,
					onArrow_oper, null);

			seqs = new List<MyRowStk>();
			MyOp.makeBut_sm(indent, rowStkList, seqs,
					"",
					MyOp.eOp.Matrix_ID, Entity.Matrix_ID, MyOp.eOp_range.addCol
				  , MyOp.eOp_nav.none,
					mk_strs("", "", "", "", "", "", "", ""), onClk_oper,
					onArrow_oper, null);

			// The fixed sizes 2x1, 3x1, 2x2, 3x3 and 4x4 share one group: 2x1 starts the row and
			// the others use addCol. All of them use nav skip.
			seqs = new List<MyRowStk>();
			MyOp.makeBut_sm(indent, rowStkList, seqs,
					"",
					MyOp.eOp.Matrix_2x1, Entity.Matrix_2x1, MyOp.eOp_range.next_row
				  , MyOp.eOp_nav.skip,
					mk_strs("", "", "", "", "", "", "", ""), onClk_oper_matrix,
					onArrow_oper, null);

			MyOp.makeBut_sm(indent, rowStkList, seqs,
					"",
					MyOp.eOp.Matrix_3x1, Entity.Matrix_3x1, MyOp.eOp_range.addCol
				  , MyOp.eOp_nav.skip,
					mk_strs("", "", "", "", "", "", "", ""), onClk_oper_matrix,
					onArrow_oper, null);

			MyOp.makeBut_sm(indent, rowStkList, seqs,
					"",
					MyOp.eOp.Matrix_2x2, Entity.Matrix_2x2, MyOp.eOp_range.addCol
				  , MyOp.eOp_nav.skip,
					mk_strs("", "", "", "", "", "", "", ""), onClk_oper_matrix,
					onArrow_oper, null);

			MyOp.makeBut_sm(indent, rowStkList, seqs,
					"",
					MyOp.eOp.Matrix_3x3, Entity.Matrix_3x3, MyOp.eOp_range.addCol
				  , MyOp.eOp_nav.skip,
					mk_strs("", "", "", "", "", "", "", ""), onClk_oper_matrix,
					onArrow_oper, null);

			MyOp.makeBut_sm(indent, rowStkList, seqs,
				   "",
				   MyOp.eOp.Matrix_4x4, Entity.Matrix_4x4, MyOp.eOp_range.addCol
				 , MyOp.eOp_nav.skip,
				   mk_strs("", "", "", "", "", "", "", ""), onClk_oper_matrix,
				   onArrow_oper, null);

			// The free-size button shares the size group but uses onClk_R_C instead of
			// onClk_oper_matrix, and its row stack is kept in rsMatrix_RxC.
			rsMatrix_RxC = MyOp.makeBut_sm(indent, rowStkList, seqs,
				   "",
				   MyOp.eOp.Matrix_RxC, Entity.Matrix_RxC, MyOp.eOp_range.addCol
				 , MyOp.eOp_nav.skip,
				   mk_strs("", "", "", "", "", "", "", ""), onClk_R_C,
				   onArrow_oper, null);

			// Left, Right, Cursor and DoIt pass null in place of a group list, so they belong to
			// no shared group.
			seqs = new List<MyRowStk>();
			MyOp.makeBut_mid(indent, rowStkList, null,
					"",
					MyOp.eOp.Matrix_Left, Entity.Space, MyOp.eOp_range.next_row
				  , MyOp.eOp_nav.skip,
					"", mk_strs("", "", "", "", "", "", "", ""), onClk_oper,
					onArrow_oper, null);
			MyOp.makeBut_mid(indent, rowStkList, null,
				"",
				eOp.Matrix_Right, Entity.Space, eOp_range.addCol
			  , eOp_nav.skip,
				"", mk_strs("", "", "", "", "", "", "", ""), onClk_oper,
				onArrow_oper, null);

			// Cursor and DoIt pass null for the arrow handler, unlike the operator buttons above,
			// which use onArrow_oper.
			MyOp.makeBut_mid(indent, rowStkList, null,
					"",
					MyOp.eOp.Cursor, Entity.Cursor, MyOp.eOp_range.next_row
				  , MyOp.eOp_nav.skip,
					"", mk_strs("", "", "", "", "", "", "", ""), onClk_oper_cursor,
					null, null);

			MyOp.makeBut_mid(indent, rowStkList, null,
					"",
					MyOp.eOp.DoIt, Entity.Enter, MyOp.eOp_range.addCol
				  , MyOp.eOp_nav.skip,
					"", mk_strs("", "", "", "", "", "", "", ""), onClk_DoIt,
					null, null);

			seqs = new List<MyRowStk>();
			// The separator gets do-nothing handlers for both click and arrow, so it starts its
			// own row without acting.
			MyOp.makeBut(indent, rowStkList, null,
					"",
					MyOp.eOp.separator, null, MyOp.eOp_range.next_row
				  , MyOp.eOp_nav.skip,
					"", mk_strs("", "", "", "", "", "", "", ""), onClk_doNothing,
					onArrow_doNothing, null);

			// DeleteRow and Done share the group created just above. DeleteRow is the only button
			// in this menu with nav first.
			MyOp.makeBut_mid(indent, rowStkList, seqs,
					"",
					MyOp.eOp.DeleteRow, Entity.Trash, MyOp.eOp_range.next_row
				  , eOp_nav.first,
					"Delete row(s) || Close thmenu",
					mk_strs("", "", "", "", "", "", "", ""), onClk_DeleteRow,
					null, null);

			MyOp.makeBut_mid(indent, rowStkList, seqs,
					"",
					MyOp.eOp.Done, Entity.But_Escape, MyOp.eOp_range.addCol
				  , eOp_nav.none,
					"",
					mk_strs("", "", "", "", "", "", "", ""), onClk_Done,
					null, null);
			// Three comment rows follow, each on its own row with a do-nothing click handler and
			// nav skip.
			makeBut(indent, rowStkList, null,
					"",
					MyOp.eOp.Comment_1, null, MyOp.eOp_range.next_row
				  , eOp_nav.skip, "",
					mk_strs("", "", "", "", "", "", "", ""), onClk_doNothing,
					null, null);
			makeBut(indent, rowStkList, null,
					"",
					MyOp.eOp.Comment_2, null, MyOp.eOp_range.next_row
				  , eOp_nav.skip, "",
					mk_strs("", "", "", "", "", "", "", ""), onClk_doNothing,
					null, null);
			makeBut(indent, rowStkList, null,
					"",
					MyOp.eOp.Comment_3, null, MyOp.eOp_range.next_row
				  , eOp_nav.skip, "",
					mk_strs("", "", "", "", "", "", "", ""), onClk_doNothing,
					null, null);

			// Runs only after every button exists, so the list handed over is complete and in
			// build order.
			DD__setOpMenu_List(indent, rowStkList);

			// The order matters here. The recursive clear on the row runs first so that the later
			// recursive sets on each cell are not undone. The final plain clears then unflag the
			// row and both cells themselves, while what lies below the cells stays flagged. A
			// missing cell is skipped by ?.
			MyEqRow eqRow = DD__Source.EqRow;
			if (eqRow != null) {
				eqRow.clrIsCopied_recur(indent, true);
				eqRow.LeftCell?.setIsCopied_recur(indent, true);
				eqRow.RightCell?.setIsCopied_recur(indent, true);
				eqRow.LeftCell?.clrIsCopied();
				eqRow.RightCell?.clrIsCopied();
				eqRow.clrIsCopied();
			}
		}


		/// <summary>
		/// Builds the startup menu with the same "Matrix: " indent prefix. The layout is a comment
		/// row, a separator, Button_0 through Button_8 on separate rows, and a closing separator.
		/// It skips the source-row flag reset done by the matrix builder.
		/// </summary>
		public static void MakeOpMenu_StartUp(String indent) {
			indent = indent + "Matrix: ";
			InsertRowIntoComment = false;

			MyArrayList<MyRowStk> rowStkList = new MyArrayList<MyRowStk>();
			List<MyRowStk> seqs = new List<MyRowStk>();

			DD.DPrint(sprintf("{0} load Startup menu", indent));

			MyOp.makeBut(indent, rowStkList, null,
			  "",
			  MyOp.eOp.Comment_1, null, MyOp.eOp_range.first_row
			, eOp_nav.skip, "",
			  mk_strs("", "", "", "", "", "", "", ""), onClk_doNothing,
			  null, null);

			MyOp.makeBut(indent, rowStkList, null,
					"",
					MyOp.eOp.separator, null, MyOp.eOp_range.next_row
				  , MyOp.eOp_nav.skip, "",
					mk_strs("", "", "", "", "", "", "", ""), onClk_doNothing,
					onArrow_doNothing, null);


			// All nine buttons use the But_FileOpen entity and the same handlers, onClk_oper and
			// onArrow_oper. They differ only in their eOp.
			MyOp.makeBut(indent, rowStkList, null,
			  "",
			  MyOp.eOp.Button_0, Entity.But_FileOpen, MyOp.eOp_range.next_row
			, eOp_nav.none, "",
			  mk_strs("", "", "", "", "", "", "", ""), onClk_oper,
			  onArrow_oper, null);

			MyOp.makeBut(indent, rowStkList, null,
			  "",
			  MyOp.eOp.Button_1, Entity.But_FileOpen, MyOp.eOp_range.next_row
			, eOp_nav.none, "",
			  mk_strs("", "", "", "", "", "", "", ""), onClk_oper,
			  onArrow_oper, null);

			MyOp.makeBut(indent, rowStkList, null,
			  "",
			  MyOp.eOp.Button_2, Entity.But_FileOpen, MyOp.eOp_range.next_row
			, eOp_nav.none, "",
			  mk_strs("", "", "", "", "", "", "", ""), onClk_oper,
			  onArrow_oper, null);

			MyOp.makeBut(indent, rowStkList, null,
			  "",
			  MyOp.eOp.Button_3, Entity.But_FileOpen, MyOp.eOp_range.next_row
			, eOp_nav.none, "",
			  mk_strs("", "", "", "", "", "", "", ""), onClk_oper,
			  onArrow_oper, null);

			MyOp.makeBut(indent, rowStkList, null,
			  "",
			  MyOp.eOp.Button_4, Entity.But_FileOpen, MyOp.eOp_range.next_row
			, eOp_nav.none, "",
			  mk_strs("", "", "", "", "", "", "", ""), onClk_oper,
			  onArrow_oper, null);

			MyOp.makeBut(indent, rowStkList, null,
			  "",
			  MyOp.eOp.Button_5, Entity.But_FileOpen, MyOp.eOp_range.next_row
			, eOp_nav.none, "",
			  mk_strs("", "", "", "", "", "", "", ""), onClk_oper,
			  onArrow_oper, null);

			MyOp.makeBut(indent, rowStkList, null,
			  "",
			  MyOp.eOp.Button_6, Entity.But_FileOpen, MyOp.eOp_range.next_row
			, eOp_nav.none, "",
			  mk_strs("", "", "", "", "", "", "", ""), onClk_oper,
			  onArrow_oper, null);

			MyOp.makeBut(indent, rowStkList, null,
			  "",
			  MyOp.eOp.Button_7, Entity.But_FileOpen, MyOp.eOp_range.next_row
			, eOp_nav.none, "",
			  mk_strs("", "", "", "", "", "", "", ""), onClk_oper,
			  onArrow_oper, null);

			MyOp.makeBut(indent, rowStkList, null,
			  "",
			  MyOp.eOp.Button_8, Entity.But_FileOpen, MyOp.eOp_range.next_row
			, eOp_nav.none, "",
			  mk_strs("", "", "", "", "", "", "", ""), onClk_oper,
			  onArrow_oper, null);


			MyOp.makeBut(indent, rowStkList, null,
				   "",
				   MyOp.eOp.separator, null, MyOp.eOp_range.next_row
				 , MyOp.eOp_nav.skip, "",
				   mk_strs("", "", "", "", "", "", "", ""), onClk_doNothing,
				   onArrow_doNothing, null);

			// Hands over the list only after the closing separator, so all eleven rows are in it.
			DD__setOpMenu_List(indent, rowStkList);
		}


	}
}
