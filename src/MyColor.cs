/*
 * Holds an RGBA color as four int channels plus an optional Name, and converts it to and from
 * System.Drawing.Color, 0-to-1 floats, bytes and a packed uint. Channel values are stored as given
 * and never clamped, so the adding constructor can leave the 0..255 range. In that case the byte
 * views and ToInt keep only the low 8 bits, while ToPlatformColor hands the raw ints to
 * Color.FromArgb. Equality through == and Equals compares only the four channels, while isEqual
 * also requires matching names.
 */
using DebugStuff;

namespace FenvaTra
{
    public class MyColor
    {
        public string Name;

        public int R;
        public int G;
        public int B;
        public int A;

        public MyColor(string name, System.Drawing.Color PlatformColor)
        {
            Name = name;
            R = PlatformColor.R;
            G = PlatformColor.G;
            B = PlatformColor.B;
            A = PlatformColor.A;
        }
        /// <summary>
        /// Adds adjust's RGB to main's channel by channel and keeps main's alpha; e.g. main
        /// (200,10,0,255) plus adjust (100,5,0,0) gives (300,15,0,255), left unclamped.
        /// </summary>
        public MyColor(string name, MyColor main, MyColor adjust)
        {
            Name = name;
            R = main.R + adjust.R;
            G = main.G + adjust.G;
            B = main.B + adjust.B;
            A = main.A;
        }

        public MyColor(string name, MyColor main)
        {
            Name = name;
            R = main.R;
            G = main.G;
            B = main.B;
            A = main.A;
        }

        /// <summary>
        /// Channel-wise RGB sum; neither operand's alpha is passed on, and the result is built by
        /// MyColors.FromRgb.
        /// </summary>
        public static MyColor operator +(MyColor c1, MyColor c2)
        {
            return MyColors.FromRgb(c1.R + c2.R, c1.G + c2.G, c1.B + c2.B);
        }

        public static MyColor operator -(MyColor c1, MyColor c2)
        {
            return MyColors.FromRgb(c1.R - c2.R, c1.G - c2.G, c1.B - c2.B);
        }
        /// <summary>
        /// Stricter than ==: the names must also match, and a null on either side gives false, even
        /// when both are null.
        /// </summary>
        public static bool isEqual(MyColor c1, MyColor c2)
        {
            bool rt = false;
            if (c1 != null
                  && c2 != null
                  && c1.Name.Equals(c2.Name)
                  && c1.R == c2.R
                  && c1.G == c2.G
                  && c1.B == c2.B
                  && c1.A == c2.A)
            {
                rt = true;
            }
            return rt;
        }

        /// <summary>
        /// Takes channels as fractions of 1 and scales them to 0..255 by truncation, so 0.5 becomes
        /// 127 and 1.0 becomes 255.
        /// </summary>
        public MyColor(string name, double r, double g, double b, double a = 1.0)
        {
            Name = name;
            R = (int)(r * 255.0);
            G = (int)(g * 255.0);
            B = (int)(b * 255.0);
            A = (int)(a * 255.0);
        }
        /// <summary>
        /// Leaves Name null, as do the copy constructor and the unnamed double constructor below.
        /// </summary>
        public MyColor(int r, int g, int b, int a = 255)
        {
            R = r;
            G = g;
            B = b;
            A = a;
        }

        public MyColor(MyColor c)
        {
            R = c.R;
            G = c.G;
            B = c.B;
            A = c.A;
        }

        /// <summary>
        /// Unlike the named double overload, these values are already on the 0..255 scale and are
        /// only truncated, so 127.9 becomes 127; alpha defaults to opaque 255.
        /// </summary>
        public MyColor(double r, double g, double b, double a = 255.0)
        {
            R = (int)r;
            G = (int)g;
            B = (int)b;
            A = (int)a;
        }

        public MyColor(string name, int r, int g, int b, int a = 255)
        {
            Name = name;
            R = r;
            G = g;
            B = b;
            A = a;
        }

        /// <summary>
        /// Two nulls are equal and exactly one null is unequal; otherwise Equals decides, which
        /// ignores Name.
        /// </summary>
        public static bool operator ==(MyColor c1, MyColor c2)
        {
            if (c1 is null && c2 is null)
                return true;

            if (c1 is null && !(c2 is null) || !(c1 is null) && c2 is null)
                return false;

            return c1.Equals(c2);
        }
        public static bool operator !=(MyColor c1, MyColor c2)
        {
            return !(c1 == c2);
        }
        /// <summary>
        /// Uses the packed RGBA value, so colors that are equal under Equals hash alike; an alpha
        /// of 128 or more gives a negative hash after the uint-to-int cast.
        /// </summary>
        public override int GetHashCode()
        {
            return (int)this.ToInt();
        }
        /// <summary>
        /// A non-MyColor argument fails the cast, which is caught, dumped through
        /// Global.DumpException, and answered with false.
        /// </summary>
        public override bool Equals(object c1)
        {
            if (c1 == null)
                return false;

            if (c1 is System.DBNull)
                return false;

            try
            {
                return this.A == ((MyColor)c1).A &&
                       this.R == ((MyColor)c1).R &&
                       this.G == ((MyColor)c1).G &&
                       this.B == ((MyColor)c1).B;
            }
            catch (System.Exception e)
            {
                Global.DumpException( e );
            }
            return false;
        }
        /// <summary>
        /// Packs R into the lowest byte, then G, B and A upward; e.g. R=255, G=0, B=0, A=255 gives
        /// 0xFF0000FF.
        /// </summary>
        public uint ToInt()
        {
            uint c = 0;
            c |= this.bR;
            c |= (uint)this.bG << 8;
            c |= (uint)this.bB << 16;
            c |= (uint)this.bA << 24;
            return c;
        }
        /// <summary>
        /// Reverse of ToInt: splits a packed value back into R, G, B and A bytes, starting from the
        /// lowest byte.
        /// </summary>
        public static void parseColor(uint c, out byte rd, out byte gr, out byte bl, out byte a)
        {
            rd = (byte)(c & 0xFF);
            gr = (byte)((c >> 8) & 0xFF);
            bl = (byte)((c >> 16) & 0xFF);
            a = (byte)((c >> 24) & 0xFF);
        }

        /// <summary>
        /// Channels as 0..1 floats for in-range values, e.g. 51 gives 0.2.
        /// </summary>
        public float fR { get { return (float)this.R / 255.0F; } }
        public float fG { get { return (float)this.G / 255.0F; } }
        public float fB { get { return (float)this.B / 255.0F; } }
        public float fA { get { return (float)this.A / 255.0F; } }

        /// <summary>
        /// In an unchecked context the byte cast keeps only the low 8 bits, so an out-of-range
        /// channel such as 300 reads as 44.
        /// </summary>
        public byte bR { get { return (byte)this.R; } }
        public byte bG { get { return (byte)this.G; } }
        public byte bB { get { return (byte)this.B; } }
        public byte bA { get { return (byte)this.A; } }
        /// <summary>
        /// Copies RGB into a new color named "Transparent" with alpha set to a*255 truncated, e.g.
        /// 0.5 gives 127; this color is left unchanged.
        /// </summary>
        public MyColor Transparent(float a)
        {
            return ToColor("Transparent", R, G, B, (int)(a * 255.0F));
        }
        public static MyColor ToColor(string name, int r, int g, int b, int a = 255)
        {
            return new MyColor(name, r, g, b, a);
        }
        public string ToString()
        {
            return Global.sprintf("{0} RGBA: {1}:{2}:{3}:{4}", this.Name, this.R, this.G, this.B, this.A);
        }

        /// <summary>
        /// Needs black RGB and the exact name "Clear"; alpha is not checked.
        /// </summary>
        public bool isClear() { return bR == 0 && bG == 0 && bB == 0 && Name == "Clear"; }
        /// <summary>
        /// Color.FromArgb throws ArgumentException if any channel lies outside 0..255.
        /// </summary>
        public System.Drawing.Color ToPlatformColor ()
        {
            return System.Drawing.Color.FromArgb(this.A, this.R, this.G, this.B);
        }
        /// <summary>
        /// Same as above, but alpha comes from a 0..1 fraction instead of A.
        /// </summary>
        public System.Drawing.Color ToPlatformColor(float a)
        {
            return System.Drawing.Color.FromArgb((int)(a * 255.0F), this.R, this.G, this.B);
        }
    }
}
