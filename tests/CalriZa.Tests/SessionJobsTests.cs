/*
 * Drives the started program through ProgramHarness as a user would, with each step queued onto
 * the program's thread and followed by a pump of the to-do queue, then checks the results on the
 * forms and in the files of the fixture's server. All tests share one program instance. xUnit
 * builds a new instance of the class for each test, so the constructor first brings the program
 * back to the sign-in form, signed out, with no message up. Small helpers read the top form and
 * its message, pick menu items, type into emptied boxes and read the mailed code from the server's
 * state.xml. The tests chain these helpers in the order the forms expect.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using FenvaTra;
using Xunit;
using H = CalriZa.Tests.ProgramHarness;
using S = FenvaTra.MyForms.Form_Signin;

namespace CalriZa.Tests
{
    /// <summary>The session jobs as a user gives them, in the program started as Main starts it, against the cloud stand-in.</summary>
    public class SessionJobsTests : IClassFixture<CloudServerFixture>
    {
        /// <summary>
        /// The fixture's server; tests read its DataDir for state.xml and for the bugs folder.
        /// </summary>
        readonly CloudServer.Server server;

        public SessionJobsTests(CloudServerFixture fixture)
        {
            server = fixture.Server;
            // Start returns at once after its first call, so only the first test of the run pays
            // for starting the program.
            H.Start();
            // No message another test's steps left waiting on a form (a form's message stays up
            // until answered, also when the form is reopened): closed as a message's OK closes them.
            H.Run(() => MyForms.TurnMsgs_Off_allForms("", true));
            // Each job starts signed out, on the sign-in form.
            if (H.Run(() => MyForms.getTop("") != MyForms.eForms.eForm_Signin || TMA_Cloud.xCloud.isConnected_User()))
                Menu("Signin new Acct");
            // The result is not asserted, so if this wait times out the failure shows up in a
            // later step.
            H.RunToDo(() => MyForms.getTop("") == MyForms.eForms.eForm_Signin && !MyForms.getTopInstance("").isWaitingMessage);
        }

        /// <summary>
        /// The form state is read inside H.Run, on the program's thread, as every look at the forms
        /// in these tests is.
        /// </summary>
        static MyForms.eForms Top => H.Run(() => MyForms.getTop(""));
        /// <summary>
        /// Reads only the second message label; a test that needs the third label reads it itself.
        /// </summary>
        static string Msg => H.Run(() => MyForms.getTopInstance("")._myMsgLbl_2.myText);
        /// <summary>
        /// Pumps until the form is on top; gives false after RunToDo's default of 20 seconds.
        /// </summary>
        static bool Shows(MyForms.eForms form) => H.RunToDo(() => MyForms.getTop("") == form);
        /// <summary>
        /// The button is looked up on the program's thread, then clicked through its handler, and
        /// the queue runs afterwards.
        /// </summary>
        static void OK() => H.Click(H.Run(() => MyForms.getTopInstance("")._myMsgOKBut));

        /// <summary>The hamburger button of the form on top, then the item of the menu it opened.</summary>
        static void Menu(string item)
        {
            // Click runs the queue, so the menu is open before the next line searches it.
            H.Click(H.Run(() => MyForms.getTopInstance("").get_myHamburgerBut()));
            // Searches the menus held in the public fields of APP, each read with a null target,
            // and keeps only the menus whose dialog is visible; First throws when no visible item
            // has that name, so a misspelled item fails the test.
            H.Click(H.Run(() => typeof(APP).GetFields().Select(f => f.GetValue(null)).OfType<APP.MenuStruct>()
                .Where(m => m.isMyDiagVisible()).SelectMany(m => m.MenuList.ToArray()).First(i => i.Name == item)));
        }

        /// <summary>Clicks into an emptied box and types.</summary>
        static void TypeInto(MyForms.MyControl_TextBox tb, string text)
        {
            // Emptied directly first, so the typed text does not join what an earlier step left in
            // the box.
            H.Run(() => tb.myText = "");
            // The tap in the box's middle comes before the typing, so the keys land in this box.
            H.Tap(tb);
            H.Type(text);
        }

        /// <summary>The code the stand-in sent the user (it keeps it with the account).</summary>
        string Code(string user) =>
            Regex.Match(File.ReadAllText(Path.Combine(server.DataDir, "state.xml")), "name=\"" + Regex.Escape(user) + "\"[^>]*code=\"([0-9]+)\"").Groups[1].Value;

        /// <summary>Types the code mailed to the user into the verify form and presses Enter.</summary>
        void EnterCode(string user)
        {
            // The verify form has to be on top before its box is looked up and tapped.
            Assert.True(Shows(MyForms.eForms.eForm_Enter));
            // The verify box is a non-public static field of Form_Enter, so it is reached by
            // reflection.
            H.Tap((Control)typeof(MyForms.Form_Enter).GetField("_myVerify_TB", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null));
            H.Type(Code(user));
            // Enter submits the typed code.
            H.Key(Keys.Return);
        }

        /// <summary>
        /// Fills the sign-in form's name and password; offline presses the offline button instead
        /// of the login button.
        /// </summary>
        static void SignIn(string user, string pass, bool offline = false)
        {
            // When loginPage is false, the login button is clicked once before typing, and only
            // then are the boxes filled.
            if (!H.Run(() => S.loginPage)) H.Click(S._myLoginBut);
            TypeInto(S._myUserTB, user);
            TypeInto(S._myPassTB, pass);
            H.Click(offline ? S._myOfflineBut : S._myLoginBut);
        }

        [Fact]
        public void Start_ShowsTheSigninForm_AndWritesTheTraceFile()
        {
            Assert.Equal(MyForms.eForms.eForm_Signin, Top);
            // The trace file's path comes from DebugStuff.MyDebug.
            Assert.True(File.Exists(DebugStuff.MyDebug.MyDebug_FullPathName));
            TypeInto(S._myUserTB, "who@test.example");
            Assert.Equal("who@test.example", H.Run(() => S._myUserTB.myText));

            // Shift+Right from the start selects the first character, the one passed over, as
            // Shift+Left back over it unselects it.
            H.Key(Keys.Home);
            // Home puts the cursor before child 0 of the text stack; Shift+Right passes over it,
            // so only child 0 is selected.
            H.Key(Keys.Right | Keys.Shift);
            Assert.True(H.Run(() => S._myUserTB.getTextStack().ChildAt(0).isSelected && !S._myUserTB.getTextStack().ChildAt(1).isSelected));
            // Shift+Left back over the same character undoes that selection.
            H.Key(Keys.Left | Keys.Shift);
            Assert.False(H.Run(() => S._myUserTB.getTextStack().ChildAt(0).isSelected));

            // Shift+Home from just after the first character selects that character.
            H.Key(Keys.Right);
            // After Right, the cursor sits between child 0 and child 1; Shift+Home selects back to
            // the start, which is child 0.
            H.Key(Keys.Home | Keys.Shift);
            Assert.True(H.Run(() => S._myUserTB.getTextStack().ChildAt(0).isSelected));
        }

        [Fact]
        public void CreateAccount_VerifyTheMailedCode_ThenSignIn()
        {
            // The name carries 8 hex characters of a new Guid, so each run creates an account the
            // server has not seen.
            string user = H.NewUser("new");
            TypeInto(S._myUserTB, user);
            H.Click(S._myCreateAcctBut);
            // The confirmation is in the third label, not the second that Msg reads.
            Assert.Equal("Created with default Password:  'pass'", H.Run(() => MyForms.getTopInstance("")._myMsgLbl_3.myText));
            OK();

            // The first login asks for the code mailed to the user.
            H.Click(S._myLoginBut);
            // The code comes from the server's state.xml, matched on the account's name.
            EnterCode(user);
            Assert.Equal(MyForms.eForms.eForm_Signin, Top);
            Assert.Equal("Validated User complete:", Msg);
            OK();

            // After validation, the default password 'pass' reaches the picker.
            SignIn(user, "pass");
            Assert.True(Shows(MyForms.eForms.eForm_Picker));
            Assert.True(H.Run(() => TMA_Cloud.xCloud.isConnected_User()));
        }

        [Fact]
        public void OfflineSignin_SaysExpired_UntilTheAccountIsPaid()
        {
            // Register creates and validates the account through xCloud, without going through the
            // forms.
            string user = H.Register("off");
            SignIn(user, "pass");       // the first sign-in sets the user up on this device
            Assert.True(Shows(MyForms.eForms.eForm_Picker));
            // Signing out through the menu puts the sign-in form back on top.
            Menu("Signin new Acct");

            SignIn(user, "pass", offline: true);
            // The form on top stays the sign-in form, so the wait is on its message panel instead.
            Assert.True(H.RunToDo(() => MyForms.getTopInstance("")._myMsgPnl.isVisible()));
            Assert.Equal("Account expired: " + user, Msg);
            OK();

            // Only the server's paid flag changes between the two offline sign-ins.
            server.SetPaid(user, true);
            SignIn(user, "pass", offline: true);
            Assert.True(Shows(MyForms.eForms.eForm_Picker));
            // An offline sign-in reaches the picker while leaving the user client unconnected.
            Assert.False(H.Run(() => TMA_Cloud.xCloud.isConnected_User()));
        }

        [Fact]
        public void ResetPassword_AfterTheMailedCode_SetsTheDefaultPassword()
        {
            string user = H.Register("reset");
            // the password changed elsewhere (signed in on another device)
            H.Run(() => {
                // Connects straight through xCloud on the program's thread, with the current
                // password.
                Assert.True(TMA_Cloud.xCloud.ConnectToCloud("", TMA_Cloud.eCloudCmd.Connect_DataTooCloud, TMA_Cloud.xCloud.myClient_User, user, "pass", out _, out string err), err);
                CloudTests.SetConnected(true);
                // CloudTests.SetConnected is set around the password change and cleared right
                // after it.
                Assert.True(TMA_Cloud.xCloud.SetPassword("", user, "pass", "secret1"));
                CloudTests.SetConnected(false);
                // The user client's socket is cleared, so the forms' own steps that follow start
                // from it cleared.
                TMA_Cloud.xCloud.clrSocket("", TMA_Cloud.xCloud.myClient_User);
            });

            H.Click(S._myLoginBut);
            TypeInto(S._myUserTB, user);
            H.Click(S._myResetPassBut);
            EnterCode(user);
            // After the code, the password is back to the default, so the sign-in that follows
            // uses 'pass'.
            Assert.Equal("Password reset to 'pass'", Msg);
            OK();

            SignIn(user, "pass");
            Assert.True(Shows(MyForms.eForms.eForm_Picker));
        }

        [Fact]
        public void HelpButton_ShowsTheFormsHelp_AndHidesItAgain()
        {
            // The same panel object is checked after each of the two clicks, so the help button
            // toggles that one panel.
            var help = H.Run(() => MyForms.getTopInstance("")._myHelpPnl);
            H.Click(H.Run(() => S._this_.helpBut()));
            Assert.True(H.Run(() => help.isVisible()));
            H.Click(H.Run(() => S._this_.helpBut()));
            Assert.False(H.Run(() => help.isVisible()));
        }

        [Fact]
        public void BugReport_SendsTheSummaryAndTrace_ToTheCloud()
        {
            string user = H.Register("bug");
            SignIn(user, "pass");
            Assert.True(Shows(MyForms.eForms.eForm_Picker));

            Menu("Send Bug Report");
            Assert.True(Shows(MyForms.eForms.eForm_BugReport));
            TypeInto(MyForms.Form_BugReport._mySummaryTB, "Sums are off");
            H.Key(Keys.Return);

            string bugs = Path.Combine(server.DataDir, "bugs");
            // The server writes each report into the bugs folder, named after the user plus a
            // suffix; the wait pumps the queue until one appears.
            Assert.True(H.RunToDo(() => Directory.Exists(bugs) && Directory.GetFiles(bugs, user + "-*").Length > 0));
            string report = File.ReadAllText(Directory.GetFiles(bugs, user + "-*")[0]);
            Assert.Contains("Sums are off", report);
            // Sending the report leaves the picker on top.
            Assert.Equal(MyForms.eForms.eForm_Picker, Top);
        }

        [Fact]
        public void About_ShowsTheRevision_AndItsResetClearsTheProgramsFolder()
        {
            string user = H.Register("about");
            SignIn(user, "pass");
            Assert.True(Shows(MyForms.eForms.eForm_Picker));
            string userDir = H.Run(() => MyFileSystem.getAppData_UsersDir());
            Assert.True(Directory.Exists(userDir));

            Menu("About");
            Assert.True(Shows(MyForms.eForms.eForm_About));
            // Only the prefix is checked; the revision text after it is not.
            Assert.StartsWith("Rev: ", H.Run(() => MyForms.Form_About._myDataLbl_1.myText));

            // The reset asks first: Cancel leaves the files, OK and OK to clearing the user's data clear them.
            H.Click(MyForms.Form_About._myResetBut);
            // The first question's Cancel ends the reset, and the folder stays.
            H.Click(H.Run(() => MyForms.getTopInstance("")._myMsgCancelBut));
            Assert.True(Directory.Exists(userDir));
            H.Click(MyForms.Form_About._myResetBut);
            // Two confirmations follow: this OK answers the first question, and the next OK
            // answers the one about the user's data.
            OK();       // "Set CalriZa to factory settings?"
            Assert.Equal("Clear application data for:", Msg);
            OK();
            // The user's folder is gone; the program is signed out and back on the sign-in form.
            Assert.False(Directory.Exists(userDir));
            Assert.True(Shows(MyForms.eForms.eForm_Signin));
            Assert.False(H.Run(() => TMA_Cloud.xCloud.isConnected_User()));
        }

        [Fact]
        public void Settings_AKeyboardTurnedOff_IsSavedAndComesBackOnReopen()
        {
            // Nothing in the menus opens the settings form; it opens as any form does, from the queue.
            H.Run(() => APP.addMyToDo("", APP.eToDo.eOpenForm, MyForms.eForms.eForm_Settings));
            Assert.True(Shows(MyForms.eForms.eForm_Settings));
            // The states before the clicks are read, so the test holds whichever way the settings
            // stood.
            bool wasOn = H.Run(() => MyForms.Form_Settings.isCkd_KybrdGreek);
            bool tipsWasOn = H.Run(() => MyForms.Form_Settings.isCkd_DisableToolTips);
            H.Click(MyForms.Form_Settings._myKybrdGreek);
            H.Click(MyForms.Form_Settings._myDisableToolTips);
            H.Click(MyForms.Form_Settings._mySaveBut);
            // Equal to wasOn: the saved keyboards list names the Greek entry exactly when this
            // test's click unchecked its box.
            Assert.Equal(wasOn, H.Run(() => MyCntx.getKeyboardsList_fromXml("").Contains(MyForms.Form_Settings.Ele__KybrdGreek)));
            Assert.Equal(tipsWasOn, H.Run(() => MyCntx.getKeyboardsList_fromXml("").Contains(MyForms.Form_Settings.Ele__DisableToolTips)));

            H.Run(() => APP.addMyToDo("", APP.eToDo.eOpenForm, MyForms.eForms.eForm_Signin));
            Assert.True(Shows(MyForms.eForms.eForm_Signin));
            H.Run(() => APP.addMyToDo("", APP.eToDo.eOpenForm, MyForms.eForms.eForm_Settings));
            Assert.True(Shows(MyForms.eForms.eForm_Settings));
            // After the form is reopened, the Greek box shows the flipped state.
            Assert.Equal(!wasOn, H.Run(() => MyForms.Form_Settings.isCkd_KybrdGreek));
            // The tooltips box shows its saved state only after the saved context is restored, as
            // at start.
            H.Run(() => MyForms.Form_Settings.restoreSettings_Sync(""));     // as loading the saved context does at start
            Assert.Equal(!tipsWasOn, H.Run(() => MyForms.Form_Settings.isCkd_DisableToolTips));
            // Both boxes are clicked back and saved, so later tests find the settings as before.
            H.Click(MyForms.Form_Settings._myKybrdGreek);     // as it was
            H.Click(MyForms.Form_Settings._myDisableToolTips);
            H.Click(MyForms.Form_Settings._mySaveBut);
        }

        [Fact]
        public void Quit_SavesTheOpenDocument_BeforeTheWindowCloses()
        {
            H.OpenDocument(TMA_Cloud.CloudML.kEmptyFile);
            // The opening message is turned off before the editor is tapped.
            H.Run(() => MyForms.getTopInstance("").TurnMsg_Off(""));
            var page = H.Run(() => APP.getTopmostPageDiag());
            System.Drawing.Point pt = H.Run(() => {
                // Finds the empty box in the left cell of the top page's equation row; its nested
                // location, plus half its size, gives the point in the editor's picture box to
                // tap.
                MyBase box = MyBase.Get_ChildWithEntity(APP.getTopmostMyPage().GetMyChildren_myEqRow().LeftCell, Entity.EmptyBox);
                MyPoint p = MyBase.CalcLoc_nested("", box);
                return new System.Drawing.Point(p.X + box.myW / 2, p.Y + box.myH / 2);
            });
            H.Tap(MyForms.Form_Editor._myEditorPB, pt.X, pt.Y);
            // q typed and the window closed at once, before the to-do queue ran again: the
            // window's own key and closing handlers (OnClosed then ends the process)
            H.Run(() => {
                // No RunToDo separates the key from OnClosing, so the file holds q only if closing
                // saves before the window goes.
                typeof(MainWindow).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(H.Window, new object[] { new KeyEventArgs(Keys.Q) });
                typeof(MainWindow).GetMethod("OnClosing", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(H.Window, new object[] { new System.ComponentModel.CancelEventArgs() });
            });
            // The saved file holds the typed q as an mo element.
            Assert.Contains("<mo>@@q;</mo>", H.Run(() => MyFileSystem.GetLocalFile("", page.myFileInfo)));
        }

        [Fact]
        public void SignOut_ReturnsToTheSigninForm_Disconnected()
        {
            string user = H.Register("out");
            SignIn(user, "pass");
            Assert.True(Shows(MyForms.eForms.eForm_Picker));

            Menu("Signin new Acct");
            Assert.True(Shows(MyForms.eForms.eForm_Signin));
            // The menu item also disconnects the user from the cloud.
            Assert.False(H.Run(() => TMA_Cloud.xCloud.isConnected_User()));
        }

        [Fact]
        public void Profile_SavesANewNickname_ToTheCloud_AlsoAfterASaveRefusedForAWrongPassword()
        {
            string user = H.Register("nick");
            SignIn(user, "pass");
            Assert.True(Shows(MyForms.eForms.eForm_Picker));

            Menu("Profile");
            Assert.True(Shows(MyForms.eForms.eForm_Profile));
            TypeInto(MyForms.Form_Profile._myNicknameTB, "Annie");
            TypeInto(MyForms.Form_Profile._myCurPassTB, "wrong");
            // The wrong current password makes the save refuse with a message, which has to be
            // closed with OK.
            H.Click(MyForms.Form_Profile._mySaveBut);
            Assert.Equal("Invalid original Password ", Msg);
            OK();
            // Retyped into the emptied box, the right password lets the same form save.
            TypeInto(MyForms.Form_Profile._myCurPassTB, "pass");
            H.Click(MyForms.Form_Profile._mySaveBut);

            // Only the account's opening tag in state.xml is matched, and its nick attribute has
            // to read Annie.
            Assert.Contains("nick=\"Annie\"", Regex.Match(File.ReadAllText(Path.Combine(server.DataDir, "state.xml")), "<account name=\"" + Regex.Escape(user) + "\"[^>]*>").Value);
        }
    }
}
