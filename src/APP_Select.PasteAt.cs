/*
 * Pastes the op menu's content at the drag-and-drop target held in the shared DD__ state, choosing
 * a path by target type: text box or graph grid, drawing, selection, single node, or row. For text
 * box, graph grid and drawing targets, the menu's XML is fetched for the equation kind the menu is
 * working on, with a comment as the fallback. That XML is unwrapped from its mrow layers and
 * wrapped as a text field before it is inserted. Selection, node and row targets first prepare the
 * op menu's sequence and then hand off to MyBase's DD__ helpers. The remaining methods scan a
 * snapshot of UserSpace_VS's children for MyPageDiag pages to bring a file's page forward, test
 * whether a file is open, or print every child.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Windows.Input; // needed for mouse-down
using System.Runtime.CompilerServices;

using TMA_Cloud;


using static FenvaTra.MyForms;
using static FenvaTra.MyThread;



using static FenvaTra.Dynamics;



namespace FenvaTra
{
	public static partial class APP
	{
		// ---------------------------------------------------------------------------------------------------
		static public
		void Paste_At( string  indent, bool  fromPasteMenu, bool  deleteSource, bool redLineSource,
			out bool pasted_textBox, bool  shifted, bool  ctrlDown)
		{
			// pasted_textBox becomes true only on the text box/graph grid and drawing paths; the
			// other targets, a missing page and any exception leave it false.
			pasted_textBox = false;
			string  menu_text;
			try
			{
				bool  dbg_ = true;
				// Without a target page nothing is pasted, and the else branch only logs.
				if ( DD__Target_Info.Page != null) {
					switch (DD__Target_Type) {
					case eDD__Target_Type.DrwTxtBox:
					case eDD__Target_Type.DrwGraphGrid:
						if ( dbg_) {
							DebugStuff.MyDebug.DPrint_eyeCatcher( DebugStuff.Global.sprintf( "{0}Pasting into selection List    ", indent),
								"Paste_At");
						}

						// The flags are tested in the order row, left cell, right cell, so if
						// several are set the earliest one decides which equation kind is
						// requested.
						if (DD__OPMenu_Doing_row) {
							menu_text = DD__TT_OpMenu.OpMenuXml_forPaste_Comment( indent, MyOp.eOp.Equation_row);
						} else if (DD__OPMenu_Doing_cell_lt) {
							menu_text = DD__TT_OpMenu.OpMenuXml_forPaste_Comment( indent, MyOp.eOp.Equation_lt);
						} else if (DD__OPMenu_Doing_cell_rt) {
							menu_text = DD__TT_OpMenu.OpMenuXml_forPaste_Comment( indent, MyOp.eOp.Equation_rt);
						} else {
							menu_text = DD__TT_OpMenu.OpMenuXml_forPaste_Comment( indent, MyOp.eOp.Equation);
						}
						// When the equation form yields nothing valid, the menu content is fetched
						// again as a comment.
						if (!isValid( menu_text)) {
							menu_text = DD__TT_OpMenu.OpMenuXml_forPaste_Comment( indent, MyOp.eOp.Comment);
						}

						// Outer mrow and then mrow_wrapper elements are stripped before the
						// remainder is wrapped as a text field, so the pasted text does not carry
						// an extra row level.
						menu_text = ML.StripElementOuter( indent, menu_text, "mrow");
						menu_text = ML.StripElementOuter( indent, menu_text, "mrow_wrapper");
						menu_text = ML.my_textfield( menu_text, "");

						MyPage  mp = DD__Target_Info.Page;

						// A graph grid takes the text as a new equation in the grid's next color.
						// Afterwards the target and all XML clipboards are cleared, so the same
						// content is not applied again.
						if (DD__Target_Type == eDD__Target_Type.DrwGraphGrid)
						{
							MyDrawnShape  mgg = DD__Target_GraphGrid;

							int  colorNum = MyDrawnShape.getNexGridEqColorNum(indent, mgg);
							MyDrawnShape.MyGraphEq graphEq = mgg.graphEq_List__Add(indent, menu_text, colorNum, 2);
							// A null from graphEq_List__Add means the grid did not accept the
							// text; the user is told and nothing is calculated.
							if (graphEq == null) {
								SendMsgBox_OK(indent, "Invalid equation", "Possible SW bug");
							} else {
								graphEq.CalcGraph(indent);
							}
							DD__setTarget_GraphGrid(indent, null);
							Clr_AllClipBoards_xml(indent, true);
							AllMenus_Off(indent);
						} else {
							// The receiving node is the active node, else the pending new active
							// node, else the node inside the target text box; if none exists
							// nothing is inserted.
							MyBase  mb = null;
							if (ActiveNode != null) {
								mb = ActiveNode;
							} else if (New_ActiveNode != null) {
								mb = New_ActiveNode;
							}
							if (mb == null) {
								if (DD__Target_DrwTextBox != null) {
									mb = DD__Target_DrwTextBox.GetChild_myNode();
								}
							}
							if (mb != null) {
								setActiveNode( indent, mb, false);

								// A node with no cursor side gets one before insertion: an empty
								// box is filled in place, otherwise the paste lands to the right
								// of the existing content.
								if (mb.WhichCursor == eCursorLoc.none) {
									if (mb.isEmptyBox) {
										mb.WhichCursor = eCursorLoc.Box;
									} else {
										mb.WhichCursor = eCursorLoc.Right;
									}
								}
                                MyBase  foo = ML.MakeFromXml(indent, menu_text);
                                InsertAtCursor(indent, ML.MakeFromXml(indent, menu_text), mb, true);
							}
						}
						// The autosave and the re-layout of the target page run after both
						// branches, even when no receiving node was found.
						DoAutoSave_Local(indent);
						mp?.Get_myView_Stk().CalcSizeLayout(indent, eDebug.Turn_Off, false);

						pasted_textBox = true;
						AllMenus_Off(indent);

						break;

					case eDD__Target_Type.Drawing:
						if ( dbg_) {
							DebugStuff.MyDebug.DPrint_eyeCatcher( DebugStuff.Global.sprintf( "{0}Pasting into selection List    ", indent),
								"Paste_At");
						}

						if (DD__OPMenu_Doing_row) {
							menu_text = DD__TT_OpMenu.OpMenuXml_forPaste(indent, MyOp.eOp.Equation_row, true);
						} else if (DD__OPMenu_Doing_cell_lt) {
							menu_text = DD__TT_OpMenu.OpMenuXml_forPaste(indent, MyOp.eOp.Equation_lt, true);
						} else if (DD__OPMenu_Doing_cell_rt) {
							menu_text = DD__TT_OpMenu.OpMenuXml_forPaste(indent, MyOp.eOp.Equation_rt, true);
						} else {
							menu_text = DD__TT_OpMenu.OpMenuXml_forPaste(indent, MyOp.eOp.Equation, true);
						}
						if (!isValid( menu_text)) {
							menu_text = DD__TT_OpMenu.OpMenuXml_forPaste(indent, MyOp.eOp.Comment, true);
						}

						menu_text = ML.StripElementOuter( indent, menu_text, "mrow");
						menu_text = ML.StripElementOuter( indent, menu_text, "mrow_wrapper");
						menu_text = ML.my_textfield( menu_text, "");

						MyPage  dbg_mp = DD__Target_Info.Page;
						bool  addTo_UserSpace = true;
						MyDrawnShape  new_tf;
						// The touch was kept in the drawing row's frame; insertShape places the text box in the drawing's.
						MyForms.Form_Editor.insertShape(indent, ML.makeShape_textField(menu_text), DD__Target_EqRowDrw.Drawing, DD__SavedRelativePt - DD__Target_EqRowDrw.Drawing.myLoc_Copy,
                                                out new_tf, ctrlDown, shifted, addTo_UserSpace);
						// The menu closes automatically unless the paste was shifted and doShift
						// also holds.
						if (!shifted || !doShift) {
							Auto_Close_Menu = true;
						}
						dbg_mp?.Get_myView_Stk().CalcSizeLayout( indent, eDebug.Turn_Off, false);
						RefreshMe(indent, dbg_mp, fforce: false);
						pasted_textBox = true;

						break;

					case eDD__Target_Type.Selection:
						if ( dbg_) {
							DebugStuff.MyDebug.DPrint_eyeCatcher(DebugStuff.Global.sprintf("{0}Pasting into selection List    ", indent),
								"Paste_At");
						}
						
						// The sequence source is pointed at the first node of the first selection
						// group before setSequence, so the replacement is recorded against that
						// node.
						if (DD__TT_OpMenu != null) {
							DD__TT_OpMenu?.setSeq_Replaced( indent, true);
							DD__TT_OpMenu.Seq.seqSourceMB = DD__Target_SelList.First().First().GetChild_myNode();
							DD__TT_OpMenu?.setSequence( indent, false, false);
						}
						cleanUpSelectionList( indent, DD__Target_SelList);

						Auto_Close_Menu = true;
						// DD__ReplaceSelectionAt works from the shared DD__ state; both of its
						// outputs are discarded here.
						MyBase.DD__ReplaceSelectionAt( indent, out _, out bool foundPasteText);
						MyPage  mp2 = DD__Target_Info.Page;
						mp2?.Get_myView_Stk().CalcSizeLayout(indent, eDebug.Turn_Off, false);

						break;

					case eDD__Target_Type.MB:
						if ( dbg_) {
							DebugStuff.MyDebug.DPrint_eyeCatcher( DebugStuff.Global.sprintf( "{0}Pasting MB    ", indent),
								"Paste_At");
						}

						// The surrounding cell is checked for emptiness only when the target box
						// itself is empty, and both flags shape the sequence set up before the
						// insert.
						bool  MB_is_EmptyBox = false;
						bool  Cell_isEmpty = false;
						if (DD__Target_MB != null) {
							if (DD__Target_MB.isEmptyBox) {
								MB_is_EmptyBox = true;
								MyCell  cell = DD__Target_MB.Get_myCell();
								if (cell != null) {
									if (cell.isEmpty) {
										Cell_isEmpty = true;
									}
								}
							}
						}
						DD__TT_OpMenu?.setSequence( indent, MB_is_EmptyBox, Cell_isEmpty);
						MyBase.DD__InsertAt_MB(indent, DD__Target_MB, out bool forceRefreshFromRoot, fromPasteMenu, shifted, ctrlDown);
						// When the insert asks for a refresh from the root, the drag-and-drop
						// state is reset with DD__Clear.
						if (forceRefreshFromRoot) {
							DD__Clear( indent);
						}
						break;

					case eDD__Target_Type.Row:
						if ( dbg_) {
							DebugStuff.MyDebug.DPrint_eyeCatcher( DebugStuff.Global.sprintf( "{0}Pasting Row    ", indent),
								"Paste_At");
						}

						MyBase  row = DD__Target_Row;
						MySection  sect = DD__Target_EqRow?.Get_mySection();
						if (row != null) {
							DD__TT_OpMenu?.setSequence( indent, false, false);
							DD__TT_OpMenu?.setSeq_xml( indent, "", MyOp.eOp.Equation_row);
							// When the source is to be deleted or red-lined, the left and right
							// cells are replaced; otherwise the row is pasted at the target row
							// and node. Nothing happens without a target row.
							if (deleteSource || redLineSource) {
								MyBase.Replace_LeftCell( indent);
								MyBase.Replace_RightCell( indent);
							} else {
								MyBase.DD__PasteRowAt( indent, DD__Target_Row, DD__Target_MB);
							}
						}
						break;

					default:
						DebugStuff.MyDebug.DoAssert(false, "Must handle all Target_Type's here, got: " + DD__Target_Type.ToString());
						break;
					}
				} else {
					if (dbg_) {
						DebugStuff.MyDebug.DPrint( DebugStuff.Global.sprintf("{0}APP.DD__Target.Page is null. B. ", indent),
							false);
					}
				}


			}
			catch( Exception ex) {
				// Exceptions are logged without an assert, so any state changed before the throw
				// stays as it was.
				DebugStuff.Global.DumpException_no_Assert(ex, indent);
			}
		}


        public static
		void bringFileToFront(string indent, MyFileInfo  fi)
		{
            MyPageDiag mpd = null;
            // Stops at the first MyPageDiag whose fileInfo equals fi; with no match, no page is
            // moved.
            MyForEach<MyBase> fe = new MyForEach<MyBase>( UserSpace_VS.ChildListToArray());
            while ( fe.inRange ) {
                MyBase mb = fe.current;
                if ((mb is MyPageDiag) && fi.Equals( mb.fileInfo)) {
                    mpd = (MyPageDiag)mb;
                    break;
                }
                fe.next();
            }
            mpd?.BringToFront_Logical(indent);
        }


		public static
		bool isFileOpen(string indent, MyFileInfo fi)
		{
            // Logs every child it passes while scanning and returns true at the first MyPageDiag
            // whose fileInfo equals fi.
            MyForEach<MyBase> fe = new MyForEach<MyBase>(UserSpace_VS.ChildListToArray());
            while (fe.inRange) {
                MyBase mb = fe.current;
                string zf = "";
                if (mb is MyPageDiag) { zf = ((MyPageDiag)mb).getTitle(); }
                DebugStuff.MyDebug.DPrint( DebugStuff.Global.sprintf( "{0} UserSpace[{1}]  '{2}'   {3}",
                        indent, mb.myIndex, zf, mb.NamedPtr_rect()),
                    false);
                if (mb is MyPageDiag) {
                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf(
                            "{0} {1}  vs.   {2}",
                            indent, fi.ToString(),
                            (mb.fileInfo == null) ? "--null--" : mb.fileInfo?.ToString()),
                        false);
                    // Equals is called on fi, so a child whose fileInfo is null is compared rather
                    // than dereferenced.
                    if (fi.Equals( mb.fileInfo)) {
                        return true;
                    }
                }
                fe.next();
            }
            return false;
        }


        public static
        void Dump_UserSpace( string indent, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            // The caller-info arguments are forwarded to DPrint, so each printed line names
            // whoever called Dump_UserSpace rather than this method.
            MyForEach<MyBase> fe = new MyForEach<MyBase>(UserSpace_VS.ChildListToArray());
            while (fe.inRange) {
                MyBase mb = fe.current;
                string zf = "";
                if (mb is MyPageDiag) { zf = ((MyPageDiag)mb).getTitle(); }
                DebugStuff.MyDebug.DPrint( DebugStuff.Global.sprintf( "{0} UserSpace[{1}]  '{2}'   {3}",
                        indent, mb.myIndex, zf, mb.NamedPtr_rect()),
                    false, memberName, sourceFilePath, sourceLineNumber);
                fe.next();
            }
        }
    }
}
