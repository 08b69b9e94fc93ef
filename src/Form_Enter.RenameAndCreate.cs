/*
 * Lays out and drives one entry form that hosts several overlapping panels: code verification, new
 * file, new folder, rename, and matrix rows and columns. CalcFormSizes builds each bordered panel
 * from shared SysConst metrics and keeps the tallest bottom edge to size the non-keyboard panel.
 * ProcessKey first offers every key to HandleToDoTasks, then sends Enter to whichever panel is
 * visible. The new-file and new-folder buttons only clean the typed name and store it, with a
 * partial path, in Form_Picker._myFilePicker. Do__newFileBut_save, Do__newDirBut and the
 * useTopCloudFolder callbacks later read those shared fields back and create the item in a marked
 * or top-level folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using static FenvaTra.APP;

using static DebugStuff.Global;
using static FenvaTra.MyForms;
using static TMA_Cloud.MyFileInfo;

using DebugStuff;
using TMA_Cloud;

namespace FenvaTra
{
	public partial class MyForms
	{
		public partial class Form_Enter : MyFormType
		{
			/// <summary>
			/// Every bordered panel is centred horizontally in _myNonKeyboardPnl at the same top
			/// offset (kPanelMargin_Y), so they sit on top of each other. Inside each panel, y is a
			/// running cursor that moves down one row at a time.
			/// </summary>
			public override void CalcFormSizes(string indent, int y_offset = 0)
			{
				bool isSmallDevicePortrait = APP.isSmallDevicePortrait();

				SetupMsgAndHdrPnls(indent);
				int W, H;
				//---------
				W = SysConst.kSigninPnl_W;
				H = _myContentPnl.myH;
				// The height taken from the content panel is only provisional; the non-keyboard
				// panels are resized at the end once the tallest section is known.
				setup_BorderedPnl_In_Panel(indent, W, H, _myNonKeyboardPnlBrdr, _myNonKeyboardPnl, _myContentPnl.mySize);

				_myCancelBut.myRect = new MyRectangle(0, 0, SysConst.kFormButton_W, SysConst.kFormButton_H);

				int Label_W = getMaxTextBox_W(indent, SysConst.kFormButton_W);
				// The requested width is the larger of the text-box and button widths, so a text
				// box is never asked to be narrower than a button.
				int textBox_W = getMaxTextBox_W(indent, Math.Max(SysConst.kFormTextBox_W, SysConst.kFormButton_W));
				// Acts as a floor of 100. Each section below raises it to that section's bottom
				// edge plus one button height plus 50.
				int non_keyboard_panel_height = 100;

				//-------- setup _myNewFile..
				W = SysConst.kPanelMargin_X + textBox_W + SysConst.kPanelMargin_X;
				// Two text rows, two button rows and seven vertical margins. For example, with
				// margin 10, text box 30 and button 40, H = 10+30+10+30+10+40+10+40+10+10+10 =
				// 210.
				H = (SysConst.kPanelMargin_Y
					+ SysConst.kFormTextBox_H
					+ SysConst.kPanelMargin_Y
					+ SysConst.kFormTextBox_H
					+ SysConst.kPanelMargin_Y
					+ SysConst.kFormButton_H
					+ SysConst.kPanelMargin_Y
					+ SysConst.kFormButton_H
					+ SysConst.kPanelMargin_Y
					+ SysConst.kPanelMargin_Y
					+ SysConst.kPanelMargin_Y);

				_myNewFileBorderPnl.myRect = MyFormType.centerControl_W(indent, new MySize(W, H), _myNonKeyboardPnl.mySize, SysConst.kPanelMargin_Y);

				// The inner panel loses one border width on each side so it fits inside its border
				// panel, and centerControl centres it both ways.
				W -= (SysConst.kForms_Border_W * 2);
				H -= (SysConst.kForms_Border_W * 2);

				_myNewFilePnl.myRect = MyFormType.centerControl(indent, new MySize(W, H), _myNewFileBorderPnl.mySize);

				int y = 0;
				W = textBox_W;
				H = SysConst.kFormTextBox_H;

				_myNewFileLbl.myRect = MyFormType.centerControl_W(indent, new MySize(W, H), _myNewFilePnl.mySize, y);
				// Moves only half a text-box height plus a margin, so the path label starts inside
				// the lower half of the title label's row.
				y += ((H / 2) + SysConst.kPanelMargin_Y);

				_myNamePathLbl.myRect = MyFormType.centerControl_W(indent, new MySize(W, H), _myNewFilePnl.mySize, y);
				y += H + SysConst.kPanelMargin_Y;

				_myNewFile_TB.myRect = MyFormType.centerControl_W(indent, new MySize(W, H), _myNewFilePnl.mySize, y);
				y += (H + SysConst.kPanelMargin_Y);

				W = SysConst.kFormButton_W;
				H = SysConst.kFormButton_H;

				_myNewFileBut.myRect = MyFormType.centerControl_W(indent, new MySize(W, H), _myNewFilePnl.mySize, y);

				// Records how far down the new-file section reaches; the verify, folder, rename
				// and rows/columns sections do the same below.
				non_keyboard_panel_height = Math.Max(
					non_keyboard_panel_height,
					_myNewFileBorderPnl.myBot + SysConst.kFormButton_H + 50);

				//-------- setup _myVerify..
				W = (SysConst.kPanelMargin_X
					+ textBox_W
					+ SysConst.kPanelMargin_X);
				H = SysConst.kPanelMargin_Y
					+ SysConst.kFormTextBox_H
					+ SysConst.kPanelMargin_Y
					+ SysConst.kFormTextBox_H
					+ SysConst.kPanelMargin_Y
					+ SysConst.kFormButton_H
					+ SysConst.kPanelMargin_Y
					+ SysConst.kFormButton_H
					+ SysConst.kPanelMargin_Y
					+ SysConst.kFormButton_H
					+ SysConst.kPanelMargin_Y
					+ SysConst.kPanelMargin_Y
					+ SysConst.kPanelMargin_Y;

				_myVerifyBorderPnl.myRect = MyFormType.centerControl_W(indent, new MySize(W, H), _myNonKeyboardPnl.mySize, SysConst.kPanelMargin_Y);

				W -= (SysConst.kForms_Border_W * 2);
				H -= (SysConst.kForms_Border_W * 2);

				_myVerifyPnl.myRect = MyFormType.centerControl(indent, new MySize(W, H), _myVerifyBorderPnl.mySize);

				// The verify panel starts its cursor one margin down, unlike the new-file and
				// new-folder panels, which start at 0.
				y = SysConst.kPanelMargin_Y;
				W = textBox_W;
				H = SysConst.kFormLabel_H;

				_myVerifyLbl.myRect = MyFormType.centerControl_W(indent, new MySize(W, H), _myVerifyPnl.mySize, y);
				y += (H + SysConst.kMargin_Y);

				_myVerifyLbl1.myRect = MyFormType.centerControl_W(indent, new MySize(W, H), _myVerifyPnl.mySize, y);
				y += (H + SysConst.kMargin_Y);

				_myVerifyLbl2.myRect = MyFormType.centerControl_W(indent, new MySize(W, H), _myVerifyPnl.mySize, y);
				y += (H + SysConst.kPanelMargin_Y);

				H = SysConst.kFormTextBox_H;
				_myVerify_TB.myRect = MyFormType.centerControl_W(indent, new MySize(W, H), _myVerifyPnl.mySize, y);
				y += (H + SysConst.kPanelMargin_Y);

				H = SysConst.kFormLabel_H;

				_myVerifyLbl3.myRect = MyFormType.centerControl_W(indent, new MySize(W, H), _myVerifyPnl.mySize, y);
				y += (H + SysConst.kMargin_Y);

				_myVerifyLbl4.myRect = MyFormType.centerControl_W(indent, new MySize(W, H), _myVerifyPnl.mySize, y);
				y += (H + SysConst.kPanelMargin_Y);

				W = SysConst.kFormButton_W;
				H = SysConst.kFormButton_H;
				// The button's y comes from _myVerifyLbl4's bottom edge plus kMargin_Y plus 14,
				// not from the running cursor advanced just above.
				_myVerifyBut.myRect = MyFormType.centerControl_W(indent, new MySize(W, H), _myVerifyPnl.mySize, _myVerifyLbl4.myRect.Bottom + SysConst.kMargin_Y + 14);

				_myVerifyBut.setBorder_All(type: eBorderType.Mid);

				non_keyboard_panel_height = Math.Max(
					non_keyboard_panel_height,
					_myVerifyBorderPnl.myBot + SysConst.kFormButton_H + 50);

				//-------- setup _myNewDir..
				W = SysConst.kPanelMargin_X
					+ textBox_W
					+ SysConst.kPanelMargin_X;
				H = SysConst.kPanelMargin_Y
					+ SysConst.kFormTextBox_H
					+ SysConst.kPanelMargin_Y
					+ SysConst.kFormTextBox_H
					+ SysConst.kPanelMargin_Y
					+ SysConst.kFormButton_H
					+ SysConst.kPanelMargin_Y
					+ SysConst.kFormButton_H
					+ SysConst.kPanelMargin_Y
					+ SysConst.kPanelMargin_Y
					+ SysConst.kPanelMargin_Y;

				_myNewDirBorderPnl.myRect = MyFormType.centerControl_W(indent, new MySize(W, H), _myNonKeyboardPnl.mySize, SysConst.kPanelMargin_Y);

				W -= (SysConst.kForms_Border_W * 2);
				H -= (SysConst.kForms_Border_W * 2);

				_myNewDirPnl.myRect = MyFormType.centerControl(indent, new MySize(W, H), _myNewDirBorderPnl.mySize);

				y = 0;
				W = textBox_W;
				H = SysConst.kFormTextBox_H;

				_myNewDirLbl.myRect = MyFormType.centerControl_W(indent, new MySize(W, H), _myNewDirPnl.mySize, y);
				y += (H / 2 + SysConst.kPanelMargin_Y);


				_myDirPathLbl.myRect = MyFormType.centerControl_W(indent, new MySize(W, H), _myNewDirPnl.mySize, y);
				y += H + SysConst.kPanelMargin_Y;

				_myNewDir_TB.myRect = MyFormType.centerControl_W(indent, new MySize(W, H), _myNewDirPnl.mySize, y);
				y += (H + SysConst.kPanelMargin_Y);

				W = SysConst.kFormButton_W;
				H = SysConst.kFormButton_H;

				// Placed from the text box's bottom edge plus kMargin_Y plus 4 rather than from
				// the running y.
				_myNewDirBut.myRect = MyFormType.centerControl_W(indent, new MySize(W, H), _myNewDirPnl.mySize, _myNewDir_TB.myRect.Bottom + SysConst.kMargin_Y + 4);

				non_keyboard_panel_height = Math.Max(
					non_keyboard_panel_height,
					_myNewDirBorderPnl.myBot + SysConst.kFormButton_H + 50);

				//-------- setup _myRename..
				int x;
				x = SysConst.kPanelMargin_X;
				y = SysConst.kMargin_Y + 4;

				// Width of the left column that holds the From and To captions; it is reset to the
				// same 100 for the rows/columns section.
				int dLbl_x = 100;
				// Margins, caption column, gap and text box, plus 50 more. The From and To row
				// panels reuse this full width.
				int rename_W = (SysConst.kPanelMargin_X
					+ dLbl_x
					+ SysConst.kMargin_X
					+ textBox_W
					+ SysConst.kPanelMargin_X
					+ 50);
				W = rename_W;

				H = SysConst.kPanelMargin_Y
					+ SysConst.kFormTextBox_H
					+ SysConst.kPanelMargin_Y
					+ SysConst.kFormTextBox_H
					+ SysConst.kPanelMargin_Y
					+ SysConst.kFormTextBox_H
					+ SysConst.kPanelMargin_Y
					+ SysConst.kFormTextBox_H
					+ SysConst.kPanelMargin_Y
					+ SysConst.kFormButton_H
					+ SysConst.kPanelMargin_Y
					+ SysConst.kPanelMargin_Y
					+ SysConst.kPanelMargin_Y;

				_myRenameBorderPnl.myRect = MyFormType.centerControl_W(indent, new MySize(W, H), _myNonKeyboardPnl.mySize, SysConst.kPanelMargin_Y);

				W -= (SysConst.kForms_Border_W * 2);
				H -= (SysConst.kForms_Border_W * 2);

				_myRenamePnl.myRect = MyFormType.centerControl(indent, new MySize(W, H), _myRenameBorderPnl.mySize);

				//-----
				y = 0;
				// W still holds the rename panel's inner width (rename_W minus two borders), so
				// the title spans the whole inner panel.
				H = SysConst.kFormTextBox_H;

				_myRenameLbl.myRect = MyFormType.centerControl_W(indent, new MySize(W, H), _myRenamePnl.mySize, y);
				y += H;

				//-----
				//-- from name..
				_myRenamePathLbl.setVisible(indent, false);
				W = rename_W;

				_myFromPnl.myRect = MyFormType.centerControl_W(indent, new MySize(W, H), _myRenamePnl.mySize, y);

				x = 0;
				y = 0;

				W = dLbl_x;
				_myFromLbl.myRect = new MyRectangle(x, y, W, H);

				// The From row puts its name label 40 past the caption column, while the To row
				// uses kMargin_X for the same gap.
				x += (W + 40);
				W = textBox_W;
				_myNameToRenameLbl.myRect = new MyRectangle(x, y, W, H);

				//-- to name..
				x = SysConst.kPanelMargin_X;
				// The To row sits 40 below the bottom of the From row panel.
				y = _myFromPnl.myBot + 40;
				W = rename_W;

				_myTooPnl.myRect = MyFormType.centerControl_W(indent, new MySize(W, H), _myRenamePnl.mySize, y);

				x = 0;
				y = 0;

				W = dLbl_x;
				_myToLbl.myRect = new MyRectangle(x, y, W, H);

				x += (W + SysConst.kMargin_X);
				W = textBox_W;
				_myRename_TB.myRect = new MyRectangle(x, y, W, H);

				//-- rename button..
				W = textBox_W;
				H = SysConst.kFormButton_H;

				// The rename button is text-box wide, sits one margin below the To row, and starts
				// hidden.
				y = _myTooPnl.myBot + SysConst.kPanelMargin_Y;
				_myRenameBut.myRect = MyFormType.centerControl_W(indent, new MySize(W, H), _myRenamePnl.mySize, y);
				_myRenameBut.setVisible(indent, false);

				non_keyboard_panel_height = Math.Max(
					non_keyboard_panel_height,
					_myRenameBorderPnl.myBot + SysConst.kFormButton_H + 50);

				//-------- setup _myRowsCols..
				x = SysConst.kPanelMargin_X;
				y = SysConst.kMargin_Y + 4;


				dLbl_x = 100;
				W = (SysConst.kPanelMargin_X
					+ dLbl_x
					+ SysConst.kMargin_X
					+ textBox_W
					+ SysConst.kPanelMargin_X
					+ 50);

				// Three text rows and six vertical margins; the rows/columns section has no
				// separate button row in this sum.
				H = SysConst.kPanelMargin_Y
					+ SysConst.kFormTextBox_H
					+ SysConst.kPanelMargin_Y
					+ SysConst.kFormTextBox_H
					+ SysConst.kPanelMargin_Y
					+ SysConst.kFormTextBox_H
					+ SysConst.kPanelMargin_Y
					+ SysConst.kPanelMargin_Y
					+ SysConst.kPanelMargin_Y;

				_myRowsColsBorderPnl.myRect = MyFormType.centerControl_W(indent, new MySize(W, H), _myNonKeyboardPnl.mySize, SysConst.kPanelMargin_Y);
				//
				W -= (SysConst.kForms_Border_W * 2);
				H -= (SysConst.kForms_Border_W * 2);
				//
				_myRowsColsPnl.myRect = MyFormType.centerControl(indent, new MySize(W, H), _myRowsColsBorderPnl.mySize);

				//-----_myRowsColsLbl
				y = 0;
				H = SysConst.kFormTextBox_H;

				// W is the inner width after the border shrink, so the heading spans the inner
				// panel.
				_myRowsCol_Lbl.myRect = MyFormType.centerControl_W(indent, new MySize(W, H), _myRowsColsPnl.mySize, y);
				y += H;

				// Gap between the two number boxes.
				int horz_space = SysConst.kMargin_X + 40;

				//-----second row w/rows & cols
				x = SysConst.kPanelMargin_X;
				y = _myRowsCol_Lbl.myBot + 40;
				W = SysConst.kFormButton_W / 2;
				H = SysConst.kFormTextBox_H;

				int num_tb_W = (W*2) + horz_space;
				// Centres the pair of boxes. For example, with button width 100 and kMargin_X 10:
				// W = 50, horz_space = 50, num_tb_W = 150, and x = (panel width − 150) / 2.
				x = (_myRowsColsPnl.myW - num_tb_W)/2;
				_myRows_TB.myRect = new MyRectangle(x, y, W, H);

				x += (W + horz_space);
				_myCols_TB.myRect = new MyRectangle(x, y, W, H);

				_myRows_TB.setHorzAlign(eHorzAlign.Center);
				_myCols_TB.setHorzAlign(eHorzAlign.Center);
				//-----third row w/Enter button..
				W = SysConst.kFormButton_W;
				H = SysConst.kFormButton_H;
				x = 0;
				y = _myCols_TB.myBot + 50;

				_myCreateMatrix_But.myRect = MyFormType.centerControl_W(indent, new MySize(W, H), _myRowsColsPnl.mySize, y);

				// Unlike the other sections, this one measures from the inner panel's bottom, not
				// the border panel's.
				non_keyboard_panel_height = Math.Max(
					non_keyboard_panel_height,
					_myRowsColsPnl.myBot + SysConst.kFormButton_H + 50);

				//-------- setup local stuff..
				_myVerify_TB.initTextBox(indent, _this_, "--Enter Code--");
				_myNewDir_TB.initTextBox(indent, _this_, "--New Folder Name--");
				_myNewFile_TB.initTextBox(indent, _this_, "--New Filename--");
				_myRename_TB.initTextBox(indent, _this_, "--Rename too--");
				_myRows_TB.initTextBox(indent, _this_, "--Num Rows--");
				_myCols_TB.initTextBox(indent, _this_, "--Num Columns--");

				_myPostfix_Lbl.setVisible(indent, false);

				// The keyboard panel spans the content border's width and starts hidden.
				_myKeyboardPnl.myRect = new MyRectangle(0, 0, _myContentPnlBrdr.myW, _myKeyboardPnl.myH);
				_myKeyboardPnl.setVisible(indent, false);

				// Applies the tallest section's extent; the inner panel is made shorter by one
				// border width at the top and bottom.
				_myNonKeyboardPnlBrdr.set_H(non_keyboard_panel_height);

				_myNonKeyboardPnl.set_H(non_keyboard_panel_height - (SysConst.kForms_Border_W * 2));

				// Recomputes the content panel last, after the non-keyboard panel heights are
				// final.
				reCalc_ContentPnl(indent, _myContentPnl.myW, _myContentPnl.myH);
			}

			/// <summary>
			/// Only logs the wheel delta; no scrolling happens on this form.
			/// </summary>
			public override void doScrollWheel(string indent, int delta)
			{
				MyDebug.DPrint($"{indent}{NamedPtr}     delta {delta}");

			}

			/// <summary>
			/// Returns true when the key was consumed. HandleToDoTasks receives all seven text
			/// boxes and, if it handles the key, the switch below is skipped.
			/// </summary>
			public override bool ProcessKey(string indent, MyToDo td)
			{
				eToDo toDo = td._myToDo;

				MyDebug.DPrint($"{indent}{NamedPtr}      {toDo}");

				if (HandleToDoTasks(indent, td, this,
					    _myDelAcct_TB,
					    _myVerify_TB,
					    _myNewDir_TB,
					    _myNewFile_TB,
					    _myRename_TB,
					    _myRows_TB,
					    _myCols_TB))
				{
					return true;
				}

				switch (toDo)
				{
					// Tab only toggles focus between the rows and columns boxes; from any other
					// box it does nothing here and the method returns false.
					case eToDo.eButton_Tab:
						if (rows_TB__focussed)
						{
							_myCols_TB.setFocus();
						}
						else if (cols_TB__focussed)
						{
							_myRows_TB.setFocus();
						}
						
						break;

					// Panels are tested in a fixed order and only the first visible one fires.
					// Enter counts as handled even when none is visible. The last test checks the
					// rows/columns inner panel, not its border.
					case eToDo.eButton_Enter:
						if (_myNewFileBorderPnl.isVisible()) BT_Clk__newFileBut(indent);
						else if (_myVerifyBorderPnl.isVisible()) BT_Clk__verifyBut(indent);
						else if (_myNewDirBorderPnl.isVisible()) BT_Clk__newDirBut(indent);
						else if (_myRenameBorderPnl.isVisible()) BT_Clk__renameBut(indent);
						else if (_myRowsColsPnl.isVisible()) BT_Clk__createMatrix_But(indent);

						return true;

					// Escape cancels the form but still reports the key as not handled.
					case eToDo.eButton_Escape:
						BT_Clk__cancelBut(indent);
						break;

					// Ctrl+M opens the hamburger action aimed at the editor form and consumes the
					// key.
					case eToDo.eButton_Ctrl_M:
						doHamburgerButton(indent, eForms.eForm_Editor);
						return true;
				}

				return false;
			}

			/// <summary>
			/// On reopening, refreshes the connected state from the cloud user connection;
			/// alternate is not used.
			/// </summary>
			public override void doReopenStuff(string indent, bool alternate)
			{
				doConnected(indent, TMA_Cloud.xCloud.isConnected_User());
			}

			/// <summary>
			/// Callback given to TurnMsg_On: it clears messages on all forms and pops this form,
			/// returning true so the message is treated as done.
			/// </summary>
			public static bool my_OKwithPop(string indent)
			{
				MyForms.TurnMsgs_Off_allForms(indent);
				CloseForm_DoPop(eForms.eForm_Enter);
				return true;
			}

			/// <summary>
			/// Does nothing except return true when no file picker exists. build_path is set only
			/// for MyDocs items and stays null otherwise.
			/// </summary>
			public static bool doRename(string indent, string new_name, MyFileInfo fi)
			{
				bool retB = true;

				MyFilePicker file_picker = APP.getFilePicker(indent);

				if (file_picker != null)
				{
					string build_path = null;
					if (fi.isMyDocsFile)
					{
						build_path = fi.PathName;
					}

					if (fi.isDirectory) 
					{
						// Folders drop every ".tma" in the new name, not only a trailing one.
						// After renaming, the old path is removed if it still exists.
						MyFileSystem.RenameLocalDir(indent, fi, new_name.Replace(".tma", ""));
						if (Directory.Exists(build_path))
						{
							Directory.Delete(build_path);
						}
					}
                    else
                    { 

					// Files keep the new name as given; the old path is deleted afterward if it
					// still exists.
					MyFileSystem.RenameLocalFile(indent, fi, new_name);
					if (MyFileSystem.MyFileExists(indent, build_path))
					{
						File.Delete(build_path); 
					}
                    }

					// Reloads the picker from its root so the renamed entry is shown.
					file_picker.LoadPickerList_Root(indent);
				}

				return retB;
			}

			/// <summary>
			/// Trims the name and turns inner spaces into underscores, for example "  my dir "
			/// becomes "my_dir". No extension is added.
			/// </summary>
			public static string cleanupNameDir(string dir_name)
			{
				dir_name = dir_name.Trim();
                dir_name = dir_name.Replace(' ', '_');
                return dir_name;
            }

            public static string cleanupName(string file_name)
			{
				MyDebug.DPrint($"file_name:  {file_name}");

				// Returns an empty string for a missing or blank name (an empty text box holds " ").
				// Callers test the result with isValid instead of catching an exception.
				if (!APP.isValid(file_name))
				{
					return "";
				}

				// Cuts at the first ".tma", so "a.tma.tma" becomes "a" and ends up as "a.tma".
				if (file_name.EndsWith(".tma"))
				{
					file_name = file_name.Remove(file_name.IndexOf(".tma"));
				}
				file_name = file_name.Trim();
				// A second check catches names that were only ".tma" or whitespace around it.
				if (!APP.isValid(file_name))
				{
					return "";
				}
				file_name += ".tma";

                   // Runs after trimming, so only inner spaces change: " my eq.tma" gives
                   // "my_eq.tma".
                   file_name = file_name.Replace(' ', '_');
				MyDebug.DPrint($"file_name:  {file_name}");

				return file_name;
			}


			/// <summary>
			/// Spaces and dashes are removed from the typed code, which is then compared with
			/// string.Equals, so case matters. For example, "12-34 56" is compared as "123456".
			/// </summary>
			public static void BT_Clk__verifyBut(string indent)
			{
				string received_code = _myVerify_TB.myText;

				MyDebug.DPrint_Output($"{indent} verifying entered code");
				// The server code is checked first, so if it is missing the user is told to log in
				// again whatever they typed.
				if (!isValid(theCodeFromServer))
				{
					APP.SendMsgBox_OK(indent, "Invalid code from Server", "Please try logging in again");
					return;
				}

				if (!isValid(received_code))
				{
					APP.SendMsgBox_OK(indent, "Invalid code entered", "Please enter code again");
					return;
				}

				received_code = received_code.Replace(" ", "");
				received_code = received_code.Replace("-", "");

				MyDebug.DPrint($"{indent} comparing entered code");
				if (received_code.Equals(theCodeFromServer))
				{
					if (MyForms.Form_Signin.needFirstValidation)
					{
						// automatically log the user back in with the default password (stored in TMA_Cloud.xCloud.kDefaultPassword) once they validated via email
						MyForms.Form_Signin.needFirstValidation = false;
						MyForms.Form_Signin._myPassTB.myText = xCloud.kDefaultPassword;
						MyForms.Form_Signin.BT_Clk__showPWBut(indent, true);
					}
					theCodeFromServer = "";	// just to invalidate the code in case the user tries to use this one again after logging in

					// onGood runs before the form is popped and receives the first verify label's
					// text and the calling form.
					onGood?.Invoke(_myVerifyLbl1.myText, callingForm);

					// The form is popped only on a match. On a mismatch it stays open so the user
					// can type the code again. Once popped it is no longer the entry form in use
					// (the picker's Enter key reads that).
					whichEnterForm = enterForm.none;
					CloseForm_DoPop(eForms.eForm_Enter);
				}
				else
				{
					APP.SendMsgBox_OK(indent, "Incorrect code entered", "Please enter code again");
				}
			}

			/// <summary>
			/// whichEnterForm is cleared before validation, so a rejected name also leaves it at
			/// none. A name passes when it cleans to a valid value and the text does not contain
			/// the box's placeholder.
			/// </summary>
			public static void BT_Clk__newFileBut(string indent)
			{
				whichEnterForm = enterForm.none;
				string full_filename = cleanupName(_myNewFile_TB.myText);

				if (isValid(full_filename)
					&& (!isValid(_myNewFile_TB.myPlaceholder) || !_myNewFile_TB.myText.Contains(_myNewFile_TB.myPlaceholder)))
				{
					Form_Picker._myFilePicker.DevicePicked_file_name = full_filename;
					// Only stores the name and queues a folder-pick task carrying the name and the
					// stored partial path; the file itself is created later.
					APP.addMyToDo(indent, eToDo.ePickFolder, Form_Picker._myFilePicker.DevicePicked_file_name, Form_Picker._myFilePicker.write_xml_after_DevicePicked);

					CloseForm_DoPop(eForms.eForm_Enter);

					// Closes the page recorded in PageToClose, if any, and then forgets it.
					PageToClose?.myGrabBar?._my_Close(indent);

					PageToClose = null;
				}
				else
				{
					// OK on this message pops the whole entry form, so the user does not get to
					// retype here.
					MyForms.getTopInstance(indent).TurnMsg_On(indent, "Invalid filename", my_OKwithPop);
				}
			}

			/// <summary>
			/// Called when the user agrees to use the top cloud folder. It creates the file in the
			/// first entry of the root list, using the name and path stored earlier in the picker.
			/// </summary>
			public static bool useTopCloudFolder_File(string indent)
			{
				MyFilePicker file_picker = APP.getFilePicker(indent);

				if (file_picker != null)
				{
					MyFileInfo fi_top_folder = MyFileSystem.myRootFileInfo.fi_list.First();
					string thePartialPath = Form_Picker._myFilePicker.write_xml_after_DevicePicked;
					string theFileEorF_NewName = Form_Picker._myFilePicker.DevicePicked_file_name;
					MyDebug.DoAssert(APP.isValid(theFileEorF_NewName), "Must have filename here");
					MyFileInfo FI = file_picker.CreateFile(indent, fi_top_folder, theFileEorF_NewName, eFileType.equation, thePartialPath, out string error_msg, out string error_msg2);
					if (FI == null)
					{
						MyForms.getTopInstance(indent).TurnMsg_On(indent, "Create Failed::", error_msg, my_OKwithPop);
					}

					// Runs even when creation failed, so the listing is refreshed and a full
					// reload is queued either way. The method always returns true.
					file_picker.getCurrentDir(indent);

					APP.addMyToDo(indent, eToDo.eReload_FileInfo_all);
				}
				else
				{
					MyForms.getTopInstance(indent).TurnMsg_On(indent, "Enternal Error", my_OKwithPop);
				}
				return true;
			}

			/// <summary>
			/// Creates a folder under the user root directory. A null root is only logged and is
			/// still passed to the create call.
			/// </summary>
			public static bool useTopCloudFolder_Folder(string indent)
			{
				MyFilePicker file_picker = APP.getFilePicker(indent);
				if (file_picker != null)
				{
					MyFileInfo mfi = file_picker.getUserRootDir(indent);
					if (mfi == null)
					{
						string msg = $"{indent} getUserRootDir returned null";
						MyDebug.DPrint_Output(msg);
						MyDebug.DPrint_eyeCatcher(msg);
					}

					string new_name = Form_Picker._myFilePicker.DevicePicked_file_name;

					MyFileInfo new_folder = MyFileSystem.myFS_DoCreate_Dir(indent, mfi, new_name, DateTime.UtcNow, out MyErrorMsgs error_msgs, false);
					
					if (new_folder == null)
					{
						// The error messages from the create call are wrapped under one heading; a
						// full reload is still queued afterward.
						MyForms.getTopInstance(indent).TurnMsg_On(indent, new MyErrorMsgs("Enternal Error", error_msgs), my_OKwithPop);
					}

					APP.addMyToDo(indent, eToDo.eReload_FileInfo_all);
				}
				else
				{
					MyForms.getTopInstance(indent).TurnMsg_On(indent, "Enternal Error", my_OKwithPop);
				}

				return true;
			}

			/// <summary>
			/// Requires exactly one marked item, and it must be a folder. Nothing marked offers the
			/// top cloud folder instead, with cancel as the other choice.
			/// </summary>
			public static void Do__newFileBut_save(string indent)
			{
				if ( checkButtonDisabled(indent, _myNewFileBut))
				{
					APP.SendMsgBox_OK(indent, "File modification disabled.", "Must be logged in and in ", "an editable folder.");
					return;
				}

				bool closeMeQ = true;

				MyDebug.DPrint($"{indent} name: {_myNewFile_TB.myText}");
				whichEnterForm = enterForm.none;

				MyFilePicker file_picker = APP.getFilePicker(indent);
				MyLinkedList<MyFileInfo> mfil = file_picker.getMarked_fileInfo(indent);

				if (!isValid(mfil, 1) || mfil.Count != 1)
				{
					MyForms.getTopInstance(indent)
					       .TurnMsg_On(indent, "Nothing checked: ", "Use top Cloud folder?", useTopCloudFolder_File, MyFormType.myDoNothing_Cancel);
					return;
				}

				if (!mfil.First().isDirectory)
				{
					MyForms.getTopInstance(indent)
					       .TurnMsg_On(indent, "Checked item is not a Folder: ", "Please select one Folder.",
					                   my_OKwithPop);
					return;
				}

				if (file_picker != null)
				{
					string thePartialPath = Form_Picker._myFilePicker.write_xml_after_DevicePicked;
					string theFileEorF_NewName = Form_Picker._myFilePicker.DevicePicked_file_name;
					MyDebug.DoAssert(APP.isValid(theFileEorF_NewName), "Must have filename here");
					MyFileInfo FI = null;
					// Uses the name and partial path that BT_Clk__newFileBut stored in the shared
					// picker fields.
					FI = MyFileSystem.myFS_DoCreate_File(indent, mfil.First(), theFileEorF_NewName, DateTime.UtcNow, eFileType.equation, thePartialPath, out string error_msg, out string error_msg2);
					if (FI == null)
					{
						MyForms.getTopInstance(indent).TurnMsg_On(indent, "Create Failed::", error_msg, my_OKwithPop);
						closeMeQ = false;
					}
					else
					{
						MyFileInfo FI2 = file_picker.getCurrentDir(indent);
					}

					// The reload is queued whether or not creation succeeded, but the form is
					// popped only on success.
					APP.addMyToDo(indent, eToDo.eReload_FileInfo_all);
				}
				else
				{
					closeMeQ = false;
					MyForms.getTopInstance(indent).TurnMsg_On(indent, "Enternal Error", my_OKwithPop);
				}

				if (closeMeQ)
				{
					CloseForm_DoPop(eForms.eForm_Enter);
				}
			}

			/// <summary>
			/// Does not create anything. It stores the cleaned name, clears the partial path and
			/// opens the picker in new-folder mode. Text that fails the check is ignored with no
			/// message.
			/// </summary>
			public static void BT_Clk__newDirBut(string indent)
			{
				whichEnterForm = enterForm.none;

				string full_filename = cleanupNameDir(_myNewDir_TB.myText);

				if (isValid(full_filename)
					&& (!isValid(_myNewDir_TB.myPlaceholder) || !_myNewDir_TB.myText.Contains(_myNewDir_TB.myPlaceholder)))
				{
                    Form_Picker._myFilePicker.DevicePicked_file_name = full_filename;
                    Form_Picker._myFilePicker.write_xml_after_DevicePicked = "";
                    doOpenFilePicker(MyForms.getTop(indent), Form_Picker.eDoing.eNewDir);
                }
			}

			/// <summary>
			/// Reads the folder name that BT_Clk__newDirBut stored and follows the same marked-item
			/// rules as Do__newFileBut_save.
			/// </summary>
			public static void Do__newDirBut(string indent)
			{
				if (checkButtonDisabled(indent, _myNewDirBut))
				{
					APP.SendMsgBox_OK(indent, "File modification disabled.", "Must be logged in and in ", "an editable folder.");
					return;
				}

				bool closeMeQ = true;

				whichEnterForm = enterForm.none;
				string folder_name = Form_Picker._myFilePicker.DevicePicked_file_name;

				MyFilePicker file_picker = APP.getFilePicker(indent);
				if (file_picker != null)
				{
					MyLinkedList<MyFileInfo> mfil = file_picker.getMarked_fileInfo(indent);

					if (!isValid(mfil, 1) || mfil.Count != 1)
					{
						MyForms.getTopInstance(indent)
						       .TurnMsg_On(indent, "Nothing checked: ", "Use top Cloud folder?", useTopCloudFolder_Folder, MyFormType.myDoNothing_Cancel);
						return;
					}

					if (!mfil.First().isDirectory)
					{
						MyForms.getTopInstance(indent)
						       .TurnMsg_On(indent, "Checked item is not a Folder: ", "Please select one Folder.",
						                   my_OKwithPop);
						return;
					}

					MyFileInfo fi = mfil.First();
					// On failure the form stays open and an error message appears. A reload is
					// queued in both cases.
					if (MyFileSystem.myFS_DoCreate_Dir(indent, fi, folder_name, DateTime.UtcNow, out MyErrorMsgs error_msg, false) == null)
					{
						MyForms.getTopInstance(indent).TurnMsg_On(indent, new MyErrorMsgs("Enternal Error", error_msg), my_OKwithPop);
						closeMeQ = false;
					}

					APP.addMyToDo(indent, eToDo.eReload_FileInfo_all);
				}
				else
				{
					closeMeQ = false;
					MyForms.getTopInstance(indent).TurnMsg_On(indent, "Enternal Error", my_OKwithPop);
				}

				if (closeMeQ)
				{
					CloseForm_DoPop(eForms.eForm_Enter);
				}
			}
		}
	}
}
