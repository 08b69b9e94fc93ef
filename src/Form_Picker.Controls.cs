/*
 * Builds and drives the file picker form: each control is looked up by name on demand, and the
 * header buttons are cached in shared fields the first time the layout is set up. FixLayoutOrder
 * places the buttons in the header, caches them and sets which ones start visible and how they
 * look. refreshMe, the show/hide helpers and the double-click path then work through those cached
 * fields, mostly with null-conditional calls. A static flag toggles file-version-history mode and
 * reloads the picker list. A double-click shows a wait message only when isDrd is set, then queues
 * the file open on APP's to-do list instead of opening the file inline.
 */
using System;
using System.Linq;
using DebugStuff;
using static FenvaTra.APP;
using static FenvaTra.ML;
using static DebugStuff.MyDebug;

namespace FenvaTra {
	using static FenvaTra.MyForms;
	using static FenvaTra.Dynamics;
	using static SysConst;
	using static MyColors;
	using static DebugStuff.Global;
	
	public partial class MyForms {
		//=============================================================================================================
		//=============================================================================================================

		public partial class Form_Picker : MyFormType {
	    	/// <summary>
	    	/// Hands the base type the string held in __xml_str__, which is declared outside this
	    	/// file.
	    	/// </summary>
	    	public override String getXmlStr() { return __xml_str__; 	}

			/// <summary>
			/// Click handler for the keyboard button. It toggles the keyboard through MyKeyboard,
			/// always passing false as the second argument.
			/// </summary>
			public static void BT_Clk__keyboardBut(string indent) {
				MyKeyboard.ToggleKeyboard(indent, false);
			}
			
			/// <summary>
			/// Passes this form to the shared MyForms.SetKeyboard so the common keyboard logic acts
			/// on this instance.
			/// </summary>
			public override void SetKeyboard(string indent, bool on_off) { MyForms.SetKeyboard(indent, this, on_off);}
			
	        /// <summary>
	        /// Read-only view of the static flag do_FilelVerHistory; the field name is spelled as
	        /// declared.
	        /// </summary>
	        public static bool isDo_FileVerHistory {get {return do_FilelVerHistory;}}
	        /// <summary>
	        /// Clears the flag only. Unlike ToggleFileVerHistory, it neither reloads the picker
	        /// list nor refreshes the form.
	        /// </summary>
	        public static void  clrDo_FileVerHistory() { do_FilelVerHistory = false;}
	        
	        /// <summary>
	        /// Flips the history flag. When the flag goes from true to false, the currently
	        /// selected button is saved, the selection is cleared and the saved button is
	        /// refreshed. In both directions the picker list is then reloaded and the form
	        /// repainted, so the list matches the new mode.
	        /// </summary>
	        public static void  ToggleFileVerHistory() {
		    	do_FilelVerHistory = !do_FilelVerHistory;
		    	DPrint($"set this.do_FielVerHistory to {do_FilelVerHistory} ");
	        	if ( do_FilelVerHistory == false) {
	                // The old selection must be captured before setSelected_Button("") clears it,
	                // or there would be nothing to pass to RefreshMe for redrawing.
	                var vs = APP.Selected_Button;
			        APP.setSelected_Button("");
					APP.RefreshMe("", vs);
		        }
	        	// Runs whether the flag was switched on or off, so the list contents always follow
	        	// the current mode.
	        	_myFilePicker.LoadPickerList_Root("");
	        	_this_.refreshMe();
	        }
			/// <summary>
			/// Routes drdBackButtonPress to the same handler as the on-screen back button, so both
			/// paths behave the same.
			/// </summary>
			public override void drdBackButtonPress(string indent) { BT_Clk__backBut(indent); }
        
		    /// <summary>
		    /// Null-conditional, so this is a no-op while _myFsList is unassigned.
		    /// </summary>
		    public override void  clearListSelections(string indent) { _myFsList?.clearSelection(indent);  }
	
		    //=============================================================================================================
		    //=============================================================================================================
		    public override void OnFormClose(string indent) {
				// Turns the keyboard off on close, so closing the picker leaves no keyboard up.
				APP.Keyboard_Off(indent);
			}
		
			//=============================================================================================================
			//=============================================================================================================
		    public override void OnFormOpen(string indent) {
		    	// Only logs the form's pointer name; opening needs no other setup here.
		    	DPrint($"{indent}{NamedPtr}");
			}
			
		    public override void  futureMethod_0(string indent) {  }
	
			/// <summary>
			/// Each private accessor resolves a control by the form name "Form_Picker" plus the
			/// name that __METHOD__ builds from the accessor, within ___inst. The explicit cast
			/// throws if the found control has another type. Every call repeats the lookup, which
			/// is why FixLayoutOrder stores the results in the _my fields.
			/// </summary>
			private static MyControl_Panel fsListPnl() { return(MyControl_Panel) getInstance("Form_Picker", __METHOD__("fsListPnl"), ___inst);  }
			private static MyControl_Button fsCopyBut() { return(MyControl_Button) getInstance("Form_Picker", __METHOD__("fsCopyBut"), ___inst);  }
			private static MyControl_Button fsDeleteBut() { return(MyControl_Button) getInstance("Form_Picker", __METHOD__("fsDeleteBut"), ___inst);  }
			private static MyControl_Button fsNewDirBut() { return(MyControl_Button) getInstance("Form_Picker", __METHOD__("fsNewDirBut"), ___inst);  }
			private static MyControl_Button fsPasteBut() { return(MyControl_Button) getInstance("Form_Picker", __METHOD__("fsPasteBut"), ___inst);  }
			private static MyControl_Button fsRenameBut() { return(MyControl_Button) getInstance("Form_Picker", __METHOD__("fsRenameBut"), ___inst);  }
			private static MyControl_Button homeBut() { return(MyControl_Button) getInstance("Form_Picker", __METHOD__("homeBut"), ___inst);  }
		    /// <summary>
		    /// Exposes this form's hamburger button to the base type through the override.
		    /// </summary>
		    public override MyControl_Button get_myHamburgerBut() { return hamburgerBut(); }
			private static MyControl_Button hamburgerBut() { return(MyControl_Button) getInstance("Form_Picker", __METHOD__("hamburgerBut"), ___inst);  }
			private static MyControl_Button fsNewFileBut() { return(MyControl_Button) getInstance("Form_Picker", __METHOD__("fsNewFileBut"), ___inst);  }
			private static MyControl_Panel listHeaderPnl() { return(MyControl_Panel) getInstance("Form_Picker", __METHOD__("listHeaderPnl"), ___inst);  }
			private static MyControl_Button fsOpenBut() { return(MyControl_Button) getInstance("Form_Picker", __METHOD__("fsOpenBut"), ___inst);  }
			private static MyControl_Panel nonKeyboardPnlBrdr() { return(MyControl_Panel) getInstance("Form_Picker", __METHOD__("nonKeyboardPnlBrdr"), ___inst);  }
			private static MyControl_Panel nonKeyboardPnl() { return(MyControl_Panel) getInstance("Form_Picker", __METHOD__("nonKeyboardPnl"), ___inst);  }
			private static MyControl_Button touchBehaviorBut() { return(MyControl_Button) getInstance("Form_Picker", __METHOD__("touchBehaviorBut"), ___inst);  }
			private static MyControl_Button keyboardBut() { return(MyControl_Button) getInstance("Form_Picker", __METHOD__("keyboardBut"), ___inst);  }
			private static MyControl_Button contactsBut() { return(MyControl_Button) getInstance("Form_Picker", __METHOD__("contactsBut"), ___inst);  }
			private static MyControl_Button pickerDone() { return(MyControl_Button) getInstance("Form_Picker", __METHOD__("pickerDone"), ___inst);  }
			private static MyControl_Button cancelBut() { return(MyControl_Button) getInstance("Form_Picker", __METHOD__("cancelBut"), ___inst);  }
			private static MyControl_Panel buttonPnl() { return(MyControl_Panel) getInstance("Form_Picker", __METHOD__("buttonPnl"), ___inst);  }
			private static MyControl_Button newBrowseBut() { return(MyControl_Button) getInstance("Form_Picker", __METHOD__("newBrowseBut"), ___inst);  }
			private static MyControl_Label titleLbl() { return(MyControl_Label) getInstance("Form_Picker", __METHOD__("titleLbl"), ___inst);  }
			private static MyControl_Button newRecentsBut() { return(MyControl_Button) getInstance("Form_Picker", __METHOD__("newRecentsBut"), ___inst);  }
			/// <summary>
			/// These overrides use the two-argument getInstance, with no form name, for the
			/// controls the base type expects on every form.
			/// </summary>
			public override MyControl_Panel mainPnl() { return(MyControl_Panel) getInstance(__METHOD__("mainPnl"), ___inst); } 
			public override MyControl_Panel headerPnl() { return(MyControl_Panel) getInstance(__METHOD__("headerPnl"), ___inst); } 
			public override MyControl_Button backBut() { return(MyControl_Button) getInstance(__METHOD__("backBut"), ___inst); } 
			public override MyControl_Button forwardBut() { return(MyControl_Button) getInstance(__METHOD__("forwardBut"), ___inst); } 
			public override MyControl_Button iconBut() { return(MyControl_Button) getInstance(__METHOD__("iconBut"), ___inst); } 
			public override MyControl_Button connectedBut() { return(MyControl_Button) getInstance(__METHOD__("connectedBut"), ___inst); } 
			public override MyControl_Button helpBut() { return(MyControl_Button) getInstance(__METHOD__("helpBut"), ___inst); } 
			public override MyControl_Button tipsBut() { return(MyControl_Button) getInstance(__METHOD__("tipsBut"), ___inst); } 
			public override MyControl_Panel contentPnlBrdr() { return(MyControl_Panel) getInstance(__METHOD__("contentPnlBrdr"), ___inst); } 
			public override MyControl_Panel contentPnl() { return(MyControl_Panel) getInstance(__METHOD__("contentPnl"), ___inst); } 
			public override MyControl_Panel keyboardPnl() { return(MyControl_Panel) getInstance(__METHOD__("keyboardPnl"), ___inst); } 
			public override MyControl_BitMap keyboardPB() { return(MyControl_BitMap) getInstance(__METHOD__("keyboardPB"), ___inst); } 
			public override MyControl_Panel draggablePnl() { return(MyControl_Panel) getInstance(__METHOD__("draggablePnl"), ___inst); } 
			public override MyControl_Panel draggableInnerPnl() { return(MyControl_Panel) getInstance(__METHOD__("draggableInnerPnl"), ___inst); } 
			public override MyControl_Label draggableMsgLbl_1() { return (MyControl_Label) getInstance(__METHOD__("draggableMsgLbl_1"), ___inst);}
			public override MyControl_Label draggableMsgLbl_2() { return (MyControl_Label) getInstance(__METHOD__("draggableMsgLbl_2"), ___inst);}
			public override MyControl_Panel diagPnl() { return(MyControl_Panel) getInstance(__METHOD__("diagPnl"), ___inst); } 
			public override MyControl_Panel diagInnerPnl() { return(MyControl_Panel) getInstance(__METHOD__("diagInnerPnl"), ___inst); } 
			public override MyControl_Label diagMsgLbl_1() { return (MyControl_Label) getInstance(__METHOD__("diagMsgLbl_1"), ___inst);}
			public override MyControl_Panel helpPnl() { return(MyControl_Panel) getInstance(__METHOD__("helpPnl"), ___inst); } 
			public override MyControl_Panel helpBorderPnl() { return(MyControl_Panel) getInstance(__METHOD__("helpBorderPnl"), ___inst); } 
			public override MyControl_Panel helpInnerPnl() { return(MyControl_Panel) getInstance(__METHOD__("helpInnerPnl"), ___inst); } 
			public override MyControl_Button helpContentsBut() { return(MyControl_Button) getInstance(__METHOD__("helpContentsBut"), ___inst); } 
			public override MyControl_Panel msgPnl() { return(MyControl_Panel) getInstance(__METHOD__("msgPnl"), ___inst); } 
			public override MyControl_Panel msgBorderPnl() { return(MyControl_Panel) getInstance(__METHOD__("msgBorderPnl"), ___inst); } 
			public override MyControl_Panel msgInnerPnl() { return(MyControl_Panel) getInstance(__METHOD__("msgInnerPnl"), ___inst); } 
			public override MyControl_Panel msgIcon() { return(MyControl_Panel) getInstance(__METHOD__("msgIcon"), ___inst); } 
			public override MyControl_Label msgLbl_5() { return(MyControl_Label) getInstance(__METHOD__("msgLbl_5"), ___inst); } 
			public override MyControl_Label msgLbl_4() { return(MyControl_Label) getInstance(__METHOD__("msgLbl_4"), ___inst); } 
			public override MyControl_Label msgLbl_3() { return(MyControl_Label) getInstance(__METHOD__("msgLbl_3"), ___inst); } 
			public override MyControl_Label msgLbl_2() { return(MyControl_Label) getInstance(__METHOD__("msgLbl_2"), ___inst); } 
			public override MyControl_Label msgLbl_1() { return(MyControl_Label) getInstance(__METHOD__("msgLbl_1"), ___inst); } 
			public override MyControl_Button msgCancelBut() { return(MyControl_Button) getInstance(__METHOD__("msgCancelBut"), ___inst); } 
			public override MyControl_Button msgOKBut() { return(MyControl_Button) getInstance(__METHOD__("msgOKBut"), ___inst); } 
			public override MyControl_Button msgBut_1() { return(MyControl_Button) getInstance(__METHOD__("msgBut_1"), ___inst); } 
			public override MyControl_Button msgBut_2() { return(MyControl_Button) getInstance(__METHOD__("msgBut_2"), ___inst); } 
			public override MyControl_Button msgBut_3() { return(MyControl_Button) getInstance(__METHOD__("msgBut_3"), ___inst); } 
			public override MyControl_Button msgBut_4() { return(MyControl_Button) getInstance(__METHOD__("msgBut_4"), ___inst); } 
			public override MyControl_Button msgBut_5() { return(MyControl_Button) getInstance(__METHOD__("msgBut_5"), ___inst); } 
			public override MyControl_Button msgBut_6() { return(MyControl_Button) getInstance(__METHOD__("msgBut_6"), ___inst); } 
			public override MyControl_Button msgBut_7() { return(MyControl_Button) getInstance(__METHOD__("msgBut_7"), ___inst); } 
			public override MyControl_Button msgBut_8() { return(MyControl_Button) getInstance(__METHOD__("msgBut_8"), ___inst); } 
			public override MyControl_Button msgCustomBut_0() { return(MyControl_Button) getInstance(__METHOD__("msgCustomBut_0"), ___inst); } 
			public override MyControl_Button msgCustomBut_1() { return(MyControl_Button) getInstance(__METHOD__("msgCustomBut_1"), ___inst); } 
			public override MyControl_Button msgCustomBut_2() { return(MyControl_Button) getInstance(__METHOD__("msgCustomBut_2"), ___inst); } 
			public override MyControl_Button msgCustomBut_3() { return(MyControl_Button) getInstance(__METHOD__("msgCustomBut_3"), ___inst); } 
			public override MyControl_Button msgCustomBut_4() { return(MyControl_Button) getInstance(__METHOD__("msgCustomBut_4"), ___inst); } 
			public override MyControl_Button msgCustomBut_5() { return(MyControl_Button) getInstance(__METHOD__("msgCustomBut_5"), ___inst); } 

			public override void doOnSelected(string indent, MyControl_ListView list, int row) { }

			/// <summary>
			/// These static properties repeat the lookup on every read; they are not cached like
			/// the _my fields set in FixLayoutOrder.
			/// </summary>
			public static MyControl_Panel _myButtonPnl      { get { return   buttonPnl(); } }
			public static MyControl_Label _myTitleLbl      { get { return   titleLbl(); } }
			public static MyControl_Button _myBrowseDevBut { get { return   newBrowseBut(); } }
			public static MyControl_Button _myRecentsBut   { get { return   newRecentsBut(); } }
			public static MyControl_Panel _myNonKeyboardPnlBrdr	{ get {return nonKeyboardPnlBrdr();}}
			public static MyControl_Panel _myNonKeyboardPnl			{ get {return nonKeyboardPnl();} }
			
	        /// <summary>
	        /// Returns the cached list field directly rather than looking the list up.
	        /// </summary>
	        public static MyControl_ListView getFilePickerList() { return _myFsList; }
			
			public static bool SortByDate_Asc() { bool ret = false;   return ret; }
			public static bool SortByDate_Dec() { bool ret = false;   return ret; }
			
			/// <summary>
			/// Fixed prompt text for the save-as text box.
			/// </summary>
			public static String kSaveAsTB_InitMsg { get { return "Enter Save-As Filename"; } }
	
			
			/// <summary>
			/// Read-only. Writes go through setDoing so the check there always runs.
			/// </summary>
			public static eDoing doing { get { return ___doing; } }
	
			/// <summary>
			/// Logs the caller and the new mode. DoAssert is called before the assignment to
			/// enforce the rule that eDoing.none is never a valid mode, so callers must pass a real
			/// mode.
			/// </summary>
			public static void  setDoing(string indent, eDoing d) {
				DPrint_whereFrom($"{indent} {d.ToString()}");
				DoAssert(d != eDoing.none, "Can't ever have doing == none");
				___doing = d;
			}
	
			private void setLabels(String enter, String postfix) {
	
			}
	
			/// <summary>
			/// Hides copy, delete, new-dir, paste, rename, done and cancel. It does not touch
			/// new-file or open. refreshHeader runs last so the header is redrawn after all the
			/// visibility changes. Null-conditional calls skip any field not yet assigned by
			/// FixLayoutOrder.
			/// </summary>
			public void turnOff_PickerButtons(string indent) {
				_myFsCopyBut?.setVisible(indent, false);
				_myFsDeleteBut?.setVisible(indent, false);
				_myFsNewDirBut?.setVisible(indent, false);
				_myFsPasteBut?.setVisible(indent, false);
				_myFsRenameBut?.setVisible(indent, false);
				_myPickerDoneBut?.setVisible(indent, false);
				_myCancelBut?.setVisible(indent, false);
				_this_.refreshHeader(indent);
			}

			/// <summary>
			/// Later calls override earlier ones. Net effect: new-file, open and the touch-behavior
			/// message end up visible; delete, rename, new-dir, done and cancel end up hidden. The
			/// header is then redrawn.
			/// </summary>
			private void turnOn_PickerButtons(string indent) {
				_myFsDeleteBut?.setVisible(indent, true);
				_myFsNewFileBut?.setVisible(indent, true);
				_myFsNewDirBut?.setVisible(indent, true);
				_myFsOpenBut?.setVisible(indent, true);
				_myFsRenameBut?.setVisible(indent, true);
				_myTouchBehaviorMsg?.setVisible(indent, true);
				_myPickerDoneBut?.setVisible(indent, false);
				_myCancelBut?.setVisible(indent, false);
				_myFsRenameBut?.setVisible(indent, false);
				_myFsDeleteBut?.setVisible(indent, false);
				_myFsNewDirBut?.setVisible(indent, false);
				_myPickerDoneBut?.setVisible(indent, false);
				_myCancelBut?.setVisible(indent, false);
				_this_.refreshHeader(indent);
			}
			
	
			/// <summary>
			/// Stores dirPath in OpenDirPath and logs it. No control is changed here.
			/// </summary>
			public static void  setDirPath_ListHeader(string indent, String dirPath) {
				OpenDirPath = dirPath;
				
				DPrint($"{indent} {dirPath}");
			}
	
			public void setSelectedRow(string indent, int row) {
				// Uses _myFsList without a null check, so the list must already be assigned before
				// this is called.
				_myFsList.setList_SelectedRow(indent, row);
			}
	
	
			public void ListDoubleClick(MyControl_ListView theList) {
	
				// Reads the list's current selected row and passes it on.
				var selected_row = _myFsList.List_SelectedRow;
				do__ListDoubleClick( theList, selected_row);
			}
	
			public void do__ListDoubleClick(MyControl_ListView theList, int row) {
				var indent = "DblClk: ";
				// The filename comes from the file picker object, not from the row. If
				// getFilePicker returns null, fn is null and appears as empty text in the message
				// and the log.
				var fn = APP.getFilePicker(indent)?.getPickerFilename(indent);
				// Only when isDrd is set: shows a wait message. refreshMe then repaints so that
				// message is drawn before the open is queued.
				if (APP.isDrd)
					_this_.TurnMsg_On(indent, $"Please Wait", $"Opening ", $"{fn}", false);
				_this_.refreshMe(indent);
				DPrint($"{indent}{fn}    {Dynamics.NamedPtr(theList.myForm)}     {Dynamics.NamedPtr(_this_)}      {Dynamics.NamedPtr(this)}");
				// The open itself is deferred: an eOpenFile item is queued on APP's to-do list
				// instead of opening the file here.
				APP.addMyToDo(indent, APP.eToDo.eOpenFile);
			}
			
			public override void DumpMe(string indent) {
				DumpForm(indent, this);
			}
	
			/// <summary>
			/// Runs the base refresh first, then refreshes each cached header button through its
			/// getMyVS value, and finally redraws the file list. The null-conditional calls
			/// tolerate fields not yet assigned.
			/// </summary>
			public override void refreshMe(string indent = "") {
				_this_?.baseMyRefresh(indent);
				APP.RefreshMe(indent, _myFsOpenBut?.getMyVS());
				APP.RefreshMe(indent, _myFsNewFileBut?.getMyVS());
				APP.RefreshMe(indent, _myFsNewDirBut?.getMyVS());
				APP.RefreshMe(indent, _myFsCopyBut?.getMyVS());
				APP.RefreshMe(indent, _myFsPasteBut?.getMyVS());
				APP.RefreshMe(indent, _myFsDeleteBut?.getMyVS());
				APP.RefreshMe(indent, _myFsRenameBut?.getMyVS());
				APP.RefreshMe(indent, _myPickerDoneBut?.getMyVS());
				APP.RefreshMe(indent, _myCancelBut?.getMyVS());
				_myFsList?.refreshMe_BM(indent);
			}
			/// <summary>
			/// Standard help entries are added first. Then entP is reassigned before each
			/// makeHelpItem call, so each item uses the icon set just above it together with its
			/// text.
			/// </summary>
			public override void getExtraHelpStk(string indent, MyLinkedList<HelpInfo> help_list) {
				
				setupExtraHelp_Standard(indent, help_list); 
				var entP = 	Entity.But_File;
				
				makeHelpItem(indent, help_list, entP, $"TMA's Picker operates much like MS-Explorer and Mac-Finder. For copy/delete, check the Marked box on the left. Multiple files/dirs can be chosen but only from the same folder. The Top level folders cannot be modified, (hense no Marked box) ");
				 entP = 	SysConst.kFolderIcon;
				var kk = kTT_ShareFiles;
				makeHelpItem(indent, help_list, entP, kk);
				 entP = 	SysConst.kFolderIcon_ShCld;
				 makeHelpItem(indent, help_list, entP, $"Green folders are read/write folders. "); 
				 			entP = 	SysConst.kFolderIcon_Cld;
				 makeHelpItem(indent, help_list, entP, $"Blue folders are read-only Shared Folders "); 
							entP = 	Entity.EditReq;
				 makeHelpItem(indent, help_list, entP, kTT_EditReq);
				 			entP = 	SysConst.kFolderIcon_Cld;
				 makeHelpItem(indent, help_list, entP, $"Read-only Groups (Blue) are only modified by the Group's owner(s)"); 
				 			entP = 	SysConst.kFolderIcon_Cld;
				 makeHelpItem(indent, help_list, entP, $"The TMA Blue folder is managed by CalriZa and will be continually upgraded to add and improve theorums, examples, etc... Suggestions are welcome. Please send suggestions to ideas@feedback-desk.example"); 
			
			}
			
			/// <summary>
			/// Order matters here. The header buttons are added in sequence and the returned
			/// controls are cached in the _my fields. The touch-behavior width reads
			/// _myFsNewDirBut.myRight, so it must run after the new-dir button is added.
			/// loadCommonControlPtrs runs last, after the form's own controls are cached.
			/// </summary>
			public override void FixLayoutOrder(string indent) {
				
				_myHamburgerBut = addButtonToHeader(indent, hamburgerBut(), kTT_Hamburger);					
				// The home button is hidden on every platform.
				homeBut().setVisible(indent, false);
				
				// Contacts is added only when not on a phone. On a phone it is hidden in the else
				// branch below, and _myContactsBut is not assigned here.
				if ( !APP.isPhone) _myContactsBut = addButtonToHeader(indent, contactsBut(), kTT_Contacts, onToolTip_state);
				 _myFsNewFileBut = addButtonToHeader(indent, fsNewFileBut(), kTT_Fs_NewFile, onToolTip_state);
				 _myFsNewDirBut  = addButtonToHeader(indent, fsNewDirBut(),  kTT_Fs_NewDir,  onToolTip_state);
				 _myFsCopyBut    = addButtonToHeader(indent, fsCopyBut(),    kTT_Fs_Copy,    onToolTip_state);
				 _myFsPasteBut   = addButtonToHeader(indent, fsPasteBut(),   kTT_Fs_Paste,   onToolTip_state);
				 _myFsDeleteBut  = addButtonToHeader(indent, fsDeleteBut(),  kTT_Fs_Delete,  onToolTip_state);
				 _myFsRenameBut  = addButtonToHeader(indent, fsRenameBut(),  kTT_Fs_Rename,  onToolTip_state);
				// Copy and paste are added to the header but start hidden.
				_myFsCopyBut.setVisible(indent, false); _myFsPasteBut.setVisible(indent, false); 
				// Open and the touch-behavior message exist only off phone. On a phone the same
				// controls are hidden instead of added.
				if (!APP.isPhone) {
					 _myFsOpenBut   = addButtonToHeader(indent, fsOpenBut(),    kTT_Fs_Open,   onToolTip_state);
					_myTouchBehaviorMsg = addButtonToHeader(indent,  touchBehaviorBut(), "");
						_myTouchBehaviorMsg.fontSize = touchBehaviorFontSize;
					// The message's right edge defaults to the connected button's x, or the tips
					// button's x on Mac and Windows. Width = rightSide - new-dir right: for
					// example, tips x 900 and new-dir right 600 give 300.
					var rightSide = connectedBut().myX;
					if (APP.isMAC || APP.isWin)  rightSide = tipsBut().myX;

					_this_.setTouchBehaviorMsg(indent, _myTouchBehaviorMsg,"Open or create a file",rightSide - _myFsNewDirBut.myRight);
					// A null back color is set on the message.
					_myTouchBehaviorMsg.myBackColor = null;
					_myTouchBehaviorMsg.DrdKludge_Width_Multiplier = 9;	
				} else {
					contactsBut().setVisible(indent, false);
					fsOpenBut().setVisible(indent, false);
					touchBehaviorBut().setVisible(indent, false);
				}
				// Cancel and done are only looked up and cached, not added to the header. The
				// borders below are set only off phone.
				_myCancelBut =     cancelBut();
				_myPickerDoneBut =     pickerDone();
				if (!APP.isPhone) {
					_myCancelBut.DrdKludge_Width_Multiplier = 4;
					_myCancelBut.setBorder_All(eBorderType.Mid);
					_myPickerDoneBut.DrdKludge_Width_Multiplier = 7;
					_myPickerDoneBut.setBorder_All(eBorderType.Mid);
				}
				// The keyboard button is hidden on every platform.
				keyboardBut().setVisible(indent, false);
	
				_myBrowseDevBut.setMyToolTips("Open the Device Browser.");
				_myBrowseDevBut.onToolTip_state_func = onToolTip_state;
				_myRecentsBut.setMyToolTips("Open the Recent files list.");
				// The list header and list panels are cached and set to ignore touches.
				_myListHeaderPnl = listHeaderPnl();
				_myFsListPnl = fsListPnl();
				_myFsListPnl.myBackColor = Red;
				_myListHeaderPnl. ignoreTouches = true;
				_myFsListPnl. ignoreTouches = true;
				// Browse, recents and the list header share one color, kList_BackColor minus
				// kMac_Adjust_BackColor, so they match.
				_myBrowseDevBut.myBackColor = kList_BackColor - kMac_Adjust_BackColor;
				_myRecentsBut.myBackColor = kList_BackColor - kMac_Adjust_BackColor;
				_myListHeaderPnl. myBackColor = kList_BackColor - kMac_Adjust_BackColor;
				_myCancelBut.myToolTip = "Cancel ";
				_myFsRenameBut?.setVisible(indent, false);
				_myFsDeleteBut?.setVisible(indent, false);
				_myFsNewDirBut?.setVisible(indent, false);
				_myCancelBut?.setVisible(indent, false);
				// The non-keyboard panel takes the content panel's border and background colors.
				_myNonKeyboardPnlBrdr.myBackColor =   kContentPnl_BorderColor;
				_myNonKeyboardPnl.myBackColor =   kContentPnl_BackColor;
				
				if (APP.isDrd) {
					_myKeyboardPnl.myRect = new MyRectangle(0, 0, 2500, 2500);
					_myKeyboardPB.myRect = new MyRectangle(0, 0, 3500, 3500);
				}
				loadCommonControlPtrs(indent);
			}
			public override void doConnected(string indent, bool connected) {
				// Delegates connection changes to the shared base handler.
				doConnectedBase(indent, connected);
			}
		}
	}
}
