/*
 * Builds and manages the menu bar's buttons and their pop-up submenu dialogs, and keeps a static
 * table that maps each button's instance number to its release handler. Each button registers
 * itself into its APP.MenuStruct's MenuList, and a button whose SubStruct is set owns a
 * MyMenuDialog holding that struct's buttons. CreateDiags_All must run first: it creates every
 * dialog recursively and then calls LoadMenuButtons_All, which stacks the buttons vertically and
 * adds them to their dialogs. At run time SubMenuOn positions and shows one submenu after
 * OtherSubMenusOff hides the submenus of its siblings, and SubMenus_Off hides it again.
 */
using System;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using TMA_Cloud;
using ML = TMA_Cloud.CloudML;

using DebugStuff;
using System.Diagnostics.SymbolStore;
using System.Dynamic;

namespace FenvaTra
{
    public class MyMenuItem : MyForms.MyControl_Button
    {
        //--------------- BIND
        public class MyMenuButtonBindingEntry
        {
            /// <summary>
            /// Handler run when the button is released. It is looked up by instance number through
            /// getMethod.
            /// </summary>
            public Func<object, eKeyBehavior> method; // these are defined in APP.cs
            public int instance;

            /// <summary>
            /// The constructor adds the new entry to the static bindingList itself, so callers can
            /// create an entry and discard the reference.
            /// </summary>
            public MyMenuButtonBindingEntry(int _instance, Func<object, eKeyBehavior> _method)
            {
                instance = _instance;
                method = _method;

                bindingList.Add(this);
            }
            public string ToString()
            {
                return $"{instance}  {method.ToString()}";
            }
        };
        /// <summary>
        /// Registry shared by all menu buttons. Entries are added and never removed, so it grows
        /// with every button that is constructed.
        /// </summary>
        public static MyLinkedList<MyMenuButtonBindingEntry> bindingList = new MyLinkedList<MyMenuButtonBindingEntry>();
        //--------------- BIND
 
        static public void MyLoadBinding(int instance, Func<object, eKeyBehavior> method)
        {
            new MyMenuButtonBindingEntry(instance, method);
        }
        /// <summary>
        /// Linear scan that returns the handler of the first entry with a matching instance number
        /// that the list iteration reaches. It returns null when that number was never registered.
        /// </summary>
        public static System.Func<object, eKeyBehavior> getMethod(int instance)
        {
            foreach (var v in bindingList)
            {
                if (v.instance == instance)
                    return v.method;
            }

            return null;
        }
        /// <summary>
        /// Only records the flag. enableButton and disableButton toggle it, and nothing in this
        /// class changes the button's look in response.
        /// </summary>
        public bool isEnabled { get { return __Enabled; } set { __Enabled = value; } }

        bool __Enabled = true;
        bool __Checked = false;
        /// <summary>
        /// Glyph node created only by the checkbox branch of the constructor. The Checked setter
        /// swaps its character between the checked and unchecked glyphs.
        /// </summary>
        MyNode CheckBox_Node; 
        public bool Checked
        {
            get
            {
                return __Checked;
            }
            // The glyph is replaced before the flag is stored, so the displayed mark follows every
            // assignment, including an assignment of the current value.
            set
            {
                if (value == true)
                    CheckBox_Node.myUChar = Entity.ChkBoxChecked.getUCode();
                else
                    CheckBox_Node.myUChar = Entity.ChkBoxUnChecked.getUCode();

                __Checked = value;
            }
        }

        /// <summary>
        /// Largest row count seen in any top menu or submenu built so far. It is raised with
        /// Math.Max and never lowered.
        /// </summary>
        public static int maxNumberMenuRows = 0;        
        public static int headerOffset_Y;

        public System.Action DynamicMenuInit = null;
        public MyTouches myMethod = null;
        public MyMenuItem mmi_parent = null;
        public APP.MenuStruct mmi_struct = null;
        /// <summary>
        /// The MenuList this button was appended to in the constructor. It stays null when no
        /// MenuStruct was given.
        /// </summary>
        public MyLinkedList<MyMenuItem> listImOn = null;
        public MyMenuDialog myMenuDiag_Parent = null;

        public MyMenuDialog mySubMenuDiag = null;
        /// <summary>
        /// Menu struct for this button's submenu. While it is non-null, hasSubMenu is true and
        /// CreateSubMenuDiags builds mySubMenuDiag from it.
        /// </summary>
        public APP.MenuStruct SubStruct = null;

        /// <summary>
        /// Factory for plain menu buttons. The press handler is always Menu_Down, the release
        /// handler is the given up function, and the current rectangle size is pinned as the fixed
        /// size of the view.
        /// </summary>
        static public MyMenuItem make(string indent, APP.MenuStruct mds, MyRectangle sz, ML.EntityPair icon, string display, Func<object, eKeyBehavior> up, MyMenuItem parent = null)
        {
            var ds = MyAttrs.attr___my_stretch_h(true, "");
            var mi = new MyMenuItem(indent, mds, sz, icon, display, new MyTouches(up, Menu_Down), false, null);
            mi.myVS.Set_fixed_Size(indent, new MySize(mi.myVS.myRect.ToSize()));
            mi.mmi_parent = parent;
            return mi;
        }
        /// <summary>
        /// Debug name built from the prefix, the instance number and Name. For instance 7 named
        /// "Open" it reads as the prefix followed by "7__Open".
        /// </summary>
        public string namedPtr
        {
            get
            {
                return MyForms.kMenuButPrefix + myInstNum.ToString() + "__" + this.Name;
            }
        }
        /// <summary>
        /// The base attribute's text is left empty unless APP.isValid accepts the name. The icon
        /// entity string is passed on with the ampersand replacement token and every semicolon
        /// removed.
        /// </summary>
        private MyMenuItem(string indent, APP.MenuStruct mds, MyRectangle rect, ML.EntityPair icon, string _name, MyTouches act, bool isCheckBox = false, System.Action dynamic_menu_init = null )
            : base(indent, MyForms.getTop(indent), new MyForms.Forms_Attribute { name = _name, text = APP.isValid(_name) ? _name : "", icon = (icon != null) ? icon.getEntity().Replace(CloudML.kAmpsandReplacement, "").Replace(";", "") : "" },
                  MyForms.getTopInstance(indent), false)
        {
            Name = _name;
            mmi_struct = mds;
            this.myMenuItem = this;
            this.isMenuButton = true;
            myRect = new MyRectangle(rect, null);
            myMethod = act;
            
            // Registers this button's instance number with its release handler, so getMethod can
            // find the handler later.
            MyLoadBinding(this.myInstNum, act.onUp);

            MyNode namenode = null;
            MyNode checkbox = null;
            
            string mydocked = MyAttrs.attr___my_docked_r(true, "");
            string myhstretch = MyAttrs.attr___my_stretch_h(true, "");

            // A button whose release handler is the submenu handler gets a right-docked arrow and
            // a right-docked spacer, and it keeps the dynamic init action for its submenu.
            if (act.onUp == APP.MenuSubMenuHandler)
            {
                this.DynamicMenuInit = dynamic_menu_init;
                namenode = MyNode.FromXml_Node(indent, new MyXml(ML.mo(SysConst.kMenu_SubMenu_Arrow, mydocked)), true, act);
                checkbox = MyNode.FromXml_Node(indent, new MyXml(ML.mo(Entity.Space, mydocked)), true, act);
            }
            else if (isCheckBox == true)
            {
                namenode = MyNode.FromXml_Node(indent, new MyXml(ML.mo(Entity.ChkBoxUnChecked, MyAttrs.attr___my_docked_r(true, ""))), true, act);
                namenode._myFontDef.fontType = eFontType.Default;
                // Kept so the Checked setter can change this node's glyph.
                CheckBox_Node = namenode;
            }
            

            myVS.clrMatchedSib_Height();
            myVS.setIsStretched_h();

            if (namenode != null)
            {
                myVS.myAddChild(indent, namenode);
                myVS.myAddChild(indent, checkbox);
                myVS.CalcSizeLayout_NoThreadChk(indent, eDebug.Turn_Off);
            }
            myVS.SetChildren_FontSize(indent, SysConst.kDef_MenuButton_FontSize);
            myBackColor = SysConst.kDef_MenuButton_BackColor;

            enableButton(indent);

            if (mds != null)
            {
                // Adding the same button to a MenuList twice trips the assertion. The button is
                // then recorded as being on that list.
                MyDebug.DoAssert(!mds.MenuList.Contains(this), "Don't put on list twice: " + this.namedPtr);
                mds.MenuList.Add(this);
                listImOn = mds.MenuList;
            }
        }
        public void enableButton(string indent)
        {
            isEnabled = true;
        }
        public void disableButton(string indent)
        {
            isEnabled = false;
        }
      
        public bool hasSubMenu
        {
            get
            {
                return SubStruct != null;
            }
        }

        //--------------------------
        // call after Build() when the MenuButtons Build()'s  are complete
        // it Builds the SubMenus for each MenuButton that's about to pop up
        //--------------------------

        static public void  CreateDiags_All(APP.MenuStruct menu)
        {
            var indent = MyDebug.GetIndent();

            if (menu == null)
                return;

            menu.MenuList_TopDialog = new MyMenuDialog(indent, "top-menu", menu);

            int rows = 0;
            MySize size = null;

            foreach (var m in menu.MenuList)
            {
                if (size == null)
                    size = new MySize(m.mySize);

                menu.MenuList_TopDialog.AddMenuButton(indent, m);

                // Recursion that creates submenu dialogs only. Their buttons are added later by
                // LoadMenuButtons.
                m.CreateSubMenuDiags(indent);
                rows++;
            }

            maxNumberMenuRows = Math.Max(maxNumberMenuRows, rows);
            int vis = menu.MenuList_TopDialog.numChildren();

            headerOffset_Y = SysConst.kHeaderPanel_H;
            menu.MenuList_TopDialog.setMyRect(new MyRectangle(0, headerOffset_Y, size.W + (MyMenuDialog.kBorderWidth * 2),
                                                                                vis*size.H + (MyMenuDialog.kBorderWidth * 2)));
            menu.MenuList_TopDialog.myBackColor = SysConst.kDef_MenuButton_BorderColor;
            // Clears the buttons just added and adds them again with stacked positions.
            LoadMenuButtons_All(menu);
        }
        /// <summary>
        /// Creates this button's submenu dialog, makes it the top dialog of SubStruct and recurses
        /// depth-first into the children so that every nested level gets its own dialog. Buttons
        /// are not added here.
        /// </summary>
        public void CreateSubMenuDiags(string indent)
        {
            if (SubStruct != null)
            {
                this.mySubMenuDiag = new MyMenuDialog(indent, this.Name + "-sub-menu", SubStruct);
                SubStruct.MenuList_TopDialog = this.mySubMenuDiag;
                this.mySubMenuDiag.myBackColor = SysConst.kDef_MenuButton_BorderColor;

                int rows = 0;
                foreach (var x in SubStruct.MenuList)
                {
                    x.CreateSubMenuDiags(indent + "    ");
                    rows++;
                }
                maxNumberMenuRows = Math.Max(maxNumberMenuRows, rows);
            }
        }

        public static void LoadMenuButtons_All(APP.MenuStruct menu )
        {
            var indent = MyDebug.GetIndent();

            // menu has an issue: I need original CREATION ORDER, but I need to change ZORDER to have subMenus in front of (Toplevel) menubuttons.
            MyLinkedList<MyMenuItem> saved_menuList = menu.MenuList;
            // Clearing first lets the loop below add every button again, in MenuList order.
            menu.MenuList_TopDialog.ClearMenuButtons(indent);

            MySize size = null;
            int y = 0;

            // Every button takes the first button's size, so with a height of 20 the rows sit at y
            // = 0, 20, 40 and so on.
            foreach (var m in saved_menuList)
            {
                if (size == null)
                    size = new MySize(m.mySize);

                m.myRect = new MyRectangle(0, y, size.W, size.H);
                y += size.H;
            }

            // Each top-level button is added before its own submenu is reloaded, so the submenu
            // buttons are added after their parent.
            foreach(var m in saved_menuList)
            {
                menu.MenuList_TopDialog.AddMenuButton(indent, m);
                m.LoadMenuButtons(indent);
            }

        }
        /// <summary>
        /// Requires that CreateSubMenuDiags has already run, because mySubMenuDiag is used without
        /// a null check when buttons are added.
        /// </summary>
        public void LoadMenuButtons(string indent)
        {
            if (SubStruct != null)
            {
                if (mySubMenuDiag != null)
                {
                    mySubMenuDiag.ClearMenuButtons(indent);
                }
                MySize size = null;
                int y = 0;
                foreach (var m in SubStruct.MenuList)
                {
                    if (size == null)
                        size = new MySize(m.mySize);

                    m.myRect = new MyRectangle(0, y, size.W, size.H);
                    y += size.H;
                }

                foreach (var m in SubStruct.MenuList)
                {
                    mySubMenuDiag.AddMenuButton(indent, m);
                    m.LoadMenuButtons(indent + "    ");
                }
            }
        }
        //-------------------------------------
        // End of Dialog Build
        //----------
        public static int test_counter = 3;

        /// <summary>
        /// Creates a blank button that closes the menus on release and covers a 3000 by 3000 area
        /// from the given point. Through make it is appended to mmd's MenuList.
        /// </summary>
        private static void makeEmptySpaceButton(string indent, APP.MenuStruct mmd, int _X, int _Y)
        {
            MyMenuItem b = MyMenuItem.make(indent, mmd, new MyRectangle(), Entity.EmptySpace, "",
                                                                           APP.m_CloseMenus);
            b.myBackColor = SysConst.kDef_Dialog_BackColor;
            b.myBackColor_2 = null;
            b.myText = "";
            b.myRect = new MyRectangle(_X, _Y, 3000, 3000);
        }

        /// <summary>
        /// Hides the submenus of every sibling except this button. Buttons with no parent dialog
        /// use the current top menu's list as siblings, and all others use their parent dialog's
        /// button stack.
        /// </summary>
        public void OtherSubMenusOff()
        {
            var indent = this.Name;
            MyDebug.DPrint($"{indent}  ----------------------- enter ------------------------------ ");

            MyLinkedList<MyMenuItem> topLevelMenuList = null;
            if (myMenuDiag_Parent == null)
            {
                MyDebug.DPrint($"{indent}  use MainMenu");

                var saved_Menu = APP.CurrentTopMenu(indent);
                topLevelMenuList = saved_Menu.MenuList;
            }
            //------------
            else if (myMenuDiag_Parent != null)
            {
                topLevelMenuList = myMenuDiag_Parent._myStackOfButtons;
            }

            if (topLevelMenuList != null)
            {
                var pd = topLevelMenuList.First();
                // The loop walks the list with its First/Next cursor and stops when Next returns
                // null.
                while (pd != null)
                {
                    {
                        if (pd != this)
                        {
                            pd.SubMenus_Off("OtherSubMenusOff: ");
                        }
                    }

                    pd = topLevelMenuList.Next();
                }
            }
        }
        /// <summary>
        /// Shows this button's submenu at the given point after hiding the submenus of its
        /// siblings. The onControl flag makes sure the dialog is added to the top form only the
        /// first time it is shown.
        /// </summary>
        public void SubMenuOn(string indent, MyPoint topleft_pt)
        {
            OtherSubMenusOff();

            if (mySubMenuDiag != null)
            {
                if (mySubMenuDiag.onControl == false)
                {
                    mySubMenuDiag.onControl = true;
                    MyForms.addControl(indent, MyForms.getTopInstance(indent), mySubMenuDiag);
                }
                // Moves the dialog left by one border width.
                MyPoint offset_pt = new MyPoint(topleft_pt.X - MyMenuDialog.kBorderWidth, topleft_pt.Y);

                MySize svSize = new MySize(mySubMenuDiag.myMenuStruct.MenuList.First().mySize);

                int W = svSize.W;
                int H = svSize.H;

                mySubMenuDiag.isSubPanel = true;

                // With three buttons of height 20, the dialog is 60 + 2·border tall and one
                // button's width plus two borders wide.
                mySubMenuDiag.setMyRect(new MyRectangle(offset_pt, new MySize((MyMenuDialog.kBorderWidth*2) + W,
                                                          (MyMenuDialog.kBorderWidth * 2) + H* mySubMenuDiag._myStackOfButtons.Count)));
                mySubMenuDiag.setVisible(indent, true);
                mySubMenuDiag.bringToFront(indent);

                if (myMenuDiag_Parent != null)
                {
                    // Marks this button as the highlighted item of the dialog it sits in.
                    myMenuDiag_Parent.itemHighlighted = this;
                }
            }
        }
        /// <summary>
        /// Does nothing when the button has no submenu or its dialog was never created. Otherwise
        /// it hides the dialog and clears its highlight.
        /// </summary>
        public void SubMenus_Off(string indent)
        {
            if (SubStruct != null)
            {
                if (mySubMenuDiag != null)
                {
                    mySubMenuDiag.setVisible(indent, false);
                    mySubMenuDiag.itemHighlighted = null;
                }
            }
        }
        
        //-----------------------------------------------------
        // DumpAll menu dialogs
        //-------
        public static void DumpAll_menus(string indent)
        {
            var saved_Menu = APP.CurrentTopMenu(indent);
            Dump_menu(indent, saved_Menu);
        }
        /// <summary>
        /// Prints the top dialog's rectangle and then every button in the tree. The closing line is
        /// printed even when menu is null.
        /// </summary>
        public static void Dump_menu(string indent, APP.MenuStruct menu)
        {
            if (menu != null)
            {
                MyDebug.DPrint($"{indent}APP.CurrentTopMenu  {menu.MenuList_TopDialog.myRect.ToString()}");
                foreach (MyMenuItem mi in menu.MenuList)
                {
                    mi.Dump(indent);
                }
            }

            MyDebug.DPrint($"{indent}Standard MyBase::DumpAll");

        }
        /// <summary>
        /// Prints the name left-aligned in 54 columns and the rectangle right-aligned in 33
        /// columns. It then recurses into submenu buttons with four more spaces of indent.
        /// </summary>
        void Dump(string indent)
        {
            var name = indent + Name;
            MyDebug.DPrint($"{name,-54} {myRect.ToString(), 33}        ");

            if (SubStruct != null)
            {
                if (mySubMenuDiag != null)
                {
                    MyDebug.DPrint($"{indent}      visible: {mySubMenuDiag.isVisible()}        mySubMenuStk {Dynamics.NamedPtr_rect(mySubMenuDiag)}");
                }
                else
                {
                    MyDebug.DPrint($"{indent} ");
                }
                
                foreach (MyMenuItem m in SubStruct.MenuList)
                {
                    m.Dump(indent + "    ");
                }
            }
        }

        // -----------------------
        // Handlers
        //**************************************
        static public eKeyBehavior Menu_Down(object o)
        {
            var indent = MyDebug.GetIndent();
            MyMenuItem b = ((MyBase)o).Get_myMenuItem();


            return eKeyBehavior.DoNothing;
        }
        //*************************************

        public string ToString()
        {
            // Returns the inherited NamedPtr member, not the namedPtr property defined in this
            // class.
            return NamedPtr;
        }
    }


}
