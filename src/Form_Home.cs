/*
 * Builds and runs the home screen, which shows a list of recently used files, as one shared static
 * instance. The layout is declared as nested XML in __xml_str__, and each control is reached
 * through an accessor method that calls getInstance with ___inst. makeInstance creates the
 * instance and hands it to StartBuildForm_Instance. FixLayoutOrder arranges the header buttons,
 * colors and loading message, and InitDiag sizes the form, builds the history list, hooks its
 * double-click and fills it. A double-click turns the selected row into a file, shows a wait
 * message and queues an open request that carries that row. ___inst and _myHistoryList are static,
 * so every static helper and property in this class reads the same state.
 */
using TMA_Cloud;
using DebugStuff;

namespace FenvaTra
{
    public partial class MyForms
    {
        //.................... Form_Home
        public partial class Form_Home : MyFormType
        {
            /// <summary>
            /// Holds the single Form_Home object. It is null until makeInstance runs, and every
            /// accessor below passes it to getInstance, so those accessors need it to be set first.
            /// </summary>
            private static Form_Home ___inst = null;

            /// <summary>
            /// Nesting expresses containment: historyPanel sits in nonKeyboardPnl beside
            /// keyboardPnl inside contentPnl, and headerPnl holds twelve buttons, each of which may
            /// carry an icon or text. Every name here matches an accessor method name below.
            /// </summary>
            private static string __xml_str__ = @"<class name=""Form_Home"">

  <class  type=""Panel"" name=""mainPnl""                                  >
      <class  type=""Panel"" name=""contentPnlBrdr""                       >
          <class  type=""Panel"" name=""contentPnl""                       >
              <class  type=""Panel"" name=""nonKeyboardPnlBrdr""           >
                  <class  type=""Panel"" name=""nonKeyboardPnl""           >
                      <class  type=""Panel"" name=""historyPanel""         >
                          <class  type=""Panel"" name=""listLabelPnl""     >
                              <class  type=""Label"" name=""historyLabel""  text=""Your Recent Files"" ></class>
                          </class>
                          <class  type=""ListView"" name=""historyList""   ><list><obj><name>Previous Files</name><int>0</int><int>300</int></obj></list></class>
                      </class>
                  </class>
              </class>
              <class  type=""Panel"" name=""keyboardPnl""                  >
                  <class  type=""BitMap"" name=""keyboardPB""              ></class>
              </class>
          </class>
      </class>
      <class  type=""Panel"" name=""headerPnl""                            >
          <class  type=""Button"" name=""tipsBut""                         icon=""tool_tip"" ></class>
          <class  type=""Button"" name=""touchBehaviorBut""                ></class>
          <class  type=""Button"" name=""iconBut""                         text=""Icon"" ></class>
          <class  type=""Button"" name=""keyboardBut""                     icon=""keyboard"" ></class>
          <class  type=""Button"" name=""clearHistBut""                    icon=""list"" ></class>
          <class  type=""Button"" name=""helpBut""                         icon=""help"" ></class>
          <class  type=""Button"" name=""contactsBut""                     icon=""contacts_256"" ></class>
          <class  type=""Button"" name=""forwardBut""                      icon=""nav_right_256"" ></class>
          <class  type=""Button"" name=""hamburgerBut""                    icon=""hamburger"" ></class>
          <class  type=""Button"" name=""backBut""                         icon=""nav_left_256"" ></class>
          <class  type=""Button"" name=""connectedBut""                    text=""Signin"" ></class>
          <class  type=""Button"" name=""openPickerBut""                   icon=""file_256"" ></class>
      </class>
  </class>
</class>";

            public int MyFontSize;
            /// <summary>
            /// Assigned in InitDiag from putList_etc_InPanel and null before that, so readers such
            /// as clearListSelections have to allow for null.
            /// </summary>
            public static MyControl_ListView _myHistoryList;

            /// <summary>
            /// Passes this form's enum id to the base type. All other setup happens outside the
            /// constructor.
            /// </summary>
            public Form_Home() : base(eForms.eForm_Home)//........ Form_Home constructor
            { }//........................... end Form_Home::Form_Home

            /// <summary>
            /// Tells callers whether makeInstance has already created the shared instance.
            /// </summary>
            public static bool haveInstance()
            {
                return ___inst != null;
            }//........................... end Form_Home::haveInstance

            /// <summary>
            /// Only the first call creates the form and starts its build. Later calls return at
            /// once, so the build is not started again from here while ___inst is set.
            /// </summary>
            public static void makeInstance(string indent)
            {
                if (___inst == null)
                {
                    ___inst = new Form_Home();
                    // ___inst is assigned before the build starts, so any code reached from
                    // StartBuildForm_Instance that reads ___inst or _this_ already sees this
                    // object.
                    StartBuildForm_Instance(indent, ___inst);
                }
            }//........................... end Form_Home::makeInstance

            /// <summary>
            /// Shared handle to the instance. It returns null until makeInstance has run.
            /// </summary>
            public static Form_Home _this_ { get { return ___inst; } }

            /// <summary>
            /// Each private accessor carries the name of a control declared in __xml_str__. It
            /// passes nameof(Form_Home), __METHOD__() and the singleton to getInstance and casts
            /// the result to that control's type, so the cast must agree with the type attribute in
            /// the XML.
            /// </summary>
            private static MyControl_ListView historyList() { return (MyControl_ListView)getInstance(nameof(Form_Home), __METHOD__(), ___inst); }
            private static MyControl_Label historyLabel() { return (MyControl_Label)getInstance(nameof(Form_Home), __METHOD__(), ___inst); }
            private static MyControl_Panel historyPanel() { return (MyControl_Panel)getInstance(nameof(Form_Home), __METHOD__(), ___inst); }
            private static MyControl_Button openPickerBut() { return (MyControl_Button)getInstance(nameof(Form_Home), __METHOD__(), ___inst); }
            private static MyControl_Button hamburgerBut() { return (MyControl_Button)getInstance(nameof(Form_Home), __METHOD__(), ___inst); }
            private static MyControl_Button contactsBut() { return (MyControl_Button)getInstance(nameof(Form_Home), __METHOD__(), ___inst); }
            private static MyControl_Button clearHistBut() { return (MyControl_Button)getInstance(nameof(Form_Home), __METHOD__(), ___inst); }
            private static MyControl_Button keyboardBut() { return (MyControl_Button)getInstance(nameof(Form_Home), __METHOD__(), ___inst); }
            private static MyControl_Panel nonKeyboardPnlBrdr() { return (MyControl_Panel)getInstance(nameof(Form_Home), __METHOD__(), ___inst); }
            private static MyControl_Panel nonKeyboardPnl() { return (MyControl_Panel)getInstance(nameof(Form_Home), __METHOD__(), ___inst); }
            private static MyControl_Panel listLabelPnl() { return (MyControl_Panel)getInstance(nameof(Form_Home), __METHOD__(), ___inst); }
            private static MyControl_Button touchBehaviorBut() { return (MyControl_Button)getInstance(nameof(Form_Home), __METHOD__(), ___inst); }

            /// <summary>
            /// These overrides pass only __METHOD__() and ___inst, without the form name. Several
            /// of them (the draggable, diag, help and msg controls) name controls that __xml_str__
            /// does not declare.
            /// </summary>
            public override MyControl_Panel mainPnl() { return (MyControl_Panel)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Panel headerPnl() { return (MyControl_Panel)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Button backBut() { return (MyControl_Button)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Button forwardBut() { return (MyControl_Button)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Button iconBut() { return (MyControl_Button)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Button connectedBut() { return (MyControl_Button)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Button helpBut() { return (MyControl_Button)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Button tipsBut() { return (MyControl_Button)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Panel contentPnlBrdr() { return (MyControl_Panel)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Panel contentPnl() { return (MyControl_Panel)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Panel keyboardPnl() { return (MyControl_Panel)getInstance(__METHOD__(), ___inst); }
            public override MyControl_BitMap keyboardPB() { return (MyControl_BitMap)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Panel draggablePnl() { return (MyControl_Panel)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Panel draggableInnerPnl() { return (MyControl_Panel)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Label draggableMsgLbl_1() { return (MyControl_Label)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Label draggableMsgLbl_2() { return (MyControl_Label)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Panel diagPnl() { return (MyControl_Panel)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Panel diagInnerPnl() { return (MyControl_Panel)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Label diagMsgLbl_1() { return (MyControl_Label)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Panel helpPnl() { return (MyControl_Panel)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Panel helpBorderPnl() { return (MyControl_Panel)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Panel helpInnerPnl() { return (MyControl_Panel)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Button helpContentsBut() { return (MyControl_Button)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Panel msgPnl() { return (MyControl_Panel)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Panel msgBorderPnl() { return (MyControl_Panel)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Panel msgInnerPnl() { return (MyControl_Panel)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Panel msgIcon() { return (MyControl_Panel)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Label msgLbl_5() { return (MyControl_Label)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Label msgLbl_4() { return (MyControl_Label)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Label msgLbl_3() { return (MyControl_Label)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Label msgLbl_2() { return (MyControl_Label)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Label msgLbl_1() { return (MyControl_Label)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Button msgCancelBut() { return (MyControl_Button)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Button msgOKBut() { return (MyControl_Button)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Button msgBut_1() { return (MyControl_Button)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Button msgBut_2() { return (MyControl_Button)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Button msgBut_3() { return (MyControl_Button)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Button msgBut_4() { return (MyControl_Button)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Button msgBut_5() { return (MyControl_Button)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Button msgBut_6() { return (MyControl_Button)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Button msgBut_7() { return (MyControl_Button)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Button msgBut_8() { return (MyControl_Button)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Button msgCustomBut_0() { return (MyControl_Button)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Button msgCustomBut_1() { return (MyControl_Button)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Button msgCustomBut_2() { return (MyControl_Button)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Button msgCustomBut_3() { return (MyControl_Button)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Button msgCustomBut_4() { return (MyControl_Button)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Button msgCustomBut_5() { return (MyControl_Button)getInstance(__METHOD__(), ___inst); }

            //.................... Form_Home::getXmlStr
            public override string getXmlStr()
            {
                // Returns the static layout string declared at the top of the class.
                return __xml_str__;
            }//....................... end Form_Home::getXmlStr

            //.................... Form_Home::keyboardBut
            public static void BT_Clk__keyboardBut(string indent)
            {
                // Toggles through MyKeyboard. FixLayoutOrder hides keyboardBut itself, so this
                // handler can still be reached by name even though the button is not visible.
                MyKeyboard.ToggleKeyboard(indent);
            }//....................... end Form_Home::keyboardBut

            //.................... Form_Home::SetKeyboard

            public override void SetKeyboard(string indent, bool on_off)
            {
                // Delegates to the shared MyForms.SetKeyboard and passes this form as the target.
                MyForms.SetKeyboard(indent, this, on_off);
            }//....................... end Form_Home::SetKeyboard


            //.................... Form_Home::clearListSelections
            public override void clearListSelections(string indent)
            {
                // The null-conditional call means nothing happens when InitDiag has not yet
                // created the list.
                _myHistoryList?.clearSelection(indent);
            }//....................... end Form_Home::clearListSelections

            //.................... Form_Home::OnFormClose
            public override void OnFormClose(string indent)
            {
                
            }//....................... end Form_Home::OnFormClose
            //.................... Form_Home::OnFormOpen
            public override void OnFormOpen(string indent)
            {
                // Logs the form's pointer name on open. No other work is done here.
                MyDebug.DPrint($"{indent}{NamedPtr}");
            }//....................... end Form_Home::OnFormOpen
            //.................... Form_Home::futureMethod_0
            public override void futureMethod_0(string indent)
            {
            }//....................... end Form_Home::futureMethod_0

            //.................... Form_Home::get_myHamburgerBut
            public override MyControl_Button get_myHamburgerBut()
            {
                // Gives base-type callers access to the private hamburgerBut accessor.
                return hamburgerBut();
            }//....................... end Form_Home::get_myHamburgerBut

            //.................... Form_Home::doOnSelected
            public override void doOnSelected(string indent, MyControl_ListView list, int row)
            {
            }//....................... end Form_Home::doOnSelected
            
            //.................... Form_Home::drdBackButtonPress
            public override void drdBackButtonPress(string indent)
            {
                // Sends this press to the same BT_Clk__backBut handler.
                BT_Clk__backBut(indent);
            }//....................... end Form_Home::drdBackButtonPress




            /// <summary>
            /// These getters call their accessor again on every read and cache nothing, so each
            /// result reflects whatever getInstance returns for the current ___inst.
            /// </summary>
            public static MyControl_Panel _myHistoryPanel { get { return historyPanel(); } }
            public static MyControl_Panel _myListLabelPnl { get { return listLabelPnl(); } }
            public static MyControl_Label _myHistoryLabel { get { return historyLabel(); } }
            public static MyControl_Panel _myNonKeyboardPnlBrdr { get { return nonKeyboardPnlBrdr(); } }
            public static MyControl_Panel _myNonKeyboardPnl { get { return nonKeyboardPnl(); } }
            /// <summary>
            /// Holds the button returned by addButtonToHeader in FixLayoutOrder. It stays null
            /// until that method runs.
            /// </summary>
            public static MyControl_Button _myTouchBehaviorMsg;

            private static int testButClicks = 0;

            /// <summary>
            /// Text that ListDoubleClick and FixLayoutOrder pass to TurnMsg_On.
            /// </summary>
            private static string kMsg_LoadingHistoryList { get { return "Loading History List...."; } }
            private static string kMsg_OpeningFile { get { return "Opening File..... "; } }
            private static string kMsg_OpeningChat { get { return "Opening Chat....."; } }

            /// <summary>
            /// Reads the list's selected row, hands it back through row, and asks
            /// getFileFromHistoryList for the file at that row. row is set even when the lookup
            /// returns null.
            /// </summary>
            private MyFileInfo getFileAtSelected(string indent, MyControl_ListView theList, out int row)
            {
                row = theList.List_SelectedRow;
                MyFileInfo fi = getFileFromHistoryList(indent, row);
                return fi;
            }

            //.................... Form_Home::ListDoubleClick
            public void ListDoubleClick(MyControl_ListView theList)
            {
                // A fixed prefix for debug output, because the list's double-click callback
                // receives no indent from its caller.
                string indent = "DblClk: ";
                MyFileInfo fi = getFileAtSelected(indent, theList, out int row);
                string fn = ".....";

                // When no file is found at the selected row, nothing is shown and nothing is
                // queued.
                if (fi != null)
                {
                    fn = fi.FileName;
                    // The wait message naming the file is shown before any work is queued.
                    _this_.TurnMsg_On(indent, "Please Wait", kMsg_OpeningFile, fn, false);
                    // addDoNothingDelay is called before addMyToDo, so the delay entry is placed
                    // ahead of the open request.
                    APP.addDoNothingDelay(indent);
                    // The queued request carries the row index, not the MyFileInfo found above.
                    APP.addMyToDo(indent, APP.eToDo.eOpenHistory, row);
                }
            }//....................... end Form_Home::ListDoubleClick

            //.................... Form_Home::ListSwipe
            public void ListSwipe(MyControl_ListView theList, int row)
            {
            }//....................... end Form_Home::ListSwipe


            //.................... Form_Home::DumpMe
            public override void DumpMe(string indent)
            {
                // Hands this form to the shared DumpForm.
                DumpForm(indent, this);
            }//....................... end Form_Home::DumpMe

            //.................... Form_Home::refreshMe
            public override void refreshMe(string indent = "")
            {
                MyDebug.DPrint($"{indent}{Name} ");

                // Logs first. The null-conditional means the base refresh is skipped when no
                // instance exists.
                _this_?.baseMyRefresh(indent);
            }//....................... end Form_Home::refreshMe

            //.................... Form_Home::getExtraHelpStk
            public override void getExtraHelpStk(string indent, MyLinkedList<MyFormType.HelpInfo> help_list)
            {
                setupExtraHelp_Standard(indent, help_list);
            }//....................... end Form_Home::getExtraHelpStk

            //.................... Form_Home::FixLayoutOrder
            public override void FixLayoutOrder(string indent)
            {
                MyDebug.DPrint($"{indent}here");

                // Header buttons are added in this order, with the hamburger button first. Each
                // call passes its tooltip text.
                addButtonToHeader(indent, hamburgerBut(), kTT_Hamburger);
                addButtonToHeader(indent, openPickerBut(), kTT_FilePicker);
                addButtonToHeader(indent, contactsBut(), kTT_Contacts);

                // createToolTips receives four separate tooltip lines for the clear-history
                // button.
                addButtonToHeader(indent, clearHistBut(), createToolTips(
                    "Clear this list. ",
                    "Files are not deleted.",
                    "Page will change to File Manager,",
                    "since History will be empty"));

                // Added with an empty tooltip. The returned button is kept in _myTouchBehaviorMsg.
                _myTouchBehaviorMsg = addButtonToHeader(indent, touchBehaviorBut(), "");
                // The keyboard button stays hidden on this form.
                keyboardBut().setVisible(indent, false);

                // Border and content colors come from the shared SysConst values.
                _myNonKeyboardPnlBrdr.myBackColor = SysConst.kContentPnl_BorderColor;
                _myNonKeyboardPnl.myBackColor = SysConst.kContentPnl_BackColor;

                // Only when APP.isDrd is set are the keyboard panel and bitmap given these fixed
                // rectangles.
                if (APP.isDrd)
                {
                    _myKeyboardPnl.myRect = new MyRectangle(0, 0, 2500, 2500);
                    _myKeyboardPB.myRect = new MyRectangle(0, 0, 3500, 3500);
                }

                // Runs after the header buttons have been added and the colors set.
                loadCommonControlPtrs(indent);

                MyDebug.DPrint($"{indent}FixLayoutOrder is here");
                // The loading message is shown only when sign-in is not local-only.
                if (!MyForms.Form_Signin.isLocalOnly)
                {
                    TurnMsg_On(indent, "Please Wait", kMsg_LoadingHistoryList);
                }
                MyDebug.DPrint($"{indent}FixLayoutOrder is done here");
            }//....................... end Form_Home::FixLayoutOrder

            //.................... Form_Home::doConnected
            public override void doConnected(string indent, bool connected)
            {
                // Delegates to the shared doConnectedBase.
                doConnectedBase(indent, connected);
            }//....................... end Form_Home::doConnected

            //.................... Form_Home::HasForcedLayout
            public override bool HasForcedLayout(out bool forceToPortrait, out bool forceToLandscape)
            {
                // Uses the default forced-layout answer and fills both out flags.
                return defaultForcedLayout(out forceToPortrait, out forceToLandscape);
            }//....................... end Form_Home::HasForcedLayout

            //.................... Form_Home::InitDiag
            public override void InitDiag(string indent)
            {
                MyDebug.DPrint($"{Dynamics.NamedPtr_rect(_this_)}");

                // Form sizes are calculated before the history list is built.
                CalcFormSizes(indent);

                // Builds the list inside historyPanel together with listLabelPnl, and stores it in
                // the static _myHistoryList that clearListSelections and the lines below use.
                _myHistoryList = _myHistoryPanel.putList_etc_InPanel(indent, _myListLabelPnl);

                // From this point the panel's Name reads "histListPnl" rather than its XML name
                // "historyPanel".
                _myHistoryPanel.Name = "histListPnl";

                MyDebug.DPrint($"{indent}           list: {_myHistoryList.NamedPtr}");
                MyDebug.DPrint($"{indent}          panel: {_myHistoryPanel.NamedPtr}");
                MyDebug.DPrint($"{indent} panel->myPanel: {_myHistoryPanel.myPanel.NamedPtr}");

                // Must come after the line that assigns _myHistoryList, which is dereferenced
                // here. It routes double-clicks to ListDoubleClick on the shared instance.
                _myHistoryList.setDoubleClick(_this_.ListDoubleClick);

                // Applies the connection state reported by xCloud.isConnected_User at this moment.
                doConnected(indent, xCloud.isConnected_User());

                // Fills the history list now that it exists and has its double-click hook.
                _this_.UpdateHistoryList(indent);

                // The keyboard is turned off as the last step.
                APP.Keyboard_Off(indent);
            }//....................... end Form_Home::InitDiag

        }//............................ end Form_Home
    }//......................... end MyForms
}//.................................. end namespace FenvaTra
