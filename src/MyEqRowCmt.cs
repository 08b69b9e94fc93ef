/*
 * A comment row: a horizontal multi-line stack meant to hold two children, an equation label at
 * position 0 and a comment at position 1. It has the same lazily created bitmap cache and changed
 * flag as an equation row. The label and comment accessors and the width check key off Count == 2
 * and return null or zero otherwise, while isEmpty reports empty for any other shape.
 * HandleKeystroke_Insert parses xml into a temporary stack and passes each of its children, in
 * order, to the application's keystroke handler.
 */
namespace FenvaTra
{
using DebugStuff;
using System;
using System.Windows.Forms;


// ================================================================================

/***

             MyEqRowCmt

***/

// ================================================================================

public class MyEqRowCmt : MyStack
{

public string SS_NamedPtr
{
	get
	{
		return Global.AddLeading_Hex ("EqRowCmt", myInstance);
	}
}


// ==================  class vars  ==================
public static int instance = 1;


// ==================   vars  ==================
private int myInstance;

/// <summary>
/// A public backing field, so code that reads it directly sees null until myBmpCache has been read
/// once.
/// </summary>
public MyBitmapCache __myBCRow;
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


public string GetMyLabel (  )
{
	MyTextField _myTextField = (MyTextField) ChildFirst ();
	return _myTextField.GetMyString ();
}

public void  SetMyLabel ( string label, MyColor back_color = null)
{
	MyTextField _myTextField = (MyTextField) ChildFirst ();
    _myTextField.SetMyString ("", label, "");
    // The colour is applied only when given; a null keeps the existing background.
    if (back_color != null)
    {
        _myTextField._myBackgroundColor = back_color;
	}
}

 /// <summary>
/// it is possible to have the content of rows more wide than the sum of the col max widths!!
/// when this occurrs we need to take like the balance column, and widen it a bit
/// </summary>
/// <param name="indent"></param>
/// <returns></returns>

 public int getContentWidth (string indent)
{
    // Returns the label's myW plus the comment's ChildrenSize_W only when there are exactly two
    // children; any other count gives 0. Each call also prints the width and dumps the whole row.
    int w = 0;
	if (this.Count == 2) // there is a MyComment in here.
	{
		w = this.ChildAt(0).myW + this.ChildAt(1).ChildrenSize_W;
	}
	MyDebug.DPrint((Global.sprintf("{0}{1}   width: {2}", indent, Dynamics.NamedPtr(this), w)));
	this.DumpAll(indent);
    
	return w;

}


 /// <summary>
 /// Non-empty only when the second child holds exactly one element named mrow, and that element
 /// does not have exactly one child. An mrow with one child counts as empty; one with none or
 /// several does not. Any other shape reads as empty.
 /// </summary>
 public bool isEmpty()
{
	bool b = true;
	if (this.HasChildren() && this.Count == 2)
	{
		if (this.ChildAt(1).Count == 1 && this.ChildAt(1).ChildFirst()._myXmlElement == "mrow") // row is MyRow
		{
			if (this.ChildAt(1).ChildFirst().HasChildren() && this.ChildAt(1).ChildFirst().Count == 1) // row has no Children
			{
				// mycmt
            }
			else
			{
				b = false;
			}
		}
	}
	return b;



}
public MyEqLabel Label
{
	get
	{
        if((this.Count == 2 && this.ChildAt(0) as MyEqLabel != null))
        {
            return (MyEqLabel) ChildAt(0);
        }
        return null;
    }

}

public MyComment Comment
{
	get
	{
        if((Count == 2) && ChildAt(1) as MyComment != null)
        {
            return (MyComment)ChildAt(1);
        }        
       return null;
	}

}


// ==================  fct  ==================
public MyEqRowCmt ( string indent, string name )
		: base ((indent = indent + "EqRow_Cmt: "), name, null, false, eStkDir.Horz_LeftRight, eHorzAlign.Left, eVertAlign.Center)
{
    // Sets the xml name, multi-line mode and comment font, then full matched width and the fixed
    // minimum size shared with the drawing row.
    _myXmlElement = "my_eqrow_cmt";

		isMultiLine = true;
		_myStkFontDef = new FontDef (SysConst.kDef_EqCmt_FontSize);

		setPercentage_Width (100);
		setMatchedSib_Width ();

		Set_fixed_MinSize (indent, SysConst.kFixedMinSz_EqRowCmt);
	}
// ==================  fct  ==================
public override bool  isEqualTo ( string indent, MyBase n )
{
    if (GetType () != n.GetType ())
		{
			return false;
		}
		return isEqualTo_recurse (indent + "    ", n);
	}

/// <summary>
/// Each parsed child is detached from the temporary stack before it is handed on. An exception is
/// dumped, not rethrown, so children already inserted stay in place.
/// </summary>
public void HandleKeystroke_Insert(string indent, string text_xml)
{
	try
    {
        if (APP.isValid(text_xml))
        {
            // make all the elements
            MyStack node_to_dropIn = (MyStack)ML.MakeFromXml(indent, text_xml);
            // insert into this tree
            var kids = node_to_dropIn.ChildListToArray();
            MyForEach<MyBase> eKid = new MyForEach<MyBase>(kids, false);
            var maxIdx = eKid.Length - 1;
		    for (; eKid.inRange; eKid.next()) {
                var kid = eKid.current;
			    kid.RemoveMe(indent);
                bool _isLeftOfFracDiv = false;
                bool _noNewEq_requested = true;
                bool setFocus = true;
                bool keepCursor = true;
                // Only the last child requests a new equation and turns off focus and cursor
                // keeping; e.g. with three children maxIdx is 2, so indexes 0 and 1 keep the
                // cursor and index 2 releases it.
                if (eKid.currentIdx == maxIdx)
                {
                    _noNewEq_requested = false;
                    setFocus = false;
                    keepCursor = false;
                }

                APP.HandleKeystroke(indent, kid, keepCursor, setFocus, _isLeftOfFracDiv, _noNewEq_requested);
            }

        }
    }
    catch (Exception ex)
    {
        Global.DumpException (ex);
    }


}



}




}
