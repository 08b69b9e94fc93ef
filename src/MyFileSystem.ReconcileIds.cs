/*
 * Reconciles a local file entry with its cloud counterpart, in two routines: one for entries whose
 * names match but whose IDs differ, and one for entries whose IDs match but whose names differ.
 * Each routine acts only when both entries have a non-empty parent_DirID. It then branches on the
 * isDeleted/not_Deleted flags of the pair and, inside each branch, on whether the local Modified
 * time is strictly earlier than the cloud one. The winning side is pushed to the other through
 * xCloud calls, the local delete, undelete and rename helpers, and direct edits of the parents'
 * fi_list collections. Cloud call results gate the content upload and are otherwise checked only
 * through MyDebug.DoAssert, and tracing prints only when APP.Debug_fileSync is set.
 */
#pragma warning disable IDE1006 // Naming Styles
using DebugStuff;
using static FenvaTra.MyForms;
using System;
using System.Collections.Generic;
using System.Diagnostics.Eventing.Reader;
using System.Linq;
using System.Windows.Forms;
using TMA_Cloud;
namespace FenvaTra
{
    public static partial class MyFileSystem
    {
        #region Reconcile changes to the       
		/// <summary>
		/// Handles a local entry loc and a cloud entry cld that share a name but carry different
		/// FileIDs. Both deleted removes both; both live replaces the older side with a copy of the
		/// newer one; mixed flags either delete the live side or restore or recreate it, depending
		/// on which Modified time is later. When either parent_DirID is empty, the method only
		/// logs.
		/// </summary>
		private static void sync_NamesMatch_IDsDont(string indent, MyFileInfo loc, MyFileInfo cld)
        {
            // ****************************************************
            // * The file exists at both ends, but with different IDs
            // * loc delete, delete the cld       -- the cld should be deleted
            // * loc no-delete, cld delete        -- undelete the loc     
            // * loc no-delete, cld no-delete     --error, both exist,but with IDs          
            // ****************************************************
            DateTime locModified = loc.Modified;
            // Both times are read once here and every branch compares these copies. Only a strict
            // less-than picks the cloud, so equal times go to the local side: loc 10:00 and cld
            // 10:05 picks the cloud, but 10:05 on both sides picks local.
            DateTime cldModified = cld.Modified;

            // **
            if (loc.parent_DirID != Guid.Empty && cld.parent_DirID != Guid.Empty)
            {
                // **
                if (loc.isDeleted && cld.isDeleted)
                {
                    // *******************************************************
                    // * Both are deleted, remove them, done ...                
                    // *******************************************************
                    if (APP.Debug_fileSync) MyDebug.DPrint(Global.sprintf(
                        "{0}both are deleted, remove them from the dir struct lists,  loc: {1}",
                        indent, loc.FileName), false);
                    // Both-deleted case: the cloud entry leaves the in-memory tree and the local
                    // one is removed with phys_DeleteFile, not myFS_DeleteFile as in the other
                    // branches.
                    if (APP.Debug_fileSync) MyDebug.DPrint(Global.sprintf(
                        "{0}both are deleted, remove them from the dir struct lists,  cld: {1}",
                        indent, cld.FileName), false);

                    // The null-conditional operators make the removal a no-op when cld has no
                    // parent or the parent has no list, instead of throwing.
                    cld.parent?.fi_list?.Remove(cld);

                    // Passed as the third argument of phys_DeleteFile; the other branches pass
                    // false to myFS_DeleteFile.
                    bool RecursiveOff = true;
                    phys_DeleteFile(indent, loc, RecursiveOff);
                }

                // **
                else if (loc.not_Deleted && cld.not_Deleted)
                {
                    // **
                    if (locModified < cldModified)
                    {
                        // *******************************************************
                        // * in the cloud is newer, remove it from the local list, replace it with the one from the cloud
                        // * set the thing on the loc list as deleted, do the matchup in a diffeent way
                        // *******************************************************
                        if (APP.Debug_fileSync) MyDebug.DPrint(Global.sprintf(
                            "{0}cloud is newer, loc:  {1}", indent, loc));
                        // Both live and the cloud is strictly newer: the local entry is replaced
                        // by one built from cld, which takes the cloud's FileID.
                        if (APP.Debug_fileSync) MyDebug.DPrint(Global.sprintf(
                            "{0}cloud is newer, cld:  {1}", indent, cld.ToString()));

                        // **
                        if (APP.Debug_fileSync) MyDebug.DPrint(Global.sprintf(
                            "{0}cloud replace FI:: on the loc list with the one from the cloud,  ", indent));
                        // Tracing only; the replacement happens in the next three steps, in this
                        // order.
                        if (APP.Debug_fileSync) MyDebug.DPrint(Global.sprintf(
                            "{0}cloud replace FI:: mark the original one on the loc-list as deleted {1}",
                            indent, loc.FileName));

                        // Runs before sync_MissingLoc so the old local entry is dealt with before
                        // its replacement, new_fi, is built from cld and returned through the out
                        // parameter.
                        myFS_DeleteFile(indent, loc, false);
                        // *******************************************************
                        // * Create the version of the file to move to the cld
                        // * Create it on the right side
                        // *******************************************************                         
                        sync_MissingLoc(indent, cld, out MyFileInfo new_fi);

                        // **
                        if (loc.parent.fi_list.Contains(new_fi, MyFileInfo.CompareFileID))
                        {
                            // *****************************************
                            // * remove the item if already there, it will be put there
                            // *****************************************
                            var eachFile = new MyForEach<MyFileInfo>(loc.parent.fi_list.ToArray());
                            // The walk runs over a ToArray snapshot, so removing from fi_list
                            // inside the loop does not disturb the items being visited.
                            while (eachFile.inRange)
                            {
                                // Matches on FileID alone, the same key the Contains check used
                                // through MyFileInfo.CompareFileID.
                                if (eachFile.current.FileID == new_fi.FileID)
                                {
                                    // Example: with entries id1 and id2 in the list and new_fi
                                    // carrying id2, the id2 entry is dropped and id1 stays.
                                    if (APP.Debug_fileSync) MyDebug.DPrint(Global.sprintf(
                                        "{0} remove duplicate to put on new: {1}", indent, eachFile.current.ToString()));
                                    // Clears the way so the AddSortByString call below leaves one
                                    // entry with this ID instead of two.
                                    loc.parent.fi_list.Remove(eachFile.current);
                                    // Only the first match is removed, so at most one entry leaves
                                    // the list per call.
                                    break;
                                }
                                // Advances the cursor; without it inRange would stay true on the
                                // same item.
                                eachFile.next();
                            }
                        }

                        // **
                        if (APP.Debug_fileSync) MyDebug.DPrint(Global.sprintf(
                            "{0} add to the base list dir, new_fi: {1}", indent, new_fi.ToString()));
                        // * Create it on the right side, don't save yet, wait to receivet the name change to put it in the right place       
                        loc.parent.AddSortByString(indent, new_fi);

                    }
                    else
                    {
                        // *******************************************************
                        // * in the local is newer, replace in the cloud
                        // * set the thing on the cld list as deleted
                        // *******************************************************
                        if (APP.Debug_fileSync) MyDebug.DPrint(Global.sprintf(
                            "{0}loc is newer, loc:  {1}", indent, loc));
                        // Both live and local is newer or equal in time: the cloud entry is
                        // deleted and recreated under the local FileID.
                        if (APP.Debug_fileSync) MyDebug.DPrint(Global.sprintf(
                            "{0}loc is newer, cld:  {1}", indent, cld.ToString()));

                        // **
                        if (APP.Debug_fileSync) MyDebug.DPrint(Global.sprintf(
                            "{0}loc replace FI on the cld with the one from loc, loc: {1}", indent, loc.FileName));
                        // The order that follows is: drop cld from its list, delete it on the
                        // server, create the new cloud record, upload content, then add the record
                        // to the tree.
                        if (APP.Debug_fileSync) MyDebug.DPrint(Global.sprintf(
                            "{0}loc replace FI on the cld with the one from loc, cld: {1}", indent, cld.FileName));

                        // The stale cloud entry leaves the in-memory list before the server call,
                        // so it is gone locally whatever Delete_Cloud returns.
                        cld.parent.fi_list.Remove(cld);
                        // TF is reused below for the create call; responseResult carries the
                        // server text for the assertion.
                        bool TF = xCloud.Delete_Cloud(indent, cld, out string responseResult);
                        // A failed delete is only asserted on and the flow continues to the create
                        // step.
                        MyDebug.DoAssert(TF, Global.sprintf("Remove for production:  {0} {1}", responseResult, cld.FileName));

                        // **
                        var new_fi = MyFileInfo.createInfoForFile(
                            loc.Owner, loc.Owner_id, cld.myGroup, loc.FileName, loc.FileID, cld.parent,
                            false, cld.isShared, eFileLoc.cloud_my, eFSPermission.read_write,
                            loc.FileType, DateTime.MinValue, null, "");
                        // new_fi takes loc's name, owner and FileID but sits under cld.parent with
                        // cld's group and shared flag, so the new cloud record carries the local
                        // ID. The directory flag is copied from loc after creation.
                        new_fi.isDirectory = loc.isDirectory;
                        // The help flag comes from the cloud entry being replaced, not from loc.
                        new_fi.isHelpFlag = cld.isHelpFlag;

                        // **
                        TF = xCloud.CreateCloudFileOrDir(indent, new_fi, out string res);
                        // Content is uploaded only when the cloud record was created; otherwise
                        // new_fi is still added to the tree below.
                        if (TF)
                        {
                            // The local content is looked up for new_fi, which has loc's name and
                            // ID.
                            var localCopy = GetLocalFile(indent, new_fi);
                            // When APP.isValid rejects the local copy, the upload is skipped and
                            // the new record is left without content.
                            if (APP.isValid(localCopy))
                            {
                                // Upload failure is not retried; the entry is still added to its
                                // parent below.
                                if (!xCloud.PutCloudFile(indent, new_fi, localCopy, out MyErrorMsgs error_msgs, false))
                                {
                                    // This error trace prints whether or not APP.Debug_fileSync is
                                    // set.
                                    MyDebug.DPrint(Global.sprintf(
                                        "{0}PutCloudFile failed to send the content:  {1}", indent, error_msgs));
                                    for (int i = 0; i < 10; i++)
                                    {
                                        MyDebug.DPrint(Global.sprintf(
                                            "{0}PutCloudFile failed to send the content:  {1}", indent, new_fi.ToString()));
                                    }
                                }
                            }
                        }
                        // Asserts on the create result; res is the create response, reported with
                        // the old cloud name.
                        MyDebug.DoAssert(TF, Global.sprintf("Remove for production:  {0} {1}", res, cld.FileName));

                        // **
                        new_fi.parent.AddSortByName(indent, new_fi);
                    }
                }

                // **
                else if (loc.not_Deleted && cld.isDeleted)
                {
                    // **
                    if (locModified < cldModified)
                    {
                        // *******************************************************
                        // * cloud is newer, delete the loc item
                        // *******************************************************
                        if (APP.Debug_fileSync) MyDebug.DPrint(Global.sprintf(
                            "{0}cloud is newer, delete the local file,   loc:  {1}", indent, loc.ToString()));
                        // Local live, cloud deleted and strictly newer: the deletion wins, so only
                        // the local entry is deleted.
                        if (APP.Debug_fileSync) MyDebug.DPrint(Global.sprintf(
                            "{0}cloud is newer, delete the local file,   cld:  {1}", indent, cld.ToString()));

                        // Only loc is touched here; the deleted cld entry stays in its parent's
                        // list.
                        myFS_DeleteFile(indent, loc, false);
                    }
                    else
                    {
                        // ************************************************                        
                        // * loc is newer, create a new cloud file that matches the local copy
                        // ************************************************   
                        if (APP.Debug_fileSync) MyDebug.DPrint(Global.sprintf(
                            "{0}local is newer, create new cloud file that matches the local copy,   loc:  {1}", indent, loc.ToString()));
                        // Local live and newer or equal, cloud deleted: a fresh cloud record is
                        // created from the local entry, and the deleted cld record is left as it
                        // is.
                        if (APP.Debug_fileSync) MyDebug.DPrint(Global.sprintf(
                            "{0}local is newer, create new cloud file that matches the local copy,   cld:  {1}", indent, cld.ToString()));

                        // **
                        var new_fi = MyFileInfo.createInfoForFile(
                            loc.Owner, loc.Owner_id, cld.myGroup, loc.FileName, loc.FileID, cld.parent,
                            false, cld.isShared, eFileLoc.cloud_my, eFSPermission.read_write,
                            loc.FileType, DateTime.MinValue, null, "");
                        // The record is built the same way as in the both-live branch, with loc's
                        // name and FileID under cld.parent.
                        new_fi.isDirectory = loc.isDirectory;
                        // The help flag is carried over from the deleted cloud entry.
                        new_fi.isHelpFlag = cld.isHelpFlag;

                        // TF gates the upload of content below.
                        bool TF = xCloud.CreateCloudFileOrDir(indent, new_fi, out string responseResult);
                        // When creation fails, no content is sent, but new_fi is still added to
                        // its parent below.
                        if (TF)
                        {
                            // Reads the local copy for the new record, which carries loc's name
                            // and ID.
                            var localCopy = GetLocalFile(indent, new_fi);
                            // An invalid local copy skips the upload silently.
                            if (APP.isValid(localCopy))
                            {
                                // A failed upload is logged and not retried.
                                if (!xCloud.PutCloudFile(indent, new_fi, localCopy, out MyErrorMsgs error_msgs, false))
                                {
                                    // This print ignores APP.Debug_fileSync, so upload failures
                                    // always show in the debug output.
                                    MyDebug.DPrint(Global.sprintf(
                                        "{0}PutCloudFile failed to send the content:  {1}", indent, error_msgs));
                                    for (int i = 0; i < 10; i++)
                                    {
                                        MyDebug.DPrint(Global.sprintf(
                                            "{0}PutCloudFile failed to send the content:  {1}", indent, new_fi.ToString()));
                                    }
                                }
                            }

                        }
                        // Unlike the both-live branch, this assertion reports new_fi's name, which
                        // is loc's name.
                        MyDebug.DoAssert(TF, Global.sprintf("Remove for production:  {0} {1}", responseResult, new_fi.FileName));

                        // **
                        new_fi.parent.AddSortByName(indent, new_fi);
                    }
                }

                // **
                else if (loc.isDeleted && cld.not_Deleted)
                {
                    // **
                    if (locModified < cldModified)
                    {
                        // *******************************************************
                        // * cloud is newer, undelete the loc     
                        // *******************************************************
                        if (APP.Debug_fileSync) MyDebug.DPrint(Global.sprintf(
                            "{0}cloud is newer, un-delete the local file,   loc:  {1}", indent, loc.ToString()));
                        // Local deleted, cloud live and strictly newer: the local entry is
                        // restored instead of deleted.
                        if (APP.Debug_fileSync) MyDebug.DPrint(Global.sprintf(
                            "{0}cloud is newer, un-delete the local file,   cld:  {1}", indent, cld.ToString()));

                        // Only loc is changed; cld and its list are left as they are.
                        myFS_MarkUndeleted_recur(indent, loc);
                    }
                    else
                    {
                        // *******************************************************
                        // * loc is newer, delete the cloud item
                        // *******************************************************
                        if (APP.Debug_fileSync) MyDebug.DPrint(Global.sprintf(
                            "{0}local is newer, delete the cloud file that matches the local copy,   loc:  {1}", indent, loc.ToString()));
                        // Local deleted and newer or equal, cloud live: the deletion wins on both
                        // sides.
                        if (APP.Debug_fileSync) MyDebug.DPrint(Global.sprintf(
                            "{0}local is newer, delete the cloud file that matches the local copy,   cld:  {1}", indent, cld.ToString()));

                        // **
                        cld.parent?.fi_list?.Remove(cld);

                        // The server delete follows the list removal, so the in-memory tree drops
                        // cld even if this call fails.
                        bool TF = xCloud.Delete_Cloud(indent, cld, out string responseResult);
                        // A failed delete is only asserted on, and the local delete still runs.
                        MyDebug.DoAssert(TF, Global.sprintf("Remove for production:  {0} {1}", responseResult, cld.FileName));

                        // Runs even though loc is already flagged deleted, so the local side goes
                        // through myFS_DeleteFile like the other delete paths.
                        myFS_DeleteFile(indent, loc, false);
                    }

                }
            }
            else
            {
                // Parentless pair: nothing is changed, and the pair is logged only when
                // APP.Debug_fileSync is set.
                if (APP.Debug_fileSync) MyDebug.DPrint(Global.sprintf(
                    "{0}file has no parent: loc: {1}", indent, loc.ToString()));
                // With the flag off, this case leaves no trace at all.
                if (APP.Debug_fileSync) MyDebug.DPrint(Global.sprintf(
                    "{0}file has no parent: cld: {1}", indent, cld.ToString()));
            }
        }

        /// <summary>
        /// Handles a pair with the same FileID but different names. Both deleted removes both; both
        /// live renames the older side to the newer side's name; mixed flags restore or delete by
        /// the later Modified time, renaming where a side is restored. Contents are not compared
        /// here.
        /// </summary>
        private static void sync_IDsMatch_NamesDont(string indent, MyFileInfo loc, MyFileInfo cld)
        {
            // ********************************************************
            // * The ID match but names dont - rename conflict
            //  --  loc: loc.Modified   cld: cldModified,  modified: locModified
            // * There is no other info to use,  rename based off Modified
            // * loc delete, cld delete         -- weird case,  IDs match
            // * loc no-delete, cld delete      -- undelete just in time, local name will be fine with the id match
            // * loc no-delete, cld no-delete   -- get names and contents matching (outside this subroutine)
            // ********************************************************

            var locModified = loc.Modified;
            // As in the other routine, equal times count as local newer because only strict
            // less-than picks the cloud.
            var cldModified = cld.Modified;

            // **
            if (loc.parent_DirID != Guid.Empty && cld.parent_DirID != Guid.Empty)
            {
                // Both entries are traced once on entry, before any branch changes them.
                if (APP.Debug_fileSync) MyDebug.DPrint(Global.sprintf(
                    "{0}loc: {1}", indent, loc.ToString()));
                // Printing cld here shows its name before the cloud rename branches overwrite
                // cld.FileName.
                if (APP.Debug_fileSync) MyDebug.DPrint(Global.sprintf(
                    "{0}cld: {1}", indent, cld.ToString()));

                // **
                if (loc.isDeleted && cld.isDeleted)
                {
                    // Both-deleted case, identical IDs.
                    if (APP.Debug_fileSync) MyDebug.DPrint(Global.sprintf(
                        "{0}both are deleted, remove them from the dir struct lists,  loc: {1}", indent, loc.FileName));
                    // Tracing only; the next two lines do the removal.
                    if (APP.Debug_fileSync) MyDebug.DPrint(Global.sprintf(
                        "{0}both are deleted, remove them from the dir struct lists,  cld: {1}", indent, cld.FileName));

                    // The null-conditional removal is a no-op when cld has no parent or list.
                    cld.parent?.fi_list?.Remove(cld);
                    // Uses myFS_DeleteFile with false, not phys_DeleteFile as the name-match
                    // routine does for the same case.
                    myFS_DeleteFile(indent, loc, false);
                }

                // *******************************************************
                // * Both are not deleted,  get the dirs, the contents nad the name OR just a rename that will get fixed later
                // *******************************************************
                else if (loc.not_Deleted && cld.not_Deleted)
                {
                    // Both live: only the name is reconciled here.
                    if (APP.Debug_fileSync) MyDebug.DPrint(Global.sprintf(
                        "{0}case of a rename: get the contents and name of the latest copy", indent));
                    // The newer side's name is kept and the other side is renamed to it.
                    if (APP.Debug_fileSync) MyDebug.DPrint(Global.sprintf(
                        "{0}case of a rename: change the name from here in either the cloud or local depending on latest", indent));

                    // ********************************************************************
                    // * the contents are gotten in the SyncFiles_recur method
                    // ********************************************************************
                    if (APP.Debug_fileSync) MyDebug.DPrint(Global.sprintf(
                        "{0}case of a rename: get the contents in the SyncFiles_recur method", indent));

                    // ******************************************************
                    // * location is the latest name gets to stay, rename the local  
                    // ******************************************************
                    if (locModified < cldModified)
                    {
                        // Example: loc "a.txt" at 09:00 and cld "b.txt" at 09:30 renames the local
                        // entry to "b.txt".
                        if (APP.Debug_fileSync) MyDebug.DPrint(Global.sprintf(
                            "{0}cloud is newer, rename the local:  from {1}  to  {2}", indent, loc.FileName, cld.FileName));

                        // Only the local side changes; the cloud already has the kept name.
                        RenameLocalFile(indent, loc, cld.FileName);
                    }
                    else
                    {
                        // Local newer or equal: the cloud takes the local name.
                        if (APP.Debug_fileSync) MyDebug.DPrint(Global.sprintf(
                            "{0}local is newer, rename the cloud:  from {1}  to  {2}", indent, cld.FileName, loc.FileName));

                        // ******************************************************
                        // * cloud name is the latest name gets to stay, rename the cloud
                        // ******************************************************
                        cld.FileName = loc.FileName;
                        // cld.FileName is set before the call so RenameCloudFile sees the new
                        // name. The in-memory name stays changed even if the call fails.
                        bool TF = xCloud.RenameCloudFile(indent, cld, out string result);
                        // A failed rename is only asserted on.
                        MyDebug.DoAssert(TF, Global.sprintf("Remove for production:  {0} {1}", result, cld.FileName));
                    }
                }

                // **
                else if (cld.isDeleted)
                {
                    // **
                    if (locModified < cldModified)
                    {
                        // Reached when cld is deleted and neither earlier test matched; the cloud
                        // deletion is newer, so the local entry is deleted.
                        if (APP.Debug_fileSync) MyDebug.DPrint(Global.sprintf(
                            "{0}cloud is newer and deleted, delete the local file,    loc: {1}", indent, loc.FileName));
                        // Tracing only.
                        if (APP.Debug_fileSync) MyDebug.DPrint(Global.sprintf(
                            "{0}cloud is newer and deleted, delete the local file,    cld: {1}", indent, cld.FileName));

                        // The local delete runs before cld leaves the tree.
                        myFS_DeleteFile(indent, loc, false);

                        // *******************************************************
                        // * although the conditions for removing from the list were used,
                        // * the check to rename or not used the id's to match files,
                        // * but they may not be the same file,  so remove
                        // *******************************************************
                        if (APP.Debug_fileSync) MyDebug.DPrint(Global.sprintf(
                            "{0}cloud is newer and deleted, Remove the cld from dirs: loc: {1}", indent, loc.FileName));
                        // Tracing for the list removal that follows.
                        if (APP.Debug_fileSync) MyDebug.DPrint(Global.sprintf(
                            "{0}cloud is newer and deleted, Remove the cld from dirs: cld: {1}", indent, cld.FileName));
                        // Removes the cloud entry from its parent's list once the local entry has
                        // been deleted.
                        cld.parent?.fi_list?.Remove(cld);
                    }
                    else
                    {
                        // Local newer or equal while the cloud is deleted: the cloud entry is
                        // undeleted first, then renamed.
                        if (APP.Debug_fileSync) MyDebug.DPrint(Global.sprintf(
                            "{0}local is newer, undelete the cloud file, loc: {1}", indent, loc.FileName));
                        // Tracing only.
                        if (APP.Debug_fileSync) MyDebug.DPrint(Global.sprintf(
                            "{0}local is newer, undelete the cloud file, cld: {1}", indent, cld.FileName));

                        //Undelete in the cloud, rename       
                        bool TF = xCloud.Undelete_Cloud(indent, cld, out string result);
                        // The undelete result is only asserted on; the rename still runs.
                        MyDebug.DoAssert(TF, Global.sprintf("Remove for production:  {0} {1}", result, cld.FileName));

                        // After the undelete, the cloud entry takes the local name.
                        if (APP.Debug_fileSync) MyDebug.DPrint(Global.sprintf(
                            "{0}local is newer, rename   the cloud file, loc: {1}", indent, loc.FileName));
                        // Tracing only.
                        if (APP.Debug_fileSync) MyDebug.DPrint(Global.sprintf(
                            "{0}local is newer, rename   the cloud file, cld: {1}", indent, cld.FileName));

                        // The name is set on cld before the call so the server receives the local
                        // name.
                        cld.FileName = loc.FileName;
                        // result is overwritten with the rename response.
                        TF = xCloud.RenameCloudFile(indent, cld, out result);
                        // Asserts the rename alone; an earlier undelete failure is reported only
                        // by the assertion above.
                        MyDebug.DoAssert(TF, Global.sprintf("Remove for production:  {0} {1}", result, cld.FileName));
                    }
                }

                // *******************************************************
                // * the case where both are not deleted (above) has been covered
                // *******************************************************
                else
                {
                    // ********************************************************************
                    // * the loc is deleted cases have been gone through, so jus the cld
                    // ********************************************************************
                    if (locModified < cldModified)
                    {
                        // Reached when cld is not deleted and neither earlier test matched; a
                        // strictly newer cloud restores and renames the local entry.
                        if (APP.Debug_fileSync) MyDebug.DPrint(Global.sprintf(
                            "{0}cloud is newer and not-deleted, un-delete the loc file,  loc: {1}", indent, loc.FileName));
                        // Tracing only.
                        if (APP.Debug_fileSync) MyDebug.DPrint(Global.sprintf(
                            "{0}cloud is newer and not-deleted, un-delete the loc file,  cld: {1}", indent, cld.FileName));

                        // Undelete comes first so the rename below applies to the restored entry.
                        myFS_MarkUndeleted_recur(indent, loc);

                        // Tracing for the rename step.
                        if (APP.Debug_fileSync) MyDebug.DPrint(Global.sprintf(
                            "{0}cloud is newer and not-deleted,    Rename the loc file,  loc: {1}", indent, loc.FileName));
                        // Tracing only.
                        if (APP.Debug_fileSync) MyDebug.DPrint(Global.sprintf(
                            "{0}cloud is newer and not-deleted,    Rename the loc file,  cld: {1}", indent, cld.FileName));

                        // Gives the restored local entry the cloud's name.
                        RenameLocalFile(indent, loc, cld.FileName);
                    }
                    else
                    {
                        // Local newer or equal while the cloud is live: the cloud entry is deleted
                        // and loc is left as it is.
                        if (APP.Debug_fileSync) MyDebug.DPrint(Global.sprintf(
                            "{0}local is newer, delete the cloud file, loc: {1}", indent, loc.FileName));
                        // Tracing only.
                        if (APP.Debug_fileSync) MyDebug.DPrint(Global.sprintf(
                            "{0}local is newer, delete the cloud file, cld: {1}", indent, cld.FileName));

                        // The list removal precedes the server call, so the tree drops cld even if
                        // the delete fails.
                        cld.parent?.fi_list?.Remove(cld);
                        // result carries the server response for the assertion below.
                        bool TF = xCloud.Delete_Cloud(indent, cld, out string result);
                        // A failed delete is only asserted on.
                        MyDebug.DoAssert(TF, Global.sprintf("Remove for production:  {0} {1}", result, cld.FileName));
                    }
                }
            }
            else
            {
                // Parentless pair: no change is made, and it is logged only when
                // APP.Debug_fileSync is set.
                if (APP.Debug_fileSync) MyDebug.DPrint(Global.sprintf(
                    "{0}file has no parent: loc: {1}", indent, loc.ToString()));
                // With the flag off, a skipped pair leaves no record.
                if (APP.Debug_fileSync) MyDebug.DPrint(Global.sprintf(
                    "{0}file has no parent: cld: {1}", indent, cld.ToString()));
            }
        }
        #endregion

    }

    // **
}
#pragma warning restore IDE1006 // Naming Styles
