/*
 * Makes the app run as a single instance that can be handed files. Main creates MyClassCS, whose
 * constructor watches the message file, and then claims a named mutex. A second launch fails the
 * mutex, writes its last command-line argument into the message file and exits. The running
 * instance's OnChanged reads the file's last line and opens it through do_DragDrop, the same call
 * Main uses for a path given at startup.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Management;
using System.Threading;
using System.Drawing.Imaging;
using Microsoft.VisualBasic;
using MathNet.Numerics;
using System.Windows.Forms;
using FenvaTra;
using DebugStuff;
using static FenvaTra.MyForms;
using System.Linq;

namespace CalriZa
{
    internal static class Program
    {

        /// <summary>
        /// Created before the mutex check, so the message file exists and is being watched before
        /// this process decides whether it is the first instance.
        /// </summary>
        public static MyClassCS? myClassCS;

        [STAThread]
        static void Main(string[] args)
        {

            myClassCS = new MyClassCS();

            if (!System.IO.Directory.Exists(MyFileSystem.kTMA_CloudFiles_Dir_Path))
            {
                System.IO.Directory.CreateDirectory(MyFileSystem.kTMA_CloudFiles_Dir_Path);
            }
            if (!System.IO.Directory.Exists(MyFileSystem.kTMA_CloudFiles_ScreenShot_Path))
            {
                System.IO.Directory.CreateDirectory(MyFileSystem.kTMA_CloudFiles_ScreenShot_Path);
            }

            DebugStuff.Global.test_Clipboard();

            // Reset before parsing, so with no arguments the value passed on is empty.
            APP.arg_str = "";
            if (args != null && args.Length > 0)
            {
                // Each pass overwrites arg_str, so only the last argument survives: args {"a.txt",
                // "b.txt"} leaves "b.txt".
                for (int i = 0; i < args.Length; i++)
                {
                    DebugStuff.MyDebug.myConsoleWrite(DebugStuff.Global.sprintf("args[{0}]: {1}", i, args[i].ToString()));
                    APP.arg_str = args[i].ToString();
                }
            }
            bool allowed = false;
            using Mutex mutex = new Mutex(false, "Local\\" + "1DDFB948-19F1-417C-903D-BE05335DB8A4");

            // WaitOne with a 10 ms timeout returns false when another process in the same session
            // owns the "Local\" mutex. The using declaration keeps the mutex until Main returns,
            // which covers Application.Run.
            if (!allowed && !mutex.WaitOne(10, false))
            {
                // This is how a second launch hands its argument to the running instance, whose
                // watcher reacts to the write.
                MyClassCS.WriteToWatchedFile(APP.arg_str);
                string msg = Global.sprintf("------ My TMA:  There is already a instance running.");
                System.Diagnostics.Debug.WriteLine(msg);
                System.Diagnostics.Debug.Flush();
                MyDebug.myConsoleWrite(msg);
                Console.Read();
                return;
            }
            System.GC.Collect();

            try
            {
                // A valid, existing path from the command line is opened as a drop before the main
                // window is created.
                if (APP.isValid(APP.arg_str) && File.Exists(APP.arg_str))
                {
                    MyArrayList<string> strs = new MyArrayList<string>();
                    strs.Add(APP.arg_str);
                    MyForms.MyControl_Panel.do_DragDrop(strs.ToArray());
                }

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                var x = new MainWindow();
                x.AllowDrop = true;
                x.AutoScaleMode = AutoScaleMode.Dpi;
                FenvaTra.MyToDoSemaphore.doConsumeEvents("Main(): ");
                Application.Run(x);
            }
            catch (Exception ex)
            {
                // Exceptions that escape startup or Application.Run are dumped here, and Main then
                // returns normally.
                Global.DumpException_no_Assert(ex);
            }
        }
        /// <summary>
        /// Looks up processes by name, takes the first match and reads its main window handle.
        /// </summary>
        static void BringOldInstanceToFront(string processName)
        {
            Process[] processes = Process.GetProcessesByName(processName);

            if (processes.Length > 0)
            {
                Process currentProcess = processes[0];

                if (currentProcess != null)
                {
                    IntPtr mainWindowHandle = currentProcess.MainWindowHandle;
                }
            }
        }
    }
    class MyClassCS
    {
        /// <summary>
        /// Static, so each MyClassCS construction replaces the watcher that earlier ones created.
        /// </summary>
        public static FileSystemWatcher watcher;
        /// <summary>
        /// Built again on every access from the cloud-files directory and the separator, so it
        /// tracks that directory's current value.
        /// </summary>
        public static string kFilePath
        {
            get
            {
                return MyFileSystem.kTMA_CloudFiles_Dir_Path + SysConst.kSeparatorStr + "Proc_Message.txt";
            }
        }
        public MyClassCS()
        {
            try
            {

                if (!System.IO.Directory.Exists(MyFileSystem.kTMA_CloudFiles_Dir_Path))
                {
                    System.IO.Directory.CreateDirectory(MyFileSystem.kTMA_CloudFiles_Dir_Path);
                }
                if (!System.IO.Directory.Exists(MyFileSystem.kTMA_CloudFiles_ScreenShot_Path))
                {
                    System.IO.Directory.CreateDirectory(MyFileSystem.kTMA_CloudFiles_ScreenShot_Path);
                }

                // Watches the directory, so the directory has to exist first, which is why the
                // checks above create it.
                watcher = new FileSystemWatcher(MyFileSystem.kTMA_CloudFiles_Dir_Path);

                // No LastAccess: OnChanged reads the file, and that read would raise Changed again.
                watcher.NotifyFilter = NotifyFilters.FileName
                                     | NotifyFilters.DirectoryName
                                     | NotifyFilters.Attributes
                                     | NotifyFilters.Size
                                     | NotifyFilters.LastWrite
                                     | NotifyFilters.CreationTime
                                     | NotifyFilters.Security
                                     ;

                // Add event handlers.
                watcher.Changed += OnChanged;
                watcher.Created += OnCreated;
                watcher.Deleted += OnDeleted;
                watcher.Renamed += OnRenamed;
                watcher.Error += OnError;

                // Only watch the message file.
                watcher.Filter = "Proc_Message.txt";
                // Only the top directory matters because the message file sits directly in it.
                watcher.IncludeSubdirectories = false;
                // Begin watching.
                watcher.EnableRaisingEvents = true;

                // An empty file is created so that WriteToWatchedFile, which skips a missing file,
                // has something to write to. Dispose releases the handle that File.Create returns.
                if (!File.Exists(kFilePath))
                {
                    File.Create(kFilePath).Dispose();
                }

            }
            catch (Exception ex)
            {
                MyDebug.myConsoleWrite("Exp: " + ex.Message);
            }
        }
        public static void WriteToWatchedFile(string msg)
        {
            if (File.Exists(kFilePath))
            {
                MyDebug.DPrint("Write to file: " + msg);
                // This StreamWriter constructor overwrites the file rather than appending, so the
                // file holds just the newest message.
                StreamWriter sw = new StreamWriter(kFilePath);
                sw?.WriteLine(msg);
                sw?.Flush();
                sw?.Close();
            }
        }

        // Define the event handlers.
        private static void OnChanged(object sender, FileSystemEventArgs e)
        {
            // Only content changes are acted on. Creation, deletion and rename events go to their
            // own handlers, which only log.
            if (e.ChangeType != WatcherChangeTypes.Changed)
            {
                return;
            }
            MyDebug.DPrint($"Changed: {e.FullPath}");
            string lastLine = null;
            try
            {
                // The whole file is enumerated and the final line is kept, so with "a\nb" lastLine
                // ends as "b". No SynchronizingObject is set, so this runs on a thread-pool
                // thread.
                foreach (string line in File.ReadLines(e.FullPath))
                {
                    MyDebug.myConsoleWrite("---- OnChanged: " + line);
                    lastLine = line;
                }
            }
            catch (IOException ex)
            {
                // An IOException, for instance while the writer still holds the file, drops this
                // event. A later Changed event can still deliver the message.
                MyDebug.myConsoleWrite("Exp: " + ex.Message);
                return;
            }
            // An empty file leaves lastLine null, and that value goes to APP.isValid unchanged.
            if (APP.isValid(lastLine))
            {
                MyArrayList<string> strs = new MyArrayList<string>();
                strs.Add(lastLine);
                MyForms.MyControl_Panel.do_DragDrop(strs.ToArray());
            }

        }
        private static void OnCreated(object sender, FileSystemEventArgs e)
        {
            string value = $"Created: {e.FullPath}";

            MyDebug.myConsoleWrite(value);
        }

        private static void OnDeleted(object sender, FileSystemEventArgs e)
        {
            MyDebug.DPrint($"Deleted: {e.FullPath}");
        }

        private static void OnRenamed(object sender, RenamedEventArgs e)
        {
            MyDebug.DPrint($"Renamed:");
            MyDebug.DPrint($"    Old: {e.OldFullPath}");
            MyDebug.DPrint($"    New: {e.FullPath}");
        }

        /// <summary>
        /// Receives watcher failures, such as an internal buffer overflow, and logs the whole
        /// exception chain.
        /// </summary>
        private static void OnError(object sender, ErrorEventArgs e) =>
            PrintException(e.GetException());

        private static void PrintException(Exception? ex)
        {
            if (ex != null)
            {
                MyDebug.DPrint($"Message: {ex.Message}");
                MyDebug.DPrint("Stacktrace:");
                MyDebug.DPrint(ex.StackTrace);
                // Recurses into each inner exception until it reaches a null one, so nested causes
                // print outermost first.
                PrintException(ex.InnerException);
            }
        }
    }

}
