/*
 * Dispatches clicks on the settings screen by name. Click_Handler receives a method name as a
 * string, runs the matching Form_Settings handler, and returns whether the name was recognized.
 * Each case key is the nameof of a static member declared at the bottom of this file, so adding a
 * control needs both a member there and a case here under the same name. Panel and label names are
 * dispatched the same way as button names.
 */
using DebugStuff;
using TMA_Cloud;

namespace FenvaTra
{

    public partial class MyForms
    {
        //................. Form_Settings
        public partial class Form_Settings : MyFormType
        {
            //................. Form_Settings::Click_Handler
            public override bool Click_Handler(string indent, string method_str)
            {
                // retn starts as true and only the default case sets it to false. Every listed
                // name therefore reports as handled, including the label names whose cases do
                // nothing.
                bool retn = true;
                // Logs each incoming name before dispatch.
                MyDebug.DPrint(Global.sprintf("{0} method_str:  {1}  ", indent, method_str));

                // Keys are produced by nameof, so renaming a member below changes its key at
                // compile time. Strings must match exactly: any other spelling or case falls
                // through to default.
                switch (method_str)
                {
                    case nameof(MyForms.Form_Settings_BT_Clk__keyboardBut):
                        BT_Clk__keyboardBut(indent);
                        break;
                    case nameof(MyForms.Form_Settings_BT_Clk__insertTipsCB):
                        BT_Clk__insertTipsCB(indent);
                        break;
                    case nameof(MyForms.Form_Settings_BT_Clk__audioTipsCB):
                        BT_Clk__audioTipsCB(indent);
                        break;
                    // The key ends in panStayOn while the handler it runs ends in panStayOnCB, so
                    // callers must send the member name, not the handler name.
                    case nameof(MyForms.Form_Settings_BT_Clk__panStayOn):
                        BT_Clk__panStayOnCB(indent);
                        break;
                    case nameof(MyForms.Form_Settings_BT_Clk__backBut):
                        BT_Clk__backBut(indent);
                        break;
                    case nameof(MyForms.Form_Settings_BT_Clk__helpBut):
                        BT_Clk__helpBut(indent);
                        break;
                    // This case calls MyForms.doForwardButton directly instead of a Form_Settings
                    // handler.
                    case nameof(MyForms.Form_Settings_BT_Clk__forwardBut):
                        MyForms.doForwardButton(indent);
                        break;
                    case nameof(MyForms.Form_Settings_BT_Clk__connectedBut):
                        BT_Clk__connectedBut(indent);
                        break;
                    case nameof(MyForms.Form_Settings_BT_Clk__hamburgerBut):
                        BT_Clk__hamburgerBut(indent);
                        break;
                    case nameof(MyForms.Form_Settings_BT_Clk__homeBut):
                        BT_Clk__homeBut(indent);
                        break;
                    case nameof(MyForms.Form_Settings_BT_Clk__kybrdArrows):
                        BT_Clk__kybrdArrows(indent);
                        break;
                    case nameof(MyForms.Form_Settings_BT_Clk__kybrdCalc):
                        BT_Clk__kybrdCalc(indent);
                        break;
                    case nameof(MyForms.Form_Settings_BT_Clk__kybrdChem):
                        BT_Clk__kybrdChem(indent);
                        break;
                    case nameof(MyForms.Form_Settings_BT_Clk__kybrdConv_Dist):
                        BT_Clk__kybrdConv_Dist(indent);
                        break;
                    case nameof(MyForms.Form_Settings_BT_Clk__kybrdConv_Vol):
                        BT_Clk__kybrdConv_Vol(indent);
                        break;
                    case nameof(MyForms.Form_Settings_BT_Clk__kybrdPhys_1):
                        BT_Clk__kybrdPhys_1(indent);
                        break;
                    case nameof(MyForms.Form_Settings_BT_Clk__kybrdPhys_2):
                        BT_Clk__kybrdPhys_2(indent);
                        break;
                    case nameof(MyForms.Form_Settings_BT_Clk__kybrdGreek):
                        BT_Clk__kybrdGreek(indent);
                        break;
                    case nameof(MyForms.Form_Settings_BT_Clk__kybrdqwerty):
                        BT_Clk__kybrdqwerty(indent);
                        break;
                    case nameof(MyForms.Form_Settings_BT_Clk__kybrdSymbols):
                        BT_Clk__kybrdSymbols(indent);
                        break;
                    case nameof(MyForms.Form_Settings_BT_Clk__kybrdTrig):
                        BT_Clk__kybrdTrig(indent);
                        break;
                    case nameof(MyForms.Form_Settings_BT_Clk__kybrdUnits):
                        BT_Clk__kybrdUnits(indent);
                        break;
                    case nameof(MyForms.Form_Settings_BT_Clk__autoKeybCB):
                        BT_Clk__autoKeybCB(indent);
                        break;
                    case nameof(MyForms.Form_Settings_BT_Clk__disableToolTips):
                        BT_Clk__disableToolTips(indent);
                        break;
                    case nameof(MyForms.Form_Settings_BT_Clk__openPickerBut):
                        BT_Clk__openPickerBut(indent);
                        break;
                    case nameof(MyForms.Form_Settings_BT_Clk__resetBut):
                        BT_Clk__resetBut(indent);
                        break;
                    case nameof(MyForms.Form_Settings_BT_Clk__saveBut):
                        BT_Clk__saveBut(indent);
                        break;
                    // Panel clicks are routed in the same way as button clicks, each to its own
                    // PN_Clk handler.
                    case nameof(MyForms.Form_Settings_PN_Clk__buttonPnl):
                        PN_Clk__buttonPnl(indent);
                        break;
                    case nameof(MyForms.Form_Settings_PN_Clk__contentPnl):
                        PN_Clk__contentPnl(indent);
                        break;
                    case nameof(MyForms.Form_Settings_PN_Clk__generalPnl):
                        PN_Clk__generalPnl(indent);
                        break;
                    case nameof(MyForms.Form_Settings_PN_Clk__headerPnl):
                        PN_Clk__headerPnl(indent);
                        break;
                    case nameof(MyForms.Form_Settings_PN_Clk__iconPanel):
                        PN_Clk__iconPanel(indent);
                        break;
                    case nameof(MyForms.Form_Settings_PN_Clk__keyboardsPnl):
                        PN_Clk__keyboardsPnl(indent);
                        break;
                    case nameof(MyForms.Form_Settings_PN_Clk__mainPnl):
                        PN_Clk__mainPnl(indent);
                        break;
                    // Label names are accepted but run nothing. They still return true.
                    case nameof(MyForms.Form_Settings_LB_Clk__settingsLbl):
                        break;
                    case nameof(MyForms.Form_Settings_LB_Clk__generalLbl):
                        break;
                    case nameof(MyForms.Form_Settings_LB_Clk__kybrdLbl):
                        break;

                    // An unknown name runs no handler and returns false.
                    default:
                        retn = false;
                        break;
                }

                // Returns true for every matched name and false only for an unmatched one.
                return retn;
            }//..................... end Form_Settings::Click_Handler
        }//............................ end Form_Settings

        //................. Form_Settings event names
        // The members Form_Settings.Click_Handler keys its cases on (by nameof). Each one runs
        // the handler its case runs, so a click can also be raised by name from code.
        public static void Form_Settings_BT_Clk__keyboardBut(string indent) { Form_Settings.BT_Clk__keyboardBut(indent); }
        /// <summary>
        /// These members follow the same order as the switch cases above, one per case.
        /// </summary>
        public static void Form_Settings_BT_Clk__insertTipsCB(string indent) { Form_Settings.BT_Clk__insertTipsCB(indent); }
        public static void Form_Settings_BT_Clk__audioTipsCB(string indent) { Form_Settings.BT_Clk__audioTipsCB(indent); }
        /// <summary>
        /// Named panStayOn but calls BT_Clk__panStayOnCB, matching the case above.
        /// </summary>
        public static void Form_Settings_BT_Clk__panStayOn(string indent) { Form_Settings.BT_Clk__panStayOnCB(indent); }
        public static void Form_Settings_BT_Clk__backBut(string indent) { Form_Settings.BT_Clk__backBut(indent); }
        public static void Form_Settings_BT_Clk__helpBut(string indent) { Form_Settings.BT_Clk__helpBut(indent); }
        /// <summary>
        /// Calls doForwardButton unqualified, which resolves within MyForms just as the case above
        /// does.
        /// </summary>
        public static void Form_Settings_BT_Clk__forwardBut(string indent) { doForwardButton(indent); }
        public static void Form_Settings_BT_Clk__connectedBut(string indent) { Form_Settings.BT_Clk__connectedBut(indent); }
        public static void Form_Settings_BT_Clk__hamburgerBut(string indent) { Form_Settings.BT_Clk__hamburgerBut(indent); }
        public static void Form_Settings_BT_Clk__homeBut(string indent) { Form_Settings.BT_Clk__homeBut(indent); }
        public static void Form_Settings_BT_Clk__kybrdArrows(string indent) { Form_Settings.BT_Clk__kybrdArrows(indent); }
        public static void Form_Settings_BT_Clk__kybrdCalc(string indent) { Form_Settings.BT_Clk__kybrdCalc(indent); }
        public static void Form_Settings_BT_Clk__kybrdChem(string indent) { Form_Settings.BT_Clk__kybrdChem(indent); }
        public static void Form_Settings_BT_Clk__kybrdConv_Dist(string indent) { Form_Settings.BT_Clk__kybrdConv_Dist(indent); }
        public static void Form_Settings_BT_Clk__kybrdConv_Vol(string indent) { Form_Settings.BT_Clk__kybrdConv_Vol(indent); }
        public static void Form_Settings_BT_Clk__kybrdPhys_1(string indent) { Form_Settings.BT_Clk__kybrdPhys_1(indent); }
        public static void Form_Settings_BT_Clk__kybrdPhys_2(string indent) { Form_Settings.BT_Clk__kybrdPhys_2(indent); }
        public static void Form_Settings_BT_Clk__kybrdGreek(string indent) { Form_Settings.BT_Clk__kybrdGreek(indent); }
        public static void Form_Settings_BT_Clk__kybrdqwerty(string indent) { Form_Settings.BT_Clk__kybrdqwerty(indent); }
        public static void Form_Settings_BT_Clk__kybrdSymbols(string indent) { Form_Settings.BT_Clk__kybrdSymbols(indent); }
        public static void Form_Settings_BT_Clk__kybrdTrig(string indent) { Form_Settings.BT_Clk__kybrdTrig(indent); }
        public static void Form_Settings_BT_Clk__kybrdUnits(string indent) { Form_Settings.BT_Clk__kybrdUnits(indent); }
        public static void Form_Settings_BT_Clk__autoKeybCB(string indent) { Form_Settings.BT_Clk__autoKeybCB(indent); }
        public static void Form_Settings_BT_Clk__disableToolTips(string indent) { Form_Settings.BT_Clk__disableToolTips(indent); }
        public static void Form_Settings_BT_Clk__openPickerBut(string indent) { Form_Settings.BT_Clk__openPickerBut(indent); }
        public static void Form_Settings_BT_Clk__resetBut(string indent) { Form_Settings.BT_Clk__resetBut(indent); }
        public static void Form_Settings_BT_Clk__saveBut(string indent) { Form_Settings.BT_Clk__saveBut(indent); }
        /// <summary>
        /// Panel members, each forwarding to its Form_Settings PN_Clk handler.
        /// </summary>
        public static void Form_Settings_PN_Clk__buttonPnl(string indent) { Form_Settings.PN_Clk__buttonPnl(indent); }
        public static void Form_Settings_PN_Clk__contentPnl(string indent) { Form_Settings.PN_Clk__contentPnl(indent); }
        public static void Form_Settings_PN_Clk__generalPnl(string indent) { Form_Settings.PN_Clk__generalPnl(indent); }
        public static void Form_Settings_PN_Clk__headerPnl(string indent) { Form_Settings.PN_Clk__headerPnl(indent); }
        public static void Form_Settings_PN_Clk__iconPanel(string indent) { Form_Settings.PN_Clk__iconPanel(indent); }
        public static void Form_Settings_PN_Clk__keyboardsPnl(string indent) { Form_Settings.PN_Clk__keyboardsPnl(indent); }
        public static void Form_Settings_PN_Clk__mainPnl(string indent) { Form_Settings.PN_Clk__mainPnl(indent); }
        /// <summary>
        /// Label members have empty bodies, matching the label cases above that run nothing.
        /// </summary>
        public static void Form_Settings_LB_Clk__settingsLbl(string indent) { }
        public static void Form_Settings_LB_Clk__generalLbl(string indent) { }
        public static void Form_Settings_LB_Clk__kybrdLbl(string indent) { }
        //................. end Form_Settings event names
    }//................................. end MyForms
}//................................ end FenvaTra
