/*
 * Handles mouse input on bitmap-backed controls of the forms layer: double-click, leave, hover,
 * down, drag, up, back and wheel. The event-side methods do little work directly. They clear
 * shared state and queue a matching *_sync method through APP.addMyToDo or APP.addMyToDo1, and
 * that method runs later from the to-do queue. Most sync methods return early while
 * MyView_Stk.ActivePinching is set, then branch on the kind of control: list view, label, forms
 * button, editor page or text box, keyboard, or general bitmap. State is shared through statics on
 * APP, MyView_Stk and MyForms, such as the hover timestamp, the selected button and the original
 * down point. Each shifted or unshifted overload only fixes the shifted flag and forwards to the
 * full method.
 */
using System;
using System.Linq;
using System.Numerics;
using System.Drawing;
using static DebugStuff.Global;
using static DebugStuff.MyDebug;
using static FenvaTra.SysConst;

using FenvaTra;
using System.Windows;
using DebugStuff;

namespace FenvaTra {
    using static DebugStuff.Global;
    using static DebugStuff.MyDebug;
    using MathNet.Numerics.LinearAlgebra;

    /// <summary>
    /// This file contains code related to forms
    /// </summary>
    public partial class MyForms {
        public partial class MyControl_BitMap : MyView {

            /// <summary>
            /// Double-click: the last touched list view is cleared even before
            /// Global.isGlobalReady. Once ready, it resets the hover-down flag, hides the tool tip,
            /// adds a task item to MyToDoSemaphore and zeroes the debug mouse-down and
            /// mouse-stopped markers. When doTouchEvents is set it queues BM_doMouseDblClk_sync
            /// with a time of 0. isMouseDown is cleared on every path that gets past the readiness
            /// check.
            /// </summary>
            public void BM_doMouseDblClk(string indent, MyPoint pt) {
                theLastListViewTouched = null;
                if (!Global.isGlobalReady) { return; }

                APP.setForms_Hover_isDown(indent, false);
                myToolTip_turnOff(indent);

                MyToDoSemaphore.addItem(indent, MyToDoSemaphore.eWhatAction.task);

                MyDebug.Debug_MouseDown = MyDebug.Debug_MouseStopped = false;
                MyDebug.Debug_MouseDownAt = MyDebug.Debug_MouseStoppedAt = 0;
                // Writes the same log line five times, with ix counting from 5 down to 1.
                for (var ix = 5; ix > 0; ix--) {
                    MyDebug.DPrint(Global.sprintf("{0}DblClk: {1}    {2}", indent, NamedPtr, pt.ToString()));
                }

                if (this.doTouchEvents) {
                    APP.addMyToDo (indent, APP.eToDo.eBM_mouse, BM_doMouseDblClk_sync, pt, 0);
                }
                isMouseDown = false;
            }
            /// <summary>
            /// Hover is stopped before the readiness check, so it stops even while
            /// Global.isGlobalReady is false. The queued sync half receives the current run time,
            /// which it uses to log the queue delay.
            /// </summary>
            public void BM_doMouseLeave(string indent, MyPoint pt) {
                APP.Forms_MouseHover_Stop(indent);
                theLastListViewTouched = null;
                if (!Global.isGlobalReady) { return; }
                if (APP.Debug_Hover) { MyDebug.DPrint(Global.sprintf("{0} sawMouseLeave:   {1}", indent, pt.ToString())); }
                if (this.doTouchEvents) {
                    APP.addMyToDo (indent, APP.eToDo.eBM_mouse, BM_doMouseLeave_sync, pt, MyClk.CurrentRunTime ());
                }
            }
            /// <summary>
            /// Runs from the to-do queue, where tm is the run time stamped by BM_doMouseLeave and
            /// is used only for the "ms to sync" log. During a pinch it stops hover and leaves
            /// mouseOverThisBM as it is. Otherwise it clears mouseOverThisBM. It returns true on
            /// every path.
            /// </summary>
            public bool BM_doMouseLeave_sync(string indent, MyPoint pt, long tm, bool na, bool na1) {
                if (APP.Debug_Hover) { MyDebug.DPrint(Global.sprintf("{0} pt: {1}        ms to sync: {2}", indent, pt.ToString(), MyClk.calcDeltaTime_ms(tm)), printOnlyOnce: false); }
                if (!Global.isGlobalReady) {
                    return true;
                }
                MyDebug.DoAssert(APP.InMainThread, "Must be in the main thread here, vs. an Event");
                if (MyView_Stk.ActivePinching) {
                    APP.Forms_MouseHover_Stop(indent);
                    MyDebug.DPrint(Global.sprintf("{0} ActivePinching, ignore the MouseDrag", indent));
                    return true;
                }
                mouseOverThisBM = null;
                return true;
            }
            /// <summary>
            /// Hover does nothing before readiness, while Forms_MouseHover_IgnoreNextHoverToolTip
            /// is set, or when doTouchEvents is off. If a tool tip is showing, it is turned off
            /// once the pointer has moved far enough from where the tip was shown. If no tool tip
            /// is showing, a sync hover is queued only when more than 250 ms have passed since the
            /// last handled hover.
            /// </summary>
            public void BM_doMouseHover(string indent, MyPoint pt) {
                if (!Global.isGlobalReady) {
                    if (APP.Debug_Hover) { MyDebug.DPrint(Global.sprintf("{0} !Global.isGlobalReady", indent)); }
                    return;
                }
                if (APP.Forms_MouseHover_IgnoreNextHoverToolTip) {
                    if (APP.Debug_Hover) { MyDebug.DPrint(Global.sprintf("{0} Forms_MouseHover_IgnoreNextHoverToolTip set unexpectedly {1}", indent, getTop(indent))); }
                    return;
                }

                if (this.doTouchEvents) {
                    if (MyView_Stk.ActivePinching) {
                        APP.Forms_MouseHover_Stop(indent);
                        MyDebug.DPrint(Global.sprintf("{0} ActivePinching, ignore the MouseDrag", indent));
                        return;
                    }

                    if (MyForms.myToolTipIsOn) {
                        if (APP.Debug_Hover) { MyDebug.DPrint(Global.sprintf("{0} myToolTipsIsOn", indent)); }
                        // The rectangle spans the tool tip point and the current point, and the
                        // test adds the absolute width and height. For example, a tip at (10,10)
                        // with the pointer at (30,25) gives 20 + 15 = 35. That total is compared
                        // with twice kHeaderButton_H, and Math.Abs keeps the test independent of
                        // any sign in width or height.
                        var tr = MyForms.getRectFrom_Pts(APP.Forms_MouseHover_TT_Pt, pt);
                        if (Math.Abs(tr.Width) + Math.Abs(tr.Height) > (kHeaderButton_H * 2)) {
                            MyDebug.DPrint(Global.sprintf("{0} turn off as we've moved: {1}", indent, tr.ToString()));
                            MyForms.myToolTip_turnOff(indent);
                        }
                    } else {
                        var lst_hoverTimeHandled = MyForms.lastHoverTimeHandled;
                        // The stamp is copied into a local and passed by ref, so calcDeltaTime_ms
                        // can change it. That possibly changed value is written back with
                        // setlastHoverTimeHandled only when a hover is actually queued.
                        var del_hoverTimeHandled = MyClk.calcDeltaTime_ms(ref lst_hoverTimeHandled);

                        // Throttle: with 300 ms since the last handled hover, the sync hover is
                        // queued and the stamp is stored. With 100 ms, nothing is queued and the
                        // stamp is left alone.
                        if (del_hoverTimeHandled > 250) {
                            MyForms.setlastHoverTimeHandled(indent, lst_hoverTimeHandled);
                            if (APP.Debug_Hover) { MyDebug.DPrint(Global.sprintf("{0}{1}  APP.addMyToDo1  BM_doMouseHover_sync", indent, NamedPtr)); }
                            APP.addMyToDo1(indent, APP.eToDo.eBM_mouse, BM_doMouseHover_sync, this, pt);
                        }
                        // A zero stamp means no hover has been recorded yet. Setting it to the
                        // current run time gives the next hover a starting point for the 250 ms
                        // gap.
                        if (MyForms.lastHoverTimeHandled == 0) {
                            MyForms.setlastHoverTimeHandled(indent, MyClk.CurrentRunTime());
                        }

                    }
                }
            }

            /// <summary>
            /// Same as mouse up, but forwards with shifted set to true.
            /// </summary>
            public bool BM_doMouseShifted_sync(string indent, MyPoint pt, long timeDownDelta, bool rightButton, bool ctrlDown) {
                return BM_doMouseUp_sync(indent, pt, timeDownDelta: timeDownDelta, rightButton: rightButton, ctrlDown: ctrlDown, shifted: true);
            }

            public bool BM_doMouseUp_sync(string indent, MyPoint pt, long timeDownDelta, bool rightButton, bool ctrlDown) {
                return BM_doMouseUp_sync(indent, pt, timeDownDelta: timeDownDelta, rightButton: rightButton, ctrlDown: ctrlDown, shifted: false);
            }
            /// <summary>
            /// Mouse up: it clears SelectionRect_SavedStartRow and ignores pinches, also clearing
            /// DD__ state in that case. It may then close all menus and turns off diagnostics and
            /// hover on all forms before handling the touch by control kind. Exceptions are logged
            /// by DumpException_no_Assert and not rethrown, and the result is always true.
            /// </summary>
            public bool BM_doMouseUp_sync(string indent, MyPoint pt, long timeDownDelta, bool rightButton, bool ctrlDown, bool shifted) {
                bool ret = true;
                try {
                    APP.SelectionRect_SavedStartRow = null;
                    if (APP.Debug_Hover) { MyDebug.DPrint(Global.sprintf("{0}hover-test pt: {1}", indent, pt.ToString())); }
                    if (MyView_Stk.ActivePinching) {
                        APP.DD__Clear(indent);
                        APP.Forms_MouseHover_Stop(indent);
                        MyDebug.DPrint(Global.sprintf("{0} ActivePinching, ignore the MouseDrag", indent));
                        return ret;
                    }

                    // Menus close only when every one of these holds: this is not a menu button,
                    // no DD__ target is awaited, no DD__OPMenu replace is in progress,
                    // Skip_DD_Clear is off, and both color-on-touch settings are nonzero.
                    if (!this.isMenuButton && !APP.DD__isState(APP.eDD__State.NeedTarget) && !APP.DD__OPMenu_DoingReplace()) {
                        if (!APP.Skip_DD_Clear && APP.ColorFontOnTouch != 0 && APP.ColorCellOnTouch != 0) {
                            APP.AllMenus_Off(indent);
                        }
                    }

                    MyDebug.DPrint(Global.sprintf("{0}{1}            raw: {2}", indent, NamedPtr, pt.ToString()));
                    MyForms.TurnDiags_Off_allForms(indent);
                    APP.Forms_MouseHover_Stop(indent);

                    if (HoverTouchTimer_Triggered) {
                        HoverTouchTimer_Triggered = false;
                    }

                    // Labels clear DD__ state before LB_doLabel_Clicked runs and turn the key
                    // highlight off afterwards.
                    if (this.isFormsLabel) {
                        MyDebug.DPrint(Global.sprintf("{0} LB_doLabel_Clicked", indent));
                        APP.DD__Clear(indent);
                        MyForms.LB_doLabel_Clicked(indent, myLabel);
                        APP.Key_HighLight_TurnOff(indent);
                    } else if (this.isListView) {
                        MyDebug.DPrint(Global.sprintf("{0} raw: {1}", indent, pt.ToString()));
                        // The list view receives both the point converted by
                        // myVS.myConvertToGlobal and the raw pt. It also gets the press duration
                        // as deltaTM and the current scroll offset myScrollBy.
                        var usePt = myVS.myConvertToGlobal(indent, pt);

						MyDebug.DPrint(Global.sprintf("{0} this: {1}   this.myVS: {2}", indent, NamedPtr, myVS?.namedPtr));
						MyDebug.DPrint_Output(Global.sprintf("{0} this: {1}   this.myVS.scrollBy: {2}", indent, NamedPtr, myVS.myScrollBy));

						APP.DD__Clear(indent);
						myListView?.LV_doMouseUp(indent, usePt, pt, deltaTM: timeDownDelta, rightButton: rightButton, myVS.myScrollBy);
					}
                    else if (this.isFormsButton) {
                        // Before the click handler runs, the button press clears lastHoverControl
                        // and pending speech.
                        lastHoverControl = null;
                        APP.Speak_clear(indent);
                        MyForms.BT_doButton_Clicked(indent, myButton, pt);
                        // The DD__ clear is queued rather than done at once. It is skipped for the
                        // shift, hamburger, matrix and matrix-menu buttons, so those buttons keep
                        // the current DD__ state. It also requires Skip_DD_Clear to be off and
                        // both color settings to be nonzero.
                        if (myButton != Form_Editor._myShiftBut && myButton != Form_Editor._myHamburgerBut && myButton != Form_Editor._myMatrixBut && myButton != APP.MatrixMenuBut &&
                            !APP.Skip_DD_Clear
                            && APP.ColorFontOnTouch != 0 && APP.ColorCellOnTouch != 0) {
                            APP.addMyToDo(indent, APP.eToDo.eDD_Clear);
                        }
                        APP.Key_HighLight_TurnOff(indent);
                    }
					else {
						// This is a touch for a General Bitmap

						if (myVS == null) {
							MyDebug.DPrint(Global.sprintf("{0}          myVS == null           {1}", indent, NamedPtr));
							// Without myVS, only the editor header panel reacts, and it reacts as
							// an escape press. Every other bitmap ignores the touch and returns
							// true.
							if (this == Form_Editor._this_._myHeaderPnl) {
								MyDebug.DPrint(Global.sprintf("{0} treat header touches as escape key", indent));
								Form_Editor.BT_Clk__escapeBut(indent);
							} else {
								MyDebug.DPrint(Global.sprintf("{0}   myVS is null don't do anything", indent, pt.ToString()));
							}
							return ret;
						}
                        var usePt = pt;
						// The point is scaled by the reciprocal of myViewScaleFactor before it
						// reaches MyStackView_TouchUp. A factor of 2 gives a scale of 0.5.
						var usePt1 = usePt.ScaleBy(1f / myVS.myViewScaleFactor);
						if (APP.Debug_Hover) {
							MyDebug.DPrint(Global.sprintf("hover-test pt: {0}   ", usePt1.ToString()));
						}
						myVS.MyStackView_TouchUp(indent, usePt1, rightButton, ctrlDown, shifted);
					}
                }
                catch (Exception ex) { Global.DumpException_no_Assert(ex, indent); }
                return ret;
            }
            /// <summary>
            /// Back handling depends on the top form. The informational, account and message forms
            /// call doBackButton. The picker calls Form_Picker.BT_Clk__dirUpBut. The editor queues
            /// eButton_Escape. Any other top form does nothing, and unlike the other sync methods
            /// no pinch check is made.
            /// </summary>
            public bool BM_doMouseBack_sync(string indent, MyPoint pt, long tm, bool rightButton, bool ctrlDown) {
                var eform = getTop(indent);
                MyDebug.DPrint(Global.sprintf("{0} {1}", indent, eform));
                switch (eform) {
                    case eForms.eForm_About:
                    case eForms.eForm_BugReport:
                    case eForms.eForm_Enter:
                    case eForms.eForm_Home:
                    case eForms.eForm_Register:
                    case eForms.eForm_Signin:
                    case eForms.eForm_Profile:
                    case eForms.eForm_Message:
                        doBackButton(indent, eform);
                        break;
                    case eForms.eForm_Picker:
                        Form_Picker.BT_Clk__dirUpBut(indent);
                        break;
                    case eForms.eForm_Editor:
                        APP.addMyToDo(indent, APP.eToDo.eButton_Escape);
                        break;
                }
                return true;
            }
            public bool BM_doMouseDown_shifted_sync(string indent, MyPoint pt, long tm, bool rightButton, bool ctrlDown) {
                return BM_doMouseDown_sync(indent, pt, tm, rightButton, ctrlDown, true);
            }
            public bool BM_doMouseDown_sync(string indent, MyPoint pt, long tm, bool rightButton, bool ctrlDown) {
                return BM_doMouseDown_sync(indent, pt, tm, rightButton, ctrlDown, false);
            }

            /// <summary>
            /// Mouse down: it ignores pinches and turns diagnostics off. It stores the same
            /// unconverted pt through both MyView_Stk.setOrig_Pt and setOrig_Pt_raw, then handles
            /// the press by control kind. Exceptions are logged and swallowed, and the result is
            /// always true.
            /// </summary>
            public bool BM_doMouseDown_sync(string indent, MyPoint pt, long tm, bool rightButton, bool ctrlDown, bool shifted) {
                bool ret = true;
                try {
                    APP.SelectionRect_SavedStartRow = null;
                    MyDebug.DPrint(Global.sprintf("{0} pt: {1}     {2}       this.isEditorPage: {3}      ms to sync: {4}", indent, pt.ToString(), NamedPtr, isEditorPage, MyClk.calcDeltaTime_ms(tm)));
                    if (MyView_Stk.ActivePinching) {
                        APP.Forms_MouseHover_Stop(indent);
                        MyDebug.DPrint(Global.sprintf("{0} ActivePinching, ignore the MouseDrag", indent));
                        return ret;
                    }
                    TurnDiags_Off_allForms(indent);

                    if (HoverTouchTimer_Triggered) {
                        HoverTouchTimer_Triggered = false;
                        if (APP.Debug_Hover) { MyDebug.DPrint(Global.sprintf("{0} HoverTouchTimer_Triggered", indent)); }
                    }
                    MyView_Stk.setOrig_Pt(indent, pt);
                    MyView_Stk.setOrig_Pt_raw(indent, pt);
                    if (this.isListView) {
                        if (myVS != null) {
                            MyDebug.DPrint(Global.sprintf("{0}   raw: {1}", indent, pt.ToString()));
                            var usePt = myVS.myConvertToGlobal(indent, pt);
                            MyDebug.DPrint(Global.sprintf("{0} usePt: {1}", indent, usePt.ToString()));
                            myListView.LV_doMouseDown(indent, usePt);
                        }
                    } else if (this.isFormsButton) {
                        // With useTouchHold_ToolTips on, the press stores everything a
                        // touch-and-hold tool tip uses: the point, the button, the hold flag, the
                        // free-running clock time and the hover control.
                        if (APP.useTouchHold_ToolTips) {
                            APP.setMouseTT_atPt (indent, pt);
                            // The cast throws if this is not a MyControl_Button. Any such
                            // exception lands in the catch below and is only logged.
                            APP.MouseDown_OnButton = (MyControl_Button)this;
                            APP.MouseDownHold_ToolTip = true;
                            APP.DD__setTouchHoldDownAt (indent, APP.getFreeRunClkCurrent());
                            APP.setForms_Hover_Control (indent, this);
                        }
                        // Buttons flagged isExecuteOnDown run the full mouse-up path right away,
                        // with tm passed in the timeDownDelta position. Other buttons become
                        // APP.Selected_Button, stamp Button_DownAt and are refreshed.
                        if (this.isExecuteOnDown) {
                            BM_doMouseUp_sync (indent, pt, tm, rightButton: rightButton, ctrlDown: ctrlDown);
                        } else {
                            var doingUp = false;
                            if (!doingUp) {
                                APP.setSelected_Button(indent, myVS);
                                APP.Button_DownAt = MyClk.CurrentRunTime();
                                APP.RefreshMe(indent, APP.Selected_Button, false);
                            }
                        }
                    } else if (this.isEditorPage || this.isFormsTextBox) {
                        // Editor pages and text boxes need myVS. Their point is scaled by the
                        // reciprocal of myViewScaleFactor, as in the mouse-up path.
                        if (myVS == null) {
                            MyDebug.DPrint(Global.sprintf("{0}   myVS is null", indent));
                            return ret;
                        }
                        MyDebug.DPrint(Global.sprintf("{0}   {1}", indent, pt.ToString()));  
                        myVS.MyStackView_TouchDown(indent, pt.ScaleBy(1f / myVS.myViewScaleFactor), rightButton, shifted);
                    } else if (myVS != null && myVS.Get_myKeyboard(false) != null) {
                        var usePt = myVS.myConvertToGlobal(indent, pt);
                        MyPoint ptW = null;
                        ShapeCursor ptS;
                        APP.LB_Down_ForRepeat = myVS.FindTopMost_myBase(indent, usePt, ref ptW, out ptS, false);
                        if (APP.LB_Down_ForRepeat != null) {
                            APP.LB_Down_ForRepeat = APP.LB_Down_ForRepeat.GetChild_myNode();
                            var kk = APP.LB_Down_ForRepeat.Get_myKey();
                            if (kk != null) {
                                APP.CurrentKeyHighlighted = kk;
                                APP.RefreshMe(indent, APP.CurrentKeyboard, false);
                            }
                        }
                    } else {
                        // Any other control clears DD__ state and only logs.
                        APP.DD__Clear(indent);
                        MyDebug.DPrint(Global.sprintf("{0} Don't know where we are   {1}", indent, NamedPtr));
                    }
                }
                catch (Exception ex) {
                    DumpException_no_Assert(ex, indent);
                }
                return ret;
            }
            public bool BM_doMouseShiftedDrag_sync(string indent, MyPoint pt, long tm, bool rightButton, bool ctrlDown) {
                return BM_doMouseDrag_sync(indent, pt, tm, rightButton, ctrlDown, shifted: true);
            }
            /// <summary>
            /// Drag: hover is stopped on every call, even during a pinch. List views pan with the
            /// raw point and -1. Buttons become lastHoverControl and clear speech. Editor pages and
            /// text boxes pan myVS with the scaled point. Other controls only get diagnostics
            /// turned off.
            /// </summary>
            public bool BM_doMouseDrag_sync(string indent, MyPoint pt, long tm, bool rightButton, bool ctrlDown, bool shifted) {
                bool ret = true;
                try {
                    if (APP.Debug_EqEditTouches) {
                        MyDebug.DPrint(Global.sprintf("{0} pt: {1}        ms to sync: {2}", indent, pt.ToString(), MyClk.calcDeltaTime_ms(tm)));
                    }
                    APP.Forms_MouseHover_Stop(indent);
                    if (MyView_Stk.ActivePinching) {
                        MyDebug.DPrint(Global.sprintf("{0} ActivePinching, ignore the MouseDrag", indent));
                        return ret;
                    }

                    TurnDiags_Off_allForms(indent);
                    if (this.isListView) {
                        MyDebug.DPrint_Output(Global.sprintf("{0} raw: {1}", indent, pt.ToString()));
                        var usePt = pt;

						myListView.LV_doMousePanning(indent, usePt, -1);
                    } else if (this.isFormsButton) {
                        lastHoverControl = this;
                        APP.Speak_clear(indent);
                    } else if (this.isEditorPage || this.isFormsTextBox) {
                        if (myVS == null) {
                            MyDebug.DPrint(Global.sprintf("{0}   myVS is null", indent));
                            return ret;
                        }
                        myVS.MyStackView_Panning(indent, pt.ScaleBy(1f / myVS.myViewScaleFactor), false, shifted);
                    }
                }
                catch (Exception ex) { Global.DumpException_no_Assert(ex, indent); }

                return ret;
            }
            /// <summary>
            /// Wheel handling is static and works on whichever form is on top, not on this control.
            /// It first resets the DD__ touch-hold stamp to 0. Only the picker, register and home
            /// forms have a list chosen here, and for that list my_ViewStk is preferred over myVS.
            /// </summary>
            public static bool BM_doMouseWheelList_sync(string indent, int delta) {
                bool ret = true;
                try {
                    APP.DD__setTouchHoldDownAt(indent, 0);
                    if (MyView_Stk.ActivePinching) {
                        APP.Forms_MouseHover_Stop(indent);
                        MyDebug.DPrint(Global.sprintf("{0} ActivePinching, ignore the MouseDrag", indent));
                        return ret;
                    }

                    MyControl_ListView iis = null;
                    switch (getTop(indent)) {
                        case eForms.eForm_Picker:
                            iis = MyForms.Form_Picker._myFsList;
                            break;
                        case eForms.eForm_Register:
                            iis = MyForms.Form_Register._myUser_List;
                            break;
                        case eForms.eForm_Home:
                            iis = MyForms.Form_Home._myHistoryList;
                            break;
                    }
                    if (iis != null) {
                        MyDebug.DPrint(Global.sprintf("{0}{1} raw: {2}", indent, iis.NamedPtr, delta));

                        var top = 0;
                        var vs = iis.my_ViewStk;
                        if (vs == null) {
                            vs = iis.myVS;
                        }
                        if (vs != null) {
                            // A view with two or fewer children is pinned at scroll 0 instead of
                            // being scrolled, and the last scroll is also set to 0.
                            if (vs.Count <= 2) {
                                vs.setScrollBy(indent, 0, top);
                                vs.setLastScrollBy(indent, 0);
                                vs.setUseExistingBM(indent);
                                iis.refreshMe_BM(indent, "");
                            } else {
                                // The top of the last row is passed as the limit to setScrollBy.
                                // For example, myScrollBy 40, delta -120 and a last row top of 600
                                // give setScrollBy(-80, 600). The cast to MyStack throws if the
                                // last child is another type, and that exception is caught and
                                // logged.
                                var lastV = (MyStack)vs.ChildLast();
                                if (lastV != null) {
                                    top = lastV.myTop;
                                }
                                MyDebug.DPrint(Global.sprintf("{0}{1} topOfLastRow: {2}", indent, iis.NamedPtr, top));

                                vs.setScrollBy(indent, vs.myScrollBy + delta, top);
                                // The last scroll is read back from vs.myScrollBy after
                                // setScrollBy, so it records whatever value setScrollBy kept.
                                vs.setLastScrollBy(indent, vs.myScrollBy);
                                vs.setUseExistingBM(indent);
                                iis.refreshMe_BM(indent, "");
                            }
                        }
                    } else if (MyForms.getTop(indent) == eForms.eForm_Editor) {
                        // With no list chosen and the editor on top, the delta is queued through
                        // addMyToDo_combineScroll_Editor as an eScrollWheel item. Any other form
                        // only logs.
                        APP.addMyToDo_combineScroll_Editor(indent, APP.eToDo.eScrollWheel, delta);
                    }
                    else {
                        MyDebug.DPrint(Global.sprintf("{0} raw: {1}  not a list view", indent, delta));
                    }
                }
                catch (Exception ex) { Global.DumpException_no_Assert(ex, indent); }
                return ret;
            }
        }
    }
}
