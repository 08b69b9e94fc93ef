namespace FenvaTra
{
    /// <summary>
    /// A stack that shows a picture (an Image); the drawing code paints theImage over its rect.
    /// </summary>
    public partial class MySystemImage : MyStack
    {
        public MySystemImage(string indent, string name, object image, MyRectangle rect = null, bool read_only = false)
            : base(indent, name, rect, read_only, eStkDir.Horz_LeftRight, eHorzAlign.Center, eVertAlign.Center)
        {
            __theImage = image;
        }
    }
}
