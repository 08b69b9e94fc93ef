/*
 * Builds the settings form's controls from a static layout string and resolves each control by
 * name. The layout lists nested panels, checkbox-style buttons, labels, a bitmap and a row of
 * header buttons. Each accessor turns its own control name into a lookup key with
 * MyForms.__METHOD__ and asks MyForms.getInstance for the control bound to the static ___inst.
 * Private accessors pass the form name as well, while overrides of the base form type do not.
 * Public static properties expose some checkboxes to outside code, and instance methods cover
 * refresh, debug dumps, checkbox styling, keyboard handling and help entries.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace FenvaTra
{
	public partial class MyForms
	{
		public partial class Form_Settings : MyForms.MyFormType
		{
			/// <summary>
			/// Holds every checkbox that passed through addCheckBox, in the order added. Adding the
			/// same control twice stores it twice.
			/// </summary>
			private MyLinkedList<MyForms.MyControl_Button> kybrdList = new MyLinkedList<MyForms.MyControl_Button>("");

			/// <summary>
			/// Under C# rules this initializer runs once, before the type's first use, so the
			/// layout string is already set by the time getXmlStr or any accessor can run.
			/// </summary>
			static Form_Settings()
			{
				// No instance is bound when the type is first touched. Every accessor below
				// resolves against ___inst, so control lookups depend on it being set before they
				// are used.
				MyForms.Form_Settings.___inst = null;
				// Layout of the form as nested panels, buttons, labels and a bitmap. Each control
				// name here is the string the accessor methods below pass to getInstance, so
				// renaming a control means renaming the matching accessor string too.
				// chk_box="True" marks the entries drawn as checkboxes.
				MyForms.Form_Settings.__xml_str__ = "<class name=\"Form_Settings\">   <class  type=\"Panel\" name=\"mainPnl\"                                  >       <class  type=\"Panel\" name=\"contentPnlBrdr\"                       >           <class  type=\"Panel\" name=\"contentPnl\"                       >               <class  type=\"Panel\" name=\"keyboardPnl\"                  >                   <class  type=\"BitMap\" name=\"keyboardPB\"              ></class>               </class>               <class  type=\"Panel\" name=\"nonKeyboardPnlBrdr\"           >                   <class  type=\"Panel\" name=\"nonKeyboardPnl\"           >                       <class  type=\"Panel\" name=\"keyboardsPnl\"         >                           <class  type=\"Button\" name=\"kybrdSetEquality\"  text=\"Set Equality\" chk_box=\"True\" ></class>                           <class  type=\"Button\" name=\"kybrdPhys_2\"     text=\"Physics 2\" chk_box=\"True\" ></class>                           <class  type=\"Button\" name=\"kybrdPhys_1\"     text=\"Physics 1 \" chk_box=\"True\" ></class>                           <class  type=\"Button\" name=\"kybrdConv_Dist\"  text=\"Distance Conversions\" chk_box=\"True\" ></class>                           <class  type=\"Button\" name=\"kybrdUnits\"      text=\"Units\" chk_box=\"True\" ></class>                           <class  type=\"Button\" name=\"kybrdConv_Vol\"   text=\"Volume Conversions\" chk_box=\"True\" ></class>                           <class  type=\"Button\" name=\"kybrdqwerty\"     text=\"qwerty\" chk_box=\"True\" ></class>                           <class  type=\"Button\" name=\"kybrdArrows\"     text=\"Arrows\" chk_box=\"True\" ></class>                           <class  type=\"Button\" name=\"kybrdGreek\"      text=\"Greek\" chk_box=\"True\" ></class>                           <class  type=\"Label\" name=\"kybrdLbl\"         text=\"Keyboards Enabled\" ></class>                           <class  type=\"Button\" name=\"kybrdMatrix\"     text=\"Matrix\" chk_box=\"True\" ></class>                           <class  type=\"Button\" name=\"kybrdChem\"       text=\"Chemistry\" chk_box=\"True\" ></class>                           <class  type=\"Button\" name=\"kybrdSymbols\"    text=\"Symbols\" chk_box=\"True\" ></class>                           <class  type=\"Button\" name=\"kybrdTrig\"       text=\"trigonometry\" chk_box=\"True\" ></class>                           <class  type=\"Button\" name=\"kybrdCalc\"       text=\"Calculus\" chk_box=\"True\" ></class>                       </class>                       <class  type=\"Label\" name=\"settingsLbl\"          text=\"Settings\" ></class>                       <class  type=\"Panel\" name=\"generalPnl\"           >                           <class  type=\"Button\" name=\"selectRectCB\"    text=\"Selection Rect Handles\" chk_box=\"True\" ></class>                           <class  type=\"Button\" name=\"insertTipsCB\"    text=\"Insert Menu Tool Tips\" chk_box=\"True\" ></class>                           <class  type=\"Button\" name=\"disableToolTips\"  text=\"Disable tool tip pop-ups\" chk_box=\"True\" ></class>                           <class  type=\"Button\" name=\"autoKeybCB\"      text=\"Automatically Show Keyboard on Desktop?\" chk_box=\"True\" ></class>                           <class  type=\"Label\" name=\"generalLbl\"       text=\"General\" ></class>                           <class  type=\"Button\" name=\"audioTipsCB\"     text=\"Audible Tool Tips\" chk_box=\"True\" ></class>                       </class>                       <class  type=\"Panel\" name=\"buttonPnl\"            >                           <class  type=\"Button\" name=\"saveBut\"         text=\"Save Settings\" ></class>                           <class  type=\"Button\" name=\"resetBut\"        text=\"Reset To Defaults\" ></class>                       </class>                   </class>               </class>           </class>       </class>       <class  type=\"Panel\" name=\"headerPnl\"                            >           <class  type=\"Button\" name=\"tipsBut\"                         icon=\"tool_tip\" ></class>           <class  type=\"Button\" name=\"touchBehaviorBut\"                ></class>           <class  type=\"Button\" name=\"iconBut\"                         text=\"Icon\" ></class>           <class  type=\"Button\" name=\"keyboardBut\"                     icon=\"keyboard\" ></class>           <class  type=\"Button\" name=\"helpBut\"                         icon=\"help\" ></class>           <class  type=\"Button\" name=\"forwardBut\"                      icon=\"nav_right_256\" ></class>           <class  type=\"Button\" name=\"openPickerBut\"                   icon=\"file_256\" ></class>           <class  type=\"Button\" name=\"homeBut\"                         icon=\"home\" ></class>           <class  type=\"Button\" name=\"hamburgerBut\"                    icon=\"hamburger\" ></class>           <class  type=\"Button\" name=\"backBut\"                         icon=\"nav_left_256\" ></class>           <class  type=\"Button\" name=\"connectedBut\"                    text=\"Signin\" ></class>       </class>   </class> </class>";
			}

			/// <summary>
			/// Every accessor casts the looked-up object directly. A null result passes through the
			/// cast as null, but an object of another control type under this name throws
			/// InvalidCastException here rather than in the caller.
			/// </summary>
			private static MyForms.MyControl_Button kybrdCalc()
			{
				// The private accessors pass the form name as well as the control name. The
				// overrides further down use the two-argument getInstance instead, so keep each
				// accessor on the overload it uses now.
				return (MyForms.MyControl_Button)MyForms.getInstance("Form_Settings", MyForms.__METHOD__("kybrdCalc"), MyForms.Form_Settings.___inst);
			}

			/// <summary>
			/// The label cast matches the type="Label" entry in the layout. Changing that entry's
			/// type without changing this cast makes the lookup throw.
			/// </summary>
			private static MyForms.MyControl_Label settingsLbl()
			{
				return (MyForms.MyControl_Label)MyForms.getInstance("Form_Settings", MyForms.__METHOD__("settingsLbl"), MyForms.Form_Settings.___inst);
			}

			/// <summary>
			/// Although it is private, this button is handed to shared code through
			/// get_myHamburgerBut, which calls this accessor on each request.
			/// </summary>
			private static MyForms.MyControl_Button hamburgerBut()
			{
				return (MyForms.MyControl_Button)MyForms.getInstance("Form_Settings", MyForms.__METHOD__("hamburgerBut"), MyForms.Form_Settings.___inst);
			}

			/// <summary>
			/// In the layout this panel holds fourteen checkbox buttons plus kybrdLbl. Those are
			/// the keyboard toggles that the public _myKybrd properties expose.
			/// </summary>
			private static MyForms.MyControl_Panel keyboardsPnl()
			{
				return (MyForms.MyControl_Panel)MyForms.getInstance("Form_Settings", MyForms.__METHOD__("keyboardsPnl"), MyForms.Form_Settings.___inst);
			}

			private static MyForms.MyControl_Button kybrdArrows()
			{
				return (MyForms.MyControl_Button)MyForms.getInstance("Form_Settings", MyForms.__METHOD__("kybrdArrows"), MyForms.Form_Settings.___inst);
			}

			private static MyForms.MyControl_Button kybrdGreek()
			{
				return (MyForms.MyControl_Button)MyForms.getInstance("Form_Settings", MyForms.__METHOD__("kybrdGreek"), MyForms.Form_Settings.___inst);
			}

			private static MyForms.MyControl_Label kybrdLbl()
			{
				return (MyForms.MyControl_Label)MyForms.getInstance("Form_Settings", MyForms.__METHOD__("kybrdLbl"), MyForms.Form_Settings.___inst);
			}

			private static MyForms.MyControl_Button kybrdMatrix()
			{
				return (MyForms.MyControl_Button)MyForms.getInstance("Form_Settings", MyForms.__METHOD__("kybrdMatrix"), MyForms.Form_Settings.___inst);
			}

			private static MyForms.MyControl_Button kybrdChem()
			{
				return (MyForms.MyControl_Button)MyForms.getInstance("Form_Settings", MyForms.__METHOD__("kybrdChem"), MyForms.Form_Settings.___inst);
			}

			private static MyForms.MyControl_Button kybrdSymbols()
			{
				return (MyForms.MyControl_Button)MyForms.getInstance("Form_Settings", MyForms.__METHOD__("kybrdSymbols"), MyForms.Form_Settings.___inst);
			}

			private static MyForms.MyControl_Button kybrdTrig()
			{
				return (MyForms.MyControl_Button)MyForms.getInstance("Form_Settings", MyForms.__METHOD__("kybrdTrig"), MyForms.Form_Settings.___inst);
			}

			private static MyForms.MyControl_Button kybrdConv_Vol()
			{
				return (MyForms.MyControl_Button)MyForms.getInstance("Form_Settings", MyForms.__METHOD__("kybrdConv_Vol"), MyForms.Form_Settings.___inst);
			}

			private static MyForms.MyControl_Button kybrdqwerty()
			{
				return (MyForms.MyControl_Button)MyForms.getInstance("Form_Settings", MyForms.__METHOD__("kybrdqwerty"), MyForms.Form_Settings.___inst);
			}

			/// <summary>
			/// This panel holds saveBut and resetBut, the only buttons inside the content area that
			/// have no chk_box attribute, so they are drawn as plain buttons.
			/// </summary>
			private static MyForms.MyControl_Panel buttonPnl()
			{
				return (MyForms.MyControl_Panel)MyForms.getInstance("Form_Settings", MyForms.__METHOD__("buttonPnl"), MyForms.Form_Settings.___inst);
			}

			private static MyForms.MyControl_Button saveBut()
			{
				return (MyForms.MyControl_Button)MyForms.getInstance("Form_Settings", MyForms.__METHOD__("saveBut"), MyForms.Form_Settings.___inst);
			}

			private static MyForms.MyControl_Button resetBut()
			{
				return (MyForms.MyControl_Button)MyForms.getInstance("Form_Settings", MyForms.__METHOD__("resetBut"), MyForms.Form_Settings.___inst);
			}

			/// <summary>
			/// In the layout this panel groups five checkbox buttons with generalLbl. Of those
			/// five, only disableToolTips and autoKeybCB have public static wrappers below.
			/// </summary>
			private static MyForms.MyControl_Panel generalPnl()
			{
				return (MyForms.MyControl_Panel)MyForms.getInstance("Form_Settings", MyForms.__METHOD__("generalPnl"), MyForms.Form_Settings.___inst);
			}

			private static MyForms.MyControl_Label generalLbl()
			{
				return (MyForms.MyControl_Label)MyForms.getInstance("Form_Settings", MyForms.__METHOD__("generalLbl"), MyForms.Form_Settings.___inst);
			}

			private static MyForms.MyControl_Button audioTipsCB()
			{
				return (MyForms.MyControl_Button)MyForms.getInstance("Form_Settings", MyForms.__METHOD__("audioTipsCB"), MyForms.Form_Settings.___inst);
			}

			private static MyForms.MyControl_Button openPickerBut()
			{
				return (MyForms.MyControl_Button)MyForms.getInstance("Form_Settings", MyForms.__METHOD__("openPickerBut"), MyForms.Form_Settings.___inst);
			}

			private static MyForms.MyControl_Button homeBut()
			{
				return (MyForms.MyControl_Button)MyForms.getInstance("Form_Settings", MyForms.__METHOD__("homeBut"), MyForms.Form_Settings.___inst);
			}

			private static MyForms.MyControl_Button autoKeybCB()
			{
				return (MyForms.MyControl_Button)MyForms.getInstance("Form_Settings", MyForms.__METHOD__("autoKeybCB"), MyForms.Form_Settings.___inst);
			}

			private static MyForms.MyControl_Button kybrdUnits()
			{
				return (MyForms.MyControl_Button)MyForms.getInstance("Form_Settings", MyForms.__METHOD__("kybrdUnits"), MyForms.Form_Settings.___inst);
			}

			private static MyForms.MyControl_Button kybrdConv_Dist()
			{
				return (MyForms.MyControl_Button)MyForms.getInstance("Form_Settings", MyForms.__METHOD__("kybrdConv_Dist"), MyForms.Form_Settings.___inst);
			}

			private static MyForms.MyControl_Button kybrdPhys_2()
			{
				return (MyForms.MyControl_Button)MyForms.getInstance("Form_Settings", MyForms.__METHOD__("kybrdPhys_2"), MyForms.Form_Settings.___inst);
			}

			private static MyForms.MyControl_Button kybrdPhys_1()
			{
				return (MyForms.MyControl_Button)MyForms.getInstance("Form_Settings", MyForms.__METHOD__("kybrdPhys_1"), MyForms.Form_Settings.___inst);
			}

			private static MyForms.MyControl_Button disableToolTips()
			{
				return (MyForms.MyControl_Button)MyForms.getInstance("Form_Settings", MyForms.__METHOD__("disableToolTips"), MyForms.Form_Settings.___inst);
			}

			private static MyForms.MyControl_Button insertTipsCB()
			{
				return (MyForms.MyControl_Button)MyForms.getInstance("Form_Settings", MyForms.__METHOD__("insertTipsCB"), MyForms.Form_Settings.___inst);
			}

			private static MyForms.MyControl_Button kybrdSetEquality()
			{
				return (MyForms.MyControl_Button)MyForms.getInstance("Form_Settings", MyForms.__METHOD__("kybrdSetEquality"), MyForms.Form_Settings.___inst);
			}

			private static MyForms.MyControl_Button selectRectCB()
			{
				return (MyForms.MyControl_Button)MyForms.getInstance("Form_Settings", MyForms.__METHOD__("selectRectCB"), MyForms.Form_Settings.___inst);
			}

			/// <summary>
			/// In the layout this border panel wraps nonKeyboardPnl, which in turn holds
			/// keyboardsPnl, settingsLbl, generalPnl and buttonPnl side by side with keyboardPnl
			/// under contentPnl.
			/// </summary>
			private static MyForms.MyControl_Panel nonKeyboardPnlBrdr()
			{
				return (MyForms.MyControl_Panel)MyForms.getInstance("Form_Settings", MyForms.__METHOD__("nonKeyboardPnlBrdr"), MyForms.Form_Settings.___inst);
			}

			private static MyForms.MyControl_Panel nonKeyboardPnl()
			{
				return (MyForms.MyControl_Panel)MyForms.getInstance("Form_Settings", MyForms.__METHOD__("nonKeyboardPnl"), MyForms.Form_Settings.___inst);
			}

			private static MyForms.MyControl_Button keyboardBut()
			{
				return (MyForms.MyControl_Button)MyForms.getInstance("Form_Settings", MyForms.__METHOD__("keyboardBut"), MyForms.Form_Settings.___inst);
			}

			/// <summary>
			/// This is the only header button in the layout that has neither a text nor an icon
			/// attribute. Its look therefore comes from whatever getInstance and the control set up
			/// by default.
			/// </summary>
			private static MyForms.MyControl_Button touchBehaviorBut()
			{
				return (MyForms.MyControl_Button)MyForms.getInstance("Form_Settings", MyForms.__METHOD__("touchBehaviorBut"), MyForms.Form_Settings.___inst);
			}

			/// <summary>
			/// The enum value passed to the base identifies this form to the shared form machinery.
			/// </summary>
			public Form_Settings()
				: base(MyForms.eForms.eForm_Settings)
			{
			}

			/// <summary>
			/// These overrides fill the base form type's slots, so shared code that calls mainPnl
			/// or headerPnl on a MyFormType reference gets this form's controls, looked up under
			/// ___inst.
			/// </summary>
			public override MyForms.MyControl_Panel mainPnl()
			{
				return (MyForms.MyControl_Panel)MyForms.getInstance(MyForms.__METHOD__("mainPnl"), MyForms.Form_Settings.___inst);
			}

			/// <summary>
			/// In the layout headerPnl sits beside contentPnlBrdr inside mainPnl and holds eleven
			/// buttons, from tipsBut through connectedBut.
			/// </summary>
			public override MyForms.MyControl_Panel headerPnl()
			{
				return (MyForms.MyControl_Panel)MyForms.getInstance(MyForms.__METHOD__("headerPnl"), MyForms.Form_Settings.___inst);
			}

			public override MyForms.MyControl_Button backBut()
			{
				return (MyForms.MyControl_Button)MyForms.getInstance(MyForms.__METHOD__("backBut"), MyForms.Form_Settings.___inst);
			}

			public override MyForms.MyControl_Button forwardBut()
			{
				return (MyForms.MyControl_Button)MyForms.getInstance(MyForms.__METHOD__("forwardBut"), MyForms.Form_Settings.___inst);
			}

			public override MyForms.MyControl_Button iconBut()
			{
				// The layout gives this button the text "Icon" rather than an icon attribute,
				// unlike most of the other header buttons.
				return (MyForms.MyControl_Button)MyForms.getInstance(MyForms.__METHOD__("iconBut"), MyForms.Form_Settings.___inst);
			}

			public override MyForms.MyControl_Button connectedBut()
			{
				return (MyForms.MyControl_Button)MyForms.getInstance(MyForms.__METHOD__("connectedBut"), MyForms.Form_Settings.___inst);
			}

			public override MyForms.MyControl_Button helpBut()
			{
				return (MyForms.MyControl_Button)MyForms.getInstance(MyForms.__METHOD__("helpBut"), MyForms.Form_Settings.___inst);
			}

			public override MyForms.MyControl_Button tipsBut()
			{
				return (MyForms.MyControl_Button)MyForms.getInstance(MyForms.__METHOD__("tipsBut"), MyForms.Form_Settings.___inst);
			}

			/// <summary>
			/// The nesting is mainPnl, then contentPnlBrdr, then contentPnl, which holds both
			/// keyboardPnl and nonKeyboardPnlBrdr. Each border panel wraps exactly one inner panel.
			/// </summary>
			public override MyForms.MyControl_Panel contentPnlBrdr()
			{
				return (MyForms.MyControl_Panel)MyForms.getInstance(MyForms.__METHOD__("contentPnlBrdr"), MyForms.Form_Settings.___inst);
			}

			public override MyForms.MyControl_Panel contentPnl()
			{
				return (MyForms.MyControl_Panel)MyForms.getInstance(MyForms.__METHOD__("contentPnl"), MyForms.Form_Settings.___inst);
			}

			public override MyForms.MyControl_Panel keyboardPnl()
			{
				return (MyForms.MyControl_Panel)MyForms.getInstance(MyForms.__METHOD__("keyboardPnl"), MyForms.Form_Settings.___inst);
			}

			/// <summary>
			/// keyboardPB is the only BitMap entry in the layout. Its cast is to MyControl_BitMap,
			/// not to a panel or button type.
			/// </summary>
			public override MyForms.MyControl_BitMap keyboardPB()
			{
				return (MyForms.MyControl_BitMap)MyForms.getInstance(MyForms.__METHOD__("keyboardPB"), MyForms.Form_Settings.___inst);
			}

			/// <summary>
			/// draggablePnl and every name after it up to msgCustomBut_5 are not listed in
			/// __xml_str__. They are still resolved by name with the same two-argument lookup and
			/// ___inst.
			/// </summary>
			public override MyForms.MyControl_Panel draggablePnl()
			{
				return (MyForms.MyControl_Panel)MyForms.getInstance(MyForms.__METHOD__("draggablePnl"), MyForms.Form_Settings.___inst);
			}

			public override MyForms.MyControl_Panel draggableInnerPnl()
			{
				return (MyForms.MyControl_Panel)MyForms.getInstance(MyForms.__METHOD__("draggableInnerPnl"), MyForms.Form_Settings.___inst);
			}

			public override MyForms.MyControl_Label draggableMsgLbl_1()
			{
				return (MyForms.MyControl_Label)MyForms.getInstance(MyForms.__METHOD__("draggableMsgLbl_1"), MyForms.Form_Settings.___inst);
			}

			public override MyForms.MyControl_Label draggableMsgLbl_2()
			{
				return (MyForms.MyControl_Label)MyForms.getInstance(MyForms.__METHOD__("draggableMsgLbl_2"), MyForms.Form_Settings.___inst);
			}

			public override MyForms.MyControl_Panel diagPnl()
			{
				return (MyForms.MyControl_Panel)MyForms.getInstance(MyForms.__METHOD__("diagPnl"), MyForms.Form_Settings.___inst);
			}

			public override MyForms.MyControl_Panel diagInnerPnl()
			{
				return (MyForms.MyControl_Panel)MyForms.getInstance(MyForms.__METHOD__("diagInnerPnl"), MyForms.Form_Settings.___inst);
			}

			public override MyForms.MyControl_Label diagMsgLbl_1()
			{
				return (MyForms.MyControl_Label)MyForms.getInstance(MyForms.__METHOD__("diagMsgLbl_1"), MyForms.Form_Settings.___inst);
			}

			public override MyForms.MyControl_Panel helpPnl()
			{
				return (MyForms.MyControl_Panel)MyForms.getInstance(MyForms.__METHOD__("helpPnl"), MyForms.Form_Settings.___inst);
			}

			public override MyForms.MyControl_Panel helpBorderPnl()
			{
				return (MyForms.MyControl_Panel)MyForms.getInstance(MyForms.__METHOD__("helpBorderPnl"), MyForms.Form_Settings.___inst);
			}

			public override MyForms.MyControl_Panel helpInnerPnl()
			{
				return (MyForms.MyControl_Panel)MyForms.getInstance(MyForms.__METHOD__("helpInnerPnl"), MyForms.Form_Settings.___inst);
			}

			public override MyForms.MyControl_Button helpContentsBut()
			{
				return (MyForms.MyControl_Button)MyForms.getInstance(MyForms.__METHOD__("helpContentsBut"), MyForms.Form_Settings.___inst);
			}

			public override MyForms.MyControl_Panel msgPnl()
			{
				return (MyForms.MyControl_Panel)MyForms.getInstance(MyForms.__METHOD__("msgPnl"), MyForms.Form_Settings.___inst);
			}

			public override MyForms.MyControl_Panel msgBorderPnl()
			{
				return (MyForms.MyControl_Panel)MyForms.getInstance(MyForms.__METHOD__("msgBorderPnl"), MyForms.Form_Settings.___inst);
			}

			public override MyForms.MyControl_Panel msgInnerPnl()
			{
				return (MyForms.MyControl_Panel)MyForms.getInstance(MyForms.__METHOD__("msgInnerPnl"), MyForms.Form_Settings.___inst);
			}

			public override MyForms.MyControl_Panel msgIcon()
			{
				return (MyForms.MyControl_Panel)MyForms.getInstance(MyForms.__METHOD__("msgIcon"), MyForms.Form_Settings.___inst);
			}

			/// <summary>
			/// The message labels are overridden from 5 down to 1. Order has no effect, since each
			/// override is looked up on its own by name.
			/// </summary>
			public override MyForms.MyControl_Label msgLbl_5()
			{
				return (MyForms.MyControl_Label)MyForms.getInstance(MyForms.__METHOD__("msgLbl_5"), MyForms.Form_Settings.___inst);
			}

			public override MyForms.MyControl_Label msgLbl_4()
			{
				return (MyForms.MyControl_Label)MyForms.getInstance(MyForms.__METHOD__("msgLbl_4"), MyForms.Form_Settings.___inst);
			}

			public override MyForms.MyControl_Label msgLbl_3()
			{
				return (MyForms.MyControl_Label)MyForms.getInstance(MyForms.__METHOD__("msgLbl_3"), MyForms.Form_Settings.___inst);
			}

			public override MyForms.MyControl_Label msgLbl_2()
			{
				return (MyForms.MyControl_Label)MyForms.getInstance(MyForms.__METHOD__("msgLbl_2"), MyForms.Form_Settings.___inst);
			}

			public override MyForms.MyControl_Label msgLbl_1()
			{
				return (MyForms.MyControl_Label)MyForms.getInstance(MyForms.__METHOD__("msgLbl_1"), MyForms.Form_Settings.___inst);
			}

			public override MyForms.MyControl_Button msgCancelBut()
			{
				return (MyForms.MyControl_Button)MyForms.getInstance(MyForms.__METHOD__("msgCancelBut"), MyForms.Form_Settings.___inst);
			}

			public override MyForms.MyControl_Button msgOKBut()
			{
				return (MyForms.MyControl_Button)MyForms.getInstance(MyForms.__METHOD__("msgOKBut"), MyForms.Form_Settings.___inst);
			}

			/// <summary>
			/// The numbering of msgBut runs 1 through 8, while msgCustomBut below runs 0 through 5.
			/// Callers must use each exact name, because an index shifted by one resolves a
			/// different control.
			/// </summary>
			public override MyForms.MyControl_Button msgBut_1()
			{
				return (MyForms.MyControl_Button)MyForms.getInstance(MyForms.__METHOD__("msgBut_1"), MyForms.Form_Settings.___inst);
			}

			public override MyForms.MyControl_Button msgBut_2()
			{
				return (MyForms.MyControl_Button)MyForms.getInstance(MyForms.__METHOD__("msgBut_2"), MyForms.Form_Settings.___inst);
			}

			public override MyForms.MyControl_Button msgBut_3()
			{
				return (MyForms.MyControl_Button)MyForms.getInstance(MyForms.__METHOD__("msgBut_3"), MyForms.Form_Settings.___inst);
			}

			public override MyForms.MyControl_Button msgBut_4()
			{
				return (MyForms.MyControl_Button)MyForms.getInstance(MyForms.__METHOD__("msgBut_4"), MyForms.Form_Settings.___inst);
			}

			public override MyForms.MyControl_Button msgBut_5()
			{
				return (MyForms.MyControl_Button)MyForms.getInstance(MyForms.__METHOD__("msgBut_5"), MyForms.Form_Settings.___inst);
			}

			public override MyForms.MyControl_Button msgBut_6()
			{
				return (MyForms.MyControl_Button)MyForms.getInstance(MyForms.__METHOD__("msgBut_6"), MyForms.Form_Settings.___inst);
			}

			public override MyForms.MyControl_Button msgBut_7()
			{
				return (MyForms.MyControl_Button)MyForms.getInstance(MyForms.__METHOD__("msgBut_7"), MyForms.Form_Settings.___inst);
			}

			public override MyForms.MyControl_Button msgBut_8()
			{
				return (MyForms.MyControl_Button)MyForms.getInstance(MyForms.__METHOD__("msgBut_8"), MyForms.Form_Settings.___inst);
			}

			/// <summary>
			/// msgCustomBut_0 is the first of six custom message buttons. There is no
			/// msgCustomBut_6 override in this class.
			/// </summary>
			public override MyForms.MyControl_Button msgCustomBut_0()
			{
				return (MyForms.MyControl_Button)MyForms.getInstance(MyForms.__METHOD__("msgCustomBut_0"), MyForms.Form_Settings.___inst);
			}

			public override MyForms.MyControl_Button msgCustomBut_1()
			{
				return (MyForms.MyControl_Button)MyForms.getInstance(MyForms.__METHOD__("msgCustomBut_1"), MyForms.Form_Settings.___inst);
			}

			public override MyForms.MyControl_Button msgCustomBut_2()
			{
				return (MyForms.MyControl_Button)MyForms.getInstance(MyForms.__METHOD__("msgCustomBut_2"), MyForms.Form_Settings.___inst);
			}

			public override MyForms.MyControl_Button msgCustomBut_3()
			{
				return (MyForms.MyControl_Button)MyForms.getInstance(MyForms.__METHOD__("msgCustomBut_3"), MyForms.Form_Settings.___inst);
			}

			public override MyForms.MyControl_Button msgCustomBut_4()
			{
				return (MyForms.MyControl_Button)MyForms.getInstance(MyForms.__METHOD__("msgCustomBut_4"), MyForms.Form_Settings.___inst);
			}

			public override MyForms.MyControl_Button msgCustomBut_5()
			{
				return (MyForms.MyControl_Button)MyForms.getInstance(MyForms.__METHOD__("msgCustomBut_5"), MyForms.Form_Settings.___inst);
			}

			/// <summary>
			/// Returns the static layout string set in the type initializer. It is the same for
			/// every instance.
			/// </summary>
			public override string getXmlStr()
			{
				return MyForms.Form_Settings.__xml_str__;
			}

			/// <summary>
			/// The device back action is routed to the same handler as the on-screen back button,
			/// so both paths behave alike.
			/// </summary>
			public override void drdBackButtonPress(string indent)
			{
				// The indent string is forwarded as it stands, so log output from the back handler
				// lines up with the caller's nesting.
				BT_Clk__backBut(indent);
			}

			/// <summary>
			/// No list selections are kept on this form, so there is nothing to clear.
			/// </summary>
			public override void clearListSelections(string indent)
			{
			}

			/// <summary>
			/// No work is done on close.
			/// </summary>
			public override void OnFormClose(string indent)
			{
			}

			public override void OnFormOpen(string indent)
			{
				// Logs the indent and the form's NamedPtr when the form opens. This is the only
				// work done on open.
				DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}", new object[]
				{
				indent,
				this.NamedPtr
				}), false, "OnFormOpen", "C:\\Users\\devuser\\TMA\\__nTrunk__\\Shared\\Forms\\Form_Settings.cs", 20, false);
			}

			/// <summary>
			/// The override is empty, so a call returns at once with no effect on the form.
			/// </summary>
			public override void futureMethod_0(string indent)
			{
			}

			/// <summary>
			/// Gives shared code this form's hamburger button through the private accessor.
			/// </summary>
			public override MyForms.MyControl_Button get_myHamburgerBut()
			{
				// Each call does a fresh lookup through ___inst. Shared code that keeps the result
				// holds the control from the instance bound at that moment.
				return MyForms.Form_Settings.hamburgerBut();
			}

			/// <summary>
			/// There is no list view on this form, so selection callbacks are ignored.
			/// </summary>
			public override void doOnSelected(string indent, MyForms.MyControl_ListView list, int row)
			{
			}

			/// <summary>
			/// Public static views of the keyboard checkboxes. Each get resolves the control again
			/// through ___inst, so the result follows whichever instance is currently bound.
			/// </summary>
			public static MyForms.MyControl_Button _myKybrdqwerty
			{
				get
				{
					// Reading any of these properties while ___inst is null passes null as the
					// instance into getInstance. The result then depends entirely on how that
					// method treats a null instance.
					return MyForms.Form_Settings.kybrdqwerty();
				}
			}

			public static MyForms.MyControl_Button _myKybrdConv_Vol
			{
				get
				{
					return MyForms.Form_Settings.kybrdConv_Vol();
				}
			}

			public static MyForms.MyControl_Button _myKybrdConv_Dist
			{
				get
				{
					return MyForms.Form_Settings.kybrdConv_Dist();
				}
			}

			public static MyForms.MyControl_Button _myKybrdPhys_1
			{
				get
				{
					return MyForms.Form_Settings.kybrdPhys_1();
				}
			}

			public static MyForms.MyControl_Button _myKybrdPhys_2
			{
				get
				{
					return MyForms.Form_Settings.kybrdPhys_2();
				}
			}

			public static MyForms.MyControl_Button _myKybrdUnits
			{
				get
				{
					return MyForms.Form_Settings.kybrdUnits();
				}
			}

			public static MyForms.MyControl_Button _myKybrdArrows
			{
				get
				{
					return MyForms.Form_Settings.kybrdArrows();
				}
			}

			public static MyForms.MyControl_Button _myKybrdCalc
			{
				get
				{
					// Like each wrapper here, this one calls its private accessor every time.
					// Reading several properties in a row costs one getInstance lookup each.
					return MyForms.Form_Settings.kybrdCalc();
				}
			}

			public static MyForms.MyControl_Button _myKybrdChem
			{
				get
				{
					return MyForms.Form_Settings.kybrdChem();
				}
			}

			public static MyForms.MyControl_Button _myKybrdGreek
			{
				get
				{
					return MyForms.Form_Settings.kybrdGreek();
				}
			}

			public static MyForms.MyControl_Button _myKybrdSymbols
			{
				get
				{
					return MyForms.Form_Settings.kybrdSymbols();
				}
			}

			public static MyForms.MyControl_Button _myKybrdSetEquality
			{
				get
				{
					// kybrdMatrix is a checkbox in the layout with no public wrapper here, so it
					// is not reachable through these static properties. The other thirteen
					// keyboard checkboxes are.
					return MyForms.Form_Settings.kybrdSetEquality();
				}
			}

			public static MyForms.MyControl_Button _myKybrdTrig
			{
				get
				{
					return MyForms.Form_Settings.kybrdTrig();
				}
			}

			/// <summary>
			/// Exposes the tool-tip pop-up checkbox the same way as the keyboard checkboxes,
			/// resolved on each access.
			/// </summary>
			public static MyForms.MyControl_Button _myDisableToolTips
			{
				get
				{
					// selectRectCB, insertTipsCB and audioTipsCB get no public wrappers. Of the
					// general checkboxes, only this one and autoKeybCB are exposed.
					return MyForms.Form_Settings.disableToolTips();
				}
			}

			/// <summary>
			/// Exposes the auto-show keyboard checkbox, resolved on each access.
			/// </summary>
			public static MyForms.MyControl_Button _myAutoKeyb
			{
				get
				{
					// The same rule holds as for the other wrappers: the control comes from
					// whichever instance ___inst names at the time of the read.
					return MyForms.Form_Settings.autoKeybCB();
				}
			}

			/// <summary>
			/// These wrappers stay private, unlike the checkbox wrappers, so only this class
			/// reaches the inner panels.
			/// </summary>
			private static MyForms.MyControl_Panel _myNonKeyboardPnlBrdr
			{
				get
				{
					// This private wrapper and the next add no behavior over their accessors. They
					// only give the inner panels a property-style name inside this class.
					return MyForms.Form_Settings.nonKeyboardPnlBrdr();
				}
			}

			private static MyForms.MyControl_Panel _myNonKeyboardPnl
			{
				get
				{
					return MyForms.Form_Settings.nonKeyboardPnl();
				}
			}

			public override void DumpMe(string indent)
			{
				// Dumps the form's control tree for debugging. The false argument is passed as it
				// stands.
				MyForms.DumpForm(indent, this, false, "DumpMe", "C:\\Users\\devuser\\TMA\\__nTrunk__\\Shared\\Forms\\Form_Settings.cs", 77);
			}

			public override void refreshMe(string indent = "")
			{
				// The format "{0}{1} " puts the indent right before the form name and adds one
				// trailing space. For example, indent "  " and Name "X" print "  X ".
				DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1} ", new object[]
				{
				indent,
				this.Name
				}), false, "refreshMe", "C:\\Users\\devuser\\TMA\\__nTrunk__\\Shared\\Forms\\Form_Settings.cs", 80, false);
				// The base refresh runs on the static _this_ instance, not on the receiver. When
				// _this_ is null the base refresh is skipped, but the navigation buttons below are
				// still refreshed.
				MyForms.Form_Settings @this_ = MyForms.Form_Settings._this_;
				if (@this_ != null)
				{
					@this_.baseMyRefresh(indent);
				}
				// Only MyControl_Button entries in the navigation list are refreshed. Any other
				// kind of entry is passed over.
				if (APP.isValid(this.Nav_controlList))
				{
					// Iteration walks Nav_controlList in its stored order, so buttons are redrawn
					// in the same order the navigation list holds them.
					foreach (object objectValue in this.Nav_controlList)
					{
						if (objectValue is MyForms.MyControl_Button)
						{
							// The preceding is check has already ruled out other types, so this
							// as-conversion never yields null here.
							MyForms.MyControl_Button obj = objectValue as MyForms.MyControl_Button;
							// Each button is redrawn with the current indent. The empty string is
							// the second argument.
							obj.refreshMe_BM(indent, "", "refreshMe", "C:\\Users\\devuser\\TMA\\__nTrunk__\\Shared\\Forms\\Form_Settings.cs", 86);
						}
					}
				}
			}

			/// <summary>
			/// Only the back color is set here. Height and registration in kybrdList follow in
			/// addCheckBox after this returns.
			/// </summary>
			private void setupCheckBox(string indent, MyForms.MyControl_Button ckBox)
			{
				// The checkbox background is the content panel color minus an adjustment constant.
				// It matches the panel only while both SysConst values stay in step.
				ckBox.myBackColor = SysConst.kContentPnl_BackColor - SysConst.kMac_Adjust_BackColor;
			}

			/// <summary>
			/// The order is: back color, then fixed height, then registration in kybrdList. The
			/// same instance that was passed in is returned, so calls can be chained or assigned.
			/// </summary>
			private MyForms.MyControl_Button addCheckBox(string indent, MyForms.MyControl_Button chkbox)
			{
				// result and chkbox refer to the same object, so the entry added to kybrdList is
				// the argument itself and not a copy.
				MyForms.MyControl_Button result = chkbox;
				// Styling runs before the height is set and before the control is listed. Code
				// that walks kybrdList therefore only ever sees checkboxes that already have their
				// back color.
				this.setupCheckBox(indent, chkbox);
				// Every checkbox gets the standard form button height. The second argument is
				// passed as false here.
				chkbox.set_H(SysConst.kFormButton_H, false);
				// This Add is the only place in the class that puts entries into kybrdList. A
				// checkbox set up without addCheckBox never appears in it.
				this.kybrdList.Add(result);
				return result;
			}

			/// <summary>
			/// This handler is static and only toggles the on-screen keyboard. It does not touch
			/// any of the enabled-keyboard checkboxes.
			/// </summary>
			public static void BT_Clk__keyboardBut(string indent)
			{
				// The indent is forwarded with false as the second argument. No form instance is
				// involved, so this works even while ___inst is unbound.
				MyKeyboard.ToggleKeyboard(indent, false);
			}

			/// <summary>
			/// The work is delegated to the shared MyForms.SetKeyboard with this form, so keyboard
			/// state handling is the same across forms.
			/// </summary>
			public override void SetKeyboard(string indent, bool on_off)
			{
				// Passing this, rather than ___inst, makes the shared routine act on the receiving
				// form object itself.
				MyForms.SetKeyboard(indent, this, on_off);
			}

			public override void getExtraHelpStk(string indent, MyLinkedList<MyForms.MyFormType.HelpInfo> help_list)
			{
				// The standard help items go in first. The form-specific items that follow are
				// appended behind them.
				this.setupExtraHelp_Standard(indent, help_list);
				// Both help entries use the unchecked-checkbox entity as their marker, so they
				// show next to checkbox-style items. They are appended after the standard help
				// entries, which keeps that order in the help list.
				ML.EntityPair dummy = Entity.ChkBoxUnChecked;
				// The text is passed exactly as written, trailing space included. The final null
				// and false arguments are passed as they stand.
				MyForms.MyFormType.makeHelpItem(indent, help_list, dummy, "Keyboards can be enabled or hidden from the navigation via these checkboxes. ", false, null);
				// dummy is read from Entity.ChkBoxUnChecked again before the second item. This way
				// the second entry starts from its own read of that entity and does not reuse the
				// variable as it stood after the first call.
				dummy = Entity.ChkBoxUnChecked;
				// This entry is appended last, so in help_list it follows the keyboard checkbox
				// entry and all of the standard items.
				MyForms.MyFormType.makeHelpItem(indent, help_list, dummy, "Open Kbrd on Edit. When an open file is touched and a cursor placed, the keyboard will automatically open", false, null);
			}
		}
	}
}
