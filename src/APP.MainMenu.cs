/*
 * Builds the app's pop-up menus and holds the handlers their items call. Build_MainMenu creates
 * one MenuStruct per menu in static fields, and makeTheMenu fills each one, picking its items by
 * comparing the passed menu against those fields. Every handler takes the clicked object and
 * returns an eKeyBehavior that tells the caller whether menus close (Menus_Off) or stay open
 * (LeaveMenus_On). The drawing-mode toggles share one pattern: flip a static flag, drop the held
 * button selection, and redraw. Recent-file paths are kept in static strings, which label the
 * picker items when they are built and relabel them later through loadRecentFiles.
 */
using System;
using System.Linq;
using System.IO;

using System.Drawing;
using System.Xml.Serialization;

using DebugStuff;
using static FenvaTra.MyBase;

using static FenvaTra.APP;
using static FenvaTra.Dynamics;
using static DebugStuff.Global;
using FenvaTra;

namespace FenvaTra
{
    public static partial class APP
    {
        #region menus  ==========================================================================================
        #region modifier menu

        /// <summary>
        /// Flips the top-bracket leader mode. Like the other toggles in this region, it captures
        /// the held view before clearing the selection, so that view can still be redrawn without
        /// its highlight.
        /// </summary>
        public static eKeyBehavior m_BracketTopLeader(object o)
        {
            // Each call inverts the flag, so picking the item twice in a row leaves the mode as it
            // was.
            doBrackTopLeader = !doBrackTopLeader;
            // Take a local copy first, because the shared field is nulled on the next line and the
            // old view still has to be refreshed.
            MyView_Stk singleSelectedView = Selected_ButtonHold_2;
            // Clearing the selection before either refresh means both redraws already see no held
            // button.
            Selected_ButtonHold_2 = null;
            RefreshMe("", singleSelectedView);
            // The topmost page is redrawn as well, so the new mode shows across the page and not
            // just in the one view.
            RefreshMe("", getTopmostMyPage());
            // Menus_Off tells the caller to close the menus once the mode has changed.
            return eKeyBehavior.Menus_Off;
        }
        /// <summary>
        /// Same toggle-and-refresh steps as m_BracketTopLeader, for the bottom-bracket leader flag.
        /// </summary>
        public static eKeyBehavior m_BracketBotLeader(object o)
        {
            doBrackBotLeader = !doBrackBotLeader;
            MyView_Stk singleSelectedView = Selected_ButtonHold_2;
            Selected_ButtonHold_2 = null;
            RefreshMe("", singleSelectedView);
            RefreshMe("", getTopmostMyPage());
            return eKeyBehavior.Menus_Off;
        }
        /// <summary>
        /// Same toggle-and-refresh steps, for ellipse drawing mode.
        /// </summary>
        public static eKeyBehavior m_Ellipse(object o)
        {
            doEllipse = !doEllipse;
            MyView_Stk singleSelectedView = Selected_ButtonHold_2;
            Selected_ButtonHold_2 = null;
            RefreshMe("", singleSelectedView);
            RefreshMe("", getTopmostMyPage());
            return eKeyBehavior.Menus_Off;
        }
        /// <summary>
        /// Same toggle-and-refresh steps, for the ellipse leader flag.
        /// </summary>
        public static eKeyBehavior m_EllipseLeader(object o)
        {
            doEllipseLeader = !doEllipseLeader;
            MyView_Stk singleSelectedView = Selected_ButtonHold_2;
            Selected_ButtonHold_2 = null;
            RefreshMe("", singleSelectedView);
            RefreshMe("", getTopmostMyPage());
            return eKeyBehavior.Menus_Off;
        }
        /// <summary>
        /// Same toggle-and-refresh steps, for the rectangle leader flag.
        /// </summary>
        public static eKeyBehavior m_RectangleLeader(object o)
        {
            doRectangleLeader = !doRectangleLeader;
            MyView_Stk singleSelectedView = Selected_ButtonHold_2;
            Selected_ButtonHold_2 = null;
            RefreshMe("", singleSelectedView);
            RefreshMe("", getTopmostMyPage());
            return eKeyBehavior.Menus_Off;

        }
        /// <summary>
        /// Same toggle-and-refresh steps, for rectangle drawing mode; the NoteShapes menu binds
        /// this to its "Rectangle" item.
        /// </summary>
        public static eKeyBehavior m_Rectangle(object o)
        {
            doRectangle = !doRectangle;
            MyView_Stk singleSelectedView = Selected_ButtonHold_2;
            Selected_ButtonHold_2 = null;
            RefreshMe("", singleSelectedView);
            RefreshMe("", getTopmostMyPage());
            return eKeyBehavior.Menus_Off;
        }

        #region NoteMenu
        /// <summary>
        /// Bound to "Delete Shape(s)": it calls the editor form's shape-selection button handler,
        /// then clears the held selection and redraws, in the same way the mode toggles do.
        /// </summary>
        public static eKeyBehavior m_DeleteNoteShapes(object o)
        {
            MyForms.Form_Editor.BT_Clk__selectShapeBut("");
            MyView_Stk singleSelectedView = Selected_ButtonHold_2;
            Selected_ButtonHold_2 = null;
            RefreshMe("", singleSelectedView);
            RefreshMe("", getTopmostMyPage());
            return eKeyBehavior.Menus_Off;
        }
        #endregion NoteMenu

        /// <summary>
        /// Passes the request on to the editor's pen button handler; no flag is changed or redraw
        /// made here.
        /// </summary>
        public static eKeyBehavior m_PenOnly(object o)
        {
            MyForms.Form_Editor.BT_Clk__PenBut("menu: ");
            return eKeyBehavior.Menus_Off;
        }

        /// <summary>
        /// Only inverts Enable_ShowTouches and closes the menus; nothing is redrawn here, so the
        /// change shows on the next redraw.
        /// </summary>
        public static eKeyBehavior m_showTouches(object o)
        {
            Enable_ShowTouches = !Enable_ShowTouches;
            return eKeyBehavior.Menus_Off;
        }
        public static eKeyBehavior m_HideShowSections(object o)
        {
            return eKeyBehavior.Menus_Off;
        }
        public static eKeyBehavior m_HideShowNoteShapes(object o)
        {
            return eKeyBehavior.Menus_Off;
        }



        #region NoteMenu

        /// <summary>
        /// Each m_NoteLine_* handler flips doLine and then sets doLine_type to its own kind, this
        /// one a plain line. The flip does not depend on the kind, so picking "w/Arrow" while
        /// plain-line mode is on turns line mode off but still leaves the type set to eLine_arrow.
        /// </summary>
        public static eKeyBehavior m_NoteLine_0(object o)
        {
            doLine = !doLine;
            doLine_type = MyBase.eNoteType.eLine;
            MyView_Stk singleSelectedView = Selected_ButtonHold_2;
            Selected_ButtonHold_2 = null;
            RefreshMe("", singleSelectedView);
            RefreshMe("", getTopmostMyPage());
            return eKeyBehavior.Menus_Off;
        }
        /// <summary>
        /// Same as m_NoteLine_0 but sets the kind to a single-arrow line.
        /// </summary>
        public static eKeyBehavior m_NoteLine_1(object o)
        {
            doLine = !doLine;
            doLine_type = MyBase.eNoteType.eLine_arrow;
            MyView_Stk singleSelectedView = Selected_ButtonHold_2;
            Selected_ButtonHold_2 = null;
            RefreshMe("", singleSelectedView);
            RefreshMe("", getTopmostMyPage());
            return eKeyBehavior.Menus_Off;
        }
        /// <summary>
        /// Same as m_NoteLine_0 but sets the kind to a line with arrows.
        /// </summary>
        public static eKeyBehavior m_NoteLine_2(object o)
        {
            doLine = !doLine;
            doLine_type = MyBase.eNoteType.eLine_arrows;
            MyView_Stk singleSelectedView = Selected_ButtonHold_2;
            Selected_ButtonHold_2 = null;
            RefreshMe("", singleSelectedView);
            RefreshMe("", getTopmostMyPage());
            return eKeyBehavior.Menus_Off;
        }
        /// <summary>
        /// Same as m_NoteLine_0 but sets the kind to a dashed line.
        /// </summary>
        public static eKeyBehavior m_NoteLine_3(object o)
        {
            doLine = !doLine;
            doLine_type = MyBase.eNoteType.eLine_dash;
            MyView_Stk singleSelectedView = Selected_ButtonHold_2;
            Selected_ButtonHold_2 = null;
            RefreshMe("", singleSelectedView);
            RefreshMe("", getTopmostMyPage());
            return eKeyBehavior.Menus_Off;
        }
        /// <summary>
        /// Same as m_NoteLine_0 but sets the kind to a dashed single-arrow line.
        /// </summary>
        public static eKeyBehavior m_NoteLine_4(object o)
        {
            doLine = !doLine;
            doLine_type = MyBase.eNoteType.eLine_dash_arrow;
            MyView_Stk singleSelectedView = Selected_ButtonHold_2;
            Selected_ButtonHold_2 = null;
            RefreshMe("", singleSelectedView);
            RefreshMe("", getTopmostMyPage());
            return eKeyBehavior.Menus_Off;
        }
        /// <summary>
        /// Same as m_NoteLine_0 but sets the kind to a dashed line with arrows.
        /// </summary>
        public static eKeyBehavior m_NoteLine_5(object o)
        {
            doLine = !doLine;
            doLine_type = MyBase.eNoteType.eLine_dash_arrows;
            MyView_Stk singleSelectedView = Selected_ButtonHold_2;
            Selected_ButtonHold_2 = null;
            RefreshMe("", singleSelectedView);
            RefreshMe("", getTopmostMyPage());
            return eKeyBehavior.Menus_Off;
        }
        /// <summary>
        /// Same as m_NoteLine_0 but sets the kind to eLine_arc; the NoteShapes menu offers this as
        /// "Arc" on non-phone devices only.
        /// </summary>
        public static eKeyBehavior m_NoteLine_arc1(object o)
        {
            doLine = !doLine;
            doLine_type = MyBase.eNoteType.eLine_arc;
            MyView_Stk singleSelectedView = Selected_ButtonHold_2;
            Selected_ButtonHold_2 = null;
            RefreshMe("", singleSelectedView);
            RefreshMe("", getTopmostMyPage());
            return eKeyBehavior.Menus_Off;
        }
        /// <summary>
        /// Same as m_NoteLine_0 but sets the kind to eLine_arc1.
        /// </summary>
        public static eKeyBehavior m_NoteLine_arc2(object o)
        {
            doLine = !doLine;
            doLine_type = MyBase.eNoteType.eLine_arc1;
            MyView_Stk singleSelectedView = Selected_ButtonHold_2;
            Selected_ButtonHold_2 = null;
            RefreshMe("", singleSelectedView);
            RefreshMe("", getTopmostMyPage());
            return eKeyBehavior.Menus_Off;
        }
        #endregion NoteMenu


        #endregion modifier menu

        #region Menu make code

        /// <summary>
        /// Fixed menu grid of 2 columns by 9 rows; the row count also sets the button height in
        /// getMenuButtonSize.
        /// </summary>
        public static int kNumMenuCols { get { return 2; } }
        public static int kNumMenuRows { get { return 9; } }

        /// <summary>
        /// Works out one menu button's size from the current window. The width is always the
        /// constant kMenuButton_W. The height is the smaller window side, minus the header panel,
        /// divided by kNumMenuRows + 1 (that is, 10), then capped at kMenuButton_H.
        /// </summary>
        public static MySize getMenuButtonSize(MenuStruct menu)
        {
            // Using the shorter side makes the height come out the same in portrait and landscape.
            int za_W = Math.Min(MyMainWindow.MyWidth, MyMainWindow.MyHeight);
            int zd_W = SysConst.kMenuButton_W;
            // Worked case: with a 700 px short side and a 100 px header, (700 - 100) / 10 = 60,
            // and the result is the lesser of 60 and kMenuButton_H. Integer division drops any
            // remainder.
            int zd_H = Math.Min((za_W-SysConst.kHeaderPanel_H)/(kNumMenuRows + 1), SysConst.kMenuButton_H);

            MySize zx = new MySize(zd_W, zd_H);
            return zx;
        }
        /// <summary>
        /// A getter that builds a new rectangle on each read, so every use in makeTheMenu picks up
        /// the window size at that moment rather than a cached one.
        /// </summary>
        static public MyRectangle kSz { get { return new MyRectangle(getMenuButtonSize(null), 0, null); } }

        /// <summary>
        /// One MenuStruct per menu. makeTheMenu tells them apart by reference, so these fields must
        /// hold the same instances that are passed to it.
        /// </summary>
        public static MenuStruct TopMenu = null, TopMenu_BugReport = null, TopMenu_Editor = null, TopMenu_Enter = null, TopMenu_Home = null,
                                 TopMenu_NewAcct = null, TopMenu_Picker = null, TopMenu_PickerRecents = null, TopMenu_Profile = null,
                                 TopMenu_Register = null, TopMenu_Settings = null, TopMenu_Signin = null, TopToolTip = null, TopSave = null,
                                 TopPDF_multiPage = null, RowColors = null, CellColors = null, FontColors = null, NoteShapes = null, Keyboard = null;
        /// <summary>
        /// Recreates every menu and fills it. Each call replaces all twenty fields with new
        /// instances, so any code still holding the old ones keeps the old menus.
        /// </summary>
        public static void Build_MainMenu(string indent)
        {
            // All instances are created before any is filled, so that makeTheMenu's reference
            // tests always compare against the current set.
            TopMenu = new MenuStruct("Top");
            TopMenu_BugReport = new MenuStruct("TopBugReport");
            TopMenu_Editor = new MenuStruct("TopEditor");
            TopMenu_Enter = new MenuStruct("TopEnter");
            TopMenu_Home = new MenuStruct("TopHome");
            TopMenu_NewAcct = new MenuStruct("TopNewAcct");
            TopMenu_Picker = new MenuStruct("TopPicker");
            TopMenu_PickerRecents = new MenuStruct("TopPickerRecents");
            TopMenu_Profile = new MenuStruct("TopProfile");
            TopMenu_Register = new MenuStruct("TopRegister");
            TopMenu_Settings = new MenuStruct("TopSettings");
            TopMenu_Signin = new MenuStruct("TopSignin");
            TopToolTip = new MenuStruct("TopToolTip");
            TopSave = new MenuStruct("Save");
            TopPDF_multiPage = new MenuStruct("PDF_multiPage");
            RowColors = new MenuStruct("RowColors");
            CellColors = new MenuStruct("CellColors");
            FontColors = new MenuStruct("FontColors");
            NoteShapes = new MenuStruct("NoteShapes");
            Keyboard = new MenuStruct("Keyboard");
            // A single try surrounds all the fills, so an exception stops every menu after the one
            // that failed from getting items; the exception is only logged.
            try
            {
                makeTheMenu(indent, TopMenu);
                makeTheMenu(indent, TopMenu_BugReport);
                makeTheMenu(indent, TopMenu_Editor);
                makeTheMenu(indent, TopMenu_Enter);
                makeTheMenu(indent, TopMenu_Home);
                makeTheMenu(indent, TopMenu_NewAcct);
                makeTheMenu(indent, TopMenu_Picker);
                makeTheMenu(indent, TopMenu_PickerRecents);
                makeTheMenu(indent, TopMenu_Profile);
                makeTheMenu(indent, TopMenu_Register);
                makeTheMenu(indent, TopMenu_Settings);
                makeTheMenu(indent, TopMenu_Signin);
                makeTheMenu(indent, TopToolTip);
                makeTheMenu(indent, TopSave);
                makeTheMenu(indent, TopPDF_multiPage);
                makeTheMenu(indent, RowColors);
                makeTheMenu(indent, CellColors);
                makeTheMenu(indent, FontColors);
                makeTheMenu(indent, NoteShapes);
                makeTheMenu(indent, Keyboard);
            }
            catch (Exception ex)
            {
                DebugStuff.Global.DumpException(ex, "");
            }
        }

        /// <summary>
        /// Six recent-file slots. The paths label the picker items when they are built, and the two
        /// item sets are relabelled from these paths by loadRecentFiles.
        /// </summary>
        public static string recents_path_1 = "", recents_path_2 = "", recents_path_3 = "", recents_path_4 = "", recents_path_5 = "", recents_path_6 = "";
        public static MyMenuItem RecentFile_1 = null, RecentFile_2 = null, RecentFile_3 = null, RecentFile_4 = null, RecentFile_5 = null, RecentFile_6 = null;
        public static MyMenuItem Pkr_RecentFile_1 = null, Pkr_RecentFile_2 = null, Pkr_RecentFile_3 = null, Pkr_RecentFile_4 = null, Pkr_RecentFile_5 = null, Pkr_RecentFile_6 = null;
        /// <summary>
        /// Stores up to six recent paths (the last two default to empty). It then relabels
        /// whichever item sets already exist. If it runs before the menus are built, the stored
        /// paths become the labels when makeTheMenu creates the picker items.
        /// </summary>
        public static void loadRecentFiles(string indent, string pathname1, string pathname2, string pathname3, string pathname4,
                                            string pathname5 = "", string pathname6 = "")
        {
            recents_path_1 = pathname1;
            recents_path_2 = pathname2;
            recents_path_3 = pathname3;
            recents_path_4 = pathname4;
            recents_path_5 = pathname5;
            recents_path_6 = pathname6;
            // Only the first item of each set is tested; the other five are expected to exist
            // whenever it does, because setRecentFile calls a method on the item it is given.
            if(RecentFile_1 != null)
            {
                setRecentFile(indent, RecentFile_1, recents_path_1, 1);
                setRecentFile(indent, RecentFile_2, recents_path_2, 2);
                setRecentFile(indent, RecentFile_3, recents_path_3, 3);
                setRecentFile(indent, RecentFile_4, recents_path_4, 4);
                setRecentFile(indent, RecentFile_5, recents_path_5, 5);
                setRecentFile(indent, RecentFile_6, recents_path_6, 6);
            }

            if (Pkr_RecentFile_1 != null)
            {
                setRecentFile(indent, Pkr_RecentFile_1, recents_path_1, 1);
                setRecentFile(indent, Pkr_RecentFile_2, recents_path_2, 2);
                setRecentFile(indent, Pkr_RecentFile_3, recents_path_3, 3);
                setRecentFile(indent, Pkr_RecentFile_4, recents_path_4, 4);
                setRecentFile(indent, Pkr_RecentFile_5, recents_path_5, 5);
                setRecentFile(indent, Pkr_RecentFile_6, recents_path_6, 6);
            }
        }

        /// <summary>
        /// Replaces one recent-file item's label with a single text stack built from the path, then
        /// re-lays out the item. Calls through getMyVS are skipped when it returns null.
        /// </summary>
        public static void setRecentFile(string indent, MyMenuItem recents, string pathname, int row)
        {
            // The old label is cleared first so that repeated calls replace the label instead of
            // adding to it.
            recents.getMyVS()?.ClearList(indent);
            MyStack aStack;
            var align = eHorzAlign.Left;
            MyDebug.DPrint(sprintf("{0} [ {1} ]  pathname: {2}  ", indent, row, pathname));
            // A label is shown only for a valid path longer than 15 characters that does not
            // contain "file>". For example, a 12-character path falls to the else branch and shows
            // as blank.
            if (isValid(pathname) && pathname.Length > 15 && !pathname.Contains("file>"))
            {
                // The label is the string getLast_2_PartsOfPath returns, followed by two spaces,
                // set 2 points below the default menu font size.
                aStack = MyForms.makeStackfromString(indent, MyFileSystem.getLast_2_PartsOfPath(pathname) + "  ", align);
                aStack.SetChildren_FontSize(indent, SysConst.kDef_MenuButton_FontSize - 2);
            }
            else
            {
                // A single space keeps the item in place with a blank label instead of removing
                // it.
                aStack = MyForms.makeStackfromString(indent, " ",align);
            }
            recents.getMyVS()?.myAddChild(indent, aStack);

            // Layout runs after the child is added, so the item is sized to its new label.
            recents.getMyVS()?.CalcSizeLayout_NoThreadChk(indent);
        }



        /// <summary>
        /// Holds the bug-report item from the most recent top-level menu built. After
        /// Build_MainMenu this is the one in TopMenu_Signin, the last top-level menu filled.
        /// </summary>
        public static MyMenuItem BugReportBut = null;
        /// <summary>
        /// Adds the items for one menu, chosen by comparing it to the static menu fields by
        /// reference. A menu that matches no branch gets no items. CreateDiags_All still runs for
        /// every menu, whichever branch matched.
        /// </summary>
        public static void makeTheMenu(string indent, MenuStruct menu)
        {
            MyMenuItem aitem;
            // This branch comes first, so the recents picker gets only its six recent-file items
            // and none of the general top-menu items.
            if (menu == TopMenu_PickerRecents)
            {
                MyDebug.DPrint(sprintf("{0} Making menus: Recents top  -------------------------------------------------------------------------------------------", indent));
                // Recent-file items are 1.25 times the normal width, which leaves room for path
                // labels.
                var size2 = new MyRectangle(new MySize((int)(kSz.Width * 1.25f), kSz.Height), 0, null);

                Pkr_RecentFile_1 = MyMenuItem.make(indent, menu, size2, Entity.Space, recents_path_1, APP.m_RecentOpen_1);
                Pkr_RecentFile_2 = MyMenuItem.make(indent, menu, size2, Entity.Space, recents_path_2, APP.m_RecentOpen_2);
                Pkr_RecentFile_3 = MyMenuItem.make(indent, menu, size2, Entity.Space, recents_path_3, APP.m_RecentOpen_3);
                Pkr_RecentFile_4 = MyMenuItem.make(indent, menu, size2, Entity.Space, recents_path_4, APP.m_RecentOpen_4);
                Pkr_RecentFile_5 = MyMenuItem.make(indent, menu, size2, Entity.Space, recents_path_5, APP.m_RecentOpen_5);
                Pkr_RecentFile_6 = MyMenuItem.make(indent, menu, size2, Entity.Space, recents_path_6, APP.m_RecentOpen_6);
            }
            else if (menu == TopMenu ||
                   menu == TopMenu_BugReport ||
                   menu == TopMenu_Editor ||
                   menu == TopMenu_Enter ||
                   menu == TopMenu_Home ||
                   menu == TopMenu_NewAcct ||
                   menu == TopMenu_Picker ||
                   menu == TopMenu_PickerRecents ||
                   menu == TopMenu_Profile ||
                   menu == TopMenu_Register ||
                   menu == TopMenu_Settings ||
                   menu == TopMenu_Signin)
            {
                var size1 = new MyRectangle(0, 0, kSz.W, kSz.H);
                // Editor-only items at the start: "Save As", plus "PDf" on phones only.
                if (menu == TopMenu_Editor)
                {
                    aitem = MyMenuItem.make(indent, menu, size1, Entity.Save, "Save As", APP.m_SaveAs);
                    if (isPhone)
                    {
                        aitem = MyMenuItem.make(indent, menu, size1, Entity.But_Pdf, "PDf", APP.m_PDF);
                    }
                }



                // Every top-level menu gets the sign-in and contacts items.
                MyMenuItem.make(indent, menu, kSz, Entity.Signin, "Signin new Acct", APP.m_Signin);
                MyMenuItem.make(indent, menu, kSz, Entity.SharePeople, "LiveShare Contacts", APP.m_Register);

                // Non-phone devices get "Profile". On phones only the editor gets "File Manager"
                // at this point; other menus add it further down.
                if (!isPhone)
                {
                    MyMenuItem.make(indent, menu, kSz, Entity.User, "Profile", APP.m_Profile);
                }
                else if (menu == TopMenu_Editor)
                {
                    MyMenuItem.make(indent, menu, kSz, Entity.But_File, "File Manager", APP.m_Picker);

                }

                // Worked case: on a phone, the editor menu gets Save As, PDf, Signin, LiveShare,
                // File Manager, Reset Zoom, Cascade and Send Bug Report. On other devices it gets
                // Profile and the section and row-note items instead of PDf and File Manager, plus
                // Pen Only on iOS.
                if (menu == TopMenu_Editor)
                {
                    aitem = MyMenuItem.make(indent, menu, size1, Entity.ZoomReset, "Reset Zoom", APP.m_ZoomReset);
                    aitem = MyMenuItem.make(indent, menu, size1, Entity.Cascade, "Cascade Pages", APP.m_Cascade);
                    if (!isPhone)
                    {
                        aitem = MyMenuItem.make(indent, menu, size1, Entity.HideSections, "Open Sections", APP.m_OpenSections);
                        aitem = MyMenuItem.make(indent, menu, size1, Entity.HideSections, "Close Sections", APP.m_CloseSections);
                        aitem = MyMenuItem.make(indent, menu, size1, Entity.HideNotes, "Show/Hide Row Notes", APP.m_ToggleRowNotes);
                    }
                }

                // The pen-only toggle is offered only in the editor menu, on iOS devices that are
                // not phones.
                if (!isPhone && menu == TopMenu_Editor && isIOS)
                {
                    aitem = MyMenuItem.make(indent, menu, size1, Entity.Pencil, "Toggle Pen Only", APP.m_PenOnly);
                }

                var size2 = new MyRectangle(new MySize((int)(kSz.Width * 1.25f), kSz.Height), 0, null);
                // Menus other than the editor's get "File Manager" here, and on non-phone devices
                // also the subscription item.
                if (menu != TopMenu_Editor)
                {
                    MyMenuItem.make(indent, menu, kSz, Entity.But_File, "File Manager", APP.m_Picker);
                    if (!isPhone)
                    {
                        MyMenuItem.make(indent, menu, kSz, Entity.Subscription, "product-site.example", APP.m_Subscription);
                    }
                }

                // Assigned once for each top-level menu, so the field keeps only the latest item.
                BugReportBut = MyMenuItem.make(indent, menu, kSz, Entity.Bug, "Send Bug Report", APP.m_CreateBugReport);
                if (menu != TopMenu_Editor)
                {
                    MyMenuItem.make(indent, menu, kSz, Entity.About, "About", APP.m_About);
                }
            }
            else if (menu == TopSave)
            {
                // The save menu has one item that saves the file.
                aitem = MyMenuItem.make(indent, menu, kSz, Entity.Save, "Save File", APP.m_Save);
            }
            else if (menu == Keyboard)
            {
                aitem = MyMenuItem.make(indent, menu, kSz, Entity.KeyboardOff, "Keyboard Off", APP.m_Keyboard_Off);
            }
            else if (menu == TopPDF_multiPage)
            {
                // The PDF choice menu offers the whole file or the current page.
                aitem = MyMenuItem.make(indent, menu, kSz, Entity.But_Pdf, "All pages", APP.m_wholeFile);
                aitem = MyMenuItem.make(indent, menu, kSz, Entity.But_Pdf, "This page only", APP.m_pageOnly);
            }
            else if (menu == NoteShapes)
            {
                // Shape items use a copy of the standard size rectangle.
                var zdd = new MyRectangle(kSz, null);
                aitem = MyMenuItem.make(indent, menu, zdd, Entity.BrackDelete, "Delete Shape(s)", APP.m_DeleteNoteShapes);
                aitem = MyMenuItem.make(indent, menu, zdd, Entity.RectangleNote, "Rectangle", APP.m_Rectangle);
                aitem = MyMenuItem.make(indent, menu, zdd, Entity.Ellipse, "Circle/Ellipse", APP.m_Ellipse);
                aitem = MyMenuItem.make(indent, menu, zdd, Entity.LineNote, "No Arrows", APP.m_NoteLine_0);
                aitem = MyMenuItem.make(indent, menu, zdd, Entity.LineNote_ArrowStart, "w/Arrow", APP.m_NoteLine_1);
                aitem = MyMenuItem.make(indent, menu, zdd, Entity.LineNote_Arrows, "w/Arrows", APP.m_NoteLine_2);
                // Arc and bracket items are left out on phones, so there the shape menu has six
                // items.
                if (!isPhone)
                {
                    aitem = MyMenuItem.make(indent, menu, zdd, Entity.LineNote_Arc, "Arc", APP.m_NoteLine_arc1);
                    aitem = MyMenuItem.make(indent, menu, zdd, Entity.BrackTop, "Bracket Above", APP.m_BracketTop);
                    aitem = MyMenuItem.make(indent, menu, zdd, Entity.BrackBot, "Bracket Below", APP.m_BracketBot);
                }
            }
            else if (menu == RowColors)
            {
                // The three color menus use buttons at 0.75 of the normal width; each begins with
                // a title item bound to m_doNothing.
                var area = new MyRectangle(0, 0, (int)(kSz.W * 0.75f), kSz.H);
                aitem = MyMenuItem.make(indent, menu, area, Entity.Space, "Row Colors", APP.m_doNothing);
                // Enlarges the title's font by 15 percent, truncated to an int; for example, 20
                // becomes 23.
                aitem.fontSize = (int)(aitem.fontSize * 1.15f);
                aitem = MyMenuItem.make(indent, menu, area, Entity.RowColor_4, "Givens", APP.m_ColorRow_4);
                aitem = MyMenuItem.make(indent, menu, area, Entity.RowColor_3, "Problem", APP.m_ColorRow_3);
                aitem = MyMenuItem.make(indent, menu, area, Entity.RowColor_2, "Highlight", APP.m_ColorRow_2);
                aitem = MyMenuItem.make(indent, menu, area, Entity.RowColor_5, "Question", APP.m_ColorRow_5);
                aitem = MyMenuItem.make(indent, menu, area, Entity.RowColor_1, "Answer", APP.m_ColorRow_1);
            }
            else if (menu == CellColors)
            {
                var area = new MyRectangle(0, 0, (int)(kSz.W * 0.75f), kSz.H);
                aitem = MyMenuItem.make(indent, menu, area, Entity.Space, "Cell Colors", APP.m_doNothing);
                aitem.fontSize = (int)(aitem.fontSize * 1.15f);
                // "Lock Menu" is the second item in the cell color menu and sits just after its
                // title.
                aitem = MyMenuItem.make(indent, menu, area, Entity.Lock, "Lock Menu", APP.m_ColorCell_Lock);
                aitem = MyMenuItem.make(indent, menu, area, Entity.CellColor_4, "Givens", APP.m_ColorCell_4);
                aitem = MyMenuItem.make(indent, menu, area, Entity.CellColor_3, "Problem", APP.m_ColorCell_3);
                aitem = MyMenuItem.make(indent, menu, area, Entity.CellColor_2, "Highlight", APP.m_ColorCell_2);
                aitem = MyMenuItem.make(indent, menu, area, Entity.CellColor_5, "Question", APP.m_ColorCell_5);
                aitem = MyMenuItem.make(indent, menu, area, Entity.CellColor_1, "Answer", APP.m_ColorCell_1);
            }
            else if (menu == FontColors)
            {
                var area = new MyRectangle(0, 0, (int)(kSz.W * 0.75f), kSz.H);
                aitem = MyMenuItem.make(indent, menu, area, Entity.Space, "Font Colors", APP.m_doNothing);
                aitem.fontSize = (int)(aitem.fontSize * 1.15f);
                // The font color menu also has a lock item, plus a "Highlight terms" item after
                // the colors.
                aitem = MyMenuItem.make(indent, menu, area, Entity.Lock, "Lock Menu", APP.m_ColorFont_Lock);
                aitem = MyMenuItem.make(indent, menu, area, Entity.FontColor_1, "Red", APP.m_ColorFont_1);
                aitem = MyMenuItem.make(indent, menu, area, Entity.FontColor_2, "Green", APP.m_ColorFont_2);
                aitem = MyMenuItem.make(indent, menu, area, Entity.FontColor_3, "Orange", APP.m_ColorFont_3);
                aitem = MyMenuItem.make(indent, menu, area, Entity.FontColor_4, "Blue", APP.m_ColorFont_4);
                aitem = MyMenuItem.make(indent, menu, area, Entity.FontColor_def, "Default", APP.m_ColorFont_clr);
                aitem = MyMenuItem.make(indent, menu, area, Entity.Color_Highlight, "Highlight terms", APP.m_ColorHighlight);
            }
            else if (menu == TopToolTip)
            {
                var area = new MyRectangle(0, 0, (int)(kSz.W * 0.75f), kSz.H);
                // The tool-tip menu has one item that does nothing when clicked.
                aitem = MyMenuItem.make(indent, menu, area, Entity.Space, "Tool-Tip-Button", APP.m_doNothing);
            }
            // Called for each menu, including one that no branch matched and so has no items.
            MyMenuItem.CreateDiags_All(menu);
        }
        #endregion Menu make code

        #region callbacks ===================================================
        #region Menu functions
        /// <summary>
        /// Toggles the check state of the item linked to the clicked object. It returns
        /// LeaveMenus_On so the menu stays open and the new check state can be seen.
        /// </summary>
        public static eKeyBehavior Menu_CheckBox(object o)
        {
            // The argument must be a MyBase. Any other type throws on the cast.
            MyMenuItem mysender = ((MyBase)o).Get_myMenuItem();
            var zz = sprintf("{0} clicked:  ", Dynamics.NamedPtr(mysender));

            MyDebug.DPrint(sprintf("{0}      ----------------------------------------------------------------", zz));
            // Each click inverts Checked, so two clicks bring it back to where it was.
            mysender.Checked = !mysender.Checked;
            return eKeyBehavior.LeaveMenus_On;
        }
        /// <summary>
        /// Opens the clicked item's submenu next to the open menu. Its top edge lines up with the
        /// top dialog of the current top menu. It sits at the right edge of the item's parent
        /// dialog, or of the top dialog when the item has no parent. The argument must be a
        /// MyMenuItem, since it is used right after the as-cast.
        /// </summary>
        public static eKeyBehavior MenuSubMenuHandler(object o)
        {
            var indent = DebugStuff.MyDebug.GetIndent("MenuSubMenuHandler", "Menu.cs", 514);
            var sender = o as MyMenuItem;
            MyDebug.DPrint(sprintf("{0}  {1}    ----------------------------------------------------------------", indent, sender.namedPtr));
            // A disabled item only logs; no submenu opens.
            if (sender.isEnabled)
            {
                var xlist = CurrentTopMenu(indent);
                MyPoint topRight;
                int x, y;
                // With no current top menu there is no anchor to place the submenu against, so
                // nothing opens.
                if (xlist != null)
                {
                    y = xlist.MenuList_TopDialog.myY;
                    // For a nested item, the parent dialog's right edge puts the new submenu
                    // beside its own parent rather than beside the top dialog.
                    if (sender.myMenuDiag_Parent != null)
                    {
                        x = sender.myMenuDiag_Parent.myRight;
                    }
                    else
                    {
                        x = xlist.MenuList_TopDialog.myRight;
                    }
                    topRight = new MyPoint(x, y);
                    sender.SubMenuOn(indent, topRight);
                }
            }
            else
            {
                MyDebug.DPrint(sprintf("{0}  item not enabled", indent));
            }

            MyDebug.DPrint(sprintf("{0}  END ----------------------------------------------------------------", indent));
            return eKeyBehavior.LeaveMenus_On;
        }
        /// <summary>
        /// Opens the clicked item's submenu at the left edge of the screen, just below the editor's
        /// header panel. The argument must be a MyMenuItem, as it is used right after the as-cast.
        /// </summary>
        public static eKeyBehavior MenuHandler_Edit(object o)
        {
            var indent = DebugStuff.MyDebug.GetIndent("MenuHandler_Edit", "Menu.cs", 495);
            var sender = o as MyMenuItem;
            MyDebug.DPrint(sprintf("{0}  {1}    ----------------------------------------------------------------", indent, sender.namedPtr));
            if (sender.isEnabled)
            {
                // The item's DynamicMenuInit runs before the submenu opens, so the contents can be
                // updated first; it is skipped when unset.
                sender.DynamicMenuInit?.Invoke();
                var xx = MyForms.getForm(MyForms.eForms.eForm_Editor);
                int vX = 0; int vY = 0;
                // Without an editor form the position stays (0, 0), the top-left corner.
                if (xx != null)
                {
                    vY = xx._myHeaderPnl.myBot;
                }

                var topLeft = new MyPoint(vX, vY);
                sender.SubMenuOn(indent, topLeft);
                // After opening, the topmost form is dumped to the debug output.
                MyForms.DumpForm(indent, MyForms.getTopInstance(indent));

            }
            else
            {
                MyDebug.DPrint(sprintf("{0}  item not enabled", indent));
            }

            MyDebug.DPrint(sprintf("{0}  END ----------------------------------------------------------------", indent));
            return eKeyBehavior.LeaveMenus_On;
        }
        #endregion Menu functions

        #endregion callbacks ===================================================

        /// <summary>
        /// Backing field for the list of open dialog windows, created on first use.
        /// </summary>
        private static MyLinkedList<MyDiagWinBase> __myOpenDiagWin = null;
        public static MyLinkedList<MyDiagWinBase> myOpenDiagWin
        {
            get
            {
                // Because the list is created on the first read, callers of myOpenDiagWin never
                // get null.
                if (__myOpenDiagWin == null) { __myOpenDiagWin = new MyLinkedList<MyDiagWinBase>(""); }
                return __myOpenDiagWin;
            }
        }

        /// <summary>
        /// Queues a zoom-in request with addMyToDo instead of zooming inside the handler, then
        /// closes the menus.
        /// </summary>
        public static eKeyBehavior m_ZoomIn(object o)
        {
            DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} clicked ", MyDebug.GetIndent("m_ZoomIn", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\aProj\\Menu\\MainMenu.cs", 639)), false, "m_ZoomIn", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\aProj\\Menu\\MainMenu.cs", 639, false);
            addMyToDo(MyDebug.GetIndent("m_ZoomIn", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\aProj\\Menu\\MainMenu.cs", 639), eToDo.eZoomIn);
            return eKeyBehavior.Menus_Off;
        }
        /// <summary>
        /// Queues a zoom-out request in the same way as m_ZoomIn, then closes the menus.
        /// </summary>
        public static eKeyBehavior m_ZoomOut(object o)
        {
            DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} clicked ", MyDebug.GetIndent("m_ZoomOut", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\aProj\\Menu\\MainMenu.cs", 640)), false, "m_ZoomOut", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\aProj\\Menu\\MainMenu.cs", 640, false);
            addMyToDo(MyDebug.GetIndent("m_ZoomOut", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\aProj\\Menu\\MainMenu.cs", 640), eToDo.eZoomOut);
            return eKeyBehavior.Menus_Off;
        }

        #endregion menus
    }
}
