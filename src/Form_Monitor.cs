/*
 * Shows a server-monitor screen made of a status button and a column of up to ten labels, one per
 * virtual machine. CalcFormSizes sizes the border and server panels and stacks the enabled labels
 * under the status button. It then styles the labels and hides the disabled ones, along with the
 * contact and group lists the form inherits. getServerStates pings a fixed address for each
 * enabled machine and hands the result to setupLabel, which colours the label and stamps the
 * current time on it. The rest of the code routes keys, list double-clicks and button clicks into
 * the APP to-do queue, or clears list selections.
 */
using System;

using System.Linq;
using System.Windows.Forms;
using System.Drawing;

using Font = System.Drawing.Font;
using Color = System.Drawing.Color;
using Point = System.Drawing.Point;
using Brush = System.Drawing.Brush;

using static FenvaTra.APP;
using static FenvaTra.SysConst;
using DebugStuff;
using TMA_Cloud;
using static TMA_Cloud.CloudML;


namespace FenvaTra
{
    public partial class MyForms
    {
        public partial class Form_Monitor : MyFormType
        {

            #region Setup

            /// <summary>
            /// Each of these three overrides passes the string from __METHOD__ with the stored
            /// ___inst to MyForms.getInstance and casts whatever comes back to MyControl_Button.
            /// </summary>
            public override MyControl_Button msgCustomBut_3 () 
            { 
                return (MyControl_Button)MyForms.getInstance(__METHOD__("msgCustomBut_3"), (MyForms.MyFormType)___inst);
            }
            public override MyControl_Button msgCustomBut_4 () 
            { 
                return (MyControl_Button)MyForms.getInstance(__METHOD__("msgCustomBut_4"), (MyForms.MyFormType)___inst);
            }
            public override MyControl_Button msgCustomBut_5 () 
            { 
                return (MyControl_Button)MyForms.getInstance(__METHOD__("msgCustomBut_5"), (MyForms.MyFormType)___inst);
            }


            public override string getXmlStr() { return __xml_str__; }

            /// <summary>
            /// The back press goes straight to BT_Clk__backBut with the caller's indent, so both
            /// entry points run the same code.
            /// </summary>
            public override void drdBackButtonPress(string indent)
            {
                BT_Clk__backBut(indent);
            }

            /// <summary>
            /// The null-conditional calls let either list be missing on this form; a missing list
            /// is skipped and the other is still cleared.
            /// </summary>
            public override void clearListSelections(string indent)
            {
                _myGroupsList?.clearSelection(indent);
                _myContactList?.clearSelection(indent);
            }

            public override void OnFormOpen(string indent)
            {
                MyDebug.DPrint(Global.sprintf("{0}{1}", indent, NamedPtr));
            }


            /// <summary>
            /// Static, so it reads labels through the static _myVm_ getters. Each of the seven
            /// blocks runs only when its has_VM_ flag is set. A block pings one fixed address,
            /// takes the state text from the out parameter and passes it to setupLabel with a
            /// display name and the up flag. Blocks 1–2 append " logins" and blocks 3–7 append "
            /// Users". Labels 8–10 are never touched here.
            /// </summary>
            public static void getServerStates(string indent)
            {
                // Shared by all blocks; each ping assigns it through the out parameter before it
                // is read, so no value carries over between machines.
                string state;

                MyControl_Label vmC;
                string name;

                if (has_VM_1)
                {
                    vmC = _myVm_1;
                    name = "ssVM1";
                    // The bool result alone decides the label colour in setupLabel. With a state
                    // of "3" the text passed on is "3 logins".
                    bool _up_ = xCloud.doMonitor__Ping(indent, new System.Net.IPAddress(new byte[] { 203, 0, 113, 1 }), out state);
                    setupLabel(indent, vmC, name, state + " logins", _up_);
                }

                if (has_VM_2)
                {
                    vmC = _myVm_2;
                    name = "ssVM2";
                    bool _up_ = xCloud.doMonitor__Ping(indent, new System.Net.IPAddress(new byte[] { 203, 0, 113, 2 }), out state);
                    setupLabel(indent, vmC, name, state + " logins", _up_);
                }

                if (has_VM_3)
                {
                    vmC = _myVm_3;
                    // Display names no longer match label numbers from here: label 3 shows "VM-1
                    // Cld" and label 7 shows "VM-5 Cld".
                    name = "VM-1 Cld";
                    bool _up_ = xCloud.doMonitor__Ping(indent, new System.Net.IPAddress(new byte[] { 203, 0, 113, 3 }), out state);
                    setupLabel(indent, vmC, name, state + " Users", _up_);
                }

                if (has_VM_4)
                {
                    vmC = _myVm_4;
                    name = "VM-2 Cld";
                    bool _up_ = xCloud.doMonitor__Ping(indent, new System.Net.IPAddress(new byte[] { 203, 0, 113, 4 }), out state);
                    setupLabel(indent, vmC, name, state + " Users", _up_);
                }

                if (has_VM_5)
                {
                    vmC = _myVm_5;
                    name = "VM-3 Cld";
                    bool _up_ = xCloud.doMonitor__Ping(indent, new System.Net.IPAddress(new byte[] { 203, 0, 113, 5 }), out state);
                    setupLabel(indent, vmC, name, state + " Users", _up_);
                }

                if (has_VM_6)
                {
                    vmC = _myVm_6;
                    name = "VM-4 Cld";
                    bool _up_ = xCloud.doMonitor__Ping(indent, new System.Net.IPAddress(new byte[] { 203, 0, 113, 6 }), out state);
                    setupLabel(indent, vmC, name, state + " Users", _up_);
                }

                if (has_VM_7)
                {
                    vmC = _myVm_7;
                    name = "VM-5 Cld";
                    bool _up_ = xCloud.doMonitor__Ping(indent, new System.Net.IPAddress(new byte[] { 203, 0, 113, 7 }), out state);
                    setupLabel(indent, vmC, name, state + " Users", _up_);
                }

            }

            public override void OnFormClose(string indent)
            {
            }

            public override void getExtraHelpStk(string indent, MyLinkedList<HelpInfo> help_list)
            {
            }

            public override void futureMethod_0(string indent)
            {
            }

            public override MyControl_Button get_myHamburgerBut() { return hamburgerBut(); }

            #endregion

            /// <summary>
            /// Selecting a row does nothing on this form; only double-clicks, handled further down,
            /// act on rows.
            /// </summary>
            public override void doOnSelected(string indent, MyControl_ListView list, int row)
            {
            }

            #region Contacts page

            public static MyControl_ListView getContactList()
            {
                return contactList();
            }

            /// <summary>
            /// This getter and all the control getters below call their accessor on every read;
            /// nothing is cached in this class.
            /// </summary>
            public static MyControl_Panel _myServerPnl_Brdr
            {
                get
                {
                    return ServerPnl_Brdr();
                }
            }
            public static MyControl_Panel _myServerPnl
            {
                get
                {
                    return ServerPnl();
                }
            }

            /// <summary>
            /// Labels 1–7 follow the has_VM_ flags. Labels 8–10 get a rectangle in CalcFormSizes
            /// but are always hidden there.
            /// </summary>
            public static MyControl_Label _myVm_1
            {
                get
                {
                    return vmLbl_1();
                }
            }
            public static MyControl_Label _myVm_2
            {
                get
                {
                    return vmLbl_2();
                }
            }
            public static MyControl_Label _myVm_3
            {
                get
                {
                    return vmLbl_3();
                }
            }

            public static MyControl_Label _myVm_4
            {
                get
                {
                    return vmLbl_4();
                }
            }
            public static MyControl_Label _myVm_5
            {
                get
                {
                    return vmLbl_5();
                }
            }
            public static MyControl_Label _myVm_6
            {
                get
                {
                    return vmLbl_6();
                }
            }

            public static MyControl_Label _myVm_7
            {
                get
                {
                    return vmLbl_7();
                }
            }
            public static MyControl_Label _myVm_8
            {
                get
                {
                    return vmLbl_8();
                }
            }
            public static MyControl_Label _myVm_9
            {
                get
                {
                    return vmLbl_9();
                }
            }

            public static MyControl_Label _myVm_10
            {
                get
                {
                    return vmLbl_10();
                }
            }


            public static MyControl_Button _myStatusBut
            {
                get
                {
                    return statusBut();
                }
            }
            /// <summary>
            /// Both spare buttons get colours in CalcFormSizes and are then hidden.
            /// </summary>
            public static MyControl_Button _mySpareBut2
            {
                get
                {
                    return spareBut2();
                }
            }
            public static MyControl_Button _mySpareBut1
            {
                get
                {
                    return spareBut1();
                }
            }


            #endregion   // Contacts page

            public override void DumpMe(string indent)
            {
                DumpForm(indent, this);
            }

            /// <summary>
            /// The base refresh runs first, then the content panel and the contact list. The
            /// null-conditional calls skip any piece that is null.
            /// </summary>
            public override void refreshMe(string indent = "")
            {
                MyDebug.DPrint(Global.sprintf("{0}{1} ", indent, Name));
                _this_?.baseMyRefresh(indent);
                _myContentPnl?.refreshMe_BM(indent);
                _myContactList?.refreshMe_BM(indent);

            }

            /// <summary>
            /// Header buttons are added in this order: hamburger, picker, contacts, home. Only the
            /// contacts button gets a non-empty third argument, kTT_Contacts.
            /// </summary>
            public override void FixLayoutOrder(string indent)
            {
                MyDebug.DPrint(Global.sprintf("{0}{1}    {2}", indent, NamedPtr, Dynamics.NamedPtr_rect(_this_)));

                addButtonToHeader(indent, hamburgerBut(), "");
                addButtonToHeader(indent, openPickerBut(), "");
                addButtonToHeader(indent, contactsBut(), kTT_Contacts);
                addButtonToHeader(indent, homeBut(), "");


                // Runs after the header buttons are added and before the dump and the wait
                // message.
                loadCommonControlPtrs(indent);
                DumpForm(indent + "Contacts loaded: ", this);
                // Leaves a "Please Wait" / "Loading....." message on screen; nothing in this class
                // turns it off.
                TurnMsg_On(indent, "Please Wait", "Loading.....");
            }

            public override void doConnected(string indent, bool connected)
            {
                doConnectedBase(indent, connected);
            }

            public override bool HasForcedLayout(out bool forceToPortrait, out bool forceToLandscape)
            {
                return defaultForcedLayout(out forceToPortrait, out forceToLandscape);
            }

            /// <summary>
            /// Hides the touch and keyboard controls before sizing, so the layout is computed with
            /// them hidden. Connection state is applied last, with the same call doReopenStuff
            /// makes when the form reopens.
            /// </summary>
            public override void InitDiag(string indent)
            {
                MyDebug.DPrint(Global.sprintf("{0}{1}    {2}", indent, NamedPtr, Dynamics.NamedPtr_rect(_this_)));

                touchBehaviorBut().setVisible(indent, false);
                keyboardPB().setVisible(indent, false);
                keyboardPnl().setVisible(indent, false);
                CalcFormSizes(indent);
                DumpForm(indent, this);

                doConnected(indent, xCloud.isConnected_User(null));
            }

            /// <summary>
            /// Lays out the border panel, the server panel, the status button and the label column,
            /// in that order. Each step reads the size the step before it set, so the order must
            /// stay. It ends by hiding the controls this screen does not use and resizing the
            /// content panel.
            /// </summary>
            public override void CalcFormSizes(string indent, int y_offset = 0)
            {
                SetupMsgAndHdrPnls(indent, false);

                int left_x, x, y;
                int LW, RW;

                int tempW = _myMainPnl.myW - kPanelMargin_X * 3;   // leave borders

                LW = tempW / 3;
                RW = tempW - LW;

                //-----------------------

                _myGroupsPnl = groupsPnl();
                // These panel pointers go into fields so the hide calls at the end of this method
                // can reach them.
                _myGroupsListPnl = groupsListPnl();
                _myContactsPnl = contactsPnl();
                _myContactListPnl = contactsListPnl();


                //-----------------------

                int x_inset, top_y;
                int W, H;

                x_inset = kForms_Border_W;
                top_y = kForms_Border_W;
                left_x = kForms_Border_W;

                // whole page
                x = kForms_Border_W;
                y = kForms_Border_W;
                // Width is the content border width minus a border on each side, capped at
                // kFormPnl_W. For example, with myW 900, a border of 5 and a cap of 800: 890
                // becomes 800.
                W = _myContentPnlBrdr.myW - kForms_Border_W * 2;

                W = Math.Min(W, kFormPnl_W);         // max panel size must be limited
                H = _myContentPnlBrdr.myH - kForms_Border_W * 2;
                // The rectangle comes from centerControl_W, given the panel size, the container
                // size and top_y as the vertical position.
                _myServerPnl_Brdr.myRect = centerControl_W(indent, new MySize(W, H), _myContentPnlBrdr.mySize, top_y);

                // Insets the inner panel by kForms_Border_W on every side of the border panel.
                // With a border of 5, an 800×600 border panel yields a 790×590 inner panel at
                // (5,5).
                W -= kForms_Border_W * 2;
                H -= kForms_Border_W * 2;
                x = kForms_Border_W;
                y = kForms_Border_W;
                _myServerPnl.myRect = new MyRectangle(x, y, W, H);
                _myServerPnl.myBackColor = kContentPnl_BackColor;

                // Status button
                x = kForms_Border_W;
                y = kForms_Border_W;
                W = kFormButton_W;
                H = kFormButton_H;
                // The status button is placed with centerControl_W inside the server panel, at y =
                // kForms_Border_W.
                _myStatusBut.myRect = centerControl_W(indent, new MySize(W, H), _myServerPnl.mySize, y);

                // server labels
                y = y + kFormButton_H + kMargin_Y;                  // below status button
                // Labels span the server panel width minus both borders. H still holds
                // kFormButton_H from the status button, so each label is one button tall. y moves
                // down only for enabled machines, so disabled ones leave no gap. With border 5,
                // button height 40 and margin 8, the first label sits at y 53 and the next at 101.
                W = _myServerPnl.myW - kForms_Border_W * 2;

                if (has_VM_1)
                {
                    _myVm_1.myRect = new MyRectangle(x, y, W, H);
                    y = y + kFormButton_H + kMargin_Y;
                }
                if (has_VM_2)
                {
                    _myVm_2.myRect = new MyRectangle(x, y, W, H);
                    y = y + kFormButton_H + kMargin_Y;
                }
                if (has_VM_3)
                {
                    _myVm_3.myRect = new MyRectangle(x, y, W, H);
                    y = y + kFormButton_H + kMargin_Y;
                }
                if (has_VM_4)
                {
                    _myVm_4.myRect = new MyRectangle(x, y, W, H);
                    y = y + kFormButton_H + kMargin_Y;
                }
                if (has_VM_5)
                {
                    _myVm_5.myRect = new MyRectangle(x, y, W, H);
                    y = y + kFormButton_H + kMargin_Y;
                }
                if (has_VM_6)
                {
                    _myVm_6.myRect = new MyRectangle(x, y, W, H);
                    y = y + kFormButton_H + kMargin_Y;
                }
                if (has_VM_7)
                {
                    _myVm_7.myRect = new MyRectangle(x, y, W, H);
                    y = y + kFormButton_H + kMargin_Y;
                }

                // Labels 8–10 are always placed after the enabled labels, whatever the flags say,
                // and are hidden further down.
                _myVm_8.myRect = new MyRectangle(x, y, W, H);
                y = y + kFormButton_H + kMargin_Y;

                _myVm_9.myRect = new MyRectangle(x, y, W, H);
                y = y + kFormButton_H + kMargin_Y;

                _myVm_10.myRect = new MyRectangle(x, y, W, H);
                y = y + kFormButton_H + kMargin_Y;


                // Colours are applied to all three buttons, even the two spare buttons that are
                // hidden below; only the status button is made active.
                setupFormButtonColors(_myStatusBut);
                setupFormButtonColors(_mySpareBut2);
                setupFormButtonColors(_mySpareBut1);
                _myStatusBut.setActive();


                // Every label gets the same styling and placeholder text, including unused ones.
                // getServerStates later replaces the text of enabled machines.
                setupMonitor_vmLbls(indent, _myVm_1);
                _myVm_1.myText = "vm 1 ";
                setupMonitor_vmLbls(indent, _myVm_2);
                _myVm_2.myText = "vm 2 ";
                setupMonitor_vmLbls(indent, _myVm_3);
                _myVm_3.myText = "vm 3 ";
                setupMonitor_vmLbls(indent, _myVm_4);
                _myVm_4.myText = "vm 4 ";
                setupMonitor_vmLbls(indent, _myVm_5);
                _myVm_5.myText = "vm 5 ";
                setupMonitor_vmLbls(indent, _myVm_6);
                _myVm_6.myText = "vm 6 ";
                setupMonitor_vmLbls(indent, _myVm_7);
                _myVm_7.myText = "vm 7 ";

                setupMonitor_vmLbls(indent, _myVm_8);
                _myVm_8.myText = "vm 8 ";
                setupMonitor_vmLbls(indent, _myVm_9);
                _myVm_9.myText = "vm 9 ";
                setupMonitor_vmLbls(indent, _myVm_10);
                _myVm_10.myText = "vm 10";


                _mySpareBut2.setVisible(indent, false);
                _mySpareBut1.setVisible(indent, false);

                // Each label whose has_VM_ flag is off is hidden here, after it has been styled
                // above.
                if (!has_VM_1)
                    _myVm_1.setVisible(indent, false);
                if (!has_VM_2)
                    _myVm_2.setVisible(indent, false);
                if (!has_VM_3)
                    _myVm_3.setVisible(indent, false);
                if (!has_VM_4)
                    _myVm_4.setVisible(indent, false);
                if (!has_VM_5)
                    _myVm_5.setVisible(indent, false);
                if (!has_VM_6)
                    _myVm_6.setVisible(indent, false);
                if (!has_VM_7)
                    _myVm_7.setVisible(indent, false);

                _myVm_8.setVisible(indent, false);
                _myVm_9.setVisible(indent, false);
                _myVm_10.setVisible(indent, false);

                // Hides the contact and group controls this screen shares with its base layout.
                // The null-conditional calls skip any that were not found.
                _myGroupsListPnl?.setVisible(indent, false);
                _myContactList?.setVisible(indent, false);
                _myContactListPnl?.setVisible(indent, false);
                _myContactList_Label?.setVisible(indent, false);

                _myGroupsList?.setVisible(indent, false);
                _myGroupsListPnl?.setVisible(indent, false);
                _myGroupsList_Label?.setVisible(indent, false);

                _myContactsPnl?.setVisible(indent, false);
                _myGroupsPnl?.setVisible(indent, false);

                // +++++++++++++++++++++++ //
                reCalc_ContentPnl(indent, _myContentPnlBrdr.myW, kContactsPnl_H);

                DumpForm(indent, this);
            }

            /// <summary>
            /// When up, the label gets kVM_Color_Up and the text name, " at ", the current
            /// formatted time, four spaces and the state. When down, it gets kVM_Color_Down and the
            /// state is dropped. For example, "ssVM1" with state "3 logins" shows both parts only
            /// if the ping succeeded. The refresh at the end makes the new colour and text draw.
            /// </summary>
            public static void setupLabel(string indent, MyControl_Label lbl, string name, string state, bool _up_)
            {
                if (_up_)
                {
                    lbl.myBackColor = kVM_Color_Up;
                    lbl.myText = name + " at " + MyClk.myFormatedTime_now + "    " + state;
                }
                else
                {
                    lbl.myBackColor = kVM_Color_Down;
                    lbl.myText = name + " at " + MyClk.myFormatedTime_now;
                }
                lbl.refreshMe_BM(indent);
            }


            /// <summary>
            /// Aligns the label left and sets the font size on its children only when myVS is not
            /// null. The background is kContentPnl_BackColor minus kMac_Adjust_BackColor.
            /// </summary>
            public void setupMonitor_vmLbls(string indent, MyControl_Label lbl)
            {
                lbl.setmyAlign(indent, eHorzAlign.Left);
                lbl.myVS?.SetChildren_FontSize(indent, kDef_Label_FontSize);
                lbl.myBackColor = kContentPnl_BackColor - kMac_Adjust_BackColor;
            }

            public override void SetKeyboard(string indent, bool on_off)
            {
                MyForms.SetKeyboard(indent, this, on_off);
            }

            public override void doScrollWheel(string indent, int delta)
            {
            }

            /// <summary>
            /// Returns true only for Escape and Ctrl+M. Enter returns false explicitly, and every
            /// other key, listed or not, reaches the final return false.
            /// </summary>
            public override bool ProcessKey(string indent, MyToDo td)
            {
                eToDo key = td._myToDo;

                MyDebug.DPrint(Global.sprintf("{0}{1}      {2}", indent, NamedPtr, key));
                switch (key)
                {
                    case eToDo.none:
                        break;

                    case eToDo.eButton_Up:
                        break;
                    case eToDo.eButton_Down:
                        break;

                    case eToDo.eButton_Left:
                        break;
                    case eToDo.eButton_Right:
                        break;

                    case eToDo.eButton_PgUp:
                        break;
                    case eToDo.eButton_PgDn:
                        break;

                    case eToDo.eButton_ParAdd:
                        break;

                    case eToDo.eButton_ParDelete:
                        break;

                    case eToDo.eButton_Enter:
                        return false;

                    case eToDo.eButton_Tab:
                        break;

                    case eToDo.eButton_Escape:
                        // Escape clears the selection in both lists; a list that is null is
                        // skipped.
                        _myContactList?.clearSelection(indent);
                        _myGroupsList?.clearSelection(indent);
                        return true;

                    case eToDo.eButton_Ctrl_M:
                        // Ctrl+M runs the hamburger action with eForm_Editor as its target.
                        doHamburgerButton(indent, eForms.eForm_Editor);
                        return true;


                }

                return false;
            }


            /// <summary>
            /// On reopen, connection state is pulled again from xCloud.isConnected_User(null), the
            /// same call InitDiag makes.
            /// </summary>
            public override void doReopenStuff(string indent, bool alternate)
            {
                doConnected(indent, xCloud.isConnected_User(null));

            }
            public void processKey_Enter(string indent)
            {
            }

            /// <summary>
            /// These static click handlers reach the instance through _this_; they pass the list
            /// control returned by the accessor.
            /// </summary>
            public static void LV_Clk__contactList(string indent)
            {
                _this_.ListDoubleClick(contactList());
            }
            public static void LV_Clk__groupsList(string indent)
            {
                _this_.ListDoubleClick(groupsList());
            }

            /// <summary>
            /// The list is matched by reference against the two list fields. Any other list falls
            /// through to the assert.
            /// </summary>
            public void ListDoubleClick(MyControl_ListView theList)
            {
                // A fixed log prefix is used here because the click handlers do not pass their
                // indent through.
                string indent = "Contacts DblClk: ";
                if (theList == _myContactList)
                {
                    ListDoubleClk_contacts(indent, true);
                    return;
                }
                else if (theList == _myGroupsList)
                {
                    ListDoubleClk_groups(indent, true);
                    return;
                }

                MyDebug.DoAssert(false, "Must handle all lists here: ");

            }

            /// <summary>
            /// isContactForm chooses between this form's lists and Form_Chat's lists. The selected
            /// row is resolved to a group, and the group is only logged. The group can be null if
            /// the row does not hold a MyGroup.
            /// </summary>
            public static void ListDoubleClk_groups(string indent, bool isContactForm)
            {
                MyControl_ListView myGroupsList;
                MyControl_ListView myContactsList;

                if (isContactForm)
                {
                    myContactsList = _myContactList;
                    myGroupsList = _myGroupsList;

                    MyDebug.DPrint(Global.sprintf("{0} Contacts:    theGroupsList list: {1}", indent, myGroupsList.NamedPtr));
                    MyDebug.DPrint(Global.sprintf("{0} Contacts:  theContactsList list: {1}", indent, myContactsList.NamedPtr));
                }
                else
                {
                    myContactsList = Form_Chat._myContactList;
                    myGroupsList = Form_Chat._myGroupsList;
                    MyDebug.DPrint(Global.sprintf("{0} Chat:    theGroupsList list: {1}", indent, myGroupsList.NamedPtr));
                    MyDebug.DPrint(Global.sprintf("{0} Chat:  theContactsList list: {1}", indent, myContactsList.NamedPtr));
                }

                // The selected row is passed to getGroupForRow unchecked; getObjForRow decides
                // what an out-of-range row returns.
                int row = myGroupsList.List_SelectedRow;
                MyGroup getGroup = getGroupForRow(indent, myGroupsList, row);
                MyDebug.DPrint(Global.sprintf(" org clicked {0}    currentGroupId: {1}", getGroup, currentGroupName));
            }

            /// <summary>
            /// Picks the list from this form or from Form_Chat and resolves the selected row to a
            /// contact. It stores the contact's group id and name in CurrentThreadID and
            /// CurrentThreadName, then queues to-dos based on the form on top.
            /// </summary>
            public static void ListDoubleClk_contacts(string indent, bool isContactForm)
            {
                MyControl_ListView my_list;

                if (isContactForm)
                {
                    my_list = _myContactList;
                }
                else
                {
                    my_list = Form_Chat._myContactList;
                }

                int row = my_list.List_SelectedRow;
                MyDebug.DPrint(Global.sprintf("{0} clicked chat at: {1}", indent, row));

                string name;
                string msg;
                string date;
                long group_id;
                getContactForRow(indent, my_list, row, out name, out msg, out date, out group_id);

                // A row whose object is not a MyGroupContact leaves group_id at its default of 0,
                // so the method returns before changing any state.
                if (group_id == 0)
                {
                    MyDebug.DPrint(Global.sprintf("{0} clicked black row, do nothing: {1}", indent, row));
                    return;
                }
                CurrentThreadID = group_id;
                CurrentThreadName = name;

                if (CurrentThreadID == 0)
                {
                    if (isContactForm)
                        _this_.TurnMsg_On(indent, "Programming error 36284: ");
                    else
                        Form_Chat._this_.TurnMsg_On(indent, "Programming error 36284: ");
                    return;
                }

                // When the chat form is not on top, two to-dos are queued: open the chat form,
                // then close this monitor form. When the chat form is already on top, only a chat
                // refresh is queued.
                if (getTop(indent) != eForms.eForm_Chat)
                {
                    //  From contacts page
                    MyDebug.DPrint(Global.sprintf("{0} clicked contact from the contacts page: {1}", indent, row));
                    APP.addMyToDo(indent, eToDo.eOpenForm, eForms.eForm_Chat);
                    APP.addMyToDo(indent, eToDo.eCloseForm, eForms.eForm_Monitor);
                }
                else
                {
                    APP.addMyToDo(indent, eToDo.eRefreshChat);
                }
            }

            //===============================================================================================================

            public static void getContactForRow(string indent, MyControl_ListView theList, int row, out string name, out string msg, out string date, out long threadID)
            {
                // All out values are set to defaults before the type check, so callers get "" and
                // 0 for rows without a contact. msg and date are never filled here.
                object obj = theList.getObjForRow(row);
                name = "";
                msg = "";
                date = "";
                threadID = 0;

                if (obj is MyGroupContact)
                {
                    MyGroupContact mc = (MyGroupContact)obj;
                    if (mc != null)
                    {
                        name = mc._user_name;
                        threadID = mc._groupID;
                    }
                }
            }

            /// <summary>
            /// Returns the row's object only if it is a MyGroup; anything else, including null,
            /// gives null.
            /// </summary>
            public static MyGroup getGroupForRow(string indent, MyControl_ListView theList, int row)
            {
                object obj = theList.getObjForRow(row);

                if (obj is MyGroup)
                {
                    MyGroup mc = (MyGroup)obj;
                    return mc;
                }
                else
                {
                    return null;
                }
            }

            public void ListSwipe(MyControl_ListView theList, int row)
            {
            }

            public static string kMyContacts_str { get { return "My Contacts"; } }
            public static MyGroup make_MyContacts_Group()
            {
                return null;
            }

            /// <summary>
            /// This overload loads no data. It returns early when currentGroupName is not valid;
            /// otherwise it sets the selected row to -1, which clears the selection.
            /// </summary>
            public static void LoadContactList(string indent, MyControl_ListView theListView, int sortOnCol = 2)
            {
                if (!APP.isValid(currentGroupName))
                {
                    MyDebug.DPrint(Global.sprintf("{0} currentOrg is not set: {1}", indent, currentGroupName));
                    return;
                }
                theListView.setList_SelectedRow(indent, -1);
            }

            /// <summary>
            /// Clears the list and loads one row for each contact. The count prints blank when the
            /// list is null.
            /// </summary>
            public static void LoadContactList(string indent, MyLinkedList<MyGroupContact> groups_list,
                MyControl_ListView theListView, int sortOnCol = 2)
            {
                MyDebug.DPrint(Global.sprintf("{0} ===============================================================================================", indent));
                MyDebug.DPrint(Global.sprintf("{0}{1} groups_list.Count: {2}", indent, theListView.NamedPtr, groups_list?.Count));

                // Clearing first keeps rows from a previous load from mixing with the new ones.
                theListView.clrRowData(indent);

                MyLinkedList<MyRowStk> rowStkList = new MyLinkedList<MyRowStk>("");
                // rowNum starts at 0 and goes up once per contact, so row indexes run 0, 1, 2 in
                // list order. A null list still reaches LoadListData, with no rows.
                int rowNum = 0;
                if (groups_list != null)
                    foreach (MyGroupContact contact in groups_list)
                        loadContact(indent, contact, rowStkList, theListView, rowNum++);

                // All row stacks are handed over in one call, with "contactsList_" as the prefix.
                theListView.LoadListData(indent, "contactsList_", rowStkList, theListView.myForm);

                MyDebug.DPrint(Global.sprintf("{0} Done ===============================================================================================", indent));
            }





            /// <summary>
            /// Builds one row: an icon first, then a vertical stack holding the name text. The name
            /// text is the user name followed by getDisplayNickname(). Its minimum height is
            /// kContacts_ListRow_H.
            /// </summary>
            public static void loadContact(string indent, MyGroupContact contact, MyLinkedList<MyRowStk> rowStkList, MyControl_ListView theListView, int rowNum)
            {
                MyDebug.DPrint(Global.sprintf("{0} {1}", indent, contact.ToString()));

                string name = contact._user_name;
                int nameColW = 300;
                int msgColW = theListView.myW - nameColW;

                MyRowStk rowStk = FenvaTra.MyForms.makeStackForRow(indent, "contact_", rowNum, theListView.myW, theListView);

                MyStack msgStk = new MyStack(indent, "vert", new MyRectangle(1, 1), true, eStkDir.Vert_TopDown, eHorzAlign.Left, eVertAlign.Center);
                MyStack nameStk = makeStackfromString(indent, name + contact.getDisplayNickname(), eHorzAlign.Left);
                nameStk.Set_fixed_MinSize(indent, new MySize(0, kContacts_ListRow_H));
                nameStk.SetChildren_FontSize(indent, kContacts_List_FontSize);

                // IconListIdx returns -1 when the name has no entry in iconList. In that case
                // setupIconForName builds an icon from the name and nickname instead of loading an
                // image file.
                int idx = MyFormType.IconListIdx(name);
                if (idx != -1)
                {
                    MyDebug.DPrint(Global.sprintf("{0} [{1}]  {2}    idx: {3}", indent, rowNum, name, idx), true);
                    var src = FileIO.getImageFrom(MyFormType.iconList.AtIndex(idx).pic_str);
                    MySystemImage img = new MySystemImage(indent, "chat_icon", src);
                    // The image gets a fixed kHeaderButton_Size and is centred vertically in the
                    // row.
                    img.Set_fixed_Size(indent, kHeaderButton_Size);
                    img.myVertAlign = eVertAlign.Center;

                    rowStk.myAddChild(indent, img);
                }
                else
                {
                    rowStk.myAddChild(indent, setupIconForName(indent, name, contact._nickname));
                }

                // The icon is added to the row before the message stack, and the name stack is
                // placed inside the message stack.
                rowStk.myAddChild(indent, msgStk);
                msgStk.myAddChild(indent, nameStk);

                setupListRowStkData(indent, rowStk, rowNum);
                // The contact is attached as this row's object. getContactForRow later reads it
                // back with getObjForRow and casts it to MyGroupContact.
                theListView.setRowData_logical(indent, rowStk, rowNum++, contact);
                rowStkList.Add(rowStk);
            }

            /// <summary>
            /// Cancel closes the form by popping eForm_Monitor.
            /// </summary>
            public static void BT_Clk__cancelBut(string indent)
            {
                CloseForm_DoPop(eForms.eForm_Monitor);
            }

            public static void PN_Clk__iconPanel(string indent)
            {
                doIconButton();
            }

            /// <summary>
            /// A tap on the main panel clears both list selections through the instance override.
            /// </summary>
            public static void PN_Clk__mainPnl(string indent)
            {
                _this_.clearListSelections(indent);
            }

            /// <summary>
            /// Opens the file picker for this form's type.
            /// </summary>
            public static void BT_Clk__openPickerBut(string indent)
            {
                doOpenFilePicker(_this_.theType);
            }

        }   // Form_Monitor
    }   // MyForms
}   // namespace FenvaTra
