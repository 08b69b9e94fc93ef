/*
 * MyBitmapCache holds one cached bitmap object for a row container (MyEqRow, MyEqRowCmt or
 * MyEqRowDrw). It also records the xml string, row index, parent index and size that bitmap was
 * made for, so callers can check whether it still matches. Each of the three row types creates its
 * cache on the first read of myBmpCache and passes itself as myRow. Static helpers dispatch on an
 * element's runtime type to reach that cache, to test the DrawingToBM flag, or to clear it.
 * MyEqRow is a horizontal stack whose children sit at fixed positions (label, left side, balance,
 * right side), with typed accessors, a content-width sum and a changed flag.
 */
namespace FenvaTra
{
using DebugStuff;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing.Printing;


// ================================================================================

/***

             MyBitmapCache

***/

// ================================================================================
///<summary>
/// since a LabelStk is a virtualized control, it is deleted to free memory.
/// therefore the enclosing LabelStk  is null. delaing with a bit of coding to look
/// for the parent, but need a place to store the cache.
/// I think  a better way would have been to create a new parent for these types
/// which would in-turn, have its width, height to fit.
/// </summary>

public class MyBitmapCache
{
/// <summary>
/// setMyGraphicsBM dereferences myRow, so it needs a non-null row; the is_ properties and isIn
/// accept a null row and then report false.
/// </summary>
public MyBitmapCache ( MyStack row )
{
	myRow = row;
}

public bool is_EqRow
{
	get
	{
		return myRow != null && myRow is MyEqRow;
	}
}
public bool is_EqRowCmt
{
	get
	{
		return myRow != null && myRow is MyEqRowCmt;
	}
}
public bool is_EqRowDrw
{
	get
	{
		return myRow != null && myRow is MyEqRowDrw;
	}
}

/// <summary>
/// True when the element itself, or its direct parent, is one of the three row types and that row's
/// cache has DrawingToBM set. Only one parent level is checked, so a deeper descendant returns
/// false. Reading myBmpCache creates a cache that does not exist yet.
/// </summary>
public static bool doingDrawingToBM(MyBase lb)
{
	if (lb == null)
    {
	    return false; // based on logic, next lines would throw exceptions
    }
	if ((lb as MyEqRow != null && (lb as MyEqRow).myBmpCache.DrawingToBM) || 
		(lb._myParent as MyEqRow != null && (lb._myParent as MyEqRow).myBmpCache.DrawingToBM) ||
		(lb as MyEqRowCmt != null && (lb as MyEqRowCmt).myBmpCache.DrawingToBM) ||
		(lb._myParent as MyEqRowCmt != null && (lb._myParent as MyEqRowCmt).myBmpCache.DrawingToBM) ||
		(lb as MyEqRowDrw != null && (lb as MyEqRowDrw).myBmpCache.DrawingToBM) ||
		(lb._myParent as MyEqRowDrw != null && (lb._myParent as MyEqRowDrw).myBmpCache.DrawingToBM))
    {
	    return true;
    }
	return false;
}

/// <summary>
/// When _this_ is not one of the three row types, both the result and the_eq_row stay null. For a
/// row type the cache is never null, because myBmpCache builds it on demand.
/// </summary>
public static MyBitmapCache  getBCRow ( MyBase _this_, out MyStack the_eq_row)
{
	the_eq_row = null;
	MyBitmapCache BC = null;
	if (_this_ != null)
	{
		if (_this_ as MyEqRow != null)
		{
			the_eq_row = (MyEqRow)_this_;
			BC = ((MyEqRow)_this_).myBmpCache;
		}
		if (_this_ as MyEqRowCmt != null)
		{
			the_eq_row = (MyEqRowCmt)_this_;
			BC = ((MyEqRowCmt)_this_).myBmpCache;
		}
		if (_this_ as MyEqRowDrw != null)
		{
			the_eq_row = (MyEqRowDrw)_this_;
			BC = ((MyEqRowDrw)_this_).myBmpCache;
		}
	}
	return BC;
}

/// <summary>
/// Drops the bitmap, xml and recorded size through clrMyGraphicsBM; any other element type is
/// ignored.
/// </summary>
public static void ClearGraphicsBM(string indent, MyBase _this_)
{
	if (_this_ == null)
    {
	    return;
    }
	if (_this_ as MyEqRow != null)
    {
	    (_this_ as MyEqRow)?.myBmpCache?.clrMyGraphicsBM(indent);
    }
	if (_this_ as MyEqRowCmt != null)
    {
	    (_this_ as MyEqRowCmt)?.myBmpCache?.clrMyGraphicsBM(indent);
    }
	if (_this_ as MyEqRowDrw != null)
    {
	    (_this_ as MyEqRowDrw)?.myBmpCache?.clrMyGraphicsBM(indent);
    }
}

/// <summary>
/// Checks membership by asking lb for its enclosing row with the getter that matches this cache's
/// row type. For a drawing row the lookup goes drawn shape, then drawing, then its MyEqRowDrw, and
/// any missing link gives false.
/// </summary>
public bool isIn (string indent, MyBase lb)
{
	bool b = false;
	if (lb == null || myRow == null)
    {
	    return b;
    }
	if (myRow as MyEqRow != null)
    {
	    b = lb.Get_myEqRow(false) == myRow;
    }

	else if (myRow as MyEqRowCmt != null)
    {
	    b = lb.Get_myEqRowCmt(false) == myRow;
    }
	else if (myRow as MyEqRowDrw != null)
    {
	    MyDrawnShape _myDrawnShape = lb.Get_myDrawnShape(false);
	    MyDrawing _myDrawing = _myDrawnShape?.Get_myDrawing(false);
	    b = _myDrawing?.Get_myEqRowDrw(false) == myRow;
    }  
	return b;
}


// ==================  class vars  ==================
// ==================  class vars  ==================
// ==================  class vars  ==================
// ==================   vars  ==================


public bool DrawingToBM;

/// <summary>
/// Width and height recorded by setMyGraphicsBM; both fall back to 0 on a clear, since w and h
/// default to 0.
/// </summary>
public int _W;
public int _H;
/// <summary>
/// Written only by setMyGraphicsBM, so the xml, indices and size are updated together with the
/// bitmap.
/// </summary>
private object ___myGraphicsBM;
public MyStack myRow;
public object myGraphicsBM
{
	get
	{
		return ___myGraphicsBM;
	}
	// NO set for myGraphicsBM !! use setMyGraphicsBM()
}




/// <summary>
/// Row index at the time the bitmap was stored; the setter prints a trace when
/// APP.Debug_BitmapCache is on.
/// </summary>
private int ___myGraphicsBM_forMyIdx;
public int myGraphicsBM_forMyIdx
{
	get
	{
		return ___myGraphicsBM_forMyIdx;
	}
	set
	{
		___myGraphicsBM_forMyIdx = value;
		if (APP.Debug_BitmapCache)
        {
	        MyDebug.DPrint_whereFrom (Global.sprintf("setting too: {0}", ___myGraphicsBM_forMyIdx));
        }
	}
}

/// <summary>
/// Parent index at the time the bitmap was stored; when the row has no parent, setMyGraphicsBM
/// leaves the earlier value in place.
/// </summary>
private int ___myGraphicsBM_forParIdx;
public int myGraphicsBM_forParIdx
{
	get
	{
		return ___myGraphicsBM_forParIdx;
	}
	set
	{
		___myGraphicsBM_forParIdx = value;
		if (APP.Debug_BitmapCache)
        {
	        MyDebug.DPrint_whereFrom (Global.sprintf("setting too: {0}", ___myGraphicsBM_forParIdx));
        }
	}
}

private string ___myGraphicsBM_forXml; // string of xml of what this bitmap is FOR
public string myGraphicsBM_forXml
{
	get
	{
		return ___myGraphicsBM_forXml;
	}
	set
	{
		___myGraphicsBM_forXml = value;
		if (APP.Debug_BitmapCache)
        {
	        MyDebug.DPrint_whereFrom (Global.sprintf("setting too: {0}", ___myGraphicsBM_forXml));
        }
	}
}

// ==================  fct  ==================
public void  clrMyGraphicsBM ( string indent )
{
	setMyGraphicsBM (indent, null, "");
}
/// <summary>
/// Stores the bitmap and its metadata in one step, and a null value forces xml to empty. E.g.
/// storing a bitmap with w 300 and h 40 for a row at index 2 under a parent at index 5 records _W
/// 300, _H 40, forMyIdx 2 and forParIdx 5.
/// </summary>
public void  setMyGraphicsBM ( string indent, object value, string xml, int w = 0, int h = 0 )
{
	if (value == null)
	{
		xml = "";
		if (___myGraphicsBM != null)
		{
			if (APP.Debug_BitmapCache)
			{
				MyDebug.DPrint_whereFrom (Global.sprintf ("{0} {1} ----------------- Clearing myGraphicsBM: Null", indent, myRow.namedPtr));
			}
		}
	}
	else
	{
		if (APP.Debug_BitmapCache)
		{
			MyDebug.DPrint (Global.sprintf ("{0} {1} ----------------- setting myGraphicsBM: {2}   w:h {3}:{4} ", indent, myRow.namedPtr, (value.GetHashCode ()), w, h));
			MyDebug.DPrint (Global.sprintf ("{0} {1} ----------------- setting myGraphicsBM_forXml: {2} ", indent, myRow.namedPtr, xml));
		}
	}
	___myGraphicsBM = value;
	myGraphicsBM_forXml = xml;
	myGraphicsBM_forMyIdx = myRow.myIndex; // trickly either way, could be a MyEqRow or clientRow / MyLabelStk
    if (myRow._myParent != null)
    {
	    myGraphicsBM_forParIdx = myRow._myParent.myIndex; // trickly either way, could be a MyEqRow or clientRow / MyLabelStk
    }

	_W = w;
	_H = h;
}
}



// ================================================================================

/***

             MyEqRow

***/

// ================================================================================

///<summary>
/// the fact is not really stated, but MyEqRow use this indent param as the fctBaseName PrintOut:  EqRow:
/// </summary>

public class MyEqRow : MyStack
{

/// <summary>
/// Debug name made from the EqRow prefix and myInstance.
/// </summary>
public string SS_NamedPtr
{
	get
	{
		return Global.AddLeading_Hex ("EqRow", myInstance);
	}
}

/// <summary>
/// Built lazily by myBmpCache with this row as owner, so that property never returns null.
/// </summary>
private MyBitmapCache __myBCRow;
public MyBitmapCache myBmpCache
{
	get
    {
        if (__myBCRow == null)
        {
	        __myBCRow = new MyBitmapCache(this);
        }
        return __myBCRow;
    }
}

/// <summary>
/// Child positions of the four parts; the Label, LeftCell, Balance and RightCell accessors use
/// these same positions 0 to 3.
/// </summary>
public const int kLabel_idx = 0;
public const int kLeftSide_idx = 1;
public const int kBalance_idx = 2;
public const int kRightSide_idx = 3;

// these are the printed numbers. they start at 1
public static int  kLabel_myCol { get {return 1;} }
public static int  kLeft_myCol { get {return 2;} }
public static int  kBal_myCol { get {return 3;} }
public static int  kRight_myCol { get {return 4;} }


// ==================  class vars  ==================
// ==================  class vars  ==================
// ==================  class vars  ==================

public static int instance = 1;


// ==================   vars  ==================
private int myInstance;

/// <summary>
/// set_isRowChanged prints the old value, then sets the flag; clr_isRowChanged returns the old
/// value and resets it, so a caller can test and clear in one call.
/// </summary>
public bool IsRowChanged;
public void set_isRowChanged(string indent)
{
	MyDebug.DPrint(Global.sprintf("{0}{1}      was {2}", indent, namedPtr, IsRowChanged));
	IsRowChanged = true;
}

public bool clr_isRowChanged(string indent)
{
	bool b = IsRowChanged;
	IsRowChanged = false;
	MyDebug.DPrint(Global.sprintf("{0}{1}", indent, namedPtr));
	return b;
}

/// <summary>
/// The null-conditional call returns null when there is no first child, but a first child of
/// another type still makes the cast throw.
/// </summary>
public string GetMyLabel (  )
{
	MyTextField _myTextField = (MyTextField) ChildFirst ();
	return _myTextField?.GetMyString ();
}

/// <summary>
/// Assigns back_color even when it is null, replacing any earlier background of the label field.
/// </summary>
public void  SetMyLabel ( string label, MyColor back_color = null )
{
	MyTextField _myTextField = (MyTextField) ChildFirst ();
	_myTextField.SetMyString ("", label, "");
	_myTextField._myBackgroundColor = back_color;
}

public bool isNewRow
{
	get
    {
        return _myAttr.isNewRow;
    }
}

public MyEqLabel Label
{
	get
	{
        // Requires more than one child, so a row holding only its label returns null here.
        if((Count > 1) && ChildAt(0) as MyEqLabel != null)
        {
            return (MyEqLabel)ChildAt(0);
        }        
       return null;
	}

}

public MyCell LeftCell 
{
	get
	{
        // Each cell accessor checks that Count reaches its position and that the child there is a
        // MyCell; otherwise it returns null rather than throwing.
        if((Count > 1) && ChildAt(1) as MyCell != null)
        {
            return (MyCell)ChildAt(1);
        }        
       return null;
	}

}
public MyCell Balance
{
	get
	{
        if((Count > 2) && ChildAt(2) as MyCell != null)
        {
	        return (MyCell)ChildAt(2);
        }        

	    return null;
	}
}
public MyCell RightCell
{
	get
	{
        if((Count > 3) && ChildAt(3) as MyCell != null)
        {
	        return (MyCell)ChildAt(3);
        }        

	    return null;
	}

}
 /// <summary>
/// it is possible to have the content of rows more wide than the sum of the col max widths!!
/// when this occurrs we need to take like the balance column, and widen it a bit
/// </summary>
/// <param name="indent"></param>
/// <returns></returns>

 public int getContentWidth(string indent)
{
	// Adds the label's myW to the ChildrenSize_W of each cell, and a missing part counts 0. E.g.
	// label 30, left 120, balance 20 and right 80 give 250.
	int w_label = Label != null ? Label.myW : 0;
	int w_leftSide = LeftCell != null ? LeftCell.ChildrenSize_W : 0;
	int w_balance = Balance != null ? Balance.ChildrenSize_W : 0;
	int w_rightSide = RightCell != null ? RightCell.ChildrenSize_W : 0;

	int w = w_label + w_leftSide + w_balance + w_rightSide;
	return w;

}


// ==================  fct  ==================
public MyEqRow ( string indent, string name )
		: base ((indent + "EqRow: "), "", null, false, eStkDir.Horz_LeftRight, eHorzAlign.Left, eVertAlign.Center)
{
		// Sets the type bit and xml name, then requests 100 percent width matched with sibling
		// rows.
		myType.SetBit (bClassType.myEqRow);
		_myXmlElement = "my_eqrow";

		setPercentage_Width (100);
		setMatchedSib_Width ();
	}
// ==================  fct  ==================
public override bool  isEqualTo ( string indent, MyBase n )
{
		// Objects of different runtime types are never equal; same-type rows are compared
		// recursively.
		if (GetType () != n.GetType ())
		{
			return false;
		}
		return isEqualTo_recurse (indent + "    ", n);
	}

public bool hasNoteShape
{
	get
    {
        // Scans every note shape on this row's page and returns true as soon as any of its five
        // anchors (top, bottom, left, right, end point) resolves to this row. With no page, or
        // when APP.isValid rejects the list, the result is false.
        var page = Get_myPage (false);
        if (page != null && APP.isValid(page.NoteShape_List))
        {
            foreach (var note in page.NoteShape_List.ToArray())
            {
                var top = note.top?.theMB;
                var bottom = note.bottom?.theMB;
                var left = note.left?.theMB;
                var right = note.right?.theMB;
                var endPt = note.endPt?.theMB;
                var element = top?.Get_myEqRow (false);
                if (element == this)
                {
                    return true;
                }
                element = bottom?.Get_myEqRow (false);
                if (element == this)
                {
                    return true;
                }
                element = left?.Get_myEqRow (false);
                if (element == this)
                {
                    return true;
                }
                element = right?.Get_myEqRow (false);

                if (element == this)
                {
                    return true;
                }
                element = endPt?.Get_myEqRow (false);
                if (element == this)
                {
                    return true;
                }
            }

        }
        return false;
    }
}


}
}
