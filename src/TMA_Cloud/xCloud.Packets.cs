/*
 * Frames, sends and receives text messages over a MySocket, and gzips data for packets, strings
 * and files. Sending puts a signature in front of the message, chosen from the command parsed out
 * of it. It then encodes the text with myEncoding, gzips it and adds a header of kHeaderSig plus
 * the compressed byte count before passing the bytes to myWriteAsync. SetupReceiveBuffers starts
 * two tasks per socket, once only, and each takes that socket from a shared queue:
 * Receive_Packets_Task runs GetIncoming_Packets, and FromCld_Q__Handler takes whole messages from
 * the socket's HTTP_MsgSig_FromCld_Q and passes them to Incoming_FromCld one at a time.
 * GetStr__MsgSig_Q is the polling wait used both by that handler and by callers waiting for a
 * response. The base64 and file helpers reuse compress and decompress.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.IO;
using System.Threading;
using System.IO.Compression;
using FenvaTra;
using DebugStuff;

namespace TMA_Cloud
{
    public partial class xCloud
    {
        /// <summary>
        /// Returns false without writing when the socket is null, deleted or its TCP client is not
        /// connected, or when anything throws; otherwise returns what myWriteAsync reports. The
        /// command and id used for the signature and the log come from extract_cmd_and_id parsing
        /// the message text, not from theCmd_na or id_sent_na. needTimeout is passed through to
        /// myWriteAsync and appears as "TO" in the trace.
        /// </summary>
        public static bool SendHttpMsg_async(String indent, MySocket mySocket, eCloudCmd theCmd_na, int id_sent_na, string message, bool needTimeout = true)
        {
            bool ret = true;
            try
            {
                if(mySocket == null)
                {
                    MyDebug.DPrint(Global.sprintf("{0} no socket, skip sending:  {1}", indent, message));
                    return false;
                }

                // Only a non-null socket gets here, so this reads as: skip when the socket is
                // marked deleted or the underlying TCP client reports it is not connected.
                if(mySocket != null && mySocket._isDeleted || !mySocket.__tcp_client.Connected)
                {
                    MyDebug.DPrint(Global.sprintf("{0}{1}     Deleted, skip sending:  {2}", 
                        indent, mySocket.ToString(), message));
                    return false;
                }
                
                string packet_prefix = "";
                string dbg_str = "";
                eCloudCmd theCmd;
                eCloudCmd pendingCmd;
                int id_sent;
                string from;
                // Parses the message itself. This yields the command that picks the signature, the
                // pending command that decides whether to log, and the id and origin shown in the
                // trace.
                MyTcpClient.extract_cmd_and_id(indent, message, out theCmd, out pendingCmd, out id_sent, out from);

                // Determine which signature to prefix to the packet. The client knows this as well,
                // so it can call with the correct signature.
                switch(theCmd)
                {
                // Success responses and SetClassName share the response signature. A command with
                // no case falls to the FromClient signature in default, so a new command gets that
                // signature unless a case is added here.
                case eCloudCmd.Resp_Success:
                case eCloudCmd.SetClassName:
                    packet_prefix = kTMA_MsgSig_Response;
                    dbg_str = ">>>>>>> Resp_Success to Client >>>>>>>>>>>>>>"; 
                    break;
                case eCloudCmd.Resp_Fail:
                    packet_prefix = kTMA_MsgSig_Response;
                    dbg_str = ">>>>>>> Resp_Fail to Client >>>>>>>>>>>>>>"; 
                    break;

                case eCloudCmd.Connect_DataTooCloud:
                    packet_prefix = kTMA_MsgSig_Connect;
                    dbg_str = ">>>>>>>>>>>>>>>>>>> to Cloud to connect >>>>>>>>>";
                    break;
                case eCloudCmd.GetServerUrl:
                    packet_prefix = kTMA_MsgSig_Connect;
                    dbg_str = ">>>>>>>>>>>>>>>>>>> to Cloud-Url Server >>>>>>>>>";
                    break;
                default:
                    packet_prefix = kTMA_MsgSig_FromClient;
                    dbg_str = ">>>>>>>>>>>>>>>>>>>> to Cloud Server >>>>>>>>>";
                    break;
                }

                // Operator precedence makes this (not Ping and not MyCld_Ping) or
                // Debug_BackgroundPing, so background ping traffic is logged only when that flag
                // is on.
                if(pendingCmd != eCloudCmd.Ping && pendingCmd != eCloudCmd.MyCld_Ping || APP.Debug_BackgroundPing)
                {
                    if( APP.isValid(dbg_str))
                        MyDebug.DPrint(Global.sprintf("{0}{1} {2} _pendingCmd: {3}:{4}  from: {5}   {6}  {7}  {8}", 
                            indent, mySocket.ToString(), needTimeout?"TO":"  ", pendingCmd, id_sent, from, 
                                                        packet_prefix, dbg_str, message));
                }
                // Every branch of the switch assigns a prefix, so this assertion depends only on
                // the kTMA_MsgSig constants being valid strings.
                MyDebug.DoAssert(APP.isValid(packet_prefix), "MUST have valid packet signature here, got: "+theCmd.ToString());

                string full_msg = packet_prefix + message;
                
                // The signature is encoded and compressed together with the message, so the
                // receiver must decompress before it can see which signature was used.
                byte[] byte_ar = myEncoding.GetBytes(full_msg);

                int _nread;
                // The header is built from the compressed length. For example, a message that
                // gzips to 300 bytes gets makeHeader(300), which tells the reader how many bytes
                // follow the header. _nread holds the same count.
                byte_ar = compress(byte_ar, out _nread); 

                // append size header.
                byte_ar = Concatenate(makeHeader(byte_ar.Count()), byte_ar);

                
                ret = mySocket.myWriteAsync(indent, byte_ar, needTimeout);

            }
            catch (Exception e)
            {
                //By checking for existence and writability of a socket by myself... still it fails.
                MyDebug.DPrint(Global.sprintf("{0}{1}  Failed to send, likely already disconnected: {2}", 
                    indent, mySocket.ToString(), kTMA_MsgSig_FromClient + message));
                // Dropped-connection HResults are expected while a peer disconnects, so they are
                // only logged; any other exception is also dumped.
                if( !Exp_ForcedClosed(e.HResult))
                {
                    Global.DumpException_no_Assert(e);
                }
                ret = false;
            }
            return (ret);
        }
        
        // This loop grabs packets out of the Q and processes them in order of recepetion on this socket
        // The processing can block, so another task is removing packets out of the forward progress of
        // socket communication, so lost packets shouldn't be a thing, especially since we wait synchronously for most.
        //
        public static async void FromCld_Q__Handler()
        {
            bool debug_this = false;
            // Takes one socket from the shared FromCld_Handler queue. SetupReceiveBuffers enqueues
            // a socket just before it starts this task, so each run of the task uses up one entry.
            // A null result skips all work, and the null-conditional close at the end does
            // nothing.
            MySocket mySocket = FromCld_Handler.Dequeue();
            string indent = "";
            if (mySocket != null)
            {
                setupThreadName(mySocket);
                if(debug_this)MyDebug.DPrint(Global.sprintf("{0}{1} Socket open: /\\\\ /\\\\ /\\\\ /\\\\ /\\\\ /\\\\ /\\\\ /\\\\ /\\\\ ",
          indent, mySocket.NamedPtr));
                
                // A socket without a valid client is closed at once with argument 1 and the loop
                // never starts; the normal exit at the end closes with 0 instead.
                if(!mySocket.hasValidClient)
                {
                    if(debug_this)
                        MyDebug.DPrint(Global.sprintf("{0}{1} Invalid Client, Socket closed: \\\\/ \\\\/ \\\\/ \\\\/ \\\\/ \\\\/ \\\\/ \\\\/ \\\\/",
                        indent,  mySocket.NamedPtr ));
                    mySocket.CloseSocket(indent, 1);
                    return;
                }

				// The loop exits on disconnect, on an invalid client or on an empty message. The
				// wait below returns an empty string when the connection drops while it waits, so
				// an empty message is treated as the end of the stream.
				try
				{
                    //
                    //The cloud client Socket class derives from this one, but the xml is decidedly different 
                    //  for the server and client.
					while (mySocket._isConnected("FromCld_Q__Handler"))
					{
                        string msg = "";
                        // Blocks until a packet is queued or the socket disconnects, polling every
                        // kSleepInterval_ms, with no timeout and no command filter.
                        msg = GetStr__MsgSig_FromCld_Q(indent, mySocket); 
                        // The connection is checked again after the wait because the wait also
                        // returns on a disconnect; whatever was read then is only logged.
                        if(!mySocket._isConnected("FromCld_Q__Handler"))
                        {
                            MyDebug.DPrint(Global.sprintf("{0}{1} Socket closed: {2}",
                                indent, mySocket.NamedPtr, msg));
                            break;
                        }
                        if(!mySocket.hasValidClient)
                        {
                            MyDebug.DPrint(Global.sprintf("{0}invalid client, disconnected??", indent));
                            break;
                        }

                        if(!APP.isValid(msg))
						{
                            MyDebug.DPrint(Global.sprintf("{0}no Message", indent));
							break;
						}
                        
                        if(debug_this) MyDebug.DPrint(Global.sprintf("{0}call      Incoming_FromCld", indent));
                        // Awaited, so messages are handled strictly one after another in arrival
                        // order. A true result means the XML was bad; it is logged and does not
                        // stop the loop.
                        bool badXml = await Incoming_FromCld(indent, new MyHttpMsg(msg, mySocket));
                        if(debug_this) MyDebug.DPrint(Global.sprintf("{0}back from Incoming_FromCld", indent));
                        if( badXml )
                        {
                            MyDebug.DPrint(Global.sprintf("{0}bad xml in message", indent)); //uh-oh.
                        }
					}
                    MyDebug.DPrint(Global.sprintf("{0}Disconnected", indent));
				} catch (Exception e)
				{
                    MyDebug.DPrint(Global.sprintf("{0} Failed: (long)0x{1}", indent, e.HResult.ToString("x8")));
                    MyDebug.DPrint(Global.sprintf("{0} Failed: '{1}'", indent, e.Message));
                    MyDebug.DPrint(Global.sprintf("{0} Failed: '{1}'", indent, e.StackTrace), MyDebug.kNoTrim);
                    if( !Exp_ForcedClosed(e.HResult))
                    {
                        Global.DumpException_no_Assert(e);
                    }
                }
            }
            if(debug_this) MyDebug.DPrint(Global.sprintf("{0}{1} Socket closed: \\\\/ \\\\/ \\\\/ \\\\/ \\\\/ \\\\/ \\\\/ \\\\/ \\\\/",
          indent, mySocket.NamedPtr));
            // Runs after the loop ends, by break or by a caught exception, so the socket is closed
            // on every path that dequeued one.
            mySocket?.CloseSocket(indent, 0);
			return;
		}


        /// <summary>
        /// Sets the thread name to the owner's TraceName only while the current name is not valid
        /// or still contains "Thread". Once a valid trace name without that word is set, later
        /// calls leave it alone.
        /// </summary>
        public static void setupThreadName(MySocket mySocket)
        {
            //Fixup the thread name, first time thru ONLY
            if(!APP.isValid(MyThread.theThreadName) || MyThread.theThreadName.Contains("Thread"))
            {
                MyThread.theThreadName = mySocket.socketOwner?.TraceName;
            }
        }

        //! This thread sets up the listener handlers for data transfers FROMCLOUD...
        //
        public static  void Receive_Packets_Task()
        { 
            bool deep_debug = APP.Debug_HTTP_Verbose;

			// Dequeues the socket that SetupReceiveBuffers put into ReceiveData_Queue before
			// starting this task.
			MySocket mySocket = ReceiveData_Queue.Dequeue();
            string indent = "";
            if (mySocket != null)
            {
                setupThreadName(mySocket);
                if(deep_debug) MyDebug.DPrint(Global.sprintf("{0}{1} Socket open: /\\\\ /\\\\ /\\\\ /\\\\ /\\\\ /\\\\ /\\\\ /\\\\ /\\\\ ",
            indent, mySocket.NamedPtr));
                if (mySocket.ReceivedDataTask_Started)
                { //because of a race condition in the network-

                    //listener, we might try to process the same socket twice.
                    // In tihs case, the second time thru, will have nothing to process,
                    // and just goes will Incoming_FromCld return value treating EXTRAS
                    // as 'Cloud-to-too comm stopped'
                    MyDebug.DPrint(Global.sprintf("{0} Socket already started this loop", indent));
                    MyDebug.DoAssert(false, "Fixme remove this for production");
                    return;
                }

                // Set before the client check, so a second run on the same socket stops at the
                // guard above even if this run returns early.
                mySocket.ReceivedDataTask_Started = true;


                // Unlike FromCld_Q__Handler, an invalid client here returns without reaching the
                // CloseSocket call at the end. The early return for an already-started socket also
                // skips that call.
                if(!mySocket.hasValidClient) //and valid endpoint
                {
                    MyDebug.DPrint(Global.sprintf("Invalid Client"));
                    return;
                }

				try
				{
                    string myPtr = mySocket.NamedPtr;
                    // Runs for the life of the connection. When it returns, the socket is treated
                    // as disconnected: the disconnect is logged and the socket is closed below.
                    mySocket.GetIncoming_Packets(indent);

                    MyDebug.DPrint(Global.sprintf("{0}  {1} Disconnected", indent, myPtr));
				} catch (Exception e)
				{
                    MyDebug.DPrint(Global.sprintf("{0} Failed: (long)0x{1}", indent, e.HResult.ToString("x8")));
                    MyDebug.DPrint(Global.sprintf("{0} Failed: '{1}'", indent, e.Message));
                    MyDebug.DPrint(Global.sprintf("{0} Failed: '{1}'", indent, e.StackTrace), MyDebug.kNoTrim);
                    if(!Exp_ForcedClosed(e.HResult))
                    {
                        Global.DumpException_no_Assert(e);
                    }
                }
            }
            if(deep_debug) MyDebug.DPrint(Global.sprintf("{0}{1} Socket closed: \\\\/ \\\\/ \\\\/ \\\\/ \\\\/ \\\\/ \\\\/ \\\\/ \\\\/",
          indent, mySocket.NamedPtr));
            mySocket?.CloseSocket(indent, 0);
			return;
		}

        // Called by local and cloud servers to make sure we have the right buffers and threads
        // polling the Q.
        //
        public static void SetupReceiveBuffers(String indent, MySocket mySocket)
        {
            // A disconnected socket gets no listeners and ListenersStarted stays false, so a later
            // call can still start them.
            if(!mySocket._isConnected("SetupReceiveBuffers"))
            {
                //manually disconnect? or we hit the horrible stack trace, host lost conneciton exception...
                return;
            }

            // Makes the setup one-time per socket, so a repeated call never starts a second pair
            // of tasks.
            if(mySocket.ListenersStarted)
            {
                return;
            }
            mySocket.ListenersStarted = true;// this is really meant to prevent multiple calls, not
                                             // to figure out if the listeners are valid.
                                             // The listeners should never exit.


            MyDebug.DPrint(Global.sprintf("{0}{1} setup the listener tasks to accept packets ", 
                                                indent,  mySocket.NamedPtr));

            //--start the push to Q / poll functions, which empty the Q into an indivdual packet queue
            ReceiveData_Queue.Enqueue(mySocket);
            // The socket is enqueued before its task starts because the task gets its socket by
            // dequeuing. The queue is shared across sockets, so each task takes one entry,
            // whichever is at the front.
            Task.Run(() => {  Receive_Packets_Task(); });

            //-- start the poll Q / handler function which empties individual packet Q to full packet
            //---handlers
            FromCld_Handler.Enqueue(mySocket);
            // Pairs a FromCld_Handler entry with a handler task in the same way. That task is what
            // empties the socket's HTTP_MsgSig_FromCld_Q and passes each message on.
            Task.Run(() =>
            {FromCld_Q__Handler(); } );
        }

        /// <summary>
        /// The poll interval GetStr__MsgSig_Q sleeps for while its queue is empty.
        /// </summary>
        public static int kSleepInterval_ms { get { return 50; } }
        public static int kLoopDivider { get { return 20; } }
        //!Waits for data from the cloud, with a TIMEOUT MSG only on the client side.
        //That is, we send all messages and responses packets from the client, but there is no
        //corresponding receive packet routine.
        public static string GetStr__MsgSig_FromCld_Q(String indent, MySocket mySocket)
        {
            bool timedOut;
            // Passes needTimeout false and no command, so it waits until a packet arrives or the
            // socket disconnects and takes packets in FIFO order. timedOut is discarded because it
            // cannot become true without a deadline.
            return GetStr__MsgSig_Q(indent, mySocket, out timedOut, mySocket.HTTP_MsgSig_FromCld_Q,
                                                        "HTTP_MsgSig_FromCld_Q", false);
        }

        public static string GetStr__MsgSig_Response_Q(String indent, MySocket mySocket,
                                out bool timedOut,  eCloudCmd cmd, int id_sent, bool needTimeout = true)
        {
            // Waits on the response queue for a packet whose pending_cmd equals cmd and whose id
            // matches id_sent. An empty result means a timeout, a disconnect or a failure, and
            // only timedOut tells a timeout apart.
            return GetStr__MsgSig_Q(indent, mySocket, out timedOut, mySocket.HTTP_MsgSig_Response_Q,
                                                         "HTTP_MsgSig_Response_Q ", needTimeout, cmd, id_sent);
        }


        /// <summary>
        /// Polls the queue until one of these: a packet is taken, the socket disconnects or loses
        /// its client, the deadline passes, or an exception occurs. Every path except a taken
        /// packet returns an empty string, and only the deadline sets timedOut. With cmd left at
        /// none it takes the head of the queue; otherwise it removes only matching packets and
        /// leaves the rest for other waiters.
        /// </summary>
        public static string GetStr__MsgSig_Q(     String indent, MySocket mySocket,
                                                    out bool timedOut, 
                                                    MyQueue <PacketFromCloud> queue, string queue_name,
                                                    bool needTimeout,
                                                    eCloudCmd cmd = eCloudCmd.none, int id_sent = 0)
        {
            bool verbose = false;
            timedOut = false;
            string msg = "";
            try
            {
                long timeout = 0;
                long startTime = MyClk.CurrentRunTime_millis();
                if(needTimeout)
                {
                    // The deadline is in whole seconds, about ten seconds out. For example,
                    // starting at run time 100 s, the deadline is 110 and the wait gives up once
                    // the clock reads 111 s. A value of zero means no deadline, which the check
                    // below relies on.
                    timeout = MyClk.CurrentRunTime_sec() + 10; 
                }

                if(verbose)
                {
                    if(id_sent == 0 )
                    {
                        MyDebug.DPrint_whereFrom(Global.sprintf("{0} {1} to wait for data...          {2}", indent, queue_name, needTimeout?"Need Timeout":""));
                    } else {
                        MyDebug.DPrint_whereFrom(Global.sprintf("{0} {1} to wait for data... {2}:{3}  {4}", indent, queue_name, cmd.ToString(), id_sent, needTimeout?"Need Timeout":""));
                    }
                }
                while (mySocket._isConnected("GetStr__MsgSig_Q"))
                {
                    if(!mySocket.hasValidClient)
                    {
                        MyDebug.DPrint(Global.sprintf("{0} {1} invalid client, disconnected??", indent, queue_name));
                        break;
                    }
                    if(timeout > 0 && MyClk.CurrentRunTime_sec() > timeout)
                    {
                        MyDebug.DPrint(Global.sprintf("{0} {1} Timed out waiting for data for {2}:{3}", indent, queue_name, cmd, id_sent));
                        timedOut = true;
                        return "";
                    }
                    // Sleeping between checks keeps the wait from spinning while the queue is
                    // empty.
                    if (queue.Count == 0)
                    {
                        Thread.Sleep(kSleepInterval_ms);
                        continue;
                    }
                    else
                    {
                        PacketFromCloud packet = null;

                        if(cmd != eCloudCmd.none)
                        {
                            int idx = 0;
                            // Iterates over a snapshot array, so Remove can change the live queue
                            // during the loop without breaking the enumeration. A cmd_id of
                            // 10101010 is accepted for any id_sent.
                            foreach(PacketFromCloud pkt in queue.ToArray())
                            {
                                if(verbose)
                                    MyDebug.DPrint(Global.sprintf("{0} found at {1}     {2}", 
                                            indent, idx, pkt.ToString()));
                                if(pkt.pending_cmd == cmd)
                                {
                                    if(pkt.cmd_id == 10101010 || pkt.cmd_id == id_sent)
                                    {
                                        if(verbose)
                                            MyDebug.DPrint(Global.sprintf("{0} found at {1}     {2}", 
                                                    indent, idx, pkt.ToString()));
                                        queue.Remove(pkt);
                                        packet = pkt;
                                    }
                                }
                                idx++;
                            }
                        } else {
                            packet = queue.Dequeue();
                        }

                        // With a cmd filter and no match, packet stays null. The outer loop then
                        // continues and checks the connection and the deadline again before the
                        // next scan.
                        if(packet != null)
                        {
                            if(verbose)
                                MyDebug.DPrint(Global.sprintf("{0} {1}  exe-time: {2} ms     Got packet: {3}", 
                                    indent, queue_name, MyClk.CurrentRunTime_millis() - startTime, packet.ToString() ));
                            msg = packet.Message;
                            return (msg);
                        }
                        // No break, we will loop and look for more packets.
                    }
                }
                if(verbose) MyDebug.DPrint(Global.sprintf("{0} {1}  Not connected", indent, queue_name));
                return ("");
            }
            catch (Exception e)
            {
                MyDebug.DPrint_Output(Global.sprintf("{0} {1}  Failed to send, likely already disconnected: HResult: 0x{2:x8}",
                           indent, queue_name, e.HResult));
                if( !Exp_ForcedClosed(e.HResult))
                {
                    Global.DumpException_no_Assert(e);
                }
                // Any exception closes the socket. The empty msg is returned because msg is
                // assigned only just before a successful return.
                mySocket.CloseSocket(indent, 0);
                
            }
            return msg;
        }

        /// <summary>
        /// The packet header: kHeaderSig, then the byte count of the (compressed) payload that
        /// follows, as a 4-byte little-endian int.
        /// </summary>
        public static byte[] makeHeader(int count)
        {
            return Concatenate(kHeaderSig, BitConverter.GetBytes(count));
        }

        /// <summary>
        /// Returns the payload byte count, or -1 when the header is short or lacks kHeaderSig.
        /// </summary>
        public static int getCountFromHeader(byte[] header)
        {
            if (header == null || header.Length < kHeaderSize || !header.Take(kHeaderSig.Length).SequenceEqual(kHeaderSig))
            {
                return -1;
            }
            // Reads the count as an int that starts right after the signature. The length check
            // above ensures kHeaderSize bytes exist, and that size must cover the signature plus
            // four bytes for this read to stay in range.
            return BitConverter.ToInt32(header, kHeaderSig.Length);
        }

        public static byte[] Concatenate(byte[] first, byte[] second)
        {
            // Both arrays must be non-null. The result is first followed by second; for example,
            // lengths 6 and 4 give a 10-byte array with second starting at index 6.
            byte[] ret = new byte[first.Length + second.Length];
            Buffer.BlockCopy(first, 0, ret, 0, first.Length);
            Buffer.BlockCopy(second, 0, ret, first.Length, second.Length);
            return ret;
        }

        /// <summary>
        /// True for the HResults of a connection that was dropped or reset (SocketException, the
        /// IOException that wraps it, or a socket closed under a pending read), which are expected
        /// and not worth a dump.
        /// </summary>
        public static bool Exp_ForcedClosed(int hresult)
        {
            return hresult == unchecked((int)0x80004005) || hresult == unchecked((int)0x80131620) || hresult == unchecked((int)0x80131622);
        }

        /// <summary>
        /// The GZipStream is disposed before ms.ToArray() so its final block and footer are
        /// written; reading ms inside the inner using would give truncated gzip data. ToArray still
        /// works on the MemoryStream after the gzip stream closes it. length always equals the
        /// returned array's length.
        /// </summary>
        public static byte[] compress(byte[] data, out int length)
        {
            using (var ms = new MemoryStream())
            {
                using (var zip = new GZipStream(ms, CompressionLevel.Optimal))
                    {
                    using (var msi = new MemoryStream(data))
                        msi.CopyTo(zip);
                }

                var ret = ms.ToArray();
                length = ret.Length;
                return ret;
            }
        }

        public static string zipBytesForCloud(byte[] bytes)
        {
            int len;
            var zipBytes = compress(bytes, out len);
            // Base64 turns the gzip bytes into text that can be embedded in a message;
            // unzipBytesForCloud reverses both steps.
            var inStr = System.Convert.ToBase64String(zipBytes);
            
            return inStr;
        }

        public static byte[] unzipBytesForCloud(string inStr)
        {
            byte[] zippedBytes;
            try
            {
                // Input that is not valid base64 makes this return null instead of throwing.
                zippedBytes = System.Convert.FromBase64String(inStr);
            }
            catch
            {
                MyDebug.DPrint(Global.sprintf("likely not compressed: {0} bytes", inStr.Length));
                return null;
            }
            // decompress returns its input unchanged when it is not gzip data. Base64 text that
            // was never zipped therefore comes back as the raw decoded bytes.
            var bytes  = decompress(zippedBytes);
            return bytes;
        }

        public static string zipStringForCloud(String inStr)
        {
            var bytes = myEncoding.GetBytes(inStr);
            return zipBytesForCloud(bytes);
        }

        /// <summary>
        /// Returns an empty string when the input is not base64. Otherwise it decodes the bytes
        /// with myEncoding, the same encoding zipStringForCloud used.
        /// </summary>
        public static string unzipStringForCloud(String inStr)
        {
            var bytes = unzipBytesForCloud(inStr);
            if(bytes != null)
            {
                var outStr = myEncoding.GetString(bytes);
                return outStr;
            }
            return "";
        }

        /// <summary>
        /// On any decompression failure the input bytes are returned unchanged. Callers therefore
        /// cannot tell plain data from a successful unzip by the result alone.
        /// </summary>
        public static byte[] decompress(byte[] compressed)
        {
            byte[] ret = null;
            try
            {
                using (var ms = new MemoryStream(compressed))
                using (var zip = new GZipStream(ms, CompressionMode.Decompress))
                using (var mso = new MemoryStream())
                {
                    zip.CopyTo(mso);
                    ret = mso.ToArray();
                }
            } catch (Exception e) {
                // This is BAD
                APP.removeWarning(e);
                return (compressed);// return whatever was received
            }
            return ret;
        }
        // To TRACE the calls too

        public static bool writeCompressedFile_trace(string indent, string path, string data)
        {
            // Always compresses, whatever APP.CompressAllFiles says, and overwrites path. On
            // failure it logs the message and stack trace and returns false.
            bool ret = false;
            try {
                var bytes = myEncoding.GetBytes(data);
                int len;
                var zipped = compress(bytes, out len);
                System.IO.File.WriteAllBytes(path, zipped);
                    ret = true;
            } catch (Exception e) {
                MyDebug.DPrint(Global.sprintf("{0}write failed: {1} ", indent, e.Message));
                MyDebug.DPrint(Global.sprintf("{0}write failed: {1} ", indent, e.StackTrace), MyDebug.kNoTrim);
                ret = false;
                return (ret);
            }
            return ret;
        }

        /// <summary>
        /// Writes data to path and returns whether the write succeeded. The data is gzipped only
        /// when APP.CompressAllFiles is set and noCompress is false. Exceptions from encoding or
        /// writing are dumped and reported as false.
        /// </summary>
        public static bool writeCompressedFile(string indent, string path, string data, MyFileInfo fi = null, bool noCompress = false)
        {
            bool ret = false;
            // The assertion runs first, so an empty string already fails it before the empty check
            // below. That check neither returns nor throws by itself.
            MyDebug.DoAssert(data.StartsWith("<file"), "All files must start with 'file' element");
            if(data == "")
            {
                MyDebug.DPrint(Global.sprintf("{0}NO DATA being written: {1} ", indent, path));
                MyDebug.DoAssert(false, "must write something to all files");
            }
            try
            {
                var bytes = myEncoding.GetBytes(data);
                byte[] toWrite;
                if(APP.CompressAllFiles && !noCompress)
                {
                    int len;
                    toWrite = compress(bytes, out len);
                }
                else
                {
                    toWrite = bytes;
                }

                if(APP.isWin && APP.Debug_Grid)
                    MyDebug.DPrint(Global.sprintf("{0}file  {1} write: {2}", indent, path, data), MyDebug.kDeepStack);

                // When APP.isCrm is set, the file is deleted first so WriteAllBytes creates it
                // afresh. File.Delete does not throw when the file is absent.
                if(APP.isCrm)
                {
                    File.Delete(path);
                    if(APP.Debug_fileSync) MyDebug.DPrint_Output(Global.sprintf("{0}Delete file as WriteAllBytes wants to create it again: {1}", indent, path));
                }
                System.IO.File.WriteAllBytes(path, toWrite);

                ret = true;
            }
            catch (Exception e)
            {
                Global.DumpException_no_Assert(e, indent);

                ret = false;
            }

            return (ret);
        }

        /// <summary>
        /// File.Delete succeeds silently when the file does not exist, so true means the file is
        /// now gone or was never there. False comes from errors such as denied access or a bad
        /// directory.
        /// </summary>
        public static bool deleteCompressedFile(string indent, string path)
        {
            bool ret = false;
            try {
                if(APP.Debug_FileReadWrite) MyDebug.DPrint(Global.sprintf("{0}file delete: {1}", indent, path));
                System.IO.File.Delete(path);

                ret = true;
            } catch (Exception e) {
                MyDebug.DPrint(Global.sprintf("{0}file delete failed: {1} ", indent, e.Message));
                ret = false;
            }

            return (ret);
        }


    }
}
