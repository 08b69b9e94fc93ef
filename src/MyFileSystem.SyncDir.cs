/*
 * Brings the local file tree into line with the user's cloud file tree. syncWithCloudFS_dir is the
 * entry point. It fetches the cloud file list as XML and then, through getDeletedFilesDirs,
 * refills the shared myDeletedFileInfo list. It deletes local files whose IDs the cloud reports as
 * deleted, then parses the cloud XML into a "CloudRoot" wrapper. Next it aligns the top-level user
 * directory IDs with handleTopLevelRootDir before MatchDirs_top and SyncFiles_recur compare the
 * two trees. When cloud data is skipped or unavailable, it only sorts the local tree and looks for
 * the owner's directory. verifyOrCreateUniqueName and isUniqueName build non-clashing names inside
 * one directory.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

using static DebugStuff.MyDebug;
using static DebugStuff.Global;
using static FenvaTra.MyFilePicker;

using TMA_Cloud;
using DebugStuff;

namespace FenvaTra {
	public static partial class MyFileSystem {
        /// <summary>
        /// The return value is only the outcome of the cloud fetch, so it can be true even when the
        /// XML is empty or has no attributes and nothing was parsed.
        /// </summary>
        public static bool getDeletedFilesDirs(string indent, bool localOnly, ref DateTime cloudFS_dt, ref string err_msg) {
            bool success = TMA_Cloud.xCloud.Get_FileListDeleted_xml(indent, out string deletedFilesML, out err_msg);
            // myDeletedFileInfo is cleared only after the XML parses and carries attributes, so a
            // failed or empty fetch leaves any list from an earlier call in place.
            if (success && deletedFilesML != "") {
                XmlElement xmlDoc = CloudML.Get_XmlDocElement(indent, deletedFilesML, out var _);
                if (xmlDoc != null) {
                    FS_Attribute fs_Attrib = FS_Attribute.GetAttribs(indent, xmlDoc, null);
                    if (fs_Attrib != null) {
                        // In syncWithCloudFS_dir this is called after the main file list has set
                        // cloudFS_dt, so the deleted list's modified time replaces the main list's
                        // time.
                        cloudFS_dt = fs_Attrib.modified;

                        myDeletedFileInfo.Clear(indent);
                        // The deleted entries are parsed unsorted (eSortOrder.none), because
                        // callers only match them by FileID.
                        MyFileInfo.ParseUserFileSys(indent + "deletedFiles: ", eFileLoc.cloud_my, deletedFilesML, myDeletedFileInfo, null, false, eSortOrder.none);
                        DumpNestedFileList(indent + "deletedFiles: ", myDeletedFileInfo.getList);
                    }
                }
            }
            return success;
        }
        // returns true if connected to Internet
        public static bool getRecycledFilesDirs(string indent, ref string err_msg) {

            // Works like getDeletedFilesDirs but fills myRecycledInfo and records no timestamp;
            // the "deletedFiles: " debug prefix is reused here.
            bool success = TMA_Cloud.xCloud.Get_FileListRecycled_xml(indent, out string deletedFilesML, out err_msg);
            if (success && deletedFilesML != "") {
                XmlElement xmlDoc = CloudML.Get_XmlDocElement(indent, deletedFilesML, out var _);
                if (xmlDoc != null) {
                    FS_Attribute fs_Attrib = FS_Attribute.GetAttribs(indent, xmlDoc, null);
                    if (fs_Attrib != null) {
                        myRecycledInfo.Clear(indent);
                        MyFileInfo.ParseUserFileSys(indent + "deletedFiles: ", eFileLoc.cloud_my, deletedFilesML, myRecycledInfo, null, false, eSortOrder.none);
                        DumpNestedFileList(indent + "deletedFiles: ", myRecycledInfo.getList);
                    }
                }
            }
            return success;
        }

        /// <summary>
        /// Returns true only when a sync pass completed and the owner's top-level directory was
        /// found; false on no sign-in, cloud XML without attributes, or a failed directory or file
        /// match.
        /// </summary>
        public static bool syncWithCloudFS_dir(string indent, bool localOnly, MyFileInfo rootFI_ToSync) {
            bool didSync = false;

            indent += "SyncCld: ";
            // Sync_Cloud_Cntr is incremented before each stage of the pass, starting here before
            // the sign-in check.
            APP.Sync_Cloud_Cntr++;
            // When the user is not signed in, nothing is touched and false is returned.
            if (!MyCntx.isSignedIn()) {
                return didSync;
            }
            if (APP.Debug_fileSync) MyDebug.DPrint_whereFrom(sprintf("{0} doing sync of local/cloud dirs with debug on", indent));
            else                    MyDebug.DPrint_whereFrom(sprintf("{0} doing sync of local/cloud dirs with debug off", indent));
            DateTime cloudFS_dt = DateTime.MinValue;
            DateTime local_dt = DateTime.MinValue;
            string cloudFS_UserDirsML = "";
            // With localOnly, cloudFS_UserDirsML stays "", so the later cloud comparison is
            // skipped and the local-only branch runs instead.
            if (!localOnly) {
                // didSync is set from the fetch here but reassigned later, so a fetch failure by
                // itself does not decide the return value.
                didSync = TMA_Cloud.xCloud.GetCloud_FileList_xml(indent, out string resultANDmessage, out bool got_resp, out string err_msg);
                if (!didSync) {
                    MyDebug.DPrint(sprintf("{0}Not connected, nothing to sync: {1}", indent, err_msg));
                } else {
                    if (APP.Debug_fileSync) MyDebug.DPrint(sprintf("{0}MyFileSystem.myRootList: {1}", indent, resultANDmessage), kNoTrim);
                    if (resultANDmessage != "") {
                        XmlElement xmlDoc = CloudML.Get_XmlDocElement(indent, resultANDmessage, out var _);
                        if (xmlDoc != null) {
                            FS_Attribute fs_Attrib2 = FS_Attribute.GetAttribs(indent, xmlDoc, null);
                            if (fs_Attrib2 != null) {
                                cloudFS_dt = fs_Attrib2.modified;
                                cloudFS_UserDirsML = resultANDmessage;
                            } else {
                                if (APP.Debug_fileSync) MyDebug.DPrint(sprintf("{0}No FS_Attributes ", indent));
                                // Returning here also skips the local deletion step below.
                                return false;
                            }
                            if (APP.Debug_fileSync) MyDebug.DPrint(sprintf("{0}MyFileSystem.myRootList: {1}", indent, cloudFS_dt.ToLocalTime()));
                        }
                    }
                }
                // Runs even when the main fetch failed, and its err_msg replaces the one from the
                // main fetch.
                getDeletedFilesDirs(indent, localOnly, ref cloudFS_dt, ref err_msg);
            }
            APP.Sync_Cloud_Cntr++;
            MyLinkedList<MyFileInfo> myLocalDirLists = GetLocalDirLists(indent);


            APP.Sync_Cloud_Cntr++;
            // With localOnly, myDeletedFileInfo is not refreshed, so this step uses whatever the
            // last cloud call left in it.
            if (APP.isValid(myLocalDirLists) && myDeletedFileInfo != null && myDeletedFileInfo.Count > 0) {
			// Only the entries directly under the first local directory list are compared with the
			// deleted list; deeper entries are not visited here.
			MyLinkedList<MyFileInfo> myLocalDirInfo = myLocalDirLists.First().getList;
                if (APP.isValid(myLocalDirInfo)) {
                    // Both loops walk ToArray snapshots so that removals made by DeleteLocalFile
                    // do not disturb the enumeration. The match is on FileID only, not on name.
                    foreach (MyFileInfo locFilIfo in myLocalDirInfo.ToArray()) {
                        foreach (MyFileInfo delFileInfo in myDeletedFileInfo.fi_list.ToArray()) {
                            if (delFileInfo.FileID == locFilIfo.FileID) {
                                if (APP.Debug_fileSync) MyDebug.DPrint(sprintf("{0}Deleted file on cloud, remove the local copy: {1} vs. {2}     {3}", indent, delFileInfo.FileName, locFilIfo.FileName, delFileInfo.FileID));
                                DeleteLocalFile(indent, locFilIfo);
                            }
                        }
                    }
                }
		}
		rootFI_ToSync.First.topLevelSort = eSortOrder.Sort_User;	// kludge, indicates this is being sorted
		SortByName_recur(indent, rootFI_ToSync);

            APP.Sync_Cloud_Cntr++;
            if (!localOnly && cloudFS_UserDirsML != "") {
                if (APP.Debug_fileSync) MyDebug.DPrint(sprintf("{0}have both, walk lists and compare: {1}", indent, cloudFS_dt.ToLocalTime()));
                // handleTopLevelRootDir recognises the cloud wrapper by this exact name, so the
                // two strings must stay the same.
                MyFileInfo cldWrapperFI = MyFileInfo.createInfoForDir("CloudRoot");
                MyLinkedList<MyFileInfo> cldUserDirsList = cldWrapperFI.getList;
                // Unlike the deleted list, the cloud tree is parsed with Sort_User ordering so
                // that it can be walked side by side with the local tree.
                MyFileInfo.ParseUserFileSys(indent + "cld: ", eFileLoc.cloud_my, cloudFS_UserDirsML, cldWrapperFI, null, false, eSortOrder.Sort_User);
                DumpNestedFileList(indent + " Files fromA  cld: ", cldWrapperFI);
                
                
                APP.Sync_Cloud_Cntr++;

                if (APP.Debug_fileSync) {
                    MyDebug.DPrint(sprintf("{0}First compare and update the directories to make them match: "
                        + "*****************************************************************************", indent));
                    MyDebug.DPrint(sprintf("{0}First compare and update the directories to make them match: "
                         + "*****************************************************************************", indent));
                    MyDebug.DPrint(sprintf("{0}First compare and update the directories to make them match: "
                         + "*****************************************************************************", indent));
                }
                APP.Sync_Cloud_Cntr++;
                SortByName_recur(indent + "loc: ", rootFI_ToSync);
                APP.Sync_Cloud_Cntr++;
                SortByName_recur(indent + "cld: ", cldWrapperFI);
        		APP.Sync_Cloud_Cntr++;
                DumpNestedFileList(indent + "loc: ", rootFI_ToSync);
                APP.Sync_Cloud_Cntr++;
                DumpNestedFileList(indent + "cld: ", cldWrapperFI);
                // client has this userName as root, server has generic root replaced with its own name to a unique ID
                APP.Sync_Cloud_Cntr++;
                // The root IDs are aligned before MatchDirs_top, so that the two user directories
                // share one FileID and their children's parent IDs agree when the trees are
                // compared.
                handleTopLevelRootDir(indent, rootFI_ToSync, cldWrapperFI);
                APP.Sync_Cloud_Cntr++;
                // A false result ends the pass before any file contents are compared.
                if (!MatchDirs_top(indent + "MatchDirs: ", rootFI_ToSync, cldWrapperFI)) {
                    if (APP.Debug_fileSync) MyDebug.DPrint(sprintf("{0}MatchDirs_top failed, likely cloud disconnected", indent));
                    return false; // False from losing internet connection
                }

                if (APP.Debug_fileSync) DumpNestedFileList(indent + "after-matchDirs:  loc: ", rootFI_ToSync);
                if (APP.Debug_fileSync) DumpNestedFileList(indent + "after-matchDirs:  cld: ", cldWrapperFI);

                if (APP.Debug_fileSync) MyDebug.DPrint(sprintf("{0}Dirs match, now remove deleted files/dirs", indent));
                if (APP.Debug_fileSync) MyDebug.DPrint(sprintf("{0}Dirs match, now remove deleted files/dirs", indent));
                if (APP.Debug_fileSync) MyDebug.DPrint(sprintf("{0}Dirs match, now remove deleted files/dirs", indent));

                if (APP.Debug_fileSync) MyDebug.DPrint(sprintf("{0}Dirs match, now check the times to sync them: "
                    + "************************************************************************************** ", indent));
                if (APP.Debug_fileSync) MyDebug.DPrint(sprintf("{0}Dirs match, now check the times to sync them: "
					+ "************************************************************************************** ", indent));
                if (APP.Debug_fileSync) MyDebug.DPrint(sprintf("{0}Dirs match, now check the times to sync them: "
					+ "************************************************************************************** ", indent));
                APP.Sync_Cloud_Cntr++;
                // Each tree's owner directory is taken as its first directory entry with an empty
                // parent ID; later matches are ignored.
                MyFileInfo loc = null; foreach (MyFileInfo locFI in rootFI_ToSync.fi_list) { if (locFI.isDirectory && locFI.parent_DirID == Guid.Empty) { loc = locFI; break; } }
				MyFileInfo cld = null; foreach (MyFileInfo cldFI in cldWrapperFI.fi_list) { if (cldFI.isDirectory && cldFI.parent_DirID == Guid.Empty) { cld = cldFI; break; } }
                if (cld != null && loc != null) {
                    APP.Sync_Cloud_Cntr++;
                    // Only a SyncFiles_recur failure shows the user a message box; the earlier
                    // failures return silently.
                    if (!SyncFiles_recur(indent, loc, cld, null)) {
                        if (APP.Debug_fileSync) MyDebug.DPrint(sprintf("{0}SycnFiles_recur failed, likely cloud disconnected", indent));
                        APP.SendMsgBox_OK(indent, "Unable to Sync A.3", "Please check", "internet connection.", MyForms.MyFormType.myDoNothing_OK);
                        return false;
                    } else {
                        if (APP.Debug_fileSync) {
                            MyDebug.DPrint(sprintf("{0}Dirs match, completed: "
                            + "************************************************************************************** ", indent));
                            MyDebug.DPrint(sprintf("{0}Dirs match, completed: "
                                + "************************************************************************************** ", indent));
                            MyDebug.DPrint(sprintf("{0}Dirs match, completed: "
                                + "************************************************************************************** ", indent));
                            MyDebug.DPrint(sprintf("{0}Dirs match, completed: "
                                + "************************************************************************************** ", indent));
                            MyDebug.DPrint(sprintf("{0}Dirs match, completed: "
                                + "************************************************************************************** ", indent));
                            MyDebug.DPrint(sprintf("{0}Dirs match, completed: "
                                + "************************************************************************************** ", indent));
                            MyDebug.DPrint(sprintf("{0}Dirs match, completed: "
                                + "************************************************************************************** ", indent));
                            MyDebug.DPrint(sprintf("{0}Dirs match, completed: "
                                + "************************************************************************************** ", indent));
                            MyDebug.DPrint(sprintf("{0}Dirs match, completed: "
                                + "************************************************************************************** ", indent));
                            MyDebug.DPrint(sprintf("{0}Dirs match, completed: "
                                + "************************************************************************************** ", indent));
                        }
                        // The final string sort sets the order the caller sees after the sync,
                        // replacing the name sort used for comparison.
                        SortByString(indent, rootFI_ToSync);
                        DumpNestedFileList(indent + "loc 3: ", rootFI_ToSync.getList);
                        didSync = true;
                    }
                } else {
                    MyDebug.DPrint(sprintf("{0}Could not find owner's list: "
                    + "************************************************************************************** ", indent));
                }
			} else {
				// Reached when localOnly is set or no cloud list text was obtained, so a lost
				// connection also ends here.
				if (APP.Debug_fileSync) MyDebug.DPrint(sprintf("{0}have local only: {1}", indent, local_dt.ToLocalTime()));
                if (APP.Debug_fileSync) SortByName_recur(indent + "loc: ", rootFI_ToSync);
                if (APP.Debug_fileSync) DumpNestedFileList(indent + "loc: ", rootFI_ToSync);
                // The owner directory is found the same way as in the cloud branch; finding it is
                // enough for didSync to become true, even without contacting the cloud.
                MyFileInfo loc = null; foreach (MyFileInfo locFI in rootFI_ToSync.fi_list) { if (locFI.isDirectory && locFI.parent_DirID == Guid.Empty) { loc = locFI; break; } }
				if (loc != null) {
                    if (APP.Debug_fileSync) MyDebug.DPrint(sprintf("{0}Completed: "
                        + "************************************************************************************** ", indent));
                    SortByString(indent, rootFI_ToSync);
                    DumpNestedFileList(indent + "loc 3: ", rootFI_ToSync.getList);
                    didSync = true;
				} else {
                    MyDebug.DPrint(sprintf("{0}Could not find owner's list: "
                        + "************************************************************************************** ", indent));
                }

                APP.Sync_Cloud_Cntr++;
            }
			return didSync;
		}

		/// <summary>
		/// Searches depth-first and removes the first entry whose name matches exactly, using a
		/// case-sensitive Equals. Sibling entries are checked in order, and a subdirectory is
		/// searched before the siblings after it. For example, with entries [A (a directory holding
		/// x), x], searching for x removes A's x and leaves the top-level x. It returns true as
		/// soon as a removal happens at any depth.
		/// </summary>
		private static  bool removeFiForName_recur(string indent, MyFileInfo fi, string fileName) {
			if (fi == null ||!APP.isValid(fi.fi_list)) {
				return false;
			}
			MyFileInfo rm = null;
			foreach (MyFileInfo info in fi.fi_list.ToArray()) {
				if (info.FileName.Equals(fileName)) {
					rm = info;
					break;
				} else if (info.isDirectory){
					if (removeFiForName_recur(indent + "    ", info, fileName))
						return true;
				}
			}
			if (rm != null) {	//found it here, remove it
				fi.fi_list.Remove(rm);
				return true;
			} 
			return false;
		}
		/// <summary>
		/// Compares only the direct children of dir, using case-sensitive string equality; an empty
		/// directory makes any name unique. Each comparison is printed.
		/// </summary>
		private static bool isUniqueName(string indent, MyFileInfo dir, string newFilename) {

			DoAssert(dir.isDirectory, "must pass in the directory to search for unique-ness");
			bool isUnique = true;
			if (dir.Count != 0) {
				for (int i = 0; i < dir.Count; i++) {
					string dirName = dir.AtIndex(i).FileName;
					MyDebug.DPrint(sprintf("{0}  {1}  vs. {2}", indent, newFilename, dir.fi_list.AtIndex(i).FileName));
					if (dirName == newFilename) {
						isUnique = false;
						break;
					}
				}
			}
			return isUnique;
		}



		// attempts to re-write the filesystem to the new ID
		public static void handleTopLevelRootDir(string indent, MyFileInfo loc, MyFileInfo cld) {
            // Only the first child of each root is treated as the user directory. If the local
            // root is not named kRoot_dirName, or the cloud wrapper is not "CloudRoot", nothing
            // changes.
            MyFileInfo locUserDir = null, cldUserDir = null;
            if (APP.Debug_fileSync) MyDebug.DPrint(sprintf("{0} loc: {1}", indent, loc));
            if (APP.Debug_fileSync) MyDebug.DPrint(sprintf("{0} cld: {1}", indent, cld));
            MyFileInfo locRoot = null, cldRoot = null;
            if (loc.FileName.Equals(SysConst.kRoot_dirName)) {
                locRoot = loc.fi_list.First();
            }
            if (cld.FileName.Equals("CloudRoot")) {
                cldRoot = cld.fi_list.First();
            }
            locUserDir = locRoot; cldUserDir = cldRoot;
            if (locUserDir != null && cldUserDir != null) {
                // The local directory is rewritten when its ID differs from the cloud's, or when
                // it still carries the login user name even though the IDs already match.
                if (locUserDir.FileID != cldUserDir.FileID || locUserDir.FileName == MyCntx.Current_Login.UserName) {
                    if (APP.Debug_fileSync) MyDebug.DPrint(sprintf("{0}this is the root dir. Initially the local root (i.e. jdoe/) has a Guid created on the local machine. The cloud has a root also, created on the cloud.", indent));
                    if (APP.Debug_fileSync) MyDebug.DPrint(sprintf("{0}Change the fileID on the local machine to match the cloud's: for {1}    change from {2} to {3}", indent, cldUserDir.FileName, locUserDir.FileID, cldUserDir.FileID));
                    if (APP.Debug_fileSync) MyDebug.DPrint(sprintf("{0}loc: {1}", indent, locUserDir.FileName));
                    if (APP.Debug_fileSync) MyDebug.DPrint(sprintf("{0}cld: {1}", indent, cldUserDir.FileName));
                    // The old ID is kept before ChangeLocalFileID replaces it, because children
                    // are re-parented by matching on it below.
                    Guid locOldGuid = locUserDir.FileID;
                    ChangeLocalFileID(indent, locUserDir, cldUserDir.FileID, cldUserDir.FileName);
                   // Storing the directory again with empty content records its new ID and name
                   // locally.
                   PutLocalFile(indent, locUserDir, kEmptyContent);
                   
                   
                   
					// Only direct children whose parent ID is the old one are moved to the cloud
					// ID; entries that point elsewhere are left alone.
					for (int d = 0; d < locUserDir.Count; d++) {
						MyFileInfo li = locUserDir.AtIndex(d);
						if (li.parent_DirID == locOldGuid) {
							ChangeLocalDirID(indent, li, cldUserDir.FileID);
                        }
                    }
                }
            }
			MyDebug.DPrint(sprintf("{0} done with handleTopLevelRootDir", indent));
		}


		/// <summary>
		/// Tries basename + suffix + postFix, raising the number in brackets until isUniqueName
		/// accepts the result; the loop only ends through that return. For example, with basename
		/// "NewFile" and postFix ".txt", if "NewFile.txt" and "NewFile(1).txt" exist, it tries both
		/// and returns "NewFile(2).txt". The number goes between the base name and postFix.
		/// </summary>
		public static string verifyOrCreateUniqueName(string indent, MyFileInfo dir, string newFilename = "", string postFix = "") {

			DoAssert(dir.isDirectory, "must pass in the directory to search for unique-ness");
			// An empty newFilename falls back to "NewFile".
			string basename = (newFilename != "") ? newFilename : "NewFile";
			string tmpFilename = basename;
			string dup_suffix = ""; int dupNum = 0;
			bool tryAgainNeeded = true; // or check all dups until we find the first unique
			while (tryAgainNeeded) {
				tryAgainNeeded = false;
				tmpFilename = basename + dup_suffix + postFix;
				if (isUniqueName(indent, dir, tmpFilename))
					return tmpFilename;
				else {
					tryAgainNeeded = true;//break if necessary
					dup_suffix = sprintf("({0})", ++dupNum);
				}
			}
			return tmpFilename;
		}
		/// <summary>
		/// Returns the first directory entry directly under fileInfo whose parent ID is empty, or
		/// null if fileInfo has no entries or none qualify.
		/// </summary>
		private static MyFileInfo getUsersDir(string indent, MyFileInfo fileInfo) {
			// at this point, it doesn't matter if cloud FS vs. local FS
			            MyFileInfo cldUserDir = null;
						if (fileInfo.Count > 0) { 	// Root directory, file_id= ""
                foreach (MyFileInfo fi2 in fileInfo.fi_list) {
                    if (fi2.isDirectory && fi2.parent_DirID == Guid.Empty) {
							cldUserDir = fi2;
							break;
						}
					}
				}
            return cldUserDir;
        }
	}
}
