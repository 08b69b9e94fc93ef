/*
 * Holds the shared static state of MyForms (an instance counter, alignment attribute strings, form
 * text fields), a small message list, and a list view control that draws its rows through a bitmap
 * child. A list view is built from a logical descriptor and registered by name. LoadListData then
 * fills a vertical view stack with row stacks, attaches that stack to a bitmap child (reusing one
 * if present), scrolls to the top and lays it out. On mouse-up, getRowAt finds the row under the
 * point using the stack's scroll offset. The touch then goes to a row's diag button, the
 * single-press handler, the double-click callback or a click event, and the list refreshes.
 * Objects for the rows are kept in a separate object list and read back by row index.
 */
using DebugStuff;
using System;
using System.Linq;
using System.Numerics;
using System.Windows.Forms;
using TMA_Cloud;
using static TMA_Cloud.CloudML;

namespace FenvaTra
{
  //
  // Class(es) to support the Form Method based approach to support multiple UI environments (WIN, ANDR, etc.)
  //

  public partial class MyForms
  {

		public static int ___MouseDownCnt = 0;

		//
		//Fields & Properties Methods & Functions
		//
		public static int ControlInstNum = 1;

		//
		//  Names Colors for UI
		//
		static private MyLinkedList<nameColorPairs> assignedIconList = new MyLinkedList<nameColorPairs>("");
		static int nextColor_A = 0;
		static int nextColor_B = 1;
		static int nextColor_C = 2;
		static int nextColor_D = 3;
		static int nextColor_E = 4;
		static int nextColor_F = 5;
		static int nextColor_G = 0;
		static int nextColor_H = 1;
		static int nextColor_I = 2;
		static int nextColor_J = 3;
		static int nextColor_K = 4;
		static int nextColor_L = 5;
		static int nextColor_M = 0;
		static int nextColor_N = 1;
		static int nextColor_O = 2;
		static int nextColor_P = 3;
		static int nextColor_Q = 4;
		static int nextColor_R = 5;
		static int nextColor_S = 0;
		static int nextColor_T = 1;
		static int nextColor_U = 2;
		static int nextColor_V = 3;
		static int nextColor_W = 4;
		static int nextColor_X = 5;
		static int nextColor_Y = 0;
		static int nextColor_Z = 1;

		/// <summary>
		/// The key name comes from kCmdCtrl, so the text names whatever command key that constant
		/// holds.
		/// </summary>
		public static string kTT_UserName2 = "User Names can be entered either one at a time, or pasted using " + kCmdCtrl + "-V. more than one can be entered as space delimited list of names. Ex. Copy from Excel and Paste here will work.";
		/// <summary>
		/// These attribute strings are computed once, when the type is first initialized, by the
		/// MyAttrs helpers with an empty second argument.
		/// </summary>
		public static string left = MyAttrs.attr___my_justify(eHorzAlign.Left, "");
		public static string center = MyAttrs.attr___my_justify(eHorzAlign.Center, "");
		public static string right = MyAttrs.attr___my_justify(eHorzAlign.Right, "");
		public static string vert = MyAttrs.attr___my_stk_vert(true, "");
		public static string match = MyAttrs.attr___my_matched_w(true, "");
		public static string stretch_h = MyAttrs.attr___my_stretch_h(true, "");
		public static bool debug_instance_list = false;
		static int autoSigninCnt = 1;
		static private MyArrayList<MyFormType> ___Form_CurrentStack = new MyArrayList<MyFormType>();
		static bool debug_ControlAtPt = false;
		public static MyPoint Forms_Pt = new MyPoint();
		static long ToolTipOn_At = 0L;
		public static string testFormatXML = "";
		public static string Form1_str = "";
		public static string Form_About_str = "";
		public static string Form_Signin_str = "";
		public static string Form_Profile_str = "";
		public static string Form_Test_str = "";
		public static string Form_NewAcct_str = "";
		public static string Form_Settings_str = "";
		public static string Form_PassReset_str = "";
		public static string Form_Common_str = "";
		public static string Form_Contacts_str = "";
		public static string Form_Chat_str = "";
		public static string Form_Home_str = "";
		public static string Form_Video_str = "";
		public static string Form_Menu_str = "";
		public static string Form_Picker_str = "";
		public static string Form_BugReport_str = "";
		public static string Form_BugReportList_str = "";
		public static string Form_Message_str = "";
		public static string Form_Message_1_str = "";
		public static string Form_Waiting_str = "";
		public static string Form_Enter_str = "";
		public static string Form_Admin1_str = "";
		public static string Form_AdminProg_str = "";
		public static string Form_DBA_str = "";
		public static string Form_Admin_str = "";
		public static string Form_Register_str = "";
		public static string Form_Editor_str = "";


		//new:  for messaging, i.e. list over multiple lines
		public class MyErrorMsgs
		{
			/// <summary>
			/// Messages keep insertion order. Every constructor adds a message only if it passes
			/// isValid, so entries failing that check are never stored.
			/// </summary>
			public MyArrayList<string> myMsgs;
			/// <summary>
			/// Puts _msg0 first and then copies the valid messages of _msgs after it. A null _msgs
			/// yields at most the single message.
			/// </summary>
			public MyErrorMsgs(string _msg0, MyErrorMsgs _msgs)
			{
				myMsgs = new MyArrayList<string>();
				if (_msg0.isValid()) myMsgs.Add(_msg0);
				if (_msgs != null)
				{
					if (_msgs.myMsgs.Count > 0)
					{
						foreach (string msg in _msgs.myMsgs) if (msg.isValid()) myMsgs.Add(msg);
					}
				}
			}
			/// <summary>
			/// The mirror of the constructor above: it copies _msgs first and then appends
			/// _msg_last. For example, (["a","b"], "c") gives ["a","b","c"].
			/// </summary>
			public MyErrorMsgs(MyErrorMsgs _msgs, string _msg_last)
			{
				myMsgs = new MyArrayList<string>();
				if (_msgs != null)
				{
					foreach (string msg in _msgs.myMsgs) if (msg.isValid()) myMsgs.Add(msg);
				}
				if (_msg_last.isValid()) myMsgs.Add(_msg_last);
			}
			/// <summary>
			/// Takes up to four messages in argument order. Any argument, including one left at its
			/// default, is stored only if it passes isValid.
			/// </summary>
			public MyErrorMsgs(string _msg0 = "", string _msg1 = "", string _msg2 = "", string _msg3 = "")
			{
				myMsgs = new MyArrayList<string>();
				if (_msg0.isValid()) myMsgs.Add(_msg0);
				if (_msg1.isValid()) myMsgs.Add(_msg1);
				if (_msg2.isValid()) myMsgs.Add(_msg2);
				if (_msg3.isValid()) myMsgs.Add(_msg3);
			}
			public string[] ToArray()
			{
				return myMsgs.ToArray();
			}
			/// <summary>
			/// Puts a space before each valid message, so ["a","b"] gives " a b" with a leading
			/// space. The result is "" when myMsgs fails isValid(1).
			/// </summary>
			public string ToString()
			{
				string retVal = "";
				if (myMsgs.isValid(1)) foreach (var s in myMsgs) if (s.isValid()) retVal += " " + s;
				return retVal;
			}
		}

		//
		//
		// ListView Controls  --  ListView_Logical -> ListView
		//
		//

		public class MyControl_ListView_Logical
		{//used in Partial-Parent
			public eForms which;
			public Forms_Attribute attr;
			public MyFormType theForm;
			/// <summary>
			/// Only records the three values. The list view constructor reads them back to set its
			/// form kind, attributes and owning form.
			/// </summary>
			public MyControl_ListView_Logical(string indent, eForms _which, Forms_Attribute _attr, MyFormType _theForm)
			{
				which = _which;
				attr = _attr;
				theForm = _theForm;
			}
		}

		public partial class MyControl_ListView : MyControl_Panel
		{
			/// <summary>
			/// The down point and List_Org_Y are cleared (null and -1) at the end of each handled
			/// mouse-up.
			/// </summary>
			private MyPoint List_OrgPtDown { get; set; } = null;
			public int List_DownOnRow = -1;
			public bool List_Panning{ get; set; } = false;
			private int List_Org_Y;
			public bool wasSwiped = false;
			public bool highlightSelectedRow = true;
			public bool doScrollToTop_Once = true;  //prevents continuous reset to top after ScrollToTop is called from a callback.
			private get_set<int> this___List_SelectedRow;
			/// <summary>
			/// Created lazily. The first access builds the holder and stores -1 with a null owner,
			/// so List_SelectedRow reads -1 until setList_SelectedRow is called.
			/// </summary>
			private get_set<int> ___List_SelectedRow
			{
				get
				{
					if (this___List_SelectedRow == null)
					{
						this___List_SelectedRow = new get_set<int>();
						___List_SelectedRow.set_w_this("", -1, null);
					}
					return this___List_SelectedRow;
				}
			}
			public int List_SelectedRow { get { return ___List_SelectedRow.get; }}
			/// <summary>
			/// Stores the row through set_w_this with this list as owner, then runs doOnSelected,
			/// and returns whatever set_w_this returned.
			/// </summary>
			public int setList_SelectedRow(string indent, int t)
			{
				var retVal = ___List_SelectedRow.set_w_this(indent, t, this);
				this.doOnSelected(t);
				return retVal;
			}
			public int mySelectedRowNum = 0;

			/// <summary>
			/// Negative rows, such as the initial -1, are not forwarded. Any other row goes to the
			/// owning form's doOnSelected together with this list.
			/// </summary>
			public void doOnSelected(int row){
				if (row >= 0)
				{
					var wc1 = "Process-OnSelected:";
					myForm.doOnSelected(wc1, this, row);
				}
			}

			private int myInstNum = ControlInstNum++;
			/// <summary>
			/// Each setter replaces the previous callback. doDoubleClick runs from LV_doMouseUp
			/// when APP.doDoubleClickOnSingle is set.
			/// </summary>
			public System.Action<MyControl_ListView> doDoubleClick;
			public void setDoubleClick(Action<MyControl_ListView> callback)
			{
				this.doDoubleClick = callback;
			}
			public System.Action<MyControl_ListView> doListSwipe;
			public void setListSwipe(Action<MyControl_ListView> callback)
			{
				this.doListSwipe = callback;
			}
			public System.Action<MyControl_ListView> doColumnClick;
			public void setColumnClick(Action<MyControl_ListView> callback)
			{
				this.doColumnClick = callback;
			}
			public MyControl_BitMap myBM;
			public MyForms.Forms_Attribute attributes;
			public MyView_Stk my_ViewStk;

			private MyLinkedList<object> ___obj_ary = null;
			private MyArrayList<MyRowStk> ___multiRowSelect;
			private get_set<MyRowStk> this___DownOnListRowStk;
			private get_set<MyRowStk> this___SelectedListRowStk;

			/// <summary>
			/// Copies the form kind, attributes and form from the descriptor, applies the default
			/// rectangle and list back color, and registers this control under attr.name so it can
			/// be looked up by name.
			/// </summary>
			public MyControl_ListView(string indent, MyControl_ListView_Logical theListViewLogical) : base(indent)
			{
				var which = theListViewLogical.which;
				var attr = theListViewLogical.attr;
				var theForm = theListViewLogical.theForm;
				myBM = this;
				Text = attr.text;
				myForm = theForm;
				attributes = attr;
				whichEForm = which;
				Name = attr.name;
				myRect = SysConst.kDef_Form_Rect;
				myBackColor = SysConst.kList_BackColor;
				MyDebug.DPrint(Global.sprintf("{0}  {1}  Name: {2}    ", which, this.NamedPtr, attr.name));
				MyForms.InstanceName.Add_InstanceName(attr.name, this, which, theForm);
			}

			public MyView_Stk LoadListData(string indent, string listName, MyLinkedList<MyRowStk> rowStkList, MyFormType theForm, eDebug edebug = eDebug.Turn_Off)
			{
				//
				// Load Phase 1
				//

				if (!rowStkList.isValid(1)) { MyDebug.DPrint(Global.sprintf("{0} rowStkList is empty:  {1}", indent, theForm.ToString())); return null; }

				MyDebug.DPrint(Global.sprintf("{0}rowStkList.Count  {1}      ", indent, rowStkList.Count));
					
				// Reuses the stack from an earlier load so repeated loads refill the same stack.
				// It is cleared first so old rows do not remain.
				MyView_Stk theVS = (my_ViewStk == null) ? (new MyView_Stk(indent, listName, null, true, eStkDir.Vert_TopDown, eHorzAlign.Left, eVertAlign.Top)) : my_ViewStk;
				theVS.ClearList(indent);
				theVS._myBackgroundColor = SysConst.kListBorderColor;
				theVS.isListRowStkVS = true;
				// The stack width is fixed to the list's own width, so rows lay out across the
				// full list.
				theVS.Set_fixed_Width(indent, myW);

				//adding the rowStk objects here.  
				foreach (var rowStk in rowStkList)
				{
					theVS.myAddChild(indent, rowStk, false, -1);
					// On platforms other than isDrd and isCrm, a row with no fixed minimum height
					// gets kListRow_MinH so it stays tall enough to hit.
					if (!(APP.isDrd || APP.isCrm))
					{
						if (rowStk.fixedMin_H() == 0) rowStk.Set_fixed_MinSize(indent, new MySize(0, SysConst.kListRow_MinH));
					}
				}

				// Load Phase 2:  connecting to this list, 
				//
				var attribs = new Forms_Attribute();
				attribs.name = "_BM_" + listName;
				MyControl_BitMap theBM = null;

				// An existing first child is treated as the bitmap and reused. On Mac a new bitmap
				// is always created.
				if (hasChildren() && !APP.isMAC)
				{
					theBM = (MyControl_BitMap)this.firstChild();
					MyDebug.DPrint(Global.sprintf("{0} use existing BM: {1}", indent, theBM.NamedPtr));
				}
				else
				{
					// A new bitmap covers the list's full rectangle, is flagged as a list view,
					// and links back to this list through myListView before it is added as this
					// list's child.
					theBM = new MyControl_BitMap(indent, theForm.theType, attribs.name, attribs.img, theForm, MyControl_BitMap.kSkip_AddInstance);
					MyDebug.DPrint(Global.sprintf("{0} get new BM: {1}", indent, theBM.NamedPtr));

					theBM.myBackColor = SysConst.kList_BackColor;
					theBM.myRect = new MyRectangle(0, 0, myW, myH);
					theBM.isListView = true;
					theBM.myListView = this;
					MyForms.addControl(indent, this, theBM);
				}

				// The bitmap draws from this stack. It must be attached before ScrollToTop and
				// layout, because both read the stack through the bitmap.
				theBM.setMyVS(indent, theVS, theForm, edebug);

				// Saved so the next LoadListData call reuses this stack.
				this.my_ViewStk = theVS;
				//
				// Load Phase 3
				//
				ScrollToTop(indent);

				//this appears to be in the wrong order.  We need to create the BM before we get the theVS->myCalcSize because we have to fill the VS before we know how tall it is going to be. 
				//but we will do it anyway
				theVS.CalcSizeLayout(indent);

				MyDebug.DPrint(Global.sprintf("{0}{1}      {2}", indent, this.NamedPtr, this.mySize.ToString()));
				MyDebug.DPrint(Global.sprintf("{0}{1}      {2}", indent, theBM.NamedPtr, theBM.mySize.ToString()));
				MyDebug.DPrint(Global.sprintf("{0}{1}      {2}", indent, theVS.namedPtr, theVS.mySize_RO.ToString()));


				return theVS;
			}

			/// <summary>
			/// Acts only on iOS or Mac, and only when a bitmap exists, the once-flag is set and the
			/// distance is nonzero. It then clears the flag, so later calls do nothing until
			/// doScrollToTop_Once is set again. For example, on Mac with a stack 900 high and a
			/// bitmap 600 high, it scrolls by 300.
			/// </summary>
			public void ScrollToTop(string indent)
			{
				// It is only important ot scroll to top when the set is smaller than the listView.
				// On Windows it is always at the top.  When it is Scrolled past it flips the sign.
				// On Mac, it starts a the bottom.  When it is ScrolledBy d amount (negative result), it decreases that amount.

				var delta_toTop_withSign = getDistToTop(indent);  //zero (0) => on Windows; 

				var theBM = (MyControl_BitMap)this.getMyBM_Child();

				if ((APP.isIOS || APP.isMAC) && theBM != null && this.doScrollToTop_Once && delta_toTop_withSign != 0)
				{
					doScrollToTop_Once = false;
					MyDebug.DPrint(Global.sprintf("{0}{1}     deltaY: {2}", indent, this.NamedPtr, delta_toTop_withSign));
					MyDebug.DPrint(Global.sprintf("{0}{1}     deltaY: {2}", indent, theBM.NamedPtr, delta_toTop_withSign));
					MyDebug.DPrint(Global.sprintf("{0}{1}     deltaY: {2}", indent, theBM.myVS.namedPtr, delta_toTop_withSign));
					// Sets the scroll, records it as the last scroll so later pans start from it,
					// reuses the existing bitmap, and repaints.
					theBM.myVS.setScrollBy(indent, delta_toTop_withSign, 0);
					theBM.myVS.setLastScrollBy(indent, delta_toTop_withSign);
					theBM.myVS.setUseExistingBM(indent);
					theBM.refreshMe_BM(indent);
				}
			}
			/// <summary>
			/// Runs on every platform whenever a bitmap exists. On Windows, a stack 900 high in a
			/// 600 bitmap gives -300. A stack no taller than the bitmap gives -60.
			/// </summary>
			public void ScrollToBottom(string indent)
			{
				var delta_toBottom_withSign = -getDistToBottom(indent);

				var theBM = (MyControl_BitMap)this.getMyBM_Child();

				if (theBM != null)
				{
					MyDebug.DPrint(Global.sprintf("{0}{1}     deltaY: {2}", indent, this.NamedPtr, delta_toBottom_withSign));
					MyDebug.DPrint(Global.sprintf("{0}{1}     deltaY: {2}", indent, theBM.NamedPtr, delta_toBottom_withSign));
					MyDebug.DPrint(Global.sprintf("{0}{1}     deltaY: {2}", indent, theBM.myVS.namedPtr, delta_toBottom_withSign));
					theBM.myVS.setScrollBy(indent, delta_toBottom_withSign, 0);
					theBM.myVS.setLastScrollBy(indent, delta_toBottom_withSign);
					theBM.myVS.setUseExistingBM(indent);
					theBM.refreshMe_BM(indent);
				}
			}
			/// <summary>
			/// This number is positive; the caller negates it.
			/// </summary>
			/// <returns> drift dist from previously chosen for BM to current for VS</returns>
			private int getDistToBottom(string indent)
			{
				int retVal = 0;
				var theBM = getMyBM_Child();
				if (theBM == null) return retVal;
				var theVS = theBM.myVS;
				if (theVS == null) return retVal;

				retVal = 60;
				var delta = theVS.myH - theBM.myH;

				if (APP.isMAC || APP.isIOS) delta = 0;
				else if (delta > 0) { retVal = delta; if (APP.isDrd || APP.isIOS) retVal += 40; }

				return retVal;
			}

			/// <summary>
			/// This number is non-negatibve and generally zero unless the VS Height is larger than the BM for some reason, 
			/// </summary>
			private int getDistToTop(string indent)
			{
				int retVal = 0;
				var theBM = getMyBM_Child();
				if (theBM == null) return retVal;
				var theVS = theBM.myVS;
				if (theVS == null) return retVal;

				var delta = theVS.myH - theBM.myH;

				if (APP.isWin || APP.isLnx || APP.isDrd) delta = 0;
				else if (delta > 0) retVal = delta;

				return retVal;
			}

			/// <summary>
			/// Walks the rows top-down and shifts each row's Y by the stack's scroll offset. It
			/// returns the index of the first row whose span checkAt..checkAt+height contains _Y,
			/// and sets rowStk to that row. Both ends are inclusive, so a Y on a boundary matches
			/// the upper row. Example: rows at Y 0 and 40, 40 high, scrolled by -20, span -20..20
			/// and 20..60, so Y=30 gives 1.
			/// </summary>
			public int getRowAt(string indent, MyControl_BitMap myBM, int _Y, out MyRowStk rowStk)
			{
				bool doTracePrint = false;

				int retVal = -1;
				MyView_Stk theVS_InBM = myBM.myVS;
				rowStk = null;

				var content = "not-found";
				if (theVS_InBM != null)
				{
					int scrolledBy = theVS_InBM.myScrollBy;
					int rowsInList = theVS_InBM.Count;
					if (rowsInList > 0)
					{
						// Each child of the stack is cast to MyRowStk when it matches, so the
						// stack is expected to hold only row stacks.
						MyBase[] rows = theVS_InBM.ChildListToArray();
						retVal = 0;

						if (rows.isValid())
						{
							if (doTracePrint)
							{
								MyDebug.DPrint(Global.sprintf("{0}[{1}]     {2}    Y: {3}   scrolledBy {4}", indent, retVal, this.myRect.ToString(), _Y, scrolledBy));

								MyDebug.DPrint(Global.sprintf("{0}[{1}]     rows.Length {2}    {3}", indent, retVal, rows.Length, myBM.NamedPtr));
								MyDebug.DPrint(Global.sprintf("{0}[{1}]     rows.Length {2}    {3}", indent, retVal, rows.Length, theVS_InBM.namedPtr));
							}

							foreach (MyBase rs in rows)
							{
								var pt = rs.myLoc_Copy;
								var checkAt = pt.Y + scrolledBy;
								var str = ML.myInnerText(indent, rs.ChildFirst());
								if (doTracePrint)
								{
									MyDebug.DPrint(Global.sprintf("{0}[{1}]  {2}    is:  {3} <= {4} <= {5}     {6}", indent, retVal, pt.ToString(), checkAt, _Y, checkAt + rs.myHeight, str));
								}

								if (checkAt <= _Y && _Y <= checkAt + rs.myHeight)
								{
									rowStk = (MyRowStk)rs;
									content = str;
									if (doTracePrint)
									{
										MyDebug.DPrint(Global.sprintf("{0}[{1}]     found: {2} ", indent, retVal, rs.namedPtr));
									}

									break;
								}
								retVal = retVal + 1;
							}
						}
						// When no row matched, the count has run past the last row and the result
						// becomes -1. An empty or missing stack also gives -1, with rowStk left
						// null.
						if (retVal >= rows.Length) retVal = -1;
					}
					else
					{
						if (doTracePrint)
						{
							MyDebug.DPrint(Global.sprintf("{0} list count == 0    {1} ", indent, retVal));
						}
					}
				}
				MyDebug.DPrint(Global.sprintf("{0}{1}         row: {2}    rowStk: '{3}'    content: {4}", indent, myBM.NamedPtr, retVal, rowStk?.ToString(), content));
				return retVal;
			}

			public void myRefresh(string indent = "")
			{
				// Logs only when APP.Debug_Refresh is set. The repaint happens either way.
				if (APP.Debug_Refresh)
				{
					MyDebug.DPrint_whereFrom(Global.sprintf("{0}{1}        list: {2} ", indent, this.myForm, this.NamedPtr));
				}

				this.refreshMe_BM(indent);
			}

			/// <summary>
			/// A null listObj returns -1 and leaves the row untouched. Otherwise a clear background
			/// becomes the light default, the second color is reset, and a thin bottom border is
			/// set. The object is appended rather than placed at row, so object index matches row
			/// index only when this is called once per row in row order.
			/// </summary>
			public int setRowData_logical(string indent, MyRowStk rs, int row, object listObj)
			{
				if (listObj == null) return -1;

				if (rs._myBackgroundColor == MyColors.Clear) rs._myBackgroundColor = SysConst.kDef_ListRow_BackColor_light;
				rs._myBackgroundColor_2 = null;

				rs.setBorderType(eBorderType.Bottom, eBorderType.Thin, eBorderType.none, eBorderType.none);
				var result = 0;
				obj_ary.Add(listObj);
				MyDebug.DPrint_whereFrom(Global.sprintf("{0}{1} [ {2} ]    {3}    this.myVS_ary.Count: {4}    listObj: {5}", indent, this.NamedPtr, row, rs.fileInfo?.FileName, obj_ary.Count, listObj?.ToString()));
				return result;
			}

			/// <summary>
			/// Returns text for a MyGroup, a string or a MyGroupContact, and "" for any other type
			/// or for a row at or past the object count.
			/// </summary>
			public string getObjAryAtRow_str(int row)
			{
				string retVal = "";
				if (row < obj_ary.Count)
				{
					var obj = obj_ary.AtIndex(row);
					if (obj is MyGroup)
					{
						retVal = ((MyGroup)obj).ToString();
					}
					else if (obj is string)
					{
						retVal = ((string)obj);
					}
					else if (obj is MyGroupContact)
					{
						retVal = ((MyGroupContact)obj).ToString();
					}
				}
				return retVal;
			}
			public object getObjAryAtRow(int row)
			{
				object retVal = null;
				// Returns null for an empty list or a row at or past the count.
				if (obj_ary.Count > 0 && row < obj_ary.Count) { return obj_ary.AtIndex(row); }
				return retVal;
			}

			public MyLinkedList<object> getObjAry()
			{
				return obj_ary;
			}
			/// <summary>
			/// Returns -1 when the object is absent. Otherwise it returns the index of its first
			/// occurrence.
			/// </summary>
			public int getIdxForObj(object obj)
			{
				if (obj_ary.Contains(obj)) return obj_ary.IndexOf(obj);
				return -1;
			}

			/// <summary>
			/// Out-of-range rows give null. Any exception while reading is passed to
			/// APP.removeWarning and also gives null.
			/// </summary>
			public object getObjForRow(int row)
			{
				try
				{
					if (obj_ary.Count != 0 && row >= 0 && obj_ary.Count > row)
					{
						return obj_ary.AtIndex(row);
					}
				}
				catch (Exception ex) { APP.removeWarning(ex); }
				return null;
			}

			/// <summary>
			/// Clears only the row objects. The bitmap child is just logged, and the rows in the
			/// view stack stay until the next LoadListData clears them.
			/// </summary>
			public void clrRowData(string indent)
			{
				MyDebug.DPrint(Global.sprintf("{0}Clear   {1}", indent, this.NamedPtr));

				if (obj_ary != null) obj_ary.Clear();

				var child = this.firstChild();
				if (child != null)
				{
					var bm = (MyControl_BitMap)child;
					MyDebug.DPrint_whereFrom(Global.sprintf("{0}Clear   {1}    {2}", indent, this.NamedPtr, bm.NamedPtr));
				}

			}

			/// <summary>
			/// Prints each stored object to debug output and always returns null.
			/// </summary>
			public object dumpObjs(string indent)
			{
				if (obj_ary.Count>0)
				{
					foreach (var obj in obj_ary)
					{
						MyDebug.DPrint_Output(Global.sprintf("{0}obj:   {1} ", indent, Dynamics.NamedPtr(obj)));
					}
				}
				return null;
			}

			public void LV_doMouseUp(string indent, MyPoint newPT, MyPoint rawPT, long deltaTM, bool rightButton, int scrollBy)
			{
				MyControl_BitMap theBM = this.getMyBM_Child();
				int X = newPT.X, Y = newPT.Y;
				int rowNum;
				APP.m_CloseMenus(null);
				// Clears the pressed row before anything else, so it is cleared even when the
				// touch is ignored below.
				setDownOnListRowStk(indent, null);

				// The end of a pan triggers no row action. Only the last point is logged.
				if (List_Panning)
				{
					DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1}   Last Panning Point   raw: {2}", indent, theBM.NamedPtr, rawPT.ToString()));
				}
				else
				{
					if (!APP.doForcedScrollHorz)
					{
						MyRowStk retRow;
						rowNum = getRowAt(indent, theBM, Y, out retRow);
						// A touch outside every row returns here, before the reset steps at the
						// end, so the down point, panning flag and final repaint are left as they
						// were.
						if (rowNum < 0) // not in a valid row event
						{
							DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1}   Invalid Row, ignore touch", indent, theBM.NamedPtr));
							return;
						}
						DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1}   Clicked Row: {2}   this.highlightSelectedRow {3}", indent, theBM.NamedPtr, rowNum, highlightSelectedRow));

						// Check for events that modify a row (but still keep the touch active living on the list
						// (1) Right click
						if (rightButton)
						{
							// Right-click fires the RightClk event, named from the form type, the
							// list view name and this control's name, with the row number in the
							// event args.
							MyEvent.callEventMethod(indent, MyEvent.makeEventName(this.myForm.theType, kListView_Name, kRightClk_Name, this.Name), theBM, new MyEventArgs(MyEventArgs.eEventType.eListView_Row, rowNum), myForm);
						}
						// (2) Check for hot diag spot
						else
						{
							var doneExtendedTouchCheck = false;

							// Check if on the Row on special location for DiagButton
							if (retRow != null)
							{
								var Xok = newPT.X;
								var Yok = newPT.Y;
								// Y is shifted by -scrollBy so the point is tested in the row's
								// own coordinates. ptCheck keeps the raw point, and only for
								// logging.
								var delta = new MyPoint(Xok, Yok - scrollBy);  // dealing with BM instability
								var ptCheck = new MyPoint(Xok,Yok);

								DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1} Clicked Row Button: {2}   at pt: {3}", indent + "Selected-RowStk: ", this.NamedPtr, rowNum, ptCheck.ToString()));

								MyPoint retPt = new MyPoint();

								ShapeCursor retSC;
								// in this world, Is_Inside is place holder for Is_InChild
								var rowIsInside = retRow.Is_InChild(indent, delta, ref retPt, out retSC) as MyBase;
								if (rowIsInside != null)
								{
									var bh = rowIsInside.Get_myDiagButton(true);
									if (bh != null)
									{
										DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1} Clicked Row Button: {2}   at pt: {3}", indent + "Selected-RowStk: ", this.NamedPtr, rowNum, ptCheck.ToString()));
										if (bh.ButtonClick_Action != null)
										{
											retRow.buttonClicked = bh;
											bh.ButtonClick_Action.onUp(retRow);
											doneExtendedTouchCheck = true;
										}
									}
								}
							}

							if (!doneExtendedTouchCheck)
							{
								// When the single-press handler accepts the press, nothing else
								// runs. Otherwise the row is recorded as selected, and either the
								// double-click callback or the Click event handles it.
								if (doTheSinglePress(indent, rowNum, deltaTM))
								{
									for (int i = 0; i < 5; i++)
									{
										DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1} Processed Single Click Row: {2}", indent, this.NamedPtr, rowNum));
									}
								}
								else
								{
									mySelectedRowNum = rowNum;
									DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1} Clicked Row: {2}", indent, this.NamedPtr, rowNum));

									if (APP.doDoubleClickOnSingle && this.doDoubleClick != null)
									{
										this.doDoubleClick(this);
									}
									else
									{
										MyEvent.callEventMethod(indent, MyEvent.makeEventName(this.myForm.theType, kListView_Name, kClick_Name, this.Name), theBM, new MyEventArgs(MyEventArgs.eEventType.eListView_Row, rowNum), myForm);
									}
								}
							}
						}
						// Repaints after any row action, so highlight changes show.
						this.refreshMe_BM(indent);
					}
				}
				List_OrgPtDown = null;
				this.List_Org_Y = -1;
				// After a pan, the stack's current scroll offset is saved as the last scroll, so
				// the next pan or refresh starts from where the pan ended.
				if (List_Panning)
				{
					var bm = this.getMyBM_Child();
					bm?.myVS?.setLastScrollBy(indent, theBM.myVS.myScrollBy);
				}
				List_Panning = false;
				// Final repaint, reached on every path except the early return for a touch outside
				// the rows.
				theBM.refreshMe_BM(indent);
			}
		}
	}
}
