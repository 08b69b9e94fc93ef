/*
 * Four integer offsets, for position and size, kept in a MyRectangle and exposed through
 * forwarding properties.
 */
namespace FenvaTra
{
    public class MyDeltas
    {
        MyRectangle Deltas;

        public MyDeltas()
        {
            this.Deltas = new MyRectangle(0, 0, 0, 0);
        }

        public MyDeltas(int x, int y, int w, int h)
        {
            this.Deltas = new MyRectangle(x, y, w, h);
        }
        /// <summary>
        /// Writes through the properties, so Deltas must already exist when it runs.
        /// </summary>
        void Init(int x, int y, int w, int h)
        {
            this.X = x;
            this.Y = y;
            this.Width = w;
            this.Height = h;
        }
        public int X { get { return Deltas.X; } set { Deltas.X = value; } }
        public int Y { get { return Deltas.Y; } set { Deltas.Y = value; } }
        public int Width { get { return Deltas.Width; } set { Deltas.Width = value; } }
        public int Height { get { return Deltas.Height; } set { Deltas.Height = value; } }
        /// <summary>
        /// True when any one of the four is nonzero, unlike MyPoint.IsNonZero, which needs both
        /// coordinates nonzero.
        /// </summary>
        public bool NotZero() { return this.X != 0 || this.Y != 0 || this.Width != 0 || this.Height != 0; }
        public string ToString() { return DebugStuff.Global.sprintf("delta-x:y:w:h {0}:{1}:{2}:{3}", this.X, this.Y, this.Width, this.Height); }

    }
}
