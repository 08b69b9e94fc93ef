using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Security;
using System.Text;
using System.Windows.Forms;
using FenvaTra;

namespace DebugStuff
{
    public partial class Global
    {
        #region state

        // Floats closer than this count as equal.
        public const float EPSILON = 0.0001f;
        // Screen density over the 96 dpi the layout is drawn for: 1 on the desktop.
        public static float DensityFactor = 1.0f;
        // Set once APP has finished its start-up.
        public static bool isGlobalReady = false;
        // While set, the window skips its paints (bulk changes).
        public static bool Disable_OnPaint = false;
        // False when test_Clipboard found no system clipboard.
        public static bool sysClipboardWorks = true;

        #endregion

        #region names for traces

        /// <summary>The caller's name, for the memberName slot of the DPrint family.</summary>
        public static string PRMT([CallerMemberName] string memberName = "")
        {
            return memberName;
        }
        public static string __METHOD__([CallerMemberName] string name = "")
        {
            return MyForms.__METHOD__(name);
        }
        /// <summary>"NS_" and 7 give "NS_0007".</summary>
        public static string AddLeading_(string prefix, long instance)
        {
            return prefix + instance.ToString("D4");
        }
        /// <summary>"List_" and 7 give "List_07".</summary>
        public static string AddLeadingSmall_(string prefix, long instance)
        {
            return prefix + instance.ToString("D2");
        }
        /// <summary>"Cell" and 31 give "Cell_001F".</summary>
        public static string AddLeading_Hex(string prefix, long instance)
        {
            return prefix + "_" + AddLeading_Hex(instance);
        }
        public static string AddLeading_Hex(long instance)
        {
            return instance.ToString("X4");
        }
        public static string Ping_namedPtr(long ping_id)
        {
            return AddLeading_Hex("Ping", ping_id);
        }
        public static string FormatRectStr(int x, int y, int w, int h, int radius, int corners)
        {
            string s = FormatRectStr_blank(x, y, w, h, radius);
            if (corners != 0)
                s += sprintf("  corners: {0}", corners);
            return s;
        }
        public static string FormatRectStr_blank(int x, int y, int w, int h, int radius)
        {
            string s = sprintf("x:y {0,3}:{1,-3}  w:h {2,3}:{3,-3}", x, y, w, h);
            if (radius != 0)
                s += sprintf("  r: {0}", radius);
            return s;
        }
        /// <summary>Each character as its code point, "Ab" gives "u__0041 u__0062".</summary>
        public static string getUcode_str(string str)
        {
            if (str == null)
                return "null";
            var sb = new StringBuilder();
            foreach (char c in str)
            {
                if (sb.Length > 0)
                    sb.Append(' ');
                sb.Append("u__").Append(((int)c).ToString("X4"));
            }
            return sb.ToString();
        }
        /// <summary>The letter a section is shown with: 0 gives "A", 25 "Z", 26 "AA".</summary>
        public static string getLetterFor(int index)
        {
            string s = "";
            for (int n = index + 1; n > 0; n = (n - 1) / 26)
                s = (char)('A' + (n - 1) % 26) + s;
            return s;
        }

        #endregion

        #region exceptions

        /// <summary>Traces the exception, its inner ones and its stack, then asserts.</summary>
        public static void DumpException(Exception ex, string indent = "",
                                         [CallerMemberName] string memberName = "",
                                         [CallerFilePath] string sourceFilePath = "",
                                         [CallerLineNumber] int sourceLineNumber = 0)
        {
            string s = DumpException_no_Assert(ex, indent, memberName, sourceFilePath, sourceLineNumber);
            MyDebug.DoAssert(false, s, memberName, sourceFilePath, sourceLineNumber);
        }
        /// <summary>Traces the exception, its inner ones and its stack; returns the first line.</summary>
        public static string DumpException_no_Assert(Exception ex, string indent = "",
                                         [CallerMemberName] string memberName = "",
                                         [CallerFilePath] string sourceFilePath = "",
                                         [CallerLineNumber] int sourceLineNumber = 0)
        {
            if (ex == null)
                return "";
            string first = sprintf("{0} Exception {1}: {2}", indent, ex.GetType().Name, ex.Message);
            MyDebug.DPrint_Output(first, MyDebug.kNoTrim, memberName, sourceFilePath, sourceLineNumber);
            for (Exception inner = ex.InnerException; inner != null; inner = inner.InnerException)
                MyDebug.DPrint_Output(sprintf("{0}   inner {1}: {2}", indent, inner.GetType().Name, inner.Message),
                                      MyDebug.kNoTrim, memberName, sourceFilePath, sourceLineNumber);
            if (ex.StackTrace != null)
                MyDebug.DPrint_Output(indent + ex.StackTrace, MyDebug.kNoTrim, memberName, sourceFilePath, sourceLineNumber);
            return first;
        }

        #endregion

        #region text

        public static string myTrimWhiteSpace(string str)
        {
            return str?.Trim();
        }
        /// <summary>Drops control characters (a text box holds one line); null gives "".</summary>
        public static string cleanText(string str)
        {
            if (str == null)
                return "";
            var sb = new StringBuilder(str.Length);
            foreach (char c in str)
                if (!char.IsControl(c))
                    sb.Append(c);
            return sb.ToString();
        }
        public static bool isValid_User(string user)
        {
            return APP.isValidUserName(user);
        }
        /// <summary>A password holds no white space or control characters.</summary>
        public static bool isValid_Password(string password)
        {
            if (password == null)
                return false;
            foreach (char c in password)
                if (char.IsWhiteSpace(c) || char.IsControl(c))
                    return false;
            return true;
        }

        /// <summary>
        /// Splits the text at white space into words and builds the row XML for them: letters as
        /// mi, digits as mn, other characters as mo, each word followed by a space mo, all inside
        /// an mrow_wrapper.
        /// </summary>
        public static string ParseWords_toXml(string indent, string text, out MyLinkedList<string> words)
        {
            words = new MyLinkedList<string>();
            var sb = new StringBuilder("<mrow_wrapper>");
            if (text != null)
            {
                foreach (string w in text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
                {
                    words.Add(w);
                    foreach (char c in w)
                    {
                        string tag = char.IsLetter(c) ? "mi" : char.IsDigit(c) ? "mn" : "mo";
                        sb.Append('<').Append(tag).Append('>').Append(SecurityElement.Escape(c.ToString()))
                          .Append("</").Append(tag).Append('>');
                    }
                    sb.Append("<mo> </mo>");
                }
            }
            sb.Append("</mrow_wrapper>");
            return sb.ToString();
        }
        public static string ParseWords_toXml(string indent, string text)
        {
            return ParseWords_toXml(indent, text, out MyLinkedList<string> words);
        }

        #endregion

        #region system clipboard

        /// <summary>Checks once at start-up that the system clipboard can be read.</summary>
        public static void test_Clipboard()
        {
            try
            {
                Clipboard.ContainsText();
                sysClipboardWorks = true;
            }
            catch (Exception e)
            {
                sysClipboardWorks = false;
                MyDebug.myConsoleWrite("No system clipboard: " + e.Message);
            }
        }
        /// <summary>The text on the system clipboard, or "" when it holds none.</summary>
        public static string Get_SysClipboard(string indent)
        {
            if (!sysClipboardWorks)
                return "";
            try
            {
                return Clipboard.ContainsText() ? Clipboard.GetText() : "";
            }
            catch (Exception e)
            {
                DumpException_no_Assert(e, indent);
                return "";
            }
        }
        public static void Set_SysClipboard(string indent, string text)
        {
            if (!sysClipboardWorks || string.IsNullOrEmpty(text))
                return;
            try
            {
                Clipboard.SetText(text);
            }
            catch (Exception e)
            {
                DumpException_no_Assert(e, indent);
            }
        }
        /// <summary>Puts the picture in the file on the system clipboard.</summary>
        public static void Set_SysClipboard_file(string indent, string path)
        {
            if (!sysClipboardWorks || !System.IO.File.Exists(path))
                return;
            try
            {
                using (var img = Image.FromFile(path))
                    Clipboard.SetImage(new Bitmap(img));
            }
            catch (Exception e)
            {
                DumpException_no_Assert(e, indent);
            }
        }

        #endregion
    }

    /// <summary>Lets an exception dump itself: ex.DumpException(indent).</summary>
    public static class Global_Ext
    {
        public static void DumpException(this Exception ex, string indent = "",
                                         [CallerMemberName] string memberName = "",
                                         [CallerFilePath] string sourceFilePath = "",
                                         [CallerLineNumber] int sourceLineNumber = 0)
        {
            Global.DumpException(ex, indent, memberName, sourceFilePath, sourceLineNumber);
        }
    }
}
