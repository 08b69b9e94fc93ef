/*
 * Defines the chat form as a singleton whose control tree is described by an embedded XML string,
 * which the base form machinery builds when makeInstance first runs. Every control is reached
 * through a small accessor that looks it up in MyForms by name against the singleton.
 * FixLayoutOrder then caches many of those controls in public static fields, adds the header
 * buttons and hides the keyboard panel. Later members such as clearListSelections, refreshMe,
 * OnFormClose and onCloudCmdComplete work through those cached fields, so what they do depends on
 * FixLayoutOrder having already run.
 */
using DebugStuff;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace FenvaTra
{
  public partial class MyForms
  {
    public partial class Form_Chat : MyFormType
    {

      /// <summary>
      /// Hands eForm_Chat to the base constructor, which ties this instance to the chat form's enum
      /// entry. No controls exist at this point; they are built afterwards by
      /// StartBuildForm_Instance.
      /// </summary>
      public Form_Chat() : base(eForms.eForm_Chat)
      {
      }

      // ---------------------------------------------------------------------------------------------
      private static MyControl_ListView contactList()
      {
        // Looks up the control under the form name "Form_Chat", keyed by the value of __METHOD__()
        // and the singleton. Each accessor's name therefore matches a name attribute in the XML
        // layout below. Every call repeats the lookup, which is why FixLayoutOrder keeps the
        // results in static fields. The direct cast throws InvalidCastException if the registered
        // control has a different type, and a null result stays null.
        return (MyControl_ListView)MyForms.getInstance("Form_Chat", __METHOD__(), ___inst);
      }
      private static MyControl_ListView txtMsgList()
      {
        return (MyControl_ListView)MyForms.getInstance("Form_Chat", __METHOD__(), ___inst);
      }
      /// <summary>
      /// Panel accessors follow the same lookup pattern as the list accessors above; only the cast
      /// target changes.
      /// </summary>
      private static MyControl_Panel txtMsgPnl()
      {
        return (MyControl_Panel)MyForms.getInstance("Form_Chat", __METHOD__(), ___inst);
      }
      private static MyControl_Panel contactsPnl()
      {
        return (MyControl_Panel)MyForms.getInstance("Form_Chat", __METHOD__(), ___inst);
      }
      private static MyControl_Panel groupsListPnl()
      {
        return (MyControl_Panel)MyForms.getInstance("Form_Chat", __METHOD__(), ___inst);
      }
      private static MyControl_ListView groupsList()
      {
        return (MyControl_ListView)MyForms.getInstance("Form_Chat", __METHOD__(), ___inst);
      }
      private static MyControl_Panel txtMsgListPnl()
      {
        return (MyControl_Panel)MyForms.getInstance("Form_Chat", __METHOD__(), ___inst);
      }
      private static MyControl_Panel contactListPnl()
      {
        return (MyControl_Panel)MyForms.getInstance("Form_Chat", __METHOD__(), ___inst);
      }
      private static MyControl_Panel iconPanel()
      {
        return (MyControl_Panel)MyForms.getInstance("Form_Chat", __METHOD__(), ___inst);
      }
      /// <summary>
      /// Button accessors use the same lookup pattern, cast to MyControl_Button. The header buttons
      /// fetched this way are the ones FixLayoutOrder passes to addButtonToHeader.
      /// </summary>
      private static MyControl_Button openPickerBut()
      {
        return (MyControl_Button)MyForms.getInstance("Form_Chat", __METHOD__(), ___inst);
      }
      private static MyControl_Button homeBut()
      {
        return (MyControl_Button)MyForms.getInstance("Form_Chat", __METHOD__(), ___inst);
      }

      // ---------------------------------------------------------------------------------------------

      private static MyControl_Panel entryPnl()
      {
        return (MyControl_Panel)MyForms.getInstance("Form_Chat", __METHOD__(), ___inst);
      }
      /// <summary>
      /// Returns the bitmap control that the XML places inside entryPnl beside the editor;
      /// FixLayoutOrder caches it in _myEntryPB.
      /// </summary>
      private static MyControl_BitMap entryPB()
      {
        return (MyControl_BitMap)MyForms.getInstance("Form_Chat", __METHOD__(), ___inst);
      }
      private static MyControl_Button sendBut()
      {
        return (MyControl_Button)MyForms.getInstance("Form_Chat", __METHOD__(), ___inst);
      }
      private static MyControl_Button attachCurBut()
      {
        return (MyControl_Button)MyForms.getInstance("Form_Chat", __METHOD__(), ___inst);
      }
      private static MyControl_Button editorBut()
      {
        return (MyControl_Button)MyForms.getInstance("Form_Chat", __METHOD__(), ___inst);
      }
      private static MyControl_Button hamburgerBut()
      {
        return (MyControl_Button)MyForms.getInstance("Form_Chat", __METHOD__(), ___inst);
      }
      /// <summary>
      /// Returns the editor control declared with type "Editor" in the XML; FixLayoutOrder stores
      /// its result in _myEntryEditor, which OnFormClose and onCloudCmdComplete clear.
      /// </summary>
      private static MyControl_TextEditor entryEditor()
      {
        return (MyControl_TextEditor)MyForms.getInstance("Form_Chat", __METHOD__(), ___inst);
      }
      private static MyControl_Panel txtMsgOuterPnl()
      {
        return (MyControl_Panel)MyForms.getInstance("Form_Chat", __METHOD__(), ___inst);
      }
      private static MyControl_Panel contactsOuterPnl()
      {
        return (MyControl_Panel)MyForms.getInstance("Form_Chat", __METHOD__(), ___inst);
      }
      private static MyControl_Button attachPickerBut()
      {
        return (MyControl_Button)MyForms.getInstance("Form_Chat", __METHOD__(), ___inst);
      }
      private static MyControl_Button contactsBut()
      {
        return (MyControl_Button)MyForms.getInstance("Form_Chat", __METHOD__(), ___inst);
      }
      private static MyControl_Button keyboardBut()
      {
        return (MyControl_Button)MyForms.getInstance("Form_Chat", __METHOD__(), ___inst);
      }
      private static MyControl_Button button1()
      {
        return (MyControl_Button)MyForms.getInstance("Form_Chat", __METHOD__(), ___inst);
      }

      // ----------------------------------
      // ----------------------------------

      public override MyControl_Panel mainPnl() { return (MyControl_Panel)MyForms.getInstance(__METHOD__(), ___inst); }
      /// <summary>
      /// These overrides of the base form's control hooks pass only __METHOD__() and the instance
      /// to getInstance, leaving out the "Form_Chat" form name that the private accessors supply.
      /// </summary>
      public override MyControl_Panel headerPnl() { return (MyControl_Panel)MyForms.getInstance(__METHOD__(), ___inst); }
      public override MyControl_Button backBut() { return (MyControl_Button)MyForms.getInstance(__METHOD__(), ___inst); }
      public override MyControl_Button forwardBut() { return (MyControl_Button)MyForms.getInstance(__METHOD__(), ___inst); }
      public override MyControl_Button iconBut() { return (MyControl_Button)MyForms.getInstance(__METHOD__(), ___inst); }
      public override MyControl_Button connectedBut() { return (MyControl_Button)MyForms.getInstance(__METHOD__(), ___inst); }
      public override MyControl_Button helpBut() { return (MyControl_Button)MyForms.getInstance(__METHOD__(), ___inst); }
      public override MyControl_Button tipsBut() { return (MyControl_Button)MyForms.getInstance(__METHOD__(), ___inst); }
      public override MyControl_Panel contentPnlBrdr() { return (MyControl_Panel)MyForms.getInstance(__METHOD__(), ___inst); }
      public override MyControl_Panel contentPnl() { return (MyControl_Panel)MyForms.getInstance(__METHOD__(), ___inst); }
      public override MyControl_Panel keyboardPnl() { return (MyControl_Panel)MyForms.getInstance(__METHOD__(), ___inst); }
      public override MyControl_BitMap keyboardPB() { return (MyControl_BitMap)MyForms.getInstance(__METHOD__(), ___inst); }
      public override MyControl_Panel draggablePnl() { return (MyControl_Panel)MyForms.getInstance(__METHOD__(), ___inst); }
      public override MyControl_Panel draggableInnerPnl() { return (MyControl_Panel)MyForms.getInstance(__METHOD__(), ___inst); }
      public override MyControl_Label draggableMsgLbl_1() { return (MyControl_Label)MyForms.getInstance(__METHOD__(), ___inst); }
      public override MyControl_Label draggableMsgLbl_2() { return (MyControl_Label)MyForms.getInstance(__METHOD__(), ___inst); }
      public override MyControl_Panel diagPnl() { return (MyControl_Panel)MyForms.getInstance(__METHOD__(), ___inst); }
      public override MyControl_Panel diagInnerPnl() { return (MyControl_Panel)MyForms.getInstance(__METHOD__(), ___inst); }
      public override MyControl_Label diagMsgLbl_1() { return (MyControl_Label)MyForms.getInstance(__METHOD__(), ___inst); }
      public override MyControl_Panel helpPnl() { return (MyControl_Panel)MyForms.getInstance(__METHOD__(), ___inst); }
      public override MyControl_Panel helpBorderPnl() { return (MyControl_Panel)MyForms.getInstance(__METHOD__(), ___inst); }
      public override MyControl_Panel helpInnerPnl() { return (MyControl_Panel)MyForms.getInstance(__METHOD__(), ___inst); }
      public override MyControl_Button helpContentsBut() { return (MyControl_Button)MyForms.getInstance(__METHOD__(), ___inst); }
      public override MyControl_Panel msgPnl() { return (MyControl_Panel)MyForms.getInstance(__METHOD__(), ___inst); }
      public override MyControl_Panel msgBorderPnl() { return (MyControl_Panel)MyForms.getInstance(__METHOD__(), ___inst); }
      public override MyControl_Panel msgInnerPnl() { return (MyControl_Panel)MyForms.getInstance(__METHOD__(), ___inst); }
      public override MyControl_Panel msgIcon() { return (MyControl_Panel)MyForms.getInstance(__METHOD__(), ___inst); }
      public override MyControl_Label msgLbl_5() { return (MyControl_Label)MyForms.getInstance(__METHOD__(), ___inst); }
      public override MyControl_Label msgLbl_4() { return (MyControl_Label)MyForms.getInstance(__METHOD__(), ___inst); }
      public override MyControl_Label msgLbl_3() { return (MyControl_Label)MyForms.getInstance(__METHOD__(), ___inst); }
      public override MyControl_Label msgLbl_2() { return (MyControl_Label)MyForms.getInstance(__METHOD__(), ___inst); }
      public override MyControl_Label msgLbl_1() { return (MyControl_Label)MyForms.getInstance(__METHOD__(), ___inst); }
      public override MyControl_Button msgCancelBut() { return (MyControl_Button)MyForms.getInstance(__METHOD__(), ___inst); }
      public override MyControl_Button msgOKBut() { return (MyControl_Button)MyForms.getInstance(__METHOD__(), ___inst); }
      public override MyControl_Button msgBut_1() { return (MyControl_Button)MyForms.getInstance(__METHOD__(), ___inst); }
      public override MyControl_Button msgBut_2() { return (MyControl_Button)MyForms.getInstance(__METHOD__(), ___inst); }
      public override MyControl_Button msgBut_3() { return (MyControl_Button)MyForms.getInstance(__METHOD__(), ___inst); }
      public override MyControl_Button msgBut_4() { return (MyControl_Button)MyForms.getInstance(__METHOD__(), ___inst); }
      public override MyControl_Button msgBut_5() { return (MyControl_Button)MyForms.getInstance(__METHOD__(), ___inst); }
      public override MyControl_Button msgBut_6() { return (MyControl_Button)MyForms.getInstance(__METHOD__(), ___inst); }
      public override MyControl_Button msgBut_7() { return (MyControl_Button)MyForms.getInstance(__METHOD__(), ___inst); }
      public override MyControl_Button msgBut_8() { return (MyControl_Button)MyForms.getInstance(__METHOD__(), ___inst); }
      public override MyControl_Button msgCustomBut_0() { return (MyControl_Button)MyForms.getInstance(__METHOD__(), ___inst); }
      public override MyControl_Button msgCustomBut_1() { return (MyControl_Button)MyForms.getInstance(__METHOD__(), ___inst); }
      public override MyControl_Button msgCustomBut_2() { return (MyControl_Button)MyForms.getInstance(__METHOD__(), ___inst); }
      public override MyControl_Button msgCustomBut_3() { return (MyControl_Button)MyForms.getInstance(__METHOD__(), ___inst); }
      public override MyControl_Button msgCustomBut_4() { return (MyControl_Button)MyForms.getInstance(__METHOD__(), ___inst); }
      public override MyControl_Button msgCustomBut_5() { return (MyControl_Button)MyForms.getInstance(__METHOD__(), ___inst); }
      // ----------------------------------
      // ----------------------------------

      private static Form_Chat ___inst = null; // The singleton instance.

      /// <summary>
      /// Static control caches. The fields assigned in FixLayoutOrder hold null until that method
      /// runs, which is why clearListSelections, refreshMe and OnFormClose guard their use with
      /// null checks.
      /// </summary>
      public static MyControl_ListView _myContactList;
      public static MyControl_Panel _myContactsOuterPnl;
      public static MyControl_Label _myContactList_Label;
      public static MyControl_Panel _myContactsPnl;
      public static MyControl_Panel _myContactListPnl;
      public static MyControl_ListView _myGroupsList;
      public static MyControl_Panel _myGroupsListPnl;
      public static MyControl_Label _myGroupsList_Label;
      public static MyControl_ListView _myTxtMsgList;
      public static MyControl_Label _myTxtMsgList_Label;
      public static MyControl_Panel _myTxtMsgListPnl;
      public static MyControl_Panel _myTxtMsgOuterPnl;
      public static MyControl_Panel _myTxtMsgPnl;
      public static MyControl_BitMap _myEntryPB;
      public static MyControl_TextBox _myEntryEditor;
      public static MyControl_Panel _myEntryPnl;
      public static MyControl_Button _mySendBut;
      public static MyControl_Button _myAttachCurBut;
      public static MyControl_Button _myAttachPickerBut;

      public static string kInvalidOrg = "";

      #region "Xml"

      /// <summary>
      /// Control tree for the form. Nesting of class elements gives the parent and child
      /// relationship: the entry panel and the message list panel sit inside txtMsgPnl, the contact
      /// and group lists sit inside contactsPnl, and the header panel is a sibling of
      /// contentPnlBrdr under mainPnl. The name attributes must match the accessor method names.
      /// The icon and text attributes set button imagery or captions. Each ListView's list holds
      /// one obj entry with a name and two integers that the list builder reads.
      /// </summary>
      static string __xml_str__ =
  "<class name=\"Form_Chat\">" +

  "   <class  type=\"Panel\" name=\"mainPnl\"                                  >" +
  "       <class  type=\"Panel\" name=\"contentPnlBrdr\"                       >" +
  "           <class  type=\"Panel\" name=\"contentPnl\"                       >" +
  "               <class  type=\"Panel\" name=\"txtMsgOuterPnl\"               >" +
  "                   <class  type=\"Panel\" name=\"txtMsgPnl\"                >" +
  "                       <class  type=\"Panel\" name=\"entryPnl\"             >" +
  "                           <class  type=\"Button\" name=\"attachPickerBut\"  icon=\"file_newDir_256\" ></class>" +
  "                           <class  type=\"Editor\" name=\"entryEditor\"     ></class>" +
  "                           <class  type=\"BitMap\" name=\"entryPB\"         ></class>" +
  "                           <class  type=\"Button\" name=\"sendBut\"         icon=\"send_256\" ></class>" +
  "                           <class  type=\"Button\" name=\"attachCurBut\"    icon=\"file_new_256\" ></class>" +
  "                       </class>" +
  "                       <class  type=\"Panel\" name=\"txtMsgListPnl\"        >" +
  "                           <class  type=\"ListView\" name=\"txtMsgList\"    ><list><obj><name> </name><int>0</int><int>300</int></obj></list></class>" +
  "                       </class>" +
  "                   </class>" +
  "               </class>" +
  "               <class  type=\"Panel\" name=\"contactsOuterPnl\"             >" +
  "                   <class  type=\"Panel\" name=\"contactsPnl\"              >" +
  "                       <class  type=\"Panel\" name=\"contactListPnl\"       >" +
  "                           <class  type=\"ListView\" name=\"contactList\"   ><list><obj><name>Contact</name><int>0</int><int>150</int></obj></list></class>" +
  "                       </class>" +
  "                       <class  type=\"Panel\" name=\"groupsListPnl\"        >" +
  "                           <class  type=\"ListView\" name=\"groupsList\"    ><list><obj><name>Contact</name><int>0</int><int>150</int></obj></list></class>" +
  "                       </class>" +
  "                   </class>" +
  "               </class>" +
  "               <class  type=\"Panel\" name=\"keyboardPnl\"                  >" +
  "                   <class  type=\"BitMap\" name=\"keyboardPB\"              ></class>" +
  "               </class>" +
  "           </class>" +
  "       </class>" +
  "       <class  type=\"Panel\" name=\"headerPnl\"                            >" +
  "           <class  type=\"Button\" name=\"button1\"                         icon=\"help\" ></class>" +
  "           <class  type=\"Button\" name=\"tipsBut\"                         icon=\"tool_tip\" ></class>" +
  "           <class  type=\"Button\" name=\"iconBut\"                         text=\"Icon\" ></class>" +
  "           <class  type=\"Button\" name=\"keyboardBut\"                     icon=\"keyboard\" ></class>" +
  "           <class  type=\"Button\" name=\"helpBut\"                         icon=\"help\" ></class>" +
  "           <class  type=\"Button\" name=\"contactsBut\"                     icon=\"contacts_256\" ></class>" +
  "           <class  type=\"Button\" name=\"forwardBut\"                      icon=\"nav_right_256\" ></class>" +
  "           <class  type=\"Button\" name=\"hamburgerBut\"                    icon=\"hamburger\" ></class>" +
  "           <class  type=\"Button\" name=\"editorBut\"                       icon=\"editor_256\" ></class>" +
  "           <class  type=\"Button\" name=\"homeBut\"                         icon=\"home\" ></class>" +
  "           <class  type=\"Button\" name=\"openPickerBut\"                   icon=\"file_256\" ></class>" +
  "           <class  type=\"Panel\" name=\"iconPanel\"                        >" +
  "           </class>" +
  "           <class  type=\"Button\" name=\"backBut\"                         icon=\"nav_left_256\" ></class>" +
  "           <class  type=\"Button\" name=\"connectedBut\"                    ></class>" +
  "       </class>" +
  "   </class>" +
" </class>";

      #endregion


      //********************************************************************************
      //********************************************************************************
      //********************************************************************************
      //********************************************************************************
      public static bool haveInstance() { return ___inst != null; }
      /// <summary>
      /// Creates and builds the form only on the first call. Once ___inst is set, later calls do
      /// nothing, so the form is never rebuilt and the indent argument is ignored.
      /// </summary>
      public static void makeInstance(string indent)
      {
        if (___inst == null)
        {
          // ___inst is assigned before the build starts, so anything the build reaches through
          // _this_ or the accessors already sees this instance rather than null.
          ___inst = new Form_Chat();
          StartBuildForm_Instance(indent, ___inst, true);
          // instance is in StartBuildForm_Instance()
        }
      }

      // Set the singleton class instance to be local to this class
      public static Form_Chat _this_ { get { return ___inst; } }

      #region FormMethodsThatDontNeedControlReferences

      // ---------------------------------------------------------------------------------------------
      // ---------------------------------------------------------------------------------------------
      // ---------------------------------------------------------------------------------------------

      #region "form-time methods"

      public override string getXmlStr()
      {
        // Supplies the static layout XML above to the base class, which builds the controls from
        // it.
        return __xml_str__;
      }

      /// <summary>
      /// Routes the device back-button press to the same handler as the header back button, so both
      /// behave identically.
      /// </summary>
      public override void drdBackButtonPress ( string indent )
      {
        BT_Clk__backBut ( indent );
      }

    /// <summary>
    /// Clears the selection in the three cached lists. The null-conditional calls make this a no-op
    /// for any list not yet cached by FixLayoutOrder.
    /// </summary>
    public override void clearListSelections(string indent)
    {
      _myContactList?.clearSelection(indent);
      _myGroupsList?.clearSelection(indent);
      _myTxtMsgList?.clearSelection(indent);
    }

      #endregion "form-time methods"

      // ---------------------------------------------------------------------------------------------
      // ---------------------------------------------------------------------------------------------
      // ---------------------------------------------------------------------------------------------

      public int original_Y____myTxtMsgOuterPnl = -10000;
      public int original_Y_____myContactsOuterPnl = -10000;
      /// <summary>
      /// Called when the form closes. It clears the editor only if FixLayoutOrder has already
      /// cached it; otherwise nothing happens.
      /// </summary>
      public override void OnFormClose(string indent)
      {

        // clear text editor contents after making an information exchange
        if (_myEntryEditor != null)
        {
          _myEntryEditor.myText = "";
        }
      }

      // ADD_NEW_FORM
      public override void futureMethod_0(string indent)
      {
      }

      /// <summary>
      /// Exposes the private hamburger accessor to the base class through an override, so base code
      /// can reach this form's hamburger button.
      /// </summary>
      public override MyControl_Button get_myHamburgerBut() { return hamburgerBut(); }

      /// <summary>
      /// Selection in any list on this form triggers no action; the override exists only to satisfy
      /// the base contract.
      /// </summary>
      public override void doOnSelected(string indent, MyControl_ListView list, int row)
      {
      }

      // get who we are chatting with (clinic/provider/individual)
      public static MyControl_ListView getContactList()
      {
        return contactList();
      }

      /// <summary>
      /// Completion callback for a cloud command. On success the editor text is cleared; on failure
      /// it is left as typed and an error dialog is shown. It reads _myEntryEditor without a guard,
      /// so FixLayoutOrder must have run before completed is true.
      /// </summary>
      public static void onCloudCmdComplete ( string indent,  bool completed )
      {
        if (completed)
        {
          // clear out the text editor
          _myEntryEditor.myText = "";
        }
        else
        { 
          // Shows the failure through the singleton, with defaultOnOK as the OK action and false
          // as the final flag, so _this_ must be non-null when this runs.
          _this_.TurnMsg_On(indent, "Error", "Message not sent", defaultOnOK, false);
        }
      }

      public override void DumpMe(string indent)
      {
        // Writes this form's control tree to the debug output through the shared DumpForm helper.
        DumpForm(indent, this);
      }

      /// <summary>
      /// Prints the form name, runs the base refresh on the singleton and then refreshes the
      /// contact list bitmap. Of the three lists, only the contact list gets refreshMe_BM here.
      /// </summary>
      public override void refreshMe(string indent = "")
      {
        MyDebug.DPrint(indent + Name + " ");

        _this_?.baseMyRefresh(indent);

        _myContactList?.refreshMe_BM(indent);
      }

      /// <summary>
      /// Layout hook that caches control references, adds six header buttons in a fixed order,
      /// loads the base class's shared control pointers and hides the keyboard panel. The other
      /// static members depend on the fields assigned here.
      /// </summary>
      public override void FixLayoutOrder(string indent)
      {
        MyDebug.DPrint(indent + "here");

        // need "local" references to reduce visual page load.  Load only when
        // object accessed, ie when visible
        _myEntryEditor    = entryEditor    ();
        // The contact, group and message list fields are assigned here as well.
        _myEntryPB        = entryPB        ();
        _myContactList    = contactList    ();
        _myGroupsList     = groupsList     ();
        _myTxtMsgList     = txtMsgList     ();

        // Caches the panel hierarchy around the contact and message lists, from the outer panels
        // down to the panels that directly hold each list.
        _myContactsOuterPnl = contactsOuterPnl    ();
        _myContactsPnl      = contactsPnl         ();
        _myTxtMsgListPnl    = txtMsgListPnl       ();
        _myGroupsListPnl    = groupsListPnl       ();
        _myContactListPnl   = contactListPnl      ();
        _myTxtMsgOuterPnl   = txtMsgOuterPnl      ();
        _myTxtMsgPnl        = txtMsgPnl           ();

        // The header buttons are added in this order: hamburger, keyboard, open picker, home,
        // editor, contacts. The first four pass an empty string as the third argument; editor and
        // contacts pass kTT_Editor and kTT_Contacts.
        addButtonToHeader ( indent , hamburgerBut ( ) , "");

        addButtonToHeader ( indent , keyboardBut ( ) , "" );

        addButtonToHeader(indent , openPickerBut ( ) , "" );

        addButtonToHeader ( indent , homeBut ( ) , "" );


        addButtonToHeader ( indent , editorBut ( ) , kTT_Editor );
        addButtonToHeader ( indent , contactsBut ( ) , kTT_Contacts );

        // Runs after the header buttons are added, loading the control references that the base
        // class keeps for every form.
        this.loadCommonControlPtrs(indent);

        // hide the keyboard typewriter, initially
        keyboardPnl().setVisible(indent, false);
      }

      public override void doConnected(string indent, bool connected)
      {
        // Defers connection-state handling entirely to the shared base implementation.
        doConnectedBase(indent, connected);
      }

      public override bool HasForcedLayout(out bool forceToPortrait, out bool forceToLandscape)
      {
        // Takes the default forced-layout answer; the helper sets both out flags and supplies the
        // return value.
        return defaultForcedLayout(out forceToPortrait, out forceToLandscape);
      }

      public static void setContactsLbl(string org)
      {
      }

      #endregion
    }
  }
}
