/*
 * Static string helpers. sprintf formats through one shared StringBuilder under a lock. IdFromTag
 * cuts a name at its last '$'. The two Split overloads turn the pieces of a split around a
 * separator into a left/right pair of strings, which are left empty when the split does not yield
 * exactly one or two pieces.
 */
using System.Text;
using System;

namespace DebugStuff
{
    public partial class Global
    {
        public const string braille_fontPath = @"C:\Users\garnetia\TMA\__nTrunk__\Shared\zCore\Fonts\OpenBrailleContinuousG1.ttf";
        public void start()
        {
        }
        public static StringBuilder sb = new StringBuilder();
        /// <summary>
        /// The lock keeps concurrent callers from clearing or appending to the shared builder
        /// mid-format. ToString copies the text out before the lock is released, so the returned
        /// string is not affected by later calls.
        /// </summary>
        public static string sprintf(string format, params object[] args)
        {
            lock (sb)
            {
                sb.Clear();
                sb.AppendFormat(format, args);
                string returnLine = sb.ToString();
                return returnLine;
            }
        }
        public static string IdFromTag(string idFrom)
        {
            string colName = idFrom;
            // Example: "price$usd" gives tag "$usd" and returns "price". A name with no '$' comes
            // back unchanged. The tag runs from the last '$' to the end.
            string tag = (colName.LastIndexOf("$") >= 0) ? colName.Substring(colName.LastIndexOf("$")) : "";
            string retValue = (tag != "") ? colName.Substring(0, colName.LastIndexOf(tag)) : colName;
            return retValue;
        }
        public static void Split(string InString, out string LeftStr, out string RightStr, string splitOn)
        {
            LeftStr = "";
            RightStr = "";
            string[] substr = InString.Split(new string[] { splitOn }, StringSplitOptions.None);
            // "a=b" split on "=" gives Left "a", Right "b". Three or more pieces, as in "a=b=c",
            // leave both outputs empty. A single piece goes to LeftStr unless the input starts
            // with splitOn.
            if (substr.Length == 2)
            {
                LeftStr = substr[0];
                RightStr = substr[1];
            }
            else if (substr.Length == 1)
            {
                if (InString.StartsWith(splitOn) == true)
                    RightStr = substr[0];
                else
                    LeftStr = substr[0];
            }
            return;
        }
        /// <summary>
        /// This overload takes pieces that are already split. Here splitOn is used only to decide
        /// whether a lone piece belongs on the right.
        /// </summary>
        public static void Split(string[] substr, out string LeftStr, out string RightStr, string splitOn)
        {
            LeftStr = "";
            RightStr = "";

            if (substr.Length == 2)
            {
                LeftStr = substr[0];
                RightStr = substr[1];
            }
            else if (substr.Length == 1)
            {
                if (substr[0].StartsWith(splitOn) == true)
                    RightStr = substr[0];
                else
                    LeftStr = substr[0];
            }
            return;
        }
    }
}
