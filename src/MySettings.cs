/*
 * Holds app-wide layout sizes and colors as public static fields that other code reads and may
 * overwrite. Init fills the main page size and the color fields from the SysConst defaults, so it
 * has to run before any of those fields is read; until then each keeps its type's default value.
 * ButtonRowHeight, the three Layout_Key fields, Node_FontColor_Units and Node_FontColor_AtomicGrp
 * are not assigned by Init and keep whatever other code stores in them.
 */
namespace FenvaTra
{
    using DebugStuff;
    using static DebugStuff.Global;

    public static class MySettings
    {
        public static int Layout_Windows_MainPage_Width;
        public static int Layout_Windows_MainPage_Height;

        public static int ButtonRowHeight;

        public static int Layout_Key_Height;
        public static int Layout_Key_Width;
        public static MyRectangle Layout_Key_Size;

        public static MyColor StackView_BackColor;
        public static MyColor NavBar_Color;
        public static MyColor TextField_Selected_BackColor;

        public static MyColor Key_FontColor;
        public static MyColor Key_BackColor;
        public static MyColor Key_LineColor;
        public static MyColor KeyBoard_BackColor;

        public static MyColor EqLabel_FontColor;
        public static MyColor EqLabel_BackColor;
        public static MyColor EqLabel_LineColor;

        public static MyColor SingleEq_BackColor;

        public static MyColor Node_BackColor;
        public static MyColor Node_FontColor;

        public static MyColor Node_BackColor_Copied;

        public static MyColor Node_BackColor_Selected;
        public static MyColor Node_FontColor_Selected;
        public static MyColor Node_LineColor_Selected;

        public static MyColor Node_BackColor_Comment;
        public static MyColor Node_FontColor_Comment;
        public static MyColor Node_LineColor_Comment;

        public static MyColor Node_BackColor_Inserted;
        public static MyColor Node_FontColor_Inserted;
        public static MyColor Node_LineColor_Inserted;

        public static MyColor Node_FontColor_Units;
        public static MyColor Node_FontColor_AtomicGrp;

        public static void Init(string indent)
        {
            // indent is used only to prefix this debug trace line, written before any field is
            // assigned.
            MyDebug.DPrint(sprintf("{0}here", indent),false,"Init", "C:\\Users\\garnetia\\TMA\\__nTrunk__\\Shared\\zCore\\CoreMisc\\System.cs", 9, false);
           
            // The main page size is written as literals here, while every color comes from
            // SysConst.
            Layout_Windows_MainPage_Width = 2500;
            Layout_Windows_MainPage_Height = 1200;

            StackView_BackColor = SysConst.kDef_StackView_BackColor;
            NavBar_Color = SysConst.kDef_NavBar_Color;
            Key_FontColor = SysConst.kDef_Key_FontColor;
            Key_BackColor = SysConst.kDef_Key_BackColor;
            Key_LineColor = SysConst.kDef_Key_LineColor;
            KeyBoard_BackColor = SysConst.kDef_KeyBoard_BackColor;
            EqLabel_FontColor = SysConst.kDef_EqLabel_FontColor;
            EqLabel_BackColor = SysConst.kDef_EqLabel_BackColor;
            EqLabel_LineColor = SysConst.kDef_EqLabel_LineColor;
            SingleEq_BackColor = SysConst.kDef_SingleEq_BackColor;

            // Node colors are grouped by state: plain, copied, selected, comment and inserted; the
            // copied state sets only a background.
            Node_BackColor = SysConst.kDef_Node_BackColor;
            Node_FontColor = SysConst.kDef_Node_FontColor;
            Node_BackColor_Copied = SysConst.kDef_Node_BackColor_Copied;
            Node_BackColor_Selected = SysConst.kDef_Node_BackColor_Selected;
            Node_FontColor_Selected = SysConst.kDef_Node_FontColor;
            Node_LineColor_Selected = SysConst.kDef_Node_LineColor;
            Node_BackColor_Comment = SysConst.kDef_Node_BackColor_Comment;
            Node_FontColor_Comment = SysConst.kDef_Node_FontColor_Comment;
            Node_LineColor_Comment = SysConst.kDef_Node_LineColor_Comment;
            Node_BackColor_Inserted = SysConst.kDef_Node_BackColor_Inserted;
            Node_FontColor_Inserted = SysConst.kDef_Node_FontColor_Inserted;
            Node_LineColor_Inserted = SysConst.kDef_Node_LineColor_Inserted;

            // No field here is read while another is being set, so the order of these assignments
            // does not change the result.
            TextField_Selected_BackColor = SysConst.kDef_TextField_Selected_Color;
        }

        /// <summary>
        /// Unlike the color fields, which Init assigns once, this getter reads
        /// SysConst.kDefLayout_KeyboardSize on every access, so there is no stored value here to
        /// overwrite.
        /// </summary>
        public static MyRectangle KeyboardSize
        {
            get { return SysConst.kDefLayout_KeyboardSize; }
        }
    }
}
