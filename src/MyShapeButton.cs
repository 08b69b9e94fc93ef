using System.Resources;

using TMA_APP;
using MyForms;
using Tma;
using Xml;
using BasicExpressionEvaluator;
using DebugStuff;


namespace FenvaTra
{
    public class MyShapeButton : MyButton
    {
        public MyShapeButton(string indent, MyXml xml, MyRectangle rect, MyTouches act) :
            base(indent, xml, xml.xmlInnerText, rect, act, eHorzAlign.Center)
        {
            // The base button's x,y calculation is skipped for shape buttons.
            skipCalc_XY = true;
        }
    }
}
