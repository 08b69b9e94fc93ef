/*
 * Keeps a browser-style history of forms as a shared list of form instances plus a current index;
 * the entry at that index counts as the top, or the last entry when the index is out of range.
 * BuildForm makes sure a form is built from its XML and filled with content. OpenForm pushes a
 * form with setNewTop, swaps it into the single physical view with OpenForm_Physical, and sizes it
 * and every nested control with resizeFormPhysical. getPrev and getNext only move the index.
 * setNewTop drops every entry above the index before appending, so opening a new form discards the
 * forward history.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using DebugStuff;
using System.Windows;
using System.Diagnostics.Contracts;
using static FenvaTra.APP;
using static FenvaTra.MyForms;
using System.Reflection;

namespace FenvaTra
{
    public partial class MyForms
    {

        /// <returns>the next view, after it's built and populated with all controls</returns>
        public static MyFormType BuildForm(string indent, eForms which, MyFormType useThis, bool buildXmlOnly = false)
        {
            // Either re-checks the form already on top or switches to useThis. In both cases a
            // form whose isBuiltFromXml is false is rebuilt by buildFromXml from its own XML
            // string, and the instance buildFromXml returns replaces the one passed in before
            // AddContentToForm fills its main panel.
            MyFormType ret;
            // Runs before either branch, so the keyboard is turned off even when the form is
            // already on top and nothing gets rebuilt.
            APP.Keyboard_Off(indent);

            // The same-type check goes through getTop, which reads the entry at the current index,
            // not necessarily the last one in the list.
            if (getTop(indent) == which)
            {
                MyDebug.DPrint(Global.sprintf("{0} which: {1}  is already on top, check if it's fully built", indent, which), false, Global.PRMT());
                // A null top instance skips the rebuild and is returned as is.
                ret = getTopInstance(indent);
                if (ret != null && !ret.isBuiltFromXml)
                {
                    MyDebug.DPrint(Global.sprintf("{0} which: {1}  build from xml", indent, which), false, Global.PRMT());
                    string str = ret.getXmlStr();
                    MyControl_Panel pnl;
                    ret = buildFromXml(indent, which, str, useThis, out pnl, buildXmlOnly);
                    AddContentToForm(indent, which, ret, ret._myMainPnl);
                }
                // This early return skips the MyTimerTasks.delay call at the end, which only the
                // switch path reaches.
                return ret;
            }
            else
            {
                MyDebug.DPrint(Global.sprintf("{0} which: {1}  is top", indent, which, getTop(indent)), false, Global.PRMT());

                APP.UnSelectForm("BuildForm: ");

                ret = useThis;
                // With a null useThis nothing is built or added, and the method returns null after
                // the delay.
                if (ret != null)
                {
                    if (!ret.isBuiltFromXml)
                    {
                        string str = ret.getXmlStr();
                        MyControl_Panel pnl;
                        ret = buildFromXml(indent, which, str, useThis, out pnl, buildXmlOnly);
                    }
                    // Unlike the same-top branch, content is added here even when the form was
                    // already built from XML.
                    AddContentToForm(indent, which, ret, ret._myMainPnl);
                }
                MyDebug.DPrint(Global.sprintf("{0} after AddContentToForm", indent), false, Global.PRMT());
            }
            MyTimerTasks.delay(1);
            return ret;
        }




        public static void setOrientation_editor(string indent)
        {
        }




        /// <summary>
        /// Appends at the end without touching the index; setNewTop sets the index to the old Count
        /// first, so the index points at the new entry.
        /// </summary>
        public static void add_Form_CurStk(string indent, MyFormType form)
        {
            ___Form_CurrentStack.Add(form);
        }
        /// <summary>
        /// The log after removal prints the stack as it stands after the change.
        /// </summary>
        public static void removeAt_Form_CurStk(string indent, int idx)
        {
            ___Form_CurrentStack.RemoveAt(idx);
            MyDebug.DPrint_whereFrom(Global.sprintf("{0} Form_CurrentStack.RemoveAt( {1} )        {2} ", indent, idx, get_CurrentStack()), false);
        }
        public static void remove_Form_CurStk(string indent, MyFormType form)
        {
            ___Form_CurrentStack.Remove(form);
            MyDebug.DPrint_whereFrom(Global.sprintf("{0} Form_CurrentStack.RemoveAt( {1} )        {2} ", indent, form.theType, get_CurrentStack()), false);
        }

        //----------------------------------------------
        public static int Form_CurrentStack_Index => ___Form_CurrentStack_Index.get;

        /// <summary>
        /// Backing holder for the stack index, created on first access by the property below, so
        /// reads through Form_CurrentStack_Index never find it null.
        /// </summary>
        private static get_set<int>? this___Form_CurrentStack_Index;
        private static get_set<int> ___Form_CurrentStack_Index
        {
            get
            {
                if (this___Form_CurrentStack_Index == null)
                    this___Form_CurrentStack_Index = new get_set<int>();
                return this___Form_CurrentStack_Index;
            }
        }
        /// <summary>
        /// The only writer of the index in this code; it returns whatever get_set.set gives back.
        /// </summary>
        public static int setForm_CurStack_Index(string indent, int t)
        {
            return ___Form_CurrentStack_Index.set(indent, t);
        }

        //----------------------------------------------
        public static string get_CurrentStack()
        {
            // Debug text that starts with the count, then lists each form type after an arrow,
            // with the entry at the current index in parentheses. For example, a stack of Signin
            // then Editor at index 1 gives "  Cnt: 2-->>eForm_Signin-->>(eForm_Editor)".
            string str = "  Cnt: " + ___Form_CurrentStack.Count.ToString();
            int n = 0;
            foreach (MyFormType form in ___Form_CurrentStack.ToArray())
            {
                if (Form_CurrentStack_Index == n)
                    str += "-->>(" + form.theType.ToString() + ")";
                else
                    str += "-->>" + form.theType.ToString();
                n++;
            }

            return str;
        }
        /// <summary>
        /// Gives every form on the stack, not only the top one, the new width and height and
        /// re-runs InitDiag, so forms reached later through getPrev or getNext are already laid out
        /// for the new size.
        /// </summary>
        public static void resize_CurrentStack(string indent, MySize new_sz)
        {
            string str = get_CurrentStack();

            MyDebug.DPrint(Global.sprintf("{0} init all forms on stack for better navigation {1}", indent, new_sz.ToString()), false, Global.PRMT());
            // Iterates over a ToArray copy, so the loop runs over a snapshot of the stack.
            foreach (MyFormType form in ___Form_CurrentStack.ToArray())
            {
                form.set_W(new_sz.W);
                form.set_H(new_sz.H);
                form.InitDiag(indent);
                // For the editor form only: if the topmost page's diagram grab bar is maximized,
                // _my_Max(null) is called on it; pages that are not maximized are left alone.
                if (form.theType == eForms.eForm_Editor)
                {
                    MyPage? p = APP.getTopmostMyPage();
                    if (p != null)
                    {
                        MyPageDiag? pageDiag = p.Get_myPageDiag(false);
                        if (pageDiag != null)
                        {
                            if (pageDiag.myGrabBar.isMaximized)
                                pageDiag.myGrabBar._my_Max(null);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Steps run in a fixed order: menus and messages off, then the stack update, then the
        /// physical swap, the tips icon, the reopen work, and finally a top-level
        /// resizeFormPhysical that walks all child controls. pageNumInForm is not read here.
        /// </summary>
        public static void OpenForm(string indent, MyFormType formDialog, int pageNumInForm = 0, bool fromNavButton = false, bool SkipRefresh = false, bool alternate_form = false)
        {
            string str = getFormText(formDialog);
            MyDebug.DPrint_whereFrom(Global.sprintf("{0}  {1}    '{2}'      this: {3}        ", indent, formDialog.theType, str, formDialog.Name), false);
            MyDebug.DPrint(Global.sprintf("{0} size:  {1}:{2} ", indent, MyMainWindow.MyWidth, MyMainWindow.MyHeight), false, "OpenForm");

            APP.AllMenus_Off_noRefresh(indent);
            TurnMsgs_Off_allForms(indent);

            // Opening Waiting while Waiting is already on top returns before anything changes, so
            // it is neither marked open again nor pushed a second time.
            if (getTop(indent) == eForms.eForm_Waiting && formDialog.theType == eForms.eForm_Waiting)
            {
                MyDebug.DPrint(Global.sprintf("{0} which  {1} is already on top, skip re-open", indent, formDialog.theType), false, "OpenForm");
                return;
            }

            setIsOpenFor(indent, formDialog, true);
            // When fromNavButton is true the stack and index are left as they are; otherwise a
            // form that differs from the current top is pushed through setNewTop.
            if (!fromNavButton && getTop(indent) != formDialog.theType)
            {
                setNewTop(indent, formDialog);
            }

            MyDebug.DPrint(Global.sprintf("{0}Form_CurrentStack.Add: {1}      Form_CurrentStack: {2}", indent, formDialog.Name, get_CurrentStack()), false, Global.PRMT());

            int x;
            x = MyMainWindow.MyWidth - formDialog.Width;
            x /= 2;

            formDialog.myRect.X = x;
            formDialog.myRect.Y = 0;
            OpenForm_Physical(indent, formDialog, SkipRefresh);

            setTipsButtonIcon(indent, formDialog.theType);
            formDialog.doReopenStuff(indent, alternate_form);

            // Passed as the top flag, so only this outermost call prints the form summary line
            // when size debugging is on.
            bool VS_topOfList = true;
            resizeFormPhysical(indent, formDialog, VS_topOfList);
            if (APP.isSmallDevice())
            {
            }
        }


        /// <summary>
        /// Only one form is hosted at a time: the shared physical view's controls are cleared
        /// before this form is added at (0,0).
        /// </summary>
        public static void OpenForm_Physical(string indent, MyFormType formDialog, bool SkipRefresh = false)
        {
            formDialog.myRect.X = 0;
            formDialog.Left = formDialog.myRect.Left;
            formDialog.Top = formDialog.myRect.Top;

            MyDebug.DPrint(Global.sprintf("{0} {1}    {2}   {3}", indent, formDialog.theType, formDialog.NamedPtr, formDialog.myRect.ToString()), false, "OpenForm_Physical");
            formDialog.Visible = true;

            MyView_Stk_Page.__THE_ONLY_PHYS_VIEW__.Controls.Clear();
            formDialog.Location = new System.Drawing.Point(0, 0);
            MyView_Stk_Page.__THE_ONLY_PHYS_VIEW__.Controls.Add(formDialog);

            MyDebug.DPrint(Global.sprintf("{0} APP.TopLevel_VS._theVIEW.Controls.Count: {1}     {2}", indent,
              MyView_Stk_Page.__THE_ONLY_PHYS_VIEW__.Controls.Count, formDialog.theType),
              false, "OpenForm_Physical");

            // SkipRefresh skips only BringToFront and refreshMe; the form is still made visible,
            // hosted, and given an eOnFormOpen to-do.
            if (!SkipRefresh)
            {
                formDialog.BringToFront();
                formDialog.refreshMe(indent);
            }

            APP.addMyToDo(indent, APP.eToDo.eOnFormOpen, formDialog);
        }
        /// <summary>
        /// Maps the top's type to an instance through getForm, so the result comes from that lookup
        /// rather than being read from the stack entry itself.
        /// </summary>
        public static MyFormType getTopInstance(string indent = "")
        {
            eForms top = getTop(indent);
            return getForm(top);
        }
        /// <summary>
        /// Moves one step back: from index 2 it sets 1 and returns that entry's type. At index 0 or
        /// below it clamps to 0 and returns the first entry's type, or eForm_Signin when the stack
        /// is empty.
        /// </summary>
        public static eForms getPrev(string indent)
        {
            MyDebug.DPrint(Global.sprintf("{0}           Form_CurrentStack: {1}", indent, get_CurrentStack()), false, Global.PRMT());

            if (Form_CurrentStack_Index > 0)
            {
                setForm_CurStack_Index(indent, Form_CurrentStack_Index - 1);
                return ___Form_CurrentStack.AtIndex(Form_CurrentStack_Index).theType;
            }
            else
            {
                MyDebug.DPrint(Global.sprintf("{0} Form_CurrentStack Use first: {1}", indent, get_CurrentStack()), false, Global.PRMT());
                setForm_CurStack_Index(indent, 0);
                MyFormType? first = ___Form_CurrentStack.First();
                if (first != null)
                    return first.theType;
                return eForms.eForm_Signin;
            }
        }
        /// <summary>
        /// Mirror of getPrev: with 3 entries and index 1 it moves to 2, and at index 2 it stays
        /// there and returns the last type. With an empty stack the index becomes -1 and
        /// eForm_Signin is returned.
        /// </summary>
        public static eForms getNext(string indent)
        {
            MyDebug.DPrint(Global.sprintf("{0}          Form_CurrentStack: {1}", indent, get_CurrentStack()), false, Global.PRMT());

            if (Form_CurrentStack_Index < ___Form_CurrentStack.Count - 1)
            {
                setForm_CurStack_Index(indent, Form_CurrentStack_Index + 1);
                return ___Form_CurrentStack.AtIndex(Form_CurrentStack_Index).theType;
            }
            else
            {
                MyDebug.DPrint(Global.sprintf("{0} Form_CurrentStack Use Last: {1}", indent, get_CurrentStack()), false, Global.PRMT());
                setForm_CurStack_Index(indent, ___Form_CurrentStack.Count - 1);
                MyFormType? last = ___Form_CurrentStack.Last();
                if (last != null)
                    return last.theType;
                return eForms.eForm_Signin;
            }
        }

        /// <summary>
        /// Trace: with [A,B,C] at index 0, opening D removes C and B, finds top A differs from D,
        /// sets the index to 1 and appends, giving [A,D] at index 1.
        /// </summary>
        public static void setNewTop(string indent, MyFormType form)
        {
            // prt is a local constant false, so none of the dumps in this method print.
            bool prt = false;
            if (prt)
                MyDebug.DPrint(Global.sprintf("{0} {1}  Form_CurrentStack: {2}", indent, form.NamedPtr, get_CurrentStack()), false, Global.PRMT());

            eForms topOfStk = getTop(indent);
            // A Waiting form on top is removed and the index stepped back one, so Waiting does not
            // stay in history beneath the new form.
            if (topOfStk == eForms.eForm_Waiting)
            {
                remove_Form_CurStk(indent, getTopInstance(indent));
                setForm_CurStack_Index(indent, Form_CurrentStack_Index - 1);
            }

            if (prt)
                MyDebug.DPrint(Global.sprintf("{0} Form_CurrentStack: {1}", indent, get_CurrentStack()), false, Global.PRMT());

            // Removes from the end until the index is the last position, discarding every entry
            // above it.
            while (Form_CurrentStack_Index < ___Form_CurrentStack.Count - 1)
            {
                removeAt_Form_CurStk(indent, ___Form_CurrentStack.Count - 1);
            }

            if (prt)
                MyDebug.DPrint(Global.sprintf("{0} Form_CurrentStack: {1}", indent, get_CurrentStack()), false, Global.PRMT());

            topOfStk = getTop(indent);
            if (prt)
                MyDebug.DPrint(Global.sprintf("{0} eform: {1}     form.theType: {2}", indent, topOfStk, form.theType), false, Global.PRMT());

            // Pushes only when the remaining top differs, so reopening the form already at the
            // index changes nothing beyond the truncation.
            if (topOfStk != form.theType)
            {
                if (prt)
                    MyDebug.DPrint(Global.sprintf("{0} ___Form_CurrentStack.Count: {1}", indent, ___Form_CurrentStack.Count), false, Global.PRMT());

                // The index is set to the old Count before appending, so it lands on the new last
                // entry.
                setForm_CurStack_Index(indent, ___Form_CurrentStack.Count);
                add_Form_CurStk(indent, form);

                if (prt)
                    MyDebug.DPrint(Global.sprintf("{0} ___Form_CurrentStack.Count: {1}", indent, ___Form_CurrentStack.Count), false, Global.PRMT());
            }
            if (prt)
                MyDebug.DPrint(Global.sprintf("{0} Form_CurrentStack: {1}", indent, get_CurrentStack()), false, Global.PRMT());
        }

        /// <summary>
        /// An empty stack gives none. An index from 0 to Count-2 selects that entry, and any other
        /// index, including -1, Count-1 or beyond, falls back to the last entry. For example, with
        /// [A,B,C], index 1 gives B, while index 2 or 5 gives C.
        /// </summary>
        public static eForms getTop(string indent)
        {
            eForms ret;
            MyFormType? f = ___Form_CurrentStack.Last();
            if (f == null)
                ret = eForms.none;
            else
            { 
                if (Form_CurrentStack_Index >= 0 && Form_CurrentStack_Index < ___Form_CurrentStack.Count - 1)
                {
                    ret = ___Form_CurrentStack.AtIndex(Form_CurrentStack_Index).theType;
                }
                else
                {
                    ret = f.theType;
                }
            }

            return ret;
        }
        /// <summary>
        /// Returns an empty string when test_name is empty and "1" otherwise.
        /// </summary>
        public string test_method()
        {
            if (test_name == "") return "";
            return (1).ToString();
        }
        /// <summary>
        /// Return the call site's line number, file path and member name, filled in through the
        /// caller-info attributes when the argument is omitted.
        /// </summary>
        public static int __LINE__([CallerLineNumber] int lineNumber = 0) => lineNumber;
        public static string __FILE__([CallerFilePath] string fileName = "") => fileName;
        public static string __METHOD__([CallerMemberName] string name = "") => name;




        /// <summary>
        /// Writes to the debug console the count and names of the fields reflection returns for
        /// Form_Signin across public, non-public, instance and static bindings; the return value is
        /// always an empty string.
        /// </summary>
        public static string dumpInstanceNames()
        { 
            System.Reflection.FieldInfo[] info = typeof(Form_Signin).GetFields(BindingFlags.Instance | BindingFlags.Static |
                            BindingFlags.Public | BindingFlags.NonPublic);
            MyDebug.myConsoleWrite("  ============ fields count: " + info.Length.ToString());
            foreach (System.Reflection.FieldInfo var in info)
            {
                MyDebug.myConsoleWrite("         : " + var.Name);
            }
            return "";
        }

        /// <summary>
        /// Recursive layout pass. Only forms and panels set ctrl, so only their child controls are
        /// visited. List views, labels, buttons, text boxes and bitmaps just get moveResize and are
        /// not descended into. Any other object returns at once with no logging or recursion.
        /// </summary>
        public static void resizeFormPhysical(string indent, object control, bool top = true)
        {
            MyRectangle myRect = new MyRectangle();
            string strType = "";
            string str = "";
            MyFormType? form = null;
            int fontSize = 0;
            Control? ctrl = null;
            // The main window size is used only by the form branch; every other control keeps its
            // own rect.
            int width = MyMainWindow.MyWidth;
            int height = MyMainWindow.MyHeight;
            if (control is MyFormType)
            {
                MyFormType self = (MyFormType)control;
                form = self;
                // Forced layout applies only off the Win, Mac and Crm platforms. For example, a
                // 1024x768 window with VS_topOfList forced becomes 768x1024 (portrait), and any
                // other forced layout stays 1024x768 (landscape). Elsewhere the form simply takes
                // the window size.
                if (!APP.isWin && !APP.isMAC && !APP.isCrm)
                {
                    bool VS_topOfList = false;
                    int smallDim = Math.Min(width, height);
                    int largeDim = Math.Max(width, height);
                    if (form.HasForcedLayout(out VS_topOfList, out _))
                    {
                        if (VS_topOfList) // top of vs-list is forced to always be portrait
                        {
                            width = smallDim; // portrait is forced, highest number is height
                            height = largeDim;
                        }
                        else
                        {
                            width = largeDim; // landscape forced, highest number is width
                            height = smallDim;
                        }
                    }
                }
                // InitDiag runs before the rect is replaced and only when the size actually
                // changes, so a same-size pass skips reinitialising.
                if (self.myRect.W != width || self.myRect.H != height)
                {
                    self.InitDiag(indent);
                }
                self.myRect = new MyRectangle(0, 0, width, height);
                MyDebug.DPrint(Global.sprintf("{0}resize  {1}  {2}   ", indent, self.NamedPtr, self.___myRect?.ToString()));

                myRect = self.myRect;
                strType = "";
                str = self.Name;
                ctrl = self;
            }
            else if (control is MyControl_Panel)
            {
                MyControl_Panel self = (MyControl_Panel)control;
                myRect = self.myRect;
                strType = "Pnl";
                str = self.Name;
                form = self.myForm;
                self.moveResize(indent);
                ctrl = self;
            }
            else if (control is MyControl_ListView)
            {
                MyControl_ListView self = (MyControl_ListView)control;
                myRect = self.myRect;
                strType = "List";
                str = self.Name;
                form = self.myForm;
                self.moveResize(indent);
            }
            else if (control is MyControl_Label)
            {
                MyControl_Label self = (MyControl_Label)control;
                myRect = self.myRect;
                strType = "Lbl";
                str = self.Name;
                form = self.myForm;
                self.moveResize(indent);
                fontSize = self.fontSize;
            }
            else if (control is MyControl_Button)
            {
                MyControl_Button self = (MyControl_Button)control;
                myRect = self.myRect;
                strType = "But";
                str = self.Name;
                form = self.myForm;
                self.moveResize(indent);
                fontSize = self.fontSize;
            }
            else if (control is MyControl_TextBox)
            {
                MyControl_TextBox self = (MyControl_TextBox)control;
                myRect = self.myRect;
                strType = "TB";
                str = self.Name;
                form = self.myForm;
                self.moveResize(indent);
                fontSize = self.fontSize;
            }
            else if (control is MyControl_BitMap)
            {
                MyControl_BitMap self = (MyControl_BitMap)control;
                myRect = self.myRect;
                strType = "BM";
                str = self.Name;
                form = self.myForm;
                self.moveResize(indent);
            }
            else
                return;

            if (form != null)
            {
                // The form summary line prints only on the outermost call, where top is true.
                if (top && APP.Debug_ShowSize_Forms)
                {
                    MyDebug.DPrint(Global.sprintf("{0,-60} {1}", indent + form.Name + "   " + strType, form.myRect.ToString()));
                }
            }

            if (APP.Debug_ShowSize_Forms)
            {
                MyDebug.DPrint(Global.sprintf("{0,-60} myRect: {1}    ", indent + str + "   " + strType, myRect.ToString()));
            }
            // Every visited control must end with a non-default rect; the assertion checks the
            // form's new rect or the control's own rect.
            MyDebug.DoAssert(!myRect.isDefaultSize(), "Must have valid rect here A");

            if (ctrl != null)
            {
                // Children are read from the live collection, each with top set to false and four
                // more spaces of indent.
                Control.ControlCollection controls = ctrl.Controls;
                int n = ctrl.Controls.Count;
                for (int i = 0; i < n; i++)
                {
                    resizeFormPhysical(indent + "    ", controls[i], false);
                }
            }
        }

        /// <summary>
        /// Orders sortedControl items top-to-bottom, then left-to-right: (x 50, y 10) sorts before
        /// (x 0, y 20), and equal y falls back to comparing x. Both arguments must be non-null
        /// sortedControl values; a null throws on the null-forgiving dereference, and any other
        /// type fails the cast.
        /// </summary>
        public static int CompareControl(object n1, object n2)
        {
            sortedControl? a1 = (sortedControl?)n1;
            sortedControl? a2 = (sortedControl?)n2;

            if (a1!.y < a2!.y)
                return -1;
            if (a1.y > a2.y)
                return 1;
            if (a1.x < a2.x)
                return -1;
            if (a1.x > a2.x)
                return 1;
            return 0;
        }

        /// <summary>
        /// Prints each item's optional header str0 and its str, then recurses into the item's child
        /// list, with an empty list as the base case. The caller info m, s and n is passed down
        /// unchanged, so every nested line reports the original caller.
        /// </summary>
        public static void dumpSortedControl(string indent, MyLinkedList<sortedControl> list,
            bool dumpVSs = false,
            [CallerMemberName] string m = "", [CallerFilePath] string s = "", [CallerLineNumber] int n = 0)
        {
            if (list.Count == 0)
                return;

            foreach (sortedControl item in list)
            {
                if (APP.isValid(item.str0))
                {
                    MyDebug.DPrint(Global.sprintf("{0}", item.str0));
                }
                MyDebug.DPrint(Global.sprintf("{0}{1}", "", item.str), false, m, s, n);
                // With dumpVSs set, the single vs is dumped if present, along with each entry of
                // vs_ary when that array is not null.
                if (dumpVSs)
                {
                    item.vs?.DumpAll(indent + "                            ");
                    if (item.vs_ary != null)
                        foreach (MyView_Stk vs in item.vs_ary)
                        {
                            vs.DumpAll(indent + "       ", 0, true, "dumpSortedControl");
                        }
                }
                dumpSortedControl(indent, item.list, dumpVSs, m, s, n);
            }
        }

        /// <summary>
        /// Starts from null and returns whatever GetControlAtPt_recur assigns through ref, so the
        /// result stays null if the helper never assigns it.
        /// </summary>
        public static object GetControlAtPt(string indent, object control, MyPoint pt)
        {
            object ret = null;
            GetControlAtPt_recur(indent, control, pt, ref ret);
            return ret;
        }
    }
}
