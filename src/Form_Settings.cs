/*
 * Holds the settings form's single instance, its controls as static fields, and string constants
 * for default-keyboard and general setting entries. makeInstance creates and builds the form once,
 * and _this_ returns that instance, or null before makeInstance has run.
 */
using TMA_Cloud;
using DebugStuff;
using static DebugStuff.Global;
using static FenvaTra.APP;
using static FenvaTra.MyForms;

namespace FenvaTra {
    public partial class MyForms {
        public partial class Form_Settings : MyFormType {
            /// <summary>
            /// Assigned only by makeInstance, which leaves it unchanged once set, so the form is
            /// built a single time.
            /// </summary>
            static private Form_Settings ___inst;   // for singleton Form_Settings
            static string __xml_str__;


            /// <summary>
            /// The controls are static, so code reaches the one form's controls through these
            /// fields rather than through an instance.
            /// </summary>
            static public MyControl_Button _myHamburgerBut;
            static public MyControl_Button _myHomeBut;
            static public MyControl_Button _myOpenPickerBut;
            static public MyControl_Button _myChatBut;
            static public MyControl_Label _mySettingsLbl;

            static public MyControl_Panel _myButtonPnl;
            static public MyControl_Button _myResetBut;
            static public MyControl_Button _mySaveBut;
            static public MyControl_Panel _myKeyboardsPnl;
            static public MyControl_Label _myKeyboardsLbl;
            static public MyControl_Panel _myGeneralPnl;
            static public MyControl_Label _myGeneralLbl;
            static public MyControl_Button _mySelectionRect;
            static public MyControl_Button _myHasKeyboard;
            static public MyControl_Button _myIsChromeBook;
            static public MyControl_Button _myTouchBehaviorMsg;

            public MyPoint drawAt;


            /// <summary>
            /// Lets callers test for the form without using _this_, which is null until
            /// makeInstance runs.
            /// </summary>
            static public bool haveInstance() {
                return ___inst != null;
            }
            static public void makeInstance(string indent) {
                if (___inst == null) {
                    ___inst = new Form_Settings();
                    // The field is assigned before the build starts, so haveInstance and _this_
                    // already see the form while StartBuildForm_Instance runs.
                    StartBuildForm_Instance(indent, ___inst, true);
                }
            }
            static public Form_Settings _this_ {
                get {
                    return ___inst;
                }
            }

            /// <summary>
            /// These are const, so their literal values are compiled into every place that uses
            /// them; changing a value changes it at all those uses.
            /// </summary>
            public const string Ele__Defaults = "DefaultKeyboards";
            public const string Ele__Kybrdqwerty = "qwerty";
            public const string Ele__KybrdConv_Dist = "Conv_Dist";
            public const string Ele__KybrdConv_Vol = "Conv_Vol";
            public const string Ele__KybrdPhys_1 = "Phys_1";
            public const string Ele__KybrdPhys_2 = "Phys_2";
            public const string Ele__KybrdUnits = "Units";
            public const string Ele__KybrdArrows = "Arrows";
            public const string Ele__KybrdCalc = "Calc";
            public const string Ele__KybrdChem = "Chem";
            public const string Ele__KybrdGreek = "Greek";
            public const string Ele__KybrdSymbols = "Symbols";
            public const string Ele__KybrdSetEquality = "SetEquality";
            public const string Ele__KybrdTrig = "Trig";
            public const string Ele__KybrdMatrix = "Matrix";
            
            /// <summary>
            /// Entries for general options, kept apart from the keyboard list above.
            /// </summary>
            public const string Ele__AutoKeyb = "AutoKeyb";
            public const string Ele__DisableToolTips = "DisableToolTips";
            public const string Ele__SelectionRect = "SelectionRect";
            }
    }
}
