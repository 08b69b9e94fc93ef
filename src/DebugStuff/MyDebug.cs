using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using FenvaTra;

namespace DebugStuff
{
    /// <summary>
    /// Debug tracing. Each line goes to the console and to the debug trace file under the app-data
    /// folder (FileIO.GetDebugTraceFile). DPrint and DPrint_whereFrom print only while debug prints
    /// are enabled (off by default); DPrint_Output, DPrint_eyeCatcher, myConsoleWrite and failed
    /// asserts always print. Each returns the text it built, so callers can reuse it.
    /// </summary>
    public static partial class MyDebug
    {
        #region state

        // Passed in the bool slot of the DPrint family: print the whole message and the callers.
        public const bool kNoTrim = true;
        public const bool kDeepStack = true;
        public const bool kBaseCall = true;

        // Longer messages are cut unless kNoTrim is passed.
        public const int kMaxLine = 400;
        // Frames shown for kDeepStack.
        public const int kDeepFrames = 8;

        static bool __debugDPrints = false;
        public static bool ignoreAsserts = false;
        public static bool doingFileSync = false;

        public static bool Debug_MouseDown = false;
        public static bool Debug_MouseStopped = false;
        public static long Debug_MouseDownAt = 0;
        public static long Debug_MouseStoppedAt = 0;

        public static int TaskPauseIndent = 0;
        public static string EveryLinePrefix = "";
        public static string New_UserName = "";

        // Trace file: FileIO.GetDebugTraceFile sets these when it opens it.
        public static StreamWriter MyDebugFile = null;
        public static string kDebugFileRootDir = "";
        public static string MyDebug_FullPathName = "";
        // Lines printed before the trace file is open; GetDebugTraceFile copies them in.
        public static MyArrayList<string> bootPrintList = new MyArrayList<string>();
        // Set once the trace file has been asked for, so it is opened only once.
        static bool debugFileInit = false;

        // The first thread that uses MyDebug is the one that runs Main.
        static readonly int mainThreadId = Thread.CurrentThread.ManagedThreadId;

        static readonly object printLock = new object();
        // The lines of code that printed with printOnlyOnce.
        static readonly System.Collections.Generic.HashSet<string> printedOnce = new System.Collections.Generic.HashSet<string>();

        #endregion

        #region enable / disable

        /// <summary>Turns debug prints on and returns the previous state for Restore_DebugDPrints.</summary>
        public static bool Enable_DebugDPrints(string indent = "", string why = "")
        {
            bool ret = __debugDPrints;
            __debugDPrints = true;
            return ret;
        }
        /// <summary>Turns debug prints off and returns the previous state for Restore_DebugDPrints.</summary>
        public static bool Disable_DebugDPrints(string indent = "")
        {
            bool ret = __debugDPrints;
            __debugDPrints = false;
            return ret;
        }
        public static void Restore_DebugDPrints(string indent, bool saved)
        {
            __debugDPrints = saved;
        }
        public static bool IsDebugDPrintsEnabled()
        {
            return __debugDPrints;
        }
        /// <summary>Returns true when debug prints were on, so the caller can turn them on again.</summary>
        public static bool TurnOff_Debug(string indent)
        {
            return Disable_DebugDPrints(indent);
        }
        public static void TurnOn_Debug(string indent)
        {
            Enable_DebugDPrints(indent);
        }

        /// <summary>
        /// Closes the trace file and lets the next print open a new one (its folder is about to be
        /// cleared).
        /// </summary>
        public static void ClearDebugFileInit(string indent)
        {
            lock (printLock)
            {
                MyDebugFile?.Flush();
                MyDebugFile?.Close();
                MyDebugFile = null;
                debugFileInit = false;
                if (bootPrintList == null)
                    bootPrintList = new MyArrayList<string>();
            }
        }
        public static void FlushDebugTrace(string indent)
        {
            lock (printLock)
            {
                MyDebugFile?.Flush();
            }
        }

        #endregion

        #region prints

        /// <summary>
        /// Prints while debug prints are on. debugPrint (kNoTrim, kDeepStack) prints the whole
        /// message and the chain of callers; printOnlyOnce prints a line of the code the first time
        /// only.
        /// </summary>
        public static string DPrint(string msg, bool debugPrint = false,
                                    [CallerMemberName] string memberName = "",
                                    [CallerFilePath] string sourceFilePath = "",
                                    [CallerLineNumber] int sourceLineNumber = 0,
                                    bool printOnlyOnce = false)
        {
            if (!__debugDPrints)
                return FormatLine(msg, debugPrint, memberName, sourceFilePath, sourceLineNumber, "");
            string line = FormatLine(msg, debugPrint, memberName, sourceFilePath, sourceLineNumber,
                                     debugPrint ? getWhereFrom("", true, 2) : "");
            if (printOnlyOnce)
                lock (printLock)
                    if (!printedOnce.Add(sourceFilePath + ":" + sourceLineNumber))
                        return line;
            WriteLine(line);
            return line;
        }

        // Detail level that _Dprint_ prints up to.
        public static int DPrint_Level = 1;
        public static string _Dprint(string msg,
                                     [CallerMemberName] string memberName = "",
                                     [CallerFilePath] string sourceFilePath = "",
                                     [CallerLineNumber] int sourceLineNumber = 0)
        {
            return DPrint(msg, false, memberName, sourceFilePath, sourceLineNumber);
        }
        /// <summary>DPrint for detail of the given level: printed while DPrint_Level reaches it.</summary>
        public static string _Dprint_(int level, string msg,
                                      [CallerMemberName] string memberName = "",
                                      [CallerFilePath] string sourceFilePath = "",
                                      [CallerLineNumber] int sourceLineNumber = 0)
        {
            if (level > DPrint_Level)
                return msg;
            return DPrint(msg, false, memberName, sourceFilePath, sourceLineNumber);
        }

        /// <summary>Like DPrint, and adds who called the method that printed.</summary>
        public static string DPrint_whereFrom(string msg, bool debugPrint = false,
                                    [CallerMemberName] string memberName = "",
                                    [CallerFilePath] string sourceFilePath = "",
                                    [CallerLineNumber] int sourceLineNumber = 0)
        {
            if (!__debugDPrints)
                return FormatLine(msg, debugPrint, memberName, sourceFilePath, sourceLineNumber, "");
            string line = FormatLine(msg, debugPrint, memberName, sourceFilePath, sourceLineNumber,
                                     getWhereFrom("", debugPrint, 2));
            WriteLine(line);
            return line;
        }

        /// <summary>Always printed, whether debug prints are on or not.</summary>
        public static string DPrint_Output(string msg, bool debugPrint = false,
                                    [CallerMemberName] string memberName = "",
                                    [CallerFilePath] string sourceFilePath = "",
                                    [CallerLineNumber] int sourceLineNumber = 0)
        {
            string line = FormatLine(msg, debugPrint, memberName, sourceFilePath, sourceLineNumber, "");
            WriteLine(line);
            return line;
        }

        /// <summary>Always printed, framed so it stands out in the trace.</summary>
        public static string DPrint_eyeCatcher(string msg,
                                    [CallerMemberName] string memberName = "",
                                    [CallerFilePath] string sourceFilePath = "",
                                    [CallerLineNumber] int sourceLineNumber = 0)
        {
            string line = FormatLine(msg, kNoTrim, memberName, sourceFilePath, sourceLineNumber, "");
            WriteLine("**********************************************************************");
            WriteLine(line);
            WriteLine("**********************************************************************");
            return line;
        }

        /// <summary>Formats with string.Format rules and prints like DPrint.</summary>
        public static string FP_DPrint(string format, params object[] args)
        {
            return DPrint(Global.sprintf(format, args), false, "", "", 0);
        }

        public static void myConsoleWrite(string msg)
        {
            WriteLine(EveryLinePrefix + msg);
        }

        /// <summary>
        /// A failed condition is logged with its message and the call stack (never a dialog), unless
        /// ignoreAsserts is set.
        /// </summary>
        public static void DoAssert(bool condition, string msg = "",
                                    [CallerMemberName] string memberName = "",
                                    [CallerFilePath] string sourceFilePath = "",
                                    [CallerLineNumber] int sourceLineNumber = 0)
        {
            if (condition || ignoreAsserts)
                return;
            string line = FormatLine("ASSERT FAILED: " + msg, kNoTrim, memberName, sourceFilePath, sourceLineNumber,
                                     getWhereFrom("", kDeepStack, 2));
            WriteLine(line);
            Debug.WriteLine(line);
        }

        #endregion

        #region helpers

        /// <summary>The indent a method starts its traces with: its own name.</summary>
        public static string GetIndent([CallerMemberName] string memberName = "",
                                       [CallerFilePath] string sourceFilePath = "",
                                       [CallerLineNumber] int sourceLineNumber = 0)
        {
            return memberName + ": ";
        }

        /// <summary>
        /// Names the caller of the method that calls this (skip counts further frames up), or with
        /// deep set the chain of kDeepFrames callers.
        /// </summary>
        public static string getWhereFrom(string indent, bool deep, int skip = 1)
        {
            var st = new StackTrace(skip + 1, true);
            var sb = new StringBuilder();
            int n = deep ? kDeepFrames : 1;
            for (int i = 0; i < st.FrameCount && n > 0; i++)
            {
                var mth = st.GetFrame(i).GetMethod();
                if (mth == null || mth.DeclaringType == typeof(MyDebug))
                    continue;
                sb.Append(sb.Length == 0 ? indent + "from: " : " <- ");
                sb.Append(mth.DeclaringType?.Name).Append('.').Append(mth.Name);
                int ln = st.GetFrame(i).GetFileLineNumber();
                if (ln > 0)
                    sb.Append('(').Append(ln).Append(')');
                n--;
            }
            return sb.ToString();
        }

        /// <summary>
        /// Logs and returns false when called from any thread but the main (UI) one: the thread
        /// MainWindow records as APP.myMainThread once it is built.
        /// </summary>
        public static bool VerifyMainThread(string indent,
                                            [CallerMemberName] string memberName = "",
                                            [CallerFilePath] string sourceFilePath = "",
                                            [CallerLineNumber] int sourceLineNumber = 0)
        {
            if (Thread.CurrentThread.ManagedThreadId == (APP.myMainThread?.ManagedThreadId ?? mainThreadId))
                return true;
            DPrint_Output(indent + "not on the main thread: " + Thread.CurrentThread.ManagedThreadId, false,
                          memberName, sourceFilePath, sourceLineNumber);
            return false;
        }

        static string FormatLine(string msg, bool full, string memberName, string sourceFilePath, int lineNumber, string whereFrom)
        {
            msg = msg ?? "";
            if (!full && msg.Length > kMaxLine)
                msg = msg.Substring(0, kMaxLine) + " ...";
            var sb = new StringBuilder(msg);
            if (whereFrom != "")
                sb.Append("    ").Append(whereFrom);
            sb.Append("    [").Append(memberName);
            if (APP_isValid(sourceFilePath))
                sb.Append(' ').Append(Path.GetFileName(sourceFilePath.Replace('\\', '/')));
            if (lineNumber > 0)
                sb.Append(':').Append(lineNumber);
            sb.Append(']');
            return sb.ToString();
        }
        static bool APP_isValid(string s) { return !string.IsNullOrEmpty(s); }

        /// <summary>
        /// One line to the console and the trace file. The trace file is opened at the first line
        /// printed while debug prints are on; lines before that wait in bootPrintList.
        /// </summary>
        static void WriteLine(string line)
        {
            lock (printLock)
            {
                string stamped = EveryLinePrefix + DateTime.Now.ToString("HH:mm:ss.fff") + " " + line;
                Console.WriteLine(stamped);
                if (MyDebugFile == null && !debugFileInit && __debugDPrints)
                {
                    debugFileInit = true;
                    try
                    {
                        MyDebugFile = FileIO.GetDebugTraceFile("", out string full_path_name, out string toSend, out DateTime mod);
                        if (MyDebugFile != null)
                            MyDebugFile.AutoFlush = true;
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("debug trace file: " + e.Message);
                    }
                }
                if (MyDebugFile != null)
                    MyDebugFile.WriteLine(stamped);
                else if (bootPrintList != null)
                    bootPrintList.Add(stamped);
            }
        }

        #endregion
    }

    /// <summary>Assert with only a message: it always fails.</summary>
    public static class MyAssert_
    {
        public static void DoAssert_(string msg,
                                     [CallerMemberName] string memberName = "",
                                     [CallerFilePath] string sourceFilePath = "",
                                     [CallerLineNumber] int sourceLineNumber = 0)
        {
            MyDebug.DoAssert(false, msg, memberName, sourceFilePath, sourceLineNumber);
        }
    }
}
