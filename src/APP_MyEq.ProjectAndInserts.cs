/*
 * Turns a project XML string into a MyProject that holds one MyPageDiag with its pages, and
 * supplies selection helpers and menu/key handlers for inserts and drawings. The handlers read
 * APP's Selected_* fields, each in its own priority order, to pick a target. Most of them then
 * queue a to-do item through addMyToDo and call DoAutoSave_Local. Every drawing handler except
 * free draw goes through m_NewDrawingStuff, which records a page undo snapshot before it queues
 * the item. Several helpers show a message box and clear all clipboards when nothing suitable is
 * selected.
 */
using System;
using System.Diagnostics.Eventing.Reader;
using System.Drawing;
using System.Xml;

using TMA_Cloud;

using DebugStuff;
using MathNet.Numerics;
using MathNet.Numerics.LinearAlgebra.Factorization;
using MathNet.Numerics.Statistics;
using PdfSharp.Fonts;

using static FenvaTra.APP;
using static FenvaTra.APP.eListInc;
using static TMA_Cloud.CloudML;

using static DebugStuff.Global;
using static DebugStuff.MyDebug;


namespace FenvaTra{
#region	======[ APP - Global for this app ]==============================================================================

public static partial class APP
	{
	#region	----- Project - Global -------

	//---	-[x]-	09-06-2024	----------
	/// <depricated></depricated>
	public static	MyProject	BuildProjectFromXml(	  string indent
													, string incoming_xml
													, TMA_Cloud.MyFileInfo fi
													, out int	cur_pg_idx
													, bool verify_only=false
													, bool doDisplay =true
													, bool SkipRefresh =false
													, bool skipCalc =false
													)
		{
		// This is a local set to false, so the extra trace prints below run only if it is changed
		// here.
		bool	ldebug =false;
		// Assigned before the try so the out parameter has a value even when parsing throws and
		// the catch falls through to the return.
		cur_pg_idx = 0;
		// The project is created first and returned in every path, including verify-only and
		// failures, where its panel list may still be empty.
		MyProject myProject =new MyProject(indent, "xml_proj");

		if( ldebug ) { MyDebug.DPrint(sprintf("{0} incoming_xml: {1}", indent, incoming_xml)); }
		try {
			// If the element is null and DoAssert returns, the OuterXml read below throws and the
			// catch reports it.
			XmlElement xEDoc = ML.Get_XmlDocElement(indent, incoming_xml);
			DoAssert(xEDoc != null, "invalid xml: " + incoming_xml);

			string x = xEDoc.OuterXml;
			int ccnt = xEDoc.ChildNodes.Count;
			MyAttrs attr = MyAttrs.GetAttribs(indent, xEDoc);
			// The starting page comes from the root's page attribute. It is clamped against the
			// parsed page count only after the pages are built.
			cur_pg_idx = attr.page;

			// This default rectangle is kept when neither width nor height is set.
			MyRectangle pg_rect = new MyRectangle(0, 0, 1, 1);
			eHorzAlign pg_just = eHorzAlign.Center;
			eStkDir stkDir = eStkDir.Horz_LeftRight;
			if(attr != null) {
				if( ldebug ) { DPrint(sprintf("{0}attr: {1}", indent, attr.ToString(false, false))); }

				int w = 0;
				if(attr.my_width != 0) {
					w = attr.my_width;
					}

				if(w != 0
				   || attr.my_height != 0
					 ) {
					// Either dimension being nonzero is enough. For example, width 800 and height
					// 0 give MyRectangle(800, 0).
					pg_rect = new MyRectangle(w, attr.my_height);
					}
				// An unset (invalid) justify value is stored back into attr as Center, so pg_just
				// never carries invalid.
				if(attr.justify == eHorzAlign.invalid) {
					attr.justify = eHorzAlign.Center;
					}
				pg_just = attr.justify;
				// A true stk_vert gives top-down vertical stacking; otherwise stacking is left to
				// right.
				stkDir = (attr.stk_vert ? eStkDir.Vert_TopDown : eStkDir.Horz_LeftRight);
				}

			// The root must be my_project. Otherwise its name and the full XML are printed before
			// the assert, so the bad input is visible in the log.
			if(xEDoc.LocalName != "my_project") {
				DebugStuff.MyDebug.DPrint(sprintf("{0}xE.LocalName: {1}", indent, xEDoc.LocalName));
				DebugStuff.MyDebug.DPrint(sprintf("{0} incoming_xml: {1}", indent, incoming_xml), kNoTrim);
				DebugStuff.MyDebug.DoAssert(xEDoc.LocalName == "my_project", "All files MUST be my_project's");
				}

			// With verify_only the XML is parsed and checked, but no page diagram or pages are
			// built.
			if(verify_only) {
				}
			else {
				// Each project gets a single 500x500 page diagram that carries the file info, and
				// every parsed page is added to it.
				MyPageDiag retPageDiag = new MyPageDiag(indent, "PageDiag_", new MyRectangle(500, 500), fi);
				myProject.PanelList.Add(retPageDiag);
				#region	----( Verify that Panel contains a single PageDiag )----
				if( ldebug ) { MyDebug.DPrint(sprintf("{0}retProj.PanelList.Count:  {1}", indent, myProject.PanelList.Count)); }
				// Holds while the panel list has at most the one diagram just added.
				DoAssert(myProject.PanelList.Count < 2, "should be able to replace this panel list with a single PageDiag");

				#endregion
				#region	----( Parse all the Pages )----

				// The first attempt splits the root's inner XML into separate XML strings and
				// builds one MyPage from each.
				MyLinkedList<string> xl = ParseListOfXmlStrings(indent, xEDoc.InnerXml);
				// If the split yields no valid list, the fallback walks the root's child nodes and
				// builds a page from each node's outer XML.
				if(isValid(xl)) {
					foreach(string xml2 in xl) {
						if(ldebug) { MyDebug.DPrint(sprintf("{0}xml:  {1}", indent, xml2)); }
						MyPage newP =MyPage.MakePageFromXml(indent, xml2);
						retPageDiag._myPageList.Add(newP);
						// Unlike the ldebug prints, this line always logs. The null-conditional
						// lets a null page be logged; that page is still added.
						MyDebug.DPrint(sprintf("{0}_myPageList.Add {1}", indent, newP?.namedPtr));
						}
					}
				else {//try a differenet parse
					//Old way

					foreach(XmlNode child in xEDoc) {
						if(ldebug) { MyDebug.DPrint(sprintf("{0}xml:  {1}", indent, child.OuterXml)); }
						MyPage newP =MyPage.MakePageFromXml(indent, child.OuterXml);
						retPageDiag._myPageList.Add(newP);
						MyDebug.DPrint(sprintf("{0}_myPageList.Add {1}", indent, newP?.namedPtr));
						}
					}
				//Make sure to sync the journal with myfileinfo and the actual Forms1.Form_EditPanel.this.cur_page_idx
				//This allows autosave to work
				if(cur_pg_idx >= retPageDiag._myPageList.Count) {
					// For example, page 5 with 3 pages becomes 2. With no pages the index becomes
					// -1.
					cur_pg_idx = retPageDiag._myPageList.Count-1;
					}

				if(doDisplay) { //this can be slow - so optionally set it to false
					// Displays the clamped page by index; SkipRefresh and skipCalc are passed
					// through unchanged.
					LoadPageTo_display(indent, retPageDiag, 
													eListInc.use_idx, 
													cur_pg_idx, 
													SkipRefresh, 
													skipCalc);
					}
				#endregion
				}
			}
		catch(Exception ex) {
			// Exceptions are dumped and swallowed, so the caller gets whatever was built up to the
			// failure.
			Global.DumpException(ex);
			}

		return myProject;
		}

	//---	-[x]-	09-11-2024	----------
	public static	void	DumpProject(string indent) { 
		// Does nothing when no project is open.
		if(OpenProject	!= null) {
			OpenProject.DumpAll(indent); 
			}
		}

	//======[ Selected UI - Routines ]------------------------------------------------------------------------------------
	
	//---	-[x]-	09-06-2024	----------

	/// <summary>
	/// helps simplify routines where <see cref="APP.Selected_Cell"/> is used
	/// </summary>
	/// <param name="indent"></param>
	/// <returns></returns>
	public static bool have_SelectedCell(string indent) {
		// When the field is null, the user sees a message and all clipboards are cleared (second
		// argument true) before false is returned.
		if(APP.Selected_Cell == null) {
			MyForms.OpenMsgBox_OKBut(indent, "A.1 No Cell selected");
			APP.Clr_AllClipBoards_xml(indent, true);
			return false;
			}
		else {
			return true;
			}
		}


	/// <summary>
	/// helps simplify routines where <see cref="APP.Selected_EqRow"/>  is used
	/// </summary>
	/// <param name="indent"></param>
	/// <returns></returns>
	public static bool have_SelectedEqRow(string indent) {
		// Same pattern as have_SelectedCell, applied to Selected_EqRow.
		if(APP.Selected_EqRow == null) {
			MyForms.OpenMsgBox_OKBut(indent, "A.1 No Row selected");
			APP.Clr_AllClipBoards_xml(indent, true);
			return false;
			}
		else {
			return true;
			}
		}


	/// <summary>
	/// helps simplify routines where <see cref="APP.Selected_EqRowCmt"/>  is used
	/// </summary>
	/// <param name="indent"></param>
	/// <returns></returns>
	public static bool have_SelectedEqRowCmt(string indent) {
		if(APP.Selected_EqRowCmt == null) {
			MyForms.OpenMsgBox_OKBut(indent, "A.1 No Comment selected");
			APP.Clr_AllClipBoards_xml(indent, true);
			return false;
			}
		else {
			return true;
			}
		}


	/// <summary>
	/// helps simplify routines where <see cref="APP.Selected_EqRowDrw"/>  is used
	/// </summary>
	/// <param name="indent"></param>
	/// <returns></returns>
	public static bool have_SelectedEqRowDrw(string indent) {
		// Same pattern, applied to the row drawing selection.
		if(APP.Selected_EqRowDrw == null) {
			MyForms.OpenMsgBox_OKBut(indent, "A.1 No Drawin selected");
			APP.Clr_AllClipBoards_xml(indent, true);
			return false;
			}
		else {
			return true;
			}
		}


	/// <summary>
	/// helps simplify routines where <see cref="APP.Selected_MyComment"/> is used
	/// </summary>
	/// <param name="indent"></param>
	/// <returns></returns>
	public static bool have_SelectedEqCmt(string indent) {
		if(APP.Selected_MyComment == null) {
			MyForms.OpenMsgBox_OKBut(indent, "A.1 No Comment selected");
			APP.Clr_AllClipBoards_xml(indent, true);
			return false;
			}
		else {
			return true;
			}
		}



	/// <summary>
	/// helps simplify routines where <see cref="APP.Selected_Drawing"/> is used
	/// </summary>
	/// <param name="indent"></param>
	/// <returns></returns>
	public static bool have_SelectedDrawing(string indent) {
		// m_NewDrawingStuff uses this as its gate, so every queued drawing tool reports a missing
		// drawing here.
		if(APP.Selected_Drawing == null) {
			MyForms.OpenMsgBox_OKBut(indent, "A.1 No Drawing selected");
			APP.Clr_AllClipBoards_xml(indent, true);
			return false;
			}
		else {
			return true;
			}
		}


	/// <summary>
	/// As it says. Logic Prefers Selected_EqRow before Selected_EqRowCmt; hence.
	/// Object or not
	/// </summary>
	/// <param name="indent"></param>
	/// <returns></returns>
	public static bool have_Selected_Row(string indent, out MyBase row) { 
		row = null;
		
		// Priority order is EqRow, EqRowCmt, EqRowDrw, then MyComment, and the first non-null one
		// is returned through row.
		row = APP.Selected_EqRow;	if(row != null)	{  return true; }

		row = APP.Selected_EqRowCmt;	if(row != null)	{  return true; }

		row = APP.Selected_EqRowDrw;	if(row != null)	{  return true; }

		row = APP.Selected_MyComment;	if(row != null)	{  return true; }

		// Here the clipboards are cleared before the message box, the reverse of the single-field
		// checks above.
		Clr_AllClipBoards_xml(indent, true);
		MyForms.OpenMsgBox_OKBut(indent, "A.2 No Row selected");
		return false;
		}

	/// <summary>
	/// Indicates if a MyCell, MyEqRowCmt or <see cref="ActiveNode"/>.MyCell
	/// or <see cref="ActiveNode"/>.MyEqRowCmt exists.
	/// </summary>
	/// <returns></returns>
	public static bool isSelectedCellOrCmt() {
		// Checks five fields with no early exit, and any one being non-null gives true.
		// Selected_MyComment and ActiveNode are not consulted.
		bool ret = false;
		if(APP.Selected_Cell != null) { ret = true; }
		if(APP.Selected_EqRowCmt != null) { ret = true; }
		if(APP.Selected_EqRowDrw != null) { ret = true; }
		if(APP.Selected_EqRow != null) { ret = true; }
		if(APP.Selected_Drawing != null) { ret = true; }
		return ret;
		}

	/// <summary>
	/// Cell, Cmt or Drawing.  Types should be MyCell, MyEqRowCmt or MyDrawing
	/// </summary>
	/// <returns></returns>
	public static MyBase getSelected_Row_Cmt_Or_Drawing() {
		MyBase ret =null;
		// Prefers EqRowCmt over EqRow, the opposite of have_Selected_Row. It then tries EqRowDrw
		// and Drawing, then the active node's cell and row comment.
		if(APP.Selected_EqRowCmt != null) { ret = APP.Selected_EqRowCmt; }
		else if(APP.Selected_EqRow != null) { ret = APP.Selected_EqRow; }
		else if(APP.Selected_EqRowDrw != null) { ret = APP.Selected_EqRowDrw; }
		else if(APP.Selected_Drawing != null) { ret = APP.Selected_Drawing; }
		else if(APP.ActiveNode != null) { 
			// Only reached when all four selection fields are null. A null cell falls through to
			// the active node's row comment.
			ret = APP.ActiveNode.Get_myCell(false);
			if(ret == null) {
				ret = APP.ActiveNode.Get_myEqRowCmt(false);
				}
			}
		return ret;
		}

	public static MyBase getSelectedCell_or_Cmt() {
		MyBase ret =null;
		// Order is Cell, EqRowCmt, then MyComment; returns null when none is set.
		if(APP.Selected_Cell != null) { ret = APP.Selected_Cell; }
		else if(APP.Selected_EqRowCmt != null) { ret = APP.Selected_EqRowCmt; }
		else if(APP.Selected_MyComment != null) { ret = APP.Selected_MyComment; }
		return ret;
		}

	public static MyBase getSelectedRow_or_Cmt() {
		MyBase ret =null;
		// A selected row wins over a selected row comment; returns null when neither is set.
		if(APP.Selected_EqRow != null) { ret = APP.Selected_EqRow; }
		else if(APP.Selected_EqRowCmt != null) { ret = APP.Selected_EqRowCmt; }
		return ret;
		}


	public static MyBase getSelectedCell_Or_Drawing() {
		MyBase ret =null;
		// Order is Cell, Drawing, then EqRowDrw.
		if(APP.Selected_Cell != null) { ret = APP.Selected_Cell; }
		else if(APP.Selected_Drawing != null) { ret = APP.Selected_Drawing; }
		else if(APP.Selected_EqRowDrw != null) { ret = APP.Selected_EqRowDrw; }
		return ret;
		}

	/// <summary>
	/// Copies the selected Row, or optionally wrap that with the passed in object;
	/// e.g. if the passed in object is a MyEqRow, each cell copied will reside in its own row.
	/// </summary>
	/// <param name="indent"></param>
	/// <param name="row"></param>
	/// <returns></returns>
	public static MyBase CopyWholeRow_OntoMultiRow(string indent, MyBase row) {

		// An invalid argument is replaced by the current row or row-comment selection.
		if(!isValid(row)) {
			row = APP.getSelectedRow_or_Cmt();
			}

		if(isValid(row)) {
			  string x = "";
			// The runtime type picks the ML.getXml overload. The MyCell and MyDrawing branches can
			// only match a row passed in, because getSelectedRow_or_Cmt returns neither type.
			if(row is MyEqRow) {
				DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf(
					   "{0}{1}  copy the MyEqRow    ", indent, row.namedPtr));
				x = ML.getXml(indent, row as MyEqRow);
				}
			else if(row is MyCell) {
				DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf(
					   "{0}{1}  copy the MyCell     ", indent, row.namedPtr));
				x = ML.getXml(indent, row as MyCell);
				}
			else if(row is MyEqRowCmt) {//------------------
				DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf(
					   "{0}{1}  copy the MyEqRowCmt ", indent, row.namedPtr));
				x = ML.getXml(indent, row as MyEqRowCmt);
				}
			else if(row is MyEqRowDrw) {//------------------
				DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf(
					   "{0}{1}  copy the MyEqRowDrw ", indent, row.namedPtr));
				x = ML.getXml(indent, row as MyEqRowDrw);
				}
			else if(row is MyDrawing) {
				DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf(
					   "{0}{1}  copy the MyDrawing  ", indent, row.namedPtr));
				x = ML.getXml(indent, row as MyDrawing);
				}

			// An unmatched type leaves x empty, so the clipboard is left untouched.
			if(isValid(x)) {
				// The object XML is wrapped and then listed, so the multi-row clipboard receives a
				// one-entry list.
				x = ML.obj(x);
				set_ClipBoard_multiRow_xml(indent, ML.list(x));
				}
			}

		// Always returns null; the copy's effect is the clipboard write.
		return null;
		}

	//======[ codified options ]------------------------------------------------------------------------------------------

	public static eKeyBehavior m_NewRowCmtAbove(object o) { 
		// The indent string serves as the log prefix for this action.
		string indent = "NewRowCmtAbove: ";
		MyDebug.DPrint(sprintf("{0} ", indent));
		// The insertion is queued as a to-do item rather than done here, and autosave follows the
		// queuing.
		MyBase row =APP.getSelected_Row_Cmt_Or_Drawing();
		if(row != null) {					  
			addMyToDo(indent, eToDo.eInsert_RowCmtAbove, row);
			DoAutoSave_Local(indent, null);
			}
		else {
			MyForms.OpenMsgBox_OKBut("", "No Cell or Row selected");
			}
		// Menus and keyboard are turned off whether or not anything was queued.
		return eKeyBehavior.Menus_Off | eKeyBehavior.TurnKeyboard_Off;
		}

	public static eKeyBehavior m_NewSection(object o) { 
		string indent = "NewSection: ";
		MyDebug.DPrint(sprintf("{0} ", indent));
		MyBase row =APP.getSelected_Row_Cmt_Or_Drawing();
		if(row != null) {					  
			addMyToDo(indent, eToDo.eInsert_Section, row);
			DoAutoSave_Local(indent, null);
			}
		else {
			MyForms.OpenMsgBox_OKBut("", "No Cell or Row selected");
			}
		return eKeyBehavior.Menus_Off | eKeyBehavior.TurnKeyboard_Off;
		}

	public static eKeyBehavior m_NewRowCmt(object o) { 
		string indent = "NewRowCmt: ";
		MyDebug.DPrint(sprintf("{0} ", indent));
		MyBase row =APP.getSelected_Row_Cmt_Or_Drawing();
		if(row != null) {					  
			// Passes the empty comment row constant as the content to insert next to the target.
			addMyToDo(indent, eToDo.eInsert_RowCmt, CloudML.kEmptyCmtRow, row);
			DoAutoSave_Local(indent, null);
			}
		else {
			MyForms.OpenMsgBox_OKBut("", "No Cell or Row selected");
			}
		return eKeyBehavior.Menus_Off | eKeyBehavior.TurnKeyboard_Off;
		}

	
	public static eKeyBehavior m_NewRowAbove(object o) { 
		string indent = "NewRow: ";
		MyDebug.DPrint(sprintf("{0} ", indent));

		// The selection only gates the call and is not passed to newRow. When nothing is selected,
		// no message is shown.
		MyBase row =APP.getSelected_Row_Cmt_Or_Drawing();
		// Passing false asks newRow to insert above; m_NewRowBelow passes true.
		bool below = false;
		if(row != null) {					  
			MyForms.Form_Editor.newRow(indent, below);
			DoAutoSave_Local(indent, null);
			}
		return eKeyBehavior.Menus_Off | eKeyBehavior.TurnKeyboard_Off;
		}


	public static eKeyBehavior m_NewRowBelow(object o) { 
		string indent = "NewRow: ";
		MyDebug.DPrint(sprintf("{0} ", indent));

		MyBase row =APP.getSelected_Row_Cmt_Or_Drawing();
		if(row != null) {					  
			MySection sec =row.Get_mySection(false);
			// Editing inside a compressed section is refused.
			if(sec != null && sec.isCompressed) {
				// getLetterFor turns the section's index into the letter shown on its expand
				// button, which the message quotes as "[letter+]".
				string sindex =DebugStuff.Global.getLetterFor(sec.myIndex);
				SendMsgBox_OK(indent, 
								"Section is compressed, ", 
								"Click the [" + sindex + "+] on the", 
								"left to allow editing");
				// DoNothing leaves menus and keyboard as they are, unlike the normal return.
				return eKeyBehavior.DoNothing;
				}

			// The annotation is added before the row is created.
			touchAnnotate_Add(indent, "Insert Row below");
			
			MyForms.Form_Editor.newRow(indent, true);
			DoAutoSave_Local(indent, null);
			}
		return eKeyBehavior.Menus_Off | eKeyBehavior.TurnKeyboard_Off;
		}

	public static eKeyBehavior m_NewDrawing(object o) {
		string indent = "NewDrawing: ";
		MyDebug.DPrint(sprintf("{0} ", indent));

			// A selected cell or drawing is preferred as the insert target. When neither exists,
			// the row-level selection is used. When nothing is selected at all, nothing happens
			// and no message is shown.
			MyBase cell = APP.getSelectedCell_Or_Drawing();
			if(cell != null) {
				addMyToDo(indent, eToDo.eInsert_Drawing, cell);
				DoAutoSave_Local(indent, null);
				}
			else { 
				MyBase row = APP.getSelected_Row_Cmt_Or_Drawing();
				if(row != null) {
					addMyToDo(indent, eToDo.eInsert_Drawing, row);
					DoAutoSave_Local(indent, null);
					}
				}
		return eKeyBehavior.Menus_Off | eKeyBehavior.TurnKeyboard_Off;
		}


	private static eKeyBehavior 
		m_NewDrawingStuff(string indent, eToDo todo, MyPoint relPt, int sides, bool ctrlDown, bool shiftDown){

		MyDebug.DPrint(sprintf("{0} at {1}", indent, relPt));
		// All queued drawing tools require a selected drawing; without one the user gets the
		// have_SelectedDrawing message.
		if(have_SelectedDrawing(indent)) {

			// Appends the page's current state to its undo list before the change is queued. The
			// null-conditionals skip this when no page is found.
			APP.Selected_Drawing?.Get_myPage(false)?.Page_UndoXmlList_Append(indent);

			// The to-do item carries the relative point, the side count and both modifier key
			// states for the queued tool.
			addMyToDo(indent, todo, APP.Selected_Drawing, 
				relPt, sides, ctrlDown, shiftDown);
			}
		// Runs even when no drawing was selected and nothing was queued.
		DoAutoSave_Local(indent, null);
		return eKeyBehavior.Menus_Off | eKeyBehavior.TurnKeyboard_Off;
		}


	public static eKeyBehavior m_NewDrawingLine(MyPoint relPt, bool ctrlDown, bool shiftDown) {
		string indent = "Line: ";
		// These wrappers pass 0 for sides; only Adj and Poly pass a real count.
		eKeyBehavior ret =m_NewDrawingStuff(indent, eToDo.eDrawing_Line, relPt, 0, ctrlDown, shiftDown);
		return ret;
		}

	public static eKeyBehavior m_NewDrawingCircle(MyPoint relPt, bool ctrlDown, bool shiftDown) {
		string indent = "Circle: ";
		return m_NewDrawingStuff(indent, eToDo.eDrawing_Circle, relPt, 0, ctrlDown, shiftDown);
		}

	public static eKeyBehavior m_NewDrawingUnitCircle(MyPoint relPt, bool ctrlDown, bool shiftDown) {
		string indent = "UnitCircle: ";
		return m_NewDrawingStuff(indent, eToDo.eDrawing_UnitCircle, relPt, 0, ctrlDown, shiftDown);
		}

	//--Keyboard

	public static eKeyBehavior m_NewDrawingEllipse(MyPoint relPt, bool ctrlDown, bool shiftDown) {
		string indent = "Ellipse: ";
		return m_NewDrawingStuff(indent, eToDo.eDrawing_Ellipse, relPt, 0, ctrlDown, shiftDown);
		}

	public static eKeyBehavior m_NewDrawingArc(MyPoint relPt, bool ctrlDown, bool shiftDown) {

		string indent = "Arc: ";
		return m_NewDrawingStuff(indent, eToDo.eDrawing_Arc, relPt, 0, ctrlDown, shiftDown);
		}


	public static eKeyBehavior m_NewDrawingCompass(MyPoint relPt, bool ctrlDown, bool shiftDown) {

		string indent = "ArcCircle: ";
		return m_NewDrawingStuff(indent, eToDo.eDrawing_ArcCircle, relPt, 0, ctrlDown, shiftDown);
		}

	public static eKeyBehavior m_NewDrawingProtractor(MyPoint relPt, bool ctrlDown, bool shiftDown) {

		string indent = "Protractor: ";
		return m_NewDrawingStuff(indent, eToDo.eDrawing_Protractor, relPt, 0, ctrlDown, shiftDown);
		}

	public static eKeyBehavior m_NewDrawingPoint(MyPoint relPt, bool ctrlDown, bool shiftDown) {
		string indent = "Point: ";
		return m_NewDrawingStuff(indent, eToDo.eDrawing_Point, relPt, 0, ctrlDown, shiftDown);
		}

	public static eKeyBehavior m_NewDrawingRectangle(MyPoint relPt, bool ctrlDown, bool shiftDown) {
		string indent = "Rectangle: ";
		return m_NewDrawingStuff(indent, eToDo.eDrawing_Rectangle, relPt, 0, ctrlDown, shiftDown);
		}

	public static eKeyBehavior m_NewDrawingSquare(MyPoint relPt, bool ctrlDown, bool shiftDown) {
		string indent = "Square: ";
		return m_NewDrawingStuff(indent, eToDo.eDrawing_Square, relPt, 0, ctrlDown, shiftDown);
		}

	public static eKeyBehavior m_NewDrawingCell_Eq(MyPoint relPt, bool ctrlDown, bool shiftDown) {//not MyDrawing_Eq
		string indent = "Cell_Eq: ";
		return m_NewDrawingStuff(indent, eToDo.eDrawing_Cell_Eq, relPt, 0, ctrlDown, shiftDown);
		}

	public static eKeyBehavior m_NewDrawingCell_Eq_deg(MyPoint relPt, bool ctrlDown, bool shiftDown) {//not MyDrawing_Eq_deg
		string indent = "Cell_Eq_deg: ";
		return m_NewDrawingStuff(indent, eToDo.eDrawing_Cell_Eq_deg, relPt, 0, ctrlDown, shiftDown);
		}

	public static eKeyBehavior m_NewDrawingCell_Eq_rad(MyPoint relPt, bool ctrlDown, bool shiftDown) {//not MyDrawing_Eq_rad
		string indent = "Cell_Eq_rad: ";
		return m_NewDrawingStuff(indent, eToDo.eDrawing_Cell_Eq_rad, relPt, 0, ctrlDown, shiftDown);
		}

	public static eKeyBehavior m_NewDrawingCell_Eq_pts(MyPoint relPt, bool ctrlDown, bool shiftDown) {//not MyDrawing_Eq_deg
		string indent = "Cell_Eq_pts: ";
		return m_NewDrawingStuff(indent, eToDo.eDrawing_Cell_Eq_pts, relPt, 0, ctrlDown, shiftDown);
		}

	public static eKeyBehavior m_NewDrawingFreeDraw(MyPoint relPt) {
		//FreeDrawing does not use ToDoList
		MyForms.Form_Editor.NewDrawing_FreeDraw("FreeDraw: ", APP.Selected_Drawing, relPt);
		return eKeyBehavior.Menus_Off | eKeyBehavior.TurnKeyboard_Off;
		}

	//---	-[x]-	06-20-2021	----------

	public static eKeyBehavior m_NewDrawingGrid(MyPoint relPt,  bool ctrlDown, bool shiftDown) {
		string indent = "Grid: ";
		return m_NewDrawingStuff(indent, eToDo.eDrawing_Grid, relPt, 0, ctrlDown, shiftDown);
		}

	public static eKeyBehavior m_NewDrawingNumLine(MyPoint relPt,  bool ctrlDown, bool shiftDown) {
		string indent = "NumLine: ";
		return m_NewDrawingStuff(indent, eToDo.eDrawing_NumLine, relPt, 0, ctrlDown, shiftDown);
		}

	public static eKeyBehavior m_NewDrawingTri_R(MyPoint relPt,  bool ctrlDown, bool shiftDown) {
		string indent = "Tri_R: ";
		return m_NewDrawingStuff(indent, eToDo.eDrawing_Tri_R, relPt, 0, ctrlDown, shiftDown);
		}

	public static eKeyBehavior m_NewDrawingTri_R3060(MyPoint relPt,  bool ctrlDown, bool shiftDown) {
		string indent = "Tri_R3060: ";
		return m_NewDrawingStuff(indent, eToDo.eDrawing_Tri_R3060, relPt, 0, ctrlDown, shiftDown);
		}

	public static eKeyBehavior m_NewDrawingTri_Eq(MyPoint relPt,  bool ctrlDown, bool shiftDown) {
		string indent = "Tri_Eq: ";
		return m_NewDrawingStuff(indent, eToDo.eDrawing_Tri_Eq, relPt, 0, ctrlDown, shiftDown);
		}

	public static eKeyBehavior m_NewDrawingAngleAdj(MyPoint relPt,  bool ctrlDown, bool shiftDown) {
		string indent = "Angle_Adj";//tilde? no! use: bar
		return m_NewDrawingStuff(indent, eToDo.eDrawing_Angle_Adj, relPt, 0, ctrlDown, shiftDown);
		}

	public static eKeyBehavior m_NewDrawingAdj(MyPoint relPt, int sides, bool ctrlDown, bool shiftDown) {
		// The side count becomes part of the log prefix; for example, sides 5 gives "Adj_5".
		string indent = "Adj_" + sides;
		return m_NewDrawingStuff(indent, eToDo.eDrawing_Adj, relPt, sides, ctrlDown, shiftDown);
		}

	public static eKeyBehavior m_NewDrawingPoly(MyPoint relPt, int sides, bool ctrlDown, bool shiftDown) {
		// Same as Adj, so for example sides 6 logs as "Poly_6" and the count travels with the
		// to-do item.
		string indent = "Poly_" + sides;
		return m_NewDrawingStuff(indent, eToDo.eDrawing_Poly, relPt, sides, ctrlDown, shiftDown);
		}

	#endregion

	}




#endregion

}
