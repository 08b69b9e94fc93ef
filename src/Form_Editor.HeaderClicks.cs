
/*
 * Sizes and shows or hides the editor form's keyboard panel, and handles the clicks of its header
 * and toolbar buttons. SetKeyboard(indent, true) lays out APP.CurrentKeyboard and places its panel
 * under the editor. It then shrinks the editor page box to the height above the keyboard and calls
 * PushRect on each page. SetKeyboard(indent, false) restores the editor height to the content
 * panel's height and calls PopRect on each page, so the two calls are meant to come in pairs.
 * Several click handlers call SetKeyboard(indent, false) before acting, and the rest of them go to
 * MyForms or APP. The getKeyboardName and dumpKeyboardName helpers only produce trace text.
 */
namespace FenvaTra
{
	using DebugStuff;
	public partial class MyForms
	{
		public partial class Form_Editor : MyFormType
		{
			/// <summary>
			/// Turns on the traces of the editor page and keyboard panel sizing.
			/// </summary>
			public static bool Debug_EditorPB = false;

			/// <summary>
			/// Maps a keyboard index to a label by a chain of comparisons, so the first matching
			/// constant wins if two indices share a value; an unmatched value such as 999 gives
			/// "unknown-999".
			/// </summary>
			public static string getKeyboardName(int which)
			{ //MO_Debugger
				if      (which == MyKey.KybrdIdx_NavOnly)	return "MyKey.KybrdIdx_NavOnly";
				else if (which == MyKey.KybrdIdx_NavOnly1)	return "MyKey.KybrdIdx_NavOnly1";
				if (which == MyKey.KybrdIdx_qwerty)			return "MyKey.KybrdIdx_qwerty";
				else if (which == MyKey.KybrdIdx_QWERTY)	return "MyKey.KybrdIdx_QWERTY";
				else if (which == MyKey.KybrdIdx_Matrix)	return "MyKey.KybrdIdx_Matrix";
				else if (which == MyKey.KybrdIdx_Trig)		return "MyKey.KybrdIdx_Trig";
				else if (which == MyKey.KybrdIdx_Calc)		return "MyKey.KybrdIdx_Calc";
				else if (which == MyKey.KybrdIdx_Chem)		return "MyKey.KybrdIdx_Chem";
				if (which == MyKey.KybrdIdx_Greek)			return "MyKey.KybrdIdx_Greek";
				else if (which == MyKey.KybrdIdx_Conv_0)	return "MyKey.KybrdIdx_Conv_0";
				else if (which == MyKey.KybrdIdx_Units_1)	return "MyKey.KybrdIdx_Units_lg_0";
				else if (which == MyKey.KybrdIdx_Arrow)		return "MyKey.KybrdIdx_Arrow";
				else if (which == MyKey.KybrdIdx_Sym)		return "MyKey.KybrdIdx_Sym";
				else if (which == MyKey.KybrdIdx_SetEquality)	return "MyKey.KybrdIdx_SetEquality";
				else if (which == MyKey.KybrdIdx_SymSimple)	return "MyKey.KybrdIdx_SymSimple";
				else if (which == MyKey.KybrdIdx_Predictive)	return "MyKey.KybrdIdx_Predictive";
				else if (which == MyKey.KybrdIdx_Greek1)		return "MyKey.KybrdIdx_Greek1";
				else if (which == MyKey.KybrdIdx_UnitsStandardVolume) return "MyKey.KybrdIdx_UnitsStandardVolume";
				else if (which == MyKey.KybrdIdx_UnitsMetric)	return "MyKey.KybrdIdx_UnitsMetric";
				else if (which == MyKey.KybrdIdx_UnitsMetricVolume)	return "MyKey.KybrdIdx_UnitsMetricVolume";
				else                                            return "unknown-" + which;
			}
			/// <summary>
			/// Prints one aligned line per keyboard index constant with its current value, passing
			/// Debug_EditorPB as the print flag on each line.
			/// </summary>
			public static void dumpKeyboardName(string indent)
			{ //MO_Debugger
				MyDebug.DPrint(Global.sprintf(
				   "{0}   MyKey.KybrdIdx_qwerty              {1}", indent, MyKey.KybrdIdx_qwerty), Debug_EditorPB);

				MyDebug.DPrint(Global.sprintf(
				   "{0}   MyKey.KybrdIdx_QWERTY              {1}", indent, MyKey.KybrdIdx_QWERTY), Debug_EditorPB);

				MyDebug.DPrint(Global.sprintf(
				   "{0}   MyKey.KybrdIdx_Matrix              {1}", indent, MyKey.KybrdIdx_Matrix), Debug_EditorPB);

				MyDebug.DPrint(Global.sprintf(
				   "{0}   MyKey.KybrdIdx_Trig                {1}", indent, MyKey.KybrdIdx_Trig), Debug_EditorPB);

				MyDebug.DPrint(Global.sprintf(
				   "{0}   MyKey.KybrdIdx_Calc                {1}", indent, MyKey.KybrdIdx_Calc), Debug_EditorPB);

				MyDebug.DPrint(Global.sprintf(
				   "{0}   MyKey.KybrdIdx_Chem                {1}", indent, MyKey.KybrdIdx_Chem), Debug_EditorPB);
				MyDebug.DPrint(Global.sprintf(
				   "{0}   MyKey.KybrdIdx_Greek               {1}", indent, MyKey.KybrdIdx_Greek), Debug_EditorPB);

				MyDebug.DPrint(Global.sprintf(
				   "{0}   MyKey.KybrdIdx_Conv_0              {1}", indent, MyKey.KybrdIdx_Conv_0), Debug_EditorPB);

				MyDebug.DPrint(Global.sprintf(
				   "{0}   MyKey.KybrdIdx_Units_lg_0          {1}", indent, MyKey.KybrdIdx_Units_1), Debug_EditorPB);

				MyDebug.DPrint(Global.sprintf(
				   "{0}   MyKey.KybrdIdx_Arrow               {1}", indent, MyKey.KybrdIdx_Arrow), Debug_EditorPB);

				MyDebug.DPrint(Global.sprintf(
				   "{0}   MyKey.KybrdIdx_Sym                 {1}", indent, MyKey.KybrdIdx_Sym), Debug_EditorPB);
				MyDebug.DPrint(Global.sprintf(
				   "{0}   MyKey.KybrdIdx_SetEquality         {1}", indent, MyKey.KybrdIdx_SetEquality), Debug_EditorPB);
				MyDebug.DPrint(Global.sprintf(
				   "{0}   MyKey.KybrdIdx_SymSimple           {1}", indent, MyKey.KybrdIdx_SymSimple), Debug_EditorPB);
				MyDebug.DPrint(Global.sprintf(
				   "{0}   MyKey.KybrdIdx_Predictive          {1}", indent, MyKey.KybrdIdx_Predictive), Debug_EditorPB);

				MyDebug.DPrint(Global.sprintf(
				   "{0}   MyKey.KybrdIdx_Greek1              {1}", indent, MyKey.KybrdIdx_Greek1), Debug_EditorPB);

				MyDebug.DPrint(Global.sprintf(
				   "{0}   MyKey.KybrdIdx_UnitsStandardVolume {1}", indent, MyKey.KybrdIdx_UnitsStandardVolume), Debug_EditorPB);

				MyDebug.DPrint(Global.sprintf(
				   "{0}   MyKey.KybrdIdx_UnitsMetric         {1}", indent, MyKey.KybrdIdx_UnitsMetric), Debug_EditorPB);

				MyDebug.DPrint(Global.sprintf(
				   "{0}   MyKey.KybrdIdx_UnitsMetricVolume   {1}", indent, MyKey.KybrdIdx_UnitsMetricVolume), Debug_EditorPB);
			}
			public override void SetKeyboard(string indent, bool on_off)
			{ // MO_Layout Keyboard
				// Most traces in this method are printed only when APP.Debug_Keyboards is set.
				bool dbg_dump = APP.Debug_Keyboards;
				if (APP.CurrentKeyboard != null && dbg_dump) MyDebug.DPrint(Global.sprintf(
				   "{0} {1}", indent, Dynamics.NamedPtr(APP.CurrentKeyboard), getKeyboardName(APP.CurrentKeyboard.myWhich)), Debug_EditorPB);

				// Stays 1.0 unless the keyboard is wider than the panel; for example, panel_w 600
				// and kb_nat_w 800 give 0.75.
				float shrinkScreenToFitMul = 1.0f;
				// Becomes the keyboard panel's top y and later the editor's new height; if
				// CurrentKeyboard is null it stays 0, so the on branch below sets the page heights
				// to 0.
				int use_y = 0;

				if (on_off == false)
				{
					// A saved height is restored only when it is positive; the off branch below
					// sets the height again, to the content panel's height.
					if (saved_EditorPB_H > 0)
					{
						_myEditorPB.set_H(saved_EditorPB_H);
					}
					//IMPORTANT (the band passeedthrough is to pass the
					//               visiblity up the parent chain. Like when a
					//               group becomes visible, its parent panel should
					//               become visible too! )
					if (_myKeyboardPnl.isVisible() == true)
						_myKeyboardPnl.setVisible(indent, false);
					else
						return;
				}
				else
				{
					if (APP.CurrentKeyboard != null)
					{
						if (dbg_dump) APP.CurrentKeyboard.DumpAll(indent + "Before doing new kb: ", 0);

						// The keyboard spans the main panel minus the side button column, and 50
						// less on an iOS phone.
						int panel_w = (_myMainPnl.myW - _mySideButPnl.myW);
						if (APP.isIOS && APP.isPhone)
							panel_w -= 50;

						// Height below the header, from which the keyboard height is taken to find
						// its top edge.
						int panel_h = (_myMainPnl.myH - _myHeaderPnl.myH);

						// Resets the pinch scale to 0 before the layout pass below.
						APP.CurrentKeyboard.SetPinchScaleReturn(indent, 0.0f);
						long timeS = MyClk.CurrentRunTime();
						// DoingKeyboardCalc is held true only while setMyVS runs, and BeenCalced
						// is then marked for this keyboard.
						APP.DoingKeyboardCalc = true;
						bool calc_vert = false;
						calc_vert = true;
						_myKeyboardPB.setMyVS(indent, APP.CurrentKeyboard, this, eDebug.Turn_Off, calc_vert);
						APP.DoingKeyboardCalc = false;
						APP.CurrentKeyboard.BeenCalced = true;
						string timeStr = MyClk.calcDeltaTime(ref timeS);

						int kb_nat_w = APP.CurrentKeyboard.ChildFirst().myWidth;
						if (dbg_dump) MyDebug.DPrint(Global.sprintf("{0}  panel_w {1} ", indent, panel_w), Debug_EditorPB);
						if (panel_w < kb_nat_w)
						{
							// Cast to float so the ratio is not truncated to 0 by integer
							// division.
							shrinkScreenToFitMul = panel_w / (float)kb_nat_w;
							if (dbg_dump) MyDebug.DPrint(Global.sprintf(
								"{0}  myRect.W: {1}    keyboard.myWidth: {2}", indent, panel_w, kb_nat_w), Debug_EditorPB);
						}
						int w = 0;
						int h = 0;
						w = panel_w;
						h = APP.CurrentKeyboard.getRowHeights(indent);
						int extraWidth = 0;
						// The keyboard view gets just the row height on Android (extraWidth is 0)
						// and 100 more on other platforms; the keyboard itself is sized to exactly
						// w by h.
						if (APP.isDrd)
						{
							((MyKeyboard)this._myKeyboardPB.myVS).Set_Height(indent, h + extraWidth);
						}
						else
							((MyKeyboard)this._myKeyboardPB.myVS).Set_Height(indent, h + 100);
						APP.CurrentKeyboard.setMyLoc(indent, new MyPoint(0, 0));

						APP.CurrentKeyboard.Set_Width(indent, w);
						APP.CurrentKeyboard.Set_Height(indent, h);

						// The top edge sits h above the bottom of the space below the header, then
						// moves up by a platform amount. For example, panel_h 900 and h 300 give
						// 600, and on Windows 500. The Android branch is tested first, and on
						// Android the isCrm subtraction adds to the phone or tablet one.
						use_y = panel_h - h;
						if (APP.isDrd == true)
						{
							if (APP.isPhone == true)
								use_y -= 40;
							else
								use_y -= (int)(SysConst.kDefLayout_Key_Width * 1.5f);
							if (APP.isCrm == true)
								use_y -= (int)(SysConst.kDefLayout_Key_Width * 0.75f);
						}
						else if (APP.isIOS == true)
						{
							if (APP.isPhone == true)
								use_y -= 10;
							else
								use_y -= 40;
						}
						else if (APP.isMAC == true)
						{
							use_y -= (int)(SysConst.kDefLayout_Key_Width * 0.75f);
						}
						else if (APP.isLnx == true)
						{
							// Strange ???
							use_y -= 100;
						}
						else if (APP.isWin == true)
						{
							// Strange ???
							use_y -= 100;
						}
						if (dbg_dump) MyDebug.DPrint(Global.sprintf("{0}{1} use y:  {2}    editorPnl_h: {3}    h: {4}   ",
							indent, getKeyboardName(APP.CurrentKeyboard.myWhich),
							use_y, panel_h, h), Debug_EditorPB);

						if (dbg_dump) MyDebug.DPrint(Global.sprintf(
							"{0} set keyboardPnl:  panel_w {1}", indent, panel_w), Debug_EditorPB);

						// The panel starts right of the side button column; the keyboard page box
						// inside it is placed at 0,0 with the same size, set without a
						// recalculation.
						_myKeyboardPnl.myRect = new MyRectangle(_mySideButPnl.myW, use_y, panel_w, h);
						if (dbg_dump) MyDebug.DPrint(Global.sprintf(
							"{0} set keyboardPnl: {1}", indent, _myKeyboardPnl.myRect.ToString()), Debug_EditorPB);

						_myKeyboardPB.myRect_noCalc = new MyRectangle(0, 0, panel_w, h);

						_myKeyboardPnl.setVisible(indent, true);
						bool doing_special_row_kb = false;
						// Trig, Chem, Chem2 and Calc keyboards replay their lastKey click to build
						// their special rows, and those keyboards skip the fixed-size relayout
						// below.
						if (APP.CurrentKeyboard.myWhich == MyKey.KybrdIdx_Trig)
						{
							MyKey.TrigFuncKey_Clicked(APP.CurrentKeyboard.lastKey); //for special trig keyboards.
							doing_special_row_kb = true;

						}
						if (APP.CurrentKeyboard.myWhich == MyKey.KybrdIdx_Chem)
						{
							MyKey.periodicKey_Clicked(APP.CurrentKeyboard.lastKey);
							doing_special_row_kb = true;

						}
						if (APP.CurrentKeyboard.myWhich == MyKey.KybrdIdx_Chem2)
						{
							MyKey.periodicKey_Clicked(APP.CurrentKeyboard.lastKey);
							doing_special_row_kb = true;

						}
						if (APP.CurrentKeyboard.myWhich == MyKey.KybrdIdx_Calc)
						{
							MyKey.CalcEntityKey_Clicked(APP.CurrentKeyboard.lastKey);
							doing_special_row_kb = true;

						}
						if (doing_special_row_kb == false)
						{
							if (dbg_dump) _myKeyboardPB.myVS.DumpAll(indent + "Before fixed sizes: ", 0);
							// Other keyboards get every key fixed to the panel width and are then
							// laid out again, with DoingKeyboardCalc held true around the
							// recalculation.
							APP.CurrentKeyboard.KB_SetFixedSizesAll(indent, w, 0);
							APP.DoingKeyboardCalc = true;
							APP.CurrentKeyboard.Re_CalcSizeLayout(indent);
							APP.DoingKeyboardCalc = false;
						}
						// Row centering runs only when the page box's view is a MyKeyboard.
						if (this._myKeyboardPB.myVS is MyKeyboard) //Center the content.
							((MyKeyboard)this._myKeyboardPB.myVS).centerRows(indent);

						if (dbg_dump)APP.CurrentKeyboard.DumpAll(indent + "kb-clicked: ", 0);
					}
				}

				bool refresh_things_needed = true;

				if (on_off)
				{
					// The editor takes exactly the space above the keyboard panel, so its height
					// equals the panel's top y.
					int newH = use_y;
					if (dbg_dump) MyDebug.DPrint(Global.sprintf(
						"{0}{1} newH y:  {2}    this.myRect.H: {3}   _myKeyboardPnl.myH: {4}    _myHeaderPnl.myH: {5}",
						indent, NamedPtr, newH, myRect.H, _myKeyboardPnl.myH, _myHeaderPnl.myH), Debug_EditorPB);

					// IOS is so annoying sometime!!!!
					if (APP.isIOS == false)
					{
						// On iOS the editor page box height is left unchanged.
						_myEditorPB.set_H(newH, refresh_things_needed);
					}
					_myKeyboardPnl.myBackColor = SysConst.kKeyboard_BackColor;
					_myKeyboardPB.myBackColor = SysConst.kKeyboard_BackColor;

					MyForEach<MyBase> theForEach = new MyForEach<MyBase>(
					_myEditorPB.myVS.ChildListToArray());
					while (theForEach.inRange)
					{
						MyBase mb = theForEach.current;
						MyRectangle orgRect = mb.myRect_RO;

						// Saves each page's rect before its height is forced, so the off branch
						// can restore it with PopRect.
						mb.PushRect(indent);

						int windowBorder = 0;
									mb.Set_fixed_Height(indent, (newH) - windowBorder);
									mb.Set_Height     (indent, (newH) - windowBorder);

						if (dbg_dump) MyDebug.DPrint(Global.sprintf(
							"{0} mb: {1}        newH-windowBorder:  {2}", indent, mb.namedPtr, (newH - windowBorder)), Debug_EditorPB);
						if (dbg_dump) MyDebug.DPrint(Global.sprintf(
							"{0} orgRect: {1}        page:  {2}", indent, orgRect.ToString(), mb.namedPtr_rect), Debug_EditorPB);
						theForEach.next();
					}
					_myKeyboardPnl.setVisible(indent, true);

					if (dbg_dump) MyDebug.DPrint(Global.sprintf("{0} editor.myH:  {1}", indent, _myEditorPB.myH), Debug_EditorPB);
					if (dbg_dump) MyDebug.DPrint(Global.sprintf(
						"{0}  :  {1}   H: {2}", indent, _myKeyboardPnl.myY, _myKeyboardPnl.myH), Debug_EditorPB);
					if (dbg_dump) MyDebug.DPrint(Global.sprintf(
						"{0}  APP.CurrentKeyboard.myHeight:  {1}", indent, APP.CurrentKeyboard.myHeight), Debug_EditorPB);

					refreshMe(indent);
					// On Mac the keyboard panel is raised above the other panels for the modal.
					if (APP.isMAC)
					{	//Needed for the modal.
						_myKeyboardPnl.bringToFront(indent);
					}
				}
				else
				{
					// Hiding gives the editor back the full content panel height, and each page
					// gets the rect saved when the keyboard was shown.
					_myEditorPB.set_H(this._myContentPnl.myH, refresh_things_needed);
					MyForEach<MyBase> theForEach = new MyForEach<MyBase>(
					_myEditorPB.myVS.ChildListToArray());
					while (theForEach.inRange)
					{
						MyBase mb = theForEach.current;
						MyRectangle orgRect = mb.myRect_RO;
						mb.PopRect(indent);
						if (dbg_dump) MyDebug.DPrint(Global.sprintf(
							"{0} orgRect: {1}        page:  {2}", indent, orgRect.ToString(), mb.namedPtr_rect), Debug_EditorPB);
						theForEach.next();
					}
					// Refreshes only if the panel is still visible at this point, then relays out
					// the editor's view without changing x and y positions.
					if (_myKeyboardPnl.isVisible() == true)
					{
						_myKeyboardPnl.setVisible(indent, false);
						refreshMe(indent);
					}

					_myEditorPB.myVS.CalcSizeLayout_skip_XYs(indent, eDebug.Turn_Off);
				}
			}
			/// <summary>
			/// The setter also prints where it was called from, passing Debug_EditorPB as the print
			/// flag.
			/// </summary>
			public static int SavedKeyboard_y { get { return ___SavedKeyboard_y; }
				set {
					___SavedKeyboard_y = value;
					MyDebug.DPrint_whereFrom(Global.sprintf(
						"Setting too: {0}", value), Debug_EditorPB);
				}
			}
			/// <summary>
			/// The wheel delta goes to the topmost page's log window; if there is no page, null is
			/// passed.
			/// </summary>
			public override void doScrollWheel(string indent, int delta)
			{ //MO_MouseWheel
				// Throw it to the topmost page.
				MyView_Stk.doScrollPage_vert(indent, delta, APP.getTopmostMyPage()?.Get_myLogDiagWin());
			}

			/// <summary>
			/// Scrolls from the selection's saved start row, up or down as given by doing_up.
			/// </summary>
			public static void doScrollWheelSelectRect(string indent, int delta, bool doing_up)
			{ //MO_Advisor Scrolling
				MyBase SelectionRect_startRow = APP.SelectionRect_SavedStartRow;
				MyView_Stk.doScrollPage_SelectRect(indent, delta, SelectionRect_startRow,
					APP.getTopmostMyPage()?.Get_myLogDiagWin(), doing_up);
			}
			/// <summary>
			/// Takes the cloud connection state for a null user argument and passes it to
			/// doConnected; alternate is not used.
			/// </summary>
			public override void doReopenStuff(string indent, bool alternate)
			{
				bool is_logged_on = TMA_Cloud.xCloud.isConnected_User(null);
				doConnected(indent, is_logged_on);
			}

			/// <summary>
			/// Closes the editor form through MyForms.CloseForm_DoPop.
			/// </summary>
			public static void cancelBut(string indent)
			{
				MyDebug.DPrint(Global.sprintf(
				   "Editor button clicked: "), Debug_EditorPB);
				//Popped into place by doModeless_PopTransition
				MyForms.CloseForm_DoPop(MyForms.eForms.eForm_Editor);
			}
			public static void PN_Clk__mainPnl(string indent)
			{ //EMPTY_FUNC: Click event does nothing.

			}
			public static void PN_Clk__iconWait(string indent)
			{ //EMPTY_FUNC: Click event does nothing.

			}
			/// <summary>
			/// The keyboard is hidden first so the editor pages get their saved rects back before
			/// the back navigation.
			/// </summary>
			public static void BT_Clk__backBut(string indent)
			{
				_this_.SetKeyboard(indent, false);
				MyForms.doBackButton(indent, _this_.theType);
			}
			public static void PN_Clk__waitPnl(string indent)
			{ //EMPTY_FUNC: Click event does nothing.

			}
			public static void PN_Clk__msgIcon(string indent)
			{ //EMPTY_FUNC: Click event does nothing.

			}
			public static void PN_Clk__msgPnl(string indent)
			{ //EMPTY_FUNC: Click event does nothing.
			}
			public static void BT_Clk__connectedBut(string indent)
			{
				_this_.SetKeyboard(indent, false);
				// Uses a new indent from MyDebug.GetIndent() rather than the one passed in.
				MyForms.doConnectedButton(MyDebug.GetIndent(), _this_.theType);
			}

			public static void BT_Clk__hamburgerBut(string indent)
			{
				// Unlike the other handlers, this one hides the keyboard after the hamburger
				// action rather than before it.
				MyForms.doHamburgerButton(indent, _this_.theType);
				_this_.SetKeyboard(indent, false);
			}
			public static void BT_Clk__tabsBut(string indent)
			{
				MyDebug.DPrint(Global.sprintf("{0} clicked ", indent), Debug_EditorPB);
				// Stops when pageCk fails; otherwise the cursor is turned off and the selections
				// are cleared before the tabs work is queued behind a do-nothing delay.
				if (pageCk(indent) == false) return;
				APP.TurnCurrentCursorOff(indent);
				APP.ClearSelections(indent);
				APP.addDoNothingDelay(indent); //Don't know why the delay needed
				APP.addMyToDo(indent, APP.eToDo.eTabs);
			}
			public static void BT_Clk__openPickerBut(string indent)
			{
				_this_.SetKeyboard(indent, false);
				MyForms.doOpenFilePicker(_this_.theType);
			}
			public static bool BT_Clk__rowColorsBut(string indent)
			{
				_this_.SetKeyboard(indent, false);
				// Returns early only when pageCk fails and CheckHavePermission returns true; in
				// all other cases the row colors action runs. The method always returns false.
				if (pageCk(indent) == false && /* PG_EQ */ CheckHavePermission(indent, false))
				return false;
				Button_RowColors(indent);
				return false;
			}
			public static bool BT_Clk__cellColorsBut(string indent)
			{
				_this_.SetKeyboard(indent, false);
				// Same guard as the row colors button; always returns false.
				if (pageCk(indent) == false && /* PG_EQ */ CheckHavePermission(indent, false))
				return false;
				Button_CellColors(indent);
				return false;
			}
			public static bool BT_Clk__fontColorsBut(string indent)
			{
				_this_.SetKeyboard(indent, false);
				// Same guard as the row colors button; always returns false.
				if (pageCk(indent) == false && /* PG_EQ */ CheckHavePermission(indent, false))
				return false;
				Button_FontColors(indent);
				return false;
			}
			public static bool BT_Clk__shapesBut(string indent)
			{
				// Same guard as the row colors button, but the keyboard is left as it is.
				if (pageCk(indent) == false && /* PG_EQ */ CheckHavePermission(indent, false))
				return false;
				Button_NoteShapes(indent);
				return false;
			}
			public static bool BT_Clk__lineShapeBut(string indent)
			{

				// Same guard as the shapes button, then APP.m_NoteLine_1 runs; always returns
				// false.
				if (pageCk(indent) == false && /* PG_EQ */ CheckHavePermission(indent, false))
				return false;
				APP.m_NoteLine_1(indent);
				return false;
			}
			public static void BT_Clk__contactsBut(string indent)
			{
				// Passes the form instance itself rather than its type.
				MyForms.doContactsButton(MyDebug.GetIndent(), _this_);
			}
			public static void BT_Clk__pdfBut(string indent)
			{
				// The keyboard is hidden only after pageCk succeeds.
				if (pageCk(indent) == false) return;
				_this_.SetKeyboard(indent, false);
				Button_Pdf(indent);
			}
			public static void BT_Clk__cameraBut(string indent)
			{
				if (pageCk(indent) == false) return;
				_this_.SetKeyboard(indent, false);
				MyPage topp = APP.getTopmostMyPage();
				// The PNG name comes from the topmost page and is placed in the documents Pngs
				// folder. The capture is also put on the clipboard, and the result message depends
				// on whether the file exists afterwards.
				topp.getFilename(indent, out string fName, out string fullPngPath, ".png");
				string picLoc1 = System.IO.Path.Combine(
					MyFileSystem.kTMA_MyDocs_Path__Pngs, fName);
				MyForms.Form_BugReport.CaptureScreenShot(indent, picLoc1);

				Global.Set_SysClipboard_file(indent, picLoc1);
				string directory = MyFileSystem.getMyDocs_topName() + SysConst.kSeparatorStr + "ScreenShot";
				string about_clipboard = "";
				// The clipboard sentence is added only when isWin is set and isLnx is not.
				if (APP.isWin && !APP.isLnx)
					about_clipboard = "And on the clipboard for paste into a text or email.";
				if (MyFileSystem.MyFileExists(indent, picLoc1))
					APP.SendMsgBox_OK(indent, fName, "has been saved in", directory, about_clipboard);
				else
					APP.SendMsgBox_OK(indent, "File was not saved", "Please send Bug Report");
			}
			public static void BT_Clk__deleteBut(string indent)
			{
				// Same guard as the row colors button; returns before deleting only when pageCk
				// fails and CheckHavePermission returns true.
				if (pageCk(indent) == false && /* PG_EQ */ CheckHavePermission(indent, false))
				return;
				Button_DelSel(indent);
			}
			public static void BT_Clk__delDeleteBut(string indent)
			{
				// Same guard as the delete button, then Button_DelDelSel runs.
				if (pageCk(indent) == false && /* PG_EQ */ CheckHavePermission(indent, false))
				return;
				Button_DelDelSel(indent);
			}
			public static void BT_Clk__matrixBut(string indent)
			{
				// Same guard as the row colors button. The top and bottom selection rect is
				// cleared and the op menu is opened for the matrix reason; only if it opens does
				// the drag state become NeedTarget with an op_menu drag.
				if (pageCk(indent) == false && /* PG_EQ */ CheckHavePermission(indent, false)) return;
				APP.clrSelRect_TopBottom(indent);
				MyOp.DD__setOpMenuReason(indent, MyOp.eOMReason.matrix);
				if (APP.DD__OpMenu_Open(indent, null) == true)
				{
					APP.DD__setState(indent, APP.eDD__State.NeedTarget);
					APP.DD__setStateDraggable(indent, APP.eDD__StateDraggable.op_menu);
				}
			}

			public static void BT_Clk__cascadeBut(string indent)
			{
				// Same sequence as the tabs button, but the queued item is the cascade one.
				MyDebug.DPrint(Global.sprintf("{0} clicked ", indent), Debug_EditorPB);
				if (pageCk(indent) == false) return;
				APP.TurnCurrentCursorOff(indent);
				APP.ClearSelections(indent);
				APP.addDoNothingDelay(indent); //Don't know why the delay needed
				APP.addMyToDo(indent, APP.eToDo.eCascade);
			}
		}
	}
}
