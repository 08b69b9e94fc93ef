/*
 * Builds the small icon buttons that sit on file-picker rows and grab bars, handles their clicks,
 * and moves through the picker's directory tree. Most click handlers check the button's enable
 * state or find the owning row or grab bar, log a touch annotation, and then either queue the real
 * work with APP.addMyToDo or send an editor-permission request through xCloud. Checkbox marking
 * keeps every marked file under one parent folder and rebuilds the checkbox button to match.
 * Directory navigation relies on a depth-first search of MyFileSystem.myRootFileInfo for the last
 * open directory, and it shares state through lastOpened_Dir, DirStackList and the isOpen flags on
 * each entry.
 */
using System;
using System.Windows.Forms;

using System.Collections.Generic;

using PdfSharp.Pdf;
using System.Linq;
using System.Security.Cryptography;
using System.IO;
using System.Media;

using System.Windows;

using System.Net.WebSockets;
using System.Net.NetworkInformation;
using System.Linq.Expressions;
using Microsoft.VisualBasic.Logging;
using System.Threading;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Management;
using Microsoft.VisualBasic;

using TMA_Cloud;
using DebugStuff;
using static DebugStuff.Global;
using static FenvaTra.MyForms;
using static FenvaTra.ML;

namespace FenvaTra {
    public partial class MyFilePicker {
        /// <summary>
        /// Builds a square height-by-height button docked right with a clear background, always
        /// starting on the NotListening icon; tagging it as Call is what lets code find it later
        /// with GetChild_myDiagButton by type.
        /// </summary>
        public static MyDiagButton MakeSpeakerButton(string indent, MyFileInfo fi, int height, Func<object, eKeyBehavior> up) {
            if (APP.Debug_BackgroundPing) {
                MyDebug.DPrint(sprintf("{0}", indent));
            }

            MyDiagButton m = new MyDiagButton(indent, new MyXml(mo(Entity.Palm, "")), "CallBut", new MyRectangle(height, height), new MyTouches(up, MyButton.Button_Down));
            m.SetChildren_FontSize(indent, SysConst.kPicker_Time_FontSize);
            setButton_icon(indent, m, Entity.NotListening);
            m.setDocked_Right();
            m._myBackgroundColor = MyColors.Clear;
            m.myToolTips = createToolTips("Answers or turns microphone on", "to send voice to others monitoring.", "", "", "", "", "", "");
            m.ButtonType = eDiagCheckBoxType.Call;
            return m;
        }

        /// <summary>
        /// Same square, right-docked layout as the speaker button, but it starts on the MicOff icon
        /// and is tagged Mute so type lookups can tell the two apart.
        /// </summary>
        public static MyDiagButton MakeMicButton(string indent, MyFileInfo fi, int height, Func<object, eKeyBehavior> up) {
            if (APP.Debug_BackgroundPing) {
                MyDebug.DPrint(sprintf("{0}", indent));
            }

            MyDiagButton m = new MyDiagButton(indent, new MyXml(mo(Entity.Palm, "")), "MuteBut", new MyRectangle(height, height), new MyTouches(up, MyButton.Button_Down));
            m.SetChildren_FontSize(indent, SysConst.kPicker_Time_FontSize);
            setButton_icon(indent, m, Entity.MicOff);
            m.setDocked_Right();
            m._myBackgroundColor = MyColors.Clear;
            m.myToolTips = createToolTips("Mutes our mic, but keeps listening to call", "", "", "", "", "", "", "");
            m.ButtonType = eDiagCheckBoxType.Mute;

            return m;
        }

        /// <summary>
        /// The icon is chosen from fi.isHelpFlag only at build time; setEntity_HelpFlagButton later
        /// swaps the icon on this same button, found through its Help tag.
        /// </summary>
        public static MyDiagButton MakeHelpFlagButton(string indent, MyFileInfo fi, int height, Func<object, eKeyBehavior> up) {
            if (APP.Debug_BackgroundPing) {
                MyDebug.DPrint(sprintf("{0}", indent));
            }
            MyDiagButton m = new MyDiagButton(indent, new MyXml(mo(Entity.Palm, "")), "HelpBut", new MyRectangle(height, height), new MyTouches(up, MyButton.Button_Down));
            m.SetChildren_FontSize(indent, SysConst.kPicker_Time_FontSize);

            if (fi.isHelpFlag) {
                setButton_icon(indent, m, Entity.Palm_Flagged);
            } else {
                setButton_icon(indent, m, Entity.Palm);
            }

            m.setDocked_Right();
            m._myBackgroundColor = MyColors.Clear;
            m.myToolTips = createToolTips("Hand Raised flag is set to", "get the attention of users", "monitoring this shared file.", "", "", "", "", "");

            m.ButtonType = eDiagCheckBoxType.Help;
            return m;
        }

        /// <summary>
        /// This button is three times as wide as it is tall, so a height of 20 gives 60 by 20. Its
        /// background is null rather than Clear, and it is tagged none instead of one of the
        /// checkbox kinds.
        /// </summary>
        public static MyDiagButton MakePauseUpdateButton(string indent, MyFileInfo fi, int height, Func<object, eKeyBehavior> up) {
            ML.EntityPair ep = Entity.Playback_Pause;

            MyDiagButton m = new MyDiagButton(indent, new MyXml(mo(ep, "")), "PauseBut", new MyRectangle(height * 3, height), new MyTouches(up, MyButton.Button_Down));
            m.setDocked_Right();
            m._myBackgroundColor = null;
            m.ButtonType = eDiagCheckBoxType.none;
            if (APP.Debug_BackgroundPing) {
                MyDebug.DPrint(sprintf("{0} {1}", indent, m?.namedPtr));
            }

            return m;
        }

        /// <summary>
        /// A thin strip 10 wide and fixed_h tall in the grab-bar colour; a click on it is routed to
        /// myEditRequest, which asks to become the editor of the file.
        /// </summary>
        public static MyDiagButton MakeGB_IconButton(string indent, MyFileInfo fi, int fixed_h) {
            MyDiagButton m = new MyDiagButton(indent, new MyXml(mo(Entity.Space, "")), "IconBut", new MyRectangle(10, fixed_h), new MyTouches(myEditRequest, MyButton.Button_Down));
            if (APP.Debug_BackgroundPing) {
                MyDebug.DPrint(sprintf("{0} {1}", indent, m?.namedPtr));
            }

            m.setDocked_Right();
            m._myBackgroundColor = SysConst.kDef_GrabBar_BackColor;
            return m;
        }

        /// <summary>
        /// The checkbox icon is fixed from fi.isMarked when the button is built, so changing the
        /// mark means building a new button (see setEntity_MarkedButton). Unlike the other row
        /// buttons, it is not docked right.
        /// </summary>
        public static MyDiagButton MakeMarkedButton(string indent, MyFileInfo fi, int height) {
            ML.EntityPair ep;
            if (fi.isMarked) {
                ep = Entity.CheckboxFilled_rnd;
            } else {
                ep = Entity.CheckboxEmpty_rnd;
            }

            MyDiagButton m = new MyDiagButton(indent, new MyXml(mo(ep, "")), "MarkedBut", new MyRectangle(height, height), new MyTouches(mySetMarkedFileBut, MyButton.Button_Down));
            m.SetChildren_FontSize(indent, SysConst.kPicker_Time_FontSize);

            m._myBackgroundColor = null;
            m.ButtonType = eDiagCheckBoxType.Marked;
            return m;
        }

        /// <summary>
        /// Asks to become the current editor of a shared file. When the click came through a diag
        /// button whose enable check fails, it stops there. Otherwise it takes the file from a row
        /// or from the owning grab bar and sends the permission request.
        /// </summary>
        public static eKeyBehavior myEditRequest(object o) {
            String indent = MyDebug.GetIndent();

            MyDiagButton bs = (o as MyBase).Get_myDiagButton(false);
            if (bs != null) {
                if (!bs.handleEnableCheck(indent, sendMsg: true)) {
                    return eKeyBehavior.DoNothing;
                }
            }
            // A row click uses the row's own fileInfo; any other object is resolved to its grab
            // bar, and if there is none, nothing is sent.
            if (o is MyRowStk) {
                MyDebug.DPrint(sprintf("{0}Clicked ", indent, (o as MyRowStk)?.namedPtr));
                APP.doWaitingIcon = true;
                xCloud.PermReq_ofShareFile(indent, (o as MyRowStk).fileInfo, out string perf);
                APP.nextPingToSendTime = DateTime.MinValue;  //  Force an update since we just changed what we are sending.
            } else {
                MyGrabBar gr = (o as MyBase).Get_myGrabBar(false);
                if (gr != null) {
                    APP.touchAnnotate_Add(indent, "Request to be the Current Editor of " + gr.fileInfo.FileName);
                    MyDebug.DPrint(sprintf("{0}Clicked ", indent));
                    APP.doWaitingIcon = true;
                    xCloud.PermReq_ofShareFile(indent, gr.fileInfo,  out string ph);
                    APP.nextPingToSendTime = DateTime.MinValue;  //  Force an update since we just changed what we are sending.
                }
            }
            return eKeyBehavior.DoNothing;
        }

        /// <summary>
        /// Gives up editor rights on a shared file. After the release request, it records locally
        /// that the owner is the editor again and saves that through UpdateFile_Guid. When the
        /// click came from a grab bar, it also redoes that bar's layout, colour, icon and size, and
        /// refreshes the editor's side panel and header.
        /// </summary>
        public static eKeyBehavior myEditOff(object o) {
            string indent = MyDebug.GetIndent();

            MyDiagButton bs = (o as MyBase).Get_myDiagButton(false);
            if (bs != null) {
                if (!bs.handleEnableCheck(indent, sendMsg: true)) 
                    return eKeyBehavior.DoNothing;
            }
            MyGrabBar gr = null;
            MyFileInfo fi = null;
            // The waiting icon is turned on before the source is resolved, so it is set on every
            // path that gets past the enable check.
            APP.doWaitingIcon = true;
            if (o is MyRowStk) {
                MyDebug.DPrint(sprintf("{0}Clicked ", indent, (o as MyRowStk)?.namedPtr));
                fi = (o as MyRowStk).fileInfo;
            } else {
                gr = (o as MyBase).Get_myGrabBar(false);
                if (gr != null) {
                    fi = gr.fileInfo;
                }
            }

            xCloud.PermReqOff_ofShareFile(indent, fi, out string perf);

            APP.nextPingToSendTime = DateTime.MinValue;  //  Force an update since we just changed what we are sending.
            // The notification and editor fields are updated right after the release request, so
            // the grab bar redrawn below already shows the owner as editor.
            fi.Notification = eNotify.editby;
            fi.EditedBy = fi.Owner;
            UpdateFile_Guid(indent, fi, null);

            if (gr != null) {
                // Layout is set up before CalcSizeLayout, so the sizes are computed for the layout
                // that was just chosen.
                gr.setupGrabBarLayout(indent);
                Do_GrabbarColorAndIcon(indent, fi, gr.Get_myPageDiag(false));
                gr.CalcSizeLayout(indent);
                Form_Editor._mySideButPnl.refreshMe_BM(indent);
                Form_Editor._this_.refreshHeader(indent);
            }
            return eKeyBehavior.DoNothing;
        }

        /// <summary>
        /// Handler used where sharing is not allowed: it only shows an explanatory tooltip anchored
        /// at MyView_Stk.Orig_Pt. For a row, it uses the tooltips of the row's buttonClicked; any
        /// other object type gets no tooltip.
        /// </summary>
        public static eKeyBehavior mySetShareFileBut_RO(object o) {
            String tt = "LiveShare not available in this directory";
            if (o is MyRowStk) {
                MyDiagButton db = (o as MyRowStk).buttonClicked;
                MyForms.myToolTip_turnOn(tt, MyView_Stk.Orig_Pt, (o as MyRowStk).Get_myView_Stk(false), db.myToolTips);
            } else if (o is MyDiagButton) {
                MyDiagButton db = (o as MyDiagButton);
                MyForms.myToolTip_turnOn(tt, MyView_Stk.Orig_Pt, db.Get_myView_Stk(false), db.myToolTips);
            }

            return eKeyBehavior.DoNothing;
        }

        /// <summary>
        /// The annotation text is based on the current isShared value, so it describes the toggle
        /// about to happen. The toggle itself runs later as an eShareFileBut to-do item that
        /// carries the row.
        /// </summary>
        public static eKeyBehavior mySetShareFileBut(object o) {
            if (o != null) {
                MyRowStk rowStk = (o as MyBase).Get_myRowStk(false);
                if (rowStk != null) {
                    String indent = MyDebug.GetIndent();
                    MyDebug.DPrint(sprintf("{0}Clicked  {1}", indent, rowStk?.namedPtr));
                    if (rowStk.fileInfo.isShared)
                        APP.touchAnnotate_Add(indent, "Turn off Shared for " + rowStk.fileInfo.FileName + " removing external access ");
                    else
                        APP.touchAnnotate_Add(indent, "Turn On Shared for " + rowStk.fileInfo.FileName + " Allowing others to view/edit it");
                    APP.addMyToDo(indent, APP.eToDo.eShareFileBut, rowStk);
                }
            }
            return eKeyBehavior.DoNothing;
        }

        /// <summary>
        /// Follows the same pattern as the share toggle: the annotation reflects the flag's current
        /// state, and the change is queued as an eHelpFlagBut to-do item for the row.
        /// </summary>
        public static eKeyBehavior mySetHelpFlagBut(object o) {
            if (o != null) {
                MyRowStk rowStk = (o as MyBase).Get_myRowStk(false);
                if (rowStk != null) {
                    String indent = MyDebug.GetIndent();
                    MyDebug.DPrint(sprintf("{0}Clicked  {1}", indent, rowStk?.namedPtr));

                    if (rowStk.fileInfo.isHelpFlag)
                        APP.touchAnnotate_Add(indent, "Turn off Help-Hand flag for " + rowStk.fileInfo.FileName);
                    else
                        APP.touchAnnotate_Add(indent, "Turn On Help-Hand flag for " + rowStk.fileInfo.FileName);

                    APP.addMyToDo(indent, APP.eToDo.eHelpFlagBut, rowStk);
                }
            }
            return eKeyBehavior.DoNothing;
        }

        /// <summary>
        /// Queues the same eShareFileBut item as the row handler, but passes the grab bar as its
        /// payload and writes no touch annotation.
        /// </summary>
        public static eKeyBehavior mySetShareFileBut_GB(object o) {
            if (o != null) {
                String indent = MyDebug.GetIndent();
                MyGrabBar gb = (o as MyBase).Get_myGrabBar(false);
                if (gb != null) {
                    MyDebug.DPrint(sprintf("{0}Clicked: {1} ", indent, gb.getFileNameFromTitle()));
                    APP.addMyToDo(indent, APP.eToDo.eShareFileBut, gb);
                }
            }
            return eKeyBehavior.DoNothing;
        }

        /// <summary>
        /// Every assignment is logged along with where it was called from, which makes it easy to
        /// trace which thread or handler stops a recording loop.
        /// </summary>
        public static bool _Recording {
            get => ___Recording;
            set {
                ___Recording = value;
                MyDebug.DPrint_whereFrom(sprintf("setting too: {0}", value));
            }
        }

        /// <summary>
        /// Logs each assignment together with its caller, in the same way as _Recording.
        /// </summary>
        public static bool _Listening {
            get => ___Listening;
            set {
                ___Listening = value;
                MyDebug.DPrint_whereFrom(sprintf("setting too: {0}", value));
            }
        }

        /// <summary>
        /// Blocks the calling thread, waking every 3 seconds, until something else sets _Recording
        /// to false, so it must not run on a thread that has to stay responsive.
        /// </summary>
        public static void DoRecord() {

            MyDebug.DPrint_Output(sprintf("Start Recording --------------------------------------------"));
            _Recording = true;
            while (_Recording) {
                Thread.Sleep(3000);
            }
        }

        /// <summary>
        /// Only raises _Listening and writes a log line; it does not block.
        /// </summary>
        public static void DoPlay() {
            MemoryStream stream = new MemoryStream();
            _Listening = true;
            MyDebug.DPrint_Output(sprintf("Listening done !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!"));
        }

        public static eKeyBehavior myMicBut_GB(object o) {
            String indent = MyDebug.GetIndent();
            return eKeyBehavior.DoNothing;
        }

        public static eKeyBehavior mySpeakerBut_GB(object o) {
            String indent = MyDebug.GetIndent();
            return eKeyBehavior.DoNothing;
        }

        /// <summary>
        /// Grab-bar version of the help-flag toggle: the annotation reflects the current flag, and
        /// the change is queued as an eHelpFlagBut item carrying the grab bar.
        /// </summary>
        public static eKeyBehavior mySetHelpFlagBut_GB(object o) {
            if (o != null) {
                String indent = MyDebug.GetIndent();

                MyDebug.DPrint(sprintf("{0}Clicked {1}", indent, (o as MyBase)?.namedPtr));
                MyGrabBar gb = (o as MyBase).Get_myGrabBar(false);
                if (gb != null) {
                    if (gb.fileInfo.isHelpFlag)
                        APP.touchAnnotate_Add(indent, "Turn off Help-Hand flag for " + gb.fileInfo.FileName);
                    else
                        APP.touchAnnotate_Add(indent, "Turn On Help-Hand flag for " + gb.fileInfo.FileName);
                    MyDebug.DPrint(sprintf("{0}Clicked ", indent));
                    APP.addMyToDo(indent, APP.eToDo.eHelpFlagBut, gb);
                }
            }

            return eKeyBehavior.DoNothing;
        }

        /// <summary>
        /// Toggles the checkbox on a picker row, and only responds when the clicked object is a
        /// MyRowStk. A newly marked file must share a parent folder with every other marked file in
        /// the whole tree. Afterwards, the header shows keyboard hints while marked files remain in
        /// the loaded list.
        /// </summary>
        public static eKeyBehavior mySetMarkedFileBut(object o) {
            if (o != null && o is MyRowStk) {
                int index = (o as MyRowStk).myIndex;

                MyRowStk rowStk = (MyRowStk)o;
                MyFileInfo fi = rowStk.fileInfo;
                String indent = MyDebug.GetIndent();
                MyDebug.DPrint(sprintf("{0}Clicked  {1}", indent, rowStk?.namedPtr));

                if (fi != null) {
                    MyLinkedList<MyFileInfo> ll_curMarked = new MyLinkedList<MyFileInfo>("");
                    // The flag is flipped before the scan so the file just clicked is counted
                    // among the marked ones. When the folder test fails, the flag is cleared again
                    // before the early return, so the file stays unmarked as its checkbox shows.
                    fi.isMarked = !fi.isMarked;
                    MyDiagButton db = rowStk.GetChild_myDiagButton(eDiagCheckBoxType.Marked);

                    if (fi.isMarked) {
                        // All marked files in the tree are collected starting from the root, not
                        // just the current folder, so marks left in other folders also count.
                        getMarked_recur(indent, MyFileSystem.myRootFileInfo, ll_curMarked);
                        if (APP.isValid(ll_curMarked, 1)) {
                            MyFileInfo fi_dir0 = null;
                            // verify it is in the same dir and alert the user if it is not.
                            foreach (MyFileInfo fi_2 in ll_curMarked) {
                                if (fi_dir0 == null)
                                    fi_dir0 = fi_2.parent;
                                if (!ReferenceEquals(fi_dir0, fi_2.parent)) {
                                    APP.SendMsgBox_OK(indent, "Only files/folers in the same", "folder can be combined", MyFormType.myDoNothing_OK);
                                    fi.isMarked = false;
                                    return eKeyBehavior.DoNothing;
                                }
                            }
                        }
                    }
                    // Rebuilds the checkbox so its icon matches the new state; this call also
                    // writes fi.isMarked again.
                    setEntity_MarkedButton(indent, rowStk, fi.isMarked);

                    MyLinkedList<MyFileInfo> ll_Marked = _this_.getMarked_fileInfo(indent, FS_CurrentInfoLoaded);

                    if (APP.isValid(ll_Marked, 1)) {
                        string enter = " ";
                        string delete = " ";
                        string copy = " ";

                        // Windows, Linux and isCrm show Ctrl-C. On other platforms the hints stay
                        // single spaces, so only the button icons and the plain text appear, for
                        // example " to open, ".
                        if (APP.isWin || APP.isLnx || APP.isCrm) {
                            copy = " or <Ctrl-C>";
                            delete = " or <del>";
                            enter = " or <Enter>"; ;
                        }

                        // macOS shows Cmd-C instead; the delete and Enter hints are the same as on
                        // the other desktop platforms.
                        if (APP.isMAC) {
                            copy = " or <Cmd-C>";
                            delete = " or <del>";
                            enter = " or <Enter>"; ;
                        }

                        Form_Picker.setHeaderHelpMessage(indent, "Have checked files. ", Entity.But_FileOpen, enter + " to open, ", Entity.But_FileCopy, copy + " to copy.", Entity.But_FileDelete, delete + " to delete.");
                    } else {
                        Form_Picker.clrHeaderHelpMessage(indent);
                    }

                    Form_Picker._this_.refreshHeader(indent);
                }
            }

            return eKeyBehavior.DoNothing;
        }

        /// <summary>
        /// Replaces the row's Marked button rather than restyling it. RemoveMe returns the slot the
        /// old button held, and the new one is inserted at that same index so the row's child order
        /// is unchanged. isMarked is written first because MakeMarkedButton reads it to choose the
        /// icon. Nothing happens if there is no Marked button or no fileInfo.
        /// </summary>
        public static void setEntity_MarkedButton(string indent, MyRowStk rowStk, bool marked = false) {
            MyDiagButton db = rowStk.GetChild_myDiagButton(eDiagCheckBoxType.Marked);
            if (db != null && rowStk.fileInfo != null) {
                rowStk.fileInfo.isMarked = marked;
                int indexInto = db.RemoveMe(indent, false);
                MyDiagButton newDb = MakeMarkedButton(indent, rowStk.fileInfo, SysConst.kPicker_ListRow_H);
                rowStk.myAddChild(indent, newDb, true, indexInto);
                MyView_Stk.calcSizeLoc_withTempVS(indent, rowStk);
                APP.RefreshMe(indent, rowStk);
            }
        }

        /// <summary>
        /// Unlike the marked checkbox, the help button is updated in place: its icon is swapped and
        /// its background reset to null before the row is refreshed.
        /// </summary>
        public static void setEntity_HelpFlagButton(string indent, MyRowStk rowStk, bool isSet = false) {
            MyDiagButton myDb = rowStk.GetChild_myDiagButton(eDiagCheckBoxType.Help);
            if (myDb != null && rowStk.fileInfo != null) {
                rowStk.fileInfo.isHelpFlag = isSet;
                if (isSet) {
                    setButton_icon(indent, myDb, Entity.Palm_Flagged);
                } else {
                    setButton_icon(indent, myDb, Entity.Palm);
                }

                myDb.Set_myBackgroundColor(indent, null);

                APP.RefreshMe(indent, rowStk);
            }
        }

        /// <summary>
        /// Depth-first walk in which every open directory overwrites lastOpenFi before the walk
        /// descends into it, so the result is the last open directory in visiting order. For
        /// example, for a root list [A open containing B open, C closed] the result is B; if C were
        /// also open with no open children, it would be C. If nothing is open, lastOpenFi keeps the
        /// value passed in, so callers pass null.
        /// </summary>
        public static void getLastOpenDir_recur(string indent, MyLinkedList<MyFileInfo> list, ref MyFileInfo lastOpenFi) {
            // The second assignment leaves tracing off, so none of the DPrint calls in this walk
            // run.
            bool print = true;
            print = false;
            for (int i = 0; i < list.Count; i++) {
                MyFileInfo fiOnList = list.AtIndex(i);
                if (print) {
                    MyDebug.DPrint(sprintf("{0} fiOnList {1}    lastOpenFi: '{2}'", indent, fiOnList.ToString(),
                        lastOpenFi?.FileName));
                }
                if (fiOnList.isDirectory && fiOnList.isOpen) {
                    lastOpenFi = fiOnList;
                    getLastOpenDir_recur(indent + "    ", fiOnList.getList, ref lastOpenFi);
                    if (print) {
                        MyDebug.DPrint(sprintf("{0} fiOnList {1}    lastOpenFi: '{2}'", indent, fiOnList.ToString(),
                            lastOpenFi?.FileName));
                    }
                }
            }
            if (print) {
                MyDebug.DPrint_whereFrom(sprintf("{0}                   lastOpenFi: '{1}'", indent, lastOpenFi?.FileName));
            }
        }

        /// <summary>
        /// Converts a displayed row number into its file entry by counting through the root list
        /// with getFileAtFlatIndex.
        /// </summary>
        public MyFileInfo getFileEntryForDisplayedRow(string indent, int row) {
            return getFileAtFlatIndex(indent, MyFileSystem.myRootFileInfo.getList, row);
        }

        // when we are showing first level can't do any moving up
        public static bool isAtTopLevel(string indent) {
            // The picker counts as top level when no directory anywhere in the tree is open.
            bool atTopLevel = true;
            MyFileInfo lastOpenFi = null;
            getLastOpenDir_recur(indent, MyFileSystem.myRootFileInfo.getList, ref lastOpenFi);
            if (lastOpenFi != null) {
                atTopLevel = false;
            }
            return atTopLevel;
        }

        /// <summary>
        /// Moves up one level by closing the directory that the last-open search finds, then
        /// reloading the picker from the root; when no directory is open, nothing changes.
        /// </summary>
        public void doUpDir(string indent) {
            MyFileInfo lastOpenFi = null;
            getLastOpenDir_recur(indent, MyFileSystem.myRootFileInfo.getList, ref lastOpenFi);
            if (lastOpenFi != null) {
                // if the parent had also been isOpen, open it on next pickerlist refresh
                if (lastOpenFi.parent != null && lastOpenFi.parent.isOpen) {
                    lastOpened_Dir = lastOpenFi;
                } else {
                    lastOpened_Dir = null;
                }
                // The flag is cleared before LoadPickerList_Root, so the reload sees this
                // directory as closed.
                lastOpenFi.isOpen = false;
                LoadPickerList_Root(indent);
            }

        }

        /// <summary>
        /// Resets navigation to the home view. It clears the remembered directory and the directory
        /// stack, force-closes open directories, swaps the root's MyDocs entries for a fresh
        /// top-level set, reloads, and scrolls back to the origin.
        /// </summary>
        public void doHomeFolderBut(string indent) {
            lastOpened_Dir = null;
            DirStackList.Clear("");

            closeOpenDirs_Force(indent, MyFileSystem.myRootFileInfo);

            // The loop runs over a ToArray copy, so removing entries from fi_list inside it does
            // not disturb the iteration.
            MyForEach<MyFileInfo> fe = new MyForEach<MyFileInfo>(MyFileSystem.myRootFileInfo.fi_list.ToArray(), false, -1);

            while (fe.inRange) {
                MyFileInfo fi = fe.current;
                MyDebug.DPrint(sprintf("{0} at myRootFileInfo:  {1}", indent, fi.FileName));
                if (fi.isMyDocsFile)
                    MyFileSystem.myRootFileInfo.Remove(fi);
                fe.next();
            }

            getMyPicker().Get_myDocs_files_top(indent, MyFileSystem.myRootFileInfo);
            LoadPickerList_Root(indent);
            _myFilePickerList.my_ViewStk?.setScrollBy(indent, 0, 0);
        }

        /// <summary>
        /// Goes back one folder in the MyDocs view by reusing the last opened entry, or the top
        /// MyDocs directory when nothing has been opened yet. The entry's PathName is cut to the
        /// path part returned by getPathPartOfFullPathName, its FileID is cleared to Guid.Empty,
        /// and it is marked open before the list reloads from it. If neither entry exists, nothing
        /// happens.
        /// </summary>
        public static eKeyBehavior doDirBackBut(object o) {
            string indent = "doBackDir: ";

            if (Last_MyDocs_DirOpened_fi == null) {
                Last_MyDocs_DirOpened_fi = Form_Picker.top_MyDocs_Directory;
            }

            if (Last_MyDocs_DirOpened_fi != null) {
                string path = MyFileSystem.getPathPartOfFullPathName(Last_MyDocs_DirOpened_fi.PathName);
                Last_MyDocs_DirOpened_fi.isOpen = true;
                Last_MyDocs_DirOpened_fi.FileID = Guid.Empty;
                Last_MyDocs_DirOpened_fi.PathName = path;
                getMyPicker().LoadMyDocs_PickerList(indent, Last_MyDocs_DirOpened_fi);
            }
            return eKeyBehavior.DoNothing;
        }

        /// <summary>
        /// True only when an open directory exists and the last one found is a share-file
        /// directory; with nothing open, the answer is false.
        /// </summary>
        public bool isLastOpenDir_ShareFile(string indent) {
            MyFileInfo lastOpenDir_fi = null;
            getLastOpenDir_recur(indent, MyFileSystem.myRootFileInfo.getList, ref lastOpenDir_fi);

            if (lastOpenDir_fi != null && lastOpenDir_fi.isShareFile_Dir) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The reload is not done here; it is queued as an eReload_FileInfo_all to-do item.
        /// </summary>
        public void doRefreshDir(string indent) {
            APP.addMyToDo(indent, APP.eToDo.eReload_FileInfo_all);
        }

        /// <summary>
        /// Registers an open command under the current user's classes key for the given extension,
        /// with the dot included by the caller, for example ".abc". The value quotes the executable
        /// and "%1", and the shell puts the opened file's path in place of %1. SHChangeNotify with
        /// SHCNE_ASSOCCHANGED then tells the shell that associations changed, so it picks up the
        /// new command.
        /// </summary>
        public static void RegisterForFileExtension(string extension) {
            const string fileAssociationsKey = "Software\\Classes\\";
            string executablePath = "calriza.exe";

            RegistryKey key = Registry.CurrentUser.CreateSubKey(fileAssociationsKey + extension);
            key.CreateSubKey(@"shell\open\command").SetValue("", "\"" + executablePath + "\" \"%1\"");

            key.Close();

            const uint SHCNE_ASSOCCHANGED = 0x8000000;
            const uint SHCNF_IDLIST = 0;
            SHChangeNotify(SHCNE_ASSOCCHANGED, SHCNF_IDLIST, IntPtr.Zero, IntPtr.Zero);
        }

        /// <summary>
        /// Builds the directory label shown in the picker. A null stack gives " unknown dir ", and
        /// an empty stack gives just the separator. When the last stack entry is a MyDocs file, its
        /// full PathName is used. Otherwise each entry's nickname or file name is appended, except
        /// the root, each followed by the separator. For example, a stack of root, Projects, Alpha
        /// with '/' gives "/Projects/Alpha/".
        /// </summary>
        public string GetDirName() {
            string dirName = SysConst.kSeparator.ToString();
            if (DirStackList == null) {
                return " unknown dir ";
            }

            if (DirStackList.Count > 0) {
                if (DirStackList.Last().isMyDocsFile) {
                    dirName = DirStackList.Last().PathName;
                    dirName += SysConst.kSeparator;
                } else {
                    foreach (MyFileInfo mfi in DirStackList) {
                        if (mfi.FileName != SysConst.kRoot_dirName) {
                            string name = mfi.NicknameOrFilename;
                            dirName += name;
                            dirName += SysConst.kSeparator;
                        }
                    }
                }
            }

            return dirName;
        }

        /// <summary>
        /// Shows msg in an OK box with an empty indent and always returns true.
        /// </summary>
        private static bool doMsg(string msg) {
            bool ret = true;

            OpenMsgBox_OKBut("", msg);
            return ret;
        }
    }
}
