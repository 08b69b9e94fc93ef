using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FenvaTra;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;
using PdfSharp.Pdf.IO;
using TMA_Cloud;
using Xunit;
using H = CalriZa.Tests.ProgramHarness;

namespace CalriZa.Tests
{
    /// <summary>
    /// The file jobs in the running program (ProgramHarness), signed in against the stand-in
    /// server in this process: new file, save (Ctrl-S, autosave), save as, opening (picker,
    /// browse dialog, recent files, home history, a dropped file, a path on the command line, a
    /// path written to Proc_Message.txt), PDF export and the screenshot.
    /// </summary>
    public class FileJobsTests : IClassFixture<CloudServerFixture>, IDisposable
    {
        const string I = "test: ";
        const string Page = "<my_project><list><obj><my_page><my_section><mi>@@q;</mi></my_section></my_page></obj></list></my_project>";
        static readonly string docs = Path.Combine(Path.GetTempPath(), "calriza-files-" + Guid.NewGuid().ToString("N"));
        static string user;

        // The files a test opened are closed again, as a new sign-in closes them.
        public void Dispose()
        {
            H.Run(() => MyForms.Form_Editor.closeAllFiles(I));
            H.RunToDo();
        }

        // The class's user signed in (once, unless a test signed in another).
        static void SignedIn()
        {
            H.Start();
            Directory.CreateDirectory(docs);
            if (user != null && H.Run(() => APP.Modes.Connected_User && MyCntx.Current_Login.UserName == user)) return;
            user = user ?? H.Register("files");
            H.SignIn(user);
        }

        // A document of the user's in the temp folder, written as the program writes its files.
        static string NewDoc(string name, string xml = Page)
        {
            string path = Path.Combine(docs, name);
            H.Run(() => MyFileSystem.PutLocalFile(I, MyFileInfo.make_myDocs_FileInfo(I, null, path), xml));
            return path;
        }

        static string Content(string path) => H.Run(() => { xCloud.readCompressedFile(I, path, out string xml); return xml; });

        static string OpenPath() => H.Run(() => MyForms.getTop(I) == MyForms.eForms.eForm_Editor ? APP.getTopmostPageDiag()?.fileInfo?.PathName : null);

        static T Field<T>(string name) => (T)typeof(MyForms.Form_Enter).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

        // The next file dialog (Mono's is a form of its own) is answered with the path, as a user
        // types it into its name box and presses its OK button.
        static void AnswerFileDialog(string path)
        {
            H.Run(() => {
                var timer = new Timer { Interval = 200 };
                timer.Tick += (o, e) => {
                    Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().FullName.Contains("DialogForm"));
                    if (dialog == null) return;
                    timer.Stop();
                    Find<ComboBox>(dialog, c => c.Visible && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                    dialog.AcceptButton.PerformClick();
                };
                timer.Start();
            });
        }

        static T Find<T>(Control c, Func<T, bool> ok) where T : Control
        {
            foreach (Control k in c.Controls) {
                if (k is T t && ok(t)) return t;
                T r = Find(k, ok);
                if (r != null) return r;
            }
            return null;
        }

        static void Picker()
        {
            H.Run(() => MyForms.doOpenFilePicker(MyForms.getTop(I)));
            H.RunToDo(() => MyForms.getTop(I) == MyForms.eForms.eForm_Picker);
        }

        // The file opened in the editor, as the picker's browse button opens it.
        static void Open(string path)
        {
            Picker();
            AnswerFileDialog(path);
            H.Click(MyForms.Form_Picker._myBrowseDevBut);
            Assert.True(H.RunToDo(() => MyForms.getTop(I) == MyForms.eForms.eForm_Editor));
            Assert.Equal(path, OpenPath());
        }

        static int RowOf(Func<MyFileInfo, bool> which) => H.Run(() => Array.FindIndex(
            MyForms.Form_Picker.getFilePickerList().my_ViewStk?.ChildListToArray()?.OfType<MyRowStk>().ToArray() ?? new MyRowStk[0], r => which(r.fileInfo)));

        // The picker's row chosen with the arrow keys, then Enter.
        static void ArrowTo(Func<MyFileInfo, bool> which)
        {
            int row = RowOf(which);
            Assert.True(row >= 0);
            for (int at = H.Run(() => MyForms.Form_Picker.getFilePickerList().List_SelectedRow); at != row; at += at < row ? 1 : -1)
                H.Key(at < row ? Keys.Down : Keys.Up);
            H.Key(Keys.Return);
        }

        // A tap in the left box of the open page's first equation row.
        static void TapFirstBox()
        {
            Point pt = H.Run(() => {
                MyBase box = MyBase.Get_ChildWithEntity(APP.getTopmostMyPage().GetMyChildren_myEqRow().LeftCell, Entity.EmptyBox);
                MyPoint p = MyBase.CalcLoc_nested(I, box);
                return new Point(p.X + box.myW / 2, p.Y + box.myH / 2);
            });
            H.Tap(MyForms.Form_Editor._myEditorPB, pt.X, pt.Y);
        }

        [Fact]
        public void New_file_is_named_placed_by_the_save_dialog_and_opens_empty()
        {
            SignedIn();
            Picker();
            H.Click(MyForms.Form_Picker._myFsNewFileBut);
            H.Tap(Field<MyForms.MyControl_TextBox>("_myNewFile_TB"));
            H.Type("fresh");
            string path = Path.Combine(docs, "fresh.tma");
            AnswerFileDialog(path);
            H.Click(Field<MyForms.MyControl_Button>("_myNewFileBut"));
            Assert.True(H.RunToDo(() => MyForms.getTop(I) == MyForms.eForms.eForm_Editor));

            Assert.Equal(path, OpenPath());
            Assert.Contains(CloudML.kEmptyFile, Content(path));
        }

        [Fact]
        public void CtrlS_writes_the_open_page_to_its_file()
        {
            SignedIn();
            string path = NewDoc("ctrl-s.tma");
            Open(path);
            NewDoc("ctrl-s.tma", CloudML.kEmptyFile);     // the file changed behind the editor

            H.Key(Keys.S | Keys.Control);

            Assert.Contains("<mi>@@q;</mi>", Content(path));
        }

        [Fact]
        public void A_typed_change_is_saved_without_asking()
        {
            SignedIn();
            string path = NewDoc("autosave.tma", CloudML.kEmptyFile);
            Open(path);
            TapFirstBox();

            H.Type("z");

            Assert.Contains("z;</mo>", Content(path));
        }

        [Fact]
        public void A_closed_page_window_is_not_saved_over_its_file_again()
        {
            SignedIn();
            string path = NewDoc("reopened.tma", CloudML.kEmptyFile);
            Open(path);
            TapFirstBox();
            H.Type("z");
            H.Run(() => APP.getTopmostPageDiag().GetChild_myGrabBar()._my_Close(null));   // the page bar's X
            H.RunToDo();
            NewDoc("reopened.tma");     // the file changed since
            Open(path);
            H.Key(Keys.N | Keys.Control);   // a new page, saved at once

            H.RunToDo(() => false, 7);  // past the background autosave's 5-6 s

            Assert.DoesNotContain("z;</mo>", Content(path));
        }

        [Fact]
        public void Save_as_from_the_editor_menu_writes_the_page_to_the_new_file_and_opens_it()
        {
            SignedIn();
            Open(NewDoc("original.tma"));
            H.Click(MyForms.Form_Editor._myHamburgerBut);
            H.Tap(H.Run(() => APP.TopMenu_Editor.MenuList.OfType<MyMenuItem>().First(m => m.Name == "Save As")));
            H.Tap(Field<MyForms.MyControl_TextBox>("_myNewFile_TB"));
            H.Type("copy");
            string copy = Path.Combine(docs, "copy.tma");
            AnswerFileDialog(copy);
            H.Click(Field<MyForms.MyControl_Button>("_myNewFileBut"));
            Assert.True(H.RunToDo(() => MyForms.getTop(I) == MyForms.eForms.eForm_Editor));

            Assert.Equal(copy, OpenPath());
            Assert.Contains("<mi>@@q;</mi>", Content(copy));
        }

        [Fact]
        public void A_file_shared_with_the_user_opens_from_the_picker_by_keys()
        {
            H.Start();
            string owner = H.Register("owner"), reader = H.Register("reader");
            H.SignIn(owner);
            Assert.True(xCloud.Add_ShareContact(I, reader, "", out string err, out _), err);
            MyFileInfo fi = MyFileInfo.createInfoForFile(owner, 0, null, "Shared.tma", Guid.NewGuid(), null, false, false, eFileLoc.cloud_my, eFSPermission.read_write, eFileType.equation);
            fi.isShared = true;
            Assert.True(xCloud.CreateCloudFileOrDir(I, fi, out err), err);
            Assert.True(xCloud.PutCloudFile(I, fi, Page, out err), err);
            Assert.True(xCloud.SetShareFile(I, fi, null));
            H.SignIn(reader);
            Picker();

            if (RowOf(f => f.FileID == fi.FileID) < 0) ArrowTo(f => f.FileName == MyFilePicker.kShareFileName);
            ArrowTo(f => f.FileID == fi.FileID);

            Assert.True(H.RunToDo(() => MyForms.getTop(I) == MyForms.eForms.eForm_Editor));
            Assert.Equal(fi.FileID, H.Run(() => APP.getTopmostPageDiag()?.fileInfo?.FileID));
            // the LiveShare folder closed again, and not reopened by the next sign-in as the last
            // one opened
            Picker();
            ArrowTo(f => f.FileName == MyFilePicker.kShareFileName);
            H.Run(() => MyFilePicker.lastOpened_Dir = null);
        }

        [Fact]
        public void The_browse_dialog_opens_the_chosen_file()
        {
            SignedIn();
            string path = NewDoc("browsed.tma");
            Picker();
            AnswerFileDialog(path);

            H.Click(MyForms.Form_Picker._myBrowseDevBut);

            Assert.True(H.RunToDo(() => MyForms.getTop(I) == MyForms.eForms.eForm_Editor));
            Assert.Equal(path, OpenPath());
        }

        [Fact]
        public void A_recent_file_opens_from_the_pickers_recent_list()
        {
            SignedIn();
            string older = NewDoc("older.tma"), newer = NewDoc("newer.tma");
            Open(older);
            Open(newer);
            Picker();
            H.Click(MyForms.Form_Picker._myRecentsBut);

            H.Tap(APP.Pkr_RecentFile_2);

            Assert.Equal(older, OpenPath());
        }

        [Fact]
        public void A_file_from_the_home_history_opens_by_arrow_and_enter()
        {
            SignedIn();
            string older = NewDoc("hist-older.tma"), newer = NewDoc("hist-newer.tma");
            Open(older);
            Open(newer);
            // as a form's home button asks
            H.Run(() => APP.addMyToDo(I, APP.eToDo.eOpenHomePage, MyForms.eForms.eForm_Editor));
            H.RunToDo(() => MyForms.getTop(I) == MyForms.eForms.eForm_Home);

            // the newest is chosen as the page opens; one row down is the one before it
            H.Key(Keys.Down);
            H.Key(Keys.Return);

            Assert.Equal(older, OpenPath());
        }

        [Fact]
        public void The_home_history_rows_draw_on_the_lists_colour_not_black()
        {
            SignedIn();
            Open(NewDoc("hist-colour.tma"));
            H.Run(() => APP.addMyToDo(I, APP.eToDo.eOpenHomePage, MyForms.eForms.eForm_Editor));
            H.RunToDo(() => MyForms.getTop(I) == MyForms.eForms.eForm_Home);

            // the first row's middle, right of its text, as the list draws it
            Control list = H.Run(() => MyForms.Form_Home._myHistoryList.getMyBM_Child());
            Color row;
            using (Bitmap bmp = H.Painted(list)) row = bmp.GetPixel(list.Width / 2, 5);

            Assert.NotEqual(Color.Black.ToArgb(), row.ToArgb());
            H.Key(Keys.Return);     // home left as the other tests leave it: the chosen file opens
        }

        [Fact]
        public void A_file_dropped_on_the_window_opens()
        {
            SignedIn();
            string path = NewDoc("dropped.tma");
            Picker();
            H.Run(() => {
                var data = new DataObject(DataFormats.FileDrop, new[] { path });
                typeof(Control).GetMethod("OnDragDrop", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(MyForms.Form_Picker._this_._myMainPnl, new object[] { new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.Copy) });
            });

            Assert.True(H.RunToDo(() => MyForms.getTop(I) == MyForms.eForms.eForm_Editor));
            Assert.Equal(path, OpenPath());
        }

        [Fact]
        public void A_path_on_the_command_line_opens_once_signed_in()
        {
            SignedIn();
            string path = NewDoc("argument.tma");
            H.Run(() => xCloud.DiscFromCloud_User(I));
            H.RunToDo();
            // Program.Main with the path as its argument, before the sign-in
            H.Run(() => {
                APP.arg_str = path;
                if (APP.isValid(APP.arg_str) && File.Exists(APP.arg_str))
                    MyForms.MyControl_Panel.do_DragDrop(new[] { APP.arg_str });
            });
            H.RunToDo();

            H.SignIn(user);

            Assert.True(H.RunToDo(() => MyForms.getTop(I) == MyForms.eForms.eForm_Editor));
            Assert.Equal(path, OpenPath());
            Assert.Null(H.Run(() => MyForms.Form_Signin.PendingOpen_FileList));    // not opened again at the next sign-in
        }

        [Fact]
        public void A_path_written_to_the_message_file_opens()
        {
            SignedIn();
            string path = NewDoc("message.tma");
            Picker();

            // as a second start of the program hands its argument on
            MyClassCS.WriteToWatchedFile(path);

            Assert.True(H.RunToDo(() => MyForms.getTop(I) == MyForms.eForms.eForm_Editor));
            Assert.Equal(path, OpenPath());
        }

        // The document opened and exported with the editor's pdf button: the new pdf's path.
        static string ExportPdf(string name, string xml = Page)
        {
            SignedIn();
            Open(NewDoc(name, xml));
            string pdfs = H.Run(() => MyFileSystem.kTMA_MyDocs_Path__PDFs);
            string[] before = Directory.Exists(pdfs) ? Directory.GetFiles(pdfs) : new string[0];

            H.Click(MyForms.Form_Editor._myPdfBut);

            return Directory.GetFiles(pdfs).Except(before).Single();
        }

        [Fact]
        public void The_pdf_button_exports_the_open_page_to_a_pdf()
        {
            string pdf = ExportPdf("printed.tma");

            Assert.StartsWith(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "CalriZa"), pdf);
            Assert.Contains("printed_tma", pdf);
            using (var doc = PdfReader.Open(pdf, PdfDocumentOpenMode.Import))
                Assert.Equal(1, doc.PageCount);
            H.Key(Keys.Return);     // the "PDF created" message's OK
        }

        [Fact]
        public void A_graph_is_drawn_in_the_pdf()
        {
            // an equation row, a comment row, and a drawing whose grid graphs y = 2x + 1 in its first colour
            string pdf = ExportPdf("graphed.tma", "<my_project><list><obj><my_page><my_section>" +
                "<my_eqrow><my_eqlabel><mi>@@A;</mi><mi>@@1;</mi></my_eqlabel><my_cell><mi>@@y;</mi></my_cell><my_cell><mo>@@equals;</mo></my_cell><my_cell><mn>@@3;</mn></my_cell></my_eqrow>" +
                "<my_eqrow_cmt><my_eqlabel><mi>@@A;</mi><mi>@@2;</mi></my_eqlabel><my_eq_cmt><mi>@@h;</mi><mi>@@i;</mi></my_eq_cmt></my_eqrow_cmt>" +
                "<my_eqrow_drw><my_eqlabel><mi>@@A;</mi><mi>@@3;</mi></my_eqlabel><my_drawing my_grid_h=\"60\">" +
                "<my_shape my_grid_x=\"34\" my_grid_y=\"30\" my_grid_end_x=\"94\" my_grid_end_y=\"30\" my_grid_fixed_x=\"64\" my_grid_fixed_y=\"30\"" +
                " my_grid_hashes_left=\"3\" my_grid_hashes_right=\"3\" my_grid_hashes_up=\"2\" my_grid_hashes_down=\"2\" my_shape_name=\"Grid\">" +
                "<eq_list><obj><eq_xml><my_textfield><mi>@@y;</mi><mo>@@equals;</mo><mn>@@2;</mn><mi>@@x;</mi><mo>@@plus;</mo><mn>@@1;</mn></my_textfield></eq_xml><color>1</color><line>2</line></obj></eq_list>" +
                "</my_shape></my_drawing></my_eqrow_drw></my_section></my_page></obj></list></my_project>");
            MyColor curve = H.Run(() => MyDrawnShape.ShapeColorList[1].color);
            H.Key(Keys.Return);

            // the page's picture (RGB) has the curve's colour along the line
            int pixels = 0;
            using (var doc = PdfReader.Open(pdf, PdfDocumentOpenMode.Import)) {
                var pic = (PdfDictionary)((PdfReference)doc.Pages[0].Resources.Elements.GetDictionary("/XObject").Elements.Values.Single()).Value;
                Assert.True(pic.Stream.TryUnfilter());
                byte[] rgb = pic.Stream.Value;
                for (int i = 0; i + 2 < rgb.Length; i += 3)
                    if (rgb[i] == curve.R && rgb[i + 1] == curve.G && rgb[i + 2] == curve.B) pixels++;
            }
            Assert.True(pixels > 200, pixels + " pixels of the curve");
        }

        [Fact]
        public void The_menu_button_takes_a_screenshot_of_the_window()
        {
            SignedIn();
            Open(NewDoc("shot.tma"));
            string shot = Path.Combine(MyFileSystem.kTMA_CloudFiles_ScreenShot_Path, "TMA_ScreenShot.png");
            File.Delete(shot);

            H.Click(MyForms.Form_Editor._myHamburgerBut);

            using (var img = Image.FromFile(shot))
                Assert.True(img.Width > 100 && img.Height > 100);
            H.Key(Keys.Escape);     // the menu closed again
        }
    }
}
