using System;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.IO.Ports;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Security.Authentication;
using System.Timers;
using System.Windows;
using System.Windows.Forms;
using DebugStuff;
using static DebugStuff.Global;
using static FenvaTra.ML;

namespace FenvaTra
{
	public partial class MyForms
	{

		#region --------------- Editor -----------------------
		public partial class Form_Editor : MyFormType
		{

			/// <summary>
			/// Wraps the current selection in the bracket pair ent/ent_r, or inserts an empty pair
			/// at the cursor when nothing is selected. With neither a selection nor a cursor (e.g. after
			/// a click on a row's label) nothing is inserted. The work finishes with a local autosave on
			/// every path.
			/// </summary>
			public static void InsertPairOrWrap(string indent, EntityPair ent, EntityPair ent_r)
			{
				MyDebug.DPrint(sprintf("{0}insert paren pair", indent));
				string xml = APP.getXmlForSelection(indent, APP.Selected_Cell, out MyLinkedList<MyBase> sel_list);
				if (APP.isValid(xml))
				{
					MyDebug.DoAssert(APP.isValid(sel_list, 1), "Must have a valid list of mybase items to go with the selection");
					MyDebug.DPrint(sprintf("{0}have selection xml: {1}", indent, xml));
					// The wrapped copy is built from the selection's xml before the selected items
					// are removed below. The originals must still exist when it is built.
					MyStack parent = (MyStack)ML.MakeFromXml(indent, ML.mrow(ML.mo(ent) + xml + ML.mo(ent_r)));
					if (APP.ActiveNode == null)
					{
						MyDebug.DPrint(sprintf("{0}No active node", indent));
						//No active node will happen when clicking on an empty cell
						//Juast insert the paren pair into the empty cell
						if (APP.isValid(sel_list, 1))
						{
							MyDebug.DPrint(sprintf("{0}Have list, get parent", indent));
							//NOTE: the selection could ahve gone off the right side 
							//of the last box, so we need to find the first item on the 
							//selection list in order to get the parent and index for the insert
							var first = sel_list.First();

							// Inserting at the first selected item's index places the wrapped copy
							// just before the selection, which is then removed.
							int idx = first.myIndex;//use first_idx so can get the inner copy
							MyLL_MyBase parentList = first.Get_List_Im_On();
							//we want to insert the new embedded selection *Before* the first_idx
							parentList.InsertAt(parent, idx);
						}
					}
					else
					{
						MyDebug.DPrint(sprintf("{0}handle as normal keystroke", indent));
						//normal keystroke for inserting the embedded selection
						APP.HandleKeystroke(indent, parent, false);
					}

					if (APP.isValid(sel_list, 1))
					{
						//remove all the items on the list
						MyDebug.DPrint(sprintf("{0}remove items on selection list", indent));
						// The loop runs over a snapshot, so any change RemoveMe makes to sel_list
						// does not disturb it.
						foreach (var mb in sel_list.ToArray())
						{
							mb.RemoveMe(indent);
						}
					}

					//final cleanup - clear the mbl selection list
					MyDebug.DPrint(sprintf("{0}clear selections", indent));
					// The selection flags are cleared recursively from the cell, so nested
					// selected items are reset as well.
					APP.Selected_Cell.ForceClrIsSelected_recur(indent);
					zoomDiagWin_Current(indent, false);
					APP.UserSpace_VS?.CalcSizeLayout(indent);

					MyDebug.DPrint(sprintf("{0}Done", indent));
				}
				else if (APP.ActiveNode != null)
				{
					//valid selection does not exist tone the editor
					//so here we will just insert the paren pair without an embedded copy
					int end = APP.ActiveNode._myParent.Count;
					//if as a cell then subtract 1 because it's children are enclosed with <$></$>
					if (APP.ActiveNode._myParent is MyCell && (APP.ActiveNode._myParent as MyCell).isRightCell)
					{
						end -= 1;
					}
					int idx = APP.ActiveNode.myIndex;
					//Save to undo/redo list
					APP.ActiveNode?.Get_myPage(false)?.Page_UndoXmlList_Append(indent);


					// The active node is the last one, so both brackets go in as keystrokes and an
					// empty box is then placed between them.
					if (idx == end - 1)
					{
						//last node - change the insert logic
						MyNode lpar = MyNode.FromXml_Node(indent, new MyXml(ML.mo(ent)));
						MyNode emptyBox = MyNode.FromXml_Node(indent, new MyXml(ML.mo(Entity.EmptyBox)));
						MyNode rpar = MyNode.FromXml_Node(indent, new MyXml(ML.mo(ent_r)));

						MyDebug.DPrint(sprintf("{0}Insert the lpar/rpar", indent));
						APP.HandleKeystroke(indent, lpar, true);
						// rpar follows lpar, so inserting emptyBox at rpar.myIndex puts it between
						// the two brackets.
						APP.HandleKeystroke(indent, rpar, true); //end sets as the active node

						//now put the emptybox in between the parens
						emptyBox._myFontDef = new FontDef(lpar._myFontDef);
						MyBase parent_list = rpar._myParent;
						parent_list.myAddChild(indent, emptyBox, true, rpar.myIndex);

						//Here we should set the same font sizes everywhere
						MyStack theParentEqRowComment = parent_list.Get_myEqRowCmt();
						// A row note is the fallback when there is no equation row comment. If
						// neither exists, the new nodes keep their own font sizes.
						if (theParentEqRowComment == null) theParentEqRowComment = parent_list.Get_myRowNote();
						if (theParentEqRowComment != null)
						{
							lpar.setMyNodeFontSize(indent, theParentEqRowComment._myStkFontDef.fontSize);
							emptyBox.setMyNodeFontSize(indent, theParentEqRowComment._myStkFontDef.fontSize);
							rpar.setMyNodeFontSize(indent, theParentEqRowComment._myStkFontDef.fontSize);
						}

						//set cursor to the inside of parenis now
						emptyBox.WhichCursor = eCursorLoc.Box;
						APP.setNew_ActiveNode(indent, emptyBox);
					}
					else
					{
						MyNode lpar = MyNode.FromXml_Node(indent, new MyXml(ML.mo(ent)));
						MyDebug.DPrint(sprintf("{0}Insert the lpar", indent));
						// This is not the last node, so only the left bracket is inserted, with
						// the cursor left just to its right.
						APP.HandleKeystroke(indent, lpar, false);
						//set cursor to the right side of the lpar now
						lpar.WhichCursor = eCursorLoc.Right;
						APP.setNew_ActiveNode(indent, lpar);
					}

					APP.UserSpace_VS?.CalcSizeLayout(indent);
				}

				//save
				APP.DoAutoSave_Local(indent);
				MyDebug.DPrint(sprintf("{0}Done", indent));
			}

			/// <summary>
			/// Finds the token that ends at the active node: a run of digits, a run of letters, a
			/// bracket group closed by the active right bracket, or the single node. It returns
			/// false and sets token_xml to an empty box when no token is found. first_idx and
			/// last_idx are inclusive indexes on the active node's list.
			/// </summary>
			public static bool get_PrevElements(string indent, bool leave_cursor_side, out string token_xml, out string token_str,
				out int first_idx, out int last_idx, out bool hasMinus, out string prev_char, out bool prev_is_plus)
			{
				prev_is_plus = false;
				bool retVal = false;
				token_xml = "";
				token_str = "";
				first_idx = -1;
				last_idx = -1;
				hasMinus = false;
				prev_char = "";

				if (APP.ActiveNode != null)
				{
					MyBase active = APP.ActiveNode;
					MyLL_MyBase parent_list = active.List_Im_On;

					// With the cursor on the left side, the token ends at the neighbour that
					// NextCursor returns rather than at the active node.
					if (APP.ActiveNode.WhichCursor == eCursorLoc.Left)
						active = active.NextCursor(indent, eCursorLoc.Left);
					if (!leave_cursor_side)
						active.WhichCursor = eCursorLoc.Right;

					// The neighbour must still be on the same list, or the indexes below would
					// point into another list.
					if (APP.isValid(parent_list, 1) && active != null && parent_list == active.List_Im_On)
					{
						int stp = active.myIndex;
						int idx = stp;
						//save to return
						last_idx = idx;
						//if this isn't set by the key then get the previous character
						if (!APP.isValid(prev_char))
							prev_char = EqParser.xml2Str(indent, parent_list.AtIndex(idx).getXml(indent));

						//find the start of the group of numbers to the left
						if (parent_list.AtIndex(idx).isNumber_Digit)
						{
							// This walks left while digits continue. For "12+345" with the cursor
							// after 5 (index 5), the token is 3..5.
							while (idx >= 0)
							{
								if (!parent_list.AtIndex(idx).isNumber_Digit)
									break;
								first_idx = idx;
								idx--;
							}
						}
						//find the start of the group of letters to the left
						else if (parent_list.AtIndex(idx).isLetter_Digit)
						{
							while (idx >= 0)
							{
								if (!parent_list.AtIndex(idx).isLetter_Digit)
									break;
								first_idx = idx;
								idx--;
							}
						}
						//find the start of the enclosed parens
						else if (parent_list.AtIndex(idx).isRPar)
						{
							// cnt counts right brackets minus left brackets, so nested pairs are
							// skipped. If no matching left bracket is found, first_idx stays -1
							// and the method returns false.
							int cnt = 0;
							while (idx >= 0)
							{
								if (parent_list.AtIndex(idx).isRPar)
								{
									cnt++;
								}
								if (parent_list.AtIndex(idx).isLPar)
								{
									cnt--;
									if (cnt == 0)
									{
										first_idx = idx;
										break;
									}
								}
								idx--;
							}
						}
						else
						{
							//just do the one element
							first_idx = last_idx;
						}

						if (first_idx >= 0)
						{
							retVal = true;
							//found the parts so use them
							for (int i = first_idx; i <= last_idx; i++)
							{
								// Each node's xml is joined in order, and the join is wrapped in
								// an mrow before it is turned into text for the name check.
								token_xml += parent_list.AtIndex(i).getXml(indent);
							}
							token_str = EqParser.xml2Str(indent, ML.mrow(token_xml));

							if (APP.isValid(token_str) && token_str.Equals("+")) prev_is_plus = true;

							//see if there's a minus before it
							if (first_idx > 0)
							{
								MyBase par_test = parent_list.AtIndex(first_idx - 1);
								if (par_test is MyNode)
								{
									// Only a node directly before the token is tested for a minus.
									hasMinus = (par_test as MyNode).getXml(indent).Contains("@@minus;");
								}
							}
						}
					}
				}

				// The empty box lets callers still build an msup with a placeholder base.
				if (!retVal)
					token_xml = ML.mo(Entity.EmptyBox);

				return retVal;
			}


			/// <summary>
			/// Inserts a superscript around the selection, or over the token before the cursor (with
			/// neither, nothing). A name from the list below gets a -1 exponent followed by an empty
			/// bracket pair for the argument.
			/// </summary>
			public static void InsertSuperscript(string indent)
			{
				MyDebug.DPrint(sprintf("{0}insert paren pair", indent));
				string xml = APP.getXmlForSelection(indent, APP.Selected_Cell, out MyLinkedList<MyBase> sel_list);
				if (APP.isValid(xml))
				{
					MyDebug.DoAssert(APP.isValid(sel_list, 1), "Must have a valid list of mybase items to go with the selection");
					MyDebug.DPrint(sprintf("{0}have selection xml: {1}", indent, xml));
					MyBase parent = ML.MakeFromXml(indent, ML.msup(xml, ML.mo(Entity.EmptyBox)));
					if (APP.ActiveNode == null)
					{
						MyDebug.DPrint(sprintf("{0}No active node", indent));
						//No active node will happen when clicking on an empty cell
						//Juast insert the paren pair into the empty cell
						if (APP.isValid(sel_list, 1))
						{
							MyDebug.DPrint(sprintf("{0}Have list, get parent", indent));
							//NOTE: the selection could ahve gone off the right side 
							//of the last box, so we need to find the first item on the 
							//selection list in order to get the parent and index for the insert
							var first = sel_list.First();

							int idx = first.myIndex;//use first_idx so can get the inner copy
							MyLL_MyBase parentList = first.Get_List_Im_On();
							//we want to insert the new embedded selection *Before* the first_idx
							parentList.InsertAt(parent, idx);
						}
					}
					else
					{
						MyDebug.DPrint(sprintf("{0}handle as normal keystroke", indent));
						//normal keystroke for inserting the embedded selectio
						APP.HandleKeystroke(indent, parent, false);
					}

					if (APP.isValid(sel_list, 1))
					{
						//remove all the items on the list
						MyDebug.DPrint(sprintf("{0}remove items on selection list", indent));
						foreach (var mb in sel_list.ToArray())
						{
							mb.RemoveMe(indent);
						}
					}

					//final cleanup - clear the mbl selection list
					MyDebug.DPrint(sprintf("{0}clear selections", indent));
					APP.Selected_Cell.ForceClrIsSelected_recur(indent);
					APP.UserSpace_VS?.CalcSizeLayout(indent);

					MyDebug.DPrint(sprintf("{0}Done", indent));
				}
				else if (APP.ActiveNode != null)
				{
					//valid selecction does not exist tone the editor
					//so here we will just insert the paren pair without an embedded copy
					MyLL_MyBase list = null;
					bool force_extra_parens = false;
					string empty_base = ML.mo(Entity.EmptyBox);


					if (APP.ActiveNode != null)
					{
						list = APP.ActiveNode.List_Im_On;
					}

					//need to handle case of sin, cos, tan with no exponent for superscript.
					//If superscript is inserted need to add the "-1" exponent for the inverse functions
					//also need to force the parent into an explicit row and then insert the paren pair
					//with the empty box between them

					//get the previous text to look for trig functions
					bool doGetToken = false;

					string prev_xml = null;
					string token_str = null;
					bool prev_is_plus = false;
					int first_idx = -1;
					int last_idx = -1;
					bool hasMinus = false;
					string prev_char = null;

					// doGetToken is false, so this call also moves the cursor to the right side of
					// the token.
					if (get_PrevElements(indent, doGetToken, out prev_xml, out token_str, out first_idx, out last_idx,
						out hasMinus, out prev_char, out prev_is_plus))
					{
						switch (token_str.ToLower())
						{
							case "sin":
							case "cos":
							case "cot":
							case "log":
							case "tan":
							case "sec":
							case "csc":
							case "sinh":
							case "cosh":
							case "coth":
							case "tanh":
							case "sech":
							case "csch":
							case "ln":
								// The -1 is placed as the exponent, for example sin then becomes
								// sin^-1( ).
								empty_base = ML.mi("-1");//yep that's a -1 wrapped in mi
								force_extra_parens = true;
								break;
							default:
								break;
						}
					}

					//NOTE: we may want to do the same thing for cos() and tan() too,
					//but it's not clear at this point, as cos^2(x) is used rather than
					//cos(x)^2

					MyLinkedList<MyBase> saveList = new MyLinkedList<MyBase>("");
					if (APP.isValid(list, 1) && first_idx >= 0)
					{
						//grab the list
						for (int i = last_idx; i >= first_idx; i--)
						{
							saveList.Add(list.AtIndex(i));
						}
					}

					MyBase parent = null;
					MyBase the_empty_box = null;
					if (force_extra_parens)
					{
						parent = ML.MakeFromXml(indent,
							ML.mrow_wrapper(ML.msup(prev_xml, empty_base) + ML.mo(Entity.lpar) + ML.mo(Entity.rpar)));

						//when get the emptyBox from the wrapper, it isn't the "active" one, so have to create it from xml
						the_empty_box = parent.ChildLast();

						//Save to undo/redo list
						//We should do this before we remove the msup which is
						//is why this code is rearranged to have parent be first etc.
						APP.ActiveNode?.Get_myPage(false)?.Page_UndoXmlList_Append(indent);
					}
					else
					{
						parent = ML.MakeFromXml(indent, ML.msup(prev_xml, empty_base));
						//Save to undo/redo list
						//We should do this before we remove the msup which is
						//is why this code is rearranged to have parent be first etc.
						APP.ActiveNode?.Get_myPage(false)?.Page_UndoXmlList_Append(indent);
					}

					//insert into Active cell
					bool setCursToRight = true;
					bool just_replace_it = false;
					MyDebug.DPrint(sprintf("{0}Insert the msup", indent));
					// The msup already holds a copy of the token's xml, so removing the original
					// nodes afterward does not lose the token.
					APP.HandleKeystroke(indent, parent, just_replace_it, setCursToRight);
					parent.WhichCursor = eCursorLoc.Left;

					//find our active_cell
					//Need this because msup gets destroyed.
					MyView_Stk theView = APP.ActiveNode.Get_myView_Stk();


					//remove existing from active_cell!
					//do not remove empty box mi placeholder!!
					if (APP.isValid(saveList, 1))
					{
						//remove all the items on the list
						foreach (var mb in saveList)
						{
							mb.RemoveMe(indent);
						}
					}

					if (force_extra_parens)
					{
						//put cursor into empty box
						MyBase pls_minus_1 = ML.MakeFromXml(indent, ML.mo(Entity.EmptyBox));
						// The box goes just before the right bracket, so the cursor lands between
						// the brackets.
						the_empty_box.List_Im_On.InsertBefore(pls_minus_1, the_empty_box);
						pls_minus_1.WhichCursor = eCursorLoc.Box;
						APP.setNew_ActiveNode(indent, pls_minus_1);
					}
					else
					{
						// Without the extra brackets, the cursor goes to the exponent's empty box.
						MyBase ch = parent.getChild_emptyBox(indent);
						if (ch != null)
						{
							ch.WhichCursor = eCursorLoc.Box;
							APP.setNew_ActiveNode(indent, ch);
						}
					}

					APP.UserSpace_VS?.CalcSizeLayout(indent);
					APP.RefreshMe(indent, theView);
				}

				MyDebug.DPrint(sprintf("{0}Done", indent));
			}

			//inserts a subscript <msub> element with emptybox on left else will wrap the selection into the
			//<mi> teg of the <msub> element.
			//This assumes that we don't allow selections to be multiple elements.  Hopefully this will hold true!!
			public static void InsertSubscript(string indent)
			{
				MyDebug.DPrint(sprintf("{0}insert paren pair", indent));
				string xml = APP.getXmlForSelection(indent, APP.Selected_Cell, out MyLinkedList<MyBase> sel_list);
				if (APP.isValid(xml))
				{
					MyDebug.DoAssert(APP.isValid(sel_list, 1), "Must have a valid list of mybase items to go with the selection");
					MyDebug.DPrint(sprintf("{0}have selection xml: {1}", indent, xml));
					MyBase parent = ML.MakeFromXml(indent, ML.msub(xml, ML.mo(Entity.EmptyBox)));
					if (APP.ActiveNode == null)
					{
						MyDebug.DPrint(sprintf("{0}No active node", indent));
						//No active node will happen when clicking on an empty cell
						//Juast insert the paren pair into the empty cell
						if (APP.isValid(sel_list, 1))
						{
							MyDebug.DPrint(sprintf("{0}Have list, get parent", indent));
							//NOTE: the selection could ahve gone off the right side 
							//of the last box, so we need to find the first item on the 
							//selection list in order to get the parent and index for the insert
							var first = sel_list.First();

							int idx = first.myIndex;//use first_idx so can get the inner copy
							MyLL_MyBase parentList = first.Get_List_Im_On();
							//we want to insert the new embedded selection *Before* the first_idx
							parentList.InsertAt(parent, idx);
						}
					}
					else
					{
						MyDebug.DPrint(sprintf("{0}handle as normal keystroke", indent));
						//normal keystroke for inserting the embedded selectio
						APP.HandleKeystroke(indent, parent, false);
					}

					if (APP.isValid(sel_list, 1))
					{
						//remove all the items on the list
						MyDebug.DPrint(sprintf("{0}remove items on selection list", indent));
						foreach (var mb in sel_list.ToArray())
						{
							mb.RemoveMe(indent);
						}
					}

					//final cleanup - clear the mbl selection list
					MyDebug.DPrint(sprintf("{0}clear selections", indent));
					APP.Selected_Cell.ForceClrIsSelected_recur(indent);
					APP.UserSpace_VS?.CalcSizeLayout(indent);
					MyDebug.DPrint(sprintf("{0}Done", indent));
				}
				else
				{
					//no selection so save to undo list
					APP.ActiveNode?.Get_myPage(false)?.Page_UndoXmlList_Append(indent);

					//valid selecction does not exist tone the editor
					//so here we will just insert the paren pair without an embedded copy
					MyBase parent = ML.MakeFromXml(indent, ML.msub(ML.mo(Entity.EmptyBox), ML.mo(Entity.EmptyBox)));
					MyDebug.DPrint(sprintf("{0}Insert the msup", indent));
					APP.HandleKeystroke(indent, parent);
					parent.WhichCursor = eCursorLoc.Left;
					APP.UserSpace_VS?.CalcSizeLayout(indent);
					MyDebug.DPrint(sprintf("{0}Done", indent));
				}
			}


			/// <summary>
			/// Returns the xml of items on array, in child order, under parent. A selected item
			/// adds its whole subtree and is not searched further. An unselected item is searched
			/// recursively.
			/// </summary>
			public static string GetXmlForSelectedMBs(string indent, bool ClrSelection, MyBase parent, MyBase[] array)
			{
				string retVal = "";

				//this only checks children of the immediate parent
				MyBase[] ar2 = parent.ChildListToArray();
				if (APP.isValid(ar2))
				{
					foreach (MyBase mb in ar2)
					{
						if (APP.isOnArray(indent, mb, array))
						{
							if (ClrSelection)
							{
								mb.ForceClrIsSelected_recur(indent);
							}
							retVal += ML.getXml(indent, mb);
						}
						else
						{
							//recursion on children
							if (mb.HasChildren())
							{
								retVal += GetXmlForSelectedMBs(indent + "   ", ClrSelection, mb, array);
							}
						}
					}
				}
				return retVal;
			}


			//fromCtrl_C marks a call that comes from the Control_C path.
			public static void CopySelOrCellOrCmt(string indent, bool ClrSelection, bool fromCtrl_C = false)
			{
				// The out value is discarded; only the copy itself is wanted.
				CopySelOrCellOrCmt(indent, out _, ClrSelection, fromCtrl_C);
			}

			public static void CopySelOrCellOrCmt(string indent)
			{
				// This overload always clears the selection and is not marked as coming from
				// Control_C.
				CopySelOrCellOrCmt(indent, out _, true, false);
			}
		}
	}
	#endregion ----------------- Editor ---------------
}
