/*
 * Lays out a form and turns its overlays on and off: the help panel, the tool tip dialog, the side
 * and header buttons, and the common panels a form caches when it is set up. The static helpers
 * are pure geometry. They centre rectangles, size the top-level and main panels from the window
 * size and device insets, and fit text boxes and buttons inside the main panel.
 * loadCommonControlPtrs fills _myMainPnl and the other cached controls, and only when _myMainPnl
 * is still null; getInnerSettings_W, getMaxTextBox_W and TurnHelp_On read _myMainPnl afterwards.
 * TurnHelp_On builds the help panel tree once, guarded by helpPnl_isSetup. Each later call
 * replaces the content from XML and resizes the panels to fit it, and helpIsOn makes a second call
 * turn help off.
 */
using System;
using System.Linq;

using DebugStuff;
using static FenvaTra.APP;

namespace FenvaTra
{
    public partial class MyForms
    {
        public abstract partial class MyFormType : System.Windows.Forms.Panel
        {
            /// <summary>
            /// Toggles help: if help is already on, the call turns it off; otherwise it parses
            /// my_page_xml and shows the result in the help panel. Nothing is shown when _myHelpPnl
            /// is null or APP.isValid rejects the XML, but the help stacks are still cleared first.
            /// </summary>
            public void TurnHelp_On(string indent, string my_page_xml)
            {
                MyDebug.DPrint_whereFrom($"{indent}", false);

                // Runs before the guard below, so even a rejected call empties the help stacks;
                // the null-conditional only protects this line.
                vert_HelpStks?.Clear(indent);

                if ( (_myHelpPnl != null) && (APP.isValid(my_page_xml)) ) 
                {
                    // Messages on every form and all menus are closed in both branches, before
                    // help is turned on or off.
                    TurnMsgs_Off_allForms(indent);
                    APP.AllMenus_Off_noRefresh(indent);

                    if (helpIsOn)
                    {
                        TurnHelp_Off(indent);
                    }
                    else
                    {
                        helpIsOn = true;

                        int margin_XY = SysConst.kForms_Border_W;
                        
                        // One-time construction of the help panel's geometry and colours; later
                        // calls skip this block and only swap the content and reset the heights.
                        if (!helpPnl_isSetup)
                        {
                            helpPnl_isSetup = true;

                            // A horizontal stack centred on both axes, which becomes the contents
                            // button's view stack on the next line.
                            MyView_Stk myStk = new MyView_Stk(indent, "help_vs", null, 
                                true,
                                eStkDir.Horz_LeftRight, eHorzAlign.Center, eVertAlign.Center
                                );

                            _myHelpContentsBut.setMyVS(indent, myStk, this, eDebug.Turn_Off); // assigns myVS to the entity

                            // The help panel starts at (100,100) at half the main panel's size;
                            // for example, an 800x600 main panel gives a 400x300 help panel.
                            MyRectangle rect = new MyRectangle(100, 100, _myMainPnl.myW / 2, _myMainPnl.myH / 2);

                            int _X = rect.X;
                            int _Y = rect.Y;
                            int _W = rect.W;
                            int _H = rect.H;

                            _myHelpPnl.myRect = new MyRectangle(_X, _Y, _W, _H);

                            // The border and inner panels sit inside the help panel, so they start
                            // at (0,0) with the same width and height.
                            _Y = 0; _X = 0;
                            _myHelpBorderPnl.myRect = new MyRectangle(_X, _Y, _W, _H);
                            _myHelpInnerPnl.myRect = new MyRectangle(_X, _Y, _W, _H);

                            // The contents button is inset by the border width on both axes; its
                            // height is replaced after the content is added below.
                            _X = margin_XY; _Y = margin_XY; _W = rect.W; _H = rect.H;  // may be resized later in TurnHelpOn
                            _myHelpContentsBut.myRect = new MyRectangle(_X, _Y, _W, _H);

                            _myHelpPnl.myBackColor = MyColors.Black;
                            _myHelpBorderPnl.myBackColor = MyColors.Black;
                            _myHelpInnerPnl.myBackColor = MyColors.Black;

                            // Raised from outermost to innermost so that, with each call raising
                            // its control above the rest, the contents button ends on top.
                            _myHelpPnl.bringToFront(indent);
                            _myHelpBorderPnl.bringToFront(indent);
                            _myHelpInnerPnl.bringToFront(indent);
                            _myHelpContentsBut.bringToFront(indent);

                            // The stack covers the full width and height computed above.
                            myStk.myRect = new MyRectangle(0, 0, _W, _H);
                        }

                       // An unset index (-1) or one past the end of the help stacks falls back to
                       // the first stack.
                       if ((helpStk_idx == -1)||(helpStk_idx >= vert_HelpStks.Count))
                        {
                            helpStk_idx = 0;
                        }

                        // The cast throws if the parsed XML is not a MyStack, and nothing in this
                        // method catches it.
                        MyStack help_stk = (MyStack)ML.MakeFromXml(indent, my_page_xml);

                        _myHelpContentsBut.myVS.ClearList(indent);

                        MyPage use_this_page = null;
                        // A dialog shows its first page, and First() throws when its page list is
                        // empty; a plain page is used as is. Any other stack type leaves
                        // use_this_page null, and that null is still added as the child.
                        if (help_stk is MyPageDiag)
                        {
                             use_this_page  = (help_stk as MyPageDiag)._myPageList.First();
                        } else if (help_stk is MyPage)
                        {
                            use_this_page  = help_stk as MyPage;
                        }

                        _myHelpContentsBut.myVS.myAddChild(indent, use_this_page);

                        // All three panels get the content height plus one border width at the top
                        // and one at the bottom; for example, content 200 high with a border width
                        // of 4 gives 208.
                        _myHelpPnl.set_H(_myHelpContentsBut.myH + (margin_XY * 2), false);
                        _myHelpBorderPnl.set_H(_myHelpContentsBut.myH + (margin_XY * 2), false);
                        _myHelpInnerPnl.set_H(_myHelpContentsBut.myH + (margin_XY * 2), false);

                        _myHelpContentsBut.set_H(_myHelpContentsBut.myH, false);

                        // Layout is computed after the heights are set, and then the first child
                        // is pinned to the stack's origin.
                        _myHelpContentsBut.myVS.CalcSizeLayout(indent);

                        if (_myHelpContentsBut.myVS.ChildFirst() != null)
                        {
                            _myHelpContentsBut.myVS.ChildFirst().myLoc_X = 0;
                            _myHelpContentsBut.myVS.ChildFirst().myLoc_Y = 0;
                        }

                        // Android refreshes only the help panel; iOS also hides the content panel
                        // and its border first; other platforms raise the help panel and refresh
                        // the whole form.
                        if (APP.isDrd)
                        {
                            _myHelpPnl.refreshMe_BM(indent);
                        }
                        else if (APP.isIOS)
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

                        DumpMe(indent);

                        APP.addDoNothingDelay(indent);
                    }
                }
            }

            /// <summary>
            /// Uses the bottom-right corner of a bitmap control as the tool tip anchor; any other
            /// object, null included, yields a default MyPoint.
            /// </summary>
            public static MyPoint getTT_PointForDevice(string indent, object control)
            {
                MyPoint topLeft = new MyPoint();
                if (control is MyControl_BitMap)
                {
                    topLeft = (control as MyControl_BitMap).myBotRight;       // Point of Type
                }
                
                return topLeft;
            }

            /// <summary>
            /// A tool tip opens only when no message is waiting. Exceptions are logged and
            /// swallowed, so a failure partway leaves whatever steps already ran in place, such as
            /// messages already closed.
            /// </summary>
            public void TurnTTDiag_On(string indent, MyPoint topLeft, MyButtonTip.ToolTip_Contents tip_contents)
            {
                try
                {
                    if (MyForms.CheckForWaitingMsg(indent))
                    {
                        MyDebug.DPrint($"{indent}{NamedPtr}    msg on screen, don't open tool tip", false);
                    }
                    else
                    {
                        // Messages are closed before the tip is checked, so an invalid or null tip
                        // still clears them before returning.
                        MyForms.TurnMsgs_Off_allForms(indent);

                        if ((tip_contents == null) || !tip_contents.isValid)
                        {
                            return;
                        }
                        MyDebug.DPrint_whereFrom($"{indent}{NamedPtr}      '{tip_contents.namedPtr}'", false);

                        MyButtonTip cntl = new MyButtonTip(indent, tip_contents);

                        // The whole tip gets the message font size and its last child stack gets
                        // 75% of it, truncated; for example, 16 gives 12 and 15 gives 11.25, which
                        // becomes 11. A last child that is not a MyStack causes a null dereference
                        // here, which the catch below logs.
                        cntl.SetChildren_FontSize(indent, SysConst.kMsgLabel_FontSize);                        
                        ((cntl.ChildLast() as MyStack)).SetChildren_FontSize(indent, (int)((float)SysConst.kMsgLabel_FontSize * .75f));                        

                        doToolTip_Top(indent, topLeft, cntl);

                        // The open tool tip is recorded only after doToolTip_Top returns, so a
                        // throw while placing it leaves the form record and the tool tip flag
                        // unchanged.
                        APP.Form_WithOpenTTDiag = this; // note form tool tip is open 
                        setmyToolTipIsOn(indent, true);
                    }
                } 
                catch(Exception ee)
                {
                    MyDebug.DPrint_whereFrom($"{indent}{NamedPtr}    exception: {ee.Message}");
                    DebugStuff.Global.DumpException_no_Assert(ee);
                }
            }

            /// <summary>
            /// Width is margin + text box + margin + button + margin; for example, margins 10, text
            /// box 300 and button 40 give 370. If that exceeds the main panel, the width becomes
            /// the main panel width capped at kFormPnl_W, and the text box shrinks to whatever is
            /// left.
            /// </summary>
            public int getInnerSettings_W(string indent, int button_W, out int useTB_W)
            {
                useTB_W = SysConst.kFormTextBox_W;

                int _W = SysConst.kPanelMargin_X + useTB_W + SysConst.kPanelMargin_X + button_W + SysConst.kPanelMargin_X; ;

                if (_W > _myMainPnl.myW)
                {
                    _W = _myMainPnl.myW;  // do not allow Panel to be greater than main panel W
                    _W = Math.Min(_W, SysConst.kFormPnl_W);
                    // With a 300-wide main panel (and kFormPnl_W at least 300), this gives useTB_W
                    // = 300 - (10 + 40 + 10 + 10) = 230.
                    useTB_W = _W - (SysConst.kPanelMargin_X + button_W + SysConst.kPanelMargin_X + SysConst.kPanelMargin_X);
                }
                // This cap applies in both cases, but it changes only the returned width, not
                // useTB_W.
                _W = Math.Min(_W, SysConst.kFormPnl_W);
                return _W;
            }

            /// <summary>
            /// A defTB_W of 0 selects the default text box width. If the box plus two margins is
            /// wider than the main panel, one third of the main panel width is used instead; for
            /// example, 600 + 20 &gt; 500 gives 500 / 3 = 166.
            /// </summary>
            public int getMaxTextBox_W(string indent, int defTB_W = 0)
            {
                if (defTB_W == 0)
                    defTB_W = SysConst.kFormTextBox_W;

                int useTB_W = defTB_W;

                if ((useTB_W + (SysConst.kPanelMargin_X * 2)) > _myMainPnl.myW)
                {
                    useTB_W = _myMainPnl.myW / 3; ;  // do not allow Panel to be greater than main panel W
                }

                return useTB_W;
            }

            // FormsLayout.centerControl()
            public static MyRectangle centerControl_W(string indent, MySize newSz, MySize maximumSz, int newY = 0, MyBase _this_ = null)
            {
                // Centres horizontally: X = (maximum width - width) / 2, for example (400 - 250) /
                // 2 = 75. A width over the maximum is clamped to it with X 0; Y is taken from newY
                // and the height is unchanged.
                int anew_X = 0;
                int anew_Y = newY;
                int anew_Width = newSz.Width;
                int anew_Height = newSz.Height;

                if (anew_Width > maximumSz.W)
                {
                    anew_Width = maximumSz.W;
                    anew_X = 0;
                }
                else
                {
                    anew_X = (maximumSz.W - anew_Width) / 2;
                }

                // _this_, null by default, goes to the constructor; all four coordinates are then
                // set explicitly.
                MyRectangle return_rect = new MyRectangle(_this_);
                return_rect.X = anew_X;
                return_rect.Y = anew_Y;
                return_rect.Width = anew_Width;
                return_rect.Height = anew_Height;
                return return_rect;
            }

            // FormsLayout.centerControl()
            public static MyRectangle centerControl_H(string indent, MySize newSz, MySize maximumSz, int newX = 0)
            {
                // Vertical counterpart: the width is clamped without moving X, and an oversized
                // height is clamped with Y 0. Otherwise Y = (maximum height - height) / 2, with
                // integer division; for example, a 300 maximum and 101 height give 99.
                int anew_X = newX;
                int anew_Y = 0;
                int anew_Width = newSz.Width;
                int anew_Height = newSz.Height;

                if (anew_Width > maximumSz.W)
                {
                    anew_Width = maximumSz.W;
                }

                if (anew_Height > maximumSz.Height)
                {
                    anew_Height = maximumSz.Height;
                    anew_Y = 0;
                }
                else
                {
                    anew_Y = (maximumSz.Height - anew_Height) / 2;
                }

                return new MyRectangle(anew_X, anew_Y, anew_Width, anew_Height);
            }

            // FormsLayout.centerControl()
            public static MyRectangle centerControl(string indent, MySize newSz, MySize maximumSz)
            {
                // Takes X and width from the horizontal pass and Y and height from the vertical
                // pass, which centres on both axes; both passes clamp the width the same way.
                MyRectangle rectW = centerControl_W(indent, newSz, maximumSz);
                MyRectangle rectH = centerControl_H(indent, newSz, maximumSz);

                return new MyRectangle(rectW.X, rectH.Y, rectW.W, rectH.H);
            }

            /// <summary>
            /// Wraps the single tip as the first of the eight strings passed to createToolTips,
            /// with the rest empty.
            /// </summary>
            public MyForms.MyControl_Button addButtonToSidePanel(string indent, Func<string, bool> _onClk, ML.EntityPair entity, string tip, Func<string, MyControl_Button, MyColor, string[], bool, MyButtonTip.ToolTip_Contents> get_color_func = null) { return addButtonToSidePanel(indent, _onClk, entity, createToolTips(tip, "", "", "", "", "", "", ""), get_color_func); }
            public MyForms.MyControl_Button addButtonToSidePanel(string indent, Func<string, bool> _onClk, ML.EntityPair entity, string[] tip = null, Func<string, MyControl_Button, MyColor, string[], bool, MyButtonTip.ToolTip_Contents> get_color_func = null)
            {
                if (tip == null) 
                    tip = createToolTips("", "", "", "", "", "", "", "");

                Forms_Attribute my_calc_attr = new Forms_Attribute();

                string col_name = entity.getEntity();
                col_name = col_name.Replace("@", "");
                col_name = col_name.Replace(";", "");

                my_calc_attr.icon = col_name;
                my_calc_attr.name = col_name;

                MyControl_Button button = new MyControl_Button(
                    indent, MyForms.eForms.eForm_Editor, my_calc_attr, this);

                button.onClk = _onClk;

                button.onToolTip_state_func = get_color_func;

                MyForms.addControl(indent, MyForms.Form_Editor._mySideButPnl, button);  // ADD Side Panel Column Button

                button.myBackColor = SysConst.kDef_HeaderPnl_BackColor;
                button.setMyToolTips(tip);

                mySidePanelIconList.Add(button);
                button.setVisible(indent);

                return button;
            }
            /// <summary>
            /// Builds the button the same way but typed as this form. Unlike the side panel variant
            /// it makes no addControl call and only records the button in myHeaderIconList.
            /// </summary>
            public MyForms.MyControl_Button addButtonToHeaderPanel(string indent, Func<string, bool> _onClk, ML.EntityPair entity, string[] tip = null, Func<string, MyControl_Button, MyColor, string[], bool, MyButtonTip.ToolTip_Contents> get_color_func = null)
            {
                if (tip == null)
                    tip = createToolTips("", "", "", "", "", "", "", "");

                Forms_Attribute my_calc_attr = new Forms_Attribute();

                string col_name = entity.getEntity();
                col_name = col_name.Replace("@", "");
                col_name = col_name.Replace(";", "");

                my_calc_attr.icon = col_name;
                my_calc_attr.name = col_name;

                MyControl_Button button = new MyControl_Button(
                    indent, theType, my_calc_attr, this);

                button.onClk = _onClk;
                myHeaderIconList.Add(button);
                button.onToolTip_state_func = get_color_func;


                button.myBackColor = SysConst.kDef_HeaderPnl_BackColor;
                button.setMyToolTips(tip);

                button.setVisible(indent);

                return button;
            }

            /// <summary>
            /// Same single-tip wrapping as the side panel overload, with no tool tip state
            /// function.
            /// </summary>
            public MyForms.MyControl_Button addButtonToHeader(string indent, MyControl_Button button, string tip = "") { return addButtonToHeader(indent, button, createToolTips(tip, "", "", "", "", "", "", ""), null); }

            /// <summary>
            /// Marks an existing button as a header button and records it; a null button is
            /// returned unchanged with no effect.
            /// </summary>
            public MyForms.MyControl_Button addButtonToHeader(string indent, MyControl_Button button, string[] tips, Func<string, MyControl_Button, MyColor, string[], bool, 
                MyButtonTip.ToolTip_Contents> get_tooltip_func = null)
            {
                if (button != null)
                {
                    button.onToolTip_state_func = get_tooltip_func;
                    button.isHeaderButton = true;
                    button.setMyToolTips(tips);
                    myHeaderIconList.Add(button);
                    button.setVisible(indent);
                }
                return button;
            }

            /// <summary>
            /// Caches the form's controls and sets their defaults. It does work only while
            /// _myMainPnl is null, so later calls return at once.
            /// </summary>
            public void loadCommonControlPtrs(string indent, MySize mainSz = null, bool fullScreen = false)
            {
                MyDebug.DPrint_whereFrom($"{indent} loadCommonControlPtrs for {NamedPtr}");

                if (_myMainPnl == null)
                {
                    MyForms.MyFormType my_form = this;
                    
                    MyDebug.DPrint($"{my_form.NamedPtr}");

                    _myMainPnl = mainPnl();
                    _myMainPnl.myBackColor = SysConst.kMainPnl_BackColor;

                    // Touches start disabled on the main panel.
                    _myMainPnl.ignoreTouches = true;  // turn off touches here, later turned one

                    _myMainPnl?.setNamedPtr_extra("Main");
                    
                    MyDebug.DoAssert(my_form != null, $"must get form instance here: {theType.ToString()}");

                    // The waiting form keeps only its main panel with no background colour; none
                    // of the other controls are cached for it.
                    if (my_form.theType == (MyForms.eForms.eForm_Waiting))
                    {
                        _myMainPnl.myBackColor = null; // no panels at all
                    }
                    else
                    {
                        _myBackBut = my_form.backBut();
                        _myForwardBut = my_form.forwardBut();

                        // Sign-in hides both navigation buttons. The forward button is hidden for
                        // every form a few lines below, so only hiding the back button is specific
                        // to sign-in.
                        if (my_form.theType == MyForms.eForms.eForm_Signin)
                        {
                            _myBackBut.setVisible(indent, false);
                            _myForwardBut.setVisible(indent, false);
                        }

                        _myBackBut.myToolTip = "Navigate to previous page";
                        _myForwardBut.myToolTip = "Navigate to next page";

                        _myForwardBut.setVisible(indent, false);

                        _myHeaderPnl = my_form.headerPnl();
                        _myHeaderPnl.drawPanelBorderBottom = true;

                        // The icon button is cached on large devices and on iOS; on other small
                        // devices it is hidden and _myIconBut is not assigned.
                        if (!APP.isSmallDevice() || APP.isIOS)
                        {
                            _myIconBut = my_form.iconBut();
                        }
                        else
                        {
                            my_form.iconBut().setVisible(indent, false);
                        }

                        _myConnectedBut = my_form.connectedBut();
                        _myHelpBut = my_form.helpBut();
                        _myToolTipBut = my_form.tipsBut();
                        // The tips button is hidden when tool tips open by touch-and-hold; the
                        // help button is hidden on every form.
                        if (APP.useTouchHold_ToolTips)
                        {
                            _myToolTipBut.setVisible(indent, false);
                        }
                        _myHelpBut.setVisible(indent, false);
                        
                        _myHeaderPnl?.setNamedPtr_extra("Header");
                        // The content panel and its border are not assigned here and are used
                        // without a null check, so they must be set before this call.
                        _myContentPnl.setNamedPtr_extra("Content"); 
                        
                        // turn off touches for all forms here, some form can turn back on as needed
                        _myContentPnlBrdr.ignoreTouches = true;
                        _myContentPnl.ignoreTouches = true; 

                        _myContentPnlBrdr.myBackColor = SysConst.kContentPnl_BorderColor;
                        _myContentPnl.myBackColor = SysConst.kContentPnl_BackColor;

                        _myDraggablePnl = my_form.draggablePnl();
                        _myDraggableInnerPnl = my_form.draggableInnerPnl();
                        _myDraggableMsgLbl_1 = my_form.draggableMsgLbl_1();
                        _myDraggableMsgLbl_2 = my_form.draggableMsgLbl_2();

                        // Font sizes are set only on labels that exist; _myDiagMsgLbl_1 is not
                        // loaded in this method.
                        if (_myDraggableMsgLbl_1 != null)
                        {
                            _myDraggableMsgLbl_1.fontSize = SysConst.kDef_Help_FontSize;
                        }

                        if (_myDraggableMsgLbl_2 != null)
                        {
                            _myDraggableMsgLbl_2.fontSize = SysConst.kDef_Help_FontSize;
                        }

                        if (_myDiagMsgLbl_1 != null)
                        {
                            _myDiagMsgLbl_1.fontSize = SysConst.kDef_Help_FontSize;
                        }

                        _myMsgIcon?.setVisible(indent, false);
                        _myMsgPnl?.setVisible(indent, false);

                        _myDiagPnl?.setVisible(indent, false);
                        _myDraggablePnl?.setVisible(indent, false);

                        _myMsgPnl?.setNamedPtr_extra("Msg");
                        _myDiagPnl?.setNamedPtr_extra("Diag");
                    }
                }
            }

            /// <summary>
            /// Returns the form's size at (0,0), with width and height swapped to match the
            /// orientation. A forced portrait or landscape layout takes priority over the device
            /// orientation; for example, 800x600 becomes 600x800 in portrait.
            /// </summary>
            public static MyRectangle getRect_TopLevel(string indent, MyForms.MyFormType formDialog, out bool forcedPortrait, out bool forcedLandscape)
            {
                int topLeft_X = 0;
                int topLeft_Y = 0;

                formDialog.HasForcedLayout(out forcedPortrait, out forcedLandscape);

                int _W; int _H;
                int _W1 = formDialog.myRect.W;
                int _H1 = formDialog.myRect.H;

                if (forcedPortrait)
                {
                    _W = Math.Min(_W1, _H1);
                    _H = Math.Max(_W1, _H1);
                }
                else if (forcedLandscape)
                {
                    _W = Math.Max(_W1, _H1);
                    _H = Math.Min(_W1, _H1);
                }
                else if (APP.isPortrait())
                {
                    _W = Math.Min(_W1, _H1);
                    _H = Math.Max(_W1, _H1);
                }
                else
                {
                    _W = Math.Max(_W1, _H1);
                    _H = Math.Min(_W1, _H1);
                }

                MyRectangle outer_rect = new MyRectangle(topLeft_X, topLeft_Y, _W, _H);

                MyDebug.DPrint($"{indent} new Rectangle: {outer_rect.ToString()}");

                return outer_rect;
            }

            public static MyRectangle getRect_MainPnl(string indent, MyFormType _this_, bool portraitOnly, bool landscapeOnly)
            {
                int _X = 0;
                int _Y = 0;

                // Builds the main panel rectangle from the window size. The short side minus
                // kMainPanel_HeightAdjustment becomes the height and the long side minus
                // kMainPanel_WindowWidthAdjustment becomes the width, whatever the current
                // orientation.
                int _W1 = MyMainWindow.MyWidth;
                int _H1 = MyMainWindow.MyHeight;

                // These short and long sides are used only by the debug output until the
                // reassignment below. For example, a 1000x600 window with adjustments of 50 and 20
                // gives a height of 550 and a width of 980.
                int _W = Math.Min(_W1, _H1);
                int _H = Math.Max(_W1, _H1);

                if (APP.hasStatusBar)
                    MyDebug.DPrint($"{indent} _Y: {_Y}   APP.hasStatusBar");

                MyDebug.DPrint_Output(DebugStuff.Global.sprintf($"{indent}             _min: {_W} "
                    + $"SysConst.kMainPanel_HeightAdjustment        {SysConst.kMainPanel_HeightAdjustment} "));
                MyDebug.DPrint_Output(DebugStuff.Global.sprintf($"{indent}             _max: {_H} "
                    + $"SysConst.kMainPanel_WindowWidthAdjustment   {SysConst.kMainPanel_WindowWidthAdjustment} "));

                MyDebug.DPrint_Output(DebugStuff.Global.sprintf($"{indent} APP.notchSize     {APP.notchSize} "));
                MyDebug.DPrint_Output(DebugStuff.Global.sprintf($"{indent} APP.navButtonSize {APP.navButtonSize} "));
                MyDebug.DPrint_Output(DebugStuff.Global.sprintf($"{indent} APP.statusBarSize {APP.statusBarSize} "));

                // _W and _H are size of main blue area           
                _H = _W - SysConst.kMainPanel_HeightAdjustment;  // UI cannot see bottom
                _W = Math.Max(_W1, _H1) - SysConst.kMainPanel_WindowWidthAdjustment;  // UI cannot see side edge

                // The status bar moves Y down by its size; the height is not reduced for it.
                if (APP.hasStatusBar)
                {
                    _Y += APP.statusBarSize + 0;  // can see top
                }

                // A notch moves X right and narrows the width by the notch size. For the editor
                // form the header height is taken off first, with a floor of 0; for example, notch
                // 44 and header 30 give 14, and header 50 gives 0.
                if (APP.hasNotch)
                {
                    int use_size = APP.notchSize;

                    if ( (_this_ != null)
                      && (_this_.theType == MyForms.eForms.eForm_Editor)
                       )
                    {
                        MyDebug.DPrint($"{indent} editor:  SysConst.kHeaderPanel_H {SysConst.kHeaderPanel_H}   APP.notchSize {APP.notchSize} ");

                        use_size = APP.notchSize - SysConst.kHeaderPanel_H;
                        use_size = Math.Max(0, use_size);
                    }

                    _X = use_size;

                     _W -= use_size;  // can see one side

                    MyDebug.DPrint($"{indent} use_size: {use_size}   APP.hasNotch   ");
                }

                // The navigation button size is always subtracted from the width.
                _W -= APP.navButtonSize;  // can see one side

                int _W2 = _W;
                int _H2 = _H;

                // On Mac, 20 is added back to the returned width.
                if (APP.isMAC)
                {
                    _W2 += 20;
                }

                MyRectangle rect = new MyRectangle(_X, _Y, _W2, _H2);

                MyDebug.DPrint_Output($"{indent}    {rect.ToString()}     {(portraitOnly ? "P" : "")}{(landscapeOnly ? "Landscape" : "")}");

                return rect;
            }

            /// <summary>
            /// Places a text box and a square button side by side inside useTB_W. The button's side
            /// equals _H and the text box gets the rest; for example, useTB_W 300 and _H 40 give a
            /// 260-wide box and a 40x40 button at _X_tb + 260.
            /// </summary>
            public static void setupTB_Button(string indent, MyForms.MyControl_TextBox tb, MyForms.MyControl_Button but, int _X_tb, int useTB_W, ref int _Y, int _W, int _H, int myMargin_Y)
            {
                int _X_but;

                int _W1 = _H;  // make button match text box height
                int _H1 = _H;

                _W = useTB_W - _W1;

                tb.myRect = new MyRectangle(_X_tb, _Y, _W, _H);

                _X_but = _X_tb + _W;
                _W = _W1;
                _H = _H1;
                but.myRect = new MyRectangle(_X_but, _Y, _W, _H);

                // Advances the caller's _Y by one row plus the margin so the next row sits below
                // this one; for example, 100 becomes 150 with _H 40 and margin 10.
                _Y += (_H + myMargin_Y);
            }

            public static void setupFormButtonColors(MyForms.MyControl_Button but)
            {
                // The back colour is the content background minus the Mac adjustment colour; the
                // second background is cleared and a thin bottom border is drawn last.
                but.myBackColor = SysConst.kContentPnl_BackColor - SysConst.kMac_Adjust_BackColor;
                but.myVS._myBackgroundColor_2 = null;
                but.myVS.setBorderType(eBorderType.Bottom | eBorderType.drawLast, eBorderType.Thin, eBorderType.none, eBorderType.none);
            }

            public void setup_BorderedPnl_In_Panel(string indent, int _W, int _H, MyForms.MyControl_Panel pnlBrdr, MyForms.MyControl_Panel pnl, MySize mySize)
            {
                // The bordered panel is centred horizontally at Y 0 within mySize, with its width
                // clamped to mySize.
                pnlBrdr.myRect = centerControl_W(indent: indent, newSz: new MySize(w: _W, h: _H), maximumSz: mySize);

                int _X = SysConst.kForms_Border_W;
                int _Y = SysConst.kForms_Border_W;

                // The inner panel is inset by the border width on every side; for example, a
                // 300x100 border panel with a border width of 2 gives a 296x96 inner panel at
                // (2,2).
                _W = pnlBrdr.myW - (SysConst.kForms_Border_W * 2);
                _H = pnlBrdr.myH - (SysConst.kForms_Border_W * 2);
                pnl.myRect = new MyRectangle(_X, _Y, _W, _H);
            }

            /// <summary>
            /// Fits the inner panel to the border panel's current size without moving the border
            /// panel; a border panel narrower or shorter than two border widths gives a negative
            /// width or height.
            /// </summary>
            public void setup_Pnl_In_BorderedPnl(string indent, MyForms.MyControl_Panel pnlBrdr, MyForms.MyControl_Panel pnl)
            {
                int _X = SysConst.kForms_Border_W;
                int _Y = SysConst.kForms_Border_W;

                int _W = pnlBrdr.myW;
                int _H = pnlBrdr.myH;

                _W = _W - (SysConst.kForms_Border_W * 2);
                _H = _H - (SysConst.kForms_Border_W * 2);
                pnl.myRect = new MyRectangle(_X, _Y, _W, _H);

            }
        }
    }
}
