/*
 * Holds shared form types: form identifiers, event arguments for pointer, list and swipe events,
 * helpers that build event method names and queue form events, and an attribute record read from
 * XML nodes. It also converts between the app's own alignment enum and the Windows Forms
 * alignments. makeEventName builds a method name from a form id and control details.
 * callEventMethod then wraps that name, the form and the event details into a to-do item instead
 * of calling a handler directly. Attributes are read one node at a time, and only non-empty values
 * overwrite what the record already holds.
 */
using System;
using System.Drawing;
using System.Media;
using System.Timers;
using System.Windows.Forms;
using System.Xml;

using DebugStuff;
using static DebugStuff.Global;




namespace FenvaTra
{
	public partial class MyForms
		{

        /// <summary>
        /// Form identifiers. makeEventName turns one of these into a form name through getName
        /// before building an event method name.
        /// </summary>
        public enum eForms
			{
			none,
			all,
			top,

			eForm_About,
			eForm_BugReport,
			eForm_BugReport_sync,
			eForm_Chat,
			eForm_Monitor,
			eForm_Editor,
			eForm_Enter,
			eForm_Home,
			eForm_Picker,
			eForm_PickerRecents,
			eForm_Register,
			eForm_Settings,
			eForm_Signin,
			eForm_Profile,
			eForm_Test,
			eForm_Menu,
			eForm_Waiting,
			eForm_Message,
			eForm_Message_1,
			eForm_Register__Accts,
			}

		/// <summary>
		/// Carries either a pointer position or one integer that is a row, a column or a swipe
		/// direction, depending on type. Each constructor fills different fields and leaves the
		/// others at their defaults.
		/// </summary>
		public class MyEventArgs
		{
        public eEventType type;
        public MyPoint Location;                        // ... of the pointer
        public int ColumnNum;
        public int RowNum;
        public eDirection Direction;


        public enum eEventType
            {
            eListView_Row,
            eListView_Col,
            eButton,
            ePanel,
            eLabel,
            eTab
            }

        /// <summary>
        /// none is 0 and the directions follow in order from 1, so casting an int to this enum maps
        /// 0 to none, 1 to eLeft and 4 to eDown.
        /// </summary>
        public enum eDirection
            {
            none,
            eLeft,
            eRight,
            eUp,
            eDown
            }

        /// <summary>
        /// Pointer form: sets Location and leaves RowNum, ColumnNum and Direction at their
        /// defaults.
        /// </summary>
        public MyEventArgs (
				eEventType t,
				int x,
				int y
				)
		    {
            type = t;
            Location = new MyPoint (x, y);
		    }

        /// <summary>
        /// Stores r_c_d in the field that matches type. For example, (ePanel, 2) gives Direction
        /// eRight, and (eListView_Row, 5) gives RowNum 5. For button, label and tab types the value
        /// is dropped, and in every case Location stays null.
        /// </summary>
        public MyEventArgs (
            eEventType t,
            int r_c_d
            )
            {
            type = t;

            switch (type)
                {
                case eEventType.eListView_Row:
                    RowNum = r_c_d;
                    break;
                case eEventType.eListView_Col:
                    ColumnNum = r_c_d;
                    break;
                case eEventType.ePanel:
                    Direction = (eDirection) r_c_d;
                    break;
                }

            }

        /// <summary>
        /// Picks the format by whether Location was set, which tells the two constructors apart:
        /// pointer events print type and position, and the others print row, column and direction.
        /// </summary>
        public string ToString ()
            {
            if (Location != null)
                {
                return sprintf ("{0}  {1}",
                    type.ToString (),
                    Location.ToString ()
                    );
                }
            else
                {
                return sprintf ("{0}  row: {1}   col: {2}  dir: {3}",
                    type.ToString (),
                    RowNum,
                    ColumnNum,
                    Direction
                    );
                }
            }
        }

    public class MyEvent
        {
        //
        // ... service method
        //
        // ... used for synthesizing a method name
        //     for :: click   /   text change / focus 
        //

        public static string makeEventName (
            eForms which,
            string type,
            string the_event,
            string name)
            {
            // Stays null when getName yields a name that APP.isValid rejects, so callers get null
            // rather than a partly built string.
            string res = null;

            string my_form = getName (which);

            if (APP.isValid (my_form))
                res = sprintf (kMethod_Name_Format, my_form, type, the_event, name);

            return res;
            }

		/// <summary>
		/// Does not run the handler itself. It checks the name and the form, logs the event, and
		/// then queues an eFormEventMethod to-do carrying the name, the form, one integer and the
		/// sender.
		/// </summary>
		public static void callEventMethod (
			string indent,
			string methodToInvoke_str,
			object sender,
			MyEventArgs e,
			MyFormType myForm
			)
			{
            if (!APP.isValid (methodToInvoke_str))
				{
				MyDebug.DPrint (
					sprintf ("{0}clicked: invalid and unhandled method, do nothing and return",
						indent),
					false);

				return;
				}

			// Reached only with a valid name; a null form is logged and nothing is queued.
			if (myForm == null)
				{
				MyDebug.DPrint (
					sprintf ("{0}clicked: {1} with myForm is null, do nothing and return",
						indent,
						methodToInvoke_str
						),
					false);

				return;
				}

			MyDebug.DPrint_whereFrom (
				sprintf ("{0}clicked: {1}   {2}",
					indent,
					methodToInvoke_str,
					e.ToString ()),
				false);

			//
			// ... queue an event
			//
			if (sender is MyControl_Button)
				{
                // Button senders add extra data to the to-do: their instance number, menu item and
                // indent. The other two branches do not set these.
                APP.MyToDo todo = APP.addMyToDo (
                    indent,
                    APP.eToDo.eFormEventMethod,
                    methodToInvoke_str,
                    myForm,
                    e.RowNum,
                    sender);

                todo._myInt = ((MyControl_Button)sender).myInstNum;
                todo._myMenuItem = ((MyControl_Button)sender).myMenuItem;
                todo._myIndent = indent;
				}
			else if (methodToInvoke_str.Contains ("Swipe")
				&& methodToInvoke_str.Contains (kPanel_Name))
				{
				// Swipe events are identified by the method name containing both "Swipe" and the
				// panel name constant. They send the direction as the integer, so eDown arrives as
				// 4.
				APP.addMyToDo (
					indent,
					APP.eToDo.eFormEventMethod,
					methodToInvoke_str,
					myForm,
					(int)e.Direction,
					sender);
				}
			else
				{
				// All other senders pass RowNum. It is 0 unless the event args were built as a
				// list-row event.
				APP.addMyToDo (
					indent,
					APP.eToDo.eFormEventMethod,
					methodToInvoke_str,
					myForm,
					(int)e.RowNum,
                    sender);
				}
			}
        }

	/// <summary>
	/// Mutable record of a control's attributes. Strings default to empty and chk_box to false, so
	/// an attribute the XML never sets reads as empty rather than null.
	/// </summary>
	public class Forms_Attribute : object
		{
		public string type = "";
		public string name = "";
		public string xml = "";
		public string text = "";
		public bool chk_box = false;
		public string pw = "";
		public string img = "";

		//
		// ... word for each attribute
		//
		public static string str_type { get { return "type"; } }
		/// <summary>
		/// These are the attribute names looked up on each XML element. icon has a name here too,
		/// but it is stored through a property rather than a public field.
		/// </summary>
		public static string str_name { get { return "name"; } }
		public static string str_xml { get { return "xml"; } }
		public static string str_text { get { return "text"; } }
		public static string str_chk_box { get { return "chk_box"; } }
		public static string str_pw { get { return "pw"; } }
		public static string str_img { get { return "img"; } }
		public static string str_icon { get { return "icon"; } }

		public Forms_Attribute ()
			{
			}

		/// <summary>
		/// Copies all eight values, icon included; attr must not be null.
		/// </summary>
		public Forms_Attribute (
			Forms_Attribute attr
			)
			{
			type = attr.type;
			name = attr.name;
			xml = attr.xml;
			text = attr.text;
			chk_box = attr.chk_box;
			pw = attr.pw;
			img = attr.img;
			icon = attr.icon;
			}

		/// <summary>
		/// Fills attrib from the attributes of N, creating a new record when none is passed in.
		/// </summary>
		public static Forms_Attribute GetAttribs (
				string indent,
				XmlNode N,
				Forms_Attribute attrib = null
			)
			{
			// With no node, the passed record comes back untouched, which is null when none was
			// given.
			if (N == null)
				{
				return attrib;
				}
			try
				{
				// The node is re-parsed from its outer XML into a standalone element before its
				// attributes are read.
				XmlElement el = ML.Get_XmlDocElement (indent, N.OuterXml);

				if (attrib == null)
					{
					attrib = new Forms_Attribute ();
					}

				var type = el.GetAttribute (Forms_Attribute.str_type);
				var name = el.GetAttribute (Forms_Attribute.str_name);
				var xml = el.GetAttribute (Forms_Attribute.str_xml);
				var text = el.GetAttribute (Forms_Attribute.str_text);
				var chk_box = el.GetAttribute (Forms_Attribute.str_chk_box);
				var pw = el.GetAttribute (Forms_Attribute.str_pw);
				var img = el.GetAttribute (Forms_Attribute.str_img);
				var icon = el.GetAttribute (Forms_Attribute.str_icon);

				// XmlElement.GetAttribute returns an empty string for a missing attribute, so
				// valid skips both missing and empty values and the record keeps its earlier
				// value. Passing an existing attrib therefore lets a node override only the
				// attributes it sets.
				if (valid (type))
					attrib.type = type;
				if (valid (name))
					attrib.name = name;
				if (valid (xml))
					attrib.xml = xml;
				if (valid (text))
					attrib.text = text;
				// Convert.ToBoolean accepts "true" or "false" in any letter case; any other text
				// throws and lands in the catch.
				if (valid (chk_box))
					attrib.chk_box = Convert.ToBoolean (chk_box);
				if (valid (pw))
					attrib.pw = pw;
				if (valid (img))
					attrib.img = img;
				if (valid (icon))
					attrib.icon = icon;
				}
			catch (Exception ex)
				{
				// Any failure discards the record and returns null, even when an attrib was passed
				// in, so callers must check for null.
				DumpException_no_Assert (ex, "");
				return null;
				}

			return attrib;
			}

		public string icon
			{
			get
				{
				return __icon;
				}
			set
				{
				__icon = value;
				}
			}
		string __icon = "";

		static bool valid (bool b)
			{
			return b;
			}
		/// <summary>
		/// The only overload the reader above relies on: null and empty both count as absent.
		/// </summary>
		static bool valid (string s)
			{
			return s != null && s != "";
			}
		static bool valid (int i)
			{
			return i != 0;
			}

		/// <summary>
		/// Only the middle row has a horizontal text counterpart. Top and bottom values fall to
		/// Center, so TopLeft gives Center, not Left.
		/// </summary>
		public static HorizontalAlignment getTextAlignment (eAlign align)
			{
			switch (align)
				{
				case eAlign.MiddleCenter:
					return HorizontalAlignment.Center;
				case eAlign.MiddleLeft:
					return HorizontalAlignment.Left;
				case eAlign.MiddleRight:
					return HorizontalAlignment.Right;
				default:
					return HorizontalAlignment.Center;
				}
			}
		/// <summary>
		/// Maps all nine values one-to-one; the default branch is reached only for values outside
		/// the enum.
		/// </summary>
		public static ContentAlignment getContentAlignment (eAlign align)
			{
			switch (align)
				{
				case eAlign.BottomCenter:
					return ContentAlignment.BottomCenter;
				case eAlign.BottomLeft:
					return ContentAlignment.BottomLeft;
				case eAlign.BottomRight:
					return ContentAlignment.BottomRight;
				case eAlign.MiddleCenter:
					return ContentAlignment.MiddleCenter;
				case eAlign.MiddleLeft:
					return ContentAlignment.MiddleLeft;
				case eAlign.MiddleRight:
					return ContentAlignment.MiddleRight;
				case eAlign.TopCenter:
					return ContentAlignment.TopCenter;
				case eAlign.TopLeft:
					return ContentAlignment.TopLeft;
				case eAlign.TopRight:
					return ContentAlignment.TopRight;

				default:
					return ContentAlignment.MiddleCenter;
				}
			}

		/// <summary>
		/// Reverse of getTextAlignment, always landing on the middle row. A round trip from TopLeft
		/// therefore ends at MiddleCenter.
		/// </summary>
		public static eAlign getMyAlign (HorizontalAlignment align)
			{
			switch (align)
				{
				case HorizontalAlignment.Center:
					return eAlign.MiddleCenter;
				case HorizontalAlignment.Left:
					return eAlign.MiddleLeft;
				case HorizontalAlignment.Right:
					return eAlign.MiddleRight;
				default:
					return eAlign.MiddleCenter;
				}
			}

		/// <summary>
		/// Full reverse of getContentAlignment. Unlike the other conversions, its fallback is
		/// BottomCenter rather than a middle-centre value.
		/// </summary>
		public static eAlign getMyAlign (ContentAlignment align)
			{
			switch (align)
				{
				case ContentAlignment.BottomCenter:
					return eAlign.BottomCenter;
				case ContentAlignment.BottomLeft:
					return eAlign.BottomLeft;
				case ContentAlignment.BottomRight:
					return eAlign.BottomRight;

				case ContentAlignment.MiddleCenter:
					return eAlign.MiddleCenter;
				case ContentAlignment.MiddleLeft:
					return eAlign.MiddleLeft;
				case ContentAlignment.MiddleRight:
					return eAlign.MiddleRight;

				case ContentAlignment.TopCenter:
					return eAlign.TopCenter;
				case ContentAlignment.TopLeft:
					return eAlign.TopLeft;
				case ContentAlignment.TopRight:
					return eAlign.TopRight;

				default:
					return eAlign.BottomCenter;
				}
			}

		/// <summary>
		/// Same reduction as getTextAlignment but to eHorzAlign: only the middle row keeps its
		/// side, and all other values give Center.
		/// </summary>
		public static eHorzAlign getHorzAlignment (eAlign align)
			{
			switch (align)
				{
				case eAlign.MiddleCenter:
					return eHorzAlign.Center;
				case eAlign.MiddleLeft:
					return eHorzAlign.Left;
				case eAlign.MiddleRight:
					return eHorzAlign.Right;

				default:
					return eHorzAlign.Center;
				}
			}

		/// <summary>
		/// Ordered bottom, middle, top, with centre, left and right in each row, so the values run
		/// from 0 for BottomCenter to 8 for TopRight.
		/// </summary>
		public enum eAlign
			{
			BottomCenter,
			BottomLeft,
			BottomRight,

			MiddleCenter,
			MiddleLeft,
			MiddleRight,

			TopCenter,
			TopLeft,
			TopRight
			}
		}
	}
}
