/*
 * Builds and parses the XML strings the cloud layer exchanges, and supplies canned markup for
 * empty equation pages. Small wrapper methods nest content in one named element each, and the
 * getXml methods chain them to serialize account status, groups and group contacts. The matching
 * parsers read values by element name and by position, so the order in which fields are written
 * must match the order in which they are read back. The pair helpers pack two 32-bit ids into one
 * long. The unpacking helpers treat a zero high half as a group id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

using FenvaTra;
using DebugStuff;

namespace TMA_Cloud
{
	public partial class CloudML
	{
		/// <summary>
		/// Account state for one user, sent as one obj element. Its fields are written and read by
		/// position within each element kind.
		/// </summary>
		public class AccountStatus
		{
			public AccountStatus() {}
			public string UserName;
			public bool hasAccount;
			public bool upToDate;
			public DateTime ValidTill;
			public DateTime TrialEnds;
			public ErrReason.enumErr msgToUser;
			public int DaysLeft;
			public ePlanType Plan_Type;
			public int planAccts;
			public string GroupAccount;			

			/// <summary>
			/// Writes the three ints in the order DaysLeft, msgToUser, planAccts, and the misc
			/// values in the order ValidTill, TrialEnds, plan, group. fromXml assigns values by
			/// counting repeats of each tag, so reordering these lines would shift every field that
			/// follows.
			/// </summary>
			public string getXml()
			{
				string xml = "";
				
				xml += bool_(hasAccount);
				xml += bool_(upToDate);
				xml += int_(DaysLeft);
				xml += int_((int)msgToUser);
				xml += int_(planAccts);

				// Dates travel as raw tick counts, so the DateTimeKind is lost; fromXml rebuilds
				// them with new DateTime(ticks), which gives Kind Unspecified.
				xml += CloudML.misc(ValidTill.Ticks.ToString());
				xml += CloudML.misc(TrialEnds.Ticks.ToString());
				xml += CloudML.misc(Plan_Type.ToString());

				xml += misc(GroupAccount);

				xml = obj(xml);
				return xml;
			}
			
			/// <summary>
			/// Returns null when the XML does not parse, or when no name element passes
			/// APP.isValid. Otherwise fields missing from the XML keep the defaults below, such as
			/// MinValue dates and ePlanType.Unknown.
			/// </summary>
			public static AccountStatus fromXml(string indent, string xml)
			{
				AccountStatus acctStat = null;
				
				XmlElement xE = CloudML.Get_XmlDocElement(indent, xml);
				if (xE == null) return acctStat;

				// Positional counters: first_bool marks whether a bool was already seen, ii counts
				// int elements and ff counts misc elements, each in document order.
				bool first_bool = false;
				int ff = 0;
				int ii = 0;

				string UserName = "";
				bool hasAccount = false;
				bool upToDate   = false;
				DateTime ValidTill = DateTime.MinValue;
				DateTime TrialEnds = DateTime.MinValue;
				int DaysLeft = 0;
				int msgToUser = 0;
				int planAccts = 0;
				
				ePlanType Plan_Type = ePlanType.Unknown;

				string GroupAccount = "";

				if (xE != null)
				{
					foreach (XmlNode subnode in xE)
					{
						string ele = subnode.LocalName;

						switch (ele)
						{
						case Ele__name:
							UserName = subnode.InnerText;
							break;

						// The first bool goes to hasAccount. Every later bool overwrites upToDate,
						// so with three bools the third one wins.
						case Ele__bool:
							if (!first_bool)
							{
								hasAccount = MyConvert.ToBool(subnode.InnerText);
							}
							else
							{
								upToDate = MyConvert.ToBool(subnode.InnerText);
							}
							first_bool = true;
							break;

						case Ele__int:
							// Ints beyond the third are ignored. A value MyConvert cannot read
							// falls back to 0 through the second argument.
							switch(ii++)
							{
								case 0:
									DaysLeft = MyConvert.ToInt32(subnode.InnerText, 0);
									break;
								case 1:
									msgToUser = MyConvert.ToInt32(subnode.InnerText, 0);
									break;
								case 2:
									planAccts = MyConvert.ToInt32(subnode.InnerText, 0);
									break;
							}
							break;

						case Ele__misc:
							switch(ff++)
							{
								case 0:
									ValidTill = new DateTime(MyConvert.ToInt64(subnode.InnerText));
									break;

								case 1:
									TrialEnds = new DateTime(MyConvert.ToInt64(subnode.InnerText));
									break;

								// Only the four listed plan names are matched, by exact
								// case-sensitive text. Any other text leaves Plan_Type at Unknown.
								case 2:
									if (subnode.InnerText.Equals(ePlanType.Individual_Annual.ToString()))
									{
										Plan_Type = ePlanType.Individual_Annual;
									}
									if (subnode.InnerText.Equals(ePlanType.Individual_Monthly.ToString()))
									{
										Plan_Type = ePlanType.Individual_Monthly;
									}
									if (subnode.InnerText.Equals(ePlanType.Family_Monthly.ToString()))
									{
										Plan_Type = ePlanType.Family_Monthly;
									}
									if (subnode.InnerText.Equals(ePlanType.Family_Annual.ToString()))
									{
										Plan_Type = ePlanType.Family_Annual;
									}
									break;
									
								case 3:
									GroupAccount = subnode.InnerText;
									break;
							}
							break;
						}

					}					

				}

				// The object is built only after the whole element is read, so a failed name check
				// discards every other field parsed.
				if (APP.isValid(UserName))
				{
					acctStat = new AccountStatus();

					acctStat.UserName   = UserName;
					acctStat.hasAccount = hasAccount;
					acctStat.upToDate = upToDate;
					acctStat.DaysLeft = DaysLeft;
					acctStat.msgToUser = (ErrReason.enumErr)msgToUser;
					acctStat.planAccts = planAccts;

					acctStat.ValidTill = ValidTill;
					acctStat.TrialEnds = TrialEnds;

					acctStat.Plan_Type = Plan_Type;

					acctStat.GroupAccount = GroupAccount;
				}

				return acctStat;
			}

			/// <summary>
			/// Single-line debug dump. ToLocalTime treats the Unspecified dates produced by fromXml
			/// as UTC when it converts them.
			/// </summary>
			public override string ToString()
			{
				StringBuilder sb = new StringBuilder();

				sb.Append(string.Format("Account Status for: {0}    ", UserName));

				sb.Append(string.Format("   {0} ", hasAccount ? "hasAcct " : "        "));
				sb.Append(string.Format("   AutoRenew  {0} ", upToDate ? "On " : "Off"));

				sb.Append(string.Format("   ValidTill     {0} ", ValidTill.ToLocalTime().ToString()));

				sb.Append(string.Format("   TrialStarted  {0} ", TrialEnds.ToLocalTime().ToString()));

				sb.Append(string.Format("   DaysLeft      {0} ", DaysLeft));

				sb.Append(string.Format("   msgToUser     {0} ", msgToUser));

				sb.Append(string.Format("   Plan_Type     {0} ", Plan_Type));

				sb.Append(string.Format("   planAccts     {0} ", planAccts));

				sb.Append(string.Format("   GroupAccount  {0} ", GroupAccount));

				return sb.ToString();
			}
		}

		/// <summary>
		/// A whole project with one list holding one obj, and that obj wraps the first empty page.
		/// </summary>
		public static string kEmptyFile
		{
			get
			{ 
				return "<my_project><list><obj>" + kEmptyPage1 + "</obj></list></my_project>";			
			}
		}

		/// <summary>
		/// Column numbers 1 to 4 for the label, left side, balance sign and right side of an
		/// equation row. kEmptyPage1 stamps them into my_col attributes.
		/// </summary>
		public static int kLabel_myCol
		{
			get
			{
				return 1;
			}
		}
		public static int kLeft_myCol
		{
			get
			{
				return 2;
			}
		}
		public static int kBal_myCol
		{
			get
			{
				return 3;
			}
		}
		public static int kRight_myCol
		{
			get
			{
				return 4;
			}
		}
			
		/// <summary>
		/// A starter page with one section. It holds a comment row labelled A1, then an equation
		/// row labelled A2 with an empty box on the left, an equals token in the balance column and
		/// an empty box on the right.
		/// </summary>
		public static string kEmptyPage1
		{
			get
			{
				return  "<my_page>" +
						
						"<my_section>" +
						
						"<my_eqrow_cmt>" +
						
							"<my_eqlabel my_row=\"1\" my_col=\"1\">" + 
								"<mrow>" +
								"<mo>A</mo>" +
								"<mn>1</mn>" + 
								"</mrow>" + 
							"</my_eqlabel>"

							+   "<my_eq_cmt my_widthp=\"100\" " +
										 " my_stretch=\"True\" " +
										 "my_matched_h=\"True\" " +
										 "my_no_cursor_lt=\"True\" " + 
										 "my_no_cursor_rt=\"True\"" + 
								">"
						+		"<mo>" +
								"@@EmptyBox;" +
								"</mo>" + 
								"</my_eq_cmt>" +

						"</my_eqrow_cmt>" +

						
						" <my_eqrow " + MyAttrs.attr___my_newrow(true) + ">" +
										
						"<my_eqlabel my_row=\"1\" my_col=\"1\">" + 
						"<mrow>" +
						"<mo>A</mo>" +
						"<mn>2</mn>" + 
						"</mrow>" + 
						"</my_eqlabel>" +

						

	
						"<my_cell     " +  MyAttrs.attr___my_row(1) + MyAttrs.attr___my_col(kLeft_myCol)  +  ">" +
						"<mrow>" +
						"<mo>" +
						"@@EmptyBox;" +
						"</mo>" + 
						"</mrow>" +
						"</my_cell>" +

						"<my_cell     " +  MyAttrs.attr___my_row(1) + MyAttrs.attr___my_col(kBal_myCol)  +  ">" +
						"<mrow>" +
						"<mo>" +
						"@@equals;" +
						"</mo>" + 
						"</mrow>" +
						"</my_cell>" +

						"<my_cell     " +  MyAttrs.attr___my_row(1) + MyAttrs.attr___my_col(kRight_myCol)  +  ">" +
						"<mrow>" +
						"<mo>" +
						"@@EmptyBox;" +
						"</mo>" + 
						"</mrow>" +
						"</my_cell>" +
						

						
						"  </my_eqrow>" +

						
						"  </my_section>" + 
						"</my_page>";
			}
		}

		/// <summary>
		/// Unlike kEmptyPage1, this page is built from kEmptySec, so both of its rows carry the A1
		/// label from kEmptyLabel.
		/// </summary>
		public static string kEmptyPage
		{
			get
			{ 
				return "<my_page>" + kEmptySec + "</my_page>";
			}
		}

		/// <summary>
		/// Each argument must already be inner markup for its cell. This row gets no newrow
		/// attribute, unlike kEmptyRow.
		/// </summary>
		public static string build_EqRow(string label, string left, string bal, string right)
		{
			return " <my_eqrow>" +
						build_Label(label) +
						build_Left_Cell(left) +
						build_Balance_Cell(bal) +
						build_Right_Cell(right) +
					"</my_eqrow>";
		}

		/// <summary>
		/// The label markup is joined into the format text first, and only the comment fills the
		/// {0} slot.
		/// </summary>
		public static string build_EqRowCmt(string label, string cmt)
		{
			string format = " <my_eqrow_cmt>" +
						build_Label(label) +
						"<my_eq_cmt>{0}</my_eq_cmt>" +
					"</my_eqrow_cmt>";

			return Global.sprintf(format, cmt);
		}

		/// <summary>
		/// The cell builders below all fix my_row to 1 and take the column from MyEqRow, so a whole
		/// equation row sits on one logical row.
		/// </summary>
		public static string build_Label(string lbl)
		{
			string format = " <my_eqlabel " + MyAttrs.attr___my_row(1) + MyAttrs.attr___my_col(MyEqRow.kLabel_myCol) +
							">{0}</my_eqlabel>";

			return Global.sprintf(format, lbl);
		}

		public static string build_Left_Cell(string cell)
		{
			string format = " <my_cell    " + MyAttrs.attr___my_row(1) + MyAttrs.attr___my_col(MyEqRow.kLeft_myCol) +
							">{0}</my_cell>";

			return Global.sprintf(format, cell);
		}

		public static string build_Balance_Cell(string cell)
		{
			string format = " <my_cell    " + MyAttrs.attr___my_row(1) + MyAttrs.attr___my_col(MyEqRow.kBal_myCol) +
							">{0}</my_cell>";

			return Global.sprintf(format, cell);
		}
		
		public static string build_Right_Cell(string cell)
		{
			string format = " <my_cell    " + MyAttrs.attr___my_row(1) + MyAttrs.attr___my_col(MyEqRow.kRight_myCol) +
							">{0}</my_cell>";

			return Global.sprintf(format, cell);
		}

		public static string kEmptyLabel
		{
			get
			{ 
				return "<my_eqlabel my_row=\"1\" my_col=\"1\">" + 
						"<mrow>" +
							"<mo>A</mo>" +
							"<mn>1</mn>" + 
						"</mrow>" + 
					   "</my_eqlabel>";
			}
		}

		/// <summary>
		/// The balance cell that holds the equals token, as used in the middle column of kEmptyRow.
		/// </summary>
		public static string kDefaultBalance
		{
			get
			{ 
				string s = "<my_cell     " +  
					MyAttrs.attr___my_row(1) + 
					MyAttrs.attr___my_col(MyEqRow.kBal_myCol) +  ">" +
								"<mrow>" +
										"<mo>" + 
										"@@equals;" +
										"</mo>" + 
								"</mrow>" +
							"</my_cell>";

				return s;
			}
		}
		
		/// <summary>
		/// An empty equation row marked as a new row: the A1 label, empty boxes on the left and
		/// right, and the default equals balance.
		/// </summary>
		public static string kEmptyRow
		{
			get
			{ 
				return   " <my_eqrow " + MyAttrs.attr___my_newrow(true) + ">" +
				
							kEmptyLabel +

							"<my_cell     " +  MyAttrs.attr___my_row(1) + MyAttrs.attr___my_col(MyEqRow.kLeft_myCol)  +  ">" +
							kEmptyBoxStk +
							"</my_cell>" +

							CloudML.kDefaultBalance +

							"<my_cell     " +  MyAttrs.attr___my_row(1) + MyAttrs.attr___my_col(MyEqRow.kRight_myCol)  +  ">" +
							kEmptyBoxStk +
							"</my_cell>" +

						"  </my_eqrow>";
			}
		}

		public static string kTextNewLine
		{
			get
			{ 
				return "<mo>@@NewLine;</mo>";
			}
		}
		public static string kTextTab
		{
			get
			{ 
				return "<mo>@@Tab;</mo>";
			}
		}
		
		public static string kEmptyBoxStk
		{
			get
			{ 
				return "<mo>@@EmptyBox;</mo>";
			}
		}
			
		public static string kEmptyDashStk
		{
			get
			{ 
				return "<mo>@@Space;</mo>";
			}
		}
		
		/// <summary>
		/// A text field placed in the left column that holds only an empty-box token.
		/// </summary>
		public static string kEmptyCell2
		{
			get
			{ 
				return 	" <my_textfield " +  MyAttrs.attr___my_row(1) + MyAttrs.attr___my_col(MyEqRow.kLeft_myCol) +  ">" +
						kEmptyBoxStk +
						"</my_textfield>";
			}
		}

		public static string kEmptyCell4
		{
			get
			{ 
				return 	" <my_cell " +  MyAttrs.attr___my_row(1) + MyAttrs.attr___my_col(MyEqRow.kRight_myCol) +  ">" +
						kEmptyBoxStk +
						"</my_cell>";
			}
		}
		
		/// <summary>
		/// A drawing row labelled A1 with an empty my_drawing element. build_Drawing produces the
		/// same shape but inserts the caller's drawing markup instead.
		/// </summary>
		public static string kEmptyDrawing
		{
			get
			{ 
				return "<my_eqrow_drw>" + 
						
						kEmptyLabel + 
						"    <my_drawing>" + 
						
						"    </my_drawing>" + 
						
					   "  </my_eqrow_drw>";
			}
		}

				
		public static string build_Drawing(string drawing)
		{
			return "<my_eqrow_drw>" + 
						
						kEmptyLabel + 
						drawing + 
						
				   "  </my_eqrow_drw>";
		}

		public static string kEmptyCmt
		{
			get
			{ 
				return "<my_eq_cmt>" +
						kEmptyDashStk +
						"</my_eq_cmt>";
			}
		}

		public static string kEmptyCmtRow
		{
			get
			{ 
				return "<my_eqrow_cmt>" +
						kEmptyLabel +
						kEmptyCmt +
						"  </my_eqrow_cmt>";
			}
		}
		
		/// <summary>
		/// A section made of an empty comment row followed by an empty equation row. kEmptyPage
		/// builds on it.
		/// </summary>
		public static string kEmptySec
		{
			get
			{ 
				return "<my_section>" + kEmptyCmtRow + kEmptyRow + "  </my_section>";
			}
		}
		
		/// <summary>
		/// Each wrapper nests its argument in one named element through CreateXml_NestChk or
		/// CreateXml. The file, image, header, dir and misc wrappers use CreateXml; the others use
		/// CreateXml_NestChk.
		/// </summary>
		public static string cloud(string inner, string attribs = "")
		{
			return CreateXml_NestChk(inner, Ele__cloud, attribs);
		}
		public static string content(string inner)
		{
			return CreateXml_NestChk(inner, Ele__content, "");
		}
		public static string fileSys(string inner, string attribs = "")
		{
			return CreateXml_NestChk(inner, Ele__fileSys, attribs);
		}
		public static string my_group(string inner)
		{
			return CreateXml_NestChk(inner, Ele__my_group, "");
		}
		
		public static string file(string inner, string attribs = "")
		{
			return CreateXml(inner, Ele__file, attribs);
		}
		public static string image(string inner, string attribs = "")
		{
			return CreateXml(inner, Ele__image, attribs);
		}

		public static string file_header(string inner, string attribs = "")
		{
			return CreateXml(inner, Ele__file_header, attribs);
		}
		public static string dir(string inner, string attribs = "")
		{
			return CreateXml(inner, Ele__dir, attribs);
		}

		public static string owner(string inner)
		{
			return CreateXml_NestChk(inner, Ele__owner, "");
		}
		
		public static string name(string inner)
		{
			return CreateXml_NestChk(inner, Ele__name, "");
		}
		
		public static string list(string inner, string attribs = "")
		{
			return CreateXml_NestChk(inner, Ele__list, attribs);
		}
		
		public static string eq_list(string inner, string attribs = "")
		{
			return CreateXml_NestChk(inner, Ele__eq_list, attribs);
		}
		
		public static string obj(string inner)
		{
			return CreateXml_NestChk(inner, Ele__obj, "");
		}
		
		public static string bool_(bool i)
		{
			return CreateXml_NestChk(i.ToString(), Ele__bool, "");
		}
		
		public static string int_(int i)
		{
			return CreateXml_NestChk(i.ToString(), Ele__int, "");
		}
		public static string int1_(int i)
		{
			return CreateXml_NestChk(i.ToString(), Ele__int1, "");
		}
		
		/// <summary>
		/// Writes a uint under the same int tag as int_, so readers such as parseMyGroup take it
		/// back from an int element.
		/// </summary>
		public static string uint_(uint i)
		{
			return CreateXml_NestChk(i.ToString(), Ele__int, "");
		}
		public static string long_(long i)
		{
			return CreateXml_NestChk(i.ToString(), Ele__long, "");
		}

		public static string time(string inner)
		{
			return CreateXml_NestChk(inner, Ele__time, "");
		}
		public static string from(string inner)
		{
			return CreateXml_NestChk(inner, Ele__from, "");
		}

		public static string msg_xml(string inner)
		{
			return CreateXml_NestChk(inner, Ele__msg_xml, "");
		}
		public static string msg_filename(string inner)
		{
			return CreateXml_NestChk(inner, Ele__msg_filename, "");
		}
		public static string msg(string inner)
		{
			return CreateXml_NestChk(inner, Ele__msg, "");
		}

		public static string misc(string inner)
		{
			return CreateXml(inner, Ele__misc, "");
		}
		public static string misc1(string inner)
		{
			return CreateXml(inner, Ele__misc1, "");
		}
		public static string misc2(string inner)
		{
			return CreateXml(inner, Ele__misc2, "");
		}

		public static string thread(string inner)
		{
			return CreateXml_NestChk(inner, Ele__thread, "");
		}		

		public static string pdf(string inner)
		{
			return CreateXml_NestChk(inner, Ele__pdf, "");
		}
		
		public static string page(string inner)
		{
			return CreateXml_NestChk(inner, Ele__page, "");
		}		

		public static string serialized_binary(string inner)
		{
			return CreateXml_NestChk(inner, Ele__serialized_binary, "");
		}		

		/// <summary>
		/// Wraps the text between the CDATA start and end markers as given, without escaping its
		/// contents.
		/// </summary>
		public static string cdata(string inner)
		{
			return Ele__cdata_start + inner + Ele__cdata_end;
		}		

		/// <summary>
		/// Rounds to two decimals under the current culture, so 3.14159f becomes "3.14", and the
		/// decimal separator follows that culture.
		/// </summary>
		public static string float_(float i)
		{
			string s = i.ToString("0.00");

			return CreateXml_NestChk(s, Ele__float, "");
		}

		public static string insertAt(int i)
		{
			return CreateXml_NestChk(i.ToString(), Ele__insertAt, "");
		}
		public static string removeFrom(int i)
		{
			return CreateXml_NestChk(i.ToString(), Ele__removeFrom, "");
		}
		public static string replaceFrom(int i)
		{
			return CreateXml_NestChk(i.ToString(), Ele__replaceFrom, "");
		}

		/// <summary>
		/// Strips the outer element only when the input starts with "&lt;" plus the given name. It
		/// cuts through the first '&gt;' and from the last closing tag to the end. For example,
		/// "&lt;obj a='1'&gt;&lt;x/&gt;&lt;/obj&gt;" with "obj" gives "&lt;x/&gt;". Any other input
		/// comes back unchanged.
		/// </summary>
		public static string StripElementOuter(string indent, string inXml, string elementToRemove)
		{
			string xml = inXml;
			
			string elementStart = "<" + elementToRemove;
			string elementEnd = "</" + elementToRemove + ">";
			
			int i = inXml.IndexOf(elementStart);
			int endOf = inXml.IndexOf(">");
			
			if (i == 0)
			{
				xml = inXml.Remove(i, endOf + 1);
				i = xml.LastIndexOf(elementEnd);
				if (i >= 0)
				{
					xml = xml.Remove(i);
				}
			}
			
			return xml;
		}

		#region __LIST

		/// <summary>
		/// Wraps each string in obj and all of them in one list. A null list still yields an empty
		/// list element.
		/// </summary>
		public static string GetXmlStringFromList(string indent, MyLinkedList<string> list)
		{
			string xml = "";

			if (list != null)
			{
				foreach (var j in list)
				{
					xml += CloudML.obj(j);
				}
			}
			xml = CloudML.list(xml);

			return xml;
		}

		public static MyLinkedList<string> ParseListOfXmlStrings(string indent, string list_xml)
		{
			return ParseList(indent, list_xml, false);
		}

		public static MyLinkedList<string> ParseListOfStrings(string indent, string list_xml)
		{
			return ParseList(indent, list_xml, true);
		}
		
		/// <summary>
		/// Always returns a list, possibly empty: for invalid input, a non-list root or no obj
		/// children. With getStrs true each obj yields its text; with false, its inner markup
		/// passed through fixXml. Non-obj children are logged and skipped.
		/// </summary>
		private static MyLinkedList<string> ParseList(string indent, string list_xml, bool getStrs)
		{
			MyLinkedList<string> list = new MyLinkedList<string>("");

			if (APP.isValid(list_xml))
			{
				XmlElement xE = CloudML.Get_XmlDocElement(indent, list_xml);
				if (xE != null)
				{
					if (xE.LocalName != CloudML.Ele__list)
					{
						// Repeats the same message 20 times so the problem stands out in the debug
						// output, and then gives up with the empty list.
						for (int rry = 0; rry < 20; rry++)
						{
							MyDebug.DPrint(Global.sprintf("{0}must have <list> element here   got {1}         list_xml: '{2}'", indent, xE.LocalName, list_xml));
						}
						return list;
					}
					else
					{
						foreach (XmlNode subnode in xE)
						{
							if (subnode.LocalName.Equals(Ele__obj))
							{
								if (getStrs)
								{
									list.Add(subnode.InnerText);
								}
								else
								{
									list.Add(fixXml(subnode.InnerXml));
								}
							}
							else
							{
								for (int rry = 0; rry < 20; rry++)
								{
									MyDebug.DPrint(Global.sprintf("{0}Unexpected XML:   only expect a 'Ele__obj' here       list_xml: '{1}'", indent, list_xml));
								}
							}
						}
					}
				}
			}
			return list;
		}		

		/// <summary>
		/// Returns null when the string fails APP.isValid, while the element overload below returns
		/// an empty list for a null element.
		/// </summary>
		public static MyArrayList<int> ParseList_int_objs(string indent, string list_xml)
		{
			MyArrayList<int> list = null;

			if (APP.isValid(list_xml))
			{
				XmlElement xE = CloudML.Get_XmlDocElement(indent, list_xml);
				list  = ParseList_int_objs(indent, xE);
			}
			return list;
		}		
		
		public static MyArrayList<int> ParseList_int_objs(string indent, XmlElement xE)
		{
			MyArrayList<int> list = new MyArrayList<int>();

			if (xE != null)
			{
				if (xE.LocalName != CloudML.Ele__list)
				{
					for (int rry = 0; rry < 20; rry++)
					{
						MyDebug.DPrint(Global.sprintf("{0}must have <list> element here   got {1}         list_xml: '{2}'", indent, xE.LocalName, xE.OuterXml));
					}
					return list;
				}
				else
				{
					foreach (XmlNode subnode in xE)
					{
						if (subnode.LocalName.Equals(Ele__obj))
						{
							// Convert.ToInt32 throws a FormatException when an obj's text is not a
							// whole number, which ends the whole parse.
							int ii = Convert.ToInt32(subnode.InnerText);
							list.Add(ii);
						}
						else
						{
							for (int rry = 0; rry < 20; rry++)
							{
								MyDebug.DPrint(Global.sprintf("{0}Unexpected XML:   only expect a 'Ele__obj' here       got: '{1}'", indent, subnode.LocalName));
							}
						}
					}
				}
			}
			return list;
		}
		
		public static MyLinkedList<string> ParseList_objs(string indent, string list_xml)
		{
			MyLinkedList<string> list = null;
			
			if (APP.isValid(list_xml))
			{
				XmlElement xE = CloudML.Get_XmlDocElement(indent, list_xml);
				list = ParseList_objs(indent, xE);
			}
			return list;
		}		

		/// <summary>
		/// Keeps each obj's OuterXml, wrapper included, which is the form parseMyGroup receives
		/// from parseGroupId_List.
		/// </summary>
		public static MyLinkedList<string> ParseList_objs(string indent, XmlElement xE)
		{
			MyLinkedList<string> list = new MyLinkedList<string>("");

			if (xE != null)
			{
				if (xE.LocalName != CloudML.Ele__list)
				{
					for (int rry = 0; rry < 20; rry++)
					{
						MyDebug.DPrint(Global.sprintf("{0}must have <list> element here   got {1}         list_xml: '{2}'", indent, xE.LocalName, xE.OuterXml));
					}
					return list;
				}
				else
				{
					foreach (XmlNode subnode in xE)
					{
						if (subnode.LocalName.Equals(Ele__obj))
						{
							list.Add(subnode.OuterXml);
						}
						else
						{
							for (int rry = 0; rry < 20; rry++)
							{
								MyDebug.DPrint(Global.sprintf("{0}Unexpected XML:   only expect a 'Ele__obj' here       got: '{1}'", indent, subnode.LocalName));
							}
						}
					}
				}
			}
			return list;
		}
		#endregion
			
		//	Groups
		public static MyLinkedList<MyGroup> parseGroupId_List(string indent, string xml)
		{
			MyLinkedList<MyGroup> list = new MyLinkedList<MyGroup>("");

			XmlElement xE = Get_XmlDocElement(indent, new MyXml(xml));
			if (xE == null) return null;

			if (xE.LocalName != CloudML.Ele__list)
			{
                MyDebug.DPrint(Global.sprintf("expected '{0}' here, got: '{1}'", CloudML.Ele__list, xE.LocalName));
				return null;
			}
			
			foreach (XmlNode subNode in xE.ChildNodes)
			{
				MyDebug.DoAssert(subNode.LocalName == CloudML.Ele__obj, "can only have 'obj' elements on a 'list',  got: " + subNode.LocalName);
					
				MyGroup grp = parseMyGroup(indent, subNode.OuterXml);
				
				list.AddSort(grp, (a, b) => MyGroup.CompareOn_Name(a, b), 0);
			}
			return list;
		}

		/// <summary>
		/// Reads the root's direct children by tag. A repeated tag overwrites the earlier value,
		/// and missing tags leave an empty name, id 0 and canEdit false. Convert.ToUInt32 and
		/// Convert.ToBoolean throw on text they cannot parse.
		/// </summary>
		private static MyGroup parseMyGroup(string indent, string xml)
		{
			XmlElement xE = Get_XmlDocElement(indent, new MyXml(xml));
			if (xE == null) return null;

			string _group = "";			
			uint _id = 0;
			string _owner = "";
			bool _canEdit = false;

			foreach (XmlNode subnode in xE.ChildNodes)
			{
				switch (subnode.LocalName)
				{
				case Ele__name:
					_group = subnode.InnerText;
				break;

				case Ele__int:
					_id = Convert.ToUInt32(subnode.InnerText);
				break;

				case Ele__bool:
					_canEdit = Convert.ToBoolean(subnode.InnerText);
				break;

				case Ele__owner:
					_owner = subnode.InnerText;
				break;
				}
			}

			MyGroup grp = new MyGroup(_group, _id, _owner, _canEdit);
			return grp;
		}

		public static long getID_pair(int id_1, int id_2)
		{
			return getID_pair((uint)id_1, (uint)id_2);
		}

		/// <summary>
		/// Packs the smaller id into the high 32 bits and the larger into the low 32 bits, so
		/// argument order does not matter. For example, ids 7 and 3 give (3 &lt;&lt; 32) | 7 =
		/// 0x0000000300000007, and ids 3 and 7 give the same value.
		/// </summary>
		public static long getID_pair(uint id_1, uint id_2)
		{
			long pair = 0;

			if (id_1 > id_2)
			{
				pair = ((long)id_2 << 32) | id_1;
			}
			else
			{
				pair = ((long)id_1 << 32) | id_2;
			}
			return pair;
		}

		public static long getID_pair(int id_1, Group group)
		{
			return getID_pair((uint)id_1, group);
		}

		/// <summary>
		/// The first id is not used. The pair is built from 0 and group.id, so 0 lands in the high
		/// half, and that zero high half is what IDs_fromPair uses to rebuild a Group.
		/// </summary>
		public static long getID_pair(uint id_1, Group group)
		{
			return getID_pair(0u, group.id);
		}

		public static void IDs_fromPair(long i64, out int id_hi, out uint id_lo)
		{
			uint hi;
			uint lo;
			Group group;

			IDs_fromPair(i64, out hi, out lo, out group);
			id_hi = (int)hi;
			id_lo = lo;
		}

		public static void IDs_fromPair(long i64, out int id_hi, out int id_lo, out Group group)
		{
			uint hi;
			uint lo;

			IDs_fromPair(i64, out hi, out lo, out group);
			id_hi = (int)hi;
			id_lo = (int)lo;
		}

		/// <summary>
		/// Splits the long back into halves: the arithmetic shift is cut to the low 32 bits, and
		/// the mask keeps the low word. For example, 0x0000000300000007 gives hi 3 and lo 7, with
		/// no group. A value from the group overload has hi 0, so group becomes new Group(lo).
		/// </summary>
		public static void IDs_fromPair(long i64, out uint id_hi, out uint id_lo, out Group group)
		{
			group = null;

			id_hi = (uint)(i64 >> 32);
			id_lo = (uint)(i64 & 0xFFFFFFFFL);

			if (id_hi == 0)
			{
				group = new Group(id_lo);
			}
		}


		/// <summary>
		/// Group entry holding the directory name, numeric id, owner and edit right. The list
		/// parsers sort these by directory name.
		/// </summary>
		public class MyGroup
		{
			public string __dirName;
			public uint id;
			public string owner;
			public bool canEdit;

			public MyGroup() {}
			
			public MyGroup(string _group, uint _id, string _owner, bool _canEdit) 
			{
				this.dirName = _group;
				this.id = _id;
				this.owner = _owner;
				this.canEdit = _canEdit;
			}

			public MyGroup(MyGroup grp)
			{
				this.dirName = grp.dirName;
				this.id = grp.id;
				this.owner = grp.owner;
				this.canEdit = grp.canEdit;
			}

            public string getDirName()
            {
                return dirName;
            }
                            
			public string dirName
			{
				get { return __dirName; }
				set { __dirName = value; }
			}

			
			public string ToString()
			{
				return Global.sprintf("id: {0}    dirName: {1}   owner: {2}   canEdit: {3} ", id, this.dirName, owner, canEdit);
			}
			
			/// <summary>
			/// Uses culture-sensitive string.CompareTo on dirName, and throws if the first entry's
			/// dirName is null.
			/// </summary>
			public static int CompareOn_Name(object n1, object n2) 
			{
				MyGroup m1 = (MyGroup)n1;
				MyGroup m2 = (MyGroup)n2;
				
				int c = m1.dirName.CompareTo(m2.dirName);
				return c;
			}			

			/// <summary>
			/// The incoming xml argument is overwritten rather than appended to. The result is one
			/// my_group element holding name, id under the int tag, canEdit and owner.
			/// </summary>
			public string getXml(string indent, string xml)
			{
				xml  = CloudML.my_group(name(dirName) +
									    uint_(id) +
											 bool_(canEdit) +
											 owner(owner));
				return xml;
			}

			/// <summary>
			/// Returns null for input that fails APP.isValid. The current instance is not read, so
			/// the result is always a new object.
			/// </summary>
			public MyGroup myGroup_fromXml(string indent, string xml)
			{
				if (APP.isValid(xml) == false) return null;

				MyGroup myGroup = parseMyGroup(indent, xml);

				return myGroup;
			}
		}

		public partial class MyGroupContact
		{
			public long _groupID;
			public string _user_name;
			public uint _user_id;
		
			public string _group_name;

			public string _nickname;
			public bool _can_edit;

			public string _image_data_str;


			public object _image;


			/// <summary>
			/// The image is decoded only when image_data_str passes APP.isValid; otherwise _image
			/// stays null while the raw string is still kept.
			/// </summary>
			public MyGroupContact(long groupdID,   string user_name, uint user_id,   string nickname, bool can_edit,   string image_data_str,   string group_name = "")
			{
				this._groupID = groupdID;

				this._user_name = user_name;
				this._user_id = user_id;
				this._group_name = group_name;
				
				this._nickname = nickname;
				this._can_edit = can_edit;

				this._image_data_str = image_data_str;
				this._image = null;
				if (APP.isValid(image_data_str))
				{
					this._image = FileIO.getImageFrom(image_data_str);
				}
				
			}

			/// <summary>
			/// Returns two spaces and the nickname in parentheses, so "ace" becomes "  (ace)". It
			/// returns an empty string when there is no valid nickname, so callers can append the
			/// result without checking.
			/// </summary>
			public string getDisplayNickname() 
			{
				if (APP.isValid(_nickname))
				{
					return "  (" + this._nickname + ')';
				}
				return "";
			}

			public static int CompareOn_Name(object n1, object n2) 
			{
				MyGroupContact m1 = (MyGroupContact)n1;
				MyGroupContact m2 = (MyGroupContact)n2;
				
				int c = m1._user_name.CompareTo(m2._user_name);
				return c;
			}
			/// <summary>
			/// Sorts contacts who can edit before those who cannot, and then by user name within
			/// each group. So an editor named "zed" sorts before a non-editor named "amy".
			/// </summary>
			public static int CompareOn_Edit_Name(object n1, object n2) 
			{
				MyGroupContact m1 = (MyGroupContact)n1;
				MyGroupContact m2 = (MyGroupContact)n2;

				if (m1._can_edit  &&  (m2._can_edit == false))
					return -1;

				if (m2._can_edit  &&  (m1._can_edit == false))
					return 1;

				int c = m1._user_name.CompareTo(m2._user_name);

				return c;
			}

			/// <summary>
			/// Emits fields in the order groupID, user name, user id, edit flag, group name,
			/// nickname, image data, with no outer wrapper, so a reader must consume them in this
			/// order. The user id goes under the int tag through uint_.
			/// </summary>
			public string getXml()
			{
				string xml = "";
			
				xml += long_(_groupID);

				xml += name(_user_name);
				xml += uint_(_user_id);

				xml += bool_(_can_edit);
				xml += misc(_group_name);
				xml += misc1(_nickname);
				xml += image(_image_data_str);

				return xml;
			}

			/// <summary>
			/// Returns true unconditionally and takes no input.
			/// </summary>
			public static bool ThumbnailCallback()
			{
				return true;
			}
	    }  	    
    }
}
