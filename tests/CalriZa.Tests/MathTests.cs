/*
 * Checks the expression calculator's precedence, variables and error handling, and that doCalc
 * clears its variables after one use. It also checks Gaussian elimination's solution state, rank
 * and values, and that exporting pages to a PDF gives one page per page object. The final argument
 * 9 in the double comparisons is the number of decimal places compared.
 */
using System;
using System.IO;
using FenvaTra;
using PdfSharp.Pdf.IO;
using Xunit;

namespace CalriZa.Tests
{
    public class MathTests
    {
        [Fact]
        public void Calculator_keeps_precedence_parentheses_functions_and_variables()
        {
            // 10 + 3*9 - sqrt(16) + 9: '^' before '*', '*' before '+', x read inside the function too.
            Assert.Equal(42.0, new EqParser().Calculate("", "10+3*(4-1)^2-sqrt(x+7)+x", "x=9"), 9);
            // Unary minus binds looser than the power, so -2^2 is -(2^2) = -4.
            Assert.Equal(-4.0, new EqParser().Calculate("", "-2^2"), 9);
            // 2x is implicit multiplication, and variables are listed as "name=value" pairs
            // separated by semicolons: 2*3+1 = 7.
            Assert.Equal(7.0, new EqParser().Calculate("", "2x+y", "x=3; y=1"), 9);
            // Products are taken before the sum: 24 + 30 = 54.
            Assert.Equal(54.0, new EqParser().Calculate("", "2*3*4+5*6"), 9);
        }

        [Fact]
        public void Calculator_refuses_malformed_input()
        {
            var term = new Term();
            // An unclosed parenthesis sets hadParseError and leaves the result NaN.
            term.Parse("", "2+(3");
            Assert.True(term.hadParseError);
            Assert.True(double.IsNaN(term.eqVal_Result));
            // A dangling operator, a power with no exponent and an unset variable each give NaN. A
            // doubled assignment in the variable list throws ParseException instead.
            Assert.True(double.IsNaN(new EqParser().Calculate("", "2+*3")));
            Assert.True(double.IsNaN(new EqParser().Calculate("", "2^")));
            Assert.True(double.IsNaN(new EqParser().Calculate("", "z+1")));      // z never set
            Assert.Throws<ParseException>(() => new EqParser().Calculate("", "x", "x=1=2"));
        }

        [Fact]
        public void DoCalc_leaves_no_variable_set()
        {
            // The variable set here applies to one doCalc only: the first call gives 2*3 = 6, and
            // the second finds y unset and gives NaN.
            MyEquation.setVariables("y", 2);
            MyEquation.doCalc("", "y*3", out double first);
            MyEquation.doCalc("", "y*3", out double second);
            Assert.Equal(6.0, first, 9);
            Assert.True(double.IsNaN(second));
        }

        [Fact]
        public void Elimination_solves_a_3x3_system()
        {
            // 2x + y - z = 8, -3x - y + 2z = -11, -2x + y + 2z = -3
            var result = MatrixFunctions.Eliminate(new double[,] { { 2, 1, -1, 8 }, { -3, -1, 2, -11 }, { -2, 1, 2, -3 } },
                MatrixReductionForm.ReducedRowEchelonForm, 1);
            // Each matrix row holds three coefficients and then the constant. The check 2*2 + 3 -
            // (-1) = 8 confirms x = 2, y = 3, z = -1.
            Assert.Equal(MatrixSolutionState.Unique, result.SolutionState);
            Assert.Equal(3, result.Rank);
            Assert.Equal(2.0, result.Solution[0].Value, 9);
            Assert.Equal(3.0, result.Solution[1].Value, 9);
            Assert.Equal(-1.0, result.Solution[2].Value, 9);
        }

        [Fact]
        public void Elimination_reports_a_singular_system()
        {
            // The second row is twice the first: consistent gives infinitely many, else none.
            var many = MatrixFunctions.Eliminate(new double[,] { { 1, 2, 3, 1 }, { 2, 4, 6, 2 }, { 1, 1, 1, 0 } },
                MatrixReductionForm.ReducedRowEchelonForm, 1);
            // Same rows, but the doubled row's constant is 5 rather than 2*1 = 2, so the system is
            // inconsistent.
            var none = MatrixFunctions.Eliminate(new double[,] { { 1, 2, 3, 1 }, { 2, 4, 6, 5 }, { 1, 1, 1, 0 } },
                MatrixReductionForm.ReducedRowEchelonForm, 1);
            Assert.Equal(MatrixSolutionState.Infinite, many.SolutionState);
            Assert.Equal(MatrixSolutionState.None, none.SolutionState);
            // The dependent row leaves only two independent rows.
            Assert.Equal(2, many.Rank);
            // x = 1, y = 2, x + y = 5 has none; x + y = 1, z = 3 leaves y free.
            Assert.Equal(MatrixSolutionState.None, MatrixFunctions.Eliminate(new double[,] { { 1, 0, 1 }, { 0, 1, 2 }, { 1, 1, 5 } },
                MatrixReductionForm.ReducedRowEchelonForm, 1).SolutionState);
            // Two equations in three unknowns give infinitely many solutions.
            Assert.Equal(MatrixSolutionState.Infinite, MatrixFunctions.Eliminate(new double[,] { { 1, 1, 0, 1 }, { 0, 0, 1, 3 } },
                MatrixReductionForm.ReducedRowEchelonForm, 1).SolutionState);
            // GetRank on the coefficients alone also finds the doubled row dependent.
            Assert.Equal(2, MatrixFunctions.GetRank(new double[,] { { 1, 2, 3 }, { 2, 4, 6 }, { 1, 1, 1 } }));
        }

        [Fact]
        public void Pages_export_to_a_pdf_with_one_page_each()
        {
            Entity.init_Entity("");     // the glyphs the program loads at start
            // A Guid in the name keeps parallel or repeated runs from sharing a file.
            string path = Path.Combine(Path.GetTempPath(), "MathTests_" + Guid.NewGuid().ToString("N") + ".pdf");
            try
            {
                // Two page objects, each MyPDF.xml_test, go in one list, so two PDF pages are
                // expected.
                string list_xml = ML.list(ML.obj(MyPDF.xml_test, "") + ML.obj(MyPDF.xml_test, ""), "");
                Assert.True(MyPDF.MakePdf_toFile("", list_xml, "two_pages.tma", path));
                // Import mode opens the file so its pages can be read and counted.
                using (var pdf = PdfReader.Open(path, PdfDocumentOpenMode.Import))
                    Assert.Equal(2, pdf.PageCount);
            }
            finally
            {
                // Runs even when an assertion fails, so the temp file is removed.
                File.Delete(path);
            }
        }
    }
}
