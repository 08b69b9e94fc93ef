/*
 * Builds forms and their controls from XML layouts, attaches child controls to panels and forms,
 * shows tooltips, and writes debug dumps of control trees. buildFromXml is the entry point: it
 * marks the form as built, clears its children, parses the XML, and passes the root element to
 * buildLayout_recur, which returns the top panel. AddContentToForm then sizes the form and
 * attaches that panel through addControl. addControl also records the parent panel on each child
 * control. DumpForm walks a form's control tree recursively and prints each control, either at
 * once or collected into a sorted nested list. The static APP flags SkipRefreshOnBuild,
 * PerformanceMode and DumpForm_Sorted change how these paths run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using DebugStuff;
using zzz = DebugStuff.MyDebug;


namespace FenvaTra
{
    public partial class MyForms
    {
        /// <summary>
        /// Shows a tooltip for theControl at topLeft unless one is already showing. For a button
        /// that has a tooltip-state callback, the callback's result replaces any tip_contents the
        /// caller passed in. For other controls, contents are built from theTips only when the
        /// caller passed none. Contents that are still null or invalid are rebuilt from theTips. If
        /// that rebuild is also invalid, the method asserts and returns without changing any hover
        /// state.
        /// </summary>
        public static void myToolTip_turnOn(string indent, MyPoint topLeft, object theControl, string[] theTips, MyButtonTip.ToolTip_Contents tip_contents = null)
        {
            // A second call while a tooltip is showing only logs; it does not replace the current
            // contents.
            if (myToolTipIsOn)
            {
                zzz.DPrint_whereFrom($"{indent}Already on: {Dynamics.NamedPtr(theControl)}");
                return;
            }
            // The callback receives true here and false in checkButtonDisabled, so it can tell a
            // hover request from a plain state query.
            bool isOnMouseHover = true;
            if (theControl is MyControl_Button && (theControl as MyControl_Button).onToolTip_state_func != null)
            {
                tip_contents = (theControl as MyControl_Button).onToolTip_state_func.Invoke(indent, theControl as MyControl_Button, null, theTips, isOnMouseHover);
            }
            else
            {
                object[] maybeTip1 = theTips;
                if (APP.isValid(maybeTip1) && tip_contents == null) { tip_contents = new MyButtonTip.ToolTip_Contents(indent, theControl, theTips); }
            }
            // Second chance: a callback may return null or invalid contents, so this falls back to
            // the raw tip strings.
            if (tip_contents == null || !tip_contents.isValid)
            {
                tip_contents = new MyButtonTip.ToolTip_Contents(indent, theControl, theTips);
            }
            if (!tip_contents.isValid)
            {
                string infoIfFails = zzz.DPrint_whereFrom($"{indent}No tips to turn on: {Dynamics.NamedPtr(theControl)}");
                zzz.DoAssert(false, infoIfFails);
                return;
            }
            // The hover state is recorded before the dialog opens. Afterwards, mouse-hover
            // tracking is stopped and the touch hold-down time is reset to 0, so the same hover or
            // touch-hold does not trigger the tooltip again. The dialog call on the next line is
            // skipped when there is no top instance.
            MyControl_BitMap.HoverTouchTimer_Triggered = true;
            MyControl_BitMap.lastHoverControl = theControl;
            (getTopInstance(indent))?.TurnTTDiag_On(indent, topLeft, tip_contents);
            APP.Forms_MouseHover_Stop(indent);
            APP.DD__setTouchHoldDownAt(indent, 0);
            zzz.DPrint_whereFrom($"{indent}after turning on: {Dynamics.NamedPtr(theControl)}");
        }

        /// <summary>
        /// Trims line feeds from both ends, then removes every CR, LF, tab and space anywhere in
        /// the string. Other whitespace, such as non-breaking spaces, is kept. Example: " a b\r\n"
        /// becomes "ab". A null input throws because Trim is called on it.
        /// </summary>
        static public string cleanupUserInput(string input)
        {
            string cleanUp = input;
            cleanUp = cleanUp.Trim('\n');
            cleanUp = cleanUp.Replace("\r\n", "");
            cleanUp = cleanUp.Replace("\n\r", "");
            cleanUp = cleanUp.Replace("\n", "");
            cleanUp = cleanUp.Replace("\r", "");
            cleanUp = cleanUp.Replace("\t", ""); // TAB
            cleanUp = cleanUp.Replace(" ", "");
            return cleanUp;
        }

        /// <summary>
        /// Convenience overload for callers that do not need the isMenu result.
        /// </summary>
        public static bool checkButtonDisabled(string indent, MyControl_Button but)
        {
            bool isMenu;
            return checkButtonDisabled(indent, but, out isMenu);
        }
        /// <summary>
        /// Asks the button's tooltip-state callback for its current contents, with no tips and the
        /// hover flag off, and reports that contents' disabled flag. A null button, or a button
        /// with no callback, counts as enabled. isMenu is always set to false here.
        /// </summary>
        public static bool checkButtonDisabled(string indent, MyControl_Button but, out bool isMenu)
        {
            isMenu = false;
            bool is_disabled = false;
            if (but != null && but.onToolTip_state_func != null)
            {
                bool isOnMouseHover = false;
                MyButtonTip.ToolTip_Contents cntnts = but.onToolTip_state_func(indent, but, null, null, isOnMouseHover);
                if (cntnts.disabled)
                {
                    is_disabled = true;
                }
                else
                {
                    is_disabled = false;
                }
            }
            return is_disabled;
        }

        /// <summary>
        /// Debug dump of a control tree, skipped entirely in PerformanceMode. The caller's member,
        /// file and line are captured automatically, so the header line shows where the dump was
        /// requested. The dump starts as the top call with no list yet.
        /// </summary>
        public static void DumpForm(string indent, object control, bool dumpVSs = false, [System.Runtime.CompilerServices.CallerMemberName] string m = "", [System.Runtime.CompilerServices.CallerFilePath] string s = "", [System.Runtime.CompilerServices.CallerLineNumber] int n = 0)
        {
            if (APP.PerformanceMode) return;
            DumpForm(indent, control, true, null, dumpVSs, m, s, n);
        }
        /// <summary>
        /// Recursive worker for DumpForm. Each recognised control produces one line: indent, name,
        /// visibility, rectangle and back colour. The name column is left-aligned and padded to 91
        /// characters. When APP.DumpForm_Sorted is set, each line is wrapped in a sortedControl and
        /// inserted into the parent's list with CompareControl. Children go into that entry's own
        /// list, which builds a tree that dumpSortedControl prints once, at the top call. Otherwise
        /// lines print immediately in child order.
        /// </summary>
        private static void DumpForm(string indent, object control, bool top, MyLinkedList<sortedControl> list, bool dumpVSs, [System.Runtime.CompilerServices.CallerMemberName] string m = "", [System.Runtime.CompilerServices.CallerFilePath] string s = "", [System.Runtime.CompilerServices.CallerLineNumber] int n = 0)
        {
            if (APP.PerformanceMode) return;

            if (top)
            {
                zzz.DPrint($"{indent} ========= DumpForm from:   {m}({n}) ");
            }
            // Makes sure list is never null for the recursion. A form also gets a fresh list
            // below, so a form is always the root of its own sorted tree.
            if (list == null)
            {
                list = new MyLinkedList<sortedControl>("");
            }
            if (control == null)
            {
                return;
            }

            MyRectangle rect = new MyRectangle();
            string type = "";
            string dept = "";
            MyFormType dumpThisForm = null;
            bool isVisible = true;
            int fontSz = 0;
            MyView_Stk myVS = null;
            MyLinkedList<MyView_Stk> listOfVSs_upgrade = null;
            System.Windows.Forms.Control sysControl = null;
            bool leaveMsgOn = false;
            MyColor theColor = null;
            // Each branch fills the same locals. Only forms and panels set sysControl, so only
            // their children are visited. Labels and list views switch off view-stack dumping,
            // while buttons and bitmaps switch it on. Text boxes and text editors keep the value
            // passed in from the parent.
            if (control is MyFormType)
            {
                MyFormType frm = (MyFormType)control;
                dumpThisForm = frm;
                rect = frm.myRect;
                dept = "";
                isVisible = frm.Visible;
                type = frm.NamedPtr;
                sysControl = frm;
                leaveMsgOn = frm.LEAVE_MSG_ON;
                list = new MyLinkedList<sortedControl>("");
            }
            else if (control is MyControl_Panel)
            {
                MyControl_Panel pnl = (MyControl_Panel)control;
                sysControl = pnl;
                string pt = zzz.DPrint($"{indent} panel: {pnl.NamedPtr_rect}");
                // Content panels also list their direct children immediately. This happens even in
                // sorted mode and whether or not the panel is visible.
                if (pnl.isContentPnl)
                {
                    zzz.DPrint($"{indent} contentPnl: {pnl.NamedPtr_rect}");
                    foreach (System.Windows.Forms.Control vt in sysControl.Controls)
                    {
                        if (vt is MyControl_BitMap)
                        {
                            zzz.DPrint($"{indent}      sub-panels: {(vt as MyControl_BitMap)?.NamedPtr_rect}");
                        }
                        else
                        {
                            zzz.DPrint($"{indent}      sub-panels: {(vt as MyControl_Panel)?.NamedPtr_rect}");
                        }
                    }
                }
                rect = pnl.myRect;
                dept = "Pnl";
                isVisible = pnl.isVisible();
                type = pnl.NamedPtr;
                dumpThisForm = pnl.myForm;
                theColor = pnl.myBackColor;
            }
            else if (control is MyControl_ListView)
            {
                MyControl_ListView lst = (MyControl_ListView)control;
                rect = lst.myRect;
                dept = "List";
                isVisible = lst.isVisible();
                type = lst.NamedPtr;
                dumpThisForm = lst.myForm;
                theColor = lst.myBackColor;
                dumpVSs = false;

            }
            else if (control is MyControl_Label)
            {
                MyControl_Label lbl = (MyControl_Label)control;
                rect = lbl.myRect;
                dept = "Lbl";
                isVisible = lbl.isVisible();
                type = lbl.NamedPtr;
                dumpThisForm = lbl.myForm;
                theColor = lbl.myBackColor;
                fontSz = lbl.fontSize;
                dumpVSs = false;
            }
            else if (control is MyControl_Button)
            {
                MyControl_Button but = (MyControl_Button)control;
                rect = but.myRect;
                dept = "But";
                isVisible = but.isVisible();
                type = but.NamedPtr;
                dumpThisForm = but.myForm;
                theColor = but.myBackColor;
                fontSz = but.fontSize;
                dumpVSs = true;
            }
            else if (control is MyControl_TextBox)
            {
                MyControl_TextBox txt = (MyControl_TextBox)control;
                rect = txt.myRect;
                dept = "TB";
                isVisible = true;
                type = txt.NamedPtr;
                theColor = txt.myBackColor;
                dumpThisForm = txt.myForm;
            }
            else if (control is MyControl_BitMap)
            {
                MyControl_BitMap bm = (MyControl_BitMap)control;
                rect = bm.myRect;
                dept = "BM";
                isVisible = true;
                type = bm.NamedPtr;
                theColor = bm.myBackColor;
                dumpThisForm = bm.myForm;
                dumpVSs = true;

                // A bitmap's view stack is printed here as soon as the bitmap is reached, before
                // the visibility check. In sorted mode it can print again below when dumpVSs is
                // set.
                if (((MyControl_BitMap)control).myVS != null)
                {
                    zzz.DPrint($"{indent,-91} {((MyControl_BitMap)control).Location.ToString()}");
                    ((MyControl_BitMap)control).myVS.DumpAll(indent, 0, true);
                }
            }
            else
            {
                // Controls of any type not listed above, and their children, are left out of the
                // dump.
                return;
            }

            // On iOS, hidden controls are dumped as if visible, including their children.
            if (isVisible || APP.isIOS)
            {
                if (control is MyFormType)
                {
                    sysControl = (MyFormType)control;
                }
                else if (control is MyControl_Panel)
                {
                    sysControl = (MyControl_Panel)control;
                }
                else if (control is MyControl_BitMap)
                {
                    myVS = ((MyControl_BitMap)control).myVS;
                }

                string debugPrint = "";
                // The form's physical size is printed only for the control the dump started from,
                // and only when that control has a form.
                if (top && dumpThisForm != null)
                {
                    zzz.DPrint($"{indent + dumpThisForm.Name,-91} phys Width:Height {dumpThisForm.Width}:{dumpThisForm.Height}");
                }
                debugPrint = $"{indent + type + "   " + ((isVisible) ? " " : "NOT-Visible"),-91}{rect.ToString()}             color: '{theColor?.ToString()}'";
                sortedControl data = new sortedControl("=====================================================================================", debugPrint, rect.X, rect.Y, myVS, listOfVSs_upgrade);
                if (APP.DumpForm_Sorted)
                {
                    list.AddSort(data, CompareControl);
                    // View stacks whose name contains "keyboard" are not expanded in sorted mode.
                    // In unsorted mode every non-null view stack is expanded.
                    if (dumpVSs && myVS != null && !myVS.namedPtr.Contains("keyboard"))
                    {
                        myVS.DumpAll(indent, 0, true);
                        if (listOfVSs_upgrade != null)
                        {
                            foreach (MyView_Stk vs in listOfVSs_upgrade)
                            {
                                vs.DumpAll(indent + "       ", 0, true);
                            }
                        }
                    }
                }
                else
                {
                    zzz.DPrint(debugPrint);
                    myVS?.DumpAll(indent, 0, true);
                    if (listOfVSs_upgrade != null)
                    {
                        foreach (MyView_Stk vs in listOfVSs_upgrade)
                        {
                            vs.DumpAll(indent + "       ", 0, true);
                        }
                    }
                }
                // Children receive data.list, so they sort among their siblings under this entry
                // rather than in the parent's list. The current dumpVSs value is passed down to
                // them.
                if (sysControl != null)
                {
                    foreach (System.Windows.Forms.Control ctrl in sysControl.Controls)
                    {
                        DumpForm(indent + "    ", ctrl, false, data.list, dumpVSs);
                    }
                }
            }
            else
            {
                // A hidden control is never descended into. In unsorted mode it prints nothing; in
                // sorted mode it leaves a single "NOT visible" placeholder at its own position.
                string debugPrint_notVisible;
                if (dumpThisForm != null && dumpThisForm.myRect != null)
                {
                    debugPrint_notVisible = $"{indent} ---- NOT visible ---- {dumpThisForm.Name + "   " + type}        {dumpThisForm.myRect.ToString()}";
                }
                else
                {
                    debugPrint_notVisible = $"{indent} ---- NOT visible ---- ";
                }
                if (APP.DumpForm_Sorted)
                {
                    sortedControl data = new sortedControl("=====================================================================================", debugPrint_notVisible, rect.X, rect.Y, myVS, listOfVSs_upgrade);
                    list.AddSort(data, CompareControl);
                }
            }

            // Only the outermost call prints the collected tree. For a form this is the fresh list
            // created above.
            if (top)
            {
                dumpSortedControl(indent, list, true, m, s, n);
            }
        }

        /// <summary>
        /// True when pt falls inside the Bounds of any direct child of a form or panel, as tested
        /// by MyRectangle.Is_In. Bounds are in the parent's coordinates, so pt must be too.
        /// Grandchildren are not checked. Controls of any other type, and null, give false.
        /// </summary>
        public static bool isOverChild(string indent, MyPoint pt, object control)
        {
            if (control == null)
            {
                return false;
            }
            System.Windows.Forms.Control sysControl = null;
            if (control is MyFormType)
            {
                MyFormType frm = (MyFormType)control;
                sysControl = frm;
            }
            else if (control is MyControl_Panel)
            {
                MyControl_Panel pnl = (MyControl_Panel)control;
                sysControl = pnl;
            }
            if (sysControl != null)
            {
                foreach (System.Windows.Forms.Control ctrl in sysControl.Controls)
                {
                    MyRectangle rect = new MyRectangle(ctrl.Bounds.X, ctrl.Bounds.Y, ctrl.Bounds.Width, ctrl.Bounds.Height);
                    if (rect.Is_In(pt))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Removes every child of a panel or form and logs the parent's name. Views of any other
        /// type are left untouched.
        /// </summary>
        public static void clearViewControls(string indent, object theView)
        {
            if (theView is MyControl_Panel)
            {
                MyControl_Panel theViewReference = (MyControl_Panel)theView;
                zzz.DPrint($"{indent} {theViewReference.NamedPtr}  removeMe");
                theViewReference.Controls.Clear();
            }
            else if (theView is MyFormType)
            {
                MyFormType theViewReference = (MyFormType)theView;
                zzz.DPrint($"{indent} {theViewReference.NamedPtr}  removeMe");
                theViewReference.Controls.Clear();
            }
        }
        /// <summary>
        /// Clears every child of the given panel or form; the control argument is not read.
        /// </summary>
        public static void removeControl(string indent, object theView, object control)
        {
            if (theView is MyControl_Panel)
            {
                MyControl_Panel theViewReference = (MyControl_Panel)theView;
                theViewReference.Controls.Clear();
            }
            else if (theView is MyFormType)
            {
                MyFormType theViewReference = (MyFormType)theView;
                theViewReference.Controls.Clear();
            }
        }

        /// <summary>
        /// Attaches control as a child of theView, which must be a panel or form. Before that, it
        /// points the control's myPanel at the parent panel, or at null when the parent is a form.
        /// Unknown child or parent types trigger an assertion. Nothing happens if either argument
        /// is null.
        /// </summary>
        public static void addControl(string indent, object theView, object control)
        {
            if (theView != null && control != null)
            {
                string type = "";
                string type2 = "";
                MyRectangle rect = null;
                System.Windows.Forms.Control sysControl_Type;
                
                if (control is MyControl_Panel)
                {
                    MyControl_Panel pnl = (MyControl_Panel)control;
                    rect = pnl.myRect;
                    pnl.myPanel = ((theView is MyControl_Panel)) ? (MyControl_Panel)theView : null;
                    type = pnl.NamedPtr;
                }
                else if (control is MyControl_ListView)
                {
                    MyControl_ListView lst = (MyControl_ListView)control;
                    rect = lst.myRect;
                    lst.myPanel = ((theView is MyControl_Panel)) ? (MyControl_Panel)theView : null;
                    type = lst.NamedPtr;
                }
                else if (control is MyControl_Label)
                {
                    MyControl_Label lbl = (MyControl_Label)control;
                    rect = lbl.myRect;
                    lbl.myPanel = ((theView is MyControl_Panel)) ? (MyControl_Panel)theView : null;
                    type = lbl.NamedPtr;
                }
                else if (control is MyControl_Button)
                {
                    MyControl_Button but = (MyControl_Button)control;
                    rect = but.myRect;
                    but.myPanel = (theView is MyControl_Panel) ? (MyControl_Panel)theView : null;
                    type = but.NamedPtr;
                }
                else if (control is MyControl_TextBox)
                {
                    MyControl_TextBox txt = (MyControl_TextBox)control;
                    rect = txt.myRect;
                    txt.myPanel = (theView is MyControl_Panel) ? (MyControl_Panel)theView : null;
                    type = txt.NamedPtr;
                }
                else if (control is MyControl_TextEditor)
                {
                    MyControl_TextEditor txt = (MyControl_TextEditor)control;
                    rect = txt.myRect;
                    txt.myPanel = (theView is MyControl_Panel) ? (MyControl_Panel)theView : null;
                    type = txt.NamedPtr;
                }
                else if (control is MyControl_BitMap)
                {
                    MyControl_BitMap bm = (MyControl_BitMap)control;
                    rect = bm.myRect;
                    bm.myPanel = (theView is MyControl_Panel) ? (MyControl_Panel)theView : null;
                    type = bm.NamedPtr;
                }
                else
                {
                    zzz.DoAssert(false, "E. Handle all types of views, missing: " + control.GetType().ToString());
                }
                // With a form parent, rect is replaced by the form's own rect. The size assertion
                // below then checks the form rather than the child. With a panel parent, the
                // child's rect is the one checked.
                sysControl_Type = null;

                if (theView is MyControl_Panel)
                {
                    MyControl_Panel pnlView = (MyControl_Panel)theView;
                    sysControl_Type = pnlView;
                    type2 = pnlView.NamedPtr;
                }
                else if (theView is MyFormType)
                {
                    MyFormType frmView = (MyFormType)theView;
                    sysControl_Type = frmView;
                    rect = frmView.myRect;
                    type2 = frmView.NamedPtr;
                }
                else
                {
                    zzz.DoAssert(false, "A. Handle all types of parent views, missing: " + theView.GetType().ToString());
                }
                if (APP.Debug_Controls)
                {
                    zzz.DPrint($"{indent} {type2}  <<<<<<<<  {type}");
                }
                zzz.DoAssert(!rect.isDefaultSize(), "must have valid rect here B  " + theView.GetType().ToString());

                // The WinForms Controls.Add is what actually parents the control. It is skipped
                // when the parent type was not recognised.
                sysControl_Type?.Controls.Add((System.Windows.Forms.Control)control);
            }
        }
        /// <summary>
        /// Builds a form's control tree from xml once and returns the form, with the built top
        /// panel in topPanel. On a later call for an already built form, the existing top panel is
        /// returned and the XML is ignored. SkipRefreshOnBuild stays true for the whole build and
        /// is cleared on each return path shown, including after an exception.
        /// </summary>
        public static MyFormType buildFromXml(string indent, eForms which, string xml, MyFormType topForm, out MyControl_Panel topPanel, bool buildXmlOnly = false)
        {
            APP.SkipRefreshOnBuild = true;
            Entity.init_Entity(indent);

            indent = "buildFromXml: " + indent;
            topPanel = null;
            try
            {
                zzz.DPrint_whereFrom($"{indent} {which}   name: {Dynamics.NamedPtr(topForm)}    builtFromXml Enter =======>", zzz.kDeepStack);
                // This flag is set before buildLayout runs. An exception during the build
                // therefore still leaves the form marked as built, and later calls take this
                // early-return path.
                if (topForm.isBuiltFromXml)
                {
                    topPanel = topForm.getTopPanel(indent);
                    zzz.DPrint_whereFrom($"{indent} {which}   name: {Dynamics.NamedPtr(topForm)}    already builtFromXml Leave <========");
                    APP.SkipRefreshOnBuild = false;
                    return topForm;
                }
                zzz.DoAssert(topForm != null, "must have valid form here");
                // Anchoring to all four edges makes the form stretch with its container.
                topForm.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top;
                topForm.Name = getName(which);
                topForm.setNamedPtr();
                // Width is set to the larger of the window's two dimensions and height to the
                // smaller. Example: a 600x900 window gives a 900x600 rect.
                int long_side = Math.Min(MyMainWindow.MyWidth, MyMainWindow.MyHeight);
                int short_side = Math.Max(MyMainWindow.MyWidth, MyMainWindow.MyHeight);
                topForm.myRect = new MyRectangle(0, 0, short_side, long_side);
                topForm.isBuiltFromXml = true;

                buildLayout(indent, which, xml, topForm, topForm, out topPanel);
                // The layout order is fixed and the dialog set up only after the whole tree
                // exists. The content panel and its border are then shown, except on the waiting
                // form.
                topForm.FixLayoutOrder(indent);
                topForm.InitDiag(indent);
                if (topForm.theType != eForms.eForm_Waiting)
                {
                    topForm._myContentPnlBrdr.setVisible(indent, true);
                    topForm._myContentPnl.setVisible(indent, true);
                }

                // The form is registered in listOfForms only when the build finishes without an
                // exception.
                listOfForms.Add(topForm);

                zzz.DPrint_whereFrom($"{indent} {which}   name: {Dynamics.NamedPtr(topForm)}    builtFromXml Leave <========");
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed. The caller still gets topForm back, and
                // topPanel may be null or only partly built.
                DebugStuff.Global.DumpException(ex);
            }
            APP.SkipRefreshOnBuild = false;

            return topForm;
        }

        /// <summary>
        /// Sizes topForm and attaches topPanel to it as its only added child. The size comes from
        /// the top-level view stack minus margins of 40 in width and 100 in height, or 1000x2000
        /// when there is no stack. Example: a 800x600 stack gives 760x500. When the form has a
        /// forced layout, the two sides are reassigned: with isLandscape, 760x500 becomes 500x760;
        /// otherwise the longer side becomes the width. The size is set before addControl, which
        /// asserts that the form's rect is not default.
        /// </summary>
        public static void AddContentToForm(string indent, eForms which, MyFormType topForm, MyControl_Panel topPanel)
        {

            MySize size = new MySize(1000, 2000);

            if (APP.TopLevel_VS != null) { size = new MySize(APP.TopLevel_VS.myWidth - 40, APP.TopLevel_VS.myHeight - 100); }
            int wd = size.Width;
            int ht = size.Height;

            bool isLandscape, isNiceRatio;
            if (topForm.HasForcedLayout(out isLandscape, out isNiceRatio))
            {
                int shortSide = Math.Min(wd, ht);
                int longSide = Math.Max(wd, ht);
                if (isLandscape)
                {
                    wd = shortSide;
                    ht = longSide;
                }
                else
                {
                    wd = longSide;
                    ht = shortSide;
                }
                size = new MySize(wd, ht);
            }

            topForm.Size = new System.Drawing.Size(size.Width, size.Height);
            zzz.DPrint_whereFrom($"{indent} add the content to the Form itself: {topForm.NamedPtr}");
            addControl(indent, topForm, topPanel);

        }

        /// <summary>
        /// Parses xml into its root element, clears theView's existing children, then builds the
        /// tree from the root as the top-level call. The resulting top panel is handed back.
        /// </summary>
        private static void buildLayout(string indent, eForms which, string xml, object theView, MyFormType theForm, out MyControl_Panel topPanel)
        {
            zzz.DPrint_whereFrom($"{indent} {which} buildLayout");
            var xmlDoc = TMA_Cloud.CloudML.Get_XmlDocElement(indent, new MyXml(xml));
            clearViewControls(indent, theView);
            zzz.DPrint($"{indent} call buildLayout");
            topPanel = buildLayout_Panel(indent, which, xmlDoc, theView, theForm, true);
        }

        /// <summary>
        /// Thin wrapper over buildLayout_recur. It passes top through so that the recursive build
        /// can tell the root panel from nested ones.
        /// </summary>
        static MyControl_Panel buildLayout_Panel(string indent, eForms which, System.Xml.XmlElement xE, object theView, MyFormType theForm, bool top = false)
        {
            MyControl_Panel pnlLocal = buildLayout_recur(indent, which, xE, theView, theForm, top);
            return pnlLocal;
        }
    }
}
