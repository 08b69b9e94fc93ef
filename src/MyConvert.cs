/*
 * Converts text into numbers, booleans, an alignment value and a point, with an empty string
 * mapped to a fixed fallback by each numeric and boolean parser. ToInt32 and ToUInt32 also fall
 * back to their default on parse failures, and ToInt32Hex to zero, while ToFloat and ToInt64 let
 * format exceptions reach the caller. A null argument fails at s.Equals before any parsing.
 */
namespace FenvaTra
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Runtime;
    using DebugStuff;
    using static DebugStuff.Global;

    public static class MyConvert
    {
        public static float ToFloat(string s)
        {
            if (s.Equals(""))
                return 0;

            // Trailing 'f' characters are stripped, so "2.5f" parses as 2.5; parsing follows the
            // current culture.
            s = s.TrimEnd(new char[] { 'f' });
            return (float)Convert.ToDouble(s);
        }

        public static int ToInt32(string s, int _default = 0)
        {
            if (s.Equals(""))
                return _default;

            int i = 0;
            try { i = Convert.ToInt32(s); }
            catch (Exception Ex) 
            {
                APP.removeWarning(Ex);
                i = _default; 
            }

            return i;
        }

        public static uint ToUInt32(string s, uint _default = 0)
        {
            if (s.Equals(""))
                return _default;

            uint ui = 0;
            try { ui = Convert.ToUInt32(s); }
            catch (Exception Ex)
            {
                ui = _default;
                DumpException_no_Assert(Ex);
            }

            return ui;
        }

        public static int ToInt32Hex(string hex)
        {
            if (hex.Equals(""))
                return 0;

            int i = 0;
            // HexNumber takes plain hex digits with no 0x prefix: "ff" gives 255, "FFFFFFFF" gives
            // -1, and "0xff" fails and leaves 0.
            try { i = System.Int32.Parse(hex, System.Globalization.NumberStyles.HexNumber); }
            catch (Exception Ex) { DumpException_no_Assert(Ex); }

            return i;
        }

        public static long ToInt64(string s)
        {
            if (s.Equals(""))
                return 0;

            return Convert.ToInt64(s);
        }

        public static string ToString(string s)
        {
            return s;
        }

        public static bool ToBool(string s)
        {
            if (s.Equals(""))
                return false;

            // Only these five spellings are true; "yes", "1" or "tRue" give false.
            if (s.Equals("true")|| s.Equals("True") || s.Equals("TRUE") || s.Equals("t") || s.Equals("T"))
                return true;
            else
                return false;
        }
        public static eHorzAlign ToJustify(string s)
        {
            switch (s)
            {
                case "Left": return eHorzAlign.Left;
                case "Center": return eHorzAlign.Center;
                case "Right": return eHorzAlign.Right;
                case "": return eHorzAlign.invalid;
                // An unknown name asserts and then falls back to Center; only the empty string
                // maps to invalid.
                default: MyDebug.DoAssert(false, "Must handle ALL inputs: " + s); return eHorzAlign.Center;
            }
        }

        public static MyPoint_Rel ToPointRel(string s)
        {
            // Expects "x,y": "3,4" gives (3, 4); a part that is not a whole number, such as "1.5",
            // becomes 0 through ToInt32, and text with no comma makes Remove(-1) throw.
            int iComma = s.IndexOf(',');
            string sX = s.Remove(iComma);
            string sY = s.Remove(0, iComma + 1);
            int ix = ToInt32(sX, 0);
            int iy = ToInt32(sY, 0);
            var point = new MyPoint_Rel((float)ix, (float)iy);

            return point;
        }
    }
}
