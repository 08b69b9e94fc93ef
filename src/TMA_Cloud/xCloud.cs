/*
 * Connects the app to a cloud service over TCP and handles the messages that come back. Sign-in
 * runs in two stages. ConnectToCloud first calls ConnectToGetUrl, which asks one of two fixed
 * addresses for a server URL, and stores the parsed result in the shared cld_IP and cld_Nickname.
 * The longer overload then connects to that address and sends a login command with a hashed
 * password and version details. Admin, user and console clients are created lazily and shared, and
 * incoming cloud text has its signature stripped, is parsed as XML and is dispatched by command.
 */
using System;
using System.Linq;
using System.Management;
using System.Net;
using System.Threading.Tasks;
using System.Xml;
using TMA_Cloud;
using static TMA_Cloud.CloudCnct;
using static TMA_Cloud.xCloud;

namespace TMA_Cloud
{
	public partial class xCloud
	{
		/// <summary>
		/// Backing fields for the lazily created clients below; each stays null until its property
		/// is first read, then keeps that one instance.
		/// </summary>
		static MyClient ___myClient_Admin = null;
		static MyClient ___myClient_User = null;
		static MyClient ___myClient_Console = null;

		public static int              LatestRevAvailable = 0;
		public const  int kTestInstance = 333666;

		/// <summary>
		/// Tries at most two fixed addresses in turn, the first on try 0 and the second on try 1,
		/// each with a fresh client on kCloud_Port_0. Returns true on the first reply that reports
		/// success, with content_xml holding the decoded response payload. Otherwise it returns
		/// false with err_msg from the last failed try, or the exception message if anything
		/// throws.
		/// </summary>
		public static bool ConnectToGetUrl(string indent, string user, out string content_xml, out string err_msg)
		{
			content_xml = "";
			err_msg = "";
			int loopMax = 2;
			string pending_cmd = "";
			try
			{
				for (int retry_cnt = 0; retry_cnt < loopMax; retry_cnt++)
				{
					System.Net.IPAddress addr = null;
					// A new client each pass, so the second address never reuses the first
					// attempt's socket.
					MyClient _client = new MyClient("getUrl");

					if (retry_cnt == 0)
					{
						addr = new IPAddress(MyHTTP.kTMA_Cld_Url_ipAddr_myVm);
					}
					else
					{
						addr = new IPAddress(MyHTTP.kTMA_Cld_Url_ipAddr_myVM1);
					}

					//    ----------------------------------------  connect -------------------------------------
					if (addr == null || false == CloudCnct.PhysicalConnect(addr, (Int32)kCloud_Port_0, _client))
					{
						DebugStuff.MyDebug.DPrint_Output($"{indent}ConnectToCloud returns false.");
						// Moves on without touching err_msg, so if both connects fail the method
						// returns false with err_msg still empty.
						continue;
					}

					//    ---------------------------------  check mysocket  -------------------------------
					if (_client.haveSockets)
					{

						//    ---------------------------------  send cmd   ---------------------------------

						eCloudCmd cmd = eCloudCmd.GetServerUrl;
						CloudCmd cloudCmd = new CloudCmd( cmd);
						cloudCmd.name = user;
						// The command text is built after name is set, so the user name travels in
						// the request.
						pending_cmd = cloudCmd.MakeCommand();
						CloudCmd respCmd = null;
						// The reply's reply flag decides success, and eErr carries the failure
						// text used below.
						CmdReply reply = MyTcpClient.my_SendCmdGetReply(  indent, _client, pending_cmd, cmd, _client._my_socket,true);

						//    -----------------------------------  check reply   ----------------------------
						if (reply.reply)
						{
							_client.isLoggedIn = true;

							// Decodes the reply against this command's id; if respCmd stays null,
							// content_xml stays empty and that empty text is what gets parsed and
							// returned.
							DecodeResponse_Ping(  indent, reply.msg, cloudCmd._cmd_id_, out respCmd, ref err_msg);
							if (respCmd != null)
							{
								content_xml = respCmd.content_xml;
							}

							// The parsed nickname becomes the prefix of every later debug line;
							// url is not kept here, because ConnectToCloud parses content_xml
							// again to store it.
							ParseGetServerUrl(indent, content_xml, out string url, out string nickname);
							DebugStuff.MyDebug.EveryLinePrefix = nickname;
							DebugStuff.MyDebug.DPrint($"{indent}{_client?._my_socket?.ToString()} got a server to connect too: {content_xml}  {nickname}"+
								$"      got it from [{addr.ToString()}] ");
							// The client is closed after success and after a failed command; a
							// failed connect goes straight to the next address.
							_client?.CloseClient(  indent);
							return true;
						}
						// Keeps this try's error, so a failed second try reports its own reason.
						err_msg = reply.eErr;
					}
					else
					{
						DebugStuff.MyDebug.DPrint($"{indent}HaveSockets is null ==================================================================");
						err_msg = "No Sockets available";
					}

					//    ---------------------------------  fail   ----------------------------------------
					_client.CloseClient(  indent);
					DebugStuff.MyDebug.DPrint_Output($"{indent}{_client.NamedPtr}  --------------------------- failed ---------------------------");

				}

				return false;
			}
			catch (Exception ex)
			{
				DebugStuff.Global.DumpException_no_Assert(ex);
				err_msg = ex.Message;
			}
			return false;
		}


		/// <summary>
		/// Same two-address flow as ConnectToGetUrl, but it sends GetAcctStatus. The payload comes
		/// back in content_xml and is also parsed for a nickname that becomes the debug line
		/// prefix.
		/// </summary>
		public static bool ConnectToGetAcctStatus(string indent, string user, out string content_xml, out string err_msg)
		{
			content_xml = "";
			err_msg = "";
			int loopMax = 2;
			string pending_cmd = "";
			try
			{
				for (int retry_cnt = 0; retry_cnt < loopMax; retry_cnt++)
				{
					System.Net.IPAddress addr = null;
					MyClient _client = new MyClient("getUrl");

					if (retry_cnt == 0)
					{
						addr = new IPAddress(MyHTTP.kTMA_Cld_Url_ipAddr_myVm);
					}
					else
					{
						addr = new IPAddress(MyHTTP.kTMA_Cld_Url_ipAddr_myVM1);
					}

					//    ----------------------------------------  connect -------------------------------------
					if (addr == null || false == CloudCnct.PhysicalConnect(addr, (Int32)kCloud_Port_0, _client))
					{
						DebugStuff.MyDebug.DPrint_Output($"{indent}ConnectToCloud returns false.");
						continue;
					}

					//    ---------------------------------  check mysocket  -------------------------------
					if (_client.haveSockets)
					{

						//    ---------------------------------  send cmd   ---------------------------------

						eCloudCmd cmd = eCloudCmd.GetAcctStatus;
						CloudCmd cloudCmd = new CloudCmd(cmd);
						cloudCmd.name = user;
						pending_cmd = cloudCmd.MakeCommand();
						CloudCmd respCmd = null;
						CmdReply reply = MyTcpClient.my_SendCmdGetReply( indent, _client, pending_cmd, cmd, _client._my_socket, true);

						//    -----------------------------------  check reply   ----------------------------
						if (reply.reply)
						{
							_client.isLoggedIn = true;

							DecodeResponse_Ping(indent, reply.msg, cloudCmd._cmd_id_, out respCmd, ref err_msg);
							if (respCmd != null)
							{
								content_xml = respCmd.content_xml;
							}

							ParseGetServerUrl(indent, content_xml, out string url, out string nickname);
							DebugStuff.MyDebug.EveryLinePrefix = nickname;
							DebugStuff.MyDebug.DPrint($"{indent}{_client?._my_socket?.ToString()} got a server to connect too: {content_xml}  {nickname}" +
								$"      got it from [{addr.ToString()}] ");
							_client?.CloseClient(  indent);
							return true;
						}
						err_msg = reply.eErr;
					}
					else
					{
						DebugStuff.MyDebug.DPrint($"{indent}HaveSockets is null ==================================================================");
						err_msg = "No Sockets available";
					}

					//    ---------------------------------  fail   ----------------------------------------
					_client.CloseClient(  indent);
					DebugStuff.MyDebug.DPrint_Output($"{indent}{_client.NamedPtr}  --------------------------- failed ---------------------------");

				}

				return false;
			}
			catch (Exception ex)
			{
				DebugStuff.Global.DumpException_no_Assert(ex);
				err_msg = ex.Message;
			}
			return false;
		}


		/// <summary>
		/// Created on first read with the name "A" and reused afterward; the user and console
		/// clients below follow the same pattern with "U" and "C".
		/// </summary>
		public static MyClient myClient_Admin
		{
			get
			{
				if (___myClient_Admin == null)
				{
					___myClient_Admin = new MyClient("A");
				}
				return ___myClient_Admin;
			}
		}

		public static MyClient myClient_User
		{
			get
			{
				if (___myClient_User == null)
				{
					___myClient_User = new MyClient("U");
				}
				return ___myClient_User;
			}
		}

		public static MyClient myClient_Console
		{
			get
			{
				if (___myClient_Console == null)
				{
					___myClient_Console = new MyClient("C");
				}
				return ___myClient_Console;
			}
		}

		/// <summary>
		/// Defaults to the shared user client. The result is always the socket's own connection
		/// test; the app's Connected_User flag only decides logging and whether wasConnected is
		/// set. When both are true, wasConnected is set. When both are false, it returns quietly.
		/// When they disagree, the mismatch is logged with caller info.
		/// </summary>
		public static bool isConnected_User(MyClient client = null)
		{
			if (client == null)
			{
				client = myClient_User;
			}
			bool ret = (client != null && client._my_socket != null && client._my_socket._isConnected("isConnected_User"));
			// Used only for the mismatch log line.
			string sockName = "no socket: ";
			if (client != null && client._my_socket != null)
			{
				sockName = $"{client._my_socket.NamedPtr}: ";
			}

			if (ret == true && FenvaTra.APP.Modes.Connected_User == true)
			{
				wasConnected = true;
				return ret;
			}
			if (ret == false && FenvaTra.APP.Modes.Connected_User == false)
			{
				if(myClient_User == null)
                {
					DebugStuff.MyDebug.DPrint($"myClient == null");
				}
				return ret;
			}
			DebugStuff.MyDebug.DPrint_whereFrom($"{sockName}ret: {ret}        "+
				$"ConnectedToCloud: {FenvaTra.APP.Modes.Connected_User}    "+
				$"ConnectedToCloud_Admin {FenvaTra.APP.Modes.Connected_Admin}       don't match");
			return ret;
		}

		/// <summary>
		/// Uses isConnected, which only checks that the admin socket and its stream exist, not the
		/// socket's connection test used for the user client. Connected_Admin is compared only for
		/// logging; every path returns the socket result.
		/// </summary>
		public static bool isConnected_Admin()
		{
			MyClient _client = myClient_Admin;
			bool ret = isConnected( _client._my_socket);
			if (ret == true && FenvaTra.APP.Modes.Connected_Admin == true )
			{
               
				return ret;
			}
			if (ret == false && FenvaTra.APP.Modes.Connected_Admin == false)
			{
				if (FenvaTra.APP.Modes.Connected_Admin == false)
				{
					DebugStuff.MyDebug.DPrint($"APP.Modes.ConnectedToCloud_Admin");
				}
				if (_client._my_socket == null)
				{
					DebugStuff.MyDebug.DPrint($"_client._my_socket == null");
				}
				DebugStuff.MyDebug.DPrint($"ret: {ret}        ");
				return ret;
			}
			DebugStuff.MyDebug.DPrint($"ret: {ret}        "+ 
				$"APP.Modes.ConnectedToCloud: {FenvaTra.APP.Modes.Connected_User}    "+
				$"APP.Modes.ConnectedToCloud_Admin {FenvaTra.APP.Modes.Connected_Admin}       don't match");
			return ret;
		}

		/// <summary>
		/// Counts a socket as connected when it exists and has a network stream; a null socket
		/// gives false.
		/// </summary>
		public static bool isConnected( MySocket mySocket)
		{

			return (mySocket != null && mySocket.netStream!=null );
		}

		/// <summary>
		/// Does nothing for a null client, so calling it without the second argument has no effect.
		/// </summary>
		public static void clrSocket(string indent, MyClient _myClient = null)
		{
			if (_myClient != null)
			{

				DebugStuff.MyDebug.DPrint($"{indent}{_myClient.NamedPtr} Clearing CloudSocket");
				_myClient.CloseClient(  indent);
			}
		}

		/// <summary>
		/// Short form that discards the hashed password and the error text.
		/// </summary>
		public static bool ConnectToCloud(string indent, eCloudCmd cmd, MyClient _myClient, string user,string pass)
		{
			return ConnectToCloud(indent, cmd, _myClient, user, pass, out string hashed_PW, out string err_msg);
		}


		/// <summary>
		/// For Connect_DataTooCloud it closes the client, fetches the server address through
		/// ConnectToGetUrl and stores it, then connects there with force set, so an existing user
		/// connection does not block it. Any other command trips the assert and goes to the second
		/// stage with the current cld_IP. Failures become message boxes chosen by how err_msg
		/// starts.
		/// </summary>
		public static bool ConnectToCloud(string indent, eCloudCmd cmd, MyClient _myClient, string user, string pass,
			out string hashed_PW, out string err_msg)
		{
			err_msg = "";
			hashed_PW = "";
			// Stays empty when passed on, so the next stage's log shows the user name whenever
			// that name is valid.
			string nickname = "";
            switch (cmd)
            {
				case eCloudCmd.Connect_DataTooCloud:
					_myClient.CloseClient(  indent);
					string content_xml1 = "";
					string user1 = user;
					// The support admin account is sent as its name, a dash and the current
					// login's user name, so the request carries both.
					if (user1 == tmaSupportAdmin)
                    {
						user1 = user1 + "-" + FenvaTra.MyCntx.Current_Login.UserName;
					}
					if (ConnectToGetUrl(  indent, user1, out content_xml1, out string err_msg2))
					{

						// As out arguments, cld_IP and cld_Nickname are assigned by this call
						// whatever it returns; the return value only decides the log line.
						if (ParseGetServerUrl(  indent, content_xml1, out cld_IP, out cld_Nickname)) // assign global, if valid
						{
							DebugStuff.MyDebug.DPrint_Output($"{indent} get url worked {user} "+
								$"  {content_xml1}");
						}
					}
					else
					{
						DebugStuff.MyDebug.DPrint_Output($"{indent} get url failed {user}   {content_xml1}");

						// An unreachable lookup ends sign-in before any login is sent.
						FenvaTra.APP.SendMsgBox_OK(  indent, "TMA cloud is currently unreachable.","Please check internet connection.",
							FenvaTra.MyForms.MyFormType.mySignInPage_onCancel);
						return false;
					}
					break;
				default:
					DebugStuff.MyDebug.DoAssert(false, $"{indent}MUST handle all cmds sent here, got {cmd.ToString()}");
					break;
            }

			// Now get the hashed cred
			string content_xml = "";
			// ref content_xml fills the eErr slot, so on a failed reply it receives the reply's
			// error text; the reply payload goes to content_xml2.
			bool bret = ConnectToCloud(indent, cmd, _myClient, user, pass, cld_IP, (Int32)kCloud_Port_0,
				out hashed_PW, ref content_xml, true, out err_msg, out bool gotSocket, out string content_xml2, nickname);

            if (bret == false)
            {
				// A failed connect sets err_msg to "ConnectToCloud returns false", which matches
				// neither prefix and shows the bug-report box. An err_msg that isValid rejects,
				// such as the empty one from a null client, shows the unreachable box.
				if (FenvaTra.APP.isValid(err_msg))
				{
					if (err_msg.StartsWith("UserDoesNotExist") == true)
					{
                        FenvaTra.APP.SendMsgBox_OK(  indent, "User " + user + " Does Not Exist.", 
							FenvaTra.MyForms.MyFormType.mySignInPage_onCancel);

					}
					else if (err_msg.StartsWith("InvalidPass") == true)
					{
						FenvaTra.APP.SendMsgBox_OK(  indent, "Invalid password for " + user,
							FenvaTra.MyForms.MyFormType.mySignInPage_onCancel);
					}
					else
					{
						FenvaTra.APP.SendMsgBox_OK_Cancel(  indent, "We apologize for the (Unknown)cloud error.",
							"Please send a Bug Report", "to help us improve TMA.", 
							FenvaTra.MyForms.MyFormType.mySignInPage_onOK, 
							FenvaTra.MyForms.MyFormType.mySignInPage_onCancel);
					}

				}
				else
				{
					FenvaTra.APP.SendMsgBox_OK(  indent, "TMA cloud is currently unreachable.",
						"Please check connection.",
					FenvaTra.MyForms.MyFormType.mySignInPage_onCancel);
				}

			}

			return bret;
		}

		/// <summary>
		/// Connects the client to the address derived from ipaddr_xml on the given port and sends
		/// cld_cmd once; loopMax is 1, so the retry message never shows. On success it marks the
		/// client logged in, returns the reply text in content_xml and checks it for a newer build.
		/// hashed_PW is taken from the command once a socket exists, before the reply is checked.
		/// </summary>
		public static bool ConnectToCloud(string indent, eCloudCmd cld_cmd, MyClient _myClient, string  user, string pass,
			string ipaddr_xml, int port, out string hashed_PW,ref string eErr, bool force,
			out string err_msg, out bool gotSocket,out string content_xml, string nickname = "")
		{
			bool debug = false;
			err_msg = "";
			content_xml = "";
			gotSocket = false;
			hashed_PW = "";
			string dispUser = (FenvaTra.APP.isValid(user)) ? user : nickname;
			// connect_to_url is taken from the misc element of ipaddr_xml and feeds both the
			// address lookup and the client's nickname.
			string connect_to_url = CloudML.StripElementOuter(indent, ipaddr_xml, "misc");

            	if (debug)
            	{
					DebugStuff.MyDebug.DPrint_Output($"{indent} ======== {nickname} ========================================== ");
				}
				// This line is logged whether or not debug is set.
				string sdebugOut1 = DebugStuff.MyDebug.DPrint_Output($"{indent} user: '{dispUser}' ===== connect too: {MyHTTP.getNameForIpAddr(connect_to_url)} ==== {FenvaTra.MyClk.myFormatedTime_now} ");
				DebugStuff.MyDebug.DPrint_whereFrom(sdebugOut1);
            	if (debug)
            	{
					DebugStuff.MyDebug.DPrint($"{indent} ================================================== ");
				}
				if (debug)

            	{
					DebugStuff.MyDebug.DPrint($"{indent} ================================================== ");
				}


			// Without force, an existing user connection stops a new login; the two-stage overload
			// above always passes true.
			if (isConnected_User() && force == false)
			{
				DebugStuff.MyDebug.DPrint_whereFrom($"{indent} Local signin only");
				err_msg = "Local signin only";
				return false;
			}

			int loopMax = 1;
           
            try
			{
				if (_myClient == null)
				{
					DebugStuff.MyDebug.DPrint($"{indent} _myClient is null" );
					return false;
				}

                // Set before connecting, so the nickname is present even when the connect fails.
                _myClient.CldNickName = MyHTTP.getNameForIpAddr(connect_to_url);

				for (int retry_cnt = 0; retry_cnt < loopMax; retry_cnt++)
				{
					if (retry_cnt > 0)
					{
						string msg = "Doing login...Retrying";
						FenvaTra.MyForms.Form_Signin.changeLoginMsg(indent, msg);
					}

					// The client and its socket are closed first, so each attempt starts from a
					// new connection.
					_myClient?.CloseClient(  indent);
					_myClient._my_socket?.CloseSocket(indent);
					err_msg = "";
					bool didConnect = false;
					//    ---------------------------------  connect & retry ------- --------------------//
					var addr = MyHTTP.my_getIpAddr(connect_to_url);
					// Stored as address, colon, port; a null address leaves just the colon and
					// port.
					_myClient.ipAddr_port = addr?.ToString() + ":" + port.ToString();
					if (addr == null || false == PhysicalConnect(addr, port, _myClient))
					{
						DebugStuff.MyDebug.DPrint($"{indent}ConnectToCloud returns false.");
						err_msg = "ConnectToCloud returns false";
						// didConnect set true marks the failed connect and skips the send block
						// below; on success it stays false.
						didConnect = true;
					}


					//    ---------------------------------  check mysocket  ------------------------
					if (didConnect == false)
					{
						if ( _myClient.haveSockets)
						{
							DebugStuff.MyDebug.DPrint($"{indent}Here {_myClient._my_socket?.NamedPtr}    connected: {_myClient._my_socket?._isConnected("ConnectToCloud")}");

							//    ---------------------------------  send cmd   ---------------------------------

							MySocket mySocket = _myClient._my_socket;
							// gotSocket turns true only when the client has a socket to send on.
							gotSocket = true;
							CloudCmd cloudCmd=new CloudCmd( cld_cmd);

							try
							{
								switch (cld_cmd)
								{
									case eCloudCmd.Connect_DataTooCloud:
										// Only Connect_DataTooCloud fills fields: name, a hash of
										// user and pass, revision and build number as content, and
										// a misc line of platform, phone marker, build:revision
										// and the device name. ServerCheck sends the bare command.
										cloudCmd.name = user;
										cloudCmd.password = GenerateHash_PW(user, pass);
										cloudCmd.content_xml = CloudML.int_(FenvaTra.MyForms.Form_About.REVISION);
										cloudCmd.content_xml += CloudML.int1_(FenvaTra.MyForms.Form_About.BuildNumber);
										// Shortens the device name before it goes into misc.
										string dev = FenvaTra.APP.CurrentDevice.Replace("Microsoft Windows", "Win");

										cloudCmd.misc = FenvaTra.APP.kPlatform_small + (FenvaTra.APP.isPhone ? "-ph" : "   ") + FenvaTra.MyForms.Form_About.BuildNumber.ToString() + ":" +
											FenvaTra.MyForms.Form_About.REVISION.ToString() + "  " + dev;
	                                    break;
									case eCloudCmd.ServerCheck:
										break;

									default:
						DebugStuff.MyDebug.DoAssert(false, $"{indent}MUST handle all sending cmds here, got {cld_cmd.ToString()}");
										break;
								}
							}
							catch (Exception ex)
							{
								// An exception while filling fields is swallowed, so the command
								// is still sent with whatever was set before it.
								FenvaTra.APP.DoNothing(ex);
							}
							

							// For Connect_DataTooCloud this is the hash computed above, returned
							// so the caller can keep it.
							hashed_PW = cloudCmd.password;
							string pending_cmd = cloudCmd.MakeCommand();
							DebugStuff.MyDebug.DPrint($"{indent}Here {_myClient._my_socket?.NamedPtr}    connected: {_myClient._my_socket?._isConnected("ConnectToCloud")}");
							var reply = MyTcpClient.my_SendCmdGetReply( indent, _myClient, pending_cmd, 
								cld_cmd, _myClient._my_socket,true);


							//    -----------------------------------  check reply   ----------------------------
							if (reply.reply)
							{
								DebugStuff.MyDebug.DPrint_eyeCatcher($"{indent}{_myClient?._my_socket?.ToString()} Cloud is Connected !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
								_myClient.isLoggedIn = true;

								// The whole reply text is returned, not just its inner build
								// value.
								content_xml = reply.msg;
								if (FenvaTra.APP.isValid(content_xml))
								{
									// The inner text is read as a build number with 0 as the
									// fallback argument. For example, 512 against a local
									// BuildNumber of 500 sets haveNewRevMsg and shows the
									// new-version box; an equal or lower value shows nothing.
									string cur_build = FenvaTra.ML.getInnerText(content_xml);
									if (FenvaTra.APP.isValid(cur_build))
									{
										DebugStuff.MyDebug.DPrint($"{indent}BuildNumber from cloud: {cur_build}    ");
										int build = FenvaTra.MyConvert.ToInt32(cur_build, 0);
										if(build > FenvaTra.MyForms.Form_About.BuildNumber)
										{
											FenvaTra.MyForms.Form_Signin.haveNewRevMsg = true;
											FenvaTra.APP.SendMsgBox_OK(indent, "A new version of CalriZa is available.", onOK_newRev);
										}
									}
								}
								return true;
							}
							// The reply error goes to both eErr and err_msg, and err_msg is what
							// the caller's prefix checks read.
							eErr = reply.eErr;
							err_msg = eErr;


						}
						else
						{
							DebugStuff.MyDebug.DPrint($"{indent}HaveSockets is null ==================================================================");
							err_msg = "No Sockets available";
						}

						//    ---------------------------------  fail   ----------------------------------------
						_myClient.CloseClient(  indent);
						DebugStuff.MyDebug.DPrint($"{indent}{_myClient.NamedPtr}  failed, retry_cnt: {retry_cnt}");

					}
				}
				return false;
			}
			catch (Exception ex)
			{
				DebugStuff.Global.DumpException_no_Assert(ex);
				err_msg = ex.Message;
			}

			return false;
		}

		/// <summary>
		/// Runs when the new-version box is acknowledged: it queues opening the home page from the
		/// sign-in form and clears the flag set by the build check.
		/// </summary>
		public static bool onOK_newRev(string indent)
        {
			FenvaTra.APP.addMyToDo(indent, FenvaTra.APP.eToDo.eOpenHomePage, FenvaTra.MyForms.eForms.eForm_Signin);
			FenvaTra.MyForms.Form_Signin.haveNewRevMsg = false;
			return true;
        }

        #region Server_JSON_XML_FROM


        // start =========================================== from cloud  ========================================
        public static bool Check_TMA_Msg(string indent, string str,
			out bool Sig_Connect, out bool Sig_FromClient,out bool Sig_FromCld, out bool Sig_Response,
			out string gotTMA_MsgSig)
        {
			// Tests the signatures in a fixed order (Connect, FromClient, FromCld, Response) and
			// stops at the first prefix match, setting only that flag and leaving its text in
			// gotTMA_MsgSig. Invalid text, or text with no match, returns false with an empty
			// signature.
			Sig_Connect = false;Sig_FromClient = false;Sig_FromCld = false;Sig_Response = false;
			bool ret = false;
			if (FenvaTra.APP.isValid(str))
			{
				gotTMA_MsgSig = kTMA_MsgSig_Connect;  //  chat client logging in
				if (str.StartsWith(gotTMA_MsgSig) == true)
				{
					Sig_Connect = true;
					return true;
				}
				gotTMA_MsgSig = kTMA_MsgSig_FromClient;  //  chat client msg
				if (str.StartsWith(gotTMA_MsgSig))
				{
					Sig_FromClient = true;
					return true;
				}
				gotTMA_MsgSig = kTMA_MsgSig_FromCld;
				if (str.StartsWith(gotTMA_MsgSig))
				{
					Sig_FromCld = true;
					return true;
				}
				gotTMA_MsgSig = kTMA_MsgSig_Response;  // status from chat server
				if (str.StartsWith(gotTMA_MsgSig) == true)
				{
					Sig_Response = true;
					return true;
				}
				// Only text that is valid but carries no known signature reaches this log.
				DebugStuff.MyDebug.DPrint($"{indent}  nothing to trim: {str}");
			}
			gotTMA_MsgSig = "";
			return ret;
		}

		/// <summary>
		/// Removes the leading message signature; text without one comes back unchanged.
		/// </summary>
		public static string TrimTMA_MsgSig(string indent, string str)
		{
			// Removes exactly the matched signature's length from the front.
			if (Check_TMA_Msg(indent, str, out _, out _, out _, out _, out string gotTMA_MsgSig))
			{
				return str.Remove(0, gotTMA_MsgSig.Length);
			}
			return str;
		}



		/// <summary>
		/// Handles one message from the cloud: it reads the owning client, strips any signature,
		/// parses the rest as XML and runs the matching handler. Only PushNotify_App has a handler;
		/// other commands are logged and trip an assert. It returns true when it stops early or
		/// catches an exception, and false after a completed dispatch.
		/// </summary>
		public static async Task<bool> Incoming_FromCld(string indent, MyHttpMsg msg)
		{


			try
			{

                string str = msg.MessageString;
                // A null msg, socket or owner throws here; the catch below then returns true.
                MyClient _myClient = msg.clientSocket.socketOwner;
           
                int user_ID = (int)_myClient.myUserID;
				DateTime loggedIn = _myClient.LoggedInAt;

				ErrReason msgErrReason = ErrReason.none;
				bool Sig_Connect = false;
				bool Sig_FromClient = false;
				bool Sig_FromCld = false;
				bool Sig_Response = false;

				string gotTMA_MsgSig = "";
				// TrimTMA_MsgSig repeats the signature check itself, so a matched signature is
				// found twice.
				if (Check_TMA_Msg(indent, str, out Sig_Connect, out Sig_FromClient, out Sig_FromCld, out Sig_Response, out gotTMA_MsgSig) == true)
				{
					str = TrimTMA_MsgSig(indent, str);
				}

				//    ---------------------------------  get xml doc rdy   --------------------------
			
				bool didThrow = false;
				// didThrow reports a parse failure, and such a message counts as handled by
				// returning true.
				XmlElement xmlElement = CloudML.Get_XmlDocElement(indent, str, out didThrow);// this is for the xml based commands
				if (didThrow) { return true; }


				//    ---------------------------------  get command ------------------------
				CloudCmd attr = CloudCmd.GetAttribs(  indent, xmlElement);
                if (attr == null)
                {
					DebugStuff.MyDebug.DPrint($"{indent}Unknown command  as attr is null:  Leave for debugging, remove and ignore for production");
					return true;
                }
				//    ---------------------------------  validate USer -------------
				if (msg == null || msg.clientSocket == null || msg.clientSocket.socketOwner == null)
				{
					DebugStuff.MyDebug.DPrint_Output($"{indent}Unknown user socket, bail here");
					return true;
				}

				// Later log lines carry the command name in their indent.
				indent = $"{indent}{attr.cmd.ToString()}: ";

                DateTime nw = DateTime.UtcNow;
                string s5 = FenvaTra.MyClk.myFormatedTime_short(nw);

				//                       =======================    handle incomming cmd   xml  ========                       ===========

				if (xmlElement != null && attr != null)
				{
					//    -------------------------  do incomming message  ----------------------
					switch (attr.cmd)
					{
						case eCloudCmd.PushNotify_App:
							// The handler is awaited, and its ErrReason is kept in msgErrReason.
							msgErrReason = await Do__PushNotify_App( indent, xmlElement, attr, msg, _myClient);
							break;

						//    ---------------------------------  no match  --------------------
						default:
							DebugStuff.MyDebug.DPrint($"{indent}{msg.clientSocket.NamedPtr} _pendingCmd: {attr.pending_cmd}:{attr._cmd_id_}  <<<<<<<<<<<<<< from server cnt: {str.Length}    msg: {str} " );
							DebugStuff.MyDebug.DPrint_Output($"{indent}Unknown command  {gotTMA_MsgSig}   {msg.MessageString}");
							string debugOut = DebugStuff.MyDebug.DPrint_Output($"{indent}Unknown command  {attr.cmd}");
							DebugStuff.MyDebug.DPrint_eyeCatcher(debugOut);
							DebugStuff.MyDebug.DoAssert(false, "FIXME, remove for production");
							break;
					}

				}
				else
				{
					//    ---------------------------------  invalid xml  -------------------- 
					DebugStuff.MyDebug.DPrint_Output($"{indent} Nothing to do, likely invalid message '{msg.MessageString}' \n");
				}
			
		}
		catch (Exception ex)
			{
				DebugStuff.Global.DumpException_no_Assert(ex);
                return true;
            }
            return false;
		}




		#endregion Server_JSON_XML_FROM
		// END ===========================================  from cloud =========================================

	}

}
