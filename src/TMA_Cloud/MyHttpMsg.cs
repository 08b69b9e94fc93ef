/*
 * Pairs raw message text with the socket it arrived on. A static test spots push commands, and one
 * static queue holds messages for all callers.
 */
using System;
using DebugStuff;
using FenvaTra;

namespace TMA_Cloud {
    public class MyHttpMsg {
        public MySocket clientSocket;

        public void DumpClient(string indent) {
        }

        public string Data { get; private set; }

        internal MyHttpMsg(string data, MySocket the_socket) {
            clientSocket = the_socket;
            Data = data;
        }

        public string MessageString {
            get { return Data; }
        }

        /// <summary>
        /// Builds the pattern from CloudCmd.str_cmd followed by ="Push_ and does a case-sensitive
        /// substring match anywhere in msg.
        /// </summary>
        public static bool isPushCmd(string msg) {
            string push = Global.sprintf("{0}=\"Push_", CloudCmd.str_cmd);
            bool fromPhone = msg.Contains(push);
            return fromPhone;
        }

        /// <summary>
        /// This queue is static, so one instance is shared across the process.
        /// </summary>
        public static MyQueue<MyHttpMsg> PushCmd_List = new MyQueue<MyHttpMsg>();
    }
}
