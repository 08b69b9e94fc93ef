/*
 * Builds and drives the header bar of a file window: a horizontal stack holding a title field and
 * a fixed set of buttons for page navigation, page editing, sharing, edit privilege, help and
 * window control. The constructor creates and sizes all of those buttons, then calls
 * setupGrabBarLayout, which picks LoadButtonsCascaded or LoadButtons_full from the page diag's
 * isCascaded flag. Both loaders start with LoadButtons_common, which empties myIconList, hides the
 * buttons and re-adds the ones the file's owner, sharing and EditedBy values call for.
 * HandleTouchUp hit-tests the visible buttons and runs the found action, and onToolTip_state_GB
 * works out each button's disabled state and tooltip text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.IO;

using DebugStuff; // for MyDebug.DPrint

using TMA_Cloud;

namespace FenvaTra
{
    /// <summary>
    /// The inherited fileInfo field is read by the color, layout, title and tooltip methods below.
    /// Most of them dereference it without a null check, so it must be set before any of them runs.
    /// </summary>
    public class MyGrabBar : MyStack
    {
        /// <summary>
        /// Each header state has a primary color, applied by setColor, and a secondary color,
        /// applied by setColor_2. The secondary members start as null, so unless they are assigned
        /// elsewhere, a setup call writes null into every _myBackgroundColor_2 it touches.
        /// </summary>
        public static MyColor kEditingColor = SysConst.kDef_EditorGB_BackColor;
        public static MyColor kEditingColor_2 = null;
        public static MyColor kReadOnlyColor = SysConst.kDef_ReadOnly_BackColor;
        public static MyColor kReadOnlyColor_2 = null;

        public static MyColor kSharedMonitorColor = SysConst.kDef_MonitoringGB_BackColor;
        public static MyColor kSharedMonitorColor_2 = null;

        public static MyColor kSharedEditingColor = SysConst.kDef_SharedEditorGB_BackColor;
        public static MyColor kSharedEditingColor_2 = null;

        public static MyColor kSharedRelaxingColor = new MyColor(220, 220, 149, 255);
        public static MyColor kSharedSleepingColor = new MyColor(134, 27, 45, 255);

        public static int kSharedSleepingTime_Secs = 60;
        public static int kSharedRelaxingTime_Secs = 15;

        //
        // for multi-pages
        //
        private MyArrayList<MyDiagButton> myButtonList = new MyArrayList<MyDiagButton>();
      
        /// <summary>
        /// The title field is dereferenced without a null check in setColor, setColor_2, setMyTitle
        /// and getFileNameFromTitle, so it must exist once the constructor has returned.
        /// </summary>
        public MyTextField _myTitle;

        public MyDiagButton _myPrevButton;
        public MyDiagButton _myRestoreButton;

        public MyDiagButton _myNewButton;
        public MyDiagButton _myDelButton;
        public MyDiagButton _myCopyButton;
        public MyDiagButton _myShareFileButton;
        public MyDiagButton _myHelpFlagButton;
        public MyDiagButton _myEditReqButton;
        public MyDiagButton _myNotLiveShareButton_RO;
        public MyDiagButton _myEditOffButton;
        public MyDiagButton ___myIconButton;

        /// <summary>
        /// Property over ___myIconButton. The constructor assigns through it, so the field and the
        /// property always refer to the same button.
        /// </summary>
        public MyDiagButton _myIconButton
        {
            get { return ___myIconButton; }
            set { ___myIconButton = value; }
        }
        public MyDiagButton _myMinButton;
        public MyDiagButton _mySendToBackBut;
        public MyDiagButton _myMaxButton;
        public MyDiagButton _myCloseButton;
        public MyDiagButton _myHelpButton;
        public MyDiagButton _myNextButton;

        /// <summary>
        /// The logical window that owns this bar. It is set once in the constructor and used by the
        /// send-back and maximize handlers to move or reorder that window.
        /// </summary>
        public MyLogicalDiagWinBase _myDiagWinBase;


        /// <summary>
        /// Holds entity and help-text pairs for the buttons the last load pass handled.
        /// LoadButtons_common clears it, AddToIconList fills it, and _my_helpButton passes it to
        /// the editor form when help is turned on.
        /// </summary>
        public MyLinkedList<MyForms.MyFormType.Help_EntText> myIconList = new MyLinkedList<MyForms.MyFormType.Help_EntText>("");

        private int headerFontSize;

        /// <summary>
        /// The two flags are kept mutually exclusive by setMaximized and setMinimized.
        /// DblClk_handler reads isMaximized to choose between minimize and maximize.
        /// </summary>
        public bool isMinimized = false;
        public bool isMaximized = false;

        /// <summary>
        /// Appended after the file or share title, separated by three spaces, each time
        /// LoadButtons_title builds the header text.
        /// </summary>
        public string PageXofY = "";

        public MyFileInfo openFileInfo = null;   // may be null.,, but is the MyFileInfo of the open MyPage if not null

        /// <summary>
        /// Clears openFileInfo, then applies the editing color pair. setupReadOnlyColors and
        /// setupSharedEditingColors follow the same order with their own pairs, while
        /// setupSharedMonitorColors leaves openFileInfo untouched.
        /// </summary>
        public void setupEditingColors(string indent)
        {
            openFileInfo = null; // we are NOT subordinate to a file,, so remove the pointer

            setColor(indent, kEditingColor);
            setColor_2(indent, kEditingColor_2);
        }
        public void setupReadOnlyColors(string indent)
        {
            openFileInfo = null; // we are NOT subordinate to a file,, so remove the pointer

            setColor(indent, kReadOnlyColor);
            setColor_2(indent, kReadOnlyColor_2);
        }
        public void setupSharedMonitorColors(string indent)
        {
            setColor(indent, kSharedMonitorColor);
            setColor_2(indent, kSharedMonitorColor_2);
        }
        public void setupSharedEditingColors(string indent)
        {
            MyDebug.DPrint_whereFrom(String.Format("{0} EditedBy: ", indent), false);

            openFileInfo = null;       // we are NOT subordinate to a file,, so remove the pointer

            setColor(indent, kSharedEditingColor);
            setColor_2(indent, kSharedEditingColor_2);
        }

        /// <summary>
        /// Applies the primary color to each button that exists, using null-conditional calls. The
        /// title, _myCloseButton and fileInfo are dereferenced directly, so all three must be
        /// non-null when this is called.
        /// </summary>
        private void setColor(string indent, MyColor color)
        {
            _myNewButton?.Set_myBackgroundColor(indent, color);
            _myDelButton?.Set_myBackgroundColor(indent, color);
            _myCopyButton?.Set_myBackgroundColor(indent, color);

            _myPrevButton?.Set_myBackgroundColor(indent, color);
            _myNextButton?.Set_myBackgroundColor(indent, color);
            _myTitle._myBackgroundColor = color;
            _mySendToBackBut?.Set_myBackgroundColor(indent, color);
            _myMinButton?.Set_myBackgroundColor(indent, color);
            _myMaxButton?.Set_myBackgroundColor(indent, color);
            _myShareFileButton?.Set_myBackgroundColor(indent, color);
            _myHelpFlagButton?.Set_myBackgroundColor(indent, color);
            // Recoloring also refreshes the help-flag icon: the flagged palm is shown when
            // fileInfo.isHelpFlag is set, and the plain palm otherwise.
            if (fileInfo.isHelpFlag) MyForms.setButton_icon(indent, _myHelpFlagButton, Entity.Palm_Flagged);
            else MyForms.setButton_icon(indent, _myHelpFlagButton, Entity.Palm);
            _myEditReqButton?.Set_myBackgroundColor(indent, color);
            _myNotLiveShareButton_RO?.Set_myBackgroundColor(indent, color);
            _myEditOffButton?.Set_myBackgroundColor(indent, color);
            _myHelpButton?.Set_myBackgroundColor(indent, color);
            _myIconButton?.Set_myBackgroundColor(indent, color);
            _myCloseButton?.Set_myBackgroundColor(indent, color);
            // The close button's parent container is recolored too, so the area around the docked
            // buttons matches the bar.
            if (_myCloseButton._myParent != null) _myCloseButton._myParent._myBackgroundColor = color;
        }

        /// <summary>
        /// Unlike setColor, every button here is dereferenced without a null check. This relies on
        /// the constructor having created each one before any setup*Colors call.
        /// </summary>
        private void setColor_2(string indent, MyColor color_2)
        {
            _myNewButton._myBackgroundColor_2 = color_2;
            _myDelButton._myBackgroundColor_2 = color_2;
            _myCopyButton._myBackgroundColor_2 = color_2;

            _myPrevButton._myBackgroundColor_2 = color_2;
            _myNextButton._myBackgroundColor_2 = color_2;
            _myTitle._myBackgroundColor_2 = color_2;

            _myMinButton._myBackgroundColor_2 = color_2;
            _mySendToBackBut._myBackgroundColor_2 = color_2;
            _myMaxButton._myBackgroundColor_2 = color_2;

            _myShareFileButton._myBackgroundColor_2 = color_2;
            _myHelpFlagButton._myBackgroundColor_2 = color_2;
            _myEditReqButton._myBackgroundColor_2 = color_2;
            _myNotLiveShareButton_RO._myBackgroundColor_2 = color_2;
            _myEditOffButton._myBackgroundColor_2 = color_2;
            _myHelpButton._myBackgroundColor_2 = color_2;
            _myIconButton._myBackgroundColor_2 = color_2;
            _myCloseButton._myBackgroundColor_2 = color_2;
            if (_myCloseButton._myParent != null) _myCloseButton._myParent._myBackgroundColor_2 = color_2;
        }

        /// <summary>
        /// Makes the given stack the icon button's only content. The icon's single child node is
        /// first sized to the button's current width and height, and the icon gets an edit-request
        /// action on button down.
        /// </summary>
        public void setGrabBar_Icon(string indent, MyStack icon)
        {
            icon.SetChildSingleNodeSize(indent, new MySize(_myIconButton.myW, _myIconButton.myH));
            icon.ButtonClick_Action = new MyTouches(MyFilePicker.myEditRequest, MyButton.Button_Down);
            MyBase bb = icon.ChildFirst();

            {
                // The icon button's existing children are removed before the new icon is added, so
                // repeated calls replace the icon rather than stacking icons. The button is then
                // made visible.
                _myIconButton.ChildClearAll(indent);
                bool insertSorted = false;
                _myIconButton.myAddChild(indent, icon, insertSorted);
                _myIconButton.MySetIsVisible(indent, true);
            }
        }

        public void setGrabBar_UpdatePause(string indent, bool paused)
        {
        }

        /// <summary>
        /// Toggles help mode on the editor form. All form messages are turned off first, then help
        /// is switched off if it is on, or switched on with myIconList, and the form header is
        /// refreshed.
        /// </summary>
        public eKeyBehavior _my_helpButton(object o)
        {
            string indent = Global.__METHOD__("_my_helpButton") + ": ";

            // When the enable check returns false for this button, help is not toggled.
            MyDiagButton but = (o as MyBase).Get_myDiagButton();
            if (but != null && !but.handleEnableCheck(indent, true))
                return eKeyBehavior.DoNothing;

            try
            {
                MyDebug.DPrint(String.Format("{0} here", indent));

                // Messages on every form are turned off before the toggle, so no message stays on
                // screen under the help overlay.
                MyForms.TurnMsgs_Off_allForms(indent, false);

                MyForms.MyFormType form = MyForms.getForm(MyForms.eForms.eForm_Editor);
                if (form.helpIsOn)
                    form.TurnHelp_Off(indent);
                else
                    form.TurnHelp_On(indent, myIconList);

                form.refreshHeader(indent);
            }
            catch (Exception ex)
            {
                // Any exception is dumped without an assert and not rethrown. The handler still
                // returns DoNothing, so a failed toggle does not stop event processing.
                Global.DumpException_no_Assert(ex, "");
            }

            return eKeyBehavior.DoNothing;
        }

        /// <summary>
        /// Builds the bar as a left-to-right horizontal stack over a copy of rect, left aligned and
        /// vertically centered. It creates every button, wires their touch actions and tooltip
        /// delegate, forces each to a square size, then runs one layout pass without recalculating
        /// the page.
        /// </summary>
        public MyGrabBar(string indent, MyLogicalDiagWinBase _this_, string _name, MyRectangle rect, 
            string title = " ", 
            bool isMultiPage = false, // at the time this page was created,, was it a multi-Page file
            bool drag_allowed = true,
            MyFileInfo fi = null)
            : base(indent, "grab_bar", new MyRectangle(rect), true, eStkDir.Horz_LeftRight, eHorzAlign.Left, eVertAlign.Center) 
        {
            fileInfo = fi;   // Will be changed after constructor to the file this is attached tp b/c in Dialogs the control gets created from other windows and set up for a future window

            _myDiagWinBase = _this_;
            // The drag permission is stored on the owning window, not on the bar, so it takes
            // effect for the whole window.
            _this_.dragAllowed = drag_allowed;

            // The bar height is fixed to the grab-bar constant. The button size hh below is
            // derived from that same constant, so the two stay in step.
            Set_fixed_Height(indent, SysConst.kDef_GrabBar_Height);
    

            myType.SetBit(bClassType.myGrabBar); ;

            setMatchedSib_Width();       // set my child  width to = sibling's width
            myMargins = new MySize(4, 0);
            myInnerMargins = new MySize(3, 0);

            // For example, a bar height of 30 gives hh = 30 - 4 = 26. hh then sets the height of
            // the button rectangles and the square size applied by setupGrabBarButtons.
            int hh = SysConst.kDef_GrabBar_Height - 2 * 2;  // bar is 2 pix smaller than its parent

            this.headerFontSize = SysConst.kDef_GrabBar_FontSize;
       
            this._myBackgroundColor = SysConst.kDef_GrabBar_BackColor;
            LB_NamedPtr = _name;

            // The title is a stretched text field holding the title string. Its touch actions do
            // nothing, because clicks on it are caught in HandleTouchUp, which shows the file path
            // instead.
            MyXml m = new MyXml(ML.mrow(ML.mstring(title, MyAttrs.attr___my_matched_h(true)), MyAttrs.attr___my_justify(eHorzAlign.Left)));
            _myTitle = new MyTextField(indent, _name, m, null, true, new MyTouches(APP.DoNothing, APP.DoNothing), eStkDir.Horz_LeftRight, eHorzAlign.Center);
            _myTitle.setIsStretched_w();
            _myTitle.SetChildren_Font(indent, eFontType.None);
            _myTitle.SetChildren_FontSize(indent, this.headerFontSize);

            // The share, help-flag, edit-request and live-share buttons are built by MyFilePicker
            // from the same fi and hh. Their state is later decided by onToolTip_state_GB through
            // getButtonTip_for.
            _myShareFileButton = MyFilePicker.MakeShareFileButton(indent, fi, hh, MyFilePicker.mySetShareFileBut_GB);
            _myHelpFlagButton = MyFilePicker.MakeHelpFlagButton(indent, fi, hh, MyFilePicker.mySetHelpFlagBut_GB);
            _myEditReqButton = MyFilePicker.MakeEditReq_Button(indent, fi, hh);                                                     
            _myEditReqButton.onToolTip_state_func = onToolTip_state_GB;
            _myNotLiveShareButton_RO = MyFilePicker.MakeLiveShare_Not_But(indent, fi, hh);
            // This button always shows the disabled font color, which matches getButtonTip_for
            // always marking it disabled.
            _myNotLiveShareButton_RO.setFontColor_recurse(indent, SysConst.kDef_Button_Disabled_FontColor);

            // The edit-off button is docked right and triggers MyFilePicker.myEditOff on button
            // down. LoadButtons_full shows it only for a shared file that someone other than its
            // owner is editing.
            _myEditOffButton = new MyDiagButton(indent, new MyXml(ML.mo(Entity.EditOff)), "EditOff",
                new MyRectangle(10, hh), // Only take the needed horz space since Header grows button to max sib size
                                            new MyTouches(MyFilePicker.myEditOff, MyButton.Button_Down));
            _myEditOffButton.setDocked_Right();
            _myEditOffButton._myBackgroundColor = SysConst.kDef_GrabBar_BackColor;
            _myEditOffButton.myToolTips = MyForms.createToolTips("Turn off my Edit ", "privilege for this file.");
            _myEditOffButton.onToolTip_state_func = onToolTip_state_GB;

            _myHelpButton = new MyDiagButton(indent, new MyXml(ML.mo(Entity.Help)), "HelpBut",
                new MyRectangle(10, hh), // Only take the needed horz space since Header grows button to max sib size
                                            new MyTouches(_my_helpButton, MyButton.Button_Down));
            _myHelpButton.setDocked_Right();
            _myHelpButton._myBackgroundColor = SysConst.kDef_GrabBar_BackColor;
            _myHelpButton.myToolTips = MyForms.createToolTips("", "");
            
            // rest of icon set when file is loaded
            _myIconButton = MyFilePicker.MakeGB_IconButton(indent, fi, hh);
            // The same sentence is set as helpTip, as a tooltip and later through SetHelpTip.
            // AddToIconList reads helpTip, so the help overlay shows this text for the icon.
            _myIconButton.helpTip = "This is the icon of the current Editor of the file.";
            _myIconButton.myToolTips = MyForms.createToolTips("This is the icon of the ", "current Editor of the file.");
            _myIconButton.onToolTip_state_func = onToolTip_state_GB;

            _mySendToBackBut = new MyDiagButton(indent, new MyXml(ML.mo(Entity.SendBack)), "SendBack", 
                new MyRectangle(10, hh), // Only take the needed horz space since Header grows button to max sib size
                                      new MyTouches(_my_SendBack, MyButton.Button_Down));
            _mySendToBackBut.setDocked_Right();
            _mySendToBackBut._myBackgroundColor = SysConst.kDef_GrabBar_BackColor;
            _mySendToBackBut.setBorderType(eBorderType.none, eBorderType.none, eBorderType.none, eBorderType.none);
            _mySendToBackBut.helpTip = "Send file back one level.";

            _myMinButton = new MyDiagButton(indent, new MyXml(ML.mo(Entity.Minimize)), "Min",
                new MyRectangle(10, hh), // Only take the needed horz space since Header grows button to max sib size
                                     new MyTouches(_my_Minimize, MyButton.Button_Down));
            _myMinButton.setDocked_Right();
            _myMinButton._myBackgroundColor = SysConst.kDef_GrabBar_BackColor;
            _myMinButton.setBorderType(eBorderType.none, eBorderType.none, eBorderType.none, eBorderType.none);

            MyXml mxml_max = new MyXml(ML.mo(Entity.Maximize));

            _myMaxButton = new MyDiagButton(indent, mxml_max, "Max",
                new MyRectangle(10, hh), // Only take the needed horz space since Header grows button to max sib size
                                     new MyTouches(_my_Max, MyButton.Button_Down));
            _myMaxButton.setDocked_Right();

            _myRestoreButton = new MyDiagButton(indent, new MyXml(ML.mo(Entity.Restore)), "Restore",
                new MyRectangle(20, hh), // Only take the needed horz space since Header grows button to max sib size
                                     new MyTouches(_my_Max, MyButton.Button_Down));
            _myRestoreButton.setDocked_Right();



            _myMaxButton._myBackgroundColor = SysConst.kDef_GrabBar_BackColor;
            _myMaxButton.setBorderType(eBorderType.none, eBorderType.none, eBorderType.none, eBorderType.none);

            _myCloseButton = new MyDiagButton(indent, new MyXml(ML.mo(Entity.Close)), "Cls",
                new MyRectangle(10, hh), // Only take the needed horz space since Header grows button to max sib size
                                       new MyTouches(_my_Close, MyButton.Button_Down));
            _myCloseButton.setDocked_Right();
            _myCloseButton._myBackgroundColor = SysConst.kDef_GrabBar_BackColor;
            _myCloseButton.setBorderType(eBorderType.none, eBorderType.none, eBorderType.none, eBorderType.none);

            //
            // These buttons are no longer in _myTopStk
            //    but put on a new child in the vertical grab bar complex
            //    while we keep the bazel bar as it was to aid in creating the new one
            //
            _myPrevButton = null;
            _myNewButton = null;
            _myDelButton = null;
            _myCopyButton = null;
            _myNextButton = null;

            // The page buttons start from the page-navigation rectangle constants.
            // setupGrabBarButtons later overrides that to the same hh square as the window
            // buttons.
            _myPrevButton = new MyDiagButton(indent, new MyXml(ML.mo(Entity.But_Back)), "Prev",
                SysConst.kDef_PageNavButtons_Rect,
                                     new MyTouches(_my_Prev, MyButton.Button_Down));
            _myPrevButton.SetHelpTip("Goto previous page");

            _myNextButton = new MyDiagButton(indent, new MyXml(ML.mo(Entity.But_Next)), "Next",
                SysConst.kDef_PageNavButtons_Rect,
                                     new MyTouches(_my_Next, MyButton.Button_Down));
            _myNextButton.SetHelpTip("Goto next page");

            _myNewButton = new MyDiagButton(indent, new MyXml(ML.mo(Entity.NewPage)), "New",
                new MyRectangle(20, SysConst.kDef_PageNavButtons_H),
                                     new MyTouches(_my_NewPage, MyButton.Button_Down));
            _myNewButton.SetHelpTip("Create new page");

            _myDelButton = new MyDiagButton(indent, new MyXml(ML.mo(Entity.DelPage)), "Del",
                new MyRectangle(20, SysConst.kDef_PageNavButtons_H),
                                     new MyTouches(_my_Del, MyButton.Button_Down));
            _myDelButton.SetHelpTip("Delete current page");

            _myCopyButton = new MyDiagButton(indent, new MyXml(ML.mo(Entity.CopyPage)), "Cpy",
                new MyRectangle(20, SysConst.kDef_PageNavButtons_H),
                                    new MyTouches(_my_Copy, MyButton.Button_Down));
            _myCopyButton.SetHelpTip("Copy current page");

            // set the GB_hoovering Delegate
            _myNextButton.onToolTip_state_func = onToolTip_state_GB;
            // Routes tooltip-state queries for these buttons to onToolTip_state_GB. The
            // edit-request, edit-off and icon buttons were given the same delegate where they were
            // created.
            _myPrevButton.onToolTip_state_func = onToolTip_state_GB;
            _myNewButton.onToolTip_state_func = onToolTip_state_GB;
            _myDelButton.onToolTip_state_func = onToolTip_state_GB;
            _myCopyButton.onToolTip_state_func = onToolTip_state_GB;
            _mySendToBackBut.onToolTip_state_func = onToolTip_state_GB;
            _myHelpFlagButton.onToolTip_state_func = onToolTip_state_GB;
            _myShareFileButton.onToolTip_state_func = onToolTip_state_GB;

            // Sets the help-flag icon from fi right away. When fi is null, HandleHeaderColors
            // changes nothing.
            HandleHeaderColors(indent,true);


            _myEditReqButton.SetHelpTip(MyForms.kTT_EditReq);
            _myEditOffButton.SetHelpTip("Give up edit privilege");

            _myIconButton.SetHelpTip("This is the icon of the current Editor of the file.");

            _mySendToBackBut.SetHelpTip("Send this file back one level");
            _myMinButton.SetHelpTip("Minimize the current file");
            _myMaxButton.SetHelpTip("Maximize the current file");
            _myCloseButton.SetHelpTip("Close the current file");


            // set the button heights so the buttons will stretch into place, to h,
            //   while they remain their same width
            setupGrabBarButtons(indent, _myShareFileButton, new MySize(hh, hh));
            // Every header button becomes hh by hh, for example 26 by 26 for a bar height of 30.
            // Fixed minimum and fixed size are both set, so layout cannot shrink or widen them.
            setupGrabBarButtons(indent, _myHelpFlagButton, new MySize(hh, hh));
          
            setupGrabBarButtons(indent, _myEditReqButton, new MySize(hh, hh));
            
            setupGrabBarButtons(indent, _myNotLiveShareButton_RO, new MySize(hh, hh));

            setupGrabBarButtons(indent, _myEditOffButton, new MySize(hh, hh));

            setupGrabBarButtons(indent, _myHelpButton, new MySize(hh, hh));
            setupGrabBarButtons(indent, _myIconButton, new MySize(hh, hh));

            setupGrabBarButtons(indent, _myMinButton, new MySize(hh, hh));

            setupGrabBarButtons(indent, _mySendToBackBut, new MySize(hh, hh));

            setupGrabBarButtons(indent, _myMaxButton, new MySize(hh, hh));

            setupGrabBarButtons(indent, _myCloseButton, new MySize(hh, hh));

            setupGrabBarButtons(indent, _myPrevButton, new MySize(hh, hh));
            setupGrabBarButtons(indent, _myNewButton, new MySize(hh, hh));
            setupGrabBarButtons(indent, _myDelButton, new MySize(hh, hh));
            setupGrabBarButtons(indent, _myCopyButton, new MySize(hh, hh));
            setupGrabBarButtons(indent, _myNextButton, new MySize(hh, hh));

            // With noRecalc, setupGrabBarLayout skips recalculating the page diag's layout during
            // construction, and only loads and colors the buttons.
            bool noRecalc = true;
            bool noRefresh = true;
            // The layout only happens when Get_myPageDiag finds a page diag. Without one, the bar
            // keeps its buttons unattached until a later setupGrabBarLayout call.
            setupGrabBarLayout(indent, noRecalc, noRefresh);


            // Only the bottom edge gets a border, which separates the bar from the page below it.
            setBorderType(eBorderType.Bottom, eBorderType.none, eBorderType.none, eBorderType.none);

        } // MyGrabBar

        /// <summary>
        /// Hides every header button except the help button and the title, then clears the stack's
        /// child list. The load methods call this before re-adding the buttons they need.
        /// </summary>
        public void ClearGrabBar(string indent)
        {
            _myCloseButton?.MySetIsVisible(indent, false);
            _myPrevButton?.MySetIsVisible(indent, false);
            _myNextButton?.MySetIsVisible(indent, false);
            _myMaxButton?.MySetIsVisible(indent, false);
            _myMinButton?.MySetIsVisible(indent, false);
            _mySendToBackBut?.MySetIsVisible(indent, false);
            _myNewButton?.MySetIsVisible(indent, false);
            _myDelButton?.MySetIsVisible(indent, false);
            _myCopyButton?.MySetIsVisible(indent, false);
            _myShareFileButton?.MySetIsVisible(indent, false);
            _myHelpFlagButton?.MySetIsVisible(indent, false);
            _myEditReqButton?.MySetIsVisible(indent, false);
            _myNotLiveShareButton_RO?.MySetIsVisible(indent, false);
            _myEditOffButton?.MySetIsVisible(indent, false);
            _myIconButton?.MySetIsVisible(indent, false);

            // Clearing the list after hiding means a button is visible only if a later load pass
            // adds it and shows it again.
            ClearList(indent, false);
        } // ClearGrabBar

        /// <summary>
        /// Adds a help entry for a button when its child node yields an entity or its helpTip is
        /// valid. Either part may be null in the stored pair, and no check for an existing entry is
        /// made here.
        /// </summary>
        public void AddToIconList(MyDiagButton but)
        {
            ML.EntityPair ep = but.GetChild_myNode()?.getMyEntity();
            if (ep != null || APP.isValid(but.helpTip))
                myIconList.Add(new MyForms.MyFormType.Help_EntText(ep, but.helpTip));
        }

        /// <summary>
        /// Loads the reduced button set used for cascaded pages. After LoadButtons_common, it adds
        /// the help flag for shared files, the title, the share button for the owner, the icon for
        /// shared files, and the max and close buttons.
        /// </summary>
        public void LoadButtonsCascaded(string indent)
        {
            MyFileInfo fileInfo = this.fileInfo;
            bool my_file = false;
            bool edited_by_me = false;

            MyDebug.DPrint_Output(String.Format("{0} file: {1}", indent, fileInfo.ToString()), false);

            MyPageDiag curPageDiag;
            bool multiPage;
            // A null page diag means nothing is loaded: the whole block below is skipped and the
            // bar keeps only what LoadButtons_common left.
            curPageDiag = LoadButtons_common(indent, out multiPage);

            if (curPageDiag != null)
            {
                bool readonly1 = fileInfo.isReadOnly("") // a file or a folder can have "_RO" in title making it read only
                                        || APP.isPhone_ReadOnly;
                // A file counts as shareable when it sits in a shareable local directory or is
                // already shared. This decides whether the title uses the share title or the plain
                // file name.
                bool shareable = fileInfo.isInShareableLocalDir || fileInfo.isShared;
                bool my_file_or_folder;
                if (fileInfo.isShared)
                {
                    MyDiagButton but_helpFlag = _myHelpFlagButton;
                    myAddChild(indent, but_helpFlag, false);
                    but_helpFlag?.MySetIsVisible(indent, true);
                }

                LoadButtons_title(indent, shareable);

                // Ownership is an exact string comparison between fileInfo.Owner and the current
                // login's UserName. Only the owner gets the share button in cascaded mode.
                if (fileInfo.Owner == MyCntx.Current_Login.UserName)
                {
                    my_file_or_folder = true;

                    // the icon gets the temote FilesUtilities icon of an EntityExExList
                    //      from fileInfo.getIconList(indent)
                    //        = link loaded from kDnl_Collaboration
                    ML.EntityPair ep = MyFilePicker.getShareFileBut_ent(indent, fileInfo);
                    MyForms.setButton_icon(indent, _myShareFileButton, ep);

                    MyDiagButton but_ShareFile = _myShareFileButton;
                    myAddChild(indent, but_ShareFile, false);
                    but_ShareFile.MySetIsVisible(indent, true);
                }

                // For shared files the icon button shows the file's icon. Its _myParent check
                // keeps the button from being added to the bar a second time.
                if (fileInfo.isShared)
                {
                    setGrabBar_Icon(indent
                        , APP.getIcon(indent, fileInfo, false)); // set the icon as the only ghild of our _myIconButton

                    MyDiagButton but_icon = _myIconButton;
                    if (but_icon._myParent == null)
                    {
                        // add icon button to header bar
                        bool insertSorted = false;
                        myAddChild(indent, but_icon, insertSorted);
                    }
                    but_icon.MySetIsVisible(indent, true);
                } 


                if (!my_file)
                {
                    MyDiagButton but_max = _myMaxButton;
                    // A button that already has a parent is not re-added. It is only made visible
                    // again after ClearGrabBar hid it.
                    if (but_max._myParent == null)
                    {
                        // add icon button to header bar
                        bool insertSorted = false;
                        myAddChild(indent, but_max, insertSorted);
                    }
                    but_max.MySetIsVisible(indent, true);

                    MyDiagButton but_cls = _myCloseButton;
                    if (but_cls._myParent == null)
                    {
                        // add icon button to header bar
                        bool insertSorted = false;
                        myAddChild(indent, but_cls, insertSorted);
                    }
                    but_cls.MySetIsVisible(indent, true);
                }
                else
                {
                    AddToIconList(_myCloseButton);
                    AddToIconList(_myMaxButton);
                }

                // These entries are appended whether or not the buttons were shown, so help mode
                // can list them.
                AddToIconList(_myEditReqButton);
                AddToIconList(_myEditOffButton);
                AddToIconList(_myShareFileButton);
                AddToIconList(_myIconButton);

                if (!my_file)
                {
                    AddToIconList(_myMaxButton);
                    AddToIconList(_myCloseButton);
                }
            }
        }// LoadButtonsCascaded

        /// <summary>
        /// Shared first step of both load paths. It empties myIconList and looks up the page diag.
        /// When the page diag exists, it sets multiPage from the page count, hides and clears the
        /// bar, and adds Prev and Next unless the page is cascaded.
        /// </summary>
        public MyPageDiag LoadButtons_common(string indent, out bool multiPage)
        {

            MyFileInfo fileInfo = this.fileInfo;
            MyDebug.DPrint(
                String.Format("{0} file: {1}",
                                   indent, fileInfo.ToString()));
            bool readonly1 = fileInfo.isReadOnly("") // a file or a folder can have "_RO" in title making it read only
                                || APP.isPhone_ReadOnly;
            bool shareable = fileInfo.isInShareableLocalDir || fileInfo.isShared;

            // The list is emptied on every load, so it only reflects the current pass and does not
            // grow across reloads.
            this.myIconList.Clear("");

            multiPage = false;
            MyPageDiag curPageDiag = Get_myPageDiag();

            if (curPageDiag != null)
            {

                int answers_only, pageCnt;
                // The page count comes back through the out parameter. For example, pageCnt 3 sets
                // multiPage, while pageCnt 1 leaves it false.
                answers_only = curPageDiag.PagesWithAnswerMarked(indent, out pageCnt); // real page count

                bool cascaded = curPageDiag.isCascaded;

                if (pageCnt > 1) multiPage = true;

                // All buttons are hidden before the adds below, so a button from a previous state
                // does not stay visible.
                ClearGrabBar(indent);

                bool insertSorted = false;
                // Cascaded pages get no Prev or Next button. For the others, Prev and Next are the
                // first children after the clear, so they sit leftmost in the left-to-right stack.
                if (!cascaded)
                {
                    MyDiagButton but_Prev = _myPrevButton;
                    myAddChild(indent, but_Prev, insertSorted);
                    but_Prev?.MySetIsVisible(indent, true);

                    MyDiagButton but_Next = _myNextButton;
                    myAddChild(indent, but_Next);
                    but_Next.MySetIsVisible(indent, true);
                }
            }
            return curPageDiag;
        }

        /// <summary>
        /// Adds the title field to the bar and builds its text. Shareable or cascaded files use
        /// MyFilePicker's share title, and other files use the file name; both are followed by
        /// three spaces and PageXofY.
        /// </summary>
        public void LoadButtons_title(string indent, bool shareable, bool debug_this = false)
        {

            //
            // Set Title. only on first File button
            //
            MyTextField tf = _myTitle;
            // The title is added before the conditional buttons, so in the left-to-right stack it
            // follows only the Prev and Next buttons.
            myAddChild(indent, tf, false, -1, debug_this);
            tf?.MySetIsVisible(indent, true);

            String filenameOnly = "";        // includes the word: pg pages too

            MyPageDiag curPageDiag = Get_myPageDiag();

            // Get_myPageDiag is dereferenced here without a null check when the file is not
            // shareable, so callers must have a page diag.
            if (shareable || curPageDiag.isCascaded)
            {

                String titleOnly = MyFilePicker.GetShareFileTitle(indent, fileInfo, true);

                filenameOnly = String.Format("{0}   {1}",
                    titleOnly,
                    PageXofY);
            }
            else if (!shareable)
            {
                // Example: FileName "Notes.tma" with PageXofY "2/5" gives "Notes.tma   2/5", which
                // setMyTitle then shortens to "Notes   2/5".
                filenameOnly = String.Format("{0}   {1}",
                        fileInfo.FileName,
                        PageXofY);
            }
            // When APP.isValid rejects the built text and the file is a MyDocs file, the title
            // falls back to the plain file name with the page text.
            if (!APP.isValid(filenameOnly) && fileInfo.isMyDocsFile)
                filenameOnly = String.Format("{0}   {1}",
                        fileInfo.FileName,
                        PageXofY);

            setMyTitle(indent, filenameOnly, eHorzAlign.Left);

            // ask file panel to reposition its title, as needed. Laid out alone, the title stretches to
            // the bar's end; it goes back to its text's width, for the bar's layout to stretch it
            // between the buttons: the bar's layout keeps a stretched width, and would widen the bar
            MyPoint title_loc = _myTitle.myLoc_Copy;
            // The location is copied before CalcSizeLayout and written back after it, so only the
            // size from this pass is kept. The width is then set to the children's width.
            _myTitle.CalcSizeLayout(indent, eDebug.Turn_Off);

            _myTitle.myLoc_X = title_loc.X;
            _myTitle.myLoc_Y = title_loc.Y;
            _myTitle.Set_Width(indent, _myTitle.ChildrenSize_W);

        } // LoadButtons_title

        /// <summary>
        /// Loads the full button set for non-cascaded pages. It adds the page buttons, title,
        /// edit-privilege buttons chosen from ownership and EditedBy, the share button, the icon,
        /// and the window buttons, then fills myIconList for help mode.
        /// </summary>
        public void LoadButtons_full(string indent)
        {

            MyFileInfo fileInfo = this.fileInfo;
            bool my_file = false;
            bool edited_by_me = false;
            bool hideWinButtons = false;
            bool debug_this = false;
            bool readonly1 = fileInfo.isReadOnly("") // a file or a folder can have "_RO" in title making it read only
                                || APP.isPhone_ReadOnly;
            bool shareable = fileInfo.isInShareableLocalDir || fileInfo.isShared;
            bool in_nick_files_dir = fileInfo.isInFilesDir;
            bool notMyFile = false;
            if (fileInfo.Owner != MyCntx.Current_Login.UserName)
            {
                notMyFile = true;
            }

            MyPageDiag curPageDiag;
            bool multiPage;

            curPageDiag = LoadButtons_common(indent, out multiPage);

            if (curPageDiag != null)
            {

                if (fileInfo.Owner == MyCntx.Current_Login.UserName)
                {
                    my_file = true;
                }

                // insert page navigation buttons, c&p and d
                MyDiagButton but_new = _myNewButton;
                // New, Delete and Copy are always added when a page diag exists. Their enabled
                // state comes from onToolTip_state_GB, not from whether they are present.
                myAddChild(indent, but_new);
                but_new?.MySetIsVisible(indent, true);
                MyDiagButton but_del = _myDelButton;
                myAddChild(indent, but_del);
                but_del?.MySetIsVisible(indent, true);
                MyDiagButton but_cpy = _myCopyButton;
                myAddChild(indent, but_cpy);
                but_cpy?.MySetIsVisible(indent, true);

                

                // edited_by_me stays true unless EditedBy holds a valid name that differs from the
                // current user. Example: EditedBy empty gives true, EditedBy equal to the login
                // gives true, any other valid name gives false.
                edited_by_me = true;   // if never edited, edit by me is true == always edit enabled

                if (APP.isValid(fileInfo.EditedBy))
                {
                    if (fileInfo.EditedBy != MyCntx.Current_Login.UserName)
                    {
                        edited_by_me = false;       // not me, so disable the button
                    }
                }

                if (debug_this)
                {
                    MyDebug.DPrint_Output(String.Format("{0} file: {1}", indent, fileInfo.ToString()), false);
                    MyDebug.DPrint_Output(String.Format("{0} file: {1}           readOnly  {2}", indent, fileInfo.FileName, readonly1), false);
                    MyDebug.DPrint_Output(String.Format("{0} file: {1}          shareable  {2}", indent, fileInfo.FileName, shareable), false);
                    MyDebug.DPrint_Output(String.Format("{0} file: {1}  in_nick_files_dir  {2}", indent, fileInfo.FileName, in_nick_files_dir), false);
                    MyDebug.DPrint_Output(String.Format("{0} file: {1}          notMyFile  {2}", indent, fileInfo.FileName, notMyFile), false);
                    MyDebug.DPrint_Output(String.Format("{0} file: {1}            my_file  {2}", indent, fileInfo.FileName, my_file), false);
                    MyDebug.DPrint_Output(String.Format("{0} file: {1}       edited_by_me  {2}", indent, fileInfo.FileName, edited_by_me), false);
                }


                //
                // Set Title. only on first File button
                //
                LoadButtons_title(indent, shareable);

                // Shared files get the help flag, plus one edit-privilege button chosen by
                // ownership and edited_by_me. Files that are not shared but sit in the files
                // directory get the non-live-share button instead.
                if (fileInfo.isShared)
                {
                    MyDiagButton but_flag = _myHelpFlagButton;
                    myAddChild(indent, but_flag);
                    but_flag?.MySetIsVisible(indent, true);

                    // For a file owned by someone else, EditOff is shown while this user holds the
                    // edit privilege, and EditReq is shown otherwise. Example: owner elsewhere and
                    // EditedBy empty gives edited_by_me true, so EditOff is shown.
                    if (!my_file)
                    {
                        if (edited_by_me)
                        { 
                            MyDiagButton but_eo = _myEditOffButton;
                            myAddChild(indent, but_eo);
                            but_eo.MySetIsVisible(indent, true);
                        }
                        else
                        {
                            MyDiagButton but_er = _myEditReqButton;
                            myAddChild(indent, but_er);
                            but_er.MySetIsVisible(indent, true);
                        }
                    }
                    else
                    {
                        // The owner sees EditReq only when another user holds the edit privilege,
                        // so the owner can take it back.
                        if (!edited_by_me)
                        {
                            MyDiagButton but_er = _myEditReqButton;
                            myAddChild(indent, but_er);
                            but_er.MySetIsVisible(indent, true);
                        }
                    }

                }// if flagged
                else if (in_nick_files_dir)
                {
                    // The non-live-share button is added only if it has no parent yet, then made
                    // visible.
                    MyDiagButton but_nlr = _myNotLiveShareButton_RO;
                    if (but_nlr._myParent == null)
                    {
                        // add icon button to header bar
                        myAddChild(indent, but_nlr);
                    }
                    but_nlr.MySetIsVisible(indent, true);

                }

                // the icon gets the temote FilesUtilities icon of an EntityExExList
                //      from fileInfo.getIconList(indent)
                //        = link loaded from kDnl_Collaboration
                ML.EntityPair ep = MyFilePicker.getShareFileBut_ent(indent, fileInfo);
                // The share button's icon is set from fileInfo before the button is added. In this
                // path it is added for every file, owner or not.
                MyForms.setButton_icon(indent, _myShareFileButton, ep);

                MyDiagButton but_ShareFile = _myShareFileButton;
                myAddChild(indent, but_ShareFile);
                but_ShareFile.MySetIsVisible(indent, true);

                // The icon button is shown only for shared files, with the file's icon as its only
                // child.
                if (fileInfo.isShared)
                {
                    setGrabBar_Icon(indent
                        , APP.getIcon(indent, fileInfo, false)); // set the icon as the only ghild of our _myIconButton

                    MyDiagButton but_icon = _myIconButton;
                    if (but_icon._myParent == null)
                    {
                        // add icon button to header bar
                        myAddChild(indent, but_icon);
                    }
                    but_icon.MySetIsVisible(indent, true);
                }

                if (!hideWinButtons)
                {
                    // In phone read-only mode the send-back, minimize and maximize buttons are
                    // left hidden. The close button below is added in either case.
                    if (!APP.isPhone_ReadOnly)
                    {
                        // grabBar 
                        MyDiagButton but_sendback = _mySendToBackBut;
                        if (but_sendback._myParent == null)
                        {
                            // add icon button to header bar
                            myAddChild(indent, but_sendback);
                        }
                        but_sendback.MySetIsVisible(indent, true);

                        MyDiagButton but_min = _myMinButton;
                        if (but_min._myParent == null)
                        {
                            // add icon button to header bar
                            myAddChild(indent, but_min);
                        }
                        but_min.MySetIsVisible(indent, true);

                        MyDiagButton but_max = _myMaxButton;
                        if (but_max._myParent == null)
                        {
                            // add icon button to header bar
                            myAddChild(indent, but_max);
                        }
                        but_max.MySetIsVisible(indent, true);
                    }

                    MyDiagButton but_cls = _myCloseButton;
                    if (but_cls._myParent == null)
                    {
                        // add icon button to header bar
                        myAddChild(indent, but_cls);
                    }
                    but_cls.MySetIsVisible(indent, true);
                }
                else
                {
                    AddToIconList(_myCloseButton);
                    AddToIconList(_mySendToBackBut);
                    AddToIconList(_myMinButton);
                    AddToIconList(_myMaxButton);
                }

                // The help entries follow a fixed order: page buttons, sharing and edit buttons,
                // help and icon, then the window buttons.
                AddToIconList(_myPrevButton);
                AddToIconList(_myNewButton);
                AddToIconList(_myDelButton);
                AddToIconList(_myCopyButton);

                AddToIconList(_myHelpFlagButton);
                AddToIconList(_myEditReqButton);
                AddToIconList(_myEditOffButton);

                AddToIconList(_myShareFileButton);

                AddToIconList(_myHelpButton);
                AddToIconList(_myIconButton);

                if (!hideWinButtons)
                {
                    AddToIconList(_mySendToBackBut);
                    AddToIconList(_myMaxButton);
                    AddToIconList(_myCloseButton);
                }
            }
        } // LoadButtons_full

        /// <summary>
        /// Static entry that works from a page diag. It runs only when the page diag, its fileInfo
        /// and its grab bar all exist; it sets the help-flag icon, then lets MyFilePicker set the
        /// bar colors from the fileInfo indicators.
        /// </summary>
        public static void HandleHeaderColors(string indent, MyPageDiag file, bool noRefresh = false)
        {
            if (file != null && file.fileInfo != null && file.myGrabBar != null)
            {
                file.myGrabBar.HandleHeaderColors(indent, noRefresh);
                // now process the grabBar absed on indoicators in fileInfo, set in FilePicker
                MyFilePicker.Do_setupGrabBarColors(indent, file.fileInfo, file);
            }
        }

        /// <summary>
        /// Updates only the help-flag icon: the flagged palm when isHelpFlag is set, the plain palm
        /// otherwise. It does nothing when fileInfo or the help-flag button is null.
        /// </summary>
        public void HandleHeaderColors(string indent, bool noRefresh = false)
        {
            MyFileInfo file = fileInfo;
            MyDiagButton but_flag = _myHelpFlagButton;
            if (file != null && but_flag != null)
            {
                if (file.isHelpFlag)
                {
                    MyForms.setButton_icon(indent, but_flag, Entity.Palm_Flagged);
                }
                else
                {
                    MyForms.setButton_icon(indent, but_flag, Entity.Palm);
                }
            }
        }

        /// <summary>
        /// Resets the button to the grab-bar background color. A non-null size becomes both its
        /// fixed minimum size and its fixed size, and its single child node is then resized with
        /// recalculation on; a null size leaves sizing alone.
        /// </summary>
        public static void setupGrabBarButtons(string indent, MyDiagButton but, MySize sz)
        {
            but._myBackgroundColor = SysConst.kDef_GrabBar_BackColor;
            if (sz != null)
            {
                but.Set_fixed_MinSize(indent, sz);
                but.Set_fixed_Size(indent, sz);
                bool noRecalc = false;
                but.SetChildSingleNodeSize(indent, null, null, noRecalc);
            }
        }
                                                                          
        /// <summary>
        /// Sets the title text with every ".tma" occurrence removed, reapplies the header font
        /// size, and sets the horizontal alignment on the field and on its first child.
        /// </summary>
        public void setMyTitle(string indent, string title, eHorzAlign horz = eHorzAlign.Center)
        {
            MyDebug.DPrint_whereFrom(String.Format("{0} title:  '{1}'", indent, title), false);

            // string.Replace removes all occurrences, not only a trailing one. For example,
            // "a.tma.tma" becomes "a".
            _myTitle.SetMyString(indent, title.Replace(".tma", ""));
            _myTitle.SetChildren_FontSize(indent, headerFontSize);
            _myTitle.setMyHorzAlign(horz);
            _myTitle?.ChildFirst()?.setMyHorzAlign(horz);
        }

        /// <summary>
        /// Returns the title text up to its first space. Example: "Notes   2/5" gives "Notes". A
        /// title with no space, or one that starts with a space (index 0), is returned whole.
        /// </summary>
        public string getFileNameFromTitle()
        {
            string _name = _myTitle.GetMyString();

            // remove _1 worothing else after ,, maybe refine later to Test for:  '_' + number

            int idx = _name.IndexOf(" ");
            if (idx > 0)
            {
                _name = _name.Remove(idx);
                if (_name == "")
                    _name = _myTitle.GetMyString();
            }
            return _name;
        }

        /// <summary>
        /// Chooses the load path from the page diag's isCascaded flag and refreshes the help-flag
        /// icon. Unless noRecalc is set, it then recalculates the page diag's layout. Without a
        /// page diag, only that optional recalculation is attempted.
        /// </summary>
        public void setupGrabBarLayout(string indent, bool noRecalc = false, bool noRefresh = false)
        {
            MyPageDiag curPageDiag = Get_myPageDiag();
            if (curPageDiag != null)
            {
                if (curPageDiag.isCascaded)
                    LoadButtonsCascaded(indent);
                else 
                    LoadButtons_full(indent);
                HandleHeaderColors(indent, noRefresh);
            }
            // Get_myPageDiag is called again here with a null-conditional, so a missing page diag
            // simply skips the recalculation.
            if (!noRecalc)
                Get_myPageDiag()?.CalcSizeLayout(indent, eDebug.Turn_Off);

        } // setupGrabBarLayout

        /// <summary>
        /// Setting maximized clears minimized. Setting it to false leaves isMinimized as it was.
        /// </summary>
        public void setMaximized(bool tf)
        {
            isMaximized = tf;

            if (tf) isMinimized = false;
        }

        /// <summary>
        /// Setting minimized clears maximized. Setting it to false leaves isMaximized as it was.
        /// </summary>
        public void setMinimized(bool tf)
        {
            isMinimized = tf;

            if (tf) isMaximized = false;
        }

        /// <summary>
        /// Sends the owning window back one level through the logical window base, then returns
        /// DoNothing.
        /// </summary>
        private eKeyBehavior _my_SendBack(object o)
        {
            string indent = MyDebug.GetIndent("_my_SendBack");

            _myDiagWinBase.SendBackOneLeve_Logical(indent, false);

            return eKeyBehavior.DoNothing;
        }

        /// <summary>
        /// Turns off the current cursor and clears selections, adds a do-nothing delay, and queues
        /// a cascade to-do for the topmost page diag, so the re-layout happens from the to-do queue
        /// rather than inside the click.
        /// </summary>
        private eKeyBehavior _my_Minimize(object o)
        {
            string indent = MyDebug.GetIndent("_my_Minimize");

            MyDebug.DPrint(String.Format("{0}Clicked  {1}", indent, _myDiagWinBase?.namedPtr));

            setMinimized(false);

            APP.TurnCurrentCursorOff(indent);
            APP.ClearSelections(indent);

            APP.addDoNothingDelay(indent);

            MyPageDiag path = APP.getTopmostPageDiag();

            APP.addMyToDo(indent, APP.eToDo.eCascade, path, "_my_Minimize");

                return eKeyBehavior.DoNothing;
        }

        /// <summary>
        /// Marks the bar maximized, turns cascading off, reloads the buttons, then moves the window
        /// to the origin with the editor's free area as its size and sets the page's drawings to
        /// maximum size.
        /// </summary>
        public eKeyBehavior _my_Max(object o)
        {
            string indent = MyDebug.GetIndent("_my_Max");
            setMaximized(true);

            // Cascading is cleared before the layout call, so setupGrabBarLayout takes the
            // LoadButtons_full path and the bar gets its full button set.
            Get_myPageDiag()?.setisCascaded(indent, false);

            // Loads grab bar a siz equal to max size
            bool noRecalc = true;  // this will create 1 loop
            bool noRefresh = true;
            setupGrabBarLayout(indent, noRecalc, noRefresh);

            // Example: header panel 1200 wide and side panel 100 wide give width 1100. A user
            // space 800 high with a header 40 high on Windows gives 800 - (40 + 20) = 740.
            int whole_grid_w = MyForms.Form_Editor._this_._myHeaderPnl.myW;
            whole_grid_w -= MyForms.Form_Editor._mySideButPnl.myW;
            int whole_grid_h = APP.UserSpace_VS.myHeight;
            if (APP.isWin) whole_grid_h -= (MyForms.Form_Editor._this_._myHeaderPnl.myH + 20); // accounts for windows bar at top
            if (APP.isMAC) whole_grid_h -= (MyForms.Form_Editor._this_._myHeaderPnl.myH + 30); // accounts for windows bar at top

            MySize newSize = new MySize(whole_grid_w, whole_grid_h);

            // off to size the page max
            _myDiagWinBase.myMove(indent, new MyPoint(0, 0), newSize);   // being maximized.. pt 0,0 is where to the window

            // Once the window is resized, the page's drawings are set to their maximum size. A
            // missing page diag or page skips this step.
            MyPage myPage = Get_myPageDiag()?.GetChild_myPage();
            myPage?.SetMaxSize_Drawings(indent);

            return eKeyBehavior.DoNothing;

        }
        /// <summary>
        /// Prepares for a resize unless noRecalc is set: both window-state flags are cleared, and
        /// when a new size is given the buttons are reloaded with page recalculation on.
        /// </summary>
        public void ProcessBeforeResize(string indent, MySize newSize, bool noRecalc = false)
        {
            if (!noRecalc)
            {
                setMinimized(false);
                setMaximized(false);

                if (newSize != null) setupGrabBarLayout(indent, noRecalc);
            }
        }
        /// <summary>
        /// Hit-tests a touch against the visible header buttons and runs the action of the first
        /// one hit. It returns true when a button was found and false otherwise, including for
        /// title hits.
        /// </summary>
        public bool HandleTouchUp(string indent, MyPoint use_pt, bool debug_this = false)
        {
            // Converts the touch point to bar-local coordinates. Example: bar at (100, 50) and
            // touch at (130, 60) give offset (30, 10), which each button's Is_InChild test uses.
            MyPoint offset = use_pt - myLoc_Copy;
            MyPoint offset_child = new MyPoint();

            MyBase found_button = null;

            // check Close button
            if (found_button == null && _myCloseButton != null && _myCloseButton.Get_MyIsVisible())
                found_button = _myCloseButton?.Is_InChild(indent + "chk-cls: ", offset, ref offset_child, false, false, false, debug_this) as MyBase;

            // check PREV Navigation button
            if (found_button == null && _myPrevButton != null && _myPrevButton.Get_MyIsVisible())
                found_button = _myPrevButton?.Is_InChild(indent + "chk-prv: ", offset, ref offset_child, false, false, false, debug_this) as MyBase;

            // check SendBack button
            if (found_button == null && _mySendToBackBut != null && _mySendToBackBut.Get_MyIsVisible())
                found_button = _mySendToBackBut?.Is_InChild(indent + "chk-bk1: ", offset, ref offset_child, false, false, false, debug_this) as MyBase;

            // check NEXT Navigation button
            if (found_button == null && _myNextButton != null && _myNextButton.Get_MyIsVisible())
                found_button = _myNextButton?.Is_InChild(indent + "chk-nxt: ", offset, ref offset_child, false, false, false, debug_this) as MyBase;

            // check Max button
            if (found_button == null && _myMaxButton != null && _myMaxButton.Get_MyIsVisible())
                found_button = _myMaxButton?.Is_InChild(indent + "chk-max: ", offset, ref offset_child, false, false, false, debug_this) as MyBase;

            // check Min button
            if (found_button == null && _myMinButton != null && _myMinButton.Get_MyIsVisible())
                found_button = _myMinButton?.Is_InChild(indent + "chk-min: ", offset, ref offset_child, false, false, false, debug_this) as MyBase;

           //
           // for multi-pages
           //

            // check NEW Navigation button
            if (found_button == null && _myNewButton != null && _myNewButton.Get_MyIsVisible())
                found_button = _myNewButton?.Is_InChild(indent + "chk-new: ", offset, ref offset_child, false, false, false, debug_this) as MyBase;


            // check DEL Navigation button
            if (found_button == null && _myDelButton != null && _myDelButton.Get_MyIsVisible())
                found_button = _myDelButton?.Is_InChild(indent + "chk-del: ", offset, ref offset_child, false, false, false, debug_this) as MyBase;

            // check CPY Navigation button
            if (found_button == null && _myCopyButton != null && _myCopyButton.Get_MyIsVisible())
                found_button = _myCopyButton?.Is_InChild(indent + "chk-cpy: ", offset, ref offset_child, false, false, false, debug_this) as MyBase;

            // check ShareFile button
            if (found_button == null && _myShareFileButton != null && _myShareFileButton.Get_MyIsVisible())
                found_button = _myShareFileButton?.Is_InChild(indent + "chk-shr: ", offset, ref offset_child, false, false, false, debug_this) as MyBase;
            // check HelpFlag button

            if (found_button == null && _myHelpFlagButton != null && _myHelpFlagButton.Get_MyIsVisible())
                found_button = _myHelpFlagButton?.Is_InChild(indent + "chk-hfg: ", offset, ref offset_child, false, false, false, debug_this) as MyBase;

                // check EditReq button
            if (found_button == null && _myEditReqButton != null && _myEditReqButton.Get_MyIsVisible())
                found_button = _myEditReqButton?.Is_InChild(indent + "chk-edr: ", offset, ref offset_child, false, false, false, debug_this) as MyBase;

            // check EditOff button
            if (found_button == null && _myEditOffButton != null && _myEditOffButton.Get_MyIsVisible())
                found_button = _myEditOffButton?.Is_InChild(indent + "chk-off: ", offset, ref offset_child, false, false, false, debug_this) as MyBase;

            // check Icon button
            if (found_button == null && _myIconButton != null && _myIconButton.Get_MyIsVisible())
                found_button = _myIconButton?.Is_InChild(indent + "chk-icn: ", offset, ref offset_child, false, false, false, debug_this) as MyBase;

            // when a title is added to the file's header bar,, it can be expected to be clicked..
            // and should do nothing,, here... so not logging the message
            //
            // grab title 
            if (found_button == null && _myTitle != null && _myTitle.Get_MyIsVisible())
            {
                // A title hit shows the file's path name in an OK message box. found_button is
                // then cleared, so the title never runs a button action and the method returns
                // false.
                found_button = _myTitle?.Is_InChild(indent + "title: ", offset, ref offset_child, false, false, false, debug_this) as MyBase;  // do nothing Button....

                if (found_button != null)
                {
                    APP.SendMsgBox_OK(indent, fileInfo.PathName);
                }

                // never process title clicks
                found_button = null;
            }

            if (found_button != null) // 3 valid way to invoke the file so far button
            {// change color,, and then go perform the processing, we could set the touch down highlite

                if (debug_this)
                    MyDebug.DPrint(String.Format("{0} found_button.GetChild_myNode():           {1}  ",
                              indent, found_button.GetChild_myNode()?.namedPtr));

                // The action on the button's child node is preferred. The button's own action runs
                // only when its node has none, and onUp receives the found button either way.
                if (found_button.GetChild_myNode()?.ButtonClick_Action != null)
                {
                    found_button.GetChild_myNode()?.ButtonClick_Action.onUp(found_button);
                }
                else if (found_button?.ButtonClick_Action != null)
                {
                    found_button?.ButtonClick_Action.onUp(found_button);
                }

                // True tells the caller the touch was used by the header, even when neither the
                // node nor the button had an action to run.
                return true;
            }
            return false;

        } // HandleTouchUp

        /// <summary>
        /// A double click on the bar toggles between the maximized layout and the minimize handler,
        /// based on isMaximized.
        /// </summary>
        public void DblClk_handler(string indent)
        {
            if (isMaximized)
                _my_Minimize(null);
            else
                _my_Max(null);
        }

        /// <summary>
        /// Closes the file's window or dialog. It stops recording, clears selected fields, logs the
        /// page XML and a full dump, updates the share button for owned shared files, and queues an
        /// autosave if enabled. It then removes the window and either opens the picker or refreshes
        /// the remaining pages.
        /// </summary>
        public eKeyBehavior _my_Close(object o)
        {
            string indent = MyDebug.GetIndent("_my_Close");

            MyDebug.DPrint(String.Format("{0}Clicked", indent));

            // First get Diagwindow or diag associated with the Close  Before clearing edit states

            MyFilePicker._Recording = false;

            MyLogicalDiagBase _this_ = Get_myLogDiagWin();

            /* Stop all editing */
            APP.clearSelected_Fields(indent);
            String xml = _this_.GetChild_myPage()?.getPanelXml(indent);
            // The two font debug flags are saved here and written back after DumpAll, so forcing
            // them on for the dump does not change them for later code.
            bool __Debug_FontDefs = APP.__Debug_FontDefs;
            bool __Debug_ShowFontSize = APP.__Debug_ShowFontSize;
            if (APP.Debug_FontsAtInsert)
            {
                APP.__Debug_FontDefs = true;
                APP.__Debug_ShowFontSize = true;
            }
            _this_.GetChild_myPage()?.DumpAll("close file: ", 0, true);
            APP.__Debug_FontDefs = __Debug_FontDefs;
            APP.__Debug_ShowFontSize = __Debug_ShowFontSize;
            MyDebug.DPrint(String.Format("{0}xml: {1}", indent, xml), MyDebug.kNoTrim);

            // Only the owner of a shared file has the share-file button update run on close.
            if (fileInfo.isShared && fileInfo.Owner == MyCntx.Current_Login.UserName)
            {
                MyDiagButton but = _myShareFileButton;
                MyFilePicker.mySetShareFileBut_GB(but);
            }

            // The autosave is requested before the window is removed, so the page diag passed to
            // it is taken while the window is still in place.
            if (APP.AutoSaveEnabled)
                MyForms.Form_Picker.AutoSaveFileAsync_Loc(indent, Get_myPageDiag());

            // A logical window is removed and the top level refreshed. Otherwise the bar belongs
            // to a dialog, which is turned off through APP.Dialog_Off.
            if (_this_ != null) // a Window
            {
                MyDebug.DPrint(String.Format("{0}Remove {1}", indent, _this_.namedPtr));
                _this_.RemoveMe(indent);

                bool debug_this = false;
                APP.RefreshMe(indent, APP.TopLevel_VS, debug_this);
            }
            else
            {// is a dialog
                MyDialogBase _this_Diag = Get_myDiag();
                MyDebug.DPrint(String.Format("{0}Remove {1}", indent, _this_Diag?.namedPtr));

                APP.Dialog_Off(indent, _this_Diag);
            }

            // When no page is left open, a to-do is queued to open the picker form. Otherwise the
            // user space and the editor's side button panel are refreshed.
            if (APP.getTopmostMyPage() == null)
            {
                APP.addMyToDo(indent, APP.eToDo.eOpenForm, MyForms.eForms.eForm_Picker, "_my_Close");
            }
            else
            {
                bool debug_this = false;
                APP.RefreshMe(indent, APP.UserSpace_VS, debug_this);

                // no onToolTip_state_GB() so this refresh
                MyForms.Form_Editor._mySideButPnl.refreshMe_BM(indent);
            }

            return eKeyBehavior.DoNothing;
        }

        /// <summary>
        /// Page navigation runs later through the to-do queue, and only when the clicked object
        /// resolves to a button that passes its enable check with false as the flag.
        /// </summary>
        public eKeyBehavior _my_Prev(object o)
        {
            string indent = MyDebug.GetIndent("_my_Prev");

            MyDebug.DPrint(String.Format("{0}Clicked", indent));

            MyDiagButton but = (o as MyBase).Get_myDiagButton();
            if (but != null && but.handleEnableCheck(indent, false))
            {
                APP.addMyToDo(indent, APP.eToDo.eButton_GB_Prev, o as MyBase, "_my_Prev");
            }

                return eKeyBehavior.DoNothing;
        }

        /// <summary>
        /// Same pattern as _my_Prev, queuing the next-page to-do with the clicked object.
        /// </summary>
        public eKeyBehavior _my_Next(object o)
        {
            string indent = MyDebug.GetIndent("_my_Next");

            MyDebug.DPrint(String.Format("{0}Clicked", indent));
            MyDiagButton but = (o as MyBase).Get_myDiagButton();
            if (but != null && but.handleEnableCheck(indent,false))
            {
                APP.addMyToDo(indent, APP.eToDo.eButton_GB_Next, o as MyBase, "_my_Next");
            }

                return eKeyBehavior.DoNothing;
        }

        /// <summary>
        /// Queues the new-page to-do when the button passes its enable check with true as the flag,
        /// the same flag used by Copy and Delete.
        /// </summary>
        public eKeyBehavior _my_NewPage(object o)
        {
            string indent = MyDebug.GetIndent("_my_NewPage");

            MyDebug.DPrint(String.Format("{0}Clicked", indent));

            MyDiagButton but = (o as MyBase).Get_myDiagButton();
            if (but != null && but.handleEnableCheck(indent, true))
            {
                APP.addMyToDo(indent, APP.eToDo.eButton_GB_New, o as MyBase, "_my_NewPage");
            }

                return eKeyBehavior.DoNothing;
        }

        /// <summary>
        /// Queues the copy-page to-do under the same enable check as New and Delete.
        /// </summary>
        public eKeyBehavior _my_Copy(object o)
        {
            string indent = MyDebug.GetIndent("_my_Copy");

            MyDebug.DPrint(String.Format("{0}Clicked", indent));

            MyDiagButton but = (o as MyBase).Get_myDiagButton();
            if (but != null && but.handleEnableCheck(indent, true))
            {
                APP.addMyToDo(indent, APP.eToDo.eButton_GB_Copy, o as MyBase, "_my_Copy");
            }

                return eKeyBehavior.DoNothing;
        }

        /// <summary>
        /// Queues the delete-page to-do. Whether deleting is allowed is shown by
        /// onToolTip_state_GB, which disables this button for single-page files.
        /// </summary>
        private eKeyBehavior _my_Del(object o)
        {
            string indent = MyDebug.GetIndent("_my_Del");

            MyDebug.DPrint(String.Format("{0}Clicked", indent));

            MyDiagButton but = (o as MyBase).Get_myDiagButton();
            if (but != null && but.handleEnableCheck(indent, true))
            {
                APP.addMyToDo(indent, APP.eToDo.eButton_GB_Del, o as MyBase, "_my_Del");
            }

                return eKeyBehavior.DoNothing;
        }

        /// <summary>
        /// Sets the disabled, disconnected, color and tooltip-text fields of tc for the help-flag,
        /// share, non-live-share, edit-off and edit-request buttons by comparing button with the
        /// passed instances. Any other button returns tc unchanged, and text is only built when
        /// getTips is true.
        /// </summary>
        public static MyButtonTip.ToolTip_Contents getButtonTip_for(
                                                    string indent,
                                                    MyDiagButton button,
                                                    MyColor color,
                                                    MyFileInfo fi,
                                                    bool getTips,
                                                    bool my_file,
                                                    bool edited_by_me,
                                                    MyButtonTip.ToolTip_Contents tc,

                                                    MyDiagButton the_HelpFlagButton,
                                                    MyDiagButton the_myCallButton,
                                                    MyDiagButton the_myMuteButton,
                                                    MyDiagButton the_ShareFileButton,
                                                    MyDiagButton the_NotLiveShareButton_RO,
                                                    MyDiagButton the_EditReqButton,
                                                    MyDiagButton the_EditOffButton,
                                                    bool debug_this)

        {
            // The help flag is marked disconnected when the file is not shared. Its general
            // description goes into strs_1 either way.
            if (button == the_HelpFlagButton)
            {
                if (!fi.isShared)
                {
                    tc.disconnected = true;

                    if (getTips)
                        tc.strs = MyForms.createToolTips("Disabled:", fi.FileName + " is not shared.");
                }

                if (getTips)
                    tc.strs_1 = MyForms.createToolTips("When shared, this Raised Hand flag can be set ", "to get the attention of your teacher/tutor.");
            }
            ///////
            else if (button == the_ShareFileButton)
            {
                // The share button stays enabled for shared or MyDocs files, and also for files in
                // a shareable local directory. Only files matching none of these are disabled.
                if (debug_this)
                    MyDebug.DPrint(String.Format("{0} ShareFileButton: {1}", indent, button.namedPtr), false);
                // The share list is fetched on every call, even when getTips is false.
                string[] stmps = MyForms.Form_Register.getTopOfShareFile_List();
                if (fi.isShared || fi.isMyDocsFile) // isMyDocsFile: any file you own,, inclu,ding __RO, __SnD, etc
                {
                    if (debug_this)
                        MyDebug.DPrint(String.Format("{0} is shared ShareFileButton: {1}", indent, button.namedPtr), false);
                }
                else
                {
                    if (!fi.isInShareableLocalDir)
                    {
                        tc.disabled = true;
                        tc.color = SysConst.kDef_Button_Disabled_FontColor;
                        if (getTips)
                            tc.strs = MyForms.createToolTips("Disabled: ");
                    }
                }

                if (getTips)
                {
                    tc.strs_1 = MyForms.createToolTips("File Sharing (called ShareFile) is valid for files in the ");
                    tc.stack_1 = MyForms.setTxt_Icons_MyStk(indent, "  [ ", Entity.kDir_Ent, " " + MyCntx.Current_Login.NickName + " ] folder only.");

                    tc.strs_2 = MyForms.createToolTips("Setting this flag will share the file.", fi.FileName + " can then be accessed by the users that ");
                    tc.stack_2 = MyForms.setTxt_Icons_MyStk(indent, "  are in the [", Entity.ShareFile_lg, " ShareFile ] list. on the [ ", Entity.Contacts_lg, " ] page.");

                    tc.strs_3 = MyForms.createToolTips("Users who have access to this file");
                    tc.stack_3 = MyForms.setTxt_Icons_MyStk(indent, "  will find them in their [", Entity.ShareFile_lg, " ShareFile ] folder.");
                }

                // Up to three names go into strs_4, padded with empty strings. Example: a two-name
                // list gives the two names followed by "".
                if (APP.isValid(stmps))
                    if (getTips)
                        tc.strs_4 = MyForms.createToolTips("Some users we have given access to these files:",
                        (stmps.Length >= 1) ? stmps[0] : "",
                        (stmps.Length >= 2) ? stmps[1] : "",
                        (stmps.Length >= 3) ? stmps[2] : "");

            }
            ///////
            else if (button == the_NotLiveShareButton_RO)
            {
                {
                    // This button is always disabled with the disabled font color, whatever the
                    // file's state.
                    tc.disabled = true;
                    tc.color = SysConst.kDef_Button_Disabled_FontColor;

                    if (getTips)
                        tc.strs = MyForms.createToolTips("Live-Share feature not available for these files.", "Always Disabled for files not in the ");

                    if (getTips)
                        tc.stack_1 = MyForms.setTxt_Icons_MyStk(indent, "  [ ", Entity.kDir_Ent, " " + MyCntx.Current_Login.NickName + " ] folder ");
                }
            }
            ///////
            else if (button == the_EditOffButton)
            {

                // Edit-off is usable only for a shared file that the user does not own and is
                // editing. Example: shared, owned by someone else, and EditedBy empty or the
                // current user gives an enabled button; any other case leaves it disconnected.
                if (!fi.isShared)
                {
                    // if not, skip enabling the button
                    tc.disconnected = true;
                }
                else
                {
                    if (my_file)
                    {
                        tc.disconnected = true;
                    }
                    else
                    {
                        if (edited_by_me)
                        {
                            if (getTips)
                                tc.strs = MyForms.createToolTips(fi.FileName + " is shared.");
                        }
                        else
                        {
                            tc.disconnected = true;
                        }

                        if (getTips)
                            tc.strs_1 = MyForms.createToolTips("When shared, this button will remove our edit ", "privilege and be granted back to the file owner.");
                    }
                }
            }
            ///////
            else if (button == the_EditReqButton)
            {
                if (debug_this)
                    MyDebug.DPrint(String.Format("{0} _myEditReqButton state: {1}", indent, button.namedPtr), false);

                // Edit-request is disconnected for files that are not shared. For shared files it
                // is disabled while this user holds the edit privilege, and enabled with an
                // explanatory tooltip otherwise.
                if (!fi.isShared) // last, since .isShared returns TRUE when it is in the MyDocs folder
                {
                    // if not, skip enabling the button
                    tc.disconnected = true;
                    if (debug_this)
                        MyDebug.DPrint(String.Format("{0} _myEditReqButton not connected: {1}", indent, button.namedPtr), false);
                }
                else
                {
                    if (edited_by_me)
                    {
                        if (debug_this)
                            MyDebug.DPrint(String.Format("{0} _myEditReqButton is disabled: ", indent), false);

                        tc.disabled = true;
                        tc.color = SysConst.kDef_Button_Disabled_FontColor;

                        if (getTips)
                            tc.strs = MyForms.createToolTips("Disabled: ", fi.FileName + " is not shared.");

                        if (getTips)
                            tc.strs_1 = MyForms.createToolTips("When shared, this button will grant our edit ", "privilege. It is automatically granted on request.");
                    }
                    else 
                    {   // is disabled when in disconnected state...
                        //           not our file...
                        //           ... but not currently edited by us

                        if (getTips)
                        {
                            if (my_file)
                            {
                                if (!edited_by_me)
                                    tc.strs = MyForms.createToolTips(fi.FileName + " is shared.",
                                    "This button will set the", 
                                    "edit privilege back to ourselves.");
                                else
                                    tc.strs = MyForms.createToolTips(fi.FileName + " is shared.", 
                                    "When shares, this button will ",
                                    "turn off our edit privilege.");
                            }
                            else
                                tc.strs = MyForms.createToolTips(fi.FileName + " is shared.",
                                    "This button will grant our edit privilege. ",
                                    "It is automatically granted on request.");
                        }
                    }
                }
            }

            // tc is the same object passed in, now updated, so callers may use either reference.
            return tc;
        }

        /// <summary>
        /// Tooltip-state delegate for the header buttons. It returns a fresh tc, updated from the
        /// file's sharing, ownership, EditedBy and page count. The share and edit buttons are
        /// handed to getButtonTip_for, and the page and send-back buttons are handled here.
        /// </summary>
        public MyButtonTip.ToolTip_Contents onToolTip_state_GB(string indent, 
                                                            MyDiagButton button, 
                                                            MyColor color,
                                                            bool getTips)
        {
            bool debug_this = false;

            MyButtonTip.ToolTip_Contents tc = new MyButtonTip.ToolTip_Contents(indent, button, null, null, null, null, null, null, null, null);

            MyFileInfo fi = fileInfo;   // contains our file map to these buttons
            // Without fileInfo the default tc is returned, with none of the disabled or
            // disconnected fields set here.
            if (fi == null) return tc;

            // This is to see if its File is REad Only flagged by the title
            bool readonly1 = fi.isReadOnly("") // a file or a folder can have "_RO" in title making it read only
                                || APP.isPhone_ReadOnly;
            bool shareable = fi.isInShareableLocalDir || fi.isShared;

            if (debug_this)
                MyDebug.DPrint_Output(String.Format("{0} fi's                      dir: {1}       button: {2}", indent, fi.parent.Nickname, button.namedPtr));
            if (debug_this)
                MyDebug.DPrint_Output(String.Format("{0} fi's fi.isInShareableLocalDir: {1}   ", indent, fi.isInShareableLocalDir));
            if (debug_this)
                MyDebug.DPrint_Output(String.Format("{0} fi's              fi.isShared: {1}   ", indent, fi.isShared));
            if (debug_this)
                MyDebug.DPrint_Output(String.Format("{0} fi's            fi.isReadOnly: {1}   ", indent, fi.isReadOnly("")));


            MyPageDiag myPageDiag = Get_myPageDiag();
            if (myPageDiag != null)
            {
                int answers_only, total_answers;
                // The total page count comes back through total_answers. A count above one makes
                // the file multi-page.
                answers_only = myPageDiag.PagesWithAnswerMarked(indent, out total_answers);
                if (debug_this)
                    MyDebug.DPrint(String.Format("{0} here A.1:  {1}   for {2}", indent, color, button?.namedPtr), false);

                bool multiPage = total_answers > 1;
                bool my_file = fi.Owner == MyCntx.Current_Login.UserName;
                bool edited_by_me = true;   // if never edited, edit by me is true == always edit enabled

                if (APP.isValid(fileInfo.EditedBy))
                {
                    if (fileInfo.EditedBy != MyCntx.Current_Login.UserName)
                    {
                        edited_by_me = false;       // not me, so disable the button
                    }
                }

                String txt = fileInfo.FileName;

                if (button == _myPrevButton || button == _myNextButton)
                {

                    String tip_txt = "previous";
                    if (button == _myNextButton) tip_txt = "next";

                    if (!multiPage)
                    {
                        tc.disabled = true;
                        tc.color = SysConst.kDef_Button_Disabled_FontColor;
                        tc.strs = MyForms.createToolTips("Disabled:");
                    }
                    else if (
                        (button == _myPrevButton && myPageDiag.curPageIdx == 0)
                        || (button == _myNextButton && myPageDiag.curPageIdx == (total_answers - 1)))
                    {
                        // Example: with 3 pages, Prev is disabled at curPageIdx 0 and Next is
                        // disabled at curPageIdx 2. A single-page file disables both in the branch
                        // above.
                        tc.disabled = true;
                        tc.color = SysConst.kDef_Button_Disabled_FontColor;

                        if (getTips)
                            tc.strs = MyForms.createToolTips("Disabled:");
                    }

                    if (getTips)
                    {
                        if (getTips)
                            tc.strs_1 = MyForms.createToolTips("Navigates to the " + tip_txt + " page",
                                                            "next pages for multi-page files.",
                                                            fi.FileName + " has " + total_answers + " pages.");
                    }
                }

                // These five buttons return straight from getButtonTip_for, with null for the call
                // and mute buttons, so nothing later in this method applies to them.
                if (button == _myHelpFlagButton
                    || button == _myShareFileButton
                    || button == _myNotLiveShareButton_RO
                    || button == _myEditReqButton
                    || button == _myEditOffButton)
                { // not to be done in phone mode



                    return getButtonTip_for(indent, button, color, fi, getTips, my_file, edited_by_me, tc,

                            _myHelpFlagButton, null, null,
                            _myShareFileButton, _myNotLiveShareButton_RO,
                            _myEditReqButton, _myEditOffButton, debug_this);
                }
                /////////
                else if (button == _myNewButton
                    || button == _myDelButton
                    || button == _mySendToBackBut
                    || button == _myCopyButton)
                {

                    // On a shared file, New, Delete, Copy and Send back are disabled unless this
                    // user holds the edit privilege. The text points to the edit-request or
                    // edit-off button.
                    if (fi.isShared)
                    {
                        if (!edited_by_me)
                        {
                            tc.disabled = true;
                            tc.color = SysConst.kDef_Button_Disabled_FontColor;

                            if (getTips)
                                tc.strs = MyForms.createToolTips("Disabled:", fi.FileName + " is a shared file.", "We can request edit privilege using");
                            if (getTips)
                                tc.stack_1 = MyForms.setTxt_Icons_MyStk(indent, "the Request Edit button [ ", Entity.EditReq, " ] on the right");
                            if (getTips)
                                tc.strs_2 = MyForms.createToolTips("side of the file's header bar.");
                        }
                        else
                        {
                            if (getTips)
                                tc.strs = MyForms.createToolTips(fi.FileName + " is a shared file that we", "currently have edit privilege.", "The Edit privilege can be turned off using");
                            if (getTips)
                                tc.stack_1 = MyForms.setTxt_Icons_MyStk(indent, "the Edit-Off button [ ", Entity.EditOff_lg, " ] on the ");
                            if (getTips)
                                tc.strs_2 = MyForms.createToolTips("right side of the file's header bar.");
                        }

                        // Delete is also disabled on a single-page file, so the last page cannot
                        // be removed.
                        if (button == _myDelButton)
                        {
                            if (!multiPage)
                            {
                                tc.disabled = true;
                                tc.color = SysConst.kDef_Button_Disabled_FontColor;

                                if (getTips)
                                    tc.strs_3 = MyForms.createToolTips("Delete button Disabled:", "Not allowed to delete the last page of a file. ");
                            }

                            if (getTips)
                                tc.strs_4 = MyForms.createToolTips("Delete the current page of a multi-page file.");
                        }
                        // In the shared branch these labels are written to strs whether or not
                        // getTips is set, and they replace the text set above.
                        if (button == _myNewButton) tc.strs = MyForms.createToolTips("Insert button:", "Inserts a new page at", "the end of this file.");
                        if (button == _myCopyButton) tc.strs = MyForms.createToolTips("Copy button:", "Copy the current page", "and insert after it.");
                        if (button == _mySendToBackBut) tc.strs = MyForms.createToolTips("Send this file back one level.");
                    }
                    else
                    {// is disabled for not my file, so no shared edit feature is allowed
                        // On a file that is not shared, a read-only title or phone read-only mode
                        // disables these buttons. Otherwise only tooltip text is filled in.
                        if (readonly1)
                        {
                            tc.disabled = true;
                            tc.color = SysConst.kDef_Button_Disabled_FontColor;
                            if (getTips)
                                tc.strs = MyForms.createToolTips(fi.FileName + " is read only.");
                        }
                        else 
                            if (getTips)
                        { // references to these items are strong enough to need a notice
                            // Delete's disabled state for single-page files is set by
                            // get_del_key_ToolTip_Contents, which is only reached here when
                            // getTips is true.
                            if (button == _myDelButton) get_del_key_ToolTip_Contents(indent, tc, multiPage);
                            if (button == _myNewButton) tc.strs = MyForms.createToolTips("Insert button:", "Inserts a new page at", "the end of this file.");
                            if (button == _myCopyButton) tc.strs = MyForms.createToolTips("Copy button:", "Copy the current page", "and insert after it.");
                            if (button == _mySendToBackBut) tc.strs = MyForms.createToolTips("Send this file back one level.");
                        }
                    }
                }
            }
            if (debug_this)
                MyDebug.DPrint(String.Format("{0} return {1}   for {2}", indent, color, button?.namedPtr), false);


            return tc;
        }

        /// <summary>
        /// For a single-page file it marks tc disabled with the disabled color and two lines of
        /// text. In every case it sets the general description in strs_2.
        /// </summary>
        public void get_del_key_ToolTip_Contents(string indent, MyButtonTip.ToolTip_Contents tc, bool multiPage)
        {
            if (!multiPage)
            {
                tc.disabled = true;
                tc.color = SysConst.kDef_Button_Disabled_FontColor;

                tc.strs = MyForms.createToolTips("Disabled:");
                tc.strs_1 = MyForms.createToolTips("Not allowed to delete the last page of a file. ");
            }

            tc.strs_2 = MyForms.createToolTips("Delete the current page of a multi-page file.");
        }
    } // class MyGrabBar
} // FenvaTra
