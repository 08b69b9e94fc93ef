/*
 * Account and session operations for the cloud client. Each one builds a CloudCmd, turns it into a
 * command string with MakeCommand, and sends it through MyTcpClient.my_SendCmdGetReply or
 * DoCloudCmd_inner on one of two shared connections: myClient_User for the signed-in user, or
 * myClient_Admin for short admin sessions. Most user-side calls first check isConnected_User and
 * return false without sending anything if it fails. Admin-side calls open the admin link with
 * forceConnection_Admin, send one command, then close it with DiscFromCloud_Admin and
 * setConnected_Admin(false). A failed ping or a user disconnect goes through localDisconnect,
 * which clears both sockets and sets the disconnected button state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

using FenvaTra;
using DebugStuff;

namespace TMA_Cloud
{
    public partial class xCloud
    {
        /// <summary>
        /// Asks the server to drop userToRemove from the group, naming the group by both dirName
        /// and id and the requester by the current login name. Returns true only when the reply
        /// flag is set. On a failed reply or no connection it shows an OK message box built from
        /// the reply error code, so callers need not report the failure themselves.
        /// </summary>
        static public bool Remove_UserFromGroup( string indent, CloudML.MyGroup group, string userToRemove, out string reply_eErr )
        {
            reply_eErr = "";
            // Starts as a failed reply so the error path below has an eErr to read even when
            // nothing was sent.
            CmdReply cmd_reply = new CmdReply(false);
            string fromUserName = MyCntx.Current_Login.UserName;
            MyDebug.DPrint( Global.sprintf( "{0}  {1}:{2}   {3}", indent, fromUserName, group.dirName, userToRemove ) );
            

            string sErrMsg;
            if (isConnected_User( myClient_User ))
            {
                MyDebug.DPrint( Global.sprintf( "{0}Connected", indent ) );
                CloudCmd cmd = new CloudCmd( eCloudCmd.RemoveUserFromGroup );
                cmd.group = group.dirName;
                cmd.group_id = group.id;
                cmd.name = fromUserName;
                // The user being removed travels in the XML body as a name element, separate from
                // cmd.name, which carries the requester.
                cmd.content_xml = ML.name(userToRemove);
                string cmdStr = cmd.MakeCommand();
                cmd_reply = MyTcpClient.my_SendCmdGetReply(indent, myClient_User, cmdStr, cmd.cmd);
                if (cmd_reply.reply)
                {
                    return true;
                }

                MyDebug.DPrint( Global.sprintf( "{0}  failed, reply_eErr: {1}", indent, reply_eErr ) );

            } else { 
                reply_eErr = "Not connected";
            }
            MyDebug.DPrint( Global.sprintf( "{0}  failed  !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!", indent ) );

            // Reached from both the not-connected branch and the failed-reply branch; in the first
            // case eErr comes from the default reply built above.
            sErrMsg = CloudCnct.getUserMsg( cmd_reply.eErr, "Please check internet connection.1" );
            APP.SendMsgBox_OK( indent, "Unable to Register", sErrMsg, MyForms.MyFormType.myDoNothing_OK );
            return false;
        }

        // ===============================================================================
        //
        // ===============================================================================
        static public void Send_MyPing_Async (string indent)
        {
            // Runs the whole ping on a thread-pool task, so the caller returns at once and never
            // sees the outcome; the only visible effect of a failure is a localDisconnect.
            System.Threading.Tasks.Task.Run(() =>
            {
                int cmd_id = 0;

            // do the send ping
                if (isConnected_User(myClient_User) == false)
                {
                    if (APP.Debug_BackgroundPing)
                    {
                        MyDebug.DPrint(Global.sprintf("{0}Not connected", indent));
                    }
                    return;
                }

                // If another command holds the TCP client, this ping is dropped rather than queued
                // or waited on.
                if (MyTcpClient.isBusy == true)
                {
                    MyDebug.DPrint(Global.sprintf("{0}busy, skip this one", indent));
                    return;
                }

                // The id is kept so the decoder can match the reply to this ping and the failure
                // log can name it.
                CloudCmd cmd = new CloudCmd(eCloudCmd.Ping); cmd_id = cmd._cmd_id_;
                cmd.name = MyCntx.Current_Login.UserName;
                string cmdStr = cmd.MakeCommand();
                CmdReply cmd_reply = MyTcpClient.my_SendCmdGetReply(indent, myClient_User, cmdStr, cmd.cmd);

                // A reply that decodes as the matching ping leaves the connection alone. A reply
                // that fails to decode and no reply at all both end in localDisconnect with fromUs
                // left false, which shows the "Disconnected" prompt offering a re-login.
                if (cmd_reply.msg != null)
                {
                    string err_msg = "";
                    CloudCmd cmd_ret;
                    if (DecodeResponse_Ping(indent, cmd_reply.msg, cmd._cmd_id_, out cmd_ret, ref err_msg))
                    {
                        return;
                    }

                    MyDebug.DPrint_Output(Global.sprintf("{0}{1} ping failed, reconnect", indent, Global.Ping_namedPtr(cmd_id)));
                    localDisconnect(indent);
                    return;
                }
                
                MyDebug.DPrint(Global.sprintf("{0} ping returns null, disconnect", indent));
                localDisconnect(indent);
                return;
            });
        }
        // ===============================================================================
        //
        // ===============================================================================
        static public bool SetNickname( string indent, string user, string nickname, out string err_msg )
        {
            // Sends a SetNickname command for the given user, who need not be the logged-in one,
            // with the nickname as a name element in the XML body. It shows no message box: on
            // failure err_msg gets the reply's error code text, or "Not connected" when the link
            // check fails, and the caller decides how to report it.
            err_msg = "";
            CmdReply cmd_reply = new CmdReply(false);

            MyDebug.DPrint( Global.sprintf( "{0}  user:nickname{1}:{2}", indent, user, nickname ));

            // isConnected_User is passed null here, while Remove_UserFromGroup and the ping pass
            // myClient_User; the command itself still goes out on myClient_User.
            if (isConnected_User(null))
            {
                MyDebug.DPrint( Global.sprintf( "{0}connected", indent ) );

                CloudCmd cmd = new CloudCmd( eCloudCmd.SetNickname );
                cmd.name = user;
                cmd.content_xml = CloudML.name(nickname);
                string cmdStr = cmd.MakeCommand();
                cmd_reply = MyTcpClient.my_SendCmdGetReply( indent, myClient_User, cmdStr, cmd.cmd );
                if (cmd_reply.reply)
                {
                    return true;
                }

                err_msg = cmd_reply.eErr.ToString();
                MyDebug.DPrint( Global.sprintf( "{0}  failed, reply_eErr: {1}", indent, cmd_reply.eErr.ToString() ) );

            } else
            {

                MyDebug.DPrint( Global.sprintf( "{0}  failed  !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!", indent ) );
                err_msg = "Not connected";
            }
            return false;
        }

        // ===============================================================================
        //
        // ===============================================================================
        static public bool SetClassName( string indent, string user, string class_name, out string err_msg )
        {
            // Same shape as SetNickname, but sends the class name under the SetClassName command;
            // err_msg follows the same rules, with the error code text or "Not connected".
            err_msg = "";
            CmdReply cmd_reply = new CmdReply(false);

            MyDebug.DPrint( Global.sprintf( "{0}  class_name {1}", indent, class_name ) );

            if (isConnected_User(null))
            {
                CloudCmd cmd = new CloudCmd( eCloudCmd.SetClassName );
                cmd.name = user;
                cmd.content_xml = CloudML.name(class_name);
                string cmdStr = cmd.MakeCommand();
                cmd_reply = MyTcpClient.my_SendCmdGetReply( indent, myClient_User, cmdStr, cmd.cmd );
                if (cmd_reply.reply)
                {
                    return true;
                }

                err_msg = cmd_reply.eErr.ToString();
                MyDebug.DPrint( Global.sprintf( "{0}  failed, reply_eErr: {1}", indent, cmd_reply.eErr.ToString() ) );

            } else
            {

                MyDebug.DPrint( Global.sprintf( "{0}  failed  !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!", indent ) );
                err_msg = "Not connected";
            }
            return false;
        }
        // ===============================================================================
        //
        // ===============================================================================
        static public bool ValidatePassword(string indent, string user, string orig_pass)
        {
            // Checks the password locally with no server round trip: it hashes user and orig_pass
            // with GenerateHash_PW and compares the result with the hash held in
            // APP.Modes.__Connected_HashedPW. It returns false whenever the user link is down,
            // even if the password would match, so this check always fails offline.
            MyDebug.DPrint( Global.sprintf( "{0}  user {1}", indent, user ) );

            if (isConnected_User(null) == false)
            {
                MyDebug.DPrint( Global.sprintf( "{0}Not connected", indent ) );
                return false;
            }

            return APP.Modes.__Connected_HashedPW == GenerateHash_PW( user, orig_pass );
        }
        
        /// <summary>
        /// Sends hashes rather than the plain passwords: the new one in cmd.password and the old
        /// one in content_xml, each made by GenerateHash_PW from the user name and that password.
        /// The account type is always sent as Student. A failed reply shows an OK message box with
        /// the reply error text; no connection returns false without a box.
        /// </summary>
        static public bool SetPassword( string indent, string user, string orig_pass, string pass )
        {
            int retry_cnt = 3;
            CmdReply cmd_reply = new CmdReply(false);

            MyDebug.DPrint( Global.sprintf( "{0}  user {1}", indent, user ) );

            if (isConnected_User(null) == false)
            {
                MyDebug.DPrint( Global.sprintf( "{0}Not connected", indent ) );
                return false;
            }

            CloudCmd cmd = new CloudCmd( eCloudCmd.SetPassword );
            cmd.name = user;
            cmd.password    = GenerateHash_PW( user, pass );
            cmd.type        = eUserType.Student;
            cmd.content_xml = GenerateHash_PW( user, orig_pass );
            string cmdStr = cmd.MakeCommand();
            cmd_reply = MyTcpClient.my_SendCmdGetReply( indent, myClient_User, cmdStr, cmd.cmd );
            if (cmd_reply.reply)
            {
                return true;
            }

            MyDebug.DPrint( Global.sprintf( "{0}  failed, retry_cnt: {1}", indent, retry_cnt ) );

            MyDebug.DPrint( Global.sprintf( "{0}  failed  !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!", indent ) );

            string sErrMsg = CloudCnct.getUserMsg( cmd_reply.eErr, "Please check internet connection.4" );
            APP.SendMsgBox_OK( indent, "Unable to Set Password", sErrMsg, MyForms.MyFormType.myDoNothing_OK );
            return false;
        }

        // ===============================================================================
        //
        // ===============================================================================
        static public bool IsUserUpToDate( string indent, string user, out bool internet_good )
        {
            // Fetches the user's record over a forced admin connection and looks for "UpToDate" in
            // the access field parsed from it. It returns false only when that field is present
            // and non-empty but lacks the text. Every other outcome returns true: no connection, a
            // failed query, an empty reply or a missing field. internet_good reports whether
            // forceConnection_Admin succeeded.
            CmdReply cmd_reply = new CmdReply(false);

            MyDebug.DPrint( Global.sprintf( "{0}  user {1}", indent, user ) );

            internet_good = forceConnection_Admin( indent );
            if (internet_good)
            {
                CloudCmd cmd = new CloudCmd( eCloudCmd.GetUserInfo );
                cmd.name = user;
                string cmdStr = cmd.MakeCommand();

                bool b_GetUserInfo;
                string xml_from_cloud, err;
                b_GetUserInfo = GetUserInfo_via_Admin( indent, out xml_from_cloud, out err, user, myClient_Admin );

                // Runs before the reply is examined, so the admin link is closed whether the query
                // succeeded or failed.
                DiscFromCloud_Admin(indent); // Always disconnect Admin after a single command
                APP.Modes.setConnected_Admin( indent, false );
                if (b_GetUserInfo)
                {
                    if (APP.isValid( xml_from_cloud ))
                    {
                        // Only xaccess decides the result; acct_status, acct_activated and DOB_str
                        // are parsed but used at most for logging.
                        ParseUserInfo( indent, xml_from_cloud, out String acct_status, out bool acct_activated, out string DOB_str, out string xaccess );

                        MyDebug.DPrint_Output( Global.sprintf( "{0}  acctStatus  {1}     {2}", indent, xaccess, DOB_str ) );
                        if (APP.isValid( xaccess ))
                        {
                            // Contains matches a case-sensitive substring anywhere in the access
                            // text, not the whole value.
                            if (xaccess.Contains( "UpToDate" ))
                            {
                                MyDebug.DPrint( Global.sprintf( "{0}  Returning true ", indent ) );
                                return true;
                            } else
                            {
                                MyDebug.DPrint( Global.sprintf( "{0}  Returning false ", indent ) );
                                return false;
                            }
                        }

                    }

                    MyDebug.DPrint_eyeCatcher( Global.sprintf( "{0}  Defaulting to allowing access,  Fixme: Check local file to see if recent access is validated.", indent ) );
                    return true;
                }

                MyDebug.DPrint_eyeCatcher( Global.sprintf( "{0}  Defaulting to allowing access,  Fixme: Check local file to see if recent access is validated.", indent ) );
                MyDebug.DPrint( Global.sprintf( "{0}  No internet:  {1}", indent, err ) );
            }

            MyDebug.DPrint( Global.sprintf( "{0}  failed  !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!", indent ) );

            string sErrMsg = CloudCnct.getUserMsg( cmd_reply.eErr, "Please check internet connection.8" );
            return true; // Allow them in

        }

        // ===============================================================================
        //
        // ===============================================================================
        static public bool ResetPassword( string indent, string user )
        {
            // Sends ResetPassword for the named user over a freshly forced admin connection, then
            // closes that connection on both reply outcomes. Returns true only on a positive
            // reply. A failed reply or no admin connection returns false and shows no message.
            CmdReply cmd_reply = new CmdReply(false);

            MyDebug.DPrint( Global.sprintf( "{0}  user {1}", indent, user ) );

            bool internet_good = forceConnection_Admin( indent );
            if (internet_good)
            {
                CloudCmd cmd = new CloudCmd( eCloudCmd.ResetPassword );
                cmd.name = user;
                string cmdStr = cmd.MakeCommand();
                // The reply is held in admin_reply; cmd_reply keeps its default failed state, and
                // that is what getUserMsg reads further down.
                CmdReply admin_reply = MyTcpClient.my_SendCmdGetReply( indent, myClient_Admin, cmdStr, cmd.cmd );
                if (admin_reply.reply)
                {
                    DiscFromCloud_Admin( indent );
                    APP.Modes.setConnected_Admin( indent, false );
                    return true;
                }

                MyDebug.DPrint( Global.sprintf( "{0}  failed, reply_eErr: {1}", indent, admin_reply.eErr.ToString() ) );

                string dbg_s = admin_reply.eErr.ToString();
                DiscFromCloud_Admin( indent );
                APP.Modes.setConnected_Admin( indent, false );
            }

            MyDebug.DPrint( Global.sprintf( "{0}  failed  !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!", indent ) );

            string sErrMsg = CloudCnct.getUserMsg( cmd_reply.eErr, "Please check internet connection.8" );
            return false;
        }


        // ===============================================================================
        // check if user is a system admin
        // ===============================================================================
        static public bool isSystemAdmin( )
        {
            // True only while the user link is marked connected and the current login name equals
            // one of two fixed account names; false otherwise.
            bool result = false;

            if (APP.Modes.Connected_User)
            {
                if ((MyCntx.Current_Login.UserName == "sysadmin_one") ||
                    (MyCntx.Current_Login.UserName == "sysadmin_two"))
                {
                    result = true;
                }
            }

            return result;
        }
        // ===============================================================================
        // Disconnect From Cloud
        // ===============================================================================
        static public bool DiscFromCloud_User( string indent )
        {
            // Tells the server the user is leaving, then tears down local state whatever the
            // reply. It calls localDisconnect with fromUs true, clears the stored login name and
            // refreshes the sign-in form's connection icon. The return value only reports whether
            // the server acknowledged. If the user link is already down it returns false and does
            // nothing.
            MyDebug.DPrint_whereFrom( Global.sprintf( "{0}DiscFromCloud_User:", indent ) );
            int retry_cnt = 3;
            CmdReply cmd_reply = new CmdReply(true);

            if (isConnected_User(null) == false)
            {
                MyDebug.DPrint( Global.sprintf( "{0}Not connected", indent ) );
                return false;
            }

            CloudCmd cmd = new CloudCmd( eCloudCmd.Disconnect );
            string cmdStr = cmd.MakeCommand();
            cmd_reply = MyTcpClient.my_SendCmdGetReply( indent, myClient_User, cmdStr, cmd.cmd );

            bool fromServer = true;
            // fromUs is true so localDisconnect skips the "Disconnected" prompt, since this
            // disconnect was requested.
            localDisconnect( indent, fromServer );
            MyCntx.Current_Login.UserName = null;
            // _this_ is null when no sign-in form instance is held, and ?. then skips the icon
            // refresh.
            MyForms.Form_Signin._this_?.setConnectedButtonIcon( indent );

            if (cmd_reply.reply)
            {
                return true;
            }

            MyDebug.DPrint( Global.sprintf( "{0}  failed, retry_cnt: {1}", indent, retry_cnt ) );

            MyDebug.DPrint( Global.sprintf( "{0}  failed  !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!", indent ) );

            return false;
        }

        // ===============================================================================
        // local Disconnect From Cloud     not necessary to disconnect with cloud server, but needs to be done "locally"
        // ===============================================================================
        static public void localDisconnect( string indent, bool fromUs = false )
        {
            // Clears both the user and admin sockets without sending anything to the server, then
            // sets the disconnected button state. When fromUs is false, as on the failed-ping
            // path, it also shows a message box whose OK runs reLogin.
            MyDebug.DPrint_whereFrom( Global.sprintf( "{0}localDisconnect_User:", indent ) );
            clrSocket( indent, myClient_User );
            clrSocket( indent, myClient_Admin );

            APP.SetButton_Disconnected( indent );
            if (fromUs == false)
            {
                // Inform the User that they have been DisConnected
                APP.SendMsgBox_OK( indent, "Disconnected: Click OK to login,", reLogin );
            }
        }
        /// <summary>
        /// Callback for the disconnect message box; opens sign-in through APP.m_Signin(null) and
        /// reports success.
        /// </summary>
        static public bool reLogin( string indent )
        {
            APP.m_Signin( null );
            return true;
        }
        /// <summary>
        /// Does nothing and returns true.
        /// </summary>
        static public bool continueOffline( string indent )
        {
            return true;
        }

        // ===============================================================================
        // Disconnect From Cloud
        // ===============================================================================
        static public bool DiscFromCloud_Admin( string indent )
        {
            // Sends Disconnect on the admin link and clears only the admin socket, leaving the
            // user link alone. The socket is cleared whatever the reply, and the return only says
            // whether the server acknowledged. It does not touch the admin connected flag, so the
            // callers in this file call setConnected_Admin(false) themselves afterwards.
            MyDebug.DPrint_eyeCatcher( Global.sprintf( "{0}DiscFromCloud_Admin", indent ) );
            int retry_cnt = 3;
            CmdReply cmd_reply = new CmdReply(true);

            if (isConnected_Admin() == false)
            {
                MyDebug.DPrint( Global.sprintf( "{0}_Admin  Not connected", indent ) );
                return false;
            }

            CloudCmd cmd = new CloudCmd( eCloudCmd.Disconnect );
            string cmdStr = cmd.MakeCommand();
            cmd_reply = MyTcpClient.my_SendCmdGetReply( indent, myClient_Admin, cmdStr, cmd.cmd );

            clrSocket( indent, myClient_Admin );

            if (cmd_reply.reply)
            {
                return true;
            }

            MyDebug.DPrint( Global.sprintf( "{0}  failed, retry_cnt: {1}", indent, retry_cnt ) );

            MyDebug.DPrint( Global.sprintf( "{0}  failed  !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!", indent ) );

            return false;
        }

        // ===============================================================================
        //
        // ===============================================================================
        static public string GetCloudFile( string indent, MyFileInfo fi )
        {
            // Convenience overload that discards the returned attributes and error text.
            return GetCloudFile(indent, fi, out FS_Attribute tmp, out string err_msg);
        }
        /// <summary>
        /// Requests one file over the user link by sending an FS_Attribute description of fi as
        /// XML. On success it returns the raw XML reply, passes the decoded attributes back through
        /// fs_attrs_out and copies their user_ids into fi. Otherwise fs_attrs_out is null, err
        /// becomes "Invalid cloud file:" and the method returns null.
        /// </summary>
        static public string GetCloudFile( string indent, MyFileInfo fi, out FS_Attribute fs_attrs_out, out string err)
        {
            string cloud_name = fi.FileName; // cloud name with loc prefix

            CloudCmd cmd = new CloudCmd( eCloudCmd.FileGet_xml );

            FS_Attribute attr = new FS_Attribute( fi );

            attr.edited_by = "";
            attr.fileID = fi.FileID;
            attr.loc = fi.FileLoc;
            attr.type = fi.FileType;
            attr.owner = fi.Owner;
            attr.myGroup = fi.myGroup;
            attr.pathName = fi.PathName;
            attr.isTempFile = fi.isMyDocsFile;
            // FileName carries a location prefix ending in a colon, and only the text after the
            // last colon is sent. For example, "loc:dir:notes.txt" gives "notes.txt"; with no
            // colon, LastIndexOf returns -1, so Remove(0, 0) keeps the whole name.
            attr.name = cloud_name.Remove( 0, cloud_name.LastIndexOf( ":" ) + 1 );
            cmd.content_xml = CloudML.file( "Inner-not-used", attr.MakeAttrs() );

            long t1 = APP.getFreeRunClkCurrent();
            string xml_from_cloud = DoCloudCmd_inner( indent, myClient_User, cmd, out err );

            if (APP.isValid( xml_from_cloud ))
            {
                string fileStr = Decode_CloudFile( indent, fi, xml_from_cloud, out fs_attrs_out, out err );
                // Both checks are needed because Decode_CloudFile can return the message even when
                // attribute decoding failed and left fs_attrs_out null.
                if (APP.isValid( fileStr ) && (fs_attrs_out != null))
                {
                    fi.user_ids = fs_attrs_out.user_ids; // only if we get a valid
                    return fileStr;
                }
            }

            // This replaces any more specific err set by DoCloudCmd_inner or Decode_CloudFile.
            fs_attrs_out = null;
            err = "Invalid cloud file:";
            MyDebug.DPrint( Global.sprintf( "{0}  returning null", indent ) );
            return null;
        }

        /// <summary>
        /// Checks that the reply parses as XML with a root element named "file", then decodes file
        /// attributes from the same text. On success it returns the whole reply unchanged, so the
        /// caller gets the XML itself rather than an extracted body. It returns "" for an empty
        /// message, after showing a message box, and for text that does not parse or whose root is
        /// not file, after a debug assert.
        /// </summary>
        static public string Decode_CloudFile( string indent, MyFileInfo fi, string xml_from_cloud, out FS_Attribute fs_attrs_out, out string err )
        {
            #region Parsing of xml_from_cloud
            string str = "";

            err = "";
            fs_attrs_out = null;
            string msg = xml_from_cloud;

            if (!APP.isValid( msg ))
            {
                MyDebug.DPrint( Global.sprintf( "{0}GetCloudFile Failed: No message", indent ) );
                APP.SendMsgBox_OK( indent, "GetCloudFile Failed:", fi.FileName, MyForms.MyFormType.myDoNothing_OK );
                str = "";
            } else
            {
                XmlElement result = CloudML.Get_XmlDocElement( indent, msg );

                if (result == null)
                {
                    MyDebug.DPrint( Global.sprintf( "{0}must something here         msg: '{1}'", indent, msg ) );
                    MyDebug.DoAssert( false, Global.sprintf( "{0}must something here            msg: '{1}'", indent, msg ) );
                    return "";
                }

                if (result.LocalName != "file")
                {
                    MyDebug.DPrint( Global.sprintf( "{0}must have <file> element here            msg: '{1}'", indent, msg ) );
                    MyDebug.DoAssert( false, Global.sprintf( "{0}must have <file> element here            msg: '{1}'", indent, msg ) );
                    return "";
                }
                string fileStr = msg;
                if (APP.isValid( fileStr ))
                {
                    string err_msg = "";
                    try
                    {
                        // Any exception from attribute decoding is dumped and swallowed, leaving
                        // fs_attrs_out null while the message is still returned.
                        fs_attrs_out = decodeFileAttributes(indent, fileStr, out err_msg); 
                    } 
                    catch (Exception error)
                    {
                        Global.DumpException_no_Assert( error, "" );
                    }
                }
                return msg;
            }
            #endregion
            return str;
        }

/// <summary>
/// Sends Get_ShareFileUsers on the user link and parses the contact list from the reply. It always
/// returns a list, which is empty when the reply is null or empty; err carries whatever
/// DoCloudCmd_inner reported.
/// </summary>
static public MyLinkedList<CloudML.MyGroupContact> Get_ShareFileUsers(string indent, out string err)
        {
            err = "";

            MyLinkedList<CloudML.MyGroupContact> only_group_users = new MyLinkedList<CloudML.MyGroupContact>("");

            CloudCmd cmd = new CloudCmd(eCloudCmd.Get_ShareFileUsers);

            string xml_from_cloud = DoCloudCmd_inner(indent, myClient_User, cmd, out err);

            if (xml_from_cloud!= null && xml_from_cloud != "")
            {
                // ParseGroupContacts fills the list passed in rather than returning a new one, so
                // the list exists even if parsing adds nothing.
                CloudML.MyGroupContact.ParseGroupContacts( indent, xml_from_cloud, only_group_users );

                if (APP.isValid( only_group_users ))
                {
                    foreach (CloudML.MyGroupContact curr_contact in only_group_users)
                    {
                        MyDebug.DPrint( Global.sprintf( "{0} Contact User: '{1}'        {2}", indent, curr_contact._user_name, curr_contact._nickname ) );
                    }
                }
            }

            return only_group_users;
        }
        // ===============================================================================
        //
        // ===============================================================================
        static public MyLinkedList<CloudML.MyGroupContact> Get_Users( string indent, eCloudCmd ecmd, out string err)
        {
            // Same flow as Get_ShareFileUsers, but the caller chooses the command through ecmd, so
            // one method serves any user-list query whose reply uses the same group-contact
            // format.
            err = "";

            MyLinkedList<CloudML.MyGroupContact> only_group_users = new MyLinkedList<CloudML.MyGroupContact>("");

            MyDebug.DPrint( Global.sprintf( "{0}Here: forUser: '{1}'     {2}", indent, MyCntx.Current_Login.UserName, ecmd.ToString() ) );

            CloudCmd cmd = new CloudCmd( ecmd );

            string xml_from_cloud = DoCloudCmd_inner( indent, myClient_User, cmd, out err);

            if (xml_from_cloud != null && xml_from_cloud != "")
            {               
                CloudML.MyGroupContact.ParseGroupContacts( indent, xml_from_cloud, only_group_users );

                if (APP.isValid( only_group_users ))
                {
                    foreach (CloudML.MyGroupContact curr_contact in only_group_users)
                    {
                        MyDebug.DPrint( Global.sprintf( "{0} Contact User: '{1}'        {2}", indent, curr_contact._user_name, curr_contact._nickname ) );
                    }
                }
            }

            return only_group_users;
        }
        // ===============================================================================
        //
        // ===============================================================================
        static public MyLinkedList<CloudML.MyGroupContact> Get_AllContacts( string indent, out string err )
        {
            // Same flow with the Get_AllContacts command; the returned list is never null, only
            // possibly empty.
            err = "";

            MyLinkedList<CloudML.MyGroupContact> all_users = new MyLinkedList<CloudML.MyGroupContact>("");

            CloudCmd cmd = new CloudCmd( eCloudCmd.Get_AllContacts );

            string xml_from_cloud = DoCloudCmd_inner( indent, myClient_User, cmd, out err);

            if (xml_from_cloud != null && xml_from_cloud != "")
            {
                CloudML.MyGroupContact.ParseGroupContacts( indent, xml_from_cloud, all_users );

                if (APP.isValid( all_users ))
                {
                    foreach (CloudML.MyGroupContact curr_contact in all_users)
                    {
                        MyDebug.DPrint( Global.sprintf( "{0} Contact User: '{1}'        {2}", indent, curr_contact._user_name, curr_contact._nickname ) );
                    }
                }
            }

            return all_users;
        }
    }
}
