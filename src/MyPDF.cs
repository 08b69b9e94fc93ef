/*
 * Builds PDF files by laying out pages, drawing each one onto a bitmap, and embedding that bitmap
 * as an image on a PdfSharp page. MakePdf_toFile drives the flow. It parses the XML list, and
 * MakePages turns each string into a laid-out MyPage and records a width. That width is raised to
 * at least kPageMin_W, Make_PdfPage adds one PDF page per MyPage, and the document is then saved.
 * Other helpers create directories, decode base64 PDF data to disk, and rotate or draw text on
 * graphics.
 */
using DebugStuff;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using TMA_Cloud;


namespace FenvaTra
{
  public class MyPDF
    {
    public MyPDF( string indent )
      { }

    /// <summary>
    /// Writes a one-page PDF of a 1000 by 1100 bitmap holding one red line from the origin to
    /// (1000,1000). This exercises the bitmap-to-PDF path without any page layout.
    /// </summary>
    public static void makePdf__test( string indent, string out_path )
      {
      using ( FileStream fileStream = new FileStream( out_path, FileMode.Create ) )
        {
        Bitmap image_out = MyForms.MyControl_BitMap.getBMandGraphic( indent, 1000, 1100, out object pic_graphics );
        MyPhysicalView.Renderer_DrawLine(
                                          indent, pic_graphics, MyColors.Red, 20, new MyPoint(), new MyPoint( 1000, 1000 ), false,false,""
                                        );

        PdfDocument document = new PdfDocument();

        document.Info.Title = "CalriZa";
        PdfPage page = document.AddPage();

         page.Orientation = PdfSharp.PageOrientation.Portrait;
         page.Width = 1000;
         page.Height = 1100;
         page.Rotate = 0;

        XGraphics pdf_gfx_out = XGraphics.FromPdfPage(page);
          MemoryStream memStream = new MemoryStream();
        image_out.Save( memStream, System.Drawing.Imaging.ImageFormat.Bmp );
        XImage image = XImage.FromStream( memStream );
        int width = image.PixelWidth;
        int height = image.PixelHeight;

         pdf_gfx_out.DrawImage(image, 0.0, 50, width, height);

         document.Save(fileStream);
        }
      }
    /// <summary>
    /// Minimums used for the shared page width in MakePdf_toFile and for the stack and page minimum
    /// size in Make_PdfPage.
    /// </summary>
    public static int kPageMin_W { get { return 800; } }
    public static int kPageMin_H { get { return 400; } }
    public static bool MakePdf_toFile( string indent, string list_xml, string filename, string out_path )
      {

      // Write pages to pdf.

      bool addPage_isDone = false;

      PdfDocument document = new PdfDocument();
      int pageNum = 1;
      document.Info.Title = "CalriZa";

      var xml_list = TMA_Cloud.CloudML.ParseListOfXmlStrings( indent, list_xml);
      var pages_to_make = new MyLinkedList<MyPage>( "" );
      int maxW = 0;

      foreach( var xml in xml_list )
        {
        // Each call overwrites addPage_isDone, so only the last XML string decides the check
        // below. An empty list leaves it false, and no file is written.
        addPage_isDone = MakePages( indent, xml, pages_to_make, ref maxW );
        }

      if ( !addPage_isDone )
        {
        MyDebug.DPrint( Global.sprintf( "{0}MagePages returned false", indent ) );
        return addPage_isDone;
        }

      // maxW holds the width recorded by the last successful MakePages call. For example, 600 is
      // raised to 800, and every PDF page is laid out at that width.
      maxW = Math.Max( maxW, kPageMin_W );

      foreach( var page in pages_to_make )
        {
        addPage_isDone = Make_PdfPage( indent, filename, page, document, pageNum++, maxW );
        }

      if ( !addPage_isDone )
        {
        MyDebug.DPrint( Global.sprintf( "{0}MagePages returned false", indent ) );
        return addPage_isDone;
        }

      // Save the document...
      using ( FileStream fileStream = new FileStream( out_path, FileMode.Create ) )
        {
        // The output file is created, replacing any existing one, only after all pages have been
        // added.
        document.Save( fileStream );
        }

      return addPage_isDone;

      }
    /// <summary>
    /// Builds one MyPage from an XML string and lays it out inside a temporary horizontal stack.
    /// The stack's width comes from the topmost page, or is 2500 when there is none. The page is
    /// then appended to list. Returns false when the XML yields nothing or yields a shape that is
    /// not a MyPage.
    /// </summary>
    public static bool MakePages( string indent, string xml, MyLinkedList<MyPage> list, ref int maxW )
      {

      bool retVal = false;

      bool tmp_debug = MyDebug.Enable_DebugDPrints( indent );

      MyDebug.DPrint( Global.sprintf( "{0}get new Bitmap ", indent ) );

      int _W = 2500;
      int _H = 10;

      var the_page = APP.getTopmostMyPage();
      if ( the_page != null ) _W = the_page.myW;


      var vs = new MyView_Stk( indent, "___pdf_vs___", new MyRectangle( new MySize( _W, _H ) ), false,
                               eStkDir.Horz_LeftRight, eHorzAlign.Center, eVertAlign.Center );

      MyBase newPage = ML.MakeFromXml( indent, xml );

      if ( newPage == null )
        {
        return false;
        }

      vs.myAddChild( indent, newPage );

      // recalculate pdf pages to get there size right, ignore screen view size
      bool mst_dbg2 = MyDebug.TurnOff_Debug( indent ); // turing off debugging for just this call.
      vs.CalcSizeLayout_NoThreadChk( indent );
      // Debug output is turned back on only if TurnOff_Debug reported it had been on, so a
      // caller's disabled state is kept.
      if ( mst_dbg2 ) MyDebug.TurnOn_Debug( indent );

      if ( newPage is MyPage )
        {
        // maxW is overwritten with this stack's width, not compared with earlier values.
        maxW = _W;
        list.Add( newPage as MyPage );

        // Detaching frees the page for Make_PdfPage to add it to its own stack; the list entry
        // keeps the object reachable.
        newPage.RemoveMe( indent, false ); // Keep it alive for later...
        retVal = true;
        }

      return retVal;

      }
    /// <summary>
    /// Removes the row button from each MyEqRow that is a direct child of a direct MySection child
    /// of the page, before the page is drawn. Deeper nesting is not searched.
    /// </summary>
    static void removeButtons_pg( string indent, MyPage page )
      {
      MyForEach<MyBase> ourCh = new MyForEach<MyBase>( page.ChildListToArray(), false );
      for ( ; ourCh.inRange; ourCh.next() )
        {
        var cur = ourCh.current;
        if ( cur is MySection )
          removeButtons_sec( indent, cur as MySection );
        }
      }
    static void removeButtons_sec( string indent, MySection sec )
      {
      MyForEach<MyBase> ourCh = new MyForEach<MyBase>( sec.ChildListToArray(), false );
      for ( ; ourCh.inRange; ourCh.next() )
        {
        var cur = ourCh.current;
        if ( cur is MyEqRow )
          removeButtons_row( indent, cur as MyEqRow );
        }
      }
    static void removeButtons_row( string indent, MyEqRow row )
      {
      var rb = row.GetChild_myRowButton();
      rb?.RemoveMe( indent, false );
      }
    /// <summary>
    /// Renders one MyPage into a new page of document. The page is laid out at width maxW, drawn to
    /// a bitmap of the stack's final size, and embedded as an image. Exceptions are dumped rather
    /// than rethrown.
    /// </summary>
    public static bool Make_PdfPage( string indent, string filename, MyPage page,
        PdfDocument document, int page_num, int maxW )
      {
      bool retVal = false;
      bool tmp_debug = false;

      try
        {
        removeButtons_pg( indent, page );

        int _H = 20;

        int leftOffset = 50;
        int topOffset = 50;

        bool tmp_mac = APP.isMAC;

        string pageNum_section = "www.product.example              Page: " + page_num.ToString();

        // Reset size info
        MyDebug.DPrint( Global.sprintf( "{0}Making: {1}", indent, filename ) );

        // The stack starts maxW by 20 and gets a minimum size of maxW by kPageMin_H before the
        // page is added.
        var stk = new MyView_Stk( indent, "___pdf_vs___", new MyRectangle( new MySize( maxW, _H ) ), false,
                                  eStkDir.Horz_LeftRight, eHorzAlign.Center, eVertAlign.Center );

        stk.Set_fixed_MinSize( indent, new MySize( maxW, kPageMin_H ) );
        stk.Set_fixed_Size( indent, new MySize( maxW, 0 ) );

        stk.myAddChild( indent, page );

        stk.CalcSizeLayout_NoThreadChk( indent );

        // After the first layout, page and stack are forced to maxW wide at the page's computed
        // height. A second layout pass then settles the children at that size.
        page.Set_fixed_MinSize( indent, new MySize( maxW, kPageMin_H ) );
        page.Set_mySize( indent, new MySize( maxW, page.myH ) );
        stk.Set_mySize( indent, new MySize( maxW, page.myH ) );

        stk.CalcSizeLayout_NoThreadChk( indent, eDebug.Turn_Off, true );

        page._myBackgroundColor = MyColors.Gray;

        if ( APP.Debug_NoteShapes ) page.DumpAll( indent + "PDF-Check-For-Enabled-RN-A: " );

        // The page is moved 50 units down inside its own coordinates before it is detached and
        // drawn.
        page.myLoc_Y = topOffset;         // might clean up the title

        page.RemoveMe( indent, false );   // remove from rootVS/screen, but keep page alive to draw it below.
        if ( APP.Debug_NoteShapes ) page.DumpAll( indent + "PDF-Check-For-Enabled-RN-B: " );

        int newW = stk.myW;
        int newH = stk.myH;

        Image pic_out = MyForms.MyControl_BitMap.getBMandGraphic( indent, newW, newH, out object pic_graphics );


        // APP.__DoingPDF is true only around the row labelling, layout and drawing below.
        APP.__DoingPDF = true;
        page.DoRowLabels( indent );
        page.CalcSizeLayout_NoThreadChk( indent );
        APP.DrawScreenBitmap( "PDF>>>>: ", page, pic_graphics);
        APP.__DoingPDF = false;


        PdfPage pdf_page = document.AddPage();

         pdf_page.Orientation = PdfSharp.PageOrientation.Portrait;
         pdf_page.Width = newW;
         // The PDF page is 100 units (topOffset plus leftOffset) taller than the bitmap: an 800 by
         // 600 bitmap gets an 800 by 700 page, with the image drawn 50 units from the top.
         pdf_page.Height = newH + topOffset + leftOffset;
         pdf_page.Rotate = 0;

        XGraphics pdf_gfx_out = XGraphics.FromPdfPage(pdf_page);
          MemoryStream memStream = new MemoryStream();
        pic_out.Save( memStream, System.Drawing.Imaging.ImageFormat.Bmp );
        XImage image = XImage.FromStream( memStream );
        // The drawn size is re-read from the decoded image's pixel dimensions.
        newW = image.PixelWidth;
        newH = image.PixelHeight;

         pdf_gfx_out.DrawImage(image, 0.0, 50, newW, newH);

        }
        catch ( Exception ex)
        {
        DebugStuff.Global.DumpException_no_Assert( ex );
        }

      retVal = true;

      MyDebug.Restore_DebugDPrints( indent, tmp_debug );

      return retVal;
      }


    /// <summary>
    /// Sets g's transform to a rotation of angle degrees about the centre of r; for r at (0,0)
    /// sized 200 by 100, that centre is (100,50). g must be a System.Drawing.Graphics, or the as
    /// cast yields null and the assignment throws.
    /// </summary>
    public static void Rotate( object g, MyRectangle r, float angle )
      {
      using ( System.Drawing.Drawing2D.Matrix m = new System.Drawing.Drawing2D.Matrix() )
        {
        m.RotateAt(angle, new PointF((float)(r.Left + (r.Width / 2)),
                                 (float)(r.Top + (r.Height / 2))));
        (g as System.Drawing.Graphics).Transform = m;
        }
      }

    /// <summary>
    /// Draws str in translucent Arial along the diagonal of a _W by _H area. The graphics are
    /// rotated about the area's centre by -atan(_H/_W) degrees; 800 by 600 gives about -36.87
    /// degrees. The text is placed at half of pt's coordinates, and the saved state is restored, so
    /// later drawing is not rotated.
    /// </summary>
    public static void myDrawText( string indent, XGraphics gfx,
                  int _W, int _H,string str, int font_size, MyPoint pt )
      {
      var old_state = gfx.Save();

      var font = new XFont("Arial", font_size);
      var size = gfx.MeasureString(str, font);

      gfx.TranslateTransform( _W / 2, _H / 2);

    gfx.RotateTransform(-Math.Atan( (float)_H/(float)_W )*180/Math.PI );

      gfx.TranslateTransform( -_W / 2, -_H / 2);

        XGraphicsPath path = new XGraphicsPath();
        XPen pen = new XPen(XColor.FromArgb(50, 75, 0, 130), 3);
        XBrush br = new XSolidBrush(XColor.FromArgb(50, 106, 90, 205));

        gfx.DrawString(str, font, br,
                  new PdfSharp.Drawing.XPoint((double)(pt.X / 2), (double)(pt.Y / 2)));

      gfx.Restore(old_state);

      }
    /// <summary>
    /// Returns the combined path even when creation fails: any exception is logged and passed to
    /// APP.removeWarning, not rethrown. Directory.CreateDirectory succeeds when the folder already
    /// exists.
    /// </summary>
    public static string MakeDirectory( string indent, string dir_base, string dirname )
      {
      string full_path_name = "";
      try
        {
        full_path_name = Path.Combine( dir_base, dirname );

        MyDebug.DPrint_Output( Global.sprintf( "{0} CreateDirectory: '{1}'", indent, full_path_name ) );
        MyDebug.DPrint_whereFrom( Global.sprintf( "{0} CreateDirectory: '{1}'", indent, full_path_name ), false, "dir_warning" );
        // Try to create the directory.
        System.IO.Directory.CreateDirectory( full_path_name );
        }
      catch ( Exception ex )
        {
        MyDebug.DPrint_Output( Global.sprintf( "{0}failed, path likely exists  '{1}'", indent, full_path_name ) );
        APP.removeWarning( ex );
        }

      return full_path_name;
      }

    /// <summary>
    /// Writes the whole MemoryStream buffer to full_path_name, replacing any existing file, then
    /// shows the documents folder and the file name. Returns true only when both complete;
    /// exceptions are logged and passed to APP.removeWarning.
    /// </summary>
    public static bool SavePdfPhysical( string indent, MemoryStream pdf, string full_path_name )
      {
      bool retVal = false;

      try
        {
        FileStream stream = new FileStream( full_path_name, FileMode.Create );
        BinaryWriter writer = new BinaryWriter( stream );

        MyDebug.DPrint_Output( Global.sprintf(
                    "{0}Write pdf to {1}", indent, full_path_name ) );

        // ToArray copies the entire buffer whatever the stream's position.
        byte[] docAsbytes = pdf.ToArray();

        writer.Write( docAsbytes );
        writer.Flush();
        writer.Close();

        string dir_path = MyFileSystem.kTMA_MyDocs_Path_User;

        // Keeps the text after the last separator. A name with no separator stays whole, because
        // LastIndexOf returns -1 and Remove(0, 0) removes nothing.
        string just_a_filename = full_path_name.Remove( 0, full_path_name.LastIndexOf( SysConst.kSeparatorStr ) + 1 ); 
        APP.SendMsgBox_OK( indent, "Pdf saved to:", dir_path, just_a_filename );
        retVal = true;
        }
      catch ( Exception ex )
        {
        MyDebug.DPrint_Output( Global.sprintf(
                   "{0}failed, path likely exists  '{1}'", indent, full_path_name ) );

        MyDebug.DPrint_Output( Global.sprintf(
           "{0}failed, {1}", indent, ex.Message ) );

        APP.removeWarning( ex );

        }
      return retVal;
      }
    /// <summary>
    /// Decodes a base64 PDF string and saves it under the PDFs documents path with the given file
    /// name through SavePdfPhysical. SavePdfPhysical handles its own write errors, so the catches
    /// here cover decoding and path building.
    /// </summary>
    public static bool SaveFileToDownloads( string indent, string pdf64bit_string, string filename )
      {
      bool retVal = false;
      string full_path_name = "";
      MemoryStream stream = null;
      try
        {
        string just_a_filename = filename;

        if ( !APP.isValid( pdf64bit_string ) )
          {
          MyDebug.DPrint_eyeCatcher( Global.sprintf( "{0}pdf64bit_string is invalid", indent ) );
          return retVal;
          }

        // Text that is not valid base64 throws FormatException, handled below.
        byte[] strAsBytes = Convert.FromBase64String( pdf64bit_string );

        stream = new MemoryStream();
        stream.Write( strAsBytes, 0, strAsBytes.Length );
        stream.Seek( 0, SeekOrigin.Begin );

        full_path_name
                   = System.IO.Path.Combine( MyFileSystem.kTMA_MyDocs_Path__PDFs, just_a_filename );


        retVal = SavePdfPhysical( indent, stream, full_path_name );



        }
      catch ( System.ArgumentNullException )

        {
        MyDebug.DPrint_Output( Global.sprintf( "{0}Base 64 string is null.", indent ) );

        // Handle ArgumentNullException
        stream = null;
        retVal = false;

        }
      catch ( FormatException )
        {
        MyDebug.DPrint_Output( Global.sprintf( "{0} Base 64 string length is not 4 or is not an even multiple of 4.", indent ) );
        // Handle FormatException
        stream = null;
        retVal = false;
        }
      catch ( Exception ex )
        {
        //  cannot access path, it does not have permission
        if ( ex.Message.Contains( "cannot access" ) )
          {
          MyDebug.DPrint_Output( Global.sprintf( "{0} {1}", indent, ex.Message ) );
          // Only failures whose message contains that phrase get a message box naming the target
          // path; any other exception is dumped.
          APP.SendMsgBox_OK( indent, Global.sprintf( "Cannot access {0}", full_path_name ), MyForms.MyFormType.myDoNothing_OK );
          }
        else
          {
          DebugStuff.Global.DumpException( ex );
          }

        stream = null;
        retVal = false;
        }
      return retVal;
      }

    /// <summary>
    /// Public static page markup with one my_page root holding a section of rows.
    /// </summary>
    static public string xml_test = "<my_page  my_stretch=\"True\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\" my_filename=\"111.tma\" my_justify=\"Left\" ><my_section my_widthp=\"100\" my_stretch=\"True\" my_matched_w=\"True\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\" my_justify=\"Left\"><my_eqrow_cmt my_widthp=\"100\" my_stretch=\"True\" my_matched_w=\"True\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\" my_justify=\"Left\"><my_eqlabel my_font=\"20\" my_stretch_h=\"True\" my_row=\"1\" my_col=\"1\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\"><mrow><mrow><mi>@@A;</mi><mi>@@1;</mi></mrow></mrow></my_eqlabel><my_eq_cmt my_widthp=\"100\" my_stretch=\"True\" my_matched_h=\"True\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\" my_justify=\"Left\"><mo>@@EmptyBox;</mo></my_eq_cmt></my_eqrow_cmt><my_eqrow my_widthp=\"100\" my_newrow=\"True\" my_stretch=\"True\" my_matched_w=\"True\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\" my_justify=\"Left\"><my_eqlabel my_font=\"20\" my_stretch_h=\"True\" my_row=\"1\" my_col=\"1\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\"><mrow><mrow><mi>@@A;</mi><mi>@@2;</mi></mrow></mrow></my_eqlabel><my_cell my_widthp=\"40\" my_matched_h=\"True\" my_row=\"1\" my_col=\"2\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\" my_justify=\"Right\"><mo>@@EmptyBox;</mo></my_cell><my_cell my_matched_h=\"True\" my_row=\"1\" my_col=\"3\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\" my_justify=\"Left\"><mo>@@equals;</mo></my_cell><my_cell my_widthp=\"-1\" my_stretch=\"True\" my_matched_h=\"True\" my_row=\"1\" my_col=\"4\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\" my_justify=\"Left\"><mn>@@1;</mn><mn>@@2;</mn></my_cell></my_eqrow><my_eqrow_drw my_widthp=\"100\" my_stretch=\"True\" my_matched_w=\"True\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\" my_justify=\"Left\"><my_eqlabel my_font=\"20\" my_stretch_h=\"True\" my_row=\"1\" my_col=\"1\" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\"><mrow><mrow><mi>@@A;</mi><mi>@@3;</mi></mrow></mrow></my_eqlabel><my_drawing my_grid_h=\"42\" my_grid_spacing=\"16\"><my_shape my_grid_x=\"64\" my_grid_y=\"10\" my_grid_w=\"10\" my_grid_h=\"10\" my_grid_end_x=\"91\" my_grid_end_y=\"13\" my_shape_name=\"Rectangle\"></my_shape></my_drawing></my_eqrow_drw></my_section></my_page>";

     
    }
}
