/*
 * A text field marked with the multi-line class bit that writes as the my_multiline element.
 * MyTextField_Wrp builds a left-aligned multi-line stack from a rectangle.
 */
using System.Resources;

using static FenvaTra.MyForms;
using DebugStuff;


namespace FenvaTra
{
    public class MyMultiLineTF : MyTextField
    {
        public MyMultiLineStk.rowInfo theRowInfo;

        public MyMultiLineTF(string indent, string name, eHorzAlign horz) : base(indent, name, horz)
        {
            myType.SetBit(bClassType.myMultiLineTF);
            _myXmlElement = "my_multiline";
            setIsLeaveEmptyBox();
        }

        /// <summary>
        /// True exactly when a rowInfo has been attached.
        /// </summary>
        public bool isForcedTF { get { return (theRowInfo != null); }}
    }

    public class MyTextField_Wrp : MyMultiLineStk
    {
        public MyTextField_Wrp(string indent, string name, MyRectangle rect, bool read_only) : base(indent, rect, new MySize(10, 0), new MySize(0, 0), null, null, eHorzAlign.Left)
        {

        }
    }
}
