/*
 * A centred button labelled with its XML inner text, which sets skipCalc_XY when constructed.
 */
using System.Resources;

using static FenvaTra.MyForms;
using DebugStuff;


namespace FenvaTra
{
    public class MyShapeButton : MyButton
    {
        public MyShapeButton(string indent, MyXml xml, MyRectangle rect, MyTouches act) :
            base(indent, xml, xml.xmlInnerText, rect, act, eHorzAlign.Center)
        {
            skipCalc_XY = true;
        }
    }
}
