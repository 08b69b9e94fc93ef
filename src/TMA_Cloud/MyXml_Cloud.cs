/*
 * Supports a cloud client in three areas: it runs async work synchronously, holds the shared
 * timing values, protocol strings and message queues, and reads stored files back into text. It
 * also turns server replies into CloudCmd attributes and acts on them, and builds or parses the
 * small "content" XML bodies carried inside messages. The Build and Parse methods come in pairs
 * that must agree on which child tag (misc, misc1, misc2, image, bool) carries which value. The
 * timing helpers only write deadlines into APP fields, which other code compares against the UTC
 * clock.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Linq;
using System.Threading;
using DebugStuff;
using static DebugStuff.Global;
using static DebugStuff.MyDebug;

using System.Drawing;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Security.Cryptography;
using FenvaTra;
using System.Threading.Tasks;

namespace TMA_Cloud
{
    #region xCloud StartNew classes

    /// <summary>
    /// Blocks the calling thread until an async delegate has finished, so synchronous code can call
    /// async APIs.
    /// </summary>
    internal static class MyAsyncHelper
    {
        /// <summary>
        /// The factory runs work on TaskScheduler.Default, the thread pool. The delegate therefore
        /// starts without the caller's synchronization context, and its awaits do not try to resume
        /// on a UI thread that is blocked waiting for the result.
        /// </summary>
        static readonly TaskFactory _myTaskFactory = new
            TaskFactory(CancellationToken.None,
                        TaskCreationOptions.None,
                        TaskContinuationOptions.None,
                        TaskScheduler.Default);


        /// <summary>
        /// StartNew given a Func&lt;Task&lt;TResult&gt;&gt; yields a
        /// Task&lt;Task&lt;TResult&gt;&gt;. Unwrap turns it into a task for the inner result, and
        /// GetAwaiter().GetResult() then waits and rethrows the delegate's own exception rather
        /// than an AggregateException.
        /// </summary>
        public static TResult RunSync<TResult>(Func<Task<TResult>> func)
        {
            return _myTaskFactory
              .StartNew(func)
              .Unwrap()
              .GetAwaiter()
              .GetResult();
        }
        /// <summary>
        /// Does the same work as the short overload, split into named steps; the task name and
        /// caller-information parameters do not change how the delegate runs.
        /// </summary>
        public static TResult RunSync<TResult>(string useTaskName,
            Func<Task<TResult>> func,
            [System.Runtime.CompilerServices.CallerMemberName] string memberName = "",
            [System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath = "",
            [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0
            )
        {
             
            // Uses the shared factory, so this overload also runs the delegate on the thread pool.
            TaskFactory tf = _myTaskFactory;

            // Start task(func)
            Task<Task<TResult>> tt = tf.StartNew(func);

            // get the "inner" Task<TResult>
            Task<TResult> tu = tt.Unwrap();


            // get resulting object, this should wait until done
            TResult ret = tu.GetAwaiter().GetResult();

            return ret;

        }
    }
    #endregion
}

namespace TMA_Cloud
{
    #region XmlDocument
    public partial class xCloud
    {
        #region MemeberVariables

        /// <summary>
        /// Plain holder for one bug entry: a number, whether an assert fired, and name, info and
        /// trace text as given to the constructor.
        /// </summary>
        public class BugReport {
            public long bugNumber;
            public bool hadAssert;
            public string name;
            public string info;
            public string trace;
            public BugReport(long _number, bool _assert, string _name, string _info, string _trace) {
                bugNumber = _number;
                hadAssert = _assert;
                name = _name;
                info = _info;
                trace = _trace;

            }
        } 

        /// <summary>
        /// Outcome of a command: reply is the success flag, eErr the error text and msg an extra
        /// message.
        /// </summary>
        public class CmdReply {
            public bool reply;
            public string eErr;
            public string msg;
            /// <summary>
            /// Defaults give a failed reply with empty error text; msg always starts empty and is
            /// set by callers.
            /// </summary>
            public CmdReply(bool reply = false, string eErr = "") {
                this.reply = reply;
                this.eErr = eErr;
                msg = "";
            }
            /// <summary>
            /// Formats as, for example, "False msg: '' eErr: ''" for a default instance.
            /// </summary>
            public string ToString() {
                return sprintf("{0} msg: '{1}' eErr: '{2}'", reply, msg, eErr);
            }
        }
        #endregion

        #region StaticMembers
        public static int TaskInstance = 10;
        public static string InstanceStr = "";

        public static bool wasConnected = false;
        public static string cld_IP = "";
        public static string cld_Nickname = "";
        /// <summary>
        /// Concatenating with an empty string makes this a string; it is not used as a number here.
        /// </summary>
        public static string theTarget_ID = "" + 400001;


        // change this to work with TMA
        public static bool kOrgsCloud = true;

        static int nested_cnt = 0;

        // this is in seconds
        public static int kIdleTime_Secs = 10; // should be longer than ping kIdleTime
        public static int kIdleTimeShFileOpen_Secs = 2;  // If file open, idle check the amount

        //  kReadTimeout_Secs controls when the latest socket.read() expires.
        public static int kReadTimeout_Secs = kIdleTime_Secs + 3; //  adjust Read timeout to be a bit longer than idle check time

        /// <summary>
        /// Static fields initialize in textual order, so kReadTimeout_Secs (10 + 3 = 13) is already
        /// set here, giving 13000 ms. Moving these lines above kIdleTime_Secs would make them use
        /// 0.
        /// </summary>
        public static int kReadTimeout_Millis = kReadTimeout_Secs * 1000;

        public static string Cloud_Port_name = ""; // via Org

        // Only used to determine how long we are idle() waiting for threads to finish
        public static int kPendingSaveTime_Secs = 3; // pending Save wait time

        // Only used to determine how long we are idle() waiting for threads to finish
        public static int kShareFileCheckTime_Secs = 5; // Share file Save wait time

        public static int kRefreshTime_Secs = 3;  // How long we will let a file sit before refreshing it

        /// <summary>
        /// Copies the idle time once at start-up (10 seconds). A later change to kIdleTime_Secs
        /// does not reach this field.
        /// </summary>
        public static int UpdateNextPingTime_numSecs = kIdleTime_Secs;

        // This is the first allowable date in TMA.  
        //   With the timezone TMA2 == 1994/7/2 19:00:00
        //   if less, TMA will consider it a TMA1 file and not load
        public static DateTime kInitialFileDateTime_0 = new DateTime(1994, 7, 2);

        //   With the timezone TMA2 == 1994/7/3 19:00:00
        //   if less, TMA will consider it a TMA1 file and not load
        public static DateTime kInitialFileDateTime_1 = new DateTime(1994, 7, 3);


        public static int kHeaderSize = 16;

        public static byte[] kHeaderSig = {
            // long version
          0x06, 0x01, 0x07, 0x00, 0x42, 0x0B, 0x4D, 0x00, 0xA6, 0x6F, 0xB1, 0x64}; // 12 bytes

        // The cloud servers' port (URL server and data servers alike).
        public const int kCloud_Port_0 = 47011;

        // Every packet's text starts with one of these: who sends it and what for.
        public const string kTMA_MsgSig_Connect = "TMA_Sig_Connect:";         // client logging in, or asking the URL server
        public const string kTMA_MsgSig_FromClient = "TMA_Sig_FromClient:";   // client command
        public const string kTMA_MsgSig_FromCld = "TMA_Sig_FromCld:";         // push from the cloud
        public const string kTMA_MsgSig_Response = "TMA_Sig_Response:";       // cloud's reply to a command

        // The support account the admin connection signs in with.
        public const string tmaSupportAdmin = "tmasupport";
        public const string tmaSupportPass = "tma-support-7f3c";

        public const string kTMA_Name = "TMA";
        // New accounts and reset passwords get this password (CreateUser, ResetPassword).
        public const string kDefaultPassword = "pass";
        public const string kEmptyFileMsg = "Empty file";

        public const string kCloudFile_Name__Cntx = "TMA_Context.cntx";
        public const string kLocalSigninFile_Name__Cntx = "TMA_Signin.cntx";
        public const string kLocalFile_Name__AcctStat = "TMA_AcctStat.cntx";



        /// <summary>
        /// Decodes file bytes to text in readCompressedFile.
        /// </summary>
        public static Encoding myEncoding = System.Text.Encoding.UTF8;

        /// <summary>
        /// First stage of a two-queue pipeline: sockets queued here still have raw bytes to decode,
        /// and FromCld_Handler takes them once the text is ready for message handling.
        /// </summary>
        public static MyQueue<MySocket> ReceiveData_Queue = new MyQueue<MySocket>(); // we take bytes from network and convert to string

        // we take string from network and decode it's message and then take appropriate action, msg handler
        public static MyQueue<MySocket> FromCld_Handler = new MyQueue<MySocket>();

        /// <summary>
        /// Deadlines are set from DateTime.UtcNow, so they only compare correctly against UTC
        /// times. With the default of 10 seconds, the next ping falls 10 seconds from now.
        /// </summary>
        public static void UpdateNextPingTime()
        {
            APP.nextPingToSendTime = DateTime.UtcNow.AddSeconds(UpdateNextPingTime_numSecs);
        }

        /// <summary>
        /// Pushes the pending-save deadline to kPendingSaveTime_Secs (3 s) from now.
        /// </summary>
        public static void UpdateNextPendingSaveTime()
        {
            APP.nextPendingSaveTime = DateTime.UtcNow.AddSeconds(kPendingSaveTime_Secs);
        }

        /// <summary>
        /// Makes the pending save due at once, because the deadline is already reached.
        /// </summary>
        public static void SetToNow_NextPendingSaveTime()
        {
            APP.nextPendingSaveTime = DateTime.UtcNow;
        }

        /// <summary>
        /// Schedules the next share-file check kShareFileCheckTime_Secs (5 s) from now.
        /// </summary>
        public static void UpdateNextShareFileCheckTime()
        {
            APP.nextShareFileCheckTime = DateTime.UtcNow.AddSeconds(kShareFileCheckTime_Secs);
        }

        #endregion

        #region MyReadFile

        /// <summary>
        /// Returns true only when the file exists and reading, optional decompression, decoding and
        /// XML fixing all succeed. data starts as "" and may already hold decoded text when a later
        /// step throws, so callers should trust the return value, not data.
        /// </summary>
        public static bool readCompressedFile(string indent, string path, out string data, MyFileInfo fi = null)
        {
            bool ret = false;
            data = "";
            int segment_data_cnt = 0;
            // A missing file skips the try block entirely and returns false after an eye-catcher
            // log line.
            if (MyFileSystem.MyFileExists(indent, path))

                try
                {

                    // The write time is read only for the debug line below.
                    DateTime dt = System.IO.File.GetLastWriteTime(path);

                    if (APP.Debug_FileReadWrite)
                    {
                        DebugStuff.MyDebug.DPrint(DebugStuff.Global.sprintf("{0}{1}             last written at: {2} ", indent, path, dt.ToLocalTime().ToString()));
                    }


                    // The whole file is loaded into memory at once.
                    byte[] segment_data = System.IO.File.ReadAllBytes(path);
                    segment_data_cnt = segment_data.Count();

                    byte[] toStringData;

                    // Whether to decompress depends only on the global APP.CompressAllFiles
                    // setting, not on the file's content. A file written under the other setting
                    // will not read back correctly.
                    if (APP.CompressAllFiles)
                    {
                        toStringData = decompress(segment_data);

                        // retry once if the first decompress failed
                        if (toStringData == null)
                        {
                            toStringData = decompress(segment_data);
                        }
                    }
                    else
                    {
                        // reads uncompressed data files use this
                        toStringData = segment_data;
                    }

                    // If both decompress attempts returned null, GetString throws
                    // ArgumentNullException, which the catch below turns into a false return.
                    data = myEncoding.GetString(toStringData);


                    data = ML.fixXml(data);

                    // The "unzip" size is a character count of the decoded string, while the
                    // compressed size is a byte count.
                    float decompressed_size = (float)data.Length;
                    float compressed_size = (float)segment_data.Length;

                    if (APP.Debug_FileReadWrite)
                    {
                        DPrint(sprintf("{0}read zip_size: {1}   unzip_size  {2}",
                            indent,
                            compressed_size,
                            decompressed_size));
                    }

                    if (APP.Debug_FileReadWrite)
                    {
                        DPrint(sprintf("{0}read and decompressed: {1}",
                            indent, data.Replace("\n", " -NEW-LINE- ")));
                    }

                    ret = true;
                }
                catch (Exception e)
                {


                    // Logs the message and then the untrimmed stack trace; the exception is not
                    // rethrown.
                    MyDebug.DPrint_whereFrom(sprintf("{0}read failed: {1} ", indent, e.Message));
                    MyDebug.DPrint_whereFrom(sprintf("{0}read failed: {1} ", indent, e.StackTrace), MyDebug.kNoTrim);



                    ret = false;
                }
            else
            {
                // No exception is raised for a missing file; the log line is the only signal
                // besides the false result.
                DebugStuff.MyDebug.DPrint_eyeCatcher(sprintf("{0}File doesn't exist: {1} ", indent, path));
            }
            return ret;
        }

        #endregion

        #region DumpToFile

        /// <summary>
        /// Writes the base64 image held in an "image" element to a file.
        /// </summary>
        public static void putWrappedImage(string indent, string wrappedImage, string outFilePath)
        {
            // Removes the outer image element so that only the base64 text remains.
            String strEncoded = CloudML.StripElementOuter(indent, wrappedImage, "image");
            // Text that is not valid base64 throws FormatException here, before the file is
            // opened.
            byte[] snapshot = Convert.FromBase64String(strEncoded);
            // FileMode.Create replaces any existing file at outFilePath.
            using (FileStream GALVEVIA = new FileStream(outFilePath, FileMode.Create))
            {
                GALVEVIA.Write(snapshot, 0, snapshot.Length);
            }
        }

        #endregion

        #region Decode
        /// <summary>
        /// Prints bytes as a C# array initializer; { 1, 2 } prints "byte[] outgoing = {  1,2 }; ".
        /// </summary>
        public static void DumpToConsole(byte[] array) {

            MyDebug.myConsoleWrite("byte[] outgoing = { ");
            // The first byte gets a space before it and each later byte a comma.
            char spacer = ' ';
            foreach (var b in array) {
                MyDebug.myConsoleWrite( sprintf("{0}{1}", spacer, b.ToString()));
                spacer = ',';
            }
            MyDebug.myConsoleWrite(" }; "); 
        }

        /// <summary>
        /// Cuts off as many bytes from the end as data_to_trim holds, without comparing contents.
        /// Trimming 10 bytes by a 5-byte marker keeps the first 5.
        /// </summary>
        static byte[] TrimEnd(byte[] array, byte[] data_to_trim) {
            // The assert requires at least one byte to remain.
            DebugStuff.MyDebug.DoAssert(array.Length - data_to_trim.Length > 0, "MUST have something left", "TrimEnd");
            // Array.Resize replaces only the local reference, so the returned array must be used;
            // the caller's variable still points at the untrimmed array.
            Array.Resize(ref array, array.Length - data_to_trim.Length);
            return array;
        }

        /// <summary>
        /// Drops the last five characters, the length of "&lt;EOF&gt;", and returns "" for input
        /// APP.isValid rejects.
        /// </summary>
        public static string Trim_EOF_Msg(string str)
        {
            string ret = "";
            // A valid string shorter than five characters makes Substring throw
            // ArgumentOutOfRangeException.
            if (APP.isValid(str)) {

                // Always trim from the END
                ret = str.Substring(0, str.Length - "<EOF>".Length); // length of EOF_Str

            }
            return ret;
        }


        /// <summary>
        /// Parses one server reply and acts on it. It returns false for a failure or unknown reply
        /// and true otherwise, including empty input and replies that do not parse; attr stays null
        /// in the empty cases.
        /// </summary>
        public static bool DecodeResponse(string indent, string msg, MySocket mySocket, out CloudCmd attr, ref string eErr) {

            bool ret = true;



            string msg_org = msg;   // save original message for DebugPrint;

            // attr must be assigned before any return because it is an out parameter.
            attr = null;
            if (msg_org == null) {
                return ret;
            }

            if (msg_org.Equals("")) {
                return ret;
            }
            if (msg_org.Equals(" ")) {
                return ret;
            }

            // Build entire response
            DebugStuff.MyDebug.DoAssert(mySocket._isConnected(), "Must be connected and not an old socket","DecodeResponse");

            // The signature prefix has to go first, because the XML parser only accepts the markup
            // that follows it.
            msg = TrimTMA_MsgSig(indent, msg);

            // When the XML or its attributes do not parse, no case below runs and the method still
            // returns true, so callers must check attr for null.
            XmlElement doc = CloudML.Get_XmlDocElement(indent, msg);

            attr = CloudCmd.GetAttribs(indent, doc);

            //   Locate the Response Node
            if (doc != null && attr != null) {
                // eErr is overwritten only when the reply parsed; otherwise the caller's value is
                // left as it was.
                eErr = attr.eErr;

                // Strips the enum prefix, so "ErrReason.X" becomes "X".
                if (eErr != null) {
                    eErr = eErr.Replace("ErrReason.", "");
                }
                switch (attr.cmd) {

                    // A SetClassName push means the account signed in elsewhere. The client
                    // disconnects and tells the user to sign in again, then returns true.
                    case eCloudCmd.SetClassName: {   // This one doesn't allow re-entry too; You were kicked out because you logged in on another device
                            // Repeats the log line to make it stand out in the output.
                            for (int i = 0; i < 3; i++) {
                                MyDebug.DPrint_Output(sprintf("{0}{1} id: {2}    disconnected due to login on other device", indent, mySocket.NamedPtr, attr._cmd_id_));
                            }
                            // Prevent recursion



                            if (attr.pending_cmd != eCloudCmd.Disconnect) {
                                // Skipped while a Disconnect is already pending, so that
                                // disconnecting does not start another disconnect.
                                APP.Menu_Disconnect(null);

                            }
                            APP.SendMsgBox_OK(indent, "Disconnected due to ", "login on another device", APP.defaultMsg_GoToSignin);
                            break;
                        }

                    // Logs the failure (repeatedly, as a marker in the output) and reports false
                    // so the caller can handle the error text in eErr.
                    case eCloudCmd.Resp_Fail: {

                            MyDebug.DPrint(sprintf("{0}{1} _pendingCmd: {2}:{3}  <<<<--FAIL--<<<<<<< from server cnt: {4}    msg: {5} ", indent, attr.name, attr.pending_cmd, attr._cmd_id_, msg.Length, msg));
                            for (int i = 0; i < 20; i++) {
                                MyDebug.DPrint(sprintf("{0}{1} id: {2}   cmd: {3}     eCloudCmd.Resp_Fail:  ErrReason {4}",
                                   indent, mySocket.NamedPtr, attr._cmd_id_, attr.cmd, eErr));
                            }
                            ret = false;

                            break;
                        }

                    // The first condition keeps routine ping successes out of the log unless
                    // APP.Debug_BackgroundPing is on.
                    case eCloudCmd.Resp_Success: {


                            // This Fixes the alway Pend_Cmd Hunt-Nick bug;
                            if (!((attr.pending_cmd == eCloudCmd.Ping || attr.pending_cmd == eCloudCmd.MyCld_Ping) && !APP.Debug_BackgroundPing)) {

                                DPrint(sprintf("{0}{1} _pendingCmd: {2}:{3}  <<<<<<<<<<<<<< from server cnt: {4}    msg: {5} ", indent, attr.name, attr.pending_cmd, attr._cmd_id_, msg.Length, msg), MyDebug.kNoTrim);
                            }

                            // Each success carries the client key, and it is stored on the
                            // socket's owner for later requests.
                            mySocket.socketOwner.myClientKey = attr.clientKey;   // Save off the client key

                            break;
                        }

                    // Any other command is not a reply; it logs, asserts and returns false.
                    default:
                        MyDebug.DPrint(sprintf("{0}{1} id: {2}        Not a response message '{3}' \n", indent, mySocket.NamedPtr, attr._cmd_id_, msg_org));
                        MyDebug.DoAssert(false, "unknown command: " + attr.cmd, "DecodeResponse");
                        ret = false;
                        break;
                }
            }


            return ret;
        }

        /// <summary>
        /// Does the same as DecodeResponse for ping replies, with three differences: there is no
        /// empty-input shortcut, no "ErrReason." stripping, and a reply that does not parse returns
        /// false.
        /// </summary>
        public static bool DecodeResponse_Ping(string indent, string msg, int ping_id, out CloudCmd attr, ref string eErr) {

            bool ret = true;

            string msg_org = msg;

            // With null input, TrimTMA_MsgSig receives null as well, since this method does not
            // check for it first.
            msg = TrimTMA_MsgSig(indent, msg);


            XmlElement doc = CloudML.Get_XmlDocElement(indent, msg);
            attr = CloudCmd.GetAttribs(indent, doc);
            // attr can be null when the message does not parse, so eErr is copied only when it
            // exists.
            if (attr != null) {
                eErr = attr.eErr;
            }

            //   Locate the Response Node
            if (doc != null && attr != null) {


                switch (attr.cmd) {

                    // Disconnects at once here; this method has no guard against a pending
                    // Disconnect.
                    case eCloudCmd.SetClassName: {
                            for (int i = 0; i < 5; i++) {
                                MyDebug.DPrint_Output(sprintf("{0}    id: {1}    disconnected due to login on other device", indent, attr._cmd_id_));
                            }
                            APP.Menu_Disconnect(null);
                            APP.SendMsgBox_OK(indent, "Disconnected due to ", "login on another device", APP.defaultMsg_GoToSignin);

                            break;
                        }

                    case eCloudCmd.Resp_Fail: {
                            for (int i = 0; i < 20; i++) {
                                MyDebug.DPrint(sprintf("{0} id: {1}   cmd: {2}     eCloudCmd.Resp_Fail:  ErrReason {3}",
                                   indent, attr._cmd_id_, attr.cmd, eErr));
                            }

                            ret = false;
                            break;
                        }
                    // A successful ping needs no action here, and the client key is not stored.
                    case eCloudCmd.Resp_Success: {
                            break;
                        }

                    // Any unexpected command counts as a failed ping.
                    default: {
                            ret = false;
                            break;
                        }
                }
            }
            else {

                // The null-conditional operator is needed because this branch runs exactly when
                // doc or attr is null.
                MyDebug.DPrint(sprintf("{0} id: {1}        Nothing to do, likely invalid cmd: '{2}' \n", indent,
                    Global.Ping_namedPtr(ping_id), attr?.cmd));

                MyDebug.DPrint(sprintf("{0} id: {1}        Nothing to do, likely invalid message: '{2}' \n", indent,
                    Global.Ping_namedPtr(ping_id), msg_org));
                ret = false;
            }

            return ret;
        }
        #endregion
   

        #region Hash
        /// <summary>
        /// Returns the SHA-512 digest of the UTF-8 bytes as 128 lowercase hex characters, two for
        /// each of the 64 bytes.
        /// </summary>
        public static string SHA512StringHash(string input) {
            var provider = new SHA512Managed();
            // A new hash provider is created on every call and is not disposed here.
            var bytes = provider.ComputeHash(Encoding.UTF8.GetBytes(input));
            var sb = new StringBuilder();
            for (int i = 0; i < bytes.Length; i++)
                sb.Append(bytes[i].ToString("x2"));
            input = sb.ToString();
            return input;
        }

        /// <summary>
        /// The password never leaves the client: it goes as this hash, salted with the lower-cased
        /// user name.
        /// </summary>
        public static string GenerateHash_PW(string user, string pass) {
            // Example: user "Bob" with pass "x" hashes the string "bobx". A null user adds
            // nothing, but a null pass is concatenated as empty.
            return SHA512StringHash((user ?? "").ToLower() + pass);
        }
        #endregion

        #region Thumbnail

        /// <summary>
        /// The delegate ParseUserInfo wraps in Image.GetThumbnailImageAbort.
        /// </summary>
        public static bool ThumbnailCallback()
        {
            return true;
        }
        #endregion


        // Build responses
        // Build requests

        #region BuildInfo
        #region UserInfo
        public static string BuildUserInfo_fromCld(string indent, string nickname, string image_data_str, string acctStatus)
        {
            // Each non-empty value adds one element, misc1 for the nickname, misc2 for the account
            // status and image for the picture, all wrapped in a content element. ParseUserInfo
            // reads the same tags.
            string msgText = "";

            if (APP.isValid(nickname))
            {
                msgText += CloudML.misc1(nickname);
            }

            if (APP.isValid(acctStatus))
            {
                msgText += CloudML.misc2(acctStatus);
            }

            if (APP.isValid(image_data_str))
            {
                msgText += CloudML.image(image_data_str, "");
            }


            return CloudML.content(msgText);
        }
        /// <summary>
        /// Like the cloud-side builder, but it has no account status and can ask for the picture to
        /// be removed.
        /// </summary>
        public static string BuildUserInfo_fromUser(string indent, string nickname, string image_data_str, bool clearPicture = false)
        {
            string msgText = "";

            if (APP.isValid(nickname))
            {
                msgText += CloudML.misc1(nickname);
            }

            if (APP.isValid(image_data_str))
            {
                msgText += CloudML.image(image_data_str, "");
            }

            // The bool element appears only when removal is requested, and ParseUserInfo sets
            // removeImage only when its text is exactly "true".
            if (clearPicture)
            {
                // send a bool to clear the picture
                msgText += CloudML.bool_(true);
            }


            return CloudML.content(msgText);
        }
        /// <summary>
        /// Returns true whenever the root is a content element, even if no known children appear.
        /// Unknown children are ignored, and a repeated tag overwrites the earlier value.
        /// </summary>
        public static bool ParseUserInfo(string indent, string xml, out string image_data_str, out bool removeImage, out string nick_name, out string acctStatus) {
            bool ret = false;

            image_data_str = "";
            nick_name = "";
            acctStatus = "";
            removeImage = false;

            // The indent argument is not used for this call; a fixed prefix is passed instead.
            XmlElement theXmlEl = CloudML.Get_XmlDocElement("go: ", xml);

            if (theXmlEl != null && theXmlEl.LocalName == "content") {
                ret = true;
                foreach (XmlNode child in theXmlEl) {
                    string id = child.LocalName;
                    switch (id) {
                        case "image": {
                                // An empty image element leaves image_data_str as "".
                                if (!APP.isValid(child.InnerText)) {
                                    break;
                                }
                                
                                Image.GetThumbnailImageAbort callb = new Image.GetThumbnailImageAbort(ThumbnailCallback);
                                // The image is decoded and encoded again so that the result is in
                                // standard base64 form. Invalid base64 throws FormatException,
                                // which is not caught here.
                                byte[] vs = Convert.FromBase64String(child.InnerText);

                                // normalze the data
                                image_data_str= System.Convert.ToBase64String(vs);
                                break;
                            }

                        case "misc1": {
                                nick_name = child.InnerText;
                                break;
                            }

                        case "misc2": {
                                acctStatus = child.InnerText;
                                break;
                            }

                        // Only the exact text "true" counts, so "True" leaves removeImage false.
                        case "bool": {
                                removeImage = (child.InnerText == "true");
                                break;
                            }
                    }
                }
            }
            return ret;
        }
        #endregion
        #region GetServerUrl
        /// <summary>
        /// url goes in misc and nickname in misc1, matching ParseGetServerUrl. Both empty gives a
        /// bare content element.
        /// </summary>
        public static string BuildGetServerUrl(string indent, string url, string nickname)
        {
            string msgText = "";

            if (APP.isValid(url)) {
                msgText = msgText + CloudML.misc(url);
            }
            if (APP.isValid(nickname)) {
                msgText = msgText + CloudML.misc1(nickname);
            }
            return CloudML.content(msgText);
        }
        /// <summary>
        /// Returns true for any content root; missing children leave url and nickname as "".
        /// </summary>
        public static bool ParseGetServerUrl(string indent, string xml, out string url, out string  nickname) {

            

            bool ret = false;

            url = "";
            nickname = "";


            XmlElement theXmlEl = CloudML.Get_XmlDocElement("go: ", xml);

            // A root other than content, or XML that does not parse, returns false with both
            // outputs empty.
            if (theXmlEl != null && theXmlEl.LocalName == "content") {
                ret = true;
                foreach (XmlNode child in theXmlEl) {

                    switch (child.LocalName)
                    {
                        case "misc": {
                                url = child.InnerText;
                                break;
                            }

                        case "misc1": {
                                nickname = child.InnerText;
                                break;
                            }
                    }


                }
            }


            return ret;
        }

        #endregion
        #region NewUserData
        /// <summary>
        /// In this message misc holds the nickname and misc1 the email, unlike the user-info
        /// messages where misc1 is the nickname.
        /// </summary>
        public static string BuildNewUser(string indent, string nickname, string email, string txt, bool notVerified)
        {
            string msgText = "";

            if (APP.isValid(nickname))
            {
                msgText = msgText + CloudML.misc(nickname);
            }



            if (APP.isValid(email))
            {
                msgText = msgText + CloudML.misc1(email);
            }


            if (APP.isValid(txt))
            {
                msgText = msgText + CloudML.misc2(txt);
            }

            // A false flag writes no element, and the parser reads a missing element as false.
            if (notVerified)
            {
                msgText = msgText + CloudML.bool_(notVerified);
            }
            return CloudML.content(msgText);
        }
        /// <summary>
        /// Reads the tags BuildNewUser writes; a repeated tag overwrites the earlier value.
        /// </summary>
        public static bool ParseNewUser(string indent, string xml, out string nickname, out string email, out string txt, out bool notVerified)
        {
            


            bool ret = false;

            nickname = "";
            email = "";
            txt = "";
            notVerified = false;

            XmlElement theXmlEl = CloudML.Get_XmlDocElement("go: ", xml);

            if (theXmlEl != null && theXmlEl.LocalName == "content")
            {
                ret = true;
                foreach (XmlNode child in theXmlEl) {

                    switch (child.LocalName) {
                        case "misc": {
                                nickname = child.InnerText;
                                break;
                            }

                        case "misc1": {
                                email = child.InnerText;
                                break;
                            }

                        case "misc2": {
                                txt = child.InnerText;
                                break;
                            }

                        // Only the exact text "True" counts, so "true" leaves notVerified false.
                        case "bool": {
                                notVerified = (child.InnerText == "True");
                                break;
                            }
                    }
                }
            }

           

            return ret;
        }
        #endregion
        #region VerifyId
        /// <summary>
        /// The email goes in misc1 and the text in misc2; this message has no misc element.
        /// </summary>
        public static string BuildSendVerifyCode(string indent, string email, string txt) {

            string msgText = "";
                MyDebug.DPrint(sprintf("{0} here", indent));
            // Empty values are left out, so both empty produce a bare content element.
            if (APP.isValid(email)) {
                msgText = msgText + CloudML.misc1(email);
            }

            if (APP.isValid(txt)) {
                msgText = msgText + CloudML.misc2(txt);
            }

            return CloudML.content(msgText);

        }

        #endregion
        #endregion


        #region BuildInfo_Utilites
        /// <summary>
        /// Collects the outer XML of each direct child of xE whose local name equals element.
        /// Deeper descendants and other names are ignored, and order is kept.
        /// </summary>
        public static MyArrayList<string> BuildStrsFromListOf(string indent, string element, XmlNode xE)
        {
            MyArrayList < string > ret = new MyArrayList<string>();



            // A node without children gives an empty list; a null xE throws here.
            if (xE.HasChildNodes)
            {
                foreach (XmlNode child in xE)
                {
                    // The match is on the local name only, so a prefixed element with the same
                    // local name is also collected.
                    if (child.LocalName == element)
                    {
                        string xml_org = child.OuterXml;

                        if (APP.isValid(xml_org))
                        {
                            ret.Add(xml_org);
                        }
                    }
                }
            }



            return ret;
        }
        #endregion
    }
    #endregion
}
