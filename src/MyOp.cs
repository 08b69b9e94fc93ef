/*
 * Builds and queries the operation popup menu, whose rows are MyRowStk objects keyed by an eOp
 * value stored in each row's OpMenuBut_Stuff. FinishSetup fills equation or button rows according
 * to APP.DD__OpMenuReason, then adds help rows, lays the menu out and places it horizontally.
 * BuildRowStkFlds arranges the rows into a vertical stack, grouping horizontal buttons into
 * sub-stacks. The isTT_ properties answer "is this option on?" by looking the row up in the global
 * APP.OpMenu_List through getRowStk_for, either by its isActive flag or by whether it is the
 * current row. setSequence and the setSeq_ methods record what the user did into the per-menu Seq
 * object, while the static fields hold state shared by every menu instance.
 */
using DebugStuff;
using System;
using System.Collections.Generic;
using System.Linq;
using static FenvaTra.APP;

#pragma warning disable CA1416 // 》This call site is reachable on all platforms《
namespace FenvaTra
{
	public partial class MyOp : MyToolTip
	{
		/// <summary>
		/// The constructor copies the static FirstRow and LastRow into the instance's firstRow and
		/// lastRow, so those statics must be assigned before a menu is built. The base class also
		/// receives APP.OpMenu_List, the same global list that getRowStk_for scans.
		/// </summary>
		public MyOp(string indent, string name, bool initialRow = false) : base (indent, name, APP.OpMenu_List)
		{
			Do_setCurrentRS(indent, null);
			skipCalc_XY = true;
			skipMultiLine = true;
			setInitialRowSelected = initialRow;
			firstRow = FirstRow;
			lastRow  = LastRow;
			inRow = 1;	// row 0 is a spacer row
		}

		#region Primary Class Variables
		public bool hasHelpFields;              // 》the popper MyOpMenu has help fields《

		public bool setInitialRowSelected;		// 》the popper MyOpMenu has a row with user's orginal settings《
		public bool dotIt_Button_Enabled;       // 》Dot-It button enabled for comments and drawings《
		public bool lockIt_Button_Enabled;		// 》Lock-It button enabled for cell matrices《
		public static MyRowStk rs_CopyRowButton;

		public static int __myRow,
						  __myCol ;			// 》instance values when row button code is at work《

		public static MyRowStk FirstRow;
		public static MyRowStk LastRow;

		public static eOp LastRS_doingSel;      // 》last selection highlighted as orangish while selecting objects

		private static get_set<MyBase> this__lastCursor = new get_set<MyBase>();

		/// <summary>
		/// Combines the "OpMenu" label with this menu's myInstance number through
		/// Global.AddLeading_Hex, so each instance gets a distinct name.
		/// </summary>
		public string SS_NamedPtr
		{
			get { return Global.AddLeading_Hex("OpMenu", this.myInstance); }
		}

		public static MyBase OpMenu_MB;
		private static eOMReason this___DD__OpMenuReason;
		private static MySup into_my_sup = null;                // additional row added onto the popper MyOpMenu object
		private static MySub into_my_sub = null;                // additional row added onto the popper MyOpMenu object
		private static MySubSup into_my_subsup = null;          // additional row added onto the popper MyOpMenu object

		/// <summary>
		/// These are static, so a matrix size chosen in one menu carries over to the next menu
		/// until it is changed.
		/// </summary>
		public static int Matrix_R_C__Rows = SysConst.kDefDefaultMatrix_Rows;
		public static int Matrix_R_C__Cols = SysConst.kDefDefaultMatrix_Cols;
		public static bool doing_Matrix_R_C = false;
		public static MyRowStk rsMatrix_RxC;                // 》use this to reset the highlight on the 'Apply Matrix RxC' row《
		public static MyRowStk rs_InsertRow;                // maybe update stale pointers
		public static MyRowStk rs_CopyRow;                  // maybe update stale pointers
		public static MyRowStk rs_Space_impliedMult;        // maybe update stale pointers
		#endregion Primary Class Variables

		#region Sequence of user events – SS static functions
		/// <summary>
		/// The indent argument is not used. Only the shared SeqList is emptied, not this menu's
		/// Seq.
		/// </summary>
		public static void ClearSeq_List(string indent = "")
		{
			SeqList.ClearList();
		}
		/// <summary>
		/// Only ever sets Seq flags to true and never clears them, so flags build up across calls
		/// for the life of this Seq object. The target cell comes from APP.DD__Target_MB first and
		/// falls back to Seq.seqSourceMB. A second paste on the same side also sets the _x flag:
		/// the first right-side paste sets Pasted_Right, and the next one sets Pasted_Right_x as
		/// well.
		/// </summary>
		public void setSequence(string indent, bool target_isEmptyBox = false, bool target_isEmptyCell = false)
		{
			//remember which side was pasted to
			{
				MyCell myCell
					= (APP.DD__Target_MB?.Get_myCell()) ?? Seq.seqSourceMB?.Get_myCell();
				if (myCell != null)
				{
					// The left and right checks are independent, so a cell reporting both sides
					// sets both flags.
					if (myCell.isRightCell)
					{
						if (Seq.Pasted_Right == true) Seq.Pasted_Right_x = true;
						Seq.Pasted_Right = true;
					}
					if (myCell.isLeftCell)
					{
						if (Seq.Pasted_Left == true) Seq.Pasted_Left_x = true;
						Seq.Pasted_Left = true;
					}
				}
				else if ((APP.DD__Target_EqRow != null)
					  || (APP.DD__Target_EqRowCmt != null)
					  || (APP.DD__Target_EqRowDrw != null))
				{
					Seq.Pasted_Row = true;
				}
			}

			// A null list skips every operation flag below, including Calculate.
			MyLinkedList<eOp> list = getActiveOp_list(indent);
			if (list != null)
			{
				// Calculate comes from the Equation_calc row's isActive flag, not from the
				// active-op list.
				if (isTT_Equation_Calc == true) Seq.Calculate		= true;

				// Several ops map to one flag. Paren_Minus also sets WithParens, and both Add and
				// AddRight set Add.
				if (list.Contains(eOp.WithParens	)	== true) Seq.WithParens 	= true;
				if (list.Contains(eOp.Paren_Minus	)	== true) Seq.WithParens 	= true;
				if (list.Contains(eOp.WithBrackets	)	== true) Seq.WithBrackets 	= true;
				if (list.Contains(eOp.WithBraces	)	== true) Seq.WithBraces 	= true;
				if (list.Contains(eOp.Sub			)	== true) Seq.Subtract		= true;
				if (list.Contains(eOp.PlusMinus		)	== true) Seq.PlusMinus		= true;
				if (list.Contains(eOp.Frac_ones		)	== true) Seq.Identity		= true;
				if (list.Contains(eOp.Frac_1_over	)	== true) Seq.Divide 		= true;
				if (list.Contains(eOp.Reduce_Sqrt	)	== true) Seq.Reduce_Sqrt 	= true;
				if (list.Contains(eOp.Reduce_Frac	)	== true) Seq.Reduce_Frac 	= true;
				if (list.Contains(eOp.Sqrt			)	== true) Seq.Sqrt 			= true;
				if (list.Contains(eOp.Square		)	== true) Seq.Square 		= true;
				if (list.Contains(eOp.Add	 		)	== true) Seq.Add 			= true;	// also for AddRight
				if (list.Contains(eOp.AddRight 		)	== true) Seq.Add 			= true;	// also for AddRight

				// Each of the three replace variants marks the sequence as Replaced.
				if (list.Contains(eOp.ReplaceSel			) == true)	Seq.Replaced	= true;
				if (list.Contains(eOp.ReplaceSelRedline		) == true)	Seq.Replaced	= true;
				if (list.Contains(eOp.SelReplaceTarget		) == true)	Seq.Replaced	= true;
			}
			// Insert requires both an empty box and an empty cell; either one alone is not enough.
			if ((target_isEmptyBox == true) && (target_isEmptyCell == true))
			{
				Seq.Insert = true;
			}

			// BothSides is only read here. With it or Calculate set, the menu closes itself
			// automatically.
			if ((Seq.BothSides == true) || (Seq.Calculate == true))
				Auto_Close_Menu = true;
		}
		/// <summary>
		/// Chooses the middle child of the single underlying equation when parentStk has exactly
		/// one child. For example, if that child holds 5 items, ChildAt(2) is used. If it holds one
		/// item or fewer, its first child's middle is tried, but only when that grandchild has more
		/// than one item; 4 items gives index 2. In every other case, including a null parentStk,
		/// the given destMB is stored.
		/// </summary>
		public void setSeq_destMB(string indent, MyBase destMB, MyBase parentStk)
		{
			MyBase dest_MB	= null;

			// actually paste into the single underlying equation – not the stack added by this pack
			if (parentStk != null)
			{
				if (parentStk.Count == 1)
				{
					if (parentStk.ChildFirst().Count > 1)
						dest_MB = parentStk.ChildFirst().ChildAt(parentStk.ChildFirst().Count / 2);
					else if (parentStk.ChildFirst().ChildFirst() != null)
					{
						int count = parentStk.ChildFirst().ChildFirst().Count;
						if (count > 1)
						{
							dest_MB = parentStk.ChildFirst().ChildFirst().ChildAt(count / 2);
						}
					}
				}
			}

			if (dest_MB != null)
				Seq.seqDestMB = dest_MB;
			else
				Seq.seqDestMB = destMB;
		}
		/// <summary>
		/// The source node depends on the op. The four Equation_ variants take sourceMB from their
		/// own row's OpMenuBut_Stuff. eOp.Equation takes the middle element of a single selected
		/// group holding more than one item, or failing that the child node of the last element of
		/// the last group. For any other op, seqSourceMB is set to null.
		/// </summary>
		public void setSeq_xml(string indent, string paste_xml, eOp what)
		{
			MyBase source_MB = null;

			if ((what == eOp.Equation_rt) ||
				(what == eOp.Equation_lt) ||
				(what == eOp.Equation_calc) ||
				(what == eOp.Equation_row))
			{
				MyRowStk rs = APP.DD__TT_OpMenu.getRowStk_for(indent, what);
				source_MB = (rs?.myObject as OpMenuBut_Stuff).sourceMB;
			}
			else if (what == eOp.Equation)
			{
				if ((APP.isValid(APP.DD__Source_SelList)) &&
					(APP.DD__Source_SelList.Count == 1))
				{
					int count = APP.DD__Source_SelList.First().Count;
					if (count > 1)
						source_MB = APP.DD__Source_SelList.First().AtIndex(count / 2);
				}
				if (source_MB == null) source_MB = APP.DD__Source_SelList?.Last()?.Last()?.GetChild_myNode();
			}

			Seq.xmlPasted = paste_xml;

			// Recomputes a simplified XML form for the same op and discards every out value. The
			// raw paste_xml is kept beside it in Seq.xmlPasted.
			string xmlPastedSimple = OpMenuXml_DispOrPaste(indent, 
														   out _, out _, out _, 
														   out _, out _, out _, 
														   true, false, what);
			Seq.xmlPastedSimple = xmlPastedSimple;
			Seq.seqSourceMB = source_MB;
		}
		/// <summary>
		/// Unlike setSequence, this can also reset Replaced to false.
		/// </summary>
		public void setSeq_Replaced(string indent, bool _Replaced)
		{
			Seq.Replaced = _Replaced;
		}
		#endregion Sequence of user events – SS static functions

		/// <summary>
		/// Each menu instance starts with a fresh sequence record.
		/// </summary>
		public OpMenuSequence Seq = new OpMenuSequence();

		#region Utility Funcs

		public void SetMatrixSides(string indent, MyStack myIcon) { }

		#endregion Utility Funcs

		#region Build RowStk List for DisplayList and DisplayStk
		/// <summary>
		/// Rebuilds the whole menu body on each call. The first child of _myHorzStk is emptied, and
		/// the rows are re-added in rowStk_List order.
		/// </summary>
		public override bool BuildRowStkFlds(string indent)
		{
			createStacks(indent, 1);

			// clear out what was there
			MyBase top_MB = _myHorzStk.ChildFirst();
			MyTouches tlist = new MyTouches(APP.DoNothing, APP.DoNothing, null);

			top_MB.ChildClearAll(indent);

			MyStack rowStks     = new MyStack(indent, "_rowStks",	null, true, eStkDir.Vert_TopDown,  eHorzAlign.Center, eVertAlign.Center);
			MyStack rowColStk   = null;
			int myRow = -1;

			// add each RowStk
			foreach (MyRowStk rs in rowStk_List.ToArray())
			{
				rs.ChildFirst()?.setBorderType(eBorderType.TopBottom, eBorderType.drawLast, eBorderType.none, eBorderType.none);			// each ToolTip row must have its own drawing of the top and bottom lines
				if (APP.Debug_Highlights == true)
					MyDebug.DPrint(Global.sprintf("{0}{1} set eBorderType.drawLast", indent, rs.namedPtr));

				if (rs.myIcon != null)
					SetMatrixSides(indent, rs.myIcon);

				// A new horizontal sub-stack starts whenever a horizontal row's myRow differs from
				// the previous horizontal row. Rows with myRow 3, 3 and 4 give one sub-stack of
				// two buttons and one of a single button. rowColStk is kept across non-horizontal
				// rows, so a later horizontal row with the same myRow joins the earlier sub-stack.
				if (rs.isPartOfHorzStack)
				{
					if ((myRow != rs.myRow) || (rowColStk == null))
					{
						myRow = rs.myRow;
						rowColStk = new MyStack(indent, "_buttons", null, true, eStkDir.Horz_LeftRight, eHorzAlign.Center, eVertAlign.Center);
						rowStks.myAddChild(indent, rowColStk);
					}
					rowColStk.myAddChild(indent, rs);
				}
				else
				{
					rowStks.myAddChild(indent, rs);
				}
			}

			// The rows are wrapped in a container with a black background. Its touch handlers do
			// nothing. Navigation is set up last, once all rows are in place.
			MyBase backing_MB = GetContainerForTT(indent, rowStks, tlist);
			backing_MB._myBackgroundColor = MyColors.Black;
			top_MB.myAddChild(indent, backing_MB);

			rowStks ._myBackgroundColor = SysConst.kDef_OpMenu_BackColor;
			top_MB  ._myBackgroundColor = SysConst.kDef_OpMenu_BackColor;
			this    ._myBackgroundColor = SysConst.kDef_OpMenu_BackColor;
			setupNavigation(indent);

			return true;
		}
		/// <summary>
		/// Compares the row for tt_row with CurrentRS, the row currently focused, rather than
		/// reading the row's isActive flag. The result is false when there is no current row or no
		/// row exists for that op.
		/// </summary>
		public bool isTT(eOp tt_row)
		{
			return (CurrentRS != null)
				&& ((CurrentRS == getRowStk_for("", tt_row)));
		}
		public bool isTT_Closed_Row
		{
			get
			{
				return (CurrentRS != null)
					&& ((CurrentRS == getRowStk_for("", eOp.Done)));
			}
		}
		/// <summary>
		/// These properties read the row's isActive flag and return false when the menu has no row
		/// for the op.
		/// </summary>
		public bool isTT_Cursor                { get => isTT_OpMenuActive(eOp.Cursor               ); }
		public bool isTT_SelReplaceTarget      { get => isTT_OpMenuActive(eOp.SelReplaceTarget     ); }
		public bool isTT_Equation              { get => isTT_OpMenuActive(eOp.Equation             ); }
		public bool isTT_Equation_row          { get => isTT_OpMenuActive(eOp.Equation_row         ); }
		public bool isTT_Equation_lt           { get => isTT_OpMenuActive(eOp.Equation_lt          ); }
		public bool isTT_Equation_rt           { get => isTT_OpMenuActive(eOp.Equation_rt          ); }
		public bool isTT_ScientificMode        { get => isTT_OpMenuActive(eOp.Scientific           ); }
		public bool isTT_NoteArrow_1           { get => isTT_OpMenuActive(eOp.NoteArrow_1          ); }
		public bool isTT_NoteArrow_2           { get => isTT_OpMenuActive(eOp.NoteArrow_2          ); }
		public bool isTT_NoteArrow_3           { get => isTT_OpMenuActive(eOp.NoteArrow_3          ); }
		public bool isTT_NoteArrow_4           { get => isTT_OpMenuActive(eOp.NoteArrow_4          ); }
		public bool isTT_NoteArrow_5           { get => isTT_OpMenuActive(eOp.NoteArrow_5          ); }
		public bool isTT_NoteArrow_6           { get => isTT_OpMenuActive(eOp.NoteArrow_6          ); }
		public bool isTT_NoteArrow_7           { get => isTT_OpMenuActive(eOp.NoteArrow_7          ); }
		public bool isTT_NoteArrow_8           { get => isTT_OpMenuActive(eOp.NoteArrow_8          ); }
		public bool isTT_Empty                 { get => isTT_OpMenuActive(eOp.Empty_doNothing      ); }
		public bool isTT_GetImage              { get => isTT_OpMenuActive(eOp.shape_Image          ); }
		public bool isTT_Matrix                { get => isTT_OpMenuActive(eOp.Matrix               ); }
		public bool isTT_Matrix_Add            { get => isTT_OpMenuActive(eOp.Matrix_Add           ); }
		public bool isTT_Matrix_Mult           { get => isTT_OpMenuActive(eOp.Matrix_Mult          ); }
		public bool isTT_Matrix_Scale          { get => isTT_OpMenuActive(eOp.Matrix_Scale         ); }
		public bool isTT_CopyRow               { get => isTT_OpMenuActive(eOp.CopyRow              ); }
		public bool isTT_JustifyLeft           { get => isTT_OpMenuActive(eOp.JustifyLeft          ); }
		public bool isTT_JustifyRight          { get => isTT_OpMenuActive(eOp.JustifyRight         ); }
		public bool isTT_JustifyCenter         { get => isTT_OpMenuActive(eOp.JustifyCenter        ); }
		public bool isTT_ReplaceSel            { get => isTT_OpMenuActive(eOp.ReplaceSel           ); }
		public bool isTT_InsertRowIntoCmt      { get => isTT_OpMenuActive(eOp.InsertRowIntoCmt     ); }
		public bool isTT_Equation_Calc         { get => isTT_OpMenuActive(eOp.Equation_calc        ); }
		public bool isTT_Equation_Calced       { get => isTT_OpMenuActive(eOp.Equation_calced      ); }
		public bool isTT_ReplaceSelRL          { get => isTT_OpMenuActive(eOp.ReplaceSelRedline    ); }
		public bool isTT_Reduce_Frac           { get => isTT_OpMenuActive(eOp.Reduce_Frac          ); }
		public bool isTT_Frac_overBox          { get => isTT_OpMenuActive(eOp.Frac_overBox         ); }
		public bool isTT_Frac_ones             { get => isTT_OpMenuActive(eOp.Frac_ones            ); }
		public bool isTT_Paren_Minus           { get => isTT_OpMenuActive(eOp.Paren_Minus          ); }

		/// <summary>
		/// Returns the Frac_ones row through rs so the caller can reuse it; rs is null when no such
		/// row exists. The result is true only for an active row that has its second touch state
		/// set.
		/// </summary>
		public bool isTT_Frac_ones_tch2(out MyRowStk rs) 
		{ 
			rs = getRowStk_for("", eOp.Frac_ones);		
			return (rs != null) && (rs.isActive && rs.touched2);
		}
		public bool isTT_Parens_tch2
		{
			get
			{
				MyRowStk rs = getRowStk_for("", eOp.WithParens);
				return (rs != null) && (rs.isActive && rs.touched2);
			}
		}
		public bool isTT_Parens_tch3
		{
			get
			{
				MyRowStk rs = getRowStk_for("", eOp.WithParens);
				return (rs != null) && (rs.isActive && rs.touched3);
			}
		}
		public bool isTT_Frac_overBox_tch2(out MyRowStk rs) 
		{
			rs = getRowStk_for("", eOp.Frac_overBox );		
			return (rs != null) && (rs.isActive && rs.touched2);
		}

		public bool isTT_ColorSelection       => isTT_OpMenuActive(eOp.ColorSelection      );
		public bool isTT_Reduce_Sqrt          => isTT_OpMenuActive(eOp.Reduce_Sqrt         );
		public bool isTT_CopyDrawing          => isTT_OpMenuActive(eOp.CopyDrawing         );
		public bool isTT_InsertRow            => isTT_OpMenuActive(eOp.InsertRow           );
		public bool isTT_Matrix_Left          => isTT_OpMenuActive(eOp.Matrix_Left         );
		public bool isTT_Matrix_Right         => isTT_OpMenuActive(eOp.Matrix_Right        );
		public bool isTT_Matrix_Top           => isTT_OpMenuActive(eOp.Matrix_Top          );
		public bool isTT_Matrix_Bottom        => isTT_OpMenuActive(eOp.Matrix_Bottom       );
		/// <summary>
		/// Each condition short-circuits. The selection list is read only after DD__haveSelections
		/// succeeds on the topmost page, and more than one top-level object must be selected.
		/// </summary>
		public bool isTT_ReplaceInSelection
		{ 
			get
			{ 
				{
					return (APP.DD__is_OPMenu_Open)						// 》the OPMenu is opem《
						&& (isTT_ReplaceSel || isTT_ReplaceSelRL)		// 》the OpMenu has ReplaceSel option《
						&& (APP.DD__haveSelections("", out var list, APP.getTopmostMyPage()))   // 》there are objects in SelList to replace《
						&& (list.Count > 1)								// 》there are multiple top-level objects selected《
						;
				}
			}
		}
		public bool isTT_OpMenuActive(eOp op)
		{
			var rs = getRowStk_for("", op);
			return (rs != null)
				&& (rs.isActive);
		}
		/// <summary>
		/// These check whether the op's row is the current row (via isTT), not whether it is
		/// active.
		/// </summary>
		public bool isTT_ExtPaste             { get => isTT(eOp.ExtPaste      ); }
		public bool isTT_DeleteCmt            { get => isTT(eOp.DeleteCmt     ); }
		public bool isTT_DeleteShapes         { get => isTT(eOp.Delete        ); }
		public bool isTT_DeleteRow            { get => isTT(eOp.DeleteRow     ); }
		public bool isTT_DeleteDrawing        { get => isTT(eOp.DeleteDrawing ); }
		public bool isTT_RowCmt               { get => doingRowCmt            ; }

		/// <summary>
		/// True if any shape row is active. After the first true result, || skips the remaining
		/// lookups.
		/// </summary>
		public bool isTT_wantPasteShape
		{
			get
			{
				bool isActive = false;
				isActive = isActive || (isTT_OpMenuActive(eOp.shape_Line        ));
				isActive = isActive || (isTT_OpMenuActive(eOp.shape_Circle      ));
				isActive = isActive || (isTT_OpMenuActive(eOp.shape_UnitCircle  ));
				isActive = isActive || (isTT_OpMenuActive(eOp.shape_Ellipse     ));
				isActive = isActive || (isTT_OpMenuActive(eOp.shape_Arc         ));
				isActive = isActive || (isTT_OpMenuActive(eOp.shape_Compass     ));
				isActive = isActive || (isTT_OpMenuActive(eOp.shape_Protractor  ));
				isActive = isActive || (isTT_OpMenuActive(eOp.shape_Image       ));
				isActive = isActive || (isTT_OpMenuActive(eOp.shape_Point       ));
				isActive = isActive || (isTT_OpMenuActive(eOp.shape_Triangle_r  ));
				isActive = isActive || (isTT_OpMenuActive(eOp.shape_Triangle_eq ));
				isActive = isActive || (isTT_OpMenuActive(eOp.shape_Rectangle   ));
				isActive = isActive || (isTT_OpMenuActive(eOp.shape_Square      ));
				isActive = isActive || (isTT_OpMenuActive(eOp.shape_Tri_adj     ));
				isActive = isActive || (isTT_OpMenuActive(eOp.shape_Angle_adj   ));
				isActive = isActive || (isTT_OpMenuActive(eOp.shape_Rect_adj    ));
				isActive = isActive || (isTT_OpMenuActive(eOp.shape_Poly_Hex    ));
				isActive = isActive || (isTT_OpMenuActive(eOp.shape_Poly_Pent   ));
				isActive = isActive || (isTT_OpMenuActive(eOp.shape_Poly_Oct    ));
				isActive = isActive || (isTT_OpMenuActive(eOp.shape_FreeDraw    ));
				isActive = isActive || (isTT_OpMenuActive(eOp.shape_Grid_noLbl  ));
				isActive = isActive || (isTT_OpMenuActive(eOp.shape_NL_noLbl    ));
				isActive = isActive || (isTT_OpMenuActive(eOp.shape_Grid        ));
				isActive = isActive || (isTT_OpMenuActive(eOp.shape_NL          ));
				isActive = isActive || (isTT_OpMenuActive(eOp.shape_Equation    ));
				isActive = isActive || (isTT_OpMenuActive(eOp.shape_Eq_deg      ));
				isActive = isActive || (isTT_OpMenuActive(eOp.shape_Eq_rad      ));
				isActive = isActive || (isTT_OpMenuActive(eOp.shape_Eq_pts      ));

				return isActive;
			}
		}

		/// <summary>
		/// Scans a copy of the global APP.OpMenu_List, not this instance's rowStk_List, so the
		/// earliest matching row wins if several share an op. Returns null when the list is null or
		/// no row matches. Rows without OpMenuBut_Stuff map to eOp.none, so asking for eOp.none
		/// returns the first such row.
		/// </summary>
		public MyRowStk getRowStk_for(string indent, eOp tt_row)
		{
			int i=0;
			MyRowStk found_rs = null;

			if (APP.OpMenu_List == null)
				return found_rs;

			MyForEach<MyRowStk> itor = new MyForEach<MyRowStk>(APP.OpMenu_List.ToArray());
			while (itor.inRange)
			{
				var rs = itor.current;

				if (Get_eOp_for(rs) == tt_row)
				{
					found_rs = rs;
					break;
				}
				i++;
				itor.next();
			}
			return found_rs;
		}
		/// <summary>
		/// Returns -1 when no row is current.
		/// </summary>
		public int getCurrentRowIdx()
		{
			int myRow = -1;
			if (CurrentRS != null)
			{
				myRow = CurrentRS.myTTDiag_list_idx;	// row index INCLUDES leading empty & header rows
			}
			return myRow;
		}
		/// <summary>
		/// Only an active MyRowStk is highlighted, and it is drawn with both colour and outline
		/// together. While selecting or adding a row comment, the Equation row is never highlighted
		/// even if active, and both outs stay false.
		/// </summary>
		public bool isHighlighted(string indent, MyBase mb, out bool useColor, out bool outline)
		{
			bool doing = false;

			useColor = false;
			outline = false;

			if (mb is MyRowStk)
			{
				MyRowStk rs = mb as MyRowStk;
				{
					if (rs.isActive)
					{
						if (doingSel || doingRowCmt)
						{
							// don't add more operations to a row (or emtuy selection)
							if (rs.tt_row == eOp.Equation)
								return false;
						}
						useColor = true;
						outline = true;
						doing = true;
					}
				}
			}
			return doing;
		}
		/// <summary>
		/// Returns eOp.none when no row exists at that position.
		/// </summary>
		public eOp GetTT_Row_at(int row, int col)
		{
			MyRowStk rowStk = getRowStk_at(row, col);
			return Get_eOp_for(rowStk);
		}
		/// <summary>
		/// myObject must be null or an OpMenuBut_Stuff, because the direct cast throws
		/// InvalidCastException for any other type. A null row or a null myObject gives eOp.none.
		/// </summary>
		public static eOp Get_eOp_for(MyRowStk rowStk)
		{
			if (rowStk != null)
			{
				OpMenuBut_Stuff stuff = (OpMenuBut_Stuff)rowStk.myObject;
				if (stuff != null)
				{
					return stuff.tt_row;
				}
			}
			return eOp.none;
		}
		/// <summary>
		/// Flips the row's active state through setisActive. The returned value stays false.
		/// </summary>
		private bool toggleRowStk(string indent, MyRowStk rs)
		{
			bool doing = false;
			rs.setisActive(indent, !rs.isActive);
			return doing;
		}
		#endregion Build RowStk List for DisplayList and DisplayStk

		#region Run State Members
		/// <summary>
		/// The post-increment gives each menu the next value of the shared instance counter, which
		/// SS_NamedPtr then displays.
		/// </summary>
		private int myInstance = instance++;
		/// <summary>
		/// The rows filled depend on APP.DD__OpMenuReason. The cell, row and selection reasons all
		/// get the same six equation rows. Comments get only the plain Equation row. Startup gets
		/// Button_0 through Button_7. Drawing only enables the Dot-It button. Any other reason
		/// skips straight to the common tail.
		/// </summary>
		public void FinishSetup(string indent)
		{
			bool doSetupHelpButtons = false;
			switch (DD__OpMenuReason)
			{
				case eOMReason.comment:
					dotIt_Button_Enabled = true;
					setupEquation(indent, 
								  OpMenuXml_forMenu(indent, eOp.Equation), eOp.Equation, null, null);
					break;

				case eOMReason.drawing:
					dotIt_Button_Enabled = true;
					break;

				case eOMReason.notes:
					setupNotesFromSeq(indent, this);
					break;

				case eOMReason.cell_lt_full:
				case eOMReason.cell_rt_full:
				case eOMReason.cell_lt:
				case eOMReason.cell_rt:
					setupEquation(indent, 
								  OpMenuXml_forMenu(indent, eOp.Equation), eOp.Equation, null, null);
					setupEquation(indent, 
								  OpMenuXml_forMenu(indent, eOp.Equation_lt), eOp.Equation_lt, null, null);
					setupEquation(indent, 
								  OpMenuXml_forMenu(indent, eOp.Equation_rt), eOp.Equation_rt, null, null);
					setupEquation(indent, 
								  OpMenuXml_forMenu(indent, eOp.Equation_row), eOp.Equation_row, null, null);
					setupEquation(indent, 
								  OpMenuXml_forMenu(indent, eOp.Equation_calc), eOp.Equation_calc, null, null);
					setupEquation(indent, 
								  OpMenuXml_forMenu(indent, eOp.Equation_calced), eOp.Equation_calced, null, null);
					break;

				case eOMReason.row_full:
				case eOMReason.row:
					doSetupHelpButtons = true;
					setupEquation(indent, 
								  OpMenuXml_forMenu(indent, eOp.Equation), eOp.Equation, null, null);
					setupEquation(indent, 
								  OpMenuXml_forMenu(indent, eOp.Equation_lt), eOp.Equation_lt, null, null);
					setupEquation(indent, 
								  OpMenuXml_forMenu(indent, eOp.Equation_rt), eOp.Equation_rt, null, null);
					setupEquation(indent, 
								  OpMenuXml_forMenu(indent, eOp.Equation_row), eOp.Equation_row, null, null);
					setupEquation(indent, 
								  OpMenuXml_forMenu(indent, eOp.Equation_calc), eOp.Equation_calc, null, null);
					setupEquation(indent, 
								  OpMenuXml_forMenu(indent, eOp.Equation_calced), eOp.Equation_calced, null, null);
					break;

				case eOMReason.selection:
				case eOMReason.selection_key:
				case eOMReason.selection_full:
					// The first selection menu defaults the remembered op to Mult. Later menus
					// reuse whichever op was last stored in the static field.
					if (LastRS_doingSel == eOp.none) LastRS_doingSel = eOp.Mult;
					setupEquation(indent, 
								  OpMenuXml_forMenu(indent, eOp.Equation), eOp.Equation, null, null);
					setupEquation(indent, 
								  OpMenuXml_forMenu(indent, eOp.Equation_lt), eOp.Equation_lt, null, null);
					setupEquation(indent, 
								  OpMenuXml_forMenu(indent, eOp.Equation_rt), eOp.Equation_rt, null, null);
					setupEquation(indent, 
								  OpMenuXml_forMenu(indent, eOp.Equation_row), eOp.Equation_row, null, null);
					setupEquation(indent, 
								  OpMenuXml_forMenu(indent, eOp.Equation_calc), eOp.Equation_calc, null, null);
					setupEquation(indent, 
								  OpMenuXml_forMenu(indent, eOp.Equation_calced), eOp.Equation_calced, null, null);

					// Makes the remembered op's row current. getRowStk_for returns null if this
					// menu has no row for that op.
					setup_CurrentButton(indent, getRowStk_for(indent, LastRS_doingSel), eTouchType.setup);
					break;

				case eOMReason.startup:
					setupEquation(indent, 
								  OpMenuXml_forMenu(indent, eOp.Button_0), eOp.Button_0, null, null);
					setupEquation(indent, 
								  OpMenuXml_forMenu(indent, eOp.Button_1), eOp.Button_1, null, null);
					setupEquation(indent, 
								  OpMenuXml_forMenu(indent, eOp.Button_2), eOp.Button_2, null, null);
					setupEquation(indent, 
								  OpMenuXml_forMenu(indent, eOp.Button_3), eOp.Button_3, null, null);
					setupEquation(indent, 
								  OpMenuXml_forMenu(indent, eOp.Button_4), eOp.Button_4, null, null);
					setupEquation(indent, 
								  OpMenuXml_forMenu(indent, eOp.Button_5), eOp.Button_5, null, null);
					setupEquation(indent, 
								  OpMenuXml_forMenu(indent, eOp.Button_6), eOp.Button_6, null, null);
					setupEquation(indent, 
								  OpMenuXml_forMenu(indent, eOp.Button_7), eOp.Button_7, null, null);
					break;
			}

			setupDoIt_Help_Buttons(indent);
			setupHelpContents(indent);
			DebugStuff.MyDebug.DPrint_whereFrom(Global.sprintf("{0}{1} call CalcSizeLayout for 'this' {2}", indent, namedPtr, namedPtr));
			// The layout is calculated before the position, so calc_X_location works from this
			// menu's newly calculated layout.
			CalcSizeLayout(indent);

			// Only the x coordinate is recomputed; the dialog keeps its current myY.
			int x = APP.DD__OpMenu_Diag.calc_X_location();
			APP.DD__OpMenu_Diag.setMyLoc(indent, new MyPoint(x, APP.DD__OpMenu_Diag.myY));

		}
		#endregion Run State Members
	}
}
#pragma warning restore CA1416    // ^^ This call site is reachable on all platforms ^^
