/*
 * Builds stack subclasses for scrolling and for list rows. MyScrollContainer is a horizontal stack
 * whose first child is a vertical MyScrollablePage, and it routes its own add, remove, clear and
 * last-child calls to that page. It also builds a fixed-width, right-docked MyScrollBar but adds
 * it only when NO_SCROLL_BAR is false. MyRowStk is a row with row and column indices, neighbour
 * links, click, arrow and enter callbacks, and a lazily created active flag. Each scroll class
 * numbers its instances from its own static counter for SS_NamedPtr.
 */
using System;
using System.Collections.Generic;
using DebugStuff;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Media;
using static FenvaTra.MyForms;
using System.Windows.Forms;

namespace FenvaTra {
	public class MyScrollablePage : MyStack {
		public string SS_NamedPtr {
			get {return Global.AddLeading_Hex("Scrollable", myInstance); }
		}
		/// <summary>
		/// Each new page takes the counter's current value and then increments it, so the first
		/// page is 1.
		/// </summary>
		private int myInstance = pageInstance++;
		private static int pageInstance = 1;
		public MyScrollablePage(string indent)
								: base(indent, "ScrollPg", null, false,
									   eStkDir.Vert_TopDown, eHorzAlign.Left,
									   eVertAlign.Top) {
			this.skipCalc_XY=true;
			isScrollablePage = true;
		}
	}
	public class MyScrollBar : MyStack {

		public string SS_NamedPtr {
			get {return Global.AddLeading_Hex("vBar", myInstance); }
		}
		private int myInstance = instanceCtr++;
		private static int instanceCtr = 1;
		public MyScrollBar(string indent, MyRectangle rect)
					: base(indent, "vBar", rect, true,
						   eStkDir.Vert_TopDown,
						   eHorzAlign.Left, eVertAlign.Top) {
		}
	}
	public class MyScrollContainer : MyStack {
		public string SS_NamedPtr {
			get {return Global.AddLeading_Hex(LB_NamedPtr, myInstance); }
		}
		private int myInstance = instanceCtr++;
		public MyScrollBar		_theSlideBar;
		public MyScrollablePage	_theScrollableStk;
		public static bool	 NO_SCROLL_BAR = true;	// eventually depreate
		private static int instanceCtr = 1;
		/// <summary>
		/// The rect is copied through the copy constructor, so the caller's rectangle is not
		/// shared; a null rect gives the 1x1 default.
		/// </summary>
		public MyScrollContainer(string indent, string _name, MyRectangle rect, int margin_y=1)
					: base(indent, _name, new MyRectangle(rect,null), false,
						   eStkDir.Horz_LeftRight,
						   eHorzAlign.Left, eVertAlign.Top) {
			this.myType.SetBit(bClassType.myScrollBar);
			this.myMargins = new MySize(4, 0);
			LB_NamedPtr = _name;				   
			ignoreMinSizeCalc_h_forScContainer=true;	// allows one to override
											   									
			this._theScrollableStk = new MyScrollablePage(indent);
			this._theScrollableStk.myMargins = new MySize(0, margin_y);
			this._theScrollableStk.isScrollable = true;
			this._theScrollableStk.setIsStretched_w();
			// With five arguments this call skips this class's four-parameter overloads, which
			// would redirect into the page itself, and reaches the base add.
			this.myAddChild(indent, this._theScrollableStk, false, -1, false);

			int	scrollBar_w = 20;
			this._theSlideBar = new MyScrollBar(indent,
												new MyRectangle(scrollBar_w, 100));
			this._theSlideBar.myMargins = new MySize(1, 1);
			// Width is both margins plus one up/down button width; height starts at 1 and is then
			// stretched to the container.
			this._theSlideBar.Set_fixed_Size(indent,
							new MySize(this._theSlideBar.myMargins.Width * 2 + SysConst.kDef_UpDownButton_Size,
									   1));
			
			this._theSlideBar.setDocked_Right();
			this._theSlideBar.setIsStretched_h();
			this._theSlideBar._myBorderColor = MyColors.Black;				//colorBorder
			this._theSlideBar._myBorderLineWidth = 1;
			if (!NO_SCROLL_BAR)
			   this.myAddChild(indent, this._theSlideBar, false, -1, false);
	   }

		public void ClearContents(string indent) {
			this._theScrollableStk.ChildClearAll(indent);
		}
		public MyBase ChildLast() {
			return this._theScrollableStk.ChildLast();
		}
		/// <summary>
		/// insert and original_idx are ignored; the child is always appended to the scrollable
		/// page.
		/// </summary>
		public void myAddChild(string indent, MyBase lb, bool insert = false,
														 int original_idx = -1) {
			this._theScrollableStk.myAddChild(indent, lb, false,
														 -1, false);
		}
		/// <summary>
		/// Besides appending, hands the page this container's logical diagram window.
		/// </summary>
		public void myAddChild(string indent, MyPage page, bool insert = false,
														 int original_idx = -1) {
			this._theScrollableStk.myAddChild(indent, page, false,
														 -1, false);			
			MyLogicalDiagWinBase	log_win = Get_myLogDiagWin();
			page.myLogDiagWinBase = log_win;
		}

		public int myRemoveChild(string indent, MyBase lb) {
			return this._theScrollableStk.ChildRemove(lb);
		}

		public MyStack getScrollableStk() {
			return this._theScrollableStk;
		}

		public MyStack getContentPage() {
		 	return this._theScrollableStk;
		}

		private eKeyBehavior _my_Width(object o) {
			string indent = MyDebug.GetIndent();
			MyDebug.DPrint($"{indent}Clicked");
			return eKeyBehavior.DoNothing;
		}
	}

public class	RowNavigation {
	public MyRowStk	prevRow;
	public MyRowStk	nextRow;
	public MyRowStk	prevCol;
	public MyRowStk	nextCol;
	public RowNavigation() {
	}
	public string ToString() {
		return Global.sprintf("p/n Row {0}:{1}  {2}:{3}     p/n Col {4}:{5}  {6}:{7}",
			prevRow?.myRow, prevRow?.myCol,
			nextRow?.myRow, nextRow?.myCol,
			prevCol?.myRow, prevCol?.myCol,
			nextCol?.myRow, nextCol?.myCol);
	}
}
public class MyRowStk : MyStack {
	public int				myRow;
	public int				myCol;
	public MyDiagButton	buttonClicked;
	public MyControl_ListView	myListView;
	public string		MyHelpString = "TBD";
	public RowNavigation	rowNav;
	public bool				isPartOfHorzStack;
	public bool				isDefaultColor;
	private get_set<bool>	this___isActive;
	/// <summary>
	/// Created on first access with false, so isActive reads false before any set.
	/// </summary>
	private get_set<bool>	___isActive {
		get {
			if (this___isActive == null)
				this___isActive = new get_set<bool>(false);
			return this___isActive;
		}
	}

	public bool				isActive {
		get {return ___isActive.get; }
	}
	/// <summary>
	/// Clears both touched flags before setting the flag, and returns set_w_this's result.
	/// </summary>
	public bool				setisActive(string indent,
										bool t) {
		touched2 = false;
		touched3 = false;
		return ___isActive.set_w_this(indent, t, this);		// provide for public noisy sets
	}
	public MyStack				 myIcon;
	public int					 myTTDiag_list_idx;
	public object				 myObject;

	public bool					isActiveWhenCurrent;
	public bool					isOpenDir;
	public bool					isMarked;
	public Func<string, MyRowStk, MyToolTip, bool>	onClick;
	public Func<string, MyRowStk, MyToolTip, bool>	onArrow;
	public Func<string, MyRowStk, MyToolTip, bool>	onEnter;
	public List<MyRowStk>	mutEx_List;	// = null
	public bool	 touched2;
	public bool	 touched3;
	public void  clearMutEx_Active(string indent) {
		MyDebug.DPrint_whereFrom($"{indent} clear mutEx: ");
		if (APP.isValid(mutEx_List)) {
			// ToArray takes a copy, so the list can change during the loop without breaking the
			// foreach.
			foreach (MyRowStk  rowStack  in  mutEx_List.ToArray()) {
				rowStack.setisActive(indent, false);
			}
		}
	}

	public MyOp.eOp	tt_row => MyOp.Get_eOp_for(this);

	/// <summary>
	/// Falls back to _namedPtr when the op name contains "none", then appends fileInfo when there
	/// is one.
	/// </summary>
	public string ToString() {
		string	ret_str = Global.sprintf("{0}", MyOp.Get_eOp_for(this));
		if (ret_str.Contains("none"))
			ret_str = _namedPtr;
		if (this.fileInfo != null)
			ret_str += "    " + fileInfo.ToString();
		return ret_str;
	}

	/// <summary>
	/// rowNav stays null with this constructor; only the row/column constructor creates it.
	/// </summary>
	public MyRowStk(string indent, string name, int row,
						MyControl_ListView lv,
						MyRectangle rect = null)
						: base(indent, name, rect == null ? new MyRectangle(1, 1): rect, false,
						eStkDir.Horz_LeftRight, eHorzAlign.Left, eVertAlign.Center) {
		myRow = row;
		myListView = lv;
		MyHelpString = "";
	}
	public MyRowStk(string indent, string name, int row, int col,
							string myHelpStr = "")
						: base(indent, name, new MyRectangle(1,1), false,
						eStkDir.Horz_LeftRight, eHorzAlign.Left, eVertAlign.Center) {
		myRow = row;
		myCol = col;
		rowNav = new RowNavigation();
		MyHelpString = myHelpStr;
	}

}

public	class	MyHelpRow : MyStack {
			public MyHelpRow(string indent, string name, MyRectangle rect, bool read_only, eStkDir dir)
						: base(indent = indent + "HelpRow: ", name, rect,
													read_only,
													dir, eHorzAlign.Center,
													eVertAlign.Center) {
				this.isMultiLine = true;
			}
}

}
