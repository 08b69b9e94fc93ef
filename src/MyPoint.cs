/*
 * Integer 2D point kept inside a System.Drawing.PointF, with X and Y read back as truncated ints.
 * The arithmetic operators return new points and treat a null operand as the origin, while Add and
 * ScaleBy change the point in place.
 */
using DebugStuff;
using System.Drawing;

namespace FenvaTra
{
  public class MyPoint
  {
    /// <summary>
    /// Holds the actual coordinates; the double constructor can leave fractions here, which X and Y
    /// truncate toward zero, e.g. (2.7, -1.5) reads as (2, -1).
    /// </summary>
    public System.Drawing.PointF myPointF;
    public string ToString() { return Global.sprintf("x:y {0,3}:{1,-3}", this.X, this.Y); }

    /// <summary>
    /// Puts Y in the upper bits over X, e.g. (3, 1) gives 3 ^ 65536 = 65539.
    /// </summary>
    public override int GetHashCode()
    {
      return this.X ^ (this.Y << 16);
    }

    public override bool Equals(object obj)
    {
      bool rt = false;
      if (obj != null && this.X == ((MyPoint)obj).X && this.Y == ((MyPoint)obj).Y)
        rt = true;
      return rt;
    }

    /// <summary>
    /// A null side counts as zero, and two nulls give a new (0,0).
    /// </summary>
    public static MyPoint operator +(MyPoint c1, MyPoint c2)
    {
      if (c1 == null && c2 == null)
        return new MyPoint();
      else if (c2 == null)
        return new MyPoint(c1);
      else if (c1 == null)
        return new MyPoint(c2);
      return new MyPoint(c1.X + c2.X, c1.Y + c2.Y);
    }

    public static MyPoint operator -(MyPoint c1, MyPoint c2)
    {
      // With c1 null, the result is a copy of c2 as it is.
      if (c1 == null && c2 == null)
        return new MyPoint();
      else if (c2 == null)
        return new MyPoint(c1);
      else if (c1 == null)
        return new MyPoint(c2);

      return new MyPoint(c1.X - c2.X, c1.Y - c2.Y);
    }
    public void Add(MyPoint c)
    {
      X += c.X;
      Y += c.Y;
    }
    /// <summary>
    /// Mutates and returns this, truncating each product, e.g. X=5 scaled by 0.5 becomes 2.
    /// </summary>
    public MyPoint ScaleBy(float c)
    {
      X = (int)((float)X * c);
      Y = (int)((float)Y * c);
      return this;
    }

    public MyPoint ScaleBy(float cX, float cY)
    {
      X = (int)((float)X * cX);
      Y = (int)((float)Y * cY);
      return this;
    }
    public System.Drawing.Point myPt
    {
      get
      {
        return new System.Drawing.Point(X, Y);
      }
    }
    public bool IsValid()
    {
      return this.X >= 0 && this.Y >= 0;
    }

    /// <summary>
    /// Both coordinates must be nonzero, so (3, 0) is neither zero nor nonzero.
    /// </summary>
    public bool IsNonZero()
    {
      return this.X != 0 && this.Y != 0;
    }
    public bool IsZero()
    {
      return this.X == 0 && this.Y == 0;
    }
    /// <summary>
    /// Leaves myPointF at its default and writes 0 through the setters.
    /// </summary>
    public MyPoint()
    {
      X = 0;
      Y = 0;
    }
    public MyPoint(double x, double y)
    {
      myPointF = new PointF((float)x, (float)y);
    }
    public MyPoint(int x, int y)
    {
      myPointF = new PointF((float)x, (float)y);
    }
    public MyPoint(MyPoint pt)
    {
      myPointF = new PointF((float)((pt != null) ? pt.X : 0), (float)((pt != null) ? pt.Y : 0));
    }
    public PointF GetMyPointF()
    {
      return myPointF;
    }
    public int X
    {
      get
      {
        return (int)this.myPointF.X;
      }
      set
      {
        myPointF.X = (float)value;
      }
    }
    public int Y
    {
      get
      {
        return (int)this.myPointF.Y;
      }
      set
      {
        myPointF.Y = (float)value;
      }
    }
    public static MyPoint Empty
    {
      get
      {
        return new MyPoint(0, 0);
      }
    }
  }
}
