/*
 * Fills the picker's visible list from a MyFileInfo tree, tracks which directory nodes are open,
 * builds share titles and checks group edit rights. __LoadPickerList_Root records the info as the
 * current one and sorts it, optionally with directories first. It then passes each entry through
 * MyFileSystem.setGroup_all, clears the list rows, builds a fresh row stack through LoadPickerList
 * and hands that to the list control. closeOpenDirs walks the root tree depth-first, clearing
 * isOpen on directories that come after a given node, then refreshes the picker form. canEditGroup
 * reads myGroupImIn_list and myGroups_list, which must already be loaded.
 */
using System;
using System.Windows.Forms;

using static FenvaTra.MyForms;
using TMA_Cloud;
using static TMA_Cloud.CloudML;
using DebugStuff;



namespace FenvaTra
{
    public partial class MyFilePicker
    {

        // Sets FS_CurrentInfoLoaded, sorts the given info and loads it into the Picker's file list.
        //
        private void __LoadPickerList_Root(string indent, MyFileInfo use_this_info, bool dirs_first)
        {
            // The current info is recorded even when _myFilePickerList is null, in which case
            // nothing else happens.
            FS_CurrentInfoLoaded = use_this_info;
            MyDebug.DPrint_whereFrom(Global.sprintf(
                "{0} ln: {1}       {2} ",
                indent, use_this_info.Count, use_this_info.ToString()),
                false);

            if (_myFilePickerList != null)
            {
                if (dirs_first)
                {
                    MyFileSystem.SortByFileName_DirsFirst(indent, use_this_info);
                }
                else
                {
                    MyFileSystem.SortByFileName(indent, use_this_info);
                }

                foreach (MyFileInfo work_fi in use_this_info.fi_list.ToArray())
                {
                    MyFileSystem.setGroup_all(indent, work_fi);
                    MyDebug.DPrint(Global.sprintf(
                        "{0} fi: {1}",
                        indent, work_fi.ToString()),
                        false);
                }

                // Existing rows are cleared first; the row stack built below is what LoadListData
                // loads at the end.
                _myFilePickerList.clrRowData(indent);

                MyLinkedList<MyRowStk> rowStkList = new MyLinkedList<MyRowStk>("");

                // isTrashDir is forwarded as the doingTrash flag.
                LoadPickerList(indent, use_this_info.getList, rowStkList, isTrashDir);

                MyDebug.DPrint(Global.sprintf(
                    "{0} this._myFilePickerList: {1}",
                    indent, _myFilePickerList.ToString()),
                    false);

                _myFilePickerList.LoadListData(indent, "pickerList",
                    rowStkList, _myFilePickerList.myForm, eDebug.Turn_Off);

            }
        }

        /// <summary>
        /// Only reports rs.isOpenDir; indent is not used.
        /// </summary>
        public bool isDirOpen(string indent, MyRowStk rs)
        {
            bool found = false;

            found = rs.isOpenDir;

            return found;
        }

        // close the open dirs that come after past_fi
        public void closeOpenDirs(string indent, MyFileInfo past_fi)
        {
            // Passed by ref so the flag, once set, stays set across sibling subtrees and back up
            // through the recursion.
            bool closingAfterFound = false;

            closeOpenDirs_recur(indent,
                MyFileSystem.myRootFileInfo.getList, past_fi, ref closingAfterFound);

            Form_Picker._this_._myHeaderPnl.refreshMe_BM(indent, "");
            Form_Picker._this_.refreshMe(indent);
        }

        /// <summary>
        /// Pre-order walk: a directory is closed only if the flag was set before it was reached, so
        /// past_fi stays open and everything after it in traversal order is closed, its own
        /// subdirectories included. Example: root [A, B] with A holding [A1], past_fi = A: A stays
        /// open and sets the flag, A1 closes, then B closes.
        /// </summary>
        public void closeOpenDirs_recur(string indent, MyLinkedList<MyFileInfo> list,
            MyFileInfo past_fi, ref bool closing_after_found)
        {
            for (int i = 0; i < list.Count; i++)
            {
                MyFileInfo fi = list.AtIndex(i);

                if (fi.isMyDocsFile) // no need to close myDocs
                {
                    // The return ends only this list level; the calling level continues with its
                    // next entry.
                    return;
                }

                if (fi.isDirectory)
                {
                    if (closing_after_found)
                    {
                        // Only directories have isOpen cleared here; other entries are left alone.
                        fi.isOpen = false;
                    }

                    if (ReferenceEquals(fi, past_fi))
                    {
                        closing_after_found = true;
                    }
                }

                if (fi.isDirectory)
                {
                    closeOpenDirs_recur(indent + "    ", fi.getList, past_fi, ref closing_after_found);
                }
            }
        }

        /// <summary>
        /// Closes every entry under fi, not fi itself, with no past_fi cutoff.
        /// </summary>
        public static void closeOpenDirs_Force(string indent, MyFileInfo fi)
        {
            MyLinkedList<MyFileInfo> list = fi.getList;

            for (int i = 0; i < list.Count; i++)
            {
                MyFileInfo inner_fi = list.AtIndex(i);

                // isOpen is cleared before the myDocs check, so a myDocs entry is closed too, but
                // its later siblings at this level are skipped by the return.
                inner_fi.isOpen = false;

                if (inner_fi.isMyDocsFile) // no need to close myDocs
                {
                    return;
                }

                if (inner_fi.isDirectory)
                {
                    closeOpenDirs_Force(indent + "    ", inner_fi);
                }
            }
        }

        public void LoadPickerList(string indent, MyLinkedList<MyFileInfo> list,
            MyLinkedList<MyRowStk> out_rowStkList, bool doingTrash = false)
        {
            // Passed by ref so every recursive call shares one row counter that starts at zero.
            int nRow = 0;

            LoadPickerList_recur(indent, list, ref nRow, 0, out_rowStkList,
            	false, false, doingTrash, true);
        }

        // returns nickname::filename
        //
        // if arg withOwnerName is set OR 
        // if the file is not owned by me (can't have Name Conflicts)
        //	Include the owner name "myNickname::" or "otherNickname::"
        //
        //
        public static string GetShareFileTitle(string indent, MyFileInfo fi, bool withOwnerName = false)
        {
            string ret_str;

            ret_str = fi.NicknameOrFilename;

           
            string nickStr = fi.dirPathStr;

			// Lookup name for the owner; used only when an owner prefix is added.
			string ownerName = APP.getNicknameFromShareFileUsers(indent, fi.Owner);

            // Example: a file owned by another user with NicknameOrFilename "notes.txt" becomes
            // that user's looked-up name followed by "::notes.txt"; my own files get a prefix only
            // when withOwnerName is set.
            if (withOwnerName || fi.Owner != MyCntx.Current_Login.UserName)
            {
                if (fi.Owner == MyCntx.Current_Login.UserName)
                {
                    // For my own files the login's NickName replaces the looked-up name.
                    ownerName = MyCntx.Current_Login.NickName;
                }
                ret_str = ownerName + "::" + ret_str;
            }
            return ret_str;
        }   // GetShareFileTitle()


        // caller must be sure that the group lists are loaded
        public static bool canEditGroup(string indent, uint group_id, string username)
        {
            // Hard-coded false, so the diagnostic prints below never run.
            bool dbg = false;

            // A null myGroupImIn_list returns false without checking myGroups_list.
            if ( myGroupImIn_list == null )
            {
                return false;
            }

            if (dbg)
            {
                MyDebug.DPrint(Global.sprintf("{0} myGroupImIn_list.Count: {1} ",
                    indent, myGroupImIn_list.Count),
                    false);
            }

            if (APP.isValid(myGroupImIn_list))
            {
                if (dbg)
                {
                    foreach (MyGroup g in myGroupImIn_list)
                    {
                        MyDebug.DPrint(Global.sprintf("{0} myGroupImIn_list: {1} ",
                            indent, g.ToString()),
                            false);
                    }
                }

                // Returns true at the first group whose id matches and canEdit is set.
                foreach (MyGroup g in myGroupImIn_list)
                {
                    if (g.id == group_id)
                    {
                        if (!g.canEdit)
                        {
                            // A matching group without edit rights stops this list's search, but
                            // myGroups_list is still checked below.
                            break;
                        }
                        return true;
                    }
                }
            }

            if (APP.isValid(myGroups_list))
            {
                if (dbg)
                {
                    foreach (MyGroup g in myGroups_list)
                    {
                        MyDebug.DPrint(Global.sprintf("{0} myGroupImIn_list: {1} ",
                            indent, g.ToString()),
                            false);
                    }
                }
                // Same id and canEdit test as above, applied to myGroups_list; username plays no
                // part in either search.
                foreach (MyGroup g in myGroups_list)
                {
                    if (g.id == group_id)
                    {
                        if (!g.canEdit)
                        {
                            break;
                        }
                        return true;
                    }
                }
            }

            // Reached when no matching group with canEdit was found in either list.
            return false;
        }
    }
}
