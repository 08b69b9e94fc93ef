/*
 * Shows and dismisses a message box that sits inside a form, and a help overlay that cycles
 * through pages. Every TurnMsg_On overload ends in the eight-text-argument version. That version
 * copies up to four texts into labels 2 to 5 and shows OK and Cancel only for callbacks that were
 * passed. It positions and sizes the box and brings it forward, refreshing differently on Android,
 * iOS and other platforms. Button handlers run the stored callback and then TurnMsg_Off, which
 * hides the box and shows the content panels again. TurnHelp_On lays out its panels once, then
 * shows the next help stack on each call.
 */
using System;
using System.Linq;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using DebugStuff;
using MathNet.Numerics;
using MathNet.Numerics.LinearAlgebra;
using static DebugStuff.Global;

using Timer = System.Windows.Forms.Timer;


namespace FenvaTra
{
    public partial class MyForms
    {
        public abstract partial class MyFormType: Panel
        {
            /// <summary>
            /// Runs the stored OK callback and then hides the message; the callback's bool result
            /// is ignored. The callback runs first, so a callback that calls TurnMsg_On on this
            /// same form has its new message hidden by the TurnMsg_Off that follows. Waiting forms
            /// return before anything runs.
            /// </summary>
            public void doMsgOKBut()
            {
                if (theType == eForms.eForm_Waiting) { return; }
                string indent = MyDebug.GetIndent();
                MyDebug.DPrint(sprintf("{0}{1} ", indent, NamedPtr));
                if (_myMsgOKBut_func != null)
                {
                    MyDebug.DPrint(sprintf("{0}{1} do OK func ", indent, NamedPtr));
                    _myMsgOKBut_func(indent);
                }
                TurnMsg_Off(indent);
            }
            /// <summary>
            /// Each custom-button handler has the same shape: run its own callback if one is set,
            /// then TurnMsg_Off. Unlike doMsgOKBut, these handlers do not check for the waiting
            /// form type themselves; TurnMsg_Off still makes that check. TurnMsg_Off does not clear
            /// the custom callbacks, so they stay set between messages.
            /// </summary>
            public void doMsgCustomBut_0()
            {
                string indent = MyDebug.GetIndent();
                if (_myMsgCustomBut_0_func != null) { _myMsgCustomBut_0_func(indent); }
                TurnMsg_Off(indent);
            }
            public void doMsgCustomBut_1()
            {
                string indent = MyDebug.GetIndent();
                if (_myMsgCustomBut_1_func != null) { _myMsgCustomBut_1_func(indent); }
                TurnMsg_Off(indent);
            }
            public void doMsgCustomBut_2()
            {
                string indent = MyDebug.GetIndent();
                if (_myMsgCustomBut_2_func != null) { _myMsgCustomBut_2_func(indent); }
                TurnMsg_Off(indent);
            }
            public void doMsgCustomBut_3()
            {
                string indent = MyDebug.GetIndent();
                if (_myMsgCustomBut_3_func != null) { _myMsgCustomBut_3_func(indent); }
                TurnMsg_Off(indent);
            }
            public void doMsgCustomBut_4()
            {
                string indent = MyDebug.GetIndent();
                if (_myMsgCustomBut_4_func != null) { _myMsgCustomBut_4_func(indent); }
                TurnMsg_Off(indent);
            }
            public void doMsgCustomBut_5()
            {
                string indent = MyDebug.GetIndent();
                if (_myMsgCustomBut_5_func != null) { _myMsgCustomBut_5_func(indent); }
                TurnMsg_Off(indent);
            }
            /// <summary>
            /// Only turns off menus, leaving the message panel as it is. Any exception from the
            /// menu call is passed to APP.removeWarning instead of propagating.
            /// </summary>
            public void TurnMsg_Off_min(string indent)
            {
                if (theType == eForms.eForm_Waiting) { return; }

                try
                {
                    APP.AllMenus_Off_leaveDiags_NR(indent);
                }
                catch (Exception e) { APP.removeWarning(e); }

            }
            /// <summary>
            /// Clears only the OK and Cancel callbacks and the waiting flag, so an old OK callback
            /// cannot fire on a later message. It hides the message panel and shows the content
            /// border and content panel again; the iOS path of TurnMsg_On hides those two panels,
            /// so both must be made visible here. The panels are refreshed after all visibility
            /// changes are made.
            /// </summary>
            public void TurnMsg_Off(string indent)
            {
                if (theType == eForms.eForm_Waiting) { return; }

                MyDebug.DPrint_whereFrom(sprintf("{0} {1}         '{2}'       '{3}'", indent, NamedPtr,_myMsgLbl_1.myText, _myMsgLbl_2.myText));
                isWaitingMessage = false;
                _myMsgCancelBut_func = null;
                _myMsgOKBut_func = null;
                _myMsgPnl.setVisible(indent, false, $"{_myMsgLbl_1.myText} {_myMsgLbl_2.myText}");
                _myContentPnlBrdr.setVisible(indent, true);
                _myContentPnl.setVisible(indent, true);

                _myMsgPnl.refreshMe_BM(indent);
                _myContentPnlBrdr.refreshMe_BM(indent);
                _myContentPnl.refreshMe_BM(indent);
            }
            /// <summary>
            /// Static callback for use as onOK. It closes messages on every form, then closes the
            /// top instance's message, and returns true.
            /// </summary>
            public static bool myDoNothing_OK(string indent)
            {
                bool ret_val = true;
                TurnMsgs_Off_allForms(indent, ret_val);
                getTopInstance(indent)?.TurnMsg_Off(indent);
                return ret_val;
            }
            /// <summary>
            /// Used as a cancel callback. After closing messages, it queues a to-do entry that
            /// opens the sign-in form rather than opening it directly.
            /// </summary>
            public static bool mySignInPage_onCancel(string indent)
            {
                bool ret_val = true;
                TurnMsgs_Off_allForms(indent, ret_val);
                getTopInstance(indent)?.TurnMsg_Off(indent);
                APP.addMyToDo(indent, APP.eToDo.eOpenForm, MyForms.eForms.eForm_Signin);
                return ret_val;
            }
            
            /// <summary>
            /// Despite its name, this callback prefills the bug-report summary with a fixed text.
            /// It then queues the bug-report form to open, after closing all messages.
            /// </summary>
            public static bool mySignInPage_onOK(string indent)
            {
                bool ret_val = true;
                
                TurnMsgs_Off_allForms(indent, ret_val);
                getTopInstance(indent)?.TurnMsg_Off(indent);
                Form_BugReport._mySummaryTB.myText = "Unknown Cloud Err: ";
                APP.addMyToDo(indent, APP.eToDo.eOpenForm, MyForms.eForms.eForm_BugReport);
                return ret_val;
            }
            /// <summary>
            /// Closes messages on every form through the one-argument TurnMsgs_Off_allForms,
            /// without a separate TurnMsg_Off on the top instance.
            /// </summary>
            public static bool myDoNothing_Cancel(string indent)
            {
                TurnMsgs_Off_allForms(indent);
                return true;
            }
            /// <summary>
            /// The convenience overloads fill missing texts with "" and missing callbacks with
            /// null. With both callbacks null, the box shows no buttons and isWaitingMessage stays
            /// false.
            /// </summary>
            public void TurnMsg_On(string indent, string msg1, bool forever = false)
            {
                TurnMsg_On(indent, msg1, "", "", "", null, null, forever);
            }
            public void TurnMsg_On(string indent, string msg1, string msg2, bool forever = false)
            {
                TurnMsg_On(indent, msg1, msg2, "", "", null, null, forever);
            }
            public void TurnMsg_On(string indent, string msg1, string msg2, string msg3, bool forever = false)
            {
                TurnMsg_On(indent, msg1, msg2, msg3, "", null, null, forever);
            }
            public void TurnMsg_On(string indent, string msg1, string msg2, string msg3, string msg4, bool forever = false)
            {
                TurnMsg_On(indent, msg1, msg2, msg3, msg4, null, null, forever);
            }
            public void TurnMsg_On(string indent, string msg1, Func<string, bool> onOK, bool forever = false)
            {
                TurnMsg_On(indent, msg1, "", "", "", onOK, null, forever);
            }
            public void TurnMsg_On(string indent, string msg1, string msg2, Func<string, bool> onOK, bool forever = false)
            {
                TurnMsg_On(indent, msg1, msg2, "", "", onOK, null, forever);
            }
            public void TurnMsg_On(string indent, string msg1, string msg2, string msg3, Func<string, bool> onOK, bool forever = false)
            {
                TurnMsg_On(indent, msg1, msg2, msg3, "", onOK, null, forever);
            }
            public void TurnMsg_On(string indent, string msg1, string msg2, string msg3, string msg4, Func<string, bool> onOK, bool forever = false)
            {
                TurnMsg_On(indent, msg1, msg2, msg3, msg4, onOK, null, forever);
            }
            public void TurnMsg_On(string indent, string msg1, Func<string, bool> onOK, Func<string, bool> onCancel, bool forever = false)
            {
                TurnMsg_On(indent, msg1, "", "", "", onOK, onCancel, forever);
            }
            public void TurnMsg_On(string indent, string msg1, string msg2, Func<string, bool> onOK, Func<string, bool> onCancel, bool forever = false)
            {
                TurnMsg_On(indent, msg1, msg2, "", "", onOK, onCancel, forever);
            }
            public void TurnMsg_On(string indent, string msg1, string msg2, string msg3, Func<string, bool> onOK, Func<string, bool> onCancel, bool forever = false)
            {
                TurnMsg_On(indent, msg1, msg2, msg3, "", onOK, onCancel, forever);
            }
            /// <summary>
            /// Maps the first four entries of msgs.myMsgs onto msg1 to msg4 by position. Entries
            /// past the fourth advance the counter but match no case, so they are dropped. With
            /// fewer than four entries, the remaining texts stay "".
            /// </summary>
            public void TurnMsg_On(string indent, MyErrorMsgs msgs, Func<string, bool> onOK, Func<string, bool> onCancel = null, bool forever = false)
            {
                string msg1 = "";
                string msg2 = "";
                string msg3 = "";
                string msg4 = "";

                var messages = msgs.myMsgs.ToArray();

                int fall_thru = 0;
                foreach (var msg in messages)
                {
                    switch (fall_thru)
                    {
                        case 0: msg1 = msg; break;
                        case 1: msg2 = msg; break;
                        case 2: msg3 = msg; break;
                        case 3: msg4 = msg; break;
                    }
                    fall_thru++;
                }


                TurnMsg_On(indent, msg1, msg2, msg3, msg4, onOK, onCancel, forever);
            }
            /// <summary>
            /// Builds and shows the message. The whole body is skipped for waiting forms, when the
            /// first label has not been created, or when CheckForWaitingMsg reports true. In that
            /// last case the new message is dropped rather than queued here. cancel_txt only
            /// changes the Cancel caption.
            /// </summary>
            public void TurnMsg_On(string indent, string msg1, string msg2, string msg3, string msg4, Func<string, bool> onOK, Func<string, bool> onCancel, bool forever = false, string cancel_txt = "Cancel")
            {
                if (theType == eForms.eForm_Waiting) { return; }

                MyDebug.DPrint_whereFrom(sprintf("{0} {1}     ,      {2}     {3}    {4}   {5}    {6}", indent, NamedPtr, msg1, msg2, msg3, msg4, (forever ? "LEAVE_MSG_ON" : "" )));
                if (onOK != null) { MyDebug.DPrint(sprintf("{0} want Ok Button ", indent)); }
                else { MyDebug.DPrint(sprintf("{0} no Ok Button ", indent)); }
                if (_myMsgLbl_1 != null && CheckForWaitingMsg(indent) == false)
                {
                    // Messages on all forms are closed before the new state is stored. Any
                    // callbacks cleared there therefore cannot overwrite the ones set just below.
                    TurnMsgs_Off_allForms(indent);

                    LEAVE_MSG_ON = forever;
                    _myMsgOKBut_func = onOK;
                    _myMsgCancelBut_func = onCancel;
                    APP.AllMenus_Off_noRefresh(indent);
                    // Label 1 is set to a single space, and the caller's texts go to labels 2 to
                    // 5, so msg1 appears on the second line.
                    _myMsgLbl_1.myText = " ";
                    _myMsgLbl_2.myText = msg1;
                    _myMsgLbl_3.myText = msg2;
                    _myMsgLbl_4.myText = msg3;
                    _myMsgLbl_5.myText = msg4;

                    // do they pass a func for the OK butotn / 
                    bool isOKButton = false;        // asks the passed 'onOK' Function
                    bool isCancelButton = false;    // asks the passed 'OnCancel' Function

                    // OK is made active and captioned before the visibility checks; the branches
                    // below may make the other button active instead.
                    _myMsgOKBut.setActive();
                    _myMsgOKBut.myText = "OK";
                    _myMsgCancelBut.myText = cancel_txt;
                    if (onOK != null)
                    {
                        _myMsgOKBut.setVisible(indent,true);
                        isOKButton = true;
                    }
                    else
                    {
                        _myMsgOKBut.setVisible(indent,false);
                    }
                    if (onCancel != null)
                    {
                        _myMsgCancelBut.setVisible(indent,true);
                        isCancelButton = true;
                    }
                    else
                    {
                        _myMsgCancelBut.setVisible(indent,false);
                    }


                    // if caller passsed 'onOk', then OK BUT are VIS
                    if (isOKButton && !isCancelButton)
                    {
                        _myMsgOKBut.myRect = centerControl_W(indent,_myMsgOKBut.mySize, _myMsgInnerPnl.mySize, _myMsgOKBut.myY);
                        _myMsgOKBut.setActive();
                    }
                    // only the cancelBut Vis
                    else if (!isOKButton && isCancelButton)
                    {
                        // Only Cancel exists: it is centered the same way and becomes the active
                        // button.
                        _myMsgCancelBut.myRect = centerControl_W(indent, _myMsgCancelBut.mySize, _myMsgInnerPnl.mySize, _myMsgCancelBut.myY);
                        _myMsgCancelBut.setActive();
                    }
                    else if (!isOKButton && !isCancelButton || 
                              isOKButton && isCancelButton)
                    {
                        // Both buttons, or neither, are placed side by side as a centered pair.
                        // Example: with an inner width of 400, both buttons 100 wide and a margin
                        // of 20, cen_X = (400 - 220) / 2 = 90. OK then sits at X 90 and Cancel at
                        // 90 + 100 + 20 = 210. With neither button, both stay hidden but are still
                        // moved.
                        int cen_X;
                        cen_X= (_myMsgInnerPnl.myW - (_myMsgOKBut.myW + _myMsgCancelBut.myW + SysConst.kMsgMargin_X)) / 2;
                        _myMsgOKBut.myRect = new MyRectangle(cen_X, _myMsgOKBut.myY, _myMsgOKBut.mySize);
                        _myMsgCancelBut.myRect = new MyRectangle(cen_X + _myMsgOKBut.myW + SysConst.kMsgMargin_X, _myMsgOKBut.myY, _myMsgCancelBut.mySize);
                        _myMsgOKBut.setActive();
                    }


                    // isWaitingMessage is true whenever the user has a button to press.
                    // TurnMsg_Off and TurnHelp_Off reset it.
                    if (isOKButton || isCancelButton)
                    {
                        isWaitingMessage = true;
                    }
                    else
                    {
                        isWaitingMessage = false;
                    }

                    // The box height always follows the OK button's bottom edge, even when OK is
                    // hidden. Example: a bottom of 150 gives the border panel 180; with a border
                    // width of 2, the inner panel gets 180 - 4 = 176.
                    _myMsgBorderPnl.set_H(_myMsgOKBut.myBot + 30);
                    _myMsgInnerPnl.set_H(_myMsgOKBut.myBot + 30 - SysConst.kForms_Border_W * 2);
                    _myMsgOKBut.myText = "OK";

                    // The panel, border, labels, inner panel and icon are stacked front to back in
                    // this order. The custom buttons are then hidden, since this path only offers
                    // OK and Cancel.
                    _myMsgPnl.bringToFront("", _myMsgLbl_1.myText + " " + _myMsgLbl_2.myText);
                    _myMsgBorderPnl.bringToFront("");
                    _myMsgLbl_1.bringToFront(turnOn: true);
                    _myMsgLbl_2.bringToFront(turnOn: true);
                    _myMsgLbl_3.bringToFront(turnOn: true);
                    _myMsgLbl_4.bringToFront(turnOn: true);
                    _myMsgLbl_5.bringToFront(turnOn: true);
                    _myMsgInnerPnl.bringToFront("");
                    _myMsgIcon.bringToFront("");
                    _myMsgCustomBut_0.setVisible(indent, false);
                    _myMsgCustomBut_1.setVisible(indent, false);
                    _myMsgCustomBut_2.setVisible(indent, false);
                    _myMsgCustomBut_3.setVisible(indent, false);
                    _myMsgCustomBut_4.setVisible(indent, false);
                    _myMsgCustomBut_5.setVisible(indent, false);
                    if (APP.isDrd)
                    {
                        // Android refreshes only the message panel. Other non-iOS platforms bring
                        // the panel forward again and refresh the whole form.
                        _myMsgPnl.refreshMe_BM(indent);
                    }
                    else
                    {
                        // ios can't seem to do this and still make blue message box 
                        if (APP.isIOS) { 
                            _myContentPnlBrdr.setVisible(indent, false);
                            _myContentPnl.setVisible(indent, false);
                            _myMsgPnl.refreshMe_BM(indent);
                        }
                        else
                        {
                            _myMsgPnl.bringToFront("", _myMsgLbl_1.myText + " " + _myMsgLbl_2.myText);
                            refreshMe(indent);
                        }
                    }
                    // On every platform the panel stack is brought forward and refreshed once more
                    // after the platform branch. Label 1 is raised only when msg1 is valid.
                    _myMsgPnl.bringToFront("", _myMsgLbl_1.myText + " " + _myMsgLbl_2.myText);
                    _myMsgBorderPnl.bringToFront("");
                    _myMsgInnerPnl.bringToFront("");
                    if (APP.isValid(msg1)) { _myMsgLbl_1.bringToFront(indent, turnOn: true); }
                    _myMsgPnl.refreshMe_BM(indent);
                    _myMsgBorderPnl.refreshMe_BM(indent);
                    _myMsgInnerPnl.refreshMe_BM(indent);
                    if (APP.isValid(msg1)) { _myMsgLbl_1.refreshMe_BM(indent); }

                    // A do-nothing delay entry is queued after the message has been drawn.
                    APP.addDoNothingDelay(indent);
                }
            }
            /// <summary>
            /// Opens the same message box with blank, hidden labels and no OK or Cancel button. The
            /// six custom buttons are shown instead, so their doMsgCustomBut handlers provide the
            /// choices. The same early checks and all-forms close run first. isWaitingMessage is
            /// left unchanged here.
            /// </summary>
            public void TurnMsg_Startup(string indent) {
                if (theType == eForms.eForm_Waiting) { return; }

                MyDebug.DPrint_whereFrom(sprintf("{0} ", indent));
                if (CheckForWaitingMsg(indent) == false)
                {
                    TurnMsgs_Off_allForms(indent);

                    LEAVE_MSG_ON = false;
                    _myMsgOKBut_func = null;
                    _myMsgCancelBut_func = null;
                    APP.AllMenus_Off_noRefresh(indent);
                    _myMsgLbl_1.myText = " ";
                    _myMsgLbl_2.myText = " ";
                    _myMsgLbl_3.myText = " ";
                    _myMsgLbl_4.myText = " ";
                    _myMsgLbl_5.myText = " ";
                    _myMsgOKBut.setActive();
                    _myMsgOKBut.setVisible(indent,false);
                    _myMsgCancelBut.setVisible(indent, false);

                    // Heights are still taken from the hidden OK button's bottom, so the box has
                    // the same size as a normal message.
                    _myMsgBorderPnl.set_H(_myMsgOKBut.myBot + 30);
                    _myMsgInnerPnl.set_H(_myMsgOKBut.myBot + 30 - SysConst.kForms_Border_W * 2);

                    _myMsgPnl.bringToFront();
                    _myMsgBorderPnl.bringToFront();
                    _myMsgInnerPnl.bringToFront();
                    _myMsgIcon.bringToFront();
                    _myMsgLbl_1.setVisible(indent, false);
                    _myMsgLbl_2.setVisible(indent, false);
                    _myMsgLbl_3.setVisible(indent, false);
                    _myMsgLbl_4.setVisible(indent, false);
                    _myMsgLbl_5.setVisible(indent, false);
                    _myMsgCustomBut_0.bringToFront(indent, turnOn: true);
                    _myMsgCustomBut_1.bringToFront(indent, turnOn: true);
                    _myMsgCustomBut_2.bringToFront(indent, turnOn: true);
                    _myMsgCustomBut_3.bringToFront(indent, turnOn: true);
                    _myMsgCustomBut_4.bringToFront(indent, turnOn: true);
                    _myMsgCustomBut_5.bringToFront(indent, turnOn: true);
                    // The platform-specific refresh matches TurnMsg_On: Android panel-only, iOS
                    // hides content first, and other platforms refresh the whole form.
                    if (APP.isDrd)
                    {
                        _myMsgPnl.refreshMe_BM(indent);
                    }
                    else
                    {
                        // ios can't seem to do this and still make blue message box 
                        if (APP.isIOS)
                        {
                            _myContentPnlBrdr.setVisible(indent, false);
                            _myContentPnl.setVisible(indent, false);
                            _myMsgPnl.refreshMe_BM(indent);
                        }
                        else
                        {
                            _myMsgPnl.bringToFront("", _myMsgLbl_1.myText + " " + _myMsgLbl_2.myText);
                            refreshMe(indent);
                        }
                    }
                    _myMsgPnl.bringToFront("", _myMsgLbl_1.myText + " " + _myMsgLbl_2.myText);
                    _myMsgBorderPnl.bringToFront();
                    _myMsgInnerPnl.bringToFront();
                    _myMsgPnl.refreshMe_BM(indent);
                    _myMsgBorderPnl.refreshMe_BM(indent);
                    _myMsgInnerPnl.refreshMe_BM(indent);

                    APP.addDoNothingDelay(indent);
                }

            }
            /// <summary>
            /// Reports open only by the message panel's visibility; indent is unused.
            /// </summary>
            public bool isMsgOpen(string indent) { return _myMsgPnl.isVisible(); }
            /// <summary>
            /// Resets the help page index to -1 so the next TurnHelp_On starts again at the first
            /// stack. It also clears isWaitingMessage and hides the help panel. The content panels
            /// are shown again because the iOS path of TurnHelp_On hides them.
            /// </summary>
            public void TurnHelp_Off(string indent)
            {
                if (theType == eForms.eForm_Waiting) { return; }

                MyDebug.DPrint_whereFrom(sprintf("{0} {1}", indent, NamedPtr));

                helpStk_idx = -1;
                isWaitingMessage = false;
                helpIsOn = false;
                _myHelpPnl.setVisible(indent, false);
                _myContentPnlBrdr.setVisible(indent, true);
                _myContentPnl.setVisible(indent, true);
                _myHelpPnl.refreshMe_BM(indent);
                _myContentPnlBrdr.refreshMe_BM(indent);
                _myContentPnl.refreshMe_BM(indent);
            }
            /// <summary>
            /// The help stacks are rebuilt from the header icons, plus the side-panel icons when
            /// that list is valid, on every call. The panel opens only if at least one stack
            /// results. Repeated calls step through the stacks and close help after the last one.
            /// Example with two stacks: the first call shows stack 0, the second shows stack 1, and
            /// the third turns help off.
            /// </summary>
            public void TurnHelp_On(string indent, MyLinkedList<Help_EntText> help_ent_list = null)
            {
                MyDebug.DPrint_whereFrom(sprintf("{0}", indent));
                vert_HelpStks?.Clear(indent);
                MakeHelpStack(indent, this, myHeaderIconList, help_ent_list);
                if (APP.isValid(mySidePanelIconList))
                {
                    MakeHelpStack(indent, this, mySidePanelIconList, help_ent_list);
                }
                if (_myHelpPnl != null && vert_HelpStks.Count > 0)
                {
                    TurnMsgs_Off_allForms(indent);
                    APP.AllMenus_Off_noRefresh(indent);

                    // Help is already showing and every stack has been shown, so this call closes
                    // it instead of wrapping around.
                    if (helpIsOn && helpStk_idx >= vert_HelpStks.Count)
                    {
                        TurnHelp_Off(indent);
                        return;
                    }
                    helpIsOn = true;
                    int border = SysConst.kForms_Border_W;

                    // The view stack and panel geometry are built only on the first opening, sized
                    // from the first stack. Later calls reuse them and only change heights.
                    if (helpPnl_isSetup == false)
                    {
                        helpPnl_isSetup = true;
                        MyView_Stk _viewStk = new MyView_Stk(indent, "help_vs", new MyRectangle(), false);
                        bool cropToFit = true;
                        _myHelpContentsBut.setMyVS(indent, _viewStk, this, eDebug.Turn_Off, cropToFit);

                        MyRectangle stk_r_0 = vert_HelpStks.First().myRect_RO;
                        // The help panel is placed below the header near the right edge. Example:
                        // a main width of 800 and a stack width of 300 give X = 800 - 300 - 30 =
                        // 470. With a border of 2, the width is 300 + 4 = 304.
                        int X = _myMainPnl.myW - stk_r_0.W;
                        X -= 30;
                        int Y = _myHeaderPnl.myBot;
                        int W = stk_r_0.W + border * 2;
                        int H = stk_r_0.H + border * 2;
                        _myHelpPnl.myRect = new MyRectangle(X, Y, W, H);

                        Y = 0;
                        X = 0;
                        // The border and inner panels fill the help panel from its origin. The
                        // contents button is inset by the border width on each side.
                        _myHelpBorderPnl.myRect = new MyRectangle(X, Y, W, H);
                        _myHelpInnerPnl.myRect = new MyRectangle(X, Y, W, H);

                        X = border;
                        Y = border;
                        W = stk_r_0.W;
                        H = stk_r_0.H;
                        _myHelpContentsBut.myRect = new MyRectangle(X, Y, W, H);


                        _myHelpPnl.myBackColor = MyColors.Black;
                        _myHelpBorderPnl.myBackColor = MyColors.Black;
                        _myHelpInnerPnl.myBackColor = MyColors.Black;
                        _myHelpPnl.bringToFront(indent);
                        _myHelpBorderPnl.bringToFront(indent);
                        _myHelpInnerPnl.bringToFront(indent);

                        _myHelpContentsBut.bringToFront(indent, true);
                        _viewStk.myRect = new MyRectangle(0, 0, W, H);
                    }

                    // An index of -1 (set by TurnHelp_Off) or one past the end starts again at
                    // stack 0. The post-increment leaves the index pointing at the next stack for
                    // the following call.
                    if (helpStk_idx == -1 || helpStk_idx >= vert_HelpStks.Count)
                    {
                        helpStk_idx = 0;
                    }
                    MyStack help_stk = vert_HelpStks.AtIndex(helpStk_idx++);

                    // The contents view holds exactly one help stack at a time. It is cleared
                    // before the chosen stack is added.
                    _myHelpContentsBut.myVS.ClearList(indent);
                    _myHelpContentsBut.myVS.myAddChild(indent, help_stk);
                    bool parent_stk_has_changed = true;     // since we're calling ChildAdd above?

                    // The three panels grow to the stack height plus two borders, and the contents
                    // button to the stack height alone. parent_stk_has_changed is passed as true
                    // to each of them.
                    _myHelpPnl.set_H(help_stk.myH + border * 2, parent_stk_has_changed);
                    _myHelpBorderPnl.set_H(help_stk.myH + border * 2, parent_stk_has_changed);
                    _myHelpInnerPnl.set_H(help_stk.myH + border * 2, parent_stk_has_changed);
                    _myHelpContentsBut.set_H(help_stk.myH, parent_stk_has_changed);

                    #region //! COMMENTS: Are locations of 'myVS' updated in CalSizeLayout(), (subsequenct layout doesn't fix it up?)
                    //Problem: Help_1st are not showing up properly, 
                    //    Notes: Appears that 'MagicText' Element is not getting proper layout (however the view has a 'TopMost' parent - so this isn't the problem)
                    //    Notes2: Appears that the root of the problem is that locations of 'myVS' children are being updated in CalSizeLayout() which isn't being redone after updates?
                    //    Notes3: Appears the 'myVS.ChidFirst() does not have location updates in "myVS.CalcSizeLayout(indent, true, false, false, false)" since it has no children?
                    //    Notes4: Not sure how it ever worked if we have to do the layout update externally (again?)
                    #endregion
                    /// We need to update the positions of the child stkViews/Elements in 'myVS', but we can't call 'RefreshMe_BM' - since we don't want to render (since we
                    /// are going to be invalidating in this Turn_On cycle)
                    _myHelpContentsBut.myVS.CalcSizeLayout(indent); // internally, RefreshMe_BM does this (but takes val as local const)
                    // The layout pass runs twice in a row here. Then the first child's Y is pinned
                    // to 0, overriding whatever position the layout gave it.
                    _myHelpContentsBut.myVS.CalcSizeLayout(indent); // internally, RefreshMe_BM does this (but takes val as local const)


                    if (_myHelpContentsBut.myVS.ChildFirst() != null) {
                        _myHelpContentsBut.myVS.ChildFirst().myLoc_Y = 0;
                    }

                    // Refreshing follows the same platform split as the message box. A do-nothing
                    // delay is queued at the end.
                    if (APP.isDrd)
                    {
                        _myHelpPnl.refreshMe_BM(indent);
                    }
                    
                    else
                    {
                        if (APP.isIOS)
                        {
                            _myContentPnlBrdr.setVisible(indent, false);
                            _myContentPnl.setVisible(indent, false);
                            _myHelpPnl.refreshMe_BM(indent);
                        }
                        else
                        {
                            _myHelpPnl.bringToFront(indent);
                            refreshMe(indent);
                        }
                        
                    }
                    APP.addDoNothingDelay(indent);
                }
            }



        }

        
    }
}
