/*
 * Handles opening, deleting and restoring picker items and emptying the recycle bin, sending each
 * change to the cloud through xCloud and checking and refreshing the in-memory tree held by
 * MyFileSystem. Deleting and undeleting both go depth-first: every child of a directory is
 * processed before the directory itself, and the first failure stops the rest. Confirmations are
 * asynchronous message boxes. Their callbacks (onOk1, onDoEmptyRecycle) get the items either
 * through a captured list or through the static use_this_list, which EmptyRecycle must fill before
 * its callback runs. After a change, a full FileInfo reload is queued with APP.addMyToDo, and
 * Recycle rebuilds the trash listing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Media;
using System.Management;
using System.Net.NetworkInformation;
using Microsoft.VisualBasic.Logging;
using System.Reflection.Emit;
using System.Numerics;
using System.Runtime.Remoting.Metadata.W3cXsd2001;
using TMA_Cloud;
using static FenvaTra.MyForms;
using System.Drawing.Text;
using static TMA_Cloud.CloudML;
using DebugStuff;
// MyFilePicker_Actions_1 : This holds the actions of buttons, menu options
namespace FenvaTra
{
    public partial class MyFilePicker
    {
        /// <summary>
        /// Only none has an explicit value (0), so the rest count up from it regardless of the
        /// blank lines: Sort_User is 1, Sort_Trash is 6 and Sort_Downloads is 7.
        /// </summary>
        public enum eSortOrder
        {
            none = 0,
            Sort_User,
            Sort_UserFiles,

            Sort_Shared,
            Sort_Group,
            Sort_TMA,
            Sort_Trash,

            Sort_Downloads,
        }
        /// <summary>
        /// Opens the picker's selected item. An offline request for row 0 is refused, a found item
        /// goes to OpenFile_sync, and a null lookup is reported as a bug.
        /// </summary>
        public void handleOpenFile (string indent)
        {
            MyDebug.DPrint((Global.sprintf("{0} doing: {1} ", indent, Form_Picker.doing)));

            // Only row 0 needs a connected user; other rows still open while offline.
            if (!xCloud.isConnected_User() && _myFilePickerList.List_SelectedRow == 0)
            {
                APP.SendMsgBox_OK(indent, "Live Share feature not", "available in off-line mode.", "Please log in. ");
                return;
            }
            MyFileInfo fi = getFileFromPickerList(indent);
            MyDebug.DPrint(Global.sprintf("{0} doing: {1} ", indent, fi));

            if (fi != null)
            {
                OpenFile_sync(indent, fi);
                return;
            }
            MyDebug.DPrint_eyeCatcher(Global.sprintf("{0} fi from picker is null: ", indent)); // this should not happen
            APP.SendMsgBox_OK(indent, "Invalid file from Picker", "May be programming error", "Please send a Bug Report.");
        }
        /// <summary>
        /// Restores the items marked in the recycled list, then reloads the trash view with
        /// Recycle.
        /// </summary>
        public void Restore (string indent)
        {
            if (MyFileSystem.myRecycledInfo != null)
                MyFileSystem.DumpNestedFileList (indent, MyFileSystem.myRecycledInfo, "Restore");
            
            MyLinkedList<MyFileInfo> use_this_list = getMarked_fileInfo (indent, MyFileSystem.myRecycledInfo);
            if (APP.isValid(use_this_list, 1))
            {
                // Only the first marked item is checked for being a local MyDocs file; if it is
                // one, nothing at all is restored.
                if (use_this_list.First().isMyDocsFile)
                {
                    APP.SendMsgBox_OK(indent, "Cannot restore local files.", "Use the File Finder/Picker instead.");
                    return;
                }
                // Chooses "file" or "files" for the wait message, e.g. 3 marked items give
                // "Restoring 3 files".
                if (use_this_list.Count == 1)
                    Form_Picker._this_.TurnMsg_On(indent,"Please wait","Restoring "+ use_this_list.Count.ToString()+ " file");
                else
                    Form_Picker._this_.TurnMsg_On(indent, "Please wait", "Restoring " + use_this_list.Count.ToString() + " files");

                // Each item is unmarked whether or not it is restored, so a skipped item does not
                // stay selected.
                foreach (MyFileInfo fi in use_this_list) // if you undelete a dir, all of its subdir are undeleted
                {
                    fi.isMarked = false;
                    // An item is restored only when its parent directory's GUID is still verified
                    // on the list; other items are skipped without a message.
                    if (MyFileSystem.myFS_verify_GUID_OnList (indent, fi.parent_DirID))
                    {
                        if (fi.isDirectory)
                        {
                            undelete_dir_recur(indent, fi);
                        }
                        else
                        {
                            undelete_file_or_dir(indent, fi);
                        }
                    }
                    // The directory view is refreshed after every item, not once at the end.
                    doRefreshDir(indent);
                }
                Recycle(indent);
                Form_Picker._this_.TurnMsg_Off(indent);
                return;
            }
            APP.SendMsgBox_OK(indent, "Nothing marked to Restore.");
        }
        /// <summary>
        /// Restores a directory depth-first: every file and subdirectory first, then the directory
        /// itself, returning false at the first failure and leaving the rest untouched.
        /// </summary>
        public bool undelete_dir_recur (string indent, MyFileInfo dir)
        {
            MyDebug.DPrint(Global.sprintf("{0} {1} ", indent, dir));

            if (dir.Count > 0)
            {
                // Iterates over an array copy, so the loop is unaffected if the directory's list
                // changes while items are undeleted.
                foreach (MyFileInfo fi in dir.getList.ToArray())
                {
                    if (fi.isDirectory)
                    {
                        if (!undelete_dir_recur (indent + "    ", fi))
                            return false;
                    }
                    else
                    {
                        if (!undelete_file_or_dir (indent, fi))
                            return false; // if this fails, do not proceed.
                    }
                }
            }
            return undelete_file_or_dir (indent, dir);
        }
        /// <summary>
        /// Undeletes one item in the cloud. On failure it turns off the wait message, names the
        /// file in a message box and returns false. On success it queues a full FileInfo reload.
        /// </summary>
        public bool undelete_file_or_dir (string indent, MyFileInfo fi)
        {
            MyDebug.DPrint(Global.sprintf("{0} {1} ", indent, fi));

            string except_str;
            if (!xCloud.Undelete_Cloud (indent, fi, out except_str))
            {
                Form_Picker._this_.TurnMsg_Off(indent);
                APP.SendMsgBox_OK(indent, "Undelete failed", "Restoring " + fi.FileName);
                return false;
            }
            APP.addMyToDo(indent, APP.eToDo.eReload_FileInfo_all);
            return true;
        }

        // ***********************************************************************************
        // MyFilePicker CODE

        public void EmptyRecycle(string indent) // Cloud version
        {
            // Does nothing when the bin is missing or empty. Otherwise the marked items are used,
            // or every item in the bin if none is marked.
            if ( MyFileSystem.myRecycledInfo != null && MyFileSystem.myRecycledInfo.Count > 0)
            {
                MyFileSystem.DumpNestedFileList(indent, MyFileSystem.myRecycledInfo, "EmptyRecycle");

                MyLinkedList<MyFileInfo> use_list = getMarked_fileInfo(indent, MyFileSystem.myRecycledInfo);
                if (APP.isValid(use_list, 1))
                {
                    // The choice is stored in the static use_this_list, because the confirmation
                    // callback onDoEmptyRecycle takes no arguments and reads it from there.
                    use_this_list = use_list;
                }
                else
                {
                    use_this_list = MyFileSystem.myRecycledInfo.getList;
                }

                // Builds the prompt from the first name plus a count of the rest, e.g. three items
                // starting with a.txt give "Remove a.txt and 2 files from recycle bin?".
                string str = use_this_list.First().FileName;
                if (use_this_list.Count > 1)
                {
                    str += " and " + (use_this_list.Count - 1).ToString() + " files";
                }

                string[] msg_str = new string[] { "Remove " + str + " from recycle bin?", "This process cannot be undone." };
                MyForms.OpenMsgBox_OKBut_CancelBut(indent, msg_str, onDoEmptyRecycle, null);
            }
        }
        /// <summary>
        /// Runs after the user confirms emptying. Each chosen item is deleted permanently, and
        /// individual failures are ignored so the loop always continues. It then queues a reload
        /// and rebuilds the trash list.
        /// </summary>
        public void onDoEmptyRecycle()
        {
            string indent = "onDoIt: ";

            if (APP.isValid(use_this_list, 1))
            {
                foreach (MyFileInfo fi in use_this_list)
                {
                    // true here is the permanent form; delete_file_or_dir passes false for an
                    // ordinary delete.
                    bool permanent = true;

                    string except_str;
                    xCloud.Delete_Cloud(indent, fi, out except_str, permanent);
                }
                APP.addMyToDo(indent, APP.eToDo.eReload_FileInfo_all);
            }
            Recycle(indent);
            Form_Picker._this_.TurnMsg_Off(indent);
        }
        /// <summary>
        /// Refills MyFileSystem.myRecycledInfo from getRecycledFilesDirs, turns off all menus and
        /// shows the recycled items in the picker, or a message when there are none.
        /// </summary>
        public void Recycle(string indent)
        {
            DateTime now_utc = DateTime.UtcNow;
            string recycled_str = "";
            MyFileSystem.getRecycledFilesDirs(indent, ref recycled_str);

            APP.AllMenus_Off(indent);

            // Fill in picker List with recycled items,
            if (MyFileSystem.myRecycledInfo.Count > 0)
            {
                MyFileSystem.DumpNestedFileList(indent, MyFileSystem.myRecycledInfo, "Recycle");

                LoadPickerList_FI(indent, MyFileSystem.myRecycledInfo);
            }
            else
                APP.SendMsgBox_OK(indent, "Trash folder is empty.");

            // The reload is queued even when the bin is empty, so the main tree catches up on the
            // next pass.
            APP.addMyToDo(indent, APP.eToDo.eReload_FileInfo_all); // on next lap
        }
        /// <summary>
        /// Starts deleting the marked items. DeleteFiles only opens a confirmation, so the marks
        /// are cleared right after it returns, while the callback still holds the list object.
        /// </summary>
        public void DeleteFile(string indent)
        {
            MyLinkedList<MyFileInfo> files = getMarked_fileInfo(indent);
            if (APP.isValid(files, 1))
            {
                DeleteFiles(indent, files);

                foreach (MyFileInfo fi in files)
                    fi.isMarked = false;
            }
            else
                APP.SendMsgBox_OK(indent, "Nothing marked to delete");

            Form_Picker.clrHeaderHelpMessage(indent);
        }

        public static void dumpObjs(string indent)
        {
            // Debug dump of the whole tree, starting at the root's list.
            dumpObjs_recur(indent, MyFileSystem.myRootFileInfo.getList);
        }
        /// <summary>
        /// Prints each item and descends into directories, adding four spaces of indent per level.
        /// A null list prints nothing.
        /// </summary>
        public static void dumpObjs_recur(string indent, MyLinkedList<MyFileInfo> list)
        {
            if (list == null) return;
            for (int i = 0; i < list.Count; i++)
            {
                MyFileInfo fi = list.AtIndex(i);
                string str = fi.FileName;

                MyDebug.DPrint(Global.sprintf("{0} {1} ", indent, fi));

                if (fi.isDirectory)
                {
                    dumpObjs_recur(indent + "    ", fi.getList);
                }
            }
        }

        /// <summary>
        /// Finds an item by FileID anywhere in the tree. If the root list is empty, the picker
        /// loads the root first so the search has something to scan. Returns null when no item
        /// matches.
        /// </summary>
        public static MyFileInfo searchObjs(string indent, Guid guid)
        {
            if (MyFileSystem.myRootFileInfo.getList.Count == 0)
            {
                MyFilePicker picker = APP.getFilePicker(indent);
                if (picker != null)
                {
                    picker.LoadPickerList_Root(indent);
                }
            }
            return searchObjs_recur(indent, MyFileSystem.myRootFileInfo.getList, guid);
        }
        /// <summary>
        /// Pre-order search: an item is compared before its children are scanned, and the first
        /// match at any depth ends the loop.
        /// </summary>
        static private MyFileInfo searchObjs_recur(string indent, MyLinkedList<MyFileInfo> list, Guid guid)
        {
            MyFileInfo my_fi = null;
            if (list == null)
            {
                return my_fi;
            }
            for (int i = 0; i < list.Count; i++)
            {
                MyFileInfo fi = list.AtIndex(i);
                string label = fi.FileName;

                if (guid == fi.FileID)
                {
                    my_fi = fi;
                    break;
                }
                if (fi.isDirectory)
                {
                    MyFileInfo my_fi2 = searchObjs_recur(indent + "    ", fi.getList, guid);
                    if (my_fi2 != null)
                    {
                        my_fi = my_fi2;
                        break;
                    }
                }
            }
            return my_fi;
        }

        /// <summary>
        /// Counts every item in the list plus all their descendants. For example, [a.txt, D], where
        /// D holds two files, gives 1 + 1 + 2 = 4. An empty or invalid list gives 0.
        /// </summary>
        int getSubFiles_recur(string indent, MyLinkedList<MyFileInfo> files)
        {
            int ret_count = 0;

            if (!APP.isValid(files, 1))
                return ret_count;

            foreach (MyFileInfo fi in files)
            {
                ret_count++;
                if (fi.isDirectory)
                {
                    ret_count += getSubFiles_recur(indent + "   ", fi.getList);
                }
            }
            return ret_count;
        }
        /// <summary>
        /// Validates the items and asks for confirmation. The deletion itself happens in onOk1
        /// through the lambda, which captures files.
        /// </summary>
        public void DeleteFiles(string indent, MyLinkedList<MyFileInfo> files)
        {
            if (!APP.isValid(files, 1))
            {
                return;
            }
            string fn = files.AtIndex(0).FileName;
            string dn = files.AtIndex(0).getDirPathStr();
            string msg1 = "";
            // num_more counts all items including nested ones, and the first item is already named
            // in the prompt.
            int num_more = getSubFiles_recur(indent, files);
            // So 4 counted items give "and 3 more", and a single item adds no extra line.
            if (num_more > 1) // backup... because we've seen the first one
            {
                msg1 = Global.sprintf("and {0} more", num_more - 1);
            }

            // Every item is checked before anything is deleted, so one top directory or parentless
            // item cancels the whole request.
            for (int i = 0; i < files.Count; i++)
            {
                MyFileInfo fi = files.AtIndex(i);
                if (fi.isTopDir)
                {
                    MyForms.OpenMsgBox_OKBut(indent, "Cannot delete a Top Directory", MyForms.getTopInstance(""));
                    return;
                }
                if (fi.parent == null)
                {
                    MyForms.OpenMsgBox_OKBut(indent, "Cannot delete a Top Level or ShareFile", MyForms.getTopInstance(""));
                    return;
                }
            }

            dumpObjs(indent);

            string[] msg_str = new string[] { "Delete? ", dn + fn, msg1 };
            MyForms.OpenMsgBox_OKBut_CancelBut(indent, msg_str, (str) => { onOk1(indent, files); return true; }, null);
        }
        /// <summary>
        /// Deletes each confirmed item: directories recursively, files directly. Each deleted item
        /// is dropped from the home history and its project page is closed by file name. The first
        /// failure returns at once, which skips the remaining items, the editor close, the
        /// message-off and the root reload.
        /// </summary>
        public void onOk1(string indent,  MyLinkedList<MyFileInfo> files)
        {
            MyDebug.DPrint(Global.sprintf("{0}Got OK", indent));

            for (int i = 0; i < files.Count; i++)
            {
                MyFileInfo fi = files.AtIndex(i);
                if (fi.isDirectory)
                {
                    if (!delete_dir_recur(indent, fi))
                        return;
                }
                else
                {
                    if (!delete_file_or_dir(indent, fi))
                        return; // if this one fails, do not proceed.
                }
                MyForms.Form_Home.removeEntryFromHistoryList(indent, fi);

                MyProject.closePageForFileName(indent, fi.FileName);
            }
            // After every item succeeds, all editor files are closed and the picker's root list is
            // rebuilt so deleted entries disappear.
            Form_Editor.closeAllFiles(indent);

            Form_Picker._this_.TurnMsg_Off(indent);

            MyFilePicker picker = APP.getFilePicker(indent);
            if (picker != null)
            {
                picker.LoadPickerList_Root("");
            }
        }
        /// <summary>
        /// Same depth-first order as undelete_dir_recur: children first, the directory last,
        /// stopping at the first failure. The array copy keeps the loop stable if the list changes.
        /// </summary>
        public static bool delete_dir_recur(string indent, MyFileInfo dir)
        {
            foreach (MyFileInfo fi in dir.getList.ToArray())
            {
                if (fi.isDirectory)
                {
                    if (!delete_dir_recur(indent + "    ", fi))
                        return false;
                }
                else
                {
                    if (!delete_file_or_dir(indent, fi))
                        return false; // if this one fails, do not proceed.
                }
            }
            return delete_file_or_dir(indent, dir);
        }
        /// <summary>
        /// Always removes the local copy first. MyDocs items stop there and count as success. Other
        /// items also get a non-permanent cloud delete, which is then applied to the in-memory file
        /// system.
        /// </summary>
        public static bool delete_file_or_dir(string indent, MyFileInfo file)
        {
            MyFileSystem.DeleteLocalFile(indent, file);

            if (file.isMyDocsFile) // original, but may be a Recycled/undeleted file/dir
            {
                return true;  // no error to show.
            }
            // Do a Cloud delete 

            string except_str;
            if (xCloud.Delete_Cloud(indent, file, out except_str, false))
            {
                MyFileSystem.myFS_DeleteFile(indent, file, false);
            }
            else
            {
                MyArrayList<string> msg = new MyArrayList<string>();
                msg.Add("Delete " + file.FileName);
                msg.Add("Failed");
                msg.Add(except_str);

                // The failure is reported through the to-do queue with the exception text as its
                // third line, instead of through a direct message box.
                APP.addMyToDo(indent, APP.eToDo.eSendErrMsg, msg, MyFormType.myDoNothing_OK, null, MyDebug.getWhereFrom("", false));
                return false;
            }
            return true;
        }
        /// <summary>
        /// Builds a MyDocs directory tree starting two levels above the process's current working
        /// directory, since the relative path resolves against it. Nothing is built when that
        /// directory is missing.
        /// </summary>
        private void PopulateTreeView(string indent)
        {
            MyFileInfo fi_tmp;
            DirectoryInfo rootDirInfo = new DirectoryInfo("../..");// get two levels above the tp directory

            if (rootDirInfo.Exists)
            {
                fi_tmp = MyFileInfo.make_myDocs_FileInfo(indent, null, rootDirInfo.Name, false);
                myGetDirectories(indent, fi_tmp);
            }
        }
        /// <summary>
        /// Recursively adds every subdirectory of dir's path. Each child is filled with its own
        /// subdirectories before it is inserted into its parent in name order.
        /// </summary>
        private void myGetDirectories(string indent, MyFileInfo dir)
        {
            string[] subDirs = Directory.GetDirectories(dir.PathName, "*");
            // The string array is passed to isValid as object[], which array covariance allows
            // without copying.
            object[] test1 = subDirs;

            if (APP.isValid(test1))
            {
                foreach (string subDirPathName in subDirs)
                {
                    MyFileInfo fi_new = MyFileInfo.make_myDocs_FileInfo(indent, dir, subDirPathName, false);

                    fi_new.isDirectory = true;

                    myGetDirectories(indent + "   ", fi_new);

                    dir.AddSortByName(indent, fi_new, 0);
                }
            }
        }
        // ***********************************************************************************

        public static MyLinkedList<MyFileInfo> use_this_list = null;

        // ***********************************************************************************
        public static MyLinkedList<MyFileInfo> MarkedFilesDirs_List = new MyLinkedList<MyFileInfo>("");
        private static MyLinkedList<MyFileInfo> ___DirStackList = null;
        public static MyFileInfo __Last_MyDocs_DirOpened_fi = null;
        /// <summary>
        /// Static queue of byte-array buffers shared by all pickers.
        /// </summary>
        public static MyQueue<byte[]> ListenQueue = new MyQueue<byte[]>();
        static private int kBufferMillis = 500;
        private static bool ___Recording = false;
        private static bool ___Listening = false;
        private static MyFileInfo ___last_Dir_Opened = null;

        /// <summary>
        /// Pairs a source item with its destination; both must be non-null because the constructor
        /// reads them.
        /// </summary>
        public class FromToPair_Fi
        {
            public MyFileInfo from, too;

            public FromToPair_Fi(string indent, MyFileInfo _from, MyFileInfo _too)
            {
                from = _from;
                too = _too;

                // Logs each side's PathName, falling back to ToString() when isValid rejects the
                // path.
                MyDebug.DPrint(Global.sprintf("{0}From-To-Pair:              {1}", indent, APP.isValid(from.PathName) ? from.PathName : from.ToString()));
                MyDebug.DPrint(Global.sprintf("{0}From-To-Pair: ========>>>  {1}", indent, APP.isValid(too.PathName) ? too.PathName : too.ToString()));
            }
        }
    }
}
