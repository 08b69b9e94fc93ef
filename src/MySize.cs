/*
 * Integer width and height, with conversions to percentages of a container and to
 * System.Drawing.Size. Every constructor goes through Init, which truncates fractional sizes
 * toward zero, stores both dimensions through SetWidth and SetHeight, and stamps the instance with
 * a number from a shared static counter. ScaleBy changes the instance in place, while +, Max and
 * Min build new sizes.
 */
using DebugStuff;
using System;
using System.Windows;

namespace FenvaTra
{
    /// <summary>
    /// Integer width and height. The hash code is derived from width and height, so equal
    /// sizes hash alike.
    /// </summary>
    public class MySize
    {
        int _myHashInstance = 0;
        int ___width = 0;
        int _height = 0;
        /// <summary>
        /// Shared across all instances; Init takes its value and advances it, so each
        /// initialization gets the next number starting from 1.
        /// </summary>
        static int _StaticInstNum = 1;

        public MySize()
        {
            Init();
        }
        /// <summary>
        /// A null source yields 0 by 0.
        /// </summary>
        public MySize(MySize sz)
        {
            if (sz != null)
                Init(sz.Width, sz.Height);
            else
                Init();
        }
        public MySize(int w, int h)
        {
            Init(w, h);
        }
        public MySize(float w, float h)
        {
            Init((int)w, (int)h);
        }
        public MySize(int w, float h)
        {
            Init(w, (int)h);
        }
        public MySize(float w, int h)
        {
            Init((int)w, h);
        }
        public MySize(double w, double h)
        {
            Init((int)w, (int)h);
        }
        public MySize(int w, double h)
        {
            Init(w, (int)h);
        }
        public MySize(double w, int h)
        {
            Init((int)w, h);
        }
        void Init(int w = 0, int h = 0)
        {
            this.SetWidth(w, "init: ");
            this.SetHeight(h, "init: ");
            _myHashInstance = _StaticInstNum++;
        }
        public static MySize operator +(MySize c1, MySize c2)
        {
            return new MySize(c1.Width + c2.Width, c1.Height + c2.Height);
        }

        /// <summary>
        /// E.g. 2 by 3 gives 794 ^ 3 = 793; unchecked lets large widths wrap instead of throwing.
        /// </summary>
        public override int GetHashCode()
        {
            return unchecked((this.Width * 397) ^ this.Height);
        }
        public override bool Equals(object obj)
        {
            return this.Width == ((MySize)obj).Width && this.Height == ((MySize)obj).Height;
        }

        /// <summary>
        /// Works component by component, so Max of 10 by 5 and 3 by 8 is 10 by 8, a size neither
        /// input has.
        /// </summary>
        public static MySize Max(MySize a, MySize b)
        {
            return new MySize(Math.Max(a.Width, b.Width), Math.Max(a.Height, b.Height));
        }
        public static MySize Min(MySize a, MySize b)
        {
            return new MySize(Math.Min(a.Width, b.Width), Math.Min(a.Height, b.Height));
        }
        /// <summary>
        /// Mutates and returns this, truncating, e.g. 15 by 9 scaled by 0.5 becomes 7 by 4.
        /// </summary>
        public MySize ScaleBy(float c)
        {
            _width = (int)((float)_width * c);
            _height = (int)(_height * c);
            return this;
        }
        int _width { get => ___width; set => ___width = value; }
        public int Width { get => this._width; }
        public int Height { get => this._height; }
        public int W { get => this._width; }
        public int H { get => this._height; }
        /// <summary>
        /// Only value is used; indent and obj have no effect here.
        /// </summary>
        public void SetWidth(int value, string indent, object obj = null)
        {
            _width = value;
        }
        public void SetHeight(int value, string indent, object obj = null)
        {
            _height = value;
        }
        public bool isNonZero() { return this.Width != 0 && this.Height != 0; }
        public bool isGreaterThan(int w, int h) { return this.Width > w && this.Height > h; }
        /// <summary>
        /// True if either side exceeds 1, so 1 by 1 is invalid but 0 by 5 is valid.
        /// </summary>
        public bool isValid() { return this.Width > 1 || this.Height > 1; }
        public string ToString() { return Global.sprintf("w:h {0,3}:{1,-3}", this.Width, this.Height); }
        public MySize_Relative ToRelative(MyRectangle container) { return ToRelative(container.ToSize()); }
        /// <summary>
        /// Each side as a percentage of the container, e.g. 50 by 20 in 200 by 80 gives 25 by 25; a
        /// zero container side gives infinity or NaN from floating-point division.
        /// </summary>
        public MySize_Relative ToRelative(MySize container)
        {
            float w = (float)((float)this.Width * 100.0 / container.Width);
            float h = (float)((float)this.Height * 100.0 / container.Height);
            return new MySize_Relative(w, h);
        }
        public System.Drawing.Size ToSize()
        {
            return new System.Drawing.Size(this.Width, this.Height);
        }
    };
}
