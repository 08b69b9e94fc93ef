/*
 * Builds timestamp strings from DateTime values: a file-name form, and local or UTC log forms
 * ending in three-digit milliseconds.
 */
using System;

namespace TMA_Cloud
{
  public static class MyTime
  {
    /// <summary>
    /// 12-hour clock with AM/PM and no colons; day is not zero-padded.
    /// </summary>
    const string DateFormat_forFileName = "yyyy.MM.d--hh.mm.ss-tt";
    const string DateFormat = "yyyy:MM:d__HH:mm:ss:";
    const string DateFormat_utc = "UTC_yyyy:MM:d__HH:mm:ss:";

    public static string Format_forFileName( DateTime dt )
    {
      return dt.ToString( DateFormat_forFileName );
    }

    private static string Format( DateTime dt )
    {
      // Milliseconds follow the format's trailing colon; D3 pads 7 to 007.
      return dt.ToString( DateFormat ) + dt.Millisecond.ToString( "D3" );
    }

    private static string Format_utc( DateTime dt )
    {
      return dt.ToString( DateFormat_utc ) + dt.Millisecond.ToString( "D3" );
    }

    public static string GetNow_Local()
    {
      return Format( DateTime.Now );
    }

    public static string GetNow_Utc()
    {
      return Format_utc( DateTime.UtcNow );
    }
  }
}
