/*
 * A point given as percentages of a container's width and height. It is built from absolute
 * coordinates and turned back into a MyPoint for any container size.
 */
using DebugStuff;

namespace FenvaTra
{
  public class MyPoint_Rel
  {
    // Point relative to MyRectangle container

    float _percent_x = 0;
    float _percent_y = 0;

    public MyPoint_Rel(float x, float y)
    {
      X = x;
      Y = y;
    }

    /// <summary>
    /// Divides by the container's width and height, e.g. (50, 20) in a 200 by 80 rectangle gives
    /// 25% and 25%.
    /// </summary>
    public MyPoint_Rel(MyPoint pt, MyRectangle rect)
    {
      _percent_x = (float)(pt.X * 100.0) / rect.Width;
      _percent_y = (float)(pt.Y * 100.0) / rect.Height;
    }
    public MyPoint_Rel(MyPoint pt, MySize size)
    {
      _percent_x = (float)((pt.X * 100.0) / size.Width);
      _percent_y = (float)((pt.Y * 100.0) / size.Height);
    }
    public string ToString() { return Global.sprintf("x:y {0}%:{1}%", this.X, this.Y); }

    public float X
    {
      get
      {
        return _percent_x;
      }
      set
      {
        _percent_x = value;
      }
    }
    public float Y
    {
      get
      {
        return _percent_y;
      }
      set
      {
        _percent_y = value;
      }
    }

    public MyPoint myPt(MyRectangle rect)
    {
      return myPt((float)rect.W, (float)rect.H);
    }
    /// <summary>
    /// Scales the percentages back to absolute units. When isNotEqual does not report X or Y as
    /// differing from 100, the edge value w or h is used directly instead of the product. MyPoint
    /// then truncates both values to ints.
    /// </summary>
    public MyPoint myPt(float w, float h)
    {
      float x = (float)w * this.X / 100.0F;
      if (!this.X.isNotEqual(100F))
        x = w;

      float y = (float)h * this.Y / 100.0F;
      if (!this.Y.isNotEqual(100F))
        y = h;

      return new MyPoint(x, y);
    }
    /// <summary>
    /// Same scaling without the 100% case; it also passes the unrounded floats out.
    /// </summary>
    public MyPoint myPt(float w, float h, out float x, out float y)
    {
      x = (float)w * this.X / 100.0F;

      y = (float)h * this.Y / 100.0F;

      return new MyPoint(x, y);
    }
  }
}
