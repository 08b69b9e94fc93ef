/*
 * Routes opening, closing and message or diagnostic switches across a fixed set of singleton form
 * classes, each reached through its static _this_ and, where it matters, guarded by haveInstance.
 * OpenFormForType looks a form up with getForm and passes it to buildAndOpen. buildAndOpen closes
 * the current top form unless it is the same type, then calls OpenForm. setIsOpenFor marks one
 * form and clears the open flag on the others that exist. SetKeyboard sizes the on-screen keyboard
 * to the form's main panel and pins it near the bottom, shifted per platform.
 * StartBuildForm_Instance runs BuildForm at once or queues it on the UI thread.
 */
using System;
using System.Dynamic;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq.Expressions;
using System.Management;
using System.Windows.Forms;
using DebugStuff;
using System.Runtime.CompilerServices;
using static FenvaTra.Dynamics;
using static FenvaTra.SysConst;
using static FenvaTra.APP;

using Rectangle = System.Drawing.Rectangle;
using Point = System.Drawing.Point;
using Color = System.Drawing.Color;

using Font = System.Drawing.Font;
using Image = System.Drawing.Image;
using Pen = System.Drawing.Pen;

using FenvaTra;
using PdfSharp.Pdf;



namespace FenvaTra {
    public partial class MyForms {

        /// <summary>
        /// Creates the backing list on first read, so callers of this property never get null once
        /// it has been read.
        /// </summary>
        public static MyLinkedList<MyFormType> listOfForms {
            get {
                if (___listOfForms == null) {
                    ___listOfForms = new MyLinkedList<MyFormType>("");
                }
                return ___listOfForms;
            }
        }



        /// <summary>
        /// Covers eleven form types (Waiting is not among them), and each one is touched only if an
        /// instance exists. A form whose LEAVE_MSG_ON is set keeps its messages. The caller-info
        /// parameters only feed the debug print when Debug_Hover is on.
        /// </summary>
        public static void TurnMsgs_Off_allForms(string indent, bool fromButtonClk = false, [CallerMemberName] string m = "", [CallerFilePath] string s = "", [CallerLineNumber] int n = 0) {
            if (Debug_Hover) MyDebug.DPrint(Global.sprintf("{0} TurnMsgs_Off_allForms", indent), false, m, s, n);
            if (Form_About.haveInstance() && !Form_About._this_.LEAVE_MSG_ON) Form_About._this_.TurnMsgs_Off(indent, fromButtonClk);
            if (Form_Monitor.haveInstance() && !Form_Monitor._this_.LEAVE_MSG_ON) Form_Monitor._this_.TurnMsgs_Off(indent, fromButtonClk);
            if (Form_BugReport.haveInstance() && !Form_BugReport._this_.LEAVE_MSG_ON) Form_BugReport._this_.TurnMsgs_Off(indent, fromButtonClk);
            if (Form_Editor.haveInstance() && !Form_Editor._this_.LEAVE_MSG_ON) Form_Editor._this_.TurnMsgs_Off(indent, fromButtonClk);
            if (Form_Enter.haveInstance() && !Form_Enter._this_.LEAVE_MSG_ON) Form_Enter._this_.TurnMsgs_Off(indent, fromButtonClk);
            if (Form_Home.haveInstance() && !Form_Home._this_.LEAVE_MSG_ON) Form_Home._this_.TurnMsgs_Off(indent, fromButtonClk);
            if (Form_Picker.haveInstance() && !Form_Picker._this_.LEAVE_MSG_ON) Form_Picker._this_.TurnMsgs_Off(indent, fromButtonClk);
            if (Form_Profile.haveInstance() && !Form_Profile._this_.LEAVE_MSG_ON) Form_Profile._this_.TurnMsgs_Off(indent, fromButtonClk);
            if (Form_Register.haveInstance() && !Form_Register._this_.LEAVE_MSG_ON) Form_Register._this_.TurnMsgs_Off(indent, fromButtonClk);
            if (Form_Settings.haveInstance() && !Form_Settings._this_.LEAVE_MSG_ON) Form_Settings._this_.TurnMsgs_Off(indent, fromButtonClk);
            if (Form_Signin.haveInstance() && !Form_Signin._this_.LEAVE_MSG_ON) Form_Signin._this_.TurnMsgs_Off(indent, fromButtonClk);
        }
        /// <summary>
        /// Same set of eleven forms as TurnMsgs_Off_allForms, but here there is no LEAVE_MSG_ON
        /// exception, so every existing form has its diagnostics turned off.
        /// </summary>
        public static void TurnDiags_Off_allForms(string indent, [CallerMemberName] string m = "", [CallerFilePath] string s = "", [CallerLineNumber] int n = 0) {
            if (Form_About.haveInstance()) Form_About._this_.TurnDiag_Off(indent);
            if (Form_Monitor.haveInstance()) Form_Monitor._this_.TurnDiag_Off(indent);
            if (Form_Profile.haveInstance()) Form_Profile._this_.TurnDiag_Off(indent);
            if (Form_Register.haveInstance()) Form_Register._this_.TurnDiag_Off(indent);
            if (Form_Editor.haveInstance()) Form_Editor._this_.TurnDiag_Off(indent);
            if (Form_BugReport.haveInstance()) Form_BugReport._this_.TurnDiag_Off(indent);
            if (Form_Enter.haveInstance()) Form_Enter._this_.TurnDiag_Off(indent);
            if (Form_Home.haveInstance()) Form_Home._this_.TurnDiag_Off(indent);
            if (Form_Picker.haveInstance()) Form_Picker._this_.TurnDiag_Off(indent);
            if (Form_Settings.haveInstance()) Form_Settings._this_.TurnDiag_Off(indent);
            if (Form_Signin.haveInstance()) Form_Signin._this_.TurnDiag_Off(indent);
        }

        /// <summary>
        /// Returns a form only if its instance already exists, so it gives null for forms never
        /// created. It also gives null for any type not listed, such as Waiting.
        /// </summary>
        public static MyFormType getInstance(string indent, eForms type) {
            switch (type) {
                #region Cases
                case MyForms.eForms.eForm_About: if (Form_About.haveInstance()) return Form_About._this_; break;
                case MyForms.eForms.eForm_Monitor: if (Form_Monitor.haveInstance()) return Form_Monitor._this_; break;
                case MyForms.eForms.eForm_BugReport: if (Form_BugReport.haveInstance()) return Form_BugReport._this_; break;
                case MyForms.eForms.eForm_Editor: if (Form_Editor.haveInstance()) return Form_Editor._this_; break;
                case MyForms.eForms.eForm_Enter: if (Form_Enter.haveInstance()) return Form_Enter._this_; break;
                case MyForms.eForms.eForm_Home: if (Form_Home.haveInstance()) return Form_Home._this_; break;
                case MyForms.eForms.eForm_Picker: if (Form_Picker.haveInstance()) return Form_Picker._this_; break;
                case MyForms.eForms.eForm_Register: if (Form_Register.haveInstance()) return Form_Register._this_; break;
                case MyForms.eForms.eForm_Profile: if (Form_Profile.haveInstance()) return Form_Profile._this_; break;
                case MyForms.eForms.eForm_Settings: if (Form_Settings.haveInstance()) return Form_Settings._this_; break;
                case MyForms.eForms.eForm_Signin: if (Form_Signin.haveInstance()) return Form_Signin._this_; break;
                    #endregion Cases
            }
            return null;
        }
        /// <summary>
        /// The tooltip is switched off first, then the chosen form gets t_or_f. Every other listed
        /// form that exists is forced closed, so at most one of them is flagged open afterwards;
        /// Monitor is not in the clearing list and keeps its flag.
        /// </summary>
        public static void setIsOpenFor(string indent, MyFormType theForm, bool t_or_f, [CallerMemberName] string m = "", [CallerFilePath] string s = "", [CallerLineNumber] int n = 0) {
            eForms type = theForm.theType;
            myToolTip_turnOff(indent);
            theForm.setisOpen(indent, t_or_f);
            // The ?. is needed because getInstance returns null for a form that has no instance
            // yet.
            if (type != eForms.eForm_About) getInstance(indent, eForms.eForm_About)?.setisOpen(indent, false);
            if (type != eForms.eForm_BugReport) getInstance(indent, eForms.eForm_BugReport)?.setisOpen(indent, false);
            if (type != eForms.eForm_Editor) getInstance(indent, eForms.eForm_Editor)?.setisOpen(indent, false);
            if (type != eForms.eForm_Enter) getInstance(indent, eForms.eForm_Enter)?.setisOpen(indent, false);
            if (type != eForms.eForm_Home) getInstance(indent, eForms.eForm_Home)?.setisOpen(indent, false);
            if (type != eForms.eForm_Profile) getInstance(indent, eForms.eForm_Profile)?.setisOpen(indent, false);
            if (type != eForms.eForm_Picker) getInstance(indent, eForms.eForm_Picker)?.setisOpen(indent, false);
            if (type != eForms.eForm_Register) getInstance(indent, eForms.eForm_Register)?.setisOpen(indent, false);
            if (type != eForms.eForm_Settings) getInstance(indent, eForms.eForm_Settings)?.setisOpen(indent, false);
            if (type != eForms.eForm_Signin) getInstance(indent, eForms.eForm_Signin)?.setisOpen(indent, false);
        }
        /// <summary>
        /// Unlike getInstance, this reads _this_ directly with no haveInstance check, and it
        /// includes Waiting. eForms.none yields null quietly; any unlisted value trips the assert
        /// and also yields null.
        /// </summary>
        public static MyFormType getForm(eForms which) {
            MyFormType myForm = null;
            switch (which) {
                #region Cases
                case MyForms.eForms.eForm_About: myForm = Form_About._this_; break;
                case MyForms.eForms.eForm_Monitor: myForm = Form_Monitor._this_; break;
                case MyForms.eForms.eForm_BugReport: myForm = Form_BugReport._this_; break;
                case MyForms.eForms.eForm_Editor: myForm = Form_Editor._this_; break;
                case MyForms.eForms.eForm_Enter: myForm = Form_Enter._this_; break;
                case MyForms.eForms.eForm_Home: myForm = Form_Home._this_; break;
                case MyForms.eForms.eForm_Picker: myForm = Form_Picker._this_; break;
                case MyForms.eForms.eForm_Register: myForm = Form_Register._this_; break;
                case MyForms.eForms.eForm_Profile: myForm = Form_Profile._this_; break;
                case MyForms.eForms.eForm_Settings: myForm = Form_Settings._this_; break;
                case MyForms.eForms.eForm_Waiting: myForm = Form_Waiting._this_; break;
                case MyForms.eForms.eForm_Signin: myForm = Form_Signin._this_; break;
                case MyForms.eForms.none: break;
                default: MyDebug.DoAssert(false, "Handle all form types here: " + which.ToString()); break;
                    #endregion Cases
            }
            return myForm;
        }
        /// <summary>
        /// Resolves the enum with getForm and delegates to the overload that takes the form object.
        /// Because skipPop defaults to true, loadTopForm runs only when a caller passes false.
        /// </summary>
        public static void CloseForm(string indent, eForms which = eForms.all, bool skipPop = true) {
            MyDebug.DPrint_whereFrom(Global.sprintf("{0}  skipPop: {1}", which, skipPop));
            MyFormType theForm = getForm(which);
            if (theForm != null) CloseForm(indent, theForm, false);

            if (!skipPop) loadTopForm(indent);

        }
        /// <summary>
        /// Menus are always cleared, even when theForm is null; with a null form nothing else
        /// happens.
        /// </summary>
        public static void buildAndOpen(string indent, MyFormType theForm, int pageNumInForm = 0, bool fromNavButton = false, bool alternate_form = false) {

            try {
                APP.AllMenus_Off_noRefresh(indent);
                if (theForm != null) {


                    MyDebug.DPrint_whereFrom(Global.sprintf("{0} {1}  buildAndOpen   theForm {2}", indent, theForm.theType.ToString(), theForm.NamedPtr), MyDebug.kDeepStack);
                    // The keyboard is hidden before any form switch so it does not carry over onto
                    // the next form.
                    APP.Keyboard_Off(indent);

                    var topIsSame = false;
                    // When the top form has the same type as the one requested, it is not closed.
                    // OpenForm is called again on it (so a nav-button press can move pages) and
                    // the method returns early. Otherwise the old top form gets OnFormClose before
                    // the new one opens.
                    var topForm = getTopInstance(indent);
                    if (topForm?.theType == theForm.theType) {
                        topIsSame = true;
                    } else {
                        topForm?.OnFormClose(indent);
                    }
                    if (topIsSame) {
                        MyDebug.DPrint(Global.sprintf("{0} {1}  already open, open again if navButton", indent, theForm.theType.ToString()));
                        OpenForm(indent, theForm, pageNumInForm, fromNavButton, false, alternate_form);


                        return;
                    }


                    // autoSigninCnt counts sign-in opens that keep the progress panel showing. At
                    // 0 the panel is turned off. Otherwise the count drops by one and is clamped
                    // at zero; for example, with a count of 1, this open keeps the panel and the
                    // next Signin open hides it.
                    if (theForm is Form_Signin) {
                        if (autoSigninCnt == 0) Form_Signin.TurnOff_ProgressPanel(indent);
                        else { autoSigninCnt--; autoSigninCnt = Math.Max(autoSigninCnt, 0); }

                    }
                    var animate = true;
                    // alternate_form is passed by name because the fifth OpenForm parameter is
                    // left at its default here, unlike the same-form path above, which passes
                    // false.
                    OpenForm(indent, theForm, pageNumInForm, fromNavButton, alternate_form: alternate_form);
                }
            } catch (Exception ex) {
                // Exceptions are logged and swallowed, so the caller gets no sign that the open
                // failed.
                Global.DumpException(ex);
            }
        }
        /// <summary>
        /// Returns whatever getForm produced, which can be null; buildAndOpen then does nothing
        /// beyond clearing menus.
        /// </summary>
        public static MyFormType OpenFormForType(string indent, MyForms.eForms theType, int pageNumInForm = 0, bool fromNavButton = false, bool alternate_form = false) {
            MyDebug.DPrint_whereFrom(Global.sprintf("{0} {1}", indent, theType));

            APP.AllMenus_Off_noRefresh(indent);
            var form = getForm(theType);


            buildAndOpen(indent, form, pageNumInForm, fromNavButton, alternate_form);

            return form;
        }
        /// <summary>
        /// Always returns an empty string whatever the argument.
        /// </summary>
        public static string getFormText(object form) {
            string myText = "";

            return myText;
        }
        /// <summary>
        /// Turning off returns early if the keyboard panel is already hidden, which skips the
        /// back-color reset below. Turning on with no CurrentKeyboard skips the layout and only
        /// recolors and shows the panel.
        /// </summary>
        public static void SetKeyboard(string indent, MyFormType __this__, bool on_off) {

            try {

                if (APP.CurrentKeyboard != null) MyDebug.DPrint(Global.sprintf("{0} {1}    screen: {2}:{3}", indent, Dynamics.NamedPtr(APP.CurrentKeyboard), MyMainWindow.MyWidth, MyMainWindow.MyHeight));


                float t_scale = 1f;

                if (!on_off) {
                    MyDebug.DPrint(Global.sprintf("{0} Here:", indent));
                    if (__this__._myKeyboardPnl.isVisible()) {
                        MyDebug.DPrint(Global.sprintf("{0} Here:", indent));
                        __this__._myKeyboardPnl.setVisible(indent, false);
                    } else return;
                } else {
                if (APP.CurrentKeyboard != null) {
                    APP.CurrentKeyboard.SetupDone = true;
                    int panel_w;
                    // panel_h is the main panel height minus the header, i.e. the area under the
                    // header where the keyboard has to fit.
                    panel_w = __this__._myMainPnl.myW; int panel_h = __this__._myMainPnl.myH - __this__._myHeaderPnl.myH;

                    MyDebug.DPrint(Global.sprintf("{0} panel_w: {1}    ", indent, panel_w), false);

                    // The pinch scale is reset before layout so the sizes below start from an
                    // unscaled keyboard.
                    APP.CurrentKeyboard.SetPinchScaleReturn(indent, 0f);

                    long currentTick = MyClk.CurrentRunTime();

                    bool doTime = false;

                    doTime =
                          true
                        ;
                    // DoingKeyboardCalc is raised only for the duration of setMyVS, which attaches
                    // CurrentKeyboard to the form's keyboard picture box.
                    APP.DoingKeyboardCalc = true;
                    __this__._myKeyboardPB.setMyVS(indent, APP.CurrentKeyboard, __this__, eDebug.Turn_Off, doTime);
                    APP.DoingKeyboardCalc = false;

                    APP.CurrentKeyboard.dumpRows(indent);
                    APP.CurrentKeyboard.ChildAt(0).ChildAt(0).DumpAll(indent + "KeyCheck: ", 0, true);
                    APP.CurrentKeyboard.ChildAt(1).ChildAt(0).DumpAll(indent + "KeyCheck: ", 0, true);
                    // The set-size debug flag is saved here and restored further down once the
                    // sizing calls are done.
                    bool old_setSize = APP.___Debug_ShowSetSize_w;

                    string foo2 = MyClk.calcDeltaTime(ref currentTick);

                    var row_w = APP.CurrentKeyboard.ChildFirst().myWidth;
                    var keysWidth = 0;
                    // Adds the width of the first key of the first row once per key in that row,
                    // so keysWidth = key count × that one key's width. For example, 10 keys of
                    // width 80 give 800.
                    for (int i = 0; i < APP.CurrentKeyboard.ChildAt(0).Count; i++) {
                        keysWidth += APP.CurrentKeyboard.ChildAt(0).ChildAt(0).myWidth;
                    }

                    // On Android 35 is added to the key total before dividing. With panel_w 1080
                    // and keysWidth 800 that gives 1080/835 ≈ 1.29; on other platforms it gives
                    // 1080/800 = 1.35.
                    t_scale = APP.isDrd ? (float)panel_w / (float)(keysWidth + 35) : (float)panel_w / (float)keysWidth;

                    MyDebug.DPrint(Global.sprintf("{0} keysWidth: {1}   panel_w: {2}    row_width: {3}", indent, keysWidth, panel_w, row_w));

                    int useThisScaledWidth;
                    int useThisScaledHeight = 0, other_pnl_height = 0;
                    int useThis_Y = 0;
                    bool isOld = true;
                    var rowHeights = APP.CurrentKeyboard.getRowHeights(indent);
                    // On Android and iOS, isOld becomes true when scaledBy equals 1, i.e. the
                    // keyboard has not been rescaled.
                    if (APP.isDrd || APP.isIOS) isOld = (!APP.isNotEqual(APP.CurrentKeyboard.scaledBy, 1f));

                    // The base height is the summed row heights; every platform except iOS adds
                    // the bottom margin.
                    useThisScaledHeight = APP.CurrentKeyboard.getRowHeights(indent);
                    if (!APP.isIOS) useThisScaledHeight += SysConst.kMargin_Y_Bot;

                    // Fixed key sizes are set from the panel width first, and only then are the X
                    // and Y positions computed, because the positions depend on those sizes.
                    if (APP.Debug_Keyboards) __this__._myKeyboardPB.myVS.DumpAll(indent + "Before fixed: ");
                    ((MyKeyboard)__this__._myKeyboardPB.myVS).KB_SetFixedSizesAll(indent, panel_w);
                    ((MyKeyboard)__this__._myKeyboardPB.myVS).calc_Xs_Yz(indent);
                    if (APP.Debug_Keyboards) __this__._myKeyboardPB.myVS.DumpAll(indent + "After fixed: ");

                    // These extra 100 pixels are added to the panel and picture-box heights only,
                    // not to the keyboard's own height.
                    int gridlinesHeight = 100;

                    int extraVMac = 0;
                    // On Mac, 0.75 of the header-button height is added to the keyboard height.
                    // For example, a header height of 40 and rows totalling 300 give 330.
                    if (APP.isMAC) {
                        extraVMac = (int)(kHeaderButton_H * 0.75f);
                        useThisScaledHeight += extraVMac;
                    }


                    // On Mac the keyboard view's height adds extraVMac a second time. With the
                    // example above that is 330 + 30 = 360, while CurrentKeyboard itself is set to
                    // 330.
                    if (APP.isMAC)
                        ((MyKeyboard)__this__._myKeyboardPB.myVS).Set_Height(indent, useThisScaledHeight + extraVMac);
                    else
                        ((MyKeyboard)__this__._myKeyboardPB.myVS).Set_Height(indent, useThisScaledHeight);

                    // Clears the keyboard's own location and gives it the panel width and the
                    // computed height.
                    APP.CurrentKeyboard.setMyLoc(indent, null);
                    APP.CurrentKeyboard.Set_Width(indent, panel_w);
                    APP.CurrentKeyboard.Set_Height(indent, useThisScaledHeight);

                    // Starts with the keyboard's bottom flush with the bottom of the area under
                    // the header; the platform branches then shift it. For example, panel_h 900
                    // and height 300 give y 600, and on Windows or Linux this becomes 500.
                    useThis_Y = panel_h - useThisScaledHeight;
                    useThisScaledWidth = panel_w;


                    // Android moves the keyboard down 40, then up two key widths when not on a
                    // phone, and up another half key width when isCrm is set.
                    if (APP.isDrd) {
                        useThis_Y += 40;
                        if (!APP.isPhone) useThis_Y -= (int)(kDefLayout_Key_Width * 2.0);
                        if (APP.isCrm) useThis_Y -= (kDefLayout_Key_Width / 2);

                    } else if (APP.isIOS) {
                        // iOS raises it 10 on phones and 40 otherwise; Mac raises it by 0.75 of a
                        // key width.
                        if (APP.isPhone) useThis_Y -= 10;
                        else useThis_Y -= 40;
                    } else if (APP.isMAC) {
                        useThis_Y -= (int)(kDefLayout_Key_Width * 0.75f);
                    } else if (APP.isLnx) {
                        useThis_Y -= 100;
                    } else if (APP.isWin) {
                        useThis_Y -= 100;
                    }

                    MyDebug.DPrint(Global.sprintf("{0}{1} use y:  {2}    otherPnl_h: {3}    h: {4}    ", indent, APP.CurrentKeyboard.myWhich, useThis_Y, panel_h, useThisScaledHeight));


                    MyDebug.DPrint(Global.sprintf("{0} set keyboardPnl:  panel_w {1}", indent, panel_w));

                    
                    MyDebug.DPrint(Global.sprintf("{0} [{1}] set keyboardPnl:  {2}     y: {3}    size: {4}", indent, APP.CurrentKeyboard.myWhich, __this__._myKeyboardPnl.NamedPtr, useThis_Y,(new MySize(useThisScaledWidth, useThisScaledHeight)).ToString()));
                    // The panel sits at x 0 and the computed y in form coordinates, with the
                    // grid-line allowance added to its height.
                    __this__._myKeyboardPnl.myRect = new MyRectangle(0, useThis_Y, useThisScaledWidth, useThisScaledHeight+ gridlinesHeight);

                    if (APP.Debug_Keyboards) APP.CurrentKeyboard.dumpRows(indent);

                    // The picture box fills the panel from its own origin, so its rectangle starts
                    // at 0,0 rather than at useThis_Y.
                    __this__._myKeyboardPB.myRect_noCalc = new MyRectangle(0, 0, useThisScaledWidth, useThisScaledHeight +(gridlinesHeight));
                    APP.CurrentKeyboard.dumpRows(indent);

                    __this__._myKeyboardPB.myBackColor = MyColors.Black;

                    var testRow = APP.CurrentKeyboard.ChildAt(0).ChildAt(0);
                    if (APP.Debug_Keyboards) testRow.DumpAll(indent + "KeyCheck2: ", 0, true);

                    testRow = APP.CurrentKeyboard.ChildAt(1).ChildAt(0);
                    if (APP.Debug_Keyboards) testRow.DumpAll(indent + "KeyCheck2: ", 0, true);

                    APP.___Debug_ShowSetSize_w = old_setSize;



                    if (APP.Debug_Keyboards)   APP.CurrentKeyboard.dumpRows(indent);

                    // Row centering runs only if the attached view really is a MyKeyboard.
                    if (__this__._myKeyboardPB.myVS is MyKeyboard) ((MyKeyboard)__this__._myKeyboardPB.myVS).centerRows(indent);

                    // The keyboard panel is brought to the front so it draws over the form content
                    // that shares that area.
                    __this__._myKeyboardPnl.bringToFront(indent, "");
                } else
                    MyDebug.DPrint(Global.sprintf("{0} Here:", indent));

                }
                #region TURN DEFAULTS

                // Both paths reach here unless the off path returned early, so the default
                // keyboard colors overwrite the black set on the picture box during layout.
                __this__._myKeyboardPnl.myBackColor = SysConst.kKeyboard_BackColor;
                __this__._myKeyboardPB.myBackColor = SysConst.kKeyboard_BackColor;

                #endregion TURN DEFAULTS


                // The panel is shown and the form refreshed. In the off path, the panel was
                // already hidden above, so this else-branch finds it invisible and does not
                // refresh.
                if (on_off) {

                    __this__._myKeyboardPnl.setVisible(indent, true);
                    MyDebug.DPrint(Global.sprintf("{0}  _myKeyboardPnl.myY: {1}   myH: {2}", indent, __this__._myKeyboardPnl.myY, __this__._myKeyboardPnl.myH));
                    if (APP.CurrentKeyboard != null)
                        MyDebug.DPrint(Global.sprintf("{0}  APP.CurrentKeyboard.myHeight:  {1}", indent, APP.CurrentKeyboard.myHeight));
                    __this__.refreshMe(indent);

                } else if (__this__._myKeyboardPnl.isVisible()) {

                    __this__._myKeyboardPnl.setVisible(indent, false);
                    __this__.refreshMe(indent);

                }
            } catch (Exception ex) {
                // Errors during layout are logged and swallowed, which can leave the panel partly
                // sized.
                Global.DumpException(ex);
            }
        }
        #region BUILD FORM

        /// <summary>
        /// On Android, on Chrome, or when doNotForceUI is set, BuildForm runs synchronously.
        /// Otherwise it is queued with myRunOnUIThread and may not have finished when this returns.
        /// The result is useThis, or null if anything threw, including a null useThis failing at
        /// .Name.
        /// </summary>
        public static MyFormType StartBuildForm_Instance(string indent, MyFormType useThis, bool doNotForceUI = false) {
            MyFormType myForm = null;
            try {
                MyDebug.DPrint_whereFrom(Global.sprintf("{0} {1}", indent, useThis.Name), MyDebug.kDeepStack);
                if (APP.isDrd | APP.isCrm | doNotForceUI) {
                    BuildForm(indent, useThis.theType, useThis, true);
                } else MyThread.myRunOnUIThread(() =>
                {
                    BuildForm(indent, useThis.theType, useThis, true);
                });


                MyDebug.DPrint(Global.sprintf("{0} NOT Done with BuildForm, just set to run the build on UIThread {1}", indent, useThis.Name));
                myForm = useThis;

            } catch (Exception ex) {
                Global.DumpException(ex);
            }
            return myForm;
        }
        #endregion BUILD FORM
    }
}
