/*
 * Builds the rows of the file picker list from a tree of file entries, one row stack per listed
 * entry, going down into each open folder. For each entry LoadPickerList_recur works out whether
 * the current user may edit it and picks an icon and an access suffix. It then lays out spacers,
 * the icon, the name, a date or file count, the share-related buttons and a trailing icon, and
 * registers the row and its number with the picker list. The row counter is passed by reference
 * and shared across the recursion, so a folder's children take the numbers right after the folder.
 * After the rows, the list header is set to the recycle path or the current directory path, and
 * the static Make* methods build the right-docked buttons used on those rows.
 */
using System;
using static FenvaTra.APP;
using static FenvaTra.ML;
using static DebugStuff.MyDebug;
using static FenvaTra.MyForms;
using TMA_Cloud;

namespace FenvaTra // MyFilePicker
{
    public partial class MyFilePicker
    {
        #region recursive rtns

        /// <summary>
        /// Appends a row for each listed entry of list to rowStkList and to the picker list,
        /// starting at rowNum and advancing it by one per row, including rows added by nested
        /// calls. The three bool flags change how names and icons are chosen for children of a
        /// share-file folder, a Files folder or the recycle view. Nested calls pass the open
        /// folder's own flags and always pass false for doingRecycle.
        /// </summary>
        private void LoadPickerList_recur(string indent, MyLinkedList<MyFileInfo> list, ref int rowNum, int dirIndent,
                                                                           MyLinkedList<MyRowStk> rowStkList,
                                                                        bool ThisIs_ShareFile_dir = false,
                                                                        bool ThisIs_Files_dir = false,
                                                                        bool doingRecycle = false,
                                                                        bool __top = true
                                                                       )
        {
            // When on, this sends per-row trace output; the break statements below run whether or
            // not it is set.
            bool debugme = true;

            // The list is walked by index with AtIndex; deleted entries are filtered inside the
            // loop rather than removed from the list.
            for (int li = 0; li < list.Count; li++)
            {
                MyFileInfo fi = list.AtIndex(li);

                // Deleted entries are skipped in the normal view and are listed only when the
                // recycle view is being built.
                if (!fi.isDeleted || doingRecycle)
                {
                    if (debugme) DPrint_Output($"{indent}{MyForms.Form_Picker.doing} row: [{li}]  =============  {fi.ToString()} ");

                    bool isEnabled = false;

                    string displayName = fi.NicknameOrFilename;
                    // For deleted entries the directory path is joined directly in front of the
                    // name.
                    if (fi.isDeleted)
                    {
                        displayName = fi.dirPathStr + fi.NicknameOrFilename;
                    }
                    // This continues rather than returns, so a MyDocs entry is skipped and the
                    // entries after it are still listed.
                    if (fi.isMyDocsFile) continue;



                    // Inside a share-file folder the title comes from GetShareFileTitle instead of
                    // the nickname or file name.
                    if (ThisIs_ShareFile_dir)
                    {
                        displayName = GetShareFileTitle(indent, fi);

                        if (debugme) DPrint($"{indent} row: [{li}]  =============  {displayName} ");
                    }
                    else if (ThisIs_Files_dir)
                    {
                        // SHARE FILE USERS
                        if (!fi.Owner.EndsWith(":Files"))
                        {
                            // Inside a Files folder, an owner that does not already end in
                            // ":Files" is shown as that owner's nickname from the share-file users
                            // plus ":Files"; an owner whose nickname is "nick" shows as
                            // "nick:Files".
                            string nickName = APP.getNicknameFromShareFileUsers(indent, fi.Owner);
                            displayName = nickName + ":Files";
                            if (debugme) DPrint($"{indent} row: [{li}]  =============  {displayName} ");
                        }
                    }

                    // The modification time is kept here; it becomes the right-hand text unless
                    // the entry is a folder.
                    DateTime date = fi.Modified;
                    // makeStackForRow creates the row container for this rowNum on the picker
                    // list, and every later stack for this entry is added as a child of rs.
                    MyRowStk rs = MyForms.makeStackForRow(indent, "picker_", rowNum, _myFilePickerList.myW, _myFilePickerList);
                    rs.fileInfo = fi;

                    bool fiDoneLoading = false;
                    bool thisCanBeShared = false;
                    bool editableGroup = false;

                    bool isInFilesDir = false;

                    // Edit rights are worked out only for entries that are not deleted, so deleted
                    // entries keep editableGroup false unless the TMA rule below applies.
                    if (!rs.fileInfo.isDeleted)
                    {

                        // A group id of 0 counts as no group; otherwise canEditGroup decides for
                        // the logged-in user.
                        if (rs.fileInfo.myGroup != null && rs.fileInfo.myGroup.id != 0)
                        {

                            editableGroup = canEditGroup(indent, rs.fileInfo.myGroup.id, MyCntx.Current_Login.UserName);
                        }
                        // An owner prefixed with the current user name and a colon also makes the
                        // entry editable, and this overrides a false result from the group check.
                        if (rs.fileInfo.Owner != null && rs.fileInfo.Owner.StartsWith(MyCntx.Current_Login.UserName + ":"))
                        {
                            editableGroup = true;
                        }
                    }
                    // A cloud-only entry named exactly "TMA" is editable for the super admin
                    // account, even when it is deleted.
                    if (rs.fileInfo.FileName.Equals("TMA"))
                    {
                        if (
                                (rs.fileInfo.FileLoc == eFileLoc.cloud_only && APP.isSuperAdminAccount)
                           )
                        {
                            editableGroup = true;
                        }
                    }

                    string permssionAccessStr = "";
                    ML.EntityPair iconChar = null;

                    // Branch order matters: the TMA admin case beats share-file folders, which
                    // beat read-only cloud folders, which beat editable ones. Each branch that
                    // finds its folder open sets isOpenDir and fiDoneLoading.
                    if (rs.fileInfo.isDirectory)
                    {
                        if (rs.fileInfo.FileLoc == eFileLoc.cloud_only && rs.fileInfo.FileName.Equals("TMA") && APP.isSuperAdminAccount)
                        {
                            // For the super admin the TMA folder is set to read_write on the entry
                            // itself and labelled "(TMA)".
                            rs.fileInfo.Permission = eFSPermission.read_write;
                            if (debugme) DPrint($"{indent} row: [{li}] TMA editor   {fi.ToString()} ");

                            if (rs.fileInfo.isOpen)
                            {
                                iconChar = SysConst.kFolderOpenIcon_ShCld;
                                rs.isOpenDir = true;
                                fiDoneLoading = true;
                            }
                            else
                            {
                                iconChar = SysConst.kFolderIcon_ShCld;
                            }

                            permssionAccessStr = "  (TMA)";
                        }
                        else if (rs.fileInfo.isShareFile_Dir)
                        {
                            if (debugme) DPrint($"{indent} row: [{li}] isShareFile_Dir   {fi.ToString()} ");

                            if (rs.fileInfo.isOpen)
                            {
                                rs.isOpenDir = true;
                                fiDoneLoading = true;
                            }
                            // Share-file folders use the same large share icon whether open or
                            // closed; only the open-state flags differ.
                            iconChar = Entity.ShareFile_lg;
                        }
                        else if (rs.fileInfo.FileLoc == eFileLoc.cloud_only && !editableGroup && !doingRecycle)
                        {
                            // A cloud-only folder the user cannot edit gets cloud icons and the
                            // "(RO)" suffix; this branch is skipped while building the recycle
                            // view.
                            if (debugme) DPrint($"{indent} row: [{li}] rs.fileInfo {rs.fileInfo.ToString()} ");
                            if (debugme) DPrint($"{indent} row: [{li}] !isShareFile_Dir   {fi.ToString()} ");


                            {
                                if (rs.fileInfo.isOpen)
                                {
                                    iconChar = SysConst.kFolderOpenIcon_Cld;
                                    rs.isOpenDir = true;
                                    fiDoneLoading = true;
                                }
                                else
                                {
                                    iconChar = SysConst.kFolderIcon_Cld;
                                }

                                permssionAccessStr = "  (RO)";
                            }

                        }
                        else if (editableGroup)
                        {
                            // Editable folders are marked read_write on the MyFileInfo itself, so
                            // the change stays on the entry after this row is built.
                            rs.fileInfo.Permission = eFSPermission.read_write;

                            if (debugme) DPrint($"{indent} row: [{li}] canEditGrp   {fi.ToString()} ");

                            {
                                if (rs.fileInfo.isOpen)
                                {
                                    iconChar = SysConst.kFolderOpenIcon;
                                    rs.isOpenDir = true;
                                    fiDoneLoading = true;
                                }
                                else
                                {
                                    iconChar = SysConst.kFolderIcon;
                                }
                            }
                        }
                        else
                        {
                            // Any other folder counts as local and gets the cloud-style folder
                            // icons here, unless it is flagged as a MyDocs entry.
                            if (debugme) DPrint($"{indent} row: [{li}] !cloud_only   {fi.ToString()} ");

                            //  IS  local
                            if (rs.fileInfo.isMyDocsFile)
                            {
                                if (rs.fileInfo.isOpen)
                                {
                                    iconChar = SysConst.kFolderOpenIcon;
                                    rs.isOpenDir = true;
                                    fiDoneLoading = true;
                                }
                                else
                                {
                                    iconChar = SysConst.kFolderIcon;
                                }
                            }
                            else if (rs.fileInfo.isOpen)
                            {
                                iconChar = SysConst.kFolderOpenIcon_Cld;
                                rs.isOpenDir = true;
                                fiDoneLoading = true;
                            }
                            else
                            {
                                iconChar = SysConst.kFolderIcon_Cld;
                            }
                        }
                    }
                    else
                    {

                        // For files, the recycle view takes priority over editability, and an
                        // editable file gets the edit variant of the cloud icon.
                        if (doingRecycle)
                        {
                            if (debugme) DPrint($"{indent} row: [{li}] doingRecycle   {fi.ToString()} ");
                            iconChar = SysConst.kFileIcon;
                        }
                        else if (editableGroup)
                        {
                            if (debugme) DPrint($"{indent} row: [{li}] editable {fi.ToString()} ");
                            iconChar = SysConst.kFileIconCld_Edit;
                        }
                        else if (rs.fileInfo.FileLoc == eFileLoc.cloud_only)
                        {
                            if (debugme) DPrint($"{indent} row: [{li}] cloud_only   {fi.ToString()} ");
                            iconChar = SysConst.kFileIconCld;
                        }
                        else
                        {
                            if (debugme) DPrint($"{indent} row: [{li}] !cloud_only   {fi.ToString()} ");
                            iconChar = SysConst.kFileIcon;
                        }


                        // A file counts as shareable when it sits in a shareable local dir, is
                        // already shared or is a MyDocs file, but never when deleted; this decides
                        // which button cluster is added later.
                        if (
                            rs.fileInfo.isInShareableLocalDir ||
                            rs.fileInfo.isShared ||
                            rs.fileInfo.isMyDocsFile
                            )
                        {
                            if (!rs.fileInfo.isDeleted)
                            {
                                thisCanBeShared = true;
                            }
                        }

                        // A file in a Files folder gets the single LiveShare-not button instead of
                        // the shareable cluster, and that check comes first below.
                        if (rs.fileInfo.isInFilesDir && !rs.fileInfo.isDeleted)
                        {
                            isInFilesDir = true;
                        }
                    }
                    if (debugme) DPrint($"{indent} row: [{li}] icon: {iconChar.getName()}     {fi.ToString()}");

                    // Each spacer is 30 pixels wide, or 15 on a phone.
                    int fileTabPix = 30;
                    if (isPhone)
                    {
                        fileTabPix = 15;
                    }

                    // The icon is inset by a third of the row height. For a row height of 40,
                    // iconPad is (int)13.2 = 13 and the icon side is 27. iOS phones override the
                    // pad with 4 and Android phones with 16.
                    float IconToDisplay_x_ratio = 0.33f;
                    int iconPad = (int)(SysConst.kPicker_ListRow_H * IconToDisplay_x_ratio);
                    if (APP.isIOS && APP.isPhone)
                    {
                        iconPad = 4;
                    }
                    if (APP.isDrd && APP.isPhone)
                    {
                        iconPad = 16;
                    }

                    // dirIndent is reset to 2 here, so each row gets exactly two spacers of
                    // fileTabPix width whatever value the caller passed.
                    dirIndent = 2;
                    for (int i = 0; i < dirIndent; i++)
                    {
                        MyStack child = MyForms.makeStackforSpace(indent);
                        child.Set_fixed_Width(indent, fileTabPix);
                        rs.myAddChild(indent, child);
                    }

                    // An icon is added only when one of the branches above chose one.
                    if (iconChar != null)
                    {
                        // The icon stack and its first child get the same square size, so the
                        // glyph takes up the whole box.
                        MyStack ic = MyForms.makeStackforIcon(indent, iconChar);
                        if (APP.isIOS && APP.isPhone)
                        {
                            iconPad = 4;
                        }
                        if (APP.isDrd && APP.isPhone)
                        {
                            iconPad = 16;
                        }
                        // The side length is the row height minus the pad; the phone pads are
                        // applied again just above with the same values.
                        int icon_side_len = SysConst.kPicker_ListRow_H - iconPad;

                        ic.Set_fixed_Size(indent, icon_side_len, icon_side_len);
                        ic.ChildFirst()?.Set_fixed_Size(indent, icon_side_len, icon_side_len);

                        rs.myAddChild(indent, ic);

                        // phone space
                        if (APP.isDrd || (APP.isIOS && APP.isPhone))
                        {
                            MyStack bigger = MyForms.makeStackforSpace(indent);
                            bigger.Set_fixed_Width(indent, fileTabPix);
                        }

                        {
                            // An unsized spacer separates the icon from the name.
                            MyStack foo = MyForms.makeStackforSpace(indent);
                            rs.myAddChild(indent, foo);
                        }
                    }

                    string prefix = "   ";
                    prefix = "";

                    // The name text is the display name plus any access suffix such as "  (RO)" or
                    // "  (TMA)"; prefix ends up empty.
                    MyStack nameCont = MyForms.makeStackfromString(indent, prefix + displayName + permssionAccessStr, eHorzAlign.Left);
                    // The minimum height equals the row height, so a short name still fills the
                    // row vertically.
                    nameCont.Set_fixed_MinSize( indent, new MySize( 0, SysConst.kPicker_ListRow_H ));
                    nameCont.SetChildren_FontSize(indent, SysConst.kPicker_Dir_FontSize);
                    rs.myAddChild(indent, nameCont);

                    if (debugme) DPrint($"{indent} row: [{li}] icon: {iconChar.getName()}     {fi.ToString()}");


                    // The stored time is converted to local time and then formatted with the
                    // current culture's default format.
                    string Modified = date.ToLocalTime().ToString();


                    // MAKE THE DATE   STACK
                    {
                        // A time whose text contains one fixed date string is shown as a single
                        // blank.
                        if (Modified.Contains("7/1/1994"))
                        {
                            Modified = " ";
                        }

                        //  FIX THE  DIR STATS 
                        if (
                             rs.fileInfo.isDirectory
                             && !rs.fileInfo.isMyDocsFile
                             )
                        {
                            // Folders other than MyDocs show their file count instead of a date.
                            // dirContents returns two counts and only fCnt is shown, so 12 gives
                            // "12  files".
                            rs.fileInfo.dirContents(indent, out int lCnt, out int fCnt);
                            Modified = DebugStuff.Global.sprintf("{0}  files", fCnt);
                        }


                        // MyDocs entries get no right-hand text at all.
                        if (!rs.fileInfo.isMyDocsFile)
                        {
                            MyStack c1 = MyForms.makeStackfromString(indent, Modified + MyForms.kRightJustifyPad, eHorzAlign.Right);
                            c1.SetChildren_FontSize(indent, SysConst.kPicker_Time_FontSize);
                            c1.setDocked_Right();
                            rs.myAddChild(indent, c1);
                        }
                    }




                    // At most one of the two button sets is added: the LiveShare-not button for
                    // files in a Files folder, or the share cluster for shareable files.
                    if (isInFilesDir)
                    {
                        MyDiagButton Live_Not_Button = MakeLiveShare_Not_But(indent, rs.fileInfo, SysConst.kPicker_ListRow_H);
                        rs.myAddChild(indent, Live_Not_Button);
                    }
                    else if (thisCanBeShared)
                    {

                        // All four buttons are built before any is added, because each
                        // getButtonTip_for call below receives the whole set alongside the button
                        // being judged.
                        MyDiagButton EditReq_Button = MakeEditReq_Button(indent, rs.fileInfo, SysConst.kPicker_ListRow_H);
                        MyDiagButton EditOff_Button = MakeEditOff_Button(indent, rs.fileInfo, SysConst.kPicker_ListRow_H);
                        MyDiagButton ShowHelp_Button = MakeHelpFlagButton(indent, rs.fileInfo, SysConst.kPicker_ListRow_H, mySetHelpFlagBut);
                        ShowHelp_Button?.setDocked_Right();
                        MyDiagButton ShareFileButton = MakeShareFileButton(indent,rs.fileInfo, SysConst.kPicker_ListRow_H, mySetShareFileBut);

                        MyFileInfo f = rs.fileInfo;
                        // The owner and editor checks compare the exact user name, unlike the
                        // prefix test used for editableGroup above.
                        bool thisIsOwner = f.Owner == MyCntx.Current_Login.UserName;
                        bool thisIsEditor = f.EditedBy == MyCntx.Current_Login.UserName;

                        MyDiagButton H_But = ShowHelp_Button;
                        // Each button and its first child are sized five pixels smaller than the
                        // row height.
                        H_But?.Set_fixed_Height(indent, SysConst.kPicker_ListRow_H - 5);
                        H_But?.ChildFirst()?.Set_fixed_Width(indent, SysConst.kPicker_ListRow_H - 5);
                        H_But?.ChildFirst()?.Set_fixed_Height(indent, SysConst.kPicker_ListRow_H - 5);

                        MyButtonTip.ToolTip_Contents HTip = new MyButtonTip.ToolTip_Contents(indent, H_But);
                        bool isOpenDIr = false;
                        // The returned tip contents replace HTip, and its disconnected flag
                        // decides whether the help button is shown at all.
                        HTip = MyGrabBar.getButtonTip_for(indent, H_But, MyColors.Black, f, isOpenDIr,
                            thisIsOwner, thisIsEditor, HTip, ShowHelp_Button, null, null, ShareFileButton,
                            null, EditReq_Button, EditOff_Button, debugme);
                        if (!HTip.disconnected)
                        {
                            rs.myAddChild(indent, H_But);
                        }



                        MyDiagButton EO_But = EditOff_Button;
                        EO_But?.Set_fixed_Height(indent, SysConst.kPicker_ListRow_H - 5);
                        EO_But?.ChildFirst()?.Set_fixed_Width(indent, SysConst.kPicker_ListRow_H - 5);
                        EO_But?.ChildFirst()?.Set_fixed_Height(indent, SysConst.kPicker_ListRow_H - 5);

                        var EOTip = new MyButtonTip.ToolTip_Contents(indent, EO_But);
                        bool isOpenDIr2 = false;
                        EOTip = MyGrabBar.getButtonTip_for(indent, EO_But, MyColors.Black, f, isOpenDIr2,
                                        thisIsOwner, thisIsEditor, EOTip, ShowHelp_Button, null, null, ShareFileButton,
                                        null, EditReq_Button, EditOff_Button, debugme
                                );
                        // The edit-off button is added only when its tip is not disconnected, and
                        // its glyphs are recoloured when the tip supplies a color.
                        if (!EOTip.disconnected)
                        {
                            rs.myAddChild(indent, EO_But);
                            if (EOTip.color != null)
                            {
                                EO_But.setFontColor_recurse(indent, EOTip.color);
                            }
                        }




                        MyDiagButton ER_But = EditReq_Button;
                        if (debugme) DPrint($"{indent} button {ER_But.namedPtr}   get state  ");

                        ER_But?.Set_fixed_Height(indent, SysConst.kPicker_ListRow_H - 5);
                        ER_But?.ChildFirst()?.Set_fixed_Width(indent, SysConst.kPicker_ListRow_H - 5);
                        ER_But?.ChildFirst()?.Set_fixed_Height(indent, SysConst.kPicker_ListRow_H - 5);


                        MyButtonTip.ToolTip_Contents ERTip = new MyButtonTip.ToolTip_Contents(indent, ER_But);
                        bool isOpenDIr3 = false;
                        ERTip = MyGrabBar.getButtonTip_for(indent, ER_But, MyColors.Black, f, isOpenDIr3,
                                        thisIsOwner, thisIsEditor, ERTip, ShowHelp_Button, null, null, ShareFileButton,
                                        null, EditReq_Button, EditOff_Button, debugme
                                );
                        // The edit-request button is left out for the user who already holds the
                        // edit privilege, and also when its tip is disconnected.
                        if (!thisIsEditor && !ERTip.disconnected)
                        {

                            if (debugme) DPrint($"{indent} button {ER_But.namedPtr}   set font color to {ERTip.color?.ToString()} ");

                            rs.myAddChild(indent, ER_But);
                            if (ERTip.color != null)
                            {
                                ER_But.setFontColor_recurse(indent, ERTip.color);
                            }

                        }





                        MyDiagButton SF_But = ShareFileButton;
                        SF_But?.Set_fixed_Height(indent, SysConst.kPicker_ListRow_H - 5);
                        SF_But?.ChildFirst()?.Set_fixed_Width(indent, SysConst.kPicker_ListRow_H - 5);
                        SF_But?.ChildFirst()?.Set_fixed_Height(indent, SysConst.kPicker_ListRow_H - 5);


                        MyButtonTip.ToolTip_Contents SFTip = new MyButtonTip.ToolTip_Contents(indent, SF_But);
                        bool isOpenDIr4 = false;
                        SFTip = MyGrabBar.getButtonTip_for(indent, SF_But, MyColors.Black, f, isOpenDIr4,
                                        thisIsOwner, thisIsEditor, SFTip, ShowHelp_Button, null, null, ShareFileButton,
                                        null, EditReq_Button, EditOff_Button, debugme
                                );
                        // The share button is gated on the tip's disabled flag rather than
                        // disconnected, unlike the other three buttons.
                        if (!SFTip.disabled)
                        {

                            if (debugme) DPrint($"{indent} ShareFileButton enabled: {SF_But.namedPtr}");
                            rs.myAddChild(indent, SF_But);
                            if (SFTip.color != null)
                            {
                                SF_But.setFontColor_recurse(indent, SFTip.color);
                            }
                        }
                        else
                        {
                            if (debugme) DPrint($"{indent} ShareFileButton disabled: {SF_But.namedPtr}");
                        }




                        // SHARE COLORING
                        if (rs.fileInfo.isShared)
                        {
                            // Shared rows are tinted with the editing colour when the current user
                            // is the editor, and with the read-only colour otherwise.
                            if (rs.fileInfo.EditedBy == MyCntx.Current_Login.UserName)
                            {
                                rs._myBackgroundColor = MyGrabBar.kSharedEditingColor;
                            }
                            else
                            {
                                rs._myBackgroundColor = MyGrabBar.kReadOnlyColor;
                            }

                            if (debugme) DPrint_eyeCatcher($"{indent} {rs.fileInfo.FileName}  isShared Row: {rs.namedPtr}     {rs._myBackgroundColor.ToString()}");

                        }


                    }






                    // Folders that are not deleted, and entries whose parent is named
                    // kShareFileName, get a right-docked icon from APP.getIcon at the button size.
                    if (!rs.fileInfo.isDeleted)
                    {
                        if (
                                (rs.fileInfo.isDirectory ||
                                 rs.fileInfo.parent.FileName == kShareFileName)
                           )
                        {
                            if (!isEnabled)
                            {
                                MyStack si = APP.getIcon(indent, rs.fileInfo, true, true);
                                si?.Set_fixed_Width(indent, SysConst.kPicker_ListRow_H - 5);
                                si?.Set_fixed_Height(indent, SysConst.kPicker_ListRow_H - 5);
                                si?.ChildFirst()?.Set_fixed_Width(indent, SysConst.kPicker_ListRow_H - 5);
                                si?.ChildFirst()?.Set_fixed_Height(indent, SysConst.kPicker_ListRow_H - 5);
                                si?.setDocked_Right();

                                si.skipCalc_XY = true;
                                if (APP.isMAC || APP.isIOS)
                                {
                                    si.myLoc_Y = -2;
                                }

                                rs.myAddChild(indent, si);
                            }
                        }

                    }

                    // The row's list data is set up, then the row is added to rowStkList and
                    // registered with the picker list. rowNum is post-incremented after
                    // registration, so this row keeps its number and the next row or nested child
                    // gets the next one.
                    MyForms.setupListRowStkData(indent, rs, rowNum);

                    DPrint($"{indent}rowStkList.Add [ {rowNum} ]  ( {rs.fileInfo.ToString()} )");

                    rowStkList.Add(rs);

                    _myFilePickerList.setRowData_logical(indent, rs, rowNum++, rs.fileInfo);

                    if (debugme) DPrint($"{indent}objList: [{rowNum - 1}]    {rs.fileInfo.FileName}  ");


                    if (rs.fileInfo.isDirectory)
                    {
                        MyFileInfo lastOpenFi = null;
                        getLastOpenDir_recur(indent, list, ref lastOpenFi);
                        if (debugme) DPrint($"{indent}rs.fileInfo: {rs.fileInfo.namedPtr}     lastOpenFi:  '{lastOpenFi?.namedPtr}'");
                        if (debugme) DPrint($"{indent}rs.fileInfo: {rs.fileInfo.FileName}     lastOpenFi:  '{lastOpenFi?.FileName}'");





                        // An open folder loads its children right after its own row, one level
                        // deeper, passing its share-file and Files flags and rowNum by reference.
                        // A folder at row 3 with two children gives them rows 4 and 5, and the
                        // caller resumes at 6.
                        if (rs.fileInfo.isOpen)
                        {
                            if (debugme) DPrint($"{indent}is open dir so load children: [{rowNum - 1}]    {rs.fileInfo.ToString()}");

                            bool NOT_top = false;
                            LoadPickerList_recur(indent + "    ", rs.fileInfo.getList, ref rowNum, dirIndent + 1, rowStkList, rs.fileInfo.isShareFile_Dir, rs.fileInfo.isFiles_Dir,
                                                                        false, __top: NOT_top);
                            // The loop then stops, so entries after the first open folder at this
                            // level are not listed.
                            if (!debugme) break;
                            DPrint($"{indent} Bail for past open folder   {rs.fileInfo.ToString()}");
                            break;
                        }
                        else
                        {
                            if (debugme) DPrint($"{indent} [{rowNum}] rs.fileInfo  not last open dir {rs.fileInfo.ToString()}");
                        }
                    }


                    // fiDoneLoading also ends the loop after an open folder's row.
                    if (fiDoneLoading)
                    {
                        if (!debugme) break;
                        DPrint($"{indent} Bail_forExplorerStyle  {rs.fileInfo.ToString()}");
                        break;
                    }

                } // if ( !list[i].info.isDeleted )

            } // for (int li=0; li<list.Count; li++)


            // The header is written at the end of every call, nested ones included; the outer call
            // finishes last, so its path is the one left showing.
            if (doingRecycle)
            {
                // In the recycle view the header is the directory name followed by "Recycle".
                string dirpath = GetDirName();
                MyForms.Form_Picker.setDirPath_ListHeader(indent, dirpath + "Recycle");
            }
            else
            {
                string dirpath = GetDirName();
                // A bare separator path shows the default header; any other path has the MyDocs
                // base removed by kTMA_MyDocs_remove_Base.
                if (dirpath == SysConst.kSeparatorStr)
                {
                    MyForms.Form_Picker.defaultDirPath(indent);
                }
                else
                {
                    MyForms.Form_Picker.setDirPath_ListHeader(indent, MyFileSystem.kTMA_MyDocs_remove_Base(dirpath));
                }
            }
        }

        #endregion //  recursive rtns

        #region Buttons

        /// <summary>
        /// Builds a square edit-request button of the given side, docked right with a clear
        /// background, that calls myEditRequest on button down; fi is not used.
        /// </summary>
        public static MyDiagButton MakeEditReq_Button(string indent, MyFileInfo fi, int height)
        {
            ML.EntityPair ent = Entity.EditReq;

            MyDiagButton edit = new MyDiagButton( // MyFilePicker
                indent,
                new MyXml(ML.mo(ent)),
                "EditReq",
                new MyRectangle(height, height),
                new MyTouches(myEditRequest, MyButton.Button_Down)
                );
            edit.setDocked_Right();
            edit._myBackgroundColor = MyColors.Clear;

            edit.myToolTips = MyForms.createToolTips( // MyFilePicker
                "Set the Edit Privilege",
                "for this file.",
                "It is automatically granted.",
                "",
                "",
                "",
                "",
                ""
                );

            return edit;
        }

        /// <summary>
        /// Uses the same layout as MakeEditReq_Button but calls myEditOff on button down; fi is not
        /// used.
        /// </summary>
        public static MyDiagButton MakeEditOff_Button(string indent, MyFileInfo fi, int height)
        {
            ML.EntityPair ent = Entity.EditOff;

            MyDiagButton edit = new MyDiagButton( // MyFilePicker
                indent,
                new MyXml(ML.mo(ent)),
                "EditOff",
                new MyRectangle(height, height),
                new MyTouches(myEditOff, MyButton.Button_Down)
                );
            edit.setDocked_Right();
            edit._myBackgroundColor = MyColors.Clear;

            edit.myToolTips = MyForms.createToolTips( // MyFilePicker
                "Remove out Edit Privilege",
                "for this file.",
                "",
                "",
                "",
                "",
                "",
                ""
                );


            return edit;
        }

        /// <summary>
        /// Builds the button used for files in a Files folder: the share glyph in ghost white,
        /// calling mySetShareFileBut_RO, with tooltips that name the current login's nickname
        /// folder.
        /// </summary>
        public static MyDiagButton MakeLiveShare_Not_But(string indent, MyFileInfo fi, int height)
        {
            ML.EntityPair ent = Entity.ShareFile;

            MyDiagButton ShareFile_but = new MyDiagButton( // MyFilePicker
                indent,
                new MyXml(ML.mo(ent)),
                "NotLiveShare_RO",
                new MyRectangle(height, height),
                new MyTouches(mySetShareFileBut_RO, MyButton.Button_Down)
                );
            ShareFile_but.setDocked_Right();
            ShareFile_but._myBackgroundColor = MyColors.Clear;
            ShareFile_but.setFontColor_recurse(indent, MyColors.GhostWhite);

            ShareFile_but.myToolTips = MyForms.createToolTips( // MyFilePicker
                "This function is only valid for files",
                "in the [ " + MyCntx.Current_Login.NickName + " ] folder.",
                "For files in that folder, it will request ",
                "Edit Privilege, which is automatically granted.",
                "",
                "",
                "",
                ""
                );
            return ShareFile_but;
        }

        /// <summary>
        /// The glyph follows fi.isShared: ShareFileNot for a shared file, ShareFile otherwise.
        /// </summary>
        public static ML.EntityPair getShareFileBut_ent(string indent, MyFileInfo fi)
        {
            ML.EntityPair ent;
            if (fi.isShared)
            {
                ent = Entity.ShareFileNot;
            }
            else
            {
                ent = Entity.ShareFile;
            }
            return ent;
        }

        /// <summary>
        /// Builds the share toggle with its glyph from getShareFileBut_ent wrapped in a row
        /// element. up becomes the button-down handler, so the caller chooses what a press does;
        /// the row builder above passes mySetShareFileBut.
        /// </summary>
        public static MyDiagButton MakeShareFileButton(string indent, MyFileInfo fi, int height, Func<object, eKeyBehavior> up)
        {
            // Writes only the indent, and only when background-ping debugging is on.
            if (APP.Debug_BackgroundPing) DPrint($"{indent}");

            ML.EntityPair ent = getShareFileBut_ent(indent, fi);

            MyDiagButton ShareFile_but = new MyDiagButton( // MyFilePicker
                indent,
                new MyXml(ML.mrow(ML.mo(ent))),
                "ShareFileBut",
                new MyRectangle(height, height),
                new MyTouches(up, MyButton.Button_Down)
                );

            ShareFile_but.helpTip = "Users set this button to allow this file to be " +
                                     "shared with users on this account's Shared Users list ";
            ShareFile_but.SetChildren_FontSize(indent, SysConst.kPicker_Time_FontSize);
            ShareFile_but.setDocked_Right();
            ShareFile_but._myBackgroundColor = MyColors.Clear;
            ShareFile_but.ButtonType = eDiagCheckBoxType.Share;


            ShareFile_but.myToolTips = MyForms.createToolTips( // MyFilePicker
                "The LiveShare button will set this file to Shared. ",
                "Contacts listed in the Contacts Page",
                "LiveShare list can then access this file",
                "in their " + SysConst.kSeparatorStr + "LiveShare" + SysConst.kSeparatorStr + " folder.",
                "",
                "",
                "",
                ""
                );

            return ShareFile_but;
        }

        #endregion // Buttons
    }
}
