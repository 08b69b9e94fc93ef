/*
 * Drives the real program through ProgramHarness's static members: it starts the main window once,
 * opens a document, and reads the window size, the hover time zone and a comment's alignment back
 * on the program's own thread.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using FenvaTra;
using Xunit;
using static CalriZa.Tests.ProgramHarness;

namespace CalriZa.Tests
{
    /// <summary>Faults the editor's jobs ran into: the window's size, hover time, a comment's justification.</summary>
    public class PolishTests
    {
        [Fact]
        public void MainWindow_OpensNoLargerThanTheMonitor()
        {
            // After the first call, Start returns at once, and the window state is read inside Run
            // on the program's thread.
            Start();
            Size client = Run(() => Window.ClientSize);
            // The client size is passed as the assertion message, so a failure shows it.
            Assert.True(client.Width <= SystemInformation.PrimaryMonitorSize.Width && client.Height <= SystemInformation.PrimaryMonitorSize.Height, client.ToString());
        }

        [Fact]
        public void HoverTime_IsPacificTime()
        {
            // BaseUtcOffset excludes daylight saving, so the zone's standard offset must be eight
            // hours behind UTC.
            Assert.Equal(TimeSpan.FromHours(-8), MyClk.estTimeZone.BaseUtcOffset);
        }

        [Fact]
        public void CommentRow_IsLaidOutAsItsFileJustifiesIt()
        {
            Start();
            // The Replace adds my_justify="Right" to the comment element before the document is
            // opened.
            OpenDocument("<my_project><list><obj><my_page><my_section>"
                + TMA_Cloud.CloudML.build_EqRowCmt("<mi>@@A;</mi><mi>@@1;</mi>", "<mi>@@h;</mi><mi>@@i;</mi>").Replace("<my_eq_cmt>", "<my_eq_cmt my_justify=\"Right\">")
                + "</my_section></my_page></obj></list></my_project>");
            Run(() => MyForms.getTopInstance("").TurnMsg_Off(""));
            // The alignment is read from the topmost page's comment row after loading, so it must
            // come from the file's attribute.
            Assert.Equal(eHorzAlign.Right, Run(() => APP.getTopmostMyPage().GetMyChildren_myEqRowCmt().Comment.myHorzAlign));
        }
    }
}
