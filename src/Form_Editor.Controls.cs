using System.Windows.Forms;
using DebugStuff;
using System.Numerics;
using static DebugStuff.MyDebug;

namespace FenvaTra
{
    public partial class MyForms
    {
        public partial class Form_Editor : MyFormType
        {
            public override MyControl_Panel mainPnl()  { return (MyControl_Panel)getInstance(__METHOD__()         , ___inst); }
            public override MyControl_Panel headerPnl() { return (MyControl_Panel)getInstance(__METHOD__()        , ___inst); }
            public override MyControl_Button backBut() { return (MyControl_Button)getInstance(__METHOD__()         , ___inst); }
            public override MyControl_Button forwardBut() { return (MyControl_Button)getInstance(__METHOD__()     , ___inst); }
            public override MyControl_Button iconBut() { return (MyControl_Button)getInstance(__METHOD__()         , ___inst); }
            public override MyControl_Button connectedBut() { return (MyControl_Button)getInstance(__METHOD__()    , ___inst); }
            public override MyControl_Button helpBut() { return (MyControl_Button)getInstance(__METHOD__()         , ___inst); }
            public override MyControl_Button tipsBut() { return (MyControl_Button)getInstance(__METHOD__()         , ___inst); }
            public override MyControl_Panel contentPnlBrdr() { return (MyControl_Panel)getInstance(__METHOD__()    , ___inst); }
            public override MyControl_Panel contentPnl()  { return (MyControl_Panel)getInstance(__METHOD__()        , ___inst); }
             static MyControl_Button zoomInBut()  { return (MyControl_Button)getInstance("Form_Editor", __METHOD__()            , ___inst); }
             static MyControl_Button keyboardBut()  { return (MyControl_Button)getInstance("Form_Editor", __METHOD__()          , ___inst); }
             static MyControl_Button scrollVertBut()  { return (MyControl_Button)getInstance("Form_Editor", __METHOD__()        , ___inst); }
             static MyControl_Button mouseBut()  { return (MyControl_Button)getInstance("Form_Editor", __METHOD__()             , ___inst); }
             static MyControl_Button opMenuBut()  { return (MyControl_Button)getInstance("Form_Editor", __METHOD__()            , ___inst); }
             static MyControl_Button scrollHorzBut()  { return (MyControl_Button)getInstance("Form_Editor", __METHOD__()        , ___inst); }
             static MyControl_Button panBut()  { return (MyControl_Button)getInstance("Form_Editor", __METHOD__()               , ___inst); }
             static MyControl_Button delBut()  { return (MyControl_Button)getInstance("Form_Editor", __METHOD__()               , ___inst); }
             static MyControl_Button multiSelBut() { return (MyControl_Button)getInstance("Form_Editor", __METHOD__()           , ___inst); }
             static MyControl_Button matrixBut()  { return (MyControl_Button)getInstance("Form_Editor", __METHOD__()            , ___inst); }
             static MyControl_Button playEditBut()  { return (MyControl_Button)getInstance("Form_Editor", __METHOD__()          , ___inst); }
             static MyControl_Button groupBut()  { return (MyControl_Button)getInstance("Form_Editor", __METHOD__()             , ___inst); }
             static MyControl_Button secRowDecBut()  { return (MyControl_Button)getInstance("Form_Editor", __METHOD__()         , ___inst); }
             static MyControl_Button cascaadeBut()  { return (MyControl_Button)getInstance("Form_Editor", __METHOD__()          , ___inst); }
             static MyControl_Button secRowIncBut()  { return (MyControl_Button)getInstance("Form_Editor", __METHOD__()         , ___inst); }
             static MyControl_Panel sideButPnl()  { return (MyControl_Panel)getInstance("Form_Editor", __METHOD__()             , ___inst); }
             static MyControl_Button contactsBut()  { return (MyControl_Button)getInstance("Form_Editor", __METHOD__()          , ___inst); }
             static MyControl_Button cameraBut()  { return (MyControl_Button)getInstance("Form_Editor", __METHOD__()            , ___inst); }
             static MyControl_Button replRedLineBut()  { return (MyControl_Button)getInstance("Form_Editor", __METHOD__()       , ___inst); }
             static MyControl_Button degBut()  { return (MyControl_Button)getInstance("Form_Editor", __METHOD__()                , ___inst); }
             static MyControl_Button zoomReset() { return (MyControl_Button)getInstance("Form_Editor", __METHOD__()              , ___inst); }
             static MyControl_Button hideLinesBut() { return (MyControl_Button)getInstance("Form_Editor", __METHOD__()           , ___inst); }
            public override MyControl_Panel keyboardPnl()  { return (MyControl_Panel)getInstance(__METHOD__()    , ___inst); }
            public override MyControl_BitMap keyboardPB()  { return (MyControl_BitMap)getInstance(__METHOD__()    , ___inst); }
            public override MyControl_Panel draggablePnl()  { return (MyControl_Panel)getInstance(__METHOD__()    , ___inst); }
            public override MyControl_Panel draggableInnerPnl()  { return (MyControl_Panel)getInstance(__METHOD__()    , ___inst); }
            public override MyControl_Label draggableMsgLbl_1() { return (MyControl_Label)getInstance(__METHOD__() , ___inst); }
            public override MyControl_Label draggableMsgLbl_2() { return (MyControl_Label)getInstance(__METHOD__() , ___inst); }
            public override MyControl_Panel diagPnl()  { return (MyControl_Panel)getInstance(__METHOD__()           , ___inst); }
            public override MyControl_Panel diagInnerPnl()  { return (MyControl_Panel)getInstance(__METHOD__()     , ___inst); }
            public override MyControl_Label diagMsgLbl_1() { return (MyControl_Label)getInstance(__METHOD__()       , ___inst); }
            public override MyControl_Panel helpPnl()  { return (MyControl_Panel)getInstance(__METHOD__()           , ___inst); }
            public override MyControl_Panel helpBorderPnl()  { return (MyControl_Panel)getInstance(__METHOD__()     , ___inst); }
            public override MyControl_Panel helpInnerPnl()  { return (MyControl_Panel)getInstance(__METHOD__()      , ___inst); }
            public override MyControl_Button helpContentsBut()  { return (MyControl_Button)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Panel msgPnl()  { return (MyControl_Panel)getInstance(__METHOD__()           , ___inst); }
            public override MyControl_Panel msgBorderPnl()  { return (MyControl_Panel)getInstance(__METHOD__()     , ___inst); }
            public override MyControl_Panel msgInnerPnl()  { return (MyControl_Panel)getInstance(__METHOD__()      , ___inst); }
            public override MyControl_Panel msgIcon()  { return (MyControl_Panel)getInstance(__METHOD__()          , ___inst); }
            public override MyControl_Label msgLbl_5()  { return (MyControl_Label)getInstance(__METHOD__()         , ___inst); }
            public override MyControl_Label msgLbl_4()  { return (MyControl_Label)getInstance(__METHOD__()         , ___inst); }
            public override MyControl_Label msgLbl_3()  { return (MyControl_Label)getInstance(__METHOD__()         , ___inst); }
            public override MyControl_Label msgLbl_2()  { return (MyControl_Label)getInstance(__METHOD__()         , ___inst); }
            public override MyControl_Label msgLbl_1()  { return (MyControl_Label)getInstance(__METHOD__()         , ___inst); }
            public override MyControl_Button msgCancelBut()  { return (MyControl_Button)getInstance(__METHOD__() , ___inst); }
            public override MyControl_Button msgOKBut()  { return (MyControl_Button)getInstance(__METHOD__()      , ___inst); }
            public override MyControl_Button msgBut_1()  { return (MyControl_Button)getInstance(__METHOD__()      , ___inst); }
            public override MyControl_Button msgBut_2()  { return (MyControl_Button)getInstance(__METHOD__()      , ___inst); }
            public override MyControl_Button msgBut_3()  { return (MyControl_Button)getInstance(__METHOD__()      , ___inst); }
            public override MyControl_Button msgBut_4()  { return (MyControl_Button)getInstance(__METHOD__()      , ___inst); }
            public override MyControl_Button msgBut_5()  { return (MyControl_Button)getInstance(__METHOD__()      , ___inst); }
            public override MyControl_Button msgBut_6()  { return (MyControl_Button)getInstance(__METHOD__()      , ___inst); }
            public override MyControl_Button msgBut_7()  { return (MyControl_Button)getInstance(__METHOD__()      , ___inst); }
            public override MyControl_Button msgBut_8()  { return (MyControl_Button)getInstance(__METHOD__()      , ___inst); }
            public override MyControl_Button msgCustomBut_0() { return (MyControl_Button)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Button msgCustomBut_1() { return (MyControl_Button)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Button msgCustomBut_2() { return (MyControl_Button)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Button msgCustomBut_3() { return (MyControl_Button)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Button msgCustomBut_4() { return (MyControl_Button)getInstance(__METHOD__(), ___inst); }
            public override MyControl_Button msgCustomBut_5() { return (MyControl_Button)getInstance(__METHOD__(), ___inst); }
            public override string getXmlStr() { return __xml_str__; }

            public override void drdBackButtonPress(string indent)
            {
                BT_Clk__backBut(indent);
            }

            public override void clearListSelections(string indent)
            {
            }

            public override void OnFormClose(string indent)
            {
            }

            public override void OnFormOpen(string indent)
            {
                DPrint(Global.sprintf("{0}{1}", indent, NamedPtr));
                if(APP.isPhone && MyCntx.theContext.EditorPhoneMsgShown < 2)
                {
                    OpenMsgBox_OKBut(indent,
                        new string[] {
                            "Note that using the editor on phones", "may be a less than optimal experience",
                            "given the screen size and touch accuracy.",
                            MyCntx.theContext.EditorPhoneMsgShown == 0 ? "" : "This message will not be shown again." });
                    MyCntx.theContext.EditorPhoneMsgShown++;
                    MyCntx.SaveOrCreate_Context(indent);
                }
            }

            public override void futureMethod_0(string indent) {}

            public override MyControl_Button get_myHamburgerBut()
            {
                return hamburgerBut();
            }

            public override void doOnSelected(string indent, MyControl_ListView list, int row)
            {
            }

            
            public static MyControl_Panel _mySideButPnl { get { return sideButPnl(); } }

            public static bool doRefreshLists()
            {
                bool initial_start = false;
                return initial_start;
            }

            public static bool isCompressedHeader { get { return APP.isIOS || APP.isDrd ; } }

            public void setupLayout()
            {
            }

            public static void updateNavBarVS(string indent)
            {
            }


            public override void DumpMe(string indent)
            {
                editorPB().myVS?.DumpAll(indent, 
#if USING_DEBUG_LOGGING
                      Global.DEBUG_IND_INCREMENT
#else
                        0
#endif
                    , true);
            }

            public override void refreshMe(string indent = "")
            {
                _this_?.baseMyRefresh(indent);
            }
            public void refreshMe(string indent, bool cursorBlink)
            {
                DPrint(Global.sprintf("{0}{1}   cursorBlink: {2}", indent, NamedPtr, cursorBlink), false, "refreshMe");
                if (cursorBlink) _myEditorPB?.refreshMe_BM(indent);
                else {
                    if (APP.isWin || APP.isLnx)
                    {
                        _myEditorPB?.refreshMe_BM(indent);
                        _myHeaderPnl?.refreshMe_BM(indent);
                    } else
                        refreshMe(indent);
                }
            }
            public override void getExtraHelpStk(string indent, MyLinkedList<HelpInfo> help_list)
            {
                setupExtraHelp_Standard(indent, help_list);
            }
        }
    }

}
