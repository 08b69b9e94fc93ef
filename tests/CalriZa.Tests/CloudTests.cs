/*
 * Runs the client's cloud calls against a local server, started once for the test class.
 * CloudServerFixture starts a Server over a fresh temporary folder at the client's port and points
 * both client server addresses at the loopback address. On disposal it drops the connected mode,
 * clears both static client sockets, stops the server and deletes the folder. SignIn resets the
 * user socket and the connected mode before each connect, so one test can switch between accounts.
 * The tests cover registration, sign-in refusals, putting and fetching files, group sharing with
 * edit handover, account payment status, and closing a client whose connection dropped under a
 * blocked read.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using CloudServer;
using FenvaTra;
using TMA_Cloud;
using Xunit;

namespace CalriZa.Tests
{
    /// <summary>The stand-in cloud server on this machine, at the client's port, for the class's tests.</summary>
    public sealed class CloudServerFixture : IDisposable
    {
        /// <summary>
        /// Shared by every test of the class; SetPaid on it changes account state on the server
        /// side directly.
        /// </summary>
        public readonly Server Server;
        /// <summary>
        /// A new folder name for each fixture instance, deleted recursively in Dispose.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "calriza-cloud-" + Guid.NewGuid().ToString("N"));

        public CloudServerFixture()
        {
            // Uses the same port constant the client connects to, so the client reaches this
            // server without other changes.
            Server = new Server(dir, xCloud.kCloud_Port_0);
            Server.Start();
            // The URL server is this machine, as the program's App.config sets it.
            MyHTTP.kTMA_Cld_Url_ipAddr_myVm = new byte[] { 127, 0, 0, 1 };
            MyHTTP.kTMA_Cld_Url_ipAddr_myVM1 = new byte[] { 127, 0, 0, 1 };
        }

        public void Dispose()
        {
            // xCloud's clients and APP.Modes are static, so what the tests leave on them is reset
            // here before the server stops and its folder goes.
            CloudTests.SetConnected(false);
            xCloud.clrSocket("", xCloud.myClient_User);
            xCloud.clrSocket("", xCloud.myClient_Admin);
            Server.Stop();
            Directory.Delete(dir, true);
        }
    }

    public class CloudTests : IClassFixture<CloudServerFixture>
    {
        /// <summary>
        /// Prefix passed as the first argument of every client call these tests make.
        /// </summary>
        const string I = "test: ";
        readonly Server server;

        public CloudTests(CloudServerFixture fixture)
        {
            server = fixture.Server;
        }

        /// <summary>
        /// The connect always starts from a disconnected, cleared user socket, so a later call
        /// signs in as a new account rather than reusing a session. The connected mode follows the
        /// result, and Current_Login.UserName is set even when the connect fails; err carries the
        /// server's reason, which tests match by prefix.
        /// </summary>
        static bool SignIn(string user, string pass, out string err)
        {
            SetConnected(false);
            xCloud.clrSocket(I, xCloud.myClient_User);
            bool ok = xCloud.ConnectToCloud(I, eCloudCmd.Connect_DataTooCloud, xCloud.myClient_User, user, pass, out _, out err);
            SetConnected(ok);
            MyCntx.Current_Login.UserName = user;
            return ok;
        }

        /// <summary>
        /// Internal so the fixture's Dispose can turn the mode off.
        /// </summary>
        internal static void SetConnected(bool on) => APP.Modes.setConnected_User(I, on);

        /// <summary>
        /// The fresh Guid file id is what the list assertions look for; group is null for a file
        /// that is not shared.
        /// </summary>
        static MyFileInfo NewFile(string user, string name, CloudML.MyGroup group = null) =>
            MyFileInfo.createInfoForFile(user, 0, group, name, Guid.NewGuid(), null, false, false, eFileLoc.cloud_my, eFSPermission.read_write, eFileType.equation);

        /// <summary>
        /// Stored page content with entities written after @@, compared character for character
        /// after a round trip.
        /// </summary>
        const string Page = "<my_project><list><obj><my_page><my_section><mi>@@x;</mi><mo>@@equals;</mo><mn>@@3;</mn></my_section></my_page></obj></list></my_project>";

        [Fact]
        public void Register_then_sign_in()
        {
            string user = ProgramHarness.NewUser("reg");
            Assert.True(xCloud.CreateUser(I, user, out string err), err);
            // A created but unvalidated user is refused until a verify code is sent and the user
            // is marked validated.
            Assert.False(SignIn(user, xCloud.kDefaultPassword, out err));
            Assert.StartsWith("UserNotValidated", err);
            Assert.NotEqual("", xCloud.Send_VerifyCode(I, user, out err));
            Assert.True(xCloud.Send_ValidatedUser(I, user, out err), err);
            Assert.True(SignIn(user, xCloud.kDefaultPassword, out err), err);
        }

        [Fact]
        public void Wrong_password_is_refused_with_InvalidPass()
        {
            string user = ProgramHarness.Register("pw");
            Assert.False(SignIn(user, "not-the-password", out string err));
            Assert.StartsWith("InvalidPass", err);
            // A name never registered gets UserDoesNotExist, not InvalidPass.
            Assert.False(SignIn(ProgramHarness.NewUser("nobody"), "x", out err));
            Assert.StartsWith("UserDoesNotExist", err);
        }

        [Fact]
        public void A_file_put_is_listed_and_comes_back_unchanged()
        {
            string user = ProgramHarness.Register("file");
            Assert.True(SignIn(user, xCloud.kDefaultPassword, out string err), err);
            MyFileInfo fi = NewFile(user, "Put.tma");
            // The file is created on the cloud before its contents are put.
            Assert.True(xCloud.CreateCloudFileOrDir(I, fi, out err), err);
            Assert.True(xCloud.PutCloudFile(I, fi, Page, out err), err);

            Assert.True(xCloud.GetCloud_FileList_xml(I, out string list, out _, out err), err);
            Assert.Contains(fi.FileID.ToString(), list);

            // The returned text still carries the attributes; decodeFileAttributes strips them so
            // the contents can equal Page.
            string got = xCloud.GetCloudFile(I, fi, out FS_Attribute attrs, out err);
            Assert.Equal(fi.FileID, attrs.fileID);
            xCloud.decodeFileAttributes(I, got, out string contents);
            Assert.Equal(Page, contents);
        }

        [Fact]
        public void A_file_shared_with_a_contact_in_a_group_reaches_the_contact()
        {
            // Owner shares, contact joins the group, outsider stays out of it.
            string owner = ProgramHarness.Register("own"), contact = ProgramHarness.Register("mem"), outsider = ProgramHarness.Register("out");
            Assert.True(SignIn(owner, xCloud.kDefaultPassword, out string err), err);
            Assert.True(xCloud.Add_GroupName(I, "Class", out err, out _), err);
            MyLinkedList<CloudML.MyGroup> groups = xCloud.Get_MyGroups_List(I, owner, out err);
            Assert.Equal(1, groups.Count);
            CloudML.MyGroup group = groups.AtIndex(0);
            Assert.True(xCloud.Add_FilesUserToGroup(I, group, new CloudML.MyGroupContact(group.id, contact, 0, "", false, null), out err, out bool existed), err);
            Assert.True(existed);
            MyFileInfo fi = NewFile(owner, "Shared.tma", group);
            Assert.True(xCloud.CreateCloudFileOrDir(I, fi, out err), err);
            Assert.True(xCloud.PutCloudFile(I, fi, Page, out err), err);

            Assert.True(SignIn(contact, xCloud.kDefaultPassword, out err), err);
            MyLinkedList<CloudML.MyGroup> imIn = xCloud.Get_GroupsImIn_List(I, contact, out err);
            Assert.Equal(1, imIn.Count);
            Assert.Equal(group.id, imIn.AtIndex(0).id);
            // The contact lists the file through the group it was added to.
            Assert.True(xCloud.GetCloud_FileList_xml(I, "", imIn.AtIndex(0), out string list, out _, out err), err);
            Assert.Contains(fi.FileID.ToString(), list);
            xCloud.decodeFileAttributes(I, xCloud.GetCloudFile(I, fi, out _, out err), out string contents);
            Assert.Equal(Page, contents);
            // the contact takes the editing and hands it back to the owner
            Assert.True(xCloud.PermReq_ofShareFile(I, fi, out _));
            // Taking and handing back the edit changes EditedBy on the same MyFileInfo.
            Assert.Equal(contact, fi.EditedBy);
            Assert.True(xCloud.PermReqOff_ofShareFile(I, fi, out _));
            Assert.Equal(owner, fi.EditedBy);

            Assert.True(SignIn(outsider, xCloud.kDefaultPassword, out err), err);
            // A user outside the group gets null instead of contents.
            Assert.Null(xCloud.GetCloudFile(I, fi, out _, out err));
        }

        [Fact]
        public void Account_status_is_unpaid_until_set_paid()
        {
            string user = ProgramHarness.Register("acct");
            // reached is true when the server answered, so the false result means unpaid rather
            // than unreachable.
            Assert.False(xCloud.IsUserUpToDate(I, user, out bool reached));
            Assert.True(reached);
            server.SetPaid(user, true);
            Assert.True(xCloud.IsUserUpToDate(I, user, out reached));
        }

        [Fact]
        public void A_connection_closed_under_a_blocked_read_closes_its_client_without_throwing()
        {
            // Port 0 lets the system pick a free port; the accepted server side is only kept open,
            // never used.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var tcp = new TcpClient();
            tcp.Connect(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port);
            listener.AcceptTcpClient();
            var client = new MyClient("closed");
            var socket = new MySocket(tcp, client);
            client.set_my_socket(I, socket);
            // one thread reads while the receive path closes the connection (myReceive), then its caller closes the socket
            var reader = new Thread(() => { try { tcp.GetStream().Read(new byte[1], 0, 1); } catch (IOException) { } });
            reader.Start();
            // Gives the reader time to block inside Read before the connection is closed.
            Thread.Sleep(100);
            tcp.Client.Close();
            tcp.Close();
            reader.Join();
            // a disconnect on another thread asks for the stream before the receive path's caller closes the socket
            client.CloseClient(I);
            socket.CloseSocket(I);
            // A second CloseClient after the socket is closed must not throw; the stream is null
            // afterwards.
            client.CloseClient(I);
            Assert.Null(socket.netStream);
            listener.Stop();
        }
    }
}
