using System;
using System.Linq;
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

        /// <summary>A one-page file with these rows, opened in the editor as the picker opens a file.</summary>
        static MyPage open(string rows)
        {
            H.Start();
            H.OpenDocument("<my_project><list><obj><my_page><my_section>" + rows + "</my_section></my_page></obj></list></my_project>");
            return H.Run(() => APP.getTopmostMyPage());
        }

        /// <summary>A drawing row of 150 grids holding a grid of 5 hashes each way that graphs y = the given right side.</summary>
        static string graphRow(string right)
        {
            return "<my_eqrow_drw><my_eqlabel><mi>@@A;</mi><mi>@@1;</mi></my_eqlabel><my_drawing my_grid_h=\"150\">" +
                "<my_shape my_grid_x=\"20\" my_grid_y=\"75\" my_grid_end_x=\"120\" my_grid_end_y=\"75\" my_grid_fixed_x=\"70\" my_grid_fixed_y=\"75\"" +
                " my_grid_hashes_left=\"5\" my_grid_hashes_right=\"5\" my_grid_hashes_up=\"5\" my_grid_hashes_down=\"5\" my_shape_name=\"Grid\">" +
                "<eq_list><obj><eq_xml><my_textfield><mi>@@y;</mi><mo>@@equals;</mo>" + right + "</my_textfield></eq_xml><color>1</color><line>2</line></obj></eq_list>" +
                "</my_shape></my_drawing></my_eqrow_drw>";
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
            Assert.Contains("</mrow><mn>@@2;</mn><my_row_note", xml);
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
        public void Matrix_RowsInserted_AreReadInTheirPlaces()
        {
            MyPage page = open(eqRow("<mi>M</mi>", ML.new_Matrix_MTR_identity("", 2)));
            MyTable table = H.Run(() => (MyTable)row(page, 0).RightCell.ChildFirst().ChildFirst());
            MyStack newRow() => H.Run(() => table.MakeRow("", new[] { ML.MakeFromXml("", ML.mn(5)), ML.MakeFromXml("", ML.mn(6)) }, 2));

            Assert.Same(H.Run(() => table.getTableMtxCell(1, 2)), H.Run(() => table.getTableCell(1, 2)));
            Assert.Equal(2, H.Run(() => table.myCoreMatrix.InnerMatrix.GetLength(0)));
            MyStack appended = newRow();
            H.Run(() => table.InsertMatrixRow("", appended, 2));
            // the matrix read again has a place for the new row
            Assert.Equal(3, H.Run(() => table.myCoreMatrix.InnerMatrix.GetLength(0)));
            // a row and a column put at the last index go before the last row and the last column
            MyStack inserted = newRow();
            H.Run(() => table.InsertMatrixRow("", inserted, 2));
            Assert.Same(inserted, H.Run(() => table.getTableRow(3)));
            Assert.Same(appended, H.Run(() => table.getTableRow(4)));
            MyBase[] column = H.Run(() => Enumerable.Range(0, 4).Select(i => (MyBase)new MyTableCell("", "mtd", false)).ToArray());
            H.Run(() => table.InsertMatrixColumn("", column, 1));
            Assert.Equal(column, H.Run(() => Enumerable.Range(0, 4).Select(i => table.myRows.ChildAt(i).ChildAt(1)).ToArray()));
            // a cell put at a column goes before that column's cell
            MyBase seven = H.Run(() => ML.MakeFromXml("", ML.mn(7)));
            H.Run(() => table.insertCell("", seven, 1, 1));
            Assert.Same(seven, H.Run(() => table.myRows.ChildAt(1).ChildAt(1).ChildFirst()));
        }

        /// <summary>A drawing added from the menu under a file's one equation row.</summary>
        static MyDrawing newDrawing(out MyPage page)
        {
            MyPage p = page = open(eqRow("<mi>x</mi>", "<mn>1</mn>"));
            H.Run(() => APP.setSelected_EqRow("", row(p, 0)));
            H.Run(() => APP.m_NewDrawing(null));
            H.RunToDo();
            return H.Run(() => ((MyEqRowDrw)p.ChildFirst().ChildAt(1)).Drawing);
        }

        /// <summary>A grid put in the drawing from its menu.</summary>
        static MyDrawnShape newGrid(MyDrawing drawing)
        {
            H.Run(() => APP.setSelected_Drawing("", drawing));
            H.Run(() => APP.m_NewDrawingGrid(new MyPoint(150, 150), false, false));
            H.RunToDo();
            return H.Run(() => (MyDrawnShape)Array.Find(drawing.ChildListToArray(), mb => mb is MyDrawnShape s && s.myShape == MyBase.eDrawMode_Shape.eGrid));
        }

        [Fact]
        public void NewDrawing_FromTheMenu_HasItsOwnHeight_AndTakesAGrid()
        {
            MyDrawing drawing = newDrawing(out MyPage page);
            // as high as a new drawing is, not its row label's height
            Assert.True(H.Run(() => drawing.myH) > 100);

            Assert.NotNull(newGrid(drawing));
        }

        [Fact]
        public void NewDrawing_FromTheMenu_IsAsWideAsThePageView()
        {
            MyDrawing drawing = newDrawing(out MyPage page);
            // the drawing stretches to its row's end, and the row to the page view's
            Assert.Equal(H.Run(() => page.Get_myScrollablePage(false).myW), H.Run(() => drawing.myLoc_X + drawing.myW));
        }

        /// <summary>An opened file's drawing (of 40 grids) holding these shapes, selected as a touch on it selects it and laid out.</summary>
        static MyDrawing drawingWith(string shapes)
        {
            MyPage page = open("<my_eqrow_drw><my_eqlabel><mi>@@A;</mi><mi>@@1;</mi></my_eqlabel><my_drawing my_grid_h=\"40\">" + shapes + "</my_drawing></my_eqrow_drw>");
            MyDrawing drawing = H.Run(() => ((MyEqRowDrw)page.ChildFirst().ChildFirst()).Drawing);
            H.Run(() => APP.setSelected_Drawing("", drawing));
            H.Run(() => drawing.Get_myView_Stk(false).CalcSizeLayout(""));
            return drawing;
        }

        /// <summary>The middle of an item, in the coordinates of the view it is drawn in.</summary>
        static MyPoint middle(MyBase mb) { return H.Run(() => MyBase.CalcLoc_nested("", mb) + new MyPoint(mb.myW / 2, mb.myH / 2)); }

        /// <summary>The view an item is in, as it paints.</summary>
        static System.Drawing.Bitmap painted(MyBase mb) => H.Painted(H.Run(() => (Control)mb.Get_myView_Stk(false).myControl_BitMap));

        /// <summary>The drawing's menu (a right click on its middle), this op's button, then a touch (given back) on the drawing beside the menu (still open), a quarter of its width left.</summary>
        static MyPoint fromTheMenu(MyDrawing drawing, MyOp.eOp op)
        {
            Control view = MyForms.Form_Editor._myEditorPB;
            MyPoint menu = middle(drawing), at = menu - new MyPoint(H.Run(() => drawing.myW / 4), 0);
            H.Tap(view, menu.X, menu.Y, MouseButtons.Right);
            MyPoint but = middle(H.Run(() => APP.DD__TT_OpMenu.getRowStk_for("", op)));
            H.Tap(view, but.X, but.Y);
            H.Tap(view, at.X, at.Y);
            return at;
        }

        [Fact]
        public void NewRectangle_FromTheDrawingsMenu_IsOneHashEachWay_AndLandsOnTheTouch()
        {
            // a drawing that holds a shape (an empty one is laid out again, wider, as its first shape goes in)
            MyDrawing drawing = drawingWith("<my_shape my_grid_x=\"1\" my_grid_y=\"1\" my_grid_w=\"5\" my_grid_h=\"5\" my_shape_name=\"Rectangle\"></my_shape>");
            // with a shape selected, the menu's Close button ("Copy Drawing and Close") copies the whole drawing and closes
            H.Run(() => drawing.Selected_DrawnShapes__Add("", Array.Find(drawing.ChildListToArray(), mb => mb is MyDrawnShape)));
            MyPoint menu = middle(drawing);
            H.Tap(MyForms.Form_Editor._myEditorPB, menu.X, menu.Y, MouseButtons.Right);
            MyPoint close = middle(H.Run(() => APP.DD__TT_OpMenu.getRowStk_for("", MyOp.eOp.Close)));
            H.Tap(MyForms.Form_Editor._myEditorPB, close.X, close.Y);
            Assert.Null(H.Run(() => APP.DD__TT_OpMenu));
            Assert.Contains("<my_drawing", H.Run(() => APP.ClipBoard_Drawing_xml) ?? "");

            MyPoint at = fromTheMenu(drawing, MyOp.eOp.shape_Rectangle);

            MyDrawnShape rect = H.Run(() => (MyDrawnShape)Array.FindLast(drawing.ChildListToArray(), mb => mb is MyDrawnShape));
            int hash = H.Run(() => MyDrawing.getGridsPerHash * drawing.grid_Spacing);
            Assert.Equal((hash, hash), H.Run(() => (rect.myW, rect.myH)));
            // the touch is on the new shape
            MyPoint corner = H.Run(() => MyBase.CalcLoc_nested("", rect));
            Assert.InRange(at.X - corner.X, 0, hash);
            Assert.InRange(at.Y - corner.Y, 0, hash);
        }

        [Fact]
        public void NewTextBox_FromTheDrawingsMenu_HasItsCornerAtTheTouch()
        {
            MyDrawing drawing = drawingWith("<my_shape my_grid_x=\"1\" my_grid_y=\"1\" my_grid_w=\"5\" my_grid_h=\"5\" my_shape_name=\"Rectangle\"></my_shape>");
            MyPoint at = fromTheMenu(drawing, MyOp.eOp.shape_Equation);

            MyDrawnShape box = H.Run(() => (MyDrawnShape)Array.FindLast(drawing.ChildListToArray(), mb => mb is MyDrawnShape));
            Assert.True(H.Run(() => box.isTextBox));
            // on the grid point nearest the touch
            MyPoint corner = H.Run(() => MyBase.CalcLoc_nested("", box));
            int spacing = H.Run(() => drawing.grid_Spacing);
            Assert.InRange(at.X - corner.X, -spacing / 2, spacing / 2);
            Assert.InRange(at.Y - corner.Y, -spacing / 2, spacing / 2);
        }

        [Fact]
        public void ArcsAndAdjustableShapes_FromTheDrawingsMenu_AreDrawnWithTheirCorners_AndReadBackWithThem()
        {
            Func<MyDrawnShape, string> corners = s => H.Run(() => string.Join(" ", s.gridPoint_AdjCorners_List.Select(p => p.X + "," + p.Y)));
            // an arc and a compass arc: their start (top), end (right) and centre, drawn inside their box;
            // the adjustable triangle and rectangle: their corners in order, their sides on the box's edges, a pixel or two out
            foreach (var (op, kept, margin) in new[] { (MyOp.eOp.shape_Arc, "50,0 100,50 50,50", 0), (MyOp.eOp.shape_Compass, "50,0 100,50 50,50", 0),
                                                    (MyOp.eOp.shape_Tri_adj, "50,0 100,100 0,100", 2), (MyOp.eOp.shape_Rect_adj, "0,0 100,0 100,100 0,100", 2) })
            {
                MyDrawing drawing = drawingWith("<my_shape my_grid_x=\"1\" my_grid_y=\"1\" my_grid_w=\"5\" my_grid_h=\"5\" my_shape_name=\"Rectangle\"></my_shape>");
                fromTheMenu(drawing, op);

                MyDrawnShape shape = H.Run(() => (MyDrawnShape)Array.FindLast(drawing.ChildListToArray(), mb => mb is MyDrawnShape));
                // its corners, each with its handle
                Assert.Equal(kept, corners(shape));
                Assert.Equal(kept.Split(' ').Length, H.Run(() => shape.cursorPts.Count(c => c.cursor == MyBase.eShapeCursor.corner)));
                // the paint draws it (black) on its box
                System.Drawing.Bitmap bmp = painted(shape);
                MyPoint at = H.Run(() => MyBase.CalcLogical_LocOffset("", shape) + shape.myLoc_Copy) - new MyPoint(margin, margin);
                int w = H.Run(() => shape.myW) + 2 * margin;
                Assert.Contains(Enumerable.Range(0, w * w), i => bmp.GetPixel(at.X + i % w, at.Y + i / w).R < 100);
                // its saved xml reads back with the same corners
                Assert.Equal(kept, corners(H.Run(() => (MyDrawnShape)ML.MakeFromXml("", ML.getXml("", shape)))));
            }
        }

        [Fact]
        public void Hexagon_FromTheDrawingsMenu_HasSixSides_AndKeepsThemReadFromAFile()
        {
            MyDrawing drawing = drawingWith("<my_shape my_grid_x=\"1\" my_grid_y=\"1\" my_grid_w=\"5\" my_grid_h=\"5\" my_shape_name=\"Rectangle\"></my_shape>");
            fromTheMenu(drawing, MyOp.eOp.shape_Poly_Hex);
            Func<MyDrawing, int> sides = d => H.Run(() => ((MyDrawnShape)Array.FindLast(d.ChildListToArray(), mb => mb is MyDrawnShape)).numSides);
            Assert.Equal(6, sides(drawing));

            // saved, and the file read back
            Assert.Equal(6, sides(openedDrawing(H.Run(() => drawing.Get_myPage(false).getXml("")))));
        }

        [Fact]
        public void EquilateralTriangleAndAngle_AreDrawnWithTheirSides()
        {
            // the menu's equilateral triangle: three sides as long as its box is wide
            MyDrawing drawing = drawingWith("<my_shape my_grid_x=\"1\" my_grid_y=\"1\" my_grid_w=\"5\" my_grid_h=\"5\" my_shape_name=\"Rectangle\"></my_shape>");
            fromTheMenu(drawing, MyOp.eOp.shape_Triangle_eq);
            MyDrawnShape tri = H.Run(() => (MyDrawnShape)Array.FindLast(drawing.ChildListToArray(), mb => mb is MyDrawnShape));
            var sides = H.Run(() => MyBase.getShapeLineIndicies("", tri, tri.myRect_RO, null));
            Assert.Equal(3, sides.Count);
            int w = H.Run(() => tri.myW);
            Assert.All(sides, pp => Assert.InRange(Math.Sqrt(Math.Pow(pp.pt1.X - pp.pt0.X, 2) + Math.Pow(pp.pt1.Y - pp.pt0.Y, 2)), w - 2, w + 2));

            // an angle read from a file: two sides, through its three corners
            drawing = drawingWith("<my_shape my_grid_x=\"1\" my_grid_y=\"1\" my_grid_w=\"5\" my_grid_h=\"5\" my_shape_name=\"Angle_Adj\">" + ML.list(ML.obj("0,0") + ML.obj("0,100") + ML.obj("100,100")) + "</my_shape>");
            MyDrawnShape angle = H.Run(() => (MyDrawnShape)Array.Find(drawing.ChildListToArray(), mb => mb is MyDrawnShape));
            var lines = H.Run(() => MyBase.getShapeLineIndicies("", angle, angle.myRect_RO, null));
            MyRectangle r = H.Run(() => angle.myRect_RO);
            Assert.Equal(new[] { (0, 0, 0, r.H), (0, r.H, r.W, r.H) }, lines.Select(pp => (pp.pt0.X - r.X, pp.pt0.Y - r.Y, pp.pt1.X - r.X, pp.pt1.Y - r.Y)));
        }

        [Fact]
        public void Shape_CopiedThenPastedByATouchInItsDrawing_LandsOnTheTouch()
        {
            // a rectangle a hash each way, as the menu's (a paste centres it on the touch as the menu does)
            MyDrawing drawing = drawingWith("<my_shape my_grid_x=\"1\" my_grid_y=\"1\" my_grid_w=\"10\" my_grid_h=\"10\" my_shape_name=\"Rectangle\"></my_shape>");
            Control view = MyForms.Form_Editor._myEditorPB;
            MyPoint rect = middle(H.Run(() => Array.Find(drawing.ChildListToArray(), mb => mb is MyDrawnShape))), at = middle(drawing);

            // the rectangle touched (selected) and copied, then a touch elsewhere in the drawing
            H.Tap(view, rect.X, rect.Y);
            H.Key(Keys.C | Keys.Control);
            H.Tap(view, at.X, at.Y);

            MyDrawnShape pasted = H.Run(() => (MyDrawnShape)Array.FindLast(drawing.ChildListToArray(), mb => mb is MyDrawnShape));
            MyPoint corner = H.Run(() => MyBase.CalcLoc_nested("", pasted));
            int hash = H.Run(() => MyDrawing.getGridsPerHash * drawing.grid_Spacing);
            Assert.InRange(at.X - corner.X, 0, hash);
            Assert.InRange(at.Y - corner.Y, 0, hash);
        }

        /// <summary>
        /// A drawing holding a rectangle of this many grids, whose pencil then draws a stroke over it
        /// (pressed, dragged and lifted at these points from its corner, which comes back in at).
        /// </summary>
        static MyDrawnShape stroke(int grids, out MyPoint at, MyPoint down, MyPoint drag, MyPoint up)
        {
            MyDrawing drawing = drawingWith("<my_shape my_grid_x=\"10\" my_grid_y=\"5\" my_grid_w=\"" + grids + "\" my_grid_h=\"" + grids + "\" my_shape_name=\"Rectangle\"></my_shape>");
            MyDrawnShape rect = H.Run(() => (MyDrawnShape)Array.Find(drawing.ChildListToArray(), mb => mb is MyDrawnShape));
            MyPoint corner = at = H.Run(() => MyBase.CalcLogical_LocOffset("", rect) + rect.myLoc_Copy);

            H.Run(() => MyDrawnShape.myBut_FreeDraw(rect.FD_ButtonList.First()));
            H.Run(() => {
                MyView_Stk vs = drawing.Get_myView_Stk(false);
                vs.TouchDown_Event("", corner + down);
                vs.Panning_Event("", corner + drag, 0);
                vs.TouchUp_Event("", corner + up);
            });
            return rect;
        }

        [Fact]
        public void FreeDraw_OnAShape_PutsTheStrokeUnderThePointer()
        {
            MyDrawnShape rect = stroke(20, out MyPoint at, new MyPoint(20, 20), new MyPoint(40, 30), new MyPoint(60, 40));

            MyPoint first = H.Run(() => rect.gridPoint_FreeDraw_List.First().myPt(rect.myW, rect.myH));
            Assert.InRange(first.X, 39, 41);
            Assert.InRange(first.Y, 29, 31);
        }

        [Fact]
        public void FreeDraw_OnASmallShape_EndsTheStrokeWhereItIsLifted()
        {
            // a shape under 100 px, where the stroke's break in percent came to the corner's pixel
            MyDrawnShape rect = stroke(10, out MyPoint at, new MyPoint(10, 10), new MyPoint(30, 20), new MyPoint(50, 40));
            H.RunToDo();

            // the paint draws nothing on the way from the stroke's end (50,40) to the shape's corner
            System.Drawing.Bitmap bmp = painted(rect);
            Assert.True(bmp.GetPixel(at.X + 10, at.Y + 8).R > 128);
        }

        [Fact]
        public void Graph_InAnOpenedFile_IsPlotted_OnItsHashLinesAndLabels()
        {
            // a drawing of 150 grids holding a grid that graphs y = 2x
            MyPage page = open(graphRow("<mn>@@2;</mn><mi>@@x;</mi>"));
            MyDrawing drawing = H.Run(() => ((MyEqRowDrw)page.ChildFirst().ChildFirst()).Drawing);
            MyDrawnShape grid = H.Run(() => (MyDrawnShape)Array.Find(drawing.ChildListToArray(), mb => mb is MyDrawnShape));

            Assert.Equal(150 * H.Run(() => drawing.grid_Spacing), H.Run(() => drawing.myH));
            Assert.NotEmpty(H.Run(() => grid.graphEq_List.First().linePts.ToArray()));
            // on its hash lines, labelled at its 5 hashes each way
            Assert.NotEmpty(H.Run(() => grid.myLines_vert.ToArray()));
            Assert.Equal(20, H.Run(() => grid.myLabels_horz.Count + grid.myLabels_vert.Count));
        }

        [Fact]
        public void Grid_InAnOpenedFile_KeepsItsOwnSettings_AndSavesThem()
        {
            // zoomed to two units a hash, hashes twice as big, lines, labels and axes hidden
            string settings = "ZoomScaler=\"2.000\" HashScaler=\"2.000\" Minor_HashLines=\"True\" Major_HashLines=\"True\" HashLabels=\"True\" Axis_X=\"True\" Axis_Y=\"True\"";
            MyPage page = open(graphRow("<mn>@@2;</mn><mi>@@x;</mi>").Replace("my_shape_name=\"Grid\"", "my_shape_name=\"Grid\" " + settings));

            Assert.Contains(settings, System.Text.RegularExpressions.Regex.Replace(H.Run(() => page.getXml("")), " +", " "));
        }

        [Fact]
        public void Graph_AfterAZoomStep_IsDrawnAtItsAxesSpacing()
        {
            // a drawing from the menu, its grid given y = 2x + 1 as an equation dropped on it is
            MyDrawing drawing = newDrawing(out MyPage page);
            MyDrawnShape grid = newGrid(drawing);
            H.Run(() => grid.graphEq_List__Add("", "<my_textfield><mi>@@y;</mi><mo>@@equals;</mo><mn>@@2;</mn><mi>@@x;</mi><mo>@@plus;</mo><mn>@@1;</mn></my_textfield>", 1, 2));
            // at each paint: the axes' hash (10 grids) and the height the line meets the y axis at
            int hash = 0, intercept = 0;
            H.Run(() => page.Get_myView_Stk(false).myControl_BitMap.Paint += (o, e) => {
                hash = 10 * drawing.grid_Spacing;
                MyBase.PointPair at0 = grid.graphEq_List.First().linePts.ToArray().OrderBy(pp => Math.Abs(pp.pt0.X)).First();
                intercept = -at0.pt0.Y;
            });
            int hashBefore = H.Run(() => 10 * drawing.grid_Spacing);

            // a step of the header's zoom out, then back in (the grid already sized for it)
            H.Run(() => APP.m_ZoomOut(null));
            H.RunToDo();
            int hashZoomed = hash, interceptZoomed = intercept;
            H.Run(() => APP.m_ZoomIn(null));
            H.RunToDo();

            // the spacing changed, and each last paint drew the line through the y axis's 1
            Assert.NotEqual(hashBefore, hashZoomed);
            Assert.InRange(interceptZoomed, hashZoomed - 3, hashZoomed + 3);
            Assert.InRange(intercept, hash - 3, hash + 3);
        }

        [Fact]
        public void Drawing_AfterAZoomStep_KeepsItsGrids_AndSavesThem()
        {
            MyPage page = open(graphRow("<mn>@@2;</mn><mi>@@x;</mi>"));
            MyDrawing drawing = H.Run(() => ((MyEqRowDrw)page.ChildFirst().ChildFirst()).Drawing);

            H.Click(MyForms.Form_Editor._myZoomInBut);
            int h = H.Run(() => drawing.myH), grids_h = H.Run(() => 150 * drawing.grid_Spacing);
            string xml = H.Run(() => page.getXml(""));
            H.Click(MyForms.Form_Editor._myZoomOutBut);

            // as high as its 150 grids at the zoomed spacing, and saved with 150
            Assert.Equal(grids_h, h);
            Assert.Contains("my_grid_h=\"150\"", xml);
        }

        /// <summary>The drawing of a file of this one page, opened as the picker opens a file.</summary>
        static MyDrawing openedDrawing(string page)
        {
            H.Start();
            H.OpenDocument("<my_project><list><obj>" + page + "</obj></list></my_project>");
            return H.Run(() => ((MyEqRowDrw)APP.getTopmostMyPage().ChildFirst().ChildFirst()).Drawing);
        }

        [Fact]
        public void Drawing_SavedAndReadBack_LaysOutAtTheSpacingItWasSavedAt()
        {
            // a grid graphing y = 2x, its page laid out again by a zoom step out and back in, then saved
            MyDrawing drawing = openedDrawing("<my_page><my_section>" + graphRow("<mn>@@2;</mn><mi>@@x;</mi>") + "</my_section></my_page>");
            H.Click(MyForms.Form_Editor._myZoomOutBut);
            H.Click(MyForms.Form_Editor._myZoomInBut);
            int spacing = H.Run(() => drawing.grid_Spacing);
            string xml = H.Run(() => drawing.Get_myPage(false).getXml(""));

            MyDrawing read = openedDrawing(xml);
            Assert.Equal(spacing, H.Run(() => read.grid_Spacing));
        }

        [Fact]
        public void Drawing_ReadFromAFileOrAnUndoStep_HasItsSavedGrids_AndItsRowIsAsHigh()
        {
            // an equation row, then a drawing of 150 grids; in grids: the drawing's height and its row's
            MyPage page = open(eqRow("<mi>y</mi>", "<mo>@@EmptyBox;</mo>") + graphRow("<mn>@@2;</mn><mi>@@x;</mi>"));
            Func<(int, int)> grids = () => H.Run(() => {
                MyDrawing d = ((MyEqRowDrw)page.ChildFirst().ChildAt(1)).Drawing;
                return (d.myH / d.grid_Spacing, d._myParent.myH / d.grid_Spacing);
            });
            Assert.Equal((150, 150), grids());

            // a 3 typed in the equation row's box, then undone back to the step the open saved
            MyPoint box = middle(H.Run(() => row(page, 0).RightCell.ChildFirst().ChildFirst()));
            H.Tap(MyForms.Form_Editor._myEditorPB, box.X, box.Y);
            H.Type("3");
            H.Key(Keys.Z | Keys.Control);
            H.Key(Keys.Z | Keys.Control);
            Assert.Equal((150, 150), grids());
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

        /// <summary>A press on the middle of one symbol, a drag to the middle of the other and a release there.</summary>
        static void drag(MyPage page, MyBase from, MyBase to)
        {
            MyPoint a = H.Run(() => MyBase.CalcLogical_LocOffset("", from) + from.myLoc_Copy + new MyPoint(from.myW / 2, from.myH / 2));
            MyPoint b = H.Run(() => MyBase.CalcLogical_LocOffset("", to) + to.myLoc_Copy + new MyPoint(to.myW / 2, to.myH / 2));
            H.Run(() => {
                MyView_Stk vs = page.Get_myView_Stk(false);
                vs.TouchDown_Event("", a);
                vs.Panning_Event("", new MyPoint((a.X + b.X) / 2, (a.Y + b.Y) / 2), 0);
                vs.Panning_Event("", b, 0);
                vs.TouchUp_Event("", b);
            });
            H.RunToDo();
        }

        [Fact]
        public void NoteLine_DrawnFromOneSymbolToAnother_IsSavedWithBoth()
        {
            MyPage page = open(eqRow("<mn>2</mn><mi>x</mi>", "<mn>7</mn><mo>@@plus;</mo><mn>5</mn>"));
            MyEqRow r = row(page, 0);

            // the note menu's line, then a drag from the 2 to the 5
            H.Run(() => APP.m_NoteLine_0(null));
            drag(page, H.Run(() => r.LeftCell.ChildFirst().ChildFirst()), H.Run(() => r.RightCell.ChildFirst().ChildAt(2)));

            string xml = H.Run(() => page.getXml_MyPage(""));
            Assert.Matches("<mn  note_shape=\" NS@[0-9]+-[0-9]+-0\" >@@2;</mn>", xml);
            Assert.Matches("<mn  note_shape=\" NS@[0-9]+-[0-9]+-1\" >@@5;</mn>", xml);
            Assert.Equal(APP.eDD__State.Idle, H.Run(() => APP.DD__getState));
        }

        [Fact]
        public void RectangleNote_DraggedAcrossSymbols_EnclosesThem()
        {
            MyPage page = open(eqRow("<mn>2</mn><mi>x</mi>", "<mn>7</mn><mo>@@plus;</mo><mn>5</mn>"));
            MyEqRow r = row(page, 0);

            // the note menu's rectangle, then a drag from the 7 across to the 5
            H.Run(() => APP.m_Rectangle(null));
            drag(page, H.Run(() => r.RightCell.ChildFirst().ChildFirst()), H.Run(() => r.RightCell.ChildFirst().ChildAt(2)));

            // its four corners (left, top, right, bottom) on the row of symbols that holds the 7, + and 5
            Assert.Matches("<mrow  note_shape=\" NS@7-([0-9]+)-0 NS@7-\\1-1 NS@7-\\1-2 NS@7-\\1-3\" ><mn>@@7;</mn><mo>@@plus;</mo><mn>@@5;</mn></mrow>",
                           H.Run(() => page.getXml_MyPage("")));
        }

        [Fact]
        public void NoteLine_ReadFromAFile_IsOnThePageAndSavedAgain()
        {
            // an arrow from the 2 to the 5, as a file holds it
            MyPage page = open(eqRow("<mn note_shape=\" NS@9-5-0\">2</mn><mi>x</mi>", "<mn>7</mn><mo>@@plus;</mo><mn note_shape=\" NS@9-5-1\">5</mn>"));

            Assert.Equal(1, H.Run(() => page.NoteShape_List.Count));
            string xml = H.Run(() => page.getXml_MyPage(""));
            Assert.Contains("<mn  note_shape=\" NS@9-5-0\" >@@2;</mn>", xml);
            Assert.Contains("<mn  note_shape=\" NS@9-5-1\" >@@5;</mn>", xml);
        }
    }
}
