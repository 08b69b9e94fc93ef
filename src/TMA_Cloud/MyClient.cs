/*
 * Holds the state of one cloud connection endpoint: login flags, user identity, a trace label and
 * the MySocket it talks through. Each instance takes its index from a shared counter that starts
 * at a random value, and attaching a socket makes that index the client key. Setting UserName
 * rebuilds TraceName from the current myUserID, so myUserID has to be set first for the label to
 * carry the right number. CloseClient closes and detaches the socket and clears the login state.
 * For the global user or admin client it also reports the disconnection to the app's mode tracker.
 */
using DebugStuff;
using System;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace TMA_Cloud
{
    public class MyClient
    {
        public int portForDebug;
        private long __clientKey;
        public bool isLoggedIn = false;
        public DateTime LoggedInAt = DateTime.MinValue;
        public string _ipAddr_port = "";
        public string ipAddr_port
        {
            get {  return _ipAddr_port;  }
            set
            {
                // Keeps only the text before the first colon when the value passes
                // FenvaTra.APP.isValid and contains one, so "host:8080" is stored as "host"; any
                // other value is stored unchanged.
                if (FenvaTra.APP.isValid(value) && value.Contains(":"))
                {
                    _ipAddr_port = value.Remove(value.IndexOf(":"));
                }
                else
                {
                    _ipAddr_port = value;
                }
                return;
            }
        }

        private static int _NextClientIdx = -1;
        private static int NextClientIdx {
            get {
                // The first read seeds the counter with a random value from 23 to 3122, and later
                // reads return the running value; if the seed is 100, the first client gets index
                // 100 and the next gets 101.
                if (_NextClientIdx == -1)
                {
                    Random rand = new Random();
                    _NextClientIdx = rand.Next(23, 3123);
                }
                return _NextClientIdx;
            }
            set {  _NextClientIdx = value;  }
        }

        public string server_type= "0";
        private MySocket _my_socket_;

        public int _idx;
        public string _misc;

        public string _name;
        private string _UserName;
        public string UserName {
            get {
                return _UserName;
            }
            set {
                _UserName = value;
                if (value != null) {
                    string userName = value;
                    // Drops everything from the first @ so the label uses only the part before it;
                    // for "ann@example" with myUserID 7, TraceName becomes "ann-7".
                    if (userName.Contains("@")) {
                        userName = userName.Remove(userName.IndexOf("@"));
                    }
                    TraceName = userName + "-" + myUserID;
                }
            }
        }
        public string _TraceName;
        public string TraceName {
            get { return _TraceName; }
            set {
                _TraceName = value;
                DebugStuff.MyDebug.DPrint_whereFrom(Global.sprintf("Setting TraceName:  {0}", value));
            }
        }
        private uint _myUserID;

        public uint myUserID {
            get { return _myUserID; }
            set {
                // An id of zero counts as unset, so the first assignment is logged as a set and
                // any later one logs the previous value as a reset.
                if (_myUserID == 0) {
                    DebugStuff.MyDebug.DPrint_whereFrom(Global.sprintf("Setting myUserID:  {0}", value.ToString()));
                } else {
                    DebugStuff.MyDebug.DPrint_whereFrom(Global.sprintf("re-Setting myUserID was:  {0}", _myUserID.ToString()));
                }
                _myUserID = value;
            }
        }
        public string CldNickName;

        public string NamedPtr {
            get {
                return Global.AddLeading_Hex("Clt", _idx) + "_" + CldNickName;
            }
        }

        public string ToString() {
            return Global.sprintf("{0} myUserID: {1}     Key: 0x{2:x}    FromSocket: {3}",
                NamedPtr, myUserID, myClientKey, _my_socket != null ? _my_socket.ToString() : "null");
        }

        public MyClient(MySocket from_client_socket) {
            _idx = NextClientIdx++;

            if (from_client_socket != null) {
                set_my_socket(from_client_socket.NamedPtr + ": ", from_client_socket);
                from_client_socket.socketOwner_idx = _idx;
            }
            _name = "S";
        }
        public long myClientKey {
            set { this.__clientKey = value; }
            get { return this.__clientKey; }
        }
        public MyClient(string name) {
            _idx = NextClientIdx++;
            _name = name;
        }
        public bool haveSockets {
            get {
                MySocket userSock = _my_socket;
                return (userSock != null);
            }
        }

        public MySocket _my_socket {
            get { return _my_socket_; }
        }
        public void set_my_socket(string indent, MySocket value) {
            _my_socket_ = value;
            if (_my_socket_ != null) {
                _my_socket_.socketOwner = this;
                // Attaching a socket makes the client key equal this client's index; passing null
                // leaves the key as it was, which is why CloseClient zeroes it as a separate step.
                __clientKey = _idx;
            }
        }

        public void CloseClient(string indent) {
            DebugStuff.MyDebug.DPrint_whereFrom(Global.sprintf("{0}{1} Close at {2}", indent, this.ToString(), FenvaTra.MyClk.myFormatedTime_now));
            isLoggedIn = false;
            portForDebug = -1;
            if ((_my_socket != null) && (_my_socket.netStream != null)) {
                _my_socket.CloseSocket(indent, 0);
            }
            set_my_socket(indent, null);
            if (this == xCloud.myClient_User) {
                FenvaTra.APP.Modes.setConnected_User(indent, false, "", "");
            }
            if (this == xCloud.myClient_Admin) {
                FenvaTra.APP.Modes.setConnected_Admin(indent, false);
            }
            __clientKey = 0;
        }

    }
}
