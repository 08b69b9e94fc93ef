using FenvaTra;
using Xunit;

namespace CalriZa.Tests
{
    public class ViewTreeTests
    {
        static MyStack stack(string name, eStkDir dir = eStkDir.Horz_LeftRight, eHorzAlign horz = eHorzAlign.Center)
        {
            return new MyStack("", name, new MyRectangle(1, 1), false, dir, horz, eVertAlign.Center);
        }

        [Fact]
        public void Stack_LaysOutChildrenToTheirFixedAndMinSizes_Centred()
        {
            MyView_Stk vs = new MyView_Stk("", "test", new MyRectangle(400, 300), false);
            MyStack row = stack("row");
            row.Set_fixed_Size("", 200, 50);
            MyStack a = stack("a");
            a.Set_fixed_Size("", 40, 20);
            MyStack b = stack("b");
            b.Set_fixed_MinSize("", new MySize(60, 20));
            // two stacks with no children yet are alike
            Assert.True(a.Equals(b));
            row.myAddChild("", a);
            row.myAddChild("", b);
            vs.myAddChild("", row);

            vs.CalcSizeLayout("", eDebug.Turn_Off, skipVerifyUIThread: true);

            Assert.Equal(new MySize(200, 50), row.mySize_RO);
            Assert.Equal(new MySize(40, 20), a.mySize_RO);
            Assert.Equal(new MySize(60, 20), b.mySize_RO);
            // 100 of children centred in 200: they start at 50, side by side, and sit 15 down.
            Assert.Equal(50, a.myX);
            Assert.Equal(90, b.myX);
            Assert.Equal(15, a.myY);
            Assert.Equal(15, b.myY);
        }

        [Fact]
        public void Stack_RightAligned_AndSizesStayBetweenMinAndMax()
        {
            MyView_Stk vs = new MyView_Stk("", "test", new MyRectangle(400, 300), false);
            MyStack row = stack("row", horz: eHorzAlign.Right);
            row.Set_fixed_Size("", 100, 30);
            MyStack a = stack("a");
            a.Set_fixed_MinSize("", new MySize(30, 10));
            row.myAddChild("", a);
            vs.myAddChild("", row);

            vs.CalcSizeLayout("", eDebug.Turn_Off, skipVerifyUIThread: true);

            Assert.Equal(30, a.myW);
            Assert.Equal(70, a.myX);

            // A smaller size asked of it later does not go under its minimum.
            a.setMySize_MinChk("", new MySize(5, 5));
            Assert.Equal(new MySize(30, 10), a.mySize_RO);
            // With a maximum as well, a width is kept between the two.
            a.Set_fixed_MaxSize("", new MySize(50, 0));
            a.Set_Width("", 5);
            Assert.Equal(30, a.myW);
            a.Set_Width("", 90);
            Assert.Equal(50, a.myW);
            // A width asked under the maximum is taken, not raised to it.
            a.setMySize_MinChk("", new MySize(40, 10));
            Assert.Equal(40, a.myW);
        }

        [Fact]
        public void Section_CompressesToItsShownRows_AndUncompressesInOrder()
        {
            MySection sec = new MySection("", "sec");
            MyStack[] rows = new MyStack[4];
            for (int i = 0; i < rows.Length; i++)
            {
                rows[i] = stack("row" + i);
                rows[i].Set_fixed_Size("", 100, 10);
                sec.myAddChild("", rows[i]);
            }

            sec.showRowCnt = 1;
            sec.CompressMe("");
            Assert.True(sec.isCompressed);
            Assert.Equal(2, sec.Count);
            Assert.Equal(4, sec.totalRowCount);
            Assert.Same(rows[2], sec.compressedRows.AtIndex(0));
            Assert.Same(rows[3], sec.compressedRows.Last());
            Assert.Null(rows[3]._myParent);
            // The section holds just the shown rows, stacked.
            Assert.Equal(10, rows[1].myY);
            Assert.Equal(20, sec.myH);

            // Shown one more row: folded again from the full list.
            sec.showRowCnt = 2;
            sec.CompressMe("");
            Assert.Equal(3, sec.Count);
            Assert.Equal(1, sec.compressedRows.Count);

            sec.UnCompressMe("");
            Assert.False(sec.isCompressed);
            Assert.Equal(0, sec.compressedRows.Count);
            for (int i = 0; i < rows.Length; i++)
            {
                Assert.Same(rows[i], sec.ChildAt(i));
                Assert.Same(sec, rows[i]._myParent);
            }
            Assert.Equal(40, sec.myH);
            // with a margin, the section ends one margin below its last row
            sec.myMargins = new MySize(0, 5);
            sec.Calc_Ys("");
            Assert.Equal(rows[3].myY + 10 + 5, sec.myH);
            // A compressed section is refused for editing; an open one is not.
            Assert.True(sec.checkCompressed(""));
        }
    }
}
