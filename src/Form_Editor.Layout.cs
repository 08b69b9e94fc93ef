/*
 * Lays out the editor form and supplies its hover help. It sizes the header, side button and
 * editor panels from the long and short sides of the user space, and decides whether the top-panel
 * edit button is disabled, and what its tooltip says, from the topmost diagram's file state. It
 * also picks the tooltip for the equation element under a hover point, and cycles the on-screen
 * keyboard to the next one enabled in Settings. InitDiag drives the first layout: it sizes the
 * form from the main window, adds the copy and paste buttons, calls CalcFormSizes, redraws the
 * editor bitmap and then reports the cloud connection state. CalcFormSizes keeps the last
 * long/short pair in Previous_W and Previous_H, so a repeat call at the same size does nothing.
 * The static helpers read shared app state such as the topmost page, the current login and the
 * Settings flags.
 */
using System;
using System.Linq;

using static DebugStuff.Global;
using System.CodeDom;
using static FenvaTra.SysConst;
using TMA_Cloud;
using static TMA_Cloud.xCloud;
using DebugStuff;

using static FenvaTra.MyCntx;

using static FenvaTra.MyButtonTip;


namespace FenvaTra
{
    public partial class MyForms
    {

        public partial class Form_Editor : MyFormType
        {
            /// <summary>
            /// Builds the tooltip contents and the disabled state for an edit button from the file
            /// shown in the topmost page diagram. The result starts enabled. It stays enabled with
            /// no tip text when there is no topmost diagram or that diagram has no file info.
            /// getTips only controls whether tip text is built; the disabled flag and color are set
            /// either way, so callers can use this just to decide enablement.
            /// </summary>
            public static ToolTip_Contents getContentsEditButtons(string indent, MyControl_Button button, bool getTips)// for  topPnl DIAG
            {
                ToolTip_Contents rtn            = new ToolTip_Contents(indent, button, button.myToolTips);
                rtn.disabled                    = false;

                // With show false, the diagnostic printouts at the start and end of the method are
                // skipped.
                bool show = false;
                MyPageDiag pageDiag = APP.getTopmostPageDiag();
                if (pageDiag == null) return rtn;
                
                MyFileInfo info = pageDiag.fileInfo;
                if (info == null) return rtn;

                bool isReadOnly;            isReadOnly = info.isReadOnly("");
                bool isInShareFileDir        = info.isInShareFileDir;
                bool isInGroupFileDir        = info.isInGroupDir();
                bool isRootDir                 = info.is_Root_Dir;   // is in my docs
                bool isShared                  = info.isShared;         // this is shared with others
                bool am_Owner                = info.Owner == Current_Login.UserName;

                bool my_File = true;
                if (show)
                {
                    MyDebug.DPrint(sprintf("{0} {1}    filename      {2} ", indent, button.NamedPtr, info.FileName));
                    MyDebug.DPrint(sprintf("{0} {1}    readOnly      {2} ", indent, button.NamedPtr, isReadOnly));
                    MyDebug.DPrint(sprintf("{0} {1}    sharefile_dir {2} ", indent, button.NamedPtr, isInShareFileDir));
                    MyDebug.DPrint(sprintf("{0} {1}    groupfile_dir {2} ", indent, button.NamedPtr, isInGroupFileDir));
                    MyDebug.DPrint(sprintf("{0} {1}    root_dir      {2} ", indent, button.NamedPtr, isRootDir));
                    MyDebug.DPrint(sprintf("{0} {1}    shared        {2} ", indent, button.NamedPtr, isShared));
                    MyDebug.DPrint(sprintf("{0} {1}    my_file       {2} ", indent, button.NamedPtr, am_Owner));
                }

                // my_File turns false only when the file has a valid EditedBy name that differs
                // from the current login. A blank editor name leaves the file treated as editable
                // by this user.
                if (APP.isValid(pageDiag.fileInfo.EditedBy))
                {
                    if (pageDiag.fileInfo.EditedBy != Current_Login.UserName)
                    {
                        my_File = false;  //  no one wants me to edit this
                    }
                }

                string fileName = pageDiag.fileInfo.FileName;

                // The branches are tried in order, and a file in the share directory never reaches
                // the read-only or owner checks. Example: a shared file that is also read-only,
                // with EditedBy set to another user, takes the disabled share branch, and its tip
                // names that editor rather than the read-only owner.
                if  (isInShareFileDir)  // Shared!
                {
                    if (my_File)
                    {
                        if (getTips) rtn.strs_1 = createToolTips(fileName + " is being shared by " + pageDiag.fileInfo.Owner, "Currently edited by me. ");
                        if (getTips) rtn.stack_1 = setTxt_Icons_MyStk(indent, "  To return our edit privilege, click [ ", Entity.EditOff_lg, " ]");
                    }
                    else
                    {
                        rtn.color = SysConst.kDef_Button_Disabled_FontColor;
                        rtn.disabled = true;
                        if (getTips) rtn.strs_1 = createToolTips("Disabled: ", fileName + " is being shared by " + pageDiag.fileInfo.Owner, "Currently edited by: " + pageDiag.fileInfo.EditedBy + " ");
                        if (getTips) rtn.stack_1 = setTxt_Icons_MyStk(indent, "  To request edit privilege, click [ ", Entity.EditReq_lg, " ]");
                    }
                }
                else if (isReadOnly)
                {
                    rtn.color = SysConst.kDef_Button_Disabled_FontColor;
                    rtn.disabled = true;
                    if (getTips) rtn.strs_1 = createToolTips("Disabled: ", fileName + " is read only and owned by ", pageDiag.fileInfo.Owner);
                }
                else if (am_Owner)  // file is local
                {
                    if (isShared)
                    {
                        if (getTips) rtn.strs_1 = createToolTips(fileName + " is owned by me and is being shared.");
                        if (getTips) rtn.stack_1 = setTxt_Icons_MyStk(indent, "  Setting the [ ", Entity.ShareFileNot, " ] will disable sharing for this file.");
                    }
                }

                if (show)
                {
                    MyDebug.DPrint(sprintf("{0} {1}     {2}     returns    {3}  ", indent, button.NamedPtr, info.FileName, rtn.disabled ? "Is Disabled" : ""));
                }

                return rtn;
            }

            /// <summary>
            /// Shows a tooltip for the equation element under lastHoverPt in myVS. It hit-tests for
            /// the topmost base, walks to the nearest element of a known kind, and turns on the tip
            /// that fits that kind. Most paths end with a RefreshMe so the tip is redrawn. Nothing
            /// is shown when no element is hit or no tip applies.
            /// </summary>
            public static void doEquationToolTips(string indent, MyView_Stk myVS, MyPoint lastHoverPt)
            {
                MyPoint offset = new MyPoint();
                MyBase topMostBase = myVS.FindTopMost_myBase(indent, lastHoverPt, ref offset, out ShapeCursor scursor, false);
                if (topMostBase == null)
                {
                    if (APP.Debug_Hover) MyDebug.DPrint(sprintf("{0}{1}   topMostBase is null", indent, _this_.NamedPtr));
                    return;
                }

                if (APP.Debug_Hover) MyDebug.DPrint(sprintf("{0}{1}   lastHoverPt {2}   topMostBase: {3}", indent, _this_.NamedPtr, lastHoverPt.ToString(), topMostBase?.namedPtr));

                // The lookups run from most to least specific, and the first non-null one wins. A
                // base that lies inside both a row stack and a cell is therefore treated as the
                // row stack, so reordering these lines changes which tooltip appears.
                MyStack aStk = null;
                if (aStk == null) aStk = topMostBase.Get_myRowStk(false);
                if (aStk == null) aStk = topMostBase.Get_myDiagButton(false);
                if (aStk == null) aStk = topMostBase.Get_myEqLabel(false);
                if (aStk == null) aStk = topMostBase.Get_myRowButton(false);
                if (aStk == null) aStk = topMostBase.Get_myRowNote(false);
                if (aStk == null) aStk = topMostBase.Get_myCell(false);

                if (aStk != null)
                {
                    // The tip sits to the right of the hover point by the element's height and 20
                    // units above it. Example: hovering at (100, 200) over an element with myH 30
                    // places the tip at (130, 180).
                    MyPoint lpt = new MyPoint(lastHoverPt.X + aStk.myH, lastHoverPt.Y - 20);

                    // The row-button check sits inside this block, so it only runs when the
                    // element also passes the MyDiagButton test.
                    if (aStk is MyDiagButton)
                    {
                        if (aStk is MyRowButton)
                        {
                            MyRowButton mrb = aStk as MyRowButton;
                            if (mrb.GetChild_myNode().isEntity())
                            {
                                // The row button's entity decides the wording. When it is lt_ the
                                // tip says the click hides the note, and any other entity gets the
                                // "show" wording.
                                if (mrb.GetChild_myNode().getMyEntity() == Entity.lt_)
                                {
                                    myToolTip_turnOn(indent, lpt, myVS, createToolTips("Click this button to hide ", "the Equation Note.", "Any connected shapes ", "will also be hidden."));
                                }
                                else
                                {
                                    myToolTip_turnOn(indent, lpt, myVS, createToolTips("Click this button to show ", "the Equation Note.", "Any connected shapes ", "will also be shown."));
                                }
                                APP.RefreshMe(indent, myVS);
                            }
                        }

                        // Even after the row-button tip above is on, a button with a state
                        // function can replace it with its own contents. The method returns only
                        // when those contents are valid; otherwise control falls out of the whole
                        // if/else with whatever tip was already shown.
                        MyDiagButton mdiagB = aStk as MyDiagButton;
                        if (mdiagB.onToolTip_state_func != null)
                        {
                            // The state function is always called as if from a touch device here,
                            // with black as the color argument.
                            bool touchDevice = true;
                            ToolTip_Contents contents = mdiagB.onToolTip_state_func(indent, mdiagB, MyColors.Black, touchDevice);
                            
                            if (contents.isValid)
                            {
                                myToolTip_turnOn(indent, lpt, myVS, null, contents);
                                APP.RefreshMe(indent, myVS);
                                return;
                            }
                        }
                    }
                    else
                    {
                        MyEqRow rowArg;
                        MyEqRowCmt rowCmtArg;
                        MyEqRowDrw rowDrwArg;
                        MyBase rowButtonArg;
                        // Get_Parents fills in the enclosing row, comment row, drawing row and row
                        // button. The label comes from the row button, and it stays null when
                        // there is none; the balance-cell text reads it through ?. so that case
                        // still builds.
                        aStk.Get_Parents(indent, out rowArg, out rowCmtArg, out rowDrwArg, out rowButtonArg);
                        MyEqLabel label = null;
                        if (rowButtonArg != null) label = rowButtonArg.GetChild_myEqLabel();

                        if (aStk is MyCell)
                        {
                            if ((aStk as MyCell).isBalanceCell)
                            {
                                myToolTip_turnOn(indent, lpt, myVS, createToolTips("Right-Click to open a Context Menu ", "with Equation [" + label?.ChildFirst().ASCII_Math + "] selected.", "Or touch and drag, right and left, to position", "the equations in Section [" + label?.GetChild_myNode().ASCII_Math + "] for clarity.", "Hold the [ Shift ] key down for All rows in All sections."));
                                APP.RefreshMe(indent, myVS);
                                return;
                            }
                        }

                        if (aStk is MyEqLabel)
                        {
                            // Only the label on row index 0 acts as the section header. Its tip
                            // says Expand when the section is compressed and Collapse otherwise.
                            // Labels on later rows select their own equation.
                            if (rowButtonArg.myIndex==0)  // this is the first row
                            {
                                MySection section = rowButtonArg.Get_mySection(false);
                                myToolTip_turnOn(indent, lpt, myVS, createToolTips("Click this label to ", (section.isCompressed? "Expand" :"Collapse") + " Section [" + (aStk as MyEqLabel).GetChild_myNode().ASCII_Math + "].", "Shift-Lock or Shift-Key down Selects the Row."));
                            }
                            else
                            {
                                myToolTip_turnOn(indent, lpt, myVS, createToolTips("Click this label to ", "select equation [" + (aStk as MyEqLabel).ChildFirst().ASCII_Math + "]."));
                            }
                            APP.RefreshMe(indent, myVS);
                            return;
                        }

                        if (aStk is MyRowNote)
                        {
                            myToolTip_turnOn(indent, lpt, myVS, createToolTips("Click to edit this field or", "Right-click to open the Note menu to show", "text choices based on previous edits", "using the Equation context menu.", "Paste (" + kCmdCtrl + "-V) will also add notes."));
                            APP.RefreshMe(indent, myVS);
                            return;
                        }
                        
                        // This is the fallback for any other element. It shows the element's own
                        // tooltip strings, but only when the first string is valid.
                        if  (aStk.myToolTips != null)
                        {
                            if (APP.isValid(aStk.myToolTips[0]))
                            {
                                myToolTip_turnOn(indent, lpt, myVS, aStk.myToolTips);
                                APP.RefreshMe(indent, myVS);
                            }
                        }
                    }
                }
            }
            public void dumpSidePanel(string indent)
            {

            }
            /// <summary>
            /// Hands the connection change straight to doConnectedBase. InitDiag calls it with the
            /// current cloud user connection state.
            /// </summary>
            public override void doConnected(string indent, bool connected) // each platform MUST override
            {
                doConnectedBase(indent, connected);
            }
            /// <summary>
            /// Always reports a forced layout: landscape is set and portrait is cleared.
            /// </summary>
            public override bool HasForcedLayout(out bool forceToPortrait, out bool forceToLandscape)
            {
                forceToLandscape = true;  // default for EqE - app
                forceToPortrait = false;

                return true;  // lets us know if who we ask did an actual override
            }
            /// <summary>
            /// Sets up the form for its first display. The form takes the main window size before
            /// CalcFormSizes runs. _myEditorPB's bitmap is refreshed only after CalcFormSizes has
            /// given the editor its rect and view. The connection state is applied last.
            /// </summary>
            public override void InitDiag(string indent)
            {
                DebugStuff.MyDebug.DPrint(sprintf("{0} ", indent));

                set_W(MyMainWindow.MyWidth);
                set_H(MyMainWindow.MyHeight);
                DebugStuff.MyDebug.DPrint(sprintf("{0}     MyMainWindow:         {1}:{2} ", indent, MyMainWindow.MyWidth, MyMainWindow.MyHeight));

                // Adds the copy and paste buttons to the header panel before any sizing is done.
                addControl(indent, _this_._myHeaderPnl, _myCopyBut);
                addControl(indent, _this_._myHeaderPnl, _myPasteBut);

                DebugStuff.MyDebug.DPrint(sprintf("{0}     this sizes:         {1}  {2} ", indent, NamedPtr, ___myRect.ToString()));


                // The zero y offset lays the content out from the top of the form.
                CalcFormSizes(indent, 0);
                DebugStuff.MyDebug.DPrint(sprintf("{0}     _myMainPnl:         {1} ", indent, _myMainPnl.myRect.ToString()));
                DebugStuff.MyDebug.DPrint(sprintf("{0}     _myContentPnlBrdr:  {1} ", indent, _myContentPnlBrdr.myRect.ToString()));
                DebugStuff.MyDebug.DPrint(sprintf("{0}     _myContentPnl:      {1} ", indent, _myContentPnl.myRect.ToString()));
                DebugStuff.MyDebug.DPrint(sprintf("{0}       _myEditorPB:      {1} ", indent, _myEditorPB.myRect.ToString()));                

                _myEditorPB.refreshMe_BM(indent);



                doConnected(indent, xCloud.isConnected_User());
            }

            /// <summary>
            /// Stretches the editor to the long side of the main window, whatever the orientation.
            /// Example: a 768 x 1024 window gives wh = 1024, so the editor, the first child of its
            /// view and each of that child's children all get width 1024. hw is computed but is
            /// used only in the debug print.
            /// </summary>
            public void  OnResize(string indent)
            {
                int wh  = Math.Max(MyMainWindow.MyWidth, MyMainWindow.MyHeight);
                int hw  = Math.Min(MyMainWindow.MyWidth, MyMainWindow.MyHeight);

                _myEditorPB.set_W(wh);
                MyDebug.DPrint_whereFrom(sprintf("{0}Form_Editor:       {1}:{2}  myVS: {3}", indent, wh, hw, _myEditorPB.NamedPtr), MyDebug.kDeepStack);

                // With no first child in the editor's view, only the editor's own width changes.
                MyBase child = _myEditorPB.myVS.ChildFirst();
                if (child != null)
                {
                    child.Set_fixed_Width(indent, wh);
                    MyBase[] children = child.ChildListToArray();
                    if (APP.isValid(children))
                    {
                        foreach (MyBase item in children)
                        {
                            item.Set_Width(indent, wh);
                        }
                    }
                }
            }

            public static void setIfButtonIsDisabled(string indent, [System.Runtime.CompilerServices.CallerMemberName] string m = "", [System.Runtime.CompilerServices.CallerFilePath] string s = "", [System.Runtime.CompilerServices.CallerLineNumber] int n = 0)
            {
            }
            /// <summary>
            /// Recomputes the editor's panel layout from the user space's long side (wh) and short
            /// side (hw). y_offset is not read in this body. The method returns early when the
            /// long/short pair matches the last call, so turning the device between portrait and
            /// landscape at the same size does not redo the layout.
            /// </summary>
            public override void CalcFormSizes(string indent, int y_offset = 0)
            {
                DebugStuff.MyDebug.DPrint(sprintf("{0}Form_Editor:       {1}:{2} ", indent, MyMainWindow.MyWidth, MyMainWindow.MyHeight));
                int wh = Math.Max(APP.UserSpace_VS.myWidth, APP.UserSpace_VS.myHeight);
                int hw = Math.Min(APP.UserSpace_VS.myWidth, APP.UserSpace_VS.myHeight);

                if (Previous_W == wh && Previous_H == hw)
                {
                    DebugStuff.MyDebug.DPrint(sprintf("{0}Form_Editor size already set:  {1}:{2} ", indent, wh, hw));
                    return;
                }

                Previous_W = wh;
                Previous_H = hw;

                // The message and header panels are set up before anything else so the header
                // button positions read below are current.
                SetupMsgAndHdrPnls(indent, false);

                bool is_CRM = APP.isCrm;
                int xpos;

                // This block places buttons leftward from the tooltip button, each one step
                // further left by its own width plus kButtonMargin_X. Example: tooltip button at x
                // 900 with width 40 puts the op-menu button at 860. If the op-menu button is 40
                // wide and the margin is 5, the hide-lines button goes to 815.
                if (!APP.Debug_is_NOT_Phone)
                {
                    xpos = _myToolTipBut.myX - _myToolTipBut.myW;

                    if (_myOpMenuBut != null)
                    {
                        _myOpMenuBut.set_X(xpos);
                        xpos -= _myOpMenuBut.myW + SysConst.kButtonMargin_X;
                    }

                    if (_myHideLinesBut != null)
                    {
                        _myHideLinesBut.set_X(xpos);
                        xpos -= _myHideLinesBut.myW + SysConst.kButtonMargin_X;
                    }
                }


                _myKeyboardPnl.bringToFront(indent);

                // The content panel is moved back to the origin and keeps its current width and
                // height. wth and hgt are then reused to size the editor.
                xpos = 0;
                int ypos = 0;

                int wth = _myContentPnl.myW;
                int hgt = _myContentPnl.myH;

                _myContentPnl.myRect = new MyRectangle(xpos, ypos, wth, hgt);

                // On a phone the side panel is twice the header height wide, so it holds two
                // button columns. It always spans the short side in height.
                if (APP.isPhone)
                {
                    _mySideButPnl.myRect = new MyRectangle(0, 0, kHeaderPanel_H*2, hw);  
                }
                else
                {
                    _mySideButPnl.myRect = new MyRectangle(0, 0, kHeaderPanel_H, hw);  
                }


                // The editor starts right of the side panel, and its width is the content width
                // minus half the side panel width. Example: content 1000 wide with a 60-wide side
                // panel gives x 60 and width 970.
                MyRectangle rect = new MyRectangle(_mySideButPnl.myW, 0, wth - (_mySideButPnl.myW / 2), hgt);
                DebugStuff.MyDebug.DPrint(sprintf("{0}     this sizes:         {1}  {2} ", indent, _myEditorPB.NamedPtr, rect.ToString()));
                 
                _myEditorPB.myRect = rect;
                _myEditorPB.setMyVS(indent, APP.UserSpace_VS, _this_);

                int cnt = 0;

                xpos = kMargin_X;
                ypos = 0;

                wth = kVirtualMouseButton_WH;
                hgt = kVirtualMouseButton_WH;

                // Lays the side-panel icons out top to bottom, moving down by kHeaderButton_W for
                // each row. On a phone cnt only advances there. An even cnt places the icon in the
                // left column and skips the row step; an odd cnt places it in the right column and
                // then steps down. Example: icons 0 and 1 share y 0, and icons 2 and 3 share y
                // kHeaderButton_W. Elsewhere cnt stays 0, so every icon goes in one column at
                // kMargin_X.
                foreach (MyControl_Button item in mySidePanelIconList)
                {
                    if (APP.isPhone && cnt % 2 == 1)
                    {
                        xpos = kVirtualMouseButton_WH + (kMargin_X * 3);
                    }
                    else
                    {
                        xpos = kMargin_X;
                    }

                    item.myRect_noCalc = new MyRectangle(xpos, ypos, wth, hgt);
                    MyView_Stk it_myVS = item.myVS;
                    // The button's view is sized to the same width and height as the button's
                    // rect.
                    it_myVS.SetChildSingleNodeSize(indent, new MySize(wth, hgt), null);

                    if (APP.isPhone)
                    {
                        if (cnt++ % 2 == 0)
                        {
                            continue;
                        }
                    }

                    ypos += kHeaderButton_W;
                }

                DumpMe(indent);
                dumpSidePanel(indent);
                _mySideButPnl.drawPanelBorderRight = true;

                APP.UserSpace_VS.debug_IsEditorPage = true;

                DebugStuff.MyDebug.DPrint(sprintf("{0}Form_Editor moving the editor window: {1}   to  {2} ", indent, editorPB().myY, 0));

                _myHeaderPnl.bringToFront(indent);
                // The header is brought to the front before the content panel is recalculated.
                reCalc_ContentPnl(indent, 0, 0, 0, false);

                // The keyboard panel spans the long side and keeps its height. It is hidden here,
                // and SetKeyboard is called only when a keyboard is already current.
                _myKeyboardPnl.myRect = new MyRectangle(0, 0, wh, _myKeyboardPnl.myH);

                _myKeyboardPnl.setVisible(indent, false);

                if (APP.CurrentKeyboard != null)
                {
                    SetKeyboard(indent, true);
                }
            }
            /// <summary>
            /// Switches the app to the next on-screen keyboard, moving right by default, that is
            /// enabled in Settings. Each index is checked against its own Settings flag, and a
            /// match turns that keyboard on and ends the search. Some flag names differ from the
            /// index names: Conv_0 uses the distance flag, Conv_1 the volume flag, Units_1 the
            /// units flag, and Phys_0 and Phys_1 the Phys_1 and Phys_2 flags. An index that matches
            /// none of the listed constants is passed over.
            /// </summary>
            public static void getNextKeyboard(string indent, bool getRight = true)
            {

                try
                {
                    bool isNarrow = APP.isSmallDevice();
                    bool hasxKeyboard = APP.hasKeyboard;

                    // whichKeyboard holds the current keyboard's index, or -1 when none is
                    // current, so the first step moves right to 0 or wraps left to the last index.
                    int whichKeyboard = 0;
                    if (APP.CurrentKeyboard != null)
                    {
                        whichKeyboard = APP.CurrentKeyboard.myWhich;
                    }
                    else
                    {
                        whichKeyboard = -1;
                    }

                    dumpKeyboardName(indent);
                    DebugStuff.MyDebug.DPrint(sprintf("{0} [{1}] {2} {3} {4} {5}      MyKey.numKeyboards {6} =======================================================================================",
                                          indent, whichKeyboard, getRight ? "getRight" : "getLeft", isNarrow ? "isNarrow" : "not-Narrow", hasxKeyboard ? "hasKeyboard" : "no-Keyboard", Dynamics.NamedPtr(APP.CurrentKeyboard), MyKey.numKeyboards));

                    // The loop ends when it lands on an index whose keyboard is enabled in
                    // Settings, or after one full lap if none is enabled. Starting from -1 (no current
                    // keyboard) and moving right, the first index tried is 0; moving left, it is
                    // numKeyboards - 1.
                    int tries = 0;
                    do
                    {
                        // The index wraps at both ends. Example: with numKeyboards N and the
                        // current index N - 1, moving right gives 0; with index 0, moving left
                        // gives N - 1.
                        if (getRight)
                        {
                            whichKeyboard++;
                            if (whichKeyboard >= MyKey.numKeyboards)
                            {
                                whichKeyboard = 0;
                            }
                        }
                        else
                        {
                            whichKeyboard--;
                            if (whichKeyboard < 0)
                            {
                                whichKeyboard = MyKey.numKeyboards - 1;
                            }
                        }

                        DebugStuff.MyDebug.DPrint(sprintf("{0} [ {1} ]  {2}", indent, whichKeyboard, getKeyboardName(whichKeyboard)));

                        if (whichKeyboard == MyKey.KybrdIdx_Arrow)
                        {
                            if (MyForms.Form_Settings.isCkd_KybrdArrows)
                            {
                                APP.Keyboard_On(whichKeyboard);
                                break;
                            }
                        }

                        DebugStuff.MyDebug.DPrint(sprintf("{0} [ {1} ]  {2}", indent, whichKeyboard, getKeyboardName(whichKeyboard)));
                        if (whichKeyboard == MyKey.KybrdIdx_qwerty)
                        {
                            if (MyForms.Form_Settings.isCkd_Kybrdqwerty)
                            {
                                APP.Keyboard_On(whichKeyboard);
                                break;
                            }
                        }

                        DebugStuff.MyDebug.DPrint(sprintf("{0} [ {1} ]  {2}", indent, whichKeyboard, getKeyboardName(whichKeyboard)));
                        if (whichKeyboard == MyKey.KybrdIdx_Trig)
                        {
                            if (MyForms.Form_Settings.isCkd_KybrdTrig)
                            {
                                APP.Keyboard_On(whichKeyboard);
                                break;
                            }
                        }

                        DebugStuff.MyDebug.DPrint(sprintf("{0} [ {1} ]  {2}", indent, whichKeyboard, getKeyboardName(whichKeyboard)));
                        if (whichKeyboard == MyKey.KybrdIdx_Calc)
                        {
                            if (MyForms.Form_Settings.isCkd_KybrdCalc)
                            {
                                APP.Keyboard_On(whichKeyboard);
                                break;
                            }
                        }

                        DebugStuff.MyDebug.DPrint(sprintf("{0} [ {1} ]  {2}", indent, whichKeyboard, getKeyboardName(whichKeyboard)));

                        if (whichKeyboard == MyKey.KybrdIdx_Chem)
                        {
                            if (MyForms.Form_Settings.isCkd_KybrdChem)
                            {
                                APP.Keyboard_On(whichKeyboard);
                                break;
                            }
                        }

                        DebugStuff.MyDebug.DPrint(sprintf("{0} [ {1} ]  {2}", indent, whichKeyboard, getKeyboardName(whichKeyboard)));
                        if (whichKeyboard == MyKey.KybrdIdx_Greek)
                        {
                            if (MyForms.Form_Settings.isCkd_KybrdGreek)
                            {
                                APP.Keyboard_On(whichKeyboard);
                                break;
                            }
                        }

                        DebugStuff.MyDebug.DPrint(sprintf("{0} [ {1} ]  {2}", indent, whichKeyboard, getKeyboardName(whichKeyboard)));
                        if (whichKeyboard == MyKey.KybrdIdx_Conv_0)
                        {
                            if (MyForms.Form_Settings.isCkd_KybrdConv_Dist)
                            {
                                APP.Keyboard_On(whichKeyboard);
                                break;
                            }
                        }

                        DebugStuff.MyDebug.DPrint(sprintf("{0} [ {1} ]  {2}", indent, whichKeyboard, getKeyboardName(whichKeyboard)));
                        if (whichKeyboard == MyKey.KybrdIdx_Conv_1)
                        {
                            if (MyForms.Form_Settings.isCkd_KybrdConv_Vol)
                            {
                                APP.Keyboard_On(whichKeyboard);
                                break;
                            }
                        }

                        DebugStuff.MyDebug.DPrint(sprintf("{0} [ {1} ]  {2}", indent, whichKeyboard, getKeyboardName(whichKeyboard)));
                        if (whichKeyboard == MyKey.KybrdIdx_Units_1)
                        {
                            if (MyForms.Form_Settings.isCkd_KybrdUnits)
                            {
                                APP.Keyboard_On(whichKeyboard);
                                break;
                            }
                        }

                        DebugStuff.MyDebug.DPrint(sprintf("{0} [ {1} ]  {2}", indent, whichKeyboard, getKeyboardName(whichKeyboard)));
                        if (whichKeyboard == MyKey.KybrdIdx_Sym)
                        {
                            if (MyForms.Form_Settings.isCkd_KybrdSymbols)
                            {
                                DebugStuff.MyDebug.DPrint(sprintf("{0} [ {1} ]  {2}", indent, whichKeyboard, getKeyboardName(whichKeyboard)));

                                APP.Keyboard_On(whichKeyboard);
                                break;
                            }
                        }

                        DebugStuff.MyDebug.DPrint(sprintf("{0} [ {1} ]  {2}", indent, whichKeyboard, getKeyboardName(whichKeyboard)));
                        if (whichKeyboard == MyKey.KybrdIdx_SetEquality)
                        {
                            if (MyForms.Form_Settings.isCkd_KybrdSetEquality)
                            {
                                APP.Keyboard_On(whichKeyboard);
                                break;
                            }
                        }

                        // The physics indexes are checked after the set-equality one.
                        if (whichKeyboard == MyKey.KybrdIdx_Phys_0)
                        {
                            if (MyForms.Form_Settings.isCkd_KybrdPhys_1)
                            {
                                APP.Keyboard_On(whichKeyboard);
                                break;
                            }
                        }

                        if (whichKeyboard == MyKey.KybrdIdx_Phys_1)
                        {
                            if (MyForms.Form_Settings.isCkd_KybrdPhys_2)
                            {
                                APP.Keyboard_On(whichKeyboard);
                                break;
                            }
                        }
                    }
                    while (++tries < MyKey.numKeyboards);

                    // If no enabled keyboard was found, this prints the index reached after the
                    // last try, and no keyboard was turned on.
                    DebugStuff.MyDebug.DPrint(sprintf("{0} [ {1} ]  {2}", indent, whichKeyboard, getKeyboardName(whichKeyboard)));
                }
                catch (Exception e)
                {
                    DebugStuff.MyDebug.DPrint(sprintf("{0} failed: {1}", indent, e.Message));
                    DebugStuff.MyDebug.DPrint(sprintf("{0} failed: {1}", indent, e.StackTrace));
                    DebugStuff.Global.DumpException_no_Assert(e);
                }
            }
        }
    }
}
