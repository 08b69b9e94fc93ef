/*
 * Opens a stored file into an editor page and keeps open pages in step with pushed file-change
 * notifications. Do_FileOpen matches the given file info against the directory lists and picks a
 * local or cloud source from the connection state. It then fetches and decodes the XML, loads the
 * pages, and sizes and places the new window under the topmost page. UpdateFile_Guid copies a
 * pushed record onto the matching list entry or open page, then calls UpdateFile____Guid once per
 * kind of change. UpdateFile____Guid in turn uses HandleOpenShareFiles, Do_GrabbarColorAndIcon and
 * Do_FileReload to refresh, recolor, reload or close that window, and Do_setupGrabBarColors picks
 * bar colors from the shared, read-only and editor state.
 */
using System;

namespace FenvaTra
{
    public partial class MyFilePicker
    {
        /// <summary>
        /// Returns true only after the page has been loaded and moved into place; every failure
        /// returns false with eErr set, except a failed cloud_only fetch, which shows a message box
        /// and leaves eErr empty. panel receives whatever LoadPagesFromXml returns, or stays null
        /// on an early failure.
        /// </summary>
        public static bool Do_FileOpen(string indent, TMA_Cloud.MyFileInfo fi,
                                                out string eErr, bool SkipRefresh, bool isCascaded, out MyPageDiag panel)
        {
            eErr = "";
            panel = null;

            // Name, ID, location, type and permission are captured before fi is updated from the
            // lists or the fetched attributes, so the later checks and log lines use the values
            // passed in.
            string theName = fi.FileName;
            Guid theID = fi.FileID;
            TMA_Cloud.eFileLoc theFileLoc = fi.FileLoc;
            TMA_Cloud.eFileType theFileType = fi.FileType;
            TMA_Cloud.eFSPermission permission = fi.Permission;

            // The grab-bar to-do is queued before the try block, so it is queued even when the
            // open fails later.
            APP.addMyToDo(indent, APP.eToDo.eGrabBar_Max);

            try
            {
                // Finds the entry for this file in the directory tree under myRootFileInfo, so fi
                // can pick up the state the lists hold.
                TMA_Cloud.MyFileInfo file_on_our_list = null;
                if (fi.isMyDocsFile)
                {
                    file_on_our_list = Find_myDocs_file(
                                                indent, MyFileSystem.myRootFileInfo, fi);
                }
                else
                {
                    file_on_our_list = FindFileInfo_forFileID(
                                                indent, MyFileSystem.myRootFileInfo, fi.FileID);
                    // A file missing from the lists is only logged, and the whole tree is dumped;
                    // the open still goes ahead with fi as given.
                    if (file_on_our_list == null)
                    {
                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}   file_on_list not found on dir lists",
                                indent, fi.FileName), false);
                        MyFileSystem.DumpNestedFileList(indent + "not found: ",
                                        MyFileSystem.myRootFileInfo.getList);
                    }
                    else if (file_on_our_list != fi)
                    {
                        //good example when renaming the same file we are editing
                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}   file_on_list same fi to open, make them match",
                                        indent, fi.FileName), false);
                        // When the list holds a different object for the same FileID, these listed
                        // fields are copied onto fi, so the page opens with the editor, sharing,
                        // parent and path the lists hold.
                        fi.EditedBy = file_on_our_list.EditedBy;
                        fi.user_ids = file_on_our_list.user_ids;
                        fi.isShared = file_on_our_list.isShared;
                        fi.parent_DirID = file_on_our_list.parent_DirID;

                        fi.Modified = file_on_our_list.Modified;
                        fi.isHelpFlag = file_on_our_list.isHelpFlag;
                        fi.dirPathStr = file_on_our_list.dirPathStr;
                    }
                }
                string tempX = "";

                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}   theFileLoc {2}",
                        indent, fi.FileName, theFileLoc), false);

                //if not connected, open the locally saved copy
                if (!TMA_Cloud.xCloud.isConnected_User(null))
                {
                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} not connected, open the local file   {1}",
                                indent, fi.ToString()), false);
                    // The location passed in fi is replaced here: offline means the saved local
                    // copy, and online means cloud_only.
                    theFileLoc = TMA_Cloud.eFileLoc.local;
                }
                else
                    theFileLoc = TMA_Cloud.eFileLoc.cloud_only;

                if (fi.isMyDocsFile)
                {
                    // My-docs files are always read locally, even when connected.
                    theFileLoc = TMA_Cloud.eFileLoc.local;
                }

                // The empty-name check comes after the lookups and the choice of location, but
                // before any fetch; only "" is tested, not null.
                if (theName == "")
                {
                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}filename is empty, return", indent), false);
                    eErr = "Filename is empty (prog-err-1234)";
                    return false;
                }

                string xml = "";
                bool wasLocalErr = false;
                // By this point theFileLoc is local when offline or for a my-docs file, and
                // cloud_only otherwise.
                switch (theFileLoc)
                {
                    case TMA_Cloud.eFileLoc.cloud_my:
                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}  cloud_my   {2}",
                                indent, theName, permission.ToString()), false);

                        TMA_Cloud.FS_Attribute attr1 = null;
                        string attrerr1;

                        xml = TMA_Cloud.xCloud.GetCloudFile(indent, fi, out attr1, out attrerr1);

                        // On an invalid cloud result this falls back to the local copy and sets
                        // wasLocalErr, which is passed on to LoadPagesFromXml.
                        if (!APP.isValid(xml))
                        {
                            //file not found on cloud? try local server datasaves
                            wasLocalErr = true;
                            xml = MyFileSystem.GetLocalFile(indent, fi);
                            if (!APP.isValid(xml))
                            {
                                xml = null;
                                eErr = "File not found offline";
                                return false;
                            }
                        }
                        fi.Permission = attr1.permission;
                        fi.EditedBy = attr1.edited_by;
                        break;
                    case TMA_Cloud.eFileLoc.cloud_only:
                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}  cloud_only   {2}",
                                indent, theName, permission.ToString()), false);
                        TMA_Cloud.FS_Attribute attr;
                        string attrerr;
                        // Success here is judged by attr being non-null, not by xml; the returned
                        // attributes refresh permission, editor, sharing, help flag and path on
                        // fi.
                        xml = TMA_Cloud.xCloud.GetCloudFile(indent,
                                    fi, out attr, out attrerr);
                        if (attr != null)
                        {
                            fi.Permission = attr.permission;
                            fi.EditedBy = attr.edited_by;
                            fi.isShared = attr.shared;
                            fi.isHelpFlag = attr.helpFlag;
                            fi.dirPathStr = attr.dirPathStr;
                        }
                        else
                        {
                            //bail on cloud fetch failed
                            MyForms.OpenMsgBox_OKBut(indent,
                                    MyForms.createToolTips("Unable to open file: ", attrerr,
                                            "", "", "", "", "", ""), MyForms.getTopInstance(tempX));
                            // Returns false with eErr still empty, so the message box above is the
                            // only report of this failure.
                            return false;
                        }
                        break;
                    case TMA_Cloud.eFileLoc.local:
                    default:
                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} eFileLoc.none defaults to local: {1}",
                                    indent, fi.ToString()), false);
                        // Any other location value falls through to reading the local file.
                        xml = MyFileSystem.GetLocalFile(indent, fi);
                        break;
                    }

                // fixXml is run on the result from every source before the validity check.
                xml = ML.fixXml(xml);
                if (APP.isValid(xml))
                {
                    // Add to the open list and mark open.
                    if (!SkipRefresh)
                    {
                        // SkipRefresh also skips recording this file as the last file I/O.
                        MyCntx.SaveLastFileIO(indent, fi);
                    }

                    string data = "";
                    DateTime savedTimestamp = DateTime.MinValue;
                    // decodeFileAttributes splits the XML into an attribute header and the
                    // document body in data. When a header is present, its modified time and
                    // permission win; otherwise savedTimestamp stays DateTime.MinValue.
                    TMA_Cloud.FS_Attribute fileAttr = TMA_Cloud.xCloud.decodeFileAttributes(indent, xml, out data);
                    if (fileAttr != null)
                    {
                        savedTimestamp = fileAttr.modified;
                        fi.Permission = fileAttr.permission;
                    }
                    string docBody = data;
                    // A valid XML wrapper with an empty body is rejected below as "Invalid file
                    // contents".
                    if (docBody != "")
                    {
                        // The new window is placed at the topmost page's x, just below its grab
                        // bar. For example, a topmost page at (40,100) puts the new one at (40,
                        // 100 + kDef_GrabBar_Height); with no page open it goes to (0,0).
                        int tryX = 0;
                        int tryY = 0;
                        MyPageDiag tN = APP.getTopmostPageDiag();
                        if (tN != null)
                        {
                            tryX = tN.myX;
                            tryY = tN.myY + SysConst.kDef_GrabBar_Height;
                        }

                        bool isFileNew = true;
                        // isFileNew is always passed as true from here.
                        panel = APP.LoadPagesFromXml(indent,
                                        docBody, theName, savedTimestamp,
                                        wasLocalErr, fi,
                                        SkipRefresh, isFileNew);

                        panel.setisCascaded(indent, isCascaded);

                        // If we are filling the screen, all good, just create as is.
                        // If we are tiling, then set to the old window's size.
                        MyForms.MyFormType form = MyForms.getForm(MyForms.eForms.eForm_Editor);

                        // The usable area is the editor form's header width by the form's height
                        // minus the header's height.
                        MySize tSize = new MySize(form._myHeaderPnl.myW,
                                form.myH - form._myHeaderPnl.myH);
                        MyLogicalDiagBase intermediate = APP.CurrentActivePage.Get_myLogWin();

                        int tWidth = tSize.Width;
                        // Height is whatever is left below tryY, with a floor of 200. For example,
                        // a 900-high form with a 60-high header leaves 840; with tryY 130 that
                        // gives 710, and with tryY 700 the 140 is raised to 200.
                        int tHeight = tSize.Height - tryY;
                        if (tHeight < 200)
                        {
                            tHeight = 200;
                        }
                        // A cascaded window is half its parent's width and only two grab bars
                        // tall, so it replaces the sizes worked out above.
                        if (isCascaded)
                        {
                            tWidth = intermediate._myParent.myW / 2;
                            tHeight = SysConst.kDef_GrabBar_Height * 2;

                            tSize.SetWidth(tWidth, indent);
                            tSize.SetHeight(tHeight, indent);
                        }
                        if (APP.CurrentActivePage == null)
                        {
                            eErr = "Invalid file xml";
                            return false;
                        }

                        // The topmost page after loading receives fi and the cascade flag, so its
                        // file info and the panel's cascade state agree.
                        APP.getTopmostPageDiag().myFileInfo = fi;
                        APP.getTopmostPageDiag().setisCascaded(indent, isCascaded);
                        if (intermediate.hasParent)
                        {
                            // With a parent, the width is capped at the parent's width, so the
                            // window never extends past it.
                            tWidth = Math.Min(intermediate._myParent.myW, tWidth);
                        }

                        bool forceIt = true;
                        // forceIt makes the move and resize apply even if the page already reports
                        // this position and size.
                        intermediate.myMove(indent, new MyPoint(tryX, tryY), new MySize(tWidth, tHeight),
                                              forceIt, false, false);
                    }
                    else
                    {
                        eErr = "Invalid file contents";
                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}     {2}",
                                         indent, theName, xml), DebugStuff.MyDebug.kDeepStack);
                        return false;
                    }
                }
                else
                {
                    //new (empty) file
                    eErr = TMA_Cloud.xCloud.kEmptyFileMsg;
                    // XML that fails the validity check is treated as a new, empty file, and eErr
                    // carries the cloud's empty-file message.
                    return false;
                }
            }
            catch (Exception e)
            {
                // Any exception while opening is logged without an assert and reduced to one
                // generic error.
                DebugStuff.Global.DumpException_no_Assert(e, "");
                eErr = "Invalid file or not-found";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Applies one kind of notification to a single file and reports through the return value
        /// whether anything was acted on. It returns false when no branch acted and also when an
        /// exception is caught.
        /// </summary>
        public static bool UpdateFile____Guid(string indent, TMA_Cloud.MyFileInfo file_on_list, MyPageDiag open_page,
                        string xml_from_push_notify, TMA_Cloud.eNotify whichNotify, bool debug_this=false)
        {
            bool changed = false;
            try
            {
                // The three log lines only print when debug_this is set; UpdateFile_Guid passes
                // its live-share debug flag here.
                if (debug_this)
                {
                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} handle file: {1}",
                                    indent, file_on_list.ToString()), false);
                }
                if (debug_this)
                {
                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} whichNotify: {1}",
                                    indent, whichNotify), false);
                }
                if (debug_this)
                {
                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} open_page: {1}",
                                    indent, open_page?.namedPtr), false);
                }
                // An unshared file takes this branch whatever the notification kind, and it always
                // reports a change, so at least the list and button get refreshed.
                if (!file_on_list.isShared)
                {
                    //make sure file is closed
                    if (open_page != null)
                    {
                        // HandleOpenShareFiles may close the window here when the file sits in the
                        // share-file directory.
                        MyFilePicker.HandleOpenShareFiles(indent, open_page.GetChild_myGrabBar(), file_on_list);
                        changed = true;
                    }
                    else
                    {
                        //we don't have it open, just refresh the list/button
                        changed = true;
                    }
                }
                else switch (whichNotify)
                {
                    // Unlisted notification kinds do nothing and leave changed false.
                    default:
                        if (debug_this)
                        {
                            DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} Notification NOT set",
                                    indent), false);
                        }
                        break;
                    // Editor changes refresh the grab bar, then its colors and icon, then the side
                    // button panel and the editor header, in that order, but only for an open
                    // page.
                    case TMA_Cloud.eNotify.editby:
                        if (open_page != null)
                        {
                            //let them see whose editing it in side menu button header
                            MyFilePicker.HandleOpenShareFiles(indent, open_page.GetChild_myGrabBar(), file_on_list);
                            Do_GrabbarColorAndIcon(indent, file_on_list, open_page);
                            MyForms.Form_Editor._mySideButPnl.refreshMe_BM(indent, "");
                            MyForms.Form_Editor._this_.refreshHeader(indent);
                            changed = true;
                        }
                        break;
                    // For a shared file with an open page, this refreshes the same four parts as
                    // the editor case and always reports a change.
                    case TMA_Cloud.eNotify.share:
                        if (debug_this)
                        {
                            DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} eNotify.share: ",
                                    indent), false);
                        }
                        if (open_page != null)
                        {
                            if (!file_on_list.isShared
                                    && file_on_list.isInShareFileDir)
                            {
                                //no longer shared - close the win
                                open_page.Get_myGrabBar(false)?._my_Close(null);
                            }
                            else
                            {
                                MyFilePicker.HandleOpenShareFiles(indent, open_page.GetChild_myGrabBar(), file_on_list);
                                Do_GrabbarColorAndIcon(indent, file_on_list, open_page);
                                MyForms.Form_Editor._mySideButPnl.refreshMe_BM(indent, "");
                                MyForms.Form_Editor._this_.refreshHeader(indent);
                            }
                            changed = true;
                        }
                        break;
                    // A help-flag change only redoes the grab bar's share layout; the icon itself
                    // is set in Do_setupGrabBarColors.
                    case TMA_Cloud.eNotify.helpflag:
                        if (open_page != null)
                        {
                            MyFilePicker.HandleOpenShareFiles(indent, open_page.GetChild_myGrabBar(), file_on_list);
                            changed = true;
                        }
                        break;
                    case TMA_Cloud.eNotify.mod:
                        if (debug_this)
                        {
                            DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} eNotify.mod: {1}",
                                    indent, xml_from_push_notify), DebugStuff.MyDebug.kNoTrim);
                        }
                        //make sure its not me, and not paused
                        if (file_on_list.EditedBy != MyCntx.Current_Login.UserName
                                && !isUpdatePause)
                        {
                            //modification. this is where we need to force a refresh
                            Do_FileReload(indent, file_on_list, open_page, xml_from_push_notify, debug_this);
                            changed = true;
                        }
                        break;
                }

                if (APP.Debug_BackgroundPing)
                {
                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} Update flags on our file lists {1}",
                                    indent, file_on_list.ToString()), false);
                }
            }
            catch (Exception ex)
            {
                DebugStuff.Global.DumpException_no_Assert(ex, "");
                return false;   //oups
            }

            return changed;
        }
        
        /// <summary>
        /// Handles a pushed file record: it finds the local copy, copies the changed fields onto
        /// it, and sends each detected change to UpdateFile____Guid for the open page. Each path
        /// shown returns false, including the exception path.
        /// </summary>
        public static bool UpdateFile_Guid(string indent, TMA_Cloud.MyFileInfo file,
                        string xml_from_push_notify, 
                        bool changeEditor=false)       //for color switching since we
                                                        //      lost our grabbar modified bool
        {
            bool local_Debug = APP.Debug_LiveShare;
            try
            {
                MyLinkedList<MyPageDiag> open_files = MyForms.Form_Editor.getOpenFiles(indent);
                if (local_Debug)
                {
                    DebugStuff.MyDebug.DPrint_eyeCatcher(DebugStuff.Global.sprintf("{0} file.Notification: {1}         look for fileID on our lists {2}",
                                indent, file.Notification.ToString(), file.ToString()));
                }

                // First looks in the directory tree; an open page found below replaces this match.
                TMA_Cloud.MyFileInfo file_on_list = FindFileInfo_forFileID(
                                                indent, MyFileSystem.myRootFileInfo, file.FileID);

                if (file_on_list == null)
                {
                    if (local_Debug)
                    {
                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} file.FileID not found on our lists {1}",
                                indent, file.FileID), false);
                    }

                    //Refresh when file share/unshared
                    if (file.Notification == TMA_Cloud.eNotify.share)
                    {
                        bool forceRefresh = true;
                        if (!_this_.Refresh_myShare_files(indent, null, forceRefresh))
                        {
                            DebugStuff.MyDebug.DoAssert(false, "Cannot fail to refresh share files here. ");
                        }
                        if (local_Debug)
                        {
                            DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} Done refreshing the share files {1}",
                                    indent, file.FileID), false);
                        }
                    }
                }

                MyPageDiag page_matching = null;
                // An open page's own file info takes precedence over the list entry, so the
                // updates below land on the object that the page displays.
                foreach (MyPageDiag open_page in open_files)
                {
                    if (local_Debug)
                    {
                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} open_files_list: {1}",
                                indent, open_page.fileInfo?.ToString()), false);
                    }
                    if(open_page.fileInfo != null && open_page.fileInfo.FileID == file.FileID)
                    {
                        file_on_list = open_page.fileInfo;
                        page_matching = open_page;
                        break;
                    }
                }
                // Only a file that is neither on the lists nor open is dropped.
                if (file_on_list == null)
                {
                    if (local_Debug)
                    {
                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} file isn't open or on our lists: {1}",
                                indent, file?.ToString()), false);
                    }
                    return false;
                }
                // The change flags are worked out before any field is copied, because copying
                // makes the two records equal.
                bool helpFlagChange = !(
                        file_on_list.isHelpFlag == file.isHelpFlag);

                bool shareChanged = !(
                        file_on_list.isShared == file.isShared);
                bool editorChanged = (file_on_list.EditedBy != file.EditedBy);
                bool isModified = (file.Notification == TMA_Cloud.eNotify.mod);

                // A modification made by the current user is never treated as a remote change.
                if (file.EditedBy == MyCntx.Current_Login.UserName)
                    isModified = false; //our own mod, no false mods
                // The flags are copied before dispatch, so each call below sees the new values.
                // For example, a record with isShared false makes every call go through the
                // unshared branch of UpdateFile____Guid, whatever kind is passed.
                file_on_list.Modified = file.Modified;
                file_on_list.isHelpFlag = file.isHelpFlag;

                file_on_list.isDeleted = file.isDeleted;

                file_on_list.isShared = file.isShared;
                file_on_list.EditedBy = file.EditedBy;

                if (page_matching != null)
                {
                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} file_on_list: {1}  ",
                            indent, file_on_list.ToString()), false);
                    // The kinds are sent in a fixed order: mod, then helpflag, then share, then
                    // editby. One record can trigger several of them.
                    if (isModified)
                    {
                        UpdateFile____Guid(indent, file_on_list, page_matching, xml_from_push_notify, TMA_Cloud.eNotify.mod, local_Debug);
                    }
                    if (helpFlagChange)
                    {
                        UpdateFile____Guid(indent, file_on_list, page_matching, xml_from_push_notify, TMA_Cloud.eNotify.helpflag, local_Debug);
                    }
                    if (shareChanged)
                    {
                        UpdateFile____Guid(indent, file_on_list, page_matching, xml_from_push_notify, TMA_Cloud.eNotify.share, local_Debug);
                    }
                    // The non-short-circuit | lets changeEditor force the editby pass even when
                    // the editor name is unchanged, which redoes the colors.
                    if (editorChanged | changeEditor)
                    {
                        UpdateFile____Guid(indent, file_on_list, page_matching, xml_from_push_notify, TMA_Cloud.eNotify.editby, local_Debug);
                    }
                }
                else
                {
                    if (local_Debug)
                    {
                        DebugStuff.MyDebug.DPrint_eyeCatcher(DebugStuff.Global.sprintf("{0} open_page not found: {1}",
                                indent, file.ToString()));
                    }
                }

                bool refreshShares = true;
                if (local_Debug)
                {
                    DebugStuff.MyDebug.DPrint_eyeCatcher(DebugStuff.Global.sprintf("{0} file_on_list: {1}  ",
                            indent, file_on_list.ToString()));
                }
                // The share-file lists are refreshed after every handled record, whether or not a
                // page was open.
                if (!_this_.Refresh_myShare_files(indent, null, refreshShares))
                {
                    DebugStuff.MyDebug.DoAssert(false, "Cannot fail to refresh share files here. ");
                }
                return false;
            }
            catch (Exception ex)
            {
                DebugStuff.Global.DumpException_no_Assert(ex, "");
                return false;   //oups
            }
        }

        /// <summary>
        /// Syncs an open window's grab bar with the file's share state. The window is closed when
        /// the file is no longer shared, or has been deleted, and lives in the share-file
        /// directory; otherwise the grab bar is rebuilt. Nothing happens if gb or fi is null.
        /// </summary>
        public static void HandleOpenShareFiles(string indent, MyGrabBar gb, TMA_Cloud.MyFileInfo fi)
        {
            bool debug_this = true;
            if (gb != null && fi != null)
            {
                if (debug_this)
                {
                    DebugStuff.MyDebug.DPrint_whereFrom(DebugStuff.Global.sprintf("{0} fi: {1}",
                                    indent, fi?.ToString()), false);
                }
                // The editor name is copied onto the grab bar's own file info before anything
                // else, so it is updated even when the grab bar has no share button.
                gb.fileInfo.EditedBy = fi.EditedBy;
                MyDiagButton shareFile = gb._myShareFileButton;
                // Without a share button, the layout, close and refresh steps are all skipped.
                if (shareFile != null)
                {
                    if (debug_this)
                    {
                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} have button",
                                    indent), false);
                    }
                    if (!fi.isShared || fi.isDeleted)
                    {
                        if (debug_this)
                        {
                            DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} not shared",
                                    indent), false);
                        }
                        if (fi.isInShareFileDir)
                        {
                            if (debug_this)
                            {
                                DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} close the unshared file",
                                    indent), false);
                            }
                            // Closing the window ends the method, so no layout work runs on it
                            // afterward.
                            gb._my_Close(null);
                            return;
                        }
                    }

                    bool doHeader = true;
                    bool changedFileName = true;
                    // The grab bar is rebuilt with its header and file name first, then header
                    // colors, then the parent's size layout, then a repaint; the colors and sizes
                    // depend on the new layout.
                    gb.setupGrabBarLayout(indent, doHeader, changedFileName);

                    MyGrabBar.HandleHeaderColors(indent, gb.Get_myPageDiag(), changedFileName);

                    gb._myParent.CalcSizeLayout(indent, eDebug.Turn_Off);
                    APP.RefreshMe(indent, gb._myParent);
                }
            }
        }
        /// <summary>
        /// Chooses grab-bar and resize-bar colors for a page from the file's state. Shared files
        /// get monitor or editing colors and a palm icon; others get read-only or plain editing
        /// colors. A page without a grab bar is left untouched, while a missing resize bar is
        /// tolerated.
        /// </summary>
        public static void Do_setupGrabBarColors(string indent, TMA_Cloud.MyFileInfo fi, MyPageDiag panel)
        {
            bool debug_this = false;
            debug_this = true;
            MyGrabBar gb = panel.GetChild_myGrabBar();
            MyResizeBar rb = panel.GetChild_myResizeBar();
            if (gb == null)
            {
                return;
            }
            if (debug_this)
            {
                DebugStuff.MyDebug.DPrint_whereFrom(DebugStuff.Global.sprintf("{0} fi: {1}",
                                indent, fi.ToString()), false);
            }
            if (fi.isShared)
            {
                if (debug_this)
                {
                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} fi is shared",
                                   indent), false);
                }
                // isCurrent means the current user is the editor, and isOtherEditing means someone
                // else is; both stay false when EditedBy is not valid.
                bool isOtherEditing = false;            //like green grabbars
                bool isCurrent = false;
                //set palm icon
                if (fi.isHelpFlag)
                {
                    // The help-flag button shows the flagged palm icon or the plain one, so it is
                    // reset on every call.
                    MyForms.setButton_icon(indent, gb._myHelpFlagButton, Entity.Palm_Flagged);
                }
                else
                {
                    MyForms.setButton_icon(indent, gb._myHelpFlagButton, Entity.Palm);
                }

                if (APP.isValid(fi.EditedBy))
                {
                    if (debug_this)
                    {
                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} setEditor_Icon: {1}",
                                    indent, fi.EditedBy), false);
                    }
                    if (fi.EditedBy == MyCntx.Current_Login.UserName)
                        isCurrent = true;
                    else
                        isOtherEditing = true;
                }

                // The current user as editor always gets editing colors, even on a read-only file
                // or phone. Otherwise read-only access or another editor gives monitor colors. For
                // example, shared, read-only and no editor gives monitor colors, while shared,
                // writable and no editor gives editing colors.
                if (((fi.isReadOnly("") || APP.isPhone_ReadOnly)
                                    || isOtherEditing)
                        && !isCurrent)
                {
                    //setup monitor colors
                    gb?.setupSharedMonitorColors(indent);
                    rb?.setupSharedMonitorColors(indent);
                }
                else
                {
                    gb?.setupSharedEditingColors(indent);
                    rb?.setupSharedEditingColors(indent);
                }
            }
            else if (fi.isReadOnly("") || APP.isPhone_ReadOnly)
            {
                if (debug_this)
                {
                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} fi is read only",
                                    indent), false);
                }
                gb?.setupReadOnlyColors(indent);
                rb?.setupReadOnlyColors(indent);
            }
            else
            {
                if (debug_this)
                {
                    DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0} fi is editing color (plain gray)",
                                    indent), false);
                }
                gb?.setupEditingColors(indent);
                rb?.setupEditingColors(indent);
            }
        }

        /// <summary>
        /// Redoes a page's grab-bar colors and icon, then repaints unless SkipRefresh is set; it
        /// always returns true. fi must not be null, since it is read to build the log prefix.
        /// </summary>
        public static bool Do_GrabbarColorAndIcon(string indent, TMA_Cloud.MyFileInfo fi,
                           MyPageDiag pageDiag, bool SkipRefresh = false)
        {
            // The prefix tags every nested log line from this call with the file and its editor.
            indent = indent + "GB-Reload " + fi.namedPtr +
                            ": " + fi.EditedBy + ": ";

            // The colors are set before the icon, and both before the repaint, so one refresh
            // shows all of them.
            Do_setupGrabBarColors(indent, fi, pageDiag);

            pageDiag?.GetChild_myGrabBar()?.setGrabBar_Icon(indent,
                                        APP.getIcon(indent, fi));

            if(!SkipRefresh)
            {
                APP.RefreshMe(indent, pageDiag);
            }
            return true;
        }
    }
}
