/*
 * Holds the program-wide settings and platform queries that the rest of the app reads through
 * static members of APP. Product switches and debug flags are read-only properties; most debug
 * flags pass their raw value through debugBool, so the single kALL_DEBUG_OFF switch can force them
 * all to false. The platform section answers which OS and device type is running, partly from
 * fixed per-platform values and partly from CrossDeviceInfo.Current. Device-layout helpers combine
 * those answers with orientation data that is cached and refreshed at most every few seconds. A
 * few lazily created shared objects (the pressed list, the page list and the user-space view
 * stack) are also kept here and handed out to callers.
 */
using FenvaTra;
using System;
using System.Diagnostics;

#region Namespace_EqE

namespace FenvaTra
{
    public static partial class APP
    {
        public static void DumpLists(string indent, MyLinkedList<MyLinkedList<MyBase>> lists)
        {
        }

        public static void DumpList(string indent, MyLinkedList<MyBase> list)
        {
        }


        #region Condtituional Defines, Mods, Product, etc.

        //
        //  Product Specific Features
        //

        public static string kWindowTitle
        {
            get { return ""; }
        }

        public static string kTMATitle
        {
            get
            {
                return "CalriZa";
            }
        }

        public static bool CompressAllFiles
        {
            get { return true; }
        }

        public static bool AutoSaveEnabled
        {
            get { return true; }
        }

        public static bool Doing_InsertedColor_onPaste
        {
            get { return false; }
        }

        /// <summary>
        /// Computes the page on every read by delegating to getTopmostMyPage, so the result follows
        /// whatever page is on top at call time.
        /// </summary>
        public static MyPage CurrentActivePage
        {
            get
            {
                MyPage p = getTopmostMyPage();

                return p;
            }
        }

        /// <summary>
        /// Builds a short platform tag by testing the platform checks in a fixed order and taking
        /// the first that is true. With the values shown, isCrm, isDrd and isLnx are false and
        /// isWin is true, so the result is "rWin". The MAC branch adds a one-letter hardware
        /// suffix; if no check is true, the empty initial value is returned.
        /// </summary>
        public static string kPlatform_small
        {
            get
            {
                string ret = "";
                if (isCrm)
                    ret = "rCrm";
                else if (isDrd)
                    ret = "rDrd";
                else if (isLnx)
                    ret = "rLnx";
                else if (isWin)
                    ret = "rWin";
                else if (isIOS)
                    ret = "rIOS";
                else if (isMAC)
                {
                    // The architecture check runs once per process; later reads reuse hw_platform
                    // because do_hw_platform_once is cleared below.
                    if (do_hw_platform_once)
                    {
                        // Only Arm64 and X64 set a suffix; on any other architecture hw_platform
                        // keeps whatever value it already had.
                        if (System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture
                            == System.Runtime.InteropServices.Architecture.Arm64)
                        { hw_platform = "a"; }

                        if (System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture
                            == System.Runtime.InteropServices.Architecture.X64)
                        { hw_platform = "i"; }

                        do_hw_platform_once = false;
                    }

                    ret = "rMAC" + hw_platform;
                }
                return ret;
            }
        }

        /// <summary>
        /// Grants the super-admin status only to an exact match against a fixed set of three
        /// account names.
        /// </summary>
        public static bool isSuperAdminAccount
        {
            get
            {
                bool ret;
                // A user name that fails isValid returns false before the comparisons, so Equals
                // is never called on it.
                if (!isValid(MyCntx.Current_Login.UserName))
                    return false;

                // string.Equals here is an ordinal, case-sensitive comparison, so a name that
                // differs only in letter case does not match.
                ret = MyCntx.Current_Login.UserName.Equals("superadmin.one@mail.example") ||
                       MyCntx.Current_Login.UserName.Equals("superadmin.two@mail.example") ||
                       MyCntx.Current_Login.UserName.Equals("TMA");

                return ret;
            }
        }

        /// <summary>
        /// Builds a new fixed calendar date at midnight on each read; the DateTime has Kind
        /// Unspecified, so any comparison against it is made without time-zone conversion.
        /// </summary>
        public static DateTime kFreeAcctForeverIfBefore
        {
            get
            {
                DateTime time1 = new DateTime(2025, 11, 15);

                return time1;
            }
        }

        #endregion

        #region Debug Flags and macro wrappers

        #region Debug, DebugW, Debug_Forced, DebugW_Forced

        /// <summary>
        /// Shared "off" value for the debug flags below; changing it would switch on every flag
        /// that uses F as its default.
        /// </summary>
        private static bool F
        {
            get { return false; }
        }

        #endregion

        #region Rarely Used Debugging Flags

        /*********************** Default Current Value *******/

        public static bool Use_MultipleSelectionAreas
        {
            // Returns F directly rather than through debugBool, so kALL_DEBUG_OFF has no effect on
            // this value.
            get { return F; }
        }

        static private bool Debug_SelfAnnotateEnabled
        {
            get { return F; }
        }

        /*********************** Functions *******************/

        private static bool debugBool(bool b)
        {
            bool ret;

            if (kALL_DEBUG_OFF)
                return false;

            ret = b;

            return ret;
        }

        // Phone Simulation Mode
        public static bool Debug_is_NOT_Phone
        {
            get { return debugBool(F); }
        }
        // Phone Simulation Mode
        public static bool Debug_isPhone
        {
            get { return debugBool(F); }
        }

        public static bool DumpForm_Sorted
        {
            get { return debugBool(true); }
        }


        public static bool draw_every_box_node
        {
            get { return debugBool(F); }
        }

        public static bool draw_every_box
        {
            // Reads the backing flag ___draw_every_box, so this can change at run time, unlike the
            // flags that pass F or true.
            get { return debugBool(___draw_every_box); }
        }

        public static MyColor nodeBoxColor
        {
            get { return MyColors.Red; }
        }

        public static MyColor stackBoxColor
        {
            get { return MyColors.Blue; }
        }

        /*********************** Current State ***************/

        //
        // Defaults and overridden through menu and Current_Values
        //
        public static bool Debug_DrawInNodeClip
        {
            get { return debugBool(F); }
        }

        public static bool Debug_PerformanceTesting
        {
            get { return debugBool(F); }
        }

        public static bool Debug_NoteShapes
        {
            get { return debugBool(___Debug_NoteShapes); }
        }

        public static bool Debug_Remove
        {
            get { return debugBool(F); }
        }

        public static bool Debug_AddChild
        {
            get { return debugBool(___Debug_AddChild); }
        }

        public static bool Debug_Sequences
        {
            get { return debugBool(F); }
        }

        public static bool Debug_AddChild_nodes
        {
            get { return debugBool(F); }
        }
        
        public static bool Debug_ShowHashCode
        {
            get { return debugBool(F); }
        }

        public static bool ShowTraceLineNumber
        {
            get { return debugBool(F); }
        }

        public static bool Debug_Controls
        {
            get { return debugBool(F); }
        }

        /*********************** Editor Overides for Debug Stuff ********/

        public static bool Debug_Deleted
        {
            get { return debugBool(F); }
        }

        public static bool Debug_Selection
        {
            get { return debugBool(F); }
        }

        public static bool Debug_Undo
        {
            get { return debugBool(F); }
        }

        public static bool Debug_WordWrap
        {
            get { return debugBool(F); }
        }

        public static bool Debug_WordWrap_1
        {
            get { return debugBool(F); }
        }

        public static bool Debug_InsertAt
        {
            get { return debugBool(F); }
        }

        //*********************  Functions  ****************

        public static bool Debug_Math
        {
            get { return debugBool(F); }
        }

        /*********************  Math Cursor  ***************/

        public static bool Debug_Cursor
        {
            get { return debugBool(___Debug_Cursor); }
        }

        public static bool Debug_CursorBlink
        {
            get { return debugBool(___Debug_CursorBlink); }
        }

        public static bool Debug_test
        {
            get { return debugBool(F); }
        }

        public static bool Debug_CursorNext
        {
            get { return debugBool(___Debug_CursorNext); }
        }

        public static bool Debug_SkipVerify
        {
            get { return debugBool(true); }
        }

        public static bool Debug_EditorCalcs
        {
            get { return debugBool(F); }
        }

        /// <summary>
        /// The four-underscore backing names here differ from the three-underscore names used
        /// elsewhere; they are separate members.
        /// </summary>
        public static bool Debug_fromXml
        {
            get { return debugBool(____Debug_fromXml); }
        }

        public static bool Debug_getXml
        {
            get { return debugBool(____Debug_getXml); }
        }

        public static bool Debug_Dump_Nodes
        {
            get { return debugBool(___Debug_Dump_Nodes); }
        }

        public static bool Debug_Dump_GB_Rz_Bars
        {
            get { return debugBool(___Debug_Dump_GB_Rz_Bars); }
        }

        /*********************** Size and Transform **********/

        public static bool ___Debug_Allow_DebugCalcs
        {
            get { return ______Debug_Allow_DebugCalcs; }
            set { ______Debug_Allow_DebugCalcs = value; }
        }
        public static bool Debug_Allow_DebugCalcs
        {
            get { return debugBool(___Debug_Allow_DebugCalcs); }
        }

        public static bool Debug_doCalcSizeLayout_whereFrom
        {
            get { return debugBool(___Debug_doCalcSizeLayout_whereFrom); }
        }

        public static bool Debug_Allow_DebugCalcs_Override
        {
            get { return debugBool(___Debug_Allow_DebugCalcs_Override); }
        }

        /// <summary>
        /// The argument is not read; every caller gets the same answer from ___Debug_ShowLoc.
        /// </summary>
        public static bool Debug_ShowLoc(object _this_)
        {
            return debugBool(___Debug_ShowLoc);
        }

        public static bool Debug_ShowLoc_Forms
        {
            get { return debugBool(F); }
        }

        public static bool Debug_ShowSize_Forms
        {
            get { return debugBool(___Debug_ShowSetSizeForms); }
        }

        public static bool Debug_ShowSetSize_w_nodes
        {
            get { return debugBool(___Debug_ShowSetSize_w_nodes); }
        }

        public static bool Debug_ShowSetSize_h_nodes
        {
            get { return debugBool(___Debug_ShowSetSize_h_nodes); }
        }

        /// <summary>
        /// As with Debug_ShowLoc, the object argument is ignored and only the backing flag decides
        /// the result.
        /// </summary>
        public static bool Debug_ShowSetSize_h(object _this_)
        {
            return debugBool(___Debug_ShowSetSize_h);
        }

        public static bool kSkipDebug
        {
            get { return true; }
        }

        public static bool Debug_ShowSetSize_w(object _this_)
        {
            return debugBool(___Debug_ShowSetSize_w);
        }

        public static bool Debug_ShowLoc_x(object _this_)
        {
            return debugBool(___Debug_ShowLoc_x);
        }

        public static bool Debug_ShowLoc_nodes
        {
            get { return debugBool(___Debug_ShowLoc_nodes); }
        }

        public static bool Debug_ShowLoc_y(object _this_)
        {
            return debugBool(___Debug_ShowLoc_y);
        }

        /*********************** Size and transform was by Editor Overide for Debug stuff ********/

        public static bool Auto_Close_Menu
        {
            get { return ___Auto_Close_Menu; }
            set { ___Auto_Close_Menu = value; }
        }

        public static bool Debug_FixedSizes
        {
            get { return debugBool(___Debug_FixedSizes); }
        }

        public static bool Debug_Steps
        {
            get { return debugBool(___Debug_Steps); }
        }

        public static bool Debug_Equation
        {
            get { return debugBool(___Debug_Equation); }
        }

        /*********************** Debug for Painting **************/

        // DEBUG Control
        public static bool ___Debug_Paint
        {
            get { return ______Debug_Paint; }
            set { ______Debug_Paint = value; }
        }

        // *** DEBUG overrides ***
        public static bool Debug_Paint
        {
            // Turning on only the verbose paint flag also turns on Debug_Paint, because the two
            // raw flags are ORed before gating.
            get { return debugBool(___Debug_Paint || ___Debug_Paint_Verbose); }
        }

        public static bool Debug_FreeDraw
        {
            get { return debugBool(___Debug_FreeDraw); }
        }

        public static bool Debug_Paint_Verbose
        {
            get { return debugBool(___Debug_Paint_Verbose); }
        }

        public static bool Debug_Refresh
        {
            get { return debugBool(___Debug_Refresh); }
        }

        public static bool Debug_BitmapCache
        {
            get { return debugBool(___Debug_BitmapCache); }
        }

        public static bool Debug_Highlights
        {
            get { return debugBool(___Debug_Highlights); }
        }

        // DEBUG Control
        public static bool ___Debug_Paint_Minimal
        {
            get { return ______Debug_Paint_Minimal; }
            set { ______Debug_Paint_Minimal = value; }
        }

        // *** DEBUG overrides ***
        // -- Original
        public static bool Debug_Paint_Minimal
        {
            get { return debugBool(___Debug_Paint_Minimal); }
        }

        // -- Replacement
        public static bool Debug_Paint_Minimal_1
        {
            get { return debugBool(___Debug_Paint_Minimal_1); }
        }

        public static bool Debug_Paint_TestLines
        {
            get { return debugBool(___Debug_Paint_TestLines); }
        }

        public static bool Debug_ShapeCursor
        {
            get { return debugBool(___Debug_ShapeCursor); }
        }

        public static bool Debug_DrawGrid
        {
            get { return debugBool(___Debug_DrawGrid); }
        }

        public static bool Debug_FontDefs
        {
            get { return debugBool(__Debug_FontDefs); }
        }

        public static bool Debug_ShowFontSize
        {
            get { return debugBool(__Debug_ShowFontSize); }
        }

        public static bool Remove_Placeholders
        {
            get { return debugBool(F); }
        }

        /**************** input handling ****************/

        public static bool Debug_Hover
        {
            get { return debugBool(F); }
        }

        public static bool Debug_Keyboards
        {
            get { return debugBool(F); }
        }

        public static bool Debug_SkipKeyboards
        {
            get { return debugBool(F); }
        }

        public static bool Debug_ScalerStuff
        {
            get { return debugBool(F); }
        }

        public static bool Debug_Predictive
        {
            get { return debugBool(F); }
        }

        public static bool Debug_BackgroundPing
        {
            get { return debugBool(F); }
        }

        /// <summary>
        /// Works like the one-line flags: it starts from F and passes it through debugBool.
        /// </summary>
        public static bool Debug_AutoSave
        {
            get
            {
                bool ret = F;
                ret = debugBool(ret);
                return ret;
            }
        }

        public static bool Debug_DPrintEnable
        {
            get
            {
                bool ret = F;

                ret = debugBool(ret);

                return ret;
            }
        }

        public static bool PerformanceMetrics
        {
            get { return debugBool(F); }
        }

        public static bool Debug_Grid
        {
            get { return debugBool(F); } // Draw a grid showing arrangment
        }

        public static bool RoundIcons
        {
            get { return debugBool(true); }
        }

        public static bool Debug_calcSizeLayout_Page
        {
            get { return debugBool(___Debug_calcSizeLayout_Page); }
        }

        /// <summary>
        /// Returns F without debugBool, so this flag is false whatever kALL_DEBUG_OFF holds.
        /// </summary>
        public static bool Debug_TraceLogInDownloads
        {
            get
            {
                bool _tempDebug = F;
                return _tempDebug;
            }
        }

        public static bool useGroupCloudFiles
        {
            get { return false; }
        }

        public static bool MatrixFeature
        {
            get { return true; }
        }

        public static bool CallFeature
        {
            get { return false; }
        }

        public static bool Enable_Rotate
        {
            get { return true; }
        }

        /// <summary>
        /// These feature properties read backing fields directly and are not affected by the debug
        /// master switch; only SkipDrawLines is settable here.
        /// </summary>
        public static bool OutputRealTime
        {
            get { return __OutputRealTime; }
        }

        public static bool SkipDrawLines
        {
            get { return __SkipDrawLines; }
            set { __SkipDrawLines = value; }
        }

        public static bool DoingPDF
        {
            get { return __DoingPDF; }
        }

        public static bool Debug_EqEditTouches
        {
            get { return debugBool(true); }
        }

        public static bool DD__Debug
        {
            get { return debugBool(true); }
        }

        public static bool Debug_Timers
        {
            get { return debugBool(F); }
        }

        public static bool Debug_FileReadWrite
        {
            get { return debugBool(F); }
        }

        public static bool Debug_TimerSemphore
        {
            get { return debugBool(F); }
        }

        public static bool Debug_Visibles
        {
            get { return debugBool(F); }
        }

        public static bool Debug_Menus
        {
            get { return debugBool(F); }
        }

        public static bool Debug_DumpAll
        {
            get { return debugBool(F); }
        }


        /*********************  file sync defines  *****************/

        public static bool Debug_fileSync
        {
            get { return debugBool(true); }
        }

        public static bool Debug_FS
        {
            get { return debugBool(F); }
        }

        public static bool Debug_EqEditOnesEq
        {
            get { return debugBool(F); }
        }

        public static bool Debug_FS_Lists
        {
            get { return debugBool(F); }
        }

        public static bool Allow_TouchHold_LeftClk
        {
            get
            {
                bool ret = false;
                return ret;
            }
        }

        public static bool Debug_SendJiraOnAssert
        {
            get { return debugBool(___Debug_SendJiraOnAssert); }
        }

        /// <summary>
        /// Bypasses debugBool, so this value is not forced to false by kALL_DEBUG_OFF.
        /// </summary>
        public static bool Debug_AllowNoTrim
        {
            get { return __Debug_AllowNoTrim; }
        }

        public static bool Debug_Thread
        {
            get { return debugBool(F); }
        }

        public static bool PerformanceMode
        {
            get { return debugBool(___PerformanceMode); }
        }

        public static bool Debug_whereFrom
        {
            get { return debugBool(___Debug_whereFrom); }
        }

        public static bool Debug_whereFrom_deepStack
        {
            get { return debugBool(F); }
        }

        public static bool Debug_ShowTimeStamp
        {
            get { return debugBool(true); }
        }

        public static bool Debug_DumpAtPaint
        {
            get { return debugBool(F); }
        }

        public static bool Debug_ListScrolling
        {
            get { return debugBool(F); }
        }

        // Developer group
        public static bool Debug_Developer
        {
            // Depends only on the current context's admin status; it does not use debugBool and
            // ignores kALL_DEBUG_OFF.
            get
            {
                if (MyCntx.isAdminUser)
                    return true;

                return false;
            }
        }

        #endregion

        #endregion

        #region APP lists and globals

        #region Touch system stuff

        /// <summary>
        /// Created on the first read of Pressed_List and kept for the process lifetime, so every
        /// caller shares one list instance.
        /// </summary>
        private static MyArrayList<MyBase> ___Pressed_List = null;
        public static MyArrayList<MyBase> Pressed_List
        {
            get
            {
                if (___Pressed_List == null)
                {
                    ___Pressed_List = new MyArrayList<MyBase>();
                }

                return ___Pressed_List;
            }
        }

        #endregion

        #region Page List stuff

        /// <summary>
        /// Created on first access with the name "Page-List" and reused afterward; callers all add
        /// to and read the same list.
        /// </summary>
        private static MyLinkedList<MyView_Stk_Page> ___MainPageList = null;
        public static MyLinkedList<MyView_Stk_Page> MainPageList
        {
            get
            {
                if (___MainPageList == null)
                {
                    ___MainPageList = new MyLinkedList<MyView_Stk_Page>("Page-List");
                }

                return ___MainPageList;
            }
        }

        #endregion

        #region Page Globals

        /// <summary>
        /// Plain stored reference with no lazy creation; it stays null until something assigns it.
        /// </summary>
        private static MyMainWindow ___myMainWindow = null;
        public static MyMainWindow _myMainWindow
        {
            get
            {
                return ___myMainWindow;
            }
            set
            {
                ___myMainWindow = value;
            }
        }

        /// <summary>
        /// Lazily built vertical stack that fills top-down with left and top alignment, sized from
        /// the default dialog width and height in SysConst. getTopmostLogicalDiag searches its
        /// children.
        /// </summary>
        private static MyView_Stk ___UserSpace_VS = null;
        public static MyView_Stk UserSpace_VS
        {
            get
            {
                if (___UserSpace_VS == null)
                    ___UserSpace_VS = new MyView_Stk("HERE::A:: ", "UserSpace_",
                            new MyRectangle(SysConst.kDefLayout_DialogSize.Width, SysConst.kDefLayout_Dialog_Height), true, eStkDir.Vert_TopDown, eHorzAlign.Left, eVertAlign.Top);

                return ___UserSpace_VS;
            }
        }

        #endregion

        #endregion

        #region Platform specific stuff...

        #region Device Layout

        /// <summary>
        /// Decides phone status in priority order: the simulate-phone debug flag on Windows wins
        /// first, then the not-phone debug flag, then the device idiom. With no CrossDeviceInfo
        /// instance the answer is false.
        /// </summary>
        public static bool isPhone
        {
            get
            {
                if (APP.Debug_isPhone && APP.isWin)
                    return true;

                if (Debug_is_NOT_Phone)
                    return false;

                if (CrossDeviceInfo.Current == null)
                    return false;

                return CrossDeviceInfo.Current.Idiom == Idiom.Phone;
            }
        }

        public static bool isServer
        {
            get
            {
                return false;
            }
        }

        public static bool isServerUrl
        {
            get
            {
                return false;
            }
        }

        public static bool isPhone_ReadOnly
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// A missing CrossDeviceInfo instance returns false before the idiom is read.
        /// </summary>
        public static bool isTablet
        {
            get
            {
                if (CrossDeviceInfo.Current == null)
                    return false;

                return CrossDeviceInfo.Current?.Idiom == Idiom.Tablet;
            }
        }
        public static bool isIOS
        {
            get
            {
                return false;
            }
        }
        public static bool isMAC
        {
            get
            {
                return false;
            }
        }
        public static bool isWin
        {
            get
            {
                return true;
            }
        }
        public static bool isDrd
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// True on any platform with a physical keyboard check; with the values shown, isWin makes
        /// this true, which also drives doDoubleClickOnSingle and getDeviceLayout.
        /// </summary>
        public static bool hasKeyboard
        {
            get
            {
                bool ret = isWin || isMAC || isLnx || isCrm;

                return ret;
            }
        }

        /// <summary>
        /// Public field that platform code can set to report a mouse where the platform checks
        /// alone would not; hasMouse ORs it in.
        /// </summary>
        public static bool __Drd__hasMouse = false;

        public static bool hasMouse
        {
            get
            {
                bool ret = isWin || isMAC || isLnx || isCrm || APP.__Drd__hasMouse;

                return ret;
            }
        }


        /// <summary>
        /// Returns false on both paths, so the isDrd test does not change the result.
        /// </summary>
        public static bool isCrm
        {
            get
            {
                if (isDrd)
                    return false;
                return false;
            }
        }

        public static bool isLnx
        {
            get
            {
                return false;
            }
        }


        /// <summary>
        /// True only when isDrd or isCrm is true; with the values shown, it is false.
        /// </summary>
        public static bool hasNavigationButtons
        {
            get
            {
                bool ret = false;

                if (isDrd || isCrm)
                    ret = true;
                return ret;
            }
        }

        /// <summary>
        /// Requires iOS and no notch; both conditions must hold, so a notched device reports no
        /// status bar.
        /// </summary>
        public static bool hasStatusBar
        {
            get
            {
                bool ret = false;

                if (isIOS && !hasNotch)
                    ret = true;

                return ret;
            }
        }

        /// <summary>
        /// Picks the bar height in points of layout: 0 with no status bar, 22 for iOS devices that
        /// are not phones, and 32 otherwise. With isIOS false, hasStatusBar is false and the result
        /// is 0.
        /// </summary>
        public static int statusBarSize
        {
            get
            {
                int ret;

                if (hasStatusBar)
                {
                    if (isIOS && !isPhone)
                    {
                        ret = 22;
                    }
                    else { ret = 32; }
                }
                else { ret = 0; }

                return ret;
            }
        }

        /// <summary>
        /// These device queries return false or 0 when CrossDeviceInfo.Current is null, so callers
        /// get neutral values before device info exists.
        /// </summary>
        public static bool hasNotch
        {
            get
            {
                if (CrossDeviceInfo.Current == null)
                    return false;
                return CrossDeviceInfo.Current.HasNotch;
            }
        }

        public static int notchSize
        {
            get
            {
                if (CrossDeviceInfo.Current == null)
                    return 0;
                return CrossDeviceInfo.Current.NotchSize;
            }
        }

        public static bool canSwipe
        {
            get
            {
                if (CrossDeviceInfo.Current == null)
                    return false;
                return CrossDeviceInfo.Current.CanSwipe;
            }
        }

        public static bool canPinch
        {
            get
            {
                if (CrossDeviceInfo.Current == null)
                    return false;
                return CrossDeviceInfo.Current.CanPinch;
            }
        }

        public static bool hasStupidSwipeBar
        {
            get
            {
                if (CrossDeviceInfo.Current == null)
                    return false;
                return CrossDeviceInfo.Current.HasStupidSwipeBar;
            }
        }

        public static int swipeBarSize
        {
            get
            {
                if (CrossDeviceInfo.Current == null)
                    return 0;
                return CrossDeviceInfo.Current.SwipeBarSize;
            }
        }

        public static int navButtonSize
        {
            get
            {
                if (CrossDeviceInfo.Current == null)
                    return 0;
                return CrossDeviceInfo.Current.navButtonSize;
            }
        }

        /// <summary>
        /// Always reports permission as granted; the indent argument is not read.
        /// </summary>
        public static bool checkStoragePermissions(string indent)
        {
            bool ret;

            ret = true;

            return ret;
        }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, this is isDrd or isIOS or (simulated phone on
        /// Windows).
        /// </summary>
        public static bool useTouchHold_ToolTips
        {
            get
            {
                bool ret;

                ret = isDrd || isIOS || APP.Debug_isPhone && APP.isWin;

                return ret;
            }
        }

        public static bool TipsArrowsImplemented
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Devices without a keyboard treat a single tap as a double-click.
        /// </summary>
        public static bool doDoubleClickOnSingle
        {
            get
            {
                return !hasKeyboard;
            }
        }

        /// <summary>
        /// True for isDrd devices that are not isCrm, or for iOS; with the values shown, it is
        /// false.
        /// </summary>
        public static bool isSinglePageLayout
        {
            get
            {
                return (APP.isDrd && !APP.isCrm) || APP.isIOS;
            }
        }

        public static bool isSmallDevice()
        {
            return isPhone;
        }

        /// <summary>
        /// The portrait flag comes from Orientation_isPortrait, while width and height are the main
        /// window's current size; the small-device answer itself depends only on isPhone.
        /// </summary>
        public static bool isSmallDevice(out int width, out int height, out bool forceToPortrait)
        {
            int w, h, mw, mh;
            float scaledDensity;

            forceToPortrait = Orientation_isPortrait(out w, out h, out mw, out mh, out scaledDensity);

            width = w;
            height = h;

            if (isPhone)
                return true;

            return false;
        }

        /// <summary>
        /// A keyboard short-circuits to normal landscape before orientation is checked, so with
        /// isWin true this always returns kNormalLandscape. Otherwise the size and orientation
        /// answers pick one of four layouts, for example small plus portrait gives kSmallPortrait.
        /// </summary>
        public static eDeviceLayout getDeviceLayout()
        {
            if (hasKeyboard)
                return eDeviceLayout.kNormalLandscape;

            bool isPort = isPortrait();
            bool isSmall = isSmallDevice();

            if (isSmall && isPort)
                return eDeviceLayout.kSmallPortrait;
            else if (isSmall && !isPort)
                return eDeviceLayout.kSmallLandscape;
            else if (!isSmall && isPort)
                return eDeviceLayout.kNormalPortrait;
            else
                return eDeviceLayout.kNormalLandscape;
        }

        /// <summary>
        /// These four helpers split the same size and orientation pair into separate checks,
        /// matching the cases in getDeviceLayout without the keyboard shortcut.
        /// </summary>
        public static bool isSmallDevicePortrait()
        {
            bool isPort = isPortrait();
            bool isSmall = isSmallDevice();

            return isSmall && isPort;
        }

        public static bool isSmallDeviceLandscape()
        {
            bool isPort = isPortrait();
            bool isSmall = isSmallDevice();

            return isSmall && !isPort;
        }

        public static bool isNormalDevicePortrait()
        {
            bool isPort = isPortrait();
            bool isSmall = isSmallDevice();

            return !isSmall && isPort;
        }

        public static bool isNormalDeviceLandscape()
        {
            bool isPort = isPortrait();
            bool isSmall = isSmallDevice();

            return !isSmall && !isPort;
        }

        /// <summary>
        /// Reads the stored portrait flag rather than measuring the window, so it reflects whatever
        /// __forceToPortrait was last set to.
        /// </summary>
        public static bool isPortrait()
        {
            return __forceToPortrait;
        }

        /// <summary>
        /// Called only for its side effect of refreshing the orientation cache; the returned sizes
        /// and flag are discarded.
        /// </summary>
        public static void Orientation_isPortrait_DoUpdate()
        {
            int width;
            int height;
            int monitor_width;
            int monitor_height;
            float scaledDensity;
            bool ret;

            ret = Orientation_isPortrait_update(out width, out height, out monitor_width,
                out monitor_height, out scaledDensity);
        }

        /// <summary>
        /// Reads the current main-window size and the primary monitor's maximized-window size with
        /// no caching; scaledDensity is fixed at 1 and the portrait result is false.
        /// </summary>
        public static bool Orientation_isPortrait(out int width, out int height, out int monitor_width, out int monitor_height, out float scaledDensity)
        {
            scaledDensity = 1.0f;

            width = MyMainWindow.MyWidth; ;
            height = MyMainWindow.MyHeight;
            monitor_width = System.Windows.Forms.SystemInformation.PrimaryMonitorMaximizedWindowSize.Width;
            monitor_height = System.Windows.Forms.SystemInformation.PrimaryMonitorMaximizedWindowSize.Height;


            bool ret = false;

            return ret;
        }

        /// <summary>
        /// Cache filled by Orientation_isPortrait_update and returned on calls made within the
        /// refresh interval; all four start at 0, so a cached read before the first refresh gives
        /// zeros.
        /// </summary>
        private static int _saved_Width = 0, _saved_Height = 0, _saved_Monitor_Width = 0, _saved_Monitor_Height = 0;
        public static bool Orientation_isPortrait_update(out int width, out int height, out int monitor_width, out int monitor_height, out float scaledDensity)
        {
            bool doUpdate = false;
            scaledDensity = 1;

            // Works on a copy so lastTimeUpdated only changes when the elapsed time exceeds 5
            // seconds; a call 2 seconds after a refresh leaves the stored time as it was and takes
            // the cached path.
            long save = lastTimeUpdated;

            if (MyClk.calcDeltaTime_sec(ref save) > 5)
            {
                lastTimeUpdated = save;
                doUpdate = true;
            }

            // Within the interval the cached sizes are returned together with __forceToPortrait
            // rather than the false returned by a fresh read.
            if (!doUpdate)
            {
                width = _saved_Width;
                height = _saved_Height;
                monitor_width = _saved_Monitor_Width;
                monitor_height = _saved_Monitor_Height;

                return __forceToPortrait;
            }

            // A refresh reads the live window and monitor sizes, stores them in the cache and
            // returns false, so the return value differs between the cached and the refreshed
            // path.
            width = MyMainWindow.MyWidth; ;
            height = MyMainWindow.MyHeight;
            monitor_width = System.Windows.Forms.SystemInformation.PrimaryMonitorMaximizedWindowSize.Width;
            monitor_height = System.Windows.Forms.SystemInformation.PrimaryMonitorMaximizedWindowSize.Height;

            // WARNING: We only set the cache values here.
            _saved_Width = width;
            _saved_Height = height;
            _saved_Monitor_Width = monitor_width;
            _saved_Monitor_Height = monitor_height;

            bool ret = false;

            return ret;
        }


        #endregion

        #region Windows

        public static void ScreenOrientation_ForcePortrait(string indent, MyForms.MyFormType theForm)
        {
        }

        public static void ScreenOrientation_ForceLandscape(string indent, MyForms.MyFormType theForm)
        {
        }

        public static void ScreenOrientation_Unlock(string indent, MyForms.MyFormType theForm)
        {
        }

        /// <summary>
        /// Walks the user-space stack's children in the order the MyForEach iterator gives them,
        /// with show set to true, and returns the first one that is a MyLogicalDiagWinBase. Null is
        /// returned when no child matches or the list is empty.
        /// </summary>
        public static MyLogicalDiagWinBase getTopmostLogicalDiag(string indent)
        {
            MyLogicalDiagWinBase ret = null;

            bool show = true;
            for (MyForEach<MyBase> iter = MyForEach<MyBase>.init_new(APP.UserSpace_VS.ChildList(), show); MyForEach<MyBase>.iterate(out MyBase uc, ref iter);)
            {
                if (uc is MyLogicalDiagWinBase)
                { ret = (MyLogicalDiagWinBase)uc; break; }
                else
                { continue; }
            }

            return ret;
        }
        #endregion


        #endregion
    }
}

#endregion
