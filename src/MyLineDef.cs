/*
 * A line segment with two points, a height, a width and a color, which can print itself as C#
 * constructor source or as a short triple of ints.
 */
using DebugStuff;


namespace FenvaTra
{
	public class MyLineDef
	{
		public MyPoint start;
		public MyPoint end;
		public int width;
		public int height;
		public MyColor color;

		//==================================================================
		public MyLineDef()
		{
			start = new MyPoint();
			end = new MyPoint();
		}

		//==================================================================
		public MyLineDef(MyColor _color, MyPoint _start, MyPoint _end, 
					 int _height = 1)
		{
			start = _start;
			end = _end;
			// Width is fixed at 1 in both parameterised constructors; only height comes from the
			// caller.
			width = 1;
			height = _height;
			color = _color;
		}
		//==================================================================
		public MyLineDef(MyPoint _start, MyPoint _end,
					 int _height = 1)
		{
			start = _start;
			end = _end;
			width = 1;
			height = _height;
			// The color-less constructor defaults to opaque black. ToMyConstructor relies on this
			// when it drops black colors from its output.
			color = new MyColor(0, 0, 0, 255);
		}

		//==================================================================

		public string ToMyIntArray()
		{
			// Prints start X, end X and start Y, each right-aligned in three places. Start (5,7)
			// and end (40,7) give "{   5, 40,  7 }".
			return Global.sprintf("{0} {2,3},{3,3},{4,3} {1}", "{", "}", start.X, end.X, start.Y);
		}

		public string ToMyConstructor()
		{
			// The black test ignores alpha. Height is appended only when positive, so a height of
			// 0 reads back as the constructor default of 1.
			if ((color.R == 0) && (color.G == 0) && (color.B == 0))
            {
				return Global.sprintf("new MyLineDef(new MyPoint({0,3},{1,3}), new MyPoint({2,3},{3,3}){4})",
													 start.X, start.Y, end.X, end.Y, (height > 0) ? ", " + height.ToString() : "");

			}

			return Global.sprintf("new MyLineDef(new MyColor({0,3},{1,3},{2,3}), new MyPoint({3,3},{4,3}), new MyPoint({5,3},{6,3}){7})",
													color.R, color.G, color.B, start.X, start.Y, end.X, end.Y, (height > 0) ? ", " + height.ToString() : "");
		}
	}
}
