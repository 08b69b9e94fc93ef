/*
 * Holds the dialog-side UI pieces: a holder that keeps the active dialog and stacks the ones it
 * replaces, a set of MyDiagButton subclasses, a corner-mask helper and the abstract dialog bases.
 * Some button constructors build a CornerMask from a corner bitmask and set a matching corner
 * selector on their rectangle. The mask creates one MyOverLayer per requested corner, and
 * SetupLayerLocs later places each layer as a radius-sized square in its corner of a given
 * rectangle. The dialog bases share a grab bar for titles and page text. They also share a helper
 * that moves the input cursor by queueing a synthetic touch-up inside a text field.
 */
using System;
using System.Windows;

using System.Runtime.InteropServices.ComTypes;
using DebugStuff;
using MathNet.Numerics;

namespace FenvaTra
{
    // we need a dialog instance for dialogs to get a unique name
    public class MyDiagInstance<T>
    {

        /// <summary>
        /// The dialog that is active now; the dialogs it displaced wait in myDiagStack.
        /// </summary>
        private T	_Cur_Diag;
        /// <summary>
        /// Setting a non-null value pushes the current dialog, if there is one, and makes the new
        /// value current. Setting null pops the most recently pushed dialog back into place.
        /// Example: set A, then set B, giving stack [A] and current B; then set null, giving
        /// current A and an empty stack. For a value-type T the null branch is never taken.
        /// </summary>
        public T theDiag
        {
            get 
            {
                return _Cur_Diag; 
            }
            set 
            {
                if (value == null)
                {
                    // The current dialog is not pushed here, so it is dropped when the previous
                    // one comes back.
                    _Cur_Diag = myDiagStack.Pop();
                }
                else
                {
                    // The first assignment finds no current dialog and pushes nothing, so the
                    // stack gets no null entry from it.
                    if(_Cur_Diag !=null)
                    {
                        myDiagStack.Push(_Cur_Diag);
                    }
                    // Debug output only; it does not include the dialog's name.
                    DebugStuff.MyDebug.DPrint("Setting dialog here: ");
                   _Cur_Diag = value; 
                }
            }
        }



		/// <summary>
		/// One entry for each non-null assignment made while another dialog was current; a null
		/// assignment removes one.
		/// </summary>
		private MyStackList<T> myDiagStack = new MyStackList<T>();    // for recursive dialogs - state management
    }


	//======================================================================
	//======================================================================
	public class MyDragButton : MyDiagButton
	{
		/// <summary>
		/// Defaults to vertical; the constructor leaves it as is.
		/// </summary>
		public bool isVerticalDrag = true;
		/// <summary>
		/// Passes all arguments to the MyDiagButton XML constructor, which applies the default
		/// button font size; nothing else is set up here.
		/// </summary>
		public MyDragButton(string indent, MyXml xml, string debug_name, MyRectangle rect, MyTouches act)
			: base(indent, xml, debug_name, rect, act)

		{

		}
	  
	}

	//======================================================================
	//======================================================================
	public class MyDrawingResizeBut : MyDiagButton
	{
		/// <summary>
		/// Defaults to vertical; the constructor does not change it.
		/// </summary>
		public bool isVerticalDrag = true;
		public MyDrawingResizeBut(string indent, MyXml xml, string debug_name, MyRectangle rect, MyTouches act)
			: base(indent, xml, debug_name, rect, act)

		{

		}
	  
	}
	//======================================================================
	//======================================================================
	public class MyDrawingAutoRszBut : MyDiagButton
	{
		/// <summary>
		/// Adds no setup beyond the MyDiagButton XML constructor.
		/// </summary>
		public MyDrawingAutoRszBut(string indent, MyXml xml, string debug_name, MyRectangle rect, MyTouches act)
			: base(indent, xml, debug_name, rect, act)

		{

		}
	  
	}
	//===============================================================
	//
	public class MyResizeButton : MyDiagButton
	{
		/// <summary>
		/// Adds no setup beyond the MyDiagButton XML constructor.
		/// </summary>
		public MyResizeButton(string indent, MyXml xml, string debug_name, MyRectangle rect, MyTouches act)
			: base(indent, xml, debug_name, rect, act)
		{

		}
	  
	}
	
	//===============================================================
	//
	public class MyRowNoteResizeBut : MyDiagButton
	{
		/// <summary>
		/// Adds no setup beyond the MyDiagButton XML constructor.
		/// </summary>
		public MyRowNoteResizeBut(string indent, MyXml xml, string debug_name, MyRectangle rect, MyTouches act)
			: base(indent, xml, debug_name, rect, act)
		{

		}
	  
	}
	//=====================================================================
	public class MyVM_ArrowButton : MyDiagButton
	{
		/// <summary>
		/// Adds no setup beyond the MyDiagButton XML constructor.
		/// </summary>
		public MyVM_ArrowButton(string indent, MyXml xml, string debug_name, MyRectangle rect, MyTouches act)
			: base(indent, xml, debug_name, rect, act)	
		{
		}
	}
	//=====================================================================
	public class MyVM_MoveButton : MyDiagButton
	{
		public MyVM_MoveButton(string indent, MyXml xml, string debug_name, MyRectangle rect, MyTouches act)
			: base(indent, xml, debug_name, rect, act)
		{
            // Asks for overlay layers on the two top corners only (2|4 = 6), so CornerMask creates
            // LayerTopLeft and LayerTopRight and leaves the bottom ones null.
            maskingLayers = new CornerMask(this, CornerMask.kTopLeft | CornerMask.kTopRight);
            // The enum is cast to int because WhichCorners stores a plain integer; it is set to
            // TOP, matching the two top-corner layers.
            myRect.WhichCorners = (int) MyRectangle.eCorners.TOP;           
        }
    }
	//===============================================================
	public class MyVM_RightClkButton : MyDiagButton
	{
		public MyVM_RightClkButton(string indent, MyXml xml, string debug_name, MyRectangle rect, MyTouches act)
			: base(indent, xml, debug_name, rect, act)
		{
            // Requests layers for top-left, bottom-left and bottom-right (2|8|16 = 26);
            // LayerTopRight stays null.
            maskingLayers = new CornerMask(this, CornerMask.kTopLeft | CornerMask.kBotLeft | CornerMask.kBotRight);
            myRect.WhichCorners = (int)MyRectangle.eCorners.LEFT;// 2 is the left corners - when mask is in place.
        }
    }
	//=====================================================================
	public class MyVM_LeftClkButton : MyDiagButton
	{
		public MyVM_LeftClkButton(string indent, MyXml xml, string debug_name, MyRectangle rect, MyTouches act)
			: base(indent, xml, debug_name, rect, act)
		{
            // Requests layers for top-right, bottom-left and bottom-right (4|8|16 = 28);
            // LayerTopLeft stays null.
            maskingLayers = new CornerMask(this, CornerMask.kTopRight | CornerMask.kBotLeft | CornerMask.kBotRight);
            myRect.WhichCorners = (int)MyRectangle.eCorners.RIGHT;//1 is the right corners - when mask is in place.
        }
    }

    //=====================================================================
    //=====================================================================
    //mask layer for complex shaped buttons
    public class MyOverLayer
    {
        /// <summary>
        /// Back-reference to the CornerMask that created this layer.
        /// </summary>
        public CornerMask fourCorners;
        /// <summary>
        /// Holds two edges combined with a bitwise OR, such as Top|Left for the top-left corner.
        /// </summary>
        public eBorderType borderType;
        /// <summary>
        /// Stays null until CornerMask.SetupLayerLocs assigns it, and that happens only when the
        /// rectangle has a positive radius.
        /// </summary>
        public MyRectangle rect;

        //Maybe should take in the location of the overlay instead of the box
        public MyOverLayer(string indent, string name, eBorderType b1, eBorderType b2, CornerMask _fourCorners)
        {
            // The indent and name arguments are not kept; only the owning mask and the combined
            // edges are stored.
            fourCorners = _fourCorners;
            borderType = b1 | b2;
        }
    }

    //=====================================================================
    public class CornerMask
    {
        /// <summary>
        /// Each corner uses its own power of two, so the flags can be OR'd together and tested with
        /// &amp;. Bit value 1 belongs to no corner.
        /// </summary>
        public static int kTopLeft = 2;
        public static int kTopRight = 4;
        public static int kBotLeft = 8;
        public static int kBotRight = 16;

        /// <summary>
        /// The stack the mask was built for; setMask replaces it on each call.
        /// </summary>
        public MyStack		    overlayed;
        /// <summary>
        /// Each corner layer is null unless its bit was set in a setMask call.
        /// </summary>
        public MyOverLayer		LayerTopLeft;
        public MyOverLayer		LayerTopRight;
        public MyOverLayer      LayerBotLeft;
        public MyOverLayer      LayerBotRight;

        //maybe pass in xml instead of defaults like cornersize and overlap defaults
        //maybe construct in setMask rather than defining all borders in constructor
        public CornerMask(MyStack _this_, int which = 0)
        {
			// With the default which = 0, no layers are created.
			setMask(_this_, which);
        }

		/// <summary>
		/// Creates a layer only for each bit set in which. Layers created by an earlier call stay
		/// in place when their bit is absent from a later call.
		/// </summary>
		public void setMask(MyStack _this_, int which)
		{
			overlayed = _this_;

			//define the border types
			if ((which & CornerMask.kTopLeft) != 0)
				LayerTopLeft =	new MyOverLayer("", "layerTL", eBorderType.Top, eBorderType.Left, this);
			// Example: which = 26 creates the top-left, bottom-left and bottom-right layers and
			// skips this one.
			if ((which & CornerMask.kTopRight) != 0)
				LayerTopRight =	new MyOverLayer("", "layerTR", eBorderType.Top, eBorderType.Right, this);
			if ((which & CornerMask.kBotLeft) != 0)
				LayerBotLeft =	new MyOverLayer("", "layerBL", eBorderType.Bottom, eBorderType.Left, this);
			if ((which & CornerMask.kBotRight) != 0)
				LayerBotRight =	new MyOverLayer("", "layerBR", eBorderType.Bottom, eBorderType.Right, this);
		}
        
		/// <summary>
		/// Each existing layer becomes a square whose side equals rect.Radius, anchored in its
		/// corner. When Radius is zero or negative, nothing is placed and the layers keep their
		/// earlier rect or null.
		/// </summary>
		public void SetupLayerLocs(string indent, MyRectangle rect)
		{
			//locations for the rectangles
			if (rect.Radius > 0 )
			{
				int side = rect.Radius;
				int x = rect.X;
				int y = rect.Y;
				if (LayerTopLeft != null)	LayerTopLeft.rect = new MyRectangle(new MyPoint(x,y), side, side);
				// Example: X=10, Y=20, W=100, H=40, Radius=8 gives top-right at (102,20),
				// bottom-left at (10,52) and bottom-right at (102,52), each 8 by 8.
				if (LayerTopRight != null)	LayerTopRight.rect= new MyRectangle(new MyPoint(x + (rect.W - side), y), side, side);
				if (LayerBotLeft != null)	LayerBotLeft.rect = new MyRectangle(new MyPoint(x, y + ( rect.H - side)), side, side);
				if (LayerBotRight != null)		LayerBotRight.rect= new MyRectangle(new MyPoint(x + (rect.W - side), y + ( rect.H - side)), side, side);
			}
		}
    }
    //=====================================================================
    //=====================================================================
    public class MyDiagButton : MyButton
	{
        // this is for some debug info so we can see more about the button.
        public eDiagCheckBoxType ButtonType;
        public MyBase misc_MyBase;
//========================================================================
public string DumpExtraStuff()
{
    // Always returns an empty string.
    string outS = "";
    return outS;
}

        //===================================================
        public MyDiagButton(string indent, string str, string debug_name, MyRectangle rect, MyTouches act)
			: base(indent, str, debug_name, rect, act, eHorzAlign.Center)
		{

// The string constructor applies the same default font size and ButtonType reset as the XML
// constructor below.
SetChildren_FontSize(indent, SysConst.kDef_Button_FontSize);
ButtonType = eDiagCheckBoxType.none;
			
		}


		//===================================================
		public MyDiagButton(string indent, MyXml xml, string debug_name, MyRectangle rect, MyTouches act)
			: base(indent, xml, debug_name, rect, act)
		{
			// The font-size trace is printed only when APP.Debug_ShowFontSize is on; the font size
			// is applied in either case.
			if (APP.Debug_ShowFontSize)
			{
DebugStuff.MyDebug.DPrint_whereFrom(DebugStuff.Global.sprintf("{0}{1} set font size: {2} ",indent
    , Dynamics.NamedPtr((object)this)
    ,SysConst.kDef_Button_FontSize ),false,  ".ctor");
			}

SetChildren_FontSize(indent, SysConst.kDef_Button_FontSize);
ButtonType = eDiagCheckBoxType.none;
			
		}

		//==================================================================
		//==================================================================	
		
		public bool handleEnableCheck(string indent, bool sendMsg = true)
		{
			// With no tooltip-state function, the button counts as enabled and the method returns
			// true.
			if (onToolTip_state_func != null)
			{
				bool checkChildren = false;
				// The state is queried with checkChildren false; only its disabled flag is used
				// here.
				var tipState = onToolTip_state_func(indent, this, null, checkChildren);
				if (tipState.disabled)
				{
					// When sendMsg is false, the button is reported as disabled silently, so
					// callers can test it without showing a message box.
					if(sendMsg)
					{
						APP.SendMsgBox_OK(indent,"Button is Disabled here.");
					}
					return false;
				}
			}
			return true;
		}
		//========================================================================
		// empty works
		public override bool isEqualTo(string indent, MyBase n)	// iequatable
		{
			// Types must match exactly, so a subclass instance never equals a plain MyDiagButton.
			// When they match, the member-by-member comparison is left to isEqualTo_recurse,
			// called with a deeper indent.
			if (this.GetType() != n.GetType())
			{
				return false;
			}

			if (!isEqualTo_recurse(indent + "    ", n))
			{
				return false;
			}
			return true;
		}

	}
	//======================================================================
	//======================================================================
public abstract class MyLogicalDiagWinBase : MyLogicalDiagBase
{
		/// <summary>
		/// Backing field for the myGrabBar property.
		/// </summary>
		private MyGrabBar ___myGrabBar;
		public MyResizeBar					myResizeBar;
		public MySize						_prevSize;
		public MyPoint						_prevLoc;
		//===============================
		// myGrabBar
		
		public MyGrabBar myGrabBar {get => ___myGrabBar;
				set => ___myGrabBar = value;
		}
		/// <summary>
		/// Returns the file name, plus four spaces and the local short time of the file's
		/// modification when one is known. Example: "notes.xml    3:15 PM"; the time format depends
		/// on the culture.
		/// </summary>
		public string FilenameDate__title
		{
			get { 
				// A default DateTime marks "no date": it is kept when there is no file info or its
				// Modified value is the default, and then only the name is returned.
				DateTime date = new DateTime();
				if (fileInfo != null)
				{
					date = fileInfo.Modified;
				}
				string fnd = filename;
				if (date != new DateTime())
				{
					fnd = fnd + "    " + date.ToLocalTime().ToShortTimeString().ToString();
				}
				return fnd;
			}
		}
		/// <summary>
		/// Returns the placeholder "no-file-name" when no file info is attached.
		/// </summary>
		public string filename
		{
			get
			{
				if (fileInfo != null)
				{
					return fileInfo.FileName;
				}
				return "no-file-name";
			}
		}
		public bool				dragAllowed = true;
		//=====================================================================
		public MyLogicalDiagWinBase(string indent, string name, MyRectangle rect, eStkDir dir=eStkDir.Horz_LeftRight, eHorzAlign horz= eHorzAlign.Center, eVertAlign vert = eVertAlign.Center)
		:base(indent, name, rect,  dir,  horz,  vert)
		{
			


		}
		//==========================================================
		public void setCurrentPageTitle(string indent, int pageNumber, int pageCount)
		{
			// The grab bar receives text such as "Page-3 of 7". myGrabBar must be assigned before
			// this call, or the write in setPageXofY fails with a NullReferenceException.
			DebugStuff.MyDebug.DPrint_whereFrom(DebugStuff.Global.sprintf("{0} page {1}   of    {2}", indent, pageNumber, pageCount),false, "setCurrentPageTitle");
			setPageXofY(indent, DebugStuff.Global.sprintf("Page-{0} of {1}",pageNumber, pageCount));
		}
		//==========================================================
		public void setPageXofY(string indent, string str)
		{
			// Requires myGrabBar to be assigned.
			myGrabBar.PageXofY =  str;
		}
		// 2 MyGrabBar myGrabBar decls in this .cs file.  2) just below 'public abstract class MyDiagWinBase : MyDialogBase' 
		public string getTitle()
		{
			// The title is read back from the grab bar, not from fileInfo, so it reflects whatever
			// the grab bar currently shows.
			return myGrabBar.getFileNameFromTitle();
		}
		//==========================================================
		public void processKey_Tab(string indent)
		{
		}
		//==========================================================
		public void processKey_Enter(string indent)
		{
		}
	}
	//======================================================================
	//======================================================================
    public abstract class MyLogicalDiagBase : MyLogicalView_Stk
    {
		/// <summary>
		/// Each subclass supplies its own setup and reports success as a bool.
		/// </summary>
		public abstract bool Init_Dialog(string indent);
		/// <summary>
		/// Created on first use by the ___myOriginalRect property, so it is null only until that
		/// property is first read.
		/// </summary>
		public get_set<MyRectangle> this___myOriginalRect = null;
		public string Name;
		//===============================
		// myOriginalRect
		
		public get_set<MyRectangle> ___myOriginalRect { get { if(this___myOriginalRect == null){this___myOriginalRect = new get_set<MyRectangle>();} return this___myOriginalRect;} }
		/// <summary>
		/// Goes through the lazy wrapper, so reading it also creates the wrapper.
		/// </summary>
		public MyRectangle myOriginalRect { get { return ___myOriginalRect.get; } }
		/// <summary>
		/// t defaults to null; the result is whatever the wrapper's set returns.
		/// </summary>
		public MyRectangle setmyOriginalRect(string indent, MyRectangle t = null)
		{
				
				return ___myOriginalRect.set(indent, t);
		}

		//===============================
		

		public int KeyboardToPop = -1;
        //=====================================================================
        public MyLogicalDiagBase(string indent, string name, MyRectangle rect, eStkDir dir=eStkDir.Horz_LeftRight, eHorzAlign horz= eHorzAlign.Center, eVertAlign vert = eVertAlign.Center)
            : base(indent, name, rect, true,  dir,  horz,  vert)
        {
			// Marks the object as a logical dialog in its type bitmask.
			myType.SetBit(bClassType.myLogDialog);
			Name = name;
		}


		//==========================================================
		// put input cursor at this location.
		public static void PutCursorInField(string indent, MyView_Stk diag, MyTextField tf)
		{
			// reset is filled by CalcLogical_LocOffset but not used afterwards.
			bool reset = false;
			// find a point inside the button
			MyPoint clkPt = CalcLogical_LocOffset(indent, tf, out reset, false); // in stack space
			// Adds the field's own location to its offset in stack space, then moves 10 units
			// right and down so the point lands inside the field.
			clkPt += tf.myLoc_Copy;     // offset to this object
			// Example: a stack offset of (40,100) and a field location of (5,20) give a touch at
			// (55,130).
			clkPt += new MyPoint(10, 10);
			                                                        // issue fake touch
			APP.Touch_FIFO.Enqueue(new APP.TouchInfo(indent, diag, clkPt, "TouchUp", APP.TouchInfo.eAct.Up, 1.0f, "PutCursorInField"));
			// The touch is only queued on APP.Touch_FIFO as a touch-up on diag, so the cursor
			// moves when the queue is processed, not during this call.
			DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} add fake touch at: {1}        name: {2}", indent, clkPt.ToString(), Dynamics.NamedPtr((object)tf)) , false, "PutCursorInField");
		}
    }


    //======================================================================
    //======================================================================
    public abstract class MyDiagWinBase : MyDialogBase
	{
		/// <summary>
		/// getTitle reads from this grab bar, so it must be assigned before getTitle is called.
		/// </summary>
		public MyGrabBar					myGrabBar;

		public MyResizeBar			myResizeButton;
		public MySize					_prevSize;
		public MyPoint					_prevLoc;
		/// <summary>
		/// Copy of the title taken before other text is appended to it.
		/// </summary>
		public string					savedTitle;	// backup of name before DP stuff appended to it.
		public bool						dragAllowed=true;
		//=====================================================================
		public MyDiagWinBase(string indent, string name, MyRectangle rect, eStkDir dir=eStkDir.Horz_LeftRight, eHorzAlign horz= eHorzAlign.Center, eVertAlign vert = eVertAlign.Center)
		:base(indent, name, rect,  dir,  horz,  vert)
		{
		}
		// 2 MyGrabBar myGrabBar decls in this .cs file.  1) just above 'public abstract class MyLogicalDiagWinBase : MyLogicalDiagBase' 
		public string getTitle()
		{
			// Fails with a NullReferenceException if myGrabBar has not been assigned.
			return myGrabBar.getFileNameFromTitle();
		}

		//==========================================================
		public void processKey_Tab(string indent)
		{
		}
		//==========================================================
		public void processKey_Enter(string indent)
		{
		}


	}
	//======================================================================
	//======================================================================
	public abstract class MyDialogBase : MyView_Stk
	{
        public string Name;
		public abstract bool Init_Dialog(string indent);


		
		/// <summary>
		/// Each subclass computes its own size and location here.
		/// </summary>
		public abstract void Set_DialogSizeAndLoc(string indent);
		/// <summary>
		/// Each subclass supplies a step that works from the size and location computed in
		/// Set_DialogSizeAndLoc.
		/// </summary>
		public abstract void DoAfterSizeLocCalc(string indent);
        //=====================================================================
        public MyDialogBase(string indent, string name,  MyRectangle rect, eStkDir dir=eStkDir.Horz_LeftRight, eHorzAlign horz= eHorzAlign.Center, eVertAlign vert = eVertAlign.Center)
            :base(indent, name, rect, true,  dir,  horz,  vert)
		{
			// Marks the object as a dialog in its type bitmask.
			myType.SetBit(bClassType.myDialog);

			// Dialogs stretch to fill the available width.
			setIsStretched_w();
            Name = name;
        }

		//==========================================================
		// put input cursor at this location.
		public static void PutCursorInField(string indent, MyView_Stk diag, MyTextField tf)
		{
			// Same steps as MyLogicalDiagBase.PutCursorInField: the field's offset plus its
			// location plus (10,10), then a queued synthetic touch-up on diag.
			bool reset = false;
			// find a point inside the button
			MyPoint clkPt = CalcLogical_LocOffset(indent, tf, out reset, false); // in stack space
			clkPt += tf.myLoc_Copy;     // offset to this object
			clkPt += new MyPoint(10, 10);
			                                                        // issue fake touch
			APP.Touch_FIFO.Enqueue(new APP.TouchInfo(indent, diag, clkPt, "TouchUp", APP.TouchInfo.eAct.Up, 1.0f, "PutCursorInField"));
			DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} add fake touch at: {1}        name: {2}", indent, clkPt.ToString(), Dynamics.NamedPtr((object)tf)) , false, "PutCursorInField");
		}
	}

}
