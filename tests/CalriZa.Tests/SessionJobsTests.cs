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
        readonly CloudServer.Server server;

        readonly Xunit.Abstractions.ITestOutputHelper o;
        string st() => H.Run(() => { var t = MyForms.getTopInstance(""); return $"top {t?.theType} msgvis {t?._myMsgPnl?.isVisible()} msg [{t?._myMsgLbl_2?.myText}|{t?._myMsgLbl_3?.myText}] connected {TMA_Cloud.xCloud.isConnected_User()} user [{S._myUserTB.myText}] pass [{S._myPassTB.myText}] login {S.loginPage} fifo {APP.ToDoSync_FIFO.Count}"; });
        public SessionJobsTests(CloudServerFixture fixture, Xunit.Abstractions.ITestOutputHelper o)
        {
            this.o = o;
            server = fixture.Server;
            H.Start();
            // Each job starts signed out, on the sign-in form.
            if (H.Run(() => MyForms.getTop("") != MyForms.eForms.eForm_Signin || TMA_Cloud.xCloud.isConnected_User()))
                Menu("Signin new Acct");
            H.RunToDo(() => MyForms.getTop("") == MyForms.eForms.eForm_Signin && !MyForms.getTopInstance("").isWaitingMessage);
        }

        static string NewUser(string who) => who + Guid.NewGuid().ToString("N").Substring(0, 8) + "@test.example";

        static MyForms.eForms Top => H.Run(() => MyForms.getTop(""));
        static string Msg => H.Run(() => MyForms.getTopInstance("")._myMsgLbl_2.myText);
        static bool Shows(MyForms.eForms form) => H.RunToDo(() => MyForms.getTop("") == form);
        static void OK() => H.Click(H.Run(() => MyForms.getTopInstance("")._myMsgOKBut));

        /// <summary>The hamburger button of the form on top, then the item of the menu it opened.</summary>
        static void Menu(string item)
        {
            H.Click(H.Run(() => MyForms.getTopInstance("").get_myHamburgerBut()));
            H.Click(H.Run(() => typeof(APP).GetFields().Select(f => f.GetValue(null)).OfType<APP.MenuStruct>()
                .Where(m => m.isMyDiagVisible()).SelectMany(m => m.MenuList.ToArray()).First(i => i.Name == item)));
        }

        /// <summary>Clicks into an emptied box and types.</summary>
        static void TypeInto(MyForms.MyControl_TextBox tb, string text)
        {
            H.Run(() => tb.myText = "");
            H.Tap(tb, 5, 5);
            H.Type(text);
        }

        /// <summary>The code the stand-in sent the user (it keeps it with the account).</summary>
        string Code(string user) =>
            Regex.Match(File.ReadAllText(Path.Combine(server.DataDir, "state.xml")), "name=\"" + Regex.Escape(user) + "\"[^>]*code=\"([0-9]+)\"").Groups[1].Value;

        static void Register(string user)
        {
            H.Run(() => {
                Assert.True(TMA_Cloud.xCloud.CreateUser("", user, out string err), err);
                Assert.NotEqual("", TMA_Cloud.xCloud.Send_VerifyCode("", user, out err));
                Assert.True(TMA_Cloud.xCloud.Send_ValidatedUser("", user, out err), err);
            });
        }

        static void SignIn(string user, string pass, bool offline = false)
        {
            if (!H.Run(() => S.loginPage)) H.Click(S._myLoginBut);
            TypeInto(S._myUserTB, user);
            TypeInto(S._myPassTB, pass);
            H.Click(offline ? S._myOfflineBut : S._myLoginBut);
        }

        [Fact]
        public void Start_ShowsTheSigninForm_AndWritesTheTraceFile()
        {
            Assert.Equal(MyForms.eForms.eForm_Signin, Top);
            Assert.True(File.Exists(DebugStuff.MyDebug.MyDebug_FullPathName));
            TypeInto(S._myUserTB, "who@test.example");
            Assert.Equal("who@test.example", H.Run(() => S._myUserTB.myText));
        }

        [Fact]
        public void CreateAccount_VerifyTheMailedCode_ThenSignIn()
        {
            string user = NewUser("new");
            TypeInto(S._myUserTB, user);
            H.Click(S._myCreateAcctBut);
            Assert.Equal("Created with default Password:  'pass'", H.Run(() => MyForms.getTopInstance("")._myMsgLbl_3.myText));
            OK();

            // The first login asks for the code mailed to the user.
            H.Click(S._myLoginBut);
            Assert.True(Shows(MyForms.eForms.eForm_Enter));
            H.Tap((Control)typeof(MyForms.Form_Enter).GetField("_myVerify_TB", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null), 5, 5);
            H.Type(Code(user));
            H.Key(Keys.Return);
            Assert.Equal(MyForms.eForms.eForm_Signin, Top);
            Assert.Equal("Validated User complete:", Msg);
            OK();

            SignIn(user, "pass");
            Assert.True(Shows(MyForms.eForms.eForm_Picker));
            Assert.True(H.Run(() => TMA_Cloud.xCloud.isConnected_User()));
        }

        [Fact]
        public void OfflineSignin_SaysExpired_UntilTheAccountIsPaid()
        {
            string user = NewUser("off");
            Register(user);
            SignIn(user, "pass");       // the first sign-in sets the user up on this device
            Assert.True(Shows(MyForms.eForms.eForm_Picker));
            Menu("Signin new Acct");

            SignIn(user, "pass", offline: true);
            Assert.True(H.RunToDo(() => MyForms.getTopInstance("")._myMsgPnl.isVisible()));
            Assert.Equal("Account expired: " + user, Msg);
            OK();

            server.SetPaid(user, true);
            SignIn(user, "pass", offline: true);
            Assert.True(Shows(MyForms.eForms.eForm_Picker));
            Assert.False(H.Run(() => TMA_Cloud.xCloud.isConnected_User()));
        }

        [Fact]
        public void SignOut_ReturnsToTheSigninForm_Disconnected()
        {
            string user = NewUser("out");
            Register(user);
            SignIn(user, "pass");
            o.WriteLine("2 " + st());
            Assert.True(Shows(MyForms.eForms.eForm_Picker));

            Menu("Signin new Acct");
            Assert.True(Shows(MyForms.eForms.eForm_Signin));
            Assert.False(H.Run(() => TMA_Cloud.xCloud.isConnected_User()));
        }

        [Fact]
        public void Profile_SavesANewNickname_ToTheCloud()
        {
            string user = NewUser("nick");
            Register(user);
            SignIn(user, "pass");
            Assert.True(Shows(MyForms.eForms.eForm_Picker));

            Menu("Profile");
            Assert.True(Shows(MyForms.eForms.eForm_Profile));
            TypeInto(MyForms.Form_Profile._myNicknameTB, "Annie");
            TypeInto(MyForms.Form_Profile._myCurPassTB, "pass");
            H.Click(MyForms.Form_Profile._mySaveBut);

            Assert.Contains("nick=\"Annie\"", Regex.Match(File.ReadAllText(Path.Combine(server.DataDir, "state.xml")), "<account name=\"" + Regex.Escape(user) + "\"[^>]*>").Value);
        }
    }
}
