/*
 * Provides a floating comment cell: a left-aligned multi-line stack with the single-equation
 * comment back color, marked with the cell type bit. Equality requires the same runtime type, then
 * a recursive comparison.
 */
using System.Linq; 
using System.Windows.Forms; 
using DebugStuff;
using static DebugStuff.Global;

namespace FenvaTra
	{
	public class MyFloatCmt : MyMultiLineStk
		{

      public string SS_NamedPtr { get {return AddLeading_Hex( "Flt_Cell", myInstance );}}
      private int    myInstance;



      public static int instance = 1;
      /// <summary>
      /// The font is three quarters of the default node size using integer division. For example,
      /// 40 gives 30 and 42 gives 31.
      /// </summary>
      public MyFloatCmt(string indent, MyRectangle rect, eHorzAlign horz = eHorzAlign.Left) 
         : 
         base( indent += "MyFloatCmt: ", rect, new MySize( 6, 1 ), new MySize( 0, 1 ), new FontDef( SysConst.kDef_Node_FontSize * 3 / 4) , SysConst.kDef_SingleEq_Cmt_BackColor, eHorzAlign.Left)
			{
			myType.SetBit( bClassType.myCell );
         if(! Dynamics.is_MyStack_Type(this))
            MyAssert_.DoAssert_("This dynamic thing fails in a macbook.  Therefore every class derived from MyStack must be included);");
         }

      public string DumpExtraStuff()
         {
         return base.DumpExtraStuff();
         }
      public override bool isEqualTo(string indent, MyBase n)
         {
         if (GetType() != n.GetType()) return false;

         return isEqualTo_recurse( indent + "    ", n);						
         }
		}
	}
