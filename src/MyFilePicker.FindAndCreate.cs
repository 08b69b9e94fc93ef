using DebugStuff;
using static FenvaTra.MyForms;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using TMA_Cloud;
using static System.Resources.ResXFileRef;

namespace FenvaTra
{
	/// <summary>
	/// This form can be called
	///  1) From the MainApp to import a new equation,
	///  2) From a filePicker control to interact with the filesystem.
	///  
	///	This dialog really has FIVE main purposes:
	///	A)	Select an existing file, in MyDocuments OR in the cloud.
	///
	///		It uses the username and the MyDocuments folder of the current device.
	///		Users can use Copy Paste and Drag and Drop to copy files from one users documents to another user folder in the cloud
	///		That way users can work in their own device documents, yet do cross-machine projects.
	///
	///	B)	Save A Cloud File, and MAYBE be a source folder.
	///
	///	C)	Multi-step Name and Description stuffs
	///		
	///		On the first stage of a Save operation, ask the user for a new of name a new folder.
	///
	///		On the second step, ask the user for the contents or description of a new file.
	///
	///	D)	Paste:  Copy and Paste files from one folder to another.
	///
	///		Multiple folders can be selected (using CTRL key) and then pasted into another folder.
	///
	///	E)	Drag and Drop files from one place to another
	/// </summary>
	public partial class MyFilePicker
	{
		#region Generate from LIST of Copy-Cut-Paste MarkedFilesDirs_List

		public void Make_FromToolist_recur(string indent,
			MyLinkedList<MyFileInfo> from_list,			// From copy/cut paste list 
			MyFileInfo dest_dir,						// where we are going

			bool MyDocs_too_MyDocs,
			bool MyDocs_too_Cloud,
			bool Cloud_too_MyDocs,
			bool Cloud_too_Cloud
		)
		{
			// With fewer than one item, nothing is added to FromTooPair_List. This is also the
			// stop case of the recursion.
			if (APP.isValid(from_list, 1))
			{
				// this makes a list with one FromToPair_Fi for each item in marked_list_from

				MyDebug.DPrint($"{indent} ======= too_list is a flat list with everything, including directories");
				MyDebug.DPrint($"{indent} ======= Modify it for pastes Too the MyDocs ");

				MyDebug.DPrint($"{indent} ======= dest_dir: {dest_dir.ToString()} ");
				foreach (var item in from_list.ToArray())
				{
					MyDebug.DPrint_Output($"{indent} ======= from_list: {item.ToString()} ");
				}

				foreach (MyFileInfo from_fi in from_list.ToArray())
				{
					MyFileInfo from = null;
					MyFileInfo too = null;

					from = from_fi;
					// If we are going to a myDocs folder, use make_myDocs_FileInfo rather than Copy_myFileInfo_NewGuid 
					// We want the new file/folder to be MyDocs local file.
					if (MyDocs_too_MyDocs | Cloud_too_MyDocs)
					{
						string fullpath;
						if (APP.isValid(from_fi.subDirPath))
						{
							fullpath = Path.Combine(dest_dir.PathName, from_fi.subDirPath, from_fi.FileName);
						}
						else
						{
							fullpath = Path.Combine(dest_dir.PathName, from_fi.FileName);
						}
						too = MyFileInfo.make_myDocs_FileInfo(indent, dest_dir, fullpath);
						too.isDirectory = from_fi.isDirectory;
					}
					else
					{
						// A cloud target is a clone with new ids. Its parent_DirID must point at
						// the destination folder, or the record would be attached to the source's
						// parent.
						too = Copy_myFileInfo_NewGuid(indent, from_fi, dest_dir);
						too.parent = dest_dir;
						too.parent_DirID = dest_dir.FileID; //  MUST BE THE ID OF THE dest_dir.
					}

					// NOTE: too is the cloned from_fi, but with new GUIDs
					FromTooPair_List.Add(new FromToPair_Fi(indent, from, too));

					// Directories coming from the cloud are expanded recursively
					if (
					   (Cloud_too_Cloud
					 || Cloud_too_MyDocs) && from_fi.isDirectory)
					{
						// The child's destination is the new "too" entry, so each child's
						// parent_DirID becomes the freshly made id.
						Make_FromToolist_recur(indent, 
							from_fi.fi_list,			// From e.g directory expad to show every item 
							too,						// where we are going
							MyDocs_too_MyDocs,
							MyDocs_too_Cloud,
							Cloud_too_MyDocs,
							Cloud_too_Cloud
						);
					}
				}
			}
		}

		/// <summary>
		/// Pastes every item of fi_list_from into dest_dir.
		/// The pasted items get the group of the paste folder, then each item
		/// is copied to MyDocs or to the cloud.
		/// </summary>
		/// <param name="indent"></param>
		/// <param name="fi_list_from"></param>
		/// <param name="dest_dir"></param>

		void PasteAll(string indent, MyLinkedList<MyFileInfo> fi_list_from, MyFileInfo dest_dir)
		{
			MyDebug.DPrint($"{indent}Paste to dir: {dest_dir.ToString()}");

			// The source location is also taken from the first item: cloud_only and cloud_my count
			// as remote, and every other FileLoc, or an empty list, counts as local.
			bool source_isLocal = true;
			if (APP.isValid(fi_list_from, 1))
			{
				if(fi_list_from.First().FileLoc == eFileLoc.cloud_only || fi_list_from.First().FileLoc == eFileLoc.cloud_my)
				{
					source_isLocal = false;
				}
			}

			// HERE WE RESET ALL PASTED ITEMS TO HAVE THE GROUP OF THE PASTE FOLDER
			foreach (var fi_dragged in fi_list_from)
			{
				FixGroup_recur(indent, fi_dragged, dest_dir.myGroup);
			}
			// Direction is decided from the first item only, so every item in the list is assumed
			// to share its location with the first one. An empty list throws here, because First()
			// is called outside the isValid check above.
			bool MyDocs_too_MyDocs = (fi_list_from.First().isMyDocsFile && dest_dir.isMyDocsFile);
			bool MyDocs_too_Cloud = (fi_list_from.First().isMyDocsFile && !dest_dir.isMyDocsFile);
			bool Cloud_too_MyDocs = (!fi_list_from.First().isMyDocsFile && dest_dir.isMyDocsFile);
			bool Cloud_too_Cloud = (!fi_list_from.First().isMyDocsFile && !dest_dir.isMyDocsFile);
			// FromTooPair_List is shared state. It must be cleared before the recursive build, or
			// pairs from an earlier paste would be copied again.
			FromTooPair_List.Clear("");
			Make_FromToolist_recur(indent, fi_list_from, dest_dir, MyDocs_too_MyDocs, MyDocs_too_Cloud, Cloud_too_MyDocs, Cloud_too_Cloud);

			// Clashing names are renamed on the freshly built pairs, before anything is copied.
			if (dest_dir.Count != 0)
				fixConflictedNamesInClipboard(indent, dest_dir);

			// Every destination entry gets the FileLoc of the first pair's destination, so a
			// single paste never mixes local and cloud targets.
			FixFileLoc(indent, FromTooPair_List);

			// Only cloud destinations need their tree rewired. The parent links, parent ids and
			// group of the whole destination subtree are reset from dest_dir downward.
			if (Cloud_too_Cloud | MyDocs_too_Cloud)
			{
				FixPasteDir_recur(indent, dest_dir);
			}

			// Pairs are copied in list order, and a directory is added before its children. So for
			// local targets the parent folder exists before the files inside it are written.
			for (int ix_f = 0; ix_f < FromTooPair_List.Count; ix_f++)
			{
					CopyFileOrDir_FI(indent, FromTooPair_List.AtIndex(ix_f).from, FromTooPair_List.AtIndex(ix_f).too, source_isLocal, dest_dir);
			}
		}
		private void getFlatList(string indent, MyLinkedList<MyFileInfo> list, MyLinkedList<MyFileInfo> ret_list)
		{
			foreach (MyFileInfo fi in list.ToArray())
			{
				ret_list.AddSort(fi, MyFileInfo.CompareSortString_Asc);
				if (fi.isDirectory)
				{
					getFlatList(indent, fi.getList, ret_list);
				}
			}
		}

		void FixGroup_recur(string indent, MyFileInfo fi, CloudML.MyGroup grp)
		{
			// fi is dereferenced before the null check below, so a null fi throws here. Clearing
			// EditedBy makes the pasted copy carry no editor.
			fi.myGroup = grp;
			fi.EditedBy = null;
			if (fi != null && fi.Count > 0)
			{
				foreach (MyFileInfo fi_sub in fi.getList.ToArray())
				{
					FixGroup_recur(indent, fi_sub, grp);
				}
			}
		}

		/// <summary>
		/// Called for the paste destination directory
		///   1. Set the FileLoc of all items
		///   2. Set the parent, parent_DirID and group of all items
		/// </summary>
		/// <param name="indent"></param>
		/// <param name="dir"></param>
		void FixPasteDir_recur(string indent, MyFileInfo dir)
		{
			MyDebug.DPrint($"{indent}Fix dir: {dir.FileName}           {dir.ToString()}");

			eFileLoc FileLoc = dir.FileLoc;
			foreach (MyFileInfo fi_sub in dir.getList)
			{
				fi_sub.FileLoc = FileLoc;
				fi_sub.parent = dir;
				fi_sub.parent_DirID = dir.FileID; //  MUST BE THE ID OF THE dest_dir.

				fi_sub.myGroup = dir.myGroup;

				if (fi_sub.isDirectory)
				{
					MyDebug.DPrint($"{indent} {fi_sub.FileName}          {fi_sub.ToString()} ");
					FixPasteDir_recur(indent + "--   ", fi_sub);
				}
			}
		}

		/// <summary>
		/// ONLY called from  PasteAll.
		/// Creates fi_too from fi_from, locally or in the cloud, with the contents of fi_from.
		/// </summary>
		/// <param name="fi_from"></param>
		/// <param name="fi_too"></param>
		/// <param name="source_dir_local"></param>
		/// <param name="dest_dir"></param>
		static void CopyFileOrDir_FI(string indent, MyFileInfo fi_from, MyFileInfo fi_too, bool source_dir_local, MyFileInfo dest_dir)
		{
			try
			{
				MyDebug.DPrint($"{indent}copy contents source_dir_local: {source_dir_local}   fi: {fi_from.ToString()}  ");

				// Debug and system files are silently skipped
				if (!fi_from.isDebug && !fi_from.isSystem)
				{
					MyFileInfo fi_clone = fi_from.createInfoCopy();
					MyFileInfo fi_2_create;
					if (dest_dir.isMyDocsFile)
					{
						fi_2_create = fi_too;
					}
					else
					{
						fi_2_create = fi_too;
						fi_2_create.Modified = DateTime.UtcNow;
						fi_2_create.Owner = MyCntx.OwnerOrLogin_Name;
					}
					// For cloud targets, Modified and Owner are set on fi_too itself, since
					// fi_2_create is the same object and not a copy.
					fi_2_create.isDirectory = fi_too.isDirectory;

					// If this is a real DIRECTORY, there is no CONTENT
					string content_read = "";
					// content_read stays empty when decodeFileAttributes returns null. For cloud
					// targets that trips the assert below.
					if (!fi_clone.isDirectory)
					{

						if (source_dir_local)
						{
							MyDebug.DPrint($"{indent}Get contents from local:  {fi_clone.FileName} ");
							string local_path = MyFileSystem.GetLocalFile(indent, fi_clone);

							string xdataXML_placeholder;
							var fi_attrLocal = xCloud.decodeFileAttributes(indent, local_path, out xdataXML_placeholder);
							if (fi_attrLocal != null)
							{
								content_read = xdataXML_placeholder;
							}
						}
						else // file is in the cloud and we need the contents
						{
							MyDebug.DPrint($"{indent}Get contents from cloud:  {fi_clone.FileName} ");
							string cloud_path = xCloud.GetCloudFile(indent, fi_clone, out FS_Attribute GetCloud_attr, out string GetCloud_eMsg);
							if (!APP.isValid(cloud_path) || APP.isValid(GetCloud_eMsg))
							{
								MyForms.OpenMsgBox_OKBut(indent, new string[] { "File copy failed", GetCloud_eMsg }, null);
								return;
							}
							string xdataXML_placeholder;
							var fi_attrRemote = xCloud.decodeFileAttributes(indent, cloud_path, out xdataXML_placeholder);
							if (fi_attrRemote != null)
							{
								content_read = xdataXML_placeholder;
							}
						}
					}


					if (fi_2_create.isMyDocsFile)
					{
						// MyDocs file+++++++++++++++++++
						if (fi_2_create.isDirectory)
						{
							MyDebug.DPrint($"{indent}Create directory:  {fi_2_create.PathName} ");
							if (!Directory.Exists(fi_2_create.PathName))
							{
								Directory.CreateDirectory(fi_2_create.PathName);
							}
						}
						else
						{
							MyDebug.DPrint($"{indent}Put contents to local:  {fi_2_create.ToString()} ");
							// new DateTime() passes DateTime.MinValue as the timestamp argument.
							MyFileSystem.PutLocalFile(indent, fi_2_create, content_read, new DateTime());
						}
					}
					else // remote
					{
						// CREATE REMOTE ++++++++++++++++++++++++++++++++++++++++++ case cloud_only || cloud_file
						MyDebug.DPrint($"{indent}Put contents to cloud:  {fi_2_create.ToString()} ");

						// CREATE RECORD
						bool success = xCloud.CreateCloudFileOrDir(indent, fi_2_create, out MyErrorMsgs eOut);
						if (success)
						{
							if (!fi_clone.isDirectory)
							{
								MyDebug.DoAssert(APP.isValid(content_read), "MUST have contents here");
							}

							// CREATE CONTENTS
							if (!fi_clone.isDirectory)
							{
								// PUT CONTENTS
								//  cloud_my and local files are also kept in MyDocs
								if (fi_2_create.FileLoc == eFileLoc.cloud_my || fi_2_create.FileLoc == eFileLoc.local)
								{
									// ALWAYS PUT THIS IN MyDocs
									MyFileSystem.PutLocalFile(indent, fi_2_create, content_read, new DateTime());
								}

								// copy contents to cloud
								success = xCloud.PutCloudFile(indent, fi_2_create, content_read, out MyErrorMsgs eOut2);
								// eOut is replaced so that the error box reports the upload error
								// and not the create-record result.
								eOut = eOut2;
							}
						}
						if (!success)
							{
							MyErrorMsgs eMsg = new MyErrorMsgs("File copy failed", eOut);
							APP.SendMsgBox_OK_Cancel(indent, eMsg, MyForms.MyFormType.myDoNothing_OK, null);
						}
					}
				}
			}
			catch (Exception ex)
			{
				Global.DumpException_no_Assert(ex);
			}
		} // CopyFileOrDir_FI
		#endregion Generate from LIST of Copy-Cut-Paste MarkedFilesDirs_List



		public void LoadPathStr_recur(string indent, MyFileInfo _fi_)
		{
			_fi_.dirPathStr = _fi_.getDirPathStr();

			if (_fi_.isDirectory)
			{
				foreach (MyFileInfo item in _fi_.getList)
				{
					LoadPathStr_recur(indent + "   ", item);
				}
			}
		}
		public void DumpFileInfo_recur(string indent, MyLinkedList<MyFileInfo> list)
		{
			if (APP.isValid(list, 1))
			{
				foreach (var item in list)
				{
					MyDebug.DPrint_Output($"{indent}file:  {item.ToString()} ");
					if (item.isDirectory)
					{
						DumpFileInfo_recur(indent + "   ", item.getList);
					}
				}
			}
		}
		public void DumpFileInfo_recur(string indent, MyFileInfo fi)
		{
			if (fi != null)
			{
				MyDebug.DPrint_Output($"{indent}file:  {fi.ToString()} ");
				if (fi.Count > 0)
				{
					foreach (MyFileInfo item in fi.getList)
					{
						MyDebug.DPrint_Output($"{indent}file:  {item.ToString()} ");
						DumpFileInfo_recur(indent + "   ", item);
					}
				}
			}
		}
		public static MyFileInfo Find_myDocs_file(string indent, MyFileInfo fromDir, MyFileInfo fi)
		{
			// fromDir is not used; the search always starts at the MyDocs root and matches on
			// FileID.
			if (fi.isMyDocsFile) // NOT .isShareFile)
			{
				return FindFileInfo_forFileID(indent, MyFileSystem.myRootFileInfo, fi.FileID);
			}
			return null;
		}
		/// <summary>
		/// This matches on FileName only, not on id, so the first entry with that name in
		/// depth-first order wins. It does not descend through non-MyDocs entries.
		/// </summary>
		static MyFileInfo Find_myDocs_file_recur(string indent, MyFileInfo from, MyFileInfo fi)
		{
			MyFileInfo ret = null;
			if (from != null)
			{
				if (from.isMyDocsFile && fi.isMyDocsFile) // NOT .isShareFile
				{
					if (from.FileName == fi.FileName)
					{
						return from;
					}
					if (from.Count > 0)
					{
						foreach (MyFileInfo subfrom in from.getList)
						{
							ret = Find_myDocs_file_recur(indent + "   ", subfrom, fi);
							if (ret != null)
							{
								break;
							}
						}
					}
				}
			}
			return ret;
		}

		public static MyFileInfo FindFileInfo_forFileID(string indent, Guid fileID)
		{
			return FindFileInfo_forFileID(indent, MyFileSystem.myRootFileInfo, fileID);
		}
		/// <summary>
		/// This is a depth-first search that returns the first node whose FileID matches, or null
		/// when fromDir is null or nothing matches.
		/// </summary>
		public static MyFileInfo FindFileInfo_forFileID(string indent, MyFileInfo fromDir, Guid fileID)
		{
			MyFileInfo ret = null;
			if (fromDir != null)
			{
				if (fromDir.FileID == fileID)
				{
					return fromDir;
				}
				if (fromDir.Count > 0)
				{
					foreach (MyFileInfo subfrom in fromDir.getList)
					{
						ret = FindFileInfo_forFileID(indent + "   ", subfrom, fileID);
						if (ret != null)
						{
							break;
						}
					}
				}
			}
			return ret;
		}
		public void FixFileLoc(string indent, MyLinkedList<FromToPair_Fi> list)
		{
			if (APP.isValid(list))
			{
				eFileLoc fileloc = list.First().too.FileLoc;
				foreach (var item in list)
				{
					item.too.FileLoc = fileloc;
				}
			}
		}

		private bool Mb_MsgPasteOK_Clicked(MyFileInfo paste_dir)
		{
			string indent = "Got_Ok: ";
			MyDebug.DPrint($"{indent}");
			// ShareFile folders reject pastes before any list is touched.
			if (paste_dir.isShareFile_Dir)
			{
				MyForms.OpenMsgBox_OKBut(indent, "Cannot paste to ShareFile folder", MyForms.getTopInstance(""));
				return false;
			}

			// Renaming of clashing names runs inside PasteAll, once FromTooPair_List is rebuilt.

			MyDebug.DPrint($"{indent}Paste the files");
			if (APP.isValid(MyFilePicker.MarkedFilesDirs_List, 1))
			{
				PasteAll(indent, MyFilePicker.MarkedFilesDirs_List, paste_dir);

				// Clearing the marked list stops a second OK from pasting the same entries again.
				MyFilePicker.MarkedFilesDirs_List.Clear("");
				MyDebug.DPrint($"{indent} copied");

				MyFilePicker filePicker = APP.getFilePicker(indent);
				// A local target reloads the picker right away, while a cloud target queues a full
				// reload.
				if (paste_dir.isMyDocsFile)
				{
					if (filePicker != null)
						filePicker.LoadPickerList_Root("");
				}
				else
				{
					APP.addMyToDo(indent, APP.eToDo.eReload_FileInfo_all);   // II_Cloud_to_FileInfo_list
				}
			}
			else
			{
				MyForms.Form_Picker.clrHeaderHelpMessage(indent);
			}
			return true;
		}

        public void fixConflictedNamesInClipboard(string indent, MyFileInfo paste_dir)
        {
			var paste_dir_filearray = paste_dir.getList.ToArray();

			foreach (var cliptoo_obj in FromTooPair_List)
			{
				foreach (MyFileInfo parr_fi in paste_dir_filearray)
				{
					MyFileInfo pasteDir_file = parr_fi;
					if (pasteDir_file.FileName.Equals(cliptoo_obj.too.FileName))
					{
						int index = 0;
						//obtaining file extension
						if (cliptoo_obj.too.FileName.Contains("."))
						{
							//splitting the filename from its extension
							index = cliptoo_obj.too.FileName.LastIndexOf(".");
							cliptoo_obj.too.FileName = MyFileSystem.verifyOrCreateUniqueName(indent, paste_dir, cliptoo_obj.too.FileName.Remove(index), cliptoo_obj.too.FileName.Remove(0, index));
						}
						else
						{
							cliptoo_obj.too.FileName = MyFileSystem.verifyOrCreateUniqueName(indent, paste_dir, cliptoo_obj.too.FileName, "");
						}
					}
				}
			}

		}
        public MyFileInfo CreateDir_forPicker(string indent, string newFolderName)
		{
			MyFileInfo fi = null;

			try
			{
				MyFilePicker filePicker = APP.getFilePicker(indent);

				DebugStuff.MyDebug.DPrint($"{indent}create new file {newFolderName}");

				fi = MyFileSystem.myFS_DoCreate_Folder_forPicker(indent, newFolderName, DateTime.UtcNow);

				// An exception leaves fi null, so callers see null for both failure kinds.
				if (fi == null)
				{
					return null;
				}
			}
			catch (Exception ex)
			{
				Global.DumpException_no_Assert(ex);
			}
			return fi;
		}

		public MyFileInfo CreateFile_forPicker(string indent, MyFileInfo fi, eFileType type, string contents, out string eErr1, out string eErr2)  //
		{
			eErr1 = "";
			eErr2 = "";
			MyFileInfo eqFile = null;
			string newFileName = fi.FileName;
			try
			{
				MyFilePicker filePicker = APP.getFilePicker(indent);

				DebugStuff.MyDebug.DPrint($"{indent}create new file {newFileName}");

				eqFile = MyFileSystem.myFS_DoCreate_File(indent, fi, DateTime.UtcNow,
					contents);

				if (eqFile == null)
				{
					return null;
				}
			}
			catch (Exception ex)
			{
				Global.DumpException_no_Assert(ex);
			}
			return eqFile;
		}

		public MyFileInfo CreateFile(string indent,
			MyFileInfo curDirFi, string newFileName, eFileType type, string contents,
			out string eErr1, out string eErr2)
		{
			eErr1 = ""; eErr2 = "";
			MyFileInfo fi_resp = null; ;

			try
			{
				if (curDirFi == null)
				{
					// THIS HAPPEN ON CLICK of NEW WITH NO FILE SELECTED.
					APP.SendMsgBox_OK(indent, "No current folder", "Software problem", "Please send a Bug Report");
					return null;
				}

				if (curDirFi.isMyDocsFile)
				{
					DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}create new file {1} in {2}", indent, newFileName, curDirFi.ToString()));
					fi_resp = MyFileSystem.myFS_DoCreate_File(indent, curDirFi, newFileName,
						DateTime.UtcNow, type, contents, out eErr1, out eErr2);
					// On local failure, the error strings come straight from myFS_DoCreate_File
					// through the out parameters.
					if(fi_resp == null)
					{
						return null;
					}
					LoadPickerList_Root(indent);   // calls FillInFileInfo_List_Dir 
				}
				else
				{
					// Create file here on screen, 
					// List_file_pick handlers will transfer local files to cloud
					// This is needed mostly for DragAndDrop Uprods.

					DebugStuff.MyDebug.DPrint($"{indent}create new file {newFileName} in {curDirFi}");

					string err1, err2;
					fi_resp = MyFileSystem.myFS_DoCreate_File(indent, curDirFi, newFileName,
						DateTime.UtcNow, type, contents, out err1, out err2);
					if (fi_resp == null)
					{
						eErr1 = err1;
						eErr2 = err2;
						return null;
					}

					LoadPickerList_Root(indent);   // calls FillInFileInfo_List_Dir 
				}
			}
			catch (Exception ex)
			{
				Global.DumpException_no_Assert(ex);
			}
			return fi_resp;
		}

		#region FN_getters =====================================
		/// <summary>
		/// A selected file resolves to its parent folder. With no selection, or a file without a
		/// parent, the user's root folder is used.
		/// </summary>
		public MyFileInfo getCurrentDir(string indent)
		{
			MyFileInfo ret = getFileFromPickerList(indent);
			if (ret != null)
			{
				if (!ret.isDirectory)
				{
					ret = ret.parent;
				}
			}
			if (ret == null)
			{
				return getUserRootDir(indent);
			}
			return ret;
		}

		public int getCurrentRowFromList(string indent)
		{
			int nrow = _myFilePickerList.List_SelectedRow;
			return nrow;
		}

		public string getPickerFilename(string indent)
		{
			MyFileInfo fi = getFileFromPickerList(indent);
			if (fi != null)
			{
				return fi.FileName;
			}
			return "";
		}

		/// <summary>
		/// Returns all marked entries below list_top_fi, searching directories recursively.
		/// </summary>
		/// <param name="indent"></param>
		/// <param name="list_top_fi">The top directory; the root when null.</param>
		/// <returns></returns>
		public MyLinkedList<MyFileInfo> getMarked_fileInfo(string indent, MyFileInfo list_top_fi = null)
		{
			MyLinkedList<MyFileInfo> ret_list = new MyLinkedList<MyFileInfo>("");
			if (list_top_fi == null)
			{
				list_top_fi = MyFileSystem.myRootFileInfo;
			}

			if (list_top_fi.getList.Count != 0)
			{
				// recurse into directories
				getMarked_recur(indent, list_top_fi, ret_list);
			}
			return ret_list;
		}

        static void getMarked_recur(string indent, MyFileInfo dir, MyLinkedList<MyFileInfo> list)
        {
			bool debug = false;
            if (dir == null)
			{
				return;
			}

			
            if (debug) MyDebug.DPrint_whereFrom($"{indent}CheckMarked: {dir.namedPtr}");

            // The array snapshot keeps the walk stable if the list changes. Marked directories are
            // both added and searched, so marked children follow them in the result.
            MyForEach<MyFileInfo> fi_list = new MyForEach<MyFileInfo>(dir.getList.ToArray(), false);
            while (fi_list.inRange)
            {
                MyFileInfo fi_sub = fi_list.current;
                if (fi_sub.isMarked)
                {
                    MyDebug.DPrint($"{indent}+++++++++++++ is Marked: {fi_sub.namedPtr}");
                    list.Add(fi_sub);
                }
                if (fi_sub.isDirectory)
                {
                    getMarked_recur(indent + "    ", fi_sub, list);
                }
                else if (debug) MyDebug.DPrint($"{indent}CheckMarked: {fi_sub.namedPtr}");
                fi_list.next();
            }
        }

		public MyFileInfo getFileFromPickerList(string indent)
		{
			int row;
			return getFileFromPickerList(indent, out row);
		}
		/// <summary>
		/// A path picked on the device takes precedence over the list selection. It yields a fresh
		/// MyDocs entry with no parent and row -1.
		/// </summary>
		public MyFileInfo getFileFromPickerList(string indent, out int row)
		{
			if (APP.isValid(DevicePicked_file_path))
			{
				string filename = this.DevicePicked_file_path;
				row = -1;
				MyFileInfo ret1 = MyFileInfo.make_myDocs_FileInfo(indent, null, filename);
				return ret1;
			}
			else
			{
				row = _myFilePickerList.List_SelectedRow;
				return getFileFromPickerList(indent, row);
			}
		}
		public MyFileInfo getFileFromPickerList(string indent, int row)
		{
			MyFileInfo ret = (MyFileInfo)_myFilePickerList.getObjForRow(row);

			if (APP.Debug_Paint)
			{
				MyDebug.DPrint($"{indent}return row: {row},  {ret?.ToString()}");
			}

			return ret;
		}

		/// <summary>
		/// The user root is the top-level directory with an empty parent id whose name equals the
		/// login nickname. It returns null if none is found.
		/// </summary>
		public MyFileInfo getUserRootDir(string indent)
		{
			foreach (MyFileInfo item in MyFileSystem.myRootFileInfo.fi_list.ToArray())
			{
				if (item.parent_DirID == Guid.Empty && item.FileName == MyCntx.Current_Login.NickName)
				{
					if (item.isDirectory)
					{
						return item;
					}
				}
			}
			return null;
		}
		#endregion FN_getters =========================================================

		public static  bool doSave(string indent, MyFileInfo fi, string file_xml)
		{
			bool ret_code = true;
			string filename = fi.FileName;
			MyFilePicker filePicker = APP.getFilePicker(indent);

			if (filePicker != null)
			{
				// Empty XML means a folder save; otherwise an equation file is created.
				if (APP.isValid(file_xml))
				{
					string eErr1, eErr2;
					if (filePicker.CreateFile_forPicker(indent, fi, eFileType.equation, file_xml, out eErr1, out eErr2) == null)
					{
						MyForms.OpenMsgBox_OKBut(indent, new string[] { "Create Failed:", eErr1 }, null);
						ret_code = false;
					}
				}
				else
				{
					if (filePicker.CreateDir_forPicker(indent, filename) == null)
					{
						MyForms.OpenMsgBox_OKBut(indent, new string[] { "Create Failed:", MyFileSystem.getFileNamePartOfPath(filename) }, null);
						ret_code = false;
					}
				}
			}
			else
			{
				ret_code = false;
				MyForms.OpenMsgBox_OKBut(indent, "Enternal Error", null);
			}
			return ret_code;
		}

		public static bool doSave_Dir(string indent, string dirname)
		{
			bool ret_code = true;
			MyFilePicker filePicker = APP.getFilePicker(indent);

			if (filePicker != null)
			{
				if (filePicker.CreateDir_forPicker(indent, dirname) == null)
				{
					MyForms.OpenMsgBox_OKBut(indent, new string[] { "Create Failed:", MyFileSystem.getFileNamePartOfPath(dirname) }, null);
					ret_code = false;
				}
			}
			else
			{
				ret_code = false;
				MyForms.OpenMsgBox_OKBut(indent, "Enternal Error", null);
			}
			return ret_code;
		}
	}
}
