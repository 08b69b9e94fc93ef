/*
 * Opens outbound TCP connections to cloud servers and runs the user login sequence.
 * PhysicalConnect rejects addresses containing 255.255.255 and calls doConnect. doConnect starts
 * an asynchronous connect on a TcpClient_wrapped and waits up to six seconds on that client's
 * event; CallBackMethod sets the event after writing the outcome to the static
 * IsConnectionSuccessful flag. On success the socket is attached to the MyClient and receive
 * buffers are set up. LoginToCloud and reLoginToCloud go through xCloud.ConnectToCloud and record
 * the outcome with APP.Modes.setConnected_User, and LoginToCloud also stores account details.
 */
using DebugStuff;
using FenvaTra;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Threading;
using IPAddress = System.Net.IPAddress;
using IPEndPoint = System.Net.IPEndPoint;
using TcpClient = System.Net.Sockets.TcpClient;

namespace TMA_Cloud
{
    public class CloudCnct
    {
        public static string ipAddr;
        /// <summary>
        /// Written by CallBackMethod on the connect callback and read by doConnect after its wait;
        /// doConnect clears it before each attempt so a true left over from an earlier connect is
        /// not read.
        /// </summary>
        private static bool IsConnectionSuccessful = false;

        /// <summary>
        /// Mirrors APP.Modes.Connected_User, which LoginToCloud and reLoginToCloud set through
        /// setConnected_User.
        /// </summary>
        public static bool Cloud_Connected { get { return FenvaTra.APP.Modes.Connected_User; } }
        public static MyClient _myClient_Local;

        /// <summary>
        /// Example: Receive data using the SslStream.
        /// </summary>
        /// <param name="sslStream"></param>
        /// <returns></returns>
        private static string ReadMessage(SslStream sslStream)
        {
            // Read the  message sent by the server.
            // The end of the message is signaled using the
            // "<EOF>" marker.
            byte[] buffer = new byte[2048];
            // Collects decoded text until the <EOF> marker appears or Read returns 0 because the
            // stream ended; the marker stays in the returned string.
            System.Text.StringBuilder messageData = new System.Text.StringBuilder();

            int bytes = -1;
            do
            {
                // Read the client's test message.
                bytes = sslStream.Read(buffer, 0, buffer.Length);
                System.Text.Decoder decoder = System.Text.Encoding.UTF8.GetDecoder();
                char[] chars = new char[decoder.GetCharCount(buffer, 0, bytes)];
                decoder.GetChars(buffer, 0, bytes, chars, 0);
                messageData.Append(chars);

            } while (messageData.ToString().IndexOf("<EOF>") == -1 && bytes != 0);
            return messageData.ToString();
        }

        /// <summary>
        /// Runs when BeginConnect completes; AsyncState is the TcpClient_wrapped that doConnect
        /// passed in. EndConnect throws if the connect failed, so the flag only becomes true when
        /// it returns normally, and the flag is written before the event is set so the waiting
        /// doConnect reads the final value.
        /// </summary>
        private static void CallBackMethod(IAsyncResult asyncresult)
        {
            var tcpclient = asyncresult.AsyncState as TcpClient_wrapped;
            try
            {
                IsConnectionSuccessful = false;
                // Client can already be gone when doConnect has closed this client after its
                // timeout, so EndConnect is skipped then.
                if (tcpclient.Client != null)
                {
                    tcpclient.EndConnect(asyncresult);
                    MyDebug.DPrint_eyeCatcher($"{tcpclient.namedPtr} in CallBackMethod set connected    tcpclient.EndConnect:  ", "CallBackMethod");
                    IsConnectionSuccessful = true;
                }
                else
                {
                    MyDebug.DPrint_eyeCatcher($"{tcpclient.namedPtr} in CallBackMethod not connected:  ", "CallBackMethod");
                }
            }
            catch (Exception ex)
            {
                IsConnectionSuccessful = false;
                MyDebug.DPrint($"{tcpclient.namedPtr} in CallBackMethod Exception:    {ex.Message} ", false);
            }
            // Set after every outcome, exceptions included, so doConnect is released as soon as
            // the attempt ends rather than at the timeout.
            tcpclient.TimeoutObject.Set();
        }

        /// <summary>
        /// TcpClient that carries its own completion event for doConnect's wait, plus an instance
        /// number and nickname that only label debug output.
        /// </summary>
        public class TcpClient_wrapped : TcpClient
        {
            private static Int32 instCnt = 0;
            /// <summary>
            /// Numbered from 0 in creation order from the shared static counter.
            /// </summary>
            public Int32 myInstance = instCnt++;
            public System.Threading.ManualResetEvent TimeoutObject = new ManualResetEvent(false);

            public string nickname;
            
            public TcpClient_wrapped(System.Net.Sockets.AddressFamily addrFam):base(addrFam)
            {

            }
            /// <summary>
            /// Label made from the instance number, formatted by Global.AddLeading_ with a TCl
            /// prefix, followed by the server nickname.
            /// </summary>
            public string namedPtr { get { return Global.AddLeading_("TCl", myInstance) + " " + nickname; } }
        }

        /// <summary>
        /// Returns a connected client or null; on a timeout, a failed connect or an exception the
        /// client is closed before null is returned.
        /// </summary>
        public static TcpClient doConnect(string indent, MyClient _myClient, IPEndPoint endPoint)
        {
            TcpClient_wrapped tcpClient = null;
            // The client is created for IPv4, so the endpoint's address is expected to be IPv4.
            System.Net.Sockets.AddressFamily addrFam = System.Net.Sockets.AddressFamily.InterNetwork;

            try
            {
                try
                {
                    tcpClient = new TcpClient_wrapped(addrFam);

                    string _ipAddr = endPoint.Address.ToString();
                    // MyHTTP.getNameForIpAddr returns the address text itself when it is not a
                    // known server; the nickname only appears in logs.
                    tcpClient.nickname = MyHTTP.getNameForIpAddr(_ipAddr);

                    // https://stackoverflow.com/questions/1456618/how-do-i-properly-clean-up-asynccallback-and-asyncstate-objectsw's
                    MyDebug.DPrint($"{indent} {tcpClient.namedPtr} attempt to connect ======================================== ", false);

                    // When 6000 ms pass without the callback, the client is closed and null
                    // returned even if the connect is still running; CallBackMethod then runs
                    // later against the closed client.
                    int ConnectTimeOut_msec = 6000;
                    IsConnectionSuccessful = false;
                    // Reset before BeginConnect so the wait can only be ended by this attempt's
                    // callback.
                    tcpClient.TimeoutObject.Reset();
                    tcpClient.BeginConnect(_ipAddr, endPoint.Port, new System.AsyncCallback(CallBackMethod), tcpClient);
                    // WaitOne returns false on timeout; true means CallBackMethod has run and
                    // IsConnectionSuccessful holds its result.
                    if (tcpClient.TimeoutObject.WaitOne(ConnectTimeOut_msec, false))
                    {   // did not timeout 
                        if (IsConnectionSuccessful)
                        {
                            MyDebug.DPrint($"{indent} {tcpClient.namedPtr} Connected ====================================== ", false);
                            return tcpClient;
                        }
                        else
                        {
                            MyDebug.DPrint($"{indent} {tcpClient.namedPtr} Not Connected ====================================== ", false);
                        }
                    }
                    // Reached on timeout or when the callback reported a failed connect.
                    MyDebug.DPrint($"{indent} Failed ====================================== ", false);
                    tcpClient.Close();
                }
                catch (Exception ex)
                {

                    MyDebug.DPrint($"{indent} {tcpClient.namedPtr} === failed, {ex.Message} ", false);
                    MyDebug.DPrint($"{indent} {tcpClient.namedPtr} === failed, {ex.StackTrace} ", MyDebug.kNoTrim);
                }
                // done with the original
                tcpClient.Close();
                tcpClient = null;
            }
            catch (Exception ex)
            {
                // Exceptions from closing are swallowed and the method still returns null.
                FenvaTra.APP.DoNothing(ex);
            }
            return null;
        }

        /// <summary>
        ///  old one
        /// </summary> 
        /// <param name="_myClient"></param>
        /// <returns></returns>
        public static bool PhysicalConnect(IPAddress ip, int port, MyClient _myClient)
        {
            // Returns true only when a socket is connected and attached to _myClient. Failures
            // after the null check, whether the connect fails or anything throws, close _myClient
            // through CloseClient; pfx tags every log line with the address and nickname.
            string pfx = Global.sprintf("[{0}] {1}: ", ip.ToString(),_myClient?.CldNickName);
            try
            {
                // Any address whose text contains 255.255.255 is refused before a connect is
                // tried.
                if(ip.ToString().Contains("255.255.255"))
                {
                    return false;
                }
                var endPoint = new IPEndPoint(ip, port);

                string ipEndPointName = endPoint.ToString();
                if (_myClient == null)
                {
                    MyDebug.DPrint($"{pfx}myClient is null", false);
                    return false;
                };
                MyDebug.DPrint_Output($"{pfx} IP: {ip}           {ipEndPointName}  {port}", false);
                var tcpClient = doConnect(pfx, _myClient, endPoint);
                if (tcpClient == null)
                {
                    MyDebug.DPrint_Output($"{pfx} socket ConnectAsync failed for {_myClient.CldNickName}", false);
                    _myClient.CloseClient(pfx);
                    return false;
                }
                // The socket is attached first because SetupReceiveBuffers is handed it back
                // through _myClient._my_socket.
                _myClient.set_my_socket(pfx, new MySocket(tcpClient, _myClient));
                _myClient.ipAddr_port = tcpClient.Client?.RemoteEndPoint?.ToString();
                _myClient.TraceName = _myClient.CldNickName;

                xCloud.SetupReceiveBuffers(pfx, _myClient._my_socket);

                MyDebug.DPrint($"{pfx}{_myClient._my_socket.NamedPtr} doConnect...Socket Connected   {endPoint.ToString()}", false);
            }
            catch (Exception ex)
            {
                MyDebug.DPrint_Output($"{pfx}{_myClient.ToString()} Exception: {ex.HResult}", false);
                MyDebug.DPrint_Output($"{pfx}{_myClient.ToString()} Exception: {ex.Message}", false);
                MyDebug.DPrint_Output($"{pfx}{_myClient.ToString()} Exception: {ex.StackTrace}", MyDebug.kNoTrim);

                _myClient.CloseClient(pfx);
                return false;
            }
            // Only reached on success, so portForDebug keeps its old value after a failed connect.
            _myClient.portForDebug = port;
            return true;
        }

        /// <summary>
        /// Returns defaultMsg when eErr is null; otherwise eErr cut at the first "   at:" and, when
        /// eErr contains ErrReason, with its first 10 characters removed. Example:
        /// "ErrReason.BadPassword   at: X" is cut to "ErrReason.BadPassword", then becomes
        /// "BadPassword".
        /// </summary>
        public static string getUserMsg(string eErr, string defaultMsg)
        {
            string msg = defaultMsg;
            if (eErr != null)
            {
                msg = eErr;
                if (msg.Contains("   at:"))
                {
                    int pList_at = msg.IndexOf("   at:");         // pList across lines
                    msg = msg.Remove(pList_at);
                }
                if (eErr.Contains("ErrReason"))
                    msg = msg.Remove(0, "ErrReason.".Length);
            }

            return msg;
        }

        /// <summary>
        /// Logs in with the saved user name and password only when not already connected; if
        /// already connected it returns true without contacting the server. err_msg receives the
        /// server's error text and stays empty on the already-connected path and on the forOffline
        /// early return.
        /// </summary>
        public static bool LoginToCloud(string indent, bool forOffline, out string err_msg)
        {
            bool ret = false;
            err_msg = "";
            if (APP.Modes.Connected_User == false)
            {
                string _UserName = MyCntx.theContext.Last_UserName;
                string _Password = MyCntx.theContext.Password;

                MyCntx.SaveOrCreate_LastCntx(indent);

                MyDebug.DPrint($"{indent}{xCloud.myClient_User.NamedPtr} User: {_UserName}", false);
                var _myClient_Login_Start = APP.getFreeRunClkCurrent();
                bool b_login = xCloud.ConnectToCloud(indent, eCloudCmd.Connect_DataTooCloud, xCloud.myClient_User, _UserName, _Password, out string  serverClassName, out string err);

                if (forOffline)
                { // bail out here with return value of login.  don't process logins.  used to convert logins to offline. - e.g. #archive_MyCloudProbIsubmits
                    return b_login;
                }
                APP.Modes.setConnected_User($"{indent}", b_login, serverClassName, _UserName);      // set Connected  before calls.

                err_msg = err;
                if (b_login == true)
                {
                    // Account details are fetched only after a successful login; a failed fetch or
                    // empty info leaves the stored picture, nickname and status unchanged, while
                    // UserName is still set.
                    ret = xCloud.GetUserInfo(indent, out string userPackageAcctInfo, out string  emailConfirmed, "", null);
                    if (ret && APP.isValid(userPackageAcctInfo) )
                    {
                        string pictureStr;
                        bool no_picture;
                        string NickName, AcctStatus;
                        xCloud.ParseUserInfo(indent, userPackageAcctInfo, out pictureStr, out no_picture, out NickName, out AcctStatus);

                        // no_picture clears the stored picture; otherwise the picture is replaced
                        // only when a non-empty picture string came back.
                        if (no_picture == true)
                        {
                            MyCntx.Current_Login.picture = null;
                            MyCntx.Current_Login.picture_str = "";
                        }
                        else if (APP.isValid(pictureStr))
                        {
                            MyCntx.Current_Login.picture = FileIO.getImageFrom(pictureStr);
                            MyCntx.Current_Login.picture_str = pictureStr;
                        }

                        MyCntx.Current_Login.NickName = NickName;
                        MyCntx.Current_Login.AcctStatus = AcctStatus;
                    }
                    MyCntx.Current_Login.UserName = _UserName;
                }
                // The final result follows APP.Modes.Connected_User as set by setConnected_User,
                // not the GetUserInfo result held in ret.
                if (APP.Modes.Connected_User != true)
                {
                    MyDebug.DPrint($"{indent}{xCloud.myClient_User.NamedPtr} Login failed: {MyClk.SinceLast(ref _myClient_Login_Start)}", false);
                    ret = false;
                }
                else
                {
                    MyDebug.DPrint($"{indent}{xCloud.myClient_User.NamedPtr} Logged In: {MyClk.SinceLast(ref _myClient_Login_Start)}", false);
                    ret = true;
                }
            }
            else
            {
                
                MyDebug.DPrint($"{indent}{xCloud.myClient_User.NamedPtr} Logged In", false);
                ret = true;
            }
            return ret;
        }
        /// <summary>
        /// Connects through xCloud.myClient_Admin with the xCloud.tmaSupportAdmin credentials,
        /// while recording the connected state under the last saved user name; returns the login
        /// result.
        /// </summary>
        public static bool reLoginToCloud(string indent)
        {
            bool ret;

            string _UserName =  MyCntx.theContext.Last_UserName;

            MyDebug.DPrint($"{indent}{xCloud.myClient_User.NamedPtr} user {_UserName}", false);
            var _myClient_Login_Start = APP.getFreeRunClkCurrent();

            bool b_login = xCloud.ConnectToCloud(indent, eCloudCmd.Connect_DataTooCloud, xCloud.myClient_Admin, xCloud.tmaSupportAdmin, xCloud.tmaSupportPass, out string modeName, out string err);
            APP.Modes.setConnected_User(indent, b_login, modeName, _UserName);
            MyDebug.DPrint($"{indent}{xCloud.myClient_User.NamedPtr} {(b_login ? "Logged In" : "Login failed")}: {MyClk.SinceLast(ref _myClient_Login_Start)}", false);
            ret = b_login;

            return ret;
        }
    }
}
