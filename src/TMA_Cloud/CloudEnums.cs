/*
 * Enumerations for the cloud service. eCloudCmd names each request, push and response kind. The
 * others describe users, contacts, file permissions, file locations and types, disconnect reasons,
 * notification kinds and ping results. eContactStatus and ePingResp are bit flags. Every type
 * begins with none, which is 0 in all but ePingResp.
 */
using System;

namespace TMA_Cloud
{
    /// <summary>
    /// Members are numbered by position from none = 0, so inserting or reordering one changes every
    /// later value. NumEnums is 98, the count of members before it.
    /// </summary>
    public enum eCloudCmd
    {
        none,
        Resp_Success,
        Resp_Fail,
        Add_User,
        Add_UserToGroup,
        RemoveUserFromGroup,
        Add_Group,
        Delete_Group,
        Add_GroupUser,
        Get_GroupUsers,
        Delete_GroupUsers,
        SetPassword,
        SetValidatedUser,
        Get_Groups,
        Get_ShareFileUsers,
        Get_EqSolution,
        Connect_DataTooCloud,
        Disconnect,
        SendTo,
        ReceiveFrom,
        AllowControl,
        Get_File_GroupUsers,
        FileListDeleted,
        ShareFileList,
        SystemFileList,
        FileList,
        FileGet_xml,
        FilePut_xml,
        SystemFilePut_xml,
        FileNew,
        DirNew,
        Rename,
        Delete_File,
        PermDelete_File,
        Delete_Dir,
        Undelete,
        Update_Dir,
        PingBackground,
        Ping,
        Push_StillAlive,
        Push_UpdateFile,
        Add_ShareContact,
        CreatePDF,
        Put_Context,
        Get_Context,
        Push_JiraFile,
        GetUserInfo,
        PutUserInfo,
        Get_GroupsImIn,
        Send_VerifyCode,
        Get_DirStruct,
        ResetPassword,
        Change_Username,
        SetNickname,
        SetClassName,
        EditRequest,
        Mod_Group,
        SetShareFile,
        Set_CanEditGrp,
        Del_ShareContact,
        Mod_ShareContact,
        Get_AllContacts,
        TMAInfo,
        SetHelpFlag,
        DeleteAccount,
        Del_ShareContactAll,
        Sync_Contacts,
        GetServerUrl,
        MyCld_PutUrls__NA,
        MyCld_Register__NA,
        MyCld_Status,
        MyCld_Ping,
        MyCld_OtherCldCnct,
        GetCldLayoutState,
        SendCldLayout,
        MyCld_ConsoleCnct,
        TraceFileGet_xml,
        PushNotifyFile_Cld,
        PushNotify_App,
        Push_KeepAlive,
        PushNotifyLogin_Cld,
        PushReConnectVMs,
        Restart_TMA,
        FileListRecycled,
        PushTrace,
        PushNotify_Chat,
        ServerCheck,
        GetAcctStatus,
        Validate_DataTooCloud,
        Add_UserToAcct,
        Delete_UsersFromAcct,
        Delete_UserFromAcct,
        Get_UsersOnAcct,
        FilePush_xml,
        VoicePush,
        unused_3,
        unused_4,
        unused_5,
        NumEnums,
    }

    public enum eContactPermission
    {
        none,
        read_only,
        read_write,
        NumEnums,
    }

    /// <summary>
    /// synced and read_only are independent bits, so a contact can be both (value 3); none is 0.
    /// </summary>
    [Flags]
    public enum eContactStatus
    {
        none = 0,
        synced = 1,
        read_only = 2,
    }

    public enum eDiscoReason
    {
        none,
        AnotherUser,
        ServerReboot,
    }

    /// <summary>
    /// NumEnums is 4 here and 3 in eContactPermission, one past the last real member in each.
    /// </summary>
    public enum eFSPermission
    {
        none,
        read_only,
        read_write,
        shared,
        NumEnums,
    }

    public enum eFileLoc
    {
        none,
        local,
        cloud_my,
        cloud_only,
    }

    public enum eFileType
    {
        none,
        tutorial,
        equation,
        text,
        bitmap,
        directory,
    }

    public enum eNotify
    {
        none,
        mod,
        share,
        editby,
        helpflag,
    }

    /// <summary>
    /// In this set none is the bit 1 rather than 0, so HasFlag(ePingResp.none) tests a real bit
    /// instead of always passing; good | got_messages is 6.
    /// </summary>
    [Flags]
    public enum ePingResp
    {
        none = 1,
        good = 2,
        got_messages = 4,
        got_other = 8,
    }

    /// <summary>
    /// NumEnums is 6, the number of user kinds including none.
    /// </summary>
    public enum eUserType
    {
        none,
        Student,
        Teacher,
        Tutor,
        Admin,
        SuperUser,
        NumEnums,
    }
} // namespace
