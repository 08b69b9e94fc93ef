/*
 * Width and height as percentages of a container, convertible back to an absolute MySize for any
 * container size.
 */
using DebugStuff;
using System.Windows;

namespace FenvaTra
{
    public class MySize_Relative
    {
        float _Width_Percent = 0;
        float _Height_Percent = 0;

		/// <summary>
		/// Percent times 100, truncated, e.g. 25.5% gives 2550.
		/// </summary>
		public int Width_x100 { get => (int)(this._Width_Percent * 100.0); }
		public int Height_x100 { get => (int)(this._Height_Percent * 100.0); }
		public MySize_Relative()
		{
			Init(0, 0);
		}
        public MySize_Relative(float w_percent, float h_percent)
        {
            Init(w_percent, h_percent);
        }

        /// <summary>
        /// Same formula as MySize.ToRelative, so a zero container side gives infinity or NaN.
        /// </summary>
        public MySize_Relative(MySize me, MySize container)
        {
			_Width_Percent = (float)((float)me.Width * 100.0 / container.Width);
			_Height_Percent = (float)((float)me.Height * 100.0 / container.Height);
		}

        void Init(float w, float h)
        {
            _Width_Percent = w;
            _Height_Percent = h;
        }
        public string ToString() { return Global.sprintf("w:h {0}:{1}", this._Width_Percent, this._Height_Percent); }

        /// <summary>
        /// Truncates toward zero, e.g. 33.3% of 100 gives 33.
        /// </summary>
        public MySize ToMySize(MySize container_size) 
        {
			var w = (int)((float)container_size.Width * (float)this._Width_Percent / 100.0);
			var h = (int)((float)container_size.Height * (float)this._Height_Percent / 100.0);
			return new MySize(w, h); 
		}
    }
}
