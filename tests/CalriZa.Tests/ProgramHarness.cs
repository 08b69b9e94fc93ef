using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using FenvaTra;
using TMA_Cloud;
using Xunit;

namespace CalriZa.Tests
{
    /// <summary>
    /// The program started inside the test process as Program.Main starts it, once per run, on a
    /// thread of its own that also runs the tests' steps. The program (its timers, the to-do
    /// queue, painting) only moves while a step pumps it (RunToDo), so the tests of other classes
    /// see it still.
    /// </summary>
    public static class ProgramHarness
    {
        static readonly BlockingCollection<Action> steps = new BlockingCollection<Action>();
        static Thread ui;

        public static MainWindow Window { get; private set; }

        /// <summary>Starts the program (once) and runs its start until the to-do queue is idle.</summary>
        public static void Start()
        {
            lock (steps) {
                if (ui != null) return;
                // The program's files go to a folder of this run, not the user's.
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "calriza-config-" + Guid.NewGuid().ToString("N")));
                // The cloud is this machine, as the program's App.config sets it.
                TMA_Cloud.MyHTTP.kTMA_Cld_Url_ipAddr_myVm = new byte[] { 127, 0, 0, 1 };
                TMA_Cloud.MyHTTP.kTMA_Cld_Url_ipAddr_myVM1 = new byte[] { 127, 0, 0, 1 };
                ui = new Thread(() => { while (true) steps.Take()(); }) { IsBackground = true };
                ui.SetApartmentState(ApartmentState.STA);
                ui.Start();
            }
            Run(() => {
                // Program.Main, up to its message loop.
                Program.myClassCS = new MyClassCS();
                APP.arg_str = "";
                Application.EnableVisualStyles();
                Window = new MainWindow();
                Window.AllowDrop = true;
                Window.AutoScaleMode = AutoScaleMode.Dpi;
                MyToDoSemaphore.doConsumeEvents("Main(): ");
                Window.Show();
            });
            RunToDo(() => MyForms.getTopInstance("") == MyForms.Form_Signin._this_);
        }

        /// <summary>Runs a step on the program's thread; an exception in it is thrown here.</summary>
        public static T Run<T>(Func<T> step)
        {
            T ret = default;
            Exception err = null;
            using (var done = new ManualResetEventSlim()) {
                steps.Add(() => {
                    try { ret = step(); } catch (Exception ex) { err = ex; }
                    done.Set();
                });
                done.Wait();
            }
            if (err != null) ExceptionDispatchInfo.Capture(err).Throw();
            return ret;
        }

        public static void Run(Action step) => Run(() => { step(); return 0; });

        /// <summary>
        /// Pumps the program's messages (its timers run the to-do queue) until the queue has stayed
        /// empty for a while (a few pumps and 200 ms: the background autosave comes a few seconds
        /// after a change, and a pump that paints many open windows is slow) and `until` (asked on the
        /// program's thread) holds; false on timeout.
        /// </summary>
        public static bool RunToDo(Func<bool> until = null, int seconds = 20)
        {
            return Run(() => {
                DateTime end = DateTime.Now.AddSeconds(seconds), busy = DateTime.Now;
                int quiet = 0;
                while (DateTime.Now < end) {
                    Application.DoEvents();
                    Thread.Sleep(10);
                    bool idle = APP.Initialized && !APP.waitForStartupTimer && APP.ToDoSync_FIFO.Count == 0;
                    quiet = idle ? quiet + 1 : 0;
                    if (!idle) busy = DateTime.Now;
                    if (quiet >= 3 && DateTime.Now - busy >= TimeSpan.FromMilliseconds(200) && (until == null || until())) return true;
                }
                return false;
            });
        }

        static readonly MethodInfo onKeyDown = typeof(MainWindow).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic);
        static readonly MethodInfo onKeyUp = typeof(MainWindow).GetMethod("OnKeyUp", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// A key with its modifiers (e.g. Keys.R | Keys.Control) through MainWindow's own key
        /// handlers, the modifiers going down first and up last as a keyboard sends them; then
        /// the to-do queue runs.
        /// </summary>
        public static void Key(Keys keyData) => Key(keyData, true);

        static void Key(Keys keyData, bool runToDo)
        {
            Run(() => {
                Keys mods = keyData & Keys.Modifiers;
                if ((mods & Keys.Control) != 0) onKeyDown.Invoke(Window, new object[] { new KeyEventArgs(Keys.ControlKey | mods) });
                if ((mods & Keys.Shift) != 0) onKeyDown.Invoke(Window, new object[] { new KeyEventArgs(Keys.ShiftKey | mods) });
                onKeyDown.Invoke(Window, new object[] { new KeyEventArgs(keyData) });
                onKeyUp.Invoke(Window, new object[] { new KeyEventArgs(keyData) });
                if ((mods & Keys.Shift) != 0) onKeyUp.Invoke(Window, new object[] { new KeyEventArgs(Keys.ShiftKey) });
                if ((mods & Keys.Control) != 0) onKeyUp.Invoke(Window, new object[] { new KeyEventArgs(Keys.ControlKey) });
            });
            if (runToDo) RunToDo();
        }

        const string shifted = ")!@#$%^&*(", punct = " -=.,/;'", punctKeys = "\x20\xbd\xbb\xbe\xbc\xbf\xba\xde", punctShifted = " _+><?:\"";

        /// <summary>Types the text key by key (US layout: letters, digits and the usual marks); then the to-do queue runs.</summary>
        public static void Type(string text)
        {
            foreach (char c in text) {
                Keys k;
                if (char.IsLetter(c)) k = (Keys)char.ToUpper(c) | (char.IsUpper(c) ? Keys.Shift : 0);
                else if (char.IsDigit(c)) k = (Keys)c;
                else if (shifted.IndexOf(c) >= 0) k = (Keys)('0' + shifted.IndexOf(c)) | Keys.Shift;
                else if (punct.IndexOf(c) >= 0) k = (Keys)punctKeys[punct.IndexOf(c)];
                else k = (Keys)punctKeys[punctShifted.IndexOf(c)] | Keys.Shift;
                Key(k, false);
            }
            RunToDo();
        }

        static readonly MethodInfo onMouseDown = typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic);
        static readonly MethodInfo onMouseUp = typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// A left (or other button's) click on a control (a text box, a list, a panel; at x:y, or in
        /// its middle) through its own mouse handlers; then the to-do queue runs.
        /// </summary>
        public static void Tap(Control c, int x = -1, int y = -1, MouseButtons button = MouseButtons.Left)
        {
            Run(() => {
                var e = new MouseEventArgs(button, 1, x < 0 ? c.Width / 2 : x, y < 0 ? c.Height / 2 : y, 0);
                onMouseDown.Invoke(c, new object[] { e });
                onMouseUp.Invoke(c, new object[] { e });
            });
            RunToDo();
        }

        /// <summary>
        /// The document (a my_project's xml) opened in the editor as the picker opens a file the
        /// signed-in user keeps on this device (Form_Home.OpenFile): it is written to the user's
        /// folder, in a folder of their files, first. The user counts as signed in, and the files
        /// opened before are closed, as a sign-in closes them: each blink of the cursor repaints
        /// every open page window, so with many left open the to-do queue is never idle.
        /// </summary>
        public static void OpenDocument(string xml, string user = "editor@test.example")
        {
            Run(() => {
                // signed in as a sign-in leaves it: the login's and the context's last user, no file open
                MyForms.Form_Editor.closeAllFiles("");
                MyCntx.Current_Login.UserName = user;
                MyCntx.theContext.Last_UserName = user;
                MyFileSystem.Verify_InternalApp_Dir("", user);
                var dir = TMA_Cloud.MyFileInfo.createInfoForDir(user, 0, null, Guid.NewGuid(), "My Files", MyFileSystem.myRootFileInfo, TMA_Cloud.eFileLoc.local);
                MyFileSystem.myRootFileInfo.getList.Add(dir);
                var fi = TMA_Cloud.MyFileInfo.createInfoForFile(user, 0, null, "Doc" + dir.getList.Count + ".tma", Guid.NewGuid(), dir, false, false,
                    TMA_Cloud.eFileLoc.local, TMA_Cloud.eFSPermission.read_write, TMA_Cloud.eFileType.equation);
                dir.getList.Add(fi);
                MyFileSystem.PutLocalFile("", fi, xml);
                MyForms.Form_Home.OpenFile("", fi);
            });
            RunToDo(() => MyForms.getTop("") == MyForms.eForms.eForm_Editor);
        }

        const string I = "test: ";

        // A new account's name.
        public static string NewUser(string who) => who + Guid.NewGuid().ToString("N").Substring(0, 8) + "@test.example";

        // An account as the program creates one (default password), validated.
        public static string Register(string who)
        {
            string user = NewUser(who);
            Assert.True(xCloud.CreateUser(I, user, out string err), err);
            Assert.NotEqual("", xCloud.Send_VerifyCode(I, user, out err));
            Assert.True(xCloud.Send_ValidatedUser(I, user, out err), err);
            return user;
        }

        // Signs in through the sign-in form: name and password, then its login button.
        public static void SignIn(string user)
        {
            Start();
            Run(() => {
                if (APP.Modes.Connected_User) xCloud.DiscFromCloud_User(I);
                MyForms.OpenForm(I, MyForms.Form_Signin._this_);
                MyForms.Form_Signin.loginPage = true;
                MyForms.Form_Signin._myUserTB.myText = user;
                MyForms.Form_Signin._myPassTB.myText = xCloud.kDefaultPassword;
            });
            Click(MyForms.Form_Signin._myLoginBut);
            Assert.True(RunToDo(() => APP.Modes.Connected_User && MyCntx.Current_Login.UserName == user));
        }

        /// <summary>A control as it paints, drawn on the program's thread.</summary>
        public static Bitmap Painted(Control view)
        {
            return Run(() => {
                var b = new Bitmap(view.Width, view.Height);
                view.DrawToBitmap(b, new Rectangle(0, 0, view.Width, view.Height));
                return b;
            });
        }

        /// <summary>A form's button clicked through its handler (as a mouse release on it does); then the to-do queue runs.</summary>
        public static void Click(MyForms.MyControl_Button but)
        {
            Run(() => MyForms.BT_doButton_Clicked("", but, new MyPoint()));
            RunToDo();
        }
    }
}
