/*
 * Models a table as nested stacks: the table holds one vertical MyTableStack of MyTableRow stacks,
 * and each row holds MyTableCell stacks whose content is a parsed node. A table is built empty,
 * from a grid of XML strings, or from an XmlElement of mtr/mtd children, and each cell's content
 * is parsed by ML.ML_FromXml_recurse. myCoreMatrix evaluates every cell into a Matrix, and
 * load_from_Matrix writes numbers back into the cells. Rows, cells and columns can be inserted,
 * and the whole-table checks mark the table selected or deleted once every cell qualifies. The
 * getTable* lookups are 1-based, while the insert methods take 0-based positions.
 */
using DebugStuff;

namespace FenvaTra

{
/// <summary>
/// Horizontal stack whose only child is myRows. Rows and Columns are read from that child, so a
/// table whose rows differ in length reports the width of its first row.
/// </summary>
public class MyTable : MyStack
{
 /// <summary>
 /// Vertical stack of rows; every row lookup and insert goes through it.
 /// </summary>
 public MyStack myRows;
      /// <summary>
      /// Cache behind myCoreMatrix; read it only through that property, which resizes and refills
      /// it.
      /// </summary>
      Matrix __myCoreMatrix;

 /// <summary>
 /// The base call assigns indent, so the body sees the extended prefix: called with indent "  ",
 /// the rows stack is created with "  MyTable: ".
 /// </summary>
 public MyTable(string indent, MyRectangle rect, bool read_only) : base ( indent = indent + "MyTable: ", "", rect, read_only, eStkDir.Horz_LeftRight, eHorzAlign.Left, eVertAlign.Center) {
   myType.SetBit( bClassType.myTable);
   MyDebug.DoAssert( Dynamics.is_MyStack_Type( this), "The dynamic keyword doesn't work on Mac, so this function MUST include every class derived from MyStack");
   myRows = new MyTableStack( indent, "table_vstk", read_only);
   myAddChild( indent, myRows);
 }

 /// <summary>
 /// Builds one row per first dimension and one cell per second dimension of table_xml, so a 2×3
 /// array gives 2 rows of 3 cells.
 /// </summary>
 public MyTable(string indent, string ele_name, string[,] table_xml, MyRectangle rect, bool read_only, MyTouches act) : base ( indent = indent + "MyTable: ", "table_", rect, read_only, eStkDir.Horz_LeftRight, eHorzAlign.Left, eVertAlign.Center) {
   myType.SetBit( bClassType.myTable);
   MyDebug.DoAssert( Dynamics.is_MyStack_Type( this), "The dynamic keyword doesn't work on Mac, so this function MUST include every class derived from MyStack");
   _myXmlElement = ele_name;
   isElementBase = true;
   myRows = new MyTableStack( indent, "table_vstk", read_only);
   myAddChild( indent, myRows);
   MyDebug.DPrint_whereFrom( DebugStuff.Global.sprintf( "{0}{1}   here: ", indent, Dynamics.NamedPtr( this)), true);
   // Debug dump of every input string before any parsing.
   for(int row = 0; row < table_xml.GetLength(0); row++) {
     for(int col = 0; col < table_xml.GetLength(1); col++) {
       MyDebug.DPrint( DebugStuff.Global.sprintf( "{0}table_xml[{1}, {2}]: {3}", indent, row, col, table_xml[row, col]), false);
     }
   }
   for(int row = 0; row < table_xml.GetLength(0); row++) {
     MyTableRow t_row = new MyTableRow( indent, "table_row", read_only);
     t_row.savedOriginalName = "table_row";
     myRows.myAddChild( indent, t_row);
     for(int col = 0; col < table_xml.GetLength(1); col++) {
       MyTableCell t_cell = new MyTableCell( indent, "", read_only);
       t_cell.savedOriginalName = "table_cell";
       t_row.myAddChild( indent, t_cell);
       // fixed_xml and cursor are local to each cell and dropped after its parse, unlike
       // MakeTable, which passes the caller's refs through.
       bool fixed_xml = false;
       MyBase cursor = null;
       MyBase n = ML.ML_FromXml_recurse( indent + "-----: ", ML.Get_XmlDocElement( indent, table_xml[row, col], false, false, false), null, read_only, act, ref fixed_xml, null, false, ref cursor);
       // A null parse leaves the cell empty but still in place, so the grid keeps its shape.
       if(n != null)
         t_cell.myAddChild( indent, n);
     }
   }
 }

 public Matrix myCoreMatrix {
   get {  // if this is an empty matrix then build the matrix, otherwise return __myCoreMatrix. Access it through here
    // The matrix is sized on first access and sized again when rows or columns were added or
    // removed since, so every cell has its place.
    if(__myCoreMatrix == null || __myCoreMatrix.InnerMatrix.GetLength(0) != this.Rows || __myCoreMatrix.InnerMatrix.GetLength(1) != this.Columns) {
     __myCoreMatrix = new Matrix(this.Rows, this.Columns);
    }

     // Values are recomputed on every read, not only after a resize, so the result follows the
     // current cell contents.
     MyForEach< MyBase > fes = new MyForEach< MyBase >(myRows.ChildListToArray(), false);
     while (fes.inRange) {
       MyForEach< MyBase > fes2 = new MyForEach< MyBase >( fes.current.ChildListToArray(), false);
       while (fes2.inRange){    
         // fes walks the rows and fes2 the cells of the current row; each cell's XML is evaluated
         // with MyEquation.calcIt and stored at those two indices.
         __myCoreMatrix.InnerMatrix[fes.currentIdx, fes2.currentIdx] = MyEquation.calcIt( "", fes2.current.getXml(""));
         fes2.next();
       }
       fes.next();
     }
    return __myCoreMatrix;
   }

 }
    /// <summary>
    /// Overload that passes on the Matrix's backing array.
    /// </summary>
    public void load_from_Matrix(string indent,  Matrix matrix) {
       load_from_Matrix(indent,   matrix.InnerMatrix);   // this is just to call the function below....
    }

      /// <summary>
      /// Replaces each cell's content with a node built from the XML form of the double. Matrix
      /// indices are 0-based and getTableMtxCell is 1-based, hence i+1 and j+1: __matrix[0,1] goes
      /// to row 1, column 2. The array must not be larger than the table, because getTableMtxCell
      /// returns null outside it, and each cell's first child must be a MatrixCell.
      /// </summary>
      public void load_from_Matrix(string indent,  double[,] __matrix) {     
      
      int a = __matrix.GetLength( 0);
      int b = __matrix.GetLength( 1);

      for (int i = 0; i < a; i++) {
         for (int j = 0; j < b; j++) {         // first clear it
            MatrixCell cell = getTableMtxCell(i+1, j+1);
            string cell_value = MyOp.double_to_xml( indent, __matrix[i,j], false);
            // Clearing first makes the cell hold only the new value instead of adding it after the
            // old content.
            cell.ClearList( indent, false);
            cell.myAddChild( indent, ML.MakeFromXml( indent, cell_value));     // then add
          }
      }
  

    }

  public int Rows {
    get {
     return myRows.Count;
    }

   }
   /// <summary>
   /// Width is the child count of the first row only; an empty table reports 0.
   /// </summary>
   public int Columns {
    get {
     if(Rows > 0)
        return myRows.ChildFirst().Count;
     return 0;
    }
   }   
   public void insertCell(string indent, MyBase mb, int row, int col){
    this.insertCell(indent, new MyBase[] { mb}, row, col);
   }

       /// <summary>
       /// 1-based lookup that returns the cell's first child as a MatrixCell, so (1,1) is the
       /// top-left cell. Only upper bounds are checked, against Rows and against the first row's
       /// width.
       /// </summary>
       public  MatrixCell getTableCell(int row, int col) {
        MyStack t_stk = this.GetChild_myTableStack();
        if((row <= this.Rows) && (col <= this.Columns))
          return (MatrixCell)(t_stk.ChildAt(row-1) as MyStack).ChildAt( col-1).ChildFirst();  // could do both of these in one line  
        return null;
      }
   /// <summary>
   /// 1-based: row 1 is the first child of the table stack, and a row above Rows gives null.
   /// </summary>
   public MyBase getTableRow(int row) {
    MyBase n = null;
    MyStack t_stk = this.GetChild_myTableStack();
    if(row <= this.Rows)
       n = t_stk.ChildAt(row-1);  // could do both of these in one line  
    return n;
   }
   /// <summary>
   /// Unlike getTableCell, the column is checked against the found row's own cell count, so rows of
   /// different lengths are handled. An out-of-range row or column gives null. The cast requires
   /// the cell's first child to be a MatrixCell.
   /// </summary>
   public MatrixCell getTableMtxCell(int row, int col) {
    if(this.Rows >= row) {
       MyBase n0 = getTableRow(row); 
       if((n0 != null) && (n0.Count >= col)) {
        MyTableCell tbl_cell = (MyTableCell)n0.ChildAt( col-1);
        return (MatrixCell)tbl_cell.ChildFirst();
       }
    }
    return null;
    }

   /// <summary>
   /// Wraps all nodes of list in one new MyTableCell and places it in an existing row. Each node
   /// has its parent and owning list cleared before it is added, so it is not left linked into its
   /// old place.
   /// </summary>
   public void insertCell(string indent, MyBase[] list, int row, int col){
     MyDebug.DPrint( DebugStuff.Global.sprintf("{0}{1}    row:cell: {2}:{3}", indent, Dynamics.NamedPtr( this), row, col), false);
     MyTableCell o_mtd = new MyTableCell(indent, "mtd", this.isReadOnly);
      foreach(MyBase mb in list) {
         mb.set_myParent(indent, null);
         mb.List_Im_On = null;         
         o_mtd.myAddChild( indent, mb);   
      }
      // Row and column are 0-based here, and the cell is placed before the cell at col; a row
      // with no cell at col gets it at its end.
      if(row < this.Rows) {
       MyDebug.DPrint( DebugStuff.Global.sprintf( "{0}{1}  Current row:col  {2}:{3}", indent, Dynamics.NamedPtr( this), this.Rows, this.Columns), false);
       if(col < this.Columns) {
        MyDebug.DPrint( DebugStuff.Global.sprintf( "{0}{1}  Insert cell at:  {2}", indent, Dynamics.NamedPtr( this), row, col), false);
        // ChildAt is 0-based here, so row 0 is the first row, the same row that getTableRow(1)
        // returns.
        MyStack n0 = this.myRows.ChildAt( row) as MyStack ;
        n0.myAddChild( indent, o_mtd, true, col);
       }
       else 
        MyDebug.DoAssert( false, "column must be in range of this table");
      }
      else 
        MyDebug.DoAssert( false, "row must be in range of this table");
   }

 public static int kDefaultNodeFontSize = 60;
 /// <summary>
 /// Builds a table from an XmlElement whose children must all be mtr, each holding mtd elements
 /// that have exactly one child. Rows and cells take the attributes of their XML elements, and each
 /// mtd's single child is parsed into the cell's content. fixedXml and cursor are passed by
 /// reference into every cell parse, so changes made while parsing reach the caller.
 /// </summary>
 public static MyTable MakeTable(string indent,  System.Xml.XmlElement xE, MyRectangle rect, bool read_only, MyTouches act, ref bool fixedXml, ref MyBase cursor, bool debug_this) {
  MyDebug.DoAssert( xE.HasChildNodes, DebugStuff.Global.sprintf( "{0} no child nodes  '{1}'",indent, xE.OuterXml)); 
  MyDebug.DoAssert( (xE.ChildNodes.Count >= 1), DebugStuff.Global.sprintf( "{0} expected >= 1    got {1}     {2}", indent, xE.ChildNodes.Count, xE.OuterXml)); 
   MyTable t_mt = new MyTable( indent, rect, read_only);
   t_mt._myXmlElement = xE.LocalName;
   t_mt.isElementBase = true;
   if(debug_this) MyDebug.DPrint( DebugStuff.Global.sprintf( "{0}mrow::::    new stack:  {1} ", indent, Dynamics.NamedPtr( t_mt)), false);
   if(debug_this) MyDebug.DPrint( DebugStuff.Global.sprintf( "{0}mrow::::      {1} ", indent, xE.OuterXml), false);
   if(debug_this) MyDebug.DPrint( DebugStuff.Global.sprintf( "{0}this_stk: {1}  {2}", indent, Dynamics.NamedPtr( t_mt), t_mt.myOrientation.ToString()), false);

   // 1-based counters used only in the debug print of each cell's value: the second cell of the
   // first row prints as 1:2.
   int row_index = 0;
   int col_index = 0;
   foreach(System.Xml.XmlNode xn in xE) {      // do child iteration
    MyAttrs t_attr = MyAttrs.GetAttribs(indent, xn);
    // A wrong element only raises an assert; the loop still builds a row from it.
    if(xn.LocalName != "mtr") {
      MyDebug.DPrint(  DebugStuff.Global.sprintf( "{0}can only have mtr elements here, got: {1}     xml: {2}", indent, xn.LocalName, xE.OuterXml), true);
      MyDebug.DoAssert( false, "can only have mtr elements here, got: " + xn.LocalName);
    }
    col_index  = 0;
    ++row_index;
    MyTableRow t_row = new MyTableRow( indent, "", read_only);
    t_row.savedOriginalName = "table_row";

    t_mt.myRows.myAddChild( indent, t_row);
    
    // Row attributes are applied after the row has been attached to the table.
    t_row.applyAttrs( indent, t_attr, false);
    foreach(System.Xml.XmlNode xn2 in xn) {   
      MyAttrs t_attr2 = MyAttrs.GetAttribs(indent, xn2);
      if(xn2.LocalName != "mtd") {
        MyDebug.DPrint(  DebugStuff.Global.sprintf( "{0}can only have mtd elements here, got: {1}     xml: {2}", indent, xn2.LocalName, xE.OuterXml),true);
        MyDebug.DoAssert( false, "can only have mtd elements here, got: " + xn2.LocalName);
      }
      MyDebug.DoAssert( xn2.HasChildNodes, "must have exactly one child here got: zero");
      MyDebug.DoAssert( xn2.ChildNodes.Count == 1, "must have exactly one child here got: " + xn2.ChildNodes.Count);  // 0 gives clone empty list exception
      ++col_index;
      MyTableCell t_cell = new MyTableCell( indent, "", read_only);
      t_cell.savedOriginalName = "table_cell";
       t_cell.applyAttrs( indent, t_attr2, false);
      t_row.myAddChild( indent, t_cell);
      // Only the first child is parsed, which is why exactly one is required.
      MyBase n = ML.ML_FromXml_recurse( indent + "-----: ", xn2.FirstChild, null, read_only, act, ref fixedXml, null, false, ref cursor );
      if(n!=null) {          // Need this since i extracted the parse function from the top of this function
        t_cell.myAddChild( indent, n as MyBase); 
        MyDebug.DPrint( DebugStuff.Global.sprintf( "{0} {1}:{2}      {3}", indent, row_index, col_index,MyEquation.calcIt( indent, n.getXml( indent))), false);
       }
     }
   }
  return t_mt;
  }
  /// <summary>
  /// Single-node shortcut: with num_columns 1 the node goes into a row of one cell.
  /// </summary>
  public MyStack MakeRow( string indent, MyBase mb) {        // mb is a node list
   return MakeRow( indent, new MyBase [] {mb} , 1);
  }
    /// <summary>
    /// Builds a new row that is not attached to the table. With num_columns 1 all nodes share one
    /// left-aligned cell. With any other value each node gets its own cell, so the cell count comes
    /// from list.Length and not from num_columns: three nodes with num_columns 2 give three cells.
    /// </summary>
    public MyStack MakeRow( string indent, MyBase[] list, int num_columns = 1) {        // mb is a node list
  MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}   build row with: num_columns {2}   and list.Length {3}", indent, Dynamics.NamedPtr( this), num_columns, list.Length), false);
    MyTableRow o_r = new MyTableRow( indent, "mtr", this.isReadOnly);
      if(num_columns == 1) {
       MyTableCell o_mtd = new MyTableCell(indent, "mtd", this.isReadOnly);
       o_mtd.myHorzAlign = eHorzAlign.Left;
       for(int i = 0; i < list.Length; i++) {
           // Each node is detached before it is added, so it does not stay linked to a previous
           // parent or list.
           list[i].set_myParent(indent, null);
           list[i].List_Im_On = null;               
          o_mtd.myAddChild( indent, list[i]);
       }
       o_r.myAddChild( indent, o_mtd);
       MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}   added row {2} ", indent, Dynamics.NamedPtr( this), Dynamics.NamedPtr( o_r)), false);

      }
      else {
       for(int i = 0; i < list.Length; i++) {
           list[i].set_myParent(indent, null);
           list[i].List_Im_On = null;               
         MyTableCell o_mtd = new MyTableCell(indent, "mtd", this.isReadOnly);                 
          o_mtd.myAddChild( indent, list[i]);
          o_r.myAddChild( indent, o_mtd);
       }
      }
      return o_r;
    }
  
    /// <summary>
    /// Inserts a prebuilt row at a 0-based position. The row is accepted when the table is empty,
    /// where Rows is 0 and so Columns is 0 too, or when its cell count equals Columns; otherwise
    /// the method only raises an assert.
    /// </summary>
    public void InsertMatrixRow(string indent, MyStack new_row, int row) {
     MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}    row_num: {2}", indent, Dynamics.NamedPtr( this), row), false);
     if( (this.Rows == 0 && this.Columns == 0) || (new_row.Count ==  this.Columns)) {
       MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}   column width matches, check row to insert in range row: {2}", indent, Dynamics.NamedPtr( this), row), false);
       if(row <= this.Rows) {
         MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}   column width matches, insert row at: {2}", indent, Dynamics.NamedPtr( this), row), false);
        // A row below Rows is inserted before that row; row Rows is appended. For example, with 3
        // rows, row 2 goes before the last row.
        if(row < this.Rows)
         this.myRows.myAddChild( indent, new_row, true, row);
        else
         this.myRows.myAddChild( indent, new_row);
       }
      else 
        MyDebug.DoAssert( false, "row number too high, got: " + row, "InsertMatrixRow");
     }
     else {
      MyDebug.DoAssert( false, DebugStuff.Global.sprintf("incorrect number of columns, exp: {0}   got: {1}", this.Columns , new_row.Count), "InsertMatrixRow");
     }
    }

    /// <summary>
    /// Adds one node per row at a 0-based column position, with list[i] going to row i. The nodes
    /// are inserted into the rows as given, without a new MyTableCell around them.
    /// </summary>
    public void InsertMatrixColumn(string indent, MyBase[] list, int col) {
    
     MyDebug.DPrint( DebugStuff.Global.sprintf( "{0}{1}  current: {2}  col: {3}", indent, Dynamics.NamedPtr( this), this.Columns, col), false);
     // A column equal to Columns fails this check, so columns cannot be appended here.
     MyDebug.DoAssert( col < this.Columns, "column too high");
     MyDebug.DoAssert( list.Length == this.Rows, DebugStuff.Global.sprintf( "incorrect number of rows passed in: exp: {0}  got: {1}", this.Rows, list.Length));
     // All nodes are detached before any row is changed.
     foreach(MyBase mb in list) {
       mb.set_myParent(indent, null);
       mb.List_Im_On = null;
     }
      for(int i = 0; i < this.Rows; i++) {
        MyDebug.DPrint( DebugStuff.Global.sprintf( "{0}{1}  Current row:col  {2}:{3}", indent, Dynamics.NamedPtr( this), this.Rows, this.Columns), false);
        MyBase n0 = this.myRows.ChildAt(i);
        // Every existing index, the last one too, inserts before that cell, which matches the row
        // rule above.
        if(col < this.Columns) 
        n0.myAddChild( indent, list[i], true, col);
        else
        n0.myAddChild( indent, list[i]);
      }
    }
#region ChatGpt
    /// <summary>
    /// Counts the cells whose children MyStack.chkSG_ChildrenSelected reports as all selected. When
    /// every cell counts, the table itself is marked selected and true is returned, so with 2 rows
    /// of 3 cells all 6 must count. An empty table has 0 of 0 and is marked selected as well.
    /// </summary>
    public bool checkSel_WholeTable(string indent) {
      bool ret = false;
      DumpAll( indent, 0);
      int total_elements = this.Rows * this.Columns;   // total number of elements in this table
      int total_elements_are_selected = 0;
      MyStack t_stk = this.GetChild_myTableStack();  // rows in table
      
      for(int row = 0; row < this.Rows; row++){
       for(int col = 0; col < this.Columns; col++){
        // Each row must have at least Columns cells, because the inner loop uses the first row's
        // width.
        MyStack mtd = (MyStack)(t_stk.ChildAt(row) as MyStack).ChildAt(col);

        if(MyStack.chkSG_ChildrenSelected( indent, mtd)) // count each cell whose children are all selected
            total_elements_are_selected++;
       }
      }
      if(total_elements == total_elements_are_selected){      // If all cells within the table qualify
        this.setIsSelected();
        ret = true;
      }
      return ret;
    } 
    /// <summary>
    /// Same count as checkSel_WholeTable but with chkSG_ChildrenDeleted, and it marks the table
    /// deleted; an empty table is marked deleted too.
    /// </summary>
    public bool checkDelete_WholeTable(string indent) {
      bool ret = false;
      DumpAll( indent, 0);
      int total_elements = this.Rows * this.Columns;   // total number of elements in this table
      int total_elements_are_deleted = 0;
      MyStack t_stk = this.GetChild_myTableStack();  // rows in table
      
      for(int row = 0; row < this.Rows; row++){
       for(int col = 0; col < this.Columns; col++){
        MyStack mtd = (MyStack)(t_stk.ChildAt(row) as MyStack).ChildAt(col);

        if(MyStack.chkSG_ChildrenDeleted( indent, mtd)) // count each cell whose children are all deleted
            total_elements_are_deleted++;
       }
      }
      if(total_elements == total_elements_are_deleted){      // If all cells within the table qualify
        this.setIsDeleted();
        ret = true;
      }
      return ret;
    }
 /// <summary>
 /// Performs the same count and marking as checkDelete_WholeTable.
 /// </summary>
 public bool checkDelete_WholeFunc(string indent) {  // used with up/down arrows in editing mode
      bool ret = false;
      DumpAll( indent, 0);
      int total_elements = this.Rows * this.Columns;   // total number of elements in this table
      int total_elements_are_deleted = 0;
      MyStack t_stk = this.GetChild_myTableStack();  // rows in table
      
      for(int row = 0; row < this.Rows; row++){
       for(int col = 0; col < this.Columns; col++){
        MyStack mtd = (MyStack)(t_stk.ChildAt(row) as MyStack).ChildAt(col);

        if(MyStack.chkSG_ChildrenDeleted( indent, mtd)) // count each cell whose children are all deleted
            total_elements_are_deleted++;
       }
      }
      if(total_elements == total_elements_are_deleted){      // If all cells within the table qualify
        this.setIsDeleted();
        ret = true;
      }
      return ret;
    }

#endregion ChatGpt


   public string DumpExtraStuff() {
    return base.DumpExtraStuff();
  }
  /// <summary>
  /// Equality first requires the exact same runtime type; only then is the child-by-child
  /// comparison run, with a deeper indent.
  /// </summary>
  public override bool isEqualTo(string indent, MyBase n) {
    if(this.GetType() != n.GetType())
     return false;
    return isEqualTo_recurse( indent + "    ", n);
  }
    /// <summary>
    /// Label built from "Table" and this table's instance number.
    /// </summary>
    public string SS_NamedPtr {
      get {
          return Global.AddLeading_Hex( "Table", myInstance);
          }   
    }
  /// <summary>
  /// Each construction takes the next value of the shared counter, so tables are numbered 1, 2, 3
  /// in the order they are created.
  /// </summary>
  private int myInstance = instance++;
  public static int instance = 1;
 }

/// <summary>
/// Vertical, top-down stack that holds the rows; it is written as mrow and takes no cursor.
/// </summary>
public class MyTableStack : MyStack
{
    public string  SS_NamedPtr { 
       get {
       return Global.AddLeading_Hex( "TableStk", myInstance);
       }
     }
   private int myInstance = instance++;
   public MyTableStack(string indent,  string name, bool read_only) : base ( indent, name, null, read_only, eStkDir.Vert_TopDown, eHorzAlign.Left, eVertAlign.Center) {
     _myXmlElement = "mrow";
     this.SetNoCursor(indent);
   }
     public static int instance = 1;
  }
/// <summary>
/// Horizontal stack of cells, written as mtr, with no cursor.
/// </summary>
public class MyTableRow : MyStack
{
    public string  SS_NamedPtr { 
    get {
        return Global.AddLeading_Hex( "TableRow", myInstance);
    }
    }
   private int myInstance = instance++;
   public MyTableRow(string indent,  string name, bool read_only) : base ( indent, name, null, read_only, eStkDir.Horz_LeftRight, eHorzAlign.Left, eVertAlign.Center) {
       _myXmlElement = "mtr";   
       this.SetNoCursor(indent);
   }
     /// <summary>
     /// new hides the inherited static of the same name, so rows keep a count of their own.
     /// </summary>
     public static new int instance = 1;
}
/// <summary>
/// Horizontal stack written as mtd. Unlike a row, its content is centred, and it is flagged with
/// setIsLeaveEmptyBox.
/// </summary>
public class MyTableCell : MyStack
{
    public string  SS_NamedPtr {
      get {
          return Global.AddLeading_Hex( "TableCell", myInstance);
          }   
    }
  private int myInstance = instance++;
   public MyTableCell(string indent,  string name, bool read_only) : base ( indent, name, null, read_only, eStkDir.Horz_LeftRight, eHorzAlign.Center, eVertAlign.Center) {
       _myXmlElement = "mtd";
      this.setIsLeaveEmptyBox();  
       this.SetNoCursor(indent);
   }
     /// <summary>
     /// Hides the inherited static counter, so cells are numbered separately from other stacks.
     /// </summary>
     public static new int instance = 1;

}
}
