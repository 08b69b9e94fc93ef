/*
 * These tests drive the running program through ProgramHarness, with the cloud server fixture
 * shared across the class. Each test registers fresh users, signs one of them in, and works the
 * file picker or the contacts page as a user would. It then checks both what the forms show and
 * what the server holds, through direct xCloud calls. Steps that touch forms run on the program's
 * thread through H.Run, and H.RunToDo lets the work they queue finish before anything is asserted.
 * OnOtherDevice swaps the static client field by reflection, so a test can send cloud calls over a
 * second connection as if from another device.
 */
using System;
using System.Linq;
using System.Reflection;
using FenvaTra;
using TMA_Cloud;
using Xunit;
using H = CalriZa.Tests.ProgramHarness;

namespace CalriZa.Tests
{
    /// <summary>
    /// The cloud's user jobs in the running program (ProgramHarness) against the stand-in server
    /// in this process: the help flag and sharing in the file manager, the contacts page's lists
    /// (LiveShare contacts, the Files group), and the server's push notices.
    /// </summary>
    public class CloudJobsTests : IClassFixture<CloudServerFixture>
    {
        /// <summary>
        /// Passed as the first argument to every cloud and form call in these tests.
        /// </summary>
        const string I = "test: ";
        const string Page = "<my_project><list><obj><my_page><my_section><mi>@@x;</mi></my_section></my_page></obj></list></my_project>";

        // The signed-in owner shares a new cloud file with the contact.
        static MyFileInfo ShareAFile(string owner, string contact)
        {
            // Each step passes the server's error text as the assert message, so a failure shows
            // why the server refused.
            Assert.True(xCloud.Add_ShareContact(I, contact, "", out string err, out _), err);
            // A fresh Guid on each call makes a distinct file in the owner's own cloud space, with
            // no parent folder or group.
            MyFileInfo fi = MyFileInfo.createInfoForFile(owner, 0, null, "Shared.tma", Guid.NewGuid(), null, false, false, eFileLoc.cloud_my, eFSPermission.read_write, eFileType.equation);
            fi.isShared = true;
            Assert.True(xCloud.CreateCloudFileOrDir(I, fi, out err), err);
            Assert.True(xCloud.PutCloudFile(I, fi, Page, out err), err);
            Assert.True(xCloud.SetShareFile(I, fi, null));
            return fi;
        }

        /// <summary>
        /// Gives an empty array rather than null when the list has no view stack or children, so
        /// callers can use First, Single or FindIndex without a null check.
        /// </summary>
        static MyRowStk[] PickerRows() =>
            MyForms.Form_Picker.getFilePickerList().my_ViewStk?.ChildListToArray()?.OfType<MyRowStk>().ToArray() ?? new MyRowStk[0];

        // The count of files the LiveShare folder's row shows ("N  files").
        static string ShareRowCount() => H.Run(() => System.Text.RegularExpressions.Regex.Match(System.Text.RegularExpressions.Regex.Replace(
            PickerRows().First(r => r.fileInfo.FileName == MyFilePicker.kShareFileName).getXml(""), "<[^>]*>|@@|;", "").Replace("Space", " "), @"\d+ +files").Value);

        // A double-click on the picker's row of the file or folder.
        static void OpenInPicker(Func<MyFileInfo, bool> which)
        {
            H.Run(() => {
                var list = MyForms.Form_Picker.getFilePickerList();
                // FindIndex gives -1 when no row matches the predicate.
                list.setList_SelectedRow(I, Array.FindIndex(PickerRows(), r => which(r.fileInfo)));
                MyForms.Form_Picker._this_.ListDoubleClick(list);
            });
            // Lets the work queued by the double-click (opening or closing a folder, loading a
            // file) finish before the caller asserts.
            H.RunToDo();
        }

        // A tap on a button of the file's row in the picker, as the list hands it on.
        static void TapRowButton(Guid file, eDiagCheckBoxType button)
        {
            H.Run(() => {
                MyRowStk row = PickerRows().First(r => r.fileInfo.FileID == file);
                // Sets buttonClicked on the row as a real tap would, before the button's onUp
                // action is called with that row.
                row.buttonClicked = row.GetChild_myDiagButton(button);
                row.buttonClicked.ButtonClick_Action.onUp(row);
            });
            H.RunToDo();
        }

        // On the contacts page: a click into the name box, the name typed, then Enter.
        static void EnterContact(string name)
        {
            // Taps at (5, 5) inside the name box to give it focus before typing.
            H.Tap(MyForms.Form_Register._myUser_UserTB, 5, 5);
            H.Type(name);
            H.Key(System.Windows.Forms.Keys.Enter);
        }

        // The lines of the message the top form shows.
        static string[] Message() => H.Run(() => {
            var top = MyForms.getTopInstance("");
            // A hidden or missing panel yields no lines, so Assert.Empty(Message()) means no
            // message is showing.
            if (!(top._myMsgPnl?.isVisible() ?? false)) return new string[0];
            // Blank or null labels are dropped, so a two-line notice gives exactly two entries.
            return new[] { top._myMsgLbl_1, top._myMsgLbl_2, top._myMsgLbl_3, top._myMsgLbl_4, top._myMsgLbl_5 }
                .Select(l => l?.myText?.Trim()).Where(t => !string.IsNullOrEmpty(t)).ToArray();
        });

        // Another device of the user, beside the program's connection: the program's own cloud
        // calls, sent on that device's socket.
        static readonly FieldInfo userClient = typeof(xCloud).GetField("___myClient_User", BindingFlags.NonPublic | BindingFlags.Static);
        static void OnOtherDevice(MyClient device, Action calls)
        {
            // Keeps the program's own client so it can be put back afterwards.
            object keep = userClient.GetValue(null);
            userClient.SetValue(null, device);
            // The finally block restores that client even when an assert inside calls throws, so
            // later calls in the test go over the program's own connection.
            try { calls(); } finally { userClient.SetValue(null, keep); }
        }

        [Fact]
        public void A_shared_file_gets_the_help_flag_and_stops_being_shared_from_the_file_manager()
        {
            string owner = H.Register("own"), contact = H.Register("mem");
            H.SignIn(owner);
            MyFileInfo fi = ShareAFile(owner, contact);

            H.SignIn(contact);
            OpenInPicker(f => f.FileName == MyFilePicker.kShareFileName);
            // The folder row's text has its tags and entity marks stripped and each Space entity
            // turned into a blank, which gives "1  files" with two spaces.
            Assert.Equal("1  files", ShareRowCount());
            TapRowButton(fi.FileID, eDiagCheckBoxType.Help);
            Assert.Empty(Message());
            // The help flag is read back from the server, not from the row.
            xCloud.GetCloudFile(I, fi, out FS_Attribute attrs, out string err);
            Assert.True(attrs.helpFlag, err);

            TapRowButton(fi.FileID, eDiagCheckBoxType.Share);
            Assert.Empty(Message());
            Assert.DoesNotContain(H.Run(PickerRows), r => r.fileInfo.FileID == fi.FileID);
            Assert.Equal("0  files", ShareRowCount());
            // The first double-click closes the open folder and the second opens it again, so the
            // list is built afresh.
            OpenInPicker(f => f.FileName == MyFilePicker.kShareFileName);   // closed, and opened again
            OpenInPicker(f => f.FileName == MyFilePicker.kShareFileName);
            Assert.DoesNotContain(H.Run(PickerRows), r => r.fileInfo.FileID == fi.FileID);
            // Once unshared, the file can no longer be fetched by the signed-in contact.
            Assert.Null(xCloud.GetCloudFile(I, fi, out _, out _));
        }

        [Fact]
        public void A_contact_added_on_the_LiveShare_list_is_kept_by_the_cloud_and_listed()
        {
            string user = H.Register("own"), contact = H.Register("mem");
            H.SignIn(user);
            H.Click(MyForms.Form_Picker._myContactsBut);
            // The contacts button brings the Register form to the top.
            Assert.Equal(MyForms.eForms.eForm_Register, H.Run(() => MyForms.getTop("")));
            Assert.True(H.Run(() => MyForms.Form_Register._myShareFilesBut.isVisible()));

            H.Click(MyForms.Form_Register._myShareFilesBut);
            EnterContact(contact);

            Assert.Empty(Message());
            // The contact must appear exactly once, both in the server's list and in the form's
            // own list.
            Assert.Equal(new[] { contact }, xCloud.Get_ShareFileUsers(I, out string err).ToArray().Select(c => c._user_name));
            Assert.Equal(new[] { contact }, MyForms.Form_Register.myUserList_Data.ToArray().Select(c => c._user_name));
        }

        [Fact]
        public void A_user_registered_on_My_Accounts_joins_the_Files_group_and_gets_edit_rights_on_the_row()
        {
            string user = H.Register("own"), student = H.NewUser("new");
            H.SignIn(user);
            H.Click(MyForms.Form_Picker._myContactsBut);
            H.Click(MyForms.Form_Register._myFilesBut);
            EnterContact(student);
            H.Run(() => {
                // Single also checks that the Files list holds exactly one row, the student just
                // entered.
                MyRowStk row = MyForms.Form_Register._myUser_List.my_ViewStk.ChildListToArray().OfType<MyRowStk>().Single();
                row.buttonClicked = row.GetChild_myDiagButton(eDiagCheckBoxType.Editor);
                row.buttonClicked.ButtonClick_Action.onUp(row);
            });
            H.RunToDo();

            Assert.Empty(Message());
            Assert.True(xCloud.DoesUserExist(I, student));
            // The owner must end up with exactly one group, named Files.
            CloudML.MyGroup files = xCloud.Get_MyGroups_List(I, user, out string err).ToArray().Single();
            Assert.Equal("Files", files.dirName);
            Assert.Equal(new[] { student + " True" }, xCloud.GetUsersInGroup(I, files, out err).ToArray().Select(c => c._user_name + " " + c._can_edit));
        }

        [Fact]
        public void A_member_of_a_Files_group_finds_its_folder_and_files_in_the_file_manager()
        {
            string owner = H.Register("own"), member = H.Register("mem");
            H.SignIn(owner);
            H.Click(MyForms.Form_Picker._myContactsBut);
            H.Click(MyForms.Form_Register._myFilesBut);
            EnterContact(member);
            // The group made by entering the member, read from the form.
            CloudML.MyGroup files = H.Run(() => MyForms.Form_Register.MyFile_Group);

            // The owner puts a file in the group's folder, as the file manager lists it.
            H.SignIn(owner);
            // Exactly one picker row ends in ":Files"; that row is the group's folder.
            MyFileInfo folder = H.Run(() => PickerRows().Single(r => r.fileInfo.FileName.EndsWith(":Files")).fileInfo);
            // The group and its folder are both passed, so the file is made inside the group's
            // folder.
            MyFileInfo fi = MyFileInfo.createInfoForFile(owner, 0, files, "Homework.tma", Guid.NewGuid(), folder, false, false, eFileLoc.cloud_my, eFSPermission.read_write, eFileType.equation);
            Assert.True(xCloud.CreateCloudFileOrDir(I, fi, out string err), err);
            Assert.True(xCloud.PutCloudFile(I, fi, Page, out err), err);

            H.SignIn(member);
            OpenInPicker(f => f.FileName == folder.FileName);
            Assert.Contains(H.Run(PickerRows), r => r.fileInfo.FileID == fi.FileID);
        }

        [Fact]
        public void An_open_shared_file_reloads_when_its_owner_changes_it()
        {
            string owner = H.Register("own"), contact = H.Register("mem");
            H.SignIn(owner);
            MyFileInfo fi = ShareAFile(owner, contact);

            H.SignIn(contact);
            OpenInPicker(f => f.FileName == MyFilePicker.kShareFileName);
            OpenInPicker(f => f.FileID == fi.FileID);
            // Reads the xml of the editor page open for this file, so each call sees the latest
            // loaded content.
            string OpenPage() => MyForms.Form_Editor.getOpenFiles(I).ToArray().Single(p => p.fileInfo.FileID == fi.FileID).getPageDiagXml(I, fi.FileName, null);
            Assert.Contains("@@x;", H.Run(OpenPage));

            var device = new MyClient("owner's device");
            // A second connection signed in as the owner, beside the contact's session.
            Assert.True(xCloud.ConnectToCloud(I, eCloudCmd.Connect_DataTooCloud, device, owner, xCloud.kDefaultPassword, out _, out string err), err);
            // The put goes over the second device's socket, so the program learns of the change
            // only through the server's push notice.
            OnOtherDevice(device, () => Assert.True(xCloud.PutCloudFile(I, fi, Page.Replace("@@x;", "@@y;"), out err), err));

            // Keeps running queued work until the open page shows y.
            Assert.True(H.RunToDo(() => OpenPage().Contains("@@y;")));
            // Closes the second device's connection so it does not outlast the test.
            xCloud.clrSocket(I, device);
        }

        [Fact]
        public void Signing_in_elsewhere_disconnects_with_the_notice()
        {
            string user = H.Register("twice");
            H.SignIn(user);

            var device = new MyClient("other device");
            Assert.True(xCloud.ConnectToCloud(I, eCloudCmd.Connect_DataTooCloud, device, user, xCloud.kDefaultPassword, out _, out string err), err);

            // A second sign-in to the same account makes the program report it is no longer
            // connected.
            Assert.True(H.RunToDo(() => !APP.Modes.Connected_User));
            // The notice arrives as two message lines.
            Assert.Equal(new[] { "Disconnect due to another", "login to this account." }, Message());
            xCloud.clrSocket(I, device);
        }
    }
}
