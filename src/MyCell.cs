/*
 * Acts as a cell in an equation row. The constructor sets the cell type bit and asserts that the
 * runtime type is registered as a stack type. The role properties look up the enclosing equation
 * row, drawing or matrix cell and compare against it, passing false to each lookup.
 * getAllMBs_recur flattens an element tree into its non-stack leaves, and getRowNoteMBs runs it
 * over a right cell's row note. GetWholeCellForDrag serializes the cell that encloses a dragged
 * element.
 */
using System.Linq;
using System.Windows.Forms;
using DebugStuff;
using static DebugStuff.Global;
using System.Xml;

namespace FenvaTra
	{
	public class MyCell : MyTextField
      {
	   public string SS_NamedPtr { get { return isBalanceCell ? AddLeading_Hex("Bal", myInstance) : AddLeading_Hex("Cell", myInstance);} }
      private int    myInstance;

      public static int instance = 1;
      public static int kDefaultNodeFontSize = 60;
      
      public MyCell(string indent, MyRectangle rect, eHorzAlign horz = eHorzAlign.Left) : base( indent += "MyCell: ", "mycell")
			{
			myType.SetBit( bClassType.myCell );
         if (!Dynamics.is_MyStack_Type(this))
            MyAssert_.DoAssert_("This dynamic thing fails in a macbook.  Therefore every class derived from MyStack must be included);");
         }
      public string DumpExtraStuff()
         {
         return base.DumpExtraStuff();
         }

      /// <summary>
      /// True only when the cell has exactly two children, the second is a MyRowNote and the first
      /// is an empty box or empty space. Any other child count, including a cell with only its
      /// note, gives false.
      /// </summary>
      public bool isEmpty
         {
         get
            {
            if (this.Count == 2)
               if (this.ChildAt(1) is MyRowNote)
                  if (this.ChildAt(0).isEmptyBox || this.ChildAt(0).isEmptySpace)
                     return true;

            return false;
            }
         }

      public bool isDrawingCell { get { return Get_myDrawing(false) != null; } }
      public bool isBalanceCell { get { return Get_myEqRow(false)?.Balance == this; } }
      public bool isLeftCell    { get { return Get_myEqRow(false)?.LeftCell == this; } }
      public bool isRightCell    { get { return Get_myEqRow(false)?.RightCell == this; } }
      public bool isMatrixCell  { get { return Get_MatrixCell(false) != null; } }
      // The column read from my_col: label 1, left 2, balance 3, right 4 (MyEqRow.k*_myCol).
      public int myCol { get { return _myAttr.col; } }

  

      /// <summary>
      /// Depth-first walk that appends leaves in child order. A null element or any MyDiagButton
      /// (and so its whole subtree) is skipped. A non-stack element is added itself. A stack is
      /// never added, and only its descendants are visited. The indent grows four spaces per level.
      /// </summary>
      public static void getAllMBs_recur( string indent, MyBase mb, MyArrayList<MyBase> list )
         {
         if (mb == null) return;
         if (mb is MyDiagButton) return;

         if (!(mb is MyStack))
            { list.Add( mb );return; }

         if (mb.HasChildren())
            {
            var forEach = new MyForEach<MyBase>(mb.ChildListToArray());
            while (forEach.inRange)
               {
               getAllMBs_recur( indent + "    ", forEach.current, list );
               forEach.next();
               }
            }
         }
      public MyArrayList<MyBase> getRowNoteMBs( string indent )
         {
         MyArrayList<MyBase> list = new MyArrayList<MyBase>();

         if (isRightCell)
            {
            MyRowButton rb = GetChild_myRowButton();
            MyRowNote rn = GetChild_myRowNote() as MyRowNote;
            // Only right cells are searched, so every other cell returns an empty list. The note
            // attached as a child is preferred; a closed note is reached through the row button's
            // myRowNote.
            if (rn == null)   //if none has been made yet, then we can still proceed with getting a copy (used for getting the row note content and the shape classes
               if (rb != null) rn = rb.myRowNote;
               
            if (rn != null)
               getAllMBs_recur( indent, rn, list );
            }
         return list;
         }

      public override bool isEqualTo(string indent, MyBase n)
         {
         // Elements of different runtime types are never equal, even when their content matches.
         if (GetType() != n.GetType()) return false;

         return isEqualTo_recurse( indent + "    ", n);						
         }

      public MySize maxSize	
         { 
         get 
            {
            MySize mx = new MySize();

            return mx;
            }
         }

      /// <summary>
      /// When mb has no enclosing cell, the result is an empty string and list stays null.
      /// Otherwise list receives the cell's elements, and the cell is serialized without color. If
      /// that XML parses into an element, only its inner XML is returned, so the cell's own outer
      /// tag is dropped.
      /// </summary>
      public static string GetWholeCellForDrag(string indent, MyBase mb, out MyLinkedList<MyBase> list )
         {
         string xml = "";
         list = null;

      	MyCell myCell = mb.Get_myCell(false);
         if (myCell != null)
            { 
            myCell.BuildMyBaseList_recur(indent, ref list);

            xml = myCell.getXml( indent, ML.eGetXml.no_color, false );
            XmlElement xmle = TMA_Cloud.CloudML.Get_XmlDocElement(indent, xml);
            if (xmle != null)
               xml = xmle.InnerXml;

            }
         return xml;
         }
      }
	}
