/*
 * Runs the settings form. It lays out a panel of keyboard check boxes and a general options panel,
 * handles arrow, Tab and toggle keys, and stores which boxes are checked. FixLayoutOrder fetches
 * the controls, fills the navigation list and sets captions. InitDiag sizes the form, restores the
 * check states from the stored list and applies the connection state. Clicking a keyboard or
 * option box queues an eSaveSettings task, and SaveSettings_Sync rewrites the stored list from the
 * static isCkd_ properties, using an encoding that restoreSettings_Sync must read back the same
 * way.
 */
using System;
using static FenvaTra.SysConst;
using static DebugStuff.Global;
using static FenvaTra.MyColors;
using TMA_Cloud;
using static DebugStuff.MyDebug;
using static FenvaTra.APP;
using System.Media;
using FenvaTra;


namespace FenvaTra
{
    public partial class MyForms
    {
        public partial class Form_Settings : MyFormType
        {
            /// <summary>
            /// While this stays null, isCkd_KybrdMatrix reports false.
            /// </summary>
            public static MyControl_Button _myKybrdMatrix = null;

            public static bool isCkd_AutoKeyb
            {
                // Reports false while the box has not been created, so SaveSettings_Sync treats a
                // missing auto keyboard box as unchecked and leaves its name out of the list.
                get { if (_myAutoKeyb == null) return false; return _myAutoKeyb.checkState; }
            }
            public static bool isCkd_HasKeyboard
            {
                get { if (_mySelectionRect == null) return false; return _mySelectionRect.checkState; }
            }
            public static bool isCkd_isChromeBook    
            {
                get { if (_mySelectionRect == null) return false; return _mySelectionRect.checkState; }
            }
            public static bool isCkd_SelectionRect
            {
                get { return false; }
            }

            public override void FixLayoutOrder(string indent)
            {
                // Debug trace of the form name, indented by the caller's prefix.
                DPrint(sprintf("{0}{1} ", indent, Name));
                // The hamburger and file picker buttons get tool tips; the touch behavior message
                // starts blank until CalcFormSizes gives it the Settings text and a width.
                _myHamburgerBut = addButtonToHeader(indent, hamburgerBut(), kTT_Hamburger);
                homeBut().setVisible(indent, false);
                _myOpenPickerBut = addButtonToHeader(indent, openPickerBut(), kTT_FilePicker, onToolTip_state);
                _myTouchBehaviorMsg = addButtonToHeader(indent, touchBehaviorBut(), "");
                keyboardBut().setVisible(indent, false);

                // CalcFormSizes dereferences these fields without null checks, so it depends on
                // this method having assigned them.
                _mySettingsLbl = settingsLbl();
                _myButtonPnl = buttonPnl();
                _myResetBut = resetBut();
                _mySaveBut = saveBut();

                _myKeyboardsPnl = keyboardsPnl();
                _myKeyboardsLbl = kybrdLbl();

                //  build choice list...
                if (_myKybrdqwerty != null)
                    { addCheckBox(indent, _myKybrdqwerty); Nav_controlList.Add(_myKybrdqwerty); }
                // Conversion, units and physics boxes are hidden and never added to
                // Nav_controlList, so Tab and the arrow keys in ProcessKey skip them.
                _myKybrdConv_Vol?.setVisible(indent, false);
                _myKybrdConv_Dist?.setVisible(indent, false);
                _myKybrdUnits?.setVisible(indent, false);
                _myKybrdPhys_1?.setVisible(indent, false);
                _myKybrdPhys_2?.setVisible(indent, false);
                if (_myKybrdTrig != null)
                    { addCheckBox(indent, _myKybrdTrig); Nav_controlList.Add(_myKybrdTrig);}
                if (_myKybrdCalc != null)
                    { addCheckBox(indent, _myKybrdCalc); Nav_controlList.Add(_myKybrdCalc); }
                if (_myKybrdChem != null)
                    { addCheckBox(indent, _myKybrdChem); Nav_controlList.Add(_myKybrdChem); }
                if (_myKybrdArrows != null)
                    { addCheckBox(indent, _myKybrdArrows); Nav_controlList.Add(_myKybrdArrows); }
                if (_myKybrdGreek != null)
                    { addCheckBox(indent, _myKybrdGreek); Nav_controlList.Add(_myKybrdGreek); }
                if (_myKybrdSymbols != null)
                    { addCheckBox(indent, _myKybrdSymbols); Nav_controlList.Add(_myKybrdSymbols); }
                if (_myKybrdSetEquality != null)
                    { addCheckBox(indent, _myKybrdSetEquality); Nav_controlList.Add(_myKybrdSetEquality); }
                // Navigation order is the order of the Add calls: qwerty, trig, calculus,
                // chemistry, arrows, Greek, symbols, set equality, then Disable Tool Tips and the
                // auto keyboard box.
                Nav_controlList.Add(_myDisableToolTips);
                Nav_controlList.Add(_myAutoKeyb);
                kybrdMatrix().setVisible(indent, false);
                audioTipsCB().setVisible(indent, false);

                _myGeneralPnl = generalPnl();
                _myGeneralLbl = generalLbl();
                _mySelectionRect = selectRectCB();
                _mySelectionRect.setVisible(indent, false);            
                insertTipsCB().setVisible(indent, false);
                _myGeneralLbl.setVisible(indent, false);

                // The settings font size is applied to hidden boxes as well as shown ones.
                _myKybrdUnits?.myVS?.SetChildren_FontSize(indent, kDef_Settings_FontSize);
                _myKybrdConv_Dist?.myVS?.SetChildren_FontSize(indent, kDef_Settings_FontSize);
                _myKybrdConv_Vol?.myVS?.SetChildren_FontSize(indent, kDef_Settings_FontSize);
                _myKybrdPhys_1?.myVS?.SetChildren_FontSize(indent, kDef_Settings_FontSize);
                _myKybrdPhys_2?.myVS?.SetChildren_FontSize(indent, kDef_Settings_FontSize);
                _myKybrdqwerty?.myVS?.SetChildren_FontSize(indent, kDef_Settings_FontSize);
                _myKybrdArrows?.myVS?.SetChildren_FontSize(indent, kDef_Settings_FontSize);
                _myKybrdGreek?.myVS?.SetChildren_FontSize(indent, kDef_Settings_FontSize);
                _myKybrdChem?.myVS?.SetChildren_FontSize(indent, kDef_Settings_FontSize);
                _myKybrdSymbols?.myVS?.SetChildren_FontSize(indent, kDef_Settings_FontSize);
                _myKybrdSetEquality?.myVS?.SetChildren_FontSize(indent, kDef_Settings_FontSize);
                _myDisableToolTips?.myVS?.SetChildren_FontSize(indent, kDef_Settings_FontSize);
                _myKybrdTrig?.myVS?.SetChildren_FontSize(indent, kDef_Settings_FontSize);
                _myKybrdCalc?.myVS?.SetChildren_FontSize(indent, kDef_Settings_FontSize);

                // Several captions reuse the same Ele__ names that SaveSettings_Sync writes to the
                // stored list; the rest are literal text.
                _myKybrdUnits.myText = Ele__KybrdUnits;
                _myKybrdConv_Dist.myText = "Distance Conversions";
                _myKybrdConv_Vol.myText = "Volume Conversions";
                _myKybrdPhys_1.myText = "Physics 1";
                _myKybrdPhys_2.myText = "Physics 2";
                _myKybrdqwerty.myText = Ele__Kybrdqwerty;
                _myKybrdArrows.myText = Ele__KybrdArrows;
                _myKybrdGreek.myText = Ele__KybrdGreek;
                _myKybrdChem.myText = "Chemistry";
                _myKybrdSymbols.myText = Ele__KybrdSymbols;
                _myKybrdSetEquality.myText = Ele__KybrdSetEquality;
                _myDisableToolTips.myText = "Disable Tool Tips";
                _myKybrdTrig.myText = Ele__KybrdTrig;
                _myKybrdCalc.myText = "Calculus";

                _myResetBut.myToolTip = "Reset to default settings";

                _myKeyboardsLbl.myText = "Keyboards";
                _mySaveBut.myText = "Save";
                _myResetBut.myText = "Defaults";
                _myAutoKeyb.myText = "Open Kbrd on Edit";
                _mySelectionRect.myText = "Selection Rect Handles";
                // The back color is derived from the content panel color minus a fixed adjustment.
                _myAutoKeyb.myBackColor = kContentPnl_BackColor - kMac_Adjust_BackColor; ;
                // The title, button panel, Save and Defaults controls stay hidden, so storing
                // settings from this form goes through the eSaveSettings tasks that the check box
                // click handlers queue.
                _mySettingsLbl.setVisible(indent, false);
                _myButtonPnl.setVisible(indent, false);
                _mySaveBut.setVisible(indent, false);
                _myResetBut.setVisible(indent, false);

                // On this platform flag the keyboard panel and picture box get fixed rectangles at
                // the origin, 2500 square and 3500 square.
                if (isDrd)
                {
                    _myKeyboardPnl.myRect = new MyRectangle(0, 0, 2500, 2500);
                    _myKeyboardPB.myRect = new MyRectangle(0, 0, 3500, 3500);
                }

                // Runs last, after every control field above has been assigned.
                loadCommonControlPtrs(indent, null, true);     
                return;
            }

            public override void doConnected(string indent, bool connected)
            {
                // Adds nothing to the shared base handling of the connection state.
                doConnectedBase(indent, connected);
            }

            public override bool HasForcedLayout(out bool forceToPortrait, out bool forceToLandscape)
            {  return defaultForcedLayout(out forceToPortrait, out forceToLandscape); }
            public override void InitDiag(string indent)
            {
                try {
                    DPrint(sprintf("{0}{1}", indent, Dynamics.NamedPtr_rect(this)));
                    // Layout is computed before the check states are restored, and the connection
                    // state is applied last. Any exception is dumped and swallowed, so a failure
                    // partway leaves the form only partly initialized.
                    CalcFormSizes(indent, 0);
                    restoreSettings_Sync(indent);
                    doConnected(indent, xCloud.isConnected_User(null));
                    DPrint(sprintf("{0}{1} Done", indent, Dynamics.NamedPtr_rect(this)));
                } catch (Exception ex)
                {
                    DumpException(ex, "");
                }
            }
            public override void CalcFormSizes(string indent, int y_offset = 0)
            {
                // Header and message panels are set up before the header buttons' positions are
                // read below.
                SetupMsgAndHdrPnls(indent, false);

                // The message fills the gap between the file picker's right edge and the connected
                // button, or the tips button on Mac and Windows; with the picker ending at 120 and
                // the button at 620, the width passed is 500.
                int rx = connectedBut().myX;
                if ((isMAC) || (isWin))
                    rx = tipsBut().myX;
                setTouchBehaviorMsg(indent, _myTouchBehaviorMsg, "Settings", rx - openPickerBut().myRight); 

                _myKeyboardsPnl.myBackColor = kContentPnl_BackColor;
                _myKeyboardsLbl.myBackColor = transparentOr(kTitle_BackColor);
                _myKeyboardsLbl.fontSize = kDef_Label_FontSize;

                _myGeneralPnl.myBackColor = kContentPnl_BackColor;
                _myGeneralLbl.myBackColor = transparentOr(kTitle_BackColor);
                _myGeneralLbl.fontSize = kDef_Label_FontSize;

                int x = kForms_LeftSideLabel_W, y, w, h;

                // The check box panel width is capped by the main panel width; a 600 cap on a 480
                // wide main panel yields 480.
                int checkboxX = kPanelMargin_X, checkboxY = kMargin_Y, checkboxW = Math.Min(kSettingsCheckBox_Pnl_W, _myMainPnl.mySize.Width);

                //  determine height needed to display everything
                int wantH = 0;
                // With a label height of 40, a margin of 10 and 13 buttons in kybrdList at 30
                // high, this gives 60 plus 13 times 40, which is 580, before the general panel is
                // added.
                wantH += kSettingsLabel_H + 2 * kMargin_Y;
                wantH += (kCheckListBut_H + kMargin_Y) * kybrdList.Count;
                // On phones the keyboard-based estimate is dropped in favor of the main panel
                // height below the header; in either case the general panel height plus 200 is
                // then added.
                if (isPhone)
                    wantH = _myMainPnl.myH - _myHeaderPnl.myH;
                wantH += _myGeneralPnl.myH + 200;
                setup_BorderedPnl_In_Panel(indent, checkboxW, wantH, _myNonKeyboardPnlBrdr, 
                    _myNonKeyboardPnl, _myContentPnl.mySize);
                _myNonKeyboardPnlBrdr.myBackColor = Black;

                // Later layout uses the size the bordered panel actually received, not wantH.
                h = _myNonKeyboardPnl.myH;
                w = _myNonKeyboardPnl.myW;

                y = checkboxY = kMargin_Y;
                // The keyboards panel is centered horizontally in the non-keyboard panel at the
                // top margin, and its label is centered across its top edge.
                _myKeyboardsPnl.myRect = MyFormType.centerControl_W(indent, new MySize(w, h), _myNonKeyboardPnl.mySize, y);
                _myKeyboardsLbl.myRect = MyFormType.centerControl_W(indent, new MySize(w, kSettingsLabel_H), _myKeyboardsPnl.mySize, 0);
                // With a panel 400 wide, buttons 300 wide and a panel margin of 8, the column
                // starts at 50 plus 8, which is 58.
                checkboxX = (w - kCheckListBut_W) / 2 + kPanelMargin_X; // centered in pnl
                checkboxY = _myKeyboardsLbl.myBot;
                int iy = 0;
                // Buttons stack directly under the label with no gap, each kCheckListBut_H below
                // the previous one, and each button's visual is pinned to that same height.
                foreach (MyControl_Button _btn in kybrdList)
                {
                    _btn.myRect = new MyRectangle(checkboxX, checkboxY, kCheckListBut_W, kCheckListBut_H);
                    _btn.getMyVS().Set_fixed_Height(indent, kCheckListBut_H);
                    checkboxY += kCheckListBut_H;
                    iy++;
                }
                // The height is the last stacked position plus one more button height and the
                // panel margin; a label ending at 40 with 13 buttons of 30 leaves checkboxY at
                // 430, so the height is 460 plus the margin.
                _myKeyboardsPnl.set_H(checkboxY + kCheckListBut_H + kPanelMargin_Y, false);

                // The general panel sits directly below the keyboards panel with the same x and
                // width; its height is three button rows, one kMargin_Y and two kPanelMargin_Y,
                // plus 300.
                x = _myKeyboardsPnl.myX;
                y = _myKeyboardsPnl.myBot;
                w = _myKeyboardsPnl.myW;
                h = 0;
                h += kCheckListBut_H; h += kMargin_Y;
                h += kCheckListBut_H; h += kPanelMargin_Y;
                h += kCheckListBut_H; h += kPanelMargin_Y;
                _myGeneralPnl.myRect = new MyRectangle(x, y, w, h + 300);

                checkboxX = kMargin_X; checkboxY = kMargin_Y;

                {
                    MySize sz;
                    sz = new MySize(kCheckListBut_W, kCheckListBut_H);
                    // The three option boxes are centered horizontally and stacked from kMargin_Y;
                    // with boxes 30 high and a margin of 10 they land at 10, 50 and 90.
                    _myAutoKeyb.myRect = MyFormType.centerControl_W(indent, sz, _myGeneralPnl.mySize, checkboxY);
                    checkboxY += sz.Height + kMargin_Y;
                    _myDisableToolTips.myRect = MyFormType.centerControl_W(indent, sz, _myGeneralPnl.mySize, checkboxY);
                    checkboxY += sz.Height + kMargin_Y;
                    _mySelectionRect.myRect = MyFormType.centerControl_W(indent, sz, _myGeneralPnl.mySize, checkboxY);
                    checkboxY += sz.Height + kMargin_Y;

                    // Only these two go through setupCheckBox here; the keyboard boxes went
                    // through addCheckBox in FixLayoutOrder.
                    setupCheckBox(indent, _myAutoKeyb);
                    setupCheckBox(indent, _mySelectionRect);

                    // The content panel is recalculated from its border's size, and the keyboard
                    // panel is stretched to that width but hidden on this form.
                    reCalc_ContentPnl(indent, _myContentPnlBrdr.myW, _myContentPnlBrdr.myH, -1);
                    _myKeyboardPnl.myRect = new MyRectangle(0, 0, _myContentPnlBrdr.myW, _myKeyboardPnl.myH);
                    _myKeyboardPnl.setVisible(indent, false);

                    if (isPhone)
                        _myKeyboardPnl.myBackColor = Black;
                    DumpForm(indent, this, false);
                }
            }

            public override void doScrollWheel(string indent, int delta)
            {

            }

            public override bool ProcessKey(string indent, MyToDo td)
            {
                eToDo Cmd = td._myToDo;
                DPrint(sprintf("{0}{1}      {2}", indent, NamedPtr, Cmd));

                switch (Cmd)
                {
                    case eToDo.eButton_Right:
                    case eToDo.eButton_Enter:
                    case eToDo.eButton_Space:
                        {
                            // A null selection breaks out without a refresh. Only a selected
                            // button is toggled and marked as the selected button; any other
                            // selected object just gets a refresh.
                            object _obj = _this_.Nav_getSelected_Object(indent);
                            if (_obj == null)
                                break;
                            if (_obj is MyControl_Button)
                            {
                                (_obj as MyControl_Button).toggleCheckState(indent);
                                APP.setSelected_Button(indent, (_obj as MyControl_Button).myVS);
                            }
                            _this_.refreshMe(indent);
                        }
                        break;
                    case eToDo.eButton_Tab_Shifted:
                    case eToDo.eButton_Up:
                        // Both moves walk Nav_controlList as it was filled in FixLayoutOrder.
                        _this_.Nav_selectPrev(indent);
                        _this_.refreshMe(indent);
                        break;
                    case eToDo.eButton_Tab:
                    case eToDo.eButton_Down:
                        _this_.Nav_selectNext(indent);
                        _this_.refreshMe(indent);
                        break;

                    case eToDo.eButton_Ctrl_M:
                        // Ctrl+M is the only key reported as handled; the toggle and navigation
                        // keys still return false.
                        doHamburgerButton(indent, eForms.eForm_Editor);
                        return true;
                    default:
                        break;
                }
                return false;
            }

            public override void doReopenStuff(string indent, bool alternate)
            {
                // The connection state is refreshed first, then the on-screen keyboard is turned
                // on when there is no hardware keyboard and off otherwise.
                doConnected(indent, xCloud.isConnected_User(null));
                if (!hasKeyboard)
                {
                    MyKeyboard.KeyboardOn(indent);
                }
                else
                {
                    Keyboard_Off(indent);
                }
            }

            public static bool isCkd_Kybrdqwerty
            {
                // Each of these reports false while its control is null; for a keyboard that means
                // SaveSettings_Sync lists it as turned off, and the next restore leaves it
                // unchecked.
                get { if (_myKybrdqwerty == null) return false; return _myKybrdqwerty.checkState; }
            }
            public static bool isCkd_KybrdConv_Dist
            {
                get { if (_myKybrdConv_Dist == null) return false; return _myKybrdConv_Dist.checkState; }
            }
            public static bool isCkd_KybrdConv_Vol
            {
                get { if (_myKybrdConv_Vol == null) return false; return _myKybrdConv_Vol.checkState; }
            }
            public static bool isCkd_KybrdPhys_1
            {
                get { if (_myKybrdPhys_1 == null) return false; return _myKybrdPhys_1.checkState; }
            }
            public static bool isCkd_KybrdPhys_2
            {
                get { if (_myKybrdPhys_2 == null) return false; return _myKybrdPhys_2.checkState; }
            }
            public static bool isCkd_KybrdUnits
            {
                get { if (_myKybrdUnits == null) return false; return _myKybrdUnits.checkState; }
            }
            public static bool isCkd_KybrdArrows
            {
                get { if (_myKybrdArrows == null) return false; return _myKybrdArrows.checkState; }
            }
            public static bool isCkd_KybrdMatrix
            {
                get { if (_myKybrdMatrix == null) return false; return _myKybrdMatrix.checkState; }
            }
            public static bool isCkd_KybrdCalc
            {
                get { if (_myKybrdCalc == null) return false; return _myKybrdCalc.checkState; }
            }
            public static bool isCkd_KybrdChem
            {
                get { if (_myKybrdChem == null) return false; return _myKybrdChem.checkState; }
            }
            public static bool isCkd_KybrdGreek
            {
                get { if (_myKybrdGreek == null) return false; return _myKybrdGreek.checkState; }
            }
            public static bool isCkd_KybrdSymbols
            {
                get { if (_myKybrdSymbols == null) return false; return _myKybrdSymbols.checkState; }
            }
            public static bool isCkd_KybrdSetEquality
            {
                get { if (_myKybrdSetEquality == null) return false; return _myKybrdSetEquality.checkState; }
            }
            public static bool isCkd_KybrdTrig
            {
                get { if (_myKybrdTrig == null) return false; return _myKybrdTrig.checkState; }
            }
            public static bool isCkd_DisableToolTips
            {
                get { if (_myDisableToolTips == null) return false; return _myDisableToolTips.checkState; }
            }

            /// <summary>
            /// Writes the keyboard list from scratch. A keyboard or DisableToolTips is added only
            /// when it is unchecked, while AutoKeyb and SelectionRect are added only when checked,
            /// and restoreSettings_Sync expects exactly this. Changing one side means changing the
            /// other.
            /// </summary>
            public static void SaveSettings_Sync(string indent)
            {
                // Clearing first means each call replaces the stored list instead of merging into
                // it.
                MyCntx.clrKeyboardsList(indent);
                if (!isCkd_Kybrdqwerty)
                    MyCntx.addEntryToSettings(indent, Ele__Kybrdqwerty);
                if (!isCkd_KybrdConv_Dist)
                    MyCntx.addEntryToSettings(indent, Ele__KybrdConv_Dist);
                if (!isCkd_KybrdConv_Vol)
                    MyCntx.addEntryToSettings(indent, Ele__KybrdConv_Vol);
                if (!isCkd_KybrdPhys_1)
                    MyCntx.addEntryToSettings(indent, Ele__KybrdPhys_1);
                if (!isCkd_KybrdPhys_2)
                    MyCntx.addEntryToSettings(indent, Ele__KybrdPhys_2);
                if (!isCkd_KybrdUnits)
                    MyCntx.addEntryToSettings(indent, Ele__KybrdUnits);
                if (!isCkd_KybrdArrows)
                    MyCntx.addEntryToSettings(indent, Ele__KybrdArrows);
                if (!isCkd_KybrdCalc)
                    MyCntx.addEntryToSettings(indent, Ele__KybrdCalc);
                if (!isCkd_KybrdChem)
                    MyCntx.addEntryToSettings(indent, Ele__KybrdChem);
                if (!isCkd_KybrdGreek)
                    MyCntx.addEntryToSettings(indent, Ele__KybrdGreek);
                if (!isCkd_KybrdSymbols)
                    MyCntx.addEntryToSettings(indent, Ele__KybrdSymbols);
                if (!isCkd_KybrdSetEquality)
                    MyCntx.addEntryToSettings(indent, Ele__KybrdSetEquality);
                if (!isCkd_KybrdTrig)
                    MyCntx.addEntryToSettings(indent, Ele__KybrdTrig);
                if (isCkd_AutoKeyb)
                    MyCntx.addEntryToSettings(indent, Ele__AutoKeyb);
                if (isCkd_SelectionRect)
                    MyCntx.addEntryToSettings(indent, Ele__SelectionRect);
                if (!isCkd_DisableToolTips)
                    MyCntx.addEntryToSettings(indent, Ele__DisableToolTips);
                // The rebuilt list is written through the context store only after every entry has
                // been added.
                MyCntx.SaveOrCreate_Context(indent, DateTime.MinValue);
                return;
            }
            public void dummy()
            {

            }
            /// <summary>
            /// Keyboards are stored inverted: the saved list names the keyboards the user turned
            /// off, so every keyboard flag starts true and a listed name clears it; DisableToolTips
            /// likewise. AutoKeyb and SelectionRect work the other way round, starting false and
            /// set true only when their name is present.
            /// </summary>
            public static void restoreSettings_Sync(string indent)
            {
                // When isValid rejects the list, the loop is skipped and the defaults stand: every
                // keyboard and Disable Tool Tips checked, auto keyboard and selection rect
                // unchecked.
                MyLinkedList<string> _keyboards = MyCntx.getKeyboardsList_fromXml(indent);
                bool f_Kybrdqwerty = true;
                bool f_KybrdConv_Dist = true;
                bool f_KybrdConv_Vol = true;
                bool f_KybrdPhys_1 = true;
                bool f_KybrdPhys_2 = true;
                bool f_KybrdUnits = true;
                bool f_KybrdArrows = true;
                bool f_KybrdCalc = true;
                bool f_KybrdChem = true;
                bool f_KybrdGreek = true;
                bool f_KybrdSymbols = true;
                bool f_KybrdSetEquality = true;
                bool f_KybrdTrig = true;
                bool f_AutoKeyb = false;
                // Like the keyboards, the disable tool tips box is saved by name when unchecked.
                bool f_DisableToolTips = true;
                bool f_SelectionRect = false;

                if (isValid(_keyboards))
                {
                    // For a list holding the Greek and auto keyboard names, f_KybrdGreek becomes
                    // false and f_AutoKeyb true while the other flags keep their defaults. Unknown
                    // names fall to default, and a repeated name only sets the same flag again.
                    foreach (string ptr in _keyboards)
                    {
                        DPrint(sprintf("{0}{1}", indent, ptr));
                        switch (ptr)
                        {
                            case Ele__Kybrdqwerty:
                                f_Kybrdqwerty = false;
                                break;
                            case Ele__KybrdConv_Dist:
                                f_KybrdConv_Dist = false;
                                break;
                            case Ele__KybrdConv_Vol:
                                f_KybrdConv_Vol = false;
                                break;
                            case Ele__KybrdPhys_1:
                                f_KybrdPhys_1 = false;
                                break;
                            case Ele__KybrdPhys_2:
                                f_KybrdPhys_2 = false;
                                break;
                            case Ele__KybrdUnits:
                                f_KybrdUnits = false;
                                break;
                            case Ele__KybrdArrows:
                                f_KybrdArrows = false;
                                break;
                            case Ele__KybrdCalc:
                                f_KybrdCalc = false;
                                break;
                            case Ele__KybrdChem:
                                f_KybrdChem = false;
                                break;
                            case Ele__KybrdGreek:
                                f_KybrdGreek = false;
                                break;
                            case Ele__KybrdSymbols:
                                f_KybrdSymbols = false;
                                break;
                            case Ele__KybrdSetEquality:
                                f_KybrdSetEquality = false;
                                break;
                            case Ele__KybrdTrig:
                                f_KybrdTrig = false;
                                break;
                            case Ele__SelectionRect:
                                f_SelectionRect = true;
                                break;
                            case Ele__AutoKeyb:
                                f_AutoKeyb = true;
                                break;
                            case Ele__DisableToolTips:
                                f_DisableToolTips = false;
                                break;
                            default:
                                break;
                        }
                    }
                }
                // States are applied only after the whole list is read, so the order of names in
                // the list has no effect.
                kybrdqwerty().setState(indent, f_Kybrdqwerty);
                kybrdConv_Dist().setState(indent, f_KybrdConv_Dist);
                kybrdConv_Vol().setState(indent, f_KybrdConv_Vol);
                kybrdPhys_1().setState(indent, f_KybrdPhys_1);
                kybrdPhys_2().setState(indent, f_KybrdPhys_2);
                kybrdUnits().setState(indent, f_KybrdUnits);
                kybrdArrows().setState(indent, f_KybrdArrows);
                kybrdCalc().setState(indent, f_KybrdCalc);
                kybrdChem().setState(indent, f_KybrdChem);
                kybrdGreek().setState(indent, f_KybrdGreek);
                kybrdSymbols().setState(indent, f_KybrdSymbols);
                kybrdSetEquality().setState(indent, f_KybrdSetEquality);
                kybrdTrig().setState(indent, f_KybrdTrig);
                autoKeybCB().setState(indent, f_AutoKeyb);
                disableToolTips().setState(indent, f_DisableToolTips);
                selectRectCB().setState(indent, f_SelectionRect);
            }
            public static void BT_Clk__saveBut(string indent)
            {
                addMyToDo(indent, eToDo.eSaveSettings);
            }
            public static void ResetSettings_Sync(string indent)
            {
                MyCntx.clrKeyboardsList(indent);
                SaveSettings_Sync(indent); 
            }
            public static void BT_Clk__helpBut(string indent)
            {
                // Help and the other navigation buttons act on the current form instance held in
                // _this_.
                doHelpButton(indent, _this_.theType);
            }
            public static void BT_Clk__resetBut(string indent)
            {
                addMyToDo(indent, eToDo.eResetSettings);
            }
            public static void PN_Clk__buttonPnl(string indent)
            {

            }
            public static void PN_Clk__mainPnl(string indent)
            {

            }
            public static void BT_Clk__backBut(string indent)
            {
                doBackButton(indent, _this_.theType);
            }
            public static void BT_Clk__audioTipsCB(string indent)
            {
            }
            public static void BT_Clk__insertTipsCB(string indent)
            {

            }
            public static void BT_Clk__panStayOnCB(string indent)
            {

            }
            public static void BT_Clk__homeBut(string indent)
            {
                // Opening the home page is queued with this form's type.
                addMyToDo(indent, eToDo.eOpenHomePage, _this_.theType);
            }
            public static void BT_Clk__openPickerBut(string indent)
            {
                doOpenFilePicker(_this_.theType);
            }
            public static void BT_Clk__connectedBut(string indent)
            {
                // Uses a fresh indent from GetIndent instead of the indent passed in.
                doConnectedButton(GetIndent(), _this_.theType);
            }
            public static void BT_Clk__hamburgerBut(string indent)
            {
                doHamburgerButton(indent, _this_.theType);
            }
            /// <summary>
            /// Each keyboard check box click queues eSaveSettings, so the stored list follows the
            /// new check state once the queued task runs.
            /// </summary>
            public static void BT_Clk__kybrdArrows(string indent)
            {
                addMyToDo(indent, eToDo.eSaveSettings);
            }
            public static void BT_Clk__kybrdConv_Dist(string indent)
            {
                addMyToDo(indent, eToDo.eSaveSettings);
            }
            public static void BT_Clk__kybrdConv_Vol(string indent)
            {
                addMyToDo(indent, eToDo.eSaveSettings);
            }
            public static void BT_Clk__kybrdPhys_1(string indent)
            {
                addMyToDo(indent, eToDo.eSaveSettings);
            }
            public static void BT_Clk__kybrdPhys_2(string indent)
            {
                addMyToDo(indent, eToDo.eSaveSettings);
            }
            public static void BT_Clk__kybrdUnits(string indent)
            {
                addMyToDo(indent, eToDo.eSaveSettings);
            }
            public static void BT_Clk__kybrdqwerty(string indent)
            {
                addMyToDo(indent, eToDo.eSaveSettings);
            }
            public static void BT_Clk__kybrdCalc(string indent)
            {
                addMyToDo(indent, eToDo.eSaveSettings);
            }
            public static void BT_Clk__kybrdChem(string indent)
            {
                addMyToDo(indent, eToDo.eSaveSettings);
            }
            public static void BT_Clk__kybrdGreek(string indent)
            {
                // Logs the Greek box state to the output before queuing the save.
                DPrint_Output(sprintf("{0} _myKybrdGreek.checkState:  {1}  ",
                                          indent, _myKybrdGreek.checkState));

                addMyToDo(indent, eToDo.eSaveSettings);
            }
            public static void BT_Clk__kybrdSymbols(string indent)
            {
                addMyToDo(indent, eToDo.eSaveSettings);
            }
            public static void BT_Clk__kybrdTrig(string indent)
            {
                addMyToDo(indent, eToDo.eSaveSettings);
            }
            public static void BT_Clk__autoKeybCB(string indent)
            {
                // The option boxes save the same way as the keyboard boxes.
                addMyToDo(indent, eToDo.eSaveSettings);
            }
            public static void BT_Clk__disableToolTips(string indent)
            {
                addMyToDo(indent, eToDo.eSaveSettings);
            }
            /// <summary>
            /// Clicks on these panels are accepted and ignored.
            /// </summary>
            public static void PN_Clk__headerPnl(string indent)
            {

            }
            public static void PN_Clk__generalPnl(string indent)
            {

            }
            public static void PN_Clk__contentPnl(string indent)
            {

            }
            public static void PN_Clk__iconPanel(string indent)
            {

            }

            /// <summary>
            /// Clicks on the keyboards panel itself are ignored; only the check boxes inside it
            /// queue saves.
            /// </summary>
            public static void PN_Clk__keyboardsPnl(string indent)
            {

            }
        }
    }
}
