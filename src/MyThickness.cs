/*
 * Four integer spacing values, a margin and a padding for each axis; double input is truncated
 * toward zero.
 */
namespace FenvaTra
{
    public class MyThickness
    {
        public int Margin_X;
        public int Margin_Y;
        public int Pad_X;
        public int Pad_Y;
        public MyThickness(double margin_x, double margin_y, double pad_x, double pad_y)
        {
            Init((int)margin_x, (int)margin_y, (int)pad_x, (int)pad_y);
        }

        public MyThickness(int margin_x, int margin_y, int pad_x, int pad_y)
        {
            Init(margin_x, margin_y, pad_x, pad_y);
        }

        void Init(int margin_x, int margin_y, int pad_x, int pad_y)
        {
            Margin_X = margin_x;
            Margin_Y = margin_y;
            Pad_X = pad_x;
            Pad_Y = pad_y;
        }
        /// <summary>
        /// Left reads the horizontal padding, while Top reads the vertical margin.
        /// </summary>
        public int Left { get => Pad_X; }
        public int Top { get => Margin_Y; }
    }

}
