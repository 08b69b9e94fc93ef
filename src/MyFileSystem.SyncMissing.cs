/*
 * Reconciles a local file tree with its cloud copy, entry by entry, and also defines a small font
 * size-and-type holder. sync_MissingLoc and sync_MissingCld handle an entry that exists on only
 * one side by creating it on the other side. syncFile and syncDir handle an entry that exists on
 * both sides. They align file IDs, carry a one-sided deletion across, and copy content or dates
 * from whichever side has the later Modified time. When the IDs differ, both methods keep a copy
 * of the entry under its old local ID and physically delete that copy only when they reach their
 * final return. The dump and verify helpers walk nested file lists recursively and print them with
 * growing indentation.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

using DebugStuff;
using static FenvaTra.MyForms;
using static DebugStuff.Global;
using TMA_Cloud;


namespace FenvaTra
{
    public static partial class MyFileSystem
    {
        ///===========================================================================
        ///  top dir      : os.CurrentDirectory AKA DI.FullName
        ///  virtual root : os.CurrentDirectory AKA DI.FullName
        /////================================================

        public static MyFileInfo myRootFileInfo = MyFileInfo.createInfoForDir(SysConst.kRoot_dirName);
        /// <summary>
        /// myRecycledInfo and myDeletedFileInfo are both created from SysConst.kTrash_dirName.
        /// </summary>
        public static MyFileInfo myRecycledInfo = MyFileInfo.createInfoForDir(SysConst.kTrash_dirName);
        public static MyFileInfo myDeletedFileInfo = MyFileInfo.createInfoForDir(SysConst.kTrash_dirName);
        public static MyFileInfo myVersionsInfo = MyFileInfo.createInfoForDir(kVersions_dirName);

        ///================================================

        ///-------------------------------------------------------------------------------------------------------------
        static bool sync_MissingLoc(String indent, MyFileInfo cld, out MyFileInfo new_fi)
        {
            // The returned entry starts as a copy of the cloud entry, so the caller gets new_fi
            // even when nothing is written locally.
            new_fi = cld.createInfoCopy();
            if (APP.Debug_fileSync) MyDebug.DPrint(sprintf("{0} Add matching FileInfo to loc      cld: {1}", indent, cld.ToString()));
            if (APP.Debug_fileSync) MyDebug.DPrint(sprintf("{0} Add matching FileInfo to loc   new_fi: {1}", indent, new_fi.ToString()));

            // Nothing is written unless the cloud entry's Owner equals the current owner or login
            // name; entries owned by others still get an in-memory copy.
            if (cld.Owner == MyCntx.OwnerOrLogin_Name)
            {
                if (!new_fi.isDirectory)
                {
                    bool valid;
                    String xml;
                    FS_Attribute attr;
                    String ext;

                    // Downloads the cloud file. Only a valid response whose root element is named
                    // "file" is written locally; any other response leaves the disk untouched.
                    xml = xCloud.GetCloudFile(indent, cld, out attr, out ext);
                    if (APP.isValid(xml))
                    {
                        XmlElement content = CloudML.Get_XmlDocElement(indent, xml, out valid);
                        if (content.LocalName == "file")
                        {
                            // The local file takes the cloud entry's Modified time, so the next
                            // sync sees equal dates and skips this entry.
                            PutLocalFile(indent, new_fi, ML.fixXml(content.InnerXml), cld.Modified);
                        }
                    }
                }
                else
                {
                    // A directory has no content to download, so it is created locally with
                    // kEmptyContent and the cloud date.
                    PutLocalFile(indent, new_fi, kEmptyContent, cld.Modified);
                }
            }

            if (APP.Debug_fileSync) MyDebug.DPrint(sprintf("{0}   cld: {1}  Add matching FileInfo to loc   new_fi: {2}", indent, cld.ToString(), new_fi.ToString()));

            // Returns true on every path, including when the owner check or the XML check skipped
            // the write.
            return true;
        }
        ///-------------------------------------------------------------------------------------------------------------
        static bool sync_MissingCld(String indent, MyFileInfo loc, out MyFileInfo new_fi)
        {
            new_fi = loc.createInfoCopy();
            // A new cloud file starts with the initial cloud date instead of the local date.
            // Directories keep the local date.
            if (!new_fi.isDirectory) new_fi.Modified = xCloud.kInitialFileDateTime_0;

            if (APP.Debug_fileSync) MyDebug.DPrint(sprintf("{0}~C.  have local, need cld, call CreateCloudFile : {1}     new_fi: {2}", indent, loc.ToString(), new_fi.ToString()));

            bool valid;
            String ext;
            // Only a failed create returns false. After that, a failed content upload is just
            // logged and the method still returns true.
            valid = xCloud.CreateCloudFileOrDir(indent, new_fi, out ext);

            if (!valid)
            {
                return false;
            }

            if (!new_fi.isDirectory)
            {
                // The local file is read after the cloud entry exists. An invalid or empty read
                // skips the upload.
                String content = GetLocalFile(indent, new_fi);
                MyForms.MyErrorMsgs errs;

                if (APP.isValid(content) && !xCloud.PutCloudFile(indent, new_fi, content, out errs, false))
                {
                    MyDebug.DPrint(sprintf("{0}PutCloudFile failed to send the content:  {1}", indent, errs));
                    for (int loopVar = 0; loopVar < 10; loopVar += 1)
                    {
                        MyDebug.DPrint(sprintf("{0}PutCloudFile failed to send the content:  {1}", indent, new_fi.ToString()));
                    }
                }
            }

            if (APP.Debug_fileSync) MyDebug.DPrint(sprintf("{0}cld is null   cld: {1}     new_fi: {2}", indent, loc.ToString(), new_fi.ToString()));

            return true;
        }
        //--------------------------------------------------------------------------------------
        static void ModifyParentsIDForDir(String indent, MyFileInfo loc)
        {
            // Re-points each direct child's parent_DirID at this directory's current FileID.
            // Deeper levels are not visited.
            if (loc.Count != 0)
            {
                var Count = loc.Count;
                for (int ii = 0; ii < Count; ii++)
                {
                    loc.AtIndex(ii).parent_DirID = loc.FileID;
                }
            }
        }
        /// --------------------------------------------------------
        public static void DumpFileInfo(String indent, MyLinkedList<MyFileInfo> list)
        {
            var count = list.Count;
            for (int ii = 0; ii < count; ii++)
            {
                var file_info = list.AtIndex(ii);
                MyDebug.DPrint(sprintf("{0}{1}", indent, file_info.ToString()));
                // Recurses into an entry that has children, adding four spaces per level; for
                // example, the children of a top-level entry print with an indent of "    ".
                if (file_info.Count != 0) DumpFileInfo(indent + "    ", file_info.getList);
            }
        }
        /// --------------------------------------------------------
        public static void DumpFileInfo(String indent, MyArrayList<MyFileInfo> list)
        {
            var count = list.Count;
            for (int ii = 0; ii < count; ii++)
            {
                var file_info = list.AtIndex(ii);
                MyDebug.DPrint(sprintf("{0}{1}", indent, file_info.ToString()));
                // Same walk as the linked-list overload, but the top level comes from an array
                // list; child lists still go through getList.
                if (file_info.Count != 0) DumpFileInfo(indent + "    ", file_info.getList);
            }
        }
        ///--------------------------------------------------------------------------------------
        public static bool syncFile(String indent, MyFileInfo loc, MyFileInfo cld, MyLinkedList<MyFileInfo> remove_these_list)
        {

            DateTime cloud_dt;
            cloud_dt = cld.Modified;
            DateTime date_time;
            date_time = loc.Modified;

            if (APP.Debug_fileSync) MyDebug.DPrint(sprintf("{0}loc: {1}", indent, loc.ToString()));
            if (APP.Debug_fileSync) MyDebug.DPrint(sprintf("{0}cld: {1}", indent, cld.ToString()));
            // The caller pairs loc and cld before this call, and the assert checks that pairing.
            MyDebug.DoAssert(cld.ContentsEqual(loc), "verify the matchDirs method ");

            // .. (a) update other aspects of the file

            MyFileInfo new_fi = null;

            // .. fix the fileID if that doesn't match, create a new entry for cld ..
            if (loc.FileID != cld.FileID)
            {
                var fileID = loc.FileID;

                if (APP.Debug_fileSync) MyDebug.DPrint(sprintf("{0}Sync the fileID's to cld's version  : {1}", indent, cld.ToString()));
                if (APP.Debug_fileSync) MyDebug.DPrint(sprintf("{0}Sync the fileID's delete this fileID: {1}", indent, fileID));

                // On an ID mismatch, new_fi keeps the old local ID and loc adopts the cloud ID.
                // The old-ID entry is physically deleted near the end, but only if no earlier
                // return is taken.
                new_fi = loc.createInfoCopy();
                new_fi.FileID = fileID; // .. keep the fileID
                loc.FileID = cld.FileID; // .. change it
            }

            bool deleted = false;
            // Deletion is reconciled only when exactly one side is deleted. If both or neither are
            // deleted, only the date comparison below applies.
            if ((loc.isDeleted && cld.not_Deleted) || (loc.not_Deleted && cld.isDeleted))
            {
                if (APP.Debug_fileSync)
                {
                    if (!loc.not_Deleted) MyDebug.DPrint(sprintf("{0}loc is deleted: {1}  {2}", indent, cld.FileName, loc.FileName));
                    if (!cld.not_Deleted) MyDebug.DPrint(sprintf("{0}cld is deleted: {1}  {2}", indent, cld.FileName, loc.FileName));
                }

                // The later date decides. For example, with equal dates and a deleted cloud entry,
                // the local file is deleted. With a deleted cloud entry and a newer local date,
                // neither branch runs, deleted stays false, and the local file is uploaded below.
                if (date_time <= cloud_dt && cld.isDeleted)
                {
                    DeleteLocalFile(indent, loc);
                    deleted = true;
                }
                else if (date_time >= cloud_dt && loc.isDeleted)
                {
                    String ext;
                    bool valid;
                    valid = xCloud.Delete_Cloud(indent, cld, out ext);
                    // A failed cloud delete returns false before the flags are copied and before
                    // the old-ID copy is removed.
                    if (!valid) return false;
                    deleted = true;
                }
            }

            // Sharing, help flag, editor and user IDs always come from the cloud side, whichever
            // side wins on dates.
            loc.isShared = cld.isShared;
            loc.isHelpFlag = cld.isHelpFlag;
            loc.EditedBy = cld.EditedBy;
            loc.user_ids = cld.user_ids;

            // .. use the deleted status ..
            if (deleted)
            {
                if (APP.Debug_fileSync) MyDebug.DPrint(sprintf("{0}remove from parent list: {1}       '{2}'", indent, loc.FileName, loc.parent?.FileName));
                if (APP.Debug_fileSync) MyDebug.DPrint(sprintf("{0}remove from parent list: {1}       '{2}'", indent, cld.FileName, cld.parent?.FileName));
                // Both entries are queued for the caller to remove from their parent lists. The
                // date-based update below is skipped for them.
                remove_these_list.Add(loc);
                remove_these_list.Add(cld);
            }

            // .. (b) if the two files differ in datetime, then we need to update one with the other

            // .. the dates are not equal, we synced (a) first so that we have fixed fileID changes.
            // .. however, we need to do the dir stuff first before we determine if we need to update the dir content ..
            else if (date_time < cloud_dt)
            {
                if (APP.Debug_fileSync) MyDebug.DPrint(sprintf("{0}use cloud as it's newer: local_dt: {1}    {2}", indent, date_time.ToLocalTime(), loc.ToString()));
                if (APP.Debug_fileSync) MyDebug.DPrint(sprintf("{0}use cloud as it's newer: cloud_dt: {1}    {2}", indent, cloud_dt.ToLocalTime(), cld.ToString()));

                // .. (a) local has a copy, but, the copy is older ..
                // ..     download the copy to replace it

                // .. download and write the copy and make sure they are synced at the end ..

                String ext;
                FS_Attribute attr;
                String xml = xCloud.GetCloudFile(indent, cld, out attr, out ext);

                // .. verify the file from the cloud is valid ..
                FS_Attribute fs_attr;
                String content;
                fs_attr = xCloud.decodeFileAttributes(indent, xml, out content);
                // An empty decode result is treated as a lost connection. The method returns
                // before loc.Modified changes, so the next sync will retry the download.
                if (content == "" || fs_attr == null)
                {
                    String eyeCatcher = MyDebug.DPrint(sprintf("{0}cloud returns nothing, likely disconnected: {1}", indent, cld.FileName));
                    MyDebug.DoAssert(false, eyeCatcher);
                    return false;
                }

                // The local date is set to the cloud date before writing, so both sides end with
                // matching timestamps.
                loc.Modified = cloud_dt;

                if (APP.Debug_fileSync) MyDebug.DPrint(sprintf("{0}xml: {1}", indent, content));

                // .. now we can put the local file with synced dates ..
                PutLocalFile(indent, loc, content, loc.Modified);
            }

            else if (date_time > cloud_dt)
            {
                if (APP.Debug_fileSync) MyDebug.DPrint(sprintf("{0}use local as it's newer: local_dt: {1}    {2}", indent, date_time.ToLocalTime(), loc.ToString()));
                if (APP.Debug_fileSync) MyDebug.DPrint(sprintf("{0}use local as it's newer: cloud_dt: {1}    {2}", indent, cloud_dt.ToLocalTime(), cld.ToString()));

                // .. local needs to go overwrite the cld copy ..
                cld.Modified = date_time;

                String file_xml = GetLocalFile(indent, loc);

                // .. ok first we parse to get the .content ..

                if (file_xml != "")
                {
                    FS_Attribute file_info;
                    String content;

                    // The stored local file is a wrapper that must decode into attributes and
                    // content; a failed decode stops the sync with false.
                    file_info = xCloud.decodeFileAttributes(indent, file_xml, out content);
                    if (file_info == null || !APP.isValid(content))
                    {
                        MyDebug.DPrint_eyeCatcher(sprintf("{0} invalid file_xml: '{1}'", indent, file_xml));
                        return false;
                    }

                    bool contents_okay = true, valid = true;

                    String errs;
                    valid = xCloud.PutCloudFile(indent, cld, content, out errs, valid);
                    if (!valid)
                    {
                        String eyeCatcher = MyDebug.DPrint(sprintf("{0}cloud returns nothing, check if local-only: {1}  {2}", indent, cld.FileName, errs));

                        // "File_not_found" means the entry was local-only. The cloud entry is
                        // created and, for a file, the content is sent again; any other error
                        // fails.
                        if (errs.Contains("File_not_found"))
                        {
                            valid = xCloud.CreateCloudFileOrDir(indent, cld, out errs);
                            if (!cld.isDirectory)
                            {
                                MyForms.MyErrorMsgs msgs;
                                contents_okay = xCloud.PutCloudFile(indent, cld, content, out msgs, false);
                                if (!contents_okay)
                                {
                                    errs = msgs.myMsgs.First();
                                    MyDebug.DoAssert(false, errs);
                                }
                            }
                        }
                        else
                        {
                            contents_okay = false;
                            MyDebug.DoAssert(false, eyeCatcher);
                        }
                        // Every failed first upload leaves here, so the old-ID copy is not deleted
                        // on this path. A successful upload falls through instead.
                        return contents_okay;
                    }
                }
            }
            else
            {
                if (APP.Debug_fileSync) MyDebug.DPrint(sprintf("{0}Already matched, no need to update anything: {1}  {2}", indent, cld.FileName, date_time.ToLocalTime()));
            }

            // .. we delete the new_fi now because we only need to out-of-loc it ather we create a new dlist that is computed locally
            if (new_fi != null)
            {
                bool recurse = true;
                // The delete is recursive, so it also removes anything beneath the old-ID entry.
                phys_DeleteFile(indent, new_fi, recurse);
            }

            return true;
        }
        ///--------------------------------------------------------------------------------------
        public static bool syncDir(String indent, MyFileInfo loc, MyFileInfo cld)
        {
            // Nothing below sets this to false; failures return false directly, so reaching the
            // end always yields true.
            bool contents_okay = true;

            DateTime cloud_dt;
            cloud_dt = cld.Modified;

            DateTime date_time;
            date_time = loc.Modified;

            MyDebug.DoAssert(cld.ContentsEqual(loc), "verify the matchDirs method ");

            // .. (a) update other aspects of the file
            MyFileInfo new_fi = null;
            // .. fix the fileID if that doesn't match, create a new entry for cld ..

            if (loc.isDeleted || cld.isDeleted)
            {
                // Deletion is carried across only when the IDs already match. With differing IDs
                // and a deletion, the ID realignment below is also skipped.
                if (loc.FileID == cld.FileID)
                {
                    if (cld.isDeleted)
                    {
                        // A deleted cloud directory makes loc itself the entry to delete, so it is
                        // physically removed with its contents at the end, after any date update
                        // below.
                        new_fi = loc;
                    }
                    else if (loc.isDeleted)
                    {
                        bool valid;
                        String xml_str;
                        // A locally deleted directory is deleted on the cloud, and a failure stops
                        // the sync.
                        valid = xCloud.Delete_Cloud(indent, loc, out xml_str);
                        if (!valid)
                        {
                            String eyeCatcher = MyDebug.DPrint(sprintf("{0}cloud returns nothing, likely disconnected: {1}   {2}", indent, loc.FileName, xml_str));
                            MyDebug.DoAssert(false, eyeCatcher);
                            return false;
                        }
                    }
                }
            }
            else if (loc.FileID != cld.FileID)
            {
                var fileID = loc.FileID;

                if (APP.Debug_fileSync) MyDebug.DPrint(sprintf("{0}Sync the fileID's to cld's version  : {1}", indent, cld.ToString()));
                if (APP.Debug_fileSync) MyDebug.DPrint(sprintf("{0}Sync the fileID's delete this fileID: {1}", indent, fileID));

                // Same ID realignment as in syncFile: the copy keeps the old local ID and is
                // removed at the end.
                new_fi = loc.createInfoCopy();
                new_fi.FileID = fileID; // .. keep the fileID
                loc.FileID = cld.FileID; // .. change it
            }

            // .. (b) if the two files differ in datetime, then we need to update one with the other
            if (date_time < cloud_dt)
            {
                // .. the dates are not equal, we synced (a) first so that we have fixed fileID changes ..
                // .. however, we need to do the dir stuff first before we determine if we need to update the dir content ..
                if (APP.Debug_fileSync) MyDebug.DPrint(sprintf("{0}use cloud as it's newer: local_dt: {1}    {2}", indent, date_time.ToLocalTime(), loc.ToString()));
                if (APP.Debug_fileSync) MyDebug.DPrint(sprintf("{0}use cloud as it's newer: cloud_dt: {1}    {2}", indent, cloud_dt.ToLocalTime(), cld.ToString()));

                // .. in local add the newest date to local
                loc.Modified = cloud_dt;

                // A directory carries no content, so only its newer date is written locally.
                PutLocalFile(indent, loc, "", loc.Modified);
            }

            else if (date_time > cloud_dt)
            {
                if (APP.Debug_fileSync) MyDebug.DPrint(sprintf("{0}use local as it's newer: local_dt: {1}    {2}", indent, date_time.ToLocalTime(), loc.ToString()));
                if (APP.Debug_fileSync) MyDebug.DPrint(sprintf("{0}use local as it's newer: cloud_dt: {1}    {2}", indent, cloud_dt.ToLocalTime(), cld.ToString()));

                // .. go update the cloud with it's new date 
                // .. local needs to go overwrite the cld copy ..
                cld.Modified = date_time;

                bool valid;
                // Only the directory's date is pushed to the cloud; its children are not sent
                // here.
                valid = xCloud.PutCloudDir(indent, cld);
                if (!valid)
                {
                    String eyeCatcher = MyDebug.DPrint(sprintf("{0}cloud returns nothing, likely disconnected: {1}", indent, cld.FileName));
                    MyDebug.DoAssert(false, eyeCatcher);
                    return false;
                }
            }
            else
            {
                if (APP.Debug_fileSync) MyDebug.DPrint(sprintf("{0}Already matched, no need to update anything: {1}  {2}", indent, cld.FileName, date_time.ToLocalTime()));
            }

            // .. we delete the new_fi now because we only need to out-of-loc it ather we create a new dlist that is computed locally
            if (new_fi != null)
            {
                bool recurse = true;
                // Reached only when no earlier return was taken, which removes either the old-ID
                // copy or the cloud-deleted directory.
                phys_DeleteFile(indent, new_fi, recurse);
            }

            return contents_okay;
        }
        ///-------------------------------------------------------------------------------------------------------------
        public static void verifyOnList_recur(String indent, MyLinkedList<MyFileInfo> theFileList, MyFileInfo forDir, ref bool found)
        {
            // The method only ever sets found to true, so the caller must clear it before the
            // first call.
            if (theFileList != null && theFileList.Count > 0)
            {
                MyDebug.DPrint(sprintf("{0}", indent));

                // Iterates over an array copy of the list rather than over the list itself.
                var all_LocalInfo = theFileList.ToArray();
                foreach (MyFileInfo test_info in all_LocalInfo)
                {
                    MyDebug.DPrint(sprintf("{0}{1}::{2}   vs.   {3}:{4}", indent, test_info.GetHashCode(), test_info.getFullPath(), forDir.GetHashCode(), forDir.getFullPath()));

                    // Matches by MyFileInfo.Equals, and every comparison is printed with hash
                    // codes and full paths.
                    if (test_info.Equals(forDir))
                    {
                        MyDebug.DPrint(sprintf("{0}found {1}", indent, test_info.getFullPath()));
                        found = true;
                        break;
                    }
                    // A depth-first search: it descends into each directory before moving to the
                    // next sibling, and breaks out at each level as soon as found becomes true.
                    if (test_info.isDirectory) verifyOnList_recur(indent + "    ", test_info.getList, forDir, ref found);
                    if (found) break;
                }
            }
        }
        ///===========================================================================
    }// MyFileSystem
    ///===========================================================================





    ///===========================================================================
    ///
    public class FontDef
    {
        /// <summary>
        /// Used to name the owner in debug output and copied by the copy constructor; nothing else
        /// in this class reads it.
        /// </summary>
        public MyBase _myBase ;

        private eFontType ___fontType ;
        private int ___fontSize;

        /// <summary>
        /// Sets values through the properties, so the size setter's change log applies. The backing
        /// size starts at 0, so a size of 0 is not logged.
        /// </summary>
        public FontDef(int size, eFontType type = eFontType.Default, MyBase node = null)
        {
            _myBase = node; 

            fontType = type;
            fontSize = size;

            if (APP.Debug_ShowFontSize) MyDebug.DPrint_whereFrom(sprintf("{0}  set fontScaler:  {1}   hash: {2}", Dynamics.NamedPtr(_myBase), fontSize, this.GetHashCode()));

        }
        /// <summary>
        /// Copies the owner reference, type and size; both instances then share the same _myBase.
        /// </summary>
        public FontDef(FontDef fd)
        {
            _myBase = fd._myBase;
            fontType = fd.fontType;
            fontSize = fd.___fontSize;

            if (APP.Debug_ShowFontSize) MyDebug.DPrint_whereFrom(sprintf("{0}  set fontScaler:  new {1}   hash: {2}", Dynamics.NamedPtr(_myBase), fontSize, this.GetHashCode()));
        }

        ///============================================================================
        public eFontType fontType { get { return ___fontType; } set { ___fontType = value; } }
        /// <summary>
        /// The two nested ifs without braces only guard the debug print. The assignment runs on
        /// every set, whether or not the value changed.
        /// </summary>
        public int fontSize { get => ___fontSize; set { if (___fontSize != value)  if (APP.Debug_ShowFontSize) MyDebug.DPrint_whereFrom(sprintf("{0}  set fontSize:  old '{1}'       new '{2}'", Dynamics.NamedPtr(_myBase),  ___fontSize, value));   ___fontSize = value; } }

        ///============================================================================
        public String ToString() { return sprintf("{0} {1} {2}     hash: {3}", fontSize, fontType, FontMgr.GetFont_Name(fontType), this.GetHashCode()); }
        ///============================================================================
    }

}
