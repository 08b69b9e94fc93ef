using System;

namespace FenvaTra
{
    public static partial class APP
    {
        /// <summary>
        /// Both stay 0 until GetDeviceAndBuildData copies in the monitor size reported by
        /// Orientation_isPortrait.
        /// </summary>
        public static int Monitor_Width = 0, Monitor_Height = 0;
        /// <summary>
        /// Debug printing is switched on for the length of the call and then put back as it was.
        /// Any exception raised inside the try is reported through DPrint_Output and is not passed
        /// on, so startup goes on even when device details cannot be read; fields assigned before
        /// the failing step keep their new values.
        /// </summary>
        public static void GetDeviceAndBuildData()
        {
            // Enable_DebugDPrints returns the earlier setting, which is kept here so
            // Restore_DebugDPrints can put it back after the try/catch.
            bool oldVal = DebugStuff.MyDebug.Enable_DebugDPrints("");
            try
            {
                // Only the window and monitor sizes from the out parameters are used below; the
                // last out value is discarded.
                bool b_temp = Orientation_isPortrait(out int win_w, out int win_h, out int mon_w, out int mon_h, out float _);
                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("=============================================================================================================================="));
                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("=============================================================================================================================="));

                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("Raw monitor_w:                          {0}", mon_w));
                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("Raw monitor_h:                          {0}", mon_h));

                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("=============================================================================================================================="));
                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("=============================================================================================================================="));
                // The raw monitor size is kept in the static fields, so later code and the
                // orientation line below read it from there.
                Monitor_Width = mon_w;
                Monitor_Height = mon_h;

                IDeviceInfo current = CrossDeviceInfo.Current;
                // Ten identical banner lines are printed so the small-device or tablet
                // classification stands out in a long log.
                if (isSmallDevice())
                {
                    for (int i = 0; i < 10; i++)
                    {
                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("========== Small Device ================="));
                    }
                }
                else
                {
                    for (int i = 0; i < 10; i++)
                    {
                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("========== Tablet Device ================="));
                    }
                }

                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("=============================================================================================================================="));
                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("=============================================================================================================================="));
                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("=============================================================================================================================="));

                // The ?. access prints an empty value when CrossDeviceInfo.Current is null.
                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("CrossDeviceInfo.Current.Id              {0}    ", CrossDeviceInfo.Current?.Id));
                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("CrossDeviceInfo.Current.Model           {0}    ", CrossDeviceInfo.Current?.Model));
                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("CrossDeviceInfo.Current.Manufacturer    {0}    ", CrossDeviceInfo.Current?.Manufacturer));
                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("CrossDeviceInfo.Current.DeviceName      {0}    ", CrossDeviceInfo.Current?.DeviceName));
                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("CrossDeviceInfo.Current.Version         {0}    ", CrossDeviceInfo.Current?.Version));
                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("CrossDeviceInfo.Current.VersionNumber   {0}    ", CrossDeviceInfo.Current?.VersionNumber));
                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("CrossDeviceInfo.Current.AppVersion      {0}    ", CrossDeviceInfo.Current?.AppVersion));
                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("CrossDeviceInfo.Current.AppBuild        {0}    ", CrossDeviceInfo.Current?.AppBuild));
                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("CrossDeviceInfo.Current.Platform        {0}    ", CrossDeviceInfo.Current?.Platform));
                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("CrossDeviceInfo.Current.Idiom           {0}    ", CrossDeviceInfo.Current?.Idiom));
                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("CrossDeviceInfo.Current.IsDevice        {0}    ", CrossDeviceInfo.Current?.IsDevice));
                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("CrossDeviceInfo.Current.HasNotch        {0}    ", CrossDeviceInfo.Current?.HasNotch));
                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("CrossDeviceInfo.Current.NotchSize       {0}    ", CrossDeviceInfo.Current?.NotchSize));
                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("CrossDeviceInfo.Current.SwipeBarSize    {0}    ", CrossDeviceInfo.Current?.SwipeBarSize));
                // String concatenation treats null as empty, so a null Current gives " -- Ver: "
                // here. The next line reads Current without ?. and throws in that case, which
                // jumps to the catch and skips the rest of the log.
                CurrentDevice = CrossDeviceInfo.Current?.Manufacturer + " -- Ver: " + CrossDeviceInfo.Current?.Version;
                int k = CrossDeviceInfo.Current.NotchSize;

                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("CrossDeviceInfo.Current.CanPinch        {0}    ", CrossDeviceInfo.Current?.CanPinch));
                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("CrossDeviceInfo.Current.CanSwipe        {0}    ", CrossDeviceInfo.Current?.CanSwipe));

                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("=============================================================================================================================="));
                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("=============================================================================================================================="));

                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("Screen Size:             {0}:{1}", Monitor_Width, Monitor_Height));
                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("Window Size:             {0}:{1}", win_w, win_h));
                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("DensityFactor:           {0}", DebugStuff.Global.DensityFactor));
                // Orientation comes from the stored monitor size. For example, 1080 by 1920 prints
                // Portrait. Equal width and height print Landscape because the test is strictly
                // less-than.
                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("Current rotation:        {0}", Monitor_Width < Monitor_Height ? "Portrait" : "Landscape"));
                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("=============================================================================================================================="));
                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("=============================================================================================================================="));

                // Remove(0, 4) drops the first four characters of compiledTime. A shorter string
                // throws ArgumentOutOfRangeException, which the catch below reports.
                string s = "Rev: " + MyForms.Form_About.Rev_and_Build + "  " + compiledTime.Remove(0, 4);
                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}", s));
                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("=============================================================================================================================="));
                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("=============================================================================================================================="));
            }
            catch (Exception ex)
            {
                // Errors go to DPrint_Output and not DPrint, so they are written whatever the
                // DPrint setting is.
                DebugStuff.MyDebug.DPrint_Output("------------------- Error ------------- 6.4 -------");
                DebugStuff.MyDebug.DPrint_Output("------------------- Error ------------- 6.4 ------- " + ex.Message);
                DebugStuff.MyDebug.DPrint_Output("------------------- Error ------------- 6.4 ------- " + ex.StackTrace);
            }
            // Runs after the try completes and after the catch handles an exception, because the
            // catch does not rethrow.
            DebugStuff.MyDebug.Restore_DebugDPrints("",oldVal);
        }

        //==========================================================================================
        //==========================================================================================
        //==========================================================================================
        #region clearWhiteSpace

        public static string clearWhiteSpace(string s)
        {
            // Input rejected by isValid is returned as it came in, with no change.
            if (isValid(s) == false)
            {
                return s;
            }

            // Every newline, carriage return, space and tab is removed, including those in the
            // middle. For example, " a b\r\n" becomes "ab". Other whitespace characters are left
            // in place.
            string t = s;
            t = t.Replace("\n", "");
            t = t.Replace("\r", "");
            t = t.Replace(" ", "");
            t = t.Replace("\t", "");
            return t;
        }
        /// <summary>
        /// Newlines and carriage returns are removed everywhere in the string, not just at the
        /// start. Only spaces and tabs are trimmed from the front, and trailing spaces are kept.
        /// </summary>
        public static string clearLeadingWhiteSpace(string s)
        {
            if (isValid(s) == false)
            {
                return s;
            }

            string t = s.Replace("\n", "");
            t = t.Replace("\r", "");
            // Spaces are trimmed before tabs, so mixed runs are not fully cleared. For example, "
            // \t x" loses its first space, then the tab, and still starts with " x".
            t = t.TrimStart(' ');
            t = t.TrimStart('\t');
            return t;
        }
        #endregion

        #region 5 sizing
        //==========================================================================================
        //==========================================================================================
        //==========================================================================================

        #region 5.9 Locations

        #region TopLeft_EditorWindow TopRight_EditorWindow TopCenter_EditorWindow 
        public static MyPoint TopLeft_EditorWindow
        {
            get
            {
                // A new point at the origin is created on each read, so callers can change it
                // without affecting anyone else.
                return new MyPoint(0, 0);
            }
        }
        #endregion
        #endregion

        #endregion

        #region Page Related

        #region GoToPage
        #region 3 Pages
        #region 3.1 GetPage
        /// <summary>
        /// GetPage uses this when no index is passed. It is separate from CurrentPageIdx, and
        /// nothing in this file changes it.
        /// </summary>
        public static int CurrentLoaded_PageIdx = 0;
        /// <summary>
        /// Passing -1, the default, returns the currently loaded page. Any other value is checked
        /// with DoAssert only against the upper bound, so negative values other than -1 go straight
        /// to AtIndex.
        /// </summary>
        public static MyView_Stk_Page GetPage(int which = -1)
        {
            MyView_Stk_Page a = null;
            if (which == -1)
            {
                a = MainPageList.AtIndex(CurrentLoaded_PageIdx);
            }
            else
            {
                DebugStuff.MyDebug.DoAssert(which < MainPageList.Count, "Page number too high: " + which);
                a = MainPageList.AtIndex(which);
            }
            return a;
        }
        #endregion 3.1 GetPage

        #region 3.2 CreateNewPage

        /// <summary>
        /// Creates a new main page and adds it to the page list.
        /// </summary>
        /// 
        public static void CreateNewPage()
        {
            // The new page stacks its children vertically from the top, aligned left and top, and
            // starts with an empty rectangle.
            MyView_Stk_Page temp = new MyView_Stk_Page("", "MainPage", new MyRectangle(), true, eStkDir.Vert_TopDown, eHorzAlign.Left, eVertAlign.Top);
            DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("Adding page: {0}", Dynamics.NamedPtr(temp)));
            // The page is appended at the end, so its index is Count - 1 right after this call,
            // and that index can be passed to GetPage.
            MainPageList.Add(temp);
        }
        #endregion 3.2 CreateNewPage
        #endregion Pages

        #endregion GoToPage
        #endregion Page Related

        //===========================================================================================
        //===========================================================================================
        // ********************************************************************
        #region 6.1 isCursorEnabled
        static get_set<bool> this___isCursorEnabled;
        /// <summary>
        /// The wrapper is built on first access, so reads and sets work regardless of static
        /// initialisation order.
        /// </summary>
        private static get_set<bool> ___isCursorEnabled
        {
            get
            {
                if (this___isCursorEnabled == null)
                {
                    this___isCursorEnabled = new get_set<bool>(false);
                }
                return this___isCursorEnabled;
            }
        }
        public static bool isCursorEnabled
        {
            get
            {
                return ___isCursorEnabled.get;
            }
        }
        /// <summary>
        /// The indent string and value are passed to the wrapper's set, and its result is returned
        /// to the caller.
        /// </summary>
        public static bool setisCursorEnabled(string indent, bool t)
        {
            return ___isCursorEnabled.set(indent, t);
        }
        #endregion

        #region 6.2 isCursorOn
        static get_set<bool> this___isCursorOn;
        private static get_set<bool> ___isCursorOn
        {
            get
            {
                if (this___isCursorOn == null)
                {
                    // Built with get_set<bool>.kDontDebugThis, unlike the cursor-enabled flag,
                    // which is built with false.
                    this___isCursorOn = new get_set<bool>(get_set<bool>.kDontDebugThis);
                }
                return this___isCursorOn;
            }
        }
        public static bool isCursorOn
        {
            get
            {
                return ___isCursorOn.get;
            }
        }
        public static bool setisCursorOn(string indent, bool t)
        {
            return ___isCursorOn.set(indent, t);
        }
        #endregion

        #region Initialized
        static get_set<bool> this___Initialized;
        /// 
        /// <summary>
        /// Initialized has only been through something within Application->OnCreate. Do not use All Frames.
        /// </summary>
        /// 
        private static get_set<bool> ___Initialized
        {
            get
            {
                if (this___Initialized == null)
                {
                    // Uses the parameterless get_set constructor, as AfterDoneWithInitialization
                    // does.
                    this___Initialized = new get_set<bool>();
                }
                return this___Initialized;
            }
        }
        public static bool Initialized
        {
            get
            {
                return ___Initialized.get;
            }
        }
        /// <summary>
        /// Writes go only through this method, since the public Initialized property has only a
        /// getter.
        /// </summary>
        public static bool setInitialized(string indent, bool t)
        {
            return ___Initialized.set(indent, t);
        }
        #endregion

        #region AfterDoneWithInitialization
        static get_set<bool> this___AfterDoneWithInitialization;
        /// <summary>
        /// Completely Initialized. Can be used with both single and MainFrame.
        /// Is only set
        ///   --in MyForms.DoOpenNewForm after MainFrame.Load which
        /// is after all frameworks are setup
        /// </summary>
        /// 
        private static get_set<bool> ___AfterDoneWithInitialization
        {
            get
            {
                if (this___AfterDoneWithInitialization == null)
                {
                    this___AfterDoneWithInitialization = new get_set<bool>();
                }
                return this___AfterDoneWithInitialization;
            }
        }
        public static bool AfterDoneWithInitialization
        {
            get
            {
                return ___AfterDoneWithInitialization.get;
            }
        }
        public static bool setAfterDoneWithInitialization(string indent, bool t)
        {
            return ___AfterDoneWithInitialization.set(indent, t);
        }
        #endregion
        #region MyCurrentWindowSize
        /// <summary>
        /// Stays null until the first read or set.
        /// </summary>
        private static MySize ___MyCurrentWindowSize = null;
        /// <summary>
        /// The getter never returns null: a null backing field is replaced with a new MySize on
        /// read. The setter stores null as given, and the next read replaces it.
        /// </summary>
        public static MySize MyCurrentWindowSize
        {
            get
            {
                if (___MyCurrentWindowSize == null)
                {
                    ___MyCurrentWindowSize = new MySize();
                }
                return ___MyCurrentWindowSize;
            }
            set
            {
                ___MyCurrentWindowSize = value;
            }
        }
        /// <summary>
        /// A null argument is replaced with an empty MySize before it is logged and stored. The
        /// size is logged both with its caller information and to the output log.
        /// </summary>
        public static void setMyCurrentWindowSize(string indent, MySize t)
        {
            if (t == null)
            {
                t = new MySize();
            }
            DebugStuff.MyDebug.DPrint_whereFrom(DebugStuff.Global.sprintf("{0} setMyCurrentWindowSize: {1} ", indent, t?.ToString()));
            DebugStuff.MyDebug.DPrint_Output(DebugStuff.Global.sprintf("{0} setMyCurrentWindowSize: {1} ", indent, t?.ToString()));
            MyCurrentWindowSize = t;
        }
        #endregion

        //==========================================================================================
        //==========================================================================================
        #region 6.1 LoadPhysViews
        public static void LoadPhysViews(string indent, MyView_Stk _VS_, MyView_Stk view_to_add = null)
        {
            // The log reads TopLevel_VS.ChildList().Count, so TopLevel_VS must already be set, as
            // SetMainPage does, or this call throws. view_to_add is only printed.
            DebugStuff.MyDebug.DPrint_whereFrom(DebugStuff.Global.sprintf("{0} LoadPhysViews: {1}  <<<<  {2}      {3}   child.count: {4}", 
                indent, 
                Dynamics.NamedPtr(_VS_),
                Dynamics.NamedPtr(view_to_add),
                Dynamics.NamedPtr(TopLevel_VS),
                TopLevel_VS.ChildList().Count));
            // The refresh runs on the given stack alone, with null and false passed through to
            // DoSyncRefreshAdd.
            _VS_.DoSyncRefreshAdd(indent, null, false);
        }
        #endregion
        //==========================================================================================
        // Current Page Being Displayed

        #region 6.2 Page Control
        #region CurrentPageIdx
        private static int ___CurrentPageIdx = 0;
        /// <summary>
        /// There is no range check, so any int is stored. The setter logs the page's derived name
        /// before and after the change.
        /// </summary>
        public static int CurrentPageIdx
        {
            get
            {
                return ___CurrentPageIdx;
            }
            set
            {
                // The old name has to be read before the assignment, because CurrentPage_NamedPtr
                // is derived from the index. For example, moving from 0 to 2 prints "Setting
                // Current_Page_2 prev Current_Page_0".
                string prev = CurrentPage_NamedPtr;
                ___CurrentPageIdx = value;
                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("Setting {0}      prev {1}", CurrentPage_NamedPtr, prev));
            }
        }
        public static string CurrentPage_NamedPtr
        {
            get
            {
                // The name is built from the index on each read and is not stored.
                return "Current_Page_" + CurrentPageIdx;
            }
        }
        #endregion
        #endregion

        //==========================================================================================
        //==========================================================================================
        #region 6.3 SetMainPage
        public static MyView_Stk_Page TopLevel_VS = null;
        /// <summary>
        /// The page is only recorded in TopLevel_VS. What goes into the window's Controls is the
        /// single shared static physical view, which is then made visible. where_from only shows up
        /// in the log.
        /// </summary>
        public static void SetMainPage(MyView_Stk_Page page, int where_from)
        {
            TopLevel_VS = page;
            DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("where_from {0}     TopLevel_VS:  {1}", where_from, Dynamics.NamedPtr_rect(TopLevel_VS)));
            _myMainWindow.Controls.Add(MyView_Stk_Page.__THE_ONLY_PHYS_VIEW__);
            MyView_Stk_Page.__THE_ONLY_PHYS_VIEW__.Visible = true;
        }
        #endregion 6.3 SetMainPage

        #region 6.4 DumpMainPage
        /// <summary>
        /// Reads Controls[0], so the main window must already hold at least one control, for
        /// example after SetMainPage.
        /// </summary>
        public static void DumpMainPage()
        {
            DebugStuff.MyDebug.DPrint_whereFrom(DebugStuff.Global.sprintf("Count: {0}    TopLevel_VS:  {1}       _myMainWindow.Content {2}", 
                _myMainWindow.Controls.Count, 
                Dynamics.NamedPtr(_myMainWindow.Controls[0]), 
                Dynamics.NamedPtr(_myMainWindow.Controls[0])));
        }
        #endregion 6.4


        //==========================================================================================
        #region 7.11.2 Set
        /// <summary>
        /// Gets or sets the current page index.
        /// </summary>
        /// <value>The CurrentPage Idx.</value>
        /// CurrentPageIdx = CurrentLoaded_PageIdx
        /// 
        /// CurrentPageIdx set in  SetPageIdx
        /// 
        #region Ver1:  page load and display
        #region Set_CurPageIdx_Loading
        public static int Set_CurPageIdx_Loading(string indent, int which_page)
        {
            // Returns the index that was current before the change, so the caller can switch back.
            // The page is not displayed here.
            int ret_val = CurrentPageIdx;
            CurrentPageIdx = which_page;
            DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}Load page-{1}     NOT displayed here", indent, CurrentPageIdx));

            return ret_val;
        }
        #endregion
        /// <summary>
        /// This gets called after the foreground and background menu items are setup
        /// </summary>
        public static void LoadBars_sv(int which_page)
        {
            string indent = DebugStuff.MyDebug.GetIndent("LoadBars_sv");
            int cur_page_to_restore;
            // -1 keeps the current page. In both branches cur_page_to_restore ends up holding the
            // index that was current before this call.
            if (which_page != -1)
            {
                cur_page_to_restore = Set_CurPageIdx_Loading(indent, which_page);
            }
            else
            {
                cur_page_to_restore = CurrentPageIdx;
            }

            // Sets up the user-space stack with no border, not drawn on top, and the default
            // dialog background color, then calls setIsStretched_h.
            UserSpace_VS.setBorderType(eBorderType.none);
            UserSpace_VS.drawOnTop = false;
            UserSpace_VS._myBackgroundColor = SysConst.kDef_Dialog_BackColor;
            UserSpace_VS.setIsStretched_h();
        }

        /// <summary>
        /// Turns off messages on all forms, then opens the home form. If home is already on top, it
        /// is closed first (with true) so it is opened again rather than left as it is. After that,
        /// the last context is saved or created.
        /// </summary>
        public static void HomePage_On(string indent)
         {
            DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} going to home page", indent));
            MyForms.TurnMsgs_Off_allForms(indent);

            MyForms.eForms idx = MyForms.getTop(indent);
            if (idx == MyForms.eForms.eForm_Home)
            {
                MyForms.CloseForm(indent, MyForms.eForms.eForm_Home, true);
            }
            // Current_myHomePage is set to the single Form_Home instance before it is opened, so
            // later code that reads it sees the shown form.
            Current_myHomePage = MyForms.Form_Home._this_;
            MyForms.OpenForm(indent, Current_myHomePage);
            MyCntx.SaveOrCreate_LastCntx(indent);
        }
        public static MyForms.Form_Monitor Current_MonitorPage = null;
        /// <summary>
        /// Does the same as HomePage_On for the monitor form: turns off messages, closes the form
        /// if it is on top, and reopens it. It does not save the context afterwards.
        /// </summary>
        public static void Monitor_On(string indent)
        {
            DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} going to Monitor page", indent));
            MyForms.TurnMsgs_Off_allForms(indent);

            MyForms.eForms idx = MyForms.getTop(indent);

            if (idx == MyForms.eForms.eForm_Monitor)
            {
                MyForms.CloseForm(indent, MyForms.eForms.eForm_Monitor, true);
            }

            // The single Form_Monitor instance is recorded before it opens, so Current_MonitorPage
            // points at the shown form.
            Current_MonitorPage = MyForms.Form_Monitor._this_;
            MyForms.OpenForm(indent, Current_MonitorPage);
            
        }


        /// <summary>
        /// Nothing happens when lb is null or has no view stack (Get_myView_Stk(false)). Otherwise
        /// the stack's bitmap is refreshed, if it has one. Keyboards return right after the
        /// refresh, and other views log a second debug line first.
        /// </summary>
        public static void RefreshMe(string indent, MyBase lb, bool cursorBlink = false, bool fforce = false, bool background = false)
        {
            if (lb != null)
            {
                MyView_Stk lb_VS = lb.Get_myView_Stk(false);
                if (lb_VS != null)
                {
                    if (Debug_Refresh)
                    {
                        DebugStuff.MyDebug.DPrint_whereFrom(DebugStuff.Global.sprintf("{0}{1}  {2}", indent, Dynamics.NamedPtr(lb), Dynamics.NamedPtr(lb_VS)));
                    }
                    // Keyboards skip the second debug print but get the same bitmap refresh as
                    // other views.
                    if (lb is MyKeyboard)
                    {
                        lb_VS.myControl_BitMap?.refreshMe_BM(indent);
                        return;
                    }
                    if (Debug_Refresh)
                    {
                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}  {2}", indent, Dynamics.NamedPtr(lb), Dynamics.NamedPtr(lb_VS)));
                    }
                    {
                        MyView_Stk lb_s = lb_VS;
                        lb_VS.myControl_BitMap?.refreshMe_BM(indent);
                    }
                }
            }
        }

        #region 3 Attrs

        /// <summary>
        /// center, vert and color each build their attribute string on first read and return the
        /// cached string after that.
        /// </summary>
        private static string center
        {
            get
            {
                if (___center == null)
                {
                    ___center = MyAttrs.attr___my_justify(eHorzAlign.Center);
                }
                return ___center;
            }
        }

        private static string vert
        {
            get
            {
                if (___vert == null)
                {
                    ___vert = MyAttrs.attr___my_stk_vert(true);
                }
                return ___vert;
            }
        }
        private static string color
        {
            get
            {
                if (___color == null)
                {
                    ___color = MyAttrs.attr___my_inserted(true, "");
                }
                return ___color;
            }
        }
        #endregion

        #region 4 ToDo FIFO

        #region 4.1 SetButton_Connected SetButton_Disconnected
        /// <summary>
        /// Removes queued eSetButton_Connected entries whose _myB is true, then queues a fresh one
        /// with true. The FIFO then keeps one pending connected state in place of an old one.
        /// Entries carrying false are left for SetButton_Disconnected to handle.
        /// </summary>
        public static void SetButton_Connected(string indent)
        {
            for (int i = 0; i < ToDoSync_FIFO.Count; ++i)           // can only remove using index
            {
                MyToDo temp = ToDoSync_FIFO.AtIndex(i);
                if (temp != null)
                {
                    if (temp._myToDo == eToDo.eSetButton_Connected)
                    {                                               // remove entry to free it
                        if (temp._myB)
                        {
                            DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}eToDo.SetButton_Connected false  XXXXXXXXX Removed", indent));
                            // After RemoveAt(i), later entries shift down by one while i still
                            // advances, so the entry that moves into slot i is not checked on this
                            // pass.
                            ToDoSync_FIFO.RemoveAt(i);
                        }
                    }
                }
            }

            // Connected and disconnected share the eSetButton_Connected kind, and the bool given
            // here is what tells them apart.
            addMyToDo(indent, eToDo.eSetButton_Connected, null, true);
        }
        /// <summary>
        /// Mirrors SetButton_Connected for the false state. It removes queued eSetButton_Connected
        /// entries with _myB false, then queues one with false.
        /// </summary>
        public static void SetButton_Disconnected(string indent)
        {
            MyToDo[] tempList = ToDoSync_FIFO.ToArray();
            foreach (var element in tempList)
            {
                if (element != null)
                {
                    if (element._myToDo == eToDo.eSetButton_Connected)
                    {                                               // remove entry to free it
                        if (element._myB == false)
                        {
                            DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}eToDo.SetButton_Disconnected false  XXXXXXXXX Removedd", indent));
                            ToDoSync_FIFO.Remove(element);
                        }
                    }
                }
            }

            // Queued with false, which marks the disconnected state within the same
            // eSetButton_Connected kind.
            addMyToDo(indent, eToDo.eSetButton_Connected, null,false);
        }
        #endregion
        #endregion
        #endregion
        #endregion
    }
}
