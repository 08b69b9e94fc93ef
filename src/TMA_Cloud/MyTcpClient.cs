/*
 * Sends cloud commands, given as XML text, over a client's MySocket and, when a reply is wanted,
 * waits for it and checks it. Calls come in through the my_ and do wrappers or SendCmdGetReply,
 * which choose a socket for the global user or admin client. They then go to WriteLine_GetMsg or
 * PushLine_NoReply, which send through xCloud.SendHttpMsg_async. WriteLine_GetMsg reads the
 * response with xCloud.GetStr__MsgSig_Response_Q, decodes it and compares its command id with the
 * one sent. The extract_ helpers parse a command's attributes for those steps.
 */
using DebugStuff;
using System;
using System.Collections;
using System.Drawing.Imaging;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Threading.Tasks;
using System.Xml;

using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace TMA_Cloud
{
    public class MyTcpClient
    {
        /// <summary>
        /// Shared by all callers: raised before each send and lowered only on a failed send, an
        /// exception, a non-empty reply in WriteLine_GetMsg, or Close_User. It can therefore stay
        /// raised after a push, a FilePush_xml or VoicePush send, or a timeout.
        /// </summary>
        public static bool isBusy = false;

        private static Hashtable certificateErrors = new Hashtable();

        // The following method is invoked by the SoClient to validate the server certificate.
        public static Boolean ValidateServerCert(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            // Logs the policy-error flags to both the console and the debug trace before deciding,
            // so a rejected certificate leaves a record of the reason.
            string s1 = Global.sprintf("sslPolicyErrors: {0}", sslPolicyErrors);
            DebugStuff.MyDebug.myConsoleWrite(s1);
            DebugStuff.MyDebug.DPrint(s1);

            // Accept only certificates without policy errors.
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        /// <summary>
        /// Returns false, with cmd and pending_cmd at none, cmd_id 0 and user empty, when the text
        /// is not XML or its attributes cannot be read; otherwise it fills all four from the parsed
        /// CloudCmd.
        /// </summary>
        public static bool extract_cmd_and_id(string indent, string data, out eCloudCmd cmd, out eCloudCmd pending_cmd, out int cmd_id, out string user)
        {
            cmd = eCloudCmd.none;
            pending_cmd = eCloudCmd.none;

            cmd_id = 0;
            user = "";
            XmlElement xelem = CloudML.Get_XmlDocElement(indent, data);
            if (xelem == null)
            {
                DebugStuff.MyDebug.DPrint(Global.sprintf("{0}Xml didn't decode:   {1}", indent, data));
                return false;
            }
            CloudCmd xx = CloudCmd.GetAttribs(indent, xelem);
            if (xx == null)
            {
                return false;
            }

            cmd = xx.cmd;
            pending_cmd = xx.pending_cmd;
            // A command without a separate pending command is reported as its own pending command,
            // so on success pending_cmd holds the command itself when none was given.
            if (pending_cmd == eCloudCmd.none)
            {
                pending_cmd = cmd;
            }

            cmd_id = xx._cmd_id_;
            user = xx.name;
            return true;
        }

        /// <summary>
        /// Gives the command id from the message's attributes, or 60606060 when the text is not XML
        /// or the attributes cannot be read; WriteLine_GetMsg checks for that value before it
        /// asserts on an id mismatch.
        /// </summary>
        public static int extract_id(string indent, string data)
        {
            XmlElement xelem = CloudML.Get_XmlDocElement(indent, data);
            if (xelem == null)
            {
                DebugStuff.MyDebug.DPrint(Global.sprintf("{0}Xml didn't decode:   {1}", indent, data));
                return 60606060;
            }
            CloudCmd xx = CloudCmd.GetAttribs(indent, xelem);

            if (xx == null)
            {
                return 60606060;
            }
            return xx._cmd_id_;
        }

        /// <summary>
        /// Returns the command's name attribute, or an empty string when parsing fails at either
        /// step.
        /// </summary>
        public static string extract_user(string indent, string data)
        {
            XmlElement xelem = CloudML.Get_XmlDocElement(indent, data);
            if (xelem == null)
            {
                DebugStuff.MyDebug.DPrint(Global.sprintf("{0}Xml didn't decode:   {1}", indent, data));
                return "";
            }
            CloudCmd xx = CloudCmd.GetAttribs(indent, xelem);

            if (xx == null)
            {
                return "";
            }
            return xx.name;
        }

        /// <summary>
        /// Returns the root element's text content; unlike the other extract_ helpers it does not
        /// read the command attributes, so only the XML parse can fail.
        /// </summary>
        public static string extract_innerTxt(string indent, string data)
        {
            XmlElement xelem = CloudML.Get_XmlDocElement(indent, data);
            if (xelem == null)
            {
                DebugStuff.MyDebug.DPrint(Global.sprintf("{0}Xml didn't decode:   {1}", indent, data));
                return "";
            }

            return xelem.InnerText;
        }

        /// <summary>
        /// Sends a command without waiting for an answer. It contains no await, so it runs to
        /// completion on the caller's thread and reports a failed send only through the debug
        /// output and isBusy.
        /// </summary>
        public static async Task PushLine_NoReply(string indent, string data, eCloudCmd theCmd, MySocket mySocket)
        {
            xCloud.CmdReply ret = new xCloud.CmdReply(false, "");
            try
            {
                if (FenvaTra.APP.Debug_HTTP_Verbose)
                {
                    DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1}  Send cmd: {2}", indent, mySocket.ToString(), data), DebugStuff.MyDebug.kNoTrim);
                }

                // The id is read from the command text so it can go with the message to
                // SendHttpMsg_async; a command that does not parse is sent with 60606060.
                int cmd_id = extract_id(indent, data);
                isBusy = true;

                bool worked = xCloud.SendHttpMsg_async(indent, mySocket, theCmd, cmd_id, data, false);

                if (FenvaTra.APP.Debug_HTTP_Verbose)
                {
                    DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1} here C. ============= sent_ok: {2} ", indent, mySocket.NamedPtr, worked));
                }

                if (!worked)
                {
                    DebugStuff.MyDebug.DPrint_Output(Global.sprintf("{0}{1} problem sending the command: {2}", indent, mySocket.ToString(), data), false);

                    ret.eErr = "HTTP error.1";
                    isBusy = false;
                }

            }
            catch (System.Exception excpt)
            {
                DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1} Failed: '{2}'", indent, mySocket.ToString(), ret.msg));
                DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1} Failed: '{2}'", indent, mySocket.ToString(), ret.msg));
                DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1} Failed: '{2}'", indent, mySocket.ToString(), excpt.Message));
                DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1} Failed: '{2}'", indent, mySocket.ToString(), excpt.StackTrace), DebugStuff.MyDebug.kNoTrim);

                Global.DumpException_no_Assert(excpt);
                ret.reply = false;
                ret.msg = "";
                ret.eErr = excpt.Message;
                isBusy = false;
            }
            return;
        }

        /// <summary>
        /// Sends one command and returns a CmdReply. reply is false with eErr "HTTP error.1" when
        /// the send fails. It is true with an empty msg for FilePush_xml and VoicePush, which
        /// expect no answer. Otherwise it holds the decoded response. needTimeout goes to both the
        /// send and the wait.
        /// </summary>
        public static xCloud.CmdReply WriteLine_GetMsg(string indent, string data, eCloudCmd theCmd, MySocket mySocket, bool needTimeout = true)
        {
            xCloud.CmdReply ret = new xCloud.CmdReply(false, "");
            try
            {
                if (FenvaTra.APP.Debug_HTTP_Verbose)
                {
                    DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1} need_timeout: {2}     Send cmd: {3}", indent, mySocket.ToString(), needTimeout, data));
                }

                int cmd_id = extract_id(indent, data);
                isBusy = true;

                long start_time = FenvaTra.MyClk.CurrentRunTime();

                bool worked = xCloud.SendHttpMsg_async(indent, mySocket, theCmd, cmd_id, data, needTimeout);

                if (FenvaTra.APP.Debug_HTTP_Verbose)
                {
                    DebugStuff.MyDebug.DPrint(Global.sprintf("{0} here C. ============= sent_ok: {1} ", indent, worked));
                }

                if (!worked)
                {
                    DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1} problem sending the command: {2}", indent, mySocket.ToString(), data));

                    ret.eErr = "HTTP error.1";
                    isBusy = false;
                    return ret;
                }

                if ((theCmd == eCloudCmd.FilePush_xml) || (theCmd == eCloudCmd.VoicePush))
                {
                    ret.reply = true;
                    ret.msg = "";
                    return ret;
                }

                bool timedout_1;
                // Waits for the response to this command and id; when timedout_1 comes back true,
                // the reply is reported as failed with an empty msg and no eErr, and isBusy is
                // left as it was.
                ret.msg = xCloud.GetStr__MsgSig_Response_Q(indent, mySocket, out timedout_1, theCmd, cmd_id, needTimeout);

                if (timedout_1)
                {
                    DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1} Handle timeout:", indent, mySocket.ToString()));
                    ret.reply = false;
                    ret.msg = "";
                    return ret;
                }

                // A null, empty or single-space response counts as no answer, and the method
                // returns with reply still false and msg as received.
                if ((ret.msg != null) && (!ret.msg.Equals("")) && (!ret.msg.Equals(" ")))
                {
                    isBusy = false;

                    string eErr = "";
                    CloudCmd xx;
                    // DecodeResponse decides reply and, on failure, fills eErr, which is copied
                    // into the result below.
                    ret.reply = xCloud.DecodeResponse(indent, ret.msg, mySocket, out xx, ref eErr);
                    if (ret.reply)
                    {
                        // The text goes through xCloud.TrimTMA_MsgSig before its id is read, and
                        // the trimmed text is what the caller gets back in msg.
                        ret.msg = xCloud.TrimTMA_MsgSig(indent, ret.msg);

                        int result_id = extract_id(indent, ret.msg);
                        // A differing id is always logged, but the assertion fires only when the
                        // reply parsed, since 60606060 marks a reply extract_id could not read;
                        // sending id 5 and reading 7 asserts, while reading 60606060 only logs.
                        if (result_id != cmd_id)
                        {
                            DebugStuff.MyDebug.DPrint(Global.sprintf("{0}got: {1}", indent, ret.msg));
                            DebugStuff.MyDebug.DPrint(Global.sprintf("{0}Mismatch of id's here    sent ID: {1}   got ID: {2}", indent, cmd_id, result_id));

                            if (result_id != 60606060) {
                                DebugStuff.MyDebug.DoAssert(false, "Mismatch of id's here");
                            }
                        }
                    }
                    else
                    {
                        ret.eErr = eErr;
                        DebugStuff.MyDebug.DPrint_whereFrom(Global.sprintf("{0}Done with err:  {1}", indent, ret.eErr));
                    }
                }
            }
            catch (System.Exception excpt)
            {
                // Any exception becomes a failed reply with msg cleared, the exception message in
                // eErr and isBusy lowered.
                DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1} Failed: '{2}'", indent, mySocket.ToString(), ret.msg));
                DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1} Failed: '{2}'", indent, mySocket.ToString(), ret.msg));
                DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1} Failed: '{2}'", indent, mySocket.ToString(), excpt.Message));
                DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1} Failed: '{2}'", indent, mySocket.ToString(), excpt.StackTrace), DebugStuff.MyDebug.kNoTrim);

                Global.DumpException_no_Assert(excpt);
                ret.reply = false;
                ret.msg = "";
                ret.eErr = excpt.Message;
                isBusy = false;
            }
            return ret;
        }


        /* For Admin */
        public static MySocket GetDefaultSocket_Admin(string indent)
        {
            // Returns the admin client's socket and connects first with the stored support
            // credentials when it has none. On a successful connect the admin mode is marked
            // connected and the socket is read again from the client; otherwise null comes back.
            MyClient myClient = xCloud.myClient_Admin;

            MySocket _mySocket = myClient._my_socket;
            if (_mySocket == null)
            {
                bool worked = xCloud.ConnectToCloud(indent, eCloudCmd.Connect_DataTooCloud, xCloud.myClient_Admin, xCloud.tmaSupportAdmin, xCloud.tmaSupportPass);
                if (worked)
                {
                    FenvaTra.APP.Modes.setConnected_Admin(indent, true);
                    _mySocket = myClient._my_socket;
                }
            }

            return _mySocket;
        }

        /* For User */
        public static MySocket GetDefaultSocket_User(string indent)
        {
            // Unlike the admin path, no connection is attempted here; null comes back when the
            // user client has no socket.
            MyClient myClient = xCloud.myClient_User;

            MySocket _mySocket = myClient._my_socket;
            return _mySocket;
        }

        public static xCloud.CmdReply my_SendCmdGetReply(string indent, MyClient _myClient, string data_from_makeCommand, eCloudCmd theCmd, MySocket mySocket = null, bool needTimeout = true)
        {
            xCloud.CmdReply ret = SendCmdGetReply(indent, _myClient, data_from_makeCommand, theCmd, mySocket, needTimeout);
            return ret;
        }

        /// <summary>
        /// Sends a command and waits for its reply on the given socket or, when none is given, on
        /// the client's socket, connecting the admin client first if needed. A missing socket gives
        /// eErr "No socket", and an exception gives eErr starting with "exception: ".
        /// </summary>
        public static xCloud.CmdReply SendCmdGetReply(string indent, MyClient _myClient, string data_from_makeCommand, eCloudCmd theCmd, MySocket mySocket = null, bool needTimeout = true)
        {
            xCloud.CmdReply ret = new xCloud.CmdReply(false, "");
            try
            {
                if (mySocket == null)
                {
                    if (_myClient == xCloud.myClient_User)
                    {
                        mySocket = GetDefaultSocket_User(indent);
                    }
                    else if (_myClient == xCloud.myClient_Admin)
                    {
                        mySocket = GetDefaultSocket_Admin(indent);
                    }

                    // Whatever the branches above returned, the socket is read from _myClient's
                    // own property, so a null _myClient throws here and is reported through the
                    // catch.
                    mySocket = _myClient._my_socket;
                }
                if (mySocket == null)
                {
                    ret.eErr = "No socket";
                    DebugStuff.MyDebug.DPrint_whereFrom(Global.sprintf("{0}no socket       ret.eErr: {1}", indent, ret.eErr.ToString()));
                    DebugStuff.MyDebug.DPrint_eyeCatcher(Global.sprintf("{0}no socket       ret.eErr: {1}", indent, ret.eErr.ToString()));
                    return ret;
                }

                ret = WriteLine_GetMsg(indent, data_from_makeCommand, theCmd, mySocket, needTimeout);
            }
            catch (System.Exception excpt)
            {
                DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1} Failed: '{2}'", indent, mySocket != null ? mySocket.NamedPtr : "[socket__null]", excpt.Message));

                Global.DumpException_no_Assert(excpt);
                ret.reply = false;
                ret.eErr = "exception: " + excpt.Message;
            }
            return ret;
        }

        /// <summary>
        /// Marks the user connection as down and clears isBusy even when _myClient is null, then
        /// closes the client, which clears the mode again if it is the global user client.
        /// </summary>
        public static void Close_User(string indent, MyClient _myClient)
        {
            FenvaTra.APP.Modes.setConnected_User(indent, false, "", "");
            isBusy = false;
            if (_myClient != null)
            {
                _myClient.CloseClient(indent);
            }
            return;
        }


        /// <summary>
        /// Sends a command on the client's own socket without waiting for a reply, and returns with
        /// nothing sent when that socket is missing or _isConnected reports false.
        /// </summary>
        public static void SendPushCmd_noReply(string indent, MyClient _myClient, string data, eCloudCmd theCmd, bool needTimeout = true)
        {
            MySocket mySocket = _myClient._my_socket;
            xCloud.CmdReply ret = new xCloud.CmdReply(false, "");

            try
            {
                if ((mySocket == null) || (!mySocket._isConnected()))
                {
                    ret.eErr = "No socket";
                    DebugStuff.MyDebug.DPrint_whereFrom(Global.sprintf("{0}no socket       ret.eErr: {1}", indent, ret.eErr.ToString()));
                    return;
                }

                DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1} data: {2}", indent, mySocket.NamedPtr, data));

                // Called without await; because PushLine_NoReply has no await of its own, it
                // finishes before this line returns, and exceptions inside its try are caught
                // there rather than here.
                PushLine_NoReply(indent, data, theCmd, mySocket);

                return;
            }
            catch (System.Exception excpt)
            {
                DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1} Failed: '{2}'", indent, mySocket != null ? mySocket.NamedPtr : "[socket__null]", excpt.Message));

                Global.DumpException_no_Assert(excpt);
                ret.reply = false;
                ret.eErr = "exception: " + excpt.Message;
            }
            return;
        }


        /// <summary>
        /// Hands doWriteLine_GetString to MyAsyncHelper.RunSync and returns the CmdReply it yields.
        /// </summary>
        public static xCloud.CmdReply my_WriteLine_GetString(string indent, MyClient _myClient, string data, eCloudCmd theCmd, MySocket mySocket = null, bool needTimeout = true)
        {
            xCloud.CmdReply ret0 = MyAsyncHelper.
                RunSync<xCloud.CmdReply>("useTaskName", () => doWriteLine_GetString(indent, _myClient, data, theCmd, mySocket, needTimeout));

            return ret0;
        }

        /// <summary>
        /// Chooses a socket the same way SendCmdGetReply does, but keeps the default lookup's
        /// result and falls back to the client's own socket only for clients other than the global
        /// user and admin ones. It then sends and waits through WriteLine_GetMsg. A null client
        /// gives a failed reply with no eErr, and a missing socket gives "No Socket.2".
        /// </summary>
        public static async System.Threading.Tasks.Task<xCloud.CmdReply> doWriteLine_GetString(string indent, MyClient _myClient, string data, eCloudCmd theCmd, MySocket mySocket = null, bool needTimeout = true)
        {
            DebugStuff.MyDebug.DPrint(Global.sprintf("{0} theCmd: {1}", indent, theCmd));

            xCloud.CmdReply ret = new xCloud.CmdReply(false, "");

            if (_myClient == null)
            {
                return ret;
            }

            try
            {
                if ((_myClient != null) && (mySocket == null))
                {
                    if (_myClient == xCloud.myClient_User)
                    {
                        mySocket = GetDefaultSocket_User(indent);
                    }
                    else if (_myClient == xCloud.myClient_Admin)
                    {
                        mySocket = GetDefaultSocket_Admin(indent);
                    }
                    else
                    {
                        mySocket = _myClient._my_socket;
                    }
                }
                if (mySocket == null)
                {
                    ret.eErr = "No Socket.2";
                    DebugStuff.MyDebug.DPrint(Global.sprintf("{0} theCmd: {1}    {2}", indent, theCmd, ret.eErr));
                    return ret;
                }

                DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1} theCmd: {2}", indent, mySocket.NamedPtr, theCmd));
                ret = WriteLine_GetMsg(indent, data, theCmd, mySocket, needTimeout);
            }
            catch (System.Exception excpt)
            {
                DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1} Failed: '{2}'", indent, mySocket != null ? mySocket.NamedPtr : "[socket__null]", excpt.Message));

                Global.DumpException_no_Assert(excpt);
                ret.msg = "";
                ret.eErr = "Execption: " + excpt.Message;
                ret.reply = false;
            }
            return ret;
        }

        /// <summary>
        /// Hands doWriteLine to MyAsyncHelper.RunSync and returns its CmdReply, whose reply field
        /// stays false on every path.
        /// </summary>
        public static xCloud.CmdReply my_WriteLine(string indent, MyClient _myClient, string data, eCloudCmd theCmd, MySocket mySocket = null, bool needTimeout = true)
        {

            xCloud.CmdReply ret0 = MyAsyncHelper.RunSync<xCloud.CmdReply>("useTaskName", () => doWriteLine(indent, _myClient, data, theCmd, mySocket, needTimeout));

            return ret0;
        }

        /// <summary>
        /// Uses the same socket choice as doWriteLine_GetString, with "No Socket.20" when none is
        /// found, but sends through SendPushCmd_noReply and waits for nothing. That call reads
        /// _myClient's own socket, so the socket chosen here acts only as a presence check, and the
        /// result keeps an empty msg unless an exception is caught.
        /// </summary>
        public static async System.Threading.Tasks.Task<xCloud.CmdReply> doWriteLine(string indent, MyClient _myClient, string data, eCloudCmd theCmd, MySocket mySocket = null, bool needTimeout = true)
        {
            DebugStuff.MyDebug.DPrint(Global.sprintf("{0} theCmd: {1}", indent, theCmd));

            xCloud.CmdReply ret = new xCloud.CmdReply(false, "");

            if (_myClient == null)
            {
                return ret;
            }

            try
            {
                if ((_myClient != null) && (mySocket == null))
                {
                    if (_myClient == xCloud.myClient_User)
                    {
                        mySocket = GetDefaultSocket_User(indent);
                    }
                    else if (_myClient == xCloud.myClient_Admin)
                    {
                        mySocket = GetDefaultSocket_Admin(indent);
                    }
                    else
                    {
                        mySocket = _myClient._my_socket;
                    }
                }
                if (mySocket == null)
                {
                    ret.eErr = "No Socket.20";
                    DebugStuff.MyDebug.DPrint(Global.sprintf("{0} theCmd: {1}    {2}", indent, theCmd, ret.eErr));
                    return ret;
                }

                DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1} theCmd: {2}", indent, mySocket.NamedPtr, theCmd));

                SendPushCmd_noReply(indent, _myClient, data, theCmd, true);
            }
            catch (System.Exception excpt)
            {
                DebugStuff.MyDebug.DPrint(Global.sprintf("{0}{1} Failed: '{2}'", indent, mySocket != null ? mySocket.NamedPtr : "[socket__null]", excpt.Message));

                Global.DumpException_no_Assert(excpt);
                ret.msg = "";
                ret.eErr = "Execption: " + excpt.Message;
                ret.reply = false;
            }
            return ret;
        }

    }
}
