/*
 * Holds the per-element marking, layout, scaling, grid, cursor and shape state for an editor
 * element, and moves that state to and from XML attribute text. GetAttribs reads each attribute of
 * a parsed node into a new or given instance. ToString and ToString_Size write the non-default
 * values back as ` name="value"` pairs, and the static str___ name properties are shared by both
 * directions so the names match on a round trip. The copy constructor, MergeAttr and
 * MergeAttrForInsert combine instances: booleans are OR-ed, non-zero numbers and non-empty strings
 * on this side win, and scale changes go through setScaler, which reruns the owning MyNode's size
 * calculation. The owner reference is used for debug names, for the my_widthp cell check and for
 * that size calculation, while the strip helpers remove marking attributes from raw XML text by
 * string replacement.
 */
using TMA_Cloud;


using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using DebugStuff;



namespace FenvaTra {
	/// <summary>
	/// Instances come from the (MyBase) constructor with defaults, from the copy constructor, or
	/// from GetAttribs. Many flags have private fields with setters that add debug traces or keep
	/// rules such as one row color at a time. Direct field writes inside this class, as in
	/// GetAttribs and MergeAttr, bypass those setters, so the rules hold only for callers that use
	/// the public methods.
	/// </summary>
	public class MyAttrs {
		/// <summary>
		/// Stored as the my_width attribute. A value of 0 means unset: ToString_Size leaves it out
		/// and mergeStyle_int lets the other side's value replace it.
		/// </summary>
		public int my_width;
		/// <summary>
		/// Backing store for my_widthp. Every assignment in this class goes through that property,
		/// so the at-or-above-100 clamp applies when loading and copying too.
		/// </summary>
		int __my_widthp;
		public int my_height;
		/// <summary>
		/// Written by ToString and OR-merged, but GetAttribs never assigns it. An instance parsed
		/// fresh therefore has it false, and one passed in keeps its earlier value.
		/// </summary>
		public bool isUnused;
		/// <summary>
		/// These marking flags are private so that setters can enforce their rules. The five colors
		/// and newRow are cleared together through clrRowColor, and deleted blocks selection in
		/// toggleSelected and setSelected.
		/// </summary>
		bool deleted, highlight,
		color_1, color_2, color_3, color_4, color_5,
		newRow, selected;
		/// <summary>
		/// Not meant to be set together with inserted. MergeAttr and ToString clear replaced when
		/// both are set, and the copy constructor asserts that they are not both set.
		/// </summary>
		public bool replaced;
		bool ___copied;
		/// <summary>
		/// These backing fields are public. Writing them directly skips the inserted property's
		/// debug trace.
		/// </summary>
		public bool ___fontColor1, ___fontColor2, ___fontColor3, ___fontColor4, ___inserted;
		/// <summary>
		/// The constructor sets it to false. It is saved only when true and OR-merged, so a merge
		/// cannot clear it.
		/// </summary>
		public bool stk_vert;

		/// <summary>
		/// The constructor defaults this to Center. ToString leaves out Center and invalid, so only
		/// Left, Right or another value reaches the XML.
		/// </summary>
		eHorzAlign __justify;
		/// <summary>
		/// Copied by the copy constructor only. It is not read from XML, written by ToString or
		/// merged here.
		/// </summary>
		public int font;

		/// <summary>
		/// Loaded from and saved under the attribute name my_rdonly, which is separate from
		/// read_only and its my_read_only attribute.
		/// </summary>
		public bool not_used1;

		/// <summary>
		/// GetAttribs always sets atomic_grp to false instead of reading it, while ToString writes
		/// it under my_atomic_grp when true and MergeAttr ORs it in.
		/// </summary>
		public bool atomic_grp, subscrpt, supscrpt;
		public bool comment;

		public bool starred;

		#region (FontColor14Color)
		/// <summary>
		/// Each setColor_N first calls clrRowColor and then sets its own flag, so through these
		/// setters at most one of color_1 to color_5 is on. GetAttribs, MergeAttr and the copy
		/// constructor assign the fields directly and can leave several set.
		/// </summary>
		public bool isColor_1 { get { return color_1; } }
		public void setColor_1() {
			clrRowColor();
			color_1 = true;
		}
		/// <summary>
		/// Clears only its own color. The other four colors and newRow keep their state.
		/// </summary>
		public void clrColor_1() {
			color_1 = false;
		}

		public bool isColor_2 { get { return color_2; } }
		public void setColor_2() {
			clrRowColor();
			color_2 = true;
		}
		public void clrColor_2() {
			color_2 = false;
		}

		public bool isColor_3 { get { return color_3; } }
		public void setColor_3() {
			clrRowColor();
			color_3 = true;
		}
		public void clrColor_3() {
			color_3 = false;
		}

		public bool isColor_4 { get { return color_4; } }
		public void setColor_4() {
			clrRowColor();
			color_4 = true;
		}
		public void clrColor_4() {
			color_4 = false;
		}

		public bool isColor_5 { get { return color_5; } }
		public void setColor_5() {
			clrRowColor();
			color_5 = true;
		}
		public void clrColor_5() {
			color_5 = false;
		}
		#endregion (FontColor14Color)
		public bool isNewRow { get { return newRow; } }
		/// <summary>
		/// setNewRow clears the five colors, but clrRowColor never touches newRow. A later
		/// setColor_N therefore leaves newRow set alongside the new color.
		/// </summary>
		public void setNewRow() {
			clrRowColor();
			newRow = true;
		}
		public void clrNewRow() {
			newRow = false;
		}
		/// <summary>
		/// Plain wrapper over ___copied. setCopied and clrCopied add debug traces on top of it.
		/// </summary>
		public bool copied {
			get {
				return ___copied;
			}
			set {
				___copied = value;
			}
		}

		public bool isCopied { get { return copied; } }
		/// <summary>
		/// When APP.Debug_Selection is on, this logs where the call came from, with the owner's
		/// name if there is an owner.
		/// </summary>
		public void setCopied() {
			copied = true;
			if (APP.Debug_Selection) {
				MyDebug.DPrint_whereFrom($" {owner?.namedPtr}");
			}
		}
		/// <summary>
		/// The trace fires only when the flag was set, and it uses MyDebug.kDeepStack for a deeper
		/// call stack. The flag is cleared in every case.
		/// </summary>
		public void clrCopied() {
			if (copied && APP.Debug_Selection) {
				MyDebug.DPrint_whereFrom($" {owner?.namedPtr}", MyDebug.kDeepStack);
			}
			copied = false;
		}

		/// <summary>
		/// toggleSelected and setSelected check this to refuse selecting an item marked deleted.
		/// </summary>
		public bool isDeletedAttr { get {
				return deleted;
			} }
		/// <summary>
		/// Leaves selected as it is. An item that is already selected stays selected after it is
		/// marked deleted.
		/// </summary>
		public void setDeleted() {
			deleted = true;
			if (APP.Debug_Selection) {
				MyDebug.DPrint_whereFrom($"setDeleted {owner?.namedPtr}");
			}
		}
		public void clrDeleted() {
			deleted = false;
		}

		public bool isHighlightAttr { get { return highlight; } }
		/// <summary>
		/// Sets only highlight. It does not count toward hasRowColor and is not cleared by
		/// clrRowColor.
		/// </summary>
		public void setHighlight() {
			highlight = true;
			if (APP.Debug_Selection) {
				MyDebug.DPrint_whereFrom($"setHighlight {owner?.namedPtr}");
			}
		}
		public void clrHighlight() {
			highlight = false;
		}

		/// <summary>
		/// Clears only color_1 to color_5. It leaves highlight, selected and newRow unchanged,
		/// although hasRowColor also reports selected.
		/// </summary>
		public void clrRowColor() {
			clrColor_1();
			clrColor_2();
			clrColor_3();
			clrColor_4();
			clrColor_5();
		}
		public enum eFontColorNum {
			eColor1 = 1,
			eColor2 = 2,
			eColor3 = 3,
			eColor4 = 4,
			eHighlight = 5,
			none = 6,
		}
		public static int kFunction_NoScale = 1;
		/// <summary>
		/// True when any of the five colors or selected is set. newRow and highlight do not count,
		/// so an item with only highlight reports false.
		/// </summary>
		public bool hasRowColor {
			get {
				return isColor_2 || isColor_1 || isColor_3 || isColor_4 || isColor_5 || isSelected;
			}
		}

		public bool isSelected { get {
				return selected;
			} }
		/// <summary>
		/// Not a plain inversion. A selected item is always cleared, an unselected item is set only
		/// if it is not deleted, and a deleted, unselected item stays unselected.
		/// </summary>
		public void toggleSelected() {
			if (isSelected) {
				if (APP.Debug_Selection) {
					MyDebug.DPrint_whereFrom($"clr selected: {Dynamics.NamedPtr(owner)}");
				}
				selected = false;
			} else if (!isDeletedAttr) {
				if (APP.Debug_Selection) {
					MyDebug.DPrint_whereFrom($"set selected: {Dynamics.NamedPtr(owner)}");
				}
				selected = true;
			}
		}
		/// <summary>
		/// Inverts deleted and leaves selected alone. Only the clearing path writes a debug trace.
		/// </summary>
		public void toggleDeleted() {
			if (deleted) {
				if (APP.Debug_Selection) {
					MyDebug.DPrint_whereFrom($"clr Deleted: {Dynamics.NamedPtr(owner)}");
				}
				deleted = false;
			} else {
				deleted = true;
			}
		}
		/// <summary>
		/// Returns true only when this call changed selected from false to true. Deleted items are
		/// refused unless APP.doingNoteShapeInsertion is set. For example, with deleted=true and
		/// that flag off, nothing changes and the result is false; with the flag on and selected
		/// already true, it returns false as well.
		/// </summary>
		public bool setSelected() {
			bool retVal = false;
			// if cut-paste'ing  -- allow selected deleted items to be Selected
			if (!isDeletedAttr || APP.doingNoteShapeInsertion) {
				retVal = !selected;
				if (APP.Debug_Selection) {
					MyDebug.DPrint_whereFrom($"set selected: {Dynamics.NamedPtr(owner)}", MyDebug.kDeepStack);
				}
				selected = true;
			}
			return retVal;
		}
		/// <summary>
		/// Returns the previous value, so callers can tell whether anything was actually cleared.
		/// The trace is written only when it was set.
		/// </summary>
		public bool clrSelected() {
			bool was = selected;
			if (selected && APP.Debug_Selection) {
				MyDebug.DPrint_whereFrom($"clr selected: {Dynamics.NamedPtr(owner)}", MyDebug.kDeepStack);
			}
			selected = false;
			return was;
		}

		/// <summary>
		/// Plain wrappers. Unlike the row colors, several font colors can be on at once and no
		/// setter clears the others.
		/// </summary>
		public bool fontColor1 {
			get {
				return ___fontColor1;
			}
			set {
				___fontColor1 = value;
			}
		}
		public bool fontColor2 {
			get {
				return ___fontColor2;
			}
			set {
				___fontColor2 = value;
			}
		}
		public bool fontColor3 {
			get {
				return ___fontColor3;
			}
			set {
				___fontColor3 = value;
			}
		}
		public bool fontColor4 {
			get {
				return ___fontColor4;
			}
			set {
				___fontColor4 = value;
			}
		}
		/// <summary>
		/// Every value is stored. With APP.Debug_Selection on, setting true always traces, while
		/// setting false traces only if the flag was true, so repeated clears stay quiet.
		/// </summary>
		public bool inserted {
			get {
				return ___inserted;
			}
			set {
				if (APP.Debug_Selection) {
					if (value) {
						MyDebug.DPrint_whereFrom($"set   Inserted {owner?.namedPtr}");
					} else {
						if (___inserted) {
							MyDebug.DPrint_whereFrom($"clear Inserted {owner?.namedPtr}");
						}
					}
				}
				___inserted = value;
			}
		}
		public void clrInserted() {
			inserted = false;
		}


		public eHorzAlign justify {
			get {
				return __justify;
			}
			set {
				__justify = value;
			}
		}

		/// <summary>
		/// Starts at 1, the neutral value. ToString and ToStringSmall leave out 1, and MergeAttr
		/// multiplies by the other side's value. It can be written only through setScaler,
		/// setScaler_force, GetAttribs or the copy constructor.
		/// </summary>
		private float __scaler = 1;
		public float scaler {
			get {
				return __scaler;
			}
		}

		/// <summary>
		/// Despite the scaler name, this writes fence_scaler and leaves __scaler alone. It does
		/// nothing when stk is null, and otherwise uses stk only to name the stack in debug output.
		/// </summary>
		public void setScaler_mfence(string indent, float s, MyStack stk) {
			if (stk != null) {
				if (APP.Debug_ScalerStuff) {
					MyDebug.DPrint_whereFrom($"{indent} adjustScaler by {s}    for {Dynamics.NamedPtr(stk)}");
				}

				// A zero scale is rejected through MyDebug.DoAssert before the value is stored.
				MyDebug.DoAssert(!APP.isZero(s), $"{indent}Can't set scaler to zero....ever: {Dynamics.NamedPtr(stk)}");

				fence_scaler = s;

				if (APP.Debug_ScalerStuff) {
					MyDebug.DPrint($"{indent} adjustScaler to {fence_scaler}    for {Dynamics.NamedPtr(stk)}");
				}
			}
		}

		/// <summary>
		/// Acts only when node is a MyNode. For null or any other MyBase, scaler keeps its old
		/// value. Because of this, the copy constructor and both merges change scaler only when the
		/// owner is a MyNode, so a copy made with no owner keeps the default 1.
		/// </summary>
		public void setScaler(string indent, float s, MyBase node) {
			if ((node as MyNode) != null) {
				if (APP.Debug_ScalerStuff) {
					MyDebug.DPrint_whereFrom($"{indent} -------- setScaler to {s}    for {Dynamics.NamedPtr(node)} ");
				}

				MyDebug.DoAssert(!APP.isZero(s), $"{indent}Can't set scaler to zero....ever: {Dynamics.NamedPtr(node)}");

				__scaler = s;
				if (APP.Debug_ScalerStuff) {
					MyDebug.DPrint($"{indent}scaler: {__scaler}    for: {Dynamics.NamedPtr(node)}");
				}
				(node as MyNode)?.doMySizeCalc(indent, true);
			}
		}

		/// <summary>
		/// For callers that have no MyNode. It stores the scale with the same zero check but
		/// without a node check and without recalculating any size.
		/// </summary>
		public void setScaler_force(string indent, float s) {
			if (APP.Debug_ScalerStuff) {
				MyDebug.DPrint_whereFrom($"{indent} -------- setScaler to {s}");
			}

			MyDebug.DoAssert(!APP.isZero(s), $"{indent}Can't set scaler to zero....ever: ");

			__scaler = s;
		}

		public bool stretch_w {
			get {
				return __stretch;
			}
			set {
				__stretch = value;
			}
		}
		public bool stretch_h {
			get {
				return __stretch_h;
			}
			set {
				__stretch_h = value;
			}
		}

		/// <summary>
		/// Backing fields for stretch_w and stretch_h. ToString writes both under the positioning
		/// block, using the attribute names my_stretch and my_stretch_h.
		/// </summary>
		bool __stretch, __stretch_h;

		public bool docked_l {
			get {
				return __docked_l;
			}
			set {
				__docked_l = value;
			}
		}
		public bool docked_r {
			get {
				return __docked_r;
			}
			set {
				__docked_r = value;
			}
		}
		public bool docked_b {
			get {
				return __docked_b;
			}
			set {
				__docked_b = value;
			}
		}
		/// <summary>
		/// Plain wrapper over the public __fenced field. Writes through either path are the same.
		/// </summary>
		public bool fenced {
			get {
				return __fenced;
			}
			set {
				__fenced = value;
			}
		}
		/// <summary>
		/// matched_w and matched_h are dropped by ToString when remove_positioning is set, but
		/// matched_h_l and matched_h_r are always written when true.
		/// </summary>
		public bool matched_w;
		public bool matched_h, matched_h_l, matched_h_r;
		public bool __docked_r, __docked_l, __docked_b;
		public bool __fenced;


		/// <summary>
		/// Plain wrapper over __row. The value is saved as my_row when non-zero.
		/// </summary>
		public int row {
			get {
				return __row;
			}
			set {
				__row = value;
			}
		}

		int __row;

		public int col;
		/// <summary>
		/// Loaded from and saved as my_m_row and my_m_col, separate from row and col. A value of 0
		/// is treated as unset when merging and saving.
		/// </summary>
		public int m_row, m_col;

		/// <summary>
		/// if you stack rel to your_neighbor, this relationship offset is 0, 1, -1, 2, -2 ...
		/// </summary>
		public int cellRel;

		public int page;
		public bool underllne;

		/// <summary>
		/// Written by ToString only when non-zero. Merging keeps this side's value unless it is 0.
		/// </summary>
		public int margin_x = 0;
		public int margin_y = 0;

		/// <summary>
		/// ToString writes these three only when its no_cursor argument is false. That argument
		/// defaults to true, so a default ToString call does not save them.
		/// </summary>
		public bool cursor_lt;
		public bool cursor_rt;
		public bool cursor_box;
		/// <summary>
		/// Write-only shortcut that sets no_cursor_lt and no_cursor_rt to the same value. Each side
		/// is saved separately.
		/// </summary>
		public bool no_cursor {
			set {
				no_cursor_lt = value;
				no_cursor_rt = value;
			}
		}
		public bool no_cursor_lt {
			get {
				return __no_cursor_lt;
			}
			set {
				__no_cursor_lt = value;
			}
		}
		public bool no_cursor_rt {
			get {
				return __no_cursor_rt;
			}
			set {
				__no_cursor_rt = value;
			}
		}
		public bool __no_cursor_lt, __no_cursor_rt;

		// grid
		public int grid_x {
			get {
				return __grid_x;
			}
			// Traces only when the new or the old value is non-zero, so resetting a coordinate
			// that is already 0 stays quiet. grid_y_rem, grid_end_y_rem and grid_end_y trace every
			// write instead.
			set {
				if (APP.Debug_Grid && ((value != 0) || (__grid_x != 0))) {
					MyDebug.DPrint_whereFrom($"Set __grid_x:  {value}   for  {Dynamics.NamedPtr(owner)}");
				}
				__grid_x = value;
			}
		}
		public int grid_y_rem {
			get {
				return __grid_y_rem;
			}
			set {
				// Unlike grid_x and grid_y, this traces every assignment while APP.Debug_Grid is
				// on, zero included.
				if (APP.Debug_Grid) {
					MyDebug.DPrint_whereFrom($"Set __grid_y_rem:  {value}   for  {Dynamics.NamedPtr(owner)}");
				}
				__grid_y_rem = value;
			}
		}

		public int grid_y {
			get {
				return __grid_y;
			}
			set {
				if (APP.Debug_Grid && ((value != 0) || (__grid_y != 0))) {
					MyDebug.DPrint_whereFrom($"Set __grid_y:  {value}   for  {Dynamics.NamedPtr(owner)}");
				}
				__grid_y = value;
			}
		}

		/// <summary>
		/// Plain field without a trace, unlike grid_y_rem. It is read from my_grid_x_rem and
		/// OR-less merged as an int.
		/// </summary>
		public int grid_x_rem;
		/// <summary>
		/// Public backing fields. Assigning them directly skips the APP.Debug_Grid traces in the
		/// properties above.
		/// </summary>
		public int __grid_x = 0, __grid_y_rem = 0, __grid_y = 0;

		// free draw

		public int shape_thick = 0;
		/// <summary>
		/// ToString does not write any grid, shape or free-draw value. Their attribute text comes
		/// from the attr___ builders below, while GetAttribs reads them under shape_color,
		/// shape_thick and shape_dash.
		/// </summary>
		public int shape_color = 0;
		public int shape_dash = 0;

		/// <summary>
		/// Loaded from the attributes fd_color, fd_thick and fd_dash. A value of 0 counts as unset
		/// when merging.
		/// </summary>
		public int free_draw_thick = 0;
		public int free_draw_color = 0;
		public int free_draw_dash = 0;

		/// <summary>
		/// Read with MyConvert.ToString and merged with mergeStyle_string, so an empty or null
		/// value here is replaced by the other side's value.
		/// </summary>
		public string shape;

		public int grid_w = 0;
		public int grid_h {
			get {
				return __grid_h;
			}
			set {
				__grid_h = value;
			}
		}
		int __grid_h = 0;
		public string shape_name;

		/// <summary>
		/// Same trace rule as grid_x: it logs only when the old or new value is non-zero.
		/// </summary>
		public int grid_end_x {
			get {
				return __grid_end_x;
			}
			set {
				if (APP.Debug_Grid && ((value != 0) || (__grid_end_x != 0))) {
					MyDebug.DPrint_whereFrom($"Set __grid_end_x:  {value}   for  {Dynamics.NamedPtr(owner)}");
				}
				__grid_end_x = value;
			}
		}
		public int grid_end_y_rem {
			get {
				return __grid_end_y_rem;
			}
			set {
				if (APP.Debug_Grid) {
					MyDebug.DPrint_whereFrom($"Set __grid_end_y_rem:  {value}   for  {Dynamics.NamedPtr(owner)}");
				}
				__grid_end_y_rem = value;
			}
		}
		public int grid_end_y {
			get {
				return __grid_end_y;
			}
			set {
				if (APP.Debug_Grid) {
					MyDebug.DPrint_whereFrom($"Set __grid_end_y:  {value}   for  {Dynamics.NamedPtr(owner)}");
				}
				__grid_end_y = value;
			}
		}
		public int grid_end_x_rem;
		public int __grid_end_x = 0, __grid_end_y_rem = 0, __grid_end_y = 0;

		/// <summary>
		/// Both setters trace only when the old or new value is non-zero, matching grid_x.
		/// </summary>
		public int grid_fixed_x {
			get {
				return ___grid_fixed_x;
			}
			set {
				if (APP.Debug_Grid && ((value != 0) || (___grid_fixed_x != 0))) {
					MyDebug.DPrint_whereFrom($"Set ___grid_fixed_x:  {value}   for  {Dynamics.NamedPtr(owner)}");
				}
				___grid_fixed_x = value;
			}
		}
		public int grid_fixed_y {
			get {
				return ___grid_fixed_y;
			}
			set {
				if (APP.Debug_Grid && ((value != 0) || (___grid_fixed_y != 0))) {
					MyDebug.DPrint_whereFrom($"Set ___grid_fixed_y:  {value}   for  {Dynamics.NamedPtr(owner)}");
				}
				___grid_fixed_y = value;
			}
		}
		public int ___grid_fixed_x = 0, ___grid_fixed_y = 0;

		/// <summary>
		/// Loaded from my_grid_hashes_left, my_grid_hashes_right, my_grid_hashes_up and
		/// my_grid_hashes_down, so the field names and the attribute names differ.
		/// </summary>
		public int grid_len_left;
		public int grid_len_right;
		public int grid_len_up;
		public int grid_len_down;
		/// <summary>
		/// Copied and merged, and shown by ToStringSmall, but GetAttribs does not read it.
		/// </summary>
		public int hash_start = 0;

		/// <summary>
		/// Defaults to 0, unlike scaler, and 0 counts as unset in mergeStyle_float. The debug trace
		/// fires for any non-zero value.
		/// </summary>
		public float ZoomScaler {
			get {
				return __ZoomScaler;
			}
			set {
				if (APP.Debug_Grid && (value != 0)) {
					MyDebug.DPrint_whereFrom($"Set ZoomScaler:  {value}   for  {Dynamics.NamedPtr(owner)}");
				}
				__ZoomScaler = value;
			}
		}
		/// <summary>
		/// Loaded from the attribute named HashScaler through str___majorHashSizeScaler.
		/// attr___HashScaler writes it with three decimals.
		/// </summary>
		public float HashScaler {
			get {
				return __HashScaler;
			}
			set {
				if (APP.Debug_Grid && ((value != 0))) {
					MyDebug.DPrint_whereFrom($"Set HashScaler:  {value}   for  {Dynamics.NamedPtr(owner)}");
				}
				__HashScaler = value;
			}
		}
		float __ZoomScaler = 0, __HashScaler = 0;

		/// <summary>
		/// Read from XML and merged by OR, but ToString never writes them. The attr___ builders
		/// below produce their text.
		/// </summary>
		public bool Minor_HashLines;
		public bool Major_HashLines;
		public bool HashLabels;
		public bool Axis_X;
		public bool Axis_Y;
		public int grid_spacing;

		/// <summary>
		/// Saved as my_mod_num when non-zero. Note that attr___my_mod_num defaults its argument to
		/// 1 while the field defaults to 0.
		/// </summary>
		public int mod_num = 0;

		public bool flipped;
		/// <summary>
		/// Plain wrapper over the public ___angle field. It is read from my_angle with 0 as the
		/// default.
		/// </summary>
		public int angle {
			get {
				return ___angle;
			}
			set {
				___angle = value;
			}
		}
		public int ___angle;

		public int misc_int;


		/// <summary>
		/// Saved under my_read_only. This is separate from not_used1, which uses my_rdonly.
		/// </summary>
		public bool read_only;
		public int page_y;


		public bool enabled;
		public string hyperlink;

		/// <summary>
		/// GetAttribs assigns it only while ML.doingFromXml_forUndoRedo is set. Otherwise a loaded
		/// instance keeps whatever sequence the passed-in or fresh instance already had.
		/// </summary>
		public string sequence {
			get {
				return __sequence;
			}
			set {
				__sequence = value;
			}
		}
		string __sequence;

		public bool new_4;
		/// <summary>
		/// Loaded from and saved under the attribute name my_sweep_deg, while end_type uses
		/// my_start_deg, so search by the attribute text rather than the field name.
		/// </summary>
		public int new_5 = 0;

		public int end_type;

		/// <summary>
		/// Defaults to 1. GetAttribs turns a loaded 0 into 1 and ToString leaves out both 0 and 1.
		/// Since mergeStyle_float treats only 0 as unset, a default 1 on this side wins over the
		/// other side's value.
		/// </summary>
		public float fence_scaler = 1;
		/// <summary>
		/// Follows the same rules as fence_scaler: it defaults to 1, a loaded 0 becomes 1, and 0
		/// and 1 are not saved.
		/// </summary>
		public float new_f1 = 1;

		public string filename;
		/// <summary>
		/// Holds an eFontType value as an int. GetAttribs accepts the words bold or italic as well
		/// as a number, and ToString writes it back through ConvertToVariant.
		/// </summary>
		public int mathvariant;
		string __note_shape;
		public string note_shape {
			get {
				return __note_shape;
			}
			// Every value is stored. The trace is written only for values that APP.isValid
			// accepts, so clearing to null or empty stays quiet.
			set {
				if (APP.Debug_NoteShapes && APP.isValid(value)) {
					MyDebug.DPrint_whereFrom($"Set ___note_shape:  '{value}'   for  {Dynamics.NamedPtr(owner)}");
				}
				__note_shape = value;
			}
		}
		public string close;
		public string separators;

		/// <summary>
		/// Set by the constructors. Setters use it for debug names, my_widthp uses its cell for the
		/// clamp, and setScaler acts only when it is a MyNode.
		/// </summary>
		public MyBase owner = null;

		/// <summary>
		/// Creates a fresh instance with no owner and passes true for fix_ag_scaler.
		/// </summary>
		public static MyAttrs GetAttribs_fix_ag_scaler(string indent, XmlNode N) {
			return GetAttribs(indent, N, null, null, true);
		}
		/// <summary>
		/// Returns a default instance when N is null or cannot be turned into an element. Otherwise
		/// it fills attrib in place, or a new instance if none was given, and returns it. Fields
		/// not read here (owner, font, isUnused, hash_start, and sequence outside undo/redo
		/// loading) keep their prior values. An exception during reading goes to
		/// Global.DumpException, and the partly filled instance is still returned.
		/// </summary>
		public static MyAttrs GetAttribs(string indent, XmlNode N, MyAttrs attrib = null, object owner = null, bool fix_ag_scaler = false) {
			if (N == null) {
				return new MyAttrs();
			}

			// Works from the node's serialized OuterXml, which is handed to
			// TMA_Cloud.CloudML.Get_XmlDocElement to get an element whose attributes can be read.
			XmlElement E = TMA_Cloud.CloudML.Get_XmlDocElement(indent, N.OuterXml);
			if (E == null) {
				return new MyAttrs();
			}
			MyDebug.DoAssert((E != null), $"must have valid xml here: E {N.ToString()}");

			try {
				if (attrib == null) {
					attrib = new MyAttrs();
				}

				#region ATTR
				// XmlElement.GetAttribute returns an empty string for a missing attribute, so
				// every conversion below must cope with empty input. The int conversions pass 0 as
				// their second argument.
				attrib.my_width = MyConvert.ToInt32(E.GetAttribute(str___my_width), 0);
				// Goes through the my_widthp property, so loaded values of 100 or more are
				// clamped. The left-cell case applies only when the passed-in attrib already has
				// an owner.
				attrib.my_widthp = MyConvert.ToInt32(E.GetAttribute(str___my_widthp), 0);

				attrib.my_height = MyConvert.ToInt32(E.GetAttribute(str___my_height), 0);
				// Assigned to the field directly, which skips setDeleted's trace. The
				// Debug_Deleted line below traces it instead.
				attrib.deleted = MyConvert.ToBool(E.GetAttribute(str___my_deleted));
				attrib.highlight = MyConvert.ToBool(E.GetAttribute(str___my_highlight));
				if (APP.Debug_Deleted && attrib.deleted) { MyDebug.DPrint_whereFrom($"setDeleted {attrib.owner?.namedPtr}"); }
				// The colors are assigned directly without clrRowColor, so a stored element with
				// several color flags loads with all of them set.
				attrib.color_1 = MyConvert.ToBool(E.GetAttribute(str___my_color_1));
				attrib.color_2 = MyConvert.ToBool(E.GetAttribute(str___my_color_2));
				attrib.color_3 = MyConvert.ToBool(E.GetAttribute(str___my_color_3));
				attrib.color_4 = MyConvert.ToBool(E.GetAttribute(str___my_color_4));
				attrib.color_5 = MyConvert.ToBool(E.GetAttribute(str___my_color_5));
				attrib.newRow = MyConvert.ToBool(E.GetAttribute(str___my_newrow));
				attrib.copied = MyConvert.ToBool(E.GetAttribute(str___my_copied));
				attrib.selected = MyConvert.ToBool(E.GetAttribute(str___my_selected));

				// Goes through the inserted property, so its debug trace runs during loading.
				attrib.inserted = MyConvert.ToBool(E.GetAttribute(str___my_inserted));
				attrib.fontColor1 = MyConvert.ToBool(E.GetAttribute(str___my_font_color1));
				attrib.fontColor2 = MyConvert.ToBool(E.GetAttribute(str___my_font_color2));
				attrib.fontColor3 = MyConvert.ToBool(E.GetAttribute(str___my_font_color3));
				attrib.fontColor4 = MyConvert.ToBool(E.GetAttribute(str___my_font_color4));

				attrib.replaced = MyConvert.ToBool(E.GetAttribute(str___my_replaced));
				attrib.stk_vert = MyConvert.ToBool(E.GetAttribute(str___my_stk_vert));


				attrib.justify = MyConvert.ToJustify(E.GetAttribute(str___my_justify));

				// A loaded value of 0, which includes a missing attribute if MyConvert.ToFloat
				// yields 0 for it, keeps the existing scaler (1 on a fresh instance). A non-zero
				// value is written to the field directly, without setScaler's owner check or size
				// recalculation.
				float scaler = MyConvert.ToFloat(E.GetAttribute(str___my_scaler));
				if (scaler != 0) {
					if (APP.Debug_ScalerStuff) {
						MyDebug.DPrint_whereFrom($"setScaler {attrib.owner?.namedPtr}   {scaler}");
					}
					attrib.__scaler = scaler;
				}


				attrib.stretch_w = MyConvert.ToBool(E.GetAttribute(str___my_stretch));
				attrib.stretch_h = MyConvert.ToBool(E.GetAttribute(str___my_stretch_h));
				attrib.matched_w = MyConvert.ToBool(E.GetAttribute(str___my_matched_w));
				attrib.matched_h = MyConvert.ToBool(E.GetAttribute(str___my_matched_h));
				attrib.matched_h_l = MyConvert.ToBool(E.GetAttribute(str___my_matched_h_l));
				attrib.matched_h_r = MyConvert.ToBool(E.GetAttribute(str___my_matched_h_r));

				attrib.docked_r = MyConvert.ToBool(E.GetAttribute(str___my_docked_r));
				attrib.docked_l = MyConvert.ToBool(E.GetAttribute(str___my_docked_l));
				attrib.docked_b = MyConvert.ToBool(E.GetAttribute(str___my_docked_b));

				attrib.not_used1 = MyConvert.ToBool(E.GetAttribute(str___my_rdonly));

				attrib.atomic_grp = false;
				attrib.subscrpt = MyConvert.ToBool(E.GetAttribute(str___my_subscrpt));
				attrib.supscrpt = MyConvert.ToBool(E.GetAttribute(str___my_supscrpt));
				attrib.fenced = MyConvert.ToBool(E.GetAttribute(str___my_fenced));
				attrib.comment = MyConvert.ToBool(E.GetAttribute(str___my_comment));
				attrib.starred = MyConvert.ToBool(E.GetAttribute(str___my_starred));


				attrib.m_row = MyConvert.ToInt32(E.GetAttribute(str___my_m_row), 0);
				attrib.m_col = MyConvert.ToInt32(E.GetAttribute(str___my_m_col), 0);
				attrib.row = MyConvert.ToInt32(E.GetAttribute(str___my_row), 0);
				attrib.col = MyConvert.ToInt32(E.GetAttribute(str___my_col), 0);
				attrib.cellRel = MyConvert.ToInt32(E.GetAttribute(str___my_cellRel), 0);

				attrib.page = MyConvert.ToInt32(E.GetAttribute(str___my_page), 0);
				attrib.underllne = MyConvert.ToBool(E.GetAttribute(str___my_underllne));

				attrib.margin_x = MyConvert.ToInt32(E.GetAttribute(str___my_margin_x), 0);
				attrib.margin_y = MyConvert.ToInt32(E.GetAttribute(str___my_margin_y), 0);
				attrib.cursor_lt = MyConvert.ToBool(E.GetAttribute(str___my_cursor_lt));
				attrib.cursor_rt = MyConvert.ToBool(E.GetAttribute(str___my_cursor_rt));
				attrib.cursor_box = MyConvert.ToBool(E.GetAttribute(str___my_cursor_box));
				attrib.no_cursor_lt = MyConvert.ToBool(E.GetAttribute(str___my_no_cursor_lt));
				attrib.no_cursor_rt = MyConvert.ToBool(E.GetAttribute(str___my_no_cursor_rt));

				// These go through the grid properties, so APP.Debug_Grid traces fire during
				// loading; grid_x_rem and grid_end_x_rem are plain fields and do not trace.
				attrib.grid_x = MyConvert.ToInt32(E.GetAttribute(str___my_grid_x), 0);
				attrib.grid_y = MyConvert.ToInt32(E.GetAttribute(str___my_grid_y), 0);
				attrib.grid_x_rem = MyConvert.ToInt32(E.GetAttribute(str___my_grid_x_rem), 0);
				attrib.grid_y_rem = MyConvert.ToInt32(E.GetAttribute(str___my_grid_y_rem), 0);

				attrib.shape = MyConvert.ToString(E.GetAttribute(str___my_shape));
				attrib.grid_w = MyConvert.ToInt32(E.GetAttribute(str___my_grid_w), 0);
				attrib.grid_h = MyConvert.ToInt32(E.GetAttribute(str___my_grid_h), 0);
				attrib.shape_name = MyConvert.ToString(E.GetAttribute(str___my_shape_name));

				attrib.grid_end_x = MyConvert.ToInt32(E.GetAttribute(str___my_grid_end_x), 0);
				attrib.grid_end_y = MyConvert.ToInt32(E.GetAttribute(str___my_grid_end_y), 0);
				attrib.grid_end_x_rem = MyConvert.ToInt32(E.GetAttribute(str___my_grid_end_x_rem), 0);
				attrib.grid_end_y_rem = MyConvert.ToInt32(E.GetAttribute(str___my_grid_end_y_rem), 0);

				attrib.grid_fixed_x = MyConvert.ToInt32(E.GetAttribute(str___my_grid_fixed_x), 0);
				attrib.grid_fixed_y = MyConvert.ToInt32(E.GetAttribute(str___my_grid_fixed_y), 0);

				attrib.grid_len_left = MyConvert.ToInt32(E.GetAttribute(str___my_grid_hashes_left), 0);
				attrib.grid_len_right = MyConvert.ToInt32(E.GetAttribute(str___my_grid_hashes_right), 0);
				attrib.grid_len_up = MyConvert.ToInt32(E.GetAttribute(str___my_grid_hashes_up), 0);
				attrib.grid_len_down = MyConvert.ToInt32(E.GetAttribute(str___my_grid_hashes_down), 0);
				attrib.ZoomScaler = MyConvert.ToFloat(E.GetAttribute(str___ZoomScaler));

				attrib.HashScaler = MyConvert.ToFloat(E.GetAttribute(str___majorHashSizeScaler));
				attrib.free_draw_color = MyConvert.ToInt32(E.GetAttribute(str___my_free_draw_color), 0);
				attrib.free_draw_thick = MyConvert.ToInt32(E.GetAttribute(str___my_free_draw_thick), 0);
				attrib.free_draw_dash = MyConvert.ToInt32(E.GetAttribute(str___my_free_draw_dash), 0);

				attrib.shape_color = MyConvert.ToInt32(E.GetAttribute(str___my_shape_color), 0);
				attrib.shape_thick = MyConvert.ToInt32(E.GetAttribute(str___my_shape_thick), 0);
				attrib.shape_dash = MyConvert.ToInt32(E.GetAttribute(str___my_shape_dash), 0);

				attrib.Minor_HashLines = MyConvert.ToBool(E.GetAttribute(str___Minor_HashLines));
				attrib.Major_HashLines = MyConvert.ToBool(E.GetAttribute(str___Major_HashLines));
				attrib.HashLabels = MyConvert.ToBool(E.GetAttribute(str___HashLabels));
				attrib.Axis_X = MyConvert.ToBool(E.GetAttribute(str___Axis_X));
				attrib.Axis_Y = MyConvert.ToBool(E.GetAttribute(str___Axis_Y));

				attrib.grid_spacing = MyConvert.ToInt32(E.GetAttribute(str___my_grid_spacing), 0);
				attrib.mod_num = MyConvert.ToInt32(E.GetAttribute(str___my_mod_num), 0);
				attrib.angle = MyConvert.ToInt32(E.GetAttribute(str___my_angle), 0);
				attrib.flipped = MyConvert.ToBool(E.GetAttribute(str___my_flipped));
				attrib.misc_int = MyConvert.ToInt32(E.GetAttribute(str___my_misc_int), 0);
				attrib.read_only = MyConvert.ToBool(E.GetAttribute(str___my_read_only));

				attrib.page_y = MyConvert.ToInt32(E.GetAttribute(str___my_page_y), 0);

				attrib.enabled = MyConvert.ToBool(E.GetAttribute(str___my_enabled));
				attrib.hyperlink = MyConvert.ToString(E.GetAttribute(str___my_hyperlink));
				// The value is always read, but it is stored only while loading for undo/redo, and
				// found values are logged then.
				string seq = MyConvert.ToString(E.GetAttribute(str___my_sequence));
				if (ML.doingFromXml_forUndoRedo) {
					if (APP.isValid(seq)) {
						MyDebug.DPrint($"{indent} found attr sequence: {Dynamics.NamedPtr(owner)}   {seq}");
					}

					attrib.sequence = seq;
				} else {
					_ = APP.isValid(attrib.sequence);
				}
				attrib.new_4 = MyConvert.ToBool(E.GetAttribute(str___my_new_4));
				attrib.new_5 = MyConvert.ToInt32(E.GetAttribute(str___my_new_5), 0);

				attrib.end_type = MyConvert.ToInt32(E.GetAttribute(str___my_end_type), 0);

				attrib.filename = MyConvert.ToString(E.GetAttribute(str___my_filename));
				string mv = E.GetAttribute(str___my_mathvariant);
				// The words bold and italic map through getTypeFromVariant, for example bold gives
				// (int)eFontType.Node_Bold. Any other text goes to MyConvert.ToInt32 with default
				// 0.
				attrib.mathvariant = (mv == mvariant___bold || mv == mvariant___italic) ? (int)getTypeFromVariant(mv) : MyConvert.ToInt32(mv, 0);
				attrib.note_shape = MyConvert.ToString(E.GetAttribute(str___my_note_shape));
				attrib.close = MyConvert.ToString(E.GetAttribute(str___my_close));
				attrib.separators = MyConvert.ToString(E.GetAttribute(str___my_separators));

				float __fence_scaler = MyConvert.ToFloat(E.GetAttribute(str___my_fence_scaler));
				// A 0 result becomes 1, so fence_scaler never loads as 0. new_f1 below follows the
				// same rule.
				attrib.fence_scaler = (__fence_scaler == 0) ? 1 : __fence_scaler;

				float __new_f1 = MyConvert.ToFloat(E.GetAttribute(str___my_new_f1));
				attrib.new_f1 = (__new_f1 == 0) ? 1 : __new_f1;
				#endregion ATTR
			} catch (System.Exception exc) {
				Global.DumpException(exc);
			}
			return attrib;
		}
		/// <summary>
		/// Sets justify to Center and stk_vert to false. All other fields keep their C# defaults or
		/// initializers, so scaler, fence_scaler and new_f1 start at 1.
		/// </summary>
		public MyAttrs(MyBase o = null) {
			this.justify = eHorzAlign.Center;
			this.stk_vert = false;
			this.owner = o;
		}
		/// <summary>
		/// Copies field by field from attr. owner is set first because the property setters and
		/// setScaler below read it: my_widthp checks the owner's cell, and scaler is copied only
		/// when o is a MyNode, which then recalculates o's size.
		/// </summary>
		public MyAttrs(MyAttrs attr, MyBase o = null) {
			owner = o;

			this.my_width = attr.my_width;
			this.my_widthp = attr.my_widthp;
			this.my_height = attr.my_height;
			this.isUnused = attr.isUnused;
			this.deleted = attr.deleted;
			this.highlight = attr.highlight;
			if (APP.Debug_Deleted && deleted) { MyDebug.DPrint_whereFrom($"setDeleted {owner?.namedPtr}"); }
			this.color_1 = attr.color_1;
			this.color_2 = attr.color_2;
			this.color_3 = attr.color_3;
			this.color_4 = attr.color_4;
			this.color_5 = attr.color_5;
			this.newRow = attr.newRow;
			this.copied = attr.copied;
			this.selected = attr.selected;
			this.inserted = attr.inserted;
			this.fontColor1 = attr.fontColor1;
			this.fontColor2 = attr.fontColor2;
			this.fontColor3 = attr.fontColor3;
			this.fontColor4 = attr.fontColor4;
			this.replaced = attr.replaced;
			this.stk_vert = attr.stk_vert;

			this.justify = attr.justify;
			this.font = attr.font;
			// With o null or not a MyNode this leaves scaler at 1 instead of attr.scaler.
			setScaler(" constructor: ", attr.scaler, o);

			this.stretch_w = attr.stretch_w;
			this.stretch_h = attr.stretch_h;
			this.matched_w = attr.matched_w;
			this.matched_h = attr.matched_h;
			this.matched_h_l = attr.matched_h_l;
			this.matched_h_r = attr.matched_h_r;
			this.docked_r = attr.docked_r;
			this.docked_l = attr.docked_l;
			this.docked_b = attr.docked_b;

			this.not_used1 = attr.not_used1;
			this.atomic_grp = attr.atomic_grp;
			this.subscrpt = attr.subscrpt;
			this.supscrpt = attr.supscrpt;
			this.fenced = attr.fenced;
			this.comment = attr.comment;
			this.starred = attr.starred;
			this.m_row = attr.m_row;
			this.m_col = attr.m_col;
			this.row = attr.row;
			this.col = attr.col;
			this.cellRel = attr.cellRel;
			this.color_2 = attr.color_2;
			this.page = attr.page;
			this.underllne = attr.underllne;

			this.margin_x = attr.margin_x;
			this.margin_y = attr.margin_y;
			this.cursor_lt = attr.cursor_lt;
			this.cursor_rt = attr.cursor_rt;
			this.cursor_box = attr.cursor_box;
			this.no_cursor_lt = attr.no_cursor_lt;
			this.no_cursor_rt = attr.no_cursor_rt;

			this.grid_x = attr.grid_x;
			this.grid_y = attr.grid_y;
			this.grid_x_rem = attr.grid_x_rem;
			this.grid_y_rem = attr.grid_y_rem;

			this.free_draw_color = attr.free_draw_color;
			this.free_draw_thick = attr.free_draw_thick;
			this.free_draw_dash = attr.free_draw_dash;

			this.shape_color = attr.shape_color;
			this.shape_thick = attr.shape_thick;
			this.shape_dash = attr.shape_dash;
			this.shape = attr.shape;
			this.grid_w = attr.grid_w;
			this.grid_h = attr.grid_h;
			this.shape_name = attr.shape_name;

			this.grid_end_x = attr.grid_end_x;
			this.grid_end_y = attr.grid_end_y;
			this.grid_end_x_rem = attr.grid_end_x_rem;
			this.grid_end_y_rem = attr.grid_end_y_rem;

			this.grid_fixed_x = attr.grid_fixed_x;
			this.grid_fixed_y = attr.grid_fixed_y;

			this.grid_len_left = attr.grid_len_left;
			this.grid_len_right = attr.grid_len_right;
			this.grid_len_up = attr.grid_len_up;
			this.grid_len_down = attr.grid_len_down;
			this.hash_start = attr.hash_start;
			this.grid_spacing = attr.grid_spacing;

			this.mod_num = attr.mod_num;
			this.angle = attr.angle;
			this.flipped = attr.flipped;
			this.misc_int = attr.misc_int;
			this.read_only = attr.read_only;

			this.page_y = attr.page_y;

			this.enabled = attr.enabled;
			this.hyperlink = attr.hyperlink;
			this.sequence = attr.sequence;

			this.new_4 = attr.new_4;
			this.new_5 = attr.new_5;

			this.end_type = attr.end_type;

			this.fence_scaler = attr.fence_scaler;

			this.new_f1 = attr.new_f1;

			this.filename = attr.filename;
			this.mathvariant = attr.mathvariant;
			this.note_shape = attr.note_shape;
			this.close = attr.close;
			this.separators = attr.separators;
			// The copy keeps attr's inserted and replaced as they are, so this assert reports a
			// source that had both set.
			MyDebug.DoAssert(!inserted || !replaced, "Can't have both of these set");
		}
		/// <summary>
		/// Null and empty are both treated as absent. ToStringSmall and ToString use this to skip
		/// strings that have no value.
		/// </summary>
		bool isValid(string s) {
			if (s == null) return false;
			if (s == "") return false;
			return true;
		}
		/// <summary>
		/// Builds a short debug tag from the set flags and non-zero values, each ending in a dot,
		/// then trims trailing dots and wraps the result in brackets. Example: with selected set
		/// and grid_x=3 it builds [sel.gx-3. and returns [sel.gx-3]. With nothing set it returns an
		/// empty string.
		/// </summary>
		public string ToStringSmall() {
			string retVal = "[";
			retVal += (deleted) ? $"del." : "";
			retVal += (copied) ? $"cp." : "";
			retVal += (selected) ? $"sel." : "";
			retVal += (isUnused) ? $"e." : "";
			retVal += (highlight) ? $"h." : "";
			retVal += (color_1) ? $"c1." : "";
			retVal += (color_2) ? $"c2." : "";
			retVal += (color_3) ? $"c3." : "";
			retVal += (color_4) ? $"c4." : "";
			retVal += (color_5) ? $"c5." : "";
			retVal += (newRow) ? $"n." : "";
			retVal += (inserted) ? $"i." : "";
			retVal += (fontColor1) ? $"f1." : "";
			retVal += (fontColor2) ? $"f2." : "";
			retVal += (fontColor3) ? $"f3." : "";
			retVal += (fontColor4) ? $"f4." : "";
			retVal += (replaced) ? $"r." : "";
			retVal += (stretch_w) ? $"sw." : "";
			retVal += (stretch_h) ? $"sh." : "";
			retVal += (matched_w) ? $"mw." : "";
			retVal += (matched_h) ? $"mh." : "";
			retVal += (matched_h_l) ? $"ml." : "";
			retVal += (matched_h_r) ? $"mr." : "";
			retVal += (docked_r) ? $"dr." : "";
			retVal += (docked_l) ? $"dl." : "";
			retVal += (docked_b) ? $"db." : "";
			retVal += (atomic_grp) ? $"ag." : "";
			retVal += (subscrpt) ? $"sb." : "";
			retVal += (supscrpt) ? $"sp." : "";
			retVal += (fenced) ? $"f." : "";
			retVal += (comment) ? $"c." : "";
			retVal += (underllne) ? $"1." : "";

			// Numeric parts carry their value, as in mx-4 or my:2. scaler appears only when it is
			// not 1, so a default scale adds nothing.
			retVal += (margin_x != 0) ? $"mx-" + margin_x.ToString() + "." : "";
			retVal += (margin_y != 0) ? $"my:" + margin_y.ToString() + "." : "";
			retVal += (scaler != 1) ? $"sc-" + scaler.ToString() + "." : "";

			retVal += (cursor_lt) ? $"cl." : "";
			retVal += (cursor_rt) ? $"cr." : "";
			retVal += (cursor_box) ? $"cb." : "";
			retVal += (no_cursor_lt) ? $"nl." : "";
			retVal += (no_cursor_rt) ? $"nr." : "";

			retVal += (grid_x != 0) ? $"gx-" + grid_x.ToString() + "." : "";
			retVal += (grid_y != 0) ? $"gy-" + grid_y.ToString() + "." : "";
			retVal += (grid_w != 0) ? $"gw-" + grid_w.ToString() + "." : "";
			retVal += (grid_h != 0) ? $"gh-" + grid_h.ToString() + "." : "";
			retVal += (shape_color != 0) ? $"clr." + shape_color.ToString() + "." : "";
			retVal += (shape_thick != 0) ? $"thk." + shape_thick.ToString() + "." : "";
			retVal += (shape_dash != 0) ? $"dsh." + shape_dash.ToString() + "." : "";
			retVal += (isValid(shape)) ? $"sh." + shape + "." : "";
			retVal += (isValid(shape_name)) ? $"sn." + shape_name + "." : "";

			retVal += (grid_end_x != 0) ? $"ex." + grid_end_x.ToString() + "." : "";
			retVal += (grid_end_y != 0) ? $"ey." + grid_end_y.ToString() + "." : "";
			retVal += (grid_fixed_x != 0) ? $"fx." + grid_fixed_x.ToString() + "." : "";
			retVal += (grid_fixed_y != 0) ? $"fy." + grid_fixed_y.ToString() + "." : "";
			retVal += (grid_len_left != 0) ? $"ll." + grid_len_left.ToString() + "." : "";
			retVal += (grid_len_right != 0) ? $"lr." + grid_len_right.ToString() + "." : "";
			retVal += (grid_len_up != 0) ? $"lu." + grid_len_up.ToString() + "." : "";
			retVal += (grid_len_down != 0) ? $"ld." + grid_len_down.ToString() + "." : "";
			retVal += (hash_start != 0) ? $"hs." + hash_start.ToString() + "." : "";
			retVal += (grid_spacing != 0) ? $"gs." + grid_spacing.ToString() + "." : "";

			retVal += (mod_num != 0) ? $"n." + mod_num.ToString() + "." : "";
			retVal += (angle != 0) ? $"l." + angle.ToString() + "." : "";
			retVal += (flipped) ? $"f." : "";
			retVal += (misc_int != 0) ? $"l." + misc_int.ToString() + "." : "";
			retVal += (read_only) ? $"ro." + read_only.ToString() + "." : "";

			retVal += (page_y != 0) ? $"py." + page_y.ToString() + "." : "";

			retVal += (enabled) ? $"en." + enabled.ToString() + "." : "";
			retVal += (isValid(hyperlink)) ? $"l." + hyperlink + "." : "";
			retVal += (isValid(sequence)) ? $"sq." + sequence + "." : "";

			retVal += (new_4) ? $"l." + new_4.ToString() + "." : "";
			retVal += (new_5 != 0) ? $"std." + new_5.ToString() + "." : "";

			retVal += (end_type != 0) ? $"et." + end_type.ToString() + "." : "";

			retVal += (fence_scaler != 1) ? $"fs-" + fence_scaler.ToString() + "." : "";

			retVal += (isValid(filename)) ? $"1." : "";
			retVal += (isValid(close)) ? $"c-" + close + "." : "";
			retVal += (isValid(separators)) ? $"s-" + separators + "." : "";

			// Alignment is added only for MyStack owners. A stack with nothing else set and
			// justify Center gives [C], while invalid adds nothing.
			if ((owner != null) && (owner is MyStack)) {
				switch (justify) {
					case eHorzAlign.invalid: { }
						break;
					case eHorzAlign.Center: { retVal += "C."; }
						break;
					case eHorzAlign.Left: { retVal += "L."; }
						break;
					case eHorzAlign.Right: { retVal += "R."; }
						break;
					default: { }
						break;
				}
				retVal = retVal ?? "";
			}
			// TrimEnd removes every trailing dot, not just one, before the closing bracket is
			// added.
			retVal = retVal.TrimEnd('.');
			retVal += "]";
			if (retVal == "[]") {
				retVal = "";
			}

			return retVal;
		}
		/// <summary>
		/// Splits on dashes and skips empty pieces, so "3-10-" gives [3, 10]. Null or empty input
		/// returns null rather than an empty list. Because the dash is the separator, "-5" also
		/// gives [5]. Each piece goes through Convert.ToInt32, which throws FormatException on
		/// non-numeric text, and nothing here catches it.
		/// </summary>
		public static List<int> ParseShapeNums(string num_str) {
			List<int> rvList = null;
			#region EXTRACT VALUES FROM 'val'
			if ((num_str != null) && (num_str != "")) {
				MyDebug.DPrint($"num_str: '{num_str}'");
				rvList = new List<int>();
				// a-b-c-d-
				string[] stokens = num_str.Split(new char[] { '-' });
				foreach (string n in stokens) {
					if (n != "") {
						MyDebug.DPrint($"num: '{n}'");
						rvList.Add(Convert.ToInt32(n));
					}
				}
			}
			#endregion EXTRACT VALUES FROM 'val'

			return rvList;
		}
		/// <summary>
		/// The first style wins unless it is null or empty. For example ("", "x") gives "x" and
		/// ("a", "x") gives "a".
		/// </summary>
		public static string mergeStyle_string(string style_0, string style_1) {
			if ((style_0 != null) && (style_0 != "")) {
				return style_0;
			} else {
				return style_1;
			}
		}
		/// <summary>
		/// 0 means unset, so (0, 4) gives 4 and (2, 4) gives 2. A deliberate 0 on the first side
		/// can never override a non-zero second side.
		/// </summary>
		public static int mergeStyle_int(int style_0, int style_1) {
			if (style_0 != 0) {
				return style_0;
			} else {
				return style_1;
			}
		}
		/// <summary>
		/// Same rule as mergeStyle_int, with 0 as the unset marker.
		/// </summary>
		public static uint mergeStyle_uint(uint style_0, uint style_1) {
			if (style_0 != 0) {
				return style_0;
			} else {
				return style_1;
			}
		}
		/// <summary>
		/// Only an exact 0 counts as unset. A default of 1 on the first side, as with fence_scaler,
		/// keeps 1 over any value from the second side.
		/// </summary>
		public static float mergeStyle_float(float style_0, float style_1) {
			if (style_0 != 0) {
				return style_0;
			} else {
				return style_1;
			}
		}
		/// <summary>
		/// Logical OR, so once either side is true the result is true. A merge can never clear a
		/// flag.
		/// </summary>
		public static bool mergeStyle_bool(bool style_0, bool style_1) {
			return style_0 | style_1;
		}
		/// <summary>
		/// Unlike the other merges, the second style wins here. Each side counts only if it is
		/// neither Center nor invalid, and Center is the fallback. Examples: (Left, Right) gives
		/// Right, (Left, Center) gives Left, and (invalid, invalid) gives Center.
		/// </summary>
		public static eHorzAlign mergeStyle_justify(eHorzAlign style_0, eHorzAlign style_1) {
			eHorzAlign rv = eHorzAlign.Center;
			switch (style_0) {
				case eHorzAlign.invalid: { }
					break;
				case eHorzAlign.Center: { }
					break;
				default: {
						rv = style_0;
					}
					break;
			}
			switch (style_1) {
				case eHorzAlign.invalid: { }
					break;
				case eHorzAlign.Center: { }
					break;
				default: {
						rv = style_1;
					}
					break;
			}
			return rv;
		}
		/// <summary>
		/// Merges only a small subset of fields for inserted content. Its scaler is replaced by
		/// attr.scaler rather than multiplied, and only when the owner is a MyNode. A null attr
		/// changes nothing.
		/// </summary>
		public void MergeAttrForInsert(MyAttrs attr) {
			if (attr != null) {
				this.isUnused = mergeStyle_bool(this.isUnused, attr.isUnused);

				this.selected = mergeStyle_bool(this.selected, attr.selected);
				this.setScaler(" Merge: ", attr.scaler, this.owner);

				this.not_used1 = mergeStyle_bool(this.not_used1, attr.not_used1);

				this.comment = mergeStyle_bool(this.comment, attr.comment);
				this.starred = mergeStyle_bool(this.starred, attr.starred);
				this.page = mergeStyle_int(this.page, attr.page);
				this.underllne = mergeStyle_bool(this.underllne, attr.underllne);
			}
		}

		/// <summary>
		/// Combines attr into this instance. Booleans are OR-ed, this side's non-zero numbers and
		/// non-empty strings win, and justify favors attr unless skipJustify is set. A null attr
		/// changes nothing.
		/// </summary>
		public void MergeAttr(MyAttrs attr, bool skipJustify = false) {
			if (attr != null) {
				this.my_width = mergeStyle_int(this.my_width, attr.my_width);
				this.my_widthp = mergeStyle_int(this.my_widthp, attr.my_widthp);
				this.my_height = mergeStyle_int(this.my_height, attr.my_height);
				this.isUnused = mergeStyle_bool(this.isUnused, attr.isUnused);
				this.deleted = mergeStyle_bool(this.deleted, attr.deleted);
				this.highlight = mergeStyle_bool(this.highlight, attr.highlight);
				// MergeAttr assigns deleted directly, so this trace stands in for setDeleted's
				// debug output.
				if (APP.Debug_Deleted && deleted) { MyDebug.DPrint_whereFrom($"setDeleted {owner?.namedPtr}"); }
				// Colors are OR-ed without clrRowColor, so merging two items with different row
				// colors leaves both flags set.
				this.color_1 = mergeStyle_bool(this.color_1, attr.color_1);
				this.color_2 = mergeStyle_bool(this.color_2, attr.color_2);
				this.color_3 = mergeStyle_bool(this.color_3, attr.color_3);
				this.color_4 = mergeStyle_bool(this.color_4, attr.color_4);
				this.color_5 = mergeStyle_bool(this.color_5, attr.color_5);
				this.newRow = mergeStyle_bool(this.newRow, attr.newRow);
				this.selected = mergeStyle_bool(this.selected, attr.selected);
				this.copied = mergeStyle_bool(this.copied, attr.copied);
				this.inserted = mergeStyle_bool(this.inserted, attr.inserted);
				this.fontColor1 = mergeStyle_bool(this.fontColor1, attr.fontColor1);
				this.fontColor2 = mergeStyle_bool(this.fontColor2, attr.fontColor2);
				this.fontColor3 = mergeStyle_bool(this.fontColor3, attr.fontColor3);
				this.fontColor4 = mergeStyle_bool(this.fontColor4, attr.fontColor4);
				this.replaced = mergeStyle_bool(this.replaced, attr.replaced);
				this.stk_vert = mergeStyle_bool(this.stk_vert, attr.stk_vert);

				if (!skipJustify) {
					this.justify = mergeStyle_justify(this.justify, attr.justify);
				}

				// Scales combine by multiplication, for example 2 × 1.5 gives 3, and the owner's
				// size is then recalculated. If the owner is not a MyNode the product is discarded
				// and scaler stays unchanged.
				this.setScaler(" Merge: ", this.scaler * attr.scaler, this.owner);

				this.stretch_w = mergeStyle_bool(this.stretch_w, attr.stretch_w);
				this.stretch_h = mergeStyle_bool(this.stretch_h, attr.stretch_h);
				this.matched_w = mergeStyle_bool(this.matched_w, attr.matched_w);
				this.matched_h = mergeStyle_bool(this.matched_h, attr.matched_h);
				this.matched_h_l = mergeStyle_bool(this.matched_h_l, attr.matched_h_l);
				this.matched_h_r = mergeStyle_bool(this.matched_h_r, attr.matched_h_r);

				this.docked_r = mergeStyle_bool(this.docked_r, attr.docked_r);
				this.docked_l = mergeStyle_bool(this.docked_l, attr.docked_l);
				this.docked_b = mergeStyle_bool(this.docked_b, attr.docked_b);

				this.not_used1 = mergeStyle_bool(this.not_used1, attr.not_used1);
				this.atomic_grp = mergeStyle_bool(this.atomic_grp, attr.atomic_grp);
				this.subscrpt = mergeStyle_bool(this.subscrpt, attr.subscrpt);
				this.supscrpt = mergeStyle_bool(this.supscrpt, attr.supscrpt);
				this.fenced = mergeStyle_bool(this.fenced, attr.fenced);
				this.comment = mergeStyle_bool(this.comment, attr.comment);
				this.starred = mergeStyle_bool(this.starred, attr.starred);
				this.m_row = mergeStyle_int(this.m_row, attr.m_row);
				this.m_col = mergeStyle_int(this.m_col, attr.m_col);
				this.row = mergeStyle_int(this.row, attr.row);
				this.col = mergeStyle_int(this.col, attr.col);
				this.cellRel = mergeStyle_int(this.cellRel, attr.cellRel);

				this.page = mergeStyle_int(this.page, attr.page);
				this.underllne = mergeStyle_bool(this.underllne, attr.underllne);

				this.margin_x = mergeStyle_int(this.margin_x, attr.margin_x);
				this.margin_y = mergeStyle_int(this.margin_y, attr.margin_y);
				this.cursor_lt = mergeStyle_bool(this.cursor_lt, attr.cursor_lt);
				this.cursor_rt = mergeStyle_bool(this.cursor_rt, attr.cursor_rt);
				this.cursor_box = mergeStyle_bool(this.cursor_box, attr.cursor_box);
				this.no_cursor_lt = mergeStyle_bool(this.no_cursor_lt, attr.no_cursor_lt);
				this.no_cursor_rt = mergeStyle_bool(this.no_cursor_rt, attr.no_cursor_rt);

				this.grid_x = mergeStyle_int(this.grid_x, attr.grid_x);
				this.grid_y = mergeStyle_int(this.grid_y, attr.grid_y);
				this.grid_x_rem = mergeStyle_int(this.grid_x_rem, attr.grid_x_rem);
				this.grid_y_rem = mergeStyle_int(this.grid_y_rem, attr.grid_y_rem);

				this.shape_color = mergeStyle_int(this.shape_color, attr.shape_color);
				this.shape_thick = mergeStyle_int(this.shape_thick, attr.shape_thick);
				this.shape_dash = mergeStyle_int(this.shape_dash, attr.shape_dash);
				this.free_draw_color = mergeStyle_int(this.free_draw_color, attr.free_draw_color);
				this.free_draw_thick = mergeStyle_int(this.free_draw_thick, attr.free_draw_thick);
				this.free_draw_dash = mergeStyle_int(this.free_draw_dash, attr.free_draw_dash);
				this.shape = mergeStyle_string(this.shape, attr.shape);
				this.grid_w = mergeStyle_int(this.grid_w, attr.grid_w);
				this.grid_h = mergeStyle_int(this.grid_h, attr.grid_h);
				this.shape_name = mergeStyle_string(this.shape_name, attr.shape_name);

				this.grid_end_x = mergeStyle_int(this.grid_end_x, attr.grid_end_x);
				this.grid_end_y = mergeStyle_int(this.grid_end_y, attr.grid_end_y);
				this.grid_end_x_rem = mergeStyle_int(this.grid_end_x_rem, attr.grid_end_x_rem);
				this.grid_end_y_rem = mergeStyle_int(this.grid_end_y_rem, attr.grid_end_y_rem);

				this.grid_fixed_x = mergeStyle_int(this.grid_fixed_x, attr.grid_fixed_x);
				this.grid_fixed_y = mergeStyle_int(this.grid_fixed_y, attr.grid_fixed_y);

				this.grid_len_left = mergeStyle_int(this.grid_len_left, attr.grid_len_left);
				this.grid_len_right = mergeStyle_int(this.grid_len_right, attr.grid_len_right);
				this.grid_len_up = mergeStyle_int(this.grid_len_up, attr.grid_len_up);
				this.grid_len_down = mergeStyle_int(this.grid_len_down, attr.grid_len_down);
				this.ZoomScaler = mergeStyle_float(this.ZoomScaler, attr.ZoomScaler);
				this.HashScaler = mergeStyle_float(this.HashScaler, attr.HashScaler);
				this.Minor_HashLines = mergeStyle_bool(this.Minor_HashLines, attr.Minor_HashLines);
				this.Major_HashLines = mergeStyle_bool(this.Major_HashLines, attr.Major_HashLines);
				this.HashLabels = mergeStyle_bool(this.HashLabels, attr.HashLabels);
				this.Axis_X = mergeStyle_bool(this.Axis_X, attr.Axis_X);
				this.Axis_Y = mergeStyle_bool(this.Axis_Y, attr.Axis_Y);
				this.hash_start = mergeStyle_int(this.hash_start, attr.hash_start);
				this.grid_spacing = mergeStyle_int(this.grid_spacing, attr.grid_spacing);

				this.mod_num = mergeStyle_int(this.mod_num, attr.mod_num);

				this.angle = mergeStyle_int(this.angle, attr.angle);

				this.flipped = mergeStyle_bool(this.flipped, attr.flipped);
				this.misc_int = mergeStyle_int(this.misc_int, attr.misc_int);
				this.read_only = mergeStyle_bool(this.read_only, attr.read_only);

				this.page_y = mergeStyle_int(this.page_y, attr.page_y);

				this.enabled = mergeStyle_bool(this.enabled, attr.enabled);
				this.hyperlink = mergeStyle_string(this.hyperlink, attr.hyperlink);
				this.sequence = mergeStyle_string(this.sequence, attr.sequence);

				this.new_4 = mergeStyle_bool(this.new_4, attr.new_4);
				this.new_5 = mergeStyle_int(this.new_5, attr.new_5);

				this.end_type = mergeStyle_int(this.end_type, attr.end_type);

				// With this side at its default 1, attr's fence_scaler is ignored, because
				// mergeStyle_float treats only 0 as unset.
				this.fence_scaler = mergeStyle_float(this.fence_scaler, attr.fence_scaler);

				this.new_f1 = mergeStyle_float(this.new_f1, attr.new_f1);

				this.filename = mergeStyle_string(this.filename, attr.filename);
				this.mathvariant = mergeStyle_int(this.mathvariant, attr.mathvariant);
				this.note_shape = mergeStyle_string(this.note_shape, attr.note_shape);
				this.close = mergeStyle_string(this.close, attr.close);
				this.separators = mergeStyle_string(this.separators, attr.separators);

				//// special case
				if (this.inserted && this.replaced) {
					// Since both flags are OR-ed above, merging an inserted item with a replaced
					// one would set both. replaced is dropped so inserted takes priority.
					MyDebug.DPrint($"Can't have both of these set   (this.inserted && this.replaced) clear replaced for " + (this.owner?.namedPtr));
					this.replaced = false;
				}
			}
		}

		/// <summary>
		/// Writes only the three size attributes, each with a leading space, and leaves out zeros.
		/// For example my_width=40 and my_height=0 give ` my_width="40"`.
		/// </summary>
		public string ToString_Size() {
			string retVal = "";

			if (my_width != 0) {
				retVal += (" " + str___my_width + "=\"" + my_width.ToString() + "\"");
			}
			if (my_widthp != 0) {
				retVal += (" " + str___my_widthp + "=\"" + my_widthp.ToString() + "\"");
			}
			if (my_height != 0) {
				retVal += (" " + str___my_height + "=\"" + my_height.ToString() + "\"");
			}

			return retVal;
		}

		/// <summary>
		/// Builds the attribute text for this element as ` name="value"` pairs, leaving out false,
		/// 0, empty and default values. remove_coloring drops the marking flags, remove_positioning
		/// drops stretch, matched_w/h and docking, no_shapes drops note_shape, and no_cursor
		/// (default true) drops the cursor markers. Booleans print as True, and grid, shape,
		/// free-draw and hash-line values are not written here.
		/// </summary>
		public string ToString(bool remove_coloring = false, bool remove_positioning = false, bool no_shapes = false, bool no_cursor = true) {
			string retVal = "";
			if (isUnused) {
				retVal += (" " + str___my_Unused + "=\"" + isUnused + "\"");
			}

			if (!remove_coloring) {
				if (deleted) {
					retVal += " " + str___my_deleted + "=\"" + deleted + "\"";
				}
				if (highlight) {
					retVal += " " + str___my_highlight + "=\"" + highlight + "\"";
				}
				if (color_1) {
					retVal += " " + str___my_color_1 + "=\"" + color_1 + "\"";
				}
				if (color_2) {
					retVal += " " + str___my_color_2 + "=\"" + color_2 + "\"";
				}
				if (color_3) {
					retVal += " " + str___my_color_3 + "=\"" + color_3 + "\"";
				}
				if (color_4) {
					retVal += " " + str___my_color_4 + "=\"" + color_4 + "\"";
				}
				if (color_5) {
					retVal += " " + str___my_color_5 + "=\"" + color_5 + "\"";
				}
				if (newRow) {
					retVal += " " + str___my_newrow + "=\"" + newRow + "\"";
				}
				if (selected) {
					retVal += " " + str___my_selected + "=\"" + selected + "\"";
				}
				if (copied) {
					retVal += " " + str___my_copied + "=\"" + copied + "\"";
				}
				if (inserted) {
					retVal += " " + str___my_inserted + "=\"" + inserted + "\"";
				}
				if (fontColor1) {
					retVal += " " + str___my_font_color1 + "=\"" + fontColor1 + "\"";
				}
				if (fontColor2) {
					retVal += " " + str___my_font_color2 + "=\"" + fontColor2 + "\"";
				}
				if (fontColor3) {
					retVal += " " + str___my_font_color3 + "=\"" + fontColor3 + "\"";
				}
				if (fontColor4) {
					retVal += " " + str___my_font_color4 + "=\"" + fontColor4 + "\"";
				}
				if (replaced) {
					retVal += " " + str___my_replaced + "=\"" + replaced + "\"";
				}
			}
			if (stk_vert) {
				retVal += " " + str___my_stk_vert + "=\"" + stk_vert + "\"";
			}
			// The scale is written whatever remove_coloring or remove_positioning say, because it
			// sits outside both blocks.
			if (scaler != 1) {
				retVal += " " + str___my_scaler + "=\"" + scaler + "\"";
			}

			if (!remove_positioning) {
				if (stretch_w) {
					retVal += " " + str___my_stretch + "=\"" + stretch_w + "\"";
				}
				if (stretch_h) {
					retVal += " " + str___my_stretch_h + "=\"" + stretch_h + "\"";
				}
				if (matched_w) {
					retVal += " " + str___my_matched_w + "=\"" + matched_w + "\"";
				}
				if (matched_h) {
					retVal += " " + str___my_matched_h + "=\"" + matched_h + "\"";
				}
				if (docked_r) {
					retVal += " " + str___my_docked_r + "=\"" + docked_r + "\"";
				}
				if (docked_l) {
					retVal += " " + str___my_docked_l + "=\"" + docked_l + "\"";
				}
				if (docked_b) {
					retVal += " " + str___my_docked_b + "=\"" + docked_b + "\"";
				}
			}
			// These two are written even when remove_positioning is set, unlike matched_w and
			// matched_h above.
			if (matched_h_l) {
				retVal += " " + str___my_matched_h_l + "=\"" + matched_h_l + "\"";
			}
			if (matched_h_r) {
				retVal += " " + str___my_matched_h_r + "=\"" + matched_h_r + "\"";
			}
			if (not_used1) {
				retVal += " " + str___my_rdonly + "=\"" + not_used1 + "\"";
			}
			if (atomic_grp) {
				retVal += " " + str___my_atomic_grp + "=\"" + atomic_grp + "\"";
			}
			if (subscrpt) {
				retVal += " " + str___my_subscrpt + "=\"" + subscrpt + "\"";
			}
			if (supscrpt) {
				retVal += " " + str___my_supscrpt + "=\"" + supscrpt + "\"";
			}
			if (fenced) {
				retVal += " " + str___my_fenced + "=\"" + fenced + "\"";
			}
			if (comment) {
				retVal += " " + str___my_comment + "=\"" + comment + "\"";
			}
			if (starred) {
				retVal += " " + str___my_starred + "=\"" + starred + "\"";
			}
			if (m_row != 0) {
				retVal += " " + str___my_m_row + "=\"" + m_row + "\"";
			}
			if (m_col != 0) {
				retVal += " " + str___my_m_col + "=\"" + m_col + "\"";
			}
			if (row != 0) {
				retVal += " " + str___my_row + "=\"" + row + "\"";
			}
			if (col != 0) {
				retVal += " " + str___my_col + "=\"" + col + "\"";
			}
			if (cellRel != 0) {
				retVal += " " + str___my_cellRel + "=\"" + cellRel + "\"";
			}
			if (page != 0) {
				retVal += " " + str___my_page + "=\"" + page + "\"";
			}
			if (underllne) {
				retVal += " " + str___my_underllne + "=\"" + underllne + "\"";
			}
			if (margin_x != 0) {
				retVal += " " + str___my_margin_x + "=\"" + margin_x + "\"";
			}
			if (margin_y != 0) {
				retVal += " " + str___my_margin_y + "=\"" + margin_y + "\"";
			}
			if (!no_cursor) {
				if (cursor_lt) {
					retVal += " " + str___my_cursor_lt + "=\"" + cursor_lt + "\"";
				}
				if (cursor_rt) {
					retVal += " " + str___my_cursor_rt + "=\"" + cursor_rt + "\"";
				}
				if (cursor_box) {
					retVal += " " + str___my_cursor_box + "=\"" + cursor_box + "\"";
				}
			}
			if (no_cursor_lt) {
				retVal += " " + str___my_no_cursor_lt + "=\"" + no_cursor_lt + "\"";
			}
			if (no_cursor_rt) {
				retVal += " " + str___my_no_cursor_rt + "=\"" + no_cursor_rt + "\"";
			}

			if (misc_int != 0) {
				retVal += " " + str___my_misc_int + "=\"" + misc_int + "\"";
			}
			if (read_only) {
				retVal += " " + str___my_read_only + "=\"" + read_only + "\"";
			}

			if (page_y != 0) {
				retVal += " " + str___my_page_y + "=\"" + page_y + "\"";
			}

			if (enabled) {
				retVal += " " + str___my_enabled + "=\"" + enabled + "\"";
			}
			if (isValid(hyperlink)) {
				// hyperlink, filename and note_shape are passed through SecurityElement.Escape, so
				// characters such as & or quotes become XML entities inside the attribute value.
				retVal += " " + str___my_hyperlink + "=\"" + System.Security.SecurityElement.Escape(hyperlink) + "\"";
			}
			if (isValid(sequence)) {
				retVal += " " + str___my_sequence + "=\"" + sequence + "\"";
			}
			if (new_4) {
				retVal += " " + str___my_new_4 + "=\"" + new_4 + "\"";
			}
			if (new_5 != 0) {
				retVal += " " + str___my_new_5 + "=\"" + new_5 + "\"";
			}
			if (end_type != 0) {
				retVal += " " + str___my_end_type + "=\"" + end_type + "\"";
			}
			// Both 0 and 1 are left out, which matches GetAttribs turning a missing or 0 value
			// back into 1.
			if (fence_scaler != 0 && fence_scaler != 1) {
				retVal += " " + str___my_fence_scaler + "=\"" + fence_scaler + "\"";
			}
			if (new_f1 != 0 && new_f1 != 1) {
				retVal += " " + str___my_new_f1 + "=\"" + new_f1 + "\"";
			}
			if (isValid(filename)) {
				retVal += " " + str___my_filename + "=\"" + System.Security.SecurityElement.Escape(filename) + "\"";
			}
			if (mathvariant != 0) {
				retVal += " " + str___my_mathvariant + "=\"" + ConvertToVariant(mathvariant) + "\"";
			}
			if (!no_shapes) {
				if ((note_shape != null) && (note_shape != "")) {
					retVal += " " + str___my_note_shape + "=\"" + System.Security.SecurityElement.Escape(note_shape) + "\"";
				}
			}
			if ((close != null) && (close != "")) {
				retVal += " " + str___my_close + "=\"" + close + "\"";
			}
			if ((separators != null) && (separators != "")) {
				retVal += " " + str___my_separators + "=\"" + separators + "\"";
			}

			// Writes the enum name, so Left becomes my_justify="Left". Center is never written,
			// since a fresh instance already defaults to it.
			if (justify != eHorzAlign.Center && justify != eHorzAlign.invalid) {
				retVal += " " + str___my_justify + "=\"" + justify + "\"";
			}

			// Serializing changes state: when both flags are set, replaced is cleared on this
			// instance as well as left out of the text, which is already built at this point.
			if (inserted && replaced) {
				MyDebug.DPrint($"Can't have both of these set   (this.inserted && this.replaced) clear replaced for " + (this.owner?.namedPtr));
				this.replaced = false;
			}

			return retVal;
		}

		/// <summary>
		/// Only Node_Bold and Node_Italic map to words. Every other value returns an empty string.
		/// </summary>
		public static string ConvertToVariant(int variant) {
			eFontType font_type = (eFontType)variant;
			switch (font_type) {
				case eFontType.Node_Bold: { return mvariant___bold; }
				case eFontType.Node_Italic: { return mvariant___italic; }
			}
			return "";
		}
		/// <summary>
		/// Unknown text gives Node_Default, and that includes normal, bold-italic and the empty
		/// string.
		/// </summary>
		public static eFontType getTypeFromVariant(string variant) {
			eFontType font_type = eFontType.Node_Default;
			switch (variant) {
				case mvariant___normal: { }
					break;
				case mvariant___bold: { font_type = eFontType.Node_Bold; }
					break;
				case mvariant___italic: { font_type = eFontType.Node_Italic; }
					break;
			}
			return font_type;
		}
		static private bool Debug_colors = false;

		////////////////////////// PRIVATE
		const string mvariant___normal = "normal";
		const string mvariant___bold = "bold";
		const string mvariant___italic = "italic";
		const string mvariant___bold_italic = "bold-italic";

		/// <summary>
		/// Asserts that attr is not already in the string being built and returns attr unchanged.
		/// The test is a plain substring check, so a name that is a prefix of one already present
		/// also trips it. For example, adding my_grid_x after my_grid_x_rem trips it, so chain such
		/// pairs shorter name first.
		/// </summary>
		private static string ck(string str, string attr) {
			MyDebug.DoAssert(!str.Contains(attr), $"{attr} is Duplicate");
			return attr;
		}

		static private string str___my_justify {
			get {
				return "my_justify";
			}
		}
		/// <summary>
		/// Every attr___ builder follows this pattern: it appends ` name="value" ` with a space on
		/// each side to str, so calls can be chained by passing the previous result back in. For
		/// example attr___my_justify(eHorzAlign.Left) returns ` my_justify="Left" `.
		/// </summary>
		static public string attr___my_justify(eHorzAlign x, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_justify);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_close {
			get {
				return "my_close";
			}
		}
		static public string attr___my_close(string x = "", string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_close);
			return str + $" {strks}=\"{x}\" ";
		}
		/// <summary>
		/// Same as the string form, but the value is taken from x.getEntity().
		/// </summary>
		static public string attr___my_close(ML.EntityPair x, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_close);
			return str + $" {strks}=\"{x.getEntity()}\" ";
		}
		#region GetData

		static private string str___my_width {
			get {
				return "my_width";
			}
		}
		static public string attr___my_width(int x, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_width);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_widthp {
			get {
				return "my_widthp";
			}
		}
		// for nodes less than 'own' row_template
		public int my_widthp {
			get { return __my_widthp; }
			// Values of 100 or more are traced and then capped: 75 if the owner's cell from
			// Get_myCell(false) is a left cell, otherwise 100. For example, 120 in a left cell
			// gives 75, 120 elsewhere gives 100, and 99 passes through. Values below 100,
			// including negative ones, are stored unchanged.
			set {
				if (value >= 100) {
					MyDebug.DPrint_eyeCatcher($"{owner?.namedPtr}   my_widthp <<<< {value}");
					MyDebug.DPrint_whereFrom($"{owner?.namedPtr}   my_widthp <<<< {value}");

					if (owner?.Get_myCell(false) != null && owner.Get_myCell(false).isLeftCell) {
						value = 75;
					}
					if (value >= 100) {
						value = 100;
					}
				}
				__my_widthp = value;
			}
		}
		static public string attr___my_widthp(int x, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_widthp);
			return str + $" {strks}=\"{x}\" ";
		}

		static private string str___my_height {
			get {
				return "my_height";
			}
		}
		static public string attr___my_height(int x, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_height);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_Unused {
			get {
				return "my_Unused ";
			}
		}
		static public string attr___my_Unused(bool x = true, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_Unused);
			return str + $" {strks}=\"{x}\" ";
		}


		#endregion GetData
		#region COLORS
		/// <summary>
		/// Each str___ property is the one attribute name used by GetAttribs, ToString, the attr___
		/// builders and the strip helpers. Renaming one changes the name on both the read and write
		/// sides, and existing XML that uses the old name will no longer load that field.
		/// </summary>
		static private string str___my_deleted {
			get {
				return "my_deleted";
			}
		}
		static public string attr___my_deleted(bool x = true, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_deleted);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_highlight {
			get {
				return "my_highlight";
			}
		}
		static public string attr___my_highlight(bool x = true, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_highlight);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_color_1 {
			get {
				return "my_color_1";
			}
		}
		static public string attr___my_color_1(bool x = true, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_color_1);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_color_2 {
			get {
				return "my_color_2";
			}
		}
		static public string attr___my_color_2(bool x = true, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_color_2);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_color_3 {
			get {
				return "my_color_3";
			}
		}
		static public string attr___my_color_3(bool x = true, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_color_3);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_color_4 {
			get {
				return "my_color_4";
			}
		}
		static public string attr___my_color_4(bool x = true, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_color_4);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_color_5 {
			get {
				return "my_color_5";
			}
		}
		static public string attr___my_color_5(bool x = true, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_color_5);
			return str + $" {strks}=\"{x}\" ";
		}
		/// <summary>
		/// Public, unlike most name properties, so code outside this class can build or search for
		/// this attribute.
		/// </summary>
		public static string str___my_newrow {
			get {
				return "my_newrow";
			}
		}
		static public string attr___my_newrow(bool x = true, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_newrow);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_selected {
			get {
				return "my_selected";
			}
		}
		static public string attr___my_selected(bool x = true, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_selected);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_copied {
			get {
				return "my_copied";
			}
		}
		static public string attr___my_copied(bool x = true, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_copied);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_inserted {
			get {
				return "my_inserted";
			}
		}
		static public string attr___my_inserted(bool x = true, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_inserted);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_font_color1 {
			get {
				return "my_font_color1";
			}
		}
		static public string attr___my_font_color1(bool x = true, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_font_color1);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_font_color2 {
			get {
				return "my_font_color2";
			}
		}
		static public string attr___my_font_color2(bool x = true, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_font_color2);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_font_color3 {
			get {
				return "my_font_color3";
			}
		}
		static public string attr___my_font_color3(bool x = true, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_font_color3);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_font_color4 {
			get {
				return "my_font_color4";
			}
		}
		static public string attr___my_font_color4(bool x = true, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_font_color4);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_replaced {
			get {
				return "my_replaced";
			}
		}
		static public string attr___my_replaced(bool x = true, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_replaced);
			return str + $" {strks}=\"{x}\" ";
		}
		#endregion COLORS

		#region RATIOS_MATCHED_HEIGHTS


		static private string str___my_stk_vert {
			get {
				return "my_stk_vert";
			}
		}
		static public string attr___my_stk_vert(bool x = true, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_stk_vert);
			return str + $" {strks}=\"{x}\" ";
		}
		public static string str___my_scaler {
			get {
				return "my_scaler";
			}
		}
		/// <summary>
		/// The float goes through string interpolation with no format, unlike ZoomScaler and
		/// HashScaler, which use three decimals.
		/// </summary>
		static public string attr___my_scaler(float x, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_scaler);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_stretch {
			get {
				return "my_stretch";
			}
		}
		static public string attr___my_stretch(bool x = true, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_stretch);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_stretch_h {
			get {
				return "my_stretch_h";
			}
		}
		static public string attr___my_stretch_h(bool x = true, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_stretch_h);
			return str + $" {strks}=\"{x}\" ";
		}

		static private string str___my_matched_w {
			get {
				return "my_matched_w";
			}
		}
		static public string attr___my_matched_w(bool x = true, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_matched_w);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_matched_h {
			get {
				return "my_matched_h";
			}
		}
		static public string attr___my_matched_h(bool x = true, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_matched_h);
			return str + $" {strks}=\"{x}\" ";
		}

		static private string str___my_matched_h_l {
			get {
				return "my_matched_h_l";
			}
		}
		static public string attr___my_matched_h_l(bool x = true, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_matched_h_l);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_matched_h_r {
			get {
				return "my_matched_h_r";
			}
		}
		static public string attr___my_matched_h_r(bool x = true, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_matched_h_r);
			return str + $" {strks}=\"{x}\" ";
		}

		// docking
		static private string str___my_docked_r {
			get {
				return "my_docked_r";
			}
		}
		static public string attr___my_docked_r(bool x = true, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_docked_r);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_docked_l {
			get {
				return "my_docked_l";
			}
		}
		static public string attr___my_docked_l(bool x = true, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_docked_l);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_docked_b {
			get {
				return "my_docked_b";
			}
		}
		static public string attr___my_docked_b(bool x = true, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_docked_b);
			return str + $" {strks}=\"{x}\" ";
		}
		#endregion RATIOS_MATCHED_HEIGHTS

		static private string str___my_rdonly {
			get {
				return "my_rdonly";
			}
		}
		static public string attr___my_rdonly(bool x = true, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_rdonly);
			return str + $" {strks}=\"{x}\" ";
		}
		public static string str___my_atomic_grp {
			get {
				return "my_atomic_grp";
			}
		}
		static public string attr___my_atomic_grp(bool x = true, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_atomic_grp);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_subscrpt {
			get {
				return "my_subscrpt";
			}
		}
		static public string attr___my_subscrpt(bool x = true, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_subscrpt);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_supscrpt {
			get {
				return "my_supscrpt";
			}
		}
		static public string attr___my_supscrpt(bool x = true, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_supscrpt);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_unit {
			get {
				return "my_unit";
			}
		}
		static public string attr___my_unit(bool x = true, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_unit);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_fenced {
			get {
				return "";
			}
		}
		static public string attr___my_fenced(bool x = true, string str = "") {
			return str + $"";
		}
		static private string str___my_comment {
			get {
				return "my_comment";
			}
		}
		static public string attr___my_comment(bool x = true, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_comment);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_starred {
			get {
				return "my_starred";
			}
		}
		static public string attr___my_starred(bool x = true, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_starred);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_m_row {
			get {
				return "my_m_row";
			}
		}
		static public string attr___my_m_row(int x, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_m_row);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_m_col {
			get {
				return "my_m_col";
			}
		}
		static public string attr___my_m_col(int x, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_m_col);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_row {
			get {
				return "my_row";
			}
		}
		static public string attr___my_row(int x, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_row);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_col {
			get {
				return "my_col";
			}
		}
		static public string attr___my_col(int x, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_col);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_cellRel {
			get {
				return "my_cellRel";
			}
		}
		static public string attr___my_cellRel(int x, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_cellRel);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_color {
			get {
				return "my_color";
			}
		}
		/// <summary>
		/// Writes the enum's integer value rather than its name, so the value text is a number.
		/// </summary>
		static public string attr___my_color(eXmlColors x, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_color);
			return str + $" {strks}=\"{(int)x}\" ";
		}
		static private string str___my_page {
			get {
				return "my_page";
			}
		}
		static public string attr___my_page(int x, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_page);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_underllne {
			get {
				return "my_underllne";
			}
		}
		static public string attr___my_underllne(bool x = true, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_underllne);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_margin_x {
			get {
				return "my_margin_x";
			}
		}
		static public string attr___my_margin_x(int x = 0, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_margin_x);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_margin_y {
			get {
				return "my_margin_y";
			}
		}
		static public string attr___my_margin_y(int x = 0, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_margin_y);
			return str + $" {strks}=\"{x}\" ";
		}

		// cursor
		public static string str___my_cursor_lt {
			get {
				return "my_cursor_lt";
			}
		}
		static public string attr___my_cursor_lt(bool x = true, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_cursor_lt);
			return str + $" {strks}=\"{x}\" ";
		}
		public static string str___my_cursor_rt {
			get {
				return "my_cursor_rt";
			}
		}
		static public string attr___my_cursor_rt(bool x = true, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_cursor_rt);
			return str + $" {strks}=\"{x}\" ";
		}
		public static string str___my_cursor_box {
			get {
				return "my_cursor_box";
			}
		}
		static public string attr___my_cursor_box(bool x = true, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_cursor_box);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_no_cursor_lt {
			get {
				return "my_no_cursor_lt";
			}
		}
		static public string attr___my_no_cursor_lt(bool x = true, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_no_cursor_lt);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_no_cursor_rt {
			get {
				return "my_no_cursor_rt";
			}
		}
		static public string attr___my_no_cursor_rt(bool x = true, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_no_cursor_rt);
			return str + $" {strks}=\"{x}\" ";
		}

		/// <summary>
		/// Checks and appends both no-cursor names with True in one call, giving `
		/// my_no_cursor_lt="True" my_no_cursor_rt="True" `.
		/// </summary>
		static public string attr___my_no_cursor(string str = "") {
			//  add both attributes
			ck(str, str___my_no_cursor_lt);
			ck(str, str___my_no_cursor_rt);
			return str + $" {str___my_no_cursor_lt}=\"{true}\" {str___my_no_cursor_rt}=\"{true}\" ";
		}

		// grid
		static private string str___my_grid_x {
			get {
				return "my_grid_x";
			}
		}
		static public string attr___my_grid_x(int x = 0, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_grid_x);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_grid_y {
			get {
				return "my_grid_y";
			}
		}
		static public string attr___my_grid_y(int x = 0, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_grid_y);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_grid_x_rem {
			get {
				return "my_grid_x_rem";
			}
		}
		static public string attr___my_grid_x_rem(int x = 0, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_grid_x_rem);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_grid_y_rem {
			get {
				return "my_grid_y_rem";
			}
		}
		static public string attr___my_grid_y_rem(int x = 0, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_grid_y_rem);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_shape {
			get {
				return "my_shape";
			}
		}
		static public string attr___my_shape(string x = "", string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_shape);
			return str + $" {strks}=\"{x}\" ";
		}
		/// <summary>
		/// The shape and free-draw names have no my_ prefix (shape_color, fd_color and so on), so
		/// search for them by those exact names.
		/// </summary>
		static private string str___my_shape_color {
			get {
				return "shape_color";
			}
		}
		static public string attr___my_shape_color(int x = 0, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_shape_color);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_shape_thick {
			get {
				return "shape_thick";
			}
		}
		static public string attr___my_shape_thick(int x = 0, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_shape_thick);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_shape_dash {
			get {
				return "shape_dash";
			}
		}
		static public string attr___my_shape_dash(int x = 0, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_shape_dash);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_free_draw_color {
			get {
				return "fd_color";
			}
		}
		static public string attr___my_free_draw_thick(int x = 0, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_free_draw_thick);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_free_draw_thick {
			get {
				return "fd_thick";
			}
		}
		static public string attr___my_free_draw_color(int x = 0, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_free_draw_color);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_free_draw_dash {
			get {
				return "fd_dash";
			}
		}
		static public string attr___my_free_draw_dash(int x = 0, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_free_draw_dash);
			return str + $" {strks}=\"{x}\" ";
		}



		static private string str___my_grid_w {
			get {
				return "my_grid_w";
			}
		}
		static public string attr___my_grid_w(int x = 0, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_grid_w);
			return str + $" {strks}=\"{x}\" ";
		}
		public static string str___my_grid_h {
			get {
				return "my_grid_h";
			}
		}
		static public string attr___my_grid_h(int x = 0, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_grid_h);
			return str + $" {str___my_grid_h}=\"{x}\" ";
		}
		static private string str___my_shape_name {
			get {
				return "my_shape_name";
			}
		}
		static public string attr___my_shape_name(string x = "", string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_shape_name);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_grid_end_x {
			get {
				return "my_grid_end_x";
			}
		}
		static public string attr___my_grid_end_x(int x = 0, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_grid_end_x);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_grid_end_y {
			get {
				return "my_grid_end_y";
			}
		}
		static public string attr___my_grid_end_y(int x = 0, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_grid_end_y);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_grid_end_x_rem {
			get {
				return "my_grid_end_x_rem";
			}
		}
		static public string attr___my_grid_end_x_rem(int x = 0, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_grid_end_x_rem);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_grid_end_y_rem {
			get {
				return "my_grid_end_y_rem";
			}
		}
		static public string attr___my_grid_end_y_rem(int x = 0, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_grid_end_y_rem);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_grid_fixed_x {
			get {
				return "my_grid_fixed_x";
			}
		}
		static public string attr___my_grid_fixed_x(int x = 0, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_grid_fixed_x);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_grid_fixed_y {
			get {
				return "my_grid_fixed_y";
			}
		}
		static public string attr___my_grid_fixed_y(int x = 0, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_grid_fixed_y);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_grid_hashes_left {
			get {
				return "my_grid_hashes_left";
			}
		}
		static public string attr___my_grid_hashes_left(int x = 0, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_grid_hashes_left);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_grid_hashes_right {
			get {
				return "my_grid_hashes_right";
			}
		}
		static public string attr___my_grid_hashes_right(int x = 0, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_grid_hashes_right);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_grid_hashes_up {
			get {
				return "my_grid_hashes_up";
			}
		}
		static public string attr___my_grid_hashes_up(int x = 0, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_grid_hashes_up);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_grid_hashes_down {
			get {
				return "my_grid_hashes_down";
			}
		}
		static public string attr___my_grid_hashes_down(int x = 0, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_grid_hashes_down);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___ZoomScaler {
			get {
				return "ZoomScaler";
			}
		}
		static public string attr___ZoomScaler(float x = 1, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___ZoomScaler);
			// Formatted with three decimals, so 1.5 becomes "1.500". The default argument is 1,
			// while the field defaults to 0.
			return str + $" {strks}=\"{x.ToString("0.000")}\" ";
		}
		static private string str___majorHashSizeScaler {
			get {
				return "HashScaler";
			}
		}
		static public string attr___HashScaler(float x = 1, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___majorHashSizeScaler);
			return str + $" {strks}=\"{x.ToString("0.000")}\" ";
		}
		static private string str___Minor_HashLines {
			get {
				return "Minor_HashLines";
			}
		}
		static public string attr___Minor_HashLines(bool x, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___Minor_HashLines);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___Major_HashLines {
			get {
				return "Major_HashLines";
			}
		}
		static public string attr___Major_HashLines(bool x, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___Major_HashLines);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___HashLabels {
			get {
				return "HashLabels";
			}
		}
		static public string attr___HashLabels(bool x, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___HashLabels);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___Axis_X {
			get {
				return "Axis_X";
			}
		}
		static public string attr___Axis_X(bool x, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___Axis_X);
			return str + $" {strks}=\"{x}\" ";
		}
		public static string str___Axis_Y {
			get {
				return "Axis_Y";
			}
		}
		static public string attr___Axis_Y(bool x, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___Axis_Y);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_hash_inc_vert {
			get {
				return "my_hash_inc_vert";
			}
		}
		static public string attr___my_hash_inc_vert(int x = 0, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_hash_inc_vert);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_hash_inc_horz {
			get {
				return "my_hash_inc_horz";
			}
		}
		static public string attr___my_hash_inc_horz(int x = 0, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_hash_inc_horz);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_hash_size_vert {
			get {
				return "my_hash_size_vert";
			}
		}
		static public string attr___my_hash_size_vert(int x = 0, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_hash_size_vert);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_hash_size_horz {
			get {
				return "my_hash_size_horz";
			}
		}
		static public string attr___my_hash_size_horz(int x = 0, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_hash_size_horz);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_grid_spacing {
			get {
				return "my_grid_spacing";
			}
		}
		static public string attr___my_grid_spacing(int x = 0, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_grid_spacing);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_mod_num {
			get {
				return "my_mod_num";
			}
		}
		/// <summary>
		/// The default argument here is 1, while the mod_num field defaults to 0 and is saved by
		/// ToString only when non-zero.
		/// </summary>
		static public string attr___my_mod_num(int x = 1, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_mod_num);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_angle {
			get {
				return "my_angle";
			}
		}
		static public string attr___my_angle(int x = 0, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_angle);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_flipped {
			get {
				return "my_flipped";
			}
		}
		static public string attr___my_flipped(bool x = false, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_flipped);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_misc_int {
			get {
				return "my_misc_int";
			}
		}
		static public string attr___my_misc_int(int x = 0, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_misc_int);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_read_only {
			get {
				return "my_read_only";
			}
		}
		static public string attr___my_read_only(bool x = true, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_read_only);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_page_y {
			get {
				return "my_page_y";
			}
		}
		static public string attr___my_page_y(bool x = true, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_page_y);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_enabled {
			get {
				return "my_enabled";
			}
		}
		static public string attr___my_enabled(bool x = true, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_enabled);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_hyperlink {
			get {
				return "my_hyperlink";
			}
		}
		static public string attr___my_hyperlink(string x = "", string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_hyperlink);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_sequence {
			get {
				return "my_sequence";
			}
		}
		static public string attr___my_sequence(string x = "", string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_sequence);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_new_4 {
			get {
				return "my_new_4";
			}
		}
		static public string attr___my_new_4(bool x = true, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_new_4);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_new_5 {
			get {
				return "my_sweep_deg";
			}
		}
		static public string attr___my_new_5(int x = 0, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_new_5);
			return str + $" {strks}=\"{x}\" ";
		}
		/// <summary>
		/// The end_type field is stored under my_start_deg, next to new_5 under my_sweep_deg.
		/// </summary>
		static private string str___my_end_type {
			get {
				return "my_start_deg";
			}
		}
		static public string attr___my_end_type(int x = 0, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_end_type);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_fence_scaler {
			get {
				return "my_fence_scaler";
			}
		}
		static public string attr___my_fence_scaler(float x = 0, string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_fence_scaler);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_new_f1 {
			get {
				return "my_new_f1";
			}
		}
		/// <summary>
		/// Takes the value as a string, while the new_f1 field it matches is a float that
		/// GetAttribs reads with MyConvert.ToFloat.
		/// </summary>
		static public string attr___my_new_f1(string x = "", string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_new_f1);
			return str + $" {strks}=\"{x}\" ";
		}

		public static string str___my_filename {
			get {
				return "my_filename";
			}
		}
		static public string attr___my_filename(string x = "", string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_filename);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_mathvariant {
			get {
				return "my_mathvariant";
			}
		}
		static public string attr___my_mathvariant(string x = "", string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_mathvariant);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_note_shape {
			get {
				return "note_shape";
			}
		}
		static public string attr___my_note_shape(string x = "", string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_note_shape);
			return str + $" {strks}=\"{x}\" ";
		}
		static private string str___my_separators {
			get {
				return "my_separators";
			}
		}
		static public string attr___my_separators(string x = "", string str = "") {
			// format will have leading space if not empty
			var strks = ck(str, str___my_separators);
			return str + $" {strks}=\"{x}\" ";
		}

		/// <summary>
		/// Deletes exact name="True" text for each marking attribute, which is how ToString and the
		/// builders print true booleans. Values spelled differently, such as False or other casing,
		/// are left alone. The surrounding spaces remain, so ` my_selected="True" ` leaves two
		/// spaces. Setting not_deleted keeps the deleted marks.
		/// </summary>
		static public string stripColors(string xml, bool not_deleted = false) {
			string str;
			if (!not_deleted) {
				str = $"{str___my_deleted}=\"{true}\"";
				xml = xml.Replace(str, "");
			}
			str = $"{str___my_highlight}=\"{true}\"";
			xml = xml.Replace(str, "");
			str = $"{str___my_selected}=\"{true}\"";
			xml = xml.Replace(str, "");

			str = $"{str___my_color_1}=\"{true}\"";
			xml = xml.Replace(str, "");
			str = $"{str___my_color_2}=\"{true}\"";
			xml = xml.Replace(str, "");
			str = $"{str___my_color_3}=\"{true}\"";
			xml = xml.Replace(str, "");
			str = $"{str___my_color_4}=\"{true}\"";
			xml = xml.Replace(str, "");
			str = $"{str___my_color_5}=\"{true}\"";
			xml = xml.Replace(str, "");

			str = $"{str___my_font_color1}=\"{true}\"";
			xml = xml.Replace(str, "");
			str = $"{str___my_font_color2}=\"{true}\"";
			xml = xml.Replace(str, "");
			str = $"{str___my_font_color3}=\"{true}\"";
			xml = xml.Replace(str, "");

			str = $"{str___my_newrow}=\"{true}\"";
			xml = xml.Replace(str, "");

			str = $"{str___my_inserted}=\"{true}\"";
			xml = xml.Replace(str, "");
			str = $"{str___my_copied}=\"{true}\"";
			xml = xml.Replace(str, "");
			str = $"{str___my_replaced}=\"{true}\"";
			xml = xml.Replace(str, "");

			return xml;
		}
		/// <summary>
		/// Removes only the selected and copied marks and leaves colors, highlight and deletion as
		/// they are.
		/// </summary>
		static public string stripSelections(string xml) {
			string retVal = stripTF_Attribute(xml, str___my_selected);
			retVal = stripTF_Attribute(retVal, str___my_copied);
			return retVal;
		}
		/// <summary>
		/// Generic form of the strip: it removes every exact occurrence of attr="True" from the
		/// text. Any other value of that attribute is kept.
		/// </summary>
		static public string stripTF_Attribute(string xml, string attr) {
			string str = $"{attr}=\"{true}\"";
			xml = xml.Replace(str, "");
			return xml;
		}
	}
}
