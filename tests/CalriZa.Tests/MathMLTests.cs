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
        }

        /// <summary>xml read into the tree and written back.</summary>
        static string roundTrip(string xml, out MyBase mb)
        {
            mb = ML.MakeFromXml("", xml);
            Assert.NotNull(mb);
            return ML.getXml("", mb);
        }

        [Fact]
        public void Fraction_ReadsIntoTree_AndWritesBackUnchanged()
        {
            string xml = ML.mfrac(ML.mn(Entity._1), ML.mn(Entity._2) + ML.mn(Entity._0));
            string written = roundTrip(xml, out MyBase mb);

            Assert.IsType<MyFrac>(mb);
            XmlElement el = ML.Get_XmlDocElement("", written);
            Assert.Equal("mfrac", el.LocalName);
            Assert.Equal(2, el.ChildNodes.Count);
            Assert.Equal("@@1;", el.ChildNodes[0].InnerText);
            Assert.Equal("@@2;@@0;", el.ChildNodes[1].InnerText);
            Assert.Equal(written, roundTrip(written, out _));
        }

        [Fact]
        public void Superscript_ReadsIntoTree_AndWritesBackUnchanged()
        {
            string xml = ML.msup(ML.mi(Entity.x), ML.mn(Entity._2));
            string written = roundTrip(xml, out MyBase mb);

            MySup sup = Assert.IsType<MySup>(mb);
            Assert.Equal("msup", sup._myXmlElement);
            Assert.True(ML.msup_xml(written, out string base_xml, out string sup_xml));
            Assert.Contains("@@x;", base_xml);
            Assert.True(ML.getNumber(sup_xml, out int power));
            Assert.Equal(2, power);
            Assert.Equal(written, roundTrip(written, out _));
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
        public void SquareRoot_IsTheRootWithIndexTwo()
        {
            Assert.True(ML.msqrt_xml(ML.mroot(ML.mi(Entity.x), ML.kMRoot_Sqrt_xml), out string radical));
            Assert.Equal(ML.mi(Entity.x), radical);
            Assert.False(ML.msqrt_xml(ML.mroot(ML.mi(Entity.x), ML.mn(Entity._3)), out _));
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
            Assert.True(ML.getNumber(ML.mn(19), out int n));
            Assert.Equal(19, n);
            Assert.False(ML.getNumber(ML.mi("x"), out int _));
        }
    }
}
