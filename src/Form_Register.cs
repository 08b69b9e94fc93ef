/*
 * Drives a page for managing users and groups; each control is fetched on demand by name through
 * getInstance, and the static properties below re-read those accessors on every use instead of
 * caching. FixLayoutOrder styles the buttons, fills the header and shows a "Please Wait" message.
 * InitDiag then sizes the form, creates the user list, sets the keyboard navigation order, reloads
 * the list and hides the message again. OnFormOpen prepares the list buttons, and OnFormClose
 * empties the user text box. getExtraHelpStk builds the help entries that describe the Group and
 * User pages.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DebugStuff;
using TMA_Cloud;
using static DebugStuff.Global;
using static DebugStuff.MyDebug;
using static FenvaTra.ML;
using static FenvaTra.MyForms;
using static TMA_Cloud.CloudML;
using static TMA_Cloud.xCloud;


namespace FenvaTra {
public partial class MyForms {
  public partial class Form_Register : MyFormType {
    /// <summary>
    /// Each override passes its own name through __METHOD__ to getInstance for the instance ___inst
    /// and casts the result. If the name resolves to a different kind of control, the explicit cast
    /// throws InvalidCastException.
    /// </summary>
    public override MyControl_Button helpContentsBut() { return (MyControl_Button)getInstance(__METHOD__("helpContentsBut"), ___inst); }
    public override MyControl_Panel msgPnl() { return (MyControl_Panel)getInstance(__METHOD__("msgPnl"), ___inst); }
    public override MyControl_Panel msgBorderPnl() { return (MyControl_Panel)getInstance(__METHOD__("msgBorderPnl"), ___inst); }
    public override MyControl_Panel msgInnerPnl() { return (MyControl_Panel)getInstance(__METHOD__("msgInnerPnl"), ___inst); }
    public override MyControl_Panel msgIcon() { return (MyControl_Panel)getInstance(__METHOD__("msgIcon"), ___inst); }
    public override MyControl_Label msgLbl_5() { return (MyControl_Label)getInstance(__METHOD__("msgLbl_5"), ___inst); }
    public override MyControl_Label msgLbl_4() { return (MyControl_Label)getInstance(__METHOD__("msgLbl_4"), ___inst); }
    public override MyControl_Label msgLbl_3() { return (MyControl_Label)getInstance(__METHOD__("msgLbl_3"), ___inst); }
    public override MyControl_Label msgLbl_2() { return (MyControl_Label)getInstance(__METHOD__("msgLbl_2"), ___inst); }
    public override MyControl_Label msgLbl_1() { return (MyControl_Label)getInstance(__METHOD__("msgLbl_1"), ___inst); }
    public override MyControl_Button msgCancelBut() { return (MyControl_Button)getInstance(__METHOD__("msgCancelBut"), ___inst); }
    public override MyControl_Button msgOKBut() { return (MyControl_Button)getInstance(__METHOD__("msgOKBut"), ___inst); }
    public override MyControl_Button msgBut_1() { return (MyControl_Button)getInstance(__METHOD__("msgBut_1"), ___inst); }
    public override MyControl_Button msgBut_2() { return (MyControl_Button)getInstance(__METHOD__("msgBut_2"), ___inst); }
    public override MyControl_Button msgBut_3() { return (MyControl_Button)getInstance(__METHOD__("msgBut_3"), ___inst); }
    public override MyControl_Button msgBut_4() { return (MyControl_Button)getInstance(__METHOD__("msgBut_4"), ___inst); }
    public override MyControl_Button msgBut_5() { return (MyControl_Button)getInstance(__METHOD__("msgBut_5"), ___inst); }
    public override MyControl_Button msgBut_6() { return (MyControl_Button)getInstance(__METHOD__("msgBut_6"), ___inst); }
    public override MyControl_Button msgBut_7() { return (MyControl_Button)getInstance(__METHOD__("msgBut_7"), ___inst); }
    public override MyControl_Button msgBut_8() { return (MyControl_Button)getInstance(__METHOD__("msgBut_8"), ___inst); }
    public override MyControl_Button msgCustomBut_0() { return (MyControl_Button)getInstance(__METHOD__("msgCustomBut_0"), ___inst); }
    public override MyControl_Button msgCustomBut_1() { return (MyControl_Button)getInstance(__METHOD__("msgCustomBut_1"), ___inst); }
    public override MyControl_Button msgCustomBut_2() { return (MyControl_Button)getInstance(__METHOD__("msgCustomBut_2"), ___inst); }
    public override MyControl_Button msgCustomBut_3() { return (MyControl_Button)getInstance(__METHOD__("msgCustomBut_3"), ___inst); }
    public override MyControl_Button msgCustomBut_4() { return (MyControl_Button)getInstance(__METHOD__("msgCustomBut_4"), ___inst); }
    public override MyControl_Button msgCustomBut_5() { return (MyControl_Button)getInstance(__METHOD__("msgCustomBut_5"), ___inst); }

    public override string getXmlStr() { return __xml_str__; }

    public override void drdBackButtonPress(string indent) {
      // Sends the back-button press to the same handler as the form's own back button, so both
      // paths behave the same way.
      BT_Clk__backBut(indent);
    }
    public override void clearListSelections(string indent) {
      // The null-conditional makes this a no-op until InitDiag has created _myUser_List.
      _myUser_List?.clearSelection(indent);
    }
    public override void OnFormClose(string indent) {
      // Empties the user text box so the next opening does not show the last entry; the null check
      // covers a control that is not yet resolvable.
      if(_myUser_UserTB != null) { _myUser_UserTB.myText = ""; }
    }
    public override void OnFormOpen(string indent) {
      MyDebug.DPrint($"{indent}{NamedPtr}");
      // List buttons are set up on every opening, not only once at initialisation.
      setupWhichListButtons(indent);
    }
    public override void futureMethod_0(string indent) { }
    public override MyControl_Button get_myHamburgerBut() { return hamburgerBut(); }
    public override void doOnSelected(string indent, MyControl_ListView list, int row) {
    }
    /// <summary>
    /// These properties hold no state; each read calls the accessor again, so they always reflect
    /// whatever getInstance returns at that moment.
    /// </summary>
    public static MyControl_Button _myFilesBut { get { return filesBut(); } }
    public static MyControl_Button _myShareFilesBut { get { return shareFilesBut(); } }
    public static MyControl_Button _myHomeBut { get { return homeBut(); } }
    public static MyControl_Button _myOpenPickerBut { get { return openPickerBut(); } }
    static MyControl_Panel _myAddUserPnl { get { return addUserPnl(); } }
    public static  MyControl_Button _myRldBut { get { return RldBut(); } }
    public static MyControl_Button _mySyncUsersBut { get { return syncUsersBut(); } }
    public static MyControl_Button _myUser_DelAllBut { get { return delAllBut(); } }
    static MyControl_Label _myUserLbl { get { return userLbl(); } }
    public static  MyControl_TextBox _myUser_UserTB { get { return User_UserTB(); } }
    public static MyControl_Button _myUser_SaveBut { get { return User_SaveBut(); } }
    public static MyControl_Button _myPasteClipboard { get { return pasteClipboard(); } }
    public static  MyControl_Button _myEnableUserBut { get { return enableBut(); } }
    static MyControl_Panel _myLabelPnl { get { return labelPnl(); } }
    static MyControl_Label _myLabel_1 { get { return label_1(); } }
    static MyControl_Label _myLabel_2 { get { return label_2(); } }
    static MyControl_Panel _myUser_ListPnl { get { return User_ListPnl(); } }
    static MyControl_Panel _myNonKeyboardPnlBrdr { get { return nonKeyboardPnlBrdr(); } }
    static MyControl_Panel _myNonKeyboardPnl { get { return nonKeyboardPnl(); } }
    /// <summary>
    /// Logs the contact under the selected row of a double-clicked list. The explicit cast throws
    /// if the row holds a non-null object that is not a MyGroupContact. A null row is skipped. For
    /// row 3, the log reads "Usr-DblClk:  list: &lt;form ptr&gt; row: 3 '&lt;contact text&gt;'".
    /// </summary>
    public void Usr_List_DoubleClick(MyControl_ListView theList) {
      string cm = "Usr-DblClk: ";
      int r = theList.List_SelectedRow;
      MyGroupContact u = (MyGroupContact)theList.getObjAryAtRow(r);
      if(u != null) {
        MyDebug.DPrint($"{cm} list: {Dynamics.NamedPtr(theList.myForm)}         row: {r}     '{u.ToString()}'");
      }
    }

    public override void DumpMe(string indent) {
      DumpForm(indent, this);
    }
    public override void refreshMe(string indent="") {
      MyDebug.DPrint($"{indent}{Name} ");
      // Refreshes the base form first, then the list panel, and then the list inside it. All three
      // calls are null-conditional, so a refresh before InitDiag skips the list parts.
      _this_?.baseMyRefresh(indent);

      _myUser_ListPnl?.refreshMe_BM(indent);
      _myUser_List?.refreshMe_BM(indent);
    }

    public override void getExtraHelpStk(string indent, MyLinkedList<HelpInfo> help_list) { 
      // Standard help entries go first; the Group page and User page sections follow in display
      // order. Each makeHelpItem pairs an Entity icon with its text.
      setupExtraHelp_Standard(indent, help_list);
      const bool ALL_CENTERED = true;
      EntityPair en = null;

      // The section header has no entity (null) and is centered; ordinary entries use the default
      // alignment.
      makeHelpItem(indent, help_list, null, "---------------- Group Page ------------- ", ALL_CENTERED);
      en = Entity.Space;
      // en is reassigned before each item. The icon shown is whatever en holds when makeHelpItem
      // is called.
      makeHelpItem(indent, help_list, en, "The Group page is used to create Groups. Each user in a Group will " + 
                                 "automatically have a Blue read-only folder available in the TMA-Picker with the " +
                                 " Group name format: nickname:group_name");
      en = Entity.Plus;
      makeHelpItem(indent, help_list, en, "Creates a new Group. ");
      en = Entity.Save;
      makeHelpItem(indent, help_list, en, "Saves/modifies the selected group.  Can change the Group Name " +
                                " Can to or from a Shared Group.    " +
                                "Any changes will be reflected the next time users login.  " );
      en = Entity.DeleteItem;
      makeHelpItem(indent, help_list, en, $"Deletes the selected Group. Note: this cannot be undone.");
      en = Entity.Reload;
      makeHelpItem(indent, help_list, en, "Reloads the selected group's users");
      en = Entity.ChkBoxUnChecked;
      makeHelpItem(indent, help_list, en, kTT_ShareFiles);
      en = Entity.EditReq;
      makeHelpItem(indent, help_list, en, kTT_EditReq);
      en = Entity.B_icon_circle;
      makeHelpItem(indent, help_list, en, "The Icon or photo of the user which currently has access will be displayed " +
                                " in the files's grab-bar " +
                                " If monitoring a file with another editor, changes will be " +
                                " refreshed in real time so it is possible for teachers/tutors/others " +
                                " to watch and help students in real time");


      en = Entity.Space;
      // en stays at Entity.Space for the header and the two user-name entries that follow, so all
      // three show the same space entity.
      makeHelpItem(indent, help_list, en, "---------------- User Page ------------- ", ALL_CENTERED);
      makeHelpItem(indent, help_list, en, kTT_UserName1);
      makeHelpItem(indent, help_list, en,
          kTT_UserName2 + " On save, all the users will be added to the Group.  The users need not be valid here. If a user isn't created yet, TMA will create the user " +
          " with password of 'pass' and mark it not-validated. The first login attempt will " +
          " with a message that validation is required. ");
      en = Entity.Save;
      makeHelpItem(indent, help_list, en, "Saves/Modified selected User. ");
      en = Entity.DeleteItem;
      makeHelpItem(indent, help_list, en, "Deletes the selected User. Note: this cannot be undone. ");
      en = Entity.ChkBoxUnChecked;
      makeHelpItem(indent, help_list, en, "Allow Edit: Setting this and save/create will give the selected user edit privileges to the selected Group's folder ");
    }
    public override void FixLayoutOrder(string indent) {

        // Five buttons get the form colors and a thin right-hand border. The reload button gets
        // borders on both sides. The share and files buttons get colors only and keep their
        // existing borders.
        setupFormButtonColors(_myPasteClipboard);
        _myPasteClipboard.myVS.setBorderType(eBorderType.Right | eBorderType.Thin, eBorderType.none, eBorderType.none, eBorderType.none);
        setupFormButtonColors(_mySyncUsersBut);
        _mySyncUsersBut.myVS.setBorderType(eBorderType.Right | eBorderType.Thin, eBorderType.none, eBorderType.none, eBorderType.none);
        setupFormButtonColors(_myUser_DelAllBut);
        _myUser_DelAllBut.myVS.setBorderType(eBorderType.Right | eBorderType.Thin, eBorderType.none, eBorderType.none, eBorderType.none);
        setupFormButtonColors(_myUser_SaveBut);
        _myUser_SaveBut.myVS.setBorderType(eBorderType.Right | eBorderType.Thin, eBorderType.none, eBorderType.none, eBorderType.none);
        setupFormButtonColors(_myEnableUserBut);
        _myEnableUserBut.myVS.setBorderType(eBorderType.Right | eBorderType.Thin, eBorderType.none, eBorderType.none, eBorderType.none);
        setupFormButtonColors(_myRldBut);
        _myRldBut.myVS.setBorderType(eBorderType.Left | eBorderType.Right | eBorderType.Thin, eBorderType.none, eBorderType.none, eBorderType.none);
        setupFormButtonColors(_myShareFilesBut);
        setupFormButtonColors(_myFilesBut);
    


      // One derived color, computed from two SysConst values, is applied to all eight buttons.
      // This overrides any back color setupFormButtonColors set above.
      var yvr = SysConst.kContentPnl_BackColor - SysConst.kMac_Adjust_BackColor;
      _myUser_SaveBut.myBackColor = yvr;
      _myPasteClipboard.myBackColor = yvr;
      _myEnableUserBut.myBackColor = yvr;
      _myShareFilesBut.myBackColor = yvr;
      _myFilesBut.myBackColor = yvr;
      _mySyncUsersBut.myBackColor = yvr;
      _myUser_DelAllBut.myBackColor = yvr;
      _myRldBut.myBackColor = yvr;

      // Passed to loadCommonControlPtrs below as its load flag.
      const bool LOAD = true;







      // Header buttons are added in this order: hamburger, keyboard, the picker (non-phone only),
      // share files, then files. The home button is hidden in both branches.
      addButtonToHeader(indent, hamburgerBut(), kTT_Hamburger);
      addButtonToHeader(indent, keyboardBut(), kTT_Keyboard);
      if(!APP.isPhone) {
        homeBut().setVisible(indent, false);
        addButtonToHeader(indent, _myOpenPickerBut, kTT_FilePicker, onToolTip_state);
      }
      else {
        homeBut().setVisible(indent, false);
        openPickerBut().setVisible(indent, false);
      }
      addButtonToHeader(indent, _myShareFilesBut, null, onToolTip_state);
      addButtonToHeader(indent, _myFilesBut, null, onToolTip_state);

      if(! APP.isPhone) {
        // Width multipliers (4 for share files, 6 for files) apply only to non-phone layouts; on
        // phones the buttons keep the default width.
        _myShareFilesBut.DrdKludge_Width_Multiplier = 4;
        _myFilesBut.DrdKludge_Width_Multiplier = 6;
      }

      touchBehaviorBut().setVisible(indent, false);
      // _myNextBut is assigned before loadCommonControlPtrs runs, so it is already set when the
      // common control pointers load.
      _myNextBut = forwardBut();
      loadCommonControlPtrs(indent, null, LOAD);

      _myNonKeyboardPnlBrdr.myBackColor = SysConst.kContentPnl_BorderColor;
      _myNonKeyboardPnl.myBackColor = SysConst.kContentPnl_BackColor;
      _myKeyboardPnl.setNamedPtr_extra("KeyboardPanel");
      // When APP.isDrd is set, the keyboard panel gets a fixed 2500×2500 rectangle and its picture
      // box a 3500×3500 rectangle, replacing any computed size.
      if(APP.isDrd) {
        //: kludge for tablet screens
        _myKeyboardPnl.myRect = new MyRectangle(0, 0, 2500, 2500);
        _myKeyboardPB.myRect = new MyRectangle(0, 0, 3500, 3500);
      }
      // The message shown here stays up until InitDiag calls TurnMsg_Off after the user list
      // reload, so it covers the loading period.
      TurnMsg_On(indent, "Please Wait", "Loading User List....");
    }
    public override void doConnected(string indent, bool connected) {
      // All connection-state handling is delegated to doConnectedBase; this form adds nothing of
      // its own.
      doConnectedBase(indent, connected);
    } //:doConnected
    public override bool HasForcedLayout(out bool forceToPortrait, out bool forceToLandscape) {
      // Orientation is not forced here; defaultForcedLayout supplies both out values and the
      // result.
      return defaultForcedLayout(out forceToPortrait, out forceToLandscape);
    }

    /// <summary>
    /// Form sizes are calculated before the list is placed in its panel, and _myUser_List first
    /// exists here. The double-click handler is bound to _this_ rather than this. The navigation
    /// list is cleared before it is filled, so calling InitDiag again does not add duplicates. Its
    /// order (user text box, save button, list) is the traversal order. After the list reload, the
    /// current connection state from isConnected_User is applied, the loading message is removed
    /// and the form is dumped for debugging.
    /// </summary>
    public override void InitDiag(string indent) {
      var me = _this_;
      CalcFormSizes(indent);
      _myUser_List = _myUser_ListPnl.putList_etc_InPanel(indent); 

      _myUser_List.setDoubleClick(me.Usr_List_DoubleClick);
      helpBut().setVisible(indent, false);
      Nav_controlList.Clear(indent);

      Nav_controlList.Add(_myUser_UserTB);
      Nav_controlList.Add(_myUser_SaveBut);
      Nav_controlList.Add(_myUser_List);

      cldReload_UserList(indent);

      doConnected(indent, isConnected_User());
      me.TurnMsg_Off(indent);
      MyForms.DumpForm(indent, this);

    }

  } //:Form_Register
}}
