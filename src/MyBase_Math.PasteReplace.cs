using DebugStuff;
using System;
using System.Linq;
using TMA_Cloud;
using System.Xml;
using System.IO.MemoryMappedFiles;
using static DebugStuff.Global;
using System.Runtime.Remoting.Contexts;
using System.CodeDom;

namespace FenvaTra
{
	public abstract partial class MyBase : MyUniveralBase
	{
		/// <summary>
		/// Finds the row that holds target_row and refuses compressed sections. In row mode it
		/// builds the op menu's XML and either inserts it at the cursor inside a comment or adds it
		/// as a new equation row after the found row. Every path that gets past the checks then
		/// drops the cached bitmaps of all section children and queues a refresh. Exceptions are
		/// dumped and swallowed.
		/// </summary>
		public static void DD__PasteRowAt(string indent, MyBase target_row, MyBase target_mb)
		{
			bool debugThis = true;
			// The debug trace is switched off here; removing this line turns on every debugThis
			// print below.
			debugThis = false;

			// With no target nothing is changed; only an eye-catcher trace is written.
			if (target_row == null)
			{
				MyDebug.DPrint_eyeCatcher(sprintf("{0}no target for paste:", indent), "DD__PasteRowAt", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\aProj\\Ctrls\\MyBase_Math.cs", 4049);
				return;
			}

			MyEqRow foundEqRow;
			MyEqRowCmt foundEqRowCmt;
			MyEqRowDrw foundEqRowDrw;
			// Get_Parents reports the enclosing equation row, comment row or drawing row through
			// three outs, and getNonNull reduces them to the single row used below as the
			// insertion anchor.
			target_row.Get_Parents(indent, out foundEqRow, out foundEqRowCmt, out foundEqRowDrw);
			MyBase foundRow = getNonNull(foundEqRow, foundEqRowCmt, foundEqRowDrw);

			// The null-conditionals let a target outside any row reach the section check below and
			// return silently.
			MySection TargetSection = foundRow?.Get_mySection();
			MyView_Stk TargetViewStk = foundRow?.Get_myView_Stk();
			if (TargetSection == null)
			{
				return;
			}

			// A compressed section cannot be edited; the message names the section's letter, taken
			// from its index, so the user can find its expand control.
			if (TargetSection.isCompressed)
			{
				string sLetter = Global.getLetterFor(TargetSection.myIndex);
				APP.SendMsgBox_OK(indent, "Section is compressed, ", "Click the [" + sLetter + "+] on the", "left to allow editing");
				return;
			}

			if (debugThis)
				MyDebug.DPrint(sprintf("{0}pasting row into section:   {1}    {2}     {3}     {4}", indent,
					Dynamics.NamedPtr(target_row), Dynamics.NamedPtr(foundRow), Dynamics.NamedPtr(TargetSection), Dynamics.NamedPtr(TargetViewStk)));

			if (debugThis) MyDebug.DPrint(sprintf("{0}paste whole row  {1}    vs.    {2}", indent, Dynamics.NamedPtr(APP.CurrentKeyHighlighted), Dynamics.NamedPtr(APP.DD__Target_EqRow)));

			try
			{
				bool doingMove;
				string xml, xml_K, xml_R, xml_S;
				bool doOnes, doAddComments;
				MyBase wrapper;
				MyBase wrapper_child;
				MyEqRow theRow;

				// Only row mode inserts anything; in any other mode the try block goes straight to
				// the bitmap clearing and refresh below.
				if (APP.DD__OPMenu_Doing_row)
				{
					xml = APP.DD__TT_OpMenu.OpMenuXml_DispOrPaste(indent, out doOnes, out doAddComments, out doingMove, out xml_K, out xml_R, out xml_S,
						APP.DD__TT_OpMenu.isTT_InsertRowIntoCmt, false, MyOp.eOp.Equation_row);

					if (APP.DD__TT_OpMenu.isTT_InsertRowIntoCmt)
					{
						// a comment is selected
						if ((foundEqRowCmt == null) || (target_mb == null))
						{
							APP.SendMsgBox_OK(indent, "Must select a Comment if ", "'Insert into Comment'", "is checked");
							return;
						}

						// The mrow_wrapper is kept so the whole pasted sequence goes in as one
						// unit at the cursor.
						wrapper = ML.MakeFromXml_leave_mrow_wrapper(indent, xml, false);
						if (wrapper != null)
						{
							wrapper_child = wrapper.GetChild_myNode();
							APP.DD__TT_OpMenu?.setSeq_destMB(indent, wrapper_child, wrapper);

							// An empty box takes the Box cursor so the paste fills it; otherwise
							// the Left cursor places the paste before the existing content.
							if (target_mb.isEmptyBox)
								target_mb.setCursor(indent, eCursorLoc.Box);
							else
								target_mb.setCursor(indent, eCursorLoc.Left);

							// InsertAtCursor inserts at the active node, so the target has to
							// become active first.
							APP.setActiveNode(indent, target_mb, false, "DD__PasteRowAt", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\aProj\\Ctrls\\MyBase_Math.cs", 4119);
							APP.InsertAtCursor(indent, wrapper);
						}
						else
							APP.SendMsgBox_OK(indent, "No cursor for pasting ", "row into comment.");

						if (debugThis) MyDebug.DPrint(sprintf("{0}paste Done", indent));
						return;
					}
					if (debugThis) MyDebug.DPrint(sprintf("{0}paste here", indent));

					// it must be an equationrow
					MyDebug.DoAssert(APP.isValid(xml), "Must have one of these two row types set.", "DD__PasteRowAt", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\aProj\\Ctrls\\MyBase_Math.cs", 4134);
					// The assert only checks that the XML is valid. A null result is handled
					// below, and a built object that is not a MyEqRow makes the cast throw into
					// the catch.
					theRow = (MyEqRow)ML.MakeFromXml(indent, xml, false);
					if (theRow == null)
					{
						MyDebug.DPrint(sprintf("{0}paste_xml failed to make a valid row: {1}", indent, xml));
						MyDebug.DPrint_eyeCatcher(sprintf("{0}paste_xml failed to make a valid row: ", indent), "DD__PasteRowAt", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\aProj\\Ctrls\\MyBase_Math.cs", 4140);
					}
					else
					{
						// set before inserting (not after)
						wrapper = theRow.GetChild_myNode();
						APP.DD__TT_OpMenu?.setSeq_destMB(indent, wrapper, theRow);
						if (debugThis)
						MyDebug.DPrint(sprintf("{0}xml: {1}", indent, xml), MyDebug.kNoTrim);

						MyDebug.DoAssert(TargetSection.Get_myView_Stk(false) != null, "Must stay on page here A.", "DD__PasteRowAt", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\aProj\\Ctrls\\MyBase_Math.cs", 4150);
						if (debugThis) MyDebug.DPrint(sprintf("{0}paste here A", indent));

						// The new row goes directly after the row that holds the drop target, and
						// the labels are renumbered so they follow the new order.
						TargetSection.myInsertChildAfter(indent, theRow, foundRow);
						if (debugThis) MyDebug.DPrint(sprintf("{0}after insert B", indent));

						TargetSection.reorderLabels(indent);
						if (debugThis) MyDebug.DPrint(sprintf("{0}paste here C", indent));
						// The row's child at index 1 drops its fixed minimum size so the layout
						// passes below can size it from its new content.
						MyBase EqRow = theRow.ChildAt(1);
						EqRow.ClearFixedMinSize(indent);
						if (debugThis) MyDebug.DPrint(sprintf("{0}paste here D", indent));
						APP.Set_Selected(indent, theRow);
						if (debugThis) MyDebug.DPrint(sprintf("{0}paste here E", indent));
						MyForms.Form_Editor.zoomDiagWin_Current(indent);
						if (debugThis) MyDebug.DPrint(sprintf("{0}paste here F", indent));

						// Balance is resized around the new row before the full CalcSizeLayout of
						// the section.
						TargetSection.resizeForBalance(indent, 0, theRow);
						if (debugThis) MyDebug.DPrint(sprintf("{0}paste here G", indent));

						TargetSection.CalcSizeLayout(indent);
						if (debugThis) MyDebug.DPrint(sprintf("{0}paste here H", indent));
						// Holding shift keeps the drag-drop state; the clipboards are cleared in
						// both cases.
						if (!APP.doShift)
							APP.DD__Clear(indent);
						APP.Clr_AllClipBoards_xml(indent, true);

						APP.addMyToDo(indent, APP.eToDo.eRefreshMB, TargetSection.Get_myView_Stk(false), "DD__PasteRowAt", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\aProj\\Ctrls\\MyBase_Math.cs", 4215);
						if (debugThis) MyDebug.DPrint(sprintf("{0}paste here H", indent));
					}
				}
				// Every child of the section loses its cached graphic, so nothing is drawn from an
				// image made before the paste.
				foreach (MyBase child in TargetSection.ChildListToArray())
				{
					MyBitmapCache.ClearGraphicsBM(indent, child);
				}
				APP.addMyToDo(indent, APP.eToDo.eRefreshMB, TargetSection.Get_myView_Stk(false), "DD__PasteRowAt", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\aProj\\Ctrls\\MyBase_Math.cs", 4227);
			}
			catch (Exception ex)
			{
				// The error is only logged, and the caller cannot tell a failed paste from a
				// finished one.
				APP.DoNothing(ex);
				Global.DumpException(ex, "", "DD__PasteRowAt", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\aProj\\Ctrls\\MyBase_Math.cs", 4232);
				return;
			}
		}
		/// <summary>
		/// Relies on APP.DD__Target_EqRow being set, because its LeftCell is read without a null
		/// check.
		/// </summary>
		public static MyEqRow Replace_LeftCell(string indent)
		{
			MyEqRow eqRow = APP.DD__Target_EqRow;
			return Replace_Cell(indent, eqRow.LeftCell, MyOp.eOp.Equation_lt);
		}
		public static MyEqRow Replace_RightCell(string indent)
		{
			MyEqRow eqRow = APP.DD__Target_EqRow;
			return Replace_Cell(indent, eqRow.RightCell, MyOp.eOp.Equation_rt);
		}

		/// <summary>
		/// Builds the menu XML for theOp and rewraps it in a fresh mrow_wrapper. It then clears the
		/// cell and inserts the new content at the cell's far-right cursor. When the menu's second
		/// flag is set, the old content is marked deleted instead of being cleared. It returns
		/// DD__Target_EqRow, whichever cell was passed.
		/// </summary>
		public static MyEqRow Replace_Cell(string indent, MyCell cell, MyOp.eOp theOp)
		{
			MyEqRow eqRow = APP.DD__Target_EqRow;
			string xml;
			// The second out flag chooses between clearing the cell and marking its old content
			// deleted.
			xml = APP.DD__TT_OpMenu.OpMenuXml_DispOrPaste(indent, out _, out bool doAddCmts, out _, out _, out _, out _, false, false, theOp);

			// Outer mrow and mrow_wrapper layers are stripped and a single mrow_wrapper is added
			// back, so the parsed result is one wrapper node.
			xml = ML.StripElementOuter(indent, xml, "mrow");
			xml = ML.StripElementOuter(indent, xml, "mrow_wrapper");
			xml = ML.mrow_wrapper(xml);
			MyBase new_child = ML.MakeFromXml_leave_mrow_wrapper(indent, xml, false);

			MyBase last;
			if (doAddCmts == false)
			{
				// A left cell is emptied completely; a right cell keeps its MyRowNote children so
				// notes survive the replacement.
				if (cell.isLeftCell)
					cell.ClearList(indent, false);
				else
				{
					foreach (MyBase child in cell.ChildListToArray())
					{
						if (!(child is MyRowNote))
							child.RemoveMe(indent);
					}
				}
				// An empty box at index 0 gives the cleared cell a node that can hold the cursor,
				// and the far-right cursor is taken after it is added.
				cell.myInsertChildAt(indent, ML.MakeFromXml(indent, ML.mo(Entity.EmptyBox)), 0);
				last = cell.GetCursorFar(indent, eCursorLoc.Right);
			}
			else
			{
				// In the marking path the cursor is found before the contents are marked deleted;
				// they stay in place and the new content is inserted after them.
				last = cell.GetCursorFar(indent, eCursorLoc.Right);
				cell.setIsDeleted_recur(indent);
			}
			
			// Both the new and the current active node are set to last, because InsertAtCursor
			// inserts at the active node.
			APP.setNew_ActiveNode(indent, last);
			APP.setActiveNode(indent, last, false, "Replace_Cell", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\aProj\\Ctrls\\MyBase_Math.cs", 4292);
			APP.InsertAtCursor(indent, new_child);
			cell.Get_myEqRow().DumpAll(indent, 0);
			return eqRow;
		}

		/// <summary>This method replaces selected items
		/// using the selected op, then sets the selection of the
		/// replaced items
		/// </summary>
		/// <param name="indent">debug indent</param>
		/// <param name="replaceInSelections"></param>
		/// <param name="redlineSelections"></param>
		/// <returns>no return data</returns>
		public static MyEqRow DD__ReplaceSelectionAt(string indent, out bool replaceInSelections, out bool redlineSelections)
		{
			MyEqRow newPastedRow = null;

			// Both outs start false, so every early return reports neither replace nor redline.
			replaceInSelections = redlineSelections = false;
			if (APP.Current_Menu == null) return null;
			if (APP.DD__TT_OpMenu == null) return null;

			// find op for selection
			MyOp.eOp doingOp = MyOp.eOp.none;
			bool isActive = false;
			// Order of precedence: an active calc stack, then left cell, right cell, plain or key
			// selection (both give Equation), then whole row; with none of them set nothing
			// happens.
			MyRowStk sel = APP.DD__TT_OpMenu.getRowStk_for(indent, MyOp.eOp.Equation_calc);
			if (sel != null)
				isActive = sel.isActive;
			if (isActive)
				doingOp = MyOp.eOp.Equation_calc;
			else if (APP.DD__OPMenu_Doing_cell_lt)
				doingOp = MyOp.eOp.Equation_lt;
			else if (APP.DD__OPMenu_Doing_cell_rt)
				doingOp = MyOp.eOp.Equation_rt;
			else if (APP.DD__OPMenu_Doing_selection)
				doingOp = MyOp.eOp.Equation;
			else if (APP.DD__OPMenu_Doing_selection_key)
				doingOp = MyOp.eOp.Equation;
			else if (APP.DD__OPMenu_Doing_row)
				doingOp = MyOp.eOp.Equation_row;

			if (doingOp == MyOp.eOp.none)
			{
				MyDebug.DPrint(sprintf("{0}Unknown 'Doing' flags ", indent));
				return null;
			}

			string selXml = "";
			if (APP.DD__TT_OpMenu != null)
			{
				// The selection's XML has its colors, row notes and cell wrappers removed. It is
				// then built into seqReplacedMBs, so the op menu's sequence holds what is being
				// replaced.
				selXml = APP.getXmlForSelection(indent, APP.DD__Target_SelList);
				if (APP.isValid(selXml))
				{
					APP.TurnCurrentCursorOff(indent);
					MyView_Stk.ClrActivePanning(indent);

					selXml = MyAttrs.stripColors(selXml, false);
					selXml = ML.RemoveElement(indent, selXml, "my_row_note");
					selXml = CloudML.StripElementOuter(indent, selXml, "my_cell");
					selXml = CloudML.StripElementOuter(indent, selXml, "matrix_cell");
					if (APP.DD__Debug) MyDebug.DPrint(sprintf("{0}APP.DD__setSelXml: {1}", indent, selXml));
					APP.DD__TT_OpMenu.Seq.seqReplacedMBs = ML.MakeFromXml(indent, ML.mrow_wrapper(selXml));
				}
			}
			
			// A whole row cannot go into a selection, so a message is shown and nothing is
			// pasted.
			if (doingOp == MyOp.eOp.Equation_row)
			{
				APP.SendMsgBox_OK(indent, "Cannot paste a whole row into a selection");
				return null;
			}

			string xml;
			bool isMove;
			string xml_K, xml_R, xml_S;

			// The first two flags come back as replaceInSelections and redlineSelections and
			// decide below whether the selected items are deleted, marked or kept.
			xml = APP.DD__TT_OpMenu.OpMenuXml_DispOrPaste(indent, out replaceInSelections, out redlineSelections, out isMove, out xml_K, out xml_R, out xml_S, false, false, doingOp);
			APP.DD__TT_OpMenu?.setSeq_xml(indent, xml, doingOp);
			// Each element is stripped twice so that content wrapped in two layers is also
			// flattened before the single rewrap.
			xml = ML.StripElementOuter(indent, xml, "mrow");
			xml = ML.StripElementOuter(indent, xml, "mrow");
			xml = ML.StripElementOuter(indent, xml, "mrow_wrapper");
			xml = ML.StripElementOuter(indent, xml, "mrow_wrapper");
			xml = ML.mrow_wrapper(xml);

			// tempPastedCell serves as a template; each of its children is serialized again for
			// every selection, so each selection gets its own new nodes.
			MyBase tempPastedCell = ML.MakeFromXml(indent, xml);
			if (tempPastedCell == null)
				return null;

			FontDef keyFontDef = null;
			MyBase tempPastedCell_child = tempPastedCell.GetChild_myNode();
			APP.DD__TT_OpMenu?.setSeq_destMB(indent, tempPastedCell_child, tempPastedCell);

			APP.DD__Target_SelList.First().First().Get_mySection(false).DumpAll(indent + "before replace: ", 0);

			// Sel_parent is the parent of a selection's first item, and only items with that same
			// parent are marked deleted or taken as the anchor. For a selection a, +, b under one
			// mrow, the anchor ends as b and the pasted nodes follow b.
			foreach (MyLinkedList<MyBase> LL in APP.DD__Target_SelList.ToArray())
			{
				MyBase Sel_parent = null;
				MyBase Sel_sibling = null;
				
				MyDebug.DPrint(sprintf("{0}=================================================================================== ", indent));
				foreach (MyBase mb in LL.ToArray())
				{
					if (Sel_parent == null)
						Sel_parent = mb._myParent;

					// With either flag set, every item is deselected, but only the items directly
					// under Sel_parent are marked deleted.
					if (replaceInSelections | redlineSelections)
					{
						mb.clrIsSelected();
						if (Sel_parent == mb._myParent)
							mb.setIsDeleted_recur(indent);
					}

					// The font comes from the first item's parent, and each new node receives its
					// own new FontDef built from it.
					if (keyFontDef == null)
						keyFontDef = mb.Get_myParentFontDef(false);

					if (Sel_parent == mb._myParent)
						Sel_sibling = mb;
				}

				// An active node, if present, replaces the end of the selection as the place where
				// pasting starts.
				if (APP.ActiveNode != null)
					Sel_sibling = APP.ActiveNode;

				if ((Sel_parent != null) && (Sel_sibling != null))
				{
					int indx = Sel_sibling.myIndex;
					
					MyBase first_Set_PreferenceCursor = null;
					MyBase tempEq = tempPastedCell;
					foreach (MyBase mb in tempEq.ChildListToArray())
					{
						string xml00 = mb.getXml(indent);
						MyBase newNode = ML.MakeFromXml(indent, xml00);
						if (keyFontDef != null)
						{ 
							FontDef fontDef = new FontDef(keyFontDef); 
							// A MyNode takes the FontDef directly; any other node is treated as a
							// MyStack and only its children's font size is set.
							if (newNode is MyNode)
								(newNode as MyNode)._myFontDef = fontDef;
							else
								(newNode as MyStack).SetChildren_FontSize(indent, fontDef.fontSize);
						}
						// Nodes are marked with the inserted color only when neither replace flag
						// is set and the app's option for coloring on paste is on.
						if (!(APP.DD__OPMenu_ReplaceInSel | replaceInSelections))
						{
							if (APP.Doing_InsertedColor_onPaste)
							{
								newNode.setIsInserted_recur(indent);
							}
						}
						MyDebug.DPrint(sprintf("{0} insert {1}  <<<=====  {2}  at {3}", indent, Sel_parent?.namedPtr, newNode?.namedPtr, indx + 1));
						Sel_parent?.myInsertChildAfter(indent, newNode, Sel_sibling);
						// Each new node becomes the next anchor, so the pasted nodes keep their
						// template order.
						Sel_sibling = newNode;

						// With FracOverBox, the first pasted fraction in each selection gets a Box
						// cursor on the last node of its denominator, and that node becomes the
						// new active node.
						if (APP.DD__OPMenu_FracOverBox)
						{
							if ((first_Set_PreferenceCursor == null) && ((newNode?.GetChild_myFrac()) != null))
							{
								MyFrac f = newNode?.GetChild_myFrac();
								MyBase last = f._denom.GetLastChild_myNode();
								if (last != null)
								{
									first_Set_PreferenceCursor = last;
									last.WhichCursor = eCursorLoc.Box;
									APP.setNew_ActiveNode(indent, last);
								}
							}
						}
					}
				}

				// Replacing without redline removes the same-parent items after the new nodes are
				// in place; with redline they stay, marked deleted.
				if (replaceInSelections && !redlineSelections)
				{
					foreach (MyBase mb in LL.ToArray())
					{
						if (Sel_parent == null)
							Sel_parent = mb._myParent;
						if (Sel_parent == mb._myParent)
							mb.RemoveMe(indent);
					}
				}

				// The equation row that holds the edited parent is selected afterwards.
				MyEqRow foundRow = Sel_parent?.Get_myEqRow(false);
				if (foundRow != null)
				{
					APP.setSelected_EqRow(indent, foundRow);
				}
			}
			return newPastedRow;
		}
		
		/// <summary>
		/// Puts {( xxx )} around multi-element xml  and returns true if wrapped.
		/// This used to fix root elements with more than one element.
		/// if a root element only has one item, then return false
		/// </summary>
		/// <param name="xml"></param>
		/// <returns></returns>
		public static bool wrapIfNeeded(string indent, ref string xml)
		{
			bool wrapped = false;
			// The XML is parsed inside an extra mrow_wrapper so that several top-level elements
			// make one document. A count other than 1 wraps xml in place; for example, an mi
			// followed by an mo gives 2 and true. If parsing fails, xml is left unchanged and
			// false is returned.
			XmlElement oneTreeElement = CloudML.Get_XmlDocElement(indent, ML.mrow_wrapper(xml));

			if (oneTreeElement != null)
			{
				if (APP.DD__Debug) MyDebug.DPrint(sprintf("{0} children {1}     ", indent, oneTreeElement.ChildNodes.Count));
				if (oneTreeElement.ChildNodes.Count != 1)
				{
					xml = ML.mrow_wrapper(xml);
					wrapped = true;
				}
			}

			return wrapped;
		}
		/// <summary>
		/// Returns true if {( <_ele_/> )} is the pattern
		/// </summary>
		/// <param name="indent"></param>
		/// <param name="xml"></param>
		/// <param name="element"></param>
		/// <returns></returns>
		public static bool elementParenWrapped(string indent, string xml, string element)
		{
			bool isWrapped = false;

			// An invalid element gives false; otherwise the names are compared exactly by Equals.
			if (APP.isValid(element))
			{
				string foundElement = getParenWrapped_ele(indent, xml);
				if (APP.isValid(foundElement))
				{
					if (element.Equals(foundElement))
						isWrapped = true;
				}
			}
			return isWrapped;
		}
		public static string getParenWrapped_ele(string indent, string xml)
		{
			string foundElement = "";

			// Matches only exactly three top-level nodes whose first and last are mo with the two
			// marker texts below, and returns the middle node's local name. For example mo, mi, mo
			// with those texts gives "mi"; any other shape gives "".
			XmlElement oneTreeElement = CloudML.Get_XmlDocElement(indent, ML.mrow_wrapper(xml));
			if ((oneTreeElement != null) && (oneTreeElement.HasChildNodes) && (oneTreeElement.ChildNodes.Count == 3))
			{
				XmlNode child0 = oneTreeElement.ChildNodes[0];
				XmlNode child1 = oneTreeElement.ChildNodes[1];
				XmlNode child2 = oneTreeElement.ChildNodes[2];
				if (child0.LocalName == "mo" && child0.InnerText == "@@lpar;" &&
					child2.LocalName == "mo" && child2.InnerText == "@@rpar;")
				{
					foundElement = child1.LocalName;
				}
			}
			return foundElement;
		}

		public static int numRootXmlNodes(string indent, string xml)
		{
			int cnt = 0;

			// The count is taken inside an extra wrapper, so it counts top-level nodes; if the
			// parse fails, 0 is returned.
			XmlElement oneTreeElement = CloudML.Get_XmlDocElement(indent, ML.mrow_wrapper(xml));

			if ((oneTreeElement != null) && (oneTreeElement.ChildNodes != null))
				cnt = oneTreeElement.ChildNodes.Count;

			return cnt;

		}

		/// <summary>
		/// pastes the xml of the op menu at the target
		/// </summary>
		/// <param name="indent"></param>
		/// <param name="target_mb"></param>
		public static void DD__InsertAt_MB(string indent, MyBase target_mb, out bool doingMove, bool fromPasteMenu, bool shifted, bool ctrlDown)
		{
			// Needs DD__Target_Info with a row and an open op menu; without the menu the drag-drop
			// state is cleared before returning.
			doingMove = false;
			if ((APP.DD__Target_Info == null) || (APP.DD__Target_Info.theRow == null))
			{
				MyDebug.DPrint(sprintf("{0} {1}  !!!!!!!!!!!!!!!!!! row not found !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!", indent, target_mb?.namedPtr));
				return;
			}

			if (APP.DD__TT_OpMenu == null)
			{
				MyDebug.DPrint(sprintf("{0}  !!!!!!!!!!!!!!!!!! diag not open !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!", indent));

				APP.DD__Clear(indent);
				return;
			}

			bool aboveItemIsSelected = false;
			bool isaRowNote = false;
			bool isaComment = false;
			MyOp.eOp doingOp = MyOp.eOp.Equation;
			// Row-note and comment targets set the above-item flag that is passed to the menu's
			// XML builder.
			if (target_mb.Get_myRowNote(false) != null)
			{
				aboveItemIsSelected = true;
				isaRowNote = true;
			}

			if (APP.DD__Target_Info.Comment != null)
			{
				aboveItemIsSelected = true;
				isaComment = true;
			}

			// A calc menu wins. Otherwise FracOnes or Equation_row sets Equation_row, and the
			// chain below may override it: with Doing_cell_lt also set, the result is Equation_lt.
			// Equation is the default.
			if (APP.DD__TT_OpMenu.isTT_Equation_Calc)
				doingOp = MyOp.eOp.Equation_calc;
			else
			{
				if (APP.DD__OPMenu_FracOnes || APP.DD__OpMenu_Equation_row)
					doingOp = MyOp.eOp.Equation_row;
			

				if (APP.DD__TT_OpMenu.isTT_InsertRowIntoCmt || ctrlDown)
					aboveItemIsSelected = true;

					if (APP.DD__OPMenu_Doing_row)
					doingOp = MyOp.eOp.Equation_row;
				else if (APP.DD__OPMenu_Doing_comment)
					doingOp = MyOp.eOp.Equation;
				else if (APP.DD__OPMenu_Doing_cell_lt)
					doingOp = MyOp.eOp.Equation_lt;
				else if (APP.DD__OPMenu_Doing_cell_rt)
					doingOp = MyOp.eOp.Equation_rt;
				else if (MyOp.DD__OpMenuReason == MyOp.eOMReason.matrix)
					doingOp = MyOp.eOp.Matrix;
			}

			string xml;
			string xml_K, xml_R, xml_S;
			bool doOnes, doAddComments;
			xml = APP.DD__TT_OpMenu.OpMenuXml_DispOrPaste(indent, out doOnes, out doAddComments, out doingMove, out xml_K, out xml_R, out xml_S, aboveItemIsSelected, false, doingOp);
			APP.DD__TT_OpMenu?.setSeq_xml(indent, xml, doingOp);
			// With no valid XML the menu is called again with the fifth flag true and Equation;
			// its text is discarded, but doingMove comes from this call.
			if (!APP.isValid(xml))
			{
				MyDebug.DPrint_eyeCatcher(sprintf("{0} {1}  !!!!!!!!!!!!!!!!!! no selection found !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!", indent, target_mb?.namedPtr), "DD__InsertAt_MB", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\aProj\\Ctrls\\MyBase_Math.cs", 4713);
				_ = APP.DD__TT_OpMenu.OpMenuXml_DispOrPaste(indent, out _, out _, out doingMove, out _, out _, out _, aboveItemIsSelected, true, MyOp.eOp.Equation);
				return;
			}

			// A row-note or comment target makes the menu close after the paste unless shift is
			// held.
			if ((isaRowNote || isaComment))
				APP.Auto_Close_Menu = true;

			bool targetWasEmpty = false;
			// An empty box gets the Left cursor for the insertion and is removed afterwards, so
			// the pasted content takes its place.
			if (target_mb.isEmptyBox)
			{
				targetWasEmpty = true;
				target_mb.__WhichCursor = eCursorLoc.Left;
			}

			MyBase wrapper = ML.MakeFromXml_leave_mrow_wrapper(indent, xml);
			if (wrapper == null)
			{

				MyDebug.DPrint_eyeCatcher(sprintf("{0} {1}  !!!!!!!!!!!!!!!!!! item not built !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!", indent, target_mb?.namedPtr), "DD__InsertAt_MB", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\aProj\\Ctrls\\MyBase_Math.cs", 4748);
				return;
			}

			MyBase top_nr_child = wrapper.GetChild_myNode();
			APP.DD__TT_OpMenu?.setSeq_destMB(indent, top_nr_child, wrapper);

			if (APP.DD__Debug) MyDebug.DPrint(sprintf("{0}paste at:  {1}", indent, target_mb?.namedPtr));
			bool InsertLeft = false;
			bool InsertRight = false;
			// Left and Box both insert on the left and Right inserts on the right; any other
			// cursor leaves both false.
			if ((target_mb.WhichCursor == eCursorLoc.Left) || (target_mb.WhichCursor == eCursorLoc.Box))
				InsertLeft = true;
			if (target_mb.WhichCursor == eCursorLoc.Right)
				InsertRight = true;

			MyBase firstLine = null;
			firstLine = wrapper;
			firstLine.WhichCursor = eCursorLoc.Right;

			// Inserted coloring applies only outside row notes, comments and drawings, and never
			// to a move.
			if ((target_mb.Get_myRowNote(false) == null) && (target_mb.Get_myEqRowCmt(false) == null) &&
				(target_mb.Get_myEqRowDrw(false) == null) && (APP.Doing_InsertedColor_onPaste) && !doingMove)
				wrapper.setIsInserted_recur(indent);


			// Content pasted into a note or comment gets the comment font size; this assumes the
			// wrapper is a MyStack.
			if ((target_mb.Get_myRowNote(false) != null) || (target_mb.Get_myEqRowCmt(false) != null))
				(wrapper as MyStack).SetChildren_FontSize(indent, SysConst.kDef_EqCmt_FontSize);

			// The target becomes the active node only when there is none or the current one has no
			// parent.
			if ((APP.ActiveNode == null) || (!APP.ActiveNode.hasParent))
				APP.setActiveNode(indent, target_mb, false, "DD__InsertAt_MB", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\aProj\\Ctrls\\MyBase_Math.cs", 4792);
			pasteInsertAt_MB(indent, wrapper, target_mb, InsertLeft, InsertRight);
			// The parent is read before the empty target may be removed, so the layout pass at the
			// end still has a container.
			MyStack targetPar = (MyStack)target_mb._myParent;

			if (targetWasEmpty)
			{
				target_mb.RemoveMe(indent);
			}

			// A move deletes its sources. Replace-selection deletes the source list, or the page's
			// multi-selection when there is no source list.
			if (doingMove)
			{
				DeleteFromLists(indent, APP.DD__Source_SelList);
			}
			else if ((APP.DD__TT_OpMenu != null) && APP.DD__TT_OpMenu.isTT_ReplaceSel)
			{
				if (APP.DD__Source_SelList != null)
					DeleteFromLists(indent, APP.DD__Source_SelList);
				else
				{
					MyLinkedList<MyLinkedList<MyBase>> link_list = target_mb.Get_myPage(false)?.getMultiSelectionList(indent);
					DeleteFromLists(indent, link_list);
				}
			}

			// Closing also clears the three clipboards, the drag-drop state and all menus, then
			// refreshes the topmost page.
			if (APP.Auto_Close_Menu && !APP.doShift && !shifted)
			{
				APP.DD__TT_OpMenu.DoClose(indent);
				APP.___ClipBoard_Drawing_xml = null;
				APP.___ClipBoard_Cmt_xml = null;
				APP.___ClipBoard_eqRow_xml = null;
				APP.DD__Clear(indent);
				APP.AllMenus_Off(indent);
				APP.RefreshMe(indent, APP.getTopmostMyPage(), false);
			}

			targetPar?.Get_myView_Stk(false)?.CalcSizeLayout(indent);
		}
	}
}
