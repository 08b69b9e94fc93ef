/*
 * Builds and fills the About screen, which exists as at most one instance per process. The layout
 * is a nested XML string that the shared MyForms builder turns into controls when makeInstance
 * runs. Each accessor then fetches a control by name from that built instance instead of holding
 * its own field. FixLayoutOrder caches a few controls in static fields and adds the hamburger
 * button to the header. InitDiag writes the about text into the editor and copies up to four
 * non-empty lines into the data labels. BuildNumber and Rev_and_Build read a revision line and
 * format a version string from it.
 */
using DebugStuff;
using System;
using System.Numerics;
using TMA_Cloud;
using System.Windows.Forms;
using MathNet.Numerics.LinearAlgebra;
using System.Drawing;


namespace FenvaTra
{
    public partial class MyForms
    {
        public partial class Form_About : MyFormType
        {
            /// <summary>
            /// The single form instance; it stays null until makeInstance runs, and every control
            /// accessor below passes it to MyForms.getInstance.
            /// </summary>
            static MyForms.Form_About   ___inst = null;
            /// <summary>
            /// Layout tree that the builder reads via getXmlStr; each name attribute matches an
            /// accessor method below, so renaming a control here means renaming its accessor too.
            /// </summary>
            static string __xml_str__ =
            @"<class name=""Form_About"">
                <class  type=""Panel"" name=""mainPnl""                                 >
                    <class  type=""Panel"" name=""contentPnlBrdr""                      >
                        <class  type=""Panel"" name=""contentPnl""                      >
                            <class  type=""Panel"" name=""nonKeyboardPnlBrdr""          >
                                <class  type=""Panel"" name=""nonKeyboardPnl""          >
                                    <class  type=""Label"" name=""label6""              text=""Line 1"" ></class>
                                    <class  type=""Label"" name=""label5""              text=""Line 1"" ></class>
                                    <class  type=""Label"" name=""label4""              text=""Line 1"" ></class>
                                    <class  type=""Label"" name=""label3""              text=""Line 3"" ></class>
                                    <class  type=""Label"" name=""label2""              text=""Line 2"" ></class>
                                    <class  type=""Label"" name=""label1""              text=""Line 1"" ></class>
                                    <class  type=""Editor"" name=""aboutEditor""        ></class>
                                    <class  type=""Button"" name=""resetBut""           text=""Reset"" ></class>
                                    <class  type=""Button"" name=""closeBut""           text=""Copy"" ></class>
                                    <class  type=""Label"" name=""titleLbl""            text=""About CalriZa"" ></class>
                                    <class  type=""Label"" name=""resetLbl""            text=""To Factory Defaults"" ></class>
                                </class>
                            </class>
                            <class  type=""Panel"" name=""keyboardPnl""                 >
                                <class  type=""BitMap"" name=""keyboardPB""             ></class>
                            </class>
                        </class>
                    </class>
                    <class  type=""Panel"" name=""headerPnl""                           >
                        <class  type=""Button"" name=""tipsBut""                        icon=""tool_tip""></class>
                        <class  type=""Button"" name=""hamburgerBut""                   icon=""hamburger""></class>
                        <class  type=""Button"" name=""iconBut""                        text=""Icon""          ></class>
                        <class  type=""Button"" name=""helpBut""                        icon=""help""></class>
                        <class  type=""Button"" name=""forwardBut""                     icon=""nav_right_256""></class>
                        <class  type=""Button"" name=""backBut""                        icon=""nav_left_256""></class>
                        <class  type=""Button"" name=""connectedBut""                   ></class>
                    </class>
                </class>
            </class>";
            public MyPoint drawAt;
            /// <summary>
            /// Static caches filled only by FixLayoutOrder; they stay null until that runs.
            /// </summary>
            public static MyControl_Label _myResetLbl;
            public static MyControl_Button _myResetBut;
            public static MyControl_Label _myTitleLbl;
            public static MyControl_Button _myCloseBut;
            public static MyForms.MyControl_TextEditor _myAboutEditor;
            /// <summary>
            /// Major part of the version string built by Rev_and_Build; with 2 here and build 1234
            /// the result begins "2.1234".
            /// </summary>
            public  static int REVISION = 2;
            public static string lastUserEntered = "";
            public static string lastPassEntered = "";


            public static bool     haveInstance() { return ___inst!=null; }
            /// <summary>
            /// Creates and builds the form once; later calls do nothing, so the controls built on
            /// the first call are the ones every accessor returns.
            /// </summary>
            public static void     makeInstance(string indent) {

                if (___inst==null) {
                    ___inst = new MyForms.Form_About();
                    MyForms.StartBuildForm_Instance(indent, ___inst, true);
                }
            }
            /// <summary>
            /// Returns the singleton, or null if makeInstance has not run yet.
            /// </summary>
            public static MyForms.Form_About _this_ { get { return (MyForms.Form_About   )___inst; } }

            public Form_About() : base(MyForms.eForms.eForm_About)
            {

            }

            /// <summary>
            /// Reads the build number from the "Revision" line; nothing is cached, so the line is
            /// looked up again on every read.
            /// </summary>
            public static int BuildNumber
            {
                get
                {
                    string revision_line = "";
                    try
                    {
                        // For a line like "Revision: 1234", trimming and splitting on whitespace
                        // leaves "1234" as the last field, which converts to 1234.
                        revision_line = getSVN_LineBeginsWith("Revision");
                        if (APP.isValid(revision_line))
                        {
                            // Trimming first matters: Split() with no arguments splits on each
                            // whitespace character, so a trailing space would leave an empty last
                            // field and the conversion would fail.
                            revision_line = revision_line.Trim();

                            if (APP.isValid(revision_line))
                            {
                                var revision_fields = revision_line.Split();

                                revision_line = revision_fields[revision_fields.Length - 1];
                            }

                        }
                           
                        // When APP.isValid rejects the line, it reaches the conversion untouched;
                        // any text that is not a whole number throws here and is handled below.
                        return System.Convert.ToInt32(revision_line);
                    }
                    catch (System.Exception ex)
                    {
                        // Failures are logged with the offending text and turned into a fixed
                        // value, so callers such as Rev_and_Build always get a number back.
                        APP.removeWarning(ex);
                        MyDebug.myConsoleWrite(" bad str: " + revision_line);
                        return 1111111111;
                    }
                }
            }


            /// <summary>
            /// Joins REVISION, the build number and the platform tag as "REVISION.build:platform";
            /// each read runs BuildNumber again.
            /// </summary>
            public static string Rev_and_Build { get { return REVISION.ToString() + "." + BuildNumber.ToString() +  ":" + APP.kPlatform_small; } }

            /// <summary>
            /// Form-specific controls are looked up by name on every call, with no caching; only
            /// FixLayoutOrder keeps copies of some of them.
            /// </summary>
            static MyControl_Label      resetLbl() { return (MyControl_Label)MyForms.getInstance("Form_About", __METHOD__("resetLbl"), ___inst); }
            static MyControl_Button     resetBut() { return (MyControl_Button)MyForms.getInstance("Form_About", __METHOD__("resetBut"), ___inst); }
            static MyControl_Label      titleLbl() { return (MyControl_Label)MyForms.getInstance("Form_About", __METHOD__("titleLbl"), ___inst); }
            static MyControl_Button     closeBut() { return (MyControl_Button)MyForms.getInstance("Form_About", __METHOD__("closeBut"), ___inst); }
            static MyControl_TextEditor aboutEditor() { return (MyControl_TextEditor)MyForms.getInstance("Form_About", __METHOD__("aboutEditor"), ___inst); }

            static MyControl_Panel      nonKeyboardPnlBrdr() { return (MyControl_Panel )MyForms.getInstance("Form_About", __METHOD__("nonKeyboardPnlBrdr"), ___inst); }
            static MyControl_Panel      nonKeyboardPnl() { return (MyControl_Panel )MyForms.getInstance("Form_About", __METHOD__("nonKeyboardPnl"), ___inst); }
            static MyControl_Label      label6() { return (MyControl_Label)MyForms.getInstance("Form_About", __METHOD__("label6"), ___inst); }
            static MyControl_Label      label5() { return (MyControl_Label)MyForms.getInstance("Form_About", __METHOD__("label5"), ___inst); }
            static MyControl_Label      label4() { return (MyControl_Label)MyForms.getInstance("Form_About", __METHOD__("label4"), ___inst); }
            static MyControl_Label      label3() { return (MyControl_Label)MyForms.getInstance("Form_About", __METHOD__("label3"), ___inst); }
            static MyControl_Label      label2() { return (MyControl_Label)MyForms.getInstance("Form_About", __METHOD__("label2"), ___inst); }
            static MyControl_Label      label1() { return (MyControl_Label)MyForms.getInstance("Form_About", __METHOD__("label1"), ___inst); }
            static MyControl_Button     hamburgerBut() { return (MyControl_Button)MyForms.getInstance("Form_About", __METHOD__("hamburgerBut"), ___inst); }

            /// <summary>
            /// Overrides of the base form's accessors use the same name lookup, but call the
            /// overload without the form-name argument.
            /// </summary>
            public override MyControl_Panel mainPnl() { return (MyControl_Panel)MyForms.getInstance(__METHOD__("mainPnl"), ___inst); }
            public override MyControl_Panel headerPnl() { return (MyControl_Panel)MyForms.getInstance(__METHOD__("headerPnl"), ___inst); }
            public override MyControl_Button backBut() { return (MyControl_Button)MyForms.getInstance(__METHOD__("backBut"), ___inst); }
            public override MyControl_Button forwardBut() { return (MyControl_Button)MyForms.getInstance(__METHOD__("forwardBut"), ___inst); }
            public override MyControl_Button iconBut() { return (MyControl_Button)MyForms.getInstance(__METHOD__("iconBut"), ___inst); }
            public override MyControl_Button connectedBut() { return (MyControl_Button)MyForms.getInstance(__METHOD__("connectedBut"), ___inst); }
            public override MyControl_Button helpBut() { return (MyControl_Button)MyForms.getInstance(__METHOD__("helpBut"), ___inst); }
            public override MyControl_Button tipsBut() { return (MyControl_Button)MyForms.getInstance(__METHOD__("tipsBut"), ___inst); }


            public override MyControl_Panel contentPnlBrdr() { return (MyControl_Panel)MyForms.getInstance(__METHOD__("contentPnlBrdr"), ___inst); }
            public override MyControl_Panel contentPnl() { return (MyControl_Panel)MyForms.getInstance(__METHOD__("contentPnl"), ___inst); }
            public override MyControl_Panel keyboardPnl() { return (MyControl_Panel)MyForms.getInstance(__METHOD__("keyboardPnl"), ___inst); }
            public override MyControl_BitMap keyboardPB() { return (MyControl_BitMap)MyForms.getInstance(__METHOD__("keyboardPB"), ___inst); }
            public override MyControl_Panel draggablePnl() { return (MyControl_Panel)MyForms.getInstance(__METHOD__("draggablePnl"), ___inst); }
            public override MyControl_Panel draggableInnerPnl() { return (MyControl_Panel)MyForms.getInstance(__METHOD__("draggableInnerPnl"), ___inst); }
            public override MyControl_Label draggableMsgLbl_1() { return (MyControl_Label)MyForms.getInstance(__METHOD__("draggableMsgLbl_1"), ___inst); }
            public override MyControl_Label draggableMsgLbl_2() { return (MyControl_Label)MyForms.getInstance(__METHOD__("draggableMsgLbl_2"), ___inst); }

            public override MyControl_Panel diagPnl() { return (MyControl_Panel)MyForms.getInstance(__METHOD__("diagPnl"), ___inst); }
            public override MyControl_Panel diagInnerPnl() { return (MyControl_Panel)MyForms.getInstance(__METHOD__("diagInnerPnl"), ___inst); }
            public override MyControl_Label diagMsgLbl_1() { return (MyControl_Label)MyForms.getInstance(__METHOD__("diagMsgLbl_1"), ___inst); }

            public override MyControl_Panel helpPnl() { return (MyControl_Panel)MyForms.getInstance(__METHOD__("helpPnl"), ___inst); }
            public override MyControl_Panel helpBorderPnl() { return (MyControl_Panel)MyForms.getInstance(__METHOD__("helpBorderPnl"), ___inst); }
            public override MyControl_Panel helpInnerPnl() { return (MyControl_Panel)MyForms.getInstance(__METHOD__("helpInnerPnl"), ___inst); }
            public override MyControl_Button helpContentsBut() { return (MyControl_Button)MyForms.getInstance(__METHOD__("helpContentsBut"), ___inst); }


            public override MyControl_Panel msgPnl() { return (MyControl_Panel)MyForms.getInstance(__METHOD__("msgPnl"), ___inst); }
            public override MyControl_Panel msgBorderPnl() { return (MyControl_Panel)MyForms.getInstance(__METHOD__("msgBorderPnl"), ___inst); }
            public override MyControl_Panel msgInnerPnl() { return (MyControl_Panel)MyForms.getInstance(__METHOD__("msgInnerPnl"), ___inst); }
            public override MyControl_Panel msgIcon() { return (MyControl_Panel)MyForms.getInstance(__METHOD__("msgIcon"), ___inst); }
            public override MyControl_Label msgLbl_5() { return (MyControl_Label)MyForms.getInstance(__METHOD__("msgLbl_5"), ___inst); }
            public override MyControl_Label msgLbl_4() { return (MyControl_Label)MyForms.getInstance(__METHOD__("msgLbl_4"), ___inst); }
            public override MyControl_Label msgLbl_3() { return (MyControl_Label)MyForms.getInstance(__METHOD__("msgLbl_3"), ___inst); }
            public override MyControl_Label msgLbl_2() { return (MyControl_Label)MyForms.getInstance(__METHOD__("msgLbl_2"), ___inst); }
            public override MyControl_Label msgLbl_1() { return (MyControl_Label)MyForms.getInstance(__METHOD__("msgLbl_1"), ___inst); }
            public override MyControl_Button msgCancelBut() { return (MyControl_Button)MyForms.getInstance(__METHOD__("msgCancelBut"), ___inst); }
            public override MyControl_Button msgOKBut() { return (MyControl_Button)MyForms.getInstance(__METHOD__("msgOKBut"), ___inst); }
            public override MyControl_Button msgBut_1() { return (MyControl_Button)MyForms.getInstance(__METHOD__("msgBut_1"), ___inst); }
            public override MyControl_Button msgBut_2() { return (MyControl_Button)MyForms.getInstance(__METHOD__("msgBut_2"), ___inst); }
            public override MyControl_Button msgBut_3() { return (MyControl_Button)MyForms.getInstance(__METHOD__("msgBut_3"), ___inst); }
            public override MyControl_Button msgBut_4() { return (MyControl_Button)MyForms.getInstance(__METHOD__("msgBut_4"), ___inst); }
            public override MyControl_Button msgBut_5() { return (MyControl_Button)MyForms.getInstance(__METHOD__("msgBut_5"), ___inst); }
            public override MyControl_Button msgBut_6() { return (MyControl_Button)MyForms.getInstance(__METHOD__("msgBut_6"), ___inst); }
            public override MyControl_Button msgBut_7() { return (MyControl_Button)MyForms.getInstance(__METHOD__("msgBut_7"), ___inst); }
            public override MyControl_Button msgBut_8() { return (MyControl_Button)MyForms.getInstance(__METHOD__("msgBut_8"), ___inst); }
            public override MyControl_Button msgCustomBut_0() { return (MyControl_Button)MyForms.getInstance(__METHOD__("msgCustomBut_0"), ___inst); }
            public override MyControl_Button msgCustomBut_1() { return (MyControl_Button)MyForms.getInstance(__METHOD__("msgCustomBut_1"), ___inst); }
            public override MyControl_Button msgCustomBut_2() { return (MyControl_Button)MyForms.getInstance(__METHOD__("msgCustomBut_2"), ___inst); }
            public override MyControl_Button msgCustomBut_3() { return (MyControl_Button)MyForms.getInstance(__METHOD__("msgCustomBut_3"), ___inst); }
            public override MyControl_Button msgCustomBut_4() { return (MyControl_Button)MyForms.getInstance(__METHOD__("msgCustomBut_4"), ___inst); }
            public override MyControl_Button msgCustomBut_5() { return (MyControl_Button)MyForms.getInstance(__METHOD__("msgCustomBut_5"), ___inst); }



            /// <summary>
            /// Hands the layout XML to the form builder.
            /// </summary>
            public override String getXmlStr() { return __xml_str__; }
            public override void   SetKeyboard(string indent, bool on_off) { MyForms.SetKeyboard(indent, this, on_off); }

            public static      MyControl_Panel        _myNonKeyboardPnlBrdr { get { return nonKeyboardPnlBrdr(); } }
            public static      MyControl_Panel        _myNonKeyboardPnl { get { return nonKeyboardPnl(); } }
            /// <summary>
            /// The data-label properties are aliases for label1 to label4 and run a fresh lookup on
            /// every read.
            /// </summary>
            public static      MyControl_Label        _myDataLbl_1 { get { return label1(); }  }
            public static      MyControl_Label        _myDataLbl_2 { get { return label2(); }  }
            public static      MyControl_Label        _myDataLbl_3 { get { return label3(); }  }
            public static      MyControl_Label        _myDataLbl_4 { get { return label4(); }  }

            public override void futureMethod_0(string indent)
            {
            }
            public override MyControl_Button get_myHamburgerBut() { return hamburgerBut(); }



            public override void doOnSelected( string indent, MyControl_ListView list, int row)
            {
                switch (list.Name)
                {
                    default: break;
                }
            }
            static MyControl_Button _myHamburgerBut { get { return hamburgerBut(); } }

            /// <summary>
            /// The hardware back button takes the same path as the header back button.
            /// </summary>
            public override void drdBackButtonPress(string indent) { BT_Clk__backBut(indent); }
            public override void DumpMe(string indent) { MyForms.DumpForm(indent, this); }

            /// <summary>
            /// Logs the form name, then refreshes the singleton; the null-conditional skips the
            /// refresh when no instance exists.
            /// </summary>
            public override void refreshMe(string indent = "") {
                MyDebug.DPrint($"{indent}{Name} ");
              _this_?.baseMyRefresh(indent);
            }

            public override void clearListSelections(string indent)
            {
            }
            public override void OnFormClose(string indent) { }
            public override void OnFormOpen(string indent) { }

            public override void getExtraHelpStk(string indent, MyLinkedList<HelpInfo> help_list) {}

            /// <summary>
            /// Loads the shared control pointers first, then adds the hamburger button to the
            /// header with its tooltip key.
            /// </summary>
            public override void FixLayoutOrder(string indent)
            {
                loadCommonControlPtrs(indent);
                addButtonToHeader(indent, _myHamburgerBut, kTT_Hamburger);

                // Cache the form-specific controls in the static fields so other code can reach
                // them without a name lookup.
                _myResetLbl                    = resetLbl();
                _myResetBut                    = resetBut();
                _myTitleLbl                    = titleLbl();
                _myCloseBut                    = closeBut();
                _myAboutEditor                 = aboutEditor();


            }

            public override void doConnected(string indent, bool connected) { doConnectedBase(indent, connected); }

            
            public override bool HasForcedLayout(out bool forceToPortrait, out bool forceToLandscape)
            { return defaultForcedLayout(out forceToPortrait, out forceToLandscape); }
            /// <summary>
            /// Prepares the screen each time it is set up. It sizes the form, loads the about text
            /// and spreads its first lines over the labels. It finishes by showing the current
            /// connection state.
            /// </summary>
            public override void InitDiag(string indent)
            {
                var xx = _this_;
                // Debug trace of the instance's rectangle.
                MyDebug.DPrint($"{Dynamics.NamedPtr_rect(xx)}");
                CalcFormSizes(indent);

                var about_str = getAboutText();
                // The editor gets the full text, while the labels below show only its first lines.
                aboutEditor().myText = about_str;
                // Splits on Environment.NewLine, "\n" and "\r"; with StringSplitOptions.None, a
                // "\r\n" pair that is not matched as one separator leaves empty entries, and the
                // loop below filters those out.
                var about_lines = about_str.Split(new string[] { Environment.NewLine,"\n", "\r" }, StringSplitOptions.None);


                // Clear every label first, so a shorter text does not leave old lines showing from
                // an earlier call.
                _myDataLbl_1.myText = "";
                _myDataLbl_2.myText = "";
                _myDataLbl_3.myText = "";
                _myDataLbl_4.myText = "";
                // Only four labels receive text, so the fifth and sixth are hidden.
                label5().setVisible(indent, false);
                label6().setVisible(indent, false);
           

                // i counts only accepted lines, so lines that APP.isValid rejects do not use up a
                // label; if the first line is rejected, the second line goes to label1.
                int i = 0;
                foreach (var about_line in about_lines)
                {

                    if (APP.isValid(about_line))
                    {
                    switch (i++)
                    {
                        case 0: _myDataLbl_1.myText = about_line; break;
                        case 1: _myDataLbl_2.myText = about_line; break;
                        case 2: _myDataLbl_3.myText = about_line; break;
                        case 3: _myDataLbl_4.myText = about_line; break;
                        // Accepted lines after the fourth appear only in the editor.
                        default:
                            break;
                    }
                    }
                }
                // Labels are set to 90% of the default font size, and the int cast truncates, so a
                // default of 15 gives 13 (from 13.5); the call is skipped when a label has no
                // myVS.
                _myDataLbl_1.myVS?.SetChildren_FontSize(indent, (int) ( SysConst.kDef_Label_FontSize * 0.9f));
                _myDataLbl_2.myVS?.SetChildren_FontSize(indent, (int) ( SysConst.kDef_Label_FontSize * 0.9f));
                _myDataLbl_3.myVS?.SetChildren_FontSize(indent, (int) ( SysConst.kDef_Label_FontSize * 0.9f));
                _myDataLbl_4.myVS?.SetChildren_FontSize(indent, (int) ( SysConst.kDef_Label_FontSize * 0.9f));

                // Updates the header's connection indicator from the cloud user's current
                // connection state.
                doConnected(indent, xCloud.isConnected_User());

            }
        }
        }
}
