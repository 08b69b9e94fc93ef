/*
 * Models one node of a file tree, either a file or a directory, with its Guid identity, location,
 * owner, group, sharing and edit state, a lazily created child list and a link to its parent.
 * Nodes come from factory methods, from a field copy, or from recursive parsers that walk XML
 * elements (cloud, fileSys, dir, file, or list, obj, file, dir) and read each element's attributes
 * through FS_Attribute; XmlFS_FromLists_recurse serializes a nested list back into fileSys XML.
 * Children are inserted through AddSort… methods, which pick a comparator and set the child's
 * parent link, so order and parent links are kept together. Many properties walk the parent chain
 * up to the root directory to find the top-level area a node lives in and whether it may be
 * edited. myDocs nodes take their file name from a local PathName, whereas other nodes keep their
 * own stored name.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Xml;
using System.Xml.Linq;
using System.IO;
using DebugStuff;

using FenvaTra;
using static FenvaTra.APP;
using static FenvaTra.MyFilePicker;
using System.Security.AccessControl;
using static FenvaTra.SysConst;
using System.ComponentModel.Design.Serialization;
using System.Security.Cryptography;

namespace TMA_Cloud {
    public class MyFileInfo {
        /// <summary>
        /// Counter shared by all instances, starting at 1; each construction takes the current
        /// value into myInstance and then increments it, so debug labels are numbered in creation
        /// order.
        /// </summary>
        private static int fi_instances = 1;
        /// <summary>
        /// Gates the diagnostic prints in ParseUserFileSys and ParseUserFileSys_recur; being
        /// private, it is only read here.
        /// </summary>
        private static bool debug_ParseFileSys = false;

        /// <summary>
        /// Debug label built from the instance number and the current FileName, so the label
        /// changes if the node is renamed.
        /// </summary>
        public string namedPtr => DebugStuff.Global.AddLeadingSmall_("FileInfo_", myInstance) + "-" + FileName;
        /// <summary>
        /// Field initializer runs once per construction, before any constructor or factory code, so
        /// every object gets a distinct number.
        /// </summary>
        private int myInstance = fi_instances++;

        public DateTime lastRefreshedTime = DateTime.MinValue;

        public string Top_myDocs_Path;
        public bool ___isMyDocsFile;  // not allowing this to be readonly
        /// <summary>
        /// Set from make_myDocs_FileInfo's top_dir argument; when true, isTopDir reports true
        /// without checking the parent chain.
        /// </summary>
        public bool isMyDocs_TopDir; //conditionally true if on myDocs
        /// <summary>
        /// Backing value for topLevelSort. eSortOrder.none marks an ordinary node; other values
        /// mark the top-level area a directory stands for and drive CompareSortFilePicker and the
        /// isIn… walks.
        /// </summary>
        public eSortOrder __topLevelSort;
        /// <summary>
        /// Builds a node for a local myDocs entry. When the parent has a valid PathName and
        /// pathname is valid, the leaf is joined to the parent path with Path.Combine, so recursive
        /// callers pass only the leaf name; otherwise pathname is taken as the whole path. For
        /// example, a parent at "C:\Docs" and pathname "a.tma" give "C:\Docs\a.tma" on Windows.
        /// Owner is the current login's user name.
        /// </summary>
        public static MyFileInfo make_myDocs_FileInfo(string indent, MyFileInfo dir,  string pathname, bool top_dir = false) {
            MyFileInfo ret = new MyFileInfo();
            ret.parent = dir;

            //  ###  NOTE:   WE  ALWAYS  pass in the FileName (leaf node) as path for input to this function when calling recursively 
            if (dir != null && APP.isValid(dir.PathName) && APP.isValid(pathname) ) {
                ret.PathName = Path.Combine( dir.PathName, pathname);
            }
            else {
                ret.PathName = pathname;
            }
            // Setting the flag makes the FileName getter read the name out of PathName, which is
            // why no FileName is assigned here.
            ret.set_IsMyDocsFile();
            ret.isMyDocs_TopDir = top_dir;
            ret.Owner = MyCntx.Current_Login.UserName;

            return ret;

        }

        public void clr_isMyDocsFile() {
            ___isMyDocsFile = false;
        }
        /// <summary>
        /// Defaults to true; passing false has the same effect as clr_isMyDocsFile.
        /// </summary>
        public void set_IsMyDocsFile(bool t_f=true) {
            ___isMyDocsFile = t_f;
        }
        /// <summary>
        /// Read-only view of the flag; it changes through set_IsMyDocsFile, clr_isMyDocsFile or the
        /// public backing field.
        /// </summary>
        public bool isMyDocsFile {
            get {
                return ___isMyDocsFile;
            }
        }
        // these are sub dirs in the tree
        public eSortOrder topLevelSort {
            get {
                return __topLevelSort;
            }
            set {
                __topLevelSort = value;
            }
        }
        /// <summary>
        /// Tests only this node's own topLevelSort; unlike isInShareFileDir, it does not look at
        /// ancestors.
        /// </summary>
        public bool isShareFile_Dir {
            get {
                return topLevelSort == eSortOrder.Sort_Shared;
            }
        }
        public bool isFiles_Dir {
            get {
                return topLevelSort == eSortOrder.Sort_UserFiles;
            }
        }
        public Guid ___FileID;
        /// <summary>
        /// Identity of the node. Guid.Empty means no id; Equals then falls back to PathName for
        /// myDocs nodes, and getFileInfoForFileID would match such a file when searching for
        /// Guid.Empty.
        /// </summary>
        public Guid FileID {
            get { return ___FileID; }
            set { ___FileID = value; }
        }
        /// <summary>
        /// Id of the containing directory as given in the XML or taken from the parent at creation.
        /// It is kept apart from the parent object link and is what hasParentDirID and
        /// getDirPath_Top test.
        /// </summary>
        public Guid parent_DirID;
        private bool ___isDirectory;
        public bool isDirectory {
            get { return ___isDirectory; }
            set {
                ___isDirectory = value;
            }
        }
        // this is a path it can be relative only for FileSys files
        public string ___PathName;
        /// <summary>
        /// For myDocs nodes this is a local path whose last part is the FileName; for others it may
        /// be empty.
        /// </summary>
        public string PathName {
            get { return ___PathName; }
            set { ___PathName = value; }
        }
        public string myDocs_full_file_path;

        // FileName: is duplicate of part of PathName if the attribute is isMyDocs==true
        //

        private string ___FileName;
        // when isMyDocsFile == false then FileName is to be trusted as its not redundant.
        // when isMyDocsFile == true, then we do not want to trust FileName, and must return this within the getter because its attached to PathName
        public string FileName {
            // For myDocs nodes the name is recomputed from PathName on every read, and the stored
            // field is used only when that extraction is not valid per APP.isValid. Other nodes
            // return the stored field.
            get {
                string isDep = "";
                if (this.isMyDocsFile) {
                    isDep = MyFileSystem.getFileNamePartOfPath(PathName);
                    if (APP.isValid(isDep)) {
                        return isDep;
                    }
                }
                return ___FileName;
            }
            // For a myDocs node and a non-null value, the setter keeps the directory part of
            // PathName and replaces the name part with the value; the field is then stored in
            // every case, null included. The flag must already be set for a rename to move
            // PathName, so factories that set FileName before the flag only store the name.
            set {
                if (value != null) {
                    if (isMyDocsFile) { // redundancy
                        // this is embedded in the PathName so you cannot set it
                        string p = MyFileSystem.getPathPartOfFullPathName(PathName);
                        PathName = Path.Combine(p, value);
                    }
                }
                ___FileName = value;
            }
        }
        /// <summary>
        /// Returns Nickname when it is valid, otherwise FileName.
        /// </summary>
        public string NicknameOrFilename {
            get {
                if (APP.isValid(Nickname))
                    return Nickname;
                return FileName;
            }
        }
        /// <summary>
        /// Converts Modified to local time before formatting; ToLocalTime treats a value of
        /// Unspecified kind as UTC. Month and year are left out, and "hh" is a 12-hour clock, so
        /// 14:05:09 on the 3rd gives "03__02-05-09".
        /// </summary>
        public String ModifiedStr => Modified.ToLocalTime().ToString("dd__hh-mm-ss");
        public DateTime ___Modified;
        public DateTime Modified {
            get { return ___Modified; }
            set { ___Modified = value; }
        }
        private eFSPermission ___Permision;
        public eFSPermission Permission {
            get { return ___Permision; }
            set { ___Permision = value; }
        }
        /// <summary>
        /// True for a myDocs top directory, or for a directory whose parent is the root directory
        /// (named kRoot_dirName and without a parent).
        /// </summary>
        public bool isTopDir {
            get {
                if (isMyDocs_TopDir || (isDirectory && parent != null && parent.is_Root_Dir))
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Searches only this node's direct children. The first child whose FileName matches
        /// exactly (case-sensitive) is returned through fi.
        /// </summary>
        public bool isOnList( string indent, string file_name, out MyFileInfo fi) {
            fi = find_fi_OnList(indent, file_name);
            return fi != null;
        }

        /// <summary>
        /// Linear scan where the first match wins if names repeat. Reading fi_list creates an empty
        /// child list if none existed yet.
        /// </summary>
        public MyFileInfo find_fi_OnList(string indent, string file_name) {
            foreach (MyFileInfo info in this.fi_list) {
                if (info.FileName == file_name)
                    return info;
            }
            return null;
        }

        private eFileLoc ___FileLoc;
        public eFileLoc FileLoc {
            get {
                return ___FileLoc;
            }
            set {
                ___FileLoc = value;
            }
        }

        public eFileType FileType;

        public string Owner;   // Owner's nickname
        public uint Owner_id;  // guest or group members (Corese) who have access to this node.

        /// <summary>
        /// Page position carried from XML attributes; the non-XML factories reset it to 0.
        /// </summary>
        public int curPage;

        public string ___user_ids;
        public string user_ids {
            get {
                return ___user_ids;
            }
            set {
                ___user_ids = value;
            }
        }
        private CloudML.MyGroup ___myGroup;
        /// <summary>
        /// The setter stores a new CloudML.MyGroup built from the given one rather than the given
        /// reference; null clears the group.
        /// </summary>
        public CloudML.MyGroup myGroup {
            get {
                return ___myGroup;
            }
            set {
                if (value != null) {
                    ___myGroup = new CloudML.MyGroup(value);
                }
                else {
                    ___myGroup = null;
                }
            }
        }
        /// <summary>
        /// Empty string when there is no group, otherwise the group's dirName.
        /// </summary>
        public string group_name {
            get {
                if (myGroup == null)
                    return "";
                return myGroup.dirName;
            }
        }
        public string Nickname;



        private string ___EditedBy;
        /// <summary>
        /// The getter falls back to Owner when no valid editor is stored. The setter prints a debug
        /// line on every assignment, including those made by the factory methods.
        /// </summary>
        public string EditedBy {
            get {
                if (APP.isValid(___EditedBy))
                    return ___EditedBy;
                return Owner;
            }
            set {
                MyDebug.DPrint_whereFrom( Global.sprintf("{0}  EditedBy <<== {1} ", this.namedPtr, value));
                ___EditedBy = value;
            }
        }
        public bool ___isShared;
        public bool ___isListening;
        public bool ___isMicOn;
        private bool ___isMarked; //can be set to true by selecting in the file_pick,  user is only allowed mark documents which they own

        public bool isHelpFlag;  // this file is to be hidden from all users unless they have help mode on.

        /// <summary>
        /// Directory (dir) is an array of files,  Files may be subdirectories or files.  
        /// MyFileInfo may hold Sub dirs.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static MyFileInfo createInfoForDir(string name) {
            // Shortcut for a parentless local directory with no owner and Guid.Empty as id. A null
            // name throws in the overload at name.Contains.
            return createInfoForDir(null, 0, null, Guid.Empty, name, null, eFileLoc.local, false);
        }
        public static MyFileInfo createInfoForDir(string owner, uint owner_id, CloudML.MyGroup my_group, Guid guid,
                                            string name, MyFileInfo _parent, eFileLoc loc, bool deleted = false) {

            MyFileInfo ret = new MyFileInfo();
            // The myDocs flag is still false on a new object, so the name is stored as given and
            // PathName stays unset.
            ret.FileName = name;
            ret.isDirectory = true;
            ret.FileType = eFileType.directory;
            ret.isSystem = false;
            ret.isDebug = false;
            ret.FileID = guid;
            ret.isDeleted = deleted;
            // The assertion runs only when the name contains a separator, and then its condition
            // is false, so any such name triggers MyDebug.DoAssert; the node is still built
            // afterward unless that call stops execution.
            if (name.Contains(kSeparator.ToString())) {
                MyDebug.DoAssert(!name.Contains(kSeparator.ToString()), "Cannot contain any part of the path here");
            }
            ret.parent = _parent;
            // parent_DirID takes the parent's FileID only when a parent is given; otherwise it
            // stays Guid.Empty.
            if (_parent != null)
                ret.parent_DirID = _parent.FileID;

            // New directories always start read_write with no notification and page 0; parsers may
            // then lower the permission to read_only.
            ret.Permission = eFSPermission.read_write;
            ret.Notification = eNotify.none;

            ret.Owner = owner;
            ret.Owner_id = owner_id;

            ret.curPage = 0;
            ret.myGroup = my_group;

            ret.FileLoc = loc;

            return ret;
        }
        /// <summary>
        /// Copies the persistent fields one by one. The parent link, children, topLevelSort,
        /// Nickname, dirPathStr, isVersion, isTMALib and the isOpen, isChecked and isMarked states
        /// are not copied, so the copy starts detached and without children.
        /// </summary>
        public MyFileInfo createInfoCopy() {

            MyFileInfo ret = new MyFileInfo();
            // FileName and PathName are assigned while the copy's myDocs flag is still false, so
            // the FileName setter stores the visible name without rewriting PathName.
            ret.FileName = FileName;
            ret.PathName = PathName;
            ret.isDirectory = isDirectory;
            ret.isSystem = isSystem;
            ret.isDebug = isDebug;
            ret.FileID = FileID;
            ret.FileLoc = FileLoc;
            ret.FileType = FileType;
            ret.parent_DirID = parent_DirID;

            ret.Permission = Permission;
            ret.Notification = Notification;

            ret.Owner = Owner;
            ret.Owner_id = Owner_id;

            ret.curPage = curPage;
            // Goes through the myGroup setter, so the copy gets its own group object built from
            // the original's.
            ret.myGroup = myGroup;

            ret.Modified = Modified;
            ret.isDeleted = isDeleted;
            ret.isCorrupted = isCorrupted;

            // After this step a myDocs copy reads its name from the copied PathName.
            ret.set_IsMyDocsFile(isMyDocsFile);
            // The getter returns Owner when no editor is set, so in that case the copy stores
            // Owner explicitly as its editor.
            ret.EditedBy = EditedBy;
            ret.user_ids = user_ids;
            ret.isShared = isShared;
            ret.isHelpFlag = isHelpFlag;

            return ret;
        }

        /// <summary>
        /// File is an element within some dir (folder)
        /// </summary>
        /// <param name="name">  name of the file not the directory </param>
        public static MyFileInfo createInfoForFile(string owner, uint owner_id, CloudML.MyGroup my_group, 
                string name, Guid _fileID, MyFileInfo _parent, bool deleted, bool shared, eFileLoc loc,
                    eFSPermission perm, eFileType type, DateTime dt = new DateTime(), string _editedBy = null,  string user_ids=""){
        // The default new DateTime() equals DateTime.MinValue and means "not given"; it becomes
        // the current UTC time, so a caller that passes MinValue on purpose also gets UtcNow.
        if (dt == new DateTime()) {
                dt = DateTime.UtcNow;
            }

            MyFileInfo ret = new MyFileInfo();
            // PathName is never set here; these nodes keep their name only in the stored field.
            ret.FileName = name;
            ret.isDirectory = false;
            ret.isSystem = false;
            ret.isDebug = false;
            ret.isDeleted = deleted;
            ret.isHelpFlag = false;

            ret.Notification = eNotify.none;
            ret.isShared = shared;
            ret.FileID = _fileID;  // this is for uniqueness
            ret.FileLoc = loc;
            ret.FileType = type;
            ret.parent = _parent;
            if (_parent != null)
                ret.parent_DirID = _parent.FileID;

            ret.Modified = dt;

            ret.Permission = perm;

            ret.Owner = owner;
            ret.Owner_id = owner_id;
            ret.curPage = 0;

            ret.myGroup = my_group;

            // A null _editedBy leaves the editor unset, so EditedBy then reads back as Owner.
            ret.EditedBy = _editedBy;
            ret.user_ids = user_ids;
            return ret;
        }

        /// <summary>
        /// New code getting information directly from the XmlNodes
        /// </summary>
        /// <param name="attr"></param>
        /// <returns></returns>
        public static MyFileInfo createInfoForFile( FS_Attribute attr, MyFileInfo _parent) {
            // Builds a file node from parsed XML attributes. _parent is used only for the
            // parent_DirID fallback, and the parent link itself is left unset until the node is
            // added through an AddSort… or AddToDir call.
            MyFileInfo ret = new MyFileInfo();

            // FileName is stored and PathName assigned before the myDocs flag is set, so for temp
            // files later reads of FileName come from PathName.
            ret.FileName = attr.name;
            ret.PathName = attr.pathName;
            ret.isDirectory = false;
            ret.isDeleted = attr.deleted;
            ret.isCorrupted = attr.corrupted;
            ret.set_IsMyDocsFile(attr.isTempFile);
            ret.Notification = attr.notify;
            ret.isSystem = attr.system;
            ret.isVersion = attr.version;
            ret.isDebug = attr.debug;

            ret.FileID = attr.fileID;
            ret.FileLoc = attr.loc;
            ret.FileType = attr.type;

            // An explicit dirID from the XML wins. Otherwise, when a parent is passed, the node
            // takes that parent's own parent_DirID rather than its FileID; ret.parent_DirID is
            // always Guid.Empty at this point on a new object, so only the null test on _parent
            // decides.
            if (attr.dirID != Guid.Empty) {
                ret.parent_DirID = attr.dirID;
            }else if (ret.parent_DirID == Guid.Empty && _parent != null) {
                ret.parent_DirID = _parent.parent_DirID;  // its the parent's parent.
            }
            ret.Modified = attr.modified;

            ret.Permission = attr.permission;

            ret.Owner = attr.owner;
            ret.Owner_id = attr.owner_id;
            ret.user_ids = attr.user_ids;

            ret.curPage = attr.curPage;

            ret.myGroup = attr.myGroup;

            ret.EditedBy = attr.edited_by;
            ret.isShared = attr.shared;

            ret.isHelpFlag = attr.helpFlag;
            ret.dirPathStr = attr.dirPathStr;

            return ret;
        }

        /// <summary>
        /// old code getting information  from the attrib
        /// </summary>
        /// <param name="attr"></param>
        /// <returns></returns>
        public static MyFileInfo createInfoForFile( FS_Attribute attr) { 
            // Same mapping as the two-argument form, except that PathName is not set and
            // parent_DirID is copied from attr.dirID as is, Guid.Empty included.
            MyFileInfo ret = new MyFileInfo();
            ret.FileName = attr.name;
            ret.isDirectory = false;
            ret.isDeleted = attr.deleted;
            ret.isCorrupted = attr.corrupted;
            ret.set_IsMyDocsFile(attr.isTempFile);
            ret.isSystem = attr.system;
            ret.isVersion = attr.version;
            ret.isDebug = attr.debug;
            ret.FileID = attr.fileID;
            ret.FileLoc = attr.loc;
            ret.FileType = attr.type;
            ret.parent_DirID = attr.dirID;
            ret.Modified = attr.modified;

            ret.Permission = attr.permission;
            ret.Notification = attr.notify;
            ret.Owner = attr.owner;
            ret.Owner_id = attr.owner_id;
            ret.curPage = attr.curPage;

            ret.myGroup = attr.myGroup;
            ret.EditedBy = attr.edited_by;
            ret.user_ids = attr.user_ids;
            ret.isShared = attr.shared;
            ret.isHelpFlag = attr.helpFlag;
            ret.dirPathStr = attr.dirPathStr;

            return ret;
        }

        /// <summary>
        /// Walks upward from this node and returns true at the first node with a group. The loop
        /// stops at the node without a parent, so the topmost node's group is never tested. For
        /// example, a file in a grouped directory under the root returns true, while a parentless
        /// node returns false even if it has a group.
        /// </summary>
        public bool isInGroupDir() {
            MyFileInfo p1 = this;
            while (p1 != null && p1.parent != null) {
                if (p1.myGroup != null)
                    return true;
                p1 = p1.parent;
            }
            return false;
        }
        /// <summary>
        /// Joins the names of all ancestors (not this node), each preceded by a separator, strips a
        /// leading separator plus root name, appends a separator and then drops one leading
        /// separator. With separator "/" and a root named R, the chain R, Docs, Sub, file gives
        /// "/R/Docs/Sub", then "/Docs/Sub", then "/Docs/Sub/", and finally "Docs/Sub/". A direct
        /// child of the root or a parentless node gives "".
        /// </summary>
        public string getDirPathStr() {
            string path_str = "";
            MyFileInfo p1 = this;
            while (p1 != null && p1.parent != null) {
                path_str = SysConst.kSeparatorStr + p1.parent.FileName + path_str;
                p1 = p1.parent;
            }
            if (path_str.StartsWith( SysConst.kSeparatorStr + SysConst.kRoot_dirName)) {
                path_str = path_str.Remove( 0, (SysConst.kSeparatorStr + SysConst.kRoot_dirName).Length );
            }

            path_str += SysConst.kSeparatorStr;
            if (path_str.StartsWith(SysConst.kSeparatorStr)) {
                path_str = path_str.Remove(0, 1);
            }
            return path_str;
        }
        /// <summary>
        /// A myDocs node is counted from disk, non-recursively: every subdirectory, but only files
        /// matching "*.tma". The Directory calls throw if PathName does not exist. Other nodes
        /// count the children already loaded in fi_list, walked over an array snapshot. Any other
        /// case reports 0 and 0.
        /// </summary>
        public void dirContents(string indent, out int sub_dirs, out int num_files) {
            sub_dirs = 0;
            num_files = 0;
            if (isMyDocsFile) {
                string[] dirs = Directory.GetDirectories(PathName, "*");
                string[] files = Directory.GetFiles(PathName, "*.tma");
                if (APP.isValid(dirs)) {
                    sub_dirs = dirs.Length;
                }
                if (APP.isValid(files)) {
                    num_files = files.Length;
                }
            }
            else if (APP.isValid(fi_list)) {
                // if we've been loading the child node elements, then we have a child list
                foreach (MyFileInfo f in fi_list.ToArray()) {
                    if (f.isDirectory) {
                        sub_dirs++;
                    }
                    else {
                        num_files++;
                    }
                }
            }
        }

        /// <summary>
        /// For example, "Docs/Sub/" plus "a.tma" gives "Docs/Sub/a.tma"; a direct child of the root
        /// gives just its FileName.
        /// </summary>
        public  string getFullPath() {
            // getDirPathStr already ends with a separator, so the file name follows it directly.
            string ret = getDirPathStr() + FileName;
            return ret;
        }
        /// <summary>
        /// Returns only the separator string.
        /// </summary>
        public static string getFullPath_Debug() {
 
            string ret = SysConst.kSeparatorStr;
            return ret;
        }

        /// <summary>
        /// Compares FileID, parent_DirID, isDirectory, isSystem and FileName in that order; it
        /// prints the first mismatch and returns false at once. Modified is not compared, which is
        /// what inSync adds. A null argument throws at f.FileID, and an argument of another type
        /// throws at the cast.
        /// </summary>
        public bool ContentsEqual(object o) {
            bool ret = true;
            MyFileInfo f = (MyFileInfo)o;

            ret = ret && FileID == f.FileID;
            if (!ret) {
                MyDebug.DPrint( Global.sprintf(" FileID        not equal"));
                return false;
            }
            ret = ret && parent_DirID == f.parent_DirID;
            if (!ret) {
                MyDebug.DPrint( Global.sprintf(" parent_DirID  not equal"));
                return false;
            }
            ret = ret && isDirectory == f.isDirectory;
            if (!ret) {
                MyDebug.DPrint( Global.sprintf(" isDirectory   not equal"));
                return false;
            }
            ret = ret && isSystem == f.isSystem;
            if (!ret) {
                MyDebug.DPrint( Global.sprintf(" isSystem      not equal"));
                return false;
            }
            ret = ret && FileName == f.FileName;
            if (!ret) {
                MyDebug.DPrint( Global.sprintf(" FileName      not equal"));
                return false;
            }
            return ret;
        }
        /// <summary>
        /// compare with class MyCloud fuction - TryToOpenFile_FromList(name)
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public bool Equals(object o) {
            MyFileInfo f = (MyFileInfo)o;
            if (f == null)  return false;

            if (FileID != Guid.Empty) {
                return FileID == f.FileID;
            }
            else if (isMyDocsFile) {
                return PathName == f.PathName;
            }
            else return false;
        }
        /// <summary>
        /// True only when ContentsEqual holds and the Modified values are equal; DateTime equality
        /// compares ticks only, not Kind.
        /// </summary>
        public bool inSync(object o) {
            MyFileInfo f = (MyFileInfo)o;
            bool ret = ContentsEqual(o);

            ret = ret && Modified == f.Modified;
            return ret;
        }
        /// <summary>
        /// Builds a one-line debug summary of name, owner, user ids, editor, notification, flags,
        /// location, modified time and both ids. Reading fi_list here creates an empty child list
        /// if none existed.
        /// </summary>
        public string ToString_noFileName() {
            return Global.sprintf("{0,24} Owner: {1}  {2} ed: {3}     {4}   {5}     {6}   {7}    {8}    {9}   FID: {10}  PID: {11}" 
                ,  FileName, Owner, user_ids, EditedBy, Notification.ToString(), isDirectory?"Dir":"   ", isDeleted?"Del":"   "
                , FileLoc.ToString(), isShared?"Shared":"   ", ModifiedStr, FileID, parent_DirID, fi_list?.Count
            );

        }
        /// <summary>
        /// myDocs nodes append parent?.ToString(), which recursively prints every ancestor, so the
        /// line grows with depth. Other nodes print dirPathStr plus FileName followed by
        /// ToString_noFileName.
        /// </summary>
        public string ToString() {
            if (isMyDocsFile) {
                return Global.sprintf("{0}  {1}  EditedBy: '{2}'  Owner: '{3}' {4,-24}  PathName: {5}    Parent: {6}"
                    , this.isOpen ? "Open" : "    ", isDirectory ? "Dir" : "   ", EditedBy, Owner, FileName, PathName, parent?.ToString());
            }
            else {
                return Global.sprintf("{0}  {1}  EditedBy: '{2}'  Owner: '{3}' {4}  {5}"
                , this.isOpen ? "Open" : "    ", isDirectory ? "Dir" : "   ", EditedBy, Owner, dirPathStr + FileName, ToString_noFileName());
            }
        }

        /// <summary>
        /// was used once for debuging.  remove or add as needed.
        /// </summary>
        /// <param name="list"></param>
        public static void DumpFileInfo( string indent, MyLinkedList<MyFileInfo> list) {
            for (int i = 0; i < list.Count; i++) {
                MyFileInfo f = list.AtIndex(i);
                MyDebug.DPrint(Global.sprintf("{0}{1}", indent, f.ToString()));
                if (f.fi_list != null) {
                    DumpFileInfo( indent+"    ", f.fi_list);
                }
            }
        }

        /// <summary>
        /// Turns XML text into its document element via CloudML.Get_XmlDocElement; if that gives
        /// null, nothing is added. The root is parsed with top=true so directories directly under
        /// the container elements become top-level entries of dir. The debug prints dereference
        /// dir, so they need a non-null dir.
        /// </summary>
        public static void ParseUserFileSys( string indent, eFileLoc loc, string xmlFS, MyFileInfo dir, CloudML.MyGroup group, bool read_only, eSortOrder topLevelNum) {
            if (debug_ParseFileSys) {
                MyDebug.DPrint(Global.sprintf("{0}loc: {1}   xmlFS: {2}", indent, loc, xmlFS));
            }
            XmlElement xE = CloudML.Get_XmlDocElement("go: ", xmlFS);
            if (xE != null) {
                bool top = true;
                ParseUserFileSys_recur( indent, loc, xE, dir, null, group, read_only, top, topLevelNum);
            }

            if (debug_ParseFileSys) {
                MyDebug.DPrint(Global.sprintf("{0} dir: {1}   ", indent, dir.FileName));
            }

            if (debug_ParseFileSys) {
                APP.getFilePicker(indent).DumpFileInfo_recur(indent, dir.getList);
            }
        }

        /// <summary>
        /// Dispatches on the element's local name. cloud and fileSys are containers whose children
        /// are parsed into the same theDir with top=true. A dir element becomes a directory node
        /// added to theDir with file-picker ordering and is then recursed into. A non-system file
        /// element becomes a file node added in full-path order. Any other node, including
        /// whitespace or comment nodes if the document keeps them, reaches the assertion in
        /// default.
        /// </summary>
        public static void ParseUserFileSys_recur(string indent, eFileLoc loc, XmlNode xN, MyFileInfo theDir,
                string parents_local_name,
                CloudML.MyGroup group, bool read_only = false, bool top = false, eSortOrder topLevelNum = eSortOrder.none) {
            string name = xN.LocalName;

            FS_Attribute find = FS_Attribute.GetAttribs(indent, xN);
            bool set_top;
            // Overrides the location from the attributes, so every node in one parse gets the
            // caller's loc.
            find.loc = loc;

            switch (name) {
                case "cloud":
                    if (xN.HasChildNodes) {
                        foreach (XmlNode xND in xN) {
                            // Children of a container are always parsed as top-level candidates.
                            set_top = true;
                            ParseUserFileSys_recur(indent + "|    ", loc, xND, theDir, "", group, read_only, set_top, topLevelNum);
                        }
                    }
                    break;
                case "fileSys":
                    if (xN.HasChildNodes) {
                        foreach (XmlNode xND in xN) {
                            set_top = true;
                            ParseUserFileSys_recur(indent + "|    ", loc, xND, theDir, "", group, read_only, set_top, topLevelNum);
                        }
                    }
                    break;
                case "dir": {
                        // theDir is passed as the parent, so parent_DirID starts as theDir.FileID
                        // when theDir is not null.
                        MyFileInfo ret2 = MyFileInfo.createInfoForDir(find.owner, find.owner_id, find.myGroup, find.fileID, find.name, theDir, find.loc, find.deleted);
                        // An XML dirID wins. The fallback runs only when theDir is present but has
                        // an empty FileID, and then it takes theDir's own parent_DirID.
                        if (find.dirID != Guid.Empty) {
                            ret2.parent_DirID = find.dirID;
                        }
                        else if (ret2.parent_DirID == Guid.Empty && theDir != null) {
                            ret2.parent_DirID = theDir.parent_DirID;  // its the parent's parent.
                        }
                        ret2.FileLoc = find.loc;
                        ret2.Modified = find.modified;
                        ret2.dirPathStr = find.dirPathStr;
                        // read_only replaces the read_write set by createInfoForDir and is passed
                        // on to every descendant.
                        if (read_only) {
                            ret2.Permission = eFSPermission.read_only;
                        }
                        // A directory whose name equals xCloud.kTMA_Name is flagged as the library
                        // directory.
                        if (APP.isValid(ret2.FileName) && ret2.FileName.Equals(xCloud.kTMA_Name)) {
                            ret2.isTMALib = true;
                        }
                        // Only top-level directories get a sort group. One named "<current
                        // nickname>:Files", for example "sam:Files" for the nickname sam, is
                        // marked as the user's files area; any other gets the caller's
                        // topLevelNum.
                        if (top) {
                            if (ret2.FileName.Equals($"{MyCntx.Current_Login.NickName}:Files")) {
                                ret2.topLevelSort = eSortOrder.Sort_UserFiles;
                            }
                            else {
                                ret2.topLevelSort = topLevelNum;
                            }
                        }
                        // The directory is added and linked to theDir before its children are
                        // parsed, so they attach to a node that is already in the tree.
                        theDir.AddSortForFilePicker(indent, ret2);
                        if (xN.HasChildNodes) {
                            foreach (XmlNode xND in xN) {
                                // top is false and topLevelNum is left at its default none, so
                                // nested directories never carry a sort group.
                                ParseUserFileSys_recur(indent + "|    ", loc, xND, ret2, "", group, read_only, false);
                            }
                        }
                    }
                    break;
                case "file":
                    // System files are left out of the user tree entirely.
                    if (!find.system) {
                        MyFileInfo ret2 = MyFileInfo.createInfoForFile(find, theDir);

                        // The caller's group replaces the group read from the attributes, whereas
                        // directory nodes keep the group from their own attributes.
                        ret2.myGroup = group;
                        if (read_only) {
                            ret2.Permission = eFSPermission.read_only;
                        }
                        ret2.dirPathStr = find.dirPathStr;
                        if (debug_ParseFileSys) {
                            MyDebug.DPrint(Global.sprintf("{0}   Add( {1} )", indent, ret2.ToString()));
                        }
                        // AddSortByString asserts on a duplicate FileID among siblings and orders
                        // the node by its full ancestor path string.
                        theDir.AddSortByString(indent, ret2);
                    }
                    break;
                default:
                    MyDebug.DoAssert(false, "REMOVE FOR PRODUCTION:    handle all elements: " + name);
                    break;
            }
        }

        /// <summary>
        /// Parses XML text into a flat list of file entries; a null document element leaves the
        /// list unchanged.
        /// </summary>
        public static void ParseSystemFiles(string indent, string xmlFS, MyLinkedList<MyFileInfo> file_list, MyFileInfo this_parent = null) {
            XmlElement xE = CloudML.Get_XmlDocElement("go: ", xmlFS);
            if (xE != null) {
                FS_Attribute fs_Attrib = FS_Attribute.GetAttribs(indent, xE);

                ParseSystemFiles(indent + "Sys_top: ", xE, file_list, this_parent);
            }

        }
        /// <summary>
        /// Received in the xml is the files and directories for the myDocs dir.  When parsing we will create the data structures to hold this
        /// for the purpose of keeping track of local documents
        /// </summary>
        /// <param name="indent"></param>
        /// <param name="element"></param>
        public static void ParseSystemFiles(string indent, XmlNode xN, MyLinkedList<MyFileInfo> list, MyFileInfo this_parent) {
            // Builds a flat list with no nesting. cloud children are recursed into; under fileSys
            // only direct file children become entries, and any other child there is skipped
            // silently. Entries are appended in document order without sorting or parent links,
            // system files included, and each addition prints a debug line. Any other top element
            // hits the assertion.
            string name = xN.LocalName;
            FS_Attribute xeAttr = FS_Attribute.GetAttribs(indent, xN);
            switch (name) {
                case "cloud":
                    if (xN.HasChildNodes) {
                        foreach (XmlNode xND in xN) {
                            ParseSystemFiles(indent + "|    ", xND, list, this_parent);
                        }
                    }
                    break;
                case "fileSys":
                    if (xN.HasChildNodes) {
                        foreach (XmlNode xND in xN) {
                            if (xND.LocalName == "file") {
                                FS_Attribute find = FS_Attribute.GetAttribs(indent, xND);
                                MyFileInfo ret2 = MyFileInfo.createInfoForFile(find, this_parent);
                                MyDebug.DPrint(Global.sprintf("{0}{1} Count: {2}    Add( {3} )", indent, list.namedPtr, list.Count, ret2.ToString()));
                                list.Add(ret2);
                            }
                        }
                    }
                    break;
                default:
                    MyDebug.DoAssert(false, "REMOVE FOR PRODUCTION:    handle all elements: " + name);
                    break;
            }
        }

        /// <summary>
        /// called from the FileRegFindRecord .   FileRegisterRecord(given cInfo) m_fi_list is initially null.
        ///  This is called only from a CloudSrv request for parsing the list for a given MyCloudClient
        /// </summary>
        /// <param name="indent"></param>
        /// <param name="element"></param>
        public static void ParseFileList(string indent, string xmlFS, MyLinkedList<MyFileInfo> file_list) {
            // Parses XML text into the flat list; a null document element leaves the list
            // unchanged.
            XmlElement xE = CloudML.Get_XmlDocElement("go: ", xmlFS);
            if (xE != null) {
                FS_Attribute fs_Attrib = FS_Attribute.GetAttribs(indent, xE);
                ParseFileList(indent + "FileList: ", xE, file_list);

            }
        }

        /// <summary>
        /// called from the FileRegFindRecord .   FileRegisterRecord(given cInfo) m_fi_list is initially null
        /// </summary>
        /// <param name="indent"></param>
        /// <param name="element"></param>
        public static void ParseFileList(string indent, XmlNode xN, MyLinkedList<MyFileInfo> list) {
            // list and obj are containers that are recursed into. file and dir elements become
            // flat entries appended in document order with no parent link, and a dir element's own
            // children are not parsed. Any other element name hits the assertion.
            bool debug = false;
            if (debug) {
                MyDebug.DPrint(Global.sprintf("{0}here:", indent));
            }

            string name = xN.LocalName;
            FS_Attribute attr = FS_Attribute.GetAttribs(indent, xN);
            if (attr != null) {
                if (debug)
                    MyDebug.DPrint(Global.sprintf("{0}{1}   {2}  {3} '{4}'", indent, list.namedPtr, xN.LocalName, xN.InnerText, attr.ToString()));
            }
            switch (name) {
                case "list":
                    if (xN.HasChildNodes) {
                        if (debug)
                            MyDebug.DPrint(Global.sprintf("{0}{1} got name: {2}    xN.ChildNodes {3}", indent, list.namedPtr, name, xN.ChildNodes.Count));

                        foreach (XmlNode xND in xN) {
                            ParseFileList(indent + "List:|    ", xND, list);
                        }
                    }
                    break;
                case "obj":
                    if (xN.HasChildNodes) {
                        if (debug)
                            MyDebug.DPrint(Global.sprintf("{0}{1} got name: {2}    xN.ChildNodes {3}", indent, list.namedPtr, name, xN.ChildNodes.Count));

                        foreach (XmlNode xND in xN) {
                                ParseFileList(indent + "obj:|    ", xND, list);
                        }
                    }
                    break;

                case "file": {
                        FS_Attribute find = FS_Attribute.GetAttribs(indent, xN);
                        if (debug) {
                            MyDebug.DPrint(Global.sprintf("{0}{1}  attr: {2} ", indent, list.namedPtr,
                                find != null ? find.ToString() : null));
                        }
                        // With no parent passed, parent_DirID comes only from the attribute's
                        // dirID.
                        MyFileInfo ret2 = MyFileInfo.createInfoForFile(find, null);
                        if (debug) {
                            MyDebug.DPrint_Output(Global.sprintf("{0}{1} Count: {2}    Add( {3} )", indent, list.namedPtr, list.Count, ret2.ToString()));
                        }
                        list.Add(ret2);
                    }
                    break;
                case "dir": {
                        FS_Attribute find = FS_Attribute.GetAttribs(indent, xN);
                        // With a null parent, parent_DirID stays Guid.Empty unless the XML gives a
                        // dirID. No read_only or topLevelSort handling is applied here.
                        MyFileInfo ret2 = MyFileInfo.createInfoForDir(find.owner, find.owner_id, find.myGroup, find.fileID, find.name,
                                                null, find.loc, find.deleted);
                        ret2.FileLoc = find.loc;
                        ret2.Modified = find.modified;
                        if (find.dirID != Guid.Empty) {
                            ret2.parent_DirID = find.dirID;
                        }
                        if (APP.isValid(ret2.FileName) && ret2.FileName.Equals(xCloud.kTMA_Name)) {
                            ret2.isTMALib = true;
                        }
                        if (debug) {
                            MyDebug.DPrint(Global.sprintf("{0}{1} Count: {2}    Add( {3} )", indent, list.namedPtr, list.Count, ret2.ToString()));
                        }
                        list.Add(ret2);

                    }
                    break;
                default:
                    MyDebug.DoAssert(false, "REMOVE FOR PRODUCTION:    handle all elements: " + name);
                    break;
            }
        }

        /// <summary>
        /// Wraps the serialized tree in a fileSys element whose name attribute is the owner. An
        /// empty list gives a fileSys element with no content.
        /// </summary>
        public static string BuildXmlFS_FromLists(string indent, MyLinkedList<MyFileInfo> nested_list, string owner) {

            FS_Attribute attr = new FS_Attribute();
            attr.name = owner;

            if (nested_list.Count == 0) {
                // example of empty sub dir just for returing the name:  <dir date="" locID="" modified="" name="temp1" ownerID="" perm="" pos="0" proc="5555" user_ids=""/>
                return CloudML.fileSys("", attr.MakeAttrs());
            }

            string xml_inner = XmlFS_FromLists_recurse(indent, nested_list, owner);

            return CloudML.fileSys(xml_inner, attr.MakeAttrs());
        }

        /// <summary>
        /// Tasks: 
        ///     1)  localize file paths for opening documents: i.e. we are absolute now
        ///     2)  set up dirPath = "/" + (recursion of parents).FileName + "/" + name of this FileName   The "/" is MMessage.kSeperator
        ///         this goes up the tree to root parent which means some new MyLinkedList()
        /// </summary>
        /// <param name="indent"></param>
        /// <param name="nested_list"></param>
        /// <param name="owner_debug_only"></param>
        /// <returns></returns>
        private static string XmlFS_FromLists_recurse(string indent, MyLinkedList<MyFileInfo> nested_list, string owner_debug_only) {
            // Depth-first serialization in list order. Each directory becomes a dir element
            // wrapping its children's XML, and each file becomes an empty file element; attributes
            // come from FS_Attribute built from the node. A null or empty list gives "".
            string ret = "";
            bool debug = false;
            if (debug) {
                MyDebug.DPrint(Global.sprintf("{0}build xml lists for: {1} ", indent, owner_debug_only));
            }

            if (nested_list == null || nested_list.Count == 0) {
                return ret;
            }

            foreach (MyFileInfo f1 in nested_list) { // shall have a valid relative path from the perspective of the client 'owner_debug_only'
                FS_Attribute attr = new FS_Attribute(f1);

                if (f1.isDirectory) {
                    // fi_list is never null, so an empty directory becomes a dir element with
                    // empty content.
                    string inner = XmlFS_FromLists_recurse(indent + "   ", f1.fi_list, owner_debug_only);
                    if (debug) {
                        MyDebug.DPrint(Global.sprintf("{0}dirName: {1}      inner: {2}", indent, attr.name, inner));
                    }
                    ret += CloudML.dir(inner, attr.MakeAttrs());
                }
                else {
                    if (debug) {
                        MyDebug.DPrint(Global.sprintf("{0}FileID: {1}    fileName: {2}", indent, attr.fileID, attr.name));
                    }
                    ret += CloudML.file("", attr.MakeAttrs());
                }
            }
            if (debug) {
                MyDebug.DPrint(Global.sprintf("{0}return xml '{1}'", indent, ret));
            }
            if (debug) {
                MyDebug.DPrint(Global.sprintf("{0}return xml {1}", indent, ret), MyDebug.kNoTrim);
            }
            return ret;
        }

        /// <summary>
        /// Does not search the list; it builds a new parentless myDocs directory node whose
        /// PathName is dir_path as given.
        /// </summary>
        public static MyFileInfo getFileInfoForDir_myDocs(string indent, string dir_path, MyLinkedList<MyFileInfo> list) {
            MyFileInfo ret2 = make_myDocs_FileInfo(indent, null, dir_path);
            ret2.isDirectory = true;
            return ret2;

        }
        /// <summary>
        /// Resolves a separator path against a tree one segment at a time, matching only
        /// directories by exact, case-sensitive name, where the first match wins. For example,
        /// "/Docs/Sub/" is trimmed to "Docs/Sub", split into "Docs" and "Sub", and the search then
        /// goes into Docs's children for "Sub". A missing first segment gives null, but a missing
        /// deeper segment returns the deepest directory matched. A null dir_path throws.
        /// </summary>
        public static MyFileInfo getFileInfoForDir(string indent, string dir_path, MyLinkedList<MyFileInfo> list) {
            bool debug = false;
            if (debug) {
                MyDebug.DPrint(Global.sprintf("{0}find dir_path: {1}", indent, dir_path));
            }

            MyDebug.DoAssert(!dir_path.Equals(""), "can't have empty path");
            string name = null;
            string remaining_path = null;
            // this splits the path into what is remaining after removing the first file_name in the path
            dir_path = dir_path.TrimStart(new char[] { SysConst.kSeparator});         // remove leading and trailing '/' since we don't have file path / win-maac concerns
            dir_path = dir_path.TrimEnd(new char[] { SysConst.kSeparator});


            if (dir_path.Contains(SysConst.kSeparator)) {
                // recursive search down the tree starting with FileName  (case sensitive) this is the root parent node

                int first_sep = dir_path.IndexOf(SysConst.kSeparator);
                // Keeps the text before the first separator; the next line keeps the text after
                // it.
                name = dir_path.Remove(first_sep);                              // get the first part of the path stored in name
                remaining_path = dir_path.Remove(0, (first_sep + 1));           // remaining_path is the old one with the first name removed.
            }
            else {
                name = dir_path;
            }
            if (debug) {
                MyDebug.DPrint(Global.sprintf("{0} name: {1}     remaining_path: {2}", indent, name, remaining_path));
            }
            if (list != null && list.Count > 0) {
                foreach (MyFileInfo f1 in list) {
                    if (debug) {
                        MyDebug.DPrint(Global.sprintf("{0}find dir_path: {1}     name: '{2}'     check file: '{3}'", indent, dir_path, name, f1.FileName));
                    }

                    if (f1.isDirectory && (f1.FileName == name)) {
                        if (remaining_path!=null) {
                            // this is not the name you're looking for, yet... keep looking
                            if (debug) {
                                MyDebug.DPrint(Global.sprintf("{0}call getFileInfoForDir: with remaining_path {1}", indent, remaining_path));
                            }
                            MyFileInfo ret2 = getFileInfoForDir(indent+"    ", remaining_path, f1.fi_list);
                            // A failed deeper lookup falls back to the directory matched at this
                            // level.
                            if (ret2 == null)
                                return f1;
                            return ret2;
                        }
                        else {
                            return f1;
                        }
                    }
                }
            }
            if (debug) {
                MyDebug.DPrint(Global.sprintf("{0}list empty: {1}     name: {2} ", indent, dir_path, name));
            }
            return null;
        }

        /// <summary>
        /// Depth-first search for a file by id. Directories are searched into but never matched
        /// themselves, so a directory's own FileID is never found; the first file with that id is
        /// returned.
        /// </summary>
        public static MyFileInfo getFileInfoForFileID(string indent, Guid id, MyLinkedList<MyFileInfo> list) {
            bool debug = false;

            if (debug) {
                MyDebug.DPrint(Global.sprintf("{0}find file id: {1}", indent, id));
            }

            if (list != null && list.Count > 0) {
                foreach (MyFileInfo f1 in list) {
                    if (debug) {
                        MyDebug.DPrint(Global.sprintf("{0}find file id: {1}      check file: {2}", indent, id, f1.FileName));
                    }
                    if (f1.isDirectory) {
                        MyFileInfo ret2 = getFileInfoForFileID(indent + "    ", id, f1.fi_list);
                        if (ret2 != null)
                            return ret2;

                    }
                    else {
                        if (f1.FileID == id) {
                            return f1;
                        }
                    }
                }
            }
            else {
                if (debug) {
                    MyDebug.DPrint(Global.sprintf("{0}list empty ", indent));
                }
            }
            return null;
        }

        public eNotify Notification;
        public bool isVersion;      // this can actually be written to versions dir
        public bool isSystem; // if there is a system bit in the mix then don't parse it out..   should not appear in xml but will be here to keep
                              // our fj_list synched up with the actual dir list
        public bool isDebug;  // this file is to be hidden from all users unless they have debug mode on.
        public bool isUserTop; // this sub dir is owned and has read_writ access to public or office/group 
        public bool isTMALib; // this sub dir is system installed  enough to to disinguish, add to FileInfo, but initiailly dynamically set on install...
        public string subDirPath; // the partial path describing the file as it exists on the cloud and local doc folder  (exclusive of account)
        private bool ___isOpen;
        private bool ___isChecked;
        /// <summary>
        /// Negated by not_Deleted; set from XML or factory arguments.
        /// </summary>
        public bool isDeleted;
        public bool isCorrupted;
        private string ___dirPathStr;
        // use this with .getList() which will always start with values from the non_KDeleted
        private MyLinkedList<MyFileInfo> __list;

        /// <summary>
        /// Public backing field for parent; SortString walks it directly.
        /// </summary>
        public MyFileInfo ___parent; // if user of mydocument picks a file - its from in myCntx and cover by singleton - not here.

        /// <summary>
        /// Joins ancestor names, root first, with a backslash whatever kSeparator is; root R, Docs
        /// and a.tma give "R\Docs\a.tma". Siblings share the prefix, so comparing these strings
        /// orders them by name within one directory.
        /// </summary>
        public string SortString() {
            string ret = this.FileName;
            for (MyFileInfo p1 = this.___parent; p1 != null; p1 = p1.___parent) {
                ret = p1.FileName + "\\" + ret;
            }
            return ret;
        }
        /// <summary>
        /// Orders by Guid.CompareTo; MyLinkedList.Contains uses it through CompareBool as an
        /// equality test.
        /// </summary>
        public static int CompareSortID(object n1, object n2) { // parent has no parent
            return ((MyFileInfo)n1).FileID.CompareTo(((MyFileInfo)n2).FileID);
        }
        public static bool CompareFileID(object n1, object n2) { // parent has no parent
            return (((MyFileInfo)n1).FileID == ((MyFileInfo)n2).FileID);
        }
        /// <summary>
        /// Ordinal name equality; a null FileName on the first node throws.
        /// </summary>
        public static bool CompareFileName(object n1, object n2) { // parent has no parent
            return (((MyFileInfo)n1).FileName.Equals(((MyFileInfo)n2).FileName));
        }

        /// <summary>
        /// Sort by pure string name alphabetically
        /// </summary>
        /// <param name="n1"></param>
        /// <param name="n2"></param>
        /// <returns></returns>
        public static int CompareSortFileName(object n1, object n2) { // parent has no parent
            string file_n1 = ((MyFileInfo)n1).FileName;
            string file_n2 = ((MyFileInfo)n2).FileName;

            int ret = file_n1.CompareTo(file_n2);
            return ret;
        }
        /// <summary>
        /// A directory sorts before a file whose dirPathStr plus FileName starts with the
        /// directory's dirPathStr plus FileName, a plain string prefix test. For example, directory
        /// "Docs/" + "Sub" comes before file "Docs/Sub/" + "a" because "Docs/Sub/a" starts with
        /// "Docs/Sub". All other pairs compare by name.
        /// </summary>
        public static int CompareSortFileName_Dir(object n1, object n2) {
            MyFileInfo f1 = (MyFileInfo)n1;
            MyFileInfo f2 = (MyFileInfo)n2;
            string file_n1 = f1.FileName;
            string file_n2 = f2.FileName;
            if (f1.isDirectory && !f2.isDirectory) {
                if ((f2.dirPathStr + f2.FileName).StartsWith(f1.dirPathStr + f1.FileName)) {
                    return -1;
                }
            }
            else if (!f1.isDirectory && f2.isDirectory) {
                if ((f1.dirPathStr + f1.FileName).StartsWith(f2.dirPathStr + f2.FileName)) {
                    return 1;
                }
            }

            int ret = file_n1.CompareTo(file_n2);
            return ret;
        }

        public static int CompareSortDate(object n1, object n2) { // oldest first
            return ((MyFileInfo)n1).Modified.CompareTo(((MyFileInfo)n2).Modified);
        }
        /// <summary>
        /// Reversed operands put the newest Modified first.
        /// </summary>
        public static int CompareSortDate_Dec(object n1, object n2) { // parent has no parent
            return ((MyFileInfo)n2).Modified.CompareTo(((MyFileInfo)n1).Modified);
        }
        public static int CompareSortString_Asc(object n1, object n2) { // parent has no parent
            return ((MyFileInfo)n1).SortString().CompareTo(((MyFileInfo)n2).SortString());
        }
        public static int CompareSortString_Dec(object n1, object n2) { // parent has no parent
            return ((MyFileInfo)n2).SortString().CompareTo(((MyFileInfo)n1).SortString());
        }
        /// <summary>
        /// For MyLinkedList can do exact object checking with this, for value compares that contain object's fields, insert a call
        /// into one of the above with the field, and compare that field primarily, if 0 then call the object detail compare
        /// </summary>
        /// <param name="n1"></param>
        /// <param name="n2"></param>
        /// <returns></returns>
        public static bool CompareBool(object n1, object n2) {
            return CompareSortID(n1, n2) == 0;
        }
        /// <summary>
        /// Sorts with Directory names first
        /// </summary>
        /// <param name="n1"></param>
        /// <param name="n2"></param>
        /// <returns></returns>
        public static int CompareSortFilePicker(object n1, object n2) {
            MyFileInfo f1 = (MyFileInfo)n1;
            MyFileInfo f2 = (MyFileInfo)n2;
            if (f1.isDirectory && !f2.isDirectory) {
                return -1;
            }
            else if (!f1.isDirectory && f2.isDirectory) {
                return 1;
            }
            if (f1.topLevelSort > eSortOrder.none && f2.topLevelSort == eSortOrder.none) {
                return -1;

            }
            else if (f1.topLevelSort == eSortOrder.none && f2.topLevelSort > eSortOrder.none) {
                return 1;
            }
            else if (f1.topLevelSort > eSortOrder.none && f2.topLevelSort > eSortOrder.none) {
                if (f1.topLevelSort != f2.topLevelSort) {
                    if (f1.topLevelSort < f2.topLevelSort)
                        return -1;
                    else
                        return 1;
                }
            }
            // Only f1's shared flag decides this branch; both titles come from
            // MyFilePicker.GetShareFileTitle.
            if (f1.isShared) {  // Shared file dir,  don't use name here or we will lose uniqueness.Shared user_ids hidden inside the title
                string f1_name = MyFilePicker.GetShareFileTitle("", f1);
                string f2_name = MyFilePicker.GetShareFileTitle("", f2);
                return f1_name.CompareTo(f2_name);
            }
            return f1.FileName.CompareTo(f2.FileName);
        }
        /// <summary>
        /// For nodes that are not myDocs, it first asserts once for each sibling that already has
        /// the same FileID. Shared nodes are inserted with file-picker ordering and all others by
        /// full path string. A node without a valid FileName is neither added nor linked.
        /// </summary>
        public void AddSortByString(string indent, MyFileInfo fi) {
            if (!fi.isMyDocsFile) {
                foreach (MyFileInfo f1 in this.fi_list) {
                    if (f1.FileID == fi.FileID) {
                        MyDebug.DoAssert(false, "can't have files with the same fileID ");
                    }
                }
            }
            if (!APP.isValid(fi.FileName))
                return;
            // The parent link is set before insertion, so SortString already sees this directory
            // while the comparator runs.
            fi.parent = this;   // we were parent object when we were pulled off the list - should be old parent too but lets not assume anything.
            if (fi.isShared) {
                fi_list.AddSort(fi, CompareSortFilePicker);   // file name for shared files is Unreadable
            }
            else {
                fi_list.AddSort(fi, CompareSortString_Asc);
            }

            if (APP.Debug_FS_Lists) {
                MyDebug.DPrint_whereFrom(Global.sprintf("{0}  dir[] {1} <<<===  {2}", indent, this.FileName, fi.FileName));
            }
        }
        /// <summary>
        /// Puts the late date modified first..
        /// </summary>
        /// <param name="indent"></param>
        /// <param name="fi"></param>
        public void AddSortForFilePicker(string indent, MyFileInfo fi, int startIdx=0, bool sorting=false) {
            if (!APP.isValid(fi.FileName))
                return;
            fi_list.AddSort(fi, CompareSortFilePicker, startIdx);    // this sorts * directory first.
            if (APP.Debug_FS_Lists) {
                if (sorting) {
                    MyDebug.DPrint(Global.sprintf("{0}  dir[] {1} <<<===  {2}", indent, this.FileName, fi.FileName));
                }
                else {
                    MyDebug.DPrint_whereFrom(Global.sprintf("{0}  dir[] {1} <<<===  {2}", indent, this.FileName, fi.FileName));
                }
            }
            fi.parent = this;   // we were parent object when we were pulled off the list - should be old parent too but lets not assume anything.
        }

        /// <summary>
        /// Inserts by culture-sensitive FileName order; nodes without a valid name are dropped.
        /// </summary>
        public void AddSortByName(string indent, MyFileInfo fi, int startIdx=0) {
            if (!APP.isValid(fi.FileName))
                return;
            fi_list.AddSort(fi, CompareSortFileName, startIdx);
            if (APP.Debug_FS_Lists) {
                MyDebug.DPrint_whereFrom(Global.sprintf("{0}  dir[] {1} <<<===  {2}", indent, this.FileName, fi.FileName));
            }
            fi.parent = this;   // we were parent object when we were pulled off the list - should be old parent too but lets not assume anything.
        }
        /// <summary>
        /// Inserts with CompareSortFileName_Dir so a directory lands ahead of the files that lie
        /// under its path.
        /// </summary>
        public void AddSortByName_Dir(string indent, MyFileInfo fi, int startIdx = 0) {
            if (!APP.isValid(fi.FileName))
                return;
            fi_list.AddSort(fi, CompareSortFileName_Dir, startIdx);
            if (APP.Debug_FS_Lists) {
                MyDebug.DPrint_whereFrom(Global.sprintf("{0}  dir[] {1} <<<===  {2}", indent, this.FileName, fi.FileName));
            }
            fi.parent = this;   // we were parent object when we were pulled off the list - should be old parent too but lets not assume anything.
        }

        /// <summary>
        /// Oldest Modified first.
        /// </summary>
        public void AddSortByDate(string indent, MyFileInfo fi) {
            if (!APP.isValid(fi.FileName))
                return;
            fi_list.AddSort(fi, CompareSortDate);
            if (APP.Debug_FS_Lists) {
                MyDebug.DPrint_whereFrom(Global.sprintf("{0}  dir[] {1} <<<===  {2}", indent, this.FileName, fi.FileName));
            }
            fi.parent = this;   // we were parent object when we were pulled off the list - should be old parent too but lets not assume anything.
        }
        /// <summary>
        /// Newest Modified first.
        /// </summary>
        public void AddSortByDate_Dec(string indent, MyFileInfo fi) {
            if (!APP.isValid(fi.FileName))
                return;
            fi_list.AddSort(fi, CompareSortDate_Dec);
            if (APP.Debug_FS_Lists) {
                MyDebug.DPrint_whereFrom(Global.sprintf("{0}  dir[] {1} <<<===  {2}", indent, this.FileName, fi.FileName));
            }
            fi.parent = this;   // we were parent object when we were pulled off the list - should be old parent too but lets not assume anything.
        }

        /// <summary>
        /// Orders by FileID.
        /// </summary>
        public void AddSortByID(string indent, MyFileInfo fi) {
            if (!APP.isValid(fi.FileName))
                return;
            fi_list.AddSort(fi, CompareSortID);
            if (APP.Debug_FS_Lists) {
                MyDebug.DPrint_whereFrom(Global.sprintf("{0}  dir[] {1} <<<===  {2}", indent, this.FileName, fi.FileName));
            }
            fi.parent = this;   // we were parent object when we were pulled off the list - should be old parent too but lets not assume anything.
        }

        /// <summary>
        /// Appends at the end with no ordering, then links the parent.
        /// </summary>
        public void AddToDir(string indent, MyFileInfo fi) {
            if (!APP.isValid(fi.FileName))
                return;
            fi_list.Add(fi);
            fi.parent = this;   // we were parent object when we were pulled off the list - should be old parent too but lets not assume anything.
            if (APP.Debug_FS_Lists) {
                MyDebug.DPrint_whereFrom(Global.sprintf("{0}  dir[] {1} <<<===  {2}", indent, this.FileName, fi.FileName));
            }
        }

        /// <summary>
        /// Empties the child list; unlike Remove, it leaves the removed children's parent links in
        /// place.
        /// </summary>
        public void Clear(string indent) {
            if (APP.Debug_FS_Lists) {
                MyDebug.DPrint_whereFrom(Global.sprintf("{0}  clear FileIO list", indent));
            }
            fi_list.Clear(indent);
        }

        /// <summary>
        /// The parent link is cleared after the removal call in every case.
        /// </summary>
        public void Remove(MyFileInfo fi) {
            fi_list.Remove(fi);
            fi.parent = null;
        }

        /// <summary>
        /// Membership is by FileID through CompareBool, not by object reference.
        /// </summary>
        public bool Contains(MyFileInfo fi) {
            return fi_list.Contains(fi, CompareBool);                          // LOOK UP - fairly fast
        }

        /// <summary>
        /// Description:
        /// </summary>
        /// <param name="fi"></param>
        /// <param name="foundFI"></param>
        public bool ContainsFileName(MyFileInfo fi, out MyFileInfo foundFI) {                 // fairly slow
            foundFI = null;
            bool ret = fi_list.Contains(fi, CompareFileName);                          // LOOK UP - fairly fast
            if (ret) {
                for (int i = 0, n = fi_list.Count; i < n; i++) {
                    //File info 
                    if (fi_list.AtIndex(i).FileName == fi.FileName) {
                        foundFI = fi_list.AtIndex(i);
                        break;                                                      // Escape (QE) from the For Loop
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Same list as fi_list.
        /// </summary>
        public MyLinkedList<MyFileInfo> getList {
            get {
                return fi_list;
            }
        }

        /// <summary>
        /// Creates an empty list on first access, so it never returns null and any read, even from
        /// ToString or Count, allocates one.
        /// </summary>
        public MyLinkedList<MyFileInfo> fi_list {
            get {
                if (__list == null) {
                    __list = new MyLinkedList<MyFileInfo>("");
                }
                return __list;
            }
        }
        /// <summary>
        /// Null when there are no children.
        /// </summary>
        public MyFileInfo First {
            get {
                if (fi_list.Count > 0)
                    return fi_list.AtIndex(0);
                return null;
            }
        }
        /// <summary>
        /// Null when there are no children.
        /// </summary>
        public MyFileInfo Last {
            get {
                if (fi_list.Count > 0)
                    return fi_list.AtIndex(fi_list.Count-1);
                return null;
            }
        }
        public int Count {
            get { 
                if (fi_list == null)
                    return 0;
                return fi_list.Count;
            }
        }
        public MyFileInfo AtIndex(int idx) {
            if (fi_list == null)
                return null;
            return fi_list.AtIndex(idx);
        }
        /// <summary>
        /// True when parent_DirID is not Guid.Empty.
        /// </summary>
        public bool hasParentDirID {
            get {
                if (parent_DirID == Guid.Empty) {
                    return false;
                }
                return parent_DirID != Guid.Empty;
            }
        }

        public MyFileInfo parent {
            get {
                return ___parent;
            }
            set {
                ___parent = value;
            }
        }

        /// <summary>
        /// Walks upward and stops at the first node without a parent_DirID, or at the topmost node.
        /// For example, a file and Sub with ids under Docs without one returns Docs; if every node
        /// has an id, the node without a parent is returned.
        /// </summary>
        public MyFileInfo getDirPath_Top {
            get {
                MyFileInfo fi = this;
                while (fi != null && fi.parent != null) {
                    if (!fi.hasParentDirID || fi.parent == null)
                        return fi;
                    fi = fi.parent;
                }
                return fi;
            }
        }

        /// <summary>
        /// Finds the node on this chain that sits directly under the root and returns the negation
        /// of that node's isReadOnly_thisFI, so only the top-level folder decides. A chain that
        /// never reaches the root, or a node with no parent, gives false.
        /// </summary>
        public bool isDirPath_Editable {
            get {
                bool isEd = false;
                MyFileInfo fi = this;
                while (fi != null && fi.parent != null) {
                    if (fi.parent.is_Root_Dir) {
                        return !fi.isReadOnly_thisFI;
                    }
                    fi = fi.parent;
                }
                return isEd;
            }
        }
        
        /// <summary>
        /// Root means the reserved root name with no parent; a parentless node with any other name
        /// is not the root.
        /// </summary>
        public bool is_Root_Dir {
            get {
                MyFileInfo me = this;
                if (me.FileName == SysConst.kRoot_dirName && me.parent == null) {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Uses the same walk as the next three properties: find the node on this chain whose
        /// parent is the root and test its topLevelSort, here Sort_User. A detached chain gives
        /// false.
        /// </summary>
        public bool isInShareableLocalDir {
            get {
                MyFileInfo fi = this;
                while (fi != null && fi.parent != null) {
                    if (fi.parent.is_Root_Dir && fi.topLevelSort == eSortOrder.Sort_User) {
                        return true;
                    }
                    fi = fi.parent;
                }
                return false;
            }
        }
        /// <summary>
        /// Same walk; true when the top-level folder is the trash area.
        /// </summary>
        public bool isInTrashDir {
            get {
                MyFileInfo fi = this;
                while (fi != null && fi.parent != null) {
                    if (fi.parent.is_Root_Dir && fi.topLevelSort == eSortOrder.Sort_Trash) {
                        return true;
                    }
                    fi = fi.parent;
                }
                return false;
            }
        }
        /// <summary>
        /// Same walk; true when the top-level folder is the user's files area.
        /// </summary>
        public bool isInFilesDir {
            get {
                MyFileInfo fi = this;
                while (fi != null && fi.parent != null) {
                    if (fi.parent.is_Root_Dir && fi.topLevelSort == eSortOrder.Sort_UserFiles) {
                        return true;
                    }
                    fi = fi.parent;
                }
                return false;
            }
        }
        /// <summary>
        /// Same walk; true when the top-level folder is the shared area.
        /// </summary>
        public bool isInShareFileDir {
            get {
                MyFileInfo fi = this;
                while (fi != null && fi.parent != null) {
                    if (fi.parent.is_Root_Dir && fi.topLevelSort == eSortOrder.Sort_Shared) {
                        return true;
                    }

                    fi = fi.parent;
                }
                return false;
            }
        }
        public bool isReadOnly(string indent="") {
            return isReadOnly(indent, false);
        }

        /// <summary>
        /// Starts from the top-level folder's editability. A shared node is instead read-only
        /// unless it has a valid editor equal to the current user name; since EditedBy falls back
        /// to Owner, the owner counts as editor when none is set. A non-shared myDocs node is
        /// decided by MyFilePicker.isMyDocsFileReadOnly on its PathName. Debug output is printed
        /// only for a read-only result.
        /// </summary>
        public bool isReadOnly(string indent, bool debug_this) { // looks to the complete path and fi
            bool ret = !isDirPath_Editable;

            if (isShared) {
                if (APP.isValid(EditedBy)) {
                    ret = EditedBy != MyCntx.Current_Login.UserName;
                    if (debug_this) {
                        MyDebug.DPrint(Global.sprintf("{0} this.EditedBy: '{1}'  vs.  {2}", indent, EditedBy, MyCntx.Current_Login.UserName));
                    }
                }
                else {
                    ret = true;
                }
            }
            else if (isMyDocsFile) {
                ret = MyFilePicker.isMyDocsFileReadOnly(indent, PathName, debug_this);
            }
            if (ret && debug_this) {
                MyDebug.DPrint(Global.sprintf("ret: {0}   this.isDirPath_Editable: {1}       {2}", ret, isDirPath_Editable, this.ToString()));
            }
            return ret;
        }
        /// <summary>
        /// Checks only this node, not its path. It reports read-only when Permission is read_only
        /// and isSuperAdminAccount (from a statically imported class) is false, or when the node is
        /// shared and the current user is not EditedBy. The local ret means "writable", which is
        /// why the return negates it.
        /// </summary>
        public bool isReadOnly_thisFI { // does not verify the directories - only this object in the pathing
            get {
                bool ret = true;
                if (Permission == eFSPermission.read_only && isSuperAdminAccount == false) {
                    ret = false; //otherwise we will lose text characters - user must make explicit save
                }
                else if (isShared) {
                    if (EditedBy != MyCntx.Current_Login.UserName) {
                        ret = false; //otherwise we will lose text characters - user must make explicit save
                    }
                }
                return ret == false;
            }
        }

        public bool isShared {
            get {
                return ___isShared;
            }
            set {
                ___isShared = value;
            }
        }
        public bool isListening {
            get {
                return ___isListening;
            }
            set {
                ___isListening = value;
            }
        }
        public bool isMicOn {
            get {
                return ___isMicOn;
            }
            set {
                ___isMicOn = value;
            }
        }
        public bool isMarked {
            get {
                return ___isMarked;
            }
            set {
                ___isMarked = value;
            }
        }
        /// <summary>
        /// dir path is something like : /com.calriZa.TMA/lib
        /// </summary>
        public string dirPathStr {
            get {
                // the crazy part about this is is that the PathName is MAC and if one replaces '/' with seperator charactor then we have a problem.
                string pathName = ___dirPathStr;
                if (APP.isValid(pathName)) {
                    pathName = pathName.Replace(SysConst.kSeparator_mac, SysConst.kSeparatorStr);
                    pathName = pathName.Replace(SysConst.kSeparator_win, SysConst.kSeparatorStr);
                }
                    return pathName;
            }
            set {
                ___dirPathStr = value;
            }
        }
        /// <summary>
        /// Every assignment prints a debug line naming the parent, or "." when there is none.
        /// </summary>
        public bool isOpen {
            get {
                return ___isOpen;
            }
            set {
                ___isOpen = value;
                MyDebug.DPrint_whereFrom( Global.sprintf("{0}\\{1} {2} isOpen set to: {3}", this.parent != null ? this.parent.FileName : ".", this.FileName, this.namedPtr, ___isOpen));
            }
        }
        public bool isChecked {
            get {
                return ___isChecked;
            }
            set {
                ___isChecked = value;
            }
        }
        /// <summary>
        /// Negation of isDeleted, usable where a positive test reads better.
        /// </summary>
        public bool not_Deleted {
            get {
                return !isDeleted;
            }
        }
        /// <summary>
        /// Negation of isCorrupted.
        /// </summary>
        public bool not_Corrupted {
            get {
                return !isCorrupted;
            }
        }
    }
}
