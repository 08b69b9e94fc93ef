/*
 * A drawing row: a horizontally centered stack meant to hold an equation label at position 0 and a
 * MyDrawing at position 1, with a lazily created bitmap cache. Its label and drawing accessors and
 * its emptiness check follow the comment row and key off exactly two children.
 */
namespace FenvaTra
{
using DebugStuff;
using System.Windows.Forms;

// ================================================================================

/***

             MyEqRowDrw

***/

// ================================================================================

public class MyEqRowDrw : MyStack
{

public string SS_NamedPtr
{
	get
	{
		return Global.AddLeading_Hex ("EqRowDrw", myInstance);
	}
}


// ==================  class vars  ==================
public static int instance = 1;


// ==================   vars  ==================
private int myInstance;

/// <summary>
/// Created on the first read of myBmpCache with this row as owner; MyBitmapCache.isIn finds
/// membership for this type through the drawn shape and the drawing.
/// </summary>
private MyBitmapCache __myBmpCache;
public MyBitmapCache myBmpCache
{
	get
    {
        if (__myBmpCache == null)
        {
	        __myBmpCache = new MyBitmapCache(this);
        }
        return __myBmpCache;
    }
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
	if (back_color != null)
    {
        _myTextField._myBackgroundColor = back_color;

	}
}

 /// <summary>
 /// Same rule as the comment row: the row is non-empty only when the second child holds one mrow
 /// whose child count is not one. Every other shape, including fewer or more than two children,
 /// reads as empty.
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

public MyDrawing Drawing
{
	get
	{
        if((Count == 2) && ChildAt(1) as MyDrawing != null)
        {
            return (MyDrawing)ChildAt(1);
        }        
       return null;
	}

}


// ==================  fct  ==================
public MyEqRowDrw ( string indent, string name )
		: base ((indent = indent + "EqRow_Drw: "), name, null, false, eStkDir.Horz_LeftRight, eHorzAlign.Center, eVertAlign.Center)
	{
		// Unlike the comment row it is centered and not multi-line, though it uses the comment
		// font size and minimum-size constant.
		_myXmlElement = "my_eqrow_drw";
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

}

}
