/*
 * Reads length-prefixed, compressed messages from one TCP connection and sorts them into queues,
 * and sends raw bytes back over the same connection. GetIncoming_Packets drives the receive side:
 * myRead_Header collects a full header, xCloud.getCountFromHeader gives the payload size,
 * myReceive fills a growing buffer until that many bytes have arrived, and the payload is
 * decompressed, decoded, checked with xCloud.Check_TMA_Msg and queued as a PacketFromCloud.
 * myWriteAsync is the send side. Every failure path ends in CloseSocket, which the _isDeleted flag
 * makes run once; handleSocketClose also closes the owning MyClient. GetIncoming_Packets may run
 * only once per instance.
 */
using System;
using System.Linq;
using DebugStuff;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using FenvaTra;

namespace TMA_Cloud
{
  /// <summary>
  /// One received message: its signature, its full text, and the command fields parsed from the
  /// text that follows the signature.
  /// </summary>
  public class PacketFromCloud
  {
    public string user;
    public eCloudCmd command;
    public eCloudCmd pending_cmd;
    public int cmd_id;
    public string TMA_Sig;
    public string Message;
    /// <summary>
    /// The message must begin with the signature, because its first _sig.Length characters are cut
    /// off before parsing, and a message shorter than the signature makes Remove throw.
    /// MyTcpClient.extract_cmd_and_id is given an empty indent and fills command, pending_cmd,
    /// cmd_id and user.
    /// </summary>
    public PacketFromCloud( string _sig, string _msg )
    {
      TMA_Sig = _sig;
      Message = _msg;
      string stripped = _msg.Remove( 0, _sig.Length );
      MyTcpClient.extract_cmd_and_id( "", stripped, out command, out pending_cmd,out cmd_id, out user );
    }

    /// <summary>
    /// Example: signature "S", user "u", a command named C, id 7 and message "M" give "S u C:7
    /// M".
    /// </summary>
    public string ToString()
    {
      string msg = TMA_Sig + " ";
      msg += user + " ";
      msg += command.ToString() + ":";
      msg += cmd_id.ToString();
      msg += "   " + Message;
      return msg;
    }
  }

  /// <summary>
  /// Owns one TcpClient together with the queues of packets read from it; the owning MyClient is
  /// linked through socketOwner.
  /// </summary>
  public class MySocket : IDisposable
  {
    //----------------------------------------------------
    public int _idx = NextSocketIdx++;
    /// <summary>
    /// Shared counter behind _idx: each new instance takes the current value and then advances it,
    /// so the first socket gets 0 and the next gets 1, and NamedPtr tells them apart in logs.
    /// </summary>
    static int NextSocketIdx;
    /// <summary>
    /// GetIncoming_Packets fills the cloud queue and the response queue, choosing between them from
    /// the Check_TMA_Msg flags; nothing in this class enqueues into this client queue.
    /// </summary>
    public MyQueue<PacketFromCloud> HTTP_MsgSig_FromClient_Q = new MyQueue<PacketFromCloud>();
    public MyQueue<PacketFromCloud> HTTP_MsgSig_FromCld_Q = new MyQueue<PacketFromCloud>();
    public MyQueue<PacketFromCloud> HTTP_MsgSig_Response_Q = new MyQueue<PacketFromCloud>();


    /// <summary>
    /// Joins the three queue counts with dashes in client, cloud, response order; for example
    /// "0-3-1" means no client packets, three cloud packets and one response.
    /// </summary>
    public string HTTPpacketCnts
    {
      get
      {
        string ret = "";
        ret += HTTP_MsgSig_FromClient_Q.Count.ToString() + "-";
        ret += HTTP_MsgSig_FromCld_Q.Count.ToString() + "-";
        ret += HTTP_MsgSig_Response_Q.Count.ToString();
        return ret ?? "";
      }
    }


    /// <summary>
    /// Turns a constructor exception into a logged null, so callers must check the result before
    /// using it.
    /// </summary>
    public static MySocket GetNewMySocket( TcpClient tcpClient )
    {
      MySocket ns = null;
      try
      {
        ns = new MySocket( tcpClient );
      }
      catch(Exception e )
      {
        Global.DumpException_no_Assert( e, "" );
        ns = null;
      }
      return ns;
    }

    //----------------------------------------------------
    public bool ListenersStarted;

    //----------------------------------------------------
    public int socketOwner_idx = 0;
    /// <summary>
    /// _isConnected treats a null owner as not connected and clears this link when the stream is
    /// gone; handleSocketClose uses it to close the owning client.
    /// </summary>
    public MyClient ___socketOwner = null;
    public TcpClient __tcp_client = null;


    //----------------------------------------------------
    public bool _readTimeout = false;
    public byte _msgDelimiter;
    public bool _autoTrim = false;
    public bool ___isDeleted = false;
    public bool _isFailed = false;
    public int _retryCnt = 0;

    //----------------------------------------------------
    public byte[] connectionHdr = null;
    public byte[] connectionBytes = null;
    public bool ReceivedDataTask_Started;
    private Timer timer;

    /// <summary>
    /// Fixed 8192-byte block. Its length is BufferSize, which caps each payload receive and the
    /// first payload allocation in GetIncoming_Packets.
    /// </summary>
    byte[] buffer = new byte[8192];
    public StringBuilder sb = new StringBuilder();


    /// <summary>
    /// Read timeout used only when dont_wait_forever is true. Because that constant is false, the
    /// reads in GetIncoming_Packets pass 0, which the socket takes to mean wait without limit.
    /// </summary>
    public static int TimeOut_millis = 4000;
    public static int kTimeout_Secs = 2;
    public static int times_here = 0;

    /// <summary>
    /// A socket built here has no owner, so _isConnected reports false until socketOwner is set.
    /// </summary>
    public MySocket(
      TcpClient tcpClient,
      [CallerMemberName] string m = "",
      [CallerFilePath] string s = "",
      [CallerLineNumber] int n = 0
      )
    {
      __tcp_client = tcpClient;
      _autoTrim = false;
      _isDeleted = false;
      _retryCnt = 0;
    }

    /// <summary>
    /// Constructor for a client-owned socket. It also moves the next ping time forward, and any
    /// exception is logged while the object is still returned.
    /// </summary>
    public MySocket(
      TcpClient tcp_client,
      MyClient theClient,
      [CallerMemberName] string m = "",
      [CallerFilePath] string s = "",
      [CallerLineNumber] int n = 0
      )
    {
      try
      {
        socketOwner = theClient;
        __tcp_client = tcp_client;
        _autoTrim = false;
        _isDeleted = false;
        _retryCnt = 0;
        xCloud.UpdateNextPingTime();
      }
      catch(Exception e )
      {
        Global.DumpException( e, "" );
      }
    }

    public MyClient socketOwner
    {
      get { return ___socketOwner; }
      set { ___socketOwner = value; }
    }

    /// <summary>
    /// Null once CloseSocket has dropped the client, which every later null check in this class
    /// depends on.
    /// </summary>
    public Socket __tcp_socket
    {
      get
      {
        if (__tcp_client == null)
        {
          return null;
        }
        return __tcp_client.Client;
      }
    }


    public NetworkStream netStream
    {
      get
      {
        // A closed socket has no stream: under Mono a TcpClient closed while another thread
        // reads from it stays Connected, and GetStream throws ObjectDisposedException; the
        // receive path closes the client before its caller marks the socket closed (_isDeleted).
        if (
          (__tcp_client != null) &&
          (__tcp_client.Connected == true) &&
          (_isDeleted == false)
          )
        {
          //----------------------
          try { return __tcp_client?.GetStream(); }
          catch (ObjectDisposedException) { }
        }
        return null;
      }
    }



    /// <summary>
    /// Decodes the whole 8192-byte buffer with xCloud.myEncoding, including bytes that were never
    /// filled.
    /// </summary>
    public string _bufferString { get { return xCloud.myEncoding.GetString( buffer ); } }


    //----------------------------------------------------
    public bool hasDataAvailable { get { return ((netStream != null) && netStream.DataAvailable); } }


    //----------------------------------------------------
    public bool _isDeleted
    {
      get { return ___isDeleted; }
      set { ___isDeleted = value; }
    }


    /// <summary>
    /// Runs the checks in a fixed order and returns false at the first one that fails, logging it
    /// together with the caller's member, file and line. The _readTimeout and _isDeleted flags are
    /// looked at last, so a socket that is already closed usually fails earlier on the client or
    /// stream checks.
    /// </summary>
    public bool _isConnected(
      [CallerMemberName] string m = "",
      [CallerFilePath] string s = "",
      [CallerLineNumber] int n = 0
      )
    {
      bool log_errors = true;

      if( this.__tcp_client == null )
      {
        if( log_errors ) MyDebug.DPrint( Global.sprintf( "{0} this.__tcp_client == null", this.NamedPtr ), false, m, s, n );
        return false;
      }

      if( this.__tcp_client.Client == null )
      {
        if( log_errors ) MyDebug.DPrint( Global.sprintf( "{0} this.__tcp_client.Client is null", this.NamedPtr ), false, m, s, n );
        return false;
      }

      if( this.__tcp_client.Connected == false )
      {
        if( log_errors ) MyDebug.DPrint( Global.sprintf( "{0} !__tcp_client.Connected", this.NamedPtr ), false, m, s, n );
        return false;
      }

      if( this.__tcp_socket == null )
      {
        if( log_errors ) MyDebug.DPrint( Global.sprintf( "{0} this.__tcp_socket == null", this.NamedPtr ), false, m, s, n );
        return false;
      }

      if( this.socketOwner == null )
      {
        if( log_errors ) MyDebug.DPrint( Global.sprintf( "{0} this.socketOwner == null", this.NamedPtr ), false, m, s, n );
        return false;
      }

      // Clearing the owner here means that every later call on this socket also fails the owner
      // check, and hasValidClient on it reports false.
      if( this.netStream == null )
      {
        this.socketOwner = null;
        if( log_errors ) MyDebug.DPrint( Global.sprintf( "{0} this.netStream == null", this.NamedPtr ), false, m, s, n );
        return false;
      }

      if( this._readTimeout == true )
      {
        if( log_errors ) MyDebug.DPrint( Global.sprintf( "{0} this._readTimeout", this.NamedPtr ), false, m, s, n );
        return false;
      }

      if( this._isDeleted == true )
      {
        if( log_errors ) MyDebug.DPrint( Global.sprintf( "{0} this._isDeleted", this.NamedPtr ), false, m, s, n );
        return false;
      }
      return true;
    }


    //----------------------------------------------------
    public int bytesAvailable { get { return (__tcp_socket != null ? __tcp_socket.Available : 0); } }
    private int BufferSize { get { return buffer.Length; } }
    public string NamedPtr { get => Global.AddLeading_Hex( "Skt", _idx ); }


    public String ToString()
    {
      // The suffix appears only when a client exists and is not connected; a null client gives the
      // bare name.
      return NamedPtr + ((__tcp_client != null) && (__tcp_client.Connected == false) ? "-DISCONNECTED" : "");
    }


    /// <summary>
    /// Despite the name, sends synchronously with Socket.Send under a 15-second send timeout. It
    /// returns true only when the socket passed _isConnected and the send finished without a short
    /// count. On an exception it closes the socket and returns false.
    /// </summary>
    public bool myWriteAsync(
      string indent,
      byte[] send_this,
      bool needTimeout )
    {
      bool ret = false;

      //=================================
      if( !_isConnected() ) return ret;

      try
      {
        if( APP.Debug_HTTP_Verbose ) MyDebug.DPrint( Global.sprintf( "{0}{1} this.netStream.WriteAsync {2} bytes  needTimeout: {3}",
           indent, NamedPtr, send_this.Length, needTimeout ) );

        //========================================================
        long send_start_time = APP.getFreeRunClkCurrent();
        // Sending counts as activity, so the next ping time is moved forward before the bytes go
        // out.
        xCloud.UpdateNextPingTime();

        //========================================================
        bool sent_ok = true;
        if( __tcp_client.Client != null )
        {
          __tcp_client.Client.SendTimeout = 15 * 1000; //15 seconds;
          int send_len = __tcp_client.Client.Send( send_this, 0, send_this.Length, SocketFlags.None, out SocketError errorCode );

          // A short send counts as a failure: the missing bytes are not retried and the error code
          // is only logged.
          if( send_len != send_this.Length )
          {
            MyDebug.DPrint( Global.sprintf( "{0}Error ========= Sent: {1} bytes    with error: {2} ", indent, send_len, errorCode ) );
            sent_ok = false;
          }
        }

        //============================================
        ret = sent_ok;
        if( APP.Debug_HTTP_Verbose ) MyDebug.DPrint( Global.sprintf( "{0}{1} leaving ============ ", indent, ToString() ) );
        // TaskPauseIndent is decremented on the success path here and on the exception path below.
        MyDebug.TaskPauseIndent--;
      }
      catch(Exception e )
      {
        MyDebug.DPrint( Global.sprintf( "{0}{1}  Failed to send: ", indent, ToString() ) );
        // Forced closes, as judged by xCloud.Exp_ForcedClosed, skip the exception dump, but the
        // socket is closed either way.
        if( !xCloud.Exp_ForcedClosed( e.HResult ) )
        {
          Global.DumpException_no_Assert( e, "" );
        }

        CloseSocket( indent, 1 );
        MyDebug.TaskPauseIndent--;
        ret = false;
      }
      return ret;
    }


    /// <summary>
    /// Makes one blocking receive with the given timeout, where 0 means no limit, and returns the
    /// byte count. Peer shutdown and dropped sockets return 0 with closed set. A timeout exception
    /// that arrives after at least timeout_ms returns 0 with timed_out set. A missing socket
    /// returns 0 with neither flag set.
    /// </summary>
    public static int myReceive(
      string indent,
      TcpClient theTcpClient,
      int bytes,
      byte[] byte_ary,
      int offset,
      int timeout_ms,
      out bool timed_out,
      out bool closed )
    {
      bool verbose = false;
      //=================================
      int ret = 0;
      timed_out = false;
      closed = false;

      Socket tcp_socket = theTcpClient.Client;
      if( tcp_socket == null )
      {
        closed = false;
        return 0;
      }

      long start_time_millis = MyClk.CurrentRunTime_millis();
      try
      {
        long start_clk_start = MyClk.CurrentRunTime_millis();
        tcp_socket.ReceiveTimeout = timeout_ms;

        if( verbose ) MyDebug.DPrint( Global.sprintf(
            "{0}>>>> Receive {1} bytes    timeout: {2}", indent, bytes, timeout_ms ) );
        // A positive count fills byte_ary from offset with at most that many bytes; otherwise the
        // read goes into the whole array from index 0 and offset is ignored.
        if( bytes > 0 )
        {
          //========================================================
          ret = tcp_socket.Receive( byte_ary, offset, bytes, SocketFlags.None );
        }
        else
        {
          //========================================================
          ret = tcp_socket.Receive( byte_ary );
        }

        // A zero-byte receive is how an orderly shutdown by the peer shows up, so the client is
        // closed here and the checks below then report closed.
        if( ret == 0 )
        {
          //===================================================
          MyDebug.DPrint( $"{indent}We're disconnected, shut down our end." );
          const bool reuseSocket = false;
          MyDebug.DPrint( $"{indent} Closing socket" );
          theTcpClient.Client?.Close();
          theTcpClient.Close();
          theTcpClient.Client?.Disconnect( reuseSocket: reuseSocket );

          ret = 0;
          timed_out = false;
          byte_ary = null;
        }

        // The socket is read again after the possible close, so a vanished or disconnected client
        // is reported as closed even when this call returned data.
        tcp_socket = theTcpClient.Client;
        if( tcp_socket == null )
        {
          MyDebug.DPrint( $"{indent} No Client" );
          ret = 0;
          timed_out = false;
          closed = true;
          byte_ary = null;
        }
        else if( !tcp_socket.Connected || !theTcpClient.Connected )
        {
          MyDebug.DPrint( $"{indent}Disconnected " );
          ret = 0;
          timed_out = false;
          closed = true;
          byte_ary = null;
        }
        else
        {
          if( verbose ) MyDebug.DPrint( $"{indent}Received {ret} bytes  in {MyClk.CurrentRunTime_millis() - start_time_millis} ms" );
        }
      }
      catch(SocketException e )
      {
        // All four conditions are needed for a timeout: a nonzero timeout, elapsed time of at
        // least that timeout, error code 10060 and that HResult. With a timeout of 0, the same
        // exception falls through to the closed branch.
        if( ((timeout_ms != 0) && (MyClk.CurrentRunTime_millis() - start_time_millis >= timeout_ms)) &&
          (e.ErrorCode == 10060 && e.HResult == -2147467259) ) // WSAETIMEDOUT
        {
          MyDebug.DPrint( $"{indent} Timed out: got expected SocketException" );
          timed_out = true;
        }
        else if( e.HResult == -2147467259 ||
           e.ErrorCode == 10053 //WSAECONNABORTED
          )
        {
          // This branch only reports closed and leaves the client open; the callers' CloseSocket
          // or handleSocketClose tears it down. Only the last branch closes the client itself.
          if( verbose ) MyDebug.DPrint( $"{indent} We are closing this client: " );
          timed_out = false;
          closed = true;
        }
        else
        {
          if( verbose ) MyDebug.DPrint( $"{indent} Unexpected Exception: {e.Message}" );
          if( verbose ) MyDebug.DPrint( $"{indent} Shut down connection: {e.Message}" );
          MyDebug.DPrint( $"{indent} Closing socket" );
          theTcpClient.Close();
          theTcpClient.Client?.Close();
          const bool reuseSocket = false;
          theTcpClient.Client?.Disconnect( reuseSocket: reuseSocket );
          closed = true;
          timed_out = false;
        }
        // Every exception path returns 0 bytes.
        byte_ary = null;
        ret = 0;
      }
      return ret;
    }

    /// <summary>
    /// Read the header: xCloud.kHeaderSize bytes from the client.
    /// The header holds the byte count of the payload that follows.
    /// </summary>
    public string myRead_Header(
      string indent,
      out byte[] header_bytes,
      out bool timed_out,
      int timeout_ms = 0 )
    {
      if( APP.Debug_HTTP_Verbose ) MyDebug.DPrint( Global.sprintf(
         "{0} here {1} kHeaderSize ============= Enter ====== timeout_ms: {2}",
          indent, xCloud.kHeaderSize, timeout_ms ) );

      header_bytes = new byte[xCloud.kHeaderSize];
      timed_out = false;
      string rnLog = null;

      //=================================
      try
      {
        //========================================================
        _readTimeout = false;

        int bytes_read = 0;
        bool closed = false;
        // Asks myReceive only for the bytes still missing, at the current offset, so a header
        // split across segments is joined. For an 8-byte header that arrives as 3 bytes and then
        // 5, the second call asks for 5 bytes at offset 3.
        do
        {
          int got = myReceive( indent, __tcp_client, xCloud.kHeaderSize - bytes_read, header_bytes, bytes_read, timeout_ms,
                  out timed_out, out closed );
          if( got <= 0 || timed_out || closed ) break;
          bytes_read += got;
        } while( bytes_read < xCloud.kHeaderSize );

        // A short header comes back null. If some bytes did arrive, timed_out is cleared, so the
        // caller treats a partial header as a lost connection instead of waiting again.
        if( bytes_read < xCloud.kHeaderSize )
        {
          if( bytes_read > 0 ) timed_out = false;
          header_bytes = null;
        }

        // CloseSocket runs first, so the CloseSocket inside handleSocketClose returns at once
        // because _isDeleted is already set; the owner is still closed.
        if( closed )
        {
          //===================================================
          string close = MyDebug.DPrint( Global.sprintf( "{0}{1}  connection was closed likely by us: ", indent, this.ToString() ) );
          CloseSocket( indent );
          handleSocketClose( indent, close );
        }

        return rnLog;
      }
      catch(Exception e )
      {
        // Only forced closes close the owner and socket here; other exceptions are logged, and in
        // both cases a null header is returned.
        if( xCloud.Exp_ForcedClosed( e.HResult ) == true )
        {
          string close = MyDebug.DPrint( Global.sprintf( "{0}{1}  connection was closed: ", indent, this.ToString() ) );
          handleSocketClose( indent, close );
        }
        else
        {
          MyDebug.DPrint( Global.sprintf( "{0}{1}  Exception: Failed to read: ", indent, this.ToString() ) );
          Global.DumpException_no_Assert( e, "" );
        }
        MyDebug.TaskPauseIndent--;
        header_bytes = null;
      }
      return rnLog;
    }

    /// <summary>
    /// Closes the owning client first and then this socket; msg is only logged in verbose mode.
    /// </summary>
    public void handleSocketClose( string indent, string msg )
    {
      if( socketOwner != null )
      {
        socketOwner.CloseClient( indent );
      }
      CloseSocket( indent );

      if( APP.Debug_HTTP_Verbose ) MyDebug.DPrint( Global.sprintf( "{0} Return null:  {1}", indent, msg ) );
    }

    public void socket_receiveCompleted_Completed( object sender, SocketAsyncEventArgs e )
    {
      MyDebug.DPrint( Global.sprintf( "==========================================  here: " ) );
      MyDebug.DoAssert( false, "this isn't used" );
    }

    /// <summary>
    /// Looks at the owner's current socket, which may be a different MySocket from this one, and is
    /// true only when the owner exists and that socket passes _isConnected.
    /// </summary>
    public bool hasValidClient
    {
      get
      {
        bool log_errors = true;

        /////////////////////////////////////////
        MySocket curSock = this.socketOwner?._my_socket;
        if( ((this.socketOwner != null) && (curSock != null)) && curSock._isConnected() ) return true;

        if( this.socketOwner == null )
        {
          if( log_errors ) MyDebug.DPrint( Global.sprintf( "{0} this.socketOwner == null", this.NamedPtr ) );
        }
        if( curSock == null )
        {
          if( log_errors ) MyDebug.DPrint( Global.sprintf( "{0} curSock == null", this.NamedPtr ) );
        }
        return false;
      }
    }

    /// <summary>
    /// Runs its teardown once, because _isDeleted is set before anything is closed and later calls
    /// return at the top. The client reference is cleared, so __tcp_socket and netStream read null
    /// from then on. Exceptions during teardown go to APP.removeWarning and are not rethrown.
    /// </summary>
    public void CloseSocket( string indent, int millis = 0 )
    {
      try
      {
        //-------------------------------------------------------
        if( _isDeleted ) return;
        MyDebug.DPrint_whereFrom( Global.sprintf( "{0}{1}  *** Closing *** ", indent, this.NamedPtr ) );

        _isDeleted = true;
        if( __tcp_socket != null )
        {
          __tcp_socket?.Shutdown( SocketShutdown.Both );
          netStream?.Close();
          netStream?.Dispose();
          __tcp_socket?.Close();
          __tcp_socket?.Dispose();
          __tcp_client?.Close();
          __tcp_client = null;
        }
      }
      catch( Exception e )
      {
        // Not very worried about this. Lets eat it up here.
        APP.removeWarning( e );
      }

      // cleanup the timer
      timer?.Dispose();
      timer = null;
      MyDebug.DPrint( Global.sprintf( "{0}{1}   Closed: ********************************************************************************** ",
        indent, NamedPtr ) );
    }


    /// <summary>
    /// Set on the first entry into GetIncoming_Packets and never reset, so a second listener on the
    /// same instance trips the assert.
    /// </summary>
    private bool EnterOnce;

    /// <summary>
    /// Runs until the connection ends: wait for a header, read the payload it announces, queue the
    /// decoded message, then wait for the next header. Every exit goes through a failed
    /// _isConnected check or through handleSocketClose.
    /// </summary>
    public void GetIncoming_Packets(string indent)
    {
      MyDebug.DoAssert( !EnterOnce, "Only do this one so we only have one 'listener' on each mySocket instance" );
      EnterOnce = true;
      while(true)
      {
        try
        {
          while(true)//rcv loop
          {
            if( !_isConnected() )
            {
              MyDebug.DPrint(Global.sprintf("{0} no longer connected to  ip: {1}    {2}",
                indent, socketOwner?.ipAddr_port, socketOwner?.server_type ));
              return;
            }
            if( APP.Debug_HTTP_Verbose) MyDebug.DPrint(Global.sprintf("{0} Wait for packet (header) ***********  From ip: {1}    {2}",
              indent, socketOwner?.ipAddr_port, socketOwner?.server_type ));
            string rnLogg = "";
            // A header placed in connectionHdr before the loop starts is used once instead of
            // reading one, then cleared so that the next pass reads from the socket.
            byte[] header_bytes = connectionHdr;
            connectionHdr = null;
            const bool dont_wait_forever = false;
            if( !APP.isValid( header_bytes ))
            {
              // Dont time out while, just sleeping waiting for packets, wait until we HAVE something.
              rnLogg = myRead_Header( indent, out header_bytes, out bool timed_out, timeout_ms: dont_wait_forever ? TimeOut_millis : 0);
              // A timeout is only possible with a nonzero timeout; it starts a fresh wait for a
              // header and is not treated as a disconnect.
              if(timed_out)
              {
                if( APP.Debug_HTTP_Verbose) MyDebug.DPrint(Global.sprintf("{0} timed out, wait for another", indent));
                continue;   // "rcv"  loop while (true)
              }

              if( !APP.isValid( header_bytes ))
              {
                handleSocketClose(indent, "Disconnected, No bytes read");
                return;
              }
            }
            MyDebug.DoAssert( APP.isValid( header_bytes ), "byte_ary must be valid here" );
            int total_packet_bytes = xCloud.getCountFromHeader( header_bytes );

            // A zero or negative count cannot describe a packet, so the connection is dropped
            // rather than left in a state where the next bytes are out of step.
            if(total_packet_bytes <= 0)
            {
              if( APP.Debug_HTTP_Verbose) MyDebug.DPrint_Output(Global.sprintf("{0} Invalid header, disconnect: header_str {1}", indent, rnLogg ));
              handleSocketClose(indent, "Invalid header, count is zero or negative");
              return;
            }

            // Grow the packet buffer as bytes actually arrive rather than trusting the header count up front.
            byte[] rawData = new byte[Math.Min(total_packet_bytes, BufferSize)];
            int total_bytes_rcvd = 0;
            while(true) // remainder of packet loop
            {
              if(!this._isConnected())
              {
                MyDebug.DPrint(Global.sprintf("{0} no longer connected to  ip: {1}    {2}",
                  indent, socketOwner?.ipAddr_port, socketOwner?.server_type ));
                return;
              }

              if( APP.Debug_HTTP_Verbose) MyDebug.DPrint(Global.sprintf("{0} MySocket.myReceive {1} ", indent, total_packet_bytes));
              // Worked example with a header count of 20000: the buffer starts at 8192 bytes.
              // After 8192 bytes arrive it grows to 16384, which is the doubled size capped at
              // 8192 + 11808 = 20000. After the next 8192 bytes the last chunk is 3616, and the
              // buffer grows to min(32768, 20000) = 20000. The cap keeps the buffer length at or
              // below the header count.
              int chunk = Math.Min(total_packet_bytes, BufferSize);
              int needed = total_bytes_rcvd + chunk;
              if( needed > rawData.Length )
              {
                long grown = Math.Max((long)rawData.Length * 2, needed);
                Array.Resize(ref rawData, (int)Math.Min(grown, (long)total_bytes_rcvd + total_packet_bytes));
              }
              int bytes_rec = myReceive( indent, __tcp_client, chunk, rawData, total_bytes_rcvd, dont_wait_forever ? TimeOut_millis : 0,
                out bool timed_out, out bool closed );
              if( closed )
              {
                string close = MyDebug.DPrint(Global.sprintf("{0}{1}  connection was closed likely by us: ", indent, ToString() ));
                CloseSocket(indent);
                handleSocketClose(indent, close );
                return;
              }

              // Zero bytes without closed, or a timeout, also ends the connection; no partial
              // packet is kept.
              if( bytes_rec == 0 || timed_out)
              {
                handleSocketClose(indent, "No bytes read");
                return;
              }

              total_packet_bytes -= bytes_rec;
              total_bytes_rcvd += bytes_rec;
              // At this point total_bytes_rcvd equals the header count and, by the resizing above,
              // so does rawData.Length, so decompress sees exactly the payload.
              if( total_packet_bytes <= 0 ) //packet received
              {
                string packet_txt = xCloud.myEncoding.GetString(xCloud.decompress(rawData) );

                // The signature decides the queue. Each break leaves the packet loop and returns
                // to the receive loop for the next header.
                if(xCloud.Check_TMA_Msg(indent, packet_txt,
                  out bool isEnrol_Tier2, out bool isFromMe,
                  out bool isFromCloud, out bool isResponse, out string packet_msgType ))
                {
                  //////////////////////////////ACTION/////////////////////////////////
                  if(isFromCloud)
                  {
                    HTTP_MsgSig_FromCld_Q.Enqueue( new PacketFromCloud( packet_msgType, packet_txt ) );
                    break;// wait for the next packet
                  }

                  if(isResponse)
                  {
                    HTTP_MsgSig_Response_Q.Enqueue( new PacketFromCloud( packet_msgType, packet_txt ) );
                    break;// wait for the next packet
                  }

                  MyDebug.DPrint_Output(  Global.sprintf( "{0}assert:  {1}", indent, packet_txt ) );
                  MyDebug.DoAssert( false, "must have valid MsgSig here, got: " + packet_msgType );
                  break;// wait for the next packet
                }
                else
                {
                  // An unrecognised signature is only logged and asserted; the message is not
                  // queued.
                  MyDebug.DPrint_Output(  Global.sprintf( "{0} Invalid signature, MUST handle every signature, Got '{1}'",
                    indent, packet_txt ) );

                  MyDebug.DoAssert(false, "MUST handle all TMASig's here, got, " +
                    packet_txt.Remove( Math.Min(30, packet_txt.Length-1)));
                }
              }
              else
              {
                // packet incomplete,
                // read the rest of the packet in next iteration of packet loop
              }
            }// while(true) packet loop
          }//rcv loop
        }
        catch(Exception e)
        {
          // Any exception from the loops ends here: it is logged and the socket closed, and the
          // outer loop then re-enters the receive loop, whose first _isConnected check returns.
          MyDebug.DPrint_Output(Global.sprintf("{0}{1}  Failed to send, likely already disconnected: HResult: 0x{2:x8}", indent, NamedPtr, e.HResult));
          if( !xCloud.Exp_ForcedClosed( e.HResult ) )
          {
            Global.DumpException_no_Assert( e, "" );
          }
          CloseSocket( indent );
        }
      }
    }

    /// <summary>
    /// Disposing only closes the socket; a second Dispose or an earlier close makes this return at
    /// once through _isDeleted.
    /// </summary>
    public void Dispose()
    {
      CloseSocket( "disposed: " );
    }
  };
}
