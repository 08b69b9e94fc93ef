/*
 * Builds cascading menu panels and moves the highlight through a tree of them. Each panel holds
 * its buttons on an inner panel inset by a border, and it tracks one highlighted item. A
 * highlighted item whose submenu is visible leads on to the next panel, so the chain of highlights
 * that starts at a menu's top dialog marks the open path. The static helpers follow that chain to
 * find the deepest item or panel, step the highlight up or down in the innermost panel, or hide
 * that panel. Every panel that is constructed joins a static list, which isHighlightedItem scans.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DebugStuff;
using static FenvaTra.MyForms;



namespace FenvaTra
{
    public class MyMenuDialog : MyForms.MyControl_Panel
    {
        /// <summary>
        /// Backing field for itemHighlighted. Assign through the property so that the old and new
        /// items get redrawn.
        /// </summary>
        MyMenuItem __itemHighlighted;
        /// <summary>
        /// The setter stores the new item first and then refreshes both the previous and the new
        /// item, so each redraws with the updated highlight state. When the highlight is cleared
        /// (value null), msg stays empty and nothing is debug-printed.
        /// </summary>
        public MyMenuItem itemHighlighted {
            set {
                MyMenuItem org_v = __itemHighlighted;
                string msg = "";
                if (value != null)
                {
                    msg = "new highlight: ";
                    MyDebug.DPrint_whereFrom(Global.sprintf("{0}    setting: {1}", this.NamedPtr, value.NamedPtr));
                }
                __itemHighlighted = value;
                // refresh
                if (org_v != null)
                {
                    org_v.refreshMe_BM(msg);
                }
                if (__itemHighlighted != null)
                {
                    __itemHighlighted.refreshMe_BM(msg);
                }
            }
            get { return __itemHighlighted; }
        }
        /// <summary>
        /// Registry of every MyMenuDialog, added in the constructor, used to answer whether an item
        /// is highlighted in any menu.
        /// </summary>
        public static MyLinkedList<MyMenuDialog> listOfMenus_forHighlights = new MyLinkedList<MyMenuDialog>("");
        /// <summary>
        /// Does a linear scan over all registered panels and returns true as soon as one panel's
        /// highlighted item equals item under ==. A null item always gives false.
        /// </summary>
        public static bool isHighlightedItem(MyMenuItem item)
        {
            if (item != null)
            {
                foreach (MyMenuDialog mmd in listOfMenus_forHighlights)
                {
                    if (mmd.itemHighlighted != null)
                    {
                        if (item == mmd.itemHighlighted)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        public static MyMenuItem getNext_MMI_Up(string indent, APP.MenuStruct menu)
        {
            return MyMenuDialog.getNext_MMI(indent, menu, -1);
        }
        public static MyMenuItem getNext_MMI_Down(string indent, APP.MenuStruct menu)
        {
            return MyMenuDialog.getNext_MMI(indent, menu, +1);
        }
        /// <summary>
        /// inc_dec is -1 for up and +1 for down. If the deepest visible panel has no highlight yet,
        /// its first (down) or last (up) button becomes highlighted, but return_mmi stays null, so
        /// callers get null on this first press. Otherwise the step is made from the deepest
        /// highlighted item within its own parent panel's button list.
        /// </summary>
        private static MyMenuItem getNext_MMI(string indent, APP.MenuStruct menu, int inc_dec)
        {
            MyMenuItem return_mmi = null;

            // A null menu or one whose dialog is not visible gives null and changes nothing.
            if ((menu != null) && (menu.isMyDiagVisible()))
            {
                MyDebug.DPrint(Global.sprintf("{0} menu: {1}", indent, Dynamics.NamedPtr(menu)));
                MyMenuDialog topMenuDialog = MyMenuDialog.getDeepestVisible_MMD(indent, menu);
                if (topMenuDialog == null)
                {
                    MyMenuDialog.getDeepestVisible_MMD(indent, menu);
                    MyDebug.DPrint(Global.sprintf("{0} getDeepestVisible_MMD returned null", indent));
                    return null;
                }
                MyDebug.DPrint(Global.sprintf("{0} mmd: {1}", indent, Dynamics.NamedPtr(topMenuDialog)));
                if (topMenuDialog.itemHighlighted == null)
                {
                    // get first or last one
                    if (inc_dec == +1)
                    {
                        topMenuDialog.itemHighlighted = topMenuDialog._myStackOfButtons.First();
                    }
                    else
                    {
                        topMenuDialog.itemHighlighted = topMenuDialog._myStackOfButtons.Last();
                    }
                }
                else
                {
                    MyMenuDialog menu_diag;
                    return_mmi = getDeepestItem(indent, menu, out menu_diag);
                    if (return_mmi != null)
                    {
                        MyLinkedList<MyMenuItem> parent_ll = return_mmi.myMenuDiag_Parent?._myStackOfButtons;
                        if (parent_ll != null)
                        {
                            // Example: with four buttons and the item at index 1, moving down
                            // gives idx 2. The stepped index passes through forceRange before
                            // AtIndex looks up the item, and that item then becomes its parent
                            // panel's highlight.
                            int idx = parent_ll.IndexOf(return_mmi);
                            idx = idx + inc_dec;
                            idx = parent_ll.forceRange(idx);
                            return_mmi = parent_ll.AtIndex(idx);
                            return_mmi.myMenuDiag_Parent.itemHighlighted = return_mmi;
                        }
                    }
                    else
                    {
                        MyDebug.DPrint(Global.sprintf("{0} null", indent));
                    }
                }
            }

            return return_mmi;
        }
        /// <summary>
        /// Returns null when there is no menu or no top dialog. Otherwise it delegates to the
        /// recursive walk that starts at the top dialog.
        /// </summary>
        public static MyMenuDialog getDeepestVisible_MMD(string indent, APP.MenuStruct menu)
        {
            if (menu == null)
            {
                return null;
            }
            if (menu.MenuList_TopDialog == null)
            {
                return null;
            }
            return (menu.MenuList_TopDialog.getDeepest_MMD_recur(indent));
        }
        /// <summary>
        /// Returns null if this panel is hidden, so a caller one level up keeps itself as the
        /// deepest. Otherwise it descends only through the highlighted item, and only when that
        /// item's submenu is visible. Example: top panel P highlights item A, and A's submenu Q is
        /// visible. If Q highlights nothing with a visible submenu, the result is Q.
        /// </summary>
        public MyMenuDialog getDeepest_MMD_recur(string indent)
        {
            MyMenuDialog return_deepest = this;
            MyDebug.DPrint(Global.sprintf("{0,-54} {1,33}        ", indent, Dynamics.NamedPtr_rect(this)));

            if (!this.isVisible())
            {
                return null;
            }
            // loop
            if (this._myStackOfButtons.Count > 0)
            {
                foreach (MyMenuItem mmi in this._myStackOfButtons)
                {
                    // Only one item can equal itemHighlighted, so at most one branch is followed
                    // per level even though the loop visits every button.
                    if ((mmi.hasSubMenu) &&                            // item makes another menu
                        (mmi == this.itemHighlighted) &&               // indeed, this item is highlighted
                        (mmi.mySubMenuDiag.isVisible()))               // it is /_actually_/ visible
                    {

                        MyMenuDialog deepest = mmi.mySubMenuDiag.getDeepest_MMD_recur(indent + "    ");
                        if (deepest != null)
                        {
                            return_deepest = deepest;
                        }
                    }
                } // foreach (MyMenuItem mbi in _myStackOfButtons)
            }
            // return
            return return_deepest;
        }
        /// <summary>
        /// Hides the innermost open panel and clears its highlight, which refreshes the item that
        /// was highlighted. The panel chosen is the one containing the deepest highlighted item. If
        /// no item is highlighted, it is the dialog that getDeepestItem reports, which is then the
        /// top dialog. Returns the panel that was hidden, or null if the menu is absent or not
        /// visible.
        /// </summary>
        public static MyMenuDialog turnOffDeepest(string indent, APP.MenuStruct menu)
        {
            MyMenuDialog return_diag = null;
            MyMenuItem my_mmi = null;

            MyDebug.DPrint(Global.sprintf("{0} {1}", indent, Dynamics.NamedPtr(menu)));
            if ((menu != null) && (menu.isMyDiagVisible()))
            {
                MyMenuDialog menu_diag;
                my_mmi = getDeepestItem(indent, menu, out menu_diag);
                if (my_mmi == null)
                {
                    MyDebug.DPrint(Global.sprintf("{0} null", indent));
                }
                MyDebug.DPrint(Global.sprintf("{0} Deepest: {1}", indent, Dynamics.NamedPtr(my_mmi)));
                return_diag = (my_mmi == null)? null : my_mmi.myMenuDiag_Parent;
                if (return_diag == null)
                {
                    return_diag = menu_diag;
                }
                if (return_diag != null)
                {
                    return_diag.setVisible(indent, false);                      // turn visibility off
                    return_diag.itemHighlighted = null;                           //turn highlights of child items off
                }
            }

            return return_diag;
        }


        /// <summary>
        /// Starts at the top dialog's highlighted item and moves to the highlighted item of its
        /// submenu for as long as the current item has a submenu that is visible and has a
        /// highlight. The walk stops at the first level where any of those fails. The out parameter
        /// starts as the top dialog and, at each step, is taken from the newly reached item's
        /// mySubMenuDiag. If the menu is null or hidden, both results are null.
        /// </summary>
        public static MyMenuItem getDeepestItem(string indent, APP.MenuStruct menu, out MyMenuDialog diag)
        {
            diag = null;
            MyDebug.DPrint(Global.sprintf("{0} =====================================================================", indent));
            MyMenuItem deepest = null;
            if ((menu != null) && (menu.isMyDiagVisible()))
            {

                diag = menu.MenuList_TopDialog;
                deepest = menu.MenuList_TopDialog.itemHighlighted;
                bool keep_going = (deepest != null);
                while (keep_going)
                {
                    keep_going = false;
                    MyDebug.DPrint(Global.sprintf("{0} check: {1}", indent, Dynamics.NamedPtr(deepest)));
                    if (deepest.hasSubMenu)
                    {
                        if (deepest.mySubMenuDiag.isVisible())
                        {
                            if (deepest.mySubMenuDiag.itemHighlighted != null)
                            {
                                deepest = deepest.mySubMenuDiag.itemHighlighted;
                                keep_going = (deepest != null);
                                if (keep_going)
                                {
                                    diag = deepest.mySubMenuDiag;
                                    MyDebug.DPrint(Global.sprintf("{0} found: {1}", indent, Dynamics.NamedPtr(deepest)));
                                }
                            }
                        }
                    }
                }
            }

            return deepest;
        }

        /// <summary>
        /// Uses the current top menu from APP and follows the same highlight chain as
        /// getDeepestItem, but returns the submenu panel last reached. It returns null, not the top
        /// dialog, when the top highlighted item has no visible submenu.
        /// </summary>
        public static MyMenuDialog getDeepestMenu(string indent)
        {
            MyMenuDialog return_diag = null;
            APP.MenuStruct menu = APP.CurrentTopMenu(indent);
            if ((menu != null) && (menu.isMyDiagVisible()))
            {
                MyMenuItem deepest = menu.MenuList_TopDialog?.itemHighlighted;
                bool keep_going = (deepest != null);
                while (keep_going)
                {
                    keep_going = false;
                    if (deepest.hasSubMenu)
                    {
                        if (deepest.mySubMenuDiag.isVisible())
                        {
                            return_diag = deepest.mySubMenuDiag;
                            if (return_diag.itemHighlighted != null)
                            {
                                deepest = return_diag.itemHighlighted;
                                keep_going = (deepest != null);
                            }
                        }
                    }
                }
            }

            return return_diag;
        }


        /// <summary>
        /// Post-incremented per construction, so the first panel gets myInstance 1.
        /// </summary>
        public static int instanceCnt = 1;
        public bool onControl;
        public APP.MenuStruct myMenuStruct;
        public int myInstance;
        public bool isSubPanel;
        public MyForms.MyControl_Panel innerPanel;
        /// <summary>
        /// The panel's buttons in display order. getNext_MMI indexes this list, and AddMenuButton
        /// keeps it matched with the inner panel's controls.
        /// </summary>
        public MyLinkedList<MyMenuItem> _myStackOfButtons;

        public static int kBorderWidth { get { return (SysConst.kDef_TTDiag_Border_W); } }
        public int numChildren() { return (this.innerPanel.numChildren()); }
        /// <summary>
        /// Sets the outer rectangle, then insets the inner panel by the border width on every side.
        /// Example: if bw were 2, a 150x100 rect gives an inner panel at (2,2) sized 146x96.
        /// </summary>
        public void setMyRect(MyRectangle theRect)
        {
            this.myRect = theRect;
            int bw = MyMenuDialog.kBorderWidth;
            this.innerPanel.myRect = new MyRectangle(bw, bw, theRect.W - (bw * 2), theRect.H - (bw * 2));
        }
        /// <summary>
        /// Controls go onto the inner panel, not onto this outer panel, so they sit inside the
        /// border.
        /// </summary>
        public void myAddControl(string indent, object theControl)
        {
            MyForms.addControl(indent, this.innerPanel, theControl);
        }
        public void removeControl(string indent, object theControl)
        {
            MyForms.removeControl(indent, this.innerPanel, theControl);
        }
        public static string kMenuDiagName { get { return "m_pnl__"; } }
        /// <summary>
        /// The panel is named kMenuDiagName followed by the menu's name. Any exception in the body
        /// is dumped and swallowed, which can leave the object partly built.
        /// </summary>
        public MyMenuDialog(string indent, string text, APP.MenuStruct menu_struct) :
            base(indent, MyForms.getTop(indent), new MyForms.Forms_Attribute { name = MyMenuDialog.kMenuDiagName + menu_struct.myName }, MyForms.getTopInstance(indent))
        {
            try
            {
                myInstance = instanceCnt++;
                myMenuStruct = menu_struct;

                MySize textSize = new MySize(150, 100);

                myBackColor = SysConst.kDef_MenuButton_BackColor;

                // innerPanel must exist before setMyRect, because setMyRect writes
                // innerPanel.myRect.
                innerPanel = new MyForms.MyControl_Panel(indent);

                innerPanel.Name = "InnerPnl_";
                this.setMyRect(new MyRectangle(textSize));

                MyForms.addControl(indent, this, innerPanel);

                innerPanel.myBackColor = SysConst.kDef_MenuButton_BorderColor;

                _myStackOfButtons = new MyLinkedList<MyMenuItem>("");

                MyMenuDialog.listOfMenus_forHighlights.Add(this);
                // Panels start hidden. They become part of the highlight chain only once they are
                // shown.
                setVisible(indent, false);
            }
            catch (Exception ex)
            {
                DebugStuff.Global.DumpException(ex);
            }


        }

        /// <summary>
        /// Pops buttons from the head one at a time, removing each from both the list and the inner
        /// panel so the two stay in step.
        /// </summary>
        public void ClearMenuButtons(string indent)
        {
            if (this._myStackOfButtons != null)
            {
                while (this._myStackOfButtons.Count > 0)
                {
                    MyMenuItem but = this._myStackOfButtons.First();
                    this._myStackOfButtons.Remove(but);
                    this.removeControl(indent, but);
                }
            }
        }
        /// <summary>
        /// Sets the back-link myMenuDiag_Parent, which getNext_MMI and turnOffDeepest use to find
        /// the panel that holds an item.
        /// </summary>
        public void AddMenuButton(string indent, MyMenuItem but)
        {
            this._myStackOfButtons.Add(but);
            but.myMenuDiag_Parent = this;
            this.myAddControl(indent, but);
        }

        /// <summary>
        /// Produces text such as "mDiag_3__" followed by the menu's name.
        /// </summary>
        public string ToString()
        {
            return Global.sprintf("mDiag_{0}__{1}", this.myInstance, this.myMenuStruct.myName);
        }
    }


}
