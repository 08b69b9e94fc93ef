/*
 * Loads and reloads project files for the file picker and runs its open, copy and paste flows over
 * trees of MyFileInfo entries. OpenFile_sync is the single-entry path: it toggles folders,
 * tracking them on arrowControlStack and DirStackList, or hands files to Form_Home.OpenFile.
 * OpenFiles runs every marked entry through it or through Form_Home.OpenFile. getProjectFromFile
 * and Do_FileReload both turn cloud or local XML into a MyProject; Do_FileReload then swaps the
 * new pages into a page dialog that is already open. CopyToClipBrd fills the shared
 * MarkedFilesDirs_List, flattening MyDocs folders recursively, and PasteFromClipBrd later reads
 * and clears it, so a copy must come before a paste.
 */
using DebugStuff;
using Microsoft.Win32;
using static FenvaTra.MyForms;
using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Serialization;
using TMA_Cloud;
using static FenvaTra.MyFilePicker;



namespace FenvaTra
{
    // Used by Form_FilePicker. Is the data class that picks a download project file to treat as File Open Dlg

    //=================================
    //   MDF  MyFile - Directory  Picker
    //=================================
    // Helper class for Form_FilePicker

	public partial class MyFilePicker
	{
        /// <summary>
        /// Rebuilds an open file's pages from XML delivered by a push notification and shows them
        /// in the existing pageDiag. It returns false for a null fi or pageDiag, or when an
        /// exception is caught. Every other path returns true, including when the decoded XML is
        /// not valid and nothing is changed.
        /// </summary>
        public static bool Do_FileReload(string indent, MyFileInfo fi, MyPageDiag pageDiag, string xml_from_push_notify, bool debug_this)
        {
            indent += "FileReload: ";
            try
            {
                if (fi == null || pageDiag == null)
                {
                    return false;
                }

                if (debug_this)
                {
                    MyDebug.DPrint(Global.sprintf("{0} do the actual reload of open file: {1}", indent, fi.ToString()), false, "Do_FileReload");
                }

                MyGrabBar t_myGrabBar = pageDiag.GetChild_myGrabBar();
                FS_Attribute fs_atts_out;
                string js_out;
                // The decode yields the job XML plus the file's attributes in fs_atts_out; js_out
                // is not read afterwards.
                string xml_job_result = xCloud.Decode_CloudFile(indent, fi, xml_from_push_notify, out fs_atts_out, out js_out);
                if (!APP.isValid(xml_job_result))
                {
                    MyDebug.DPrint(Global.sprintf("{0} Invalid xml from the Push_Notify for {1}", indent, fi.ToString()), false, "Do_FileReload");
                    return true;
                }

                DateTime now = DateTime.UtcNow;
                string edited_by = "unknown";
                // Without attributes, only Modified is refreshed (to now) and EditedBy falls back
                // to "unknown".
                if (fs_atts_out != null)
                {
                    edited_by = fs_atts_out.edited_by;
                    fi.Modified = fs_atts_out.modified;
                    fi.isHelpFlag = fs_atts_out.helpFlag;
                    fi.dirPathStr = fs_atts_out.dirPathStr;
                }
                else
                {
                    fi.Modified = DateTime.UtcNow;
                }

                if (debug_this)
                {
                    MyDebug.DPrint(Global.sprintf("{0} fs_atts_out.edited_by: {1}", indent, edited_by), false, "Do_FileReload");
                }

                fi.EditedBy = edited_by;
                xml_job_result = ML.StripElementOuter(indent, xml_job_result, "file");
                // The same strip runs twice in a row on the result of the first call.
                xml_job_result = ML.StripElementOuter(indent, xml_job_result, "file");
                int page_idx;
                // page_idx comes out of the build and is used below as the page to display.
                MyProject newProj = APP.BuildProjectFromXml(indent, xml_job_result, fi, out page_idx, false, false, false, false);
                if (newProj != null)
                {
                    if (debug_this)
                    {
                        newProj.DumpAll("Updating pages: ");
                    }

                    int old_pageIdx = page_idx;
                    // Only the first panel of the rebuilt project supplies pages; its page list
                    // replaces the one in the open dialog rather than the dialog itself being
                    // swapped.
                    MyPageDiag newPageDiag = newProj.PanelList.First();
                    if (debug_this)
                    {
                        MyDebug.DPrint(Global.sprintf("{0} newPageDiag: {1}", indent, newPageDiag?.namedPtr), false, "Do_FileReload");
                    }

                    bool debug_1583 = APP.Debug_LiveShare;

                    MyScrollablePage scPage = pageDiag?.GetChild_myScrollablePage();
                    if (debug_this)
                    {
                        MyDebug.DPrint(Global.sprintf("{0} scPage: {1}", indent, scPage?.namedPtr), false, "Do_FileReload");
                    }

                    if (scPage != null && newPageDiag != null)
                    {
                        // The page list is replaced first so that LoadPageTo_display, which is
                        // given use_idx and page_idx, indexes into the new pages.
                        pageDiag.replacePageList(indent, newPageDiag._myPageList);

                        // Now Load the new page list into at position
                        APP.LoadPageTo_display(indent, pageDiag, APP.eListInc.use_idx, page_idx, false, false);

                        if (debug_this)
                        {
                            MyDebug.DPrint(Global.sprintf("{0} scPage: {1}", indent, scPage.namedPtr_rect), false, "Do_FileReload");
                        }

                        APP.RefreshMe(indent, pageDiag, false);
                    }
                    else if (debug_this)
                    {
                        MyDebug.DPrint_eyeCatcher(Global.sprintf("{0} scPage and newPageDiag both null: ", indent), "Do_FileReload");
                    }
                }
            }
            catch (Exception e)
            {
                Global.DumpException_no_Assert(e);
                return false;
            }

            return true;
        }

		/// <summary>
		/// Rebuilds DirStackList as the chain from the root down to fi by prepending each parent in
		/// turn. Each ancestor is marked open, but fi's own isOpen is left untouched for the caller
		/// to toggle. For a MyDocs entry the list holds only fi, and the method returns before the
		/// header and picker refresh.
		/// </summary>
		public void makeDirPath(string indent, MyFileInfo fi)
		{
			MyDebug.DPrint_whereFrom(Global.sprintf("{0}{1}", indent, fi.FileName), false, "makeDirPath");

			DirStackList.Clear("");
			DirStackList.Add(fi);
			MyFileInfo t_fi = fi.parent;

			if (fi.isMyDocsFile)
			{
				return;
			}

			while (t_fi != null)
			{
				t_fi.isOpen = true;
				DirStackList.AddFirst(t_fi);
				t_fi = t_fi.parent;
			}

            Form_Picker._this_._myHeaderPnl.refreshMe_BM(indent);
			Form_Picker._this_.refreshMe(indent);
		}

		/// <summary>
		/// Reads a file's XML and builds a MyProject from it, or returns null when no data or no
		/// embedded content is found. If an exception is caught it is logged and whatever
		/// newProject holds is returned, which is null unless the build already finished.
		/// </summary>
		public static MyProject getProjectFromFile(string indent, MyFileInfo fi)
		{
			string xml_fileData = "";
			MyProject newProject = null;

			try
			{

				switch (fi.FileLoc)
				{
					// cloud_my tries the cloud copy first and falls back to the local file when
					// the cloud result is not valid.
					case eFileLoc.cloud_my:
						{
							xml_fileData = xCloud.GetCloudFile(indent, fi, out FS_Attribute fs_atts, out string mssg);

							if (!APP.isValid(xml_fileData))
							{
								// Cloud file attempt failed or not logged in..., try local;
								xml_fileData = MyFileSystem.GetLocalFile(indent, fi);

								if (!APP.isValid(xml_fileData))
								{
                                    xml_fileData = null;
									return null;
								}
							}

                            fi.Permission = fs_atts.permission;
                            fi.EditedBy = fs_atts.edited_by;
                        }
						break;

					// cloud_only has no local fallback: an invalid cloud result returns null at
					// once.
					case eFileLoc.cloud_only:
						{
							xml_fileData = xCloud.GetCloudFile(indent, fi, out FS_Attribute fs_atts, out string mssg);

							if (!APP.isValid(xml_fileData))
							{
								if (!APP.isValid(mssg))
								{
									mssg = "File not found offline";
								}
								return null;
							}

                            fi.Permission = fs_atts.permission;
                            fi.EditedBy = fs_atts.edited_by;
                        }

						break;

					// Any other location, eFileLoc.none included, is read as a local file.
					case eFileLoc.local:
					default:
						MyDebug.DPrint(Global.sprintf("{0} eFileLoc.none defaults to local: {1}", indent, fi.ToString()), false, "getProjectFromFile");
						xml_fileData = MyFileSystem.GetLocalFile(indent, fi); // We don't know if this is a cloud file or not
						break;

				}

				xml_fileData = ML.fixXml(xml_fileData);

				if (APP.isValid(xml_fileData))
				{
					string jscript;
					// The attribute decode returns the embedded content in jscript; an empty
					// result means the data carried no such content, and null is returned.
					xCloud.decodeFileAttributes(indent, xml_fileData, out jscript);


					if (jscript != "")
					{
						// The outer file element is stripped from the content only when the raw
						// data itself begins with a file element.
						if (xml_fileData.StartsWith("<file"))
						{
							jscript = ML.StripElementOuter(indent, jscript, "file");
						}

						int page_idx;
						newProject = APP.BuildProjectFromXml(indent, jscript, fi, out page_idx, false, false, false, false);
					}
					else
					{
						// Non-Cloud file get here
						return null;
					}

				}
				else
				{
					return null;
				}

			}
			catch (Exception e)
			{
                Global.DumpException(e);
			}

			return newProject;
		}

		/// <summary>
		/// Static accessor over ___last_Dir_Opened that logs every assignment; OpenFile_sync and
		/// LoadMyDocs_PickerList set it whenever they open a folder.
		/// </summary>
		public static MyFileInfo lastOpened_Dir
		{
			get { return ___last_Dir_Opened; }
			set
			{
				MyDebug.DPrint_whereFrom(Global.sprintf("setting last_Dir_Opened: {0} ", value?.ToString()), false, "lastOpened_Dir");
				___last_Dir_Opened = value;
			}
		}

		//===============
		// Called when the user click on a file to open

		public void OpenFile_sync(string indent, MyFileInfo fi = null)
		{

			// Handles one click-to-open: fi defaults to the entry selected in the picker list, and
			// row is only filled in that case, so it stays 0 when fi is passed in.
			MyDebug.DPrint_whereFrom(Global.sprintf("{0}here {1}", indent, fi?.ToString()), false, "OpenFile_sync");

			int row = 0;
			if (fi == null)
			{
				fi = getFileFromPickerList(indent, out row);
			}

			if (fi != null)
			{

				// Regular entries that are neither folders nor MyDocs files need a non-empty
				// FileID. This return skips the trailing cleanup, so the waiting icon and messages
				// are left as they are.
				if (!fi.isDirectory && !fi.isMyDocsFile && fi.FileID == Guid.Empty)
				{
					MyDebug.DPrint_eyeCatcher(Global.sprintf("{0}Invalid fileID ", indent), "OpenFile_sync");
					return;
				}

				MyDebug.DPrint(Global.sprintf("{0}filename: {1}", indent, fi.FileName), false, "OpenFile_sync");


				// MyDocs entries are checked first, so a deleted MyDocs entry still opens; the
				// deleted check below only applies to other entries.
				if (fi.isMyDocsFile)
				{

					if (fi.isDirectory)
					{
						MyDebug.DPrint(Global.sprintf("{0} is folder  {1}", indent, fi.ToString()), false, "OpenFile_sync");

						// makeDirPath runs before isOpen is tested; it opens only the ancestors,
						// so fi.isOpen still reflects the state before this click.
						makeDirPath(indent, fi);
						if (!fi.isOpen)
						{
							MyDebug.DPrint(Global.sprintf("{0}arrowControlStack << {1}", indent, fi.FileName), false, "OpenFile_sync");
							// arrowControlStack records open folders: a closed folder is pushed as
							// it opens, and an open one pops the top entry as it closes. isOpen is
							// flipped afterwards to match.
							arrowControlStack.Push(fi);

						}
						else
						{
							MyFileInfo temp2 = arrowControlStack.Pop();
							MyDebug.DPrint(Global.sprintf("{0}arrowControlStack popped >> {1}    should match    {2}", indent, temp2?.FileName, fi.FileName), false, "OpenFile_sync");
						}
						fi.isOpen = !fi.isOpen;

						// Generate file list and draw
						LoadMyDocs_PickerList(indent, fi);

					}
					else // is file
					{
                        // Any existing marks across the whole tree are cleared before the file is
                        // opened.
                        MyFileSystem.ClearMarked_FI_all(indent, MyFileSystem.myRootFileInfo);
						Form_Home.OpenFile(indent, fi);
                    }
				}
				else if (fi.isDeleted)
				{
                    MyFileSystem.ClearMarked_FI_all(indent, MyFileSystem.myRootFileInfo);
                    APP.SendMsgBox_OK(indent, fi.FileName + " is deleted", APP.defaultMsg_OK);
				}
				else if (fi.isDirectory)
				{
					MyDebug.DPrint(Global.sprintf("{0}filename: {1}  is folder", indent, fi.FileName), false, "OpenFile_sync");

					makeDirPath(indent, fi);
					if (!fi.isOpen)
					{
						MyDebug.DPrint(Global.sprintf("{0}arrowControlStack << {1}", indent, fi.FileName), false, "OpenFile_sync");
						arrowControlStack.Push(fi);

                        // The LiveShare sync runs only when a folder named kShareFileName is
                        // opened from row kShareFileRowNum. Because row stays 0 for a supplied fi,
                        // this depends on how the call was made.
                        if (fi.FileName != null && fi.FileName.Equals(kShareFileName) && row == kShareFileRowNum)
						{

							Form_Picker._this_.TurnMsg_On(indent, "Please wait", "Syncing LiveShare folder");
							MyDebug.DPrint_Output(Global.sprintf("{0}Refresh_myShare_files for '{1}'", indent, fi.FileName), false, "OpenFile_sync");
							Refresh_myShare_files(indent, fi, false);
						}

					}
					else
					{
						// Closing the share folder does not pop arrowControlStack, although
						// opening it pushed.
						if (!fi.FileName.Equals(kShareFileName))
                        {
                            MyFileInfo temp1 = arrowControlStack.Pop();
                            MyDebug.DPrint(Global.sprintf("{0}arrowControlStack popped >> {1}    should match    {2}", indent, temp1?.FileName, fi.FileName), false, "OpenFile_sync");
                        }
					}

					fi.isOpen = !fi.isOpen;
					// The toggled folder becomes lastOpened_Dir, and closeOpenDirs is called with
					// it before the picker list is rebuilt from the root.
					lastOpened_Dir = fi;
					closeOpenDirs(indent, fi);

					LoadPickerList_Root(indent);

                }
				else // it's a file
				{
                    MyFileSystem.ClearMarked_FI_all(indent, MyFileSystem.myRootFileInfo);
                    Form_Home.OpenFile(indent, fi);
                }
			}

			// These steps run for every path that gets past the FileID check, including when no
			// entry was found.
			APP.doWaitingIcon = false;
			var form_top = getTopInstance("");
			form_top?.refreshMe(indent);
			TurnMsgs_Off_allForms(indent);
		}

		/// <summary>
		/// Points the shared top_MyDocs_Directory at fi's path, reloads its contents, and records
		/// fi as the last opened folder.
		/// </summary>
		public void LoadMyDocs_PickerList(string indent, MyFileInfo fi)
        {
            setup__top_MyDocs_Directory(indent, fi.PathName);

            lastOpened_Dir = fi;
            MyDebug.DPrint_eyeCatcher(Global.sprintf("{0} Using Device Pickers: {1}", indent, fi.PathName), "LoadMyDocs_PickerList");
        }

        /// <summary>
        /// The shared top directory object is given new_path, emptied, then refilled by
        /// Get_myDocs_files.
        /// </summary>
        public void setup__top_MyDocs_Directory(string indent, string new_path)
        {
            Form_Picker.top_MyDocs_Directory.PathName = new_path;

            Form_Picker.top_MyDocs_Directory.Clear(indent);

            getMyPicker().Get_myDocs_files(indent, Form_Picker.top_MyDocs_Directory, false);
        }



        //===============
        public void findCheckedFI(string indent, ref ArrayList outArray, MyLinkedList<MyFileInfo> list)
        {
            bool isCheckedDir = false;
            bool isCheckedFile = false;
            MyDebug.DPrint(Global.sprintf("{0}", indent), false, "findCheckedFI");

            if (list != null && list.Count > 0)
            {
                // The list is copied to an array before the walk.
                MyFileInfo[] all_files = list.ToArray();
                foreach (MyFileInfo fi in all_files)
                {
                    string is_open_str = " ";
                    if (fi.isDirectory)
                    {

                        // Short circut when a parent directory, is checked               
                        if (!isCheckedFile && fi.isChecked)
                        {
                            outArray.Add(fi);
                            isCheckedDir = true;
                        }

                        MyDebug.DPrint(Global.sprintf("{0}{1}   {2}\\", indent, is_open_str, fi.FileName), false, "findCheckedFI");

                        if (!isCheckedDir && !isCheckedFile)
                        {
                            findCheckedFI(indent + "   ", ref outArray, fi.getList);
                        }
                    }
                    else
                    {
                        // Short circut when a parent directory, is checked               
                        if (!isCheckedDir && fi.isChecked)
                        {
                            outArray.Add(fi);
                            isCheckedFile = true;
                        }

                        MyDebug.DPrint(Global.sprintf("{0}{1}   {2}", indent, is_open_str, fi.FileName), false, "findCheckedFI");

                    }
                }
            }
        }


        /// <summary>
        /// Copies each direct child of source_fi into newList with a fresh GUID, setting parent and
        /// parent_DirID from parent_dir. It does nothing for non-folders or folders without a list.
        /// </summary>
        public void CopyDirInfo_recur(string indent, MyFileInfo source_fi, MyLinkedList<MyFileInfo> newList, MyFileInfo parent_dir)
        {
            if (!source_fi.isDirectory || source_fi.getList == null)
            {
                return;
            }

            foreach (MyFileInfo one_dir in source_fi.getList)
            {
                MyFileInfo fi = Copy_myFileInfo_NewGuid(indent, one_dir, parent_dir);
                fi.parent = parent_dir;
                fi.parent_DirID = parent_dir.FileID;
                newList.Add(fi);

                MyDebug.DPrint(Global.sprintf("{0}Copy {1}", indent, one_dir.FileName), false, "CopyDirInfo_recur");
            }
        }


        /// <summary>
        /// Makes a copy of fi under a new GUID. A folder is rebuilt from its owner, group, name,
        /// location and deleted flag, stamped with the current time, and its children are copied in
        /// through CopyDirInfo_recur. parent_dir is passed down unchanged, so every copied
        /// descendant gets that same parent. A file is copied by MyFileSystem.CopyFileInfo_NewGuid,
        /// then EditedBy, isDeleted and Modified are taken over from the source.
        /// </summary>
        public MyFileInfo Copy_myFileInfo_NewGuid(string indent, MyFileInfo fi, MyFileInfo parent_dir)
        {
            MyFileInfo outFi;
            if (fi.isDirectory)
            {
                outFi = MyFileInfo.createInfoForDir(fi.Owner, fi.Owner_id, fi.myGroup, Guid.NewGuid(), fi.FileName, null, fi.FileLoc, fi.isDeleted);
                outFi.Modified = DateTime.UtcNow;
                CopyDirInfo_recur(indent + "    ", fi, outFi.getList, parent_dir);
            }
            else
            {
                outFi = MyFileSystem.CopyFileInfo_NewGuid(indent, fi);

                outFi.EditedBy = fi.EditedBy;
                outFi.isDeleted = fi.isDeleted;
                outFi.Modified = fi.Modified;
            }

            return outFi;
        }

        /// <summary>
        /// Opens either one given entry or every marked entry. With fi_to_open, only a non-folder
        /// is opened, and true is returned either way. Otherwise marked files are opened, marked
        /// folders go through OpenFile_sync, and the windows are cascaded when more than one entry
        /// was marked. With nothing marked, the selected row is treated as a double-click. Returns
        /// true only when the marked list was used.
        /// </summary>
        public bool OpenFiles(string indent, MyFileInfo fi_to_open = null, bool isCascaded = false)
        {
            bool found_myDocs = false;
            MyLinkedList<MyFileInfo> marked_list = getMarked_fileInfo(indent);
            MyDebug.DPrint(Global.sprintf("{0}OpenFiles:    fi_list: {1}", indent, marked_list?.Count), false, "OpenFiles");
            bool kSkipRefresh = false;

            if (fi_to_open != null)
            {
                if (!fi_to_open.isDirectory)
                {
                    Form_Home.OpenFile(indent, fi_to_open, kSkipRefresh, isCascaded);
                    APP.RefreshMe(indent, APP.UserSpace_VS);
                }
                return true;
            }

            // The caller's isCascaded is replaced here, so it only matters on the fi_to_open path.
            isCascaded = marked_list.Count > 1;
            if (APP.isValid(marked_list, 1))
            {
                MyForEach<MyFileInfo> mfi_array = new MyForEach<MyFileInfo>(marked_list.ToArray(), false);
                while (mfi_array.inRange)
                {
                    MyFileInfo one_fi = mfi_array.current;
                    MyDebug.DPrint(Global.sprintf("{0}OpenFile: kSkipRefresh {1}       {2}", indent, kSkipRefresh, one_fi.ToString()), false, "OpenFiles");

                    if (!one_fi.isDirectory)
                    {
                        Form_Home.OpenFile(indent, one_fi, kSkipRefresh, isCascaded); // SLOW, refreshes will overlaod all images
                        // Only the first file opened does a full refresh; later files pass
                        // kSkipRefresh true, and one RefreshMe follows the loop.
                        kSkipRefresh = true;
                    }
                    else
                    {
                        getMyPicker().OpenFile_sync(indent, one_fi);
                    }
                    mfi_array.next();
                }
                if (isCascaded) // Re-sort screens
                {
                    Form_Editor.BT_Clk__cascadeBut(indent);
                }
                found_myDocs = true;
                APP.RefreshMe(indent, APP.UserSpace_VS);
            }
            else
            {
                int row = _myFilePickerList.List_SelectedRow;
                if (row >= 0)
                {
                    MyForms.Form_Picker._this_.do__ListDoubleClick(_myFilePickerList, row);
                }
                else
                {
                    APP.SendMsgBox_OK(indent, "No files Marked or selected.", "Please check the box(s) in the left column", "All files must be in the same folder", MyForms.MyFormType.myDoNothing_OK);
                }
            }

            // Marks are cleared on every entry of the list on both branches.
            foreach (MyFileInfo mfi in marked_list)
            {
                mfi.isMarked = false;
            }

            Form_Picker.clrHeaderHelpMessage(indent);
            return found_myDocs;
        }


		/// <summary>
		/// Rebuilds MarkedFilesDirs_List as a flat list of the marked MyDocs entries and everything
		/// beneath them; the fi_list argument is not read. The list is copied to an array before
		/// Clear, because load_FI2CopyList_from adds back into the same list.
		/// </summary>
		public void load_MyDocs_Clipboard(string indent, MyLinkedList<MyFileInfo> fi_list)
        {
			MyFileInfo[] cur = MarkedFilesDirs_List.ToArray();
            MarkedFilesDirs_List.Clear("");
            load_FI2CopyList_from(indent, cur);
        }

        // Basically a resursive call..., fi_list passed in is the branching factor from the array passed in
		public void load_FI2CopyList_from(string indent, MyFileInfo[] fi_list, string subDirPath = "")
        {
            // Have files Marked
            if (APP.isValid(fi_list))
            {
                MyDebug.DPrint(Global.sprintf("{0}=====================================================================", indent), false, "load_FI2CopyList_from");

                //Load the ClipBrd list
                if (fi_list[0].isMyDocsFile)
                {
                    MyForEach<MyFileInfo> next = new MyForEach<MyFileInfo>(fi_list, false);
                    while (next.inRange)
                    {
                        MyFileInfo fi = next.current;
                        fi.subDirPath = subDirPath;
                        MyDebug.DPrint(Global.sprintf("{0}ClipboardArray add From: {1}", indent, fi.ToString()), false, "load_FI2CopyList_from");

                        //Add both Dirs and files
                        MarkedFilesDirs_List.Add(fi);

                        if (fi.isDirectory)
                        {
                            bool debug = false;
                            bool doLayout = true;
                            // The folder's listing is filled before its getList is read for the
                            // recursion.
                            getMyPicker()._myDocs_files(indent, fi, debug, doLayout);
                            string newSubDirPath = fi.FileName;
                            if (APP.isValid(subDirPath))
                            {
                                newSubDirPath = Path.Combine(subDirPath, newSubDirPath);
                            }

                            load_FI2CopyList_from(indent + "   ", fi.getList.ToArray(), newSubDirPath);
                        }

                        next.next();
                    }
                }
            }
        }

        /// <summary>
        /// Replaces MarkedFilesDirs_List with the marked entries, flattening MyDocs folders, and
        /// puts a paste hint in the picker header. The list is kept for PasteFromClipBrd, and only
        /// the marks are cleared. Returns true when the list passed the check.
        /// </summary>
        public bool CopyToClipBrd(string indent)
        {
            bool found_checked_yes = false;

            MarkedFilesDirs_List = getMarked_fileInfo(indent);

            if (APP.isValid(MarkedFilesDirs_List, 1))
            {
                if (MarkedFilesDirs_List.First().isMyDocsFile)
                {
                    // Construct the ClipboardArray
                    load_MyDocs_Clipboard(indent, MarkedFilesDirs_List);
                }

                // The count is taken after flattening, so folders count too: one folder holding
                // two files gives "Have 3 files to copy".
                int num_files = MarkedFilesDirs_List.Count;

                string help_key_msg = " ";
                // The key hint is Ctrl-V on Windows, Linux and Crm builds, Cmd-V on Mac, and a
                // blank otherwise.
                if (APP.isWin || APP.isLnx || APP.isCrm)
                {
                    help_key_msg = "or <Ctrl-V> ";
                }
                if (APP.isMAC)
                {
                    help_key_msg = "or <Cmd-V> ";
                }

                string msg1 = "Have a file to copy. Navigate to folder and touch ";
                string msg2 = help_key_msg + "to paste the file.";

                if (num_files > 1)
                {
                    msg1 = "Have " + num_files.ToString() + " files to copy. Navigate to folder and touch ";
                    msg2 = help_key_msg + "to paste the files.";
                }

                Form_Picker.setHeaderHelpMessage(indent, msg1, Entity.But_FilePaste, msg2);
                found_checked_yes = true;
                Form_Picker._this_.refreshHeader(indent);
            }
            else
            {
                APP.SendMsgBox_OK(indent, "No files or directories Marked", "Please check the box(s) in the left column", "All files/folders must be in the same folder", MyForms.MyFormType.myDoNothing_OK);
            }

            foreach (MyFileInfo mfi in MarkedFilesDirs_List)
            {
                mfi.isMarked = false;
            }
            return found_checked_yes;
        }

        /// <summary>
        /// Debug print of a tree, indenting one level per folder; it recurses through fi_list.
        /// </summary>
        public void dump(string indent, MyLinkedList<MyFileInfo> list)
        {
            foreach (MyFileInfo fi in list)
            {
                MyDebug.DPrint(Global.sprintf("{0}{1}", indent, fi.ToString()), false, "dump");
                if (fi.isDirectory)
                {
                    dump(indent + "    ", fi.fi_list);
                }
            }
        }

        /// <summary>
        /// Pastes the copied list into the folder selected in the picker, or into the parent of a
        /// selected file, through Mb_MsgPasteOK_Clicked. Afterwards it always unmarks and empties
        /// the list, clears the header hint, and reloads the last opened MyDocs folder when its
        /// path is valid. A message box appears only when there was nothing to paste; a missing
        /// selection shows none.
        /// </summary>
        public bool PasteFromClipBrd(string indent)
        {
            bool hasCopiedFiles_ = false;

            string msg_out = null; // for displaying error msg
            if (MarkedFilesDirs_List != null && MarkedFilesDirs_List.Count > 0)
            {
                MyDebug.DPrint(Global.sprintf("{0}Got list to copy:", indent), false, "PasteFromClipBrd");

                MyFileInfo copy_to_fi = getFileFromPickerList(indent);

                if (copy_to_fi != null)
                {
                    // getFullPath is read while copy_to_fi may still be a file; the switch to the
                    // parent happens after.
                    string path_str = copy_to_fi.getFullPath();
                    if (!copy_to_fi.isDirectory)     // is file
                    {
                        copy_to_fi = copy_to_fi.parent;
                    }

                    MyDebug.DPrint(Global.sprintf("{0}paste_dir: {1}", indent, copy_to_fi.ToString()), false, "PasteFromClipBrd");
                    Mb_MsgPasteOK_Clicked(copy_to_fi);
                }
            }
            else
            {
                msg_out = "Nothing selected for paste";
            }

            if (msg_out != null)
            {
                MyForms.OpenMsgBox_OKBut(indent, msg_out, onOk);
                MyDebug.DPrint(Global.sprintf("Msg Box loaded"), false, "PasteFromClipBrd");
            }

            Form_Picker._this_.TurnMsg_Off(indent);

            if (MarkedFilesDirs_List != null)
            {
                foreach (MyFileInfo mfi in MarkedFilesDirs_List)
                {
                    mfi.isMarked = false;
                }
                MarkedFilesDirs_List.Clear("");
            }
            Form_Picker.clrHeaderHelpMessage(indent);

            // The top MyDocs directory is emptied and the last opened MyDocs folder is reloaded,
            // so the picker shows the pasted entries.
            if (APP.isValid(Last_MyDocs_DirOpened_fi.PathName))
            {
                Form_Picker.top_MyDocs_Directory.Clear(indent);
                getMyPicker().Get_myDocs_files(indent, Last_MyDocs_DirOpened_fi);

                _this_.LoadPickerList_Root(indent);
            }

            return hasCopiedFiles_;
        }

        // Get rid of the msg box
		private void onOk()
		{
			MyDebug.DPrint(Global.sprintf("OK"), false, "onOk");

		}
	}

}
