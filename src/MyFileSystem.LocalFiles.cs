/*
 * Keeps local copies of user files for a static file-system helper: it creates files under a
 * directory entry, reads and writes their stored text, and sets up the local folder layout with
 * seeded demo files. Creation goes through myFS_DoCreate_File. It rejects a duplicate name, builds
 * a MyFileInfo, and writes the contents locally through PutLocalFile. For entries that are not
 * MyDocs files, it also creates and uploads the file on the server and deletes the local copy if
 * either step fails. GetLocalFile reads a stored file back and refreshes the entry's Modified time
 * from its XML attributes. VerifyCreate_Local_Dir and VerifyOrCreate_TMA_Dir create only the
 * folders that are missing, while the Dump helpers print nested entry lists to the debug output.
 */
using static DebugStuff.Global;

using DebugStuff;
using static FenvaTra.MyForms;
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using TMA_Cloud;
using MyD = DebugStuff.MyDebug;

namespace FenvaTra
{
    /// <summary>
    /// MyDocuments/AppPath/User/filename 
    /// </summary>
    public static partial class MyFileSystem
    {
        // ReSharper disable UnusedMember.Local
        // ReSharper disable InconsistentNaming

        #region MyFileInfo System

        public static MyFileInfo myFS_DoCreate_File(string indent, string inDirPath, string filename, DateTime create_time, 
                                                        eFileType type, string contents, out string eErr1, out string eErr2)
        {
            // Both out messages are set before any return, so every early exit below hands back
            // empty strings unless a branch overwrites them.
            eErr1               = "";
            eErr2               = "";

            // An invalid filename returns null with both messages still empty.
            if (!APP.isValid(filename))
                return null;

            MyD.DPrint($"{indent} path {inDirPath} ");
            MyD.DPrint($"{indent} name {filename} ");

            var           files = MyFileSystem.GetLocalDirLists(indent);
            MyFileInfo  new_fi  = null;

            // An empty path is treated as the root folder, and creating a file there is refused
            // with "At root folder" and "permission denied".
            if (inDirPath.Equals(""))
            {
                eErr1           = "At root folder";
                eErr2           = "permission denied";
                return new_fi;
            }
            // The path is resolved against the listing. A missing entry, or an entry with no child
            // list, counts as "Folder not found", and eErr2 quotes the path.
            var           dir_fi = MyFileInfo.getFileInfoForDir(indent, inDirPath, files);
            if (dir_fi == null || dir_fi.fi_list == null)
            {
                eErr1           = "Folder not found";
                eErr2           = "' " + inDirPath + " '";
                MyD.DPrint($"{indent} {eErr1}: {eErr2} while inserting {filename} ********************************************************************");
                return new_fi;
            }

            // This delegates to the overload that takes the directory entry; that overload resets
            // both messages before setting them again.
            return myFS_DoCreate_File(indent, dir_fi, filename, create_time, type, contents, out eErr1, out eErr2);
        } //myFS_DoCreate_File

        public static void myFS_DoRestore(string indent, MyFileInfo restore_fi, out string eErr)
        {
            // The method only logs the entry and fetches the listing. Nothing is restored, and
            // eErr always comes back empty.
            MyD.DPrint_whereFrom(Global.sprintf("{0} {1}   initial_FS: {2}", indent, restore_fi.FileName, restore_fi));

            // get the File System
            var           files = MyFileSystem.GetLocalDirLists(indent);
            eErr                = "";
            return;
        }

        public static MyFileInfo myFS_DoCreate_File(string indent, MyFileInfo  base_dir_fi, string filename, DateTime create_time, 
                                                        eFileType type, string contents, out string eErr1, out string eErr2)
        {
            // The steps run in this order: duplicate check, build the entry, write it locally,
            // then (for non-MyDocs entries) create it on the server and upload it. Any failure
            // returns null, with a summary in eErr1 and detail in eErr2.
            MyD.DPrint_Output($"{indent} {base_dir_fi.FileName}   File: {filename}");

            var           files = MyFileSystem.GetLocalDirLists(indent);
            MyFileInfo  file_fi = null;
            eErr1               = "";
            eErr2               = "";

            // MyDocs entries live in the documents folder, so the duplicate check looks at the
            // physical path PathName plus filename. Other entries are checked by name against the
            // directory's in-memory child list.
            if (base_dir_fi.isMyDocsFile)
            {
                if (MyFileExists(indent, Path.Combine(base_dir_fi.PathName, filename)))
                {
                    eErr1       = "File Exists";
                    eErr2       = filename;
                    return null;
                }
            }
            else if (myFS_FileExists(indent, filename, base_dir_fi))
            {
                // Prints the directory's children to the debug output so the name clash can be
                // seen.
                DumpFileInfo(indent, base_dir_fi.getList);
                eErr1       = "File Exists";
                eErr2       = filename;
                return null;
            }
            string      owner   = base_dir_fi.Owner;

            // A new non-MyDocs entry takes the directory's owner, owner id and group, a fresh
            // Guid, and the directory as parent. It is a plain file, not a directory, is marked
            // local with read-write permission, and gets the given type and create time.
            if (base_dir_fi.isMyDocsFile)
                file_fi     = MyFileInfo.make_myDocs_FileInfo(indent, base_dir_fi, filename);
            else
                file_fi     = MyFileInfo.createInfoForFile(owner, base_dir_fi.Owner_id, base_dir_fi.myGroup, filename, Guid.NewGuid(),
                                                base_dir_fi, /*isDir=*/false, /*hasDir=*/false, /*local*/eFileLoc.local, 
                                                /*irwr*/eFSPermission.read_write, type, create_time);
            if (file_fi != null)
            {
                MyD.DPrint($"{indent} got file info:  {file_fi.ToString()}");
                // Null contents are written locally as CloudML.kEmptyFile so the local file has a
                // body. The cloud upload below still receives the original contents value.
                if (contents == null)
                {
                    MyD.DPrint_Output($"{indent} put empty local:  {file_fi.ToString()}");
                    // PutLocalFile is called without a time, so it stamps Modified with the
                    // current UTC time.
                    MyFileSystem.PutLocalFile(indent, file_fi, CloudML.kEmptyFile);
                }
                else
                {
                    MyD.DPrint_Output($"{indent} put local with content:  {file_fi.ToString()}");
                    MyFileSystem.PutLocalFile(indent, file_fi, contents);
                }
                // MyDocs files stay local only; they are returned as they are and are not added to
                // base_dir_fi's list here.
                if (!file_fi.isMyDocsFile)
                {
                    // Check if connected
                    if (xCloud.isConnected_User(null))
                    {
                        // Contact the file server
                        string eErr;
                        // There are two server steps, creating the entry and then uploading its
                        // contents. A failure in either one deletes the local copy, so no local
                        // file is left without its server counterpart.
                        if (xCloud.CreateCloudFileOrDir(indent, file_fi, out eErr) == false)
                        {
                            eErr1   = "Cloud file failed";
                            eErr2   = eErr;
                            MyFileSystem.DeleteLocalFile(indent, file_fi);
                            file_fi = null;
                        }
                        else
                        {
                            MyErrorMsgs eMsgs;
                            if (xCloud.PutCloudFile(indent, file_fi, contents, out eMsgs) == false)
                            {
                                eErr1   = "Cloud file failed";
                                eErr2   = eErr;
                                MyFileSystem.DeleteLocalFile(indent, file_fi);
                                file_fi = null;
                            }
                            else
                            {
                                MyD.DPrint($"{indent} new file created with content sent {file_fi.FileName}");
                                // Add the file
                                MyD.DPrint($"{indent} add to the base list dir");
                                // The new entry joins the directory's sorted child list only after
                                // both server steps succeed, so this method adds to the tree only
                                // files the server accepted.
                                base_dir_fi.AddSortByString(indent, file_fi);
                            }
                        }
                    }
                    else
                    {
                        eErr1   = "Not connected. Failed";
                        eErr2   = "";
                        MyFileSystem.DeleteLocalFile(indent, file_fi);
                        file_fi = null;
                    }
                }
            }

            return file_fi;
        } //myFS_DoCreate_File

        public static MyFileInfo CopyFileInfo_NewGuid(string indent, MyFileInfo source)
        {
            // Copies owner, owner id, group, file name and file type into a new entry with a fresh
            // Guid, no parent, location none, read-write permission and the current UTC time as
            // its creation time. No other property of source is passed.
            MyFileInfo  new_fi          = null;
            string      owner           = source.Owner;
            new_fi = MyFileInfo.createInfoForFile(owner
                , source.Owner_id
                , source.myGroup, source.FileName, Guid.NewGuid(), null, false, false, eFileLoc.none, eFSPermission.read_write, source.FileType, DateTime.UtcNow);

            return new_fi;
        } //CopyFileInfo_NewGuid

        public static string GetLocalFile(string indent, MyFileInfo fi)
        {
            // Returns null when the path is rejected, the read fails, the read text is invalid, or
            // the XML is reported bad. Otherwise it returns the text and updates fi.Modified as a
            // side effect.
            string      fileString  = null;
        
            string      fileName;
            // MyDocs entries hold their full path in PathName; other entries are mapped to a
            // physical file name by phys_makeFileName.
            if (fi.isMyDocsFile)
                fileName            = fi.PathName;
            else
                fileName            = phys_makeFileName(fi);
            
            
            // Paths shorter than 10 characters are rejected before the disk is touched; for
            // example, "" or "a.txt" returns null.
            if (!APP.isValid(fileName) || fileName.Length < 10)   // Empty strings
                return fileString;

            if (xCloud.readCompressedFile(indent, fileName, out string clear_str, fi) && APP.isValid(clear_str))
            {
                fileString    = clear_str;
                MyD.DPrint($"{indent}file  {fi.FileName} read: {clear_str}", MyD.kNoTrim);

                // Sometime there is some encryption garbage before the xml.. Remove it.
                char    cxml  = fileString.ToCharArray()[0];
                if (cxml != '<')
                {
                    fileString = fileString.Remove(0, 1);
                }

                bool        isBad;
                // With a parsed element, the text is kept and Modified is refreshed. With no
                // element and isBad set, the whole text is dropped. With no element and isBad
                // clear, the text is returned unchanged.
                var         xDocElem = CloudML.Get_XmlDocElement(indent, fileString, out isBad);
                if (xDocElem != null)
                {
                    var         nuAttr      = FS_Attribute.GetAttribs(indent, xDocElem, null);

                    // Modified is overwritten with the time stored inside the XML, not the file
                    // system's timestamp.
                    fi.Modified             = nuAttr.modified;
                 }
                else if (isBad)
                {
                    MyD.DPrint($"{indent}file bad xml {fi.FileName} read: {fileString}", MyD.kDeepStack);
                    fileString    = null;
                }
            }

            return fileString;
        } //GetLocalFile

        // DateTime.MinValue.ToUniversalTime()  01-01-0001 00:00:00
        public static bool PutLocalFile(string indent, MyFileInfo fi, string xml = "", DateTime mod = default)
        {
            // Stamps fi.Modified and then writes xml through phys_WriteFile. A default mod
            // (DateTime.MinValue) means the current UTC time; any other value is kept as given.
            // The method returns true in every case.
            bool ans = true;

            if (mod == default(DateTime))
            {
                fi.Modified         = DateTime.UtcNow;
                MyD.DPrint_whereFrom($"{indent} NOW: {fi}");
            }
            else
            {
                fi.Modified         = mod;
                MyD.DPrint($"{indent} {fi}");
            }

            phys_WriteFile(indent, fi, xml);
            
            return ans;
        } //PutLocalFile


        static string myFormatStrs(string s0, string s1)
        {
            // Pads s0 to 90 columns and s1 to 140 columns, left-aligned, so the dumped rows line
            // up. Longer strings are not cut.
            StringBuilder strBuilder    = new StringBuilder();
            strBuilder.AppendFormat("{0,-90}   ", s0);
            strBuilder.AppendFormat("{0,-140}  ", s1);
            return strBuilder.ToString();
        }//myFormatStrs

        public static void DumpNestedFileList(string indent, MyFileInfo fi, [CallerMemberName] string m = "", [CallerFilePath] string s = "", [CallerLineNumber] int n = 0)
        {
            // Prints this entry's row, then recurses into its child list with four more spaces of
            // indent. The caller-info arguments are passed down but not printed.
            if (fi != null)
            {
                MyD.DPrint(myFormatStrs(indent + fi.FileName, fi.ToString_noFileName()));
                DumpNestedFileList(indent + "    ", fi.getList, m, s, n);
            }
        }//DumpNestedFileList

        public static void DumpNestedFileList(string indent, MyLinkedList<MyFileInfo> files, [CallerMemberName] string m = "", [CallerFilePath] string s = "", [CallerLineNumber] int n = 0)
        {
            // A null list ends the recursion, so the printed depth follows the tree depth. Rows
            // here omit the file name because ToString_noFileName is used.
            if (files != null)
            {
                for (int i = 0; i < files.Count; i++)
                {
                    var     fi  = files.AtIndex(i);
                    MyD.DPrint($"{indent}" + fi.ToString_noFileName());
                    DumpNestedFileList(indent + "    ", fi.getList, m, s, n);
                }
            }
        }//DumpNestedFileList

        public static void DumpStrs(string indent, string[] files, string dir_name)
        {
            MyD.DPrint($"{indent} {dir_name}");
            // The header is printed even when the array is empty or invalid; the quoted names
            // follow only for a valid array.
            if (APP.isValid(files))
            {
                foreach (string file in files)
                {
                    MyD.DPrint($"{indent} '{file}'");
                }
            }
        } //DumpStrs
        #endregion MyFileInfo System


        #region Save Corrupted File

        public static void saveCorruptedFile(string indent, string filename, string data_xml)
        {
            string      path        = filename;
            // The corrupted copy keeps the original name with a suffix; for example, "a.xml" is
            // saved as "a.xml___Corrupted".
            string      toFName     = filename + "___Corrupted";

            MyD.DPrint($"{indent} corrupted, save to: {toFName}   data: {data_xml}", MyD.kNoTrim);
            MyD.DPrint($"{indent} corrupted, delete: {path}");

            bool isCorrupted = true;
            // The data is written, with the corrupted flag set, before the original file is
            // deleted, so the text exists on disk at every point.
            xCloud.writeCompressedFile(indent, toFName, data_xml, null, isCorrupted);

            xCloud.deleteCompressedFile(indent, path);
        } //saveCorruptedFile

        #endregion Save Corrupted File


        #region Create Physical Files

        /// <summary>  This is a test function only  </summary>    
        public static MyLinkedList<MyFileInfo> GetLocalDirLists(string indent, bool debugTraceFiles = false)
        {
            // Returns null on every call, so the files variable in each caller above is null.
            indent             += "loc: ";
            return null;
        } //GetLocalDirLists

        public static bool myFS_GetVersionFiles(string indent, MyFileInfo dirFi)
        {
            // The result stays false in every case; the method only logs the matching file names,
            // and dirFi is not read.
            bool    createdMathAppD     = false;
            // The pattern is the prefix followed by "*", which makes Directory.GetFiles match
            // every name that starts with the version prefix.
            string  subDirFilesToCheck  = MyFileSystem.kPhysFileVersionPrefix + "*";
            if (fs_Users_Versions_DirExists(MyCntx.Current_Login.UserName, out string user_filepath))
            {
                string[]    data        = Directory.GetFiles(user_filepath, subDirFilesToCheck);
                if (APP.isValid(data))
                {
                    foreach(string str in data)
                    {
                        MyD.DPrint($"{indent}  version_files:  {str} ");
                    }
                }
            }
            return createdMathAppD;
        } //myFS_GetVersionFiles

        public static bool myFS_FileExists(string indent, string path_name, MyFileInfo dirFi)
        {
            bool            found       = false;
            MyLinkedList<MyFileInfo>
                            files       = dirFi.getList;
            MyLinkedList<MyFileInfo>
                            real_fi     = null;          
            string          name        = path_name;
            // For a path of the form dir, separator, x.eq, only x.eq is compared. The directory
            // part is looked up by myFS_DirExists, and its child list is searched instead of
            // dirFi's.
            if (path_name.Contains(SysConst.kSeparator.ToString()))
            {
                name                    = path_name.Substring( path_name.LastIndexOf(SysConst.kSeparator) + 1);
                var         _dir_fi     = myFS_DirExists(indent, path_name, files);
                // A lookup with a Count of zero means the directory was not found; real_fi stays
                // null and the result is false.
                if (_dir_fi.Count == 0)
                {
                    MyD.DPrint($"{indent}directory not found: {path_name} while inserting {name} ********************************************************************");
                }
                else
                {
                    real_fi             = _dir_fi.getList;
                }
            }
            else
            {
                real_fi                 = files;
            }

            if (real_fi != null)
            {
                foreach (MyFileInfo fi in real_fi)
                {
                    // The comparison uses string.Equals, which is exact and case-sensitive. The
                    // first match ends the scan.
                    if (fi.FileName.Equals(name))
                    {
                        MyD.DPrint($"{indent}file found: {name} ********************************************************************");                       
                        found = true;
                        break;
                    }
                }
            }

            return found;
        } //myFS_FileExists

 
        public static void test(string indent)
        {
            // Writes a fixed marker to the console; indent is not used.
            MyD.myConsoleWrite("test: A.0");
        }

        #endregion Create Physical Files


        #region Executables

        public static bool VerifyOrCreate_TMA_Dir(string indent, out bool createdFirstTime)
        {
            // If the folder already exists, the method returns true at once with createdFirstTime
            // set true. On the create path, createdFirstTime stays false. Exceptions are logged
            // and give false.
            bool ans = false;
            createdFirstTime= false;

            try
            {
                // Does it exist?
                if (TMACldFiles_PathExists(indent, ""))
                {
                    MyD.DPrint($"{indent} AppData_DirExists returns true");
                    createdFirstTime    = true;
                    return true;
                }

                MyD.DPrint($"{indent} Create {kTMA_CloudFiles_Dir_Path}");
 
                // Directory.CreateDirectory also creates any missing parent folders, and the
                // Exists checks keep the log lines limited to folders that are new.
                if (!Directory.Exists(kTMA_CloudFiles_Dir_Path))
                {
                    MyD.DPrint_Output($"{indent} CreateDirectory: '{kTMA_CloudFiles_Dir_Path}'");
                    MyD.DPrint_whereFrom($"{indent} CreateDirectory: '{kTMA_CloudFiles_Dir_Path}'");
                    Directory.CreateDirectory(kTMA_CloudFiles_Dir_Path);
                }
                if (!Directory.Exists(kTMA_CloudFiles_ScreenShot_Path))
                {
                    MyD.DPrint_Output($"{indent} CreateDirectory: '{kTMA_CloudFiles_Dir_Path}'");
                    MyD.DPrint_whereFrom($"{indent} CreateDirectory: '{kTMA_CloudFiles_Dir_Path}'");
                    Directory.CreateDirectory(kTMA_CloudFiles_ScreenShot_Path);
                }
                // Success is decided by checking the path again, not by the absence of exceptions.
                ans = TMACldFiles_PathExists(indent, "");


                if (!ans)
                {
                    MyD.DPrint_eyeCatcher(Global.sprintf("{0} A. Unable to create CalriZa dir       '{1}'", indent, kTMA_CloudFiles_Dir_Path));
                }

            }
            catch (Exception ex)
            {
                Global.DumpException(ex);
                ans = false;
                MyD.DPrint_eyeCatcher(Global.sprintf("{0} B. Unable to create CalriZa dir       '{1}'", indent, kTMA_CloudFiles_Dir_Path));
            }

            return ans;
        }//VerifyOrCreate_TMA_Dir

        public static bool Get_TMA_Demo_Files(string indent)
        {
            // Returns false on every call; indent is not used.
            bool ans    = false;

            return ans;
        }

        public static bool VerifyCreate_Local_Dir(string indent)
        {
            // Folders are built top-down: documents base, application folder, user folder, demo,
            // PNGs, then PDFs. Each one is created only when missing, and the demo files are
            // attempted on every call.
            bool ans                = false;

            try
            {
                // make MyDocs base dir
                string local_path = kTMA_MyDocs_base;
                if (!Directory.Exists(local_path))
                {
                    Directory.CreateDirectory(local_path);
                    MyD.DPrint_whereFrom($"{indent} CreateDirectory: '{local_path}'");
                }
                else
                {
                    MyD.DPrint($"{indent} exists: '{local_path}'");
                }

                // make MyDocs/CalriZa dir path
                string kTMA_MyDocs_PathStr = kTMA_MyDocs_Path;
                if (!Directory.Exists(kTMA_MyDocs_PathStr))
                {
                    Directory.CreateDirectory(kTMA_MyDocs_PathStr);
                    MyD.DPrint_whereFrom($"{indent} CreateDirectory: '{kTMA_MyDocs_PathStr}'");
                }
                else
                {
                    MyD.DPrint($"{indent} exists: '{kTMA_MyDocs_PathStr}'");
                }

                string kTMA_MyDocs_Path__UserStr = kTMA_MyDocs_Path_User;
                if (!Directory.Exists(kTMA_MyDocs_Path__UserStr))
                {
                    Directory.CreateDirectory(kTMA_MyDocs_Path__UserStr);
                    MyD.DPrint_whereFrom($"{indent} CreateDirectory: '{kTMA_MyDocs_Path__UserStr}'");
                    // When APP.isDrd is set, a test.txt with CloudML.kAlgebra contents is seeded,
                    // but only in a folder that was created on this call.
                    if (APP.isDrd)
                        myFS_DoCreate_File( indent, 
                                            MyFileInfo.make_myDocs_FileInfo(indent, null, kTMA_MyDocs_Path__UserStr),
                                            "test.txt", DateTime.UtcNow, eFileType.equation, CloudML.kAlgebra, out string eErr1, out string eErr2);
                    MyD.DPrint_Output($"{indent} create: '{kTMA_MyDocs_Path__UserStr}'");
                }
                else
                {
                    MyD.DPrint($"{indent} exists: '{kTMA_MyDocs_Path__UserStr}'");
                }
                    
                // Create And Fill Demo dir
                string DemoDir_Path_Str = kTMA_MyDocs_Path__TMA_Demo;
                if (!Directory.Exists(DemoDir_Path_Str))
                {
                    Directory.CreateDirectory(DemoDir_Path_Str);
                    MyD.DPrint_whereFrom($"{indent} CreateDirectory: '{DemoDir_Path_Str}'");
                }

                // The demo folder is built as a MyDocs entry with no parent, so the creations
                // below write to disk only and never contact the server.
                MyFileInfo  dirFi   = MyFileInfo.make_myDocs_FileInfo(indent, null, DemoDir_Path_Str);
                if (dirFi != null)
                {
                    // The calls are chained: each file is tried only if the previous one returned
                    // non-null. If file 2 fails, files 3 through 6 are skipped and fi ends up
                    // null.
                    var fi = myFS_DoCreate_File(indent, dirFi, kDemoFile_0, DateTime.UtcNow, eFileType.equation, kDemoFile_xml_0, out string eErr1, out string eErr2);
                    if (fi != null)
                        fi = myFS_DoCreate_File(indent, dirFi, kDemoFile_1, DateTime.UtcNow, eFileType.equation, kDemoFile_xml_1, out eErr1, out eErr2);
                    if (fi != null)
                        fi = myFS_DoCreate_File(indent, dirFi, kDemoFile_2, DateTime.UtcNow, eFileType.equation, kDemoFile_xml_2, out eErr1, out eErr2);
                    if (fi != null)
                        fi = myFS_DoCreate_File(indent, dirFi, kDemoFile_3, DateTime.UtcNow, eFileType.equation, kDemoFile_xml_3, out eErr1, out eErr2);
                    if (fi != null)
                        fi = myFS_DoCreate_File(indent, dirFi, kDemoFile_4, DateTime.UtcNow, eFileType.equation, kDemoFile_xml_4, out eErr1, out eErr2);
                    if (fi != null)
                        fi = myFS_DoCreate_File(indent, dirFi, kDemoFile_5, DateTime.UtcNow, eFileType.equation, kDemoFile_xml_5, out eErr1, out eErr2);
                    if (fi != null)
                        fi = myFS_DoCreate_File(indent, dirFi, kDemoFile_6, DateTime.UtcNow, eFileType.equation, kDemoFile_xml_6, out eErr1, out eErr2);

                    // fi is null when any file in the chain failed, including the "File Exists"
                    // case when the demo files remain from an earlier call.
                    if (fi == null)
                    {
                        string eMsg = $"{indent} First file did not create";
                        MyD.DPrint_Output(eMsg);
                        MyD.DPrint_eyeCatcher(eMsg);
                    }
                }
                
                // Create And Fill Pngs dir
                string Pngs__Path_Str = kTMA_MyDocs_Path__Pngs;
                if (!Directory.Exists(Pngs__Path_Str))
                {
                    Directory.CreateDirectory(Pngs__Path_Str);
                    MyD.DPrint_whereFrom($"{indent} CreateDirectory: '{Pngs__Path_Str}'");
                    if (APP.isDrd)
                        myFS_DoCreate_File( indent, 
                                            MyFileInfo.make_myDocs_FileInfo(indent, null, Pngs__Path_Str),
                                            "test.txt", DateTime.UtcNow, eFileType.equation, CloudML.kAlgebra, out string eErr1, out string eErr2);
                }

                // Create And Fill PDFs dir
                string PDFs__Path_Str = kTMA_MyDocs_Path__PDFs;
                if (!Directory.Exists(PDFs__Path_Str))
                {
                    Directory.CreateDirectory(PDFs__Path_Str);
                    MyD.DPrint_whereFrom($"{indent} CreateDirectory: '{PDFs__Path_Str}'");
                    if (APP.isDrd)
                        myFS_DoCreate_File( indent, 
                                            MyFileInfo.make_myDocs_FileInfo(indent, null, PDFs__Path_Str),
                                            "test.txt", DateTime.UtcNow, eFileType.equation, CloudML.kAlgebra, out string eErr1, out string eErr2);
                }

                // The final result comes only from myFS_MyDocs_DirExists, so a failed demo chain
                // does not change the return value.
                ans       = myFS_MyDocs_DirExists(indent);
                if (!ans)
                {
                    MyD.DPrint_eyeCatcher(Global.sprintf("{0} A. Unable to create MyDocs/CalriZa dir       '{1}'", indent, kTMA_CloudFiles_Dir_Path));
                }
            }
            catch (Exception ex)
            {
                // Any exception from folder or file creation is logged, and the method reports
                // false.
                Global.DumpException(ex);
                ans = false;
                MyD.DPrint_eyeCatcher(Global.sprintf("{0} B. Unable to create MyDocs/CalriZa dir       '{1}'", indent, kTMA_CloudFiles_Dir_Path));
            }

            return ans;
        }//VerifyCreate_Local_Dir

        public static bool Verify_InternalApp_Dir(string indent, string user)
        {
            // An existing user folder returns true at once. Otherwise the application folder is
            // ensured first, and then the path reported by this check is created.
            bool ans = fs_UsersDirExists(user, out string user_Path);

            if (ans) // && valid User Folders
                return true;

            ans         = false;
            ans         = VerifyOrCreate_TMA_Dir(indent, out bool createdFirstTime);
            if (ans)
            {
                Directory.CreateDirectory(user_Path);
                // The path is cleared before the second check, which sets it again as its out
                // value.
                user_Path       = "";
                ans             = fs_UsersDirExists(user, out user_Path);
            }
            return ans;
        }

        #endregion Executables
    }
}
