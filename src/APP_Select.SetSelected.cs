/*
 * Holds the application-wide selection state: the selected button, stack, text field, cell,
 * drawing, equation row, comment row, drawing row, comment and a multi-row selection list. Most
 * slots live in lazily created get_set wrappers whose set calls carry the caller's member, file
 * and line. Each setter stores its value and marks the bitmap caches of affected rows stale so
 * they redraw. When a non-null row, cell or drawing is chosen, the setter also empties the slots
 * that cannot be selected at the same time. Several setters refuse to act on a read-only phone
 * while the editor form is on top.
 */
using System.Runtime.CompilerServices;

namespace FenvaTra;

public static partial class APP
	{
	/// <summary>
	/// Backing value for Button_DownAt; it is only read or written through the property.
	/// </summary>
	static long ___Button_DownAt = 0;
	public static long Button_DownAt { get => ___Button_DownAt; set => ___Button_DownAt = value; }

	public static void setButtonForFlash(string indent, MyView_Stk vs)
		{
		}

	/// <summary>
	/// Backing wrapper, created on first use by ___Selected_Button; clearing code elsewhere reads
	/// the this___ fields with ?. so that it never creates a wrapper just to empty it.
	/// </summary>
	static get_set<MyView_Stk> this___Selected_Button;
	static get_set<MyView_Stk> ___Selected_Button
		{ get { if (this___Selected_Button == null) this___Selected_Button = new get_set<MyView_Stk>(false); return this___Selected_Button; } }
	public static MyView_Stk Selected_Button { get { return ___Selected_Button.get; } }
	/// <summary>
	/// Queues an eRefreshMB redraw for both the outgoing and the incoming button before storing the
	/// new one, so the old one loses its highlight and the new one gains it. Returns whatever
	/// get_set.set returns.
	/// </summary>
	public static MyView_Stk setSelected_Button(string indent, MyView_Stk t = null, [CallerMemberName] string m = "", [CallerFilePath] string s = "", [CallerLineNumber] int n = 0)
		{
		// Runs before the previous button is read or replaced.
		APP.clearButHoldsForOther(indent);
		// Selected_Button still refers to the outgoing button here, because the store happens
		// last.
		if (Selected_Button != null)																						// force a redraw
			APP.addMyToDo("button: ", eToDo.eRefreshMB, Selected_Button, m, s, n);
		if (t != null)
			APP.addMyToDo("button: ", eToDo.eRefreshMB, t, m, s, n);
		var b = ___Selected_Button.set(indent, t, false, m, s, n);
		return b;
		}
	/// <summary>
	/// Setting this queues a refresh of the editor's view stack; if _myEditorPB is null, the null
	/// result is passed on to addMyToDo.
	/// </summary>
	public static MyView_Stk Selected_ButtonHold
		{
		get => ___Selected_ButtonHold;
		set
			{
			___Selected_ButtonHold = value;
			APP.addMyToDo("button: ", eToDo.eRefreshMB, MyForms.Form_Editor._myEditorPB?.getMyVS());
			}
		}
	/// <summary>
	/// The numbered hold and list-row slots are plain storage: setting them queues no redraw and
	/// clears nothing else.
	/// </summary>
	public static MyView_Stk Selected_ButtonHold_1 { get => ___Selected_ButtonHold_1; set => ___Selected_ButtonHold_1 = value; }
	public static MyView_Stk Selected_ButtonHold_2 { get => ___Selected_ButtonHold_2; set => ___Selected_ButtonHold_2 = value; }
	public static MyView_Stk Selected_ButtonHold_3 { get => ___Selected_ButtonHold_3; set => ___Selected_ButtonHold_3 = value; }

	public static MyView_Stk Selected_ListRow_Contacts { get => ___Selected_ListRow_Contacts; set => ___Selected_ListRow_Contacts = value; }
	public static MyView_Stk Selected_ListRow_Orgs { get => ___Selected_ListRow_Orgs; set => ___Selected_ListRow_Orgs = value; }
	public static MyView_Stk Selected_ListRow_Other_1 { get => ___Selected_ListRow_Other_1; set => ___Selected_ListRow_Other_1 = value; }
	public static MyView_Stk Selected_ListRow_Other_2 { get => ___Selected_ListRow_Other_2; set => ___Selected_ListRow_Other_2 = value; }
	public static MyView_Stk Selected_ListRow_Other_3 { get => ___Selected_ListRow_Other_3; set => ___Selected_ListRow_Other_3 = value; }

	//
	// special cases
	//
	public static MyDrawnShape getFirstSelectedTextBox()
		{

		// The loop has no break, so t ends as the last eTextBox shape in the list's order, or null
		// if there is none or no drawing is selected.
		MyDrawnShape t = null;

		if (Selected_Shapes != null)
			foreach (var shape in Selected_Shapes)
				if ((shape as MyDrawnShape).myShape == MyBase.eDrawMode_Shape.eTextBox)
					t = (MyDrawnShape)shape;

		return t;
		}
	/// <summary>
	/// Null whenever no drawing is selected.
	/// </summary>
	public static MyArrayList<MyBase> Selected_Shapes { get { return Selected_Drawing?.Selected_Shapes; } }

	//
	//-----------------------------------------------------------------------------------
	//
	/// post APP submitRecalc
	public static void clearSelected_Fields(string indent)
		{
		// Clears every field-level selection, including the equation row and the multi-row list.
		// Each call goes through its setter, so the bitmap caches are invalidated and the phone
		// read-only guard still applies.
		setSelected_Cell(indent, null);
		setSelected_EqRow(indent, null, false);
		setSelected_EqRowCmt(indent, null, false);
		setSelected_MyComment(indent, null, false);

		// Shapes are cleared while Selected_Drawing still refers to the drawing; after the next
		// call it reads as null.
		Selected_Drawing?.Sel_DrawnShapes__Clr(indent);
		setSelected_Drawing(indent, null, false);

		setSelected_TextField(indent, null);

		clrSelRect_TopBottom(indent);

		Selected_Row_List__Clr(indent);
		}
	//
	/// post APP submitRecalc
	public static void clearMutuallyExclusive(string indent)
		{
		// Same as clearSelected_Fields except that the selected equation row and Selected_Row_List
		// are kept.
		setSelected_Cell(indent, null);
		setSelected_EqRowCmt(indent, null, false);
		setSelected_MyComment(indent, null, false);

		Selected_Drawing?.Sel_DrawnShapes__Clr(indent);
		setSelected_Drawing(indent, null, false);

		setSelected_TextField(indent, null);
		clrSelRect_TopBottom(indent);
		}

	static get_set<MyStack> this___Selected_Stack;
	static get_set<MyStack> ___Selected_Stack
		{ get { if (this___Selected_Stack == null) this___Selected_Stack = new get_set<MyStack>(); return this___Selected_Stack; } }
	public static MyStack Selected_Stack { get { return ___Selected_Stack.get; } }
	/// <summary>
	/// Stores the stack with no side effects besides the get_set logging.
	/// </summary>
	public static MyStack setSelected_Stack(string indent, MyStack t = null, [CallerMemberName] string m = "", [CallerFilePath] string s = "", [CallerLineNumber] int n = 0)
		{
		var p = ___Selected_Stack.set(indent, t, false, m, s, n);
		return p;
		}

	static get_set<MyTextField> this___Selected_TextField;
	static get_set<MyTextField> ___Selected_TextField
		{ get { if (this___Selected_TextField == null) this___Selected_TextField = new get_set<MyTextField>(); return this___Selected_TextField; } }
	public static MyTextField Selected_TextField { get { return ___Selected_TextField.get; } }
	/// <summary>
	/// Marks the outgoing field's equation row and comment row stale only when the field actually
	/// changes; re-selecting the same field skips the invalidation.
	/// </summary>
	public static MyTextField setSelected_TextField(string indent, MyTextField t = null, [CallerMemberName] string m = "", [CallerFilePath] string s = "", [CallerLineNumber] int n = 0)
		{
		if (Selected_TextField != null && Selected_TextField != t)
			{
			Selected_TextField.Get_myEqRow(false)?.myBmpCache.clrMyGraphicsBM(indent);
			Selected_TextField.Get_myEqRowCmt(false)?.myBmpCache.clrMyGraphicsBM(indent);
			}

		var c = ___Selected_TextField.set(indent, t, false, m, s, n);
		// Runs after the store so that the button state is worked out against the new field.
		MyForms.Form_Editor.setIfButtonIsDisabled(indent);   // for when we do not show button rows
		return c;
		}

	static get_set<MyCell> this___Selected_Cell;
	static get_set<MyCell> ___Selected_Cell
		{ get { if (this___Selected_Cell == null) this___Selected_Cell = new get_set<MyCell>(false); return this___Selected_Cell; } }
	public static MyCell Selected_Cell { get { return ___Selected_Cell.get; } }
	/// <summary>
	/// Selects a cell, or with null clears it and refreshes the active node. On a read-only phone
	/// in the editor it returns null and changes nothing.
	/// </summary>
	public static MyCell setSelected_Cell(string indent, MyCell t = null, [CallerMemberName] string m = "", [CallerFilePath] string s = "", [CallerLineNumber] int n = 0)
		{
		if (isPhone_ReadOnly && MyForms.getTop(indent) == MyForms.eForms.eForm_Editor)
			{
			DebugStuff.MyDebug.DPrint_whereFrom($"{indent} Editing not alloued on phones in the editor", false);
			return null;
			}
		MyCell c = null;

		// The old cell's row must be redrawn without its highlight.
		if (Selected_Cell != null && Selected_Cell != t)
			Selected_Cell?.Get_myEqRow(false)?.myBmpCache?.clrMyGraphicsBM(indent);

		// In special edit mode the stored cell stays as it is and c stays null, yet the clearing
		// below still runs when t is non-null.
		if (doSpecialEditMode == false)
			{
			c = ___Selected_Cell.set(indent, t);

			MyForms.Form_Editor.setIfButtonIsDisabled(indent);		// for when we do not show button rows
			}

		if (t != null)
			{
			clrSelected_MyTextBox(indent);
			// Caches are invalidated while the comment, comment-row and drawing selections are
			// still set, because the do_set calls below null them out.
			Selected_MyComment?.Get_myEqRowCmt(false)?.myBmpCache?.clrMyGraphicsBM(indent);
			Selected_EqRowCmt?.Get_myEqRowCmt(false)?.myBmpCache?.clrMyGraphicsBM(indent);
			Selected_Drawing?.Get_myEqRowDrw(false)?.myBmpCache?.clrMyGraphicsBM(indent);

			this___Selected_MyComment?.do_set(indent, null, "", null, m, s, n);
			this___Selected_EqRowCmt?.do_set(indent, null, "", null, m, s, n);
			// The drawing is captured first so its buttons can still be hidden after its slot is
			// nulled.
			var drw = Selected_Drawing;
			this___Selected_Drawing?.do_set(indent, null, "", null, m, s, n);
			if (drw != null)
				drw.setButtonsVisible(indent, false);
			}
		else
			{
			// Only reached when t is null, so clearing the cell is what refreshes the active node.
			setActiveNode_wRefresh(indent);
			}

		return c;
		}

	static get_set<MyDrawing> this___Selected_Drawing;
	public static get_set<MyDrawing> ___Selected_Drawing
		{ get { if (this___Selected_Drawing == null) this___Selected_Drawing = new get_set<MyDrawing>(); return this___Selected_Drawing; } }
	public static MyDrawing Selected_Drawing { get { return ___Selected_Drawing.get; } }
	/// <summary>
	/// Returns at once when t is already selected, so repeated calls do nothing. shifted=false also
	/// empties the multi-row selection and RowsCopiedFrom_page. The return value is t even when
	/// special edit mode skipped the store.
	/// </summary>
	public static MyDrawing setSelected_Drawing(string indent, MyDrawing t = null, bool shifted = false, [CallerMemberName] string m = "", [CallerFilePath] string s = "", [CallerLineNumber] int n = 0)
		{
		// Kept so that the outgoing drawing can be torn down after the slot has been overwritten.
		var origDrawing = Selected_Drawing;
		if (origDrawing == t)
			return origDrawing;

		if (isPhone_ReadOnly && MyForms.getTop(indent) == MyForms.eForms.eForm_Editor)
			{ DebugStuff.MyDebug.DPrint_whereFrom($"{indent} Editing not alloued on phones in the editor", false); return null; }

		DebugStuff.MyDebug.DPrint_whereFrom($"{indent} setting too: {t?.namedPtr}", false);
		if (doSpecialEditMode == false)
			{
			MyForms.Form_Editor.setIfButtonIsDisabled(indent);
			___Selected_Drawing.set(indent, t, false, m, s, n);
			}
		else
			{
			DebugStuff.MyDebug.DPrint($"{indent} doing APP.doSpecialEditMode, skip this", false);
			}

		// With t null the previous drawing hides its buttons, drops its shape selection, and its
		// row is invalidated and queued for redraw.
		if (t == null)
			{
			if (origDrawing != null)
				origDrawing.setButtonsVisible(indent, false);

			if (origDrawing != null)
				{
				origDrawing.Sel_DrawnShapes__Clr(indent);           // rare, like when we have a selected DrawShape and then click an eqRow or nCell, this changes t to null

				origDrawing.Get_myEqRowDrw(false)?.myBmpCache?.clrMyGraphicsBM(indent);
				addToDo_RedrawRow(indent, origDrawing?.Get_myView_Stk(false));
				}
			}
		else
			{
			// Selecting a drawing excludes cell, row and comment selections; their caches are
			// marked stale before do_set nulls them, in the same order.
			Selected_MyComment?.Get_myEqRowCmt(false)?.myBmpCache?.clrMyGraphicsBM(indent);
			Selected_EqRowCmt?.Get_myEqRowCmt(false)?.myBmpCache?.clrMyGraphicsBM(indent);
			Selected_EqRow?.Get_myEqRow(false)?.myBmpCache?.clrMyGraphicsBM(indent);
			Selected_Cell?.Get_myEqRow(false)?.myBmpCache?.clrMyGraphicsBM(indent);

			this___Selected_EqRowCmt?.do_set(indent, null, "", null, m, s, n);
			this___Selected_EqRow?.do_set(indent, null, "", null, m, s, n);
			this___Selected_Cell?.do_set(indent, null, "", null, m, s, n);
			this___Selected_MyComment?.do_set(indent, null, "", null, m, s, n);

			if (shifted == false)
				{
				Selected_Row_List__Clr(indent);
				RowsCopiedFrom_page = null;
				}

			// Reads the slot rather than t: in special edit mode the slot can still hold the
			// previous drawing, and that drawing is the one redrawn.
			if (Selected_Drawing != null)
				{
				if (Selected_Drawing != null)
					Selected_Drawing.setButtonsVisible(indent, true);
				Selected_Drawing.Get_myEqRowDrw(false)?.myBmpCache?.clrMyGraphicsBM(indent);
				addToDo_RedrawRow(indent, Selected_Drawing?.Get_myView_Stk(false));
				}
			}

		// Runs on every path that gets past the early returns, for both null and non-null t.
		clrSelected_MyTextBox(indent);
		return t;
		}
	//
	public static void setSelected_row_cmt_drw(string indent, MyBase row)
		{
		// Separate ifs pick the setter from the row's runtime type; a row of any other type
		// changes nothing.
		if (row is MyEqRow)
			setSelected_EqRow(indent, row as MyEqRow, false);
		if (row is MyEqRowCmt)
			setSelected_EqRowCmt(indent, row as MyEqRowCmt, false);
		if (row is MyEqRowDrw)
			setSelected_EqRowDrw(indent, row as MyEqRowDrw, false);
		}
	//
	static get_set<MyEqRow> this___Selected_EqRow;
	static get_set<MyEqRow> ___Selected_EqRow
		{ get { if (this___Selected_EqRow == null) this___Selected_EqRow = new get_set<MyEqRow>(false); return this___Selected_EqRow; } }
	public static MyEqRow Selected_EqRow { get { return ___Selected_EqRow.get; } }
	/// <summary>
	/// Stores t before the phone read-only check, so the check only skips the side effects that
	/// follow. Returns what get_set.set returns.
	/// </summary>
	public static MyEqRow setSelected_EqRow(string indent, MyEqRow t, bool shifted = false, [CallerMemberName] string m = "", [CallerFilePath] string s = "", [CallerLineNumber] int n = 0)
		{
		// Invalidated before the store, while Selected_EqRow is still the outgoing row.
		Selected_EqRow?.myBmpCache?.clrMyGraphicsBM(indent);
		var origRow = ___Selected_EqRow.set(indent, t);
		if (isPhone_ReadOnly && MyForms.getTop(indent) == MyForms.eForms.eForm_Editor)
			{ DebugStuff.MyDebug.DPrint_whereFrom($"{indent} Editing not alloued on phones in the editor", false); return null; }
		if (doSpecialEditMode == false)
			MyForms.Form_Editor.setIfButtonIsDisabled(indent);

		if (Selected_EqRow != null && Selected_EqRow != t)
			Selected_EqRow?.myBmpCache?.clrMyGraphicsBM(indent);

		// A non-null row clears the comment row, drawing row, cell, drawing and comment. It also
		// clears the shape selection of the drawing in the selected drawing row.
		if (t != null)
			{
			MyForms.Form_Editor._this_?.TurnMsg_Off_min(indent);

			Selected_EqRowCmt?.myBmpCache?.clrMyGraphicsBM(indent);		// these are mutually exclusive
			Selected_EqRowDrw?.Drawing?.Sel_DrawnShapes__Clr(indent);
			Selected_EqRowDrw?.myBmpCache?.clrMyGraphicsBM(indent);
			Selected_Cell?.Get_myEqRow(false)?.myBmpCache?.clrMyGraphicsBM(indent);
			Selected_MyComment?.Get_myEqRowCmt(false)?.myBmpCache?.clrMyGraphicsBM(indent);
			clrSelected_MyTextBox(indent);

			this___Selected_EqRowCmt?.do_set(indent, null, "", null, m, s, n);
			// The drawing-row slot is a plain field, not a get_set, so it is cleared by direct
			// assignment.
			this___Selected_EqRowDrw = null;
			this___Selected_Cell?.do_set(indent, null, "", null, m, s, n);
			var drw = Selected_Drawing;
			this___Selected_Drawing?.do_set(indent, null, "", null, m, s, n);
			if (drw != null)
				drw.setButtonsVisible(indent, false);
			this___Selected_MyComment?.do_set(indent, null, "", null, m, s, n);

			if (shifted == false)
				{
				Selected_Row_List__Clr(indent);
				}
			// Unlike in setSelected_Drawing, this is cleared whether or not shifted is set.
			RowsCopiedFrom_page = null;
			}
		return origRow;
		}

	static MyEqRowDrw __this___Selected_EqRowDrw = null;
	static MyEqRowDrw this___Selected_EqRowDrw { get => __this___Selected_EqRowDrw; set => __this___Selected_EqRowDrw = value; }
	public static MyEqRowDrw Selected_EqRowDrw { get => this___Selected_EqRowDrw; }
	/// <summary>
	/// Unlike the other setters, this returns the row passed in, not the previous one. The slot is
	/// assigned directly with no get_set logging, and it is assigned before the phone read-only
	/// check.
	/// </summary>
	public static MyEqRowDrw setSelected_EqRowDrw(string indent, MyEqRowDrw t, bool shifted = false, [CallerMemberName] string m = "", [CallerFilePath] string s = "", [CallerLineNumber] int n = 0)
		{
		var origRow = t;
		// Kept to detect a move from one drawing row to another.
		var origEqRowDrw = this___Selected_EqRowDrw;
		this___Selected_EqRowDrw = t;

		if (isPhone_ReadOnly && MyForms.getTop(indent) == MyForms.eForms.eForm_Editor)
			{ DebugStuff.MyDebug.DPrint_whereFrom($"{indent} Editing not alloued on phones in the editor", false); return null; }

		if (Selected_EqRowDrw != null && Selected_EqRowDrw != t)
			Selected_EqRowDrw.myBmpCache.clrMyGraphicsBM(indent);      // NOTE OVERRIDE

		if (t != null)									// moving in a drawingRow causes an on the fly selection change;this happen less now that the Selected_EqRowDrw setter is own its own
			{
			MyForms.Form_Editor._this_?.TurnMsg_Off_min(indent);

			Selected_EqRowCmt?.myBmpCache?.clrMyGraphicsBM(indent);		// these are mutually exclusive
			Selected_EqRow?.myBmpCache?.clrMyGraphicsBM(indent);
			// The drawing slot is set through do_set rather than setSelected_Drawing. This skips
			// that method's same-value early return and its clearing of rows, which this method
			// does itself below.
			if (Selected_EqRowDrw != null)
				{
				this___Selected_Drawing?.do_set(indent, Selected_EqRowDrw.Drawing, "", null, m, s, n);
				// When the selection moves to another drawing row, the old drawing's shape
				// multi-selection is dropped. Staying in the same row keeps it.
				if (origEqRowDrw != null && Selected_EqRowDrw != origEqRowDrw)
					origEqRowDrw.Drawing?.Sel_DrawnShapes__Clr(indent);		// cancels any multiselect that a lot of this is for
				Selected_Drawing?.setButtonsVisible(indent, true);							// also redraws it
				}
			Selected_Cell?.Get_myEqRow(false)?.myBmpCache?.clrMyGraphicsBM(indent);
			Selected_MyComment?.Get_myEqRowCmt(false)?.myBmpCache?.clrMyGraphicsBM(indent);
			clrSelected_MyTextBox(indent);

			this___Selected_EqRowCmt?.do_set(indent, null, "", null, m, s, n);
			this___Selected_EqRow?.do_set(indent, null, "", null, m, s, n);
			this___Selected_Cell?.do_set(indent, null, "", null, m, s, n);
			this___Selected_MyComment?.do_set(indent, null, "", null, m, s, n);


			if (shifted == false)
				{
				Selected_Row_List__Clr(indent);
				}
			RowsCopiedFrom_page = null;

			}
		return origRow;
		}
	//
	static get_set<MyEqRowCmt> this___Selected_EqRowCmt;
	static get_set<MyEqRowCmt> ___Selected_EqRowCmt
		{ get { if (this___Selected_EqRowCmt == null) this___Selected_EqRowCmt = new get_set<MyEqRowCmt>(); return this___Selected_EqRowCmt; } }
	public static MyEqRowCmt Selected_EqRowCmt { get { return ___Selected_EqRowCmt.get; } }
	/// <summary>
	/// Marks the outgoing comment row stale when it changes, then stores t and mirrors
	/// setSelected_EqRow: a non-null comment row clears the equation row, drawing row, cell,
	/// drawing and comment.
	/// </summary>
	public static MyEqRowCmt setSelected_EqRowCmt(string indent, MyEqRowCmt t, bool shifted = false, [CallerMemberName] string m = "", [CallerFilePath] string s = "", [CallerLineNumber] int n = 0)
		{
		if (Selected_EqRowCmt != null && Selected_EqRowCmt != t)
			Selected_EqRowCmt.myBmpCache.clrMyGraphicsBM(indent);

		// Stored before the phone read-only check, as in setSelected_EqRow.
		var origRow = ___Selected_EqRowCmt.set(indent, t);

		if (isPhone_ReadOnly && MyForms.getTop(indent) == MyForms.eForms.eForm_Editor)
			{ DebugStuff.MyDebug.DPrint_whereFrom($"{indent} Editing not alloued on phones in the editor", false); return null; }
		if (doSpecialEditMode == false)
			MyForms.Form_Editor.setIfButtonIsDisabled(indent);

		if (t != null)
			{
			MyForms.Form_Editor._this_?.TurnMsg_Off_min(indent);

			Selected_EqRow?.myBmpCache?.clrMyGraphicsBM(indent);
			Selected_EqRowDrw?.Drawing?.Sel_DrawnShapes__Clr(indent);
			Selected_EqRowDrw?.myBmpCache?.clrMyGraphicsBM(indent);
			Selected_Cell?.Get_myEqRow(false)?.myBmpCache?.clrMyGraphicsBM(indent);
			Selected_MyComment?.Get_myEqRowCmt(false)?.myBmpCache?.clrMyGraphicsBM(indent);
			clrSelected_MyTextBox(indent);

			this___Selected_EqRow?.do_set(indent, null, "", null, m, s, n);
			this___Selected_EqRowDrw = null;
			this___Selected_Cell?.do_set(indent, null, "", null, m, s, n);
			var drw = Selected_Drawing;
			this___Selected_Drawing?.do_set(indent, null, "", null, m, s, n);
			if (drw != null)
				drw.setButtonsVisible(indent, false);
			this___Selected_MyComment?.do_set(indent, null, "", null, m, s, n);

			if (shifted == false)
				{
				Selected_Row_List__Clr(indent);
				}
			RowsCopiedFrom_page = null;
			}
		return origRow;
		}
	//
	static MyLinkedList<MyBase> ___Selected_Row_List_forHighlight = null;
	/// <summary>
	/// Created on first use. It receives the rows passed to Selected_Row_List_Add but not the
	/// hidden rows of a compressed section.
	/// </summary>
	public static MyLinkedList<MyBase> Selected_Row_List_forHighlight
		{ get { if (___Selected_Row_List_forHighlight == null) ___Selected_Row_List_forHighlight = new MyLinkedList<MyBase>("Selected_Row_List_forHighlight"); return ___Selected_Row_List_forHighlight; } }
	//
	static MyLinkedList<MyBase> ___Selected_Row_List = null;
	/// <summary>
	/// Created on first use. It holds each selected row, plus the compressed rows of any collapsed
	/// section whose first row was added.
	/// </summary>
	public static MyLinkedList<MyBase> Selected_Row_List
		{ get { if (___Selected_Row_List == null) ___Selected_Row_List = new MyLinkedList<MyBase>("Selected_Row_List"); return ___Selected_Row_List; } }
	/// <summary>
	/// Adds to both lists. When the row is the first row (myIndex 0) of a compressed section, that
	/// section's compressedRows are appended to Selected_Row_List only. Example: selecting row 0 of
	/// a compressed section holding 3 hidden rows adds 4 entries to Selected_Row_List and 1 to the
	/// highlight list.
	/// </summary>
	public static void Selected_Row_List_Add(string indent, MyBase row)
		{
			Selected_Row_List.Add(row);
			Selected_Row_List_forHighlight.Add(row);
            var sr = row.Get_mySection(false);
			if (row.myIndex == 0 && sr != null && sr.isCompressed)
				foreach (var r in sr.compressedRows)
					Selected_Row_List.Add(r);
		}

	/// <summary>
	/// Comparer for selected rows. Rows in two different non-null sections are ordered by section
	/// index alone; otherwise they are ordered by their own myIndex. Example: a row at index 9 in
	/// section 1 sorts before a row at index 2 in section 3, and rows 3 and 7 of one section give
	/// -1.
	/// </summary>
	public static int CompareForSelectedRows(object n1, object n2)
		{
		// Both arguments must be MyBase and non-null; the members read below are not null-checked.
		var r1 = (MyBase)n1 as MyBase;
		var r2 = (MyBase)n2 as MyBase;

		var sr1 = r1.Get_mySection(false);
		var sr2 = r2.Get_mySection(false);
		// A row with no section falls through to the plain row-index comparison.
		if (sr1 != null && sr2 != null && sr1 != sr2)
			{
			if (sr1.myIndex < sr2.myIndex)
				return -1;
			else if (sr1.myIndex > sr2.myIndex)
				return 1;
			else
				return 0;
			}

		if (r1.myIndex < r2.myIndex)
			return -1;

		if (r1.myIndex > r2.myIndex)
			return 1;

		return 0;
		}
	//
	public static void Selected_Row_List__Add(string indent, MyBase mb)       // this is executed possibly twice -- or as many cards a row is in
		{
		// Refused on a read-only phone while the editor is on top, like the setters.
		if (isPhone_ReadOnly && MyForms.getTop(indent) == MyForms.eForms.eForm_Editor)
			{ DebugStuff.MyDebug.DPrint_whereFrom($"{indent} Editing not alloued on phones in the editor", false); return; }
		Selected_Row_List_Add(indent, mb);
		// Cleared on every addition, after the row is added.
		MyOp.OpMenus_MultiRow_List.Clear("");
            DebugStuff.MyDebug.DPrint_whereFrom($"{indent}Selected_Row_List.Add: {mb?.namedPtr}    Count: {Selected_Row_List.Count}", false);
        }
	//
	public static void Selected_Row_List__Clr(string indent)
		{
        // The message is printed only when there is something to clear; both lists are cleared on
        // every call.
        if (Selected_Row_List.Count > 0)
			{
			DebugStuff.MyDebug.DPrint_whereFrom($"{indent}Selected_Row_List.Clear:        Count: {Selected_Row_List.Count}", false);
            }

		Selected_Row_List.Clear("");
		Selected_Row_List_forHighlight.Clear("");
		}

	//
	static get_set<MyComment> this___Selected_MyComment;
	/// <summary>
	/// Created on first use; the getter below reads through it.
	/// </summary>
	static get_set<MyComment> ___Selected_MyComment
		{ get { if (this___Selected_MyComment == null) this___Selected_MyComment = new get_set<MyComment>(); return this___Selected_MyComment; } }
	public static MyComment Selected_MyComment { get { return ___Selected_MyComment.get; } }
	}
