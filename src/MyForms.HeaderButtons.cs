/*
 * Handles the header buttons shared by all forms (back, forward, menu, help, tips, recents,
 * connected, icon) and opens and closes forms on the single physical view. It also positions
 * tooltips and prints debug dumps. The methods share static state: ___Form_CurrentStack with its
 * cursor Form_CurrentStack_Index, the one physical view's Controls list, and APP's to-do queue.
 * Several actions are queued with APP.addMyToDo instead of being done at once, so a form may open
 * only after the current handler returns. Most handlers catch exceptions and log them with
 * DumpException_no_Assert, so a failing button does not propagate the error.
 */
using DebugStuff;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml.Linq;
using static FenvaTra.APP;
using static DebugStuff.Global;

namespace FenvaTra
{
    public partial class MyForms
    {

        /// <summary>
        /// Logs every control currently on the physical view with its position, between two
        /// separator lines. The caller attributes are passed through to DPrint, so the log shows
        /// the caller's location rather than this method's.
        /// </summary>
        public static void DumpArrays(string indent, [CallerMemberName] string m = "", [CallerFilePath] string s = "", [CallerLineNumber] int n = 0)
        {
            MyDebug.DPrint(sprintf("{0}     ------------------------------------------------------------------------", indent), false, m, s, n);
            if (MyView_Stk_Page.__THE_ONLY_PHYS_VIEW__.Controls.Count > 0)
            {
                int i = 0;
                foreach (Control entity in MyView_Stk_Page.__THE_ONLY_PHYS_VIEW__.Controls)
                {
                    // i is post-incremented, so the first control prints as TopLevel_VS[0].
                    MyDebug.DPrint(sprintf("{0}       physical  TopLevel_VS[{1}]: {2}", indent, i++, Dynamics.NamedPtr(entity)), false, m, s, n);
                }
            }
            MyDebug.DPrint(sprintf("{0}     ------------------------------------------------------------------------", indent), false, m, s, n);
        }
        public static void loadTopForm(string indent)
        {
            // The last entry of the stack is the form to show.
            MyFormType omft = ___Form_CurrentStack.Last();

            eForms form = eForms.eForm_Signin;
            // A null top entry falls back to the sign-in form.
            if (omft != null)
                form = omft.theType;

            MyDebug.DPrint_whereFrom(sprintf("{0} {1}   Form_CurrentStack: {2} ", indent, form, get_CurrentStack()));
            OpenFormForType(indent, form, 0);
        }
        /// <summary>
        /// Reads the owning form from the sender when it is a button or a label; any other sender
        /// leaves mft_ unassigned.
        /// </summary>
        public static void HandleCheckbox(object sender)
        {
            MyFormType mft_;
            if (sender is MyControl_Button)
            {
                mft_ = ((MyControl_Button)sender).myForm;
            }
            else if (sender is MyControl_Label)
            {
                mft_ = ((MyControl_Label)sender).myForm;
            }
        }
        /// <summary>
        /// Asserts that the form registered for this type is the very object being closed. Both
        /// names are logged first, with ?. so either side may be null, to make a mismatch readable.
        /// </summary>
        public static void validateSingleFormInstance(string indent, MyFormType formDialog, MyForms.eForms which)
        {
            MyFormType mf = getForm(which);
            if (mf != formDialog)
            {
                MyDebug.DPrint(sprintf("{0}removeThis {1}", indent, mf?.Name));
                MyDebug.DPrint(sprintf("{0}formDialog {1}", indent, formDialog?.Name));
                MyDebug.DoAssert(mf == formDialog, "The one to close should be the ONLY copy of the given form type");
            }
        }
        /// <summary>
        /// Does nothing for a null form. Marks the form closed, checks it is the only instance,
        /// resets the predictive and non-QWERTY display flags, and detaches it from the physical
        /// view.
        /// </summary>
        public static void CloseForm(string indent, MyFormType formDialog, bool dontDispose = false)
        {
            if (formDialog != null)
            {
                formDialog.setisOpen(indent, false);

                MyForms.eForms which = formDialog.theType;
                validateSingleFormInstance(indent, formDialog, which);
                // Only the waiting form loses its stack entry here; other forms keep theirs, and
                // CloseForm_DoPop pops the stack for them.
                if (formDialog.theType == eForms.eForm_Waiting)
                    remove_Form_CurStk(indent, formDialog);

                APP.DontDisplayPredictive = false;
                APP.DontDisplayNonQwerty = false;

                MyView_Stk_Page.__THE_ONLY_PHYS_VIEW__.Controls.Remove(formDialog);
            }
        }

        /// <summary>
        /// Same as the two-argument overload, with the picker in file-open mode.
        /// </summary>
        public static void doOpenFilePicker(eForms backForm)
        {
            doOpenFilePicker(backForm, Form_Picker.eDoing.eFileOpen);
        }
        /// <summary>
        /// Hides messages and the keyboard, clears any earlier selection for browsing modes, checks
        /// login, then sets the picker mode and opens it.
        /// </summary>
        public static void doOpenFilePicker(eForms backForm, Form_Picker.eDoing doing)
        {
            string indent = MyDebug.GetIndent();
            MyDebug.DPrint(sprintf("openPickerBut OpenForm"));
            TurnMsgs_Off_allForms(indent, true);
            APP.Keyboard_Off(indent);

            // Clearing the picked path and name here stops a file or folder picked earlier from
            // showing up as the result of this open.
            if (doing == Form_Picker.eDoing.eFolderList || doing == Form_Picker.eDoing.eFileOpen)
            {
                Form_Picker._myFilePicker.DevicePicked_file_path = "";
                Form_Picker._myFilePicker.DevicePicked_file_name = "";
            }

            // A user name that fails isValid blocks the picker with a message box.
            if (!APP.isValid(MyCntx.Current_Login.UserName))
            {
                APP.SendMsgBox_WaitForOK(indent, "Not logged in", "You must be logged in", "to access this page");
                return;
            }
            else if (!TMA_Cloud.xCloud.isConnected_User(null) && !Form_Signin.workingOffline)
            {
                APP.SendMsgBox_WaitForOK(indent, "Not Enabled here", "You must be logged in", "to access this page");
                return;
            }

            // The mode is set before OpenForm so the form opens in that mode.
            Form_Picker.setDoing(indent, doing);
            OpenForm(indent, Form_Picker._this_, 0);

            MyDebug.DPrint(sprintf("openPickerBut leaving  "));
        }
        /// <summary>
        /// Acts only while the cloud user is connected; otherwise the button does nothing.
        /// </summary>
        public static void doContactsButton(string indent, MyFormType _this_)
        {
            if (TMA_Cloud.xCloud.isConnected_User(null))
            {
                _this_.TurnMsg_On(indent, "Please Wait", "Opening Group Contacts page", false);

                // The do-nothing delay is queued ahead of the open-form request, so the register
                // form opens in a later queue step, after the wait message is set.
                APP.addDoNothingDelay(indent);
                APP.addMyToDo(indent, eToDo.eOpenForm, eForms.eForm_Register);
            }
        }
        /// <summary>
        /// Clears the selected button and closes the shared top tooltip menu.
        /// </summary>
        public static void doToolTip_Off(string indent)
        {
            MyDebug.DPrint(sprintf("{0} ", indent));

            APP.setSelected_Button(indent, null);
            APP.closeMenu(indent, APP.TopToolTip);
        }
        /// <summary>
        /// Shows button tip bt in the shared tooltip dialog near topLeft on the top form. It
        /// rebuilds the first menu item's view around bt, then places the dialog inside the form's
        /// bounds.
        /// </summary>
        public static void doToolTip_Top(string indent, MyPoint topLeft, MyButtonTip bt)
        {
            try
            {
                MyFormType _this_ = getTopInstance(indent);
                if (_this_ != null)
                {
                    MyDebug.DPrint(sprintf("{0} {1}", indent, _this_.NamedPtr));

                    MenuStruct menu = APP.TopToolTip;
                    // Without a dialog to host it, the tooltip is skipped.
                    if (menu.MenuList_TopDialog == null)
                    {
                        MyDebug.DPrint(sprintf("{0}menu.MenuList_TopDialog == null", indent));
                        return;
                    }

                    int movel = APP.notchSize;
                    int movet = 0;

                    int margh = 10;
                    // The tooltip uses only the first menu item, so MenuList must hold at least
                    // one.
                    MyMenuItem mmi = menu.MenuList.First();
                    MyDebug.DPrint(sprintf("{0} mmi.myVS.namedPtr: {1}", indent, mmi.myVS?.namedPtr));
                    // Resets the rectangle, children and fixed size before adding bt, so the
                    // layout is computed from bt alone with a vertical margin of 10.
                    mmi.myVS.myRect = new MyRectangle();
                    mmi.myVS.ClearList(indent);
                    mmi.myVS.Set_fixed_Size(indent, new MySize());
                    mmi.myVS.myMargins = new MySize(0, margh);
                    mmi.myVS.myAddChild(indent, bt);
                    mmi.myVS.CalcSizeLayout(indent, eDebug.Turn_Off);
                    mmi.myVS._myBackgroundColor = SysConst.kDef_Dialog_BackColor;
                    // bt sits below the top margin of the same 10 pixels.
                    bt.myLoc_Y = margh;

                    int last_mouse_x = topLeft.X + 20;
                    int last_mouse_y = topLeft.Y;

                    // If the tip would run past the form's right edge, it jumps to the left of the
                    // point. Example: topLeft.X 700 gives x 720; with a tip 200 wide and a form
                    // 800 wide, 720+200 > 800, so x becomes 720-250 = 470.
                    if (last_mouse_x + mmi.myVS.myW > _this_.myW)
                    {
                        last_mouse_x -= mmi.myVS.myW + 50;
                    }
                    // If it would run past the bottom edge, it moves up by its own height.
                    if (last_mouse_y + mmi.myVS.myH > _this_.myH)
                    {
                        last_mouse_y -= mmi.myVS.myH;
                    }
                    menu.MenuList_TopDialog.myBackColor = MyColors.Black;
                    // The notch size is added on x, so the final position clears the screen notch.
                    menu.MenuList_TopDialog.setMyRect(new MyRectangle(last_mouse_x + movel, last_mouse_y + movet, mmi.myVS.myW, mmi.myVS.myH));

                    mmi.myRect = new MyRectangle(0, 0, mmi.myVS.myW, mmi.myVS.myH);

                    // The dialog is added to each form only once; later calls just move, show and
                    // refresh it.
                    if (!_this_.loadToolTipOnce)
                    {
                        _this_.loadToolTipOnce = true;
                        addControl(indent, _this_, menu.MenuList_TopDialog);
                    }
                    menu.MenuList_TopDialog.Enabled = true;
                    menu.MenuList_TopDialog.setVisible(indent);
                    menu.MenuList_TopDialog.bringToFront(indent);

                    menu.MenuList_TopDialog.refreshMe_BM(indent);
                    mmi.refreshMe_BM(indent);
                    _this_.refreshMe(indent);
                }
            }
            catch (Exception e)
            {
                DebugStuff.Global.DumpException_no_Assert(e);
            }
        }
        /// <summary>
        /// Toggles the recents menu: if it is already visible, every menu is hidden; otherwise the
        /// top form shows it.
        /// </summary>
        public static void doRecentsButton(string indent, eForms which)
        {
            try
            {
                TurnMsgs_Off_allForms(indent, true);

                MenuStruct menu = TopMenu_PickerRecents;
                if (menu != null && menu.isMyDiagVisible())
                {
                    AllMenus_Off_noRefresh(indent);
                }
                else
                {
                    MyFormType form = getTopInstance(indent);
                    form.doMenuTop(indent, menu, true);
                }
            }
            catch (Exception e)
            {
                DebugStuff.Global.DumpException_no_Assert(e);
            }
        }
        /// <summary>
        /// Toggles the top menu that belongs to form type which. Before that it clears the refresh
        /// buttons, prints debug dumps, and queues a clear of the debug display.
        /// </summary>
        public static void doHamburgerButton(string indent, eForms which)
        {
            try
            {
                MyDebug.DPrint(sprintf("{0} here", indent));

                APP._ClrRefreshButtons();
                // On Drd, performance mode is switched off when the menu button is pressed.
                if (isDrd)
                    APP.___PerformanceMode = false;

                // When user space views exist, the topmost page dialog's XML is logged.
                if (APP.UserSpace_VS != null && APP.UserSpace_VS.Count >= 1)
                {
                    MyPageDiag pg_diag = APP.getTopmostPageDiag();
                    if (pg_diag != null)
                    {
                        string page_diag_xml = pg_diag.getPageDiagXml(indent, pg_diag.filename, null);
                        MyDebug.DPrint(sprintf("{0} {1} open page_diag xml: '{2}'", indent, pg_diag.filename, page_diag_xml));
                    }
                }

                MyFormType form = getForm(which);

                // The bar-dump flag is set only around the dumps, so only these calls print the
                // bars.
                APP.___Debug_Dump_GB_Rz_Bars = true;
                APP.getTopmostMyPage()?.loadNoteShapeMBs(indent);
                DumpForm(indent, form);
                MyFileSystem.DumpFileInfo(indent, MyFileSystem.myRootFileInfo.getList);
                APP.___Debug_Dump_GB_Rz_Bars = false;

                APP.addMyToDo(indent, eToDo.eDD_Clear);

                TurnMsgs_Off_allForms(indent, false);

                MenuStruct menu;
                // Each listed form type has its own top menu; any other type uses the general
                // TopMenu.
                switch (which)
                {
                    default: menu = TopMenu; break;
                    case eForms.eForm_BugReport: menu = TopMenu_BugReport; break;
                    case eForms.eForm_Editor: menu = TopMenu_Editor; break;
                    case eForms.eForm_Enter: menu = TopMenu_Enter; break;
                    case eForms.eForm_Home: menu = TopMenu_Home; break;
                    case eForms.eForm_Picker: menu = TopMenu_Picker; break;
                    case eForms.eForm_Profile: menu = TopMenu_Profile; break;
                    case eForms.eForm_Register: menu = TopMenu_Register; break;
                    case eForms.eForm_Settings: menu = TopMenu_Settings; break;
                    case eForms.eForm_Signin: menu = TopMenu_Signin; break;
                }
                if (menu != null && menu.isMyDiagVisible())
                {
                    APP.AllMenus_Off_noRefresh(indent);
                }
                else
                {
                    // The menu is shown on the top instance, which may differ from the form of
                    // type which dumped above.
                    MyFormType form_ = getTopInstance(indent);
                    form_.doMenuTop(indent, menu);
                    form_.refreshHeader(indent);
                }
            }
            catch (Exception e)
            {
                DebugStuff.Global.DumpException_no_Assert(e);
            }
        }
        /// <summary>
        /// Toggles help for the form of type which. Help is turned off when helpStk_idx equals the
        /// number of vertical help stacks. Example: with 3 stacks, an index of 3 turns help off,
        /// while 0, 1 or 2 turns it on with a null entry list.
        /// </summary>
        public static void doHelpButton(string indent, eForms which)
        {
            try
            {
                MyDebug.DPrint(sprintf("{0} here", indent));

                TurnMsgs_Off_allForms(indent, false);

                MyFormType mb = getForm(which);

                if (mb.helpStk_idx == mb.vert_HelpStks.Count)
                {
                    mb.TurnHelp_Off(indent);
                }
                else
                {
                    mb.TurnHelp_On(indent, (MyLinkedList<MyFormType.Help_EntText>)null);
                }
                mb.refreshHeader(indent);
            }
            catch (Exception e)
            {
                DebugStuff.Global.DumpException_no_Assert(e);
            }
        }
        /// <summary>
        /// Flips the settings checkbox behind the tips button, updates the icon to match, and
        /// queues a settings save so the choice is stored.
        /// </summary>
        public static void doTipsButton(string indent, eForms which)
        {
            try
            {
                MyDebug.DPrint(sprintf("{0} here", indent));

                bool new_state = !Form_Settings._myDisableToolTips.checkState;
                Form_Settings._myDisableToolTips.setState(indent, new_state);

                setTipsButtonIcon(indent, which);

                APP.addMyToDo(indent, eToDo.eSaveSettings);
            }
            catch (Exception e)
            {
                DebugStuff.Global.DumpException_no_Assert(e);
            }
        }
        /// <summary>
        /// Sets the tips button icon from the settings checkbox: checked shows ToolTipTgl_off,
        /// unchecked shows ToolTipTgl.
        /// </summary>
        public static void setTipsButtonIcon(string indent, eForms which)
        {
            try
            {
                MyDebug.DPrint(sprintf("{0} here", indent));

                // Before the settings checkbox exists there is no state to show, so the icon stays
                // as it is.
                if (Form_Settings._myDisableToolTips == null)
                    return;

                bool checkState = Form_Settings._myDisableToolTips.checkState;

                MyFormType form = getForm(which);
                if (form != null)
                {
                    if (checkState)
                        setButton_icon(indent, form._myToolTipBut, Entity.ToolTipTgl_off);
                    else
                        setButton_icon(indent, form._myToolTipBut, Entity.ToolTipTgl);
                }
            }
            catch (Exception e)
            {
                DebugStuff.Global.DumpException_no_Assert(e);
            }
        }
        /// <summary>
        /// Hides messages on all forms, then lets the top form handle the connected button.
        /// </summary>
        public static void doConnectedButton(string indent, eForms which)
        {
            MyDebug.DPrint(sprintf("{0}doConnectedButton", indent));
            TurnMsgs_Off_allForms(indent, false);

            MyFormType _this_ = getTopInstance(indent);
            MyDebug.DPrint(sprintf("{0}call top.doMenuConnectedBut", indent));
            _this_.doMenuConnectedBut(indent);
        }
        /// <summary>
        /// Steps back one entry in the form stack. It reads the previous type before closing, then
        /// queues opening it.
        /// </summary>
        public static void doBackButton(string indent, eForms which)
        {
            TurnMsgs_Off_allForms(indent, false);

            MyDebug.DPrint(sprintf("{0} Form_CurrentStack: {1}", indent, get_CurrentStack()));
            if (Form_CurrentStack_Index > 0)
            {
                eForms prev = getPrev(indent);
                // On iOS and Mac the current form is not closed before the previous one is queued.
                if (!APP.isIOS && !APP.isMAC)
                    CloseForm(indent, which, true);

                APP.addMyToDo(indent, eToDo.eOpenForm, prev, true);
            }
            else
            {
                if (!APP.isMAC && !APP.isIOS)
                    m_Quit(null);
            }
        }
        /// <summary>
        /// Steps forward only while the cursor is below the last entry. Example: with 3 entries,
        /// index 1 queues opening entry 2, while index 2 only logs.
        /// </summary>
        public static void doForwardButton(string indent)
        {
            TurnMsgs_Off_allForms(indent, false);

            MyDebug.DPrint(sprintf("{0} Form_CurrentStack: {1}", indent, get_CurrentStack()));
            if (Form_CurrentStack_Index < ___Form_CurrentStack.Count - 1)
            {
                eForms next = getNext(indent);
                MyDebug.DPrint(sprintf("{0} APP.eToDo.eOpenForm {1}", indent, next));
                APP.addMyToDo(indent, eToDo.eOpenForm, next, true);
            }
            else
            {
                MyDebug.DPrint_whereFrom(sprintf("{0} at last already", indent));
            }
        }
        /// <summary>
        /// Prints a debug dump of the top form.
        /// </summary>
        public static void doIconButton()
        {
            string indent = MyDebug.GetIndent();
            DumpForm(indent, getTopInstance(indent));
        }
        /// <summary>
        /// Overload that takes the current debug indent.
        /// </summary>
        public static void CloseForm_DoPop(eForms which)
        {
            string indent = MyDebug.GetIndent();
            CloseForm_DoPop(indent, which);
        }
        /// <summary>
        /// Pops the last stack entry whatever `which` is, then closes the form of type `which` and
        /// opens the one now on top (the physical view holds one form, so nothing shows else).
        /// </summary>
        public static void CloseForm_DoPop(string indent, eForms which)
        {
            MyDebug.DPrint_whereFrom(sprintf("{0} {1}", indent, which));
            removeAt_Form_CurStk(indent, ___Form_CurrentStack.Count - 1);
            CloseForm(indent, which, false);
        }

        /// <summary>
        /// Returns true on the first form, in the order listed, that has an instance, is not marked
        /// LEAVE_MSG_ON, and is showing a waiting message. A form marked LEAVE_MSG_ON is skipped
        /// even when it is waiting. If none of the eleven forms qualifies, the result is false.
        /// </summary>
        public static bool CheckForWaitingMsg(string indent, [CallerMemberName] string m = "", [CallerFilePath] string s = "", [CallerLineNumber] int n = 0)
        {
            MyDebug.DPrint(sprintf("{0}", indent), false, m, s, n);

            // haveInstance is tested first so _this_ is read only once an instance exists.
            if (Form_About.haveInstance() && !Form_About._this_.LEAVE_MSG_ON)
            {
                Form_About mb = Form_About._this_;
                if (mb.isWaitingMessage)
                    return true;
            }
            if (Form_Monitor.haveInstance() && !Form_Monitor._this_.LEAVE_MSG_ON)
            {
                Form_Monitor mb = Form_Monitor._this_;
                if (mb.isWaitingMessage)
                    return true;
            }
            if (Form_BugReport.haveInstance() && !Form_BugReport._this_.LEAVE_MSG_ON)
            {
                Form_BugReport mb = Form_BugReport._this_;
                if (mb.isWaitingMessage)
                    return true;
            }
            if (Form_Editor.haveInstance() && !Form_Editor._this_.LEAVE_MSG_ON)
            {
                Form_Editor mb = Form_Editor._this_;
                if (mb.isWaitingMessage)
                    return true;
            }
            if (Form_Enter.haveInstance() && !Form_Enter._this_.LEAVE_MSG_ON)
            {
                Form_Enter mb = Form_Enter._this_;
                if (mb.isWaitingMessage)
                    return true;
            }
            if (Form_Home.haveInstance() && !Form_Home._this_.LEAVE_MSG_ON)
            {
                Form_Home mb = Form_Home._this_;
                if (mb.isWaitingMessage)
                    return true;
            }

            if (Form_Picker.haveInstance() && !Form_Picker._this_.LEAVE_MSG_ON)
            {
                Form_Picker mb = Form_Picker._this_;
                if (mb.isWaitingMessage)
                    return true;
            }
            if (Form_Profile.haveInstance() && !Form_Profile._this_.LEAVE_MSG_ON)
            {
                Form_Profile mb = Form_Profile._this_;
                if (mb.isWaitingMessage)
                    return true;
            }
            if (Form_Register.haveInstance() && !Form_Register._this_.LEAVE_MSG_ON)
            {
                Form_Register mb = Form_Register._this_;
                if (mb.isWaitingMessage)
                    return true;
            }
            if (Form_Settings.haveInstance() && !Form_Settings._this_.LEAVE_MSG_ON)
            {
                Form_Settings mb = Form_Settings._this_;
                if (mb.isWaitingMessage)
                    return true;
            }
            if (Form_Signin.haveInstance() && !Form_Signin._this_.LEAVE_MSG_ON)
            {
                Form_Signin mb = Form_Signin._this_;
                if (mb.isWaitingMessage)
                    return true;
            }

            return false;
        }
    }
}
