/*
 * A full-width comment block built on MyMultiLineStk. The constructor fixes its font at three
 * quarters of the node font size, plus its background, margins and xml element name, and marks it
 * with the comment type bit. The label getter and setter both go through the first child, which
 * they cast to MyTextField, so that child must exist and be a text field. isEmpty looks only at
 * the child count of the first row, and isEqualTo compares only objects of the same runtime type.
 */
namespace FenvaTra
{
using System.Windows.Forms;
using DebugStuff;
using Microsoft.VisualBasic;
using MathNet;



// ================================================================================

/***

             MyComment

***/

// ================================================================================

public class MyComment : MyMultiLineStk
{

public string SS_NamedPtr
{
	get
	{
		return Global.AddLeading_Hex ("Comment", myInstance);
	}
}


// ==================  class vars  ==================
public static int instance = 1;


// ==================   vars  ==================
private int myInstance;

/// <summary>
/// The direct cast throws InvalidCastException when the first child is some other type.
/// </summary>
public string GetMyLabel (  )
{
	MyTextField _myTextField = (MyTextField) ChildFirst ();
	return _myTextField.GetMyString ();
}

public void  SetMyLabel ( string label )
{
	MyTextField _myTextField = (MyTextField) ChildFirst ();
	_myTextField.SetMyString ("", label, "");
}

 /// <summary>
 /// Adds up myWidth over the list; when APP.isValid rejects the list, the result stays 0.
 /// </summary>
 private int getWordWidth (MyArrayList<MyBase> list)
{
	int w = 0;
	if (APP.isValid(list, 1))
	{
		foreach (var kid in list)
		{
			w += kid.myWidth;
		}
	}

	return w;
}


 public bool isEmpty()
{
	bool b = true;
	// Returns true unless there is a child and the first row's Count differs from 1; e.g. a first
	// row holding exactly one element still counts as empty.
	if (this.HasChildren() && this.Count >= 1) // there is just 1 row
	{
		MyBase row = this.ChildAt(0);

		if (row.Count != 1) // row has no Children
		{
			b = false;

        }
	}
	return b;
}


// ==================  fct  ==================
public MyComment ( string indent, string name )
		: base ((indent = indent + "MyComment: "), new MyRectangle (200, 20), new MySize (6, 1), new MySize (0, 1), new FontDef (SysConst.kDef_Node_FontSize * 3 / 4), SysConst.kDef_SingleEq_Cmt_BackColor, eHorzAlign.invalid)
	{
		myType.SetBit (bClassType.myEqCmt);
		_myAttr.matched_w = false;
		_myAttr.stretch_w = true;
		_myAttr.justify = eHorzAlign.invalid;
		_myAttr.no_cursor = true;
		_myXmlElement = "my_eq_cmt";


		setPercentage_Width (100);
		setIsStretched_w ();
        Set_fixed_MinSize(indent);
        myMargins = new MySize(1, 1);
	}
// ==================  fct  ==================
public override bool  isEqualTo ( string indent, MyBase n )
{
	// A subclass instance never equals a base instance; only same-type nodes reach the recursive
	// comparison.
	if (GetType () != n.GetType ())
		{
			return false;
		}
		return isEqualTo_recurse (indent + "    ", n);
	}


}
}
