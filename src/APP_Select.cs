using DebugStuff;
using static FenvaTra.MyForms;
using System;
using System.Collections.Generic;
using System.Linq;
using TMA_Cloud;

namespace FenvaTra {
    public static partial class APP {

        /// <summary>
        /// Takes the next annotation key from __keyTouchAnnotate_list and returns it unchanged;
        /// only a value that passes isValid is written to the output log, with indent as its
        /// prefix.
        /// </summary>
        public static string get_touchAnnotate(string indent) {
            string ret = __keyTouchAnnotate_list.Dequeue();
            if (isValid(ret)) {
                MyDebug.DPrint_Output(Global.sprintf("{0}================== {1}", indent, ret));
            }
            return ret;
        }

        /// <summary>
        /// Repaints the file-picker and editor buttons whose look depends on a sticky flag, then
        /// the user space, so a changed flag shows on screen; each button call uses ?. so a form
        /// that has not built that button is skipped.
        /// </summary>
        private static void RefreshStickyButtons(string indent) {
            Form_Picker._myFsDeleteBut?.refreshMe_BM("");
            Form_Picker._myFsCopyBut?.refreshMe_BM("");
            Form_Picker._myFsRenameBut?.refreshMe_BM("");
            Form_Editor._myPalmBut?.refreshMe_BM("");
            Form_Editor._myMultiSelBut?.refreshMe_BM("");
            Form_Editor._myPanBut?.refreshMe_BM("");
            Form_Editor._myScrollVertBut?.refreshMe_BM("");
            Form_Editor._myScrollHorzBut?.refreshMe_BM("");
            Form_Editor._myShiftBut?.refreshMe_BM("");
            Form_Editor._mySelectShapeBut?.refreshMe_BM("");
            Form_Editor._myBracketTopBut?.refreshMe_BM("");
            Form_Editor._myBracketBotBut?.refreshMe_BM("");
            Form_Editor._myLineBotBut?.refreshMe_BM("");
            Form_Editor._myEllipseBut?.refreshMe_BM("");
            Form_Editor._myEllipseLeaderBut?.refreshMe_BM("");
            Form_Editor._myRectangleLeaderBut?.refreshMe_BM("");
            Form_Editor._myRectangleBut?.refreshMe_BM("");
            Form_Editor._myLineBut?.refreshMe_BM("");
            Form_Editor._myEditorPB?.refreshMe_BM("");
            // The user-space refresh comes after the buttons, with false as its last argument.
            RefreshMe(indent, APP.UserSpace_VS, false);
        }

        /// <summary>
        /// Clears the forced-move, file-operation and shift flags unless Selected_ButtonHold
        /// belongs to one of the nine listed palm, multi-select, pan, scroll, shift or file
        /// buttons; the nesting works as a single "matches none of them" test.
        /// </summary>
        public static void clearButHoldsForOther(string indent) {
            // When a listed button is null its ?.myVS is null, so a null Selected_ButtonHold
            // equals it and the flags are left as they are.
            if (Selected_ButtonHold != Form_Editor._myPalmBut?.myVS) {
                if (Selected_ButtonHold != Form_Editor._myMultiSelBut?.myVS) {
                    if (Selected_ButtonHold != Form_Editor._myPanBut?.myVS) {
                        if (Selected_ButtonHold != Form_Editor._myScrollVertBut?.myVS) {
                            if (Selected_ButtonHold != Form_Editor._myScrollHorzBut?.myVS) {
                                if (Selected_ButtonHold != Form_Editor._myShiftBut?.myVS) {
                                    if (Selected_ButtonHold != Form_Picker._myFsRenameBut?.myVS) {
                                        if (Selected_ButtonHold != Form_Picker._myFsDeleteBut?.myVS) {
                                            if (Selected_ButtonHold != Form_Picker._myFsCopyBut?.myVS) {
                                                MyDebug.DPrint_whereFrom(Global.sprintf("{0} clear sticky buttons", indent));

                                                // The backing fields are written directly, so
                                                // doStickyButton does not run: no escape, no change
                                                // to Selected_ButtonHold and no repaint, and
                                                // clearing ___doShift skips the key-highlight reset
                                                // that the doShift setter does.
                                                ___doForcedPalm = false;
                                                ___doForcedPan = false;
                                                ___doForcedScrolling = false;
                                                ___doForcedScrollHorz = false;
                                                ___doFS_Rename = false;
                                                ___doFS_Copy = false;
                                                ___doFS_Delete = false;
                                                ___doShift = false;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }


        }

        /// <summary>
        /// True while any of the four moving modes is on: palm, pan, vertical scroll or horizontal
        /// scroll.
        /// </summary>
        public static bool doForcedMoving {
            get {
                return ___doForcedPalm || ___doForcedPan || ___doForcedScrolling || ___doForcedScrollHorz;
            }
        }
        /// <summary>
        /// Turns off only the four moving modes, writing their backing fields without a repaint;
        /// the file-operation, shift and shape flags and Selected_ButtonHold stay as they are.
        /// </summary>
        public static void clrForcedMoving(string indent) {
            MyDebug.DPrint_whereFrom(Global.sprintf("{0}clear forced move buttons", indent));

            ___doForcedPalm = false;
            ___doForcedPan = false;
            ___doForcedScrolling = false;
            ___doForcedScrollHorz = false;
        }

        #region Sticky Forced Buttons

        #region Sticky Buttons

        /// <summary>
        /// include buttons & dependent operations where a button must change the 
        /// displayed user space
        /// </summary>
        private static bool _doRefreshButtons {
            // Checks the same twenty flags that _ClrRefreshButtons clears, so after that call this
            // reads false; penOnly is not part of it.
            get {
                return
                ___doForcedPalm ||
                ___doForcedPan ||
                ___doForcedScrolling ||
                ___doForcedScrollHorz ||
                ___doFS_Copy ||
                ___doFS_Rename ||
                ___doFS_Delete ||
                ___doShift ||
                ___doHideShapes ||
                ___doSelectShape ||
                ___doBrackTopLeader ||
                ___doBrackBotLeader ||
                ___doEllipseLeader ||
                ___doRectangleLeader ||
                ___doBrackTop ||
                ___doBrackBot ||
                ___doLineBot ||
                ___doEllipse ||
                ___doRectangle ||
                ___doLine;
            }
        }


        /// <summary>
        /// Turns off every sticky mode and releases the held button, repainting only if some mode
        /// was on.
        /// </summary>
        public static void clearStickyButtons(string indent) {
            // Read before _ClrRefreshButtons, because afterwards it would always be false and the
            // buttons would keep showing as pressed.
            bool doRefreshButtons = _doRefreshButtons;

            _ClrRefreshButtons();
            // Only the main hold is released; Selected_ButtonHold_3, which penOnly manages, is
            // left as is.
            Selected_ButtonHold = null;

            // if we clear buttons but don't refresh then
            // the user thinks the button is still on! (until another button is pressed)
            if (doRefreshButtons) {
                RefreshStickyButtons("");
            }
        }

        /// <summary>
        /// other buttons can still be normal and not disable adding 
        /// notes; panning, shifting
        /// </summary>
        public static bool addingNoteShape {
            // True while any of the listed shape, select, hide, palm, pan, horizontal-scroll or
            // file-operation flags is on; vertical scrolling, shift and ___doLineBot are not in
            // the list.
            get {
                return
                ___doRectangle ||
                ___doSelectShape ||
                ___doHideShapes ||
                ___doBrackTop ||
                ___doBrackBot ||
                ___doBrackTopLeader ||
                ___doBrackBotLeader ||
                ___doEllipse ||
                ___doEllipseLeader ||
                ___doRectangleLeader ||
                ___doRectangle ||
                ___doLine ||
                ___doForcedPalm ||
                ___doForcedPan ||
                ___doForcedScrollHorz ||
                ___doFS_Rename ||
                ___doFS_Copy ||
                ___doFS_Delete;
            }
        }

        /// <summary>
        /// True for any special edit state: shape selection, note-shape insertion or forced
        /// scrolling, any of the three clipboard XML kinds, or an open DD__TT_OpMenu in cursor or
        /// selection-replace-target mode.
        /// </summary>
        public static bool doSpecialEditMode {
            get {
                // The null test comes first and || short-circuits, so the two menu properties are
                // read only when DD__TT_OpMenu exists.
                bool ret =
                doSpecialEditMode_exceptCBs_and_Shifted ||
                haveClipboardXml ||
                haveClipboardRowXml ||
                haveClipboardMultiXml ||
                (DD__TT_OpMenu != null && (DD__TT_OpMenu.isTT_Cursor || DD__TT_OpMenu.isTT_SelReplaceTarget));
                return ret;
            }
        }

        /// <summary>
        /// some other buttons can still be normal and not disable adding 
        /// notes; panning, shifting
        /// </summary>
        public static bool doingNoteShapeInsertion {
            // Built from the public getters, which only return the backing fields; doNoteLeader
            // folds in the four leader flags, so this is true for any bracket, line, ellipse,
            // rectangle or leader insertion.
            get {
                bool ret =
                doBrackBot ||
                doBrackTop ||
                doLineBot ||
                doEllipse ||
                doRectangle ||
                doNoteLeader ||
                doLine;
                    return ret;
            }
        }

        /// <summary>
        /// Like doSpecialEditMode without the clipboard and menu checks: shape selection,
        /// note-shape insertion, or vertical or horizontal forced scrolling; shift, palm, pan and
        /// file operations do not count.
        /// </summary>
        public static bool doSpecialEditMode_exceptCBs_and_Shifted {
            get {
                bool ret =
                doSelectShape ||
                doingNoteShapeInsertion ||
                doForcedScrolling ||
                doForcedScrollHorz;
                return ret;
            }
        }

        /// <summary>
        /// Writes false to all twenty backing fields without repainting; clearStickyButtons does
        /// the repaint afterwards when it is needed.
        /// </summary>
        public static void _ClrRefreshButtons() {
            // A rectangle-leader mode that was on is logged before it is cleared.
            if (___doRectangleLeader) {
                MyDebug.DPrint_whereFrom(Global.sprintf("Set ___doRectangleLeader  to false"));
            }

            // As in clearButHoldsForOther, the doShift setter does not run here, so
            // CurrentKeyHighlighted and CurrentKeyHighlighted_1 keep their values.
            ___doForcedPalm = false;
            ___doForcedPan = false;
            ___doForcedScrolling = false;
            ___doForcedScrollHorz = false;
            ___doFS_Copy = false;
            ___doFS_Rename = false;
            ___doFS_Delete = false;
            ___doShift = false;
            ___doHideShapes = false;
            ___doSelectShape = false;
            ___doBrackTopLeader = false;
            ___doBrackBotLeader = false;
            ___doEllipseLeader = false;
            ___doBrackTop = false;
            ___doBrackBot = false;
            ___doLineBot = false;
            ___doEllipse = false;
            ___doRectangleLeader = false;
            ___doRectangle = false;
            ___doLine = false;
        }


        /// <summary>
        /// Do sticky buttons
        /// </summary>
        /// <param name="but"></param>
        /// <param name="_value"></param>
        /// <returns></returns>
        static bool doStickyButton(MyControl_Button but, bool _value) {
            // Decided before anything changes: repaint when some sticky mode is already on or this
            // one is turning on. Example: doEllipse = true with all flags off gives false || true
            // = true; doEllipse = false with only the ellipse on gives true from
            // _doRefreshButtons.
            bool doRefresh = (_doRefreshButtons || _value);
            bool onTouchUp = true;
            bool doHighlights = true;

            // Every button except vertical scroll first runs the editor escape with touch-up and
            // highlights set, whether the mode is turning on or off.
            if (but != Form_Editor._myScrollVertBut) { // special case for scroll button in both user space and on the UserSpace ScrollBar
                Form_Editor.Editor_DoEsc("", onTouchUp, doHighlights);
            } else {
                // Turning vertical scroll off clears its flag here, forces a repaint and releases
                // the hold if this button had it; turning it on skips the escape.
                if (_value == false) {
                    ___doForcedScrolling = _value;
                    doRefresh = true;
                    // This compare uses getMyVS(), while the hold is set from myVS below.
                    if (Selected_ButtonHold == Form_Editor._myScrollVertBut.getMyVS()) {
                        Selected_ButtonHold = null;
                    }
                }
            }

            // Turning a mode on moves the hold to that button; turning one off leaves
            // Selected_ButtonHold alone except in the vertical-scroll case above.
            if (_value == true && but != null) {
                Selected_ButtonHold = but.myVS;
            }

            // The repaint runs before the caller stores the returned value, so the flag being
            // changed still holds its old value while the buttons repaint; the vertical-scroll off
            // path is the one case where the flag is already cleared at this point.
            if (doRefresh) {
                RefreshStickyButtons("");
            }

            // The value is returned unchanged, and each setter assigns it to its backing field.
            return _value;
        }

        /// <summary>
        /// True while any of the four leader insertion modes is on.
        /// </summary>
        public static bool doNoteLeader {
            get {
                return doBrackTopLeader || doBrackBotLeader || doEllipseLeader || doRectangleLeader;
            }
        }

        // to allow breakpoints
        public static bool ___doSelectShape {
            get {
                return _____doSelectShape;
            }
            set {
                _____doSelectShape = value;
            }
        }

        /// <summary>
        /// Each of the following mode setters passes its own editor or picker button to
        /// doStickyButton and stores the returned value, so setting a mode also escapes, moves the
        /// hold and repaints as described there.
        /// </summary>
        public static bool doSelectShape {
            get {
                return ___doSelectShape;
            }
            set {
                ___doSelectShape = doStickyButton(Form_Editor._mySelectShapeBut, value);
            }
        }

        public static bool doHideShapes {
            get {
                return ___doHideShapes;
            }
            set {
                ___doHideShapes = doStickyButton(Form_Editor._myHideShapesBut, value);
            }
        }

        public static bool doBrackTop {
            get {
                return ___doBrackTop;
            }
            set {
                ___doBrackTop = doStickyButton(Form_Editor._myBracketTopBut, value);
            }
        }

        public static bool doBrackBot {
            get {
                return ___doBrackBot;
            }
            set {
                ___doBrackBot = doStickyButton(Form_Editor._myBracketBotBut, value);
            }
        }

        public static bool doLineBot {
            get {
                return ___doLineBot;
            }
            set {
                ___doLineBot = doStickyButton(Form_Editor._myLineBotBut, value);
            }
        }

        public static bool doBrackTopLeader {
            get {
                return ___doBrackTopLeader;
            }
            set {
                ___doBrackTopLeader = doStickyButton(Form_Editor._myBracketTopLeaderBut, value);
            }
        }

        public static bool doBrackBotLeader {
            get {
                return ___doBrackBotLeader;
            }
            set {
                ___doBrackBotLeader = doStickyButton(Form_Editor._myBracketBotLeaderBut, value);
            }
        }

        public static bool doEllipse {
            get {
                return ___doEllipse;
            }
            set {
                ___doEllipse = doStickyButton(Form_Editor._myEllipseBut, value);
            }
        }

        public static bool doEllipseLeader {
            get {
                return ___doEllipseLeader;
            }
            set {
                ___doEllipseLeader = doStickyButton(Form_Editor._myEllipseLeaderBut, value);
            }
        }

        public static bool doRectangleLeader {
            get {
                return ___doRectangleLeader;
            }
            set {
                ___doRectangleLeader = doStickyButton(Form_Editor._myRectangleLeaderBut, value);
            }
        }

        public static bool doRectangle {
            get {
                return ___doRectangle;
            }
            set {
                ___doRectangle = doStickyButton(Form_Editor._myRectangleBut, value);
            }
        }

        public static MyBase.eNoteType doLine_type = MyBase.eNoteType.eLine;
        public static bool doLine {
            get {
                return ___doLine;
            }
            set {
                ___doLine = doStickyButton(Form_Editor._myLineBut, value);
            }
        }

        /// <summary>
        /// Uses the palm button, so palm mode holds and repaints its own button, as doForcedPan
        /// does the pan button.
        /// </summary>
        public static bool doForcedPalm {
            get {
                return ___doForcedPalm;
            }
            set {
                ___doForcedPalm = doStickyButton(Form_Editor._myPalmBut, value);
            }
        }

        public static bool doForcedPan {
            get {
                return ___doForcedPan;
            }
            set {
                ___doForcedPan = doStickyButton(Form_Editor._myPanBut, value);
            }
        }

        public static bool doForcedScrollHorz {
            get {
                return ___doForcedScrollHorz;
            }
            set {
                ___doForcedScrollHorz = doStickyButton(Form_Editor._myScrollHorzBut, value);
            }
        }

        public static bool doFS_Rename {
            get {
                return ___doFS_Rename;
            }
            set {
                ___doFS_Rename = doStickyButton(Form_Picker._myFsRenameBut, value);
            }
        }

        public static bool doFS_Copy {
            get {
                return ___doFS_Copy;
            }
            set {
                ___doFS_Copy = doStickyButton(Form_Picker._myFsCopyBut, value);
            }
        }

        public static bool doFS_Delete {
            get {
                return ___doFS_Delete;
            }
            set {
                ___doFS_Delete = doStickyButton(Form_Picker._myFsDeleteBut, value);
            }
        }

        /// <summary>
        /// The log shows the stored value after doStickyButton has run for the vertical-scroll
        /// button.
        /// </summary>
        public static bool doForcedScrolling {
            get {
                return ___doForcedScrolling;
            }
            set {
                ___doForcedScrolling = doStickyButton(Form_Editor._myScrollVertBut, value);
                MyDebug.DPrint_whereFrom(Global.sprintf("Set doForcedScrolling  to {0}", ___doForcedScrolling));
            }
        }

        /// <summary>
        /// Shift does not go through doStickyButton, so setting it neither escapes, moves the hold
        /// nor repaints; turning it off clears both highlighted keys.
        /// </summary>
        public static bool doShift {
            get {
                return ___doShift;
            }
            set {
                ___doShift = value;
                if (!___doShift) {
                    CurrentKeyHighlighted = null;
                    CurrentKeyHighlighted_1 = null;
                }
            }
        }

        /// <summary>
        /// Pen-only mode uses its own hold slot, Selected_ButtonHold_3, so it can stay on next to
        /// whatever sticky button holds Selected_ButtonHold.
        /// </summary>
        public static bool penOnly {
            get {
                return ___penOnly;
            }
            set {
                ___penOnly = value;
                MyDebug.DPrint_whereFrom(Global.sprintf("Set penOnly            to {0}", ___penOnly));
                if (!___penOnly) {
                    Selected_ButtonHold_3 = null;
                } else {
                    // Turning it on points the slot at the pen button's myVS, which is null if the
                    // editor has no pen button.
                    Selected_ButtonHold_3 = Form_Editor._myPenBut?.myVS;
                }
            }
        }

        #endregion Sticky Buttons
        #endregion Sticky Forced Buttons

        /// <summary>
        /// Gives a display label for the four rewrite to-do kinds; any other eToDo returns an empty
        /// string.
        /// </summary>
        static public string getNote(eToDo todo) {
            string nt = "";
            switch (todo) {
            case eToDo.eDistributive:
                nt = "Distributive";
                break;
            case eToDo.eCombineMult:
                nt = "Combine Mult";
                break;
            case eToDo.eCombineAdd:
                nt = "Combine Additive";
                break;
            case eToDo.eCleanup:
                nt = "Cleanup";
                break;
            }
            return nt;
        }
        /// <summary>
        /// A count picked per platform by MyDevice.OnPlatform from the values 2, 75, 1 and 1.
        /// </summary>
        private static int doNothingDelayCnt => MyDevice.OnPlatform<int>(2, 75, 1, 1);
        /// <summary>
        /// Builds that many eDoNothing entries without a debug print; on the platform giving 2, two
        /// such entries are made.
        /// </summary>
        public static void addDoNothingDelay(string indent) {
            for (int ii = 0; ii < doNothingDelayCnt; ii++)
                addMyToDo_noDPrint(indent, eToDo.eDoNothing);
        }
        /// <summary>
        /// Builds one eDoNothing_1sec entry per requested second, so a seconds value of zero or
        /// less builds none.
        /// </summary>
        public static void addDoNothingDelay_secs(string indent, int seconds) {
            for (int ii = 0; ii < seconds; ii++)
                addMyToDo(indent, eToDo.eDoNothing_1sec);
        }

        /// <summary>
        /// The eBG__ToDo overloads use the two-argument MyToDo constructor; the others pass false
        /// as a third argument.
        /// </summary>
        public static void addMyToDo(string indent, eBG__ToDo td) {
            MyToDo mytodo = new MyToDo(indent, td);
        }
        public static void addMyToDo_str(string indent, eBG__ToDo td, string str) {
            MyToDo mytodo = new MyToDo(indent, td);
            mytodo._myString = str;
        }
        /// <summary>
        /// Nothing in these helpers adds the object to a list; they only construct it and fill
        /// fields after construction.
        /// </summary>
        public static void addMyToDo_noDPrint(string indent, eToDo td) {
            MyToDo mytodo = new MyToDo(indent, td, false);
        }

        /// <summary>
        /// Stores the picker's eDoing value on the entry and prints it along with the caller
        /// member, file path and line, which the Caller attributes fill in at each call site.
        /// </summary>
        public static void addMyToDo(string indent, eToDo td, Form_Picker.eDoing doing, [System.Runtime.CompilerServices.CallerMemberName] string m = "", [System.Runtime.CompilerServices.CallerFilePath] string p = "", [System.Runtime.CompilerServices.CallerLineNumber] int l = 0) {

            MyToDo myToDo = new MyToDo(indent, td, false);
            myToDo._myDoing = doing;
            myToDo.ToDo_DebugPrint(m, p, l);
        }

        public static void addMyToDo(string indent, eToDo td) {
            MyToDo mytodo = new MyToDo(indent, td, false);
        }
        /// <summary>
        /// Carries a second eToDo in _myToDo_toDo next to the entry's own kind.
        /// </summary>
        public static void addMyToDo(string indent, eToDo td, eToDo _td) {
            MyToDo mytodo = new MyToDo(indent, td, false);
            mytodo._myToDo_toDo = _td;
        }

        public static void addMyToDo(string indent, eToDo td, string str) {
            MyToDo mytodo = new MyToDo(indent, td, false);
            mytodo._myString = str;
            mytodo.ToDo_DebugPrint();
        }

        public static void addMyToDo(string indent, eToDo td, MyFileInfo fi) {
            MyToDo mytodo = new MyToDo(indent, td, false);
            mytodo._myFileInfo = fi;
            mytodo.ToDo_DebugPrint();
        }

        /// <summary>
        /// The int, uint and bool overloads each fill a single value field and print with the
        /// caller's member, file and line.
        /// </summary>
        public static void addMyToDo(string indent, eToDo td, int i, [System.Runtime.CompilerServices.CallerMemberName] string m = "", [System.Runtime.CompilerServices.CallerFilePath] string p = "", [System.Runtime.CompilerServices.CallerLineNumber] int l = 0) {
            MyToDo mytodo = new MyToDo(indent, td, false);
            mytodo._myInt = i;
            mytodo.ToDo_DebugPrint(m, p, l);
        }
        public static void addMyToDo(string indent, eToDo td, uint i, [System.Runtime.CompilerServices.CallerMemberName] string m = "", [System.Runtime.CompilerServices.CallerFilePath] string p = "", [System.Runtime.CompilerServices.CallerLineNumber] int l = 0) {
            MyToDo mytodo = new MyToDo(indent, td, false);
            mytodo._myUint = i;
            mytodo.ToDo_DebugPrint(m, p, l);
        }
        public static void addMyToDo(string indent, eToDo td, bool b, [System.Runtime.CompilerServices.CallerMemberName] string m = "", [System.Runtime.CompilerServices.CallerFilePath] string p = "", [System.Runtime.CompilerServices.CallerLineNumber] int l = 0) {
            MyToDo mytodo = new MyToDo(indent, td, false);
            mytodo._myB = b;
            mytodo.ToDo_DebugPrint(m, p, l);
        }
        /// <summary>
        /// Asks for an autosave of the page that holds mbase, or of the topmost page when mbase is
        /// null.
        /// </summary>
        public static void DoAutoSave_Local(string indent, MyBase mbase = null, 
            [System.Runtime.CompilerServices.CallerMemberName] string m = "", [System.Runtime.CompilerServices.CallerFilePath] string s = "", [System.Runtime.CompilerServices.CallerLineNumber] int n = 0) {

            MyPageDiag mpd;
            if (mbase != null) {
                // Get_myPageDiag is called with false.
                mpd = mbase.Get_myPageDiag(false);
            } else {
                mpd = getTopmostPageDiag();
            }
            // A page that could not be found from mbase falls back to the topmost page.
            if (mpd == null || mpd as MyPageDiag == null) {
                mpd = getTopmostPageDiag();
            }

            // With no page at all, typically before any page is open, it logs and returns without
            // building an entry.
            if (mpd == null || mpd as MyPageDiag == null) {
                MyDebug.DPrint_whereFrom(Global.sprintf("{0} invalid Page Diag for saving, likely not on a page yet: {1}", indent, mpd?.namedPtr));
                return;
            }

            // With autosave off, nothing is built; otherwise the MyBase overload below may still
            // skip the entry if the queue's last entry is an autosave for the same page.
            if (AutoSaveEnabled) {
                addMyToDo(indent, eToDo.eAutoSaveFile_Local, mpd, m, s, n);
            }
        }

        /// <summary>
        /// Asks for a redraw of the row containing mb, or a plain refresh of mb when it has no row;
        /// null mb does nothing.
        /// </summary>
        public static void addToDo_RedrawRow(string indent, MyBase mb, [System.Runtime.CompilerServices.CallerMemberName] string m = "", [System.Runtime.CompilerServices.CallerFilePath] string p = "", [System.Runtime.CompilerServices.CallerLineNumber] int l = 0) {
            if (mb == null) {
                return;
            }
            // Both fallback kinds go through the MyBase overload, so an earlier identical request
            // is removed from the queue first.
            MyBase rowbase = mb?.Get_MyRow(indent);

            if (rowbase != null) {
                addMyToDo(indent, eToDo.eRedrawRow, rowbase, m, p, l);
            } else {
                addMyToDo(indent, eToDo.eRefreshMB, mb, m, p, l);
            }
        }
        /// <summary>
        /// Passed by reference to MyClk.SinceLast each time the queue log line below is printed.
        /// </summary>
        private static long ToDoTimer = 0;
        public static void addMyToDo(string indent, eToDo td, MyBase mbase, [System.Runtime.CompilerServices.CallerMemberName] string m = "", [System.Runtime.CompilerServices.CallerFilePath] string p = "", [System.Runtime.CompilerServices.CallerLineNumber] int l = 0) {

            // The loop walks a ToArray snapshot, so Remove calls do not disturb it; every older
            // eRefreshMB for the same base is dropped and a new entry is built below.
            if (td == eToDo.eRefreshMB) {
                // don't refresh if this entry already exists anywhere on the queue
                foreach (MyToDo myToDo in ToDoSync_FIFO.ToArray()) {
                    if (myToDo._myToDo == td && myToDo._myBase == mbase) { // no need to refresh this MyBase again!
                        if (Debug_Refresh) {
                            MyDebug.DPrint(Global.sprintf("{0}Remove previous, duplicate refresh on the list {1}", indent, mbase?.namedPtr));
                        }
                        ToDoSync_FIFO.Remove(myToDo);
                    }
                }
            }
            // Redraw entries are matched on _myRow rather than _myBase, because that is where
            // redraws store their target.
            if (td == eToDo.eRedrawRow) {
                // don't refresh if this entry already exists anywhere on the queue
                foreach (MyToDo myToDo in ToDoSync_FIFO.ToArray()) {
                    if (myToDo._myToDo == td && myToDo._myRow == mbase) { // no need to refresh this mbase again!
                        if (Debug_Refresh) {
                            MyDebug.DPrint(Global.sprintf("{0}Remove previous, duplicate redraw {1}", indent, mbase?.namedPtr));
                        }
                        ToDoSync_FIFO.Remove(myToDo);
                    }
                }
            }

            {
                // Only the last entry is checked: if it is an autosave of the same base, this
                // request returns early; a matching autosave further back is kept and a new one is
                // still built.
                if (td == eToDo.eAutoSaveFile_Local) {
                    MyToDo last = ToDoSync_FIFO.Last(out int count);
                    // if there are 2 eAutoSaveFile_Local in a row, and the last one has same base as latest, then skip second one
                    if (last != null &&
                        last._myToDo == td && last._myBase == mbase
                        ) {
                        return;
                    }
                }
                // Any eBM_mouseBack already at the tail makes this one return early, whatever its
                // base; Count is checked first so Last is only read when the queue has entries.
                if (td == eToDo.eBM_mouseBack) {
                    if (ToDoSync_FIFO.Count > 0) {
                        MyToDo last = ToDoSync_FIFO.Last(out int count);
                        if (last._myToDo == eToDo.eBM_mouseBack) {
                            MyDebug.DPrint_Output(Global.sprintf("{0}skip duplicate eBM_mouseBack ", indent));
                            return;
                        }
                    }
                }

                MyToDo fifo = new MyToDo(indent, td, false);
                // With 'as', an mbase that is not a MyStack leaves _myRow null for a redraw entry.
                if (td == eToDo.eRedrawRow) {
                    fifo._myRow = mbase as MyStack;
                } else {
                    fifo._myBase = mbase;
                }
                // The nested tests reduce to one rule: log only when Debug_Refresh is on and the
                // kind is not autosave, refresh or redraw.
                if (td == eToDo.eAutoSaveFile_Local || td == eToDo.eRefreshMB) {
                } else {
                    if (td == eToDo.eRefreshMB || Debug_Refresh) {
                        if (td != eToDo.eRedrawRow) {
                            if (td == eToDo.eRedrawRow || Debug_Refresh) {
                                MyDebug.DPrint_whereFrom(Global.sprintf("{0} ===== ToDoSync_FIFO[{1}]   {2}     {3}     MB: '{4}'", indent, ToDoSync_FIFO.Count, MyClk.SinceLast(ref ToDoTimer), fifo.ToString(), mbase?.namedPtr), false, m, p, l);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The XML overloads store one or two strings plus an optional MyBase on a new entry and
        /// print it with the caller's details.
        /// </summary>
        public static void addMyToDo(string indent, eToDo td, string initXml_xml, string str_1, MyBase mbase, [System.Runtime.CompilerServices.CallerMemberName] string m = "", [System.Runtime.CompilerServices.CallerFilePath] string p = "", [System.Runtime.CompilerServices.CallerLineNumber] int l = 0) {
            MyToDo mytodo = new MyToDo(indent, td, false);
            mytodo._myString = initXml_xml;
            mytodo._myString_1 = str_1;
            mytodo._myBase = mbase;
            mytodo.ToDo_DebugPrint(m, p, l);
        }

        public static void addMyToDo(string indent, eToDo td, string initXml_xml, MyBase mbase, [System.Runtime.CompilerServices.CallerMemberName] string m = "", [System.Runtime.CompilerServices.CallerFilePath] string p = "", [System.Runtime.CompilerServices.CallerLineNumber] int l = 0) {
            MyToDo mytodo = new MyToDo(indent, td, false);
            mytodo._myString = initXml_xml;
            mytodo._myBase = mbase;
            mytodo.ToDo_DebugPrint(m, p, l);
        }

        /// <summary>
        /// The point overloads add a MyPoint, optionally with a base, an int and one or two bools,
        /// and print with the caller's details.
        /// </summary>
        public static void addMyToDo(string indent, eToDo td, MyPoint pt, [System.Runtime.CompilerServices.CallerMemberName] string m = "", [System.Runtime.CompilerServices.CallerFilePath] string p = "", [System.Runtime.CompilerServices.CallerLineNumber] int l = 0) {
            MyToDo mytodo = new MyToDo(indent, td, false);
            mytodo._myPoint = pt;
            mytodo.ToDo_DebugPrint(m, p, l);
        }

        public static void addMyToDo(string indent, eToDo td, MyBase mbase, MyPoint pt, int i, [System.Runtime.CompilerServices.CallerMemberName] string m = "", [System.Runtime.CompilerServices.CallerFilePath] string p = "", [System.Runtime.CompilerServices.CallerLineNumber] int l = 0) {
            MyToDo mytodo = new MyToDo(indent, td, false);
            mytodo._myBase = mbase;
            mytodo._myPoint = pt;
            mytodo._myInt = i;
            mytodo.ToDo_DebugPrint(m, p, l);
        }
        public static void addMyToDo(string indent, eToDo td, MyBase mbase, MyPoint pt, int i, bool b, [System.Runtime.CompilerServices.CallerMemberName] string m = "", [System.Runtime.CompilerServices.CallerFilePath] string p = "", [System.Runtime.CompilerServices.CallerLineNumber] int l = 0) {
            MyToDo mytodo = new MyToDo(indent, td, false);
            mytodo._myBase = mbase;
            mytodo._myPoint = pt;
            mytodo._myInt = i;
            mytodo._myB = b;
            mytodo.ToDo_DebugPrint(m, p, l);
        }
        public static void addMyToDo(string indent, eToDo td, MyBase mbase, MyPoint pt, int i, bool b, bool b1, [System.Runtime.CompilerServices.CallerMemberName] string m = "", [System.Runtime.CompilerServices.CallerFilePath] string p = "", [System.Runtime.CompilerServices.CallerLineNumber] int l = 0) {
            MyToDo mytodo = new MyToDo(indent, td, false);
            mytodo._myBase = mbase;
            mytodo._myPoint = pt;
            mytodo._myInt = i;
            mytodo._myB = b;
            mytodo._myB1 = b1;
            mytodo.ToDo_DebugPrint(m, p, l);
        }

        public static void addMyToDo(string indent, eToDo td, MyBase mbase, int i, [System.Runtime.CompilerServices.CallerMemberName] string m = "", [System.Runtime.CompilerServices.CallerFilePath] string p = "", [System.Runtime.CompilerServices.CallerLineNumber] int l = 0) {
            MyToDo mytodo = new MyToDo(indent, td, false);
            mytodo._myBase = mbase;
            mytodo._myInt = i;
            mytodo.ToDo_DebugPrint(m, p, l);
        }

        public static void addMyToDo(string indent, eToDo td, MyBase mbase, bool b, [System.Runtime.CompilerServices.CallerMemberName] string m = "", [System.Runtime.CompilerServices.CallerFilePath] string p = "", [System.Runtime.CompilerServices.CallerLineNumber] int l = 0) {
            MyToDo mytodo = new MyToDo(indent, td, false);
            mytodo._myBase = mbase;
            mytodo._myB = b;
            mytodo.ToDo_DebugPrint(m, p, l);
        }

        public static void addMyToDo_noDP(string indent, eToDo td, MyBase mbase, bool b, [System.Runtime.CompilerServices.CallerMemberName] string m = "", [System.Runtime.CompilerServices.CallerFilePath] string p = "", [System.Runtime.CompilerServices.CallerLineNumber] int l = 0) {
            MyToDo mytodo = new MyToDo(indent, td, false);
            mytodo._myBase = mbase;
            mytodo._myB = b;
        }
    }
}
