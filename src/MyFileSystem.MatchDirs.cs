/*
 * Reconciles a local file tree with a cloud file tree, pairing each directory's children across
 * the two sides by FileName and by FileID. matchDirs makes the two child lists correspond, calling
 * the sync_ helpers to reconcile name or ID mismatches and to create missing counterparts, drops
 * deleted entries that have no partner, and then recurses into matching subdirectories.
 * MatchDirs_top runs that matching and then checks that the two root lists line up position by
 * position. SyncFiles_recur expects trees aligned that way: it walks them in step by index,
 * syncing directories and files and collecting entries to remove in one shared list. The methods
 * share the APP.Debug_fileSync flag, which gates most logging, and the APP.Sync_Cloud_Cntr
 * counter.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using TMA_Cloud;
using static DebugStuff.Global;
using static DebugStuff.MyDebug;
using static FenvaTra.APP;
using static FenvaTra.MyFileSystem;
using static DebugStuff.Global;
using static TMA_Cloud.MyFileInfo;

namespace FenvaTra
{
    public static partial class MyFileSystem
    {
        /// <summary>
        /// Runs matchDirs on the two root entries, then checks each root child pair by index with
        /// ContentsEqual, which its message says compares contents but not times. The result is
        /// false only when matchDirs returns false. A content mismatch prints both entries and
        /// raises an assertion, but the method still returns true. The count assertion runs only
        /// when APP.Debug_fileSync is set, while the per-entry check always runs.
        /// </summary>
        public static bool MatchDirs_top(string indent, TMA_Cloud.MyFileInfo local_sortedByID, TMA_Cloud.MyFileInfo cloud_sortedByID)
        {
                                        if (APP.Debug_fileSync) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} -----------------------------------------------------", indent));
                                        if (APP.Debug_fileSync) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} -----------------------------------------------------", indent));
                                        if (APP.Debug_fileSync) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} -----------------------------------------------------", indent));
                                        if (APP.Debug_fileSync) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} -----------------------------------------------------", indent));
            var ret_bool = true;

                                        // Counts and dumps are logged before and after matchDirs,
                                        // so the debug log shows which entries the matching added
                                        // or removed on either side.
                                        if (APP.Debug_fileSync) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}Local count: {1}    cloud count: {2}  before matchDirs", indent, local_sortedByID.Count, cloud_sortedByID.Count));
                                        if (APP.Debug_fileSync) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} -----------------------------------------------------", indent));
                                        if (APP.Debug_fileSync) DumpNestedFileList(indent + "loc: ", local_sortedByID);
                                        if (APP.Debug_fileSync) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} -----------------------------------------------------", indent));
                                        if (APP.Debug_fileSync) DumpNestedFileList(indent + "cld: ", cloud_sortedByID);
            if (!matchDirs(indent + "MD: ", local_sortedByID, cloud_sortedByID))
            {
                                            DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} return false:", indent));
                return false;
            }
                                        if (APP.Debug_fileSync) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}Local count: {1}    cloud count: {2}  after matchDirs", indent, local_sortedByID.Count, cloud_sortedByID.Count));
                                        if (APP.Debug_fileSync) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} -----------------------------------------------------", indent));
                                        if (APP.Debug_fileSync) DumpNestedFileList(indent + "loc: ", local_sortedByID);
                                        if (APP.Debug_fileSync) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} -----------------------------------------------------", indent));
                                        if (APP.Debug_fileSync) DumpNestedFileList(indent + "cld: ", cloud_sortedByID);

                                        // Equal counts are what the index-parallel loop below
                                        // depends on, since entry i on one side is compared with
                                        // entry i on the other.
                                        if (APP.Debug_fileSync) DebugStuff.MyDebug.DoAssert(local_sortedByID.Count == cloud_sortedByID.Count, "lists should match here");
            // Only the root's own children are indexed here. Deeper levels get no comparison in
            // this loop.
            for (int i = 0; i < local_sortedByID.Count; i++)
            {
                var locid = local_sortedByID.AtIndex(i);
                var cldid = cloud_sortedByID.AtIndex(i);
                if (!locid.ContentsEqual(cldid))
                {
                                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}loc: {1}", indent, locid.ToString()));
                                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}cld: {1}", indent, cldid.ToString()));
                                        DebugStuff.MyDebug.DoAssert(false, "list contents must match here, not the times");
                }
            }
                                        if (APP.Debug_fileSync) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} return {1}", indent, ret_bool));
            return ret_bool;
        }
        /// <summary>
        /// Walks two aligned trees in step, pairing local entry i with cloud entry i, so both lists
        /// must already hold the same entries in the same order. Directories go through syncDir and
        /// are then recursed into, and files go to syncFile. A directory failure stops the walk and
        /// returns false, while a file failure is only logged. If either list is empty, nothing is
        /// done and true is returned.
        /// </summary>
        public static bool SyncFiles_recur(string indent, TMA_Cloud.MyFileInfo local_sortedByID, TMA_Cloud.MyFileInfo cloud_sortedByID, MyLinkedList<MyFileInfo> remove_these_list)
        {
            var ret_bool = true;
            // The caller's removal list is reused so that every nested call collects into the same
            // list. A new list is made only when none was handed in.
            MyLinkedList<MyFileInfo> remove_these_list_to_pass_along = null;
            if (local_sortedByID.Count != 0 && cloud_sortedByID.Count != 0)
            {
                                        if (APP.Debug_fileSync) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}Local count: {1}    cloud count: {2}", indent, local_sortedByID.Count, cloud_sortedByID.Count));
                remove_these_list_to_pass_along = remove_these_list;
                if (remove_these_list_to_pass_along == null)
                    remove_these_list_to_pass_along = new MyLinkedList<MyFileInfo>();
                for (int i = 0; i < local_sortedByID.Count; i++)
                {
                    var locid = local_sortedByID.AtIndex(i);
                    var cldid = cloud_sortedByID.AtIndex(i);

                                        if (APP.Debug_fileSync) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}loc: {1}", indent, locid.ToString()));
                                        if (APP.Debug_fileSync) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}cld: {1}", indent, cldid.ToString()));
                                        if (APP.Debug_fileSync) DebugStuff.MyDebug.DoAssert(locid.ContentsEqual(cldid), "list contents must match here, not the times");

                    // A directory pair is synced before its children are walked, and the children
                    // then share this call's removal list.
                    if (locid.isDirectory)
                    {
                        // Entries without a parent directory ID skip syncDir but are still
                        // recursed into below.
                        if(locid.hasParentDirID && ! syncDir(indent + "    ", locid, cldid))
                        {
                                            if (APP.Debug_fileSync) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} return false:", indent));
                            return false;
                        }
                        if (!SyncFiles_recur(indent + "    ", locid, cldid, remove_these_list_to_pass_along))
                        {
                                            if (APP.Debug_fileSync) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} return false:", indent));
                            return false;
                        }
                    }
                    else
                    {
                        // syncFile receives the shared removal list. A false result only logs,
                        // because the remaining files at this level can still sync.
                        if (!syncFile(indent + "    ", locid, cldid, remove_these_list_to_pass_along))
                        {
                                            if (APP.Debug_fileSync) DebugStuff.MyDebug.DPrint_eyeCatcher(DebugStuff.Global.sprintf("{0} files did not sync, we have more files so continue:", indent));
                        }
                    }
                }
                // Removal runs only when the incoming list fails APP.isValid. Each collected entry
                // is taken out of its parent's fi_list, and entries with no parent or no list are
                // skipped by the null-conditionals. Doing this after the loop keeps the lists
                // unchanged while they are walked by index, so positions stay paired.
                if(!APP.isValid(remove_these_list))
                { 
                    foreach (var to_removei in remove_these_list_to_pass_along)
                    {
                        to_removei.parent?.fi_list?.Remove(to_removei);
                    }
                }
                                        if (APP.Debug_fileSync) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} -----------------------------------------------------", indent));
                                        if (APP.Debug_fileSync) DumpNestedFileList(indent + "loc: ", local_sortedByID);
                                        if (APP.Debug_fileSync) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} -----------------------------------------------------", indent));
                                        if (APP.Debug_fileSync) DumpNestedFileList(indent + "cld: ", cloud_sortedByID);
            }
            return ret_bool;
        }
        /// <summary>
        /// Searches ary linearly for the first entry whose FileName equals fi's, skipping null
        /// slots. matchDirs nulls out matched slots so that an entry cannot be paired twice. It
        /// returns the entry and its index, or null and -1 when nothing matches, fi is null or ary
        /// fails APP.isValid. Example: searching {a, null, b} for b yields index 2.
        /// </summary>
        private static TMA_Cloud.MyFileInfo onList_byName(TMA_Cloud.MyFileInfo fi, TMA_Cloud.MyFileInfo[] ary, out int idx)
        {
            MyFileInfo ret_fi = null;
            idx = -1;
            if (APP.isValid(ary) && fi != null)
            {
                for (int i = 0; i < ary.Length; i++)
                {
                    var fi_i = ary[i];
                    if (fi_i != null)
                    {
                        if (fi_i.FileName.Equals(fi.FileName))
                        {
                            ret_fi = fi_i;
                            idx = i;
                            break;
                        }
                    }
                }
            }
            return ret_fi;
        }
        /// <summary>
        /// Performs the same search keyed on FileID. matchDirs runs both searches because the mix
        /// of name hit and ID hit decides which sync_ helper handles the pair.
        /// </summary>
        private static TMA_Cloud.MyFileInfo onList_byID(TMA_Cloud.MyFileInfo fi, TMA_Cloud.MyFileInfo[] ary, out int idx)
        {
            MyFileInfo ret_fi = null;
            idx = -1;
            if (APP.isValid(ary) && fi != null)
            {
                for (int i = 0; i < ary.Length; i++)
                {
                    var fi_i = ary[i];
                    if (fi_i != null)
                    {
                        if (fi_i.FileID.Equals(fi.FileID))
                        {
                            ret_fi = fi_i;
                            idx = i;
                            break;
                        }
                    }
                }
            }
            return ret_fi;
        }
        /// <summary>
        /// Makes the children of a local directory and its cloud counterpart correspond in three
        /// passes. First, local entries are looked up in the cloud list; second, cloud entries are
        /// looked up in the local list; third, each live local subdirectory is recursed into with
        /// its cloud partner by name. Both fi_lists are changed: counterparts are added and
        /// unmatched deleted entries are removed. It returns true unless a nested call returns
        /// false.
        /// </summary>
        private static bool matchDirs(string indent, MyFileInfo loc_sortedByName, MyFileInfo cld_sortedByName)
        {
            var ret_bool = true;
                                        if (APP.Debug_fileSync) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} loc_sortedByName: {1}", indent, loc_sortedByName.ToString()));
                                        if (APP.Debug_fileSync) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} cld_sortedByName: {1}", indent, cld_sortedByName.ToString()));
            var indent_local = indent;
            indent = indent_local+"loc:  ";
            // The arrays are snapshots of the child lists. Matched slots are set to null so later
            // lookups in this pass skip them, and entries added to or removed from the lists
            // during a pass are not seen until the next snapshot.
            var loc_ary = loc_sortedByName.fi_list.ToArray();
            var cld_ary = cld_sortedByName.fi_list.ToArray();

            if (APP.isValid(loc_ary))
            {
                for (int loc_i = 0; loc_i < loc_ary.Length; loc_i++)
                {
                    // The counter rises once for every entry examined, in all three passes and at
                    // every level of recursion.
                    APP.Sync_Cloud_Cntr++;
                    var loc_onList = loc_ary[loc_i];
                    // Example: a local a.txt with ID 7, checked against cloud entries (a.txt, ID
                    // 9) and (b.txt, ID 7), gets a hit from each lookup, each on a different
                    // entry.
                    var cld_onList_byName = onList_byName(loc_onList, cld_ary, out var cld_i_byName);
                    var cld_onList_byID = onList_byID(loc_onList, cld_ary, out var cld_i_byID);
                    if (cld_onList_byName != null && cld_onList_byID == null)
                    {
                        // When the name is found but no ID matches, both slots are consumed and
                        // the pair goes to sync_NamesMatch_IDsDont.
                        MyFileInfo cld_onList = cld_onList_byName;
                        loc_ary[loc_i] = null;
                        cld_ary[cld_i_byName] = null;
                        sync_NamesMatch_IDsDont(indent, loc_onList, cld_onList);
                    }
                    else if (cld_onList_byName == null && cld_onList_byID != null)
                    {
                        // When the ID is found but no name matches, both slots are consumed and
                        // the pair goes to sync_IDsMatch_NamesDont.
                        MyFileInfo cld_onList = cld_onList_byID;
                        loc_ary[loc_i] = null;
                        cld_ary[cld_i_byID] = null;
                        sync_IDsMatch_NamesDont(indent, loc_onList, cld_onList);
                    }
                    else if (cld_onList_byName != null && cld_onList_byID != null)
                    {
                        // When both lookups hit, the local slot is consumed whichever branch
                        // follows. A cloud slot is consumed only for the candidate actually used.
                        loc_ary[loc_i] = null;
                        // If both candidates are usable and are the same object, the entry matches
                        // fully and is left for SyncFiles_recur. If they are different objects,
                        // only a debug message and an assertion follow, and both cloud slots are
                        // still consumed, so neither is paired again in this pass.
                        if (cld_onList_byID.not_Deleted && cld_onList_byName.not_Deleted && cld_onList_byID.not_Corrupted && cld_onList_byName.not_Corrupted)
                        {
                            cld_ary[cld_i_byName] = null;
                            cld_ary[cld_i_byID] = null;
                            if(ReferenceEquals(cld_onList_byID, cld_onList_byName))
                            { 
                                                            if (APP.Debug_fileSync) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}both match, just continue, and let the sync sort out the latest: {1}", indent, loc_onList.FileName));
                                // They're the same fi, let the sync algo deal with it.
                            }
                            else
                            { 
                                                            if (APP.Debug_fileSync) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} very rare case where there are matching FileID's but the filenames are different on those FI's,  loc: {1}", indent, loc_onList.ToString()));
                                                            if (APP.Debug_fileSync) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} but there's also another cldl.FileName that does match the Loc.FileName, but with different ID's cld: {1}", indent, cld_onList_byName.ToString()));
                                                            if (APP.Debug_fileSync) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} but there's also another cldl.FileName that does match the Loc.FileName, but with different ID's cld: {1}", indent, cld_onList_byID.ToString()));
                                                            if (APP.Debug_fileSync) DebugStuff.MyDebug.DoAssert(false, "Not sure how to handle this case, pretty sure the SQL in the DB won't allow for it");
                            }
                        }
                        // If one of them is deleted and the other isn't, then sync to undelete the other.
                        else if (cld_onList_byID.not_Deleted && cld_onList_byName.isDeleted)
                        {
                            // Only the ID match is live, so it is the one paired with the local
                            // entry. The deleted name match keeps its slot and can still be found
                            // by later lookups.
                            MyFileInfo cld_onList = cld_onList_byID;
                            cld_ary[cld_i_byID] = null;
                            sync_IDsMatch_NamesDont(indent, loc_onList, cld_onList);
                        }
                        else if (cld_onList_byID.isDeleted && cld_onList_byName.not_Deleted)
                        {
                            // Only the name match is live, so it is the one paired. The deleted ID
                            // match keeps its slot.
                            MyFileInfo cld_onList = cld_onList_byName;
                            cld_ary[cld_i_byName] = null;
                            sync_NamesMatch_IDsDont(indent, loc_onList, cld_onList);
                        }
                        // Both are deleted, ignore them.
                        else
                        {
                                                        // This branch receives every case the three tests
                                                        // above miss. Besides both deleted, that includes a
                                                        // pair where isDeleted is false for both but one
                                                        // candidate fails not_Corrupted. Nothing is synced
                                                        // and both cloud slots stay in place.
                                                        if (APP.Debug_fileSync) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} both deleted, ignore them:        loc: {1}", indent, loc_onList.ToString()));
                                                        if (APP.Debug_fileSync) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} both deleted, ignore them:   cld_byID: {1}", indent, cld_onList_byID.ToString()));
                                                        if (APP.Debug_fileSync) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} both deleted, ignore them: cld_byName: {1}", indent, cld_onList_byName.ToString()));
                        }
                    }
                    else
                    {
                        // No cloud counterpart was found. A live local entry gets one from
                        // sync_MissingCld, inserted into the cloud directory by name so that pass
                        // two and the recursion can find it. The current cloud snapshot does not
                        // include it. A deleted entry is dropped from its parent's list instead.
                        if (loc_onList.not_Deleted)
                        {
                            sync_MissingCld(indent, loc_onList, out MyFileInfo cld_onList);
                            cld_sortedByName.AddSortByName(indent, cld_onList);
                        }
                        else
                            loc_onList.parent?.fi_list?.Remove(loc_onList);
                    }
                }
            }

            indent = indent_local + "cld:  ";
            // Fresh snapshots pick up the entries pass one added or removed and restore the slots
            // it nulled. Every pair is therefore looked up again, this time from the cloud side,
            // and cloud entries created in pass one now find their local partner.
            loc_ary = loc_sortedByName.fi_list.ToArray();
            cld_ary = cld_sortedByName.fi_list.ToArray();

            if (APP.isValid(cld_ary))
            {
                for (int cld_i = 0; cld_i < cld_ary.Length; cld_i++)
                {
                    APP.Sync_Cloud_Cntr++;
                    var cld_onList = cld_ary[cld_i];
                    var loc_onList_byName = onList_byName(cld_onList, loc_ary, out var loc_i_byName);
                    var loc_onList_byID = onList_byID(cld_onList, loc_ary, out var loc_i_byID);
                    // This mirrors pass one with the roles swapped: the cloud entry is fixed and
                    // the two lookups search the local array.
                    if (loc_onList_byName != null && loc_onList_byID == null)
                    {
                        MyFileInfo loc_onList = loc_onList_byName;
                        loc_ary[loc_i_byName] = null;
                        cld_ary[cld_i] = null;
                        sync_NamesMatch_IDsDont(indent, loc_onList, cld_onList);
                    }
                    else if (loc_onList_byName == null && loc_onList_byID != null)
                    {
                        MyFileInfo loc_onList = loc_onList_byID;
                        loc_ary[loc_i_byID] = null;
                        cld_ary[cld_i] = null;
                        sync_IDsMatch_NamesDont(indent, loc_onList, cld_onList);
                    }
                    else if (loc_onList_byName != null && loc_onList_byID != null)
                    {
                        // Unlike pass one, this test checks only isDeleted and does not look at
                        // corruption.
                        cld_ary[cld_i] = null;
                        if (!loc_onList_byID.isDeleted && !loc_onList_byName.isDeleted)
                        {
                            loc_ary[loc_i_byName] = null;
                            loc_ary[loc_i_byID] = null;
                            if (ReferenceEquals(loc_onList_byID, loc_onList_byName))
                            {
                                                            if (APP.Debug_fileSync) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}both match, just continue, and let the sync sort out the latest: cld: {1}", indent, cld_onList.FileName));
                            }
                            else
                            { 
                                                            if (APP.Debug_fileSync) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} very rare case where there are matching FileID's but the filenames are different on those FI's,  cld: {1}", indent, cld_onList.ToString()));
                                                            if (APP.Debug_fileSync) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} but there's also another cldl.FileName that does match the Loc.FileName, but with different ID's loc: {1}", indent, loc_onList_byName.ToString()));
                                                            if (APP.Debug_fileSync) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} but there's also another cldl.FileName that does match the Loc.FileName, but with different ID's loc: {1}", indent, loc_onList_byID.ToString()));
                                                            if (APP.Debug_fileSync) DebugStuff.MyDebug.DoAssert(false, "Not sure how to handle this rare case");
                            }
                        }
                        // If one of them is deleted and the other isn't, then sync to undelete the other.
                        else if (loc_onList_byID.isDeleted && loc_onList_byName.not_Deleted)
                        {
                            // The ID match is deleted and the name match is live, so the cloud
                            // entry is paired with the name match through sync_NamesMatch_IDsDont.
                            MyFileInfo loc_onList = loc_onList_byName;
                            loc_ary[loc_i_byName] = null;
                            sync_NamesMatch_IDsDont(indent, loc_onList, cld_onList);
                        }
                        else if (loc_onList_byID.not_Deleted && loc_onList_byName.isDeleted)
                        {
                            // The name match is deleted and the ID match is live, so the cloud
                            // entry is paired with the ID match through sync_IDsMatch_NamesDont.
                            MyFileInfo loc_onList = loc_onList_byID;
                            loc_ary[loc_i_byID] = null;
                            sync_IDsMatch_NamesDont(indent, loc_onList, cld_onList);
                        }
                        // Both are deleted, ignore them.
                        else
                        {
                                                        // This is the same catch-all as in pass one: nothing
                                                        // is synced and the local slots stay in place.
                                                        if (APP.Debug_fileSync) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} both deleted, ignore them: loc_byID:   {1}", indent, loc_onList_byID.ToString()));
                                                        if (APP.Debug_fileSync) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} both deleted, ignore them: loc_byName: {1}", indent, loc_onList_byName.ToString()));
                        }
                    }
                    else
                    {
                        // No local counterpart was found. A live cloud entry gets a local copy
                        // from sync_MissingLoc, inserted by name into the local directory, and a
                        // deleted cloud entry is dropped from its parent's list.
                        if (cld_onList.not_Deleted)
                        {
                            sync_MissingLoc(indent, cld_onList, out MyFileInfo loc_onList);
                            loc_sortedByName.AddSortByName(indent, loc_onList);
                        }
                        else
                            cld_onList.parent?.fi_list?.Remove(cld_onList);
                    }
                }
            }

            // Only the local tree is re-sorted here. The cloud directory gets no sort call in this
            // method apart from the AddSortByName inserts.
            SortByName_recur(indent, loc_sortedByName); // Force the list to be in FileName order. Should be sorted anyway because of the above. onlist code.

            // Now let's look at the directories and make sure all the files in each directory are "sync ready".
            indent = indent_local + "dir:  ";
            // This third snapshot reflects both directories after all additions and removals, and
            // it is used only to find directory partners.
            loc_ary = loc_sortedByName.fi_list.ToArray();
            cld_ary = cld_sortedByName.fi_list.ToArray();

            if (APP.isValid(loc_ary))
            {
                                            if (APP.Debug_fileSync) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} loc_sortedByName: {1}", indent, loc_sortedByName.ToString()));
                                            if (APP.Debug_fileSync) DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} cld_sortedByName: {1}", indent, cld_sortedByName.ToString()));
                for (int loc_i = 0; loc_i < loc_ary.Length; loc_i++)
                {
                    APP.Sync_Cloud_Cntr++;
                    var loc_onList = loc_ary[loc_i];
                    // Only live local directories are descended into, since files and deleted
                    // entries were settled by the two passes above.
                    if (!loc_onList.isDeleted && loc_onList.isDirectory)
                    {
                                                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} match this dir: {1}", indent, loc_onList.ToString()));
                        // The partner is found by name alone. After the two passes, every live
                        // local directory is expected to have a cloud entry with the same name.
                        // When none is found, the log and the assertion run regardless of
                        // APP.Debug_fileSync, and the recursion below still receives the null
                        // partner.
                        var cld_onList = onList_byName(loc_onList, cld_ary, out var cld_i);
                        if (cld_onList == null)
                        {
                                                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} Must have matching entries here =======================================================", indent));
                                                    DumpNestedFileList(indent, loc_onList);
                                                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} Must have matching entries here =======================================================", indent));
                                                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} Must have matching entries here =======================================================", indent));
                                                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} loc: {1}", indent, loc_onList.ToString()));
                                                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} cld is null", indent));
                                                    DebugStuff.MyDebug.DoAssert(false, "Must have matching entries here");
                        }
                        // Recursion depth follows the directory nesting, and a false at any level
                        // ends the whole match.
                        if (!matchDirs(indent + "    ", loc_onList, cld_onList))
                            return false;
                    }
                }
            }

            // ret_bool is never changed, so reaching this line always returns true.
            return ret_bool;
        }
    }
}
