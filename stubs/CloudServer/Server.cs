// Stand-in for the cloud server of the client in src/TMA_Cloud (the maker's server can't be had): it speaks the client's framing, signatures and <cloud> messages on 127.0.0.1 and keeps accounts, files, groups, contacts and shares in a folder on disk.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml;

namespace CloudServer
{
    public static class Program
    {
        // CloudServer [data folder] [port]
        public static void Main(string[] args)
        {
            var server = new Server(args.Length > 0 ? args[0] : "cloud-data", args.Length > 1 ? int.Parse(args[1]) : Server.DefaultPort);
            server.Start();
            Console.WriteLine($"CloudServer on 127.0.0.1:{server.Port}, data in {Path.GetFullPath(server.DataDir)}");
            Thread.Sleep(Timeout.Infinite);
        }
    }

    public class Server
    {
        // The client's xCloud.kCloud_Port_0, kTMA_MsgSig_*, kHeaderSig and support account.
        public const int DefaultPort = 47011;
        const string SigConnect = "TMA_Sig_Connect:", SigFromClient = "TMA_Sig_FromClient:", SigFromCld = "TMA_Sig_FromCld:", SigResponse = "TMA_Sig_Response:";
        static readonly byte[] HeaderSig = { 0x06, 0x01, 0x07, 0x00, 0x42, 0x0B, 0x4D, 0x00, 0xA6, 0x6F, 0xB1, 0x64 };
        public const string AdminUser = "tmasupport", AdminPass = "tma-support-7f3c", DefaultPassword = "pass", LibraryUser = "tma";

        public readonly string DataDir;
        public int Port { get; private set; }
        readonly string statePath;
        readonly XmlDocument state = new XmlDocument { PreserveWhitespace = true };
        readonly object gate = new object();
        readonly List<Session> sessions = new List<Session>();
        TcpListener listener;

        public Server(string dataDir, int port = DefaultPort)
        {
            DataDir = dataDir;
            Port = port;
            Directory.CreateDirectory(Path.Combine(dataDir, "files"));
            statePath = Path.Combine(dataDir, "state.xml");
            if (File.Exists(statePath)) state.Load(statePath);
            else state.LoadXml("<store next_group=\"1\"/>");
            state.NodeChanged += (o, e) => dirty = true;
            state.NodeInserted += (o, e) => dirty = true;
            state.NodeRemoved += (o, e) => dirty = true;
            if (Account(AdminUser) == null)
            {
                Add("account", "name", AdminUser, "hash", Hash(AdminUser, AdminPass), "nick", "Support", "validated", "True", "admin", "True");
                Save();
            }
        }

        public void Start()
        {
            listener = new TcpListener(IPAddress.Loopback, Port);
            listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(() =>
            {
                try { while (true) { var s = new Session(this, listener.AcceptTcpClient()); lock (gate) sessions.Add(s); new Thread(s.Run) { IsBackground = true }.Start(); } }
                catch (Exception) { }   // the listener was stopped
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener?.Stop();
            lock (gate) foreach (var s in sessions.ToArray()) s.Close();
        }

        /// <summary>The billing side: an account answers unpaid until this marks it paid.</summary>
        public void SetPaid(string user, bool paid)
        {
            lock (gate) { Account(user)?.SetAttribute("paid", paid.ToString()); Save(); }
        }

        // ---------------------------------------------------------------- store
        static string Key(string name) => (name ?? "").Trim().ToLowerInvariant();
        // The client's xCloud.GenerateHash_PW.
        public static string Hash(string user, string pass) =>
            string.Concat(new SHA512Managed().ComputeHash(Encoding.UTF8.GetBytes((user ?? "").ToLower() + pass)).Select(b => b.ToString("x2")));
        static string Esc(string s) => SecurityElement.Escape(s ?? "");
        static string Now => DateTime.UtcNow.Ticks.ToString();

        bool dirty;
        void Save() { state.Save(statePath + ".tmp"); File.Copy(statePath + ".tmp", statePath, true); dirty = false; }
        XmlElement Add(string tag, params string[] attrs)
        {
            var e = state.CreateElement(tag);
            for (int i = 0; i < attrs.Length; i += 2) e.SetAttribute(attrs[i], attrs[i + 1]);
            return (XmlElement)state.DocumentElement.AppendChild(e);
        }
        IEnumerable<XmlElement> All(string tag) => state.DocumentElement.ChildNodes.OfType<XmlElement>().Where(e => e.LocalName == tag).ToList();
        XmlElement Account(string name) => All("account").FirstOrDefault(a => a.GetAttribute("name") == Key(name));
        IEnumerable<XmlElement> Entries => All("file").Concat(All("dir"));
        XmlElement Entry(string id) => Entries.FirstOrDefault(e => string.Equals(e.GetAttribute("my_file_id"), id, StringComparison.OrdinalIgnoreCase));
        XmlElement Group(uint id) => All("group").FirstOrDefault(g => g.GetAttribute("id") == id.ToString());
        IEnumerable<XmlElement> Members(XmlElement g) => g.ChildNodes.OfType<XmlElement>().ToList();
        XmlElement Member(XmlElement g, string user) => Members(g).FirstOrDefault(m => m.GetAttribute("user") == Key(user));
        string ContentPath(XmlElement e) => Path.Combine(DataDir, "files", e.GetAttribute("my_file_id"));
        bool Is(XmlElement e, string attr) => string.Equals(e.GetAttribute(attr), "true", StringComparison.OrdinalIgnoreCase);
        string Status(XmlElement acct) => Is(acct, "paid") ? "UpToDate" : "Unpaid";

        bool InGroup(string groupId, string user, bool toEdit)
        {
            var g = uint.TryParse(groupId, out uint id) && id != 0 ? Group(id) : null;
            if (g == null) return false;
            var m = Member(g, user);
            return g.GetAttribute("owner") == user || (m != null && (!toEdit || Is(m, "can_edit")));
        }
        // The user is one the entry's owner shares with (an enabled contact, for all or for the entry's group).
        bool ContactOf(XmlElement e, string user) =>
            All("contact").Any(c => c.GetAttribute("owner") == e.GetAttribute("my_owner") && c.GetAttribute("user") == user
                && Is(c, "enabled") && (c.GetAttribute("group") == "" || c.GetAttribute("group") == e.GetAttribute("my_grp_name")));
        bool SharedWith(XmlElement e, string user) => Is(e, "my_shared") && ContactOf(e, user);
        bool CanRead(XmlElement e, string user) =>
            e.GetAttribute("my_owner") == user || e.GetAttribute("my_owner") == LibraryUser || InGroup(e.GetAttribute("my_grp_id"), user, false) || SharedWith(e, user);
        bool CanWrite(XmlElement e, string user) =>
            e.GetAttribute("my_owner") == user || InGroup(e.GetAttribute("my_grp_id"), user, true) || (SharedWith(e, user) && e.GetAttribute("my_edited_by") == user);

        // An entry as the client's FS_Attribute reads it, without the server's own (srv_) marks.
        static string Attrs(XmlElement e) =>
            string.Concat(e.Attributes.Cast<XmlAttribute>().Where(a => !a.Name.StartsWith("srv_")).Select(a => $" {a.Name}=\"{Esc(a.Value)}\""));
        static string Bare(XmlElement e) => $"<{e.LocalName}{Attrs(e)}></{e.LocalName}>";

        // A listing: the entries as a tree (by my_dir_id) inside a fileSys element.
        string FileSys(string owner, IEnumerable<XmlElement> list)
        {
            var entries = list.ToList();
            var ids = new HashSet<string>(entries.Select(e => e.GetAttribute("my_file_id").ToLowerInvariant()));
            Func<string, string> below = null;
            below = parent => string.Concat(entries.Where(e => (ids.Contains(e.GetAttribute("my_dir_id").ToLowerInvariant()) ? e.GetAttribute("my_dir_id").ToLowerInvariant() : "") == parent)
                .Select(e => e.LocalName == "dir" ? $"<dir{Attrs(e)}>{below(e.GetAttribute("my_file_id").ToLowerInvariant())}</dir>" : Bare(e)));
            long modified = entries.Select(e => long.TryParse(e.GetAttribute("my_modified"), out long t) ? t : 0).DefaultIfEmpty(DateTime.UtcNow.Ticks).Max();
            return $"<fileSys my_file_name=\"{Esc(owner)}\" my_modified=\"{modified}\">{below("")}</fileSys>";
        }

        IEnumerable<XmlElement> Subtree(XmlElement e)
        {
            var ret = new List<XmlElement> { e };
            foreach (var c in Entries.Where(c => string.Equals(c.GetAttribute("my_dir_id"), e.GetAttribute("my_file_id"), StringComparison.OrdinalIgnoreCase) && c != e)) ret.AddRange(Subtree(c));
            return ret;
        }

        string Contact(long groupId, string user, string group, bool canEdit)
        {
            var a = Account(user);
            string image = a?.GetAttribute("image") ?? "";
            return $"<obj><long>{groupId}</long><name>{Esc(user)}</name><misc>{Esc(group)}</misc><misc1>{Esc(a?.GetAttribute("nick"))}</misc1><bool>{canEdit}</bool>"
                + (image != "" ? $"<image>{image}</image>" : "") + "</obj>";
        }
        static string GroupObj(XmlElement g, bool canEdit) =>
            $"<obj><name>{Esc(g.GetAttribute("name"))}</name><int>{g.GetAttribute("id")}</int><bool>{canEdit}</bool><owner>{Esc(g.GetAttribute("owner"))}</owner></obj>";
        string UserInfo(XmlElement a) =>
            $"<content><misc1>{Esc(a.GetAttribute("nick"))}</misc1><misc2>{Status(a)}</misc2>" + (a.GetAttribute("image") != "" ? $"<image>{a.GetAttribute("image")}</image>" : "") + "</content>";

        void RenameRootDir(string user, string oldNick, string newNick)
        {
            foreach (var d in All("dir").Where(d => d.GetAttribute("my_owner") == user && d.GetAttribute("my_dir_id") == "" && d.GetAttribute("my_file_name") == oldNick))
                d.SetAttribute("my_file_name", newNick);
        }

        void DropAccount(string user)
        {
            foreach (var e in Entries.Where(e => e.GetAttribute("my_owner") == user)) { File.Delete(ContentPath(e)); e.ParentNode.RemoveChild(e); }
            foreach (var g in All("group").Where(g => g.GetAttribute("owner") == user)) g.ParentNode.RemoveChild(g);
            foreach (var g in All("group")) { var m = Member(g, user); m?.ParentNode.RemoveChild(m); }
            foreach (var c in All("contact").Where(c => c.GetAttribute("owner") == user || c.GetAttribute("user") == user)) c.ParentNode.RemoveChild(c);
            var a = Account(user);
            a?.ParentNode.RemoveChild(a);
        }

        void RenameAccount(string from, string to)
        {
            foreach (var e in Entries) foreach (var attr in new[] { "my_owner", "my_edited_by" }) if (e.GetAttribute(attr) == from) e.SetAttribute(attr, to);
            foreach (var g in All("group")) { if (g.GetAttribute("owner") == from) g.SetAttribute("owner", to); Member(g, from)?.SetAttribute("user", to); }
            foreach (var c in All("contact")) foreach (var attr in new[] { "owner", "user" }) if (c.GetAttribute(attr) == from) c.SetAttribute(attr, to);
            Account(from).SetAttribute("name", to);
        }

        // ---------------------------------------------------------------- commands
        class Fail : Exception { public Fail(string why) : base(why) { } }

        /// <summary>
        /// Does one command for the session. Returns the reply's content (null: no reply), or
        /// throws Fail with the error reason.
        /// </summary>
        string Handle(Session s, XmlElement cmd, string name, List<(Session, string)> pushes)
        {
            string me = s.User, who = Key(cmd.GetAttribute("my_user_name"));
            XmlElement file = cmd.ChildNodes.OfType<XmlElement>().FirstOrDefault(n => n.LocalName == "file");
            XmlElement holder = cmd.ChildNodes.OfType<XmlElement>().FirstOrDefault(n => n.LocalName == "content") ?? cmd;
            string Child(string tag) => holder.ChildNodes.OfType<XmlElement>().FirstOrDefault(n => n.LocalName == tag)?.InnerText ?? "";
            bool Flag() => string.Equals(Child("bool"), "true", StringComparison.OrdinalIgnoreCase);
            XmlElement Existing() => Entry(file?.GetAttribute("my_file_id") ?? "") ?? throw new Fail("FileNotFound");
            XmlElement MyGroup()
            {
                uint.TryParse(cmd.GetAttribute("my_group_id"), out uint id);
                string owner = Child("name") != "" && name == "Get_GroupUsers" ? Key(Child("name")) : me;
                return (id != 0 ? Group(id) : null) ?? All("group").FirstOrDefault(g => g.GetAttribute("owner") == owner && g.GetAttribute("name") == cmd.GetAttribute("my_group")) ?? throw new Fail("GroupDoesNotExist");
            }
            XmlElement OwnGroup() { var g = MyGroup(); if (g.GetAttribute("owner") != me) throw new Fail("NotGroupOwner"); return g; }
            XmlElement Acct(string user) => Account(user) ?? throw new Fail("UserDoesNotExist");
            // Tells the others who see the entry (or saw it before the change) that it changed.
            // A changed content goes with the notice: the client reloads an open file from it.
            void Notify(XmlElement e, string notify, List<Session> before = null)
            {
                string attrs = Attrs(e).Replace($" my_notify=\"{Esc(e.GetAttribute("my_notify"))}\"", "");
                string content = notify == "mod" && File.Exists(ContentPath(e)) ? File.ReadAllText(ContentPath(e)) : "";
                foreach (var o in Sessions().Where(o => o != s && o.User != null && (CanRead(e, o.User) || (before?.Contains(o) ?? false))))
                    pushes.Add((o, $"<cloud my_cmd=\"PushNotify_App\" my_cmd_id=\"10101010\"><file{attrs} my_notify=\"{notify}\">{content}</file></cloud>"));
            }

            switch (name)
            {
                case "GetServerUrl":
                    return $"<content><misc>{((IPEndPoint)s.Client.Client.LocalEndPoint).Address}</misc><misc1>Local</misc1></content>";
                case "GetAcctStatus": { var a = Acct(who); return $"<content><misc>{Status(a)}</misc><misc1>{Esc(a.GetAttribute("nick"))}</misc1></content>"; }
                case "ServerCheck":
                    return $"<int>{Sessions().Count(o => o.User != null)}</int>";
                case "Ping":
                case "Disconnect":
                    return "";
                case "Connect_DataTooCloud":
                    {
                        var a = Acct(who);
                        if (a.GetAttribute("hash") != cmd.GetAttribute("my_password")) throw new Fail("InvalidPass");
                        if (!Is(a, "validated")) throw new Fail("UserNotValidated");
                        // The session signed in elsewhere gets the notice, then is closed a moment later: the
                        // client drops a notice still queued when its socket closes.
                        if (!Is(a, "admin"))
                            foreach (var old in Sessions().Where(o => o != s && o.User == who))
                            {
                                old.Push($"<cloud my_cmd=\"PushNotify_App\" my_cmd_id=\"10101010\"><misc>AnotherUser</misc></cloud>");
                                old.User = null;
                                System.Threading.Tasks.Task.Delay(500).ContinueWith(_ => old.Close());
                            }
                        s.User = who; s.Admin = Is(a, "admin");
                        return "";
                    }
            }
            if (me == null) throw new Fail("NotLoggedIn");

            switch (name)
            {
                // ---------------------------------------------------------------- accounts (admin)
                case "Add_User":
                case "Send_VerifyCode":
                case "SetValidatedUser":
                case "ResetPassword":
                case "DeleteAccount":
                    if (!s.Admin) throw new Fail("NotAdmin");
                    switch (name)
                    {
                        case "Add_User":
                            {
                                if (Account(who) != null) throw new Fail("UserAlreadyExists");
                                string nick = Child("misc") != "" ? Child("misc") : who;
                                Add("account", "name", who, "hash", cmd.GetAttribute("my_password"), "nick", nick, "validated", (!Flag()).ToString(), "email", Child("misc1"));
                                Add("dir", "my_file_name", nick, "my_file_id", Guid.NewGuid().ToString(), "my_owner", who, "my_loc", "cloud_my", "my_type", "directory", "my_modified", Now);
                                return "";
                            }
                        case "Send_VerifyCode":
                            {
                                var r = new Random();
                                // Six digits: the client strips spaces and dashes from the code typed and compares it with this one as sent.
                                string code = r.Next(100000, 1000000).ToString();
                                Acct(who).SetAttribute("code", code);
                                return code;
                            }
                        case "SetValidatedUser": { var a = Acct(who); a.SetAttribute("validated", "True"); a.RemoveAttribute("code"); return ""; }
                        case "ResetPassword": Acct(who).SetAttribute("hash", Hash(who, DefaultPassword)); return "";
                        default:
                            if (Acct(who).GetAttribute("hash") != cmd.GetAttribute("my_password")) throw new Fail("InvalidPass");
                            DropAccount(who);
                            return "";
                    }

                // ---------------------------------------------------------------- own account
                // Only the admin asks about others; a user's request may carry a stale name.
                case "GetUserInfo": return UserInfo(Acct(s.Admin ? who : me));
                case "PutUserInfo":
                    {
                        var a = Acct(me);
                        var content = cmd.ChildNodes.OfType<XmlElement>().FirstOrDefault(n => n.LocalName == "content");
                        foreach (XmlElement c in content?.ChildNodes.OfType<XmlElement>() ?? Enumerable.Empty<XmlElement>())
                        {
                            if (c.LocalName == "misc1") { RenameRootDir(me, a.GetAttribute("nick"), c.InnerText); a.SetAttribute("nick", c.InnerText); }
                            if (c.LocalName == "image") a.SetAttribute("image", c.InnerText);
                            if (c.LocalName == "bool" && string.Equals(c.InnerText, "true", StringComparison.OrdinalIgnoreCase)) a.SetAttribute("image", "");
                        }
                        return UserInfo(a);
                    }
                case "SetNickname": { var a = Acct(me); RenameRootDir(me, a.GetAttribute("nick"), Child("name")); a.SetAttribute("nick", Child("name")); return ""; }
                case "SetClassName": Acct(me).SetAttribute("class", Child("name")); return "";
                case "SetPassword":
                    {
                        var a = Acct(me);
                        if (a.GetAttribute("hash") != cmd.InnerText.Trim()) throw new Fail("InvalidPass");
                        a.SetAttribute("hash", cmd.GetAttribute("my_password"));
                        return "";
                    }
                case "Change_Username":
                    {
                        string to = Key(Child("name"));
                        if (Acct(me).GetAttribute("hash") != cmd.GetAttribute("my_password")) throw new Fail("InvalidPass");
                        if (to == "" || Account(to) != null) throw new Fail("UserAlreadyExists");
                        RenameAccount(me, to);
                        // The password hash is salted with the name, so the renamed account gets the default password.
                        Account(to).SetAttribute("hash", Hash(to, DefaultPassword));
                        s.User = to;
                        return "";
                    }
                case "Push_JiraFile":
                    Directory.CreateDirectory(Path.Combine(DataDir, "bugs"));
                    File.WriteAllText(Path.Combine(DataDir, "bugs", $"{me}-{DateTime.UtcNow.Ticks}.xml"), cmd.OuterXml);
                    return "";
                case "VoicePush":
                    Directory.CreateDirectory(Path.Combine(DataDir, "voice"));
                    File.WriteAllText(Path.Combine(DataDir, "voice", $"{me}-{DateTime.UtcNow.Ticks}.b64"), cmd.InnerText);
                    return null;
                case "Get_EqSolution":
                    {
                        var sols = Solver.SolveForY(cmd.InnerText);
                        return sols == null ? "<misc>NoSolution</misc>" : "<list>" + string.Concat(sols.Select(x => $"<obj><![CDATA[{x}]]></obj>")) + "</list>";
                    }

                // ---------------------------------------------------------------- groups
                case "Add_Group":
                    {
                        string gname = cmd.GetAttribute("my_group");
                        if (gname == "") throw new Fail("InvalidCmd");
                        if (All("group").Any(g => g.GetAttribute("owner") == me && g.GetAttribute("name") == gname)) throw new Fail("GroupAlreadyExists");
                        string id = state.DocumentElement.GetAttribute("next_group");
                        state.DocumentElement.SetAttribute("next_group", (uint.Parse(id) + 1).ToString());
                        Add("group", "id", id, "name", gname, "owner", me);
                        // The group's folder, "nick:group", holds its files; its members list it as theirs.
                        Add("dir", "my_file_name", $"{Acct(me).GetAttribute("nick")}:{gname}", "my_file_id", Guid.NewGuid().ToString(), "my_owner", me,
                            "my_grp_id", id, "my_grp_name", gname, "my_loc", "cloud_my", "my_type", "directory", "my_modified", Now);
                        return $"<int>{id}</int>";
                    }
                case "Delete_Group": { var g = OwnGroup(); g.ParentNode.RemoveChild(g); return ""; }
                case "Add_UserToGroup":
                case "Set_CanEditGrp":
                    {
                        var g = OwnGroup();
                        string user = Key(Child("name"));
                        Acct(user);
                        var m = Member(g, user);
                        if (m == null && name == "Set_CanEditGrp") throw new Fail("UserNotInGroup");
                        m ??= (XmlElement)g.AppendChild(state.CreateElement("member"));
                        m.SetAttribute("user", user);
                        m.SetAttribute("can_edit", Flag().ToString());
                        return "";
                    }
                case "RemoveUserFromGroup": { var m = Member(OwnGroup(), Child("name")) ?? throw new Fail("UserNotInGroup"); m.ParentNode.RemoveChild(m); return ""; }
                case "Delete_GroupUsers": { var g = OwnGroup(); foreach (var m in Members(g)) g.RemoveChild(m); return ""; }
                case "Get_Groups": return "<list>" + string.Concat(All("group").Where(g => g.GetAttribute("owner") == me).Select(g => GroupObj(g, true))) + "</list>";
                case "Get_GroupsImIn": return "<list>" + string.Concat(All("group").Select(g => (g, m: Member(g, me))).Where(x => x.m != null).Select(x => GroupObj(x.g, Is(x.m, "can_edit")))) + "</list>";
                case "Get_GroupUsers":
                    {
                        var g = MyGroup();
                        if (!InGroup(g.GetAttribute("id"), me, false)) throw new Fail("NotInGroup");
                        return "<list>" + string.Concat(Members(g).Select(m => Contact(long.Parse(g.GetAttribute("id")), m.GetAttribute("user"), g.GetAttribute("name"), Is(m, "can_edit")))) + "</list>";
                    }

                // ---------------------------------------------------------------- share contacts
                case "Add_ShareContact":
                    {
                        string user = Key(Child("name"));
                        Acct(user);
                        var c = All("contact").FirstOrDefault(x => x.GetAttribute("owner") == me && x.GetAttribute("user") == user) ?? Add("contact", "owner", me, "user", user);
                        c.SetAttribute("group", Child("misc"));
                        c.SetAttribute("enabled", Flag().ToString());
                        return "";
                    }
                case "Del_ShareContact":
                    {
                        var c = All("contact").FirstOrDefault(x => x.GetAttribute("owner") == me && x.GetAttribute("user") == Key(Child("name"))) ?? throw new Fail("NoSuchContact");
                        c.ParentNode.RemoveChild(c);
                        return "";
                    }
                case "Del_ShareContactAll":
                    foreach (var c in All("contact").Where(x => x.GetAttribute("owner") == me)) c.ParentNode.RemoveChild(c);
                    return "";
                case "Mod_ShareContact":
                    {
                        string owner = Key(Child("owner")), user = Key(Child("name"));
                        if (me != owner && me != user) throw new Fail("NoAccess");
                        var c = All("contact").FirstOrDefault(x => x.GetAttribute("owner") == owner && x.GetAttribute("user") == user) ?? throw new Fail("NoSuchContact");
                        c.SetAttribute("enabled", Flag().ToString());
                        return "";
                    }
                case "Sync_Contacts":
                    // Contacts and members whose accounts are gone are dropped.
                    foreach (var c in All("contact").Where(x => Account(x.GetAttribute("user")) == null || Account(x.GetAttribute("owner")) == null)) c.ParentNode.RemoveChild(c);
                    foreach (var g in All("group")) foreach (var m in Members(g).Where(m => Account(m.GetAttribute("user")) == null)) g.RemoveChild(m);
                    return "";
                case "Get_ShareFileUsers":
                    return "<list>" + string.Concat(All("contact").Where(c => c.GetAttribute("owner") == me).Select(c => Contact(0, c.GetAttribute("user"), c.GetAttribute("group"), Is(c, "enabled")))) + "</list>";
                case "Get_AllContacts":
                    {
                        var list = new List<(long, string, string, bool)>();
                        list.AddRange(All("contact").Where(c => c.GetAttribute("owner") == me).Select(c => (0L, c.GetAttribute("user"), c.GetAttribute("group"), Is(c, "enabled"))));
                        list.AddRange(All("contact").Where(c => c.GetAttribute("user") == me).Select(c => (0L, c.GetAttribute("owner"), c.GetAttribute("group"), false)));
                        foreach (var g in All("group").Where(g => InGroup(g.GetAttribute("id"), me, false)))
                        {
                            long id = long.Parse(g.GetAttribute("id"));
                            list.Add((id, g.GetAttribute("owner"), g.GetAttribute("name"), true));
                            list.AddRange(Members(g).Select(m => (id, m.GetAttribute("user"), g.GetAttribute("name"), Is(m, "can_edit"))));
                        }
                        return "<list>" + string.Concat(list.Where(x => x.Item2 != me).GroupBy(x => (x.Item1, x.Item2)).Select(x => x.First()).Select(x => Contact(x.Item1, x.Item2, x.Item3, x.Item4))) + "</list>";
                    }

                // ---------------------------------------------------------------- files
                case "FileNew":
                case "DirNew":
                    {
                        if (file == null) throw new Fail("InvalidCmd");
                        string id = file.GetAttribute("my_file_id");
                        if (id == "") file.SetAttribute("my_file_id", id = Guid.NewGuid().ToString());
                        if (Entry(id) != null) throw new Fail("FileAlreadyExists");
                        if (file.GetAttribute("my_grp_id") != "" && !InGroup(file.GetAttribute("my_grp_id"), me, true)) throw new Fail("NoAccess");
                        var e = state.CreateElement(name == "DirNew" ? "dir" : "file");
                        foreach (XmlAttribute a in file.Attributes) e.SetAttribute(a.Name, a.Value);
                        e.SetAttribute("my_owner", me);
                        if (e.GetAttribute("my_modified") == "") e.SetAttribute("my_modified", Now);
                        state.DocumentElement.AppendChild(e);
                        if (file.InnerXml != "") File.WriteAllText(ContentPath(e), file.InnerXml);
                        return Bare(e);
                    }
                case "FilePut_xml":
                case "SystemFilePut_xml":
                case "FilePush_xml":
                    {
                        if (file == null) throw new Fail("InvalidCmd");
                        var e = Entry(file.GetAttribute("my_file_id"));
                        if (e == null)
                        {
                            e = (XmlElement)state.DocumentElement.AppendChild(state.CreateElement("file"));
                            e.SetAttribute("my_file_name", file.GetAttribute("my_file_name"));
                            e.SetAttribute("my_owner", me);
                        }
                        if (!CanWrite(e, me) || Is(e, "srv_purged")) throw new Fail("NoAccess");
                        foreach (XmlAttribute a in file.Attributes) if (a.Name != "my_file_name" && a.Name != "my_owner") e.SetAttribute(a.Name, a.Value);
                        if (name == "SystemFilePut_xml") e.SetAttribute("my_system", "True");
                        if (e.GetAttribute("my_modified") == "") e.SetAttribute("my_modified", Now);
                        File.WriteAllText(ContentPath(e), file.InnerXml);
                        Notify(e, "mod");
                        return name == "FilePush_xml" ? null : Bare(e);
                    }
                case "FileGet_xml":
                    {
                        var e = Existing();
                        if (!CanRead(e, me) || Is(e, "srv_purged")) throw new Fail("NoAccess");
                        string content = File.Exists(ContentPath(e)) ? File.ReadAllText(ContentPath(e)) : "";
                        return $"<file{Attrs(e)}>{content}</file>";
                    }
                case "Rename":
                    {
                        var e = Existing();
                        if (!CanWrite(e, me)) throw new Fail("NoAccess");
                        e.SetAttribute("my_file_name", file.GetAttribute("my_file_name"));
                        e.SetAttribute("my_modified", Now);
                        return Bare(e);
                    }
                case "Update_Dir":
                    {
                        var e = Existing();
                        if (!CanWrite(e, me)) throw new Fail("NoAccess");
                        foreach (XmlAttribute a in file.Attributes) if (a.Name != "my_file_name" && a.Name != "my_owner") e.SetAttribute(a.Name, a.Value);
                        return Bare(e);
                    }
                case "Delete_File":
                case "PermDelete_File":
                case "Undelete":
                    {
                        var e = Existing();
                        if (e.GetAttribute("my_owner") != me && !InGroup(e.GetAttribute("my_grp_id"), me, true)) throw new Fail("NoAccess");
                        if (name == "Undelete" && Is(e, "srv_purged")) throw new Fail("FileNotFound");
                        foreach (var x in Subtree(e))
                        {
                            if (name == "Undelete") x.RemoveAttribute("my_deleted"); else x.SetAttribute("my_deleted", "True");
                            if (name == "PermDelete_File") { x.SetAttribute("srv_purged", "True"); File.Delete(ContentPath(x)); }
                            x.SetAttribute("my_modified", Now);
                        }
                        return Bare(e);
                    }
                case "EditRequest":
                    {
                        var e = Existing();
                        string want = Key(cmd.GetAttribute("misc")), owner = e.GetAttribute("my_owner"), editor = e.GetAttribute("my_edited_by");
                        // Handing the editing back to the owner is open to those it was shared with, also once unshared.
                        if (!CanRead(e, me) && !(want == owner && ContactOf(e, me))) throw new Fail("NoAccess");
                        if (want == owner || editor == "" || editor == owner || editor == want) e.SetAttribute("my_edited_by", want);
                        Notify(e, "editby");
                        return Bare(e);
                    }
                case "SetShareFile":
                case "SetHelpFlag":
                    {
                        var e = Existing();
                        // The owner shares and unshares; one it is shared with may stop the sharing, and raises
                        // or lowers the help flag (also as the sharing stops).
                        bool may = e.GetAttribute("my_owner") == me
                            || (name == "SetShareFile" ? !Flag() && CanRead(e, me) : CanRead(e, me) || ContactOf(e, me));
                        if (!may) throw new Fail("NoAccess");
                        var before = Sessions().Where(o => o.User != null && CanRead(e, o.User)).ToList();
                        if (name == "SetShareFile") e.SetAttribute("my_shared", Flag().ToString());
                        else e.SetAttribute("my_helpFlag", file.GetAttribute("my_helpFlag") == "" ? "False" : file.GetAttribute("my_helpFlag"));
                        Notify(e, name == "SetShareFile" ? "share" : "helpflag", before);
                        return Bare(e);
                    }
                case "FileList":
                    {
                        uint.TryParse(cmd.GetAttribute("my_group_id"), out uint gid);
                        string user = Child("name") != "" ? Key(Child("name")) : me;
                        var live = Entries.Where(e => !Is(e, "my_deleted") && !Is(e, "my_system"));
                        if (gid != 0)
                        {
                            if (!InGroup(gid.ToString(), me, false)) throw new Fail("NotInGroup");
                            return FileSys(Group(gid).GetAttribute("owner"), live.Where(e => e.GetAttribute("my_grp_id") == gid.ToString()));
                        }
                        if (user != me && user != LibraryUser) throw new Fail("NoAccess");
                        return FileSys(user, live.Where(e => e.GetAttribute("my_owner") == user && e.GetAttribute("my_grp_id") == ""));
                    }
                case "FileListDeleted":
                case "FileListRecycled":
                    return FileSys(me, Entries.Where(e => e.GetAttribute("my_owner") == me && Is(e, "my_deleted") && (name == "FileListDeleted" || !Is(e, "srv_purged")))
                        .Select(e => { var c = (XmlElement)e.CloneNode(false); c.RemoveAttribute("my_dir_id"); return c; }));
                case "ShareFileList":
                    return FileSys(me, Entries.Where(e => e.LocalName == "file" && !Is(e, "my_deleted") && e.GetAttribute("my_owner") != me && SharedWith(e, me)));
                case "SystemFileList":
                    return FileSys(me, Entries.Where(e => e.GetAttribute("my_owner") == me && Is(e, "my_system") && !Is(e, "my_deleted")));
            }
            throw new Fail("InvalidCmd");
        }

        List<Session> Sessions() { lock (gate) return sessions.ToList(); }

        /// <summary>One request in, its reply out (and any pushes to the others).</summary>
        internal string Process(Session s, string text)
        {
            XmlElement cmd;
            try
            {
                var doc = new XmlDocument { PreserveWhitespace = true };
                // As the client does: a bare '&' stands as "@@".
                doc.LoadXml(text.Replace("&", "@@"));
                cmd = doc.DocumentElement;
            }
            catch (XmlException) { return null; }
            string name = cmd.GetAttribute("my_cmd");
            string reply, err = null;
            var pushes = new List<(Session, string)>();
            lock (gate)
            {
                try { reply = Handle(s, cmd, name, pushes); }
                catch (Fail f) { reply = ""; err = f.Message; }
                if (dirty) Save();
            }
            foreach (var (o, xml) in pushes) o.Push(xml);
            if (reply == null) return null;
            return $"<cloud my_cmd=\"{(err == null ? "Resp_Success" : "Resp_Fail")}\" my_pending=\"{Esc(name)}\""
                + (err == null ? "" : $" my_eErr=\"ErrReason.{err}\"") + $" my_clientKey=\"{s.Key}\" my_cmd_id=\"{Esc(cmd.GetAttribute("my_cmd_id"))}\""
                + $" my_time=\"UTC_{DateTime.UtcNow:yyyy:MM:d__HH:mm:ss:fff}\"" + (s.User != null ? $" my_user_name=\"{Esc(s.User)}\"" : "") + $">{reply}</cloud>";
        }

        internal void Remove(Session s) { lock (gate) sessions.Remove(s); }

        // ---------------------------------------------------------------- framing
        internal class Session
        {
            readonly Server server;
            public readonly TcpClient Client;
            public string User;
            public bool Admin;
            public readonly long Key = DateTime.UtcNow.Ticks;
            readonly object sendLock = new object();

            public Session(Server server, TcpClient client) { this.server = server; Client = client; Client.NoDelay = true; }

            public void Run()
            {
                try
                {
                    var stream = Client.GetStream();
                    while (true)
                    {
                        byte[] header = Read(stream, HeaderSig.Length + 4);
                        if (header == null || !header.Take(HeaderSig.Length).SequenceEqual(HeaderSig)) break;
                        int count = BitConverter.ToInt32(header, HeaderSig.Length);
                        byte[] body = count > 0 ? Read(stream, count) : null;
                        if (body == null) break;
                        string text = Encoding.UTF8.GetString(Unzip(body));
                        string sig = new[] { SigConnect, SigFromClient, SigResponse }.FirstOrDefault(text.StartsWith);
                        if (sig == null) break;
                        string reply = server.Process(this, text.Substring(sig.Length));
                        if (reply != null) Send(SigResponse + reply);
                        if (text.Contains("my_cmd=\"Disconnect\"")) break;
                    }
                }
                catch (IOException) { }
                catch (SocketException) { }
                catch (ObjectDisposedException) { }
                Close();
            }

            public void Push(string xml) => Send(SigFromCld + xml);

            void Send(string text)
            {
                using (var ms = new MemoryStream())
                {
                    using (var zip = new GZipStream(ms, CompressionLevel.Optimal)) { var b = Encoding.UTF8.GetBytes(text); zip.Write(b, 0, b.Length); }
                    byte[] payload = ms.ToArray();
                    // One write: the client reads the 16-byte header in a single receive.
                    byte[] packet = HeaderSig.Concat(BitConverter.GetBytes(payload.Length)).Concat(payload).ToArray();
                    try { lock (sendLock) Client.GetStream().Write(packet, 0, packet.Length); }
                    catch (Exception) { }
                }
            }

            public void Close() { Client.Close(); server.Remove(this); }

            static byte[] Read(Stream stream, int count)
            {
                byte[] buf = new byte[count];
                for (int got = 0, n; got < count; got += n)
                    if ((n = stream.Read(buf, got, count - got)) <= 0) return null;
                return buf;
            }

            static byte[] Unzip(byte[] data)
            {
                try
                {
                    using (var zip = new GZipStream(new MemoryStream(data), CompressionMode.Decompress))
                    using (var ms = new MemoryStream()) { zip.CopyTo(ms); return ms.ToArray(); }
                }
                catch (InvalidDataException) { return data; }   // not gzip: taken as sent, as the client does
            }
        }
    }
}
