/*
 * Holds the program's fixed tuning values for layout sizes, font sizes, colours, file and folder
 * names, swipe limits and named flags in one static class. Compile-time consts cover flags and
 * limits. Most other values are get-only properties computed again on each read: they pick a
 * per-platform value through MyDevice.OnPlatform and its variants or through APP platform flags,
 * and many scale it through SystemScaler by the shared, settable kSystemScaler. Many getters
 * return other getters (colours to base colours, widths to kHeaderButton_H), so changing one base
 * value moves everything that derives from it. The static fields at the end are computed once,
 * when the type initializes.
 */
using static FenvaTra.ML;
using DebugStuff;

namespace FenvaTra
{
    /// <summary>
    /// Every member is static and there is no instance state. Const members are copied into calling
    /// code at compile time, so a changed const reaches another assembly only when that assembly is
    /// rebuilt. Property getters are read live on each access.
    /// </summary>
    public static class SysConst
    {
        /// <summary>
        /// The swipe timing and pixel limits are plain consts and do not vary by platform. The
        /// horizontal minimum distance is the exception: it is the kMinHorz_SwipePixels_X property
        /// further down, which picks a value per platform.
        /// </summary>
        public const long kMaxSwipeTime_ms = 400L;
        /// <summary>
        /// Horizontal swipes allow at most 100 pixels of Y drift. Vertical swipes allow at most 100
        /// pixels of X drift and need at least 200 pixels of Y travel.
        /// </summary>
        public const int kMaxHorz_SwipePixels_Y = 100;
        public const int kMaxVert_SwipePixels_X = 100;
        public const int kMinVert_SwipePixels_Y = 200;
        public const float kHighlightScaler = 2f;
        /// <summary>
        /// The expanded prefix is three characters (a dash and two spaces) and the collapsed prefix
        /// is two (a plus and one space). Code that strips either prefix must use that prefix's own
        /// length, not a shared one.
        /// </summary>
        public const string kExpandedFilePrefix = "-  ";
        public const string kCollapsedFilePrefix = "+ ";
        /// <summary>
        /// These named bools make call arguments read as words; only their true or false value
        /// reaches the callee.
        /// </summary>
        public const bool kInsertChild = true;
        public const bool kHasCancelButton = true;
        public const string kNotDefinedUser = "not-defined";
        // The delete and backspace keys as to-do entries.
        public const APP.eToDo kBT_Delete = APP.eToDo.eButton_Delete;
        public const APP.eToDo kBT_Backspace = APP.eToDo.eButton_BackSpace;
        public const bool kStripWrapper = true;
        /// <summary>
        /// kReplaceCursor and kLeaveCursor hold opposite values, so passing one instead of the
        /// other flips the bool passed.
        /// </summary>
        public const bool kReplaceCursor = true;
        public const bool kLeaveCursor = false;
        /// <summary>
        /// kReadOnly is true and kEditable is false, so the two are opposite states of the same
        /// bool.
        /// </summary>
        public const bool kReadOnly = true;
        public const bool kEditable = false;
        /// <summary>
        /// kClear_AG is true and kSet_AG is false, another opposite pair for one bool argument.
        /// </summary>
        public const bool kClear_AG = true;
        public const bool kNoCalc = true;
        public const bool kSet_AG = false;
        public const bool kRepeatable = true;
        public const int kFirstPage = 0;
        public const bool kCheckForDuplicates = false;
        public const bool kDontCheckForDuplicates = true;
        /// <summary>
        /// These strings are lowercase, whereas bool.ToString() yields "True" and "False". A
        /// comparison between the two kinds of text only matches if it ignores case.
        /// </summary>
        public const string kTrue_str = "true";
        public const string kFalse_str = "false";
        /// <summary>
        /// Default main window size and key row count. The keyboard size getters further down write
        /// the number 3 directly instead of reading kDefLayout_KeyRows, so changing this constant
        /// does not resize them.
        /// </summary>
        public const int kDefLayout_Windows_MainPage_Width = 2500;
        public const int kDefLayout_Windows_MainPage_Height = 1200;
        public const int kDefLayout_KeyRows = 3;
        // 0 rows and 0 columns: no matrix size given yet (the op menu then makes a 2x2).
        public const int kDefDefaultMatrix_Rows = 0;
        public const int kDefDefaultMatrix_Cols = 0;
        /// <summary>
        /// The extension includes its leading dot.
        /// </summary>
        public const string kTMA_FileExtension = ".tma";

        /// <summary>
        /// The Mac test runs before the iOS test, though both give Mid; every other platform gets
        /// Thick. The result is worked out again on each read, from the current APP flags.
        /// </summary>
        public static eBorderType MenuDividerLine
        {
            get
            {
                if (APP.isMAC)
                    return eBorderType.Mid;
                if (APP.isIOS)
                    return eBorderType.Mid;
                return eBorderType.Thick;
            }
        }

        /// <summary>
        /// The value comes from six platform slots. It pairs with the const Y limits above when a
        /// horizontal swipe is judged.
        /// </summary>
        public static int kMinHorz_SwipePixels_X { get { return MyDevice.OnPlatform<int>(125, 150, 120, 200, 150, 200); } }

        /// <summary>
        /// The folder and image names are get-only properties that return string literals, so each
        /// read returns the same text.
        /// </summary>
        public static string kRoot_dirName { get { return "Root"; } }
        public static string kDeletedFiles_dirName { get { return "DeletedFiles"; } }
        public static string kTrash_dirName { get { return "Trash"; } }
        public static string kGlobalBackgroundImage { get { return "Background.jpg"; } }
        public static string kGlobalBackgroundImage_bmp { get { return "Background.bmp"; } }
        /// <summary>
        /// This returns the same file name as kGlobalBackgroundImage, so the two properties
        /// currently name one image.
        /// </summary>
        public static string kGlobalBackgroundImage_wIcon { get { return "Background.jpg"; } }

        /// <summary>
        /// The help image file names cannot be derived from the property names. The editor header
        /// uses "Help__Editor_", while the op-menu images use "Help_Menu_" followed by the part
        /// name.
        /// </summary>
        public static string kHelp__Editor_Header { get { return "Help__Editor_Header.png"; } }
        public static string kHelp__Editor_OpMenu_Sel { get { return "Help_Menu_Selection.png"; } }
        public static string kHelp__Editor_OpMenu_Cmt { get { return "Help_Menu_Cmt.png"; } }
        public static string kHelp__Editor_OpMenu_CellRow { get { return "Help_Menu_CellRow.png"; } }
        public static string kHelp__Editor_OpMenu_Drawing { get { return "Help_Menu_Drawing.png"; } }
        public static string kHelp__Editor_OpMenu_MultiRow { get { return "Help_Menu_MultiRow.png"; } }
        public static string kHelp__Editor_OpMenu_Matrix { get { return "Help_Menu_Matrix.png"; } }
        public static string kHelp__NewAcct { get { return "Help__NewAcct.png"; } }
        public static string kHelp__Profile { get { return "Help__Profile.png"; } }
        public static string kHelp__Register { get { return "Help__Register.png"; } }
        public static string kHelp__Picker { get { return "Help__Picker.png"; } }
        public static string kHelp__Home { get { return "Help__Home.png"; } }
        public static string kHelp__NoHelpAvailable { get { return "Help__NoHelpAvailable.png"; } }

        /// <summary>
        /// Each read builds a new MySize of 2000 by 1000, and every entry here has the same size.
        /// The Drawing, Home and NoHelpAvailable images have no size property in this class.
        /// </summary>
        public static MySize kHelp__Editor_Header_Size { get { return new MySize(2000, 1000); } }
        public static MySize kHelp__Editor_OpMenu_Sel_Size { get { return new MySize(2000, 1000); } }
        public static MySize kHelp__Editor_OpMenu_CellRow_Size { get { return new MySize(2000, 1000); } }
        public static MySize kHelp__Editor_OpMenu_Cmt_Size { get { return new MySize(2000, 1000); } }
        public static MySize kHelp__Editor_OpMenu_MultiRow_Size { get { return new MySize(2000, 1000); } }
        public static MySize kHelp__Editor_OpMenu_Matrix_Size { get { return new MySize(2000, 1000); } }
        public static MySize kHelp__NewAcct_Size { get { return new MySize(2000, 1000); } }
        public static MySize kHelp__Profile_Size { get { return new MySize(2000, 1000); } }
        public static MySize kHelp__Register_Size { get { return new MySize(2000, 1000); } }
        public static MySize kHelp__Picker_Size { get { return new MySize(2000, 1000); } }

        /// <summary>
        /// OnPlatform picks a raw width, then SystemScaler multiplies it by kSystemScaler and
        /// truncates the result. For example, with a scaler of 1.5 a raw width of 2 becomes 3, and
        /// a raw width of 1 becomes 1 (1.5 truncated).
        /// </summary>
        public static int kBorderLineWidth_Thin { get { return SystemScaler(MyDevice.OnPlatform<int>(2, 2, 1, 1)); } }
        public static int kBorderLineWidth_Mid { get { return SystemScaler(MyDevice.OnPlatform<int>(4, 4, 2, 2)); } }
        public static int kBorderLineWidth_Thick { get { return SystemScaler(MyDevice.OnPlatform<int>(8, 8, 6, 4)); } }
        public static int kDef_Func_LineWidth { get { return SystemScaler(MyDevice.OnPlatform<int>(2, 1, 1, 2)); } }
        public static int kHighlight_Border_LineWidth { get { return SystemScaler(MyDevice.OnPlatform<int>(2, 2, 2, 3)); } }

        /// <summary>
        /// All six getEntity calls run on every read, because C# evaluates the arguments before
        /// OnPlatform picks one of them. Only the menuright and menuright_mac entities appear in
        /// the slots.
        /// </summary>
        public static string kMenu_SubMenu_Arrow
        {
            get
            {
                return MyDevice.OnPlatform<string>(Entity.menuright_mac.getEntity(), Entity.menuright.getEntity(), Entity.menuright_mac.getEntity(), Entity.menuright.getEntity(), Entity.menuright.getEntity(), Entity.menuright_mac.getEntity());
            }
        }

        /// <summary>
        /// The file icons return the same entity pair on every platform; only the folder icons
        /// below branch by platform.
        /// </summary>
        public static ML.EntityPair kFileIcon { get { return Entity.FileIcon; } }
        public static ML.EntityPair kFileIconCld { get { return Entity.FileIconCld; } }
        public static ML.EntityPair kFileIconCld_Edit { get { return Entity.FileIconCld_Edit; } }

        /// <summary>
        /// The Mac folder icon is used only when none of isWin, isDrd and isCrm is true; any one of
        /// those three gives the Win icon.
        /// </summary>
        public static ML.EntityPair kFolderIcon
        {
            get
            {
                if (!APP.isWin && !APP.isDrd && !APP.isCrm)
                    return Entity.DirMac;
                return Entity.DirWin;
            }
        }

        /// <summary>
        /// This uses the same test as kFolderIcon, so the closed and open folder icons always come
        /// from the same family.
        /// </summary>
        public static ML.EntityPair kFolderOpenIcon
        {
            get
            {
                if (!APP.isWin && !APP.isDrd && !APP.isCrm)
                    return Entity.DirMac_Open;
                return Entity.DirWin_Open;
            }
        }

        /// <summary>
        /// The cloud and shared-cloud folder icons always come from the DirWin family, whatever the
        /// platform, unlike kFolderIcon.
        /// </summary>
        public static ML.EntityPair kFolderIcon_Cld { get { return Entity.DirWin_Cld; } }
        public static ML.EntityPair kFolderOpenIcon_Cld { get { return Entity.DirWin_CldOpen; } }
        public static ML.EntityPair kFolderIcon_ShCld { get { return Entity.DirWin_ShCld; } }
        public static ML.EntityPair kFolderOpenIcon_ShCld { get { return Entity.DirWin_ShCldOpen; } }

        /// <summary>
        /// kSeparator is a backslash on every platform, and kSeparatorStr is built from it. The
        /// forward slash is reachable only through kSeparator_mac.
        /// </summary>
        public static string kSeparator_win { get { return "\\"; } }
        public static string kSeparator_mac { get { return "/"; } }
        public static char kSeparator { get { return '\\'; } }
        public static string kSeparatorStr { get { return kSeparator.ToString(); } }

        /// <summary>
        /// OnPlatform&lt;float&gt; picks a plain float here, with no SystemScaler step.
        /// </summary>
        public static float kNavStk_FontScaler { get { return MyDevice.OnPlatform<float>(0.75f, 0.75f, 0.5f, 0.75f); } }
        /// <summary>
        /// These OnPlatform_tab values are not passed through SystemScaler in this class, unlike
        /// the line widths above.
        /// </summary>
        public static int kMinSizeBurger { get { return MyDevice.OnPlatform_tab(50, 60, 60, 40, 90); } }
        public static int kMinSizeIcon { get { return MyDevice.OnPlatform_tab(32, 46, 46, 30, 32); } }
        public static int kDefLayout_Button_Radius { get { return MyDevice.OnPlatform_tab(3, 5, 2, 3, 2); } }
        public static int kListRowHeight { get { return MyDevice.OnPlatform_tab(20, 30, 30, 40, 80); } }
        /// <summary>
        /// The key corner radius follows the button radius, so changing kDefLayout_Button_Radius
        /// changes both.
        /// </summary>
        public static int kDefLayout_Key_Radius { get { return kDefLayout_Button_Radius; } }
        public static int kDefLayout_Keyboard_Width { get { return 80; } }
        public static int kDefLayout_Key_Margin_X { get { return MyDevice.OnPlatform_tab(1, 1, 1, 1, 2); } }
        public static int kDefLayout_Key_Margin_Y { get { return MyDevice.OnPlatform_tab(1, 1, 1, 1, 1); } }

        /// <summary>
        /// The text box font goes through OnPlatform_min with six slots, while the other fonts in
        /// this block use OnPlatform_tab.
        /// </summary>
        public static int kDef_TextBox_FontSize { get { return MyDevice.OnPlatform_min(22, 60, 30, 10, 10, 14); } }
        public static int kDef_Editor_FontSize { get { return MyDevice.OnPlatform_tab(15, 16, 14, 14, 16); } }
        public static int kDef_Factor_FontSize { get { return MyDevice.OnPlatform_tab(12, 25, 25, 12, 20); } }
        public static int kDef_Message_FontSize { get { return MyDevice.OnPlatform_tab(10, 20, 20, 10, 20); } }
        public static int kDef_Button_FontSize { get { return MyDevice.OnPlatform_tab(14, 20, 12, 12, 16); } }
        public static int kDef_CheckBox_FontSize { get { return MyDevice.OnPlatform_tab(12, 16, 14, 10, 14); } }
        public static int kDef_Settings_FontSize { get { return MyDevice.OnPlatform_tab(14, 18, 16, 14, 22); } }
        public static int kDef_Label_FontSize { get { return MyDevice.OnPlatform_tab(12, 12, 14, 14, 16, 14); } }
        /// <summary>
        /// This repeats the same six values as kDef_Label_FontSize instead of reading that
        /// property, scales them by 0.75 and truncates: 12 becomes 9, 14 becomes 10 and 16 becomes
        /// 12. An edit to one value list must be copied to the other to keep them in step.
        /// </summary>
        public static int kDef_Label_FontSize_sm { get { return (int)(0.75f * MyDevice.OnPlatform_tab(12, 12, 14, 14, 16, 14)); } }
        public static int kRegister_CB_FontSize { get { return MyDevice.OnPlatform_tab(12, 12, 12, 14, 16, 14); } }
        public static int kDef_Title_FontSize { get { return MyDevice.OnPlatform_tab(18, 22, 14, 16, 18); } }
        public static int kFormErrMsg_FontSize { get { return MyDevice.OnPlatform_tab(15, 25, 12, 15, 16, 10); } }
        public static int kConnectedBut_FontSize { get { return MyDevice.OnPlatform_tab(15, 25, 12, 15, 10); } }
        public static int kStepsBut_FontSize { get { return MyDevice.OnPlatform_tab(25, 25, 22, 16, 15); } }
        public static int kMsgLabel_FontSize { get { return MyDevice.OnPlatform_tab(20, 20, 18, 15, 16, 14); } }
        public static int kDef_Help_FontSize { get { return MyDevice.OnPlatform_tab(8, 12, 10, 10, 12); } }
        public static int kDef_MenuButton_FontSize { get { return MyDevice.OnPlatform_tab(14, 15, 12, 12, 14); } }

        /// <summary>
        /// The Y panel margin returns the X margin, so both axes always share one value.
        /// </summary>
        public static int kPanelMargin_X { get { return MyDevice.OnPlatform_tab(5, 10, 10, 10, 10); } }
        public static int kPanelMargin_Y { get { return kPanelMargin_X; } }
        public static int kListBorder_W { get { return MyDevice.OnPlatform_tab(3, 3, 3, 3, 3); } }
        public static int kListRow_MinH { get { return MyDevice.OnPlatform_tab(40, 40, 30, 30, 30); } }
        public static int kDef_TTDiag_W { get { return MyDevice.OnPlatform_tab(150, 200, 200, 200, 200); } }
        public static int kToolTip_W { get { return MyDevice.OnPlatform_tab(300, 300, 300, 300, 100); } }
        public static int kToolTip_H { get { return MyDevice.OnPlatform_tab(30, 40, 25, 30, 30); } }
        public static int kMenuButton_W { get { return MyDevice.OnPlatform_tab(250, 350, 280, 200, 300); } }
        public static int kMenuButton_H { get { return MyDevice.OnPlatform_tab(34, 50, 40, 35, 40); } }
        public static int kMsgMargin_X { get { return MyDevice.OnPlatform_tab(15, 15, 15, 15, 15); } }
        public static int kMsgPnl_W { get { return MyDevice.OnPlatform_tab(600, 600, 700, 600, 900); } }
        public static int kSigninPnl_W { get { return MyDevice.OnPlatform_tab(600, 600, 500, 500, 550); } }
        public static int kPickerPnl_W { get { return MyDevice.OnPlatform_tab(900, 900, 900, 900, 1200); } }
        public static int kRegisterPnl_W { get { return MyDevice.OnPlatform_tab(700, 700, 700, 700, 800); } }
        public static int kMsgPnl_H { get { return MyDevice.OnPlatform_tab(900, 900, 900, 900, 900); } }
        public static int kContactsPnl_H { get { return MyDevice.OnPlatform_tab(1000, 1000, 1000, 1000, 900); } }
        public static int kPickerPnl_H { get { return MyDevice.OnPlatform_tab(1000, 1000, 1000, 1000, 900); } }
        public static int kRegisterPnl_H { get { return MyDevice.OnPlatform_tab(1000, 1000, 1000, 1000, 900); } }
        public static int kCheckBox_W { get { return MyDevice.OnPlatform_tab(360, 460, 360, 350, 380); } }
        public static int kCheckBox_H { get { return MyDevice.OnPlatform_tab(30, 40, 40, 25, 30); } }
        public static int kCheckListBut_W { get { return MyDevice.OnPlatform_tab(250, 250, 250, 250, 250); } }
        public static int kCheckListBut_H { get { return MyDevice.OnPlatform_tab(30, 40, 50, 35, 40); } }
        /// <summary>
        /// The width is twice the checklist button width plus 60. With that width at 250, the
        /// result is 2 × 250 + 60 = 560.
        /// </summary>
        public static int kSettingsCheckBox_Pnl_W { get { return kCheckListBut_W * 2 + 60; } }
        public static int kFormPnl_W { get { return MyDevice.OnPlatform_tab(1000, 1000, 1000, 1000, 1000); } }

        /// <summary>
        /// These margins are scaled by kSystemScaler. kButtonMargin_X has 0 in its first slot, and
        /// that stays 0 at any scaler.
        /// </summary>
        public static int kButtonMargin_X { get { return SystemScaler(MyDevice.OnPlatform<int>(0, 1, 1, 1)); } }
        public static int kMargin_X { get { return SystemScaler(MyDevice.OnPlatform<int>(1, 1, 1, 1)); } }
        public static int kMargin_Y { get { return SystemScaler(MyDevice.OnPlatform<int>(1, 1, 1, 1)); } }
        /// <summary>
        /// The bottom margin varies more across slots (25, 25, 5, 10) than the one-pixel margins
        /// above it.
        /// </summary>
        public static int kMargin_Y_Bot { get { return SystemScaler(MyDevice.OnPlatform<int>(25, 25, 5, 10)); } }
        public static int kMargin_Thumb_X { get { return SystemScaler(MyDevice.OnPlatform<int>(5, 5, 5, 5)); } }
        public static int kMargin_Thumb_Y { get { return SystemScaler(MyDevice.OnPlatform<int>(5, 5, 5, 5)); } }

        public static int kFormLabel_H { get { return MyDevice.OnPlatform_tab(25, 30, 25, 25, 30, 20); } }
        public static int kFormLabel_W { get { return MyDevice.OnPlatform_tab(215, 263, 150, 150, 350, 150); } }
        public static int kSettingsLabel_H { get { return MyDevice.OnPlatform_tab(30, 50, 50, 30, 80); } }
        public static int kForms_LeftSideLabel_W { get { return MyDevice.OnPlatform_tab(150, 150, 200, 150, 170); } }
        public static int kFormTextBox_H { get { return MyDevice.OnPlatform_tab(40, 50, 40, 50, 50); } }
        public static int kFormTextBox_W { get { return MyDevice.OnPlatform_tab(215, 305, 200, 350, 350, 300); } }
        public static int kForms_Border_W { get { return MyDevice.OnPlatform_tab(2, 2, 2, 1, 2); } }
        public static int kForms_List_W { get { return MyDevice.OnPlatform_tab(900, 900, 900, 900, 900); } }
        public static int kFormButton_W { get { return MyDevice.OnPlatform_tab(265, 300, 250, 210, 250, 350); } }
        public static int kFormButton_H { get { return MyDevice.OnPlatform_tab(42, 45, 45, 35, 40); } }
        /// <summary>
        /// Each read builds a new MySize from the current button width and height getters.
        /// </summary>
        public static MySize kFormButton_Size { get { return new MySize(kFormButton_W, kFormButton_H); } }
        public static int kSupExtraMargin_X { get { return 10; } }

        /// <summary>
        /// The third slot is chosen by APP.isPhone at read time: 35 on a phone, otherwise 40. Many
        /// sizes chain from this height: the header button width, the panel height, the side panel
        /// width, the virtual mouse button, the row-stack buttons, and the key widths.
        /// </summary>
        public static int kHeaderButton_H { get { return MyDevice.OnPlatform_tab(35, 42, APP.isPhone ? 35 : 40, 40, 40); } }
        public static int kHeaderButton_W { get { return kHeaderButton_H; } }
        /// <summary>
        /// This uses the OnPlatform_noScale variant, unlike the _tab calls around it.
        /// </summary>
        public static int kIcon_Margin_WH { get { return MyDevice.OnPlatform_noScale(2, 2, 5, 5, 5); } }
        public static MySize kHeaderButton_Size { get { return new MySize(kHeaderButton_W, kHeaderButton_H); } }
        /// <summary>
        /// The panel is two pixels taller than the button, and the side panel is as wide as the
        /// panel is tall. For example, a button height of 40 gives a panel height and side panel
        /// width of 42.
        /// </summary>
        public static int kHeaderPanel_H { get { return kHeaderButton_H + 2; } }
        public static int kSidePanel_W { get { return kHeaderPanel_H; } }
        public static int kVirtualMouseButton_WH { get { return kHeaderButton_H; } }
        public static int kSelectRectOffsetPt_WH { get { return MyDevice.OnPlatform_tab(40, 40, 40, 40, 50); } }

        public static int kDef_RegisterList_FontSize { get { return MyDevice.OnPlatform_tab(18, 16, 14, 12, 16); } }
        public static int kDef_List_FontSize { get { return MyDevice.OnPlatform_tab(14, 18, 14, 16, 14); } }
        /// <summary>
        /// The contacts, picker and history rows all return kDef_ListRow_H, so changing this value
        /// changes all of them.
        /// </summary>
        public static int kDef_ListRow_H { get { return MyDevice.OnPlatform_tab(40, 40, 40, 40, 40); } }
        public static int kContacts_List_FontSize { get { return kDef_List_FontSize; } }
        public static int kContacts_ListRow_H { get { return kDef_ListRow_H; } }
        public static int kDef_ChatAuthor_FontSize { get { return MyDevice.OnPlatform_tab(8, 12, 12, 10, 10); } }
        public static int kDef_ChatDate_FontSize { get { return MyDevice.OnPlatform_tab(8, 12, 12, 10, 10); } }
        public static int kDef_ChatMessage_FontSize { get { return MyDevice.OnPlatform_tab(15, 25, 25, 15, 15); } }
        public static int kPicker_Icon_H { get { return MyDevice.OnPlatform_tab(30, 45, 40, 30, 30); } }
        public static int kPicker_File_FontSize { get { return MyDevice.OnPlatform_tab(14, 20, 12, 12, 14); } }
        public static int kPicker_Dir_FontSize { get { return MyDevice.OnPlatform_tab(16, 20, 14, 20, 16); } }
        public static int kPicker_Time_FontSize { get { return MyDevice.OnPlatform_tab(10, 10, 10, 8, 12); } }
        public static int kPicker_ListRow_H { get { return kDef_ListRow_H; } }
        public static int kHistory_ListRow_H { get { return kDef_ListRow_H; } }

        /// <summary>
        /// On Windows the width is the header height times 1.25, truncated: 40 becomes 50 and 35
        /// becomes 43. On other platforms it is the header height unchanged.
        /// </summary>
        public static int kDefLayout_Key_Width_Max
        {
            get
            {
                if (!APP.isWin)
                    return kHeaderButton_H;
                return (int)(kHeaderButton_H * 1.25f);
            }
        }

        public static int kDefLayout_Key_Width { get { return kDefLayout_Key_Width_Max; } }
        /// <summary>
        /// The rectangle starts at the origin, is 80 wide, and is three key widths high. For
        /// example, a key width of 50 gives a height of 150.
        /// </summary>
        public static MyRectangle kDefLayout_KeyboardSize { get { return new MyRectangle(0.0, 0.0, (double)kDefLayout_Keyboard_Width, (double)(kDefLayout_Key_Width * 3)); } }
        /// <summary>
        /// The minimum size uses the same numbers as kDefLayout_KeyboardSize, as a MySize instead
        /// of a rectangle.
        /// </summary>
        public static MySize kDefLayout_KeyboardMinSize { get { return new MySize(kDefLayout_Keyboard_Width, kDefLayout_Key_Width * 3); } }
        public static MyPoint kDefLayout_ChatDiagLoc { get { return new MyPoint(150, 150); } }

        public static int kPageSectionMargin_Y { get { return MyDevice.OnPlatform_tab(2, 2, 2, 2, 2); } }
        public static int kSectionRowMargin_Y { get { return MyDevice.OnPlatform<int>(1, 1, 1, 1, 1, 2); } }
        public static int kDef_SelectBox_LineWidth { get { return MyDevice.OnPlatform_tab(3, 3, 3, 1, 2); } }
        public static int kDef_GrabBar_LineWidth { get { return MyDevice.OnPlatform_tab(3, 3, 3, 2, 3); } }
        public static int kDef_GrabBar_Height { get { return MyDevice.OnPlatform_tab(25, 35, 35, 25, 35); } }
        public static int kDef_Drawing_Height { get { return MyDevice.OnPlatform_tab(400, 400, 400, 400, 400); } }
        public static int kDef_UpDownButton_Size { get { return MyDevice.OnPlatform_tab(20, 30, 40, 20, 30); } }
        public static int kDef_EqCursor_LineWidth { get { return MyDevice.OnPlatform_tab(2, 2, 1, 1, 2); } }
        /// <summary>
        /// SystemScaler(1) stays 1 at a scaler of 1 or 1.5 because of truncation, and becomes 2
        /// only once the scaler reaches 2.
        /// </summary>
        public static int kDef_Dialog_LineWidth { get { return SystemScaler(1); } }
        public static int kDef_MsgBox_LineWidth { get { return SystemScaler(1); } }
        /// <summary>
        /// The footer width equals the grab bar height, and the footer height is 0.6 of it,
        /// truncated: 35 gives 21 and 25 gives 15.
        /// </summary>
        public static int kDef_Footer_Width { get { return kDef_GrabBar_Height; } }
        public static int kDef_Footer_Height { get { return (int)(kDef_GrabBar_Height * 0.6f); } }
        public static int kDef_Paren_LineWidth { get { return MyDevice.OnPlatform_tab(2, 2, 2, 1, 2); } }
        public static int kDef_ShapeSelected_LineWidth { get { return 2; } }
        public static int kDef_SelectRect_LineWidth { get { return 2; } }
        public static int kDef_Shape_LineWidth { get { return MyDevice.OnPlatform_tab(1, 1, 2, 2, 2); } }
        public static int kDef_NoteShape_LineWidth { get { return MyDevice.OnPlatform_noScale(2, 2, 2, 3, 3); } }
        public static int kDef_Shape_Arrow_Shapeness { get { return MyDevice.OnPlatform_tab(4, 4, 5, 5, 5); } }
        public static int kDef_Shape_Arrow_HeadLen { get { return MyDevice.OnPlatform_tab(15, 15, 15, 9, 15); } }
        public static int kDef_MajorHash_LineWidth { get { return MyDevice.OnPlatform_tab(2, 2, 2, 2, 4); } }
        public static int kDef_MinorHash_LineWidth { get { return MyDevice.OnPlatform_tab(1, 1, 1, 1, 1); } }
        /// <summary>
        /// All four colour slots are passed every time; the second slot is DarkOrange_1 and the
        /// others are Black.
        /// </summary>
        public static MyColor kDef_Cursor_Color { get { return MyDevice.OnPlatform<MyColor>(MyColors.Black, MyColors.DarkOrange_1, MyColors.Black, MyColors.Black); } }

        public static int kDef_Node_FontSize { get { return MyDevice.OnPlatform_tab(12, 14, 14, 15, 18); } }
        public static int kDef_GrabBar_FontSize { get { return MyDevice.OnPlatform_tab(10, 14, 10, 10, 14); } }
        public static int kDef_Footer_FontSize { get { return MyDevice.OnPlatform_tab(10, 14, 10, 10, 14); } }
        public static int kDef_EqLabel_FontSize { get { return MyDevice.OnPlatform_tab(12, 14, 12, 10, 12); } }
        public static int kDef_Generic_FontSize { get { return MyDevice.OnPlatform_tab(13, 14, 12, 12, 16); } }
        public static int kDef_TextField_FontSize { get { return kDef_Generic_FontSize; } }
        public static int kDef_EqCmt_FontSize { get { return MyDevice.OnPlatform_tab(12, 14, 12, 12, 14); } }
        public static int kDef_OpMenu_funcs_FontSize { get { return MyDevice.OnPlatform_tab(20, 24, 24, 24, 25); } }
        public static int kDef_Key_FontSize { get { return MyDevice.OnPlatform_tab(16, 16, 18, 16, 18); } }
        /// <summary>
        /// The calculus and trigonometry fonts follow the key font size.
        /// </summary>
        public static int kCalculus_FontSize { get { return kDef_Key_FontSize; } }
        public static int kTrigonometry_FontSize { get { return kDef_Key_FontSize; } }

        /// <summary>
        /// The platform tests run in order: iOS, then Mac, then Android (isDrd), then everything
        /// else. With a key font of 16 the results are 14 (from 14.4), 13 (from 13.6), 8 and 11
        /// (from 11.2).
        /// </summary>
        public static int kPeriodicTableKey_FontSize
        {
            get
            {
                if (APP.isIOS)
                    return (int)(kDef_Key_FontSize * 0.9f);
                if (APP.isMAC)
                    return (int)(kDef_Key_FontSize * 0.85f);
                if (APP.isDrd)
                    return (int)(kDef_Key_FontSize * 0.5f);
                return (int)(kDef_Key_FontSize * 0.7f);
            }
        }

        /// <summary>
        /// iOS phones use 0.5 and other iOS devices 0.65. With a key font of 18 those give 9 and 11
        /// (11.7 truncated). Mac uses 0.6, isDrd 0.5 and everything else 0.7.
        /// </summary>
        public static int kPeriodicOnesEq_FontSize
        {
            get
            {
                if (APP.isIOS)
                {
                    if (APP.isPhone)
                        return (int)(kDef_Key_FontSize * 0.5f);
                    return (int)(kDef_Key_FontSize * 0.65f);
                }
                if (APP.isMAC)
                    return (int)(kDef_Key_FontSize * 0.6f);
                if (APP.isDrd)
                    return (int)(kDef_Key_FontSize * 0.5f);
                return (int)(kDef_Key_FontSize * 0.7f);
            }
        }

        /// <summary>
        /// This gives the same result as kDefLayout_Key_Width_Max, with the Windows test written
        /// the other way round. Windows gets the header height times 1.25; other platforms get the
        /// header height.
        /// </summary>
        public static int kPeriodicTableKey_W
        {
            get
            {
                if (APP.isWin)
                    return (int)(kHeaderButton_H * 1.25f);
                return kHeaderButton_H;
            }
        }

        public static int kConversionOnesEq_FontSize { get { return kDef_Key_FontSize; } }
        public static int kConversion_FontSize { get { return MyDevice.OnPlatform_tab(10, 10, 20, 13, 16); } }
        public static int kUnitsKey_FontSize { get { return MyDevice.OnPlatform_tab(12, 12, 20, 20, 18); } }
        public static int kDefLayout_ConvKey_Width { get { return MyDevice.OnPlatform_tab(60, 120, 120, 120, 150); } }
        public static int kDef_RowNote_FontSize { get { return kDef_EqCmt_FontSize; } }
        public static int kDef_SpecialEdit_FontSize { get { return kDef_GrabBar_FontSize; } }
        public static int kDef_Annotate_FontSize { get { return MyDevice.OnPlatform_tab(10, 12, 10, 10, 15); } }
        public static int kDef_TTRow_FontSize { get { return MyDevice.OnPlatform_tab(12, 15, 15, 12, 14); } }
        public static int kDef_TTRowEq_FontSize { get { return MyDevice.OnPlatform_tab(12, 15, 15, 15, 14); } }
        /// <summary>
        /// Integer multiplication runs before the division, which keeps precision. For example, 15
        /// × 7 / 8 = 105 / 8 = 13, whereas dividing first would give 15 / 8 × 7 = 7.
        /// </summary>
        public static int kDef_TTHelp_FontSize { get { return kDef_TTRowEq_FontSize * 7 / 8; } }
        public static int kDef_DrawingText_FontSize { get { return MyDevice.OnPlatform_tab(5, 10, 10, 7, 12); } }

        /// <summary>
        /// Graph points are multiplied by 1000 to scale them and by 0.001 to unscale them, which
        /// returns the start value up to float rounding. The unscaler computes its division again
        /// on each read.
        /// </summary>
        public static float kDef_GraphPts_Scaler { get { return 1000f; } }
        public static float kDef_GraphPts_UnScaler { get { return 1f / kDef_GraphPts_Scaler; } }
        /// <summary>
        /// These font scalers pass the same value in all four slots, except kDef_Function_Scaler
        /// and kDef_UnderOver_Scaler, whose slots differ.
        /// </summary>
        public static float kDef_Units_Scaler { get { return MyDevice.OnPlatform<float>(0.75f, 0.75f, 0.75f, 0.75f); } }
        public static float kDef_BUnits_Scaler { get { return MyDevice.OnPlatform<float>(1.25f, 1.25f, 1.25f, 1.25f); } }
        public static float kDef_Atomic_Scaler { get { return MyDevice.OnPlatform<float>(0.9f, 0.9f, 0.9f, 0.9f); } }
        public static float kDef_Comment_Scaler { get { return MyDevice.OnPlatform<float>(0.8f, 0.8f, 0.8f, 0.8f); } }
        public static float kDef_Frac_Scaler { get { return MyDevice.OnPlatform<float>(0.85f, 0.85f, 0.85f, 0.85f); } }
        public static float kDef_Function_Scaler { get { return MyDevice.OnPlatform<float>(1f, 0.9f, 0.9f, 1f); } }
        public static float kDef_SubSup_Scaler { get { return MyDevice.OnPlatform<float>(0.75f, 0.75f, 0.75f, 0.75f); } }
        public static float kDef_UnderOver_Scaler { get { return MyDevice.OnPlatform<float>(0.5f, 0.75f, 0.5f, 0.75f); } }

        /// <summary>
        /// Tiles are square: the height returns the width.
        /// </summary>
        public static int kDef_TileSize_W { get { return MyDevice.OnPlatform<int>(400, 400, 500, 600); } }
        public static int kDef_TileSize_H { get { return kDef_TileSize_W; } }
        public static MySize kDef_Tile_Size { get { return new MySize(kDef_TileSize_W, kDef_TileSize_H); } }

        /// <summary>
        /// This size reads W and H properties declared below it. That order is harmless for
        /// properties, unlike the static field initializers at the end of the class.
        /// </summary>
        public static MySize kFixedMinSz_EqRowCmt { get { return new MySize(kFixedMinSz_EqRowCmt_W, kFixedMinSz_EqRowCmt_H); } }
        public static int kFixedMinSz_EqRowCmt_W { get { return SystemScaler(MyDevice.OnPlatform<int>(200, 200, 200, 200)); } }
        public static int kFixedMinSz_EqRowCmt_H { get { return SystemScaler(MyDevice.OnPlatform<int>(20, 20, 20, 20)); } }

        /// <summary>
        /// Most of these margins pass one value in every slot. EqRow X and inner EqRow X differ
        /// only in the last slot, where the value is 2.
        /// </summary>
        public static int kDef_Mrg_EqRow_X { get { return MyDevice.OnPlatform<int>(0, 0, 0, 0, 0, 2); } }
        public static int kDef_Mrg_EqRow_Y { get { return MyDevice.OnPlatform<int>(2, 2, 2, 2, 2, 2); } }
        public static int kDef_Mrg_EqCmt_X { get { return MyDevice.OnPlatform<int>(6, 6, 6, 6, 6, 6); } }
        public static int kDef_Mrg_EqCmt_Y { get { return MyDevice.OnPlatform<int>(8, 8, 8, 8, 8, 8); } }
        public static int kDef_Mrg_EqLabel_X { get { return MyDevice.OnPlatform<int>(5, 5, 5, 5, 5, 5); } }
        public static int kDef_Mrg_EqLabel_Y { get { return MyDevice.OnPlatform<int>(1, 1, 1, 1, 1, 1); } }
        public static int kDef_Mrg_mCell_X { get { return MyDevice.OnPlatform<int>(3, 3, 3, 3, 3, 3); } }
        public static int kDef_Mrg_Cell_X { get { return MyDevice.OnPlatform<int>(15, 15, 15, 15, 15, 15); } }
        public static int kDef_Mrg_Cell_Y { get { return MyDevice.OnPlatform<int>(6, 6, 6, 6, 6, 6); } }
        public static int kDef_Mrg_Msg_X { get { return MyDevice.OnPlatform<int>(1, 1, 1, 1, 1, 1); } }
        public static int kDef_Mrg_Msg_Y { get { return MyDevice.OnPlatform<int>(1, 1, 1, 1, 1, 1); } }
        public static int kDef_MrgInner_EqRow_X { get { return MyDevice.OnPlatform<int>(1, 1, 1, 1, 1, 2); } }
        public static int kDef_MrgInner_EqRow_Y { get { return MyDevice.OnPlatform<int>(0, 0, 0, 0, 0, 0); } }
        public static int kDef_MrgInner_EqCmt_X { get { return MyDevice.OnPlatform<int>(0, 0, 0, 0, 0, 0); } }
        public static int kDef_MrgInner_EqCmt_Y { get { return MyDevice.OnPlatform<int>(1, 1, 1, 1, 1, 1); } }
        public static int kDef_MrgInner_Cell_X { get { return MyDevice.OnPlatform<int>(0, 0, 0, 0, 0, 0); } }
        public static int kDef_MrgInner_Cell_Y { get { return MyDevice.OnPlatform<int>(1, 1, 1, 1, 1, 1); } }
        public static int kDef_MrgInner_Msg_X { get { return MyDevice.OnPlatform<int>(0, 0, 0, 0, 0, 0); } }
        public static int kDef_MrgInner_Msg_Y { get { return MyDevice.OnPlatform<int>(1, 1, 1, 1, 1, 1); } }
        /// <summary>
        /// These text margins skip OnPlatform and only scale a fixed number by kSystemScaler.
        /// </summary>
        public static int kDef_Mrg_NoteText_X { get { return SystemScaler(10); } }
        public static int kDef_Mrg_TextField_X { get { return SystemScaler(1); } }
        public static int kDef_Mrg_TextField_Y { get { return SystemScaler(1); } }
        public static int kDef_Mrg_MultiLine_X { get { return SystemScaler(6); } }
        public static int kDef_Mrg_MultiLine_Y { get { return SystemScaler(1); } }
        public static int kDef_MrgInner_Multi_X { get { return SystemScaler(0); } }
        public static int kDef_MrgInner_Multi_Y { get { return SystemScaler(1); } }
        /// <summary>
        /// The bitmap font size is a fixed 75 and is not scaled.
        /// </summary>
        public static int kDef_Bitmap_FontSize { get { return 75; } }

        /// <summary>
        /// This divides by kSystemScaler and truncates, so it does not always undo SystemScaler.
        /// With a scaler of 1.5, SystemScaler(5) is 7, and SystemScaler_inverse(7) is 4.
        /// </summary>
        public static int SystemScaler_inverse(int x)
        {
            return (int)(x / kSystemScaler);
        }

        /// <summary>
        /// This multiplies by kSystemScaler and truncates toward zero: 5 × 1.5 = 7.5 becomes 7. An
        /// int argument, such as SystemScaler(10), selects this overload.
        /// </summary>
        public static int SystemScaler(int x)
        {
            return (int)(x * kSystemScaler);
        }

        /// <summary>
        /// This float overload keeps the fraction. kDef_ThumbNail_Scale uses it, so 0.25 becomes
        /// 0.5 at a scaler of 2.
        /// </summary>
        public static float SystemScaler(float x)
        {
            return x * kSystemScaler;
        }

        /// <summary>
        /// The shared scaling factor starts at 1, and the setter stores whatever value it is given.
        /// Every getter that calls SystemScaler reads it again, so a new value shows up on the next
        /// read; the static fields at the end keep the value they saw at type initialization.
        /// </summary>
        public static float kSystemScaler
        {
            get { return ___kSystemScaler; }
            set { ___kSystemScaler = value; }
        }

        /// <summary>
        /// Every size in this block is a platform value scaled by kSystemScaler on each read.
        /// </summary>
        public static int kDef_ChatMsg_Radius { get { return SystemScaler(MyDevice.OnPlatform<int>(10, 20, 10, 20)); } }
        public static int kDef_FileExplorer_Width { get { return SystemScaler(MyDevice.OnPlatform<int>(200, 200, 200, 150)); } }
        public static int kDef_FileExplorer_Height { get { return SystemScaler(MyDevice.OnPlatform<int>(50, 50, 25, 25)); } }
        public static int kDef_ToolTip_Width { get { return SystemScaler(MyDevice.OnPlatform<int>(200, 200, 200, 150)); } }
        public static int kDef_ToolTip_Height { get { return SystemScaler(MyDevice.OnPlatform<int>(30, 30, 25, 45)); } }
        public static int kDef_ThumbNail_WH { get { return SystemScaler(MyDevice.OnPlatform<int>(90, 90, 200, 150)); } }
        public static int kDef_FloatCmt_W { get { return SystemScaler(MyDevice.OnPlatform<int>(300, 300, 500, 500)); } }
        public static int kDef_FloatCmt_H { get { return SystemScaler(MyDevice.OnPlatform<int>(90, 90, 100, 100)); } }
        public static int kDef_playEditor_ThumbNail_WH { get { return SystemScaler(MyDevice.OnPlatform<int>(50, 50, 100, 125)); } }
        public static int kDef_playEditor_Hide_CB_WH { get { return SystemScaler(MyDevice.OnPlatform<int>(20, 20, 20, 35)); } }
        /// <summary>
        /// This is a fixed 56 by 56 rectangle at (5000, 5000); it is not scaled.
        /// </summary>
        public static MyRectangle kludge_Hidden_Rect { get { return new MyRectangle(5000.0, 5000.0, 56.0, 56.0); } }
        /// <summary>
        /// The float overload of SystemScaler is used here, so the 0.25 keeps its fraction after
        /// scaling.
        /// </summary>
        public static float kDef_ThumbNail_Scale { get { return SystemScaler(MyDevice.OnPlatform<float>(0.25f, 0.25f, 0.25f, 0.25f)); } }

        /// <summary>
        /// The second slot differs from the others (6 against 4).
        /// </summary>
        public static int kGridPerHash { get { return MyDevice.OnPlatform<int>(4, 6, 4, 4); } }
        public static int kDef_GridSpacing { get { return SystemScaler(MyDevice.OnPlatform<int>(10, 10, 10, 10)); } }
        /// <summary>
        /// Half the grid spacing, using integer division: at a scaler of 1 this is 10 / 2 = 5, and
        /// at 1.5 it is 15 / 2 = 7.
        /// </summary>
        public static int kDef_GridSpacing_Increment { get { return kDef_GridSpacing / 2; } }
        public static int kDef_Graph_EqBox_Size_H { get { return SystemScaler(MyDevice.OnPlatform<int>(40, 40, 40, 40)); } }
        /// <summary>
        /// The width is six box heights, so a height of 40 gives 240.
        /// </summary>
        public static int kDef_Graph_EqBox_Size_W { get { return kDef_Graph_EqBox_Size_H * 6; } }
        public static int kDef_Grid_hash_TB_H { get { return SystemScaler(MyDevice.OnPlatform<int>(15, 15, 15, 15)); } }
        public static int kDef_Grid_hash_TB_W { get { return SystemScaler(MyDevice.OnPlatform<int>(15, 15, 15, 15)); } }
        public static int kDef_Grid_Start_X { get { return 2; } }
        public static int kDef_Grid_Start_Y { get { return 2; } }
        /// <summary>
        /// Shape buttons are square, with sides equal to the graph equation box height.
        /// </summary>
        public static int kDef_ShapeButton_WH { get { return kDef_Graph_EqBox_Size_H; } }
        public static int kDef_EmptyDrawing_H { get { return 250; } }
        public static int kDef_DrawingCursorSize { get { return SystemScaler(MyDevice.OnPlatform<int>(20, 20, 20, 20)); } }
        public static int kDef_DrawingMoveCursorSize { get { return SystemScaler(MyDevice.OnPlatform<int>(40, 40, 40, 40)); } }
        public static int kDef_DrawingEnableFD_CursorSize { get { return SystemScaler(MyDevice.OnPlatform<int>(40, 40, 40, 40)); } }
        public static int kDef_PageNavButtons_W { get { return SystemScaler(MyDevice.OnPlatform<int>(30, 30, 30, 30)); } }
        public static int kDef_PageNavButtons_H { get { return SystemScaler(MyDevice.OnPlatform<int>(30, 30, 30, 30)); } }
        /// <summary>
        /// The rectangle is built from the scaled button width and height, converted to float.
        /// </summary>
        public static MyRectangle kDef_PageNavButtons_Rect { get { return new MyRectangle((float)kDef_PageNavButtons_W, (float)kDef_PageNavButtons_H); } }
        public static int kDef_TTDiag_Border_W { get { return kForms_Border_W; } }

        /// <summary>
        /// The small row-stack buttons are square, with sides equal to the header button width.
        /// </summary>
        public static int kDef_RowStkBut_sm_W { get { return kHeaderButton_W; } }
        public static int kDef_RowStkBut_sm_H { get { return kHeaderButton_W; } }
        /// <summary>
        /// With 8 small buttons, mid = sm × 8 / 2 = 4 × sm and 3qtr = sm × 5 − sm = 4 × sm, so both
        /// are 160 when sm is 40. The two widths differ only if kDef_RowStk_numSmButtons changes:
        /// at 10 they become 5 × sm and 6 × sm.
        /// </summary>
        public static int kDef_RowStkBut_mid_W { get { return kDef_RowStkBut_sm_W * kDef_RowStk_numSmButtons / 2; } }
        public static int kDef_RowStkBut_3qtr_W { get { return kDef_RowStkBut_sm_W * (kDef_RowStk_numSmButtons - 3) - kDef_RowStkBut_sm_W; } }
        public static int kDef_RowStkBut_H { get { return kDef_RowStkBut_sm_H; } }
        /// <summary>
        /// The large row-stack height is 0.75 of the header height, truncated, so 40 gives 30.
        /// </summary>
        public static int kDef_RowStkBut_lg_H { get { return (int)(kHeaderButton_H * 0.75f); } }
        public static int kDef_RowStk_numSmButtons { get { return 8; } }
        /// <summary>
        /// The equation width is 8 small widths, so 40 gives 320, and kDef_RowStkBut_1p5_W gives
        /// 480.
        /// </summary>
        public static int kDef_RowStk_Eq_W { get { return kDef_RowStkBut_sm_W * kDef_RowStk_numSmButtons; } }
        public static int kDef_RowStkBut_1p5_W { get { return (int)(kDef_RowStk_Eq_W * 1.5f); } }
        public static int kRowNote_Percentage_W { get { return 25; } }
        public static int kSpaceForSoftButtonBar { get { return MyDevice.OnPlatform<int>(0, 4, 0, 0); } }

        /// <summary>
        /// In portrait the first two slots are 20 + 25 = 45 when APP.hasNotch is true, otherwise
        /// 35. In landscape the first slot is 0 with a notch and 15 without. APP.isPortrait() is
        /// checked again on each read.
        /// </summary>
        public static int kWindowHeightAdjustment
        {
            get
            {
                if (APP.isPortrait())
                    return MyDevice.OnPlatform<int>(20 + (APP.hasNotch ? 25 : 15), 20 + (APP.hasNotch ? 25 : 15), 0, 20, 0, 0);
                return MyDevice.OnPlatform<int>(APP.hasNotch ? 0 : 15, 0, 0, 20, 0, 0);
            }
        }

        public static int kMainPanel_WindowWidthAdjustment { get { return MyDevice.OnPlatform<int>(0, 0, 0, 20, 50, 35); } }
        public static int kMainPanel_HeightAdjustment { get { return MyDevice.OnPlatform<int>(0, 0, 0, 0, 10, 40); } }

        /// <summary>
        /// The Mac test runs before the iOS test; every other platform gets black (0, 0, 0).
        /// </summary>
        public static MyColor kMac_Adjust_BackColor
        {
            get
            {
                if (APP.isMAC)
                    return MyColors.FromRgb(20, 20, 20);
                if (APP.isIOS)
                    return MyColors.FromRgb(15, 15, 15);
                return MyColors.FromRgb(0, 0, 0);
            }
        }

        /// <summary>
        /// These are aliases that chain. kButton_BackColor returns kContentPnl_BackColor, which
        /// returns kDef_HeaderPnl_BackColor, which is FormBaseColor; kKeyboard_BackColor and
        /// kHeaderPnl_BackColor end at the same colour, so changing kDef_HeaderPnl_BackColor moves
        /// them all.
        /// </summary>
        public static MyColor kButton_BackColor { get { return kContentPnl_BackColor; } }
        public static MyColor kTitle_BackColor { get { return kDef_Form_Title_BackColor; } }
        public static MyColor kListBorderColor { get { return kDef_Form_List_BorderColor; } }
        public static MyColor kList_BackColor { get { return kDef_ListView_BackColor; } }
        public static MyColor kHeaderPnl_BackColor { get { return kDef_HeaderPnl_BackColor; } }
        public static MyColor kMainPnl_BackColor { get { return kDef_MainPnl_BackColor; } }
        public static MyColor kContentPnl_BorderColor { get { return MyColors.Black; } }
        public static MyColor kContentPnl_BackColor { get { return kDef_HeaderPnl_BackColor; } }
        public static MyColor kTextBox_BackColor { get { return kDef_Form_Text_BackColor; } }
        public static MyColor kKeyboard_BackColor { get { return kDef_HeaderPnl_BackColor; } }
        public static MyColor kHelpFlag_BackColor { get { return MyColors.DarkOrange; } }

        public static int kGroupsPanel_H { get { return MyDevice.OnPlatform_tab(300, 300, 300, 300, 300); } }
        /// <summary>
        /// The second slot is 800 divided by DensityFactor, truncated: a density factor of 2 gives
        /// 400 and 1.5 gives 533. Because arguments are evaluated first, the division runs on every
        /// read on every platform.
        /// </summary>
        public static int kContactsPanel_W { get { return MyDevice.OnPlatform<int>(300, (int)(800f / DebugStuff.Global.DensityFactor), 300, 500); } }
        public static int kDef_num_MinorHash { get { return 4; } }
        public static int kDef_LineWidth_Deleted { get { return MyDevice.OnPlatform_tab(2, 2, 2, 2, 2); } }
        public static MyPoint kDefLayout_Dialog_Loc { get { return new MyPoint(100, 400); } }
        /// <summary>
        /// The form is 154 by 154, and kDef_Form_Rect places that size at the origin.
        /// </summary>
        public static MySize kDef_Form_Size { get { return new MySize(154, 154); } }
        public static MyRectangle kDef_Form_Rect { get { return new MyRectangle(0, 0, kDef_Form_Size); } }
        /// <summary>
        /// Dialogs are 400 by 300 scaled, so a scaler of 1.5 gives 600 by 450.
        /// kDefLayout_DialogSize builds its rectangle from these two getters.
        /// </summary>
        public static int kDefLayout_Dialog_Width { get { return SystemScaler(400); } }
        public static int kDefLayout_Dialog_Height { get { return SystemScaler(300); } }
        /// <summary>
        /// OnPlatform_float takes five slots here, and its result is not scaled by kSystemScaler.
        /// </summary>
        public static float kDef_PageIconScaler { get { return MyDevice.OnPlatform_float(0.5f, 0.5f, 0.5f, 0.5f, 1f); } }
        public static MyRectangle kDefLayout_DialogSize { get { return new MyRectangle(0.0, 0.0, (double)kDefLayout_Dialog_Width, (double)kDefLayout_Dialog_Height); } }

        /// <summary>
        /// Most of the colours below return a named MyColors member; the rest return another
        /// property, a newly built MyColor, or null.
        /// </summary>
        public static MyColor kDef_StackView_BackColor { get { return MyColors.Blue; } }
        public static MyColor kDef_red_color { get { return MyColors.Red; } }
        public static MyColor kHighlight_Border_Color { get { return MyColors.Black; } }
        public static MyColor kDefUserSpaceColor { get { return MyColors.LightGrey_1; } }
        public static MyColor kDef_NavBar_Color { get { return MyColors.NavBarBack; } }
        public static MyColor kDef_ReadOnly_Color { get { return MyColors.SkyBlue; } }
        public static MyColor kDef_HiddenPage_Color { get { return MyColors.DarkGray1; } }
        public static MyColor kDef_Form_Title_BackColor { get { return MyColors.FormTitleBack; } }
        public static MyColor kDef_Form_List_BorderColor { get { return MyColors.Black; } }
        public static MyColor kDef_Form_OpMenu_BorderColor { get { return MyColors.Black; } }
        public static MyColor kDef_Form_Text_BackColor { get { return MyColors.FormTextBack; } }
        public static MyColor kDef_Form_Text_FontColor { get { return MyColors.Black; } }
        public static MyColor kDef_Form_PlaceHolder_FontColor { get { return MyColors.Gray; } }
        public static MyColor kDef_Waiting_BackColor { get { return MyColors.WaitingBack; } }
        public static MyColor kDef_ListRow_BackColor_light { get { return MyColors.FormBaseColor; } }
        public static MyColor kDef_ListRow_BackColor_selected { get { return MyColors.FormListRowSelect; } }
        public static MyColor kDef_ListView_BackColor { get { return MyColors.ListViewBackColor; } }
        public static MyColor kDef_HeaderPnl_BackColor { get { return MyColors.FormBaseColor; } }
        public static MyColor kDef_MainPnl_BackColor { get { return MyColors.Black; } }
        public static MyColor kDef_ButtonBar_Color { get { return MyColors.Gray; } }
        public static MyColor kDef_Button_BackColor { get { return MyColors.NavBarButton; } }
        public static MyColor kDef_Button_BackColor_2 { get { return MyColors.NavBarButton_2; } }
        public static MyColor kDef_WinFolder_color { get { return MyColors.WinFolder; } }
        public static MyColor kDef_MacFolder_color { get { return MyColors.MacFolder; } }
        public static MyColor kVM_Color_Up { get { return MyColors.VM_Color_Up; } }
        public static MyColor kVM_Color_Down { get { return MyColors.VM_Color_Down; } }
        public static MyColor kDef_EditorGB_BackColor { get { return MyColors.EditorGrabBar; } }
        /// <summary>
        /// The _2 partners of the editor, shared editor and monitoring grab-bar colours return
        /// null, while each primary returns a colour.
        /// </summary>
        public static MyColor kDef_EditorGB_BackColor_2 { get { return null; } }
        public static MyColor kDef_SharedEditorGB_BackColor { get { return MyColors.SharedEditorGrabBar; } }
        public static MyColor kDef_SharedEditorGB_BackColor_2 { get { return null; } }
        public static MyColor kDef_MonitoringGB_BackColor { get { return MyColors.MonitoringBack; } }
        public static MyColor kDef_MonitoringGB_BackColor_2 { get { return null; } }
        public static MyColor kDef_ReadOnly_BackColor { get { return MyColors.MonitoringBack; } }
        public static MyColor kDef_MajorHash_Color { get { return MyColors.LightGrey_2; } }
        public static MyColor kDef_MinorHash_Color { get { return MyColors.Gray; } }
        public static MyColor kDef_Button_Active_BackColor { get { return MyColors.White; } }
        public static MyColor kDef_Button_Pressed_BackColor { get { return MyColors.LightBlue_KeyPressed; } }
        public static MyColor kDef_Button_LineColor { get { return MyColors.Black; } }
        public static MyColor kDef_MenuButton_BorderColor { get { return MyColors.DarkGray1; } }
        public static MyColor kDef_MenuButton_BackColor { get { return MyColors.MenuBack; } }
        public static MyColor kDef_MenuButton_BackColor_2 { get { return MyColors.MenuBack_2; } }
        public static MyColor kDef_MenuButton_Pressed_BackColor { get { return MyColors.LightBlue_KeyPressed; } }
        public static MyColor kDef_MenuButton_LineColor { get { return MyColors.Gray; } }
        public static MyColor kDef_Key_BackColor { get { return MyColors.KeyBack; } }
        public static MyColor kDef_Key_Nav_BackColor { get { return MyColors.KeyNavBack; } }
        public static MyColor kDef_KeyInsert_BackColor { get { return MyColors.LightGreen_1; } }
        public static MyColor kDef_KeyInsert_BackColor_2 { get { return MyColors.KeyBack_2; } }
        /// <summary>
        /// A new MyColor is built on each read, from the name "LightBlue " (with a trailing space)
        /// and four byte values. It is a separate object from MyColors.LightBlue, which the chat
        /// colours use.
        /// </summary>
        public static MyColor kDef_KeyModifier_BackColor { get { return new MyColor("LightBlue ", 184, 207, 231, 255); } }
        public static MyColor kDef_Key_Special_BackColor { get { return MyColors.DarkGray1; } }
        public static MyColor kDef_Key_Chosen_BackColor { get { return MyColors.LightBlue_Chosen; } }
        public static MyColor kDef_Key_Pressed_BackColor { get { return MyColors.LightBlue_KeyPressed; } }
        /// <summary>
        /// The second pressed-key colour is null, while the stack and cell pressed colours below
        /// use GhostWhite as their second colour.
        /// </summary>
        public static MyColor kDef_Key_Pressed_BackColor_2 { get { return null; } }
        public static MyColor kDef_Stk_Pressed_BackColor { get { return MyColors.Stk_Pressed_Back; } }
        public static MyColor kDef_Stk_Pressed_BackColor_2 { get { return MyColors.GhostWhite; } }
        public static MyColor kDef_Cell_Pressed_BackColor { get { return MyColors.Cell_Pressed_Back; } }
        public static MyColor kDef_Cell_Pressed_BackColor_2 { get { return MyColors.GhostWhite; } }
        public static MyColor kDef_DrawingSelected_BackColor { get { return MyColors.DrawingSelected_Back; } }
        public static MyColor Selected_RowBorder_Color { get { return MyColors.SelRowBorder_Color; } }
        public static MyColor MultiRowBorder_Color { get { return MyColors.MultiRowsBorderColor; } }
        public static MyColor kDef_Key_LineColor { get { return MyColors.Black; } }
        public static int kDef_Key_LineWidth { get { return 1; } }
        /// <summary>
        /// Key borders are drawn on the bottom edge only, with an unscaled line width of 1.
        /// </summary>
        public static eBorderType kDef_Key_BorderType { get { return eBorderType.Bottom; } }
        public static MyColor kDef_KeyBoard_BackColor { get { return MyColors.MainBack; } }
        public static MyColor kDef_KeyBoardRow_BackColor { get { return MyColors.DarkGray1; } }
        public static MyColor kDef_Connected_BackColor { get { return MyColors.ConnectedBack; } }
        public static MyColor kDef_Connected_BackColor_2 { get { return MyColors.ConnectedBack_2; } }
        public static MyColor kDef_Main_BackColor { get { return MyColors.MainBack; } }
        public static MyColor kDef_SettingsButton_BackColor { get { return MyColors.SettingsButtonBack; } }
        public static MyColor kDef_TTDiag_BackColor { get { return MyColors.TTDiagBack; } }
        public static MyColor kDef_OpMenu_BackColor { get { return MyColors.OpMenuBack; } }
        public static MyColor kDef_GrabBar_BackColor { get { return MyColors.GrabBar; } }
        public static MyColor kBaseBackgroundImageKludge { get { return MyColors.BaseBackgroundImageKludge; } }
        public static MyColor kDef_Dialog_BackColor { get { return MyColors.DialogBack; } }
        public static MyColor kDef_Dialog_BackColor_2 { get { return MyColors.DialogBack_2; } }
        public static MyColor kDef_Dialog_BackColor_title { get { return MyColors.DialogBack_title; } }
        public static MyColor kVirtualMouse_BackColor { get { return MyColors.DialogBack; } }
        public static MyColor kDef_Dialog_LineColor { get { return MyColors.Black; } }
        public static MyColor kDef_ShapeSelected_Color { get { return MyColors.White; } }
        public static MyColor kDef_SelectedRect_Color { get { return MyColors.DarkBlue; } }
        public static MyColor kDef_AdjShapeSelected_Color { get { return MyColors.Red; } }
        public static MyColor kDef_MsgBox_BackColor { get { return MyColors.MsgBoxBackground; } }
        public static MyColor kDef_Button_Radial_Center { get { return MyColors.ButtonRadialCenter; } }
        public static MyColor kDef_Button_Radial_Outside { get { return MyColors.ButtonRadialOutside; } }
        /// <summary>
        /// Chat messages chain to kList_BackColor, then kDef_ListView_BackColor, then
        /// ListViewBackColor.
        /// </summary>
        public static MyColor kDef_ChatMsg_BackColor { get { return kList_BackColor; } }
        public static MyColor kDef_ChatMsg_Me_BackColor { get { return MyColors.LightBlue; } }
        public static MyColor kDef_ChatMsg_Them_BackColor { get { return MyColors.DarkGray; } }
        public static MyColor kDef_MsgBox_LineColor { get { return MyColors.MsgBoxBorder; } }
        public static MyColor kDef_TextEdit_BackColor { get { return MyColors.LightGrey; } }
        public static MyColor kDef_EqLabel_BackColor { get { return MyColors.EqLabelBackground; } }
        /// <summary>
        /// The equation label line colour is null, unlike the other line colours here, which name a
        /// colour.
        /// </summary>
        public static MyColor kDef_EqLabel_LineColor { get { return null; } }
        public static MyColor kDef_SingleEq_BackColor { get { return MyColors.LightGrey; } }
        public static MyColor kDef_SingleEq_BackColor_2 { get { return null; } }
        public static MyColor kDef_RowBorderColor { get { return MyColors.Black; } }
        /// <summary>
        /// This resolves through kDef_BackColor_3 to LightGrey_3, the same colour as
        /// kDef_Drawing_BackColor.
        /// </summary>
        public static MyColor kDef_SingleEq_Cmt_BackColor { get { return kDef_BackColor_3; } }
        public static MyColor kDef_SingleEq_Cmt_BackColor_2 { get { return null; } }
        public static MyColor kDef_Drawing_BackColor { get { return MyColors.LightGrey_3; } }
        public static MyColor kDef_Drawing_BackColor_2 { get { return MyColors.White; } }
        public static MyColor kDef_Button_Active_FontColor { get { return MyColors.Black; } }
        public static MyColor kDef_MenuButton_Disabled_FontColor { get { return MyColors.MenuButtonDisabled; } }
        public static MyColor kDef_Button_Disabled_FontColor { get { return MyColors.GrayedOutButton; } }
        public static MyColor kDef_Button_Disabled_FontColor1 { get { return MyColors.GrayedOutButton1; } }
        public static MyColor kDef_Button_Deleted_FontColor { get { return MyColors.DarkCyan; } }
        public static MyColor kDef_MenuButton_FontColor { get { return MyColors.Black; } }
        public static MyColor kDef_EqLabel_FontColor { get { return MyColors.DarkBlue; } }
        public static MyColor kDef_PageComment_FontColor { get { return MyColors.Black; } }
        public static MyColor kDef_Node_FontColor_Comment { get { return MyColors.DarkBlue; } }
        public static MyColor kDef_Node_FontColor_Editing { get { return MyColors.Black; } }
        public static MyColor kDef_Node_FontColor_Inserted { get { return MyColors.InsertedNode; } }
        public static MyColor kDef_Node_FontColor_Units { get { return MyColors.FontColorUnits; } }
        public static MyColor kDef_Node_FontColor_AtomicGrp { get { return MyColors.DarkBlue; } }
        public static MyColor kDef_Node_FontColor_Drag { get { return MyColors.Blue; } }

        /// <summary>
        /// Each read writes a debug line when APP.Debug_Paint_Verbose is set, then returns
        /// DarkGray2. With the flag on, every paint that reads this colour adds a log entry.
        /// </summary>
        public static MyColor kDef_Node_FontColor_Dim
        {
            get
            {
                if (APP.Debug_Paint_Verbose)
                    DebugStuff.MyDebug.DPrint_whereFrom(DebugStuff.Global.sprintf("useing kDef_Node_FontColor_Dim"), false);
                return MyColors.DarkGray2;
            }
        }

        public static MyColor kDef_Node_FontColor { get { return MyColors.Black; } }
        public static MyColor kDef_Key_FontColor { get { return MyColors.Black; } }
        public static MyColor kDef_Button_FontColor { get { return MyColors.Black; } }
        /// <summary>
        /// The node background colour is Clear, as are the inserted, comment and editing line
        /// colours below it.
        /// </summary>
        public static MyColor kDef_Node_BackColor { get { return MyColors.Clear; } }
        public static MyColor kDef_Node_LineColor_Selected { get { return MyColors.Black; } }
        public static MyColor kDef_Node_BackColor_Selected { get { return MyColors.NodeSelected; } }
        public static MyColor kDef_Node_BackColor_Copied { get { return MyColors.LightBlue_Copied; } }
        public static MyColor kDef_Node_LineColor { get { return MyColors.Black; } }
        public static MyColor kDef_Node_LineColor_Inserted { get { return MyColors.Clear; } }
        public static MyColor kDef_Node_BackColor_Inserted { get { return MyColors.LightGrey; } }
        public static MyColor kDef_Node_LineColor_Comment { get { return MyColors.Clear; } }
        public static MyColor kDef_Node_BackColor_Comment { get { return MyColors.LightGrey; } }
        public static MyColor kDef_Node_LineColor_Editing { get { return MyColors.Clear; } }
        public static MyColor kDef_LineColor_Deleted { get { return MyColors.Red; } }
        public static MyColor kDef_Node_BackColor_Deleted { get { return MyColors.LightGrey; } }
        public static MyColor kDef_SingleEq_BackColor_Drag { get { return MyColors.LightGrey; } }
        public static MyColor kDef_DrawingCell_BackColor_Selected { get { return MyColors.Gray; } }
        public static MyColor kDef_TextField_Selected_Color { get { return MyColors.EntryField; } }
        /// <summary>
        /// The highlight colour and kDef_BackColor_2 are both DarkYellow.
        /// </summary>
        public static MyColor kDef_BackColor_Highlight { get { return MyColors.DarkYellow; } }
        public static MyColor kDef_BackColor_1 { get { return MyColors.LightGreen; } }
        public static MyColor kDef_BackColor_2 { get { return MyColors.DarkYellow; } }
        public static MyColor kDef_BackColor_3 { get { return MyColors.LightGrey_3; } }
        public static MyColor kDef_BackColor_4 { get { return MyColors.GrayGreen; } }
        public static MyColor kDef_BackColor_5 { get { return MyColors.IndianRed; } }
        /// <summary>
        /// Each font colour builds a new MyColor on every read, from a name and four byte values.
        /// </summary>
        public static MyColor kDef_FontColor_1 { get { return new MyColor("Font1", 255, 0, 0, 255); } }
        public static MyColor kDef_FontColor_2 { get { return new MyColor("Font2", 0, 150, 0, 255); } }
        public static MyColor kDef_FontColor_3 { get { return new MyColor("Font3", 228, 114, 0, 255); } }
        public static MyColor kDef_FontColor_4 { get { return new MyColor("Font4", 43, 116, 245, 255); } }

        /// <summary>
        /// These are public static fields, neither const nor readonly, so any code can reassign
        /// them. Their initializers run in the order written, when the type initializes.
        /// </summary>
        public static int kDef_LocalFileID = -1;
        /// <summary>
        /// The XML separator is a colon, unlike the backslash kSeparator.
        /// </summary>
        public static char kSeparatorForXml = ':';
        public static float UseKey_FontScaler = 1f;
        public static bool isSmallKeyboard = false;
        public static int UseKey_Width = 1000;
        /// <summary>
        /// The backing field for kSystemScaler must stay above the fields below it. Their
        /// initializers read kSystemScaler through SystemScaler; if this field moved below them,
        /// they would see the default 0f and produce zero sizes.
        /// </summary>
        private static float ___kSystemScaler = 1f;
        /// <summary>
        /// This is computed once, during type initialization. Setting kSystemScaler first triggers
        /// that initialization, so this size always uses the starting scaler of 1 and the platform
        /// values at that moment. Later changes reach kDef_FileExplorer_Width but not this field.
        /// </summary>
        public static MyRectangle kDef_FileExplorer_ItemSize = new MyRectangle((float)kDef_FileExplorer_Width, (float)kDef_FileExplorer_Height);
        /// <summary>
        /// The default node size is a fixed 15 by 30 and is not scaled.
        /// </summary>
        public static MyRectangle kDefaultNodeSize = new MyRectangle(15f, 30f);
        /// <summary>
        /// Both thumbnail sizes are square and fixed at type initialization, unlike the
        /// kDef_ThumbNail_WH property, which is read live.
        /// </summary>
        public static MySize kDefLayout_thumbNail_Size = new MySize(kDef_ThumbNail_WH, kDef_ThumbNail_WH);
        public static MySize kDefLayout_playEditor_thumbNail_Size = new MySize(kDef_playEditor_ThumbNail_WH, kDef_playEditor_ThumbNail_WH);

        /// <summary>
        /// The values are implicit, from 0 to 12 in the order written, so inserting or reordering
        /// members renumbers those after them. The members do not match the file-name properties
        /// one to one: the class has no file property for eHelp__Test, and no member for
        /// NoHelpAvailable. MultiRow also comes before Drawing here, the reverse of the property
        /// order.
        /// </summary>
        public enum eHelpImages
        {
            eHelp__Editor_Header,
            eHelp__Editor_OpMenu_Sel,
            eHelp__Editor_OpMenu_Cmt,
            eHelp__Editor_OpMenu_CellRow,
            eHelp__Editor_OpMenu_MultiRow,
            eHelp__Editor_OpMenu_Drawing,
            eHelp__Editor_OpMenu_Matrix,
            eHelp__NewAcct,
            eHelp__Profile,
            eHelp__Register,
            eHelp__Picker,
            eHelp__Home,
            eHelp__Test,
        }
    }
}
