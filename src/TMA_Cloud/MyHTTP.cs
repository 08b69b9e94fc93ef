/*
 * Maps known server addresses to short labels for logs, checks address arrays, and parses dotted
 * IPv4 text into an IPAddress. It also holds the cloud URL server address bytes, which the static
 * constructor replaces from the CloudUrlServer app setting when that setting parses as an IP
 * address.
 */
using DebugStuff;
using FenvaTra;
using System;
using System.Net;
using System.Net.Sockets;
using IPAddress = System.Net.IPAddress;
using IPEndPoint = System.Net.IPEndPoint;
using TcpClient = System.Net.Sockets.TcpClient;
using System.Linq;


namespace TMA_Cloud
{
    public static class MyHTTP
    {
        public static string getNameForIpAddr(string ipAddr)
        {
            var addrName = ipAddr;
            if (APP.isValid(ipAddr))
                switch (ipAddr?.Replace(":80", ""))
                {
                    case "203.0.113.1":case "10.0.0.5" :
                        addrName = "SS1";
                        break;
                    case "10.0.0.6" :case "203.0.113.2":
                        addrName = "SS2";
                        break;
                    case "203.0.113.3":
                        addrName = "Lnx1";
                        break;
                    case "203.0.113.4":
                        addrName = "Lnx2";
                        break;
                    case "203.0.113.5":case "10.0.0.16" :
                        addrName = "Url";
                        break;
                    case "10.0.0.4" :case "203.0.113.6":
                        addrName = "SS";
                        break;
                    case "203.0.113.7":case "10.0.0.15" :
                        addrName = "Cld2";
                        break;
                    case "203.0.113.8":case "10.0.0.11" :
                        addrName = "Cld3";
                        break;
                    case "10.0.0.12":case "203.0.113.9":
                        addrName = "Cld4";
                        break;
                }

            return addrName;
        }

        /// <summary>
        /// True for a non-empty array whose first entry is not the broadcast address; later entries
        /// are not checked.
        /// </summary>
        public static bool isValid(IPAddress[] addrs)
        {
            return addrs != null && addrs.Length != 0 && !addrs[0].ToString().Contains("255.255.255.255");
        }

        /// <summary>
        /// Both start as fixed addresses and are overwritten together by the static constructor.
        /// </summary>
        public static byte[] kTMA_Cld_Url_ipAddr_myVm = { 203, 0, 113, 1 };
        public static byte[] kTMA_Cld_Url_ipAddr_myVM1 = { 203, 0, 113, 2 };

        /// <summary>
        /// The program's App.config (appSettings CloudUrlServer) points the client at another URL
        /// server, e.g. one on this machine; both fallback passes then use it.
        /// </summary>
        static MyHTTP()
        {
            string url_server = System.Configuration.ConfigurationManager.AppSettings["CloudUrlServer"];
            // A missing or unparsable setting leaves both defaults in place.
            if (APP.isValid(url_server) && IPAddress.TryParse(url_server, out IPAddress addr))
            {
                // GetAddressBytes gives 4 bytes for an IPv4 setting and 16 for IPv6.
                kTMA_Cld_Url_ipAddr_myVm = addr.GetAddressBytes();
                kTMA_Cld_Url_ipAddr_myVM1 = addr.GetAddressBytes();
            }
        }

        public static int getAddressPort_RetryCnts { get { return 2; } }

        public static int login_cnt = 0;

        public static IPAddress my_getIpAddr(string addr_str)
        {
            IPAddress _ip = null;

            try
            { 

                string[] splitValues = addr_str.Split('.');
#pragma warning disable IDE1006 // Naming Styles
                byte[] t1 = new byte[] { Convert.ToByte(splitValues[0]), Convert.ToByte(splitValues[1]), Convert.ToByte(splitValues[2]), Convert.ToByte(splitValues[3]) };
#pragma warning restore IDE1006 // Naming Styles
                _ip = new IPAddress(t1);
            }
            catch (Exception ex)
            {
                // Cleared before the dump and left false afterwards.
                APP.___Debug_SendJiraOnAssert = false;
                Global.DumpException_no_Assert(ex, "");
            }
            return _ip;
        }
    }
}
