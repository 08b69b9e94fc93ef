/*
 * Manages per-user debug trace logs and a few file and image helpers. Log names are built as user,
 * underscore, platform tag, underscore, then an instance number and ".log", and the same names are
 * parsed back to recover the instance and user. GetDebugTraceFile scans the existing logs, stores
 * them newest first in all_debug_files, prunes old instances, opens the next free name and writes
 * buffered boot messages into it; GetPrevDebugTraceFile later reads that shared array. The rest
 * converts images between files, bytes, base64 and Image objects, and runs Windows Forms dialogs
 * whose choice lands in shared form state or the to-do queue.
 */
namespace FenvaTra
{
    using DebugStuff;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Windows.Forms;
    using TMA_Cloud;
    using static DebugStuff.MyDebug;

    public class FileIO
    {
        /// <summary>
        /// Lets do_test run its body once per process; it is cleared on the first call and nothing
        /// here sets it back.
        /// </summary>
        public static bool test_once = true;
        public static int test_num = 1;
        public static string firstFile1 = "none";
        public static string firstFile2 = "none";
        public static string screenShot_png__path;
        public static string message = "none";
        public static int kNumberDebugTraceCopies = 3;
        /// <summary>
        /// Trace logs matching the current user's name prefix, newest creation time first. Set only
        /// by GetDebugTraceFile and read by GetPrevDebugTraceFile, so it stays null until the
        /// former has run.
        /// </summary>
        public static FileInfo[] all_debug_files;
        /// <summary>
        /// Shared flag set true by PickTMAFolder and false by PickTMAFile, recording which picker
        /// ran last.
        /// </summary>
        public static bool gettingFolder;
        /// <summary>
        /// Wraps the given stream for reading gzip data; disposing the returned GZipStream also
        /// disposes org_fs, since no leaveOpen argument is passed.
        /// </summary>
        public static GZipStream DecompressFileStream(FileStream org_fs)
        {
            var result = new GZipStream(org_fs, CompressionMode.Decompress);
            return result;
        }
        public static void CompressDebugFile()
        {
            // File.Create makes or truncates "debug_file.gz" relative to the process's current
            // working directory.
            using (FileStream compressedFileStream = File.Create("debug_file.gz"))
            {
                var compressionStream = new GZipStream(compressedFileStream, CompressionLevel.Fastest);
            }
        }  //  end CompressDebugFile
        public static void OpenSystemFinder(string indent)
        {
        }

        public static IEnumerable<string> ListFiles(string indent, string path)
        {
            // Appending "/.." makes this list the files of path's parent directory, not of path
            // itself.
            IEnumerable<string> files = Directory.EnumerateFiles(path + "/..");
            return files;
        }

        public static IEnumerable<string> ListDirs(string indent, string path)
        {
            // Returns the immediate subdirectories of path; the trailing "/" makes no difference
            // to which directory is read.
            IEnumerable<string> dirs = Directory.EnumerateDirectories(path + "/");
            foreach (var d in dirs)
            {
                FileIO.ListFiles(indent, d);
            }
            return dirs;
        }

        /// <summary>
        /// Prints the subdirectories of path to the console. Any exception, such as a missing drive
        /// or no access, is caught and printed, so one bad path never stops the caller's next test.
        /// </summary>
        public static void test(string path)
        {
            try
            {
                MyDebug.myConsoleWrite("=========  Enter  ==============================================================================================");
                MyDebug.myConsoleWrite("testing path: " + path);
                IEnumerable<string> dirs = Directory.EnumerateDirectories(path);
                foreach (var d in dirs)
                {
                    MyDebug.myConsoleWrite("   directories contents: " + d);
                }
                MyDebug.myConsoleWrite("=======================================================================================================");
            }
            catch (Exception e)
            {
                MyDebug.myConsoleWrite("exception: " + e.Message);
            }
        }

        public static void do_test(string filename)
        {
            // Runs the folder probe at most once per process; later calls return here.
            if (test_once == false)
            {
                return;
            }
            test_once = false;
            try
            {
                // Each test call catches its own exceptions, so the outer catch only sees failures
                // from GetFolderPath itself.
                test("G:");
                test(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
                test(Environment.GetFolderPath(Environment.SpecialFolder.Personal));

                test(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));
                test(Environment.GetFolderPath(Environment.SpecialFolder.CommonDesktopDirectory));
                test(Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments));
                test(Environment.GetFolderPath(Environment.SpecialFolder.CommonMusic));
                test(Environment.GetFolderPath(Environment.SpecialFolder.CommonOemLinks));

                test(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
                test(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
                test(Environment.GetFolderPath(Environment.SpecialFolder.Favorites));
                test(Environment.GetFolderPath(Environment.SpecialFolder.Fonts));

                test(Environment.GetFolderPath(Environment.SpecialFolder.History));
            }
            catch (Exception e) 
            {
                DebugStuff.Global.DumpException_no_Assert(e);            

            };
        }

        public static string kTmaTraceFilePrefix { get { return "TMA_"; } }

        public static string kTmaBugReportPrefix { get { return "TmaBugReport_ "; } }

        /// <summary>
        /// Cuts orgStr at the first occurrence of str, dropping str and everything after it.
        /// Example: removeFrom("4.log", ".") gives "4". If str is absent, orgStr comes back
        /// unchanged.
        /// </summary>
        static string removeFrom(string orgStr, string str)
        {
            string result = orgStr;

            if (orgStr.Contains(str))
            {
                result = orgStr.Remove(orgStr.IndexOf(str));
            }
            return result;
        }
       /// <summary>
       /// Drops everything up to and including the last occurrence of str. The +1 skips exactly one
       /// character, so this is only correct for a one-character str. Example:
       /// removeBeforeLast("bob_P__4.log", "_") gives "4.log".
       /// </summary>
       static string removeBeforeLast(string orgStr, string str)
        {
            string result = orgStr;

            if (orgStr.Contains(str))
            {
                result = orgStr.Remove(0, orgStr.LastIndexOf(str) + 1);
            }
            return result;
        }

        /// <summary>
        /// Unlike removeBeforeLast, this keeps str itself and starts at its first occurrence:
        /// removeBefore("a_b_c", "_") gives "_b_c".
        /// </summary>
        static string removeBefore(string orgStr, string str)
        {
            string result = orgStr;

            if (orgStr.Contains(str))
            {
                result = orgStr.Remove(0, orgStr.IndexOf(str));
            }
            return result;
        }

        /// <summary>
        /// Builds the shared name prefix "user_P_", where P is APP.kPlatform_small. It is used both
        /// as the search pattern for existing logs and as the start of new log names.
        /// </summary>
        public static string DT_BuildFilename_base(string user)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(user);
            sb.Append("_");
            sb.Append(APP.kPlatform_small);
            sb.Append("_");

            string result = sb.ToString();
            return result;
        }

        /// <summary>
        /// Appends the instance directly after the prefix's trailing underscore, e.g. user "bob",
        /// instance 3 gives "bob_P_3.log".
        /// </summary>
        public static string DT_BuildFilename(string user, int instance)
        {
            StringBuilder sb = new StringBuilder(DT_BuildFilename_base(user));
            sb.Append(instance.ToString());
            sb.Append(".log");

            string result = sb.ToString();
            return result;
        }

        /// <summary>
        /// Returns the text after the last separator. A path without any separator yields "", not
        /// the input, so bare file names never parse as logs in DT_ExtractInstance.
        /// </summary>
        public static string DT_ExtractFileName(string fullPath)
        {
            string result = "";
            if (fullPath == null) { return result; };
            if (fullPath.Contains(SysConst.kSeparatorStr))
            {
                result = fullPath.Remove(0, fullPath.LastIndexOf(SysConst.kSeparatorStr) + 1);
            }
            return result; 
        }  

        /// <summary>
        /// Returns true only when the text between the file name's last underscore and the first
        /// following dot parses as an int. On false, int.TryParse has left result at 0, or it keeps
        /// 333333 if an exception came first, so callers should use result only after a true
        /// return.
        /// </summary>
        public static bool DT_ExtractInstance(string fullPath, out int result)
        {
            result = 333333;
            bool found = false;
            try
            {
                string str = FileIO.DT_ExtractInstance_Str(fullPath);
                if (int.TryParse(str, out result))
                {
                    found = true;
                }
            }
            catch (Exception e) 
            {
                APP.DoNothing(e);
            }

            return found; 
        }

        public static string DT_ExtractInstance_Str(string fullPath)
        {
            string result = "";
            string filename = DT_ExtractFileName(fullPath);
            // Only names ending in ".log" and containing an underscore are treated as trace logs;
            // anything else yields "", which never parses as an instance.
            if (filename.EndsWith(".log") && filename.Contains("_"))
            {
                // Example: "bob_P__4.log" becomes "4.log", then removeFrom turns it into "4".
                // Because the last underscore is used, the doubled underscore in names from
                // GetDebugTraceFile still parses.
                string last_ = removeBeforeLast(filename, "_");
                result = removeFrom(last_, ".");
            }
            return result;
        }

        public static string DT_ExtractUser(string fullPath)
        {
            string result = "";
            string filename = DT_ExtractFileName(fullPath);
            // The user is everything before the file name's first underscore, so a user name that
            // itself contains an underscore comes back cut short: "bob_x_P_3.log" gives "bob".
            result = removeFrom(filename, "_");
            return result;
        }

        public static void myTest()
        {
            MyDebug.myConsoleWrite("myTest:  ");
        }
        public static bool doOnce = true;

        /// <summary>
        /// Offers up to the two newest logs for sending and hands back the writer MyDebug already
        /// holds, without opening a file. fileMod is set to the current UTC time, not to any file's
        /// modification time.
        /// </summary>
        public static StreamWriter GetPrevDebugTraceFile(string indent, out string[] toSend_fullPath, out DateTime fileMod)
        {
            toSend_fullPath = null;

            var paths = new MyLinkedList<string>("");

            // sorted by creation time 
            if (APP.isValid(all_debug_files))
            {
                int cnt = 0;
                foreach (var f in all_debug_files)
                {
                    paths.Add(f.FullName);

                    // Pre-increment stops the loop after two paths, the two newest given the
                    // ordering.
                    if (++cnt >= 2) { break; }
                }
            }

            toSend_fullPath = paths.ToArray();
            fileMod = DateTime.UtcNow;
            StreamWriter result = MyDebug.MyDebugFile;
            return result;
        }

        private static void WriteTraceToLogDisk(string indent, string user_name, string trace_name, string trace)
        {
        }

        /// <summary>
        /// Chooses and opens a new trace log for the current user. It also reports the newest
        /// existing log through toSend_fullPath and sets MyDebug.kDebugFileRootDir and
        /// MyDebug.MyDebug_FullPathName as side effects. It returns null only when the trace
        /// directory cannot be verified or created, or when opening fails.
        /// </summary>
        public static StreamWriter GetDebugTraceFile(string indent, out string full_path_name, out string toSend_fullPath, out DateTime fileMod)
        {
            // Get a unique name
            //
            full_path_name = "none";
            toSend_fullPath = "";
            fileMod = new DateTime();

            StreamWriter result = null;
            MyDebug.DPrint_whereFrom(DebugStuff.Global.sprintf("{0}  Here ", indent), MyDebug.kDeepStack);
            try
            {
                bool created;
                // A false return aborts with null; an exception here is only logged and execution
                // continues, assuming the directory may still exist.
                if (!MyFileSystem.VerifyOrCreate_TMA_Dir(indent, out created))
                {
                    MyDebug.DPrint(DebugStuff.Global.sprintf("{0} C. Unable to create CalriZa dir       '{1}'", indent, MyFileSystem.kTMA_CloudFiles_Dir_Path));
                    return null;
                }
            }
            catch (Exception exp)
            {
                MyDebug.DPrint("Exp: " + exp.Message);
            }

            int maxInstance = 0;

            // User name priority: MyDebug.New_UserName, then the last sign-in record, then the
            // default cloud name. The final check restores the default if sign-in returned an
            // invalid name.
            string userName = TMA_Cloud.xCloud.kTMA_Name;
            if (APP.isValid(MyDebug.New_UserName))
            {
                userName = MyDebug.New_UserName;
            }
            else
            {
                string tmp_userName; string tmp_email; string tmp_lastDate; string tmp_bkt_name;
                if (MyCntx.Get_LastSignin(indent, out tmp_userName, out tmp_email, out tmp_lastDate, out tmp_bkt_name))
                {
                    userName = tmp_userName;
                }
            }
            if (!APP.isValid(userName))
            {
                userName = TMA_Cloud.xCloud.kTMA_Name;
            }

            string path = "";
            string DT_filename = FileIO.DT_BuildFilename_base(userName);
            try
            {
                string rootDir = MyFileSystem.kTMA_CloudFiles_Dir_Path;
                path = rootDir;

                // On platforms other than Drd, this only logs where several special folders
                // resolve, as diagnostics; it does not affect the chosen path.
                if (!APP.isDrd)
                {
                    DebugStuff.MyDebug.DPrint_Output(DebugStuff.Global.sprintf("{0} File: {1} ", indent, Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments)));
                    DebugStuff.MyDebug.DPrint_Output(DebugStuff.Global.sprintf("{0} File: {1} ", indent, Environment.GetFolderPath(Environment.SpecialFolder.Personal)));
                    DebugStuff.MyDebug.DPrint_Output(DebugStuff.Global.sprintf("{0} File: {1} ", indent, Environment.GetFolderPath(Environment.SpecialFolder.Windows)));

                    DebugStuff.MyDebug.DPrint_Output(DebugStuff.Global.sprintf("{0} File: {1} ", indent, Environment.GetFolderPath(Environment.SpecialFolder.Desktop)));

                    DebugStuff.MyDebug.DPrint_Output(DebugStuff.Global.sprintf("{0} File: {1} ", indent, Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory)));

                    DebugStuff.MyDebug.DPrint_Output(DebugStuff.Global.sprintf("{0} File: {1} ", indent, Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)));
                    DebugStuff.MyDebug.DPrint_Output(DebugStuff.Global.sprintf("{0} File: {1} ", indent, Environment.GetFolderPath(Environment.SpecialFolder.MyComputer)));

                    DebugStuff.MyDebug.DPrint_Output(DebugStuff.Global.sprintf("{0} File: {1} ", indent, Environment.GetFolderPath(Environment.SpecialFolder.Personal)));
                }

                // The search location must match the one used when the new name is built below,
                // otherwise instance numbers would be counted in one folder and created in
                // another.
                if (APP.Debug_TraceLogInDownloads)
                {
                    all_debug_files = new DirectoryInfo(MyFileSystem.getDownloadsDir).GetFiles(DT_filename + "*").OrderByDescending(f => f.CreationTime).ToArray();
                }
                else
                {
                    all_debug_files = new DirectoryInfo(rootDir).GetFiles(DT_filename + "*").OrderByDescending(f => f.CreationTime).ToArray();
                }
                DPrint(DebugStuff.Global.sprintf("{0} root_path: {1} ", indent, rootDir));
                DPrint(DebugStuff.Global.sprintf("{0} userName: {1} ", indent, userName));

                if (APP.isValid(all_debug_files))
                {
                    foreach (FileInfo f in all_debug_files)
                    {
                        DPrint("GetDebugTraceFile: here f " + f);
                        int i;
                        // Only files whose instance parses count toward maxInstance; with no
                        // parsable files it stays 0, so the first log gets instance 1.
                        if (FileIO.DT_ExtractInstance(f.FullName, out i) && maxInstance < i)
                        {
                            maxInstance = i;
                        }

                        // After the loop this holds the first file in the list, which is the newest
                        // by creation time.
                        if (toSend_fullPath == "") { toSend_fullPath = f.FullName; }
                    }

                    foreach (FileInfo f in all_debug_files)
                    {
                        int i;
                        if (FileIO.DT_ExtractInstance(f.FullName, out i))
                        {
                            // doOnce is process-wide, so only the first parsable log seen in the
                            // first call of the process is read and passed to WriteTraceToLogDisk.
                            // A read failure clears toSend_fullPath.
                            if (doOnce)
                            {
                                doOnce = false;

                                var fn = f.FullName;
                                DPrint("GetDebugTraceFile: here1 f " + f.FullName);
                                try
                                {
                                    string str = File.ReadAllText(fn);
                                    // The trace name is taken after the last backslash,
                                    // independent of SysConst's separator.
                                    int lastSlash = f.FullName.LastIndexOf("\\") + 1;
                                    string trace_name = f.FullName.Remove(0, lastSlash);
                                    WriteTraceToLogDisk(indent, "myUserName", trace_name, str);
                                }
                                catch (Exception e)
                                {
                                    DebugStuff.Global.DumpException_no_Assert(e);
                                    toSend_fullPath = "";
                                }
                            }

                            try
                            {
                                // Prunes logs more than ten instances below the newest. With
                                // maxInstance 25, instance 14 (14+10 < 25) is deleted, while 15
                                // through 25 are kept. A failed delete is logged and the loop
                                // continues.
                                if (i + 10 < maxInstance) // leave a few for fast restart
                                {
                                    try
                                    {
                                        File.Delete(f.FullName);

                                    }
                                    catch (Exception e)
                                    {
                                        DPrint_Output(DebugStuff.Global.sprintf("{0} Delete failed: {1} ", indent, e.Message));
                                    }
                                }
                            }
                            catch (Exception e)
                            {
                                DebugStuff.Global.DumpException_no_Assert(e);
                                toSend_fullPath = "";
                            }
                        }
                    }
                }
                else
                {
                    DPrint(DebugStuff.Global.sprintf("{0} NO FILES fount at root_path:  ", indent));
                }
            }
            catch (Exception e)
            {
                DebugStuff.Global.DumpException(e);
                toSend_fullPath = "";

            };

            try
            {
                // Starts one past the highest instance found and keeps incrementing while a file
                // of that name exists. Example: maxInstance 25 tries "..._26.log" first. The
                // format puts a second underscore after the prefix's own, giving "bob_P__26.log".
                do
                {
                    maxInstance++;
                    MyDebug.kDebugFileRootDir = DebugStuff.Global.sprintf("{0}_{1}", DT_filename, maxInstance);

                    string path_ = "";
                    if (APP.Debug_TraceLogInDownloads)
                    {
                        path_ = MyFileSystem.getDownloadsDir;
                        full_path_name = System.IO.Path.Combine(path_, MyDebug.kDebugFileRootDir);
                    }
                    else
                    {
                        full_path_name = System.IO.Path.Combine(path, MyDebug.kDebugFileRootDir);
                    }
                    full_path_name = full_path_name + ".log";
                } 

                while (MyFileSystem.MyFileExists(indent, full_path_name));
                MyDebug.MyDebug_FullPathName = full_path_name;
                result = null;
                if (APP.isValid(full_path_name))
                {
                    DPrint(DebugStuff.Global.sprintf("{0}  Opening: {1}  ", indent, full_path_name));

                    // This StreamWriter constructor creates the file or overwrites it; the loop
                    // above has already skipped existing names.
                    result = new StreamWriter(full_path_name);
                }

                // Messages buffered before the log existed are copied in with a "---BOOT: "
                // prefix. The list is then cleared and set to null even if no writer was opened,
                // so those messages are dropped in that case.
                if (APP.isValid(MyDebug.bootPrintList, 1))
                {
                    foreach (string s in MyDebug.bootPrintList)
                    {
                        if (result != null)
                        {
                            result.WriteLine("---BOOT: " + s);
                        }
                    }
                    MyDebug.bootPrintList.ClearList();
                    MyDebug.bootPrintList = null;
                }
            }
            catch (Exception e)
            {
                DebugStuff.Global.DumpException(e, "");
                toSend_fullPath = "";

            };

            return result;
        } // end getDebugTraceFile

        /// <summary>
        /// Returns the file's bytes as base64. It returns "" for an invalid path or any read
        /// failure, so callers cannot tell a missing image from an empty file.
        /// </summary>
        public static string getImageStr(string indent, string image_path)
        {
            string result = "";

            try
            {
                if (APP.isValid(image_path))
                {
                    byte[] ba = File.ReadAllBytes(image_path);
                    result = Convert.ToBase64String(ba);
                }
            }
            catch (Exception exp)
            {
                MyDebug.DPrint_whereFrom(DebugStuff.Global.sprintf("image_path: {0}", image_path), false);
                DebugStuff.Global.DumpException_no_Assert(exp, "");
                result = "";
            }
            return result;
        }  //  end getImageStr

        public static void putBitmapToPath(string indent, string path, byte[] bytes)
        {
            // Writes the bytes as-is, creating or overwriting the file; no image decoding takes
            // place and exceptions reach the caller.
            File.WriteAllBytes(path, bytes);
        }

        public static Bitmap getBitmapFromPath(string indent, string path)
        {
            Bitmap bitmap = new Bitmap(path);
            return bitmap;
        }

        /// <summary>
        /// Removes the outer "image" element through CloudML, base64-decodes the rest and writes
        /// the bytes, overwriting outFilePath. Bad base64 or I/O errors are not caught here.
        /// </summary>
        public static void putWrappedImage(string indent, string wrappedImage, string outFilePath)
        {
            string stripped = CloudML.StripElementOuter(indent, wrappedImage, "image");
            byte[] imageBytes = Convert.FromBase64String(stripped);
            using (var outStuff = new FileStream(outFilePath, FileMode.Create))
            {
                outStuff.Write(imageBytes, 0, imageBytes.Length);
            }
        }  //  end putWrappedImage

        /// <summary>
        /// Logs every trace log in the cloud files directory with its instance and last write time.
        /// The caller attributes are forwarded to DPrint so each line names the caller, not this
        /// method.
        /// </summary>
        public static void dumpLocalFilesPath(string indent, [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            try
            {
                string[] files = Directory.GetFiles(MyFileSystem.kTMA_CloudFiles_Dir_Path);

                foreach (var f in files)
                {
                    // Despite the variable name, this is the last write time, not the creation
                    // time.
                    DateTime created = File.GetLastWriteTime(f);
                    int i;

                    if (FileIO.DT_ExtractInstance(f, out i))
                    {
                        // LastIndexOf points at the separator itself, so fileOnly keeps a leading
                        // separator.
                        string fileOnly = f.Remove(0, f.LastIndexOf(SysConst.kSeparator));
                        string outStr = MyDebug.DPrint(DebugStuff.Global.sprintf("{0} dump:  {1}    {2}    file: {3}",
                            indent, i, created.ToLocalTime(), fileOnly),
                            false, memberName, sourceFilePath, sourceLineNumber);
                    }
                }
            }
            catch (Exception e)
            {
                string outStr = MyDebug.DPrint(DebugStuff.Global.sprintf("{0} dumpLocalFilesPath failed  {1}  ", indent, e.Message),
                    false, memberName, sourceFilePath, sourceLineNumber);
                outStr = MyDebug.DPrint(DebugStuff.Global.sprintf("{0} dumpLocalFilesPath failed  {1}  ", indent, e.StackTrace),
                    false, memberName, sourceFilePath, sourceLineNumber);
            }
        } // end dumpLocalFilesPath

        /// <summary>
        /// Returns an Image boxed as object, or null when the bytes are not a readable image; the
        /// failure is dumped, not thrown.
        /// </summary>
        public static object getImageFrom(byte[] bytes)
        {
            object obj = null;
            try
            {
                var ms = new MemoryStream(bytes);
                obj = System.Drawing.Image.FromStream(ms);
            }
            catch (Exception ex)
            {
                DebugStuff.Global.DumpException(ex);
            }
            return obj;
        }  //  end getImageFrom(bytes)
        //
        public static object getImageFrom(string str)
        {
            // Decoding happens before the try in the byte overload, so invalid base64 throws to
            // the caller instead of returning null.
            byte[] bytes = Convert.FromBase64String(str);
            return FileIO.getImageFrom(bytes);
        }

        /// <summary>
        /// Abort callback for thumbnail creation; returning true is what GetThumbnailImageAbort
        /// requires here.
        /// </summary>
        public static bool ThumbnailCallback()
        {
            return true;
        }

        /// <summary>
        /// Shows a save dialog starting in the user's documents folder, with ".tma" appended when
        /// no extension is given. On OK the file name and directory are stored on the shared
        /// picker, then ePickerDone is queued with the picker's full path name and the xml. Cancel
        /// leaves the picker untouched and queues nothing.
        /// </summary>
        public static void PickTMAFolder(string indent, string filename, string xml)
        {
            try
            {
                DebugStuff.MyDebug.DPrint_Output(DebugStuff.Global.sprintf("{0}Folder:   {1}   {2}", indent, filename, xml), MyDebug.kNoTrim);
                gettingFolder = true;
                SaveFileDialog folderBrowser = new SaveFileDialog();
                folderBrowser.Title = "Enter filename and select location to save: ";
                folderBrowser.AddExtension = true;
                folderBrowser.DefaultExt = "tma";
                folderBrowser.FileName = filename;
                folderBrowser.InitialDirectory = MyFileSystem.kTMA_MyDocs_Path_User;

                DialogResult result = folderBrowser.ShowDialog();
                if (result == DialogResult.OK)
                {
                    string picked = folderBrowser.FileName;
                    DPrint(DebugStuff.Global.sprintf("{0} picked: {1}", indent, picked));
                    MyForms.Form_Picker._myFilePicker.DevicePicked_file_name = MyFileSystem.getFileNamePartOfPath(picked);
                    MyForms.Form_Picker._myFilePicker.DevicePicked_file_path = MyFileSystem.getPathPartOfFullPathName(picked);

                    // The full path is read back from the picker after both parts are set, so the
                    // two assignments must come first.
                    APP.addMyToDo(indent, APP.eToDo.ePickerDone, MyForms.Form_Picker._myFilePicker.DevicePicked_full_pathname, xml);
                }
            }
            catch (Exception e)
            {
                DebugStuff.Global.DumpException(e);
            }
        }  //  end pickTMAFolder

        /// <summary>
        /// Shows an open dialog limited to .tma files. On OK the picker gets the path and name; on
        /// Cancel both are cleared to "". Unlike PickTMAFolder, no to-do is queued, so the caller
        /// must read the picker afterwards.
        /// </summary>
        public static void PickTMAFile(string indent)
        {
            try
            {
                gettingFolder = false;
                DebugStuff.MyDebug.DPrint_Output(DebugStuff.Global.sprintf("{0} here", indent));
                OpenFileDialog folderBrowser = new OpenFileDialog();
                folderBrowser.Title = "Select a .tma file to Open";
                folderBrowser.Filter = "tma files|*.tma";
                folderBrowser.InitialDirectory = MyFileSystem.kTMA_MyDocs_Path_User;

                DialogResult result = folderBrowser.ShowDialog();
                if (result == DialogResult.OK)
                {
                    DPrint(DebugStuff.Global.sprintf("{0} picked: {1}", indent, folderBrowser.FileName));
                    MyForms.Form_Picker._myFilePicker.DevicePicked_file_path = MyFileSystem.getPathPartOfFullPathName(folderBrowser.FileName);
                    MyForms.Form_Picker._myFilePicker.DevicePicked_file_name = MyFileSystem.getFileNamePartOfPath(folderBrowser.FileName);

                }
                else if (result == DialogResult.Cancel)
                {
                    DPrint(DebugStuff.Global.sprintf("{0} Picker canceled", indent));
                    MyForms.Form_Picker._myFilePicker.DevicePicked_file_path = "";
                    MyForms.Form_Picker._myFilePicker.DevicePicked_file_name = "";
                }

            }
            catch (Exception e)
            {
                DebugStuff.Global.DumpException(e);
            }
        }  //  end pickTMAFile

        public static void PickImageForIcon(string indent)
        {
            try
            {
                OpenFileDialog folderBrowser = new OpenFileDialog();

                DialogResult result = folderBrowser.ShowDialog();
                if (result == DialogResult.OK)
                {
                    System.Drawing.Image.GetThumbnailImageAbort myCallback =
                    new System.Drawing.Image.GetThumbnailImageAbort(ThumbnailCallback);
                    string fileName = folderBrowser.FileName;
                    byte[] ba = File.ReadAllBytes(fileName);

                    // When the editor asked for an image, the chosen bytes go to the editor's
                    // image shape as both an Image and base64, and a refresh is queued.
                    // GettingImage is reset even if no shape was set. Otherwise the bytes become
                    // the signed-in user's profile picture.
                    if (MyForms.Form_Editor.GettingImage)
                    {
                        if (MyForms.Form_Editor._Image_shape != null)
                        {

                            MyForms.Form_Editor._Image_shape.setImage(indent, Image.FromStream(new MemoryStream(ba)));
                            MyForms.Form_Editor._Image_shape.setImage_str(indent, Convert.ToBase64String(ba));
                            APP.addMyToDo("", APP.eToDo.eRefreshMB, MyForms.Form_Editor._Image_shape.Get_myView_Stk(false));
                        }
                        MyForms.Form_Editor.GettingImage = false;
                    }
                    else
                    {
                        // Each branch stores both an Image and its base64 text from the same
                        // bytes, keeping the displayed picture and the serialised form in step.
                        MyCntx.Current_Login.picture = Image.FromStream(new MemoryStream(ba));
                        MyCntx.Current_Login.picture_str = Convert.ToBase64String(ba);
                        MyForms.Form_Profile.haveNewPicture = true;
                        MyForms.Form_Profile._myIconPB.pic = MyCntx.Current_Login.picture;
                        MyForms.Form_Profile._this_.setConnectedButtonIcon(indent);
                        MyForms.Form_Profile._this_._myConnectedBut.refreshMe_BM(indent);
                    }
                }
            }
            catch (Exception e)
            {
                DebugStuff.Global.DumpException(e);
            }
        }  //  end
    }
}
