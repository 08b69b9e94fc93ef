/*
 * Builds and reads per-character size tables for a font entry, measuring text with the Windows
 * Forms TextRenderer. Build_FontSizeTable creates the shared GlobalFont from the entry's name and
 * table size, then adds one size per character to the entry's SizeList. GetStringLength later
 * measures with that same GlobalFont, so a table must be built first. The factor methods return
 * width and height multipliers based on string length and device size.
 */
using DebugStuff;

using static FenvaTra.MyForms;
using System.Windows.Forms;
using System.Drawing;

namespace FenvaTra
{
  public class MiscVeneer_Device
  {
    /// <summary>
    /// Set by Build_FontSizeTable and read by GetStringLength; each build replaces it with the font
    /// of the latest entry.
    /// </summary>
    public static Font GlobalFont;

    public static void Build_FontSizeTable ( string indent,
        FontMgr.FontTypeEntry fe, string characters, bool ucodes = false )
    {
      MyArrayList<FontMgr.FontSizeEntry> list = fe.SizeList;
      string fontName = fe.Name;
      int fontSize = fe.table_fontSize;

      Font theFont = GlobalFont = new Font ( fontName, fontSize, FontStyle.Regular );

      FontDef fd = new FontDef ( fontSize, eFontType.Default ); // not used to do get size

      string chars = characters;
      foreach(char charc in chars )
      {
        string theStr = charc.ToString ();
        ML.EntityPair pair = ML.getEntityPair_UCode ( theStr );

        Size sz = default ( Size );
        if ( pair != null )
        {
          sz.Width = pair.getCols ();
          sz.Height = pair.getRows ();
        }
        else
        {
          if ( APP.Debug_ShowFontSize )
          {
            MyDebug.DPrint_Output ( Global.sprintf ( "{0}char: '{1}'  '{2}'   no entity",
                indent, theStr, Global.getUcode_str ( theStr ) ) );
          }

          // With no entity pair, the height comes from measuring the single character, and the
          // width from twenty copies divided by twenty. Padding added once per measurement is then
          // spread over twenty characters. For example, 170 pixels for twenty copies gives 8 after
          // integer division.
          int num = 20;
          string str = "";
          while ( num-- != 0)
          {
            str += theStr;
          }
          sz = TextRenderer.MeasureText ( theStr, theFont );
          sz.Width = (int)( TextRenderer.MeasureText( str, theFont ).Width / 20 );
        }

        MyDebug.DPrint_Output ( Global.sprintf ( "{0}char: '{1}'  '{2}'             size: {3}:{4}    font_name: {5}   font-size: {6}",
            indent, theStr, Global.getUcode_str ( theStr ),
            sz.Width, sz.Height, fontName, fontSize ) );

        list.Add ( new FontMgr.FontSizeEntry ( charc, sz.Width, sz.Height ) );
      }
    }

    public static void getCharSizeFactors( char c, out float w_factor, out float h_factor )
    {
      getStringSizeFactors ( out w_factor, out h_factor, 1 );
      if ( APP.isSmallDevice() )
      {
        if ( c == 'm' || c == 'M' )
          w_factor = w_factor * .75f;
      }

    }
    public static void getStringSizeFactors ( out float w_factor, out float h_factor, int length = 1 )
    {
      w_factor = 1;
      h_factor = 1;

      // Lengths 2 to 4 give a width factor of 0.8, and 10 or more give 1.25. Lengths of 1 and 5 to
      // 9 stay at 1; the height factor is always 1.
      if ( length > 1 && length <= 4 )
        w_factor = w_factor - .2f;

      if ( length >= 10 )
        w_factor = w_factor + .25f;
    }

    public static MySize GetStringLength ( string indent,
                                          FontMgr.FontTypeEntry fe, string str )
    {
      MyArrayList<FontMgr.FontSizeEntry> list = fe.SizeList;
      string fontName = fe.Name;
      MySize answer = null;

      int fontSize = fe.table_fontSize;
      Size measure = TextRenderer.MeasureText ( str, GlobalFont );
      answer = new MySize ( measure.Width, measure.Height );

      return answer;
    }

  }
}
