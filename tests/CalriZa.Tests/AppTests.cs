using FenvaTra;
using TMA_Cloud;
using Xunit;

namespace CalriZa.Tests
{
    // The gesture state machine and the selection are the program's global state, so these tests
    // run on their own, not beside other classes.
    [CollectionDefinition("AppTests", DisableParallelization = true)]
    public class AppTestsCollection { }

    [Collection("AppTests")]
    public class AppTests
    {
        // A page holding one drawing with a rectangle at grid cell 10,5.
        const string kPage =
            "<my_page><my_section><my_eqrow_drw>" +
            "<my_eqlabel my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\"><mrow><mi>@@A;</mi></mrow></my_eqlabel>" +
            "<my_drawing my_grid_h=\"60\">" +
            "<my_shape my_grid_x=\"10\" my_grid_y=\"5\" my_grid_w=\"6\" my_grid_h=\"4\" my_shape_name=\"Rectangle\"></my_shape>" +
            "</my_drawing></my_eqrow_drw></my_section></my_page>";

        static MyDrawnShape shapeOf(MyPage page)
        {
            foreach (MyBase section in page.ChildListToArray())
                foreach (MyBase row in section.ChildListToArray())
                    foreach (MyBase drawing in row.ChildListToArray())
                        if (drawing is MyDrawing)
                            foreach (MyBase shape in drawing.ChildListToArray())
                                if (shape is MyDrawnShape)
                                    return (MyDrawnShape)shape;
            return null;
        }

        // Presses the shape's move handle, drags by (dx, dy) and lets go, through the view's touch events.
        static void drag(MyView_Stk vs, MyDrawnShape shape, int dx, int dy)
        {
            ShapeCursor move = null;
            foreach (ShapeCursor sc in shape.cursorPts)
                if (sc.cursor == MyBase.eShapeCursor.moveMe)
                    move = sc;
            // a corner of the move handle clear of the other handles
            MyPoint at = MyBase.CalcLogical_LocOffset("", shape) + shape.myLoc_Copy
                         + new MyPoint(move.rect.X + 2, move.rect.Y + move.rect.H - 2);
            vs.TouchDown_Event("", at);
            vs.Panning_Event("", new MyPoint(at.X + dx / 2, at.Y + dy / 2), 0);
            vs.Panning_Event("", new MyPoint(at.X + dx, at.Y + dy), 0);
            vs.TouchUp_Event("", new MyPoint(at.X + dx, at.Y + dy));
        }

        static MyPage showPage(out MyView_Stk vs)
        {
            // no gesture left over from another test
            APP.DD__Clear("");
            APP.DD__setState("", APP.eDD__State.Idle);
            // nor a copy left on the clipboard, as Escape clears it: while one is held (paste
            // mode) a press on a shape neither selects its drawing nor moves the shape
            APP.Clr_AllClipBoards_xml("");
            MyPage page = (MyPage)ML.MakeFromXml("", kPage);
            vs = new MyView_Stk("", "drag", new MyRectangle(800, 600), false);
            vs.myAddChild("", page);
            // The drawing takes its height from its grids on the first pass; the second lays the page out with it.
            vs.CalcSizeLayout("");
            vs.CalcSizeLayout("");
            return page;
        }

        [Fact]
        public void DraggedShape_EndsWhereTheDragPutsIt()
        {
            MyPage page = showPage(out MyView_Stk vs);
            MyDrawnShape shape = shapeOf(page);
            int spacing = shape.Get_myDrawing(false).grid_Spacing;

            drag(vs, shape, 10 * spacing, 6 * spacing);

            Assert.Equal(20, shape.getGrid_X);
            Assert.Equal(11, shape.getGrid_Y);
            Assert.Equal(APP.eDD__State.Idle, APP.DD__getState);
        }

        [Fact]
        public void Undo_AfterAMove_PutsTheShapeBack()
        {
            MyPage page = showPage(out MyView_Stk vs);
            MyDrawnShape shape = shapeOf(page);
            int spacing = shape.Get_myDrawing(false).grid_Spacing;
            drag(vs, shape, 4 * spacing, 3 * spacing);
            Assert.Equal(14, shape.getGrid_X);

            // Undo works on the topmost page window's page.
            MyFileInfo fi = MyFileInfo.createInfoForFile("app", 0, null, "Drag.tma", System.Guid.NewGuid(), null, false, false,
                                                         eFileLoc.cloud_my, eFSPermission.read_write, eFileType.equation);
            MyPageDiag window = new MyPageDiag("", "undo", new MyRectangle(800, 600), fi);
            window._myPageList.Add(page);
            APP.UserSpace_VS.myAddChild("", window);
            try
            {
                page.UndoXml_doUndo_fmBut("");
            }
            finally
            {
                window.RemoveMe("");
            }

            MyDrawnShape back = shapeOf(page);
            Assert.Equal(10, back.getGrid_X);
            Assert.Equal(5, back.getGrid_Y);
        }
    }
}
