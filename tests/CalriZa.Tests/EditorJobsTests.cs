using System.Drawing;
using System.Windows.Forms;
using FenvaTra;
using Xunit;
using static CalriZa.Tests.ProgramHarness;

namespace CalriZa.Tests
{
    /// <summary>The editor's jobs, by keys and clicks on a document open in the started program.</summary>
    public class EditorJobsTests
    {
        /// <summary>The open page's xml, entities and the no-cursor marks of script parts left out.</summary>
        static string pageXml() => Run(() => APP.getTopmostMyPage().getXml(""))
            .Replace("@@", "").Replace(" my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\"", "");

        /// <summary>A new empty document in the editor and a click on its equation row's left box.</summary>
        static void newDocument()
        {
            Start();
            OpenDocument(TMA_Cloud.CloudML.kEmptyFile);
            // a message another test's steps left open is closed, as its OK button does
            Run(() => MyForms.getTopInstance("").TurnMsg_Off(""));
            Point pt = Run(() => {
                MyBase box = MyBase.Get_ChildWithEntity(APP.getTopmostMyPage().GetMyChildren_myEqRow().LeftCell, Entity.EmptyBox);
                MyPoint p = MyBase.CalcLoc_nested("", box);
                return new Point(p.X + box.myW / 2, p.Y + box.myH / 2);
            });
            Tap(MyForms.Form_Editor._myEditorPB, pt.X, pt.Y);
        }

        [Fact]
        public void TypedEquation_BuildsScriptsFractionsParensCellsAndRows()
        {
            newDocument();
            Type("x"); Key(Keys.D6 | Keys.Shift); Type("2"); Key(Keys.Right);        // x^2
            Type("+y"); Key(Keys.OemQuestion); Type("2"); Key(Keys.Back); Type("3"); // + y/3
            Key(Keys.Tab); Key(Keys.D9 | Keys.Shift); Type("56");                    // right cell: (56)
            Key(Keys.Left); Key(Keys.Delete);                                         // (5)
            Key(Keys.Return); Type("z");                                              // a new row

            string xml = pageXml();
            Assert.Contains("<my_cell  my_row=\"1\" my_col=\"2\"><mrow><msup><mrow ><mo>x;</mo></mrow><mrow ><mn>2;</mn></mrow></msup><mo>plus;</mo>"
                + "<mfrac><mrow ><mo>y;</mo></mrow><mrow ><mn>3;</mn></mrow></mfrac></mrow></my_cell>", xml);
            Assert.Contains("<my_cell  my_row=\"1\" my_col=\"4\"><mrow><mo>lpar;</mo><mn>5;</mn><mo>rpar;</mo></mrow></my_cell>", xml);
            Assert.Contains("<mi>A;</mi><mi>3;</mi></my_eqlabel><my_cell  my_row=\"1\" my_col=\"2\"><mo>z;</mo></my_cell>", xml);
        }
    }
}
