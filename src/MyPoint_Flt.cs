/*
 * Double-precision counterpart of MyPoint with the same null-as-origin operators, in-place scaling
 * and validity checks, but it keeps fractional coordinates. It converts to a truncated
 * System.Drawing.Point or to a MyPoint, which stores the values as floats and reads them back as
 * truncated ints.
 */
using DebugStuff;

namespace FenvaTra
{
  public class MyPoint_Flt
  {
    public string ToString() { return Global.sprintf("x:y {0,3}:{1,-3}", this.X, this.Y); }

    /// <summary>
    /// Compares coordinates with exact double equality, so for example 0.1 + 0.2 does not match
    /// 0.3.
    /// </summary>
    public bool Equals(object obj)
    {
      bool rt = false;
      if (obj != null && this.X == ((MyPoint_Flt)obj).X && this.Y == ((MyPoint_Flt)obj).Y)
        rt = true;
      return rt;
    }

    public static MyPoint_Flt operator +(MyPoint_Flt c1, MyPoint_Flt c2)
    {
      if (c1 == null && c2 == null)
        return new MyPoint_Flt();
      else if (c2 == null)
        return new MyPoint_Flt(c1);
      else if (c1 == null)
        return new MyPoint_Flt(c2);
      return new MyPoint_Flt(c1.X + c2.X, c1.Y + c2.Y);
    }
    /// <summary>
    /// A null side counts as the origin; with c1 null the result copies c2 as it is.
    /// </summary>
    public static MyPoint_Flt operator -(MyPoint_Flt c1, MyPoint_Flt c2)
    {
      if (c1 == null && c2 == null)
        return new MyPoint_Flt();
      else if (c2 == null)
        return new MyPoint_Flt(c1);
      else if (c1 == null)
        return new MyPoint_Flt(c2);

      return new MyPoint_Flt(c1.X - c2.X, c1.Y - c2.Y);
    }
    /// <summary>
    /// Changes this point in place and returns it without rounding, so (3, 5) scaled by 0.5 is
    /// (1.5, 2.5).
    /// </summary>
    public MyPoint_Flt ScaleBy(float c)
    {
      X = (float)X * c;
      Y = (float)Y * c;
      return this;
    }

    public MyPoint_Flt ScaleBy(float cX, float cY)
    {
      X = (float)X * cX;
      Y = (float)Y * cY;
      return this;
    }
    /// <summary>
    /// Truncates toward zero, e.g. (1.9, -1.9) gives (1, -1).
    /// </summary>
    public System.Drawing.Point myPt
    {
      get
      {
        return new System.Drawing.Point((int)X, (int)Y);
      }
    }
    public MyPoint to_MyPoint
    {
      get
      {
        return new MyPoint(X, Y);
      }
    }
    public bool IsValid()
    {
      return this.X >= 0 && this.Y >= 0;
    }

    public bool IsNonZero()
    {
      return this.X != 0 && this.Y != 0;
    }
    public bool IsZero()
    {
      return this.X == 0 && this.Y == 0;
    }
    double _x;
    double _y;
    public double X
    {
      get
      {
        return _x;
      }
      set
      {
        this._x = value;
      }
    }
    public double Y
    {
      get
      {
        return _y;
      }
      set
      {
        this._y = value;
      }
    }
    public MyPoint_Flt()
    {
      X = 0;
      Y = 0;
    }
    public MyPoint_Flt(double x, double y)
    {
      X = x;
      Y = y;
    }
    public MyPoint_Flt(int x, int y)
    {
      X = x;
      Y = y;
    }
    public MyPoint_Flt(MyPoint_Flt pt)
    {
      X = (pt != null) ? pt.X : 0;
      Y = (pt != null) ? pt.Y : 0;
    }
    public static MyPoint_Flt Empty
    {
      get
      {
        return new MyPoint_Flt(0, 0);
      }
    }
  }
}
