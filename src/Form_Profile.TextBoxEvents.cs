/*
 * Routes Profile-screen events to their handlers. Each event arrives as a string of the form
 * "Form_Profile_<kind>__<control>". Click_Handler maps each known string to a handler and returns
 * false for any string it does not know. Some cases do more than one thing: focusing a password
 * box also moves the navigation index to it, and the show-password click also redraws its button.
 * Label clicks are reported as handled without any action.
 */
using System;
using System.Windows.Forms;
using DebugStuff;
using MathNet.Numerics.LinearAlgebra;
using System.Xml.Serialization;
using TMA_Cloud;
using PdfSharp.Pdf;
using static FenvaTra.MyForms.MyFormType;
using static FenvaTra.MyForms;

namespace FenvaTra
{
    public partial class MyForms
    {
        public partial class Form_Profile : MyFormType
        {
            public static void TB_Unfoc__UserTB(string indent)
            {
            }
            /// <summary>
            /// Redraws the class text box whenever it gains or loses focus; the last argument names
            /// the event that caused the redraw.
            /// </summary>
            public static void TB_Foc__ClassTB(string indent)
            {
                _myClassTB.refreshMe_BM(indent, "", "TB_Foc__ClassTB");
            }
            public static void TB_Unfoc__ClassTB(string indent)
            {
                _myClassTB.refreshMe_BM(indent, "", "TB_Unfoc__ClassTB");

            }
            public static void TB_Chngd__nicknameTB(string indent)
            {
            }

            public static void TB_Chngd__PassTB(string indent)
            {
            }

            public static void TB_Chngd__UserTB(string indent)
            {
            }

            /// <summary>
            /// Toggles the on-screen keyboard, passing false as its second argument.
            /// </summary>
            public static void BT_Clk__keyboardBut(string indent)
            {
                MyKeyboard.ToggleKeyboard(indent, false);
            }
            /// <summary>
            /// Passes this form to the shared keyboard routine.
            /// </summary>
            public override void SetKeyboard(string indent, bool on_off)
            {
                MyForms.SetKeyboard(indent, this, on_off);
            }
            /// <summary>
            /// Returns true when method_str matched a case, including cases that do nothing, and
            /// false only when it fell through to default.
            /// </summary>
            public override bool Click_Handler(string indent, String method_str)
            {
                bool handled = true;
                MyDebug.DPrint($"{indent} method_str:  {method_str}  ");
                switch (method_str)
                {
                    case "Form_Profile_BT_Clk__backBut":        BT_Clk__backBut(indent); break;
                    case "Form_Profile_BT_Clk__forwardBut":     MyForms.doForwardButton(indent); break;
                    case "Form_Profile_BT_Clk__connectedBut":   BT_Clk__connectedBut(indent); break;
                    case "Form_Profile_BT_Clk__hamburgerBut":   BT_Clk__hamburgerBut(indent); break;
                    case "Form_Profile_BT_Clk__homeBut":        BT_Clk__homeBut(indent); break;
                    case "Form_Profile_BT_Clk__openPickerBut":  BT_Clk__openPickerBut(indent); break;
                    case "Form_Profile_BT_Clk__contactsBut":    BT_Clk__contactsBut(indent); break;
                    // Redraw the show-password button right after its handler so its new state
                    // shows at once.
                    case "Form_Profile_BT_Clk__showPWBut": BT_Clk__showPWBut(indent); _myShowPWBut.refreshMe_BM(indent,"", "Click_Handler"); break;
                    case "Form_Profile_BT_Clk__saveBut":        BT_Clk__saveBut(indent, false); break;
                    case "Form_Profile_BT_Clk__clrPicBut":      BT_Clk__clrPicBut(indent); break;
                    case "Form_Profile_BT_Clk__loadPicBut":     BT_Clk__loadPicBut(indent); break;
                    case "Form_Profile_BT_Clk__helpBut":        BT_Clk__helpBut(indent); break;
                    case "Form_Profile_PN_Clk__contentPnl":     PN_Clk__contentPnl(indent); break;
                    // Clicks on the button panel are handled the same way as clicks on the content
                    // panel.
                    case "Form_Profile_PN_Clk__buttonPnl":      PN_Clk__contentPnl(indent); break;
                    case "Form_Profile_PN_Clk__headerPnl":      PN_Clk__headerPnl(indent); break;
                    case "Form_Profile_PN_Clk__iconPanel":      PN_Clk__iconPanel(indent); break;
                    case "Form_Profile_PN_Clk__mainPnl":        PN_Clk__mainPnl(indent); break;
                    case "Form_Profile_PN_Clk__signingInPnl":   PN_Clk__signingInPnl(indent); break;
                    case "Form_Profile_TB_Chngd__nicknameTB":   TB_Chngd__nicknameTB(indent); break;
                    case "Form_Profile_TB_Chngd__PassTB":       TB_Chngd__PassTB(indent); break;
                    case "Form_Profile_TB_Chngd__UserTB":       TB_Chngd__UserTB(indent); break;
                    // After focus runs, the navigation index is set to the focused password box,
                    // so moving to the next or previous field continues from it.
                    case "Form_Profile_TB_Foc__newPassTB":      TB_Foc__NewPassTB(indent); _this_.Nav_setCurrentIdx(newPassTB()); break;
                    case "Form_Profile_TB_Foc__currPassTB":     TB_Foc__CurrPassTB(indent); _this_.Nav_setCurrentIdx(currPassTB()); break;
                    // Focusing the nickname box only turns the keyboard on automatically; it has
                    // no separate focus handler.
                    case "Form_Profile_TB_Foc__nicknameTB":     MyKeyboard.Keyboard_AutoOn(indent); break;
                    case "Form_Profile_TB_Unfoc__nicknameTB":   TB_Unfoc__nicknameTB(indent); break;
                    case "Form_Profile_TB_Unfoc__newPassTB":    TB_Unfoc__NewPassTB(indent); break;
                    case "Form_Profile_TB_Unfoc__currPassTB":   TB_Unfoc__CurrPassTB(indent); break;
                    case "Form_Profile_TB_Unfoc__UserTB":       TB_Unfoc__UserTB(indent); break;
                    case "Form_Profile_TB_Unfoc__ClassTB":      TB_Unfoc__ClassTB(indent); break;
                    case "Form_Profile_TB_Foc__ClassTB":        TB_Foc__ClassTB(indent); break;
                    case "Form_Profile_BT_Clk__keyboardBut":    BT_Clk__keyboardBut(indent); break;
                    // Label clicks are listed so they count as handled, even though they do
                    // nothing.
                    case "Form_Profile_LB_Clk__passLbl":        break;
                    case "Form_Profile_LB_Clk__userLbl":        break;
                    case "Form_Profile_LB_Clk__signingInLbl":   break;
                    case "Form_Profile_LB_Clk__picLbl":         break;
                    case "Form_Profile_LB_Clk__titleLbl":       break;
                    default: handled = false;
                        break;
                }
                return handled;
            }
        }
    }
}
