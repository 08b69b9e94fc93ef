// **************  __I am a dotnet!!__  ********************
using System;
using System.Windows;
using FenvaTra;

using System.Diagnostics;
using System.Collections.Generic;
using System.Xml;
using DebugStuff;
using System.Runtime.CompilerServices;

namespace TMA_Cloud {
    public class CloudCmd {
        /// <summary>
        /// Holds one cloud command message and converts it to and from XML. Each public field maps
        /// to an attribute named by one of the str_* properties. MakeCommand writes the attributes
        /// and GetAttribs reads them back. The static Cmd_List and User_List tables, filled once by
        /// Init_PairLists, turn attribute text back into enum values.
        /// </summary>
        static int __cmd_id_counter = 0;
        /// <summary>
        /// Zero means the counter has not been seeded yet. The first read of cmd_id_counter
        /// replaces it with a random multiple of 1000 and counts up from there.
        /// </summary>
        static bool do_once = true;
        /// <summary>
        /// Cleared by the first Init, so later instances do not call Init_PairLists again.
        /// Init_PairLists also has its own guard.
        /// </summary>
        public eCloudCmd cmd;

        public eCloudCmd __pending_cmd;
        /// <summary>
        /// The setter ignores Resp_Fail and Resp_Success, so assigning either keeps the previous
        /// value. For example, a command built as Add_User keeps pending_cmd == Add_User even after
        /// pending_cmd = Resp_Success; GetAttribs relies on this setter too.
        /// </summary>
        public eCloudCmd pending_cmd {
            get { return __pending_cmd; }
            set {
                if (value != eCloudCmd.Resp_Fail && value != eCloudCmd.Resp_Success) {  // response can never be pending.
                    var s = __pending_cmd;
                    __pending_cmd = value;}
            }
        }

        public long clientKey;
        public string eErr;

        static int cmd_id_counter {
            // Returns the current value and then increments it, so ids are consecutive within a
            // process. If getRandom gives 7000, the first three commands get 7000, 7001 and 7002.
            get {
                if (__cmd_id_counter == 0) {
                    __cmd_id_counter = getRandom();
                };
                return __cmd_id_counter++;
            }
        }
        static int getRandom() {
            // Random.Next(1, 19) excludes its upper bound, so the seed is one of 1000, 2000, ...
            // 18000.
            Random rnd = new Random();
            return 1000 * rnd.Next(1, 19);
        }
        public int ___cmd_id_;
        /// <summary>
        /// MakeCommand writes this as my_cmd_id only when it is nonzero, and GetAttribs parses it
        /// back with 0 as the fallback.
        /// </summary>
        public int _cmd_id_ {
            get { return ___cmd_id_; }
            set { var s = ___cmd_id_; ___cmd_id_ = value; }
        }

        public string time;
        public string name;         // user
        public string password;

        public string group;
        public uint group_id;
        public string pdf;
        public string misc;         // codeName of workspace.
        public eUserType type;      
        public int other_id;        // other_id is always client->server vmtClient_Id,  //me - another_user
        public string memberName;
        public int sourceLineNumber;

        public string file_name;     // "FileName.tma"

        public string ___content_xml;
        /// <summary>
        /// Carries the body of the message. MakeCommand passes it to CloudML.cloud as the inner
        /// content, and GetAttribs fills it from the node's InnerXml.
        /// </summary>
        public string content_xml {  // this xml
            get { return ___content_xml; }
            set { ___content_xml = value; }
        }

        public bool return_bool; // need a bool value to return from Server.
        public bool can_edit;
        public bool refresh;

        static bool _doInitPairListsOnce = true;

        public static MyArrayList<User> User_List = new MyArrayList<User>();
        /// <summary>
        /// Each list is filled by the User and Cmd constructors adding themselves. ToCloud_Type and
        /// ToCmd scan these lists, so parsing gives none for every value until Init_PairLists has
        /// run.
        /// </summary>
        public static MyArrayList<Cmd> Cmd_List = new MyArrayList<Cmd>();

        public CloudCmd(eCloudCmd cmd = eCloudCmd.none, [CallerMemberName] string memberName = "", [CallerLineNumber] int sourceLineNumber = 0) {
            // Stamps a fresh id and mirrors cmd into pending_cmd; a response value is dropped
            // there by the setter. The compiler fills memberName and sourceLineNumber with the
            // caller's method name and line, which records where the command was created.
            Init();
            this.cmd = cmd;
            this._cmd_id_ = cmd_id_counter;
            pending_cmd = cmd;
            name = FenvaTra.MyCntx.Current_Login.UserName;
            this.memberName = memberName;
            this.sourceLineNumber = sourceLineNumber;
            group = "";
        }
        public CloudCmd() {
            // A call with no arguments binds here, not to the constructor with optional
            // parameters, because C# prefers the overload that needs no defaults filled in. This
            // leaves _cmd_id_ at 0 and does not touch the counter or pending_cmd; GetAttribs
            // starts from this.
            Init();
            cmd = eCloudCmd.none;
            time = MyTime.GetNow_Utc();
            password = "";
            pdf = "";
            misc = "";
            type = eUserType.none;
            other_id = 0;
            content_xml = "";
        }
        public CloudCmd(eCloudCmd cmd, int id, eCloudCmd pending = eCloudCmd.none) {
            // Uses a caller-supplied id, so the shared counter is not advanced. pending is applied
            // only when it is not none, and the setter still ignores the response values.
            Init();
            this.cmd = cmd;
            this._cmd_id_ = id;
            if (pending != eCloudCmd.none) {
                pending_cmd = pending;
            }
        }
        public CloudCmd(eCloudCmd cmd, string xml) {
            // Takes a fresh id from the counter but leaves pending_cmd alone, so MakeCommand
            // writes my_pending only if it was set later.
            Init();
            this.cmd = cmd;
            this._cmd_id_ = cmd_id_counter;
            content_xml = xml;
        }
        void Init() {
            // Every constructor calls this first and then overwrites the fields it cares about. It
            // resets the text fields to empty, time to the current UTC value and name to the
            // current login's user name. The first call ever also builds the lookup lists.
            if (do_once) {
                Init_PairLists();
            }
            do_once = false;
            cmd = eCloudCmd.none;
            name = FenvaTra.MyCntx.Current_Login.UserName;
            group = "";
            time = MyTime.GetNow_Utc();
            password = "";
            pdf = "";
            type = eUserType.none;
            other_id = 0;
            misc = "";
            content_xml = "";
        }
        static public void Init_PairLists() {
            // Each new Cmd or User appends itself to its list, so these statements are the
            // registration itself. The two asserts compare the list counts with NumEnums: a new
            // eCloudCmd or eUserType member needs a line here or the assert fires.
            if (!_doInitPairListsOnce) { return; };
            _doInitPairListsOnce = false;
            MyDebug.DPrint(Global.sprintf("Init_PairLists()"));
            new CloudCmd.Cmd(eCloudCmd.none);
            new CloudCmd.Cmd(eCloudCmd.Resp_Success);
            new CloudCmd.Cmd(eCloudCmd.Resp_Fail);
            new CloudCmd.Cmd(eCloudCmd.Add_User);
            new CloudCmd.Cmd(eCloudCmd.Add_UserToGroup);
            new CloudCmd.Cmd(eCloudCmd.RemoveUserFromGroup);
            new CloudCmd.Cmd(eCloudCmd.Add_Group);
            new CloudCmd.Cmd(eCloudCmd.Delete_Group);
            new CloudCmd.Cmd(eCloudCmd.Add_GroupUser);
            new CloudCmd.Cmd(eCloudCmd.Get_GroupUsers);
            new CloudCmd.Cmd(eCloudCmd.Delete_GroupUsers);
            new CloudCmd.Cmd(eCloudCmd.SetPassword);
            new CloudCmd.Cmd(eCloudCmd.SetValidatedUser);
            new CloudCmd.Cmd(eCloudCmd.Get_Groups);
            new CloudCmd.Cmd(eCloudCmd.Get_ShareFileUsers);
            new CloudCmd.Cmd(eCloudCmd.Get_EqSolution);
            new CloudCmd.Cmd(eCloudCmd.Connect_DataTooCloud);
            new CloudCmd.Cmd(eCloudCmd.Disconnect);
            new CloudCmd.Cmd(eCloudCmd.SendTo);
            new CloudCmd.Cmd(eCloudCmd.ReceiveFrom);
            new CloudCmd.Cmd(eCloudCmd.AllowControl);
            new CloudCmd.Cmd(eCloudCmd.Get_File_GroupUsers);

            new CloudCmd.Cmd(eCloudCmd.FileListDeleted);
            new CloudCmd.Cmd(eCloudCmd.ShareFileList);
            new CloudCmd.Cmd(eCloudCmd.SystemFileList);
            new CloudCmd.Cmd(eCloudCmd.FileList);
            new CloudCmd.Cmd(eCloudCmd.FileGet_xml);
            new CloudCmd.Cmd(eCloudCmd.FilePut_xml);
            new CloudCmd.Cmd(eCloudCmd.SystemFilePut_xml);
            new CloudCmd.Cmd(eCloudCmd.FileNew);
            new CloudCmd.Cmd(eCloudCmd.DirNew);
            new CloudCmd.Cmd(eCloudCmd.Rename);
            new CloudCmd.Cmd(eCloudCmd.Delete_File);
            new CloudCmd.Cmd(eCloudCmd.PermDelete_File);
            new CloudCmd.Cmd(eCloudCmd.Delete_Dir);
            new CloudCmd.Cmd(eCloudCmd.Undelete);
            new CloudCmd.Cmd(eCloudCmd.Update_Dir);
            new CloudCmd.Cmd(eCloudCmd.PingBackground);
            new CloudCmd.Cmd(eCloudCmd.Ping);
            new CloudCmd.Cmd(eCloudCmd.Push_StillAlive);
            new CloudCmd.Cmd(eCloudCmd.Push_UpdateFile);
            new CloudCmd.Cmd(eCloudCmd.Add_ShareContact);

            new CloudCmd.Cmd(eCloudCmd.CreatePDF);
            new CloudCmd.Cmd(eCloudCmd.Put_Context);
            new CloudCmd.Cmd(eCloudCmd.Get_Context);
            new CloudCmd.Cmd(eCloudCmd.Push_JiraFile);
            new CloudCmd.Cmd(eCloudCmd.GetUserInfo);
            new CloudCmd.Cmd(eCloudCmd.PutUserInfo);
            new CloudCmd.Cmd(eCloudCmd.Get_GroupsImIn);
            new CloudCmd.Cmd(eCloudCmd.Send_VerifyCode);
            new CloudCmd.Cmd(eCloudCmd.Get_DirStruct);
            new CloudCmd.Cmd(eCloudCmd.ResetPassword);
            new CloudCmd.Cmd(eCloudCmd.Change_Username);

            new CloudCmd.Cmd(eCloudCmd.SetNickname);
            new CloudCmd.Cmd(eCloudCmd.SetClassName);
            new CloudCmd.Cmd(eCloudCmd.EditRequest);
            new CloudCmd.Cmd(eCloudCmd.Mod_Group);
            new CloudCmd.Cmd(eCloudCmd.SetShareFile);
            new CloudCmd.Cmd(eCloudCmd.Set_CanEditGrp);
            new CloudCmd.Cmd(eCloudCmd.Del_ShareContact);
            new CloudCmd.Cmd(eCloudCmd.Mod_ShareContact);
            new CloudCmd.Cmd(eCloudCmd.Get_AllContacts);
            new CloudCmd.Cmd(eCloudCmd.TMAInfo);
            new CloudCmd.Cmd(eCloudCmd.SetHelpFlag);
            new CloudCmd.Cmd(eCloudCmd.DeleteAccount);
            new CloudCmd.Cmd(eCloudCmd.Del_ShareContactAll);
            new CloudCmd.Cmd(eCloudCmd.Sync_Contacts);
            new CloudCmd.Cmd(eCloudCmd.GetServerUrl);

            new CloudCmd.Cmd(eCloudCmd.MyCld_PutUrls__NA);
            new CloudCmd.Cmd(eCloudCmd.MyCld_Register__NA);
            new CloudCmd.Cmd(eCloudCmd.MyCld_Status);
            new CloudCmd.Cmd(eCloudCmd.MyCld_Ping);
            new CloudCmd.Cmd(eCloudCmd.MyCld_OtherCldCnct);
            new CloudCmd.Cmd(eCloudCmd.GetCldLayoutState);
            new CloudCmd.Cmd(eCloudCmd.SendCldLayout);
            new CloudCmd.Cmd(eCloudCmd.MyCld_ConsoleCnct);

            new CloudCmd.Cmd(eCloudCmd.TraceFileGet_xml);
            new CloudCmd.Cmd(eCloudCmd.PushNotifyFile_Cld);
            new CloudCmd.Cmd(eCloudCmd.PushNotify_App);

            new CloudCmd.Cmd(eCloudCmd.Push_KeepAlive);
            new CloudCmd.Cmd(eCloudCmd.PushNotifyLogin_Cld);
            new CloudCmd.Cmd(eCloudCmd.PushReConnectVMs);
            new CloudCmd.Cmd(eCloudCmd.Restart_TMA);
            new CloudCmd.Cmd(eCloudCmd.FileListRecycled);
            new CloudCmd.Cmd(eCloudCmd.PushTrace);
            new CloudCmd.Cmd(eCloudCmd.PushNotify_Chat);
            new CloudCmd.Cmd(eCloudCmd.ServerCheck);
            new CloudCmd.Cmd(eCloudCmd.GetAcctStatus);
            new CloudCmd.Cmd(eCloudCmd.Validate_DataTooCloud);

            new CloudCmd.Cmd(eCloudCmd.Add_UserToAcct);
            new CloudCmd.Cmd(eCloudCmd.Delete_UsersFromAcct);
            new CloudCmd.Cmd(eCloudCmd.Delete_UserFromAcct);
            new CloudCmd.Cmd(eCloudCmd.Get_UsersOnAcct);

            new CloudCmd.Cmd(eCloudCmd.FilePush_xml);
            new CloudCmd.Cmd(eCloudCmd.VoicePush);

            new CloudCmd.Cmd(eCloudCmd.unused_3);
            new CloudCmd.Cmd(eCloudCmd.unused_4);
            new CloudCmd.Cmd(eCloudCmd.unused_5);

            MyDebug.DPrint(Global.sprintf("numEnums {0}  cnt: {1}", (int)eCloudCmd.NumEnums, Cmd_List.Count));
            // The count must equal NumEnums exactly. A missing entry or a duplicate both change
            // Cmd_List.Count and fail this check.
            MyDebug.DoAssert((int)eCloudCmd.NumEnums == Cmd_List.Count, "Must setup all enums here C.");

            new CloudCmd.User(eUserType.Admin);
            new CloudCmd.User(eUserType.SuperUser);
            new CloudCmd.User(eUserType.Teacher);
            new CloudCmd.User(eUserType.Tutor);
            new CloudCmd.User(eUserType.Student);
            new CloudCmd.User(eUserType.none);
            // Same completeness check for the user-type list, which holds six entries including
            // none.
            MyDebug.DoAssert((int)eUserType.NumEnums == User_List.Count, "Must setup all enums here B.");
        }
        public static string ToString(eUserType e) { return e.ToString(); }
        /// <summary>
        /// Enum names are the wire format: MakeCommand formats the enums as text and these
        /// overloads produce the same text that is compared when parsing.
        /// </summary>
        public static string ToString(eCloudCmd e) { return e.ToString(); }

        public static eUserType ToCloud_Type(string type) {

            foreach (User x in User_List) {
                eUserType e = x.user;
                if (ToString(e) == type)
                    return e;
            }

            MyDebug.DPrint_eyeCatcher(Global.sprintf("Assert: MUST handle all types here: {0}", type));
            MyDebug.DoAssert(false, "REMOVE FOR PRODUCTION:    MUST handle all types here: " + type);
            return eUserType.none;
        }
        public static eCloudCmd ToCmd(string arg) {
            // The match is exact and case-sensitive, so "ping" does not match Ping. On a miss it
            // prints every registered entry with its idx to help find the mismatch, then asserts
            // and returns none. GetAttribs creates a CloudCmd before calling this, which ensures
            // Cmd_List has been filled.
            foreach (Cmd x in Cmd_List) {
                eCloudCmd e = x.cmd;
                int idx = x.idx;
                if (ToString(e).Equals(arg))
                    return e;
            }

            MyDebug.DPrint_eyeCatcher(Global.sprintf("Assert:  MUST handle all types here: {0}", arg));
            foreach (Cmd x in Cmd_List) {
                eCloudCmd e = x.cmd;
                int idx = x.idx;
                MyDebug.DPrint(Global.sprintf("ToCmd: arg: '{0}'   x[{1}]: '{2}'", arg, idx, e.ToString()));
            }
            MyDebug.DoAssert(false, "REMOVE FOR PRODUCTION:    Must handle all eCloudCmd here: " + arg);
            return eCloudCmd.none;
        }


        /// <summary>
        /// These strings are the attribute names on the wire. MakeCommand and GetAttribs must use
        /// the same ones, and changing one changes what the other side of the connection has to
        /// send or read.
        /// </summary>
        public static string str_cmd { get { return "my_cmd"; } }
        public static string str_pending_cmd { get { return "my_pending"; } }
        public static string str_id { get { return "my_cmd_id"; } }
        public static string str_clientKey { get { return "my_clientKey"; } }
        public static string str_eErr { get { return "my_eErr"; } }

        public static string str_time { get { return "my_time"; } }
        public static string str_user_name { get { return "my_user_name"; } }
        public static string str_password { get { return "my_password"; } }

        public static string str_group { get { return "my_group"; } }
        public static string str_group_id { get { return "my_group_id"; } }
        public static string str_type { get { return "my_type"; } }
        public static string str_other_id { get { return "my_other_id"; } }
        public static string str_thread_id { get { return "my_thread_id"; } }
        public static string str_pdf { get { return "pdf"; } }
        public static string str_misc { get { return "misc"; } }
        public static string str_return_bool { get { return "my_return_bool"; } }
        public static string str_can_edit { get { return "my_can_edit"; } }
        public static string str_refresh { get { return "my_refresh"; } }
        public static string str_server_socket_id { get { return "my_server_socket_id"; } }
        public static string str_server_client_id { get { return "my_server_client_id"; } }

        public static CloudCmd GetAttribs(string indent, XmlNode N) {
            // A null node gives null. Otherwise the node's OuterXml is parsed again through
            // CloudML.Get_XmlDocElement, and a failed parse also gives null.
            if (N == null) {
                return null;
            }

            // Defaults come from the parameterless constructor. Each field keeps its default
            // unless its attribute is present and non-empty.
            CloudCmd itm = new CloudCmd();

            try {
                XmlElement XnDoc = CloudML.Get_XmlDocElement(indent, N.OuterXml);
                if (XnDoc == null)
                    return null;

                // XmlElement.GetAttribute returns an empty string for a missing attribute. The !=
                // "" checks below therefore treat absent and empty the same way.
                var a_cmd = XnDoc.GetAttribute(str_cmd);
                var a_pending = XnDoc.GetAttribute(str_pending_cmd);
                var a_clientKey = XnDoc.GetAttribute(str_clientKey);
                var a_eErr = XnDoc.GetAttribute(str_eErr);
                var a_id = XnDoc.GetAttribute(str_id);
                var a_time = XnDoc.GetAttribute(str_time);
                var a_user_name = XnDoc.GetAttribute(str_user_name);
                var a_password = XnDoc.GetAttribute(str_password);
                var a_group = XnDoc.GetAttribute(str_group);
                var a_group_id = XnDoc.GetAttribute(str_group_id);
                var a_type = XnDoc.GetAttribute(str_type);
                var a_other_id = XnDoc.GetAttribute(str_other_id);
                var a_thread_id = XnDoc.GetAttribute(str_thread_id);
                var a_pdf = XnDoc.GetAttribute(str_pdf);
                var a_misc = XnDoc.GetAttribute(str_misc);
                var a_return_bool = XnDoc.GetAttribute(str_return_bool);
                var a_can_edit = XnDoc.GetAttribute(str_can_edit);
                var a_refresh = XnDoc.GetAttribute(str_refresh);
                var a_server_socket_id = XnDoc.GetAttribute(str_server_socket_id);
                var a_server_client_id = XnDoc.GetAttribute(str_server_client_id);

                // Numbers fall back to 0 when they don't parse. For example, my_cmd_id="7001"
                // gives _cmd_id_ 7001 and my_cmd_id="x" gives 0. Enum text goes through ToCmd and
                // ToCloud_Type, and pending goes through the setter, so a response value there is
                // ignored.
                if (a_cmd != "") itm.cmd = CloudCmd.ToCmd(a_cmd);
                if (a_pending != "") itm.pending_cmd = CloudCmd.ToCmd(a_pending);
                if (a_eErr != "") itm.eErr = a_eErr;
                if (a_id != "") itm._cmd_id_ = MyConvert.ToInt32(a_id, 0);
                if (a_group != "") itm.group = a_group;
                if (a_group_id != "") itm.group_id = MyConvert.ToUInt32(a_group_id, 0);
                if (a_other_id != "") itm.other_id = MyConvert.ToInt32(a_other_id, 0);
                if (a_clientKey != "") itm.clientKey = MyConvert.ToInt64(a_clientKey);
                if (a_other_id != "") itm.other_id = MyConvert.ToInt32(a_other_id, 0);
                if (a_time != "") itm.time = a_time;
                if (a_user_name != "") itm.name = a_user_name;
                if (a_password != "") itm.password = a_password;
                if (a_type != "") itm.type = ToCloud_Type(a_type);
                if (a_pdf != "") itm.pdf = a_pdf;
                if (a_misc != "") itm.misc = a_misc;
                if (a_return_bool != "") itm.return_bool = MyConvert.ToBool(a_return_bool);
                if (a_can_edit != "") itm.can_edit = MyConvert.ToBool(a_can_edit);
                if (a_refresh != "") itm.refresh = MyConvert.ToBool(a_refresh);
                // The inner XML is taken from the original node N, not from the re-parsed element.
                itm.content_xml = N.InnerXml;

            } catch (Exception e) {
                // Any exception is logged, and the partly filled object is still returned instead
                // of null. Callers cannot tell a clean parse from one that stopped halfway.
                DebugStuff.MyDebug.DPrint_Output(DebugStuff.Global.sprintf("Error: e.Stack: {0}", e.StackTrace), DebugStuff.MyDebug.kNoTrim);
                DebugStuff.Global.DumpException_no_Assert(e);
            }
            return itm;
        }

        public string MakeCommand() {
            // Builds the attribute list, adding each attribute only when its value differs from
            // the default. For example, a Ping built by the first constructor with id 7001 starts
            // with my_cmd="Ping" my_pending="Ping" my_cmd_id="7001", followed by group, time, name
            // and so on where set. The false booleans, zero ids and none enums are left out, and
            // GetAttribs reads those omissions back as the defaults.
            string xml = "";
            if (cmd != eCloudCmd.none) xml += Global.sprintf(" {0}=\"{1}\"", str_cmd, cmd);
            if (pending_cmd != eCloudCmd.none) xml += Global.sprintf(" {0}=\"{1}\"", str_pending_cmd, pending_cmd);
            if (clientKey != 0) xml += Global.sprintf(" {0}=\"{1}\"", str_clientKey, clientKey);
            if (APP.isValid(this.eErr)) xml += Global.sprintf(" {0}=\"{1}\"", str_eErr, eErr);
            if (_cmd_id_ != 0) xml += Global.sprintf(" {0}=\"{1}\"", str_id, _cmd_id_);
            if (group_id != 0) xml += Global.sprintf(" {0}=\"{1}\"", str_group_id, group_id);
            if (APP.isValid(group)) xml += Global.sprintf(" {0}=\"{1}\"", str_group, group);
            if (APP.isValid(time)) xml += Global.sprintf(" {0}=\"{1}\"", str_time, time);
            if (APP.isValid(this.name)) xml += Global.sprintf(" {0}=\"{1}\"", str_user_name, name);
            if (APP.isValid(password)) xml += Global.sprintf(" {0}=\"{1}\"", str_password, password);
            if (type != eUserType.none) xml += Global.sprintf(" {0}=\"{1}\"", str_type, type);
            if (other_id != 0) xml += Global.sprintf(" {0}=\"{1}\"", str_other_id, other_id);
            if (APP.isValid(pdf)) xml += Global.sprintf(" {0}=\"{1}\"", str_pdf, pdf);
            if (APP.isValid(misc)) xml += Global.sprintf(" {0}=\"{1}\"", str_misc, misc);
            if (return_bool != false) xml += Global.sprintf(" {0}=\"{1}\"", str_return_bool, return_bool);
            if (refresh != false) xml += Global.sprintf(" {0}=\"{1}\"", str_refresh, refresh);

            // CloudML.cloud combines the body and the attribute text into the message. The result
            // is parsed once more before it is returned.
            string top = CloudML.cloud(content_xml, xml);

            var XnDoc = CloudML.Get_XmlDocElement("verify-xml-before-sending: ", top);
            // If the built text does not parse as XML, the method logs it and returns null, so
            // callers must handle a null message.
            if (XnDoc == null) {
                // debugging
                string badXml = DebugStuff.MyDebug.DPrint("badXml: ", DebugStuff.MyDebug.kNoTrim);
                DebugStuff.MyDebug.DPrint_whereFrom("badXml: " + badXml);
                DebugStuff.MyDebug.DPrint_eyeCatcher(badXml);
                return null;
            }
            return top;
        }
        /// <summary>
        /// Declared without override, so this runs only when the static type is CloudCmd. Through
        /// an object reference the base ToString runs instead.
        /// </summary>
        public string ToString() { return MakeCommand(); }

        /// <summary>
        /// Creating a User adds it to User_List. Any instance created outside Init_PairLists
        /// changes the count that is asserted there.
        /// </summary>
        public class User {
            public eUserType user;
            public User(eUserType c) {
                user = c;
                CloudCmd.User_List.Add(this);
            }
        }
        /// <summary>
        /// idx is the list count before the add, which is the entry's zero-based position in
        /// Cmd_List. ToCmd prints it when a lookup fails.
        /// </summary>
        public class Cmd {
            public eCloudCmd cmd;
            public int idx;
            public Cmd(eCloudCmd c) {
                cmd = c;
                idx = Cmd_List.Count;
                CloudCmd.Cmd_List.Add(this);
            }
        }
    }
} // end "namespace TMA_Cloud"
