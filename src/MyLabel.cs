/*
 * Builds a label from the button machinery. The same string goes to the base constructor twice,
 * the type bits are switched to label, and the minimum size is pinned to the rectangle. Colors,
 * font and disabled cursors are then applied.
 */
using static FenvaTra.APP;

namespace FenvaTra
{
  public class MyLabel : MyButton
  {
    public MyLabel(string indent, string str, MyRectangle rect, int font_size, eHorzAlign justify
      , MyColor font_color
      , MyColor back_color
      , MyColor line_color
      , MyTouches act = null)
      : base(indent, str, str, rect, act, justify)
    {
      if (rect == null)
        rect = new MyRectangle();
      // Swaps the button type bit for the label bit, so type-bit checks see this object as a
      // label.
      myType.ClrBit(bClassType.myButton);
      myType.SetBit(bClassType.myLabel);

      Set_fixed_MinSize(indent, rect.ToSize());
      _myBackgroundColor = back_color;
      _myBorderColor = line_color ?? SysConst.kDef_Button_LineColor;

      SetChildren_FontSize(indent, font_size);
      SetChildren_FontColor(indent, font_color);
      _myAttr.no_cursor_lt = true;
      _myAttr.no_cursor_rt = true;
    }

    new public eHorzAlign myHorzAlign { get => base.myHorzAlign; set {
        DebugStuff.MyDebug.DoAssert(false, "fixme");
        base.myHorzAlign= value;
      } }
    public void Set_fixed_MinSize(string indent) {
      Set_Button_fixed_MinSize(indent);
    }
    public override bool isEqualTo(string indent, MyBase n) {
      // Exact runtime types must match, so a label never equals a plain button or a subclass, even
      // with identical children.
      if (GetType() !=  n.GetType())
        return false;
      return isEqualTo_recurse(indent + "    ", n);
    }
  }
}
