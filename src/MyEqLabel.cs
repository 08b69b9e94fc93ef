/*
 * A label for equation rows, drawn in the equation-label font and colour, centered, on a clear
 * background with no border. Pressing it selects the enclosing MyEqRow.
 */
namespace FenvaTra
{
using System.Windows.Forms;
using DebugStuff;
using Microsoft.VisualBasic;
using MathNet;

// ================================================================================

public class MyEqLabel : MyLabel
{
public string DumpExtraStuff ( )
	{
		return base.DumpExtraStuff ();
	}


public MyEqLabel ( string indent, string value, MyRectangle rect )
		: base (indent, value, rect, SysConst.kDef_EqLabel_FontSize, eHorzAlign.Center, SysConst.kDef_EqLabel_FontColor, null, MyColors.Clear, new MyTouches (LabelPressed, APP.DoNothing))
	{
		myType.SetBit (bClassType.myEqLabel);
		_myBorderLineWidth = 0;
}

/// <summary>
/// Casts the touched object to MyBase and asks it for its equation row. When none is found, nothing
/// is selected, but either way the keyboard is left on.
/// </summary>
public static eKeyBehavior LabelPressed ( object o )
{
	string indent = "label: ";
	MyBase LL = (MyBase)(o);
	MyEqRow selRow = LL.Get_myEqRow (false);
	if (selRow != null)
	{
		APP.Set_Selected (indent, selRow, 0, false, false);
	}
	return eKeyBehavior.LeaveKeyboard_On;
}
public void  OnMyTouch ( string indent, object obj )
{
	MyDebug.DPrint (Global.sprintf ("{0}{1}", indent, Dynamics.NamedPtr (this)));
}

}
}
