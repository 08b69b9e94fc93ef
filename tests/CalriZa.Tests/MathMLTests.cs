using System.Xml;
using FenvaTra;
using Xunit;

namespace CalriZa.Tests
{
    public class MathMLTests
    {
        static MathMLTests()
        {
            Entity.init_Entity("");
            FontMgr.BuildAllFontTables();
        }

        /// <summary>xml read into the tree and written back.</summary>
        static string roundTrip(string xml, out MyBase mb)
        {
            mb = ML.MakeFromXml("", xml);
            Assert.NotNull(mb);
            return ML.getXml("", mb);
        }

        // the rows of a fraction or script take no cursor of their own, so they are written so
        const string kRow = "<mrow  my_no_cursor_lt=\"True\" my_no_cursor_rt=\"True\">";

        [Fact]
        public void Fraction_ReadsIntoTree_AndWritesBackUnchanged()
        {
            string xml = "<mfrac>" + kRow + "<mn>@@1;</mn></mrow>" + kRow + "<mn>@@2;</mn><mn>@@0;</mn></mrow></mfrac>";
            string written = roundTrip(xml, out MyBase mb);

            MyFrac frac = Assert.IsType<MyFrac>(mb);
            Assert.Equal(ML.mn(Entity._1), ML.getXml_InnerXml("", frac._numer));
            Assert.Equal(xml, written);
            // a stacked fraction with neither part is dropped, as an empty fraction is
            Assert.Null(ML.MakeFromXml("", "<mstacked></mstacked>"));
        }

        [Fact]
        public void Superscript_ReadsIntoTree_AndWritesBackUnchanged()
        {
            string xml = "<msup>" + kRow + "<mi>@@x;</mi></mrow>" + kRow + "<mn>@@2;</mn></mrow></msup>";
            string written = roundTrip(xml, out MyBase mb);

            MySup sup = Assert.IsType<MySup>(mb);
            Assert.Equal("msup", sup._myXmlElement);
            Assert.Equal(xml, written);
            Assert.True(ML.msup_xml(written, out string base_xml, out string sup_xml));
            Assert.True(ML.getNumber(sup_xml, out int power));
            Assert.Equal(2, power);
            // The last node of the superscript is the 2, not the base's x.
            Assert.Equal(Entity._2, ((MyNode)sup.getLast_NodeIn_Sup()).myEntity);
            Assert.Equal(Entity._2, ((MyNode)sup.getLast_MyBaseIn_Sup()).myEntity);
        }

        [Fact]
        public void RawMathML_IsWrittenBackWithEntities()
        {
            // plain characters and an unwrapped script read as their entities, in rows
            string written = roundTrip("<msup><mi>x</mi><mn>2</mn></msup>", out _);
            Assert.Equal("<msup>" + kRow + "<mi>@@x;</mi></mrow>" + kRow + "<mn>@@2;</mn></mrow></msup>", written);
            // a bold symbol is written back bold
            Assert.Contains("my_mathvariant=\"bold\"", roundTrip("<mi my_mathvariant=\"bold\">x</mi>", out _));
        }

        [Fact]
        public void WholeFunction_IsFoundDeleted_WhenWhatItHoldsIsStruckLast()
        {
            // f(g(x)) and f(x^2): f struck first, then the argument; its last symbol lies in the
            // inner function or power, whose check moves up to f
            foreach (string arg in new[] { "<mfunc>" + ML.mrow(ML.mi("g")) + ML.mrow(ML.mi("x")) + "</mfunc>", ML.msup(ML.mi("x"), ML.mn("2")) })
            {
                MyStack row = (MyStack)ML.MakeFromXml("", ML.mrow("<mfunc>" + ML.mrow(ML.mi("f")) + ML.mrow(arg) + "</mfunc>"));
                MyFunction f = Assert.IsType<MyFunction>(row.ChildFirst());
                f.function.setIsDeleted_recur("", true);
                f.argument.setIsDeleted_recur("", true);
                Assert.True(f.isSelected);
            }
            // a table in a table's cell: the inner table's check moves up to the outer table
            string inner = "<mtable><mtr><mtd>" + ML.mrow(ML.mi("x")) + "</mtd></mtr></mtable>";
            MyTable outer = (MyTable)ML.MakeFromXml("", ML.mrow("<mtable><mtr><mtd>" + ML.mrow(inner) + "</mtd></mtr></mtable>")).ChildFirst();
            outer.myRows.ChildFirst().ChildFirst().ChildFirst().ChildFirst().setIsDeleted_recur("", true);
            Assert.True(outer.isDeleted);
        }

        [Fact]
        public void SquareRoot_KeepsItsIndexWhenWrittenBack()
        {
            string written = roundTrip("<msqrt><mi>x</mi></msqrt>", out MyBase mb);
            Assert.IsType<MyMroot>(mb);
            Assert.True(ML.msqrt_xml(written, out string radical));
            Assert.Equal(ML.mi(Entity.x), radical);
            Assert.False(ML.msqrt_xml(ML.mroot(ML.mi(Entity.x), ML.mn(Entity._3)), out _));
            // a root read without its index gets an empty box for the index and keeps its radical, once
            MyMroot noIndex = Assert.IsType<MyMroot>(ML.MakeFromXml("", "<mroot><mi>x</mi></mroot>"));
            Assert.Equal(2, noIndex.Count);
            Assert.Equal(ML.mi(Entity.x), ML.getXml_InnerXml("", noIndex._radical));
            Assert.Contains(Entity.EmptyBox.getEntity(), noIndex._root.getXml(""));
            // a root is not a trig function: extractTrig hands back no parts of it
            noIndex.setMathType("", false);
            new MyToken().extractTrig("", noIndex, out MyBase func, out MyBase argument, false);
            Assert.Null(func);
            Assert.Null(argument);
            // a two-part function node of the trig kind gives its function and argument
            noIndex.myOperator = MyBase.eNodeOperator.eTrig;
            new MyToken().extractTrig("", noIndex, out func, out argument, false);
            Assert.Same(noIndex.ChildAt(0), func);
            Assert.Same(noIndex.ChildAt(1), argument);
        }

        [Fact]
        public void CompressedSection_KeepsItsHiddenRows_WhenWrittenAndReadBack()
        {
            string rows = ML.mrow(ML.mi(Entity.a)) + ML.mrow(ML.mi(Entity.b)) + ML.mrow(ML.mi(Entity.c));
            string written = roundTrip("<my_section_cmp>" + rows + "</my_section_cmp>", out MyBase mb);

            MySection sec = Assert.IsType<MySection>(mb);
            Assert.True(sec.isCompressed);
            Assert.Equal(1, sec.Count);
            Assert.Equal(2, sec.compressedRows.Count);
            Assert.Contains(rows, written);
            Assert.Equal(written, roundTrip(written, out MyBase again));
            Assert.Equal(2, ((MySection)again).compressedRows.Count);
        }

        [Fact]
        public void Row_TakesItsHeightFromItsContent_NotFromABracketLeftTaller()
        {
            ML.initSpecialChars("");
            MyBase row = ML.MakeFromXml("", ML.mrow(ML.mo(Entity.lpar) + ML.mi(Entity.x) + ML.mo(Entity.rpar)));
            int x_h = row.ChildAt(1).myH;
            // the bracket still as tall as what it held before
            row.ChildFirst().Set_Height("", 3 * x_h);
            Assert.Equal(x_h, row.AlignChild_h("", false));
        }

        [Fact]
        public void Entity_FoundByName_AndByCodePoint()
        {
            ML.EntityPair box = Entity.EmptyBox;
            Assert.Same(box, ML.getEntityPair_Name(box.getEntity()));
            Assert.Same(box, ML.getEntityPair_Name(box.getName()));
            Assert.Same(box, ML.getEntityPair_UCode(box.getUCode()));
            Assert.Equal(box.getEntity(), ML.getEntityFor_UCode(box.getUCode()));

            // an icon entity is registered when its getter first builds it
            ML.EntityPair icon = Entity.Pct_50;
            Assert.Same(icon, ML.getEntityPair_Name("@@Pct_50;"));
            Assert.Same(icon, ML.getEntityPair_UCode(icon.getUCode()));
            Assert.Null(ML.getEntityPair_Name("@@NoSuchEntity;"));
        }

        [Fact]
        public void BadMathML_IsRefused()
        {
            bool badXml;
            Assert.Null(ML.Get_XmlDocElement("", "<mfrac><mrow><mn>1</mn></mfrac>", out badXml));
            Assert.True(badXml);
            Assert.Null(ML.MakeFromXml("", "<mfrac><mrow><mn>1</mn></mfrac>"));
            Assert.False(ML.CheckIfValidXml("<mi>x</mi><mi>y"));
        }

        [Fact]
        public void ScriptParts_AreWrappedInRows()
        {
            bool deleteMe = false;
            string a = ML.mi("x"), b = ML.mrow(ML.mn("2")), c = "";
            ML.verifyWrapped(ref deleteMe, ref a, ref b, ref c);
            Assert.Equal(ML.mrow(ML.mi("x")), a);
            Assert.Equal(ML.mrow(ML.mn("2")), b);
            Assert.Equal("", c);
            Assert.False(deleteMe);

            string bad = "<mi>x", none = "";
            ML.verifyWrapped(ref deleteMe, ref bad, ref none, ref none);
            Assert.True(deleteMe);
        }

        [Fact]
        public void RemoveElement_TakesOutNestedNotes()
        {
            string xml = ML.mrow(ML.mi("x") + ML.my_row_note(ML.mrow(ML.mo("y")))) + ML.mi("z");
            string left = ML.RemoveElement("", xml, "my_row_note");
            Assert.DoesNotContain("my_row_note", left);
            Assert.Contains(ML.mi("z"), left);
        }

        [Fact]
        public void Numbers_AreWrittenDigitByDigit()
        {
            Assert.Equal("<mn>1</mn><mn>9</mn>", ML.mn(19));
            Assert.Equal(ML.mo(Entity.minus) + "<mn>1</mn>", ML.mn(-1));
            Assert.True(ML.getNumber(ML.mn(19), out int n));
            Assert.Equal(19, n);
            Assert.False(ML.getNumber(ML.mi("x"), out int _));

            // Digits and signs inside a nested row count with those before them.
            MyStack row = (MyStack)ML.MakeFromXml("", ML.mrow(ML.mn(1) + ML.mrow(ML.mn(23), ""), ""));
            Assert.True(row.getNumber_Int(out int digits));
            Assert.Equal(123, digits);
            row = (MyStack)ML.MakeFromXml("", ML.mrow(ML.mo(Entity.minus) + ML.mrow(ML.mi("x"), ""), ""));
            row.setMathType("", false);
            Assert.True(row.getSign(out bool isNeg));
            Assert.True(isNeg);
        }
    }
}
