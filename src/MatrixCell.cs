using System.Linq;
using System.Windows.Forms;
using DebugStuff;
using static DebugStuff.Global;

namespace FenvaTra
	{
	/// <summary>
	/// A single entry of a matrix. my_m_Row and my_m_Col appear in its debug name.
	/// </summary>
	public class MatrixCell : MyTextField
      {
      public string SS_NamedPtr { get {return AddLeading_Hex( sprintf( "MtxCell_{0}:{1}", my_m_Row, my_m_Col ), myInstance );}}
      private int    myInstance;
      /// <summary>1-based row of this entry in its table (0 when it is in no table).</summary>
      public int my_m_Row { get { MyTableRow row = Get_Parent_ClassType<MyTableRow>(this); return row == null ? 0 : row.myIndex + 1; } }
      /// <summary>1-based column of this entry in its table row (0 when it is in no table).</summary>
      public int my_m_Col { get { MyTableCell cell = Get_Parent_ClassType<MyTableCell>(this); return cell == null ? 0 : cell.myIndex + 1; } }



      public static int instance = 1;
      /// <summary>
      /// The rect and horz parameters are not passed on; only the indent and element name reach the
      /// base.
      /// </summary>
      public MatrixCell(string indent, MyRectangle rect, eHorzAlign horz = eHorzAlign.Center) 
         : base( indent += "MatrixCell: ", "matrixcell")
			{
			myType.SetBit( bClassType.myCell );
         if (!Dynamics.is_MyStack_Type(this))
            MyAssert_.DoAssert_("This dynamic thing fails in a macbook.  Therefore every class derived from MyStack must be included);");
         }
		}
	}
