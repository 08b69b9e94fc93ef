/*
 * Two nested form classes share this file. The editor part holds static gameboard-menu callbacks
 * that work on the ordered page list (`_myPageList`) of a `MyPageDiag`: step back or forward,
 * cycle to the next panel once the last page is reached, append a blank page, duplicate the
 * topmost page right after itself, and delete the current page after a confirmation box. Each path
 * that changes the list adds or removes a page, loads a page for display, and then autosaves
 * locally; most paths also refresh. The bug report part is a single, lazily created form whose
 * control tree is declared as an XML string. Its controls are fetched by name through
 * `MyForms.getInstance` on every access, and their colours and texts are set in `FixLayoutOrder`.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;
using System.Windows;
using File = System.IO.File;
using System.IO;
using DebugStuff;
using TMA_Cloud;
using static DebugStuff.Global;

namespace FenvaTra {
    public partial class MyForms {
        public partial class Form_Editor : MyFormType {
            /// <summary>
            /// Pairs a list of rows with a flag saying whether that group of rows is compressed;
            /// the constructor stores both values as given.
            /// </summary>
            public class NewSection {
                public bool compressed;
                /// <summary>
                /// The constructor assigns the caller's list itself, so later changes through
                /// either reference are seen by both.
                /// </summary>
                public MyLinkedList<MyBase> rows;

                public NewSection(MyLinkedList<MyBase> _row_list, bool _compressed) {
                    rows = _row_list;
                    compressed = _compressed;
                }
            };

            /// <summary>
            /// A null panel makes this a silent no-op. Otherwise the page is appended at the end of
            /// the panel's page list.
            /// </summary>
            public static void appendPageToPanel(string indent, MyPageDiag panel, MyPage page) {
                if (panel != null) {
                    // The assert guards the rule that a page appears at most once in a panel's
                    // list. The add below still runs whatever the assert reports.
                    MyDebug.DoAssert(!panel._myPageList.Contains(page),
                    "CANNOT be on list already: " + page.namedPtr);
                    panel._myPageList.Add(page);

                    MyDebug.DPrint(sprintf("{0}_myPageList.Add {1}", indent, page?.namedPtr), false);
                }
            }

            /// <summary>
            /// Advances the display by one page in the topmost page panel, or moves to the first
            /// page of the next panel when there is nothing further in this one.
            /// </summary>
            public static void NextEqPage(string indent) {
                // if we are in an open library panel just step to the next lib panel
                MyPageDiag pageDiag = APP.getTopmostPageDiag();
                // `curPageIdx` below `Count - 1` means at least one page follows the current one.
                // For example, with 4 pages and `curPageIdx` 2, the next page is loaded. With
                // `curPageIdx` 3, the next panel is used instead.
                if (pageDiag != null &&
                    pageDiag.curPageIdx < (pageDiag._myPageList.Count - 1)) {
                    MyDebug.DPrint(sprintf("{0} get next page in panel:", indent));

                    // Loads the next page of the same panel and then redraws the editor form
                    // through its static instance.
                    APP.LoadPageTo_display(indent, pageDiag, APP.eListInc.next);
                    _this_.refreshMe(indent);
                } else { // if nothing else then loop back arount to the first lib panel
                    MyDebug.DPrint(sprintf("{0} get next panel:", indent));
                    pageDiag = APP.getNextPageDiag(indent);
                    // Whatever panel `getNextPageDiag` returned is passed on unchecked and opened
                    // at its first page.
                    APP.LoadPageTo_display(indent, pageDiag, APP.eListInc.first);
                    _this_.refreshMe(indent);
                }
             }

            #region gameboardMenuCallbacks

            /// <summary>
            /// Steps the panel owning `o` back one page. Unlike `GB_doMyNext`, it issues no
            /// explicit refresh afterward.
            /// </summary>
            public static void GB_doMyPrev(string indent, MyBase o) {
                MyDebug.DPrint(sprintf("{0}{1}         Prev:", indent, Dynamics.NamedPtr(o)));
                if (o != null) {
                    // A null `o`, or an object that reports no page panel, leaves the display
                    // unchanged.
                    MyPageDiag pageDiag = o.Get_myPageDiag(false);
                    if (pageDiag != null) {
                        APP.LoadPageTo_display(indent, pageDiag, APP.eListInc.prev);
                    }
                }
            }

            /// <summary>
            /// Steps the panel owning `o` forward one page and then refreshes that panel.
            /// </summary>
            public static void GB_doMyNext(string indent, MyBase o) {
                MyDebug.DPrint(sprintf("{0}{1}         Next:", indent, Dynamics.NamedPtr(o)));
                if (o != null) {
                    MyPageDiag pageDiag = o.Get_myPageDiag(false);
                    if (pageDiag != null) {
                        APP.LoadPageTo_display(indent, pageDiag, APP.eListInc.next);
                        APP.RefreshMe(indent, pageDiag, false);
                    }
                }
            }

            /// <summary>
            /// Appends a blank page to the end of a panel and shows it. The panel comes from `o`
            /// when possible, else from the topmost page, so a null `o` still works.
            /// </summary>
            public static void GB_doMyNew(string indent, MyBase o) {
                MyDebug.DPrint(sprintf("{0}{1}         New:", indent, Dynamics.NamedPtr(o)));
                MyPageDiag pageDiag = o?.Get_myPageDiag(false);
                if (pageDiag == null) {
                    MyPage topmostPage = APP.getTopmostMyPage();
                    pageDiag = topmostPage?.Get_myPageDiag(false);
                }
                if (pageDiag != null) {
                    // The new page is built from the `CloudML.kEmptyPage` XML template.
                    MyPage page = MyPage.MakePageFromXml(indent, CloudML.kEmptyPage, false);
                    // Pages are added to the list here directly rather than through
                    // `appendPageToPanel`, and the same no-duplicate rule is asserted.
                    MyDebug.DoAssert(!pageDiag._myPageList.Contains(page),
                    "CANNOT be on list already: " + page.namedPtr);
                    pageDiag._myPageList.Add(page);

                    MyDebug.DPrint(sprintf("{0}_myPageList.Add {1}", indent, page?.namedPtr), false);

                    // The new page is the last in the list, so it is loaded with `eListInc.last`.
                    APP.LoadPageTo_display(indent, pageDiag, APP.eListInc.last);
                    // The panel is dumped to the debug output after the change, then saved and
                    // refreshed in that order.
                    pageDiag.DumpAll(indent+"After-new-page: ", 0, true);

                    APP.DoAutoSave_Local(indent, null);
                    APP.RefreshMe(indent, pageDiag, false);
                }
            }

            /// <summary>
            /// Duplicates the topmost page and inserts the copy right after it. The copy is made by
            /// writing the original page out as XML and parsing that XML into a new page.
            /// </summary>
            public static void GB_doMyCopy(string indent, MyBase o) {
                MyDebug.DPrint(sprintf("{0}{1}         New:", indent, Dynamics.NamedPtr(o)));
                MyPageDiag pageDiag = o?.Get_myPageDiag(false);
                MyPage original_page = APP.getTopmostMyPage();
                // As in `GB_doMyNew`, a null `o` falls back to the topmost page's panel. Here the
                // topmost page must also exist for anything to happen.
                if (pageDiag == null) {
                    pageDiag = original_page?.Get_myPageDiag(false);
                }
                if (pageDiag != null && original_page != null) {
                    // The insert position is one past the original. For example, if the original
                    // is at index 2 of 5, the copy goes in at 3 and the later pages shift up by
                    // one.
                    int newPageIdx = pageDiag._myPageList.IndexOf(original_page);
                    newPageIdx++;
                    string copyXml = original_page.getXml_MyPage(indent, "");
                    MyPage newPage = MyPage.MakePageFromXml(indent, copyXml);
                    MyDebug.DoAssert(!pageDiag._myPageList.Contains(newPage),
                            "CANNOT be on list already: " + newPage.namedPtr);
                    pageDiag._myPageList.InsertAt(newPage, newPageIdx);

                    MyDebug.DPrint(sprintf("{0}_myPageList.Add {1}", indent, newPage?.namedPtr), false);

                    // `use_idx` tells the loader to take the explicit index `newPageIdx`, so the
                    // copy is shown rather than the original.
                    APP.LoadPageTo_display(indent, pageDiag, APP.eListInc.use_idx, newPageIdx);
                    pageDiag.DumpAll(indent+"After-new-page: ", 0, true);

                    APP.DoAutoSave_Local(indent, null);
                    APP.RefreshMe(indent, pageDiag, false);
                }
            }

            /// <summary>
            /// Asks for confirmation before deleting the current page of the panel owning `o`. The
            /// actual work is done in `onOk` or `onCancel`, depending on the choice.
            /// </summary>
            public static void GB_doMyDel(string indent, MyBase o) {
                MyDebug.DPrint(sprintf("{0}{1}         Delete:", indent, Dynamics.NamedPtr(o)));
                MyPageDiag pageDiag;
                if (o != null) {
                    pageDiag = o.Get_myPageDiag(false);
                    if (pageDiag != null) {
                        // Both indexes are captured before the dialog opens, and the callbacks use
                        // these saved values rather than re-reading the panel.
                        int removeIdx = pageDiag.curPageIdx;
                        // By default the page shown after deletion is the one that slides into the
                        // removed slot.
                        int new_idx = pageDiag.curPageIdx;

                        MyPage currentPage = pageDiag.getCurrentPage(indent);
                        MyPage nextPage = pageDiag.getNextPage(indent);

                        // When `getNextPage` returns the current page itself, the choice steps
                        // back one instead. For example, with `curPageIdx` 4 the page at 3 is
                        // shown after the removal.
                        if (nextPage == currentPage) {
                            new_idx--;
                        }
                        bool deletingLast = false;
                        // When only one page exists, deleting it would empty the list, so `onOk`
                        // creates a replacement page.
                        if (pageDiag._myPageList.Count == 1) {
                            deletingLast = true;
                        }

                        // The lambdas capture `pageDiag` and the saved indexes. Nothing is removed
                        // until the user presses OK.
                        MyForms.OpenMsgBox_OKBut_CancelBut(indent, "Delete current page?",
                            () => { // if OK
                                onOk(indent, pageDiag, removeIdx, new_idx, deletingLast, o);
                            }, () => { // if cancel
                                onCancel(indent, pageDiag, removeIdx, o);
                            }
                        );
                    }
                }
            }

            /// <summary>
            /// Removes the page at the saved index, then shows a neighbouring page, or a fresh
            /// blank page when the list was down to one page, and autosaves.
            /// </summary>
            private static void onOk(string indent, MyPageDiag pageDiag, int removeIdx, int new_idx, bool deletingLast, MyBase o) {
                MyDebug.DPrint(sprintf("{0}Got OK, removeIdx {1}  new_idx {2}", indent, removeIdx, new_idx));
                pageDiag.removePage(removeIdx);
                if (deletingLast) {
                    // `GB_doMyNew` adds and displays a blank page and autosaves on its own, so
                    // this path saves twice.
                    GB_doMyNew(indent, o);
                }
                else {
                    // `new_idx` was computed before the removal and is read against the shortened
                    // list.
                    MyPage newPage = pageDiag.getPage(indent, new_idx);
                    APP.LoadPageToPanel_disp(indent, newPage, pageDiag, false);
                }
                APP.DoAutoSave_Local(indent, null);
            }

            /// <summary>
            /// Cancelling leaves the list unchanged and reloads the page at the index that was
            /// current when the dialog opened.
            /// </summary>
            private static void onCancel (string indent, MyPageDiag pageDiag, int removeIdx, MyBase o) {
                MyDebug.DPrint(sprintf("{0}Got Cancel, my_current {1}", indent, removeIdx));
                MyPage displayed_page = pageDiag.getPage( indent, removeIdx );
                APP.LoadPageToPanel_disp(indent, displayed_page, pageDiag, false);
            }

            #endregion
        };

        #region bugReport

        public partial class Form_BugReport : MyFormType {
            /// <summary>
            /// Holds the single instance of the form. It stays null until `makeInstance` runs, and
            /// every static control accessor in this class reads it through `_this_`.
            /// </summary>
            private static Form_BugReport? ___inst = null;
            public static bool haveInstance() { return ___inst != null; }
            /// <summary>
            /// Creates the form only on the first call and starts its build. Later calls do
            /// nothing, so the form is built only once.
            /// </summary>
            public static void makeInstance(string indent) {
                if (___inst == null) {
                    ___inst = new Form_BugReport();
                    StartBuildForm_Instance(indent, ___inst, true);
                }
            }
            public static Form_BugReport? _this_ {
                get {
                    return ___inst;
                }
            }

            /// <summary>
            /// Registers the form with its `eForms` identifier in the base type.
            /// </summary>
            public Form_BugReport() : base(eForms.eForm_BugReport) {
            }

            /// <summary>
            /// Declares the form's control tree. Each control's `name` is the key the accessor
            /// methods below pass to `MyForms.getInstance`, so renaming a control here requires the
            /// matching accessor to change too.
            /// </summary>
            private static string __xml_str__ = @"<class name=""Form_BugReport"">
  <class  type=""Panel""                 name=""mainPnl""                          >
    <class  type=""Panel""               name=""contentPnlBrdr""                   >
      <class  type=""Panel""             name=""contentPnl""                       >
        <class  type=""Panel""           name=""nonKeyboardPnlBrdr""               >
          <class  type=""Panel""         name=""nonKeyboardPnl""                   >
            <class  type=""Panel""       name=""summaryPnl""                       >
              <class  type=""TextBox""   name=""summaryTB""                        ></class>
              <class  type=""Label""     name=""summaryLbl""       text=""Summary"" ></class>
            </class>
            <class  type=""Panel""       name=""buttonPnl""                        >
              <class  type=""Button""    name=""cancelBut""       text=""Cancel"" ></class>
              <class  type=""Button""    name=""errInfoSendBut""  text=""Send Report"" ></class>
            </class>
          </class>
        </class>
        <class  type=""Panel""           name=""keyboardPnl""                      >
          <class  type=""BitMap""        name=""keyboardPB""                       ></class>
        </class>
      </class>
    </class>
    <class  type=""Panel""               name=""headerPnl""                        >
      <class  type=""Button""            name=""tipsBut""                         icon=""tool_tip"" ></class>
      <class  type=""Button""            name=""iconBut""                         text=""Icon"" ></class>
      <class  type=""Button""            name=""keyboardBut""                     icon=""keyboard"" ></class>
      <class  type=""Button""            name=""helpBut""                         icon=""help"" ></class>
      <class  type=""Button""            name=""forwardBut""                      icon=""nav_right_256"" ></class>
      <class  type=""Button""            name=""hamburgerBut""                    icon=""hamburger"" ></class>
      <class  type=""Button""            name=""backBut""                         icon=""nav_left_256"" ></class>
      <class  type=""Button""            name=""connectedBut""                    ></class>
    </class>
  </class>
</class>";

            /// <summary>
            /// Hands the layout XML to the base form, which builds the controls from it.
            /// </summary>
            public override string getXmlStr() { return __xml_str__; }

            #region klugge-buttons

            /// <summary>
            /// Looks up the send button by name on the current instance, casting the result to the
            /// button type. The lookup is repeated on every call, and nothing is cached.
            /// </summary>
            private static MyControl_Button errInfoSendBut() {  // to fix aliasing
                return (MyControl_Button)MyForms.getInstance("Form_BugReport",
                                                __METHOD__("errInfoSendBut"), _this_!);
            }
            /// <summary>
            /// Same name lookup as above, for the cancel button.
            /// </summary>
            private static MyControl_Button cancelBut() {  // to fix aliasing
                return (MyControl_Button)MyForms.getInstance("Form_BugReport",
                                                __METHOD__("cancelBut"), _this_!);
            }
            private static MyControl_Panel buttonPnl() {  // to fix aliasing
                return (MyControl_Panel)MyForms.getInstance("Form_BugReport",
                                                __METHOD__("buttonPnl"), _this_!);
            }
            private static MyControl_Button hamburgerBut() {  // to fix aliasing
                return (MyControl_Button)MyForms.getInstance("Form_BugReport",
                                                __METHOD__("hamburgerBut"), _this_!);
            }
            /// <summary>
            /// Returns the summary text box. `_mySummaryTB`, `OnFormOpen` and `OnFormClose` all go
            /// through this lookup.
            /// </summary>
            private static MyControl_TextBox summaryTB() {  // to fix aliasing
                return (MyControl_TextBox)MyForms.getInstance("Form_BugReport",
                                                __METHOD__("summaryTB"), _this_!);
            }
            private static MyControl_Label summaryLbl() {  // to fix aliasing
                return (MyControl_Label)MyForms.getInstance("Form_BugReport",
                                                __METHOD__("summaryLbl"), _this_!);
            }
            private static MyControl_Panel summaryPnl() {  // to fix aliasing
                return (MyControl_Panel)MyForms.getInstance("Form_BugReport",
                                                __METHOD__("summaryPnl"), _this_!);
            }
            /// <summary>
            /// The keyboard button found here is placed in the header by `FixLayoutOrder`.
            /// </summary>
            private static MyControl_Button keyboardBut() {  // to fix aliasing
                return (MyControl_Button)MyForms.getInstance("Form_BugReport",
                                                __METHOD__("keyboardBut"), _this_!);
            }
            private static MyControl_Panel nonKeyboardPnlBrdr() {  // to fix aliasing
                return (MyControl_Panel)MyForms.getInstance("Form_BugReport",
                                                __METHOD__("nonKeyboardPnlBrdr"), _this_!);
            }
            private static MyControl_Panel nonKeyboardPnl() {  // to fix aliasing
                return (MyControl_Panel)MyForms.getInstance("Form_BugReport",
                                                __METHOD__("nonKeyboardPnl"), _this_!);
            }
            #region one-line-methods-2

            /// <summary>
            /// The overrides in this region use the shorter `getInstance` overload without the form
            /// name. Each one fetches a common control by name for this form's instance.
            /// </summary>
            public override MyControl_Panel mainPnl() {  // to fix aliasing
                return (MyControl_Panel)MyForms.getInstance(__METHOD__("mainPnl"), _this_!);
            }
            public override MyControl_Panel headerPnl() {  // to fix aliasing
                return (MyControl_Panel)MyForms.getInstance(__METHOD__("headerPnl"), _this_!);
            }
            public override MyControl_Button backBut() {  // to fix aliasing
                return (MyControl_Button)MyForms.getInstance(__METHOD__("backBut"), _this_!);
            }
            public override MyControl_Button forwardBut() {  // to fix aliasing
                return (MyControl_Button)MyForms.getInstance(__METHOD__("forwardBut"), _this_!);
            }
            public override MyControl_Button iconBut() {  // to fix aliasing
                return (MyControl_Button)MyForms.getInstance(__METHOD__("iconBut"), _this_!);
            }
            public override MyControl_Button connectedBut() {  // to fix aliasing
                return (MyControl_Button)MyForms.getInstance(__METHOD__("connectedBut"), _this_!);
            }
            public override MyControl_Button helpBut() {  // to fix aliasing
                return (MyControl_Button)MyForms.getInstance(__METHOD__("helpBut"), _this_!);
            }
            public override MyControl_Button tipsBut() {  // to fix aliasing
                return (MyControl_Button)MyForms.getInstance(__METHOD__("tipsBut"), _this_!);
            }
            public override MyControl_Panel contentPnlBrdr() {  // to fix aliasing
                return (MyControl_Panel)MyForms.getInstance(__METHOD__("contentPnlBrdr"), _this_!);
            }
            public override MyControl_Panel contentPnl() {  // to fix aliasing
                return (MyControl_Panel)MyForms.getInstance(__METHOD__("contentPnl"), _this_!);
            }
            public override MyControl_Panel keyboardPnl() {  // to fix aliasing
                return (MyControl_Panel)MyForms.getInstance(__METHOD__("keyboardPnl"), _this_!);
            }
            public override MyControl_BitMap keyboardPB() {  // to fix aliasing
                return (MyControl_BitMap)MyForms.getInstance(__METHOD__("keyboardPB"), _this_!);
            }
            public override MyControl_Panel draggablePnl() {  // to fix aliasing
                return (MyControl_Panel)MyForms.getInstance(__METHOD__("draggablePnl"), _this_!);
            }
            public override MyControl_Panel draggableInnerPnl() {  // to fix aliasing
                return (MyControl_Panel)MyForms.getInstance(__METHOD__("draggableInnerPnl"), _this_!);
            }
            public override MyControl_Label draggableMsgLbl_1() {  // to fix aliasing
                return (MyControl_Label)MyForms.getInstance(__METHOD__("draggableMsgLbl_1"), _this_!);
            }
            public override MyControl_Label draggableMsgLbl_2() {  // to fix aliasing
                return (MyControl_Label)MyForms.getInstance(__METHOD__("draggableMsgLbl_2"), _this_!);
            }
            public override MyControl_Panel diagPnl() {  // to fix aliasing
                return (MyControl_Panel)MyForms.getInstance(__METHOD__("diagPnl"), _this_!);
            }
            public override MyControl_Panel diagInnerPnl() {  // to fix aliasing
                return (MyControl_Panel)MyForms.getInstance(__METHOD__("diagInnerPnl"), _this_!);
            }
            public override MyControl_Label diagMsgLbl_1() {  // to fix aliasing
                return (MyControl_Label)MyForms.getInstance(__METHOD__("diagMsgLbl_1"), _this_!);
            }
            public override MyControl_Panel helpPnl() {  // to fix aliasing
                return (MyControl_Panel)MyForms.getInstance(__METHOD__("helpPnl"), _this_!);
            }
            public override MyControl_Panel helpBorderPnl() {  // to fix aliasing
                return (MyControl_Panel)MyForms.getInstance(__METHOD__("helpBorderPnl"), _this_!);
            }
            public override MyControl_Panel helpInnerPnl() {  // to fix aliasing
                return (MyControl_Panel)MyForms.getInstance(__METHOD__("helpInnerPnl"), _this_!);
            }
            public override MyControl_Button helpContentsBut() {  // to fix aliasing
                return (MyControl_Button)MyForms.getInstance(__METHOD__("helpContentsBut"), _this_!);
            }
            public override MyControl_Panel msgPnl() {  // to fix aliasing
                return (MyControl_Panel)MyForms.getInstance(__METHOD__("msgPnl"), _this_!);
            }
            public override MyControl_Panel msgBorderPnl() {  // to fix aliasing
                return (MyControl_Panel)MyForms.getInstance(__METHOD__("msgBorderPnl"), _this_!);
            }
            public override MyControl_Panel msgInnerPnl() {  // to fix aliasing
                return (MyControl_Panel)MyForms.getInstance(__METHOD__("msgInnerPnl"), _this_!);
            }
            public override MyControl_Panel msgIcon() {  // to fix aliasing
                return (MyControl_Panel)MyForms.getInstance(__METHOD__("msgIcon"), _this_!);
            }
            public override MyControl_Label msgLbl_5() {  // to fix aliasing
                return (MyControl_Label)MyForms.getInstance(__METHOD__("msgLbl_5"), _this_!);
            }
            public override MyControl_Label msgLbl_4() {  // to fix aliasing
                return (MyControl_Label)MyForms.getInstance(__METHOD__("msgLbl_4"), _this_!);
            }
            public override MyControl_Label msgLbl_3() {  // to fix aliasing
                return (MyControl_Label)MyForms.getInstance(__METHOD__("msgLbl_3"), _this_!);
            }
            public override MyControl_Label msgLbl_2() {  // to fix aliasing
                return (MyControl_Label)MyForms.getInstance(__METHOD__("msgLbl_2"), _this_!);
            }
            public override MyControl_Label msgLbl_1() {  // to fix aliasing
                return (MyControl_Label)MyForms.getInstance(__METHOD__("msgLbl_1"), _this_!);
            }
            public override MyControl_Button msgCancelBut() {  // to fix aliasing
                return (MyControl_Button)MyForms.getInstance(__METHOD__("msgCancelBut"), _this_!);
            }
            public override MyControl_Button msgOKBut() {  // to fix aliasing
                return (MyControl_Button)MyForms.getInstance(__METHOD__("msgOKBut"), _this_!);
            }
            public override MyControl_Button msgBut_1() {  // to fix aliasing
                return (MyControl_Button)MyForms.getInstance(__METHOD__("msgBut_1"), _this_!);
            }
            public override MyControl_Button msgBut_2() {  // to fix aliasing
                return (MyControl_Button)MyForms.getInstance(__METHOD__("msgBut_2"), _this_!);
            }
            public override MyControl_Button msgBut_3() {  // to fix aliasing
                return (MyControl_Button)MyForms.getInstance(__METHOD__("msgBut_3"), _this_!);
            }
            public override MyControl_Button msgBut_4() {  // to fix aliasing
                return (MyControl_Button)MyForms.getInstance(__METHOD__("msgBut_4"), _this_!);
            }
            public override MyControl_Button msgBut_5() {  // to fix aliasing
                return (MyControl_Button)MyForms.getInstance(__METHOD__("msgBut_5"), _this_!);
            }
            public override MyControl_Button msgBut_6() {  // to fix aliasing
                return (MyControl_Button)MyForms.getInstance(__METHOD__("msgBut_6"), _this_!);
            }
            public override MyControl_Button msgBut_7() {  // to fix aliasing
                return (MyControl_Button)MyForms.getInstance(__METHOD__("msgBut_7"), _this_!);
            }
            public override MyControl_Button msgBut_8() {  // to fix aliasing
                return (MyControl_Button)MyForms.getInstance(__METHOD__("msgBut_8"), _this_!);
            }
            public override MyControl_Button msgCustomBut_0() {  // to fix aliasing
                return (MyControl_Button)MyForms.getInstance(__METHOD__("msgCustomBut_0"), _this_!);
            }
            public override MyControl_Button msgCustomBut_1() {  // to fix aliasing
                return (MyControl_Button)MyForms.getInstance(__METHOD__("msgCustomBut_1"), _this_!);
            }
            public override MyControl_Button msgCustomBut_2() {  // to fix aliasing
                return (MyControl_Button)MyForms.getInstance(__METHOD__("msgCustomBut_2"), _this_!);
            }
            public override MyControl_Button msgCustomBut_3() {  // to fix aliasing
                return (MyControl_Button)MyForms.getInstance(__METHOD__("msgCustomBut_3"), _this_!);
            }
            public override MyControl_Button msgCustomBut_4() {  // to fix aliasing
                return (MyControl_Button)MyForms.getInstance(__METHOD__("msgCustomBut_4"), _this_!);
            }
            public override MyControl_Button msgCustomBut_5() {  // to fix aliasing
                return (MyControl_Button)MyForms.getInstance(__METHOD__("msgCustomBut_5"), _this_!);
            }
            #endregion one-line-methods-2

            #endregion klugge-buttons

            #region overridden-methods

            /// <summary>
            /// On this platform's back-button press, the form runs the same handler as its header
            /// back button.
            /// </summary>
            public override void drdBackButtonPress(string indent) {
                BT_Clk__backBut(indent);
            }

            /// <summary>
            /// The form has no list views, so there are no selections to clear.
            /// </summary>
            public override void clearListSelections(string indent) { }

            /// <summary>
            /// These wrappers call the lookup methods again on each read, so they always reflect
            /// the instance current at that moment.
            /// </summary>
            private static MyControl_Panel _mySummaryPnl { get { return (MyControl_Panel)summaryPnl(); } }
            private static MyControl_Label _mySummaryLbl { get { return (MyControl_Label)summaryLbl(); } }
            /// <summary>
            /// Public, so other code can read or set the summary text through this property.
            /// </summary>
            public static MyControl_TextBox _mySummaryTB { get { return (MyControl_TextBox)summaryTB(); } }

            private static MyControl_Panel _myButtonPnl { get { return (MyControl_Panel)buttonPnl(); } }
            private static MyControl_Button _myErrInfoSendBut { get { return (MyControl_Button)errInfoSendBut(); } }
            private static MyControl_Button _myCancelBut { get { return (MyControl_Button)cancelBut(); } }

            /// <summary>
            /// These two panels frame the summary and button area. Their colours are set in
            /// `FixLayoutOrder`.
            /// </summary>
            private static MyControl_Panel _myNonKeyboardPnlBrdr { get { return (MyControl_Panel)nonKeyboardPnlBrdr(); } }
            private static MyControl_Panel _myNonKeyboardPnl { get { return (MyControl_Panel)nonKeyboardPnl(); } }

            /// <summary>
            /// Empties the summary text on close, so the next opening starts blank. The
            /// null-conditional skips this when the lookup yields nothing.
            /// </summary>
            public override void OnFormClose(string indent) {
                _mySummaryTB?.set__myText("");
            }

            /// <summary>
            /// On opening, sends a touch-release to the summary box's visual at a point 20 units in
            /// from its right edge and 10 down, as if the box had been tapped there.
            /// </summary>
            public override void OnFormOpen(string indent) {
                MyDebug.DPrint(sprintf("{0}{1}", indent, NamedPtr));

                // The point is derived from the box width. For example, with a width of 300 the
                // event lands at (280, 10).
                _mySummaryTB?.myVS?.TouchUp_Event(indent, new MyPoint( _mySummaryTB.myW-20, 10), false);
            }

            /// <summary>
            /// Required by the base type; it does nothing here.
            /// </summary>
            public override void futureMethod_0(string indent) { } // Insert-point 4 for future methods
            /// <summary>
            /// Gives the base form the hamburger button from this form's own tree.
            /// </summary>
            public override MyControl_Button get_myHamburgerBut() { return hamburgerBut(); }
            #endregion overridden-methods

            /// <summary>
            /// The form has no list views, so selection events are ignored.
            /// </summary>
            public override void doOnSelected(string indent, MyControl_ListView list, int row) { }

            /// <summary>
            /// Static storage for a callback. Each call to `setOKCallback` replaces the previous
            /// one, and the value is shared by every use of the form.
            /// </summary>
            public static System.Action myOkAction;
            public static void setOKCallback(Action onOk) {
                myOkAction = onOk;
            }

        #region MyForms_boilerplate 
            /// <summary>
            /// Passes this form to the shared dump routine for debug output.
            /// </summary>
            public override void DumpMe(string indent) {
                DumpForm(indent, this);
            }

            /// <summary>
            /// Prints the form name, then refreshes through the static instance rather than `this`.
            /// If no instance exists, the refresh is skipped.
            /// </summary>
            public override void refreshMe(string indent = "") {
                MyDebug.DPrint(sprintf("{0}{1} ", indent, this.Name));
                _this_?.baseMyRefresh(indent);
            }
        #endregion MyForms_boilerplate

        #region helpForms 

            /// <summary>
            /// The form uses the standard extra-help entries and adds nothing of its own.
            /// </summary>
            public override void getExtraHelpStk(string indent, MyLinkedList<HelpInfo> help_list) {
                setupExtraHelp_Standard(indent, help_list);
            }

        #endregion helpForms

        #region layout-stuff

            /// <summary>
            /// Sets sizes, header buttons, colours and label text after the controls exist. It
            /// reads controls through the name-lookup accessors, so it needs the instance from
            /// `makeInstance`.
            /// </summary>
            public override void FixLayoutOrder(string indent) {
                // On the `isDrd` platform only, the keyboard panel and its bitmap get fixed
                // rectangles of 2500 and 3500 square, starting at the origin.
                if (APP.isDrd) {
                    _myKeyboardPnl.myRect = new MyRectangle(0, 0, 2500, 2500);
                    _myKeyboardPB.myRect = new MyRectangle(0, 0, 3500, 3500);
                }
                // The common control pointers are loaded before any header button is added. The
                // hamburger button is added before the keyboard button, each with its tooltip
                // constant.
                loadCommonControlPtrs(indent, null);
                addButtonToHeader(indent, hamburgerBut(), kTT_Hamburger, null);
                addButtonToHeader(indent, keyboardBut(), kTT_Keyboard, null);

#pragma warning disable CS8604 // Possible null reference argument.
#pragma warning disable CS8602 // Dereference of a possibly null reference.
                // The nullable warnings are silenced because these accessors are typed as possibly
                // null, while the code assumes each control was found.
                _mySummaryPnl.myBackColor = SysConst.kContentPnl_BackColor;
                _myButtonPnl.myBackColor = SysConst.kContentPnl_BackColor;

                // The outer panel takes the border colour and the inner one the content colour,
                // which gives the content area its border.
                _myNonKeyboardPnlBrdr.myBackColor = SysConst.kContentPnl_BorderColor;
                _myNonKeyboardPnl.myBackColor = SysConst.kContentPnl_BackColor;

                // Sets the label's text, its small label font size and left alignment.
                _mySummaryLbl.myText = "Summary: ";
                _mySummaryLbl.fontSize = SysConst.kDef_Label_FontSize_sm;
                _mySummaryLbl.setmyAlign(indent, eHorzAlign.Left);
#pragma warning restore CS8602 // Dereference of a possibly null reference.
#pragma warning restore CS8604 // Possible null reference argument.

                // Both form buttons get the shared button colour scheme.
                MyFormType.setupFormButtonColors(_myErrInfoSendBut);
                MyFormType.setupFormButtonColors(_myCancelBut);
            }
        #endregion layout-stuff

            /// <summary>
            /// Connection changes are handled entirely by the base routine.
            /// </summary>
            public override void doConnected(string indent, bool connected) {
                doConnectedBase(indent, connected);
            }
        #region forcedLayout_stuff
            /// <summary>
            /// Uses the default orientation rule. The out flags report whether portrait or
            /// landscape is forced.
            /// </summary>
            public override bool HasForcedLayout(out bool forceToPortrait, out bool forceToLandscape) {
                return defaultForcedLayout(out forceToPortrait, out forceToLandscape);
            }

        #endregion forcedLayout_stuff

        };

        #endregion bugReport
    };
}
