/*
 * Declares the editor form's single shared instance, its layout markup, and the static state the
 * rest of the form's code works with. makeInstance creates the instance once and hands it to
 * MyForms.StartBuildForm_Instance. Until then, haveInstance is false and _this_ returns null. The
 * private accessors ask MyForms.getInstance for a named control on that instance on every call and
 * cast it to a bitmap or button type. The static fields hold control handles, image, keyboard and
 * append state, zoom settings, and the constants kPageOnly, kPageAndSteps and kAllPages.
 */
using System.Runtime.Remoting.Messaging;


using DebugStuff;




namespace FenvaTra
{
partial class MyForms
{
    public partial class Form_Editor:MyFormType
    {
        /// <summary>
        /// The single form instance. It is null until makeInstance runs, and because it is static,
        /// one instance serves the whole process.
        /// </summary>
        private static Form_Editor ___inst = null;
        /// <summary>
        /// The layout tree is nested class elements carrying type and name attributes. mainPnl
        /// holds contentPnlBrdr, whose contentPnl contains sideButPnl, the editorPB bitmap, and
        /// keyboardPnl wrapping keyboardPB. mainPnl also holds headerPnl with the toolbar buttons.
        /// Each button names an icon, except iconBut, which has the text "Icon", and connectedBut,
        /// which has neither. The runs of spaces fall inside opening tags, between attributes,
        /// where XML ignores them. Names such as editorPB, deleteBut and zoomOutBut match the
        /// strings the accessors below pass through __METHOD__.
        /// </summary>
        private static string __xml_str__ = "<class name=\"Form_Editor\">" +
            "   <class" +
            "  type=\"Panel\"" +
            " name=\"mainPnl\"" +
            "                                  >" +
            "       <class" +
            "  type=\"Panel\"" +
            " name=\"contentPnlBrdr\"" +
            "                       >" +
            "           <class" +
            "  type=\"Panel\"" +
            " name=\"contentPnl\"" +
            "                       >" +
            "               <class" +
            "  type=\"Panel\"" +
            " name=\"sideButPnl\"" +
            "                   >" +
            "               </class>" +
            "               <class" +
            "  type=\"BitMap\"" +
            " name=\"editorPB\"" +
            "                    ></class>" +
            "               <class" +
            "  type=\"Panel\"" +
            " name=\"keyboardPnl\"" +
            "                  >" +
            "                   <class" +
            "  type=\"BitMap\"" +
            " name=\"keyboardPB\"" +
            "              ></class>" +
            "               </class>" +
            "           </class>" +
            "       </class>" +
            "       <class" +
            "  type=\"Panel\"" +
            " name=\"headerPnl\"" +
            "                            >" +
            "           <class" +
            "  type=\"Button\"" +
            " name=\"hideLinesBut\"" +
            "                    icon=\"hide_lines\" ></class>" +
            "           <class" +
            "  type=\"Button\"" +
            " name=\"zoomReset\"" +
            "                       icon=\"zoom_reset\" ></class>" +
            "           <class" +
            "  type=\"Button\"" +
            " name=\"degBut\"" +
            "                          icon=\"deg\" ></class>" +
            "           <class" +
            "  type=\"Button\"" +
            " name=\"replRedLineBut\"" +
            "                  icon=\"ctrl_r\" ></class>" +
            "           <class" +
            "  type=\"Button\"" +
            " name=\"cameraBut\"" +
            "                       icon=\"camera\" ></class>" +
            "           <class" +
            "  type=\"Button\"" +
            " name=\"tipsBut\"" +
            "                         icon=\"tool_tip\" ></class>" +
            "           <class" +
            "  type=\"Button\"" +
            " name=\"contactsBut\"" +
            "                     icon=\"contacts_256\" ></class>" +
            "           <class" +
            "  type=\"Button\"" +
            " name=\"secRowIncBut\"" +
            "                    icon=\"row_inc\" ></class>" +
            "           <class" +
            "  type=\"Button\"" +
            " name=\"secRowDecBut\"" +
            "                    icon=\"row_dec\" ></class>" +
            "           <class" +
            "  type=\"Button\"" +
            " name=\"cascaadeBut\"" +
            "                     icon=\"cascade\" ></class>" +
            "           <class" +
            "  type=\"Button\"" +
            " name=\"iconBut\"" +
            "                         text=\"Icon\" ></class>" +
            "           <class" +
            "  type=\"Button\"" +
            " name=\"groupBut\"" +
            "                        icon=\"group\" ></class>" +
            "           <class" +
            "  type=\"Button\"" +
            " name=\"playEditBut\"" +
            "                     icon=\"play_editor\" ></class>" +
            "           <class" +
            "  type=\"Button\"" +
            " name=\"matrixBut\"" +
            "                       icon=\"matrix_menu\" ></class>" +
            "           <class" +
            "  type=\"Button\"" +
            " name=\"multiSelBut\"" +
            "                     icon=\"multi_sel\" ></class>" +
            "           <class" +
            "  type=\"Button\"" +
            " name=\"delBut\"" +
            "                          icon=\"Del\" ></class>" +
            "           <class" +
            "  type=\"Button\"" +
            " name=\"helpBut\"" +
            "                         icon=\"help\" ></class>" +
            "           <class" +
            "  type=\"Button\"" +
            " name=\"panBut\"" +
            "                          icon=\"pan\" ></class>" +
            "           <class" +
            "  type=\"Button\"" +
            " name=\"scrollHorzBut\"" +
            "                   icon=\"Scroll_Horz\" ></class>" +
            "           <class" +
            "  type=\"Button\"" +
            " name=\"opMenuBut\"" +
            "                       icon=\"extra_menu\" ></class>" +
            "           <class" +
            "  type=\"Button\"" +
            " name=\"forwardBut\"" +
            "                      icon=\"nav_right_256\" ></class>" +
            "           <class" +
            "  type=\"Button\"" +
            " name=\"mouseBut\"" +
            "                        icon=\"mouse\" ></class>" +
            "           <class" +
            "  type=\"Button\"" +
            " name=\"zoomOutBut\"" +
            "                      icon=\"zoom_out\" ></class>" +
            "           <class" +
            "  type=\"Button\"" +
            " name=\"zoomInBut\"" +
            "                       icon=\"zoom_in\" ></class>" +
            "           <class" +
            "  type=\"Button\"" +
            " name=\"keyboardBut\"" +
            "                     icon=\"keyboard\" ></class>" +
            "           <class" +
            "  type=\"Button\"" +
            " name=\"scrollVertBut\"" +
            "                   icon=\"Scroll\" ></class>" +
            "           <class" +
            "  type=\"Button\"" +
            " name=\"palmBut\"" +
            "                         icon=\"Palm\" ></class>" +
            "           <class" +
            "  type=\"Button\"" +
            " name=\"openPickerBut\"" +
            "                   icon=\"file_256\" ></class>" +
            "           <class" +
            "  type=\"Button\"" +
            " name=\"deleteBut\"" +
            "                       icon=\"Delete\" ></class>" +
            "           <class" +
            "  type=\"Button\"" +
            " name=\"redoBut\"" +
            "                         icon=\"Redo\" ></class>" +
            "           <class" +
            "  type=\"Button\"" +
            " name=\"undoBut\"" +
            "                         icon=\"Undo\" ></class>" +
            "           <class" +
            "  type=\"Button\"" +
            " name=\"duplicateBut\"" +
            "                    icon=\"DupLine\" ></class>" +
            "           <class" +
            "  type=\"Button\"" +
            " name=\"pdfBut\"" +
            "                          icon=\"pdf\" ></class>" +
            "           <class" +
            "  type=\"Button\"" +
            " name=\"saveBut\"" +
            "                         icon=\"save\" ></class>" +
            "           <class" +
            "  type=\"Button\"" +
            " name=\"homeBut\"" +
            "                         icon=\"home\" ></class>" +
            "           <class" +
            "  type=\"Button\"" +
            " name=\"escapeBut\"" +
            "                       icon=\"escape\" ></class>" +
            "           <class" +
            "  type=\"Button\"" +
            " name=\"hamburgerBut\"" +
            "                    icon=\"hamburger\" ></class>" +
            "           <class" +
            "  type=\"Button\"" +
            " name=\"backBut\"" +
            "                         icon=\"nav_left_256\" ></class>" +
            "           <class" +
            "  type=\"Button\"" +
            " name=\"connectedBut\"" +
            "                    ></class>" +
            "       </class>" +
            "   </class>" +
            " </class>";
        /// <summary>
        /// Static control handles shared by all code of the class. Being reference fields, they
        /// start as null until something assigns them.
        /// </summary>
        public static MyForms.MyControl_BitMap _myEditorPB;
        public static MyForms.MyControl_Button _myHamburgerBut;
        public static MyForms.MyControl_Button _myEscapeBut;
        public static MyForms.MyControl_Button _myPdfBut;
        public static MyForms.MyControl_Button _myCameraBut;
        public static MyForms.MyControl_Button _myDuplicateBut;
        public static MyForms.MyControl_Button _myReplRedLineBut;
        public static MyForms.MyControl_Button _myMouseBut;
        public static MyForms.MyControl_Button _myDegBut;
        public static MyForms.MyControl_Button _myDelBut;
        public static MyForms.MyControl_Button _myArrowEndBut;
        public static MyForms.MyControl_Button _myArrowHomeBut;
        public static MyForms.MyControl_Button _myArrowUpBut;
        public static MyForms.MyControl_Button _myArrowDownBut;
        public static MyForms.MyControl_Button _myArrowLeftBut;
        public static MyForms.MyControl_Button _myArrowRightBut;
        public static MyForms.MyControl_Button _myShiftBut;
        public static MyForms.MyControl_Button _mySaveBut;
        public static MyForms.MyControl_Button _myHomeBut;
        public static MyForms.MyControl_Button _myContactsBut;
        public static MyForms.MyControl_Button _myKeyboardBut;
        public static MyForms.MyControl_Button _myOpenPickerBut;
        public static MyForms.MyControl_Button _myTabsBut;
        public static MyForms.MyControl_Button _myMatrixBut;
        public static MyForms.MyControl_Button _mySelectShapeBut;
        public static MyForms.MyControl_Button _myHideShapesBut;
        public static MyForms.MyControl_Button _myGroupBut;
        public static MyForms.MyControl_Button _myPenBut;
        public static MyForms.MyControl_Button _myBracketTopBut;
        public static MyForms.MyControl_Button _myBracketBotBut;
        public static MyForms.MyControl_Button _myLineBotBut;
        public static MyForms.MyControl_Button _myBracketTopLeaderBut;
        public static MyForms.MyControl_Button _myBracketBotLeaderBut;
        public static MyForms.MyControl_Button _myEllipseBut;
        public static MyForms.MyControl_Button _myEllipseLeaderBut;
        public static MyForms.MyControl_Button _myRectangleLeaderBut;
        public static MyForms.MyControl_Button _myRectangleBut;
        public static MyForms.MyControl_Button _myLineBut;
        public static MyForms.MyControl_Button _myLineShapeBut;
        public static MyForms.MyControl_Button _myShapesBut;
        public static MyForms.MyControl_Button _myClearColorsBut;
        public static MyForms.MyControl_Button _myRowColorsBut;
        public static MyForms.MyControl_Button _myCellColorsBut;
        public static MyForms.MyControl_Button _myFontColorsBut;
        public static MyForms.MyControl_Button _myOpMenuBut;
        public static MyForms.MyControl_Button _myHideLinesBut;
        public static MyForms.MyControl_Button _myMultiSelBut;
        public static MyForms.MyControl_Button _myRowDecBut;
        public static MyForms.MyControl_Button _myRowIncBut;
        public static MyForms.MyControl_Button _myUndoBut;
        public static MyForms.MyControl_Button _myRedoBut;
        public static MyForms.MyControl_Button _myPalmBut;
        public static MyForms.MyControl_Button _myPanBut;
        public static MyForms.MyControl_Button _myScrollVertBut;
        public static MyForms.MyControl_Button _myScrollHorzBut;
        public static MyForms.MyControl_Button _myZoomInBut;
        public static MyForms.MyControl_Button _myZoomOutBut;
        public static MyForms.MyControl_Button _myZoomResetBut;
        public static MyForms.MyControl_Button _myCopyBut;
        public static MyForms.MyControl_Button _myPasteBut;
        /// <summary>
        /// Created once, during type initialisation, with an empty string argument, and shared by
        /// all code of the class.
        /// </summary>
        public static MyLinkedList<Help_EntText> myFileIconList = new MyLinkedList<Help_EntText>("");

        /// <summary>
        /// Becomes true once makeInstance has run.
        /// </summary>
        public static bool haveInstance()
        {
            return ___inst != null;
        }
        /// <summary>
        /// Repeated calls keep the first form and do not rebuild it. The field is assigned before
        /// StartBuildForm_Instance, so code reached during the build that reads _this_ or
        /// haveInstance already sees the new form.
        /// </summary>
        public static void makeInstance(string indent)
        {
            if (___inst == null)
            {
                ___inst = new Form_Editor();
                MyForms.StartBuildForm_Instance(indent, ___inst, true);
            }
        }
        /// <summary>
        /// A read-only view of ___inst. It returns null before makeInstance, so static code calling
        /// it that early gets null.
        /// </summary>
        public static Form_Editor _this_
        {
            get { return ___inst; }
        }
        /// <summary>
        /// Passes eForms.eForm_Editor to the base constructor. The constructor body is empty, and
        /// the form is built by makeInstance.
        /// </summary>
        public Form_Editor():base(eForms.eForm_Editor)
        {
        }
        /// <summary>
        /// Static image-capture state: a flag, a shape and a string, which start as false, null and
        /// null.
        /// </summary>
        public static bool GettingImage;
        public static MyDrawnShape _Image_shape;
        public static string _Image_str;
        /// <summary>
        /// Static and starts at 0.
        /// </summary>
        public static int saved_EditorPB_H = 0;
        /// <summary>
        /// Per-instance fields, unlike the static fields around them, so they belong to ___inst.
        /// Both start at 0.
        /// </summary>
        private int Previous_W;
        private int Previous_H;
        public static int ___SavedKeyboard_y;
        /// <summary>
        /// whatToAppend starts at 0, a value that none of kPageOnly, kPageAndSteps or kAllPages
        /// hold.
        /// </summary>
        public static MyPage pageToAppend;
        public static int whatToAppend;
        /// <summary>
        /// Each accessor asks MyForms.getInstance for the control named through __METHOD__ on
        /// ___inst and casts the result. A null result passes through the cast, but a control of a
        /// different type throws InvalidCastException. The lookup repeats on every call, and before
        /// makeInstance it is given a null form.
        /// </summary>
        private static MyForms.MyControl_BitMap editorPB()
        { return (MyForms.MyControl_BitMap)MyForms.getInstance("Form_Editor", __METHOD__("editorPB"), (MyFormType)___inst); }
        /// <summary>
        /// The remaining accessors follow the same pattern, all typed as MyControl_Button; only the
        /// name string differs.
        /// </summary>
        private static MyForms.MyControl_Button deleteBut()
        { return (MyForms.MyControl_Button)MyForms.getInstance("Form_Editor", __METHOD__("deleteBut"), (MyFormType)___inst); }
        private static MyForms.MyControl_Button undoBut()
        { return (MyForms.MyControl_Button)MyForms.getInstance("Form_Editor", __METHOD__("undoBut"), (MyFormType)___inst); }
        private static MyForms.MyControl_Button duplicateBut()
        { return (MyForms.MyControl_Button)MyForms.getInstance("Form_Editor", __METHOD__("duplicateBut"), (MyFormType)___inst); }
        private static MyForms.MyControl_Button pdfBut()
        { return (MyForms.MyControl_Button)MyForms.getInstance("Form_Editor", __METHOD__("pdfBut"), (MyFormType)___inst); }
        private static MyForms.MyControl_Button saveBut()
        { return (MyForms.MyControl_Button)MyForms.getInstance("Form_Editor", __METHOD__("saveBut"), (MyFormType)___inst); }
        private static MyForms.MyControl_Button homeBut()
        { return (MyForms.MyControl_Button)MyForms.getInstance("Form_Editor", __METHOD__("homeBut"), (MyFormType)___inst); }
        private static MyForms.MyControl_Button escapeBut()
        { return (MyForms.MyControl_Button)MyForms.getInstance("Form_Editor", __METHOD__("escapeBut"), (MyFormType)___inst); }
        private static MyForms.MyControl_Button hamburgerBut()
        { return (MyForms.MyControl_Button)MyForms.getInstance("Form_Editor", __METHOD__("hamburgerBut"), (MyFormType)___inst); }
        private static MyForms.MyControl_Button openPickerBut()
        { return (MyForms.MyControl_Button)MyForms.getInstance("Form_Editor", __METHOD__("openPickerBut"), (MyFormType)___inst); }
        
        private static MyForms.MyControl_Button redoBut()
        { return (MyForms.MyControl_Button)MyForms.getInstance("Form_Editor", __METHOD__("redoBut"), (MyFormType)___inst); }
        private static MyForms.MyControl_Button palmBut()
        { return (MyForms.MyControl_Button)MyForms.getInstance("Form_Editor", __METHOD__("palmBut"), (MyFormType)___inst); }
        
        
        private static MyForms.MyControl_Button zoomOutBut()
        { return (MyForms.MyControl_Button)MyForms.getInstance("Form_Editor", __METHOD__("zoomOutBut"), (MyFormType)___inst); }
        
        /// <summary>
        /// Three distinct values: 1, 2 and 3. They are plain static fields, not const, so any code
        /// can reassign them.
        /// </summary>
        public static int kPageOnly = 1;
        public static int kPageAndSteps = 2;
        public static int kAllPages = 3;
        /// <summary>
        /// Static and starts as true.
        /// </summary>
        public static bool assumeDegrees = true;
        public static bool floatCmtVisible;
        /// <summary>
        /// zoomInc is a float of 0.15. currentZoomIncrements is a whole-number counter that starts
        /// at 0.
        /// </summary>
        public static float zoomInc = 0.15f;
        public static int currentZoomIncrements = 0;
    }

}
}
