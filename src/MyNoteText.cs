/*
 * Sets up a multi-line stack as a read-only row-note display. The base is built with zero sizes
 * and a clear background, then setupNoteField sets stretching in both directions, no cursor,
 * centered and left alignment, and the row-note font and background.
 */
using DebugStuff;
using static FenvaTra.MyForms;

namespace FenvaTra
{
    public class MyNoteText : MyMultiLineStk
    {
        public MyNoteText(string indent)
            : base(indent, null, new MySize(0, 0), new MySize(0, 0), null, MyColors.Clear, eHorzAlign.Left)
        {
            setupNoteField(indent);
        }

        public void setupNoteField(string indent)
        {
            _myXmlElement = "mrow";
            setIsStretched_w();
            doNotAlign = true;
            _myAttr.no_cursor = true;
            isReadOnly = true;
            setIsLeaveEmptyBox();
            setIsStretched_h();
            myVertAlign = eVertAlign.Center;
            myHorzAlign = eHorzAlign.Left;
            // The stack's font definition is set first, then existing children are resized to the
            // same row-note size so they match it.
            _myStkFontDef = new FontDef(SysConst.kDef_RowNote_FontSize, eFontType.Default, (MyBase)null);
            SetChildren_FontSize(indent, SysConst.kDef_RowNote_FontSize);
            _myBackgroundColor = SysConst.kDef_SingleEq_BackColor;
            _myBackgroundColor_2 = null;
        }
    }
}
