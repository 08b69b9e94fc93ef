/*
 * Wraps the cloud server's commands as static helpers. Each helper fills a CloudCmd, turns it into
 * text with MakeCommand, sends it over a MyTcpClient connection and reads the CmdReply. File and
 * profile commands use the long-lived myClient_User connection. Account commands first open
 * myClient_Admin through forceConnection_Admin, then disconnect it and clear the admin-connected
 * mode whether they succeed or fail. DoCloudCmd and DoCloudCmd_inner check that the server echoes
 * the request's command id. The bug-report path flushes and gathers the trace files, compresses
 * them to base64 and sends them on a background task. The monitor ping uses its own short-lived
 * client.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using DebugStuff;
using FenvaTra;
using MathNet.Numerics;

using static FenvaTra.ML;


using static DebugStuff.MyDebug;

namespace TMA_Cloud

    {						// TMA

    public partial class xCloud
        {
        //========================================================================================================================    PutUserInfo ============================================
        public static bool PutUserInfo(string indent, string info_xml, out string err_msg)
            {
            err_msg = "";
            bool ret = false;

            DPrint(Global.sprintf("{0}", indent) );

            // The assert on the next line requires the caller's XML to have a root that starts
            // with "<content", which is the form CloudML builds for content.
            CloudCmd cmd_attr = new CloudCmd(eCloudCmd.PutUserInfo, "PutUserInfo"   );
            MyDebug.DoAssert(info_xml.StartsWith("<content"), "need valid xml here"   );
            cmd_attr.content_xml = info_xml;
            // Free-running clock taken before sending, so the success log can show how long the
            // round trip took.
            long clk = APP.getFreeRunClkCurrent();
            // DoCloudCmd returns reply.reply true only when the server's reply parsed and echoed
            // this command's id.
            CmdReply reply = DoCloudCmd(indent, myClient_User, cmd_attr);
            // Success needs both the reply flag and a usable message body; otherwise the user sees
            // a failure box and false is returned.
            if (reply.reply && APP.isValid(reply.msg))
                {
                ret = true;
                // The reply's root element is expected to hold the stored user info as children; a
                // childless reply is only logged but still counts as success.
                XmlElement xe_userInfo = CloudML.Get_XmlDocElement(indent, reply.msg);
                if (xe_userInfo == null || !xe_userInfo.HasChildNodes)
                    DPrint(Global.sprintf("{0}must have one child here            msg: '{1}'",indent, reply.msg) );
                else
                    {
                    // info_xml is a value parameter, so this reassignment changes only the local
                    // copy and feeds nothing but the log line below.
                    info_xml = FenvaTra.ML.fixXml(xe_userInfo.InnerXml);
                    DPrint(Global.sprintf("{0} {1} msg:   '{2}'",indent, FenvaTra.MyClk.SinceLast(ref clk), info_xml) );
                    }
                }
            else
                {
                // A modal OK box reports the failure; err_msg stays empty, so callers only learn
                // of it through the false return.
                APP.SendMsgBox_OK(indent, "Http System", "cmd Failed", MyForms.MyFormType.myDoNothing_OK);
                }
            return ret;
            }

        //========================================================================================================================    Delete_Cloud ============================================
        public static bool Delete_Cloud(string indent, MyFileInfo fi, out string err_msg, bool perm = false)
            {
            err_msg = "";
            // Starts as true and is cleared only when the server rejects the command.
            bool ret = true;

            DPrint(Global.sprintf("{0}Here: ",indent) );

            string path = fi.FileName;                  // its full pathname  
            CloudCmd cmd_attr = new CloudCmd(eCloudCmd.Delete_File, "Delete_Cloud"   );
            // perm switches to the permanent-delete command; both variants keep the same tag text.
            if(perm)
                cmd_attr = new CloudCmd(eCloudCmd.PermDelete_File, "Delete_Cloud"   );

            // The attribute set starts from the file info and then has its identity fields copied
            // in explicitly, so the server can find the exact cloud entry.
            FS_Attribute fs_attr = new FS_Attribute(fi);
            // Keeps only what follows the last colon, e.g. "cloud:docs/a.txt" becomes
            // "docs/a.txt"; with no colon LastIndexOf gives -1, the removal count is 0 and the
            // path is kept whole.
            fs_attr.name = path.Remove(0, path.LastIndexOf(":") + 1);
            fs_attr.fileID = fi.FileID;
            fs_attr.loc = fi.FileLoc;
            fs_attr.type = fi.FileType;
            fs_attr.myGroup = fi.myGroup;
            fs_attr.owner = fi.Owner;
            // Flags the entry as deleted in the attributes sent to the server.
            fs_attr.deleted = true;
            fs_attr.dirPathStr = fi.getDirPathStr();
            fs_attr.corrupted = fi.isCorrupted;
            fs_attr.name = path.Remove(0, path.LastIndexOf(":") + 1);			//-- local name

            // The full path and the built attributes travel together as one file element in the
            // command content.
            cmd_attr.content_xml = CloudML.file(path, fs_attr.MakeAttrs());

            CmdReply reply = DoCloudCmd(indent, myClient_User, cmd_attr);
            // Only the reply flag is checked here; an empty reply message still counts as success.
            if (!reply.reply)
                {
                // The transport's error text is passed back to the caller unchanged.
                err_msg = reply.eErr;
                DPrint(Global.sprintf("{0}Http cmd Failed:  {1}",indent, err_msg) );
                ret = false;
                }
            return ret;
            }

        //========================================================================================================================    Undelete_Cloud	added 1/8/2016 ============================================
        public static bool Undelete_Cloud(string indent, MyFileInfo fi, out string err_msg)
            {
            err_msg = "";
            bool ret = true;

            DPrint(Global.sprintf("{0}Here: ",indent) );

            string path = fi.FileName;                  // its full pathname  
            CloudCmd cmd_attr = new CloudCmd(eCloudCmd.Undelete, "Undelete_Cloud"   );


            // Only id, location, type, owner and group are copied in; the name and deleted flag
            // keep whatever the FS_Attribute constructor set from fi.
            FS_Attribute fs_attr = new FS_Attribute(fi);
            fs_attr.fileID = fi.FileID;
            fs_attr.loc = fi.FileLoc;
            fs_attr.type = fi.FileType;
            fs_attr.owner = fi.Owner;
            fs_attr.myGroup = fi.myGroup;

            cmd_attr.content_xml = CloudML.file(path, fs_attr.MakeAttrs());
            CmdReply reply = DoCloudCmd(indent, myClient_User, cmd_attr);
            // Fails when either the flag is false or the message is empty or invalid; the caller
            // gets a fixed error text rather than the server's.
            if (!reply.reply || !APP.isValid(reply.msg))
                {
                DPrint(Global.sprintf("{0}Http cmd Failed:  ",indent) );
                err_msg = "Http cmd Failed";
                ret = false;
                }
            return ret;
            }
        //========================================================================================================================    DoCloudCmd ============================================
        public static CmdReply DoCloudCmd(string indent,MyClient _myClient, CloudCmd attr, int retry_cnt = 3, bool needTimeout = true)
            {
            // Failure default: every path that does not return early hands back this reply, or the
            // transport's reply, with reply.reply false unless the transport set it.
            CmdReply reply = new CmdReply(false, "");
            // Extending indent makes nested log lines show that they come from here.
            indent = indent + "DoCloudCmd: ";

            try
                {
                // Captured before sending so the id echoed in the reply can be compared with the
                // request's.
                int myid = attr._cmd_id_;
                string cmd = attr.MakeCommand();

                // No explicit socket is given, so the client's own connection is used; needTimeout
                // passes straight through to the transport.
                reply = MyTcpClient.my_SendCmdGetReply(indent, _myClient, cmd, attr.cmd, null, needTimeout);
                // The message signature is stripped before parsing, because the XML parser expects
                // the bare document.
                reply.msg = TrimTMA_MsgSig(indent, reply.msg);
                if (APP.isValid(reply.msg))
                    {
                    XmlElement recieved_xml_element = CloudML.Get_XmlDocElement(indent, reply.msg);
                    if (recieved_xml_element != null)
                        {
                        CloudCmd attr_received = CloudCmd.GetAttribs(indent, recieved_xml_element);
                        if (attr_received != null)
                            {
                            // A matching id returns the reply as the transport filled it,
                            // including its flag and message.
                            if (myid == attr_received._cmd_id_)
                                {
                                if (reply.msg != null)
                                    {
                                    return reply;
                                    }
                                }
                            else
                                {
                                // The error names both ids, e.g. "Mismatch of id's: 12:13", so a
                                // stale or crossed reply can be spotted in logs.
                                reply.eErr = "Mismatch of id's: " + myid.ToString() + ":" + attr_received._cmd_id_.ToString();
                                reply.reply = false;
                                }
                            }
                        // Reached when the attributes could not be read or the ids did not match;
                        // the reply is forced to failure.
                        reply.reply = false;
                        return reply;
                        }
                    }
                // Reached when the message was empty or not parseable as XML; the reply goes back
                // as the transport set it.
                DPrint(Global.sprintf("{0}Here D:  failed   retry_cnt = {1}",indent, retry_cnt) );
                }
            catch (Exception e)
                {
                // Exceptions from building, sending or parsing are dumped and the reply built so
                // far is returned.
                Global.DumpException(e);
                }

            DPrint(Global.sprintf("{0}  failed  !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!",indent) );
            return reply;
            }
        //========================================================================================================================   DoClose_User ============================================
        public static void DoClose_User(string indent)
            {
            DPrint(Global.sprintf("{0}  Close User  !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!",indent) );
            // Closes the user connection that the file and profile commands share.
            MyTcpClient.Close_User(indent, myClient_User);
            }
        //========================================================================================================================   DoCloudCmd_inner ============================================
        public static string DoCloudCmd_inner(string indent, MyClient _myClient, CloudCmd attr, out string err)
            {
            // DoCloudCmd already rejects replies whose id differs from the request, so a failure
            // here shows up as reply.reply false.
            CmdReply reply = xCloud.DoCloudCmd(indent, _myClient, attr);
            err = reply.eErr;

            reply.msg = TrimTMA_MsgSig(indent, reply.msg);

            // Needs both the success flag and a non-empty message before the content is unpacked.
            if (reply.reply && FenvaTra.APP.isValid(reply.msg))
                {
                XmlElement recieved_xml_element = CloudML.Get_XmlDocElement(indent, reply.msg);
                if (recieved_xml_element != null)
                    {
                    CloudCmd attr_received = CloudCmd.GetAttribs(indent, recieved_xml_element);
                    if (attr_received != null)
                        {
                        // An id mismatch here is only logged and asserted; the content is still
                        // returned.
                        if (attr._cmd_id_ != attr_received._cmd_id_)
                            {
                            DPrint(Global.sprintf("attr._cmd_id_ != attr_received._cmd_id_   {0} vs.  {1}   Mismatch of id's here", attr._cmd_id_, attr_received._cmd_id_) );
                            MyDebug.DoAssert(attr._cmd_id_ == attr_received._cmd_id_, "Mismatch of id's here"   );
                            }
                        // The shared nested_cnt counter is decremented only on this success path.
                        nested_cnt--;
                        // Returns the root's inner XML after fixXml; a reply root without children
                        // gives "".
                        return FenvaTra.ML.fixXml(recieved_xml_element.InnerXml);        // returns "" or content
                        }
                    DPrint(Global.sprintf("{0}  failed here: A",indent) );
                    }
                else
                    {
                    DPrint(Global.sprintf("{0}  failed here: B",indent) );
                    }
                }
            else
                {
                DPrint(Global.sprintf("{0}  failed here: C",indent) );
                }
            // Every failure path returns "", the same as an empty success, so callers must look at
            // err to tell the two apart.
            return "";
            }
        
        //========================================================================================================================   forceConnection_Admin ============================================
        public static bool forceConnection_Admin(string indent, IPAddress ipAddr = null)
            {
            string content_xml;
            // Convenience overload that discards the content output.
            return forceConnection_Admin(indent, out content_xml, ipAddr);

            }
        
        //========================================================================================================================   forceConnection_Admin ============================================
        public static bool forceConnection_Admin(string indent, out string content_xml, IPAddress ipAddr = null)
            {
            DPrint_Output(Global.sprintf("{0} connect to cloud {1}", indent, "Admin"));
            // Always empty here; the out parameter exists for callers that expect content.
            content_xml = "";
            // Connects the admin client using the support account name and password fields
            // together with the Connect_DataTooCloud command.
            bool ret = ConnectToCloud(indent, eCloudCmd.Connect_DataTooCloud, myClient_Admin, tmaSupportAdmin, tmaSupportPass);
            DPrint_Output(Global.sprintf("{0} ConnectToCloud returns {1}", indent, ret));

            // The app's admin-connected mode always mirrors the outcome of this connection
            // attempt.
            if (ret)
                {
                APP.Modes.setConnected_Admin(indent, true);
                }
            else
                {
                APP.Modes.setConnected_Admin(indent, false);
                }

            return ret;
            }
        //========================================================================================================================   DebugPort__SendJira ============================================
        public async static void DebugPort__SendJira(string indent, string fullPathName, string[] prev_fullPathName, System.DateTime closedAt, String summary, string bugReportInfo, bool newFeature)
            {
            // async void: the caller gets control back at the first await and cannot wait for the
            // send or see its errors; those are caught inside doDebugPort__SendJira.
            DPrint_Output(Global.sprintf("{0} call await doDebugPort__SendJira:           {1}", indent, summary));
            DPrint_Output(Global.sprintf("{0} call await doDebugPort__SendJira:           {1}", indent, fullPathName));
            DPrint_Output(Global.sprintf("{0} call await doDebugPort__SendJira:           {1}", indent, prev_fullPathName));
            await  doDebugPort__SendJira(indent, fullPathName, prev_fullPathName, closedAt, summary, bugReportInfo, newFeature);
            DPrint_Output(Global.sprintf("{0} after await doDebugPort__SendJira:           {1}", indent, summary));
            }

        //========================================================================================================================   doDebugPort__SendJira ============================================
        /// <summary>
        /// Sends a bug report: the summary, the caller's info, when the trace was closed and the
        /// compressed current and earlier traces, as one Push_JiraFile command.
        /// </summary>
        public static async System.Threading.Tasks.Task doDebugPort__SendJira(string indent, string fullPathName, string[] prev_fullPathName, System.DateTime closedAt, String summary, string bugReportInfo, bool newFeature)
            {
            try
                {
                // Reads and compresses the current and earlier traces; name receives the
                // time-stamped log name sent with the report.
                string traces = doDebugPort__GetCompressedTraces(indent, fullPathName, prev_fullPathName, out string name);
                CloudCmd cmd_attr = new CloudCmd(eCloudCmd.Push_JiraFile, "doDebugPort__SendJira");
                // The log name rides in misc and the newFeature flag in return_bool, so the server
                // can tell a feature request from a bug.
                cmd_attr.misc = name;
                cmd_attr.return_bool = newFeature;
                // Summary and info are escaped with SecurityElement.Escape so characters such as &
                // or < cannot break the content XML; closedAt goes as DateTime ticks, and the
                // traces are already base64 so they need no escaping.
                cmd_attr.content_xml = CloudML.msg(System.Security.SecurityElement.Escape(summary)) + CloudML.misc(System.Security.SecurityElement.Escape(bugReportInfo))
                    + CloudML.time(closedAt.Ticks.ToString()) + CloudML.serialized_binary(traces);
                // The blocking TCP send runs on a thread-pool task so the calling thread is not
                // held up while the traces upload.
                CmdReply reply = await System.Threading.Tasks.Task.Run(() => DoCloudCmd(indent, myClient_User, cmd_attr));
                DPrint_Output(Global.sprintf("{0} bug report {1} sent: {2}  {3}", indent, name, reply.reply, reply.eErr));
                }
            catch (Exception e)
                {
                // Any failure, including a trace file that cannot be read, is logged without an
                // assert, and no report is sent.
                Global.DumpException_no_Assert(e);
                }
            }

        //========================================================================================================================   SendBugReport ============================================
        /// <summary>
        /// Sends the user's report with the current trace file and the earlier ones.
        /// </summary>
        public static void SendBugReport(string indent, string user, string summary, string bugReportInfo, string msg)
            {
            // Flushing first makes sure the current trace file on disk holds the latest lines
            // before it is read.
            MyDebug.MyDebugFile?.Flush();
            // Gets the paths of earlier trace files and the time the last one was closed.
            FileIO.GetPrevDebugTraceFile(indent, out string[] prev_fullPathName, out DateTime closedAt);
            // The info line starts with "user: " and the user name, then the message, then the
            // caller's info; newFeature is false, and the call returns before the send finishes.
            DebugPort__SendJira(indent, MyDebug.MyDebug_FullPathName, prev_fullPathName, closedAt, summary, "user: " + user + "  " + msg + bugReportInfo, false);
            }
        

        //========================================================================================================================   CreateUser ============================================
        public static bool CreateUser(string indent, string user, out string reply_eErr)
            {
            reply_eErr = "";
            CmdReply reply = new CmdReply(false, "");

            DPrint_Output(Global.sprintf("{0}  user {1}      eCloudCmd.Add_User: {2}", indent, user, eCloudCmd.Add_User.ToString()));

            DPrint(Global.sprintf("{0}Connected", indent));
            // A new account starts unverified, so the verification code can be entered later.
            bool _notVerified = true;               // So we can enter the code later 
            // Every account created here starts with the same default password constant.
            string _password = kDefaultPassword;    //Temp pasword
            string _nickname = user;
            // For now at lease
            if (user.Contains("@"))
                {
                int where = user.IndexOf("@");
                _nickname = user.Remove(where);
                }
            // Add_newUser opens and closes the admin connection itself.
            if (!Add_newUser(indent, user, _password, _nickname, _notVerified, out reply_eErr))
                {
                return false;
                }

            return true;
            }
        //========================================================================================================================   DeleteUser ============================================
        public static bool DeleteUser(string indent, string user, string pass, out string reply_eErr)
            {
            reply_eErr = "";
            CmdReply reply = new CmdReply(false, "");

            DPrint_Output(Global.sprintf("{0}  user {1}      eCloudCmd.DeleteAccount: {2}", indent, user, eCloudCmd.DeleteAccount.ToString()));

            // Account deletion runs over the admin connection, not the user's own.
            bool cnctd = forceConnection_Admin(indent);
            MyClient useClient = myClient_Admin;
            if (cnctd)
                {
                CloudCmd cmd_attr = new CloudCmd(eCloudCmd.DeleteAccount, "DeleteUser"   );
                cmd_attr.name = user;
                // Only a hash of the user name and password is sent, not the plain password.
                cmd_attr.password = GenerateHash_PW(user, pass);
                string cmd = cmd_attr.MakeCommand();

                reply = MyTcpClient.my_SendCmdGetReply(indent, useClient, cmd, cmd_attr.cmd);
                if (reply.reply)
                    {
                    // useClient was set to the admin client just above, so this disconnect and
                    // mode reset run on every reply.
                    if (useClient == myClient_Admin)
                        {
                        DiscFromCloud_Admin(indent);
                        APP.Modes.setConnected_Admin(indent, false);
                        }
                    return true;
                    }
                DPrint(Global.sprintf("{0}  failed, reply_eErr: {1}",indent, reply.eErr.ToString()) );
                DPrint_Output(Global.sprintf("{0}  failed to connect " ,indent) );
                cnctd = false;
                // The server's error text is passed back so the caller can show why deletion
                // failed.
                reply_eErr = reply.eErr.ToString();
                if (useClient == myClient_Admin)
                    {
                    DiscFromCloud_Admin(indent);
                    APP.Modes.setConnected_Admin(indent, false);
                    }
                }
            else
                {
                DPrint_Output(Global.sprintf("{0}  failed to connect " ,indent) );
                }
            // Both failure branches return false here, since cnctd is either false from the
            // connect or cleared after a failed reply.
            return cnctd;
            }
        //========================================================================================================================   Add_newUser ============================================
        public static bool Add_newUser(string indent, string user, string pass, string nickname, bool notVerified, out string err_msg)
            {
            err_msg = "";
            bool ret = false;
            MyClient useClient;

            // Creating an account needs the admin connection; if it cannot be opened the method
            // returns false with an empty err_msg.
            ret = forceConnection_Admin(indent);

            useClient = myClient_Admin;

            if (ret)
                {
                CloudCmd cmd_attr = new CloudCmd(eCloudCmd.Add_User, "Add_newUser"   );
                cmd_attr.name = user;
                cmd_attr.password = GenerateHash_PW(user, pass);

                string fname = "";
                string lname = "";

                // The new-user content carries the nickname, empty first and last names, and the
                // not-verified flag.
                cmd_attr.content_xml = BuildNewUser(indent, nickname, fname, lname, notVerified);

                string cmd = cmd_attr.MakeCommand();

                CmdReply reply = MyTcpClient.my_SendCmdGetReply(indent, useClient, cmd, cmd_attr.cmd);
                if (reply.reply)
                    {
                    if (useClient == myClient_Admin)
                        {
                        DiscFromCloud_Admin(indent);
                        APP.Modes.setConnected_Admin(indent, false);
                        }
                    return true;
                    }
                DPrint(Global.sprintf("{0}  failed, reply_eErr: {1}",indent, reply.eErr.ToString()) );
                DPrint_Output(Global.sprintf("{0}  failed to connect " ,indent) );
                ret = false;
                err_msg = reply.eErr.ToString();

                // Any server error containing "UserAlready" is turned into a readable
                // duplicate-account message.
                if (err_msg.Contains("UserAlready"))
                    {
                    err_msg = "User already exists ";
                    }


                // Success and failure both close the admin connection and clear admin mode, so no
                // admin session is left open.
                if (useClient == myClient_Admin)
                    {
                    DiscFromCloud_Admin(indent);
                    APP.Modes.setConnected_Admin(indent, false);
                    }
                }
            else
                {
                DPrint_Output(Global.sprintf("{0}  failed to connect " ,indent) );
                }
            return ret;
            }
        //========================================================================================================================   Send_VerifyCode ============================================
        public static string Send_VerifyCode(string indent, string user, out string err_msg)
            {
            err_msg = "";
            CmdReply reply = new CmdReply(false, "");
            DPrint(Global.sprintf("{0}  user: {1}",indent, user) );
            //Check to see if it is a valid user name
            if (!APP.isValid(user))
                {
                err_msg = "Not a valid email or txt number";
                return "";
                }
            //special case for TMA
            if (user == "TMA")
                return "123456789";
            // Can be a number or an e-mail
            if (!user.Contains("@") && !APP.isNumber(user))
                {
                err_msg = "Not a valid email or txt number";
                return "";
                }
            bool cnctd = forceConnection_Admin(indent);
            if (cnctd)
                {
                MyClient useClient = myClient_Admin;

                DPrint(Global.sprintf("{0}connected",indent) );
                CloudCmd cmd_attr = new CloudCmd(eCloudCmd.Send_VerifyCode, "Send_VerifyCode"   );
                cmd_attr.name = user;

                string cmd = cmd_attr.MakeCommand();

                // The server sends the code to the address or number and also returns it in the
                // reply.
                reply = MyTcpClient.my_SendCmdGetReply(indent, useClient, cmd, cmd_attr.cmd);
                if (reply.reply)
                    {
                    // err_msg receives the reply's error text even on success, so it may be
                    // non-empty here.
                    err_msg = reply.eErr;
                    string response = MyTcpClient.extract_innerTxt(indent, reply.msg);
                    if (APP.isValid(response))
                        {
                        // Dashes are removed from the returned code, e.g. "123-456" becomes
                        // "123456", so it can be compared with what the user types.
                        response = response.Replace("-", "");
                        }
                    // The admin connection is closed on success before returning the code.
                    DiscFromCloud_Admin(indent);
                    return response;
                    }
                err_msg = "Not a valid text or email";
                DPrint(Global.sprintf("{0}  failed, reply_eErr: {1}",indent, reply.eErr.ToString()) );
                }

            DPrint(Global.sprintf("{0}  failed  !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!",indent) );
            // Also reached when the admin connect failed, so the disconnect runs on every failure
            // path; "" means no code.
            DiscFromCloud_Admin(indent);
            return "";
            }
        //========================================================================================================================   Send_ValidatedUser ============================================
        public static bool Send_ValidatedUser(string indent, string user, out string err_msg)
            {
            err_msg = "";
            CmdReply reply = new CmdReply(false, "");
            DPrint(Global.sprintf("{0}  user: {1}",indent, user) );
            // Check  to see if it is a valid user name
            if (!Global.isValid_User(user))
                {
                MyForms.OpenMsgBox_OKBut(indent, new string[] { "Invalide User: ", "'" + user + "'" });
                return false;
                }

            bool cnctd = forceConnection_Admin(indent);
            if (cnctd)
                {
                MyClient useClient = myClient_Admin;

                DPrint(Global.sprintf("{0}connected",indent) );
                // Marks the account as verified on the server after the user has entered a correct
                // code.
                CloudCmd cmd_attr = new CloudCmd(eCloudCmd.SetValidatedUser, "Send_ValidatedUser"   );
                cmd_attr.name = user;

                string cmd = cmd_attr.MakeCommand();

                reply = MyTcpClient.my_SendCmdGetReply(indent, useClient, cmd, cmd_attr.cmd);
                if (reply.reply)
                    {
                    string response = MyTcpClient.extract_innerTxt(indent, reply.msg);
                    if (APP.isValid(response))
                        {
                        response = response.Replace("-", "");
                        }
                    // The admin connection is closed on success; the result is only the bool.
                    DiscFromCloud_Admin(indent);
                    return true;
                    }
                // The server's error text explains a refusal to the caller.
                err_msg = reply.eErr;
                DPrint(Global.sprintf("{0}  failed, reply_eErr: {1}",indent, reply.eErr.ToString()) );
                }

            DPrint(Global.sprintf("{0}  failed  !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!",indent) );
            DiscFromCloud_Admin(indent);
            return false;
            }
        //========================================================================================================================   Change_Username ============================================
        public static bool Change_Username(string indent, string user, string pass, string change_name, out string err_msg)
            {
            err_msg = "";
            CmdReply reply = new CmdReply(false, "");

            // Renaming uses the existing user connection and does not try to connect; with no
            // connection it fails with "Not connected".
            if (isConnected_User())
                {
                DPrint(Global.sprintf("{0}connected",indent) );
                CloudCmd cmd_attr = new CloudCmd(eCloudCmd.Change_Username, "Change_Username"   );
                cmd_attr.name = user;
                // The password is hashed with the current user name, the name it was set under.
                cmd_attr.password = GenerateHash_PW(user, pass);
                // The new name travels in the command content, while name and password identify
                // the current account.
                cmd_attr.content_xml = CloudML.name(change_name);
                string cmd = cmd_attr.MakeCommand();

                reply = MyTcpClient.my_SendCmdGetReply(indent, myClient_User, cmd, cmd_attr.cmd);
                if (reply.reply)
                    {
                    return true;
                    }
                err_msg = reply.eErr.ToString();
                DPrint(Global.sprintf("{0}  failed, reply_eErr: {1}",indent, reply.eErr.ToString()) );
                }
            else
                {
                DPrint(Global.sprintf("{0}  failed  !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!",indent) );
                err_msg = "Not connected";
                }
            return false;

            }

        //========================================================================================================================   CreateInitialDirAndFiles ============================================
        public static void CreateInitialDirAndFiles(string indent)
            {
            MyFilePicker fp = APP.getFilePicker(indent);
            if (fp != null)
                {
                // Asking the file picker for the user root directory; only a null result is
                // reported, with an eye-catcher in the trace.
                MyFileInfo user_root_dir = fp.getUserRootDir(indent);
                if (user_root_dir == null)
                    {
                    string ss = Global.sprintf("{0} getUserRootDir returned null", indent);
                    DPrint_Output(ss);
                    DPrint_eyeCatcher(ss);
                    }
                }
            }

        //========================================================================================================================   doMonitor__Ping ============================================
        public static bool doMonitor__Ping(string indent, IPAddress useAddr, out string status)
            {
            status = "";
            string eErr = "";
            try
                {
                // A fresh client used only for this probe, kept apart from the user and admin
                // connections.
                MyClient useClient = new MyClient("ServerCheck");
                // A null address or failed physical connect to port kCloud_Port_0 logs and returns
                // false.
                if (useAddr == null || !CloudCnct.PhysicalConnect(useAddr, kCloud_Port_0, useClient))
                    {
                    DPrint_Output(Global.sprintf("{0}ConnectToCloud returns false.", indent));
                    }
                else
                    {
                    if (useClient.haveSockets)
                        {
                        eCloudCmd eCmd = eCloudCmd.ServerCheck;
                        CloudCmd cmd_attr = new CloudCmd(eCmd, "doMonitor__Ping");
                        cmd_attr.name = "Monitor";

                        string cmd = cmd_attr.MakeCommand();

                        // The new client's own socket is passed in explicitly, so the reply is
                        // read from this probe's connection.
                        CmdReply reply = MyTcpClient.my_SendCmdGetReply(indent, useClient, cmd, eCmd, useClient._my_socket);
                        if (reply.reply)
                            {
                            // Marks the probe client as logged in once the server answers.
                            useClient.isLoggedIn = true;
                            CloudCmd attr_received;
                            // Decoding checks the reply against this command's id and yields the
                            // received attributes, or null.
                            DecodeResponse_Ping(indent, reply.msg, cmd_attr._cmd_id_, out attr_received, ref eErr);
                            if (attr_received != null)
                                {
                                status = attr_received.content_xml;
                                // An "<int>...</int>" wrapper is stripped so status holds the bare
                                // number, e.g. "<int>3</int>" gives "3"; other content is passed
                                // on as it is.
                                if (APP.isValid(status) && status.StartsWith("<int>") && status.EndsWith("</int>"))
                                    {
                                    status = status.Replace("<int>", "");
                                    status = status.Replace("</int>", "");
                                    }
                                }
                            useClient?.CloseClient(indent);
                            // Any successful reply returns true, even if decoding failed and
                            // status stays empty.
                            return true;
                            }
                        eErr = reply.eErr;
                        }
                    else
                        {
                        DPrint(Global.sprintf("{0}HaveSockets is null ==================================================================", indent));
                        eErr = "No Sockets available";
                        }
                    // Reached when the server rejected the command or the client had no sockets;
                    // the probe client is closed before returning false.
                    useClient.CloseClient(indent);
                    DPrint_Output(Global.sprintf("{0}{1}  --------------------------- failed ---------------------------", indent, useClient.NamedPtr));
                    }
                return false;

                }
            catch (Exception e)
                {
                Global.DumpException_no_Assert(e, "");
                // On an exception the method returns false and status stays empty.
                eErr = e.Message;
                }
            return false;
            }

        //========================================================================================================================   doDebugPort__GetCompressedTraces ============================================
        public static string doDebugPort__GetCompressedTraces(string indent, string fullPathName, string[] prev_fullPathName, out string name)
            {
            // Recompose the file name with a time stamp
            string curUsr = FenvaTra.FileIO.DT_ExtractUser(fullPathName);

            // Simple and readable date string
            name = FenvaTra.FileIO.DT_ExtractFileName(fullPathName);
            // Only a ".log" after the first character is cut off, e.g. "run.log" becomes "run" and
            // then "run__<time>.log"; with no ".log" the whole name is kept.
            int where = name.IndexOf(".log");
            string file = name;
            if (where > 0)
                {
                file = name.Remove(where);
                }
            // The current time, in a form safe for file names, makes each report's name unique.
            string dt = MyTime.Format_forFileName(DateTime.Now);
            name = Global.sprintf("{0}__{1}.log", file, dt);

            // The report starts with a header line naming the current trace file, followed by its
            // full text.
            string totalTrace = Global.sprintf("{0}  current file  {1} ", indent, fullPathName);
            // currrent
            totalTrace += File.ReadAllText(fullPathName);
            // Ten separator lines on each side of the file's path make the end of the current
            // trace easy to find in the combined text.
            for (int i = 0; i < 10; i++)
                {
                totalTrace += "---------------------------- End of current trace. -----------------------" + '\n';
                }
            // This path line has no newline, so the first separator that follows is appended to
            // the same line.
            totalTrace += "---------------------------- " + fullPathName;
            for (int i = 0; i < 10; i++)
                {
                totalTrace += "---------------------------- End of current trace. -----------------------" + '\n';
                }
            // old
            if (APP.isValid((object[])prev_fullPathName))
                {
                try
                    {
                    // Earlier traces are numbered from 1 in both the header and the line prefixes.
                    int cnt = 1;
                    foreach (string prev in prev_fullPathName)
                        {
                        totalTrace += Global.sprintf("{0}  prev file[ {1} ]   {2} ", indent, cnt, prev);
                        // An exception on any file ends the loop; text already appended is kept
                        // and still sent.
                        string ss = File.ReadAllText(prev);
                        for (int i = 0; i < 10; i++)
                            {
                            totalTrace += "---------------------------- End of trace. -----------------------" + '\n';
                            }
                        totalTrace += "---------------------------- " + prev;
                        for (int i = 0; i < 10; i++)
                            {
                            totalTrace += "---------------------------- End of trace. -----------------------" + '\n';
                            }
                        // Every line after the first is prefixed with its trace number, e.g.
                        // "\nabc" becomes "\n---Prev-Trace[2] abc", so lines from earlier runs
                        // cannot be mistaken for current ones.
                        ss = ss.Replace("\n", "\n---Prev-Trace[" + cnt.ToString() + "] ");
                        totalTrace += ss;
                        cnt++;
                        }
                    }
                catch (Exception e)
                    {
                    // A read error on an earlier trace is dropped, and the report goes out with
                    // what was gathered so far.
                    APP.removeWarning(e);
                    }
                }

            // The combined text is encoded with the class's shared myEncoding before compression.
            byte[] fileData = myEncoding.GetBytes(totalTrace);


            byte[] compressedData = compress(fileData, out int sizeData);
            // Base64 turns the compressed bytes into text that can be embedded in the command's
            // XML content.
            string compressedString = Convert.ToBase64String(compressedData); // get the zip string

            return compressedString;
            }

        }
    } // TMA
