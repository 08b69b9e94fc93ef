/*
 * Implements a page panel dialog that stacks a grab bar, a scroll container and, outside
 * single-page layout, a resize bar. It keeps a lazily created list of MyPage objects and a current
 * page index held in a get_set wrapper. Navigation methods move that index, clamped to the list,
 * and return the page at it. getPageDiagXml serializes the whole list through MyPage.getPanelXml
 * and copies the current index into a file-info record.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Linq;


namespace FenvaTra
{
	//=====================================================================
	//=====================================================================
	public class MyPageDiag : MyLogicalDiagWinBase
	{
/// <summary>
/// Backing field for isCalculatedLayout; the property setter logs every assignment.
/// </summary>
public bool __isCalculatedLayout = false;
		/// <summary>
		/// Each of these three wrapper fields is created on first access by its matching property,
		/// so none of them stays null once it has been read.
		/// </summary>
		private get_set<bool> this___isCascaded = null;
		private MyLinkedList<MyPage>	this___myPageList = null;
		private get_set<int> this___curPageIdx = null;
		/// <summary>
		/// Holds the panel's content; it is the second child added, after the grab bar.
		/// </summary>
		public MyScrollContainer		_myContainer;
/// <summary>
/// Combines "PageDiag" with this panel's instance number, so different panels print differently.
/// </summary>
public string SS_NamedPtr { get { return DebugStuff.Global.AddLeading_Hex("PageDiag", myInstance); } }
//*************************************************
// for debugging
	 
 public bool isCalculatedLayout
{
	get
	{
		return __isCalculatedLayout;
	}

	set
	{
		__isCalculatedLayout = value;
		DebugStuff.MyDebug.DPrint_whereFrom(DebugStuff.Global.sprintf("set isCalculatedLayout: {0}",
			namedPtr),false,  "isCalculatedLayout");
	}
	
}

		/// <summary>
		/// The file name the panel was opened with (APP_MyEq); MyPage names its exports after it.
		/// </summary>
		public string filename_attr;

		/// <summary>
		/// Another name for the inherited fileInfo field; reads and writes go straight to it.
		/// </summary>
		public TMA_Cloud.MyFileInfo myFileInfo
		{
			get {return fileInfo ;}
			set {fileInfo =value ;}
		}

		//===============================
		// isCascaded
		
		private get_set<bool> ___isCascaded { get { if(this___isCascaded == null){this___isCascaded = new get_set<bool>();} return this___isCascaded;} }
		public bool isCascaded { get { return ___isCascaded.get; } }
		/// <summary>
		/// A cascaded panel hides its resize bar, and an uncascaded one shows it. The ?. skips this
		/// when GetChild_myResizeBar returns null.
		/// </summary>
		public bool setisCascaded(string indent, bool t)
		{
				
				bool val = ___isCascaded.set(indent, t);
				GetChild_myResizeBar()?.MySetIsVisible(indent, !t);
				return val;
		}

		//===============================		

		public MyLinkedList<MyPage> _myPageList
		{
			get
			{
				// Created empty on first read, so callers never see a null list.
				if (this___myPageList == null)
				{
					this___myPageList = new MyLinkedList<MyPage>("");
				}
				return this___myPageList;
			}
		}
		/// <summary>
		/// Only the reference is swapped; curPageIdx is not changed and may point past the end of
		/// the new list, a case getCurrentPage guards against.
		/// </summary>
		public void replacePageList(string indent, MyLinkedList<MyPage> newPageList)
		{
			DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}new _myPageList.Count {1}"
				, indent, newPageList.Count)
				, false,  "replacePageList");
			this___myPageList = newPageList;
		}
		//===============================
		// curPageIdx
		
		private get_set<int> ___curPageIdx { get { if(this___curPageIdx == null){this___curPageIdx = new get_set<int>();} return this___curPageIdx;} }
		public int curPageIdx { get { return ___curPageIdx.get; } }
		public int setcurPageIdx(string indent, int t)
		{
				
				// Passes this panel along with the new index; the return value comes from
				// set_w_this.
				return ___curPageIdx.set_w_this(indent, t, this);
		}

		//===============================

//*************************************************
		
		public static int instance = 1;	// used for printing unique names
		/// <summary>
		/// Takes the next value of the static counter, so panels are numbered 1, 2, 3 in
		/// construction order.
		/// </summary>
		int myInstance = instance++;		// used for printing unique names



		//======================================================================
		public MyPageDiag(string indent, string name, MyRectangle rect, TMA_Cloud.MyFileInfo fi) 
			: base("PagePanel__" , name, rect, eStkDir.Vert_TopDown, eHorzAlign.Left, eVertAlign.Top)
		{
			// The same file info is handed to the grab bar below.
			fileInfo = fi;
			base.myMargins = new MySize();
			base.myInnerMargins = new MySize(5, 2);
			_myBackgroundColor = SysConst.kContentPnl_BackColor;
			bool isResizable_w_Menu = true;
			bool isResizable_w_SingleTouch = true;
			// On a phone, resizing by a single touch is turned off, while resizing through the
			// menu stays available.
			if (APP.isPhone)
			{
				isResizable_w_SingleTouch = false;
			}
			myGrabBar = new MyGrabBar(indent, this, "panel_gb", null, " ", isResizable_w_Menu, isResizable_w_SingleTouch, fi);
			// Children are added in order: grab bar, then scroll container, then the resize bar
			// when there is one.
			myAddChild(indent, myGrabBar,false);
			_myContainer = new MyScrollContainer(indent, "panel_cntnr", rect,  1);
			// The container stretches in height, matches its siblings' width and has zero margins.
			_myContainer.setIsStretched_h();
			_myContainer.setMatchedSib_Width();
			_myContainer.myMargins = new MySize(0, 0); 
			_myContainer.SetChildren_Font(indent, eFontType.Node_Default);
			_myContainer.SetChildren_FontSize(indent, SysConst.kDef_Generic_FontSize);
			myAddChild(indent, _myContainer,false);
			// The size is set to 500 by 500 before Set_fixed_MinSize runs.
			this.Set_mySize(indent, new MySize(500,500));
			this.Set_fixed_MinSize(indent);
			// In single-page layout no resize bar is created, so myResizeBar stays null.
			if (!APP.isSinglePageLayout)
			{
				myResizeBar = new MyResizeBar(indent, myGrabBar);
				myAddChild(indent, myResizeBar,false);
			}
			return;
		}

		public bool isMultiPage
		{
			// Example: one page gives false and two pages give true.
			get
			{
				// Counts pages in _myPageList, not the base stack's children.
				return _myPageList.Count > 1;
			}
		}
//========================================================================
		public MyScrollablePage getScrollablePage()
		{
			// This is an explicit cast, so it throws InvalidCastException if the container's
			// scrollable stack is not a MyScrollablePage.
			return (MyScrollablePage)this._myContainer.getScrollableStk();
		}

		//====================================================================
		// returns -1 if flat page not found.
		// returns idx of other cascaded page.
		//
		public int setCurPageIdx(string indent, MyPage page)
		{
			// Returns -1 when the page is not in the list, including when page is null. The -1 is
			// still stored, and getCurrentPage then returns null.
			int idx = -1;
			if (_myPageList.Contains(page))
			{
				idx = _myPageList.IndexOf(page);
			}

			DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}_myPageList {1}      current idx {2}",indent
				,page?.namedPtr , idx)
				,false, "setCurPageIdx");
			setcurPageIdx(indent, idx);
			return idx;
		}
		//=======================================================================
		//=====================================================
		public static int CompareSortFilePicker(object n1, object n2)	// from compareTo - static version
		{
			// Both arguments are cast to MyPageDiag and ordered by their file info using
			// MyFileInfo's comparer, so the method can serve as a sort comparison.
			MyPageDiag o1 = n1 as MyPageDiag;
			MyPageDiag o2 = n2 as MyPageDiag;
			return TMA_Cloud.MyFileInfo.CompareSortFilePicker(o1.fileInfo, o2.fileInfo);
		}
		//========================================================================
		// try to change page without touching
		public MyPage getNextPage(string indent)
		{
			// Moves forward by one but stops at the last page, and starts at 0 when the index is
			// negative. Example with 3 pages: index 1 becomes 2, index 2 stays 2, index -1 becomes
			// 0. An empty list returns null and leaves the index unchanged.
			MyPage returnPage = null;

			if (_myPageList.Count > 0)
			{
				if (curPageIdx >= 0)
				{
					if(curPageIdx+1 < _myPageList.Count)
					{
						setcurPageIdx(indent, curPageIdx + 1);
					}
					else
					{
						setcurPageIdx(indent, _myPageList.Count-1);
					}
				}
				else
				{
					setcurPageIdx(indent, 0);
				}
				returnPage = _myPageList.AtIndex(curPageIdx);
			}
			return returnPage;
		}

		//========================================================================
		public MyPage getFirstPage(string indent)
		{
			MyPage returnPage = null;

			// Unlike getNextPage and getPage, this does not change curPageIdx.
			returnPage = _myPageList.First();

			return returnPage;
		}
        //========================================================================
        public MyPage getLastPage(string indent)
        {
            MyPage returnPage = null;

            // Does not change curPageIdx.
            returnPage = _myPageList.Last();

            return returnPage;
        }
        //========================================================================
        public MyPage getPage(string indent, int idx)
        {
            // The current index moves only when idx is in range; otherwise the method returns null
            // and the index is unchanged.
            if (_myPageList.inRange(idx))
            {
                setcurPageIdx(indent, idx);   
                return _myPageList.AtIndex(idx);
            }
            
            return null;
        }
        //========================================================================
        public void removePage(int removeIdx)
		{
			// curPageIdx is not adjusted. After removing a page before the current one, the same
			// index refers to the following page, or falls out of range if it was the last.
			if (_myPageList.inRange(removeIdx))
			{
				_myPageList.Remove(_myPageList.AtIndex(removeIdx));
			}
		}

		//========================================================================
		//================================================================
		public MyPage getCurrentPage(string indent = "")
		{
			MyPage returnPage = null;

			try
			{
				// Requires a non-empty list and 0 <= curPageIdx < Count, so an index left stale by
				// replacePageList or removePage yields null.
				if (_myPageList.Count > 0 
					&& _myPageList.Count > curPageIdx
					&& curPageIdx >= 0)
				{
					returnPage = _myPageList.AtIndex(curPageIdx);
				}
			}
			catch (Exception r_ex)
			{
				// An exception from the lookup is passed to APP.removeWarning, and null is
				// returned.
				APP.removeWarning(r_ex);
			}
			return returnPage;
		}

		//========================================================================
		// try to change page without touching
		public MyPage getPrevPage(string indent)
		{
			MyPage returnPage = null;

			if (_myPageList.Count > 0)
			{
				if (curPageIdx >= 0)
				{
					// Steps back by one and stops at 0. Example: index 2 becomes 1, while index 1
					// and index 0 both become 0 through the else branch. A negative index also
					// becomes 0.
					if(curPageIdx-1 > 0)
					{
						setcurPageIdx(indent,curPageIdx-1);
					}
					else
					{
						setcurPageIdx(indent,0);
					}
				}
				else
				{
					setcurPageIdx(indent,0);
				}
				returnPage = _myPageList.AtIndex(curPageIdx);
			}
			return returnPage;
		}

		//======================================================
		public int PagesWithAnswerMarked(string indent, out int PageCnt)
		{
			// PageCnt receives the total number of pages, and the return value counts the pages
			// with at least one answer mark. Both stay 0 unless APP.isValid accepts the array.
			PageCnt = 0;
			var cnt = 0;
			var G = _myPageList.ToArray();
			if (APP.isValid(G))
			{
				PageCnt = G.Length;
				foreach (var p in G)
				{
					if ((p as MyStack).getAnswerMarks(indent + "    ") > 0)
					{
						cnt++;
					}
				}
			}
			return cnt;
		}

		//========================================================================
		// empty works
		public override bool isEqualTo(string indent, MyBase n)	// iequatable
		{
			// Types must match exactly before the recursive comparison runs.
			if (this.GetType() != n.GetType())
			{
				return false;
			}
			
			return this.isEqualTo_recurse(indent + "    ", n);
		}
		//========================================================================
		public string getPageDiagXml(string indent, string filename = null, TMA_Cloud.MyFileInfo fi = null)
		{
			// An empty list gives an empty string, and fi is then left untouched. Otherwise the
			// current index is written into the XML and into fi.curPage.
			string retStr = "";
			if (this._myPageList.Count > 0)
			{
				retStr = MyPage.getPanelXml(indent, this._myPageList, filename, this.curPageIdx);
				if(fi!= null)
				{
					fi.curPage = this.curPageIdx;
				}

			}
			return retStr;
			}
		//========================================================================
		//========================================================================
		public override bool Init_Dialog(string indent)
		{
            // Only logs the panel; all setup is done in the constructor, so this always reports
            // success.
            DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}"
                ,indent
                , this.NamedPtr_rect())
                , false, "Init_Dialog");
			return true;
		}
		//========================================================================
	}
}
