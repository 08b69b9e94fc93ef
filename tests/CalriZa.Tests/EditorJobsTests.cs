using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FenvaTra;
using Xunit;
using static CalriZa.Tests.ProgramHarness;

namespace CalriZa.Tests
{
    /// <summary>The editor's jobs, by keys and clicks on a document open in the started program.</summary>
    public class EditorJobsTests
    {
        /// <summary>The open page's xml, entities, the no-cursor marks of script parts and the left justification left out.</summary>
        static string pageXml() => Run(() => APP.getTopmostMyPage().getXml(""))
            .Replace("@@", "").Replace(" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\"", "").Replace(" my_justify=\"Left\"", "");

        /// <summary>A document (a my_project's xml) opened in the editor as the picker opens a file.</summary>
        static void open(string xml)
        {
            Start();
            OpenDocument(xml);
            // a message another test's steps left open is closed, as its OK button does
            Run(() => MyForms.getTopInstance("").TurnMsg_Off(""));
        }

        /// <summary>A new empty document in the editor and a click on its equation row's left box.</summary>
        static void newDocument()
        {
            open(TMA_Cloud.CloudML.kEmptyFile);
            Point pt = Run(() => middle(MyBase.Get_ChildWithEntity(APP.getTopmostMyPage().GetMyChildren_myEqRow().LeftCell, Entity.EmptyBox)));
            Tap(MyForms.Form_Editor._myEditorPB, pt.X, pt.Y);
        }

        /// <summary>The middle of an item, in the coordinates of the view it is drawn in.</summary>
        static Point middle(MyBase mb)
        {
            MyPoint p = MyBase.CalcLoc_nested("", mb);
            return new Point(p.X + mb.myW / 2, p.Y + mb.myH / 2);
        }

        /// <summary>The first item under mb whose xml holds the entity.</summary>
        static MyBase find(MyBase mb, ML.EntityPair ent, System.Type type)
        {
            for (int i = 0; i < mb.Count; i++) {
                MyBase found = find(mb.ChildAt(i), ent, type);
                if (found != null) return found;
            }
            return type.IsInstanceOfType(mb) && mb.getXml("").Contains(ent.getEntity()) ? mb : null;
        }

        [Fact]
        public void TypedEquation_BuildsScriptsFractionsParensCellsAndRows()
        {
            newDocument();
            Type("x"); Key(Keys.D6 | Keys.Shift); Type("2"); Key(Keys.Right);        // x^2
            Type("-y"); Key(Keys.OemQuestion); Type("2"); Key(Keys.Back); Type("3"); // - y/3
            Key(Keys.Tab); Key(Keys.D9 | Keys.Shift); Type("56");                    // right cell: (56)
            Key(Keys.Left); Key(Keys.Delete);                                         // (5)
            Key(Keys.Return); Type("z");                                              // a new row

            string xml = pageXml();
            Assert.Contains(left("<mrow><msup><mrow ><mo>x;</mo></mrow><mrow ><mn>2;</mn></mrow></msup><mo>minus;</mo>"
                + "<mfrac><mrow ><mo>y;</mo></mrow><mrow ><mn>3;</mn></mrow></mfrac></mrow>"), xml);
            Assert.Contains(right("<mrow><mo>lpar;</mo><mn>5;</mn><mo>rpar;</mo></mrow>"), xml);
            Assert.Contains("<mi>A;</mi><mi>3;</mi></my_eqlabel>" + left("<mo>z;</mo>"), xml);
            // a power after a lone right bracket takes an empty base and leaves what is before it
            Type("+2)"); Key(Keys.D6 | Keys.Shift);
            Assert.Contains("<mo>z;</mo><mo>plus;</mo><mn>2;</mn><mo>rpar;</mo><msup>", pageXml());
            // a click on a row's label leaves no cursor and no selection; a bracket or a power then puts nothing in
            Point label = Run(() => middle(APP.getTopmostMyPage().GetMyChildren_myEqRow().ChildFirst()));
            Tap(MyForms.Form_Editor._myEditorPB, label.X, label.Y);
            string before = pageXml();
            Run(() => MyForms.Form_Editor.InsertParens(""));
            Run(() => MyForms.Form_Editor.InsertSuperscript(""));
            Assert.Equal(before, pageXml());
        }

        [Fact]
        public void SoftKeyboard_OpensFromItsButton_AndItsKeysType()
        {
            newDocument();
            Click(MyForms.Form_Editor._myKeyboardBut);
            Assert.True(Run(() => MyForms.Form_Editor._this_._myKeyboardPnl.isVisible()));

            foreach (ML.EntityPair ent in new[] { Entity.q, Entity.w }) {
                Point key = Run(() => middle(find(APP.CurrentKeyboard, ent, typeof(MyKey))));
                Tap(MyForms.Form_Editor._this_._myKeyboardPB, key.X, key.Y);
            }
            Assert.Contains(left("<mrow><mo>q;</mo><mo>w;</mo></mrow>"), pageXml());
            // the periodic tables' range keys draw their '-', not a space
            Assert.Contains("55-103", Run(() => ML.myInnerText("", MyKeyboard.List_Kybrds[MyKey.KybrdIdx_Chem])));
            Assert.Contains("1-54", Run(() => ML.myInnerText("", MyKeyboard.List_Kybrds[MyKey.KybrdIdx_Chem2])));
            // the chemistry keyboard draws its keys, its first element's in that element's colour
            Run(() => MyKey.OpenChem(null));
            RunToDo();
            Control view = MyForms.Form_Editor._this_._myKeyboardPB;
            MyColor c = Run(() => MyKeyboard.PeriodicTableList.First().color);
            Bitmap kb = Painted(view);
            bool drawn = false;
            for (int x = 0; x < kb.Width; x += 2)
                for (int y = 0; y < kb.Height; y += 2)
                    drawn |= kb.GetPixel(x, y).ToArgb() == Color.FromArgb(c.R, c.G, c.B).ToArgb();
            Assert.True(drawn);
            // the table opens on Be: its symbol key types Be, and again right after it
            for (int i = 0; i < 2; i++) {
                Point be = Run(() => middle(MyKeyboard.Periodic_Keys[6]));
                Tap(view, be.X, be.Y);
            }
            Assert.Contains("<mo>w;</mo><mrow><mi>B;</mi><mi>e;</mi></mrow><mrow><mi>B;</mi><mi>e;</mi></mrow>", pageXml());
            // and its atomic-weight key types the whole weight, 9.01
            Point wt = Run(() => middle(MyKeyboard.Periodic_Keys[9]));
            Tap(view, wt.X, wt.Y);
            Assert.Contains("<mn>9;</mn><mn>period;</mn><mn>0;</mn><mn>1;</mn>", pageXml());

            Click(MyForms.Form_Editor._myKeyboardBut);
            Assert.False(Run(() => MyForms.Form_Editor._this_._myKeyboardPnl.isVisible()));
        }

        [Fact]
        public void SquareRoot_FromTheSoftKeyboard_IsDrawnWithItsHookAndItsBarOverTheRadicand_InsideItsRow()
        {
            newDocument();
            Click(MyForms.Form_Editor._myKeyboardBut);
            Point key = Run(() => middle(find(APP.CurrentKeyboard, Entity.EmptyBox, typeof(MyKey))));   // the root key, its radical an empty box
            Tap(MyForms.Form_Editor._this_._myKeyboardPB, key.X, key.Y);
            Type("5");
            Click(MyForms.Form_Editor._myKeyboardBut);
            Assert.Contains(left("<mrow><mroot><mrow ><mn>5;</mn></mrow><mrow><mn>2;</mn></mrow></mroot></mrow>"), pageXml());

            MyEqRow row = Run(() => APP.getTopmostMyPage().GetMyChildren_myEqRow());
            MyMroot root = Run(() => row.LeftCell.GetChild_myMroot());
            Rectangle rect(MyBase mb) => Run(() => { MyPoint p = MyBase.CalcLoc_nested("", mb); return new Rectangle(p.X, p.Y, mb.myW, mb.myH); });
            Rectangle radical = rect(root._radical), five = rect(find(root._radical, Entity._5, typeof(MyNode))), sign = rect(root._VertStk), line = rect(row);
            Bitmap bmp = Painted(MyForms.Form_Editor._myEditorPB);
            bool black(int x, int y) { Color c = bmp.GetPixel(x, y); return c.R < 100 && c.G < 100 && c.B < 100; }
            // the bar: the radical's top line, over the whole radicand
            for (int x = five.Left; x < five.Right; x++)
                Assert.True(black(x, radical.Top) || black(x, radical.Top + 1));
            // the sign: in the column left of the radical, and nothing of the root below its row
            Assert.Contains(true, from x in Enumerable.Range(sign.Left, sign.Width) from y in Enumerable.Range(sign.Top, sign.Height) select black(x, y));
            Assert.DoesNotContain(true, from x in Enumerable.Range(sign.Left, radical.Right - sign.Left) from y in Enumerable.Range(line.Bottom, 5) select black(x, y));
        }
    
        /// <summary>The cells of the first equation row, from its left cell on.</summary>
        static string firstRowCells()
        {
            string xml = pageXml();
            int i = xml.IndexOf("<mi>A;</mi><mi>2;</mi></my_eqlabel>");
            return xml.Substring(i + 35, xml.IndexOf("</my_eqrow>", i) - i - 35);
        }

        const string kBal = "<my_cell  my_row=\"1\" my_col=\"3\"><mrow><mo>equals;</mo></mrow></my_cell>";
        /// <summary>A left cell, justified right as read rows' are.</summary>
        static string left(string mrow) => "<my_cell  my_row=\"1\" my_col=\"2\" my_justify=\"Right\">" + mrow + "</my_cell>";
        /// <summary>A right cell, stretched to its row's end as read rows' are: the mrow, then the row's empty row note.</summary>
        static string right(string mrow) => "<my_cell  my_stretch=\"True\" my_row=\"1\" my_col=\"4\">" + mrow + kEmptyNote + "</my_cell>";
        const string kEmptyNote = "<my_row_note  my_widthp=\"25\" my_stretch_h=\"True\" my_docked_r=\"True\" my_enabled=\"True\"><mrow  my_stretch=\"True\" my_stretch_h=\"True\"><mo>EmptyBox;</mo></mrow></my_row_note>";
        const string kEmptyRight = "<mrow><mo>EmptyBox;</mo></mrow>";

        [Fact]
        public void CutCopyPaste_MoveTheSelectionThroughTheClipboard()
        {
            newDocument();
            Type("x+1");
            Key(Keys.Left | Keys.Shift); Key(Keys.Left | Keys.Shift); Key(Keys.Left | Keys.Shift);
            Key(Keys.C | Keys.Control);
            Key(Keys.Tab); Key(Keys.V | Keys.Control);
            Assert.Equal(left("<mrow><mo>x;</mo><mo>plus;</mo><mn>1;</mn></mrow>") + kBal
                + right("<mrow><mrow><mo>x;</mo><mo>plus;</mo><mn>1;</mn></mrow></mrow>"), firstRowCells());

            // a cut in an equation row red-lines the selection (marks it deleted) and copies it
            // (End leaves the cursor on the typed side's own row, whose first shifted step takes it whole: a Left puts it on the 1)
            Key(Keys.Tab | Keys.Shift); Key(Keys.End); Key(Keys.Left);
            Key(Keys.Left | Keys.Shift); Key(Keys.Left | Keys.Shift);
            Key(Keys.X | Keys.Control);
            Key(Keys.Return); Key(Keys.V | Keys.Control);
            string xml = pageXml();
            Assert.Contains(left("<mrow><mo>x;</mo><mo  my_deleted=\"True\">plus;</mo><mn  my_deleted=\"True\">1;</mn></mrow>"), xml);
            Assert.Contains("<mi>A;</mi><mi>3;</mi></my_eqlabel>" + left("<mo>plus;</mo><mn>1;</mn>"), xml);
        }

        [Fact]
        public void CopiedCommentRow_StaysOnTheClipboard()
        {
            open("<my_project><list><obj><my_page><my_section>" + TMA_Cloud.CloudML.build_EqRowCmt("<mi>@@A;</mi><mi>@@2;</mi>", "<mi>@@h;</mi><mi>@@i;</mi>")
                + "</my_section></my_page></obj></list></my_project>");
            tap(() => find(APP.getTopmostMyPage(), Entity.h, typeof(MyNode)));
            Key(Keys.C | Keys.Control);
            Assert.Contains("<my_eqrow_cmt", Run(() => APP.ClipBoard_Cmt_xml));
        }

        [Fact]
        public void Cut_AfterAPaste_TakesTheTermsJustSelected()
        {
            // 2y-4=12: -4 copied from the left cell, pasted at the right cell's end, selected there and cut
            open("<my_project><list><obj><my_page><my_section>" + TMA_Cloud.CloudML.build_EqRow("<mi>@@A;</mi><mi>@@2;</mi>",
                "<mn>@@2;</mn><mi>@@y;</mi><mo>@@minus;</mo><mn>@@4;</mn>", "<mo>@@equals;</mo>", "<mn>@@1;</mn><mn>@@2;</mn>")
                + "</my_section></my_page></obj></list></my_project>");
            tap(() => MyBase.Get_ChildWithEntity(APP.getTopmostMyPage().GetMyChildren_myEqRow().LeftCell, Entity.y));
            Key(Keys.End); Key(Keys.Left | Keys.Shift); Key(Keys.Left | Keys.Shift); Key(Keys.C | Keys.Control);
            Key(Keys.Tab); Key(Keys.End); Key(Keys.V | Keys.Control);
            Key(Keys.Left | Keys.Shift); Key(Keys.Left | Keys.Shift); Key(Keys.X | Keys.Control);
            string xml = pageXml();
            Assert.Contains("<mo>minus;</mo><mn>4;</mn></my_cell>", xml);
            Assert.Contains("<mn>1;</mn><mn>2;</mn><mo  my_deleted=\"True\">minus;</mo><mn  my_deleted=\"True\">4;</mn>", xml);
        }

        [Fact]
        public void UndoAndRedo_StepThroughTheEdits()
        {
            newDocument();
            Type("x+1");
            Key(Keys.Z | Keys.Control);
            Assert.Equal(left("<mrow><mo>x;</mo><mo>plus;</mo></mrow>") + kBal + right(kEmptyRight), firstRowCells());
            Key(Keys.Z | Keys.Control);
            Assert.Equal(left("<mrow><mo>x;</mo></mrow>") + kBal + right(kEmptyRight), firstRowCells());
            Key(Keys.Y | Keys.Control);
            Assert.Equal(left("<mrow><mo>x;</mo><mo>plus;</mo></mrow>") + kBal + right(kEmptyRight), firstRowCells());
            Key(Keys.Y | Keys.Control);
            Assert.Equal(left("<mrow><mo>x;</mo><mo>plus;</mo><mn>1;</mn></mrow>") + kBal + right(kEmptyRight), firstRowCells());
        }

        [Fact]
        public void UndoAndRedo_PutTheCursorBack()
        {
            // a file's row, its 7 touched (the cursor then has no side; typing goes after it)
            open("<my_project><list><obj><my_page><my_section>" + TMA_Cloud.CloudML.build_EqRow("<mi>@@A;</mi><mi>@@2;</mi>", "<mi>@@y;</mi>",
                "<mo>@@equals;</mo>", "<mn>@@7;</mn>") + "</my_section></my_page></obj></list></my_project>");
            tap(() => MyBase.Get_ChildWithEntity(APP.getTopmostMyPage().GetMyChildren_myEqRow().RightCell, Entity._7));
            Type("7");
            Key(Keys.Z | Keys.Control); Type("2");
            Assert.Contains("<mn>7;</mn><mn>2;</mn><my_row_note", pageXml());
            Key(Keys.Z | Keys.Control); Key(Keys.Y | Keys.Control); Key(Keys.Back);
            Assert.Contains("<mn>7;</mn><my_row_note", pageXml());
        }

        [Fact]
        public void Undo_PutsTheCursorBack_InAPower_AfterASwap_AndInARowNote()
        {
            // in a power, x^23: Ctrl-Z, then a typed 5 goes after the 2
            newDocument();
            Type("x"); Key(Keys.D6 | Keys.Shift); Type("2"); Type("3");
            Key(Keys.Z | Keys.Control); Type("5");
            Assert.Contains("<mrow ><mn>2;</mn><mn>5;</mn></mrow></msup>", pageXml());
            // the swap undone, the cursor is where it was before it
            Key(Keys.S | Keys.Control | Keys.Shift); Key(Keys.Z | Keys.Control); Type("6");
            Assert.Contains(left("<mrow><msup><mrow ><mo>x;</mo></mrow><mrow ><mn>2;</mn><mn>5;</mn><mn>6;</mn></mrow></msup></mrow>"), pageXml());
            // in a row note
            open("<my_project><list><obj><my_page><my_section>" + TMA_Cloud.CloudML.build_EqRow("<mi>@@A;</mi><mi>@@2;</mi>", "<mi>@@y;</mi>", "<mo>@@equals;</mo>",
                "<mn>@@7;</mn><my_row_note my_enabled=\"True\"><mrow><mo>@@EmptyBox;</mo></mrow></my_row_note>") + "</my_section></my_page></obj></list></my_project>");
            tap(() => MyBase.Get_ChildWithEntity(APP.getTopmostMyPage().GetMyChildren_myEqRow().RightCell.GetChild_myRowNote(), Entity.EmptyBox));
            Type("h"); Type("i");
            Key(Keys.Z | Keys.Control); Type("j");
            Assert.Contains("<mo>h;</mo><mo>j;</mo></mrow></my_row_note>", pageXml());
        }
    
        /// <summary>A button of the editor's panels, by its name.</summary>
        static MyForms.MyControl_Button button(string name)
        {
            Control find(Control c) { if (Dynamics.NamedPtr(c).Contains("__" + name + "__")) return c; foreach (Control k in c.Controls) { Control f = find(k); if (f != null) return f; } return null; }
            return (MyForms.MyControl_Button)Run(() => find(MyForms.Form_Editor._this_));
        }

        /// <summary>The first item under mb whose name starts so.</summary>
        static MyBase named(MyBase mb, string name)
        {
            if (mb.namedPtr.StartsWith(name)) return mb;
            for (int i = 0; i < mb.Count; i++) {
                MyBase found = named(mb.ChildAt(i), name);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>A click on an item of the editor's canvas.</summary>
        static void tap(System.Func<MyBase> item)
        {
            Point pt = Run(() => middle(item()));
            Tap(MyForms.Form_Editor._myEditorPB, pt.X, pt.Y);
        }

        [Fact]
        public void SwapSides_SwapsTheCells_AndAnEqualsGivesNoWarning()
        {
            newDocument();
            Type("x"); Key(Keys.Tab); Type("1");
            Key(Keys.S | Keys.Control | Keys.Shift);
            Assert.False(Run(() => MyForms.getTopInstance("")._myMsgPnl.isVisible()));
            Assert.Equal(left("<mn>1;</mn>") + "<my_cell  my_row=\"1\" my_col=\"3\"><mo>equals;</mo></my_cell>" + right("<mo>x;</mo>"), firstRowCells());
        }

        [Fact]
        public void Pages_AreAddedAndStepped_FromTheKeysAndTheWindowBar()
        {
            newDocument();
            Key(Keys.N | Keys.Control);
            Assert.Equal(2, Run(() => APP.getTopmostPageDiag()._myPageList.Count));
            Assert.Equal(1, Run(() => APP.getTopmostPageDiag().curPageIdx));
            tap(() => named(APP.getTopmostPageDiag(), "TxtFld_Prev"));
            Assert.Equal(0, Run(() => APP.getTopmostPageDiag().curPageIdx));
            tap(() => named(APP.getTopmostPageDiag(), "TxtFld_Next"));
            Assert.Equal(1, Run(() => APP.getTopmostPageDiag().curPageIdx));
        }

        [Fact]
        public void PageBar_StaysInItsWindow_WithItsCloseButton_AfterANewPageAndAStep()
        {
            void barInWindow() => Run(() => {
                MyPageDiag diag = APP.getTopmostPageDiag();
                MyBase close = named(diag, "TxtFld_Cls");
                Assert.Equal(diag.myW, diag.GetChild_myGrabBar().myW);
                Assert.True(close.myX + close.myW <= diag.myW);
            });
            newDocument();
            barInWindow();
            Key(Keys.N | Keys.Control);
            barInWindow();
            tap(() => named(APP.getTopmostPageDiag(), "TxtFld_Prev"));
            barInWindow();
        }

        [Fact]
        public void Zoom_ScalesThePageInAndBackOut()
        {
            newDocument();
            int h = Run(() => APP.getTopmostMyPage().GetMyChildren_myEqRow().myH);
            Click(MyForms.Form_Editor._myZoomInBut);
            Assert.True(Run(() => APP.getTopmostPageDiag().currentScale) > 1);
            Assert.True(Run(() => APP.getTopmostMyPage().GetMyChildren_myEqRow().myH) > h);
            Click(MyForms.Form_Editor._myZoomOutBut);
            Assert.Equal(1f, Run(() => APP.getTopmostPageDiag().currentScale));
            Assert.Equal(h, Run(() => APP.getTopmostMyPage().GetMyChildren_myEqRow().myH));
            // zoomed out again and again, the page stays the right way up, and zoom in brings it back
            for (int i = 0; i < 8; i++) Click(MyForms.Form_Editor._myZoomOutBut);
            Assert.True(Run(() => APP.getTopmostPageDiag().currentScale) > 0);
            while (Run(() => MyForms.Form_Editor.currentZoomIncrements) < 0) Click(MyForms.Form_Editor._myZoomInBut);
            Assert.Equal(1f, Run(() => APP.getTopmostPageDiag().currentScale));
        }

        [Fact]
        public void Section_ShowsFewerRowsAndMoreAgain_FromItsButtons()
        {
            newDocument();
            Type("a"); Key(Keys.Return); Type("b"); Key(Keys.Return); Type("c");
            tap(() => APP.getTopmostMyPage().GetMyChildren_myEqRow().GetChild_myEqLabel());
            MySection sec = Run(() => APP.getTopmostMyPage().GetMyChildren_myEqRow().Get_mySection(false));
            Assert.Equal(4, Run(() => sec.Count));
            Click(button("secRowDecBut"));
            Assert.True(Run(() => sec.isCompressed));
            Assert.Equal(3, Run(() => sec.Count));
            // a folded section takes no new row: Enter only says so
            Key(Keys.Return);
            Assert.Equal(3, Run(() => sec.Count));
            Run(() => MyForms.getTopInstance("").TurnMsg_Off(""));
            Click(button("secRowIncBut"));
            Assert.Equal(4, Run(() => sec.Count));
            Assert.Equal(4, Run(() => sec.totalRowCount));
            // every row shown again, it is saved whole and reopens whole
            Assert.False(Run(() => sec.isCompressed));
            OpenDocument("<my_project><list><obj>" + Run(() => APP.getTopmostMyPage().getXml("")) + "</obj></list></my_project>");
            Assert.Equal(4, Run(() => APP.getTopmostMyPage().GetMyChildren_myEqRow().Get_mySection(false).Count));
        }

        [Fact]
        public void RowNote_TakesTypedText_AndHidesAndShows()
        {
            string row = TMA_Cloud.CloudML.build_EqRow("<mi>@@A;</mi><mi>@@2;</mi>", "<mi>@@y;</mi>", "<mo>@@equals;</mo>",
                "<mn>@@7;</mn><my_row_note my_enabled=\"True\"><mrow><mo>@@EmptyBox;</mo></mrow></my_row_note>");
            open("<my_project><list><obj><my_page><my_section>" + row + "</my_section></my_page></obj></list></my_project>");
            tap(() => MyBase.Get_ChildWithEntity(APP.getTopmostMyPage().GetMyChildren_myEqRow().RightCell.GetChild_myRowNote(), Entity.EmptyBox));
            Type("hi");
            Assert.Contains("<my_row_note  my_widthp=\"25\" my_stretch_h=\"True\" my_docked_r=\"True\" my_enabled=\"True\"><mrow  my_stretch=\"True\" my_stretch_h=\"True\"><mo>h;</mo><mo>i;</mo></mrow></my_row_note>", pageXml());

            // the menu's Show/Hide Row Notes
            Run(() => APP.m_ToggleRowNotes(null)); RunToDo();
            Assert.Equal(0, Run(() => APP.getTopmostMyPage().GetVisibleRowNotes_Cnt()));
            Run(() => APP.m_ToggleRowNotes(null)); RunToDo();
            Assert.Equal(1, Run(() => APP.getTopmostMyPage().GetVisibleRowNotes_Cnt()));
        }

        [Fact]
        public void NewRows_SpanTheirSection_AsReadRowsDo_AlsoAfterTheSectionFoldsAndOpens()
        {
            newDocument();
            Type("a"); Key(Keys.Return); Type("z");
            Key(Keys.Up | Keys.Control); Key(Keys.Down | Keys.Control);
            Run(() => {
                MyBase section = APP.getTopmostMyPage().ChildAt(0);
                Assert.Equal(APP.getTopmostMyPage().myW, section.myW);
                foreach (MyBase row in section.ChildListToArray()) {
                    Assert.Equal(section.myW, row.myW);
                    if (row is MyEqRow eqRow) Assert.Equal(row.myW, eqRow.RightCell.myX + eqRow.RightCell.myW);
                }
            });
        }

        [Fact]
        public void NewRow_HasItsRowNote_AndKeepsABoxWhenItsRightSideIsBackSpaced()
        {
            newDocument();
            Type("a"); Key(Keys.Return); Type("z"); Key(Keys.Tab); Type("5");
            Key(Keys.Back); Type("7");
            Assert.Contains("<mi>A;</mi><mi>3;</mi></my_eqlabel>" + left("<mo>z;</mo>") + kBal + right("<mn>7;</mn>"), pageXml());
        }

        [Fact]
        public void ReadRow_KeepsItsColumns_WhenBackSpaced_AsWhenTyped()
        {
            open(TMA_Cloud.CloudML.kAlgebra);
            // the demo's row D2, 29x=116: its cells' places and widths
            MyEqRow row = Run(() => APP.getTopmostMyPage().ChildListToArray().SelectMany(sec => sec.ChildListToArray()).OfType<MyEqRow>()
                .First(r => r.GetChild_myEqLabel().getXml("").Contains("<mi>@@D;</mi><mi>@@2;</mi>")));
            string cells() => Run(() => string.Join(" ", row.ChildListToArray().Select(c => c.myX + "+" + c.myW)));
            tap(() => row.RightCell.ChildAt(0));
            Key(Keys.End); Key(Keys.Back);
            string backSpaced = cells();
            Type("6");
            Assert.Equal(cells(), backSpaced);
        }
    
        [Fact]
        public void OpMenu_OpensOnARightClick_PreviewsTheOpPicked_AndAppliesItToTheCellTouched()
        {
            newDocument();
            Type("x+1");
            Point one = Run(() => middle(find(APP.getTopmostMyPage().GetMyChildren_myEqRow().LeftCell, Entity._1, typeof(MyNode))));
            Tap(MyForms.Form_Editor._myEditorPB, one.X, one.Y, MouseButtons.Right);
            Assert.NotNull(Run(() => APP.DD__TT_OpMenu));

            tap(() => find(APP.DD__TT_OpMenu, Entity.Squared, typeof(MyNode)));
            string preview = Run(() => ML.getXml("", APP.DD__TT_OpMenu.getRowStk_for("", MyOp.eOp.Equation_row))).Replace("@@", "")
                .Replace(" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\"", "");
            Assert.Contains("<msup><mrow ><mo>x;</mo><mo>plus;</mo><mn>1;</mn></mrow><mrow ><mn>2;</mn></mrow></msup>", preview);

            // with help shown, an op picked and the help set up again, each row keeps one help label; hidden, none is left
            FieldInfo showHelp = typeof(MyOp).GetField("showHelp", BindingFlags.NonPublic | BindingFlags.Static);
            int helpLabels(MyBase mb) => (mb is MyTextField ? 1 : 0) + Enumerable.Range(0, mb.Count).Sum(i => helpLabels(mb.ChildAt(i)));
            int shut = Run(() => helpLabels(APP.DD__OpMenu_Diag));
            Run(() => { showHelp.SetValue(null, true); APP.DD__OpMenu_Diag.setupHelpContents(""); });
            int shown = Run(() => helpLabels(APP.DD__OpMenu_Diag));
            tap(() => find(APP.DD__TT_OpMenu, Entity.Squared, typeof(MyNode)));
            Run(() => APP.DD__OpMenu_Diag.setupHelpContents(""));
            Assert.Equal(shown, Run(() => helpLabels(APP.DD__OpMenu_Diag)));
            Run(() => { showHelp.SetValue(null, false); APP.DD__OpMenu_Diag.setupHelpContents(""); });
            Assert.Equal(shut, Run(() => helpLabels(APP.DD__OpMenu_Diag)));

            Key(Keys.Escape);
            Assert.Null(Run(() => APP.DD__TT_OpMenu));
            Assert.Equal(left("<mrow><mo>x;</mo><mo>plus;</mo><mn>1;</mn></mrow>") + kBal + right(kEmptyRight), firstRowCells());

            // picked again, the op goes where the page is touched under the open menu: the right side
            Tap(MyForms.Form_Editor._myEditorPB, one.X, one.Y, MouseButtons.Right);
            tap(() => find(APP.DD__TT_OpMenu, Entity.Squared, typeof(MyNode)));
            tap(() => MyBase.Get_ChildWithEntity(APP.getTopmostMyPage().GetMyChildren_myEqRow().RightCell, Entity.EmptyBox));
            Assert.Null(Run(() => APP.DD__TT_OpMenu));
            Assert.Equal(left("<mrow><mo>x;</mo><mo>plus;</mo><mn>1;</mn></mrow>") + kBal
                + right("<mrow><msup><mrow ><mo>x;</mo><mo>plus;</mo><mn>1;</mn></mrow><mrow ><mn>2;</mn></mrow></msup></mrow>"), firstRowCells());
        }

        [Fact]
        public void Wheel_TheMainWindowGets_ScrollsThePageUnderThePointer()
        {
            open(TMA_Cloud.CloudML.kAlgebra);
            // the pointer enters the page; a notch down goes, as Mono sends it, to the main window
            Run(() => {
                typeof(Control).GetMethod("OnMouseEnter", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(MyForms.Form_Editor._myEditorPB, new object[] { System.EventArgs.Empty });
                typeof(MainWindow).GetMethod("OnMouseWheel", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Window, new object[] { new MouseEventArgs(MouseButtons.None, 0, 0, 0, -120) });
            });
            RunToDo();
            Assert.True(Run(() => APP.getTopmostMyPage().Get_myLogDiagWin().GetChild_myScrollablePage().myLoc_Y) < 0);
        }
    }
}
