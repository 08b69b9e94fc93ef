/*
 * A selectable multi-line message block that refers to a chat entry through myChatEntry.
 * makeInstance only forwards to the constructor. The constructor hands layout and styling straight
 * to the base, then swaps the cell type bit for the message bit and enables selection.
 */
namespace FenvaTra
{
using System.Windows.Forms;
using MathNet;


// ================================================================================

/***

             MyMessage

***/

// ================================================================================

public class MyMessage : MyMultiLineStk
{

	public TMA_Cloud.MyChatMsgEntry myChatEntry;

	// ==================  fct  ==================
	static public MyMessage  makeInstance ( string indent, MyRectangle rect, MySize margins, MySize innerMargins, FontDef fontDef, MyColor backColor, eHorzAlign horz )
	{
		MyMessage MM = new MyMessage (indent, rect, margins, innerMargins, fontDef, backColor, horz);
		return MM;
	}
	// ==================  fct  ==================
	public MyMessage ( string indent, MyRectangle rect, MySize margins, MySize innerMargins, FontDef fontDef, MyColor backColor, eHorzAlign horz )
		: base (indent, rect, margins, innerMargins, fontDef, backColor, horz)
	{
		// With the cell bit cleared, checks on the type bitmask see a message rather than a cell.
		myType.ClrBit (bClassType.myCell);
		myType.SetBit (bClassType.myMessage);
		isSelectable = true;
	}
	// ==================  fct  ==================
	public override bool  isEqualTo ( string indent, MyBase n )
	{
		if (GetType () != n.GetType())
		{
			return false;
		}
		return isEqualTo_recurse (indent + "    ", n);
	}


}
}
