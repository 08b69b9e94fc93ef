using System;
using System.Windows.Forms;
using FenvaTra;
using TMA_Cloud;
using Xunit;
using H = CalriZa.Tests.ProgramHarness;

namespace CalriZa.Tests
{
    /// <summary>
    /// Calculate (Ctrl-R) and the algebra steps, a matrix, drawings and graphs, row colours: each
    /// through the started program, its keys and menu handlers and its to-do queue.
    /// </summary>
    public class CalcDrawJobsTests
    {
        static string eqRow(string left, string right)
        {
            return CloudML.build_EqRow("<mrow><mo>A</mo><mn>1</mn></mrow>", "<mrow>" + left + "</mrow>", "<mrow><mo>@@equals;</mo></mrow>", "<mrow>" + right + "</mrow>");
        }

        /// <summary>A one-page file with these rows, opened in the editor as Do_FileOpen opens a file's contents.</summary>
        static MyPage open(string rows)
        {
            H.Start();
            string xml = "<my_project><list><obj><my_page><my_section>" + rows + "</my_section></my_page></obj></list></my_project>";
            H.Run(() => {
                // a file of the user's own folder (the folders under the root are editable)
                MyFileInfo dir = MyFileInfo.createInfoForDir("calc", 0, null, Guid.NewGuid(), "My Files", MyFileSystem.myRootFileInfo, eFileLoc.local);
                MyFileInfo fi = MyFileInfo.createInfoForFile("calc", 0, null, "Jobs.tma", Guid.NewGuid(), dir, false, false,
                                                             eFileLoc.local, eFSPermission.read_write, eFileType.equation);
                APP.LoadPagesFromXml("", xml, fi.FileName, DateTime.Now, true, fi);
                MyForms.OpenForm("", MyForms.Form_Editor._this_);
            });
            H.RunToDo();
            return H.Run(() => APP.getTopmostMyPage());
        }

        static MyEqRow row(MyPage page, int i) { return (MyEqRow)page.ChildFirst().ChildAt(i); }

        /// <summary>The cell's nodes selected (as a drag over them does) and its row the selected one.</summary>
        static void select(MyEqRow r, MyCell cell)
        {
            H.Run(() => {
                foreach (MyBase n in cell.ChildFirst().ChildListToArray())
                    n.DoSetSelected_Recur("", MyBase.eSelectType.selected);
                APP.setSelected_EqRow("", r);
                APP.setSelected_Cell("", cell);
            });
        }

        static string text(MyBase mb) { return H.Run(() => EqParser.xml2Str("", ML.mrow(ML.getXml_InnerXml("", mb, true)))); }

        [Fact]
        public void CtrlR_CalculatesTheTypedSelection_RedlinesItAndInsertsTheResult()
        {
            MyPage page = open(eqRow("<mi>y</mi>", "<mo>@@EmptyBox;</mo>"));
            MyEqRow r = row(page, 0);
            // 8 - 2 x 3 typed into the right side's box, the x from the on-screen keyboard
            H.Run(() => {
                MyBase box = r.RightCell.ChildFirst().ChildFirst();
                box.WhichCursor = eCursorLoc.Box;
                APP.setActiveNode("", box);
            });
            H.Type("8-2");
            H.Run(() => {
                MyKey times = new MyKey("", MyKeyboard.getXmlForEntity(Entity.times), MyKeyboard.kSz, MyKeyboard.act_no_recents, MyKey.eKeySz.e1);
                times.ButtonClick_Action.onUp(times);
            });
            H.Type("3");
            select(r, r.RightCell);

            H.Key(Keys.R | Keys.Control);

            string xml = H.Run(() => ML.getXml("", r.RightCell));
            Assert.Contains("<mo  my_deleted=\"True\">@@minus;</mo><mn  my_deleted=\"True\">@@2;</mn><mo  my_deleted=\"True\">@@times;</mo>", xml);
            Assert.EndsWith("</mrow><mn>@@2;</mn></my_cell>", xml);
        }

        [Fact]
        public void CtrlR_OnWhatIsNoNumber_SaysSo_AndWritesNothingInTheRow()
        {
            MyEqRow r = row(open(eqRow("<mn>@@2;</mn><mi>@@y;</mi><mo>@@minus;</mo><mn>@@6;</mn>", "<mo>@@EmptyBox;</mo>")), 0);
            select(r, r.LeftCell);
            H.Key(Keys.R | Keys.Control);
            Assert.Equal("Invalid input for calculator.", H.Run(() => MyForms.getTopInstance("")._myMsgLbl_2.myText));
            Assert.DoesNotContain("@@N;", H.Run(() => ML.getXml("", r.LeftCell)));
        }

        [Fact]
        public void CtrlD_AfterCtrlR_StartsTheNextStepWithoutTheRedlinedSymbols()
        {
            MyPage page = open(eqRow("<mn>5</mn><mi>y</mi>", "<mn>7</mn><mo>@@minus;</mo><mn>1</mn><mn>2</mn>"));
            MyEqRow r = row(page, 0);
            select(r, r.RightCell);

            H.Key(Keys.R | Keys.Control);
            H.Key(Keys.D | Keys.Control);

            Assert.Equal("5y=-5", text(row(page, 1)));
        }

        [Fact]
        public void Tab_InAMatrix_MovesToTheNextEntry()
        {
            MyPage page = open(eqRow("<mi>M</mi>", ML.new_Matrix_MTR("", 2, 2)));
            MyTable table = H.Run(() => (MyTable)row(page, 0).RightCell.ChildFirst().ChildFirst());
            H.Run(() => APP.setActiveNode("", table.getTableMtxCell(1, 2).ChildFirst()));

            H.Key(Keys.Tab);

            Assert.Same(H.Run(() => table.getTableMtxCell(2, 1)), H.Run(() => (APP.New_ActiveNode ?? APP.ActiveNode)?.Get_MatrixCell(false)));
        }

        [Fact]
        public void NewDrawing_FromTheMenu_HasItsOwnHeight_AndTakesAGrid()
        {
            MyPage page = open(eqRow("<mi>x</mi>", "<mn>1</mn>"));
            H.Run(() => APP.setSelected_EqRow("", row(page, 0)));
            H.Run(() => APP.m_NewDrawing(null));
            H.RunToDo();
            MyDrawing drawing = H.Run(() => ((MyEqRowDrw)page.ChildFirst().ChildAt(1)).Drawing);
            // as high as a new drawing is, not its row label's height
            Assert.True(H.Run(() => drawing.myH) > 100);

            H.Run(() => APP.setSelected_Drawing("", drawing));
            H.Run(() => APP.m_NewDrawingGrid(new MyPoint(150, 150), false, false));
            H.RunToDo();
            Assert.Contains(H.Run(() => drawing.ChildListToArray()), mb => mb is MyDrawnShape s && s.myShape == MyBase.eDrawMode_Shape.eGrid);
        }

        [Fact]
        public void Graph_InAnOpenedFile_IsPlotted()
        {
            // a drawing of 150 grids holding a grid that graphs y = 2x
            MyPage page = open("<my_eqrow_drw><my_eqlabel><mi>@@A;</mi><mi>@@1;</mi></my_eqlabel><my_drawing my_grid_h=\"150\">" +
                "<my_shape my_grid_x=\"20\" my_grid_y=\"75\" my_grid_end_x=\"120\" my_grid_end_y=\"75\" my_grid_fixed_x=\"70\" my_grid_fixed_y=\"75\"" +
                " my_grid_hashes_left=\"5\" my_grid_hashes_right=\"5\" my_grid_hashes_up=\"5\" my_grid_hashes_down=\"5\" my_shape_name=\"Grid\">" +
                "<eq_list><obj><eq_xml><my_textfield><mi>@@y;</mi><mo>@@equals;</mo><mn>@@2;</mn><mi>@@x;</mi></my_textfield></eq_xml><color>1</color><line>2</line></obj></eq_list>" +
                "</my_shape></my_drawing></my_eqrow_drw>");
            MyDrawing drawing = H.Run(() => ((MyEqRowDrw)page.ChildFirst().ChildFirst()).Drawing);
            MyDrawnShape grid = H.Run(() => (MyDrawnShape)Array.Find(drawing.ChildListToArray(), mb => mb is MyDrawnShape));

            Assert.Equal(150 * H.Run(() => drawing.grid_Spacing), H.Run(() => drawing.myH));
            Assert.NotEmpty(H.Run(() => grid.graphEq_List.First().linePts.ToArray()));
        }

        [Fact]
        public void RowColour_FromTheMenu_ColoursTheLabelAndEachCell()
        {
            MyPage page = open(eqRow("<mi>x</mi>", "<mn>1</mn>"));
            MyEqRow r = row(page, 0);
            H.Run(() => APP.setSelected_EqRow("", r));

            H.Run(() => APP.m_ColorRow_2(null));
            H.RunToDo();

            foreach (MyBase part in new MyBase[] { r.Label, r.LeftCell, r.Balance, r.RightCell })
                Assert.True(H.Run(() => part._myAttr.isColor_2));
        }

        [Fact]
        public void NoteLine_DrawnFromOneSymbolToAnother_IsSavedWithBoth()
        {
            MyPage page = open(eqRow("<mn>2</mn><mi>x</mi>", "<mn>7</mn><mo>@@plus;</mo><mn>5</mn>"));
            MyEqRow r = row(page, 0);
            MyBase from = H.Run(() => r.LeftCell.ChildFirst().ChildFirst());
            MyBase to = H.Run(() => r.RightCell.ChildFirst().ChildAt(2));
            MyPoint a = H.Run(() => MyBase.CalcLogical_LocOffset("", from) + from.myLoc_Copy + new MyPoint(from.myW / 2, from.myH / 2));
            MyPoint b = H.Run(() => MyBase.CalcLogical_LocOffset("", to) + to.myLoc_Copy + new MyPoint(to.myW / 2, to.myH / 2));

            // the note menu's line, then a drag from the 2 to the 5
            H.Run(() => APP.m_NoteLine_0(null));
            H.Run(() => {
                MyView_Stk vs = page.Get_myView_Stk(false);
                vs.TouchDown_Event("", a);
                vs.Panning_Event("", new MyPoint((a.X + b.X) / 2, (a.Y + b.Y) / 2), 0);
                vs.Panning_Event("", b, 0);
                vs.TouchUp_Event("", b);
            });
            H.RunToDo();

            string xml = H.Run(() => page.getXml_MyPage(""));
            Assert.Matches("<mn  note_shape=\" NS@[0-9]+-[0-9]+-0\" >@@2;</mn>", xml);
            Assert.Matches("<mn  note_shape=\" NS@[0-9]+-[0-9]+-1\" >@@5;</mn>", xml);
            Assert.Equal(APP.eDD__State.Idle, H.Run(() => APP.DD__getState));
        }
    }
}
