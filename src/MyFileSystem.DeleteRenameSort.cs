/*
 * Removes the app's data folders from disk and maintains an in-memory tree of MyFileInfo nodes:
 * deleting, undeleting, renaming, changing IDs and reordering children. Most per-entry edits
 * follow the same pattern. GetLocalFile reads the stored record and xCloud.decodeFileAttributes
 * extracts its content. The MyFileInfo fields are then changed and PutLocalFile writes the record
 * back; if decoding fails, the method returns false before anything is written. Entries flagged
 * isMyDocsFile are real files in the documents area and skip the cloud rename calls. Each sort
 * method snapshots a node's children into an array, clears the node, and re-adds every child
 * through an ordered-insert method, recursing into children that have entries.
 */
using DebugStuff;
using Microsoft.VisualBasic.FileIO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using TMA_Cloud;

using static FenvaTra.MyForms;

namespace FenvaTra {
    public static partial class MyFileSystem {
        #region Delete all app data files and clear directories

        /// <summary>
        /// Disconnects the signed-in user from the cloud first, then removes the users directory
        /// tree from disk. Any exception is logged and swallowed, so the caller cannot tell whether
        /// the deletion completed.
        /// </summary>
        public static void DeleteUserData(string indent) {
            try {
                string dirPath = getAppData_UsersDir();
                MyDebug.DPrint($"{indent}Delete the directory: {dirPath}");

                xCloud.DiscFromCloud_User(indent);

                ClearFolder(indent, dirPath);
            }
            catch (Exception ex) {
                Global.DumpException_no_Assert(ex);
            }
        }

        /// <summary>
        /// Same sequence as DeleteUserData but aimed at the whole cloud-files directory. For that
        /// path, ClearFolder also stops debug output and resets the debug file before deleting.
        /// </summary>
        public static void DeleteAllAppData(string indent) {
            try {
                string dirPath = kTMA_CloudFiles_Dir_Path;
                MyDebug.DPrint($"{indent}Delete the directory: {dirPath}");

                xCloud.DiscFromCloud_User(indent);

                ClearFolder(indent, dirPath);
            }
            catch (Exception ex) {
                Global.DumpException_no_Assert(ex);
            }
        }

        /// <summary>
        /// Deletes depth-first: the files in this directory, then each subdirectory through a
        /// recursive call with the indent grown by four spaces, then the directory itself.
        /// DirectoryInfo.Delete without the recursive flag needs the directory to be empty by then.
        /// Each call catches its own exceptions, so a failing child leaves its files behind, the
        /// parent's final Delete then throws, and the ancestors stay on disk. A path that does not
        /// exist is a no-op.
        /// </summary>
        public static void ClearFolder(string indent, string path) {
            try {

                MyDebug.myConsoleWrite($"{indent}Delete the directory: {path}");

                // Plain string equality, so a path naming the top data directory with different
                // casing or a trailing separator skips this step.
                if (path == kTMA_CloudFiles_Dir_Path) {
                    MyDebug.TurnOff_Debug(indent);
                    MyDebug.ClearDebugFileInit(indent);
                }

                if (Directory.Exists(path)) {
                    DirectoryInfo dirInfo = new DirectoryInfo(path);
                    if (dirInfo != null) {
                        foreach (FileInfo file in dirInfo.GetFiles()) {
                            MyDebug.myConsoleWrite($"{indent}delete file: {file.FullName}");
                            file.Delete();
                        }
                        foreach (DirectoryInfo subDirectory in dirInfo.GetDirectories()) {
                            ClearFolder($"{indent}    ", subDirectory.FullName);
                        }
                        MyDebug.myConsoleWrite($"{indent}delete dir: {dirInfo.FullName}");
                        dirInfo.Delete();
                    }
                }

            }
            catch (Exception ex) {
                Global.DumpException_no_Assert(ex);
            }
        }

        #endregion

        #region App file object-browser APIs

        /// <summary>
        /// Returns the file info of the folder if its name is found in the directory, otherwise null
        /// </summary>
        public static MyFileInfo myFS_DirExists(string indent, string path_name, MyFileInfo dirFi) {
            // Looks up newName among the directory node's children by passing its child list to
            // the list overload's lookup; dirFi must not be null, or the property access throws.
            MyLinkedList<MyFileInfo> list = dirFi.getList;
            MyFileInfo fi = MyFileInfo.getFileInfoForDir(indent, path_name, list);
            return fi;
        }

        public static MyFileInfo myFS_DirExists(string indent, string path_name, MyLinkedList<MyFileInfo> list) {
            MyFileInfo fi = MyFileInfo.getFileInfoForDir(indent, path_name, list);
            return fi;
        }

        /// <summary>
        /// Logs every missing folder in a first pass so one call reports all gaps, then returns
        /// false if any one is missing. For example, with only the PDFs folder absent, one line is
        /// logged and the result is false. The demo path is checked under two local names, so a
        /// missing demo folder is reported once.
        /// </summary>
        public static bool myFS_MyDocs_DirExists(string indent) {
            string path_tma_demo = kTMA_MyDocs_Path__TMA_Demo;
            string path_TMA_Main = kTMA_MyDocs_Path;
            if (!Directory.Exists(path_TMA_Main)) {
                MyDebug.DPrint_Output($"{indent}   Does not exist:  '{path_TMA_Main}'");
            }

            string path_user = kTMA_MyDocs_Path_User;
            if (!Directory.Exists(path_user)) {
                MyDebug.DPrint_Output($"{indent}   Does not exist:  '{path_user}'");
            }

            string path_pdf = kTMA_MyDocs_Path__PDFs;
            if (!Directory.Exists(path_pdf)) {
                MyDebug.DPrint_Output($"{indent}   Does not exist:  '{path_pdf}'");
            }

            string path_pngs = kTMA_MyDocs_Path__Pngs;
            if (!Directory.Exists(path_pngs)) {
                MyDebug.DPrint_Output($"{indent}   Does not exist:  '{path_pngs}'");
            }

            string path_sample = kTMA_MyDocs_Path__TMA_Demo;
            if (!Directory.Exists(path_sample)) {
                MyDebug.DPrint_Output($"{indent}   Does not exist:  '{path_sample}'");
            }

            // The second pass queries the disk again, so the result reflects the folders as they
            // are at return time, not at logging time.
            if (!Directory.Exists(path_TMA_Main)) { return false; }
            if (!Directory.Exists(path_user)) { return false; }
            if (!Directory.Exists(path_pdf)) { return false; }
            if (!Directory.Exists(path_pngs)) { return false; }
            if (!Directory.Exists(path_sample)) { return false; }

            return true;
        }

        /// <summary>
        /// Prints each subdirectory followed at once by its own contents, indented three more
        /// spaces, then the files of this directory. An exception such as denied access prints its
        /// message and skips the rest of that directory. The caller's loop continues with the next
        /// sibling because each level catches separately.
        /// </summary>
        public static void DumpFullPath_recur(string indent, string path) {
            try {
                string[] dirs = Directory.GetDirectories(path);
                if (APP.isValid(dirs)) {
                    foreach (string sPath in dirs) {
                        MyDebug.DPrint_Output($"{indent} Dir: {sPath}");
                        DumpFullPath_recur(indent + "   ", sPath);
                    }
                }

                string[] fi = Directory.GetFiles(path);
                if (APP.isValid(fi)) {
                    foreach (string file in fi) {
                        MyDebug.DPrint_Output($"{indent} ---- {file}");
                    }
                }
            }
            catch (Exception ex) {
                MyDebug.DPrint_Output($"{indent} ---- {ex.Message}");
            }
        }

        /// <summary>
        /// With the default empty dir_name, checks the cloud-files root itself. Otherwise the name
        /// is appended: "x" checks root\x. Path.Combine returns dir_name alone when it is a rooted
        /// path.
        /// </summary>
        public static bool TMACldFiles_PathExists(string indent, string dir_name = "") {
            string path = kTMA_CloudFiles_Dir_Path;
            if (dir_name != "") {
                path = Path.Combine(path, dir_name);
            }
            MyDebug.DPrint($"{indent} AppData_DirExists check path: '{path}'");
            return Directory.Exists(path);
        }

        public static bool isValidFileName(string name) {
            return Dynamics.IsValidFilename(name);
        }

        /// <summary>
        /// The out path is filled even when the directory is missing, so a caller can create it at
        /// that location.
        /// </summary>
        public static bool fs_UsersDirExists(string user, out string path) {
            path = getAppData_UsersDir(user);
            return Directory.Exists(path);
        }

        public static bool fs_Users_Versions_DirExists(string user, out string path) {
            path = getAppData_Users_Versions_Dir(user);
            return Directory.Exists(path);
        }

        /// <summary>
        /// Returns false without touching the disk when nobody is signed in; otherwise checks the
        /// current login's user directory.
        /// </summary>
        public static bool fs_UsersDirExists(string indent) {
            if (MyCntx.isSignedIn()) {
                string path = getAppData_UsersDir(MyCntx.Current_Login.UserName);
                MyDebug.DPrint($"{path}check path exists: {indent}");
                return Directory.Exists(path);
            }
            return false;
        }

        /// <summary>
        /// Check if directory exist
        /// </summary>
        public static bool phys_LocalDirExits(string indent) {
            // The result depends only on whether reading the compressed file at the TMA directory
            // path succeeds; the contents read are discarded.
            if (!xCloud.readCompressedFile(indent, myFS_TMA_DirFullPath(), out string contents)) {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Marks the node deleted and stamps the UTC time even when it has no parent, but only a
        /// node with a parent is removed from a list and passed to phys_DeleteFile. In rename mode,
        /// the first sibling with an equal name (case-sensitive) is removed; otherwise the sibling
        /// with the same FileID is. Iterating over the array snapshot lets Remove change the live
        /// list safely, and break limits removal to one entry. The physical delete runs whether or
        /// not a match was found, and MyDocs entries pass false for send_to_Trash. Returns true
        /// only when a list entry was removed.
        /// </summary>
        public static bool myFS_DeleteFile(string indent, MyFileInfo fi, bool FromRename = false) {
            MyDebug.DPrint_whereFrom($"{indent}{fi.ToString()}");

            bool changes = false;

            //To our 1 level list_filter
            fi.isDeleted = true;
            fi.Modified = DateTime.UtcNow;
            string fileName = fi.FileName;
            if (fi.parent != null) {
                MyLinkedList<MyFileInfo> parent_list = fi.parent.getList;
                MyFileInfo[] flist = parent_list.ToArray();
                if (APP.isValid(flist)) {
                    foreach (MyFileInfo fi_test in flist) {
                        bool doit = false;
                        if (FromRename) {
                            if (fi_test.FileName.Equals(fileName)) {
                                doit = true;
                            }
                        }
                        else {
                            if (fi_test.FileID == fi.FileID) {
                                doit = true;
                            }
                        }

                        if (doit) {
                            MyDebug.DPrint($"{indent}found file in directory, remove from the list {fileName}");
                            parent_list.Remove(fi_test);
                            changes = true;
                            break;
                        }
                    }
                }

                bool send_to_Trash = true;
                if (fi.isMyDocsFile) {
                    send_to_Trash = false;
                }
                phys_DeleteFile(indent, fi, send_to_Trash);
            }
            return changes;
        }

        /// <summary>
        /// Mark a directory with all contents as deleted
        /// </summary>
        public static bool myFS_MarkDeleted_recur(string indent, MyFileInfo fi) {
            bool changes = false;
            DeleteLocalFile(indent, fi);

            if (fi.isDirectory) {
                MyLinkedList<MyFileInfo> list_filter = fi.getList;
                foreach (MyFileInfo fi_child in list_filter) {
                    myFS_MarkDeleted_recur($"{indent}    ", fi_child);
                }
            }
            return changes;
        }

        /// <summary>
        /// Mirror of myFS_MarkDeleted_recur: each node is restored through UndeleteLocalFile before
        /// its children, ignoring per-node failures, and the result is false in every case.
        /// </summary>
        public static bool myFS_MarkUndeleted_recur(string indent, MyFileInfo fi) {
            bool changes = false;
            UndeleteLocalFile(indent, fi);

            if (fi.isDirectory) {
                MyLinkedList<MyFileInfo> list_filter = fi.getList;
                foreach (MyFileInfo fi_child in list_filter) {
                    myFS_MarkUndeleted_recur($"{indent}    ", fi_child);
                }
            }
            return changes;
        }

        /// <summary>
        /// Renames in place, keeping the node and its FileID, and only when the parent has no
        /// directory already named newName. On a clash nothing changes, yet the method still
        /// returns true. The result means "no exception", not "renamed". After the record is
        /// written, non-MyDocs entries are renamed in the cloud, then a full file-info reload is
        /// queued. A null parent throws inside the lookup, which is caught and gives false.
        /// </summary>
        public static bool RenameLocalDir(string indent, MyFileInfo dirFi, string newName) {
            bool success = true;
            try {
                MyDebug.DPrint($"{indent}Rename: {dirFi.FileName} to {newName}");

                if (myFS_DirExists(indent, newName, dirFi.parent) == null) {
                    dirFi.FileName = newName;
                    PutLocalFile(indent, dirFi);
                    if (!dirFi.isMyDocsFile) {
                        MyDebug.DPrint($"{indent}call xCloud.RenameCloudFile");
                        string msg;
                        xCloud.RenameCloudFile(indent, dirFi, out msg);
                    }
                    APP.addMyToDo(indent, APP.eToDo.eReload_FileInfo_all);
                }
            }
            catch (Exception ex) {
                Global.DumpException_no_Assert(ex);
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Unlike a directory rename, this replaces the node. For example, renaming "a.txt" to
        /// "b.txt" under P works in this order. First the record of a.txt is read and decoded, and
        /// a copy of its info is made. Then "a.txt" is removed from P by name and deleted
        /// physically. The copy is named "b.txt", inserted into P in sorted order, and written with
        /// the old content. A non-MyDocs entry is then renamed in the cloud, and a reload is
        /// queued. A name clash returns true with no change; a decode failure returns false before
        /// anything is touched.
        /// </summary>
        public static bool RenameLocalFile(string indent, MyFileInfo fi, string newName) {
            bool success = true;
            try {
                MyDebug.DPrint($"{indent}Rename: {fi.FileName} to {newName}");

                if (!myFS_FileExists(indent, newName, fi.parent)) {

                    string file_xml = GetLocalFile(indent, fi);
                    APP.isValid(file_xml);

                    // The content must be decoded before myFS_DeleteFile runs, because that call
                    // deletes the stored file that the content is read from.
                    FS_Attribute fs_attrib = xCloud.decodeFileAttributes(indent, file_xml, out string content);
                    if (fs_attrib == null) {
                        MyDebug.DPrint_eyeCatcher($"{indent} invalid file_xml: '{file_xml}'");
                        return false;
                    }

                    MyFileInfo newInfo = fi.createInfoCopy();
                    MyFileInfo parent_fi = fi.parent;

                    bool FromRename = true;
                    myFS_DeleteFile(indent, fi, FromRename);
                    // From here on, only newInfo describes the entry; the old node has left its
                    // parent's list.
                    fi = null;

                    newInfo.FileName = newName;
                    if (parent_fi != null) {
                        parent_fi.AddSortByString(indent, newInfo);
                    }
                    PutLocalFile(indent, newInfo, content);

                    if (!newInfo.isMyDocsFile) {
                        MyDebug.DPrint($"{indent}call xCloud.RenameCloudFile");
                        string msg;
                        xCloud.RenameCloudFile(indent, newInfo, out msg);
                    }

                    APP.addMyToDo(indent, APP.eToDo.eReload_FileInfo_all);
                }
            }
            catch (Exception ex) {
                Global.DumpException_no_Assert(ex);
                success = false;
            }

            return success;
        }

        /// <summary>
        /// The record is read while fi still carries its old ID and name. It is rewritten with the
        /// same content after both fields change. On a decode failure, fi is left unchanged and the
        /// method returns false.
        /// </summary>
        public static bool ChangeLocalFileID(string indent, MyFileInfo fi, Guid newID, string filename) {
            bool success = true;
            try {
                MyDebug.DPrint($"{indent}Rename: {fi.FileID} to {newID}");

                string file_xml = GetLocalFile(indent, fi);

                FS_Attribute fs_attrib = xCloud.decodeFileAttributes(indent, file_xml, out string content);
                if (fs_attrib == null) {
                    MyDebug.DPrint_eyeCatcher($"{indent} invalid file_xml: '{file_xml}'");
                    return false;
                }

                fi.FileID = newID;
                fi.FileName = filename;
                PutLocalFile(indent, fi, content);
            }
            catch (Exception ex) {
                Global.DumpException_no_Assert(ex);
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Same read-decode-rewrite pattern as ChangeLocalFileID, but only the parent directory ID
        /// changes; the name and FileID stay as they are.
        /// </summary>
        public static bool ChangeLocalDirID(string indent, MyFileInfo fi, Guid newDirID) {
            bool success = true;
            try {
                MyDebug.DPrint($"{indent}Rename: {fi.parent_DirID} to {newDirID}");

                string file_xml = GetLocalFile(indent, fi);

                FS_Attribute fs_attrib = xCloud.decodeFileAttributes(indent, file_xml, out string content);
                if (fs_attrib == null) {
                    MyDebug.DPrint_eyeCatcher($"{indent} invalid file_xml: '{file_xml}'");
                    return false;
                }

                fi.parent_DirID = newDirID;
                PutLocalFile(indent, fi, content);
            }
            catch (Exception ex) {
                Global.DumpException_no_Assert(ex);
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Reverses the soft delete of DeleteLocalFile: clears the flag, stamps the UTC time, and
        /// rewrites the record with its decoded content.
        /// </summary>
        public static bool UndeleteLocalFile(string indent, MyFileInfo fi) {

            bool success = true;
            try {
                MyDebug.DPrint($"{indent}Undelete: {fi.FileID}");

                string file_xml = GetLocalFile(indent, fi);

                FS_Attribute fs_attrib = xCloud.decodeFileAttributes(indent, file_xml, out string content);
                if (fs_attrib == null) {
                    MyDebug.DPrint_eyeCatcher($"{indent} invalid file_xml: '{file_xml}'");
                    return false;
                }

                fi.isDeleted = false;
                fi.Modified = DateTime.UtcNow;
                PutLocalFile(indent, fi, content);
            }
            catch (Exception ex) {
                Global.DumpException_no_Assert(ex);
                success = false;
            }
            return success;
        }

        /// <summary>
        /// Two paths. MyDocs entries are removed from disk through the Visual Basic FileSystem,
        /// which sends them to the Recycle Bin and shows only error dialogs; the stored record and
        /// isDeleted are not touched. All other entries are soft-deleted: the flag and timestamp
        /// are rewritten into the record, and its content is kept.
        /// </summary>
        public static bool DeleteLocalFile(string indent, MyFileInfo fi) {

            bool success = true;
            try {
                if (fi.isMyDocsFile) {
                    MyDebug.DPrint_whereFrom($"{indent}Delete: {fi.PathName}");
                    if (fi.isDirectory) {
                        FileSystem.DeleteDirectory(fi.PathName, UIOption.OnlyErrorDialogs, RecycleOption.SendToRecycleBin);
                    }
                    else {
                        FileSystem.DeleteFile(fi.PathName, UIOption.OnlyErrorDialogs, RecycleOption.SendToRecycleBin);
                    }
                    return success;
                }
                else {
                    MyDebug.DPrint_whereFrom($"{indent}Delete: {fi.FileName}");
                    string file_xml = GetLocalFile(indent, fi);
                    FS_Attribute fs_attrib = xCloud.decodeFileAttributes(indent, file_xml, out string content);
                    if (fs_attrib == null) {
                        MyDebug.DPrint_eyeCatcher($"{indent} invalid file_xml: '{file_xml}'");
                        return false;
                    }

                    fi.isDeleted = true;
                    fi.Modified = DateTime.UtcNow;
                    PutLocalFile(indent, fi, content);
                }
            }
            catch (Exception ex) {
                Global.DumpException_no_Assert(ex);
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Reorders one level only: the children are snapshotted, the node is cleared, and each
        /// child is re-added through AddSortByID.
        /// </summary>
        private static void SortByID(string indent, MyFileInfo fi) {
            MyFileInfo[] flist = fi.getList.ToArray();
            fi.Clear(indent);

            if (flist != null) {
                for (int ii = 0; ii < flist.Length; ii++) {
                    fi.AddSortByID(indent, flist[ii]);
                }
            }
        }

        /// <summary>
        /// Sorts the top level only. Doesn't descend lower in the tree. So just one level deep.
        /// </summary>
        public static void SortByName(string indent, MyFileInfo fi) {
            // A non-directory node is left as it is.
            if (fi.isDirectory) {
                MyFileInfo[] flist = fi.getList.ToArray();
                fi.Clear(indent);

                if (flist != null) {
                    for (int ii = 0; ii < flist.Length; ii++) {
                        fi.AddSortByName(indent, flist[ii]);
                    }
                }
            }
        }
        /// <summary>
        /// Sorts each level by name and recurses into any child that has entries. A child is
        /// skipped, after logging, when its own name or the parent's name fails APP.isValid.
        /// Because the list was already cleared, a skipped child is not re-added, and an invalid
        /// parent name drops every child.
        /// </summary>
        public static void SortByName_recur(string indent, MyFileInfo fi) {
            if (fi.isDirectory) {
                MyFileInfo[] flist = fi.getList.ToArray();
                fi.Clear(indent);

                if (flist != null) {
                    for (int ii = 0; ii < flist.Length; ii++) {
                        MyFileInfo tfi = flist[ii];

                        if (APP.isValid(tfi.FileName) && APP.isValid(fi.FileName)) {
                            fi.AddSortByName(indent, tfi, 0);
                            if (tfi.Count > 0) {
                                SortByName_recur($"{indent}    ", tfi);
                            }
                        }
                        else {
                            MyDebug.DPrint_whereFrom($"{indent} Filename null:  {tfi.ToString()}");
                            MyDebug.DPrint_whereFrom($"{indent} Filename null:  {fi.ToString()}");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// First sorts the whole tree in file-picker order, then reorders the root's children.
        /// Library entries move to the end and the user-top entry moves to the front. Positions
        /// come from the snapshot, not the live list. For example, snapshot [A, Lib, User] gives
        /// [A, User, Lib] after the Lib move; User's snapshot index is 2, not 0, so it is inserted
        /// at the front, giving [User, A, Lib].
        /// </summary>
        public static void SortByString(string indent, MyFileInfo fi) {
            SortByString_recur(indent, fi, true);

            // Reorder the children of the root directory after everything has been sorted.
            if (fi.isDirectory && APP.isValid(fi.FileName) && fi.FileName.Equals(SysConst.kRoot_dirName)) {
                if (fi.fi_list.Count > 0) {
                    MyFileInfo[] flist = fi.fi_list.ToArray();
                    MyForEach<MyFileInfo> fe = new MyForEach<MyFileInfo>(flist, false, -1);
                    while (fe.inRange) {
                        MyFileInfo tfi = fe.current;
                        if (tfi.isTMALib) {
                            fi.fi_list.Remove(tfi);
                            fi.fi_list.Add(tfi);
                        }
                        if (tfi.isUserTop) {
                            if (fe.currentIdx != 0) {
                                fi.fi_list.Remove(tfi);
                                fi.fi_list.InsertAt(tfi, 0);
                            }
                        }
                        fe.next();
                    }
                }
            }
        }
        /// <summary>
        /// Every child is re-added with priority 0 and directories first. Recursion covers any
        /// child with entries, whatever its type.
        /// </summary>
        public static void SortByString_recur(string indent, MyFileInfo fi, bool top = false) {
            MyFileInfo[] flist = fi.getList.ToArray();
            fi.Clear(indent);

            if (flist != null) {
                for (int ii = 0; ii < flist.Length; ii++) {
                    MyFileInfo tfi = flist[ii];

                    int sort_Priority = 0;
                    bool DirsFirst = true;
                    fi.AddSortForFilePicker(indent, tfi, sort_Priority, DirsFirst);
                    if (tfi.Count > 0) {
                        SortByString_recur($"{indent}    ", tfi);
                    }
                }
            }
        }

        /// <param name="fi">Top of the tree you want to have the new group id pushed down</param>
        public static void setGroup_all(string indent, MyFileInfo fi) {
            setGroup_recur(indent, fi, true);
        }

        public static void setGroup_recur(string indent, MyFileInfo fi, bool top = false) {
            MyFileInfo[] flist = fi.getList.ToArray();

            if (flist != null) {
                for (int ii = 0; ii < flist.Length; ii++) {
                    MyFileInfo tfi = flist[ii];
                    tfi.myGroup = fi.myGroup;
                    if (tfi.isDirectory && tfi.Count > 0) {
                        setGroup_recur($"{indent}    ", tfi);
                    }
                }
            }
        }

        /// <summary>
        /// Clears isMarked on the node and every descendant, then clears the picker's header help
        /// message.
        /// </summary>
        public static void ClearMarked_FI_all(string indent, MyFileInfo fi) {
            MyDebug.DPrint($"{indent} clearing all check marks");
            ClearMarked_FileInfo_recur(indent, fi, true);
            Form_Picker.clrHeaderHelpMessage(indent);
        }

        /// <summary>
        /// Visits every node regardless of type; the indent is passed unchanged because nothing is
        /// logged here.
        /// </summary>
        public static void ClearMarked_FileInfo_recur(string indent, MyFileInfo fi, bool top = false) {
            fi.isMarked = false;
            MyFileInfo[] flist = fi.getList.ToArray();
            MyForEach<MyFileInfo> fe = new MyForEach<MyFileInfo>(flist);
            while (fe.inRange) {
                MyFileInfo tfi = fe.current;
                ClearMarked_FileInfo_recur(indent, tfi);
                fe.next();
            }
        }

        /// <summary>
        /// Sorts the whole tree with directories placed before files at every level.
        /// </summary>
        public static void SortByFileName_DirsFirst(string indent, MyFileInfo fi) {
            SortByFileName_DirsFirst_recur(indent, fi, true);
        }

        /// <summary>
        /// Uses two passes over the snapshot. For example, with [f1, d1, f2, d2], the first pass
        /// adds d1 and d2 with priority 0, sorting their subtrees as it goes, and leaves
        /// Dirs_endIdx at 2. The second pass adds f1 and f2 with 2 as their priority argument. Only
        /// directories are descended into.
        /// </summary>
        public static void SortByFileName_DirsFirst_recur(string indent, MyFileInfo fi, bool top = false) {
            MyFileInfo[] flist = fi.getList.ToArray();
            fi.Clear(indent);

            if (flist != null) {
                int Dirs_endIdx = 0; // index where the end of the directories is in the flist
                for (int ii = 0; ii < flist.Length; ii++) {
                    MyFileInfo tfi = flist[ii];
                    if (tfi.isDirectory) {
                        int sort_Priority = 0;
                        bool dirsFirst = true;
                        fi.AddSortForFilePicker(indent, tfi, sort_Priority, dirsFirst);
                        Dirs_endIdx++;

                        if (tfi.Count > 0) {
                            SortByFileName_DirsFirst_recur($"{indent}    ", tfi);
                        }
                    }
                }
                for (int ii = 0; ii < flist.Length; ii++) {
                    MyFileInfo tfi = flist[ii];
                    if (!tfi.isDirectory) {
                        bool dirsFirst = true;
                        fi.AddSortForFilePicker(indent, tfi, Dirs_endIdx, dirsFirst);
                    }
                }
            }
        }

        /// <summary>
        /// Sorts the whole tree through AddSortByName_Dir, starting at this node.
        /// </summary>
        public static void SortByFileName(string indent, MyFileInfo fi) {
            SortByFileName_recur(indent, fi, true);
        }

        /// <summary>
        /// Each child is re-added with priority 0. Recursion covers only directories with entries,
        /// so a non-directory node's own list is never re-sorted here.
        /// </summary>
        public static void SortByFileName_recur(string indent, MyFileInfo fi, bool top = false) {
            MyFileInfo[] flist = fi.getList.ToArray();
            fi.Clear(indent);

            if (flist != null) {
                for (int ii = 0; ii < flist.Length; ii++) {
                    MyFileInfo tfi = flist[ii];

                    int sort_Priority = 0;
                    fi.AddSortByName_Dir(indent, tfi, sort_Priority);
                    if (tfi.isDirectory && tfi.Count > 0) {
                        SortByFileName_recur($"{indent}    ", tfi);
                    }
                }
            }
        }
        #endregion
    }
}
