/*
 * Builds the tree of entries the file picker shows and answers questions about it.
 * UpdateCloudFileList clears the shared root and calls GetmyRootList, which adds the local
 * documents folder and, for most accounts, the group folders and the shared-files folder fetched
 * from the cloud. The group steps must run in order: the led groups fill myGroups_list, and
 * Get_GroupsImIn_files then skips those ids. Both add to GrpContactList, which GetmyRootList
 * resets first and get_ShGrpContact later searches. calcListLength and getFileAtFlatIndex flatten
 * the tree into picker rows by walking only open directories.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using static TMA_Cloud.CloudML;
using TMA_Cloud;
using static FenvaTra.MyForms;
using DebugStuff;


namespace FenvaTra
{
    public partial class MyFilePicker
    {
        public int MyFontSize;  // IMPORTANT: must be less than FormPicker.fontSize for Scanner draws in Picker, else scaling of bitmap window will be wrong


        public string[] DevicePicked_names;
        public string[] DevicePicked_xml;
        public string write_xml_after_DevicePicked;
        public string DevicePicked_file_path;

        string ___DevicePicked_file_name;
        /// <summary>
        /// Every assignment logs its caller and the new value through MyDebug.DPrint_whereFrom
        /// before storing it, so changes to the picked name can be traced.
        /// </summary>
        public string DevicePicked_file_name
        {
            get { return ___DevicePicked_file_name; }

            set
            {
                MyDebug.DPrint_whereFrom(Global.sprintf("setting too: {0}", value));

                ___DevicePicked_file_name = value;
            }

        }
        public string DevicePicked_full_pathname
        {
            // Joined with the system's separator, as the parts come from its file dialogs. Neither
            // part is checked, so a null name still yields a path that ends in the separator.
            get { return DevicePicked_file_path + System.IO.Path.DirectorySeparatorChar + DevicePicked_file_name; }
        }

        /// <summary>
        /// Asks Form_Picker for its list on every access, so it always returns the list the form
        /// holds at that moment.
        /// </summary>
        public MyControl_ListView _myFilePickerList
        {
            get { return Form_Picker.getFilePickerList(); }
        }

                                  // Singleton

        public static MyFilePicker _this_;

        public static bool isUpdatePause = false;

        /// <summary>
        /// Get_GroupsImIn_files fills this with every group the user is in, including groups the
        /// user leads; the filtering for led groups goes into a local list and does not change this
        /// one.
        /// </summary>
        public static MyLinkedList<MyGroup> myGroupImIn_list;
        /// <summary>
        /// Get_myGroups_files rebuilds this on each call, and isOn_myGroup_list reads it to find
        /// led groups.
        /// </summary>
        public static MyLinkedList<MyGroup> myGroups_list;

        /// <summary>
        /// Set only in GetmyRootList, when the user is connected and is not the kTMA_Name account.
        /// </summary>
        public static MyLinkedList<MyGroupContact> AllGroupsContactList;
        /// <summary>
        /// Pairs a group with its member contacts. The constructor fetches the members from the
        /// cloud at once, so building one per group costs one request each, and the call's response
        /// text is thrown away.
        /// </summary>
        public class SharedGroupContacts
        {
            public MyGroup group;
            public MyLinkedList<MyGroupContact> contacts;

            public SharedGroupContacts(string indent, MyGroup m)
            {
                this.contacts = xCloud.GetUsersInGroup(indent, m, out _);
                this.group = m;
            }
        }
        /// <summary>
        /// GetmyRootList replaces this with an empty list before each build, both group methods
        /// append one entry per group they sync, and get_ShGrpContact searches it.
        /// </summary>
        public static MyLinkedList<SharedGroupContacts> GrpContactList;


        /// <summary>
        /// Set by Refresh_myShare_files whenever it is given a folder. A later call with null
        /// reuses this folder.
        /// </summary>
        public MyFileInfo TheShareFileDir;

        /// <summary>
        /// isUserFS and isTrashDir compare this by reference with the root and recycled trees.
        /// </summary>
        public static MyFileInfo FS_CurrentInfoLoaded;

        private static System.Threading.Thread record;
        private static System.Threading.Thread play;

        /// <summary>
        /// Declares the Windows shell function that tells Explorer a file-system item has changed.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "SHChangeNotify", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern void SHChangeNotify(uint wEventId, uint uFlags, IntPtr dwItem1, IntPtr dwItem2);

        /// <summary>
        /// Any path that contains this text makes isMyDocsFileReadOnly return false before the file
        /// system is asked.
        /// </summary>
        public static string kAndroidVirtualPath
        {
            get { return "Android-Virtual-Path"; }
        }

        /// <summary>
        /// Creates the list on the first read, so callers of this property never get null.
        /// </summary>
        public static MyLinkedList<MyFileInfo> DirStackList
        {
            get
            {
                if (___DirStackList == null)
                    ___DirStackList = new MyLinkedList<MyFileInfo>("");

                return ___DirStackList;
            }
        }

        /// <summary>
        /// Returns the most recently constructed picker, or null if none has been built yet.
        /// GetmyRootList reaches the instance methods through it.
        /// </summary>
        public static MyFilePicker getMyPicker()
        {
            return _this_;
        }

        /// <summary>
        /// Each construction replaces the static _this_, so the last picker built becomes the one
        /// that getMyPicker returns.
        /// </summary>
        public MyFilePicker(string indent, string name, eFileLoc loc, MyControl_ListView myFilePickerList)
        {
            try
            {
                _this_ = this;

                indent += "FilePicker: ";
            }
            catch (Exception e)
            {
                Global.DumpException(e);
            }
        }

        /// <summary>
        /// Always rebuilds, because the root is cleared first. Returns GetmyRootList's result,
        /// which is true when the build ran without an exception.
        /// </summary>
        public bool UpdateCloudFileList(string indent, bool localOnly = false)
        {
            bool result = false;

            // Raised for the whole rebuild. It is lowered below even when the build throws, since
            // the catch absorbs the exception.
            MyDebug.doingFileSync = true;

            try
            {
                MyDebug.DPrint(Global.sprintf("{0} getting file list", indent));
                // Needed because GetmyRootList builds only into an empty root. Without this step
                // the old tree would stay and the call would return false.
                MyFileSystem.myRootFileInfo.Clear(indent);
                result = GetmyRootList(indent, true, localOnly);
                MyDebug.DPrint(Global.sprintf("{0} MyFileSystem.myRootList count: {1}", indent, MyFileSystem.myRootFileInfo.Count));
            }
            catch (Exception e)
            {
                Global.DumpException(e);
            }

            MyDebug.doingFileSync = false;

            // Set whether or not the build succeeded.
            APP.Sync_Cloud_Complete = true;   // wait for data files to sync before allowing use after launch
            if (APP.Debug_fileSync) MyDebug.DPrint(Global.sprintf("{0}Sync_Cloud_Complete     APP.Sync_Cloud_Cntr: {1}", indent, APP.Sync_Cloud_Cntr));

            return result;
        }

                                  // maps to COMPACT pickerList

        public MyStackList<MyFileInfo> arrowControlStack = new MyStackList<MyFileInfo>();

        /** Maps from topPickerList to cloud, and vice versa. */
        MyLinkedList<FromToPair_Fi> FromTooPair_List = new MyLinkedList<FromToPair_Fi>("");

        /// <summary>
        /// Builds the root only when it is empty and returns true only in that case. It returns
        /// false when the root is already filled or when an exception is caught. The isPicker and
        /// localOnly arguments do not change what this code does.
        /// </summary>
        public bool GetmyRootList(string indent, bool isPicker, bool localOnly)
        {
            long start_Clk = APP.getFreeRunClkCurrent();

            MyDebug.DPrint_whereFrom(Global.sprintf("{0}", indent));

            bool saveIt_OK_ToDisk = false;

            try
            {
                if (MyFileSystem.myRootFileInfo.Count == 0)
                {
                    // Reset before the group steps, which only append to it, so contacts from an
                    // earlier build do not carry over.
                    GrpContactList = new MyLinkedList<SharedGroupContacts>("");

                    saveIt_OK_ToDisk = true;

                    // The local documents folder is added first, and for every account, before any
                    // cloud work.
                    getMyPicker().Get_myDocs_files_top(indent, MyFileSystem.myRootFileInfo);

                    MyFileSystem.DumpNestedFileList(indent + "loc 6: ", MyFileSystem.myRootFileInfo.getList);

                    // The account that kTMA_Name names gets only the local document tree. Every
                    // other user also gets the contact list, the group folders and the
                    // shared-files folder.
                    if (!MyCntx.Current_Login.UserName.Equals(xCloud.kTMA_Name))
                    {
                        {
                            // Contacts and group folders need a connection. The shared folder
                            // below is added even when offline; its refresh then logs that nothing
                            // is available.
                            if (xCloud.isConnected_User(null))
                            {
                                    string tmp;
                                    AllGroupsContactList = xCloud.Get_AllContacts(indent, out tmp);

                                    // The folders of the groups the user leads, then of those
                                    // the user is in (the second skips the first's).
                                    getMyPicker().Get_myGroups_files(indent, MyFileSystem.myRootFileInfo);
                                    getMyPicker().Get_GroupsImIn_files(indent, MyFileSystem.myRootFileInfo);
                            }

                                getMyPicker().Get_myShare_files(indent, MyFileSystem.myRootFileInfo);
                        }

                        MyFileSystem.DumpNestedFileList(indent + "loc 9: ", MyFileSystem.myRootFileInfo.getList);
                    }
                }

                MyDebug.DPrint(Global.sprintf("{0}MyFileSystem.myRootList now built with count: {1}    time to execute: {2}", indent, MyFileSystem.myRootFileInfo.Count, MyClk.calcDeltaTime(ref start_Clk))); ;

                return saveIt_OK_ToDisk;
            }
            catch (Exception e)
            {
                Global.DumpException(e);
            }

            return false;
        }

        /// <summary>
        /// Compares groups by id only. Returns false when myGroups_list is not valid, as it is
        /// before Get_myGroups_files first runs.
        /// </summary>
        public bool isOn_myGroup_list(string indent, MyGroup group)
        {
            if (!APP.isValid(myGroups_list))
                return false;

            foreach (var m in myGroups_list.ToArray())
            {
                if (m.id == group.id)
                    return true;
            }

            return false;
        }
        /// <summary>
        /// Copies the groups the user leads into a new myGroups_list. For each group it fetches the
        /// members, counts one sync step, and loads the group's files into the root with
        /// Sort_Group. The shown paths all return false.
        /// </summary>
        public bool Get_myGroups_files(string indent, MyFileInfo rootFI_ToSync)
        {
            myGroups_list = new MyLinkedList<MyGroup>("");

            MyLinkedList<MyGroup> myGroupsILeadList;
            string responseText;
            myGroupsILeadList = xCloud.Get_MyGroups_List(indent, MyCntx.Current_Login.UserName, out responseText);

            if (APP.isValid(myGroupsILeadList))
            {
                foreach (var m in myGroupsILeadList)
                {
                    myGroups_list.Add(m);
                }
            }

            if (APP.isValid(myGroups_list))
            {
                foreach (var m in myGroups_list)
                {

                    GrpContactList.Add(new SharedGroupContacts(indent, m));

                    APP.Sync_Cloud_Cntr++;

                    if (APP.Debug_fileSync)
                        MyDebug.DPrint(Global.sprintf("{0}{1}", indent, m?.dirName));

                    var results = xCloud.GetGroupFilesList(indent, rootFI_ToSync, m, eSortOrder.Sort_Group);
                    // The first failed group shows one message and stops the loop. Groups already
                    // loaded stay in the tree, and myGroups_list still holds every led group.
                    if (!results)
                    {
                        APP.SendMsgBox_OK(indent, "Unable to Sync A.2", "Please check", "internet connection.", Form_Picker.myDoNothing_OK);
                        break;
                    }
                }
            }

            return false;
        }

        public static string kShareFileName
        {
            get { return "LiveShare: Files shared with me."; }
        }

        public static int kShareFileRowNum
        {
            get { return 1; }  // user is forced to pick this as 1st elem in pickerList this casues wierd results, this fixes
        }

        /// <summary>
        /// Creates a read-only, cloud-only folder named kShareFileName and adds it to the root in
        /// picker sort order. It then reloads the picker rows so the folder appears before its
        /// contents arrive, and fills it through Refresh_myShare_files. Returns false only when
        /// that refresh returns false.
        /// </summary>
        public bool Get_myShare_files(string indent, MyFileInfo rootFI_ToSync)
        {
            bool result = true;

            APP.Sync_Cloud_Cntr++;
            MyFileInfo shareFilesDir = MyFileInfo.createInfoForDir(MyCntx.Current_Login.UserName, 0, null, Guid.Empty, kShareFileName, null, eFileLoc.cloud_only);
            shareFilesDir.Permission = eFSPermission.read_only;
            if (APP.isValid(shareFilesDir.FileName))
            {
                if (shareFilesDir.FileName.Equals(xCloud.kTMA_Name))
                      shareFilesDir.isTMALib = true;
            }

            if (APP.Debug_FS)
                MyDebug.DPrint(Global.sprintf("{0}   Add( {1} ) ", indent, shareFilesDir.ToString()));

            rootFI_ToSync.AddSortForFilePicker(indent, shareFilesDir);
            { 
                LoadPickerList_Root(indent);

                if (!Refresh_myShare_files(indent, shareFilesDir))
                    result = false;
            }


            return result;
        }                             

        /// <summary>
        /// Passing a folder tags it with Sort_Shared and stores it in TheShareFileDir. Passing null
        /// refreshes the folder stored earlier. Returns true when offline or when there is no
        /// folder, and otherwise returns what GetShareFilesList returns.
        /// </summary>
        public bool Refresh_myShare_files(string indent, MyFileInfo shareFilesDir, bool goToDir = false)
        {
            bool result = true;

            try
            {
                if (shareFilesDir != null)
                {
                    if (APP.Debug_FS)
                        MyDebug.DPrint(Global.sprintf("{0}   Add( {1} ) ", indent, shareFilesDir.ToString()));

                    shareFilesDir.topLevelSort = eSortOrder.Sort_Shared;
                    TheShareFileDir = shareFilesDir;
                }
                shareFilesDir= TheShareFileDir;

                if (TheShareFileDir != null)
                {
                    if (xCloud.isConnected_User(null))
                    {
                       result = xCloud.GetShareFilesList(indent, shareFilesDir, eSortOrder.none);
                       // The rows are reloaded after the fetch so the new shared entries show in
                       // the picker.
                       LoadPickerList_Root(indent);
                       MyDebug.DPrint(Global.sprintf("{0}   TheShareFileDir: {1} ", indent, TheShareFileDir.ToString()));
                    }
                    else
                    {
                        MyDebug.DPrint(Global.sprintf("{0}   Not connected, no share files available ", indent));
                    }
                }

                // The form is redrawn on every path that does not throw, including when nothing
                // was fetched.
                Form_Picker._this_.refreshMe(indent);

            }
            catch (Exception e)
            {
                Global.DumpException(e);
            }

            return result;
        }

        public bool Get_myDocs_files_top(string indent, MyFileInfo fi_dir)
        {
            return Get_myDocs_files(indent, fi_dir, true);
        }

        /// <summary>
        /// With top set, it makes one entry for the user's MyDocs path, records it as
        /// Form_Picker.top_MyDocs_Directory and adds it sorted by name, without reading its
        /// contents. Otherwise it lists fi_dir's own folder one level deep. Both paths return
        /// false.
        /// </summary>
        public bool Get_myDocs_files(string indent, MyFileInfo fi_dir, bool top = false)
        {
            bool result = true;

            if (result)
                MyDebug.DPrint(Global.sprintf("{0}  {1}", indent, fi_dir.ToString()));

            MyFileInfo fi_myDocs = null;

            string pathname = fi_dir.PathName;
            if (top)
            {
                pathname = MyFileSystem.kTMA_MyDocs_Path_User;
                fi_myDocs = MyFileInfo.make_myDocs_FileInfo(indent, fi_dir, pathname, true);

                Form_Picker.top_MyDocs_Directory = fi_myDocs;
                fi_myDocs.isDirectory = true;

                fi_dir.AddSortByString(indent, fi_myDocs);  // myDocsDir
            }
            else
            {
                // Below the top, the folder's files are read in, so a dropped or opened file is
                // found on its folder's list (MyFileSystem.myFS_DoFileDrop).
                _myDocs_files(indent, fi_dir, false, false);
            }

            MyDebug.DPrint(Global.sprintf("{0}  Using device picker for local files", indent));

            return false;
        }

        /// <summary>
        /// True means the file should be treated as not writable: its ReadOnly or Hidden attribute
        /// is set, the path fails APP.isValid, or reading the attributes threw.
        /// </summary>
        public static bool isMyDocsFileReadOnly(string indent, string path, bool debug_this = false)
        {
            try
            {
                if (APP.isValid(path))
                {
                    if (path.Contains(MyFilePicker.kAndroidVirtualPath))
                        return false;

                    FileInfo fi = new FileInfo(path);
                    // A visible, writable file gives false, and either attribute gives true.
                    bool b = fi == null || fi.Attributes.HasFlag(FileAttributes.ReadOnly) || fi.Attributes.HasFlag(FileAttributes.Hidden);
                    if (!b)
                    {
                        if (debug_this)

                        if (fi == null)
                        {
                                MyDebug.DPrint(Global.sprintf("{0} returns: {1}   (fi == null)",  indent,  b));
                        }
                        else
                        {
                                if (fi.Attributes.HasFlag(FileAttributes.ReadOnly))
                                    MyDebug.DPrint(Global.sprintf("{0} returns: {1}   fi.Attributes.HasFlag(FileAttributes.ReadOnly)", indent, b));
                                if (fi.Attributes.HasFlag(FileAttributes.Hidden))
                                    MyDebug.DPrint(Global.sprintf("{0} returns: {1}   fi.Attributes.HasFlag(FileAttributes.Hidden)", indent, b));
                        }
                    }

                    return b;
                }

                if (debug_this)
                    MyDebug.DPrint(Global.sprintf("{0} invalid path: {1}", indent, path));
           }
            catch (Exception e)
            {
                MyDebug.DPrint_Output(Global.sprintf("no access to: {0}       exp: {1}", path, e.Message));
            }
            

            return true;

        }
        /// <summary>
        /// Lists the visible *.tma files and the visible subfolders of path as full names. Returns
        /// true once the listing succeeds, even when both outputs are null. Returns false, with
        /// both null, for a path that fails APP.isValid or when listing throws, for example for a
        /// missing folder or one that cannot be read.
        /// </summary>
        public static bool CanRead(string path, out string[] files, out string[] dirs)
        {
            string all_directories = "*";
            string browse_doctype = "*.tma";

            files = null;
            dirs = null;

            try
            {
                if (APP.isValid(path))
                {
                    var di = new DirectoryInfo(path);
                    FileInfo[] fi = di.GetFiles(browse_doctype);
                    DirectoryInfo[] sub_di = di.GetDirectories(all_directories);

                    // An output array is left null rather than empty when nothing visible matches.
                    if (APP.isValid(fi))
                    {
                        var visible_extern_files = fi.Where(f => !f.Attributes.HasFlag(FileAttributes.Hidden));

                        if (visible_extern_files != null && visible_extern_files.Count() > 0)
                        {
                            var pathList = new MyArrayList<string>();
                            foreach (var z in visible_extern_files.ToArray())
                                pathList.Add(z.FullName);

                            files = pathList.ToArray();
                        }
                    }

                    if (APP.isValid(sub_di))
                    {
                        var visible_extern_dirs = sub_di.Where(f => !f.Attributes.HasFlag(FileAttributes.Hidden));

                        if (visible_extern_dirs != null && visible_extern_dirs.Count() > 0)
                        {
                            var pathList = new MyArrayList<string>();
                            foreach (var z in visible_extern_dirs.ToArray())
                                pathList.Add(z.FullName);

                            dirs = pathList.ToArray();
                        }
                    }

                    return true;
                }
            }
            catch (Exception e)
            {
                MyDebug.DPrint_Output(Global.sprintf("no access to: {0}       exp: {1}", path, e.Message));
            }

            // Cleared again so that a throw between the two listings cannot return a partly filled
            // result.
            files = null;
            dirs = null;

            return false;
        }

        /// <summary>
        /// The setter logs the caller, which helps trace which open changed the last opened folder.
        /// </summary>
        public static MyFileInfo Last_MyDocs_DirOpened_fi
        {
            get { return __Last_MyDocs_DirOpened_fi; }

            set
            {
                MyDebug.DPrint_whereFrom(Global.sprintf("set too: {0} ", value?.ToString()));
                __Last_MyDocs_DirOpened_fi = value;
            }
        }

        /// <summary>
        /// Reads _dir_'s folder through CanRead and adds the subfolders first, then the *.tma
        /// files, as entries keyed by their name part. Entries flagged as deleted are skipped.
        /// Returns false when the folder cannot be read.
        /// </summary>
        public bool _myDocs_files(string indent, MyFileInfo _dir_, bool opening, bool do_recur)
        {
            bool result = true;
            if (result)
                MyDebug.DPrint(Global.sprintf("{0} ************* localStoragePath: {1}", indent, _dir_.PathName));

            // With do_recur set, the same opening flag is passed down, so each nested folder
            // visited also sets this. The last folder visited is the one that stays.
            if (opening)
                Last_MyDocs_DirOpened_fi = _dir_;

            string[] different_mydocs_files;
            string[] different_mydocs_dirs;
            if (!CanRead(_dir_.PathName, out different_mydocs_files, out different_mydocs_dirs))
                return false;

            if (APP.isValid(different_mydocs_dirs))
            {
                foreach (var a_dir_pathname in different_mydocs_dirs)
                {
                    string fiPath = a_dir_pathname;
                    // The PDFs and Pngs folders are matched by their full path and never listed.
                    if (fiPath == MyFileSystem.kTMA_MyDocs_Path__PDFs || fiPath == MyFileSystem.kTMA_MyDocs_Path__Pngs)
                        continue;

                    fiPath = MyFileSystem.getFileNamePartOfPath(fiPath);

                    MyFileInfo fi = MyFileInfo.make_myDocs_FileInfo(indent, _dir_, fiPath);
                    fi.isDirectory = true;

                    if (fi != null && !fi.isDeleted)
                    {
                        if (result)
                            MyDebug.DPrint(Global.sprintf("{0}  dir: {1}", indent, fi.ToString()));

                        // Folders go in through AddToDir, while files below are appended to
                        // getList directly, after all the folders.
                        _dir_.AddToDir(indent, fi);

                        if (do_recur)
                            _myDocs_files(indent + "  ", fi, opening, do_recur);
                    }
                }
            }

            if (APP.isValid(different_mydocs_files))
            {
                foreach (var a_file_pathname in different_mydocs_files)
                {
                    string fiPath = a_file_pathname;
                    fiPath = MyFileSystem.getFileNamePartOfPath(fiPath);


                    MyFileInfo fi = MyFileInfo.make_myDocs_FileInfo(indent, _dir_, fiPath);
                    if (fi != null && !fi.isDeleted)
                    {
                        if (result)
                            MyDebug.DPrint(Global.sprintf("{0} file: {1}", indent, fi.ToString()));
                        _dir_.getList.Add(fi);
                    }
                }
            }

            return false;

        }
        /// <summary>
        /// Dumps path and then each parent in turn. For a three-part path it dumps the whole path,
        /// then the first two parts, then the first part alone. The next Remove gets -1 from
        /// LastIndexOf, throws, and the catch ends the climb.
        /// </summary>
        public void test(string path)
        {
            try
            {
                dump_files_dirs(path, true);
                path = path.Remove(path.LastIndexOf(SysConst.kSeparatorStr));
                test(path);
            }
            catch (Exception e)
            {
                MyDebug.DPrint_Output(Global.sprintf("  failed: {0}", e.Message));
            }
        }

        /// <summary>
        /// Prints folders depth first, each one's subtree before the next folder, and then this
        /// folder's *.tma files. A failure is caught in the call where it happens, so the other
        /// branches still print.
        /// </summary>
        public void dump_files_dirs(string path, bool top = true)
        {
            string all_directories = "*";
            string browse_doctype = "*.tma";
            string[] files = null;
            string[] dirs = null;
            try
            {
                files = System.IO.Directory.GetFiles(path, browse_doctype);
                dirs = System.IO.Directory.GetDirectories(path, all_directories);

                if (APP.isValid(dirs))
                {
                    foreach (var dir in dirs)
                    {
                        MyDebug.DPrint_Output(Global.sprintf("  ----------------  dir: {0}", dir));
                        dump_files_dirs(dir, false);
                    }
                }

                if (APP.isValid(files))
                {
                    foreach (var f in files)
                    {
                        MyDebug.DPrint_Output(Global.sprintf("  ----------------  file: {0}", f));
                    }
                }
            }
            catch (Exception e)
            {
                MyDebug.DPrint_Output(Global.sprintf("  failed: {0}", e.Message));

            }
        }

        /// <summary>
        /// Loads only groups the user is in but does not lead, so no folder is fetched twice. For
        /// example, member of groups 3, 5 and 8 while leading 5 gives 3 and 8. It must run after
        /// Get_myGroups_files, and the first failure stops the loop as there.
        /// </summary>
        public bool Get_GroupsImIn_files(string indent, MyFileInfo rootFI_ToSync)
        {
            MyLinkedList<MyGroup> myGroupImIn_unique_list = new MyLinkedList<MyGroup>("");
            string responseText;
            myGroupImIn_list = xCloud.Get_GroupsImIn_List(indent, MyCntx.Current_Login.UserName, out responseText);

            if (APP.isValid(myGroupImIn_list))
            {
                foreach (var m in myGroupImIn_list)
                {
                    if (!isOn_myGroup_list(indent, m))
                    {
                        myGroupImIn_unique_list.Add(m);
                    }
                }
            }

            if (APP.isValid(myGroupImIn_unique_list))
            {
                foreach (var m in myGroupImIn_unique_list)
                {
                    APP.Sync_Cloud_Cntr++;

                    GrpContactList.Add(new SharedGroupContacts(indent, m));

                    if (APP.Debug_fileSync)
                        MyDebug.DPrint(Global.sprintf("{0}{1}", indent, m?.dirName));

                    var results = xCloud.Get_GroupsImOn_files(indent, rootFI_ToSync, m, eSortOrder.Sort_Group);
                    if (!results)
                    {
                        APP.SendMsgBox_OK(indent, "Unable to Sync A.4", "Please check", "internet connection.", Form_Picker.myDoNothing_OK);
                        break;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the first contact named user in the first group that matches, in list order. A
        /// group matches by id or when user owns it, so an owner can be found through any group
        /// they own. Returns null when nothing matches or the list is invalid.
        /// </summary>
        public static MyGroupContact get_ShGrpContact(uint grp_id, string user)
        {
            if (APP.isValid(GrpContactList))
            {
                foreach (var sg in GrpContactList)
                {
                    if (sg.group.id == grp_id || sg.group.owner == user)
                    {
                        foreach (var c in sg.contacts)
                        {
                            if (c._user_name == user)
                            {
                                return c;
                            }
                        }
                    }
                }
            }

            return null;
        }
        /// <summary>
        /// Counts one sync step, loads the library files with Sort_TMA, and shows a message on
        /// failure. Returns false either way.
        /// </summary>
        public bool Get_TMA_Library_files(string indent, MyFileInfo rootFI_ToSync)
        {
            APP.Sync_Cloud_Cntr++;
            if (APP.Debug_fileSync) MyDebug.DPrint(Global.sprintf("{0} here:", indent));

            var results = xCloud.Get_TMA_Lib_files(indent, rootFI_ToSync, eSortOrder.Sort_TMA);
            if (!results)
            {
                APP.SendMsgBox_OK(indent, "Unable to Sync A.7", "Please check", "internet connection.", Form_Picker.myDoNothing_OK);
            }


            return false;
        }

        /// <summary>
        /// Counts the rows the picker shows: one for each entry, plus the contents of open folders,
        /// counted the same way. For [A open with two files, B] the total is 2 + 1 + 1 = 4, while a
        /// closed A counts only as 1.
        /// </summary>
        public int calcListLength(string indent, MyLinkedList<MyFileInfo> list)
        {
            int total = 0;

            for (int i = 0; i < list.Count; i++)
            {
                MyFileInfo fi = list.AtIndex(i);
                if (fi.isDirectory && fi.isOpen)
                {
                    total += calcListLength(indent + "    ", fi.getList);
                }
                total++;
            }

            return total;
        }

        /// <summary>
        /// Maps a picker row to an entry in the same order that calcListLength counts. Returns null
        /// when the row is past the end.
        /// </summary>
        public MyFileInfo getFileAtFlatIndex(string indent, MyLinkedList<MyFileInfo> list, int atIdx)
        {
            int curIdx = 0;
            return getFileAtIndex_recur(indent, list, atIdx, ref curIdx);
        }

        /// <summary>
        /// curIdx is shared by reference across the levels and holds the row number of the next
        /// entry. For [A open with f1, f2; B] and atIdx 2: A is 0, f1 is 1, and f2 matches at 2;
        /// the inner loop breaks and the outer loop stops because result is set.
        /// </summary>
        public MyFileInfo getFileAtIndex_recur(string indent, MyLinkedList<MyFileInfo> list, int atIdx, ref int curIdx)
        {
            MyFileInfo result = null;
            for (int i = 0; i < list.Count; i++)
            {
                MyFileInfo fi = list.AtIndex(i);
                MyDebug.DPrint(Global.sprintf("{0} atInx: {1}   curIdx: {2}    fiOnList: {3}", indent, atIdx, curIdx, fi.ToString()));
                if (curIdx == atIdx)
                {
                    result = fi;
                    break;
                }
 
                curIdx++;
                if (fi.isDirectory && fi.isOpen)
                {
                    result = getFileAtIndex_recur(indent + "    ", fi.getList, atIdx, ref curIdx);
                }
                if (result != null)
                    break;
            }

            return result;
        }

        /// <summary>
        /// Reads the selected rows before the root list is reloaded and hands the same value back
        /// to the form afterward.
        /// </summary>
        public void reloadList_forRefresh(string indent)
        {
            var selected = Form_Picker.getSelectedRows(indent);
            LoadPickerList_Root("");
            Form_Picker.setSelectionRows(indent, selected);
        }

        /// <summary>
        /// Compares by reference, so it is true only when the loaded tree is the root object
        /// itself.
        /// </summary>
        public static bool isUserFS
        {
            get { return FS_CurrentInfoLoaded == MyFileSystem.myRootFileInfo; }
        }

        public static bool isTrashDir
        {
            get { return FS_CurrentInfoLoaded == MyFileSystem.myRecycledInfo; }
        }

        /// <summary>
        /// Both loaders call the same routine with true. This one always uses the root tree.
        /// </summary>
        public void LoadPickerList_Root(string indent)
        {
            __LoadPickerList_Root(indent, MyFileSystem.myRootFileInfo, true);
        }

        /// <summary>
        /// The given info, including null, is passed through unchanged.
        /// </summary>
        public void LoadPickerList_FI(string indent, MyFileInfo use_this_info = null)
        {
            __LoadPickerList_Root(indent, use_this_info, true);
        }

    }
}
