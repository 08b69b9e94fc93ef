/*
 * Client-side handlers for group and share-contact commands on the cloud connection, plus one
 * handler for pushed file-change notices. Each command method takes the logged-in user name and
 * checks that xCloud.myClient_User is connected. It then fills a CloudCmd, serializes it with
 * MakeCommand and blocks on MyTcpClient.my_SendCmdGetReply; a true reply returns true, and
 * anything else shows a message box and returns false. Methods that add or remove contacts first
 * call ForceUserExists, which may create the other user on the server before the command is sent.
 * The push handler parses a notice element and either shows a disconnect message or queues a
 * file-info reload through APP.addMyToDo_noDP.
 */
using System;
using System.Collections.Concurrent;
using Microsoft.VisualBasic;
using DebugStuff;
using FenvaTra;
using System.Threading.Tasks;

using System.Xml;


namespace TMA_Cloud
{
    public partial class xCloud
    {
        /// <summary>
        /// Handles a server push. The first child of xE carries the file attributes and, for a file
        /// change, the file element itself. The result is ErrReason.none on success or after a
        /// disconnect message, InvalidCmd when no usable file data arrived, and ProgErr if anything
        /// throws.
        /// </summary>
        private static async Task<ErrReason> Do__PushNotify_App(string indent, System.Xml.XmlElement xE, CloudCmd attr, MyHttpMsg msg, MyClient current_client)
        {
            ErrReason eErr = ErrReason.none;

            try
            {

                MyDebug.DPrint(
                    Global.sprintf("{0} We are being notified of a modification: {1}", indent, attr.ToString()),
                    MyDebug.kNoTrim, "Do__PushNotify_App");

                // file_attr stays null and file_xml stays empty when xE has no children, and the
                // checks after the loop turn that into InvalidCmd.
                FS_Attribute file_attr = null;
                string file_xml = "";
                MyFileInfo mFI;

                if (xE.HasChildNodes && xE.ChildNodes.Count > 0)
                {
                    // Attributes come from the first child and are parsed before any node names
                    // are examined.
                    file_attr = FS_Attribute.GetAttribs(indent, xE.FirstChild);

                    MyDebug.DPrint(
                        Global.sprintf("{0} get file   {1}  {2}  pathname: {3}  corrupted: {4} user_ids: {5}", indent, file_attr.name, file_attr.fileID, file_attr.pathName, file_attr.corrupted, file_attr.user_ids));

                    // Children are classified by LocalName, and both branches take their data from
                    // xE's first child.
                    foreach (XmlNode file_xml_node in xE)
                    {
                        string sLocalName = file_xml_node.LocalName;

                        switch (sLocalName)
                        {
                            case "file":

                                // Keeps the whole element text so the queued reload gets the raw
                                // XML as well as the parsed attributes.
                                file_xml = xE.ChildNodes[0].OuterXml;

                            break;

                            case "misc":

                                // The text is compared with the enum names of eDiscoReason. A
                                // match shows the notice and returns eErr, still none, so a
                                // disconnect notice counts as handled and no reload is queued.
                                if (xE.ChildNodes[0].InnerText == eDiscoReason.AnotherUser.ToString())
                                {
                                    FenvaTra.APP.SendMsgBox_OK(
                                        indent, "Disconnect due to another",
                                        "login to this account.");
                                    return eErr;
                                }
                                else if (xE.ChildNodes[0].InnerText.Equals(eDiscoReason.ServerReboot.ToString()))
                                {
                                    FenvaTra.APP.SendMsgBox_OK(
                                        indent, "Our apologies,",
                                        "Disconnected due to a",
                                        "Server reboot.");
                                    return eErr;
                                }
                                // Any other misc text falls through to the file checks below,
                                // where file_xml is still empty unless a file child was also seen.
                                break;
                        }
                    }
                }

                // Rejects the notice when no file XML was captured; this runs before the null test
                // on file_attr, so either missing piece ends as InvalidCmd.
                if (!FenvaTra.APP.isValid(file_xml))
                {
                    eErr = ErrReason.create(ErrReason.enumErr.InvalidCmd);
                    return eErr;
                }

                if (file_attr == null)
                {
                    MyDebug.DPrint_Output(Global.sprintf("{0} file_attr invalid here", indent));
                    eErr = ErrReason.create(ErrReason.enumErr.InvalidCmd);
                    return eErr;
                }

                MyDebug.DPrint(
                    Global.sprintf(
                        "{0} for debugging only file_xml: {1}", indent, file_xml),
                    MyDebug.kNoTrim, "Do__PushNotify_App");

                // If createInfoForFile returns null, nothing is queued and the method still
                // returns none.
                mFI = MyFileInfo.createInfoForFile(file_attr);

                if (mFI != null)
                {
                    // The reload is not done here but handed to the app's to-do queue, carrying
                    // both the raw XML and the built file info.
                    APP.addMyToDo_noDP(
                        indent, APP.eToDo.eReload_FileInfo, file_xml,
                        mFI, "Do__PushNotify_App");
                }
            }
            catch (Exception ex)
            {
                MyDebug.DPrint(Global.sprintf("{0}{1} failed: {2} ", indent, attr.cmd, ex.Message));
                MyDebug.DPrint(Global.sprintf("{0}{1} failed: {2} ", indent, attr.cmd, ex.StackTrace));
                // Only a none result is replaced, so an exception is reported as ProgErr.
                if (eErr.isNone)
                {
                    eErr = ErrReason.create(ErrReason.enumErr.ProgErr);
                }
                MyDebug.DPrint_whereFrom(Global.sprintf("{0}{1} failed  eErr: {2} ", indent, attr.cmd, eErr.ToString()));
            }
            return eErr;
        }


        /// <summary>
        /// Makes sure _user_name has an account. When DoesUserExist finds it, exists is set and
        /// true is returned; otherwise the result of CreateUser is returned with exists left false.
        /// err_msg is cleared on entry and is then overwritten by CreateUser's message whenever
        /// creation is attempted.
        /// </summary>
        public static bool ForceUserExists(
            string indent, string _user_name, ref string err_msg, out bool exists)
        {
            err_msg = "";
            exists = false;

            bool success = false;

            if (DoesUserExist(indent, _user_name))
            {
                exists = true;
                return true;
            }

            if (CreateUser(indent, _user_name, out err_msg))
            {
                success = true;
            }

            return success;
        }



        /// <summary>
        /// Asks the server to create a group owned by the logged-in user. exists is always false
        /// here, and reply_eErr is set only when not connected. A server refusal shows the server's
        /// error in a message box and returns false.
        /// </summary>
        public static bool Add_GroupName(
            string indent, string new_group_name, out string reply_eErr, out bool exists)
        {
            exists = false;
            reply_eErr = "";

            // Placeholder reply. If the connection check fails it is never replaced, and the
            // not-connected message is built from it.
            CmdReply cmdRepl = new CmdReply(false, "");

            string user_appId = FenvaTra.MyCntx.Current_Login.UserName;

            MyDebug.DPrint(Global.sprintf("{0}  user:group {1}   {2}", indent, user_appId, new_group_name));

            // The connection is checked before any command is built, so nothing is sent on a dead
            // link.
            if (xCloud.isConnected_User(xCloud.myClient_User) == true)
            {
                MyDebug.DPrint(Global.sprintf("{0}Connected", indent));

                CloudCmd myCmd = new CloudCmd(eCloudCmd.Add_Group);

                myCmd.name = user_appId;
                myCmd.group = new_group_name;

                string new_msg = myCmd.MakeCommand();

                // Sends synchronously on the shared user connection; the method does not continue
                // until this call returns a reply.
                cmdRepl = MyTcpClient.my_SendCmdGetReply(indent, xCloud.myClient_User, new_msg, myCmd.cmd);

                if (cmdRepl.reply == true)
                {
                    MyDebug.DPrint(Global.sprintf("{0}  Add_UserToGroup Success for Group: {1}", indent, new_group_name));
                    return true;
                }

                // A refusal is reported with the server's eErr, and the method then returns false
                // without setting reply_eErr.
                FenvaTra.APP.SendMsgBox_OK(indent,
                    "Unable to add Group: ", new_group_name, cmdRepl.eErr, FenvaTra.MyForms.MyFormType.myDoNothing_OK);
            }
            else
            {
                reply_eErr = "Not connected";

                MyDebug.DPrint(Global.sprintf("{0}  failed  !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!", indent));

                string sErr = CloudCnct.getUserMsg(
                    cmdRepl.eErr, "Please check internet connection.1");

                FenvaTra.APP.SendMsgBox_OK(indent,
                    "Unable to Register", sErr,
                    FenvaTra.MyForms.MyFormType.myDoNothing_OK);
            }

            return false;
        }


        /// <summary>
        /// Mirror of Add_GroupName that sends Delete_Group with the same owner name and group
        /// fields. Success and failure handling are the same as for adding.
        /// </summary>
        public static bool Del_GroupName(
            string indent, string new_group_name, out string reply_eErr, out bool exists)
        {
            exists = false;
            reply_eErr = "";

            CmdReply cmdRepl = new CmdReply(false, "");

            string user_appId = FenvaTra.MyCntx.Current_Login.UserName;

            MyDebug.DPrint(Global.sprintf("{0}  user:group {1}   {2}", indent, user_appId, new_group_name));

            if (xCloud.isConnected_User(xCloud.myClient_User) == true)
            {
                MyDebug.DPrint(Global.sprintf("{0}Connected", indent));

                CloudCmd myCmd = new CloudCmd(eCloudCmd.Delete_Group);

                myCmd.name = user_appId;
                myCmd.group = new_group_name;

                string new_msg = myCmd.MakeCommand();

                cmdRepl = MyTcpClient.my_SendCmdGetReply(indent, xCloud.myClient_User, new_msg, myCmd.cmd);

                if (cmdRepl.reply == true)
                {
                    MyDebug.DPrint(Global.sprintf("{0}  Add_UserToGroup Success for Group: {1}", indent, new_group_name));
                    return true;
                }

                FenvaTra.APP.SendMsgBox_OK(indent,
                    "Unable to add Group: ", new_group_name, cmdRepl.eErr, FenvaTra.MyForms.MyFormType.myDoNothing_OK);
            }
            else
            {
                reply_eErr = "Not connected";

                MyDebug.DPrint(Global.sprintf("{0}  failed  !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!", indent));

                string sErr = CloudCnct.getUserMsg(
                    cmdRepl.eErr, "Please check internet connection.1");

                FenvaTra.APP.SendMsgBox_OK(indent,
                    "Unable to Register", sErr,
                    FenvaTra.MyForms.MyFormType.myDoNothing_OK);
            }

            return false;
        }


        /// <summary>
        /// Adds a contact to a group. It first makes sure the contact user exists, creating it if
        /// needed, then sends Add_UserToGroup with the group's directory name and id, the owner in
        /// name, and the contact name plus its can-edit flag in content_xml. exists reports whether
        /// the contact was already registered before this call.
        /// </summary>
        public static bool Add_FilesUserToGroup(
            string indent, CloudML.MyGroup group, CloudML.MyGroupContact group_contact,
            out string reply_eErr, out bool exists)
        {
            exists = false;
            reply_eErr = "";

            CmdReply cmdRepl = new CmdReply(false, "");

            string user_appId = FenvaTra.MyCntx.Current_Login.UserName;

            MyDebug.DPrint(
                Global.sprintf("{0}  user:group {1}:{2}  <<== {3}", indent, user_appId, group.dirName, group_contact._user_name));

            if (xCloud.isConnected_User(xCloud.myClient_User) == true)
            {
                MyDebug.DPrint(Global.sprintf("{0}Connected", indent));

                // False here means CreateUser failed, so no group command is sent, and reply_eErr
                // holds whatever message CreateUser returned.
                if (xCloud.ForceUserExists(indent, group_contact._user_name, ref reply_eErr, out exists))
                {
                    CloudCmd myCmd = new CloudCmd(eCloudCmd.Add_UserToGroup);

                    myCmd.group = group.dirName;
                    myCmd.group_id = group.id;
                    myCmd.name = user_appId;

                    // The content is two CloudML elements joined in a fixed order, name then bool;
                    // for example, a contact with edit rights sends its name element followed by a
                    // true flag.
                    myCmd.content_xml = CloudML.name(group_contact._user_name);

                    myCmd.content_xml += CloudML.bool_(group_contact._can_edit);

                    string new_msg = myCmd.MakeCommand();

                    cmdRepl = MyTcpClient.my_SendCmdGetReply(indent, xCloud.myClient_User, new_msg, myCmd.cmd);

                    if (cmdRepl.reply == true)
                    {
                        MyDebug.DPrint(
                            Global.sprintf(
                                "{0}  Add_UserToGroup Success for {1} Group User: {2}", indent, group.dirName, group_contact._user_name));

                        return true;
                    }

                    FenvaTra.APP.SendMsgBox_OK(indent,
                        "Unable to Register User", group_contact._user_name, cmdRepl.eErr, FenvaTra.MyForms.MyFormType.myDoNothing_OK);

                    return false;
                }

                FenvaTra.APP.SendMsgBox_OK(indent,
                    "Unable to Create User", group_contact._user_name, "Register to Group failed", FenvaTra.MyForms.MyFormType.myDoNothing_OK);

                return false;
            }

            // Reached only when not connected, because both connected paths return earlier.
            reply_eErr = "Not connected";

            MyDebug.DPrint(Global.sprintf("{0}  failed  !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!", indent));

            string sErr = CloudCnct.getUserMsg(
                cmdRepl.eErr, "Please check internet connection.1");

            FenvaTra.APP.SendMsgBox_OK(indent,
                "Unable to Register", sErr,
                FenvaTra.MyForms.MyFormType.myDoNothing_OK);

            return false;
        }



        /// <summary>
        /// Adds new_user as a share contact of the logged-in user under group_name. Both names are
        /// validated, and new_user is created on the server if missing before Add_ShareContact is
        /// sent with name, misc and a bool that is always true. Every failing path ends in the
        /// generic 'Unable to Register' box, some after their own message box.
        /// </summary>
        public static bool Add_ShareContact(
            string indent, string new_user, string group_name,
            out string reply_eErr, out bool exists)
        {
            reply_eErr = "";
            CmdReply cmdRepl = new CmdReply(false, "");

            string user_appId = FenvaTra.MyCntx.Current_Login.UserName;
            exists = false;

            MyDebug.DPrint(Global.sprintf("{0}  user  {1}  <<== {2}", indent, user_appId, new_user));

            if (xCloud.isConnected_User(xCloud.myClient_User) == true)
            {
                MyDebug.DPrint(Global.sprintf("{0}connected", indent));

                if (FenvaTra.APP.isValid(user_appId) && FenvaTra.APP.isValidUserName(new_user))
                {
                    if (xCloud.ForceUserExists(indent, new_user, ref reply_eErr, out exists))
                    {
                        CloudCmd myCmd = new CloudCmd(eCloudCmd.Add_ShareContact);

                        myCmd.name = user_appId;

                        myCmd.content_xml = CloudML.name(new_user);

                        // group_name travels as a misc element, not in the command's group field
                        // used by the group commands.
                        myCmd.content_xml += CloudML.misc(group_name);

                        myCmd.content_xml += CloudML.bool_(true);

                        string new_msg = myCmd.MakeCommand();

                        cmdRepl = MyTcpClient.my_SendCmdGetReply(indent, xCloud.myClient_User, new_msg, myCmd.cmd);

                        if (cmdRepl.reply == true)
                        {
                            MyDebug.DPrint(Global.sprintf("{0}  Add_ShareContact Success for {1} ShareFile: {2}",
                                indent, user_appId, new_user));

                            return true;
                        }

                        // reply_eErr is not filled from the server reply, so this log shows only
                        // what ForceUserExists left in it.
                        MyDebug.DPrint(Global.sprintf("{0}  failed, reply_eErr: {1}", indent, reply_eErr));
                    }
                    else
                    {
                        FenvaTra.APP.SendMsgBox_OK(indent,
                            "user doesn't exist", new_user, FenvaTra.MyForms.MyFormType.myDoNothing_OK);
                    }
                }
                else
                {
                    FenvaTra.APP.SendMsgBox_OK(indent,
                        "Invalid user name", new_user,
                        FenvaTra.MyForms.MyFormType.myDoNothing_OK);
                }
            }
            else
            {
                reply_eErr = "Not connected";
            }

            // Shared failure tail, reached after a refused reply, a failed user creation, an
            // invalid name or no connection, so some failures show two message boxes in a row.
            MyDebug.DPrint(Global.sprintf("{0}  failed  !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!", indent));

            string sErr = CloudCnct.getUserMsg(
                cmdRepl.eErr, "Please check internet connection.1");

            FenvaTra.APP.SendMsgBox_OK(indent,
                "Unable to Register", sErr,
                FenvaTra.MyForms.MyFormType.myDoNothing_OK);

            return false;
        }


        /// <summary>
        /// Removes user_to_delete from the logged-in user's share contacts in group_name.
        /// ForceUserExists runs first, so a user missing on the server is created before the delete
        /// is sent.
        /// </summary>
        public static bool Del_ShareContact(
            string indent, string user_to_delete, string group_name,
            out string reply_eErr)
        {
            reply_eErr = "";
            CmdReply cmdRepl = new CmdReply(false, "");

            string user_appId = FenvaTra.MyCntx.Current_Login.UserName;

            MyDebug.DPrint(Global.sprintf("{0}  user  {1}  <<== {2}", indent, user_appId, user_to_delete));

            if (xCloud.isConnected_User(xCloud.myClient_User) == true)
            {
                MyDebug.DPrint(Global.sprintf("{0}connected", indent));

                if (FenvaTra.APP.isValid(user_appId) && FenvaTra.APP.isValidUserName(user_to_delete))
                {
                    bool ok;
                    // The out flag is only written into ok; the decision rests on the return value
                    // alone.
                    if (xCloud.ForceUserExists(indent, user_to_delete, ref reply_eErr, out ok))
                    {
                        CloudCmd myCmd = new CloudCmd(eCloudCmd.Del_ShareContact);

                        myCmd.name = user_appId;
                        // Uses FenvaTra.ML.name while the other commands use CloudML.name; both
                        // must produce the same element for the server.
                        myCmd.content_xml = FenvaTra.ML.name(user_to_delete);

                        myCmd.content_xml += CloudML.misc(group_name);

                        string new_msg = myCmd.MakeCommand();
                        cmdRepl = MyTcpClient.my_SendCmdGetReply(indent, xCloud.myClient_User, new_msg, myCmd.cmd);

                        if (cmdRepl.reply == true)
                        {
                            MyDebug.DPrint(Global.sprintf("{0}  Del_ShareContact Success for {1} ShareFile: {2}",
                                indent, user_appId, user_to_delete));

                            return true;
                        }

                        MyDebug.DPrint(Global.sprintf("{0}  failed, reply_eErr: {1}", indent, reply_eErr));
                    }
                    else
                    {
                        FenvaTra.APP.SendMsgBox_OK(indent,
                            "user doesn't exist", user_to_delete,
                            FenvaTra.MyForms.MyFormType.myDoNothing_OK);
                    }
                }
                else
                {
                    FenvaTra.APP.SendMsgBox_OK(indent,
                        "Invalid user name", user_to_delete,
                        FenvaTra.MyForms.MyFormType.myDoNothing_OK);
                }
            }
            else
            {
                reply_eErr = "Not connected";
            }

            // Same failure tail as Add_ShareContact, shown after any path that did not return
            // true.
            MyDebug.DPrint(Global.sprintf("{0}  failed  !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!", indent));

            string sErr = CloudCnct.getUserMsg(
                cmdRepl.eErr, "Please check internet connection.1");

            FenvaTra.APP.SendMsgBox_OK(indent,
                "Unable to Register", sErr,
                FenvaTra.MyForms.MyFormType.myDoNothing_OK);

            return false;
        }


        /// <summary>
        /// Sends one command carrying only the logged-in user name, asking the server to drop all
        /// of that user's share contacts. Nothing local changes here, and the result is just the
        /// reply flag.
        /// </summary>
        public static bool Del_ShareContactAll(
            string indent, out string reply_eErr)
        {
            reply_eErr = "";
            CmdReply cmdRepl = new CmdReply(false, "");

            string user_appId = FenvaTra.MyCntx.Current_Login.UserName;

            MyDebug.DPrint(Global.sprintf("{0}  ", indent));

            if (xCloud.isConnected_User(xCloud.myClient_User) == true)
            {
                CloudCmd myCmd = new CloudCmd(eCloudCmd.Del_ShareContactAll);

                myCmd.name = user_appId;

                string new_msg = myCmd.MakeCommand();
                cmdRepl = MyTcpClient.my_SendCmdGetReply(indent, xCloud.myClient_User, new_msg, myCmd.cmd);

                if (cmdRepl.reply == true)
                {
                    MyDebug.DPrint(Global.sprintf("{0}  Del_ShareContactAll Success for {1} ShareFile",
                        indent, user_appId));

                    return true;
                }

                // reply_eErr is still empty on this connected path, because the server's error is
                // not copied into it.
                MyDebug.DPrint(Global.sprintf("{0}  failed, reply_eErr: {1}", indent, reply_eErr));
            }
            else
            {
                reply_eErr = "Not connected";
            }

            MyDebug.DPrint(Global.sprintf("{0}  failed  !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!", indent));

            string sErr = CloudCnct.getUserMsg(
                cmdRepl.eErr, "Please check internet connection.1");

            FenvaTra.APP.SendMsgBox_OK(indent,
                "Unable to Register", sErr,
                FenvaTra.MyForms.MyFormType.myDoNothing_OK);

            return false;
        }



        /// <summary>
        /// Sends Sync_Contacts with the logged-in user name and returns whether the server accepted
        /// it; this method reads only the reply flag, not any contact data.
        /// </summary>
        public static bool Sync_Contacts(
            string indent, out string reply_eErr)
        {
            reply_eErr = "";
            CmdReply cmdRepl = new CmdReply(false, "");

            string user_appId = FenvaTra.MyCntx.Current_Login.UserName;

            MyDebug.DPrint(Global.sprintf("{0}  ", indent));

            if (xCloud.isConnected_User(xCloud.myClient_User) == true)
            {
                CloudCmd myCmd = new CloudCmd(eCloudCmd.Sync_Contacts);

                myCmd.name = user_appId;

                string new_msg = myCmd.MakeCommand();
                cmdRepl = MyTcpClient.my_SendCmdGetReply(indent, xCloud.myClient_User, new_msg, myCmd.cmd);

                if (cmdRepl.reply == true)
                {
                    MyDebug.DPrint(Global.sprintf("{0}  Del_ShareContactAll Success for {1} ShareFile",
                        indent, user_appId));

                    return true;
                }

                MyDebug.DPrint(Global.sprintf("{0}  failed, reply_eErr: {1}", indent, reply_eErr));
            }
            else
            {
                // Only the not-connected path gives callers a reason in reply_eErr; a refused
                // reply leaves it empty.
                reply_eErr = "Not connected";
            }

            MyDebug.DPrint(Global.sprintf("{0}  failed  !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!", indent));

            string sErr = CloudCnct.getUserMsg(
                cmdRepl.eErr, "Please check internet connection.1");

            FenvaTra.APP.SendMsgBox_OK(indent,
                "Unable to Register", sErr,
                FenvaTra.MyForms.MyFormType.myDoNothing_OK);

            return false;
        }



        /// <summary>
        /// Changes the enabled state of one share link between owner and user. Unlike the other
        /// commands, the name field carries user rather than the logged-in account, and the owner
        /// travels in its own owner element. content_xml is owner, name and bool, in that order.
        /// </summary>
        public static bool Mod_ShareContact(
            string indent, string owner,
            string user, bool enabled, out string reply_eErr)
        {
            reply_eErr = "";
            CmdReply cmdRepl = new CmdReply(false, "");

            MyDebug.DPrint(Global.sprintf("{0}  user  {1}  <<== {2}", indent, owner, user));

            if (xCloud.isConnected_User(xCloud.myClient_User) == true)
            {
                MyDebug.DPrint(Global.sprintf("{0}connected", indent));

                // The owner only has to pass the general isValid test, while user must pass
                // isValidUserName. Each failure has its own message box before the shared failure
                // tail.
                if (FenvaTra.APP.isValid(owner))
                {
                    if (FenvaTra.APP.isValidUserName(user))
                    {
                        CloudCmd myCmd = new CloudCmd(eCloudCmd.Mod_ShareContact);

                        // The logged-in account is not read here, so the caller decides whose link
                        // is changed through owner and user.
                        myCmd.name = user;
                        myCmd.content_xml = CloudML.owner(owner);

                        myCmd.content_xml += CloudML.name(user);

                        myCmd.content_xml += CloudML.bool_(enabled);

                        string new_msg = myCmd.MakeCommand();
                        cmdRepl = MyTcpClient.my_SendCmdGetReply(indent, xCloud.myClient_User, new_msg, myCmd.cmd);

                        if (cmdRepl.reply == true)
                        {
                            MyDebug.DPrint(Global.sprintf("{0}  Add_ShareContact Success for {1} ShareFile: {2}",
                                indent, owner, user));

                            return true;
                        }

                        MyDebug.DPrint(Global.sprintf("{0}  failed, reply_eErr: {1}", indent, reply_eErr));
                    }
                    else
                    {
                        FenvaTra.APP.SendMsgBox_OK(indent,
                            "Invalid user name", user,
                            FenvaTra.MyForms.MyFormType.myDoNothing_OK);
                    }
                }
                else
                {
                    FenvaTra.APP.SendMsgBox_OK(indent,
                        "Invalid owner name", owner, FenvaTra.MyForms.MyFormType.myDoNothing_OK);
                }
            }
            else
            {
                reply_eErr = "Not connected";
            }

            MyDebug.DPrint(Global.sprintf("{0}  failed  !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!", indent));

            string sErr = CloudCnct.getUserMsg(
                cmdRepl.eErr, "Please check internet connection.1");

            FenvaTra.APP.SendMsgBox_OK(indent,
                "Unable to Register", sErr,
                FenvaTra.MyForms.MyFormType.myDoNothing_OK);

            return false;
        }


        /// <summary>
        /// Asks the server to remove every member from one group, identified by both its directory
        /// name and id, on behalf of the logged-in user. The failure tail differs from the others
        /// only in its 'Unable to Delete users' title.
        /// </summary>
        public static bool Delete_AllGroupUsers(
            string indent, CloudML.MyGroup group, out string reply_eErr)
        {
            reply_eErr = "";
            CmdReply cmdRepl = new CmdReply(false, "");

            string user_appId = FenvaTra.MyCntx.Current_Login.UserName;

            if (xCloud.isConnected_User(xCloud.myClient_User) == true)
            {
                MyDebug.DPrint(Global.sprintf("{0}Connected", indent));

                CloudCmd myCmd = new CloudCmd(eCloudCmd.Delete_GroupUsers);

                myCmd.group = group.dirName;
                myCmd.group_id = group.id;
                myCmd.name = user_appId;

                string new_msg = myCmd.MakeCommand();

                cmdRepl = MyTcpClient.my_SendCmdGetReply(indent, xCloud.myClient_User, new_msg, myCmd.cmd);

                if (cmdRepl.reply == true)
                {
                    return true;
                }

                MyDebug.DPrint(Global.sprintf("{0}  failed, reply_eErr: {1}", indent, reply_eErr));
            }
            else
            {
                reply_eErr = "Not connected";
            }

            MyDebug.DPrint(Global.sprintf("{0}  failed  !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!", indent));

            // When connected, cmdRepl here is the server's refusal; when not connected, it is
            // still the placeholder from the top, so getUserMsg receives that placeholder's error
            // along with the fallback text.
            string sErr = CloudCnct.getUserMsg(
                cmdRepl.eErr, "Please check internet connection.1");

            FenvaTra.APP.SendMsgBox_OK(indent,
                "Unable to Delete users", sErr,
                FenvaTra.MyForms.MyFormType.myDoNothing_OK);

            return false;
        }

    }
}
