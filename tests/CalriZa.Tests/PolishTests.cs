using System;
using System.Drawing;
using System.Windows.Forms;
using FenvaTra;
using Xunit;
using static CalriZa.Tests.ProgramHarness;

namespace CalriZa.Tests
{
    /// <summary>Faults the editor's jobs ran into: the window's size, hover time, a typed hyphen, a comment's justification.</summary>
    public class PolishTests
    {
        [Fact]
        public void MainWindow_OpensNoLargerThanTheMonitor()
        {
            Start();
            Size client = Run(() => Window.ClientSize);
            Assert.True(client.Width <= SystemInformation.PrimaryMonitorSize.Width && client.Height <= SystemInformation.PrimaryMonitorSize.Height, client.ToString());
        }

        [Fact]
        public void HoverTime_IsPacificTime()
        {
            Assert.Equal(TimeSpan.FromHours(-8), MyClk.estTimeZone.BaseUtcOffset);
        }

        [Fact]
        public void TypedHyphen_InACell_IsTheMinusSign()
        {
            Start();
            OpenDocument(TMA_Cloud.CloudML.kEmptyFile);
            Run(() => MyForms.getTopInstance("").TurnMsg_Off(""));
            MyBase box = Run(() => MyBase.Get_ChildWithEntity(APP.getTopmostMyPage().GetMyChildren_myEqRow().LeftCell, Entity.EmptyBox));
            MyPoint p = Run(() => MyBase.CalcLoc_nested("", box));
            Tap(MyForms.Form_Editor._myEditorPB, p.X + box.myW / 2, p.Y + box.myH / 2);
            Run(() => APP.myKeyPress("", '-'));
            RunToDo();
            Assert.Contains("<mo>@@minus;</mo>", Run(() => APP.getTopmostMyPage().GetMyChildren_myEqRow().LeftCell.getXml("")));
        }

        [Fact]
        public void CommentRow_IsLaidOutAsItsFileJustifiesIt()
        {
            Start();
            OpenDocument("<my_project><list><obj><my_page><my_section>"
                + TMA_Cloud.CloudML.build_EqRowCmt("<mi>@@A;</mi><mi>@@1;</mi>", "<mi>@@h;</mi><mi>@@i;</mi>").Replace("<my_eq_cmt>", "<my_eq_cmt my_justify=\"Right\">")
                + "</my_section></my_page></obj></list></my_project>");
            Run(() => MyForms.getTopInstance("").TurnMsg_Off(""));
            Assert.Equal(eHorzAlign.Right, Run(() => APP.getTopmostMyPage().GetMyChildren_myEqRowCmt().Comment.myHorzAlign));
        }
    }
}
