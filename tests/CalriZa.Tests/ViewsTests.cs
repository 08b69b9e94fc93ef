/*
 * Checks an equation row built by ML.MakeFromXml, whose left, balance and right cells must carry
 * the columns its class constants name. Also checks hit testing in the user space at
 * APP.UserSpace_VS, where the innermost view under a point is looked for in the window added last.
 */
using FenvaTra;
using Xunit;

namespace CalriZa.Tests
{
    public class ViewsTests
    {
        [Fact]
        public void EqRowCells_AnswerTheColumnsTheirXmlGives_SoTheBalanceCellIsKnownByColumn()
        {
            // The four cells carry my_col 1 to 4, and each accessor's column is compared with a
            // class constant, so the test passes only if those constants match columns given in
            // this markup.
            MyEqRow row = (MyEqRow)ML.MakeFromXml("",
                "<my_eqrow>" +
                "<my_eqlabel my_row=\"1\" my_col=\"1\"><mrow><mi>@@A;</mi></mrow></my_eqlabel>" +
                "<my_cell my_row=\"1\" my_col=\"2\"><mo>@@EmptyBox;</mo></my_cell>" +
                "<my_cell my_row=\"1\" my_col=\"3\"><mo>@@equals;</mo></my_cell>" +
                "<my_cell my_row=\"1\" my_col=\"4\"><mn>@@1;</mn></my_cell>" +
                "</my_eqrow>");

            Assert.Equal(MyEqRow.kLeft_myCol, row.LeftCell.myCol);
            Assert.Equal(MyEqRow.kBal_myCol, row.Balance.myCol);
            Assert.Equal(MyEqRow.kRight_myCol, row.RightCell.myCol);
        }

        [Fact]
        public void UserSpace_HitTest_FindsTheWindowAddedLast_WhereTwoOverlap()
        {
            // Two windows at the same place, each filled by one stack: the hit lands in the one
            // added last, which is drawn over the other.
            MyView_Stk us = APP.UserSpace_VS;
            MyView_Stk back = new MyView_Stk("", "back", new MyRectangle(100, 100), false);
            MyView_Stk front = new MyView_Stk("", "front", new MyRectangle(100, 100), false);
            MyStack backContent = new MyStack("", "backContent", new MyRectangle(100, 100), false);
            MyStack frontContent = new MyStack("", "frontContent", new MyRectangle(100, 100), false);
            back.myAddChild("", backContent);
            front.myAddChild("", frontContent);
            us.myAddChild("", back);
            us.myAddChild("", front);
            try
            {
                MyPoint rel = null;
                Assert.Same(frontContent, us.FindTopMost_myBase("", new MyPoint(50, 50), ref rel, false));
            }
            finally
            {
                // The user space is reached through a static property, so both windows are removed
                // in finally, and a failing assertion does not leave them there for later tests.
                front.RemoveMe("");
                back.RemoveMe("");
            }
        }
    }
}
