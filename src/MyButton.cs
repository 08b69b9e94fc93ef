/*
 * A text field that acts as a clickable button. Each constructor passes the MyTextField base a
 * left-to-right horizontal stack with vertical centering, sets the button type bit, fixes a
 * minimum size from the rectangle and applies 5-by-0 margins. ButtonSet switches the children's
 * font color and the background between the active and normal colors and refreshes the button. The
 * static Button_* handlers take the touched object, find its owning button through Get_myButton
 * and return an eKeyBehavior. A button can hold one entity child node, which getEntity reads and
 * setEntity replaces.
 */
using System;
using DebugStuff;
using static FenvaTra.APP;
using static FenvaTra.Dynamics;
using static FenvaTra.MyBase;
using static DebugStuff.Global;
using System.Runtime.CompilerServices;
using static FenvaTra.SysConst;

namespace FenvaTra {
	public abstract class MyButton : MyTextField {

		/// <summary>
		/// A new MySize is built on every read, so each button that assigns it to myMargins gets
		/// its own 5-wide, 0-high margin object.
		/// </summary>
		public MySize kDefaultButtonMargin { get {
				return new MySize(5, 0); } }

		public bool Enabled = true;

		public MyButton(string indent,
									  string str,
									  string debug_name,
									  MyRectangle rect,
									  MyTouches act,
									  eHorzAlign justify = eHorzAlign.Center
									  ) : base(indent, debug_name, str,
												rect, true, act,
												eStkDir.Horz_LeftRight,
												justify, eVertAlign.Center) {

			myType.SetBit(bClassType.myButton);
			indent = indent + "MyButton: ";
			// With no rectangle the minimum falls back to 1x1, so Set_fixed_MinSize always gets a
			// size.
			MySize text_size = new MySize(1, 1);
			if(rect != null) {
				text_size = rect.ToSize();
			}
			Set_fixed_MinSize(indent, text_size);
			setBorderType(eBorderType.All, eBorderType.Mid, eBorderType.none, eBorderType.none);
			myMargins = kDefaultButtonMargin;
		}
		public MyButton(string indent,
					  MyXml xml,
					  string debug_name,
					  MyRectangle rect,
					  MyTouches act,
					  eHorzAlign justify) : base(indent, debug_name, xml,
												rect, true, act,
												eStkDir.Horz_LeftRight,
												justify, eVertAlign.Center) {

			myType.SetBit(bClassType.myButton);
			indent = indent + "MyButton: ";
			// Unlike the other two constructors, this overload does not check rect for null, so
			// callers must pass a rectangle.
			Set_fixed_MinSize(indent, rect.ToSize());
			myMargins = kDefaultButtonMargin;
		}

		public MyButton(string indent,
					  MyXml xml,
					  string debug_name,
					  MyRectangle rect,
					  MyTouches act) : base(indent, debug_name, xml,
												rect, true, act,
												eStkDir.Horz_LeftRight,
												eHorzAlign.Center, eVertAlign.Center) {

			myType.SetBit(bClassType.myButton);
			indent = indent + "MyButton: ";
			if(rect != null) {
				Set_fixed_MinSize(indent, rect.ToSize());
			}
			// Of the three constructors, only this one sets the default button background and sets
			// all four border types to none.
			_myBackgroundColor = kDef_Button_BackColor;
			setBorderType(eBorderType.none, eBorderType.none, eBorderType.none, eBorderType.none);
			myMargins = kDefaultButtonMargin;
		}

		/// <summary>
		/// Returns the entity only when the single child node exists and is an entity node;
		/// otherwise returns null.
		/// </summary>
		public ML.EntityPair getEntity() {
			MyNode child = GetChild_myNode();

			if(child != null && child.isEntity(null)) {
				return child.myEntity;
			}

			return null;
		}

		/// <summary>
		/// Replaces the entity child in place: it removes the old child, builds a node from the new
		/// entity's XML and adds it to the same list, then recomputes the single-child size. The
		/// debug name and visibility are updated even when there was no entity child.
		/// </summary>
		public void setEntity(string indent, ML.EntityPair newEnt) {
			MyNode child = GetChild_myNode();

			if(child != null && child.isEntity(null)) {
				// The list is saved before RemoveMe because the new child must go onto the list
				// the old one was on.
				MyLL_MyBase linking_list = child.List_Im_On;

				child.RemoveMe(indent, false);

				MyBase newChild = ML.MakeFromXml(indent, ML.mo(newEnt, ""));
				(newChild as MyNode).setMyEntity(indent, newEnt);
				linking_list.Add(newChild);

				if(this != null) {
					this.SetChildSingleNodeSize(indent);
				}
			}

			LB_NamedPtr = newEnt.getEntity();
			MySetIsVisible(indent, true);
		}

		private bool __ButtonSet;
		public bool ButtonSet {
			get { return __ButtonSet; }
			set {
				// Colors change only when the state actually flips, but the value is stored and
				// the button refreshed on every assignment.
				if(__ButtonSet != value) {
					if(value) {
						SetChildren_FontColor("ButtonSet: ", kDef_Button_Active_FontColor);
						_myBackgroundColor = kDef_Button_Active_BackColor;
					}
					else {
						SetChildren_FontColor("ButtonSet: ", kDef_Button_FontColor);
						_myBackgroundColor = kDef_Button_BackColor;
					}
				}
				__ButtonSet = value;
				RefreshMe("CheckBox: ", this);
			}
		}

		/// <summary>
		/// Each click inverts ButtonSet, so successive clicks alternate between the active and
		/// normal colors; the menus stay on.
		/// </summary>
		public static eKeyBehavior Button_Pressed(object o) {
			MyButton my_button = ((MyBase)o).Get_myButton();
			string str = sprintf("{0} clicked:  ", NamedPtr(my_button));
			my_button.ButtonSet = !my_button.ButtonSet;

			return eKeyBehavior.LeaveMenus_On;
		}
		public static eKeyBehavior Button_Down(object o) {
			MyButton my_button = ((MyBase)o).Get_myButton();
			MyDebug.DPrint(sprintf("{0}     button: {1}", NamedPtr_rect(o), NamedPtr_rect(my_button)));

			// When the touched object has no owning button, the handler only logs.
			if(my_button != null) {
				String str = my_button.savedOriginalName + ": ";
				Key_HighLight_TurnOn(str, my_button);
			}
			return eKeyBehavior.DoNothing;
		}

		public static eKeyBehavior Button_Ignore(object o) {
			MyButton my_button = ((MyBase)o).Get_myButton();
			MyDebug.DPrint(sprintf("{0}     button: {1}", NamedPtr_rect(o), NamedPtr_rect(my_button)));
			return eKeyBehavior.DoNothing;
		}

		public void Set_myBackgroundColor(string indent, MyColor color) { _myBackgroundColor = color; }
		public void Set_myBackgroundColor_2(string indent, MyColor color) { _myBackgroundColor_2 = color; }
		public void Set_myBorder(string indent, MyColor color, int width) {
			_myBorderColor = color;
			_myBorderLineWidth = width;
		}

		public void set_isPressed_On(string indent, string display_str) {
			MyDebug.DPrint(sprintf(indent));
			_myBackgroundColor = kDef_Button_Pressed_BackColor;

			SetMyString(indent, display_str, "");
			RefreshMe("setting color: ", this);
		}
		/// <summary>
		/// The display_str argument is not used here; the text is restored from originalXml and the
		/// normal background is set back.
		/// </summary>
		public void set_isPressed_Off(string indent, string display_str) {
			MyDebug.DPrint(sprintf(indent));
			_myBackgroundColor = kDef_Button_BackColor;

			SetMyString(indent, originalXml);
			RefreshMe("setting color: ", this);
		}

		/// <summary>
		/// Logs the rectangle before and after recomputing the fixed minimum size, so the effect of
		/// the recomputation shows in the debug output.
		/// </summary>
		public void Set_Button_fixed_MinSize(string indent) {
			MyDebug.DPrint(sprintf("{0}{1} ------- {2} ------------------------- ", indent, LB_NamedPtr, this.myRect_RO.ToString()));
			this.Set_fixed_MinSize(indent);
			MyDebug.DPrint(sprintf("{0}{1} ------- {2} ------------------------- ", indent, LB_NamedPtr, this.myRect_RO.ToString()));
		}

		public string helpTip;
		public string helpTipLong;
		public string helpTipImage;
		public void SetHelpTip(string tip, string tipLong = null) {
			helpTip = tip;
			helpTipLong = tipLong;
		}

		public override bool isEqualTo(string indent, MyBase n) {
			// The runtime types must match exactly, not just share a base class, before the
			// recursive comparison runs.
			if (this.GetType() != n.GetType()) return false;
			
			return this.isEqualTo_recurse(indent + "    ", n);
		}
	}
}
